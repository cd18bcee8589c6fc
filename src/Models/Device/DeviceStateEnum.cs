/*
 * Device states in alphabetical order, so ActivatedNotAuthenticated is 0 and is the default, and
 * Unknown is 8.
 */
namespace MelmeZo.Models.Device
{
    public enum DeviceStateEnum
    {
        ActivatedNotAuthenticated,
        Activating,
        Authenticated,
        Disconnected,
        Error,
        Initializing,
        Rebooting,
        Unactivated,
        Unknown
    }
}
