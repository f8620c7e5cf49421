using System.IO;
using System.Linq;
using System.Threading;
using ImageCircle.Forms.Plugin.Abstractions;
using Models;
using Plugin.Settings;
using Xamarin.Forms;
using Xunit;

namespace VelreRex.Tests
{
    public class ContactsMainPageTests
    {
        [Fact]
        public void EachTabShowsItsContacts()
        {
            SetUp("Android", Contact(1, "Layla", "Layla Nasser", "0552000001"), Contact(2, "Karim", "Karim Aziz", "0552000002", skipped: false, invited: true, status: Contact_Invitation_Status.Invited),
                Contact(3, "Sara", "Sara Haddad", "0552000003", invited: true, status: Contact_Invitation_Status.Accepted), Contact(4, "Nour", "Nour Salem", "0552000004", skipped: false));
            Assert.Equal(new[] { "Nour Salem" }, Shown(TestApp.Do("", "open ContactsMainPage"), "new_tab_list"));
            Assert.Equal(new[] { "Sara Haddad" }, Shown(TestApp.Do("", "tap LEO"), "leo_tab_list"));
            var screen = TestApp.Do("", "tap INVITE");
            Assert.Equal(new[] { "Layla Nasser" }, Shown(screen, "invite_tab_list"));
            Assert.Contains("SearchBar #searchBar", screen);
            Assert.Equal(new[] { "Karim Aziz" }, Shown(TestApp.Do("", "tap FOLLOW UP"), "follow_up_tab_list"));
            Assert.Equal(new[] { "Sara Haddad" }, Shown(TestApp.Do("", "tap JOINED"), "joined_tab_list"));
            screen = TestApp.Do("", "tap IGNORED");
            Assert.Equal(new[] { "Layla Nasser", "Sara Haddad" }, Shown(screen, "ignore_tab_list"));
            Assert.DoesNotContain("SearchBar", screen);
            var page = Page();
            Assert.Equal(1, page.FindByName<StackLayout>("ignoredTabStack").Opacity);
            Assert.Equal(.5, page.FindByName<StackLayout>("inviteTabStack").Opacity);
        }

        [Fact]
        public void NewContactAsksTheServerForTheCountWithTheStoredToken()
        {
            SetUp("Android");
            string import = null;
            MessagingCenter.Subscribe<ContactsMainPage, LoadMessage>(this, "LoadImportData", (page, message) => import = message.tab);
            CrossSettings.Current.AddOrUpdateValue("token", "token-amina");
            TestApp.Do("", "open ContactsMainPage");
            Assert.DoesNotContain("[hud] Syncing Contacts", TestApp.Do("", "tap NEW CONTACT"));
            Assert.Null(import);

            CrossSettings.Current.AddOrUpdateValue("token", "token-omar");
            var screen = TestApp.Do("", "tap NEW CONTACT");
            MessagingCenter.Unsubscribe<ContactsMainPage, LoadMessage>(this, "LoadImportData");
            if (NetworkManager.Instance.IsNetworkConnected())
            {
                Assert.Contains("[hud] Syncing Contacts", screen);
                Assert.Equal("No", import);
            }
        }

        [Fact]
        public void SyncLoadsTheAddressBookOnceAndRefreshesTheShownTab()
        {
            SetUp("Android", Contact(1, "Layla", "Layla Nasser", "0552000001", skipped: false));
            var book = Path.Combine(Host.Startup.DataFolder, "contacts.json");
            File.WriteAllText(book, "[{ \"Given_name\": \"Layla\", \"TotalName\": \"Layla Nasser\", \"FirstPhoneNumber\": \"0552000001\", \"PhoneNumbersText\": \"0552000001\" }," +
                "{ \"Given_name\": \"Karim\", \"TotalName\": \"Karim Aziz\", \"FirstPhoneNumber\": \"0552000002\", \"PhoneNumbersText\": \"0552000002\" }]");
            Assert.Equal(new[] { "Layla Nasser" }, Shown(TestApp.Do("", "open ContactsMainPage"), "new_tab_list"));
            Assert.Equal(new[] { "Karim Aziz", "Layla Nasser" }, Shown(TestApp.Do("", "tap Sync"), "new_tab_list"));

            File.WriteAllText(book, "[{ \"Given_name\": \"Adam\", \"TotalName\": \"Adam Rami\", \"FirstPhoneNumber\": \"0552000005\", \"PhoneNumbersText\": \"0552000005\" }]");
            var list = Page().FindByName<ListView>("new_tab_list");
            UiLoop.Run(() => list.BeginRefresh());
            Assert.Equal(new[] { "Adam Rami", "Karim Aziz", "Layla Nasser" }, Shown(ConsoleScreen.Render(), "new_tab_list"));
            Assert.Equal(3, App.Database.Table<UserContacts>().Count());
            File.Delete(book);
        }

