/*
 * Holds one application record (name, the Verion string, install date and build date) keyed by an
 * auto-incremented integer ID for SQLite-net table mapping. Each property simply reads and writes
 * its backing field.
 */
using System;
using System.Linq.Expressions;
using SQLite;
using Xamarin.Forms;

namespace Models
{
    public class AppInfo
    {
        #region Private Fields

        private int id;
        private string appName;
        private string verion;
        private DateTime installDate;
        /// <summary>
        /// Kept as a string, unlike installDate, so no date parsing or validation happens when it
        /// is assigned.
        /// </summary>
        private string buildDate;
        #endregion

        #region Constructors

        public AppInfo() { }
        #endregion
        #region Public Properties

        [PrimaryKey, AutoIncrement]
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        public string AppName
        {
            get { return appName; }
            set { appName = value; }

        }
        public string Verion
        {
            get { return verion; }
            set { verion = value; }

        }
        public DateTime InstallDate
        {
            get { return installDate; }
            set { installDate = value; }

        }
        public string BuildDate
        {
            get { return buildDate; }
            set { buildDate = value; }

        }

        #endregion
    }
}
