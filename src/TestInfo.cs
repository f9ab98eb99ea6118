namespace GraphicalScoreReport
{
    // One test of the AutoTest, as read from AutoTestRpt.txt or made for a single-score report.
    public class TestInfo
    {
        public string strTestName;
        public string strScoreType;
        public int nCutoffScore;
        // Only stand-alone tests are compared with their cutoff; a line without the flag keeps true.
        public bool bStandAlone = true;
    }
}
