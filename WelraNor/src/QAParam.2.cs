/*
 * Carries options for a check pass: term and stop-word lists, one extra typed parameter, and one
 * flag per check kind, all enabled except stop words.
 */
namespace WelraNor
{
    public class QAParam
    {
        /// <summary>
        /// Both lists start empty rather than null.
        /// </summary>
        public string[] Terms = new string[] { };
        public string[] StopWords = new string[] { };
        public int Exint = 0;   // 额外参数类型
        public string ExString = ""; // 额外参数值
        public bool IsCheckLong = true;
        public bool IsCheckTerms = true;
        public bool IsCheckNumber = true;
        public bool IsCheckWebAddress = true;
        public bool IsCheckEmailAddress = true;
        public bool IsCheckPunctuations = true;
        public bool IsCheckUnitSymbol = true;
        public bool IsCheckLeakageTranalation = true;
        public bool IsCheckStopWords = false;
        public bool IsCheckOther = true;
    }
}
