// The designed components on a design surface, as a forms designer holds them: a form with an UltraTree whose
// column set has a few columns, a list view, a formatted link label and text editor, a grid with its print document,
// bound to a data source and its band's columns in two groups. The designers come from the components' [Designer]
// attributes; new controls are initialized by their designers, as when they are dropped from the toolbox (the 005
// ones: Mono's own designers leave that unimplemented).
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;

namespace DesignHost
{
	public class Surface
	{
		public Surface()
		{
			this.DesignSurface = new DesignSurface();
			this.DesignSurface.BeginLoad(typeof(Form));
			this.Host = (IDesignerHost)this.DesignSurface.GetService(typeof(IDesignerHost));
			Form form = (Form)this.Host.RootComponent;
			form.Size = new Size(600, 440);
			this.Tree = (UltraTree)this.Host.CreateComponent(typeof(UltraTree), "ultraTree1");
			this.Tree.Dock = DockStyle.Left;
			UltraTreeColumnSet orders = this.Tree.ColumnSettings.ColumnSets.Add("Orders");
			foreach (string key in new[] { "Id", "Customer", "Date", "Total" })
				orders.Columns.Add(key);
			this.Tree.Nodes.Add("order1", "Order 1");
			this.ListView = this.Add<UltraListView>(form, "ultraListView1", new Point(180, 250));
			this.ListView.Size = new Size(400, 150);
			this.Label = this.Add<UltraFormattedLinkLabel>(form, "ultraFormattedLinkLabel1", new Point(180, 10));
			this.Editor = this.Add<UltraFormattedTextEditor>(form, "ultraFormattedTextEditor1", new Point(180, 40));
			this.Grid = this.Add<UltraGrid>(form, "ultraGrid1", new Point(180, 80));
			this.PrintDocument = this.Add<UltraGridPrintDocument>(form, "ultraGridPrintDocument1", Point.Empty);
			this.DataSource = this.Add<UltraDataSource>(form, "ultraDataSource1", Point.Empty);
			foreach (string key in new[] { "Name", "City", "Age" })
				this.DataSource.Band.Columns.Add(key);
			this.Grid.Size = new Size(400, 150);
			this.Grid.SetDataBinding(this.DataSource, null);
			UltraGridBand band = this.Grid.DisplayLayout.Bands[0];
			band.Header.Caption = "Band 0";
			UltraGridGroup person = band.Groups.Add("Person"), details = band.Groups.Add("Details");
			band.Columns["Name"].Group = band.Columns["City"].Group = person;
			band.Columns["City"].Header.VisiblePosition = 1;
			band.Columns["Age"].Group = details;
			form.Controls.Add(this.Tree);
			((ISelectionService)this.DesignSurface.GetService(typeof(ISelectionService))).SetSelectedComponents(new[] { this.Tree });
		}

		public DesignSurface DesignSurface { get; private set; }
		public IDesignerHost Host { get; private set; }
		public UltraTree Tree { get; private set; }
		public IDesigner TreeDesigner { get { return this.Host.GetDesigner(this.Tree); } }
		public UltraListView ListView { get; private set; }
		public UltraFormattedLinkLabel Label { get; private set; }
		public UltraFormattedTextEditor Editor { get; private set; }
		public UltraGrid Grid { get; private set; }
		public UltraGridPrintDocument PrintDocument { get; private set; }
		public UltraDataSource DataSource { get; private set; }

		private T Add<T>(Form form, string name, Point location) where T : IComponent
		{
			T component = (T)this.Host.CreateComponent(typeof(T), name);
			UltraControlDesigner initializer = this.Host.GetDesigner(component) as UltraControlDesigner;
			if (initializer != null)
				initializer.InitializeNewComponent(null);
			Control control = component as Control;
			if (control != null)
			{
				control.Location = location;
				form.Controls.Add(control);
			}
			return component;
		}
	}
}
