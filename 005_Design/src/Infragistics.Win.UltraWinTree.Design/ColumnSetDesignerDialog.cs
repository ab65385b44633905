using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Microsoft.Win32;
using System.Globalization;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.SupportDialogs;


namespace Infragistics.Win.UltraWinTree.Design
{
	#region ColumnSetDesignerDialog Class

	internal class ColumnSetDesignerDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// Key under HKEY_CURRENT_USER shared by this dialog and the embedded layout designer,
        /// which stores its own values in the same opened key.
        /// </summary>
        internal const string COLUMNSETLAYOUTDESIGNER_REG_KEY = @"Software\Infragistics\UltraWinTree\ColumnSetLayoutDialog";

		private IGPanelEx pnlTop;
		private UltraLabel lblChooseColumnSet;
		private System.ComponentModel.IContainer components;
		private UltraComboEditor cboColumnSet;
		private ColumnSetLayoutDesigner columnSetLayoutDesigner;
		private UltraButton btnOK;
		private UltraButton btnCancel;
		private IGPanelEx pnlBottom;
		private UltraCheckEditor chkShowAdorners;
		private Infragistics.Win.UltraWinTree.UltraTree treeBeingEdited;
		private IGToolTip tooltip;
		private Infragistics.Win.Misc.UltraGridBagLayoutManager ultraGridBagLayoutManager1;
		private UltraLabel lblSpacer;

		public ColumnSetDesignerDialog()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// initialize our tooltip control
			//
			if (this.components == null)
				this.components = new System.ComponentModel.Container();

			// The tooltip is created with the components container, so Dispose releases it along
			// with the other components.
			this.tooltip = new IGToolTip(this.components);
			this.tooltip.SetToolTip(this.chkShowAdorners, SR.GetString("ColumnSetLayoutDialog_ShowResizeGuides_Tooltip"));

			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ControlBox = false;
			ShowInTaskbar = false;

