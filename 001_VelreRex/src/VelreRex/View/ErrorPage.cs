/*
 * A page titled Error, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class ErrorPage : ContentPage
    {
        public ErrorPage()
        {
            this.Title = "Error";
        }
    }
}
