// Own code missing from the first commit: the base of 005's control designers (namespace Infragistics.Win, as its
// callers name it). It adds nothing to the WinForms control designer but a verb list that persists, so that
// designers can add their verbs to base.Verbs once, and the inheritance of the component as the host's inheritance
// service reports it (Mono's ControlDesigner leaves that unimplemented).
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Infragistics.Win
{
	public class UltraControlDesigner : ControlDesigner
	{
		private DesignerVerbCollection verbs = new DesignerVerbCollection();

		public override DesignerVerbCollection Verbs { get { return this.verbs; } }

		protected override InheritanceAttribute InheritanceAttribute
		{
			get
			{
				IInheritanceService service = this.GetService(typeof(IInheritanceService)) as IInheritanceService;
				return service == null ? InheritanceAttribute.Default : service.GetInheritanceAttribute(this.Component);
			}
		}
	}
}
