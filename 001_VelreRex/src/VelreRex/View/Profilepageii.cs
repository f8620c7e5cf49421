/*
 * A page titled Profile, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class Profilepageii : ContentPage
    {
        public Profilepageii()
        {
            this.Title = "Profile";
        }
    }
}
