/*
 * Exercises ContactsMainPage by driving the app through TestApp's console-screen commands against
 * a LeoServer holding data.json's state as shipped. Each test first calls SignIn, which replaces
 * the server, restarts the app, empties stored users and contacts and logs in, so no test depends
 * on database rows left by another. Command output comes back as printed text. Shown reads one
 * list's items from the last rendering of that list in that text. Page returns the live page
 * object for checks the text can't show, such as a stack's opacity or a picker's image stream, and
 * App.Database is read directly to check what the page stored.
 */
using System.IO;
using System.Linq;
using System.Threading;
using ImageCircle.Forms.Plugin.Abstractions;
using Models;
using Xamarin.Forms;
using Xunit;

namespace VelreRex.Tests
{
    public class ContactsMainPageTests
    {
        [Fact]
        public void EachTabShowsTheContactsTheServersSyncKept()
        {
            // data.json: Amina's contacts, one in each state; the token kept at sign-in gets the server's count, so nothing is imported.
            SignIn("0551000001", "amina-pass");
            // Do gives each call a fresh StringWriter, so anything printed while the page opens is
            // not part of the tap's output checked below.
            TestApp.Do("", "open ContactsMainPage");
            var screen = TestApp.Do("", "tap NEW CONTACT");
            // Amina's server already holds contacts, so no import runs and the sync message is not
            // printed.
            Assert.DoesNotContain("[hud] Syncing Contacts", screen);
            Assert.Equal(new[] { "Nour Salem" }, Shown(screen, "new_tab_list"));
            // LEO shows the same two contacts that JOINED shows below.
            Assert.Equal(new[] { "Huda Karam", "Sara Haddad" }, Shown(TestApp.Do("", "tap LEO"), "leo_tab_list"));
            screen = TestApp.Do("", "tap INVITE");
            Assert.Equal(new[] { "Layla Nasser" }, Shown(screen, "invite_tab_list"));
            // INVITE shows the search bar; IGNORED, checked below, does not.
            Assert.Contains("SearchBar #searchBar", screen);
            Assert.Equal(new[] { "Karim Aziz" }, Shown(TestApp.Do("", "tap FOLLOW UP"), "follow_up_tab_list"));
            Assert.Equal(new[] { "Huda Karam", "Sara Haddad" }, Shown(TestApp.Do("", "tap JOINED"), "joined_tab_list"));
            screen = TestApp.Do("", "tap IGNORED");
            Assert.Equal(new[] { "Layla Nasser" }, Shown(screen, "ignore_tab_list"));
            Assert.DoesNotContain("SearchBar", screen);
            var page = Page();
            // The tab now selected is drawn fully opaque, and a tab visited earlier is back at
            // half opacity.
            Assert.Equal(1, page.FindByName<StackLayout>("ignoredTabStack").Opacity);
            Assert.Equal(.5, page.FindByName<StackLayout>("inviteTabStack").Opacity);
            // A contact with two numbers keeps both in PhoneNumbersText, comma-joined in the order
            // the server gave them.
            Assert.Equal("0552000001,0552000011", App.Database.Table<UserContacts>().Single(c => c.Contact_id == 1).PhoneNumbersText);
            // Returning to the first tab after visiting all the others shows the same list and
            // restores that tab's full opacity.
            Assert.Equal(new[] { "Nour Salem" }, Shown(TestApp.Do("", "tap NEW CONTACT"), "new_tab_list"));
            Assert.Equal(1, page.FindByName<StackLayout>("newTabStack").Opacity);
        }

