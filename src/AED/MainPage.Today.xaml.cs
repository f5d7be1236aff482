/*
 * Fills the today panel from App.Today, and lets a tap on a listed word load that word's
 * definition through updateDefinition.
 */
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
        /// <summary>Shows today's word from vocab.bin and the three before it (read again once a day).</summary>
        private void Update_Today()
        {
            // When this returns false, the text boxes and list keep whatever they already showed.
            if (App.Today.Generate_TodaysWord())
            {
                TodayWordText.Text = App.Today.TodayWord;
                TodayDefText.Text = App.Today.TodayDef;
                TodayWordListBox.ItemsSource = App.Today.TodayList;
            }
        }

        private void TodayWordListBox_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // A tap can arrive with nothing selected, so return before the cast.
            if (TodayWordListBox.SelectedItem == null)
                return;

            // The cast requires TodayList items to be AEDCollection objects.
            AED_NT.AEDCollection d = (AED_NT.AEDCollection)TodayWordListBox.SelectedItem;
            updateDefinition(d.Word);
        }
    }
}
