using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Models;
using Plugin.Messaging;
using static Xamarin.Forms.Device;

namespace VelreRex
{
    public partial class ContactInvite : ContentPage
    {
        public ObservableCollection<UserContacts> contacts;

        public ContactInvite()
        {

            InitializeComponent();
            Title = I18n.strings._contactLeo;
        }
        public void updateContacts(IEnumerable<UserContacts> p_contacts)
        {
            // Replaces the whole collection rather than updating the existing one.
            contacts = new ObservableCollection<UserContacts>(p_contacts);
            contactList.ItemsSource = contacts;
        }

        private async void Invite(object sender, EventArgs e)
        {
            await ContactInviteActions.Invite(this, contactList, sender);
        }

        async void Delete(object sender, EventArgs e)
        {
            await ContactInviteActions.Delete(this, contactList, invite_count, sender);
        }

        private void SearchButtonPressed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Filters on every keystroke; the search button does nothing extra.
        /// </summary>
        private void SearchTextChanged(object sender, TextChangedEventArgs e)
        {
            GetUserContactByQuery(e.NewTextValue);
        }

        public void GetUserContactByQuery(string text)
        {
            ContactInviteActions.GetUserContactByQuery(contactList, text);
        }

        async void DisplayActionSheet(object sender, EventArgs e)
        {
            await ContactInviteActions.DisplayActionSheet(sender);
        }
        /// <summary>
        /// contacts is set only by updateContacts. Until it has run, the loop throws on a null
        /// collection.
        /// </summary>
        async void DisplayNoification()
        {
            foreach (var contact in contacts)
            {
                App.Database.Update(contact);
            }
         
            await Task.Delay(100);
            // The alert is not awaited, so this method returns before the user closes it.
            DisplayAlert(I18n.strings.information, I18n.strings.contact_gone_intronsfer , I18n.strings.OK);
        }
        protected override async void OnAppearing()
        {
            // Only skipped contacts that have not been invited are listed. The local variable
            // hides the contacts field.
            var contacts = App.Database.Table<global::Models.UserContacts>().OrderBy(c => c.Given_name).Where(c => c.IsSkipped == true && c.IsInvited == false).ToArray();
            if (contacts.Any())
                contactList.ItemsSource = contacts;
            else
            {
                // With nothing left to invite, the list is cleared and the HUD message shows for
                // about three seconds.
                contactList.ItemsSource = null;
                await Task.Delay(100);
                DependencyService.Get<IHud>().Show(null, GlobalConstants.SMSSENTMESG, MaskType.Clear);
                await Task.Delay(3000);
                DependencyService.Get<IHud>().Dismiss();
            }
        }
    }
}
