/*
 * Groups a response status with lists of business and account summaries, and defines
 * BusinessSummary, whose rank and team figures are all strings. Assigning a list stores a
 * reference to the caller's instance, so later changes to that list are seen through this object.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Models
{
    public class LEOSummary
    {
        #region Public Properties

        private ResponseStatus response;
        private List<BusinessSummary> leoBusiness;
        private List<AccountSummary> leoAccount;

        public ResponseStatus Response
        {
            set { response = value; }
        }
        public List<BusinessSummary> LEOBusiness
        {
            set { leoBusiness = value; }
        }
        public List<AccountSummary> LEOAccount
        {
            set { leoAccount = value; }
        }
        #endregion
    }

    public class BusinessSummary
    {
        #region Private Fields

        /// <summary>
        /// Left and right values are kept as separate string pairs, and nothing here combines or
        /// compares them.
        /// </summary>
        private string leftTeamSize;
        private string rightTeamSize;
        private string leftRankPoints;
        private string rightRankPoints;
        /// <summary>
        /// Stored as text, so any rank value is kept as given without parsing.
        /// </summary>
        private string currentRank;

        #endregion

        #region Public Properties

        public string LeftTeamSize
        {
            set { leftTeamSize = value; }
        }
        public string RightTeamSize
        {
            set { rightTeamSize = value; }
        }
        public string LeftRankPoints
        {
            set { leftRankPoints = value; }
        }
        public string RightRankPoints
        {
            set { rightRankPoints = value; }
        }
        public string CurrentRank
        {
            set { currentRank = value; }
        }
        #endregion
    }
}
