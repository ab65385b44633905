// Own code missing from the first commit: the tabs the list view designer dialog opens on, the arguments of the grid
// designers' finder control event, and the OLE command and ready-state enums that the grid designers' web browser
// interface names (no member of them is named).
using System;

namespace Infragistics.Win.UltraWinListView.Design
{
	public enum DesignerDialogTab
	{
		ControlLevelSettings,
		Columns,
		DataEntry,
		ItemsAndSubItems
	}
}

namespace Infragistics.Win.UltraWinGrid.Design
{
	public class FinderControlEventArgs : EventArgs
	{
	}

	[Flags]
	internal enum OLECMDF
	{
	}

	internal enum OLECMDID
	{
	}

	internal enum OLECMDEXECOPT
	{
	}

	internal enum READYSTATE
	{
	}
}
