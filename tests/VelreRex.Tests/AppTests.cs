using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Models;
using VelreRex.Messages;
using Xamarin.Forms;
using Xunit;

namespace VelreRex.Tests
{
    public class AppTests
    {
        [Fact]
        public void AppHandlesItsMessages()
        {
            // DownloadFinished: only the profile picture's file goes to the platform; every finished item leaves the list.
            TestApp.Start();
            // The stored picture address ends in 555, so only the finished item with that id
            // counts as the profile picture; 556 is a download that is not.
            App.Database.InsertOrReplace(new Setting { Key = "profile_pic", Value = GlobalConstants.Resourceurl + "555" });
            // Both ids are pending before the sends, so an empty list afterwards shows that each
            // finished item was removed, whether it matched or not.
            App.downloadItem.Add("555");
            App.downloadItem.Add("556");
            // Printed captures everything both handlers write to the console, including the
            // platform stub's user image line.
            var printed = Printed(() =>
            {
                MessagingCenter.Send(new DownloadFinishedMessage { item_id = "556", FilePath = "other.png" }, GlobalConstants.DownloadFinished);
                MessagingCenter.Send(new DownloadFinishedMessage { item_id = "555", FilePath = "me.png" }, GlobalConstants.DownloadFinished);
            });
            Assert.Contains("[platform] user image me.png", printed);
            Assert.DoesNotContain("other.png", printed);
            Assert.Empty(App.downloadItem);

            // JoinedRedirection: the detail goes back to its root and the modal page is popped, with or without pages pushed.
            StartAndMenuTests.SignIn("0551000002", "token-omar");
            var main = (MainPage)Application.Current.MainPage;
            // This runs ConsoleScreen's item command, which taps entry 28 of the list named
            // listView.
            TestApp.Do("", "item listView 28");
            // Sending inside UiLoop.Run keeps the handler on the UI thread, and the assert waits
            // until the work it queues on the loop has finished.
            UiLoop.Run(() => MessagingCenter.Send(new JoinedRedirectionMessage(), GlobalConstants.JoinedRedirection));
            Assert.Empty(main.Navigation.ModalStack);
            TestApp.Do("", "item listView 2");
            // A pushed detail page and a modal NavigationPage give the redirect something to pop
            // on both stacks this time.
            UiLoop.Run(() => main.Detail.Navigation.PushAsync(new ErrorPage()));
            UiLoop.Run(() => main.Navigation.PushModalAsync(new NavigationPage(new ErrorPage())));
            UiLoop.Run(() => MessagingCenter.Send(new JoinedRedirectionMessage(), GlobalConstants.JoinedRedirection));
            Assert.Single(main.Detail.Navigation.NavigationStack);
            Assert.Empty(main.Navigation.ModalStack);

            // AssessmentCancel: a status the server has is kept in the app's database, an unknown assessment's is not.
            StartAndMenuTests.SignIn("0551000001", "token-amina");
            // Clearing the table means any row found below was written by these sends.
            App.Database.DeleteAll<CancelStatus>();
            UiLoop.Run(() =>
            {
                MessagingCenter.Send(new CancelledMessage { assessment_id = "999" }, GlobalConstants.AssessmentCancel);
                MessagingCenter.Send(new CancelledMessage { assessment_id = "301" }, GlobalConstants.AssessmentCancel);
            });
            CancelStatus kept = null;
            // The status row may appear only after Run returns, so the test polls up to 100 times
            // at 100 ms, about ten seconds, before asserting.
            for (var i = 0; i < 100 && kept == null; i++)
            {
                Thread.Sleep(100);
                kept = App.Database.Table<CancelStatus>().FirstOrDefault(s => s.assessment_id == "301");
            }
            Assert.Equal("Assessment cancelled.", kept.Message);
            Assert.True(kept.IsSuccessful);
            Assert.Null(App.Database.Table<CancelStatus>().FirstOrDefault(s => s.assessment_id == "999"));
        }

