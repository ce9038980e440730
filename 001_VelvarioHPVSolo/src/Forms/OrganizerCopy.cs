/*
 * Confirms replacing an item that already exists in the destination file of an Organizer copy. The
 * constructor fills the message from the four strings it is given. The caller reads the choice
 * from DialogResult: Yes, Retry for Rename, or Cancel. Enter chooses Yes and Escape chooses
 * Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Asked by the Organizer when the item being copied already exists in the destination file:
	/// Yes replaces it (DialogResult.Yes), Rename asks for another name for the source item
	/// (DialogResult.Retry), Cancel copies nothing.
	/// </summary>
	public class OrganizerCopy : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Button buttonYes;
		private System.Windows.Forms.Button buttonRename;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Item is the kind of item (view, task table, ...), ItemName its name, SourceFile and
		/// DestFile the names of the two files.
		/// </summary>
		public OrganizerCopy(string Item, string ItemName, string SourceFile, string DestFile)
		{
			InitializeComponent();
			SetLanguage(false);
			// Replace changes every occurrence, so $ITEM$ fills both places in the English text.
			// For example, Item "view" and ItemName "Gantt Chart" give "The view "Gantt Chart"
			// already exists in ...". The replacements run after SetLanguage, so the localized
			// text needs the same placeholders.
			labelMessage.Text = labelMessage.Text.Replace("$ITEM$", Item).Replace("$NAME$", ItemName)
				.Replace("$SOURCE$", SourceFile).Replace("$DEST$", DestFile);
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
			this.labelMessage = new System.Windows.Forms.Label();
			this.buttonYes = new System.Windows.Forms.Button();
			this.buttonRename = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(12, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(360, 64);
			this.labelMessage.TabIndex = 0;
			this.labelMessage.Text = "The $ITEM$ \"$NAME$\" already exists in \"$DEST$\". Do you want to replace it with the $ITEM$ from \"$SOURCE$\"?";
			// 
			// buttonYes
			// 
			this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonYes.Location = new System.Drawing.Point(128, 84);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Size = new System.Drawing.Size(75, 23);
			this.buttonYes.TabIndex = 1;
			this.buttonYes.Text = "Yes";
			// 
			// buttonRename
			// 
			this.buttonRename.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.buttonRename.Location = new System.Drawing.Point(212, 84);
			this.buttonRename.Name = "buttonRename";
			this.buttonRename.Size = new System.Drawing.Size(75, 23);
			this.buttonRename.TabIndex = 2;
			this.buttonRename.Text = "Re&name...";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(296, 84);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// OrganizerCopy
			// 
			this.AcceptButton = this.buttonYes;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(384, 116);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.buttonYes);
			this.Controls.Add(this.buttonRename);
			this.Controls.Add(this.buttonCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OrganizerCopy";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Organizer";
			this.ResumeLayout(false);
		}
		#endregion

		public void SetLanguage(bool ByPass)
		{
			// English texts come from the designer; other languages, or ByPass true, take every
			// caption and the message from the dictionary.
			if (ByPass || (! ByPass && Global.Language != "En"))
			{
				Text = Global.lang.HPVDictionary["kFRMOrganizer"].ToString();
				labelMessage.Text = Global.lang.HPVDictionary["kFRMOrganizerCopy_Msg"].ToString();
				buttonYes.Text = Global.lang.HPVDictionary["kBool_yes"].ToString();
				buttonRename.Text = Global.lang.HPVDictionary["kFRMOrganizer_Rename"].ToString();
				buttonCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
			}
		}
	}
}
