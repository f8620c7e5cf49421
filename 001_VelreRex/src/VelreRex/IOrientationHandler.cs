/*
 * Contract that forces the screen orientation to landscape or to portrait.
 */
namespace VelreRex
{
	public interface IOrientationHandler
	{
		void ForceLandscape();
		void ForcePortrait();
	}
}
