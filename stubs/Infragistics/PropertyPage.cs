// Stands in for Infragistics.Shared.UltraPropertyPageBase: a property page control that a host initializes from the
// component, asks whether it was changed (Dirty/Clean) and tells to apply its changes.
using System.Windows.Forms;

namespace Infragistics.Shared
{
	public class UltraPropertyPageBase : UserControl
	{
		public bool IsDirty { get; private set; }

		public virtual void InitializeControl(object baseObject)
		{
		}

		public virtual void ApplyChanges()
		{
		}

		protected void Dirty()
		{
			this.IsDirty = true;
		}

		protected void Clean()
		{
			this.IsDirty = false;
		}
	}
}
