/*
 * Holds the app's single view of the device and its network: device state, current Wi-Fi
 * connection, scanned and known networks, user, licence, warnings and blocked addresses. Setters
 * store the value and raise a StateChangeEvent naming what changed, so listeners re-read the
 * property rather than receive the value. Some setters cascade: a user with data sets DeviceState
 * to Authenticated, a drop to Disconnected clears networks and the connection, and a new
 * connection updates ConnectionStatus, SecureLobbyState and the no-internet warning. User-facing
 * messages go through NotificationEvent, and all four events use the dispatcher passed to the
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using MelmeZo.Events;
using MelmeZo.Flask.Config;
using MelmeZo.Helpers;
using MelmeZo.Models;
using MelmeZo.Models.Device;
using MelmeZo.Models.Network;
using MelmeZo.Services;
using Serilog;
using DRARIDEXFlaskClient.API;
using User = MelmeZo.Models.Device.User;
using MelmeZo.Events.Actions;

namespace MelmeZo.Flask.Services
{
    public class DeviceContextService: IDeviceContextService
    {
        public NetworkEvent NetworkEvent { get; private set; }
        public AuthenticationEvent AuthenticationEvent { get; private set; }
        public NotificationEvent NotificationEvent { get; private set; }
        public StateChangeEvent StateChangeEvent { get; private set; }

        private List<Network> networks = new();
        /// <summary>
        /// Starts as a Result with null Data, meaning no connection; the CurrentConnection setter
        /// reads currentConnection.Data, so the field itself must never be null.
        /// </summary>
        private Result<Connection?> currentConnection = new() { Data = null };
        private SecureLobbyStateEnum secureLobbyState = SecureLobbyStateEnum.Unknown;
        private Result<List<Network>> knownNetworks = new() { Data = new() };
        private Result<User?> user = new() { Data = null };
        private Result<License?> license = new() { Data = null };
        private Result<List<UserInfo>> allUsers = new() { Data = new() };
        private Result<FileUploadSuccess?> logUploadStatus = new() { Data = null };

        private DeviceConfiguration? deviceConfiguration = null;
        private ConnectionStatusEnum connectionStatus = ConnectionStatusEnum.Unknown;
        private WifiAdapterStatus wifiAdapterStatus = WifiAdapterStatus.Unknown;
        private DeviceStateEnum deviceState = DeviceStateEnum.Unknown;
        /// <summary>
        /// Starts true, so a scan counts as in progress until something sets it false.
        /// </summary>
        private bool networkScanInProgress = true;
        private List<NetworkWarning> networkWarnings = new();
        private List<BlockedIP> blockedIPs = new();
        private bool mainMenuOpen = false;

        public DeviceContextService(Dispatcher dispatcher)
        {
            NetworkEvent = new(dispatcher);
            AuthenticationEvent = new(dispatcher);
            NotificationEvent = new(dispatcher);
            StateChangeEvent = new(dispatcher);
        }

        /// <summary>
        /// Raises the event and logs only when Equals(oldValue, newValue) is false; null equals only
        /// null. For List&lt;T&gt; this is reference equality: a new list always counts as a
        /// change, while the same list assigned again, even after edits, does not.
        /// </summary>
        private void ChangeState(object? oldValue, object? newValue, StateUpdate state) {
            if (!Equals(oldValue, newValue)) {
                StateChangeEvent.ChangeState(state, null, null);
                Log.Information($"Changing {state} from {oldValue} to {newValue}");
            }
        }

        public void AddBlockedIP(BlockedIP blockedIP) {
            // The newest blocked address goes to the front. The event fires every time, even when
            // the same address is already listed.
            BlockedIPs.Insert(0, blockedIP);
            StateChangeEvent.ChangeState(StateUpdate.BlockedIP, null, null);
        }

        public void AddNetworkWarning(NetworkWarning warning) {
            // Duplicates are judged by Title only: a second warning with an existing title is
            // dropped with no notification and no event.
            if (networkWarnings.Where(warn => warn.Title == warning.Title).Count() == 0) {
                // Only severities above Low raise a notification; the rest are listed silently.
                if (warning.Severity > NetworkWarningSeverity.Low) {
                    NotificationEvent.Notify(warning.Description);
                }
                networkWarnings.Add(warning);
                StateChangeEvent.ChangeState(StateUpdate.NetworkWarnings, null, null);
            }
        }

        public void RemoveNetworkWarning(NetworkWarning warning) {
            // IndexOf matches with the warning's Equals, unlike AddNetworkWarning, which matches
            // on Title.
            int index = networkWarnings.IndexOf(warning);

            if (index > -1) {
                networkWarnings.RemoveAt(index);
                StateChangeEvent.ChangeState(StateUpdate.NetworkWarnings, null, null);
            }
        }

        public void RemoveAllNetworkWarnings()
        {
            // The event fires even when the list was already empty.
            networkWarnings.RemoveAll(el => true);
            StateChangeEvent.ChangeState(StateUpdate.NetworkWarnings, null, null);
        }

        public bool MainMenuOpen { get => mainMenuOpen ; set => mainMenuOpen = value; }

        // Gets/Sets the device's state. Will generate events on device transitions
        public DeviceStateEnum DeviceState
        {
            get => deviceState;
            set
            {
                DeviceStateEnum oldState = deviceState;

                deviceState = value;
                ChangeState(oldState, value, StateUpdate.DeviceState);

                // Cleanup runs only on the move into Disconnected; setting Disconnected again
                // skips it. deviceState is already assigned, so the CurrentConnection setter sees
                // the device as not connected and skips its own disconnect notification. Example:
                // Authenticated to Disconnected notifies, empties Networks in place (no Networks
                // event), stores a null connection, which makes ConnectionStatus Disconnected, and
                // the next line then sets it to Unknown.
                if (oldState != DeviceStateEnum.Disconnected && value == DeviceStateEnum.Disconnected)
                {
                    NotificationEvent.Notify("Your Draridex device is now disconnected.");
                    Networks.Clear();
                    CurrentConnection = new Result<Connection?>() { Data = null };
                    ConnectionStatus = ConnectionStatusEnum.Unknown;
                    RemoveAllNetworkWarnings();
                }
            }
        }

        /// <summary>
        /// Needs both a settled device state and a known connection status; ConnectionStatus
        /// becomes Unknown on disconnect, so the menu stays unavailable until a connection is
        /// assigned again.
        /// </summary>
        public bool MainMenuAvailable()
        {
           return deviceState != DeviceStateEnum.Rebooting &&
                deviceState != DeviceStateEnum.Initializing &&
                deviceState != DeviceStateEnum.Disconnected &&
                deviceState != DeviceStateEnum.Unknown &&
                deviceState != DeviceStateEnum.Activating &&
                connectionStatus != ConnectionStatusEnum.Unknown;
        }


        public bool IsAuthenticated()
        {
            return DeviceState == DeviceStateEnum.Authenticated;
        }

        public bool IsActivated()
        {
            return DeviceState == DeviceStateEnum.ActivatedNotAuthenticated || DeviceState == DeviceStateEnum.Authenticated;
        }
        
        // if we are not in the middle of an transition state, and we aren't disconnected, then we are initialized
        public bool IsInitialized()
        {
            return IsDeviceConnected() && !IsInitializing() && DeviceState != DeviceStateEnum.Rebooting;
        }

        public bool IsInitializing()
        {
            return DeviceState == DeviceStateEnum.Initializing;
        }

        public bool IsActivating()
        {
            return DeviceState == DeviceStateEnum.Activating;
        }

        public bool IsDeviceConnected()
        {
            // Unknown counts as not connected, so before any state arrives the device is treated
            // as disconnected.
            return DeviceState != DeviceStateEnum.Disconnected && DeviceState != DeviceStateEnum.Unknown;
        }

        public bool HasInternet()
        {
            // Internet access is inferred from authentication alone; the connection's
            // InternetAccess flag is not read here.
            return IsAuthenticated();
        }

        public bool SystemWifiEnabled() {
            return wifiAdapterStatus == WifiAdapterStatus.On;
        }

        public DeviceConfiguration? DeviceConfiguration
        {
            get => deviceConfiguration;
            set
            {
                // value must not be null despite the nullable type, because CloudConnected is read
                // from it before it is stored.
                Log.Information($"Device configuration set. Connected: " + value.CloudConnected.ToString());
                DeviceConfiguration? oldConfiguration = deviceConfiguration;
                deviceConfiguration = value;
                ChangeState(oldConfiguration, deviceConfiguration, StateUpdate.DeviceConfiguration);
            }
        }

        public ConnectionStatusEnum ConnectionStatus
        {
            get => connectionStatus;
            set
            {
                // Changing statuses
                ConnectionStatusEnum oldStatus = connectionStatus;
                ConnectionStatusEnum newStatus = value;

                connectionStatus = newStatus;
                // Connection status changes are reported under StateUpdate.WifiStatus.
                ChangeState(oldStatus, newStatus, StateUpdate.WifiStatus);
            }
        }

        public Result<Connection?> CurrentConnection
        {
            get => currentConnection;
            set
            {
                Result<Connection?> oldConnectionResult = currentConnection;
                Result<Connection?> newConnectionResult = value;

                // These checks compare against the stored connection, which is only replaced near
                // the end of the setter. Null to non-null counts as connecting, and the
                // notification shows only when authenticated.
                if (currentConnection.Data == null && newConnectionResult.Data != null)
                {
                    if (IsAuthenticated())
                    {
                        NotificationEvent.Notify($"Connected securely to {newConnectionResult.Data?.Network?.SSID}");
                    }

                    ConnectionStatus = ConnectionStatusEnum.Connected;
                }
                else if (IsDeviceConnected() && currentConnection.Data != null && newConnectionResult.Data == null)
                {
                    // Non-null to null while the device still counts as connected is a drop; the
                    // SSID comes from the old connection because the new one has none. It is
                    // announced only when the user allows interruption notifications.
                    if (UserSettingsHelper.AllowConnectionInterruptionNotifications)
                        NotificationEvent.Notify($"Disconnected from {currentConnection?.Data?.Network?.SSID}");

                    ConnectionStatus = ConnectionStatusEnum.Disconnected;
                }

                // Runs on every authenticated assignment with a connection, not only on changes:
                // it requests that system Wi-Fi be disabled and refreshes the no-internet warning
                // each time. AddNetworkWarning ignores repeats by title, so an ongoing outage
                // notifies once.
                if (IsAuthenticated() && newConnectionResult.Data != null)
                {
                    NetworkEvent.CreateEvent(NetworkAction.DisableSystemWifi);

                    if (!newConnectionResult.Data.InternetAccess)
                    {
                        AddNetworkWarning(NetworkWarning.NoInternetAccess);
                    }
                    else
                    {
                        RemoveNetworkWarning(NetworkWarning.NoInternetAccess);
                    }
                }

                // Stored only after the checks above, which rely on currentConnection still
                // holding the old value.
                currentConnection = newConnectionResult;
                SecureLobbyState = newConnectionResult.Data?.SecureLobbyState ?? SecureLobbyStateEnum.Unknown;
                // Recomputed every time, so the status ends as Connected or Disconnected even when
                // neither branch above ran.
                ConnectionStatus = (newConnectionResult.Data == null) ? ConnectionStatusEnum.Disconnected : ConnectionStatusEnum.Connected;

                ChangeState(oldConnectionResult, newConnectionResult, StateUpdate.CurrentConnection);
            }
        }

        public SecureLobbyStateEnum SecureLobbyState
        {
            get => secureLobbyState;
            set
            {
                SecureLobbyStateEnum oldState = secureLobbyState;
                SecureLobbyStateEnum newState = value;

                secureLobbyState = value;

                // Notifies only on an actual change, for states the helper selects, and only when
                // authenticated; the value is stored either way and no StateChangeEvent is raised.
                if ((oldState != newState) && SecureLobbyStateHelper.ShouldNotify(newState) && IsAuthenticated())
                {
                    NotificationEvent.Notify($"Secure Lobby is now {SecureLobbyStateHelper.GetName(newState).ToLower()}");
                }
            }
        }

        public List<Network> Networks
        {
            get => networks;
            set {
                List<Network> oldNetworks = networks;
                List<Network> newNetworks = value;
                
                networks = newNetworks;
                // Lists compare by reference, so assigning any new list fires the event, while
                // edits made through the getter fire none.
                ChangeState(oldNetworks, newNetworks, StateUpdate.Networks);
            }
        }

        public Result<License?> License
        {
            get => license;
            set
            {
                Result<License?> oldLicense = license;
                Result<License?> newLicense = value;

                license = newLicense;
                ChangeState(oldLicense, newLicense, StateUpdate.License);
            }
        }

        public Result<User?> User
        {
            get => user;
            set
            {
                Result<User?> oldUser = user;
                Result<User?> newUser = value;

                // A user with no data clears all warnings; a user with data sets DeviceState to
                // Authenticated on every assignment, whatever the previous state was.
                if (newUser.Data == null) {
                    RemoveAllNetworkWarnings();
                }
                else {
                    // Maintain device state along with user state timings
                    DeviceState = DeviceStateEnum.Authenticated;
                }

                user = newUser;
                ChangeState(oldUser, newUser, StateUpdate.User);
            }
        }

        public List<NetworkWarning> NetworkWarnings {
            // Exposes the live list with no setter, so readers see additions and removals
            // immediately.
            get => networkWarnings;
        }

        public List<BlockedIP> BlockedIPs
        {
            get => blockedIPs;
            set => blockedIPs = value;
        }

        public WifiAdapterStatus WifiAdapterStatus
        {
            get => wifiAdapterStatus;
            set
            {
                WifiAdapterStatus oldState = wifiAdapterStatus;
                WifiAdapterStatus newState = value;

                // Returns early on no change, so ChangeState below always sees differing values.
                if (newState == wifiAdapterStatus)
                {
                    return;
                }

                // Warns only on the Off to On edge while the device is connected; Unknown to On
                // gives no warning.
                if (newState == WifiAdapterStatus.On && wifiAdapterStatus == WifiAdapterStatus.Off && IsDeviceConnected())
                {
                    NotificationEvent.Notify("Draridex has detected this computer's native Wi-Fi has been turned on. In order for Draridex to protect you, please turn it back off.");
                }

                wifiAdapterStatus = newState;
                ChangeState(oldState, newState, StateUpdate.WifiAdapterStatus);
            }
        }

        public Result<List<Network>> KnownNetworks
        {
            get => knownNetworks;
            set
            {
                knownNetworks = value;
                // Fires on every assignment, with no comparison to the previous value; AllUsers
                // below behaves the same.
                StateChangeEvent.ChangeState(StateUpdate.KnownNetworks, null, null);
            }
        }

        public Result<List<UserInfo>> AllUsers
        {
            get => allUsers;
            set
            {
                allUsers = value;
                StateChangeEvent.ChangeState(StateUpdate.AllUsers, null, null);
            }
        }

        public bool NetworkScanInProgress
        {
            get => networkScanInProgress;
            set
            {
                networkScanInProgress = value;

                // Only the start of a scan raises a Networks event; setting it false raises
                // nothing.
                if (value)
                {
                    StateChangeEvent.ChangeState(StateUpdate.Networks, null, null);
                }
            }
        }

        public Result<FileUploadSuccess?> LogUploadStatus
        {
            get => logUploadStatus;
            set
            {
                Result<FileUploadSuccess?> oldLogUploadStatus = logUploadStatus;
                Result<FileUploadSuccess?> newLogUploadStatus = value;
                logUploadStatus = value;
                ChangeState(oldLogUploadStatus, newLogUploadStatus, StateUpdate.UploadLogs);

            }
        }
    }
}
