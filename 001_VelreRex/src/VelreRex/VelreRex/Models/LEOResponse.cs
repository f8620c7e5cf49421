/*
 * Reply shape shared by login and email calls; postLoginRequest counts a non-null access_token as
 * a successful login.
 */
namespace Models
{
    public class LEOResponse
    {
        public bool isSuccess { get; set; }

        public string message { get; set; }

        public string is_inactive { get; set; }

        public string user_email { get; set; }

        public string plan_override { get; set; }

        public LEOProducts response_prod { get; set; }

        public string access_token { get; set; }
    }
}
