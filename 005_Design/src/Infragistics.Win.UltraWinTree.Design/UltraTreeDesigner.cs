#region Using directives

using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using ArrayList		= System.Collections.ArrayList;
using Shared        = Infragistics.Shared;
using SR            = Infragistics.Shared.SR;

#endregion

namespace Infragistics.Win.UltraWinTree.Design
{
	/// <summary>
	/// Designer for UltraTree
	/// </summary>
	public class UltraTreeDesigner : Infragistics.Win.UltraControlDesigner
	{
		internal const string DESIGNER_REG_KEY = @"Software\Infragistics\UltraWinTree";

		/// <summary>
		/// The Verbs getter runs many times. This flag makes sure the verbs are added to the base
		/// collection only once.
		/// </summary>
		private bool verbsAdded;
		private 	DesignerVerb	verbLoadSaveConfiguration;
		private 	DesignerVerb	verbColumnSetDesigner;
		
		private DesignerActionListCollection actionLists;

		#region Verbs

		/// <summary>
		/// Returns the design time verbs.
		/// </summary>
		public override DesignerVerbCollection Verbs
		{
			get
			{
				DesignerVerbCollection verbs = base.Verbs;
				// If base.Verbs is null, nothing is added and the flag stays false, so adding is
				// tried again on the next read.
				if (!this.verbsAdded && null != verbs)
				{
					if ( this.Component is UltraTree )
					{
						this.verbLoadSaveConfiguration = new DesignerVerb( SR.GetString("DesigntimeVerbLoadSaveConfiguration"), new EventHandler( this.LoadSaveConfiguration ));
						verbs.Add( this.verbLoadSaveConfiguration );

						// ---------------------
						// Column Set Designer
						// ---------------------
						
						this.verbColumnSetDesigner = new DesignerVerb( SR.GetString("DesigntimeVerbColumnSetLayoutDesigner"), new EventHandler( this.OnColumnSetLayoutDesignerClick ) );
						verbs.Add( this.verbColumnSetDesigner );

					}
					// Set even when the component is not an UltraTree, so the type check is not
					// repeated.
					this.verbsAdded = true;
				}

				// The enabled state is recomputed on every read, not only when the verbs are
				// created.
				this.SetVerbsEnabledStatus( this.Component as UltraTree );
				return verbs;
			}
		}


		/// <summary>
		/// Called to initialize a designer to supply all the verbs.
		/// </summary>
		/// <param name="component"></param>
		public override void Initialize(IComponent component)
		{
			base.Initialize( component );

			UltraTree tree = component as UltraTree;

			// This has no effect until the Verbs getter has created the verb, because
			// SetVerbsEnabledStatus returns early while it is null.
			this.SetVerbsEnabledStatus( tree );

			if ( null != tree )
			{
				((ITreeDesignInfo)tree).BeforeDataSourceChanged += new System.EventHandler( this.OnTreeBeforeDataSourceChanged );
			}	

		}

		/// <summary>
		/// Called when the designer is being distroyed.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Removes the handler added in Initialize so the tree no longer calls into this
			// designer. A new delegate with the same target and method matches the one that was
			// added.
			if ( this.Control is ITreeDesignInfo )
				((ITreeDesignInfo)this.Control).BeforeDataSourceChanged -= new System.EventHandler( this.OnTreeBeforeDataSourceChanged );

			base.Dispose (disposing);
		}

		/// <summary>
		/// Called after properties have been filtered to let you add or remove dynamic properites.
		/// </summary>
		/// <param name="properties">Properties that can be added or removed.</param>
		protected override void PostFilterProperties( IDictionary properties )
		{
			UltraTree tree = this.Component as UltraTree;

			// Disable adding to the Nodes collection
			// if binding is defined on tree
			bool dataBound = tree.DataSource != null;

			// While bound, Nodes is hidden from the property grid, so nodes cannot be added at
			// design time.
			if( dataBound )
				properties.Remove( "Nodes" );

			base.PostFilterProperties(properties);
		}

