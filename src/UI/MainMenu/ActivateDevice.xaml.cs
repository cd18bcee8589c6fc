/*
 * Runs a two-step licence activation dialog. The first click emails an activation token to the
 * typed address. The same text box is then relabelled to take that token and a device name, and
 * the second click raises an ActivateLicense authentication event through the device context
 * service. The emailSent flag selects which step OnClick, the validity checks and the TextChanged
 * handlers apply. After the event is raised, the controls stay disabled until a state change
 * arrives.
 */
using MelmeZo.Events;
using MelmeZo.Events.Actions;
using MelmeZo.Events.EventArgs;
using MelmeZo.Flask.Errors;
using MelmeZo.Flask.Services;
using MelmeZo.Helpers;
using MelmeZo.Models.Device;
using MelmeZo.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Wpf.Ui.Controls.Window;
using Wpf.Ui.Controls;

namespace MelmeZo.UI.MainMenu
{
    /// <summary>
    /// Interaction logic for ActivateDevice.xaml using FluentWindow
    /// </summary>
    public partial class ActivateDevice : FluentWindow
    {
        private readonly IDeviceContextService deviceContextService;
        /// <summary>
        /// False while the Email box asks for an address, and true once a token was sent and the
        /// box holds the token; every handler branches on it.
        /// </summary>
        private bool emailSent = false;
        /// <summary>
        /// Address the token was last sent to, kept so the verify step can name the user and the
        /// resend link can refill the box.
        /// </summary>
        private string emailUsed = string.Empty;

        public ActivateDevice(IDeviceContextService deviceContextService)
        {
            this.deviceContextService = deviceContextService;
            this.InitializeComponent();
            AdjustWindowPosition();
            SwitchToSendEmail();
            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            Closed += (sender, e) => deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }

        public async void OnClick(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            SetControlsInteractible(false);
            ErrorLabel.Text = "";
            // The first step sends the email, and the address is recorded and the dialog switched
            // only on success, so a failed send leaves the typed address in place for a retry.
            if (!emailSent)
            {
                try
                {
                    await ActivationService.SendActivateLicenseEmail(Email.Text);
                    emailUsed = Email.Text;
                    SetControlsInteractible(true);
                    SwitchToVerifyToken();
                }
                catch (DraridexAPIError err)
                {
                    ShowError(err.Message);
                }
                catch (Exception)
                {
                    ShowError("There was an error sending a token to your email. Please try again later.");
                }
                
                
            } else
            {
                // A blank device name falls back to the machine name when the form is submitted,
                // and the visible box is updated too.
                if (DeviceName.Text == string.Empty)
                {
                    DeviceName.Text = Environment.MachineName;
                }
                // The User pairs the address from the first step with the typed token, and the
                // controls stay disabled until OnStateChanged or ShowError re-enables them.
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.ActivateLicense, new User() { UserName = emailUsed, AuthToken = Email.Text, DeviceName = DeviceName.Text }, Email.Text);
            }
            this.Cursor = Cursors.Arrow;
        }


        private void SwitchToSendEmail()
        {
            // emailSent is cleared before Email.Text is set, so the TextChanged handler validates
            // the refilled text as an address, not as a token.
            emailSent = false;
            Instructions.Text = "First, we need an email to send your activation token to.";
            Email.Text = emailUsed;
            EmailLabel.Content = "Email:";
            LoginButton.Content = "Send Email";
            Email.Focus();
            HideError();
            DeviceNameContainer.Visibility = Visibility.Collapsed;
            CheckEmailFieldValidity();
        }

        private void SwitchToVerifyToken()
        {
            // Set before Email.Text is cleared, so the TextChanged that follows runs the token
            // check.
            emailSent = true;
            Instructions.Text = "An activation token has been sent to " + emailUsed + ".";
            EmailLabel.Content = "Token:";
            Email.Text = string.Empty;
            LoginButton.Content = "Activate";
            Email.Focus();
            HideError();
            DeviceNameContainer.Visibility = Visibility.Visible;
            // Prefilled with the device serial number when a configuration exists, otherwise left
            // empty.
            DeviceName.Text = deviceContextService.DeviceConfiguration?.SerialNumber ?? "";
            // Called explicitly so the check runs even if the assignments above left the text
            // unchanged.
            CheckTokenFieldValidity();
        }

