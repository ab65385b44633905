/*
 * Lets the user edit a copy of one grid column's value-based appearance mappings. The constructor
 * clones the column's ConditionValueAppearance. On Load, CreateDataSource turns each condition
 * into a row object in the shared ArrayList "list", which is bound to a grid created on first use.
 * Buttons, cell buttons and the group and formula sub-dialogs add, edit, delete and reorder those
 * row objects, and the property grid edits the Appearance of the active or selected rows. Reading
 * the ConditionValueAppearance property rebuilds the mappings from the grid rows in display order,
 * so the caller must read it after the dialog closes.
 */
#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Xml.Serialization;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinCalcManager.FormulaBuilder;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;


#endregion // Using directives

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// Summary description for ConditionValueAppearanceForm
	/// </summary>
	/// <remarks>
	/// <p class="body">This class implements a documented, supported dialog 
	/// box that lets an application end-user create grid-specific Value-Based 
	/// Appearance mappings. A grid's Value-Based Appearance mappings are 
	/// aggregated as a single instance of a <see cref="ConditionMappingCollection"/>.</p>
	/// <p class="body">You can use this form as-is to add or edit a 
	/// ConditionValueAppearance instance. However, for the sake of 
	/// best practices and future-upgrade stability you should consider this 
	/// class an example for creating your own form as opposed to directly 
	/// using this one in your applications.</p>
	/// </remarks>
	public class ConditionValueAppearanceForm : Form
	{


		private Infragistics.Win.Misc.UltraButton btnDeleteCondition;
		private Infragistics.Win.Misc.UltraButton btnOK;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraButton btnMoveUp;
		private Infragistics.Win.Misc.UltraButton btnMoveDown;
		private System.ComponentModel.IContainer components = null;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkApplyAllConditions;
		private Infragistics.Win.UltraWinGrid.UltraGrid grid;
		/// <summary>
		/// Backing store for the grid; created or cleared by CreateDataSource and changed in place
		/// by the add, delete and move handlers, so the grid must be refreshed after each change.
		/// </summary>
		private System.Collections.ArrayList list;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private Infragistics.Shared.UltraPropPagePropertyGrid propertyGrid1;
		private System.Windows.Forms.Splitter splitter1;
		private Infragistics.Win.Misc.UltraButton btnAddCondition;
		private Infragistics.Win.Misc.UltraButton btnAddConditionGroup;
		/// <summary>
		/// Working copy that the dialog edits; it is null when the column had no mappings until the
		/// first rebuild creates one.
		/// </summary>
		private ConditionValueAppearance conditionValueAppearance;		
		/// <summary>
		/// Holds the most recently shown group dialog so that Dispose can release it.
		/// </summary>
		private ConditionGroupForm frmConditionGroup;
		private Infragistics.Win.Misc.UltraButton btnAddFormulaCondition;

		// this is the associated grid column
		private UltraGridColumn associatedGridColumn;		
		private System.Windows.Forms.ImageList ilLegend;
		/// <summary>
		/// Holds the most recently shown formula dialog so that Dispose can release it.
		/// </summary>
		private Infragistics.Win.UltraWinCalcManager.FormulaBuilder.FormulaBuilderDialog formulaDialog;
		private Infragistics.Win.Misc.UltraGroupBox grpLegend;
		private Infragistics.Win.Misc.UltraLabel lblOperatorCondition;
		private Infragistics.Win.Misc.UltraLabel lblConditionGroup;
		private Infragistics.Win.Misc.UltraLabel lblFormulaCondition;
		private Infragistics.Win.Misc.UltraLabel lblTrueCondition;
		private Infragistics.Win.Misc.UltraLabel lblPropertyGrid;

		/// <summary>
		/// Used to keep track of the UltraGridColumn's data type.
		/// </summary>
		private Type dataType = typeof(object);
		private Infragistics.Win.Misc.UltraButton btnTrueCondition;

		/// <summary>
		/// Initializes a new instance of the ConditionValueAppearanceForm class.
		/// </summary>
		/// <param name="column"></param>
		/// <remarks>
		/// Represents a documented, supported dialog box that 
		/// lets an application end-user create grid-specific 
		/// Value-Based Appearance mappings.
		/// </remarks>
		public ConditionValueAppearanceForm( UltraGridColumn column )
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			// Captured before InitializeLayout runs, because the unbound Value column is typed
			// from this field.
			this.dataType = column.DataType;
			// The form works on the instance returned by ICloneable.Clone rather than on the
			// column's own mapping, and never assigns anything back to the column.
			this.conditionValueAppearance = (column.ValueBasedAppearance != null) ? (ConditionValueAppearance)((ICloneable)column.ValueBasedAppearance).Clone() : null;
			this.associatedGridColumn = column;
			if( this.conditionValueAppearance == null )
			{
				// This runs after InitializeComponent has wired CheckedChanged, so a change of
				// value here runs that handler. It reads the ConditionValueAppearance property,
				// which creates an empty instance with ApplyAllMatchingConditions set to true
				// before Load runs.
				this.chkApplyAllConditions.Checked = true;
			}
			if ( column.Layout != null )
			{
				// The property grid is only tied to the owning grid when the column belongs to a
				// layout.
				this.propertyGrid1.Initialize(column.Layout.Grid);
			}
			
			// Replaces the designer's fixed captions with strings looked up through SR.
			this.InitializeUI();
		}

		/// <summary>
		/// Public property to access the <see cref="ConditionValueAppearance"/> of this dialog box.
		/// </summary>
		/// <value>The return value of the property is null if no
		/// <see cref="ConditionAppearanceRow"/> or <see cref="ConditionGroupAppearanceRow"/>
		/// instances have been listed in the first visible column of the dialog box.</value>
		public ConditionValueAppearance ConditionValueAppearance
		{
			get
			{
				// Every read clears and rebuilds the mappings from the current rows, creating an
				// instance if none exists. The returned value is therefore never null, and with no
				// rows it is an empty instance.
				this.UpdateConditionValueAppeareance();
				return this.conditionValueAppearance;
			} 
		}

		/// <summary>
		/// Workhorse ultra grid of this dialog form. Contains all of the UI 
		/// that an application end-user needs to add mappings between Criteria 
		/// and Appearance attributes for the selected column.
		/// </summary>
		internal UltraGrid Grid
		{
			get
			{
				// Created lazily on first access, so the event handlers below are attached exactly
				// once and the grid lives inside panel1.
				if ( this.grid == null )
				{
					// Grid is accessed
					//
					this.grid = new UltraGrid();
					this.panel1.Controls.Add( this.grid );
					this.grid.Dock = DockStyle.Fill;
					
					this.grid.DrawFilter = new EditButtonDrawFilter();
					this.grid.AfterCellUpdate += new CellEventHandler(this.grid_AfterCellUpdate);
					this.grid.AfterCellActivate += new System.EventHandler(this.grid_AfterCellActivate);
					this.grid.AfterCellListCloseUp += new CellEventHandler(this.grid_AfterCellListCloseUp);
					this.grid.AfterRowActivate += new System.EventHandler(this.grid_AfterRowActivate);
					this.grid.AfterSelectChange += new AfterSelectChangeEventHandler(this.grid_AfterSelectChange);
					this.grid.ClickCellButton += new CellEventHandler(this.grid_ClickCellButton);
					this.grid.InitializeLayout += new InitializeLayoutEventHandler(this.grid_InitializeLayout);
					this.grid.InitializeRow += new InitializeRowEventHandler(this.grid_InitializeRow);
				}

				return this.grid;
			}
		}

		/// <summary>
		/// Workhorse initializer to help contain the initialization logic of this form
		/// from of a series of event handlers.
		/// </summary>
		private void InitializeGrid()
		{
			// add the empty row
			list.Add ( new ConditionAppearanceRow() );
			// Binding while the list holds one ConditionAppearanceRow lets the band's columns
			// (Operator, Value, IsCaseSensitive and so on) come from that type. Clearing the list
			// and reloading afterwards leaves the grid with that schema and no rows.
			this.Grid.DataSource = list;
			list.Clear();

			this.Grid.Rows.Refresh( RefreshRow.ReloadData, false );
		}

		/// <summary>
		/// Workhorse initializer to help contain the initialization logic of this form 
		/// from of a series of event handlers.
		/// </summary>
		private void InitializeUI()
		{
			this.btnAddCondition.Text			= SR.GetString( "ConditionalFormatting_AddOperatorCondition_Button" );
			this.btnAddConditionGroup.Text		= SR.GetString( "ConditionalFormatting_AddConditionGroup_Button" );
			this.btnAddFormulaCondition.Text	= SR.GetString( "ConditionalFormatting_AddFormulaCondition_Button" );
			this.btnTrueCondition.Text			= SR.GetString( "ConditionalFormatting_AddTrueCondition_Button" );
			this.btnCancel.Text					= SR.GetString( "Button_Cancel" );
			this.btnOK.Text						= SR.GetString( "Button_OK" );
			this.btnDeleteCondition.Text		= SR.GetString( "ConditionalFormatting_DeleteCondition_Button" );
			this.btnMoveDown.Text				= SR.GetString( "ConditionalFormatting_MoveDown_Button" );
			this.btnMoveUp.Text					= SR.GetString( "ConditionalFormatting_MoveUp_Button" );
			this.grpLegend.Text					= SR.GetString( "ConditionalFormatting_Legend_Header" );
			this.lblOperatorCondition.Text		= SR.GetString( "ConditionalFormatting_Legend_OperatorCondition" );
			this.lblConditionGroup.Text			= SR.GetString( "ConditionalFormatting_Legend_ConditionGroup" );
			this.lblFormulaCondition.Text		= SR.GetString( "ConditionalFormatting_Legend_FormulaCondition" );
			this.lblTrueCondition.Text			= SR.GetString( "ConditionalFormatting_Legend_TrueCondition" );
			this.Text							= SR.GetString( "ConditionalFormatting_AddConditionAppearanceMappings" );
			this.chkApplyAllConditions.Text     = SR.GetString( "ConditionalFormatting_ApplyAllMatchingConditions_Checkbox" );
			this.lblPropertyGrid.Text			= SR.GetString( "ConditionalFormatting_PropertyGrid_Label" );
		}

		/// <summary>
		/// Workhorse method to help contain the logic 
		/// to initialize the form's data source.
		/// </summary>
		private void CreateDataSource()
		{
			// Reuses the same ArrayList when it exists, so the grid stays bound to this one
			// instance.
			if ( list == null )
			{
				list = new System.Collections.ArrayList();
			}
			else
			{
				list.Clear();
			}

			if ( this.conditionValueAppearance != null
				&& this.conditionValueAppearance.Count > 0 )
			{
				bool refresh = false;
				IEnumerator enumerator = this.conditionValueAppearance.Conditions;

				while( enumerator.MoveNext() )
				{
					// A ComplementCondition is unwrapped so the row is built from its inner
					// condition and marked as a complement. The appearance is still looked up with
					// the original wrapper, because that is the key stored in the mapping.
					bool isComplement = false;
					ICondition iCondition = (ICondition)enumerator.Current;
					ICondition subCondition = iCondition;

					// Check to see if the criteria is complementable
					// so that we know whether to use the Complement or 
					// the first non-Complement criteria encountered
					//
					if ( iCondition is ComplementCondition )
					{
						isComplement = true;
						subCondition = ((ComplementCondition)iCondition).Condition;
					}

					if ( subCondition is OperatorCondition )
					{
						OperatorCondition operatorCondition = subCondition as OperatorCondition;
						ConditionAppearanceRow appearanceRow = new ConditionAppearanceRow( operatorCondition, 
							this.conditionValueAppearance[ iCondition ], isComplement );
						list.Add( appearanceRow );
					}
					else if ( subCondition is ConditionGroup )
					{
						// If the first item is not a ConditionAppearanceRow, the grid is first
						// bound through InitializeGrid so the schema still comes from
						// ConditionAppearanceRow. The later reload then shows the real rows.
						if ( list.Count == 0 )
						{
							this.InitializeGrid();
							refresh = true;
						}
						ConditionGroup conditionGroup = subCondition as ConditionGroup;
						ConditionGroupAppearanceRow groupRow = new ConditionGroupAppearanceRow( conditionGroup,
							this.conditionValueAppearance[ iCondition ], isComplement );
						list.Add( groupRow );
					}
					else if ( subCondition is FormulaCondition )
					{
						if ( list.Count == 0 )
						{
							this.InitializeGrid();
							refresh = true;
						}
						FormulaCondition formulaMapping = subCondition as FormulaCondition;
						FormulaAppearanceRow formulaRow = new FormulaAppearanceRow( 
							formulaMapping, this.conditionValueAppearance[ iCondition ], isComplement );
						list.Add( formulaRow );
					}
					else if ( subCondition is TrueCondition )
					{
						if ( list.Count == 0 )
						{
							this.InitializeGrid();
							refresh = true;
						}
						TrueConditionAppearanceRow tRow = new TrueConditionAppearanceRow(
							this.conditionValueAppearance[ iCondition ] );
						// A true condition needs no condition object, only its appearance.
						// UpdateConditionValueAppeareance creates a fresh TrueCondition for it.
						list.Add( tRow );
					}


				}
				// refresh is true only when InitializeGrid has already bound the list, so only a
				// reload is needed. Otherwise the list of operator rows is bound here for the
				// first time.
				if( refresh )
				{
					this.Grid.Rows.Refresh( RefreshRow.ReloadData, false );
				}
				else
				{
					this.Grid.DataSource = list;
				}
			}
			else
			{
				// With no mappings, the grid is still bound so that its columns exist for the add
				// buttons.
				this.InitializeGrid();
			}
		}

		/// <summary>
		/// Workhorse method to manage the creation of the ConditionGroupForm dialog.
		/// </summary>
		private void ShowConditionGroupDialog()
		{
			this.ShowConditionGroupDialog(null);
		}

		/// <summary>
		/// Workhorse method to manage the creation of the ConditionGroupForm dialog.
		/// </summary>
		/// <param name="groupRow">The row with the condition group
		/// you're looking to edit.</param>
		private void ShowConditionGroupDialog( ConditionGroupAppearanceRow groupRow )
		{
			// A new ConditionGroupForm is built each time, given the column's data type and, when
			// editing, the group currently held by the row.
			this.frmConditionGroup = new ConditionGroupForm( this.associatedGridColumn );
			this.frmConditionGroup.DataType = dataType;
			if ( groupRow != null )
			{ 
				frmConditionGroup.ConditionGroup = groupRow.ConditionGroup;
			}
			
			// Nothing changes on Cancel, or when the dialog returns no group.
			if( this.frmConditionGroup.ShowDialog() == DialogResult.OK
				&& this.frmConditionGroup.ConditionGroup != null )
			{
				if ( groupRow != null )
				{
					groupRow.ConditionGroup = this.frmConditionGroup.ConditionGroup;
				}
				else
				{
					ConditionGroupAppearanceRow newRow = new ConditionGroupAppearanceRow(
						this.frmConditionGroup.ConditionGroup, null, false );
					list.Add( newRow );
					// The grid may not be bound yet, so it is either bound now or reloaded to show
					// the appended row.
					if ( Grid.DataSource == null )
					{
						Grid.DataSource = list;
					}
					else
					{
						Grid.Rows.Refresh( RefreshRow.ReloadData, false );
					}
					// Activating the new last row raises AfterRowActivate, which points the
					// property grid at its appearance and updates the buttons.
					Grid.Rows[ Grid.Rows.Count - 1 ].Activate();
				}
				if ( Grid.Rows.Count == 1 )
				{
					Grid.DisplayLayout.Bands[ 0 ].Columns[ "Operator" ].PerformAutoResize();
				}
			}
			// The dialog is disposed here, but the field keeps its reference.
			this.frmConditionGroup.Dispose();
		}

		/// <summary>
		/// Workhorse method to manage the creation of the FormulaBuilderDialog form.
		/// </summary>
		private void ShowFormulaBuilderDialog()
		{
			ShowFormulaBuilderDialog( null );
		}

		/// <summary>
		/// Workhorse method to manage the creation of the FormulaBuilderDialog form.
		/// </summary>
		/// <param name="formulaRow">The FormulaAppearanceRow you're looking to edit.</param>
		private void ShowFormulaBuilderDialog( FormulaAppearanceRow formulaRow )
		{
			// When editing, the row's own FormulaCondition is passed through the proxy. Otherwise
			// a new condition for the associated column is created and is only kept if the user
			// confirms.
			FormulaCondition formulaCondition = (formulaRow != null)
				? formulaRow.FormulaCondition
				: new FormulaCondition( this.associatedGridColumn );
			FormulaConditionProxy proxy = new FormulaConditionProxy( formulaCondition );
			this.formulaDialog = new FormulaBuilderDialog( proxy );
			if ( this.formulaDialog.ShowDialog() == DialogResult.OK )
			{
				if ( formulaRow != null )
				{
					// Only the formula text is copied back to the existing row; the condition
					// object stays the same.
					formulaRow.Formula = this.formulaDialog.Formula;
				}
				else
				{
					FormulaAppearanceRow newRow = new FormulaAppearanceRow( 
						formulaCondition, false );
					newRow.Formula = this.formulaDialog.Formula;
					list.Add( newRow );
					if ( Grid.DataSource == null )
					{
						Grid.DataSource = list;
					}
					else
					{
						Grid.Rows.Refresh( RefreshRow.ReloadData, false );
					}
					Grid.Rows[ Grid.Rows.Count - 1 ].Activate();
					if ( Grid.Rows.Count == 1 )
					{
						Grid.DisplayLayout.Bands[ 0 ].Columns[ "Operator" ].PerformAutoResize();
					}
				}
			}
			this.formulaDialog.Dispose();
		}

		/// <summary>
		/// Workhorse method to help contain the logic to set the 
		/// enabled/disabled states of the buttons on the dialog form.
		/// </summary>
		private void UpdateButtonStates()
		{
			// The row index comes from the active row, or from the active cell's row when no row
			// is active. Example with 3 rows and index 2 active: Move Up is enabled, and Move Down
			// is disabled because 2 < 2 is false.
			int? activeRowIndex = null;
			if ( this.Grid.ActiveRow != null || this.Grid.ActiveCell != null )
			{
				this.btnDeleteCondition.Enabled 	= true;

				if ( this.Grid.ActiveRow != null )
				{
					activeRowIndex = this.Grid.ActiveRow.Index;
				}
				else
				{
					activeRowIndex = this.Grid.ActiveCell.Row.Index;
				}
				this.btnMoveUp.Enabled				= activeRowIndex == 0
					? false
					: true;
				this.btnMoveDown.Enabled			= activeRowIndex < this.Grid.Rows.Count - 1
					? true
					: false;
			}
			else
			{
				this.btnDeleteCondition.Enabled =
					this.btnMoveDown.Enabled =
					this.btnMoveUp.Enabled = false;
			}

			IFormulaProvider column = this.associatedGridColumn as IFormulaProvider;
			// Formula conditions are offered only when the column implements IFormulaProvider and
			// has a CalcManager.
			this.btnAddFormulaCondition.Enabled = column != null && column.CalcManager != null;
			// A change of value here raises CheckedChanged, whose handler rebuilds the mappings
			// from the rows through the ConditionValueAppearance property.
			this.chkApplyAllConditions.Checked = (this.conditionValueAppearance != null)
				? this.conditionValueAppearance.ApplyAllMatchingConditions
				: false;

			
		}

		/// <summary>
		/// Workhorse method to help contain the logic to convert the row list 
		/// into a ConditionValueAppearance instance.
		/// </summary>
		private void UpdateConditionValueAppeareance()
		{
			if( this.conditionValueAppearance != null )
			{
				this.conditionValueAppearance.Clear();
			}
			else
			{
				this.conditionValueAppearance = new ConditionValueAppearance();
			}

			// Mappings are added in grid row order, so the order set with Move Up and Move Down is
			// the order in the rebuilt instance.
			for( int rowIndex = 0; rowIndex < this.Grid.Rows.Count; rowIndex++ )
			{
				UltraGridRow row = this.Grid.Rows[rowIndex];

				if( row.ListObject is ConditionAppearanceRow )
				{
					ConditionAppearanceRow condAppearanceRow = row.ListObject as ConditionAppearanceRow;
					this.conditionValueAppearance.Add(
						condAppearanceRow.Condition, condAppearanceRow.Appearance );
				}
				else if( row.ListObject is ConditionGroupAppearanceRow )
				{
					ConditionGroupAppearanceRow condGroupRow = row.ListObject as ConditionGroupAppearanceRow;
					this.conditionValueAppearance.Add(
						condGroupRow.Condition, condGroupRow.Appearance );
				}
				else if ( row.ListObject is FormulaAppearanceRow )
				{
					FormulaAppearanceRow formualaRow = row.ListObject as FormulaAppearanceRow;
					conditionValueAppearance.Add(
						formualaRow.Condition, formualaRow.Appearance );
				}
				else if( row.ListObject is TrueConditionAppearanceRow )
				{
					TrueConditionAppearanceRow tRow = row.ListObject as TrueConditionAppearanceRow;
					// A new TrueCondition is created on every rebuild, because the row stores only
					// an appearance.
					this.conditionValueAppearance.Add(
						new TrueCondition(), tRow.Appearance );
				}
			}
		}

		/// <summary>
		/// Workhorse method to help contain the logic required to properly 
		/// update the APG mechanism.
		/// </summary>
		private void UpdatePropertyGrid()
		{
			// Selected rows take precedence over the active row. With none selected, the active
			// row's appearance is shown, or nothing when no row is active.
			if ( this.grid.Selected.Rows.Count == 0 )
			{
				if ( this.grid.ActiveRow != null )
				{
					if ( this.grid.ActiveRow.ListObject is ConditionAppearanceRow )
					{
						ConditionAppearanceRow aRow = this.grid.ActiveRow.ListObject as ConditionAppearanceRow;
						propertyGrid1.SelectedObject = aRow.Appearance;
						return;
					}
					else if ( this.grid.ActiveRow.ListObject is ConditionGroupAppearanceRow )
					{
						ConditionGroupAppearanceRow aRow = this.grid.ActiveRow.ListObject as ConditionGroupAppearanceRow;
						propertyGrid1.SelectedObject = aRow.Appearance;
						return;
					}
					else if ( this.grid.ActiveRow.ListObject is FormulaAppearanceRow )
					{
						FormulaAppearanceRow aRow = this.grid.ActiveRow.ListObject as FormulaAppearanceRow;
						propertyGrid1.SelectedObject = aRow.Appearance;
						return;
					}
					else if ( this.grid.ActiveRow.ListObject is TrueConditionAppearanceRow )
					{
						TrueConditionAppearanceRow aRow = this.grid.ActiveRow.ListObject as TrueConditionAppearanceRow;
						propertyGrid1.SelectedObject = aRow.Appearance;
						return;
					}
					// An active row whose object matches none of the row types leaves the property
					// grid showing what it already had.
					if( this.grid.ActiveRow != null )
					{
						return;
					}
				}
				else
				{
					this.propertyGrid1.SelectedObject = null;
					return;
				}
			}
			else
			{
				int numRows = this.grid.Selected.Rows.Count;
				// With several rows selected, all their appearances go to SelectedObjects so that
				// one edit applies to each of them.
				object[] selectedAppearances = new object[ numRows ];
				for ( int i = 0; i < numRows; i++ )
				{
					object listObject = this.grid.Selected.Rows[ i ].ListObject;
					if ( listObject is ConditionAppearanceRow )
					{
						ConditionAppearanceRow aRow = listObject as ConditionAppearanceRow;
						selectedAppearances[i] = aRow.Appearance;
					}
					else if ( listObject is ConditionGroupAppearanceRow )
					{
						ConditionGroupAppearanceRow aRow = listObject as ConditionGroupAppearanceRow;
						selectedAppearances[i] = aRow.Appearance;
					}
					else if ( listObject is FormulaAppearanceRow )
					{
						FormulaAppearanceRow aRow = listObject as FormulaAppearanceRow;
						selectedAppearances[i] = aRow.Appearance;
					}
					else if ( listObject is TrueConditionAppearanceRow )
					{
						TrueConditionAppearanceRow aRow = listObject as TrueConditionAppearanceRow;
						selectedAppearances[i] = aRow.Appearance;
					}
				}
				
				this.propertyGrid1.SelectedObjects = selectedAppearances;
			}
		}

		#region Event Handlers

		// To Add/Delete/Modify Criteria
		private void btnAddCondition_Click(object sender, System.EventArgs e)
		{
			// The grid's data source is the shared list, so adding to it and reloading shows the
			// new empty operator row.
			ArrayList arrayList = this.Grid.DataSource as ArrayList;
			if ( arrayList == null )
			{
				this.CreateDataSource();
			}
			arrayList.Add( new ConditionAppearanceRow() );
			this.Grid.Rows.Refresh( RefreshRow.ReloadData, false );
			this.Grid.Rows[ this.Grid.Rows.Count - 1 ].Activate();
			this.UpdateButtonStates();
			// Auto-resizes the Operator column so the drop-down text fits after the new row
			// appears.
			this.Grid.DisplayLayout.Bands[ 0 ].Columns[ "Operator" ].PerformAutoResize();
		}

		private void btnAddConditionGroup_Click(object sender, System.EventArgs e)
		{
			this.ShowConditionGroupDialog();
		}

		private void btnAddFormulaCondition_Click(object sender, System.EventArgs e)
		{
			this.ShowFormulaBuilderDialog();
		}

		private void btnTrueCondition_Click(object sender, EventArgs e)
		{
			ArrayList dataList = this.Grid.DataSource as ArrayList;
			if ( dataList == null )
			{
				this.CreateDataSource();
			}
			// Appends a row that maps a true condition to an appearance; InitializeRow styles its
			// Value cell as a disabled checkbox.
			dataList.Add( new TrueConditionAppearanceRow() );
			this.Grid.Rows.Refresh( RefreshRow.ReloadData, false );
			this.Grid.Rows[ this.Grid.Rows.Count - 1 ].Activate();
			this.UpdateButtonStates();
		}

		private void btnDeleteCondition_Click(object sender, System.EventArgs e)
		{
			UltraGridRow activeRow = this.Grid.ActiveRow;
			// When no row is active but a cell is, the cell's row is deleted instead.
			if ( activeRow == null && this.Grid.ActiveCell != null )
			{
				activeRow = this.Grid.ActiveCell.Row;
			}
			int index = activeRow.Index;
			// Passing false deletes the row without asking the user to confirm.
			activeRow.Delete( false );
			// Activates the row that moved into the deleted position, or the first row when the
			// last one was removed. Example: with rows 0 to 2, deleting row 2 leaves 2 rows, index
			// 2 is not less than 2, so row 0 is activated.
			if ( index < this.Grid.Rows.Count )
			{
				this.Grid.Rows[ index ].Activate();
			}
			else if ( this.Grid.Rows.Count > 0 )
			{
				this.Grid.Rows[ 0 ].Activate();
			}
			this.UpdateButtonStates();
			this.UpdatePropertyGrid();
		}

		private void btnMoveDown_Click(object sender, System.EventArgs e)
		{
			UltraGridRow row = this.Grid.ActiveRow;
			// The item is moved within the bound list itself. Example: for [A, B, C] with A at 0,
			// removing gives [B, C] and inserting at 1 gives [B, A, C]. UpdateButtonStates
			// disables this button on the last row, so rowIndex + 1 stays in range.
			int rowIndex = row.ListIndex;
			object listObject = row.ListObject;
			this.list.Remove( listObject );
			this.list.Insert( rowIndex + 1, listObject );
			// The list now holds the same items in a new order, so refreshing the display is
			// enough to redraw the rows.
			this.Grid.Rows.Refresh( RefreshRow.RefreshDisplay, false );
			this.UpdateButtonStates();
		}

		private void btnMoveUp_Click(object sender, System.EventArgs e)
		{
			UltraGridRow row = this.Grid.ActiveRow;
			int rowIndex = row.ListIndex;
			object listObject = row.ListObject;
			this.list.Remove( listObject );
			// Example: for [A, B, C] with C at 2, removing gives [A, B] and inserting at 1 gives
			// [A, C, B]. The button is disabled on row 0, so rowIndex - 1 is never negative.
			this.list.Insert( rowIndex - 1, listObject  );
			this.Grid.Rows.Refresh( RefreshRow.RefreshDisplay, false );
			this.UpdateButtonStates();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The caller reads the ConditionValueAppearance property after this result to collect
			// the edited mappings.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		private void chkApplyAllConditions_CheckedChanged(object sender, EventArgs e)
		{
			// Going through the property first rebuilds the mappings from the rows, then stores
			// the flag on the rebuilt instance.
			this.ConditionValueAppearance.ApplyAllMatchingConditions = this.chkApplyAllConditions.Checked;
		}

		private void ConditionValueAppearanceForm_Load(object sender, System.EventArgs e)
		{
			// The rows are built here, before any button can touch the list, and then the button
			// states follow the resulting grid.
			this.CreateDataSource();
			this.UpdateButtonStates();

			if ( this.Grid.DisplayLayout.Bands[ 0 ].Columns.Exists( "Operator" ) )
			{
				this.Grid.DisplayLayout.Bands[ 0 ].Columns[ "Operator" ].PerformAutoResize( PerformAutoSizeType.None );
			}
		}

		#region Grid Event Handling

		private void grid_AfterCellActivate(object sender, System.EventArgs e)
		{
			this.UpdateButtonStates();
		}		

		private void grid_AfterCellListCloseUp(object sender, CellEventArgs e)
		{
			// Only the operator drop-down changes which cells are shown. The row is committed
			// first so the chosen operator reaches the row object.
			if ( e.Cell.Column.Key == "Operator" )
			{
				e.Cell.Row.Update();
				e.Cell.Column.PerformAutoResize( PerformAutoSizeType.None );
				// The cell value is compared with the IsNull operator by its text. IsNull takes no
				// operand, so the Value and IsCaseSensitive cells are hidden for it.
				if ( e.Cell.Value.ToString() == ConditionOperator.IsNull.ToString() )
				{
					e.Cell.Row.Cells[ "Value" ].Hidden = true;
					e.Cell.Row.Cells[ "IsCaseSensitive" ].Hidden = true;
				}
				else
				{
					e.Cell.EditorResolved.ExitEditMode( true, true );
					e.Cell.Row.Cells[ "Value" ].Hidden = false;
					e.Cell.Row.Cells[ "IsCaseSensitive" ].Hidden = false;
				}
			}
		}

		/// <summary>
		/// Event handler for the Grid's AfterCellUpdate event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grid_AfterCellUpdate(object sender, CellEventArgs e)
		{
			// Value is an unbound column added in InitializeLayout, so each edit is copied into
			// the hidden bound DataValue cell to reach the row object. True-condition rows are
			// skipped.
			if ( e.Cell.Column.Key == "Value" && !( e.Cell.Row.ListObject is TrueConditionAppearanceRow))
			{
				e.Cell.Row.Cells[ "DataValue" ].Value = e.Cell.Value;
			}
		}

		private void grid_AfterRowActivate(object sender, System.EventArgs e)
		{
			this.UpdatePropertyGrid();
			this.UpdateButtonStates();
		}

		private void grid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			this.UpdatePropertyGrid();
		}

		private void grid_ClickCellButton(object sender, CellEventArgs e)
		{
			object listObject = e.Cell.Row.ListObject;
			// The Value cell is a button only on group and formula rows, and a click reopens the
			// matching dialog to edit that row in place.
			if ( listObject is ConditionGroupAppearanceRow )
			{
				ConditionGroupAppearanceRow groupRow = listObject as ConditionGroupAppearanceRow;
				this.ShowConditionGroupDialog( groupRow );
			}
			else if ( listObject is FormulaAppearanceRow )
			{
				FormulaAppearanceRow formulaRow = listObject as FormulaAppearanceRow;
				this.ShowFormulaBuilderDialog( formulaRow );
			}
		}

		private void grid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{		
			e.Layout.Override.CellClickAction				= CellClickAction.Edit;
			e.Layout.Override.SelectTypeCell				= SelectType.None;
			e.Layout.Override.SelectTypeRow					= SelectType.Extended;
			e.Layout.AutoFitStyle							= AutoFitStyle.ExtendLastColumn;
			// These bound properties stay off screen: the appearances are edited through the
			// property grid, and DataValue is filled from the unbound Value column.
			e.Layout.Bands[ 0 ].Columns["Appearance"].Hidden = true;
			e.Layout.Bands[ 0 ].Columns["Condition"].Hidden = true;
				e.Layout.Bands[ 0 ].Columns[ "DataValue" ].Hidden = true;
			e.Layout.Bands[ 0 ].Columns[ "Operator" ].ValueList = ConditionHelperMethods.GetOperatorsValueList();
			e.Layout.Bands[ 0 ].Columns[ "Operator" ].ButtonDisplayStyle = ButtonDisplayStyle.Always;
			e.Layout.Bands[ 0 ].Columns[ "Operator" ].Style = ColumnStyle.DropDownList;
			e.Layout.Bands[ 0 ].Columns[ "Operator" ].Header.Caption = SR.GetString( "ConditionalFormatting_Grid_Operator" );
			// The visible order is IsComplement at 0, IsCaseSensitive at 1, Operator at 2 and the
			// unbound Value column at 4.
			e.Layout.Bands[ 0 ].Columns[ "Operator" ].Header.VisiblePosition = 2;
			e.Layout.Bands[ 0 ].Columns[ "IsComplement" ].Header.VisiblePosition = 0;
			e.Layout.Bands[ 0 ].Columns[ "IsComplement" ].Header.Caption = SR.GetString( "ConditionalFormatting_Grid_IsComplement" );
			e.Layout.Bands[ 0 ].Columns[ "IsCaseSensitive" ].Header.VisiblePosition = 1;
			e.Layout.Bands[ 0 ].Columns[ "IsCaseSensitive" ].Header.Caption = SR.GetString( "ConditionalFormatting_Grid_IsCaseSensitive" );

			UltraGridColumn valueColumn = e.Layout.Bands[ 0 ].Columns.Add( "Value" );
			// Typing the unbound Value column with the associated column's data type makes its
			// editor match the values that column holds.
			valueColumn.DataType = dataType;
			valueColumn.ButtonDisplayStyle = ButtonDisplayStyle.Always;
			valueColumn.Header.VisiblePosition = 4;
			valueColumn.Header.Caption = SR.GetString( "ConditionalFormatting_Grid_Value");

			if ( associatedGridColumn != null )
			{
				valueColumn.DefaultCellValue = associatedGridColumn.DefaultCellValue;
			}
		}

		private void grid_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			// Rows whose object is a ConditionGroupRow or FormulaRow are tinted by kind and shown
			// in italics. Their Value cell becomes a button that opens the dialog, and they have
			// no operator or case sensitivity.
			if ( e.Row.ListObject is ConditionGroupRow
				|| e.Row.ListObject is FormulaRow )
			{
				if ( e.Row.ListObject is ConditionGroupRow )
				{
					e.Row.Appearance.BackColor = ConditionHelperMethods.BlueSquare;
				}
				else
				{
					e.Row.Appearance.BackColor = Color.Red;
				}
				e.Row.Cells[ "Operator" ].Hidden = true;
				e.Row.Cells[ "Value" ].Style = ColumnStyle.Button;
				e.Row.CellAppearance.FontData.Italic = DefaultableBoolean.True;
				e.Row.Cells[ "IsCaseSensitive" ].Hidden = true;
				e.Row.Cells[ "Value" ].Appearance.TextHAlign = HAlign.Center;
			}
			else if ( e.Row.ListObject is TrueConditionAppearanceRow )
			{
				e.Row.Cells[ "IsCaseSensitive" ].Hidden = true;
				e.Row.Cells[ "Operator" ].Hidden = true;
				e.Row.Cells[ "IsComplement" ].Hidden = true;
				// A true condition has no operand, so its Value cell becomes a disabled checkbox
				// and its other condition cells are hidden.
				e.Row.Cells[ "Value" ].Style = ColumnStyle.CheckBox;
				e.Row.Appearance.BackColor = ConditionHelperMethods.GreenSquare;
				e.Row.Cells[ "Value" ].Activation = Activation.Disabled;
			}
			else
			{
				// Unbound cells start empty after each reload, so the stored DataValue is copied
				// back into the visible Value cell.
				e.Row.Cells[ "Value" ].Value = e.Row.Cells[ "DataValue" ].Value;
				// Applies the same IsNull rule as grid_AfterCellListCloseUp, so rows loaded with
				// IsNull show no Value or IsCaseSensitive cell.
				if ( e.Row.Cells[ "Operator" ].Value.ToString() == ConditionOperator.IsNull.ToString() )
				{
					e.Row.Cells[ "Value" ].Hidden = true;
					e.Row.Cells[ "IsCaseSensitive" ].Hidden = true;
				}
				else
				{
					e.Row.Cells[ "Value" ].Hidden = false;
					e.Row.Cells[ "IsCaseSensitive" ].Hidden = false;
				}
			}
		}

		#endregion // Grid Event Handling

		#endregion // Event Handlers

		#region Dispose and Designer Generated Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Releases the most recently shown group and formula dialogs, which the form still
				// references, along with the designer container.
				if ( this.formulaDialog != null )
				{
					this.formulaDialog.Dispose();
				}
				if ( this.frmConditionGroup != null )
				{
					this.frmConditionGroup.Dispose();
				}
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Infragistics.Win.SupportDialogs.ConditionalFormatting.ConditionValueAppearanceForm));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			this.btnDeleteCondition = new Infragistics.Win.Misc.UltraButton();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.chkApplyAllConditions = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.btnMoveUp = new Infragistics.Win.Misc.UltraButton();
			this.btnMoveDown = new Infragistics.Win.Misc.UltraButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.grpLegend = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblOperatorCondition = new Infragistics.Win.Misc.UltraLabel();
			this.ilLegend = new System.Windows.Forms.ImageList(this.components);
			this.lblConditionGroup = new Infragistics.Win.Misc.UltraLabel();
			this.lblFormulaCondition = new Infragistics.Win.Misc.UltraLabel();
			this.lblTrueCondition = new Infragistics.Win.Misc.UltraLabel();
			this.btnAddCondition = new Infragistics.Win.Misc.UltraButton();
			this.btnAddConditionGroup = new Infragistics.Win.Misc.UltraButton();
			this.btnAddFormulaCondition = new Infragistics.Win.Misc.UltraButton();
			this.btnTrueCondition = new Infragistics.Win.Misc.UltraButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.propertyGrid1 = new Infragistics.Shared.UltraPropPagePropertyGrid();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.lblPropertyGrid = new Infragistics.Win.Misc.UltraLabel();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpLegend)).BeginInit();
			this.grpLegend.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnDeleteCondition
			// 
			this.btnDeleteCondition.Enabled = false;
			this.btnDeleteCondition.Location = new System.Drawing.Point(24, 328);
			this.btnDeleteCondition.Name = "btnDeleteCondition";
			this.btnDeleteCondition.Size = new System.Drawing.Size(152, 32);
			this.btnDeleteCondition.TabIndex = 9;
			this.btnDeleteCondition.Text = "Delete Condition";
			this.btnDeleteCondition.Click += new System.EventHandler(this.btnDeleteCondition_Click);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(24, 464);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(152, 32);
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(24, 504);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(152, 32);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			// 
			// chkApplyAllConditions
			// 
			this.chkApplyAllConditions.Location = new System.Drawing.Point(24, 136);
			this.chkApplyAllConditions.Name = "chkApplyAllConditions";
			this.chkApplyAllConditions.Size = new System.Drawing.Size(176, 24);
			this.chkApplyAllConditions.TabIndex = 10;
			this.chkApplyAllConditions.Text = "Apply All Matching Conditions";
			this.chkApplyAllConditions.CheckedChanged += new System.EventHandler(this.chkApplyAllConditions_CheckedChanged);
			// 
			// btnMoveUp
			// 
			this.btnMoveUp.Enabled = false;
			this.btnMoveUp.Location = new System.Drawing.Point(24, 368);
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.Size = new System.Drawing.Size(152, 32);
			this.btnMoveUp.TabIndex = 6;
			this.btnMoveUp.Text = "Move Up";
			this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
			// 
			// btnMoveDown
			// 
			this.btnMoveDown.Enabled = false;
			this.btnMoveDown.Location = new System.Drawing.Point(24, 408);
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.Size = new System.Drawing.Size(152, 32);
			this.btnMoveDown.TabIndex = 7;
			this.btnMoveDown.Text = "Move Down";
			this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.grpLegend,
																				 this.chkApplyAllConditions,
																				 this.btnCancel,
																				 this.btnMoveUp,
																				 this.btnDeleteCondition,
																				 this.btnOK,
																				 this.btnMoveDown,
																				 this.btnAddCondition,
																				 this.btnAddConditionGroup,
																				 this.btnAddFormulaCondition,
																				 this.btnTrueCondition});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(200, 550);
			this.panel2.TabIndex = 13;
			// 
			// grpLegend
			// 
			this.grpLegend.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lblOperatorCondition,
																					this.lblConditionGroup,
																					this.lblFormulaCondition,
																					this.lblTrueCondition});
			this.grpLegend.Location = new System.Drawing.Point(24, 8);
			this.grpLegend.Name = "grpLegend";
			this.grpLegend.Size = new System.Drawing.Size(152, 120);
			this.grpLegend.TabIndex = 12;
			this.grpLegend.Text = "Legend";
			// 
			// lblOperatorCondition
			// 
			appearance1.Image = 2;
			appearance1.TextVAlignAsString = "Middle";
			this.lblOperatorCondition.Appearance = appearance1;
			this.lblOperatorCondition.ImageList = this.ilLegend;
			this.lblOperatorCondition.Location = new System.Drawing.Point(16, 18);
			this.lblOperatorCondition.Name = "lblOperatorCondition";
			this.lblOperatorCondition.Size = new System.Drawing.Size(128, 23);
			this.lblOperatorCondition.TabIndex = 1;
			this.lblOperatorCondition.Text = "- Built In Condition";
			// 
			// ilLegend
			// 
			this.ilLegend.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ilLegend.ImageSize = new System.Drawing.Size(16, 16);
			this.ilLegend.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLegend.ImageStream")));
			this.ilLegend.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lblConditionGroup
			// 
			appearance2.Image = 0;
			appearance2.TextVAlignAsString = "Middle";
			this.lblConditionGroup.Appearance = appearance2;
			this.lblConditionGroup.ImageList = this.ilLegend;
			this.lblConditionGroup.Location = new System.Drawing.Point(16, 42);
			this.lblConditionGroup.Name = "lblConditionGroup";
			this.lblConditionGroup.Size = new System.Drawing.Size(128, 23);
			this.lblConditionGroup.TabIndex = 1;
			this.lblConditionGroup.Text = "- Condition Group";
			// 
			// lblFormulaCondition
			// 
			appearance3.Image = 3;
			appearance3.TextVAlignAsString = "Middle";
			this.lblFormulaCondition.Appearance = appearance3;
			this.lblFormulaCondition.ImageList = this.ilLegend;
			this.lblFormulaCondition.Location = new System.Drawing.Point(16, 66);
			this.lblFormulaCondition.Name = "lblFormulaCondition";
			this.lblFormulaCondition.Size = new System.Drawing.Size(128, 23);
			this.lblFormulaCondition.TabIndex = 1;
			this.lblFormulaCondition.Text = "- Formula Condition";
			// 
			// lblTrueCondition
			// 
			appearance4.Image = 1;
			appearance4.TextVAlignAsString = "Middle";
			this.lblTrueCondition.Appearance = appearance4;
			this.lblTrueCondition.ImageList = this.ilLegend;
			this.lblTrueCondition.Location = new System.Drawing.Point(16, 90);
			this.lblTrueCondition.Name = "lblTrueCondition";
			this.lblTrueCondition.Size = new System.Drawing.Size(128, 23);
			this.lblTrueCondition.TabIndex = 1;
			this.lblTrueCondition.Text = "- True Condition";
			// 
			// btnAddCondition
			// 
			this.btnAddCondition.Location = new System.Drawing.Point(24, 168);
			this.btnAddCondition.Name = "btnAddCondition";
			this.btnAddCondition.Size = new System.Drawing.Size(152, 32);
			this.btnAddCondition.TabIndex = 9;
			this.btnAddCondition.Text = "Add Built-In Condition";
			this.btnAddCondition.Click += new System.EventHandler(this.btnAddCondition_Click);
			// 
			// btnAddConditionGroup
			// 
			this.btnAddConditionGroup.Location = new System.Drawing.Point(24, 288);
			this.btnAddConditionGroup.Name = "btnAddConditionGroup";
			this.btnAddConditionGroup.Size = new System.Drawing.Size(152, 32);
			this.btnAddConditionGroup.TabIndex = 9;
			this.btnAddConditionGroup.Text = "Add Condition Group";
			this.btnAddConditionGroup.Click += new System.EventHandler(this.btnAddConditionGroup_Click);
			// 
			// btnAddFormulaCondition
			// 
			this.btnAddFormulaCondition.Location = new System.Drawing.Point(24, 208);
			this.btnAddFormulaCondition.Name = "btnAddFormulaCondition";
			this.btnAddFormulaCondition.Size = new System.Drawing.Size(152, 32);
			this.btnAddFormulaCondition.TabIndex = 9;
			this.btnAddFormulaCondition.Text = "Add Formula Condition";
			this.btnAddFormulaCondition.Click += new System.EventHandler(this.btnAddFormulaCondition_Click);
			// 
			// btnTrueCondition
			// 
			this.btnTrueCondition.Location = new System.Drawing.Point(24, 248);
			this.btnTrueCondition.Name = "btnTrueCondition";
			this.btnTrueCondition.Size = new System.Drawing.Size(152, 32);
			this.btnTrueCondition.TabIndex = 9;
			this.btnTrueCondition.Text = "Add True Condition";
			this.btnTrueCondition.Click += new System.EventHandler(this.btnTrueCondition_Click);
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(200, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(496, 550);
			this.panel1.TabIndex = 14;
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.CommandsVisibleIfAvailable = true;
			this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid1.LargeButtons = false;
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Location = new System.Drawing.Point(699, 56);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(261, 494);
			this.propertyGrid1.TabIndex = 15;
			this.propertyGrid1.Text = "propertyGrid1";
			this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(696, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 550);
			this.splitter1.TabIndex = 16;
			this.splitter1.TabStop = false;
			// 
			// lblPropertyGrid
			// 
			appearance5.FontData.BoldAsString = "True";
			this.lblPropertyGrid.Appearance = appearance5;
			this.lblPropertyGrid.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblPropertyGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.lblPropertyGrid.Location = new System.Drawing.Point(699, 0);
			this.lblPropertyGrid.Name = "lblPropertyGrid";
			this.lblPropertyGrid.Size = new System.Drawing.Size(261, 56);
			this.lblPropertyGrid.TabIndex = 17;
			this.lblPropertyGrid.Text = "Use the property grid below to edit the Appearance for the selected object(s) in " +
				"the grid.";
			// 
			// ConditionValueAppearanceForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(960, 550);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.propertyGrid1,
																		  this.lblPropertyGrid,
																		  this.splitter1,
																		  this.panel1,
																		  this.panel2});
			this.MinimumSize = new System.Drawing.Size(0, 584);
			this.Name = "ConditionValueAppearanceForm";
			this.Text = "Add Condition/Appearance Mappings";
			this.Load += new System.EventHandler(this.ConditionValueAppearanceForm_Load);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpLegend)).EndInit();
			this.grpLegend.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion // Windows Form Designer generated code

		#endregion // Dispose and Designer Generated Methods
	}
}
