// Stand-in for Xamarin.Forms (own code, written from the callers): base objects, values, services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

[assembly: InternalsVisibleTo("Plugins")]

namespace Xamarin.Forms
{
	public abstract class BindableObject
	{
		object context;
		bool ownContext;
		List<(PropertyInfo Property, Binding Binding)> bindings;

		public object BindingContext
		{
			get { return context; }
			set { ownContext = value != null; SetContext(value); }
		}

		internal void Inherit(object value)
		{
			if (!ownContext)
				SetContext(value);
		}

		void SetContext(object value)
		{
			context = value;
			if (bindings != null)
				foreach (var b in bindings)
					Apply(b.Property, b.Binding);
			OnBindingContextChanged();
			foreach (var child in LogicalChildren)
				child.Inherit(value);
		}

		protected virtual void OnBindingContextChanged()
		{
		}

		internal virtual IEnumerable<BindableObject> LogicalChildren => Enumerable.Empty<BindableObject>();

		internal void AddBinding(PropertyInfo property, Binding binding)
		{
			(bindings ??= new List<(PropertyInfo, Binding)>()).Add((property, binding));
			if (context != null)
				Apply(property, binding);
		}

		void Apply(PropertyInfo property, Binding binding)
		{
			object value = context;
			if (!string.IsNullOrEmpty(binding.Path) && binding.Path != ".")
				foreach (var part in binding.Path.Split('.'))
				{
					if (value == null)
						break;
					var t = value.GetType();
					var p = Xaml.XamlLoader.Prop(t, part);
					value = p != null ? p.GetValue(value) : t.GetField(part)?.GetValue(value);
				}
			if (binding.Converter != null)
				value = binding.Converter.Convert(value, property.PropertyType, binding.ConverterParameter, CultureInfo.CurrentCulture);
			if (binding.StringFormat != null)
				value = string.Format(binding.StringFormat, value);
			property.SetValue(this, Xaml.XamlLoader.ConvertTo(value, property.PropertyType, null));
		}
	}

	public class Binding
	{
		public Binding()
		{
		}

		public Binding(string path)
		{
			Path = path;
		}

		public string Path { get; set; }
		public IValueConverter Converter { get; set; }
		public object ConverterParameter { get; set; }
		public string StringFormat { get; set; }
	}

	public interface IValueConverter
	{
		object Convert(object value, Type targetType, object parameter, CultureInfo culture);
		object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
	}

	public abstract class Element : BindableObject
	{
		Element parent;
		internal string XName;
		internal Dictionary<string, object> Names;

		public Guid Id { get; } = Guid.NewGuid();

		public Element Parent
		{
			get { return parent; }
			set
			{
				parent = value;
				if (value?.BindingContext != null)
					Inherit(value.BindingContext);
			}
		}

		public object FindByName(string name)
		{
			for (Element e = this; e != null; e = e.Parent)
				if (e.Names != null)
					return e.Names.TryGetValue(name, out var o) ? o : null;
			return null;
		}

		internal void Adopt(object child)
		{
			if (child is Element e)
				e.Parent = this;
		}

		internal void Disown(object child)
		{
			if (child is Element e && e.Parent == this)
				e.Parent = null;
		}
	}

	public static class NameScopeExtensions
	{
		public static T FindByName<T>(this Element element, string name)
		{
			return (T)element.FindByName(name);
		}
	}

	internal class ElementCollection<T> : Collection<T>
	{
		readonly Element owner;

		public ElementCollection(Element owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			owner.Adopt(item);
		}

		protected override void SetItem(int index, T item)
		{
			owner.Disown(this[index]);
			base.SetItem(index, item);
			owner.Adopt(item);
		}

