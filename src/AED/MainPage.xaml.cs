/*
 * Runs the main page of a dictionary app. The constructor wires window, orientation, input-pane,
 * search-pane, clipboard and dictionary events, then lays the page out once for the starting
 * window size. Current_SizeChanged switches between a narrow layout, where definition and relation
 * grids become first-column tabs, and a wide layout with side-by-side columns. Search-pane
 * handlers and mainPage_Loaded pass queries and navigation parameters into the same search and
 * tab-switching code. Shared flags such as windowsSnapped, lastSnapped, isUsingSearchPane and
 * App.isClickedSomething carry state between these handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Search;
using Windows.Foundation;
using Windows.Graphics.Display;
using Windows.Media.SpeechSynthesis;
using Windows.UI;
using Windows.UI.ApplicationSettings;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
namespace AED
{
    public sealed partial class MainPage : Page
    {
        GridLength columnDefaultWidth = new GridLength(400);
        GridLength columnZeroWidth = new GridLength(0);
        GridLength zeroGridLength = new GridLength(0);
        /// <summary>
        /// Recomputed from the window width on every wide-layout resize, so the starting value only
        /// lasts until the first Current_SizeChanged call.
        /// </summary>
        GridLength defColWidth_normal = new GridLength(486);
        GridLength relatedWordColWidth_normal = new GridLength(400);
        /// <summary>
        /// Update_Orientation picks between this landscape width and the portrait width below.
        /// </summary>
        GridLength searchColWidth_landscape = new GridLength(320);
        GridLength searchColWidth_portrait = new GridLength(282);
        /// <summary>
        /// Starts with four ready instances, so its slots are never null before they are first
        /// filled.
        /// </summary>
        RelatedWordModel[] selectedRelatedWordData = new RelatedWordModel[] { new RelatedWordModel(), new RelatedWordModel(), new RelatedWordModel(), new RelatedWordModel() };
        /// <summary>
        /// The constructor stores defCol at index 0 and relatedCol at index 1.
        /// </summary>
        ColumnDefinition[] AED_column = new ColumnDefinition[4];
        int historyListPosition = -1;
        /// <summary>
        /// Stays true until the first window activation has checked the clipboard; iniClipboard
        /// then clears it.
        /// </summary>
        bool clipboardIni = true;
        Run[] pronunTBs = new Run[3];
        Grid[] FirstColumnGrids;
        TextBlock[] FirstColumnTabText, FirstColumnTabSymbol;
        /// <summary>
        /// Static, so the active first-column tab is shared by every MainPage instance;
        /// Current_SizeChanged reads it to leave tabs that the wide layout hides.
        /// </summary>
        static first_column current_first_col = first_column.search;
        string[] NavigationParam; // {"pane", query} when the search pane opened the app
        Thickness relatedOriMargin;
        bool SearchActivated, command, inputpane_showed, isUIInProgress, isUsingSearchPane, lastSnapped, windowsSnapped, isSearchTextBoxInFocus, updatingPage, speechLoading;
        SenseCondenseModel currentSense;
        AED_WN_CSharp.AEDWNAdapter.SearchList currentWordTitle = new AED_WN_CSharp.AEDWNAdapter.SearchList();
        Render current_selected_render;
        public MainPage()
        {
            this.InitializeComponent();
            // Required caching keeps this page instance when navigating away and back, so the
            // constructor and its event subscriptions run only once.
            this.NavigationCacheMode = NavigationCacheMode.Required;
            DefinitionPopup = new WordPopup(this);

            //Change Grid Element Transition Effect
            for (int i = 0; i < favList.ItemContainerTransitions.Count; i++)
            {
                // ToString on these transitions gives the type name, so this finds the first
                // ContentThemeTransition and replaces it with one whose HorizontalOffset is 0, so
                // favourites appear without sliding sideways; the break stops the loop after the
                // swap.
                if (favList.ItemContainerTransitions[i].ToString() == new ContentThemeTransition().ToString())
                {
                    favList.ItemContainerTransitions.RemoveAt(i);
                    ContentThemeTransition tran = new ContentThemeTransition();
                    tran.HorizontalOffset = 0;
                    favList.ItemContainerTransitions.Add(tran);
                    break;
                }
            }

            //Set orientation code
            Windows.Graphics.Display.DisplayInformation dinfo = Windows.Graphics.Display.DisplayInformation.GetForCurrentView();
            dinfo.OrientationChanged += CurrentOnOrientationChanged;
            // Applies the width for the current orientation now, because OrientationChanged only
            // fires on a later change.
            Update_Orientation();

            //handle windows size changed when rendering size is small
            Window.Current.SizeChanged += Current_SizeChanged;

            Window.Current.Activated += Current_Activated;

            // Each tab's symbol, text and grid share one first_column Tag, so a tap on any of them
            // can be routed by the sender's Tag, as the blank TextBlocks passed to
            // activate_frist_column elsewhere in this file show.
            searchTabSymbol.Tag = searchTabText.Tag = searchTabGrid.Tag = first_column.search;
            recentTabSymbol.Tag = recentTabText.Tag = recentTabGrid.Tag = first_column.recent;
            favTabSymbol.Tag = favTabText.Tag = favTabGrid.Tag = first_column.fav;
            todayTabSymbol.Tag = todayTabText.Tag = todayTabGrid.Tag = first_column.today;
            definitionTabSymbol.Tag = definitionTabText.Tag = definitionTabGrid.Tag = first_column.definition;
            relationTabSymbol.Tag = relationTabText.Tag = relationTabGrid.Tag = first_column.relation;

            App.Dictionary.dataLoadedEvent += Dictionary_dataLoadedEvent;


            // Both detail columns start at zero width; Current_SizeChanged only resizes a column
            // that is already wider than zero, so they stay hidden until something else widens
            // them.
            defCol.Width = columnZeroWidth;
            relatedCol.Width = columnZeroWidth;

            AED_column[0] = defCol;
            AED_column[1] = relatedCol;

            // Keeps a copy of the starting margin so the wide layout can put it back after other
            // code changes it.
            relatedOriMargin = new Thickness(
            RelatedTitleGrid.Margin.Left,
            RelatedTitleGrid.Margin.Top,
            RelatedTitleGrid.Margin.Right,
            RelatedTitleGrid.Margin.Bottom);
            relListBox.ItemsSource = App.Dictionary.RelatedResult;


            // The null checks leave any list binding that is already in place untouched.
            if (recentList.ItemsSource == null)
            {
                recentList.ItemsSource = App.Dictionary.recentListStore.WordList;
            }
            if (favList.ItemsSource == null)
            {
                favList.ItemsSource = App.Dictionary.favListStore.WordList;
            }


            App.Dictionary.SearchString_CompletedEvent += Dictionary_SearchString_CompletedEvent;
            Register_AboutPage();



            InputPane inputPane = InputPane.GetForCurrentView();
            inputPane.Showing += inputpane_Showing;
            inputPane.Hiding += inputpane_Hiding;

            // Registering with handledEventsToo set to true makes these Tapped handlers run even
            // when the control has already marked the tap as handled.
            searchTextBox.AddHandler(TappedEvent, new TappedEventHandler(searchTextBox_Tapped), true);
            AEDSmallTitleText.AddHandler(TappedEvent, new TappedEventHandler(AEDSmallTitleText_Tapped), true);

            SearchPane searchPane = SearchPane.GetForCurrentView();
            searchPane.SearchHistoryEnabled = false;
            searchPane.QuerySubmitted += searchPane_QuerySubmitted;
            searchPane.QueryChanged += searchPane_QueryChanged;
            searchPane.SuggestionsRequested += searchPane_SuggestionsRequested;
            App.Activated_FromSearchPaneEvent += App_Activated_FromSearchPaneEvent;

            Clipboard.ContentChanged += Clipboard_ContentChanged;

            pronunTBs[0] = PronunTB;
            pronunTBs[1] = PronunUS_TB;
            pronunTBs[2] = PronunUK_TB;

            App.Dictionary.addToListStore += addRecentList;

            Update_Today();
            Get_NoAdsLicenseStatus();

            // Called with null arguments to lay out the page for the starting window size; the
            // handler reads Window.Current.Bounds and ignores its parameters.
            Current_SizeChanged(null, null);
            if (isNoAdsLicActive)
            {
                disableHorizontalAds();
                disableVerticalAds(true);
            }

            // These three arrays are parallel, in the same tab order: search, definition,
            // relation, today, fav, recent.
            FirstColumnGrids = new Grid[] { searchGrid, definitionFirstColGrid, relationFirstColGrid, todayGrid, favGrid, recentGrid };
            FirstColumnTabText = new TextBlock[] { searchTabText, definitionTabText, relationTabText, todayTabText, favTabText, recentTabText };
            FirstColumnTabSymbol = new TextBlock[] { searchTabSymbol, definitionTabSymbol, relationTabSymbol, todayTabSymbol, favTabSymbol, recentTabSymbol };
        }

        private void Current_Activated(object sender, Windows.UI.Core.WindowActivatedEventArgs e)
        {
            // Runs on every activation, but iniClipboard only does work the first time.
            iniClipboard();
        }

        private void iniClipboard()
        {
            if (clipboardIni)
            {
                // Any exception while reading the clipboard is swallowed; the buttons keep their
                // current visibility and the flag is still cleared, so the check is not retried.
                try
                {
                    if (Clipboard.GetContent().AvailableFormats.Contains(StandardDataFormats.Text))
                    {
                        PasteButton.Visibility = Visibility.Visible;
                        clipboardButton.Visibility = Visibility.Visible;
                    }
                }
                catch (Exception ee)
                {

                }
                clipboardIni = false;
            }
        }

        /// <summary>
        /// A window this wide or narrower, in pixels, uses the single-column snapped layout.
        /// </summary>
        const int phone_width = 500;

        // new var for ads
        double lastEmptyGridHeight = -1;
        bool searchTextBox_reset = true;
        bool isApplicationWindowActive = true;
        private void Current_SizeChanged(object sender, Windows.UI.Core.WindowSizeChangedEventArgs e)
        {

            Rect windownow = Window.Current.Bounds;
            double width = windownow.Width;

            windowsSnapped = windownow.Width <= phone_width;

            currentPageSize.Width = windownow.Width;
            currentPageSize.Height = windownow.Height;

            // Removing before adding keeps exactly one subscription however many times this method
            // runs.
            searchList.SelectionChanged -= searchList_SelectionChanged;
            searchList.SelectionChanged += searchList_SelectionChanged;
            var blank = new TextBlock();
            if (windowsSnapped)
            {
                definitionTabGrid.Visibility = Visibility.Visible;
                relationTabGrid.Visibility = Visibility.Visible;

                searchCol.Width = new GridLength(width);
                AEDMainScroll.HorizontalScrollMode = ScrollMode.Disabled;
                AEDMainScroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                if (isAdsEnabled)
                {
                    enableHorizontalAds();
                    disableVerticalAds();
                }
                // moveUI gets mainGrid first and the tab grid second here; the wide branch below
                // reverses the pair.
                moveUI(mainGrid, definitionFirstColGrid, DefinitionGrid);
                moveUI(mainGrid, relationFirstColGrid, RelationGrid);
                // Jumps to the definition tab only on the change from wide to narrow, and only
                // when a word is shown, so later narrow resizes do not keep switching tabs.
                if (WordTitle_Main.Text != string.Empty && lastSnapped == false)
                {
                    blank.Tag = first_column.definition;
                    activate_frist_column(blank, null); //move to definition frame

                }
            }
            else
            {
                definitionTabGrid.Visibility = Visibility.Collapsed;
                relationTabGrid.Visibility = Visibility.Collapsed;

                moveUI(definitionFirstColGrid, mainGrid, DefinitionGrid);
                moveUI(relationFirstColGrid, mainGrid, RelationGrid);
                // The wide layout hides the definition and relation tabs, so if one of them is
                // active the page falls back to the search tab.
                if (current_first_col == first_column.definition || current_first_col == first_column.relation)
                {
                    blank.Tag = first_column.search;
                    activate_frist_column(blank, null); //move back to search result frame

                }

                double screenWidth = width;
                // Widths below 1120 are treated as 1120. For example, at 1366 with ads each column
                // is (1366 - 320 - 160) / 2 = 443; at 800 without ads it is (1120 - 320) / 2 =
                // 400. The 320 matches the search column and the 160 matches the ad banner width.
                if (screenWidth < 1120) screenWidth = 1120;

                double col_width = (screenWidth - 320 - (isAdsEnabled ? 160 : 0)) / 2;

                defColWidth_normal = new GridLength(col_width);
                relatedWordColWidth_normal = new GridLength(col_width);
                // Only columns that are already showing take the new width; hidden ones stay at
                // zero.
                if (defCol.Width.Value > 0) defCol.Width = defColWidth_normal;
                if (relatedCol.Width.Value > 0) relatedCol.Width = relatedWordColWidth_normal;

                searchCol.Width = new GridLength(320);

                RelatedTitleGrid.Margin = relatedOriMargin;

                AEDMainScroll.HorizontalScrollMode = ScrollMode.Enabled;
                AEDMainScroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;

                if (isAdsEnabled)
                {
                    disableHorizontalAds();
                    enableVerticalAds();
                    AEDAdVerticalBannerGrid.Width = 160;

                }
            }

            updateMaximumNumberOfWordReturn();

            // Stored so the next call can tell a change from wide to narrow apart from staying
            // narrow.
            lastSnapped = windowsSnapped;

        }


        private async void App_Activated_FromSearchPaneEvent()
        {
            if (App.isSearchPaneActivated)
            {

                var size = Window.Current.Bounds.Width * Window.Current.Bounds.Height; //  validate the application is minimised and prolongruning in background
                // The search runs when the keyboard is up, the window is active, or the window has
                // zero area and is inactive. Otherwise SearchActivated is set and the early return
                // leaves App.isSearchPaneActivated true, so the request stays pending.
                if (inputpane_showed || isApplicationWindowActive
               || (size == 0 && !isApplicationWindowActive))
                {
                    onSearchPaneActivated();
                }
                else
                {
                    if (!SearchActivated) SearchActivated = true;
                    return;
                }
                App.isSearchPaneActivated = false;
            }

        }

        /// <summary>
        /// 响应SearchPane发来的查询请求，或推荐请求中的更改等
        /// </summary>
        private async void searchPane_QuerySubmitted(SearchPane sender, SearchPaneQuerySubmittedEventArgs args)
        {

            // The flag is raised only around the onQuerySubmitted call, so code it runs can tell
            // the query came from the search pane; it is cleared as soon as that call returns.
            isUsingSearchPane = true;
            onQuerySubmitted(sender, args);
            isUsingSearchPane = false;
        }

        private void searchPane_SuggestionsRequested(SearchPane sender, SearchPaneSuggestionsRequestedEventArgs args)
        {
            // WaitOne blocks this thread until the running search signals completion, so
            // SenseResult holds the finished results rather than partial ones.
            if (App.Dictionary.isSearchStringBusy) { App.Dictionary.SearchString_CompletedSet.WaitOne(); }
            List<SenseCondenseModel> words = App.Dictionary.SenseResult;
            // A single result whose word contains "not found" adds no suggestions; otherwise every
            // result word is offered, and an empty list offers none.
            if (words.Count != 1 || !words[0].Word.Contains("not found"))
            {
                foreach (SenseCondenseModel word in words)
                {
                    args.Request.SearchSuggestionCollection.AppendQuerySuggestion(word.Word);
                }
            }

        }

        private void searchPane_QueryChanged(SearchPane sender, SearchPaneQueryChangedEventArgs args)
        {
            isUsingSearchPane = true;
            // Each change to the search-pane text refreshes the page's results with that text.
            Update_SearchResult(args.QueryText, 5);
        }

        Size currentPageSize; // maintain the content page size;
        private async void mainPage_Loaded(object sender, RoutedEventArgs e)
        {
            string[] firstColumnArr = new string[] { "search", "definition", "related", "today", "fav", "recent" };

            // The first element picks the branch: "pane", "tapTile", or a tab name. Every branch
            // returns early, so the back-navigation handling below is skipped.
            if (NavigationParam != null)
            {
                if (NavigationParam[0] == "pane")
                {
                    App.searchPaneString = NavigationParam[1];
                    onSearchPaneActivated();

                }
                else if (NavigationParam[0] == "tapTile")
                {
                    App.searchPaneString = NavigationParam[1];
                    searchList.SelectedIndex = 0;
                    activate_frist_column(searchTabSymbol, null);
                    await Update_SearchText_SearchList(NavigationParam[1]);

                }
                else
                {
                    if (NavigationParam != null)
                    {
                        // The index is cast straight to first_column, so this relies on the enum
                        // order matching firstColumnArr. An unknown name gives -1 and is ignored.
                        int pos = firstColumnArr.ToList().IndexOf(NavigationParam[0]);
                        if (pos > -1)
                        {
                            TextBlock blank = new TextBlock();
                            blank.Tag = (first_column)pos;
                            activate_frist_column(blank, null);

                        }
                    }
                }
                return;

            }


            // Coming from Start with the flag false, this block sets it to true, so the check in
            // the next block fails and only Update_Today runs, not the search refresh.
            if (App.currentTruePage == TruePage.Start) //when back from Setting or software's "about" page
            {
                if (!App.isClickedSomething)
                {
                    App.isClickedSomething = true;
                    Update_Today();     //if from setting or "about" page, refresh the today page
                }
            }
            if (App.currentTruePage == TruePage.Start || App.currentTruePage == TruePage.Main) //when back from Other Page
            {
                if (!App.isClickedSomething)
                {
                    App.isClickedSomething = true;
                    // Re-runs the search for the current box text, then re-renders the definition
                    // and pronunciation of the resulting word.
                    await App.Dictionary.SearchSense(searchTextBox.Text);
                    App.Dictionary.RenderDefinitionList(App.Dictionary.renderWord, false);
                    Set_Pronunciation(App.Dictionary.renderWord);
                }
            }
            if (App.currentTruePage == TruePage.Main)
            {
                App.isClickedSomething = true;
                var size = Window.Current.Bounds.Width * Window.Current.Bounds.Height; //  validate the application is minimised and prolongruning in background
                if ((currentPageSize.Width != Window.Current.Bounds.Width ||
                currentPageSize.Height != Window.Current.Bounds.Height) && size > 0)
                {//when back from Word and the window size has been changed or size != 0  (the size = 0 means the application is being activated from a state of minimised)
                    Current_SizeChanged(null, null);
                }
            }
            isUIInProgress = false; // a new ui can be resumed;
        }

        private void inputpane_Hiding(InputPane sender, InputPaneVisibilityEventArgs args)
        {
            inputpane_showed = false;
        }

        private void inputpane_Showing(InputPane sender, InputPaneVisibilityEventArgs args)
        {
            inputpane_showed = true;
        }

        private async Task Update_SearchText_SearchList(string searchString)
        {
            searchTextBox.Text = searchString;
            // The comparison ignores case, so command is cleared when the box holds the string in
            // any casing.
            if (searchTextBox.Text.Equals(searchString, StringComparison.OrdinalIgnoreCase)) command = false;
        }
        private void Update_Orientation()
        {
            DisplayOrientations orientation = Windows.Graphics.Display.DisplayInformation.GetForCurrentView().CurrentOrientation;
            // Both portrait orientations use the narrower search column; every other orientation
            // uses the landscape width.
            if (orientation == DisplayOrientations.Portrait || orientation == DisplayOrientations.PortraitFlipped)
            {
                searchCol.Width = searchColWidth_portrait;
            }
            else
            {
                searchCol.Width = searchColWidth_landscape;
            }
        }

        private void Register_AboutPage()
        {
            SettingsPane.GetForCurrentView().CommandsRequested += onSettingsRequest;
        }

        private void onSettingsCommand(Windows.UI.Popups.IUICommand command)
        {
            // Hides the vertical ad banner while the About popup is open.
            AEDAdVerticalBannerGrid.Visibility = Visibility.Collapsed;

            About optionsPage = new About();
            optionsPage.Height = Window.Current.Bounds.Height;

            aboutPopup.IsLightDismissEnabled = true;
            aboutPopup.Width = optionsPage.Width;
            aboutPopup.Height = optionsPage.Height;

            // Unsubscribing before subscribing keeps one handler each, however many times the
            // settings command opens the popup.
            aboutPopup.Closed -= aboutPopup_Closed;
            aboutPopup.Closed += aboutPopup_Closed; // shows the ad banner again
            Window.Current.Activated -= windowActivated;
            Window.Current.Activated += windowActivated;


            aboutPopup.Child = optionsPage;
            // On a right-edge settings pane the popup sits flush right, at window width minus page
            // width; for a 1366-wide window and a 346-wide page that is 1020. Otherwise it sits at
            // 0.
            aboutPopup.SetValue(Canvas.LeftProperty, SettingsPane.Edge == Windows.UI.ApplicationSettings.SettingsEdgeLocation.Right ? Window.Current.Bounds.Width - optionsPage.Width : 0);
            aboutPopup.SetValue(Canvas.TopProperty, 0);
            aboutPopup.SetValue(Canvas.ZIndexProperty, 1);
            aboutPopup.IsOpen = true;
        }

        /// <summary>
        /// A single popup is reused; each settings command swaps in a new About page as its child.
        /// </summary>
        Popup aboutPopup = new Popup();
        List<int> formatting_textNo = new List<int>();
        Popup relationPopup = new Popup();
    }
}
