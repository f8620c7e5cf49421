/*
 * Team journey and LEO side lookups through ServerRequest.Get; the side lookup joins id and level
 * into the id part, so id 4 and level 2 end the URL with "/4/2".
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Models;
using VelreRex.API;

namespace VelreRex
{
    public static class RestService
    {
        public static Task<MyTeamJourney> getMyTeamJourney()
        {
            return ServerRequest.Get<MyTeamJourney>("ai_get_my_team_journey");
        }

        public static Task<List<LEOSide>> GetLEOSide(string leoSideId, string level)
        {
            return ServerRequest.Get<List<LEOSide>>("ai_get_leo_side", leoSideId + "/" + level);
        }
    }
}
