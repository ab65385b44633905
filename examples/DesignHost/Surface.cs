// The designed components on a design surface, as a forms designer holds them: a form with an UltraTree whose
// column set has a few columns. The designers come from the components' [Designer] attributes.
using System.ComponentModel.Design;
using System.Windows.Forms;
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
			this.Tree = (UltraTree)this.Host.CreateComponent(typeof(UltraTree), "ultraTree1");
			this.Tree.Dock = DockStyle.Fill;
			UltraTreeColumnSet orders = this.Tree.ColumnSettings.ColumnSets.Add("Orders");
			foreach (string key in new[] { "Id", "Customer", "Date", "Total" })
				orders.Columns.Add(key);
			this.Tree.Nodes.Add("order1", "Order 1");
			form.Controls.Add(this.Tree);
			((ISelectionService)this.DesignSurface.GetService(typeof(ISelectionService))).SetSelectedComponents(new[] { this.Tree });
		}

		public DesignSurface DesignSurface { get; private set; }
		public IDesignerHost Host { get; private set; }
		public UltraTree Tree { get; private set; }
		public IDesigner TreeDesigner { get { return this.Host.GetDesigner(this.Tree); } }
	}
}
