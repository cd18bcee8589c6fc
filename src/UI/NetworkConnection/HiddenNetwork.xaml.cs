using System.Security;
using System.Windows;
using System.Windows.Controls;
using MelmeZo.Models.Network;

namespace MelmeZo.UI.NetworkConnection
{
    /// <summary>
    /// Asks for a network that is not in the scan: its name, security and password, and whether
    /// to keep it. Connect closes the dialog with true.
    /// </summary>
    public partial class HiddenNetwork : Window
    {
        public string NetworkName => NameBox.Text;
        public SecurityMode Security => SecurityBox.SelectedIndex == 0 ? SecurityMode.Open : SecurityMode.Secure;
        public SecureString Password => PasswordBox.SecurePassword;
        public bool SaveNetwork => SaveBox.IsChecked == true;

        public HiddenNetwork()
        {
            InitializeComponent();
        }

        private void SecurityBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PasswordPanel != null)
                PasswordPanel.Visibility = Security == SecurityMode.Secure ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ConnectButton_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(NetworkName))
                DialogResult = true;
        }
    }
}
