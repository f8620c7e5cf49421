/*
 * A page titled Driv Reward, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class DrivRewardPage : ContentPage
    {
        public DrivRewardPage()
        {
            this.Title = "Driv Reward";
        }
    }
}
