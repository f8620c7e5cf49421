/*
 * Runs a raw SQL statement on App.Database and returns nothing.
 */
namespace Models
{
	public static class UserDatabase
	{
		public static void UpdateField(string query)
		{
			VelreRex.App.Database.Execute(query);
		}
	}
}
