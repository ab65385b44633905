// Stands in for Infragistics.Win.ValueList: the items (a data value and its display text) a grid cell picks from.
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win
{
	public enum ValueListSortStyle { None, Ascending, Descending }
	public enum ValueListDisplayStyle { Default, DisplayText, DisplayTextAndPicture, Picture }

	public interface IValueList
	{
	}

	public class ValueListItem
	{
		private Appearance appearance = new Appearance();

		public ValueListItem(object dataValue, string displayText)
		{
			this.DataValue = dataValue;
			this.DisplayText = displayText;
		}

		public object DataValue { get; private set; }
		public string DisplayText { get; private set; }
		public Appearance Appearance { get { return this.appearance; } }

		public override string ToString()
		{
			return this.DisplayText;
		}
	}

	public class ValueListItemsCollection
	{
		private List<ValueListItem> items = new List<ValueListItem>();

		internal IList<ValueListItem> Items { get { return this.items; } }

		public ValueListItem Add(object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText);
			this.items.Add(item);
			return item;
		}
	}

	public class ValueList : IValueList
	{
		private ValueListItemsCollection items = new ValueListItemsCollection();

		public ValueListItemsCollection ValueListItems { get { return this.items; } }
		public ValueListSortStyle SortStyle { get; set; }
		public ValueListDisplayStyle DisplayStyle { get; set; }

		// The items in the order of SortStyle.
		internal IEnumerable<ValueListItem> SortedItems
		{
			get
			{
				IEnumerable<ValueListItem> items = this.items.Items;
				if (this.SortStyle == ValueListSortStyle.Ascending)
					return items.OrderBy(i => i.DisplayText);
				if (this.SortStyle == ValueListSortStyle.Descending)
					return items.OrderByDescending(i => i.DisplayText);
				return items;
			}
		}
	}
}
