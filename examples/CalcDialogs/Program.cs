// Example host of the formula builder: a property grid over a grid column; its Formula property opens the formula
// builder. Prints the formula when the window is closed.
using System;
using System.Windows.Forms;
using CalcDialogs;

static class Program
{
	[STAThread]
	static void Main()
	{
		GridColumn column = Sample.TotalColumn();
		using (Form form = new Form())
		{
			form.Text = "Calc dialogs: column " + column.Key;
			form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = column });
			Application.Run(form);
		}
		Console.WriteLine("Formula: {0}", column.Formula);
	}
}
