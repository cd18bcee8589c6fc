/*
 * Wraps a signal percentage together with a quality band and lets strengths be ordered and
 * compared. FromPercentage sets both fields together, while the public constructor leaves them at
 * their defaults.
 */
using System;

namespace MelmeZo.Models.Network
{
    public class SignalStrength : IComparable<SignalStrength>
    {
        /// <summary>
        /// signal strength number representation
        /// from 0->100
        /// </summary>
        public int Value;
        /// <summary>
        /// signal strength enumerator representation
        /// </summary>
        public SignalStrengthEnum StrengthEnum;


        /// <summary>
        /// creates a signal strength model based on given signal strength percentage
        /// </summary>
        /// <param name="pct">signal strength percentage</param>
        /// <returns>signal strength model</returns>
        public static SignalStrength FromPercentage(int pct)
        {
            // Bands: above 80 is Excellent, 56 to 80 is Good, 31 to 55 is Moderate, and everything
            // else, including 0 and negative values, is Poor. For example, 80 is Good and 81 is
            // Excellent. Inputs are not clamped, so 120 stays 120 and is Excellent.
            if (pct > 80)
                return new SignalStrength() { Value = pct, StrengthEnum = SignalStrengthEnum.Excellent };

            else if (pct <= 80 && pct > 55)
                return new SignalStrength() { Value = pct, StrengthEnum = SignalStrengthEnum.Good };

            else if (pct <= 55 && pct > 30)
                return new SignalStrength() { Value = pct, StrengthEnum = SignalStrengthEnum.Moderate };

            else
                return new SignalStrength() { Value = pct, StrengthEnum = SignalStrengthEnum.Poor };
        }

        #region sorting helpers
        /// <summary>
        /// Compares only Value, so two readings in the same band still order by their exact
        /// percentage; StrengthEnum is ignored.
        /// </summary>
        public int CompareTo(SignalStrength other)
        {
            return this.Value.CompareTo(other.Value);
        }

        /// <summary>
        /// Both operators dereference their operands, so neither side may be null.
        /// </summary>
        public static bool operator >(SignalStrength s1, SignalStrength s2)
        {
            return s1.Value > s2.Value;
        }
        public static bool operator <(SignalStrength s1, SignalStrength s2)
        {
            return s1.Value < s2.Value;
        }
        #endregion


        public SignalStrength() { }
    }

}
