/*
 * A page titled Brarevel Membership, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class BrarevelMembership : ContentPage
    {
        public BrarevelMembership()
        {
            this.Title = "Brarevel Membership";
        }
    }
}
