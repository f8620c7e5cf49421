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
        private string buildDate;
        #endregion

        #region Constructors

        public AppInfo() { }
        #endregion
        #region Public Properties

        [PrimaryKey, AutoIncrement]
        public int ID
        {
            set { id = value; }
        }
        public string AppName
        {
            set { appName = value; }

        }
        public string Verion
        {
            set { verion = value; }

        }
        public DateTime InstallDate
        {
            set { installDate = value; }

        }
        public string BuildDate
        {
            set { buildDate = value; }

        }

        #endregion
    }
}
