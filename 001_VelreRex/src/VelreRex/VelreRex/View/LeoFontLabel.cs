/*
 * A Label subclass that adds nothing to the Xamarin.Forms Label.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class LeoFontLabel : Label
    {
    }
}