        public void OnCancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void SetControlsInteractible(bool enable)
        {
            Email.IsEnabled = enable;
            DeviceName.IsEnabled = enable;
            CancelButton.IsEnabled = enable;
            LoginButton.IsEnabled = enable;
            ResendEmailLink.IsEnabled = enable;
        }

        private void AdjustWindowPosition()
        {
            // Pins the window 18 units inside the lower-right corner of the work area, which
            // excludes the taskbar; a work area with Bottom 1040 and Right 1920 gives Top
            // 1040-420-18 = 602 and Left 1920-400-18 = 1502.
            Rect workingArea = SystemParameters.WorkArea;
            var bottom = workingArea.Bottom - Height - 18;
            var right = workingArea.Right - Width - 18;
            Top = bottom;
            Left = right;
        }

        private void CheckEmailFieldValidity()
        {
            if (StringHelpers.IsValidEmail(Email.Text))
            {
                LoginButton.IsEnabled = true;
                LoginButton.ToolTip = "Click to send a token to your email";
            }
            else
            {
                LoginButton.IsEnabled = false;
                LoginButton.ToolTip = "Enter a valid email to continue";
            }
        }

        private void CheckTokenFieldValidity()
        {
            // The token format is checked before the device name, so the tooltip reports the first
            // field that fails.
            if (!StringHelpers.IsValidActivationCode(Email.Text))
            {
                LoginButton.IsEnabled = false;
                LoginButton.ToolTip = "Enter your activation token to continue.";
            } else if (!StringHelpers.IsValidDeviceName(DeviceName.Text))
            {
                LoginButton.IsEnabled = false;
                LoginButton.ToolTip = "Your device name must be at least 5 characters long and not include special characters.";
            } else
            {
                LoginButton.IsEnabled = true;
                LoginButton.ToolTip = $"Click to activate your device.";
            }
        }


        private void ShowError(string error)
        {
            // Everything is enabled first, then the validity check for the current step may
            // disable LoginButton again, so an invalid field still blocks submission.
            SetControlsInteractible(true);
            ErrorLabel.Visibility = Visibility.Visible;
            ErrorLabel.Text = error;
            Email.IsEnabled = true;
            DeviceName.IsEnabled = true;
            CancelButton.IsEnabled = true;
            if (emailSent)
            {
                CheckTokenFieldValidity();
            } else
            {
                CheckEmailFieldValidity();
            }
        }

        private void HideError()
        {
            // Also re-enables all controls; both Switch methods call this before their validity
            // check narrows LoginButton.
            SetControlsInteractible(true);
            if (emailSent)
            {
                ResendEmailLink.Visibility = Visibility.Visible;
            }
            ErrorLabel.Visibility = Visibility.Collapsed;
            ErrorLabel.Text = "";
        }

        private void Email_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing the box drops any error message, then the check for the current step runs.
            if (sender == Email && Email.Text.Length == 0)
            {
                HideError();
            }
            if (sender == Email && !emailSent)
            {
                CheckEmailFieldValidity();
            } else if (sender == Email && emailSent)
            {
                CheckTokenFieldValidity();
            }
        }

        private void DeviceName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender == DeviceName && DeviceName.Text.Length == 0)
            {
                HideError();
            }
            if (sender == DeviceName && emailSent)
            {
                CheckTokenFieldValidity();
            }
        }

        private void ResendEmailLink_Click(object sender, RoutedEventArgs e)
        {
            SwitchToSendEmail();
        }

        private void OnStateChanged(object? sender, StateChangeArgs args)
        {
            if (args.Updated == StateUpdate.License && args.Error != null)
            {
                ShowError(args.Error);
            } else if (args.Updated == StateUpdate.DeviceState)
            {
                // While activation runs, input is locked and a wait cursor shows; once it ends,
                // all controls are re-enabled without a validity check.
                if (deviceContextService.IsActivating())
                {
                    SetControlsInteractible(false);
                    Cursor = Cursors.Wait;
                } else
                {
                    SetControlsInteractible(true);
                    Cursor = Cursors.Arrow;
                }
            }
        }
    }
}
