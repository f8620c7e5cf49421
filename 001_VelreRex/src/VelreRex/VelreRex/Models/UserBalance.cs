/*
 * Pairs a total coin count, held as a string, with a list of LEOCoinBalance entries. The list
 * reference passed to CoinDetails is stored as is.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Models
{
    public class UserBalance
    {
        #region Public Properties

        private string totalCoins;
        private List<LEOCoinBalance> coinDetails;


        public string TotalCoins
        {
            set { totalCoins = value; }
        }
        public List<LEOCoinBalance> CoinDetails
        {
            set { coinDetails = value; }
        }
       
        #endregion
    }
}
