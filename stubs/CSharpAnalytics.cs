// Stands in for CSharpAnalytics' WindowsStoreSystemInfo (not served as a package): this device's
// Windows major version ("10"), a whole number so that Convert.ToDouble reads it in any culture.
using System.Threading.Tasks;
using Windows.System.Profile;

namespace CSharpAnalytics.SystemInfo
{
    public static class WindowsStoreSystemInfo
    {
        public static Task<string> GetWindowsVersionAsync()
        {
            ulong v = ulong.Parse(AnalyticsInfo.VersionInfo.DeviceFamilyVersion);
            return Task.FromResult((v >> 48).ToString());
        }
    }
}
