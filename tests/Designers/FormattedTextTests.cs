/*
 * Checks the designers of the Surface's formatted link label, editor and print document.
 * Action-list properties are set through TypeDescriptor, as the smart-tag panel would set them.
 * The value editor is run with its dialog answered by a timer callback. SelectionRules are read
 * after AutoSize is turned on. Each test gets a new Surface.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DesignHost;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.FormattedLinkLabel.Design;
using Infragistics.Win.SupportDialogs.FormattedTextEditor;
using Infragistics.Win.UltraWinGrid;
using Xunit;
using static Tests.FormulaBuilder.Dialogs;

namespace Tests.Designers
{
	public class FormattedTextTests
	{
		readonly Surface surface = new Surface();

		DesignerActionList Actions(IComponent component)
		{
			// Takes the first action list of the component's designer; the cast throws if that
			// designer is not a ComponentDesigner.
			return ((ComponentDesigner)this.surface.Host.GetDesigner(component)).ActionLists[0];
		}

		static void Set(DesignerActionList list, string property, object value)
		{
			// Writes through the list's property descriptor rather than the component, so the
			// action list's own setter runs; an unknown name gives a null descriptor and a
			// NullReferenceException.
			TypeDescriptor.GetProperties(list)[property].SetValue(list, value);
		}

		/// <summary>Edits the property of the control with the formatted text editor, typing the text into its dialog and pressing OK.</summary>
		static object Edit(Control control, string property, string text)
		{
			// Registered before EditValue, which shows the dialog modally and returns only after
			// the callback has pressed OK.
			WhenShown<FormattedTextUIEditorForm>(form =>
			{
				Get<TextBox>(form, "textBox").Text = text;
				form.AcceptButton.PerformClick();
			});
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(control)[property];
			// The same EditorContext serves as both type-descriptor context and service provider;
			// the result is what the editor returns, not what the control's property holds.
			return new FormattedTextUITypeEditor().EditValue(new EditorContext(control, descriptor), new EditorContext(control, descriptor), descriptor.GetValue(control));
		}

		[Fact]
		public void FT1_NewLabelShowsItsNameAndTheActionListSetsItsProperties()
		{
			UltraFormattedLinkLabel label = this.surface.Label;
			// A newly added label is expected to show its site name as its text.
			Assert.Equal("ultraFormattedLinkLabel1", label.Text);
			DesignerActionList list = Actions(label);
			// Compared in GetSortedActionItems order, with MemberName read from method and
			// property items alike, so any change in the order or the names of the items fails
			// here.
			Assert.Equal(new[] { "Value", "Appearance_TextHAlign", "Appearance_TextVAlign", "BorderStyle", "AutoSize", "WrapText", "EditButtonsLeft", "EditButtonsRight" },
				list.GetSortedActionItems().Cast<DesignerActionItem>().Select(i => i is DesignerActionMethodItem ? ((DesignerActionMethodItem)i).MemberName : ((DesignerActionPropertyItem)i).MemberName));
			Set(list, "Value", "<b>Hello</b>");
			Set(list, "Appearance_TextHAlign", HAlign.Right);
			Set(list, "WrapText", false);
			Assert.Equal("<b>Hello</b>", label.Value);
			Assert.Equal(HAlign.Right, label.Appearance.TextHAlign);
			Assert.False(label.WrapText);
		}

		[Fact]
		public void FT2_ValueEditorReturnsTheEditedValue()
		{
			Assert.Equal("<i>Edited</i>", Edit(this.surface.Editor, "Value", "<i>Edited</i>"));
		}

		[Fact]
		public void G1_PrintDocumentActionListSetsDocumentNameAndGrid()
		{
			// The print document's list exposes Grid, which takes the Surface's own grid as its
			// value.
			DesignerActionList list = Actions(this.surface.PrintDocument);
			Set(list, "DocumentName", "Orders");
			Set(list, "Grid", this.surface.Grid);
			Assert.Equal("Orders", this.surface.PrintDocument.DocumentName);
			Assert.Same(this.surface.Grid, this.surface.PrintDocument.Grid);
		}

		[Fact]
		public void AutoSizeBlocksVerticalSizingAndForTheLinkLabelHorizontalToo()
		{
			Set(Actions(this.surface.Label), "AutoSize", true);
			Set(Actions(this.surface.Editor), "AutoSize", true);
			SelectionRules label = ((ControlDesigner)this.surface.Host.GetDesigner(this.surface.Label)).SelectionRules;
			SelectionRules editor = ((ControlDesigner)this.surface.Host.GetDesigner(this.surface.Editor)).SelectionRules;
			// The mask keeps only the sizing, move and visible bits. The label is left with no
			// sizing at all, while the editor keeps left and right sizing and loses only vertical
			// sizing.
			Assert.Equal(SelectionRules.Moveable | SelectionRules.Visible, label & (SelectionRules.AllSizeable | SelectionRules.Moveable | SelectionRules.Visible));
			Assert.Equal(SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.LeftSizeable | SelectionRules.RightSizeable, editor & (SelectionRules.AllSizeable | SelectionRules.Moveable | SelectionRules.Visible));
		}
	}
}
