/*
 * Drives the support page's log-upload card through four display states. Clicking upload shows
 * Loading and raises an UploadLogs action on the shared device context service. A later state
 * change tagged UploadLogs moves the card to Failed, with the error text, when it carries an
 * error, and to Complete otherwise. The service comes from the page's DataContext right after
 * InitializeComponent.
 */
using MelmeZo.Events.Actions;
using MelmeZo.Events;
using MelmeZo.Events.EventArgs;
using MelmeZo.Helpers;
using MelmeZo.Services;
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Common;

namespace MelmeZo
    {
    /// <summary>
    /// Interaction logic for SupportPreferencePage.xaml
    /// </summary>
    public partial class SupportPreferencePage : Page
        {
        #region Enums
        /// <summary>
        /// Each value stands for one fixed mix of title, description, spinner, icon and button
        /// state, applied by SetStatus.
        /// </summary>
        private enum LogUploadStatus
            {
            NotStarted,
            Loading,
            Complete,
            Failed
            }
        #endregion

        #region Fields
        private IDeviceContextService deviceContextService;
        #endregion

        #region Methods
        public SupportPreferencePage()
            {
            InitializeComponent();
            // DataContext has to hold an IDeviceContextService once InitializeComponent returns;
            // with null or another type, construction throws here or on the next line.
            deviceContextService = (IDeviceContextService)DataContext;
            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            this.FollowStateChangesWhileLoaded(deviceContextService.StateChangeEvent, OnStateChanged);
            // Starting in NotStarted shows the upload icon and enables the button before any
            // upload has run.
            SetStatus(LogUploadStatus.NotStarted, null);
            }

        /// <summary>
        /// The handler is already off while the page is unloaded, so the page can be collected and
        /// finalized.
        /// </summary>
        ~SupportPreferencePage()
            {
            deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
            }

        /// <summary>
        /// Each case sets every visible piece of the card. Loading leaves the icon symbol as it
        /// was, because the icon is collapsed then. Only Failed uses errorMessage.
        /// </summary>
        private void SetStatus(LogUploadStatus status, string? errorMessage)
            {
            switch (status)
                {
                case LogUploadStatus.NotStarted:
                    {
                    TitleText.Text = "Collect & Upload Logs";
                    DescriptionText.Text = "If you wish to collect logs from your device and upload them to the Draridex cloud, you may do so using the button below.";
                    ProgressIndicator.Visibility = Visibility.Collapsed;
                    UploadIcon.Visibility = Visibility.Visible;
                    UploadIcon.Symbol = SymbolRegular.ArrowUpload24;
                    UploadButton.IsEnabled = true;
                    break;
                    }
                case LogUploadStatus.Loading:
                    {
                    TitleText.Text = "Collecting Logs...";
                    DescriptionText.Text = "Your logs are being collected, hang tight.";
                    ProgressIndicator.Visibility = Visibility.Visible;
                    UploadIcon.Visibility = Visibility.Collapsed;
                    // With the button disabled, no second upload can be requested while one is
                    // pending.
                    UploadButton.IsEnabled = false;
                    break;
                    }
                case LogUploadStatus.Complete:
                    {
                    TitleText.Text = "Logs Collected Successfully.";
                    DescriptionText.Text = "Your logs have been successfully collected, and will be uploaded to the Draridex cloud. Support can take it from here.";
                    ProgressIndicator.Visibility = Visibility.Collapsed;
                    UploadIcon.Visibility = Visibility.Visible;
                    UploadIcon.Symbol = SymbolRegular.ArrowSyncCheckmark24;
                    // The button is enabled again after success, so logs can be sent once more.
                    UploadButton.IsEnabled = true;
                    break;
                    }
                case LogUploadStatus.Failed:
                    {
                    TitleText.Text = "Log Collection Failed.";
                    // The text is shown as passed; the only Failed call comes from OnStateChanged
                    // with a non-null error.
                    DescriptionText.Text = errorMessage;
                    ProgressIndicator.Visibility = Visibility.Collapsed;
                    UploadIcon.Visibility = Visibility.Visible;
                    UploadIcon.Symbol = SymbolRegular.ErrorCircle24;
                    UploadButton.IsEnabled = true;
                    break;
                    }
                }
            }

        private void OnStateChanged(object? sender, StateChangeArgs args)
            {
            // Other kinds of update leave the card unchanged.
            if (args.Updated == StateUpdate.UploadLogs)
                {
                if (args.Error != null)
                    {
                    SetStatus(LogUploadStatus.Failed, args.Error);
                    }
                else
                    {
                    SetStatus(LogUploadStatus.Complete, null);
                    }
                }
            }

        private void UploadButton_Click(object sender, RoutedEventArgs e)
            {
            // Loading is set before the action is raised, so a result that arrives during
            // CreateEvent replaces Loading instead of being overwritten by it.
            SetStatus(LogUploadStatus.Loading, null);
            deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.UploadLogs);
            }
        #endregion
        }
    }
