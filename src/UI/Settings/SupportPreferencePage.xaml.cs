/*
 * Runs a single log collect-and-upload flow for the device context taken from the page's
 * DataContext. Every screen change goes through SetStatus, which sets the text, icon, progress
 * ring, reference ID and button state for one LogUploadStatus. The button click shows Loading and
 * raises an UploadLogs event. OnStateChanged then turns the service's LogUploadStatus result into
 * Uploaded, Collected or Failed. Unloading the page resets it to NotStarted and stops its
 * handling of state changes until it is loaded again.
 */
using MelmeZo.Events;
using MelmeZo.Events.Actions;
using MelmeZo.Events.EventArgs;
using MelmeZo.Helpers;
using MelmeZo.Services;
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Common;

namespace MelmeZo.UI.Settings
{
    public partial class SupportPreferencePage : Page
    {
        /// <summary>
        /// Screen states shown by SetStatus. They are separate from the service's LogUploadStatus
        /// property of the same name.
        /// </summary>
        private enum LogUploadStatus { NotStarted, Loading, Collected, Uploaded, Failed }
        private IDeviceContextService deviceContextService;

        public SupportPreferencePage()
        {
            InitializeComponent();
            // The page must already have an IDeviceContextService as its DataContext when it is
            // constructed. Otherwise the cast or the next line throws.
            deviceContextService = (IDeviceContextService)DataContext;
            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            this.FollowStateChangesWhileLoaded(deviceContextService.StateChangeEvent, OnStateChanged);

            SetStatus(LogUploadStatus.NotStarted);
        }

        ~SupportPreferencePage()
        {
            deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }

        private void SetStatus(LogUploadStatus status, string? data = null)
        {
            switch (status)
            {
                case LogUploadStatus.NotStarted:
                    TitleText.Text = "Collect & Upload Logs";
                    DescriptionText.Text = "If you wish to collect logs from your device and upload them to the Draridex cloud, you may do so using the button below.";
                    // Clears any reference ID left from an earlier upload.
                    ReferenceIDField.Text = "";
                    ReferenceIDContainer.Visibility = Visibility.Collapsed;
                    ProgressIndicator.Visibility = Visibility.Collapsed;
                    UploadIcon.Visibility = Visibility.Visible;
                    UploadIcon.Symbol = SymbolRegular.SlideArrowUp24;
                    UploadButton.IsEnabled = true;
                    break;
                case LogUploadStatus.Loading:
                    TitleText.Text = "Collecting Logs...";
                    DescriptionText.Text = "Your logs are being collected, hang tight.";
                    ReferenceIDContainer.Visibility = Visibility.Collapsed;
                    ProgressIndicator.Visibility = Visibility.Visible;
                    UploadIcon.Visibility = Visibility.Collapsed;
                    // Disabling the button while Loading prevents a second upload request before
                    // the first one answers.
                    UploadButton.IsEnabled = false;
                    break;
                case LogUploadStatus.Collected:
                    TitleText.Text = "Logs Collected.";
                    // The button stays enabled with a retry icon, so the user can try the upload
                    // again.
                    DescriptionText.Text = "Your logs have been collected, but are unable to be uploaded to the cloud. They will be automatically uploaded when it becomes available.";
                    ReferenceIDContainer.Visibility = Visibility.Collapsed;
                    ProgressIndicator.Visibility = Visibility.Collapsed;
                    UploadIcon.Visibility = Visibility.Visible;
                    UploadIcon.Symbol = SymbolRegular.ArrowClockwise12;
                    UploadButton.IsEnabled = true;
                    break;
                case LogUploadStatus.Uploaded:
                    TitleText.Text = "Logs Uploaded Successfully.";
                    DescriptionText.Text = "Your logs have been successfully uploaded to the Draridex cloud. Support can take it from here.";
                    // Here data is the upload ID from the service, which the user can copy.
                    ReferenceIDField.Text = data;
                    ReferenceIDContainer.Visibility = Visibility.Visible;
                    ProgressIndicator.Visibility = Visibility.Collapsed;
                    UploadIcon.Visibility = Visibility.Visible;
                    UploadIcon.Symbol = SymbolRegular.CloudCheckmark48;
                    UploadButton.IsEnabled = true;
                    break;
                case LogUploadStatus.Failed:
                    TitleText.Text = "Log Collection Failed.";
                    // Here data is the service's error text, which replaces the description.
                    DescriptionText.Text = data;
                    ReferenceIDContainer.Visibility = Visibility.Collapsed;
                    ProgressIndicator.Visibility = Visibility.Collapsed;
                    UploadIcon.Visibility = Visibility.Visible;
                    UploadIcon.Symbol = SymbolRegular.ErrorCircle16;
                    UploadButton.IsEnabled = true;
                    break;
            }
        }

        private void OnStateChanged(object? sender, StateChangeArgs args)
        {
            // Only UploadLogs updates matter. All other state changes leave the screen as it is.
            if (args.Updated != StateUpdate.UploadLogs) return;

            // An error always wins and gives Failed. With no error, non-null Data gives Uploaded
            // with its Upload_id, and null Data gives Collected. For example, Error null and Data
            // with Upload_id "x" shows Uploaded with "x" as the reference ID.
            if (deviceContextService.LogUploadStatus.Error == null)
            {
                if (deviceContextService.LogUploadStatus.Data != null)
                {
                    SetStatus(LogUploadStatus.Uploaded, deviceContextService.LogUploadStatus.Data.Upload_id);
                }
                else
                {
                    SetStatus(LogUploadStatus.Collected);
                }
            }
            else
            {
                SetStatus(LogUploadStatus.Failed, deviceContextService.LogUploadStatus.Error);
            }
        }

        private void UploadButton_Click(object sender, RoutedEventArgs e)
        {
            // Loading is set before the request is raised, so the button is already disabled when
            // a result comes back.
            SetStatus(LogUploadStatus.Loading);
            deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.UploadLogs);
        }

        private void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            // Copies the reference ID text shown on screen.
            Clipboard.SetText(ReferenceIDField.Text);
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            // Returning to the page shows the start state. The handler is off while the page is
            // unloaded, so a result that arrives meanwhile is not shown.
            SetStatus(LogUploadStatus.NotStarted);
        }
    }
}
