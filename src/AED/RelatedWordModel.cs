/*
 * Bindable item for a related word: the definition text, its visibility and the highlight brush
 * raise PropertyChanged so views update live, while the remaining properties do not notify, so
 * later changes to them are not pushed to bound views.
 */
using System;
using System.ComponentModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;
using Windows.UI.Text;
using Windows.UI.Xaml.Controls;

namespace AED
{
	public class RelatedWordModel : INotifyPropertyChanged
	{
		private string _definitionText;
		private Visibility _definitionVisibility;
		private SolidColorBrush _highlightedBrush;

		public int Width { get; set; }
		public string Words { get; set; }
		public FontWeight WordsWeight { get; set; }
		public int DefinitionIndex { get; set; }
		public int WordType { get; set; }
		public string WordTypeHeight { get; set; }
		public int listBoxSelectedIndex { get; set; }
		public string BulletText { get; set; }
		public bool isHypernymSpecial { get; set; }

		public string DefinitionText
		{
			get { return _definitionText; }
			set
			{
				if (_definitionText != value)
				{
					_definitionText = value;
					NotifyPropertyChanged("DefinitionText");
				}
			}
		}

		public Visibility DefinitionVisibility
		{
			get { return _definitionVisibility; }
			set
			{
				if (_definitionVisibility != value)
				{
					_definitionVisibility = value;
					NotifyPropertyChanged("DefinitionVisibility");
				}
			}
		}

		public SolidColorBrush HighlightedBrush
		{
			get { return _highlightedBrush; }
			set
			{
				// Brushes compare by reference, so assigning a new brush of the same colour still
				// notifies.
				if (_highlightedBrush != value)
				{
					_highlightedBrush = value;
					NotifyPropertyChanged("HighlightedBrush");
				}
			}
		}

		public RelatedWordModel()
		{
			// Starts with the app-wide foreground brush; the same instance is shared, not copied.
			_highlightedBrush = App.globalForegroundBrush;
			// The definition stays hidden until a caller shows it.
			_definitionVisibility = Visibility.Collapsed;
			// -1 means no list selection, the usual convention for selector indexes.
			listBoxSelectedIndex = -1;
			WordsWeight = FontWeights.Light;
			isHypernymSpecial = false;
		}

		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(String info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}
	}
}
