/*
 * Display values for one relation line; defaults are empty text, a hidden title and a
 * null-character symbol in a transparent brush, so nothing shows until set.
 */
using Windows.UI;
using Windows.UI.Xaml.Media;

namespace AED
{
	public class RelationRender
	{
		public RelationRender()
		{
			title = "";
			titleVisibility = Windows.UI.Xaml.Visibility.Collapsed;
			symbol = '\0';
			symbolForeColor = new SolidColorBrush(Colors.Transparent);
			content = "";
		}

		public SolidColorBrush symbolForeColor { get; set; }
		public char symbol { get; set; }
		public string content { get; set; }
		public string title { get; set; }
		public Windows.UI.Xaml.Visibility titleVisibility { get; set; }
	}
}
