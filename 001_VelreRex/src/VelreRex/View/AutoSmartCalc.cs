/*
 * A page titled Auto Smart Calc, whose only content is the given checker string.
 */
namespace VelreRex
{
    using Xamarin.Forms;

    public class AutoSmartCalc : ContentPage
    {
        public AutoSmartCalc(string checker)
        {
            this.Title = "Auto Smart Calc";
            this.Content = new Label { Text = checker };
        }
    }
}
