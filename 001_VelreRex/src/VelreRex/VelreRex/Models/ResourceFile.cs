/*
 * Resource row keyed by ResourceUrl; DownloadFile fetches it by FileId, then fills FilePath and
 * IsDownloaded.
 */
using SQLite;

namespace Models
{
    public class ResourceFile
    {
        public string FileId { get; set; }

        [PrimaryKey]
        public string ResourceUrl { get; set; }

        public string FilePath { get; set; }

        public bool IsDownloaded { get; set; }
    }
}
