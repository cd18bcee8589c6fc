/*
 * Sets the sign-in button's label and enabled state from the current connection. A click brings an
 * already open LoginUser window forward, or opens a new one with this control's device context.
 * Nothing here calls Update, so the label changes only when other code calls it.
 */
using System.Windows;
using System.Windows.Controls;
using MelmeZo.Helpers;
using MelmeZo.Models.Network;
using MelmeZo.Services;

namespace MelmeZo.UI.MainMenu.Components;

/// <summary>
/// The sign-in counterpart of ActivateButton: enabled once the device has a usable connection, it
/// opens the sign-in window, or brings forward the one already open.
/// </summary>
public partial class LoginButton : UserControl
{
    private IDeviceContextService deviceContextService;
    public LoginButton()
    {
        InitializeComponent();
        // DataContext must already hold the device context here: any other type makes the cast
        // throw, and a null DataContext leaves the field null, so Update throws later.
        deviceContextService = (IDeviceContextService)DataContext;
    }

    public void Update()
    {
        Button.Visibility = Visibility.Visible;
        // A null connection record is caught here first, so the captive-portal check below never
        // reads null Data.
        if (deviceContextService.CurrentConnection.Data == null
            || deviceContextService.ConnectionStatus != ConnectionStatusEnum.Connected)
        {
            Button.IsEnabled = false;
            Button.Content = "Connect to a network to sign in";
        }
        else if (deviceContextService.CurrentConnection.Data.CaptivePortalDetected)
        {
            Button.IsEnabled = false;
            Button.Content = "Complete captive portal to sign in";
        }
        else
        {
            Button.IsEnabled = true;
            Button.Content = "Sign In";
        }
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        var existingWindow = WindowHelpers.IsWindowOpen<LoginUser>();
        if (existingWindow != null)
        {
            Application.Current.MainWindow = existingWindow;
            Application.Current.MainWindow.Activate();
            // Topmost is set here and never cleared, so the window stays above other windows.
            Application.Current.MainWindow.Topmost = true;
        }
        else
        {
            var window = new LoginUser(deviceContextService);
            Application.Current.MainWindow = window;
            Application.Current.MainWindow.Show();
        }
    }
}
