/*
 * Holds a list of grouped sense lists and a cursor over it. Calling reset_idx and then next
 * repeatedly yields each group in order. The senses accessors read or write the group at the
 * cursor. On a new object the cursor starts at 0, so calling next without reset_idx skips the
 * first group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AED_WN_CSharp
{
    public class Relgrp
    {
        public List<ListAndIdx> relgrps;  //relgrps[relgrp_idx].senses[senses_idx];  relgrp_idx = indexes into the grouped hierarchies (there can be more than one distinct grouped hierarchy associated with a given sensenum)
        private int _currentIdx;

        public Relgrp()
        {
            relgrps = new List<ListAndIdx>();
        }

        public void reset_idx()
        {
            _currentIdx = -1;
        }

        public ListAndIdx senses()
        {
            return relgrps[_currentIdx];
        }

        public void senses_update(int idx, int value)
        {
            relgrps[_currentIdx].Data[idx] = value;
        }

        public int senses(int idx)
        {
            return relgrps[_currentIdx].Data[idx];
        }

        public bool next(out ListAndIdx grp)
        {
            // Past the end, grp is default and false is returned; further calls keep advancing the
            // cursor, so reset_idx is needed before iterating again.
            _currentIdx++;
            grp = default(ListAndIdx);
            if (_currentIdx < relgrps.Count())
            {
                grp = relgrps[_currentIdx];
                return true;
            }
            return false;            
        }
    }
}
