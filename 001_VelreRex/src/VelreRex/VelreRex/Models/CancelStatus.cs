/*
 * Outcome of cancelling an assessment; SyncQueue stores these rows locally.
 */
namespace Models
{
    public class CancelStatus
    {
        public string assessment_id { get; set; }

        public string Message { get; set; }

        public bool IsSuccessful { get; set; }
    }
}
