/*
 * Groups four account balances into one object, each stored as a string rather than a number, and
 * set through properties that have only setters.
 */
namespace Models
{
	public class AccountSummary
	{
		private string onlineAccountBalance;

		private string earningAccountBalance;

		private string ownershipAccountBalance;

		private string bonousAccountBalance;

		public string OnlineAccountBalance
		{
			set
			{
			}
		}

		public string EarningAccountBalance
		{
			set
			{
			}
		}

		public string OwnershipAccountBalance
		{
			set
			{
			}
		}

		public string BonousAccountBalance
		{
			set
			{
			}
		}
	}
}
