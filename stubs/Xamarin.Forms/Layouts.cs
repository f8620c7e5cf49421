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
		readonly ElementCollection<T> children;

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

	public class Grid : Layout<View>
	{
		public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
		public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
		public double RowSpacing { get; set; } = 6;

		/// <summary>
		/// Any argument that is not a View throws InvalidCastException here, and the value is kept
		/// in a plain field; Xamarin.Forms stores it as an attached property on any BindableObject.
		/// </summary>
		public static void SetRow(BindableObject view, int value) => ((View)view).Row = value;
		public static void SetColumn(BindableObject view, int value) => ((View)view).Column = value;
	}

	[ContentProperty("Content")]
	public class ScrollView : Layout
	{
		View content;

		public View Content
		{
			get { return content; }
			set { Disown(content); content = value; Adopt(value); }
		}

		internal override IEnumerable<BindableObject> LogicalChildren => content == null ? base.LogicalChildren : base.LogicalChildren.Append(content);
	}
}
