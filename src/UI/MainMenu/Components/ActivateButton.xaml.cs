/*
 * A WPF control whose button shows whether the device can be activated and opens the activation
 * window. Update sets the button's text and enabled state from the device context service, read
 * from the DataContext in the constructor. A click reuses an open activation window or creates
 * one, making it the application's main window.
 */
using System.Windows;
using System.Windows.Controls;
using MelmeZo.Helpers;
using MelmeZo.Models.Device;
using MelmeZo.Models.Network;
using MelmeZo.Services;

namespace MelmeZo.UI.MainMenu.Components;

/// <summary>
/// Interaction logic for ActivateButton.xaml
/// </summary>
public partial class ActivateButton : UserControl
{
    private IDeviceContextService deviceContextService;
    public ActivateButton()
    {
        InitializeComponent();
        // The service is read once here, so a DataContext assigned later is not picked up.
        deviceContextService = (IDeviceContextService)DataContext;
    }

    public void Update()
    {
        Button.Visibility = Visibility.Visible;
        // Checked first so the captive-portal branch only reads Data when it is non-null.
        if (deviceContextService.CurrentConnection.Data == null
            || deviceContextService.ConnectionStatus != ConnectionStatusEnum.Connected)
        {
            Button.IsEnabled = false;
            Button.Content = "Connect to a network to activate";
        }
        else if (deviceContextService.CurrentConnection.Data.CaptivePortalDetected)
        {
            Button.IsEnabled = false;
            Button.Content = "Complete captive portal to activate";
        }
        else
        {
            Button.IsEnabled = true;
            Button.Content = "Activate";
        }
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        var existingWindow = WindowHelpers.IsWindowOpen<ActivateDevice>();
        // Brings an open activation window forward instead of opening a second one.
        if (existingWindow != null)
        {
            Application.Current.MainWindow = existingWindow;
            Application.Current.MainWindow.Activate();
            Application.Current.MainWindow.Topmost = true;
        }
        else
        {
            // The new window receives the same service instance this control uses.
            var window = new ActivateDevice(deviceContextService);
            Application.Current.MainWindow = window;
            Application.Current.MainWindow.Show();
        }
    }
}
