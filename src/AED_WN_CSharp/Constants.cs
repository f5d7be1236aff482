namespace AED_WN_CSharp
{
    /// <summary>
    /// Part-of-speech numbers and the characters morph splits and scans words with.
    /// </summary>
    public static class Constants
    {
        public const int NOUN_POS = WordNet.NOUN;
        public const int VERB_POS = WordNet.VERB;
        public const int ADJ_POS = WordNet.ADJ;
        public const int ADV_POS = WordNet.ADV;

        public const char UNDERSCORE = '_';
        public const char DASH = '-';
        public const char SPACE = ' ';
        public const char NEWLINE = '\n';
        public const char EOS = '\0';
    }
}
