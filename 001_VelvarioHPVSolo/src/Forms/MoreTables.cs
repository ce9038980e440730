/*
 * Lets the user pick, create, edit or copy table definitions of the loaded project file, with task
 * and resource tables shown as separate lists. ConstructList rebuilds two name lists from
 * mFile.Tables, and the radio buttons swap which list is bound to the list box. New, Edit and Copy
 * open TableDefinition and rebuild the lists when it returns OK. Apply writes the chosen name into
 * the active view and calls SetRel with the file. The dialog reads the file, item type and current
 * table name from the active view once, at construction.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using Velvario.HPV7.Mpp;


namespace Velvario.HPV_Solo.Forms
{

	public class MoreTables : Form
	{
		/// <summary>
		/// Bound directly as the list box DataSource; ConstructList clears and refills it in place.
		/// </summary>
		ArrayList TaskTablesNames;
		ArrayList ResourceTablesNames;
		Velvario.HPV7.Mpp.MPPFile mFile;
		/// <summary>
		/// Item type of the active view, captured at construction; Apply is enabled only while the
		/// shown list matches it.
		/// </summary>
		Velvario.HPV7.Mpp.ClassType mType;
		string mSelectedTable;
		private System.Windows.Forms.Label labelTables;
		private System.Windows.Forms.RadioButton radioButtonTask;
		private System.Windows.Forms.RadioButton radioButtonResource;
		private System.Windows.Forms.ListBox listBoxTables;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonNew;
		private System.Windows.Forms.Button buttonEdit;
		private System.Windows.Forms.Button buttonCopy;

		private System.ComponentModel.Container components = null;

		public MoreTables()
		{
			InitializeComponent();
			mFile = Global.app.mFile;
			mType = Global.app.activeView.View.ItemsType;
			mSelectedTable = Global.app.activeView.View.TableName;
			// The lists must exist before ConstructList, which clears them.
			TaskTablesNames = new ArrayList();
			ResourceTablesNames = new ArrayList();
			
			ConstructList();

			// Setting Checked fires the CheckedChanged handlers, which rebind the list and select
			// its first entry. If the type is neither task nor resource, neither button gets
			// checked.
			radioButtonResource.Checked = mType == Velvario.HPV7.Mpp.ClassType.RESOURCE;
			radioButtonTask.Checked = mType == Velvario.HPV7.Mpp.ClassType.TASK;
			// Runs after the radio handlers, so the view's current table wins over their index-0
			// selection; an empty name falls back to the first entry.
			if(mSelectedTable != string.Empty)
			{
				listBoxTables.SelectedItem = mSelectedTable;
			}
			else
			{
				listBoxTables.SelectedIndex = 0;
			}
            SetLanguage(false);
		}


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

		private void InitializeComponent()
		{
			this.labelTables = new System.Windows.Forms.Label();
			this.radioButtonTask = new System.Windows.Forms.RadioButton();
			this.radioButtonResource = new System.Windows.Forms.RadioButton();
			this.listBoxTables = new System.Windows.Forms.ListBox();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonNew = new System.Windows.Forms.Button();
			this.buttonEdit = new System.Windows.Forms.Button();
			this.buttonCopy = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelTables
			// 
			this.labelTables.Location = new System.Drawing.Point(8, 8);
			this.labelTables.Name = "labelTables";
			this.labelTables.Size = new System.Drawing.Size(64, 20);
			this.labelTables.TabIndex = 0;
			this.labelTables.Text = "Tables:";
			this.labelTables.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// radioButtonTask
			// 
			this.radioButtonTask.Location = new System.Drawing.Point(72, 8);
			this.radioButtonTask.Name = "radioButtonTask";
			this.radioButtonTask.Size = new System.Drawing.Size(72, 20);
			this.radioButtonTask.TabIndex = 6;
			this.radioButtonTask.Text = "Task";
			this.radioButtonTask.CheckedChanged += new System.EventHandler(this.radioButtonTask_CheckedChanged);
			// 
			// radioButtonResource
			// 
			this.radioButtonResource.Location = new System.Drawing.Point(144, 8);
			this.radioButtonResource.Name = "radioButtonResource";
			this.radioButtonResource.Size = new System.Drawing.Size(80, 20);
			this.radioButtonResource.TabIndex = 7;
			this.radioButtonResource.Text = "Resource";
			this.radioButtonResource.CheckedChanged += new System.EventHandler(this.radioButtonResource_CheckedChanged);
			// 
			// listBoxTables
			// 
			this.listBoxTables.Location = new System.Drawing.Point(16, 32);
			this.listBoxTables.Name = "listBoxTables";
			this.listBoxTables.Size = new System.Drawing.Size(208, 121);
			this.listBoxTables.TabIndex = 0;
			// 
			// buttonApply
			// 
			this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonApply.Location = new System.Drawing.Point(144, 168);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.TabIndex = 4;
			this.buttonApply.Text = "Apply";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(232, 168);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonNew
			// 
			this.buttonNew.Location = new System.Drawing.Point(232, 32);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.TabIndex = 1;
			this.buttonNew.Text = "New...";
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// buttonEdit
			// 
			this.buttonEdit.Location = new System.Drawing.Point(232, 64);
			this.buttonEdit.Name = "buttonEdit";
			this.buttonEdit.TabIndex = 2;
			this.buttonEdit.Text = "Edit...";
			this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
			// 
			// buttonCopy
			// 
			this.buttonCopy.Location = new System.Drawing.Point(232, 96);
			this.buttonCopy.Name = "buttonCopy";
			this.buttonCopy.TabIndex = 3;
			this.buttonCopy.Text = "Copy...";
			this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
			// 
			// MoreTables
			// 
			this.AcceptButton = this.buttonApply;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(322, 199);
			this.Controls.Add(this.buttonCopy);
			this.Controls.Add(this.buttonEdit);
			this.Controls.Add(this.buttonNew);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.listBoxTables);
			this.Controls.Add(this.radioButtonResource);
			this.Controls.Add(this.radioButtonTask);
			this.Controls.Add(this.labelTables);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MoreTables";
			this.ShowInTaskbar = false;
			this.Text = "More Tables";
			this.ResumeLayout(false);

		}

		private void radioButtonTask_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonTask.Checked)
			{
                // Blocks applying a table of the other kind: a resource table cannot be applied to
                // a task view, and the reverse.
                buttonApply.Enabled = mType == Velvario.HPV7.Mpp.ClassType.TASK;
				listBoxTables.DataSource = TaskTablesNames;
				if(TaskTablesNames.Count > 0)
				{
					listBoxTables.SelectedIndex = 0;
				}
			}
		}

		private void radioButtonResource_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonResource.Checked)
			{
                buttonApply.Enabled = mType == Velvario.HPV7.Mpp.ClassType.RESOURCE;
				listBoxTables.DataSource = ResourceTablesNames;
				if(ResourceTablesNames.Count > 0)
				{
					listBoxTables.SelectedIndex = 0;
				}
			}
		}

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			// SetRel runs after the name is stored, so it works with the new table name.
			Global.app.activeView.View.TableName = listBoxTables.SelectedItem.ToString();
			Global.app.activeView.View.SetRel(mFile);
		}

		private void buttonNew_Click(object sender, System.EventArgs e)
		{
            Table t = null;
			string s = "";
           		int i = 1;
            		ArrayList l = (ArrayList)listBoxTables.DataSource;
		        // Finds the lowest free number in the currently shown list. For example, with
		        // "Table 1" and "Table 3" present it picks "Table 2".
		        for(; ;)
            		{            			
		            	if( ! l.Contains("Table " + i.ToString()) ) break;
            				i++;
            		}
			s = "Table " + i.ToString();
			t = new Table();
            t.Name = s;
			// The new table's kind follows the list being shown.
			t.ResourceFlag = radioButtonResource.Checked;
            TableDefinition td = new TableDefinition(t, mFile.Tables);
			if(td.ShowDialog() == DialogResult.OK)
			{
				ConstructList();
				listBoxTables.SelectedItem = t.Name;
			}
			td.Dispose();
		}

		private void buttonEdit_Click(object sender, System.EventArgs e)
		{                        
			Table t = null;
			string s = listBoxTables.SelectedItem.ToString();
			// Matches on both name and kind, since a task table and a resource table may share a
			// name.
			foreach(Table tt in mFile.Tables) 
			{
				if(tt.Name == s && tt.ResourceFlag == radioButtonResource.Checked)
				{
					t = tt;
					break;
				}
			}
			TableDefinition td = new TableDefinition(t, mFile.Tables);
			if(td.ShowDialog() == DialogResult.OK)
			{
				ConstructList();
				listBoxTables.SelectedItem = t.Name;
				// Unlike New and Copy, a successful edit also switches the active view to the
				// edited table without pressing Apply.
				Global.app.activeView.View.TableName = t.Name;
			}
			td.Dispose();
		}

		private void buttonCopy_Click(object sender, System.EventArgs e)
		{                      
			Table t = null;
			string s = "";
           		string explicitCopyName = listBoxTables.SelectedItem.ToString();
            		ArrayList l = (ArrayList)listBoxTables.DataSource;
            		// Uses "Copy of <name>" unless that already exists, then falls back to the
            		// lowest free "Table n". For example, copying "Entry" when "Copy of Entry" and
            		// "Table 1" exist gives "Table 2".
            		if(l.Contains("Copy of " + explicitCopyName ))
            		{
				int i = 1;
				for(;;)
				{
					if( ! l.Contains( "Table " + i.ToString() ) ) break;
					i++;
				}
				s = "Table " + i.ToString();
			}
			else
			{
				s = "Copy of " + explicitCopyName;
			}

			Table tb = null;
			foreach(Table ttb in mFile.Tables) 
			{
				if(ttb.Name == explicitCopyName && ttb.ResourceFlag == radioButtonResource.Checked)
				{
					tb = ttb;
					break;
				}
			}
			t = (Table)tb.Clone();

			t.Name = s;
			// The copy starts hidden from the menu.
			t.ShowInMenu = false;
			TableDefinition td = new TableDefinition(t, mFile.Tables);
			if(td.ShowDialog() == DialogResult.OK)
			{
				ConstructList();
				listBoxTables.SelectedItem = t.Name;
			}
			td.Dispose();
		}

		private void ConstructList()
		{
			// Detaching first means that assigning the same list objects again at the end rebinds
			// and shows the rebuilt contents.
			listBoxTables.DataSource = null;
			TaskTablesNames.Clear();
			ResourceTablesNames.Clear();
			foreach(Table t in mFile.Tables)
			{
                // Tables with a null or empty name are left out of both lists.
                if (t.Name != null && t.Name != String.Empty)
                {
                    if (t.ResourceFlag)
                    {
                        ResourceTablesNames.Add(t.Name);
                    }
                    else
                    {
                        TaskTablesNames.Add(t.Name);
                    }
                }
			}
			TaskTablesNames.Sort(new Velvario.HPV7.Mpp.NamesComparer());
			ResourceTablesNames.Sort(new Velvario.HPV7.Mpp.NamesComparer());
			// Shows task tables if the Task button is checked, or if neither button is checked yet
			// and the view holds tasks; otherwise it shows resource tables.
			listBoxTables.DataSource =
                (radioButtonTask.Checked || (!radioButtonResource.Checked && mType == Velvario.HPV7.Mpp.ClassType.TASK)) ? TaskTablesNames : ResourceTablesNames;
		}
		public void SetLanguage(bool ByPass)
		{
			// Dictionary texts are applied when forced by ByPass or when the language is not "En";
			// otherwise the designer texts stay.
			if(ByPass || (!ByPass && Global.Language != "En") )
			{
				this.Text = Global.lang.HPVDictionary[ "kTableMore" ].ToString();
				labelTables.Text = Global.lang.HPVDictionary[ "kFRMTableMore_Tables" ].ToString();
				radioButtonTask.Text = Global.lang.HPVDictionary[ "kFRMTableMore_Task" ].ToString();
				radioButtonResource.Text = Global.lang.HPVDictionary[ "kFRMTableMore_Resource" ].ToString();
				buttonNew.Text = Global.lang.HPVDictionary[ "kFRMTableMore_New" ].ToString();
				buttonEdit.Text = Global.lang.HPVDictionary[ "kFRMTableMore_Edit" ].ToString();
				buttonCopy.Text = Global.lang.HPVDictionary[ "kFRMTableMore_Copy" ].ToString();
				buttonApply.Text = Global.lang.HPVDictionary[ "kApply" ].ToString();
				buttonCancel.Text = Global.lang.HPVDictionary[ "kCancel" ].ToString();
			}
			
		}
        
	}
}
