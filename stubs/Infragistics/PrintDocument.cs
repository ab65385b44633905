// Stands in for Infragistics.Win.UltraWinGrid.UltraGridPrintDocument: the WinForms print document with the grid it
// prints.
using System.ComponentModel;
using System.Drawing.Printing;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// With no PrintPage handler this prints one blank page, unlike Infragistics, where the
	/// document prints the rows of Grid.
	/// </summary>
	[Designer("Infragistics.Win.UltraWinGrid.Design.UltraGridPrintDocumentDesigner, Infragistics2.Win.v7.3.Design")]
	public class UltraGridPrintDocument : PrintDocument
	{
		public UltraGrid Grid { get; set; }
	}
}
