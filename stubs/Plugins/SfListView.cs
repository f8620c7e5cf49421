// Stand-in for Syncfusion.SfListView.XForms (own code, written from the callers).
using System;
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
	public class SfListView : View, IItemsView
	{
		/// <summary>
		/// Here this is a plain property; in Syncfusion, ItemsSource is a bindable property.
		/// </summary>
		public IEnumerable ItemsSource { get; set; }
		public DataTemplate ItemTemplate { get; set; }
		public event EventHandler<ItemTappedEventArgs> ItemTapped;

		IEnumerable IItemsView.Items => ItemsSource;
		DataTemplate IItemsView.Template => ItemTemplate;

		void IItemsView.TapItem(object item)
		{
			ItemTapped?.Invoke(this, new ItemTappedEventArgs(item));
		}
	}

	public class ItemTappedEventArgs : EventArgs
	{
		public ItemTappedEventArgs(object itemData)
		{
			ItemData = itemData;
		}

		public object ItemData { get; }
	}
}
