using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Security;
using System.Security.Permissions;
using System.Resources;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTree.Design
{
	#region IGToolTip

	/// <summary>
	/// The designer exposes a ToolTip property on every Control and reads and writes it through
	/// GetToolTip and SetToolTip.
	/// </summary>
	[ProvideProperty("ToolTip", typeof(Control))]
	[ToolboxItem( false )]
	internal class IGToolTip : UltraComponentBase, IExtenderProvider
	{
		private System.ComponentModel.IContainer container;
		private Hashtable extenderPropertyTable;
		private Infragistics.Win.ToolTip tooltip;
		public IGToolTip()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			this.extenderPropertyTable = new Hashtable(5);
		}
		
		/// <summary>
		/// Adding this to the container means it is disposed along with the container.
		/// </summary>
		public IGToolTip(System.ComponentModel.IContainer container) : this()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			this.container = container;
			// if a container is provided, register this component with it
			if( this.container != null )
				this.container.Add( this );
		}

		#region IExtenderProvider implementation
		
		/// <summary>
		/// Specifies whether this object can provide the extender property to the specified object.
		/// </summary>
		/// <param name="extendee">The <see cref="System.Object"/> to receive the extender property.</param>
		/// <returns>True if the control is compatible of type <see cref="Control"/>; otherwise, false.</returns>
		bool IExtenderProvider.CanExtend( object extendee )
		{
			// Since we are extending all controls, then just check to see whether
			// the object is a control.
			//
			if ( extendee is Control )
				return true;
			else
				return false;
		}

		#endregion //IExtenderProvider implementation

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			// Clear every entry first, which unhooks all control events, then dispose the tooltip,
			// then the base.
			if ( disposing )
			{
				// free the hash table's storage objects
				if ( this.extenderPropertyTable != null && this.extenderPropertyTable.Count > 0 )
				{
					// Copy the keys first, because SetToolTip removes entries from the table, and
					// changing a Hashtable while enumerating its Keys throws.
					object[] controls = new Object[this.ExtenderPropertyTable.Count];
					this.ExtenderPropertyTable.Keys.CopyTo( controls, 0 );

					foreach ( Control control in controls )
						this.SetToolTip( control, null );
				}

				// Dispose the tooltip created by the extender.
				//
				this.DisposeToolTip();
			}
			
			base.Dispose( disposing );
		}
		#endregion //Dispose

		#region Property Accessors

		/// <summary>
		/// Returns the tooltip for the specified control.
		/// </summary>
		/// <param name="control">The control for which you want the tool tip.</param>
		[DefaultValue(null)]
		public string GetToolTip( System.Windows.Forms.Control control )
		{
			// Returns null for controls without a tooltip. The Hashtable indexer does not throw on
			// a missing key.
			return this.ExtenderPropertyTable[control] as string;
		}

		/// <summary>
		/// Associates a tool tip with the specified control.
		/// </summary>
		/// <param name="control">The control to be associated with the tool tip.</param>
		/// <param name="text">The tool to be associated with the control.</param>
		/// <remarks>
		/// <p class="body">If the value of the text parameter is, null or an empty sstring (""), the tooltip 
		/// will be removed from the control.</p>
		/// </remarks>
		public void SetToolTip( System.Windows.Forms.Control control, string text )
		{
			// ensure that only Controls are passed into this routine
			//
			if ( !((IExtenderProvider)this).CanExtend( control ) )
				return;

			// flags indicating whether the tooltip exists in the property table
			// and whether it is currently defined.
			//
			bool alreadyExists = this.ExtenderPropertyTable.Contains( control );
			// Null and "" are both treated as empty. Setting empty text on a control that is not
			// in the table matches no branch below and does nothing.
			bool empty = ( null == text ) || ( text.Length == 0 );

			// if the control exists already in the hashtable but the text
			// being set is empty, the unhook events and delete the text
			// from the hashtable
			//
			if ( alreadyExists )
			{
				if ( empty )
				{
					// Unhook before removing so hover, leave and dispose events stop reaching a
					// control that no longer has an entry.
					this.UnhookExtenderComponent( control );
					this.ExtenderPropertyTable.Remove( control );

					// if we own the tool tip, get rid of it
					//
					this.DisposeToolTipIfOwned( control );
					return;
				}
			}

			// if the control does not already exist in the property table and the
			// text being set is not empty, insert the component into the hashtable
			// and then hook the Disposed event for the component
			//
			if ( !alreadyExists && !empty )
			{
				// Add cannot hit a duplicate key here because alreadyExists is false. The handlers
				// are hooked only once, when the control is first added.
				this.ExtenderPropertyTable.Add( control, text );
				this.HookExtenderComponent( control );
				return;
			}

			// if the control already exists in the hashtable and it has a valid
			// string object to render, update the hashtable
			//
			if (alreadyExists && !empty)
				this.ExtenderPropertyTable[control] = text;
		}


		#endregion //Property Accessors	

		#region Utility Methods

		private void UnhookExtenderComponent( System.Windows.Forms.Control control )
		{
			if ( null != control )
			{
				control.MouseLeave -= new EventHandler( this.OnExtendedControlMouseLeave );
				control.MouseHover -= new EventHandler( this.OnExtendedControlMouseHover );
				control.Disposed -= new EventHandler( this.OnExtendedControlDisposed );
			}
		}

		private void HookExtenderComponent( System.Windows.Forms.Control control )
		{
			if ( null != control )
			{
				control.MouseLeave += new EventHandler( this.OnExtendedControlMouseLeave );
				control.MouseHover += new EventHandler( this.OnExtendedControlMouseHover );
				control.Disposed += new EventHandler( this.OnExtendedControlDisposed );
			}
		}
		#endregion //Utility Methods

		#region Event Handling

		private void OnExtendedControlMouseHover(object sender, EventArgs e)
		{
			this.ShowToolTip( sender as Control );
		}

		

		private void OnExtendedControlMouseLeave(object sender, EventArgs e)
		{
			this.HideToolTip();
		}

		/// <summary>
		/// A disposed control clears its own entry. This unhooks its handlers and drops it from the
		/// table, so the table does not keep a dead control.
		/// </summary>
		private void OnExtendedControlDisposed( object sender, EventArgs e )
		{
			this.SetToolTip( sender as Control, null );
		}

		#endregion //Event Handling

		#region ToolTip Handling
		
		private void ShowToolTip( Control control )
		{
			// if we don't receive a valid control, then there is nothing to show
			//
			if ( null == control )
				return;

			// verify if we currently own a tooltip, we need to get rid of it because the tooltip
			// does not get disposed
			//
			this.DisposeToolTipIfOwned( control );

			// if we don't have an existing tool tip object that is not visible, then create one
			//
			if ( null == this.tooltip )
			{
				// A tooltip made for this control was just disposed above, so hovering the same
				// control again always builds a new one. A tooltip from another control is reused
				// and retargeted below.
				this.tooltip = new Infragistics.Win.ToolTip( control );
			}
			
			// Specify the owner explicitly from here
			//
			this.tooltip.Owner = GetOwningForm( control );

			// The indexer returns null for a control with no entry, so the text may be null.
			this.tooltip.ToolTipText = this.ExtenderPropertyTable[control] as string;
			this.tooltip.Show();
		}
		
		// Use FindForm. It's not guaranteed that the control will have a TopLevelControl
		// as it may not be parented yet. FindForm will also return forms that don't derive from
		// container control, example are custom forms.
		//
		private static Form GetOwningForm( Control control )
		{
			try
			{
				// The assert covers the rest of this method, so FindForm can run under partial
				// trust. If it is refused, the tooltip gets no owner form.
				new UIPermission(UIPermissionWindow.AllWindows).Assert();
				return control.FindForm();
			}
			catch ( SecurityException ) { return null; }
		}
		
		
		// Disposes of the tooltip if the control
		// has changed.  Otherwise the tooltip will still be visible
		// even if mouse hovering over another control
		//
		private void DisposeToolTipIfOwned( Control owner )
		{
			// if a tooltip exists and the owner is the 
			// same as that passed in, then dispose
			// the tooltip
			//
			if ( null != this.tooltip )
			{
				// Only a tooltip created for this same control is disposed. One created for
				// another control is left alone.
				if ( this.tooltip.OwningControl == owner )
					this.DisposeToolTip();
			}
		}

		/// <summary>
		/// Method that disposes of the tooltip safely.
		/// It hides the tooltip and then calls Dispose.
		/// </summary>
		private void DisposeToolTip()
		{
			if ( null != this.tooltip )
			{
				// hide the tooltip
				this.tooltip.Hide();
				
				// dispsose the tooltip
				this.tooltip.Dispose();
				// Clear the field so later hide and dispose calls do nothing, and the next hover
				// creates a new tooltip.
				this.tooltip = null;
			}
		}

		/// <summary>
		/// Hides the current tooltip.
		/// </summary>
		private void HideToolTip()
		{
			if ( null != this.tooltip )
				this.tooltip.Hide();
		}
		#endregion //ToolTip Handling

		#region Properties
		private Hashtable ExtenderPropertyTable
		{
			get { return this.extenderPropertyTable; }
		}
		#endregion //Properties
	}
	#endregion // IGToolTip
}
