/*
 * Turns a bound FingerPrintCard into a bool that is true when the card is active, so a view shows
 * only for active cards; converting back throws NotSupportedException.
 */
using VelreRex.Models;
using System;
using Xamarin.Forms;

namespace Converters
{
    public class VisibilityActiveConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var card = value as FingerPrintCard;
            return card.IsActive;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
