using System;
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

		public UserContacts(){ }
        
		public static void UpdateUserContactStatus(string number, string status)
		{
			UserDatabase.UpdateField("update UserContacts Set Status='" + SqlEscape(status) + "' where MobileNumber='" + SqlEscape(number) + "'");
		}

		public static void UpdateContactTokenStatus(int tokenStatus)
		{
			UserDatabase.UpdateField("update usercontacts set tokenrecived='" + tokenStatus + "'");
		}

		public static void Truncate()
		{
			UserDatabase.UpdateField("DELETE FROM UserContacts");
		}

		static string SqlEscape(string value)
		{
			return value == null ? string.Empty : value.Replace("'", "''");
		}
	}    
}
