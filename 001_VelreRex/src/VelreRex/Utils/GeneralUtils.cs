/*
 * Static helpers shared across the app's pages. They handle sign-out, loading gift-code countries
 * from the local SQLite database into ChildrenCountries and GiftCodeCountries, HTTP calls that
 * return UserInfo, and download or share requests posted through MessagingCenter. They also cover
 * locale switching and alerts that differ by platform. Every locale change ends in SetLocale,
 * which applies the culture locally, persists it and then notifies the server. Several methods are
 * async void, so callers cannot await them, and their work continues after they return.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using VelreRex.Messages;
using VelreRex.Cells;
using Acr.UserDialogs;
using System.Linq;
using System.Globalization;
using VelreRex.Helpers;
using Newtonsoft.Json;
using Models;
using Plugin.Media.Abstractions;
using Plugin.Messaging;
using SQLite;
using Plugin.Settings;


namespace Utils
{
    public static partial class GeneralUtils
    {
        /// <summary>
        /// Only resets the stored login flag and full name and sets the Mixpanel people property
        /// isLogin to false; no navigation happens here.
        /// </summary>
        public static void Logout()
        {

            ConfigUtils.Configure("isLogin", false);
            AppParameters._mixpanel.PeopleSet("isLogin", false.ToString());
            ConfigUtils.Configure("FullName", null);

        }
        /// <summary>
        /// Rebuilds ChildrenCountries from the database. Each parent name becomes a key, and each
        /// child whose parent carries this install's key is listed under that parent's name, once
        /// per Code.
        /// </summary>
        public static void LoadCountries()
        {
            ChildrenCountries.Clear();
            // The key scopes which country rows are read. On first run a new GUID is stored, and
            // after that only rows whose UseKey equals it match either query.
            string strCountryKey = CrossSettings.Current.GetValueOrDefault("CountiresKey", "");
            if (string.IsNullOrEmpty(strCountryKey))
            {
                strCountryKey = Guid.NewGuid().ToString();
                CrossSettings.Current.AddOrUpdateValue<string>("CountiresKey", strCountryKey);
            }
            
            using (var conn = new SQLiteConnection(AppParameters.DatabasePath))
            {
               
                var countries = conn.Table<GiftCodeCountryParent>().Where(x => x.UseKey == strCountryKey).OrderBy(x=>x.Name).ToList();

                foreach (GiftCodeCountryParent country in countries)
                {
                    if (!ChildrenCountries.ContainsKey(country.Name))
                        ChildrenCountries.Add(country.Name, new List<GiftCodeCountry>());

                
                }
               

                // Raw SQL join that selects children flagged childof = 1 whose parent has the same
                // UseKey, ordered by child name; the ? placeholder is bound to strCountryKey.
                var childCcountries = conn.Query<GiftCodeCountry>(
              @"select * FROM 
                giftcode_country Giftcode, giftcode_country_parent parent where
                Giftcode.childof =1  and Giftcode.ParentId = parent.ID and parent.UseKey =? ORDER BY Giftcode.Name", strCountryKey).ToList();

                foreach (GiftCodeCountry child in childCcountries)
                {
                    // One extra query per child to fetch its parent row. The join above already
                    // required a parent with this ID, so PC is expected to exist.
                    GiftCodeCountryParent PC = conn.Table<GiftCodeCountryParent>().Where(x => x.ID == child.ParentId).FirstOrDefault();
                    // Every child also goes into the flat GiftCodeCountries collection, whether or
                    // not it lands under a parent key below.
                    AddCountryIfNotExist(child);
                    // Scans the keys for the parent's name, adds the child only if no entry with
                    // the same Code is already listed, and stops at the first matching key.
                    foreach (string sKey in ChildrenCountries.Keys)
                    {
                        if (sKey == PC.Name)
                        {
                            if (ChildrenCountries[sKey].FirstOrDefault(country => country.Code == child.Code) == null)
                                ChildrenCountries[sKey].Add(child);
                            break;
                        }
                    }
                }

        }
        }

        /// <summary>
        /// Asks Authentication to classify the status. SESSION_EXPIRED leads to Logout; any other
        /// result only hides the loading indicator a caller showed.
        /// </summary>
        public static async void ValidateSessionExpiry(string status)
        {
            int authError = await Authentication.ValidateSessionExpiry(status);

            if (authError == Authentication.SESSION_EXPIRED)
            {
                Logout();
            }
            else
            {
                UserDialogs.Instance.HideLoading();
            }
        }
        /// <summary>
        /// Sends a GET to the user-info URL with the shared HttpClient and deserializes the body
        /// whatever the status code. string.Concat with a single argument simply returns the URL.
        /// </summary>
        public static async Task<UserInfo> GetUserInfoAsync()
        {
            var response = await AppParameters.HttpClient.GetAsync(string.Concat(AppParameters.URLUserInfo));
            var jsonString = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<UserInfo>(jsonString);
        }
        /// <summary>
        /// Posts the picture stream and uid as multipart form fields to the UpdateProfile endpoint
        /// and parses the reply as UserInfo. The using declaration disposes the multipart content,
        /// including the stream content, when the method ends.
        /// </summary>
        public static async Task<UserInfo> UploadPicturesAsync(MediaFile imgFile, string uid)
        {
            using var content = new MultipartFormDataContent();

            content.Add(new StreamContent(imgFile.GetStream()), "picture");

            content.Add(new StringContent(uid), "uid");


            var uploadURL = string.Concat(AppParameters.SecureHost, "api/UpdateProfile/");

            var response = await AppParameters.HttpClient.PostAsync(uploadURL, content);
            var jsonString = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<UserInfo>(jsonString);
        }
        /// <summary>
        /// On iOS a Download message goes out at once. When Nv is true, the user is then asked
        /// about a reminder: Remind sends a second Download message without share text, and Forget
        /// sends a Share message with a fixed promotional text followed by the url. Other platforms
        /// send a single Download message without share text.
        /// </summary>
        public static async void DownloadFile(string url, string username, string type, string extension, string brand, string textToShare,bool Nv = true)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                var downloadMessage = new DownloadMessage();
                downloadMessage.Url = url;
                downloadMessage.TextToShare = textToShare;
                // The message's Nv is false whatever the parameter says; the parameter only
                // decides whether the reminder prompt below appears.
                downloadMessage.Nv = false;
                // Only username, language and "QR" are lower-cased, and the extension is appended
                // afterwards. For example, "Ana", a language that prints as "EN" and ".PNG" give
                // "ana_en_qr.PNG".
                downloadMessage.JPEGFilename = (username + "_" + AppParameters.CurrentLanguage.ToString() + "_" + "QR").ToLower() + extension;
                downloadMessage.Brand = brand;

                MessagingCenter.Send(downloadMessage, "Download");
                Action Remember, forgot;


                 if (Nv)
                {
                    Remember= () =>
                    {
                        var message = new DownloadMessage();
                        message.Url = url;
                        message.Nv = false;
                        message.JPEGFilename = (username + "_" + AppParameters.CurrentLanguage.ToString() + "_" + "QR").ToLower() + extension;
                        message.Brand = brand;
                        MessagingCenter.Send(message, "Download");
                    };

                   
                    forgot = () =>
                    {
                        var message = new DownloadMessage();
                        message.Url = url;
                        message.TextToShare = "Wohoo🎉🎉🎊 I got my FREE Title passport code! Don't be jealous but feel free to CLICK👉🏽 --> " + url;

                        message.JPEGFilename = (username + "_" + AppParameters.CurrentLanguage.ToString() + "_" + "QR").ToLower() + extension;
                        message.Brand = brand;
                        MessagingCenter.Send(message, "Share");
                    };
                    // Confirm's callback gets true for the OK (Remind) button and false for the
                    // Cancel (Forget) button.
                    UserDialogs.Instance.Confirm(new ConfirmConfig() { Message = AppResources.Remandlogin, OkText = AppResources.Remind, CancelText = AppResources.Forget, OnAction = remind => { if (remind) Remember(); else forgot(); } });

                }



            }
            else
            {

                var message = new DownloadMessage();
                message.Url = url;

                message.JPEGFilename = (username + "_" +  AppParameters.CurrentLanguage.ToString() + "_" + "QR").ToLower() + extension;
                message.Brand = brand;
                MessagingCenter.Send(message, "Download");
            }
        }

        public static void DownloadFile(DownloadMessage message)
        {
            MessagingCenter.Send<DownloadMessage>(message, "Download");
        }

        /// <summary>
        /// Both platform branches send the same message. IsUserPic "1" gives username +
        /// "_profile.jpg"; any other value gives username + "QR.jpg" with no underscore, so "ana"
        /// becomes "anaQR.jpg".
        /// </summary>
        public static void DownloadProfileImage(string username, string url, string IsUserPic = "1")
        {
            if (Device.RuntimePlatform == Device.iOS)
            {

                var message = new DownloadMessage();
                message.Url = url;

                message.JPEGFilename = username + (IsUserPic.Equals("1") ? "_profile" : "QR") + ".jpg";
                message.Brand = "JALRERO";
                MessagingCenter.Send(message, "Download");
            }
            else
            {

                var message = new DownloadMessage();
                message.Url = url;

                message.JPEGFilename = username + (IsUserPic.Equals("1") ? "_profile" : "QR") + ".jpg";
                message.Brand = "JALRERO";
                MessagingCenter.Send(message, "Download");

            }
        }
        /// <summary>
        /// Builds a CultureInfo from the code, which throws CultureNotFoundException for a code
        /// .NET does not recognise, and hands it to SetLocale; SetUserLanguage below does the same.
        /// </summary>
        public static void SetLocaleByCode(string code)
        {
            AppParameters.latestLocale = new CultureInfo(code);
            SetLocale(AppParameters.latestLocale);
        }
        /// <summary>
        /// Sets the default culture for threads, the resource lookup culture and the dialog
        /// library's culture. It then stores the culture name through both ConfigUtils and AppUtils
        /// before posting an UPDATE_USER_LANGUAGE request.
        /// </summary>
        public static void SetLocale(CultureInfo ci)
        {
            // latestLocale is replaced with a fresh CultureInfo built from the name, so it is a
            // separate object from ci even when ci came from latestLocale.
            AppParameters.latestLocale = new CultureInfo(ci.ToString());
            CultureInfo.DefaultThreadCurrentCulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;
            AppResources.Culture = ci;

            Acr.UserDialogs.UserDialogs.Instance.SetCulture(ci);

            ConfigUtils.Configure("ChosenLanguage", ci.ToString());
            AppUtils.SaveCurrentLanguage(ci.ToString());

            // The empty catch discards any exception thrown by the request call, so a failed
            // server update leaves the local language change in place.
            try
            {
                var langUser = new Request()
                {
                    RequestType = (int)RequestType.UPDATE_USER_LANGUAGE
                };

                Authentication.POSTRequest(langUser);


            }
            catch
            {

            }
        }
        public static void SetUserLanguage(string code)
        {
            AppParameters.latestLocale = new CultureInfo(code);
            SetLocale(AppParameters.latestLocale);
        }

        public static void ConfigureLanguage(Action after = null)
        {
        }
        /// <summary>
        /// Builds an action sheet with one entry per language; each entry's text is the language
        /// name, a space and a suffix. The chosen entry is mapped to a locale code and passed to
        /// SetLocale.
        /// </summary>
        public static void SelectLanguage(Action<string> onSelect)
        {
            var config = new ActionSheetConfig();
            config.SetTitle(AppResources.MenuSelectLanguage);
            var list = new List<string>() {
                    string.Concat("Español", " ðŸ‡ªðŸ‡¦"),

                    string.Concat("English", " ðŸ‡¬ðŸ‡§"),
                    string.Concat("Français", " ðŸ‡«ðŸ‡·"),
                    string.Concat("Deutsch", " ðŸ‡©ðŸ‡ª"),
                        string.Concat("Italiano", " ðŸ‡®ðŸ‡¹"),
                string.Concat("Svenska", " ðŸ‡¸ðŸ‡ª"),
                string.Concat("Русский", " ðŸ‡·ðŸ‡º"),
            string.Concat("Nederlands", " ðŸ‡³ðŸ‡±"),
            };
            foreach (var option in list)
            {

                // foreach gives each iteration its own option variable, so each handler closes
                // over its own entry text.
                config = config.Add(option, () =>
                {
                    var localeStr = "";
                    // Only the text before the first space is matched: "Français …" gives "fr",
                    // while names without a case, such as "English", fall to the default "en".
                    switch (option.Split(' ')[0])
                    {
                        case "Español":
                            localeStr = "es-ES";
                            break;
                        case "Français":
                            localeStr = "fr";
                            break;
                        case "Deutsch":
                            localeStr = "de";
                            break;
                        case "Svenska":
                            localeStr = "sv";
                            break;
                        case "Dansk":
                            localeStr = "da-DK";
                            break;
                        case "Русский":
                            localeStr = "ru-RU";
                            break;
                        case "Polski":
                            localeStr = "pl";
                            break;
                        case "Português":
                            localeStr = "pt-PT";
                            break;
                        case "Íslenska":
                            localeStr = "is-IS";
                            break;
                        case "Italiano":
                            localeStr = "it";
                            break;
                        case "Nederlands":
                            localeStr = "nl";
                            break;
                        default:
                            localeStr = "en";
                            break;
                    }
                    AppParameters.latestLocale = new CultureInfo(localeStr);
                    SetLocale(AppParameters.latestLocale);
                });

            }
            config.SetCancel(); // will add the Cancel button, localized ;-)
            UserDialogs.Instance.ActionSheet(config);
        }

        /// <summary>
        /// Duplicates are judged by the collection's Contains, which compares entries with
        /// GiftCodeCountry's Equals.
        /// </summary>
        public static void AddCountryIfNotExist(GiftCodeCountry c)
        {

            if (!GiftCodeCountries.Contains(c))
                GiftCodeCountries.Add(c);

        }
        /// <summary>
        /// Posts a SHOW_HIDE_WITH request and copies the reply's "result" value into
        /// GlobalVariables.ENABLE_WITHDRAW. The global changes only when the HTTP status is a
        /// success, and a reply without a "result" key throws inside the try.
        /// </summary>
        public static async void LoadEnableWithdrawal()
        {
            var errors = new Dictionary<string, string>();

            try
            {                
                var url = AppParameters.SecureHost + "api/DreamOMeter";
                var req = new Request() { RequestType = (int)RequestType.SHOW_HIDE_WITH };
                var response = await AppParameters.HttpClient.PostAsync(url, AppUtils.SetFormData(req));
                var jsonString = await response.Content.ReadAsStringAsync();


                // A body containing '<' is treated as markup, such as an HTML error page, rather
                // than JSON, and the result is then taken as "-1".
                if (!jsonString.Contains("<"))
                {
                    errors = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonString);
                }
                else
                {
                    errors["result"] = "-1";
                }

                if (response != null && response.IsSuccessStatusCode && errors != null)
                {
                   GlobalVariables.ENABLE_WITHDRAW = errors["result"];
                }

            }
            catch (Exception e)
            {
                // Any exception ends here with no other effect, so ENABLE_WITHDRAW keeps its
                // earlier value.
                e.ToString();
            }
        }
        /// <summary>
        /// Shows a two-button alert in which the Contact Us button runs succ and the FAQ button
        /// runs canc. Android builds a native AlertDialog on the current activity; other platforms
        /// use pg.DisplayAlert, whose accept button is FAQ, so true runs canc and false runs succ.
        /// </summary>
        public static async void DisplayAlert(Page pg, string title, string message, Action succ = null, Action canc = null)
        {

            if (Device.RuntimePlatform == Device.Android)
            {
                
                var context = Xamarin.Essentials.Platform.CurrentActivity;

                var builder = new Android.App.AlertDialog.Builder(context);
                builder.SetTitle(title);
                builder.SetMessage(message);
                builder.SetCancelable(false);  // prevent dismiss by tapping outside modal
                builder.SetNeutralButton(AppResources.ContactUsAppBarTitle, (object sender, Android.Content.DialogClickEventArgs e) =>
                {
                    // The as-cast simply skips hiding when the sender is not an AlertDialog; the
                    // callback runs either way.
                    var btn = sender as Android.App.AlertDialog;
                    if (btn != null) btn.Hide();
                    if (succ != null) succ();


                });
                builder.SetPositiveButton(AppResources.FAQ, (object sender, Android.Content.DialogClickEventArgs e) =>
                {
                    var btn = sender as Android.App.AlertDialog;
                    if (btn != null) btn.Hide();
                    if (canc != null) canc();


                });
                builder.Show();

            }
            else
            {
                var selection = await pg.DisplayAlert(title, message, AppResources.FAQ, AppResources.ContactUsAppBarTitle);
                if (selection) { if (canc != null) canc(); } else { if (succ != null) succ(); }

            }


        }

    }
}
