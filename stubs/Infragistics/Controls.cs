// Stands in for Infragistics.Win.Misc.UltraGroupBox, Infragistics.Win.UltraWinEditors.UltraCheckEditor and
// Infragistics.Shared.UltraPropPagePropertyGrid: the plain WinForms group box, check box and property grid.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraGroupBox : GroupBox, ISupportInitialize
	{
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraCheckEditor : CheckBox
	{
	}
}

namespace Infragistics.Shared
{
	public class UltraPropPagePropertyGrid : PropertyGrid
	{
		public UltraPropPagePropertyGrid()
		{
		}

		public UltraPropPagePropertyGrid(IComponent component)
		{
		}

		// The product hooks the component's designer services into the grid here; a plain property grid needs none.
		public void Initialize(IComponent component)
		{
		}
	}
}
