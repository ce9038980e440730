/*
 * A fixed-size password prompt for a named file. Both constructors go through SharedConstructor,
 * which builds the controls, shortens a long path for display, applies translated text and starts
 * with OK disabled. On OK a non-empty password goes either to the MPPFile's PasswordProtection,
 * when a file was passed, or to the public PasswordText field for the caller to read. Cancel
 * writes an empty string to the same target. The OK and Cancel buttons carry DialogResult values
 * and are also the form's Accept and Cancel buttons, so the caller can tell how the dialog ended.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Forms
{
    public class Password : Form
    {
        private Button cmdOk;
        private Button cmdCancel;
        private TextBox txtPassword;
        private Label lblPassword;
        private Label lblFileIsProtected;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components;

        private HPV7.Mpp.MPPFile mFile;
        private string mPasswordEmpty;

        /// <summary>
        /// The result for callers that passed no MPPFile; it is empty after Cancel.
        /// </summary>
        public string PasswordText = "";

        /// <summary>
        /// The file name as shown to the user, possibly shortened; SetLanguage substitutes it for
        /// $FILE$ in the translated label.
        /// </summary>
        private string disp = "";
        public Password(Form owner, string filename)
        {
            SharedConstructor(owner, filename, null);
        }
        
        public Password(Form owner, string filename, HPV7.Mpp.MPPFile file)
        {
            SharedConstructor(owner, filename, file);
        }
        
        /// <summary>
        /// The order matters: controls must exist before labels are set, and disp must be filled
        /// before SetLanguage, which reads it.
        /// </summary>
        public void SharedConstructor(Form owner, string filename, HPV7.Mpp.MPPFile file)
        {
            InitializeComponent();
            Owner = owner;
            disp = filename;
            mFile = file;
            // A path over 45 characters keeps only the first three characters of its directory
            // plus the file name. For example, C:\Projects\Long\Folder\plan.mpp becomes
            // C:\...\plan.mpp.
            if (filename.Length > 45)
            {
                disp = Path.GetDirectoryName(filename).Substring(0, 3) + @"...\" + Path.GetFileName(filename);
            }
            lblFileIsProtected.Text = @"'" + disp + @"' is protected.";
            SetLanguage(false);
            // The text box starts empty, so OK starts disabled; txtPassword_TextChanged turns it
            // on once something is typed.
            cmdOk.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            cmdOk = new Button();
            cmdCancel = new Button();
            txtPassword = new TextBox();
            lblPassword = new Label();
            lblFileIsProtected = new Label();
            SuspendLayout();
            // 
            // cmdOk
            // 
            cmdOk.DialogResult = DialogResult.OK;
            cmdOk.Location = new Point(264, 8);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(81, 24);
            cmdOk.TabIndex = 1;
            cmdOk.Text = @"&OK";
            cmdOk.Click += cmdOk_Click;
            // 
            // cmdCancel
            // 
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(264, 48);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(81, 24);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = @"&Cancel";
            cmdCancel.Click += cmdCancel_Click;
            // 
            // txtPassword
            // 
            txtPassword.Location = new Point(88, 48);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(160, 20);
            txtPassword.TabIndex = 0;
            txtPassword.TextChanged += txtPassword_TextChanged;
            // 
            // lblPassword
            // 
            lblPassword.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblPassword.Location = new Point(8, 47);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(80, 21);
            lblPassword.TabIndex = 1;
            lblPassword.Text = @"&Password:";
            lblPassword.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFileIsProtected
            // 
            lblFileIsProtected.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblFileIsProtected.Location = new Point(16, 8);
            lblFileIsProtected.Name = "lblFileIsProtected";
            lblFileIsProtected.Size = new Size(232, 32);
            lblFileIsProtected.TabIndex = 0;
            lblFileIsProtected.Text = @"File is protected.";
            lblFileIsProtected.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Password
            // 
            AcceptButton = cmdOk;
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = cmdCancel;
            ClientSize = new Size(357, 78);
            ControlBox = false;
            Controls.Add(lblFileIsProtected);
            Controls.Add(lblPassword);
            Controls.Add(txtPassword);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOk);
            Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "Password";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = @"Password";
            ResumeLayout(false);
            PerformLayout();
        }
        
        /// <summary>
        /// Cancel clears whichever target OK would have filled, so the caller sees an empty
        /// password.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            if (mFile != null)
            {
                mFile.PasswordProtection = "";
            }
            else
            {
                PasswordText = "";
            }
            Close();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // An empty entry shows the mPasswordEmpty message and returns focus to the box instead
            // of storing anything.
            if (txtPassword.Text != "")
            {
                if (mFile != null)
                {
                    mFile.PasswordProtection = txtPassword.Text;
                }
                else
                {
                    PasswordText = txtPassword.Text;
                }
                Close();
            }
            else
            {
                MessageBox.Show(mPasswordEmpty);
                txtPassword.Focus();
            }
        }

        private void txtPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                cmdOk_Click(null, null);
            }
            else if (e.KeyChar == (char)27)
            {
                cmdCancel_Click(null, null);
            }
        }

        /// <summary>
        /// Translated strings are applied when ByPass is true or the language is not "En";
        /// otherwise the English designer text stays. The empty-password message is set to English
        /// in every case.
        /// </summary>
        public void SetLanguage(bool ByPass)
        {
            if (ByPass || !ByPass && Global.Language != "En")
            {
                Text = Global.lang.HPVDictionary["kFRMPassword"].ToString();
                lblFileIsProtected.Text = Global.lang.HPVDictionary["kFRMPassword_FileIsProtected"].ToString();
                lblFileIsProtected.Text = lblFileIsProtected.Text.Replace("$FILE$", disp);
                lblPassword.Text = Global.lang.HPVDictionary["kFRMPassword_pass"].ToString();
                cmdOk.Text = Global.lang.HPVDictionary["kOK"].ToString();
                cmdCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
            }
            mPasswordEmpty = "Password field cannot be empty.";
        }

        /// <summary>
        /// Keeps OK enabled exactly when the box has text.
        /// </summary>
        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            if (txtPassword.Text == string.Empty)
            {
                cmdOk.Enabled = false;
            }
            else
            {
                cmdOk.Enabled = true;
            }
        }

    }
}
