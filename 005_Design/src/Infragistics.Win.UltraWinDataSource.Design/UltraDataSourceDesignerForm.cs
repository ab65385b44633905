/*
 * Dialog that edits an UltraDataSource through a hosted UltraDataSourceDesignerControl, with all
 * edits wrapped in a designer transaction. The constructor builds the UI and then opens a
 * transaction: it fetches the change and host services from the data source's site, raises a
 * changing/changed pair and turns off the component's designer change notifications. OK and Apply
 * commit by pushing pending grid edits, turning notifications back on and committing the
 * transaction; Apply then opens a fresh one. Cancel resets the data source and cancels the
 * transaction. The dialog's location and client size are kept under a current-user registry key,
 * read on Load and written on Closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Microsoft.Win32;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;

namespace Infragistics.Win.UltraWinDataSource.Design
{
	/// <summary>
	/// Summary description for UltraDataSourceDesignerForm.
	/// </summary>
	public class UltraDataSourceDesignerForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Subkey of HKEY_CURRENT_USER holding DialogX, DialogY, DialogWidth and DialogHeight.
        /// </summary>
        internal const string REG_KEY = @"Software\Infragistics\UltraWinDataSource\DesignerDialog";

        Infragistics.Win.Misc.UltraButton ultraButtonOK;
		Infragistics.Win.Misc.UltraButton ultraButtonApply;
		Infragistics.Win.Misc.UltraButton ultraButtonCancel;
		private System.Windows.Forms.Panel panel1;
		private System.ComponentModel.Container components = null;
		private UltraDataSourceDesignerControl ultraDataSourceDesigner1;
		private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource;
		private System.ComponentModel.Design.IComponentChangeService componentService;
		private System.ComponentModel.Design.IDesignerHost designerHostService;
		private UltraLabelEx lblTitle;
        private Panel panel2;
		/// <summary>
		/// Stays null when the data source has no site or the site offers no IDesignerHost; commit
		/// and cancel then skip the transaction step.
		/// </summary>
		private System.ComponentModel.Design.DesignerTransaction transaction=null;
		/// <summary>
		/// Order matters: InitializeUI needs both the panel2 created by InitializeComponent and the
		/// ultraDataSource field set here.
		/// </summary>
		public UltraDataSourceDesignerForm( Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource )
		{			
			InitializeComponent();
			this.ultraDataSource = ultraDataSource;				
			
			this.InitializeUI();
			//
			// Start transaction
			this.BeginTransaction();						
		}		

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UltraDataSourceDesignerForm));
			this.ultraButtonOK = new Infragistics.Win.Misc.UltraButton();
			this.ultraButtonApply = new Infragistics.Win.Misc.UltraButton();
			this.ultraButtonCancel = new Infragistics.Win.Misc.UltraButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblTitle = new Infragistics.Win.UltraLabelEx();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraButtonOK
			// 
			this.ultraButtonOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.ultraButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ultraButtonOK.Location = new System.Drawing.Point(312, 8);
			this.ultraButtonOK.Name = "ultraButtonOK";
			this.ultraButtonOK.Size = new System.Drawing.Size(96, 24);
			this.ultraButtonOK.TabIndex = 1;
			this.ultraButtonOK.Text = "OK";
			this.ultraButtonOK.Click += new System.EventHandler(this.ultraButtonOK_Click);
			// 
			// ultraButtonApply
			// 
			this.ultraButtonApply.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.ultraButtonApply.Enabled = false;
			this.ultraButtonApply.Location = new System.Drawing.Point(520, 8);
			this.ultraButtonApply.Name = "ultraButtonApply";
			this.ultraButtonApply.Size = new System.Drawing.Size(96, 24);
			this.ultraButtonApply.TabIndex = 2;
			this.ultraButtonApply.Text = "Apply";
			this.ultraButtonApply.Click += new System.EventHandler(this.ultraButtonApply_Click);
			// 
			// ultraButtonCancel
			// 
			this.ultraButtonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.ultraButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ultraButtonCancel.Location = new System.Drawing.Point(416, 8);
			this.ultraButtonCancel.Name = "ultraButtonCancel";
			this.ultraButtonCancel.Size = new System.Drawing.Size(96, 24);
			this.ultraButtonCancel.TabIndex = 3;
			this.ultraButtonCancel.Text = "Cancel";
			this.ultraButtonCancel.Click += new System.EventHandler(this.ultraButtonCancel_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.ultraButtonApply,
																				 this.ultraButtonCancel,
																				 this.ultraButtonOK});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 382);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(624, 40);
			this.panel1.TabIndex = 4;
			// 
			// lblTitle
			// 
			appearance1.FontData.Name = "Trebuchet MS";
			appearance1.FontData.SizeInPoints = 18F;
			appearance1.Image = ((System.Drawing.Bitmap)(resources.GetObject("appearance1.Image")));
			appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.lblTitle.Appearance = appearance1;
			this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblTitle.ImageSize = new System.Drawing.Size(32, 32);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Padding = new System.Drawing.Size(5, 0);
			this.lblTitle.Size = new System.Drawing.Size(624, 40);
			this.lblTitle.Style = Infragistics.Win.UltraLabelExStyle.Office2003OutlookNavPaneCurrentGroupHeader;
			this.lblTitle.TabIndex = 12;
			this.lblTitle.Text = "UltraDataSource Designer";
			// 
			// panel2
			// 
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(624, 342);
			this.panel2.TabIndex = 13;
			// 
			// UltraDataSourceDesignerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(624, 422);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel2,
																		  this.lblTitle,
																		  this.panel1});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MinimizeBox = false;
			this.Name = "UltraDataSourceDesignerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "UltraDataSource Designer";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.UltraDataSourceDesignerForm_Closing);
			this.Load += new System.EventHandler(this.UltraDataSourceDesignerForm_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The designer control is built here rather than in InitializeComponent because it needs
		/// the data source; its DirtyStateChanged event drives the Apply button, and the literal
		/// texts set earlier are replaced with localized strings.
		/// </summary>
		private void InitializeUI()
		{
			this.ultraDataSourceDesigner1 = new UltraDataSourceDesignerControl(  this.ultraDataSource);
			this.ultraDataSourceDesigner1.DirtyStateChanged += new UltraDataSourceDesignerControl.DirtyStateChangedEventHandler(ultraDataSourceDesignerControl1_DirtyStateChanged);
           
			this.ultraDataSourceDesigner1.Dock = DockStyle.Fill;
		    
			this.panel2.Controls.Add(ultraDataSourceDesigner1);            

			//Translations
			this.Text = Shared.SR.GetString( "DesignerForm_Title" );
			this.lblTitle.Text = Shared.SR.GetString( "DesignerForm_Title2" );
			this.ultraButtonOK.Text= Shared.SR.GetString( "DesignerForm_BtnOK" );
			this.ultraButtonApply.Text = Shared.SR.GetString( "DesignerForm_BtnApply" );
			this.ultraButtonCancel.Text = Shared.SR.GetString( "DesignerForm_BtnCacnel" );			
		}

		/// <summary>
		/// Runs once from the constructor and again after each successful Apply; if Site is null
		/// the service fields keep whatever they held before.
		/// </summary>
		private void BeginTransaction()
		{
			System.IServiceProvider site;
			// Get the component change service
			//
			if ( ultraDataSource.Site!=null )
			{
				site = ultraDataSource.Site;
				this.componentService = site.GetService( typeof ( System.ComponentModel.Design.IComponentChangeService ) ) as System.ComponentModel.Design.IComponentChangeService;
				this.designerHostService = site.GetService( typeof ( System.ComponentModel.Design.IDesignerHost ) ) as System.ComponentModel.Design.IDesignerHost;				
			}
			//
			// Create designer transaction
			if ( designerHostService !=null )						
				transaction = designerHostService.CreateTransaction( Shared.SR.GetString( "DesignerTransactionName" ));			
			//
			// Notify the Component changed it's occuring to get 
			// DataSelectionList updated.
			if ( componentService!=null )
			{
				componentService.OnComponentChanging( this.ultraDataSource, null );
				componentService.OnComponentChanged( this.ultraDataSource, null, null, null );
			}
			//
			// Stop the change notifications
			//
			((Shared.IUltraComponent)this.ultraDataSource).DesignerChangeNotificationsEnabled = false;
		}


		/// <summary>
		/// Returns false when pushing grid edits throws; notifications then stay disabled and the
		/// transaction stays open, so the user can fix the data and retry, or cancel.
		/// </summary>
		private bool CommitTransaction()
		{
			try
			{
				this.ultraDataSourceDesigner1.ultraGridDataEntry.UpdateData();
				this.ultraDataSourceDesigner1.IsDirty = false;
			}
			catch
			{				
				MessageBox.Show( this.FindForm(), 					
					Shared.SR.GetString( "UltraDataSourceDesigner_FailedToUpdateDataMessage" ),
					Shared.SR.GetString( "UltraDataSourceDesigner_FailedToUpdateDataTitle" ), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error ); 					
				return false;
			}
			//
			//Restart change notification
			//
			((Shared.IUltraComponent)this.ultraDataSource).DesignerChangeNotificationsEnabled = true;
			if ( transaction !=null )
				transaction.Commit();
			return true;
		}

		/// <summary>
		/// Initializing is raised while notifications are restored and the data source is reset,
		/// then put back to its earlier value even if Reset or Cancel throws.
		/// </summary>
		private void CancelTransaction()
		{
			IDataSourceDesignInfo designInfo = this.ultraDataSource;
			bool wasInitializing = designInfo.Initializing;
			designInfo.Initializing = true;
			try
			{
				//
				//Restart change notification
				//
				((Shared.IUltraComponent)this.ultraDataSource).DesignerChangeNotificationsEnabled = true;
				this.ultraDataSource.Reset();
				if ( transaction !=null )
					transaction.Cancel();
			}
			finally
			{
				designInfo.Initializing = wasInitializing;
			}
		}

        /// <summary>
        /// Any missing value falls back to the form's current bounds. Location is applied only when
        /// the saved point lies inside the bounds of the screen Screen.FromPoint picks; for
        /// example, a point left on a disconnected monitor is rejected and the default centred
        /// position is kept. Size is applied without such a check.
        /// </summary>
        private void ApplySettingsFromRegistry()
        {
            RegistryKey settingsKey = null;
            try
            {
                //Retrieve any previously saved settings...
                settingsKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REG_KEY);
                if (settingsKey != null)
                {
                    int left = Convert.ToInt32(settingsKey.GetValue("DialogX", this.Left));
                    int top = Convert.ToInt32(settingsKey.GetValue("DialogY", this.Top));
                    System.Drawing.Point locationPoint = new System.Drawing.Point(left, top);
                    System.Windows.Forms.Screen screen = System.Windows.Forms.Screen.FromPoint(locationPoint);
                    if (screen.Bounds.Contains(locationPoint))
                        this.Location = locationPoint;

                    int width = Convert.ToInt32(settingsKey.GetValue("DialogWidth", this.Width));
                    int height = Convert.ToInt32(settingsKey.GetValue("DialogHeight", this.Height));

                    this.ClientSize = new System.Drawing.Size(width, height);

                }
            }
            finally
            {
                if (settingsKey != null)
                    settingsKey.Close();
            }
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it; the saved size is the client size, which
        /// matches how ApplySettingsFromRegistry restores it.
        /// </summary>
        private void SaveSettingsToRegistry()
        {
            RegistryKey settingsKey = null;
            try
            {
                settingsKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(REG_KEY);
                if (settingsKey != null)
                {
                    settingsKey.SetValue("DialogX", this.Location.X);
                    settingsKey.SetValue("DialogY", this.Location.Y);
                    settingsKey.SetValue("DialogWidth", this.ClientSize.Width);
                    settingsKey.SetValue("DialogHeight", this.ClientSize.Height);
                }
            }
            finally
            {
                if (settingsKey != null)
                    settingsKey.Close();
            }
        }

		private void UltraDataSourceDesignerForm_Load(object sender, System.EventArgs e)
		{
            ApplySettingsFromRegistry();
		}

		/// <summary>
		/// The button's DialogResult of OK closes the form after this handler; resetting it to None
		/// keeps the dialog open.
		/// </summary>
		private void ultraButtonOK_Click(object sender, System.EventArgs e)
		{
			// the dialog stays open for the user to correct the data or cancel
			if ( !CommitTransaction() )
				this.DialogResult = DialogResult.None;
		}

		/// <summary>
		/// A new transaction is opened only on success; on failure the current one stays open for
		/// another attempt.
		/// </summary>
		private void ultraButtonApply_Click(object sender, System.EventArgs e)
		{
            if ( CommitTransaction() )
                BeginTransaction();
		}

		/// <summary>
		/// The button's DialogResult of Cancel closes the form once the data source has been reset.
		/// </summary>
		private void ultraButtonCancel_Click(object sender, System.EventArgs e)
		{			
			CancelTransaction();
		}

		private void ultraDataSourceDesignerControl1_DirtyStateChanged(object sender, UltraDataSourceDesignerControl.DirtyStateChangedEventArgs e)
		{
			this.ultraButtonApply.Enabled = e.DirtyState;
		}

		/// <summary>
		/// Runs on every close, whether by OK or Cancel, and also lets the hosted designer control
		/// store its own settings.
		/// </summary>
		private void UltraDataSourceDesignerForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.SaveSettingsToRegistry();
            if (this.ultraDataSourceDesigner1 != null)
                this.ultraDataSourceDesigner1.SaveSettingsToRegistry();
        }
	}
}
