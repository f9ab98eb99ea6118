/*
 * Builds an interactive candidate score report from a folder that holds a tab-separated test-info
 * file and a CSV of scores. The constructor that takes arguments reads the test list into Tests,
 * keeps the full list in TestsBk, and then runs DoMultiTests. DoMultiTests binds the query result
 * from MakeQueryString into chart1 through the OLE DB text provider, giving one stacked-bar series
 * per test plus a final composite series. It then scales, sums, configures, sizes, sorts and
 * colors the chart. Checkbox and combo handlers change the filter flags or replace Tests and call
 * ReLoadData, which runs that same path again. View Report writes an HTML page of chart PNG pages
 * and a score table, and Close can delete the whole report folder. Tests and chart1's series must
 * stay in the same order, because the table writer and the scaling code index them in parallel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;
using Dundas.Charting.WinControl;
using System.Diagnostics;
using System.Threading;

namespace GraphicalScoreReport
{
    public class Form1 : Form
    {
        #region variables_and_properties
        /// <summary>
        /// When true, button1_Click deletes the info file, the data file, the HTML file and the
        /// chart images, then every file in strDataFolder and the folder itself before closing.
        /// </summary>
        public static bool bDeleteDataFileOnExit = true;
        /// <summary>
        /// Axis label of the cutoff rows in the data. Rows with this label are the reference bars
        /// at the start and/or end of each series: they are pinned in place while sorting, left
        /// unnumbered in the table and not counted as test takers.
        /// </summary>
        private static string strCutoffName = "Cutoff";
        /// <summary>
        /// InitForm reads this: when set, the grid is hidden and the chart is stretched over the
        /// grid's area.
        /// </summary>
        private static bool bChartOnly = true;
        private static bool bGridOnly = false;
        private static int nDefaultWidth = 1024;
        private static int nDefaultHeight = 768;
        /// <summary>
        /// AdjustChartDataAndLabel divides WPM scores by nKbScale and KPH scores by nDeScale, then
        /// multiplies by 100, so all bars share one length scale; 43 WPM becomes 43 / 86 * 100 =
        /// 50. Both divisors are set to 100 for the app that shows the Reports combo, which leaves
        /// those scores unscaled.
        /// </summary>
        private static int nKbScale = 86;
        private static int nDeScale = 12000;
        // maximum of candidates per PDF page
        private static int nMaxCandidatesPerFirstPage = 30;
        /// <summary>
        /// Slots per exported image after the first page. Two slots go to the cutoff bars, so a
        /// full later page holds 40 candidates.
        /// </summary>
        private static int nMaxCandidatesPerPage = 42;
        /// <summary>
        /// With this many chart points or fewer, CreateChartImageFiles saves chart1 as one image
        /// instead of splitting it into pages.
        /// </summary>
        private static int nMaxFitInFirstPage = 40;
        /// <summary>
        /// With 2 to 6 points, LoadDataMultiTests removes the trailing cutoff point, so a short
        /// chart shows only the leading cutoff bar.
        /// </summary>
        private static int nMinBarsForDoubleCutoffBars = 7;


        /// <summary>
        /// Sum of the per-test cutoffs in the shared bar scale, rounded. CalcCompositeCutoff sets
        /// it, and ConfigMultiTests draws it as a red strip line.
        /// </summary>
        private int nTotalCutoff;
        /// <summary>
        /// Counter behind the chart image file names. GetNewImageNumber pre-increments it, so the
        /// first image is chart1.png, and the count carries on across reports in one session.
        /// </summary>
        private int nImageCount;

        /// <summary>
        /// Cutoffs for the DE overall score, the Non-DE overall score and the T-Score, read from
        /// the info file header. Zero means no cutoff is set, and GetMissingCutoffs lists such
        /// entries.
        /// </summary>
        private int nDeCutoff = 0;
        private int nNonDeCutoff = 0;
        private int nTscoreCutoff = 0;

        /// <summary>
        /// Counts, per score type, of tests with a positive cutoff and with none.
        /// CheckAllModuleScoreCutoffs fills them, and ReportChoiceChanged uses them to decide
        /// whether the passing checkboxes stay enabled.
        /// </summary>
        private int nKbWithCutoff = 0;
        private int nDeWithCutoff = 0;
        private int nOtherWithCutoff = 0;

        private int nKbWithoutCutoff = 0;
        private int nDeWithoutCutoff = 0;
        private int nOtherWithoutCutoff = 0;

        /// <summary>
        /// Pixel heights for exported chart pages; the first page is shorter.
        /// CreateMultiChartImageFiles shrinks either one when a page is well short of full.
        /// </summary>
        private int nPrintChartHeight = 1000;
        private int nPrintChartHeightFirstPage = 768;

        private bool bWantSmes;
        private bool bWantPhone;
        private bool bWantEmail;
        /// <summary>
        /// Set when reading the info or data file fails. It stops the rest of the load pipeline and
        /// report creation, and leads to the controls being disabled.
        /// </summary>
        private bool bFatalError;
        /// <summary>
        /// Set by LoadAdditionalData when any loaded row has a non-empty phone or email.
        /// DoMultiTests uses them to enable the matching checkboxes.
        /// </summary>
        private bool bHasPhone;
        private bool bHasEmail;
        /// <summary>
        /// ReadTestInfo resets this to false and sets it true only for a "HasWeight:1" header item.
        /// It controls whether the T-Score report is offered and whether the weight warning shows.
        /// </summary>
        private bool bHasWeight = true;
        private bool bHasTScore;
        private bool bHasDeOverallScore;
        private bool bHasKb;
        private bool bHasNonDeOverallScore;
        /// <summary>
        /// Current sort mode. SortByScores and SortByNames are kept opposite to each other and both
        /// write to it.
        /// </summary>
        private bool bSortByScore = true;
        /// <summary>
        /// Passing filters for MakeQueryString. Both true means no pass/fail filter; ReLoadData
        /// never lets both be false.
        /// </summary>
        private bool bWantAllPassing = true;
        private bool bWantNotAllPassing = true;
        private bool bWantChart = true;
        private bool bWantTable = true;
        /// <summary>
        /// Starts true so that the SelectedIndexChanged raised when FillReportsCombo selects item 0
        /// is skipped. FillReportsCombo calls ReportChoiceChanged itself right after, and later
        /// changes are handled normally.
        /// </summary>
        private bool bIgnoreComboChanged = true;

        /// <summary>
        /// First chart height seen by ResizeChart. It is restored whenever 20 or fewer points are
        /// shown.
        /// </summary>
        private int nOriginalChartHeight = 0;

        /// <summary>
        /// Prefix that AddTestNamePrefix puts on test names whose first letter is outside A-Z, so
        /// they work as query column names. The prefix begins with a letter, so a name that already
        /// has it is not prefixed again.
        /// </summary>
        private string strFieldNameDummyLeading = "zzzxxx";

        /// <summary>
        /// Default paths and names. The constructor that takes arguments replaces the HTML path,
        /// the folder and the data file name. GetHtmlStyle turns the bare style file name into a
        /// full path when it can find the file.
        /// </summary>
        private string strHtmlFile = "d:\\C#test.html";
        private string strApp = "C4";
        private string strRptTitle = "Score Report";
        private string strAutoTest = "Sample AutoTest";
        private string strDataFolder = "d:\\!Rpt";
        private string strDataFileName = "DummyData2.csv";
        private string strStyleFile = "RptStyle.txt";
        private string strAutoTestInfoFile = "AutoTestRpt.txt";

        /// <summary>
        /// Full paths of the PNG files written for the current report, in page order.
        /// CreateChartImageFiles rebuilds the list, and CreateHtmlReport emits one img tag per
        /// entry.
        /// </summary>
        private List<string> strImages = new List<string>();
        private string[] strDataHeader;

        /// <summary>
        /// Tests are the tests now charted, in the same order as chart1 series 0..n-1; series n is
        /// the composite. TestsBk is the full list from the info file, and ReportChoiceChanged can
        /// replace Tests with a single synthetic entry or a subset of it.
        /// </summary>
        private TestInfo[] Tests;
        private TestInfo[] TestsBk;

        /// <summary>
        /// Score type that selects a group report ("KPH", "%" or "WPM"). An empty value means a
        /// single-test report, which MakeRptTestArray looks up by name.
        /// </summary>
        private string strGroupScoreType = "";
        /// <summary>
        /// Table from series name to color, built once by AssignTestColors. SetTestBarColor uses it
        /// so each test keeps its color in every report and on every exported page.
        /// </summary>
        private TestBarColor[] BarColorsSaved;

        private int nTableRowsWritten = 0;

        /// <summary>
        /// Temporary chart for one exported page. CreateMultiChartImageFiles builds a new one on
        /// each call, and CreateChartImageFiles disposes it after that page is saved.
        /// </summary>
        private Chart chart2;

        private System.ComponentModel.IContainer components = null;
        private Chart chart1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label Title1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox CheckPassAll;
        private System.Windows.Forms.CheckBox CheckNotPassAll;
        private System.Windows.Forms.CheckBox CheckPhone;
        private System.Windows.Forms.CheckBox CheckEmail;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.CheckBox CheckTable;
        private System.Windows.Forms.CheckBox CheckSmes;
        private System.Windows.Forms.CheckBox CheckChart;
        private System.Windows.Forms.CheckBox SortByScores;
        private System.Windows.Forms.CheckBox SortByNames;
        private System.Windows.Forms.Label SortByNamesLine2;
        private System.Windows.Forms.Label ReportsLabel;
        private System.Windows.Forms.ComboBox ReportsCombo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label TestTakerCount;
        private System.Windows.Forms.Label MissingCutoffLabel;
        private System.Windows.Forms.TextBox MissingCutoff;
        private System.Windows.Forms.Label WeightNotSet;

        #endregion

        #region init

        /// <summary>
        /// Uses the built-in default app, test and folder values and goes straight to layout and
        /// loading. It does not read the test-info file.
        /// </summary>
        public Form1()
        {
            strRptTitle += " for " + strAutoTest;
            InitializeComponent();
            InitForm("");
            DoMultiTests();
        }

        public Form1(string strApp, string strAutoTest, string strRptDir)
        {
            this.strAutoTest = strAutoTest;
            this.strApp = strApp;

            strDataFolder = strRptDir;
            // FixDataFileName replaces each character that is not a letter or digit with '_', so
            // "Test 1 (A)" gives "Test_1__A_". The CSV is that name plus ".csv", and the HTML file
            // is the same name lowercased plus ".html" inside strDataFolder.
            strDataFileName = FixDataFileName(strAutoTest);
            strHtmlFile = strDataFileName + ".html";
            strDataFileName += ".csv";
            strHtmlFile = strHtmlFile.ToLower();
            strHtmlFile = strHtmlFile.Replace(' ', '_');

            strHtmlFile = strDataFolder + "\\" + strHtmlFile;

            strRptTitle += " for " + strAutoTest;

            InitializeComponent();
            // If the info file cannot be read, the form still opens, but with the chart hidden,
            // the controls disabled and no data loaded.
            if (!ReadTestInfo())
            {
                bFatalError = true;
                chart1.Visible = false;
                DisableAllControls();
                return;
            }
            // Keeps the full test list before ReportChoiceChanged, which runs inside
            // CheckReportsCombo, may replace Tests with one test or a subset.
            TestsBk = Tests;

            // For the app that shows the Reports combo, this fills the combo and runs
            // ReportChoiceChanged, which already reloads the chart once before the load below.
            CheckReportsCombo();

            // Has to run before DoMultiTests, because ConfigMultiTests draws the cutoff strip line
            // from nTotalCutoff.
            CalcCompositeCutoff();
            InitForm("");
            DoMultiTests();

            // Resolves the style file path only now. CreateHtmlReport reads that file each time a
            // report is written.
            GetHtmlStyle();
        }

        /// <summary>
        /// Sizes the form to the default size and centers it. With bChartOnly, the chart grows to
        /// cover the grid's area as well; in the layout set up by InitializeComponent the chart
        /// starts at 52 and the grid ends at 708, so the chart gets about 656 px.
        /// </summary>
        private void InitForm(string str)
        {
            Width = nDefaultWidth;
            Height = nDefaultHeight;
            this.CenterToScreen();
             
            if (bChartOnly || bGridOnly)
            {
                Rectangle s1 = chart1.ClientRectangle;
                Rectangle s2 = dataGridView1.ClientRectangle;

                s1 = chart1.RectangleToScreen(s1);
                s2 = dataGridView1.RectangleToScreen(s2);

                int nNewHeight = s2.Bottom - s1.Top;
                if (bChartOnly)
                {
                    dataGridView1.Visible = false;
                    chart1.Height = nNewHeight;
                }
                else if (bGridOnly)
                {
                    chart1.Visible = false;
                    dataGridView1.Top = dataGridView1.Bottom - nNewHeight;
                    dataGridView1.Height = nNewHeight;
                }
            }
        }

        #endregion

        #region data
        /// <summary>
        /// Clears points and then removes every series, including the initial "Default" series, so
        /// the next DataBindTable starts from an empty chart.
        /// </summary>
        private void ClearChart(ref Chart chart)
        {
            while (chart.Series.Count > 0)
            {
                chart.Series[0].Points.Clear();
                chart.Series.RemoveAt(0);
            }
        }
        private void ClearChart1()
        {
            ClearChart(ref chart1);
        }
        private void ClearChart2()
        {
            ClearChart(ref chart2);
        }

        /// <summary>
        /// Binds a fixed cell range of an Excel sheet to chart1, using the Name column for the X
        /// values.
        /// </summary>
        private void LoadData_x()
        {
            string strDataExcel = @"d:\DummyData.xls";
            string strCmnd = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strDataExcel + ";Extended Properties=\"Excel 8.0;HDR=YES\"";
            OleDbConnection con = new OleDbConnection(strCmnd);

            con.Open();
            OleDbCommand sel = new OleDbCommand("Select * From [Sheet1$E1:G11]", con);

            OleDbDataReader drOleDb = sel.ExecuteReader(CommandBehavior.CloseConnection);
            chart1.DataBindTable(drOleDb, "Name");
            drOleDb.Close();
            con.Close();
        }

        /// <summary>
        /// The load pipeline: bind scores from the CSV, attach phone and email, swap in weighted
        /// scores for one report, scale and sum into the composite, trim the trailing cutoff on
        /// short charts, then strip name prefixes. Each step after the first runs only while
        /// bFatalError is still false.
        /// </summary>
        private void LoadDataMultiTests()
        {
            if (strApp == "CritiCall")
            {
                // These are static fields, so the value of 100 stays in effect for the rest of the
                // process.
                nKbScale = 100;
                nDeScale = 100;
            }

            bFatalError = false;
            LoadDataMultiTestsCsv();
            if (!bFatalError)
            {
                LoadAdditionalData();
            }

            if ((!bFatalError) && (strApp == "CritiCall"))
            {
                // Only the "All Non-DE Test Modules" report uses the weighted file; it runs before
                // CalcCompositeScores so the composite sums the weighted values.
                string s = ReportsCombo.SelectedItem.ToString();
                if (s == "All Non-DE Test Modules")
                {
                    LoadWeightedScores();
                }
            }

            if (!bFatalError)
            {
                CalcCompositeScores();
            }

            if (!bFatalError)
            {
                // Example: 5 points (cutoff, three candidates, cutoff) become 4 points, keeping
                // only the leading cutoff. Each series is checked on its own last label.
                int nPts = chart1.Series[0].Points.Count;
                if ((nPts > 1) && (nPts < nMinBarsForDoubleCutoffBars))
                {
                    for (int i = 0; i < chart1.Series.Count; i++)
                    {
                        if (chart1.Series[i].Points[nPts - 1].AxisLabel == strCutoffName)
                        {
                            chart1.Series[i].Points.RemoveAt(nPts - 1);
                        }
                    }
                }
            }

            if (!bFatalError)
            {
                // Removes the prefix from series names and from Tests so that later lookups by
                // test name, such as the bar colors, use the real names.
                AdjustSeriesName();
            }

            if (!bFatalError)
            {
                AdjustLegends();
            }

            if (bFatalError)
            {
                DisableAllControls();
            }
        }

        /// <summary>
        /// Binds a fixed cell range of another Excel sheet to chart1 in the same way as LoadData_x.
        /// </summary>
        private void LoadDataMultiTestsXls()
        {
            string strDataExcel = @"d:\DummyData2.xls";
            string strCmnd = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strDataExcel + ";Extended Properties=\"Excel 8.0;HDR=YES\"";
            OleDbConnection con = new OleDbConnection(strCmnd);

            con.Open();
            OleDbCommand sel = new OleDbCommand("Select * From [Sheet3$A1:F11]", con);

            OleDbDataReader drOleDb = sel.ExecuteReader(CommandBehavior.CloseConnection);
            chart1.DataBindTable(drOleDb, "Name");
            drOleDb.Close();
            con.Close();
        }

        /// <summary>
        /// Reads a tab-delimited text file through the OLE DB text provider. The folder is the data
        /// source and the file name acts as the table.
        /// </summary>
        private void LoadDataMultiTestsTxt()
        {
            string dir = @"d:\";
            string file = "DummyData2.txt";
            string strCmnd = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dir + ";Extended Properties=\"Text;HDR=Yes;FMT=TabDelimited\"";
            OleDbConnection con = new OleDbConnection(strCmnd);

            string strSql = "Select * from " + file;
            OleDbCommand sel = new OleDbCommand(strSql, con);
            sel.Connection.Open();
            OleDbDataReader drOleDb = sel.ExecuteReader(CommandBehavior.CloseConnection);
            chart1.DataBindTable(drOleDb, "Name");
            drOleDb.Close();
            con.Close();
        }

        /// <summary>
        /// Primary score load. DataBindTable makes Name the axis label and turns each other
        /// selected column into a series in SELECT order, so the series follow Tests and Composite
        /// comes last. A failure closes the connection, shows the error and sets bFatalError.
        /// </summary>
        private void LoadDataMultiTestsCsv()
        {
            string dir = strDataFolder;
            string file = strDataFileName;
            string strCmnd = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dir + ";Extended Properties=\"Text;HDR=Yes;FMT=CSVDelimited\""; // HDR="Yes" says to use column names from the first row, by default it’s set to "No"
            OleDbConnection con = new OleDbConnection(strCmnd);

            // True only for the T-Score report with a single passing filter; the WHERE clause then
            // tests every module and the overall scores.
            bool bFilterAllTests = GetTScoreForeFilter();
            string strSql = MakeQueryString(file, true, bFilterAllTests);
            try
            {
                OleDbCommand sel = new OleDbCommand(strSql, con);
                sel.Connection.Open();
                OleDbDataReader drOleDb = sel.ExecuteReader(CommandBehavior.CloseConnection);
                chart1.DataBindTable(drOleDb, "Name");
                drOleDb.Close();
                con.Close();
            }
            catch (System.Exception ex)
            {
                con.Close();
                ErrReadingDataFile(ex.Message);
                bFatalError = true;
            }

        }

        /// <summary>
        /// Loads weighted values from "&lt;data name&gt;_weighted.csv", so "Test_1.csv" gives
        /// "test_1_weighted.csv". Rows are matched to chart points in order by Name. A row whose
        /// Name differs from the current point is skipped without advancing, which covers rows the
        /// chart's filter left out.
        /// </summary>
        private void LoadWeightedScores()
        {
            string dir = strDataFolder;
            string file = strDataFileName;
            file = file.ToLower();
            file = file.Replace(".csv", "_weighted.csv");
            string strCmnd = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dir + ";Extended Properties=\"Text;HDR=Yes;FMT=CSVDelimited\""; // HDR="Yes" says to use column names from the first row, by default it’s set to "No"
            OleDbConnection con = new OleDbConnection(strCmnd);
            
            // The passing filters are turned off just while building this query, so that it
            // returns every candidate; the SME filter still applies. The flags are restored at
            // once.
            bool bWantAllPassingSaved = bWantAllPassing;
            bool bWantNotAllPassingSaved = bWantNotAllPassing;
            bWantAllPassing = true;
            bWantNotAllPassing = true;
            string strSql = MakeQueryString(file, true, false);
            bWantAllPassing = bWantAllPassingSaved;
            bWantNotAllPassing = bWantNotAllPassingSaved;

            int nSeries = chart1.Series.Count;
            if (nSeries <= 0) return;   //should not happen
            int nRecord = 0;
            string strName = "";
            try
            {
                OleDbCommand sel = new OleDbCommand(strSql, con);
                sel.Connection.Open();
                OleDbDataReader drOleDb = sel.ExecuteReader(CommandBehavior.CloseConnection);
                int nPts = chart1.Series[0].Points.Count;
                while (drOleDb.Read())
                {
                    if (nRecord >= nPts) break;
                    strName = drOleDb["Name"].ToString();
                    if (strName == chart1.Series[nSeries - 1].Points[nRecord].AxisLabel)
                    {
                        for (int i = 0; i < Tests.Length; i++)
                        {
                            String strValue = drOleDb[Tests[i].strTestName].ToString();
                            // The value already on the point (the raw score) becomes its label,
                            // and the weighted value becomes the bar length. int.Parse throws on a
                            // blank or non-integer value, and the catch reports the row and name.
                            String strValueOld = chart1.Series[Tests[i].strTestName].Points[nRecord].YValues[0].ToString();
                            chart1.Series[Tests[i].strTestName].Points[nRecord].Label = strValueOld;
                            chart1.Series[Tests[i].strTestName].Points[nRecord].YValues[0] = int.Parse(strValue);
                        }
                    }
                    else
                    {
                        if (strName == "")
                        {
                            System.Windows.Forms.MessageBox.Show("Name is blank.");
                        }
                        continue;
                    }
                    nRecord++;
                }
                drOleDb.Close();
                con.Close();
      
            }
            catch (System.Exception ex)
            {
                con.Close();
                System.Windows.Forms.MessageBox.Show("Error reading data. Row:" + nRecord.ToString() + " - " + strName + ".\r\n\r\n" + ex.Message, strApp);
            }
        }

        /// <summary>
        /// Runs a second query with the same filters to fetch Phone and Email, so its rows line up
        /// with the chart points. The values are stored as attributes on the composite series
        /// points, where CreateHtmlReport reads them.
        /// </summary>
        private void LoadAdditionalData()
        {
            string dir = strDataFolder;
            string file = strDataFileName;
            bHasPhone = false;
            bHasEmail = false;
            string strCmnd = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dir + ";Extended Properties=\"Text;HDR=Yes;FMT=CSVDelimited\""; // HDR="Yes" says to use column names from the first row, by default it’s set to "No"
            OleDbConnection con = new OleDbConnection(strCmnd);
            bool bFilterAllTests = GetTScoreForeFilter();
            string strSql = MakeQueryString(file, false, bFilterAllTests);

            int nSeries = chart1.Series.Count;
            if (nSeries <= 0) return;   //should not happen
            int nRecord = 0;
            string strName = "";
            try
            {
                OleDbCommand sel = new OleDbCommand(strSql, con);
                sel.Connection.Open();
                OleDbDataReader drOleDb = sel.ExecuteReader(CommandBehavior.CloseConnection);
                string strPhone = "";
                string strEmail = "";
                // Stops after every chart point has been matched, so extra rows are ignored.
                int nPts = chart1.Series[0].Points.Count;  //all points(DataPoints) and labels(DataPointsAttributes)
                while (drOleDb.Read())
                {
                    if (nRecord >= nPts) break;
                    strName = drOleDb["Name"].ToString();
                    if (strName == chart1.Series[nSeries - 1].Points[nRecord].AxisLabel)
                    {
                        strPhone = drOleDb["Phone"].ToString();
                        strEmail = drOleDb["Email"].ToString();
                        chart1.Series[nSeries - 1].Points[nRecord].SetAttribute("Phone", strPhone);
                        chart1.Series[nSeries - 1].Points[nRecord].SetAttribute("Email", strEmail);
                        if (strPhone.Length > 0) bHasPhone = true;
                        if (strEmail.Length > 0) bHasEmail = true;
                    }
                    else if (strName == "")
                    {
                        System.Windows.Forms.MessageBox.Show("Name is blank.");
                        continue;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Name mismatch.");
                    }
                    nRecord++;
                }
                drOleDb.Close();
                con.Close();
              
            }
            catch (System.Exception ex)
            {
                con.Close();
                System.Windows.Forms.MessageBox.Show("Error reading data. Row:" + nRecord.ToString() + " - " + strName + ".\r\n\r\n" + ex.Message, strApp);
            }
 
        }

        /// <summary>
        /// Builds the SELECT. Example with tests A and B, SMEs excluded and only passing candidates
        /// wanted: "Select [Name], [A], [B], [Composite] from [f.csv] where ([Sme]='N') AND
        /// (([A]&gt;=cA AND [B]&gt;=cB))". Only stand-alone tests use their cutoff; the others
        /// compare against 0.
        /// </summary>
        private string MakeQueryString(string strFile, bool bPrimary, bool bFilterAllTests)
        {
            // The prefix stays on Tests after this returns, except in the bFilterAllTests case,
            // until AdjustSeriesName removes it. Series bound from the prefixed column names
            // therefore match Tests during scaling and weighting.
            AddTestNamePrefix();  //in case a test name starts with an integer or punctuation

            string strRes = "Select [Name]";

            if (bPrimary)
            {
                for (int i = 0; i < Tests.Length; i++)
                {
                    strRes += ", [" + Tests[i].strTestName + "]";
                }
                strRes += ", [Composite]";
            }
            else
            {
                strRes += ", [Phone], [Email]";
            }
            // When bFilterAllTests is set, the filter uses the full test list in TestsBk, while
            // the columns selected above still come from the current Tests. The full list gets the
            // same name prefix for the query, and Tests is restored before returning.
            TestInfo[] TestsBkBk = null;
            if (bFilterAllTests)
            {
                TestsBkBk = Tests;
                Tests = TestsBk;
                AddTestNamePrefix();
            }

            strRes += " from ";
            strRes += "[" + strFile + "]";

            if (!bWantSmes)
            {
                strRes += " where ([Sme]='N')";
            }
            // A filter is added only when exactly one of the two passing flags is set; with both
            // set there is nothing to filter out.
            if (((bWantAllPassing && !bWantNotAllPassing)) || ((!bWantAllPassing && bWantNotAllPassing)))
            {
                string strAndOr = " AND ";
                string strGE = ">=";
                if (strRes.Contains("where"))
                {
                    strRes += " AND (";
                }
                else
                {
                    strRes += " where ";
                }
                // For "not passing", each test comparison becomes < joined with OR, and the Cutoff
                // row is always kept so the reference bar still shows.
                if (!bWantAllPassing)
                {
                    strGE = "<";
                    strAndOr = " OR ";
                    strRes += "( Name='Cutoff') OR ";  //always show the cutoff bar
                }

                strRes += "(";
                for (int i = 0; i < Tests.Length; i++)
                {
                    if (i > 0) strRes += strAndOr;
                    strRes += "[" + Tests[i].strTestName + "]";
                    strRes += strGE;
                    if (!Tests[i].bStandAlone)
                    {
                        strRes += "0";
                    }
                    else
                    {
                        strRes += Tests[i].nCutoffScore.ToString();
                    }
                }
                // For the T-Score filter, the overall scores join the same AND or OR chain,
                // compared with their header cutoffs.
                if (bFilterAllTests && TestsBkBk != null)
                {
                    if (bHasNonDeOverallScore || bHasDeOverallScore)
                    {
                        if (bHasNonDeOverallScore)
                        {
                            strRes += strAndOr;
                            strRes += "[Non-DE Overall Score]";
                            strRes += strGE;
                            strRes += nNonDeCutoff.ToString();
                        }

                        if (bHasDeOverallScore)
                        {
                            strRes += strAndOr;
                            strRes += "[DE Overall Score]";
                            strRes += strGE;
                            strRes += nDeCutoff.ToString();
                        }
                    }
                }
                strRes += ")";

                // Closes the parenthesis opened after the SME condition, so the SME test applies
                // to the whole pass/fail group.
                if (!bWantSmes)
                {
                    strRes += ")";
                }
            }
            
            if (bFilterAllTests && TestsBkBk != null)
            {
                RemoveTestNamePrefix();
                Tests = TestsBkBk;
            }
            return strRes;
        }

        /// <summary>
        /// Reads every line of the data file into strDataHeader. On failure it shows the error and
        /// returns false.
        /// </summary>
        private bool GetDataHeaderCsv()
        {
            string strDataFile = strDataFolder + "\\" + strDataFileName;
            try
            {
                strDataHeader = File.ReadAllLines(strDataFile);
            }
            catch (Exception ex)
            {
                ErrReadingDataFile(ex.Message);
                return false;
            }
            return true;
        }

        #endregion

        #region ActionSetting

        /// <summary>
        /// Order matters: the chart is loaded, then configured, then sized. For the T-Score report
        /// the cutoff bars are removed before sorting, so sorting finds none to pin. Colors come
        /// last, after the series names have lost their prefixes.
        /// </summary>
        private void DoMultiTests()
        {
            Title1.Text = strRptTitle;

            DoWaitCursor(true);
            ClearChart1();
            bChartOnly = true;
            LoadDataMultiTests();
            if (bFatalError)
            {
                // After a failed load, the test-taker count shows 0 and the missing-cutoff list is
                // hidden.
                UpdateMiscControls(true);
                return;
            }
            ConfigMultiTests(ref chart1);
            ResizeChart();
            if ((Tests.Length > 0) && (Tests[0].strTestName == "T-Score"))
            {
                RemoveCutoffBars(ref chart1);
            }
            
            SortChart(bSortByScore);
            CheckPhone.Enabled = bHasPhone;
            CheckEmail.Enabled = bHasEmail;
            UpdateMiscControls(false);
            AssignTestColors();
            // AssignTestColors builds the color table only on the first call, and only when
            // TestsBk holds more than one test; otherwise SetTestBarColor does nothing.
            SetTestBarColor(ref chart1);
        }
        /// <summary>
        /// Applies the settings that do not depend on point order to chart1 and to each exported
        /// page. Every series but the last becomes a stacked cylinder bar labelled with its value.
        /// The composite series becomes a transparent bar with blank labels and no legend entry, so
        /// it stays out of sight but still drives sorting.
        /// </summary>
        private void ConfigMultiTests(ref Chart chart)
        {
            // nTotalCutoff must be computed by CalcCompositeCutoff before this runs.
            int nCutoff = nTotalCutoff;
            //all settings in this method will NOT change when data are sorted

            chart.ChartAreas["Default"].AxisX.Reverse = true;
            chart.ChartAreas[0].AxisX.Interval = 1;
            HideYaxisValues(ref chart);
            chart.ChartAreas[0].AxisY.MajorGrid.LineStyle = ChartDashStyle.Dot;
            chart.ChartAreas[0].AxisX.MajorGrid.LineStyle = ChartDashStyle.Dot;

            // The X axis is reversed and every category is labelled (interval 1). Y axis values
            // are hidden, because each bar carries its own value label.
            for (int i = 0; i < chart.Series.Count - 1; i++)  //except the last series
            {
                chart.Series[i].Type = SeriesChartType.StackedBar;
                chart.Series[i]["DrawingStyle"] = "Cylinder";  //Sets drawing style for Cylinder, Pyramid, Cone & Wedge charts.
                chart.Series[i].ShowLabelAsValue = true;
            }

            chart.Series[chart.Series.Count - 1].Type = SeriesChartType.Bar;
            chart.Series[chart.Series.Count - 1].Color = Color.Transparent;
            chart.Series[chart.Series.Count - 1].ShowLabelAsValue = true;
            chart.Series[chart.Series.Count - 1].ShowInLegend = false;

            chart.Legends["Default"].Enabled = true;
            chart.Legends["Default"].Docking = LegendDocking.Bottom;
            chart.Legends["Default"].Alignment = StringAlignment.Center;

            // Clearing the strip lines first keeps a reload from stacking a second cutoff line.
            chart.ChartAreas["Default"].AxisY.ScrollBar.Enabled = true;
            chart.ChartAreas["Default"].AxisY.ScrollBar.Size = 10.0;
            chart.ChartAreas["Default"].AxisY.ScrollBar.Buttons = ScrollBarButtonStyle.SmallScroll;

            //Draw bar for cutoff line
            chart.ChartAreas["Default"].AxisY.StripLines.Clear();
            StripLine d;
            // A red line at nTotalCutoff is drawn only for a single test that is not the T-Score;
            // with several stacked tests, the cutoff bars show the reference instead.
            if ((Tests[0].strTestName != "T-Score") && (Tests.Length == 1))
            {
                d = new StripLine();
                d.BackColor = Color.FromArgb(255, Color.Red);
                d.IntervalOffset = nCutoff;
                d.StripWidth = 0.1;
                chart.ChartAreas["Default"].AxisY.StripLines.Add(d);
            }
            chart.ChartAreas["Default"].AxisY2.CustomLabels.Add(280, 290, "");

            foreach (DataPoint o in chart.Series[chart.Series.Count - 1].Points)
            {
                o.Label = " ";              
            }
        }


        #endregion

        #region report
        /// <summary>
        /// Writes and opens the HTML report, but only when data loaded successfully. Any exception
        /// is shown in a message box.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (!bFatalError)
            {
                try
                {
                    DoWaitCursor(true);
                    CreateHtmlReport();
                    DoWaitCursor(false);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Error creating HTML file.\r\n\r\n" + ex.Message, strApp);
                }
            }
        }

        /// <summary>
        /// Writes the report: style, a heading chosen by strApp, timestamp, test title, chart
        /// images, then the score table. The style file is read first, so a missing style file
        /// aborts before anything is written.
        /// </summary>
        private void CreateHtmlReport()
        {
            string strStyle = System.IO.File.ReadAllText(strStyleFile);
            if (bWantChart)
            {
                CreateChartImageFiles();
            }
            using (StreamWriter strmWriter = new StreamWriter(strHtmlFile))
            {
                strmWriter.WriteLine("<html>");
                strmWriter.Write("<title>");
                strmWriter.Write(strApp);
                strmWriter.Write(" Graphical Score Report");
                strmWriter.Write("</title>");
                strmWriter.WriteLine(strStyle);
                strmWriter.WriteLine("<html>");
                strmWriter.WriteLine("<body class=\"BodyText\">");
                // Each known strApp value gets its own heading; any other value gets a fixed
                // default heading.
                if (strApp == "C4")
                {
                    strmWriter.WriteLine("<h2 align=\"center\">C4: CritiCall for Contact Centers</h2>");
                }
                else if (strApp == "OPAC")
                {
                    strmWriter.WriteLine("<h2 align=\"center\">Office Proficiency Assessment and Certification</h2>");
                }
                else if (strApp == "CritiCall")
                {
                    strmWriter.WriteLine("<h2 align=\"center\">" + strApp + "</h2>");
                }
                else
                {
                    strmWriter.WriteLine("<h2 align=\"center\">DORVANEX</h2>");
                }
                strmWriter.WriteLine("<h2 align=\"center\">Score Report</h2>");
                strmWriter.Write("<h5 align=\"center\">");
                strmWriter.Write(DateTime.Now.ToString("f"));
                strmWriter.WriteLine("</h5>");
                strmWriter.WriteLine("<hr class=\"HrBar\">");
                strmWriter.Write("<h3 align=\"center\">");
                strmWriter.Write(System.Net.WebUtility.HtmlEncode(strAutoTest));
                if(strApp == "CritiCall")
                {
               strmWriter.Write(" - " + System.Net.WebUtility.HtmlEncode(this.ReportsCombo.SelectedItem.ToString()));
               }
                strmWriter.WriteLine("</h3>");

                if (bWantChart && strImages != null)
                {
                    foreach (string strfil in strImages)
                    {
                            strmWriter.Write("<img src=\"");
                            strmWriter.Write(strfil);
                            strmWriter.WriteLine("\">");
                            strmWriter.WriteLine("<br>");
                    }
                }

                if (bWantTable)
                {
                    strmWriter.WriteLine("<br>");
                    string tblClass = "<table cellspacing=\"0\" cellpadding=\"0\" class=\"TableScore\">";
                    string tblClass1 = "<table cellspacing=\"0\" cellpadding=\"0\" class=\"TableScore1\">";
                    string tblClass2 = "<table cellspacing=\"0\" cellpadding=\"0\" class=\"TableScore2\">";
                    // The table class depends on the test count: 1 test uses TableScore1, 2 or 3
                    // use TableScore2, and more use TableScore. The style file defines these
                    // classes.
                    if (Tests.Length == 1)
                    {
                        tblClass = tblClass1;
                    }
                    else if (Tests.Length > 1 && Tests.Length < 4)
                    {
                        tblClass = tblClass2;
                    }
                    strmWriter.WriteLine(tblClass);
                    strmWriter.WriteLine("<tr>");

                    strmWriter.Write("<td class=\"CellTitle\">No.</td>");

                    if (!bWantPhone && !bWantEmail)
                    {
                        strmWriter.Write("<td class=\"CellTitle\">Name</td>");
                    }
                    else
                    {
                        strmWriter.Write("<td class=\"CellTitle\">Name");
                        if (bWantPhone)
                        {
                            strmWriter.Write("<br>Phone");
                        }
                        if (bWantEmail)
                        {
                            strmWriter.Write("<br>Email");
                        }
                        strmWriter.Write("</td>");
                    }

                    // One header column per test series; the composite series is left out.
                    for (int i = 0; i < chart1.Series.Count - 1; i++)
                    {
                        strmWriter.Write("<td class=\"CellTitle\">");
                        strmWriter.Write(System.Net.WebUtility.HtmlEncode(this.chart1.Series[i].Name));
                        strmWriter.Write("</td>");
                    }
                    strmWriter.WriteLine("</tr>");

                    int nRows = chart1.Series[0].Points.Count;
                    bool bCutoffBarExists = false;
                    int nLstSrs = chart1.Series.Count - 1;
                    // Cutoff rows get a blank number. After a leading cutoff row, i is used
                    // instead of i + 1, so candidates are still numbered from 1. Rows Cutoff, Ann,
                    // Bob, Cutoff give blank, 1, 2, blank.
                    for (int i = 0; i < nRows; i++)
                    {

                        // Odd rows get the shaded row class.
                        if (i % 2 == 0)
                        {
                            strmWriter.Write("<tr>");
                        }
                        else
                        {
                            strmWriter.Write("<tr class=\"RowScocreShade\">");
                        }

                        strmWriter.Write("<td class=\"CellNum\">");
                        if (chart1.Series[0].Points[i].AxisLabel == strCutoffName)
                        {
                            strmWriter.Write("&nbsp;");
                            bCutoffBarExists = true;
                        }
                        else
                        {
                            if (bCutoffBarExists)
                            {
                                strmWriter.Write(i.ToString());
                            }
                            else
                            {
                                strmWriter.Write((i + 1).ToString());
                            }
                        }
                        strmWriter.Write("</td>");

                        strmWriter.Write("<td class=\"CellName\">");
                        strmWriter.Write(System.Net.WebUtility.HtmlEncode(chart1.Series[0].Points[i].AxisLabel));

                        if (bWantPhone)
                        {
                            strmWriter.Write("<br>");
                            // Contact data comes from the composite series, where
                            // LoadAdditionalData stored it. A missing value prints a non-breaking
                            // space to keep the cell height.
                            string strPhone = chart1.Series[nLstSrs].Points[i].GetAttribute("Phone");
                            if ((strPhone == null) || (strPhone == ""))
                            {
                                strmWriter.Write("&nbsp;");
                            }
                            else
                            {
                                strmWriter.Write(System.Net.WebUtility.HtmlEncode(strPhone));
                            }
                        }

                        if (bWantEmail)
                        {
                            strmWriter.Write("<br>");
                            string strEmail = chart1.Series[nLstSrs].Points[i].GetAttribute("Email");
                            if ((strEmail == null) || (strEmail == ""))
                            {
                                strmWriter.Write("&nbsp;");
                            }
                            else
                            {
                                strmWriter.Write(System.Net.WebUtility.HtmlEncode(strEmail));
                            }
                        }
                        strmWriter.Write("</td>");
                        // Column j reads Tests[j], which relies on Tests and the series sharing
                        // one order. A non-% test shows its label (the raw score, such as "43" for
                        // a bar of 50). Otherwise the label is used, or else the Y value, with the
                        // unit added for cutoff rows.
                        for (int j = 0; j < chart1.Series.Count - 1; j++) //except the composite coumn
                        {
                            strmWriter.Write("<td class=\"CellScore\">");
                            string strScore = "";
                            if (Tests[j].strScoreType != "%")
                            {
                                strScore = chart1.Series[j].Points[i].Label;
                            }
                            if ((strScore == null) || (strScore == ""))
                            {
                                strScore = chart1.Series[j].Points[i].Label;
                                strScore.Trim();
                                if (strScore.Length == 0)
                                {
                                    strScore = chart1.Series[j].Points[i].YValues[0].ToString();
                                    if (chart1.Series[j].Points[i].AxisLabel == strCutoffName)
                                    {
                                        if (Tests[j].strScoreType != "%") strScore += " ";
                                        strScore += Tests[j].strScoreType;
                                    }
                                }
                            }
                            strmWriter.Write(System.Net.WebUtility.HtmlEncode(strScore));
                            strmWriter.Write("</td>");
                        }
                        strmWriter.Write("</td>");
                        strmWriter.WriteLine("</tr>");
                        nTableRowsWritten++;
                    }
                    strmWriter.WriteLine("</table>");
                }
                strmWriter.WriteLine("</body>");
                strmWriter.WriteLine("</html>");

                strmWriter.Flush();
                strmWriter.Close();

                // The finished file is opened with its associated program once it has been
                // written. On Unix it is handed to xdg-open, which finds that program.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    Process.Start("xdg-open", "\"" + strHtmlFile.Replace('\\', '/') + "\"");
                }
                else
                {
                    Process.Start(strHtmlFile);
                }
            }
             


        }

        /// <summary>
        /// For 20 points or fewer, the original height is kept with automatic layout. Otherwise
        /// each point gets 25 px, capped at 100000, so 60 points give 1500 px.
        /// </summary>
        private void ResizeChart()
        {
            ResetChartSizeAndLegend(ref chart1);

            int nPts = chart1.Series[0].Points.Count;
            int nHeightOld = chart1.Height;
            if (nOriginalChartHeight == 0) nOriginalChartHeight = nHeightOld;
            if ((nPts <= 20) && (nOriginalChartHeight > 0))
            {
                chart1.Height = nOriginalChartHeight;
                return;
            }

            int nHeight = nPts * 25;
            if (nHeight > 100000) nHeight = 100000; //maximum height the legend can take
            chart1.Height = nHeight;

            // Legend space grows by 15 px for each further row of three test names: 7 tests give
            // 35 + 15 * 2 = 65 px.
            int nTestLeg = 35 + 15 * ((Tests.Length - 1) / 3);
            ResizeChart(ref chart1, nTestLeg);

        }

        /// <summary>
        /// Builds a two-series chart from fixed values, adds it to the form and saves it as a PNG.
        /// </summary>
        private void DynamicChartCreation_Load()
        {
            chart2 = new Chart();
            ChartArea ca = new ChartArea();
            chart2.ChartAreas.Add(ca);
            Series s1 = new Series();
            Series s2 = new Series();

            s1.Points.Add(34);
            s1.Points.Add(24);
            s1.Points.Add(32);
            s1.Points.Add(28);
            s1.Points.Add(44);

            s2.Points.Add(14);
            s2.Points.Add(44);
            s2.Points.Add(24);
            s2.Points.Add(32);
            s2.Points.Add(28);

            chart2.Series.Add(s1);
            chart2.Series.Add(s2);

            chart2.Location = new Point(16, 48);
            chart2.Size = new Size(360, 260);

            Controls.AddRange(new Control[] { chart2 });

            chart2.SaveAsImage(@"d:\Chart2.png", ChartImageFormat.Png);

        }
        #endregion

        #region button_checkbox_action

        /// <summary>
        /// Toggles the sort mode and re-sorts.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            bSortByScore = !bSortByScore;

            SortChart(bSortByScore);
        }

        /// <summary>
        /// Composite is listed first because DataManipulator.Sort orders the first listed series
        /// and moves the points of the other listed series into the same order, so rows stay
        /// aligned across tests.
        /// </summary>
        private void SortChart(bool bByScore)
        {
            string strSeries = "Composite";
            for (int i = 0; i < Tests.Length; i++)
            {
                strSeries += ("," + Tests[i].strTestName);
            }

            // With one point or none there is nothing to sort.
            if (chart1.Series[0].Points.Count <= 1) return;

            int nPoints = chart1.Series[0].Points.Count;

            if (bByScore)
            {
                // The leading cutoff's composite is set to 100000 and the trailing one to -1, so a
                // descending sort keeps them at the ends. The saved values go back afterwards.
                // Composites of 150 (cutoff), 120 and 180 end up as cutoff, 180, 120, cutoff.
                double dCutoff = -1;
                double dCutoff1 = -1;
                if ((nPoints > 0) && (chart1.Series["Composite"].Points[0].AxisLabel == strCutoffName))
                {
                    dCutoff = chart1.Series["Composite"].Points[0].YValues[0];
                    chart1.Series["Composite"].Points[0].YValues[0] = 100000;
                }
                if ((nPoints > 0) && (chart1.Series["Composite"].Points[nPoints - 1].AxisLabel == strCutoffName))
                {
                    if (nPoints - 1 > 0)
                    {
                        dCutoff1 = chart1.Series["Composite"].Points[nPoints - 1].YValues[0];
                    }
                    else
                    {
                        dCutoff1 = dCutoff;
                    }
                    chart1.Series["Composite"].Points[nPoints - 1].YValues[0] = -1;
                }
                chart1.DataManipulator.Sort(PointsSortOrder.Descending, "Y1", strSeries);
                if ((dCutoff >= 0) && (chart1.Series["Composite"].Points[0].AxisLabel == strCutoffName))
                {
                    chart1.Series["Composite"].Points[0].YValues[0] = dCutoff;
                }
                if ((dCutoff1 >= 0) && (chart1.Series["Composite"].Points[nPoints - 1].AxisLabel == strCutoffName))
                {
                    chart1.Series["Composite"].Points[nPoints - 1].YValues[0] = dCutoff1;
                }
            }
            else
            {
                // For a name sort, the leading cutoff label becomes " ", which sorts before
                // letters, and the trailing one becomes a run of z's, which sorts after ordinary
                // names. Both are renamed back to the cutoff label after sorting.
                const string strZero = " ";
                const string strLarge = "zzzzzzzzzzzzzzzzzzzz";
                if ((nPoints > 0) && (chart1.Series["Composite"].Points[0].AxisLabel == strCutoffName))
                {
                    chart1.Series["Composite"].Points[0].AxisLabel = strZero;
                }
                if ((nPoints > 0) && (chart1.Series["Composite"].Points[nPoints - 1].AxisLabel == strCutoffName))
                {
                    chart1.Series["Composite"].Points[nPoints - 1].AxisLabel = strLarge;
                }
                chart1.DataManipulator.Sort(PointsSortOrder.Ascending, "AxisLabel", strSeries);
                if ((nPoints > 0) && (chart1.Series["Composite"].Points[0].AxisLabel == strZero))
                {
                    chart1.Series["Composite"].Points[0].AxisLabel = strCutoffName;
                }
                if ((nPoints > 0) && (chart1.Series["Composite"].Points[nPoints - 1].AxisLabel == strLarge))
                {
                    chart1.Series["Composite"].Points[nPoints - 1].AxisLabel = strCutoffName;
                }
            }
        }

        #endregion

        private bool ReadTestInfo()
        {
            string strInfoFile = strDataFolder + "\\" + strAutoTestInfoFile;
            try
            {
                if (!System.IO.File.Exists(strInfoFile))
                {

                    // Waits for the file to appear, checking up to 20 more times 250 ms apart
                    // (about 5 seconds). If it is still missing, the not-found message shows only
                    // when the runtime version check passes; otherwise that check shows its own
                    // message.
                    string[] arrFiles = Directory.GetFiles(strDataFolder, strAutoTestInfoFile);
                    int idx = 20; 
                    while (arrFiles.Length == 0 && idx-- >  0) {
                        Thread.Sleep(250);
                        arrFiles = Directory.GetFiles(strDataFolder, strAutoTestInfoFile);
                    }
                    if (0 == arrFiles.Length)   //didnt help to wait 5 sec
                    {
                        if (CheckDotNetRequirement())
                        {
                            ErrFileNotFound(strInfoFile);
                        }
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrReadingDataFile(ex.Message);
                return false;
            }

            string[] arrLines;
            int nTests;
            string[] arrLine1;
            string[] arrLine2;
            string[] arrLine3;
            string[] arrLine4;

            try
            {
                bHasWeight = false;
                arrLines = File.ReadAllLines(strInfoFile);

                // A file with no test lines is an error, as Tests would be left unset.
                if (arrLines.Length > 1)
                {
                    // Example header: "My Test\t3\tT-Score:60\tNon-DE:70\tHasWeight:1" sets
                    // nTscoreCutoff to 60, flags a Non-DE overall score with cutoff 70, and sets
                    // bHasWeight.
                    arrLine1 = arrLines[0].Split('\t');
                    if ((arrLine1.Length < 2) || (strAutoTest != arrLine1[0]))
                    {
                        ErrReadingDataFile("");
                        return false;
                    }
                    nTests = System.Convert.ToInt32(arrLine1[1]);
                    if (nTests != arrLines.Length - 1)
                    {
                        ErrReadingDataFile("");
                        return false;
                    }
                    for (int i = 2; i < arrLine1.Length; i++)
                    {
                        if (arrLine1[i].Contains("T-Score"))
                        {
                            bHasTScore = true;
                            arrLine2 = arrLine1[i].Split(':');
                            if (arrLine2.Length > 1)
                            {
                                nTscoreCutoff = System.Convert.ToInt32(arrLine2[1]);
                            }
                        }
                        else if (arrLine1[i].Contains("Non-DE"))
                        {
                            bHasNonDeOverallScore = true;
                            // Get cutoff score for Non DE data package
                            arrLine3 = arrLine1[i].Split(':');
                            if (arrLine3.Length > 1) nNonDeCutoff = System.Convert.ToInt32(arrLine3[1]);
                        }
                        else if (arrLine1[i].Contains("DE"))
                        {
                            bHasDeOverallScore = true;
                            // Get cutoff score for DE data package
                            arrLine4 = arrLine1[i].Split(':');
                            if (arrLine4.Length > 1)
                            {
                                nDeCutoff = System.Convert.ToInt32(arrLine4[1]);
                            }
                        }
                        else if (arrLine1[i].Contains("HasWeight"))
                        {
                            string[] arrWeight = arrLine1[i].Split(':');
                            if ((arrWeight.Length > 1) && (arrWeight[1] == "1"))
                            {
                                bHasWeight = true;
                            }
                        }

                    }

                    // The array is sized from the line count, which the check above has made equal
                    // to nTests. The stand-alone flag is set only when the fourth column exists.
                    Tests = new TestInfo[arrLines.Length - 1];
                    for (int i = 0; i < nTests; i++)
                    {
                        arrLine1 = arrLines[i + 1].Split('\t');
                        Tests[i] = new TestInfo();
                        Tests[i].strTestName = arrLine1[0];
                        Tests[i].strScoreType = arrLine1[1];
                        Tests[i].nCutoffScore = System.Convert.ToInt32(arrLine1[2]);
                        if (arrLine1.Length > 3)
                        {
                            int nStand = System.Convert.ToInt32(arrLine1[3]);
                            if (nStand == 0) Tests[i].bStandAlone = false; else Tests[i].bStandAlone = true;
                        }
                    }
                    // Counts cutoffs per score type over the full list, which Tests still is at
                    // this point.
                    CheckAllModuleScoreCutoffs();
                }
                else
                {
                    ErrReadingDataFile("");
                    return false;
                }
            }
            catch (Exception)
            {
                ErrReadingDataFile("");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sums the cutoffs in bar units, so the result can be compared with the composite.
        /// Example: 70 (%) + 43 WPM / 86 * 100 (50) + 6000 KPH / 12000 * 100 (50) = 170. The sum is
        /// rounded by adding 0.5 and truncating; unknown types are added unchanged.
        /// </summary>
        private int CalcCompositeCutoff()
        {
            double dTotalCutoff = 0;
            for (int i = 0; i < Tests.Length; i++)
            {
                if (Tests[i].strScoreType == "%")
                {
                    dTotalCutoff += Tests[i].nCutoffScore;
                }
                else if (Tests[i].strScoreType == "WPM")
                {
                    dTotalCutoff += (((Tests[i].nCutoffScore * 1.0) / nKbScale) * 100);
                }
                else if (Tests[i].strScoreType == "KPH")
                {
                    dTotalCutoff += (((Tests[i].nCutoffScore * 1.0) / nDeScale) * 100);
                }
                else
                {
                    dTotalCutoff += Tests[i].nCutoffScore;
                }
            }
            nTotalCutoff = (int)(dTotalCutoff + 0.5);

            return nTotalCutoff;
        }

        //each "test" for MultiTests is a series
        private bool AdjustChartDataAndLabel()
        {
            // Needs one series per test plus the composite; otherwise it returns false and nothing
            // is scaled. It stops at the first series whose name differs from its test, leaving
            // later series unscaled.
            int nSers = chart1.Series.Count;
            int nTests = Tests.Length;
            if (nSers != nTests + 1)  //last one is composite
            {
                return false;
            }
            for (int i = 0; i < nTests; i++)
            {
                //adjust chart
                if (chart1.Series[i].Name != Tests[i].strTestName)  //if the name is named field name
                    break;
                int nScale = 100;
                if (Tests[i].strScoreType == "WPM")
                {
                    nScale = nKbScale;
                }
                else if (Tests[i].strScoreType == "KPH")
                {
                    nScale = nDeScale;
                }
                if (nScale != 100)
                {
                    // The raw value is kept as the label and the bar becomes (int)(raw / scale *
                    // 100): 43 WPM gives 50 and 40 WPM gives 46.
                    foreach (DataPoint o in chart1.Series[i].Points)
                    {
                        o.Label = o.YValues[0].ToString();
                        o.YValues[0] = (int)(o.YValues[0] / nScale * 100);
                    }
                }
                if (chart1.Series[i].Points.Count <= 0)
                    break;
                // Only the first and last points are checked for the cutoff label. Their labels
                // get the unit: "43 WPM" for scaled types and "70%" for percentages.
                int[] indices = { 0, chart1.Series[i].Points.Count - 1 };
                foreach (int ii in indices)
                {

                    if (ii >= 0 && chart1.Series[i].Points[ii].AxisLabel == strCutoffName)
                    {
                        if (chart1.Series[i].Points[ii].Label == null || chart1.Series[i].Points[ii].Label == "")
                        {
                            chart1.Series[i].Points[ii].Label = chart1.Series[i].Points[ii].YValues[0].ToString();
                        }
                        if (Tests[i].strScoreType != "%")
                        {
                            chart1.Series[i].Points[ii].Label += " ";
                        }
                        chart1.Series[i].Points[ii].Label += Tests[i].strScoreType;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// After scaling, each composite point is set to the sum of the truncated test values at
        /// that index, such as 70 + 50 + 50 = 170, which matches the units of nTotalCutoff.
        /// </summary>
        private bool CalcCompositeScores()
        {
            if (!AdjustChartDataAndLabel())
                return false;

            int nSers = chart1.Series.Count;
            int nPoints = chart1.Series[0].Points.Count;

            for (int i = 0; i < nPoints; i++)
            {
                int iAll = 0;
                for (int j = 0; j < nSers - 1; j++)
                {
                    iAll += (int)chart1.Series[j].Points[i].YValues[0];
                }
                chart1.Series[nSers - 1].Points[i].YValues[0] = iAll;
            }

            return true;
        }

        #region messages
        /// <summary>
        /// Quotes the path in the message when it contains a space.
        /// </summary>
        private void ErrFileNotFound(string strFile)
        {
            string strMsg = "File ";
            if (strFile.Contains(" "))
            {
                strMsg += "\"";
            }
            strMsg += strFile;
            if (strFile.Contains(" "))
            {
                strMsg += "\"";
            }
            strMsg += " not found.";
            System.Windows.Forms.MessageBox.Show(strMsg, strApp);
        }

        /// <summary>
        /// An empty extra text gives just the base message.
        /// </summary>
        private void ErrReadingDataFile(string strMoreMsg)
        {
            string strMsg = "Error reading data file.";
            if (strMoreMsg.Length > 0)
            {
                strMsg += "\r\n\r\n" + strMoreMsg;
            }
            System.Windows.Forms.MessageBox.Show(strMsg, strApp);
        }

        #endregion

        private void RescaleBars()
        {

        }

        #region print
        /// <summary>
        /// Print-page handler: draws chart1 through its printing helper, with one line of text
        /// above and one below.
        /// </summary>
        private void pd_PrintPage(object sender, PrintPageEventArgs ev)
        {
            Font font = new Font("Arial", 10);
            Rectangle rect = new System.Drawing.Rectangle(10, 30, 1500, 1500);
            ev.Graphics.DrawString("Line before chart", font, Brushes.Black, 10, 10);
            //Draw the bar image
            chart1.Printing.PrintPaint(ev.Graphics, rect);
            ev.Graphics.DrawString("Line after chart", font, Brushes.Black, 10, 200);
        }

        #endregion

        private void button4_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reads the filter checkboxes and reloads. If both passing options are off, "pass all" is
        /// checked again, which raises its CheckedChanged and runs a nested reload first.
        /// </summary>
        private void ReLoadData()
        {
            bWantAllPassing = CheckPassAll.Checked;
            bWantNotAllPassing = CheckNotPassAll.Checked;
            bWantSmes = CheckSmes.Checked;

            if ((!bWantAllPassing) && (!bWantNotAllPassing))
            {
                bWantAllPassing = true;
                CheckPassAll.Checked = true;
            }
            // Recomputed because the combo may have changed Tests since the last load.
            CalcCompositeCutoff();
            DoMultiTests();
        }

        /// <summary>
        /// A bare style file name is looked up first in the application's startup folder and then
        /// in the data folder. If neither holds it, the name stays relative to the current
        /// directory.
        /// </summary>
        private void GetHtmlStyle()
        {
            if (!strStyleFile.Contains("\\"))
            {
                string tmpFle = System.Windows.Forms.Application.StartupPath;
                tmpFle += "\\";
                tmpFle += strStyleFile;
                if (System.IO.File.Exists(tmpFle))
                {
                    strStyleFile = tmpFle;
                }
                else
                {
                    tmpFle = strDataFolder;
                    tmpFle += "\\";
                    tmpFle += strStyleFile;
                    if (System.IO.File.Exists(tmpFle))
                    {
                        strStyleFile = tmpFle;
                    }
                }
            }
        }

        #region main_form_controls_action

        private void CheckAllPass_CheckedChanged(object sender, EventArgs e)
        {
            ReLoadData();
        }

        private void CheckNotAllPass_CheckedChanged(object sender, EventArgs e)
        {
            ReLoadData();
        }

        private void CheckChart_CheckedChanged(object sender, EventArgs e)
        {
            bWantChart = CheckChart.Checked;
        }

        /// <summary>
        /// Unchecking the table also clears phone and email, because those appear only in the
        /// table.
        /// </summary>
        private void CheckTable_CheckedChanged(object sender, EventArgs e)
        {
            bWantTable = CheckTable.Checked;
            if (!bWantTable)
            {
                CheckPhone.Checked = false;
                CheckEmail.Checked = false;
                GetRptOptions();
            }
        }

        private void GetRptOptions()
        {
            bWantTable = CheckTable.Checked;
            bWantPhone = CheckPhone.Checked;
            bWantEmail = CheckEmail.Checked;
        }

        /// <summary>
        /// Checking phone, or email below, turns the table back on, since that is where the contact
        /// data is shown.
        /// </summary>
        private void CheckPhone_CheckedChanged(object sender, EventArgs e)
        {
            GetRptOptions();
            if (bWantPhone && !bWantTable)
            {
                CheckTable.Checked = true;
                GetRptOptions();
            }
        }

        private void CheckEmail_CheckedChanged(object sender, EventArgs e)
        {
            GetRptOptions();
            if (bWantEmail && !bWantTable)
            {
                CheckTable.Checked = true;
                GetRptOptions();
            }
        }

        private int GetNewImageNumber()
        {
            return ++nImageCount;
        }

        /// <summary>
        /// Produces chart1.png, chart2.png and so on from the shared counter.
        /// </summary>
        private string GetNewImageFileName()
        {
            string str = "chart";
            str += GetNewImageNumber().ToString() + ".png";
            return str;
        }

        /// <summary>
        /// Up to nMaxFitInFirstPage points, chart1 is saved as it is shown. Otherwise pages are
        /// cut: 100 points with two cutoffs give 98 candidates, split 28, 40 and 30 across three
        /// images, with each page framed by cutoff bars.
        /// </summary>
        private int CreateChartImageFiles()  //all data
        {
            int nPoints = chart1.Series[0].Points.Count;
            strImages = new List<string>();

            string strfil;
            string strFile;
            if (nPoints <= nMaxFitInFirstPage)
            {
                strfil = GetNewImageFileName();
                strFile = strDataFolder + "\\" + strfil;
                chart1.SaveAsImage(strFile, ChartImageFormat.Png);
                strImages.Add(strFile);
                return strImages.Count;
            }
            // Point 0 and the last point are cutoff bars, unless the report removed them (T-Score),
            // so they are not counted as candidates when splitting the chart into pages.
            int nCutoffBars = (chart1.Series[0].Points[0].AxisLabel == strCutoffName) ? 2 : 0;
            int NumberOfRecordsLeft = chart1.Series[0].Points.Count - nCutoffBars;  //pt[0] and last point, if cutoff bars
            int nPointRead = 0;
            int nStart = nCutoffBars / 2;

            // Each call returns the number of candidates it placed, and nStart moves past them. A
            // return of zero or less stops the loop.
            while (nPointRead < NumberOfRecordsLeft)
            {
                int nBarsReadNow = CreateMultiChartImageFiles(nStart);
                chart2.Dispose();
                if (nBarsReadNow <= 0) break;
                nPointRead += nBarsReadNow;
                nStart += nBarsReadNow;
            }
            SetTestBarColor(ref chart1);
            return strImages.Count;
        }

        /// <summary>
        /// Copies points iStart onward from each chart1 series into a new chart2 with the same
        /// series names, framed by chart1's point 0 at both ends. It sizes and styles the page like
        /// chart1, saves it, and returns the number of candidates placed.
        /// </summary>
        private int CreateMultiChartImageFiles(int iStart)
        {
            int nSeries = chart1.Series.Count;
            int nPoints = chart1.Series[0].Points.Count;
            int nCutoffBars = (chart1.Series[0].Points[0].AxisLabel == strCutoffName) ? 2 : 0;
            int TotalRecCanFillAPage = nMaxCandidatesPerPage;
            // A start index of 0 or 1 means the first page, which gets fewer slots to leave room
            // for the report heading.
            if (iStart <= 1)
            {
                TotalRecCanFillAPage = nMaxCandidatesPerFirstPage;
            }
            chart2 = new Chart();
            ChartArea ca = new ChartArea();
            chart2.ChartAreas.Add(ca);

            Series[] seriess = new Series[nSeries];
            int nRecord = 0;
            for (int iTest = 0; iTest < nSeries; iTest++)
            {
                seriess[iTest] = new Series();
                seriess[iTest].Name = chart1.Series[iTest].Name;
                chart2.Series.Add(seriess[iTest]);

                // Each page begins with chart1's point 0, the cutoff bar, so every image shows the
                // cutoff for comparison. A chart without cutoff bars has none to add.
                if (nCutoffBars > 0) seriess[iTest].Points.Add(chart1.Series[iTest].Points[0]); //cutoff score bar
                nRecord = nCutoffBars / 2;
                // j starts at 1 and stops before TotalRecCanFillAPage - 1, which leaves two slots
                // for the cutoff bars. A first page with 30 slots takes 28 candidates and a later
                // page takes 40. The i < nPoints - nCutoffBars / 2 test stops before the trailing
                // cutoff point, if any.
                for (int i = iStart, j = 1; (j < TotalRecCanFillAPage - 1) && (i < nPoints - nCutoffBars / 2); j++)
                {
                    seriess[iTest].Points.Add(chart1.Series[iTest].Points[i]);
                    i += 1;
                    nRecord += 1;
                }
                if (nCutoffBars > 0) seriess[iTest].Points.Add(chart1.Series[iTest].Points[0]);    //cutoff score bar
                nRecord += nCutoffBars / 2;
            }

            // The Y maximum is copied so that bar lengths can be compared from page to page.
            chart2.ChartAreas[0].AxisY.Maximum = chart1.ChartAreas[0].AxisY.Maximum;

            int nHeight = nPrintChartHeight;
            if (strImages.Count == 0)  //first page
            {
                nHeight = nPrintChartHeightFirstPage;
            }
            /*adjusting with page size to aviod so many interval in the bars here leaving enough space for the legend line*/
            int nRemain = TotalRecCanFillAPage - nRecord;
            if (nRemain > 5)
            {
                int nTheory = (int)(((nRecord * 1.0) / TotalRecCanFillAPage) * nHeight + (nRemain + 40));
                if (nTheory < nHeight) nHeight = nTheory;
            }
            chart2.Size = new System.Drawing.Size(chart1.Width, nHeight);
            // ConfigMultiTests makes the composite transparent before the colors are applied. The
            // composite has no entry in the color table, so it stays transparent.
            ConfigMultiTests(ref chart2);
            SetTestBarColor(ref chart2);
            string strfil = GetNewImageFileName();
            string strFile = strDataFolder + "\\" + strfil;
            chart2.SaveAsImage(strFile, ChartImageFormat.Png);
            strImages.Add(strFile);

            // The two cutoff points, if any, are subtracted so the caller advances only by the
            // number of candidates.
            return chart2.Series[0].Points.Count - nCutoffBars;  //remove the Cutoff points, if any
        }

        /// <summary>
        /// Storing the flag here is repeated by ReLoadData, which reads all the filter boxes again.
        /// </summary>
        private void CheckSmes_CheckedChanged(object sender, EventArgs e)
        {
            bWantSmes = CheckSmes.Checked;
            ReLoadData();
        }

        /// <summary>
        /// The two sort boxes act as a pair. Setting the other box raises its handler once, and the
        /// echo back stops because setting an unchanged Checked raises no event.
        /// </summary>
        private void SortByScores_CheckedChanged(object sender, EventArgs e)
        {
            bSortByScore = SortByScores.Checked;
            SortByNames.Checked = !bSortByScore;
            DoWaitCursor(true);
            SortChart(bSortByScore);
            DoWaitCursor(false);
        }

        private void SortByNames_CheckedChanged(object sender, EventArgs e)
        {
            bSortByScore = !SortByNames.Checked;
            SortByScores.Checked = bSortByScore;
            DoWaitCursor(true);
            SortChart(bSortByScore);
            DoWaitCursor(false);
        }

        /// <summary>
        /// Deletes the info and data files, the HTML file and chart.png through chart99.png, and
        /// with bAll every file in the folder and then the folder itself. Directory.Delete without
        /// recursion throws if the folder still holds a subfolder.
        /// </summary>
        private void DeleteFiles(bool bDataFiles, bool bHtmlAndCharts, bool bAll)
        {
            if (bDataFiles)
            {
                string strFile = strDataFolder + "\\" + strAutoTestInfoFile;
                if (System.IO.File.Exists(strFile))
                {
                    System.IO.File.Delete(strFile);
                }
                strFile = strDataFolder + "\\" + strDataFileName;
                if (System.IO.File.Exists(strFile))
                {
                    System.IO.File.Delete(strFile);
                }
            }

            if (bHtmlAndCharts)
            {
                if (System.IO.File.Exists(strHtmlFile))
                {
                    System.IO.File.Delete(strHtmlFile);
                }
                for (int i = 0; i < 100; i++) //max number of charts
                {
                    string strfil = "chart";
                    if (i > 0)
                    {
                        strfil += i.ToString();
                    }
                    strfil += ".png";
                    strfil = strDataFolder + "\\" + strfil;

                    if (System.IO.File.Exists(strfil))
                    {
                        System.IO.File.Delete(strfil);
                    }
                }
            }

            if (bAll)
            {
                System.IO.DirectoryInfo di = new DirectoryInfo(strDataFolder);
                FileInfo[] files = di.GetFiles();

                foreach (FileInfo fi in files)
                {
                    fi.Delete();
                }
                di.Delete();
            }
        }

        #endregion

        #region close _form

        /// <summary>
        /// Deletion errors are swallowed so that the form closes anyway.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (!bDeleteDataFileOnExit)
            {
                Close();
                return;
            }

            bool bAll = true;
            bool bHtml = true;

            try
            {
                DeleteFiles(true, bHtml, bAll);
            }
            catch (System.Exception)
            {
            }
            Close();
        }

        #endregion

        /// <summary>
        /// Disables the report, filter, output and sort controls after a fatal read error.
        /// </summary>
        private void DisableAllControls()
        {
            button2.Enabled = false;
            label1.Enabled = false;
            CheckPassAll.Enabled = false;
            CheckNotPassAll.Enabled = false;
            CheckPhone.Enabled = false;
            CheckEmail.Enabled = false;
            button3.Enabled = false;
            CheckTable.Enabled = false;
            CheckSmes.Enabled = false;
            CheckChart.Enabled = false;
            SortByScores.Enabled = false;
            SortByNames.Enabled = false;
            SortByNamesLine2.Enabled = false;
        }

        /// <summary>
        /// Strips the prefix from the bound series names, then from Tests, so that the names shown
        /// and looked up are the real test names.
        /// </summary>
        private void AdjustSeriesName()
        {
            int nChartSers = chart1.Series.Count;
            for (int j = 0; j < nChartSers; j++)
            {
                string strSeriesName = chart1.Series[j].Name;
                if (strSeriesName.Contains(strFieldNameDummyLeading))
                {
                    strSeriesName = strSeriesName.Substring(strFieldNameDummyLeading.Length);
                    chart1.Series[j].Name = strSeriesName;
                }
            }
            RemoveTestNamePrefix();
        }

        /// <summary>
        /// Uppercases the first character and prefixes any name whose first character falls outside
        /// A-Z: "2nd Round" gets the prefix, and so does a name that starts with an accented
        /// letter.
        /// </summary>
        private void AddTestNamePrefix()
        {
            int nRecords = Tests.Length;
            for (int i = 0; i < nRecords; i++)
            {
                char ch = Tests[i].strTestName.ToUpper()[0];  //must be legal column name
                if ((ch < 'A') || (ch > 'Z')) //if test name starts with non-alphabet, prefix its field name with dummy text
                {
                    Tests[i].strTestName = strFieldNameDummyLeading + Tests[i].strTestName;
                }
            }
        }
        private void RemoveTestNamePrefix()
        {
            int nRecords = Tests.Length;
            for (int i = 0; i < nRecords; i++)
            {
                if (Tests[i].strTestName.Contains(strFieldNameDummyLeading))
                {
                    Tests[i].strTestName = Tests[i].strTestName.Substring(strFieldNameDummyLeading.Length);
                }
            }
        }

        private void AdjustLegends()
        {
            int nSer = Tests.Length;
            int nChartSers = chart1.Series.Count;
            if (nChartSers > nSer) nChartSers = nSer;  //ignore legend for series for labels chart1.Series[chart1.Series.Count-1]
        }

        #region tools

        /// <summary>
        /// Cursor.Current changes only the current cursor; chart1_PostPaint resets it after a paint
        /// done through the chart's printing path.
        /// </summary>
        public void DoWaitCursor(bool bBegin)
        {
            if (bBegin)
            {
                Cursor.Current = Cursors.WaitCursor;
            }
            else
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Hides the Y axis line, labels and tick marks, because each bar's own label carries its
        /// value.
        /// </summary>
        private void HideYaxisValues(ref Chart chart)
        {
            chart.ChartAreas[0].AxisY.LineColor = Color.Transparent;
            chart.ChartAreas[0].AxisY.LabelStyle.Enabled = false;
            chart.ChartAreas[0].AxisY.MajorTickMark.Enabled = false;
        }
        #endregion

        /// <summary>
        /// The Reports combo is shown only for the one strApp value that has report choices; for
        /// any other app it stays hidden and Tests stays the full list.
        /// </summary>
        private void CheckReportsCombo()
        {
            if (strApp == "CritiCall")
            {
                ReportsLabel.Visible = true;
                ReportsCombo.Visible = true;
                FillReportsCombo();
            }
            else
            {
                ReportsLabel.Visible = false;
                ReportsCombo.Visible = false;
            }
        }

        /// <summary>
        /// Item order: the combined-score reports the header provides, then the "All ..." group
        /// reports when there is more than one test, then each test by name. Selecting item 0 runs
        /// ReportChoiceChanged, which also checks whether the passing options can be used.
        /// </summary>
        private void FillReportsCombo()
        {
            if (strApp == "CritiCall")
            {
                ReportsCombo.Items.Clear();

                if (bHasWeight) ReportsCombo.Items.Add("T-Score");
                if (bHasNonDeOverallScore) ReportsCombo.Items.Add("Non-DE Overall Score");
                if (bHasDeOverallScore) ReportsCombo.Items.Add("DE Overall Score");
                if (bHasKb) ReportsCombo.Items.Add("Keyboarding Score");
                int n = Tests.Count();
                if (n > 1)
                {
                    if (bHasNonDeOverallScore) ReportsCombo.Items.Add("All Non-DE Test Modules");
                    if (bHasDeOverallScore) ReportsCombo.Items.Add("All DE Test Modules");
                    if (bHasKb) ReportsCombo.Items.Add("All KB Modules");
                }
                for (int i = 0; i < n; i++)
                {
                    ReportsCombo.Items.Add(Tests[i].strTestName);
                }
            }
            ReportsCombo.SelectedIndex = 0;
            ReportChoiceChanged();  //force check about cutoff scores
        }

        /// <summary>
        /// Turns the selection into Tests. A combined score becomes one synthetic test that uses
        /// its header cutoff, a group becomes the tests of one score type, and any other text is
        /// taken as a single test name. When no cutoff applies, the passing boxes are forced on and
        /// disabled. It ends with ReLoadData.
        /// </summary>
        private void ReportChoiceChanged()
        {
            if (strApp == "CritiCall")
            {
                string str = ReportsCombo.SelectedItem.ToString();
                if (str != "T-Score")
                {
                    PassingCheckOnNoCutoff(true);
                }
                if (str == "T-Score")
                {
                    Tests = new TestInfo[1];
                    Tests[0] = new TestInfo();
                    Tests[0].strTestName = str;
                    Tests[0].nCutoffScore = nTscoreCutoff;
                    Tests[0].strScoreType = "%";
                    PassingCheckOnNoCutoff((nDeWithCutoff + nOtherWithCutoff + nKbWithCutoff) > 0);
                    UpdatePassingCheckLabel("T-Score");
                }
                else if (str == "DE Overall Score")
                {
                    Tests = new TestInfo[1];
                    Tests[0] = new TestInfo();
                    Tests[0].strTestName = str;
                    Tests[0].nCutoffScore = nDeCutoff;
                    // The DE overall score is given the KPH type, so it is scaled by nDeScale like
                    // the DE modules.
                    Tests[0].strScoreType = "KPH";
                    PassingCheckOnNoCutoff(nDeCutoff > 0);
                    UpdatePassingCheckLabel("Overall");
                }
                else if (str == "Non-DE Overall Score")
                {
                    Tests = new TestInfo[1];
                    Tests[0] = new TestInfo();
                    Tests[0].strTestName = str;
                    Tests[0].nCutoffScore = nNonDeCutoff;
                    Tests[0].strScoreType = "%";
                    PassingCheckOnNoCutoff(nNonDeCutoff > 0);
                    UpdatePassingCheckLabel("Overall");
                }
                else if ((str == "All Test Modules") && (TestsBk != null))
                {
                    Tests = TestsBk;
                    PassingCheckOnNoCutoff((nDeWithCutoff + nOtherWithCutoff + nKbWithCutoff) > 0);
                    UpdatePassingCheckLabel("");
                }
                else
                {
                    if (TestsBk != null)
                    {
                        if (str == "All DE Test Modules")
                        {
                            strGroupScoreType = "KPH";
                            PassingCheckOnNoCutoff(nDeWithCutoff > 0);
                        }
                        else if (str == "All Non-DE Test Modules")
                        {
                            strGroupScoreType = "%";
                            PassingCheckOnNoCutoff(nOtherWithCutoff > 0);
                        }
                        else if (str == "All KB Test Modules")
                        {
                            strGroupScoreType = "WPM";
                            PassingCheckOnNoCutoff(nKbWithCutoff > 0);
                        }
                        else
                        {
                            strGroupScoreType = "";
                        }

                        // MakeRptTestArray builds Tests from TestsBk: one test by name when
                        // strGroupScoreType is empty, or every test of that score type otherwise.
                        MakeRptTestArray(str);

                        if (strGroupScoreType == "")
                        {
                            int n = CountCutoffScores();
                            PassingCheckOnNoCutoff(n > 0);
                        }
                        UpdatePassingCheckLabel("");
                    }
                }
                ReLoadData();
            }
        }

        /// <summary>
        /// For a single test, it returns a one-element array holding the first test in TestsBk with
        /// that name. For a group, it counts the matches first to size the array, and when nothing
        /// matches it leaves Tests unchanged.
        /// </summary>
        private void MakeRptTestArray(string strRpt)
        {
            int i;
            if (strGroupScoreType == "")
            {
                Tests = new TestInfo[1];
                for (i = 0; i < TestsBk.Count(); i++)
                {
                    if (TestsBk[i].strTestName == strRpt)
                    {
                        Tests[0] = TestsBk[i];
                        break;
                    }
                }
                return;
            }

            int nCntOnGrp = 0;
            for (i = 0; i < TestsBk.Count(); i++)
            {
                if (TestsBk[i].strScoreType == strGroupScoreType)
                {
                    nCntOnGrp++;
                }
            }
            if (nCntOnGrp <= 0) return;
            int j = 0;
            Tests = new TestInfo[nCntOnGrp];
            for (i = 0; i < TestsBk.Count(); i++)
            {
                if (TestsBk[i].strScoreType == strGroupScoreType)
                {
                    Tests[j++] = TestsBk[i];
                }
            }
        }

        private void ReportsCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bIgnoreComboChanged)
            {
                ReportChoiceChanged();
            }
            bIgnoreComboChanged = false;
        }

        /// <summary>
        /// Removes the trailing cutoff first and then counts again, so removing the leading one at
        /// index 0 cannot make the last index wrong.
        /// </summary>
        private void RemoveCutoffBars(ref Chart chart)
        {
            int nPts = chart.Series[0].Points.Count;
            if ((nPts > 0) && (chart.Series[0].Points[nPts - 1].AxisLabel == strCutoffName))
            {
                int nSeries = chart.Series.Count;
                for (int i = 0; i < nSeries; i++)
                {
                    chart.Series[i].Points.RemoveAt(nPts - 1);
                }
            }
            nPts = chart.Series[0].Points.Count;
            if ((nPts > 0) && (chart.Series[0].Points[0].AxisLabel == strCutoffName))
            {
                int nSeries = chart.Series.Count;
                for (int i = 0; i < nSeries; i++)
                {
                    chart.Series[i].Points.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Captures the current series colors once, and only when more than one test is charted.
        /// </summary>
        private void SaveColors()
        {
            if ((BarColorsSaved == null) && (Tests.Count() > 1))  //only defined once, after any settings
            {
                int nSers = chart1.Series.Count;
                BarColorsSaved = new TestBarColor[nSers];
                for (int i = 0; i < nSers; i++)
                {
                    BarColorsSaved[i] = new TestBarColor();
                    BarColorsSaved[i].strTestname = chart1.Series[i].Name;
                    BarColorsSaved[i].crTestcolor = chart1.Series[i].Color;
                }
            }
        }

        /// <summary>
        /// Cycles a 12-color palette over TestsBk, so the 13th test gets the first color again. It
        /// then adds 4 fixed entries for the combined-score names. The table is built only once, so
        /// a test keeps its color in group and single-test reports.
        /// </summary>
        private void AssignTestColors()
        {
            if (BarColorsSaved != null) return;
            if (TestsBk == null) return;
            if (TestsBk.Count() <= 1) return;

            //change color
            const int nColor = 12;
            Color[] crs = new Color[nColor];
            int i = 0;
            crs[i++] = System.Drawing.Color.Green;
            crs[i++] = System.Drawing.Color.Blue;
            crs[i++] = System.Drawing.Color.Purple;
            crs[i++] = System.Drawing.Color.LimeGreen;
            crs[i++] = System.Drawing.Color.Magenta;
            crs[i++] = System.Drawing.Color.DarkCyan;
            crs[i++] = System.Drawing.Color.Yellow;
            crs[i++] = System.Drawing.Color.Gray;            
            crs[i++] = System.Drawing.Color.LightSalmon;
            crs[i++] = System.Drawing.Color.Chocolate;
            crs[i++] = System.Drawing.Color.SpringGreen;
            crs[i++] = System.Drawing.Color.DeepSkyBlue;
       
            BarColorsSaved = new TestBarColor[TestsBk.Count() + 4];
            i = 0;
            for (int j = 0; j < TestsBk.Count(); j++)
            {
                BarColorsSaved[j] = new TestBarColor();
                BarColorsSaved[j].strTestname = TestsBk[j].strTestName;  //test name
                
                BarColorsSaved[j].crTestcolor = crs[i++];

                if (i >= crs.Length) i = 0;
             }
            
            i = TestsBk.Count();  //colors for score types
            BarColorsSaved[i] = new TestBarColor();
            BarColorsSaved[i].strTestname = "T-Score";
            BarColorsSaved[i].crTestcolor = System.Drawing.Color.Gold;
            BarColorsSaved[++i] = new TestBarColor();
            BarColorsSaved[i].strTestname = "Non-DE Overall Score";
            BarColorsSaved[i].crTestcolor = System.Drawing.Color.OrangeRed;
            BarColorsSaved[++i] = new TestBarColor();
            BarColorsSaved[i].strTestname = "DE Overall Score";
            BarColorsSaved[i].crTestcolor = System.Drawing.Color.MediumOrchid;
            BarColorsSaved[++i] = new TestBarColor();
            BarColorsSaved[i].strTestname = "Keyboarding Score";
            BarColorsSaved[i].crTestcolor = System.Drawing.Color.YellowGreen;
        }

        /// <summary>
        /// Looks up each series name in chart1, which also works for chart2 because its series copy
        /// chart1's names in the same order. Series without an entry, such as the composite, keep
        /// their current color.
        /// </summary>
        private void SetTestBarColor(ref Chart chart)
        {
            if (BarColorsSaved == null) return;

            for (int i = 0; i < chart.Series.Count; i++)
            {
                for (int j = 0; j < BarColorsSaved.Length; j++)
                {
                    if (BarColorsSaved[j].strTestname == chart1.Series[i].Name)
                    {
                        chart.Series[i].Color = BarColorsSaved[j].crTestcolor;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each character that is neither a letter nor a digit with '_', so that the name
        /// can be used in file and table names.
        /// </summary>
        private string FixDataFileName(string strFileName)
        {
            string strRes = "";
            int n = strFileName.Length;
            for (int i = 0; i < n; i++)
            {
                bool bLetter = Char.IsLetter(strFileName[i]);
                bool bDigit = Char.IsDigit(strFileName[i]);
                if (bDigit || bLetter)
                    strRes += strFileName[i];
                else
                    strRes += "_";
            }
            return strRes;
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged, and so a reload, for each box that actually
        /// changes.
        /// </summary>
        private void PassingCheckOnNoCutoff(bool bHasCutoff)
        {
            if (bHasCutoff)
            {
                CheckPassAll.Enabled = true;
                CheckNotPassAll.Enabled = true;
            }
            else
            {
                CheckPassAll.Checked = true;
                CheckNotPassAll.Checked = true;
                CheckPassAll.Enabled = false;
                CheckNotPassAll.Enabled = false;
            }
        }

        /// <summary>
        /// Picks the checkbox captions for T-Score, overall-score or single-test reports; anything
        /// else keeps the "all tests" wording.
        /// </summary>
        private void UpdatePassingCheckLabel(string strType)
        {
            string str1 = "Include those who pass all tests";
            string str2 = "Include those who do not pass all tests";

            if (strType == "T-Score")
            {
                str1 = "Include those who pass all cutoffs";
                str2 = "Include those who do not pass all cutoffs";
            }
            else if (strType == "Overall")
            {
                str1 = "Include those who pass overall score";
                str2 = "Include those who do not overall score";
            }
            else if (Tests.Length <= 1)
            {
                str1 = "Include those who pass test";
                str2 = "Include those who do not pass test";
            }
            CheckPassAll.Text = str1;
            CheckNotPassAll.Text = str2;
        }

        /// <summary>
        /// Counts cutoffs by score type over Tests. Types other than WPM, KPH and "%" are not
        /// counted.
        /// </summary>
        private void CheckAllModuleScoreCutoffs()
        {
            nKbWithCutoff = 0;
            nDeWithCutoff = 0;
            nOtherWithCutoff = 0;
            nKbWithoutCutoff = 0;
            nDeWithoutCutoff = 0;
            nOtherWithoutCutoff = 0;
            for (int i = 0; i < Tests.Length; i++)
            {
                if (Tests[i].strScoreType == "WPM")
                {
                    if (Tests[i].nCutoffScore > 0)
                    {
                        nKbWithCutoff++;
                    }
                    else
                    {
                        nKbWithoutCutoff++;
                    }
                }
                else if (Tests[i].strScoreType == "KPH")
                {
                    if (Tests[i].nCutoffScore > 0)
                    {
                        nDeWithCutoff++;
                    }
                    else
                    {
                        nDeWithoutCutoff++;
                    }
                }
                else if (Tests[i].strScoreType == "%")
                {
                    if (Tests[i].nCutoffScore > 0)
                    {
                        nOtherWithCutoff++;
                    }
                    else
                    {
                        nOtherWithoutCutoff++;
                    }
                }
            }
        }

        private int CountCutoffScores()   //for all modules
        {
            int n = 0;
            for (int i = 0; i < Tests.Length; i++)
            {
                if (Tests[i].nCutoffScore > 0) n++;
            }
            return n;
        }

        /// <summary>
        /// Returns true only for the T-Score report with at least one passing filter off;
        /// MakeQueryString then filters on every module and the overall scores.
        /// </summary>
        private bool GetTScoreForeFilter()  //for All Test Modules
        {
            if ((Tests.Length > 0) && (Tests[0].strTestName == "T-Score"))
            {
                if ((!bWantAllPassing) || (!bWantNotAllPassing))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With bReset set, the count shows 0 and ShowMissingCutoffs gets 0, which hides both
        /// warnings.
        /// </summary>
        private void UpdateMiscControls(bool bReset)
        {
            int nTestTakers = 0;
            if (!bReset)
            {
                nTestTakers = CountTestTakers();
            }
            TestTakerCount.Text = nTestTakers.ToString();
            ShowMissingCutoffs(nTestTakers);
        }

        /// <summary>
        /// Leaves out a cutoff point at either end: 5 points with cutoffs at both ends give 3. The
        /// trailing check needs more than one point, so a single cutoff point is subtracted only
        /// once.
        /// </summary>
        private int CountTestTakers()
        {
            int n = chart1.Series[0].Points.Count;
            if (n > 1)
            {
                String s = chart1.Series[0].Points[n - 1].AxisLabel;
                if (s == strCutoffName) n--;
            }
            if (n > 0)
            {
                String s = chart1.Series[0].Points[0].AxisLabel;
                if (s == strCutoffName) n--;
            }

            return n;
        }

        /// <summary>
        /// The weight warning shows only for the app that shows the Reports combo, with no weight
        /// set and at least one test taker. The missing-cutoff box shows when it has lines, and
        /// gets a vertical scrollbar past 10.
        /// </summary>
        private void ShowMissingCutoffs(int nTestTakers)
        {
            string str = "";
            if ((strApp == "CritiCall") && (!bHasWeight) && (nTestTakers > 0))
            {
                WeightNotSet.Show();
            }
            else
            {
                WeightNotSet.Hide();
            }

            if (nTestTakers > 0)
            {
                GetMissingCutoffs(ref str);
            }
            MissingCutoff.Text = str;

            if (MissingCutoff.Lines.Length > 0)
            {
                MissingCutoffLabel.Show();
                MissingCutoff.Show();
                if (MissingCutoff.Lines.Length > 10)
                {
                    MissingCutoff.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
                }
                else
                {
                    MissingCutoff.ScrollBars = System.Windows.Forms.ScrollBars.None;
                }
            }
            else
            {
                MissingCutoffLabel.Hide();
                MissingCutoff.Hide();
            }

        }

        /// <summary>
        /// Lists the overall scores present with a zero cutoff, then each test in the full list
        /// with a zero cutoff, one per line. It returns how many were found.
        /// </summary>
        private int GetMissingCutoffs(ref string strOverallScoresAndTests)
        {
            strOverallScoresAndTests = "";
            int nMissings = 0;
            if (bHasDeOverallScore)
            {
                if (nDeCutoff == 0)
                {
                    strOverallScoresAndTests += "DE Overall Score";
                    nMissings++;
                }
            }
            if (bHasNonDeOverallScore)
            {
                if (nNonDeCutoff == 0)
                {
                    if (strOverallScoresAndTests != "") strOverallScoresAndTests += "\r\n";
                    strOverallScoresAndTests += "Non-DE Overall Score";
                    nMissings++;
                }
            }
            foreach (TestInfo ti in TestsBk)
            {
                if (ti.nCutoffScore == 0)
                {
                    if (strOverallScoresAndTests != "") strOverallScoresAndTests += "\r\n";
                    strOverallScoresAndTests += ti.strTestName;
                    nMissings++;
                }
            }
            return nMissings;
        }

        private void chart1_PostPaint(object sender, ChartPaintEventArgs e)
        {
            if (sender is Dundas.Charting.WinControl.ChartImage)  //using PrintPaint
            {
                DoWaitCursor(false);
            }
        }

        /// <summary>
        /// Turns the chart area and legend back to automatic layout, which small charts use and
        /// ResizeChart starts from.
        /// </summary>
        private void ResetChartSizeAndLegend(ref Chart chart)
        {
            chart.ChartAreas["Default"].Position.Auto = true;
            chart.ChartAreas["Default"].InnerPlotPosition.Auto = true;
            chart.Legends["Default"].Alignment = StringAlignment.Center;
            chart.Legends["Default"].Docking = LegendDocking.Bottom;
            chart.Legends["Default"].Position.Auto = true;
        }

        /// <summary>
        /// Positions use percent of the chart size. With a 758 x 1500 chart and a 65 px legend, the
        /// plot sits at x 19.8%, y 0.67%, width 78.9%, height 95%. The legend starts at y 96.3%
        /// (the plot height worked out with 45 px) and fills the 3.7% that is left.
        /// </summary>
        private void ResizeChart(ref Chart chart, int pxLegendHeight)
        {
            chart.ChartAreas[0].Position.Auto = false;
            chart.ChartAreas[0].Position = new ElementPosition(0, 0, 100, 100);

            if (pxLegendHeight == 0)
            {
                pxLegendHeight = 75;
            }
            // The inner plot leaves 150 px on the left for candidate names and pxLegendHeight at
            // the bottom for the legend.
            ElementPosition ep = CalculatePosition(150, 10, 10, pxLegendHeight);
            chart.ChartAreas[0].InnerPlotPosition = ep;
            chart.ChartAreas[0].InnerPlotPosition.Auto = false;

            ep = CalculatePosition(150, 10, 10, pxLegendHeight - 20);
            ElementPosition ep1 = new ElementPosition(ep.X, ep.Height,
                ep.Width, 100 - ep.Height);

            //param X Y Width Heights
            chart.Legends[0].Position = ep1;
            chart.Legends[0].Position.Auto = false;
            chart.Legends[0].BackColor = Color.Transparent;
            chart.ChartAreas[0].ReCalc(); //Recalculate the chart area. 

        }


        /// <summary>
        /// Converts pixel padding into a percent box measured against chart1's current size, so
        /// chart1.Height must be set before this is called.
        /// </summary>
        private ElementPosition CalculatePosition(float padL, float padT, float padR, float padB)
        {
            float PlotAreaWidth = chart1.Width;
            float PlotAreaHeight = chart1.Height;

            float xPos = (padL / PlotAreaWidth) * 100;
            float yPos = (padT / PlotAreaHeight) * 100;
            float width = ((PlotAreaWidth - (padL + padR)) / PlotAreaWidth) * 100;
            float height = ((PlotAreaHeight - (padT + padB)) / PlotAreaHeight) * 100;

            return new ElementPosition(xPos, yPos, width, height);

        }

        #region DotNet Version/Framework support checks
        private string GetDotNetVersionString()
        {
            return Environment.Version.ToString();
        }

        /// <summary>
        /// Checks if the DotNet version is equal or higher than Microsoft .NET Framework 3.5 Service Pack 1.
        /// </summary>
        /// <returns></returns>
        private bool HasDotNet35Sp1OrHigher()
        {
            // Minimum required versions:
            // Microsoft .NET Framework 3.5:           2.0.50727.01 
            // Microsoft .NET Framework 3.5 SP1:       2.0.50727.3053
            //
            int[] iCurVersion = { 2, 0, 50727, 3053 };  // Microsoft .NET Framework 3.5 Service Pack 1

            // Get current version
            string strCurVersion = GetDotNetVersionString();

            // Check if current version is equal or higher than requirement
            string[] strCurVersionArray = strCurVersion.Split('.');
            // Compares the runtime version parts left to right against 2.0.50727.3053, and the
            // first part that differs decides. If all compared parts are equal, at least four
            // parts are needed, so newer runtimes such as 4.x pass on the first part.
            for (int i = 0; i < iCurVersion.Length && i < strCurVersionArray.Length; i++)
            {
                if (Int32.Parse(strCurVersionArray[i]) > iCurVersion[i])
                {
                    return true;
                }
                else if (Int32.Parse(strCurVersionArray[i]) < iCurVersion[i])
                {
                    return false;
                }
            }
            if (strCurVersionArray.Length >= iCurVersion.Length)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the runtime requirement message and returns false when the version check fails.
        /// </summary>
        private bool CheckDotNetRequirement()
        {
            if (!HasDotNet35Sp1OrHigher())
            {
                System.Windows.Forms.MessageBox.Show("The Graphical Score Report feature requires Microsoft .NET Framework 3.5 Service Pack 1 or higher.\r\n\r\nPlease install the latest .Net Framework updates. You can install Windows updates using Windows\r\nAutomatic Updates feature. You can also check for updates at http://www.update.microsoft.com.", strApp);
                return false;
            }
            return true;
        }
        #endregion

        #region designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Chart area and legend are both named "Default", which
        /// ConfigMultiTests and ResetChartSizeAndLegend look up, and the initial "Default" series
        /// is removed by ClearChart. Checked states are set before the CheckedChanged handlers are
        /// attached, so no reload runs during construction.
        /// </summary>
        private void InitializeComponent()
        {
            Dundas.Charting.WinControl.ChartArea chartArea1 = new Dundas.Charting.WinControl.ChartArea();
            Dundas.Charting.WinControl.Legend legend1 = new Dundas.Charting.WinControl.Legend();
            Dundas.Charting.WinControl.Series series1 = new Dundas.Charting.WinControl.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.chart1 = new Dundas.Charting.WinControl.Chart();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Title1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.CheckPassAll = new System.Windows.Forms.CheckBox();
            this.CheckNotPassAll = new System.Windows.Forms.CheckBox();
            this.CheckPhone = new System.Windows.Forms.CheckBox();
            this.CheckEmail = new System.Windows.Forms.CheckBox();
            this.button3 = new System.Windows.Forms.Button();
            this.CheckTable = new System.Windows.Forms.CheckBox();
            this.CheckSmes = new System.Windows.Forms.CheckBox();
            this.CheckChart = new System.Windows.Forms.CheckBox();
            this.SortByScores = new System.Windows.Forms.CheckBox();
            this.SortByNames = new System.Windows.Forms.CheckBox();
            this.SortByNamesLine2 = new System.Windows.Forms.Label();
            this.ReportsLabel = new System.Windows.Forms.Label();
            this.ReportsCombo = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TestTakerCount = new System.Windows.Forms.Label();
            this.MissingCutoffLabel = new System.Windows.Forms.Label();
            this.MissingCutoff = new System.Windows.Forms.TextBox();
            this.WeightNotSet = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // chart1
            // 
            this.chart1.AlwaysRecreateHotregions = true;
            chartArea1.Name = "Default";
            this.chart1.ChartAreas.Add(chartArea1);
            legend1.Alignment = System.Drawing.StringAlignment.Center;
            legend1.Docking = Dundas.Charting.WinControl.LegendDocking.Top;
            legend1.Name = "Default";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(12, 52);
            this.chart1.Name = "chart1";
            series1.Name = "Default";
            series1.PaletteCustomColors = new System.Drawing.Color[0];
            this.chart1.Series.Add(series1);
            this.chart1.Size = new System.Drawing.Size(758, 442);
            this.chart1.TabIndex = 1;
            this.chart1.Text = "chart1";
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(12, 500);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(758, 208);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.Visible = false;
            // 
            // Title1
            // 
            this.Title1.AutoEllipsis = true;
            this.Title1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title1.Location = new System.Drawing.Point(12, 18);
            this.Title1.Name = "Title1";
            this.Title1.Size = new System.Drawing.Size(758, 31);
            this.Title1.TabIndex = 0;
            this.Title1.Text = "Candidate Scores";
            this.Title1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(917, 52);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 31);
            this.button1.TabIndex = 3;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(917, 99);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(87, 31);
            this.button2.TabIndex = 4;
            this.button2.Text = "View Report";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(790, 204);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = "Options:";
            // 
            // CheckPassAll
            // 
            this.CheckPassAll.AutoSize = true;
            this.CheckPassAll.Checked = true;
            this.CheckPassAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckPassAll.Location = new System.Drawing.Point(793, 227);
            this.CheckPassAll.Name = "CheckPassAll";
            this.CheckPassAll.Size = new System.Drawing.Size(176, 17);
            this.CheckPassAll.TabIndex = 8;
            this.CheckPassAll.Text = "Include those who pass all tests";
            this.CheckPassAll.UseVisualStyleBackColor = true;
            this.CheckPassAll.CheckedChanged += new System.EventHandler(this.CheckAllPass_CheckedChanged);
            // 
            // CheckNotPassAll
            // 
            this.CheckNotPassAll.AutoSize = true;
            this.CheckNotPassAll.Checked = true;
            this.CheckNotPassAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckNotPassAll.Location = new System.Drawing.Point(793, 251);
            this.CheckNotPassAll.Name = "CheckNotPassAll";
            this.CheckNotPassAll.Size = new System.Drawing.Size(209, 17);
            this.CheckNotPassAll.TabIndex = 9;
            this.CheckNotPassAll.Text = "Include those who do not pass all tests";
            this.CheckNotPassAll.UseVisualStyleBackColor = true;
            this.CheckNotPassAll.CheckedChanged += new System.EventHandler(this.CheckNotAllPass_CheckedChanged);
            // 
            // CheckPhone
            // 
            this.CheckPhone.AutoSize = true;
            this.CheckPhone.Location = new System.Drawing.Point(812, 360);
            this.CheckPhone.Name = "CheckPhone";
            this.CheckPhone.Size = new System.Drawing.Size(178, 17);
            this.CheckPhone.TabIndex = 13;
            this.CheckPhone.Text = "Include phone numbers in report";
            this.CheckPhone.UseVisualStyleBackColor = true;
            this.CheckPhone.CheckedChanged += new System.EventHandler(this.CheckPhone_CheckedChanged);
            // 
            // CheckEmail
            // 
            this.CheckEmail.AutoSize = true;
            this.CheckEmail.Location = new System.Drawing.Point(812, 384);
            this.CheckEmail.Name = "CheckEmail";
            this.CheckEmail.Size = new System.Drawing.Size(180, 17);
            this.CheckEmail.TabIndex = 14;
            this.CheckEmail.Text = "Include email addresses in report";
            this.CheckEmail.UseVisualStyleBackColor = true;
            this.CheckEmail.CheckedChanged += new System.EventHandler(this.CheckEmail_CheckedChanged);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(915, 502);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 13;
            this.button3.Text = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // CheckTable
            // 
            this.CheckTable.AutoSize = true;
            this.CheckTable.Checked = true;
            this.CheckTable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckTable.Location = new System.Drawing.Point(793, 339);
            this.CheckTable.Name = "CheckTable";
            this.CheckTable.Size = new System.Drawing.Size(157, 17);
            this.CheckTable.TabIndex = 12;
            this.CheckTable.Text = "Include score table in report";
            this.CheckTable.UseVisualStyleBackColor = true;
            this.CheckTable.CheckedChanged += new System.EventHandler(this.CheckTable_CheckedChanged);
            // 
            // CheckSmes
            // 
            this.CheckSmes.AutoSize = true;
            this.CheckSmes.Location = new System.Drawing.Point(793, 275);
            this.CheckSmes.Name = "CheckSmes";
            this.CheckSmes.Size = new System.Drawing.Size(202, 17);
            this.CheckSmes.TabIndex = 10;
            this.CheckSmes.Text = "Include Suject Matter Experts (SMEs)";
            this.CheckSmes.UseVisualStyleBackColor = true;
            this.CheckSmes.CheckedChanged += new System.EventHandler(this.CheckSmes_CheckedChanged);
            // 
            // CheckChart
            // 
            this.CheckChart.AutoSize = true;
            this.CheckChart.Checked = true;
            this.CheckChart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckChart.Location = new System.Drawing.Point(793, 316);
            this.CheckChart.Name = "CheckChart";
            this.CheckChart.Size = new System.Drawing.Size(129, 17);
            this.CheckChart.TabIndex = 11;
            this.CheckChart.Text = "Include chart in report";
            this.CheckChart.UseVisualStyleBackColor = true;
            this.CheckChart.CheckedChanged += new System.EventHandler(this.CheckChart_CheckedChanged);
            // 
            // SortByScores
            // 
            this.SortByScores.AutoSize = true;
            this.SortByScores.Checked = true;
            this.SortByScores.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SortByScores.Location = new System.Drawing.Point(793, 428);
            this.SortByScores.Name = "SortByScores";
            this.SortByScores.Size = new System.Drawing.Size(93, 17);
            this.SortByScores.TabIndex = 15;
            this.SortByScores.Text = "Sort by scores";
            this.SortByScores.UseVisualStyleBackColor = true;
            this.SortByScores.CheckedChanged += new System.EventHandler(this.SortByScores_CheckedChanged);
            // 
            // SortByNames
            // 
            this.SortByNames.AutoSize = true;
            this.SortByNames.Location = new System.Drawing.Point(793, 453);
            this.SortByNames.Name = "SortByNames";
            this.SortByNames.Size = new System.Drawing.Size(93, 17);
            this.SortByNames.TabIndex = 16;
            this.SortByNames.Text = "Sort by names";
            this.SortByNames.UseVisualStyleBackColor = true;
            this.SortByNames.CheckedChanged += new System.EventHandler(this.SortByNames_CheckedChanged);
            // 
            // SortByNamesLine2
            // 
            this.SortByNamesLine2.AutoSize = true;
            this.SortByNamesLine2.Location = new System.Drawing.Point(809, 471);
            this.SortByNamesLine2.Name = "SortByNamesLine2";
            this.SortByNamesLine2.Size = new System.Drawing.Size(113, 13);
            this.SortByNamesLine2.TabIndex = 17;
            this.SortByNamesLine2.Text = "(Last name, first name)";
            // 
            // ReportsLabel
            // 
            this.ReportsLabel.AutoSize = true;
            this.ReportsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ReportsLabel.Location = new System.Drawing.Point(791, 142);
            this.ReportsLabel.Name = "ReportsLabel";
            this.ReportsLabel.Size = new System.Drawing.Size(63, 16);
            this.ReportsLabel.TabIndex = 5;
            this.ReportsLabel.Text = "Reports";
            // 
            // ReportsCombo
            // 
            this.ReportsCombo.DropDownHeight = 200;
            this.ReportsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ReportsCombo.FormattingEnabled = true;
            this.ReportsCombo.IntegralHeight = false;
            this.ReportsCombo.Location = new System.Drawing.Point(793, 163);
            this.ReportsCombo.MaxDropDownItems = 40;
            this.ReportsCombo.Name = "ReportsCombo";
            this.ReportsCombo.Size = new System.Drawing.Size(209, 21);
            this.ReportsCombo.TabIndex = 6;
            this.ReportsCombo.SelectedIndexChanged += new System.EventHandler(this.ReportsCombo_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(790, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Test takers:";
            // 
            // TestTakerCount
            // 
            this.TestTakerCount.AutoSize = true;
            this.TestTakerCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TestTakerCount.Location = new System.Drawing.Point(791, 70);
            this.TestTakerCount.Name = "TestTakerCount";
            this.TestTakerCount.Size = new System.Drawing.Size(14, 15);
            this.TestTakerCount.TabIndex = 4;
            this.TestTakerCount.Text = "0";
            // 
            // MissingCutoffLabel
            // 
            this.MissingCutoffLabel.AutoSize = true;
            this.MissingCutoffLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MissingCutoffLabel.ForeColor = System.Drawing.Color.Red;
            this.MissingCutoffLabel.Location = new System.Drawing.Point(791, 543);
            this.MissingCutoffLabel.Name = "MissingCutoffLabel";
            this.MissingCutoffLabel.Size = new System.Drawing.Size(215, 13);
            this.MissingCutoffLabel.TabIndex = 19;
            this.MissingCutoffLabel.Text = "No cutoff score set for the following:";
            this.MissingCutoffLabel.Visible = false;
            // 
            // MissingCutoff
            // 
            this.MissingCutoff.AcceptsReturn = true;
            this.MissingCutoff.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MissingCutoff.Cursor = System.Windows.Forms.Cursors.Default;
            this.MissingCutoff.ForeColor = System.Drawing.Color.Red;
            this.MissingCutoff.Location = new System.Drawing.Point(794, 560);
            this.MissingCutoff.Multiline = true;
            this.MissingCutoff.Name = "MissingCutoff";
            this.MissingCutoff.ReadOnly = true;
            this.MissingCutoff.Size = new System.Drawing.Size(208, 137);
            this.MissingCutoff.TabIndex = 20;
            this.MissingCutoff.TabStop = false;
            this.MissingCutoff.Visible = false;
            // 
            // WeightNotSet
            // 
            this.WeightNotSet.AutoSize = true;
            this.WeightNotSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WeightNotSet.ForeColor = System.Drawing.Color.Red;
            this.WeightNotSet.Location = new System.Drawing.Point(791, 525);
            this.WeightNotSet.Name = "WeightNotSet";
            this.WeightNotSet.Size = new System.Drawing.Size(140, 13);
            this.WeightNotSet.TabIndex = 18;
            this.WeightNotSet.Text = "T-Score weight not set.";
            this.WeightNotSet.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1056, 571);
            this.Controls.Add(this.MissingCutoff);
            this.Controls.Add(this.WeightNotSet);
            this.Controls.Add(this.MissingCutoffLabel);
            this.Controls.Add(this.TestTakerCount);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ReportsCombo);
            this.Controls.Add(this.ReportsLabel);
            this.Controls.Add(this.SortByNamesLine2);
            this.Controls.Add(this.SortByNames);
            this.Controls.Add(this.SortByScores);
            this.Controls.Add(this.CheckChart);
            this.Controls.Add(this.CheckSmes);
            this.Controls.Add(this.CheckTable);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.CheckEmail);
            this.Controls.Add(this.CheckPhone);
            this.Controls.Add(this.CheckNotPassAll);
            this.Controls.Add(this.CheckPassAll);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.Title1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.chart1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "Graphical Score Report";
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
