/*
 * One Wi-Fi network as the menu shows it: an SSID with its visible access points, the strongest
 * signal among them, whether any of them is secured, and whether the device knows (has saved) the
 * network or is connected to it. The Map overloads build it from a scan, from the saved list and
 * from the device's current connection.
 */
using DRARIDEXFlaskClient.API;

namespace MelmeZo.Models.Network
{
    public class Network
    {
        public string SSID { get; set; } = string.Empty;
        /// <summary>
        /// The device's id for a saved network; -1 while the network is not saved.
        /// </summary>
        public int ID { get; set; } = -1;
        public bool Known { get; set; }
        public bool Connected { get; set; }
        public SignalStrength SignalStrength { get; set; } = SignalStrength.FromPercentage(0);
        public List<AccessPoint> VisibleAPs { get; set; } = new();
        public SecurityMode SecurityType { get; set; } = SecurityMode.Open;

        /// <summary>
        /// One network per scanned SSID, marked known (with its id) when a saved network has that
        /// SSID and connected when it is the current network's SSID.
        /// </summary>
        public static List<Network> Map(Dictionary<string, List<AccessPoint>> aps, List<Network> known, Network? current)
        {
            var networks = new List<Network>();
            foreach (var (ssid, list) in aps)
            {
                if (string.IsNullOrEmpty(ssid) || list.Count == 0) continue;
                var saved = known.FirstOrDefault(net => net.SSID == ssid);
                networks.Add(new Network
                {
                    SSID = ssid,
                    VisibleAPs = list,
                    SignalStrength = list.Max(ap => ap.SignalStrength)!,
                    SecurityType = list.Any(ap => ap.SecurityType == SecurityMode.Secure) ? SecurityMode.Secure : SecurityMode.Open,
                    Known = saved != null,
                    ID = saved?.ID ?? -1,
                    Connected = current?.SSID == ssid
                });
            }
            return networks;
        }

        public static List<Network>? Map(List<SavedNetwork> saved)
        {
            return saved?.Select(net => new Network { SSID = net.Ssid, ID = net.Network_id, Known = true }).ToList();
        }

        /// <summary>
        /// The connected Wi-Fi network of a connection record whose Network is set.
        /// </summary>
        public static Network? Map(CurrentConnection conn)
        {
            var net = conn.Network;
            if (net == null) return null;
            return new Network
            {
                SSID = net.Ssid,
                ID = net.Network_id,
                Known = true,
                Connected = true,
                SignalStrength = SignalStrength.FromPercentage(net.Signal_strength),
                SecurityType = net.Security_mode == "passkey" ? SecurityMode.Secure : SecurityMode.Open
            };
        }
    }
}
