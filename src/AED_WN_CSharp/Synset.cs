/*
 * Synset stores four Synset_Text values inline, so copying a Synset copies each of them, while
 * their List fields stay shared between the copies.
 */
using System.Collections.Generic;

namespace AED_WN_CSharp
{
    public struct Synset
    {
        public Synset_Text synset;
        public Synset_Text nextss;
        public Synset_Text nextform;
        public int searchtype;
        public Synset_Text ptrlist;
        public string headword;
        public short headsense;
        public string synset_nullable;
    }

    /// <summary>
    /// Every List field is null in a default Synset_Text and must be created before items are
    /// added; copies share these lists.
    /// </summary>
    public struct Synset_Text
    {
        public long hereiam;
        public int sstype;
        public int fnum;
        public string pos;
        public long wcount;
        public List<string> words;
        public List<int> lexid;
        public List<int> wnsns;
        public int whichword;
        public int ptrcount;
        public List<int> ptrtyp;
        public List<long> ptroff;
        public List<int> ppos;
        public List<int> pto;
        public List<int> pfrm;
        public int fcount;
        public List<int> frmid;
        public List<int> frmto;
        public string defn;
        public int key;
    }
}
