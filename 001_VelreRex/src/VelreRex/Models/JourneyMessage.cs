/*
 * Stored journey message keyed by ID; LeoDB deletes each as it reads it.
 */
using SQLite;

namespace Models
{
    public class JourneyMessage
    {
        [PrimaryKey]
        public int ID { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }
    }
}
