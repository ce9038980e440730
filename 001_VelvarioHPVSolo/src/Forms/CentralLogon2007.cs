/*
 * Shows a fixed login dialog that takes a user name and password, passes them to the collaboration
 * project object's 2007 logon call, and stays open until that object reports it is authenticated.
 * The constructor lays out the controls, then loads the localized texts, then sets the checkbox
 * from the Windows-user setting. That order matters: SetItems can change the checkbox, which runs
 * chkEnter_CheckedChanged, and that handler needs the placeholder message SetLanguage has already
 * loaded. Cancel closes the dialog through the form's CancelButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Forms
{
    public class CentralLogon2007 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.CheckBox chkEnter;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Localized placeholder put into the disabled name box while entry is switched off.
        /// </summary>
        private string sUserMsg;
        /// <summary>
        /// Localized text shown when the logon call leaves the project object unauthenticated.
        /// </summary>
        private string sLoginFailedMsg;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.chkEnter = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(6, 17);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(63, 13);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "User Name:";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(6, 41);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 1;
            this.lblPassword.Text = "Password:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(119, 14);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(317, 20);
            this.txtUserName.TabIndex = 2;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(119, 38);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(317, 20);
            this.txtPassword.TabIndex = 3;
            // 
            // chkEnter
            // 
            this.chkEnter.AutoSize = true;
            this.chkEnter.Checked = true;
            this.chkEnter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnter.Location = new System.Drawing.Point(119, 64);
            this.chkEnter.Name = "chkEnter";
            this.chkEnter.Size = new System.Drawing.Size(131, 17);
            this.chkEnter.TabIndex = 4;
            this.chkEnter.Text = "Enter User Credentials";
            this.chkEnter.UseVisualStyleBackColor = true;
            this.chkEnter.CheckedChanged += new System.EventHandler(this.chkEnter_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(119, 98);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(260, 98);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // CentralLogon2007
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(448, 128);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkEnter);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblUserName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CentralLogon2007";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public CentralLogon2007()
        {
            InitializeComponent();

            this.SetLanguage();
            this.SetItems();
        }

        private void SetLanguage()
        {
            // Each text is looked up by key in the shared dictionary; the OK and Cancel captions
            // reuse the auto-filter dialog's keys.
            this.Text = Global.lang.HPVDictionary["kFRMCentralLogon2007"].ToString();

            lblUserName.Text = Global.lang.HPVDictionary["kFRMCentralLogon2007_Username"].ToString();
            lblPassword.Text = Global.lang.HPVDictionary["kFRMCentralLogon2007_Password"].ToString();

            btnOK.Text = Global.lang.HPVDictionary["kFRMCustomAutoFilter_Ok"].ToString();
            btnCancel.Text = Global.lang.HPVDictionary["kFRMCustomAutoFilter_Cancel"].ToString();

            chkEnter.Text = Global.lang.HPVDictionary["kFRMCentralLogon2007_Enter"].ToString();

            sUserMsg = Global.lang.HPVDictionary["kFRMCentralLogon2007_MsgEnterName"].ToString();
            sLoginFailedMsg = Global.lang.HPVDictionary["kFRMCentralLogon2007_MsgLoginFailed"].ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // When the checkbox is off, the name box holds the placeholder message, so an empty
            // name is sent instead. The password box has been cleared by the handler in that
            // state.
            string userName = chkEnter.Checked ? txtUserName.Text : "";
            string password = txtPassword.Text;

            // The Windows-user flag and server URL come from the application settings. Success is
            // read afterwards from the same object's Authenticated property, not from a return
            // value.
            Global.app.AppSettings.CollaborateMPP.LogonPS2007(Global.app.AppSettings.CollaborateWindowsUser, Global.app.AppSettings.CollaborateURL, userName, password);

            if (!Global.app.AppSettings.CollaborateMPP.Authenticated)
            {
                // On failure the dialog stays open with the typed values, so the user can retry.
                MessageBox.Show(this, sLoginFailedMsg, Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            else
            {
                this.Close();
            }
        }

        private void SetItems()
        {
            // With Windows credentials entering a user name and password is optional,
            // so the checkbox starts unchecked and can be changed.
            // Otherwise the credentials must be entered and the checkbox is locked.

            if (Global.app.AppSettings.CollaborateWindowsUser)
            {
                // Changing Checked from its designer default of true raises
                // chkEnter_CheckedChanged, which greys the fields and shows the placeholder.
                chkEnter.Checked = false;
            }
            else
            {
                // The box stays checked, so the handler never runs here and both text boxes remain
                // editable.
                chkEnter.Enabled = false;
            }
        }

        /// <summary>
        /// Checking clears both boxes so the placeholder is never submitted as a name. Unchecking
        /// disables them and fills the name box with the placeholder.
        /// </summary>
        private void chkEnter_CheckedChanged(object sender, EventArgs e)
        {
            if (chkEnter.Checked)
            {
                lblUserName.Enabled = true;
                lblPassword.Enabled = true;
                txtUserName.Text = "";
                txtUserName.Enabled = true;
                txtPassword.Text = "";
                txtPassword.Enabled = true;
            }
            else
            {
                lblUserName.Enabled = false;
                lblPassword.Enabled = false;
                txtUserName.Text = this.sUserMsg;
                txtUserName.Enabled = false;
                txtPassword.Text = "";
                txtPassword.Enabled = false;
                txtUserName.BackColor = System.Drawing.SystemColors.Window;
            }
        }
    }
}
