/*
 * Shared message names, language codes and server addresses, plus culture switching and a blocking
 * resource download. Every address derives from ServerUrl, which reads VELREREX_SERVER on each
 * access, falls back to a local port and is normalised to one trailing slash.
 */
using System;
using System.Globalization;
using System.IO;
using Models;
using VelreRex.Messages;
using Xamarin.Forms;

namespace VelreRex
{
    public static class GlobalConstants
    {
        public const string DownloadFinished = "DownloadFinished";
        public const string JoinedRedirection = "JoinedRedirection";
        public const string AssessmentCancel = "AssessmentCancel";
        public const string En = "en";
        public const string Ar = "ar";
        public const string SMSSENTMESG = "All your invitations have been sent.";

        public static string ServerUrl
        {
            get { return (Environment.GetEnvironmentVariable("VELREREX_SERVER") ?? "http://127.0.0.1:5080/").TrimEnd('/') + "/"; }
        }
        public static string Resourceurl
        {
            get { return ServerUrl + "resources/"; }
        }
        public static string SMSLink
        {
            get { return ServerUrl + "availability/"; }
        }

        public static void SetCulture(string code)
        {
            Resx.AppResources.Culture = new CultureInfo(code);
        }

        /// <summary>
        /// On a failed status processed is false and nothing changes; on success the bytes land
        /// beside the database file, the row is updated by its ResourceUrl key, and
        /// DownloadFinished announces the id and path.
        /// </summary>
        public static void DownloadFile(ResourceFile file, out bool processed)
        {
            var response = API.ServerRequest.client.GetAsync(Resourceurl + file.FileId).Result;
            processed = response.IsSuccessStatusCode;
            if (!processed)
                return;
            App.downloadItem.Add(file.FileId);
            file.FilePath = Path.Combine(Path.GetDirectoryName(DependencyService.Get<ISQLite>().GetZipDBPath()), file.FileId);
            File.WriteAllBytes(file.FilePath, response.Content.ReadAsByteArrayAsync().Result);
            file.IsDownloaded = true;
            App.Database.Update(file);
            MessagingCenter.Send(new DownloadFinishedMessage { item_id = file.FileId, FilePath = file.FilePath }, DownloadFinished);
        }
    }
}
