/*
 * Pairs a message with a success flag.
 */
namespace Models
{
    public class ContactResult
    {
        public string Message { get; set; }

        public bool IsSuccessful { get; set; }
    }
}
