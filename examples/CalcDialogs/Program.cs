// Example host of the formula builder and the condition dialogs: a property grid over a grid column; its Formula
// property opens the formula builder, its ValueBasedAppearance the condition dialog. Prints both when the window is closed.
using System;
using System.Windows.Forms;
using CalcDialogs;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

static class Program
{
	[STAThread]
	static void Main()
	{
		UltraGridColumn column = Sample.TotalColumn();
		using (Form form = new Form())
		{
			form.Text = "Calc dialogs: column " + column.Key;
			form.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = column });
			Application.Run(form);
		}
		Console.WriteLine("Formula: {0}", column.Formula);
		ConditionValueAppearance appearance = column.ValueBasedAppearance as ConditionValueAppearance;
		if (appearance == null)
			return;
		Console.WriteLine("Apply all matching conditions: {0}", appearance.ApplyAllMatchingConditions);
		foreach (string line in Sample.Describe(appearance))
			Console.WriteLine("Condition: {0}", line);
	}
}
