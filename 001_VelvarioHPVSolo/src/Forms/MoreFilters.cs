/*
 * Shows the open project file's filters split into task and resource lists and lets the user apply
 * or highlight one of them. The constructor reads the file, the active view's item type and its
 * current filter from Global.app, then ConstructList builds both name lists and binds the one
 * matching the view's type. The radio buttons swap the list box between the two lists and enable
 * Apply and Highlight only while the list of the active view's type is shown. Both buttons pass
 * the selected name to Global.app.SwitchToFilter and close the dialog.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// More filters dialog.
	/// </summary>
	public class MoreFilters : System.Windows.Forms.Form
	{
		/// <summary>
		/// Names of the file's task filters and resource filters; ConstructList rebuilds both, and
		/// the list box is bound to one or the other.
		/// </summary>
		private System.Collections.ArrayList	TaskFiltersNames;
		private System.Collections.ArrayList	ResourceFiltersNames;
		private Velvario.HPV7.Mpp.MPPFile			mFile;
		/// <summary>
		/// Item type of the active view, fixed for the dialog's lifetime; the radio handlers
		/// compare against it to decide whether Apply and Highlight are usable.
		/// </summary>
		private Velvario.HPV7.Mpp.ClassType		mType;
		/// <summary>
		/// Name of the active view's current filter, preselected in the list when it is not empty.
		/// </summary>
		private string								mSelectedFilter;
		private System.Windows.Forms.Button	buttonHighlight;
		private System.Windows.Forms.RadioButton radioButtonTask;
		private System.Windows.Forms.RadioButton radioButtonResource;
		private System.Windows.Forms.Label labelFilters;
		private System.Windows.Forms.Button	buttonApply;
		private System.Windows.Forms.Button	buttonCancel;
		private System.Windows.Forms.ListBox listBoxFilters;
		private System.ComponentModel.Container components;

		public MoreFilters()
		{
			InitializeComponent();
			mFile					= Velvario.HPV_Solo.Global.app.mFile;
			mType					= Velvario.HPV_Solo.Global.app.activeView.View.ItemsType;
			mSelectedFilter			= Velvario.HPV_Solo.Global.app.activeView.View.Filter.Name;
			
			TaskFiltersNames		= new ArrayList();
			ResourceFiltersNames	= new ArrayList();
			
			// Must run before the radio buttons are checked: checking one raises its
			// CheckedChanged handler, which binds that handler's list and selects its first entry.
			ConstructList();
		
			radioButtonResource.Checked	= (mType == HPV7.Mpp.ClassType.Resource);
			radioButtonTask.Checked		= (mType == HPV7.Mpp.ClassType.Task);

			// Runs after the radio handlers so that the view's current filter replaces the
			// first-entry selection they made.
			if (mSelectedFilter != string.Empty)
				listBoxFilters.SelectedItem	= mSelectedFilter;
			else
			{
				listBoxFilters.SelectedIndex	= 0;
			}

			SetLanguage(false);
		}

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonHighlight = new System.Windows.Forms.Button();
			this.listBoxFilters = new System.Windows.Forms.ListBox();
			this.radioButtonTask = new System.Windows.Forms.RadioButton();
			this.radioButtonResource = new System.Windows.Forms.RadioButton();
			this.labelFilters = new System.Windows.Forms.Label();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonHighlight
			// 
			this.buttonHighlight.Location = new System.Drawing.Point(8, 200);
			this.buttonHighlight.Name = "buttonHighlight";
			this.buttonHighlight.Size = new System.Drawing.Size(80, 23);
			this.buttonHighlight.TabIndex = 1;
			this.buttonHighlight.Text = "Hi&ghlight";
			this.buttonHighlight.Click += new System.EventHandler(this.buttonHighlight_Click);
			// 
			// listBoxFilters
			// 
			this.listBoxFilters.Location = new System.Drawing.Point(8, 28);
			this.listBoxFilters.Name = "listBoxFilters";
			this.listBoxFilters.Size = new System.Drawing.Size(256, 160);
			this.listBoxFilters.TabIndex = 0;
			// 
			// radioButtonTask
			// 
			this.radioButtonTask.Location = new System.Drawing.Point(64, 0);
			this.radioButtonTask.Name = "radioButtonTask";
			this.radioButtonTask.Size = new System.Drawing.Size(96, 24);
			this.radioButtonTask.TabIndex = 4;
			this.radioButtonTask.Text = "T&ask";
			this.radioButtonTask.CheckedChanged += new System.EventHandler(this.radioButtonTask_CheckedChanged);
			// 
			// radioButtonResource
			// 
			this.radioButtonResource.Location = new System.Drawing.Point(160, 0);
			this.radioButtonResource.Name = "radioButtonResource";
			this.radioButtonResource.Size = new System.Drawing.Size(112, 24);
			this.radioButtonResource.TabIndex = 5;
			this.radioButtonResource.Text = "&Resource";
			this.radioButtonResource.CheckedChanged += new System.EventHandler(this.radioButtonResource_CheckedChanged);
			// 
			// labelFilters
			// 
			this.labelFilters.Location = new System.Drawing.Point(8, 0);
			this.labelFilters.Name = "labelFilters";
			this.labelFilters.Size = new System.Drawing.Size(56, 23);
			this.labelFilters.TabIndex = 6;
			this.labelFilters.Text = "&Filters:";
			this.labelFilters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonApply
			// 
			this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonApply.Location = new System.Drawing.Point(96, 200);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(80, 23);
			this.buttonApply.TabIndex = 2;
			this.buttonApply.Text = "Appl&y";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(184, 200);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// MoreFilters
			// 
			this.AcceptButton = this.buttonApply;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(274, 231);
			this.Controls.Add(this.radioButtonResource);
			this.Controls.Add(this.radioButtonTask);
			this.Controls.Add(this.labelFilters);
			this.Controls.Add(this.listBoxFilters);
			this.Controls.Add(this.buttonHighlight);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MoreFilters";
			this.ShowInTaskbar = false;
			this.Text = "More Filters";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Splits the file's named filters by type, sorts each list with NamesComparer and puts one
		/// row-less filter first. Unnamed filters are skipped, and every non-resource type goes to
		/// the task list.
		/// </summary>
		private void ConstructList()
		{
			Filter				t = null;
			Filter				r	= null;
			// The binding is dropped while the lists are cleared and refilled, and it is restored
			// at the end.
			listBoxFilters.DataSource		= null;
			TaskFiltersNames.Clear();
			ResourceFiltersNames.Clear();
			foreach(Filter ff in mFile.Filters)
			{
				if (ff.Name != null && ff.Name != string.Empty)
				{
					if (ff.Type == ClassType.Resource)
					{
						ResourceFiltersNames.Add(ff.Name);
						// A filter with no rows is a candidate to head its list. A non-negative ID
						// always takes the place, so the last such filter wins; a negative ID is
						// used only if no candidate exists yet. Example: A(ID -1), B(ID 3), C(ID
						// 5), all with no rows: A is taken, B replaces it, then C replaces B, so C
						// heads the list.
						if (ff.Rows.Count == 0)
						{
							if (ff.ID >= 0)
							{
								r = ff;
							}
							else if (r == null)
								r = ff;
						}
					}
					else
					{
						TaskFiltersNames.Add(ff.Name);
						if (ff.Rows.Count == 0)
						{
							if (ff.ID >= 0)
							{
								t = ff;
							}
							else if (t == null)
								t = ff;
						}
					}
				}
			}
			// The chosen name is removed before sorting and reinserted at index 0 so that it stays
			// first. ArrayList.Remove drops only the first entry with that name.
			if (t != null)	TaskFiltersNames.Remove(t.Name);
			if (r != null)	ResourceFiltersNames.Remove(r.Name);

			TaskFiltersNames.Sort(new NamesComparer());
			ResourceFiltersNames.Sort(new NamesComparer());

			if (t != null)	TaskFiltersNames.Insert(0, t.Name);
			if (r != null)	ResourceFiltersNames.Insert(0, r.Name);

			// The initial binding follows the view's type; the radio handlers rebind it later.
			listBoxFilters.DataSource		= mType == ClassType.Task ? TaskFiltersNames : ResourceFiltersNames;
		}

		public void SetLanguage(bool ByPass)
		{
			if ((ByPass || !ByPass && (Global.Language != "En")))
			{
				this.Text						= Global.lang.HPVDictionary["kFRMMoreFilters"].ToString(); 
				this.labelFilters.Text			= Global.lang.HPVDictionary["kFRMMoreFilters_Filters"].ToString(); 
				this.radioButtonTask.Text		= Global.lang.HPVDictionary["kFRMTableMore_Task"].ToString();
				this.radioButtonResource.Text	= Global.lang.HPVDictionary["kFRMTableMore_Resource"].ToString(); 
				this.buttonApply.Text			= Global.lang.HPVDictionary["kApply"].ToString(); 
				this.buttonCancel.Text			= Global.lang.HPVDictionary["kCancel"].ToString(); 
				this.buttonHighlight.Text		= Global.lang.HPVDictionary["kFRMMoreFilters_Highlight"].ToString();
			}

		}
		private void radioButtonTask_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonTask.Checked == true)
			{
				// Filters of the other type cannot be used on the active view, so while their list
				// is shown the actions are disabled and the list is only for browsing.
				buttonApply.Enabled			= mType == ClassType.Task;
				buttonHighlight.Enabled		= mType == ClassType.Task;
				listBoxFilters.DataSource	= TaskFiltersNames;
				if (TaskFiltersNames.Count > 0)
					listBoxFilters.SelectedIndex	= 0;
			}
		}

		private void radioButtonResource_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonResource.Checked == true)
			{
				buttonApply.Enabled			= mType == ClassType.Resource;
				buttonHighlight.Enabled		= mType == ClassType.Resource;
				listBoxFilters.DataSource	= ResourceFiltersNames;
				if (ResourceFiltersNames.Count > 0)
					listBoxFilters.SelectedIndex	= 0;
			}
		}

		private void buttonHighlight_Click(object sender, System.EventArgs e)
		{
			// Highlight passes true to SwitchToFilter and Apply passes false. This button has no
			// DialogResult, so the explicit Close is what ends the dialog.
			Velvario.HPV_Solo.Global.app.SwitchToFilter(listBoxFilters.SelectedItem.ToString(), true);
			Close();
		}

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			Velvario.HPV_Solo.Global.app.SwitchToFilter(listBoxFilters.SelectedItem.ToString(), false);
			Close();
		}
	}
}
