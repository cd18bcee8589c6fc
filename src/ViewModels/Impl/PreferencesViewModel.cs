/*
 * Exposes the device context service's cached data to the preferences views and turns user
 * commands into authentication and network actions on that service. Each property reads the
 * service on every access, so it always shows the latest cached data. KnownNetworks, License and
 * AllUsers fall back to an empty list or a new License when the data is null. Initialize asks for
 * the user list and a license check.
 */
using Microsoft.Extensions.DependencyInjection;
using MelmeZo.Config;
using MelmeZo.Models;
using MelmeZo.Services;

namespace MelmeZo.ViewModels.Impl
    {
    internal class PreferencesViewModel : IPreferencesViewModel
        {
        #region Fields
        private readonly IDeviceContextService deviceContextService;
        #endregion

        #region Properties
        public IList<Network> KnownNetworks => deviceContextService.KnownNetworks.Data ?? new List<Network>();

        /// <summary>
        /// Reads Networks, not KnownNetworks, and builds a new list of SSIDs on each access.
        /// </summary>
        public IList<string> KnownSSIDs => deviceContextService.Networks.Select(network => network.SSID).ToList();

        public License License => deviceContextService.License.Data ?? new License();

        public IList<UserInfo> AllUsers => deviceContextService.AllUsers.Data ?? new List<UserInfo>();

        /// <summary>
        /// No fallback here: whatever Data holds, null included, is returned.
        /// </summary>
        public DeviceConfiguration DeviceConfiguration => deviceContextService.DeviceConfiguration.Data;
        #endregion

        #region Constructors
        public PreferencesViewModel(IDeviceContextService deviceContextService)
            {
            this.deviceContextService = deviceContextService;
            }
        #endregion

        #region Methods
        public void DeleteLicense()
            {
            // Deactivation is requested only when the service reports a license; otherwise the
            // call does nothing.
            if (deviceContextService.IsLicensed())
                {
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.DeactivateLicense);
                }
            }

        public void ActivateLicense(string email, string token)
            {
            // Activation is requested only when no license data is cached. The email goes in as
            // UserName and the token as AuthToken.
            if (deviceContextService.License.Data == null)
                {
                deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.ActivateLicense, new User
                    {
                    UserName = email,
                    AuthToken = token
                    });
                }
            }

        public void ForgetNetwork(string ssid)
            {
            deviceContextService.NetworkEvent.CreateEvent(NetworkAction.Forget, new Network { SSID = ssid });
            }

        public void DeleteUser(string id)
            {
            // The ID is sent in UserName, the same request the users page raises.
            deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.DeleteUser, new User { UserName = id });
            }

        public void AutomaticReset()
            {
            deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.AutomaticReset);
            // WifiStatus is reset to Unknown right after the reset is raised, without waiting for
            // any result.
            deviceContextService.WifiStatus = WifiStatusEnum.Unknown;
            }

        public void ManualReset(string token)
            {
            // A manual reset sends no user, only the token as an extra argument.
            deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.ManualReset, null, token);
            deviceContextService.WifiStatus = WifiStatusEnum.Unknown;
            }

        public void Initialize()
            {
            // Two requests are raised in order: list users first, then check the license.
            deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.ListUsers);
            deviceContextService.AuthenticationEvent.CreateEvent(AuthenticationAction.CheckLicense);
            }
        #endregion
        }
    }
