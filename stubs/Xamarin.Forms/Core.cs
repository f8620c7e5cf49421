// Stand-in for Xamarin.Forms (own code, written from the callers): base objects, values, services.
using System;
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
			foreach (var child in LogicalChildren)
				child.Inherit(value);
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
			if (value != null && binding.Path != ".")
				value = Xaml.XamlLoader.Prop(value.GetType(), binding.Path).GetValue(value);
			property.SetValue(this, Xaml.XamlLoader.ConvertTo(value, property.PropertyType, null));
		}
	}

	public class Binding
	{
		public Binding(string path)
		{
			Path = path;
		}

		public string Path { get; set; }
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

	/// <summary>
	/// Clearing unsets each child's Parent, but Remove and RemoveAt leave it set in this stub,
	/// unlike Xamarin.Forms, where removing a child clears its Parent.
	/// </summary>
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

		/// <summary>
		/// Reads only the low six hex digits as red, green and blue with alpha 1, so "#80FF0000"
		/// gives opaque red and "#FFF" gives blue; Xamarin.Forms also accepts #RGB, #ARGB and
		/// #AARRGGBB and keeps their alpha.
		/// </summary>
		public static Color FromHex(string hex)
		{
			var v = uint.Parse(hex.TrimStart('#'), NumberStyles.HexNumber);
			return new Color(((v >> 16) & 0xFF) / 255.0, ((v >> 8) & 0xFF) / 255.0, (v & 0xFF) / 255.0);
		}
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
	}

	public enum GridUnitType
	{
		Star,
		Auto
	}

	public struct GridLength
	{
		public GridLength(double value, GridUnitType type)
		{
			Value = value; GridUnitType = type;
		}

		public double Value { get; }
		public GridUnitType GridUnitType { get; }

		public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
		public static readonly GridLength Star = new GridLength(1, GridUnitType.Star);
	}

	public enum LayoutAlignment
	{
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

		public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
		public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
		public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
		public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
	}

	public enum StackOrientation
	{
		Vertical,
		Horizontal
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

	public abstract class ImageSource
	{
		public static ImageSource FromFile(string file) => new FileImageSource { File = file };
		public static ImageSource FromUri(Uri uri) => new UriImageSource { Uri = uri };
		public static ImageSource FromStream(Func<Stream> stream) => new StreamImageSource { Stream = _ => System.Threading.Tasks.Task.FromResult(stream()) };

		public static implicit operator ImageSource(string source)
		{
			return Uri.TryCreate(source, UriKind.Absolute, out var uri) && uri.Scheme.StartsWith("http") ? FromUri(uri) : FromFile(source);
		}
	}

	public sealed class FileImageSource : ImageSource
	{
		public string File { get; set; }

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

	/// <summary>
	/// Keeps only a target type, with no setters, triggers or base style, unlike a Xamarin.Forms
	/// Style.
	/// </summary>
	public sealed class Style
	{
		public Type TargetType { get; set; }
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
		static readonly List<Type> found = new List<Type>();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
		static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

		public static T Get<T>() where T : class
		{
			lock (gate)
			{
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
					if (scanned.Add(asm))
						found.AddRange(asm.GetCustomAttributes<DependencyAttribute>().Select(a => a.Implementor));
				var impl = found.FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
				if (impl == null)
					return null;
				if (!instances.TryGetValue(impl, out var o))
					instances[impl] = o = Activator.CreateInstance(impl, true);
				return (T)o;
			}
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

		/// <summary>
		/// Prints the address instead of opening it, which Xamarin.Forms does through the platform.
		/// </summary>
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
		public static void Init()
		{
			UiLoop.Start();
		}
	}
}
