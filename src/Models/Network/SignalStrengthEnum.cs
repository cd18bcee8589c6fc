/*
 * Excellent is 0, so an unset value reads as Excellent.
 */
namespace MelmeZo.Models.Network
{
    public enum SignalStrengthEnum
    {
        Excellent,
        Good,
        Moderate,
        Poor
    }
}
