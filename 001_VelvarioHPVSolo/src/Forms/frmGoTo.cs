/*
 * Moves the active view to a task or resource by ID, or to a date when no ID is typed. The
 * constructor keeps the active ScreenControl and enables the date fields only when it has a
 * timescale. OK reads the ID box first, looks the ID up among the file's resources or tasks
 * according to what the view lists, and passes both the item found and the typed ID to GoToID. An
 * ID that is not a whole number shows a message and keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Screens;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Edit > Go To: moves the view to the task or resource with the ID typed, or, with no ID, to
	/// the date chosen. The date is offered only by views with a timescale.
	/// </summary>
	public class frmGoTo : System.Windows.Forms.Form
	{
		private ScreenControl mView;
		/// <summary>
		/// The English text, replaced by SetLanguage for other languages. It is shown when the ID
		/// does not parse.
		/// </summary>
		private string mErrMsg = "The ID must be a whole number.";

		private System.Windows.Forms.Label labelID;
		private System.Windows.Forms.TextBox textBoxID;
		private System.Windows.Forms.Label labelDate;
		private System.Windows.Forms.DateTimePicker dateTimePickerDate;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		public frmGoTo(ScreenControl activeView)
		{
			InitializeComponent();
			mView = activeView;

			// Without a timescale the date fields are disabled and OK ignores the date.
			labelDate.Enabled = dateTimePickerDate.Enabled = mView.HasTimescale;
			dateTimePickerDate.Value = DateTime.Today;

			SetLanguage(false);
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
			this.labelID = new System.Windows.Forms.Label();
			this.textBoxID = new System.Windows.Forms.TextBox();
			this.labelDate = new System.Windows.Forms.Label();
			this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelID
			// 
			this.labelID.Location = new System.Drawing.Point(8, 12);
			this.labelID.Name = "labelID";
			this.labelID.Size = new System.Drawing.Size(48, 20);
			this.labelID.TabIndex = 0;
			this.labelID.Text = "ID:";
			this.labelID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxID
			// 
			this.textBoxID.Location = new System.Drawing.Point(60, 12);
			this.textBoxID.Name = "textBoxID";
			this.textBoxID.Size = new System.Drawing.Size(80, 20);
			this.textBoxID.TabIndex = 1;
			// 
			// labelDate
			// 
			this.labelDate.Location = new System.Drawing.Point(8, 44);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(48, 20);
			this.labelDate.TabIndex = 2;
			this.labelDate.Text = "Date:";
			this.labelDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateTimePickerDate
			// 
			this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerDate.Location = new System.Drawing.Point(60, 44);
			this.dateTimePickerDate.Name = "dateTimePickerDate";
			this.dateTimePickerDate.Size = new System.Drawing.Size(120, 20);
			this.dateTimePickerDate.TabIndex = 3;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(56, 80);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(140, 80);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// frmGoTo
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(224, 112);
			this.Controls.Add(this.labelID);
			this.Controls.Add(this.textBoxID);
			this.Controls.Add(this.labelDate);
			this.Controls.Add(this.dateTimePickerDate);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmGoTo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Go To";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void SetLanguage(bool ByPass)
		{
			if (ByPass || (! ByPass && Global.Language != "En"))
			{
				Text = Global.lang.HPVDictionary["kFRMGoTo"].ToString();
				labelID.Text = Global.lang.HPVDictionary["kFRMGoTo_ID"].ToString();
				labelDate.Text = Global.lang.HPVDictionary["kFRMGoTo_Date"].ToString();
				buttonOK.Text = Global.lang.HPVDictionary["kOK"].ToString();
				buttonCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
				mErrMsg = Global.lang.HPVDictionary["kFRMGoTo_ErrMsg"].ToString();
			}
		}

		/// <summary>
		/// The task or resource of the open file with this ID, by the kind of items the view
		/// lists; null when there is none.
		/// </summary>
		private object FindItem(int mID)
		{
			// A view that lists resources searches AllResources; any other ItemsType searches
			// AllTasks. The first match in the collection is returned, so with duplicate IDs the
			// earliest one wins.
			if (mView.View.ItemsType == ClassType.Resource)
			{
				foreach (Resource resource in Global.app.mFile.AllResources)
				{
					if (resource.ID == mID)
						return resource;
				}
			}
			else
			{
				foreach (Task task in Global.app.mFile.AllTasks)
				{
					if (task.ID == mID)
						return task;
				}
			}
			return null;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Trimmed, so " 12 " counts as 12 and an ID made only of spaces counts as empty, which
			// falls through to the date.
			string id = textBoxID.Text.Trim();
			if (id != "")
			{
				int mID;
				// For example, "7" and "-3" parse, while "7.5" and "abc" do not.
				if (!int.TryParse(id, out mID))
				{
					// Keeps the dialog open for another try.
					MessageBox.Show(this, mErrMsg, Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					// Overrides the OK that the button would otherwise give the form when this
					// handler returns.
					DialogResult = DialogResult.None;
					return;
				}
				// The item is null when no task or resource has this ID; the typed ID is passed
				// either way.
				mView.GoToID(FindItem(mID), mID);
			}
			else if (mView.HasTimescale)
			{
				// Only the date part is used; the time of day is dropped.
				mView.GoToDate(dateTimePickerDate.Value.Date);
			}
		}
	}
}
