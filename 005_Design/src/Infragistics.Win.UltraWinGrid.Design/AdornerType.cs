namespace Infragistics.Win.UltraWinGrid.Design
{
    /// <summary>
    /// describes the possible locations to highlight the drop site for a DnD operation
    /// </summary>
    enum AdornerType
    {
        /// <summary>
        /// Right* values mark the drop site beside a header or cell, and Bottom* values mark it
        /// below.
        /// </summary>
        RightHeader,
        RightCell,
        BottomHeader,
        BottomCell
    }
}
