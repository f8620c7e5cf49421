/*
 * Stored plan row with an id, a name and a price kept as text.
 */
namespace Models
{
    public class AvailablePlan
    {
        public int id { set; get; }
        public string name { set; get; }
        public string price { set; get; }
    }
}
