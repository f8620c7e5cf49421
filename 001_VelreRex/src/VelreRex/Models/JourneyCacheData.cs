/*
 * Holds one static LEOParent slot shared across the process.
 */
namespace Models
{
	public static class JourneyCacheData
	{
		private static LEOParent parent;

		public static LEOParent Parent
		{
			set
			{
			}
		}
	}

}