		/// <summary>
		/// Editor for Load Save Configuration button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LoadSaveConfiguration( object sender, EventArgs e )
		{
			// Any exception from building or showing the dialog is swallowed, so the verb just
			// returns.
			try
			{
				using ( LoadSaveDialog dlg = new LoadSaveDialog( this.Control as UltraTree ) )
				{
					this.ShowDialog( dlg );
				}
			}
			catch ( Exception )
			{
			}
		}

		
		private void OnColumnSetLayoutDesignerClick( object sender, System.EventArgs e )
		{
		
			IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;

			// A transaction is created only when a host exists. The change service is fetched only
			// when there is a transaction.
			DesignerTransaction dt = null == host ? null : host.CreateTransaction( SR.GetString("UltraTreeDesignerTransaction_ModifyColumnsetLayout") );
			IComponentChangeService cs = null == dt ? null : this.GetService( typeof( IComponentChangeService ) ) as IComponentChangeService;

			DialogResult dlgResult = DialogResult.None;

			try
			{
				if ( null != cs )
				{
					// Marks the whole control (null member) as changed inside the transaction, so
					// the dialog's edits are recorded with it.
					cs.OnComponentChanging( this.Control, null );
					cs.OnComponentChanged( this.Control, null, null, null );
				}

				using ( ColumnSetDesignerDialog dlg = new ColumnSetDesignerDialog( this.Control as UltraTree ) )
				{
					dlgResult = this.ShowDialog( dlg );
				}

				if ( null != dt )
				{
					// Any result other than OK cancels the transaction, including closing the
					// dialog.
					if ( dlgResult != DialogResult.OK )
						dt.Cancel( );
					else	
						dt.Commit( );
				}
			}
			catch 
			{
				// An exception cancels the transaction and is then swallowed.
				if ( null != dt )
					dt.Cancel( );
			}
		}


		/// <summary>
		/// Common show dialog function that uses IUIService if available.
		/// </summary>
		/// <param name="frm"></param>
		/// <returns></returns>
		private DialogResult ShowDialog( System.Windows.Forms.Form frm ) 
		{ 
			// IUIService parents the dialog to the host's UI. Without that service, the control is
			// used as the owner.
			IUIService uiService = this.GetService( typeof( IUIService ) ) as IUIService; 
			if (null != uiService ) 
			{ 
				return uiService.ShowDialog( frm ); 
			} 
			else 
			{ 
				return frm.ShowDialog( this.Control ); 
			} 
		} 

		/// <summary>
		/// Enables/Disables designer verbs.
		/// </summary>
		/// <param name="tree"></param>
		private void SetVerbsEnabledStatus( UltraTree tree )
		{
			// The verb is null until the Verbs getter has run, and the tree is null for a
			// component of another type.
			if ( null == this.verbLoadSaveConfiguration )
				return;
				
			if ( null == tree )
				return;

			// The configuration verb is disabled on inherited controls.
			this.verbLoadSaveConfiguration.Enabled = !this.Inherited;
		}

		/// <summary>
		/// Returns true if there is at least one column in the tree.
		/// </summary>
		/// <param name="tree"></param>
		/// <returns></returns>
		private bool HasAtLeastOneColumn( UltraTree tree )
		{
			// True if the root column set or any column set in the collection has a column that is
			// not chaptered.
			if ( ColumnSetDesignerDialog.HasNonChapteredColumns( tree.ColumnSettings.RootColumnSet ) )
				return true;
			
			foreach ( UltraTreeColumnSet columnSet in tree.ColumnSettings.ColumnSets )
			{
				if ( ColumnSetDesignerDialog.HasNonChapteredColumns( columnSet ) )
					return true;
			}

			return false;
		}

