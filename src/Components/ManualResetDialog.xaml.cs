using System.Windows;

namespace MelmeZo.Components
{
    /// <summary>
    /// Asks for the device's reset code, centred on a given point. Reset closes it with true and
    /// the code in ResetToken.
    /// </summary>
    public partial class ManualResetDialog : Window
    {
        private readonly Point center;

        public string? ResetToken { get; set; }

        public ManualResetDialog(double x, double y)
        {
            InitializeComponent();
            center = new Point(x, y);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Left = center.X - ActualWidth / 2;
            Top = center.Y - ActualHeight / 2;
        }

        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(ResetCodeBox.Text)) return;
            ResetToken = ResetCodeBox.Text.Trim();
            DialogResult = true;
        }
    }
}
