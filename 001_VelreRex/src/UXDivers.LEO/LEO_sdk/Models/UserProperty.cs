/*
 * Holds one string property named MOVED_TO.
 */
namespace Models
{
	public class UserProperty
	{
		public string MOVED_TO { get; set; }
	}
}
