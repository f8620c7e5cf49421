/*
 * A page titled Products, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class Products : ContentPage
    {
        public Products()
        {
            this.Title = "Products";
        }
    }
}
