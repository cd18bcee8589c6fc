/*
 * Runs a two-step sign-in window. The first step asks ActivationService to email a token and keeps
 * the returned TokenCreation. The second step reuses the same text box for a six-digit token and
 * raises a RegisterUser authentication event on the device context service. The emailSent flag
 * chooses which validity rule, error path and button label apply, and the SwitchTo methods set it
 * before changing the box's text so the TextChanged handler applies the matching rule. Errors from
 * creating the user come back through the state-change event and are shown in the error label.
 */
using MelmeZo.Services;
using DRARIDEXFlaskClient.API;
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents.DocumentStructures;
using System.Windows.Input;
using Wpf.Ui.Controls;
using MelmeZo.Helpers;
using MelmeZo.Events.EventArgs;
using MelmeZo.Events;
using MelmeZo.Events.Actions; using MelmeZo.Flask.Errors;
using MelmeZo.Flask.Services;
using MelmeZo.Models.Device; using User = MelmeZo.Models.Device.User;

namespace MelmeZo.Flask
{
    /// <summary>
    /// Interaction logic for LoginUser.xaml
    /// </summary>
    public partial class LoginUser : UiWindow
    {
        /// <summary>
        /// Address the token was sent to, restored into the box when going back to the email step.
        /// </summary>
        private string emailUsed = string.Empty;
        private bool emailSent = false;
        /// <summary>
        /// Result of the last send; null until an email has gone out, in which case the sign-in
        /// request carries an empty AuthToken.
        /// </summary>
        private TokenCreation? tokenCreation = null;
        private readonly IDeviceContextService deviceContextService;

        public LoginUser(IDeviceContextService deviceContextService)
        {
            this.deviceContextService = deviceContextService;
            Wpf.Ui.Appearance.Background.Apply(this, Wpf.Ui.Appearance.BackgroundType.Mica, true);
            InitializeComponent();

            InitializeUi();
            AdjustWindowPosition();

            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            Closed += (sender, e) => deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
            Wpf.Ui.Interop.UnsafeNativeMethods.RemoveWindowTitlebar(this);
        }

        //Get rid of event subscription
        ~LoginUser()
        {
            deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
        }

        private void InitializeUi()
        {
            // Each Loaded event resets the window to the email step; the email check runs again
            // inside SwitchToSendEmail.
            this.Loaded += (object sender, RoutedEventArgs args) =>
            {
                CheckEmailFieldValidity();
                SwitchToSendEmail();
            };
        }

        //UI Event Handlers
        public async void OnClick(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;
            EnableDisableButtons(false);
            ErrorLabel.Text = "";

            if (!emailSent)
            {
                try
                {
                    // Buttons are re-enabled before switching steps so the token check inside
                    // SwitchToVerifyToken, run on the now empty box, has the final say and leaves
                    // Sign In disabled.
                    tokenCreation = await ActivationService.SendRegisterUserEmail(Email.Text);
                    emailUsed = Email.Text;
                    EnableDisableButtons(true);
                    SwitchToVerifyToken();
                }
                catch(DraridexAPIError err)
                {
                    // ShowError makes the label visible again, since clearing the box collapses it.
                    ShowError(err.Message);
                    EnableDisableButtons(true);
                }
                catch
                {
                    ShowError("There was an error sending a token to your email. Please try again later.");
                    EnableDisableButtons(true);
                }
            } else
            {
                // The result of this request is reported later through the state-change event; the
                // cursor is reset right after the event is raised.
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.RegisterUser, new User()
                {
                    UserName = emailUsed,
                    AuthToken = tokenCreation?.Token_id.ToString() ?? string.Empty,
                    DeviceName = Environment.MachineName
                },
                Email.Text);
            }
            this.Cursor = Cursors.Arrow;
        }

        private void SwitchToSendEmail()
        {
            // Set before Email.Text changes so the resulting TextChanged runs the email check.
            emailSent = false;
            Instructions.Text = "First, we need an email to send your sign in token to.";
            Email.Text = emailUsed;
            EmailLabel.Content = "Email:";
            LoginButton.Content = "Send Email";
            Email.Focus();
            HideError();
            // HideError collapses the label, so it is made visible again with empty text so that
            // failures written directly in OnClick are seen; the resend link stays hidden on this
            // step.
            ResendEmailLink.Visibility = Visibility.Collapsed;
            ErrorLabel.Visibility = Visibility.Visible;
            ErrorLabel.Text = "";

            CheckEmailFieldValidity();
        }

        private void SwitchToVerifyToken()
        {
            // Set first so clearing the box runs the token check and HideError shows the resend
            // link.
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
            Close();
        }

        /// <summary>
        /// Only the two buttons are toggled; the text box stays editable during a request.
        /// </summary>
        private void EnableDisableButtons(bool enable)
        {
            CancelButton.IsEnabled = enable;
            LoginButton.IsEnabled = enable;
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
            // Accepts exactly 6 characters, such as "123456"; "12345" or "1234567" disables Sign
            // In and the tooltip explains the format. Only the length is checked here.
            if (Email.Text.Length == 6)
            {
                LoginButton.IsEnabled = true;
                LoginButton.ToolTip = "Click to sign in.";
            }
            else
            {
                LoginButton.IsEnabled = false;
                LoginButton.ToolTip = "Your sign in token does not match the expected format. It should consist of 6 numbers.";
            }
        }

        private void Email_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender == Email)
            {
                // Clearing the box hides any error before the step's check runs.
                if (Email.Text.Length == 0)
                {
                    HideError();
                }
                if (!emailSent)
                {
                    CheckEmailFieldValidity();
                    return;
                }
                else
                {
                    CheckTokenFieldValidity();
                }
            }
        }

        private void ResendEmailLink_Click(object sender, RoutedEventArgs e)
        {
            SwitchToSendEmail();
        }

        /// <summary>
        /// Hides the resend link, re-enables Cancel and re-runs the current step's check.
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
            if (emailSent)
            {
                ResendEmailLink.Visibility = Visibility.Visible;
            }
            ErrorLabel.Visibility = Visibility.Collapsed;
            ErrorLabel.Text = "";
        }


        /// <summary>
        /// Same bottom-right placement as the activation window; with a work area ending at 1040 by
        /// 1920, this 360 by 320 window gets Top 702 and Left 1542.
        /// </summary>
        private void AdjustWindowPosition()
        {
            // Get the primary screen area
            Rect workArea = SystemParameters.WorkArea;

            // Calculate the desired top and left positions
            double top = workArea.Bottom - this.Height - 18; // 18 pixels from the bottom
            double left = workArea.Right - this.Width - 18;  // 18 pixels from the right

            Debug.WriteLine(this.Width);
            // Set the window's position
            this.Top = top;
            this.Left = left;
        }

        private void OnStateChanged(object sender, StateChangeArgs args)
        {
            // Only errors from a user update whose action is createUser are shown; other state
            // changes are ignored here.
            if (args.Updated == StateUpdate.User && args.Error != null && args.Action == DraridexAPIAction.createUser)
            {
                ShowError(args.Error);
            }
        }
    }
}
