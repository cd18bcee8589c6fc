/*
 * Scales a bound size by the factor in the converter parameter, read with invariant culture, and
 * returns the product as text: 800 with "0.75" gives "600". ConvertBack leaves the source
 * unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MelmeZo.Helpers;

public class WindowSizeConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
        return (System.Convert.ToDouble(value) * System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture))
            .ToString("G0", CultureInfo.InvariantCulture);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => System.Windows.DependencyProperty.UnsetValue;
}
