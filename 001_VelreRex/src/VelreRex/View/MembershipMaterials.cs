namespace VelreRex
{
    using Xamarin.Forms;

    /// <summary>
    /// A page titled Membership Materials, with no content set.
    /// </summary>
    public class MembershipMaterials : ContentPage
    {
        public MembershipMaterials()
        {
            this.Title = "Membership Materials";
        }
    }
}
