using System;
using System.Globalization;
using Models;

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

        public static void DownloadFile(ResourceFile file, out bool processed)
        {
            processed = false;
        }
    }
}
