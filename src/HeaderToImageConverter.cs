/*
 * Picks a tree icon from a node's path string. A path ending in a backslash, such as a drive root
 * "C:\", gets the disk drive image, an existing directory gets the folder image, and any other
 * path, files included, gets null. Both images load through a pack URI from the Images folder of
 * this assembly, and conversion back always throws.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows;
using System.IO;

namespace Belveza.Forms.Wpf.IDE
{
    [ValueConversion(typeof(string), typeof(bool))]
    public class HeaderToImageConverter : IValueConverter
    {
        public static HeaderToImageConverter Instance = new HeaderToImageConverter();

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            const string packagePath = "pack://application:,,,/" + 
                "Belveza.Forms.Wpf.IDE" +
                ";component/Images/";
            if ((value as string).EndsWith("\\"))
            {
                var drive = new Uri(packagePath + "diskdrive.png");
                var img = new BitmapImage(drive);
                return img;
            }
            else if (Directory.Exists((string)value))
            {
                var folder = new Uri(packagePath + "folder.png");
                var img = new BitmapImage(folder);
                return img;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Cannot convert back");
        }

        #endregion
    }
}
