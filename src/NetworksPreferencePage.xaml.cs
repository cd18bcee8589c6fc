/*
 * Settings page that lists saved networks, each with a Forget button that asks for confirmation
 * and then raises a forget event through the device context service. The service is taken from the
 * page's DataContext when the page is constructed. The list is rebuilt when known networks,
 * scanned networks or the current connection change.
 */
using MelmeZo.Events; using MelmeZo.Events.Actions; using MelmeZo.Components;
using MelmeZo.Events.EventArgs;
using MelmeZo.Helpers;
using MelmeZo.Models.Network;
using MelmeZo.Services;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Wpf.Ui.Controls;
using Button = Wpf.Ui.Controls.Button;
using Page = System.Windows.Controls.Page;

namespace MelmeZo
{
    public partial class NetworksPreferencePage : Page
    {
        private IDeviceContextService deviceContextService;

        public NetworksPreferencePage()
        {
            InitializeComponent();
            // DataContext must hold an IDeviceContextService by the time InitializeComponent
            // returns; any other type makes the cast throw, and null makes the next line throw.
            deviceContextService = (IDeviceContextService)this.DataContext;
            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            this.FollowStateChangesWhileLoaded(deviceContextService.StateChangeEvent, OnStateChanged);
            UpdateNetworkList();
        }

        /// <summary>
        /// The handler is already off while the page is unloaded, so the page can be collected and
        /// finalized.
        /// </summary>
        ~NetworksPreferencePage()
        {
            deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }

        public void UpdateNetworkList()
        {
            NetworkListView.Children.Clear();
            // A load error replaces the subtitle and leaves the list empty, because the list was
            // already cleared above.
            if (deviceContextService.KnownNetworks.Error != null)
            {
                SubtitleText.Text = deviceContextService.KnownNetworks.Error;
                return;
            }
            SubtitleText.Text = "Manage and remove your previously saved networks";
            // Missing data counts as an empty list, so only the subtitle is shown.
            List<Network> networks = deviceContextService.KnownNetworks.Data ?? new List<Network>();
            networks.ToList().ForEach(delegate (Network network)
            {
                // The SSID is stored in Tag so the shared ForgetNetwork handler can tell which
                // network to forget.
                Button button = new Button
                {
                    Content = "Forget",
                    Foreground = System.Windows.Media.Brushes.Red,
                    Tag = network.SSID,
                    Appearance = Wpf.Ui.Controls.ControlAppearance.Secondary
                };
                button.Click += ForgetNetwork;
                NetworkListView.Children.Add(new Wpf.Ui.Controls.CardControl
                {
                    Header = network.SSID,
                    Icon = Wpf.Ui.Common.SymbolRegular.Network20,
                    Content = button,
                    Margin = new System.Windows.Thickness(0, 0, 0, 12)
                });
            });
        }

        private void ForgetNetwork(object sender, System.Windows.RoutedEventArgs e)
        {
            // The dialog is centred on this page's window. Nothing happens on cancel, on a null
            // result, or when the sender carries no string Tag, and the forget event carries only
            // the SSID.
            System.Windows.Point point = WindowHelpers.CenterPoint(System.Windows.Window.GetWindow(this));
            ReusableDialog dialog = new ReusableDialog(point.X, point.Y);
            dialog
                .SetHeader("Forget Network")
                .SetSubheader("Are you sure you want to forget this network?")
                .SetConfirmButtonTitle("Forget")
                .SetCancelButtonTitle("Cancel");
            bool result = dialog.ShowDialog().GetValueOrDefault();
            if (result)
            {
                Button button = sender as Button;
                if (button != null)
                {
                    string ssid = button.Tag as string;
                    if (ssid != null)
                    {
                        deviceContextService.NetworkEvent.CreateEvent(NetworkAction.Forget, new Network { SSID = ssid });
                    }
                }
            }
        }

        private void OnStateChanged(object sender, StateChangeArgs args)
        {
            // Any other kind of update is ignored.
            if (args.Updated != StateUpdate.KnownNetworks && args.Updated != StateUpdate.Networks && args.Updated != StateUpdate.CurrentConnection)
            {
                return;
            }
            UpdateNetworkList();
        }
    }
}
