/*
 * A page titled Cert Member Cards, whose only content is the id as text.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class CertMemberCards : ContentPage
    {
        public CertMemberCards(int id)
        {
            this.Title = "Cert Member Cards";
            this.Content = new Label { Text = id.ToString() };
        }
    }
}
