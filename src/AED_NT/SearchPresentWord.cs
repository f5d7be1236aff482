/*
 * Value-type record holding three strings: queryWord, presentWord and searchWord.
 */
namespace AED_NT
{
    public struct SearchPresentWord
    {
        public string queryWord;
        public string presentWord;
        public string searchWord;
    }
}
