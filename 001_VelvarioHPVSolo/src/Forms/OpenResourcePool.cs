/*
 * Asks whether to load the resource pool of the open file and returns the answer as DialogResult
 * Yes or No; Enter answers Yes and Escape answers No. The message names the pool by its local
 * path, read from Global.app.mFile, so a file with a resource pool must be open before this dialog
 * is built.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Asked when the opened file shares its resources from a resource pool: Yes loads the pool
	/// (MainSolo.ProcessRP), No shows the file with its own resources.
	/// </summary>
	public class OpenResourcePool : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Button buttonYes;
		private System.Windows.Forms.Button buttonNo;
		private System.ComponentModel.Container components = null;

		public OpenResourcePool()
		{
			InitializeComponent();
			SetLanguage(false);
			// Runs after SetLanguage so the path goes into whichever text the label ends up with.
			// The localized kFRMOpenResourcePool_Msg must contain "$RESPOOL$" for the path to
			// appear.
			labelMessage.Text = labelMessage.Text.Replace("$RESPOOL$", Global.app.mFile.ResourcePool.ResourcePoolLocalPath);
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
			this.buttonNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(12, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(360, 64);
			this.labelMessage.TabIndex = 0;
			this.labelMessage.Text = "This file shares resources from the resource pool \"$RESPOOL$\". Do you want to open the resource pool to see the assignments of all the files that share it?";
			// 
			// buttonYes
			// 
			this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonYes.Location = new System.Drawing.Point(212, 84);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Size = new System.Drawing.Size(75, 23);
			this.buttonYes.TabIndex = 1;
			this.buttonYes.Text = "Yes";
			// 
			// buttonNo
			// 
			this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.buttonNo.Location = new System.Drawing.Point(296, 84);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Size = new System.Drawing.Size(75, 23);
			this.buttonNo.TabIndex = 2;
			this.buttonNo.Text = "No";
			// 
			// OpenResourcePool
			// 
			this.AcceptButton = this.buttonYes;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonNo;
			this.ClientSize = new System.Drawing.Size(384, 116);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.buttonYes);
			this.Controls.Add(this.buttonNo);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OpenResourcePool";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Open Resource Pool";
			this.ResumeLayout(false);
		}
		#endregion

		public void SetLanguage(bool ByPass)
		{
			if (ByPass || (! ByPass && Global.Language != "En"))
			{
				Text = Global.lang.HPVDictionary["kFRMOpenResourcePool"].ToString();
				labelMessage.Text = Global.lang.HPVDictionary["kFRMOpenResourcePool_Msg"].ToString();
				buttonYes.Text = Global.lang.HPVDictionary["kBool_yes"].ToString();
				buttonNo.Text = Global.lang.HPVDictionary["kBool_no"].ToString();
			}
		}
	}
}
