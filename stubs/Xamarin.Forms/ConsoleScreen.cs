// Stand-in for Xamarin.Forms (own code, written from the callers): the console in the place of the renderer and the touch screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Xamarin.Forms
{
	public static class ConsoleScreen
	{
		public static string Render() => UiLoop.Run(RenderNow);

		public static void Run()
		{
			Console.Out.Write(Render());
			string line;
			while ((line = Console.In.ReadLine()) != null && Execute(line))
			{
			}
		}

		public static bool Execute(string line)
		{
			var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
				return true;
			var rest = parts.Length > 1 ? parts[1].Trim() : "";
			if (parts[0] == "quit")
				return false;
			Console.Out.WriteLine("> " + line.Trim());
			UiLoop.Run(() => Command(parts[0], rest));
			Console.Out.Write(Render());
			return true;
		}

		internal static string Ask(string prompt, string[] buttons)
		{
			Console.Out.WriteLine(prompt + " " + string.Join(" ", buttons.Select(b => "[" + b + "]")));
			return Console.In.ReadLine()?.Trim();
		}

		static void Command(string command, string rest)
		{
			var words = rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			switch (command)
			{
				case "tap":
					Tap(rest);
					break;
				case "type":
					var name = rest.Split(' ')[0];
					if (Find(e => e is InputView && (e.XName == name || ((InputView)e).Placeholder == name)) is InputView input)
						input.Text = rest.Substring(name.Length).Trim();
					else
						NoSuch(name);
					break;
				case "pick":
					if (words.Length > 1 && Find(e => e is Picker && e.XName == words[0]) is Picker picker)
					{
						var index = int.Parse(words[1]);
						if (index < -1 || index >= picker.Shown.Count)
							Console.Out.WriteLine("no such item: " + words[1]);
						else
							picker.SelectedIndex = index;
					}
					else
						NoSuch(words.FirstOrDefault());
					break;
				case "item":
				case "action":
					if (words.Length > 1 && Find(e => e is IItemsView && e.XName == words[0]) is IItemsView list)
					{
						var item = list.Items?.Cast<object>().ElementAtOrDefault(int.Parse(words[1]));
						if (item == null)
							Console.Out.WriteLine("no such item: " + words[1]);
						else if (command == "item")
							list.TapItem(item);
						else if (Cell(list, item) is Cell cell && cell.ContextActions.FirstOrDefault(m => m.Text == (words.Length > 2 ? words[2] : "")) is MenuItem menu)
							menu.SendClicked();
						else
							Console.Out.WriteLine("no such action: " + (words.Length > 2 ? words[2] : ""));
					}
					else
						NoSuch(words.FirstOrDefault());
					break;
				case "open":
					var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
						.FirstOrDefault(t => (t.Name == rest || t.FullName == rest) && typeof(Page).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null);
					if (type == null)
						Console.Out.WriteLine("no such page: " + rest);
					else
						ShownPages().Last().Navigation.PushAsync((Page)Activator.CreateInstance(type));
					break;
				case "back":
					Back();
					break;
				default:
					Console.Out.WriteLine("unknown command: " + command);
					break;
			}
		}

		static void NoSuch(string name)
		{
			Console.Out.WriteLine("no such element: " + name);
		}

		static void Back()
		{
			var app = Application.Current;
			var nav = ShownPages().OfType<NavigationPage>().LastOrDefault(n => n.Stack.Count > 1);
			if (nav != null)
				nav.Proxy.PopAsync();
			else if (app.ModalStack.Count > 0)
				app.Proxy.PopModalAsync();
			else if (app.PushStack.Count > 0)
				app.Proxy.PopAsync();
			else
				Console.Out.WriteLine("nothing to go back to");
		}

		static List<Page> ShownPages()
		{
			var pages = new List<Page>();
			for (var p = Application.Current?.TopPage; p != null; p = Application.Shown(p))
				pages.Add(p);
			return pages;
		}

		static void Tap(string target)
		{
			var all = Visible(Application.Current?.TopPage).ToList();
			var parents = new Dictionary<Element, Element>();
			foreach (var e in all)
				foreach (var c in Children(e).Where(c => c != null))
					parents[c] = e;
			var named = all.FirstOrDefault(e => e.XName == target);
			if (named != null)
			{
				if (!Activate(named))
					Console.Out.WriteLine("not tappable: " + target);
				return;
			}
			foreach (var comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
				foreach (var e in all)
				{
					if (e is IMultiPage multi && multi.Pages.FirstOrDefault(p => string.Equals(p.Title, target, comparison)) is Page tab)
					{
						multi.Current = tab;
						return;
					}
					if (string.Equals(Text(e), target, comparison) && (e is Button || e is Label))
						for (Element a = e; a != null; a = parents.TryGetValue(a, out var up) ? up : null)
							if (Activate(a))
								return;
				}
			NoSuch(target);
		}

		static bool Activate(Element e)
		{
			if (e is Button b)
			{
				b.SendClicked();
				return true;
			}
			var taps = (e as View)?.GestureRecognizers.ToList();
			if (taps == null || taps.Count == 0)
				return false;
			foreach (var t in taps)
				t.SendTapped((View)e);
			return true;
		}

		static Element Find(Func<Element, bool> match) => Visible(Application.Current?.TopPage).FirstOrDefault(match);

		static IEnumerable<Element> Visible(Element e)
		{
			if (e == null || e is VisualElement v && !v.IsVisible)
				yield break;
			yield return e;
			foreach (var c in Children(e))
				foreach (var d in Visible(c))
					yield return d;
		}

		static IEnumerable<Element> Children(Element e)
		{
			switch (e)
			{
				case NavigationPage n: return new[] { n.CurrentPage };
				case MasterDetailPage m: return new[] { m.Master, m.Detail };
				case IMultiPage mp: return new[] { mp.Current };
				case Layout<View> l: return l.Children;
			}
			var content = e.GetType().GetProperty("Content")?.GetValue(e) as Element;
			return content == null ? new Element[0] : new[] { content };
		}

		static Cell Cell(IItemsView list, object item)
		{
			var content = list.Template?.CreateContent();
			if (content is BindableObject b)
				b.BindingContext = item;
			return content as Cell;
		}

		static string Text(Element e)
		{
			switch (e)
			{
				case Page p: return p.Title;
				case Label l: return l.Text;
				case Button b: return b.Text;
				case InputView i: return i.Text;
			}
			return null;
		}

		static string RenderNow()
		{
			var sb = new StringBuilder();
			if (Application.Current?.TopPage == null)
				sb.AppendLine("(no page)");
			else
				Render(Application.Current.TopPage, 0, sb);
			return sb.ToString();
		}

		static void Render(Element e, int depth, StringBuilder sb)
		{
			if (e == null || e is VisualElement v && !v.IsVisible)
				return;
			var indent = new string(' ', depth * 2);
			sb.Append(indent).Append(e.GetType().Name);
			if (e.XName != null)
				sb.Append(" #").Append(e.XName);
			var text = Text(e);
			if (text != null)
				sb.Append(" \"").Append(text).Append('"');
			if (e is Page page && page.BackgroundImage != null)
				sb.Append(' ').Append(page.BackgroundImage);
			if (e is InputView input && input.Text == null && input.Placeholder != null)
				sb.Append(" (").Append(input.Placeholder).Append(')');
			if (e is Image image && image.Source != null)
				sb.Append(' ').Append(image.Source);
			if (e is WebView web && web.Source != null)
				sb.Append(' ').Append(web.Source);
			if (e is View view && view.GestureRecognizers.Any())
				sb.Append(" (tap)");
			sb.AppendLine();
			if (e is IMultiPage multi)
				sb.Append(indent).Append("  tabs:").AppendLine(string.Concat(multi.Pages.Select((p, i) => " [" + i + "] " + p.Title + (p == multi.Current ? "*" : ""))));
			if (e is Picker picker)
			{
				var i = 0;
				foreach (var item in picker.Shown)
					sb.Append(indent).Append("  [").Append(i).Append("] ").Append(item).AppendLine(i++ == picker.SelectedIndex ? " *" : "");
			}
			if (e is IItemsView list && list.Items != null)
			{
				var i = 0;
				foreach (var item in list.Items)
					sb.Append(indent).Append("  [").Append(i++).Append("] ").AppendLine(ItemText(list, item));
			}
			foreach (var c in Children(e))
				Render(c, depth + 1, sb);
		}

		static string ItemText(IItemsView list, object item)
		{
			var content = list.Template?.CreateContent();
			if (content is BindableObject b)
				b.BindingContext = item;
			var root = content is ViewCell cell ? cell.View : content as Element;
			var texts = Visible(root).Select(Text).Where(t => !string.IsNullOrEmpty(t)).ToList();
			return texts.Count > 0 ? string.Join(" | ", texts) : item?.ToString();
		}
	}
}
