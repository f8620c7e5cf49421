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
            contacts = new ObservableCollection<UserContacts>(p_contacts);
            contactList.ItemsSource = contacts;
        }

        private async void Invite(object sender, EventArgs e)
        {
            var mi = ((MenuItem)sender);
           
            global::Models.UserContacts contactRem = (global::Models.UserContacts)mi.CommandParameter;
            var hud = DependencyService.Get<IHud>();

            var user_detail = App.Database.Table<UserInfo>().FirstOrDefault();
            string availability_url = GlobalConstants.SMSLink + user_detail.UserName + "/";
            var numbers = contactRem.PhoneNumbers;

            if (sender is MenuItem)
            {
                hud.Show();
                var response = await NetworkManager.Instance.DeleteRejectedContact(contactRem.Contact_id);
                App.Database.Delete(contactRem);
                hud.Dismiss();
                if (response.IsSuccessful)
                {
                    if (Device.RuntimePlatform == Device.Android)
                    {

                        var userContacts = App.Database.Table<global::Models.UserContacts>().OrderBy(c => c.Given_name).Where(c => c.IsSkipped == true && c.IsInvited == false).ToArray();
                        contactList.ItemsSource = userContacts;

                        foreach (var cPhone in numbers)
                            DependencyService.Get<IPhoneDialerService>().OpenPhoneMessage(cPhone.Number, I18n.strings.leo_mobile_app_des + availability_url);
                    }
                    else
                    {
                        string action = await DisplayActionSheet(I18n.strings.DoYouWantTo, I18n.strings.cancel, null, contactRem.FirstPhoneNumber);
                        if (action == contactRem.FirstPhoneNumber)
                        {
                            if (contactRem.PhoneNumbers != null && contactRem.PhoneNumbers.Count() > 0)
                            {
                                var phoneMsgTask = CrossMessaging.Current.SmsMessenger;
                                int status = (int)contactRem.ContactInvitationStatus;
                                if (phoneMsgTask.CanSendSms && status < (int)Contact_Invitation_Status.Accepted)
                                {
                                    phoneMsgTask.SendSms(contactRem.PhoneNumbers.FirstOrDefault().Number, I18n.strings.leo_mobile_app);

                                    var userDetail = App.Database.Table<UserInfo>().FirstOrDefault();
                                    var request = new CommunicationStatus()
                                    {
                                        access_token = userDetail.TokenID,
                                        contact_id = contactRem.Contact_id,
                                        status = 1,
                                        retry_count = contactRem.InviteRetryCount
                                    };
                                    var result = await NetworkManager.Instance.ChangeRemoteContactStatus(request);


                                    if (result.IsSuccessful)
                                    {
                                        var userContacts = App.Database.Table<global::Models.UserContacts>().OrderBy(c => c.Given_name).Where(c => c.IsSkipped == true && c.IsInvited == false).ToArray();
                                        contactList.ItemsSource = userContacts;
                                    }
                                }
                            }
                        }

                    }
                }
                else
                    await DisplayAlert(I18n.strings.Error, response.Message, I18n.strings.OK);


            }

        }

        async void Delete(object sender, EventArgs e)
        {
            var mi = ((MenuItem)sender);
            
            global::Models.UserContacts contactDel = (global::Models.UserContacts)mi.CommandParameter;
            var hud = DependencyService.Get<IHud>();
            var result = await DisplayAlert(I18n.strings.delete_contacts, I18n.strings.delete_contact, I18n.strings.OK, I18n.strings.cancel);
            if (result)
            {
                var reqResult = await NetworkManager.Instance.DeleteRejectedContact(contactDel.Contact_id);
                if (reqResult.IsSuccessful)
                {
                    hud.Show(null, I18n.strings.contact_deleted, MaskType.Clear);
                    hud.Dismiss();
                    App.Database.Delete(contactDel);
                    var contacts = App.Database.Table<global::Models.UserContacts>().OrderBy(c => c.Given_name).Where(c => c.IsSkipped == true && c.IsInvited == false).ToArray();
                   if(contactList!=null)
                    contactList.ItemsSource = contacts;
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

        private void SearchButtonPressed(object sender, EventArgs e)
        {
        }

        private void SearchTextChanged(object sender, TextChangedEventArgs e)
        {
            GetUserContactByQuery(e.NewTextValue);
        }

        public void GetUserContactByQuery(string text)
        {
            IEnumerable<UserContacts> result;
            var query = App.Database.Table<UserContacts>().OrderBy(c => c.Given_name).Where(c => c.IsSkipped == true && c.IsInvited == false && c.FirstPhoneNumber != "");
            if (string.IsNullOrEmpty(text))
            {
                result = query;
            }
            else
            {
                if(char.IsDigit(text[0]))
                    result = query.Where((o) => o.FirstPhoneNumber.Contains(text));
                else
                    result = query.Where((o) => o.TotalName.ToLower().Contains(text.ToLower()));
            }
            contactList.ItemsSource = result.ToList();
        }

        async void DisplayActionSheet(object sender, EventArgs e)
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
                string action = await App.Current.MainPage.DisplayActionSheet(I18n.strings.DoYouWantTo, I18n.strings.cancel, null, inviteContact.FirstPhoneNumber);
                if (action == inviteContact.FirstPhoneNumber)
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
        async void DisplayNoification()
        {
            foreach (var cPhone in contacts)
            {
                App.Database.Update(cPhone);
            }
         
            await Task.Delay(100);
            DisplayAlert(I18n.strings.information, I18n.strings.contact_gone_intronsfer , I18n.strings.OK);
        }
        protected override async void OnAppearing()
        {
            var contacts = App.Database.Table<global::Models.UserContacts>().OrderBy(c => c.Given_name).Where(c => c.IsSkipped == true && c.IsInvited == false).ToArray();
            if (contacts.Any())
                contactList.ItemsSource = contacts;
            else
            {
                contactList.ItemsSource = null;
                await Task.Delay(100);
                DependencyService.Get<IHud>().Show(null, GlobalConstants.SMSSENTMESG, MaskType.Clear);
                await Task.Delay(3000);
                DependencyService.Get<IHud>().Dismiss();
            }
        }
    }
}
