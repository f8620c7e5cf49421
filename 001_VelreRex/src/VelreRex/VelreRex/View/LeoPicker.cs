/*
 * A Picker that also holds a View, which XAML child content fills.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    [ContentProperty("Content")]
    public class LeoPicker : Picker
    {
        public View Content { get; set; }
    }
}
