/*
 * Turns a bound connection state into a brush: the exact text "true" picks an accent colour from
 * the application resources, and any other value picks a dark system colour.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace MelmeZo.Helpers;

public class ConnectedConverter : IValueConverter {
    public ConnectedConverter() {
        Color onColor = (Color)(Application.Current.FindResource("DRARIDEXColor") ?? new Color() { A = 255, R = 0, G = 174, B = 239 });
        Color offColor = SystemColors.ControlDarkDarkColor;

        this.OnBrush = new(onColor);
        this.OffBrush = new(offColor);
    }

    public SolidColorBrush OnBrush { get; set; }
    public SolidColorBrush OffBrush { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {

        // The comparison is ordinal and case-sensitive on the value's string form, and a null
        // value throws before any brush is chosen.
        bool isOn = value.ToString() == "true";

        if(isOn)
            return this.OnBrush;
        else
            return this.OffBrush;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => throw new NotImplementedException();
}
