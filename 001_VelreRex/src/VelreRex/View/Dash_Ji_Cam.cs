/*
 * A page titled Dash Ji Cam, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class Dash_Ji_Cam : ContentPage
    {
        public Dash_Ji_Cam()
        {
            this.Title = "Dash Ji Cam";
        }
    }
}
