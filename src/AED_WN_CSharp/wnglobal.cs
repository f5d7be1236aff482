/*
 * Search indexes these tables directly by number. It builds file names from partnames, turns a
 * data-file pointer symbol into its pointer type with Array.IndexOf on ptrtyp, and turns a frame
 * number into text through frametext. Entry 0 of each table is a placeholder, so the numbers read
 * from the files can be used as indexes without shifting.
 */
namespace wnglobal_stat
{
    /// <summary>
    /// WordNet's global tables: part-of-speech names and characters (indexed by part number), the
    /// pointer symbols of the data files (indexed by pointer type) and the generic verb frames.
    /// </summary>
    public static class wnglobal
    {
        /// <summary>
        /// Search appends these names to the index and data file names, so part 3 reads the files
        /// ending in "adj".
        /// </summary>
        public static readonly string[] partnames = { "", "noun", "verb", "adj", "adv" };
        /// <summary>
        /// Characters 1 to 4 match partnames; character 5 is a second 'a' that has no partnames
        /// entry.
        /// </summary>
        public const string partchars = " nvara";

        /// <summary>
        /// Array.IndexOf returns the first match, so a symbol listed twice, such as "+", always
        /// maps to its lower index. A symbol not listed maps to -1.
        /// </summary>
        public static readonly string[] ptrtyp = {
            "", "!", "@", "~", "*", "&", "#m", "#s", "#p", "%m", "%s", "%p", "%", "#", ">", "<", "^", "\\", "=", "$",
            "+", ";", "-", "", "", "+", "", "", "", "", "", "", ";c", ";u", ";r", "-c", "-u", "-r", "@i", "~i"
        };

        /// <summary>
        /// A frame number read from a verb's data line is used as the index here. Valid numbers run
        /// from 1 to 35, and printframe adds the text with the "----" left as it is.
        /// </summary>
        public static readonly string[] frametext = {
            "",
            "Something ----s",
            "Somebody ----s",
            "It is ----ing",
            "Something is ----ing PP",
            "Something ----s something Adjective/Noun",
            "Something ----s Adjective/Noun",
            "Somebody ----s Adjective",
            "Somebody ----s something",
            "Somebody ----s somebody",
            "Something ----s somebody",
            "Something ----s something",
            "Something ----s to somebody",
            "Somebody ----s on something",
            "Somebody ----s somebody something",
            "Somebody ----s something to somebody",
            "Somebody ----s something from somebody",
            "Somebody ----s somebody with something",
            "Somebody ----s somebody of something",
            "Somebody ----s something on somebody",
            "Somebody ----s somebody PP",
            "Somebody ----s something PP",
            "Somebody ----s PP",
            "Somebody's (body part) ----s",
            "Somebody ----s somebody to INFINITIVE",
            "Somebody ----s somebody INFINITIVE",
            "Somebody ----s that CLAUSE",
            "Somebody ----s to somebody",
            "Somebody ----s to INFINITIVE",
            "Somebody ----s whether INFINITIVE",
            "Somebody ----s somebody into V-ing something",
            "Somebody ----s something with something",
            "Somebody ----s INFINITIVE",
            "Somebody ----s VERB-ing",
            "It ----s that CLAUSE",
            "Something ----s INFINITIVE",
        };
    }
}
