/*
 * Hosts a designer that edits a working copy of a tree column set's layout and later writes chosen
 * settings back to the original. Assigning ColumnSet copies the whole source tree into the
 * internal ColumnSetLayoutTree by a binary round trip, picks the matching copy through
 * DesignerColumnSet, unlocks sizing and moving on it, and refreshes the available-columns list,
 * the layout property tree and the column property grid. Drags, context menus, Arrange Columns and
 * the property grid act on that copy, and UpdateColumnSet must be called to copy visibility,
 * per-column layout info, LabelPosition and LabelStyle back. The context menus are built once in
 * the constructor and routed through one ToolClick handler, which finds the clicked column from
 * the Tag of the root popup menu. The dock pane arrangement can be saved to and restored from a
 * registry key as a binary value.
 */
#region Using directives

using System;
using System.Runtime.InteropServices;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinTree;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Text;
using Infragistics.Win.UltraWinToolbars;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTree.Design
{
    /// <summary>
    /// Hidden from the toolbox; it implements IToolTipItem so that nodes in the layout property
    /// tree can get their tooltip text from GetToolTipInfo.
    /// </summary>
    [ToolboxItem(false)]//use UltraTreeColumnSetLayoutUITypeEditor to launch
    internal class ColumnSetLayoutDesigner : System.Windows.Forms.UserControl, IToolTipItem
    {
        /// <summary>
        /// Tool key constants
        /// </summary>
        private const string ColumnContextMenuKey =     "ColumnContextMenu";
        /// <summary>
        /// The label position submenu is one shared tool, added to both the column menu and the
        /// tree menu, so which column set or column it edits is decided from the root menu in
        /// ToolClick.
        /// </summary>
        private const string LabelPositionContextMenuKey="LabelPositionContextMenu";
        /// <summary>
        /// The items of this list tool are keyed by NodeLayoutLabelPosition member names, which
        /// InitializeLabelPositionListTool and ToolClick turn back into enum values with
        /// Enum.Parse.
        /// </summary>
        private const string LabelPositionListToolKey = "LabelPositionList";
        /// <summary>
        /// These key strings are used both to register tools with the toolbars manager and as case
        /// labels in BeforeToolDropdown and ToolClick, so each must stay unique.
        /// </summary>
        private const string HideColumnToolKey =        "HideColumn";
        private const string ColumnSettingsToolKey =    "ColumnSettings";
        private const string TreeContextMenuKey =       "TreeContextMenu";
        private const string SelectAllColumnsKey =      "SelectAllColumns";
        private const string ShowAllColumnsKey =        "ShowAllColumns";
        private const string HideAllColumnsKey =        "HideAllColumns";
        private const string AvailableColumnsKey =      "AvailableColumns";
        private const string LayoutOptionsKey =         "LayoutOptions";
        private const string ResetLayoutKey =           "ResetLayout";

        /// <summary>
        /// Joined with a property name for a row caption, e.g. "ColumnSetLayout_LabelStyle", and
        /// with a property name and enum value for a tooltip, e.g.
        /// "ColumnSetLayout_LabelStyle_Separate".
        /// </summary>
        private const string PropertyNameResourcePrefix = "ColumnSetLayout_";//used for the names of the properies and values

        #region Member variables

        // Added dockmanager and unpinned tab areas. We cannot add
        // them to the the form as that can lead to undesirable results.
        //
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The dock manager arranges three panes: the available columns on top and a tab group of
        /// layout properties and column settings below. This arrangement is what
        /// SaveSettingsToRegistry stores.
        /// </summary>
        private UltraDockManager dockManager;
        private UnpinnedTabArea _ColumnSetLayoutDesignerUnpinnedTabAreaLeft;
        private UnpinnedTabArea _ColumnSetLayoutDesignerUnpinnedTabAreaRight;
        private UnpinnedTabArea _ColumnSetLayoutDesignerUnpinnedTabAreaTop;
        private UnpinnedTabArea _ColumnSetLayoutDesignerUnpinnedTabAreaBottom;
        private AutoHideControl _ColumnSetLayoutDesignerAutoHideControl;

        private System.Windows.Forms.Panel pnlColumnList;
        private System.Windows.Forms.Panel pnlLayoutProperties;
        /// <summary>
        /// The dockable windows hold the panels; InitializeDialogStrings finds their panes through
        /// PaneFromControl on the panels.
        /// </summary>
        private DockableWindow dockableWindow1;
        private DockableWindow dockableWindow2;
        /// <summary>
        /// Receives the ColumnSetLayoutTree, which is created in the constructor rather than in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Panel pnlTreeLayout;

        // Member used for assignment
        private UltraTreeColumnSet columnSet = null;

        // Member layout treeview
        private ColumnSetLayoutTree columnSetTree;

        // Member availible items
        private ColumnSetColumnList columnSetList;

        // Poperty Grid for column layout
        private UltraPropPagePropertyGrid propertyGrid;

        // Member used to reflow layout
        private Infragistics.Win.Misc.UltraButton cmdReflowLayout;
        /// <summary>
        /// Sets how many grid positions per row ReflowLayout uses. Its Minimum of 1 keeps the
        /// division in ReflowLayout away from zero, and the ColumnSet setter caps its Maximum at
        /// the count of non-chaptered columns.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownColumns;
        private Infragistics.Win.Misc.UltraExpandableGroupBox grpArrangeColumns;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel grpPanelArrangeColumns;
        private System.Windows.Forms.Panel pnlColumnProperties;
        private DockableWindow dockableWindow3;
        /// <summary>
        /// Images for the property tree; every node at the configured level uses image index 0
        /// through the node appearance.
        /// </summary>
        private System.Windows.Forms.ImageList ilTreeImages;
        /// <summary>
        /// Holds the PropertyNode rows built by InitializePropertyTreeHelper; the mouse enter and
        /// leave handlers attach this control as the tooltip source of its node elements.
        /// </summary>
        private UltraTree treePropertyList;
        /// <summary>
        /// Owns the popup menus built by CreateColumnContextMenu and CreateTreeContextMenu; its
        /// ToolClick and BeforeToolDropdown events drive all menu behaviour.
        /// </summary>
        private UltraToolbarsManager toolbarsManagerMenu;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ColumnSetLayoutDesigner_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ColumnSetLayoutDesigner_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom;

        /// <summary>
        /// Docked on the left, it holds all three dockable windows.
        /// </summary>
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea2;

        /// <summary>
        /// One object serves as both the creation filter and the draw filter of the layout tree, so
        /// adorners can be added and painted together; Dispose releases it.
        /// </summary>
        private ColumnSetAdornerFilter adornerFilter;
        
        /// <summary>
        /// Loaded on first use by HideColumnCursor and released in Dispose.
        /// </summary>
        private Cursor hideColumnCursor;

        /// <summary>
        /// Created on the components container so that disposing the container also disposes it.
        /// </summary>
        private IGToolTip tooltip;

        #endregion // Member variables
        
        #region constructors

        /// <summary>
        /// InitializeComponent must run first because every later step uses controls it creates.
        /// The Arrange Columns controls stay disabled until a column set with at least one
        /// non-chaptered column is assigned.
        /// </summary>
        public ColumnSetLayoutDesigner()
        {
            InitializeComponent();

            this.numericUpDownColumns.Enabled = false;
            this.cmdReflowLayout.Enabled = false;

            // InitializeComponent already creates the container; this check only recreates it if
            // it is missing.
            if (this.components == null)
                this.components = new System.ComponentModel.Container();

            this.tooltip = new IGToolTip(this.components);
            
            this.tooltip.SetToolTip(this.cmdReflowLayout, SR.GetString("ColumnSetLayout_ArrangeColumnsTooltip"));
		
            // Build the Column Set Tree
            //
            this.pnlTreeLayout.SuspendLayout();

            this.columnSetTree = new ColumnSetLayoutTree();
            this.columnSetTree.Dock = System.Windows.Forms.DockStyle.Fill;
            // A selection change in the layout tree reloads the property grid with the selected
            // columns' layout info.
            this.columnSetTree.SelectedColumnsChanged += new System.EventHandler(OnSelectedColumnsChanged);
            this.columnSetTree.MouseUp += new System.Windows.Forms.MouseEventHandler(OnColumnSetTreeMouseUp);
            // The drag cursor handler switches to the hide-column cursor when a column is dragged
            // off the tree.
            this.columnSetTree.InitializeDragCursor += new InitializeDragCursorEventHandler(OnInitializeDragCursor);

            this.pnlTreeLayout.Controls.Add(this.columnSetTree);
            this.pnlTreeLayout.ResumeLayout();

            // Set settings up for a DesigneViewPort
            adornerFilter = new ColumnSetAdornerFilter();
            this.columnSetTree.CreationFilter = this.adornerFilter;
            this.columnSetTree.DrawFilter = this.adornerFilter;

            // Build the Availible Columns list
            //
            this.pnlColumnList.SuspendLayout();

            // The list stays empty until the ColumnSet setter hands it the designer copy.
            this.columnSetList = new ColumnSetColumnList();
            this.columnSetList.Dock = DockStyle.Fill;
            this.pnlColumnList.Controls.Add(columnSetList);

            this.pnlColumnList.ResumeLayout();

            // Setup initial property tree
            //

            this.InitializePropertyTree();
            // Turns off the tree's own node tips, leaving the text supplied through
            // IToolTipItem.GetToolTipInfo.
            this.treePropertyList.Override.TipStyleNode = Infragistics.Win.UltraWinTree.TipStyleNode.Hide;

            // Build up the the PropertyGrid
            //
            pnlColumnProperties.SuspendLayout();
            // Created with no component; the ColumnSet setter initializes it with the source tree
            // control and clears it when the set is null.
            this.propertyGrid = new UltraPropPagePropertyGrid(null);
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.HelpVisible = true;
            this.propertyGrid.PropertySort = PropertySort.CategorizedAlphabetical;
            this.propertyGrid.Dock = DockStyle.Fill;
            this.pnlColumnProperties.Controls.Add(propertyGrid);
            this.pnlColumnProperties.ResumeLayout();

		    // Create the header context menu
            this.CreateColumnContextMenu();
            
            // Create the available columns context menu
            this.CreateTreeContextMenu();

            // This runs after both menu builders and before InitializeDialogStrings, which must
            // come last because it looks up panes and menu tools by key and would fail if they did
            // not exist yet.
            this.dockManager.CompressUnpinnedTabs = false;

		    // Set dialog strings
            this.InitializeDialogStrings();
        }

        /// <summary>
        /// Chains to the default constructor and then assigns through the property, so the full
        /// copy and refresh in the setter runs.
        /// </summary>
        public ColumnSetLayoutDesigner(UltraTreeColumnSet columnSet)
			: this()
		{
		    // Set Selected Columns
		    this.ColumnSet = columnSet;
		}
		#endregion // constructors

		#region Private Resource Handling
		/// <summary>
		/// The dock manager, toolbars manager, image list and tooltip were created on the
		/// components container and go with it; the adorner filter and the cursor are held outside
		/// it and are released here.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if ( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }

                if (this.adornerFilter != null)
                    this.adornerFilter.Dispose();

                if (this.hideColumnCursor != null)
                    this.hideColumnCursor.Dispose();
            }

            base.Dispose( disposing );
		}
		#endregion // Disposing

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
            Infragistics.Win.UltraWinTree.Override treeOverride1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColumnSetLayoutDesigner));
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("7b799ae0-d100-47b7-9cb5-2c83a479c239"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("b453ea3f-bc3c-487a-a546-f0859caa1d1d"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("7b799ae0-d100-47b7-9cb5-2c83a479c239"), -1);
            Infragistics.Win.UltraWinDock.DockableGroupPane dockableGroupPane1 = new Infragistics.Win.UltraWinDock.DockableGroupPane(new System.Guid("573583db-e87e-4dc9-8acb-0da96336548f"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("7b799ae0-d100-47b7-9cb5-2c83a479c239"), -1);
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane2 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("75dde4ec-66db-4d9e-90e2-b2da87b44c76"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("573583db-e87e-4dc9-8acb-0da96336548f"), -1);
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane3 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("52c69793-d703-43a4-b432-e5b1af7cd85b"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("573583db-e87e-4dc9-8acb-0da96336548f"), -1);
            this.pnlColumnList = new System.Windows.Forms.Panel();
            this.pnlLayoutProperties = new System.Windows.Forms.Panel();
            this.treePropertyList = new Infragistics.Win.UltraWinTree.UltraTree();
            this.ilTreeImages = new System.Windows.Forms.ImageList(this.components);
            this.grpArrangeColumns = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.grpPanelArrangeColumns = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.cmdReflowLayout = new Infragistics.Win.Misc.UltraButton();
            this.numericUpDownColumns = new System.Windows.Forms.NumericUpDown();
            this.pnlColumnProperties = new System.Windows.Forms.Panel();
            this.dockManager = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._ColumnSetLayoutDesignerUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._ColumnSetLayoutDesignerUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._ColumnSetLayoutDesignerUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._ColumnSetLayoutDesignerUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._ColumnSetLayoutDesignerAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow2 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.pnlTreeLayout = new System.Windows.Forms.Panel();
            this.dockableWindow3 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.toolbarsManagerMenu = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.windowDockingArea2 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.pnlLayoutProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treePropertyList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpArrangeColumns)).BeginInit();
            this.grpArrangeColumns.SuspendLayout();
            this.grpPanelArrangeColumns.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.dockableWindow1.SuspendLayout();
            this.dockableWindow2.SuspendLayout();
            this.dockableWindow3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManagerMenu)).BeginInit();
            this.windowDockingArea2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlColumnList
            // 
            this.pnlColumnList.Location = new System.Drawing.Point(0, 26);
            this.pnlColumnList.Name = "pnlColumnList";
            this.pnlColumnList.Size = new System.Drawing.Size(195, 142);
            this.pnlColumnList.TabIndex = 0;
            // 
            // pnlLayoutProperties
            // 
            this.pnlLayoutProperties.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.treePropertyList,
            this.grpArrangeColumns});
            this.pnlLayoutProperties.Location = new System.Drawing.Point(0, 26);
            this.pnlLayoutProperties.Name = "pnlLayoutProperties";
            this.pnlLayoutProperties.Size = new System.Drawing.Size(195, 171);
            this.pnlLayoutProperties.TabIndex = 6;
            this.pnlLayoutProperties.Enter += new System.EventHandler(this.pnlLayoutProperties_Enter);
            this.pnlLayoutProperties.Leave += new System.EventHandler(this.pnlLayoutProperties_Leave);
            // 
            // treePropertyList
            // 
            this.treePropertyList.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
            this.treePropertyList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treePropertyList.ImageList = this.ilTreeImages;
            this.treePropertyList.Location = new System.Drawing.Point(0, 52);
            this.treePropertyList.Name = "treePropertyList";
            appearance1.Image = 0;
            treeOverride1.NodeAppearance = appearance1;
            this.treePropertyList.NodeLevelOverrides.Add(treeOverride1);
            this.treePropertyList.Size = new System.Drawing.Size(195, 119);
            this.treePropertyList.TabIndex = 1;
            this.treePropertyList.MouseEnterElement += new Infragistics.Win.UIElementEventHandler(this.treePropertyList_MouseEnterElement);
            this.treePropertyList.MouseLeaveElement += new Infragistics.Win.UIElementEventHandler(this.treePropertyList_MouseLeaveElement);
            // 
            // ilTreeImages
            // 
            this.ilTreeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilTreeImages.ImageSize = new System.Drawing.Size(16, 16);
            this.ilTreeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilTreeImages.ImageStream")));
            this.ilTreeImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // grpArrangeColumns
            // 
            this.grpArrangeColumns.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.grpPanelArrangeColumns});
            this.grpArrangeColumns.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpArrangeColumns.ExpandedSize = new System.Drawing.Size(240, 96);
            this.grpArrangeColumns.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.CollapseButton;
            this.grpArrangeColumns.Name = "grpArrangeColumns";
            this.grpArrangeColumns.Size = new System.Drawing.Size(195, 52);
            this.grpArrangeColumns.SupportThemes = false;
            this.grpArrangeColumns.TabIndex = 0;
            this.grpArrangeColumns.Text = "Number of Logical Columns";
            this.grpArrangeColumns.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
            this.grpArrangeColumns.WrapText = false;
            // 
            // grpPanelArrangeColumns
            // 
            this.grpPanelArrangeColumns.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.cmdReflowLayout,
            this.numericUpDownColumns});
            this.grpPanelArrangeColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpPanelArrangeColumns.Location = new System.Drawing.Point(2, 18);
            this.grpPanelArrangeColumns.Name = "grpPanelArrangeColumns";
            this.grpPanelArrangeColumns.Size = new System.Drawing.Size(191, 32);
            this.grpPanelArrangeColumns.TabIndex = 0;
            // 
            // cmdReflowLayout
            // 
            this.cmdReflowLayout.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.cmdReflowLayout.Location = new System.Drawing.Point(8, 4);
            this.cmdReflowLayout.Name = "cmdReflowLayout";
            this.cmdReflowLayout.Size = new System.Drawing.Size(104, 24);
            this.cmdReflowLayout.TabIndex = 0;
            this.cmdReflowLayout.Text = "Arrange Columns";
            this.cmdReflowLayout.Click += new System.EventHandler(this.cmdReflowLayout_Click);
            // 
            // numericUpDownColumns
            // 
            this.numericUpDownColumns.Location = new System.Drawing.Point(130, 6);
            this.numericUpDownColumns.Minimum = new System.Decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownColumns.Name = "numericUpDownColumns";
            this.numericUpDownColumns.Size = new System.Drawing.Size(48, 20);
            this.numericUpDownColumns.TabIndex = 1;
            this.numericUpDownColumns.Value = new System.Decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // pnlColumnProperties
            // 
            this.pnlColumnProperties.Location = new System.Drawing.Point(0, 26);
            this.pnlColumnProperties.Name = "pnlColumnProperties";
            this.pnlColumnProperties.Size = new System.Drawing.Size(194, 344);
            this.pnlColumnProperties.TabIndex = 0;
            // 
            // dockManager
            // 
            this.dockManager.DefaultGroupSettings.TabStyle = Infragistics.Win.UltraWinTabs.TabStyle.ScrollingTabs;
            this.dockManager.DefaultPaneSettings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
            dockableControlPane1.Control = this.pnlColumnList;
            dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(88, 16, 160, 168);
            dockableControlPane1.Size = new System.Drawing.Size(100, 232);
            dockableControlPane1.Text = "pnlColumnList";
            dockableGroupPane1.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.TabGroup;
            dockableControlPane2.Control = this.pnlLayoutProperties;
            dockableControlPane2.OriginalControlBounds = new System.Drawing.Rectangle(96, 200, 144, 160);
            dockableControlPane2.Size = new System.Drawing.Size(100, 100);
            dockableControlPane2.Text = "pnlLayoutProperties";
            dockableControlPane3.Control = this.pnlColumnProperties;
            dockableControlPane3.OriginalControlBounds = new System.Drawing.Rectangle(156, 216, 152, 128);
            dockableControlPane3.Size = new System.Drawing.Size(100, 100);
            dockableControlPane3.Text = "pnlColumnProperties";
            dockableGroupPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane2,
            dockableControlPane3});
            dockableGroupPane1.Size = new System.Drawing.Size(194, 303);
            dockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane1,
            dockableGroupPane1});
            dockAreaPane1.Size = new System.Drawing.Size(195, 392);
            this.dockManager.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane1});
            this.dockManager.HostControl = this;
            this.dockManager.ShowDisabledButtons = false;
            this.dockManager.ShowMenuButton = Infragistics.Win.DefaultableBoolean.False;
            this.dockManager.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.VS2005;
            // 
            // _ColumnSetLayoutDesignerUnpinnedTabAreaLeft
            // 
            this._ColumnSetLayoutDesignerUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._ColumnSetLayoutDesignerUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._ColumnSetLayoutDesignerUnpinnedTabAreaLeft.Name = "_ColumnSetLayoutDesignerUnpinnedTabAreaLeft";
            this._ColumnSetLayoutDesignerUnpinnedTabAreaLeft.Owner = this.dockManager;
            this._ColumnSetLayoutDesignerUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 392);
            this._ColumnSetLayoutDesignerUnpinnedTabAreaLeft.TabIndex = 0;
            // 
            // _ColumnSetLayoutDesignerUnpinnedTabAreaRight
            // 
            this._ColumnSetLayoutDesignerUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._ColumnSetLayoutDesignerUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._ColumnSetLayoutDesignerUnpinnedTabAreaRight.Location = new System.Drawing.Point(592, 0);
            this._ColumnSetLayoutDesignerUnpinnedTabAreaRight.Name = "_ColumnSetLayoutDesignerUnpinnedTabAreaRight";
            this._ColumnSetLayoutDesignerUnpinnedTabAreaRight.Owner = this.dockManager;
            this._ColumnSetLayoutDesignerUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 392);
            this._ColumnSetLayoutDesignerUnpinnedTabAreaRight.TabIndex = 1;
            // 
            // _ColumnSetLayoutDesignerUnpinnedTabAreaTop
            // 
            this._ColumnSetLayoutDesignerUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._ColumnSetLayoutDesignerUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._ColumnSetLayoutDesignerUnpinnedTabAreaTop.Name = "_ColumnSetLayoutDesignerUnpinnedTabAreaTop";
            this._ColumnSetLayoutDesignerUnpinnedTabAreaTop.Owner = this.dockManager;
            this._ColumnSetLayoutDesignerUnpinnedTabAreaTop.Size = new System.Drawing.Size(592, 0);
            this._ColumnSetLayoutDesignerUnpinnedTabAreaTop.TabIndex = 2;
            // 
            // _ColumnSetLayoutDesignerUnpinnedTabAreaBottom
            // 
            this._ColumnSetLayoutDesignerUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._ColumnSetLayoutDesignerUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._ColumnSetLayoutDesignerUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 392);
            this._ColumnSetLayoutDesignerUnpinnedTabAreaBottom.Name = "_ColumnSetLayoutDesignerUnpinnedTabAreaBottom";
            this._ColumnSetLayoutDesignerUnpinnedTabAreaBottom.Owner = this.dockManager;
            this._ColumnSetLayoutDesignerUnpinnedTabAreaBottom.Size = new System.Drawing.Size(592, 0);
            this._ColumnSetLayoutDesignerUnpinnedTabAreaBottom.TabIndex = 3;
            // 
            // _ColumnSetLayoutDesignerAutoHideControl
            // 
            this._ColumnSetLayoutDesignerAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._ColumnSetLayoutDesignerAutoHideControl.Name = "_ColumnSetLayoutDesignerAutoHideControl";
            this._ColumnSetLayoutDesignerAutoHideControl.Owner = this.dockManager;
            this._ColumnSetLayoutDesignerAutoHideControl.TabIndex = 4;
            // 
            // dockableWindow1
            // 
            this.dockableWindow1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pnlColumnList});
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.Owner = this.dockManager;
            this.dockableWindow1.Size = new System.Drawing.Size(195, 168);
            this.dockableWindow1.TabIndex = 0;
            // 
            // dockableWindow2
            // 
            this.dockableWindow2.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pnlLayoutProperties});
            this.dockableWindow2.Location = new System.Drawing.Point(0, 173);
            this.dockableWindow2.Name = "dockableWindow2";
            this.dockableWindow2.Owner = this.dockManager;
            this.dockableWindow2.Size = new System.Drawing.Size(195, 199);
            this.dockableWindow2.TabIndex = 1;
            // 
            // pnlTreeLayout
            // 
            this.pnlTreeLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTreeLayout.DockPadding.All = 4;
            this.pnlTreeLayout.Location = new System.Drawing.Point(200, 0);
            this.pnlTreeLayout.Name = "pnlTreeLayout";
            this.pnlTreeLayout.Size = new System.Drawing.Size(392, 392);
            this.pnlTreeLayout.TabIndex = 0;
            // 
            // dockableWindow3
            // 
            this.dockableWindow3.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pnlColumnProperties});
            this.dockableWindow3.Location = new System.Drawing.Point(-10000, 0);
            this.dockableWindow3.Name = "dockableWindow3";
            this.dockableWindow3.Owner = this.dockManager;
            this.dockableWindow3.Size = new System.Drawing.Size(194, 372);
            this.dockableWindow3.TabIndex = 0;
            // 
            // toolbarsManagerMenu
            // 
            this.toolbarsManagerMenu.DesignerFlags = 0;
            this.toolbarsManagerMenu.DockWithinContainer = this;
            this.toolbarsManagerMenu.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.ToolbarsManager;
            this.toolbarsManagerMenu.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.toolbarsManagerMenu_BeforeToolDropdown);
            this.toolbarsManagerMenu.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolbarsManagerMenu_ToolClick);
            // 
            // _ColumnSetLayoutDesigner_Toolbars_Dock_Area_Left
            // 
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(217)), ((System.Byte)(217)), ((System.Byte)(167)));
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Left.Name = "_ColumnSetLayoutDesigner_Toolbars_Dock_Area_Left";
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 392);
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManagerMenu;
            // 
            // _ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right
            // 
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(217)), ((System.Byte)(217)), ((System.Byte)(167)));
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(592, 0);
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right.Name = "_ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right";
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 392);
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManagerMenu;
            // 
            // _ColumnSetLayoutDesigner_Toolbars_Dock_Area_Top
            // 
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(217)), ((System.Byte)(217)), ((System.Byte)(167)));
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Top.Name = "_ColumnSetLayoutDesigner_Toolbars_Dock_Area_Top";
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(592, 0);
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManagerMenu;
            // 
            // _ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom
            // 
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(217)), ((System.Byte)(217)), ((System.Byte)(167)));
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 392);
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom.Name = "_ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom";
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(592, 0);
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManagerMenu;
            // 
            // windowDockingArea2
            // 
            this.windowDockingArea2.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.dockableWindow1,
            this.dockableWindow3,
            this.dockableWindow2});
            this.windowDockingArea2.Dock = System.Windows.Forms.DockStyle.Left;
            this.windowDockingArea2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.windowDockingArea2.Name = "windowDockingArea2";
            this.windowDockingArea2.Owner = this.dockManager;
            this.windowDockingArea2.Size = new System.Drawing.Size(200, 392);
            this.windowDockingArea2.TabIndex = 16;
            // 
            // ColumnSetLayoutDesigner
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pnlTreeLayout,
            this._ColumnSetLayoutDesignerAutoHideControl,
            this.windowDockingArea2,
            this._ColumnSetLayoutDesignerUnpinnedTabAreaTop,
            this._ColumnSetLayoutDesignerUnpinnedTabAreaBottom,
            this._ColumnSetLayoutDesignerUnpinnedTabAreaLeft,
            this._ColumnSetLayoutDesignerUnpinnedTabAreaRight,
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Left,
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Right,
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Top,
            this._ColumnSetLayoutDesigner_Toolbars_Dock_Area_Bottom});
            this.Name = "ColumnSetLayoutDesigner";
            this.Size = new System.Drawing.Size(592, 392);
            this.pnlLayoutProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treePropertyList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpArrangeColumns)).EndInit();
            this.grpArrangeColumns.ResumeLayout(false);
            this.grpPanelArrangeColumns.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.dockableWindow1.ResumeLayout(false);
            this.dockableWindow2.ResumeLayout(false);
            this.dockableWindow3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolbarsManagerMenu)).EndInit();
            this.windowDockingArea2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code
        
        #region Properties
        /// <summary>
        /// Gets or sets the UltraTreeColumnSet used for this UltraTree
        /// </summary>
        public UltraTreeColumnSet ColumnSet
        {
            get { return this.columnSet; }
            set 
            { 
                // The field is stored before the null check so that DesignerColumnSet and
                // InitializePropertyTree, both called below, already see the new value.
                this.columnSet = value;
                if ( null != value )
                {
                    // Set the Column Headers up in the tree
                    //
                    MemoryStream ms = new MemoryStream();
                    // Saves the whole source tree and loads it into the layout tree. The column
                    // sets in both trees then sit at the same indexes, which DesignerColumnSet
                    // depends on.
                    value.Control.SaveAsBinary(ms);
                    // Rewinds the stream so LoadFromBinary reads from the start of what was just
                    // written.
                    ms.Position = 0;
                    this.columnSetTree.LoadFromBinary(ms);
                    ms.Close();

                    UltraTreeColumnSet ucs = this.DesignerColumnSet;
                    
                    this.columnSetTree.ColumnSettings.RootColumnSet = ucs;

                    this.columnSetTree.ViewStyle = Infragistics.Win.UltraWinTree.ViewStyle.OutlookExpress;

                    // Solid cell borders; sorting is turned off and any sorted columns are cleared
                    // so the copy shows columns in layout order.
                    ucs.BorderStyleCell = UIElementBorderStyle.Solid;
                    ucs.AllowSorting = DefaultableBoolean.False;
                    ucs.SortedColumns.Clear();                                           

                    // Events are switched off around the clear so that removing the selection
                    // raises no selection events while the copy is being set up.
                    this.columnSetTree.EventManager.AllEventsEnabled = false;
                    this.columnSetTree.SelectedNodes.Clear();    
                    this.columnSetTree.EventManager.AllEventsEnabled = true;
    

                    // The copy gets every sizing and moving option so the user can rearrange it
                    // whatever the original allows. CopyColumnSetInfo does not copy these
                    // set-level values back.
                    ucs.AllowCellSizing = LayoutSizing.Both;
                    ucs.AllowCellSpanSizing = GridBagLayoutAllowSpanSizing.Both;
                    ucs.AllowColMoving = GridBagLayoutAllowMoving.Both;
                    ucs.AllowLabelSizing = LayoutSizing.Both;
                    ucs.AllowLabelSpanSizing = GridBagLayoutAllowSpanSizing.Both;

                    // Rebuilds the tree's UI elements so the new settings apply before columns are
                    // listed and selected.
                    ucs.UIElement.VerifyChildElements(true);

                    // Set the Availible columns
                    //
                    this.columnSetList.ColumnSet = ucs;

                    // Counts non-chaptered columns for the Arrange Columns range; every column,
                    // chaptered or not, is also given SortType.Descending.
                    int nCols = 0 ;
                    foreach (UltraTreeNodeColumn utnc in ucs.Columns)
                    {
                        if ( !utnc.IsChaptered )
                            nCols++;
                        utnc.SortType = SortType.Descending;                        
                    }

                    // With no non-chaptered columns the range collapses to 1..1 and the controls
                    // are disabled. Otherwise Value is clamped first, e.g. 5 columns with Value 8
                    // gives Value 5 and Maximum 5.
                    if ( nCols < 1 )
                    {
                        this.numericUpDownColumns.Value = 1;
                        this.numericUpDownColumns.Maximum = 1;
                    }
                    else
                    {
                        if ( this.numericUpDownColumns.Value > nCols )
                            this.numericUpDownColumns.Value = nCols;
                        this.numericUpDownColumns.Maximum = Math.Max(1, nCols);
                    }

                    this.numericUpDownColumns.Enabled = nCols > 0;
                    this.cmdReflowLayout.Enabled = nCols > 0;

                    // Add a node so that the numbers can be seen correctly
                    //
                    this.columnSetTree.Nodes.Clear();
                    // The tree is left with exactly one empty node.
                    this.columnSetTree.Nodes.Add();

                    // Setup the propertygrid
                    //
                    this.propertyGrid.Initialize( value.Control);

                    // Select the first column as default
                    //
                    foreach( UltraTreeNodeColumn utnc in ucs.Columns )
                    {
                        // The first non-chaptered visible column becomes the selection; if there
                        // is none nothing is selected and the property grid stays empty.
                        if ( !utnc.IsChaptered && utnc.Visible)
                        {
                            this.columnSetTree.SelectColumn(utnc, true);
                            break;
                        }
                    }

                    // Initialize the property tree
                    this.InitializePropertyTree();

                    // Invalidate(false) repaints the tree itself without forcing child controls to
                    // repaint.
                    this.columnSetTree.Invalidate(false);
                }
                else
                {
                    // Clearing path: the property grid and selection are emptied, and because the
                    // field is already null, InitializePropertyTree binds to the tree's own root
                    // set and disables the layout tree.
                    this.propertyGrid.Initialize((IComponent)null);
                    this.columnSetTree.ClearSelectedColumns();
                    this.InitializePropertyTree();
                    this.columnSetTree.ColumnSettings.ColumnSets.Clear();
                    this.columnSetList.ColumnSet = null;
                }
            }
        }
        /// <summary>
        /// Maps the original set to its copy by position. IndexOf returns -1 when the original is
        /// the root column set, which is not in the ColumnSets collection, so the copy's root is
        /// returned. Example: an original at ColumnSets[2] maps to
        /// columnSetTree.ColumnSettings.ColumnSets[2]. Returns null when no set is assigned.
        /// </summary>
        private UltraTreeColumnSet DesignerColumnSet
        {
            get
            {
                if ( null == this.columnSet )
                    return null;

                int index = this.columnSet.ColumnSettings.ColumnSets.IndexOf(this.columnSet);

                if ( index < 0 )
                    return this.columnSetTree.ColumnSettings.RootColumnSet;

                return this.columnSetTree.ColumnSettings.ColumnSets[index];
            }
        }

        /// <summary>
        /// Indicates whether adorners are visible.
        /// </summary>
		public bool DisplayAdorners 
		{
		    // Reads the flag held by the shared adorner filter.
		    get { return adornerFilter.DisplayAdorners; }
		    set 
		    { 
		        if ( value != adornerFilter.DisplayAdorners )
		        {
                    adornerFilter.DisplayAdorners = value;
    		        // Marks the tree's elements dirty so they are recreated, letting the creation
    		        // filter add or drop adorners.
    		        columnSetTree.UIElement.DirtyChildElements(true);
    		    }
		    }
		}

        /// <summary>
        /// Resolves the effective label style: the copy's own value, then its ColumnSettings value,
        /// then Separate when both are Default. DesignerColumnSet must be non-null here.
        /// </summary>
        private NodeLayoutLabelStyle LabelStyleResolved
        {
            get
            {
                if (DesignerColumnSet.LabelStyle != NodeLayoutLabelStyle.Default)
                    return DesignerColumnSet.LabelStyle;

                if ( DesignerColumnSet.ColumnSettings.LabelStyle != NodeLayoutLabelStyle.Default )
                    return DesignerColumnSet.ColumnSettings.LabelStyle;

                return NodeLayoutLabelStyle.Separate;
            }
        }

        /// <summary>
        /// Loads the cursor from a manifest resource in the assembly of DesignerUtilities, with the
        /// resource name scoped to that type's namespace. The control keeps the cursor and disposes
        /// it in Dispose.
        /// </summary>
        internal Cursor HideColumnCursor
        {
            get
            {
                if (null == hideColumnCursor)
                {
                    System.Type t = typeof(Infragistics.Win.Design.DesignerUtilities);
                    System.IO.Stream s = t.Module.Assembly.GetManifestResourceStream(t, "Tree_Designer.ColumnSet.HideColumn16.cur");
                    this.hideColumnCursor = new Cursor(s);
                    s.Close();
                }
                return hideColumnCursor;
            }
        }

        /// <summary>
        /// Chaptered columns are ignored. With no non-chaptered columns this and
        /// AreAllColumnsHidden both return true, so BeforeToolDropdown disables both Show All and
        /// Hide All.
        /// </summary>
        private bool AreAllColumnsVisible
        {
            get
            {
                foreach (UltraTreeNodeColumn column in this.DesignerColumnSet.Columns)
                {
                    if (!column.IsChaptered)
                    {
                        if (!column.Visible)
                            return false;
                    }
                }

                return true;
            }
        }

        private bool AreAllColumnsHidden
        {
            get
            {
                foreach (UltraTreeNodeColumn column in this.DesignerColumnSet.Columns)
                {
                    if (!column.IsChaptered)
                    {
                        if (column.Visible)
                            return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// True when every non-chaptered column is selected in the layout tree; used to disable
        /// Select All Columns.
        /// </summary>
        private bool AreAllColumnsSelected
        {
            get
            {
                foreach (UltraTreeNodeColumn column in this.DesignerColumnSet.Columns)
                    if (!column.IsChaptered)
                        if (!this.columnSetTree.IsColumnSelected(column))
                            return false;

                return true;
            }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Writes the designer copy back onto the original; does nothing when no set is assigned.
        /// </summary>
        public void UpdateColumnSet()
        {
            if (null != this.columnSet)
                this.CopyColumnSetInfo(this.DesignerColumnSet, this.columnSet);
        }

        /// <summary>
        /// Pairs columns by position over the destination's count, relying on the copy's collection
        /// matching the original's order. Only column layout data and the two label settings are
        /// copied.
        /// </summary>
        private void CopyColumnSetInfo(UltraTreeColumnSet source, UltraTreeColumnSet destination)
        {
            for (int i = 0; i < destination.Columns.Count; i++)
                this.CopyColumnLayoutInfo(source.Columns[i], destination.Columns[i]);

            destination.LabelPosition = source.LabelPosition;
            destination.LabelStyle = source.LabelStyle;
        }

        /// <summary>
        /// Visible is copied along with the per-column layout info. The insets are copied field by
        /// field because they are Insets objects, not simple values.
        /// </summary>
        private void CopyColumnLayoutInfo(UltraTreeNodeColumn source, UltraTreeNodeColumn destination)
        {
			destination.Visible = source.Visible;

            destination.LayoutInfo.AllowCellSizing = source.LayoutInfo.AllowCellSizing;
            destination.LayoutInfo.AllowLabelSizing = source.LayoutInfo.AllowLabelSizing;
            this.CopyInset(source.LayoutInfo.CellInsets, destination.LayoutInfo.CellInsets);
            this.CopyInset(source.LayoutInfo.LabelInsets, destination.LayoutInfo.LabelInsets);
            destination.LayoutInfo.LabelPosition = source.LayoutInfo.LabelPosition;
            destination.LayoutInfo.LabelSpan = source.LayoutInfo.LabelSpan;
            destination.LayoutInfo.MinimumCellSize = source.LayoutInfo.MinimumCellSize;
            destination.LayoutInfo.MinimumLabelSize = source.LayoutInfo.MinimumLabelSize;
            destination.LayoutInfo.OriginX = source.LayoutInfo.OriginX;
            destination.LayoutInfo.OriginY = source.LayoutInfo.OriginY;
            destination.LayoutInfo.PreferredCellSize = source.LayoutInfo.PreferredCellSize;
            destination.LayoutInfo.PreferredLabelSize = source.LayoutInfo.PreferredLabelSize;
            destination.LayoutInfo.SpanX = source.LayoutInfo.SpanX;
            destination.LayoutInfo.SpanY = source.LayoutInfo.SpanY;
            destination.LayoutInfo.WeightX = source.LayoutInfo.WeightX;
            destination.LayoutInfo.WeightY = source.LayoutInfo.WeightY;
        }

        /// <summary>
        /// Writes all four edges into the destination's existing Insets object.
        /// </summary>
        private void CopyInset(Insets source, Insets destination)
        {
            destination.Initialize(source.Left, source.Top, source.Right, source.Bottom);
        }

        /// <summary>
        /// Resets every column's layout info, then places visible columns row by row, two grid
        /// units apart. Example with nCols 3: five visible columns get origins (0,0), (2,0), (4,0),
        /// (0,2), (2,2). Hidden columns keep their reset layout.
        /// </summary>
        void ReflowLayout(UltraTreeColumnSet columnSet, int nCols)
        {
            if (columnSet == null)
                return;

            // Layout info is reset for all columns before any origin is set; otherwise old origins
            // would overlap the new ones.
            object[] columns = columnSet.Columns.All;

            // Reset the layout information first or we will have random overlaps
            for (int i = 0; i < columns.Length; i++)
                ((UltraTreeNodeColumn)columns[i]).LayoutInfo.Reset();
            
            int nVisCols = 0;
            for (int i = 0; i < columns.Length; i++)
            {
                UltraTreeNodeColumn column = (UltraTreeNodeColumn)columns[i];

                if (column.Visible)
                {
                    column.LayoutInfo.OriginX = 2 * (nVisCols % nCols);
                    column.LayoutInfo.OriginY = 2 * (nVisCols / nCols);
                    nVisCols++;
                }
            }

        }

        /// <summary>
        /// Replaces the English captions set in code with resource strings; the panes and menu
        /// tools it looks up must already exist.
        /// </summary>
        private void InitializeDialogStrings()
        {
            DockableControlPane pane;

            pane = this.dockManager.PaneFromControl(this.pnlColumnList);
            pane.Text = SR.GetString("ColumnSetLayout_Pane_AvailableColumns");
            pane.ToolTipTab = SR.GetString("ColumnSetLayout_Pane_AvailableColumnsTooltip");

            pane = this.dockManager.PaneFromControl(this.pnlLayoutProperties);
            pane.Text = SR.GetString("ColumnSetLayout_Pane_Layout");
            pane.ToolTipTab = SR.GetString("ColumnSetLayout_Pane_LayoutTooltip");
            this.grpArrangeColumns.Text = SR.GetString("ColumnSetLayout_Pane_NumberOfLogicalColumns_GroupBox_Title");

            pane = this.dockManager.PaneFromControl(this.pnlColumnProperties);
            pane.Text = SR.GetString("ColumnSetLayout_Pane_ColumnSettings");
            pane.ToolTipTab = SR.GetString("ColumnSetLayout_Pane_ColumnSettingsTooltip");                        

            this.toolbarsManagerMenu.Tools[HideColumnToolKey].SharedProps.Caption = SR.GetString("ColumnSetLayout_Menu_HideColumn");
            this.toolbarsManagerMenu.Tools[LabelPositionContextMenuKey].SharedProps.Caption = SR.GetString("ColumnSetLayout_Menu_LabelPosition");
            this.toolbarsManagerMenu.Tools[ColumnSettingsToolKey].SharedProps.Caption = SR.GetString("ColumnSetLayout_Menu_ColumnSettings");
            this.toolbarsManagerMenu.Tools[SelectAllColumnsKey].SharedProps.Caption = SR.GetString("ColumnSetLayout_Menu_SelectAllColumns");
            this.toolbarsManagerMenu.Tools[ShowAllColumnsKey].SharedProps.Caption = SR.GetString("ColumnSetLayout_Menu_ShowAllColumns");
            this.toolbarsManagerMenu.Tools[HideAllColumnsKey].SharedProps.Caption = SR.GetString("ColumnSetLayout_Menu_HideAllColumns");
            this.toolbarsManagerMenu.Tools[AvailableColumnsKey].SharedProps.Caption = SR.GetString("ColumnSetLayout_Menu_AvailableColumns");
            this.toolbarsManagerMenu.Tools[LayoutOptionsKey].SharedProps.Caption = SR.GetString("ColumnSetLayout_Menu_LayoutOptions");
            this.toolbarsManagerMenu.Tools[ResetLayoutKey].SharedProps.Caption = SR.GetString("ColumnSetLayout_Menu_ResetLayout");

            this.cmdReflowLayout.Text = SR.GetString("ColumnSetLayout_ArrangeColumns");
        }

        #region InitializePropertyTree

        /// <summary>
        /// Without a column set, both sides bind to the layout tree's own root set and the layout
        /// tree is disabled so nothing can be edited.
        /// </summary>
        private void InitializePropertyTree()
        {
            if (this.ColumnSet == null)
                this.InitializePropertyTreeHelper(this.columnSetTree.ColumnSettings.RootColumnSet, this.columnSetTree.ColumnSettings.RootColumnSet);
            else
                this.InitializePropertyTreeHelper(this.ColumnSet, this.DesignerColumnSet);

            this.columnSetTree.Enabled = this.ColumnSet != null;
        }

        /// <summary>
        /// The tree is cleared and rebuilt each time, so its rows always point at the current
        /// column sets.
        /// </summary>
        private void InitializePropertyTreeHelper(UltraTreeColumnSet actualColumnSet, UltraTreeColumnSet designerColumnSet)
        {
            // Reset the tree
            //
            this.treePropertyList.Nodes.Clear();

            // Descriptors come from the type, not an instance; CreatePropertyNode picks them by
            // name and binds them to the given set.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(UltraTreeColumnSet));

            // The sizing and moving properties work off the actual column set, while
            // LabelStyle and LabelPosition work off the designer's copy of it.
            //
            this.treePropertyList.Nodes.Add(this.CreatePropertyNode(properties, "AllowCellSizing", actualColumnSet));
            this.treePropertyList.Nodes.Add(this.CreatePropertyNode(properties, "AllowCellSpanSizing", actualColumnSet));
            this.treePropertyList.Nodes.Add(this.CreatePropertyNode(properties, "AllowColMoving", actualColumnSet));
            this.treePropertyList.Nodes.Add(this.CreatePropertyNode(properties, "AllowLabelSizing", actualColumnSet));
            this.treePropertyList.Nodes.Add(this.CreatePropertyNode(properties, "AllowLabelSpanSizing", actualColumnSet));
            this.treePropertyList.Nodes.Add(this.CreatePropertyNode(properties, "LabelStyle", designerColumnSet));
            this.treePropertyList.Nodes.Add(this.CreatePropertyNode(properties, "LabelPosition", designerColumnSet));
        }

        /// <summary>
        /// The caption is a resource keyed by prefix and name, e.g.
        /// "ColumnSetLayout_AllowColMoving".
        /// </summary>
        private PropertyNode CreatePropertyNode(PropertyDescriptorCollection properties, string propertyName, UltraTreeColumnSet columnSet)
        {
            return new PropertyNode(properties[propertyName], columnSet, propertyName, SR.GetString(PropertyNameResourcePrefix + propertyName));
        }

        #endregion // InitializePropertyTree

        /// <summary>
        /// When several columns are selected, the grid shows all their layout infos at once; it is
        /// disabled when the tree reports no selection.
        /// </summary>
        private void InitializePropertyGrid()
        {
            UltraTreeNodeLayoutInfo[] selectedLayouts = this.columnSetTree.SelectedColumnLayouts;
            this.propertyGrid.Enabled = selectedLayouts != null;
            this.propertyGrid.SelectedObjects = selectedLayouts;
        }
		
		/// <summary>
		/// Each tool must be registered on the manager before AddTool can place an instance of it
		/// in a menu by key. The English captions set here are replaced later by
		/// InitializeDialogStrings.
		/// </summary>
		private void CreateColumnContextMenu()
        {
            // Create the tools
            UltraToolbarsManager manager = this.toolbarsManagerMenu;

            manager.Tools.Add(new PopupMenuTool(ColumnContextMenuKey));
            manager.Tools.Add(new PopupMenuTool(LabelPositionContextMenuKey));
            manager.Tools.Add(new ListTool(LabelPositionListToolKey));
            manager.Tools.Add(new ButtonTool(HideColumnToolKey));
            manager.Tools.Add(new ButtonTool(ColumnSettingsToolKey));

            PopupMenuTool rootTool = manager.Tools[ColumnContextMenuKey] as PopupMenuTool;
            ButtonTool hideTool = rootTool.Tools.AddTool(HideColumnToolKey) as ButtonTool;
            PopupMenuTool labelPositionMenuTool = rootTool.Tools.AddTool(LabelPositionContextMenuKey) as PopupMenuTool;
            ButtonTool colSettingsTool = rootTool.Tools.AddTool(ColumnSettingsToolKey) as ButtonTool;
            hideTool.SharedProps.Caption = "Hide Column";
            labelPositionMenuTool.SharedProps.Caption = "Label Position";
            labelPositionMenuTool.InstanceProps.IsFirstInGroup = true;
            ListTool labelPositionTool = labelPositionMenuTool.Tools.AddTool(LabelPositionListToolKey) as ListTool;
            // One item for each NodeLayoutLabelPosition value: the key is the enum name and the
            // text comes from a resource such as
            // "ColumnSetLayout_Enum_NodeLayoutLabelPosition_Top".
            foreach (object position in System.Enum.GetValues(typeof(NodeLayoutLabelPosition)))
            {
                string key = string.Format("ColumnSetLayout_Enum_{0}_{1}", position.GetType().Name, position.ToString());
                string value = SR.GetString(key);

                labelPositionTool.ListToolItems.Add(position.ToString(), value);
            }
            colSettingsTool.SharedProps.Caption = "Column Settings";
        }

        /// <summary>
        /// Climbs the OwningMenu chain to the top popup menu, whose Tag ToolClick reads. Returns
        /// null for a tool that is neither inside a menu nor itself a popup.
        /// </summary>
        private static PopupMenuTool GetRootMenuTool( ToolBase tool )
        {
            if ( null == tool )
                return null;

            if ( tool.OwnerIsMenu )
                return GetRootMenuTool( tool.OwningMenu );
            else if ( tool is PopupMenuTool )
                return tool as PopupMenuTool;
            else
                return null;
        }

        /// <summary>
        /// Reuses the label position submenu and the column settings tool registered by
        /// CreateColumnContextMenu, so it must be called after that method.
        /// </summary>
        private void CreateTreeContextMenu()
        {
            // Create the tools
            //
            UltraToolbarsManager manager = this.toolbarsManagerMenu;

            manager.Tools.Add(new PopupMenuTool(TreeContextMenuKey));
            manager.Tools.Add(new ButtonTool(SelectAllColumnsKey));
            manager.Tools.Add(new ButtonTool(ShowAllColumnsKey));
            manager.Tools.Add(new ButtonTool(HideAllColumnsKey));
            manager.Tools.Add(new ButtonTool(AvailableColumnsKey));
            manager.Tools.Add(new ButtonTool(LayoutOptionsKey));
            manager.Tools.Add(new ButtonTool(ResetLayoutKey));

            PopupMenuTool rootTool = manager.Tools[TreeContextMenuKey] as PopupMenuTool;
            ButtonTool selectAllTool = rootTool.Tools.AddTool(SelectAllColumnsKey) as ButtonTool;
            ButtonTool showAllTool = rootTool.Tools.AddTool(ShowAllColumnsKey) as ButtonTool;
            ButtonTool hideAllTool = rootTool.Tools.AddTool(HideAllColumnsKey) as ButtonTool;
            PopupMenuTool  labelPositionMenuTool = rootTool.Tools.AddTool(LabelPositionContextMenuKey) as PopupMenuTool;
            ButtonTool showListTool = rootTool.Tools.AddTool(AvailableColumnsKey) as ButtonTool;
            ButtonTool showPropertyTool = rootTool.Tools.AddTool(LayoutOptionsKey) as ButtonTool;
            rootTool.Tools.AddTool(ColumnSettingsToolKey);
            ButtonTool resetLayoutTool = rootTool.Tools.AddTool(ResetLayoutKey) as ButtonTool;
            
            selectAllTool.SharedProps.Caption = "Select All Columns";
            showAllTool.SharedProps.Caption = "Show All Columns";
            hideAllTool.SharedProps.Caption = "Hide All Columns";
            showListTool.SharedProps.Caption = "Available Columns";
            showPropertyTool.SharedProps.Caption = "Layout Options";
            resetLayoutTool.SharedProps.Caption = "Reset Layout";

            // IsFirstInGroup draws a separator above each of these entries.
            showAllTool.InstanceProps.IsFirstInGroup = true;
            showListTool.InstanceProps.IsFirstInGroup = true;
            labelPositionMenuTool.InstanceProps.IsFirstInGroup = true;
            showPropertyTool.InstanceProps.IsFirstInGroup = true;
            resetLayoutTool.InstanceProps.IsFirstInGroup = true;
        }

        /// <summary>
        /// After a Yes answer, every column of the designer copy has its layout info reset; No
        /// leaves everything unchanged.
        /// </summary>
        private void ResetCurrentLayout()
        {
            if (this.DesignerColumnSet != null)
            {
                DialogResult result = MessageBox.Show(this.FindForm(), SR.GetString("ColumnSetLayout_ResetLayout_Message"), SR.GetString("ColumnSetLayout_ResetLayout_Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (DialogResult.Yes == result)
                {
                    for (int i = 0, count = this.DesignerColumnSet.Columns.Count; i < count; i++)
                    {
                        this.DesignerColumnSet.Columns[i].ResetLayoutInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Helper function to initialize the values in the label position list tool.
        /// </summary>
        void InitializeLabelPositionListTool(NodeLayoutLabelPosition labelPosition)
        {
            // ToolClick is switched off while SelectedItemIndex is changed so that setting the
            // list does not run the handler, and the previous state is restored in finally even if
            // parsing throws.
            bool wasToolClickEnabled = this.toolbarsManagerMenu.EventManager.IsEnabled( ToolbarEventIds.ToolClick );
            this.toolbarsManagerMenu.EventManager.SetEnabled( ToolbarEventIds.ToolClick, false );
            try
            {
                // Get the populated list.
                //
                Type t = typeof( NodeLayoutLabelPosition );
                ListTool positionListTool = (ListTool)this.toolbarsManagerMenu.Tools[LabelPositionListToolKey];
                // When the resolved label style is None every position is enabled; otherwise
                // Right, Top and Left are disabled.
                bool singleLabelPosOnly = LabelStyleResolved == NodeLayoutLabelStyle.None;
                foreach ( ListToolItem item in positionListTool.ListToolItems )
                {
                    NodeLayoutLabelPosition pos = (NodeLayoutLabelPosition)System.Enum.Parse( t, item.Key, false );

                    if ( singleLabelPosOnly )
                        item.Enabled = true;
                    else if ( pos == NodeLayoutLabelPosition.Right 
                        || pos == NodeLayoutLabelPosition.Top
                        || pos == NodeLayoutLabelPosition.Left )
                        item.Enabled = false;
                    else
                        item.Enabled = true;

                    // Selects the item for the current position; the index check avoids
                    // reassigning the same selection.
                    if ( pos == labelPosition && positionListTool.SelectedItemIndex != item.Index )
                        positionListTool.SelectedItemIndex = item.Index;
                }
            }
            finally
            {
                this.toolbarsManagerMenu.EventManager.SetEnabled( ToolbarEventIds.ToolClick, wasToolClickEnabled );
            }
        }

        /// <summary>
        /// Linear search of the root nodes only; returns null when no row has that property name.
        /// </summary>
        private PropertyNode FindPropertyNode(string propertyName)
        {
            foreach (UltraTreeNode node in this.treePropertyList.Nodes)
            {
                PropertyNode pn = node as PropertyNode;

                if (pn != null && pn.Property.Name == propertyName)
                    return pn;
            }

            return null;
        }

        /// <summary>
        /// Chaptered columns are skipped, matching how the All-columns checks count.
        /// </summary>
        private void SetColumnVisibility(bool newValue)
        {
            foreach (UltraTreeNodeColumn column in this.DesignerColumnSet.Columns)
            {
                if (!column.IsChaptered)
                    column.Visible = newValue;
            }
        }

        /// <summary>
        /// Stores the dock layout as a byte array under "DockManagerSettings"; a null key does
        /// nothing.
        /// </summary>
        internal void SaveSettingsToRegistry(Microsoft.Win32.RegistryKey registryKey)
        {
            if (registryKey != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    this.dockManager.SaveAsBinary(ms);
                    byte[] buffer = ms.ToArray();

                    registryKey.SetValue("DockManagerSettings", buffer);
                }
            }
        }

        /// <summary>
        /// A missing value, or one that is not a byte array, leaves the current dock layout
        /// unchanged.
        /// </summary>
        internal void ApplySettingsFromRegistry(Microsoft.Win32.RegistryKey registryKey)
        {
            if (registryKey != null)
            {
                byte[] buffer = registryKey.GetValue("DockManagerSettings", null) as byte[];

                if (buffer != null)
                {
                    using (MemoryStream ms = new MemoryStream(buffer))
                    {
                        this.dockManager.LoadFromBinary(ms);
                    }
                }
            }
        }

        #endregion // Methods
		
		#region Event Handlers
        /// <summary>
        /// While focus is inside the layout properties pane the layout tree is told to prevent
        /// column overlap; Leave turns it off again.
        /// </summary>
        private void pnlLayoutProperties_Enter(object sender, EventArgs e)
        {
            ( (ITreeDesignInfo)this.columnSetTree).PreventColumnOverlap = true;
        }

        private void pnlLayoutProperties_Leave(object sender, EventArgs e)
        {
            ( (ITreeDesignInfo)this.columnSetTree).PreventColumnOverlap = false;
        }

        private void OnSelectedColumnsChanged(object sender, EventArgs e)
        {
            this.InitializePropertyGrid();
        }

        /// <summary>
        /// Reflows the designer copy using the logical column count; the control's minimum of 1
        /// keeps the count positive.
        /// </summary>
        private void cmdReflowLayout_Click(object sender, EventArgs e)
        {
            this.ReflowLayout(this.DesignerColumnSet, (int)this.numericUpDownColumns.Value);
        }

        /// <summary>
        /// Node elements in the property tree get this control as their tooltip source on enter and
        /// lose it on leave.
        /// </summary>
        private void treePropertyList_MouseEnterElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            if (e.Element is Infragistics.Win.UltraWinTree.TreeNodeUIElement)
                e.Element.ToolTipItem = this;
        }

        private void treePropertyList_MouseLeaveElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            if (e.Element is Infragistics.Win.UltraWinTree.TreeNodeUIElement)
                e.Element.ToolTipItem = null;
        }

        /// <summary>
        /// Right-click hit-tests the tree in client coordinates. A hit on a column, or inside one,
        /// opens the column menu with that column in its Tag; any other element opens the tree
        /// menu, whose Tag is never set here, so ToolClick then acts on the whole column set.
        /// </summary>
        private void OnColumnSetTreeMouseUp(object sender, MouseEventArgs e)
        {
            // Display the context Menu
            //
            if (MouseButtons.Right == e.Button)
            {
                Infragistics.Win.UIElement clickedUIElement = this.columnSetTree.UIElement.ElementFromPoint(new Point(e.X, e.Y), UIElementInputType.Mouse);

                // Confirm that we have found a valid element
                //
                if (clickedUIElement != null)
                {
                    UltraTreeNodeColumn column = clickedUIElement.GetContext(typeof(UltraTreeNodeColumn), true) as UltraTreeNodeColumn;

                    PopupMenuTool menu = null;

                    if (column != null)
                    {
                        // Get the column menu
                        //
                        menu = this.toolbarsManagerMenu.Tools[ColumnContextMenuKey] as PopupMenuTool;

                        // Set the current availibleColumn
                        //
                        menu.Tag = column;

                        // Update the tool settings...
                        //
                        this.InitializeLabelPositionListTool(column.LayoutInfo.LabelPosition);
                    }
                    else
                    {
                        menu = this.toolbarsManagerMenu.Tools[TreeContextMenuKey] as PopupMenuTool;
                        this.InitializeLabelPositionListTool(this.DesignerColumnSet.LabelPosition);
                    }

                    // Show the menu
                    //
                    if (menu != null)
                    {
                        // ShowPopup takes screen coordinates, so the mouse point is converted
                        // first.
                        Point point = this.columnSetTree.PointToScreen(new Point(e.X, e.Y));
                        menu.ShowPopup(point, this.columnSetTree);
                    }
                }
            }
        }

        /// <summary>
        /// Only the tree menu updates its items before opening, disabling commands that would
        /// change nothing.
        /// </summary>
        private void toolbarsManagerMenu_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case ColumnContextMenuKey:
                    break;

                case TreeContextMenuKey:
                    this.toolbarsManagerMenu.Tools[SelectAllColumnsKey].SharedProps.Enabled = !this.AreAllColumnsSelected;
                    this.toolbarsManagerMenu.Tools[ShowAllColumnsKey].SharedProps.Enabled = !this.AreAllColumnsVisible;
                    this.toolbarsManagerMenu.Tools[HideAllColumnsKey].SharedProps.Enabled = !this.AreAllColumnsHidden;
                    break;
            }
        }

        /// <summary>
        /// The column comes from the Tag of the root menu, so the shared label position submenu
        /// edits a column when reached from the column menu and the whole set when reached from the
        /// tree menu.
        /// </summary>
        private void toolbarsManagerMenu_ToolClick(object sender, ToolClickEventArgs e)
        {
            PopupMenuTool tool = GetRootMenuTool( e.Tool );

            UltraTreeNodeColumn column = null == tool ? null : (tool.Tag as UltraTreeNodeColumn);
            
            switch (e.Tool.Key)
            {
                case HideColumnToolKey: // Request to hide a column we need to use the tool tag
                    if (null != column)
                        column.Visible = false;
                    break;

                // A click with no list item does nothing; otherwise the item key is parsed back
                // into the enum value.
                case LabelPositionListToolKey:
                    if ( null == e.ListToolItem )
                        break;

                    NodeLayoutLabelPosition pos = (NodeLayoutLabelPosition)System.Enum.Parse(typeof(NodeLayoutLabelPosition), e.ListToolItem.Key );

                    if ( null != column )
                    {
                      column.LayoutInfo.LabelPosition = pos;
                    }
                    else
                    {
                        // A set-wide change also refreshes the LabelPosition row, which is bound
                        // to the same designer copy.
                        this.DesignerColumnSet.LabelPosition = pos;

                        PropertyNode labelPositionProperty = this.FindPropertyNode("LabelPosition");
                        if (labelPositionProperty != null)
                            labelPositionProperty.RefreshProperty();
                    }
                    break;

                    // No context Menu so we need to exam the selected cells
                    //
                    case SelectAllColumnsKey:
                        // Adds each non-chaptered column to the selection.
                        foreach (UltraTreeNodeColumn col in this.DesignerColumnSet.Columns)
                        {
                            if (!col.IsChaptered)
                                this.columnSetTree.SelectColumn(col, false);
                        }
                        break;

                    case ShowAllColumnsKey:
                        this.SetColumnVisibility(true);
                        break;

                    case HideAllColumnsKey:
                        this.SetColumnVisibility(false);
                        break;

                    // These entries only bring the matching dock pane forward.
                    case AvailableColumnsKey:
                        this.dockManager.PaneFromControl(this.pnlColumnList).Activate();
                        break;

                case LayoutOptionsKey:
                    this.dockManager.PaneFromControl(this.pnlLayoutProperties).Activate();
                        break;
                        
                case ResetLayoutKey:
                        this.ResetCurrentLayout();
                        break;

                // From the column menu the clicked column is selected first; from the tree menu
                // the current selection is kept and the column settings pane is activated.
                case ColumnSettingsToolKey:
                    if( column != null )
                    this.columnSetTree.SelectColumn(column, true);
                    this.dockManager.PaneFromControl(this.pnlColumnProperties).Activate();
                            break;
            }
        }

        /// <summary>
        /// Over the tree the cursor is left alone. Over the available columns pane it becomes an
        /// arrow, and elsewhere, while the tree holds the mouse capture, the hide-column cursor
        /// shows that dropping there hides the column.
        /// </summary>
        private void OnInitializeDragCursor(object sender, InitializeDragCursorEventArgs e)
        {
            if (!e.IsOverTree)
            {
                // Dragging back over the available columns list shows the normal cursor
                //
                DockablePaneBase pane = this.dockManager.PaneFromPosition(e.ScreenLocation, false);
                DockableControlPane controlPane = pane as DockableControlPane;

                if (controlPane != null && controlPane.Control == this.pnlColumnList)
                {
                    e.Cursor = Cursors.Arrow;
                    return;
                }

                if (this.columnSetTree.Capture)
                    e.Cursor = this.HideColumnCursor;
            }
        }

#endregion // Event Handlers
        
        #region IToolTipItem Members
        /// <summary>
        /// Property rows show their descriptor's Description. Enum value rows show resource text
        /// formatted with a code-like path, e.g. tree.ColumnSettings.ColumnSets("Main").LabelStyle
        /// = Infragistics.Win.UltraWinTree.NodeLayoutLabelStyle.Separate. Other elements get null
        /// text.
        /// </summary>
        Infragistics.Win.ToolTipInfo IToolTipItem.GetToolTipInfo(System.Drawing.Point mousePosition, Infragistics.Win.UIElement element, Infragistics.Win.UIElement previousToolTipElement, Infragistics.Win.ToolTipInfo toolTipInfoDefault)
        {
            string toolTipText = null;

            TreeNodeUIElement nodeUIElement = element as TreeNodeUIElement;
            UltraTreeNode node = null == nodeUIElement ? null : nodeUIElement.Node;

            PropertyNode propertyNode = node as PropertyNode;
            if (null != propertyNode)
                toolTipText = propertyNode.Property.Description;
            else
            {
                EnumPropertyValueNode valueNode = node as EnumPropertyValueNode;
                if (null != valueNode)
                {
                    propertyNode = valueNode.Parent as PropertyNode;
                    if (null != propertyNode)
                    {
                        StringBuilder title = new StringBuilder();
                        if (null == this.ColumnSet)
                            title.Append("UltraTreeColumnSet.");
                        else
                        {
                            // The path uses RootColumnSet when the set is not in the collection,
                            // its key when non-empty, and otherwise its index, e.g. ColumnSets(2).
                            int index = this.ColumnSet.Control.ColumnSettings.ColumnSets.IndexOf(this.ColumnSet);

                            title.Append("tree.ColumnSettings.");
                            if (index < 0)
                                title.Append("RootColumnSet.");
                            else if (null != this.ColumnSet.Key && this.ColumnSet.Key.Length > 0)
                                title.AppendFormat("ColumnSets(\"{0}\").", this.ColumnSet.Key);
                            else
                                title.AppendFormat("ColumnSets({0}).", index);
                        }
                        title.Append(propertyNode.Property.Name);
                        title.Append(" = ");
                        title.Append(valueNode.EnumValue.GetType().FullName);
                        title.Append('.');
                        title.Append(valueNode.EnumValue.ToString());

                        // The key joins prefix, property and value, e.g.
                        // "ColumnSetLayout_LabelStyle_Separate"; the path built above is passed as
                        // the format argument.
                        string key = string.Format("{0}{1}_{2}", PropertyNameResourcePrefix, propertyNode.Property.Name, valueNode.EnumValue.ToString());
                        toolTipText = SR.GetString(key, title.ToString());
                    }

                }
            }

            // Fill out the text and return the tool tip info
            toolTipInfoDefault.ToolTipText = toolTipText;
            // The default info object is reused with only its text replaced.
            return toolTipInfoDefault;
        }
        #endregion // IToolTipItem Members
    }

}
