// Stands in for SystemInformation of Schulte.Xaml.Windows (a device-information helper that is not
// served as a package): Dump lists this device's and the app package's real details, one per line.
using System;
using System.Text;
using Windows.ApplicationModel;
using Windows.Security.ExchangeActiveSyncProvisioning;
using Windows.System.Profile;

namespace Schulte.Xaml.Windows
{
    public static class SystemInformation
    {
        public static string Dump(bool includeDeviceName)
        {
            var device = new EasClientDeviceInformation();
            ulong v = ulong.Parse(AnalyticsInfo.VersionInfo.DeviceFamilyVersion);
            PackageId id = Package.Current.Id;
            var sb = new StringBuilder();
            if (includeDeviceName) sb.AppendLine("Device name: " + device.FriendlyName);
            sb.AppendLine("Manufacturer: " + device.SystemManufacturer);
            sb.AppendLine("Model: " + device.SystemProductName);
            sb.AppendLine("OS: " + device.OperatingSystem + " " + (v >> 48) + "." + ((v >> 32) & 0xFFFF) + "." + ((v >> 16) & 0xFFFF) + "." + (v & 0xFFFF));
            sb.AppendLine("Device family: " + AnalyticsInfo.VersionInfo.DeviceFamily);
            sb.AppendLine("Architecture: " + id.Architecture);
            sb.AppendLine("Package: " + id.FullName);
            sb.AppendLine("Culture: " + System.Globalization.CultureInfo.CurrentUICulture.Name);
            return sb.ToString();
        }
    }
}
