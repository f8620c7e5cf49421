/*
 * Builds the fixed list of side-menu entries and exposes the list view, so MainPage can handle
 * taps. Each entry's PageId is the key that MainPage.NavigateTo switches on. Titles are only
 * display text. Some titles appear under two ids (Profile as 0 and 7, Products as 1 and 26, Get
 * Help as 9 and 11, Membership Materials as 13 and 16), and ids 14 and 33 have no entry.
 */
namespace VelreRex
{
    using System.Collections.Generic;
    using ViewModels;
    using Models;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Syncfusion.ListView.XForms;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Menu : ContentPage
    {
        /// <summary>
        /// Read-only access to the XAML list view, used by MainPage to subscribe to ItemTapped.
        /// </summary>
        public SfListView ListView { get { return this.listView; } }

        public Menu()
        {
            InitializeComponent();
            // List order sets display order only, and navigation goes by PageId. For example,
            // "Cert Member Cards" is the entry at index 14 but carries PageId 15, which MainPage
            // maps to CertMemberCards(2).
            this.listView.ItemsSource = new List<MenuPageItem>
            {
                new MenuPageItem { PageId = 0, Title = "Profile" },
                new MenuPageItem { PageId = 1, Title = "Products" },
                new MenuPageItem { PageId = 2, Title = "Available Plans" },
                new MenuPageItem { PageId = 3, Title = "Plan Potential" },
                new MenuPageItem { PageId = 4, Title = "Activity Tracker" },
                new MenuPageItem { PageId = 5, Title = "Address Book" },
                new MenuPageItem { PageId = 6, Title = "Settings" },
                new MenuPageItem { PageId = 7, Title = "Profile" },
                new MenuPageItem { PageId = 8, Title = "Profile Detail" },
                new MenuPageItem { PageId = 9, Title = "Get Help" },
                new MenuPageItem { PageId = 10, Title = "Bug Report" },
                new MenuPageItem { PageId = 11, Title = "Get Help" },
                new MenuPageItem { PageId = 12, Title = "FAQs" },
                new MenuPageItem { PageId = 13, Title = "Membership Materials" },
                new MenuPageItem { PageId = 15, Title = "Cert Member Cards" },
                new MenuPageItem { PageId = 16, Title = "Membership Materials" },
                new MenuPageItem { PageId = 17, Title = "Rewards And Perks" },
                new MenuPageItem { PageId = 18, Title = "Contact Us" },
                new MenuPageItem { PageId = 19, Title = "Who Leo" },
                new MenuPageItem { PageId = 20, Title = "Our Guarantee" },
                new MenuPageItem { PageId = 21, Title = "Refer Friends" },
                new MenuPageItem { PageId = 22, Title = "Rate The App" },
                new MenuPageItem { PageId = 23, Title = "Terms Of Use" },
                new MenuPageItem { PageId = 24, Title = "Start Your Leo Safety Net" },
                new MenuPageItem { PageId = 25, Title = "Auto Smart Calc" },
                new MenuPageItem { PageId = 26, Title = "Products" },
                new MenuPageItem { PageId = 27, Title = "Identity" },
                new MenuPageItem { PageId = 28, Title = "Dash Ji Cam" },
                new MenuPageItem { PageId = 29, Title = "File Claim" },
                new MenuPageItem { PageId = 30, Title = "Priority Number" },
                new MenuPageItem { PageId = 31, Title = "Safe Driver Rewards Ji Cam" },
                new MenuPageItem { PageId = 32, Title = "Safe Driver Rewards" },
                new MenuPageItem { PageId = 34, Title = "Notifications" },
                new MenuPageItem { PageId = 35, Title = "User Notifications" },
                new MenuPageItem { PageId = 36, Title = "Driv Reward" },
            };
        }

        /// <summary>
        /// Only calls the base implementation. The item list is built once in the constructor and
        /// is not refreshed on appearing.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
