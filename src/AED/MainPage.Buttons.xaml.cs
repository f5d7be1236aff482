/*
 * Holds the button handlers for the main dictionary page: pasting clipboard text into the search,
 * buying the no-ads product, speaking the current word with a US or UK voice, opening a word
 * picked from a list, and clearing the Recent or Star lists. Speech plays through the app's shared
 * media element, whose state changes show and hide the progress bar. The pending synthesis is kept
 * so that a new click can cancel it. After a list deletion the code refreshes the button state,
 * the live tile, the saved list and the star button, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Core;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Resources;
using Windows.ApplicationModel.Search;
using Windows.Foundation;
using Windows.Foundation.Diagnostics;
using Windows.Media.SpeechSynthesis;
using Windows.Networking.Connectivity;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI;
using Windows.UI.Core;
using Windows.UI.Notifications;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using AED.Store;
using AED_WN_CSharp;
using NotificationsExtensions.TileContent;
using NotificationsExtensions.ToastContent;
using System.Net.Http;
using System.Xml.Serialization;
// The Blank Page item template is documented at http://go.microsoft.com/fwlink/?LinkId=402352&clcid=0x804

namespace AED
{
    public sealed partial class MainPage : Page
    {

        /// <summary>
        /// Chosen in Delete_Button_Click from the first letter of the button tag: 'r' gives Recent,
        /// and any other letter gives Favorite.
        /// </summary>
        private enum RecentFavorite
        {
            Recent,
            Favorite
        };
        /// <summary>
        /// Delete_Button_Click reuses these values as button ids. search (0) removes the selected
        /// items and definition (1) removes the whole list; the other values have no delete action.
        /// </summary>
        private enum first_column
        {
            search,
            definition,
            relation,
            today,
            fav,
            recent
        };
        public async void ClipboardButton_Click(object sender, RoutedEventArgs e)
        {

            DataPackageView dataPackageView = Clipboard.GetContent();
            // Only text content goes to the search. Any other format gets a dialog instead, and on
            // both paths the clipboard and paste buttons are then turned off.
            if (dataPackageView.Contains(StandardDataFormats.Text))
            {
                string clipboardText = await dataPackageView.GetTextAsync();
                await Update_SearchText_SearchList(clipboardText);
            }
            else
            {
                await new MessageDialog("The object in the clipboard is not a text").ShowAsync();
            }
            clipboardButton.Visibility = Visibility.Collapsed;
            PasteButton.IsEnabled = false;
        }

        /// <summary>
        /// The same product id is used for the purchase request and for the ownership check.
        /// </summary>
        const string NOADS_PID = "AED_RM3";
        /// <summary>
        /// One synthesizer per accent. The found flags are checked on each speech click, and if
        /// either is false, initializeSpeech runs again.
        /// </summary>
        SpeechSynthesizer synthesizer_us, synthesizer_uk;
        /// <summary>
        /// Holds the last synthesis operation so a later click can cancel it while it is still
        /// running.
        /// </summary>
        IAsyncOperation<SpeechSynthesisStream> synthesizer;
        bool us_voice_found, uk_voice_found;

        /// <summary>Asks the store whether the no-ads product is owned; isNoAdsLicActive keeps the answer.</summary>
        bool Get_NoAdsLicenseStatus()
        {
            // Assigning and returning in one expression keeps the cached field and the caller's
            // result the same.
            return isNoAdsLicActive = CurrentApp.GetUserCollectionAsync(NOADS_PID).Result.Products.ContainsKey(NOADS_PID);
        }

        void mediaElement_CurrentStateChanged(object sender, RoutedEventArgs e)
        {
            // The progress bar stays visible only while the media element is in the Opening state.
            speechLoading = App.mediaElement.CurrentState == MediaElementState.Opening;
            ShowHideProgressBar(speechLoading ? Visibility.Visible : Visibility.Collapsed);
        }

        async void Store_Checker()
        {
            try
            {
                // If the purchase request throws, the method returns without rechecking the
                // licence, so the ads stay as they are.
                await CurrentApp.RequestProductPurchaseAsync(NOADS_PID);
            }
            catch
            {
                return;
            }

            // Ownership is read again after the purchase because the request itself does not say
            // whether the product was bought.
            if (Get_NoAdsLicenseStatus())
            {
                disableVerticalAds(true);
                disableHorizontalAds();
                Current_SizeChanged(null, null);//force update ads visibility
            }
        }

        public async void MediaButton_Click(object sender, RoutedEventArgs e)
        {
            if (!us_voice_found || !uk_voice_found)
            {
                initializeSpeech();
            }
            // Cancels a synthesis that is still running so that only the newest click's word gets
            // spoken.
            if (synthesizer != null && synthesizer.Status == AsyncStatus.Started)
            {
                synthesizer.Cancel();
            }
            ShowHideProgressBar(Visibility.Visible);

            try
            {
                App.mediaElement.CurrentStateChanged += mediaElement_CurrentStateChanged;
                SpeechSynthesisStream speechStream = null;
                // The word to speak is the searchWord of the SearchList stored in WordTitle's Tag,
                // not the displayed title text.
                AED_WN_CSharp.AEDWNAdapter.SearchList sl = WordTitle.Tag as AED_WN_CSharp.AEDWNAdapter.SearchList;
                string speakWord = sl.searchWord;

                // A button tag that contains "us" picks the US voice; any other tag picks the UK
                // voice.
                bool us = (((sender as Button).Tag as string).Contains("us"));
                if( (us && us_voice_found) || (!us && uk_voice_found) )
                {
                    SpeechSynthesizer voice = us ? synthesizer_us : synthesizer_uk;
                    synthesizer = voice.SynthesizeTextToStreamAsync(speakWord);
                }
                else //show message box for unsupported voice
                {
                    // When the chosen accent's voice is not installed, the user is told which
                    // language to add, the progress bar is hidden and nothing is spoken.
                    await (await createMessageDialog(us ? "US" : "UK", us ? "\"English (United States)\"" : "\"English (United Kingdom)\"")).ShowAsync();
                    ShowHideProgressBar(Visibility.Collapsed);
                    return;
                }

                speechStream = await synthesizer;
                // A null stream means no audio was produced, so a toast is shown instead of
                // playing anything.
                if (speechStream != null)
                {
                    App.mediaElement.AutoPlay = true;
                    App.mediaElement.SetSource(speechStream, speechStream.ContentType);
                    App.mediaElement.Play();
                }
                else
                {
                    IToastText01 toastContent = ToastContentFactory.CreateToastText01();
                    toastContent.TextBodyWrap.Text = "Unable to perform text to speech";
                    ToastNotification toast = toastContent.CreateNotification();
                    ToastNotificationManager.CreateToastNotifier().Show(toast);
                }
            }
            catch (System.UnauthorizedAccessException unAuthEx)
            {
                MessageDialog dialog = new MessageDialog("Try to delete the following registry key from regedit:\nHKEY_CURRENT_USER\\Software\\Microsoft\\Speech\\CurrentUserLexicon\n\nFor more information, please refer to Microsoft Support.", "Oops, something went wrong with speech synthesizer");
                dialog.Commands.Add(new UICommand("Go to Microsoft Support", (IUICommand) => { Windows.System.Launcher.LaunchUriAsync(new Uri("https://support.microsoft.com/en-us/help/3000734/development-of-speech-synthesis-markup-language-ssml-is-discontinued")); }));
                dialog.Commands.Add(new UICommand("Close"));
                dialog.ShowAsync();
            }

            ShowHideProgressBar(Visibility.Collapsed);//progress bar
        }

        async void listCopySearch_ItemClick(object sender, ItemClickEventArgs e)
        {
            ListView listView = (ListView)sender;
            // Clearing the index first makes the clicked item the only selection, even when it was
            // already selected.
            listView.SelectedIndex = -1;
            listView.SelectedItem = e.ClickedItem;
            if (listView.SelectedItem != null)
            {
                ShowHideProgressBar(Visibility.Visible);
                string text = (string)listView.SelectedItem;
                SenseCondenseModel selectedSense;
                // Only the first matching sense is used. When there is no match, the progress bar
                // is hidden and the page stays unchanged.
                List<SenseCondenseModel> SenseSearchList = await App.Dictionary.SearchSense(text, 1, true, true);
                if (SenseSearchList != null && SenseSearchList.Count > 0)
                {
                    selectedSense = SenseSearchList[0];
                }
                else
                {
                    ShowHideProgressBar(Visibility.Collapsed);
                    return;
                }
                // The sense's Word is replaced with the clicked text, so history and the page show
                // what the user picked rather than the matched entry.
                selectedSense.Word = (string)listView.SelectedItem;
                searchList.SelectedIndex = -1; //dismiss list view's highlight
                Add_History(selectedSense);

                var dispatchTask = this.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () => Update_Page(selectedSense, false)); //added for Windows 10 1703
            }
        }

        private async void Delete_Button_Click(object sender, RoutedEventArgs e)
        {
            //it must be (recentX or favoriteX) string format
            string tag = (string)((Button)sender).Tag;
            // The tag has the form "recentN" or "favoriteN", where N is a single digit. For
            // example, "favorite1" gives Favorite with id 1, which removes the whole Star list
            // after confirmation.
            RecentFavorite recentFavorite = (tag.ToCharArray()[0] == 'r') ? RecentFavorite.Recent : RecentFavorite.Favorite;
            int button_id = Convert.ToInt16(tag.Substring(1,1));

            ListView listView;
            MainDictionary.AEDListStore aedListStore;
            string listName;
            bool updated = false;
            switch (recentFavorite)
            {
                case RecentFavorite.Recent:
                    listView = recentList;
                    aedListStore = App.Dictionary.recentListStore;
                    listName = "Recent";
                    break;
                case RecentFavorite.Favorite:
                    listView = favList;
                    aedListStore = App.Dictionary.favListStore;
                    listName = "Star";
                    break;
                default:
                    return;
            }
            switch (button_id)
            {
                case (int)first_column.search: //remove select items
                    if (listView.SelectedItems.Count > 0)
                    {
                        string[] hitWords = new string[listView.SelectedItems.Count];
                        // The selection is copied into an array so the loop runs over a fixed
                        // snapshot instead of the live selection collection.
                        listView.SelectedItems.CopyTo(hitWords, 0);
                        foreach (string selectedItem in hitWords)
                        {
                            aedListStore.Remove_List(selectedItem, -1); 
                        }
                        updated = true;
                    }
                    break;
                case (int)first_column.definition: //remove all
                    if (aedListStore.WordList.Count > 0)
                    {
                        var dialog = new MessageDialog("This will remove all items from " + listName + " list.",
                            "Are you sure?");

                        dialog.Commands.Add(new UICommand("Yes"));
                        dialog.Commands.Add(new UICommand("No"));

                        var command = await dialog.ShowAsync();

                        // The list is cleared only when the user picks "Yes"; "No" or closing the
                        // dialog leaves it as it was.
                        if (command.Label == "Yes")
                        {
                            // Ok.
                            aedListStore.Remove_All_List();
                            updated = true;
                        }
                    }
                        break;
            }
            // Follow-up work runs only when something was removed, so an empty selection or a
            // declined dialog changes nothing.
            if (updated)
            {
                Update_RecentFavoriteButton_State(recentFavorite);
                updateLiveTile();
                aedListStore.Save_List();
                // The star is recomputed from the favourites list, because deleting items may have
                // removed the word currently shown.
                if (App.Dictionary.favListStore.WordList.Contains(WordTitle_Main.Text))
                {
                    UpdateStarButton(true);
                }
                else
                {
                    UpdateStarButton(false);
                }
            }
        }

    }//end class MainPage
}//end namespace
