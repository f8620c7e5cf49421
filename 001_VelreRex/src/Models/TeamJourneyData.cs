/*
 * Holds InvitesMade as text, not as a number.
 */
namespace Models
{
    public class TeamJourneyData
    {
        public string InvitesMade { set; get; }
    }
}
