/*
 * A page titled Safe Driver Rewards, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class SafeDriverRewards : ContentPage
    {
        public SafeDriverRewards()
        {
            this.Title = "Safe Driver Rewards";
        }
    }
}
