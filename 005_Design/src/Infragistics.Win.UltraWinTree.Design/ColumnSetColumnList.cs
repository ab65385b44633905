/*
 * Lists the hidden, non-chaptered columns of an UltraTreeColumnSet as owner-drawn column headers
 * in a list box, and lets the user drag one onto the owning tree or show it by double-clicking.
 * Assigning ColumnSet subscribes to the set's SubObjectPropChanged event, so each later Visible
 * change adds or removes the matching list item. A left press arms a drag. Moving past the system
 * drag size starts it through the tree's selection manager and gives mouse capture to an
 * off-screen label, whose MouseMove and MouseUp then forward the drag and drive lazily created
 * scroll timers. A dialog key aborts a drag in progress, and the toolbar sorts the list or shows
 * or hides all columns at once.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinTree.Design
{
    [ToolboxItem(false)]
    internal class ColumnSetColumnList : UserControl
    {
        #region Private Vars

        /// <summary>
        /// Sentinel meaning "no item". It is used for the armed drag index and the hot-tracked
        /// index, and as the timer-tick interval when a timer is missing or stopped. It equals the
        /// -1 that ListBox.IndexFromPoint returns when no item is hit.
        /// </summary>
        private const int InvalidIndex = -1;

        // component
        private System.ComponentModel.IContainer components;

        // data
        private UltraTreeColumnSet columnSet;
        /// <summary>
        /// Enabled only while a column set is assigned (see VerifyToolbarButtonState). This keeps
        /// Show All and Hide All from running against a null set.
        /// </summary>
        private UltraToolbarsManager toolbarManager;

        /// <summary>
        /// Sits at (-100, 0), outside the visible area. Once a drag starts it takes mouse capture,
        /// so its MouseMove and MouseUp handlers receive the drag input no matter where the pointer
        /// goes.
        /// </summary>
        private Label lblDragEventListener;
        private ColumnListBox columnListBox;

        /// <summary>
        /// Press position in list box client coordinates, recorded on every mouse down. It later
        /// sets where the dragged header is grabbed.
        /// </summary>
        private Point itemMouseDownPoint;
        /// <summary>
        /// Rectangle twice the system drag size, centred on the press point; the pointer must leave
        /// it before a drag starts. Example: DragSize 4x4 and a press at (50, 30) give (46, 26, 8,
        /// 8).
        /// </summary>
        private Rectangle itemDragBounds;
        /// <summary>
        /// Index of the item under a left press, or InvalidIndex. It is reset as soon as a drag
        /// starts, so one press starts at most one drag.
        /// </summary>
        private int itemDragIndex = InvalidIndex;

        /// <summary>
        /// Created lazily by SetDragTimerInterval the first time scrolling is needed, and released
        /// by DisposeDragTimers when the drag ends or is aborted.
        /// </summary>
        private Timer dragTimerVert;
        private Timer dragTimerHorz;

        /// <summary>
        /// Cleared on every list press and set once the pointer is inside the tree's client area.
        /// Until then ManageDragTimers does no auto-scrolling.
        /// </summary>
        private bool hasDragEnteredTreeBounds;

		private UltraToolbarsDockArea _RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom;
		private UltraToolbarsDockArea _RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right;

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Builds the list box in code after the designer layout. Fixed 20-pixel items match the
        /// OwnerDrawFixed mode of ColumnListBox, and IntegralHeight false lets the docked box fill
        /// its area exactly.
        /// </summary>
        public ColumnSetColumnList()
        {
            this.InitializeComponent();
            this.SuspendLayout();

            // add list box
            this.columnListBox				= new ColumnListBox();
			this.columnListBox.Dock			= DockStyle.Fill;
			this.columnListBox.IntegralHeight	= false;
			this.columnListBox.ItemHeight	= 20;

			this.columnListBox.MouseDown	+= new MouseEventHandler(this.OnListBoxMouseDown);
			this.columnListBox.MouseMove	+= new MouseEventHandler(this.OnListBoxMouseMove);
			this.columnListBox.DoubleClick	+= new EventHandler(this.OnListBoxDoubleClick);

			this.Controls.Add(this.columnListBox);
			this.ResumeLayout();

		    // initialize strings
		    this.InitializeDialogStrings();
		}

		#endregion Constructor

		#region Dispose

		// override dispose to clean up the component list
		protected override void Dispose( bool disposing )
		{
			// The components container owns the toolbar manager, so only managed disposal releases
			// it.
			if( disposing )
				if ( this.components != null )
					this.components.Dispose();
			
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar UltraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("sortColumns", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("hideAllColumns");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("showAllColumns");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("sortColumns", "");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColumnSetColumnList));
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("showAllColumns");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("hideAllColumns");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.lblDragEventListener = new System.Windows.Forms.Label();
            this.toolbarManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarManager)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDragEventListener
            // 
            this.lblDragEventListener.BackColor = System.Drawing.Color.Red;
            this.lblDragEventListener.Location = new System.Drawing.Point(-100, 0);
            this.lblDragEventListener.Name = "lblDragEventListener";
            this.lblDragEventListener.Size = new System.Drawing.Size(40, 40);
            this.lblDragEventListener.TabIndex = 0;
            this.lblDragEventListener.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblDragEventListener_MouseUp);
            this.lblDragEventListener.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblDragEventListener_MouseMove);
            // 
            // toolbarManager
            // 
            this.toolbarManager.DesignerFlags = 0;
            this.toolbarManager.DockWithinContainer = this;
            this.toolbarManager.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolbarManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.toolbarManager.ShowFullMenusDelay = 500;
            this.toolbarManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
            this.toolbarManager.Enabled = false;
            UltraToolbar1.DockedColumn = 0;
            UltraToolbar1.DockedRow = 0;
            UltraToolbar1.IsMainMenuBar = true;
            UltraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            UltraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            UltraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            UltraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            UltraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
            UltraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            UltraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            UltraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
            UltraToolbar1.Text = "UltraToolbar1";
            stateButtonTool2.InstanceProps.IsFirstInGroup = true;
            buttonTool4.InstanceProps.IsFirstInGroup = true;
            buttonTool4.InstanceProps.RecentlyUsed = false;
            UltraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool2,
            buttonTool4,
            buttonTool5});
            this.toolbarManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            UltraToolbar1});
            appearance1.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance1.Image")));
            stateButtonTool1.SharedProps.AppearancesSmall.Appearance = appearance1;
            stateButtonTool1.SharedProps.Caption = "Sort Columns";
            stateButtonTool1.SharedProps.ToolTipText = "Sort Alphabetically";
            appearance2.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance2.Image")));
            buttonTool2.SharedProps.AppearancesSmall.Appearance = appearance2;
            buttonTool2.SharedProps.Caption = "&Show All";
            buttonTool2.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool2.SharedProps.ToolTipText = "Show All Columns";
            appearance3.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance3.Image")));
            buttonTool3.SharedProps.AppearancesSmall.Appearance = appearance3;
            buttonTool3.SharedProps.Caption = "&Hide All";
            buttonTool3.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool3.SharedProps.ToolTipText = "Hide All Columns";
            this.toolbarManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool1,
            buttonTool2,
            buttonTool3});
            this.toolbarManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolbarManager_ToolClick);
            // 
            // _RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Top
            // 
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(167)))));
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Top.Name = "_RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Top";
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(160, 47);
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarManager;
            // 
            // _RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom
            // 
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(167)))));
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 224);
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom.Name = "_RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom";
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(160, 0);
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarManager;
            // 
            // _RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left
            // 
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(167)))));
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 47);
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left.Name = "_RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left";
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 177);
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarManager;
            // 
            // _RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right
            // 
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(167)))));
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(160, 47);
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right.Name = "_RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right";
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 177);
            this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarManager;
            // 
            // ColumnSetColumnList
            // 
            this.Controls.Add(this.lblDragEventListener);
            this.Controls.Add(this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._RowLayoutDesignerColumnListControl_Toolbars_Dock_Area_Bottom);
            this.Name = "ColumnSetColumnList";
            this.Size = new System.Drawing.Size(160, 224);
            ((System.ComponentModel.ISupportInitialize)(this.toolbarManager)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        #region ColumnSet

        /// <summary>
        /// Current column set; null leaves the list empty and the toolbar disabled.
        /// </summary>
        public UltraTreeColumnSet ColumnSet
		{
			get
			{
				return this.columnSet;
			}
			set
			{
				// Assigning the same set again does nothing, so the list is not rebuilt
				// needlessly.
				if ( this.columnSet != value )
				{
                    // The handler moves from the old set to the new one, so changes in a set no
                    // longer shown cannot alter this list.
                    if ( this.columnSet != null )
                        this.columnSet.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

					this.columnSet = value;
                    
                    if ( this.columnSet != null )
                        this.columnSet.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

                    this.VerifyToolbarButtonState();
							
					this.RefreshColumnList();
				}
			}
		}

        #endregion ColumnSet

        #region TreeSelectionManager

        /// <summary>
        /// Null when no set is assigned or the set has no owning tree.
        /// </summary>
        private ISelectionManager TreeSelectionManager
        {
            get
            {
                UltraTree tree = this.ColumnSet == null ? null : this.ColumnSet.Control;
                return tree == null ? null : tree.SelectionManager;
            }
        }

        #endregion TreeSelectionManager
            
        #region OnSubObjectPropChanged

        /// <summary>
        /// Keeps the list in step with column visibility. Only a Visible change whose originating
        /// source is a column matters: a column that became visible leaves the list, and one that
        /// became hidden is added in sorted position.
        /// </summary>
        private void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
        {
            PropChangeInfo trigger = propChangeInfo.FindTrigger( null );

            if ( trigger.PropId is PropertyIds && (PropertyIds)trigger.PropId == PropertyIds.Visible )
            {
                UltraTreeNodeColumn column = trigger.Source as UltraTreeNodeColumn;
                if ( column != null )
                {
                    if ( column.Visible )
                        this.RemoveColumn( column );
                    else
						this.AddColumn( column );					
                }
            }
        }

        #endregion OnSubObjectPropChanged
			
		#region RemoveColumn

		/// <summary>
		/// Linear search by column; only the first matching item is removed.
		/// </summary>
		private void RemoveColumn(UltraTreeNodeColumn column)
		{
			for (int i = 0; i < this.columnListBox.Items.Count; i++)
			{
                CustomColumnHeaderUIElement header = this.columnListBox.Items[i] as CustomColumnHeaderUIElement;

				if ( header.Column == column )
				{
					this.columnListBox.Items.RemoveAt(i);
					break;
				}
			}
		}

		#endregion RemoveColumn

		#region AddColumn
		
		/// <summary>
		/// Appends the column's header element and re-sorts, so the new item lands in the order
		/// chosen by the sort button.
		/// </summary>
		private void AddColumn(UltraTreeNodeColumn column)
		{
			this.columnListBox.Items.Add(CreateHeaderElement(column));
			this.RefreshSort();
		}
		#endregion AddColumn

		#region RefreshColumnList
		
		/// <summary>
		/// Rebuilds the list from scratch with repainting suspended. Only columns that are neither
		/// chaptered nor visible are listed, and with no set the list ends empty.
		/// </summary>
		private void RefreshColumnList()
		{
			this.columnListBox.BeginUpdate();
			this.columnListBox.Items.Clear();

			if (this.ColumnSet != null)
			{
				foreach (UltraTreeNodeColumn column in this.ColumnSet.Columns)
				{
					if (!column.IsChaptered && !column.Visible)
					{
						AddColumn(column);                        
					}
				}
			}
			this.RefreshSort();

			this.columnListBox.EndUpdate();
		}
        #endregion RefreshColumnList
        
        #region CreateHeaderElement

        /// <summary>
        /// List items share the tree's existing header area when there is one.
        /// </summary>
        private CustomColumnHeaderUIElement CreateHeaderElement( UltraTreeNodeColumn column )
        {
            ColumnHeaderAreaUIElement headerArea;
            return this.CreateHeaderElement( column, false, out headerArea );
        }

		// The forceCreateHeaderArea parameter forces a new instance of the header
		// area when the header element is created for the drag image, so that
		// descendant targetting doesn't try to target both the column element and
		// the clone's column element in the viewable area and in the clone.
        //
        private CustomColumnHeaderUIElement CreateHeaderElement( UltraTreeNodeColumn column, bool forceCreateHeaderArea, out ColumnHeaderAreaUIElement headerArea )
        {
            // Returns null when the column has no tree or the tree has no main UI element.
            // Otherwise it reuses the header area found among the tree's elements, unless a fresh
            // one is forced, and creates one if none is found.
            UltraTree tree = column.Control;
            UltraTreeUIElement mainElement = tree == null ? null : tree.UIElement;
            headerArea = null;

            if (mainElement == null)
                return null;

			ColumnHeaderAreaUIElement headerAreaUiElement = forceCreateHeaderArea
														  ? null
														  : mainElement.GetDescendant(typeof(ColumnHeaderAreaUIElement)) as ColumnHeaderAreaUIElement;

			if (headerAreaUiElement == null)
				headerAreaUiElement = new ColumnHeaderAreaUIElement( mainElement, column.ColumnSet );

            headerArea = headerAreaUiElement;
            return new CustomColumnHeaderUIElement( headerAreaUiElement, column );
        }
		#endregion CreateHeaderElement
			
		#region InitializeDialogStrings

		/// <summary>
		/// Replaces the designer captions and tooltips with localized strings. The keys looked up
		/// here must match the tool keys created in InitializeComponent.
		/// </summary>
		private void InitializeDialogStrings()
		{
            ToolBase sortColumnsButton = this.toolbarManager.Tools["sortColumns"];
            sortColumnsButton.SharedProps.Caption = SR.GetString("ColumnSetLayout_Tools_SortColumns");
            sortColumnsButton.SharedProps.ToolTipText = SR.GetString( "ColumnSetLayout_Tools_SortColumnsTooltip" );
                        
            ToolBase showAllColumnsButton = this.toolbarManager.Tools["showAllColumns"];
            showAllColumnsButton.SharedProps.Caption = SR.GetString("ColumnSetLayout_Tools_ShowAllColumns");
            showAllColumnsButton.SharedProps.ToolTipText = SR.GetString( "ColumnSetLayout_Tools_ShowAllColumnsTooltip" );
            
            ToolBase hideAllColumnsButton = this.toolbarManager.Tools["hideAllColumns"];
            hideAllColumnsButton.SharedProps.Caption = SR.GetString("ColumnSetLayout_Tools_HideAllColumns");
            hideAllColumnsButton.SharedProps.ToolTipText = SR.GetString( "ColumnSetLayout_Tools_HideAllColumnsTooltip" );
		}
		#endregion InitializeDialogStrings

        #region ManageDragTimers

        /// <summary>
        /// Runs on every forwarded drag move. Nothing scrolls until the pointer has entered the
        /// tree. For each axis the selection manager reports, through the ref argument, whether
        /// scrolling is needed and at what interval; that timer is started or retuned, and
        /// otherwise stopped.
        /// </summary>
        private void ManageDragTimers(Point clientPt)
        {
            if ( false == this.hasDragEnteredTreeBounds)
                return;

            ISelectionManager selMgr = this.TreeSelectionManager;
            
            int holdHorz = 0;
            int holdVert = 0;

            if (selMgr.DoesDragNeedScrollHorizontal(clientPt, ref holdHorz))
            {
                this.SetDragTimerInterval(Orientation.Horizontal, holdHorz);
            }
            else if (this.dragTimerHorz != null)
            {
                this.dragTimerHorz.Enabled = false;
            }

            if (selMgr.DoesDragNeedScrollVertical(clientPt, ref holdVert))
            {
                this.SetDragTimerInterval(Orientation.Vertical, holdVert);
            }
            else if (this.dragTimerVert != null)
            {
                this.dragTimerVert.Enabled = false;
            }
        }

        #endregion ManageDragTimers
														 
        #region SetDragTimerInterval

        /// <summary>
        /// A timer is created only when a positive interval is asked for; an interval of zero or
        /// less stops an existing one. Interval and Enabled are written only when they differ, so a
        /// stream of moves with the same interval leaves a running timer alone.
        /// </summary>
        private void SetDragTimerInterval(Orientation orientation, int interval)
        {
            if (interval > 0)
            {
                if (orientation == Orientation.Horizontal && this.dragTimerHorz == null)
                {
                    this.dragTimerHorz = Utilities.CreateTimer();
                    this.dragTimerHorz.Tick += new EventHandler(this.OnDragTimerHorzTick);
                }
                else if (orientation == Orientation.Vertical && this.dragTimerVert == null)
                {
                    this.dragTimerVert = Utilities.CreateTimer();
                    this.dragTimerVert.Tick += new EventHandler(this.OnDragTimerVertTick);
                }
            }

            Timer dragTimer = orientation == Orientation.Horizontal ? this.dragTimerHorz : this.dragTimerVert;

            if (dragTimer != null)
            {
                if (interval <= 0)
                {
                    dragTimer.Enabled = false;
                }
                else
                {
                    if (!dragTimer.Enabled || dragTimer.Interval != interval)
                    {
                        dragTimer.Interval  = interval;
                        dragTimer.Enabled = true;
                    }
                }
            }
        }
		#endregion SetDragTimerInterval

		#region DisposeTimers

		/// <summary>
		/// The fields are nulled before disposal so a pending tick sees no timer and does not
		/// scroll. The next drag creates new timers.
		/// </summary>
		private void DisposeDragTimers()
		{
			Timer vertTimer = this.dragTimerVert;
			Timer horzTimer = this.dragTimerHorz;
			this.dragTimerHorz = this.dragTimerVert = null;

			if (horzTimer != null)
			{
				horzTimer.Tick -= new EventHandler(this.OnDragTimerHorzTick);
				horzTimer.Dispose();
			}

			if (vertTimer != null)
			{
				vertTimer.Tick -= new EventHandler( this.OnDragTimerVertTick );
				vertTimer.Dispose();
			}
		}

		#endregion DisposeTimers
				
        #region RefreshSort

        /// <summary>
        /// Checked sort button means caption order; unchecked means column index order.
        /// </summary>
        private void RefreshSort()
        {
            StateButtonTool button = this.toolbarManager.Tools["sortColumns"] as StateButtonTool;

            if (button != null)
                this.columnListBox.Sort( button.Checked ? ColumnSortType.Caption : ColumnSortType.ColumnIndex );
        }

        #endregion RefreshSort
								
        #region SetColumnState

        /// <summary>
        /// Sets Visible on every non-chaptered column. Each change raises SubObjectPropChanged,
        /// which adds or removes list items one by one; the update bracket batches their
        /// repainting.
        /// </summary>
        private void SetColumnVisible(bool visible)
        {
            columnListBox.BeginUpdate();

            foreach ( UltraTreeNodeColumn column in this.ColumnSet.Columns )
            {
                if ( false == column.IsChaptered )
                {
                    column.Visible = visible;
                }
            }

           columnListBox.EndUpdate();
        }
				
        #endregion SetColumnState
				
        #region VerifyToolbarButtonState

        private void VerifyToolbarButtonState()
        {
            this.toolbarManager.Enabled = this.columnSet != null;
        }

		#endregion VerifyToolbarButtonState

		#region ListBox Events

		#region OnListBoxMouseDown

		/// <summary>
		/// Any button records the point and clears the tree-entered flag, but only a left press
		/// arms a drag. A press on empty space stores -1 here, which leaves nothing armed.
		/// </summary>
		private void OnListBoxMouseDown(object sender, MouseEventArgs e)
		{
			this.itemMouseDownPoint = new Point( e.X, e.Y );
            this.hasDragEnteredTreeBounds = false;

			if ( e.Button == MouseButtons.Left )
			{
				this.itemDragIndex = this.columnListBox.IndexFromPoint( e.X, e.Y );
				Size dragSize = SystemInformation.DragSize;
				this.itemDragBounds = new Rectangle( e.X - dragSize.Width, e.Y - dragSize.Height, dragSize.Width * 2, dragSize.Height * 2 );
			}
			else
			{
                this.itemDragIndex = InvalidIndex;
			}
		}
		#endregion OnListBoxMouseDown

		#region OnListBoxMouseMove

		/// <summary>
		/// A drag starts only while the left button is held, an item is armed and the pointer has
		/// left itemDragBounds.
		/// </summary>
		private void OnListBoxMouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && this.itemDragIndex > InvalidIndex && !itemDragBounds.Contains( e.X, e.Y ))
			{
				CustomColumnHeaderUIElement header = this.columnListBox.GetHeaderElement( this.itemDragIndex );
                UltraTreeNodeColumn column = header.Column;

                UltraTree ownerTree = this.ColumnSet.Control;
                ISelectionManager selMgr = ownerTree.SelectionManager;

                Rectangle itemRect = this.columnListBox.GetItemRectangle( this.itemDragIndex );
                Size itemRectSize = itemRect.Size;

				// clone the column header so it can be displayed during the drag
				// operation the way it looked in the list
				//
                ColumnHeaderAreaUIElement headerArea;
                // A forced new header area keeps the clone apart from the list's shared one. It is
                // sized to the list item and briefly attached to the tree's UI element.
                CustomColumnHeaderUIElement headerElement = this.CreateHeaderElement(column, true, out headerArea);
				
				// we want to make sure we mimic the element looking like the header
				headerArea.Rect = new Rectangle( Point.Empty, itemRectSize );
				headerElement.Rect = new Rectangle( Point.Empty, itemRectSize );
                headerArea.ChildElements.Add( headerElement );
                ownerTree.UIElement.ChildElements.Add( headerArea );

                Point dragDrawOffset;

				// now calc the new position of the "drag" element
                //
                {
                    Rectangle headerRect = headerElement.Rect;
                    // Scales the press position within the list item onto the clone. The two rects
                    // are the same size, so this is the press point relative to the item: item (0,
                    // 40, 160, 20) pressed at (30, 50) gives (30, 10).
                    dragDrawOffset = new Point(
                            headerRect.X + (int)(((double)(this.itemMouseDownPoint.X - itemRect.X) / itemRect.Width) * headerElement.Rect.Width),
                            headerElement.Rect.Y + (int)(((double)(this.itemMouseDownPoint.Y - itemRect.Y) / itemRect.Height) * headerElement.Rect.Height) );
				}
								
				// Disarmed before capture moves to the label, so later list moves cannot start a
				// second drag.
				this.itemDragIndex = InvalidIndex;

				this.lblDragEventListener.Capture = true;

				Point screenPoint = this.columnListBox.PointToScreen( new Point(e.X, e.Y) );

				// A drag begun with the pointer already over the tree enables scrolling at once.
				if (ownerTree.ClientRectangle.Contains(ownerTree.PointToClient(screenPoint)))
                    this.hasDragEnteredTreeBounds = true;

                // The selection manager gets the column and grab offset; the temporary header area
                // is detached and disposed right after this call returns.
                selMgr.OnDragStart( column, dragDrawOffset );
				
				// clean up
                headerArea.Parent.ChildElements.Remove( headerArea );
                headerArea.Dispose();
			}
		}
		#endregion OnListBoxMouseMove

		#region OnListBoxDoubleClick
		/// <summary>
		/// EventArgs has no location, so the current cursor position picks the item. Making the
		/// column visible fires SubObjectPropChanged, which removes the item from the list.
		/// </summary>
		private void OnListBoxDoubleClick(object sender, EventArgs e)
		{
			Point localPoint = this.columnListBox.PointToClient( Control.MousePosition );

			int index = this.columnListBox.IndexFromPoint( localPoint );

			UltraTreeNodeColumn column = index < 0 ? null : this.columnListBox.GetHeaderElement( index ).Column;

			if ( column != null )
			{
				UltraTree tree = column.Control;

				// PreventColumnOverlap is forced on only for this one change, and its previous
				// value is restored afterwards.
				bool saveValue = ((ITreeDesignInfo)tree).PreventColumnOverlap;
				((ITreeDesignInfo)tree).PreventColumnOverlap = true;

				column.Visible = true;
				((ITreeDesignInfo)tree).PreventColumnOverlap = saveValue;
			}
		}
		#endregion OnListBoxDoubleClick

		#endregion ListBox Events

        #region lblDragEventListener Events

        /// <summary>
        /// The event coordinates are relative to the capturing label. They pass through screen
        /// coordinates into tree client coordinates, so the selection manager sees the move as if
        /// it happened over the tree.
        /// </summary>
        private void lblDragEventListener_MouseMove(object sender, MouseEventArgs e)
        {
            UltraTree treeControl = this.ColumnSet.Control;
            ISelectionManager selMgr = treeControl.SelectionManager;

            // we need to convert the point to the tree coords so we can
            // see if we've moved over the tree
            //
            Point screenPoint = ((Control)sender).PointToScreen( new Point(e.X, e.Y) );
            Point treePoint = treeControl.PointToClient( screenPoint );
            MouseMessageInfo info = new MouseMessageInfo( e.Button, MouseMessageType.MouseMove_None, treePoint.X, treePoint.Y );

            if (!this.hasDragEnteredTreeBounds)
            {
                // Checked only until the first time the pointer is inside; after that the flag
                // stays set for the rest of the drag.
                if (treeControl.ClientRectangle.Contains(treePoint))
                    this.hasDragEnteredTreeBounds = true;
            }
            
            // set the hold flags so we continue scrolling
            this.ManageDragTimers( treePoint );
            
            // pass along the event
            selMgr.OnDragMove( ref info );
        }

        /// <summary>
        /// Timers are disposed before the drag is ended, so no scroll tick fires afterwards. This
        /// path passes false to OnDragEnd, while the key-abort path passes true.
        /// </summary>
        private void lblDragEventListener_MouseUp(object sender, MouseEventArgs e)
        {
            UltraTree treeControl = this.ColumnSet.Control;
            ISelectionManager selMgr = treeControl.SelectionManager;
            this.DisposeDragTimers();
            selMgr.OnDragEnd(false);
        }

        #endregion lblDragEventListener Events

        #region Timer Events

        /// <summary>
        /// The interval comes from the timer itself; a missing or stopped timer yields
        /// InvalidIndex, so nothing scrolls.
        /// </summary>
        private void OnDragTimerHorzTick(object sender, EventArgs e)
        {
            int interval = this.dragTimerHorz == null || false == this.dragTimerHorz.Enabled
                         ? InvalidIndex
                         : this.dragTimerHorz.Interval;

            ISelectionManager selMgr = this.TreeSelectionManager;

            if (interval > 0 && selMgr != null)
                selMgr.DoDragScrollHorizontal( interval );
        }

        /// <summary>
        /// Vertical counterpart of the horizontal tick, with the same null and stopped-timer guard.
        /// </summary>
        private void OnDragTimerVertTick(object sender, EventArgs e)
        {
            int interval = this.dragTimerVert == null || !this.dragTimerVert.Enabled
                         ? InvalidIndex 
                         : this.dragTimerVert.Interval;

            ISelectionManager selMgr = this.TreeSelectionManager;

            if (interval > 0 && selMgr != null)
                selMgr.DoDragScrollVertical( interval );
        }

        #endregion Timer Events

        #region toolbarManager_ToolClick

        /// <summary>
        /// Sorting re-reads the sort button's current Checked state. Show All and Hide All change
        /// column visibility, and the list then updates through SubObjectPropChanged.
        /// </summary>
        private void toolbarManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "sortColumns":
                    this.RefreshSort();
                    break;

                case "showAllColumns":
                    this.SetColumnVisible(true);
                    break;

                case "hideAllColumns":
                    this.SetColumnVisible(false);
                    break;
            }
        }

        #endregion toolbarManager_ToolClick

        #region ProcessDialogKey

        /// <summary>
        /// While the label holds capture, a drag is in progress and any dialog key aborts it:
        /// timers are released, the drag is ended with true, capture is dropped and the key is
        /// consumed. Otherwise the key gets default handling.
        /// </summary>
        protected override bool ProcessDialogKey( Keys keyData )
        {
            if (this.lblDragEventListener != null 
                && this.lblDragEventListener.IsHandleCreated
                && this.lblDragEventListener.Capture)
            {
                ISelectionManager selMgr = this.TreeSelectionManager;
                this.DisposeDragTimers();

                // abort the drag
                selMgr.OnDragEnd( true );
                this.lblDragEventListener.Capture = false;
                return true;
            }

            return base.ProcessDialogKey( keyData );
        }
        #endregion ProcessDialogKey

        #region ColumnListBox

        /// <summary>
        /// Owner-drawn list whose items are CustomColumnHeaderUIElement instances. Hot tracking is
        /// kept in each element's ButtonState rather than in list box state, and ResizeRedraw
        /// repaints items when the box is resized.
        /// </summary>
        private class ColumnListBox : ListBox
        {
            internal ColumnListBox()
            {
                this.SetStyle( ControlStyles.ResizeRedraw, true );
                this.DrawMode = DrawMode.OwnerDrawFixed;
            }

            protected override void OnDrawItem( DrawItemEventArgs e )
            {
                // A negative index can arrive when the list has no items, so only real items are
                // painted.
                if (e.Index >= 0)
                {
                    CustomColumnHeaderUIElement headerElement = this.Items[ e.Index ] as CustomColumnHeaderUIElement;
                    // The element's Rect is moved to the item bounds before drawing, so the same
                    // element lays out correctly wherever the item currently sits.
                    headerElement.Rect = e.Bounds;
                    headerElement.Draw( e.Graphics, e.Bounds, false, AlphaBlendMode.Optimized, false );
                }

                base.OnDrawItem( e );
            }

            protected override void  OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                this.VerifyHotTrackItem( e );                
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);

                // Leaving the box clears whichever item is hot.
                this.SetHotTrackItem( this.GetCurrentHotTrackHeaderIndex(), false );
            }

            /// <summary>
            /// A wheel scroll moves items under a still pointer, so the hot item is worked out
            /// again.
            /// </summary>
            protected override void OnMouseWheel(MouseEventArgs e)
            {
                base.OnMouseWheel(e);

                this.VerifyHotTrackItem( e );
            }

            /// <summary>
            /// Bounds-checked lookup; returns null outside 0 to Count-1.
            /// </summary>
            internal CustomColumnHeaderUIElement GetHeaderElement( int index )
            {
                if (index >= 0 && index < this.Items.Count)
                {
                    return this.Items[ index ] as CustomColumnHeaderUIElement;
                }

                return null;
            }

            /// <summary>
            /// Returns the first item flagged MouseOver, or InvalidIndex if none is.
            /// </summary>
            private int GetCurrentHotTrackHeaderIndex()
            {
                for (int i = 0; i < this.Items.Count; i++)
                {
                    CustomColumnHeaderUIElement headerElement = this.GetHeaderElement( i );
                    if ((headerElement.ButtonState & UIElementButtonState.MouseOver) != 0)
                        return i;
                }

                return InvalidIndex;
            }

            private void SetHotTrackItem( int index, bool isHotTracked )
            {
                // Negative indexes, such as -1 from a miss or "no hot item", are ignored.
                if (index < 0)
                    return;

                Rectangle itemRect = this.GetItemRectangle( index );
                
                // Only an item at least partly in view is repainted.
                if (this.ClientRectangle.IntersectsWith( itemRect ))
                    this.Invalidate( itemRect );

                CustomColumnHeaderUIElement headerElement = this.Items[ index ] as CustomColumnHeaderUIElement;

                if (headerElement != null)
                {
                    if (isHotTracked)
                        headerElement.ButtonState |= UIElementButtonState.MouseOver;
                    else
                        headerElement.ButtonState &= ~UIElementButtonState.MouseOver;
                }
            }

            private void VerifyHotTrackItem( MouseEventArgs e )
            {
                int newIndex = this.IndexFromPoint( e.X, e.Y );
                int oldIndex = this.GetCurrentHotTrackHeaderIndex();

                // When the pointer moves to another item, the new item is flagged and the old one
                // cleared; either may be -1 and is then skipped.
                if (newIndex != oldIndex)
                {
                    this.SetHotTrackItem( newIndex, true );
                    this.SetHotTrackItem( oldIndex, false );
                }
            }

            /// <summary>
            /// Copies the items out, sorts the array and puts it back through SetItemsCore. A box
            /// being disposed is left alone.
            /// </summary>
            internal void Sort(ColumnSortType sortType)
            {
                if (this.Disposing || this.IsDisposed)
                    return;

                CustomColumnHeaderUIElement[] columns = new CustomColumnHeaderUIElement[ this.Items.Count ];
                this.Items.CopyTo( columns, 0 );
                Array.Sort( columns, new ColumnHeaderSortComparer( sortType ) ); 
                this.SetItemsCore( columns );
            }

            private class ColumnHeaderSortComparer : IComparer
            {
                private ColumnSortType sortType;

                internal ColumnHeaderSortComparer( ColumnSortType sortType )
                {
                    this.sortType = sortType;
                }

                int IComparer.Compare(object x, object y)
                {
                    CustomColumnHeaderUIElement xHeader = x as CustomColumnHeaderUIElement;
                    CustomColumnHeaderUIElement yHeader = y as CustomColumnHeaderUIElement;

                    // Null entries sort before real headers.
                    if (xHeader == null && yHeader == null)
                        return 0;
                    else if (xHeader == null)
                        return -1;
                    else if (yHeader == null)
                        return 1;

                    if (sortType == ColumnSortType.Caption)
                    {
                        // In caption mode, equal captions fall back to column index. For example,
                        // two columns both captioned "Name" at indexes 3 and 1 order as 1, then 3.
                        int compare = xHeader.Column.TextResolved.CompareTo( yHeader.Column.TextResolved );
                        if (compare != 0)
                            return compare;
                    }
                    
                    return xHeader.Column.Index.CompareTo( yHeader.Column.Index );
                }
            }
        }

        #endregion ColumnListBox

        #region CustomColumnHeaderUIElement

        /// <summary>
        /// Header element with its own button state for list hot tracking.
        /// </summary>
        private class CustomColumnHeaderUIElement : UltraTreeNodeColumnHeaderUIElement
        {
            private UIElementButtonState buttonState;

            public CustomColumnHeaderUIElement( NodeSelectableAreaUIElement parent, UltraTreeNodeColumn column )
                : base( parent, column )
            {
            }

            public CustomColumnHeaderUIElement( ColumnHeaderAreaUIElement parent, UltraTreeNodeColumn column )
                : base( parent, column )
            {
            }

            internal UIElementButtonState ButtonState
            {
                get { return this.buttonState; }
                set { this.buttonState = value; }
            }

            /// <summary>
            /// A non-Normal local state overrides the base header state, so the hot look set by the
            /// list shows when the element draws.
            /// </summary>
            protected override UIElementButtonState HeaderState
            {
                get
                {
                    if (this.ButtonState != UIElementButtonState.Normal)
                        return this.ButtonState;

                    return base.HeaderState;
                }
            }
        }
        #endregion CustomColumnHeaderUIElement

		#region Enum ColumnSortType

		/// <summary>
		/// Sort order applied by ColumnListBox.Sort; Caption still breaks ties by column index.
		/// </summary>
		private enum ColumnSortType
		{
			ColumnIndex = 0,
			Caption = 1
		};

		#endregion Enum ColumnSortType
    }
}
