/*
 * Carries three integer fields: pgid, my_team_pgid and journey.
 */
namespace Models
{
    public class Data49
    {
        public int pgid { set; get; }
        public int my_team_pgid { set; get; }
        public int journey { set; get; }
    }
}
