/*
 * The start: builds the device context and every service (each subscribes to the context's
 * events in its constructor), puts the context into the application resources for the XAML
 * DataContexts, shows the tray icon and opens the socket to the device, which starts the
 * device's initialization.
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

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            deviceContextService = new DeviceContextService(Dispatcher);
            Resources["DeviceContext"] = deviceContextService;

            var systemWifiService = new SystemWifiService(deviceContextService);
            var socketService = new SocketIOService(deviceContextService);

            serviceProvider = new ServiceCollection()
                .AddSingleton<IDeviceContextService>(deviceContextService)
                .AddSingleton<ISystemWifiService>(systemWifiService)
                .AddSingleton<INetworkManagerService>(new NetworkManagerService(deviceContextService, systemWifiService))
                .AddSingleton<IAuthenticationService>(new AuthenticationService(deviceContextService))
                .AddSingleton<INotificationService>(new NotificationService(deviceContextService))
                .AddSingleton<IUSBDeviceService>(new USBDeviceService(deviceContextService))
                .AddSingleton<IWebSocketService>(socketService)
                .BuildServiceProvider();

            trayIcon = Current.GetIcon();
            trayIcon?.ForceCreate(false);

            // A lost socket then marks the device as disconnected.
            socketService.CanDisconnect = true;
            socketService.Connect();
            _ = systemWifiService.BeginListening();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            trayIcon?.Dispose();
            base.OnExit(e);
        }
    }
}
