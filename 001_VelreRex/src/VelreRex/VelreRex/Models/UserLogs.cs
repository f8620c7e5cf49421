/*
 * Models one log entry (user name, date, data, event and type) keyed by an auto-incremented
 * SQLite-net ID. Every property only assigns its backing field.
 */
using System;
using System.Linq.Expressions;
using SQLite;
using Xamarin.Forms;

namespace Models
{
    public class UserLogs
    {
        #region Private Fields

        private int id;
        private string userName;
        /// <summary>
        /// Stays DateTime.MinValue if LogDate is never set.
        /// </summary>
        private DateTime logDate;
        private string logData;
        private string logEvent;
        /// <summary>
        /// logData, logEvent and logType are free strings, and no set of allowed values is
        /// enforced.
        /// </summary>
        private string logType;

        #endregion

        #region Constructors

        /// <summary>
        /// The parameterless constructor leaves all fields at their defaults.
        /// </summary>
        public UserLogs() { }

        public UserLogs(string logData, string logEvent, string logType)
        {

        }
        #endregion

        #region Public Properties

        [AutoIncrement, PrimaryKey]
        public int ID
        {
            set { id = value; }
        }
        public string UserName
        {
            set { userName = value; }

        }
        public DateTime LogDate
        {
            set { logDate = value; }

        }
        public string LogData
        {
            set { logData = value; }

        }
        public string LogEvent
        {
            set { logEvent = value; }

        }
        public string LogType
        {
            set { logType = value; }

        }

        #endregion

        #region Methods
        public static void Truncate()
        { 

        }

        #endregion
    }
}
