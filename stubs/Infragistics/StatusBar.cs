// Stands in for Infragistics.Win.UltraWinStatusBar: a bar that shows the text of its text panels in labels.
// A control panel only names its control; the control stays where its form put it.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
	public enum PanelSizingMode
	{
		Default,
		Fixed,
		Automatic,
		Spring
	}

	public enum PanelStyle
	{
		Text,
		Control
	}

	public enum ResizeStyle
	{
		Default,
		None,
		Immediate
	}

	public enum ViewStyle
	{
		Default,
		Office2000
	}

	public class UltraStatusPanel
	{
		private Label label = new Label();

		public string Key { get; set; }
		public PanelSizingMode SizingMode { get; set; }
		public PanelStyle Style { get; set; }
		public Control Control { get; set; }
		internal Label Label { get { return this.label; } }

		public string Text
		{
			get { return this.label.Text; }
			set { this.label.Text = value; }
		}
	}

	public class StatusPanelsCollection
	{
		private List<UltraStatusPanel> panels = new List<UltraStatusPanel>();
		private UltraStatusBar bar;

		internal StatusPanelsCollection(UltraStatusBar bar)
		{
			this.bar = bar;
		}

		public UltraStatusPanel this[string key] { get { return this.panels.Find(p => p.Key == key); } }

		public void AddRange(UltraStatusPanel[] panels)
		{
			foreach (UltraStatusPanel panel in panels)
			{
				this.panels.Add(panel);
				if (panel.Style == PanelStyle.Text)
				{
					panel.Label.AutoSize = true;
					// Every text panel's label sizes to its text and docks left, whatever
					// SizingMode says; in Infragistics a Spring panel takes the bar's spare width.
					panel.Label.Dock = DockStyle.Left;
					this.bar.Controls.Add(panel.Label);
				}
			}
		}
	}

	public class UltraStatusBar : Control
	{
		private StatusPanelsCollection panels;

		public UltraStatusBar()
		{
			this.panels = new StatusPanelsCollection(this);
		}

		public StatusPanelsCollection Panels { get { return this.panels; } }
		public ResizeStyle ResizeStyle { get; set; }
		public DefaultableBoolean SizeGripVisible { get; set; }
		public ViewStyle ViewStyle { get; set; }
		public bool WrapText { get; set; }
	}
}
