/*
 * Shows the device's license status and basic device details on a preferences page. The
 * constructor takes the device context service from DataContext, subscribes to its state changes,
 * asks for a license check through the authentication event, shows a loading state and then
 * renders whatever license the service already holds. Later state changes marked as license
 * updates redraw the license controls and the device model and version labels. The copy button
 * puts the license's trusted name on the clipboard.
 */
using MelmeZo.Events.Actions;
using MelmeZo.Events;
using MelmeZo.Events.EventArgs;
using MelmeZo.Helpers;
using MelmeZo.Models.Device;
using MelmeZo.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Wpf.Ui.Common;
using Wpf.Ui.Controls;

namespace MelmeZo;

public partial class LicensePreferencePage : Page
{

    private IDeviceContextService deviceContextService;

    public LicensePreferencePage()
    {
        // The named labels, icon and button used below are created here, so this call has to come
        // before SetLoading and UpdateLicenseControls.
        InitializeComponent();

        // Event registration
        this.deviceContextService = (IDeviceContextService) this.DataContext;

        // If DataContext is null here, this line throws a NullReferenceException; a DataContext of
        // another type already made the cast above throw an InvalidCastException.
        var stateChange = this.deviceContextService.StateChangeEvent;
        stateChange.StateChangeHandler += OnStateChanged;
        this.FollowStateChangesWhileLoaded(stateChange, OnStateChanged);

        // The license check is not awaited; the page draws the current license at once and depends
        // on later license state changes to show the check's outcome.
        this.deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.CheckLicense);


        // Set loading list controls
        this.SetLoading();

        // Update device info
        this.UpdateLicenseControls();
    }
    /// <summary>
    /// The handler is already off while the page is unloaded, so it does not run on a page that is
    /// no longer shown, and the page can be collected.
    /// </summary>
    ~LicensePreferencePage()
    {
        var stateChange = this.deviceContextService.StateChangeEvent;
        stateChange.StateChangeHandler -= OnStateChanged;
    }

    /// <summary>
    /// The device labels get fixed placeholder text when the service has no configuration. This
    /// runs from OnStateChanged, not from the constructor.
    /// </summary>
    private void UpdateDeviceInfo()
    {
        if (this.deviceContextService.DeviceConfiguration != null)
        {
            this.DeviceTypeLabel.Text = this.deviceContextService.DeviceConfiguration.DeviceModel;
            this.DeviceSoftwareVersionLabel.Text = this.deviceContextService.DeviceConfiguration.DeviceSoftwareVersion;
        }  
        else
        {
            this.DeviceTypeLabel.Text = "Unknown Model";
            this.DeviceSoftwareVersionLabel.Text = "Unknown Version";
        }
           

    }

    /// <summary>
    /// Error is tested before Data, so a license that has both shows the error. Each branch sets
    /// the status label, icon, ID label, copy button and device name, so the loading state from
    /// SetLoading is always fully replaced.
    /// </summary>
    private void UpdateLicenseControls()
    {

        var license = this.deviceContextService.License; 

        if (license.Error != null)
        {
            this.LicenseStatusLabel.Text = license.Error;
            this.LicenseStatusIcon.Symbol = SymbolRegular.ErrorCircle20;
            this.LicenseStatusIcon.Foreground = Brushes.Red;

            this.LicenseIDLabel.Text = "Error";
            this.LicenseIDCopyButton.IsEnabled = false;

            this.DeviceNameLabel.Text = "Error";
        }
        else if (license.Data != null)
        {
            
            this.LicenseStatusLabel.Text = "Activated";
            this.LicenseStatusIcon.Symbol = SymbolRegular.CheckmarkCircle20;
            this.LicenseStatusIcon.Foreground = Brushes.Green;

            // The trusted name shown as the license ID is the same value CopyLicenseID_Click
            // copies.
            this.LicenseIDLabel.Text = license.Data.TrustedName;
            this.LicenseIDCopyButton.IsEnabled = true;

            this.DeviceNameLabel.Text = license.Data.FriendlyName;

        }
        else
        {

            this.LicenseStatusLabel.Text = "Not Activated";
            this.LicenseStatusIcon.Symbol = SymbolRegular.ErrorCircle20;
            this.LicenseStatusIcon.Foreground = Brushes.Red;

            this.LicenseIDLabel.Text = "Not Found";
            this.LicenseIDCopyButton.IsEnabled = false;

            this.DeviceNameLabel.Text = "No Device Name";

        }



    }

    /// <summary>
    /// Sets formatting to loading state
    /// </summary>
    private void SetLoading()
    {
        this.LicenseStatusLabel.Text = "Loading...";
        this.LicenseStatusIcon.Symbol = SymbolRegular.CircleHalfFill24;
        this.LicenseStatusIcon.Foreground = Brushes.Gray;

        this.LicenseIDLabel.Text = "Loading...";
        this.LicenseIDCopyButton.IsEnabled = false;
    }

    /// <summary>
    /// Only a MessageBox sender is closed; any other sender makes the cast give null, and the call
    /// is skipped.
    /// </summary>
    private void DeactivateLicense_Close_Dialog(object sender, RoutedEventArgs e)
    {
        (sender as Wpf.Ui.Controls.MessageBox)?.Close();
    }

    private void CopyLicenseID_Click(object sender, RoutedEventArgs e)
    {
        // Nothing is copied when there is no license data; the button is also disabled then by
        // UpdateLicenseControls.
        if (this.deviceContextService.License.Data == null) return;
        Clipboard.SetText(this.deviceContextService.License.Data.TrustedName);
    }

    /// <summary>
    /// When new data on the device state has been polled, this function will check the state changed args
    /// to determine if any updating is necessary for the UI.
    /// </summary>
    private void OnStateChanged(object? sender, StateChangeArgs args)
    {
        // Other kinds of update, such as DeviceState, leave this page untouched.
        if (args.Updated != StateUpdate.License)
        {
            return;
        }
        this.UpdateLicenseControls();
        this.UpdateDeviceInfo();
        return;

    }




}
