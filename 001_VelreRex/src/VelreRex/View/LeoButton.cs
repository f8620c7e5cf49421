/*
 * A Button subclass that adds nothing to the Xamarin.Forms Button.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class LeoButton : Button
    {
    }
}
