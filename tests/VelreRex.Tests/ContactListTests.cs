/*
 * xUnit facts for the contact invite and ignore pages, driven through TestApp.Do with console
 * commands and checked against the rendered screen text. SetUp starts the app for a platform name
 * and makes Amina the only UserInfo. It also stores the given access token and replaces every
 * UserContacts row with the ones Contact builds. List rows render as an index followed by the
 * row's texts joined by a bar, the messaging stub prints sms lines, and hud and alert lines show
 * the app's messages. The first argument to Do is the input for prompts the command raises, as the
 * OK and cancel answers to Delete show.
 */
using System.Linq;
using Models;
using Xamarin.Forms;
using Xunit;

namespace VelreRex.Tests
{
    public class ContactListTests
    {
        [Fact]
        public void InviteListShowsSkippedUninvitedContactsAndSearches()
        {
            // With no contacts stored, opening the invite page is expected to show the SMSSENTMESG
            // message.
            SetUp("Android", "token-amina");
            Assert.Contains("[hud] " + GlobalConstants.SMSSENTMESG, TestApp.Do("", "open ContactInvite"));

            // Layla and Karim are skipped and not invited, so they are listed. Sara is invited and
            // Nour is not skipped, so neither shows.
            SetUp("Android", "token-amina", Contact(1, "Layla", "Layla Nasser", "0552000001"), Contact(2, "Karim", "Karim Aziz", "0552000002"),
                Contact(3, "Sara", "Sara Haddad", "0552000003", invited: true), Contact(4, "Nour", "Nour Salem", "0552000004", skipped: false));
            var screen = TestApp.Do("", "open ContactInvite");
            // Karim is expected at index 0, ahead of Layla, even though he was inserted after her.
            Assert.Contains("[0] Karim Aziz | 0552000002", screen);
            Assert.Contains("[1] Layla Nasser | 0552000001", screen);
            Assert.DoesNotContain("Sara", screen);
            Assert.DoesNotContain("Nour", screen);

            // type sets the Text of the input whose x:Name or placeholder is Search. A number
            // matches Layla only, and lower-case kar still finds Karim Aziz.
            screen = TestApp.Do("", "type Search 0552000001");
            Assert.Contains("[0] Layla Nasser", screen);
            Assert.DoesNotContain("Karim", screen);
            screen = TestApp.Do("", "type Search kar");
            Assert.Contains("[0] Karim Aziz", screen);
            Assert.DoesNotContain("Layla", screen);
            // With nothing after Search, the text becomes an empty string and both contacts are
            // listed again.
            Assert.Contains("[1] Layla Nasser", TestApp.Do("", "type Search"));
        }

        [Fact]
        public void InviteSendsTheInvitationOnEachPlatform()
        {
            // Layla has two numbers, so the Android invite is expected to send one SMS to each:
            // the description text followed by the link built from amina's user name.
            SetUp("Android", "token-amina", Contact(1, "Layla", "Layla Nasser", "0552000001,0552000011"), Contact(2, "Karim", "Karim Aziz", "0552000002"));
            TestApp.Do("", "open ContactInvite");
            // Index 1 is Layla. The action command builds her cell from the list's template with
            // her as binding context and clicks its context action named Invite.
            var screen = TestApp.Do("", "action contactList 1 Invite");
            var link = GlobalConstants.SMSLink + "amina/";
            Assert.Contains("[sms] 0552000001: " + I18n.strings.leo_mobile_app_des + link, screen);
            Assert.Contains("[sms] 0552000011: " + I18n.strings.leo_mobile_app_des + link, screen);
            // Searching only from the first ListView onward skips the echoed command and SMS lines
            // and checks just the rendered page.
            Assert.DoesNotContain("Layla", screen.Substring(screen.IndexOf("ListView")));

            SetUp("iOS", "token-amina", Contact(2, "Karim", "Karim Aziz", "0552000002"), Contact(1, "Layla", "Layla Nasser", "0552000001"));
            TestApp.Do("", "open ContactInvite");
            // The typed line gives Karim's number to the prompt the iOS invite raises, and a
            // single SMS with the short app text is expected.
            screen = TestApp.Do("0552000002\n", "action contactList 0 Invite");
            Assert.Contains("[sms] 0552000002: " + I18n.strings.leo_mobile_app, screen);
            Assert.DoesNotContain("Karim", screen.Substring(screen.IndexOf("ListView")));
            // The invited contact's row is expected to be gone from the database as well as from
            // the list.
            Assert.Null(App.Database.Table<UserContacts>().FirstOrDefault(c => c.Contact_id == 2));
        }

