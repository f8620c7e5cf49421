/*
 * A page titled Priority Number, whose only content is a label showing the given status.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class PriorityNumber : ContentPage
    {
        public PriorityNumber(string status)
        {
            this.Title = "Priority Number";
            this.Content = new Label { Text = status };
        }
    }
}
