/*
 * Drives a two-step licence activation window. The first step sends an activation token to the
 * entered email through ActivationService. The second step reuses the same text box for the token
 * and, with a device name, raises an ActivateLicense authentication event on the shared device
 * context service. The emailSent flag picks which rule the button, validity checks and error
 * handling follow, and each SwitchTo method sets it before touching the text box so the
 * TextChanged handlers apply the right rule. Activation results come back through the state-change
 * event, which toggles the busy state and shows licence errors.
 */
using MelmeZo.Models.Device;
using MelmeZo.Services;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Wpf.Ui.Controls;
using MelmeZo.Flask.Services;
using MelmeZo.Events.EventArgs;
using MelmeZo.Events;
using MelmeZo.Helpers;
using MelmeZo.Events.Actions; using MelmeZo.Flask.Errors;
using AuthenticationAction = MelmeZo.Events.Actions.AuthenticationAction;

namespace MelmeZo.Flask
{
    /// <summary>
    /// Interaction logic for ActivateDevice.xaml
    /// </summary>
    public partial class ActivateDevice : UiWindow
    {
        /// <summary>
        /// False during the email step and true during the token step; ShowError, HideError and
        /// both TextChanged handlers branch on it.
        /// </summary>
        private bool emailSent = false;
        private const string DeviceNameHint = "Your device name must be at least 5 characters long and not include special characters.";
        /// <summary>
        /// Address the token was last sent to; used as the user name on activation and put back
        /// into the box when returning to the email step.
        /// </summary>
        private string emailUsed = string.Empty;
        private readonly IDeviceContextService deviceContextService;

        /// <summary>
        /// AdjustWindowPosition runs after InitializeComponent because it reads the Width and
        /// Height the XAML sets.
        /// </summary>
        public ActivateDevice(IDeviceContextService deviceContextService)
        {
            this.deviceContextService = deviceContextService;
            Wpf.Ui.Appearance.Background.Apply(this, Wpf.Ui.Appearance.BackgroundType.Mica, true);
            InitializeComponent();

            InitializeUi();
            AdjustWindowPosition();

            Wpf.Ui.Interop.UnsafeNativeMethods.RemoveWindowTitlebar(this);
            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            Closed += (sender, e) => deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }

        private void InitializeUi()
        {
            // Each Loaded event starts the window on the email step.
            this.Loaded += (object sender, RoutedEventArgs args) =>
            {
                SwitchToSendEmail();
            };
        }

        public async void OnClick(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            EnableDisableButtons(false);
            ErrorLabel.Text = "";

            // Email step: the window moves to the token step only if the send call does not throw.
            if (!emailSent)
            {
                try
                {
                    await ActivationService.SendActivateLicenseEmail(Email.Text);
                    emailUsed = Email.Text;
                    SwitchToVerifyToken();
                    EnableDisableButtons(true);
                }
                catch (DraridexAPIError err)
                {
                    // Service errors show their own message; any other failure falls to the
                    // generic message below. The controls are enabled again so the address can be
                    // corrected, and ShowError re-runs the email check so the button reflects the
                    // input again.
                    EnableDisableButtons(true);
                    ShowError(err.Message);
                }
                catch
                {
                    EnableDisableButtons(true);
                    ShowError("There was an error sending a token to your email. Please try again later.");
                }
            } 
            else
            {
                // Token step: the Email box now holds the token, and emailUsed holds the address
                // it was sent to. An empty device name falls back to the machine name, which is
                // also written into the box.
                if (DeviceName.Text == string.Empty)
                {
                    DeviceName.Text = System.Environment.MachineName;
                }
                // The outcome arrives later through OnStateChanged, which keeps the controls
                // disabled while the device context service reports it is still activating.
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.ActivateLicense, new User()
                {
                    UserName = emailUsed,
                    AuthToken = Email.Text,
                    DeviceName = DeviceName.Text
                },
                Email.Text);
                 
            }

            this.Cursor = Cursors.Arrow;
        }

        private void SwitchToSendEmail()
        {
            // Set before Email.Text changes, because that assignment fires Email_TextChanged,
            // which must apply the email rule. On first load emailUsed is empty, so the box starts
            // blank.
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
            // Set first so clearing the box below triggers the token check, and so HideError shows
            // the resend link.
            emailSent = true;
            Instructions.Text = "An activation token has been sent to " + emailUsed + ".";
            EmailLabel.Content = "Token:";
            Email.Text = string.Empty;
            LoginButton.Content = "Activate";
            Email.Focus();
            HideError();
            
            DeviceNameContainer.Visibility= Visibility.Visible;
            CheckTokenFieldValidity();
        }

