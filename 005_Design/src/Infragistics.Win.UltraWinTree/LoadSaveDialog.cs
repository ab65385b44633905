/*
 * Lets the user save the given UltraTree's configuration to a file, or load it back, in binary or
 * XML. Two pairs of radio buttons pick the direction and the format. The file name is typed in, or
 * picked with the "..." button, which opens a save or open file dialog filtered for the chosen
 * format. The Load/Save button stays disabled until the name box is non-empty. Its click opens the
 * file, calls the tree's matching save or load method, reports the outcome in a message box, and
 * closes the form only on success.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinTree 
{
	/// <summary>
	/// Utility Load/Save Dialog for Tree Configuration.
	/// </summary>
	internal class LoadSaveDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.Button cmdLoadSave;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.RadioButton opLoad;
		private System.Windows.Forms.RadioButton opSave;
		private System.Windows.Forms.TextBox txtFilename;
		private System.Windows.Forms.RadioButton opXml;
		private System.Windows.Forms.RadioButton opBinary;
		private System.Windows.Forms.Button cmdGetFilename;
		private System.Windows.Forms.GroupBox grpOption;
		private System.Windows.Forms.GroupBox grpFormat;
		private System.Windows.Forms.Label lblFilename;

		/// <summary>
		/// Tree whose configuration is saved or loaded; set once by the constructor.
		/// </summary>
		private UltraTree tree = null;

		internal LoadSaveDialog(UltraTree tree)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.tree = tree;

			// Localized strings replace the designer literals. The action button starts with the
			// Load caption to match opLoad, which is checked by default.
			this.Text = Shared.SR.GetString("LoadSaveDialogTitle");
			this.grpOption.Text = Shared.SR.GetString("LoadSaveDialogOptionLiteral");
			this.opLoad.Text = Shared.SR.GetString("LoadSaveDialogOption_Load");
			this.opSave.Text = Shared.SR.GetString("LoadSaveDialogOption_Save");
			this.grpFormat.Text = Shared.SR.GetString("LoadSaveDialogFormatLiteral");
			this.opBinary.Text = Shared.SR.GetString("LoadSaveDialogFormat_Binary");
			this.opXml.Text = Shared.SR.GetString("LoadSaveDialogFormat_Xml");
			this.cmdLoadSave.Text = Shared.SR.GetString("LoadSaveDialogOption_Load");
			this.cmdClose.Text = Shared.SR.GetString("LoadSaveDialogCloseButton");
			this.lblFilename.Text = Shared.SR.GetString("LoadSaveDialogFilenameLiteral");

			// These are necessary to set the text for the Maximize and Minimize buttons
			// in the dialog.  They have to be set BEFORE the control box is turned off.
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			// These steps end with ControlBox on and the maximize and minimize boxes hidden, so
			// the title bar offers only the close box.
			this.ControlBox = true;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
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
			this.cmdLoadSave = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.opLoad = new System.Windows.Forms.RadioButton();
			this.grpOption = new System.Windows.Forms.GroupBox();
			this.opSave = new System.Windows.Forms.RadioButton();
			this.lblFilename = new System.Windows.Forms.Label();
			this.txtFilename = new System.Windows.Forms.TextBox();
			this.grpFormat = new System.Windows.Forms.GroupBox();
			this.opXml = new System.Windows.Forms.RadioButton();
			this.opBinary = new System.Windows.Forms.RadioButton();
			this.cmdGetFilename = new System.Windows.Forms.Button();
			grpOption.SuspendLayout();
			grpFormat.SuspendLayout();
			this.SuspendLayout();
            // 
            // cmdLoadSave
            // 
            this.cmdLoadSave.Enabled = false;
            this.cmdLoadSave.Location = new System.Drawing.Point(288, 14);
            this.cmdLoadSave.Name = "cmdLoadSave";
            this.cmdLoadSave.Size = new System.Drawing.Size(72, 24);
            this.cmdLoadSave.TabIndex = 9;
            this.cmdLoadSave.Text = "Load";
            this.cmdLoadSave.Click += new System.EventHandler(this.cmdLoadSave_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Location = new System.Drawing.Point(288, 46);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(72, 24);
            this.cmdClose.TabIndex = 10;
            this.cmdClose.Text = "Close";
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // opLoad
            // 
            this.opLoad.Checked = true;
            this.opLoad.Location = new System.Drawing.Point(16, 24);
            this.opLoad.Name = "opLoad";
            this.opLoad.Size = new System.Drawing.Size(88, 16);
            this.opLoad.TabIndex = 1;
            this.opLoad.TabStop = true;
            this.opLoad.Text = "Load";
            this.opLoad.CheckedChanged += new System.EventHandler(this.opLoad_CheckedChanged);
            // 
            // grpOption
            // 
            this.grpOption.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.opSave,
            this.opLoad});
            this.grpOption.Location = new System.Drawing.Point(11, 9);
            this.grpOption.Name = "grpOption";
            this.grpOption.Size = new System.Drawing.Size(120, 80);
            this.grpOption.TabIndex = 0;
            this.grpOption.TabStop = false;
            this.grpOption.Text = "Option";
            // 
            // opSave
            // 
            this.opSave.Location = new System.Drawing.Point(16, 51);
            this.opSave.Name = "opSave";
            this.opSave.Size = new System.Drawing.Size(88, 16);
            this.opSave.TabIndex = 2;
            this.opSave.Text = "Save";
            this.opSave.CheckedChanged += new System.EventHandler(this.opSave_CheckedChanged);
            // 
            // lblFilename
            // 
            this.lblFilename.Location = new System.Drawing.Point(11, 106);
            this.lblFilename.Name = "lblFilename";
            this.lblFilename.Size = new System.Drawing.Size(232, 16);
            this.lblFilename.TabIndex = 6;
            this.lblFilename.Text = "File";
            // 
            // txtFilename
            // 
            this.txtFilename.BackColor = System.Drawing.SystemColors.Control;
            this.txtFilename.Location = new System.Drawing.Point(11, 122);
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.Size = new System.Drawing.Size(229, 21);
            this.txtFilename.TabIndex = 7;
            this.txtFilename.Text = "";
            this.txtFilename.TextChanged += new System.EventHandler(this.txtFilename_TextChanged);
            // 
            // grpFormat
            // 
            this.grpFormat.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.opXml,
            this.opBinary});
            this.grpFormat.Location = new System.Drawing.Point(144, 9);
            this.grpFormat.Name = "grpFormat";
            this.grpFormat.Size = new System.Drawing.Size(120, 80);
            this.grpFormat.TabIndex = 3;
            this.grpFormat.TabStop = false;
            this.grpFormat.Text = "Format";
            // 
            // opXml
            // 
            this.opXml.Location = new System.Drawing.Point(16, 51);
            this.opXml.Name = "opXml";
            this.opXml.Size = new System.Drawing.Size(88, 16);
            this.opXml.TabIndex = 5;
            this.opXml.Text = "XML";
            // 
            // opBinary
            // 
            this.opBinary.Checked = true;
            this.opBinary.Location = new System.Drawing.Point(16, 24);
            this.opBinary.Name = "opBinary";
            this.opBinary.Size = new System.Drawing.Size(88, 16);
            this.opBinary.TabIndex = 4;
            this.opBinary.TabStop = true;
            this.opBinary.Text = "Binary";
            // 
            // cmdGetFilename
            // 
            this.cmdGetFilename.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdGetFilename.Location = new System.Drawing.Point(242, 122);
            this.cmdGetFilename.Name = "cmdGetFilename";
            this.cmdGetFilename.Size = new System.Drawing.Size(22, 20);
            this.cmdGetFilename.TabIndex = 8;
            this.cmdGetFilename.Text = "...";
            this.cmdGetFilename.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdGetFilename.Click += new System.EventHandler(this.cmdGetFilename_Click);
            // 
            // LoadSaveDialog
            // 
            this.AcceptButton = this.cmdLoadSave;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(371, 155);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.cmdGetFilename,
                                                                          this.txtFilename,
                                                                          this.lblFilename,
                                                                          this.grpOption,
                                                                          this.cmdClose,
                                                                          this.cmdLoadSave,
                                                                          this.grpFormat});
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadSaveDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Load/Save Configuration";
            grpOption.ResumeLayout(false);
            grpFormat.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region Private methods

		/// <summary>
		/// The action button's caption follows the selected direction; the click handler itself
		/// reads opSave.Checked, not the caption.
		/// </summary>
		private void opLoad_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cmdLoadSave.Text = Shared.SR.GetString("LoadSaveDialogOption_Load");
		}

		private void opSave_CheckedChanged(object sender, System.EventArgs e)
		{
			this.cmdLoadSave.Text = Shared.SR.GetString("LoadSaveDialogOption_Save");
		}

		/// <summary>
		/// Every edit, including one made by the file dialogs, re-evaluates whether the action
		/// button is enabled.
		/// </summary>
		private void txtFilename_TextChanged(object sender, System.EventArgs e)
		{
			this.SetLoadSaveButtonEnabledStatus();
		}

		private void cmdGetFilename_Click(object sender, System.EventArgs e)
		{
			// The dialog type follows the direction selected at click time. Switching the option
			// later does not clear an already chosen name.
			if (this.opSave.Checked)
			{
				SaveFileDialog dlg = new SaveFileDialog();

				dlg.Title = Shared.SR.GetString("LoadSaveDialog_SelectSaveFileDialogTitle");

				if (this.opBinary.Checked)
				{
					dlg.Filter = Shared.SR.GetString("LoadSaveDialog_BinaryFilter");
				}
				else
				{
					dlg.Filter = Shared.SR.GetString("LoadSaveDialog_XMLFilter");
				}

				// OverwritePrompt asks before an existing file is replaced, and AddExtension
				// appends DefaultExt when the typed name has no extension.
				dlg.OverwritePrompt = true;
				dlg.AddExtension = true;
				dlg.DefaultExt = ".dat";

				dlg.ShowDialog(this);

				// A cancelled dialog leaves FileName empty, so the text box keeps its previous
				// contents.
				if (dlg.FileName != String.Empty)
				{
					this.txtFilename.Text = dlg.FileName;
				}
			}
			else
			{
				OpenFileDialog dlg = new OpenFileDialog();

				dlg.Title = Shared.SR.GetString("LoadSaveDialog_SelectLoadFileDialogTitle");

				if (this.opBinary.Checked)
				{
					dlg.Filter = Shared.SR.GetString("LoadSaveDialog_BinaryFilter");
				}
				else
				{
					dlg.Filter = Shared.SR.GetString("LoadSaveDialog_XMLFilter");
				}

				dlg.AddExtension = false;
				// CheckFileExists makes the dialog refuse names of files that do not exist.
				dlg.CheckFileExists = true;
				dlg.RestoreDirectory = false;

				dlg.ShowDialog(this);

				if (dlg.FileName != String.Empty)
				{
					this.txtFilename.Text = dlg.FileName;
				}
			}
		}

		private void cmdLoadSave_Click(object sender, System.EventArgs e)
		{
			// Stays null when the file cannot be opened; the null check below turns that into the
			// error message.
			FileStream fs = null;

			if (opSave.Checked)
			{
				try
				{
					// FileMode.Create makes a new file, or truncates an existing one, before the
					// tree writes to it.
					fs = new FileStream(this.txtFilename.Text, System.IO.FileMode.Create);
				}
				catch
				{
					// fs stays null: the error message below
				}

				if (fs != null)
				{
					fs.Seek(0, SeekOrigin.Begin);

					try 
					{
						if (this.opBinary.Checked)
						{
							this.tree.SaveAsBinary(fs);
						}
						else
						{
							this.tree.SaveAsXml(fs);
						}

						// The success message appears before the stream and the form close. Any
						// exception from the save shows the error instead and leaves the form
						// open, so another name can be tried.
						MessageBox.Show(this, Shared.SR.GetString("LoadSaveDialog_SaveSuccessful"), Shared.SR.GetString("LoadSaveDialog_SaveSuccessfulTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						fs.Close();
						this.Close();
					}
					catch
					{
						MessageBox.Show(this, Shared.SR.GetString("LoadSaveDialog_SaveError"), Shared.SR.GetString("LoadSaveDialog_SaveErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						fs.Close();
					}
				}
				else
				{
					MessageBox.Show(this, Shared.SR.GetString("LoadSaveDialog_SaveError"), Shared.SR.GetString("LoadSaveDialog_SaveErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			else
			{
				try
				{
					// FileMode.Open fails for a missing file, leaving fs null and showing the load
					// error.
					fs = new FileStream(this.txtFilename.Text, System.IO.FileMode.Open);
				}
				catch
				{
					// fs stays null: the error message below
				}

				if (fs != null)
				{
					fs.Seek(0, SeekOrigin.Begin);
					
					try 
					{
						if (this.opBinary.Checked)
						{
							this.tree.LoadFromBinary(fs);
						}
						else
						{
							this.tree.LoadFromXml(fs);
						}

						// The form closes only after a load completes without an exception.
						MessageBox.Show(this, Shared.SR.GetString("LoadSaveDialog_LoadSuccessful"), Shared.SR.GetString("LoadSaveDialog_LoadSuccessfulTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
						fs.Close();
						this.Close();
					}
					catch
					{
						MessageBox.Show(this, Shared.SR.GetString("LoadSaveDialog_LoadError"), Shared.SR.GetString("LoadSaveDialog_LoadErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						fs.Close();
					}
				}
				else
				{
					MessageBox.Show(this, Shared.SR.GetString("LoadSaveDialog_LoadError"), Shared.SR.GetString("LoadSaveDialog_LoadErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void SetLoadSaveButtonEnabledStatus()
		{
			// Any non-empty text enables the button, even whitespace such as " ", so a bad name is
			// caught only when the file is opened.
			if (this.txtFilename.Text == String.Empty)
			{
				this.cmdLoadSave.Enabled = false;
			}
			else
			{
				this.cmdLoadSave.Enabled = true;
			}
		}
		#endregion

	}
}
