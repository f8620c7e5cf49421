using Newtonsoft.Json;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Models;
using SQLite;
using System.Linq;
using VelreRex.Messages;
namespace VelreRex
{
    public partial class App : Application
    {
        /// <summary>
        /// Opened on first read of Database and reused for the rest of the process.
        /// </summary>
        static SQLiteConnection database;
        private static string _server_uri;
        /// <summary>
        /// Write-only: each assignment also upserts the "server_ip" row in the Setting table.
        /// </summary>
        public static string server_uri
        {
            set
            {
                _server_uri = value;
                var setting = Database.Table<global::Models.Setting>().FirstOrDefault(s => s.Key == "server_ip");
                if (setting == null)
                    Database.Insert(new Setting { Key = "server_ip", Value = _server_uri });
                else
                {
                    setting.Value = _server_uri;
                    Database.Update(setting);
                }
            }
        }
        private static string _bar_background;
        /// <summary>
        /// Kept in memory only; unlike the settings below, this value is never written to the
        /// Setting table.
        /// </summary>
        public static string BarBackgroundColor { set { _bar_background = value; } }
        private static string _sync_msg;
        public static string SyncNotifyMsg { set { _sync_msg = value; } }
        private static string _sync_title;
        public static string SyncNotifyTitle { set { _sync_title = value; } }
        public static string AppName { get; } = "Vision";
        public static string ResourceId = "google_push_notification";
        private static string _userAccessToken;
        public static string UserAccessToken
        {
            set
            {
                _userAccessToken = value;
                var setting = Database.Table<global::Models.Setting>().FirstOrDefault(s => s.Key == "access_token");
                if (setting == null)
                    Database.Insert(new Setting { Key = "access_token", Value = _userAccessToken });
                else
                {
                    setting.Value = _userAccessToken;
                    Database.Update(setting);
                }
            }
        }


        private static string _curLangCode;
        public static string CurLangCode
        {
            set
            {
                _curLangCode = value;
                var setting = Database.Table<global::Models.Setting>().FirstOrDefault(s => s.Key == "system_lang");
                if (setting == null)
                    Database.Insert(new Setting { Key = "system_lang", Value = _curLangCode });
                else
                {
                    setting.Value = _curLangCode;
                    Database.Update(setting);
                }
            }
        }
        private static int _timerMinutes;
        public static int timer_minutes
        {
            set
            {
                _timerMinutes = value;
                // Reading Database opens the connection if needed, so persistence is skipped only
                // when the platform connection comes back null.
                if (Database != null)
                {
                    var setting = Database.Table<global::Models.Setting>().FirstOrDefault(s => s.Key == "sync_interval");
                    if (setting == null)
                    {
                        setting = new Setting
                        {
                            Key = "sync_interval",
                            Value = _timerMinutes.ToString()
                        };
                        Database.Insert(setting);
                    }
                    else
                    {
                        setting.Value = _timerMinutes.ToString();
                        Database.Update(setting);
                    }
                }
            }
        }
        /// <summary>
        /// A parameterless TimeSpan is zero until a value is assigned.
        /// </summary>
        private static TimeSpan _cacheValidity = new TimeSpan();

        public static TimeSpan CacheValidity
        {
            set
            {
                _cacheValidity = value;
                if (Database != null)
                {
                    var setting = Database.Table<global::Models.Setting>().FirstOrDefault(s => s.Key == "cache_validity");
                    if (setting == null)
                    {
                        setting = new Setting
                        {
                            Key = "cache_validity",
                            Value = _cacheValidity.ToString()
                        };
                        Database.Insert(setting);
                    }
                    else
                    {
                        setting.Value = _cacheValidity.ToString();
                        Database.Update(setting);
                    }
                }
            }
        }
        private static bool _appInit = false;

