/*
 * Each time it appears it fetches marketing text without a token, keeps it in api.Settings, then
 * makes MarketingPage the app's main page.
 */
namespace VelreRex
{
    using API;
    using Xamarin.Forms;

    public class SplashPage : ContentPage
    {
        public SplashPage()
        {
            this.Title = "Splash";
        }

        protected override async void OnAppearing()
        {
            api.Settings.marketing = await webServices.getMarketing();
            Application.Current.MainPage = new NavigationPage(new MarketingPage());
        }
    }
}
