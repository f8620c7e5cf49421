/*
 * Defines response envelope models. ResponseStatus holds status, code, url and message, plus
 * auto-properties for an untyped result and a count. ResponseStatusGen<T> carries the same four
 * fields plus a typed payload. MobileData records the status of one mobile number. Every value is
 * stored as given, with no conversion.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Models
{
    public class ResponseStatus
    {
        #region Private Fields

        private string status;
        private int code;
        private string url;
        private string message;
        #endregion

        #region Public Properties

        public string Status
        {
            set { status = value; }
        }
        public int Code
        {
            set { code = value; }
        }
        public string Url
        {
            set { url = value; }
        }
        /// <summary>
        /// Message is the only field-backed property in ResponseStatus that also has a getter.
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
        /// <summary>
        /// Typed as object, so callers must cast or convert the result to the type they expect.
        /// </summary>
        public object return_result { get; set; }
        public int count { get; set; }
        #endregion
    }

    public class ResponseStatusGen<T>
    {
        #region Private Fields

        private string status;
        private int code;
        private string url;
        private string message;
        /// <summary>
        /// Holds the payload of type T, and for a reference type T it stays null until GenProp is
        /// set.
        /// </summary>
        private T genericProp;
        #endregion

        #region Public Properties

        public string Status
        {
            set { status = value; }
        }
        public int Code
        {
            set { code = value; }
        }
        public string Url
        {
            set { url = value; }
        }
        public string Message
        {
            set { message = value; }
        }
        public T GenProp
        {
            set { genericProp = value; }
        }
        #endregion
    }

    public class MobileData
    {
        #region Private Fields

        private int contactStatus;
        private int statusCode;
        private string mobileNumber;
        private string numberStatus;
        #endregion

        #region Public Properties

        /// <summary>
        /// The property is spelled ContactStaus but writes the contactStatus field.
        /// </summary>
        public int ContactStaus
        {
            set { contactStatus = value; }
        }
        public int StatusCode
        {
            set { statusCode = value; }
        }
        public string MobileNumber
        {
            set { mobileNumber = value; }
        }
        public string NumberStatus
        {
            set { numberStatus = value; }
        }
        #endregion
    }
}
