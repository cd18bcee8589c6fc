/*
 * Shows the terms of service from an app resource in an embedded browser inside a dialog. Accept
 * sets DialogResult to true and Decline sets it to false. Once the first navigation has finished,
 * every later navigation is cancelled, so links inside the terms cannot replace the page.
 */
using System.Windows;
using System.Windows.Navigation;
using MelmeZo.Helpers;
using Wpf.Ui.Appearance;

namespace MelmeZo
    {
    /// <summary>
    /// Interaction logic for TermsOfService.xaml
    /// </summary>
    public partial class TermsOfService
        {
        public TermsOfService()
            {
            InitializeComponent();
            InitializeUi();
            WindowHelpers.PositionToCenterScreen(this);

            // The cancelling Navigating handler is attached only after this first load; attached
            // earlier, it would cancel the NavigateToString call itself.
            WebBrowser.Navigated += BrowserFinishedNavigating;
            WebBrowser.NavigateToString(AppResources.termsofservice);
            }

        private void InitializeUi()
            {
            // The Mica backdrop is applied once the window has loaded, not in the constructor.
            Loaded += (sender, args) => { Watcher.Watch(this, Wpf.Ui.Appearance.BackgroundType.Mica, true, true); };
            }

        private void DeclineButton_Click(object sender, RoutedEventArgs e)
            {
            // Setting DialogResult closes a window that was opened with ShowDialog.
            DialogResult = false;
            }

        private void AcceptButton_Click(object sender, RoutedEventArgs e)
            {
            DialogResult = true;
            }

        private void BrowserNavigating(object sender, NavigatingCancelEventArgs e)
            {
            e.Cancel = true;
            }

        private void BrowserFinishedNavigating(object sender, NavigationEventArgs e)
            {
            WebBrowser.Navigating += BrowserNavigating;
            }
        }
    }
