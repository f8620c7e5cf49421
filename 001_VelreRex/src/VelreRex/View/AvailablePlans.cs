/*
 * Lists each stored plan as "name price", read once when the page is built, so later database
 * changes don't show.
 */
namespace VelreRex
{
    using System.Linq;
    using Models;
    using Xamarin.Forms;

    public class AvailablePlans : ContentPage
    {
        public AvailablePlans()
        {
            this.Title = "Available Plans";
            this.Content = new ListView { ItemsSource = App.Database.Table<AvailablePlan>().ToList().Select(p => p.name + " " + p.price) };
        }
    }
}
