/*
 * Builds a popup menu, anchored to the bottom-right of the work area, that shows account actions
 * and a grouped list of wireless networks. The constructor applies the Mica background and
 * positions the window. It then picks one of four button layouts through Configure and subscribes
 * to the device context service's state-change event, unsubscribing again on Closed. Configure
 * sets button visibility and stores a title and subtitle in fields that UpdateMenu reads when it
 * rebuilds the WifiAPs list, so Configure has to run before each rebuild. Updates to networks, the
 * current connection or warnings trigger a full rebuild, and the window hides itself whenever it
 * loses focus.
 */
using MelmeZo.Components;
using MelmeZo.Events; using MelmeZo.Events.Actions;
using MelmeZo.Events.EventArgs;
using MelmeZo.Flask; using MelmeZo.UI.NetworkConnection;
using MelmeZo.Helpers;
using MelmeZo.Models.Device; using MelmeZo.Models.Network;
using MelmeZo.Services;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Brush = System.Windows.Media.Brush;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace MelmeZo
{
    public partial class MenuWindow : Wpf.Ui.Controls.UiWindow
    {
        /// <summary>
        /// Heading shown at the top of the network list. Each Configure branch sets it, and it is
        /// null in the signed-in layout, where UpdateMenu adds no heading block.
        /// </summary>
        private string MenuTitleText;
        /// <summary>
        /// Text shown under the heading. It is null in the signed-in layout, where UpdateMenu skips
        /// the subtitle block.
        /// </summary>
        private string MenuSubtitleText;
        /// <summary>
        /// Supplies device state, user, connection and network data, and the events used to request
        /// sign-out and network connections. It is passed on to every window this menu opens.
        /// </summary>
        private readonly IDeviceContextService deviceContextService;

        /// <summary>
        /// Order matters here: InitializeComponent must run before InitializeUi,
        /// AdjustWindowPosition and Configure, because they use XAML-named elements and the Height
        /// and Width set by the markup.
        /// </summary>
        public MenuWindow(IDeviceContextService deviceContextService)
        {
            this.deviceContextService = deviceContextService;

            // By default, window is transparent with blur, so we need to force a background.
            Wpf.Ui.Appearance.Background.Apply(
                this
                , Wpf.Ui.Appearance.BackgroundType.Mica
                , forceBackground: true
            );

            InitializeComponent();
            InitializeUi();
            AdjustWindowPosition();

            // Removes the standard title bar so only the window's own content is drawn.
            Wpf.Ui.Interop.UnsafeNativeMethods.RemoveWindowTitlebar(this);

            // Sets the first button layout and heading text before any state change arrives.
            Configure();

            // The handler is removed when the window closes, so a closed window is not kept
            // reachable by the service.
            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            Closed += (sender, e) => deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }

        private void InitializeUi()
        {
            // Theme watching is deferred until Loaded, after the window exists on screen.
            Loaded += delegate (object sender, RoutedEventArgs args) {
                Wpf.Ui.Appearance.Watcher.Watch(this, Wpf.Ui.Appearance.BackgroundType.Mica, true, true);
            };

            // The label is built from the running application's version.
            VersionLabel.Text = "Draridex Client " + StringHelpers.GetApplicationVersion();
        }

        /// <summary>
        /// Hides rather than closes when focus leaves. Closed is not raised, so the same instance,
        /// its state-change subscription and its list stay alive for the next time the menu is
        /// shown.
        /// </summary>
        private void Window_Deactivated(object sender, System.EventArgs e)
        {
            GetWindow(this).Hide();
        }

        private void Configure()
        {
            // Checks run in priority order: error first, then missing activation, then missing
            // user. Only a device that is not in error, is activated and has user data gets the
            // signed-in layout; for example, an activated device with User.Data null lands in
            // ConfigureSignedOut.
            if (deviceContextService.DeviceState == DeviceStateEnum.Error) { ConfigureError(); }
            else if (!deviceContextService.IsActivated()) { ConfigureNotActivated(); }
            else if (deviceContextService.User.Data == null) { ConfigureSignedOut(); }
            else { ConfigureSignedIn(); }
        }

        /// <summary>
        /// Error layout: only Support is visible, and it is explicitly enabled. The subtitle points
        /// to the network list, which UpdateMenu still builds in this state.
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
        /// Signed-in layout: only Sign Out and Settings are visible. Clearing both texts makes
        /// UpdateMenu leave out the heading and subtitle blocks entirely.
        /// </summary>
        private void ConfigureSignedIn()
        {
            SignInButton.Visibility = Visibility.Collapsed;
            ActivateButton.Visibility = Visibility.Collapsed;
            SupportButton.Visibility = Visibility.Collapsed;
            SignOutButton.Visibility = Visibility.Visible;
            SettingsButton.Visibility = Visibility.Visible;
            MenuTitleText = null;
            MenuSubtitleText = null;
        }

        private void ConfigureSignedOut()
        {
            SignInButton.Visibility = Visibility.Visible;
            // Sign In stays visible but is enabled only when there is connection data and the
            // status is Connected. With data present but a status other than Connected, the button
            // is disabled and its label asks the user to connect.
            SignInButton.IsEnabled = deviceContextService.CurrentConnection.Data != null && deviceContextService.ConnectionStatus == ConnectionStatusEnum.Connected;
            SignInButton.Content = (deviceContextService.CurrentConnection.Data != null && deviceContextService.ConnectionStatus == ConnectionStatusEnum.Connected) ? "Sign In" : "Connect to a network to sign in";
            SignOutButton.Visibility = Visibility.Collapsed;
            SettingsButton.Visibility = Visibility.Collapsed;
            ActivateButton.Visibility = Visibility.Collapsed;
            SupportButton.Visibility = Visibility.Collapsed;
            MenuTitleText = "Sign in to Draridex.";
            // Uses a null-conditional on CurrentConnection, but the lines above already dereference
            // CurrentConnection.Data without one.
            if (deviceContextService.CurrentConnection?.Data != null)
            {
                // The subtitle checks only for connection data, not the Connected status that the
                // button uses.
                MenuSubtitleText = $"You're connected to {deviceContextService.CurrentConnection.Data.ConnectionName}. You're ready to sign in.";
            }
            else
            {
                MenuSubtitleText = "Connect to a network below to sign in.";
            }
        }

        /// <summary>
        /// Mirrors the signed-out layout, with Activate in place of Sign In and the same
        /// has-data-and-Connected test deciding whether it is enabled.
        /// </summary>
        private void ConfigureNotActivated()
        {
            ActivateButton.Visibility = Visibility.Visible;
            ActivateButton.IsEnabled = deviceContextService.CurrentConnection.Data != null && deviceContextService.ConnectionStatus == ConnectionStatusEnum.Connected;
            ActivateButton.Content = (deviceContextService.CurrentConnection.Data != null && deviceContextService.ConnectionStatus == ConnectionStatusEnum.Connected) ? "Activate Device" : "Connect to a network to activate";
            SignInButton.Visibility = Visibility.Collapsed;
            SignOutButton.Visibility = Visibility.Collapsed;
            SettingsButton.Visibility = Visibility.Collapsed;
            SupportButton.Visibility = Visibility.Collapsed;
            MenuTitleText = "Let's activate this device.";
            if (deviceContextService.CurrentConnection?.Data != null)
            {
                MenuSubtitleText = $"You're connected to {deviceContextService.CurrentConnection.Data.ConnectionName}. You're ready to activate.";
            }
            else
            {
                MenuSubtitleText = "Connect to a network below to get started.";
            }
        }

        /// <summary>
        /// Places the window in the bottom-right corner of the work area, which is the screen minus
        /// the taskbar, with a 12-unit gap on each side. For a work area whose bottom is at 1040
        /// and right edge at 1920, a 400 x 600 window gets Top = 1040 - 600 - 12 = 428 and Left =
        /// 1920 - 400 - 12 = 1508.
        /// </summary>
        private void AdjustWindowPosition()
        {
            System.Windows.Rect workingArea = System.Windows.SystemParameters.WorkArea;
            double top = workingArea.Bottom - Height - 12;
            double left = workingArea.Right - Width - 12;
            Top = top;
            Left = left;
        }


        /// <summary>
        /// Rebuilds the whole list on each call in this order: heading, subtitle, warnings, secure
        /// lobby card, Connected, Known, Available, the other-network link and the MAC line.
        /// </summary>
        private void UpdateMenu()
        {
            // Refreshes MenuTitleText and MenuSubtitleText so the blocks below use current text.
            Configure();
            WifiAPs.Items.Clear();
            // The loading view appears only while a scan is running and nothing has been found
            // yet. Once at least one network is known, results are shown even while scanning
            // continues.
            if (deviceContextService.NetworkScanInProgress && deviceContextService.Networks.Count == 0)
            {
                WifiAPsContainer.Visibility = Visibility.Collapsed;
                WifiAPsLoadingScreen.Visibility = Visibility.Visible;
            }
            else
            {
                WifiAPsContainer.Visibility = Visibility.Visible;
                WifiAPsLoadingScreen.Visibility = Visibility.Collapsed;
                if (MenuTitleText != null)
                {
                    TextBlock titleBlock = new()
                    {
                        Text = MenuTitleText,
                        Foreground = (Brush)FindResource("TextFillColorPrimaryBrush"),
                        FontSize = 18.0,
                        FontWeight = FontWeights.DemiBold,
                        Margin = new Thickness(0.0, 0.0, 0.0, 4.0)
                    };
                    WifiAPs.Items.Add(titleBlock);
                }
                if (MenuSubtitleText != null)
                {
                    TextBlock bodyBlock = new()
                    {
                        Text = MenuSubtitleText,
                        FontSize = 12.0,
                        Foreground = (Brush)FindResource("TextFillColorSecondaryBrush"),
                        TextWrapping = TextWrapping.Wrap,
                        Margin = new Thickness(0.0, 0.0, 0.0, 8.0)
                    };
                    WifiAPs.Items.Add(bodyBlock);
                }
                // Warnings appear only for an authenticated user with at least one warning, and
                // each warning becomes an amber card headed by its title.
                if (deviceContextService.IsAuthenticated() && deviceContextService.NetworkWarnings.Count > 0)
                {
                    WifiAPs.Items.Add(new TextBlock()
                    {
                        Foreground = (Brush)FindResource("TextFillColorPrimaryBrush"),
                        Text = "Warnings",
                        FontSize = 14.0,
                        FontWeight = FontWeights.DemiBold,
                        Margin = new Thickness(0.0, 8.0, 0.0, 8.0)
                    });

                    foreach (NetworkWarning warning in deviceContextService.NetworkWarnings)
                    {
                        Wpf.Ui.Controls.CardControl card = new()
                        {
                            Header = warning.Title,
                            Icon = Wpf.Ui.Common.SymbolRegular.Warning28,
                            IconForeground = (Brush)FindResource("PaletteAmberBrush"),
                            BorderBrush = (Brush)FindResource("PaletteAmberBrush"),
                            Margin = new Thickness(0.0, 0.0, 0.0, 8.0)
                        };
                        WifiAPs.Items.Add(card);
                    }
                }
                // Sorts strongest signal first and wraps each network in a NetworkItem control.
                // The query is deferred and enumerated once by the loop below, so every group
                // keeps this order.
                IEnumerable<NetworkItem> networks = from net in deviceContextService.Networks
                                                    orderby net.SignalStrength descending
                                                    select new NetworkItem(deviceContextService, net);
                NetworkItem connectedNetwork = null;
                List<NetworkItem> knownNetworks = new List<NetworkItem>();
                List<NetworkItem> otherNetworks = new List<NetworkItem>();

                foreach (NetworkItem item in networks)
                {
                    // A network whose SSID matches the current connection fills the Connected slot
                    // and is kept out of the other groups. If several scanned entries share that
                    // SSID, each overwrites the last, so the weakest one is shown.
                    if (deviceContextService.CurrentConnection?.Data?.Network != null &&
                        deviceContextService.CurrentConnection.Data.Network.SSID == item.network.SSID)
                    {
                        connectedNetwork = item;
                        continue;
                    }

                    // Every other network lands in exactly one of the two lists, chosen by its
                    // Known flag.
                    if (item.network.Known)
                        knownNetworks.Add(item);
                    else
                        otherNetworks.Add(item);
                }
                // The lobby card is added only when a lobby state exists and the helper says to
                // display it. Its name and its colour resource both come from the same helper.
                if (deviceContextService.SecureLobbyState != null &&
                    SecureLobbyStateHelper.ShouldDisplay(deviceContextService.SecureLobbyState))
                {
                    Wpf.Ui.Controls.CardControl card = new Wpf.Ui.Controls.CardControl
                    {
                        Header = $"Secure Lobby: {SecureLobbyStateHelper.GetName(deviceContextService.SecureLobbyState)}",
                        Icon = Wpf.Ui.Common.SymbolRegular.LockClosed28,
                        IconForeground = (Brush)FindResource(SecureLobbyStateHelper.GetColourResourceName(deviceContextService.SecureLobbyState)),
                        BorderBrush = (Brush)FindResource(SecureLobbyStateHelper.GetColourResourceName(deviceContextService.SecureLobbyState)),
                        Margin = new Thickness(0.0, 8.0, 0.0, 8.0),
                    };
                    WifiAPs.Items.Add(card);
                }

                if (connectedNetwork != null)
                {
                    WifiAPs.Items.Add(new TextBlock()
                    {
                        Text = "Connected",
                        Foreground = (Brush)FindResource("TextFillColorSecondaryBrush"),
                        FontSize = 14.0,
                        FontWeight = FontWeights.DemiBold,
                        Margin = new Thickness(0.0, 8.0, 0.0, 8.0)
                    });
                    WifiAPs.Items.Add(connectedNetwork);
                }
                if (knownNetworks.Count() > 0)
                {
                    WifiAPs.Items.Add(new TextBlock()
                    {
                        Text = "Known",
                        Foreground = (Brush)FindResource("TextFillColorSecondaryBrush"),
                        FontSize = 14.0,
                        FontWeight = FontWeights.DemiBold,
                        Margin = new Thickness(0.0, 8.0, 0.0, 8.0)
                    });
                    foreach (NetworkItem item in knownNetworks)
                    {
                        WifiAPs.Items.Add(item);
                    }
                }
                if (otherNetworks.Count > 0)
                {
                    WifiAPs.Items.Add(new TextBlock()
                    {
                        Text = "Available",
                        Foreground = (Brush)FindResource("TextFillColorSecondaryBrush"),
                        FontSize = 14.0,
                        FontWeight = FontWeights.DemiBold,
                        Margin = new Thickness(0.0, 8.0, 0.0, 8.0)
                    });
                    foreach (NetworkItem item in otherNetworks)
                    {
                        WifiAPs.Items.Add(item);
                    }
                }
                // This link is always appended, even when there are no networks, so a network that
                // is missing from the scan can still be joined through HiddenNetwork_Click.
                Wpf.Ui.Controls.Hyperlink button = new()
                {
                    Content = "Connect other network",
                    Margin = new Thickness(0.0, 8.0, 0.0, 8.0),
                    Command = new DelegateCommand<object>
                    {
                        CanExecuteFunc = () => true,
                        CommandAction = delegate (object s)
                        {
                            HiddenNetwork_Click();
                        }
                    }
                };
                WifiAPs.Items.Add(button);
                // The MAC address footer appears only once the device configuration is loaded.
                if (deviceContextService.DeviceConfiguration != null)
                {
                    WifiAPs.Items.Add(new TextBlock()
                    {
                        Text = "Edge MAC Address: " + deviceContextService.DeviceConfiguration.WifiMacAddress,
                        Foreground = (Brush)FindResource("TextFillColorSecondaryBrush"),
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        TextAlignment = TextAlignment.Center,
                        Margin = new Thickness(0.0, 10.0, 0.0, 10.0)
                    });
                }

                // Asks for a fresh render and layout pass after the items have been replaced.
                WifiAPs.InvalidateVisual();
                WifiAPs.InvalidateArrange();

                InvalidateArrange();
            }
        }

        /// <summary>
        /// Configure runs on every state change so the buttons follow device, activation and user
        /// changes. The list is rebuilt only for network, connection or warning updates, so after a
        /// sign-in, for example, the buttons change while the list keeps the heading it was last
        /// built with.
        /// </summary>
        private void OnStateChanged(object sender, StateChangeArgs args)
        {
            Configure();
            if (args.Updated == StateUpdate.Networks ||
                args.Updated == StateUpdate.CurrentConnection ||
                args.Updated == StateUpdate.NetworkWarnings)
            {
                UpdateMenu();
            }
        }

        private void SettingsButton_Click(object sender, RoutedEventArgs e)
        {
            // Reuses an open preferences window by raising and restoring it. Otherwise it creates
            // one, makes it the application's main window and shows it.
            Window existingWindow = WindowHelpers.IsWindowOpen<UI.Settings.Preferences>();
            if (existingWindow != null)
            {
                existingWindow.Activate();
                existingWindow.WindowState = WindowState.Normal;
                existingWindow.Topmost = true;
            }
            else
            {
                UI.Settings.Preferences preferencesWindow = new UI.Settings.Preferences(deviceContextService)
                {
                    Name = "Settings"
                };
                System.Windows.Application.Current.MainWindow = preferencesWindow;
                System.Windows.Application.Current.MainWindow.Show();
            }
        }

        private void SignOutButton_Click(object sender, RoutedEventArgs e)
        {
            // The confirmation dialog is centred on the screen. A null result counts as false
            // through GetValueOrDefault, so only an explicit confirm raises the deauthenticate
            // event and hides the menu.
            System.Windows.Point point = WindowHelpers.ScreenCenterPoint();
            ReusableDialog dialog = new ReusableDialog(point.X, point.Y);
            dialog
                .SetHeader("Sign Out")
                .SetSubheader("Are you sure you want to sign out? You will need access to the internet to sign in again.")
                .SetCancelButtonTitle("Cancel")
                .SetConfirmButtonTitle("Sign out");
            bool result = dialog.ShowUniqueDialog().GetValueOrDefault();
            if (result)
            {
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.Deauthenticate, null, null);
                this.Hide();
            }
        }

        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            // Brings an existing sign-in window forward, or creates one. Either way it becomes the
            // application's main window and is set topmost only in the reuse path.
            Window existingWindow = WindowHelpers.IsWindowOpen<LoginUser>();
            if (existingWindow != null)
            {
                System.Windows.Application.Current.MainWindow = existingWindow;
                System.Windows.Application.Current.MainWindow.Activate();
                System.Windows.Application.Current.MainWindow.Topmost = true;
            }
            else
            {
                LoginUser loginWindow = new LoginUser(deviceContextService);
                System.Windows.Application.Current.MainWindow = loginWindow;
                System.Windows.Application.Current.MainWindow.Show();
            }
        }

        private void ActivateButton_Click(object sender, RoutedEventArgs e)
        {
            // Same reuse-or-create pattern as sign-in, applied to the activation window.
            Window existingWindow = WindowHelpers.IsWindowOpen<ActivateDevice>();
            if (existingWindow != null)
            {
                System.Windows.Application.Current.MainWindow = existingWindow;
                System.Windows.Application.Current.MainWindow.Activate();
                System.Windows.Application.Current.MainWindow.Topmost = true;
            }
            else
            {
                ActivateDevice activateWindow = new ActivateDevice(deviceContextService);
                System.Windows.Application.Current.MainWindow = activateWindow;
                System.Windows.Application.Current.MainWindow.Show();
            }
        }

        private void HiddenNetwork_Click()
        {
            HiddenNetwork hidden = new HiddenNetwork();
            // Only an explicit true from the modal prompt sends a Connect event. The event carries
            // a new Network built from the entered name and security type, along with the password
            // and the save choice.
            if (hidden.ShowDialog() == true)
            {
                // A hidden network is not in the scan, so it has no access points. The password is
                // turned into a plain string for the event.
                deviceContextService.NetworkEvent.CreateEvent(NetworkAction.Connect, new Network
                {
                    SSID = hidden.NetworkName,
                    VisibleAPs = new List<AccessPoint>(),
                    SecurityType = hidden.Security,
                }, SecurityHelpers.SecureStringToString(hidden.Password), hidden.SaveNetwork);
            }
        }

        private void SupportButton_Click(object sender, RoutedEventArgs e)
        {
            // Behaves exactly like SettingsButton_Click, so the error layout's Support button
            // opens the same preferences window.
            Window existingWindow = WindowHelpers.IsWindowOpen<UI.Settings.Preferences>();
            if (existingWindow != null)
            {
                existingWindow.Activate();
                existingWindow.WindowState = WindowState.Normal;
                existingWindow.Topmost = true;
            }
            else
            {
                UI.Settings.Preferences preferencesWindow = new UI.Settings.Preferences(deviceContextService)
                {
                    Name = "Settings"
                };
                System.Windows.Application.Current.MainWindow = preferencesWindow;
                System.Windows.Application.Current.MainWindow.Show();
            }
        }
    }
}
