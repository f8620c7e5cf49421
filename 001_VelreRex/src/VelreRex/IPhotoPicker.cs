/*
 * Contract for image operations that each return a byte array, two of them taking a path.
 */
namespace VelreRex
{
    public interface IPhotoPicker
    {
        byte[] GetImage();

        byte[] SaveImage(string Path);

		byte[] ImageSize(string Path);
    }
}
