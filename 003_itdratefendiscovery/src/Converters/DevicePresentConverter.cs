/*
 * Makes a bound element visible only when the bound value is not null. It is the exact inverse of
 * DeviceNotPresentConverter, so the two can switch between content and a placeholder.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace it.dratefen.discovery.Converters;

public class DevicePresentConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value == null ? Visibility.Collapsed : Visibility.Visible;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
