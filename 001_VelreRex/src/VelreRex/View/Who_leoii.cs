/*
 * A page titled Who Leo, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class Who_leoii : ContentPage
    {
        public Who_leoii()
        {
            this.Title = "Who Leo";
        }
    }
}
