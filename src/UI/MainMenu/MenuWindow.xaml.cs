/*
 * Builds the tray menu from the device context service's state and rebuilds it when the service
 * reports a relevant change. Configure picks the footer buttons and the title texts from
 * DeviceState. UpdateMenu then clears the item list and adds titles, cloud and network warnings,
 * the current connection, known and nearby Wi-Fi networks, and the MAC address, in that fixed
 * order. The title fields are shared state: the Configure methods write them and AddTitles reads
 * them, so Configure must run before AddTitles. The buttons either raise authentication and
 * network events on the service or open the Preferences or BlockedIPs windows, reusing one that is
 * already open.
 */
using MelmeZo.Components;
using MelmeZo.Events;
using MelmeZo.Events.Actions;
using MelmeZo.Helpers;
using MelmeZo.Models.Network;
using MelmeZo.Services;
using MelmeZo.UI.MainMenu.Components;
using MelmeZo.UI.NetworkConnection;
using MelmeZo.UI.Settings;
using MelmeZo.UI.Components;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Wpf.Ui.Appearance;
using Wpf.Ui.Controls;
using Wpf.Ui.Controls.Window;
using Wpf.Ui.Common;
using MelmeZo.Events.EventArgs;
using MelmeZo.Models.Device;
using Card = Wpf.Ui.Controls.CardControl;
using IconElement = Wpf.Ui.Controls.IconElements.IconElement;
using SymbolIcon = Wpf.Ui.Controls.IconElements.SymbolIcon;
using System.Xml.Linq;
using Serilog;

namespace MelmeZo.UI.MainMenu
{
    /// <summary>
    /// Interaction logic for MenuWindow.xaml
    /// </summary>
    public partial class MenuWindow : FluentWindow
    {
        /// <summary>
        /// Written by the Configure methods and read only by AddTitles; null means AddTitles adds
        /// no title block.
        /// </summary>
        private string? MenuTitleText;
        private string? MenuSubtitleText;
        private readonly IDeviceContextService deviceContextService;

        /// <summary>
        /// UpdateMenu builds the list at once, so a menu created after an earlier one was closed
        /// shows the current state; OnStateChanged rebuilds it afterwards.
        /// </summary>
        public MenuWindow(IDeviceContextService deviceContextService)
        {
            this.Title = "MainMenu";
            this.deviceContextService = deviceContextService;
            InitializeComponent();
            AdjustWindowPosition();

            // Update theming
            Watcher.Watch(this, Wpf.Ui.Controls.Window.WindowBackdropType.Mica, true);

            // Set Content
            UpdateMenu();

            // Event Subscription
            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;

            // Version
            VersionLabel.Text = $"Draridex Client {StringHelpers.GetApplicationVersion()}";
        }

        /// <summary>
        /// Losing focus hides the window instead of closing it, so this same instance can be shown
        /// again later. The flag is cleared so the service knows the menu is no longer on screen.
        /// </summary>
        private void Window_Deactivated(object? sender, EventArgs e)
        {
            Visibility = Visibility.Hidden;
            deviceContextService.MainMenuOpen = false;
        } 

        /// <summary>
        /// A window that is closed without being deactivated first would otherwise leave
        /// MainMenuOpen set to true. A closed window stops following state changes.
        /// </summary>
        private void Window_Closed(object? sender, EventArgs e)
        {
            deviceContextService.MainMenuOpen = false;
            deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }

        /// <summary>
        /// Maps the device state to one of five layouts. Any state not listed falls to the loading
        /// layout, which shows no buttons and no titles. This only sets button visibility and the
        /// title fields; the titles reach the screen only when UpdateMenu calls AddTitles.
        /// </summary>
        private void Configure()
        {
            var currentState = deviceContextService.DeviceState;

            switch(currentState)
            {
                case DeviceStateEnum.Authenticated:
                    {
                        ConfigureSignedIn();
                        break;
                    }
                case DeviceStateEnum.ActivatedNotAuthenticated:
                    {
                        ConfigureSignedOut();
                        break;
                    }
                case DeviceStateEnum.Unactivated:
                    {
                        ConfigureNotActivated();
                        break;
                    }
                case DeviceStateEnum.Error:
                    {
                        ConfigureError();
                        break;
                    }
                default:
                    {
                        ConfigureLoading();
                        break;
                    }
            }
        }

