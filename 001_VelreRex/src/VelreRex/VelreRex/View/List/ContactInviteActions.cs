/*
 * Handles context-menu actions on a contact list. Each handler reads the UserContacts from the
 * MenuItem's CommandParameter and calls the server through NetworkManager. It changes the local
 * App.Database table only after a successful answer. On Android, texts and the dialer open through
 * the IPhoneDialerService dependency once for every phone number. Other platforms first ask
 * through an action sheet and then use the Messaging plugin for the first number only. Refreshed
 * lists hold skipped, not-invited contacts ordered by Given_name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Models;
using Plugin.Messaging;

namespace VelreRex
{
    public static class ContactInviteActions
    {
        /// <summary>
        /// Removes the contact on the server and then locally, then sends the invitation text. The
        /// cast on the first line needs the sender to be a MenuItem.
        /// </summary>
        public static async Task Invite(Page page, ListView contactList, object sender)
        {
            var mi = ((MenuItem)sender);
           
            global::Models.UserContacts contactRem = (global::Models.UserContacts)mi.CommandParameter;
            var hud = DependencyService.Get<IHud>();

            // The first stored UserInfo gives the user name for the link. With an empty table it
            // is null, and the next line throws. For example, the user name "sam" makes the link
            // SMSLink followed by "sam/".
            var user_detail = App.Database.Table<UserInfo>().FirstOrDefault();
            string availability_url = GlobalConstants.SMSLink + user_detail.UserName + "/";
            var numbers = contactRem.PhoneNumbers;

            if (sender is MenuItem)
            {
                // The HUD covers only the server call. It is dismissed before the result is
                // checked, so an error alert is not shown under it.
                hud.Show();
                var response = await NetworkManager.Instance.DeleteRejectedContact(contactRem.Contact_id);
                hud.Dismiss();
                if (response.IsSuccessful)
                {
                    // The local row is deleted only once the server has confirmed the delete. On
                    // failure, the alert shows the server's Message instead.
                    App.Database.Delete(contactRem);
                    if (Device.RuntimePlatform == Device.Android)
                    {

                        // The list is refilled before any text screen opens, using the filter this
                        // class shares: skipped and not yet invited.
                        var userContacts = App.Database.Table<global::Models.UserContacts>().OrderBy(c => c.Given_name).Where(c => c.IsSkipped == true && c.IsInvited == false).ToArray();
                        contactList.ItemsSource = userContacts;

                        // Opens one SMS screen per stored number, each with the description text
                        // followed by the link.
                        foreach (var cPhone in numbers)
                            DependencyService.Get<IPhoneDialerService>().OpenPhoneMessage(cPhone.Number, I18n.strings.leo_mobile_app_des + availability_url);
                    }
                    else
                    {
                        // The sheet's only button is the contact's main number. Cancel returns a
                        // different string, so nothing more happens.
                        string action = await page.DisplayActionSheet(I18n.strings.DoYouWantTo, I18n.strings.cancel, null, contactRem.MobileNumber);
                        if (action == contactRem.MobileNumber)
                        {
                            if (contactRem.PhoneNumbers != null && contactRem.PhoneNumbers.Count() > 0)
                            {
                                var phoneMsgTask = CrossMessaging.Current.SmsMessenger;
                                int status = (int)contactRem.ContactInvitationStatus;
                                // The text is sent only when the device can send SMS and the
                                // status value is below Accepted. It goes to the first number and
                                // carries only leo_mobile_app, without the link.
                                if (phoneMsgTask.CanSendSms && status < (int)Contact_Invitation_Status.Accepted)
                                {
                                    phoneMsgTask.SendSms(contactRem.PhoneNumbers.FirstOrDefault().Number, I18n.strings.leo_mobile_app);

                                    var userDetail = App.Database.Table<UserInfo>().FirstOrDefault();
                                    // Reports the contact as Invited with its retry count
                                    // unchanged, whereas Resend adds one.
                                    var request = new CommunicationStatus()
                                    {
                                        access_token = userDetail.TokenID,
                                        contact_id = contactRem.Contact_id,
                                        status = (int)Contact_Invitation_Status.Invited,
                                        retry_count = contactRem.InvitationCount
                                    };
                                    var result = await NetworkManager.Instance.ChangeRemoteContactStatus(request);


                                    if (result.IsSuccessful)
                                    {
                                        // The list is refilled only when the server took the
                                        // status change. The local row was already deleted above
                                        // in either case.
                                        var userContacts = App.Database.Table<global::Models.UserContacts>().OrderBy(c => c.Given_name).Where(c => c.IsSkipped == true && c.IsInvited == false).ToArray();
                                        contactList.ItemsSource = userContacts;
                                    }
                                }
                            }
                        }

                    }
                }
                else
                    await page.DisplayAlert(I18n.strings.Error, response.Message, I18n.strings.OK);


            }

        }

        // FOLLOW UP's Resend: the invitation sent again as Invite sends it on this platform; the contact stays, its retry count raised.
        public static async Task Resend(Page page, object sender)
        {
            var contact = (UserContacts)((MenuItem)sender).CommandParameter;
            var user_detail = App.Database.Table<UserInfo>().FirstOrDefault();
            // Android opens one message screen per number. Elsewhere, the sheet must return the
            // main number and the device must be able to text; otherwise the method returns before
            // any server call.
            if (Device.RuntimePlatform == Device.Android)
            {
                foreach (var cPhone in contact.PhoneNumbers)
                    DependencyService.Get<IPhoneDialerService>().OpenPhoneMessage(cPhone.Number, I18n.strings.leo_mobile_app_des + GlobalConstants.SMSLink + user_detail.UserName + "/");
            }
            else if (await page.DisplayActionSheet(I18n.strings.DoYouWantTo, I18n.strings.cancel, null, contact.MobileNumber) == contact.MobileNumber && CrossMessaging.Current.SmsMessenger.CanSendSms)
                CrossMessaging.Current.SmsMessenger.SendSms(contact.PhoneNumbers.FirstOrDefault().Number, I18n.strings.leo_mobile_app);
            else
                return;
            // retry_count is one above the stored count, so 2 becomes 3. The local row gets the
            // new count only after the server accepts it, so a failed call leaves the stored count
            // at 2.
            var request = new CommunicationStatus()
            {
                access_token = user_detail.TokenID,
                contact_id = contact.Contact_id,
                status = (int)Contact_Invitation_Status.Invited,
                retry_count = contact.InvitationCount + 1
            };
            if ((await NetworkManager.Instance.ChangeRemoteContactStatus(request)).IsSuccessful)
            {
                contact.InvitationCount = request.retry_count;
                App.Database.Update(contact);
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes the contact on the server. On success it also
        /// deletes it locally and refreshes the list and the count label. On failure it only shows
        /// a HUD message, which differs for a connected device and an offline one.
        /// </summary>
        public static async Task Delete(Page page, ListView contactList, Label invite_count, object sender)
        {
            var mi = ((MenuItem)sender);
            
            global::Models.UserContacts contactDel = (global::Models.UserContacts)mi.CommandParameter;
            var hud = DependencyService.Get<IHud>();
            var result = await page.DisplayAlert(I18n.strings.delete_contacts, I18n.strings.delete_contact, I18n.strings.OK, I18n.strings.cancel);
            if (result)
            {
                var reqResult = await NetworkManager.Instance.DeleteRejectedContact(contactDel.Contact_id);
                if (reqResult.IsSuccessful)
                {
                    // Dismiss follows Show at once, so how long the message stays visible depends
                    // on the IHud implementation.
                    hud.Show(null, I18n.strings.contact_deleted, MaskType.Clear);
                    hud.Dismiss();
                    App.Database.Delete(contactDel);
                    var contacts = App.Database.Table<global::Models.UserContacts>().OrderBy(c => c.Given_name).Where(c => c.IsSkipped == true && c.IsInvited == false).ToArray();
                   // contactList may be null; in that case only the count label changes.
                   if(contactList!=null)
                    contactList.ItemsSource = contacts;
                    // The {i} placeholder takes the number of contacts left, so a template "Total:
                    // {i}" with four contacts gives "Total: 4".
                    invite_count.Text = I18n.strings.total_count.Replace("{i}", contacts.Count().ToString());


                }
                else if (NetworkManager.Instance.IsNetworkConnected())
                {
                    hud.Show(null, I18n.strings.contact_deletion_error, MaskType.Clear);
                    hud.Dismiss();
                }
                else
                {
                    hud.Show(null, I18n.strings.contact_deletion_no_internet, MaskType.Clear);
                    hud.Dismiss();
                }
            }
        }

        /// <summary>
        /// Refills the list from the local table. Unlike the other refreshes here, it also drops
        /// contacts whose MobileNumber is empty.
        /// </summary>
        public static void GetUserContactByQuery(ListView contactList, string text)
        {
            IEnumerable<UserContacts> result;
            var query = App.Database.Table<UserContacts>().OrderBy(c => c.Given_name).Where(c => c.IsSkipped == true && c.IsInvited == false && c.MobileNumber != "");
            if (string.IsNullOrEmpty(text))
            {
                result = query;
            }
            else
            {
                // The first character picks the search. A digit searches MobileNumber for the text
                // as typed, so "55" matches "+1 555 0100". Anything else matches names in lower
                // case, so "ann" finds "Joanne".
                if(char.IsDigit(text[0]))
                    result = query.Where((o) => o.MobileNumber.Contains(text));
                else
                    result = query.Where((o) => o.ContactName.ToLower().Contains(text.ToLower()));
            }
            // ToList gives the list a fixed snapshot of the query's results.
            contactList.ItemsSource = result.ToList();
        }

        /// <summary>
        /// Calls the contact. Android opens the dialer once per stored number. Other platforms show
        /// the sheet on App.Current.MainPage and dial the first number if the device can place
        /// calls.
        /// </summary>
        public static async Task DisplayActionSheet(object sender)
        {
            var mi = ((MenuItem)sender);
            UserContacts inviteContact = (UserContacts)mi.CommandParameter;
            if (Device.RuntimePlatform == Device.Android)
            {
                foreach (var cPhone in inviteContact.PhoneNumbers)
                    DependencyService.Get<IPhoneDialerService>().OpenPhoneDialer(cPhone.Number);
            }
            else
            {
                string action = await App.Current.MainPage.DisplayActionSheet(I18n.strings.DoYouWantTo, I18n.strings.cancel, null, inviteContact.MobileNumber);
                if (action == inviteContact.MobileNumber)
                {
                    if (inviteContact.PhoneNumbers != null && inviteContact.PhoneNumbers.Count() > 0)
                    {
                        var phoneCallTask = CrossMessaging.Current.PhoneDialer;
                        if (phoneCallTask.CanMakePhoneCall)
                            phoneCallTask.MakePhoneCall(inviteContact.PhoneNumbers.FirstOrDefault().Number);
                    }
                }
            }
        }
    }
}
