/*
 * Collects a five-character verification code from five separate entries, moving focus forward as
 * each one gets text and submitting automatically once the fifth is filled. verify posts the
 * joined code through webServices. On success it stores the confirmation in LeoDB and replaces the
 * app's root page with MainPage. On failure the page stays up, shows the server's message and
 * posts device info. OnAppearing can push an OTP page on top whenever LeoDB holds a journey
 * message.
 */
namespace VelreRex
{
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Models;
    using VelreRex.API;
    using VelreRex.ViewModels;
    using ImageCircle.Forms.Plugin.Abstractions;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmailVerificationPage : ContentPage
    {
        public EmailVerificationPage()
        {
            this.InitializeComponent();
        }

        private async void verify(object sender, EventArgs e)
        {
            // The entries are checked in order, and the first empty one gets focus before anything
            // is sent. For example, with char_1 = "A" and char_2 = "", char_2 is focused and the
            // method returns, so the join below only runs when all five have text.
            if(string.IsNullOrEmpty(this.char_1.Text)){this.char_1.Focus(); return;}
            if(string.IsNullOrEmpty(this.char_2.Text)){this.char_2.Focus(); return;}
            if(string.IsNullOrEmpty(this.char_3.Text)){this.char_3.Focus(); return;}
            if(string.IsNullOrEmpty(this.char_4.Text)){this.char_4.Focus(); return;}
            if(string.IsNullOrEmpty(this.char_5.Text)){this.char_5.Focus(); return;}

            var hud = DependencyService.Get<Models.IHud>();
            hud.Show("Verifiying code...");
            // Entry order fixes the code's character order: "1", "2", "3", "4", "5" becomes
            // "12345".
            var codestring = this.char_1.Text + this.char_2.Text + this.char_3.Text + this.char_4.Text + this.char_5.Text;
            var response = await webServices.postEmailVerification(codestring);

            if(response.isSuccess == true){
                hud.Dismiss();
                // The flag is saved before the root page is swapped. Replacing
                // Application.Current.MainPage discards this page's navigation stack.
                await LeoDB.saveEmailConfirmation(true);
                Application.Current.MainPage = new MainPage();
            }else{
                // The page stays in place on failure, so the user can correct the entries and
                // submit again.
                hud.Dismiss();
                App.showToast(response.message);
                await webServices.postDeviceInfo();
            }
        }

        private async void ResendCode(object sender, EventArgs e)
        {
            var hud = DependencyService.Get<Models.IHud>();
            hud.Show("Resending Email...");

            var response = await webServices.resendEmailRequest();

            // The HUD is dismissed whatever the outcome, and the server's message is shown as a
            // toast.
            hud.Dismiss();
            App.showToast(response.message); await webServices.postDeviceInfo();
        }

        protected override void OnAppearing()
        {
            // This runs on every appearance. A stored journey message pushes OTPVerificationPageii
            // with that message's title, ID and text. The push is queued on the main thread, so it
            // happens after OnAppearing returns.
            var activityMsg = LeoDB.getJourneyMessages();
            if(activityMsg != null){
                Device.BeginInvokeOnMainThread(() => {
                    this.Navigation.PushAsync(new OTPVerificationPageii(activityMsg.Title, activityMsg.ID, activityMsg.Message));
                });
            }
        }

        private void OnChar1TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // Only a null Text leaves focus here. Any other value moves it to the next entry.
            if(this.char_1.Text != null){
                this.char_2.Focus();
            }
        }

        private void OnChar2TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            if(this.char_2.Text != null){
                this.char_3.Focus();
            }
        }

        private void OnChar3TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            if(this.char_3.Text != null){
                this.char_4.Focus();
            }
        }

        private void OnChar4TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            if(this.char_4.Text != null){
                this.char_5.Focus();
            }
        }

        private void OnChar5TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // verify is queued on the main thread with null event args, which it never reads.
            Device.BeginInvokeOnMainThread(async() => 
            {
                if(this.char_5.Text != null){
                    this.verify(this, null);
                }           
            });
        }
    }
}
