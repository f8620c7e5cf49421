// Stand-in for Xamarin.Forms (own code, written from the callers): layouts.
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
	public abstract class Layout : View
	{
		public Thickness Padding { get; set; }
	}

	[ContentProperty("Children")]
	public abstract class Layout<T> : Layout where T : View
	{
		internal readonly ElementCollection<T> children;

		protected Layout()
		{
			children = new ElementCollection<T>(this);
		}

		public IList<T> Children => children;

		internal override IEnumerable<BindableObject> LogicalChildren => base.LogicalChildren.Concat(children);
	}

	public class StackLayout : Layout<View>
	{
		public StackOrientation Orientation { get; set; }
		public double Spacing { get; set; } = 6;
	}

	public sealed class RowDefinition
	{
		public GridLength Height { get; set; } = GridLength.Star;
	}

	public sealed class ColumnDefinition
	{
		public GridLength Width { get; set; } = GridLength.Star;
	}

	public sealed class RowDefinitionCollection : List<RowDefinition>
	{
	}

	public sealed class ColumnDefinitionCollection : List<ColumnDefinition>
	{
	}

	public interface IGridList<T> : IList<T> where T : View
	{
		void Add(View view, int left, int top);
		void Add(View view, int left, int right, int top, int bottom);
	}

	public class Grid : Layout<View>
	{
		readonly GridChildren gridChildren;

		public Grid()
		{
			gridChildren = new GridChildren(this);
		}

		public new IGridList<View> Children => gridChildren;
		public RowDefinitionCollection RowDefinitions { get; set; } = new RowDefinitionCollection();
		public ColumnDefinitionCollection ColumnDefinitions { get; set; } = new ColumnDefinitionCollection();
		public double RowSpacing { get; set; } = 6;
		public double ColumnSpacing { get; set; } = 6;

		public static void SetRow(BindableObject view, int value) => ((View)view).Row = value;
		public static void SetColumn(BindableObject view, int value) => ((View)view).Column = value;
		public static void SetRowSpan(BindableObject view, int value) => ((View)view).RowSpan = value;
		public static void SetColumnSpan(BindableObject view, int value) => ((View)view).ColumnSpan = value;
		public static int GetRow(BindableObject view) => ((View)view).Row;
		public static int GetColumn(BindableObject view) => ((View)view).Column;
		public static int GetRowSpan(BindableObject view) => ((View)view).RowSpan;
		public static int GetColumnSpan(BindableObject view) => ((View)view).ColumnSpan;

		sealed class GridChildren : System.Collections.ObjectModel.Collection<View>, IGridList<View>
		{
			public GridChildren(Grid grid) : base(grid.children)
			{
			}

			public void Add(View view, int left, int top)
			{
				SetColumn(view, left);
				SetRow(view, top);
				Add(view);
			}

			public void Add(View view, int left, int right, int top, int bottom)
			{
				SetColumn(view, left);
				SetColumnSpan(view, right - left);
				SetRow(view, top);
				SetRowSpan(view, bottom - top);
				Add(view);
			}
		}
	}

	[ContentProperty("Content")]
	public class ContentView : Layout
	{
		View content;

		public View Content
		{
			get { return content; }
			set { Disown(content); content = value; Adopt(value); }
		}

		internal override IEnumerable<BindableObject> LogicalChildren => content == null ? base.LogicalChildren : base.LogicalChildren.Append(content);
	}

	public class Frame : ContentView
	{
		public bool HasShadow { get; set; }
		public float CornerRadius { get; set; }
		public Color BorderColor { get; set; } = Color.Default;
	}

	[ContentProperty("Content")]
	public class ScrollView : Layout
	{
		View content;

		public ScrollOrientation Orientation { get; set; }

		public View Content
		{
			get { return content; }
			set { Disown(content); content = value; Adopt(value); }
		}

		internal override IEnumerable<BindableObject> LogicalChildren => content == null ? base.LogicalChildren : base.LogicalChildren.Append(content);
	}
}
