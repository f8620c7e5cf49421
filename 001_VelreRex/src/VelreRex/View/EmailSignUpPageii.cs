/*
 * A page titled E-mail Sign Up, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class EmailSignUpPageii : ContentPage
    {
        public EmailSignUpPageii()
        {
            this.Title = "E-mail Sign Up";
        }
    }
}
