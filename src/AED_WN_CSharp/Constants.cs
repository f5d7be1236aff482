namespace AED_WN_CSharp
{
    /// <summary>
    /// Part-of-speech numbers and the characters morph splits and scans words with.
    /// </summary>
    public static class Constants
    {
        public const int NOUN_POS = 1;
        public const int VERB_POS = 2;
        public const int ADJ_POS = 3;
        public const int ADV_POS = 4;

        public const char UNDERSCORE = '_';
        public const char DASH = '-';
        public const char SPACE = ' ';
        public const char NEWLINE = '\n';
        public const char EOS = '\0';
        public const char f = 'f';
    }
}
