/*
 * A page titled Forgot Password, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class ForgetPasswordPage : ContentPage
    {
        public ForgetPasswordPage()
        {
            this.Title = "Forgot Password";
        }
    }
}