        /// <summary>
        /// In the error layout Support is the only footer button. It is also explicitly enabled, so
        /// it stays clickable in this state.
        /// </summary>
        private void ConfigureError()
        {
            SignInButton.Visibility = Visibility.Collapsed;
            ActivateButton.Visibility = Visibility.Collapsed;
            SignOutButton.Visibility = Visibility.Collapsed;
            SettingsButton.Visibility = Visibility.Collapsed;
            SupportButton.IsEnabled = true;
            SupportButton.Visibility = Visibility.Visible;

            MenuTitleText = "We're having some trouble.";
            MenuSubtitleText = "To get support, try connect to a network below.";
        }

        /// <summary>
        /// Both titles are cleared, so a signed-in menu starts straight with warnings and networks.
        /// </summary>
        private void ConfigureSignedIn()
        {
            SignInButton.Visibility = Visibility.Collapsed;
            ActivateButton.Visibility = Visibility.Collapsed;
            SupportButton.Visibility = Visibility.Collapsed;
            SignOutButton.Visibility = Visibility.Visible;
            SettingsButton.Visibility = Visibility.Visible;

            // Reset
            MenuTitleText = null;
            MenuSubtitleText = null;
        }

        private void ConfigureSignedOut()
        {
            // The sign-in control is refreshed before it is made visible, so it reflects the
            // current state when it appears.
            SignInButton.Update();
            SignInButton.Visibility = Visibility.Visible;
            SignOutButton.Visibility= Visibility.Collapsed;
            SettingsButton.Visibility = Visibility.Collapsed;
            ActivateButton.Visibility = Visibility.Collapsed;
            SupportButton.Visibility = Visibility.Collapsed;

            // Titles
            MenuTitleText = "Sign in to Draridex.";

            // The subtitle depends on whether connection data exists. For example, a connection
            // named "Office" gives "You're connected to Office. You're ready to sign in." A null
            // connection or null Data gives the fallback text.
            if (deviceContextService.CurrentConnection?.Data != null)
            {
                MenuSubtitleText = $"You're connected to {deviceContextService.CurrentConnection.Data.ConnectionName}. You're ready to sign in.";
            }
            else
            {
                MenuSubtitleText = "Connect to a network below to sign in.";
            }
        }

        private void ConfigureNotActivated()
        {
            ActivateButton.Update();
            ActivateButton.Visibility= Visibility.Visible;
            SignInButton.Visibility = Visibility.Collapsed;
            SignOutButton.Visibility= Visibility.Collapsed;
            SettingsButton.Visibility= Visibility.Collapsed;
            SupportButton.Visibility = Visibility.Collapsed;

            // Titles
            MenuTitleText = "Let's activate this device.";

            // This uses the same connection check as the signed-out layout, with activation
            // wording.
            if (deviceContextService.CurrentConnection?.Data != null)
            {
                MenuSubtitleText = $"You're connected to {deviceContextService.CurrentConnection.Data.ConnectionName}. You're ready to activate.";
            }
            else
            {
                MenuSubtitleText = "Connect to a network below to get started.";
            }
        }

        private void ConfigureLoading()
        {
            SignInButton.Visibility = Visibility.Collapsed;
            SignOutButton.Visibility = Visibility.Collapsed;
            SettingsButton.Visibility = Visibility.Collapsed;
            ActivateButton.Visibility = Visibility.Collapsed;
            SupportButton.Visibility = Visibility.Collapsed;

            MenuTitleText = null;
            MenuSubtitleText = null;
        }

        /// <summary>
        /// Anchors the window's bottom-right corner 12 units inside the work area, which excludes
        /// the taskbar. For example, with a work area bottom of 1040, a right edge of 1920 and a
        /// 360 by 600 window, Top = 1040 - 612 = 428 and Left = 1920 - 372 = 1548.
        /// </summary>
        private void AdjustWindowPosition()
        {
            var screen = SystemParameters.WorkArea;
            var bottom = screen.Bottom - (this.Height + 12);
            var right = screen.Right - (this.Width + 12);

            this.Top = bottom;
            this.Left = right;
        }

