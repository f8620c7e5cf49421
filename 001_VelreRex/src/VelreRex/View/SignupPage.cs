/*
 * A page titled Sign Up, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class SignupPage : ContentPage
    {
        public SignupPage()
        {
            this.Title = "Sign Up";
        }
    }
}
