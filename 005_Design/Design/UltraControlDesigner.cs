// Own code missing from the first commit: the base of 005's control designers (namespace Infragistics.Win, as its
// callers name it). It adds nothing to the WinForms control designer but a verb list that persists, so that
// designers can add their verbs to base.Verbs once.
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Infragistics.Win
{
	public class UltraControlDesigner : ControlDesigner
	{
		private DesignerVerbCollection verbs = new DesignerVerbCollection();

		public override DesignerVerbCollection Verbs { get { return this.verbs; } }
	}
}