        /// <summary>
        /// Rebuilds the whole list from scratch on every call. Configure runs first so the title
        /// fields match the current state, and the order of the Add calls below is the order shown
        /// on screen.
        /// </summary>
        private void UpdateMenu()
        {
            Configure();
            MenuItems.Items.Clear();

            SetScanning();

            AddTitles();
            AddCloudWarning();
            AddWarnings();

            // Sorts the networks strongest signal first. Each Where(...).ToList() below keeps that
            // order, so each section lists its networks from strongest to weakest.
            var nets = deviceContextService.Networks.OrderByDescending(net => net.SignalStrength);

            AddConnectedNetwork();

            // When a wired connection is present, the Wi-Fi lists are built only if the user
            // setting asks for them. Using != true means missing connection data counts as having
            // no wired connection.
            if (deviceContextService.CurrentConnection?.Data?.HasWiredConnection != true || UserSettingsHelper.ShowWifiNetworksOnEthernet == true)
            {
                // Both lists exclude the connected network, because AddConnectedNetwork already
                // shows it in the Connected section.
                AddKnownNetworks(nets.Where(net => net.Known == true && net.Connected == false).ToList());
                AddOtherNetworks(nets.Where(net => net.Known == false && net.Connected == false).ToList());
            }
            // The MAC address line is always the last item.
            AddMACAddress();

            // Forces a new layout pass after the items have been replaced.
            MenuItems.InvalidateVisual();
            MenuItems.InvalidateArrange();
            this.InvalidateArrange();
        }

