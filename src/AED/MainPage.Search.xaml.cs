/*
 * Handles the search-and-definition half of the dictionary page. Typing in the search box starts a
 * search through App.Dictionary and cancels any search still running; results come back through a
 * completion event to Update_SearchList. Choosing a result by tap or Enter goes through
 * getSenseResultFromSearch, which records history and queues Update_Page to render the definition,
 * title, pronunciation, etymology and star button. The render list App.Dictionary.renderResult and
 * the index DefinitionPageSelectedSenseGlobal are shared by the sense-indicator handlers, and the
 * updatingPage and speechLoading flags decide when the progress bar may hide. Word selection in
 * definition text ends by writing searchTextBox.Text, which starts a new search through
 * TextChanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Windows.ApplicationModel.DataTransfer;
using Windows.Devices.Input;
using Windows.Foundation;
using Windows.Foundation.Metadata;
using Windows.Graphics.Imaging;
using Windows.Graphics.Printing;
using Windows.Media.SpeechSynthesis;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.System;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;


namespace AED
{
    public sealed partial class MainPage : Page
    {
        #region AED

        /// <summary>
        /// Shows the ad control's error message in a message dialog. Both the RunAsync and
        /// ShowAsync operations are discarded, so nothing waits for the dialog and no error from
        /// showing it reaches this handler.
        /// </summary>
        private void AEDAd_ErrorOccurred(object sender, Microsoft.Advertising.WinRT.UI.AdErrorEventArgs e)
        {
            var md = new Windows.UI.Popups.MessageDialog(e.Error.Message);
            var ignored = Dispatcher.RunAsync(CoreDispatcherPriority.Normal, 
                new DispatchedHandler(() =>
                {
                    var ignored2 = md.ShowAsync();
            }));
        }


        private async void Dictionary_dataLoadedEvent()
        {
        }


        #endregion

        #region App logic

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // When the app was activated from the search pane, the navigation parameter becomes
            // the pair {"pane", query}; otherwise it is cleared to null.
            NavigationParam = App.isSearchPaneActivated ? new[] { "pane", App.searchPaneString } : null;
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            // Closes the about popup so it does not stay open over the page being navigated to.
            aboutPopup.IsOpen = false;
            base.OnNavigatingFrom(e);
        }

        /// <summary>
        /// Moves a UI element between two grids. It removes the element from the source first and
        /// adds it to the target only if it is absent there, so calling it twice for the same move
        /// does not add the element twice.
        /// </summary>
        private void moveUI(Grid from, Grid to, UIElement ui)
        {
            from.Children.Remove(ui);
            if (!to.Children.Contains(ui))
            {
                to.Children.Add(ui);
            }
        }

        /// <summary>
        /// Shows one first-column panel and hides the rest. FirstColumnGrids, FirstColumnTabSymbol
        /// and FirstColumnTabText are parallel arrays indexed by the first_column enum's integer
        /// value. A null sender selects the search panel; otherwise the TextBlock's Tag must hold a
        /// first_column value.
        /// </summary>
        private void activate_frist_column(object sender, TappedRoutedEventArgs e)
        {
            first_column col;
            if (sender == null)
            {
                col = first_column.search;
            }
            else
            {
                col = (first_column)((((TextBlock)sender).Tag));
            }
            int colInt = (int)col;
            // Example: if col casts to 2, index 2 becomes visible with its tab symbol at full
            // opacity, and every other index is collapsed with its symbol dimmed to 0.4.
            for (int i = 0; i < FirstColumnGrids.Count(); i++)
            {
                if (i == colInt)
                {
                    FirstColumnGrids[i].Visibility = Visibility.Visible;
                    FirstColumnTabSymbol[i].Opacity = 1;
                    FirstColumnTabText[i].Visibility = Visibility.Visible;
                }
                else
                {
                    FirstColumnGrids[i].Visibility = Visibility.Collapsed;
                    FirstColumnTabSymbol[i].Opacity = 0.4;
                    FirstColumnTabText[i].Visibility = Visibility.Collapsed;
                }
            }
            current_first_col = col;
            // The today panel is refreshed each time it is activated, not only when it is first
            // shown.
            if (current_first_col == first_column.today)
            {
                Update_Today();
            }
        }

        /// <summary>
        /// Sets the title from a SearchList. The main text is the search word, and the query word
        /// is added in brackets only when it differs. For example, searchWord "run" with queryWord
        /// "ran" shows "run" plus " (ran)"; when both are "run", the sub text is empty.
        /// </summary>
        private void SetWordTitle(AED_WN_CSharp.AEDWNAdapter.SearchList word)
        {
            WordTitle.Tag = word; // update the word in case of a search from the SearchPane

            WordTitle_Main.Text = word.searchWord;
            WordTitle_Sub.Text = word.searchWord != word.queryWord ? string.Format(" ({0})", word.queryWord) : "";
        }

        //set pronunciation to UI
        private void Set_Pronunciation(SenseCondenseModel searchWord)
        {
            // Pronunciations are shown in the order general, US, UK. All three strings must be
            // non-null, because Length is read on each of them.
            string[] pronunArr = new string[3] { searchWord.Pronun, searchWord.PronunUS, searchWord.PronunUK };
            bool somethingToPronounce = false;
            PronunPara.Inlines.Clear();
            for (int i = 0; i <3 ; i++)
            {
                // Each non-empty entry becomes a Run that copies the font, size and colour of the
                // matching pronunTBs element, so pronunTBs needs at least three entries. The
                // trailing space separates adjacent runs.
                if (pronunArr[i].Length > 0)
                {
                    somethingToPronounce = true;
                    Run run = new Run();
                    run.FontFamily = pronunTBs[i].FontFamily;
                    run.FontSize = pronunTBs[i].FontSize;
                    run.Foreground = pronunTBs[i].Foreground;
                    run.Text = pronunArr[i] + " ";
                    PronunPara.Inlines.Add(run);
                }
            }
            if (somethingToPronounce)
            {
                // The pronunciation row takes Auto height only if at least one Run was added; with
                // all three strings empty it collapses to zeroGridLength.
                PronunRow.Height = GridLength.Auto;
            }
            else
            {
                PronunRow.Height = zeroGridLength;
            }
        }

        //set etymology to UI
        private void Set_Etymology()
        {
            //set the source of the etymology box. It is shown only if the etymology is not an empty string.
            if (App.Dictionary.EtyRenderResult.Count > 0)
            {
                // The list is bound only when there are render items; otherwise the source is
                // cleared so no etymology from the previous word remains.
                etyListBox.ItemsSource = App.Dictionary.EtyRenderResult;
                etySP.Visibility = Visibility.Visible;
            }
            else
            {
                etyListBox.ItemsSource = null;
                etySP.Visibility = Visibility.Collapsed;
            }
        }




        private void Update_SearchResult()
        {
            // Searches the current search box text, passing -1 as the result count.
            Update_SearchResult(searchTextBox.Text, -1);
        }



        /// <summary>
        /// Update the search result.
        /// </summary>
        private void Update_SearchResult(string text, int resultCount)
        {
            // Only one search runs at a time. A search still in progress is cancelled, and this
            // thread blocks on the completion handle until that search has signalled it finished,
            // before a new search starts.
            if (App.Dictionary.isSearchStringBusy)
            {
                App.Dictionary.SearchString_Action.Cancel();
                App.Dictionary.SearchString_CompletedSet.WaitOne();
            }
            // The trimmed text is both stored as App.PreviousSearch and used as the search term.
            var filtered = text.Trim();
            App.PreviousSearch = filtered;
            int searched = 0;
            int fail = 0;
            // SearchSense gets up to three attempts. fail counts attempts and searched becomes 1
            // on the first call that does not throw. Exceptions are swallowed, so after three
            // throwing calls the method returns with no search started and no error reported.
            while (searched == 0 && fail < 3)
            {
                try
                {
                    fail++;
                    App.Dictionary.SearchSense(filtered, resultCount);
                    searched++;
                }
                catch 
                {
                }
            }
        }

        /// <summary>
        /// Completion callback of a search started by Update_SearchResult; it passes the async
        /// status on to Update_SearchList.
        /// </summary>
        private async void Dictionary_SearchString_CompletedEvent(AsyncStatus status)
        {
            Update_SearchList(null, status);
        }




        private void searchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each edit of the box clears the search-pane flag and re-runs the search. Setting the
            // box's Text from code, as the selection and popup handlers do, also comes through
            // here.
            isUsingSearchPane = false;
            Update_SearchResult();
        }

        private void searchTextBox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            switch (e.Key)
            {
                // Enter opens the selected result. Up and Down move the result list's selection
                // within its bounds without wrapping. Each of these keys is marked handled, so the
                // text box does not also process it.
                case Windows.System.VirtualKey.Enter:
                    searchTextKeyEnter();
                    e.Handled = true;
                    break;
                case Windows.System.VirtualKey.Down:
                    // With no selection (index -1), Down selects index 0, because -1 is below
                    // Count - 1 whenever the list has items.
                    if (searchList.SelectedIndex < searchList.Items.Count() - 1)
                        searchList.SelectedIndex = searchList.SelectedIndex + 1;
                    e.Handled = true;
                    break;
                case Windows.System.VirtualKey.Up:
                    if (searchList.SelectedIndex > 0)
                        searchList.SelectedIndex = searchList.SelectedIndex - 1;
                    e.Handled = true;
                    break;
            }
        }

        private void searchTextKeyEnter()
        {
            // A first item whose Word is "not found" marks an empty result, so Enter does nothing.
            // Otherwise, if nothing is selected, the first item is selected before the definition
            // loads.
            if (searchList.Items.Count>0 && ((SenseCondenseModel)searchList.Items[0]).Word != "not found")
            {
                if (searchList.SelectedIndex < 0)
                    searchList.SelectedIndex = 0;
                defCol.Width = defColWidth_normal;
                getSenseResultFromSearch();
                DefinitionListBox.Focus(Windows.UI.Xaml.FocusState.Keyboard);
            }
        }

        /// <summary>
        /// Advances the result selection by one and wraps from the last item to the first; with 5
        /// items, index 4 goes to index 0. It does nothing when nothing is selected.
        /// </summary>
        private void increaseSelectedItem()
        {
            if (searchList.SelectedItem != null && searchList.Items != null)
            {
                int indexOfSelectedItem = searchList.Items.IndexOf(searchList.SelectedItem);
                if (indexOfSelectedItem >= searchList.Items.Count()-1)
                {
                    searchList.SelectedItem = searchList.Items[0];
                    searchList.ScrollIntoView(searchList.SelectedItem);
                }
                else
                {
                    searchList.SelectedItem = searchList.Items[indexOfSelectedItem + 1];
                    searchList.ScrollIntoView(searchList.SelectedItem);
                }
            }
        }

        private void searchList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        #endregion 

        #region Definition page

        /// <summary>
        /// Showing the bar is unconditional. Hiding happens only when neither a page update nor
        /// speech loading is pending, so the last of these operations to finish is the one that
        /// hides it.
        /// </summary>
        private void ShowHideProgressBar(Visibility visibility = Visibility.Visible)
        {
            if (visibility == Visibility.Visible)
            {
                progressBar.IsIndeterminate = true;
                progressBar.Visibility = Visibility.Visible;
            }else if (!updatingPage && !speechLoading)// another asynchronous event is still waiting to be processed
            {
                progressBar.IsIndeterminate = false;
                progressBar.Visibility = Visibility.Collapsed;
                // When the input pane has been shown, focus moves to the word title after the bar
                // hides.
                if (inputpane_showed)
                {
                    WordTitle.Focus(Windows.UI.Xaml.FocusState.Programmatic);
                }
            }
        }

        /// <summary>
        /// Resets the column to its normal width only if it is currently visible (width above
        /// zero), so a collapsed column stays collapsed.
        /// </summary>
        private void Update_Column(ref ColumnDefinition col)
        {
            if (col.Width.Value > 0)
            {
                col.Width = defColWidth_normal;
            }
        }




        /// <summary>
        /// The Tag stores the starred state as a bool next to the glyph shown in the button
        /// content.
        /// </summary>
        private void UpdateStarButton(bool available)
        {
            if (available)
            {
                StarButton.Content = "\uE195";
                StarButton.Tag = true;
            }
            else
            {
                StarButton.Content = "\uE113";
                StarButton.Tag = false;
            }
        }


        /// <summary>
        /// Renders a chosen sense into the definition area. RenderDefinitionList must run first
        /// because it fills renderResult and renderWord, which the later steps read. renderResult
        /// must hold at least one item, because index 0 is selected at the end.
        /// </summary>
        private void Update_Page(SenseCondenseModel selectedSense, bool addToRecentStore)
        {
            currentSense = selectedSense;
            // Collapsed definition or related-word columns are reopened at their normal widths
            // before the content is bound.
            if (defCol.Width.Value == 0)
            {
                defCol.Width = defColWidth_normal;
            }
            if (relatedCol.Width.Value == 0)
            {
                relatedCol.Width = relatedWordColWidth_normal;
            }
            App.Dictionary.RenderDefinitionList(selectedSense, addToRecentStore); //explicity process and generate the UI output
            // The title takes presentWord from Word, searchWord from RootWord and queryWord from
            // SearchWord, so the bracketed sub title shows the typed form whenever it differs from
            // the root.
            currentWordTitle.presentWord = selectedSense.Word;
            currentWordTitle.searchWord = selectedSense.RootWord;
            currentWordTitle.queryWord = selectedSense.SearchWord;
            SetWordTitle(currentWordTitle);                     //The top title button list that links to other dictionary
            DefinitionListBox.ItemsSource = App.Dictionary.renderResult;

            Set_Pronunciation(App.Dictionary.renderWord); //set pronunciation to UI
            Set_Etymology(); //set etymolgy to the UI
            Set_Picture(); // set picture to UI

            // The new render list starts with its first sense selected.
            // Update_Selected_Sense_Indicator is called with initialize true, because the previous
            // index refers to the old list.
            App.Dictionary.DefinitionPageSelectedSenseGlobal = 0;

            // Clears the selection of four related-word list entries; selectedRelatedWordData must
            // have at least four elements.
            for (int i = 0; i < 4; i++)
            {
                selectedRelatedWordData[i].listBoxSelectedIndex = -1;
            }
            Update_Pivot_Pages(App.Dictionary.renderResult[0]);
            Update_Selected_Sense_Indicator(0, true);

            //Update UI favorite button
            if (App.Dictionary.favListStore.WordList.Contains(WordTitle_Main.Text))
            {
                UpdateStarButton(true);
            }
            else
            {
                UpdateStarButton(false);
            }
            // updatingPage is cleared before the bar is hidden. If it were still set,
            // ShowHideProgressBar would leave the bar visible.
            updatingPage = false;






            ShowHideProgressBar(Visibility.Collapsed);
            updateLiveTile();
            // Both scroll viewers jump back to the top-left at zoom 1 without animation, so the
            // new word is not shown at the old word's scroll offset.
            definitionScrollViewer.ChangeView(0, 0, 1, true);
            hypernymScrollViewer.ChangeView(0, 0, 1, true);
            if (windowsSnapped)
            {
                // In snapped view a temporary TextBlock carrying the definition tab's Tag is
                // passed to activate_frist_column, so the definition panel is shown the same way a
                // tap on that tab would show it.
                TextBlock text = new TextBlock();
                text.Tag = first_column.definition;
                activate_frist_column(text, null);
            }
        }

        #endregion

        #region XAML Events //A list of events in XAML, resulting in getSenseResultFromSearch

        private void searchList_Tapped(object sender, TappedRoutedEventArgs e)
        {
            // Focus moves to the definition text before the selected result is loaded.
            DefinitionText.Focus(Windows.UI.Xaml.FocusState.Keyboard);
            if (searchList.Items.Count>0)
            {
                getSenseResultFromSearch();
            }
        }

        private void searchTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            isSearchTextBoxInFocus = true;
        }

        private void searchList_KeyUp(object sender, Windows.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (e.Key == Windows.System.VirtualKey.Enter)
            {
                // Enter on the result list behaves like a tap: it moves focus and loads the
                // selected result.
                DefinitionText.Focus(Windows.UI.Xaml.FocusState.Keyboard);
                if (searchList.Items.Count > 0)
                {
                    getSenseResultFromSearch();
                }
            }
        }

        private void SelectableGrid_MouseLeftButtonUp(object sender, PointerRoutedEventArgs e)
        {
            // Each sense row's DataContext is a Render whose Index is its position in
            // renderResult. Releasing the pointer makes that sense current for the pivot pages and
            // moves the selected indicator to it.
            Render item = (Render)(((Grid)sender).DataContext);
            Update_Pivot_Pages(item);
            Update_Selected_Sense_Indicator(item.Index, false);
        }

        private void SelectableGrid_MouseLeftButtonDown(object sender, PointerRoutedEventArgs e)
        {
            // Pressing the pointer turns on the row's press highlight; any pointer movement
            // afterwards turns it off again.
            Update_Mouse_Down_Sense_Indicator(((Render)(((Grid)sender).DataContext)).Index, true);
        }

        private void SelectableGrid_MouseMove(object sender, PointerRoutedEventArgs e)
        {
            Update_Mouse_Down_Sense_Indicator(((Render)(((Grid)sender).DataContext)).Index, false);
        }

        private void selectableGrid_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            int index = ((Render)(((Grid)sender).DataContext)).Index;
            // Hover highlighting is stored on the render item itself, so the bound row template
            // shows or hides it.
            App.Dictionary.renderResult[index].PointerHoverVisibility = Visibility.Visible;
        }

        private void selectableGrid_PointerExited(object sender, PointerRoutedEventArgs e)
        {
            int index = ((Render)(((Grid)sender).DataContext)).Index;
            App.Dictionary.renderResult[index].PointerHoverVisibility = Visibility.Collapsed;
        }


        /// <summary>
        /// Moves the selection mark to a sense. Unless initializing, the previously selected row
        /// (if the index is not -1) loses both its accent and its press highlight. Only the accent
        /// is then turned on for the new row, and its index is stored as the global selection.
        /// </summary>
        private void Update_Selected_Sense_Indicator(int selectedSense, bool initialize)
        {
            if (!initialize)
            {
                if (App.Dictionary.DefinitionPageSelectedSenseGlobal != -1)
                {
                    //restore the current render which is invisible to default
                    App.Dictionary.renderResult[App.Dictionary.DefinitionPageSelectedSenseGlobal].SelectedSenseAccentVisibility = Visibility.Collapsed;
                    App.Dictionary.renderResult[App.Dictionary.DefinitionPageSelectedSenseGlobal].SelectedSenseForegroundVisibility = Visibility.Collapsed;
                }
            }
            //turn on the new one
            App.Dictionary.renderResult[selectedSense].SelectedSenseAccentVisibility = Visibility.Visible;
            App.Dictionary.DefinitionPageSelectedSenseGlobal = selectedSense;

        }

        private void Update_Mouse_Down_Sense_Indicator(int selectedSense, bool turnOn)
        {
            // Sets or clears only the press highlight of one row; the accent mark is left
            // unchanged.
            App.Dictionary.renderResult[selectedSense].SelectedSenseForegroundVisibility = turnOn ? Visibility.Visible : Visibility.Collapsed;
        }

        private void Update_Pivot_Pages(Render selected)
        {
            // Same as the two-argument overload, with the selected render recorded.
            Update_Pivot_Pages(selected, true);
        }

        private void Update_Pivot_Pages(Render selected, bool updateRenderRecord)
        {
            // Every related-word list is emptied and its selection reset. selectedRelatedWordData
            // and App.Dictionary.RelatedWordList are indexed together, so RelatedWordList needs at
            // least as many entries.
            for (int i = 0; i < selectedRelatedWordData.Length; i++)
            {
                selectedRelatedWordData[i].listBoxSelectedIndex = -1;
                App.Dictionary.RelatedWordList[i].Clear();
            }
            if (updateRenderRecord)
            {
                // current_selected_render is replaced only when updateRenderRecord is true.
                current_selected_render = selected;
            }
        }


        #endregion

        #region Selectable SelectableTextBlock

        /// <summary>
        /// The handlers are added with handledEventsToo set to true, so they still run when the
        /// TextBlock has already marked these pointer and tap events as handled.
        /// </summary>
        private void SelectableTextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            ((TextBlock)sender).AddHandler(TextBlock.PointerPressedEvent, new PointerEventHandler(SelectableTextBlock_PointerPressed), true);
            ((TextBlock)sender).AddHandler(TextBlock.PointerReleasedEvent, new PointerEventHandler(SelectableTextBlock_PointerReleased), true);
            ((TextBlock)sender).AddHandler(TextBlock.TappedEvent, new TappedEventHandler(SelectableTextBlock_Tapped), true);
        }

        // notice that the pointer has an Position property tells the screen location
        private Windows.Foundation.Point pPoint;

        /// <summary>
        /// On a mouse press with nothing selected, selects the whole word under the pointer. pPoint
        /// keeps the press position in page coordinates.
        /// </summary>
        private void SelectableTextBlock_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            if (e.Pointer.PointerDeviceType == PointerDeviceType.Mouse)
            {
                pPoint = new Windows.Foundation.Point(e.GetCurrentPoint(this).Position.X, e.GetCurrentPoint(this).Position.Y);
                TextBlock textBlock = (TextBlock)sender;
                if (textBlock.SelectedText.Length == 0)
                {
                    int[] selection = SelectableTextBlock_GetSelStartEnd(textBlock);
                    if (selection != null)
                    {
                        // The code treats SelectionStart.Offset minus 2 as the clicked character's
                        // index, so subtracting it turns the word's absolute start and end indexes
                        // into offsets relative to SelectionStart.
                        TextPointer start = textBlock.SelectionStart.GetPositionAtOffset(selection[0] - (textBlock.SelectionStart.Offset - 2), LogicalDirection.Forward);
                        TextPointer end = textBlock.SelectionStart.GetPositionAtOffset(selection[1] - (textBlock.SelectionStart.Offset - 2), LogicalDirection.Forward);
                        textBlock.Select(start, end);
                    }
                }
            }
        }

        /// <summary>
        /// When a mouse release leaves text selected on a non-IoT device, the selection is copied
        /// to the search box, which starts a search through TextChanged.
        /// </summary>
        private async void SelectableTextBlock_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            if (App.DeviceFamily != Constants.Device.IoT)
            {
                if (e.Pointer.PointerDeviceType == PointerDeviceType.Mouse)
                {
                    if (((TextBlock)sender).SelectedText.Length > 0)
                    {
                        await Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                            {
                                searchTextBox.Text = ((TextBlock)sender).SelectedText;
                            });
                    }
                }
            }
        }

        /// <summary>
        /// Number of commands the last WordPopup.ShowAt offered; 0 means no menu was shown. It is a
        /// field, separate from the resultCount parameter of Update_SearchResult.
        /// </summary>
        int resultCount; // the commands DefinitionPopup offered
        WordPopup DefinitionPopup;

        /// <summary>The menu over a definition tapped by touch: "Search" puts the text selected there in the search box.</summary>
        class WordPopup
        {
            /// <summary>
            /// Set by ShowAt to whether a menu was shown; the page also sets it directly.
            /// </summary>
            public bool IsOpen;
            MainPage page;
            public WordPopup(MainPage page) { this.page = page; }

            public IAsyncOperation<Windows.UI.Popups.IUICommand> ShowAt(TextBlock textBlock, Point point)
            {
                // The only command offered is a search for the trimmed selection. If nothing is
                // selected, no menu appears and an already completed operation with a null result
                // is returned instead.
                string text = textBlock.SelectedText.Trim();
                Windows.UI.Popups.PopupMenu menu = new Windows.UI.Popups.PopupMenu();
                if (text.Length > 0)
                    menu.Commands.Add(new Windows.UI.Popups.UICommand("Search \"" + text + "\"", command => page.searchTextBox.Text = text));
                page.resultCount = menu.Commands.Count;
                IsOpen = page.resultCount > 0;
                // The tap point, relative to the text block, is converted to window coordinates
                // with TransformToVisual(null) before the menu is placed.
                return IsOpen ? menu.ShowAsync(textBlock.TransformToVisual(null).TransformPoint(point)) : Task.FromResult<Windows.UI.Popups.IUICommand>(null).AsAsyncOperation();
            }

            public void Close() { IsOpen = false; }
        }

        /// <summary>
        /// Touch and pen taps on non-IoT devices open the word popup and wait until it is
        /// dismissed. Mouse input is handled by the press and release handlers instead.
        /// </summary>
        private async void SelectableTextBlock_Tapped(object sender, TappedRoutedEventArgs e)
        {
            if (App.DeviceFamily != Constants.Device.IoT)
            {
                if (e.PointerDeviceType != PointerDeviceType.Mouse)
                {
                    DefinitionPopup.IsOpen = false;
                    await DefinitionPopup.ShowAt((TextBlock)sender, e.GetPosition((TextBlock)sender)).AsTask<Windows.UI.Popups.IUICommand>();
                    // When the popup offered no commands, the handler sets IsOpen and then calls
                    // Close, which leaves IsOpen false.
                    if (resultCount == 0)
                    {
                        DefinitionPopup.IsOpen = true;
                        DefinitionPopup.Close();
                    }
                }
            }
        }

        private void SelectableTextBlock_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removes the three handlers added at load time. Any exception from removing them is
            // swallowed, so unloading never throws.
            try
            {
                ((TextBlock)sender).RemoveHandler(TextBlock.PointerPressedEvent, new PointerEventHandler(SelectableTextBlock_PointerPressed));
                ((TextBlock)sender).RemoveHandler(TextBlock.PointerReleasedEvent, new PointerEventHandler(SelectableTextBlock_PointerReleased));
                ((TextBlock)sender).RemoveHandler(TextBlock.TappedEvent, new TappedEventHandler(SelectableTextBlock_Tapped));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns false only for '(', ')' and ';'. Every other character, including spaces and
        /// quotation marks, counts as part of a selectable phrase.
        /// </summary>
        private bool IsTextNotContainBSC(char chr)
        {
            // BSC is brackets, quotation marks, semicolon
            return chr != '(' && chr != ')' &&
                                chr != ';';
        }

        /// <summary>
        /// Finds the range to select around the clicked character and returns {startIndex,
        /// endIndexExclusive}, or null when the click is outside the text or no character follows
        /// the boundary. Text blocks named WordsTextBlock select whole phrases between '(', ')' and
        /// ';'; all others select runs of letters and digits.
        /// </summary>
        private int[] SelectableTextBlock_GetSelStartEnd(TextBlock tb)
        {
            //https://msdn.microsoft.com/en-us/library/system.windows.controls.textblock.textrange.aspx
            int charWhereClicked = tb.SelectionStart.Offset - 2;
            if (charWhereClicked >= 0 && charWhereClicked < tb.Text.Length)
            {
                bool isDefinition = tb.Name == "WordsTextBlock";
                char[] sb = tb.Text.ToCharArray();
                int m_start = tb.SelectionStart.Offset - 2;
                // Scans back to the first boundary character before the click. For "big dog"
                // clicked at index 5, the scan stops at the space at index 3.
                while (m_start >= 0 && (isDefinition ? IsTextNotContainBSC(sb[m_start]) : char.IsLetterOrDigit(sb[m_start])))
                {
                    m_start--;
                }
                int m_end = m_start + 1;
                if (m_end > tb.Text.Count() - 1)
                {
                    return null;
                }
                // In phrase mode one space right after the boundary is skipped. For "a (b c); d e"
                // clicked on 'd' at index 9, the boundary ';' is at 7 and the start moves past the
                // space at 8 to 9.
                if (isDefinition && tb.Text[m_end] == ' ')
                {
                    m_end++;
                }
                m_start++; // m_end is the index of end, m_start is the index of start
                // The forward scan begins at the boundary plus one and stops at the next boundary
                // or the end of the text. "big dog" gives {4, 7}, and the phrase example gives {9,
                // 12}, selecting "d e".
                while (m_start < sb.Length && (isDefinition ? IsTextNotContainBSC(sb[m_start]) : char.IsLetterOrDigit(sb[m_start])))
                {
                    m_start++;
                }

                // The first element is the start and the second the end, despite the variable
                // names.
                return new [] { m_end, m_start };
            }

            return null;
        }

        #endregion

        #region WordsTextBlock

        private void DefinitionListBox_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void StackPanel_LayoutUpdated_1(object sender, object e)
        {
        }

        private void RelatedWordListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ListBox)sender).SelectedIndex = -1; //clear all selection
        }

        #endregion

        #region title-top
        private void WordTitle_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Re-applies the title on resize whenever the main text does not equal presentWord.
            // SetWordTitle shows searchWord, so this runs on every resize while the root and
            // present forms differ.
            if (currentWordTitle.presentWord != null && WordTitle_Main.Text != currentWordTitle.presentWord)
            {
                SetWordTitle(currentWordTitle);
            }
        }

        private bool updateMaximumNumberOfWordReturn()
        {
            // The number of results the dictionary returns follows the list's height. For example,
            // 430 pixels divided by 43 gives 10 items.
            int newMaximumNumberOfWordReturn = (int)(searchListGrid.ActualHeight / 43); //43 is the height of a item in the search result
            App.Dictionary.maximumNumberOfWordReturn = newMaximumNumberOfWordReturn;
            // Returns true when the selected index is beyond the new count; the callers shown here
            // ignore the return value.
            if (searchList.SelectedIndex > newMaximumNumberOfWordReturn)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region searchbar
        private void searchList_Loaded(object sender, RoutedEventArgs e)
        {
            // Sizes the result count once the list has its first layout height.
            updateMaximumNumberOfWordReturn();
        }
        #endregion

        #region Set data members
        /// <summary>
        /// Get the search result.
        /// </summary>
        private void getSenseResultFromSearch()
        {
            // Loads the result currently selected in the list; a null selection is ignored by the
            // overload.
            getSenseResultFromSearch((SenseCondenseModel)searchList.SelectedItem);
        }

        private void getSenseResultFromSearch(SenseCondenseModel selectedSense)
        {
            //If SenseCondenseInternalModelList is empty, it's not searchable
            if (selectedSense == null || selectedSense.SenseCondenseInternalList == null) //does not select the word in list instead of suggestion list
            {
                return;
            }
            if (selectedSense.Word == "not found")
                return;
            // The progress bar is shown before the history and recent-list updates. Update_Page,
            // which hides it again, is queued on the dispatcher, so it runs after this handler
            // returns, with addToRecentStore set to true.
            ShowHideProgressBar(Windows.UI.Xaml.Visibility.Visible);
            Add_History(selectedSense);
            recentList.SelectedIndex = -1; //clear previous searchList selection
            Update_RecentFavoriteButton_State(RecentFavorite.Recent);
            var ignored = Dispatcher.RunAsync(CoreDispatcherPriority.Normal,
                    new DispatchedHandler(() => 
                    {
                        Update_Page(selectedSense, true);
                    }));
        }

        #endregion

        #region Speech

        private void initializeSpeech()
        {
            // Creates separate US and UK synthesizers and picks voices by matching substrings of
            // each installed voice's display name. The found flags stay unset when no match
            // exists, and the synthesizer then keeps its default voice.
            var allVoices = SpeechSynthesizer.AllVoices;
            synthesizer_us = new SpeechSynthesizer();
            synthesizer_uk = new SpeechSynthesizer();
            foreach (var e in allVoices)
            {
                if (e.DisplayName.Contains("Zira"))
                {
                    synthesizer_us.Voice = e;
                    us_voice_found = true;
                }
                else if (e.DisplayName.Contains("Hazel") || e.DisplayName.Contains("Susan"))
                {
                    synthesizer_uk.Voice = e;
                    uk_voice_found = true;
                }
            }
        }

        private async Task<Windows.UI.Popups.MessageDialog> createMessageDialog(string language_key, string language_name)
        {
            //gather language string
            var loader = new Windows.ApplicationModel.Resources.ResourceLoader("Resources");
            // The question is assembled from three resource strings followed by "?"; language_name
            // is itself looked up as a resource key.
            var md = new Windows.UI.Popups.MessageDialog(loader.GetString("voice_download_message_dialog_msg") + loader.GetString(language_name) + loader.GetString("language") + "?");
            md.Commands.Add(new Windows.UI.Popups.UICommand("YES", (command) =>
            {
                // Choosing YES launches the system speech settings; Cancel just closes the dialog.
                var launchTask = Windows.System.Launcher.LaunchUriAsync(new Uri("ms-settings:speech"));
            }));
            md.Commands.Add(new Windows.UI.Popups.UICommand("Cancel"));
            return md;
        }

        private void AEDMainScroll_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Resizing the main scroll area recomputes how many results fit in the list.
            updateMaximumNumberOfWordReturn();
        }

        private void DefinitionGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void AEDMainScroll_ViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
        {
        }

        private void DefinitionListBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void RecentScrollView_PointerEntered(object sender, PointerRoutedEventArgs e)
        {
        }

        #endregion

    }
}
