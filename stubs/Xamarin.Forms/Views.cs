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
		Style style;

		public bool IsVisible { get; set; } = true;
		public bool IsEnabled { get; set; } = true;
		public bool IsFocused { get; private set; }
		public double Opacity { get; set; } = 1;
		public double TranslationX { get; set; }
		public double TranslationY { get; set; }
		public double Scale { get; set; } = 1;
		public double WidthRequest { get; set; } = -1;
		public double HeightRequest { get; set; } = -1;
		public Color BackgroundColor { get; set; } = Color.Default;
		public bool InputTransparent { get; set; }
		public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

		public Style Style
		{
			get { return style; }
			set { style = value; value?.ApplyTo(this); }
		}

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

		public bool Focus()
		{
			IsFocused = true;
			return true;
		}

		public void Unfocus()
		{
			IsFocused = false;
		}

		public Task<bool> FadeTo(double opacity, uint length = 250, Easing easing = null)
		{
			Opacity = opacity;
			return Task.FromResult(true);
		}

		public Task<bool> TranslateTo(double x, double y, uint length = 250, Easing easing = null)
		{
			TranslationX = x;
			TranslationY = y;
			return Task.FromResult(true);
		}

		public Task<bool> ScaleTo(double scale, uint length = 250, Easing easing = null)
		{
			Scale = scale;
			return Task.FromResult(true);
		}
	}

	public interface IGestureRecognizer
	{
	}

	public class GestureRecognizer : Element, IGestureRecognizer
	{
	}

	public sealed class TappedEventArgs : EventArgs
	{
		public TappedEventArgs(object parameter)
		{
			Parameter = parameter;
		}

		public object Parameter { get; }
	}

	public sealed class TapGestureRecognizer : GestureRecognizer
	{
		public int NumberOfTapsRequired { get; set; } = 1;
		public object CommandParameter { get; set; }
		public event EventHandler Tapped;

		internal void SendTapped(View sender)
		{
			Tapped?.Invoke(sender, new TappedEventArgs(CommandParameter));
		}
	}

	public class View : VisualElement
	{
		internal int Row, Column, RowSpan = 1, ColumnSpan = 1;
		readonly ElementCollection<IGestureRecognizer> gestures;

		public View()
		{
			gestures = new ElementCollection<IGestureRecognizer>(this);
		}

		public LayoutOptions HorizontalOptions { get; set; } = LayoutOptions.Fill;
		public LayoutOptions VerticalOptions { get; set; } = LayoutOptions.Fill;
		public Thickness Margin { get; set; }
		public IList<IGestureRecognizer> GestureRecognizers => gestures;

		internal override IEnumerable<BindableObject> LogicalChildren => gestures.OfType<BindableObject>();
	}

	[ContentProperty("Text")]
	public class Label : View
	{
		public string Text { get; set; }
		public Color TextColor { get; set; } = Color.Default;
		public double FontSize { get; set; } = 14;
		public string FontFamily { get; set; }
		public FontAttributes FontAttributes { get; set; }
		public TextAlignment HorizontalTextAlignment { get; set; }
		public TextAlignment VerticalTextAlignment { get; set; }
	}

	public class Button : View
	{
		public string Text { get; set; }
		public Color TextColor { get; set; } = Color.Default;
		public double FontSize { get; set; } = 14;
		public string FontFamily { get; set; }
		public FontAttributes FontAttributes { get; set; }
		public Color BorderColor { get; set; } = Color.Default;
		public double BorderWidth { get; set; }
		public int BorderRadius { get; set; }
		public int CornerRadius { get; set; }
		public ImageSource Image { get; set; }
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
		public Color TextColor { get; set; } = Color.Default;
		public Color PlaceholderColor { get; set; } = Color.Default;
		public double FontSize { get; set; } = 14;
		public string FontFamily { get; set; }
		public FontAttributes FontAttributes { get; set; }
		public TextAlignment HorizontalTextAlignment { get; set; }
		public Keyboard Keyboard { get; set; } = Keyboard.Default;
		public event EventHandler<TextChangedEventArgs> TextChanged;
	}

	public class Entry : InputView
	{
		public bool IsPassword { get; set; }
		public event EventHandler Completed;

		internal void SendCompleted()
		{
			Completed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class SearchBar : InputView
	{
		public event EventHandler SearchButtonPressed;

		internal void SendSearch()
		{
			SearchButtonPressed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class Image : View
	{
		public ImageSource Source { get; set; }
		public Aspect Aspect { get; set; }
	}

	public abstract class WebViewSource : BindableObject
	{
		public static implicit operator WebViewSource(string url) => new UrlWebViewSource { Url = url };
		public static implicit operator WebViewSource(Uri url) => new UrlWebViewSource { Url = url.AbsoluteUri };
	}

	public class UrlWebViewSource : WebViewSource
	{
		public string Url { get; set; }

		public override string ToString() => Url;
	}

	public class HtmlWebViewSource : WebViewSource
	{
		public string Html { get; set; }
		public string BaseUrl { get; set; }

		public override string ToString() => "(html)";
	}

	public class WebView : View
	{
		public WebViewSource Source { get; set; }
	}

	public class Picker : View
	{
		int selectedIndex = -1;

		public string Title { get; set; }
		public IList ItemsSource { get; set; }
		public IList<string> Items { get; } = new List<string>();
		public Color TextColor { get; set; } = Color.Default;
		public event EventHandler SelectedIndexChanged;

		internal IList Shown => ItemsSource ?? (IList)Items;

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
			set { SelectedIndex = value == null ? -1 : Shown.IndexOf(value); }
		}
	}

	internal interface IItemsView
	{
		IEnumerable Items { get; }
		DataTemplate Template { get; }
		void TapItem(object item);
	}

	public sealed class ItemTappedEventArgs : EventArgs
	{
		public ItemTappedEventArgs(object group, object item)
		{
			Group = group;
			Item = item;
		}

		public object Group { get; }
		public object Item { get; }
	}

	public sealed class SelectedItemChangedEventArgs : EventArgs
	{
		public SelectedItemChangedEventArgs(object selectedItem)
		{
			SelectedItem = selectedItem;
		}

		public object SelectedItem { get; }
	}

	public class ListView : View, IItemsView
	{
		object selected;
		bool refreshing;

		public IEnumerable ItemsSource { get; set; }
		public DataTemplate ItemTemplate { get; set; }
		public bool HasUnevenRows { get; set; }
		public int RowHeight { get; set; } = -1;
		public bool IsPullToRefreshEnabled { get; set; }
		public event EventHandler<ItemTappedEventArgs> ItemTapped;
		public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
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

		public object SelectedItem
		{
			get { return selected; }
			set
			{
				if (Equals(selected, value))
					return;
				selected = value;
				ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value));
			}
		}

		public void BeginRefresh() => IsRefreshing = true;
		public void EndRefresh() => IsRefreshing = false;

		IEnumerable IItemsView.Items => ItemsSource;
		DataTemplate IItemsView.Template => ItemTemplate;

		void IItemsView.TapItem(object item)
		{
			SelectedItem = item;
			ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item));
		}
	}

	public class DataTemplate
	{
		readonly Func<object> load;

		public DataTemplate(Func<object> loadTemplate)
		{
			load = loadTemplate;
		}

		public DataTemplate(Type type)
		{
			load = () => Activator.CreateInstance(type);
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
		public double Height { get; set; } = -1;
		public bool IsEnabled { get; set; } = true;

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
		public ImageSource Icon { get; set; }
		public event EventHandler Clicked;

		internal void SendClicked()
		{
			Clicked?.Invoke(this, EventArgs.Empty);
		}
	}
}