        public static bool AppInit
        {
            set
            {
                _appInit= value;
                if (Database != null)
                {
                    var setting = Database.Table<global::Models.Setting>().FirstOrDefault(s => s.Key == "app_ready");
                    if (setting == null)
                    {
                        setting = new Setting
                        {
                            Key = "app_ready",
                            Value = _appInit.ToString()
                        };
                        Database.Insert(setting);
                    }
                    else
                    {
                        setting.Value = _appInit.ToString();
                        Database.Update(setting);
                    }
                }
            }
        }
        private static bool _isRunningOnBackground = false;
        public static bool IsRunningOnBackground
        {
            set
            {
                _isRunningOnBackground = value;
                if (Database != null)
                {
                    var setting = Database.Table<global::Models.Setting>().FirstOrDefault(s => s.Key == "bg_service_running");
                    if (setting == null)
                    {
                        setting = new Setting
                        {
                            Key = "bg_service_running",
                            Value = _isRunningOnBackground.ToString()
                        };
                        Database.Insert(setting);
                    }
                    else
                    {
                        setting.Value = _isRunningOnBackground.ToString();
                        Database.Update(setting);
                    }
                }
            }

        }
        private static bool _contactSyncPrompt = false;
        public static bool ContactSyncPrompt
        {
            set
            {
                _contactSyncPrompt = value;
                if (Database != null)
                {
                    var setting = Database.Table<global::Models.Setting>().FirstOrDefault(s => s.Key == "prompt_to_sync_contacts");
                    if (setting == null)
                    {
                        setting = new Setting
                        {
                            Key = "prompt_to_sync_contacts",
                            Value = _contactSyncPrompt.ToString()
                        };
                        Database.Insert(setting);
                    }
                    else
                    {
                        setting.Value = _contactSyncPrompt.ToString();
                        Database.Update(setting);
                    }
                }
            }
        }
        private static bool _syncLock = false;

        public static bool SyncLock
        {
            set
            {
                _syncLock = value;
                if (Database != null)
                {
                    // SyncLock is persisted under the "is_sync_on" key.
                    var setting = Database.Table<global::Models.Setting>().FirstOrDefault(s => s.Key == "is_sync_on");
                    if (setting == null)
                    {
                        setting = new Setting
                        {
                            Key = "is_sync_on",
                            Value = _syncLock.ToString()
                        };
                        Database.Insert(setting);
                    }
                    else
                    {
                        setting.Value = _syncLock.ToString();
                        Database.Update(setting);
                    }
                }
            }
        }
        private static bool _trainingLock = false;