        /// <summary>
        /// Shows the loading screen only while a scan is running and no networks are known yet.
        /// Once any network arrives, the list is shown even if the scan is still in progress.
        /// </summary>
        private void SetScanning()
        {
            if (deviceContextService.NetworkScanInProgress == true && deviceContextService.Networks.Count == 0)
            {
                MenuItemsContainer.Visibility = Visibility.Collapsed;
                MenuItemsLoadingScreen.Visibility = Visibility.Visible;
            }
            else
            {
                MenuItemsContainer.Visibility = Visibility.Visible;
                MenuItemsLoadingScreen.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Adds the title and subtitle text blocks only when the last Configure call left them
        /// non-null.
        /// </summary>
        private void AddTitles()
        {
            // Menu Main Title
            if (MenuTitleText != null)
            {
                TextBlock titleBlock = new TextBlock()
                {
                    Text = MenuTitleText,
                    Foreground = FindResource("TextFillColorPrimaryBrush") as Brush,
                    FontSize = 18,
                    FontWeight = FontWeights.DemiBold,
                    Margin = new Thickness(0, 0, 0, 4)
                };
                MenuItems.Items.Add(titleBlock);
            }

            // Menu Sub Title
            if (MenuSubtitleText != null)
            {
                TextBlock subTitleBlock = new TextBlock()
                {
                    Text = MenuSubtitleText,
                    FontSize = 12,
                    Foreground = FindResource("TextFillColorSecondaryBrush") as Brush,
                    TextWrapping = TextWrapping.Wrap,
                    Margin = new Thickness(0, 0, 0, 8)
                };
                MenuItems.Items.Add(subTitleBlock);
            }
        }

        /// <summary>
        /// Shows the warning only when all three conditions hold: a device configuration exists, it
        /// reports CloudConnected as false, and the connection status is anything other than
        /// Disconnected.
        /// </summary>
        private void AddCloudWarning()
        {
            if (deviceContextService.DeviceConfiguration != null && deviceContextService.DeviceConfiguration?.CloudConnected == false && deviceContextService.ConnectionStatus != ConnectionStatusEnum.Disconnected)
            {
                MenuItems.Items.Add(new MenuSectionTitle("Cloud"));
                MenuItems.Items.Add(new WarningBanner()
                {
                    Header = "Not connected to the Draridex cloud",
                    Subheader = "Cloud-related features may be unavailable",
                    Icon = SymbolRegular.CloudOff24
                });
            }
        }

        /// <summary>
        /// In the condition below, &amp;&amp; binds tighter than ||. The Warnings header appears
        /// when a captive portal is detected, or when the device is authenticated and has at least
        /// one warning or blocked IP.
        /// </summary>
        private void AddWarnings()
        {
            if (deviceContextService.CurrentConnection?.Data?.CaptivePortalDetected == true ||
                deviceContextService.IsAuthenticated() && (deviceContextService.NetworkWarnings.Count > 0 || deviceContextService.BlockedIPs.Count > 0))
            {
                MenuItems.Items.Add(new MenuSectionTitle("Warnings"));

                // Captive Portal
                if (deviceContextService.CurrentConnection?.Data?.CaptivePortalDetected == true) MenuItems.Items.Add(new CaptivePortalMenuBanner());

                // These warnings requires Draridex connection
                if (!deviceContextService.IsAuthenticated()) return;
                
                // Add warnings
                foreach (NetworkWarning warning in deviceContextService.NetworkWarnings)
                {
                    MenuItems.Items.Add(new WarningBanner()
                    {
                        Header = warning.Title,
                        Subheader = warning.Description,
                        Icon = SymbolRegular.ShieldError24
                    });
                }

                // Blocked IPs
                if (deviceContextService.BlockedIPs.Count > 0)
                {
                    // All blocked IPs are shown as one banner with their count; 5 blocked IPs give
                    // "5 IPs Blocked". Clicking the banner opens or reuses the BlockedIPs window.
                    MenuItems.Items.Add(new WarningBanner()
                    {
                        Header = $"{deviceContextService.BlockedIPs.Count} IPs Blocked",
                        Subheader = "Click to view",
                        Icon = SymbolRegular.PersonWarning24,
                        Command = new DelegateCommand<object>
                        {
                            CanExecuteFunc = () => true,
                            CommandAction = (object? s) =>
                            {
                                BlockedIPsCard_Click();
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Adds one card for the cable connection, styled with the DRARIDEXBrush resource for both
        /// text and border.
        /// </summary>
        private void AddWiredConnection()
        {
            Card card = new Card()
            {
                Header = "Connected Via Ethernet",
                Icon = new SymbolIcon() { Symbol = SymbolRegular.PlugConnected24 },
                Foreground = FindResource("DRARIDEXBrush") as Brush,
                BorderBrush = FindResource("DRARIDEXBrush") as Brush,
                Margin = new Thickness(0, 8, 0, 8)

            };

            MenuItems.Items.Add(card);
        }

        /// <summary>
        /// Adds the Connected section when there is a cable connection, a Wi-Fi network, or both.
        /// The Wi-Fi item under a cable connection follows the same user setting as the Wi-Fi
        /// lists.
        /// </summary>
        private void AddConnectedNetwork()
        {
            if (deviceContextService.CurrentConnection?.Data?.HasWiredConnection == true || deviceContextService.CurrentConnection?.Data?.Network != null)
            {
                MenuItems.Items.Add(new MenuSectionTitle("Connected"));

                // Connected via a cable
                if (deviceContextService.CurrentConnection?.Data?.HasWiredConnection == true)
                {
                    AddWiredConnection();
                }
               
                // Connected via Wi-Fi
                if (deviceContextService.CurrentConnection?.Data?.Network != null &&
                    (deviceContextService.CurrentConnection?.Data?.HasWiredConnection != true || UserSettingsHelper.ShowWifiNetworksOnEthernet == true))
                    MenuItems.Items.Add(new NetworkItem(deviceContextService, deviceContextService.CurrentConnection.Data.Network));

                // Secure Lobby State
                if (SecureLobbyStateHelper.ShouldDisplay(deviceContextService.SecureLobbyState) && deviceContextService.IsAuthenticated())
                {
                    // The lobby card appears only when the device is authenticated and the helper
                    // says the state should be displayed. The Draridex IP subtitle is filled in
                    // only in the Active state and is empty otherwise. Text and border colour both
                    // come from the resource name the helper gives for the state.
                    var lobbyCard = new Card()
                    {
                        Header = new CardHeader()
                        {
                            Title = $"Secure Lobby: {SecureLobbyStateHelper.GetName(deviceContextService.SecureLobbyState)}",
                            Subtitle = deviceContextService.SecureLobbyState == SecureLobbyStateEnum.Active ? "Draridex IP: " + deviceContextService.CurrentConnection?.Data?.DraridexIp : "",
                        },
                        Icon = new SymbolIcon() { Symbol = SymbolRegular.Diversity24 },
                        Foreground = FindResource(SecureLobbyStateHelper.GetColourResourceName(deviceContextService.SecureLobbyState)) as Brush,
                        BorderBrush = FindResource(SecureLobbyStateHelper.GetColourResourceName(deviceContextService.SecureLobbyState)) as Brush,
                        Margin = new Thickness(0, 8, 0, 8)
                    };
                    MenuItems.Items.Add(lobbyCard);
                }
            }
        }

        /// <summary>
        /// An empty list adds nothing, not even the section header.
        /// </summary>
        private void AddKnownNetworks(List<Network> knownNetworks)
        {
            if (knownNetworks.Count() > 0)
            {
                // Title
                MenuItems.Items.Add(new MenuSectionTitle("Known"));

                foreach (Network net in knownNetworks)
                {
                    MenuItems.Items.Add(new NetworkItem(deviceContextService, net));
                }
            }
        }

        /// <summary>
        /// The "Connect other network" link is added even when no networks are available.
        /// UpdateMenu calls this only when it builds the Wi-Fi lists, so the link is absent under a
        /// cable connection unless the user setting allows Wi-Fi there.
        /// </summary>
        private void AddOtherNetworks(List<Network> networks)
        {
            if (networks.Count > 0)
            {
                // Title
                MenuItems.Items.Add(new MenuSectionTitle("Available"));

                foreach (Network net in networks)
                {
                    MenuItems.Items.Add(new NetworkItem(deviceContextService, net));
                }
            }

            // Connect Other
            MenuItems.Items.Add(new Hyperlink()
            {
                Content = "Connect other network",
                Margin = new Thickness(0, 8, 0, 8),
                Command = new DelegateCommand<object>
                {
                    CanExecuteFunc = () => true,
                    CommandAction = (object? s) =>
                    {
                        HiddenNetwork_Click();
                    }
                }
            });
        }

        /// <summary>
        /// The address is shown only when a device configuration exists.
        /// </summary>
        private void AddMACAddress()
        {
            if (deviceContextService.DeviceConfiguration != null)
            {
                MenuItems.Items.Add(new TextBlock()
                {
                    Text = $"Edge Wi-Fi MAC Address: {deviceContextService.DeviceConfiguration?.WifiMacAddress}",
                    Foreground = FindResource("TextFillColorSecondaryBrush") as Brush,
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    TextAlignment= TextAlignment.Center,
                    Margin = new Thickness(0, 10, 0, 10)
                });
            }
        }

        /// <summary>
        /// Configure runs on every state change, so the buttons always follow the device state. The
        /// item list is rebuilt only for the update kinds listed below. Title text already in the
        /// list changes only at the next such rebuild.
        /// </summary>
        private void OnStateChanged(object? sender, StateChangeArgs args)
        {
            Configure();

            // Update
            if (
                args.Updated == StateUpdate.Networks ||
                args.Updated == StateUpdate.KnownNetworks ||
                args.Updated == StateUpdate.CurrentConnection ||
                args.Updated == StateUpdate.NetworkWarnings ||
                args.Updated == StateUpdate.BlockedIP ||
                args.Updated == StateUpdate.DeviceConfiguration
                )
            {
                Log.Information("Updating Menu with: " + args.Updated.ToString());
                this.UpdateMenu();
            }
        }

        /// <summary>
        /// Reuses an existing Preferences window if there is one, bringing it to the front and
        /// restoring it from minimised. Otherwise it creates a new one and sets it as the
        /// application's main window.
        /// </summary>
        private void SettingsButton_Click(object sender, RoutedEventArgs e)
        {
            // Check if existing settings window created in memory
            var openWindow = MelmeZo.Helpers.WindowHelpers.IsWindowOpen<MelmeZo.UI.Settings.Preferences>();
            if (openWindow != null)
            {
                // Open the already open window and set focus
                openWindow.Activate();
                openWindow.WindowState = WindowState.Normal;
                openWindow.Topmost = true;
            }
            else
            {
                // Create a new settings window
                var preferences = new MelmeZo.UI.Settings.Preferences(deviceContextService);
                preferences.Name = "Settings";

                // Remember the new window that we opened.
                Application.Current.MainWindow = preferences;
                Application.Current.MainWindow.Show();
            }
        }

        /// <summary>
        /// Signs out only when the dialog returns exactly true. Cancel, or a null result from
        /// closing the dialog, leaves the session as it is.
        /// </summary>
        private void SignOutButton_Click(object sender, RoutedEventArgs e)
        {
            var pos = WindowHelpers.ScreenCenterPoint();
            var shouldSignout = new ReusableDialog(pos.X, pos.Y)
                .SetHeader("Sign Out")
                .SetSubheader($"Are you sure you want to sign out? You will need access to the internet to sign in again.")
                .SetCancelButtonTitle("Cancel")
                .SetConfirmButtonTitle("Sign out")
                .SetTopmost()
                .ShowUniqueDialog();

            if (shouldSignout == true)
            {
                // Deauthenticate
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.Deauthenticate, null, null);
                // The menu is hidden after the deauthenticate event is raised.
                Hide();
            }
        }

        /// <summary>
        /// A hidden network is not in the scan results, so a Network is built here from the
        /// dialog's values with an empty access point list. The password is converted from its
        /// SecureString to a plain string for the hidden-connect event (an open network sends
        /// none), and the dialog's save choice is passed along with it.
        /// </summary>
        private void HiddenNetwork_Click()
        {
            HiddenNetwork dialog = new HiddenNetwork();
            dialog.Topmost = true;
            if (dialog.ShowDialog() == true)
            {
                var net = new Network()
                {
                    SSID = dialog.NetworkName,
                    VisibleAPs = new List<AccessPoint>(),
                    SecurityType = dialog.Security
                };
                deviceContextService.NetworkEvent.CreateEvent(NetworkAction.ConnectHidden, net,
                    dialog.Security == SecurityMode.Open ? null : SecurityHelpers.SecureStringToString(dialog.Password), dialog.SaveNetwork);
            }
        }

        /// <summary>
        /// Support opens the same Preferences window as Settings and uses the same reuse logic.
        /// </summary>
        private void SupportButton_Click(object sender, RoutedEventArgs e)
        {
            // Check if existing settings window created in memory
            var openWindow = MelmeZo.Helpers.WindowHelpers.IsWindowOpen<MelmeZo.UI.Settings.Preferences>();
            if (openWindow != null)
            {
                // Open the already open window and set focus
                openWindow.Activate();
                openWindow.WindowState = WindowState.Normal;
                openWindow.Topmost = true;
            }
            else
            {
                // Create a new settings window
                var preferences = new MelmeZo.UI.Settings.Preferences(deviceContextService);
                preferences.Name = "Settings";

                // Remember the new window that we opened.
                Application.Current.MainWindow = preferences;
                Application.Current.MainWindow.Show();
            }
        }

        /// <summary>
        /// Uses the same reuse-or-create pattern as Settings, for the BlockedIPs window, and sets a
        /// new window as the application's main window.
        /// </summary>
        private void BlockedIPsCard_Click()
        {
            // Check if existing blocked IPs window created in memory
            var openWindow = MelmeZo.Helpers.WindowHelpers.IsWindowOpen<BlockedIPs>();
            if (openWindow != null)
            {
                // Open the already open window and set focus
                openWindow.Activate();
                openWindow.WindowState = WindowState.Normal;
                openWindow.Topmost = true;
            }
            else
            {
                // Create a new blocked IPs window
                BlockedIPs blocked = new BlockedIPs(deviceContextService);
                blocked.Name = "BlockedIPs";

                // Remember the new window that we opened.
                Application.Current.MainWindow = blocked;
                Application.Current.MainWindow.Show();
            }
        }
    }
}
