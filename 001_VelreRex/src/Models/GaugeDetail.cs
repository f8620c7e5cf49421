/*
 * Keeps gauge settings in static properties: four colours parsed from hex strings, a percentage
 * text that starts empty, and one integer per milestone. Because the class is static, every reader
 * and writer shares the same values for the life of the process.
 */
using Xamarin.Forms;

namespace Models
{
    public static class GaugeDetail
    {
        #region colors
        public static Color GaugeLightColor { set; get; } = Color.FromHex("#FCE5A1");
        public static Color GaugeDarkColor { set; get; } =  Color.FromHex("#C0BCBC");
        public static Color GaugeNoColor { set; get; } =  Color.FromHex("#D9D9D9");
        public static Color GaugeTextColor { set; get; } =  Color.FromHex("#929292");
        public static string GaugePercentage { set; get; } = string.Empty;
        
        #endregion
        #region milestone properties
        /// <summary>
        /// Each milestone value starts at 0 until set, and nothing here ties these values to each
        /// other or to GaugePercentage.
        /// </summary>
        public static int PercentageGetLeo { set; get; }
        public static int PercentageVerifyEmail { set; get; }
        public static int PercentageLeoMember { set; get; }
        public static int PercentageInvite { set; get; }
        public static int PercentageMyTeam { set; get; }
        public static int PercentageInvite10 { set; get; }
        public static int PercentageFollowUp { set; get; }
        public static int PercentageInvite100 { set; get; }
        public static int PercentageBronze { set; get; }
        public static int PercentageSilver { set; get; }
        public static int PercentageGold { set; get; }
        public static int PercentagePlatinum { set; get; }
        #endregion
    }
}
