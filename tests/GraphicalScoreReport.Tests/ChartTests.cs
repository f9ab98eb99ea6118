using System.Linq;
using Xunit;
using static GraphicalScoreReport.Tests.Harness;

namespace GraphicalScoreReport.Tests
{
    public class ChartTests
    {
        [Fact]
        public void OpeningShowsOneBarPerCandidateWithTheCutoffsAtTheEnds()
        {
            var messages = new System.Collections.Generic.List<string>();
            Form1 form = Open("OPAC", Folder(), messages);

            Assert.Empty(messages);
            Assert.Equal(new[] { "A", "1B", "C", "Composite" }, form.Chart().Series.Select(s => s.Name));
            Assert.Equal(new[] { "Cutoff", "Pass, Amy", "Best, Dee", "Fail, Bob", "Slow, Eva", "Low, Fay", "Cutoff" }, form.Names());
            // WPM over 86 and KPH over 12000 become percentages before the composite is summed.
            Assert.Equal(80 + 100 + 100, form.Value("Composite", "Pass, Amy"));
            Assert.Equal(50 + 50 + 50, form.Value("Composite", "Cutoff"));
            Assert.Equal("5", form.Get<System.Windows.Forms.Label>("TestTakerCount").Text);
            Assert.Equal("", form.Get<System.Windows.Forms.TextBox>("MissingCutoff").Text);
        }
    }
}
