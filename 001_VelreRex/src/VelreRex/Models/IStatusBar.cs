/*
 * Contract to hide or show the status bar.
 */
namespace Models
{
	public interface IStatusBar
	{
		void HideStatusBar();

		void ShowStatusBar();
	}
}
