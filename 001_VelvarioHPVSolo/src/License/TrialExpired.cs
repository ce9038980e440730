/*
 * Shows a borderless window saying the trial has ended, offers purchase, registration or cancel,
 * and reports the outcome through the public HPVAction field. The constructor loads settings and
 * the language file into Global, swaps the designer texts for localized ones and writes the
 * assembly version into the build label. Register runs the Register dialog and rechecks the
 * license; only a Complete license sets HPVAction to 2 and closes the form. Cancel sets 3, and the
 * Closing handler turns a still-zero HPVAction into 3.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Velvario.HPV_Solo.License;

namespace Velvario.HPV_Solo.License
{
    /// <summary>
    /// Shown when the trial period has expired.
    /// </summary>
    public class TrialExpired : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblExpired;
        private System.Windows.Forms.Label lblContact;
        /// <summary>
        /// Outcome code for the caller: 0 while undecided, 2 once a Complete license is registered,
        /// 3 for cancel.
        /// </summary>
        public int HPVAction;
        /// <summary>
        /// Set only by the Register handler, from LicenseRW.GetLicenses, after the Register dialog
        /// returns.
        /// </summary>
        public License.LicenseRW.LicenseTypes licenseType;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Button btnPurchase;
		private System.Windows.Forms.LinkLabel lblMail;
		private System.Windows.Forms.Label lblTrialVersion;
		private System.Windows.Forms.Label lblBuild;
		private System.Windows.Forms.Label lbl2007;
		private System.ComponentModel.Container components = null;

        public TrialExpired()
        {
            InitializeComponent();
			// Read here but used only at the end of the constructor, to fill the build label.
			System.Version vers = GetType().Assembly.GetName().Version;

			HPVAction = 0; //there is no action from this form

            //Load settings
            Global.Settings = new Utils.Recent(Global.GetSettingsPath(), Global.GetAppPath());

            //Load Language
            Velvario.HPV7.Mpp.Lang lang2; 
            lang2 = new Velvario.HPV7.Mpp.Lang();
            lang2.PathToLangFile = Global.LanguagePath;

            lang2.LoadLangFile();
            // Must be stored in Global before SetLanguage runs, because SetLanguage reads
            // Global.lang.HPVDictionary.
            Global.lang = lang2;

            // Runs before the version substitution, since it overwrites lblBuild.Text with the
            // kLicense_Build entry; a $VERSION$ token in that entry then becomes the version, e.g.
            // 1.2.3.4.
            SetLanguage();
			//set build
			lblBuild.Text = lblBuild.Text.Replace("$VERSION$", vers.ToString());
		}

        /// <summary>
        /// Replaces the texts of eight controls with dictionary entries; lblMail, lbl2007 and the
        /// form title keep their designer texts.
        /// </summary>
        private void SetLanguage()
        {
            lblCopyright.Text = Global.lang.HPVDictionary["kFRMAbout_Copy"].ToString();
            lblTrialVersion.Text = Global.lang.HPVDictionary["kLicense_TrialVersion"].ToString();
            lblBuild.Text = Global.lang.HPVDictionary["kLicense_Build"].ToString();

            lblExpired.Text = Global.lang.HPVDictionary["kLicense_Expired"].ToString();
            this.lblContact.Text = Global.lang.HPVDictionary["kLicense_Contact"].ToString();
            this.btnOK.Text = Global.lang.HPVDictionary["kLicense_Register"].ToString();
            this.btnPurchase.Text = Global.lang.HPVDictionary["kLicense_Purchase"].ToString();
            this.btnCancel.Text = Global.lang.HPVDictionary["kLicense_Cancel"].ToString();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrialExpired));
			this.lblContact = new System.Windows.Forms.Label();
			this.lblExpired = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.btnPurchase = new System.Windows.Forms.Button();
			this.lblMail = new System.Windows.Forms.LinkLabel();
			this.lblTrialVersion = new System.Windows.Forms.Label();
			this.lblBuild = new System.Windows.Forms.Label();
			this.lbl2007 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblContact
			// 
			this.lblContact.BackColor = System.Drawing.Color.White;
			this.lblContact.ForeColor = System.Drawing.Color.Red;
			this.lblContact.Location = new System.Drawing.Point(40, 194);
			this.lblContact.Name = "lblContact";
			this.lblContact.Size = new System.Drawing.Size(394, 18);
			this.lblContact.TabIndex = 1;
			this.lblContact.Text = "Please contact Example Software, Inc. at (555).010.0100 ";
			// 
			// lblExpired
			// 
			this.lblExpired.BackColor = System.Drawing.Color.White;
			this.lblExpired.ForeColor = System.Drawing.Color.Red;
			this.lblExpired.Location = new System.Drawing.Point(40, 174);
			this.lblExpired.Name = "lblExpired";
			this.lblExpired.Size = new System.Drawing.Size(394, 20);
			this.lblExpired.TabIndex = 0;
			this.lblExpired.Text = "Your trial for the Velvario Project Viewer has expired. ";
			// 
			// btnCancel
			// 
			this.btnCancel.BackgroundImage = ((System.Drawing.Image)(Velvario.HPV_Solo.Properties.Resources.button));
			this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(146)))));
			this.btnCancel.Location = new System.Drawing.Point(276, 241);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(108, 26);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.imgCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.BackgroundImage = ((System.Drawing.Image)(Velvario.HPV_Solo.Properties.Resources.button));
			this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.btnOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(146)))));
			this.btnOK.Location = new System.Drawing.Point(158, 241);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(108, 26);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "Register";
			this.btnOK.Click += new System.EventHandler(this.pictureBox2_Click);
			// 
			// lblCopyright
			// 
			this.lblCopyright.BackColor = System.Drawing.Color.White;
			this.lblCopyright.Font = new System.Drawing.Font("Arial", 8.25F);
			this.lblCopyright.Location = new System.Drawing.Point(2, 276);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(440, 21);
			this.lblCopyright.TabIndex = 6;
			this.lblCopyright.Text = "Copyright © 2002 - 2009 Example Software, Inc. All rights reserved.";
			this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnPurchase
			// 
			this.btnPurchase.BackgroundImage = ((System.Drawing.Image)(Velvario.HPV_Solo.Properties.Resources.button));
			this.btnPurchase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnPurchase.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPurchase.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnPurchase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPurchase.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.btnPurchase.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(146)))));
			this.btnPurchase.Location = new System.Drawing.Point(40, 241);
			this.btnPurchase.Name = "btnPurchase";
			this.btnPurchase.Size = new System.Drawing.Size(108, 26);
			this.btnPurchase.TabIndex = 0;
			this.btnPurchase.Text = "Purchase";
			this.btnPurchase.Click += new System.EventHandler(this.btnPurchase_Click);
			// 
			// lblMail
			// 
			this.lblMail.BackColor = System.Drawing.Color.White;
			this.lblMail.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblMail.Location = new System.Drawing.Point(40, 212);
			this.lblMail.Name = "lblMail";
			this.lblMail.Size = new System.Drawing.Size(394, 17);
			this.lblMail.TabIndex = 0;
			this.lblMail.TabStop = true;
			this.lblMail.Text = "sales@examplesoftware.example";
			this.lblMail.VisitedLinkColor = System.Drawing.Color.Blue;
			this.lblMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMail_LinkClicked);
			// 
			// lblTrialVersion
			// 
			this.lblTrialVersion.BackColor = System.Drawing.Color.White;
			this.lblTrialVersion.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTrialVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(146)))));
			this.lblTrialVersion.Location = new System.Drawing.Point(229, 152);
			this.lblTrialVersion.Name = "lblTrialVersion";
			this.lblTrialVersion.Size = new System.Drawing.Size(210, 22);
			this.lblTrialVersion.TabIndex = 11;
			this.lblTrialVersion.Text = "trial version";
			this.lblTrialVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblBuild
			// 
			this.lblBuild.BackColor = System.Drawing.Color.White;
			this.lblBuild.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblBuild.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(146)))));
			this.lblBuild.Location = new System.Drawing.Point(226, 133);
			this.lblBuild.Name = "lblBuild";
			this.lblBuild.Size = new System.Drawing.Size(213, 19);
			this.lblBuild.TabIndex = 10;
			this.lblBuild.Text = "build";
			this.lblBuild.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbl2007
			// 
			this.lbl2007.BackColor = System.Drawing.Color.White;
			this.lbl2007.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl2007.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(94)))), ((int)(((byte)(146)))));
			this.lbl2007.Location = new System.Drawing.Point(218, 103);
			this.lbl2007.Name = "lbl2007";
			this.lbl2007.Size = new System.Drawing.Size(221, 24);
			this.lbl2007.TabIndex = 9;
			this.lbl2007.Text = "Solo 2007 SP2";
			this.lbl2007.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TrialExpired
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(448, 301);
			this.Controls.Add(this.lblTrialVersion);
			this.Controls.Add(this.lblBuild);
			this.Controls.Add(this.lbl2007);
			this.Controls.Add(this.lblMail);
			this.Controls.Add(this.btnPurchase);
			this.Controls.Add(this.lblContact);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lblExpired);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TrialExpired";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Velvario Project Viewer";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.TrialExpired_Closing);
			this.ResumeLayout(false);
		}
        #endregion

 
        /// <summary>
        /// Register button opens License wizard.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox2_Click(object sender, System.EventArgs e)
        {
            Register reg = new Register();
            reg.ShowDialog();
            // ShowDialog does not dispose the form when it closes, so it is disposed here.
            reg.Dispose();
            // Re-read after the dialog because registering may have changed the license; any
            // result other than Complete leaves HPVAction unchanged here.
            licenseType = LicenseRW.GetLicenses();
            if (licenseType == LicenseRW.LicenseTypes.Complete)
            {
                HPVAction = 2;
                this.Close();
            }
        }
        /// <summary>
        /// Cancel closes the form and cancels everything
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgCancel_Click(object sender, System.EventArgs e)
        {

            HPVAction = 3; //cancel everything
            this.Close();
        }

        private void TrialExpired_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Any close that reaches this point with HPVAction still 0 is reported as a cancel, so
            // the caller never sees 0.
            if (HPVAction == 0)
            {
                HPVAction = 3;      //cancel everthing
            }
        }

        private void btnPurchase_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.examplesoftware.example/store/solo_purchase.html");
        }

        private void lblMail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The mailto: prefix makes the shell open the default mail client with the same
            // address as lblMail's text.
            Process.Start("mailto:" + "sales@examplesoftware.example");
        }

    }
}
