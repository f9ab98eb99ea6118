namespace GraphicalScoreReport
{
    // The bar colour kept for one test, so a test keeps its colour in every report.
    public class TestBarColor
    {
        public string strTestname;
        public System.Drawing.Color crTestcolor;
    }
}
