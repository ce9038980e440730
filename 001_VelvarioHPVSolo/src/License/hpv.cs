/*
 * Shows the startup license form. The constructor loads settings and the language into Global,
 * reads the license state, localizes the labels and lets SetMode choose what to show. The caller
 * reads HPVAction once the form closes. A complete license hides every button and sets HPVAction
 * without any click. An invalid license first shows TrialExpired, then checks the license again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV_Solo.License;
using Velvario.HPV_Solo.Utils;
using Velvario.HPV7.Mpp;
using System.Reflection;

namespace Velvario.HPV_Solo.License
{
	/// <summary>
	/// Summary description for hpv.
	/// </summary>
	public class hpv : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblViewsLeft;
		/// <summary>
		/// Set in the constructor and read again after the TrialExpired and Register dialogs close.
		/// </summary>
		public LicenseRW.LicenseTypes licenseType; 
		public int HPVAction;//1 = Try 2 = view 3 = cancel
		private System.Windows.Forms.Button btnTry;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Button btnPurchase;
		private System.Windows.Forms.Label lbl2007;
		private System.Windows.Forms.Label lblBuild;
		private System.Windows.Forms.Label lblTrialVersion;

		// Declare the components variable using
		// the designer (in this case, an empty variable).
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Order matters here. Global.lang must be assigned before SetLanguage reads HPVDictionary.
		/// SetLanguage puts the template containing $VERSION$ into lblBuild, so the version
		/// replacement must follow it. SetMode fills placeholders in the localized text, so it runs
		/// last. Any exception is reported, and the form is still created.
		/// </summary>
		public hpv()
		{
			//
			// Required for Windows Form Designer support
			//
			try
			{
				// Designer initialization
				InitializeComponent();

				// Build number
				Version Build = this.GetType().Assembly.GetName().Version;

				// GetLicenses builds its path from Global.GetAppPath, so mAppPath must be set
				// before this form is created.
				Global.Settings = new Recent(Global.GetSettingsPath(), Global.GetAppPath());
				Lang currentLang = new Lang();
				currentLang.PathToLangFile = Global.LanguagePath;
				currentLang.LoadLangFile();
				Global.lang = currentLang;

				//
				// Check for a valid license or set to trial mode
				//
				licenseType = LicenseRW.GetLicenses();
				SetLanguage();
				lblBuild.Text = lblBuild.Text.Replace("$VERSION$", Build.ToString());
				SetMode();
			}
			catch(Exception error)
			{
				ErrorHandler.ShowError("hpv", "hpv", error);
			}
		}
		/// <summary>
		/// Re-enters itself only after the license has become Trial or Complete, so it goes at most
		/// one level deep. If the license stays NotValid, the buttons stay visible and HPVAction
		/// keeps its default of 0 until one is clicked.
		/// </summary>
		public void SetMode()
		{
			if(licenseType == LicenseRW.LicenseTypes.Complete)
			{
				lblTrialVersion.Visible = false;
				lblViewsLeft.Visible = false;
				btnTry.Visible = false;
				btnOK.Visible = false;
				btnCancel.Visible = false;
				btnPurchase.Visible = false;
				HPVAction = 2;// bypass all and move forward to open a file

			}
			else if (licenseType == LicenseRW.LicenseTypes.Trial) 
			{
                // With RemainingViews at 18, "$REMAINING$" becomes "18" and "$TOTAL$" becomes
                // "30".
                lblViewsLeft.Text = lblViewsLeft.Text.Replace("$REMAINING$", LicenseRW.RemainingViews.ToString()).Replace("$TOTAL$", LicenseRW.TotalDays.ToString());
			} 
			else if (licenseType == LicenseRW.LicenseTypes.NotValid)
			{
				TrialExpired trialExpired = new TrialExpired();
				trialExpired.ShowDialog();
				licenseType = LicenseRW.GetLicenses();
				if (licenseType != LicenseRW.LicenseTypes.NotValid)
				{
					SetMode();
				}
			}
		}
		private void SetLanguage()
		{
			lblCopyright.Text = Global.lang.HPVDictionary["kFRMAbout_Copy"].ToString();

			lblViewsLeft.Text = Global.lang.HPVDictionary["kLicense_Days"].ToString();
			lblTrialVersion.Text = Global.lang.HPVDictionary["kLicense_TrialVersion"].ToString();
			lblBuild.Text = Global.lang.HPVDictionary["kLicense_Build"].ToString();
			btnTry.Text = Global.lang.HPVDictionary["kLicense_Try"].ToString();
			btnOK.Text = Global.lang.HPVDictionary["kLicense_Register"].ToString();
			btnPurchase.Text = Global.lang.HPVDictionary["kLicense_Purchase"].ToString();
			btnCancel.Text = Global.lang.HPVDictionary["kLicense_Cancel"].ToString();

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(hpv));
			this.lblViewsLeft = new System.Windows.Forms.Label();
			this.btnTry = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.btnPurchase = new System.Windows.Forms.Button();
			this.lbl2007 = new System.Windows.Forms.Label();
			this.lblBuild = new System.Windows.Forms.Label();
			this.lblTrialVersion = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblViewsLeft
			// 
			this.lblViewsLeft.BackColor = System.Drawing.Color.White;
			this.lblViewsLeft.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblViewsLeft.ForeColor = System.Drawing.Color.Red;
			this.lblViewsLeft.Location = new System.Drawing.Point(5, 188);
			this.lblViewsLeft.Name = "lblViewsLeft";
			this.lblViewsLeft.Size = new System.Drawing.Size(437, 24);
			this.lblViewsLeft.TabIndex = 2;
			this.lblViewsLeft.Text = "30 of 30 days left";
			this.lblViewsLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnTry
			// 
			this.btnTry.BackgroundImage = Velvario.HPV_Solo.Properties.Resources.button;
			this.btnTry.BackgroundImageLayout = ImageLayout.Stretch;
			this.btnTry.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnTry.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnTry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnTry.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnTry.ForeColor = System.Drawing.Color.FromArgb(0, 94, 146);
			this.btnTry.Location = new System.Drawing.Point(4, 224);
			this.btnTry.Name = "btnTry";
			this.btnTry.Size = new System.Drawing.Size(108, 26);
			this.btnTry.TabIndex = 0;
			this.btnTry.Text = "Try It";
			this.btnTry.Click += new EventHandler(this.imgTryIt_Click);
			// 
			// btnOK
			// 
			this.btnOK.BackgroundImage = Velvario.HPV_Solo.Properties.Resources.button; 
			this.btnOK.BackgroundImageLayout = ImageLayout.Stretch;
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.ForeColor = System.Drawing.Color.FromArgb(0, 94, 146);
			this.btnOK.Location = new System.Drawing.Point(114, 224);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(108, 26);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "Register";
			this.btnOK.Click += new EventHandler(this.imgRegister_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackgroundImage = Velvario.HPV_Solo.Properties.Resources.button;
			this.btnCancel.BackgroundImageLayout = ImageLayout.Stretch;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(0, 94, 146);
			this.btnCancel.Location = new System.Drawing.Point(334, 224);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(108, 26);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new EventHandler(this.imgCancel_Click);
			// 
			// lblCopyright
			// 
			this.lblCopyright.BackColor = System.Drawing.Color.White;
			this.lblCopyright.Font = new System.Drawing.Font("Arial", 8.25F);
			this.lblCopyright.Location = new System.Drawing.Point(2, 271);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(440, 21);
			this.lblCopyright.TabIndex = 5;
			this.lblCopyright.Text = "Copyright © 2002 - 2009 Example Software, Inc. All rights reserved.";
			this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnPurchase
			// 
			this.btnPurchase.BackgroundImage = Velvario.HPV_Solo.Properties.Resources.button;
			this.btnPurchase.BackgroundImageLayout = ImageLayout.Stretch;
			this.btnPurchase.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPurchase.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnPurchase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPurchase.ForeColor = System.Drawing.Color.FromArgb(0, 94, 146);
			this.btnPurchase.Location = new System.Drawing.Point(224, 224);
			this.btnPurchase.Name = "btnPurchase";
			this.btnPurchase.Size = new System.Drawing.Size(108, 26);
			this.btnPurchase.TabIndex = 2;
			this.btnPurchase.Text = "Purchase";
			this.btnPurchase.Click += new EventHandler(this.btnPurchase_Click);
			// 
			// lbl2007
			// 
			this.lbl2007.BackColor = System.Drawing.Color.White;
			this.lbl2007.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl2007.ForeColor = System.Drawing.Color.FromArgb(0, 94, 146);
			this.lbl2007.Location = new System.Drawing.Point(215, 102);
			this.lbl2007.Name = "lbl2007";
			this.lbl2007.Size = new System.Drawing.Size(221, 24);
			this.lbl2007.TabIndex = 6;
			this.lbl2007.Text = "Solo 2007 SP2";
			this.lbl2007.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblBuild
			// 
			this.lblBuild.BackColor = System.Drawing.Color.White;
			this.lblBuild.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBuild.ForeColor = System.Drawing.Color.FromArgb(0, 94, 146);
			this.lblBuild.Location = new System.Drawing.Point(223, 132);
			this.lblBuild.Name = "lblBuild";
			this.lblBuild.Size = new System.Drawing.Size(213, 19);
			this.lblBuild.TabIndex = 7;
			this.lblBuild.Text = "build";
			this.lblBuild.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblTrialVersion
			// 
			this.lblTrialVersion.BackColor = System.Drawing.Color.White;
			this.lblTrialVersion.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTrialVersion.ForeColor = System.Drawing.Color.FromArgb(0, 94, 146);
			this.lblTrialVersion.Location = new System.Drawing.Point(226, 151);
			this.lblTrialVersion.Name = "lblTrialVersion";
			this.lblTrialVersion.Size = new System.Drawing.Size(210, 22);
			this.lblTrialVersion.TabIndex = 8;
			this.lblTrialVersion.Text = "trial version";
			this.lblTrialVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// hpv
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(448, 301);
			this.Controls.Add(this.lblTrialVersion);
			this.Controls.Add(this.lblBuild);
			this.Controls.Add(this.lbl2007);
			this.Controls.Add(this.btnPurchase);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnTry);
			this.Controls.Add(this.lblViewsLeft);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "hpv";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Velvario Project Viewer";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Leaves the license untouched; the trial state read at construction stands.
		/// </summary>
		private void imgTryIt_Click(object sender, System.EventArgs e)
		{
			HPVAction = 1;
			this.Close();
		}

		/// <summary>
		/// The form closes only when the new license reads as Complete; a trial or invalid result
		/// leaves it open.
		/// </summary>
		private void imgRegister_Click(object sender, System.EventArgs e)
		{
			Register reg = new Register();
			reg.ShowDialog();
			reg.Dispose();
			this.licenseType = LicenseRW.GetLicenses();
			if(this.licenseType == LicenseRW.LicenseTypes.Complete)
			{
				HPVAction = 2;
				this.Close();
			}

		}

		private void imgCancel_Click(object sender, System.EventArgs e)
		{
			
			HPVAction = 3;
			this.Close();
		}

		private void btnPurchase_Click(object sender, System.EventArgs e)
		{
			// Opens the purchase page through the shell, normally in the default browser; the form
			// stays open.
			System.Diagnostics.Process.Start("http://www.vendor.example/solo_purchase.html");
		}
	}
}
