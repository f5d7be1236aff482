using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using System.Threading.Tasks;
using Windows.Media.SpeechSynthesis;
using Windows.Storage.Streams;
using System.Collections.Generic;
using Windows.UI.Xaml.Data;
using AED_NT;
using Windows.UI;
using Windows.UI.Popups;
using AED_WN_CSharp;

namespace AED
{
    /// <summary>
    /// Provides application-specific behavior to supplement the default Application class.
    /// </summary>
    sealed partial class App : Application
    {

        public const string notFountString = "not found";
        private const string firstLaunchSigPath = "firstLaunched4.0";
        public static MainDictionary Dictionary
        {
            get
            {
                if (MainDictionary == null)
                {
                    MainDictionary = new MainDictionary();
                }
                return MainDictionary;
            }
        }
        public static bool isSearchPaneActivated = false;

        public delegate void Activated_FromSearchPane();
        public static event Activated_FromSearchPane Activated_FromSearchPaneEvent;
        public static string searchPaneString = "";

        public static Constants.Device DeviceFamily = Enum.TryParse(Windows.System.Profile.AnalyticsInfo.VersionInfo.DeviceFamily.Replace("Windows.", ""), out Constants.Device device) ? device : Constants.Device.Other;
        public static TruePage currentTruePage = TruePage.Start;
        public static bool isClickedSomething = false;

        public static Windows.UI.Xaml.Controls.MediaElement mediaElement;

#pragma warning disable 419
        static private MainDictionary MainDictionary = null;
#pragma warning restore 419


        public static int incrementNumbering = 0;
        public static Windows.UI.Xaml.Media.SolidColorBrush globalForegroundBrush = new Windows.UI.Xaml.Media.SolidColorBrush(Windows.UI.Colors.Black);
        public static Windows.UI.Xaml.Media.SolidColorBrush globalAccentBrush = new Windows.UI.Xaml.Media.SolidColorBrush(Color.FromArgb(255, 187, 0, 0));
        public static Windows.UI.Xaml.Media.SolidColorBrush globalAccentBlue = new Windows.UI.Xaml.Media.SolidColorBrush(Color.FromArgb(255, 4, 53, 102));
        public static Windows.UI.Xaml.Media.SolidColorBrush globalLightBlue = new Windows.UI.Xaml.Media.SolidColorBrush(Color.FromArgb(255, 10, 69, 127));
        public static bool Resumed = false;
        public static bool ResumedDefinitionPage = false;
        public static int CurrentPage = 0;
        public static string PreviousSearch = "";
        public static string PreviousSelectedWord = "";
        public static AED_Today Today = new AED_Today();

        /// <summary>
        /// Initializes the singleton Application object.  This is the first line of authored code
        /// executed, and as such is the logical equivalent of main() or WinMain().
        /// </summary>
        public App()
        {
            this.InitializeComponent();
            this.Suspending += this.OnSuspending;
            this.UnhandledException += App_UnhandledException;
            mediaElement = new Windows.UI.Xaml.Controls.MediaElement();
        }

        private void App_UnhandledException(object sender, Windows.UI.Xaml.UnhandledExceptionEventArgs e)
        {
            LittleWatson.ReportException(e.Exception, "Unhandle Exception");
        }

        /// <summary>
        /// Invoked when the application is launched normally by the end user.  Other entry points
        /// will be used when the application is launched to open a specific file, to display
        /// search results, and so forth.
        /// </summary>
        /// <param name="args">Details about the launch request and process.</param>
        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            isSearchPaneActivated = false; // a launch from the tile answers no earlier search
            Launch(args.PreviousExecutionState, args.Arguments);
        }

        /// <summary>
        /// Invoked when application execution is being suspended.  Application state is saved
        /// without knowing whether the application will be terminated or resumed with the contents
        /// of memory still intact.
        /// </summary>
        /// <param name="sender">The source of the suspend request.</param>
        /// <param name="e">Details about the suspend request.</param>
        private void OnSuspending(object sender, SuspendingEventArgs e)
        {
            var deferral = e.SuspendingOperation.GetDeferral();
            deferral.Complete();
        }

        /// <summary>
        /// Invoked when the application is activated to display search results.
        /// </summary>
        /// <param name="args">Details about the activation request and process.</param>
        protected override void OnSearchActivated(Windows.ApplicationModel.Activation.SearchActivatedEventArgs args)
        {
            isSearchPaneActivated = true;
            searchPaneString = args.QueryText;
            Launch(args.PreviousExecutionState, args.QueryText);
        }

        async private void Launch(ApplicationExecutionState PreviousExecutionState, string Arguments)
        {
            // Load the dictionary data and the word lists only once
            if (!Dictionary.IsDataLoaded)
            {

                await Dictionary.LoadData();
                await Dictionary.recentListStore.Read_List();
                await Dictionary.favListStore.Read_List();

            }

            Frame rootFrame = Window.Current.Content as Frame;

            // Do not repeat app initialization when the Window already has content,
            // just ensure that the window is active
            if (rootFrame == null)
            {
                // Create a Frame to act as the navigation context and navigate to the first page
                rootFrame = new Frame();

                // Place the frame in the current Window
                Window.Current.Content = rootFrame;
            }

            if (rootFrame.Content == null)
            {
                if ((await isFirstTime()))
                {
                    if (!rootFrame.Navigate(typeof(GettingStartedPage), Arguments))
                    {
                        throw new Exception("Failed to create initial page (GettingStartedPage)");
                    }
                }
                else
                    if (!rootFrame.Navigate(typeof(MainPage), Arguments))
                    {
                        throw new Exception("Failed to create initial page (MainPage)");
                    }
            }
            else
            {

                if (isSearchPaneActivated)
                {
                    if (Activated_FromSearchPaneEvent != null)
                        Activated_FromSearchPaneEvent();
                }
            }

            // Ensure the current window is active
            Window.Current.Activate();
            LittleWatson.CheckForPreviousException();
        }

        /// <summary>
        /// Checks whether this is the first launch by trying to create a marker file
        /// that must not exist yet.
        /// </summary>        
        public async static Task<bool> isFirstTime()
        {
            try
            {
                await Windows.Storage.ApplicationData.Current.LocalFolder.CreateFileAsync(firstLaunchSigPath,
                  CreationCollisionOption.FailIfExists);

                return true;
            }
            catch
            {
            }

            return false; // it already exists or fails catastrophically
        }
    }

    /// <summary>The page MainPage returns from: Start before anything was opened, Main after a word.</summary>
    public enum TruePage { Start, Main }

    public static class Constants
    {
        /// <summary>Device families as AnalyticsInfo.VersionInfo.DeviceFamily names them ("Windows.IoT" ...).</summary>
        public enum Device { Desktop, Mobile, IoT, Xbox, Team, Holographic, Other }
    }
}
