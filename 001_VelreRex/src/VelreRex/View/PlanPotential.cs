/*
 * Shows the id it was given; the lowercase title property reads and writes the page Title.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class PlanPotential : ContentPage
    {
        public string title { get { return this.Title; } set { this.Title = value; } }

        public PlanPotential(int id)
        {
            this.Title = "Plan Potential";
            this.Content = new Label { Text = id.ToString() };
        }
    }
}
