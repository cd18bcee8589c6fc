/*
 * Backs the general settings: launching at sign-in, system Wi-Fi management,
 * connection-interruption notifications, and a manual update check. The update and notification
 * services are resolved from App.serviceProvider. The constructor sets each checkbox from stored
 * state: the startup box from the per-user Run registry key, and the other two from
 * UserSettingsHelper. Each checked or unchecked handler writes its setting straight back, so there
 * is no separate save step.
 */
using MelmeZo.Components;
using MelmeZo.Events;
using MelmeZo.Events.Actions;
using Microsoft.Win32;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;
using MelmeZo.Services;
using MelmeZo.Helpers;
using MelmeZo.Flask.Services;
using MelmeZo.Flask.Services.Interfaces;
using System;
using MelmeZo.Events.EventArgs;

namespace MelmeZo.UI.Settings
{
    /// <summary>
    /// Interaction logic for GeneralPreferencePage.xaml
    /// </summary>
    public partial class GeneralPreferencePage : Page
    {
        private IAutoUpdateService autoUpdateService;
        private INotificationService notificationService;

        public GeneralPreferencePage()
        {
            InitializeComponent();
            autoUpdateService = App.serviceProvider.GetRequiredService<IAutoUpdateService>();
            notificationService = App.serviceProvider.GetRequiredService<INotificationService>();
            
            // Field initializers run before the constructor body, so RegistryKey and pathToApp are
            // already set when this reads the startup state.
            OpenAtStartupCheckbox.IsChecked = GetLaunchAtStartupState();
            SystemWifiManagementCheckbox.IsChecked = UserSettingsHelper.SystemWifiManagement;
            InterruptionNotificationCheckbox.IsChecked = UserSettingsHelper.AllowConnectionInterruptionNotifications;
        }

        /// <summary>
        /// The key is opened writable (second argument true), which SetValue and DeleteValue in the
        /// checkbox handlers require.
        /// </summary>
        private RegistryKey RegistryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
        /// <summary>
        /// Built from the expanded environment variable; for example, "C:\Program Files (x86)"
        /// becomes "C:\Program Files (x86)" followed by the fixed folder and executable name.
        /// </summary>
        private string pathToApp = Environment.ExpandEnvironmentVariables("%ProgramFiles(x86)%") + "\\Draridex\\Draridex.exe";

        public bool GetLaunchAtStartupState()
        {
            // Reports enabled only when the value exists, is a string and matches pathToApp
            // exactly with case-sensitive comparison; an entry pointing anywhere else reads as
            // off.
            if (RegistryKey.GetValue("Draridex") is string value)
            {
                return value == pathToApp;
            }

            return false;
        }

        private void OpenAtStartupCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            // Overwrites any value already stored under that name with the current install path.
            RegistryKey.SetValue("Draridex", pathToApp);
        }

        private void OpenAtStartupCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            RegistryKey.DeleteValue("Draridex");
        }

        private void OpenAtStartupCard_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool; flipping it raises the checkbox's Checked or Unchecked
            // event, the same path as clicking the box itself.
            OpenAtStartupCheckbox.IsChecked = !OpenAtStartupCheckbox.IsChecked;
        }

        private void SystemWifiManagementCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            UserSettingsHelper.SystemWifiManagement = true;
        }

        private void SystemWifiManagementCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            UserSettingsHelper.SystemWifiManagement = false;
        }

        /// <summary>
        /// Checks for updates when link is clicked. If an update is
        /// available, creates a popup window to handle the update.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void CheckForUpdateLink_Click(object sender, RoutedEventArgs e)
        {
            // Prevent spam-clicking
            CheckForUpdateLink.IsEnabled = false;

            // The link is re-enabled after the try/catch, so a failed check does not leave it
            // disabled. A false result posts an "up-to-date" notification, a true result posts
            // nothing here, and an exception posts its own message.
            try
            {
                // Check for update
                var successfulCheck = await autoUpdateService.CheckForUpdate();

                if (successfulCheck == false)
                {
                    var args = new NotificationArgs()
                    {
                        Message = "Everything is up-to-date! No new updates available at this time.",
                    };

                    notificationService.Notify(args);
                }
            }
            catch (Exception ex)
            {
                // The exception's message is shown to the user word for word as the notification
                // text.
                var args = new NotificationArgs()
                {
                    Message = ex.Message,
                };

                notificationService.Notify(args);
            }

            // Re-enable button
            CheckForUpdateLink.IsEnabled = true;
        }

        /// <summary>
        /// Occurs when the checkbox is checked by the user.
        /// Updates the associated setting.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InterruptionNotificationCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            UserSettingsHelper.AllowConnectionInterruptionNotifications = true;
        }

        /// <summary>
        /// Occurs when the checkbox is unchecked by the user.
        /// Updates the associated setting.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InterruptionNotificationCheckbox_Unchecked(object sender, RoutedEventArgs e)
        {
            UserSettingsHelper.AllowConnectionInterruptionNotifications = false;
        }
    }
}
