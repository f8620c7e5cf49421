/*
 * Holds one phone number as plain, unparsed text.
 */
namespace Models
{
	public class PhoneNumber
	{
		public string Number { get; set; }
	}
}
