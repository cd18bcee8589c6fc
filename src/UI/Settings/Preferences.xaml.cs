/*
 * A settings window that makes the device context service its DataContext and opens on the
 * "general" page, passing the service along, once the navigation view has loaded. Menu entries are
 * shown or hidden from the sign-in and device state at construction. They are not recomputed
 * later. When the user is signed in at that point, it raises requests for known networks, the user
 * list and a licence check.
 */
using MelmeZo.Events.Actions;
using MelmeZo.Helpers;
using MelmeZo.Models.Device;
using MelmeZo.Services;
using System.Windows;
using Wpf.Ui.Controls.Navigation;
using Wpf.Ui.Controls.Window;

namespace MelmeZo.UI.Settings
{
    public partial class Preferences : FluentWindow
    {
        private readonly IDeviceContextService deviceContextService;
        public bool HasLicense { get; set; } = false;
        public Preferences(IDeviceContextService deviceContextService)
        {
            InitializeComponent();
            this.deviceContextService = deviceContextService;
            DataContext = deviceContextService;
            UpdateNavigationItems();

            // Navigation waits for the navigation view's Loaded event instead of running in the
            // constructor.
            RootNavigation.Loaded += RootNavigationOnLoaded;
            this.PositionToCenterScreen();

            // When the user is not signed in, no requests are raised.
            if (deviceContextService.IsAuthenticated())
            {
                deviceContextService.NetworkEvent.CreateEvent(NetworkAction.ListKnown);
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.ListUsers);
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.CheckLicense);
            }
        }

        private void RootNavigationOnLoaded(object sender, RoutedEventArgs e)
        {
            if (RootNavigation is NavigationView navigationView)
            {
                navigationView.Navigate("general", deviceContextService);
            }
        }

        private void UpdateNavigationItems()
        {
            bool isAuthenticated = deviceContextService.IsAuthenticated();

            // Networks and Computers appear only when authenticated. Manage is hidden only when
            // DeviceState is Error.
            NetworksItem.Visibility = isAuthenticated ? Visibility.Visible : Visibility.Collapsed;
            ComputersItem.Visibility = isAuthenticated ? Visibility.Visible : Visibility.Collapsed;
            ManageItem.Visibility = deviceContextService.DeviceState != DeviceStateEnum.Error ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
