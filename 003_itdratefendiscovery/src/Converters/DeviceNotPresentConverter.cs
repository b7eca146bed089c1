/*
 * Makes a bound element visible only when the bound value is null, and collapses it otherwise. The
 * binding is one-way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace it.dratefen.discovery.Converters;

public class DeviceNotPresentConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Collapsed, not Hidden, so the element also gives up its layout space when a value
        // exists.
        return value == null ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
