/*
 * Folder writes a temporary folder with AutoTestRpt.txt, T.csv and optionally t_weighted.csv. Open
 * resets Form1's statics, then builds and shows the form inside Run, which polls the open forms on
 * a timer, closing each message box and keeping its text. The extension methods then read the
 * chart and named controls back from the form. Test parallelization is disabled because every test
 * shares Form1's static fields and the application's open-forms list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using GraphicalScoreReport;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GraphicalScoreReport.Tests
{
    // Writes the data folder as the parent program does, opens Form1 on it and reads its controls.
    public static class Harness
    {
        /// <summary>
        /// The first line holds the test name T, the count of test lines that follow and the
        /// T-Score, Non-DE and DE cutoffs with the HasWeight flag; each further line is a test, its
        /// score type and its cutoff, separated by tabs.
        /// </summary>
        public const string Info = "T\t3\tT-Score:50\tNon-DE:60\tDE:6000\tHasWeight:1\r\nA\t%\t50\r\n1B\tWPM\t43\r\nC\tKPH\t6000";
        public const string Header = "Name,A,zzzxxx1B,C,Composite,Sme,Phone,Email,T-Score,Non-DE Overall Score,DE Overall Score";
        /// <summary>
        /// The cutoff row has a Composite of 0 and an Sme flag of N.
        /// </summary>
        public const string Cutoff = "Cutoff,50,43,6000,0,N,,,50,60,6000";
        // Amy and Dee pass every cutoff; Bob, Eva and Fay fail one; Cy is an SME.
        public static readonly string[] Candidates =
        {
            "\"Pass, Amy\",80,86,12000,0,N,555-0001,amy@example.com,70,80,9000",
            "\"Fail, Bob\",40,60,9000,0,N,,bob@example.com,40,50,5000",
            "\"Sme, Cy\",90,50,7000,0,Y,555-0003,,60,70,7000",
            "\"Best, Dee\",95,70,6000,0,N,555-0004,dee@example.com,75,90,6500",
            "\"Slow, Eva\",70,20,8000,0,N,555-0005,eva@example.com,45,65,8000",
            "\"Low, Fay\",60,50,3000,0,N,555-0006,fay@example.com,35,55,3000",
        };

        /// <summary>
        /// The Cutoff row is placed before and after the candidate rows, under Header.
        /// </summary>
        public static string Csv(params string[] rows)
        {
            return string.Join("\r\n", new[] { Header, Cutoff }.Concat(rows).Concat(new[] { Cutoff }));
        }

        public static string Folder(string info = Info, string csv = null, string weighted = null)
        {
            // A new GUID-named folder for each call keeps the tests' files apart; the folders are
            // not deleted.
            string dir = Path.Combine(Path.GetTempPath(), "gsr-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            if (info != null) File.WriteAllText(Path.Combine(dir, "AutoTestRpt.txt"), info);
            // The CSV is named after the test name T that Open passes to Form1.
            File.WriteAllText(Path.Combine(dir, "T.csv"), csv ?? Csv(Candidates));
            if (weighted != null) File.WriteAllText(Path.Combine(dir, "t_weighted.csv"), weighted);
            return dir;
        }

        // Runs action while closing every message box that opens, and returns their texts.
        // whenShown gets each Form1 once it is on screen (Program.Main runs it modally).
        public static List<string> Run(Action action, Action<Form1> whenShown = null)
        {
            var texts = new List<string>();
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A WinForms timer ticks on the UI thread only while messages are pumped. A box raised
            // inside action is therefore closed from the box's own modal loop, and no tick arrives
            // once action has returned.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Boxes are found by their form's type name, and their text is read from the
                    // private field msgbox_text by reflection.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.Close();
                    }
                    else if (f is Form1 && f.Visible && whenShown != null && seen.Add(f))
                    {
                        whenShown((Form1)f);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is disposed even when action throws, so it cannot tick into a later
                // test.
                timer.Dispose();
            }
            return texts;
        }

        // Each start of the program is a new process, so Form1's static fields begin at their first values.
        private static readonly Dictionary<FieldInfo, object> Statics = typeof(Form1)
            .GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).ToDictionary(f => f, f => f.GetValue(null));

        public static void ResetStatics()
        {
            foreach (var field in Statics) field.Key.SetValue(null, field.Value);
        }

        // Opens and shows Form1 as Program does, after the constructor has run.
        public static Form1 Open(string app, string dir, List<string> messages = null)
        {
            Form1 form = null;
            ResetStatics();
            // Both the constructor and Show run inside Run, so boxes raised while the form is
            // built or shown are closed and collected.
            List<string> texts = Run(() => { form = new Form1(app, "T", dir); form.Show(); });
            if (messages != null) messages.AddRange(texts);
            return form;
        }

        public static T Get<T>(this Form1 form, string name) where T : Control
        {
            // A name with no direct child control gives null, and a control of another type makes
            // the cast throw.
            return (T)form.Controls[name];
        }

        public static Chart Chart(this Form1 form)
        {
            return form.Get<Chart>("chart1");
        }

        public static string[] Names(this Form1 form)
        {
            // The first series' axis labels give the bars in order, from the top.
            return form.Chart().Series[0].Points.Select(p => p.AxisLabel).ToArray();
        }

        public static double Value(this Form1 form, string series, string name)
        {
            // Returns the first point with that label, so for Cutoff it is the top bar; a name
            // with no bar makes First throw.
            return form.Chart().Series[series].Points.First(p => p.AxisLabel == name).YValues[0];
        }

        public static List<string> Choose(this Form1 form, string report)
        {
            // Setting SelectedItem raises the combo box's selection change while Run is collecting
            // boxes.
            return Run(() => form.Get<ComboBox>("ReportsCombo").SelectedItem = report);
        }

        public static List<string> Toggle(this Form1 form, string name)
        {
            // A check box is flipped, which raises CheckedChanged; any other control is cast to
            // Button and clicked.
            return Run(() => { var c = form.Controls[name]; if (c is CheckBox) ((CheckBox)c).Checked = !((CheckBox)c).Checked; else ((Button)c).PerformClick(); });
        }
    }
}
