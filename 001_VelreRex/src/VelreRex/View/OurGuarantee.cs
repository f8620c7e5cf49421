/*
 * A page titled Our Guarantee, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class OurGuarantee : ContentPage
    {
        public OurGuarantee()
        {
            this.Title = "Our Guarantee";
        }
    }
}
