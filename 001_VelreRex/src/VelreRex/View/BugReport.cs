/*
 * A page titled Bug Report, with no content set.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class BugReport : ContentPage
    {
        public BugReport()
        {
            this.Title = "Bug Report";
        }
    }
}
