/*
 * Flat record of one product subscription. Apart from the bool user-exists flag, the nested Data49
 * object and the activity summary, every field holds text, including dates, yes/no flags and
 * counters. Code that needs dates or numbers must parse these strings itself, because nothing here
 * checks their format.
 */
using Xamarin.Forms;

namespace Models
{
    public class LEOProducts
    {
        #region getter setters
        public string UserName { set; get; }
        public string ID { set; get; }
        public string ShopProductID { set; get; }
        public string ProductName { set; get; }
        public string StartDate { set; get; }
        public string EndDate { set; get; }
        public string Entry_Datetime { set; get; }
        public string Duration { set; get; }
        public string UpgradeDatetime { set; get; }
        public string CustomerID { set; get; }
        /// <summary>
        /// The flags isRecurring, isExtended, isCancelled and isActive are strings, so their
        /// true/false encoding is decided by whatever code fills them.
        /// </summary>
        public string isRecurring { set; get; }
        public string isExtended { set; get; }
        public string ExtendedDatetime { set; get; }
        public string CF_ID { set; get; }
        public string isCancelled { set; get; }
        public string Cancelled_Datetime { set; get; }
        public string isActive { set; get; }
        public string ReferenceNumber { set; get; }
        public string Seminar_Activated { set; get; }
        public string Seminar_Remaining { set; get; }
        public string Coreline_Activated { set; get; }
        public string Coreline_Completed { set; get; }
        public string Skills_Activated { set; get; }
        public string Skills_Completed { set; get; }
        public string Total_ApproxCoins { set; get; }
        public string Total_CoinGenerated { set; get; }
        public string Status { set; get; }
        /// <summary>
        /// Status, Error and ErrorCode hold outcome details in the same object as the product
        /// fields.
        /// </summary>
        public string Error { set; get; }
        public string ErrorCode { set; get; }
        public string URL { set; get; }
        public bool isUserExist { set; get; }
        public Data49 data49 { set; get; }
        public string activity_summary { set; get; }
        #endregion
    }
}
