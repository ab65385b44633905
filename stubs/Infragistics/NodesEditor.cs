// Stands in for the UltraTree nodes editor: the nodes as text, one a line, a tab deeper for each level; OK makes the
// nodes anew from the text (each node's key is its text).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Win.UltraWinTree
{
	public class NodesEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			TreeNodesCollection nodes = (TreeNodesCollection)value;
			IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			using (Form form = new Form { Text = "Nodes", ClientSize = new System.Drawing.Size(320, 280), StartPosition = FormStartPosition.CenterParent })
			{
				TextBox text = new TextBox { Name = "text", Multiline = true, AcceptsTab = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
				text.Text = string.Join(Environment.NewLine, Lines(nodes, ""));
				FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
				Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel }, ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
				buttons.Controls.AddRange(new Control[] { cancel, ok });
				form.Controls.AddRange(new Control[] { text, buttons });
				form.CancelButton = cancel;
				if (service.ShowDialog(form) == DialogResult.OK)
				{
					nodes.Clear();
					List<TreeNodesCollection> levels = new List<TreeNodesCollection> { nodes };
					foreach (string line in text.Lines.Where(l => l.Trim().Length > 0))
					{
						int level = Math.Min(line.Length - line.TrimStart('\t').Length, levels.Count - 1);
						levels.RemoveRange(level + 1, levels.Count - level - 1);
						levels.Add(levels[level].Add(null, line.Trim()).Nodes);
					}
				}
			}
			return value;
		}

		private static IEnumerable<string> Lines(TreeNodesCollection nodes, string indent)
		{
			return nodes.SelectMany(n => new[] { indent + n.Text }.Concat(Lines(n.Nodes, indent + "\t")));
		}
	}
}
