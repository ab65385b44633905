namespace Infragistics.Win.UltraWinDataSource.Design
{
    /// <summary>
    /// Specifies control behavior when shown at design time.
    /// </summary>
    public enum UltraDataSourceDesignerControlMode
    {
        /// <summary>
        /// Designated if the control is displaying schema information.
        /// </summary>
        Schema = 0,

        /// <summary>
        /// Designated if the control is displaying data entry controls.
        /// </summary>
        DataEntry = 1,

        /// <summary>
        /// Designated if the control is displaying layout load/save UIElements.
        /// </summary>
        SaveLoad = 2
    }
}
