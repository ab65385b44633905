// Stands in for the base types of Infragistics.Win that the dialogs use: appearances, the defaultable enums,
// UI elements (the parts of a control under a point), image copying, and the message-filter hook (a no-op here).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace Infragistics.Win
{
	public enum DefaultableBoolean
	{
		Default,
		True,
		False
	}

	public enum UIElementBorderStyle
	{
		Default,
		None,
		Solid
	}

	public enum HAlign { Default, Left, Center, Right }
	public enum VAlign { Default, Top, Middle, Bottom }

	public enum Alpha
	{
		Default,
		Opaque,
		Transparent
	}

	public class FontData
	{
		public string Name { get; set; }
		public DefaultableBoolean Bold { get; set; }
		public float SizeInPoints { get; set; }
		public DefaultableBoolean Italic { get; set; }
		public string BoldAsString { set { this.Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value); } }
	}

	// Image is an index into the owner's image list or an Image.
	public partial class Appearance
	{
		private FontData fontData = new FontData();

		public Appearance()
		{
		}

		public Appearance(string key)
		{
			this.Key = key;
		}

		public string Key { get; private set; }
		public object Image { get; set; }
		public Alpha ThemedElementAlpha { get; set; }
		public HAlign TextHAlign { get; set; }
		public VAlign TextVAlign { get; set; }
		public string TextVAlignAsString { set { this.TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value); } }
		public FontData FontData { get { return this.fontData; } }
	}

	public class AppearancesCollection
	{
		private List<Appearance> items = new List<Appearance>();

		public Appearance this[string key] { get { return this.items.Find(a => a.Key == key); } }

		public bool Exists(string key)
		{
			return this[key] != null;
		}

		public Appearance Add(string key)
		{
			Appearance appearance = new Appearance(key);
			this.items.Add(appearance);
			return appearance;
		}
	}

	// An element of a control: the object it shows (its context) and the element it lies in.
	public partial class UIElement
	{
		private UIElement parent;
		private object context;
		private Func<Point, object> contextAt;

		public UIElement(UIElement parent, object context, Func<Point, object> contextAt)
		{
			this.parent = parent;
			this.context = context;
			this.contextAt = contextAt;
		}

		internal Point LastMousePosition { get; set; }

		public Rectangle Rect { get; set; }

		public UIElement LastElementEntered { get { return this.ElementFromPoint(this.LastMousePosition); } }

		// The deepest child element the point is in, else an element of what the control shows there.
		public UIElement ElementFromPoint(Point point)
		{
			foreach (UIElement child in this.childElements)
				if (child.Rect.Contains(point))
					return child.HasChildElements ? child.ElementFromPoint(point) : child;
			return new UIElement(this, this.contextAt == null ? null : this.contextAt(point), null);
		}

		public object GetContext(Type type)
		{
			for (UIElement element = this; element != null; element = element.parent)
				if (type.IsInstanceOfType(element.context))
					return element.context;
			return null;
		}

		// The stand-in controls make elements only for points asked about, so an element has no descendants.
		public UIElement GetDescendant(Type type)
		{
			return null;
		}

		public UIElement GetAncestor(Type type)
		{
			for (UIElement element = this.parent; element != null; element = element.parent)
				if (type.IsInstanceOfType(element))
					return element;
			return null;
		}
	}

	public static class DrawUtility
	{
		public static Image CopyImage(Image image, ImageAttributes attributes)
		{
			Bitmap copy = new Bitmap(image.Width, image.Height);
			using (Graphics g = Graphics.FromImage(copy))
				g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			return copy;
		}
	}

	public static partial class Utilities
	{
		// The product installs a native message filter here; there is no such hook off Windows.
		public static void ForceNativeMessageFilter()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class UltraPropertyPageAttribute : Attribute
	{
		private string tabCaption;

		public UltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType) : this(tabCaption, ultraPropControlType.AssemblyQualifiedName)
		{
		}

		public UltraPropertyPageAttribute(string tabCaption, string ultraPropControlType)
		{
			this.tabCaption = tabCaption;
			this.UltraPropControlType = ultraPropControlType;
		}

		public virtual string TabCaption { get { return this.tabCaption; } }
		public string UltraPropControlType { get; private set; }
	}
}
