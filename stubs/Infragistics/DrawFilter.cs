// Stands in for the draw-filter hooks of Infragistics.Win and the grid's UI elements they look at. The stand-in
// controls draw no elements of their own, so no draw filter is ever called.
using System.Drawing;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win
{
	public enum DrawPhase
	{
		None = 0,
		AfterDrawBackColor = 1
	}

	public interface IUIElementDrawFilter
	{
		bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
		DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
	}

	public struct UIElementDrawParams
	{
		public UIElement Element { get; set; }

		public void DrawString(Rectangle rect, string text, bool vertical, bool wrap)
		{
		}
	}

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
