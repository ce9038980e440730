/*
 * Lists the views of an MPPFile that can be shown and switches the main window to the chosen one.
 * The constructor filters the view names into mViewNames, sorts them, binds them to the list box
 * and preselects the current view. Apply passes the selected name to Global.app.SwitchToView. A
 * double-click in the list goes through the same button, so both paths behave alike and close the
 * dialog with OK.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// View > More Views: lists every view of the file that can be shown, with the current one
	/// selected. Apply (or a double-click) switches the main window to the chosen view.
	/// </summary>
	public class MoreViews : System.Windows.Forms.Form
	{
		/// <summary>
		/// The list box's DataSource; the list shows exactly these names, in NamesComparer order.
		/// </summary>
		private ArrayList mViewNames;

		private System.Windows.Forms.Label labelViews;
		private System.Windows.Forms.ListBox listBoxViews;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		public MoreViews(MPPFile mFile, string mCurrentView)
		{
			InitializeComponent();

			// Single views need a screen built for them; combination views are made of two.
			mViewNames = new ArrayList();
			foreach (ViewData view in mFile.Views.Values)
			{
				// A view is kept when the application has a screen registered under its name, or
				// when its layout is anything but Single. A Single view with no entry in AllViews
				// is left out.
				if (Global.app.AllViews.ContainsKey(view.Name) || view.Layout != ViewData.LayoutType.Single)
					mViewNames.Add(view.Name);
			}
			mViewNames.Sort(new NamesComparer());
			listBoxViews.DataSource = mViewNames;
			listBoxViews.SelectedItem = mCurrentView;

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
			this.labelViews = new System.Windows.Forms.Label();
			this.listBoxViews = new System.Windows.Forms.ListBox();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelViews
			// 
			this.labelViews.Location = new System.Drawing.Point(8, 0);
			this.labelViews.Name = "labelViews";
			this.labelViews.Size = new System.Drawing.Size(120, 23);
			this.labelViews.TabIndex = 3;
			this.labelViews.Text = "Views:";
			this.labelViews.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listBoxViews
			// 
			this.listBoxViews.Location = new System.Drawing.Point(8, 28);
			this.listBoxViews.Name = "listBoxViews";
			this.listBoxViews.Size = new System.Drawing.Size(256, 160);
			this.listBoxViews.TabIndex = 0;
			this.listBoxViews.DoubleClick += new System.EventHandler(this.listBoxViews_DoubleClick);
			// 
			// buttonApply
			// 
			this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonApply.Location = new System.Drawing.Point(104, 200);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(70, 23);
			this.buttonApply.TabIndex = 1;
			this.buttonApply.Text = "Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(192, 200);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(70, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// MoreViews
			// 
			this.AcceptButton = this.buttonApply;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(272, 229);
			this.Controls.Add(this.labelViews);
			this.Controls.Add(this.listBoxViews);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.buttonCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MoreViews";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "More Views";
			this.ResumeLayout(false);
		}
		#endregion

		public void SetLanguage(bool ByPass)
		{
			// With ByPass false, the dictionary texts replace the English designer texts only for
			// languages other than "En". ByPass true applies the dictionary texts whatever the
			// language.
			if (ByPass || (! ByPass && Global.Language != "En"))
			{
				Text = Global.lang.HPVDictionary["kFRMMoreViews"].ToString();
				labelViews.Text = Global.lang.HPVDictionary["kFRMMoreViews_Views"].ToString();
				buttonApply.Text = Global.lang.HPVDictionary["kApply"].ToString();
				buttonCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
			}
		}

		/// <summary>
		/// Switches to the selected name before the dialog closes.
		/// </summary>
		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult OK closes the dialog after this handler runs.
			Global.app.SwitchToView(listBoxViews.SelectedItem.ToString());
		}

		private void listBoxViews_DoubleClick(object sender, System.EventArgs e)
		{
			// PerformClick runs buttonApply_Click and, through the button's DialogResult, closes
			// the dialog with OK.
			buttonApply.PerformClick();
		}
	}
}
