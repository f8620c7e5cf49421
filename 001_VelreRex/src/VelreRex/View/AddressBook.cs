/*
 * Lists the team journey's referrals; journey must not be null.
 */
namespace VelreRex
{
    using Models;
    using Xamarin.Forms;

    public class AddressBook : ContentPage
    {
        public AddressBook(MyTeamJourney journey)
        {
            this.Title = "Address Book";
            this.Content = new ListView { ItemsSource = journey.referrals };
        }
    }
}
