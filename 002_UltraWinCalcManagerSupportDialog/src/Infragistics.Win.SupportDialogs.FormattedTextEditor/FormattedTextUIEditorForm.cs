// Own code missing from the first commit: the formatted text editor dialog that 005's FormattedTextUITypeEditor
// opens, in its plainest form: the formatted value as text in a box, OK and Cancel.
using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win.SupportDialogs.FormattedTextEditor
{
	public class FormattedTextUIEditorForm : Form
	{
		/// <summary>
		/// Enter adds a line here rather than pressing OK, because the text box accepts returns.
		/// </summary>
		private TextBox textBox = new TextBox { Multiline = true, Dock = DockStyle.Fill, AcceptsReturn = true, ScrollBars = ScrollBars.Both };

		public FormattedTextUIEditorForm(UltraFormattedTextEditorBase editor)
		{
			// The title names the edited control's site only when it has one.
			this.Text = editor == null || editor.Site == null ? "Formatted Text Editor" : "Formatted Text Editor - " + editor.Site.Name;
			this.ClientSize = new System.Drawing.Size(420, 240);
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
			// Both buttons dock right and the first in the collection is laid out last, so Cancel
			// sits at the far right with OK to its left.
			buttons.Controls.AddRange(new Control[] { ok, cancel });
			// The text box goes first so its Fill is laid out after the bottom panel and takes
			// only the space left over.
			this.Controls.AddRange(new Control[] { this.textBox, buttons });
			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}

		public object Value
		{
			get { return this.textBox.Text; }
			// A null value shows an empty box, and the getter always returns a string.
			set { this.textBox.Text = value == null ? string.Empty : value.ToString(); }
		}
	}
}
