using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace AED
{
    /// <summary>
    /// The About flyout shown from the settings pane (MainPage.onSettingsCommand).
    /// </summary>
    public sealed partial class About : UserControl
    {
        public About()
        {
            this.InitializeComponent();
        }

        private void infoButton_Click(object sender, RoutedEventArgs e)
        {
            (Window.Current.Content as Frame).Navigate(typeof(InfoPage));
        }
    }
}
