/*
 * A page titled Initialize, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class InitializePage : ContentPage
    {
        public InitializePage()
        {
            this.Title = "Initialize";
        }
    }
}
