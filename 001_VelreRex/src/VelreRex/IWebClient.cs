/*
 * Contract that downloads a URL into a named file and shares a file by name.
 */
namespace VelreRex.Interfaces
{
    public interface IWebClient
    {
        void DownloadUrl(string urlToDownload, string fileName);

        void MyShare(string fileName);
    }
}
