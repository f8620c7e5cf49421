/*
 * Plain message payload classes with no behavior, covering cancellation, completion, download
 * request and finish, moves and tab redirection. Most values go through set-only properties backed
 * by private fields, so senders can fill them in but these classes give no way to read them back.
 * The readable members are FilePath on DownloadFinishedMessage and the auto-properties
 * assessment_id, ShowReconnectMessage, item_id and tabName.
 */
namespace VelreRex.Messages
{
    public class CancelledMessage
    {
        private string _message;
        /// <summary>
        /// Set-only, so a receiver cannot read the assigned text through this class.
        /// </summary>
        public string Message
        {
            set { _message = value; }
        }
        public string assessment_id { get; set; }
        public bool ShowReconnectMessage { get; set; }
        public CancelledMessage()
        {

        }

    }

    /// <summary>
    /// Carries no data; its type alone is what a receiver distinguishes.
    /// </summary>
    public class CompleteLongRunningTaskMessage
    {

    }

    /// <summary>
    /// Also empty, so it is told apart from CompleteLongRunningTaskMessage only by its type.
    /// </summary>
    public class CompleteMessage
    {


    }
    public class DownloadMessage
    {
        private string _url;
        private string _imageName;
        private string _userName;
        private string _isUserPic;
        private bool _isCompleted;
        private string _filePath;
        private string _fileName;

        public string Url
        {
            set { _url = value; }
        }
        public string ImageName
        {
            set { _imageName = value; }
        }
        public string UserName
        {
            set { _userName = value; }
        }
        /// <summary>
        /// Holds a string rather than a bool despite its Is prefix.
        /// </summary>
        public string IsUserPic
        {
            set { _isUserPic = value; }
        }
        public bool IsCompleted
        {
            set { _isCompleted = value; }
        }
        public string FilePath
        {
            set { _filePath = value; }
        }
        public string FileName
        {
            set { _fileName = value; }
        }
        public DownloadMessage()
        {

        }
    }

    public class DownloadFinishedMessage
    {
        private string _url;

        public string Url
        {
            set { _url = value; }
        }

        private string _filePath;

        /// <summary>
        /// The one property here with both a getter and a setter, so a receiver can read the
        /// downloaded file's location.
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public string item_id { get; set; }

        private string _userName;

        public string UserName
        {
            set { _userName = value; }
        }

        private string _isUserPic;

        public string IsUserPic
        {
            set { _isUserPic = value; }
        }
        public DownloadFinishedMessage()
        {

        }
    }


    public class MoveMessage
    {
        private bool _isCompleted;
        /// <summary>
        /// Set-only flag; IsRedirecting below is a string, not a bool.
        /// </summary>
        public bool isCompleted
        {
            set { _isCompleted = value; }
        }

        private string _isRedirecting;
        public string IsRedirecting
        {
            set { _isRedirecting = value; }
        }


        private string _tokenNumber;
        public string TokenNumber
        {
            set { _tokenNumber = value; }
        }

        public string tabName { get; set; }
    }
    public class JoinedRedirectionMessage
    {
        private string _tabPage;


        /// <summary>
        /// Set-only, so the tab page value cannot be read back from the message.
        /// </summary>
        public string TabPage
        {
            set { _tabPage = value; }
        }
    }
}
