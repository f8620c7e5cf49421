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
            Assert.StartsWith("NavigationPage\n  MarketingPage", screen.Replace("\r", ""));
            Assert.Contains("Label #lbl_ru \"Welcome back: your plan renews this month.\"", screen);
            Assert.DoesNotContain("stck_vi", screen);
            Assert.DoesNotContain("stck_else", screen);
        }

        [Fact]
        public void LogInWithGoodWrongOrMissingCredentials()
        {
            OpenLoginPage();

            Assert.DoesNotContain("Authenticating", TestApp.Do("", "type username 0551000001", "tap Log In"));

            var screen = TestApp.Do("", "type password wrong", "tap Log In");
            Assert.Contains("[toast] Wrong mobile number or password.", screen);
            Assert.Null(App.Database.Find<Setting>("access_token"));

            screen = TestApp.Do("", "type username 0551000004", "type password yusuf-pass", "tap Log In");
            Assert.Contains("[toast] This account is disabled.", screen);
            Assert.Contains("DisabledAccountPage \"Disabled Account\"\n    Label \"yusuf@example.com\"", ConsoleScreen.Render().Replace("\r", ""));

            TestApp.Do("", "back", "type username 0551000001", "type password amina-pass", "tap Log In");
            Assert.StartsWith("MainPage", ConsoleScreen.Render());
            Assert.Equal("token-amina", App.Database.Find<Setting>("access_token").Value);
            var user = App.Database.Table<UserInfo>().FirstOrDefault();
            Assert.Equal("0551000001", user.MobileNumber);
            Assert.Equal("Amina", user.FirstName);
        }

        [Fact]
        public void UnconfirmedEmailIsVerifiedByTheServersCode()
        {
            OpenLoginPage();
            TestApp.Do("", "type username 0551000003", "type password sara-pass", "tap Log In");
            Assert.Contains("EmailVerificationPage", ConsoleScreen.Render());

            Assert.DoesNotContain("Verifiying", TestApp.Do("", "type char_1 1", "type char_2 3", "tap Verify"));
            var screen = TestApp.Do("", "type char_3 5", "type char_4 7", "type char_5 9");
            Assert.Contains("[toast] The verification code is wrong.", screen);
            Assert.Contains("EmailVerificationPage", ConsoleScreen.Render());

            TestApp.Do("", "type char_1 2", "type char_2 4", "type char_3 6", "type char_4 8", "type char_5 0");
            Assert.StartsWith("MainPage", ConsoleScreen.Render());
            Assert.Equal("True", App.Database.Find<Setting>("email_confirmed").Value);
        }

        // The start's MarketingPage with no stored user, on to LoginPage.
        static void OpenLoginPage()
        {
            TestApp.Start();
            App.Database.DeleteAll<UserInfo>();
            App.Database.Delete<Setting>("access_token");
            App.Database.Delete<Setting>("email_confirmed");
            TestApp.Do("", "tap Log In");
            Assert.Contains("LoginPage", ConsoleScreen.Render());
        }
    }
}
