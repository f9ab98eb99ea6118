/*
 * Starts the report program through its assembly entry point with different argument lists. Each
 * test checks whether a window opens, which messages come back, and whether the data folder is
 * still there after the form closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static GraphicalScoreReport.Tests.Harness;

namespace GraphicalScoreReport.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Static state is reset first because static fields such as Form1.bDeleteDataFileOnExit
        /// would otherwise carry over between tests in the same process. The entry point gets args
        /// as its one parameter, and the strings that Run returns are what the asserts compare.
        /// </summary>
        private static List<string> Main(string[] args, Action<Form1> whenShown)
        {
            ResetStatics();
            return Run(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { args }), whenShown);
        }

        /// <summary>
        /// The first line splits into only three arguments. The second gives four, but with a
        /// different first argument.
        /// </summary>
        [Theory]
        [InlineData("xaxbDORVANEX OPAC T")]
        [InlineData("xaxbOther OPAC T .")]
        public void WithoutTheParentsArgumentsNoWindowOpens(string line)
        {
            string[] args = line.Split(' ');
            bool opened = false;
            Assert.Equal(new[] { "This program can only run from within a DORVANEX program." }, Main(args, f => opened = true));
            Assert.False(opened);
        }

        [Fact]
        public void CloseInTheParentsModeDeletesTheDataFolder()
        {
            string dir = Folder();
            // Clicking button1 closes the form. Because the first argument names the parent, the
            // static flag ends up set and the folder passed as the fourth argument is removed.
            Assert.Empty(Main(new[] { "xaxbDORVANEX", "OPAC", "T", dir }, f => f.Get<Button>("button1").PerformClick()));
            Assert.True(Form1.bDeleteDataFileOnExit);
            Assert.False(Directory.Exists(dir));
        }

        [Fact]
        public void CloseInDebugModeKeepsTheDataFolder()
        {
            string dir = Folder();
            // The same close with a debug first argument leaves the flag clear, so the data file
            // inside the folder survives.
            Assert.Empty(Main(new[] { "xaxbBCGdebug", "OPAC", "T", dir }, f => f.Get<Button>("button1").PerformClick()));
            Assert.False(Form1.bDeleteDataFileOnExit);
            Assert.True(File.Exists(Path.Combine(dir, "T.csv")));
        }
    }
}
