/*
 * Shows the journey's message in one label; journey must not be null.
 */
namespace VelreRex
{
    using Models;
    using Xamarin.Forms;

    public class ActivityTracker : ContentPage
    {
        public ActivityTracker(LEOJourney journey)
        {
            this.Title = "Activity Tracker";
            this.Content = new Label { Text = journey.message };
        }
    }
}
