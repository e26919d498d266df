using System;
using System.Globalization;
using System.Windows.Data;

namespace CommonFrontEnd.View.Login
{
    /// <summary>
    /// Hands a password window's boxes to its command as one parameter: Tuple of the old (or
    /// default), new and confirm boxes.
    /// </summary>
    public class PasswordBoxesConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return Tuple.Create(values.Length > 0 ? values[0] : null, values.Length > 1 ? values[1] : null, values.Length > 2 ? values[2] : null);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