        [Fact]
        public void AddressBookIsImportedOnceWhenTheServerHasNoContactsOnSyncAndOnRefresh()
        {
            // Omar's server account has no contacts, so opening the page must import the address
            // book.
            SignIn("0551000002", "omar-pass");
            // The address book is read from contacts.json in the host's data folder; it is written
            // after sign-in and before the page opens, so the first sync imports it.
            var book = Path.Combine(Host.Startup.DataFolder, "contacts.json");
            File.WriteAllText(book, "[{ \"Given_name\": \"Layla\", \"ContactName\": \"Layla Nasser\", \"MobileNumber\": \"0552000001\", \"PhoneNumbersText\": \"0552000001\" }," +
                "{ \"Given_name\": \"Karim\", \"ContactName\": \"Karim Aziz\", \"MobileNumber\": \"0552000002\", \"PhoneNumbersText\": \"0552000002\" }]");
            TestApp.Do("", "open ContactsMainPage");
            var screen = TestApp.Do("", "tap NEW CONTACT");
            Assert.Contains("[hud] Syncing Contacts", screen);
            // Imported contacts are listed by name, so Karim comes before Layla.
            Assert.Equal(new[] { "Karim Aziz", "Layla Nasser" }, Shown(screen, "new_tab_list"));
            // Syncing again with the same book yields the same two rows, not duplicates.
            Assert.Equal(new[] { "Karim Aziz", "Layla Nasser" }, Shown(TestApp.Do("", "tap Sync"), "new_tab_list"));

            File.WriteAllText(book, "[{ \"Given_name\": \"Adam\", \"ContactName\": \"Adam Rami\", \"MobileNumber\": \"0552000005\", \"PhoneNumbersText\": \"0552000005\" }]");
            var list = Page().FindByName<ListView>("new_tab_list");
            // BeginRefresh runs on the UI loop. The pull-to-refresh import adds Adam and keeps the
            // two stored earlier, which gives three sorted rows.
            UiLoop.Run(() => list.BeginRefresh());
            Assert.Equal(new[] { "Adam Rami", "Karim Aziz", "Layla Nasser" }, Shown(ConsoleScreen.Render(), "new_tab_list"));
            Assert.Equal(3, App.Database.Table<UserContacts>().Count());
            // The book is removed so later sign-ins in this run do not import it.
            File.Delete(book);
        }

        [Fact]
        public void ChoosingACountryShowsItsDecryptedFlagAndDialCode()
        {
            SignIn("0551000001", "amina-pass");
            TestApp.Do("", "open ContactsMainPage", "tap INVITE");
            // Tapping + lists the countries, and index 3 is Egypt.
            Assert.Contains("[3] Egypt", TestApp.Do("", "tap +"));
            var screen = TestApp.Do("", "pick countryPicker 3");
            Assert.Contains("CircleImage (stream)", screen);
            Assert.Contains("LeoFontLabel \"+20\"", screen);

            // Walks the picker's content to the flag: the Grid's second child is a StackLayout
            // holding exactly one CircleImage, whose source is a StreamImageSource.
            var flag = (StreamImageSource)((StackLayout)((Grid)Page().FindByName<LeoPicker>("countryPicker").Content).Children[1]).Children.OfType<CircleImage>().Single().Source;
            var png = new MemoryStream();
            flag.Stream(CancellationToken.None).Result.CopyTo(png);
            // The first four bytes read from the stream must be the PNG signature, which shows the
            // flag was decoded into a real image.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.ToArray().Take(4));
            // Choosing index 0 replaces the dial code with +971.
            Assert.Contains("LeoFontLabel \"+971\"", TestApp.Do("", "pick countryPicker 0"));
        }

        [Fact]
        public void SearchFindsByNameOrNumberAndAnEmptiedBoxReloadsTheTab()
        {
            SignIn("0551000001", "amina-pass");
            // NEW CONTACT is visited before INVITE so the search runs on a tab reached by
            // switching.
            TestApp.Do("", "open ContactsMainPage", "tap NEW CONTACT", "tap INVITE");
            // The lowercase "lay" matches "Layla Nasser", so the name match ignores case.
            Assert.Equal(new[] { "Layla Nasser" }, Shown(TestApp.Do("", "type searchBar lay"), "invite_tab_list"));
            Assert.Equal(new[] { "Layla Nasser" }, Shown(TestApp.Do("", "type searchBar 0552000001"), "invite_tab_list"));
            // "nour" finds nothing here because Nour Salem is on the NEW tab. The search covers
            // only the current tab's contacts.
            Assert.Empty(Shown(TestApp.Do("", "type searchBar nour"), "invite_tab_list"));
            Assert.Empty(Shown(TestApp.Do("", "type searchBar la"), "invite_tab_list"));
            // Emptying the box reloads the whole tab instead of leaving the last, empty result.
            Assert.Equal(new[] { "Layla Nasser" }, Shown(TestApp.Do("", "type searchBar"), "invite_tab_list"));
            // The search bar's cancel button clears it to null.
            TestApp.Do("", "type searchBar nour");
            // Setting Text to null must run on the UI loop; a null box reloads the tab just as an
            // empty string does.
            UiLoop.Run(() => Page().FindByName<SearchBar>("searchBar").Text = null);
            Assert.Equal(new[] { "Layla Nasser" }, Shown(ConsoleScreen.Render(), "invite_tab_list"));
        }

