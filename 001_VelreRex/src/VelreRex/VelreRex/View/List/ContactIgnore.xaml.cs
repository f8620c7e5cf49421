using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Models;
using Plugin.Messaging;

namespace VelreRex
{
    public partial class ContactIgnore : ContentPage
    {
        public string btn_move;
        public ObservableCollection<UserContacts> contacts;

        public ContactIgnore()
        {
            InitializeComponent();
        }

        private async void Move(object sender, EventArgs e)
        {
            await ContactIgnoreActions.Move(this);
            // Called directly to reload the list after a move.
            OnAppearing();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Shows only skipped contacts, ordered by Given_name. The local variable hides the
            // contacts field, which stays unset.
            var contacts = App.Database.Table<global::Models.UserContacts>().OrderBy(c => c.Given_name).Where(c => c.IsSkipped == true).ToArray();
            contactList.ItemsSource = contacts;
        }

        async void DisplayActionSheet(object sender, EventArgs e)
        {
            await ContactIgnoreActions.DisplayActionSheet(sender);
        }

    }
}
