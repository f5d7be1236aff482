/*
 * Plain pairing of an int Key with a string Value.
 */
namespace AED_WN_CSharp
{
    public struct WNIndexing
    {
        public int Key;
        public string Value;
    }
}
