/*
 * Internal value types; SnsIndex stores two SnsIndex_Text values inline rather than by reference,
 * and every field is private.
 */
namespace AED_WN_CSharp
{
    internal struct SnsIndex
    {
        private SnsIndex_Text snsIndex;
        private SnsIndex_Text nextsi;
    }

    internal struct SnsIndex_Text
    {
        private string sensekey;
        private string word;
        private long loc;
        private int wnsense;
        private int tag_cnt;
    }
}
