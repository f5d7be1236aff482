/*
 * Reading a SenseOverview from synset_out_list yields a copy, so any edit must be written back by
 * index.
 */
using System.Collections.Generic;

namespace AED_WN_CSharp
{
    public struct WordOverview
    {
        public List<SenseOverview> synset_out_list;
        public int out_sense_count;
        public int tagged_cnt_no;
        public int word_type_idx;
        public string word_type_str;
        public string irregular_words;
    }
}
