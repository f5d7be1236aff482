/*
 * Value-type record; copies of an Index share the same offset and ptruse lists, which stay null
 * until assigned.
 */
using System.Collections.Generic;

namespace AED_WN_CSharp
{
    public struct Index
    {
        public long idxoffset;
        public string wd;
        public string pos;
        public int sense_cnt;
        public int off_cnt;
        public int tagged_cnt;
        public List<long> offset;
        public int ptruse_cnt;
        public List<int> ptruse;
        public string idx;
    }
}
