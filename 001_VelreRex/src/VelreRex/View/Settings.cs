/*
 * A page titled Settings, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class Settings : ContentPage
    {
        public Settings()
        {
            this.Title = "Settings";
        }
    }
}
