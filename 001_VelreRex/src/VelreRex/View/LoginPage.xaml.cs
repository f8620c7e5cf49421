/*
 * Handles the login screen and routes users who want to sign up. RedirectTo chooses a path by the
 * style of the tapped button. The sign-up style checks for an existing product and journey before
 * choosing a page; any other style opens email sign-up. doLogin posts the credentials with the
 * device ID and branches on the response. The branches are: inactive account, one exact "already
 * sent" failure message, other failures, and success. Success swaps the root page, and some
 * journeys first trigger the EULA step.
 */
namespace VelreRex
{
    using Messages;
    using Xamarin.Forms;
    using System;
    using Xamarin.Forms.Xaml;
    using ImageCircle.Forms.Plugin.Abstractions;
    using VelreRex.API;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            this.InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        private async void RedirectTo(object sender, EventArgs e)
        {
            var hud = DependencyService.Get<Models.IHud>();
            // The style is compared with the BtnSignUp resource. Buttons with any other style skip
            // this block and reach EmailSignUpPageii below.
            if(((LeoButton)sender).Style == (Style)App.Current.Resources["BtnSignUp"]){
                hud.Show("Please Wait");
                var refind = await webServices.getProductAsync() as Models.LEOProducts;
                await LEOServices.refreshProducts();
                hud.Dismiss();
                // No product, or isUserExist false, means a new user, who goes to IntroPageii. An
                // existing user's journey is fetched with id 0 to decide the next step.
                if(refind == null || refind.isUserExist == false){
                    await this.Navigation.PushAsync(new IntroPageii());
                }else{
                    hud.Show("Detecting current product and plans...");
                    Device.BeginInvokeOnMainThread(async() =>
                    {
                        var r = await webServices.getJourneyInfo(0);
                        hud.Dismiss();
                        // An unverified email sends the user back through IntroPageii. A verified
                        // one only gets the server's message.
                        if(r.isEmailVarified == false){
                            await this.Navigation.PushAsync(new IntroPageii());
                        }else{
                            App.showToast(r.message); await webServices.postDeviceInfo();
                        }
                    });
                }
                // The return keeps the sign-up path from falling through to EmailSignUpPageii.
                return;
            }
            await this.Navigation.PushAsync(new EmailSignUpPageii());
        }

        private async void ForgetPassword(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new ForgetPasswordPage());
        }

        private async void doLogin(object sender, EventArgs e)
        {
            // Only null fields stop the login silently. An emptied field has non-null Text and is
            // still posted.
            if(this.username.Text == null){ return; }
            if(this.password.Text == null){ return; }

            var hud = DependencyService.Get<Models.IHud>();
            hud.Show("Authenticating...");
            var postDic = new Models.UserInfo(){
                UserName = this.username.Text,
                Password = this.password.Text,
                endpoint = null,
                DeviceID = Plugin.DeviceInfo.CrossDeviceInfo.Current.Id
            };
            var response = await webServices.postLoginRequest(postDic);

            // is_inactive is compared as the string "true". It is checked before isSuccess, so an
            // inactive account always goes to DisabledAccountPage.
            if(response.is_inactive == "true"){
                hud.Dismiss();
                await this.Navigation.PushAsync(new DisabledAccountPage(response.user_email));
                App.showToast(response.message); await webServices.postDeviceInfo();
                return;
            }

            if(response.isSuccess == false){
                // This branch depends on an exact text match. Any other wording from the server
                // falls into the toast branch.
                if(response.message == "A confirmation email has already been sent to your registered email address."){
                    hud.Dismiss();
                    App.Current.MainPage = new MainMasterPage(false);
                }else{
                    hud.Dismiss();
                    App.showToast(response.message); await webServices.postDeviceInfo();  
                }
            }else{
                // If plan_override is set, || short-circuits and the journey is never read.
                // Otherwise journey 53 enters this block and journey 50 skips it.
                if(response.plan_override != null || 
                    response.response_prod.data49.journey == 51 ||
                    response.response_prod.data49.journey == 52 ||
                    response.response_prod.data49.journey == 53 ||
                    response.response_prod.data49.journey == 54)
                {
                    await webServices.postDeviceInfo();
                    await EULEOHelper.accept_eula_to_show_riders();
                }
                // The root is swapped before the profile is fetched. On the override path
                // postDeviceInfo therefore runs twice, here and inside the block above.
                App.Current.MainPage = new MainPage();
                await webServices.getUserProfile();
                await webServices.postDeviceInfo();
            }
            hud.Dismiss();
        }
    }
}
