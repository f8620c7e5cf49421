/*
 * Holds a user's profile and device details under an auto-incremented SQLite-net ID: credentials,
 * names, contact and country data, device identifiers, sync settings, and several states kept as
 * integers. Each property assigns its backing field. Only UserName, DeviceID, TokenID, CurrLang,
 * Password, FirstName, Email, MobileNumber and ProfilePic also return it.
 */
namespace Models
{
    public class UserInfo
    {
        #region Private Fields

        private int id;
        /// <summary>
        /// These six int fields accept any integer, and nothing restricts them to particular
        /// values.
        /// </summary>
        private int loggedIn;
        private int verified;
        private int deviceTypeId;
        private int dontShowWelcome;
        private int canSendLog;
        private int isContactSynced;
        private string userName;
        /// <summary>
        /// deviceID and deviceToken are separate strings, and DeviceID can be read back while
        /// DeviceToken is only written.
        /// </summary>
        private string deviceID;
        private string deviceToken;
        private string tokenID;
        private string currLang;
        private string password;
        private string customerId;
        private string firstName;
        private string lastName;
        private string email;
        /// <summary>
        /// Country data appears twice: countryCode, countryName and countryID here, and
        /// syncCountryCode and syncCountryID below. Each is set independently.
        /// </summary>
        private string countryCode;
        private string countryName;
        private string countryID;
        private string mobileNumber;
        private string giftCode;
        private string deviceModel;
        private string deviceName;
        private string systemName;
        private string invitedBy;
        private string syncCountryCode;
        private string syncCountryID;
        private string profilePic;
        private string frameName;
        /// <summary>
        /// Kept as a string rather than DateTime, so no parsing happens when it is assigned.
        /// </summary>
        private string updatedAt;
        private string endPoint;
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default, 0 for the ints and null for the strings, until the
        /// setters run.
        /// </summary>
        public UserInfo() { }

        #endregion

        #region Public Properties

        /// <summary>
        /// The attributes are written with the SQLite namespace because this file has no using
        /// directive for it. They mark ID as the auto-incremented primary key.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID
        {
            set { id = value; }
        }

        public int LoggedIn
        {
            set { loggedIn = value; }
        }
        public int Verified
        {
            set { verified = value; }
        }
        public int DeviceTypeId
        {
            set { deviceTypeId = value; }
        }
        public int DontShowWelcome
        {
            set { dontShowWelcome = value; }
        }
        public int CanSendLog
        {
            set { canSendLog = value; }
        }
        public int IsContactSynced
        {
            set { isContactSynced = value; }
        }
        /// <summary>
        /// The getter and setter pass the field straight through, with no trimming or null check.
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public string DeviceID
        {
            get { return deviceID; }
            set { deviceID = value; }
        }
        public string DeviceToken
        {
            set { deviceToken = value; }
        }
        public string TokenID
        {
            get { return tokenID; }
            set { tokenID = value; }
        }
        public string CurrLang
        {
            get { return currLang; }
            set { currLang = value; }
        }
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        public string CustomerId
        {
            set { customerId = value; }
        }
        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }
        public string LastName
        {
            set { lastName = value; }
        }
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        public string CountryCode
        {
            set { countryCode = value; }
        }
        public string CountryName
        {
            set { countryName = value; }
        }
        public string CountryID
        {
            set { countryID = value; }
        }
        public string MobileNumber
        {
            get { return mobileNumber; }
            set { mobileNumber = value; }
        }
        public string GiftCode
        {
            set { giftCode = value; }
        }
        public string DeviceModel
        {
            set { deviceModel = value; }
        }
        public string DeviceName
        {
            set { deviceName = value; }
        }
        public string SystemName
        {
            set { systemName = value; }
        }

        public string InvitedBy
        {
            set { invitedBy = value; }
        }
        public string SyncCountryCode
        {
            set { syncCountryCode = value; }
        }
        /// <summary>
        /// Written independently of CountryID, so setting one does not update the other.
        /// </summary>
        public string SyncCountryID
        {
            set { syncCountryID = value; }
        }
        public string ProfilePic
        {
            get { return profilePic; }
            set { profilePic = value; }
        }
        public string FrameName
        {
            set { frameName = value; }
        }
        public string UpdatedAt
        {
            set { updatedAt = value; }
        }
        /// <summary>
        /// The name is lowercase, unlike the other properties, but it writes the endPoint field.
        /// </summary>
        public string endpoint
        {
            set { endPoint = value; }
        }

        #endregion
    }
}
