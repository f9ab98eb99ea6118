/*
 * The pass and SME check boxes are toggled through Harness, and the tests check which candidates
 * remain as bars and in what order. A candidate passes when every stand-alone test score reaches
 * its cutoff, and for CritiCall the T-Score and overall scores count as well.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static GraphicalScoreReport.Tests.Harness;

namespace GraphicalScoreReport.Tests
{
    public class FilterTests
    {
        [Fact]
        public void PassFiltersShowThosePassingOrFailingAndBothOffTurnsPassAllBackOn()
        {
            Form1 form = Open("OPAC", Folder());

            // Toggle also returns the texts of any message boxes, and none are expected. Clearing
            // CheckNotPassAll leaves only the candidates who pass.
            Assert.Empty(form.Toggle("CheckNotPassAll"));
            // A short chart keeps only the leading cutoff bar.
            Assert.Equal(new[] { "Cutoff", "Pass, Amy", "Best, Dee" }, form.Names());

            form.Toggle("CheckNotPassAll");
            form.Toggle("CheckPassAll");
            // The failing three each miss one cutoff: Bob's A is 40 < 50, Eva's 1B is 20 < 43 and
            // Fay's C is 3000 < 6000.
            Assert.Equal(new[] { "Cutoff", "Fail, Bob", "Slow, Eva", "Low, Fay" }, form.Names());

            form.Toggle("CheckNotPassAll");
            Assert.True(form.Get<CheckBox>("CheckPassAll").Checked);
            Assert.Equal(new[] { "Cutoff", "Pass, Amy", "Best, Dee" }, form.Names());
        }

        [Fact]
        public void SmesAreShownOnlyWhenAsked()
        {
            Form1 form = Open("OPAC", Folder());
            // SMEs are hidden on opening.
            Assert.DoesNotContain("Sme, Cy", form.Names());

            Assert.Empty(form.Toggle("CheckSmes"));
            // Cy's composite, 90 + 58.1 + 58.3, is about 206.5, so his bar falls between Dee and
            // Bob.
            Assert.Equal(new[] { "Cutoff", "Pass, Amy", "Best, Dee", "Sme, Cy", "Fail, Bob", "Slow, Eva", "Low, Fay", "Cutoff" }, form.Names());
            Assert.Equal("6", form.Get<Label>("TestTakerCount").Text);
        }

        [Fact]
        public void PassFiltersCombineWithTheSmeChoice()
        {
            Form1 form = Open("OPAC", Folder());
            form.Toggle("CheckSmes");

            // With SMEs shown, clearing CheckPassAll also removes Cy, who passes every cutoff.
            Assert.Empty(form.Toggle("CheckPassAll"));
            Assert.Equal(new[] { "Cutoff", "Fail, Bob", "Slow, Eva", "Low, Fay" }, form.Names());

            form.Toggle("CheckPassAll");
            form.Toggle("CheckNotPassAll");
            // Cy passes with 90 ≥ 50, 50 ≥ 43 and 7000 ≥ 6000.
            Assert.Equal(new[] { "Cutoff", "Pass, Amy", "Best, Dee", "Sme, Cy" }, form.Names());
        }

        [Fact]
        public void ATestThatIsNotStandAloneDecidesNoPass()
        {
            // A fourth field of 0 on A's line clears its stand-alone flag. Bob fails only A, so he
            // now counts as passing.
            Form1 form = Open("OPAC", Folder(Info.Replace("A\t%\t50", "A\t%\t50\t0")));

            form.Toggle("CheckNotPassAll");
            Assert.Equal(new[] { "Cutoff", "Pass, Amy", "Best, Dee", "Fail, Bob" }, form.Names());
        }

        [Fact]
        public void TheTScoreFilterUsesEveryModuleAndTheOverallScores()
        {
            Form1 form = Open("CritiCall", Folder());
            Assert.Equal("Include those who pass all cutoffs", form.Get<CheckBox>("CheckPassAll").Text);

            Assert.Empty(form.Toggle("CheckNotPassAll"));
            // Only Amy and Dee reach every cutoff, with T-Score 70 and 75 ≥ 50, Non-DE 80 and 90 ≥
            // 60 and DE 9000 and 6500 ≥ 6000. Each of the others also fails a test, and no cutoff
            // bar is expected.
            Assert.Equal(new[] { "Best, Dee", "Pass, Amy" }, form.Names());
        }
    }
}
