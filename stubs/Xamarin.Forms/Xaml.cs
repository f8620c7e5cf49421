// Stand-in for Xamarin.Forms (own code, written from the callers): XAML attributes and the run-time XAML loader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
	[Flags]
	public enum XamlCompilationOptions
	{
		Skip = 1,
		Compile = 2
	}

	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
	public sealed class XamlCompilationAttribute : Attribute
	{
		public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
		{
			XamlCompilationOptions = xamlCompilationOptions;
		}

		public XamlCompilationOptions XamlCompilationOptions { get; set; }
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
		static readonly Dictionary<string, Type> xTypes = new Dictionary<string, Type>
		{
			["String"] = typeof(string), ["Double"] = typeof(double), ["Int32"] = typeof(int), ["Boolean"] = typeof(bool),
			["Object"] = typeof(object), ["Single"] = typeof(float), ["Int64"] = typeof(long), ["Char"] = typeof(char),
			["Byte"] = typeof(byte), ["TimeSpan"] = typeof(TimeSpan), ["Uri"] = typeof(Uri), ["DateTime"] = typeof(DateTime), ["Decimal"] = typeof(decimal)
		};
		static readonly Dictionary<string, double> namedSizes = new Dictionary<string, double>
		{
			["Default"] = 14, ["Micro"] = 10, ["Small"] = 12, ["Medium"] = 16, ["Large"] = 20, ["Body"] = 16, ["Caption"] = 12, ["Header"] = 14, ["Subtitle"] = 16, ["Title"] = 24
		};

		readonly object root;
		readonly Assembly home;
		readonly List<ResourceDictionary> building;
		readonly Dictionary<string, object> names = new Dictionary<string, object>();

		XamlLoader(object root, Assembly home, List<ResourceDictionary> building)
		{
			this.root = root;
			this.home = home;
			this.building = building;
		}

		public static void Load(object view, Type callingType)
		{
			var loader = new XamlLoader(view, callingType.Assembly, new List<ResourceDictionary>());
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
				var snapshot = building.ToList();
				return new DataTemplate(() => new XamlLoader(root, home, snapshot).BuildScope(content));
			}
			object obj;
			var args = el.Element(XName.Get("Arguments", X));
			var text = el.HasElements ? null : el.Value.Trim();
			if (args != null)
				obj = Construct(type, args.Elements().Select(Build).ToArray());
			else if (!string.IsNullOrEmpty(text) && ContentProp(type) == null)
				return ConvertTo(text, type, s => ResolveType(s, el));
			else if (type == typeof(string))
				return "";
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
			var dictionary = obj as ResourceDictionary;
			if (dictionary != null)
				building.Add(dictionary);
			foreach (var attr in el.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace != X).OrderBy(a => a.Name.LocalName == "Style" ? 0 : 1))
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
					if (child.HasElements)
						foreach (var grandChild in child.Elements())
							Assign(obj, p, Build(grandChild), grandChild);
					else
						p.SetValue(obj, ConvertTo(child.Value.Trim(), p.PropertyType, s => ResolveType(s, child)));
				}
				else
					AddContent(obj, Build(child), child);
			}
			if (!el.HasElements && el.Value.Trim().Length > 0 && ContentProp(obj.GetType()) is PropertyInfo cp)
				cp.SetValue(obj, ConvertTo(el.Value.Trim(), cp.PropertyType, s => ResolveType(s, el)));
			if (dictionary != null)
				building.Remove(dictionary);
		}

		void AddContent(object obj, object value, XElement el)
		{
			if (obj is IDictionary dictionary)
			{
				dictionary[Key(el, value)] = value;
				return;
			}
			var cp = ContentProp(obj.GetType());
			if (cp != null)
				Assign(obj, cp, value, el);
			else if (obj is IList list)
				list.Add(value);
			else
				throw new XamlParseException(obj.GetType().Name + " has no content property for <" + el.Name.LocalName + ">");
		}

		static string Key(XElement el, object value)
		{
			var key = el.Attribute(XName.Get("Key", X))?.Value;
			if (key == null && value is Style style)
				key = style.TargetType.FullName;
			return key ?? throw new XamlParseException("Resource <" + el.Name.LocalName + "> has no x:Key");
		}

		void Assign(object obj, PropertyInfo p, object value, XElement el)
		{
			var current = p.CanRead ? p.GetValue(obj) : null;
			if (!(p.CanWrite && p.SetMethod.IsPublic && (value == null || p.PropertyType.IsInstanceOfType(value))))
			{
				if (current is IDictionary dictionary)
				{
					dictionary[Key(el, value)] = value;
					return;
				}
				if (current is IList list)
				{
					list.Add(value);
					return;
				}
			}
			p.SetValue(obj, ConvertTo(value, p.PropertyType, null));
		}

		void SetAttribute(object obj, string name, string value, XElement el)
		{
			if (name.Contains('.'))
			{
				var dot = name.LastIndexOf('.');
				var owner = ResolveType(name.Substring(0, dot), el);
				name = name.Substring(dot + 1);
				var setter = owner.GetMethod("Set" + name, BindingFlags.Public | BindingFlags.Static);
				if (setter != null)
				{
					var type = setter.GetParameters()[1].ParameterType;
					setter.Invoke(null, new[] { obj, ConvertTo(IsMarkup(value) ? Markup(value, el) : value, type, s => ResolveType(s, el)) });
					return;
				}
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
			if (IsMarkup(value))
			{
				v = Markup(value, el);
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
			var invoke = delegateType.GetMethod("Invoke").GetParameters();
			for (var t = root.GetType(); t != null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == method))
				{
					var d = Delegate.CreateDelegate(delegateType, root, m, false);
					if (d != null)
						return d;
					var mp = m.GetParameters();
					if (mp.Length > invoke.Length)
						continue;
					var ps = invoke.Select(p => Expression.Parameter(p.ParameterType)).ToArray();
					var call = Expression.Call(Expression.Constant(root), m, mp.Select((p, i) => Expression.Convert(ps[i], p.ParameterType)));
					return Expression.Lambda(delegateType, call, ps).Compile();
				}
			throw new XamlParseException("No method " + method + " on " + root.GetType().Name + " for the event handler");
		}

		static bool IsMarkup(string value) => value.StartsWith("{") && !value.StartsWith("{}");

		object Markup(string text, XElement el)
		{
			text = text.Trim();
			text = text.Substring(1, text.Length - 2).Trim();
			var space = text.IndexOfAny(new[] { ' ', ',' });
			var kind = space < 0 ? text : text.Substring(0, space);
			var positional = new List<string>();
			var named = new Dictionary<string, string>();
			if (space >= 0)
				foreach (var part in SplitArgs(text.Substring(space + 1)))
				{
					var eq = IndexAtDepth0(part, '=');
					if (eq < 0)
						positional.Add(Unquote(part));
					else
						named[part.Substring(0, eq).Trim()] = Unquote(part.Substring(eq + 1));
				}
			object Arg(string key) => named.TryGetValue(key, out var v) ? v : positional.FirstOrDefault();
			object Value(string v) => v != null && IsMarkup(v) ? Markup(v, el) : v;
			switch (kind.Contains(':') ? kind.Substring(kind.IndexOf(':') + 1) : kind)
			{
				case "Binding":
					return new Binding((string)Arg("Path"))
					{
						Converter = named.TryGetValue("Converter", out var c) ? (IValueConverter)Value(c) : null,
						ConverterParameter = named.TryGetValue("ConverterParameter", out var cp) ? Value(cp) : null,
						StringFormat = named.TryGetValue("StringFormat", out var f) ? f : null
					};
				case "StaticResource":
				case "DynamicResource":
					return Lookup((string)Arg("Key"));
				case "Null":
					return null;
				case "Type":
					return ResolveType((string)Arg("TypeName"), el);
				case "Static":
					var member = (string)Arg("Member");
					var dot = member.LastIndexOf('.');
					var type = ResolveType(member.Substring(0, dot), el);
					var field = member.Substring(dot + 1);
					return type.GetField(field, BindingFlags.Public | BindingFlags.Static)?.GetValue(null)
						?? type.GetProperty(field, BindingFlags.Public | BindingFlags.Static)?.GetValue(null);
			}
			throw new XamlParseException("Unknown markup extension {" + kind + "}");
		}

		static IEnumerable<string> SplitArgs(string text)
		{
			var sb = new StringBuilder();
			int depth = 0;
			bool quoted = false;
			foreach (var ch in text)
			{
				if (ch == '\'')
					quoted = !quoted;
				else if (!quoted && ch == '{')
					depth++;
				else if (!quoted && ch == '}')
					depth--;
				if (ch == ',' && depth == 0 && !quoted)
				{
					yield return sb.ToString().Trim();
					sb.Clear();
				}
				else
					sb.Append(ch);
			}
			if (sb.ToString().Trim().Length > 0)
				yield return sb.ToString().Trim();
		}

		static int IndexAtDepth0(string text, char c)
		{
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '{' || text[i] == '\'')
					return -1;
				if (text[i] == c)
					return i;
			}
			return -1;
		}

		static string Unquote(string v)
		{
			v = v.Trim();
			return v.Length >= 2 && v[0] == '\'' && v[v.Length - 1] == '\'' ? v.Substring(1, v.Length - 2) : v;
		}

		object Lookup(string key)
		{
			for (int i = building.Count - 1; i >= 0; i--)
				if (building[i].TryGetValue(key, out var v))
					return v;
			var own = (root as VisualElement)?.Resources ?? (root as Application)?.Resources;
			if (own != null && own.TryGetValue(key, out var o))
				return o;
			var app = Application.Current?.Resources;
			if (app != null && app.TryGetValue(key, out var a))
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
			if (ns == X && xTypes.TryGetValue(name.LocalName, out var xt))
				return xt;
			string clr = ns == XF ? "Xamarin.Forms" : ns.StartsWith("clr-namespace:") ? ns.Substring(14).Split(';')[0] : ns.StartsWith("using:") ? ns.Substring(6) : null;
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
			if (value == null)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value))
				return value;
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (type == typeof(string))
				return value is string ? value : value.ToString();
			var op = Implicit(type, value.GetType());
			if (op != null)
				return op.Invoke(null, new[] { value });
			if (value is string s)
				return FromString(s.Trim(), type, resolve);
			if (type.IsEnum)
				return Enum.ToObject(type, value);
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
				return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			return value;
		}

		static MethodInfo Implicit(Type to, Type from)
		{
			return to.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(from.GetMethods(BindingFlags.Public | BindingFlags.Static))
				.FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == to && m.GetParameters()[0].ParameterType.IsAssignableFrom(from));
		}

		static object FromString(string s, Type type, Func<string, Type> resolve)
		{
			var inv = CultureInfo.InvariantCulture;
			if (type == typeof(object))
				return s;
			if (type == typeof(bool))
				return bool.Parse(s);
			if (type.IsEnum)
				return Enum.Parse(type, s, true);
			if (type == typeof(double) && namedSizes.TryGetValue(s, out var size))
				return size;
			if (type == typeof(Color))
				return s.StartsWith("#") ? Color.FromHex(s) : typeof(Color).GetField(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase)?.GetValue(null) ?? throw new XamlParseException("Unknown colour " + s);
			if (type == typeof(Thickness))
			{
				var n = s.Split(',').Select(x => double.Parse(x, inv)).ToArray();
				return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
			}
			if (type == typeof(GridLength))
			{
				if (s.Equals("Auto", StringComparison.OrdinalIgnoreCase))
					return GridLength.Auto;
				if (s.EndsWith("*"))
					return new GridLength(s.Length == 1 ? 1 : double.Parse(s.TrimEnd('*'), inv), GridUnitType.Star);
				return new GridLength(double.Parse(s, inv));
			}
			if (type == typeof(LayoutOptions) || type == typeof(Keyboard))
				return (object)type.GetField(s, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) ?? type.GetProperty(s, BindingFlags.Public | BindingFlags.Static)?.GetValue(null)
					?? throw new XamlParseException("Unknown " + type.Name + " " + s);
			if (type == typeof(Type))
				return resolve(s);
			if (type == typeof(TimeSpan))
				return TimeSpan.Parse(s, inv);
			if (type == typeof(Uri))
				return new Uri(s, UriKind.RelativeOrAbsolute);
			if (typeof(IConvertible).IsAssignableFrom(type))
				return System.Convert.ChangeType(s, type, inv);
			throw new XamlParseException("Cannot convert \"" + s + "\" to " + type.Name);
		}
	}
}
