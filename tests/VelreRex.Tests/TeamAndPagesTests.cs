/*
 * Checks pages that are built in code or opened by name. TeamGamingLevel is given a level and a
 * journey and then computes its figures using the server; the test reads those figures from
 * private string fields by reflection. The second test opens several pages and taps their buttons,
 * checking where each leads and that every tap finds its button.
 */
using System.Reflection;
using Models;
using Xamarin.Forms;
using Xunit;

namespace VelreRex.Tests
{
    public class TeamAndPagesTests
    {
        [Fact]
        public void TeamGamingLevelComputesItsFiguresFromTheServer()
        {
            TestApp.Start();
            App.Database.DeleteAll<UserInfo>();
            App.Database.Insert(new UserInfo { MobileNumber = "0551000001" });
            App.Database.InsertOrReplace(new Setting { Key = "access_token", Value = "token-amina" });
            // Commission 15 is expected to show as the rate 0.15 below.
            var level = new LEOSide { LEOSideId = "3001", Side = 2, Level = 3, AGV = 250, Commission = 15, BusinessTitle = "Silver" };
            var journey = new MyTeamJourney { data = new TeamJourneyData { InvitesMade = "4" } };

            var page = UiLoop.Run(() =>
            {
                // The page is built and pushed on the UI loop, and Run hands the page back for the
                // field checks.
                var p = new TeamGamingLevel(level, journey);
                Application.Current.MainPage.Navigation.PushAsync(p);
                return p;
            });

            Assert.Contains("Image #profile_pic https://cdn.velrerex.example/profiles/101.jpg", ConsoleScreen.Render());
            // Reads a private instance string field by name and throws if the field is absent.
            string Field(string name) => (string)typeof(TeamGamingLevel).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
            // data.json: side 3001 level 3 has two members inviting 5 and 3; the server's journey has 9 invites made.
            Assert.Equal("1,500", Field("teamRevenueFormatted"));
            Assert.Equal("2", Field("teamMemberCount"));
            // 8 is the two members' invites, 5 + 3, not the journey's 9 on the server or the 4
            // passed in.
            Assert.Equal("8", Field("totalInvites"));
            Assert.Equal("0.15", Field("commissionRate"));
            Assert.Equal("2", Field("invitesPerSide"));
            Assert.Equal("100", Field("invitesProgress"));
            Assert.Equal("4", Field("proInvitesPerSide"));
            Assert.Equal("200", Field("proInvitesProgress"));
        }

        [Fact]
        public void PagesOpenedByNameShowAndAnswerTheirButtons()
        {
            TestApp.Start();

            // Both Back and Save close the page and return to the start's MarketingPage.
            TestApp.Do("", "open FullDescriptionPage", "tap Back");
            Assert.Contains("MarketingPage", ConsoleScreen.Render());
            TestApp.Do("", "open FullDescriptionPage", "tap Save");
            Assert.Contains("MarketingPage", ConsoleScreen.Render());

            // VideoView shows the given address in its web view.
            UiLoop.Run(() => Application.Current.MainPage.Navigation.PushAsync(new VideoView("https://videos.example/intro.mp4")));
            Assert.Contains("WebView #web_video https://videos.example/intro.mp4", ConsoleScreen.Render());

            UiLoop.Run(() => Application.Current.MainPage.Navigation.PushAsync(new TermsPage(new SignupPage())));
            // TermsPage is opened over a SignupPage and then over a BrarevelMembership, so its
            // buttons are exercised for both kinds of page.
            var screen = TestApp.Do("", "tap Accept", "tap Decline", "tap Dismiss");
            UiLoop.Run(() => Application.Current.MainPage.Navigation.PushAsync(new TermsPage(new BrarevelMembership())));
            screen += TestApp.Do("", "tap Accept");
            // None of the taps may print "no such", and TermsPage must still be on screen after
            // Accept.
            Assert.DoesNotContain("no such", screen);
            Assert.Contains("TermsPage", ConsoleScreen.Render());
        }
    }
}