        [Fact]
        public void DeleteAsksThenDeletesAndShowsTheCount()
        {
            SetUp("Android", "token-amina", Contact(1, "Layla", "Layla Nasser", "0552000001"), Contact(2, "Karim", "Karim Aziz", "0552000002"));
            TestApp.Do("", "open ContactInvite");
            // Answering cancel to the delete prompt must leave both rows.
            TestApp.Do(I18n.strings.cancel + "\n", "action contactList 0 Delete");
            Assert.Equal(2, App.Database.Table<UserContacts>().Count());

            // OK deletes index 0, which is Karim, leaving Layla alone and the count label at
            // Total: 1.
            var screen = TestApp.Do(I18n.strings.OK + "\n", "action contactList 0 Delete");
            Assert.Contains("[hud] " + I18n.strings.contact_deleted, screen);
            Assert.Contains("#invite_count \"Total: 1\"", screen);
            Assert.Equal("Layla", App.Database.Table<UserContacts>().Single().Given_name);
        }

        [Fact]
        public void MoveAsksAndMovesTheIgnoredContacts()
        {
            // The ignore page lists skipped contacts whether invited or not, so Sara shows here
            // though the invite page hides her. Nour is not skipped and stays hidden.
            SetUp("Android", "token-amina", Contact(1, "Layla", "Layla Nasser", "0552000001"), Contact(3, "Sara", "Sara Haddad", "0552000003", invited: true),
                Contact(4, "Nour", "Nour Salem", "0552000004", skipped: false));
            var screen = TestApp.Do("", "open ContactIgnore");
            Assert.Contains("[0] Layla Nasser", screen);
            Assert.Contains("[1] Sara Haddad", screen);
            Assert.DoesNotContain("Nour", screen);

            // tap looks for an element named Move before matching visible text. The AllContacts
            // answer is expected to move every contact, leaving the list empty and no row skipped.
            screen = TestApp.Do(I18n.strings.AllContacts + "\n", "tap Move");
            Assert.Contains("[hud] " + I18n.strings.all_contact_imported, screen);
            // Only the last rendered list is checked for a remaining row 0.
            Assert.DoesNotContain("[0]", screen.Substring(screen.LastIndexOf("ListView")));
            Assert.Equal(0, App.Database.Table<UserContacts>().Count(c => c.IsSkipped));
        }

        [Fact]
        public void ServerFailuresShowTheirErrors()
        {
            // Contact 99 is one the server is expected not to know. The delete message depends on
            // whether NetworkManager sees a network, so the test holds either way.
            SetUp("Android", "token-amina", Contact(99, "Zaid", "Zaid Omar", "0552000099"));
            TestApp.Do("", "open ContactInvite");
            var screen = TestApp.Do(I18n.strings.OK + "\n", "action contactList 0 Delete");
            Assert.Contains("[hud] " + (NetworkManager.Instance.IsNetworkConnected() ? I18n.strings.contact_deletion_error : I18n.strings.contact_deletion_no_internet), screen);
            Assert.Equal(1, App.Database.Table<UserContacts>().Count());

            // Inviting the same unknown contact is expected to raise an error alert, send no SMS
            // and keep the row.
            screen = TestApp.Do(I18n.strings.OK + "\n", "action contactList 0 Invite");
            Assert.Contains("[alert] " + I18n.strings.Error + ": Contact not found.", screen);
            Assert.DoesNotContain("[sms]", screen);
            Assert.Equal(1, App.Database.Table<UserContacts>().Count());

            // token-wrong goes only into the access_token setting while the stored user keeps
            // token-amina, and moving contacts is then expected to show the connection error.
            SetUp("Android", "token-wrong", Contact(1, "Layla", "Layla Nasser", "0552000001"));
            TestApp.Do("", "open ContactIgnore");
            Assert.Contains("[hud] " + I18n.strings.connection_error_restored, TestApp.Do(I18n.strings.AllContacts + "\n", "tap Move"));
        }

        // Amina as the stored user with the given access token, and only the given contacts in the app's database.
        static void SetUp(string platform, string token, params UserContacts[] contacts)
        {
            TestApp.Start(platform);
            App.Database.DeleteAll<UserInfo>();
            App.Database.Insert(new UserInfo { MobileNumber = "0551000001", UserName = "amina", TokenID = "token-amina" });
            // InsertOrReplace lets SetUp run again within one test and overwrite the token.
            App.Database.InsertOrReplace(new Setting { Key = "access_token", Value = token });
            // All contacts are replaced, so rows from earlier tests never show up in the lists.
            App.Database.DeleteAll<UserContacts>();
            App.Database.InsertAll(contacts);
        }

        static UserContacts Contact(int id, string given, string total, string numbers, bool skipped = true, bool invited = false)
        {
            // Only the first comma-separated number becomes MobileNumber, while PhoneNumbersText
            // keeps them all. By default a contact is skipped and not invited, so it shows on both
            // pages.
            return new UserContacts { Contact_id = id, Given_name = given, ContactName = total, MobileNumber = numbers.Split(',')[0], PhoneNumbersText = numbers, IsSkipped = skipped, IsInvited = invited };
        }
    }
}
