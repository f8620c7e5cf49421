/*
 * Starts navigation on the profile page when the email is verified, otherwise on email
 * verification.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class MainMasterPage : NavigationPage
    {
        public MainMasterPage(bool isEmailVerified)
            : base(isEmailVerified ? (Page)new Profilepageii() : new EmailVerificationPage())
        {
        }
    }
}