        public void OnCancel(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void EnableDisableButtons(bool enable)
        {
            Email.IsEnabled = enable;
            DeviceName.IsEnabled = enable;
            CancelButton.IsEnabled = enable;
            LoginButton.IsEnabled = enable;
            ResendEmailLink.IsEnabled= enable;
        }

        /// <summary>
        /// Pins the window above the taskbar in the primary work area's bottom-right corner. For
        /// example, a work area ending at 1040 by 1920 and this 360 by 380 window give Top 642 and
        /// Left 1542.
        /// </summary>
        private void AdjustWindowPosition()
        {
            // Get the primary screen area
            Rect workArea = SystemParameters.WorkArea;

            // Calculate the desired top and left positions
            double top = workArea.Bottom - this.Height - 18; // 18 pixels from the bottom
            double left = workArea.Right - this.Width - 18;  // 18 pixels from the right

            // Set the window's position
            this.Top = top;
            this.Left = left;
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
            // The token must be exactly 12 characters, so 11 or 13 keeps the button disabled. The
            // device name rule only applies while DeviceName is enabled, so it is skipped while
            // the controls are disabled during a request; its hint shows while the name fails it.
            if (Email.Text.Length != 12)
            {
                LoginButton.IsEnabled = false;
                return;
            }
            else if (DeviceName.IsEnabled && !StringHelpers.IsValidDeviceName(DeviceName.Text))
            {
                LoginButton.IsEnabled = false;
                ErrorLabel.Visibility = Visibility.Visible;
                ErrorLabel.Text = DeviceNameHint;
            }
            else
            {
                if (ErrorLabel.Text == DeviceNameHint)
                {
                    HideError();
                }
                LoginButton.IsEnabled = true;
                LoginButton.ToolTip = "Click to begin activation.";
            }
        }

        /// <summary>
        /// Hides the resend link, re-enables Cancel and re-runs the current step's check so
        /// LoginButton reflects the input again.
        /// </summary>
        private void ShowError(string error)
        {
            ResendEmailLink.Visibility = Visibility.Collapsed;
            ErrorLabel.Visibility = Visibility.Visible;
            ErrorLabel.Text = error;
            CancelButton.IsEnabled = true;

            if (emailSent)
            {
                CheckTokenFieldValidity();
            } 
            else
            {
                CheckEmailFieldValidity();
            }
        }

        private void HideError()
        {
            // The resend link only appears on the token step.
            if (emailSent)
            {
                ResendEmailLink.Visibility = Visibility.Visible;
            }
            ErrorLabel.Visibility = Visibility.Collapsed;
            ErrorLabel.Text = "";
        }

        private void Email_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender == Email)
            {
                // Clearing the box clears any shown error before the step's check runs.
                if (Email.Text.Length == 0)
                {   
                    HideError();
                }
                if (!emailSent)
                {
                    CheckEmailFieldValidity();
                    return;
                } else
                {
                    CheckTokenFieldValidity();
                }
            } 
        }

        private void DeviceName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender == DeviceName)
            {
                if (DeviceName.Text.Length == 0)
                {
                    HideError();
                }
                if (emailSent)
                {
                    CheckTokenFieldValidity();
                }
            }
        }

        /// <summary>
        /// Returns to the email step with the last used address prefilled, so the user can resend
        /// or change it.
        /// </summary>
        private void ResendEmailLink_Click(object sender, RoutedEventArgs e)
        {
            SwitchToSendEmail();
        }


        //Event Handlers
        private void OnStateChanged(object sender, StateChangeArgs args)
        {
            // Only licence updates carrying an error are shown; device state updates toggle the
            // controls and cursor according to whether an activation is still in progress.
            if (args.Updated == StateUpdate.License && args.Error != null)
            {
                ShowError(args.Error);
            } 
            else if (args.Updated == StateUpdate.DeviceState)
            {
                if (deviceContextService.IsActivating())
                {
                    EnableDisableButtons(false);
                    Cursor = Cursors.Wait;
                }
                else
                {
                    EnableDisableButtons(true);
                    Cursor = Cursors.Arrow;
                }
            }
        }
    }
}
