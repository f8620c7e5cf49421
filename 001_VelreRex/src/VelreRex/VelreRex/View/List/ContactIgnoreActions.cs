/*
 * Menu actions for skipped contacts. Move asks whether to move all contacts, calls the network
 * manager, and on a result of 1 clears IsSkipped on each skipped contact and shows a confirmation;
 * any other result shows a connection message. DisplayActionSheet calls the contact behind a menu
 * item: on Android it opens the dialer once per number, elsewhere it asks first and calls only the
 * first number.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Models;
using Plugin.Messaging;

namespace VelreRex
{
    public static class ContactIgnoreActions
    {
        public static async Task Move(Page page)
        {
            // The query is lazy and runs only when the loop enumerates it, after MoveAllContacts
            // has returned.
            var ignoreContacts = App.Database.Table<UserContacts>().OrderBy(c => c.Given_name).Where(c=>c.IsSkipped==true);
            var hud = DependencyService.Get<IHud>();
            // Cancel returns the cancel text, and dismissing may return null; neither equals
            // AllContacts, so nothing happens.
            string action = await page.DisplayActionSheet(I18n.strings.DoYouWantTo, I18n.strings.cancel, null, I18n.strings.AllContacts);
            if (action == I18n.strings.AllContacts)
            {
                int result = await NetworkManager.Instance.MoveAllContacts(false);
                if (result == 1)
                {
                    foreach (UserContacts contact in ignoreContacts)
                    {
                        contact.IsSkipped = false;
                        App.Database.Update(contact);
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

        public static async Task DisplayActionSheet(object sender)
        {
            var mi = ((MenuItem)sender);
            // CommandParameter must hold a UserContacts; any other type throws
            // InvalidCastException.
            global::Models.UserContacts ignoreContact = (global::Models.UserContacts)mi.CommandParameter;
            // Android shows no prompt and dials every listed number in turn.
            if (Device.RuntimePlatform == Device.Android)
            {
                foreach (var cPhone in ignoreContact.PhoneNumbers)
                    DependencyService.Get<IPhoneDialerService>().OpenPhoneDialer(cPhone.Number);
            }
            else
            {
                string action = await App.Current.MainPage.DisplayActionSheet(I18n.strings.DoYouWantTo, I18n.strings.cancel, null, ignoreContact.MobileNumber);
                if (action == ignoreContact.MobileNumber)
                {
                    // Checks for a null or empty list before taking the first number.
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
