/*
 * SQLite row for contact sync and load times plus a write-only FirstSync value; Truncate deletes
 * every row.
 */
using System;
using SQLite;


namespace Models
{
	public class UserSchedules
	{
		[PrimaryKey, AutoIncrement]
		public int ID { get; set; }
		public DateTime ContactSyncDtTime { get; set; }
		public DateTime ContactLoadDtTime { get; set; }

		int mFirstsync;
		public int FirstSync
		{
			set
			{
				mFirstsync = value;
			}
		}

		public UserSchedules() { }
		public static void Truncate()
		{
			UserDatabase.UpdateField("DELETE FROM UserSchedules");
		}
	}
}
