/*
 * A page titled Intro, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class IntroPageii : ContentPage
    {
        public IntroPageii()
        {
            this.Title = "Intro";
        }
    }
}
