/*
 * Shared state that pages and windows read, set and watch. It holds event objects for raising
 * actions such as connect or forget and for hearing state changes, status enums, and device data
 * wrapped in Result, so that a failed read carries an error message instead of data. The networks
 * page and the blocked-IP window subscribe to StateChangeEvent and reread only the property named
 * by the StateUpdate that arrives.
 */
using MelmeZo.Events;
using MelmeZo.Models;
using MelmeZo.Models.Device;
using MelmeZo.Models.Network;
using DRARIDEXFlaskClient.API;
using User = MelmeZo.Models.Device.User;

namespace MelmeZo.Services
{
    /// <summary>
    /// The app's single view of the device, implemented by DeviceContextService.
    /// </summary>
    public interface IDeviceContextService
    {
        NetworkEvent NetworkEvent { get; }
        AuthenticationEvent AuthenticationEvent { get; }
        NotificationEvent NotificationEvent { get; }
        StateChangeEvent StateChangeEvent { get; }

        DeviceStateEnum DeviceState { get; set; }
        ConnectionStatusEnum ConnectionStatus { get; set; }
        SecureLobbyStateEnum SecureLobbyState { get; set; }
        WifiAdapterStatus WifiAdapterStatus { get; set; }
        DeviceConfiguration? DeviceConfiguration { get; set; }
        Result<Connection?> CurrentConnection { get; set; }
        Result<User?> User { get; set; }
        Result<License?> License { get; set; }
        Result<FileUploadSuccess?> LogUploadStatus { get; set; }
        Result<List<UserInfo>> AllUsers { get; set; }
        /// <summary>
        /// When Error is set, the networks page shows the error and ignores Data; a null Data is
        /// shown as an empty list.
        /// </summary>
        Result<List<Network>> KnownNetworks { get; set; }
        List<Network> Networks { get; set; }
        /// <summary>
        /// Get-only, so callers can change the list's contents but cannot replace the list.
        /// </summary>
        List<NetworkWarning> NetworkWarnings { get; }
        List<BlockedIP> BlockedIPs { get; set; }
        bool MainMenuOpen { get; set; }
        bool NetworkScanInProgress { get; set; }

        bool IsAuthenticated();
        bool IsActivated();
        bool IsActivating();
        bool IsDeviceConnected();
        bool IsInitializing();
        void AddBlockedIP(BlockedIP blockedIP);
    }
}
