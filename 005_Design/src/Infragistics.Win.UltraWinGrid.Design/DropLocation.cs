namespace Infragistics.Win.UltraWinGrid.Design
{
    /// <summary>
    /// describes the possible DropLocations of a Rectangle
    /// </summary>
    enum DropLocation
    {
        /// <summary>
        /// Which side of the target rectangle a drop falls on.
        /// </summary>
        Left,
        Top,
        Right,
        Bottom
    }
}
