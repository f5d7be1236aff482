// Stands in for HJDictSOAP, the SOAP client of the remote HJDict dictionary service (pronunciation,
// etymology and pictures), which can't be had. Pronunciation is made locally by espeak-ng; etymology
// and pictures have no source here and answer not found (HJDictError.Fail_Search).
using System.Collections.Generic;
using System.Diagnostics;
using Callisto;

namespace HJDictSOAP
{
    public class HJDictResult
    {
        public List<string> Data = new List<string>();
        public HJDictError? Error;
    }

    public class HJDictServiceClient
    {
        /// <summary>Data holds the US and the UK IPA of the word.</summary>
        public HJDictResult GetPronunciation(string word)
        {
            HJDictResult result = new HJDictResult();
            try
            {
                foreach (string voice in new[] { "en-us", "en-gb" })
                {
                    ProcessStartInfo info = new ProcessStartInfo("espeak-ng") { RedirectStandardOutput = true, UseShellExecute = false };
                    foreach (string arg in new[] { "-q", "--ipa", "-v", voice, word })
                        info.ArgumentList.Add(arg);
                    using (Process p = Process.Start(info))
                    {
                        result.Data.Add(p.StandardOutput.ReadToEnd().Trim());
                        p.WaitForExit();
                    }
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                result.Error = HJDictError.Fail_Search;
            }
            return result;
        }

        public HJDictResult GetEtymology(string word)
        {
            return new HJDictResult { Error = HJDictError.Fail_Search };
        }

        public HJDictResult GetImage(string word)
        {
            return new HJDictResult { Error = HJDictError.Fail_Search };
        }
    }
}
