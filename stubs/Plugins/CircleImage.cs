// Stand-in for ImageCircle.Forms.Plugin (own code, written from the callers).
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
	public class CircleImage : Image
	{
		public int BorderThickness { get; set; }
		/// <summary>
		/// This stub only holds the values and draws no round clip or border, unlike the plugin's
		/// renderers.
		/// </summary>
		public Color BorderColor { get; set; } = Color.White;
	}
}
