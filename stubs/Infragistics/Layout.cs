// Stands in for Infragistics.Win.Layout and the layout controls of Infragistics.Win.Misc: grid-bag constraints and
// insets held as set, the grid-bag layout manager (constraints kept per control; the controls keep the places the
// designer gave them), a plain panel, the expandable group box as a WinForms GroupBox with a panel, the label's
// appearance resolution; and UltraWinEditors' combo editor, a WinForms combo box of value list items.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.Layout
{
	public enum AnchorType { Center, North, NorthEast, East, SouthEast, South, SouthWest, West, NorthWest }
	public enum FillType { None, Horizontal, Vertical, Both }
	public enum LayoutSizing { Default, None, Horizontal, Vertical, Both }
	public enum GridBagLayoutAllowSpanSizing { Default, None, AllowSpanSizeX, AllowSpanSizeY, Both }
	public enum GridBagLayoutAllowMoving { Default, None, AllowMoveX, AllowMoveY, Both }

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Insets
	{
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }

		public void Initialize(int left, int top, int right, int bottom)
		{
			this.Left = left;
			this.Top = top;
			this.Right = right;
			this.Bottom = bottom;
		}

		public override string ToString()
		{
			return string.Format("{0}, {1}, {2}, {3}", this.Left, this.Top, this.Right, this.Bottom);
		}
	}

	public class GridBagConstraint
	{
		private Insets insets = new Insets();

		public AnchorType Anchor { get; set; }
		public FillType Fill { get; set; }
		public Insets Insets { get { return this.insets; } }
		public int OriginX { get; set; }
		public float WeightX { get; set; }
	}
}

namespace Infragistics.Win.Misc
{
	using Infragistics.Win.Layout;

	public enum GroupBoxViewStyle { Default, Office2003 }
	public enum GroupBoxExpansionIndicator { Default, None, CollapseButton }

	public class UltraGridBagLayoutManager : Component, ISupportInitialize
	{
		private Dictionary<Control, GridBagConstraint> constraints = new Dictionary<Control, GridBagConstraint>();
		private Insets margins = new Insets();

		public UltraGridBagLayoutManager(IContainer container)
		{
			container.Add(this);
		}

		public Control ContainerControl { get; set; }
		public bool ExpandToFitWidth { get; set; }
		public Insets Margins { get { return this.margins; } }

		/// <summary>
		/// Constraints are only stored here, and nothing arranges the controls by them. The product
		/// lays out the container's controls by their constraints.
		/// </summary>
		public void SetGridBagConstraint(Control control, GridBagConstraint constraint)
		{
			this.constraints[control] = constraint;
		}

		/// <summary>
		/// Sets the control's size at once. The product records it as a preferred size and sizes
		/// the control through the layout.
		/// </summary>
		public void SetPreferredSize(Control control, Size size)
		{
			control.Size = size;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class IGPanel : Panel
	{
	}

	public class UltraExpandableGroupBoxPanel : Panel
	{
	}

	public class UltraExpandableGroupBox : GroupBox, ISupportInitialize
	{
		/// <summary>
		/// Stored only: this box never collapses or expands. The product's box shows an expansion
		/// indicator and can collapse to its header.
		/// </summary>
		public Size ExpandedSize { get; set; }
		public GroupBoxExpansionIndicator ExpansionIndicator { get; set; }
		public bool SupportThemes { get; set; }
		public GroupBoxViewStyle ViewStyle { get; set; }
		public bool WrapText { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public partial class UltraButton
	{
		public UIElementButtonStyle ButtonStyle { get; set; }
	}

	// The label's appearance is resolved before it paints: what ResolveAppearance sets becomes its colors.
	public partial class UltraLabel
	{
		public UIElement ControlUIElement { get { return new UIElement(null, this, null); } }

		public virtual void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requested = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;
			this.ResolveAppearance(ref appearance, ref requested);
			if (appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				e.Graphics.Clear(appearance.BackColor);
			if (appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				this.ForeColor = appearance.ForeColor;
			base.OnPaint(e);
		}
	}
}

namespace Infragistics.Win.UltraWinEditors
{
	// The combo box's items as the product's value list items.
	public class ComboEditorItemsCollection
	{
		private ComboBox.ObjectCollection items;

		internal ComboEditorItemsCollection(ComboBox.ObjectCollection items)
		{
			this.items = items;
		}

		public int Count { get { return this.items.Count; } }

		public ValueListItem Add(object dataValue)
		{
			return this.Add(dataValue, null);
		}

		public ValueListItem Add(object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText ?? (dataValue == null ? "" : dataValue.ToString()));
			this.items.Add(item);
			return item;
		}

		public void Clear()
		{
			this.items.Clear();
		}
	}

	// A WinForms combo box of value list items; Value is the data value of the selected one.
	public class UltraComboEditor : ComboBox, ISupportInitialize
	{
		public event System.EventHandler SelectionChanged;

		public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
		public new ComboEditorItemsCollection Items { get { return new ComboEditorItemsCollection(base.Items); } }
		public object Value
		{
			get { return this.SelectedItem == null ? null : ((ValueListItem)this.SelectedItem).DataValue; }
			set { this.SelectedItem = base.Items.Cast<ValueListItem>().FirstOrDefault(i => Equals(i.DataValue, value)); }
		}

		public new DropDownStyle DropDownStyle
		{
			get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown; }
			set { base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		protected override void OnSelectedIndexChanged(System.EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (this.SelectionChanged != null)
				this.SelectionChanged(this, e);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
