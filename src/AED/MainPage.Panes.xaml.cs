/*
 * Handles the dictionary page's pane, window and pointer events: display orientation changes, the
 * settings charm's About command, the About popup and window deactivation, search pane queries,
 * and selecting words in definition text to look them up. Most lookups go through
 * Update_SearchText_SearchList. A pending search pane query is carried in
 * App.isSearchPaneActivated and App.searchPaneString until one of the handlers here clears the
 * flag and runs it. Adding to the recent list runs on the dispatcher: it adds the word, saves the
 * list, then refreshes the live tile and button state. The file also builds a dialog explaining
 * how to install a speech language pack, and has a callback that rebinds the search list to
 * App.Dictionary.SenseResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Search;
using Windows.Devices.Input;
using Windows.Foundation;
using Windows.Graphics.Display;
using Windows.Media;
using Windows.Media.SpeechSynthesis;
using Windows.Storage;
using Windows.System;
using Windows.UI;
using Windows.UI.ApplicationSettings;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Text;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.ViewManagement;
namespace AED
{
    public sealed partial class MainPage : Page
    {
        #region page init
        /// <summary>
        /// Raised when the display orientation changes; all layout work is left to
        /// Update_Orientation.
        /// </summary>
        private void CurrentOnOrientationChanged(DisplayInformation d, object e)
        {
            Update_Orientation();
        }

        /// <summary>
        /// Adds a single About entry to the settings pane's application commands, with
        /// onSettingsCommand as the handler run when the user picks it.
        /// </summary>
        private void onSettingsRequest(SettingsPane settingsPane, SettingsPaneCommandsRequestedEventArgs eventArgs)
        {
            UICommandInvokedHandler handler = onSettingsCommand;

            SettingsCommand aboutCommand = new SettingsCommand("AboutId", "About", handler);
            eventArgs.Request.ApplicationCommands.Add(aboutCommand);
        }

        /// <summary>
        /// When the About popup closes, the vertical ad banner grid is made visible again.
        /// </summary>
        private void aboutPopup_Closed(object d, object e) {
            this.AEDAdVerticalBannerGrid.Visibility = Visibility.Visible;
            
        }

        private void windowActivated(object sender, WindowActivatedEventArgs e) {

            // On window deactivation the About popup is closed, so it is not left open when the
            // user switches away.
            if (e.WindowActivationState == CoreWindowActivationState.Deactivated) {
                aboutPopup.IsOpen = false;
            }
        }
        #endregion

        #region page code for AED
        /// <summary>
        /// Pairs an item's original position with a working position. Calls to changeIndex shift
        /// only NewIndex, so an item at 5 given changeIndex(-2) has NewIndex 3 while OriIndex stays
        /// 5. SortUp orders by OriIndex ascending and SortDown descending, so sorting ignores
        /// NewIndex.
        /// </summary>
        private class favClass
        {
            public int OriIndex;
            public int NewIndex;

            public favClass(int oriIndex)
            {
                this.OriIndex = oriIndex;
                this.NewIndex = oriIndex;
            }

            public void changeIndex(int offset)
            {
                this.NewIndex = this.NewIndex + offset;
            }

            public static int SortUp(favClass fav1, favClass fav2)
            {
                if (fav1.OriIndex > fav2.OriIndex) return 1;
                else if (fav1.OriIndex < fav2.OriIndex) return -1;
                else return 0;
            }

            public static int SortDown(favClass fav1, favClass fav2)
            {
                if (fav1.OriIndex > fav2.OriIndex) return -1;
                else if (fav1.OriIndex < fav2.OriIndex) return 1;
                else return 0;
            }
        }

        private class recentClass
        {
            public int frontHalfIndex, backHalfIndex, frontHalfValBefore, backHalfValBefore;

            /// <summary>
            /// Both halves start from the same index and the same prior value; they can be changed
            /// separately afterwards because the fields are public.
            /// </summary>
            public recentClass(int index, int valBefore)
            {
                this.frontHalfIndex = this.backHalfIndex = index;
                this.frontHalfValBefore = this.backHalfValBefore = valBefore;
            }

            // both order the list top first: deleted in that order, an item has moved up by the selected items above it
            public static int SortUp(recentClass rec1, recentClass rec2)
            {
                return rec1.frontHalfIndex.CompareTo(rec2.frontHalfIndex);
            }

            public static int SortDown(recentClass rec1, recentClass rec2)
            {
                return rec1.backHalfIndex.CompareTo(rec2.backHalfIndex);
            }
        }

        /// <summary>
        /// Runs the recent-list update on the UI thread. Add_List is called with true, and
        /// Save_List runs after it so the saved list includes the new word. The live tile and the
        /// Recent button are refreshed only after that.
        /// </summary>
        private async void addRecentList(string currentWord, string definition)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                App.Dictionary.recentListStore.Add_List(currentWord, definition, true);
                App.Dictionary.recentListStore.Save_List();
                updateLiveTile();
                Update_RecentFavoriteButton_State(RecentFavorite.Recent);
            });
        }

        private async void onSearchPaneActivated()
        {
            // The flag is cleared before the await, so a second call made while the search is
            // still running does not repeat the same search pane query.
            if (App.isSearchPaneActivated == true)
            {
                App.isSearchPaneActivated = false;
                await Update_SearchText_SearchList(App.searchPaneString);
            }
        }

        /// <summary>
        /// When a drag on the search list ends, this runs any pending search pane query, or else
        /// puts focus back in the search box. It then redraws the page for currentSense if a word
        /// is shown, and refreshes the Recent and Favorite buttons.
        /// </summary>
        private async void swipeListView_SearchList_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (App.isSearchPaneActivated == true)
            {
                App.isSearchPaneActivated = false;
                await Update_SearchText_SearchList(App.searchPaneString);
            }
            else
            {
                searchTextBox.Focus(FocusState.Programmatic);
            }

            // An empty main title means no word is displayed, so there is nothing to redraw.
            if (WordTitle_Main.Text != "")
            {
                Update_Page(currentSense, true);
            }
            Update_RecentFavoriteButton_State(RecentFavorite.Recent);
            Update_RecentFavoriteButton_State(RecentFavorite.Favorite);
        }

        private async void onQuerySubmitted(SearchPane sender, SearchPaneQuerySubmittedEventArgs args)
        {
            await Update_SearchText_SearchList(args.QueryText);
        }

        /// <summary>
        /// Looks up selected text only for a mouse press that lands within 2 pixels of pPoint on
        /// both axes. With pPoint (100,50), a press at (101,51) continues and one at (103,50)
        /// returns. Touch and pen presses always return here and are handled by the Tap handler.
        /// </summary>
        private async void main_SelectableTextBlock_Left_MouseDown(object sender, PointerRoutedEventArgs e)
        {
            if (e.Pointer.PointerDeviceType == PointerDeviceType.Mouse)
            {
                //only check mouse double click
                Point currentPoint = e.GetCurrentPoint(this).Position;
                if (Math.Abs(currentPoint.X - pPoint.X) < 2 &&
                    Math.Abs(currentPoint.Y - pPoint.Y) < 2)
                {
                    //nothing
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            TextBlock textBlock = (sender as TextBlock);
            // Nothing is searched when the selection is empty.
            if (textBlock.SelectedText.Length > 0)
            {
                String selectedText = textBlock.SelectedText;
                await Update_SearchText_SearchList(selectedText);
            }
        }

        private async void main_SelectableTextBlock_Left_Tap(object sender, TappedRoutedEventArgs e)
        {
            // Mouse taps are ignored here because mouse lookups are handled by the pointer-pressed
            // handler.
            if (e.PointerDeviceType == PointerDeviceType.Mouse)
            {
                //nothing
            }
            else
            {
                //if mouse double click will cause the selection range to be shorter
                TextBlock textBlock = sender as TextBlock;
                // A null result means no selection range was found, and the tap does nothing.
                int[] selStartEnd = SelectableTextBlock_GetSelStartEnd(textBlock);
                if (selStartEnd != null)
                {
                    // Both ends are placed relative to the current SelectionStart, so the
                    // resulting absolute offset is the returned value plus 2. For example, a
                    // returned start of 10 selects from offset 12 whatever the current Offset is.
                    TextPointer newSelStart = textBlock.SelectionStart.GetPositionAtOffset(selStartEnd[0] - (textBlock.SelectionStart.Offset - 2), LogicalDirection.Forward);
                    TextPointer newSelEnd = textBlock.SelectionStart.GetPositionAtOffset(selStartEnd[1] - (textBlock.SelectionStart.Offset - 2), LogicalDirection.Forward);
                    textBlock.Select(newSelStart, newSelEnd);

                    if (textBlock.SelectedText.Length > 0)
                    {
                        String selectedText = textBlock.SelectedText;
                        await Update_SearchText_SearchList(selectedText);
                    }
                }
            }
        }
        #endregion

        #region page async for AED
        /// <summary>
        /// Builds a dialog that names the missing language pack and gives install steps. The
        /// Windows major version decides which menu path the text shows.
        /// </summary>
        private async Task<MessageDialog> generateMessageDialog(string language_key, string language_name)
        {
            String installString;
            String downloadString;
            UICommandInvokedHandler firstCommand;

            String version = await CSharpAnalytics.SystemInfo.WindowsStoreSystemInfo.GetWindowsVersionAsync();
            // Only the part before the first dot is parsed. "6.3.9600" gives 6, which uses the
            // older text and adds a button that opens the settings pane. "10.0.x" gives 10, which
            // uses the newer text and has no such button.
            if (Convert.ToDouble(version.Split('.')[0]) < 10)
            {
                //old message
                installString = "Settings > Change PC Settings > Time and language > Region and language";
                downloadString = "Options > Download";
                firstCommand = delegate (IUICommand UICommandInvokedHandler)
                {
                    SettingsPane.Show();
                };
            }
            else
            {
                //new message
                installString = "Start > Settings > Time & language > Region & language";
                downloadString = "Options > Download (Speech)";
                firstCommand = null;
            }

            MessageDialog msgDia = new MessageDialog("Please install " + language_key + " language pack from " + installString + ". If " + language_name + " is not available from the Languages list, install it from \"Add a language\" menu. When " + language_name + " becomes available in the Languages list, tap on " + language_name + " > " + downloadString + ".", language_key + " voice synthesizer not found");
            // The Close command is always present. Show Settings Pane is added before it only on
            // the older path.
            if (firstCommand != null) msgDia.Commands.Add(new UICommand("Show Settings Pane", firstCommand));
            msgDia.Commands.Add(new UICommand("Close"));

            return msgDia;
        }

        private async void speakMainword(String mainWordString)
        {
            await this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
            });
        }

        /// <summary>
        /// The signature fits a completion handler for a speech synthesis operation. The list is
        /// rebound at High priority on the UI thread, and the work is skipped entirely while the
        /// search pane is in use.
        /// </summary>
        private async void Update_SearchList(Windows.Foundation.IAsyncOperation<SpeechSynthesisStream> asyncStreamInfo, AsyncStatus status)
        {
            if (isUsingSearchPane == false)
            {
                await this.Dispatcher.RunAsync(CoreDispatcherPriority.High, () =>
                {
                    // A canceled operation leaves the list's source and enabled state unchanged.
                    if (status != AsyncStatus.Canceled)
                    {
                        searchList.ItemsSource = App.Dictionary.SenseResult;

                        // A single "not found" entry is a placeholder result, so the list is
                        // disabled to keep it from being selected.
                        if (App.Dictionary.SenseResult.Count == 1 && App.Dictionary.SenseResult[0].Word == "not found")
                        {
                            searchList.IsEnabled = false;
                        }
                        else
                        {
                            searchList.IsEnabled = true;
                        }
                    }
                });
            }
        }
        #endregion
    }
}
