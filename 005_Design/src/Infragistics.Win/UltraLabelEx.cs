using System;
using System.ComponentModel;
using Infragistics.Win.Misc;

namespace Infragistics.Win
{
	#region UltraLabelExStyle enum

	/// <summary>
	/// Specifies additional built-in stylers for the UltraLabel.
	/// </summary>
	internal enum UltraLabelExStyle
	{
		/// <summary>
		/// Set Style on UltraLabel to default value.
		/// </summary>
		Default,

		/// <summary>
		/// Default style for UltraLabels used as a header for the current group when using the UltraPanel's 
		/// OutlookGroup mode.
		/// </summary>
		Office2003OutlookNavPaneCurrentGroupHeader,

		/// <summary>
		/// Default style for UltraLabels used as a header for groups that are not 
		/// the current group when using the UltraPanel's 
		/// OutlookGroup mode.
		/// </summary>
		Office2003OutlookNavPaneGroupHeader
	}

	#endregion // UltraLabelExStyle enum

	/// <summary>
	/// The custom Infragistics <see cref="UltraLabel"/> that is an extension on the standard UltraLabel
	/// class that adds the "Style" property.
	/// </summary>
	[ToolboxItem(false)]
	internal class UltraLabelEx : UltraLabel
	{
		#region Private Members

		/// <summary>
		/// Starts at Default, the enum's zero value, which matches the DefaultValue attribute so
		/// the designer does not serialize an untouched label.
		/// </summary>
		private UltraLabelExStyle style;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the UltraLabelEx class.
		/// </summary>
		public UltraLabelEx() : base()
		{
		}

		#endregion // Constructor

		#region Properties

		#region Style

		/// <summary>
		/// Returns or sets the style of the control.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting the value of this property to anything other than <b>Default</b> will 
		/// automatically specific appearance properties where those properties do not have values explicitly set on the 
		/// appearance.  <b>Default</b> value of this property specifies that the control should use its default appearance.</p>
		/// </remarks>
		/// <seealso cref="Appearance"/>
		[DefaultValue(UltraLabelExStyle.Default)]
		public UltraLabelExStyle Style
		{
			get
			{
				return this.style;
			}

			set
			{
				// Returning early skips dirtying the child elements when the style does not
				// change.
				if (this.style == value)
					return;

				// Rejects cast values outside the enum, for example (UltraLabelExStyle)7, which
				// ResolveAppearance would otherwise treat like Default.
				if (!Enum.IsDefined(typeof(UltraLabelExStyle), value))
					throw new InvalidEnumArgumentException("Invalid value for UltraLabelEx Style!", (int)value, typeof(UltraLabelExStyle));
				
				// Assigned before the elements are dirtied, so any re-resolution that follows
				// reads the new style.
				this.style = value;

				// Dirty the ChildElements of the ControlUIElement.
				//
				this.ControlUIElement.DirtyChildElements(true);				
			}

			
		}

		#endregion // Style

		#endregion // Properties

		#region Methods

		#region ResolveAppearance

		/// <summary>
		/// Overridden. Resolves appearance based on the update states.
		/// </summary>
		/// <param name="appearance">Appearance object to resolve into</param>
		/// <param name="requestedProps">Flags to resolve.</param>
		public override void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// A style only fills properties that are both requested and not already set on the
			// appearance, so explicit appearance values always win. Default falls through to the
			// base with all flags intact.
			switch (this.style)
			{
				#region Office2003OutlookNavPaneCurrentGroupHeader

				case UltraLabelExStyle.Office2003OutlookNavPaneCurrentGroupHeader:
				{
					// Resolve the BackColor
					//
					if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (AppearancePropFlags.BackColor & requestedProps) != 0)
					{
						appearance.BackColor = Office2003Colors.OutlookNavPaneCurrentGroupHeaderGradientLight;
						// Clearing the flag marks BackColor as resolved, so the base call below
						// does not replace it.
						requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
					}

					// Resolve the BackColor2
					//
					if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (AppearancePropFlags.BackColor2 & requestedProps) != 0)
					{
						appearance.BackColor2 = Office2003Colors.OutlookNavPaneCurrentGroupHeaderGradientDark;
						requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
					}

					// Resolve the BackGradientStyle
					//
					if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (AppearancePropFlags.BackGradientStyle & requestedProps) != 0)
					{
						// VerticalBump rather than the plain Vertical used at design time by
						// DesignerUtilities.ApplyOffice2003Gradient.
						appearance.BackGradientStyle = GradientStyle.VerticalBump;
						requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
					}

					// Resolve the ForeColor
					//
					if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) && (AppearancePropFlags.ForeColor & requestedProps) != 0)
					{
						appearance.ForeColor = Office2003Colors.OutlookNavPaneCurrentGroupHeaderForecolor;
						requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
					}
				}
				break;

				#endregion // Office2003OutlookNavPaneCurrentGroupHeader

				#region Office2003OutlookNavPaneGroupHeader

				// Same fill rules as the current-group case, using the non-current group-header
				// colors.
				case UltraLabelExStyle.Office2003OutlookNavPaneGroupHeader:
				{
					// Resolve the BackColor
					//
					if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (AppearancePropFlags.BackColor & requestedProps) != 0)
					{
						appearance.BackColor = Office2003Colors.OutlookNavPaneGroupHeaderGradientLight;
						requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
					}

					// Resolve the BackColor2
					//
					if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (AppearancePropFlags.BackColor2 & requestedProps) != 0)
					{
						appearance.BackColor2 = Office2003Colors.OutlookNavPaneGroupHeaderGradientDark;
						requestedProps = requestedProps & ~AppearancePropFlags.BackColor2;
					}

					// Resolve the BackGradientStyle
					//
					if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (AppearancePropFlags.BackGradientStyle & requestedProps) != 0)
					{
						appearance.BackGradientStyle = GradientStyle.VerticalBump;
						requestedProps = requestedProps & ~AppearancePropFlags.BackGradientStyle;
					}

					// Resolve the ForeColor
					//
					if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) && (AppearancePropFlags.ForeColor & requestedProps) != 0)
					{
						appearance.ForeColor = Office2003Colors.OutlookNavPaneGroupHeaderForecolor;
						requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
					}
				}
				break;

				#endregion // Office2003OutlookNavPaneGroupHeader
			}

			// Called last, so the base only resolves the flags still left in requestedProps.
			// Calling it first could resolve these properties before the style had a chance to.
			base.ResolveAppearance(ref appearance, ref requestedProps);
		}

		#endregion // ResolveAppearance

		#endregion // Methods
	}
}
