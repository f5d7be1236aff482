/*
 * Saves details of a caught exception to a file in the app's temporary folder, and on a later
 * start offers to send that saved report by email. ReportException builds an ErrorMessageInfo from
 * the exception, the current dictionary word and a device dump, then writes it synchronously.
 * CheckForPreviousException loads the file, shows a Yes/No dialog and, whenever a report was
 * loaded, deletes the file afterwards, so each report is offered at most once. The static
 * errormessage field carries the loaded report from the loader into the dialog's Yes handler.
 */
using System;
using System.Diagnostics;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.System;
using Windows.UI.Core;
using Windows.ApplicationModel;
using Schulte.Xaml.Windows;

namespace AED_WN_CSharp
{
    public class LittleWatson
    {
        private const string filename = "LittleWatson.txt";

        public static StorageFolder folder = Windows.Storage.ApplicationData.Current.TemporaryFolder;

        /// <summary>
        /// Shared between ReportException and CheckForPreviousException; the Yes handler reads it
        /// when the button is pressed, after the load has finished.
        /// </summary>
        static LittleWatson.ErrorMessageInfo errormessage;

        public class ErrorMessageInfo
        {
        public string Usermessage;
        public string Info;
        public string Exception;
        public string ExceptionDetail;
        public string Word;
        public string DeviceInfo;
        }

        internal static void ReportException(Exception ex, string extra)
        {
            try
            {
                // Line breaks in the device dump are replaced with "!@#" before saving; the mail
                // body turns them back into line breaks.
                errormessage = new ErrorMessageInfo { Usermessage = extra, Info = ex.Message, Exception = ex.Message, ExceptionDetail = ex.StackTrace, Word = AED.MainDictionary.AEDWnAdapter.watsonWord, DeviceInfo = SystemInformation.Dump(false).Replace(Environment.NewLine, "!@#") };
                // .Result blocks until the save completes, so the report is written before the
                // caller continues (the save runs off the UI thread, whose context it would otherwise
                // wait for); any failure is swallowed, so reporting never throws.
                _ = System.Threading.Tasks.Task.Run(() => Win8StorageHelper.SaveData(filename, folder, errormessage)).Result;
            }
            catch (Exception) { }
        }

        internal async static void CheckForPreviousException()
        {
            try
            {
                // Cleared first, so a failed load leaves it null and the finally block keeps the
                // file.
                errormessage = null;
                errormessage = (ErrorMessageInfo)await Win8StorageHelper.LoadData(filename, folder, typeof(ErrorMessageInfo));

                if (errormessage != null)
                {
                    MessageDialog md = new MessageDialog("A problem occurred the last time you ran this application. Would you like to send an email to report it?", "Problem Report");

                    md.Commands.Add(new UICommand("Yes", async (command) =>
                    {
                        string mailto_str = "mailto:?";
                        mailto_str = mailto_str + "to=problemreports@mail.example&";
                        mailto_str = mailto_str + "subject=AED auto-generated problem report&";
                        mailto_str = mailto_str + "body=AED v" + LittleWatson.GetVersionNumber() + Environment.NewLine + Environment.NewLine +
                            LittleWatson.errormessage.Usermessage + Environment.NewLine +
                            LittleWatson.errormessage.Exception + Environment.NewLine +
                            LittleWatson.errormessage.ExceptionDetail;
                        mailto_str = mailto_str + Environment.NewLine + LittleWatson.errormessage.Word +
                            Environment.NewLine + LittleWatson.errormessage.DeviceInfo.Replace("!@#", Environment.NewLine);


                        // Every line break, including those restored from the device dump, becomes
                        // %0A, so the mail body keeps its line breaks inside the URI.
                        Uri mailto_uri = new Uri(mailto_str.Replace(Environment.NewLine, "%0A"));
                        await Launcher.LaunchUriAsync(mailto_uri);
                    }));
                    md.Commands.Add(new UICommand("No"));
                    await md.ShowAsync();
                }
            }
            catch (Exception) { }
            finally
            {
                // Runs whether the user chose Yes or No, or the dialog threw, as long as a report
                // was loaded.
                if (errormessage != null)
                {
                    Win8StorageHelper.SafeDeleteFile(folder, filename);
                }
            }
        }

        private static string GetVersionNumber()
        {
            PackageVersion v = Package.Current.Id.Version;
            return string.Format("{0}.{1}.{2}.{3}", v.Major, v.Minor, v.Build, v.Revision);
        }
    }
}
