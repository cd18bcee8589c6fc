/*
 * Holds the login and password entered on the login form and turns them into an Authenticate
 * action on the device context service.
 */
using MelmeZo.Config;
using MelmeZo.Models;
using MelmeZo.Services;

namespace MelmeZo.ViewModels.Impl
    {
    internal class LoginViewModel : ILoginViewModel
        {
        #region Fields
        private readonly IDeviceContextService deviceContextService;
        #endregion

        #region Properties
        /// <summary>
        /// Both start as empty strings rather than null.
        /// </summary>
        public string Login { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        #endregion

        #region Constructors
        public LoginViewModel(IDeviceContextService deviceContextService)
            {
            this.deviceContextService = deviceContextService;
            }
        #endregion

        #region Methods
        /// <summary>
        /// The login is sent as the User's UserName and the password as a separate argument. The
        /// method returns nothing; it only raises the action.
        /// </summary>
        public void DoLogin() => deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.Authenticate, new User
            {
            UserName = this.Login
            },
            this.Password
            );
        #endregion
        }
    }
