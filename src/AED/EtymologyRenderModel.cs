/*
 * Plain data holder for one rendered etymology entry; its three visibility properties start
 * collapsed, so each row and the number stay hidden until a caller sets them visible.
 */
using Windows.UI.Text;
using Windows.UI.Xaml;

namespace AED
{
	public class EtymologyRenderModel
	{
		public EtymologyRenderModel()
		{
			NumberVisibility = Visibility.Collapsed;
			Row1Visibility = Visibility.Collapsed;
			Row2Visibility = Visibility.Collapsed;
		}

		public string Number { get; set; }
		public string DefinitionSpan { get; set; }
		public string Definition { get; set; }
		public string Bullet { get; set; }
		public Visibility NumberVisibility { get; set; }
		public Visibility Row1Visibility { get; set; }
		public Visibility Row2Visibility { get; set; }
	}
}
