/*
 * Tests the start page and the sign-in paths against the data.json server. They cover the
 * marketing branch the server's state selects, logging in with missing, wrong, disabled and good
 * credentials, where Log In leads when a user and token are already stored, and email verification
 * by code. OpenLoginPage clears the stored user, token and email flag before reaching LoginPage,
 * so each test begins signed out.
 */
using System.Linq;
using Models;
using Xamarin.Forms;
using Xunit;

namespace VelreRex.Tests
{
    public class SignInTests
    {
        [Fact]
        public void StartShowsTheMarketingBranchOfTheServersState()
        {
            TestApp.Start();

            // data.json: return_state RU with an updated text.
            var screen = ConsoleScreen.Render();
            // Carriage returns are removed so the line-break check holds whatever line endings the
            // screen prints.
            Assert.StartsWith("NavigationPage\n  MarketingPage", screen.Replace("\r", ""));
            Assert.Contains("Label #lbl_ru \"Welcome back: your plan renews this month.\"", screen);
            // Only the RU branch is rendered; the other branches' stacks are absent from the tree.
            Assert.DoesNotContain("stck_vi", screen);
            Assert.DoesNotContain("stck_else", screen);
        }

        [Fact]
        public void LogInWithGoodWrongOrMissingCredentials()
        {
            OpenLoginPage();

            // With no password entered, tapping Log In sends nothing, so no authenticating message
            // appears.
            Assert.DoesNotContain("Authenticating", TestApp.Do("", "type username 0551000001", "tap Log In"));

            var screen = TestApp.Do("", "type password wrong", "tap Log In");
            Assert.Contains("[toast] Wrong mobile number or password.", screen);
            // A failed login stores no access token.
            Assert.Null(App.Database.Find<Setting>("access_token"));

            screen = TestApp.Do("", "type username 0551000004", "type password yusuf-pass", "tap Log In");
            Assert.Contains("[toast] This account is disabled.", screen);
            // A disabled account is shown its own page with the account's email beneath the title.
            Assert.Contains("DisabledAccountPage \"Disabled Account\"\n    Label \"yusuf@example.com\"", ConsoleScreen.Render().Replace("\r", ""));

            // Back returns from the disabled page to LoginPage, where the good password signs in.
            TestApp.Do("", "back", "type username 0551000001", "type password amina-pass", "tap Log In");
            Assert.StartsWith("MainPage", ConsoleScreen.Render());
            // A successful login stores the server's token and the user's number and first name
            // from the server.
            Assert.Equal("token-amina", App.Database.Find<Setting>("access_token").Value);
            var user = App.Database.Table<UserInfo>().FirstOrDefault();
            Assert.Equal("0551000001", user.MobileNumber);
            Assert.Equal("Amina", user.FirstName);
        }

        [Fact]
        public void SignUpBeforeSignInAndLogInOfAReturningOrNewUser()
        {
            OpenLoginPage();
            // Sign Up leads to IntroPageii before any sign-in.
            Assert.Contains("IntroPageii", TestApp.Do("", "tap Sign Up"));

            // A returning user's product has an activity summary; a new account's (0551000003) has none.
            TestApp.Start();
            App.Database.DeleteAll<UserInfo>();
            App.Database.Insert(new UserInfo { MobileNumber = "0551000001" });
            App.Database.InsertOrReplace(new Setting { Key = "access_token", Value = "token-amina" });
            // With this stored user and token, Log In on the start page opens LoginPage.
            Assert.Contains("LoginPage", TestApp.Do("", "tap Log In"));
            App.Database.DeleteAll<UserInfo>();
            App.Database.Insert(new UserInfo { MobileNumber = "0551000003" });
            App.Database.InsertOrReplace(new Setting { Key = "access_token", Value = "token-sara" });
            Assert.Contains("InitializePage", TestApp.Do("", "back", "tap Log In"));
            // The same stored new user takes the same path on iOS.
            TestApp.Start("iOS");
            Assert.Contains("InitializePage", TestApp.Do("", "tap Log In"));
        }

        [Fact]
        public void UnconfirmedEmailIsVerifiedByTheServersCode()
        {
            OpenLoginPage();
            TestApp.Do("", "type username 0551000003", "type password sara-pass", "tap Log In");
            Assert.Contains("EmailVerificationPage", ConsoleScreen.Render());

            // Two filled boxes are not a full code, so tapping Verify sends nothing.
            Assert.DoesNotContain("Verifiying", TestApp.Do("", "type char_1 1", "type char_2 3", "tap Verify"));
            // Filling the fifth box sends the code by itself, and a wrong code keeps the page
            // open.
            var screen = TestApp.Do("", "type char_3 5", "type char_4 7", "type char_5 9");
            Assert.Contains("[toast] The verification code is wrong.", screen);
            Assert.Contains("EmailVerificationPage", ConsoleScreen.Render());

            // Resend Code prints the mail it sent, and the regex captures that mail's five-digit
            // code.
            screen = TestApp.Do("", "tap Resend Code");
            Assert.Contains("[toast] A new code was sent to sara@example.com.", screen);
            var code = System.Text.RegularExpressions.Regex.Match(screen, @"\[mail\] to sara@example.com: your verification code is (\d{5})").Groups[1].Value;
            Assert.Contains("[toast] The verification code is wrong.", TestApp.Do("", "type char_1 2", "type char_2 4", "type char_3 6", "type char_4 8", "type char_5 0"));

            // The fifth box verifies when it changes; if it already shows the new code's digit, Verify is tapped.
            TestApp.Do("", code.Select((c, i) => "type char_" + (i + 1) + " " + c).Concat(code[4] == '0' ? new[] { "tap Verify" } : new string[0]).ToArray());
            Assert.StartsWith("MainPage", ConsoleScreen.Render());
            // A verified email is stored as the string "True" under email_confirmed.
            Assert.Equal("True", App.Database.Find<Setting>("email_confirmed").Value);
        }

        // The start's MarketingPage with no stored user, on to LoginPage.
        static void OpenLoginPage()
        {
            TestApp.Start();
            App.Database.DeleteAll<UserInfo>();
            App.Database.Delete<Setting>("access_token");
            // Clearing the token and email flag along with the user makes the start page show Log
            // In as for a new install.
            App.Database.Delete<Setting>("email_confirmed");
            TestApp.Do("", "tap Log In");
            Assert.Contains("LoginPage", ConsoleScreen.Render());
        }
    }
}
