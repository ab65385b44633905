/*
 * Provides a modal dialog for editing the formula of an IFormulaProvider as text in a rich text
 * box. The user can type, click operator buttons, double-click or press Enter on operand and
 * function tree nodes, drag from those trees, or use the context menu. Each text change queues one
 * deferred compile through BeginInvoke; the compile updates the status box and the hasSyntaxError
 * flag, and OK checks that flag. On Load it builds the alias manager, applies layout saved in the
 * registry, raises OperandInitializing and FunctionInitializing so handlers can exclude items,
 * then fills the trees and menus. On Closing it saves the layout and the tree state for the next
 * instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.Resources;
using Infragistics.Shared;
using Infragistics.Win.CalcEngine;
using Infragistics.Win.UltraWinCalcManager;
using Microsoft.Win32;


namespace Infragistics.Win.UltraWinCalcManager.FormulaBuilder
{
    /// <summary>
    /// Summary description for FormulaBuilderDialog.
    /// </summary>
    public class FormulaBuilderDialog : System.Windows.Forms.Form
	{
		#region Private Members

        private System.Windows.Forms.Panel panel1;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.UltraWinTree.UltraTree operandsTree;
		private Infragistics.Win.UltraWinTree.UltraTree functionsTree;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label FunctionNameLabel;
		private System.Windows.Forms.Label FunctionDescriptionLabel;
		private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
		private Infragistics.Win.Misc.UltraButton OperatorButtonExponent;
		private Infragistics.Win.Misc.UltraButton OperatorButtonCloseParen;
		private Infragistics.Win.Misc.UltraButton OperatorButtonOpenParen;
		private Infragistics.Win.Misc.UltraButton OperatorButtonNotEqual;
		private Infragistics.Win.Misc.UltraButton OperatorButtonLessThan;
		private Infragistics.Win.Misc.UltraButton OperatorButtonGreaterThan;
		private Infragistics.Win.Misc.UltraButton OperatorButtonEquals;
		private Infragistics.Win.Misc.UltraButton OperatorButtonConcatenate;
		private Infragistics.Win.Misc.UltraButton OperatorButtonMultiply;
		private Infragistics.Win.Misc.UltraButton OperatorButtonDivide;
		private Infragistics.Win.Misc.UltraButton OperatorButtonSubtract;
		private Infragistics.Win.Misc.UltraButton OperatorButtonAdd;
		private System.Windows.Forms.RichTextBox formulaRichTextBox;
		private Infragistics.Win.Misc.UltraButton UndoButton;
		private Infragistics.Win.Misc.UltraButton RedoButton;
		private System.Windows.Forms.Panel panel5;
		private Infragistics.Win.Misc.UltraButton OKButton;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.TextBox formulaStatusTextBox;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormulaBuilderDialog_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormulaBuilderDialog_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormulaBuilderDialog_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FormulaBuilderDialog_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.ToolTip toolTip1;
		private Infragistics.Win.Misc.UltraButton OperatorButtonPercent;
		private System.Windows.Forms.ImageList OperandsImageList;
		private System.Windows.Forms.ImageList FunctionsImageList;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraStatusBar1;
		private Infragistics.Win.Misc.UltraButton ClearButton;
		private System.Windows.Forms.Splitter splitterFunctions;
		private System.Windows.Forms.Splitter splitterMain;
		private System.Windows.Forms.Panel panel7;
        private Infragistics.Win.Misc.UltraButton CancelBtn;
		private System.ComponentModel.IContainer components;
		// offline mode mgr
		private IFormulaBuilderInfo designInfo;
		/// <summary>
		/// Never null after construction, because the constructor throws otherwise. It supplies the
		/// calc manager used for compiling, the target reference shown in the status bar, and the
		/// starting formula text.
		/// </summary>
		internal IFormulaProvider formulaProvider;

		/// <summary>
		/// Set when a compile has been queued with BeginInvoke and cleared when CompileFormula
		/// starts. This collapses a burst of TextChanged events into a single compile.
		/// </summary>
		private bool compilePending = false;
		/// <summary>
		/// Created in InitializeUI during Load, so this stays null until the form loads. The drag
		/// handlers read its isDragging flag to tell drags from the operands tree apart from
		/// outside drags.
		/// </summary>
		private OperandTreeDragHelper operandTreeDragHelper;
		/// <summary>
		/// Created in InitializeUI, like the operand helper. Its isDragging flag routes a drop
		/// through InsertFunction instead of inserting plain text.
		/// </summary>
		private FunctionTreeDragHelper functionTreeDragHelper;

		/// <summary>
		/// Result of the most recent compile, and false when the formula is empty. OKButton_Click
		/// reads this field directly, while the HasSyntaxError property compiles again first.
		/// </summary>
		private bool hasSyntaxError ;
        /// <summary>
        /// Becomes true on every text change. InitializeUI resets it after loading the initial
        /// text, so Cancel asks for confirmation only after user edits.
        /// </summary>
        private bool isDirty;
		/// <summary>
		/// These keys must match the UltraTab.Key values assigned in InitializeComponent, or the
		/// tab lookups in InitializeDialogStrings will not find the tabs.
		/// </summary>
		private const string FUNCTION_TAB_KEY = "FunctionsTab";
		private const string OPERANDS_TAB_KEY = "OperandsTab";

		/// <summary>
		/// Subkey under HKEY_CURRENT_USER that holds the saved dialog position, size and splitter
		/// positions.
		/// </summary>
		internal static readonly string DESIGNER_REG_KEY = FormulaUITypeEditor.DESIGNER_REG_KEY + @"\FormulaBuilder";

		/// <summary>
		/// Built on Load from the calc manager's reference tree. It collects the references and
		/// functions that event handlers excluded, and is passed to every populate call.
		/// </summary>
		internal AliasManager aliasManager;

		/// <summary>
		/// Not used by this form itself; it is passed on to each FunctionBuilderDialog that
		/// InsertFunction opens.
		/// </summary>
		private bool showHelpLinks = false;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Runs once, before the first instance is created or any static member is used.
        /// </summary>
        static FormulaBuilderDialog()
		{
			Utilities.ForceNativeMessageFilter( );
		}


        /// <summary>
		/// Constructor for a <see cref="FormulaBuilderDialog"/>.
		/// </summary>
		/// <param name="formulaProvider"><see cref="IFormulaProvider"/> object for which a <see cref="CalcFormula"/> may be created.</param>
		public FormulaBuilderDialog( IFormulaProvider formulaProvider )
            : this(formulaProvider, false)
		{
        }

		/// <summary>
		/// Constructor for a <see cref="FormulaBuilderDialog"/>.
		/// </summary>
		/// <param name="formulaProvider"><see cref="IFormulaProvider"/> object for which a <see cref="CalcFormula"/> may be created.</param>
		/// <param name="showHelpLinks">Boolean parameter that determines if all of the help links should be shown in the Formula Builder.</param>
		public FormulaBuilderDialog(IFormulaProvider formulaProvider, bool showHelpLinks)
        {
			// We need the enclosing cell reference to build the formula relative to.
			if (formulaProvider == null)
				throw new ArgumentNullException(SR.GetString("LE_Exception_0"));

			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			// These fields are set only after InitializeComponent. designInfo stays null if the
			// calc manager does not implement IFormulaBuilderInfo, and Load uses it to get the
			// reference tree and the function list.
			this.showHelpLinks = showHelpLinks;
			this.formulaProvider = formulaProvider;
			this.designInfo = this.formulaProvider.CalcManager as IFormulaBuilderInfo;
        }

		#endregion Constructor

		#region Methods

		#region Protected

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components owns the image lists, the toolbars manager and the tooltip, so disposing
            // it releases them together with the form.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        #endregion //Protected

        #region InitializeComponent
        
        /// <summary>
        /// The operator buttons keep their inserted text in Tag and share one Click handler. The
        /// toolbar tool keys ("Cut", "Copy", "Paste", "Undo", "Redo", "Insert Operand", "Insert
        /// Function") and the status panel keys are the strings that the handlers and
        /// InitializeDialogStrings look up later.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaBuilderDialog));
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool RichTextBoxMenu_PopupMenuTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("RichTextBoxMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool RichTextBoxMenu_Cut = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.UltraWinToolbars.ButtonTool RichTextBoxMenu_Copy = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.UltraWinToolbars.ButtonTool RichTextBoxMenu_Paste = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.UltraWinToolbars.ButtonTool RichTextBoxMenu_Undo = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.UltraWinToolbars.ButtonTool RichTextBoxMenu_Redo = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool RichTextBoxMenu_InsertOperand = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Insert Operand");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool RichTextBoxMenu_InsertFunction = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Insert Function");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Insert Operand");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Insert Function");
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.operandsTree = new Infragistics.Win.UltraWinTree.UltraTree();
			this.OperandsImageList = new System.Windows.Forms.ImageList(this.components);
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.functionsTree = new Infragistics.Win.UltraWinTree.UltraTree();
			this.FunctionsImageList = new System.Windows.Forms.ImageList(this.components);
			this.splitterFunctions = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.FunctionDescriptionLabel = new System.Windows.Forms.Label();
			this.FunctionNameLabel = new System.Windows.Forms.Label();
			this.formulaRichTextBox = new System.Windows.Forms.RichTextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel7 = new System.Windows.Forms.Panel();
			this.OperatorButtonEquals = new Infragistics.Win.Misc.UltraButton();
			this.RedoButton = new Infragistics.Win.Misc.UltraButton();
			this.UndoButton = new Infragistics.Win.Misc.UltraButton();
			this.OperatorButtonExponent = new Infragistics.Win.Misc.UltraButton();
			this.OperatorButtonMultiply = new Infragistics.Win.Misc.UltraButton();
			this.OperatorButtonOpenParen = new Infragistics.Win.Misc.UltraButton();
			this.OperatorButtonPercent = new Infragistics.Win.Misc.UltraButton();
			this.OperatorButtonSubtract = new Infragistics.Win.Misc.UltraButton();
			this.OperatorButtonNotEqual = new Infragistics.Win.Misc.UltraButton();
			this.ClearButton = new Infragistics.Win.Misc.UltraButton();
			this.OperatorButtonConcatenate = new Infragistics.Win.Misc.UltraButton();
			this.OperatorButtonGreaterThan = new Infragistics.Win.Misc.UltraButton();
			this.OperatorButtonCloseParen = new Infragistics.Win.Misc.UltraButton();
			this.OperatorButtonAdd = new Infragistics.Win.Misc.UltraButton();
			this.OperatorButtonLessThan = new Infragistics.Win.Misc.UltraButton();
			this.OperatorButtonDivide = new Infragistics.Win.Misc.UltraButton();
			this.panel6 = new System.Windows.Forms.Panel();
			this.formulaStatusTextBox = new System.Windows.Forms.TextBox();
			this.panel5 = new System.Windows.Forms.Panel();
			this.OKButton = new Infragistics.Win.Misc.UltraButton();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.splitterMain = new System.Windows.Forms.Splitter();
			this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.ultraStatusBar1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.operandsTree)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.functionsTree)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel7.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.operandsTree);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(180, 245);
			// 
			// operandsTree
			// 
			this.operandsTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.operandsTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.operandsTree.ImageList = this.OperandsImageList;
			this.operandsTree.Name = "operandsTree";
			this.operandsTree.Size = new System.Drawing.Size(180, 245);
			this.operandsTree.TabIndex = 0;
			this.operandsTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.operandsTree_KeyDown);
			this.operandsTree.DoubleClick += new System.EventHandler(this.OperandsTree_DoubleClick);
			// 
			// OperandsImageList
			// 
			this.OperandsImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.OperandsImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.OperandsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("OperandsImageList.ImageStream")));
			this.OperandsImageList.TransparentColor = System.Drawing.Color.White;
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.functionsTree);
			this.ultraTabPageControl2.Controls.Add(this.splitterFunctions);
			this.ultraTabPageControl2.Controls.Add(this.panel2);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(180, 245);
			// 
			// functionsTree
			// 
			this.functionsTree.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.functionsTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.functionsTree.ImageList = this.FunctionsImageList;
			this.functionsTree.Name = "functionsTree";
			this.functionsTree.Size = new System.Drawing.Size(180, 170);
			this.functionsTree.TabIndex = 1;
			this.functionsTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.functionsTree_KeyDown);
			this.functionsTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.functionsTree_AfterSelect);
			this.functionsTree.DoubleClick += new System.EventHandler(this.functionsTree_DoubleClick);
			// 
			// FunctionsImageList
			// 
			this.FunctionsImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.FunctionsImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.FunctionsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("FunctionsImageList.ImageStream")));
			this.FunctionsImageList.TransparentColor = System.Drawing.Color.White;
			// 
			// splitterFunctions
			// 
			this.splitterFunctions.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitterFunctions.Location = new System.Drawing.Point(0, 170);
			this.splitterFunctions.Name = "splitterFunctions";
			this.splitterFunctions.Size = new System.Drawing.Size(180, 3);
			this.splitterFunctions.TabIndex = 15;
			this.splitterFunctions.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.FunctionDescriptionLabel);
			this.panel2.Controls.Add(this.FunctionNameLabel);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 173);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(180, 72);
			this.panel2.TabIndex = 14;
			// 
			// FunctionDescriptionLabel
			// 
			this.FunctionDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FunctionDescriptionLabel.Location = new System.Drawing.Point(0, 16);
			this.FunctionDescriptionLabel.Name = "FunctionDescriptionLabel";
			this.FunctionDescriptionLabel.Size = new System.Drawing.Size(180, 56);
			this.FunctionDescriptionLabel.TabIndex = 13;
			this.FunctionDescriptionLabel.Text = "Function Description";
			// 
			// FunctionNameLabel
			// 
			this.FunctionNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.FunctionNameLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FunctionNameLabel.Name = "FunctionNameLabel";
			this.FunctionNameLabel.Size = new System.Drawing.Size(180, 16);
			this.FunctionNameLabel.TabIndex = 12;
			this.FunctionNameLabel.Text = "Function Name";
			// 
			// formulaRichTextBox
			// 
			this.formulaRichTextBox.AcceptsTab = true;
			this.formulaRichTextBox.AllowDrop = true;
			this.ultraToolbarsManager1.SetContextMenuUltra(this.formulaRichTextBox, "RichTextBoxMenu");
			this.formulaRichTextBox.DetectUrls = false;
			this.formulaRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.formulaRichTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.formulaRichTextBox.HideSelection = false;
			this.formulaRichTextBox.Name = "formulaRichTextBox";
			this.formulaRichTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
			this.formulaRichTextBox.ShowSelectionMargin = true;
			this.formulaRichTextBox.Size = new System.Drawing.Size(561, 147);
			this.formulaRichTextBox.TabIndex = 10;
			this.formulaRichTextBox.Text = "product(quantity, price)";
			this.formulaRichTextBox.WordWrap = false;
			this.formulaRichTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.formulaRichTextBox_KeyDown);
			this.formulaRichTextBox.DragOver += new System.Windows.Forms.DragEventHandler(this.formulaRichTextBox_DragEnter);
			this.formulaRichTextBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.formulaRichTextBox_DragDrop);
			this.formulaRichTextBox.TextChanged += new System.EventHandler(this.formulaRichTextBox_TextChanged);
			this.formulaRichTextBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.formulaRichTextBox_DragEnter);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.splitterMain);
			this.panel1.Controls.Add(this.ultraTabControl1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 23);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(752, 271);
			this.panel1.TabIndex = 12;
			// 
			// panel3
			// 
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel3.Controls.Add(this.panel4);
			this.panel3.Controls.Add(this.panel6);
			this.panel3.Controls.Add(this.panel5);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(187, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(565, 271);
			this.panel3.TabIndex = 13;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.formulaRichTextBox);
			this.panel4.Controls.Add(this.panel7);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(561, 171);
			this.panel4.TabIndex = 26;
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.OperatorButtonEquals);
			this.panel7.Controls.Add(this.RedoButton);
			this.panel7.Controls.Add(this.UndoButton);
			this.panel7.Controls.Add(this.OperatorButtonExponent);
			this.panel7.Controls.Add(this.OperatorButtonMultiply);
			this.panel7.Controls.Add(this.OperatorButtonOpenParen);
			this.panel7.Controls.Add(this.OperatorButtonPercent);
			this.panel7.Controls.Add(this.OperatorButtonSubtract);
			this.panel7.Controls.Add(this.OperatorButtonNotEqual);
			this.panel7.Controls.Add(this.ClearButton);
			this.panel7.Controls.Add(this.OperatorButtonConcatenate);
			this.panel7.Controls.Add(this.OperatorButtonGreaterThan);
			this.panel7.Controls.Add(this.OperatorButtonCloseParen);
			this.panel7.Controls.Add(this.OperatorButtonAdd);
			this.panel7.Controls.Add(this.OperatorButtonLessThan);
			this.panel7.Controls.Add(this.OperatorButtonDivide);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel7.Location = new System.Drawing.Point(0, 147);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(561, 24);
			this.panel7.TabIndex = 29;
			// 
			// OperatorButtonEquals
			// 
			this.OperatorButtonEquals.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonEquals.Location = new System.Drawing.Point(152, 0);
			this.OperatorButtonEquals.Name = "OperatorButtonEquals";
			this.OperatorButtonEquals.Size = new System.Drawing.Size(16, 23);
			this.OperatorButtonEquals.TabIndex = 16;
			this.OperatorButtonEquals.Tag = "=";
			this.OperatorButtonEquals.Text = "=";
			this.OperatorButtonEquals.UseMnemonic = false;
			this.OperatorButtonEquals.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// RedoButton
			// 
			this.RedoButton.Location = new System.Drawing.Point(464, 0);
			this.RedoButton.Name = "RedoButton";
			this.RedoButton.Size = new System.Drawing.Size(88, 23);
			this.RedoButton.TabIndex = 27;
			this.RedoButton.Text = "Redo";
			this.RedoButton.Click += new System.EventHandler(this.RedoButton_Click);
			// 
			// UndoButton
			// 
			this.UndoButton.Location = new System.Drawing.Point(376, 0);
			this.UndoButton.Name = "UndoButton";
			this.UndoButton.Size = new System.Drawing.Size(88, 23);
			this.UndoButton.TabIndex = 25;
			this.UndoButton.Text = "Undo";
			this.UndoButton.Click += new System.EventHandler(this.UndoButton_Click);
			// 
			// OperatorButtonExponent
			// 
			this.OperatorButtonExponent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonExponent.Location = new System.Drawing.Point(72, 0);
			this.OperatorButtonExponent.Name = "OperatorButtonExponent";
			this.OperatorButtonExponent.Size = new System.Drawing.Size(16, 23);
			this.OperatorButtonExponent.TabIndex = 24;
			this.OperatorButtonExponent.Tag = "^";
			this.OperatorButtonExponent.Text = "^";
			this.OperatorButtonExponent.UseMnemonic = false;
			this.OperatorButtonExponent.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// OperatorButtonMultiply
			// 
			this.OperatorButtonMultiply.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonMultiply.Location = new System.Drawing.Point(48, 0);
			this.OperatorButtonMultiply.Name = "OperatorButtonMultiply";
			this.OperatorButtonMultiply.Size = new System.Drawing.Size(16, 23);
			this.OperatorButtonMultiply.TabIndex = 14;
			this.OperatorButtonMultiply.Tag = "*";
			this.OperatorButtonMultiply.Text = "*";
			this.OperatorButtonMultiply.UseMnemonic = false;
			this.OperatorButtonMultiply.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// OperatorButtonOpenParen
			// 
			this.OperatorButtonOpenParen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonOpenParen.Location = new System.Drawing.Point(240, 0);
			this.OperatorButtonOpenParen.Name = "OperatorButtonOpenParen";
			this.OperatorButtonOpenParen.Size = new System.Drawing.Size(16, 23);
			this.OperatorButtonOpenParen.TabIndex = 20;
			this.OperatorButtonOpenParen.Tag = "(";
			this.OperatorButtonOpenParen.Text = "(";
			this.OperatorButtonOpenParen.UseMnemonic = false;
			this.OperatorButtonOpenParen.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// OperatorButtonPercent
			// 
			this.OperatorButtonPercent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonPercent.Location = new System.Drawing.Point(88, 0);
			this.OperatorButtonPercent.Name = "OperatorButtonPercent";
			this.OperatorButtonPercent.Size = new System.Drawing.Size(24, 23);
			this.OperatorButtonPercent.TabIndex = 23;
			this.OperatorButtonPercent.Tag = "%";
			this.OperatorButtonPercent.Text = "%";
			this.OperatorButtonPercent.UseMnemonic = false;
			this.OperatorButtonPercent.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// OperatorButtonSubtract
			// 
			this.OperatorButtonSubtract.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonSubtract.Location = new System.Drawing.Point(16, 0);
			this.OperatorButtonSubtract.Name = "OperatorButtonSubtract";
			this.OperatorButtonSubtract.Size = new System.Drawing.Size(16, 23);
			this.OperatorButtonSubtract.TabIndex = 12;
			this.OperatorButtonSubtract.Tag = "-";
			this.OperatorButtonSubtract.Text = "-";
			this.OperatorButtonSubtract.UseMnemonic = false;
			this.OperatorButtonSubtract.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// OperatorButtonNotEqual
			// 
			this.OperatorButtonNotEqual.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonNotEqual.Location = new System.Drawing.Point(200, 0);
			this.OperatorButtonNotEqual.Name = "OperatorButtonNotEqual";
			this.OperatorButtonNotEqual.Size = new System.Drawing.Size(32, 23);
			this.OperatorButtonNotEqual.TabIndex = 19;
			this.OperatorButtonNotEqual.Tag = "<>";
			this.OperatorButtonNotEqual.Text = "<>";
			this.OperatorButtonNotEqual.UseMnemonic = false;
			this.OperatorButtonNotEqual.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// ClearButton
			// 
			this.ClearButton.Location = new System.Drawing.Point(288, 0);
			this.ClearButton.Name = "ClearButton";
			this.ClearButton.Size = new System.Drawing.Size(88, 23);
			this.ClearButton.TabIndex = 28;
			this.ClearButton.Text = "Clear";
			this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
			// 
			// OperatorButtonConcatenate
			// 
			this.OperatorButtonConcatenate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonConcatenate.Location = new System.Drawing.Point(120, 0);
			this.OperatorButtonConcatenate.Name = "OperatorButtonConcatenate";
			this.OperatorButtonConcatenate.Size = new System.Drawing.Size(24, 23);
			this.OperatorButtonConcatenate.TabIndex = 15;
			this.OperatorButtonConcatenate.Tag = "&";
			this.OperatorButtonConcatenate.Text = "&";
			this.OperatorButtonConcatenate.UseMnemonic = false;
			this.OperatorButtonConcatenate.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// OperatorButtonGreaterThan
			// 
			this.OperatorButtonGreaterThan.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonGreaterThan.Location = new System.Drawing.Point(168, 0);
			this.OperatorButtonGreaterThan.Name = "OperatorButtonGreaterThan";
			this.OperatorButtonGreaterThan.Size = new System.Drawing.Size(16, 23);
			this.OperatorButtonGreaterThan.TabIndex = 17;
			this.OperatorButtonGreaterThan.Tag = ">";
			this.OperatorButtonGreaterThan.Text = ">";
			this.OperatorButtonGreaterThan.UseMnemonic = false;
			this.OperatorButtonGreaterThan.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// OperatorButtonCloseParen
			// 
			this.OperatorButtonCloseParen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonCloseParen.Location = new System.Drawing.Point(256, 0);
			this.OperatorButtonCloseParen.Name = "OperatorButtonCloseParen";
			this.OperatorButtonCloseParen.Size = new System.Drawing.Size(16, 23);
			this.OperatorButtonCloseParen.TabIndex = 21;
			this.OperatorButtonCloseParen.Tag = ")";
			this.OperatorButtonCloseParen.Text = ")";
			this.OperatorButtonCloseParen.UseMnemonic = false;
			this.OperatorButtonCloseParen.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// OperatorButtonAdd
			// 
			this.OperatorButtonAdd.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonAdd.Name = "OperatorButtonAdd";
			this.OperatorButtonAdd.Size = new System.Drawing.Size(16, 23);
			this.OperatorButtonAdd.TabIndex = 11;
			this.OperatorButtonAdd.Tag = "+";
			this.OperatorButtonAdd.Text = "+";
			this.OperatorButtonAdd.UseMnemonic = false;
			this.OperatorButtonAdd.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// OperatorButtonLessThan
			// 
			this.OperatorButtonLessThan.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonLessThan.Location = new System.Drawing.Point(184, 0);
			this.OperatorButtonLessThan.Name = "OperatorButtonLessThan";
			this.OperatorButtonLessThan.Size = new System.Drawing.Size(16, 23);
			this.OperatorButtonLessThan.TabIndex = 18;
			this.OperatorButtonLessThan.Tag = "<";
			this.OperatorButtonLessThan.Text = "<";
			this.OperatorButtonLessThan.UseMnemonic = false;
			this.OperatorButtonLessThan.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// OperatorButtonDivide
			// 
			this.OperatorButtonDivide.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.OperatorButtonDivide.Location = new System.Drawing.Point(32, 0);
			this.OperatorButtonDivide.Name = "OperatorButtonDivide";
			this.OperatorButtonDivide.Size = new System.Drawing.Size(16, 23);
			this.OperatorButtonDivide.TabIndex = 13;
			this.OperatorButtonDivide.Tag = "/";
			this.OperatorButtonDivide.Text = "/";
			this.OperatorButtonDivide.UseMnemonic = false;
			this.OperatorButtonDivide.Click += new System.EventHandler(this.OperatorButton_Click);
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.formulaStatusTextBox);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.panel6.Location = new System.Drawing.Point(0, 171);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(561, 72);
			this.panel6.TabIndex = 28;
			// 
			// formulaStatusTextBox
			// 
			this.formulaStatusTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.formulaStatusTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.formulaStatusTextBox.Multiline = true;
			this.formulaStatusTextBox.Name = "formulaStatusTextBox";
			this.formulaStatusTextBox.ReadOnly = true;
			this.formulaStatusTextBox.Size = new System.Drawing.Size(561, 72);
			this.formulaStatusTextBox.TabIndex = 0;
			this.formulaStatusTextBox.Text = "";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.OKButton);
			this.panel5.Controls.Add(this.CancelBtn);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel5.Location = new System.Drawing.Point(0, 243);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(561, 24);
			this.panel5.TabIndex = 27;
			// 
			// OKButton
			// 
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.Location = new System.Drawing.Point(344, 0);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(104, 23);
			this.OKButton.TabIndex = 26;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelBtn.Location = new System.Drawing.Point(456, 0);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(104, 23);
			this.CancelBtn.TabIndex = 25;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// splitterMain
			// 
			this.splitterMain.Location = new System.Drawing.Point(184, 0);
			this.splitterMain.Name = "splitterMain";
			this.splitterMain.Size = new System.Drawing.Size(3, 271);
			this.splitterMain.TabIndex = 13;
			this.splitterMain.TabStop = false;
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
			this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Left;
			this.ultraTabControl1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTabControl1.Size = new System.Drawing.Size(184, 271);
			this.ultraTabControl1.TabIndex = 12;
			appearance1.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance1.Image")));
			ultraTab1.Appearance = appearance1;
			ultraTab1.Key = "OperandsTab";
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "Operands";
			appearance2.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance2.Image")));
			ultraTab2.Appearance = appearance2;
			ultraTab2.Key = "FunctionsTab";
			ultraTab2.TabPage = this.ultraTabPageControl2;
			ultraTab2.Text = "Functions";
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
																									   ultraTab1,
																									   ultraTab2});
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(180, 245);
			// 
			// ultraToolbarsManager1
			// 
			this.ultraToolbarsManager1.DesignerFlags = 0;
			this.ultraToolbarsManager1.DockWithinContainer = this;
			this.ultraToolbarsManager1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
			RichTextBoxMenu_PopupMenuTool.SharedProps.Caption = "RichTextBoxMenu";
			RichTextBoxMenu_Undo.InstanceProps.IsFirstInGroup = true;
			RichTextBoxMenu_InsertOperand.InstanceProps.IsFirstInGroup = true;
			RichTextBoxMenu_PopupMenuTool.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																											 RichTextBoxMenu_Cut,
																											 RichTextBoxMenu_Copy,
																											 RichTextBoxMenu_Paste,
																											 RichTextBoxMenu_Undo,
																											 RichTextBoxMenu_Redo,
																											 RichTextBoxMenu_InsertOperand,
																											 RichTextBoxMenu_InsertFunction});
			appearance3.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance3.Image")));
			ButtonTool1.SharedProps.AppearancesSmall.Appearance = appearance3;
			ButtonTool1.SharedProps.Caption = "Cu&t";
			ButtonTool1.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			appearance4.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance4.Image")));
			ButtonTool2.SharedProps.AppearancesSmall.Appearance = appearance4;
			ButtonTool2.SharedProps.Caption = "&Copy";
			ButtonTool2.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			appearance5.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance5.Image")));
			ButtonTool3.SharedProps.AppearancesSmall.Appearance = appearance5;
			ButtonTool3.SharedProps.Caption = "&Paste";
			ButtonTool3.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			PopupMenuTool1.SharedProps.Caption = "Insert Operand";
			PopupMenuTool2.SharedProps.Caption = "Insert Function";
			appearance6.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance6.Image")));
			ButtonTool4.SharedProps.AppearancesSmall.Appearance = appearance6;
			ButtonTool4.SharedProps.Caption = "Undo";
			ButtonTool4.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			appearance7.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance7.Image")));
			ButtonTool5.SharedProps.AppearancesSmall.Appearance = appearance7;
			ButtonTool5.SharedProps.Caption = "Redo";
			ButtonTool5.SharedProps.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																										   RichTextBoxMenu_PopupMenuTool,
																										   ButtonTool1,
																										   ButtonTool2,
																										   ButtonTool3,
																										   PopupMenuTool1,
																										   PopupMenuTool2,
																										   ButtonTool4,
																										   ButtonTool5});
			this.ultraToolbarsManager1.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolDropdown);
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			// 
			// _FormulaBuilderDialog_Toolbars_Dock_Area_Left
			// 
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 23);
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Left.Name = "_FormulaBuilderDialog_Toolbars_Dock_Area_Left";
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 271);
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _FormulaBuilderDialog_Toolbars_Dock_Area_Right
			// 
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(752, 23);
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Right.Name = "_FormulaBuilderDialog_Toolbars_Dock_Area_Right";
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 271);
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _FormulaBuilderDialog_Toolbars_Dock_Area_Top
			// 
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 23);
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Top.Name = "_FormulaBuilderDialog_Toolbars_Dock_Area_Top";
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(752, 0);
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _FormulaBuilderDialog_Toolbars_Dock_Area_Bottom
			// 
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 294);
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Bottom.Name = "_FormulaBuilderDialog_Toolbars_Dock_Area_Bottom";
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(752, 0);
			this._FormulaBuilderDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// ultraStatusBar1
			// 
			this.ultraStatusBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.ultraStatusBar1.Name = "ultraStatusBar1";
			ultraStatusPanel1.Key = "FormulaTarget";
			ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
			ultraStatusPanel2.Control = this.formulaRichTextBox;
			ultraStatusPanel2.Key = "RichTextBoxPosition";
			ultraStatusPanel2.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Text;
			this.ultraStatusBar1.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
																											  ultraStatusPanel1,
																											  ultraStatusPanel2});
			this.ultraStatusBar1.ResizeStyle = Infragistics.Win.UltraWinStatusBar.ResizeStyle.None;
			this.ultraStatusBar1.Size = new System.Drawing.Size(752, 23);
			this.ultraStatusBar1.SizeGripVisible = Infragistics.Win.DefaultableBoolean.False;
			this.ultraStatusBar1.TabIndex = 17;
			this.ultraStatusBar1.Text = "ultraStatusBar1";
			this.ultraStatusBar1.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2000;
			this.ultraStatusBar1.WrapText = false;
			// 
			// FormulaBuilderDialog
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(752, 294);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this._FormulaBuilderDialog_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._FormulaBuilderDialog_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._FormulaBuilderDialog_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._FormulaBuilderDialog_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this.ultraStatusBar1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MinimizeBox = false;
			this.Name = "FormulaBuilderDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Formula Builder";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormulaBuilderDialog_Closing);
			this.Load += new System.EventHandler(this.FormulaBuilderDialog_Load);
			this.ultraTabPageControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.operandsTree)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.functionsTree)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			this.ResumeLayout(false);

		}
		
		#endregion //InitializeComponent

		#region Public Properties

		/// <summary>
		/// Returns the edited formula.
		/// </summary>
		/// <value>A formula string</value>
		public string Formula
		{
			get
			{
				// Reads the control's text through NativeWindowMethods rather than the Text
				// property. It then turns each "\r" into "\r\n" and trims the ends. For example,
				// "a\rb\r" becomes "a\r\nb\r\n" and then "a\r\nb".
				string formula = NativeWindowMethods.GetText(formulaRichTextBox);
				//this allows formulas to be compatible with Windows XP Filter in OM
				// this is not ideal - perhaps the filter should include case
				// where a formula ends with "\r"
				formula = formula.Replace("\r","\r\n");

				// Trim any leading or trailing space characters
				// since RTB sometimes add empty rows
				formula = formula.Trim();

				return formula;
			}
		}

		/// <summary>
		/// Returns true if <see cref="Formula"/> has a syntax error.
		/// </summary>
		public bool HasSyntaxError
		{
			// Compiles synchronously first, so the result matches the current text even when a
			// deferred compile is still waiting in the message queue.
			get
			{
				// Make sure that we compile the current formula content before
				// returning the status of <see cref="hasSyntaxError"/>.
				CompileFormula();
				return this.hasSyntaxError;
			}
		}

		#endregion Public Properties

		#region OffLine Helper Methods

		private void FormulaBuilderDialog_Load( object sender, System.EventArgs e )
		{
			// The alias manager has to exist before InitializeUI, because building the alias
			// tables and filling the trees and menus both depend on it.
			this.aliasManager = new AliasManager(this.designInfo.GetReferenceTree());

			this.ApplySettingsFromRegistry();

			// Finish Initializing the UI.
			this.InitializeUI();
		}

		private void FormulaBuilderDialog_Closing( object sender, CancelEventArgs e )
		{
			// Save settings to registry
			this.SaveSettingsToRegistry();
			// Runs for every way the dialog closes, including the Close calls from OK and Cancel.
			// The tree state goes into static managers on FormulaUITypeEditor, which later dialog
			// instances share.
			this.StoreTreeSettings();
		}

		private void functionsTree_AfterSelect( object sender, Infragistics.Win.UltraWinTree.SelectEventArgs e )
		{
			// Uses the active node. Category nodes whose Tag is not an UltraCalcFunction clear
			// both labels instead of showing stale text.
			Infragistics.Win.UltraWinTree.UltraTree tree = sender as Infragistics.Win.UltraWinTree.UltraTree;
			UltraCalcFunction function = tree.ActiveNode.Tag as UltraCalcFunction;

			if ( function == null )
			{
				this.FunctionNameLabel.Text = string.Empty;
				this.FunctionDescriptionLabel.Text = string.Empty;
				return;
			}

			this.FunctionNameLabel.Text = function.Name;
			this.FunctionDescriptionLabel.Text = function.Description;
		}

		private void functionsTree_DoubleClick( object sender, System.EventArgs e )
		{
			Infragistics.Win.UltraWinTree.UltraTree tree = sender as Infragistics.Win.UltraWinTree.UltraTree;
			// Finds the node under the mouse from the last UI element entered, not from the
			// selection. A double-click on a spot without a function node therefore does nothing.
			Infragistics.Win.UltraWinTree.UltraTreeNode node = tree.UIElement.LastElementEntered.GetContext( typeof(Infragistics.Win.UltraWinTree.UltraTreeNode)) as Infragistics.Win.UltraWinTree.UltraTreeNode;

			if ( node == null )
			{
				return;
			}

			UltraCalcFunction function = node.Tag as UltraCalcFunction;

			if ( function == null )
			{
				return;
			}

			// Insert the function into the formula
			this.InsertFunction( function );
		}

		private void functionsTree_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e  )
		{
			if ( e.KeyCode == Keys.Enter )
			{
				Infragistics.Win.UltraWinTree.UltraTree tree = sender as Infragistics.Win.UltraWinTree.UltraTree;

				if ( tree.SelectedNodes.Count == 0 )
					return;

				Infragistics.Win.UltraWinTree.UltraTreeNode node = tree.SelectedNodes[0];

				if ( node == null )
				{
					return;
				}

				// Reads the first selected node of functionsTree through GetSelectedFunction. The
				// node fetched just above only serves as the null check.
				UltraCalcFunction function = this.GetSelectedFunction();

				if ( function == null )
				{
					return;
				}

				// Insert the function into the formula
				this.InsertFunction( function );
			}
		}

		private void OperandsTree_DoubleClick( object sender, System.EventArgs e )
		{
			Infragistics.Win.UltraWinTree.UltraTree tree = sender as Infragistics.Win.UltraWinTree.UltraTree;
			// Only ReferenceTreeNode nodes insert text. Other node types fail the cast, and the
			// handler returns without changes.
			ReferenceTreeNode node = tree.UIElement.LastElementEntered.GetContext( typeof(Infragistics.Win.UltraWinTree.UltraTreeNode)) as ReferenceTreeNode;

			if ( node == null )
			{
				return;
			}
			
			// Insert this reference relative name into the Text box.
			this.InsertReferenceNameIntoFormula( node.RelativeName );
		}

		private void operandsTree_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e  )
		{
			if ( e.KeyCode == Keys.Enter )
			{
				Infragistics.Win.UltraWinTree.UltraTree tree = sender as Infragistics.Win.UltraWinTree.UltraTree;

				if ( tree.SelectedNodes.Count == 0 )
					return;

				ReferenceTreeNode node = tree.SelectedNodes[0] as ReferenceTreeNode;

				if ( node == null )
				{
					return;
				}

				// Insert this reference relative name into the Text box.
				this.InsertReferenceNameIntoFormula( node.RelativeName );
				// Marks the Enter key as handled once an operand has been inserted. Enter on a
				// non-reference node is left unhandled.
				e.Handled = true;
			}
		}

		private void OperatorButton_Click( object sender, System.EventArgs e )
		{
			// Operators normally get a space on each side. The checks below remove a space where
			// it would split a two-character operator or repeat an existing space.
			bool operatorRequiresSpaceBefore = true;
			bool operatorRequiresSpaceAfter = true;

			Infragistics.Win.Misc.UltraButton button = sender as Infragistics.Win.Misc.UltraButton;
			string text = button.Tag.ToString();

			char lastChar = this.GetLastChar();

			// '\0' means the caret is at the start of the text, so no earlier character can join
			// with the operator and a leading space is added.
			if ( lastChar != '\0' )
			{
				if ( lastChar == '<' )
				{
					// Joins "<" with a following "=" or ">" so the text reads "<=" or "<>" instead
					// of "< =". Likewise ">" followed by "=" gives ">=".
					if ( text == "=" || text == ">" )
					{
						operatorRequiresSpaceBefore = false;
					}
				}
				else if ( lastChar == '>' && text == "=" )
				{
					operatorRequiresSpaceBefore = false;
				}
				else if ( lastChar == ' ' )
				{
					operatorRequiresSpaceBefore = false;
				}
			}

			char nextChar = this.GetNextChar();

			// "<" and ">" get no trailing space so that a later "=" or ">" click can join them.
			// For example, clicking "<" after "a" gives " <", and clicking "=" next gives " <="
			// followed by a space.
			if ( text == "<" || text == ">" )
			{
				operatorRequiresSpaceAfter = false;
			}
			else if ( nextChar == ' ' )
			{
				operatorRequiresSpaceAfter = false;
			}

			string prefix = operatorRequiresSpaceBefore ? " " : string.Empty;
			string suffix = operatorRequiresSpaceAfter ? " " : string.Empty;

			// Assigning SelectedText replaces any selected text, or inserts at the caret when
			// nothing is selected.
			this.formulaRichTextBox.SelectedText = prefix + text + suffix;
			this.formulaRichTextBox.Focus();
		}

		private void UndoButton_Click(object sender, System.EventArgs e)
		{
			// perform the undo
			this.formulaRichTextBox.Undo();

			// The enabled states are refreshed after the call because Undo and Redo change what
			// CanUndo and CanRedo report.
			this.VerifyButtonEnabledStates();
		}

		private void RedoButton_Click(object sender, System.EventArgs e)
		{
			// perform the redo
			this.formulaRichTextBox.Redo();

			this.VerifyButtonEnabledStates();
		}

		private void ClearButton_Click(object sender, System.EventArgs e)
		{
			// clear text in the formula text box
			this.formulaRichTextBox.Clear();

			this.VerifyButtonEnabledStates();
		}

		private void formulaRichTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// if a compile is not pending, invoke the compile after current execution completes (i.e. BeginInvoke instead of Invoke)
			if (!this.compilePending)
			{
				this.compilePending = true;
				// BeginInvoke posts the compile to the message queue, so it runs after the current
				// edit finishes and sees the final text of a multi-step change.
				this.BeginInvoke( new MethodInvoker( this.CompileFormula ) );
			}	

			// The Undo and Redo buttons are refreshed on every change, so edits made through any
			// path keep them in step with the rich text box.
			System.Windows.Forms.RichTextBox textbox = sender as System.Windows.Forms.RichTextBox;

			// happens after an undo - not sure why
			this.UndoButton.Enabled = textbox.CanUndo;

			// happens after a Redo - not sure why
			this.RedoButton.Enabled = textbox.CanRedo;

			this.isDirty = true;
		}

		/// <summary>
		/// Also wired to DragOver, so the effect is re-evaluated as the cursor moves. Data without
		/// a text format is refused. Drags from either tree show Copy, and all other text drags
		/// show Move.
		/// </summary>
		private void formulaRichTextBox_DragEnter( object sender, System.Windows.Forms.DragEventArgs e )
		{
			// We only support text
			bool textPresent = e.Data.GetDataPresent( DataFormats.Text );

			if ( ! textPresent )
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			string text = e.Data.GetData( DataFormats.Text ) as string;

			// If the drag is coming from an internal source, i.e. one of these two trees, then Copy (do not move)
			if ( this.functionTreeDragHelper.isDragging || this.operandTreeDragHelper.isDragging )
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.Move;
			}
		}

		private void formulaRichTextBox_DragDrop( object sender, System.Windows.Forms.DragEventArgs e )
		{
			// Starts as Move. The tree branches below set it to None, so the source is not asked
			// to delete anything and the text is inserted by this handler instead.
			e.Effect = DragDropEffects.Move;						// "move" in place of "copy" to avoid drag image from being hidden behind the cursor image

			string text = e.Data.GetData( DataFormats.Text ) as string;

			// functions are "copied" (text is inserted) while references to references are "moved" (text is moved by cut/paste)

			// If the drag operation is coming from the Function Tree.
			if ( this.functionTreeDragHelper.isDragging )
			{
				// Cancel the regular Move (deletion of the original text)
				//
				e.Effect = DragDropEffects.None;
				// A function drop inserts the function selected in the tree rather than the
				// dragged text, so it goes through the same builder dialog as a double-click.
				UltraCalcFunction function = this.GetSelectedFunction();

				if ( function == null )
				{
					return;
				}

				// Insert the function into the formula
				this.InsertFunction( function );
				this.functionTreeDragHelper.isDragging = false;

			}
			else if ( this.operandTreeDragHelper.isDragging )
			{
				// Cancel the regular Move (deletion of the original text)
				//
				e.Effect = DragDropEffects.None;

				// An operand drop wraps the dragged text in brackets with spaces, just as a
				// double-click does.
				this.InsertReferenceNameIntoFormula( text );
				this.operandTreeDragHelper.isDragging = false;
			}
		}

		#region formulaRichTextBox_KeyDown

		// Added KeyDown event handler to the rictextbox to be able to process
		// ctrl+v, ctrl+c, ctrl+x key strokes ourselves.
		//
		private void formulaRichTextBox_KeyDown( object sender, KeyEventArgs e )
		{
			// Ctrl+V, Ctrl+C and Ctrl+X are suppressed in the rich text box. The toolbar tools
			// defined with those shortcuts route to the Cut, Copy and Paste methods, which move
			// only plain text.
			if ( e.Control )
			{
				// Handle cut, copy, and paste through our own mechanism outside of the
				// rich text box.
				//
				if ( Keys.V == e.KeyCode || Keys.C == e.KeyCode || Keys.X == e.KeyCode )
				{
					e.Handled = true;
					return;
				}
			}

			// Paste if the user hit on the shift+insert keys.
			//
			if ( e.Shift && Keys.Insert == e.KeyCode )
			{
				// Shift+Insert goes through Paste as well, so it inserts only string data from the
				// clipboard.
				this.Paste( );
				e.Handled = true;
			}
		}

		#endregion // formulaRichTextBox_KeyDown

		private void ultraToolbarsManager1_BeforeToolDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e)
		{
			Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsMgr = sender as Infragistics.Win.UltraWinToolbars.UltraToolbarsManager;
			
			// Only the context menu's own dropdown is handled. Its tools are enabled just before
			// it opens, based on the current undo/redo state and whether any text is selected.
			switch ( e.Tool.Key )
			{
				case "RichTextBoxMenu":
					// Check if we can undo
					toolbarsMgr.Tools[ "Undo" ].SharedProps.Enabled = this.formulaRichTextBox.CanUndo;

					// Check if we can redo
					toolbarsMgr.Tools[ "Redo" ].SharedProps.Enabled = this.formulaRichTextBox.CanRedo;

					// Enable/Disable any tools based on whether there is any selected text. If no text
					// is selected, we will disable the relevant editing functions ( Cut, Copy ) since
					// those functions only can be done if text is selected.
					toolbarsMgr.Tools[ "Cut" ].SharedProps.Enabled = this.formulaRichTextBox.SelectedText.Length > 0;
					toolbarsMgr.Tools[ "Copy" ].SharedProps.Enabled = this.formulaRichTextBox.SelectedText.Length > 0;

					break;
			}
		}

		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// check if the tool is an operand
			// NOTE: assumes that the called function will manipulate the operand value appropriately
			if (e.Tool.Key.StartsWith("Operand:"))
			{
				// Tools whose key starts with "Operand:" hold the reference name in
				// SharedProps.Tag. Tools whose key starts with "Function:" hold the
				// UltraCalcFunction itself, which the cast below depends on.
				this.InsertReferenceNameIntoFormula(e.Tool.SharedProps.Tag.ToString());
			}
			// check if the tool is a function
			else if (e.Tool.Key.StartsWith("Function:"))
			{
				// NOTE: assumes that the called function will manipulate the function value appropriately
				this.InsertFunction((UltraCalcFunction)e.Tool.SharedProps.Tag);
			}
			else
			{
				switch( e.Tool.Key )
				{
					case ( "Cut" ):
						this.Cut( );
						break;

					case ( "Copy" ):
						this.Copy( );
						break;

					case ( "Paste" ):
						this.Paste( );
						break;

					case ( "Undo" ):
						// Only the matching button is refreshed here. TextChanged, raised when the
						// undo alters the text, refreshes both buttons.
						this.formulaRichTextBox.Undo( );

						//Enable Undo button if possible
						this.UndoButton.Enabled = this.formulaRichTextBox.CanUndo;
						break;
			
					case ( "Redo" ):
						this.formulaRichTextBox.Redo( );

						// Enable Redo button if possible
						this.RedoButton.Enabled = this.formulaRichTextBox.CanRedo;
						break;
				}
			}
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Relies on the flag from the last compile. Yes accepts the formula despite the error,
			// No closes with Cancel, and Cancel leaves the dialog open.
			if ( this.hasSyntaxError )
			{
				DialogResult result = MessageBox.Show( this, SR.GetString("FormulaBuilderDialog_SyntaxError_Warning"), SR.GetString("FormulaBuilderDialog_SyntaxError_Warning_Title"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning );

				switch( result )
				{
					case DialogResult.Cancel:
					{
						break;
					}
					case DialogResult.Yes:
					{
						this.DialogResult = DialogResult.OK;
						this.Close();
						break;
					}
					case DialogResult.No:
					{
						this.DialogResult = DialogResult.Cancel;
						this.Close();
						break;
					}

				}
			}
			else
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
            DialogResult result = DialogResult.Yes;

			// Asks for confirmation only when the user has edited the text. Answering No keeps the
			// dialog open.
			if (this.isDirty)
			{
				result = MessageBox.Show( this, SR.GetString("FormulaBuilderDialog_ConfirmCancel"), SR.GetString("FormulaBuilderDialog_Cancel"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			}

			if (result == DialogResult.Yes)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		private void InitializeUI()
		{
			// Clear out the function description label
			this.FunctionNameLabel.Text = string.Empty;
			// Clears the designer's placeholder text until a function node is selected.
			this.FunctionDescriptionLabel.Text = string.Empty;

			// Prepare the alias table
			this.BuildAliasTables();

			// Populate the function categories tree
			FormulaUITypeEditor.PopulateFunctionsTree( this.functionsTree, this.designInfo, this.aliasManager );
			
			// Populate the functions menus
			FormulaUITypeEditor.PopulateFunctionsMenu( (Infragistics.Win.UltraWinToolbars.PopupMenuTool)this.ultraToolbarsManager1.Tools["Insert Function"], this.designInfo, this.aliasManager );

			// Populate the Operands tree
			FormulaUITypeEditor.PopulateOperandsTree( this.operandsTree, this.designInfo, this.formulaProvider, this.aliasManager );
			
			// Populate the operands menu
			FormulaUITypeEditor.PopulateOperandsMenu( (Infragistics.Win.UltraWinToolbars.PopupMenuTool)this.ultraToolbarsManager1.Tools["Insert Operand"], this.designInfo, this.formulaProvider, this.aliasManager );

			// Prepare the drag/drop helpers used to allow dragging from the Functions tree
			// and the Operands tree
			this.operandTreeDragHelper = new OperandTreeDragHelper( this.operandsTree );
			// The drag helpers are attached to the trees only after the trees have been filled.
			this.functionTreeDragHelper = new FunctionTreeDragHelper( this.functionsTree );			

			// Populate the text box with the content of the formula
			this.formulaRichTextBox.Text = this.formulaProvider.Formula;
			
			//Initialize all the strings
			this.InitializeDialogStrings();

			// if the dialog is reopened the dirty flag should be reset
			this.isDirty=false;

			// Assigning Text above raises TextChanged, which sets isDirty, so the flag is cleared
			// afterwards. Tree state is restored last because the nodes must already exist.
			this.ReStoreTreeSettings();
		}
	
		private void InitializeDialogStrings()
		{
			// Replaces the designer-time captions with localized resource strings. The tool and
			// tab keys used here must match those created in InitializeComponent.
			this.toolTip1.SetToolTip( this.OperatorButtonAdd,					SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_Add") );
			this.toolTip1.SetToolTip( this.OperatorButtonSubtract,				SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_Subtract") );
			this.toolTip1.SetToolTip( this.OperatorButtonMultiply,				SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_Multiply") );
			this.toolTip1.SetToolTip( this.OperatorButtonDivide,				SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_Divide") );
			this.toolTip1.SetToolTip( this.OperatorButtonExponent,				SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_Exponent") );
			this.toolTip1.SetToolTip( this.OperatorButtonPercent,				SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_Percent") );
			this.toolTip1.SetToolTip( this.OperatorButtonConcatenate,			SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_Concatenate") );
			this.toolTip1.SetToolTip( this.OperatorButtonEquals,				SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_Equals") );
			this.toolTip1.SetToolTip( this.OperatorButtonGreaterThan,			SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_GreaterThan") );
			this.toolTip1.SetToolTip( this.OperatorButtonLessThan,				SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_LessThan") );
			this.toolTip1.SetToolTip( this.OperatorButtonNotEqual,				SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_NotEqualTo") );
			this.toolTip1.SetToolTip( this.OperatorButtonOpenParen,				SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_OpenParentheses") );
			this.toolTip1.SetToolTip( this.OperatorButtonCloseParen,			SR.GetString("FormulaBuilderDialog_OperandButton_ToolTip_CloseParentheses") );

			this.RedoButton.Text = SR.GetString("FormulaBuilderDialog_Redo");
			this.UndoButton.Text = SR.GetString("FormulaBuilderDialog_Undo");
			this.OKButton.Text = SR.GetString("FormulaBuilderDialog_OK");
			this.CancelBtn.Text = SR.GetString("FormulaBuilderDialog_Cancel");
			
			// Set the text of the tab pages.
			//
			this.ultraTabControl1.Tabs[ OPERANDS_TAB_KEY ].Text = SR.GetString("FormulaBuilderDialog_Tab_Operands");
			this.ultraTabControl1.Tabs[ FUNCTION_TAB_KEY ].Text = SR.GetString("FormulaBuilderDialog_Tab_Functions");
			
			this.ultraToolbarsManager1.Tools[ "Cut" ].SharedProps.Caption = SR.GetString("FormulaBuilderDialog_Cut");
			this.ultraToolbarsManager1.Tools[ "Copy" ].SharedProps.Caption = SR.GetString("FormulaBuilderDialog_Copy");
			this.ultraToolbarsManager1.Tools[ "Paste" ].SharedProps.Caption = SR.GetString("FormulaBuilderDialog_Paste");
			this.ultraToolbarsManager1.Tools[ "Insert Operand" ].SharedProps.Caption = SR.GetString("FormulaBuilderDialog_InsertOperand");
			this.ultraToolbarsManager1.Tools[ "Insert Function" ].SharedProps.Caption = SR.GetString("FormulaBuilderDialog_InsertFunction");
			this.ultraToolbarsManager1.Tools[ "Undo" ].SharedProps.Caption = SR.GetString("FormulaBuilderDialog_Undo");
			this.ultraToolbarsManager1.Tools[ "Redo" ].SharedProps.Caption = SR.GetString("FormulaBuilderDialog_Redo");
			
			this.Text = SR.GetString("FormulaBuilderDialog_Title");

			// Show the target cell reference in the status bar.
			//
			this.ultraStatusBar1.Panels[ "FormulaTarget" ].Text = SR.GetString("FormulaBuilderDialog_FormulaTargetLabel", this.formulaProvider.Reference.AbsoluteName);

			// Added Clear button.
			//
			this.ClearButton.Text = SR.GetString( "FormulaBuilderDialog_Clear" );

			//***********************************
			// Bringing AccessibleName calculations
			//
			this.AccessibleName = this.Text;
			this.AccessibleDescription = SR.GetString("FormulaBuilderDialog_AccessibleDescription");
			this.ultraToolbarsManager1.Tools[ "Cut" ].SharedProps.AccessibleDescription = SR.GetString("FormulaBuilderDialog_Cut_AccessibleDescription");
			this.ultraToolbarsManager1.Tools[ "Copy" ].SharedProps.AccessibleDescription = SR.GetString("FormulaBuilderDialog_Copy_AccessibleDescription");
			this.ultraToolbarsManager1.Tools[ "Paste" ].SharedProps.AccessibleDescription = SR.GetString("FormulaBuilderDialog_Paste_AccessibleDescription");
			this.ultraToolbarsManager1.Tools[ "Insert Operand" ].SharedProps.AccessibleDescription = SR.GetString("FormulaBuilderDialog_InsertOperand_AccessibleDescription");
			this.ultraToolbarsManager1.Tools[ "Insert Function" ].SharedProps.AccessibleDescription = SR.GetString("FormulaBuilderDialog_InsertFunction_AccessibleDescription");
			this.ultraToolbarsManager1.Tools[ "Undo" ].SharedProps.AccessibleDescription = SR.GetString("FormulaBuilderDialog_Undo_AccessibleDescription");
			this.ultraToolbarsManager1.Tools[ "Redo" ].SharedProps.AccessibleDescription = SR.GetString("FormulaBuilderDialog_Redo_AccessibleDescription");
			this.ClearButton.AccessibleName = this.ClearButton.Text;
			this.ClearButton.AccessibleDescription = SR.GetString( "FormulaBuilderDialog_Clear_AccessibleDescription" );

		}

		private void CompileFormula()
		{
			// Cleared first, so a text change made while compiling queues a new compile instead of
			// being lost.
			this.compilePending = false;

			string formula = this.Formula;
			// Empty or whitespace-only text, which Formula trims to "", shows the no-formula
			// message and counts as error-free.
			if (formula == null || formula.Length == 0)
			{
				formulaStatusTextBox.Text = SR.GetString("FormulaBuilderDialog_Compile_Message_NoFormula");
				this.hasSyntaxError = false;
				return;
			}
			// Pass true to the CompileFormula method.
			//
			IUltraCalcFormula typedResult = this.formulaProvider.CalcManager.CompileFormula( this.formulaProvider.Reference, formula, true );

			// The calc manager's result decides both the flag and the message; on error the status
			// box shows the compiler's own SyntaxError text.
			this.hasSyntaxError = typedResult.HasSyntaxError;

			if (typedResult.HasSyntaxError)
			{
				formulaStatusTextBox.Text = typedResult.SyntaxError;
			}
			else
			{
				formulaStatusTextBox.Text = SR.GetString("FormulaBuilderDialog_Compile_Message_Success");
			}
		}

		private void InsertFunction( UltraCalcFunction function )
		{
			// Do not display the dialog for functions w/o parameters
			if ( function.MaxArgs == 0 )
			{
				// A function whose MaxArgs is 0 skips the builder dialog. For a function named X,
				// the text " X() " is inserted directly at the caret.
				this.formulaRichTextBox.SelectedText = string.Format(" {0}() ", function.Name );
				return;
			}

			
			FunctionBuilderDialog functionBuilderDlg = new FunctionBuilderDialog( this, function, this.showHelpLinks );

			DialogResult dr = functionBuilderDlg.ShowDialog( this);

			if ( dr == DialogResult.OK )
			{
				// The builder's text is inserted only when the user confirms with OK. The builder
				// dialog is disposed either way.
				this.formulaRichTextBox.SelectedText = functionBuilderDlg.Function;
			}
			functionBuilderDlg.Dispose();
		}

		// Gets the last character in the Formula to the left of the cursor
		private char GetLastChar()
		{
			string formula = NativeWindowMethods.GetText(formulaRichTextBox);

            int currentPos = this.formulaRichTextBox.SelectionStart;


			// If the cursor is > 0, the text will be to the left of the cursor
			if ( currentPos == 0 )
				return '\0';

			// Returns the character just before the caret. For "a+b" with the caret at 2, this is
			// '+'. The text is read the same way as the Formula property.
			return formula.Substring( this.formulaRichTextBox.SelectionStart - 1, 1) .ToCharArray()[0];
		}


		// Gets the next character to the right of the cursor
		private char GetNextChar()
		{
			string formula = NativeWindowMethods.GetText(formulaRichTextBox);

			int currentPos = this.formulaRichTextBox.SelectionStart;


			// If the cursor is at the end of the text, return '\0' signifying an end of the string
			if ( currentPos == formula.Length )
				return '\0';

			// Returns the character at the caret. For "a+b", caret 2 gives 'b', and caret 3, the
			// end of the text, gives '\0'.
			return formula.Substring( this.formulaRichTextBox.SelectionStart, 1) .ToCharArray()[0];
		}

		private UltraCalcFunction GetSelectedFunction( )
		{
			// Always reads functionsTree, whatever control raised the event. It returns null when
			// nothing is selected or when the first selected node is not a function.
			Infragistics.Win.UltraWinTree.UltraTree tree = this.functionsTree;

			if ( tree.SelectedNodes.Count == 0 )
				return null;

			Infragistics.Win.UltraWinTree.UltraTreeNode node = tree.SelectedNodes[0];

			return node.Tag as UltraCalcFunction;
		}

		private void InsertReferenceNameIntoFormula( string relativeReferenceName )
		{
			// Wraps the name as " [name] ". The surrounding spaces separate it from neighbouring
			// tokens.
			this.formulaRichTextBox.SelectedText = string.Format(" [{0}] ", relativeReferenceName );
			this.formulaRichTextBox.Focus();
		}

		// Added Cut, Copy and Paste menu option and implemented them by manipulating
		// the clipboard. Also added KeyDown event handler to the rictextbox to be able
		// to process ctrl+v, ctrl+c, ctrl+x key strokes ourselves.
		//
		private void Cut( )
		{
			// Copies the selection first, then deletes it. With no selection both steps leave the
			// text and the clipboard unchanged.
			this.Copy( );
			this.formulaRichTextBox.SelectedText = string.Empty;
		}

		// Added Cut, Copy and Paste menu option and implemented them by manipulating
		// the clipboard. Also added KeyDown event handler to the rictextbox to be able
		// to process ctrl+v, ctrl+c, ctrl+x key strokes ourselves.
		//
		private void Copy( )
		{
			if ( this.formulaRichTextBox.SelectedText.Length > 0 )
			{
				// Setting data in the clipboard.
				//
				IDataObject dataObj = new DataObject( this.formulaRichTextBox.SelectedText );
				Clipboard.SetDataObject( dataObj );
			}
		}

		// Added Cut, Copy and Paste menu option and implemented them by manipulating
		// the clipboard. Also added KeyDown event handler to the rictextbox to be able
		// to process ctrl+v, ctrl+c, ctrl+x key strokes ourselves.
		//
		private void Paste( )
		{
			// Clipboard data with no string form is ignored, and the text box is left unchanged.
			if ( Clipboard.GetDataObject( ).GetDataPresent( typeof(string) ) )
			{
				string txt = Clipboard.GetDataObject( ).GetData( typeof(string) ) as string;
				this.formulaRichTextBox.SelectedText = txt;
			}
		}

		#region ApplySettingsFromRegistry

		private void ApplySettingsFromRegistry()
		{
			RegistryKey key = null;

			try
			{
				// CreateSubKey opens the key, or creates it if it does not exist. Every value
				// falls back to the form's current value when it has not been saved yet.
				key = Registry.CurrentUser.CreateSubKey( DESIGNER_REG_KEY );

				if ( key != null )
				{
					int x = Convert.ToInt32(key.GetValue("DialogX", this.Left));
					int y = Convert.ToInt32(key.GetValue("DialogY", this.Top));
					Point p = new Point(x, y);
					Screen screen = Screen.FromPoint(p);

					// Make sure this puppy will actually be visible on screen
					if (screen.Bounds.Contains(p))
						this.Location = p;
					else
						this.Location = new Point(0, 0);
					
					int width = Convert.ToInt32(key.GetValue("DialogWidth", this.Width));
					int height = Convert.ToInt32(key.GetValue("DialogHeight", this.Height));
					// Width and height are saved from ClientSize and applied back to ClientSize.
					this.ClientSize = new Size(width, height);
					x = Convert.ToInt32(key.GetValue("SplitterMainPosition", this.splitterMain.SplitPosition ) );
					this.splitterMain.SplitPosition = x;
					x = Convert.ToInt32(key.GetValue("SplitterFunctionsPosition", this.splitterFunctions.SplitPosition ) );
					this.splitterFunctions.SplitPosition = x;
				}
			}
			finally
			{
				if ( key != null )
				{
					key.Close();
				}
			}
		}

		#endregion ApplySettingsFromRegistry

		#region SaveSettingsToRegistry

		private void SaveSettingsToRegistry()
		{
			RegistryKey key = null;

			try
			{
				key = Registry.CurrentUser.CreateSubKey( DESIGNER_REG_KEY );

				if ( key != null )
				{
					// Saves the same six values that ApplySettingsFromRegistry reads, under the
					// same value names.
					key.SetValue("DialogX", this.Location.X );
					key.SetValue("DialogY", this.Location.Y );
					key.SetValue("DialogWidth", this.ClientSize.Width );
					key.SetValue("DialogHeight", this.ClientSize.Height );
					key.SetValue("SplitterMainPosition", this.splitterMain.SplitPosition );
					key.SetValue("SplitterFunctionsPosition", this.splitterFunctions.SplitPosition );
				}
			}
			finally
			{
				if ( key != null )
				{
					key.Close();
				}
			}
		}

		#endregion SaveSettingsToRegistry

		private void StoreTreeSettings()
		{
			// The two managers are static and created on first use. The state stored here is
			// therefore restored by the next dialog instance, even across separate editor
			// sessions.
			if ( FormulaUITypeEditor.formulaBuilderFunctionTreeStateManager == null )
				FormulaUITypeEditor.formulaBuilderFunctionTreeStateManager = new TreeStateManager();

			// Store the function tree settings.
			FormulaUITypeEditor.formulaBuilderFunctionTreeStateManager.Store( this.functionsTree );

			if ( FormulaUITypeEditor.formulaBuilderOperandsTreeStateManager == null )
				FormulaUITypeEditor.formulaBuilderOperandsTreeStateManager = new TreeStateManager();

			// Store the operands tree settings.
			FormulaUITypeEditor.formulaBuilderOperandsTreeStateManager.Store( this.operandsTree );
		}

		private void ReStoreTreeSettings()
		{
			// A manager is null until some earlier dialog has closed and stored its state. On the
			// first open, the trees keep their populated state.
			if ( FormulaUITypeEditor.formulaBuilderFunctionTreeStateManager != null )
			{
				FormulaUITypeEditor.formulaBuilderFunctionTreeStateManager.ReStore( this.functionsTree );
			}

			if ( FormulaUITypeEditor.formulaBuilderOperandsTreeStateManager != null )
			{
				FormulaUITypeEditor.formulaBuilderOperandsTreeStateManager.ReStore( this.operandsTree );
			}
		}

		private void VerifyButtonEnabledStates()
		{
			// Used after the button-driven edits to match the buttons to the rich text box's undo
			// stack.
			this.UndoButton.Enabled = this.formulaRichTextBox.CanUndo;
			this.RedoButton.Enabled = this.formulaRichTextBox.CanRedo;
		}

		private void BuildAliasTables()
		{
			// Build the reference alias table
			this.BuildReferenceAliasTable( null );
			// Build the function alias table
			this.BuildFunctionAliasTable();
		}

		/// <summary>
		/// Walks the reference tree depth first, starting from the alias manager's roots when
		/// parentNode is null. Excluding a node does not stop the recursion, so its children still
		/// raise their own OperandInitializing events.
		/// </summary>
		private void BuildReferenceAliasTable( ReferenceNode parentNode )
		{
			// get the references under this reference
			ReferenceNode[] references = null;

			if ( parentNode == null )
			{
				references = this.aliasManager.refTree;
			}
			else
			{
				references = parentNode.ChildReferences;
			}

			if ( references == null || references.Length == 0 )
				return;

			for ( int i = 0; i < references.Length; i++ )
			{
				ReferenceNode reference = references[i];

				#region GetContext

				object context = null;

				// When a node has no reference, its resolved display name is passed as the event
				// context instead of a reference context.
				if ( reference.Reference == null )
				{
					context = reference.DisplayNameResolved;
				}
				else
				{
					context = reference.Reference.Context;
				}

				// Prepare the event arguments
				OperandInitializingEventArgs e = new OperandInitializingEventArgs(reference.DisplayNameResolved, context, this.formulaProvider );
				this.OnOperandInitializing( e );

				if ( e.Cancel )
				{
					this.aliasManager.AddExclude( reference );
				}
				#endregion GetContext

				// Build the alias table for the children references
				this.BuildReferenceAliasTable( reference );
			}
		}

		private void BuildFunctionAliasTable()
		{
			// Get all the functions from the designer.
			UltraCalcFunction[] functions = this.designInfo.GetAllFunctions();

			//Check whether all the functions are applicable to Range or Cell
			for ( int i = 0; i < functions.Length; i++ )
			{
				// Prepare the event arguments
				FunctionInitializingEventArgs e = new FunctionInitializingEventArgs( functions[i], this.formulaProvider );
				this.OnFunctionInitializing( e );

				if ( e.Cancel )
				{
					this.aliasManager.AddExclude( functions[i] );
				}
			}
		}

		//Operands Events (Operand This function will be called defore the Operands are populated
		/// <summary>
		/// Event that is raised before an operand is added to the list.
		/// </summary>
		/// <remarks>Write an event handler for this event as a means to determine if the operand should be visible</remarks>
		[ LocalizedDescription("LD_FormulaBuilderDialog_E_OperandInitializing") ]
		public event OperandInitializingEventHandler OperandInitializing
		{
			add
			{
				// Handlers are kept in the component's Events list under a static key object, not
				// in a delegate field.
				this.Events.AddHandler( FormulaBuilderDialog.EventOperandInitializing, value );
			}

			remove
			{
				this.Events.RemoveHandler(FormulaBuilderDialog.EventOperandInitializing, value);
			}
		}

		/// <summary>
		/// Invokes the OperandInitializing event handlers.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnOperandInitializing( OperandInitializingEventArgs e )
		{
			// Handlers run synchronously. A handler sets Cancel on the arguments to hide the
			// operand, and BuildReferenceAliasTable checks that flag right after this returns.
			OperandInitializingEventHandler eventHandlers = (OperandInitializingEventHandler)this.Events[FormulaBuilderDialog.EventOperandInitializing];

			if ( eventHandlers != null )
				eventHandlers( this, e );
		}

		// Function Events - Functions will be checked for Applicability before being placed
		/// <summary>
		/// Event that is raised before a function is added to the list.
		/// </summary>
		[ LocalizedDescription("LD_FormulaBuilderDialog_E_FunctionInitializing") ]
		public event FunctionInitializingEventHandler FunctionInitializing
		{
			add
			{
				this.Events.AddHandler(FormulaBuilderDialog.EventFunctionInitializing, value);
			}

			remove
			{
				this.Events.RemoveHandler(FormulaBuilderDialog.EventFunctionInitializing, value);
			}
		}

		/// <summary>
		/// Invokes the FunctionInitializing event handlers.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnFunctionInitializing( FunctionInitializingEventArgs e )
		{
			// Works the same way for functions. The Cancel flag set by a handler is read by
			// BuildFunctionAliasTable after this returns.
			FunctionInitializingEventHandler eventHandlers = (FunctionInitializingEventHandler)this.Events[FormulaBuilderDialog.EventFunctionInitializing];

			if ( eventHandlers != null )
				eventHandlers( this, e );
		}

		// Event keys

		private static readonly object EventOperandInitializing = new object();
		/// <summary>
		/// Each key is a distinct object instance, so the two events never share a handler list in
		/// Events.
		/// </summary>
		private static readonly object EventFunctionInitializing = new object();

		#endregion OffLine Helper Methods
        
        #endregion //Methods
	}
}
