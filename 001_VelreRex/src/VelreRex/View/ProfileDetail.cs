/*
 * Shows the user's first name, email and mobile number as three labels; a null user gives labels
 * with no text instead of throwing.
 */
namespace VelreRex
{
    using Models;
    using Xamarin.Forms;

    public class ProfileDetail : ContentPage
    {
        public ProfileDetail(UserInfo user)
        {
            this.Title = "Profile Detail";
            this.Content = new StackLayout
            {
                Children =
                {
                    new Label { Text = user?.FirstName },
                    new Label { Text = user?.Email },
                    new Label { Text = user?.MobileNumber }
                }
            };
        }
    }
}
