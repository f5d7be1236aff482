/*
 * Pairs a list of ints with a single int, Idx; copies share Data.
 */
using System.Collections.Generic;

namespace AED_WN_CSharp
{
    public struct ListAndIdx
    {
        public List<int> Data;
        public int Idx;
    }
}
