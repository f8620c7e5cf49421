/*
 * Returns true when the bound string equals the recruitment type held by RecHelper's shared
 * instance, so only the view tagged with the current type shows; converting back throws
 * NotSupportedException.
 */
using VelreRex.Helpers;
using System;
using Xamarin.Forms;

namespace Converters
{
    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a string becomes null here, and null matches only when the
            // current recruitment type is also null.
            var check = value as string;
            return check == RecHelper.Instance.CurrentRecruitmentType;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
