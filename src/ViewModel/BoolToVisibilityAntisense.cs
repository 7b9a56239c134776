/*
 * Inverse of BoolToVisibility: true hides the element but keeps its layout space, and false shows
 * it. A null or non-bool value throws at the cast, and ConvertBack returns its input unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ContactTechnicalSupport.ViewModel
{
    public class BoolToVisibilityAntisense : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool status = (bool)value;

            if (status)
            {
                return Visibility.Hidden;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
