/*
 * Pairs a response status with a list of product entries, each carrying an id, a name and a URL
 * string.
 */
using System.Collections.Generic;

namespace Models
{
    public class LEOProductDetail
    {
        #region getter setters
        public ResponseStatus Response { set; get; }
        public List<ValuePackProductDetail> Products { set; get; }
        #endregion
    }

    public class ValuePackProductDetail
    {
        #region getter setters
        public string ProductId { set; get; }
        public string ProductName { set; get; }
        public string URL { set; get; }
        #endregion
    }
}
