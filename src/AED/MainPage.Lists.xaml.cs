/*
 * Manages the main page's ads, search box, navigation history, recent and favorite word lists,
 * live tile, picture strip and the paid ad removal. Looking up a word from a list tap, the word of
 * the day or the random button builds a bare SenseCondenseModel from the word and passes it to
 * getSenseResultFromSearch or Update_Page. Back and forward walk historyList through
 * historyListPosition, and Add_History drops any forward entries before it appends. Edits to the
 * recent and favorite stores are saved with Save_List, and favorite changes then rebuild the live
 * tile from the stores. Ad controls are created in code and placed in grid rows or a column, which
 * collapse again when an ad is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;
using Windows.System;
using Windows.UI.Core;
using Windows.Storage;
using Windows.Storage.Streams;
using AED_WN_CSharp;
using static AED_WN_CSharp.AEDWNAdapter;
using Microsoft.Advertising.WinRT.UI;
using NotificationsExtensions.TileContent;
using Windows.UI.Notifications;
using Windows.UI;
using System.Net.NetworkInformation;
using Windows.ApplicationModel.DataTransfer;
using AED.Store;
using Windows.UI.Xaml.Media.Imaging;
using Windows.Media.SpeechSynthesis;

namespace AED
{
    public sealed partial class MainPage : Page
    {
        AdControl horizontalAds, verticalAds;
        bool isNoAdsLicActive, purchased;
        /// <summary>
        /// Ads show only while neither the no-ads license flag nor the purchase flag is set.
        /// </summary>
        bool isAdsEnabled { get { return !isNoAdsLicActive && !purchased; } }
        int horizontalAdsEnableTime, verticalAdsEnableTime;
        /// <summary>
        /// Created on the first Add_History call; the back and forward handlers index into it
        /// directly, so they rely on at least one entry having been added.
        /// </summary>
        List<SenseCondenseModel> historyList;

        private void enableHorizontalAds()
        {
            // These three row heights open space for the ad: 20 of white space, 250 for the ad
            // itself (the same as the control's Height) and 40 for the row below it;
            // disableHorizontalAds sets all three back to zero.
            SquareAdsWhiteSpace.Height = new GridLength(20);
            SquareAdsRow.Height = new GridLength(250);
            SquareAdsRemoveRow.Height = new GridLength(40);

            horizontalAds = new AdControl();
            horizontalAds.IsTapEnabled = true;
            horizontalAds.IsTabStop = false;
            horizontalAds.IsEnabled = false;
            horizontalAds.Width = 300;
            horizontalAds.Height = 250;
            horizontalAds.HorizontalAlignment = Windows.UI.Xaml.HorizontalAlignment.Center;
            horizontalAds.ApplicationId = "YOUR_AD_APPLICATION_ID";
            horizontalAds.AdUnitId = "YOUR_SQUARE_AD_UNIT_ID";

            squareAdsGrid.Children.Add(horizontalAds);
            // The handler is attached after the control is in the grid, so an ad failure removes
            // the control and collapses its rows again.
            horizontalAds.ErrorOccurred += horizontalAds_ErrorOccurred;
        }

        void horizontalAds_ErrorOccurred(object sender, AdErrorEventArgs e)
        {
            // Any ad error takes the square ad off the page for good; a later enableHorizontalAds
            // call makes a new control.
            disableHorizontalAds();
        }

        private void disableHorizontalAds()
        {
            // Clearing the field after removal is what the purchase handler checks, so it won't
            // try to remove the same control twice.
            squareAdsGrid.Children.Remove(horizontalAds);
            horizontalAds = null;
            SquareAdsRow.Height = zeroGridLength;
            SquareAdsWhiteSpace.Height = zeroGridLength;
            SquareAdsRemoveRow.Height = zeroGridLength;
        }

        private void enableVerticalAds()
        {
            verticalAds = new AdControl();
            verticalAds.IsTapEnabled = true;
            verticalAds.IsTabStop = false;
            verticalAds.IsEnabled = false;
            verticalAds.Width = 160;
            verticalAds.Height = 600;
            verticalAds.ApplicationId = "YOUR_AD_APPLICATION_ID";
            verticalAds.AdUnitId = "YOUR_VERTICAL_AD_UNIT_ID";

            // Unlike the square ad, this control has no rows of its own to open; it sits in the
            // vertical banner grid inside adsCol.
            AEDAdVerticalBannerGrid.Children.Add(verticalAds);
            verticalAds.ErrorOccurred += verticalAds_ErrorOccurred;
        }

        /// <summary>
        /// Errors are ignored here, so a failed vertical ad stays in its grid and the column keeps
        /// its width.
        /// </summary>
        void verticalAds_ErrorOccurred(object sender, AdErrorEventArgs e)
        {
            // Do nothing
        }

        /// <summary>
        /// The column is collapsed only on request; with the default false the 160-wide column
        /// stays and only the control is taken out.
        /// </summary>
        private void disableVerticalAds(bool hideAdsColumn=false)
        {
            AEDAdVerticalBannerGrid.Children.Remove(verticalAds);
            verticalAds = null;
            if (hideAdsColumn)
            {
                adsCol.Width = columnZeroWidth;
            }
        }

        /// <summary>
        /// The first tap after the box loses focus selects the whole query, so typing replaces it;
        /// later taps leave the caret where the user put it.
        /// </summary>
        private void searchTextBox_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (searchTextBox_reset)
            {
                searchTextBox.SelectAll();
                searchTextBox_reset = false;
            }
        }

        private void searchTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Re-arms the select-all for the next tap, and lets mainPage_KeyDown handle typing
            // again.
            searchTextBox_reset = true;
            isSearchTextBoxInFocus = false;
        }

        private void DefinitionTextBlock_PointerMoved(object sender, PointerRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Appends a looked-up word to the back/forward history, dropping any entries ahead of the
        /// current position, as a browser does.
        /// </summary>
        private void Add_History(SenseCondenseModel selectedSense)
        {
            if (historyList == null)
            {
                historyList = new List<SenseCondenseModel>();
            }

            // If new word is same as the last one, then do nothing
            if (historyList.Count > 0 && selectedSense.RootWord == historyList.Last().RootWord)
            {
                return;
            }

            // Truncates the forward part: with 5 entries and historyListPosition at 2, entries 4
            // and 3 are removed, the new word goes in at index 3 and the position becomes 3. For
            // an empty list the loop only ends when the position is -1, so the first word lands at
            // position 0.
            while (historyListPosition != (historyList.Count - 1))
            {
                historyList.RemoveAt(historyList.Count - 1);
            }

            historyList.Add(selectedSense);
            historyListPosition++;
            // Back is usable only once there is an earlier entry; the first word in the history
            // leaves it dimmed at 0.4 opacity.
            if (historyListPosition > 0)
            {
                BackButton.Opacity = 1;
                BackButton.IsEnabled = true;
            }
            else
            {
                BackButton.Opacity = 0.4;
                BackButton.IsEnabled = false;
            }

            // The new entry is always the last one, so there is never anything to go forward to.
            ForwardButton.Opacity = 0.4;
            ForwardButton.IsEnabled = false;
        }

        private void historyBackButton_Click(object sender, RoutedEventArgs e)
        {
            ShowHideProgressBar();

            // Clearing both list selections keeps a highlighted search or recent item from
            // suggesting it is the word being restored.
            searchList.SelectedIndex = -1;
            recentList.SelectedIndex = -1;

            if (historyListPosition > 0)
            {
                historyListPosition--;
            }

            // Reaching the first entry clears the box and disables Back; the queued action below
            // still writes that entry's SearchWord into the box.
            if (historyListPosition == 0)
            {
                searchTextBox.Text = "";
                BackButton.Opacity = 0.4;
                BackButton.IsEnabled = false;
            }

            // Any step back leaves at least one later entry, so Forward is enabled whenever the
            // position is below the last index.
            if (historyListPosition < historyList.Count() - 1)
            {
                ForwardButton.IsEnabled = true;
                ForwardButton.Opacity = 1;
            }

            // The lambda reads historyListPosition when it runs, not when it is queued, so it
            // shows whatever entry the position points to at that time. Passing false to
            // Update_Page sets history navigation apart from a fresh lookup such as the random
            // button, which passes true.
            this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    searchTextBox.Text = historyList[historyListPosition].SearchWord;
                    Update_Page(historyList[historyListPosition], false);
                });
        }

        private void AEDSmallTitleText_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // Marking the tap handled keeps it from bubbling to parent elements; the title tap
            // only refreshes the live tile.
            e.Handled = true;
            updateLiveTile();
        }

        /// <summary>
        /// Rebuilds the tile as a queue of up to four text notifications plus the logo. Favorites
        /// get at most two slots and recents fill the rest, so one favorite and ten recents give 1
        /// favorite and 3 recents.
        /// </summary>
        private void updateLiveTile()
        {
            try
            {
                // Clearing first drops the old queue, so the tile only ever cycles through what
                // this call adds.
                TileUpdateManager.CreateTileUpdaterForApplication().Clear();
                TileUpdateManager.CreateTileUpdaterForApplication().EnableNotificationQueue(true);

                // DefList is read with the same index as WordList in each store, so the two lists
                // must stay the same length and in the same order.
                if (App.Dictionary.recentListStore.WordList != null && App.Dictionary.favListStore.WordList != null)
                {
                    int num_favorites = 2;
                    if (App.Dictionary.favListStore.WordList.Count() < num_favorites)
                    {
                        num_favorites = App.Dictionary.favListStore.WordList.Count();
                    }

                    int num_recents = 4 - num_favorites;
                    if (App.Dictionary.recentListStore.WordList.Count() < num_recents)
                    {
                        num_recents = App.Dictionary.recentListStore.WordList.Count();
                    }

                    // Both loops run from the highest index down to 0, so the newest recent word
                    // and the first favorite are added last, after all the others.
                    for (int i = num_recents - 1; i >= 0; i--)
                    {
                        addRecentToLiveTile(App.Dictionary.recentListStore.WordList[i], App.Dictionary.recentListStore.DefList[i]);
                    }

                    for (int j = num_favorites - 1; j >= 0; j--)
                    {
                        addFavToLiveTile(App.Dictionary.favListStore.WordList[j], App.Dictionary.favListStore.DefList[j]);
                    }
                }

                // The logo is always added, even when either store's WordList is null and no word
                // tiles are made.
                addLogoToLiveTile();                
            }catch{}
        }

        private void addLogoToLiveTile()
        {
            var tileContent = TileContentFactory.CreateTileWideImage();
            tileContent.Branding = TileBranding.None;
            tileContent.Image.Src = "ms-appx:///Assets/icon-310.png";
            var squareContent = TileContentFactory.CreateTileSquareImage();
            squareContent.Branding = TileBranding.None;
            squareContent.Image.Src = "ms-appx:///Assets/icon-150.png";

            // Attaching the square template makes one notification serve both the wide and the
            // square tile sizes.
            tileContent.SquareContent = squareContent;

            var wideTileNotification = tileContent.CreateNotification();
            TileUpdateManager.CreateTileUpdaterForApplication().Update(wideTileNotification);
        }

        private void addRecentToLiveTile(string title, string definition)
        {
            // The marker at the start of the body text lets the tile tell recent words apart from
            // favorites, which use the star.
            addToLiveTile(title, "◂ " + definition);
        }

        private void addFavToLiveTile(string title, string definition)
        {
            addToLiveTile(title, "★ " + definition);
        }

        private void addToLiveTile(string heading, string bodywrap)
        {
            var wideTileContent = TileContentFactory.CreateTileWideText09();
            var squareTileContent = TileContentFactory.CreateTileSquareText02();

            // The same heading and body go into both templates, so the wide and square tiles show
            // the same word and definition.
            squareTileContent.TextHeading.Text = wideTileContent.TextHeading.Text = heading;
            squareTileContent.TextBodyWrap.Text = wideTileContent.TextBodyWrap.Text = bodywrap;

            wideTileContent.SquareContent = squareTileContent;

            var wideTileNotification = wideTileContent.CreateNotification();
            TileUpdateManager.CreateTileUpdaterForApplication().Update(wideTileNotification);
        }

        private void history_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            ((TextBlock)sender).Opacity = 0.8;
        }

        private void history_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            ((TextBlock)sender).Opacity = 0.4;
        }

        private void tab_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            TextBlock tab = (TextBlock)sender;
            // Tab Tags hold a first_column value; the active tab is never dimmed or lit by hover,
            // only the others go between 0.4 and 0.8.
            if ((first_column)tab.Tag != MainPage.current_first_col)
                tab.Opacity = 0.8;
        }

        private void tab_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            TextBlock tab = (TextBlock)sender;
            if ((first_column)tab.Tag != MainPage.current_first_col)
                tab.Opacity = 0.4;
        }

        private void historyBackButton_GotFocus(object sender, RoutedEventArgs e)
        {
            Button historyBack = (Button)sender;
            // Focus that arrives without a press, such as from the keyboard, is passed on to the
            // definition list, so the history button only takes focus while it is being clicked.
            if (!historyBack.IsPressed)
            {
                DefinitionListBox.Focus(FocusState.Programmatic);
            }
        }

        private void mainPage_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            // While the search box has focus, typing goes to it as usual; this handler only
            // catches keys typed elsewhere on the page.
            if (isSearchTextBoxInFocus)
            {
                return;
            }

            // A letter clears the box so a new query starts; Backspace instead puts the caret at
            // the end so it trims the current query. Either way the search column is brought up
            // and the box gets keyboard focus.
            if ((e.Key >= Windows.System.VirtualKey.A && e.Key <= Windows.System.VirtualKey.Z) || e.Key == Windows.System.VirtualKey.Back)
            {
                if (e.Key != Windows.System.VirtualKey.Back)
                {
                    searchTextBox.Text = "";
                }
                else
                {
                    searchTextBox.SelectionStart = searchTextBox.Text.Length;
                }

                if (MainPage.current_first_col != first_column.search)
                {
                    activate_frist_column(null, null);
                }

                searchTextBox.Focus(FocusState.Keyboard);
            }
        }

        async private void RecentFavoriteList_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The container is taken before any checks so its opacity can be set to fully opaque
            // below.
            ListViewItem recentFavClicked = (ListViewItem)((ListView)sender).ItemContainerGenerator.ContainerFromItem(e.ClickedItem);

            if ((String)e.ClickedItem != WordTitle_Main.Text) // skip only the word already on display
            {
                ShowHideProgressBar(Visibility.Visible);

                // An empty list returns here after the progress bar has already been shown.
                int num = ((ListView)sender).Items.Count;
                if (num == 0)
                {
                    return;
                }

                // Selecting in one list clears the other, so at most one of recent or favorites
                // shows a selection.
                if (((ListView)sender).Name == "recentList")
                {
                    favList.SelectedIndex = -1;

                    recentFavClicked.Opacity = 1;
                }
                else
                {
                    recentList.SelectedIndex = -1;

                    recentFavClicked.Opacity = 1;
                }

                String searchWord = (String)e.ClickedItem;
                searchTextBox.Text = searchWord;

                // A bare model holding only the word, with no senses or pronunciations, is enough
                // for getSenseResultFromSearch to start a full lookup.
                SenseCondenseModel senseCondense = new SenseCondenseModel();
                senseCondense.SearchWord = searchWord;
                senseCondense.RootWord = searchWord;
                senseCondense.Word = searchWord;
                senseCondense.SenseCondenseInternalList = new List<SenseCondenseInternalModel>();
                senseCondense.Pronun = "";
                senseCondense.PronunUS = "";
                senseCondense.PronunUK = "";

                getSenseResultFromSearch(senseCondense);
                updateLiveTile();
            }
        }

        private void RecentFavoriteList_Tapped(object sender, TappedRoutedEventArgs e)
        {
        }

        private void RecentFavoriteList_KeyUp(object sender, KeyRoutedEventArgs e)
        {
        }

        private void recentFavoriteList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            if (((ListView)sender).Name == "recentList")
            {
                Update_RecentFavoriteButton_State(RecentFavorite.Recent);
            }
            else
            {
                Update_RecentFavoriteButton_State(RecentFavorite.Favorite);
            }
            
        }

        /// <summary>
        /// Remove-current depends on a selection and remove-all on the list having items. For
        /// favorites, the up and down buttons also follow the selection.
        /// </summary>
        private void Update_RecentFavoriteButton_State(RecentFavorite recentFavorite)
        {
            ListView list;
            Button btn_current;
            Button btn_all;
            switch (recentFavorite)
            {
                case RecentFavorite.Recent:
                    list = recentList;
                    btn_current = RecentRemoveCurrentButton;
                    btn_all = RecentRemoveAllButton;
                    break;
                case RecentFavorite.Favorite:
                    list = favList;
                    btn_current = FavRemoveCurrentButton;
                    btn_all = FavRemoveAllButton;

                    if (favList.SelectedItems.Count == 0)
                    {
                        FavUpButton.IsEnabled = false;
                        FavDownButton.IsEnabled = false;
                    }
                    else
                    {
                        FavUpButton.IsEnabled = true;
                        FavDownButton.IsEnabled = true;
                    }
                    break;
                default:
                    return;
            }

            if (list.SelectedItems.Count > 0)
            {
                btn_current.IsEnabled = true;
            }
            else
            {
                btn_current.IsEnabled = false;
            }

            if (list.Items.Count > 0)
            {
                btn_all.IsEnabled = true;
            }
            else
            {
                btn_all.IsEnabled = false;
            }
        }

        async private void RecentFavoriteRemoveButton_Tapped(object sender, TappedRoutedEventArgs e)
        {
            Button removeBTN = (Button)sender;

            ListView currentList;
            // The button's Tag string picks both the list and the action; an unknown tag returns
            // before anything is saved.
            switch ((string)removeBTN.Tag)
            {
                case "recentRemoveCurrent":
                    currentList = recentList;
                    List<recentClass> delClassList = new List<recentClass>();

                    // Collects each selected item's index in the visible list, which is used as
                    // its index in the recent store.
                    foreach (object item in currentList.SelectedItems)
                    {
                        int index = currentList.Items.IndexOf(item);
                        delClassList.Add(new recentClass(index, 0));
                    }

                    // SortDown - Use IMPORTANT(backHalfIndex) to sort the RecentClass-List, In order to use up-down count.DO NOT delete(-) the value, use minus(-) to mark as deleted value.
                    delClassList.Sort(recentClass.SortDown);

                    // UP - Use CURRENT(frontHalfIndex) to calcalate
                    foreach (recentClass nextClass in delClassList)
                    {
                        // Counts, for each entry, the entries whose backHalfIndex is below its
                        // frontHalfIndex; this count goes into frontHalfValBefore and is not read
                        // again in this method.
                        nextClass.frontHalfValBefore = 0;
                        foreach (recentClass preClass in delClassList)
                        {
                            if (nextClass.frontHalfIndex > preClass.backHalfIndex)
                            {
                                nextClass.frontHalfValBefore++;
                            }
                        }
                    }
                    // SortUp - Use CURRENT(frontHalfIndex) to calcalate
                    delClassList.Sort(recentClass.SortUp);
                    foreach (recentClass nextClass in delClassList)
                    {
                        // Counts, for each entry, the entries whose frontHalfIndex is below its
                        // backHalfIndex; this count is taken from backHalfIndex below to give the
                        // store index to remove.
                        nextClass.backHalfValBefore = 0;
                        foreach (recentClass preClass in delClassList)
                        {
                            if (nextClass.backHalfIndex > preClass.frontHalfIndex)
                            {
                                nextClass.backHalfValBefore++;
                            }
                        }
                    }
                    // SortDown - Use IMPORTANT(backHalfIndex) to Delete
                    delClassList.Sort(recentClass.SortDown);
                    foreach (recentClass nextClass in delClassList)
                    {
                        // The store is read and written in the SortDown order, and each delete
                        // index is cut by the count from the loop above. The word at that index is
                        // passed with the index to Remove_List.
                        int delIndex = nextClass.backHalfIndex - nextClass.backHalfValBefore;
                        App.Dictionary.recentListStore.Remove_List(App.Dictionary.recentListStore.WordList[delIndex], delIndex);
                    }
                    break;
                case "recentRemoveAll":
                    currentList = recentList;
                    App.Dictionary.recentListStore.Remove_All_List();
                    break;
                case "favRemoveCurrent":
                    currentList = favList;

                    // Words are collected before any removal, because removing one shifts the
                    // indexes of the rest; each is then removed by word, with -1 in place of an
                    // index.
                    List<string> selectedWords = new List<string>();

                    foreach (object item in currentList.SelectedItems)
                    {
                        int index = currentList.Items.IndexOf(item);
                        selectedWords.Add(App.Dictionary.favListStore.WordList[index]);
                    }

                    for (int i = 0; i < selectedWords.Count; i++)
                    {
                        App.Dictionary.favListStore.Remove_List(selectedWords[i], -1);
                    }


                    updateLiveTile();
                    break;
                case "favRemoveAll":
                    currentList = favList;
                    App.Dictionary.favListStore.Remove_All_List();
                    updateLiveTile();
                    break;
                default:
                    return;
            }
            (currentList == recentList ? App.Dictionary.recentListStore : App.Dictionary.favListStore).Save_List();
            Update_RecentFavoriteButton_State(currentList == recentList ? RecentFavorite.Recent : RecentFavorite.Favorite);
        }

        private void FavUpDownButton_Click(object sender, RoutedEventArgs e)
        {
            if (favList.SelectedItems.Count>0){
                // The button Tag holds "0" for move up; any other number moves down. A Tag that
                // isn't a number makes ToInt16 throw.
                int upDownStateNum = System.Convert.ToInt16((String)(sender as Button).Tag);

                List<favClass> changeClassList = new List<favClass>();
                foreach (object item in favList.SelectedItems)
                {
                    int index = favList.Items.IndexOf(item);
                    changeClassList.Add(new favClass(index));

                }
                if (upDownStateNum == 0)
                {
                    changeClassList.Sort(favClass.SortUp);
                }
                else
                {
                    changeClassList.Sort(favClass.SortDown);
                }

                // Each selected entry moves one place unless it is already at the end or right
                // next to the entry before it, so a block of selected words at the edge stays
                // together. Moving up, previous NewIndex 1 and current 3 give 1 < 2, so it moves;
                // 2 and 3 give 2 < 2, false, so it stays.
                for (int i = 0; i < changeClassList.Count; i++)
                {
                    bool changed = false;
                    if (upDownStateNum == 0)
                    {
                        if (changeClassList[i].NewIndex != 0)
                        {
                            // For i == 0 the first test settles it, since NewIndex != 0 means
                            // NewIndex > 0; only for later entries does the else branch look at
                            // the entry before.
                            if (i == 0 && changeClassList[i].NewIndex > 0)
                            {
                                changeClassList[i].changeIndex(-1);
                                changed = true;
                            }
                            else if (changeClassList[i - 1].NewIndex < changeClassList[i].NewIndex - 1)
                            {
                                changeClassList[i].changeIndex(-1);
                                changed = true;
                            }
                        }
                    }
                    else
                    {
                        if (changeClassList[i].NewIndex != favList.Items.Count - 1)
                        {
                            if (i == 0 && changeClassList[i].NewIndex < favList.Items.Count - 1)
                            {
                                changeClassList[i].changeIndex(1);
                                changed = true;
                            }
                            else if (changeClassList[i - 1].NewIndex > changeClassList[i].NewIndex + 1)
                            {
                                changeClassList[i].changeIndex(1);
                                changed = true;
                            }
                        }
                    }

                    if (changed)
                    {
                        // Words and definitions are moved together so each word keeps its
                        // definition at the same index, then the word at its new place is added to
                        // the selection.
                        App.Dictionary.favListStore.WordList.Move(changeClassList[i].OriIndex, changeClassList[i].NewIndex);
                        App.Dictionary.favListStore.DefList.Move(changeClassList[i].OriIndex, changeClassList[i].NewIndex);
                        favList.SelectedItems.Add(App.Dictionary.favListStore.WordList[changeClassList[i].NewIndex]);
                    }
                }

                // Saved and the tile rebuilt once after all moves, not per word.
                App.Dictionary.favListStore.Save_List();

                updateLiveTile();
            }
        }

        private void Clipboard_ContentChanged(object sender, object e)
        {
            // Any clipboard change shows the paste controls; clipboardButton_Tapped hides them
            // again if the clipboard holds no text.
            clipboardButton.Visibility = Visibility.Visible;
            PasteButton.IsEnabled = true;
        }

        private void helpBttn_Tapped(object sender, TappedRoutedEventArgs e)
        {
            this.Frame.Navigate(typeof(GettingStartedPage));

            // The help button is taken off the grid after the first use, so this page shows it no
            // more.
            if (mainGrid.Children.Contains(helpBttn))
            {
                mainGrid.Children.Remove(helpBttn);
            }

        }

        private void Set_Picture()
        {

            // The picture button and grid start hidden and are shown by image_ImageOpened once an
            // image has loaded, so a result whose images all fail shows no picture button.
            picBttn.Visibility = Visibility.Collapsed;
            picGrid.Visibility = Visibility.Collapsed;
            if (App.Dictionary.PictureResult.Count > 0)
            {
                picSP.Visibility = Visibility.Visible;
                picListBox.ItemsSource = App.Dictionary.PictureResult;
            }
            else
            {
                picSP.Visibility = Visibility.Collapsed;
                picListBox.ItemsSource = null;
            }

        }

        private void picBttn_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // Scrolls to a vertical offset equal to the definition and etymology row heights
            // together, the point just past those two rows; horizontal offset and zoom are kept.
            definitionScrollViewer.ChangeView(definitionScrollViewer.HorizontalOffset, DefRow.ActualHeight + EtyRow.ActualHeight, definitionScrollViewer.ZoomFactor);
        }

        private void image_ImageOpened(object sender, RoutedEventArgs e)
        {
            if (picBttn.Visibility == Visibility.Collapsed)
            {
                picBttn.Visibility = Visibility.Visible;
                picGrid.Visibility = Visibility.Visible;
            }

            Image tmpImage = (Image)sender;
            tmpImage.Visibility = Visibility.Visible;
            // Each image's Tag is its int index in PictureResult; the bounds check keeps an index
            // past the current results from throwing.
            int int_index = (int)tmpImage.Tag;

            if (int_index < App.Dictionary.PictureResult.Count)
                App.Dictionary.PictureResult[int_index].CaptionVisibility = Visibility.Visible;
        }

        private void picUpBttn_Tap(object sender, TappedRoutedEventArgs e)
        {
            definitionScrollViewer.ChangeView(definitionScrollViewer.HorizontalOffset, 0, definitionScrollViewer.ZoomFactor);
        }

        private void TextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
        }

        private void updateDefinition(string word)
        {
            // Same bare model as a list tap, so every caller of this method goes through the full
            // lookup and then a tile refresh.
            SenseCondenseModel senseCondense = new SenseCondenseModel();
            senseCondense.SearchWord = word;
            senseCondense.RootWord = word;
            senseCondense.Word = word;
            senseCondense.SenseCondenseInternalList = new List<SenseCondenseInternalModel>();
            senseCondense.Pronun = "";
            senseCondense.PronunUS = "";
            senseCondense.PronunUK = "";

            getSenseResultFromSearch(senseCondense);
            updateLiveTile();
        }

        private void todayWordSP_Tap(object sender, TappedRoutedEventArgs e)
        {
            updateDefinition(App.Today.TodayWord);
        }

        private void favoriteButton_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // A word must be on display with a current sense; the definition is then read from
            // renderResult[0], so at least one rendered result must exist.
            if (WordTitle_Main.Text == "" || currentSense == null)
            {
                return;
            }

            String theDef = App.Dictionary.renderResult[0].Definition;
            int num_OverLoading = 0;

            // StarButton.Tag holds a bool for whether the shown word is a favorite;
            // UpdateStarButton changes it together with the icon.
            if ((bool)StarButton.Tag)
            {
                App.Dictionary.favListStore.Remove_List(WordTitle_Main.Text, num_OverLoading);
                UpdateStarButton(false);
            }
            else
            {
                // Adding uses the search word held in WordTitle's Tag and the first rendered
                // definition, while removal goes by the displayed title text.
                App.Dictionary.favListStore.Add_List(((SearchList)WordTitle.Tag).searchWord, theDef, false);
                UpdateStarButton(true);
            }

            App.Dictionary.favListStore.Save_List();
            
            updateLiveTile();
            Update_RecentFavoriteButton_State(RecentFavorite.Favorite);
        }

        private void historyForwardButton_Click(object sender, TappedRoutedEventArgs e)
        {
            ShowHideProgressBar();

            searchList.SelectedIndex = -1;
            recentList.SelectedIndex = -1;

            // Mirrors the back button: step forward if possible, and at the last entry clear the
            // box and disable Forward; Back is enabled whenever the position is past 0.
            if (historyListPosition < historyList.Count() - 1)
            {
                historyListPosition++;
            }

            if (historyListPosition == historyList.Count() - 1)
            {
                searchTextBox.Text = "";
                ForwardButton.Opacity = 0.4;
                ForwardButton.IsEnabled = false;
            }

            if (historyListPosition > 0)
            {
                BackButton.Opacity = 1;
                BackButton.IsEnabled = true;
            }

            this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    searchTextBox.Text = historyList[historyListPosition].SearchWord;
                    Update_Page(historyList[historyListPosition], false);
                });
        }

        async private void clipboardButton_Tapped(object sender, TappedRoutedEventArgs e)
        {
            DataPackageView dataPackageView = Clipboard.GetContent();

            // Non-text content hides the paste controls instead of pasting, until the clipboard
            // changes again.
            if (dataPackageView.Contains(StandardDataFormats.Text))
            {
                string text = await dataPackageView.GetTextAsync();
                searchTextBox.Text = text;
                searchTextBox.Focus(FocusState.Programmatic);
            }
            else
            {
                clipboardButton.Visibility = Visibility.Collapsed;
                PasteButton.IsEnabled = false;
            }
        }

        private void symbolColTapped(object sender, TappedRoutedEventArgs e)
        {
            Windows.Foundation.Rect windowBounds = Windows.UI.Xaml.Window.Current.Bounds;
            var scrnHeight = windowBounds.Height;
            var scrnWidth = windowBounds.Width;

            // The tapped symbol's Tag is an int passed to the RelationSymbol page, which is sized
            // to the whole window and raises closePageEvent to close the popup.
            RelationSymbol relationSymbolPage = new RelationSymbol((int)((TextBlock)sender).Tag);
            relationSymbolPage.closePageEvent += relationSymbolPage_closePageEvent;

            relationSymbolPage.Width = scrnWidth;
            relationSymbolPage.Height = scrnHeight;

            // A new transition collection on each open gives the popup its theme animation every
            // time it appears.
            relationPopup.ChildTransitions = new TransitionCollection();
            relationPopup.ChildTransitions.Add(new PopupThemeTransition());

            relationPopup.Child = relationSymbolPage;

            relationPopup.Width = scrnWidth;
            relationPopup.Height = scrnHeight;
            relationPopup.IsOpen = true;
        }

        void relationSymbolPage_closePageEvent()
        {
            relationPopup.IsOpen = false;
        }

        private void CloseAnimatedPopupClicked(object sender, RoutedEventArgs e)
        {

        }

        async private void removeAdsBttn_Click(object sender, RoutedEventArgs e)
        {
            ShowHideProgressBar(Visibility.Visible);

            string formatId = "11406947";
            // Checks the user's collection for the first format id; only if it is missing is a
            // purchase asked for, and ownership is then checked under a second id.
            var result = await CurrentApp.GetUserCollectionAsync(formatId);
            bool containsProduct = result.Products.ContainsKey(formatId);
            if (!containsProduct)
            {
                await CurrentApp.RequestProductPurchaseAsync("AED_RM3");
                formatId = "11406949";
                var result2 = await CurrentApp.GetUserCollectionAsync(formatId);
                containsProduct = result2.Products.ContainsKey(formatId);
                
            }

            ShowHideProgressBar(Visibility.Collapsed);

            // Once either id is owned, both ad controls are removed if present, the ads column
            // collapses, the choice is stored in local settings and purchased turns isAdsEnabled
            // false for the rest of the page's life.
            if (containsProduct)
            {
                if (verticalAds != null)
                    disableVerticalAds();
                if (horizontalAds != null)
                    disableHorizontalAds();
                adsCol.Width = columnZeroWidth;

                ApplicationDataContainer localSettings = ApplicationData.Current.LocalSettings;
                localSettings.Values["firstTimeRemoveAds"] = true;

                purchased = true;
                verticalAdsEnableTime = -1;
                horizontalAdsEnableTime = -1;
            }
        }

        private void randomButton_Tapped(object sender, TappedRoutedEventArgs e)
        {
            ShowHideProgressBar();
            searchList.SelectedIndex = -1;
            recentList.SelectedIndex = -1;

            // The random word is taken before the queued update, so the dispatcher action only
            // writes it to the box and shows it.
            string word = MainDictionary.AEDWnAdapter.RandomWord();

            this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                () =>
                {
                    searchTextBox.Text = word;
                    SenseCondenseModel senseCondenseModel = new SenseCondenseModel();
                    senseCondenseModel.RootWord = word;
                    senseCondenseModel.SearchWord = word;
                    senseCondenseModel.Word = word;

                    // A random word is a new lookup, so it goes into history before the page is
                    // updated, unlike back/forward, which only move within it.
                    Add_History(senseCondenseModel);
                    Update_Page(senseCondenseModel, true);
                });
        }
    }
}
