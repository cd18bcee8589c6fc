using System.Windows;
using System.Windows.Controls;
using MelmeZo.Events.Actions;
using MelmeZo.Models.Network;
using MelmeZo.Services;

namespace MelmeZo.UI.NetworkConnection
{
    /// <summary>
    /// One network in the menu: its signal bars, SSID and state. A click on the connected network
    /// disconnects it; on another network it connects, first asking for the password when the
    /// network is secured and not saved on the device.
    /// </summary>
    public partial class NetworkItem : UserControl
    {
        private readonly IDeviceContextService deviceContextService;
        public Network network;

        public int Signal => network.SignalStrength.Value;
        public string ConnectedState => network.Connected ? "true" : "false";

        public NetworkItem(IDeviceContextService deviceContextService, Network network)
        {
            this.deviceContextService = deviceContextService;
            this.network = network;
            InitializeComponent();
            DataContext = this;

            SsidText.Text = network.SSID;
            StatusText.Text = network.Connected ? "Connected - click to disconnect"
                : network.SecurityType == SecurityMode.Secure ? "Secured" : "Open";
        }

        private void NetworkButton_Click(object sender, RoutedEventArgs e)
        {
            if (network.Connected)
            {
                HideMenu();
                deviceContextService.NetworkEvent.CreateEvent(NetworkAction.Disconnect, network);
            }
            else if (network.SecurityType == SecurityMode.Secure && !network.Known)
            {
                PasswordPanel.Visibility = PasswordPanel.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                PasswordBox.Focus();
            }
            else
            {
                HideMenu();
                deviceContextService.NetworkEvent.CreateEvent(NetworkAction.Connect, network, null, true);
            }
        }

        private void ConnectButton_Click(object sender, RoutedEventArgs e)
        {
            PasswordPanel.Visibility = Visibility.Collapsed;
            HideMenu();
            deviceContextService.NetworkEvent.CreateEvent(NetworkAction.Connect, network, PasswordBox.Password, RememberCheckBox.IsChecked == true);
        }

        /// <summary>
        /// The menu is hidden before a connect or disconnect is raised, so it no longer counts as
        /// open and the outcome's notification is shown.
        /// </summary>
        private void HideMenu() => Window.GetWindow(this)?.Hide();
    }
}
