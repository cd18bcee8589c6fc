/*
 * Sets up the preferences window's Mica backdrop and its navigation list. UpdateNavigationItems
 * rebuilds the list from the authentication and device state of the shared device context service,
 * and RootNavigationOnLoaded opens the first item in that list, passing along the window's
 * DataContext.
 */
using MelmeZo.Models.Device;
using MelmeZo.Services;
using System.Collections.ObjectModel;
using System.Windows;
using Wpf.Ui.Appearance;
using Wpf.Ui.Controls;
using Wpf.Ui.Controls.Interfaces;

namespace MelmeZo
    {
    /// <summary>
    /// Interaction logic for Preferences.xaml
    /// </summary>
    public partial class Preferences
        {
        #region Fields
        private readonly IDeviceContextService deviceContextService;
        private NavigationItem networksItem;
        private NavigationItem computersItem;
        private NavigationItem licenseItem;
        private NavigationItem manageDeviceItem;
        private NavigationItem supportItem;
        private NavigationItem generalitem;
        #endregion

        #region Properties
        public bool HasLicense { get; set; }
        #endregion

        private void InitializeUi()
            {
            Wpf.Ui.Appearance.Background.Apply(this, Wpf.Ui.Appearance.BackgroundType.Mica, true);
            Loaded += (sender, args) =>
                {
                };
            }

        private void Window_Initialized(object sender, EventArgs e)
            {
            }

        private void RootNavigationOnLoaded(object sender, RoutedEventArgs e)
            {
            // Index 0 is whatever the list currently starts with: networks when authenticated,
            // general otherwise.
            RootNavigation.Navigate(0, DataContext);
            }

        /// <summary>
        /// Builds a fresh collection on each call and replaces Items as a whole rather than editing
        /// the old list.
        /// </summary>
        private void UpdateNavigationItems()
            {
            ObservableCollection<INavigationControl> items = new ObservableCollection<INavigationControl>();
            // Networks, computers and license only appear for an authenticated device.
            if (deviceContextService.IsAuthenticated())
                {
                items.Add(networksItem);
                items.Add(computersItem);
                items.Add(licenseItem);
                }
            items.Add(generalitem);
            // Manage device is dropped only in the Error state; general and support are added in
            // every case, giving the order networks, computers, license, general, manage device,
            // support.
            if (deviceContextService.DeviceState != DeviceStateEnum.Error)
                {
                items.Add(manageDeviceItem);
                }
            items.Add(supportItem);
            RootNavigation.Items = items;
            }
        }
    }
