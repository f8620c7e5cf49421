/*
 * Text fields of the ai_get_marketing reply.
 */
namespace VelreRex.api
{
    public class Marketing
    {
        public string return_state { get; set; }

        public string return_text { get; set; }

        public string updated_text { get; set; }
    }
}