			this.InitializeDialogStrings();
		}

		/// <summary>
		/// treeBeingEdited may be null; the Load handler then disables the combo and the designer
		/// gets no column set.
		/// </summary>
		public ColumnSetDesignerDialog( Infragistics.Win.UltraWinTree.UltraTree treeBeingEdited ) : this( )
		{
			this.treeBeingEdited = treeBeingEdited;

			// When the dialog is modal we don't need to install the 
			// native message filter every time since we know that we absorb
			// the event loop and it will be installed once in that time - so
			// we can remove it when we exit the loop
			//
			if (treeBeingEdited != null && treeBeingEdited.Site != null && treeBeingEdited.Site.DesignMode)
				Utilities.ForceNativeMessageFilter();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint1 = new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint2 = new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint3 = new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint4 = new Infragistics.Win.Layout.GridBagConstraint();
            this.pnlTop = new Infragistics.Win.IGPanelEx();
            this.chkShowAdorners = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cboColumnSet = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblChooseColumnSet = new Infragistics.Win.Misc.UltraLabel();
            this.columnSetLayoutDesigner = new Infragistics.Win.UltraWinTree.Design.ColumnSetLayoutDesigner();
            this.pnlBottom = new Infragistics.Win.IGPanelEx();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.ultraGridBagLayoutManager1 = new Infragistics.Win.Misc.UltraGridBagLayoutManager(this.components);
            this.lblSpacer = new Infragistics.Win.Misc.UltraLabel();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboColumnSet)).BeginInit();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridBagLayoutManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblSpacer,
            this.lblChooseColumnSet,
            this.chkShowAdorners,
            this.cboColumnSet});
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(612, 40);
            this.pnlTop.TabIndex = 0;
            // 
            // chkShowAdorners
            // 
            this.chkShowAdorners.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkShowAdorners.Checked = true;
            this.chkShowAdorners.CheckState = System.Windows.Forms.CheckState.Checked;
            gridBagConstraint1.Anchor = Infragistics.Win.Layout.AnchorType.Center;
            gridBagConstraint1.Fill = Infragistics.Win.Layout.FillType.None;
            gridBagConstraint1.OriginX = 3;
            this.ultraGridBagLayoutManager1.SetGridBagConstraint(this.chkShowAdorners, gridBagConstraint1);
            this.chkShowAdorners.Location = new System.Drawing.Point(437, 9);
            this.chkShowAdorners.Name = "chkShowAdorners";
            this.ultraGridBagLayoutManager1.SetPreferredSize(this.chkShowAdorners, new System.Drawing.Size(165, 20));
            this.chkShowAdorners.Size = new System.Drawing.Size(165, 20);
            this.chkShowAdorners.TabIndex = 2;
            this.chkShowAdorners.Text = "Show Resizing Guides";
            this.chkShowAdorners.CheckedChanged += new System.EventHandler(this.chkShowAdorners_CheckedChanged);
            // 
            // cboColumnSet
            // 
            this.cboColumnSet.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorder;
            this.cboColumnSet.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            gridBagConstraint2.Anchor = Infragistics.Win.Layout.AnchorType.West;
            gridBagConstraint2.Fill = Infragistics.Win.Layout.FillType.None;
            gridBagConstraint2.Insets.Left = 10;
            gridBagConstraint2.OriginX = 1;
            this.ultraGridBagLayoutManager1.SetGridBagConstraint(this.cboColumnSet, gridBagConstraint2);
            this.cboColumnSet.Location = new System.Drawing.Point(134, 9);
            this.cboColumnSet.Name = "cboColumnSet";
            this.ultraGridBagLayoutManager1.SetPreferredSize(this.cboColumnSet, new System.Drawing.Size(176, 21));
            this.cboColumnSet.Size = new System.Drawing.Size(176, 21);
            this.cboColumnSet.TabIndex = 1;
            this.cboColumnSet.SelectionChanged += new System.EventHandler(this.cboColumnSet_SelectionChanged);
            // 
            // lblChooseColumnSet
            // 
            this.lblChooseColumnSet.AutoSize = true;
            gridBagConstraint3.OriginX = 0;
            this.ultraGridBagLayoutManager1.SetGridBagConstraint(this.lblChooseColumnSet, gridBagConstraint3);
            this.lblChooseColumnSet.Location = new System.Drawing.Point(10, 12);
            this.lblChooseColumnSet.Name = "lblChooseColumnSet";
            this.lblChooseColumnSet.Size = new System.Drawing.Size(114, 14);
            this.lblChooseColumnSet.TabIndex = 0;
            this.lblChooseColumnSet.Text = "UltraTree ColumnSet:";
            // 
            // columnSetLayoutDesigner
            // 
            this.columnSetLayoutDesigner.ColumnSet = null;
            this.columnSetLayoutDesigner.DisplayAdorners = true;
            this.columnSetLayoutDesigner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnSetLayoutDesigner.Location = new System.Drawing.Point(0, 40);
            this.columnSetLayoutDesigner.Name = "columnSetLayoutDesigner";
            this.columnSetLayoutDesigner.Size = new System.Drawing.Size(612, 336);
            this.columnSetLayoutDesigner.TabIndex = 1;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btnCancel,
            this.btnOK});
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 376);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(612, 30);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(532, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(452, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // ultraGridBagLayoutManager1
            // 
            this.ultraGridBagLayoutManager1.ContainerControl = this.pnlTop;
            this.ultraGridBagLayoutManager1.ExpandToFitWidth = true;
            this.ultraGridBagLayoutManager1.Margins.Left = 10;
            this.ultraGridBagLayoutManager1.Margins.Right = 10;
            gridBagConstraint4.Fill = Infragistics.Win.Layout.FillType.Horizontal;
            gridBagConstraint4.OriginX = 2;
            gridBagConstraint4.WeightX = 1F;
            this.ultraGridBagLayoutManager1.SetGridBagConstraint(this.lblSpacer, gridBagConstraint4);
            this.lblSpacer.Location = new System.Drawing.Point(310, 9);
            this.lblSpacer.Name = "lblSpacer";
            this.ultraGridBagLayoutManager1.SetPreferredSize(this.lblSpacer, new System.Drawing.Size(1, 1));
            this.lblSpacer.Size = new System.Drawing.Size(127, 21);
            this.lblSpacer.TabIndex = 3;
            // 
            // ColumnSetDesignerDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(612, 406);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.columnSetLayoutDesigner,
            this.pnlBottom,
            this.pnlTop});
            this.Name = "ColumnSetDesignerDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ColumnSetDesigner";
            this.Load += new System.EventHandler(this.ColumnSetDesigner_Load);
            this.Closed += new System.EventHandler(this.ColumnSetDesignerDialog_Closed);
            this.pnlTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboColumnSet)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridBagLayoutManager1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns true at the first column whose IsChaptered is false. A null set, an empty set,
		/// or one whose columns are all chaptered gives false.
		/// </summary>
		internal static bool HasNonChapteredColumns( Infragistics.Win.UltraWinTree.UltraTreeColumnSet columnSet )
		{
			if ( null == columnSet )
				return false;

			foreach ( Infragistics.Win.UltraWinTree.UltraTreeNodeColumn col in columnSet.Columns )
			{
				if ( ! col.IsChaptered )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Initializes the localizable text on the dialog.
		/// </summary>
		private void InitializeDialogStrings( )
		{
			this.Text = SR.GetString("ColumnSetLayoutDialog_Title");
			this.chkShowAdorners.Text = SR.GetString("ColumnSetLayoutDialog_ShowResizeGuides");
			this.lblChooseColumnSet.Text = SR.GetString("ColumnSetLayoutDialog_ColumnSetLabel");
			this.btnCancel.Text = SR.GetString("UltraTreeDesigner_Cancel");
			this.btnOK.Text = SR.GetString("UltraTreeDesigner_OK");
		}

		private void SaveSettingsToRegistry()
		{
			RegistryKey tmpReg = null;

			try
			{
				// CreateSubKey opens the key or creates it if absent. The flag is written as the
				// invariant string "True" or "False", which Convert.ToBoolean parses back on load.
				tmpReg = Registry.CurrentUser.CreateSubKey( ColumnSetDesignerDialog.COLUMNSETLAYOUTDESIGNER_REG_KEY );

				if ( null != tmpReg )
				{
					tmpReg.SetValue( "DialogX", Location.X );
					tmpReg.SetValue( "DialogY", Location.Y );
					tmpReg.SetValue( "DialogWidth", this.ClientSize.Width );
					tmpReg.SetValue( "DialogHeight", this.ClientSize.Height );
					tmpReg.SetValue( "ShowResizingGuides", chkShowAdorners.Checked.ToString(CultureInfo.InvariantCulture) );

					this.columnSetLayoutDesigner.SaveSettingsToRegistry( tmpReg );
				}
			}
			finally
			{
				if ( tmpReg != null )
					tmpReg.Close();
			}
		}

		private void ApplySettingsFromRegistry()
		{
			RegistryKey tmpReg = null;

			try
			{
				tmpReg = Registry.CurrentUser.OpenSubKey( ColumnSetDesignerDialog.COLUMNSETLAYOUTDESIGNER_REG_KEY );

				if ( null != tmpReg )
				{
					// Each read falls back to the form's current value when the entry is missing,
					// so a partial key still loads.
					int x_value = Convert.ToInt32( tmpReg.GetValue( "DialogX", this.Left ) );
					int y_value = Convert.ToInt32( tmpReg.GetValue( "DialogY", this.Top ) );

					Point dialogLoc = new Point( x_value, y_value );

					Screen screen = Screen.FromPoint( dialogLoc );
					// Screen.FromPoint returns the nearest screen even for a point off every
					// monitor, so Contains is what rejects a saved location that is no longer
					// visible.
					if ( screen.Bounds.Contains( dialogLoc ) )
					{
						// We don't want to restore the location if user has gotten a new monitor
						// since that would open the dialog off screen.
						//
						this.StartPosition = FormStartPosition.Manual;
						this.Location = dialogLoc;
					}


					int wValue = Convert.ToInt32( tmpReg.GetValue( "DialogWidth", ClientSize.Width ) );
					int hValue = Convert.ToInt32( tmpReg.GetValue( "DialogHeight", ClientSize.Height ) );
					// Unlike the location, the saved size is applied without any bounds check.
					this.ClientSize = new Size( wValue, hValue );

					this.chkShowAdorners.Checked = Convert.ToBoolean( tmpReg.GetValue( "ShowResizingGuides", true ) );

					this.columnSetLayoutDesigner.ApplySettingsFromRegistry( tmpReg );
				}
			}
			finally
			{
				if ( tmpReg != null )
					tmpReg.Close();
			}
		}


		/// <summary>
		/// Does nothing unless the tree exists and AutoGenerateColumnSets is on. It runs from the
		/// Load handler before the combo is filled, and its effect comes only from reading
		/// DataColumnSetResolved on nodes.
		/// </summary>
		private void EnsureDesignerTreeColumnSetsGenerated( )
		{
			if ( null == this.treeBeingEdited || ! this.treeBeingEdited.ColumnSettings.AutoGenerateColumnSets )
				return;

			ArrayList processedColumnsets = new ArrayList( );
			this.EnsureDesignerTreeColumnSetsGeneratedHelper( this.treeBeingEdited.Nodes, processedColumnsets );
		}

		private void EnsureDesignerTreeColumnSetsGeneratedHelper( Infragistics.Win.UltraWinTree.TreeNodesCollection nodes, ArrayList processedColumnsets )
		{
			foreach ( Infragistics.Win.UltraWinTree.UltraTreeNode node in nodes )
			{
				// Children are visited only when a node's resolved set is new. If two sibling
				// nodes resolve to the same set, only the first sibling's children are walked.
				if ( ! processedColumnsets.Contains( node.DataColumnSetResolved ) )
				{
					processedColumnsets.Add( node.DataColumnSetResolved );
					this.EnsureDesignerTreeColumnSetsGeneratedHelper( node.Nodes, processedColumnsets );
				}
			}
		}

		/// <summary>
		/// While a UI element holds mouse capture, returning false keeps Escape from reaching the
		/// CancelButton and closing the dialog mid-drag.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// suppress the escape key if a shape has the mouse capture
			//
			if ( ((keyData & Keys.Escape) == Keys.Escape) &&
				 ControlUIElementBase.ControlElementWithMouseCapture != null )
				return false;

			return base.ProcessDialogKey (keyData);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);

			// Settings are saved only when no Closing handler cancelled the close.
			if ( ! e.Cancel )
				this.SaveSettingsToRegistry();
		}

		protected override void OnLoad(EventArgs e)
		{
			// base.OnLoad raises Load, so ColumnSetDesigner_Load fills the combo before the
			// registry settings are applied. Restoring ShowResizingGuides then raises
			// CheckedChanged and updates the designer.
			base.OnLoad (e);
			this.ApplySettingsFromRegistry();
			
			this.InitializeDialogStrings();
		}

		private void ColumnSetDesigner_Load(object sender, System.EventArgs e)
		{
			this.EnsureDesignerTreeColumnSetsGenerated( );

			this.cboColumnSet.Items.Clear( );

			if ( null == treeBeingEdited )
			{
				this.cboColumnSet.Enabled = false;
			}
			else
			{
				// The root set is offered, under a localized caption, only when RootColumnSetIndex
				// is negative and it has a non-chaptered column.
				if ( treeBeingEdited.ColumnSettings.RootColumnSetIndex < 0 && HasNonChapteredColumns( treeBeingEdited.ColumnSettings.RootColumnSet ) )
					this.cboColumnSet.Items.Add( treeBeingEdited.ColumnSettings.RootColumnSet, SR.GetString("ColumnSetLayoutDialog_RootColumnSet") );

				foreach ( Infragistics.Win.UltraWinTree.UltraTreeColumnSet columnSet in treeBeingEdited.ColumnSettings.ColumnSets )
				{
					// Sets with a null Control are left out of the combo.
					if ( null != columnSet.Control )
						this.cboColumnSet.Items.Add( columnSet );
				}
			}


			// Setting SelectedIndex raises SelectionChanged, which hands the first set to the
			// designer. An empty combo leaves the designer with no set.
			if ( this.cboColumnSet.Items.Count > 0 )
				this.cboColumnSet.SelectedIndex = 0;
		}

		private void cboColumnSet_SelectionChanged(object sender, System.EventArgs e)
		{
			// UpdateColumnSet must run before the swap so the edits go to the previously shown
			// set; on the first selection the designer's ColumnSet is still null.
			this.columnSetLayoutDesigner.UpdateColumnSet( );
			this.columnSetLayoutDesigner.ColumnSet = this.cboColumnSet.Value as Infragistics.Win.UltraWinTree.UltraTreeColumnSet;
		}

		private void ColumnSetDesignerDialog_Closed(object sender, System.EventArgs e)
		{
			// Closed follows Closing, so settings are already saved. Any result other than OK
			// leaves the shown set's edits uncommitted, while sets committed by earlier combo
			// switches stay changed.
			if ( this.DialogResult == DialogResult.OK )
				this.columnSetLayoutDesigner.UpdateColumnSet( );
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Undo all the changes to the column sets. Even though we don't do anything
			// in this event handler, the undo will be done because we set the DialogResult 
			// value of the CancelButton to Cancel so the Form will be closed and then
			// we'll apply the changes only if the dialog result is OK.
			//
		}

		private void chkShowAdorners_CheckedChanged(object sender, System.EventArgs e)
		{
			// Toggles the designer's resize guides live; the value is persisted as
			// ShowResizingGuides when the dialog closes.
			this.columnSetLayoutDesigner.DisplayAdorners = chkShowAdorners.Checked;
		}
		
	}

	#endregion // ColumnSetDesignerDialog
}
