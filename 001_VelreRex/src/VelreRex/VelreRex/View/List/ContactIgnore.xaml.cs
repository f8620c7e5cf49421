using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Models;
using Plugin.Messaging;

namespace VelreRex
{
    public partial class ContactIgnore : ContentPage
    {
        public string btn_move;
        public ObservableCollection<UserContacts> contacts;

        public ContactIgnore()
        {
            InitializeComponent();
        }

        private async void Move(object sender, EventArgs e)
        {
            var ignoreContacts = App.Database.Table<UserContacts>().OrderBy(c => c.Given_name).Where(c=>c.IsSkipped==true);
            var hud = DependencyService.Get<IHud>();
            string action = await DisplayActionSheet(I18n.strings.DoYouWantTo, I18n.strings.cancel, null, I18n.strings.AllContacts);
            if (action == I18n.strings.AllContacts)
            {
                int result = await NetworkManager.Instance.MoveAllContacts(false);
                if (result == 1)
                {
                    foreach (UserContacts contact in ignoreContacts)
                    {
                        contact.IsSkipped = false;
                    }
                    hud.Show(null, I18n.strings.all_contact_imported, MaskType.Clear);
                    hud.Dismiss();
                }
                else
                {
                    hud.Show(null, I18n.strings.connection_error_restored, MaskType.Clear);
                    hud.Dismiss();
                }
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            var contacts = App.Database.Table<global::Models.UserContacts>().OrderBy(c => c.Given_name).Where(c => c.IsSkipped == true).ToArray();
            contactList.ItemsSource = contacts;
        }

        async void DisplayActionSheet(object sender, EventArgs e)
        {
            var mi = ((MenuItem)sender);
            global::Models.UserContacts ignoreContact = (global::Models.UserContacts)mi.CommandParameter;
            if (Device.RuntimePlatform == Device.Android)
            {
                foreach (var cPhone in ignoreContact.PhoneNumbers)
                    DependencyService.Get<IPhoneDialerService>().OpenPhoneDialer(cPhone.Number);
            }
            else
            {
                string action = await App.Current.MainPage.DisplayActionSheet(I18n.strings.DoYouWantTo, I18n.strings.cancel, null, ignoreContact.FirstPhoneNumber);
                if (action == ignoreContact.FirstPhoneNumber)
                {
                    if (ignoreContact.PhoneNumbers != null && ignoreContact.PhoneNumbers.Count() > 0)
                    {
                        var phoneCallTask = CrossMessaging.Current.PhoneDialer;
                        if (phoneCallTask.CanMakePhoneCall)
                            phoneCallTask.MakePhoneCall(ignoreContact.PhoneNumbers.FirstOrDefault().Number);
                    }
                }
            }
        }

    }
}
