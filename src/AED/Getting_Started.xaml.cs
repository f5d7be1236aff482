/*
 * Runs a ten-image guided tour: each image goes into a FlipView paired with a small square
 * indicator, and indicator taps, arrow keys and Esc all act through the FlipView's SelectedIndex.
 * Each selection change repaints the indicators so only the current one is white. Key handling is
 * attached to the window while the page is shown and detached on leaving or on Done, which returns
 * to the previous page or to MainPage.
 */
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Text;
using Windows.UI;
using Windows.UI.Xaml.Shapes;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.System;


namespace AED
{
	public sealed partial class GettingStartedPage : Page
	{
		/// <summary>
		/// Sizes both arrays and bounds Right-key navigation; images are loaded as Tour/00.png
		/// through Tour/09.png.
		/// </summary>
		private const int imageCount = 10;
		private Windows.UI.Xaml.Shapes.Rectangle[] rect;
		Windows.UI.Color indicatorFilledColor;

		Image[] imageBoxes;

		public GettingStartedPage()
		{			
			rect = new Rectangle[imageCount];
			// Unselected indicator colour: white at alpha floor(255 × 0.08) = floor(20.4) = 20, a
			// faint translucent square.
			indicatorFilledColor = Color.FromArgb((Byte)(Math.Floor(byte.MaxValue * 0.08)), byte.MaxValue, byte.MaxValue, byte.MaxValue);
			imageBoxes = new Image[imageCount];			
			this.InitializeComponent();			

			for (int i = 0; i < imageCount; i++)
			{
				imageBoxes[i] = new Image();
				imageBoxes[i].Stretch = Stretch.None;
				imageBoxes[i].Source = Get_TourImage(i);
				flipView.Items.Add(imageBoxes[i]);

				rect[i] = new Windows.UI.Xaml.Shapes.Rectangle();
				rect[i].Width = 15;
				rect[i].Height = 15;
				rect[i].Margin = new Thickness(20);
				rect[i].Fill = new SolidColorBrush(indicatorFilledColor);
				// The loop index is stored as the tag so the tap handler can select the matching
				// image.
				rect[i].Tag = i;
				rect[i].Tapped += GettingStartedPage_Tapped;
				indicatorSP.Children.Add(rect[i]);
			}

			// SelectionChanged is hooked only after the loop, so the first indicator is lit here
			// directly to mark the first image.
			rect[0].Fill = new SolidColorBrush(Colors.White);

			flipView.SelectionChanged += flipView_SelectionChanged;
		}

		private void ButtonShow(FlipView f, string name)
		{
			// Expects the named button to exist in the FlipView's applied template; full opacity
			// plus hit-testing keeps it shown and clickable.
			Button b = FindVisualChild<Button>(f, name);
			b.Opacity = 1;
			b.IsHitTestVisible = true;
			return;
		}

		/// <summary>
		/// Depth-first search of the visual tree for an element of the given type and name; returns
		/// the first match, or null when none exists.
		/// </summary>
		private childItemType FindVisualChild<childItemType>(DependencyObject obj, string name) where childItemType : FrameworkElement
		{
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(obj, i);
				if (child is childItemType && (child as FrameworkElement).Name == name)
				{
					return child as childItemType;
				}
				else
				{
					childItemType childOfChild = FindVisualChild<childItemType>(child, name);
					if (childOfChild != null)
					{
						return childOfChild;
					}
				}
			}
			return null;
		}

		void GettingStartedPage_Tapped(object sender, TappedRoutedEventArgs e)
		{
			var selRect = (Windows.UI.Xaml.Shapes.Rectangle)sender;
			flipView.SelectedIndex = (int)selRect.Tag;
		}

		/*
		 * 27 esc
		 * 37 left
		 * 39 right
		 */
		void CoreWindow_KeyDown(CoreWindow sender, KeyEventArgs args)
		{
			var key = args.VirtualKey;
			switch (key)
			{
				case VirtualKey.Escape:
					// Esc reuses the Done path, which also detaches this handler.
					doneBttn_Click(sender, null);
					break;

				case VirtualKey.Right:
					// Stops at index 9 (imageCount - 1); there is no wrap-around.
					if (flipView.SelectedIndex < (imageCount - 1))
					{
						flipView.SelectedIndex++;
					}

					break;

				case VirtualKey.Left:
					if (flipView.SelectedIndex > 0)
					{
						flipView.SelectedIndex--;
					}

					break;

				default:
					//Do nothing
					break;
			}
		}

		protected override void OnNavigatedTo(NavigationEventArgs e)
		{			
			Window.Current.CoreWindow.KeyDown += CoreWindow_KeyDown;
		}

		protected override void OnNavigatedFrom(NavigationEventArgs e)
		{
			Window.Current.CoreWindow.KeyDown -= CoreWindow_KeyDown;
		}

		BitmapImage Get_TourImage(int index)
		{
			var uriString = "Tour/" + index.ToString("00") + ".png";
			var tourImageUri = new Uri("ms-appx:///" + uriString);
			BitmapImage retVal = new BitmapImage(tourImageUri);
			return retVal;
		}

		private void doneBttn_Click(object sender, RoutedEventArgs e)
		{
			Window.Current.CoreWindow.KeyDown -= CoreWindow_KeyDown; // else Esc on the next page comes back here
			if(this.Frame.CanGoBack)
			{
				this.Frame.GoBack();
			}
			else
			{
				this.Frame.Navigate(typeof(MainPage));
			}
			
		}

		private void flipView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			for (int i = 0; i < imageCount; i++)
			{
				if (flipView.SelectedIndex == i)
				{
					rect[i].Fill = new SolidColorBrush(Colors.White);
				}
				else
				{
					rect[i].Fill = new SolidColorBrush(indicatorFilledColor);
				}
			}
		}

		private void gettingStartedPage_Loaded(object sender, RoutedEventArgs e)
		{
			ButtonShow(flipView, "PreviousButtonHorizontal");
			ButtonShow(flipView, "NextButtonHorizontal");
		}
	}
}
