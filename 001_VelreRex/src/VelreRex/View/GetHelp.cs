/*
 * A page titled Get Help, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class GetHelp : ContentPage
    {
        public GetHelp()
        {
            this.Title = "Get Help";
        }
    }
}
