/*
 * Carries one result entry as plain settable data: a numeric type, two symbol strings, a word, a
 * symbol index and a column span.
 */
using Windows.Storage;
using Windows.UI.Xaml;


namespace AED_WN_CSharp
{
    public class AED_FinalResult
    {
        public int type;
        public string symbol { get; set; }
        public string symbolEq { get; set; }
        public string word { get; set; }
        public int columnspan { get; set; }
        public int symbolIndex { get; set; }

        public AED_FinalResult()
        {
            // Span starts at one column; type and symbolIndex keep their default of zero.
            columnspan = 1;
        }

    }
}
