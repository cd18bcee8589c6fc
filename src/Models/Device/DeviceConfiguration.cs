/*
 * Holds a device's identity and status as public fields: software version, model, MAC addresses,
 * serial number, and the licence and cloud flags.
 */
namespace MelmeZo.Models.Device
{
    public class DeviceConfiguration
    {
        public string DeviceSoftwareVersion = string.Empty;
        public string DeviceModel = string.Empty;

        /// <summary>
        /// MAC addresses read "Unknown" until filled, while version, model and serial start empty
        /// and both flags start false.
        /// </summary>
        public string WifiMacAddress = "Unknown";
        public string EthernetMacAddress = "Unknown";
        public string MicrosegmentMacAddress = "Unknown";

        public string SerialNumber = string.Empty;

        public bool Licensed = false;
        public bool CloudConnected = false;
    }
}
