/*
 * A page titled Identity, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class Identity : ContentPage
    {
        public Identity()
        {
            this.Title = "Identity";
        }
    }
}
