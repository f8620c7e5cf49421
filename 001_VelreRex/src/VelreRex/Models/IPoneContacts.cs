/*
 * Contract that returns the contact list asynchronously as UserContacts items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Models
{
	public interface IPoneContacts
	{
		Task<List<UserContacts>> GetContacts();
	}
}
