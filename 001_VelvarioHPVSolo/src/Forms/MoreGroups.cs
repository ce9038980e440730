/*
 * Lists the open project's named groups in two lists, task groups and resource groups, and
 * switches the active view to the group the user picks. The constructor reads the file, the active
 * view's item type and its current group from the global application. It builds both lists, ticks
 * the radio button for the view's type, and then preselects the current group or else the first
 * entry. The selection is set last because the radio handlers reset it to the first entry. Apply
 * is enabled only while the radio button matching the view's own type is checked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Forms
{
	public class MoreGroups : System.Windows.Forms.Form
	{
		/// <summary>
		/// Name lists rebuilt by ConstructList; each one is bound directly as the list box's
		/// DataSource.
		/// </summary>
		private ArrayList TaskGroupsNames;
		private ArrayList ResourceGroupsNames;
		private MPPFile mFile;
		private ClassType mType;
		private string mSelectedGroup;

		private System.Windows.Forms.RadioButton radioButtonResource;
		private System.Windows.Forms.RadioButton radioButtonTask;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelGroups;
		private System.Windows.Forms.ListBox listBoxGroups;
		private System.ComponentModel.Container components = null;

		public MoreGroups()
		{
			InitializeComponent();
			mFile = Global.app.mFile;
			mType = Global.app.activeView.View.ItemsType;
			mSelectedGroup = Global.app.activeView.View.Group.Name;

			TaskGroupsNames = new ArrayList();
			ResourceGroupsNames = new ArrayList();
			ConstructList();

			radioButtonResource.Checked = (mType == ClassType.Resource);
			radioButtonTask.Checked = (mType == ClassType.Task);
			if (mSelectedGroup != String.Empty)
			{
				listBoxGroups.SelectedItem = mSelectedGroup;
			}
			else
			{
				listBoxGroups.SelectedIndex = 0;
			}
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
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelGroups = new System.Windows.Forms.Label();
			this.radioButtonResource = new System.Windows.Forms.RadioButton();
			this.radioButtonTask = new System.Windows.Forms.RadioButton();
			this.listBoxGroups = new System.Windows.Forms.ListBox();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelGroups
			// 
			this.labelGroups.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelGroups.Location = new System.Drawing.Point(8, 0);
			this.labelGroups.Name = "labelGroups";
			this.labelGroups.Size = new System.Drawing.Size(68, 23);
			this.labelGroups.TabIndex = 12;
			this.labelGroups.Text = "Groups:";
			this.labelGroups.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// radioButtonResource
			// 
			this.radioButtonResource.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButtonResource.Location = new System.Drawing.Point(168, 0);
			this.radioButtonResource.Name = "radioButtonResource";
			this.radioButtonResource.Size = new System.Drawing.Size(80, 24);
			this.radioButtonResource.TabIndex = 4;
			this.radioButtonResource.Text = "Resource";
			this.radioButtonResource.CheckedChanged += new System.EventHandler(this.radioButtonResource_CheckedChanged);
			// 
			// radioButtonTask
			// 
			this.radioButtonTask.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioButtonTask.Location = new System.Drawing.Point(96, 0);
			this.radioButtonTask.Name = "radioButtonTask";
			this.radioButtonTask.Size = new System.Drawing.Size(64, 24);
			this.radioButtonTask.TabIndex = 3;
			this.radioButtonTask.Text = "Task";
			this.radioButtonTask.CheckedChanged += new System.EventHandler(this.radioButtonTask_CheckedChanged);
			// 
			// listBoxGroups
			// 
			this.listBoxGroups.Location = new System.Drawing.Point(8, 28);
			this.listBoxGroups.Name = "listBoxGroups";
			this.listBoxGroups.Size = new System.Drawing.Size(256, 160);
			this.listBoxGroups.TabIndex = 0;
			// 
			// buttonApply
			// 
			this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonApply.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonCancel.Location = new System.Drawing.Point(192, 200);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(70, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// MoreGroups
			// 
			this.AcceptButton = this.buttonApply;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(272, 229);
			this.Controls.Add(this.labelGroups);
			this.Controls.Add(this.radioButtonResource);
			this.Controls.Add(this.radioButtonTask);
			this.Controls.Add(this.listBoxGroups);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MoreGroups";
			this.ShowInTaskbar = false;
			this.Text = "More Groups";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds both lists from every group in the file, skipping null or empty names. Within
		/// each type, a group with no rows becomes the default entry. A non-negative ID replaces
		/// any earlier pick; a negative ID is taken only if nothing is picked yet. For rowless IDs
		/// -2, 5, 7 in that order, -2 is taken, then 5, then 7. The default is then pulled out, the
		/// rest are sorted with NamesComparer, and the default is put back at index 0.
		/// </summary>
		private void ConstructList()
		{
			Group TaskDefGroup = null;
			Group ResourceDefGroup = null;

			// The list box is unbound here and rebound at the end, which makes it read the rebuilt
			// list afresh; an ArrayList raises no change notifications.
			listBoxGroups.DataSource = null;

			TaskGroupsNames.Clear();
			ResourceGroupsNames.Clear();
			foreach(Group g in mFile.Groups)
			{
				if ((g.Name != null) && (g.Name != String.Empty))
				{
					if (g.Type == ClassType.Resource)
					{
						ResourceGroupsNames.Add(g.Name);
						if (g.Rows.Count == 0)
						{
							if (g.ID >= 0)
							{
								ResourceDefGroup = g;
							}
							else if (ResourceDefGroup == null)
							{
								ResourceDefGroup = g;
							}
						}
					}
					else
					{
						// Any type other than Resource is filed as a task group.
						TaskGroupsNames.Add(g.Name);
						if (g.Rows.Count == 0)
						{
							if (g.ID >= 0)
							{
								TaskDefGroup = g;
							}
							else if (TaskDefGroup == null)
							{
								TaskDefGroup = g;
							}
						}
					}
				}
			}

			if (TaskDefGroup != null)
			{
				// ArrayList.Remove deletes only the first matching name; another group with the
				// same name stays and is sorted with the rest.
				TaskGroupsNames.Remove(TaskDefGroup.Name);
			}
			if (ResourceDefGroup != null)
			{
				ResourceGroupsNames.Remove(ResourceDefGroup.Name);
			}

			TaskGroupsNames.Sort(new Velvario.HPV7.Mpp.NamesComparer());
			ResourceGroupsNames.Sort(new Velvario.HPV7.Mpp.NamesComparer());

			if (TaskDefGroup != null)
			{
				TaskGroupsNames.Insert(0, TaskDefGroup.Name);
			}
			if (ResourceDefGroup != null)
			{
				ResourceGroupsNames.Insert(0, ResourceDefGroup.Name);
			}
			// Shows the list for the active view's type; the resource list is used for any type
			// other than Task.
			listBoxGroups.DataSource = mType == ClassType.Task ? TaskGroupsNames : ResourceGroupsNames;
		}

		public void SetLanguage(bool ByPass)
		{
			// Texts are replaced when ByPass is true or the language is not "En"; otherwise the
			// English designer captions stay.
			if (ByPass || (! ByPass && Global.Language != "En"))
			{
				Text = Global.lang.HPVDictionary["kFRMMoreGroups"].ToString();
				labelGroups.Text = Global.lang.HPVDictionary["kFRMMoreGroups_Groups"].ToString();
				radioButtonTask.Text = Global.lang.HPVDictionary["kFRMTableMore_Task"].ToString();
				radioButtonResource.Text = Global.lang.HPVDictionary["kFRMTableMore_Resource"].ToString();
				buttonApply.Text = Global.lang.HPVDictionary["kApply"].ToString();
				buttonCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
			}
		}

		#region Events
		private void radioButtonTask_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonTask.Checked)
			{
				// Browsing the other type's list is allowed, but Apply works only for groups of
				// the view's own type.
				buttonApply.Enabled = (mType == ClassType.Task);
				listBoxGroups.DataSource = TaskGroupsNames;
				if (TaskGroupsNames.Count > 0)
				{
					// Index 0 is the default group whenever ConstructList found one for this type.
					listBoxGroups.SelectedIndex = 0;
				}
			}
		}

		private void radioButtonResource_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radioButtonResource.Checked)
			{
				buttonApply.Enabled = (mType == ClassType.Resource);
				listBoxGroups.DataSource = ResourceGroupsNames;
				if (ResourceGroupsNames.Count > 0)
				{
					listBoxGroups.SelectedIndex = 0;
				}
			}
		}

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			// Passes the chosen name, not a group object, to the application; the button's
			// DialogResult.OK then closes the dialog.
			Global.app.SwitchToGroup(listBoxGroups.SelectedItem.ToString());
		}
		#endregion
	}
}
