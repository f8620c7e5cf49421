/*
 * A page titled File Claim, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class FileClaim : ContentPage
    {
        public FileClaim()
        {
            this.Title = "File Claim";
        }
    }
}
