// Stand-in for Xamarin.Forms (own code, written from the callers): XAML attributes and the run-time XAML loader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
	[Flags]
	public enum XamlCompilationOptions
	{
		Compile = 2
	}

	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
	public sealed class XamlCompilationAttribute : Attribute
	{
		/// <summary>
		/// The options are ignored here; Xamarin.Forms keeps them in a XamlCompilationOptions
		/// property.
		/// </summary>
		public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
		{
		}
	}

	public class XamlParseException : Exception
	{
		public XamlParseException(string message) : base(message)
		{
		}
	}

	public static class Extensions
	{
		public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
		{
			XamlLoader.Load(view, callingType);
			return view;
		}
	}

	internal sealed class XamlLoader
	{
		const string X = "http://schemas.microsoft.com/winfx/2009/xaml";
		const string XF = "http://xamarin.com/schemas/2014/forms";
		static readonly Dictionary<Assembly, Dictionary<string, string>> sources = new Dictionary<Assembly, Dictionary<string, string>>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		readonly object root;
		readonly Assembly home;
		readonly Dictionary<string, object> names = new Dictionary<string, object>();

		XamlLoader(object root, Assembly home)
		{
			this.root = root;
			this.home = home;
		}

		public static void Load(object view, Type callingType)
		{
			var loader = new XamlLoader(view, callingType.Assembly);
			if (view is Element e)
				e.Names = loader.names;
			loader.Fill(view, XElement.Parse(Source(callingType)));
		}

		static string Source(Type type)
		{
			lock (sources)
			{
				if (!sources.TryGetValue(type.Assembly, out var map))
				{
					sources[type.Assembly] = map = new Dictionary<string, string>();
					foreach (var name in type.Assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
						using (var reader = new StreamReader(type.Assembly.GetManifestResourceStream(name)))
						{
							var text = reader.ReadToEnd();
							var cls = XElement.Parse(text).Attribute(XName.Get("Class", X))?.Value;
							if (cls != null)
								map[cls] = text;
						}
				}
				if (map.TryGetValue(type.FullName, out var xaml))
					return xaml;
			}
			throw new XamlParseException("No embedded XAML with x:Class=\"" + type.FullName + "\"");
		}

		object Build(XElement el)
		{
			var type = ResolveType(el.Name);
			if (type == typeof(DataTemplate))
			{
				var content = el.Elements().FirstOrDefault();
				return new DataTemplate(() => new XamlLoader(root, home).BuildScope(content));
			}
			object obj;
			var args = el.Element(XName.Get("Arguments", X));
			var text = el.HasElements ? null : el.Value.Trim();
			if (args != null)
				obj = Construct(type, args.Elements().Select(Build).ToArray());
			else if (!string.IsNullOrEmpty(text))
				return ConvertTo(text, type, null);
			else
				obj = Activator.CreateInstance(type);
			Fill(obj, el);
			return obj;
		}

		object BuildScope(XElement el)
		{
			var obj = Build(el);
			if (obj is Element e)
				e.Names = names;
			return obj;
		}

		static object Construct(Type type, object[] args)
		{
			foreach (var ctor in type.GetConstructors())
			{
				var ps = ctor.GetParameters();
				if (ps.Length == args.Length && ps.Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok))
					return ctor.Invoke(args);
			}
			throw new XamlParseException("No constructor of " + type.Name + " takes the x:Arguments given");
		}

		void Fill(object obj, XElement el)
		{
			var name = el.Attribute(XName.Get("Name", X))?.Value;
			if (name != null)
			{
				names[name] = obj;
				if (obj is Element e)
					e.XName = name;
			}
			foreach (var attr in el.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace != X))
				SetAttribute(obj, attr.Name.LocalName, attr.Value, el);
			foreach (var child in el.Elements())
			{
				var local = child.Name.LocalName;
				if (child.Name.Namespace == X && local == "Arguments")
					continue;
				if (local.Contains('.'))
				{
					var p = Prop(obj.GetType(), local.Substring(local.LastIndexOf('.') + 1));
					if (p == null)
						throw new XamlParseException("No property " + local + " on " + obj.GetType().Name);
					foreach (var grandChild in child.Elements())
						Assign(obj, p, Build(grandChild));
				}
				else
					AddContent(obj, Build(child), child);
			}
		}

		void AddContent(object obj, object value, XElement el)
		{
			if (obj is IDictionary dictionary)
			{
				dictionary[el.Attribute(XName.Get("Key", X))?.Value ?? throw new XamlParseException("Resource <" + el.Name.LocalName + "> has no x:Key")] = value;
				return;
			}
			var cp = ContentProp(obj.GetType());
			if (cp == null)
				throw new XamlParseException(obj.GetType().Name + " has no content property for <" + el.Name.LocalName + ">");
			Assign(obj, cp, value);
		}

		static void Assign(object obj, PropertyInfo p, object value)
		{
			if (p.CanWrite && p.SetMethod.IsPublic && p.PropertyType.IsInstanceOfType(value))
				p.SetValue(obj, value);
			else
				((IList)p.GetValue(obj)).Add(value);
		}

		void SetAttribute(object obj, string name, string value, XElement el)
		{
			if (name.Contains('.'))
			{
				var dot = name.LastIndexOf('.');
				var setter = ResolveType(name.Substring(0, dot), el).GetMethod("Set" + name.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static);
				setter.Invoke(null, new[] { obj, ConvertTo(value, setter.GetParameters()[1].ParameterType, null) });
				return;
			}
			var ev = obj.GetType().GetEvent(name);
			if (ev != null)
			{
				ev.AddEventHandler(obj, Handler(ev.EventHandlerType, value));
				return;
			}
			var p = Prop(obj.GetType(), name);
			if (p == null)
				throw new XamlParseException("No property or event " + name + " on " + obj.GetType().Name);
			object v = value;
			if (value.StartsWith("{"))
			{
				v = Markup(value);
				if (v is Binding binding)
				{
					((BindableObject)obj).AddBinding(p, binding);
					return;
				}
			}
			p.SetValue(obj, ConvertTo(v, p.PropertyType, s => ResolveType(s, el)));
		}

		Delegate Handler(Type delegateType, string method)
		{
			return root.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == method)
				.Select(m => Delegate.CreateDelegate(delegateType, root, m, false)).FirstOrDefault(d => d != null)
				?? throw new XamlParseException("No method " + method + " on " + root.GetType().Name + " for the event handler");
		}

		/// <summary>
		/// Only Binding and StaticResource with a single space-separated argument are understood,
		/// so a form such as Path=Name becomes the binding path itself. Xamarin.Forms supports more
		/// markup extensions and their named options.
		/// </summary>
		static object Markup(string text)
		{
			var parts = text.Trim('{', '}').Split(' ');
			switch (parts[0])
			{
				case "Binding":
					return new Binding(parts[1]);
				case "StaticResource":
					return Lookup(parts[1]);
			}
			throw new XamlParseException("Unknown markup extension " + text);
		}

		/// <summary>
		/// Only the application's resources are searched here; Xamarin.Forms first walks up the
		/// element tree through each element's own resources.
		/// </summary>
		static object Lookup(string key)
		{
			if (Application.Current.Resources.TryGetValue(key, out var a))
				return a;
			throw new XamlParseException("StaticResource not found for key " + key);
		}

		Type ResolveType(string name, XElement el)
		{
			var colon = name.IndexOf(':');
			var ns = colon < 0 ? el.GetDefaultNamespace() : el.GetNamespaceOfPrefix(name.Substring(0, colon));
			return ResolveType((ns ?? XNamespace.None) + name.Substring(colon + 1));
		}

		Type ResolveType(XName name)
		{
			var ns = name.NamespaceName;
			string clr = ns == XF ? "Xamarin.Forms" : ns.StartsWith("clr-namespace:") ? ns.Substring(14) : null;
			if (clr == null)
				throw new XamlParseException("Unknown xmlns " + ns + " for <" + name.LocalName + ">");
			return FindType(clr + "." + name.LocalName) ?? throw new XamlParseException("Type " + clr + "." + name.LocalName + " not found");
		}

		Type FindType(string fullName)
		{
			lock (types)
			{
				if (types.TryGetValue(fullName, out var cached))
					return cached;
				var t = home.GetType(fullName) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(x => x != null);
				if (t == null)
					foreach (var r in home.GetReferencedAssemblies())
						if ((t = Assembly.Load(r).GetType(fullName)) != null)
							break;
				if (t != null)
					types[fullName] = t;
				return t;
			}
		}

		internal static PropertyInfo Prop(Type type, string name)
		{
			for (var t = type; t != null; t = t.BaseType)
			{
				var p = t.GetProperty(name, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
				if (p != null)
					return p;
			}
			return null;
		}

		static PropertyInfo ContentProp(Type type)
		{
			for (var t = type; t != null; t = t.BaseType)
			{
				var a = t.GetCustomAttribute<ContentPropertyAttribute>(false);
				if (a != null)
					return Prop(type, a.Name);
			}
			return null;
		}

		internal static object ConvertTo(object value, Type type, Func<string, Type> resolve)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			if (type == typeof(string))
				return value.ToString();
			return FromString((string)value, type, resolve);
		}

		static object FromString(string s, Type type, Func<string, Type> resolve)
		{
			var inv = CultureInfo.InvariantCulture;
			if (type.IsEnum)
				return Enum.Parse(type, s, true);
			// Only named static Color fields are accepted here; Xamarin.Forms also parses hex
			// strings such as #FF0000.
			if (type == typeof(Color))
				return typeof(Color).GetField(s, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) ?? throw new XamlParseException("Unknown colour " + s);
			if (type == typeof(Thickness))
			{
				// With four values, this stub builds the Thickness from the first two and drops
				// the rest. Xamarin.Forms reads four values as left, top, right and bottom.
				var n = s.Split(',').Select(x => double.Parse(x, inv)).ToArray();
				return n.Length == 1 ? new Thickness(n[0]) : new Thickness(n[0], n[1]);
			}
			if (type == typeof(GridLength))
				return s == "Auto" ? GridLength.Auto : GridLength.Star;
			if (type == typeof(LayoutOptions))
				return typeof(LayoutOptions).GetField(s, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) ?? throw new XamlParseException("Unknown LayoutOptions " + s);
			if (type == typeof(Type))
				return resolve(s);
			return System.Convert.ChangeType(s, type, inv);
		}
	}
}
