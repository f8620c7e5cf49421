/*
 * Pairs a ResponseStatus with a LEOParent and adds an email-verification flag and a message
 * string.
 */
namespace Models
{
	public class LEOJourney
	{
		private ResponseStatus response;

		private LEOParent parent;

		public ResponseStatus Response
		{
			set
			{
			}
		}

		public LEOParent Parent
		{
			set
			{
			}
		}

		public bool isEmailVarified { get; set; }

		public string message { get; set; }
	}
}
