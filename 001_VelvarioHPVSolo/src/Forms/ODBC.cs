/*
 * Shows a fixed-size dialog that builds an ODBC connection string for one named data source. The
 * constructor shows the DSN read-only and prefills the username from that DSN's registry key,
 * under the current user or the local machine. Each time the window activates, focus moves to the
 * password box. ConnectionString is rebuilt from the three text boxes every time it is read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

using Microsoft.Win32;

namespace Velvario.HPV_Solo.Forms
{
	public class ODBC : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox txtUsername;
		private System.Windows.Forms.Label lblUsername;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Label lblDataSource;
		private System.Windows.Forms.Button cmdOpen;
		private System.ComponentModel.Container components = null;

		private string _dsn;
        private System.Windows.Forms.TextBox txtDSN;
		/// <summary>
		/// The registry scope read by the constructor: 0 means HKEY_CURRENT_USER and 1 means
		/// HKEY_LOCAL_MACHINE. Any other value skips the username prefill.
		/// </summary>
		private int _type;	// User or Machine

		/// <summary>
		/// Gets the resulting Connection String.
		/// </summary>
		public string ConnectionString
		{
			// Each part depends on the one before it: UID is added only when there is a DSN, and
			// PWD only when there is a UID. For example, DSN "Sales", user "Admin" and an empty
			// password give "DSN=Sales;UID=Admin". An empty DSN gives an empty string, whatever
			// else is typed.
			get 
			{
				StringBuilder cs = new StringBuilder("");

				if (txtDSN.Text != "")
				{
					cs.Append("DSN=" + txtDSN.Text);

					if (txtUsername.Text != "")
					{
						cs.Append(";UID=" + txtUsername.Text);
						
						if (txtPassword.Text != "") 
						{
							cs.Append(";PWD=" + txtPassword.Text);
						}
					}
				}
				return cs.ToString();
			}
		}

		/// <summary>
		/// Create an Instance of ODBC with the specified DataSourceName (DSN).
		/// </summary>
		/// <param name="_DSN">The name of the DataSource.</param>
		/// <param name="_Type">The scope of the DSN (0 = currentuser, 1 = localmachine).</param>
		public ODBC(string _DSN, int _Type)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			_dsn = _DSN;
			_type = _Type;

			txtDSN.Text = _dsn;
			RegistryKey reg;

			// If the key is missing, the username stays blank. If the driver path contains
			// odbcjt32.dll, the user is the fixed "Admin". Otherwise the key's LastUser value is
			// used, or an empty string when that value is absent.
			switch (_type)
			{
				case 0:
					// Open the CurrentUser Registry
					reg = Registry.CurrentUser.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\" + _dsn, false);
					if (reg != null)
					{
						string driver = reg.GetValue("Driver", "").ToString();
						if (driver.IndexOf("odbcjt32.dll") >= 0)
						{
							txtUsername.Text = "Admin";
						}
						else
						{
							txtUsername.Text = reg.GetValue("LastUser", "").ToString();
						}
					}
					break;
				case 1:
					// Open the LocalMachine Registry
					reg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\" + _dsn, false);
					if (reg != null)
					{
						string driver = reg.GetValue("Driver", "").ToString();
						if (driver.IndexOf("odbcjt32.dll") >= 0)
						{
							txtUsername.Text = "Admin";
						}
						else
						{
							txtUsername.Text = reg.GetValue("LastUser", "").ToString();
						}
					}
					break;
			}
			// Passing false applies translated captions only when the global language is not "En".
			this.SetLanguage(false);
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
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.lblUsername = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtDSN = new System.Windows.Forms.TextBox();
			this.lblDataSource = new System.Windows.Forms.Label();
			this.cmdOpen = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtUsername
			// 
			this.txtUsername.Location = new System.Drawing.Point(88, 48);
			this.txtUsername.Name = "txtUsername";
			this.txtUsername.Size = new System.Drawing.Size(208, 20);
			this.txtUsername.TabIndex = 3;
			this.txtUsername.Text = "";
			// 
			// lblUsername
			// 
			this.lblUsername.Location = new System.Drawing.Point(8, 48);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size(80, 21);
			this.lblUsername.TabIndex = 2;
			this.lblUsername.Text = "Username:";
			this.lblUsername.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(8, 80);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(80, 21);
			this.lblPassword.TabIndex = 4;
			this.lblPassword.Text = "Password:";
			this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(88, 80);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(208, 20);
			this.txtPassword.TabIndex = 5;
			this.txtPassword.Text = "";
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(8, 120);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(88, 24);
			this.cmdCancel.TabIndex = 2;
			this.cmdCancel.Text = "Cancel";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.groupBox1.Controls.Add(this.txtDSN);
			this.groupBox1.Controls.Add(this.txtPassword);
			this.groupBox1.Controls.Add(this.lblPassword);
			this.groupBox1.Controls.Add(this.lblDataSource);
			this.groupBox1.Controls.Add(this.lblUsername);
			this.groupBox1.Controls.Add(this.txtUsername);
			this.groupBox1.Location = new System.Drawing.Point(8, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(312, 112);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// txtDSN
			// 
			this.txtDSN.Location = new System.Drawing.Point(88, 16);
			this.txtDSN.Name = "txtDSN";
			this.txtDSN.ReadOnly = true;
			this.txtDSN.Size = new System.Drawing.Size(208, 20);
			this.txtDSN.TabIndex = 1;
			this.txtDSN.Text = "";
			// 
			// lblDataSource
			// 
			this.lblDataSource.Location = new System.Drawing.Point(8, 16);
			this.lblDataSource.Name = "lblDataSource";
			this.lblDataSource.Size = new System.Drawing.Size(80, 21);
			this.lblDataSource.TabIndex = 0;
			this.lblDataSource.Text = "Data Source:";
			this.lblDataSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmdOpen
			// 
			this.cmdOpen.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cmdOpen.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOpen.Location = new System.Drawing.Point(232, 120);
			this.cmdOpen.Name = "cmdOpen";
			this.cmdOpen.Size = new System.Drawing.Size(88, 24);
			this.cmdOpen.TabIndex = 1;
			this.cmdOpen.Text = "Open";
			// 
			// ODBC
			//
			this.AcceptButton = this.cmdOpen;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(328, 151);
			this.Controls.Add(this.cmdOpen);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cmdCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(334, 208);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(334, 144);
			this.Name = "ODBC";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ODBC Connection";
			this.Activated += new System.EventHandler(this.ODBC_Activated);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// This runs on every activation, so returning to the dialog puts the caret back in the
		/// password box.
		/// </summary>
		private void ODBC_Activated(object sender, System.EventArgs e)
		{
			txtPassword.Focus();
		}

		#region Language

		/// <summary>
		/// Sets the Language for Solo.
		/// </summary>
		/// <param name="ByPass">ByPass the Language if language is English.</param>
		public void SetLanguage(bool ByPass)
		{
			// The second test reduces to Global.Language != "En". Passing true forces the
			// dictionary captions even for English.
			if (ByPass || (!ByPass && Global.Language != "En"))
			{			
				// Set title
                this.Text = Global.lang.HPVDictionary["kFRMODBC"].ToString();
				lblDataSource.Text = Global.lang.HPVDictionary["kFRMODBC_DataSource"].ToString();
				lblUsername.Text = Global.lang.HPVDictionary["kFRMODBC_Username"].ToString();
				lblPassword.Text = Global.lang.HPVDictionary["kFRMODBC_Password"].ToString();
				cmdCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
				cmdOpen.Text = Global.lang.HPVDictionary["kFile_Open"].ToString();
			}
		}
		#endregion
	}
}
