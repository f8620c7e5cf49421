/*
 * Notifications page; the list constructor chains to the plain one for the title, then lists the
 * strings.
 */
namespace VelreRex
{
    using System.Collections.Generic;
    using Xamarin.Forms;

    public class Notifications : ContentPage
    {
        public Notifications()
        {
            this.Title = "Notifications";
        }

        public Notifications(List<string> notifications)
            : this()
        {
            this.Content = new ListView { ItemsSource = notifications };
        }
    }
}
