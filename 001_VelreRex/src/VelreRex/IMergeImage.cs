/*
 * Contract that sets an image name and derives a new image path from a file path.
 */
namespace VelreRex
{
    public interface IMergeImage
    {
        string NewImagePath(string FilePath);
		void SetImageName(string ImageName);
    }
}
