/*
 * A plain record whose strings start empty and whose IsCurrentUser starts false.
 */
namespace MelmeZo.Models.Device
{
    /// <summary>
    /// A computer signed in to the device.
    /// </summary>
    public class UserInfo
    {
        public string ID { get; set; } = string.Empty;
        public string Nickname { get; set; } = string.Empty;
        public string DeviceName { get; set; } = string.Empty;
        public string OperatingSystem { get; set; } = string.Empty;
        /// <summary>
        /// Unset dates stay at DateTime.MinValue, because DateTime is a value type.
        /// </summary>
        public DateTime DateCreated { get; set; }
        public DateTime DateLastLoggedIn { get; set; }
        public bool IsCurrentUser { get; set; }
    }
}
