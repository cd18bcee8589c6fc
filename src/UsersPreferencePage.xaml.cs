/*
 * Lists the saved users held by the device context service as expandable cards and lets the user
 * forget any user except the current one. The constructor takes the service from DataContext,
 * subscribes to its state changes and asks for the user list straight away. The cards are rebuilt
 * whenever a DeviceState or AllUsers update arrives. Deleting asks for confirmation in a dialog
 * centred on the host window, then raises a DeleteUser action with the user's ID.
 */
using MelmeZo.Components;
using MelmeZo.Events; using MelmeZo.Events.Actions;
using MelmeZo.Events.EventArgs;
using MelmeZo.Helpers;
using MelmeZo.Models.Device;
using MelmeZo.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Wpf.Ui.Common;
using Wpf.Ui.Controls;

namespace MelmeZo
    {
    /// <summary>
    /// Interaction logic for UsersPreferencePage.xaml
    /// </summary>
    public partial class UsersPreferencePage : Page
        {
        #region Fields
        private IDeviceContextService deviceContextService;
        #endregion

        #region Methods
        public UsersPreferencePage()
            {
            InitializeComponent();
            deviceContextService = (IDeviceContextService)DataContext;
            deviceContextService.StateChangeEvent.StateChangeHandler += OnStateChanged;
            this.FollowStateChangesWhileLoaded(deviceContextService.StateChangeEvent, OnStateChanged);
            // The list is requested at construction; the cards appear when the matching AllUsers
            // update reaches OnStateChanged.
            deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.ListUsers);
            }

        ~UsersPreferencePage()
            {
            deviceContextService.StateChangeEvent.StateChangeHandler -= OnStateChanged;
            }

        /// <summary>
        /// On error only the subtitle changes and the old cards stay. Otherwise all cards are
        /// cleared and rebuilt from the current data.
        /// </summary>
        public void UpdateUserList()
            {
            if (deviceContextService.AllUsers.Error != null)
                {
                SubtitleText.Text = deviceContextService.AllUsers.Error;
                }
            else
                {
                SubtitleText.Text = "View and manage the computers logged into this device";

                UserListView.Children.Clear();
                // Null data is treated as an empty list, which leaves the view empty.
                var users = deviceContextService.AllUsers.Data ?? new List<UserInfo>();
                users.ToList().ForEach(user =>
                    {
                        // The button is hidden for the current user, so that user cannot be
                        // forgotten from here. Its Tag holds the user's ID for DeleteUser to read
                        // back.
                        Wpf.Ui.Controls.Button deleteButton = new Wpf.Ui.Controls.Button
                        {
                        Appearance = ControlAppearance.Secondary,
                        Content = "Delete",
                        Margin = new Thickness(0, 0, 12, 0),
                        Foreground = new SolidColorBrush(Colors.Red),
                        Visibility = user.IsCurrentUser ? Visibility.Collapsed : Visibility.Visible,
                        Tag = user.ID
                        };
                        deleteButton.Click += DeleteUser;

                        // The subtitle joins the last login's long date and short time, both in
                        // the current culture's formats.
                        UserListView.Children.Add(new CardExpander
                            {
                            Header = new CardHeader
                                {
                                Title = user.Nickname,
                                Subtitle = "Last used " + user.DateLastLoggedIn.ToLongDateString() + " " + user.DateLastLoggedIn.ToShortTimeString(),
                                Control = deleteButton
                                },
                            Icon = SymbolRegular.PhoneLaptop24,
                            Margin = new Thickness(0, 0, 0, 12),
                            Content = new SavedUserDetails
                                {
                                    User = user,
                                    Margin = new Thickness(45, 0, 0, 0)
                                }
                            });
                    });
                }
            }

        private void DeleteUser(object sender, RoutedEventArgs e)
            {
            // The dialog is placed at the centre of the window that hosts this page.
            System.Windows.Point point = WindowHelpers.CenterPoint(Window.GetWindow(this));
            ReusableDialog reusableDialog = new ReusableDialog(point.X, point.Y);
            // ShowDialog returning null, as when the dialog is closed without a choice, counts as
            // not confirmed.
            bool confirmed = reusableDialog
                .SetHeader("Forget Computer")
                .SetSubheader("Are you sure you want to forget this computer?")
                .SetConfirmButtonTitle("Forget")
                .SetCancelButtonTitle("Cancel")
                .ShowDialog() ?? false;

            // Nothing is raised unless the user confirmed, the sender is a Button and its Tag
            // holds a string.
            if (confirmed && sender is Wpf.Ui.Controls.Button button && button.Tag is string id)
                {
                // The ID goes in as the UserName of a new User, the same shape
                // PreferencesViewModel.DeleteUser sends.
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.DeleteUser, new User { UserName = id });
                }
            }

        private void OnStateChanged(object? sender, StateChangeArgs args)
            {
            // Both update kinds trigger a full rebuild; all other updates are ignored.
            if (args.Updated == StateUpdate.DeviceState || args.Updated == StateUpdate.AllUsers)
                {
                UpdateUserList();
                }
            }
        #endregion
        }
    }
