/*
 * The start: asks for the terms of service until they are accepted, builds the device context and
 * every service (each subscribes to the context's events in its constructor), puts the context into
 * the application resources for the XAML DataContexts, shows the tray icon, whose click opens the
 * menu, opens the socket to the device, which starts the device's initialization, and starts the
 * update checks.
 */
using System.Windows;
using Hardcodet.Wpf.TaskbarNotification;
using MelmeZo.Flask.Services;
using MelmeZo.Flask.Services.Interfaces;
using MelmeZo.Helpers;
using MelmeZo.Services;
using Microsoft.Extensions.DependencyInjection;

namespace MelmeZo
{
    public partial class App : Application
    {
        public static IServiceProvider serviceProvider = null!;

        private DeviceContextService deviceContextService = null!;
        private TaskbarIcon? trayIcon;
        private UI.MainMenu.MenuWindow? menuWindow;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            if (!UserSettingsHelper.TermsOfServiceAccepted)
            {
                if (new TermsOfService().ShowDialog() != true)
                {
                    Shutdown();
                    return;
                }
                UserSettingsHelper.TermsOfServiceAccepted = true;
            }

            deviceContextService = new DeviceContextService(Dispatcher);
            Resources["DeviceContext"] = deviceContextService;

            var systemWifiService = new SystemWifiService(deviceContextService);
            var socketService = new SocketIOService(deviceContextService);
            var autoUpdateService = new AutoUpdateService();

            serviceProvider = new ServiceCollection()
                .AddSingleton<IDeviceContextService>(deviceContextService)
                .AddSingleton<ISystemWifiService>(systemWifiService)
                .AddSingleton<INetworkManagerService>(new NetworkManagerService(deviceContextService, systemWifiService))
                .AddSingleton<IAuthenticationService>(new AuthenticationService(deviceContextService))
                .AddSingleton<INotificationService>(new NotificationService(deviceContextService))
                .AddSingleton<IUSBDeviceService>(new USBDeviceService(deviceContextService))
                .AddSingleton<IWebSocketService>(socketService)
                .AddSingleton<IAutoUpdateService>(autoUpdateService)
                .BuildServiceProvider();

            trayIcon = Current.GetIcon();
            // Built now, so the menu follows the device from the start; the tray click shows it.
            menuWindow = NewMenu();
            if (trayIcon != null)
            {
                trayIcon.TrayLeftMouseUp += (sender, args) => ShowMenu();
                trayIcon.ForceCreate(false);
            }

            // A lost socket then marks the device as disconnected.
            socketService.CanDisconnect = true;
            socketService.Connect();
            _ = systemWifiService.BeginListening();
            autoUpdateService.Start();
        }

        /// <summary>
        /// Shows the menu (one window, hidden when it loses focus; a new one once it was closed)
        /// when the device is ready for it.
        /// </summary>
        private void ShowMenu()
        {
            if (!deviceContextService.MainMenuAvailable()) return;

            menuWindow ??= NewMenu();
            menuWindow.Show();
            menuWindow.Activate();
            deviceContextService.MainMenuOpen = true;
        }

        private UI.MainMenu.MenuWindow NewMenu()
        {
            var menu = new UI.MainMenu.MenuWindow(deviceContextService);
            menu.Closed += (sender, args) => menuWindow = null;
            return menu;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            trayIcon?.Dispose();
            base.OnExit(e);
        }
    }
}
