/*
 * Page whose back and save handlers both only pop it off the navigation stack, so saving stores
 * nothing here.
 */
using System;
using Xamarin.Forms;

namespace VelreRex
{
    public partial class FullDescriptionPage : ContentPage
    {
        public FullDescriptionPage()
        {
            InitializeComponent();
        }

        private async void OnBackPress(object sender, EventArgs e)
        {

            await Navigation.PopAsync();

        }

        private async void OnSave(object sender, EventArgs e)
        {

            await Navigation.PopAsync();

        }
    }
}
