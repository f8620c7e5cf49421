/*
 * Like Notifications with its own title: the list constructor calls the plain one, then lists the
 * given strings.
 */
namespace VelreRex
{
    using System.Collections.Generic;
    using Xamarin.Forms;

    public class UserNotifications : ContentPage
    {
        public UserNotifications()
        {
            this.Title = "User Notifications";
        }

        public UserNotifications(List<string> notifications)
            : this()
        {
            this.Content = new ListView { ItemsSource = notifications };
        }
    }
}
