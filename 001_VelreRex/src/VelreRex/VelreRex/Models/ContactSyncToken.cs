using System;
using System.Linq.Expressions;
using SQLite;
using Xamarin.Forms;

namespace Models
{
    public class ContactSyncToken
    {
        #region Private Fields

        private int id;
        private string contactToken;
        private int tokenResponse;
        private DateTime contactTokenDtTime;

        #endregion

        #region Constructors

        public ContactSyncToken() { }

        #endregion

        #region Public Properties

        [AutoIncrement, PrimaryKey]
        public int ID
        {
            set { id = value; }
        }
        public string ContactToken
        {
            set { contactToken = value; }

        }
        public int TokenResponse
        {
            set { tokenResponse = value; }

        }
        public DateTime ContactTokenDtTime
        {
            set { contactTokenDtTime = value; }

        }

        #endregion

        #region Methods

        public static void Truncate()
        { 

        }

        #endregion

    }
}
