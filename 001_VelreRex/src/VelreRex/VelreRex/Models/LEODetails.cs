/*
 * Holds one coin-balance entry as plain string fields assigned through setters: member name,
 * description, quantity, three image URLs by size and a frame name.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Models{
    public class LEOCoinBalance
    {
        #region Private Fields

        private string memberName;
        private string description;
        /// <summary>
        /// Stored as a string, so no numeric parsing or validation happens when it is assigned.
        /// </summary>
        private string quantity;
        /// <summary>
        /// The small, medium and large URLs are kept independently, and setting one leaves the
        /// others unchanged.
        /// </summary>
        private string smallImageURL;
        private string mediumImageURL;
        private string largeImageURL;
        private string frameName;
        #endregion

        #region Public Properties

        public string MemberName
        {
            set { memberName = value; }
        }
        public string Description
        {
            set { description = value; }
        }
        public string Quantity
        {
            set { quantity = value; }
        }
        public string SmallImageURL
        {
            set { smallImageURL = value; }
        }
        public string MediumImageURL
        {
            set { mediumImageURL = value; }
        }
        public string LargeImageURL
        {
            set { largeImageURL = value; }
        }
        public string FrameName
        {
            set { frameName = value; }
        }
        #endregion
    }

    
}
