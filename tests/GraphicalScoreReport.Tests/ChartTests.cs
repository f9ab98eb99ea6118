/*
 * Open writes a temporary data folder from Harness's fixed rows and shows Form1 on it, here for
 * the apps OPAC and CritiCall. The tests then read back the chart's series, the order of its bars,
 * their values and labels, and the form's labels, text boxes and the texts of any message boxes. A
 * broken info file or CSV must leave one message and the controls disabled.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static GraphicalScoreReport.Tests.Harness;

namespace GraphicalScoreReport.Tests
{
    public class ChartTests
    {
        [Fact]
        public void OpeningShowsOneBarPerCandidateWithTheCutoffsAtTheEnds()
        {
            var messages = new List<string>();
            Form1 form = Open("OPAC", Folder(), messages);

            Assert.Empty(messages);
            // Only the test columns and Composite are expected as series; the Sme, contact and
            // overall-score columns of the CSV are not.
            Assert.Equal(new[] { "A", "1B", "C", "Composite" }, form.Chart().Series.Select(s => s.Name));
            // The candidates come in composite order, high to low: Amy 280, Dee about 226.4, Bob
            // about 184.8, Eva about 159.9 and Fay about 143.1.
            Assert.Equal(new[] { "Cutoff", "Pass, Amy", "Best, Dee", "Fail, Bob", "Slow, Eva", "Low, Fay", "Cutoff" }, form.Names());
            // WPM over 86 and KPH over 12000 become percentages before the composite is summed.
            Assert.Equal(80 + 100 + 100, form.Value("Composite", "Pass, Amy"));
            // The cutoff row traces to 50 for A, 43 of 86 WPM is 50 and 6000 of 12000 KPH is 50.
            Assert.Equal(50 + 50 + 50, form.Value("Composite", "Cutoff"));
            // Point 1 is Amy, whose bar is scaled to 100 while its label keeps her raw 86 WPM;
            // point 0 is the top cutoff bar, whose label adds the unit.
            Assert.Equal("86", form.Chart().Series["1B"].Points[1].Label);
            Assert.Equal("43 WPM", form.Chart().Series["1B"].Points[0].Label);
            // Five of the six candidates are counted, because Cy is left out while SMEs are
            // hidden.
            Assert.Equal("5", form.Get<Label>("TestTakerCount").Text);
            Assert.False(form.Get<TextBox>("MissingCutoff").Visible);
        }

        [Fact]
        public void ModulesAndOverallScoresWithoutCutoffAreListedAndAMissingWeightIsShown()
        {
            // The replacements set the Non-DE overall cutoff to 0, clear HasWeight and set A's
            // cutoff to 0.
            string info = Info.Replace("Non-DE:60", "Non-DE:0").Replace("HasWeight:1", "HasWeight:0").Replace("A\t%\t50", "A\t%\t0");
            Form1 form = Open("CritiCall", Folder(info));

            // Each score without a cutoff is expected on its own line, joined by CRLF, with the
            // overall score before the test.
            Assert.Equal("Non-DE Overall Score\r\nA", form.Get<TextBox>("MissingCutoff").Text);
            Assert.True(form.Get<Label>("WeightNotSet").Visible);
            // The T-Score cutoff is still 50, yet with HasWeight 0 that report is expected to be
            // missing from the list.
            Assert.False(form.Get<ComboBox>("ReportsCombo").Items.Contains("T-Score"));
        }

        [Fact]
        public void CritiCallKeepsTypingScoresUnscaled()
        {
            Form1 form = Open("CritiCall", Folder());

            // Choose returns the texts of the message boxes it met, so an empty list means that
            // none opened.
            Assert.Empty(form.Choose("1B"));
            Assert.Equal(86, form.Value("1B", "Pass, Amy"));
            Assert.Equal(86, form.Value("Composite", "Pass, Amy"));
        }

        [Fact]
        public void AMissingInfoFileIsReportedAfterWaitingAndLeavesTheControlsDisabled()
        {
            string dir = Folder(info: null);
            var messages = new List<string>();
            Form1 form = Open("OPAC", dir, messages);

            // The expected path is the folder joined to the file name with a backslash.
            Assert.Equal(new[] { "File " + dir + "\\AutoTestRpt.txt not found." }, messages);
            Assert.False(form.Get<Button>("button2").Enabled);
            Assert.False(form.Chart().Visible);
        }

        [Theory]
        [InlineData("T\t4\r\nA\t%\t50\r\n1B\tWPM\t43\r\nC\tKPH\t6000")]
        [InlineData("Other\t3\r\nA\t%\t50\r\n1B\tWPM\t43\r\nC\tKPH\t6000")]
        [InlineData("T\t3\r\nA\t%\tfifty\r\n1B\tWPM\t43\r\nC\tKPH\t6000")]
        [InlineData("T\t3")]
        public void AMalformedInfoFileIsReportedAndLeavesTheControlsDisabled(string info)
        {
            var messages = new List<string>();
            Form1 form = Open("OPAC", Folder(info), messages);

            Assert.Equal(new[] { "Error reading data file." }, messages);
            Assert.False(form.Get<CheckBox>("CheckPassAll").Enabled);
        }

        [Fact]
        public void AMissingDataColumnIsReportedAndLeavesTheControlsDisabled()
        {
            var messages = new List<string>();
            // This CSV has one row, and its header lacks the C column and the overall-score
            // columns that the info file and Header have.
            Form1 form = Open("OPAC", Folder(csv: "Name,A,zzzxxx1B,Composite,Sme\r\nCutoff,50,43,0,N"), messages);

            Assert.StartsWith("Error reading data file.", messages.Single());
            Assert.False(form.Get<Button>("button2").Enabled);
        }

        [Fact]
        public void SortingByNamesAndByScoresKeepsTheCutoffBarsAtTheEnds()
        {
            Form1 form = Open("OPAC", Folder());

            form.Toggle("SortByNames");
            // The candidates are now in alphabetical order between the two cutoff bars.
            Assert.Equal(new[] { "Cutoff", "Best, Dee", "Fail, Bob", "Low, Fay", "Pass, Amy", "Slow, Eva", "Cutoff" }, form.Names());
            // Point 1 is now Dee, and every series moves with the names: her A is 95.
            Assert.Equal(95, form.Chart().Series["A"].Points[1].YValues[0]);
            // Dee's composite, 95 + 81.4 + 50, is about 226.4, and the test expects the whole
            // number 226.
            Assert.Equal(226, form.Chart().Series["Composite"].Points[1].YValues[0]);
            // Checking one sort box is expected to clear the other.
            Assert.False(form.Get<CheckBox>("SortByScores").Checked);

            form.Toggle("SortByScores");
            Assert.Equal(new[] { "Cutoff", "Pass, Amy", "Best, Dee", "Fail, Bob", "Slow, Eva", "Low, Fay", "Cutoff" }, form.Names());
            // Value returns the first Cutoff point, the one at the top.
            Assert.Equal(150, form.Value("Composite", "Cutoff"));
        }
    }
}
