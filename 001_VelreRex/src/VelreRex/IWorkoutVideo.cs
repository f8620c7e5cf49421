/*
 * Contract that plays a video given its URL string.
 */
namespace VelreRex
{
    public interface IWorkoutVideo
    {
        void Play(string url);
    }
}
