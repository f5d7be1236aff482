/*
 * Struct bundling wordnet_idx and tag_cnt with a synset_output_data field.
 */
namespace AED_WN_CSharp
{
    public struct SenseOverview
    {
        public int wordnet_idx;
        public int tag_cnt;
        public SynsetOutputData synset_output_data;
    }
}
