/*
 * Wraps one MyLeoProfile string; MyLEOSide holds one as Users.
 */
namespace Models
{
    public class LEOUser
    {
        public string MyLeoProfile { set; get; }
    }
}
