/*
 * A page titled Safe Driver Rewards Ji Cam, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class Safe_Driver_Rewards_Ji_Cam : ContentPage
    {
        public Safe_Driver_Rewards_Ji_Cam()
        {
            this.Title = "Safe Driver Rewards Ji Cam";
        }
    }
}
