/*
 * Pairs a LEOSideId string with one LEOUser in Users.
 */
namespace Models
{
    public class MyLEOSide
    {
        public string LEOSideId { set; get; }

        public LEOUser Users { set; get; }
    }
}
