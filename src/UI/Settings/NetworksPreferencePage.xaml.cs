/*
 * Shows the wired and wireless connection details and the saved-network list for the device
 * context taken from the page's DataContext, and keeps them current. The constructor fills every
 * section once. After that, OnStateChanged redraws the list and the connection details whenever
 * known networks, networks or the current connection change. Each saved network gets a Forget
 * button whose Tag holds the network ID. ForgetNetwork asks for confirmation and raises a Forget
 * event but does not touch the list, which changes only when a later state change arrives. The
 * checkbox writes straight through to UserSettingsHelper.ShowWifiNetworksOnEthernet.
 */
using MelmeZo.Components;
using MelmeZo.Events;
using MelmeZo.Events.Actions;
using MelmeZo.Events.EventArgs;
using MelmeZo.Helpers;
using MelmeZo.Models.Network;
using MelmeZo.Services;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Common;

namespace MelmeZo.UI.Settings
{
    public partial class NetworksPreferencePage : Page
    {
        private IDeviceContextService deviceContextService;

        public NetworksPreferencePage()
        {
            InitializeComponent();
            // The page must already have an IDeviceContextService as its DataContext when it is
            // constructed. Any other type makes the cast throw, and a null DataContext fails on
            // the next line.
            deviceContextService = (IDeviceContextService)DataContext;
            // The handler is attached before the first fill, so a state change raised from here on
            // redraws the page.
            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            this.FollowStateChangesWhileLoaded(deviceContextService.StateChangeEvent, OnStateChanged);

            UpdateConnectionInfo();
            UpdateNetworkList();

            UpdateOptions();
        }

        ~NetworksPreferencePage()
        {
            // Detaches the handler so the service no longer calls into this page; it is already
            // off while the page is unloaded, so the page can be collected.
            deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }

        public void UpdateConnectionInfo()
        {
            // Comparing with true turns a missing connection or missing data into false instead of
            // null.
            bool connectedEthernet = deviceContextService.CurrentConnection?.Data?.HasWiredConnection == true;
            string? connectedNetworkName = deviceContextService.CurrentConnection?.Data?.Network?.SSID;

            EthernetView.Visibility = connectedEthernet ? Visibility.Visible : Visibility.Collapsed;
            EthernetView.Status = connectedEthernet ? "Connected" : "Not Connected";
            // Wired addresses fall back to an empty string, while the wireless ones below fall
            // back to "-".
            EthernetView.LocalIP = deviceContextService.CurrentConnection?.Data?.WiredNetworkAddresses?.Local_ip ?? "";
            EthernetView.RouterIP = deviceContextService.CurrentConnection?.Data?.WiredNetworkAddresses?.Gateway_ip ?? "";
            EthernetView.PublicIP = deviceContextService.CurrentConnection?.Data?.PublicIp ?? "No Public IP";
            EthernetView.MacAddress = deviceContextService.DeviceConfiguration?.EthernetMacAddress ?? "-";

            // Only a non-null SSID counts as connected. For example, an SSID of "Home" gives
            // "Connected to Home", and a null SSID gives "Not Connected".
            WifiView.Status = connectedNetworkName != null ? "Connected to " + connectedNetworkName : "Not Connected";
            WifiView.LocalIP = deviceContextService.CurrentConnection?.Data?.WirelessNetworkAddresses?.Local_ip ?? "-";
            WifiView.RouterIP = deviceContextService.CurrentConnection?.Data?.WirelessNetworkAddresses?.Gateway_ip ?? "-";
            // The public IP appears on the wireless view only when there is no wired link. When
            // wired, it is null, so the address shows once, on the Ethernet view.
            WifiView.PublicIP = !connectedEthernet ? (deviceContextService.CurrentConnection?.Data?.PublicIp ?? "No Public IP") : null;
            WifiView.MacAddress = deviceContextService.DeviceConfiguration?.WifiMacAddress ?? "-";
        }

        public void UpdateNetworkList()
        {
            // Clearing first stops repeated refreshes from stacking duplicate cards. It also
            // leaves the list empty when there is an error.
            NetworkListView.Children.Clear();

            // An error replaces the subtitle and no cards are built.
            if (deviceContextService.KnownNetworks.Error != null)
            {
                Header.Subtitle = deviceContextService.KnownNetworks.Error;
                return;
            }

            Header.Subtitle = "Manage and remove your previously saved networks";
            // Null data becomes an empty list, so no cards are added. ToList gives a separate list
            // to iterate.
            List<Network> networks = (deviceContextService.KnownNetworks.Data ?? new List<Network>()).ToList();

            networks.ForEach(network =>
            {
                // The network ID travels in Tag, and ForgetNetwork reads it back as an int.
                var button = new Wpf.Ui.Controls.Button
                {
                    Appearance = Wpf.Ui.Controls.ControlAppearance.Secondary,
                    Content = "Forget",
                    Foreground = System.Windows.Media.Brushes.Red,
                    Tag = network.ID
                };
                button.Click += ForgetNetwork;

                NetworkListView.Children.Add(new Wpf.Ui.Controls.CardControl
                {
                    Header = network.SSID,
                    Icon = new Wpf.Ui.Controls.IconElements.SymbolIcon() { Symbol = SymbolRegular.DesktopSignal28 },
                    Margin = new Thickness(0, 0, 0, 8),
                    Content = button
                });
            });
        }

        private void UpdateOptions()
        {
            ShowWifiNetworksCheckbox.IsChecked = UserSettingsHelper.ShowWifiNetworksOnEthernet;
        }

        private void ForgetNetwork(object sender, RoutedEventArgs e)
        {
            // The null-forgiving operator assumes the page is hosted in a window. The dialog is
            // placed at that window's centre.
            Point relativeTo = Window.GetWindow(this)!.CenterPoint();

            var confirmDialog = new ReusableDialog(relativeTo.X, relativeTo.Y)
                .SetHeader("Forget Network")
                .SetSubheader("Are you sure you want to forget this network?")
                .SetConfirmButtonTitle("Forget")
                .SetCancelButtonTitle("Cancel");

            // Nothing is sent unless the user confirms. Cancel or closing the dialog does nothing.
            if (confirmDialog.ShowDialog() == true)
            {
                if (sender is Wpf.Ui.Controls.Button button)
                {
                    if (button.Tag is int networkID)
                    {
                        // Only the ID is filled in on the Network passed with the Forget action.
                        deviceContextService.NetworkEvent.CreateEvent(NetworkAction.Forget, new Network() { ID = networkID });
                    }
                }
            }
        }

        private void OnStateChanged(object? sender, StateChangeArgs args)
        {
            // Updates of any other kind are ignored, so unrelated state changes cause no redraw.
            if (
                args.Updated != StateUpdate.KnownNetworks
                && args.Updated != StateUpdate.Networks
                && args.Updated != StateUpdate.CurrentConnection
            ) return;

            UpdateNetworkList();
            UpdateConnectionInfo();
        }

        /// <summary>
        /// This also fires when UpdateOptions sets IsChecked to true during construction, which
        /// writes the same value back.
        /// </summary>
        private void ShowWifiNetworksCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            UserSettingsHelper.ShowWifiNetworksOnEthernet = true;
        }

        private void ShowWifiNetworksCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            UserSettingsHelper.ShowWifiNetworksOnEthernet = false;
        }
    }
}
