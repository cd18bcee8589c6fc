using System.Windows;
using MelmeZo.Helpers;

namespace MelmeZo.Components
{
    /// <summary>
    /// A confirm/cancel dialog centred on a given point; the setters return the dialog so calls
    /// chain. Confirm gives true, cancel or close false.
    /// </summary>
    public partial class ReusableDialog : Window
    {
        private readonly Point center;

        public ReusableDialog(double x, double y)
        {
            InitializeComponent();
            center = new Point(x, y);
        }

        public ReusableDialog SetHeader(string header) { HeaderText.Text = header; Title = header; return this; }
        public ReusableDialog SetSubheader(string subheader) { SubheaderText.Text = subheader; return this; }
        public ReusableDialog SetConfirmButtonTitle(string title) { ConfirmButton.Content = title; return this; }
        public ReusableDialog SetCancelButtonTitle(string title) { CancelButton.Content = title; return this; }
        public ReusableDialog SetTopmost() { Topmost = true; return this; }

        /// <summary>
        /// Shows the dialog unless another ReusableDialog is already open; then it returns null.
        /// </summary>
        public bool? ShowUniqueDialog()
        {
            if (Application.Current.Windows.OfType<ReusableDialog>().Any(dialog => dialog != this && dialog.IsVisible))
                return null;
            return ShowDialog();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Left = center.X - ActualWidth / 2;
            Top = center.Y - ActualHeight / 2;
        }

        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
