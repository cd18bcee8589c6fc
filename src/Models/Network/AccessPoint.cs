/*
 * Turns scanned access points from the API client into AccessPoint models grouped by SSID. Along
 * the way it converts the raw signal percentage into a SignalStrength band and the security mode
 * text into a SecurityMode.
 */
using System.Collections.Generic;
using DRARIDEXFlaskClient.API;

namespace MelmeZo.Models.Network
{
    /// <summary>
    /// Describes an access point the device can see
    /// when initiating the wireless connection process
    /// </summary>
    public class AccessPoint
    {
        /// <summary>
        /// Converts list of visble access points into correct
        /// dictionary, the 'key' is the access point's ssid
        /// and the value is a list of wifi networks that matches its
        /// ssid, this is for cases of multiple access points in the same
        /// area with the same ssid
        /// </summary>
        /// <param name="visibleAPs">list of APs the device can 'see' </param>
        /// <returns>map of APs </returns>
        public static Dictionary<string, List<AccessPoint>> Map(List<VisibleAP>? visibleAPs)
        {
            // A null list yields an empty map rather than null, so callers can enumerate the
            // result directly.
            if (visibleAPs == null) return new Dictionary<string, List<AccessPoint>>();

            var retAPs = new Dictionary<string, List<AccessPoint>>();

            visibleAPs.ForEach((ap) =>
            {
                // Only the exact string "passkey" marks a network Secure; any other value,
                // including null or different casing, becomes Open.
                var model = new AccessPoint
                {
                    Ssid = ap.Ssid,
                    Bssid = ap.Bssid,
                    SignalStrength = SignalStrength.FromPercentage(ap.Signal_strength),
                    SecurityType = ap.Security_mode == "passkey" ?
                                                         SecurityMode.Secure :
                                                         SecurityMode.Open,
                };

                // Example: scans of "Home" at 70%, "Home" at 40% and "Cafe" at 90% give two keys.
                // "Home" holds two entries in scan order and "Cafe" holds one.
                if (retAPs.TryGetValue(ap.Ssid, out var value))
                {
                    value.Add(model);
                }
                else
                {
                    var list = new List<AccessPoint>();
                    list.Add(model);
                    retAPs.Add(ap.Ssid, list);
                }
            });

            return retAPs;
        }

        public string Ssid { get; set; } = string.Empty;
        public string Bssid { get; set; } = string.Empty;
        /// <summary>
        /// Models built without Map default to a 0% Poor signal and Secure mode, whereas Map
        /// chooses Open for any network that is not passkey.
        /// </summary>
        public SignalStrength SignalStrength { get; set; } = SignalStrength.FromPercentage(0);
        public SecurityMode SecurityType { get; set; } = SecurityMode.Secure;
    }
}
