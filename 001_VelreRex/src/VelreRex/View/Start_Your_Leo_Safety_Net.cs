/*
 * A page titled Start Your Leo Safety Net, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class Start_Your_Leo_Safety_Net : ContentPage
    {
        public Start_Your_Leo_Safety_Net()
        {
            this.Title = "Start Your Leo Safety Net";
        }
    }
}
