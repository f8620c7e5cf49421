/*
 * A page titled Contact Us, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class Contact_Us : ContentPage
    {
        public Contact_Us()
        {
            this.Title = "Contact Us";
        }
    }
}
