namespace VelreRex
{
    using Xamarin.Forms;

    public class SplashPage : ContentPage
    {
        public SplashPage()
        {
            this.Title = "Splash";
        }
    }
}
