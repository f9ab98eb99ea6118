using System;
using System.Linq;
using System.Windows.Forms;

namespace GraphicalScoreReport
{
    /// <summary>
    /// Entry point that refuses to start unless the first argument is one of two accepted mode
    /// flags and four arguments are supplied; the second mode keeps the data file after the window
    /// closes.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>

        [STAThread]
        static void Main(string[] args)
        {
            bool bError = false;
            string ini_file = "";
            string text_data = "";
            string dll_file = "";

            IsDotNetRequirementMet();


            //Validate Input

            if (args.Length < 4)
            {
                bError = true;
            }
            else
            {
                            

                // Any other first argument is rejected, but the paths are still read so the debug
                // check below can rely on args[0].
                if ((args[0] != "xaxbDORVANEX") && (args[0] != "xaxbBCGdebug"))
                {
                    bError = true;
                }

                ini_file = args[1];
                text_data = args[2];
                dll_file = args[3];
            
                // Only the data and library paths have quotes trimmed; the settings path is passed
                // through unchanged.
                if (text_data.Contains('"')) {
                    text_data = text_data.Trim('"');
                }

                if (dll_file.Contains('"')) {
                    dll_file = dll_file.Trim('"');
                } 
            }

            // Returning here means no window is created and nothing is deleted.
            if (bError)
            {
                MessageBox.Show("This program can only run from within a DORVANEX program.");
                return;
            }
            else if (args[0] == "xaxbBCGdebug")
            {
                Form1.bDeleteDataFileOnExit = false;
            }
            else
            {
                Form1.bDeleteDataFileOnExit = true;
            }

            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1(ini_file, text_data, dll_file));          
            }
            catch (Exception)
            {
                // Any failure while building or running the form ends with a generic message;
                // exception details are not shown.
                MessageBox.Show("Error loading program." );
            }   


        }

        static private bool IsDotNetRequirementMet()
        {
           
           Environment.Version.ToString();
           Environment.OSVersion.ToString();
           
           return true;
        }

    }
}
