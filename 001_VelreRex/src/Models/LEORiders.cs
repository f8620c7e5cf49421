/*
 * Reply of ai_get_riders, read by webServices.getRidersList: one message.
 */
namespace Models
{
    public class LEORiders
    {
        public string message { set; get; }
    }
}
