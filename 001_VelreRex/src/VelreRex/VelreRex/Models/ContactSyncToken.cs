/*
 * Stores a contact-sync token string with an integer response value and a timestamp, under an
 * auto-incremented SQLite-net primary key. All four properties read and write their backing fields
 * directly.
 */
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
        /// <summary>
        /// A plain int with no range check, so any assigned value is stored as given.
        /// </summary>
        private int tokenResponse;
        /// <summary>
        /// A DateTime field, so it stays DateTime.MinValue until ContactTokenDtTime is assigned.
        /// </summary>
        private DateTime contactTokenDtTime;

        #endregion

        #region Constructors

        public ContactSyncToken() { }

        #endregion

        #region Public Properties

        [AutoIncrement, PrimaryKey]
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        public string ContactToken
        {
            get { return contactToken; }
            set { contactToken = value; }

        }
        public int TokenResponse
        {
            get { return tokenResponse; }
            set { tokenResponse = value; }

        }
        public DateTime ContactTokenDtTime
        {
            get { return contactTokenDtTime; }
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
