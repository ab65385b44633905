// Stands in for Infragistics.Win.UltraWinListView: a list view of items with a value (the main column) and sub-item
// values per sub-item column, columns ordered for the details and tiles views, item and view settings. Each change
// raises PropertyChanged with the chain of changes that led to it (a column's, a collection's, the list view's). It
// shows itself as a WinForms list view in details view. Also Infragistics.Win's PropertyChanged event.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	public class PropertyChangedEventArgs : EventArgs
	{
		public PropertyChangedEventArgs(PropChangeInfo changeInfo)
		{
			this.ChangeInfo = changeInfo;
		}

		public PropChangeInfo ChangeInfo { get; private set; }
	}

	public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);
}

namespace Infragistics.Win.UltraWinListView
{
	public enum UltraListViewStyle { Details, List, Icons, Thumbnails, Tiles }
	public enum CheckBoxStyle { None, CheckBox, TriStateCheckBox, RadioButton }
	public enum PropertyIds { Items, SubItemColumns, MainColumn, View, Key, Text, Value, DataType, Format, NullText, VisiblePositionInDetailsView, VisiblePositionInTilesView }

	public interface IListViewDesignInfo
	{
		UltraListViewColumnBase[] GetColumns(UltraListViewStyle view);
	}

	// A part of the list view that tells it of its changes.
	public abstract class ListViewPart : KeyedSubObjectBase
	{
		internal void Changed(PropertyIds propId)
		{
			this.NotifyPropChange(propId, null);
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class UltraListViewColumnBase : ListViewPart
	{
		private string text;
		private Type dataType = typeof(string);
		private string format;
		private string nullText;
		private int visiblePositionInDetailsView;

		public override string Key
		{
			get { return base.Key; }
			set { base.Key = value; this.Changed(PropertyIds.Key); }
		}

		public string Text
		{
			get { return this.text; }
			set { this.text = value; this.Changed(PropertyIds.Text); }
		}

		public Type DataType
		{
			get { return this.dataType; }
			set { this.dataType = value; this.Changed(PropertyIds.DataType); }
		}

		public string Format
		{
			get { return this.format; }
			set { this.format = value; this.Changed(PropertyIds.Format); }
		}

		public string NullText
		{
			get { return this.nullText; }
			set { this.nullText = value; this.Changed(PropertyIds.NullText); }
		}

		public int VisiblePositionInDetailsView
		{
			get { return this.visiblePositionInDetailsView; }
			set { this.visiblePositionInDetailsView = value; this.Changed(PropertyIds.VisiblePositionInDetailsView); }
		}

		public override string ToString()
		{
			return string.IsNullOrEmpty(this.text) ? this.Key : this.text;
		}
	}

	public class UltraListViewMainColumn : UltraListViewColumnBase
	{
	}

	public class UltraListViewSubItemColumn : UltraListViewColumnBase
	{
		private int visiblePositionInTilesView;

		public int VisiblePositionInTilesView
		{
			get { return this.visiblePositionInTilesView; }
			set { this.visiblePositionInTilesView = value; this.Changed(PropertyIds.VisiblePositionInTilesView); }
		}
	}

	// A collection of parts: it passes their changes on, as changes of the property propId of its owner.
	[TypeConverter(typeof(ItemsConverter))]
	public abstract class ListViewPartsCollection<T> : SubObjectBase, IEnumerable<T> where T : ListViewPart
	{
		private List<T> items = new List<T>();
		private PropertyIds propId;

		internal ListViewPartsCollection(PropertyIds propId)
		{
			this.propId = propId;
		}

		public int Count { get { return this.items.Count; } }
		public T this[int index] { get { return this.items[index]; } }

		public int IndexOf(object item)
		{
			return this.items.IndexOf(item as T);
		}

		internal T AddItem(T item)
		{
			this.items.Add(item);
			item.SubObjectPropChanged += this.OnItemChanged;
			this.NotifyPropChange(this.propId, null);
			return item;
		}

		public void Remove(T item)
		{
			if (!this.items.Remove(item))
				return;
			item.SubObjectPropChanged -= this.OnItemChanged;
			this.NotifyPropChange(this.propId, null);
		}

		internal void Clear()
		{
			this.items.Clear();
			this.NotifyPropChange(this.propId, null);
		}

		private void OnItemChanged(PropChangeInfo change)
		{
			this.NotifyPropChange(this.propId, change);
		}

		public IEnumerator<T> GetEnumerator() { return this.items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.items.GetEnumerator(); }
	}

	public class UltraListViewSubItemColumnsCollection : ListViewPartsCollection<UltraListViewSubItemColumn>
	{
		internal UltraListViewSubItemColumnsCollection() : base(PropertyIds.SubItemColumns)
		{
		}

		// A new column comes after the others in both views.
		public UltraListViewSubItemColumn Add(string key)
		{
			int position = this.Count + 1;
			return this.AddItem(new UltraListViewSubItemColumn { Key = key, VisiblePositionInDetailsView = position, VisiblePositionInTilesView = position });
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraListViewSubItem
	{
		private object value;
		private UltraListViewItem item;

		internal UltraListViewSubItem(UltraListViewItem item)
		{
			this.item = item;
		}

		// A change of the value is a change of its item's.
		public object Value
		{
			get { return this.value; }
			set { this.value = value; this.item.Changed(PropertyIds.Value); }
		}

		public override string ToString()
		{
			return Convert.ToString(this.Value);
		}
	}

	[TypeConverter(typeof(ItemsConverter))]
	public class UltraListViewSubItemsCollection : IEnumerable<UltraListViewSubItem>
	{
		private Dictionary<UltraListViewSubItemColumn, UltraListViewSubItem> subItems = new Dictionary<UltraListViewSubItemColumn, UltraListViewSubItem>();
		private UltraListViewItem item;

		internal UltraListViewSubItemsCollection(UltraListViewItem item)
		{
			this.item = item;
		}

		public UltraListViewSubItem this[UltraListViewSubItemColumn column]
		{
			get
			{
				UltraListViewSubItem subItem;
				if (!this.subItems.TryGetValue(column, out subItem))
					subItem = this.subItems[column] = new UltraListViewSubItem(this.item);
				return subItem;
			}
		}

		public IEnumerator<UltraListViewSubItem> GetEnumerator() { return this.subItems.Values.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.subItems.Values.GetEnumerator(); }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraListViewItem : ListViewPart
	{
		private object value;
		private UltraListViewSubItemsCollection subItems;

		public UltraListViewItem()
		{
			this.subItems = new UltraListViewSubItemsCollection(this);
		}

		public override string Key
		{
			get { return base.Key; }
			set { base.Key = value; this.Changed(PropertyIds.Key); }
		}

		public object Value
		{
			get { return this.value; }
			set { this.value = value; this.Changed(PropertyIds.Value); }
		}

		public UltraListViewSubItemsCollection SubItems { get { return this.subItems; } }
		[Browsable(false)]
		public int Index { get { return this.ListView == null ? -1 : this.ListView.Items.IndexOf(this); } }
		internal UltraListView ListView { get; set; }

		public override string ToString()
		{
			return Convert.ToString(this.value);
		}
	}

	public class UltraListViewItemsCollection : ListViewPartsCollection<UltraListViewItem>
	{
		private UltraListView listView;

		internal UltraListViewItemsCollection(UltraListView listView) : base(PropertyIds.Items)
		{
			this.listView = listView;
		}

		public UltraListViewItem Add(UltraListViewItem item)
		{
			item.ListView = this.listView;
			return this.AddItem(item);
		}
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraListViewItemSettings
	{
		/// <summary>
		/// These are only stored, since nothing in this stub reads them, while in the real control
		/// they decide whether an item's text can be edited in place and whether items highlight
		/// under the mouse.
		/// </summary>
		public DefaultableBoolean AllowEdit { get; set; }
		public bool HotTracking { get; set; }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraListViewDetailsViewSettings
	{
		/// <summary>
		/// This is only stored: the stub's display never shows check boxes, while the real control
		/// gives each item a check box of this style in the details view.
		/// </summary>
		public CheckBoxStyle CheckBoxStyle { get; set; }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraListViewListViewSettings
	{
		public CheckBoxStyle CheckBoxStyle { get; set; }
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraListViewIconsViewSettings
	{
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraListViewThumbnailsViewSettings
	{
	}

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraListViewTilesViewSettings
	{
	}

	[Designer("Infragistics.Win.UltraWinListView.Design.UltraListViewDesigner, Infragistics2.Win.v7.3.Design")]
	public class UltraListView : Control, IListViewDesignInfo
	{
		private UltraListViewItemsCollection items;
		private UltraListViewSubItemColumnsCollection subItemColumns = new UltraListViewSubItemColumnsCollection();
		private UltraListViewMainColumn mainColumn = new UltraListViewMainColumn();
		private UltraListViewStyle view;
		private System.Windows.Forms.ListView display = new System.Windows.Forms.ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details };

		public UltraListView()
		{
			this.items = new UltraListViewItemsCollection(this);
			this.items.SubObjectPropChanged += this.OnPartChanged;
			this.subItemColumns.SubObjectPropChanged += this.OnPartChanged;
			this.mainColumn.SubObjectPropChanged += change => this.OnPartChanged(new PropChangeInfo(this, PropertyIds.MainColumn, change));
			this.Reset();
			this.Controls.Add(this.display);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public UltraListViewStyle View
		{
			get { return this.view; }
			set { this.view = value; this.OnPartChanged(new PropChangeInfo(this, PropertyIds.View, null)); }
		}

		public UltraListViewItemsCollection Items { get { return this.items; } }
		public UltraListViewSubItemColumnsCollection SubItemColumns { get { return this.subItemColumns; } }
		public UltraListViewMainColumn MainColumn { get { return this.mainColumn; } }
		public UltraListViewItemSettings ItemSettings { get; private set; }
		public UltraListViewDetailsViewSettings ViewSettingsDetails { get; private set; }
		public UltraListViewListViewSettings ViewSettingsList { get; private set; }
		public UltraListViewIconsViewSettings ViewSettingsIcons { get; private set; }
		public UltraListViewThumbnailsViewSettings ViewSettingsThumbnails { get; private set; }
		public UltraListViewTilesViewSettings ViewSettingsTiles { get; private set; }

		// Back to no items, no sub-item columns and the default settings.
		public void Reset()
		{
			this.items.Clear();
			this.subItemColumns.Clear();
			this.view = UltraListViewStyle.Details;
			this.ItemSettings = new UltraListViewItemSettings();
			this.ViewSettingsDetails = new UltraListViewDetailsViewSettings();
			this.ViewSettingsList = new UltraListViewListViewSettings();
			this.ViewSettingsIcons = new UltraListViewIconsViewSettings();
			this.ViewSettingsThumbnails = new UltraListViewThumbnailsViewSettings();
			this.ViewSettingsTiles = new UltraListViewTilesViewSettings();
		}

		// The main column and the sub-item columns in the view's order: by visible position in the details view; in
		// the tiles view the main column first, then the sub-item columns by their tiles position.
		public UltraListViewColumnBase[] GetColumns(UltraListViewStyle view)
		{
			if (view == UltraListViewStyle.Tiles)
				return new UltraListViewColumnBase[] { this.mainColumn }.Concat(this.subItemColumns.OrderBy(c => c.VisiblePositionInTilesView)).ToArray();
			return new UltraListViewColumnBase[] { this.mainColumn }.Concat(this.subItemColumns).OrderBy(c => c.VisiblePositionInDetailsView).ToArray();
		}

		private void OnPartChanged(PropChangeInfo change)
		{
			this.ShowItems();
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(new PropChangeInfo(this, change.PropId, change)));
		}

		private void ShowItems()
		{
			// The stub lays out the details view whatever View holds and keeps View only to report
			// its change, while the real control displays its items in the style that View names.
			UltraListViewColumnBase[] columns = this.GetColumns(UltraListViewStyle.Details);
			this.display.BeginUpdate();
			this.display.Columns.Clear();
			this.display.Items.Clear();
			foreach (UltraListViewColumnBase column in columns)
				this.display.Columns.Add(column.ToString(), 100);
			foreach (UltraListViewItem item in this.items)
				this.display.Items.Add(new ListViewItem(columns.Select(c => c == this.mainColumn ? item.ToString() : item.SubItems[(UltraListViewSubItemColumn)c].ToString()).ToArray()));
			this.display.EndUpdate();
		}
	}
}
