/*
 * Groups a response status with left and right lists of LEOSide entries, their counts as strings,
 * referral strings, a MyLEOSide object and TeamJourneyData.
 */
using System.Collections.Generic;
namespace Models
{
    public class MyTeamJourney
    {
        #region getter and setter
        public ResponseStatus Response { set; get; }

        public List<LEOSide> Left { set; get; }

        public List<LEOSide> Right { set; get; }

        public string LeftCount { set; get; }

        public string RightCount { set; get; }

        public List<string> referrals { set; get; }

        public MyLEOSide MyLEOSide { set; get; }

        public TeamJourneyData data { set; get; }
        #endregion
    }
}
