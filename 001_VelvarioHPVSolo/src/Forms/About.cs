/*
 * Fills the About dialog's texts when it is built: the product name from the application, then the
 * localized captions, then the build number and the trial line. SetLanguage has to run before the
 * two substitutions because it overwrites the label texts that hold the placeholders. Unlike the
 * other dialogs, this one has no English bypass, so the dictionary texts always replace the
 * designer texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.License;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Help > About: the program's name, build number and copyright, and for a trial licence the
	/// days left.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblBuild;
		private System.Windows.Forms.Label lblLicense;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		public About()
		{
			InitializeComponent();

			lblProduct.Text = Global.app.ApplicationName;
			SetLanguage();
			// The "$VERSION$" placeholder must be in the localized kLicense_Build text. The number
			// is the version of the assembly that contains this form.
			lblBuild.Text = lblBuild.Text.Replace("$VERSION$", GetType().Assembly.GetName().Version.ToString());
			if (LicenseRW.GetLicenses() == LicenseRW.LicenseTypes.Trial)
			{
				// Appends to the localized trial caption. For example, "Trial version" becomes
				// "Trial version - " followed by kLicense_Days, with $REMAINING$ and $TOTAL$
				// replaced by the licence's counts.
				lblLicense.Text = lblLicense.Text + " - " + Global.lang.HPVDictionary["kLicense_Days"].ToString()
					.Replace("$REMAINING$", LicenseRW.RemainingViews.ToString()).Replace("$TOTAL$", LicenseRW.TotalDays.ToString());
			}
			else
			{
				// Any licence type other than Trial hides the line instead of filling it.
				lblLicense.Visible = false;
			}
		}

		private void SetLanguage()
		{
			Text = MPPUtility.RemoveAmp(Global.lang.HPVDictionary["kHelp_About"].ToString());
			lblBuild.Text = Global.lang.HPVDictionary["kLicense_Build"].ToString();
			lblLicense.Text = Global.lang.HPVDictionary["kLicense_TrialVersion"].ToString();
			lblCopyright.Text = Global.lang.HPVDictionary["kFRMAbout_Copy"].ToString();
			btnOK.Text = Global.lang.HPVDictionary["kOK"].ToString();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblBuild = new System.Windows.Forms.Label();
			this.lblLicense = new System.Windows.Forms.Label();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProduct.Location = new System.Drawing.Point(12, 12);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(360, 28);
			this.lblProduct.TabIndex = 0;
			this.lblProduct.Text = "HPV Solo 2007 SP2";
			// 
			// lblBuild
			// 
			this.lblBuild.Location = new System.Drawing.Point(12, 48);
			this.lblBuild.Name = "lblBuild";
			this.lblBuild.Size = new System.Drawing.Size(360, 18);
			this.lblBuild.TabIndex = 1;
			this.lblBuild.Text = "build";
			// 
			// lblLicense
			// 
			this.lblLicense.ForeColor = System.Drawing.Color.Red;
			this.lblLicense.Location = new System.Drawing.Point(12, 70);
			this.lblLicense.Name = "lblLicense";
			this.lblLicense.Size = new System.Drawing.Size(360, 18);
			this.lblLicense.TabIndex = 2;
			this.lblLicense.Text = "trial version";
			// 
			// lblCopyright
			// 
			this.lblCopyright.Location = new System.Drawing.Point(12, 96);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(360, 32);
			this.lblCopyright.TabIndex = 3;
			this.lblCopyright.Text = "Copyright";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(297, 136);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			// 
			// About
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(384, 168);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.lblBuild);
			this.Controls.Add(this.lblLicense);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.btnOK);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
