// Stands in for Infragistics.Win.FormattedLinkLabel: the formatted link label and text editor as a control showing
// its Value (else its Text) in a WinForms label, with the product's appearance, border, wrapping and edit buttons
// held as set; AutoSize fits the control to that label. Also DefaultableInteger of Infragistics.Win.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public struct DefaultableInteger
	{
		public static readonly DefaultableInteger Default = new DefaultableInteger();

		private bool isSet;
		private int value;

		public DefaultableInteger(int value)
		{
			this.value = value;
			this.isSet = true;
		}

		public bool IsDefault { get { return !this.isSet; } }
		public int Value { get { return this.value; } }
	}
}

namespace Infragistics.Win.FormattedLinkLabel
{
	public interface IFormattedTextEditorDesignInfoBase
	{
		DefaultableInteger GetTextBaseLine();
	}

	public class EditorButton
	{
		public string Text { get; set; }
	}

	[Editor("System.ComponentModel.Design.CollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
	public class EditorButtonsCollection : Collection<EditorButton>
	{
	}

	public abstract class UltraFormattedTextEditorBase : Control, IFormattedTextEditorDesignInfoBase
	{
		private Label label = new Label { Dock = DockStyle.Fill, AutoSize = false };
		private object value;
		private Appearance appearance = new Appearance();
		private bool wrapText = true;
		private UIElementBorderStyle borderStyle;
		private EditorButtonsCollection buttonsLeft = new EditorButtonsCollection();
		private EditorButtonsCollection buttonsRight = new EditorButtonsCollection();

		protected UltraFormattedTextEditorBase()
		{
			this.Controls.Add(this.label);
		}

		[Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics2.Win.v7.3.Design", typeof(UITypeEditor))]
		public object Value
		{
			get { return this.value; }
			set { this.value = value; this.ShowText(); }
		}

		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; this.ShowText(); }
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public Appearance Appearance { get { return this.appearance; } }

		public UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			// Only Solid gives the label a single-line border here, and any other value leaves
			// none, where the product draws its other border styles as well.
			set { this.borderStyle = value; this.label.BorderStyle = value == UIElementBorderStyle.Solid ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None; }
		}

		public bool WrapText
		{
			get { return this.wrapText; }
			set { this.wrapText = value; this.ShowText(); }
		}

		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set { base.AutoSize = value; this.ShowText(); }
		}

		public EditorButtonsCollection ButtonsLeft { get { return this.buttonsLeft; } }
		public EditorButtonsCollection ButtonsRight { get { return this.buttonsRight; } }

		// The base line of the first line of text, from the top of the control.
		public DefaultableInteger GetTextBaseLine()
		{
			FontFamily family = this.Font.FontFamily;
			return new DefaultableInteger(this.label.Padding.Top + (int)(this.Font.Height * family.GetCellAscent(this.Font.Style) / (float)family.GetLineSpacing(this.Font.Style)));
		}

		protected override Size DefaultSize { get { return new Size(150, 23); } }

		public override Size GetPreferredSize(Size proposedSize)
		{
			return this.label.GetPreferredSize(this.wrapText ? new Size(this.Width, 0) : Size.Empty);
		}

		private void ShowText()
		{
			// The value's text is shown as it stands, markup included, where the product renders
			// the formatting and links it describes.
			this.label.Text = this.value == null ? this.Text : this.value.ToString();
			if (this.AutoSize)
				this.Size = this.GetPreferredSize(Size.Empty);
		}
	}

	[Designer("Infragistics.Win.FormattedLinkLabel.Design.UltraFormattedLinkLabelDesigner, Infragistics2.Win.v7.3.Design")]
	public class UltraFormattedLinkLabel : UltraFormattedTextEditorBase
	{
	}

	[Designer("Infragistics.Win.FormattedLinkLabel.Design.UltraFormattedTextEditorDesigner, Infragistics2.Win.v7.3.Design")]
	public class UltraFormattedTextEditor : UltraFormattedTextEditorBase
	{
	}
}
