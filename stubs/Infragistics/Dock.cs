// Stands in for Infragistics.Win.UltraWinDock: the dock manager keeps its dock areas and their panes (control panes
// hold the control they show, group panes their child panes); the docking windows are plain WinForms controls that
// keep the places the designer gave them. Activating a pane shows its window where its group shows one. Saving
// writes the panes' sizes, loading reads them back.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabs
{
	public enum TabStyle { Default, ScrollingTabs }
}

namespace Infragistics.Win.UltraWinDock
{
	public enum DockedLocation { DockedLeft, DockedRight, DockedTop, DockedBottom, Floating }
	public enum ChildPaneStyle { Default, TabGroup, SlidingGroup }
	public enum WindowStyle { Standard, VS2005 }

	public interface IDockingArea
	{
		int PriorityLevel { get; }
	}

	public class DockablePanesCollection : List<DockablePaneBase>
	{
		private DockablePaneBase owner;

		internal DockablePanesCollection(DockablePaneBase owner)
		{
			this.owner = owner;
		}

		public new void AddRange(IEnumerable<DockablePaneBase> panes)
		{
			foreach (DockablePaneBase pane in panes)
			{
				pane.ParentPane = this.owner;
				this.Add(pane);
			}
		}
	}

	public abstract class DockablePaneBase
	{
		private DockablePanesCollection panes;

		protected DockablePaneBase()
		{
			this.panes = new DockablePanesCollection(this);
		}

		public Size Size { get; set; }
		public DockablePanesCollection Panes { get { return this.panes; } }
		internal DockablePaneBase ParentPane { get; set; }

		internal IEnumerable<DockablePaneBase> All()
		{
			yield return this;
			foreach (DockablePaneBase pane in this.panes)
				foreach (DockablePaneBase inner in pane.All())
					yield return inner;
		}
	}

	public class DockAreaPane : DockablePaneBase
	{
		/// <summary>
		/// Location and id are ignored here. In the product they place and identify the dock area.
		/// </summary>
		public DockAreaPane(DockedLocation location, Guid id)
		{
		}
	}

	public class DockableGroupPane : DockablePaneBase
	{
		public DockableGroupPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex)
		{
		}

		public ChildPaneStyle ChildPaneStyle { get; set; }
	}

	public class DockableControlPane : DockablePaneBase
	{
		public DockableControlPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex)
		{
		}

		public Control Control { get; set; }
		public Rectangle OriginalControlBounds { get; set; }
		public string Text { get; set; }
		public string ToolTipTab { get; set; }

		// The pane's window takes the place of the window of its group shown now.
		public void Activate()
		{
			Control window = this.Control.Parent;
			if (window != null && window.Left < -1000 && this.ParentPane is DockableGroupPane)
				foreach (DockableControlPane sibling in this.ParentPane.Panes)
				{
					Control other = sibling.Control.Parent;
					if (sibling != this && other != null && other.Left > -1000)
					{
						Rectangle bounds = other.Bounds;
						other.Left = -10000;
						window.Bounds = bounds;
						break;
					}
				}
			this.Control.Focus();
		}
	}

	public class DockAreasCollection : List<DockAreaPane>
	{
	}

	public class DefaultGroupSettings
	{
		public TabStyle TabStyle { get; set; }
	}

	public class DefaultPaneSettings
	{
		public DefaultableBoolean AllowClose { get; set; }
	}

	public class UltraDockManager : Component, ISupportInitialize
	{
		private DockAreasCollection dockAreas = new DockAreasCollection();
		private DefaultGroupSettings defaultGroupSettings = new DefaultGroupSettings();
		private DefaultPaneSettings defaultPaneSettings = new DefaultPaneSettings();

		public UltraDockManager(IContainer container)
		{
			container.Add(this);
		}

		public DockAreasCollection DockAreas { get { return this.dockAreas; } }
		public DefaultGroupSettings DefaultGroupSettings { get { return this.defaultGroupSettings; } }
		public DefaultPaneSettings DefaultPaneSettings { get { return this.defaultPaneSettings; } }
		public Control HostControl { get; set; }
		public bool ShowDisabledButtons { get; set; }
		public DefaultableBoolean ShowMenuButton { get; set; }
		public WindowStyle WindowStyle { get; set; }
		public bool CompressUnpinnedTabs { get; set; }

		private IEnumerable<DockablePaneBase> Panes()
		{
			foreach (DockAreaPane area in this.dockAreas)
				foreach (DockablePaneBase pane in area.All())
					yield return pane;
		}

		public DockableControlPane PaneFromControl(Control control)
		{
			foreach (DockablePaneBase pane in this.Panes())
				if (pane is DockableControlPane && ((DockableControlPane)pane).Control == control)
					return (DockableControlPane)pane;
			return null;
		}

		/// <summary>
		/// includeUnpinned is ignored here, unlike the product. Only control panes whose controls
		/// have handles are hit-tested.
		/// </summary>
		public DockablePaneBase PaneFromPosition(Point screenPoint, bool includeUnpinned)
		{
			foreach (DockablePaneBase pane in this.Panes())
			{
				DockableControlPane controlPane = pane as DockableControlPane;
				if (controlPane != null && controlPane.Control.IsHandleCreated && controlPane.Control.RectangleToScreen(controlPane.Control.ClientRectangle).Contains(screenPoint))
					return pane;
			}
			return null;
		}

		/// <summary>
		/// Writes only each pane's width and height, 8 bytes per pane in tree order, where the
		/// product's SaveAsBinary stores the whole dock layout. LoadFromBinary reads sizes back in
		/// that same order and stops assigning once fewer than 8 bytes remain.
		/// </summary>
		public void SaveAsBinary(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			foreach (DockablePaneBase pane in this.Panes())
			{
				writer.Write(pane.Size.Width);
				writer.Write(pane.Size.Height);
			}
			writer.Flush();
		}

		public void LoadFromBinary(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			foreach (DockablePaneBase pane in this.Panes())
				if (stream.Length - stream.Position >= 8)
					pane.Size = new Size(reader.ReadInt32(), reader.ReadInt32());
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	public class UnpinnedTabArea : Control
	{
		public UltraDockManager Owner { get; set; }
	}

	public class AutoHideControl : Control
	{
		public UltraDockManager Owner { get; set; }
	}

	public class DockableWindow : Control
	{
		public UltraDockManager Owner { get; set; }
	}

	public class WindowDockingArea : Control
	{
		public UltraDockManager Owner { get; set; }
	}
}
