/*
 * Finds, by binary search over byte offsets, the line of a sorted text file whose first
 * space-delimited key equals a search key, and reads raw text from a given offset.
 * getLineFromOffset turns any byte offset into the next whole line. bin_search narrows beg and end
 * around those lines and passes back the offset of the final line through an out parameter. A
 * static lock serialises seeking and reading in getLineFromOffset across all streams.
 */
using System;
using System.IO;    // for Stream
using System.Text;

namespace AED_WN_CSharp
{
    class binsrch
    {
        public const int KEY_LEN = 1024;
        public const int LINE_LEN = (KEY_LEN * 25);

        private static object fileReadLock = new object();

        /// <summary>
        /// Offset 0 returns the first line. Otherwise it seeks to mid-1 and discards one line,
        /// which skips the rest of the line containing mid; if mid-1 is a newline, the line
        /// starting exactly at mid is returned. The result is null at end of stream.
        /// </summary>
        private static string getLineFromOffset(ref long mid, Stream fp)
        {
            lock (fileReadLock)
            {
                if (mid == 0)
                {
                    fp.Seek(0, SeekOrigin.Begin);
                    return new StreamReader(fp).ReadLine();
                }
                else
                {
                    fp.Seek(mid - 1, SeekOrigin.Begin);
                    StreamReader reader = new StreamReader(fp);
                    // read line to remove possibly incomplete one
                    reader.ReadLine();
                    return reader.ReadLine();
                }
            }
        }

        public static string bin_search(string searchkey, Stream fp, out long last_bin_search_offset)
        {
            long beg, mid, end;
            // Starts nonzero so the loop test cannot stop before the first comparison.
            long step = 9;   // any value other than zero

            /* do a binary search */
            beg = 0;
            end = fp.Length;
            mid = (end - beg) / 2;
            last_bin_search_offset = mid;
            string thiskey = "";
            string line = "";

            do
            {
                line = getLineFromOffset(ref mid, fp);
                // thiskey = up to first ' ' in line

                int strcmpval = 0;
                if ((line == null) || (line.Substring(0, 2) == "  "))
                // if EOF, the probe was past the start of the last line, so search to the left;
                // if there is no key in the line (hack for index files with licensing info), then force a beginning of file condition
                { strcmpval = (line == null) ? 1 : -1; }
                else
                {
                    thiskey = line.Substring(0, line.IndexOf(' '));
                    // The comparison is ordinal, so the file must be sorted by character code for
                    // the search to converge.
                    strcmpval = string.Compare(thiskey, searchkey, StringComparison.Ordinal);
                }

                if (strcmpval < 0)
                {
                    beg = mid;
                    step = (end - beg) / 2;
                    mid = beg + step;
                }
                if (strcmpval > 0)
                {
                    end = mid;
                    step = (end - beg) / 2;
                    mid = beg + step;
                }
            } while ((thiskey.CompareTo(searchkey) != 0) && (step != 0) && (beg != mid) && (end != mid));
            // The line is read again at the final mid, so the result reflects the converged
            // position rather than the previous probe.
            line = getLineFromOffset(ref mid, fp);

            if ((line == null) || (line.Substring(0, 2) == "  "))
            // if EOF or there is no key in the line (hack for index files with licensing info), then force a beginning of file condition
            { return null; }
            else
            {
                thiskey = line.Substring(0, line.IndexOf(' '));
                // The offset changes only when a keyed line is found; otherwise it keeps the
                // initial midpoint.
                last_bin_search_offset = mid;
                if (thiskey.CompareTo(searchkey) == 0)
                {
                    return line;
                }
                else
                {
                    return null;
                }
            }
        }
 
        /// <summary>
        /// Reads up to LINE_LEN (25,600) bytes from the offset and decodes them as UTF-8. The
        /// result is not trimmed to one line, and a multi-byte character cut at the buffer end
        /// decodes as a replacement character.
        /// </summary>
        public static string read_index(long offset, Stream stream)
        {
            // read the line from the offset
            byte[] buffer = new byte[LINE_LEN];

            stream.Seek(offset, SeekOrigin.Begin);
            int numbytestoconvert = stream.Read(buffer, 0, LINE_LEN);
            return Encoding.UTF8.GetString(buffer, 0, numbytestoconvert);
        }     
    }
}
