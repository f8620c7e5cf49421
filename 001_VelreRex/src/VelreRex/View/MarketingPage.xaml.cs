/*
 * Shows a carousel landing page with marketing text and entry points for signing up, logging in
 * and viewing the privacy and data-protection pages. Both constructors set
 * FinallyLoading.isDisplayLifeonce, fill the text from api.Settings.marketing and subscribe to
 * assessment-cancel messages. Login picks InitializePage or LoginPage from the fetched product.
 * The link handlers use IJavaPage on Android and otherwise open the button's URI. Each carousel
 * swipe broadcasts the new page index.
 */
namespace VelreRex
{
    using API;
    using Models;
    using Messages;
    using Xamarin.Forms;
    using System;
    using Xamarin.Forms.Xaml;
    using Plugin.Messaging;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarketingPage : CarouselPage
    {
        private UserInfo userInfo;
        public MarketingPage()
        {
            FinallyLoading.isDisplayLifeonce = true;
            InitializeComponent();
            FillMarketingData();
            // Subscribes under GlobalConstants.AssessmentCancel with this page as the subscriber.
            // OnCancelledMessage handles the messages.
            MessagingCenter.Subscribe<CancelledMessage>(this, GlobalConstants.AssessmentCancel, OnCancelledMessage);
        }

        /// <summary>
        /// Performs the same steps as the parameterless constructor.
        /// </summary>
        public MarketingPage(int pgID)
        {
            FinallyLoading.isDisplayLifeonce = true;
            InitializeComponent();
            FillMarketingData();
            MessagingCenter.Subscribe<CancelledMessage>(this, GlobalConstants.AssessmentCancel, OnCancelledMessage);
        }

        /// <summary>
        /// Exactly one stack is made visible. "RU" shows stck_ru with return_text, "VI" shows
        /// stck_vi and sets no text, and any other state, null included, shows stck_else with
        /// return_text.
        /// </summary>
        private void FillMarketingData()
        {
            //returned vehicle client custom messages for serveral states
            if(api.Settings.marketing.return_state == "RU"){
                stck_ru.IsVisible = true; //large
                lbl_ru.Text = api.Settings.marketing.return_text;
                // A non-null, non-empty updated_text replaces return_text for the "RU" state.
                if(api.Settings.marketing.updated_text != null && api.Settings.marketing.updated_text != ""){
                    lbl_ru.Text = api.Settings.marketing.updated_text;
                }            
            }else if(api.Settings.marketing.return_state == "VI"){
                stck_vi.IsVisible = true; //small
            }else{
                stck_else.IsVisible = true; //medium
                lbl_else.Text = api.Settings.marketing.return_text;
            }
        }

        private async void signup(object sender, EventArgs e)
        {
            var hud = DependencyService.Get<IHud>();
            await this.Navigation.PushAsync(new IntroPageii());
        }

        private async void login(object sender, EventArgs e)
        {
            var refind = await webServices.getProductAsync() as LEOProducts;
            // A product with a null activity_summary goes to InitializePage. A null product or an
            // existing summary goes to LoginPage.
            if(refind != null && refind.activity_summary == null){
                if(Device.RuntimePlatform == Device.Android){
                    var hud = DependencyService.Get<IHud>();
                    hud.Show("Initializing...");
                    // On Android the push is queued on the main thread, and the HUD is dismissed
                    // once the push completes.
                    Device.BeginInvokeOnMainThread(async() =>
                    {
                        await this.Navigation.PushAsync(new InitializePage());
                        hud.Dismiss();
                    });
                }else{
                    await this.Navigation.PushAsync(new InitializePage());
                }
            }else{
                await this.Navigation.PushAsync(new LoginPage());
            }
        }

        protected override void OnCurrentPageChanged()
        {
            // The index of the current child is sent as an int under "CarouselPositionChanged".
            // IndexOf returns -1 when the page is not found.
            int i = this.Children.IndexOf(this.CurrentPage);
            MessagingCenter.Send<MarketingPage, int>(this, "CarouselPositionChanged", i);
        }

        private async void PrivacyAndPolicy(object sender, EventArgs e)
        {
            var button = (LeoButton)sender;
			if(Device.RuntimePlatform == Device.Android){
                var hud = DependencyService.Get<IHud>();
                hud.Show("Initializing...");
                Device.BeginInvokeOnMainThread(async() =>
                {
                    await DependencyService.Get<IJavaPage>().checkFunction(null, button.Id, null);
                    hud.Dismiss();
                });
			}else{
				// CommandParameter must hold an absolute URI string, because new Uri(string)
				// throws on relative ones.
				var url = new Uri(button.CommandParameter.ToString());
				Device.OpenUri(url);
			}
        }

        private async void DataProtection(object sender, EventArgs e)
        {
            var hud = DependencyService.Get<IHud>();
            hud.Show("Initializing...");
            Device.BeginInvokeOnMainThread(async() =>
            {
                // A fixed "9" identifier is passed to checkFunction on every platform, in place of
                // a button Id.
                await DependencyService.Get<IJavaPage>().checkFunction(null, "9", null);
                hud.Dismiss();
            });
        }

        protected void GetWebserviceResponse()
        {
            var hud = DependencyService.Get<Models.IHud>();
            Device.BeginInvokeOnMainThread(async() => 
            {
                
            });
        }

        private void OnCancelledMessage(CancelledMessage message)
        {
            // The action sheet appears only for a non-null message whose ShowReconnectMessage is
            // true. It is shown on the main thread.
            if (message != null && message.ShowReconnectMessage)
                    Device.BeginInvokeOnMainThread(() =>
                {
                    this.DisplayActionSheet("Connection lost", "Retry", "Close app", "Reconnecting");
                });
        }
    }
}
