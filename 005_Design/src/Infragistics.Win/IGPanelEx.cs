using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;

namespace Infragistics.Win
{
	/// <summary>
	/// A panel that reports a docking priority level to the dock manager.
	/// </summary>
	internal class IGPanelEx : Infragistics.Win.Misc.IGPanel, IDockingArea
	{
		/// <summary>
		/// ShouldSerialize and Reset both compare against this value, so changing it changes which
		/// values are persisted.
		/// </summary>
		private static readonly int DockPriorityLevelDefault = 350;

		private int dockPriorityLevel = DockPriorityLevelDefault;

		
		public IGPanelEx()
		{
		}

		#region DockPriorityLevel
		/// <summary>
		/// Gets or sets the priority level used by the <see cref="UltraDockManager"/> to determine
		/// how this panel is displayed when it is docked.
		/// </summary>
		public virtual int DockPriorityLevel 
		{
			get { return this.dockPriorityLevel; }
			set
			{
				// Layout runs only when the value actually changes.
				if ( this.dockPriorityLevel != value )
				{
					this.dockPriorityLevel = value;

					// If the parent layout raises a SecurityException, it is ignored and the new
					// value stays set without a relayout.
					try
					{
						if (this.Parent != null)
							this.Parent.PerformLayout(this, "DockPriorityLevel");
					}
					catch (System.Security.SecurityException)
					{
					}
				}
			}
		}

		/// <summary>
		/// Returns true if the DockPriorityLevel property needs to be persisted.
		/// </summary>
		protected virtual bool ShouldSerializeDockPriorityLevel()
		{
			return DockPriorityLevel != DockPriorityLevelDefault;
		}

		/// <summary>
		/// Used to set the DockPriorityLevel value to its default value.
		/// </summary>
		public void ResetDockPriorityLevel()
		{
			DockPriorityLevel = DockPriorityLevelDefault;
		}

		#endregion DockPriorityLevel

		#region IDockingArea Members

		/// <summary>
		/// Returns the virtual property, so an override in a derived class is what the dock manager
		/// sees.
		/// </summary>
		int Infragistics.Win.UltraWinDock.IDockingArea.PriorityLevel
		{
			get 
			{
				return this.DockPriorityLevel;
			}
		}

		#endregion
	}
}