        public static bool TrainingLock
        {
            set
            {
                _trainingLock = value;
                if (Database != null)
                {
                    var setting = Database.Table<global::Models.Setting>().FirstOrDefault(s => s.Key == "assessment_locks");
                    if (setting == null)
                    {
                        setting = new Setting
                        {
                            Key = "assessment_locks",
                            Value = _trainingLock.ToString()
                        };
                        Database.Insert(setting);
                    }
                    else
                    {
                        setting.Value = _trainingLock.ToString();
                        Database.Update(setting);
                    }
                }
            }
        }
        private static bool _isVideoRotated = false;
        public static bool VideoRotate
        {
            set
            {
                _isVideoRotated = value;
                if (Database != null)
                {
                    var setting = Database.Table<global::Models.Setting>().FirstOrDefault(s => s.Key == "rotate_video");
                    if (setting == null)
                    {
                        setting = new Setting
                        {
                            Key = "rotate_video",
                            Value = _isVideoRotated.ToString()
                        };
                        Database.Insert(setting);
                    }
                    else
                    {
                        setting.Value = _isVideoRotated.ToString();
                        Database.Update(setting);
                    }
                }
            }
        }
        private static Color _bar_text_color = Color.White;
        public static Color BarTextColor { set { _bar_text_color = value; } }
        public static string _version = typeof(App).GetTypeInfo().Assembly.GetName().Version.ToString();
        public static string _build_date;
        private static UserInfo _user;
        /// <summary>
        /// Assigning null throws, because every branch reads _user's members.
        /// </summary>
        public static UserInfo UserCache
        {
            set
            {
                _user = value;
                var firstName = Database.Table<global::Models.Setting>().FirstOrDefault(s => s.Key == "first_name");
                // Whether a first_name row exists decides the path: if it is missing, all four
                // rows are inserted; otherwise each row is updated only if it already exists.
                if (firstName == null)
                {
                    Database.Insert(new Setting {
                        Key = "first_name",
                        Value = _user.FirstName == "null" ? "" : _user.FirstName
                    });
                    Database.Insert(new Setting
                    {
                        Key = "email",
                        Value = _user.Email == "null" ? "" : _user.Email
                    });
                    Database.Insert(new Setting
                    {
                        Key = "profile_pic",
                        Value = _user.ProfilePic == "null" ? "" : _user.ProfilePic
                    });
                    // Must follow the profile_pic insert, because CheckUserProfilePic reads that
                    // row.
                    CheckUserProfilePic();
                    Database.Insert(new Setting
                    {
                        Key = "system_lang",
                        Value = _user.CurrLang == "null" ? "" : _user.CurrLang
                    });
                }
                else
                {
                    firstName.Value = _user.FirstName == "null" ? "" : _user.FirstName;
                    Database.Update(firstName);
                    var email = Database.Table<Setting>().FirstOrDefault(s => s.Key == "email");
                    if (email != null)
                    {
                        email.Value = _user.Email == "null" ? "" : _user.Email;
                        Database.Update(email);
                    }
                    var profilePic = Database.Table<Setting>().FirstOrDefault(s => s.Key == "profile_pic");
                    if (profilePic != null)
                    {
                        string avater = _user.ProfilePic == "null" ? "" : _user.ProfilePic;

                        // The download is queued again only when the picture value changes.
                        if (profilePic.Value != avater)
                        {
                            profilePic.Value = avater;
                            Database.Update(profilePic);
                            CheckUserProfilePic();
                        }
                    }
                    var systemLang = Database.Table<Setting>().FirstOrDefault(s => s.Key == "system_lang");
                    if (systemLang != null)
                    {
                        systemLang.Value = _user.CurrLang == "null" ? "" : _user.CurrLang;
                        Database.Update(systemLang);
                    }
                }
            }
        }
        /// <summary>
        /// The page argument is ignored; both overloads behave like App().
        /// </summary>
        public App(NavigationPage page)
            : this()
        {
        }
        public App(MainPage page)
            : this()
        {
        }
        private bool IsVersionUpdated = false;
        public static List<string> downloadItem = new List<string>();
        public static List<string> inCompDownloadItem = new List<string>();
        public static bool isLoading;
        public static bool requiredContact;
        public static class Texts
        {
            public const string Error = "Error";
            public const string PlanPotentialTitle = "Plan Potential";
        }
		public App()
		{
			InitializeComponent();
            // When a download finishes, the user image is updated only if it matches the stored
            // profile picture URL. The item id is always removed from downloadItem.
            MessagingCenter.Subscribe<DownloadFinishedMessage>(this, GlobalConstants.DownloadFinished, message =>
            {
                var profilePicSetting = Database.Table<Setting>().Where(s => s.Key == "profile_pic").FirstOrDefault();
                if (profilePicSetting != null && profilePicSetting.Value == GlobalConstants.Resourceurl + message.item_id)
                {
                    DependencyService.Get<ILocationService>().SetUserImage(message.FilePath);
                }
                downloadItem.Remove(message.item_id);
            });
            // Starts in "en-TE"; a stored language is not applied here.
            App.SetUserCulture("en-TE");
            IsVersionUpdated = SetVersionControl();

            // Returns the detail stack to its root, then closes only the topmost modal, if one is
            // open.
            MessagingCenter.Subscribe<JoinedRedirectionMessage>(this, GlobalConstants.JoinedRedirection, async message =>
            {
                if (Application.Current.MainPage is MainPage)
                    await ((MainPage)Application.Current.MainPage).Detail.Navigation.PopToRootAsync();
                if (Application.Current.MainPage.Navigation.ModalStack.Count > 0)
                    await Application.Current.MainPage.Navigation.PopModalAsync();
            });
            MainPage = new SplashPage();
            MessagingCenter.Subscribe<CancelledMessage>(this, GlobalConstants.AssessmentCancel, (message) =>
            {
                SendCancelMessage(message);

            });
            // These lists are static, so each App instance starts with both empty.
            downloadItem = new List<string>();
            inCompDownloadItem = new List<string>();
            // Cached user fields are blanked on every start and are filled again when UserCache is
            // assigned.
            var firstName = Database.Table<Setting>().FirstOrDefault(s => s.Key == "first_name");
            if (firstName != null)
            {
                firstName.Value = "";
                Database.Update(firstName);
            }
            var email = Database.Table<Setting>().FirstOrDefault(s => s.Key == "email");
            if (email != null)
            {
                email.Value = "";
                Database.Update(email);
            }
            var profilePic = Database.Table<Setting>().FirstOrDefault(s => s.Key == "profile_pic");
            if (profilePic != null && profilePic.Value != "")
            {
                profilePic.Value = "";
                Database.Update(profilePic);
                CheckUserProfilePic();
            }
            var systemLang = Database.Table<Setting>().FirstOrDefault(s => s.Key == "system_lang");
            if (systemLang != null)
            {
                systemLang.Value = "";
                Database.Update(systemLang);
            }
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }
        protected override void OnSleep()
        {

            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }

        /// <summary>
        /// The connection is assigned before the cached values are replayed. The setters read
        /// Database again and find it open, so they do not recurse.
        /// </summary>
        public static SQLiteConnection Database
        {
            get
            {
                if (database == null)
                {
                    database = DependencyService.Get<ISQLite>().GetConnection();
                    if (_bar_background != null)
                        App.BarBackgroundColor = _bar_background;
                    if(_userAccessToken!=null)
                        App.UserAccessToken = _userAccessToken;
                    if (_curLangCode != null)
                        App.CurLangCode = _curLangCode;

                }
                return database;
            }

        }

        /// <summary>
        /// Makes sure a ResourceFile row exists for the profile picture before starting its
        /// download. An empty or missing value does nothing.
        /// </summary>
        private static void CheckUserProfilePic()
        {
            var profilePicSetting = App.Database.Table<Setting>().Where(s => s.Key == "profile_pic").FirstOrDefault();
            if (profilePicSetting == null || profilePicSetting.Value == "")
                return;
            // The stored value may be a full URL or a bare id. Removing the prefix and adding it
            // back gives one form, e.g. Resourceurl+"42" gives fileId "42".
            var fileId = profilePicSetting.Value.Replace(GlobalConstants.Resourceurl, "");
            var resourceUrl = GlobalConstants.Resourceurl + fileId;
            var resource = App.Database.Table<ResourceFile>().Where(r => r.FileId == fileId
            && r.ResourceUrl == resourceUrl).FirstOrDefault();
            if (resource == null)
            {
                resource = new ResourceFile()
                {
                    FilePath = string.Empty,
                    FileId = fileId,
                    ResourceUrl = resourceUrl,
                    IsDownloaded=false
                };
                App.Database.Insert(resource);
            }
            // The result passed out of DownloadFile is discarded.
            GlobalConstants.DownloadFile(resource, out _);
        }
        public static void SetUserCulture(string code)
        {
            // Any code other than "en-TE" selects the Ar culture.
            var culture = code == "en-TE" ? GlobalConstants.En :  GlobalConstants.Ar ;
            DependencyService.Get<ILocationService>().SetLanguage(culture);
            GlobalConstants.SetCulture(code);
            Xamarin.Forms.DependencyService.Get<ILocalize>().SetLocale(new(code));
        }

        public static void showToast(string message)
        {
            DependencyService.Get<IHud>().ShowToast(message);
        }

        /// <summary>
        /// Returns true on first run or when the assembly version differs from the stored one, then
        /// records the current version.
        /// </summary>
        private bool SetVersionControl()
        {
            var version = Database.Table<Setting>().FirstOrDefault(s => s.Key == "app_version");
            if (version != null && version.Value == _version)
                return false;
            Database.InsertOrReplace(new Setting { Key = "app_version", Value = _version });
            return true;
        }

        private void SendCancelMessage(CancelledMessage message)
        {

            // Returns silently when offline or when the server is unreachable; nothing is queued
            // for later.
            if (!NetworkManager.Instance.IsNetworkConnected())
                return;
            if (WebService.Instance.IsReachable)
                Task.Run(() =>
                {
                    // Blocking on Result ties up a thread-pool worker, not the UI thread.
                    var status = NetworkManager.Instance.GetCancelStatus(message.assessment_id).Result;
                    // Only a successful status is handed to SyncQueue.
                    if (status.IsSuccessful)
                        SyncQueue.SendBackup(status);
                });

        }
    }
}
