/*
 * Shows a bundled RTF welcome document in a rich edit box, and on OK returns to the previous page,
 * or to MainPage when there is none.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Text;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace AED
{
	public sealed partial class InfoPage : Page
	{
		public InfoPage()
		{
			this.InitializeComponent();
			// Not awaited: the document loads asynchronously after the constructor returns.
			loadInfoDoc();
		}

		private async void loadInfoDoc()
		{
			// Welcome RTF doc
			StorageFile welcomeRTFFile = await StorageFile.GetFileFromApplicationUriAsync(new Uri("ms-appx:///Data/welcome.rtf"));
			//   Load RTF doc into memory
			using (IRandomAccessStream fileStream = await welcomeRTFFile.OpenReadAsync())
			{
				// The using block disposes the file stream as soon as the RTF has been parsed into
				// the editor.
				welcomeREB.Document.LoadFromStream(Windows.UI.Text.TextSetOptions.FormatRtf, fileStream);
			}
		}

		protected override void OnNavigatedTo(NavigationEventArgs e)
		{			

		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			if (this.Frame.CanGoBack)
			{
				this.Frame.GoBack();
			}
			else
			{
				this.Frame.Navigate(typeof(MainPage));
			}

		}

	}
}
