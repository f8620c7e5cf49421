/*
 * Shapes gift code data: the holder's mobile number, user name, customer id and names, a used flag
 * held as a string, the countries offered and a response status.
 */
using System.Collections.Generic;

namespace Models
{
    public class GiftCode
    {
        #region getter setters
        public string MobileNumber { set; get; }

        public string UserName { set; get; }

        public string CustomerId { set; get; }

        public string FirstName { set; get; }

        public string LastName { set; get; }

        public string IsUsed { set; get; }

        public List<GiftCodeCountry> Countries { set; get; }

        public ResponseStatus Response { set; get; }
        #endregion
    }
    /// <summary>
    /// One country entry with its name, id and dial code, all kept as strings.
    /// </summary>
    public class GiftCodeCountry
    {
        #region getter setters
        public string CountryName { set; get; }

        public string CountryId { set; get; }

        public string DialCode { set; get; }
        #endregion
    }
}
