/*
 * Tracks a contact id, a status and a retry count alongside an access token.
 */
namespace Models
{
    public class CommunicationStatus
    {
        public string access_token { get; set; }

        public int contact_id { get; set; }

        public int status { get; set; }

        public int retry_count { get; set; }
    }
}
