/*
 * Helpers for the list view designer form. One supplies a per-run column key for the design-time
 * DataTable. A grid creation filter swaps the grid's contents for a centred warning text while the
 * grid's Tag is true. Two type descriptors cut down the properties shown for a list view and for
 * its items.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinListView.Design
{
	#region ColumnKeys
	internal class ColumnKeys
	{
		/// <summary>
		/// A new GUID string is made when the type is first used, so the key is unlikely to collide
		/// with any user column key; it differs on every run, so it must not be stored.
		/// </summary>
		private static string keyColumn = System.Guid.NewGuid().ToString();

		/// <summary>
		/// Defines the key of the Item column in the design-time DataTable.
		/// </summary>
		public static string KeyColumn { get { return keyColumn; } }
	} 
	#endregion ColumnKeys

	#region GridWarningMessageCreationFilter Class

	internal class GridWarningMessageCreationFilter : IUIElementCreationFilter
	{
		private string message;

		internal GridWarningMessageCreationFilter(string message)
		{
			this.message = message;
		}

		public void AfterCreateChildElements(UIElement parent)
		{

		}
		public bool BeforeCreateChildElements(UIElement parent)
		{
			// Only the grid's top-level element is handled. Returning true after the swap reports
			// the children as already built, and false leaves normal creation in place.
			if (parent as UltraGridUIElement != null)
			{
				// See if we want to display the warning message instead of the grid.
				UltraGrid designTimeGrid = parent.Control as UltraGrid;
				// Tag must be null or a boxed bool, since the cast throws on any other type.
				if (designTimeGrid.Tag != null && (bool)designTimeGrid.Tag)
				{
					ReplaceWithWarningText(parent, message);
					return true;
				}
			}

			return false;
		}

		public void ReplaceWithWarningText(UIElement parent, string text)
		{
			// The existing children are cleared so the wrapped text is the only child and fills
			// the whole area inside the borders.
			parent.ChildElements.Clear();

			TextUIElement textUIElement = new TextUIElement(parent, text);
			textUIElement.TextHAlign = HAlign.Center;
			textUIElement.TextVAlign = VAlign.Middle;
			textUIElement.Rect = parent.RectInsideBorders;
			textUIElement.WrapText = true;

			parent.ChildElements.Add(textUIElement);
		}
	}
	#endregion GridWarningMessageCreationFilter Class

	#region ListViewCustomTypeDescriptor Class
	class ListViewCustomTypeDescriptor : CustomTypeDescriptorAdapter
	{
		internal ListViewCustomTypeDescriptor(UltraListView listView)
			: base(listView)
		{ }

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection originalProperties = base.GetProperties(attributes);

			return this.FilterProperties(originalProperties);
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			PropertyDescriptorCollection originalProperties = base.GetProperties();

			return this.FilterProperties(originalProperties);
		}

		/// <summary>
		/// Keeps only properties whose ComponentType is UltraListView itself, so inherited ones are
		/// dropped. It then removes the listed collection and selection properties and every name
		/// starting with ViewSettings. For example, "ViewSettingsList" is removed while "View" is
		/// kept, and the original order is preserved.
		/// </summary>
		private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection pds)
		{
			ArrayList availablePropertyList = new ArrayList();

			foreach (PropertyDescriptor pd in pds)
			{
				if (pd.ComponentType == typeof(UltraListView))
				{
					if (pd.Name == "Items")
						continue;
					if (pd.Name == "ItemSettings")
						continue;
					if (pd.Name == "MainColumn")
						continue;
					if (pd.Name == "SelectedItem")
						continue;
					if (pd.Name == "SubItemColumns")
						continue;
					if (pd.Name.StartsWith("ViewSettings"))
						continue;

					availablePropertyList.Add(pd);
				}
			}

			return new PropertyDescriptorCollection((PropertyDescriptor[])availablePropertyList.ToArray(typeof(PropertyDescriptor)));
		}
	}
	#endregion ListViewCustomTypeDescriptor Class

	#region ListViewItemCustomTypeDescriptor Class
	class ListViewItemCustomTypeDescriptor : CustomTypeDescriptorAdapter
	{
		internal ListViewItemCustomTypeDescriptor(UltraListViewItem listViewItem)
			: base(listViewItem)
		{ }
		/// <summary>
		/// Excludes the SubItems property from the described properties.
		/// </summary>
		/// <param name="propertyDescriptor">The property to evaluate.</param>
		/// <param name="attributes">The attributes used as a filter.</param>
		/// <returns>True if the property should be included.</returns>
		protected override bool ShouldIncludeProperty(PropertyDescriptor propertyDescriptor, Attribute[] attributes)
		{
			// Only SubItems is removed here; every other property follows the base inclusion
			// rules.
			if (propertyDescriptor.Name == "SubItems")
				return false;

			return base.ShouldIncludeProperty(propertyDescriptor, attributes);
		}
	} 
	#endregion ListViewItemCustomTypeDescriptor Class
}
