// Stand-in for Xamarin.Forms (own code, written from the callers): visual elements, views and cells.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	public class VisualElement : Element
	{
		public bool IsVisible { get; set; } = true;
		public double Opacity { get; set; } = 1;
		public double TranslationY { get; set; }
		public double WidthRequest { get; set; } = -1;
		public double HeightRequest { get; set; } = -1;
		public Style Style { get; set; }

		public INavigation Navigation
		{
			get
			{
				for (Element e = this; e != null; e = e.Parent)
					if (e is NavigationPage np)
						return np.Proxy;
				return Application.Current.Proxy;
			}
		}

		/// <summary>
		/// This stub always reports success and changes no focus state; Xamarin.Forms asks the
		/// platform and returns whether focus was actually set.
		/// </summary>
		public bool Focus()
		{
			return true;
		}

		/// <summary>
		/// Xamarin.Forms animates over time and gives true only when the animation was cancelled;
		/// this stub sets the value at once and always gives true.
		/// </summary>
		public Task<bool> FadeTo(double opacity)
		{
			Opacity = opacity;
			return Task.FromResult(true);
		}

		/// <summary>
		/// The x argument is ignored here; Xamarin.Forms moves TranslationX as well.
		/// </summary>
		public Task<bool> TranslateTo(double x, double y)
		{
			TranslationY = y;
			return Task.FromResult(true);
		}
	}

	public sealed class TapGestureRecognizer
	{
		public event EventHandler Tapped;

		internal void SendTapped(View sender)
		{
			Tapped?.Invoke(sender, EventArgs.Empty);
		}
	}

	public class View : VisualElement
	{
		internal int Row, Column;

		public LayoutOptions HorizontalOptions { get; set; } = LayoutOptions.Fill;
		public LayoutOptions VerticalOptions { get; set; } = LayoutOptions.Fill;
		public IList<TapGestureRecognizer> GestureRecognizers { get; } = new List<TapGestureRecognizer>();
	}

	public class Label : View
	{
		public string Text { get; set; }
		public Color TextColor { get; set; } = Color.Default;
		public double FontSize { get; set; } = 14;
		public string FontFamily { get; set; }
	}

	public class Button : View
	{
		public string Text { get; set; }
		public object CommandParameter { get; set; }
		public event EventHandler Clicked;

		internal void SendClicked()
		{
			Clicked?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InputView : View
	{
		string text;

		public string Text
		{
			get { return text; }
			set
			{
				var old = text;
				text = value;
				if (old != value)
					TextChanged?.Invoke(this, new TextChangedEventArgs(old, value));
			}
		}

		public string Placeholder { get; set; }
		public event EventHandler<TextChangedEventArgs> TextChanged;
	}

	public class Entry : InputView
	{
		public bool IsPassword { get; set; }
	}

	public class SearchBar : InputView
	{
	}

	public class Image : View
	{
		public ImageSource Source { get; set; }
	}

	public abstract class WebViewSource
	{
		public static implicit operator WebViewSource(string url) => new UrlWebViewSource { Url = url };
	}

	public class UrlWebViewSource : WebViewSource
	{
		public string Url { get; set; }

		public override string ToString() => Url;
	}

	public class WebView : View
	{
		public WebViewSource Source { get; set; }
	}

	public class Picker : View
	{
		int selectedIndex = -1;

		public IList ItemsSource { get; set; }
		public event EventHandler SelectedIndexChanged;

		internal IList Shown => ItemsSource ?? Array.Empty<object>();

		/// <summary>
		/// Any value is stored as given; Xamarin.Forms coerces it into the range from -1 to one
		/// less than the item count.
		/// </summary>
		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (selectedIndex == value)
					return;
				selectedIndex = value;
				SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public object SelectedItem
		{
			get { return selectedIndex >= 0 && selectedIndex < Shown.Count ? Shown[selectedIndex] : null; }
		}
	}

	internal interface IItemsView
	{
		IEnumerable Items { get; }
		DataTemplate Template { get; }
		void TapItem(object item);
	}

	public class ListView : View, IItemsView
	{
		bool refreshing;

		public IEnumerable ItemsSource { get; set; }
		public DataTemplate ItemTemplate { get; set; }
		public bool HasUnevenRows { get; set; }
		public bool IsPullToRefreshEnabled { get; set; }
		public event EventHandler Refreshing;

		public bool IsRefreshing
		{
			get { return refreshing; }
			set
			{
				if (refreshing == value)
					return;
				refreshing = value;
				if (value)
					Refreshing?.Invoke(this, EventArgs.Empty);
			}
		}

		public object SelectedItem { get; set; }

		public void BeginRefresh() => IsRefreshing = true;

		IEnumerable IItemsView.Items => ItemsSource;
		DataTemplate IItemsView.Template => ItemTemplate;

		void IItemsView.TapItem(object item)
		{
			SelectedItem = item;
		}
	}

	public class DataTemplate
	{
		readonly Func<object> load;

		public DataTemplate(Func<object> loadTemplate)
		{
			load = loadTemplate;
		}

		public object CreateContent() => load();
	}

	public abstract class Cell : Element
	{
		readonly ElementCollection<MenuItem> actions;

		protected Cell()
		{
			actions = new ElementCollection<MenuItem>(this);
		}

		public IList<MenuItem> ContextActions => actions;

		internal override IEnumerable<BindableObject> LogicalChildren => actions;
	}

	[ContentProperty("View")]
	public class ViewCell : Cell
	{
		View view;

		public View View
		{
			get { return view; }
			set { Disown(view); view = value; Adopt(value); }
		}

		internal override IEnumerable<BindableObject> LogicalChildren => base.LogicalChildren.Concat(view == null ? new BindableObject[0] : new[] { view });
	}

	public class MenuItem : Element
	{
		public string Text { get; set; }
		public object CommandParameter { get; set; }
		public bool IsDestructive { get; set; }
		public event EventHandler Clicked;

		internal void SendClicked()
		{
			Clicked?.Invoke(this, EventArgs.Empty);
		}
	}
}
