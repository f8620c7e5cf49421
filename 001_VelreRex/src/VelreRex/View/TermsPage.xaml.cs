/*
 * Shows the terms as a tabbed page from compiled XAML and keeps a reference to the object that
 * opened it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VelreRex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsPage : TabbedPage
    {
        /// <summary>
        /// Each constructor sets just one of these fields, so the other stays null.
        /// </summary>
        SignupPage supObj;
        BrarevelMembership memberObj;
        public TermsPage(BrarevelMembership member)
        {
            InitializeComponent();
            memberObj = member;
        }
        public TermsPage(SignupPage sup)
        {
            InitializeComponent();
            supObj = sup;
        }

        private void AcceptTerms(object sender, EventArgs e)
        {
        }

        private void DismissTerms(object sender, EventArgs e)
        {
        }
    }
}
