/*
 * Turns dictionary lookup results into view models for XAML binding.
 * Generate_Render_DefinitionList flattens a list of part-of-speech overviews into numbered Render
 * rows, one per sense. Generate_RelationRender maps one relation result to a RelationRender whose
 * style depends on its type code. Render and PictureModel raise change notifications for a few
 * visibility properties, so selection and caption toggles update the view. Their other properties
 * are set once when the row is built. The static Symbol and BackgroundColor tables are parallel
 * and are read with a shared symbol index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Windows.Storage;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

using Windows.UI.Xaml.Media.Imaging;
using AED_WN_CSharp;
using Callisto;
using System.ComponentModel;
using Windows.UI.Text;



namespace AED_NT
{
    /// <summary>
    /// One sense row in a definition list. Only the two SelectedSense visibility properties raise
    /// PropertyChanged, so changing any other property after binding will not refresh the view.
    /// </summary>
    public class Render : INotifyPropertyChanged
    {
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
        public List<int> Hyponym { get; set; }
        public List<int> Synonym { get; set; }
        public List<int> Antyonym { get; set; }
        public int Index { get; set; }

        public int Height { get; set; }

        public string Fonts { get; set; }

        /// <summary>
        /// Backing stores for the two notifying properties below; both start Collapsed in the
        /// constructor.
        /// </summary>
        Visibility _selectedSenseAccentVisibility { get; set; }

        Visibility _selectedSenseForegroundVisibility { get; set; }

        public string Irregular { get; set; }
        public Visibility IrregularVisibility { get; set; }

        public Visibility SelectedSenseAccentVisibility
        {
            get
            {
                return _selectedSenseAccentVisibility;
            }
            set
            {
                if( _selectedSenseAccentVisibility != value )
                {
                    _selectedSenseAccentVisibility = value;
                    NotifyPropertyChanged( "SelectedSenseAccentVisibility" );
                }
            }
        }

        public Visibility SelectedSenseForegroundVisibility
        {
            get
            {
                return _selectedSenseForegroundVisibility;
            }
            set
            {
                if( _selectedSenseForegroundVisibility != value )
                {
                    _selectedSenseForegroundVisibility = value;
                    NotifyPropertyChanged( "SelectedSenseForegroundVisibility" );
                }
            }
        }

        /// <summary>
        /// Text fields start empty and the -1 values mark no word type and no number;
        /// wordTypeVisibility and WordsVisibility keep the enum default. Irregular forms stay
        /// hidden until Generate_Render_DefinitionList finds some.
        /// </summary>
        public Render()
        {
            WordType = "";
            WordTypeInt = -1;
            Number = "";
            NumberInt = -1;
            Words = "";
            Definition = "";
            Sentences = "";
            Hypernym = new List<int>();
            OriginalWords = "";
            SentencesVisibility = Visibility.Visible;
            Hyponym = new List<int>();
            Synonym = new List<int>();
            Antyonym = new List<int>();

            Irregular = "";
            IrregularVisibility = Visibility.Collapsed;

            _selectedSenseAccentVisibility = Visibility.Collapsed;
            _selectedSenseForegroundVisibility = Visibility.Collapsed;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; the name passed must match the
        /// bound property exactly or the view will not refresh.
        /// </summary>
        private void NotifyPropertyChanged( String info )
        {
            if( PropertyChanged != null )
            {
                PropertyChanged( this, new PropertyChangedEventArgs( info ) );
            }
        }
    }

    

    /// <summary>
    /// One row of a relation view: a coloured symbol, a title and content text, with a separate
    /// font size for each column.
    /// </summary>
    public class RelationRender
    {
        public SolidColorBrush symbolForeColor { get; set; }
        public string symbol { get; set; }
        public string content { get; set; }
        public string title { get; set; }
        public Visibility titleVisibility { get; set; }
        public int column0FontSize { get; set; }
        public int column1FontSize { get; set; }
        public int column2FontSize { get; set; }
        public FontWeight fontWeight { get; set; }

        /// <summary>
        /// Sizes given at construction; column0 and column1 start at the big size and column2 at
        /// the small size.
        /// </summary>
        public int big_font_size, small_font_size;

        public string wordType { get; set; }

        /// <summary>
        /// Index into AED_Ori.Symbol and BackgroundColor for relation rows; -1 when the row has no
        /// such symbol.
        /// </summary>
        public int symbolCode { get; set; }

        /// <summary>
        /// Defaults to sizes 18 and 16, while Generate_RelationRender uses 26 and 24 when no sizes
        /// are passed.
        /// </summary>
        public RelationRender()
        {
            initRelationRender( 18, 16 );
        }

        public RelationRender( int big_font, int small_font )
        {
            initRelationRender( big_font, small_font );
        }

        /// <summary>
        /// Both constructors call this, so every instance starts with a collapsed title, an empty
        /// transparent symbol and normal weight; the object initializers in Generate_RelationRender
        /// then override selected fields.
        /// </summary>
        private void initRelationRender( int big_font, int small_font )
        {
            big_font_size = big_font;
            small_font_size = small_font;
            title = "";
            titleVisibility = Visibility.Collapsed;
            symbol = "";
            symbolForeColor = new SolidColorBrush( Colors.Transparent );
            content = "";

            column0FontSize = big_font;
            column1FontSize = big_font;
            column2FontSize = small_font;

            fontWeight = FontWeights.Normal;

            symbolCode = -1;
        }
    }

    /// <summary>
    /// The number and both rows start collapsed; a caller must set each visibility to Visible for
    /// each part it fills in.
    /// </summary>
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

        // Determine if an element is visible or not //
        public Visibility NumberVisibility { get; set; }
        public Visibility Row1Visibility { get; set; }
        public Visibility Row2Visibility { get; set; }

    }

    /// <summary>
    /// An image entry; only CaptionVisibility notifies, so Link, Caption and Index should be set
    /// before binding.
    /// </summary>
    public class PictureModel : INotifyPropertyChanged
    {
        Visibility _captionVisibility = Visibility.Collapsed;

        public string Link { get; set; }
        public string Caption { get; set; }

        public int Index { get; set; }

        public Visibility CaptionVisibility
        {
            get
            {
                return _captionVisibility;
            }
            set
            {
                if( _captionVisibility != value )
                {
                    _captionVisibility = value;
                    NotifyPropertyChanged( "CaptionVisibility" );
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged( String info )
        {
            if( PropertyChanged != null )
            {
                PropertyChanged( this, new PropertyChangedEventArgs( info ) );
            }
        }
    }

    

    public class AED_Ori
    {
        private const char up = '▲';
        private const char down = '▼';

        /// <summary>
        /// RGB triples, one for each Symbol entry at the same index. Generate_RelationRender reads
        /// both tables with relationResult.symbolIndex and adds full alpha. Each table has 15
        /// entries, so the index must lie in 0..14.
        /// </summary>
        public static readonly byte[][] BackgroundColor = new byte[][]
        {
            new byte[]{79, 129, 189},   //'='
            new byte[]{192, 80, 77},    //'≠'
            new byte[]{79, 129, 189},   //'▲'
            new byte[]{79, 129, 189},   //'◆'
            new byte[]{79, 129, 189},   //'▼'
            new byte[]{118, 146, 60},   //'▲'
            new byte[]{118, 146, 60},   //'▼'
            new byte[]{227, 108, 10},   //'▲'
            new byte[]{227, 108, 10},   //'▼'
            new byte[]{95, 73, 122},   //'▲'
            new byte[]{95, 73, 122},   //'▼'
            new byte[]{74, 68, 42},   //'△'
            new byte[]{74, 68, 42},   //'◉'
            new byte[]{74, 68, 42},   //'◢'
            new byte[]{74, 68, 42}    //'▢'
        };

        /// <summary>
        /// Several glyphs repeat, so a glyph alone does not identify its entry; rows are told apart
        /// by index, which is kept in RelationRender.symbolCode.
        /// </summary>
        public static readonly char[] Symbol = new char[]
        {
            '=', '≠', '▲', '◆', '▼', '▲', '▼', '▲', '▼', '▲', '▼', '△', '◉', '◢', '▢'
        };
        

        /// <summary>
        /// Each call to Generate_Render_DefinitionList assigns a new collection here, so a view
        /// bound to an earlier instance keeps the old rows.
        /// </summary>
        public static ObservableCollection<Render> renderResult;
        /// <summary>
        /// Builds one Render per sense across all overviews, in order, skipping overviews whose
        /// out_sense_count is zero. Numbering restarts at 1 for each overview, while Index counts
        /// across the whole result. For example, overviews with 3 and 2 senses give numbers
        /// 1,2,3,1,2 and indexes 0 to 4.
        /// </summary>
        public static ObservableCollection<Render> Generate_Render_DefinitionList(List<WordOverview> overviewList)
        {
            renderResult = 
                new ObservableCollection<Render>();

            // Go over the overview list //
            foreach (WordOverview ovrv in overviewList)
            {
                // Check if there is any word meaning //
                if (ovrv.out_sense_count != 0)
                {
                    // Go over each word sense //
                    for (int index1 = 0; index1 < ovrv.synset_out_list.Count; index1++)
                    {
                        SynsetOutputData data = ovrv.synset_out_list[index1].synset_output_data;
                        Render renderItem = new Render();

                        // If this item is the first definition in the list //
                        if (index1 == 0)
                        {
                            // Word type, i.e. verb, noun, adjective, etc //
                            renderItem.WordType = ovrv.word_type_str;
                            // Only the first sense of each overview carries the part-of-speech
                            // heading, so the heading appears once per word type.
                            renderItem.wordTypeVisibility = Visibility.Visible;

                            // If this is a irregular word //
                            if (ovrv.irregular_words != null)
                            {
                                // Shown whenever irregular_words is non-null, so an empty string
                                // still makes the row visible.
                                renderItem.Irregular = ovrv.irregular_words;
                                renderItem.IrregularVisibility = Visibility.Visible;
                            }

                        }

                        else
                        {
                            renderItem.wordTypeVisibility = Visibility.Collapsed;
                        }

                        renderItem.Definition = data.definition;
                        renderItem.Number = (index1 + 1).ToString() + ".";
                        renderItem.NumberInt = index1 + 1;

                        // Make a string with synonyms //
                        var synonyms = ovrv.synset_out_list[index1].synset_output_data.words;
                        renderItem.Words = "";
                        // Synonyms are joined with "; " and wrapped in brackets, so words a and b
                        // give "(a; b)". With no synonyms the text stays empty and the row
                        // collapses.
                        for (int index2 = 0; index2 < synonyms.Count; index2++)
                        {
                            if (index2 > 0)
                                renderItem.Words += "; ";
                            renderItem.Words += synonyms[index2];
                        }

                        if (renderItem.Words != "")
                        {
                            renderItem.Words = "(" + renderItem.Words + ")";
                        }
                        else
                        {
                            renderItem.WordsVisibility = Visibility.Collapsed;
                        }


                        // Make a string with sample usages //
                        if (data.sample_sentences.Count > 0)
                        {
                            // Each sentence gets a bullet prefix, and every sentence but the last
                            // is followed by a newline, so two sentences give two lines with no
                            // trailing break. Sentences starts as empty text from the constructor,
                            // so the first append begins from "".
                            for (int index2 = 0; index2 < data.sample_sentences.Count; index2++)
                            {
                                renderItem.Sentences += "٠ " + data.sample_sentences[index2];
                                if (index2 != data.sample_sentences.Count - 1)
                                    renderItem.Sentences += Environment.NewLine;
                            }
                        }
                        else
                        {
                            renderItem.SentencesVisibility = Visibility.Collapsed;
                        }

                        // Add the render element to the RenderList //
                        renderItem.Index = renderResult.Count;
                        // Index was set to the count before adding, so it equals the row's
                        // position in renderResult.
                        renderResult.Add(renderItem);
                    }
                }
            }

            return renderResult;
        }


        /// <summary>
        /// Picks a row style from relationResult.type. -1 gives a "--" heading and 0 a
        /// part-of-speech heading, both with column0 fixed at size 20. 1 gives a definition line
        /// with a black symbol and big content font. 2 gives a relation line coloured from the
        /// parallel tables. Any other type returns the plain default row built first.
        /// </summary>
        public static RelationRender Generate_RelationRender(AED_FinalResult relationResult, int big_font_size = 26, int small_font_size = 24)
        {
            RelationRender tmpUnit = new RelationRender(big_font_size, small_font_size);

            // If a relation query returns a null result //
            if (relationResult.type == -1)
            {
                tmpUnit =
                new RelationRender(big_font_size, small_font_size)
                {
                    title = "--",
                    titleVisibility = Visibility.Visible,
                    column0FontSize = 20,
                    fontWeight = FontWeights.SemiBold
                };
            }

            // If a relation query returns the part-of-speech of a word //
            else if (relationResult.type == 0)
            {
                // The word goes into wordType rather than title, so the title column is made
                // visible while its text stays empty.
                tmpUnit =
                new RelationRender(big_font_size, small_font_size)
                {
                    wordType = relationResult.word,
                    titleVisibility = Visibility.Visible,
                    column0FontSize = 20,
                    fontWeight = FontWeights.SemiBold
                };


            }

            // If a relation query returns a definition //
            else if (relationResult.type == 1)
            {
                tmpUnit =
                new RelationRender(big_font_size, small_font_size)
                {
                    title = "",
                    titleVisibility = Visibility.Visible,
                    symbol = relationResult.symbol,
                    symbolForeColor = new SolidColorBrush(Colors.Black),
                    content = relationResult.word,
                    column2FontSize = big_font_size,
                    fontWeight = FontWeights.SemiBold
                };
            }

            // If a relation query returns a relation description //
            else if (relationResult.type == 2)
            {
                // A symbolIndex outside 0..14 throws IndexOutOfRangeException here.
                byte[] colorVal =
                    BackgroundColor[relationResult.symbolIndex];

                // Content of 2500 characters or more is cut to its first 2500 plus "...", so a
                // 2500- or 3000-character text becomes 2503 characters. The title stays collapsed
                // and symbolCode keeps the table index.
                tmpUnit =
                new RelationRender(big_font_size, small_font_size)
                {
                    title = "",
                    titleVisibility = Visibility.Collapsed,
                    symbol = Symbol[relationResult.symbolIndex].ToString(),
                    symbolForeColor =
                        new SolidColorBrush(Color.FromArgb(255, colorVal[0], colorVal[1], colorVal[2])),
                    content = relationResult.word.Length < 2500 ? relationResult.word : relationResult.word.Substring(0, 2500) + "...",
                    symbolCode = relationResult.symbolIndex
                };
            }

            return tmpUnit;
        }

    }
}
