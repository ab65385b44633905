/*
 * Provides a modal design-time editor for an UltraListView that edits the control in place, inside
 * a designer transaction that OK and Apply commit and Cancel rolls back. The constructor runs in a
 * fixed order: it builds and localizes the UI, binds everything to the list view, opens the
 * transaction, then picks the starting tab. The control's items are never copied. Data rows in
 * udsData and udsSubItems carry the UltraListViewItem or sub-item column in their Tag, and cell
 * reads and writes go straight through to the control. Data columns, grid columns, tree nodes and
 * list columns are matched by Tag reference or by shared key. Every PropertyChanged event from the
 * control refreshes the affected grid column and marks the dialog dirty, which enables Apply.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Text;

using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinListView.Design
{
	/// <summary>
	/// Designer dialog for the UltraListView control.
	/// </summary>
	public class UltraListViewDesignerForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Hosts the OK, Cancel and Apply buttons; docked to the bottom of the form.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		private Infragistics.Win.Misc.UltraButton ultraButtonApply;
		private Infragistics.Win.Misc.UltraButton ultraButtonCancel;
		private Infragistics.Win.Misc.UltraButton ultraButtonOK;
		/// <summary>
		/// Drives both ugData and ugItems. It has one row per list item and one column per list
		/// column, plus a leading key column; rows are tagged with their UltraListViewItem.
		/// </summary>
		private Infragistics.Win.UltraWinDataSource.UltraDataSource udsData;
		private Infragistics.Win.Misc.UltraLabel lblTitle;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraTabPageControl ultraTabPageControl2;
        private System.Windows.Forms.Panel pnlTree;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Panel pnlGrid;
        private Infragistics.Win.UltraWinGrid.UltraGrid ugData;
        private System.Windows.Forms.Panel pnlDataEntry;
        private UltraTabControl tabMain;
        private UltraTree treControlProperties;
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.Misc.UltraLabel lblControlProperties;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private UltraTabPageControl ultraTabPageControl3;
        private UltraTabPageControl ultraTabPageControl4;
        private System.Windows.Forms.Panel pnlPropertyGridControl;
        /// <summary>
        /// The generated layout code never creates this grid or the other two
        /// UltraPropPagePropertyGrid fields; InitializeUI creates them, so they are null until
        /// then.
        /// </summary>
        private Infragistics.Shared.UltraPropPagePropertyGrid propertyGridControl;
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel3;
        private Label lblBasicSettingsHeading2;
        private PictureBox pictureBox30;
        private Label label37;
        private Label label1;
        private Label label2;
        private PictureBox pictureBox1;
        private Label label3;
        private Label label4;
        private PictureBox pictureBox2;

        /// <summary>
        /// Supplies designer services for the transaction and owns the flag that suspends the
        /// designer's own change notifications while the dialog is open.
        /// </summary>
        private UltraListViewDesigner ultraListViewDesigner;
        /// <summary>
        /// Holds the open transaction; it is set back to null after every commit or cancel and
        /// reopened only when Apply or a new-transaction request asks for it.
        /// </summary>
        private DesignerTransaction designerTransaction;
        /// <summary>
        /// Backing field for IsDirty; always write through the property so the Apply button follows
        /// it.
        /// </summary>
        private bool isDirty;
        private UltraTabControl tabControlProperties;
        private UltraTabPageControl ultraTabPageControl5;
        private Panel pnlListItems;
        private Panel pnlPropertyGridColumns;
        private Panel pnlColumns;
        private Panel pnlColumns_Fill_Panel;
        private UltraTree treeColumns;
        private UltraToolbarsDockArea _pnlColumns_Toolbars_Dock_Area_Left;
        private Splitter splitter1;
        private UltraToolbarsManager utbColumns;
        private Infragistics.Win.Misc.UltraLabel lblColumnProperties;
        private UltraToolbarsDockArea _pnlColumns_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _pnlColumns_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _pnlColumns_Toolbars_Dock_Area_Bottom;
        /// <summary>
        /// Assigned in InitializeFrom, not by the generated code; Dispose unhooks its
        /// PropertyChanged handler.
        /// </summary>
        private UltraListView listView;
        private Infragistics.Win.Misc.UltraLabel lblColumns;
        private UltraTabPageControl ultraTabPageControl6;
        private Panel pnlItems;
        private UltraGrid ugItems;
        private Splitter splitter3;
        private Panel panel3;
        private Panel pnlSubItems;
        private UltraGrid ugSubItems;
        private Splitter splitter4;
        private Panel panel4;
        private Infragistics.Win.Misc.UltraLabel lblItemAndSubItemProperties;
        private Infragistics.Win.Misc.UltraLabel lblDataEntry;
        private Infragistics.Win.Misc.UltraLabel lblSubItems;
        private Infragistics.Shared.UltraPropPagePropertyGrid propertyGridColumns;
        private Infragistics.Shared.UltraPropPagePropertyGrid propertyGridItemsAndSubItems;
        private Panel pnlPropertyGridItemsAndSubItems;
        private Infragistics.Win.Misc.UltraLabel lblItems;
        /// <summary>
        /// Has a single "SubItemColumn" column and one row per sub-item column of the control; each
        /// row is tagged with its UltraListViewSubItemColumn.
        /// </summary>
        private UltraDataSource udsSubItems;
        private System.Windows.Forms.ImageList imageListToolbars;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Constructor with the specified list view.
		/// </summary>
		public UltraListViewDesignerForm( UltraListViewDesigner ultraListViewDesigner, UltraListView listView ) : this( ultraListViewDesigner, listView, DesignerDialogTab.ControlLevelSettings )
		{
		}
        /// <summary>
        /// Constructor with the specified list view and initial tab.
        /// </summary>
        public UltraListViewDesignerForm( UltraListViewDesigner ultraListViewDesigner, UltraListView listView, DesignerDialogTab initialTab )
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            // Applied after InitializeComponent so that the header labels and their Appearance
            // objects already exist.
            DesignerUtilities.ApplyOffice2003Gradient(this.lblControlProperties.Appearance);
            DesignerUtilities.ApplyOffice2003Gradient(this.lblColumns.Appearance);
            DesignerUtilities.ApplyOffice2003Gradient(this.lblColumnProperties.Appearance);
            DesignerUtilities.ApplyOffice2003Gradient(this.lblDataEntry.Appearance);
            DesignerUtilities.ApplyOffice2003Gradient(this.lblItems.Appearance);
            DesignerUtilities.ApplyOffice2003Gradient(this.lblSubItems.Appearance);
            DesignerUtilities.ApplyOffice2003Gradient(this.lblItemAndSubItemProperties.Appearance);

            // Stored before CreateDesignerTransaction runs, because that method reaches the
            // designer host and change service through this designer.
            this.ultraListViewDesigner = ultraListViewDesigner;

            // Must run before InitializeFrom, which calls Initialize on the property grids that
            // InitializeUI creates.
            this.InitializeUI();

            // Must run before the transaction is opened, because CreateDesignerTransaction raises
            // component-change notifications on this.listView.
            this.InitializeFrom( listView );

            // Opened after the control is bound, so Cancel can roll back every change made through
            // the dialog.
            this.CreateDesignerTransaction();

            // Unknown tab values fall back to the Control-Level Settings tab; see SelectTab.
            this.SelectTab(initialTab);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
			// Detached before the controls are disposed, so the list view, which outlives the
			// dialog, no longer calls back into the form.
			this.listView.PropertyChanged -= new Infragistics.Win.PropertyChangedEventHandler(this.listView_PropertyChanged);
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UltraListViewDesignerForm));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab = new Infragistics.Win.UltraWinTabControl.UltraTab(true);
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet2 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
            Infragistics.Win.UltraWinTree.Override override2 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.UltraTreeColumnSet ultraTreeColumnSet1 = new Infragistics.Win.UltraWinTree.UltraTreeColumnSet();
            Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Sort Order");
            Infragistics.Win.UltraWinToolbars.UltraToolbar utbColumns_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Columns");
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Add_Column = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Column");
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Remove_Column = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove Selected Columns");
            Infragistics.Win.UltraWinToolbars.StateButtonTool tool_Sort_Column_As_Details = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Sort Columns as Details View", "Sort Order");
            Infragistics.Win.UltraWinToolbars.StateButtonTool tool_Sort_Column_As_Icons = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Sort Columns as Tiles View", "Sort Order");
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Move_Selected_Columns_Up = new Infragistics.Win.UltraWinToolbars.ButtonTool("Move Selected Columns Up");
            Infragistics.Win.UltraWinToolbars.ButtonTool tool_Move_Selected_Columns_Down = new Infragistics.Win.UltraWinToolbars.ButtonTool("Move Selected Columns Down");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Column");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove Selected Columns");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Move Selected Columns Up");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Move Selected Columns Down");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Sort Columns as Details View", "Sort Order");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Sort Columns as Tiles View", "Sort Order");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("SubItemColumn");
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlPropertyGridControl = new System.Windows.Forms.Panel();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label37 = new System.Windows.Forms.Label();
            this.lblBasicSettingsHeading2 = new System.Windows.Forms.Label();
            this.pictureBox30 = new System.Windows.Forms.PictureBox();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControlProperties = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.lblControlProperties = new Infragistics.Win.Misc.UltraLabel();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.pnlTree = new System.Windows.Forms.Panel();
            this.treControlProperties = new Infragistics.Win.UltraWinTree.UltraTree();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlListItems = new System.Windows.Forms.Panel();
            this.pnlPropertyGridColumns = new System.Windows.Forms.Panel();
            this.lblColumnProperties = new Infragistics.Win.Misc.UltraLabel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlColumns = new System.Windows.Forms.Panel();
            this.pnlColumns_Fill_Panel = new System.Windows.Forms.Panel();
            this.treeColumns = new Infragistics.Win.UltraWinTree.UltraTree();
            this._pnlColumns_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utbColumns = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.imageListToolbars = new System.Windows.Forms.ImageList(this.components);
            this._pnlColumns_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._pnlColumns_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._pnlColumns_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.lblColumns = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.pnlDataEntry = new System.Windows.Forms.Panel();
            this.pnlGrid = new System.Windows.Forms.Panel();
            this.ugData = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblDataEntry = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pnlPropertyGridItemsAndSubItems = new System.Windows.Forms.Panel();
            this.lblItemAndSubItemProperties = new Infragistics.Win.Misc.UltraLabel();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.pnlSubItems = new System.Windows.Forms.Panel();
            this.ugSubItems = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblSubItems = new Infragistics.Win.Misc.UltraLabel();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.pnlItems = new System.Windows.Forms.Panel();
            this.ugItems = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblItems = new Infragistics.Win.Misc.UltraLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraButtonApply = new Infragistics.Win.Misc.UltraButton();
            this.ultraButtonCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraButtonOK = new Infragistics.Win.Misc.UltraButton();
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.udsData = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.tabMain = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.udsSubItems = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.ultraTabPageControl3.SuspendLayout();
            this.ultraTabPageControl4.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlProperties)).BeginInit();
            this.tabControlProperties.SuspendLayout();
            this.pnlTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treControlProperties)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            this.pnlListItems.SuspendLayout();
            this.pnlPropertyGridColumns.SuspendLayout();
            this.pnlColumns.SuspendLayout();
            this.pnlColumns_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.utbColumns)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            this.pnlDataEntry.SuspendLayout();
            this.pnlGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugData)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.pnlSubItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugSubItems)).BeginInit();
            this.pnlItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugItems)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udsData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
            this.tabMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udsSubItems)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.pnlPropertyGridControl);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(670, 413);
            // 
            // pnlPropertyGridControl
            // 
            this.pnlPropertyGridControl.BackColor = System.Drawing.SystemColors.Window;
            this.pnlPropertyGridControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlPropertyGridControl.Location = new System.Drawing.Point(192, 34);
            this.pnlPropertyGridControl.Name = "pnlPropertyGridControl";
            this.pnlPropertyGridControl.Size = new System.Drawing.Size(332, 279);
            this.pnlPropertyGridControl.TabIndex = 8;
            this.pnlPropertyGridControl.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPropertyGridControl_Paint);
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.label3);
            this.ultraTabPageControl4.Controls.Add(this.label4);
            this.ultraTabPageControl4.Controls.Add(this.pictureBox2);
            this.ultraTabPageControl4.Controls.Add(this.label1);
            this.ultraTabPageControl4.Controls.Add(this.label2);
            this.ultraTabPageControl4.Controls.Add(this.pictureBox1);
            this.ultraTabPageControl4.Controls.Add(this.label37);
            this.ultraTabPageControl4.Controls.Add(this.lblBasicSettingsHeading2);
            this.ultraTabPageControl4.Controls.Add(this.pictureBox30);
            this.ultraTabPageControl4.Controls.Add(this.ultraLabel3);
            this.ultraTabPageControl4.Controls.Add(this.ultraLabel2);
            this.ultraTabPageControl4.Controls.Add(this.ultraLabel1);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(671, 414);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Location = new System.Drawing.Point(225, 238);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(415, 1);
            this.label3.TabIndex = 53;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(59, 228);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(99, 17);
            this.label4.TabIndex = 51;
            this.label4.Text = "ViewSettings";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(24, 228);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 52;
            this.pictureBox2.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(225, 145);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(415, 1);
            this.label1.TabIndex = 33;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(56, 135);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 17);
            this.label2.TabIndex = 31;
            this.label2.Text = "The View Property";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(21, 135);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 32;
            this.pictureBox1.TabStop = false;
            // 
            // label37
            // 
            this.label37.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label37.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label37.Location = new System.Drawing.Point(367, 52);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(285, 1);
            this.label37.TabIndex = 30;
            // 
            // lblBasicSettingsHeading2
            // 
            this.lblBasicSettingsHeading2.AutoSize = true;
            this.lblBasicSettingsHeading2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBasicSettingsHeading2.Location = new System.Drawing.Point(59, 41);
            this.lblBasicSettingsHeading2.Name = "lblBasicSettingsHeading2";
            this.lblBasicSettingsHeading2.Size = new System.Drawing.Size(262, 17);
            this.lblBasicSettingsHeading2.TabIndex = 27;
            this.lblBasicSettingsHeading2.Text = "ViewSettings and the View Property";
            // 
            // pictureBox30
            // 
            this.pictureBox30.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox30.Image")));
            this.pictureBox30.Location = new System.Drawing.Point(24, 41);
            this.pictureBox30.Name = "pictureBox30";
            this.pictureBox30.Size = new System.Drawing.Size(16, 16);
            this.pictureBox30.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox30.TabIndex = 29;
            this.pictureBox30.TabStop = false;
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraLabel3.Location = new System.Drawing.Point(59, 259);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(605, 52);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "To change the ViewSettings for any particular View, select the appropriate ViewSe" +
                "ttings in the tree on the left.";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraLabel2.Location = new System.Drawing.Point(59, 155);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(593, 52);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "To change the View, select \"Control-Level Properties\" from the tree on the left. " +
                "The View property will display in the property grid.";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraLabel1.Location = new System.Drawing.Point(59, 62);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(593, 52);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "ViewSettings are properties that affect the UltraListView control only when the V" +
                "iew property is set to that particular style of View. ";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.panel2);
            this.ultraTabPageControl2.Controls.Add(this.splitter2);
            this.ultraTabPageControl2.Controls.Add(this.pnlTree);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(990, 444);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControlProperties);
            this.panel2.Controls.Add(this.lblControlProperties);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(320, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(670, 444);
            this.panel2.TabIndex = 36;
            // 
            // tabControlProperties
            // 
            this.tabControlProperties.Controls.Add(this.ultraTabSharedControlsPage2);
            this.tabControlProperties.Controls.Add(this.ultraTabPageControl3);
            this.tabControlProperties.Controls.Add(this.ultraTabPageControl4);
            this.tabControlProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlProperties.Location = new System.Drawing.Point(0, 31);
            this.tabControlProperties.Name = "tabControlProperties";
            this.tabControlProperties.SharedControlsPage = this.ultraTabSharedControlsPage2;
            this.tabControlProperties.Size = new System.Drawing.Size(670, 413);
            this.tabControlProperties.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Visio2003;
            this.tabControlProperties.TabIndex = 8;
            ultraTab.Key = "PropertyGrid";
            ultraTab.TabPage = this.ultraTabPageControl3;
            ultraTab1.Key = "ViewSettings";
            ultraTab1.TabPage = this.ultraTabPageControl4;
            this.tabControlProperties.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab,
            ultraTab1});
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(670, 413);
            // 
            // lblControlProperties
            // 
            appearance3.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            appearance3.BackColor2 = System.Drawing.Color.Blue;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.FontData.Name = "Tahoma";
            appearance3.FontData.SizeInPoints = 12F;
            appearance3.ForeColor = System.Drawing.Color.White;
            appearance3.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance3.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblControlProperties.Appearance = appearance3;
            this.lblControlProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblControlProperties.Name = "lblControlProperties";
            this.lblControlProperties.Size = new System.Drawing.Size(670, 31);
            this.lblControlProperties.TabIndex = 6;
            this.lblControlProperties.Text = "Control Properties";
            // 
            // splitter2
            // 
            this.splitter2.Location = new System.Drawing.Point(308, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(12, 444);
            this.splitter2.TabIndex = 35;
            this.splitter2.TabStop = false;
            // 
            // pnlTree
            // 
            this.pnlTree.Controls.Add(this.treControlProperties);
            this.pnlTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlTree.Name = "pnlTree";
            this.pnlTree.Size = new System.Drawing.Size(308, 444);
            this.pnlTree.TabIndex = 33;
            // 
            // treControlProperties
            // 
            this.treControlProperties.ColumnSettings.RootColumnSet = ultraTreeColumnSet2;
            this.treControlProperties.Location = new System.Drawing.Point(24, 31);
            this.treControlProperties.Name = "treControlProperties";
            appearance1.BackColor = System.Drawing.SystemColors.Highlight;
            appearance1.ForeColor = System.Drawing.SystemColors.HighlightText;
            override2.ActiveNodeAppearance = appearance1;
            override2.SelectionType = Infragistics.Win.UltraWinTree.SelectType.SingleAutoDrag;
            this.treControlProperties.Override = override2;
            this.treControlProperties.Size = new System.Drawing.Size(248, 259);
            this.treControlProperties.TabIndex = 0;
            this.treControlProperties.AfterActivate += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.treControlProperties_AfterActivate);
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.pnlListItems);
            this.ultraTabPageControl5.Controls.Add(this.lblColumns);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(990, 444);
            // 
            // pnlListItems
            // 
            this.pnlListItems.BackColor = System.Drawing.SystemColors.Window;
            this.pnlListItems.Controls.Add(this.pnlPropertyGridColumns);
            this.pnlListItems.Controls.Add(this.splitter1);
            this.pnlListItems.Controls.Add(this.pnlColumns);
            this.pnlListItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlListItems.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlListItems.Location = new System.Drawing.Point(0, 31);
            this.pnlListItems.Name = "pnlListItems";
            this.pnlListItems.Size = new System.Drawing.Size(990, 413);
            this.pnlListItems.TabIndex = 9;
            // 
            // pnlPropertyGridColumns
            // 
            this.pnlPropertyGridColumns.BackColor = System.Drawing.SystemColors.Window;
            this.pnlPropertyGridColumns.Controls.Add(this.lblColumnProperties);
            this.pnlPropertyGridColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPropertyGridColumns.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlPropertyGridColumns.Location = new System.Drawing.Point(403, 0);
            this.pnlPropertyGridColumns.Name = "pnlPropertyGridColumns";
            this.pnlPropertyGridColumns.Size = new System.Drawing.Size(587, 413);
            this.pnlPropertyGridColumns.TabIndex = 9;
            // 
            // lblColumnProperties
            // 
            appearance2.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            appearance2.BackColor2 = System.Drawing.Color.Blue;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.FontData.Name = "Tahoma";
            appearance2.FontData.SizeInPoints = 12F;
            appearance2.ForeColor = System.Drawing.Color.White;
            appearance2.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance2.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblColumnProperties.Appearance = appearance2;
            this.lblColumnProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblColumnProperties.Name = "lblColumnProperties";
            this.lblColumnProperties.Size = new System.Drawing.Size(587, 31);
            this.lblColumnProperties.TabIndex = 9;
            this.lblColumnProperties.Text = "Properties: ";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(391, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(12, 413);
            this.splitter1.TabIndex = 11;
            this.splitter1.TabStop = false;
            // 
            // pnlColumns
            // 
            this.pnlColumns.BackColor = System.Drawing.SystemColors.Window;
            this.pnlColumns.Controls.Add(this.pnlColumns_Fill_Panel);
            this.pnlColumns.Controls.Add(this._pnlColumns_Toolbars_Dock_Area_Left);
            this.pnlColumns.Controls.Add(this._pnlColumns_Toolbars_Dock_Area_Right);
            this.pnlColumns.Controls.Add(this._pnlColumns_Toolbars_Dock_Area_Top);
            this.pnlColumns.Controls.Add(this._pnlColumns_Toolbars_Dock_Area_Bottom);
            this.pnlColumns.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlColumns.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlColumns.Name = "pnlColumns";
            this.pnlColumns.Size = new System.Drawing.Size(391, 413);
            this.pnlColumns.TabIndex = 10;
            // 
            // pnlColumns_Fill_Panel
            // 
            this.pnlColumns_Fill_Panel.Controls.Add(this.treeColumns);
            this.pnlColumns_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.pnlColumns_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlColumns_Fill_Panel.Location = new System.Drawing.Point(0, 24);
            this.pnlColumns_Fill_Panel.Name = "pnlColumns_Fill_Panel";
            this.pnlColumns_Fill_Panel.Size = new System.Drawing.Size(391, 389);
            this.pnlColumns_Fill_Panel.TabIndex = 0;
            // 
            // treeColumns
            // 
            this.treeColumns.ColumnSettings.RootColumnSet = ultraTreeColumnSet1;
            this.treeColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeColumns.FullRowSelect = true;
            this.treeColumns.HideSelection = false;
            this.treeColumns.Name = "treeColumns";
            override1.NodeDoubleClickAction = Infragistics.Win.UltraWinTree.NodeDoubleClickAction.ToggleEditMode;
            override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
            override1.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.Never;
            this.treeColumns.Override = override1;
            this.treeColumns.ShowLines = false;
            this.treeColumns.ShowRootLines = false;
            this.treeColumns.Size = new System.Drawing.Size(391, 389);
            this.treeColumns.TabIndex = 0;
            this.treeColumns.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treeColumns_AfterSelect);
            // 
            // _pnlColumns_Toolbars_Dock_Area_Left
            // 
            this._pnlColumns_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._pnlColumns_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Window;
            this._pnlColumns_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._pnlColumns_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pnlColumns_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 24);
            this._pnlColumns_Toolbars_Dock_Area_Left.Name = "_pnlColumns_Toolbars_Dock_Area_Left";
            this._pnlColumns_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 389);
            this._pnlColumns_Toolbars_Dock_Area_Left.ToolbarsManager = this.utbColumns;
            // 
            // utbColumns
            // 
            this.utbColumns.DesignerFlags = 1;
            this.utbColumns.DockWithinContainer = this.pnlColumns;
            this.utbColumns.ImageListSmall = this.imageListToolbars;
            optionSet1.AllowAllUp = false;
            this.utbColumns.OptionSets.Add(optionSet1);
            this.utbColumns.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.utbColumns.ShowFullMenusDelay = 500;
            utbColumns_Toolbar.DockedColumn = 0;
            utbColumns_Toolbar.DockedRow = 0;
            utbColumns_Toolbar.Text = "Columns";
            tool_Sort_Column_As_Details.InstanceProps.IsFirstInGroup = true;
            tool_Move_Selected_Columns_Up.InstanceProps.IsFirstInGroup = true;
            utbColumns_Toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            tool_Add_Column,
            tool_Remove_Column,
            tool_Sort_Column_As_Details,
            tool_Sort_Column_As_Icons,
            tool_Move_Selected_Columns_Up,
            tool_Move_Selected_Columns_Down});
            this.utbColumns.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            utbColumns_Toolbar});
            this.utbColumns.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this.utbColumns.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this.utbColumns.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this.utbColumns.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.utbColumns.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            this.utbColumns.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            appearance4.Image = 0;
            buttonTool8.SharedProps.AppearancesSmall.Appearance = appearance4;
            buttonTool8.SharedProps.Caption = "&Add Column";
            appearance5.Image = 1;
            buttonTool9.SharedProps.AppearancesSmall.Appearance = appearance5;
            buttonTool9.SharedProps.Caption = "&Remove Selected Columns";
            appearance6.Image = 2;
            buttonTool10.SharedProps.AppearancesSmall.Appearance = appearance6;
            buttonTool10.SharedProps.Caption = "Move Selected Columns &Up";
            appearance7.Image = 3;
            buttonTool11.SharedProps.AppearancesSmall.Appearance = appearance7;
            buttonTool11.SharedProps.Caption = "Move Selected Columns &Down";
            stateButtonTool2.OptionSetKey = "Sort Order";
            appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
            stateButtonTool2.SharedProps.AppearancesSmall.Appearance = appearance8;
            stateButtonTool2.SharedProps.Caption = "Sort Columns as Details View";
            stateButtonTool3.OptionSetKey = "Sort Order";
            appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
            stateButtonTool3.SharedProps.AppearancesSmall.Appearance = appearance9;
            stateButtonTool3.SharedProps.Caption = "Sort Columns as Tiles View";
            this.utbColumns.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            stateButtonTool2,
            stateButtonTool3});
            this.utbColumns.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.utbColumns_ToolClick);
            this.utbColumns.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.utbColumns_BeforeToolbarListDropdown);
            // 
            // imageListToolbars
            // 
            this.imageListToolbars.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListToolbars.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListToolbars.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolbars.ImageStream")));
            this.imageListToolbars.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _pnlColumns_Toolbars_Dock_Area_Right
            // 
            this._pnlColumns_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._pnlColumns_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Window;
            this._pnlColumns_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._pnlColumns_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pnlColumns_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(391, 24);
            this._pnlColumns_Toolbars_Dock_Area_Right.Name = "_pnlColumns_Toolbars_Dock_Area_Right";
            this._pnlColumns_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 389);
            this._pnlColumns_Toolbars_Dock_Area_Right.ToolbarsManager = this.utbColumns;
            // 
            // _pnlColumns_Toolbars_Dock_Area_Top
            // 
            this._pnlColumns_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._pnlColumns_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Window;
            this._pnlColumns_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._pnlColumns_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pnlColumns_Toolbars_Dock_Area_Top.Name = "_pnlColumns_Toolbars_Dock_Area_Top";
            this._pnlColumns_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(391, 24);
            this._pnlColumns_Toolbars_Dock_Area_Top.ToolbarsManager = this.utbColumns;
            // 
            // _pnlColumns_Toolbars_Dock_Area_Bottom
            // 
            this._pnlColumns_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._pnlColumns_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Window;
            this._pnlColumns_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._pnlColumns_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pnlColumns_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 413);
            this._pnlColumns_Toolbars_Dock_Area_Bottom.Name = "_pnlColumns_Toolbars_Dock_Area_Bottom";
            this._pnlColumns_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(391, 0);
            this._pnlColumns_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utbColumns;
            // 
            // lblColumns
            // 
            appearance11.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            appearance11.BackColor2 = System.Drawing.Color.Blue;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance11.FontData.Name = "Tahoma";
            appearance11.FontData.SizeInPoints = 12F;
            appearance11.ForeColor = System.Drawing.Color.White;
            appearance11.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance11.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblColumns.Appearance = appearance11;
            this.lblColumns.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblColumns.Name = "lblColumns";
            this.lblColumns.Size = new System.Drawing.Size(990, 31);
            this.lblColumns.TabIndex = 8;
            this.lblColumns.Text = "Columns";
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.pnlDataEntry);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(990, 444);
            // 
            // pnlDataEntry
            // 
            this.pnlDataEntry.BackColor = System.Drawing.SystemColors.Window;
            this.pnlDataEntry.Controls.Add(this.pnlGrid);
            this.pnlDataEntry.Controls.Add(this.lblDataEntry);
            this.pnlDataEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDataEntry.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlDataEntry.Name = "pnlDataEntry";
            this.pnlDataEntry.Size = new System.Drawing.Size(990, 444);
            this.pnlDataEntry.TabIndex = 15;
            // 
            // pnlGrid
            // 
            this.pnlGrid.BackColor = System.Drawing.SystemColors.Window;
            this.pnlGrid.Controls.Add(this.ugData);
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrid.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlGrid.Location = new System.Drawing.Point(0, 31);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(990, 413);
            this.pnlGrid.TabIndex = 0;
            // 
            // ugData
            // 
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            this.ugData.DisplayLayout.Appearance = appearance10;
            this.ugData.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnBottom;
            this.ugData.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ugData.Location = new System.Drawing.Point(130, 62);
            this.ugData.Name = "ugData";
            this.ugData.Size = new System.Drawing.Size(592, 290);
            this.ugData.TabIndex = 0;
            this.ugData.AfterRowUpdate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.ugData_AfterRowUpdate);
            this.ugData.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugData_InitializeLayout);
            this.ugData.AfterRowsDeleted += new System.EventHandler(this.ugData_AfterRowsDeleted);
            // 
            // lblDataEntry
            // 
            appearance12.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            appearance12.BackColor2 = System.Drawing.Color.Blue;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance12.FontData.Name = "Tahoma";
            appearance12.FontData.SizeInPoints = 12F;
            appearance12.ForeColor = System.Drawing.Color.White;
            appearance12.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance12.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblDataEntry.Appearance = appearance12;
            this.lblDataEntry.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDataEntry.Name = "lblDataEntry";
            this.lblDataEntry.Size = new System.Drawing.Size(990, 31);
            this.lblDataEntry.TabIndex = 7;
            this.lblDataEntry.Text = "Data Entry";
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.panel3);
            this.ultraTabPageControl6.Controls.Add(this.splitter3);
            this.ultraTabPageControl6.Controls.Add(this.pnlItems);
            this.ultraTabPageControl6.Controls.Add(this.lblItems);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(1, 26);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(990, 444);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.splitter4);
            this.panel3.Controls.Add(this.pnlSubItems);
            this.panel3.Controls.Add(this.lblSubItems);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(332, 31);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(658, 413);
            this.panel3.TabIndex = 12;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.pnlPropertyGridItemsAndSubItems);
            this.panel4.Controls.Add(this.lblItemAndSubItemProperties);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(272, 31);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(386, 382);
            this.panel4.TabIndex = 13;
            // 
            // pnlPropertyGridItemsAndSubItems
            // 
            this.pnlPropertyGridItemsAndSubItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPropertyGridItemsAndSubItems.Location = new System.Drawing.Point(0, 31);
            this.pnlPropertyGridItemsAndSubItems.Name = "pnlPropertyGridItemsAndSubItems";
            this.pnlPropertyGridItemsAndSubItems.Size = new System.Drawing.Size(386, 351);
            this.pnlPropertyGridItemsAndSubItems.TabIndex = 12;
            // 
            // lblItemAndSubItemProperties
            // 
            appearance13.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            appearance13.BackColor2 = System.Drawing.Color.Blue;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance13.FontData.Name = "Tahoma";
            appearance13.FontData.SizeInPoints = 12F;
            appearance13.ForeColor = System.Drawing.Color.White;
            appearance13.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance13.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            appearance13.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblItemAndSubItemProperties.Appearance = appearance13;
            this.lblItemAndSubItemProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblItemAndSubItemProperties.Name = "lblItemAndSubItemProperties";
            this.lblItemAndSubItemProperties.Size = new System.Drawing.Size(386, 31);
            this.lblItemAndSubItemProperties.TabIndex = 11;
            this.lblItemAndSubItemProperties.Text = "Properties";
            this.lblItemAndSubItemProperties.WrapText = false;
            // 
            // splitter4
            // 
            this.splitter4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter4.Location = new System.Drawing.Point(260, 31);
            this.splitter4.Name = "splitter4";
            this.splitter4.Size = new System.Drawing.Size(12, 382);
            this.splitter4.TabIndex = 12;
            this.splitter4.TabStop = false;
            // 
            // pnlSubItems
            // 
            this.pnlSubItems.Controls.Add(this.ugSubItems);
            this.pnlSubItems.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlSubItems.Location = new System.Drawing.Point(0, 31);
            this.pnlSubItems.Name = "pnlSubItems";
            this.pnlSubItems.Size = new System.Drawing.Size(260, 382);
            this.pnlSubItems.TabIndex = 11;
            // 
            // ugSubItems
            // 
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            this.ugSubItems.DisplayLayout.Appearance = appearance14;
            this.ugSubItems.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ugSubItems.DisplayLayout.LoadStyle = Infragistics.Win.UltraWinGrid.LoadStyle.LoadOnDemand;
            this.ugSubItems.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.ugSubItems.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.ugSubItems.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ugSubItems.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ugSubItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugSubItems.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ugSubItems.Name = "ugSubItems";
            this.ugSubItems.Size = new System.Drawing.Size(260, 382);
            this.ugSubItems.TabIndex = 2;
            this.ugSubItems.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugSubItems_InitializeLayout);
            this.ugSubItems.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ugSubItems_AfterSelectChange);
            this.ugSubItems.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ugSubItems_InitializeRow);
            this.ugSubItems.Enter += new System.EventHandler(this.ugSubItems_Enter);
            // 
            // lblSubItems
            // 
            appearance15.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            appearance15.BackColor2 = System.Drawing.Color.Blue;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance15.FontData.Name = "Tahoma";
            appearance15.FontData.SizeInPoints = 12F;
            appearance15.ForeColor = System.Drawing.Color.White;
            appearance15.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance15.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblSubItems.Appearance = appearance15;
            this.lblSubItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSubItems.Name = "lblSubItems";
            this.lblSubItems.Size = new System.Drawing.Size(658, 31);
            this.lblSubItems.TabIndex = 10;
            this.lblSubItems.Text = "SubItems";
            // 
            // splitter3
            // 
            this.splitter3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitter3.Location = new System.Drawing.Point(320, 31);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(12, 413);
            this.splitter3.TabIndex = 11;
            this.splitter3.TabStop = false;
            // 
            // pnlItems
            // 
            this.pnlItems.Controls.Add(this.ugItems);
            this.pnlItems.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlItems.Location = new System.Drawing.Point(0, 31);
            this.pnlItems.Name = "pnlItems";
            this.pnlItems.Size = new System.Drawing.Size(320, 413);
            this.pnlItems.TabIndex = 10;
            // 
            // ugItems
            // 
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            this.ugItems.DisplayLayout.Appearance = appearance16;
            this.ugItems.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ugItems.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            this.ugItems.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            this.ugItems.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ugItems.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ugItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugItems.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ugItems.Name = "ugItems";
            this.ugItems.Size = new System.Drawing.Size(320, 413);
            this.ugItems.TabIndex = 1;
            this.ugItems.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugItems_InitializeLayout);
            this.ugItems.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ugItems_AfterSelectChange);
            this.ugItems.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ugItems_InitializeRow);
            this.ugItems.Enter += new System.EventHandler(this.ugItems_Enter);
            // 
            // lblItems
            // 
            appearance17.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            appearance17.BackColor2 = System.Drawing.Color.Blue;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance17.FontData.Name = "Tahoma";
            appearance17.FontData.SizeInPoints = 12F;
            appearance17.ForeColor = System.Drawing.Color.White;
            appearance17.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance17.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblItems.Appearance = appearance17;
            this.lblItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblItems.Name = "lblItems";
            this.lblItems.Size = new System.Drawing.Size(990, 31);
            this.lblItems.TabIndex = 9;
            this.lblItems.Text = "Items";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ultraButtonApply);
            this.panel1.Controls.Add(this.ultraButtonCancel);
            this.panel1.Controls.Add(this.ultraButtonOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 525);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(994, 52);
            this.panel1.TabIndex = 5;
            // 
            // ultraButtonApply
            // 
            this.ultraButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraButtonApply.Enabled = false;
            this.ultraButtonApply.Location = new System.Drawing.Point(840, 10);
            this.ultraButtonApply.Name = "ultraButtonApply";
            this.ultraButtonApply.Size = new System.Drawing.Size(142, 31);
            this.ultraButtonApply.TabIndex = 2;
            this.ultraButtonApply.Text = "Apply";
            this.ultraButtonApply.Click += new System.EventHandler(this.ultraButtonApply_Click);
            // 
            // ultraButtonCancel
            // 
            this.ultraButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ultraButtonCancel.Location = new System.Drawing.Point(686, 10);
            this.ultraButtonCancel.Name = "ultraButtonCancel";
            this.ultraButtonCancel.Size = new System.Drawing.Size(142, 31);
            this.ultraButtonCancel.TabIndex = 3;
            this.ultraButtonCancel.Text = "Cancel";
            this.ultraButtonCancel.Click += new System.EventHandler(this.ultraButtonCancel_Click);
            // 
            // ultraButtonOK
            // 
            this.ultraButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ultraButtonOK.Location = new System.Drawing.Point(532, 10);
            this.ultraButtonOK.Name = "ultraButtonOK";
            this.ultraButtonOK.Size = new System.Drawing.Size(142, 31);
            this.ultraButtonOK.TabIndex = 1;
            this.ultraButtonOK.Text = "OK";
            this.ultraButtonOK.Click += new System.EventHandler(this.ultraButtonOK_Click);
            // 
            // lblTitle
            // 
            appearance18.BackColor = System.Drawing.Color.FromArgb(192, 192, 255);
            appearance18.BackColor2 = System.Drawing.Color.Navy;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance18.FontData.Name = "Tahoma";
            appearance18.FontData.SizeInPoints = 14F;
            appearance18.ForeColor = System.Drawing.Color.White;
            appearance18.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance18.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.lblTitle.Appearance = appearance18;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(994, 52);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "UltraListView Designer";
            // 
            // udsData
            // 
            this.udsData.RowDeleted += new Infragistics.Win.UltraWinDataSource.RowDeletedEventHandler(this.udsData_RowDeleted);
            this.udsData.CellDataUpdating += new Infragistics.Win.UltraWinDataSource.CellDataUpdatingEventHandler(this.udsData_CellDataUpdating);
            this.udsData.RowAdding += new Infragistics.Win.UltraWinDataSource.RowAddingEventHandler(this.udsData_RowAdding);
            this.udsData.InitializeDataRow += new Infragistics.Win.UltraWinDataSource.InitializeDataRowEventHandler(this.udsData_InitializeDataRow);
            this.udsData.CellDataRequested += new Infragistics.Win.UltraWinDataSource.CellDataRequestedEventHandler(this.udsData_CellDataRequested);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabMain.Controls.Add(this.ultraTabPageControl1);
            this.tabMain.Controls.Add(this.ultraTabPageControl2);
            this.tabMain.Controls.Add(this.ultraTabPageControl5);
            this.tabMain.Controls.Add(this.ultraTabPageControl6);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 52);
            this.tabMain.Name = "tabMain";
            this.tabMain.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabMain.Size = new System.Drawing.Size(994, 473);
            this.tabMain.TabIndex = 1;
            ultraTab2.Key = "Control-Level Settings";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Control-Level Settings";
            ultraTab3.Key = "Columns";
            ultraTab3.TabPage = this.ultraTabPageControl5;
            ultraTab3.Text = "Columns";
            ultraTab4.Key = "Data Entry";
            ultraTab4.TabPage = this.ultraTabPageControl1;
            ultraTab4.Text = "Data Entry";
            ultraTab5.Key = "Items and SubItems";
            ultraTab5.TabPage = this.ultraTabPageControl6;
            ultraTab5.Text = "Items and SubItems";
            this.tabMain.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(990, 444);
            // 
            // udsSubItems
            // 
            this.udsSubItems.Band.Columns.AddRange(new object[] {
            ultraDataColumn2});
            this.udsSubItems.InitializeDataRow += new Infragistics.Win.UltraWinDataSource.InitializeDataRowEventHandler(this.udsSubItems_InitializeDataRow);
            this.udsSubItems.CellDataRequested += new Infragistics.Win.UltraWinDataSource.CellDataRequestedEventHandler(this.udsSubItems_CellDataRequested);
            // 
            // UltraListViewDesignerForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 17);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(994, 577);
            this.ControlBox = false;
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MinimizeBox = false;
            this.Name = "UltraListViewDesignerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UltraListView Designer";
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl4.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlProperties)).EndInit();
            this.tabControlProperties.ResumeLayout(false);
            this.pnlTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treControlProperties)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            this.pnlListItems.ResumeLayout(false);
            this.pnlPropertyGridColumns.ResumeLayout(false);
            this.pnlColumns.ResumeLayout(false);
            this.pnlColumns_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.utbColumns)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.pnlDataEntry.ResumeLayout(false);
            this.pnlGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugData)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.pnlSubItems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugSubItems)).EndInit();
            this.pnlItems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugItems)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udsData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
            this.tabMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udsSubItems)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region UI Helper Methods

        /// <summary>
        /// Builds a property grid for the component, fills the container with it, sorts properties
        /// alphabetically and hides the command area. The caller keeps the returned reference.
        /// </summary>
        private Infragistics.Shared.UltraPropPagePropertyGrid CreateUltraPropertyGrid( IComponent component, Control container )
        {
            Infragistics.Shared.UltraPropPagePropertyGrid propertyGrid = new Infragistics.Shared.UltraPropPagePropertyGrid( component );
            propertyGrid.Dock = DockStyle.Fill;
			propertyGrid.PropertySort = PropertySort.Alphabetical;
			propertyGrid.CommandsVisibleIfAvailable = false;
            container.Controls.Add( propertyGrid );
            return propertyGrid;
        }
        #endregion

        #region Main Methods

        /// <summary>
        /// Binds every part of the dialog to the list view: the three property grids, the
        /// Control-Level tree, the column tree and data columns, and the row counts of both data
        /// sources. It finishes by refreshing the selection-dependent panels.
        /// </summary>
        private void InitializeFrom( Infragistics.Win.UltraWinListView.UltraListView listView )
        {
            if ( listView == null )
            {
                throw new System.ArgumentNullException( "ListView cannot be null" );
            }

            // Detaching from any previous list view avoids a duplicate subscription and a stale
            // handler when the dialog is re-bound.
            if ( this.listView != null )
            {
                this.listView.PropertyChanged -= new Infragistics.Win.PropertyChangedEventHandler(listView_PropertyChanged);
            }
            
            this.listView = listView; 

            this.listView.PropertyChanged += new Infragistics.Win.PropertyChangedEventHandler(listView_PropertyChanged);

			// The property grids were created in InitializeUI before the list view was known, so
			// they are bound here.
			propertyGridColumns.Initialize(this.listView);
            propertyGridControl.Initialize( this.listView );
			propertyGridItemsAndSubItems.Initialize(this.listView);

			#region Control-Level Settings
			// Node keys matter: OnActiveNodeChanged switches tabs on the key "ViewSettings". Each
			// node's Tag is what the property grid shows for it.
			this.treControlProperties.Nodes.Clear();
			UltraTreeNode rootNode;
			rootNode = treControlProperties.Nodes.Add( "Control-Level Properties", SR.GetString("ListViewDesigner_Node_ControlLevelProperties") );
			// The root node shows the control through a custom type descriptor instead of the raw
			// UltraListView.
			rootNode.Tag = new ListViewCustomTypeDescriptor( this.listView );
			UltraTreeNode node;
			node = rootNode.Nodes.Add( "Item Settings", SR.GetString("ListViewDesigner_Node_ItemSettings") );
			node.Tag = this.listView.ItemSettings;
			UltraTreeNode viewSettingsRootNode;
			// This grouping node has no Tag. Selecting it shows the explanatory ViewSettings tab
			// instead of the property grid.
			viewSettingsRootNode = rootNode.Nodes.Add( "ViewSettings", SR.GetString("ListViewDesigner_Node_ViewSettings") );
			UltraTreeNode viewSettingsNode;
            viewSettingsNode = viewSettingsRootNode.Nodes.Add("ViewSettings - Details", SR.GetString("ListViewDesigner_Node_ViewSettings_Details"));
			viewSettingsNode.Tag = this.listView.ViewSettingsDetails;
            viewSettingsNode = viewSettingsRootNode.Nodes.Add("ViewSettings - Icons", SR.GetString("ListViewDesigner_Node_ViewSettings_Icons"));
			viewSettingsNode.Tag = this.listView.ViewSettingsIcons;
            viewSettingsNode = viewSettingsRootNode.Nodes.Add("ViewSettings - List", SR.GetString("ListViewDesigner_Node_ViewSettings_List"));
			viewSettingsNode.Tag = this.listView.ViewSettingsList;
            viewSettingsNode = viewSettingsRootNode.Nodes.Add("ViewSettings - Thumbnails", SR.GetString("ListViewDesigner_Node_ViewSettings_Thumbnails"));
			viewSettingsNode.Tag = this.listView.ViewSettingsThumbnails;
            viewSettingsNode = viewSettingsRootNode.Nodes.Add("ViewSettings - Tiles", SR.GetString("ListViewDesigner_Node_ViewSettings_Tiles"));
			viewSettingsNode.Tag = this.listView.ViewSettingsTiles;

            this.treControlProperties.ExpandAll();
            // Makes the control-level properties the initial selection; OnActiveNodeChanged is
            // also called explicitly at the end of this method.
            this.treControlProperties.ActiveNode = rootNode;
			#endregion

			#region Columns
			{
				// Resets the data source so that the columns rebuilt below start from an empty
				// band.
				udsData.Reset();
				UltraDataBand band = this.udsData.Band;

				// Clear out the nodes and populate them with the columns as they exist in the selected order
				this.treeColumns.Nodes.Clear();

				StateButtonTool tool;
				// The sort order follows the control's current View: Tiles uses tiles-view order,
				// and every other view uses details-view order.
				switch( this.listView.View )
				{
					case UltraListViewStyle.Tiles :
						tool = (StateButtonTool)utbColumns.Tools["Sort Columns as Tiles View"];
						break;
					default :
						tool = (StateButtonTool)utbColumns.Tools["Sort Columns as Details View"];
						break;
				}

				// ToolClick is suppressed while the tool is checked, so utbColumns_ToolClick does
				// not re-sort grid columns and tree nodes that have not been built yet. The
				// finally block re-enables the event even if the check throws.
				this.utbColumns.EventManager.SetEnabled(ToolbarEventIds.ToolClick, false);
				try
				{
					tool.Checked = true;
				}
				finally
				{
					this.utbColumns.EventManager.SetEnabled(ToolbarEventIds.ToolClick, true);
				}

				// Add the key column first so that it comes before the list columns.
				band.Columns.Add(ColumnKeys.KeyColumn, typeof(object));

				// Walks the columns in the chosen sort order. Each one gets a tagged data column
				// through VerifyDataColumn and a tree node keyed by the column's key and tagged
				// with the column.
				UltraListViewColumnBase[] columns = this.GetColumnsInSelectedOrder();
				foreach( UltraListViewColumnBase listColumn in columns )
				{
					VerifyDataColumn( listColumn );

					string nodeText = this.GetColumnCaption( listColumn );

					UltraTreeNode treeNode = this.treeColumns.Nodes.Add(listColumn.Key, nodeText);
					treeNode.Tag = listColumn;
				}
				
				// Creates one data row per list item. udsData_InitializeDataRow pairs row N with
				// listView.Items[N], and cell values are fetched on demand.
				udsData.Rows.SetCount( this.listView.Items.Count );

				// Creates one row per sub-item column, which udsSubItems_InitializeDataRow pairs
				// by index.
				this.udsSubItems.Rows.SetCount( this.listView.SubItemColumns.Count );

				// Binding happens only after all data columns exist, so the InitializeLayout
				// handlers see the complete column set. ugData and ugItems share the same udsData
				// rows.
				this.ugData.SetDataBinding( udsData, "Band 0" );
				this.ugItems.SetDataBinding( udsData, "Band 0" );
				this.ugSubItems.SetDataBinding( udsSubItems, "Band 0" );
			}
			#endregion
            
			#region Setup initial state
			// Brings the property panel, the item and sub-item panels and the no-items flag in
			// line with the newly bound state.
			OnActiveNodeChanged();
			OnItemSelected();
			OnItemCountChanged();
			#endregion
        }

		/// <summary>
		/// Creates the three property grids if they do not yet exist, sets tree and grid layout
		/// options, and replaces the designer-time English captions with localized strings.
		/// </summary>
		private void InitializeUI()
		{
			if (this.propertyGridControl == null)
			{
	            // When called from the constructor, this.listView has not been assigned yet;
	            // InitializeFrom later binds the grid with Initialize.
	            this.propertyGridControl = this.CreateUltraPropertyGrid( this.listView, this.pnlPropertyGridControl );
				this.pnlPropertyGridControl.Dock = DockStyle.Fill;
			}
			if (this.propertyGridColumns == null)
			{
				this.propertyGridColumns = CreateUltraPropertyGrid(this.listView, this.pnlPropertyGridColumns);
			}
			if (this.propertyGridItemsAndSubItems == null)
			{
				this.propertyGridItemsAndSubItems = CreateUltraPropertyGrid(this.listView, this.pnlPropertyGridItemsAndSubItems);
			}
            

			// Set up the Control-Level Settings tab
			this.treControlProperties.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;
			// Adds 8 pixels of vertical space after each node in the Control-Level tree.
			this.treControlProperties.Override.NodeSpacingAfter = 8;
			this.treControlProperties.Dock = DockStyle.Fill;

			// Set up the Data Entry tab.
            this.ugData.Dock = DockStyle.Fill;

			// Set up the Items and SubItems tab
			this.ugItems.CreationFilter = new GridWarningMessageCreationFilter(SR.GetString("ListViewDesigner_ItemsAndSubItems_NoItemsToSelectMessage"));
            // Each items grid gets a creation filter that carries the localized message for its
            // empty or not-applicable state.
            this.ugSubItems.CreationFilter = new GridWarningMessageCreationFilter(SR.GetString("ListViewDesigner_ItemsAndSubItems_SelectASingleItemMessage"));


			this.ultraButtonApply.Text = SR.GetString("Button_Apply");
			this.ultraButtonCancel.Text = SR.GetString("Button_Cancel");
			this.ultraButtonOK.Text = SR.GetString("Button_OK");

            // Tabs are looked up by the keys set in InitializeComponent, so renaming a key there
            // breaks these lookups.
            this.tabMain.Tabs["Control-Level Settings"].Text = SR.GetString("ListViewDesigner_Tab_Caption_ControlLevelSettings");
            this.tabMain.Tabs["Columns"].Text = SR.GetString("ListViewDesigner_Tab_Caption_Columns");
			this.lblColumns.Text = SR.GetString("ListViewDesigner_Tab_Caption_Columns");
			this.tabMain.Tabs["Data Entry"].Text = SR.GetString("ListViewDesigner_Tab_Caption_DataEntry");
			this.lblDataEntry.Text = SR.GetString("ListViewDesigner_Tab_Caption_DataEntry");
			this.tabMain.Tabs["Items and SubItems"].Text = SR.GetString("ListViewDesigner_Tab_Caption_ItemsAndSubItems");
			this.lblItems.Text = SR.GetString("ListViewDesigner_ItemsAndSubItems_Items");
			this.lblSubItems.Text = SR.GetString("ListViewDesigner_ItemsAndSubItems_SubItems");

			// Tools are also addressed by key. Only the shared caption changes, so ToolClick,
			// which switches on e.Tool.Key, keeps working.
			this.utbColumns.Tools["Add Column"].SharedProps.Caption = SR.GetString("ListViewDesigner_Columns_ToolbarButton_AddColumn");
			this.utbColumns.Tools["Remove Selected Columns"].SharedProps.Caption = SR.GetString("ListViewDesigner_Columns_ToolbarButton_RemoveSelectedColumns");
			this.utbColumns.Tools["Move Selected Columns Up"].SharedProps.Caption = SR.GetString("ListViewDesigner_Columns_ToolbarButton_MoveSelectedColumnsUp");
			this.utbColumns.Tools["Move Selected Columns Down"].SharedProps.Caption = SR.GetString("ListViewDesigner_Columns_ToolbarButton_MoveSelectedColumnsDown");
			this.utbColumns.Tools["Sort Columns as Details View"].SharedProps.Caption = SR.GetString("ListViewDesigner_Columns_ToolbarButton_SortColumnsAsDetailsView");
			this.utbColumns.Tools["Sort Columns as Tiles View"].SharedProps.Caption = SR.GetString("ListViewDesigner_Columns_ToolbarButton_SortColumnsAsTilesView");

			this.label4.Text = SR.GetString("ListViewDesigner_ControlsSettings_ViewSettings");
			this.label2.Text = SR.GetString("ListViewDesigner_ControlsSettings_ViewProperty");
			this.lblBasicSettingsHeading2.Text = SR.GetString("ListViewDesigner_ControlsSettings_ViewSettingsAndProperty");
			this.ultraLabel3.Text = SR.GetString("ListViewDesigner_ControlsSettings_ViewSettings_Desc");
			this.ultraLabel2.Text = SR.GetString("ListViewDesigner_ControlsSettings_ViewProperty_Desc");
			this.ultraLabel1.Text = SR.GetString("ListViewDesigner_ControlsSettings_ViewSettingsAndProperty_Desc");

			this.lblColumnProperties.Text = SR.GetString("ListViewDesigner_Columns_Properties_Header");
			this.lblItemAndSubItemProperties.Text = SR.GetString("ListViewDesigner_ItemsAndSubItems_Properties_Header");

			this.lblTitle.Text = SR.GetString("ListViewDesigner_Title");
			this.Text = SR.GetString("ListViewDesigner_Title");
		}

		/// <summary>
		/// Fills the combo with every value of the enum's type, in Enum.GetValues order, then
		/// selects the passed-in value.
		/// </summary>
		private static void FillComboFromEnum( UltraComboEditor combo, System.Enum enumValue )
		{
			combo.Items.Clear();
			Array enumValues = Enum.GetValues( enumValue.GetType() );
			foreach ( object value in enumValues )
			{
				combo.Items.Add( value );
			}
			combo.Value = enumValue;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Builds a unique data-column key of the form "SubItemColumn N". N starts at the column's
		/// index in SubItemColumns, or at the current count when the column is null (a column about
		/// to be added), and is raised until no udsData column has that key. For example, with 3
		/// sub-item columns and "SubItemColumn 3" already taken, a null argument yields
		/// "SubItemColumn 4".
		/// </summary>
		private string GenerateColumnKey( UltraListViewColumnBase listColumn )
		{
			int listColumnIndex;
			if ( listColumn == null )
			{
				listColumnIndex = this.listView.SubItemColumns.Count;
			}
			else
			{
				listColumnIndex = this.listView.SubItemColumns.IndexOf( listColumn );
			}
			while ( this.udsData.Band.Columns.Exists( "SubItemColumn " + listColumnIndex ) )
				listColumnIndex++;
			return "SubItemColumn " + listColumnIndex; // UltraListViewColumnBase implements IKeyedSubObject.
		}

		/// <summary>
		/// Chooses a display name in this order: the column's Text, then its Key, then a fixed
		/// fallback. For example, an untitled, keyless sub-item column at index 2 shows as "{
		/// SubItemColumn, Index:2}".
		/// </summary>
		private string GetColumnCaption( UltraListViewColumnBase listColumn )
		{
			string result = listColumn.Text;
			if ( IsStringEmpty( result ) )
			{
				result = listColumn.Key;
				if ( IsStringEmpty( result ) )
				{
					if ( this.IsMainColumn( listColumn ) )
					{
						result = "Main Column";
					}
					else
					{
						StringBuilder caption = new StringBuilder();
						caption.Append("{ SubItemColumn, Index:");
						caption.Append(this.listView.SubItemColumns.IndexOf( listColumn ));
						caption.Append("}");
						result = caption.ToString();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns columns ordered for Details or Tiles according to the toolbar's Sort Order
		/// option set, as reported by the control's design-info interface.
		/// </summary>
		private UltraListViewColumnBase[] GetColumnsInSelectedOrder()
		{
			UltraListViewStyle view = this.GetSelectedSortOrderView();
			return this.DesignInfo.GetColumns(view);
		}

		/// <summary>
		/// Linear search that matches by Tag reference and returns null when no data column has
		/// been made for the column yet. A null argument matches the first column whose Tag is
		/// null, such as the key column.
		/// </summary>
		private UltraDataColumn GetDataColumn( UltraListViewColumnBase listColumn )
		{
			foreach( UltraDataColumn column in udsData.Band.Columns )
			{
				if( column.Tag == listColumn )
				{
					return column;
				}
			}

			return null;
		}

		/// <summary>
		/// Grid and data columns share keys because ugData is bound to udsData.
		/// </summary>
		private UltraDataColumn GetDataColumn( UltraGridColumn gridColumn )
		{
			return this.udsData.Band.Columns[gridColumn.Key];
		}

		/// <summary>
		/// Returns null when the grid row's list object is not an UltraDataRow.
		/// </summary>
		private UltraDataRow GetDataRow( UltraGridRow gridRow )
		{
			return gridRow.ListObject as UltraDataRow;
		}

		/// <summary>
		/// Always resolves against ugData's band, not ugItems.
		/// </summary>
		private UltraGridColumn GetGridColumn( UltraDataColumn dataColumn )
		{
			return this.ugData.DisplayLayout.Bands[0].Columns[dataColumn.Key];
		}

		/// <summary>
		/// Expects that a data column already exists for the list column; VerifyDataColumn creates
		/// one.
		/// </summary>
		private UltraGridColumn GetGridColumn( UltraListViewColumnBase listColumn )
		{
			UltraDataColumn dataColumn = this.GetDataColumn(listColumn);
			return this.ugData.DisplayLayout.Bands[0].Columns[dataColumn.Key];
		}

		private UltraListViewColumnBase GetListColumn( UltraGridColumn gridColumn )
		{
			UltraDataColumn dataColumn = this.GetDataColumn( gridColumn );
			return this.GetListColumn( dataColumn );
		}

		/// <summary>
		/// Returns null for data columns that are not tagged with a list column, such as the key
		/// column.
		/// </summary>
		private UltraListViewColumnBase GetListColumn( UltraDataColumn dataColumn )
		{
			return dataColumn.Tag as UltraListViewColumnBase;
		}

		private UltraListViewItem GetListItem( UltraGridRow gridRow )
		{
			UltraDataRow dataRow = GetDataRow( gridRow );
			return this.GetListItem( dataRow );
		}

		/// <summary>
		/// The Tag is set in udsData_InitializeDataRow.
		/// </summary>
		private UltraListViewItem GetListItem( UltraDataRow dataRow )
		{
			return dataRow.Tag as UltraListViewItem;
		}

		/// <summary>
		/// Formats the item as its index, a dash, then its string form; for example, item 3 becomes
		/// "3 - " followed by whatever the item converts to.
		/// </summary>
		private string GetListItemNodeText( UltraListViewItem listItem )
		{
			return string.Format("{0} - {1}", listItem.Index, listItem);
		}

		/// <summary>
		/// Linear search of the top-level column nodes by Tag reference; returns null when the
		/// column has no node.
		/// </summary>
		private UltraTreeNode GetColumnNode( UltraListViewColumnBase listColumn )
		{
			foreach( UltraTreeNode node in this.treeColumns.Nodes )
			{
				if( node.Tag == listColumn )
				{
					return node;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns null before InitializeFrom has assigned the list view.
		/// </summary>
		private UltraListViewMainColumn GetMainListColumn()
		{
            if (this.listView == null)
            {
                return null;
            }

			return this.listView.MainColumn;
		}

		private UltraDataColumn GetMainDataColumn()
		{
            UltraListViewMainColumn listColumn = this.GetMainListColumn();
			return this.GetDataColumn(listColumn);
		}

		/// <summary>
		/// Maps the checked Sort Order tool to a view. Because the option set does not allow all
		/// tools up, one tool is normally checked; any other key falls back to Details.
		/// </summary>
		private UltraListViewStyle GetSelectedSortOrderView()
		{
			switch ( utbColumns.OptionSets["Sort Order"].SelectedTool.Key )
			{
				case "Sort Columns as Tiles View" :
					return UltraListViewStyle.Tiles;
				case "Sort Columns as Details View" :
					return UltraListViewStyle.Details;
				default :
					return UltraListViewStyle.Details;
			}
		}

		private bool IsMainColumn( UltraListViewColumnBase listColumn )
		{
			return ( listColumn is UltraListViewMainColumn );
		}

		private static bool IsStringEmpty( string s )
		{
			return ( s == null )||( s.Length == 0 );
		}

		/// <summary>
		/// Moves every selected column node one place up or down, then writes the new tree order
		/// back into the columns' visible positions for the view being sorted, and re-sorts the
		/// data grid. The whole move is refused when the selection touches the edge it would move
		/// towards.
		/// </summary>
		private void MoveColumns( bool moveUp )
		{
			int selectedColumnCount = this.treeColumns.SelectedNodes.Count;
			if ( selectedColumnCount == 0 )
			{
				return;
			}

			// These guards ensure every selected node has a sibling on the moving side, so
			// GetSibling below never runs off the end.
			if ( moveUp )
			{
				// If the first node is selected, then we can't move any nodes up because it's the first node.
				if ( this.treeColumns.Nodes[0].Selected )
				{
					return;
				}
			}
			else
			{
				// If the last node is selected, then we can't move any of the selected nodes down because it's the last node.
				if ( this.treeColumns.Nodes[this.treeColumns.Nodes.Count - 1].Selected )
				{
					return;
				}
			}
		
			// Disable repaints while we're doing the re-ordering.
			this.treeColumns.BeginUpdate();
			try
			{
				UltraTreeNode[] selectedNodes = new UltraTreeNode[selectedColumnCount];

				// Sort the selected nodes by their visible position, so we process them in the right order.
				#region Sort the selected nodes by their visible position
				this.treeColumns.SelectedNodes.SortByPosition();

				// Add all SelectedNodes to an array. This is necessary because when we move a node, it's automatically
				// removed from the SelectedNodes collection, so we keep our own copy of the nodes we want to move.
				this.treeColumns.SelectedNodes.CopyTo( selectedNodes, 0 );
				#endregion

				UltraTreeNode node;
				if ( moveUp )
				{
					// Moving up works top to bottom so that a block of adjacent selected nodes
					// moves as one. For example, in A B C D with B and C selected, B passes A to
					// give B A C D, then C passes A to give B C A D.
					for ( int i = 0; i < selectedNodes.Length; i++ )
					{
						node = selectedNodes[i];

						// Get the node above this node and move this node before it.
						UltraTreeNode siblingNode = node.GetSibling(NodePosition.Previous);
						node.Reposition(siblingNode, NodePosition.Previous);

						// Reposition removes it from the selection automatically, so add it back.
						node.Selected = true;
					}
				}
				else
				{
					// Moving down works bottom to top for the same reason: the lowest selected
					// node moves first and makes room for the ones above it.
					for ( int i = selectedNodes.Length - 1; i >= 0; i-- )
					{
						node = selectedNodes[i];

						// Get the node below this node and move this node after it.
						UltraTreeNode siblingNode = node.GetSibling(NodePosition.Next);
						node.Reposition(siblingNode, NodePosition.Next);

						// Reposition removes it from the selection automatically, so add it back.
						node.Selected = true;
					}
				}

				// Now, once all the reordering is done, loop through the tree nodes as they exist at the moment,
				// which will be in the proper order now, and apply that order to the list columns.
				for ( int i = 0; i < this.treeColumns.Nodes.Count; i++ )
				{
					node = this.treeColumns.Nodes[i];

					UltraListViewColumnBase listColumn = node.Tag as UltraListViewColumnBase;
					UltraListViewStyle selectedSortOrderView = this.GetSelectedSortOrderView();
					// In Tiles order only sub-item columns receive a tiles position. The main
					// column keeps its place, and its tree index is skipped.
					switch( selectedSortOrderView )
					{
						case UltraListViewStyle.Details :
							listColumn.VisiblePositionInDetailsView = i;
							break;
						case UltraListViewStyle.Tiles :
							UltraListViewSubItemColumn tilesViewColumn = listColumn as UltraListViewSubItemColumn;
							if ( tilesViewColumn != null )
							{
								tilesViewColumn.VisiblePositionInTilesView = i;
							}
							break;								
					}
				}

				// Update the sort order for the grid columns too.
				this.UpdateGridColumnSortOrder();

			}
			finally
			{
				// Re-enable repainting
				this.treeColumns.EndUpdate();
			}

		}

		/// <summary>
		/// Shows the explanatory ViewSettings tab for the ViewSettings grouping node and the
		/// property grid for every other node. The header shows the node's text and the grid shows
		/// the node's Tag. Expects the tree to have an active node.
		/// </summary>
		private void OnActiveNodeChanged()
		{
			UltraTreeNode treeNode = this.treControlProperties.ActiveNode;
			if ( treeNode.Key == "ViewSettings" )
			{
				this.tabControlProperties.SelectedTab = this.tabControlProperties.Tabs["ViewSettings"];
			}
			else
			{
				this.tabControlProperties.SelectedTab = this.tabControlProperties.Tabs["PropertyGrid"];
			}
			
			this.lblControlProperties.Text = treeNode.Text;
			this.propertyGridControl.SelectedObject = treeNode.Tag; // ListViewCustomTypeDescriptor
		}

		/// <summary>
		/// Stores a flag on ugItems that is true when the control has no items. It is refreshed
		/// after item rows are deleted or updated.
		/// </summary>
		private void OnItemCountChanged()
		{
			// If there are no items, hide the ugSubItems grid.
			this.ugItems.Tag = ( this.listView.Items.Count == 0 );
		}

		/// <summary>
		/// Refreshes the shared property grid for the current item selection. The flag on
		/// ugSubItems is false only when exactly one item is selected, because sub-items can be
		/// listed for just one item.
		/// </summary>
		private void OnItemSelected()
		{
			// Clear out the subitems when the item selection changes.
			this.ugSubItems.Selected.Rows.Clear();

			SelectedRowsCollection selectedRows = this.ugItems.Selected.Rows;
			int selectedRowCount = selectedRows.Count; 
			switch ( selectedRowCount )
			{
				case 0 :
					{
						this.propertyGridItemsAndSubItems.SelectedObject = null;
						this.lblItemAndSubItemProperties.Text = SR.GetString("ListViewDesigner_ItemsAndSubItems_NothingSelected");
			
						this.ugSubItems.Tag = true;
						break;
					}
				case 1 :
					{
						UltraGridRow gridRow = selectedRows[0];
						// The row Tag is the ListViewItemCustomTypeDescriptor that
						// ugItems_InitializeRow attached.
						this.propertyGridItemsAndSubItems.SelectedObject = gridRow.Tag; // ListViewItemCustomTypeDescriptor
						this.lblItemAndSubItemProperties.Text = SR.GetString("ListViewDesigner_ItemsAndSubItems_SingleItemSelected", gridRow.Cells["ListItemInfo"].Value.ToString());
						this.ugSubItems.Tag = false;
						break;
					}
				default :
					{
						// Build a list of the ListViewItemCustomTypeDescriptor objects that are
						// associated with the selected rows, so we can display the properties
						// for all the selected rows.
						ListViewItemCustomTypeDescriptor[] selectedItems = new ListViewItemCustomTypeDescriptor[selectedRowCount];
						// Every selected row's Tag is cast straight to the descriptor type; all
						// rows of ugItems get one in ugItems_InitializeRow.
						for ( int i = 0; i < selectedRowCount; i++ )
						{
							UltraGridRow gridRow = selectedRows[i];
							selectedItems[i] = (ListViewItemCustomTypeDescriptor)gridRow.Tag;
						}

						this.propertyGridItemsAndSubItems.SelectedObjects = selectedItems;
						this.lblItemAndSubItemProperties.Text = SR.GetString("ListViewDesigner_ItemsAndSubItems_MultipleItemsSelected", selectedRowCount);
						this.ugSubItems.Tag = true;
						break;
					}
			}


			// Refresh the grid UI.
			this.ugSubItems.DisplayLayout.UIElement.DirtyChildElements(true);
		}

		/// <summary>
		/// Shows properties for the selected sub-items of the first selected item. Sub-item rows
		/// are tagged with their column, and the matching UltraListViewSubItem comes from that
		/// item's SubItems indexer. Nothing happens when no item is selected.
		/// </summary>
		private void OnSubItemSelected()
		{
			if ( this.ugItems.Selected.Rows.Count == 0 )
			{
				return;
			}

			UltraGridRow itemRow = this.ugItems.Selected.Rows[0];

			UltraDataRow itemDataRow = itemRow.ListObject as UltraDataRow;
			UltraListViewItem listItem = itemDataRow.Tag as UltraListViewItem;
			
			SelectedRowsCollection selectedRows = this.ugSubItems.Selected.Rows;
			int selectedRowCount = selectedRows.Count; 
			switch ( selectedRowCount )
			{
				case 0 :
				{
					this.propertyGridItemsAndSubItems.SelectedObject = null;
					this.lblItemAndSubItemProperties.Text = SR.GetString("ListViewDesigner_ItemsAndSubItems_NothingSelected");
					break;
				}
				case 1 :
				{
					UltraGridRow gridRow = selectedRows[0];

					UltraDataRow dataRow = gridRow.ListObject as UltraDataRow;
					UltraListViewSubItemColumn subItemColumn = dataRow.Tag as UltraListViewSubItemColumn;

					UltraListViewSubItem subItem = listItem.SubItems[subItemColumn];

					this.propertyGridItemsAndSubItems.SelectedObject = subItem;
					this.lblItemAndSubItemProperties.Text = SR.GetString("ListViewDesigner_ItemsAndSubItems_SingleSubItemSelected", gridRow.Cells["SubItemColumn"].Value.ToString());
					break;
				}
				default :
				{
					UltraListViewSubItem[] subItems = new UltraListViewSubItem[selectedRowCount];
					for ( int i = 0; i < selectedRowCount; i++ )
					{
						UltraGridRow gridRow = selectedRows[i];

						UltraDataRow dataRow = gridRow.ListObject as UltraDataRow;
						UltraListViewSubItemColumn subItemColumn = dataRow.Tag as UltraListViewSubItemColumn;

						UltraListViewSubItem subItem = listItem.SubItems[subItemColumn];
						subItems[i] = subItem;
					}
					
					this.propertyGridItemsAndSubItems.SelectedObjects = subItems;
					this.lblItemAndSubItemProperties.Text = SR.GetString("ListViewDesigner_ItemsAndSubItems_MultipleSubItemsSelected",selectedRowCount);

					break;
				}
			}
		}

		/// <summary>
		/// Removes the selected sub-item columns after the user confirms. The main column is
		/// deselected first, so it can never be removed. Each removal detaches the column from the
		/// control, the data source and the tree.
		/// </summary>
		private void RemoveColumns()
		{
			// Stops at the first main column found, which is deselected so it is neither counted
			// nor removed.
			foreach (UltraTreeNode node in this.treeColumns.Nodes)
			{
				UltraListViewColumnBase listColumn = node.Tag as UltraListViewColumnBase;
				if ( listColumn is UltraListViewMainColumn )
				{
					node.Selected = false;
					break;
				}
			}

			int selectedColumnCount = this.treeColumns.SelectedNodes.Count;
			if ( selectedColumnCount == 0 )
			{
				return;
			}

			DialogResult result = System.Windows.Forms.MessageBox.Show(
				this, 
				SR.GetString("ListViewDesigner_RemoveColumns_ConfirmationDialog_Text", selectedColumnCount),
				SR.GetString("ListViewDesigner_RemoveColumns_ConfirmationDialog_Title"), 
				MessageBoxButtons.OKCancel );
			if ( result != DialogResult.OK )
			{
				return;
			}

			// Disable repaints while we're removing the columns.
            this.treeColumns.BeginUpdate();
            try
            {
                // Taking index 0 and deselecting that node shrinks SelectedNodes on every pass, so
                // the loop ends when the selection is empty.
                while ( this.treeColumns.SelectedNodes.Count > 0 )
                {
                    UltraTreeNode node = this.treeColumns.SelectedNodes[0];
                    UltraListViewSubItemColumn listColumn = node.Tag as UltraListViewSubItemColumn;
                    node.Selected = false;

                    // The data column is looked up while the list column is still attached and
                    // tagged, before either is removed.
                    UltraDataColumn dataColumn = GetDataColumn(listColumn);

                    this.listView.SubItemColumns.Remove(listColumn);
                    // Clearing the Tag breaks the link to the removed list column before the data
                    // column leaves the band.
                    dataColumn.Tag = null;
                    this.udsData.Band.Columns.Remove(dataColumn);
                    this.treeColumns.Nodes.Remove(node);
                }
            }
            finally
            {
                // Re-enable repainting
                this.treeColumns.EndUpdate();
            }
		}

		/// <summary>
		/// Maps the requested tab to its key in tabMain; ControlLevelSettings and any unknown value
		/// both select the Control-Level Settings tab.
		/// </summary>
		private void SelectTab( DesignerDialogTab initialTab )
		{
			switch ( initialTab )
			{
				case DesignerDialogTab.Columns :
					this.tabMain.SelectedTab = this.tabMain.Tabs["Columns"];
					break;
				case DesignerDialogTab.DataEntry :
					this.tabMain.SelectedTab = this.tabMain.Tabs["Data Entry"];
					break;
				case DesignerDialogTab.ItemsAndSubItems :
					this.tabMain.SelectedTab = this.tabMain.Tabs["Items and SubItems"];
					break;
				case DesignerDialogTab.ControlLevelSettings :
				default :
					this.tabMain.SelectedTab = this.tabMain.Tabs["Control-Level Settings"];
					break;
			}
		}

		/// <summary>
		/// Adds a sub-item column to the control, gives it a data column and a tree node, and makes
		/// it the only selected node. For example, when the new column lands at index 2 and nothing
		/// clashes, both GenerateColumnKey calls yield "SubItemColumn 2", so the list column and
		/// the data column share the key that hides the grid column below.
		/// </summary>
		private void AddColumn()
		{
			string key = this.GenerateColumnKey(null);
			UltraListViewColumnBase newColumn = this.listView.SubItemColumns.Add(key);

			this.VerifyDataColumn(newColumn);

			string nodeText = this.GetColumnCaption(newColumn);
			UltraTreeNode newNode = this.treeColumns.Nodes.Add(newColumn.Key, nodeText);
			newNode.Tag = newColumn;

			// Clear out the current selection, make the new node active and select it.
			this.treeColumns.SelectedNodes.Clear();
			this.treeColumns.ActiveNode = newNode;
			// Selecting the node raises treeColumns_AfterSelect, which shows the new column in the
			// column property grid.
			newNode.Selected = true;

			// Hide the column...
			this.ugItems.DisplayLayout.Bands[0].Columns[key].Hidden = true;
		}

		/// <summary>
		/// Apply is enabled only while there are uncommitted changes.
		/// </summary>
		private void SetButtonsEnabledStatus()
		{
			// Disable the Apply button if no changes have been made since the last time they
			// hit the Apply button.
			this.ultraButtonApply.Enabled = this.IsDirty;
		}

		/// <summary>
		/// Rebuilds the column tree in the current sort order and restores the previous selection
		/// by matching each saved node Tag against the new nodes.
		/// </summary>
		private void UpdateTreeColumnSortOrder()
		{
			UltraListViewColumnBase[] orderedListColumns = this.GetColumnsInSelectedOrder();

			// Store off the selected nodes and their listColumns before we clear out the nodes
			System.Collections.ArrayList selectedNodes = null;
			// The selected columns are saved by their Tags because clearing the nodes discards the
			// old node objects and their selection.
			int selectedCount = this.treeColumns.SelectedNodes.Count;
			if ( selectedCount > 0 )
			{
				selectedNodes = new System.Collections.ArrayList(selectedCount);
				foreach( UltraTreeNode node in this.treeColumns.SelectedNodes )
				{
					selectedNodes.Add( node.Tag );
				}
			}

			// Clear out the nodes and populate them with the columns as they exist in the selected order
			this.treeColumns.Nodes.Clear();
			for ( int i = 0; i < orderedListColumns.Length; i++ )
			{
				UltraListViewColumnBase listColumn = orderedListColumns[i];
				string nodeText = this.GetColumnCaption( listColumn );

				UltraTreeNode treeNode = this.treeColumns.Nodes.Add(listColumn.Key, nodeText);
				treeNode.Tag = listColumn;
			}

			// Restore the selected nodes, using the listColumn to match them up with the new nodes.
			if ( selectedNodes != null )
			{
				foreach( UltraListViewColumnBase listColumn in selectedNodes )
				{
					UltraTreeNode node = this.GetColumnNode(listColumn);
					// Can't set Selected = true unless not null, so check.
					if ( node != null )
					{
						node.Selected = true;
					}
				}
			}
		
		}

		/// <summary>
		/// Copies the list columns' order into the data grid's header positions. Position 0 stays
		/// with the key column, so three columns get positions 1, 2 and 3.
		/// </summary>
		private void UpdateGridColumnSortOrder()
		{
			// The list columns have had their sort order updated via ListColumn.VisiblePositionInDetailsView/VisiblePositionInTilesView.
			// Update the appropriate data grid columns to match.
			UltraListViewColumnBase[] orderedListColumns = this.GetColumnsInSelectedOrder();
			for( int i = 0; i < orderedListColumns.Length; i++ )
			{
				UltraListViewColumnBase listColumn = orderedListColumns[i];
				UltraGridColumn gridColumn = this.GetGridColumn( listColumn );
				gridColumn.Header.VisiblePosition = i + 1; // Position 0 is taken by the key column.
			}
		}

		/// <summary>
		/// Sets the header caption of the key column to "Key". For list columns it gives the grid
		/// header and the tree node the same caption from GetColumnCaption. Other untagged columns
		/// are left unchanged. Expects that a tree node exists for every tagged column.
		/// </summary>
		private void VerifyColumnCaption( UltraGridColumn gridColumn )
		{
			UltraListViewColumnBase listColumn = this.GetListColumn(gridColumn);
			if (listColumn == null)
			{
				if ( gridColumn.Key == ColumnKeys.KeyColumn )
				{
					gridColumn.Header.Caption = "Key";
				}
				return;
			}

			string newText = this.GetColumnCaption(listColumn);
			gridColumn.Header.Caption = newText;

			UltraTreeNode node = this.GetColumnNode( listColumn );
			node.Text = newText;
		}

		/// <summary>
		/// Null columns are ignored.
		/// </summary>
		private void VerifyColumnCaption( UltraListViewColumnBase listColumn )
		{
			if ( listColumn != null )
			{
				UltraGridColumn gridColumn = this.GetGridColumn(listColumn);
				this.VerifyColumnCaption(gridColumn);
			}
		}

		/// <summary>
		/// Makes sure the list column has a tagged data column, adding one under a generated key if
		/// needed. It also copies the list column's current DataType on every call.
		/// </summary>
		private void VerifyDataColumn( UltraListViewColumnBase listColumn )
		{
			UltraDataColumn dataColumn = this.GetDataColumn(listColumn);
			if ( dataColumn == null )
			{
				string key = GenerateColumnKey(listColumn);
				dataColumn = this.udsData.Band.Columns.Add(key);
			}
			dataColumn.DataType = listColumn.DataType;
			dataColumn.Tag = listColumn;
		}

		/// <summary>
		/// Brings one ugData column in line with its list column: caption, Format, NullText and the
		/// underlying data column's DataType. Null and untagged columns get only the caption step,
		/// or nothing.
		/// </summary>
		private void VerifyGridColumnProps( UltraGridColumn gridColumn )
		{
			if ( gridColumn == null )
			{
				return;
			}

			this.VerifyColumnCaption(gridColumn);

			UltraListViewColumnBase listColumn = this.GetListColumn(gridColumn);
			if (listColumn == null)
			{
				return;
			}

			gridColumn.Format = listColumn.Format;
			gridColumn.NullText = listColumn.NullText;

			UltraDataColumn dataColumn = this.GetDataColumn(gridColumn);
			dataColumn.DataType = listColumn.DataType;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Setting the flag also refreshes the Apply button, so all writes go through this
		/// property.
		/// </summary>
		private bool IsDirty
		{
			get
			{
				return this.isDirty;
			}
			set
			{
				this.isDirty = value;
				this.SetButtonsEnabledStatus();
			}
		}

		/// <summary>
		/// Exposes the control through its design-info interface, which supplies the column orders
		/// used for sorting.
		/// </summary>
		private IListViewDesignInfo DesignInfo
		{
			get
			{
				return this.listView;
			}
		}
		#endregion

		#region Event Handlers

		#region User Interface Events
		/// <summary>
		/// UpdateData pushes any pending cell edit through udsData_CellDataUpdating into the
		/// control before the transaction commits. No new transaction is opened, because the OK
		/// button's DialogResult closes the dialog.
		/// </summary>
		private void ultraButtonOK_Click(object sender, System.EventArgs e)
		{
			this.ugData.UpdateData( );
			this.CommitDesignerTransaction(false);
		}

		private void ultraButtonCancel_Click( object sender, System.EventArgs e)
		{
			this.CancelDesignerTransaction(false);
		}

		/// <summary>
		/// Same commit as OK, but a new transaction is opened at once so later edits can still be
		/// cancelled.
		/// </summary>
		private void ultraButtonApply_Click( object sender, System.EventArgs e)
		{
			this.ugData.UpdateData( );
			this.CommitDesignerTransaction(true);
		}

		/// <summary>
		/// Sort Order tools only change how columns are displayed, re-sorting the grid and the
		/// tree. The other tools are dispatched by their key.
		/// </summary>
		private void utbColumns_ToolClick( object sender, ToolClickEventArgs e )
		{
			StateButtonTool optionTool = e.Tool as StateButtonTool;
			if ( ( optionTool != null )&&( optionTool.OptionSet.Key == "Sort Order" ) )
			{
				// If the user selects the "SortColumnsAsDetailsView" or "SortColumnsAsTilesView" tool, it means they're
				// trying to view the column order as though it were in Details or TilesView mode.
				this.UpdateGridColumnSortOrder();
				this.UpdateTreeColumnSortOrder();
				return;
			}

			switch ( e.Tool.Key )
			{
				case "Add Column" :
					this.AddColumn();
					break;
				case "Remove Selected Columns" :
					this.RemoveColumns();
					break;
				case "Move Selected Columns Up" :
					this.MoveColumns(true);
					break;
				case "Move Selected Columns Down" :
					this.MoveColumns(false);
					break;
			}
		}

		/// <summary>
		/// Cancelling the dropdown keeps the toolbar's own list menu from opening.
		/// </summary>
		private void utbColumns_BeforeToolbarListDropdown( object sender, BeforeToolbarListDropdownEventArgs e )
		{
			e.Cancel = true;
		}

		private void treControlProperties_AfterActivate( object sender, NodeEventArgs e )
		{
            this.OnActiveNodeChanged();
		}

		/// <summary>
		/// Shows the selected column nodes' Tags in the column property grid: nothing, one column,
		/// or an array for multi-editing. The header text follows the count.
		/// </summary>
		private void treeColumns_AfterSelect( object sender, SelectEventArgs e )
		{
			UltraTree tree = sender as UltraTree;

			int selectedColumnCount = tree.SelectedNodes.Count;
			switch ( selectedColumnCount )
			{
				case 0 :
				{
					this.propertyGridColumns.SelectedObject = null;
					this.lblColumnProperties.Text = SR.GetString("ListViewDesigner_Column_Properties_NoColumnsSelected");
					break;
				}
				case 1 :
				{
					UltraTreeNode node = tree.SelectedNodes[0];
					this.propertyGridColumns.SelectedObject = node.Tag; // UltraListViewColumnBase
					this.lblColumnProperties.Text = SR.GetString("ListViewDesigner_Column_Properties_SingleColumnSelected", node.Text);
					break;
				}
				default :
				{
					UltraListViewColumnBase[] selectedColumns = new UltraListViewColumnBase[selectedColumnCount];
					for ( int i = 0; i < selectedColumnCount; i++ )
					{
						selectedColumns[i] = tree.SelectedNodes[i].Tag as UltraListViewColumnBase;
					}

					this.propertyGridColumns.SelectedObjects = selectedColumns;
					this.lblColumnProperties.Text = SR.GetString("ListViewDesigner_Column_Properties_MultipleColumnsSelected", selectedColumnCount);
					break;
				}
			}
		}

		/// <summary>
		/// Runs for every property change on the control. It refreshes the grid column of a changed
		/// main or sub-item column, keeps udsSubItems' row count equal to SubItemColumns.Count, and
		/// marks the dialog dirty.
		/// </summary>
		private void listView_PropertyChanged( object sender, Infragistics.Win.PropertyChangedEventArgs e )
		{
			// Keep the grid column in sync with the list column whose property changed.
			UltraListViewColumnBase listColumn = e.ChangeInfo.FindSource( typeof(UltraListViewSubItemColumn) ) as UltraListViewColumnBase;
			if ( listColumn == null )
			{
				listColumn = e.ChangeInfo.FindSource( typeof(UltraListViewMainColumn) ) as UltraListViewColumnBase;
			}
			
			if ( listColumn != null )
			{
				UltraGridColumn gridColumn = this.GetGridColumn(listColumn);
				this.VerifyGridColumnProps(gridColumn);
			}

			if (e.ChangeInfo.PropId is PropertyIds)
			{
				PropertyIds propId = (PropertyIds)e.ChangeInfo.PropId;
				switch (propId)
				{
					case PropertyIds.SubItemColumns:
						// Now, make sure we've got the right number of rows.
						this.udsSubItems.Rows.SetCount( this.listView.SubItemColumns.Count );
						break;
				}
			}

			this.IsDirty = true;
		}

		#endregion

		#region uds Events

		/// <summary>
		/// Row index N maps to listView.Items[N], so the data row count must match the item count.
		/// </summary>
		private void udsData_InitializeDataRow( object sender, Infragistics.Win.UltraWinDataSource.InitializeDataRowEventArgs e)
		{
			UltraListViewItem listItem = this.listView.Items[e.Row.Index];
			e.Row.Tag = listItem;            
		}
		
		/// <summary>
		/// CacheData is false, so every read asks the control again and never shows stale values.
		/// The key column returns the item's Key, the main column its Value, and any other column
		/// that sub-item's Value.
		/// </summary>
		private void udsData_CellDataRequested( object sender, Infragistics.Win.UltraWinDataSource.CellDataRequestedEventArgs e )
		{
			e.CacheData = false;

			UltraListViewItem listItem = this.GetListItem(e.Row);
			if (listItem == null)
			{
				// The row's item is assigned in InitializeDataRow; until then there is nothing to return.
				return;
			}

			UltraListViewColumnBase listColumn = this.GetListColumn(e.Column);
			if (listColumn == null)
			{
				if ( e.Column.Key == ColumnKeys.KeyColumn )
				{
					e.Data = listItem.Key;
				}

				return;
			}

			if ( this.IsMainColumn(listColumn) )
			{
				e.Data = listItem.Value;
			}
			else
			{
				e.Data = listItem.SubItems[(UltraListViewSubItemColumn)listColumn].Value;
			}
		}
		
		/// <summary>
		/// Writes edits straight back to the control, mirroring udsData_CellDataRequested. Key
		/// edits are cast to string before they reach the item.
		/// </summary>
		private void udsData_CellDataUpdating( object sender, Infragistics.Win.UltraWinDataSource.CellDataUpdatingEventArgs e )
		{
			e.CacheData = false;
			
			UltraListViewItem listItem = this.GetListItem(e.Row);
			if (listItem == null)
			{
				return;
			}

			UltraListViewColumnBase listColumn = this.GetListColumn(e.Column);
			if (listColumn == null)
			{
				if ( e.Column.Key == ColumnKeys.KeyColumn )
				{
					listItem.Key = (string)e.NewValue;
				}
				return;
			}

			if ( this.IsMainColumn(listColumn) )
			{
				listItem.Value = e.NewValue;
			}
			else
			{
				listItem.SubItems[(UltraListViewSubItemColumn)listColumn].Value = e.NewValue;
			}
		}
		/// <summary>
		/// Adds a matching item to the control so the number of list items keeps pace with the data
		/// rows, which udsData_InitializeDataRow maps by index.
		/// </summary>
		private void udsData_RowAdding( object sender, Infragistics.Win.UltraWinDataSource.RowAddingEventArgs e)
		{
			UltraListViewItem newListItem = new UltraListViewItem();
			this.listView.Items.Add(newListItem);
		}
		
		/// <summary>
		/// Removes the item the deleted row was tagged with; untagged rows are ignored.
		/// </summary>
		private void udsData_RowDeleted( object sender, Infragistics.Win.UltraWinDataSource.RowDeletedEventArgs e)
		{
			UltraListViewItem listItem = this.GetListItem(e.Row);
			if (listItem == null)
			{
				return;
			}

			this.listView.Items.Remove(listItem);
		}

		/// <summary>
		/// Row index N maps to SubItemColumns[N]. listView_PropertyChanged keeps the row count in
		/// step.
		/// </summary>
		private void udsSubItems_InitializeDataRow( object sender, Infragistics.Win.UltraWinDataSource.InitializeDataRowEventArgs e )
		{
			UltraListViewSubItemColumn subItemColumn = this.listView.SubItemColumns[e.Row.Index];
			e.Row.Tag = subItemColumn;
		}

		/// <summary>
		/// The only column shows the sub-item column's caption from GetColumnCaption, fetched fresh
		/// on every request.
		/// </summary>
		private void udsSubItems_CellDataRequested( object sender, Infragistics.Win.UltraWinDataSource.CellDataRequestedEventArgs e )
		{
			e.CacheData = false;

			UltraListViewSubItemColumn listColumn = e.Row.Tag as UltraListViewSubItemColumn;
			if ( listColumn == null )
			{
				return;
			}

			if ( e.Column.Key == "SubItemColumn" )
			{
				e.Data = this.GetColumnCaption(listColumn);
			}
		}

		#endregion

		#region Event Handlers
		private void ugItems_AfterSelectChange( object sender, AfterSelectChangeEventArgs e )
		{
			this.OnItemSelected();
		}

		/// <summary>
		/// Entering the grid also refreshes the property grid, so it switches back to item
		/// properties after the sub-item grid was used.
		/// </summary>
		private void ugItems_Enter(object sender, System.EventArgs e)
		{
			this.OnItemSelected();
		}

		/// <summary>
		/// Entering the sub-item grid switches the shared property grid to sub-item properties.
		/// </summary>
		private void ugSubItems_Enter(object sender, System.EventArgs e)
		{
			this.OnSubItemSelected();
		}

		private void ugSubItems_AfterSelectChange( object sender, AfterSelectChangeEventArgs e )
		{
			this.OnSubItemSelected();
		}
		
		#region Grid Column Setup

		/// <summary>
		/// Fixes the key column's header so the column stays in view during horizontal scrolling,
		/// with no fixed-header indicator shown. Each column is then synced with its list column.
		/// </summary>
		private void ugData_InitializeLayout( object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e )
		{
			e.Layout.UseFixedHeaders = true;
			e.Layout.Override.FixedHeaderIndicator = FixedHeaderIndicator.None;

			UltraGridBand band = e.Layout.Bands[0];
            band.Columns[ColumnKeys.KeyColumn].Header.Fixed = true;

            e.Layout.Override.HeaderClickAction = HeaderClickAction.Select;
			e.Layout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;

			foreach( UltraGridColumn column in band.Columns )
			{
				this.VerifyGridColumnProps(column);
			}
		}

		/// <summary>
		/// ugItems shares udsData with ugData but hides every bound column and shows only an
		/// unbound string column, "ListItemInfo". The column is reused if InitializeLayout runs
		/// again.
		/// </summary>
		private void ugItems_InitializeLayout( object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e )
		{
			// Define the ItemInfo column, which is the only one we'll show.
			UltraGridBand band = e.Layout.Bands[0];
			band.ColHeadersVisible = false;

			foreach( UltraGridColumn column in band.Columns )
			{
				column.Hidden = true;
			}

			UltraGridColumn itemInfoColumn;
			if ( !band.Columns.Exists("ListItemInfo") )
			{
				itemInfoColumn = band.Columns.Add("ListItemInfo");
			}
			else
			{
				itemInfoColumn = band.Columns["ListItemInfo"];
			}
			itemInfoColumn.Hidden = false;
			itemInfoColumn.DataType = typeof(string);
		}

		/// <summary>
		/// Attaches the item's type descriptor to the grid row for the property grid and fills the
		/// display text. Rows without a tagged item are skipped.
		/// </summary>
		private void ugItems_InitializeRow( object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e )
		{
			UltraDataRow row = e.Row.ListObject as UltraDataRow;
			if ( row == null )
				return;

			UltraListViewItem listItem = row.Tag as UltraListViewItem;
			if ( listItem == null )
				return;
			
			e.Row.Tag = new ListViewItemCustomTypeDescriptor(listItem);

			e.Row.Cells["ListItemInfo"].Value = this.GetListItemNodeText( listItem );
		}

		/// <summary>
		/// The sub-item grid has one self-explanatory column, so headers are hidden.
		/// </summary>
		private void ugSubItems_InitializeLayout( object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e )
		{
			UltraGridBand band = e.Layout.Bands[0];
			band.ColHeadersVisible = false;
		}

		/// <summary>
		/// Copies the sub-item column from the data row to the grid row; rows without one are
		/// skipped.
		/// </summary>
		private void ugSubItems_InitializeRow( object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e )
		{
			UltraDataRow row = e.Row.ListObject as UltraDataRow;
			if ( row == null )
				return;

			UltraListViewSubItemColumn subItemColumn = row.Tag as UltraListViewSubItemColumn;
			if ( subItemColumn == null )
				return;
			
			e.Row.Tag = subItemColumn;
		}
		#endregion

		#region Update SubItemGrid only when rows are added/deleted.
		/// <summary>
		/// Item deletions and row commits can change whether any items exist, so the no-items flag
		/// is refreshed.
		/// </summary>
		private void ugData_AfterRowsDeleted(object sender, System.EventArgs e)
		{
			this.OnItemCountChanged();
		}

		private void ugData_AfterRowUpdate(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
		{
			this.OnItemCountChanged();
		}
		#endregion
        #endregion

        #region Transactions

        #region CancelDesignerTransaction
        /// <summary>
        /// Re-enables the designer's notifications, resets the control, then cancels the
        /// transaction. Exceptions are swallowed and the field is cleared in all cases. A new
        /// transaction is opened only on request.
        /// </summary>
        private void CancelDesignerTransaction(bool createNewTransaction)
        {
            this.ultraListViewDesigner.InternalDesignerChangeNotificationsDisabled = false;

            if (this.designerTransaction != null)
            {
                try
                {
                    this.listView.Reset();
                    this.designerTransaction.Cancel();
                }
                catch
                {
                }
                finally
                {
                    this.designerTransaction = null;
                }

            }

            if (createNewTransaction)
            {
                this.CreateDesignerTransaction();
            }

        }
        #endregion //CancelDesignerTransaction

        #region CommitDesignerTransaction
        /// <summary>
        /// Commits the open transaction, clearing IsDirty only if the commit succeeds. Exceptions
        /// are swallowed and the field is cleared either way; a new transaction is opened only on
        /// request.
        /// </summary>
        private void CommitDesignerTransaction(bool createNewTransaction)
        {
            this.ultraListViewDesigner.InternalDesignerChangeNotificationsDisabled = false;

            if (this.designerTransaction != null)
            {
                try
                {
                    this.designerTransaction.Commit();
                    this.IsDirty = false;
                }
                catch
                {
                }
                finally
                {
                    this.designerTransaction = null;
                }

            }

            if (createNewTransaction)
            {
                this.CreateDesignerTransaction();
            }
        }
        #endregion //CommitDesignerTransaction

        #region CreateDesignerTransaction

        /// <summary>
        /// Opens a transaction through the designer host and reports a whole-component change (null
        /// member) on the list view to the change service, then suspends the designer's own
        /// notifications until commit or cancel. Without a designer host, nothing happens.
        /// </summary>
        private void CreateDesignerTransaction()
        {
            try
            {
                IDesignerHost designerHost = this.ultraListViewDesigner.InternalGetService(typeof(IDesignerHost)) as IDesignerHost;

                if (designerHost != null)
                {
                    this.designerTransaction = designerHost.CreateTransaction(SR.GetString("ListViewDesigner_Transaction_UltraGridDesigner"));
                    this.IsDirty = false;

                    IComponentChangeService changeService = this.ultraListViewDesigner.InternalGetService(typeof(IComponentChangeService)) as IComponentChangeService;

                    if (changeService != null)
                    {
                        changeService.OnComponentChanging(this.listView, null);
                        changeService.OnComponentChanged(this.listView, null, null, null);
                    }

                    this.ultraListViewDesigner.InternalDesignerChangeNotificationsDisabled = true;

                }
            }
            catch (System.InvalidOperationException)
            {
                // An InvalidOperationException cancels the transaction created so far and is
                // rethrown to the caller; any other exception is swallowed, leaving the dialog
                // without a transaction.
                if (this.designerTransaction != null)
                {
                    this.designerTransaction.Cancel();
                }
                throw;
            }
            catch 
            {
            }
        }
        #endregion //CreateDesignerTransaction

        #endregion //Transactions

        private void pnlPropertyGridControl_Paint(object sender, PaintEventArgs e)
        {

        }
		#endregion

	}
}
