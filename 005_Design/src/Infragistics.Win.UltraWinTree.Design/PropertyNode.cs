/*
 * Shows one property of an object as a tree node: a bool property is edited through the node's own
 * check box, and an enum property through one child node per enum value. Those children are option
 * buttons, or check boxes when the enum type carries FlagsAttribute. RefreshProperty copies the
 * property's current value into the check states. OnObjectPropChanged goes the other way: it
 * writes a changed check state back to the property, then refreshes. The shared
 * isRefreshingProperty flag keeps the check-state changes made during a refresh from being written
 * back as edits.
 */
using System;
using System.Runtime.CompilerServices;
using Infragistics.Shared;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree.Design
{
	#region PropertyNode

	internal class PropertyNode : UltraTreeNode
	{
		/// <summary>
		/// Descriptor read and written against propertyOwner; the constructor rejects null, so it
		/// is never null after construction.
		/// </summary>
		private PropertyDescriptor	property;
		private object				propertyOwner;
		/// <summary>
		/// True while RefreshProperty runs; OnObjectPropChanged ignores every change while it is
		/// set.
		/// </summary>
		private bool				isRefreshingProperty;

		#region Constructors

		/// <summary>
		/// The node text starts as the property name, and RefreshProperty then sets the node style
		/// and check states from the current value.
		/// </summary>
		public PropertyNode( PropertyDescriptor property, object propertyOwner )
		{
			if ( property == null )
				throw new ArgumentNullException();

			this.property = property;
			this.propertyOwner = propertyOwner;

			this.Text = this.property.Name;
			
			this.RefreshProperty();
		}

		public PropertyNode( PropertyDescriptor property, object propertyOwner, string key )
			: this( property, propertyOwner, key, null )
		{
		}

		public PropertyNode( PropertyDescriptor property, object propertyOwner, string key, string text )
			: this( property, propertyOwner )
		{
			( (KeyedSubObjectBase)this ).Key = key;
			// A null text keeps the property name set by the chained constructor.
			this.Text = text ?? this.Text;
		}
		#endregion // Constructors

		#region Properties
		public PropertyDescriptor Property
		{
			get
			{
				return this.property;
			}
		}

		public object PropertyValue
		{
			get
			{
				return this.property.GetValue( this.propertyOwner );
			}
			set
			{
				this.property.SetValue( this.propertyOwner, value );
			}
		}
		#endregion // Properties

		#region Methods
		#region Static

		/// <summary>
		/// Looks only at attributes declared on the type itself (inherit is false) and returns the
		/// first FlagsAttribute, or null when there is none.
		/// </summary>
		internal static FlagsAttribute GetFlagAttribute( Type type )
		{
			object[] attribs = type.GetCustomAttributes( typeof( FlagsAttribute ), false );

			if ( attribs == null || attribs.Length == 0 )
				return null;

			return attribs[0] as FlagsAttribute;
		}
		#endregion Static
		#region Instance
		internal void RefreshProperty( )
		{
			// The previous value is restored rather than cleared, so an outer refresh still sees
			// the flag set if refreshes nest.
			bool oldIsRefreshing = this.isRefreshingProperty;

			try
			{
				this.isRefreshingProperty = true;

				this.RefreshPropertyHelper( );
			}
			finally
			{
				this.isRefreshingProperty = oldIsRefreshing;
			}
		}

		private void RefreshPropertyHelper( )
		{
			Type type = this.Property.PropertyType;

			// Property types other than bool or enum leave the node unchanged.
			if ( type == typeof( bool ) )
			{
				this.Override.NodeStyle = NodeStyle.CheckBox;
				this.CheckedState = ( (bool)this.PropertyValue ) ? CheckState.Checked : CheckState.Unchecked;
			}
			else if ( type.IsEnum )
			{
				FlagsAttribute flagsAttribute = GetFlagAttribute( this.Property.PropertyType );

				this.Override.NodeStyle = NodeStyle.Standard;

				// Child nodes are built once; later refreshes only update their check states, and
				// the child style is chosen only on that first pass.
				if ( this.HasNodes == false )
				{
					foreach ( object value in Enum.GetValues( this.Property.PropertyType ) )
						this.Nodes.Add( new EnumPropertyValueNode( (Enum)value ) );

					if ( flagsAttribute != null )
						this.Nodes.Override.NodeStyle = NodeStyle.CheckBox;
					else
						this.Nodes.Override.NodeStyle = NodeStyle.OptionButton;
				}

				Enum currentValue = (Enum)this.PropertyValue;

				// Example for a Flags enum with None=0, A=1, B=2: a value of 3 checks A and B but
				// not None, because zero is skipped; a value of 0 checks only None, through
				// equality.
				foreach ( UltraTreeNode node in this.Nodes )
				{
					EnumPropertyValueNode enumNode = node as EnumPropertyValueNode;

					if ( enumNode == null )
						continue;

					// a flag other than none is checked while it is set in the value
					enumNode.CheckedState = Object.Equals( currentValue, enumNode.EnumValue ) ||
						( flagsAttribute != null && Convert.ToInt64( enumNode.EnumValue ) != 0 && currentValue.HasFlag( enumNode.EnumValue ) ) ? CheckState.Checked : CheckState.Unchecked;
				}
			}
		}
		
		private object GetValueAsPropertyType( )
		{
			if ( this.Property.PropertyType == typeof( bool ) )
				return ( this.CheckedState == CheckState.Checked );

			return null;
		}
		#endregion
		#endregion // Methods

		#region Overrides
	
		protected override void OnObjectPropChanged(PropChangeInfo propChange)
		{
			if ( this.isRefreshingProperty == false )
			{
				// Only CheckedState changes found through FindTrigger become property writes;
				// other notifications go straight to the base class.
				PropChangeInfo trigger = propChange.FindTrigger( null );

				if ( trigger.PropId is PropertyIds &&
					(PropertyIds)trigger.PropId == PropertyIds.CheckedState )
				{
					if ( trigger.Source is EnumPropertyValueNode && GetFlagAttribute( this.Property.PropertyType ) != null )
					{
						// a flag's node sets or clears that flag alone
						EnumPropertyValueNode flagNode = (EnumPropertyValueNode)trigger.Source;
						// Example: flags 1 with B (2) checked gives 1|2 = 3; with A (1) unchecked,
						// 3 & ~1 gives 2.
						long flags = Convert.ToInt64( this.PropertyValue ), flag = Convert.ToInt64( flagNode.EnumValue );

						this.PropertyValue = Enum.ToObject( this.Property.PropertyType, flagNode.CheckedState == CheckState.Checked ? flags | flag : flags & ~flag );
					}
					else if ( trigger.Source is EnumPropertyValueNode )
						this.PropertyValue = ((EnumPropertyValueNode)trigger.Source).EnumValue;
					else if ( trigger.Source == this )
						this.PropertyValue = this.GetValueAsPropertyType( );

					// Refreshing re-syncs every child, so checking one option button unchecks the
					// rest.
					this.RefreshProperty( );
				}
			}

			// The base handler runs for every notification, handled or not.
			base.OnObjectPropChanged(propChange);
		}


		#endregion
	}
	#endregion  // PropertyNode

	#region EnumPropertyValueNode

	internal class EnumPropertyValueNode : UltraTreeNode
	{
		private Enum enumValue;

		public EnumPropertyValueNode( Enum enumValue )
		{
			this.enumValue = enumValue;

			// The display text comes from a resource key built from the enum type name and the
			// value name.
			string resourceID = string.Format( "ColumnSetLayout_Enum_{0}_{1}",
				enumValue.GetType().Name,
				enumValue.ToString() );
			this.Text = SR.GetString( resourceID );
		}

		public Enum EnumValue
		{
			get
			{
				return this.enumValue;
			}
		}

	}

	#endregion  // EnumPropertyValueNode
}
