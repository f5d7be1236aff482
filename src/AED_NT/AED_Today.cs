using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Storage;


namespace AED_NT
{
    public class AED_Today
    {
        public ObservableCollection<AEDCollection> TodayList;

        public string TodayWord;
        public string TodayDef;
        DateTime lastUpdateDateTime;

        /// <summary>
        /// Generate the word of the day and three words of another day.
        /// </summary>
        /// <returns></returns>
        public bool Generate_TodaysWord()
        {
            // Get the current time //
            DateTime now = System.DateTime.Now;
            TimeSpan deltaTime = now - lastUpdateDateTime;


            if (deltaTime.TotalDays >= 1)
            {
                try
                {
                    TodayList = new ObservableCollection<AEDCollection>();

                    // Open the pickup list file //
                    using Stream inFile = StorageFile.GetFileFromApplicationUriAsync(new Uri("ms-appx:///dict\\vocab.bin")).AsTask().Result
                        .OpenStreamForReadAsync().Result;
                    using BinaryReader br = new BinaryReader(inFile);

                    // Get the start date of the vocabulary list //
                    DateTime start_time = new DateTime(br.ReadInt32(), br.ReadInt32(), br.ReadInt32());

                    // Get the number of words //
                    int wordCount = br.ReadInt32();

                    // Get the number of time from the start to now //
                    deltaTime = now - start_time;
                    int wordIndex = (int)deltaTime.TotalDays % wordCount;

                    // Create an array to store the word offsets //
                    var wordOffsets = new int[wordCount];

                    // Read the offset of each picked word //
                    for (int i = 0; i < wordCount; i++)
                    {
                        wordOffsets[i] = br.ReadInt32();
                    }

                    int init_pos = (int)br.BaseStream.Position;

                    // Skip the first name in the list //
                    br.ReadString();

                    // Get the first four words from the list //
                    for (int i = 0; i < 4; i++)
                    {
                        int index = wordIndex - i;
                        if (index < 0)
                        {
                            index = wordCount + index;
                        }
                        inFile.Position = wordOffsets[index] + init_pos;
                        if (i == 0)
                        {
                            TodayWord = br.ReadString();
                            TodayDef = br.ReadString();
                        }
                        else
                        {
                            TodayList.Add(new AEDCollection() { Word = br.ReadString(), Definition = br.ReadString(), ID = i + "." });
                        }

                    }

                    lastUpdateDateTime = new DateTime(now.Year, now.Month, now.Day);
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                return false;
            }


            return true;
        }
    }
}
