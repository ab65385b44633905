/*
 * Hosts a modal form where the user fills in the arguments of one calc function: each argument is
 * a grid row, typed by hand or filled with references picked from an operand tree by double-click,
 * Enter or drag and drop, and the Function property turns the rows into call text. On Load it
 * restores window and splitter positions from the current user's registry, fills the tree and
 * creates the argument rows. On Closing it saves those settings and the tree state, then, unless
 * the dialog was cancelled, validates and asks for confirmation when arguments are missing.
 * MaxArgs equal to int.MaxValue means a variable count with an add row; otherwise MaxArgs rows
 * exist, and rows from MinArgs up are optional and must be all filled or all empty. Arguments are
 * read by grid row index, so row order must match argument order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Resources;
using System.Diagnostics;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinCalcManager.FormulaBuilder
{
	/// <summary>
	/// Function builds the call text from whatever the grid holds at that moment; the completeness
	/// checks in ValidateArgs run only from the Closing handler.
	/// </summary>
	public class FunctionBuilderDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel5;
		private Infragistics.Win.Misc.UltraButton OKButton;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel2;
		private Infragistics.Win.Misc.UltraLabel DescriptionLabel;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ArgumentDescriptionTextBox;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor FunctionDescriptionTextBox;
		private Infragistics.Win.Misc.UltraLabel ArgumentNameLabel;
		/// <summary>
		/// Backing store for the grid, with a Name and a Value column per argument row;
		/// PopulateInitialArgs clears and refills it.
		/// </summary>
		private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource1;
		private Infragistics.Win.UltraWinGrid.UltraGrid functionArgsGrid;
		private Infragistics.Win.UltraWinTree.UltraTree operandsTree;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private System.Windows.Forms.ImageList OperandsImageList;
		/// <summary>
		/// Image 0 of this list is the source of the active-row arrow built in ArrowBitMap.
		/// </summary>
		private System.Windows.Forms.ImageList ArgsImageList;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Splitter splitterMain;
		private System.Windows.Forms.Splitter splitterArgs;
		private System.Windows.Forms.LinkLabel FunctionHelpLinkLabel;
		private Infragistics.Win.Misc.UltraButton CancelBtn;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Owning dialog; supplies formulaProvider in the constructor and aliasManager when the
		/// operand tree is filled.
		/// </summary>
		private FormulaBuilderDialog formulaBuilderDialog;
		/// <summary>
		/// Null when the calc manager does not implement IFormulaBuilderInfo; it is passed as is to
		/// PopulateOperandsTree.
		/// </summary>
		private IFormulaBuilderInfo designInfo;
		private IFormulaProvider formulaProvider;
		/// <summary>
		/// Its Name, MinArgs, MaxArgs, ArgList, ArgDescriptors and HelpURL drive the row count,
		/// names, descriptions, validation and output text.
		/// </summary>
		private UltraCalcFunction function;
		/// <summary>
		/// Created in InitializeUI after the tree is populated and held for the life of the form.
		/// </summary>
		private OperandTreeDragHelper operandTreeDragHelper;
		
		
		/// <summary>
		/// The root subkey in the registry where instances of this control will store their design time information.
		/// This key is located in the CurrentUser section of the registry.
		/// </summary>
		internal static readonly string DESIGNER_REG_KEY = FormulaUITypeEditor.DESIGNER_REG_KEY + @"\FunctionBuilder";

		/// <summary>
		/// Delegates with showHelpLinks false, so the help link stays hidden.
		/// </summary>
		public FunctionBuilderDialog(FormulaBuilderDialog formulaBuilderDialog, UltraCalcFunction function ) : this( formulaBuilderDialog, function, false )
		{

			
		}

		/// <summary>
		/// InitializeComponent must run first because it creates FunctionHelpLinkLabel;
		/// formulaBuilderDialog must not be null since its formulaProvider is read here. The
		/// visibility set below can still be turned off in InitializeDialogStrings when the
		/// function has no HelpURL.
		/// </summary>
		public FunctionBuilderDialog(FormulaBuilderDialog formulaBuilderDialog, UltraCalcFunction function, bool showHelpLinks )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.FunctionHelpLinkLabel.Visible = showHelpLinks;

			this.formulaBuilderDialog = formulaBuilderDialog;
			this.formulaProvider = this.formulaBuilderDialog.formulaProvider;
			this.designInfo = formulaProvider.CalcManager as IFormulaBuilderInfo;

			this.function = function;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FunctionBuilderDialog));
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Name");
			Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Value");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();

			this.operandsTree = new Infragistics.Win.UltraWinTree.UltraTree();
			this.OperandsImageList = new System.Windows.Forms.ImageList(this.components);
			this.splitterMain = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.splitterArgs = new System.Windows.Forms.Splitter();
			this.functionArgsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.ultraDataSource1 = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
			this.panel2 = new System.Windows.Forms.Panel();
			this.ArgumentNameLabel = new Infragistics.Win.Misc.UltraLabel();
			this.DescriptionLabel = new Infragistics.Win.Misc.UltraLabel();
			this.ArgumentDescriptionTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.FunctionDescriptionTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.FunctionHelpLinkLabel = new System.Windows.Forms.LinkLabel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.OKButton = new Infragistics.Win.Misc.UltraButton();
			this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
			this.ArgsImageList = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.operandsTree)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.functionArgsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ArgumentDescriptionTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FunctionDescriptionTextBox)).BeginInit();
			this.panel4.SuspendLayout();
			this.panel5.SuspendLayout();
			this.SuspendLayout();
            
			// 
			// operandsTree
			// 
			this.operandsTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.operandsTree.ImageList = this.OperandsImageList;
			
			this.operandsTree.Name = "operandsTree";
			this.operandsTree.Size = new System.Drawing.Size(160, 286);
			this.operandsTree.TabIndex = 1;
			this.operandsTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.operandsTree_KeyDown);
			this.operandsTree.DoubleClick += new System.EventHandler(this.operandsTree_DoubleClick);
			// 
			// OperandsImageList
			// 
			this.OperandsImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.OperandsImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.OperandsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("OperandsImageList.ImageStream")));
			this.OperandsImageList.TransparentColor = System.Drawing.Color.White;
			// 
			// splitterMain
			// 
			this.splitterMain.Location = new System.Drawing.Point(160, 0);
            
			this.splitterMain.Name = "splitterMain";
			this.splitterMain.Size = new System.Drawing.Size(3, 286);
			this.splitterMain.TabIndex = 2;
			this.splitterMain.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.panel3,
																				 this.panel4,
																				 this.panel5});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(163, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(509, 286);
			this.panel1.TabIndex = 3;
			// 
			// panel3
			// 
			this.panel3.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.splitterArgs,
																				 this.functionArgsGrid,
																				 this.panel2});
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(509, 230);
			this.panel3.TabIndex = 29;
			// 
			// splitterArgs
			// 
			this.splitterArgs.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitterArgs.Location = new System.Drawing.Point(258, 0);
            
			this.splitterArgs.Name = "splitterArgs";
			this.splitterArgs.Size = new System.Drawing.Size(3, 230);
			this.splitterArgs.TabIndex = 14;
			this.splitterArgs.TabStop = false;
			// 
			// functionArgsGrid
			// 
			this.functionArgsGrid.AllowDrop = true;
			this.functionArgsGrid.DataSource = this.ultraDataSource1;
			this.functionArgsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn1.CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
			appearance1.BackColor = System.Drawing.SystemColors.Control;
			ultraGridColumn1.CellAppearance = appearance1;
			ultraGridColumn1.Header.Fixed = true;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Width = 71;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Width = 188;
			ultraGridBand1.Columns.AddRange(new object[] {
															 ultraGridColumn1,
															 ultraGridColumn2});
			this.functionArgsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.functionArgsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.functionArgsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.functionArgsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.functionArgsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.functionArgsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.functionArgsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.functionArgsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.functionArgsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.functionArgsGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.functionArgsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.functionArgsGrid.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.functionArgsGrid.Name = "functionArgsGrid";
			this.functionArgsGrid.Size = new System.Drawing.Size(261, 230);
			this.functionArgsGrid.TabIndex = 13;
			this.functionArgsGrid.Text = "functionArgsGrid";
			this.functionArgsGrid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
			this.functionArgsGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.functionArgsGrid_InitializeRow);
			this.functionArgsGrid.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.functionArgsGrid_QueryContinueDrag);
			this.functionArgsGrid.AfterRowActivate += new System.EventHandler(this.functionArgsGrid_AfterRowActivate);
			this.functionArgsGrid.BeforeRowDeactivate += new System.ComponentModel.CancelEventHandler(this.functionArgsGrid_BeforeRowDeactivate);
			this.functionArgsGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.functionArgsGrid_DragDrop);
			this.functionArgsGrid.BeforeCellActivate += new Infragistics.Win.UltraWinGrid.CancelableCellEventHandler(this.functionArgsGrid_BeforeCellActivate);
			this.functionArgsGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.functionArgsGrid_DragOver);
			this.functionArgsGrid.InitializeTemplateAddRow += new Infragistics.Win.UltraWinGrid.InitializeTemplateAddRowEventHandler(this.functionArgsGrid_InitializeTemplateAddRow);			
			this.functionArgsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.functionArgsGrid_InitializeLayout);
			// 
			// ultraDataSource1
			// 
			this.ultraDataSource1.Band.Columns.AddRange(new object[] {
																		 ultraDataColumn1,
																		 ultraDataColumn2});
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.ArgumentNameLabel,
																				 this.DescriptionLabel,
																				 this.ArgumentDescriptionTextBox,
																				 this.FunctionDescriptionTextBox,
																				 this.FunctionHelpLinkLabel});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(261, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(248, 230);
			this.panel2.TabIndex = 12;
			// 
			// ArgumentNameLabel
			// 
			this.ArgumentNameLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			appearance2.FontData.SizeInPoints = 10F;
			appearance2.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.ArgumentNameLabel.Appearance = appearance2;
			this.ArgumentNameLabel.Location = new System.Drawing.Point(0, 104);
			this.ArgumentNameLabel.Name = "ArgumentNameLabel";
			this.ArgumentNameLabel.Size = new System.Drawing.Size(240, 24);
			this.ArgumentNameLabel.TabIndex = 11;
			this.ArgumentNameLabel.Text = "Number1";
			// 			
			// DescriptionLabel
			// 
			this.DescriptionLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			appearance3.FontData.SizeInPoints = 10F;
			appearance3.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.DescriptionLabel.Appearance = appearance3;
			this.DescriptionLabel.Name = "DescriptionLabel";
			this.DescriptionLabel.Size = new System.Drawing.Size(236, 24);
			this.DescriptionLabel.TabIndex = 10;
			this.DescriptionLabel.Text = "Description";
			// 
			// ArgumentDescriptionTextBox
			// 
			this.ArgumentDescriptionTextBox.AlwaysInEditMode = true;
			this.ArgumentDescriptionTextBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			appearance4.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
			this.ArgumentDescriptionTextBox.Appearance = appearance4;
			this.ArgumentDescriptionTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.ArgumentDescriptionTextBox.Location = new System.Drawing.Point(0, 128);
			this.ArgumentDescriptionTextBox.Multiline = true;
			this.ArgumentDescriptionTextBox.Name = "ArgumentDescriptionTextBox";
			this.ArgumentDescriptionTextBox.ReadOnly = true;
			this.ArgumentDescriptionTextBox.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
			this.ArgumentDescriptionTextBox.Size = new System.Drawing.Size(240, 64);
			this.ArgumentDescriptionTextBox.TabIndex = 3;
			this.ArgumentDescriptionTextBox.TabStop = false;
			this.ArgumentDescriptionTextBox.Text = "number1, number2,... are 1 to 30 numeric arguments for which you want the average" +
				".";
			// 
			// FunctionDescriptionTextBox
			// 
			this.FunctionDescriptionTextBox.AlwaysInEditMode = true;
			this.FunctionDescriptionTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			appearance8.ThemedElementAlpha = Infragistics.Win.Alpha.Transparent;
			this.FunctionDescriptionTextBox.Appearance = appearance8;
			this.FunctionDescriptionTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.FunctionDescriptionTextBox.Location = new System.Drawing.Point(0, 24);
			this.FunctionDescriptionTextBox.Multiline = true;
			this.FunctionDescriptionTextBox.Name = "FunctionDescriptionTextBox";
			this.FunctionDescriptionTextBox.ReadOnly = true;
			this.FunctionDescriptionTextBox.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
			this.FunctionDescriptionTextBox.Size = new System.Drawing.Size(240, 72);
			this.FunctionDescriptionTextBox.TabIndex = 2;
			this.FunctionDescriptionTextBox.TabStop = false;
			this.FunctionDescriptionTextBox.Text = @"Returns the average (arithmetic mean) of its arguments, which can be numbers or names, arrays, or references that contain numbers.";
			// 
			// FunctionHelpLinkLabel
			// 
			this.FunctionHelpLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.FunctionHelpLinkLabel.Location = new System.Drawing.Point(0, 200);
			this.FunctionHelpLinkLabel.Name = "FunctionHelpLinkLabel";
			this.FunctionHelpLinkLabel.Size = new System.Drawing.Size(112, 24);
			this.FunctionHelpLinkLabel.TabIndex = 9;
			this.FunctionHelpLinkLabel.TabStop = true;
			this.FunctionHelpLinkLabel.Text = "Help on this function";
			this.FunctionHelpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.FunctionHelpLinkLabel_LinkClicked);
			// 
			// panel4
			// 
			this.panel4.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.ultraLabel1});
			this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel4.Location = new System.Drawing.Point(0, 230);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(509, 32);
			this.panel4.TabIndex = 31;
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			appearance9.FontData.SizeInPoints = 10F;
			appearance9.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.ultraLabel1.Appearance = appearance9;
			this.ultraLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(509, 16);
			this.ultraLabel1.TabIndex = 30;
			this.ultraLabel1.Text = "<-- Double-click or drag items from the tree on the arguments above";
			// 
			// panel5
			// 
			this.panel5.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.OKButton,
																				 this.CancelBtn});
			this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel5.Location = new System.Drawing.Point(0, 262);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(509, 24);
			this.panel5.TabIndex = 28;
			// 
			// OKButton
			// 
			this.OKButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(288, 0);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(104, 23);
			this.OKButton.TabIndex = 26;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(400, 0);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(104, 23);
			this.CancelBtn.TabIndex = 25;
			this.CancelBtn.Text = "Cancel";
			// 
			// ArgsImageList
			// 
			this.ArgsImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ArgsImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.ArgsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ArgsImageList.ImageStream")));
			this.ArgsImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// FunctionBuilderDialog
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(672, 286);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1,
																		  this.splitterMain,
																		  this.operandsTree});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MinimizeBox = false;
			this.Name = "FunctionBuilderDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Function Builder";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FunctionBuilderDialog_Closing);
			this.Load += new System.EventHandler(this.FunctionBuilderDialog_Load);
			((System.ComponentModel.ISupportInitialize)(this.operandsTree)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.functionArgsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ArgumentDescriptionTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FunctionDescriptionTextBox)).EndInit();
			this.panel4.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Returns the function with all the user specified parameters
		/// </summary>
		public string Function
		{
			// Chooses the last argument index to emit, then appends each argument separated by ",
			// " with a trailing space, so values "1" and "[x]" for SUM give "SUM( 1 , [x] )". A
			// fixed function whose optional arguments are all empty stops at MinArgs - 1; a
			// variable one stops at the last non-empty row.
			get
			{
				System.Text.StringBuilder functionBuilder = new System.Text.StringBuilder();
				functionBuilder.Append( function.Name );
				functionBuilder.Append( "( ");

				int maxIndex;
                string argValue;
				if( this.HasVariableNumerOfArgs )
					maxIndex = this.GetLastValidGridRowIndex();
				else if( this.HasFixedOptionalArgs && this.AreNoOptionalArgsFilledIn() )
					maxIndex = function.MinArgs - 1;
				else
					maxIndex = function.MaxArgs - 1;

				for( int i = 0; i <= maxIndex; i++ )
				{
                    argValue = GetArgValue( i );

                    if( i > 0 )
						functionBuilder.Append( ", " );

					if( null == argValue )
						argValue = string.Empty;

					// The compiled formula is used only to detect a syntax error; the text emitted
					// is still argValue.
					IUltraCalcFormula parsedFormula = formulaProvider.CalcManager.CompileFormula( formulaProvider.Reference, argValue );
					if( parsedFormula.HasSyntaxError )
					{
						double dblDummyValue;
						// Because && binds tighter than ||, text is quoted when it is empty, or
						// when it neither converts to a double nor contains "("; for example,
						// uncompilable text such as abc def becomes "abc def" after escaping.
						if( argValue.Length == 0 // empty string is allowed
							|| !new UltraCalcValue( argValue ).ToDouble( out dblDummyValue )// if its a double, that's allowed as well
							&& argValue.IndexOf( "(" ) < 0 // a function (contains an open paren), is allowed as well
						)
						{
							argValue = Infragistics.Win.CalcEngine.RefParser.EscapeString( argValue, true );
							argValue = "\"" + argValue + "\"";
						}
					}
					
					functionBuilder.Append( argValue );
					functionBuilder.Append( " " );
				}
				functionBuilder.Append( ")" );
				return functionBuilder.ToString();
			}
		}

		/// <summary>
		/// int.MaxValue in MaxArgs marks a function that accepts any number of arguments.
		/// </summary>
		private bool HasVariableNumerOfArgs
		{
			get
			{
				return this.function.MaxArgs == int.MaxValue;
			}
		}

		/// <summary>
		/// Example: MinArgs 2 and MaxArgs 4 make rows 2 and 3 optional; MinArgs equal to MaxArgs
		/// gives false.
		/// </summary>
		private bool HasFixedOptionalArgs
		{
			get
			{
				return !this.HasVariableNumerOfArgs 
						&& this.function.MaxArgs > this.function.MinArgs;
				
			}
		}

		/// <summary>
		/// Returns true when the function has no fixed optional arguments, otherwise true only if
		/// every row from MinArgs to MaxArgs - 1 is non-empty after trimming.
		/// </summary>
		private bool AreAllOptionalArgsFilledIn()
		{
			if( !this.HasFixedOptionalArgs )
				return true;
			bool allArgsFilled = true;
			for( int i = this.function.MinArgs; i < this.function.MaxArgs; i++ )
			{
				string value = this.GetArgValue( i );
				if( value == null || value.Length == 0 )
					allArgsFilled = false;
			}
			return allArgsFilled;

		}

		/// <summary>
		/// Also returns true without fixed optional arguments, so combined with
		/// AreAllOptionalArgsFilledIn in ValidateArgs, that case never reports a partial fill.
		/// </summary>
		private bool AreNoOptionalArgsFilledIn()
		{
			if( !this.HasFixedOptionalArgs )
				return true;

			bool noArgsFilled = true;
			for( int i = this.function.MinArgs; i < this.function.MaxArgs; i++ )
			{
				string value = this.GetArgValue( i );
				if( value != null && value.Length > 0 )
					noArgsFilled  = false;
			}
			return noArgsFilled;

		}



		private Bitmap arrowBitmap = null;
		/// <summary>
		/// Built once and reused for both active appearances: black pixels of the list image are
		/// redrawn in the system ControlText color.
		/// </summary>
		private Bitmap ArrowBitMap
		{
			get
			{
				if( this.arrowBitmap == null )
				{
					ColorMap[] remapTable;
					ImageAttributes imageAttributes;
					ColorMap colorMap = new ColorMap();
					colorMap.OldColor = Color.Black;
					colorMap.NewColor = SystemColors.ControlText;

					remapTable = new ColorMap[]{colorMap};

					//remap the image so that the black pixels are drawn with the system color for controlText as defined 
					//by the control panel. 
					imageAttributes = new ImageAttributes();

					// Set the remap table for the image. 
					imageAttributes.SetRemapTable( remapTable );
				
					this.arrowBitmap = ( Bitmap )DrawUtility.CopyImage( (Bitmap)this.ArgsImageList.Images[0], imageAttributes );
				}
				return this.arrowBitmap;
			}
		}

		private Bitmap blankBitmap = null;
		/// <summary>
		/// Fully transparent 16x16 image, the same size as the list images, used by the inactive
		/// appearances in place of the arrow.
		/// </summary>
		private Bitmap BlankBitMap
		{
			get
			{
				if( this.blankBitmap == null )
				{
					this.blankBitmap = new Bitmap( 16, 16 );
					Graphics g = Graphics.FromImage( this.blankBitmap );
					g.Clear( Color.Transparent );
					g.Dispose();
				}
				return this.blankBitmap;
			}
		}

		/// <summary>
		/// Event handler for the load event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FunctionBuilderDialog_Load(object sender, System.EventArgs e)
		{
			// Registry settings are applied before the UI is built, so sizes and splitter
			// positions are in place when rows and tree are filled.
			this.ApplySettingsFromRegistry();
			this.InitializeUI();
		}	
		/// <summary>
		/// Event handler for the Closing event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FunctionBuilderDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Settings and tree state are saved on every close, including Cancel; only an OK close
			// goes on to validation.
			this.SaveSettingsToRegistry();
			this.StoreTreeSettings();
			if( this.DialogResult == DialogResult.Cancel )
				return;
			
			string invalidArgs = ValidateArgs();
			// ValidateArgs returns one line per missing argument; choosing Cancel in the message
			// box sets e.Cancel and keeps the dialog open for editing.
			if( invalidArgs != null && invalidArgs.Length > 0 )
			{
				DialogResult result = MessageBox.Show( this, SR.GetString("FunctionBuilderDialog_OK_Function_Errors_Warning", invalidArgs ), 
					SR.GetString( "FunctionBuilderDialog_Confirm" ), MessageBoxButtons.OKCancel );
				if( result == DialogResult.Cancel )
					e.Cancel = true;
			}
		}


		/// <summary>
		/// Creates the four named appearances used by VerifyActiveRowIndicator; the Exists checks
		/// keep a repeated layout initialization from adding duplicates.
		/// </summary>
		private void functionArgsGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			e.Layout.Bands[0].Columns[ "Name" ].Header.Caption = SR.GetString( "FunctionBuilderDialog_ArgumentColumnTitle_Name" );
			e.Layout.Bands[0].Columns[ "Value" ].Header.Caption = SR.GetString( "FunctionBuilderDialog_ArgumentColumnTitle_Value" );

            Infragistics.Win.Appearance appearance = null;

			if( !e.Layout.Appearances.Exists( "Active" ) )
			{
				appearance = e.Layout.Appearances.Add( "Active" );
				appearance.BackColor = SystemColors.Control;
				appearance.Image = this.ArrowBitMap;
			}

			if( !e.Layout.Appearances.Exists( "Inactive" ) )
			{
				appearance = e.Layout.Appearances.Add( "Inactive" );
				appearance.BackColor = SystemColors.Control;
				appearance.Image = this.BlankBitMap;
			}

			if( !e.Layout.Appearances.Exists( "ActiveRequired" ) )
			{
				appearance = e.Layout.Appearances.Add( "ActiveRequired" );
				appearance.FontData.Bold = DefaultableBoolean.True;
				appearance.BackColor = SystemColors.Control;
				appearance.Image = this.ArrowBitMap;
			}

			if( !e.Layout.Appearances.Exists( "InactiveRequired" ) )
			{
				appearance = e.Layout.Appearances.Add( "InactiveRequired" );
				appearance.FontData.Bold = DefaultableBoolean.True;
				appearance.BackColor = SystemColors.Control;
				appearance.Image = this.BlankBitMap;
			}

			e.Layout.Bands[0].Columns[ "Name" ].TabStop = false;
			e.Layout.Bands[0].Columns[ "Name" ].CellActivation = Activation.ActivateOnly;

			// Variable-count functions get a fixed add row on top, through which arguments beyond
			// the initial rows are appended.
			if( this.HasVariableNumerOfArgs )
			{
				e.Layout.Override.AllowAddNew = AllowAddNew.FixedAddRowOnTop;
			}
		}

		private void functionArgsGrid_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
		{
			// Only the first initialization sets the inactive indicator, so a re-initialization
			// does not clear the arrow of the active row.
			if( !e.ReInitialize )
				VerifyActiveRowIndicator( e.Row, false );
		}

		/// <summary>
		/// Shows the activated row's name and its description, looked up by list index, and gives
		/// the row the active indicator.
		/// </summary>
		private void functionArgsGrid_AfterRowActivate(object sender, System.EventArgs e)
		{
			UltraGrid grid = sender as UltraGrid;
			this.ArgumentNameLabel.Text = grid.ActiveRow.Cells[ "Name" ].Value.ToString();
			ArgumentDescriptionTextBox.Text = GetArgDescription( grid.ActiveRow.ListIndex );
			this.VerifyActiveRowIndicator( grid.ActiveRow, true );
		}

		private void functionArgsGrid_BeforeRowDeactivate(object sender, System.ComponentModel.CancelEventArgs e)
		{
			UltraGrid grid = sender as UltraGrid;
			// Removes the indicator from the row that is about to lose activation, before the next
			// row's AfterRowActivate adds it.
			this.VerifyActiveRowIndicator( grid.ActiveRow, false );
		}

		private void functionArgsGrid_BeforeCellActivate(object sender, Infragistics.Win.UltraWinGrid.CancelableCellEventArgs e)
		{
			// Cancelling activation of Name cells sends clicks and keyboard navigation to the
			// Value cell.
			if( e.Cell.Column.Key == "Name" )
				e.Cancel = true;
		}
	

		private void functionArgsGrid_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
		{
			if( e.EscapePressed )
				e.Action = DragAction.Cancel;			
		}

		/// <summary>
		/// Allows a copy only for string data over a data row; GetDropRow returns null over headers
		/// or empty space, which leaves the effect at None.
		/// </summary>
		private void functionArgsGrid_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;

			bool hasTextData = e.Data.GetDataPresent( typeof( string ) );
			if( !hasTextData ) return;
			
			UltraGrid grid = sender as UltraGrid;

			//get the grid row under the mouse
			UltraGridRow row = this.GetDropRow( grid, e.X, e.Y );
			if( row != null )			
				e.Effect = DragDropEffects.Copy;			
		}

		/// <summary>
		/// The dropped string is appended to the Value of the row under the pointer through the
		/// same path used for tree double-clicks.
		/// </summary>
		private void functionArgsGrid_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			//get the dragged string
			string refName = e.Data.GetData( typeof( string ) ) as string;

			// get the grid and 
			UltraGrid grid = sender as UltraGrid;

			//get the grid row under the mouse
			UltraGridRow row = this.GetDropRow( grid, e.X, e.Y );
			if( row != null )
				this.InsertReferenceNameIntoArg( row, refName );
		}


		private void functionArgsGrid_InitializeTemplateAddRow(object sender, Infragistics.Win.UltraWinGrid.InitializeTemplateAddRowEventArgs e)
		{
			// The add row displays the name the next argument will get: with 3 rows in the data
			// source, GetArgName(3) is shown.
			e.TemplateAddRow.Cells[ "Name" ].Value = this.GetArgName( this.ultraDataSource1.Rows.Count );
		}

		private void operandsTree_DoubleClick(object sender, System.EventArgs e)
		{		
			// The node is found from the element the mouse last entered, so a double-click over
			// empty tree space yields no node and is ignored.
			UltraTree tree = this.operandsTree;		

			// Return the tree node ( data context has to be set to the node in the populate nodes logic )
			ReferenceTreeNode operand = tree.UIElement.LastElementEntered.GetContext( typeof( UltraTreeNode ) ) as ReferenceTreeNode;
			if( operand == null ) return;

			this.OnOperandChosen( operand );
		}

		private void operandsTree_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter inserts the first selected node, giving a keyboard equivalent of
			// double-clicking.
			if( e.KeyCode == Keys.Return )
			{
				UltraTree tree = this.operandsTree;
				if( tree.SelectedNodes.Count == 0) return;

				ReferenceTreeNode operand = tree.SelectedNodes[0] as ReferenceTreeNode;
				if( operand == null ) return;

				this.OnOperandChosen( operand );
			}
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close makes the Closing handler take the validation
			// path, which may still cancel the close.
			this.DialogResult = DialogResult.OK;
			this.Close();			
		}

		
		private void FunctionHelpLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// LinkData holds the function's HelpURL, added to the link in InitializeDialogStrings.
			this.FunctionHelpLinkLabel.Links[ this.FunctionHelpLinkLabel.Links.IndexOf( e.Link ) ].Visited = true;
			Process.Start( e.Link.LinkData.ToString() );
		}

		/// <summary>
		/// The tree must be populated before the drag helper and the stored tree state are applied,
		/// and rows are created before strings so the grid caption is set first.
		/// </summary>
		private void InitializeUI()
		{
			this.functionArgsGrid.Text = function.Name;
			this.FunctionDescriptionTextBox.Text = function.Description;
			FormulaUITypeEditor.PopulateOperandsTree( this.operandsTree, this.designInfo, this.formulaProvider, this.formulaBuilderDialog.aliasManager );	
		
			this.operandTreeDragHelper = new OperandTreeDragHelper( this.operandsTree );

			this.PopulateInitialArgs();

			this.InitializeDialogStrings();

            this.ReStoreTreeSettings();
		}

		private void InitializeDialogStrings()
		{
			this.ultraLabel1.Text = SR.GetString( "FunctionBuilderDialog_HelpText1" );

			this.OKButton.Text = SR.GetString( "FunctionBuilderDialog_OK" );
			this.CancelBtn.Text = SR.GetString( "FunctionBuilderDialog_Cancel" );

			this.Text = SR.GetString( "FunctionBuilderDialog_Title" );

			this.DescriptionLabel.Text = SR.GetString( "FunctionBuilderDialog_Description_Label" );

			//Show or hide the help link for the current function.
			string helpLink = this.function.HelpURL;
			// The link is hidden when HelpURL is empty, whatever the constructor set; otherwise
			// the link area covers the whole localized text.
			if( null == helpLink || helpLink.Length == 0 )
			{
				this.FunctionHelpLinkLabel.Visible = false;
			}
			else
			{
				this.FunctionHelpLinkLabel.Text = SR.GetString( "FunctionBuilderDialog_HelpOnFunctionLink" );
				this.FunctionHelpLinkLabel.Links.Add( 0, this.FunctionHelpLinkLabel.Text.Length, helpLink );
			}	

			this.AccessibleName = this.Text;
			this.AccessibleDescription = SR.GetString( "FunctionBuilderDialog_AccessibleDescription" );

		}

		private void PopulateInitialArgs()
		{
			this.ultraDataSource1.Rows.Clear();
			// A variable function starts with MinArgs - 1 rows and the add row supplies further
			// ones; a fixed function gets all MaxArgs rows. Example: MinArgs 1 and variable gives
			// 0 rows, so the add row is activated.
			int initialRowCount = this.HasVariableNumerOfArgs ? this.function.MinArgs - 1 : this.function.MaxArgs;
			for( int i = 0; i < initialRowCount; i++ )
			{
				UltraDataRow row = this.ultraDataSource1.Rows.Add();
				row[ "Name" ] = this.GetArgName( i );
			}
			if( this.functionArgsGrid.Rows.Count > 0 )
			{
				this.functionArgsGrid.Rows[0].Activate();
			}
			else if( null != this.functionArgsGrid.Rows.TemplateAddRow )
			{
				this.functionArgsGrid.Rows.TemplateAddRow.Activate();
			}

			// Refreshing the add row fires InitializeRow for it, applying the indicator
			// appearance.
			if( this.HasVariableNumerOfArgs )
				this.functionArgsGrid.Rows.TemplateAddRow.Refresh( RefreshRow.FireInitializeRow );
		}

		/// <summary>
		/// Indexes at or beyond the last descriptor of a variable function reuse the last ArgList
		/// entry as a format with {0} replaced by index - last; with last 1 and a format such as
		/// number{0}, index 3 gives number2. A placeholder at position 0 is not expanded, and an
		/// empty result falls back to "Arg" plus the index.
		/// </summary>
		private string GetArgName( int index )
		{
			
			string argName = null;
			int last = this.function.ArgDescriptors.Length - 1;
			if( this.HasVariableNumerOfArgs && index >= last )
			{
				argName = this.function.ArgList[last];
				if( argName != null && argName.Length > 0 && argName.IndexOf( "{0}") > 0 )
				{
					int expansion = index - last;
					argName = string.Format( argName, expansion );
				}
			}
			else
			{
				argName = this.function.ArgList[index];
			}

			if( argName == null || argName.Length == 0 )
				return "Arg" + index.ToString();
			else
				return argName;
		}

		/// <summary>
		/// Same lookup as GetArgName but over ArgDescriptors, so every argument past the last one
		/// shares the last description.
		/// </summary>
		private string GetArgDescription( int index )
		{
			string description = null;
			int last = this.function.ArgDescriptors.Length - 1;
			if( this.HasVariableNumerOfArgs && index >= last )
			{
				description = this.function.ArgDescriptors[this.function.ArgDescriptors.Length-1];
				if( description != null && description.Length > 0 && description.IndexOf( "{0}") > 0 )
				{
					int expansion = index - last;
					description = string.Format( description, expansion );
				}
			}
			else
			{
				description = this.function.ArgDescriptors[index];
			}

			if( description == null || description.Length == 0 )
				return "Arg" + index.ToString();
			else
				return description;
		}

		private bool InsertReferenceNameIntoCurrentArg( string referenceName )
		{
			// Tree-driven insertion needs a target row; without an active row the user is told and
			// nothing changes.
			if( this.functionArgsGrid.ActiveRow == null )
			{
				MessageBox.Show( this, "No active Argument. Choose a function argument by click on it's row in the list", "Error" );
				return false;
			}
			return this.InsertReferenceNameIntoArg( this.functionArgsGrid.ActiveRow, referenceName );
		}

		private bool InsertReferenceNameIntoArg( UltraGridRow row, string referenceName )
		{
			// The check compares against the provider reference's absolute name.
			if( referenceName == this.formulaProvider.Reference.AbsoluteName )
			{
				MessageBox.Show( this, "A formula should never reference itself. This will create a circular reference.", 
					"Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return false;
			}

			row.Activate();
			UltraGridCell cell = row.Cells[ "Value" ];
			// The reference is appended in brackets to existing text: "1+" and x give "1+[x]"; an
			// empty cell yields just "[x]". Update commits the row so GetArgValue reads the new
			// text.
			cell.Value = cell.Value + string.Format( "[{0}]", referenceName );
			row.Update();
			return true;
		}

		private string GetArgValue( int index )
		{
			// Reads the grid row at index, converted to text and trimmed; callers rely on grid row
			// order matching argument order.
			UltraGridRow row = this.functionArgsGrid.Rows[ index ];
			return row.Cells[ "Value" ].Value.ToString().Trim();
		}

		private bool IgnoreLastArg
		{
			// True only for a variable function whose last row lies at or beyond MinArgs and is
			// empty after trimming.
			get
			{
				if( !this.HasVariableNumerOfArgs ) return false;
				int lastIndex = this.functionArgsGrid.Rows.Count - 1;
				if( lastIndex < this.function.MinArgs ) return false;
				string arg = this.GetArgValue( lastIndex );
				return arg == null || arg.Length == 0;
			}
		}

		private int GetLastValidGridRowIndex()
		{
			// Walks back from the last row down to MinArgs and returns the first non-empty one;
			// with MinArgs 1 and values a, empty, b, empty it returns 2. If all optional rows are
			// empty it returns MinArgs - 1, capped at the last row index.
			int maxIndex = this.functionArgsGrid.Rows.Count - 1;
			if( !this.HasVariableNumerOfArgs ) return maxIndex;

			for( int index = maxIndex ; index >= this.function.MinArgs; index-- )
			{
				string value = this.functionArgsGrid.Rows[ index ].Cells[ "Value" ].Value.ToString().Trim();
				if( value != null && value.Length > 0 )
					return index;
			}
			return Math.Min( maxIndex, this.function.MinArgs - 1 );
		}


		/// <summary>
		/// Validates the argument list.
		/// </summary>
		/// <returns>Returns an argument description with argument missing arguments</returns>
		private string ValidateArgs()
		{
			// A blank add row that is still being edited is cancelled so UpdateData does not
			// commit it as an empty argument.
			if( this.functionArgsGrid.ActiveRow != null 
				&& this.functionArgsGrid.ActiveRow.IsAddRow )
			{
				if( this.functionArgsGrid.ActiveRow.Cells[1].Value == System.DBNull.Value
					|| this.functionArgsGrid.ActiveRow.Cells[1].Value == null
					|| this.functionArgsGrid.ActiveRow.Cells[1].Value.ToString().Trim().Length == 0 ) 
				{
					this.functionArgsGrid.ActiveRow.CancelUpdate();
				}
				
			}
			// Commits pending cell edits so the checks below read current values.
			this.functionArgsGrid.UpdateData();

			int maxIndex;
			// Variable functions check every row up to the last filled one, so a gap between
			// filled arguments is reported; fixed ones check only the required rows.
			if( this.HasVariableNumerOfArgs )
            {
                maxIndex = this.GetLastValidGridRowIndex();
			}
			else
			{
				maxIndex = this.function.MinArgs - 1;
            }

			System.Text.StringBuilder invalidArgs = new System.Text.StringBuilder();
            string argValue;
			for( int i = 0; i <= maxIndex; i++ )
			{
                argValue = this.GetArgValue( i );

                if( argValue == null || argValue.Length == 0 )
				{
					if( invalidArgs.Length != 0 ) invalidArgs.Append( System.Environment.NewLine );
					invalidArgs.AppendFormat( SR.GetString( "FunctionBuilderDialog_OK_ArgumentNotFilledIn" ), this.GetArgName( i ) );
				}
			}

			// Check if all optional args are specified. If only some are specified, thats an error.
			if( !this.AreAllOptionalArgsFilledIn()
				&& !this.AreNoOptionalArgsFilledIn() )
			{
				for( int i = this.function.MinArgs; i < this.function.MaxArgs; i++ )
				{
					string value = this.GetArgValue( i );
					if( value == null || value.Length == 0 )
					{
						if( invalidArgs.Length != 0 ) invalidArgs.Append( System.Environment.NewLine );
						invalidArgs.AppendFormat( SR.GetString( "FunctionBuilderDialog_OK_ArgumentNotFilledIn" ), this.GetArgName( i ) );
					}
				}
			}

			return invalidArgs.ToString();
		}


		/// <summary>
		/// Internal helper method to get a row out of  a grid at a given point.
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <returns></returns>
		private UltraGridRow GetDropRow( UltraGrid grid, int X, int Y )
		{
			if( grid == null || grid.DisplayLayout == null || grid.DisplayLayout.UIElement == null  )
				return null;

			// Drag event coordinates are in screen space and must be converted to grid client
			// space before hit testing.
			Point clientPoint = grid.PointToClient( new Point( X, Y ) );
			UIElement element = grid.DisplayLayout.UIElement.ElementFromPoint( clientPoint );
			if( element == null ) return null;

			// drop on the headers not allowed
			if( element is HeaderUIElementBase || element.GetAncestor( typeof( HeaderUIElementBase ) ) != null )
					return null;

			// The row is taken from the context of the element hit, so a drop on any cell of a row
			// targets that row.
			UltraGridRow row = element.GetContext( typeof( UltraGridRow ) ) as UltraGridRow;
			if( row != null ) 
				return row;

			return null;
		}
		
		/// <summary>
		/// Controls the current row indicator display in the grid.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="active"></param>
		private void VerifyActiveRowIndicator( UltraGridRow row, bool active )
		{
			// The name is Active or Inactive, with Required appended for rows below MinArgs; with
			// MinArgs 2, activating row 1 selects ActiveRequired, the bold arrow style created in
			// InitializeLayout.
			string appearanceName = null;
			if( active )
				appearanceName = "Active";
			else
				appearanceName = "Inactive";

			if( row.Index < this.function.MinArgs )
				appearanceName += "Required";

			row.Cells[ "Name" ].Appearance = this.functionArgsGrid.DisplayLayout.Appearances[ appearanceName ];
		}

		/// <summary>
		/// Handles the notification of an operand choice
		/// </summary>
		/// <param name="node"></param>
		private void OnOperandChosen( ReferenceTreeNode node )
		{
			// Inserts the node's relative name; on success moves to the next visible row, if any,
			// and opens its Value cell for editing so consecutive choices fill consecutive
			// arguments.
			bool insertSuccessfull = this.InsertReferenceNameIntoCurrentArg( node.RelativeName );
			if( insertSuccessfull )
			{
				UltraGridRow row = this.functionArgsGrid.Rows.GetRowAtVisibleIndexOffset( this.functionArgsGrid.ActiveRow, 1 );
				if( row != null )
				{
					this.functionArgsGrid.ActiveRow = row;
					this.functionArgsGrid.ActiveCell = this.functionArgsGrid.ActiveRow.Cells[ "Value" ];
					this.functionArgsGrid.Focus();
					this.functionArgsGrid.PerformAction( UltraGridAction.EnterEditMode );
				}
			}
		}

		/// <summary>
		/// Load design-time settings from the Registry.
		/// </summary>
		private void ApplySettingsFromRegistry()
		{
			Microsoft.Win32.RegistryKey key = null;
			try
			{
				// CreateSubKey opens the key or creates it, and each GetValue defaults to the
				// current value, so a first run keeps the designer layout.
				key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( FunctionBuilderDialog.DESIGNER_REG_KEY );
				if( key != null )
				{
					int dialogX = Convert.ToInt32( key.GetValue( "DialogX", this.Left ) );
					int dialogY = Convert.ToInt32( key.GetValue( "DialogY", this.Top ) );
					Point location = new Point( dialogX, dialogY );
					Screen aScreen = Screen.FromPoint( location );

					// A saved position that falls outside the screen nearest to it is replaced by
					// (0, 0) so the dialog cannot open out of view.
					if( aScreen.Bounds.Contains( location ) )
						this.Location =  location;
					else
						this.Location = new Point( 0, 0 );
				
					int dialogWidth = Convert.ToInt32( key.GetValue( "DialogWidth", this.Width ) );
					int dialogHeight = Convert.ToInt32( key.GetValue( "DialogHeight", this.Height ) );
					this.ClientSize = new Size( dialogWidth, dialogHeight );

					int splitter = Convert.ToInt32( key.GetValue( "SplitterMainPosition", this.splitterMain.SplitPosition ) );
					this.splitterMain.SplitPosition = splitter;

						splitter = Convert.ToInt32( key.GetValue( "SplitterArgsPosition", this.splitterArgs.SplitPosition ) );
					this.splitterArgs.SplitPosition = splitter;
				}
			}
			finally
			{
				// The key is closed in finally even when a stored value fails to convert; the
				// exception itself still propagates.
				if( key != null ) key.Close();
			}
		}

		/// <summary>
		/// Save design-time information to the Registry.
		/// </summary>
		private void SaveSettingsToRegistry()
		{
			Microsoft.Win32.RegistryKey key = null;
			try
			{
				// Written under the same key ApplySettingsFromRegistry reads, with the same value
				// names.
				key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( FunctionBuilderDialog.DESIGNER_REG_KEY );
				if( key != null )
				{
					key.SetValue( "DialogX", this.Location.X );
					key.SetValue( "DialogY", this.Location.Y );
					key.SetValue( "DialogWidth", this.ClientSize.Width );
					key.SetValue( "DialogHeight", this.ClientSize.Height );
					key.SetValue( "SplitterMainPosition", this.splitterMain.SplitPosition );
					key.SetValue( "SplitterArgsPosition", this.splitterArgs.SplitPosition );
				}
			}
			finally
			{
				if( key != null ) key.Close();
			}
		}

        /// <summary>
        /// The state manager is a static field on FormulaUITypeEditor, created on first close, so
        /// tree expansion carries over between dialog instances.
        /// </summary>
        private void StoreTreeSettings()
        {
            if ( FormulaUITypeEditor.functionBuilderOperandsTreeStateManager == null )
            {
                FormulaUITypeEditor.functionBuilderOperandsTreeStateManager = new TreeStateManager();
            }

            FormulaUITypeEditor.functionBuilderOperandsTreeStateManager.Store( this.operandsTree );
        }

        private void ReStoreTreeSettings()
        {
            // Nothing is restored until some earlier instance has stored tree state.
            if ( FormulaUITypeEditor.functionBuilderOperandsTreeStateManager != null )
            {
                FormulaUITypeEditor.functionBuilderOperandsTreeStateManager.ReStore( this.operandsTree );
            }
        }



	}
}
