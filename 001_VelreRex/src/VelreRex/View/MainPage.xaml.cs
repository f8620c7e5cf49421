/*
 * Hosts the side menu as the master of a MasterDetailPage and turns each tapped menu item into a
 * pushed page. NavigateTo switches on the item's PageId. Some cases build a page directly. Others
 * first fetch data with the shared HUD shown, or push a modal ErrorPage themselves and leave
 * displayPage null. Any non-null result is wrapped in a NavigationPage styled from the app
 * resources and pushed. A null result ends without navigation.
 */
namespace VelreRex
{
    using System;
    using API;
    using Models;
    using Messages;
    using Functions;
    using Xamarin.Forms;
    using Newtonsoft.Json;
    using ViewModels;
    using Xamarin.Forms.Xaml;
    using Syncfusion.ListView.XForms;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {
        /// <summary>
        /// Reassigned at the start of every NavigateTo call, so all switch cases share the same HUD
        /// instance.
        /// </summary>
        IHud hud;
        public MainPage()
        {
            this.InitializeComponent();
            // menu is the Menu page from this page's XAML. Its ListView property exposes the list
            // whose taps drive navigation.
            this.menu.ListView.ItemTapped += this.OnMenuItemTapped;
        }

        /// <summary>
        /// Each case either sets displayPage, returns early, or leaves it null. The code after the
        /// switch pushes only a non-null page.
        /// </summary>
        private async void NavigateTo(MenuPageItem menu)
        {
            this.hud = DependencyService.Get<IHud>();
            Page displayPage = null;
            switch (menu.PageId)
            {
                case 0:
                    displayPage = new Profilepageii();
                break;
                case 1:
                    displayPage = new Products();
                break;
                case 2:
                    this.hud.Show("Getting available plans...");
                    var json = await LEOServices.availablePlans();
                    // return_result is stored as a string only when the response deserializes and
                    // has that field. AvailablePlans is shown either way.
                    var availablePlansJSON = (ResponseStatus)JsonConvert.DeserializeObject(json, typeof(ResponseStatus));
                    if (availablePlansJSON?.return_result != null)
                        await LeoDB.availablePlans(availablePlansJSON.return_result.ToString());
                    this.hud.Dismiss();

                    displayPage = new AvailablePlans();
                break;
                case 3:
                    this.hud.Show("Getting product information...");
                    var response = await webServices.getProductAsync() as LEOProducts;
                    this.hud.Dismiss();
                    // With no product, or a user who does not exist, the method returns and
                    // nothing is pushed.
                    if(response == null || response.isUserExist == false){ return; };

                    this.hud.Show("Getting riders...");
                    var riders = await webServices.getRidersList();
                    this.hud.Dismiss();
                    // Only the background differs between these branches. plan_frame.png is used
                    // when the riders message equals App.Texts.Error, and plan_frame4.png
                    // otherwise.
                    if(riders.message == App.Texts.Error){
                        displayPage = new PlanPotential(35){
                            BackgroundImage = (ImageSource)"plan_frame.png",
                            title = App.Texts.PlanPotentialTitle
                        };
                    }else{
                        displayPage = new PlanPotential(35){
                            BackgroundImage = (ImageSource)"plan_frame4.png",
                            title = App.Texts.PlanPotentialTitle
                        };
                    }
                break;
                case 4:
                    var res = await webServices.getProductAsync() as LEOProducts;
                    // jour starts as a fresh LEOJourney. If the fetch throws, the finally block
                    // still builds ActivityTracker from that empty instance.
                    var jour = new LEOJourney();
    				try
    				{
    					jour = await webServices.getJourneyInfo(res.data49.pgid);
    				}
    				catch (Exception e)
    				{
    					
    				}
    				finally
    				{
    					displayPage = new ActivityTracker(jour);
    				}
                break;
                case 5:
                    var prod = await webServices.getProductAsync() as LEOProducts;
                    // journeyTM starts empty. A throw leaves referrals as the default instance has
                    // them, and the catch dismisses the HUD.
                    var journeyTM = new MyTeamJourney();
    				try
    				{
                        this.hud.Show("Loading...");
    					journeyTM = await webServices.getTeamJourneyInfo(prod.data49.my_team_pgid.ToString());

                        this.hud.Dismiss();
    				}
    				catch (Exception e)
    				{
                        this.hud.Dismiss();
    				}
    				finally
    				{
                        // A non-empty referrals list opens AddressBook. Otherwise the referral
                        // details are fetched, LEOServices.error_referrals is toasted and
                        // displayPage stays null, so nothing is pushed.
                        if(journeyTM.referrals != null && journeyTM.referrals.Count > 0){
                            displayPage = new AddressBook(journeyTM);
                        }else{
                            await LEOServices.lifeJourneyDetailWithReferrals();
                            App.showToast(LEOServices.error_referrals);
                            await webServices.postDeviceInfo();
                        }
    				}
                break;
                case 6:
                    displayPage = new Settings();
                break;
                case 7:
                    displayPage = new Profilepageii();
                break;
                case 8:
                    this.hud.Show("Getting profile...");
                    // The locally stored profile is used first. A null result falls back to
                    // fetching it from webServices.
                    var userInfo = await LeoDB.getProfileInfo();
                    if(userInfo != null){
                        displayPage = new ProfileDetail(userInfo);
                    }else{
                        userInfo = await webServices.getUserProfile();
                        displayPage = new ProfileDetail(userInfo);
                    }
                    this.hud.Dismiss();
                break;
                case 9:
                    displayPage = new GetHelp();
                break;
                case 10:
                    displayPage = new BugReport();
                break;
                case 11:
                    displayPage = new GetHelp();
                break;
                case 12:
                    displayPage = new FAQs();
                break;
                case 13:
                    displayPage = new MembershipMaterials();
                break;
                case 15:
                    displayPage = new CertMemberCards(2);
                break;
                case 16:
                    displayPage = new MembershipMaterials();
                break;
                case 17:
                    displayPage = new RewardsAndPerks();
                break;
                case 18:
                    displayPage = new Contact_Us();
                break;
                case 19:
                    displayPage = new Who_leoii();
                break;
                case 20:
                    displayPage = new OurGuarantee();
                break;
                case 21:
                    displayPage = new ReferFriends();
                break;
                case 22:
                    displayPage = new RateTheAppPage();
                break;
                case 23:
                    displayPage = new TermsOfUse();
                break;
                case 24:
                    displayPage = new Start_Your_Leo_Safety_Net();
                break;
                case 25:
                    displayPage = new AutoSmartCalc(checker: "Basic");
                break;
                case 26:
                    displayPage = new Products();
                break;
                case 27:
                    displayPage = new Identity();
                break;
                case 28:
                    displayPage = new Dash_Ji_Cam();
                break;
                case 29:
                    this.hud.Show("Loading...");

                    var str_riders = await LEOServices.getAvailableRidersClaims();
                    // status_code is read from LEOServices after the call. 611 pushes ErrorPage
                    // modally inside its own styled NavigationPage and leaves displayPage null, so
                    // the final push is skipped.
                    if(LEOServices.status_code == 611){
                        NavigationPage NP = new NavigationPage(new ErrorPage());
                        NP.BarBackgroundColor = (Color)App.Current.Resources["FullTransparent"];
                        NP.BarTextColor = (Color)App.Current.Resources["BlackText"];
                        NP.Title = "Error";
                        await this.Navigation.PushModalAsync(NP);
                    }else{
                        displayPage = new FileClaim();
                    }

                    this.hud.Dismiss();
                break;
                case 30:
                    this.hud.Show("Getting priority numbers...");
                    var claimStatus = await LEOServices.getClaimStatus();
                    this.hud.Dismiss();

                    // Same 611 handling as the claims case, except that the HUD has already been
                    // dismissed here.
                    if(LEOServices.status_code == 611){
                        NavigationPage NP = new NavigationPage(new ErrorPage());
                        NP.BarBackgroundColor = (Color)App.Current.Resources["FullTransparent"];
                        NP.BarTextColor = (Color)App.Current.Resources["BlackText"];
                        NP.Title = "Error";
                        await this.Navigation.PushModalAsync(NP);
                    }else{
                        displayPage = new PriorityNumber(claimStatus);
                    }
                break;
                case 31:
                    displayPage = new Safe_Driver_Rewards_Ji_Cam();
                break;
                case 32:
                    displayPage = new SafeDriverRewards();
                break;
                // Leaves displayPage null, so nothing is pushed. Menu lists no item with this id.
                case 33:
                break;
                case 34:
                    this.hud.Show("Getting Notifications...");
                    var notificationList = await LEOServices.getNotifications();
                    this.hud.Dismiss();
                    // An empty list uses the parameterless constructor. For example, Count 0 gives
                    // Notifications() and Count 3 gives Notifications(list).
                    if(notificationList.Count == 0){
                        displayPage = new Notifications();
                    }else{
                        displayPage = new Notifications(notificationList);
                    }
                break;
                case 35:
                    this.hud.Show("Getting Notifications...");
                    var userNotificationList = await LEOServices.getUserNotifications();
                    this.hud.Dismiss();
                    if(userNotificationList.Count == 0){
                        displayPage = new UserNotifications();
                        // An empty user list also calls updateNotification with null.
                        await ATFunctions.updateNotification(null);
                    }else{
                        displayPage = new UserNotifications(userNotificationList);
                    }
                break;
                case 36:
                    displayPage = new DrivRewardPage();
                break;
                // Any id without a case gets ErrorPage. For example, PageId 14 lands here.
                default:
                    this.hud.Dismiss();
                    displayPage = new ErrorPage();
                break;
            }

            if(displayPage == null){ return; }

            // Each destination is wrapped in a new NavigationPage with a transparent bar and black
            // text before the push.
            var newDisplayPage = new NavigationPage(displayPage);
            newDisplayPage.BarBackgroundColor =(Color)App.Current.Resources["FullTransparent"];
            newDisplayPage.BarTextColor =(Color)App.Current.Resources["BlackText"];
            await this.Navigation.PushAsync(newDisplayPage);
        }

        private void OnMenuItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // NavigateTo is not awaited. The master pane closes at once while any fetching
            // continues.
            var menu = (MenuPageItem)e.ItemData;
            this.NavigateTo(menu);
            this.IsPresented = false;
        }
    }
}
