/*
 * Holds two string values, _journeyList and _check, with no logic.
 */
namespace Models
{
    public class LEOJourneyList
    {
        #region properties
        public string _journeyList { set; get; }
        public string _check { set; get; }
        #endregion
    }
}
