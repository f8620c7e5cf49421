/*
 * A page titled Rewards And Perks, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class RewardsAndPerks : ContentPage
    {
        public RewardsAndPerks()
        {
            this.Title = "Rewards And Perks";
        }
    }
}
