/*
 * Offers an update from the running version to a newer one and drives its download and install
 * through a shared SparkleUpdater. The constructor stores the updater, the target item and the
 * current version, styles and centres the window, then calls Setup. Setup hooks the updater's
 * download-start and download-finish events and writes the prompt text. Clicking update only asks
 * the updater to download; the window switches to its downloading view when the start event fires.
 * When the finish event fires it switches to the installing view, waits, finds the downloaded file
 * and hands it to the updater to install.
 */
using MelmeZo.Helpers;
using MelmeZo.Services;
using MelmeZo.Events;
using Wpf.Ui.Appearance;
using Wpf.Ui.Controls.Window;
using System.Windows;
using NetSparkleUpdater;
using MelmeZo.Events.EventArgs;
using System.Threading.Tasks;
using Debug = System.Diagnostics.Debug;

namespace MelmeZo.UI.Updates
{
    /// <summary>
    /// Interaction logic for UpdateAvailableWindow.xaml
    /// </summary>
    public partial class UpdateAvailableWindow : FluentWindow
    {
        private SparkleUpdater Sparkle;
        private AppCastItem LatestVersion;
        private string CurrentVersion;

        public UpdateAvailableWindow(SparkleUpdater sparkle, AppCastItem latestVersion, string currentVersion)
        {
            InitializeComponent();
            Sparkle = sparkle;
            LatestVersion = latestVersion;
            CurrentVersion = currentVersion;

            // Registers the window with the Wpf.Ui theme watcher using a Mica backdrop, then
            // centres it on screen.
            Watcher.Watch(this, WindowBackdropType.Mica, true, true);
            WindowHelpers.PositionToCenterScreen(this);

            // Setup must run after the three fields are assigned, because the prompt text reads
            // CurrentVersion and LatestVersion.Version.
            Setup();
        }

        /// <summary>
        /// Set up loading and error state updates.
        /// </summary>
        public void Setup()
        {
            // The view changes follow the updater's own events rather than the button click, so
            // the downloading view appears only once a download has actually begun.
            Sparkle.DownloadStarted += Sparkle_DownloadStarted;
            Sparkle.DownloadFinished += Sparkle_DownloadFinished;
            // A closed window stops following the shared updater, so only an open one installs.
            Closed += (sender, e) => { Sparkle.DownloadStarted -= Sparkle_DownloadStarted; Sparkle.DownloadFinished -= Sparkle_DownloadFinished; };
            UpdateText.Text = $"An update is available. You are currently using version {CurrentVersion}, but the latest version is: {LatestVersion.Version}. Would you like to download and install the update now?";
        }

        /// <summary>
        /// Occurs when the update starts downloading.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="path"></param>
        private void Sparkle_DownloadStarted(AppCastItem item, string path)
        {
            BeginDownloading();
        }

        /// <summary>.
        /// Occurs when the update has finished downloading.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="path"></param>
        private async void Sparkle_DownloadFinished(AppCastItem item, string path)
        {
            // The install always targets LatestVersion; the item and path passed in by the event
            // are not used.
            BeginInstalling();
            // The five-second pause leaves the installing view on screen before the install call.
            await Task.Delay(5000);
            // Asks the updater where it stored the download for LatestVersion, rather than relying
            // on the event's path argument.
            var installPath = await Sparkle.GetDownloadPathForAppCastItem(LatestVersion);
            Sparkle.InstallUpdate(LatestVersion, installPath);
        }

        /// <summary>
        /// Update window for starting the download. The user can still
        /// cancel at this point.
        /// </summary>
        public void BeginDownloading()
        {
            TitleText.Text = $"Downloading Update";
            SubtitleText.Text = $"Downloading {LatestVersion.Version} update, please wait...";
            ProgressBar.Visibility = Visibility.Visible;
            UpdateText.Visibility = Visibility.Collapsed;
            // The cancel button stays visible while downloading, so the user can still abort; its
            // handler stops the download before closing.
            CancelButton.Content = "Cancel";
            // Hidden rather than Collapsed keeps the button's layout space, so the remaining
            // controls do not shift.
            UpdateButton.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Update window for starting the install once the download has finished.
        /// We expect no user interaction at this point.
        /// </summary>
        public void BeginInstalling()
        {
            TitleText.Text = $"Installing Update";
            SubtitleText.Text = $"Installing {LatestVersion.Version}, this shouldn't take long...";
            UpdateText.Visibility = Visibility.Collapsed;
            ProgressBar.Visibility = Visibility.Visible;
            UpdateButton.Visibility = Visibility.Hidden;
            // Both buttons are hidden here, so nothing in this window can interrupt the install
            // once it starts.
            CancelButton.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Starts the download from sparkle.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            // The window does not change state here; the DownloadStarted event switches it to the
            // downloading view.
            await Sparkle.InitAndBeginDownload(LatestVersion);
        }

        /// <summary>
        /// Force-stops Sparkle's download and closes the window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Only a download of this item is cancelled; if nothing is downloading yet, the window
            // simply closes.
            if (Sparkle.IsDownloadingItem(LatestVersion))
            {
                Sparkle.CancelFileDownload();
            }

            Close();
        }
    }
}
