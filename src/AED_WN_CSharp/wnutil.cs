using System;
using System.IO;
using System.Threading.Tasks;

namespace AED_WN_CSharp
{
    public static class wnutil
    {
        /// <summary>
        /// Opens a database file, named with a leading slash, from the dict folder beside the app.
        /// </summary>
        public static Task<Stream> fopen(string name)
        {
            string dir = AppContext.BaseDirectory.TrimEnd('/', '\\');
            return Task.FromResult<Stream>(File.OpenRead(dir + WordNet.DICTDIR + name));
        }

        public static string strToLower(string str)
        {
            return str.ToLowerInvariant();
        }

        /// <summary>
        /// Counts the words in s, taking separator, spaces and underscores (runs of them) as breaks.
        /// </summary>
        public static int cntwords(string s, char separator)
        {
            int wdcnt = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == separator || s[i] == ' ' || s[i] == '_')
                {
                    wdcnt++;
                    while (i + 1 < s.Length && (s[i + 1] == separator || s[i + 1] == ' ' || s[i + 1] == '_'))
                        i++;
                }
            }
            return wdcnt + 1;
        }
    }
}
