/*
 * A page titled FAQs, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class FAQs : ContentPage
    {
        public FAQs()
        {
            this.Title = "FAQs";
        }
    }
}
