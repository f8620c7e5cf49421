/*
 * Page that shows one team level's figures for the user. The constructor queues work on the main
 * thread. That work loads the user's team journey and the LEO side members for the given level,
 * sets the profile picture, and then derives string fields from the level and its members. The
 * work runs after the constructor returns, so those fields stay null until the async calls finish.
 * The public string properties have setters with empty bodies, so assigning them stores nothing.
 */
using Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace VelreRex
{
    public partial class TeamGamingLevel : ContentPage
    {
        public LEOSide _teamLevel { set { } }

        public string Get_VelreRex { set { } }
        public string Email_Verified { set { } }
        public string CustomerType { set { } }
        public string Invite { set { } }
        public string Level1 { set { } }
        public string Team { set { } }
        public string Invite10 { set { } }
        public string FollowUp { set { } }
        public string Invite100 { set { } }
        public string Level2 { set { } }
        public string Bronze { set { } }
        public string Silver { set { } }
        public string Gold { set { } }
        public string Platinum { set { } }
        public string PlatinumAward { set { } }
        public string WhatsNext { set { } }
        public string UserProfileFrame { set { } }
        public string UserProfilePic { set { } }
        public string isIOS { set { } }
    
        LEOSide currentLevel;
        string leoSideId;
        string sideCount;
        string businessModel;
        string levelNumber;
        string totalInvites;
        string averageValue;
        string teamRevenueValue;
        string teamMemberCount;
        string commissionRate;
        string invitesPerSide;
        string invitesProgress;
        string proMemberCount;
        string proCommissionRate;
        string proInvitesPerSide;
        string proInvitesProgress;
        string proTotalInvites;
        string businessTitle;
        string commission;
        string teamRevenueFormatted;
        
        UserInfo userInfo;
        List<LEOSide> myTeam;
        List<LEOSide> teamMember;
        MyTeamJourney MyLeoJourney;

        public TeamGamingLevel(LEOSide teamLevel,MyTeamJourney myTeamJ)
        {
            InitializeComponent();
            
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The journey is fetched again here, so the passed myTeamJ feeds only
                // invitesPerSide, while the pro fields use this fresh copy.
                MyLeoJourney = await RestService.getMyTeamJourney();
                var LEOSideInfo = await RestService.GetLEOSide(MyLeoJourney.MyLEOSide.LEOSideId, System.Convert.ToString(teamLevel.Level));
                teamMember = LEOSideInfo;

                // Caching is off and validity is one second, so the profile picture is downloaded
                // again instead of served from cache.
                var imgHandler = new UriImageSource
                {
                    CachingEnabled = false,
                    Uri = new Uri(MyLeoJourney.MyLEOSide.Users.MyLeoProfile),
                    CacheValidity = new TimeSpan(0, 0, 1)
                };


                profile_pic.Source = imgHandler;

                currentLevel = teamLevel;

                // Revenue is average value × sides × level; for example AGV 250, Side 3 and Level
                // 2 give 1500, which N0 shows as "1,500" under a culture with comma grouping.
                var teamRevenue = teamLevel.AGV * teamLevel.Side * teamLevel.Level;

                leoSideId = teamLevel.LEOSideId;
                sideCount = teamLevel.Side.ToString();
                businessModel = teamLevel.BusinessModel;
                levelNumber = teamLevel.Level.ToString();

                totalInvites = LEOSideInfo.Sum(x => x.INVITE).ToString();
                averageValue = teamLevel.AGV.ToString();
                teamRevenueValue = teamRevenue.ToString();
                teamMemberCount = LEOSideInfo.Count.ToString();
                commissionRate = (teamLevel.Commission / 100).ToString();
                // Invites made are split across sides; for example InvitesMade "9" and Side 3 give
                // "3".
                invitesPerSide = (Convert.ToInt32(myTeamJ.data.InvitesMade) / teamLevel.Side).ToString();
                // This takes the per-side figure as a percentage of the side count, parsed back
                // from the strings just built: 3 per side with 3 sides gives 100.
                invitesProgress = ((100 * Convert.ToDouble(invitesPerSide)) / Convert.ToDouble(sideCount)).ToString();
                // The pro fields repeat the figures above, but their invite counts come from the
                // journey loaded here.
                proMemberCount = LEOSideInfo.Count.ToString();
                proCommissionRate = (teamLevel.Commission / 100).ToString();
                proInvitesPerSide = (Convert.ToInt32(MyLeoJourney.data.InvitesMade) / teamLevel.Side).ToString();
                proInvitesProgress = ((100 * Convert.ToDouble(proInvitesPerSide)) / Convert.ToDouble(sideCount)).ToString();
                proTotalInvites = LEOSideInfo.Sum(x => x.INVITE).ToString();
                businessTitle = teamLevel.BusinessTitle;
                commission = teamLevel.Commission.ToString();
                teamRevenueFormatted = teamRevenue.ToString("N0");
            });
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
