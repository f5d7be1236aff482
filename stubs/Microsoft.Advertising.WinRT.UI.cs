// Stands in for the Microsoft Advertising SDK (Microsoft.Advertising.WinRT.UI, not served as a
// package): an AdControl that shows no ad, with only the members the app uses.
using System;
using Windows.UI.Xaml.Controls;

namespace Microsoft.Advertising.WinRT.UI
{
    public class AdControl : Control
    {
        public string ApplicationId { get; set; }
        public string AdUnitId { get; set; }
#pragma warning disable 67 // no ad is ever requested, so no ad error is ever raised
        public event EventHandler<AdErrorEventArgs> ErrorOccurred;
#pragma warning restore 67
    }

    public class AdErrorEventArgs : EventArgs
    {
        public Exception Error { get; set; }
    }
}
