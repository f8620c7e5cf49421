/*
 * Checks what a restart resets and how the side menu's items load pages from the server. SignIn
 * here skips LoginPage: it stores a user and a token directly and shows MainPage, so the menu
 * talks to the server with that token. Menu items are chosen by index with "item listView n".
 */
using System.Linq;
using Models;
using Xamarin.Forms;
using Xunit;

namespace VelreRex.Tests
{
    public class StartAndMenuTests
    {
        [Fact]
        public void StartShowsSplashAndClearsTheCachedUser()
        {
            TestApp.Start();
            App.Database.InsertOrReplace(new Setting { Key = "first_name", Value = "Old" });
            App.Database.InsertOrReplace(new Setting { Key = "app_version", Value = "0.0" });

            // The second start finds the values stored after the first and resets them: first_name
            // becomes empty and app_version becomes the running App._version.
            TestApp.Start();

            Assert.Contains("MarketingPage", ConsoleScreen.Render());
            Assert.Equal("", App.Database.Find<Setting>("first_name").Value);
            Assert.Equal(App._version, App.Database.Find<Setting>("app_version").Value);
            Assert.Equal("en-TE", System.Globalization.CultureInfo.DefaultThreadCurrentCulture.Name);
        }

        [Fact]
        public void MenuItemLoadsFromTheServerAndOpensItsPage()
        {
            // The second argument is a token, not a password.
            SignIn("0551000001", "token-amina");

            var screen = TestApp.Do("", "item listView 2");

            Assert.Contains("Available Plans", screen);
            Assert.Contains("[0] Basic 9.99\n", screen.Replace("\r", ""));
            Assert.Contains("[1] Gold 19.99", screen);
            // The plans shown are also stored, two rows.
            Assert.Equal(2, App.Database.Table<AvailablePlan>().Count());
            // A refused request keeps the stored plans.
            App.Database.InsertOrReplace(new Setting { Key = "access_token", Value = "token-old" });
            // The server refuses token-old, and the menu still lists the two plans stored before.
            Assert.Contains("[1] Gold 19.99", TestApp.Do("", "back", "item listView 2"));
            App.Database.InsertOrReplace(new Setting { Key = "access_token", Value = "token-amina" });
            Assert.Contains("Label \"Journey 12: step 3 of 10\"", TestApp.Do("", "back", "item listView 4"));
            Assert.Contains("PlanPotential \"Plan Potential\" plan_frame4.png", TestApp.Do("", "back", "item listView 3"));
            Assert.Contains("Address Book", TestApp.Do("", "back", "item listView 5"));
        }

        [Fact]
        public void ClaimsOfABlockedUserShowTheErrorPage()
        {
            SignIn("0551000002", "token-omar");

            // For Omar, item 28 opens ErrorPage and not the claims page.
            Assert.Contains("ErrorPage", TestApp.Do("", "item listView 28"));
            Assert.DoesNotContain("FileClaim", ConsoleScreen.Render());
        }

        // A signed-in user as the login leaves it: the stored user, the access token, MainPage shown.
        internal static void SignIn(string mobile, string token)
        {
            TestApp.Start();
            App.Database.DeleteAll<UserInfo>();
            App.Database.Insert(new UserInfo { MobileNumber = mobile });
            App.Database.InsertOrReplace(new Setting { Key = "access_token", Value = token });
            // MainPage is built on the UI loop, as UI objects must be.
            UiLoop.Run(() => App.Current.MainPage = new MainPage());
        }
    }
}
