/*
 * Provides a modal dialog for editing a ConditionGroup for one grid column, showing each child
 * condition as a row in a grid that is created on first use. On Load, CreateDataSource flattens
 * the group into an ArrayList of row wrappers (ConditionRow, ConditionGroupRow, FormulaRow,
 * TrueConditionRow), binds the grid to it, and sets the And/Or radio buttons. The user edits, adds
 * or deletes rows. Nested condition groups and formulas are edited in child dialogs opened from
 * buttons or cell buttons. Reading the ConditionGroup property rebuilds the group from the list,
 * so callers read it after the dialog returns OK.
 */
#region Using directives

using System;
using System.Data;
using System.Collections;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinCalcManager.FormulaBuilder;
using Infragistics.Win.CalcEngine;
using System.Drawing;


#endregion

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
	/// <summary>
	/// Dialog box that allows the user to specify conditions for a row's appearance.
	/// </summary>
	public class ConditionGroupForm : System.Windows.Forms.Form
	{
		#region Private Members

        /// <summary>
        /// The group being edited. It is set by the caller before Load, then cleared and refilled
        /// in place by UpdateConditionGroup, so the same object passed in is the one returned.
        /// </summary>
        private ConditionGroup conditionGroup = null;
        /// <summary>
        /// Row wrappers bound to the grid. The list is created once and only cleared after that, so
        /// the grid's DataSource and every handler that appends to it share this one instance.
        /// </summary>
        private System.Collections.ArrayList list;
        private UltraGrid grid;
        /// <summary>
        /// Type given to the unbound Value column in grid_InitializeLayout and passed on to nested
        /// group dialogs. It defaults to object.
        /// </summary>
        private System.Type dataType = typeof(object);
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdoAndOperator;
        private System.Windows.Forms.RadioButton rdoOrOperator;
        private Infragistics.Win.Misc.UltraGroupBox grpLogicalOperator;
        private Infragistics.Win.Misc.UltraButton btnAddCondition;
        private Infragistics.Win.Misc.UltraButton btnDeleteCondition;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnAddConditionGroup;
        private Infragistics.Win.Misc.UltraButton btnAddFormulaCondition;
        /// <summary>
        /// Child dialog for a nested group. It is disposed after each use, and again in Dispose if
        /// still referenced.
        /// </summary>
        private ConditionGroupForm frmConditionGroup;
        private Infragistics.Win.UltraWinCalcManager.FormulaBuilder.FormulaBuilderDialog frmFormulaBuilder;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList ilLegend;
        /// <summary>
        /// Column the conditions apply to. New FormulaConditions are built against it, and it
        /// decides whether formula conditions can be added at all.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGridColumn associatedGridColumn;
        private Infragistics.Win.Misc.UltraGroupBox grpLegend;
        private Infragistics.Win.Misc.UltraLabel lblOperatorCondition;
        private Infragistics.Win.Misc.UltraLabel lblConditionGroup;
        private Infragistics.Win.Misc.UltraLabel lblFormulaCondition;
        private Infragistics.Win.Misc.UltraLabel lblTrueCondition;
        private Infragistics.Win.Misc.UltraButton btnAddTrueCondition;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ConditionGroupForm class.
		/// </summary>
		public ConditionGroupForm( UltraGridColumn column )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Stored before any grid work, because nested dialogs and formula conditions created
			// later need this column.
			this.associatedGridColumn = column;

			InitializeUI();
		}

		#endregion

		#region Public Methods

        /// <summary>
        /// Gets or sets a condition group for a condition.
        /// </summary>
        public ConditionGroup ConditionGroup
        {
            get 
            {
                // The group is rebuilt from the grid's list on every read. This mutates the stored
                // group, so reading it is not free of side effects.
                UpdateConditionGroup();
                return this.conditionGroup;
            }
            // Only stores the reference; the grid rows are built from it when the form loads, so
            // it must be set before ShowDialog to take effect.
            set { this.conditionGroup = value; }
        }
        
        /// <summary>
        /// Gets or sets the associated data type being compared
        /// </summary>
        public System.Type DataType
        {
            get { return this.dataType; }
            // Must be set before the grid's layout is initialized, because that is when the Value
            // column takes this type.
            set { if( this.dataType != value ) { this.dataType = value; } }
        }

        /// <summary>
        /// Reference to the grid usde by the dialog.
        /// </summary>
        internal Infragistics.Win.UltraWinGrid.UltraGrid Grid
        {
            get 
            {
                // The grid is created lazily and only once, so the event handlers below are
                // attached exactly one time.
                if ( this.grid == null )
                {
                    this.grid = new Infragistics.Win.UltraWinGrid.UltraGrid();
                    this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
                    // Docked inside panel1, so it resizes with the anchored panel rather than the
                    // whole form.
                    this.panel1.Controls.Add( this.grid );

					// We need to change the DrawFilter so that that the EditButtons dont' display for
					// the row that's active when the grid is not.
					//
					this.grid.DrawFilter = new EditButtonDrawFilter();

                    // These handlers keep button states current, keep the Value cell and DataValue
                    // in step, and open child dialogs from cell buttons.
                    this.grid.AfterCellActivate         += new EventHandler(grid_AfterCellActivate);
                    this.grid.AfterCellListCloseUp      += new Infragistics.Win.UltraWinGrid.CellEventHandler(grid_AfterCellListCloseUp);
                    this.grid.AfterCellUpdate           += new Infragistics.Win.UltraWinGrid.CellEventHandler(grid_AfterCellUpdate);
                    this.grid.AfterRowActivate          += new System.EventHandler(grid_AfterRowActivate);
                    this.grid.ClickCellButton           += new Infragistics.Win.UltraWinGrid.CellEventHandler(grid_ClickCellButton);
                    this.grid.InitializeLayout          += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(grid_InitializeLayout);
                    this.grid.InitializeRow             += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(grid_InitializeRow);
                }

                return this.grid;
            }
        }
		#endregion

		#region Private Methods

        /// <summary>
        /// Creates a data source.
        /// </summary>
        /// <remarks>
        /// Creates a list of condition row objects
        /// </remarks>
        private void CreateDataSource()
        {
            // The existing list is reused instead of replaced, because the grid may already be
            // bound to this instance.
            if ( this.list == null )
            {
                this.list = new ArrayList();
            }
            else
            {
                this.list.Clear();
            }

            // Each child condition is unwrapped from a ComplementCondition, if present, and the
            // negation is carried as the row's isComplement flag.
            if ( this.conditionGroup != null && this.conditionGroup.Count > 0 )
            {
                bool isGridInitialized = false;

                for ( int i = 0; i < this.conditionGroup.Count; i++ )
                {
                    bool isComplement          = false;
                    ICondition condition       = this.conditionGroup[i];

                    ICondition proccessedCondition = condition;

                    if ( condition is ComplementCondition )
                    {
                        isComplement       = true;
                        proccessedCondition = ( (ComplementCondition) condition ).Condition;
                    }
                    if ( proccessedCondition is OperatorCondition )
                    {
                        ConditionRow conditionRow = new ConditionRow( proccessedCondition, isComplement );
                        this.list.Add( conditionRow );
                    }
                    else if ( proccessedCondition is ConditionGroup )
                    {
                        // If a non-operator row would come first, the grid is first bound through
                        // InitializeGrid. That way its columns come from a ConditionRow and not
                        // from a group, formula or true row. For example, with [group, operator],
                        // the grid is initialized at i=0 and refreshed at the end. With [operator,
                        // group], the list already has one row at the group, so DataSource is
                        // simply set after the loop.
                        if ( this.list.Count == 0 )
                        {
                            this.InitializeGrid();
                            isGridInitialized = true;
                        }

                        ConditionGroup conditionGroup       = proccessedCondition as ConditionGroup;
                        ConditionGroupRow conditionGroupRow = new ConditionGroupRow( conditionGroup, isComplement );
                        this.list.Add( conditionGroupRow );
                    }
                    else if ( proccessedCondition is FormulaCondition )
                    {
                        if ( this.list.Count == 0 )
                        {
                            this.InitializeGrid();
                            isGridInitialized = true;
                        }

                        FormulaCondition formulaCondition = proccessedCondition as FormulaCondition;
                        FormulaRow formulaRow             = new FormulaRow( formulaCondition, isComplement );
                        this.list.Add( formulaRow );
                    }
                    else if ( proccessedCondition is TrueCondition )
                    {
                        if ( this.list.Count == 0 )
                        {
                            this.InitializeGrid();
                            isGridInitialized = true;
                        }

                        this.list.Add( new TrueConditionRow() );
                    }
                }

                // After InitializeGrid the grid is already bound to this same list, so a refresh
                // picks up the added rows; otherwise this is the first binding.
                if ( isGridInitialized )
                {
                    this.Grid.Rows.Refresh( RefreshRow.FireInitializeRow );
                }
                else
                {
                    this.Grid.DataSource = this.list;
                }

                // Sizes the Operator column to the operator names now present in the rows.
                this.Grid.DisplayLayout.Bands[0].Columns["Operator"].PerformAutoResize();
            }
            else
            {
                // An empty or missing group still needs a bound grid, so the user can add the
                // first row.
                this.InitializeGrid();
            }

            // Reflects the group's combine operator in the radio buttons. A new group defaults to
            // And.
            if ( this.conditionGroup != null )
            {
                if ( this.conditionGroup.CombineOperator == LogicalOperator.And )
                {
                    this.rdoAndOperator.Checked = true;
                }
                else
                {
                    this.rdoOrOperator.Checked = true;
                }
            }
            else
            {
                this.rdoAndOperator.Checked = true;
            }
        }

        /// <summary>
        /// Initializes the ultra grid.
        /// </summary>
        private void InitializeGrid()
        {
            // A temporary ConditionRow makes the grid build its columns from ConditionRow's
            // properties. The list is emptied right after binding, and the refresh leaves the grid
            // with the columns but no rows.
            this.list.Add( new ConditionRow() );
            this.Grid.DataSource = this.list;
            this.list.Clear();
            this.Grid.Rows.Refresh( RefreshRow.FireInitializeRow, false );
        }

        /// <summary>
        /// Sets up the UI for the dialog.
        /// </summary>
        private void InitializeUI()
        {
            // Replaces the designer's fixed captions with resource strings looked up by key.
            this.btnAddCondition.Text = Shared.SR.GetString("ConditionalFormatting_AddOperatorCondition_Button");
            this.btnAddConditionGroup.Text = Shared.SR.GetString("ConditionalFormatting_AddConditionGroup_Button");
            this.btnAddFormulaCondition.Text = Shared.SR.GetString("ConditionalFormatting_AddFormulaCondition_Button");
            this.btnCancel.Text = Shared.SR.GetString("Button_Cancel");
            this.btnDeleteCondition.Text = Shared.SR.GetString("ConditionalFormatting_DeleteCondition_Button");
            this.btnOK.Text = Shared.SR.GetString("Button_OK");
            this.grpLegend.Text = Shared.SR.GetString("ConditionalFormatting_Legend_Header");
            this.grpLogicalOperator.Text = Shared.SR.GetString("ConditionalFormatting_LogicalOperator_Header");
            this.lblConditionGroup.Text = Shared.SR.GetString("ConditionalFormatting_Legend_ConditionGroup");
            this.lblFormulaCondition.Text = Shared.SR.GetString("ConditionalFormatting_Legend_FormulaCondition");
            this.lblOperatorCondition.Text = Shared.SR.GetString("ConditionalFormatting_Legend_OperatorCondition");
            this.lblTrueCondition.Text = Shared.SR.GetString("ConditionalFormatting_Legend_TrueCondition");
            this.rdoAndOperator.Text = Shared.SR.GetString("ConditionalFormatting_LogicalOperator_And");
            this.rdoOrOperator.Text = Shared.SR.GetString("ConditionalFormatting_LogicalOperator_Or");
            this.Text = Shared.SR.GetString("ConditionalFormatting_CreateConditionGroup_Form");
        }


        /// <summary>
        /// Shows the condition gruop dialog.
        /// </summary>
        private void ShowConditionGroupDialog()
        {
            this.ShowConditionGroupDialog( null );
        }

        /// <summary>
        /// Shows teh condition group dialog.
        /// </summary>
        private void ShowConditionGroupDialog( ConditionGroupRow groupRow )
        {
            // A new nested dialog is built for the same column. The parameterless overload passes
            // null, which means a new group is being added rather than an existing row edited.
            this.frmConditionGroup = new ConditionGroupForm( this.associatedGridColumn );
            // The nested dialog's Value column uses the same data type as this one.
            this.frmConditionGroup.DataType = this.dataType;

            if ( groupRow != null )
            {
                // When editing, the existing group is handed over. The child dialog clears and
                // refills that same object, so the row sees the changes.
                this.frmConditionGroup.ConditionGroup = groupRow.ConditionGroup;
            }

            System.Windows.Forms.DialogResult dr = this.frmConditionGroup.ShowDialog();

            // Because of short-circuit evaluation, the ConditionGroup getter, and the rebuild it
            // triggers, runs only when the user pressed OK.
            if ( dr == System.Windows.Forms.DialogResult.OK && this.frmConditionGroup.ConditionGroup != null )
            {
                if ( groupRow != null )
                {
                    groupRow.ConditionGroup = this.frmConditionGroup.ConditionGroup;
                }
                else
                {
                    ConditionGroupRow conditionGroupRow = new ConditionGroupRow( this.frmConditionGroup.ConditionGroup, false );
                    this.list.Add( conditionGroupRow );

                    // The first item added binds the list. Later additions only need a refresh,
                    // because the grid already holds this list instance.
                    if ( this.Grid.DataSource == null )
                    {
                        this.Grid.DataSource = this.list;
                    }
                    else
                    {
                        this.Grid.Rows.Refresh( RefreshRow.FireInitializeRow, false );
                    }
                }
            }

            // The child form is disposed right after its modal run. The field keeps the reference,
            // so Dispose may call Dispose on it again.
            this.frmConditionGroup.Dispose();
        }
        /// <summary>
        /// Shows the Formula Builder dialog.
        /// </summary>
        private void ShowFormulaBuilderDialog()
        {
            this.ShowFormulaBuilderDialog( null );
        }
        /// <summary>
        /// Shows the Formula Builder dialog.
        /// </summary>
        private void ShowFormulaBuilderDialog( FormulaRow formulaRow )
        {
            // When editing, the row's own condition is reused. Otherwise a new FormulaCondition is
            // created for this dialog's column. The proxy is what the formula builder edits.
            FormulaCondition formulaCondition = formulaRow != null ? formulaRow.FormulaCondition : new FormulaCondition( this.associatedGridColumn );
            FormulaConditionProxy proxy       = new FormulaConditionProxy( formulaCondition );

            this.frmFormulaBuilder  = new FormulaBuilderDialog( proxy );

            if ( this.frmFormulaBuilder.ShowDialog() == System.Windows.Forms.DialogResult.OK )
            {
                if ( formulaRow != null )
                {
                    // Only the formula text is written back to an existing row; its other settings
                    // stay as they were.
                    formulaRow.Formula = this.frmFormulaBuilder.Formula;
                }
                else
                {
                    // A new row is created only after OK, so a cancelled builder adds nothing to
                    // the list.
                    FormulaRow newFormulaRow = new FormulaRow( formulaCondition, false );
                    newFormulaRow.Formula = this.frmFormulaBuilder.Formula;
                
                    this.list.Add( newFormulaRow );

                    if ( this.Grid.DataSource == null )
                    {
                        this.Grid.DataSource = this.list;
                    }
                    else
                    {
                        this.Grid.Rows.Refresh( RefreshRow.FireInitializeRow, false );
                    }

                    // Activates the just-appended row, which is the last one, so the user sees the
                    // new formula selected.
                    this.Grid.Rows[ this.Grid.Rows.Count - 1 ].Activate();
                }
            }

            this.frmFormulaBuilder.Dispose();
        }      
        /// <summary>
        /// Updates the state of the push buttons.
        /// </summary>
        private void UpdateButtonStates()
        {
            // Delete needs a row to act on, and either an active row or an active cell supplies
            // one.
            this.btnDeleteCondition.Enabled = ( this.Grid.ActiveCell != null || this.Grid.ActiveRow != null );
            IFormulaProvider provider = this.associatedGridColumn as IFormulaProvider;
            // Formula conditions need a calc manager, so the button is enabled only when the
            // column exposes one through IFormulaProvider.
            this.btnAddFormulaCondition.Enabled = ( provider != null && provider.CalcManager != null );

        }

        /// <summary>
        /// Updates the condition group from the default grid control.
        /// </summary>
        private void UpdateConditionGroup()
        {
            // A missing group is created on demand. An existing one is cleared and refilled rather
            // than replaced, so references held elsewhere stay valid.
            if ( this.conditionGroup == null )
            {
                this.conditionGroup = new ConditionGroup();
            }
            else
            {
                this.conditionGroup.Clear();
            }

            // Rows are added in list order, which is the grid's order. For each row, the first
            // type test that matches decides which Condition is added, and a row that matches none
            // of the three adds nothing.
            for ( int i = 0; i < this.list.Count; i++ )
            {
                if ( this.list[i] is ConditionGroupRow )
                {
                    ConditionGroupRow conditionGroupRow = this.list[i] as ConditionGroupRow;
                    this.conditionGroup.Add( conditionGroupRow.Condition );
                }
                else if ( this.list[i] is FormulaRow )
                {
                    FormulaRow formulaRow = this.list[i] as FormulaRow;
                    this.conditionGroup.Add( formulaRow.Condition );
                }
                else if ( this.list[i] is ConditionRow )
                {
                    ConditionRow conditionRow = this.list[i] as ConditionRow;
                    this.conditionGroup.Add( conditionRow.Condition );
                }
            }
            
            // The radio button choice becomes the group's combine operator: And if checked,
            // otherwise Or.
            this.conditionGroup.CombineOperator = this.rdoAndOperator.Checked ? LogicalOperator.And : LogicalOperator.Or;
        }

		#endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for the btnAddCondition control's click event.
        /// </summary>
        private void btnAddCondition_Click(object sender, System.EventArgs e)
        {
            // The grid is bound to this.list, so localList is the same list that
            // UpdateConditionGroup later reads.
            ArrayList localList = this.Grid.DataSource as ArrayList;

            if ( localList == null )
            {
                this.CreateDataSource();
            }

            // After appending, the refresh makes the grid show the new row and run InitializeRow
            // for it. The new row is then activated and the Operator column is resized to fit.
            localList.Add( new ConditionRow() );
            this.grid.Rows.Refresh( RefreshRow.FireInitializeRow, false );
            this.grid.Rows[ this.grid.Rows.Count - 1 ].Activate();
            this.grid.DisplayLayout.Bands[0].Columns["Operator"].PerformAutoResize();
        }

        /// <summary>
        /// Event handler for the btnAddConditionGroup control's click event.
        /// </summary>
        private void btnAddConditionGroup_Click( object sender, EventArgs e )
        {
            // Adds a new nested group through the child dialog; nothing is added if that dialog is
            // cancelled.
            this.ShowConditionGroupDialog();
        }

        /// <summary>
        /// Event handler for the btnAddFormulaCondition control's click event.
        /// </summary>
        private void btnAddFormulaCondition_Click( object sender, EventArgs e )
        {
            // Adds a new formula condition through the formula builder; nothing is added if it is
            // cancelled.
            this.ShowFormulaBuilderDialog();
        }

        /// <summary>
        /// Handles the Add True Condition button's click event. It appends a TrueConditionRow to
        /// the bound list and refreshes, so InitializeRow styles the new row.
        /// </summary>
        private void btnAddTrueCondition_Click( object sender, EventArgs e )
        {
            ArrayList localList = this.Grid.DataSource as ArrayList;

            if ( localList == null )
            {
                this.CreateDataSource();
            }

            localList.Add( new TrueConditionRow() );
            this.grid.Rows.Refresh( RefreshRow.FireInitializeRow, false );
        }

        /// <summary>
        /// Event handler for the btnDeleteCondition control's click event.
        /// </summary>
        private void btnDeleteCondition_Click(object sender, System.EventArgs e)
        {
            // The active row is preferred; if only a cell is active, its row is used instead.
            UltraGridRow row = this.Grid.ActiveRow;

            if ( row == null && this.Grid.ActiveCell != null )
            {
                row = this.Grid.ActiveCell.Row;
            }

            // The index is taken before deletion so a neighbour can be activated. For example,
            // deleting index 1 of 3 rows activates the former third row, now at index 1. Deleting
            // index 2 of 3 leaves 2 rows; 2 is not less than 2, so row 0 is activated.
            int delIndex = row.Index;
            // Passing false deletes the row without the grid's confirmation prompt.
            row.Delete( false );

            if ( delIndex < this.Grid.Rows.Count )
            {
            	this.Grid.Rows[ delIndex ].Activate();
            }
            else if ( this.Grid.Rows.Count > 0 )
            {
                this.Grid.Rows[ 0 ].Activate();
            }

            // Runs after activation, so the Delete button is disabled if no row or cell is left
            // active.
            this.UpdateButtonStates();
        }

        /// <summary>
        /// Event handler for the btnOK control's click event.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult to OK is what allows callers to read ConditionGroup and get the
            // rebuilt group.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Event handler for the ConditionGroupForm's Load event.
        /// </summary>
        private void ConditionGroupForm_Load(object sender, System.EventArgs e)
        {
            // The rows must exist before button states are computed, because UpdateButtonStates
            // creates and queries the grid.
            this.CreateDataSource();
            this.UpdateButtonStates();
        }

        /// <summary>
        /// Event handler for the grids AfterCellListCloseUp event.
        /// </summary>
        private void grid_AfterCellListCloseUp(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            // test to see if the cell's column is the specified column.
            if ( e.Cell.Column.Key == "Operator" )
            {
                // Commit the change to the underlying datasource for the row.
                e.Cell.Row.Update();

                // Resize the column.
                e.Cell.Column.PerformAutoResize( Infragistics.Win.UltraWinGrid.PerformAutoSizeType.None );

                // The IsEmpty operator takes no operand, so its Value and IsCaseSensitive cells
                // are hidden. Any other operator shows them again.
                if ( e.Cell.Value.ToString() == ConditionOperator.IsEmpty.ToString() )
                {
                    e.Cell.Row.Cells[ "Value" ].Hidden              = true;
                    e.Cell.Row.Cells[ "IsCaseSensitive" ].Hidden    = true;
                }
                else
                {
                    // Exit edit mode.
                    e.Cell.EditorResolved.ExitEditMode( true, true );

                    e.Cell.Row.Cells[ "Value" ].Hidden              = false;
                    e.Cell.Row.Cells[ "IsCaseSensitive" ].Hidden    = false;
                }
            }
        }

        /// <summary>
        /// Event handler for the grids AfterCellUpdate event.
        /// </summary>
        private void grid_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            if ( e.Cell.Column.Key == "Value" )
            {
                // Value is an unbound column, so each edit is copied into the bound, hidden
                // DataValue column to reach the row object.
                e.Cell.Row.Cells[ "DataValue" ].Value = e.Cell.Value;
            }
        }

        /// <summary>
        /// Event handler for the grid's AfterRowActivate event.
        /// </summary>
        private void grid_AfterRowActivate(object sender, System.EventArgs e)
        {
            // Activation changes can turn the Delete button on or off.
            this.UpdateButtonStates();
        }

        /// <summary>
        /// Event handler for the grid's AfterCellActivate event.
        /// </summary>
        private void grid_AfterCellActivate(object sender, EventArgs e)
        {
            this.UpdateButtonStates();
        }

        /// <summary>
        /// EventHandler for the grid's ClickCellButton event.
        /// </summary>
        private void grid_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            // ListObject is the bound row wrapper. Only group and formula rows have a cell button
            // that opens a dialog; other rows ignore the click.
            object itemObject = e.Cell.Row.ListObject;

            if ( itemObject is ConditionGroupRow )
            {
                ConditionGroupRow conditionGroupRow = itemObject as ConditionGroupRow;

                this.ShowConditionGroupDialog( conditionGroupRow );
            }
            else if ( itemObject is FormulaRow )
            {
                FormulaRow formulaRow = itemObject as FormulaRow;

                this.ShowFormulaBuilderDialog( formulaRow );
            }
        }

        /// <summary>
        /// Event handler for the grid's InitializeLayout event.
        /// </summary>
        private void grid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // Condition and DataValue are bound but kept out of view. DataValue is reached only
            // through the unbound Value column.
            e.Layout.Bands[0].Columns["Condition"].Hidden = true;
            e.Layout.Bands[0].Columns["DataValue"].Hidden = true;

            // The Operator column is a drop-down list that uses the shared operator value list, so
            // the user can only pick listed operators.
            e.Layout.Bands[0].Columns["Operator"].ValueList        = ConditionHelperMethods.GetOperatorsValueList();
            e.Layout.Bands[0].Columns["Operator"].ButtonDisplayStyle   = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            e.Layout.Bands[0].Columns["Operator"].Header.Caption   = Shared.SR.GetString("ConditionalFormatting_Grid_Operator");
            // The visible order is IsComplement (0), IsCaseSensitive (1), Operator (2), then Value
            // (4).
            e.Layout.Bands[0].Columns["Operator"].Header.VisiblePosition = 2;
            e.Layout.Bands[0].Columns["Operator"].Style            = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            
            e.Layout.Bands[0].Columns["IsCaseSensitive"].Header.VisiblePosition = 1;
            e.Layout.Bands[0].Columns["IsCaseSensitive"].Header.Caption   = Shared.SR.GetString("ConditionalFormatting_Grid_IsCaseSensitive");
            e.Layout.Bands[0].Columns["IsComplement"].Header.VisiblePosition    = 0;
            e.Layout.Bands[0].Columns["IsComplement"].Header.Caption   = Shared.SR.GetString("ConditionalFormatting_Grid_IsComplement");
            
            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            // A single click starts editing. Cells cannot be selected, while several rows can be,
            // and selected rows are drawn with red text.
            e.Layout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            e.Layout.Override.SelectTypeCell = SelectType.None;
            e.Layout.Override.SelectTypeRow  = SelectType.Extended;
            e.Layout.Override.SelectedRowAppearance.ForeColor = Color.Red;

            // Create value column - there are issues with type mismatches if we set the datatype when the datasource
            // is first initialized.
            UltraGridColumn valueColumn = e.Layout.Bands[0].Columns.Add( "Value" );
            // Uses the dialog's DataType, so entered values are edited as the compared type.
            valueColumn.DataType = this.dataType;
            valueColumn.Header.Caption = Shared.SR.GetString("ConditionalFormatting_Grid_Value");
            // With the button always displayed, group and formula rows show a clickable Value cell
            // that raises ClickCellButton.
            valueColumn.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            valueColumn.Header.VisiblePosition  = 4;
        }

        /// <summary>
        /// Event handler for the grid's InitializeRow event.
        /// </summary>
        private void grid_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            // Group and formula rows share one layout: no operator or case option, italic text,
            // and a centred button in Value that opens their dialog. They differ only in back
            // colour.
            if ( e.Row.ListObject is ConditionGroupRow || e.Row.ListObject is FormulaRow )
            {
                if ( e.Row.ListObject is ConditionGroupRow )
                {
                    e.Row.Appearance.BackColor = ConditionHelperMethods.BlueSquare;
                }
                else
                {
                    e.Row.Appearance.BackColor = Color.Red;
                }

                e.Row.Cells[ "Operator" ].Hidden                    = true;
                e.Row.Cells[ "Value" ].Style                        = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                e.Row.Cells[ "IsCaseSensitive" ].Hidden             = true;
                e.Row.CellAppearance.FontData.Italic         = DefaultableBoolean.True;
                e.Row.Cells[ "Value" ].Appearance.TextHAlign = HAlign.Center;
            }
            else if ( e.Row.ListObject is TrueConditionRow )
            {
                // A true condition has no operand, case option or negation, so only a disabled
                // checkbox in Value is left showing.
                e.Row.Cells[ "IsCaseSensitive" ].Hidden             = true;
                e.Row.Cells[ "Operator" ].Hidden                    = true;
                e.Row.Cells[ "IsComplement" ].Hidden                = true;


                e.Row.Appearance.BackColor = ConditionHelperMethods.GreenSquare;
                e.Row.Cells[ "Value" ].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
                e.Row.Cells[ "Value" ].Activation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            }
            else
            {
                // The unbound Value cell holds nothing after a refresh, so it is reloaded from the
                // row's DataValue each time the row is initialized.
                e.Row.Cells[ "Value" ].Value = e.Row.Cells["DataValue"].Value;
                
                // This repeats the IsEmpty rule from grid_AfterCellListCloseUp, so rows loaded or
                // refreshed are shown the same way as rows just edited.
                if ( e.Row.Cells[ "Operator" ].Value.ToString() == ConditionOperator.IsEmpty.ToString() )
                {
                    e.Row.Cells[ "Value" ].Hidden                     = true;
                    e.Row.Cells[ "IsCaseSensitive" ].Hidden           = true;
                }
                else
                {
                    e.Row.Cells[ "Value" ].Hidden                     = false;
                    e.Row.Cells[ "IsCaseSensitive" ].Hidden           = false;
                }                    
            }           
        }

		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The child dialogs are disposed along with the designer components, and only when
			// disposing is true.
			if( disposing )
			{
                if ( this.frmConditionGroup != null )
                {
                    this.frmConditionGroup.Dispose();
                }

                if ( this.frmFormulaBuilder != null )
                {
                    this.frmFormulaBuilder.Dispose();
                }

                if(components != null)
                {
                    components.Dispose();
                }								
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConditionGroupForm));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoAndOperator = new System.Windows.Forms.RadioButton();
            this.rdoOrOperator = new System.Windows.Forms.RadioButton();
            this.grpLogicalOperator = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnAddCondition = new Infragistics.Win.Misc.UltraButton();
            this.btnDeleteCondition = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnAddConditionGroup = new Infragistics.Win.Misc.UltraButton();
            this.btnAddFormulaCondition = new Infragistics.Win.Misc.UltraButton();
            this.ilLegend = new System.Windows.Forms.ImageList(this.components);
            this.grpLegend = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblOperatorCondition = new Infragistics.Win.Misc.UltraLabel();
            this.lblConditionGroup = new Infragistics.Win.Misc.UltraLabel();
            this.lblFormulaCondition = new Infragistics.Win.Misc.UltraLabel();
            this.lblTrueCondition = new Infragistics.Win.Misc.UltraLabel();
            this.btnAddTrueCondition = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.grpLogicalOperator)).BeginInit();
            this.grpLogicalOperator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLegend)).BeginInit();
            this.grpLegend.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(192, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(424, 488);
            this.panel1.TabIndex = 0;
            // 
            // rdoAndOperator
            // 
            this.rdoAndOperator.Checked = true;
            this.rdoAndOperator.Location = new System.Drawing.Point(16, 24);
            this.rdoAndOperator.Name = "rdoAndOperator";
            this.rdoAndOperator.Size = new System.Drawing.Size(64, 24);
            this.rdoAndOperator.TabIndex = 2;
            this.rdoAndOperator.TabStop = true;
            this.rdoAndOperator.Text = "And";
            // 
            // rdoOrOperator
            // 
            this.rdoOrOperator.Location = new System.Drawing.Point(96, 24);
            this.rdoOrOperator.Name = "rdoOrOperator";
            this.rdoOrOperator.Size = new System.Drawing.Size(64, 24);
            this.rdoOrOperator.TabIndex = 2;
            this.rdoOrOperator.Text = "Or";
            // 
            // grpLogicalOperator
            // 
            this.grpLogicalOperator.Controls.Add(this.rdoAndOperator);
            this.grpLogicalOperator.Controls.Add(this.rdoOrOperator);
            this.grpLogicalOperator.Location = new System.Drawing.Point(8, 132);
            this.grpLogicalOperator.Name = "grpLogicalOperator";
            this.grpLogicalOperator.Size = new System.Drawing.Size(168, 56);
            this.grpLogicalOperator.TabIndex = 4;
            this.grpLogicalOperator.Text = "Logical Operator";
            // 
            // btnAddCondition
            // 
            this.btnAddCondition.Location = new System.Drawing.Point(16, 200);
            this.btnAddCondition.Name = "btnAddCondition";
            this.btnAddCondition.Size = new System.Drawing.Size(152, 32);
            this.btnAddCondition.TabIndex = 5;
            this.btnAddCondition.Text = "Add Built-In Condition";
            this.btnAddCondition.Click += new System.EventHandler(this.btnAddCondition_Click);
            // 
            // btnDeleteCondition
            // 
            this.btnDeleteCondition.Enabled = false;
            this.btnDeleteCondition.Location = new System.Drawing.Point(16, 360);
            this.btnDeleteCondition.Name = "btnDeleteCondition";
            this.btnDeleteCondition.Size = new System.Drawing.Size(152, 32);
            this.btnDeleteCondition.TabIndex = 5;
            this.btnDeleteCondition.Text = "Delete Condition";
            this.btnDeleteCondition.Click += new System.EventHandler(this.btnDeleteCondition_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(16, 416);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(152, 32);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(16, 456);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(152, 32);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // btnAddConditionGroup
            // 
            this.btnAddConditionGroup.Location = new System.Drawing.Point(16, 320);
            this.btnAddConditionGroup.Name = "btnAddConditionGroup";
            this.btnAddConditionGroup.Size = new System.Drawing.Size(152, 32);
            this.btnAddConditionGroup.TabIndex = 5;
            this.btnAddConditionGroup.Text = "Add Condition Group";
            this.btnAddConditionGroup.Click += new System.EventHandler(this.btnAddConditionGroup_Click);
            // 
            // btnAddFormulaCondition
            // 
            this.btnAddFormulaCondition.Location = new System.Drawing.Point(16, 240);
            this.btnAddFormulaCondition.Name = "btnAddFormulaCondition";
            this.btnAddFormulaCondition.Size = new System.Drawing.Size(152, 32);
            this.btnAddFormulaCondition.TabIndex = 5;
            this.btnAddFormulaCondition.Text = "Add Formula Condition";
            this.btnAddFormulaCondition.Click += new System.EventHandler(this.btnAddFormulaCondition_Click);
            // 
            // ilLegend
            // 
            this.ilLegend.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilLegend.ImageSize = new System.Drawing.Size(16, 16);
            this.ilLegend.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLegend.ImageStream")));
            this.ilLegend.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // grpLegend
            // 
            this.grpLegend.Controls.Add(this.lblOperatorCondition);
            this.grpLegend.Controls.Add(this.lblConditionGroup);
            this.grpLegend.Controls.Add(this.lblFormulaCondition);
            this.grpLegend.Controls.Add(this.lblTrueCondition);
            this.grpLegend.Location = new System.Drawing.Point(16, 8);
            this.grpLegend.Name = "grpLegend";
            this.grpLegend.Size = new System.Drawing.Size(152, 120);
            this.grpLegend.TabIndex = 13;
            this.grpLegend.Text = "Legend";
            // 
            // lblOperatorCondition
            // 
            appearance4.Image = 2;
            appearance4.TextVAlignAsString = "Middle";
            this.lblOperatorCondition.Appearance = appearance4;
            this.lblOperatorCondition.ImageList = this.ilLegend;
            this.lblOperatorCondition.Location = new System.Drawing.Point(16, 18);
            this.lblOperatorCondition.Name = "lblOperatorCondition";
            this.lblOperatorCondition.Size = new System.Drawing.Size(128, 23);
            this.lblOperatorCondition.TabIndex = 1;
            this.lblOperatorCondition.Text = "- Built In Condition";
            // 
            // lblConditionGroup
            // 
            appearance5.Image = 0;
            appearance5.TextVAlignAsString = "Middle";
            this.lblConditionGroup.Appearance = appearance5;
            this.lblConditionGroup.ImageList = this.ilLegend;
            this.lblConditionGroup.Location = new System.Drawing.Point(16, 42);
            this.lblConditionGroup.Name = "lblConditionGroup";
            this.lblConditionGroup.Size = new System.Drawing.Size(128, 23);
            this.lblConditionGroup.TabIndex = 1;
            this.lblConditionGroup.Text = "- Condition Group";
            // 
            // lblFormulaCondition
            // 
            appearance6.Image = 3;
            appearance6.TextVAlignAsString = "Middle";
            this.lblFormulaCondition.Appearance = appearance6;
            this.lblFormulaCondition.ImageList = this.ilLegend;
            this.lblFormulaCondition.Location = new System.Drawing.Point(16, 66);
            this.lblFormulaCondition.Name = "lblFormulaCondition";
            this.lblFormulaCondition.Size = new System.Drawing.Size(128, 23);
            this.lblFormulaCondition.TabIndex = 1;
            this.lblFormulaCondition.Text = "- Formula Condition";
            // 
            // lblTrueCondition
            // 
            appearance7.Image = 1;
            appearance7.TextVAlignAsString = "Middle";
            this.lblTrueCondition.Appearance = appearance7;
            this.lblTrueCondition.ImageList = this.ilLegend;
            this.lblTrueCondition.Location = new System.Drawing.Point(16, 90);
            this.lblTrueCondition.Name = "lblTrueCondition";
            this.lblTrueCondition.Size = new System.Drawing.Size(128, 23);
            this.lblTrueCondition.TabIndex = 1;
            this.lblTrueCondition.Text = "- True Condition";
            // 
            // btnAddTrueCondition
            // 
            this.btnAddTrueCondition.Location = new System.Drawing.Point(16, 280);
            this.btnAddTrueCondition.Name = "btnAddTrueCondition";
            this.btnAddTrueCondition.Size = new System.Drawing.Size(152, 32);
            this.btnAddTrueCondition.TabIndex = 5;
            this.btnAddTrueCondition.Text = "Add True Condition";
            this.btnAddTrueCondition.Click += new System.EventHandler(this.btnAddTrueCondition_Click);
            // 
            // ConditionGroupForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(624, 502);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.grpLegend,
                                                                          this.btnAddCondition,
                                                                          this.grpLogicalOperator,
                                                                          this.panel1,
                                                                          this.btnDeleteCondition,
                                                                          this.btnOK,
                                                                          this.btnCancel,
                                                                          this.btnAddConditionGroup,
                                                                          this.btnAddFormulaCondition,
                                                                          this.btnAddTrueCondition});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(0, 536);
            this.Name = "ConditionGroupForm";
            this.Text = "Create Condition Group";
            this.Load += new System.EventHandler(this.ConditionGroupForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpLogicalOperator)).EndInit();
            this.grpLogicalOperator.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpLegend)).EndInit();
            this.grpLegend.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
