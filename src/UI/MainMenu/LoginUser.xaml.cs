/*
 * Runs a two-step email sign-in dialog. The first click asks the activation service to email a
 * token and keeps the returned TokenCreation. The same text box then takes the six-digit code, and
 * the second click raises a RegisterUser authentication event. The emailSent flag picks which step
 * OnClick and the validity checks apply. Errors from the email request are shown at once, while
 * later user-state errors arrive through OnStateChanged.
 */
using MelmeZo.Events.Actions;
using MelmeZo.Events.EventArgs;
using MelmeZo.Events;
using MelmeZo.Flask.Errors;
using MelmeZo.Flask.Services;
using MelmeZo.Helpers;
using MelmeZo.Models.Device;
using MelmeZo.Services;
using DRARIDEXFlaskClient.API;
using User = MelmeZo.Models.Device.User;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Wpf.Ui.Controls.Window;
using Wpf.Ui.Controls;

namespace MelmeZo.UI.MainMenu
{
    /// <summary>
    /// Interaction logic for LoginUser.xaml using FluentWindow
    /// </summary>
    public partial class LoginUser : FluentWindow
    {
        private readonly IDeviceContextService deviceContextService;
        private string emailUsed = string.Empty;
        private bool emailSent = false;
        /// <summary>
        /// Result of the email request, whose Token_id is sent as the AuthToken on sign-in; it is
        /// assigned only after a successful send.
        /// </summary>
        private TokenCreation tokenCreation = null!;


        public LoginUser(IDeviceContextService deviceContextService)
        {
            this.deviceContextService = deviceContextService;
            this.InitializeComponent();
            AdjustWindowPosition();
            SwitchToSendEmail();
            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            Closed += (sender, e) => deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }

        ~LoginUser()
        {
            // Detaches from the state-change event when the window is finalized.
            deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }
        public async void OnClick(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            SetControlsInteractible(false);
            ErrorLabel.Text =  "";
            if (!emailSent)
            {
                try
                {
                    // The token, address and flag are stored only when this request succeeds; on
                    // failure the dialog stays in the email step.
                    tokenCreation = await ActivationService.SendRegisterUserEmail(Email.Text);
                    emailUsed = Email.Text;
                    SetControlsInteractible(true);
                    SwitchToVerifyToken();
                }
                catch (DraridexAPIError err)
                {
                    // ShowError makes the label visible again, since clearing the box collapses it.
                    ShowError(err.Message);
                    SetControlsInteractible(true);
                }
                catch(Exception)
                {
                    ShowError("There was an error sending a token to your email. Please try again later.");
                    SetControlsInteractible(true);
                }
            } else
            {
                // Email.Text holds the typed code in this step and the user name is the address
                // it was sent to; AuthToken gets the token id from the email request rather than
                // the code, and the machine name is used as the device name.
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.RegisterUser, new User() { UserName = emailUsed, AuthToken=tokenCreation?.Token_id.ToString() ?? string.Empty, DeviceName = Environment.MachineName }, Email.Text);
            } 
            this.Cursor = Cursors.Arrow;
        }

        private void SwitchToSendEmail()
        {
            emailSent = false;
            Instructions.Text = "First, we need an email to send your sign in token to.";
            Email.Text = emailUsed;
            EmailLabel.Content = "Email:";
            LoginButton.Content = "Send Email";
            Email.Focus();
            HideError();
            // HideError collapses the label, so it is made visible again with empty text, ready
            // for messages from a failed send.
            ResendEmailLink.Visibility = Visibility.Collapsed;
            ErrorLabel.Visibility = Visibility.Visible;
            ErrorLabel.Text = "";
            CheckEmailFieldValidity();
        }

        private void SwitchToVerifyToken()
        {
            // Set before Email.Text is cleared; the empty text only triggers HideError in the
            // TextChanged handler, so the token check is called explicitly below.
            emailSent = true;
            Instructions.Text = "An email with a token has been sent to " + emailUsed + ".";
            EmailLabel.Content = "Token:";
            Email.Text = string.Empty;
            LoginButton.Content = "Sign In";
            Email.Focus();
            HideError();
            CheckTokenFieldValidity();
        }

        public void OnCancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void SetControlsInteractible(bool enable)
        {
            CancelButton.IsEnabled = enable;
            LoginButton.IsEnabled = enable;
            Email.IsEnabled = enable;
            ResendEmailLink.IsEnabled = enable;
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
            if (StringHelpers.IsValidAuthenticationCode(Email.Text))
            {
                LoginButton.IsEnabled = true;
                LoginButton.ToolTip = $"Click to sign in.";
            }
            else
            {
                LoginButton.IsEnabled = false;
                LoginButton.ToolTip = "Your sign in token does not match the expected format. It should consist of 6 numbers.";
            }
        }


        private void Email_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text clears the error before the step's check runs.
            if (sender == Email && Email.Text.Length == 0)
            {
                HideError();
            }
            if (sender == Email && !emailSent)
            {
                CheckEmailFieldValidity();
            }
            else if (sender == Email && emailSent)
            {
                CheckTokenFieldValidity();
            }
        }

        private void ResendEmailLink_Click(object sender, RoutedEventArgs e)
        {
            SwitchToSendEmail();
        }

        private void ShowError(string error)
        {
            // Enables all controls first, then the validity check for the current step may disable
            // LoginButton again.
            SetControlsInteractible(true);
            ErrorLabel.Visibility = Visibility.Visible;
            ErrorLabel.Text = error;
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
            // The resend link is offered only once a token has been sent.
            if (emailSent)
            {
                ResendEmailLink.Visibility = Visibility.Visible;
            }
            ErrorLabel.Visibility = Visibility.Collapsed;
            ErrorLabel.Text = "";
        }

        private void AdjustWindowPosition()
        {
            Rect workingArea = SystemParameters.WorkArea;
            // Places the window 18 units inside the lower-right corner of the work area; with
            // Bottom 1040 and Right 1920 that gives Top 1040-340-18 = 682 and Left 1920-400-18 =
            // 1502.
            var bottom = workingArea.Bottom - Height - 18;
            var right = workingArea.Right - Width - 18;
            Debug.WriteLine(Width);
            Top = bottom;
            Left = right;
        }

        private void OnStateChanged(object? sender, StateChangeArgs args)
        {
            // Only user-state errors are shown; other updates are ignored in this window.
            if (args.Updated == StateUpdate.User && args.Error != null)
            {
                ShowError(args.Error);
            }
        }
    }
}