		// Provide a confirmation threatment before setting the data source and clear the 
		// auto-generated columnsets when the data source is changed.
		// 
		private void OnTreeBeforeDataSourceChanged( object sender, EventArgs e )
		{
			UltraTree tree = this.Control as UltraTree;
			if ( null == tree )
				return;

			int count = 0;
			ColumnSetsCollection columnSets = tree.ColumnSettings.ColumnSets;
			foreach ( UltraTreeColumnSet columnSet in columnSets )
			{
				if ( columnSet.IsAutoGenerated )
					count++;
			}

			if ( count > 0 )
			{
				IUIService srv = this.GetService( typeof( IUIService ) ) as IUIService;
				IWin32Window win32Wnd = null == srv ? this.Control : srv.GetDialogOwnerWindow( );

				string msg = SR.GetString( "UltraTreeDesigner_ClearColumnsetsMessage" );
				string header = SR.GetString( "UltraTreeDesigner_ClearColumnsetsTitle" );				
				if ( DialogResult.Yes == MessageBox.Show( win32Wnd, msg, header, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) )
				{
					// Iterates backwards so RemoveAt does not shift items not yet visited. With 3
					// sets, removing index 2 leaves indexes 0 and 1 unchanged.
					for ( int i = columnSets.Count - 1; i >= 0; i-- )
					{
						if ( columnSets[i].IsAutoGenerated )
							columnSets.RemoveAt( i );
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Returns or Sets ActionLists Property.
		/// </summary>
		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// Created on first access and cached. The UltraTree passed in is the control at
				// that moment.
				if (actionLists == null)
				{
					actionLists = new DesignerActionListCollection();
					actionLists.Add(new UltraTreeActionList(this.Control as UltraTree));
				}

				return actionLists;
			}
		}

		/// <summary>
		/// Called when a new component has been created.
		/// </summary>
		/// <param name="defaultValues">An IDictionary containing the default property values.</param>
		public override void InitializeNewComponent(IDictionary defaultValues)
		{
			base.InitializeNewComponent(defaultValues);
		}

		#region UltraTreeActionList class
		/// <summary>
		/// Class used to create smart tags for the UltraTree control.
		/// </summary>
		public class UltraTreeActionList : Infragistics.Win.Design.UltraActionListBase<UltraTree>
		{
			/// <summary>
			/// Creates a new instance of the UltraTreeActionList class when provided with an UltraTree control object.
			/// </summary>
			/// <param name="product">The UltraTree control for which it will implement the smart tags.</param>
			public UltraTreeActionList(UltraTree product) : base(product)
			{
			}

			/// <summary>
			/// Overridden.
			/// </summary>
			/// <param name="actionItems"></param>
			protected override void CreateActionItems(DesignerActionItemCollection actionItems)
			{
				this.AddActionPropertyItem(actionItems, "DataSource", SR.GetString("UltraTreeActionList_P_DataSource_DisplayName"), "DataSource");
				this.AddActionPropertyItem(actionItems, "DataMember", SR.GetString("UltraTreeActionList_P_DataMember_DisplayName"), "DataMember");
				this.AddActionPropertyItem(actionItems, "Dock", SR.GetString("UltraTreeActionList_P_Dock_DisplayName"), "Dock");
				this.AddActionPropertyItem(actionItems, "ViewStyle", SR.GetString("UltraTreeActionList_P_ViewStyle_DisplayName"), "ViewStyle");
				this.AddActionPropertyItem(actionItems, "NodeConnectorStyle", SR.GetString("UltraTreeActionList_P_NodeConnectorStyle_DisplayName"), "NodeConnectorStyle");

				// EditNodes is offered only while unbound. This matches PostFilterProperties
				// hiding Nodes when DataSource is set.
				if ( null == Product.DataSource )
					this.AddActionMethodItem(actionItems, this, "EditNodes", SR.GetString("UltraTreeActionList_M_EditNodes_DisplayName"), this.GetCategory("Nodes"), SR.GetString("UltraTreeActionList_M_EditNodes_Description"));

				this.AddActionMethodItem(actionItems, this, "EditColumnSets", SR.GetString("UltraTreeActionList_M_EditColumnSets_DisplayName"), this.GetCategory("ColumnSettings"), SR.GetString("UltraTreeActionList_M_EditColumnSets_Description"));
			}

			#region Design-Time Only Properties

			[
			AttributeProvider(typeof(IListSource))
			]
			public object DataSource
			{
				get { return base.GetReferenceTypeValue<object>("DataSource"); }
				set { base.SetValue("DataSource", value, true); }
			}

			[
			Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))
			]
			public string DataMember
			{
				get { return base.GetReferenceTypeValue<string>("DataMember"); }
				set { base.SetValue("DataMember", value); }
			}

			public DockStyle Dock
			{
				get { return base.GetValueTypeValue<DockStyle>("Dock"); }
				set { base.SetValue("Dock", value); }
			}

			public ViewStyle ViewStyle
			{
				get { return base.GetValueTypeValue<ViewStyle>("ViewStyle"); }
				set { base.SetValue("ViewStyle", value); }
			}

			public NodeConnectorStyle NodeConnectorStyle
			{
				get { return base.GetValueTypeValue<NodeConnectorStyle>("NodeConnectorStyle"); }
				set { base.SetValue("NodeConnectorStyle", value); }
			}
			#endregion //Design-Time Only Properties

			#region Designer Methods

			/// <summary>
			/// Shows the editor for the Nodes collection.
			/// </summary>
			public void EditNodes()
			{
				base.ShowUITypeEditor("Nodes");
			}

			/// <summary>
			/// Shows the editor for the column sets.
			/// </summary>
			public void EditColumnSets()
			{
				base.ShowUITypeEditor("ColumnSettings_ColumnSets");
			}
			#endregion //Designer Methods
		}
		#endregion //UltraTreeActionList class
	}
}
