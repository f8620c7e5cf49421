/*
 * Models a country by code, name, a string id and an optional icon byte array, under an
 * auto-incremented SQLite-net key.
 */
using System.Linq.Expressions;
using SQLite;
using Xamarin.Forms;

namespace Models
{
    public class Country
    {
        #region Private Fields
        private int id;
        private string countryCode;
        private string countryName;
        /// <summary>
        /// Separate from the integer id key: this is a free string, while id is the
        /// auto-incremented key.
        /// </summary>
        private string countryId;
        #endregion

        #region Constructors

        public Country() { }
        #endregion

        #region Public Properties

        [AutoIncrement, PrimaryKey]
        public int ID
        {
            set { id = value; }
        }
        public string CountryCode
        {
            get { return countryCode; }
            set { countryCode = value; }
        }
        public string CountryName
        {
            set { countryName = value; }
        }
        public string CountryId
        {
            set { countryId = value; }
        }
        public byte[] icon { get; set; }

        /// <summary>
        /// Returns countryName, so anything that renders this object through ToString shows the
        /// name, which is null until CountryName is set.
        /// </summary>
        public override string ToString()
        {
            return countryName;
        }

        #endregion
    }
}
