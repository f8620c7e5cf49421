namespace VelreRex
{
    using Xamarin.Forms;

    public class AvailablePlans : ContentPage
    {
        public AvailablePlans()
        {
            this.Title = "Available Plans";
        }
    }
}