        [Fact]
        public void SettingsAreKeptAsTheirSettersWriteThem()
        {
            TestApp.Start();
            // Deleting every key first means each value read back was written by the setters
            // below, not left over from an earlier test.
            foreach (var key in new[] { "server_ip", "access_token", "system_lang", "sync_interval", "cache_validity", "app_ready", "bg_service_running",
                "prompt_to_sync_contacts", "is_sync_on", "assessment_locks", "rotate_video", "first_name", "email", "profile_pic" })
                App.Database.Delete<Setting>(key);
            // Gives null for a key with no Setting row.
            string Value(string key) => App.Database.Find<Setting>(key)?.Value;

            UiLoop.Run(() =>
            {
                // The literal string null in Email and ProfilePic is expected to be stored as an
                // empty value, while FirstName is stored as given.
                App.UserCache = new UserInfo { FirstName = "Amina", Email = "null", ProfilePic = "null", CurrLang = "null" };
                // Each setter is called twice with different values, so the assertions prove the
                // row is overwritten rather than kept from the first write.
                App.server_uri = "http://a/";
                App.server_uri = "http://b/";
                App.UserAccessToken = "token-1";
                App.UserAccessToken = "token-2";
                App.CurLangCode = "ar";
                App.CurLangCode = "en";
                App.timer_minutes = 5;
                App.timer_minutes = 10;
                // The TimeSpan is stored in its default text form, so 60 minutes reads back as
                // 01:00:00.
                App.CacheValidity = TimeSpan.FromMinutes(30);
                App.CacheValidity = TimeSpan.FromMinutes(60);
                // Booleans are stored as bool.ToString gives them, True or False.
                App.AppInit = true;
                App.IsRunningOnBackground = true;
                App.ContactSyncPrompt = true;
                App.SyncLock = true;
                App.TrainingLock = true;
                App.VideoRotate = true;
                App.VideoRotate = false;
            });
            Assert.Equal("http://b/", Value("server_ip"));
            Assert.Equal("token-2", Value("access_token"));
            Assert.Equal("en", Value("system_lang"));
            Assert.Equal("10", Value("sync_interval"));
            Assert.Equal("01:00:00", Value("cache_validity"));
            Assert.All(new[] { "app_ready", "bg_service_running", "prompt_to_sync_contacts", "is_sync_on", "assessment_locks" }, k => Assert.Equal("True", Value(k)));
            Assert.Equal("False", Value("rotate_video"));
            Assert.Equal(new[] { "Amina", "", "" }, new[] { Value("first_name"), Value("email"), Value("profile_pic") });

            // A second UserCache with real values overwrites the name and email and, because
            // CurrLang is set, the system_lang row too.
            UiLoop.Run(() => App.UserCache = new UserInfo { FirstName = "Omar", Email = "omar@example.com", ProfilePic = "null", CurrLang = "en" });
            Assert.Equal(new[] { "Omar", "omar@example.com", "en" }, new[] { Value("first_name"), Value("email"), Value("system_lang") });

            // A new connection gets the token and language set before it.
            App.Database.Update(new Setting { Key = "access_token", Value = "" });
            App.Database.Update(new Setting { Key = "system_lang", Value = "" });
            // The private static field database is set to null by reflection before Value reads
            // again, so the reads below go through App.Database with that field empty.
            typeof(App).GetField("database", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Assert.Equal(new[] { "token-2", "en" }, new[] { Value("access_token"), Value("system_lang") });
        }

        [Fact]
        public void ProfileFetchedAtSignInDownloadsTheChangedPicture()
        {
            // A fresh install: the first log-in keeps the profile and downloads its picture.
            TestApp.Start();
            // Removing the user, the settings below and every ResourceFile row means nothing about
            // the profile or its picture is left from earlier tests.
            App.Database.DeleteAll<UserInfo>();
            foreach (var key in new[] { "access_token", "first_name", "email", "profile_pic", "system_lang" })
                App.Database.Delete<Setting>(key);
            App.Database.DeleteAll<ResourceFile>();
            // LogIn returns the console output of the whole log-in; the first call's output is not
            // checked.
            TestApp.LogIn("0551000001", "amina-pass");
            Assert.Equal(new[] { "Amina", GlobalConstants.Resourceurl + "101" }, new[] { App.Database.Find<Setting>("first_name").Value, App.Database.Find<Setting>("profile_pic").Value });
            Assert.True(App.Database.Find<ResourceFile>(GlobalConstants.Resourceurl + "101").IsDownloaded);

            // Quit, start again (which blanks the kept picture) and log in: the picture is downloaded and shown.
            var printed = LogInAgain("0551000001", "amina-pass");
            var file = App.Database.Find<ResourceFile>(GlobalConstants.Resourceurl + "101");
            Assert.True(file.IsDownloaded);
            // The file is expected beside the zip database, named by the resource id 101.
            Assert.Equal(Path.Combine(Path.GetDirectoryName(DependencyService.Get<ISQLite>().GetZipDBPath()), "101"), file.FilePath);
            // The first four bytes are the PNG file signature, so the saved bytes are expected to
            // be a PNG image.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(file.FilePath).Take(4));
            Assert.Contains("[platform] user image " + file.FilePath, printed);
            Assert.Empty(App.downloadItem);

            // A picture the server does not have (Omar's) is recorded but not downloaded, and nothing is shown.
            printed = LogInAgain("0551000002", "omar-pass");
            Assert.False(App.Database.Find<ResourceFile>(GlobalConstants.Resourceurl + "102").IsDownloaded);
            Assert.DoesNotContain("user image", printed);
        }

        /// <summary>
        /// Starts the app again and logs in, checks that the screen begins with MainPage, and
        /// returns the log-in's console output.
        /// </summary>
        static string LogInAgain(string mobile, string password)
        {
            TestApp.Start();
            var printed = TestApp.LogIn(mobile, password);
            Assert.StartsWith("MainPage", ConsoleScreen.Render());
            return printed;
        }

        /// <summary>
        /// Swaps Console.Out for a fresh StringWriter, runs the action on the UI loop and returns
        /// what was written. Because Run waits for queued and async work, output from that work is
        /// included.
        /// </summary>
        static string Printed(Action action)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            UiLoop.Run(action);
            return output.ToString();
        }
    }
}
