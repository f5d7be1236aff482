/*
 * Fills a list with one row for each entry of AED_Ori.Symbol and selects the row whose index the
 * caller passes in. Each row shows the symbol in its own colour, the search type's symbol in
 * semibold and a description. Tapping close only raises closePageEvent, so the subscriber decides
 * how the control is removed.
 */
using System;
using AED_NT;
using AED_WN_CSharp;
using Windows.UI;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace AED
{
    /// <summary>
    /// Explains the relation symbols of the related-words column (AED_Ori.Symbol, in AED_SearchType's order),
    /// the tapped one selected; MainPage.symbolColTapped shows it in a popup and closes it on closePageEvent.
    /// </summary>
    public sealed partial class RelationSymbol : UserControl
    {
        /// <summary>
        /// Raised with no arguments when close is tapped; this control never hides itself.
        /// </summary>
        public event Action closePageEvent;

        /// <summary>
        /// Descriptions in AED_Ori.Symbol order. The constructor reads SymbolNames[i] for every
        /// symbol, so this array needs at least as many entries as AED_Ori.Symbol (15 here), in the
        /// same order.
        /// </summary>
        static readonly string[] SymbolNames = new string[]
        {
            "Synonyms: words of the same meaning", "Antonyms: words of the opposite meaning",
            "Hypernyms: more general terms", "Coordinate terms: sisters under the same hypernym",
            "Hyponyms: more specific terms", "Holonyms: wholes this is a part or member of",
            "Meronyms: parts or members of this", "Entailments: what doing this involves",
            "Causes: what this causes to happen", "Domain: the topic, region or usage this belongs to",
            "Domain terms: words belonging to this domain", "Pertainyms: what this adjective or adverb pertains to",
            "Attributes: the quality and the values it takes", "Derived forms: related words of other parts of speech",
            "Verb frames: sentence patterns the verb is used in"
        };

        public RelationSymbol(int symbolIndex)
        {
            this.InitializeComponent();
            // The loop is bounded by AED_Ori.Symbol, so BackgroundColor and SymbolList must have
            // at least that many entries.
            for (int i = 0; i < AED_Ori.Symbol.Length; i++)
            {
                // Only the first three bytes are used, as red, green and blue, with alpha fixed at
                // 255; for example {0, 128, 0} gives opaque green.
                byte[] color = AED_Ori.BackgroundColor[i];
                TextBlock row = new TextBlock() { FontSize = 18, TextWrapping = Windows.UI.Xaml.TextWrapping.Wrap };
                row.Inlines.Add(new Run() { Text = AED_Ori.Symbol[i] + "  ", FontFamily = new FontFamily("Segoe UI Symbol"), Foreground = new SolidColorBrush(Color.FromArgb(255, color[0], color[1], color[2])) });
                row.Inlines.Add(new Run() { Text = AED_SearchType_Static.AED_Searchtype.SymbolList[i] + "  ", FontWeight = Windows.UI.Text.FontWeights.SemiBold });
                row.Inlines.Add(new Run() { Text = SymbolNames[i] });
                symbolList.Items.Add(row);
            }
            // Rows were added in symbol order, so the symbol's index is also its row index; -1
            // leaves no row selected.
            symbolList.SelectedIndex = symbolIndex;
        }

        private void close_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // The event is null when nothing has subscribed, and this check keeps the tap from
            // throwing in that case.
            if (closePageEvent != null)
            {
                closePageEvent();
            }
        }
    }
}
