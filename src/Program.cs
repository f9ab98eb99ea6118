using System;
using System.Linq;
using System.Windows.Forms;

namespace GraphicalScoreReport
{
    /// <summary>
    /// Entry point that refuses to start unless the first argument is one of two accepted mode
    /// flags and four arguments are supplied; the second mode keeps the data folder after the
    /// window closes.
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
            string app_name = "";
            string auto_test = "";
            string data_folder = "";

            IsDotNetRequirementMet();


            //Validate Input

            if (args.Length < 4)
            {
                bError = true;
            }
            else
            {
                            

                // Any other first argument is rejected, but the arguments are still read so the
                // debug check below can rely on args[0].
                if ((args[0] != "xaxbDORVANEX") && (args[0] != "xaxbBCGdebug"))
                {
                    bError = true;
                }

                app_name = args[1];
                auto_test = args[2];
                data_folder = args[3];
            
                // Only the AutoTest name and the data folder have quotes trimmed; the app name is
                // passed through unchanged.
                if (auto_test.Contains('"')) {
                    auto_test = auto_test.Trim('"');
                }

                if (data_folder.Contains('"')) {
                    data_folder = data_folder.Trim('"');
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
                Application.Run(new Form1(app_name, auto_test, data_folder));          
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
