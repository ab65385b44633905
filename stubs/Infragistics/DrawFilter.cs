// Stands in for the grid's UI elements the draw filters look at (the draw-filter hooks are in UIElements.cs). The
// stand-in controls draw no elements of their own, so no draw filter is ever called.
using System.Drawing;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win
{
	public class DependentTextUIElement : UIElement
	{
		public DependentTextUIElement(UIElement parent) : base(parent, null, null)
		{
		}
	}
}

namespace Infragistics.Win.UltraWinGrid
{
	public class RowUIElement : UIElement
	{
		public RowUIElement(UIElement parent, UltraGridRow row) : base(parent, row, null)
		{
			this.Row = row;
		}

		public UltraGridRow Row { get; private set; }
	}

	public class CellButtonUIElement : UIElement
	{
		public CellButtonUIElement(UIElement parent) : base(parent, null, null)
		{
		}
	}
}
