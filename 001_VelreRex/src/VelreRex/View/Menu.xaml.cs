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
        public SfListView ListView { get { return this.listView; } }

        public Menu()
        {
            InitializeComponent();
            this.listView.ItemsSource = new List<MenuPageItem>
            {
                new MenuPageItem { GenreID = 0, Title = "Profile" },
                new MenuPageItem { GenreID = 1, Title = "Products" },
                new MenuPageItem { GenreID = 2, Title = "Available Plans" },
                new MenuPageItem { GenreID = 3, Title = "Plan Potential" },
                new MenuPageItem { GenreID = 4, Title = "Activity Tracker" },
                new MenuPageItem { GenreID = 5, Title = "Address Book" },
                new MenuPageItem { GenreID = 6, Title = "Settings" },
                new MenuPageItem { GenreID = 7, Title = "Profile" },
                new MenuPageItem { GenreID = 8, Title = "Profile Detail" },
                new MenuPageItem { GenreID = 9, Title = "Get Help" },
                new MenuPageItem { GenreID = 10, Title = "Bug Report" },
                new MenuPageItem { GenreID = 11, Title = "Get Help" },
                new MenuPageItem { GenreID = 12, Title = "FAQs" },
                new MenuPageItem { GenreID = 13, Title = "Membership Materials" },
                new MenuPageItem { GenreID = 15, Title = "Cert Member Cards" },
                new MenuPageItem { GenreID = 16, Title = "Membership Materials" },
                new MenuPageItem { GenreID = 17, Title = "Rewards And Perks" },
                new MenuPageItem { GenreID = 18, Title = "Contact Us" },
                new MenuPageItem { GenreID = 19, Title = "Who Leo" },
                new MenuPageItem { GenreID = 20, Title = "Our Guarantee" },
                new MenuPageItem { GenreID = 21, Title = "Refer Friends" },
                new MenuPageItem { GenreID = 22, Title = "Rate The App" },
                new MenuPageItem { GenreID = 23, Title = "Terms Of Use" },
                new MenuPageItem { GenreID = 24, Title = "Start Your Leo Safety Net" },
                new MenuPageItem { GenreID = 25, Title = "Auto Smart Calc" },
                new MenuPageItem { GenreID = 26, Title = "Products" },
                new MenuPageItem { GenreID = 27, Title = "Identity" },
                new MenuPageItem { GenreID = 28, Title = "Dash Ji Cam" },
                new MenuPageItem { GenreID = 29, Title = "File Claim" },
                new MenuPageItem { GenreID = 30, Title = "Priority Number" },
                new MenuPageItem { GenreID = 31, Title = "Safe Driver Rewards Ji Cam" },
                new MenuPageItem { GenreID = 32, Title = "Safe Driver Rewards" },
                new MenuPageItem { GenreID = 34, Title = "Notifications" },
                new MenuPageItem { GenreID = 35, Title = "User Notifications" },
                new MenuPageItem { GenreID = 36, Title = "Driv Reward" },
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