        [Fact]
        public void ListActionsResendMoveAllBackAndDelete()
        {
            SignIn("0551000001", "amina-pass");
            TestApp.Do("", "open ContactsMainPage", "tap NEW CONTACT", "tap FOLLOW UP");
            // Resend texts Karim's number with the app description, the SMS link and a path built
            // from the signed-in user's name.
            var screen = TestApp.Do("", "action follow_up_tab_list 0 Resend");
            Assert.Contains("[sms] 0552000002: " + I18n.strings.leo_mobile_app_des + GlobalConstants.SMSLink + "amina/", screen);
            Assert.Equal(new[] { "Karim Aziz" }, Shown(screen, "follow_up_tab_list"));
            // The resend is recorded in the stored contact, whose InvitationCount is then 2.
            Assert.Equal(2, App.Database.Table<UserContacts>().Single(c => c.Contact_id == 2).InvitationCount);

            TestApp.Do("", "tap IGNORED");
            // More on the ignored row dials the number 0552000011.
            Assert.Contains("[phone] dial 0552000011", TestApp.Do("", "action ignore_tab_list 0 More"));
            // Move asks where to send the contact. The answer line fed to Do as console input
            // chooses All contacts, which moves every ignored contact back.
            screen = TestApp.Do(I18n.strings.AllContacts + "\n", "action ignore_tab_list 0 Move");
            Assert.Contains("[hud] " + I18n.strings.all_contact_imported, screen);
            Assert.Empty(Shown(screen, "ignore_tab_list"));
            // No stored contact is still marked skipped.
            Assert.Equal(0, App.Database.Table<UserContacts>().Count(c => c.IsSkipped));

            TestApp.Do("", "tap FOLLOW UP");
            // The OK answer confirms the delete prompt.
            screen = TestApp.Do(I18n.strings.OK + "\n", "action follow_up_tab_list 0 Delete");
            Assert.Contains("[hud] " + I18n.strings.contact_deleted, screen);
            Assert.Empty(Shown(screen, "follow_up_tab_list"));
            // The deleted contact's row is gone from the database, not only from the list.
            Assert.Null(App.Database.Table<UserContacts>().FirstOrDefault(c => c.Contact_id == 2));
        }

        // A LeoServer as data.json ships it, and the user signed in through LoginPage with no contacts in the app's database.
        static void SignIn(string mobile, string password)
        {
            // A new server must exist before Start so the new App talks to data.json's unchanged
            // state and not to what an earlier test changed.
            TestApp.NewServer();
            TestApp.Start();
            App.Database.DeleteAll<UserInfo>();
            // With no stored contacts, whether the page imports depends only on what the server
            // holds.
            App.Database.DeleteAll<UserContacts>();
            TestApp.LogIn(mobile, password);
        }

        static ContactsMainPage Page()
        {
            // The page is pushed onto the Detail navigation of MainPage; Last takes the most
            // recently pushed ContactsMainPage.
            return ((MainPage)Application.Current.MainPage).Detail.Navigation.NavigationStack.OfType<ContactsMainPage>().Last();
        }

        // The items of the named list on the screen printed last.
        static string[] Shown(string screen, string list)
        {
            // Starts at the last "ListView #name" so only the newest rendering counts, then skips
            // that header line. Substring throws if the list was never printed.
            var lines = screen.Substring(screen.LastIndexOf("ListView #" + list)).Split('\n').Skip(1);
            // Item lines start with "[" once indented, and reading stops at the first line that
            // doesn't. For example "  [0] Nour Salem\r" becomes "Nour Salem".
            return lines.TakeWhile(l => l.TrimStart().StartsWith("[")).Select(l => l.Substring(l.IndexOf("] ") + 2).TrimEnd('\r')).ToArray();
        }
    }
}
