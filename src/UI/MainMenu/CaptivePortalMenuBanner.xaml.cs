/*
 * Provides a menu banner card whose always-executable command, when clicked, opens the captive
 * portal page in the system's default browser.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using MelmeZo.Helpers;
using Wpf.Ui.Controls;

namespace MelmeZo.UI.MainMenu
{
    /// <summary>
    /// Interaction logic for CaptivePortalMenuBanner.xaml
    /// </summary>
    public partial class CaptivePortalMenuBanner : UserControl
    {
        public CaptivePortalMenuBanner()
        {
            InitializeComponent();
            CardAction.Command = new DelegateCommand<object>
            {
                CanExecuteFunc = () => true,
                CommandAction = (s) => {OpenPortal(); }
            };
        }

        private void OpenPortal()
        {
            // UseShellExecute makes the URL open with the system's default handler instead of
            // being treated as an executable.
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = "http://detectportal.example",
                UseShellExecute = true
            };
            Process.Start(startInfo);
        }
    }
}
