/*
 * Groups the options for a check: term and stop-word lists, two extra values, and on/off switches.
 */
namespace WelraNor
{
    public class QAParam
    {
        public string[] Terms = new string[0];
        public string[] StopWords = new string[0];
        public int Exint = 0;
        public string ExString = "";

        public bool IsCheckLong = true;
        public bool IsCheckTerms = true;
        public bool IsCheckNumber = true;
        public bool IsCheckWebAddress = true;
        public bool IsCheckEmailAddress = true;
        public bool IsCheckPunctuations = true;
        public bool IsCheckUnitSymbol = true;
        public bool IsCheckLeakageTranalation = true;
        /// <summary>
        /// Stop-word checking is the only switch off by default, and both lists start empty rather
        /// than null.
        /// </summary>
        public bool IsCheckStopWords = false;

        public bool IsCheckOther = true;
    }
}
