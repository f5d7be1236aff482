using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

using Windows.Storage;
using Windows.UI.Popups;

namespace AED
{
    public sealed partial class MainPage : Page
    {
        private void TodayWordListBox_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (TodayWordListBox.SelectedItem == null)
                return;

            AED_NT.AEDCollection d = (AED_NT.AEDCollection)TodayWordListBox.SelectedItem;
            updateDefinition(d.Word);
        }
    }
}
