/*
 * SQLite row model for a device contact and its invitation state, with static helpers that send
 * raw SQL to UserDatabase.UpdateField for the UserContacts table. DecryptContactsData decrypts
 * selected text fields in place after loading. PhoneNumbersText holds comma-separated numbers that
 * PhoneNumbers expands on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Xamarin.Forms;

namespace Models
{
	public class UserContacts
	{

		[PrimaryKey, AutoIncrement]
		public int ID { get; set; }

		public string MobileNumber { get; set; }

		public string ContactName { get;  set; }

		public string Status { get; set; }

		public DateTime InviteDateTime { get; set; }

		public int Synced { get; set; }

		public int InvitationCount { get; set; }

		public int CanDelete { get; set; }

		public string image_path { get; set; }

		public int CanResend { get; set; }

		public string IngoreType { get; set; }

		public int TokenRecived { get; set; }

		public string NativeId { get; set; }

		public string OriginalNumber { get; set; }

		public int Contact_id { get; set; }

		public string Given_name { get; set; }

		public string TotalName { get; set; }

		public string FirstPhoneNumber { get; set; }

		public string PhoneNumbersText { get; set; }

		public List<PhoneNumber> PhoneNumbers
		{
			// Builds a new list on every access, e.g. "111,222" gives two PhoneNumber items; null
			// text gives null, and an empty string gives one item with an empty number.
			get { return PhoneNumbersText?.Split(',').Select(n => new PhoneNumber { Number = n }).ToList(); }
		}

		public bool IsSkipped { get; set; }

		public bool IsInvited { get; set; }

		public Contact_Invitation_Status ContactInvitationStatus { get; set; }

		public int InviteRetryCount { get; set; }

		/// <summary>
		/// Excluded from the table by the Ignore attribute, so it is not stored or filled when rows
		/// are loaded.
		/// </summary>
		[Ignore]
		public UserProperty properties { get; set; }

		public UserContacts(){ }

		/// <summary>
		/// Overwrites these four fields with their decrypted values; the other fields keep what was
		/// stored.
		/// </summary>
		public void DecryptContactsData(VelreRex.EncryptDecryptService service)
		{
			Given_name = service.Decrypt(Given_name);
			ContactName = service.Decrypt(ContactName);
			MobileNumber = service.Decrypt(MobileNumber);
			PhoneNumbersText = service.Decrypt(PhoneNumbersText);
		}

		public override string ToString()
		{
			return ContactName;
		}
        
		public static void UpdateUserContactStatus(string number, string status)
		{
			// SqlEscape doubles quotes in both values before they go into the string literals;
			// every row with that mobile number receives the new status.
			UserDatabase.UpdateField("update UserContacts Set Status='" + SqlEscape(status) + "' where MobileNumber='" + SqlEscape(number) + "'");
		}

		public static void UpdateContactTokenStatus(int tokenStatus)
		{
			// Has no WHERE clause, so every contact row receives the same TokenRecived value.
			UserDatabase.UpdateField("update usercontacts set tokenrecived='" + tokenStatus + "'");
		}

		public static void Truncate()
		{
			UserDatabase.UpdateField("DELETE FROM UserContacts");
		}

		static string SqlEscape(string value)
		{
			// Null becomes an empty string, so a null status is written as ''.
			return value == null ? string.Empty : value.Replace("'", "''");
		}
	}    
}
