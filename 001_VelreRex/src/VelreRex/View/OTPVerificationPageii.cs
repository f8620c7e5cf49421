/*
 * A page that takes its title from the first argument and its only label text from message.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class OTPVerificationPageii : ContentPage
    {
        public OTPVerificationPageii(string title, int id, string message)
        {
            this.Title = title;
            this.Content = new Label { Text = message };
        }
    }
}
