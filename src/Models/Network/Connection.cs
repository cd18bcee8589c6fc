/*
 * Maps the API's current-connection record into a model of the device's active link. It covers
 * wired and wireless addresses, the wireless network if there is one, the internet and
 * captive-portal flags, the public IP and the secure lobby state. Map returns null when there is
 * neither a wireless network nor a wired local IP. The derived properties then choose a display
 * name, preferring the wired link over the wireless one.
 */
using DRARIDEXFlaskClient.API;

namespace MelmeZo.Models.Network
{
    /// <summary>
    /// Describes current network the device is connected to
    /// </summary>
    public class Connection
    {
        /// <summary>
        /// tries to get access to the internet
        /// </summary>
        public bool InternetAccess { get; set; }

        /// <summary>
        /// checks if connection goes through a captive portal
        /// </summary>
        public bool CaptivePortalDetected { get; set; }


        /// <summary>
        /// Wireless network if connected wirelessly
        /// </summary>
        public Network? Network { get; set; }


        /// <summary>
        /// network address info of the wireless interface
        /// </summary>
        public NetworkAddresses WirelessNetworkAddresses { get; set; }

        ///<summary>
        /// network address info of the wired interface
        /// </summary>
        public NetworkAddresses WiredNetworkAddresses { get; set; }

        /// <summary>
        /// connection has wired connection
        /// </summary>
        public bool HasWiredConnection { get => WiredNetworkAddresses?.Local_ip != null; }


        /// <summary>
        /// formal name for this connection, either the current ssid or "ethernet"
        /// </summary>
        public string ConnectionName
        {
            // Wired wins even when a wireless network is also present. A wired local IP gives
            // "Ethernet"; otherwise the SSID is used, and "Wi-Fi" when Network or its SSID is
            // null.
            get => HasWiredConnection ? "Ethernet" : Network?.SSID ?? "Wi-Fi";
        }

        /// <summary>
        /// describes state of secure lobby for connected device
        /// </summary>
        public SecureLobbyStateEnum SecureLobbyState { get; set; }


        /// <summary>
        /// public ip returned from server 
        /// </summary>
        public string? PublicIp { get; set; }


        public static Connection? Map(CurrentConnection conn)
        {
            // Returns null only when both the wireless network and the wired local IP are missing;
            // a record with either one is mapped.
            if (conn?.Network == null && conn?.Wired_network_addresses.Local_ip == null) return null;

            // Network.Map receives the whole record rather than conn.Network alone, and only when
            // a wireless network exists. The secure lobby text is translated by
            // SecureLobbyStateHelper.
            var model = new Connection()
            {
                Network = conn.Network != null ? Network.Map(conn) : null,
                InternetAccess = conn.Internet_access,
                CaptivePortalDetected = conn.Captive_portal_detected,
                WirelessNetworkAddresses = conn.Network_addresses,
                WiredNetworkAddresses = conn.Wired_network_addresses,
                PublicIp = conn.Public_ip,
                SecureLobbyState = SecureLobbyStateHelper.ToSecureLobbyState(conn.Secure_lobby_state),
                DraridexIp = conn.Secure_lobby_connections.Local_ip
            };

            return model;
        }
        /// <summary>
        /// Filled during Map from the local IP of the secure lobby connections.
        /// </summary>
        public string DraridexIp { get; set; }
    }
}
