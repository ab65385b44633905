// Own code missing from the first commit: the bases of 005's designers (namespace Infragistics.Win, as their callers
// name it). The control designer adds to the WinForms one a verb list that persists, so that designers can add their
// verbs to base.Verbs once; the inheritance of the component as the host's inheritance service reports it (Mono's
// ControlDesigner leaves that unimplemented, as it does the initialization of a new control); a flag its dialogs set while they change the control; and a base line
// snap line where GetTextBaseLine gives one. The component designer adds nothing.
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace Infragistics.Win
{
	public class UltraControlDesigner : ControlDesigner
	{
		private DesignerVerbCollection verbs = new DesignerVerbCollection();

		public override DesignerVerbCollection Verbs { get { return this.verbs; } }

		protected bool DesignerChangeNotificationsDisabled { get; set; }

		protected override InheritanceAttribute InheritanceAttribute
		{
			get
			{
				IInheritanceService service = this.GetService(typeof(IInheritanceService)) as IInheritanceService;
				return service == null ? InheritanceAttribute.Default : service.GetInheritanceAttribute(this.Component);
			}
		}

		// Mono's designers leave this unimplemented; a new control keeps its defaults for its designer to set.
		public override void InitializeNewComponent(IDictionary defaultValues)
		{
		}

		public override IList SnapLines
		{
			get
			{
				ArrayList lines = new ArrayList(base.SnapLines);
				DefaultableInteger baseLine = this.GetTextBaseLine();
				if (!baseLine.IsDefault)
					lines.Add(new SnapLine(SnapLineType.Baseline, baseLine.Value, SnapLinePriority.Medium));
				return lines;
			}
		}

		protected virtual DefaultableInteger GetTextBaseLine()
		{
			return DefaultableInteger.Default;
		}
	}

	public class UltraComponentDesigner : ComponentDesigner
	{
	}
}
