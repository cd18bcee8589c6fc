/*
 * Offers reboot, automatic factory reset and manual reset of the device, using the
 * IDeviceContextService from DataContext. Each action raises an AuthenticationEvent carrying its
 * action and then closes all windows. Both resets ask for confirmation first and set the
 * connection status to Unknown before closing. The page subscribes to state changes, so
 * device-state updates re-apply the authenticated layout.
 */
using MelmeZo.Components;
using MelmeZo.Events;
using MelmeZo.Events.Actions;
using MelmeZo.Events.EventArgs;
using MelmeZo.Helpers;
using MelmeZo.Models.Device;
using MelmeZo.Services;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace MelmeZo.UI.Settings
{
    /// <summary>
    /// Interaction logic for ManageDevicePreferencePage.xaml
    /// </summary>
    public partial class ManageDevicePreferencePage : Page
    {
        private IDeviceContextService deviceContextService;

        public ManageDevicePreferencePage()
        {
            InitializeComponent();
            deviceContextService = (IDeviceContextService)DataContext;

            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            this.FollowStateChangesWhileLoaded(deviceContextService.StateChangeEvent, OnStateChanged);
            SetAuthenticated(deviceContextService.IsAuthenticated());
        }

        ~ManageDevicePreferencePage()
        {
            deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }

        /// <summary>
        /// Configures UI information depending on the connection status with the device.
        /// </summary>
        /// <param name="authenticated"></param>
        public void SetAuthenticated(bool authenticated)
        {
            // The unauthenticated case expands the manual reset card and collapses the two cards
            // that need a connected device; the authenticated case shows those two again.
            if (!authenticated)
            {
                ManualResetCard.IsExpanded = true;
                RebootCard.Visibility = Visibility.Collapsed;
                AutomaticResetCard.Visibility = Visibility.Collapsed;
            }
            else
            {
                RebootCard.Visibility = Visibility.Visible;
                AutomaticResetCard.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Callback triggered when the automatic reset button is clicked.
        /// Sends a signal to perform the reset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var centerScreen = WindowHelpers.CenterPoint(Window.GetWindow(this));

            // The confirmation dialog is centred on the window hosting this page, using the point
            // from WindowHelpers.CenterPoint.
            var dialog = new ReusableDialog(centerScreen.X, centerScreen.Y)
                .SetHeader("Erase All Settings and Data?")
                .SetSubheader("This will permanently erase all data on your device. Your saved networks, settings, and any other information stored on the device will not be recoverable.")
                .SetCancelButtonTitle("Cancel")
                .SetConfirmButtonTitle("Erase");

            var result = dialog.ShowDialog();

            // ShowDialog returns a nullable bool; only an explicit true continues, so false or a
            // dismissed dialog does nothing.
            if (result == true)
            {
                // The automatic reset sends no token; the manual reset passes the dialog's
                // ResetToken as the third argument.
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.AutomaticReset, null, null);

                // The status is set to Unknown before the windows close, so code reading it next
                // does not see the old connection state.
                deviceContextService.ConnectionStatus = Models.Network.ConnectionStatusEnum.Unknown;
                WindowHelpers.CloseAllWindows();
            }
        }

        private void ManualResetButton_Click(object sender, RoutedEventArgs e)
        {
            var centerScreen = WindowHelpers.CenterPoint(Window.GetWindow(this));
            var dialog = new ManualResetDialog(centerScreen.X, centerScreen.Y);
            var result = dialog.ShowDialog();

            if (result == true)
            {
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.ManualReset, null, dialog.ResetToken);

                deviceContextService.ConnectionStatus = Models.Network.ConnectionStatusEnum.Unknown;
                WindowHelpers.CloseAllWindows();
            }
        }

        private void OnStateChanged(object sender, StateChangeArgs args)
        {
            switch (args.Updated)
            {
                case StateUpdate.DeviceState:
                    // The authentication check is repeated on each device-state update rather than
                    // cached.
                    SetAuthenticated(deviceContextService.IsAuthenticated());
                    break;
                default:
                    break;
            }
        }

        private void RebootButton_Click(object sender, RoutedEventArgs e)
        {
            // The reboot has no confirmation step and, unlike the resets, leaves ConnectionStatus
            // unchanged.
            deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.Reboot, null, null);
            WindowHelpers.CloseAllWindows();
        }
    }
}
