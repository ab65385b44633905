// Stands in for the UI element framework of Infragistics.Win as the design-time code extends it: elements with a
// rectangle, child elements and the virtuals a subclass overrides, creation and draw filters, tooltip items, the
// draw parameters (drawing through GDI+ as WinForms does), resolved appearance data, the Office 2003 colors, and the
// selection manager interface. The stand-in controls build no element tree, so filters are held but not called.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum UIElementInputType { Mouse, MouseDown, MouseUp, MouseMove, MouseEnter, MouseLeave, SetCursor }
	public enum UIElementButtonState { Normal, MouseOver, MouseDown, MouseDownAndMouseOver }
	public enum UIElementButtonStyle { Default, Button, Flat }
	public enum AlphaBlendMode { Disabled, Optimized, Standard }
	public enum GradientStyle { None, Vertical, Horizontal, VerticalBump }
	public enum EmbeddableElementDisplayStyle { Default, Standard, FlatBorder }
	public enum DropDownStyle { Default, DropDown, DropDownList }

	[Flags]
	public enum DrawPhase { None = 0, AfterDrawBackColor = 1, BeforeDrawBackColor = 2, BeforeDrawText = 4, AfterDrawText = 8, AfterDrawAll = 16, AfterDrawElement = 32 }

	[Flags]
	public enum AppearancePropFlags { None = 0, BackColor = 1, BackColor2 = 2, BackGradientStyle = 4, ForeColor = 8, BorderColor = 16 }

	public struct AppearanceData
	{
		private Color backColor, backColor2, foreColor, borderColor;
		private GradientStyle backGradientStyle;
		private AppearancePropFlags set;

		public Color BackColor { get { return this.backColor; } set { this.backColor = value; this.set |= AppearancePropFlags.BackColor; } }
		public Color BackColor2 { get { return this.backColor2; } set { this.backColor2 = value; this.set |= AppearancePropFlags.BackColor2; } }
		public Color ForeColor { get { return this.foreColor; } set { this.foreColor = value; this.set |= AppearancePropFlags.ForeColor; } }
		public Color BorderColor { get { return this.borderColor; } set { this.borderColor = value; this.set |= AppearancePropFlags.BorderColor; } }
		public GradientStyle BackGradientStyle { get { return this.backGradientStyle; } set { this.backGradientStyle = value; this.set |= AppearancePropFlags.BackGradientStyle; } }

		public bool HasPropertyBeenSet(AppearancePropFlags property)
		{
			return (this.set & property) != 0;
		}
	}

	public abstract class AppearanceBase
	{
		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public Color ForeColor { get; set; }
	}

	public partial class Appearance : AppearanceBase
	{
	}

	public static class Office2003Colors
	{
		public static Color OutlookNavPaneCurrentGroupHeaderGradientLight { get { return Color.FromArgb(247, 218, 124); } }
		public static Color OutlookNavPaneCurrentGroupHeaderGradientDark { get { return Color.FromArgb(250, 183, 96); } }
		public static Color OutlookNavPaneCurrentGroupHeaderForecolor { get { return SystemColors.ControlText; } }
		public static Color OutlookNavPaneGroupHeaderGradientLight { get { return Color.FromArgb(227, 239, 255); } }
		public static Color OutlookNavPaneGroupHeaderGradientDark { get { return Color.FromArgb(123, 164, 224); } }
		public static Color OutlookNavPaneGroupHeaderForecolor { get { return SystemColors.ControlText; } }
	}

	public class ToolTipInfo
	{
		public string ToolTipText { get; set; }
	}

	public interface IToolTipItem
	{
		ToolTipInfo GetToolTipInfo(Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault);
	}

	public interface IUIElementCreationFilter
	{
		bool BeforeCreateChildElements(UIElement parent);
		void AfterCreateChildElements(UIElement parent);
	}

	public interface IUIElementDrawFilter
	{
		DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);
		bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
	}

	public class UIElementEventArgs : EventArgs
	{
		public UIElementEventArgs(UIElement element)
		{
			this.Element = element;
		}

		public UIElement Element { get; private set; }
	}

	public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

	public class DrawCache
	{
		public enum PenType { Solid, Dotted }
	}

	public struct UIElementDrawParams
	{
		public AppearanceData AppearanceData;

		public UIElementDrawParams(UIElement element, Graphics graphics, Rectangle invalidRect)
		{
			this.AppearanceData = new AppearanceData();
			this.Element = element;
			this.ControlElement = element;
			while (this.ControlElement.Parent != null)
				this.ControlElement = this.ControlElement.Parent;
			this.Graphics = graphics;
			this.InvalidRect = invalidRect;
		}

		public UIElement Element { get; private set; }
		public UIElement ControlElement { get; private set; }
		public Graphics Graphics { get; private set; }
		public Rectangle InvalidRect { get; private set; }
		public Brush BackBrush { get { return new SolidBrush(this.AppearanceData.BackColor); } }

		/// <summary>
		/// The pen type is ignored, so DrawCache.PenType.Dotted gives a solid pen here, unlike
		/// Infragistics, whose draw cache hands out a dotted pen for it.
		/// </summary>
		public Pen GetPen(DrawCache.PenType type, Color color)
		{
			return new Pen(color);
		}

		public void DrawBackColor(Rectangle rect)
		{
			this.Graphics.FillRectangle(this.BackBrush, rect);
		}

		/// <summary>
		/// The vertical and wrap arguments are ignored in this stub: text is always drawn
		/// horizontally on one line, left-aligned and vertically centred in the default font.
		/// </summary>
		public void DrawString(Rectangle rect, string text, bool vertical, bool wrap)
		{
			TextRenderer.DrawText(this.Graphics, text, SystemFonts.DefaultFont, rect, this.AppearanceData.ForeColor.IsEmpty ? SystemColors.ControlText : this.AppearanceData.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}
	}

	public class UIElementsCollection : ArrayList
	{
		public new UIElement this[int index] { get { return (UIElement)base[index]; } }
	}

	// The element a control's mouse capture is in; the stand-in elements never capture the mouse.
	public abstract class ControlUIElementBase : UIElement
	{
		protected ControlUIElementBase() : base(null)
		{
		}

		public static ControlUIElementBase ControlElementWithMouseCapture { get { return null; } }
	}

	public partial class UIElement
	{
		private UIElementsCollection childElements = new UIElementsCollection();

		public UIElement(UIElement parent) : this(parent, null, null)
		{
		}

		protected UIElement parentElement { get { return this.parent; } }
		public UIElement Parent { get { return this.parent; } }
		public IToolTipItem ToolTipItem { get; set; }
		public UIElementsCollection ChildElements { get { return this.childElements; } }

		public void Dispose()
		{
			this.childElements.Clear();
		}
		public bool HasChildElements { get { return this.childElements.Count > 0; } }
		public virtual bool Adjustable { get { return false; } }
		public virtual Cursor Cursor { get { return null; } }

		public Control Control
		{
			get
			{
				UIElement element = this;
				while (element.parent != null)
					element = element.parent;
				return element.context as Control;
			}
		}

		public object GetContext(Type type, bool checkParentElements)
		{
			return checkParentElements || type.IsInstanceOfType(this.context) ? this.GetContext(type) : null;
		}

		public UIElement ElementFromPoint(Point point, UIElementInputType inputType)
		{
			return this.ElementFromPoint(point);
		}

		public UIElement AdjustableElementFromPoint(Point point, UIElementInputType inputType)
		{
			foreach (UIElement child in this.childElements)
			{
				UIElement found = child.AdjustableElementFromPoint(point, inputType);
				if (found != null)
					return found;
			}
			return this.Adjustable && this.PointInAdjustableArea(point) ? this : null;
		}

		public virtual bool Contains(Point point)
		{
			return this.Rect.Contains(point);
		}

		public virtual bool PointInAdjustableArea(Point point)
		{
			return false;
		}

		/// <summary>
		/// ignoreClipping and ignoreChildren are ignored here, and only Rect is tested, so a point
		/// clipped away by a parent still counts as inside.
		/// </summary>
		public bool PointInElement(Point point, bool ignoreClipping, bool ignoreChildren)
		{
			return this.Rect.Contains(point);
		}

		public virtual Cursor GetAdjustableCursor(Point point)
		{
			return null;
		}

		protected virtual bool WantsInputNotification(UIElementInputType inputType, Point point)
		{
			return true;
		}

		protected virtual void PositionChildElements()
		{
		}

		public void VerifyChildElements(bool recursive)
		{
			this.PositionChildElements();
			if (recursive)
				foreach (UIElement child in this.childElements)
					child.VerifyChildElements(true);
		}

		public virtual void DirtyChildElements(bool invalidate)
		{
			if (invalidate && this.Control != null)
				this.Control.Invalidate();
		}

		protected virtual void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
		}

		protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawBackColor(this.Rect);
		}

		protected virtual void DrawBorders(ref UIElementDrawParams drawParams)
		{
			ControlPaint.DrawBorder(drawParams.Graphics, this.Rect, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}

		protected virtual string DrawnText { get { return null; } }

		// Paints the element into rect: its back color, borders and text.
		public void Draw(Graphics graphics, Rectangle rect, bool doubleBuffer, AlphaBlendMode alphaBlendMode, bool clipText)
		{
			Rectangle old = this.Rect;
			this.Rect = rect;
			UIElementDrawParams drawParams = new UIElementDrawParams(this, graphics, rect);
			AppearancePropFlags requested = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.BorderColor;
			this.InitAppearance(ref drawParams.AppearanceData, ref requested);
			if (!drawParams.AppearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				drawParams.AppearanceData.BackColor = SystemColors.Control;
			this.DrawBackColor(ref drawParams);
			this.DrawBorders(ref drawParams);
			if (this.DrawnText != null)
				drawParams.DrawString(rect, this.DrawnText, false, false);
			this.Rect = old;
		}
	}

	public enum MouseMessageType { MouseMove_None }

	public struct MouseMessageInfo
	{
		public MouseMessageInfo(MouseButtons button, MouseMessageType type, int x, int y)
		{
			this.X = x;
			this.Y = y;
		}

		public int X { get; private set; }
		public int Y { get; private set; }
	}

	public interface ISelectionManager
	{
		bool DoesDragNeedScrollHorizontal(Point point, ref int interval);
		bool DoesDragNeedScrollVertical(Point point, ref int interval);
		void DoDragScrollHorizontal(int interval);
		void DoDragScrollVertical(int interval);
		void OnDragStart(object item, Point offset);
		void OnDragMove(ref MouseMessageInfo info);
		void OnDragEnd(bool cancelled);
	}

	public static partial class Utilities
	{
		public static Timer CreateTimer()
		{
			return new Timer();
		}
	}

	// Themed drawing goes through uxtheme on Windows; there is none here, so nothing is drawn themed.
	public class ThemedHeader
	{
		public enum HeaderItemType { Normal }

		public bool DrawHeaderItem(HeaderItemType type, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle invalidRect, UIElementButtonState state)
		{
			return false;
		}
	}

	public static class XPThemes
	{
		private static ThemedHeader header = new ThemedHeader();

		public static ThemedHeader Header { get { return header; } }
	}

	public class ToolTip : IDisposable
	{
		private System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();

		public ToolTip(Control owningControl)
		{
			this.OwningControl = owningControl;
		}

		public Control OwningControl { get; private set; }
		public Form Owner { get; set; }
		public string ToolTipText { get; set; }

		/// <summary>
		/// SetToolTip only attaches the text to OwningControl, so it appears when the pointer next
		/// hovers there, not at once as Infragistics' ToolTip.Show pops it up.
		/// </summary>
		public void Show()
		{
			this.tip.SetToolTip(this.OwningControl, this.ToolTipText);
		}

		public void Hide()
		{
			this.tip.Hide(this.OwningControl);
		}

		public void Dispose()
		{
			this.tip.Dispose();
		}
	}

	public class UltraComponentBase : System.ComponentModel.Component
	{
	}
}
