/*
 * Turns a bound value into a brush for one-way WPF bindings. The value and the converter parameter
 * are both parsed as integers; values below the parameter get OffBrush, the rest get OnBrush. Both
 * brushes are built once in the constructor and can be swapped through their setters.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace MelmeZo.Helpers
{
    public class StrengthConverter : IValueConverter
    {
        public SolidColorBrush OnBrush { get; set; }
        public SolidColorBrush OffBrush { get; set; }

        public StrengthConverter()
        {
            // Falls back to a fixed colour when the DRARIDEXColor resource is not found.
            var customColor = ResourceHelper.FindColor(Application.Current, "DRARIDEXColor") ?? Color.FromArgb(255, 0, 174, 239);
            // The off colour is read once at construction, so later changes to the system colour
            // do not reach this converter.
            var offColor = SystemColors.ControlDarkColor;

            OnBrush = new SolidColorBrush(customColor);
            OffBrush = new SolidColorBrush(offColor);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int current = 0;
            int reference = 0;

            // Both sides go through ToString, so boxed ints and numeric strings parse alike; a
            // null value or parameter yields a null string, which TryParse rejects.
            if (int.TryParse(value?.ToString(), out current) && int.TryParse(parameter?.ToString(), out reference))
            {
                // With parameter 3, a value of 2 gives OffBrush while 3 and above give OnBrush, so
                // equality counts as on.
                return current < reference ? OffBrush : OnBrush;
            }
            else
            {
                // Null, text or decimals such as "2.5" give a transparent brush rather than an
                // exception.
                return System.Windows.Media.Brushes.Transparent;
            }
        }

        /// <summary>
        /// Only one-way use works; a binding that writes back through this converter throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
