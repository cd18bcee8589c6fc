/*
 * Open is 0, so an unset SecurityMode reads as Open.
 */
namespace MelmeZo.Models.Network
{
    public enum SecurityMode
    {
        Open,
        Secure
    }
}
