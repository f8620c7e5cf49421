/*
 * A page titled Terms Of Use, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class TermsOfUse : ContentPage
    {
        public TermsOfUse()
        {
            this.Title = "Terms Of Use";
        }
    }
}
