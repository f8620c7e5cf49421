/*
 * Page that plays the video at the given URI by setting it as the source of the web_video view
 * when the page is built.
 */
using Xamarin.Forms;
namespace VelreRex
{
    public partial class VideoView : ContentPage
    {
        public VideoView(string VideoUri)
        {
            InitializeComponent();

            web_video.Source = VideoUri;

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        protected async override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
