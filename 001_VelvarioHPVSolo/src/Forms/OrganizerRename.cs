/*
 * Asks for a new name for an item. The caller passes the file name, the item kind and the current
 * name. The label fills its $ITEM$ and $FILE$ placeholders from the first two, and the text box
 * starts with the current name. OK copies the edited text into the public NewName field and closes
 * with DialogResult.OK. Cancel leaves NewName as it was, which is null on a new instance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Forms
{
    public class OrganizerRename : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set only by OK, to the text exactly as typed, including an empty string.
        /// </summary>
        public string NewName;
        private string sFile;
        private string sItem;
        private string sItemName;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelNew;
        private System.Windows.Forms.TextBox textBoxNew;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        public OrganizerRename(string File, string Item, string ItemName)
        {
            InitializeComponent();

            sFile     = File;
            sItem     = Item;
            sItemName = ItemName;

            this.SetLanguage();
        }

        private void SetLanguage()
        {
            this.Text = Global.lang.HPVDictionary["kFRMOrganizerRename"].ToString();
            // Each Replace fills every occurrence of its placeholder; if the localized text lacks
            // one, that value simply does not appear.
            labelNew.Text = Global.lang.HPVDictionary["kFRMOrganizerRename_NewName"].ToString().Replace("$ITEM$", sItem).Replace("$FILE$", sFile);
            textBoxNew.Text = sItemName;

            buttonOK.Text = Global.lang.HPVDictionary["kFRMCustomAutoFilter_Ok"].ToString();
            buttonCancel.Text = Global.lang.HPVDictionary["kFRMCustomAutoFilter_Cancel"].ToString();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            NewName = textBoxNew.Text;
        }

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
            this.labelNew = new System.Windows.Forms.Label();
            this.textBoxNew = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelNew
            // 
            this.labelNew.AutoSize = true;
            this.labelNew.Location = new System.Drawing.Point(3, 10);
            this.labelNew.Name = "labelNew";
            this.labelNew.Size = new System.Drawing.Size(58, 13);
            this.labelNew.TabIndex = 0;
            this.labelNew.Text = "New name";
            // 
            // textBoxNew
            // 
            this.textBoxNew.Location = new System.Drawing.Point(4, 28);
            this.textBoxNew.Name = "textBoxNew";
            this.textBoxNew.Size = new System.Drawing.Size(256, 20);
            this.textBoxNew.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(101, 56);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(185, 56);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // OrganizerRename
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(264, 85);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxNew);
            this.Controls.Add(this.labelNew);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OrganizerRename";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rename";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
