// Stand-in for Xamarin.Forms (own code, written from the callers): application, pages and navigation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
	public class Application : Element
	{
		Page mainPage;
		bool updatePosted;
		List<Page> shown = new List<Page>();
		internal readonly List<Page> PushStack = new List<Page>();
		internal readonly List<Page> ModalStack = new List<Page>();
		internal readonly NavigationProxy Proxy;

		public Application()
		{
			Current = this;
			Proxy = new NavigationProxy(this, null);
			UiLoop.Post(OnStart);
		}

		public static Application Current { get; set; }

		public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

		public Page MainPage
		{
			get { return mainPage; }
			set
			{
				mainPage = value;
				PushStack.Clear();
				ModalStack.Clear();
				Changed();
			}
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnSleep()
		{
		}

		protected virtual void OnResume()
		{
		}

		internal Page TopPage => ModalStack.LastOrDefault() ?? PushStack.LastOrDefault() ?? mainPage;

		internal void Changed()
		{
			if (updatePosted)
				return;
			updatePosted = true;
			UiLoop.Post(UpdateShown);
		}

		void UpdateShown()
		{
			updatePosted = false;
			var now = new List<Page>();
			for (var p = TopPage; p != null; )
			{
				now.Add(p);
				p = Shown(p);
				if (p is MasterDetailPage md && md.Master != null)
					now.Add(md.Master);
			}
			var old = shown;
			shown = now;
			foreach (var p in old.Where(p => !now.Contains(p)))
				p.SendDisappearing();
			foreach (var p in now.Where(p => !old.Contains(p)))
				p.SendAppearing();
		}

		internal static Page Shown(Page page)
		{
			switch (page)
			{
				case NavigationPage n: return n.CurrentPage;
				case MasterDetailPage m: return m.Detail;
				case IMultiPage mp: return mp.Current;
				default: return null;
			}
		}
	}

	public interface INavigation
	{
		IReadOnlyList<Page> NavigationStack { get; }
		IReadOnlyList<Page> ModalStack { get; }
		Task PushAsync(Page page);
		Task<Page> PopAsync();
		Task PopToRootAsync();
		Task PushModalAsync(Page page);
		Task<Page> PopModalAsync();
	}

	internal sealed class NavigationProxy : INavigation
	{
		readonly Application app;
		readonly NavigationPage owner;

		public NavigationProxy(Application app, NavigationPage owner)
		{
			this.app = app;
			this.owner = owner;
		}

		Application App => app ?? Application.Current;
		List<Page> Stack => owner != null ? owner.Stack : App.PushStack;

		public IReadOnlyList<Page> NavigationStack => owner != null ? owner.Stack.ToList() : new[] { App.MainPage }.Concat(App.PushStack).ToList();
		public IReadOnlyList<Page> ModalStack => App.ModalStack.ToList();

		/// <summary>
		/// Every navigation call here changes the lists at once and returns an already completed
		/// task; in Xamarin.Forms the task completes only after the platform has finished the
		/// navigation.
		/// </summary>
		public Task PushAsync(Page page)
		{
			Stack.Add(page);
			if (owner != null)
				owner.Adopt(page);
			App.Changed();
			return Task.CompletedTask;
		}

		public Task<Page> PopAsync()
		{
			var min = owner != null ? 1 : 0;
			if (Stack.Count <= min)
				return Task.FromResult<Page>(null);
			var page = Stack[Stack.Count - 1];
			RemovePage(page);
			return Task.FromResult(page);
		}

		public Task PopToRootAsync()
		{
			var min = owner != null ? 1 : 0;
			while (Stack.Count > min)
				RemovePage(Stack[Stack.Count - 1]);
			return Task.CompletedTask;
		}

		public Task PushModalAsync(Page page)
		{
			App.ModalStack.Add(page);
			App.Changed();
			return Task.CompletedTask;
		}

		/// <summary>
		/// An empty modal stack gives a null page in this stub, unlike Xamarin.Forms, which throws
		/// InvalidOperationException.
		/// </summary>
		public Task<Page> PopModalAsync()
		{
			var page = App.ModalStack.LastOrDefault();
			if (page != null)
				App.ModalStack.Remove(page);
			App.Changed();
			return Task.FromResult(page);
		}

		void RemovePage(Page page)
		{
			Stack.Remove(page);
			owner?.Disown(page);
			App.Changed();
		}
	}

	public class Page : VisualElement
	{
		internal bool HasNavigationBar = true;

		public string Title { get; set; }
		public ImageSource BackgroundImage { get; set; }

		protected virtual void OnAppearing()
		{
		}

		protected virtual void OnDisappearing()
		{
		}

		/// <summary>
		/// Only the overridable method runs here; Xamarin.Forms also raises the Appearing (and,
		/// below, Disappearing) event and skips repeated calls.
		/// </summary>
		internal void SendAppearing()
		{
			OnAppearing();
		}

		internal void SendDisappearing()
		{
			OnDisappearing();
		}

		/// <summary>
		/// The alert is answered through ConsoleScreen.Ask before the task is returned, instead of
		/// a platform dialog whose task completes when the user taps a button.
		/// </summary>
		public Task DisplayAlert(string title, string message, string cancel)
		{
			ConsoleScreen.Ask("[alert] " + title + ": " + message, new[] { cancel });
			return Task.CompletedTask;
		}

		public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
		{
			return Task.FromResult(ConsoleScreen.Ask("[alert] " + title + ": " + message, new[] { accept, cancel }) == accept);
		}

		public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
		{
			var all = (buttons ?? new string[0]).Concat(new[] { destruction, cancel }).Where(b => b != null).ToArray();
			return Task.FromResult(ConsoleScreen.Ask("[action sheet] " + title, all) ?? cancel);
		}
	}

	[ContentProperty("Content")]
	public class ContentPage : Page
	{
		View content;

		public View Content
		{
			get { return content; }
			set { Disown(content); content = value; Adopt(value); }
		}

		internal override IEnumerable<BindableObject> LogicalChildren => content == null ? base.LogicalChildren : base.LogicalChildren.Append(content);
	}

	public class NavigationPage : Page
	{
		internal readonly List<Page> Stack = new List<Page>();
		internal readonly NavigationProxy Proxy;

		public NavigationPage()
		{
			Proxy = new NavigationProxy(null, this);
		}

		public NavigationPage(Page root) : this()
		{
			Stack.Add(root);
			Adopt(root);
		}

		public Color BarBackgroundColor { get; set; } = Color.Default;
		public Color BarTextColor { get; set; } = Color.Default;
		public Page CurrentPage => Stack.LastOrDefault();

		public static void SetHasNavigationBar(BindableObject page, bool value) => ((Page)page).HasNavigationBar = value;

		internal override IEnumerable<BindableObject> LogicalChildren => Stack;
	}

	public class MasterDetailPage : Page
	{
		Page master, detail;

		public Page Master
		{
			get { return master; }
			set { Disown(master); master = value; Adopt(value); Application.Current?.Changed(); }
		}

		public Page Detail
		{
			get { return detail; }
			set { Disown(detail); detail = value; Adopt(value); Application.Current?.Changed(); }
		}

		public bool IsPresented { get; set; }

		internal override IEnumerable<BindableObject> LogicalChildren => new[] { master, detail }.Where(p => p != null);
	}

	internal interface IMultiPage
	{
		Page Current { get; set; }
		IEnumerable<Page> Pages { get; }
	}

	[ContentProperty("Children")]
	public abstract class MultiPage<T> : Page, IMultiPage where T : Page
	{
		readonly ElementCollection<T> children;
		T current;

		protected MultiPage()
		{
			children = new ElementCollection<T>(this);
		}

		public IList<T> Children => children;

		public T CurrentPage
		{
			get { return current ?? children.FirstOrDefault(); }
			set
			{
				if (current == value)
					return;
				current = value;
				OnCurrentPageChanged();
				Application.Current?.Changed();
			}
		}

		protected virtual void OnCurrentPageChanged()
		{
		}

		Page IMultiPage.Current { get => CurrentPage; set => CurrentPage = (T)value; }
		IEnumerable<Page> IMultiPage.Pages => children;

		internal override IEnumerable<BindableObject> LogicalChildren => children;
	}

	public class CarouselPage : MultiPage<ContentPage>
	{
	}

	public class TabbedPage : MultiPage<Page>
	{
	}
}
