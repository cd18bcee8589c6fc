/*
 * Shows the device's licence state, name, model, software version and serial number, all read from
 * the IDeviceContextService that the XAML supplies as DataContext. The constructor takes the
 * service from DataContext, subscribes to its state-change event, shows a loading look and then
 * fills both panels from whatever the service already holds. After that, only licence updates
 * refresh the page; all other state updates are ignored.
 */
using MelmeZo.Events;
using MelmeZo.Events.EventArgs;
using MelmeZo.Helpers;
using MelmeZo.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Wpf.Ui.Common;

namespace MelmeZo.UI.Settings
{
    /// <summary>
    /// Interaction logic for DevicePreferencePage.xaml
    /// </summary>
    public partial class DevicePreferencePage : Page
    {
        private IDeviceContextService deviceContextService;

        public DevicePreferencePage()
        {
            InitializeComponent();
            // DataContext must already hold an IDeviceContextService when InitializeComponent
            // returns; any other object makes this cast throw.
            deviceContextService = (IDeviceContextService)DataContext;
            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            this.FollowStateChangesWhileLoaded(deviceContextService.StateChangeEvent, OnStateChanged);

            SetLoading();
            UpdateLicenseControls();
            UpdateDeviceInfo();
        }

        ~DevicePreferencePage()
        {
            deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }

        private void UpdateDeviceInfo()
        {
            // Without a device configuration, all three fields show fixed "Unknown" placeholders
            // instead of blanks.
            if (deviceContextService.DeviceConfiguration != null)
            {
                DeviceTypeLabel.Text = deviceContextService.DeviceConfiguration.DeviceModel;
                DeviceSoftwareVersionLabel.Text = deviceContextService.DeviceConfiguration.DeviceSoftwareVersion;
                SerialNumberLabel.Text = deviceContextService.DeviceConfiguration.SerialNumber;
            }
            else
            {
                DeviceTypeLabel.Text = "Unknown Model";
                DeviceSoftwareVersionLabel.Text = "Unknown Version";
                SerialNumberLabel.Text = "Unknown Serial Number";
            }
        }

        private void UpdateLicenseControls()
        {
            // A missing configuration counts as not licensed, because the null-conditional result
            // falls back to false.
            if (deviceContextService.DeviceConfiguration?.Licensed ?? false)
            {
                LicenseStatusLabel.Text = "Activated";
                LicenseStatusIcon.Symbol = SymbolRegular.ShieldCheckmark20;
                LicenseStatusIcon.Foreground = Brushes.Green;
            }
            else
            {
                LicenseStatusLabel.Text = "Not Activated";
                LicenseStatusIcon.Symbol = SymbolRegular.ShieldError20;
                LicenseStatusIcon.Foreground = Brushes.Red;
                DeviceNameLabel.Text = "No Device Name";
            }

            // The device name is chosen separately from activation. Licence data gives its
            // friendly name. Without data, an authenticated session shows the licence error, for
            // example "Error: " followed by License.Error. Otherwise it shows a dash.
            if (deviceContextService.License.Data != null)
            {
                DeviceNameLabel.Text = deviceContextService.License.Data.FriendlyName;
            }
            else
            {
                DeviceNameLabel.Text = (deviceContextService.IsAuthenticated()) ? "Error: " + deviceContextService.License.Error : "-";
            }
        }

        private void SetLoading()
        {
            LicenseStatusLabel.Text = "Loading...";
            LicenseStatusIcon.Symbol = SymbolRegular.ArrowSyncCircle20;
            LicenseStatusIcon.Foreground = Brushes.Gray;
        }

        private void OnStateChanged(object sender, StateChangeArgs args)
        {
            // A licence update refreshes both panels, because both read from the device
            // configuration the update may have replaced.
            switch (args.Updated)
            {
                case StateUpdate.License:
                    UpdateLicenseControls();
                    UpdateDeviceInfo();
                    break;
                default:
                    break;
            }
        }
    }
}
