/*
 * A page titled Rate The App, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class RateTheAppPage : ContentPage
    {
        public RateTheAppPage()
        {
            this.Title = "Rate The App";
        }
    }
}
