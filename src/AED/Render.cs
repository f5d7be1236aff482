/*
 * View model for one sense row: word type, number, words, definition and example sentences, plus
 * four integer lists for related entries. Only the selected-sense accent, selected-sense
 * foreground and pointer-hover visibilities notify, so those three can be toggled after binding;
 * changes to the other values are not pushed to bound views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Windows.UI.Xaml;
using Windows.UI;
using Windows.UI.Xaml.Media;

namespace AED
{
	public class Render : INotifyPropertyChanged
	{
		public Render()
		{
			WordType = "";
			// -1 is the starting value of both integer fields, while their string forms start
			// empty.
			WordTypeInt = -1;
			Number = "";
			NumberInt = -1;
			Words = "";
			Definition = "";
			Sentences = "";
			// Every list starts empty rather than null, so callers can add to it directly.
			Hypernym = new List<int>();
			OriginalWords = "";
			IrregularWord = "";
			IrregularWordVisibility = Visibility.Collapsed;
			// Sentences start visible and the irregular word hidden; wordTypeVisibility and
			// WordsVisibility are not set here and keep the enum default, Visible.
			SentencesVisibility = Visibility.Visible;
			Hyponym = new List<int>();
			Synonym = new List<int>();
			Antyonym = new List<int>();
			_selectedSenseAccentVisibility = Visibility.Collapsed;
			_selectedSenseForegroundVisibility = Visibility.Collapsed;
			_pointerHoverVisibility = Visibility.Collapsed;
		}

		public string WordType { get; set; }
		public Visibility wordTypeVisibility { get; set; }
		public int WordTypeInt { get; set; }
		public string WordAltType { get; set; }
		public string Number { get; set; }
		public int NumberInt { get; set; }
		public string Definition { get; set; }
		public string Words { get; set; }
		public Visibility WordsVisibility { get; set; }
		public string Sentences { get; set; }
		public Visibility SentencesVisibility { get; set; }
		public List<int> Hypernym { get; set; }
		public int DefIndexNumber { get; set; }
		public string OriginalWords { get; set; }
		public string IrregularWord { get; set; }
		public Visibility IrregularWordVisibility { get; set; }
		public List<int> Hyponym { get; set; }
		public List<int> Synonym { get; set; }
		public List<int> Antyonym { get; set; }
		public int Index { get; set; }
		public int Height { get; set; }

		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(String info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		/// <summary>
		/// Backing values are private auto-properties; each public setter compares first and raises
		/// PropertyChanged only on a real change, so repeated identical sets fire once.
		/// </summary>
		private Visibility _selectedSenseAccentVisibility { get; set; }
		public Visibility SelectedSenseAccentVisibility
		{
			get
			{
				return _selectedSenseAccentVisibility;
			}
			set
			{
				if (_selectedSenseAccentVisibility != value)
				{
					_selectedSenseAccentVisibility = value;
					NotifyPropertyChanged("SelectedSenseAccentVisibility");
				}
			}
		}

		private Visibility _selectedSenseForegroundVisibility { get; set; }
		public Visibility SelectedSenseForegroundVisibility
		{
			get
			{
				return _selectedSenseForegroundVisibility;
			}
			set
			{
				if (_selectedSenseForegroundVisibility != value)
				{
					_selectedSenseForegroundVisibility = value;
					NotifyPropertyChanged("SelectedSenseForegroundVisibility");
				}
			}
		}

		private Visibility _pointerHoverVisibility { get; set; }
		public Visibility PointerHoverVisibility
		{
			get
			{
				return _pointerHoverVisibility;
			}
			set
			{
				if (_pointerHoverVisibility != value)
				{
					_pointerHoverVisibility = value;
					NotifyPropertyChanged("PointerHoverVisibility");
				}
			}
		}
	}
}
