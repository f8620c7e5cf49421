/*
 * A page titled Refer Friends, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class ReferFriends : ContentPage
    {
        public ReferFriends()
        {
            this.Title = "Refer Friends";
        }
    }
}
