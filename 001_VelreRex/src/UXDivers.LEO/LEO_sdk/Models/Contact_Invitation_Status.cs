/*
 * Invitation states of a contact; NotInvited is 0, the default value.
 */
namespace Models
{
	public enum Contact_Invitation_Status
	{
		NotInvited,
		Invited,
		Accepted
	}
}
