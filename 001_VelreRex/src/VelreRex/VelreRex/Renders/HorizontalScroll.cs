/*
 * A ScrollView subclass that adds no members or behaviour of its own.
 */
namespace VelreRex.Renders
{
    using Xamarin.Forms;

    public class HorizontalScroll : ScrollView
    {
    }
}
