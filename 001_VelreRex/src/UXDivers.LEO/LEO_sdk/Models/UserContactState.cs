/*
 * Stores a status string and a count in private fields through setters only; nothing here reads
 * them.
 */
namespace Models
{
	public class UserContactState
	{
		string mStatus;
		public string Status
		{
			set
			{
				mStatus = value;
			}
		}

		int mcount;
		public int Count
		{
			set
			{
				mcount = value;
			}
		}
	}
}