		protected override void RemoveItem(int index)
		{
			owner.Disown(this[index]);
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			foreach (var item in this)
				owner.Disown(item);
			base.ClearItems();
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ContentPropertyAttribute : Attribute
	{
		public ContentPropertyAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}

	public struct Color
	{
		public Color(double r, double g, double b, double a)
		{
			R = r; G = g; B = b; A = a;
		}

		public Color(double r, double g, double b) : this(r, g, b, 1)
		{
		}

		public double R { get; }
		public double G { get; }
		public double B { get; }
		public double A { get; }

		public static readonly Color Default = new Color(-1, -1, -1, -1);
		public static readonly Color Transparent = new Color(1, 1, 1, 0);
		public static readonly Color White = new Color(1, 1, 1);
		public static readonly Color Black = new Color(0, 0, 0);
		public static readonly Color Gray = FromHex("#808080");
		public static readonly Color LightGray = FromHex("#D3D3D3");
		public static readonly Color Silver = FromHex("#C0C0C0");
		public static readonly Color Red = FromHex("#FF0000");
		public static readonly Color Green = FromHex("#008000");
		public static readonly Color Blue = FromHex("#0000FF");
		public static readonly Color Yellow = FromHex("#FFFF00");
		public static readonly Color Orange = FromHex("#FFA500");
		public static readonly Color Accent = FromHex("#3498DB");

		public static Color FromRgb(int r, int g, int b) => new Color(r / 255.0, g / 255.0, b / 255.0);
		public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);

		public static Color FromHex(string hex)
		{
			hex = hex.TrimStart('#');
			if (hex.Length <= 4)
				hex = string.Concat(hex.Select(c => new string(c, 2)));
			var v = uint.Parse(hex, NumberStyles.HexNumber);
			var a = hex.Length == 8 ? (v >> 24) & 0xFF : 0xFF;
			return new Color(((v >> 16) & 0xFF) / 255.0, ((v >> 8) & 0xFF) / 255.0, (v & 0xFF) / 255.0, a / 255.0);
		}

		public override string ToString() => $"[Color: A={A}, R={R}, G={G}, B={B}]";
	}

	public struct Thickness
	{
		public Thickness(double uniform) : this(uniform, uniform, uniform, uniform)
		{
		}

		public Thickness(double horizontal, double vertical) : this(horizontal, vertical, horizontal, vertical)
		{
		}

		public Thickness(double left, double top, double right, double bottom)
		{
			Left = left; Top = top; Right = right; Bottom = bottom;
		}

		public double Left { get; set; }
		public double Top { get; set; }
		public double Right { get; set; }
		public double Bottom { get; set; }

		public static implicit operator Thickness(double uniform) => new Thickness(uniform);
	}

	public enum GridUnitType
	{
		Absolute,
		Star,
		Auto
	}

	public struct GridLength
	{
		public GridLength(double value) : this(value, GridUnitType.Absolute)
		{
		}

		public GridLength(double value, GridUnitType type)
		{
			Value = value; GridUnitType = type;
		}

		public double Value { get; }
		public GridUnitType GridUnitType { get; }

		public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
		public static readonly GridLength Star = new GridLength(1, GridUnitType.Star);

		public static implicit operator GridLength(double value) => new GridLength(value);
	}

	public enum LayoutAlignment
	{
		Start,
		Center,
		End,
		Fill
	}

	public struct LayoutOptions
	{
		public LayoutOptions(LayoutAlignment alignment, bool expands)
		{
			Alignment = alignment; Expands = expands;
		}

		public LayoutAlignment Alignment { get; set; }
		public bool Expands { get; set; }

		public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
		public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
		public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
		public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
		public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
		public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
		public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
		public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);
	}

	[Flags]
	public enum FontAttributes
	{
		None = 0,
		Bold = 1,
		Italic = 2
	}

	public enum TextAlignment
	{
		Start,
		Center,
		End
	}

	public enum StackOrientation
	{
		Vertical,
		Horizontal
	}

	public enum ScrollOrientation
	{
		Vertical,
		Horizontal,
		Both
	}

	public enum Aspect
	{
		AspectFit,
		AspectFill,
		Fill
	}

	public class Keyboard
	{
		public static Keyboard Default { get; } = new Keyboard();
		public static Keyboard Chat { get; } = new Keyboard();
		public static Keyboard Email { get; } = new Keyboard();
		public static Keyboard Numeric { get; } = new Keyboard();
		public static Keyboard Plain { get; } = new Keyboard();
		public static Keyboard Telephone { get; } = new Keyboard();
		public static Keyboard Text { get; } = new Keyboard();
		public static Keyboard Url { get; } = new Keyboard();
	}

	public class Easing
	{
		public static readonly Easing Linear = new Easing();
		public static readonly Easing SinIn = new Easing();
		public static readonly Easing SinOut = new Easing();
		public static readonly Easing SinInOut = new Easing();
		public static readonly Easing CubicIn = new Easing();
		public static readonly Easing CubicOut = new Easing();
		public static readonly Easing CubicInOut = new Easing();
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(string oldTextValue, string newTextValue)
		{
			OldTextValue = oldTextValue;
			NewTextValue = newTextValue;
		}

