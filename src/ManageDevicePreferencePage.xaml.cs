/*
 * Offers reboot, automatic factory reset and manual reset actions for the device and shows them
 * according to authentication. The constructor takes the device context service from DataContext,
 * subscribes to state changes and sets the card visibility from the current authentication; later
 * DeviceState updates set it again. Each action that goes ahead raises an authentication event and
 * closes all windows, and the two resets also set the connection status to Unknown.
 */
using MelmeZo.Components;
using MelmeZo.Events.Actions; using MelmeZo.Models.Network;
using MelmeZo.Events;
using MelmeZo.Events.EventArgs;
using MelmeZo.Helpers;
using MelmeZo.Services;
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Controls;

namespace MelmeZo;

public partial class ManageDevicePreferencePage : Page
{
    private IDeviceContextService deviceContextService;

    public ManageDevicePreferencePage()
    {
        InitializeComponent();

        // Event registration
        this.deviceContextService = (IDeviceContextService)this.DataContext;

        var stateChange = this.deviceContextService.StateChangeEvent;
        stateChange.StateChangeHandler += OnStateChanged;
        this.FollowStateChangesWhileLoaded(stateChange, OnStateChanged);

        // The handler reacts only to later changes, so the initial visibility has to come from the
        // state at construction.
        SetAuthenticated(this.deviceContextService.IsAuthenticated());
    }

    /// <summary>
    /// The handler is already off while the page is unloaded, so the page can be collected and
    /// finalized.
    /// </summary>
    ~ManageDevicePreferencePage()
    {
        var stateChange = this.deviceContextService.StateChangeEvent;
        stateChange.StateChangeHandler -= OnStateChanged;
    }


    /// <summary>
    /// Hides the reboot and automatic reset cards while not authenticated and shows them again
    /// once authenticated; the manual reset card is left as the user has it.
    /// </summary>
    public void SetAuthenticated(bool authenticated)
    {

        if (!authenticated)
        {
            // With the other two cards collapsed, the manual reset card is expanded so that it is
            // the one option left in view.
            this.ManualResetCard.IsExpanded = true;
            this.RebootCard.Visibility = Visibility.Collapsed;
            this.AutomaticResetCard.Visibility = Visibility.Collapsed;
        }
        else
        {
            this.RebootCard.Visibility = Visibility.Visible;
            this.AutomaticResetCard.Visibility = Visibility.Visible;
        }

    }


    /// <summary>
    /// Handles the automatic factory reset, and only after the user confirms it in a dialog centred
    /// on the owning window.
    /// </summary>
    private void Button_Click(object sender , RoutedEventArgs e)
    {

        Point center = WindowHelpers.CenterPoint(Window.GetWindow(this));
        var dialog = new ReusableDialog(center.X, center.Y);

        dialog
            .SetHeader("Factory Reset This Device?")
            .SetSubheader("By performing a factory reset, you permanently erase all data on your device. " +
            "Your saved networks, settings, and any other information stored on the device will not be recoverable.")
            .SetCancelButtonTitle("Cancel")
            .SetConfirmButtonTitle("Confirm Reset");


        var result = dialog.ShowDialog();

        // ShowDialog returns a nullable bool, so a cancelled or closed dialog (false or null) does
        // nothing.
        if (result == true)
        {

            this.deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.AutomaticReset);
            // The connection status is set to Unknown after the reset request and before the
            // windows close.
            this.deviceContextService.ConnectionStatus = ConnectionStatusEnum.Unknown;

            WindowHelpers.CloseAllWindows();
        }



    }

    private void ManualResetButton_Click(object sender, RoutedEventArgs e)
    {

        Point center = WindowHelpers.CenterPoint(Window.GetWindow(this)); 
        var dialog = new ManualResetDialog(center.X , center.Y);

        var result = dialog.ShowDialog();

        if (result == true)
        {
             // The token is read from the dialog after it closed with a true result and is passed
             // with a null middle argument.
             this.deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.ManualReset, null, dialog.ResetToken);
             this.deviceContextService.ConnectionStatus = ConnectionStatusEnum.Unknown;

            WindowHelpers.CloseAllWindows();
        }

    }

    private void OnStateChanged(object? sender, StateChangeArgs args)
    {
        // Only DeviceState updates can change authentication here; license and other updates are
        // ignored.
        if (args.Updated != StateUpdate.DeviceState) return;

        this.SetAuthenticated(this.deviceContextService.IsAuthenticated());
    }

    private void RebootButton_Click(object sender, RoutedEventArgs e)
    {

        // Unlike the resets, a reboot asks for no confirmation and leaves ConnectionStatus
        // unchanged.
        this.deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.Reboot);

        WindowHelpers.CloseAllWindows();

    }
}
