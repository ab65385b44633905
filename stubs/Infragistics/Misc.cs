// Stands in for Infragistics.Win.Misc.UltraButton and UltraLabel, and Infragistics.Win.UltraWinEditors.UltraTextEditor:
// the plain WinForms button, label and text box, with the product's appearance and border settings held as set.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public partial class UltraButton : Button
	{
	}

	public partial class UltraLabel : Label
	{
		public Appearance Appearance { get; set; }
	}
}

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		public bool AlwaysInEditMode { get; set; }
		public Appearance Appearance { get; set; }
		public new UIElementBorderStyle BorderStyle { get; set; }

		public ScrollBars Scrollbars
		{
			get { return this.ScrollBars; }
			set { this.ScrollBars = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
