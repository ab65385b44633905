using Infragistics.Win;

namespace Infragistics.Win.Design
{
    #region DesignerUtliities Class

    /// <summary>
    /// This class provides useful methods to be used by the 
    /// various designer classes.
    /// </summary>
    public class DesignerUtilities
    {
        #region Internal Methods

        #region ApplyOffice2003Gradient

        /// <summary>
        /// Sets the UltraPanelUIElement back color and back color2 properties to the 
        /// proper gradient for the office 2003 look.
        /// </summary>
        internal static void ApplyOffice2003Gradient(AppearanceBase appearance)
        {
            // The theme support logixc required us to even specify a containing control
            // in order to get at the theme.  However, we do not have a containing
            // control for the design time case.  Therefore, for the time being,
            // we will just manually set the appearance using the local version of the
            // office colors
            appearance.BackColor = Office2003Colors.OutlookNavPaneGroupHeaderGradientLight;
            // These are the same group-header colors UltraLabelEx fills in for
            // Office2003OutlookNavPaneGroupHeader, so change both together. Unlike there, values
            // are assigned outright and overwrite anything already set on the appearance.
            appearance.BackColor2 = Office2003Colors.OutlookNavPaneGroupHeaderGradientDark;
            // A plain Vertical gradient, whereas UltraLabelEx header styles use VerticalBump.
            appearance.BackGradientStyle = GradientStyle.Vertical;
            appearance.ForeColor = Office2003Colors.OutlookNavPaneGroupHeaderForecolor;
		}

		#endregion // ApplyOffice2003Gradient

		#endregion Internal Methods

	}

	#endregion // DesignerUtilities Class
}
