/*
 * Connected is first, so an unset status reads as Connected, not Unknown.
 */
namespace MelmeZo.Models.Network
{
    public enum ConnectionStatusEnum
    {
        Connected,
        Connecting,
        Disconnected,
        NoInternet,
        Unknown
    }
}
