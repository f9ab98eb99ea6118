/*
 * Opens the report form on prepared data folders and checks several things: the list of reports,
 * the chart series and the order of the bars, how the pass filters and the report options switch
 * each other, and the HTML page and chart images written by the view button.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using Xunit;
using static GraphicalScoreReport.Tests.Harness;

namespace GraphicalScoreReport.Tests
{
    public class ReportTests
    {
        [Fact]
        public void ReportChoicesShowTheirScores()
        {
            // The weighted file lists the same rows in the same order, with A halved.
            string weighted = "Name,A,Composite,Sme\r\nCutoff,25,0,N\r\n\"Pass, Amy\",40,0,N\r\n\"Fail, Bob\",20,0,N\r\n"
                + "\"Sme, Cy\",45,0,Y\r\n\"Best, Dee\",47,0,N\r\n\"Slow, Eva\",35,0,N\r\n\"Low, Fay\",30,0,N\r\nCutoff,25,0,N";
            // The weighted file is passed next to the default data.
            Form1 form = Open("CritiCall", Folder(weighted: weighted));
            Assert.Equal(new[] { "T-Score", "Non-DE Overall Score", "DE Overall Score", "All Non-DE Test Modules", "All DE Test Modules", "A", "1B", "C" },
                form.Get<ComboBox>("ReportsCombo").Items.Cast<string>());
            // The T-Score report has no cutoff bars.
            Assert.Equal(new[] { "T-Score", "Composite" }, form.Chart().Series.Select(s => s.Name));
            // Cy is marked Y in the Sme column of the weighted file and is left out of the
            // expected names.
            Assert.Equal(new[] { "Best, Dee", "Pass, Amy", "Slow, Eva", "Fail, Bob", "Low, Fay" }, form.Names());

            // Choose returns the messages raised while switching reports, so an empty result means
            // none appeared.
            Assert.Empty(form.Choose("All DE Test Modules"));
            Assert.Equal(new[] { "C", "Composite" }, form.Chart().Series.Select(s => s.Name));
            Assert.Equal("Include those who pass test", form.Get<CheckBox>("CheckPassAll").Text);

            Assert.Empty(form.Choose("All Non-DE Test Modules"));
            // The bar height is Amy's weighted A score of 40. Her label reads 80, twice that
            // value, which matches the halved weighted column.
            var amy = form.Chart().Series["A"].Points.First(p => p.AxisLabel == "Pass, Amy");
            Assert.Equal(40, amy.YValues[0]);
            Assert.Equal("80", amy.Label);
            // Module reports put a Cutoff bar at each end. Between them the bars follow the
            // weighted scores from high to low: 47, 40, 35, 30, 20. Bob, at 20, is below the
            // cutoff of 25 and comes last.
            Assert.Equal(new[] { "Cutoff", "Best, Dee", "Pass, Amy", "Slow, Eva", "Low, Fay", "Fail, Bob", "Cutoff" }, form.Names());
        }

        [Fact]
        public void AReportWithoutCutoffTurnsThePassFiltersOffAndOn()
        {
            // A Non-DE cutoff of 0 in the info text leaves that report without a cutoff.
            Form1 form = Open("CritiCall", Folder(Info.Replace("Non-DE:60", "Non-DE:0")));
            form.Toggle("CheckNotPassAll");

            form.Choose("Non-DE Overall Score");
            CheckBox passAll = form.Get<CheckBox>("CheckPassAll"), notPassAll = form.Get<CheckBox>("CheckNotPassAll");
            // With no cutoff, the box that includes passers is disabled, and the box that includes
            // non-passers keeps the check set earlier.
            Assert.False(passAll.Enabled);
            Assert.True(notPassAll.Checked);

            // The DE report still has its cutoff, so the pass box becomes usable again with
            // overall-score wording.
            form.Choose("DE Overall Score");
            Assert.True(passAll.Enabled);
            Assert.Equal("Include those who pass overall score", passAll.Text);
        }

        [Fact]
        public void ViewReportWritesTheTableAndOneChartImage()
        {
            string dir = Folder();
            Form1 form = Open("OPAC", dir);
            // Only phone is turned on, so the e-mail address must not appear.
            form.Toggle("CheckPhone");

            Assert.Empty(form.Toggle("button2"));
            string html = File.ReadAllText(Path.Combine(dir, "t.html"));
            Assert.Contains("<h2 align=\"center\">Office Proficiency Assessment and Certification</h2>", html);
            // The cutoff row has no number, and its scores carry units. The candidate rows hold
            // bare numbers.
            Assert.Contains("<td class=\"CellNum\">&nbsp;</td><td class=\"CellName\">Cutoff<br>&nbsp;</td><td class=\"CellScore\">50%</td>"
                + "<td class=\"CellScore\">43 WPM</td><td class=\"CellScore\">6000 KPH</td>", html);
            Assert.Contains("<td class=\"CellNum\">1</td><td class=\"CellName\">Pass, Amy<br>555-0001</td><td class=\"CellScore\">80</td>"
                + "<td class=\"CellScore\">86</td><td class=\"CellScore\">12000</td>", html);
            Assert.Contains("<td class=\"CellNum\">3</td><td class=\"CellName\">Fail, Bob<br>&nbsp;</td>", html);
            Assert.DoesNotContain("amy@example.com", html);
            // Fewer than forty bars fit in one chart, which is linked by its full path in the data
            // folder.
            Assert.Equal(new[] { "<img src=\"" + dir + "\\chart1.png\">" }, Regex.Matches(html, "<img[^>]*>").Cast<Match>().Select(m => m.Value));
            Assert.True(File.Exists(Path.Combine(dir, "chart1.png")));
        }

        [Fact]
        public void ViewReportSplitsMoreThanFortyBarsIntoPages()
        {
            // Forty-five candidates produce more than forty bars, so a second chart image is
            // expected.
            string csv = Csv(Enumerable.Range(1, 45).Select(i => "\"Cand, " + i + "\"," + (50 + i) + ",50,7000,0,N,,,50,60,7000").ToArray());
            string dir = Folder(csv: csv);
            Form1 form = Open("OPAC", dir);

            Assert.Empty(form.Toggle("button2"));
            string html = File.ReadAllText(Path.Combine(dir, "t.html"));
            Assert.Equal(2, Regex.Matches(html, "<img").Count);
            Assert.True(File.Exists(Path.Combine(dir, "chart2.png")));
            Assert.Contains("<td class=\"CellNum\">45</td>", html);

            // The T-Score report has no cutoff bars: the last page ends with the last candidate.
            form = Open("CritiCall", Folder(csv: csv));
            Assert.Empty(form.Toggle("button2"));
            // The second page chart is a private field and is read by reflection. Its labels are
            // every main-chart name after the first 28, ending with the last candidate.
            var page = (Chart)typeof(Form1).GetField("chart2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.Equal(form.Names().Skip(28), page.Series[0].Points.Select(p => p.AxisLabel));
        }

        [Fact]
        public void ReportOptionsTurnEachOtherOnAndOff()
        {
            string dir = Folder();
            Form1 form = Open("OPAC", dir);
            CheckBox phone = form.Get<CheckBox>("CheckPhone"), email = form.Get<CheckBox>("CheckEmail"), table = form.Get<CheckBox>("CheckTable");
            form.Toggle("CheckPhone");
            form.Toggle("CheckEmail");

            // Turning the table off also clears phone and e-mail.
            form.Toggle("CheckTable");
            Assert.False(phone.Checked || email.Checked);
            form.Toggle("CheckChart");
            // With both table and chart off, the page has neither a table nor an image.
            form.Toggle("button2");
            string html = File.ReadAllText(Path.Combine(dir, "t.html"));
            Assert.DoesNotContain("<table", html);
            Assert.DoesNotContain("<img", html);

            // Checking e-mail turns the table back on.
            form.Toggle("CheckEmail");
            Assert.True(table.Checked);
            // This turns the table off again, and checking phone in the next step turns it back
            // on.
            form.Toggle("CheckTable");
            form.Toggle("CheckPhone");
            Assert.True(table.Checked);
        }
    }
}
