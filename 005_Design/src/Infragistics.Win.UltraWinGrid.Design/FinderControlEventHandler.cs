using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid.Design
{
    /// <summary>
    /// delegate for broadcasting the FinderControlEventArgs
    /// </summary>
    public delegate void FinderControlEventHandler(object sender, FinderControlEventArgs e);
}
