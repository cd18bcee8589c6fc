/*
 * Unknown is 0, so an unset adapter status reads as Unknown.
 */
namespace MelmeZo.Models
{
    public enum WifiAdapterStatus
    {
        Unknown,
        On,
        Off
    }
}
