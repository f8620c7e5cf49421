/*
 * A page titled Disabled Account, whose only content is a label showing the given email.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class DisabledAccountPage : ContentPage
    {
        public DisabledAccountPage(string email)
        {
            this.Title = "Disabled Account";
            this.Content = new Label { Text = email };
        }
    }
}