		public string OldTextValue { get; }
		public string NewTextValue { get; }
	}

	public abstract class ImageSource : Element
	{
		public static ImageSource FromFile(string file) => new FileImageSource { File = file };
		public static ImageSource FromUri(Uri uri) => new UriImageSource { Uri = uri };
		public static ImageSource FromStream(Func<Stream> stream) => new StreamImageSource { Stream = _ => System.Threading.Tasks.Task.FromResult(stream()) };

		public static implicit operator ImageSource(string source)
		{
			return Uri.TryCreate(source, UriKind.Absolute, out var uri) && uri.Scheme.StartsWith("http") ? FromUri(uri) : FromFile(source);
		}

		public static implicit operator ImageSource(Uri uri) => FromUri(uri);
	}

	public sealed class FileImageSource : ImageSource
	{
		public string File { get; set; }

		public static implicit operator FileImageSource(string file) => new FileImageSource { File = file };

		public override string ToString() => File;
	}

	public sealed class UriImageSource : ImageSource
	{
		public Uri Uri { get; set; }
		public bool CachingEnabled { get; set; } = true;
		public TimeSpan CacheValidity { get; set; } = TimeSpan.FromDays(1);

		public override string ToString() => Uri?.ToString();
	}

	public sealed class StreamImageSource : ImageSource
	{
		public Func<CancellationToken, System.Threading.Tasks.Task<Stream>> Stream { get; set; }

		public override string ToString() => "(stream)";
	}

	[ContentProperty("Setters")]
	public sealed class Style
	{
		public Style()
		{
		}

		public Style(Type targetType)
		{
			TargetType = targetType;
		}

		public Type TargetType { get; set; }
		public Style BasedOn { get; set; }
		public IList<Setter> Setters { get; } = new List<Setter>();

		internal void ApplyTo(object target)
		{
			BasedOn?.ApplyTo(target);
			foreach (var s in Setters)
			{
				var p = Xaml.XamlLoader.Prop(target.GetType(), s.Property);
				if (p != null && p.CanWrite)
					p.SetValue(target, Xaml.XamlLoader.ConvertTo(s.Value, p.PropertyType, null));
			}
		}
	}

	public sealed class Setter
	{
		public string Property { get; set; }
		public object Value { get; set; }
	}

	public sealed class ResourceDictionary : Dictionary<string, object>
	{
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class DependencyAttribute : Attribute
	{
		public DependencyAttribute(Type implementorType)
		{
			Implementor = implementorType;
		}

		public Type Implementor { get; }
	}

	public static class DependencyService
	{
		static readonly object gate = new object();
		static readonly List<Type> registered = new List<Type>();
		static readonly List<Type> found = new List<Type>();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
		static readonly Dictionary<Type, Type> mapped = new Dictionary<Type, Type>();
		static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

		public static T Get<T>() where T : class
		{
			lock (gate)
			{
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
					if (scanned.Add(asm))
						found.AddRange(asm.GetCustomAttributes<DependencyAttribute>().Select(a => a.Implementor));
				if (!mapped.TryGetValue(typeof(T), out var impl))
					impl = Enumerable.Reverse(registered).Concat(found).FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
				if (impl == null)
					return null;
				if (!instances.TryGetValue(impl, out var o))
					instances[impl] = o = Activator.CreateInstance(impl, true);
				return (T)o;
			}
		}

		public static void Register<T>() where T : class
		{
			lock (gate)
				registered.Add(typeof(T));
		}

		public static void Register<T, TImpl>() where T : class where TImpl : class, T
		{
			lock (gate)
				mapped[typeof(T)] = typeof(TImpl);
		}
	}

	public static class Device
	{
		public const string Android = "Android";
		public const string iOS = "iOS";

		public static string RuntimePlatform { get; set; } = Android;

		public static void BeginInvokeOnMainThread(Action action)
		{
			UiLoop.Post(action);
		}

		public static void OpenUri(Uri uri)
		{
			Console.WriteLine("[open] " + uri);
		}

		public static T OnPlatform<T>(T iOS, T Android, T WinPhone)
		{
			return RuntimePlatform == Device.iOS ? iOS : RuntimePlatform == Device.Android ? Android : WinPhone;
		}
	}

	public static class Forms
	{
		public static bool IsInitialized { get; private set; }

		public static void Init()
		{
			UiLoop.Start();
			IsInitialized = true;
		}
	}
}
