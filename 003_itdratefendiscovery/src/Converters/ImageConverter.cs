/*
 * Turns a System.Drawing image into a WPF BitmapImage so it can be bound to WPF image controls.
 * The image is encoded as PNG into a memory stream, and that stream becomes the bitmap's source.
 * Null gives null. Converting back always yields null, so the binding works one way only.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Image = System.Drawing.Image;

namespace it.dratefen.discovery.Converters;

//Image to ImageSource
[ValueConversion(typeof(Image), typeof(ImageSource))]
public class ImageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter,
        CultureInfo culture)
    {
        if (value == null)
        {
            return null;
        }

        var image = (Image)value;
        var bitmapimage = new BitmapImage();
        bitmapimage.BeginInit();
        var ms = new MemoryStream();
        image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
        // Saving leaves the stream positioned at its end, so it must be rewound or the bitmap
        // would read no data.
        ms.Seek(0, SeekOrigin.Begin);
        bitmapimage.StreamSource = ms;
        bitmapimage.EndInit();
        return bitmapimage;
    }

    public object ConvertBack(object value, Type targetType, object parameter,
        CultureInfo culture)
    {
        return null;
    }
}
