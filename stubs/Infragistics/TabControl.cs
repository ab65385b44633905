// Stands in for Infragistics.Win.UltraWinTabControl: a row of tab buttons over the pages; clicking a tab shows its
// page and hides the others.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	public class UltraTabPageControl : Panel
	{
	}

	public class UltraTabSharedControlsPage : Panel
	{
	}

	public partial class UltraTab
	{
		private RadioButton button = new RadioButton();

		public UltraTab()
		{
			this.button.Appearance = System.Windows.Forms.Appearance.Button;
			this.button.AutoSize = true;
		}

		public string Key { get; set; }
		public Infragistics.Win.Appearance Appearance { get; set; }
		public UltraTabPageControl TabPage { get; set; }
		internal RadioButton Button { get { return this.button; } }

		public string Text
		{
			get { return this.button.Text; }
			set { this.button.Text = value; }
		}
	}

	public partial class UltraTabsCollection
	{
		private List<UltraTab> tabs = new List<UltraTab>();
		private UltraTabControl control;

		internal UltraTabsCollection(UltraTabControl control)
		{
			this.control = control;
		}

		public UltraTab this[string key] { get { return this.tabs.Find(t => t.Key == key); } }

		public void AddRange(UltraTab[] tabs)
		{
			foreach (UltraTab tab in tabs)
			{
				this.tabs.Add(tab);
				this.control.AddTab(tab, this.tabs.Count == 1);
			}
		}
	}

	public partial class UltraTabControl : Control, ISupportInitialize
	{
		private FlowLayoutPanel header = new FlowLayoutPanel();
		private UltraTabsCollection tabs;

		public UltraTabControl()
		{
			this.tabs = new UltraTabsCollection(this);
			this.header.Height = 28;
			this.header.Dock = DockStyle.Top;
			this.Controls.Add(this.header);
		}

		public UltraTabsCollection Tabs { get { return this.tabs; } }
		/// <summary>
		/// Setting this only stores the page, unlike the product, where the controls on the shared
		/// controls page show on every tab.
		/// </summary>
		public UltraTabSharedControlsPage SharedControlsPage { get; set; }
		public Color ImageTransparentColor { get; set; }

		internal void AddTab(UltraTab tab, bool selected)
		{
			this.header.Controls.Add(tab.Button);
			tab.Button.CheckedChanged += (sender, e) =>
			{
				tab.TabPage.Visible = tab.Button.Checked;
				if (tab.Button.Checked)
				{
					tab.TabPage.Dock = DockStyle.Fill;
					tab.TabPage.BringToFront();
				}
			};
			tab.TabPage.Visible = false;
			tab.Button.Checked = selected;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
