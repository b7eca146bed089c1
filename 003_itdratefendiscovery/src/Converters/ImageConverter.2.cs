/*
 * Turns a System.Drawing image into a WPF BitmapImage. It saves the image as PNG into a memory
 * stream and loads the bitmap from that stream. A null value gives null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Windows;
using System.IO;


namespace it.dratefen.discovery.Converters
{
    [ValueConversion(typeof(Image), typeof(System.Windows.Media.ImageSource))]
    public class ImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;
            var img = (System.Drawing.Image)value;

            MemoryStream ms = new MemoryStream();
            img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            // The stream is rewound after saving because the bitmap reads from the stream's
            // current position.
            ms.Seek(0, SeekOrigin.Begin);

            System.Windows.Media.Imaging.BitmapImage ret = new System.Windows.Media.Imaging.BitmapImage();
            ret.BeginInit();
            ret.StreamSource = ms;
            ret.EndInit();
            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