        [Fact]
        public void ChoosingACountryShowsItsDecryptedFlagAndDialCode()
        {
            SetUp("Android");
            TestApp.Do("", "open ContactsMainPage", "tap INVITE");
            Assert.Contains("[3] Egypt", TestApp.Do("", "tap +"));
            var screen = TestApp.Do("", "pick countryPicker 3");
            Assert.Contains("CircleImage (stream)", screen);
            Assert.Contains("LeoFontLabel \"+20\"", screen);

            var flag = (StreamImageSource)((StackLayout)Page().FindByName<LeoPicker>("countryPicker").Content).Children.OfType<CircleImage>().Single().Source;
            var png = new MemoryStream();
            flag.Stream(CancellationToken.None).Result.CopyTo(png);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.ToArray().Take(4));
        }

        [Fact]
        public void SearchFindsByNameOrNumberAndAnEmptiedBoxReloadsTheTab()
        {
            SetUp("Android", Contact(1, "Layla", "Layla Nasser", "0552000001"), Contact(2, "Karim", "Karim Aziz", "0552000002"), Contact(3, "Sara", "Sara Haddad", "0552000003", invited: true));
            TestApp.Do("", "open ContactsMainPage", "tap INVITE");
            Assert.Equal(new[] { "Karim Aziz" }, Shown(TestApp.Do("", "type searchBar kar"), "invite_tab_list"));
            Assert.Equal(new[] { "Layla Nasser" }, Shown(TestApp.Do("", "type searchBar 0552000001"), "invite_tab_list"));
            Assert.Equal(new[] { "Layla Nasser" }, Shown(TestApp.Do("", "type searchBar ka"), "invite_tab_list"));
            Assert.Equal(new[] { "Karim Aziz", "Layla Nasser" }, Shown(TestApp.Do("", "type searchBar"), "invite_tab_list"));
        }

        [Fact]
        public void ListActionsDoWhatContactInviteAndContactIgnoreDo()
        {
            SetUp("Android", Contact(1, "Layla", "Layla Nasser", "0552000001,0552000011", invited: true, status: Contact_Invitation_Status.Invited),
                Contact(2, "Karim", "Karim Aziz", "0552000002"));
            TestApp.Do("", "open ContactsMainPage", "tap FOLLOW UP");
            var screen = TestApp.Do("", "action follow_up_tab_list 0 Resend");
            Assert.Contains("[sms] 0552000011: " + I18n.strings.leo_mobile_app_des + GlobalConstants.SMSLink + "amina/", screen);
            Assert.Empty(Shown(screen, "follow_up_tab_list"));

            TestApp.Do("", "tap INVITE");
            screen = TestApp.Do(I18n.strings.OK + "\n", "action invite_tab_list 0 Delete");
            Assert.Contains("[hud] " + I18n.strings.contact_deleted, screen);
            Assert.Contains("#invite_count \"Total: 0\"", screen);

            SetUp("Android", Contact(1, "Layla", "Layla Nasser", "0552000001"));
            TestApp.Do("", "open ContactsMainPage", "tap IGNORED");
            Assert.Contains("[phone] dial 0552000001", TestApp.Do("", "action ignore_tab_list 0 More"));
            Assert.Contains("[hud] " + I18n.strings.all_contact_imported, TestApp.Do(I18n.strings.AllContacts + "\n", "action ignore_tab_list 0 Move"));
        }

        // Amina as the stored user, and only the given contacts in the app's database.
        static void SetUp(string platform, params UserContacts[] contacts)
        {
            TestApp.Start(platform);
            App.Database.DeleteAll<UserInfo>();
            App.Database.Insert(new UserInfo { MobileNumber = "0551000001", UserName = "amina", TokenID = "token-amina" });
            App.Database.InsertOrReplace(new Setting { Key = "access_token", Value = "token-amina" });
            App.Database.DeleteAll<UserContacts>();
            App.Database.InsertAll(contacts);
        }

        static UserContacts Contact(int id, string given, string total, string numbers, bool skipped = true, bool invited = false, Contact_Invitation_Status status = Contact_Invitation_Status.NotInvited)
        {
            return new UserContacts { Contact_id = id, Given_name = given, TotalName = total, FirstPhoneNumber = numbers.Split(',')[0], PhoneNumbersText = numbers, IsSkipped = skipped, IsInvited = invited, ContactInvitationStatus = status };
        }

        static ContactsMainPage Page()
        {
            return Application.Current.MainPage.Navigation.NavigationStack.OfType<ContactsMainPage>().Last();
        }

        // The items of the named list on the screen printed last.
        static string[] Shown(string screen, string list)
        {
            var lines = screen.Substring(screen.LastIndexOf("ListView #" + list)).Split('\n').Skip(1);
            return lines.TakeWhile(l => l.TrimStart().StartsWith("[")).Select(l => l.Substring(l.IndexOf("] ") + 2).TrimEnd('\r')).ToArray();
        }
    }
}
