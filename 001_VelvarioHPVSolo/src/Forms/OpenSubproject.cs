/*
 * Lets the user choose the file behind a subproject task and loads it into the open project. The
 * constructor stores the project, the task and the task's current and old unique IDs, and shows
 * the file name from the task's stored browse path. Browse fills the read-only path box. Open
 * finds the matching subproject record and loads the file through LoadSub, which asks for a
 * password again when the load is refused. After a successful load it flags every view as not
 * filled and switches back to the current view. Progress goes through the project's load-progress
 * event to the status bar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Summary description for OpenSubproject.
	/// </summary>
	public class OpenSubproject : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdBrowse;
		private System.Windows.Forms.Label lblSP;
		public System.Windows.Forms.TextBox txtSP;
		private System.Windows.Forms.GroupBox fraSubproject;
		private System.Windows.Forms.Button cmdOpen;
		private System.Windows.Forms.Button cmdCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The subproject task. Its Collapsed and IsSubprojectLoaded flags are set once loading
		/// ends.
		/// </summary>
		private Task SPTask;
		private MPPFile mpp;
		/// <summary>
		/// Both IDs are copied from the task at construction. Subproject records are matched
		/// against the old ID.
		/// </summary>
		private int mTaskUniqueID, mOldTaskUniqueID;
		string m_PleaseSelect = "Please select the subproject file first!";
		private object SPOwner;

		public OpenSubproject(MPPFile _mpp, Task _task, object _owner)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mpp = _mpp;
			SPTask = _task;
			SPOwner = _owner;
			mTaskUniqueID = SPTask.UniqueID;
			mOldTaskUniqueID = SPTask.OldUniqueID;

			// Only the file-name part of the browse path is shown. cmdOpenSub also looks for this
			// name inside record paths.
			FileInfo fi = new FileInfo(SPTask.SubPrjInfo.BrowsePath);
			lblSP.Text = fi.Name;
			this.SetLanguage(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdBrowse = new System.Windows.Forms.Button();
			this.lblSP = new System.Windows.Forms.Label();
			this.txtSP = new System.Windows.Forms.TextBox();
			this.fraSubproject = new System.Windows.Forms.GroupBox();
			this.cmdOpen = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.fraSubproject.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdBrowse
			// 
			this.cmdBrowse.Location = new System.Drawing.Point(368, 25);
			this.cmdBrowse.Name = "cmdBrowse";
			this.cmdBrowse.TabIndex = 0;
			this.cmdBrowse.Text = "&Browse";
			this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
			// 
			// lblSP
			// 
			this.lblSP.Location = new System.Drawing.Point(16, 20);
			this.lblSP.Name = "lblSP";
			this.lblSP.Size = new System.Drawing.Size(108, 32);
			this.lblSP.TabIndex = 1;
			this.lblSP.Text = "Subproject File";
			this.lblSP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtSP
			// 
			this.txtSP.Location = new System.Drawing.Point(132, 26);
			this.txtSP.Name = "txtSP";
			this.txtSP.ReadOnly = true;
			this.txtSP.Size = new System.Drawing.Size(224, 20);
			this.txtSP.TabIndex = 2;
			this.txtSP.Text = "";
			// 
			// fraSubproject
			// 
			this.fraSubproject.Controls.Add(this.cmdBrowse);
			this.fraSubproject.Controls.Add(this.txtSP);
			this.fraSubproject.Controls.Add(this.lblSP);
			this.fraSubproject.Location = new System.Drawing.Point(8, 8);
			this.fraSubproject.Name = "fraSubproject";
			this.fraSubproject.Size = new System.Drawing.Size(456, 64);
			this.fraSubproject.TabIndex = 3;
			this.fraSubproject.TabStop = false;
			// 
			// cmdOpen
			// 
			this.cmdOpen.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.cmdOpen.Location = new System.Drawing.Point(376, 80);
			this.cmdOpen.Name = "cmdOpen";
			this.cmdOpen.Size = new System.Drawing.Size(88, 23);
			this.cmdOpen.TabIndex = 4;
			this.cmdOpen.Text = "&Open";
			this.cmdOpen.Click += new System.EventHandler(this.cmdOpen_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(8, 80);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(88, 23);
			this.cmdCancel.TabIndex = 5;
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// OpenSubproject
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 111);
			this.ControlBox = false;
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOpen);
			this.Controls.Add(this.fraSubproject);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "OpenSubproject";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Open Subproject";
			this.fraSubproject.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		public void cmdOpen_Click(object sender, System.EventArgs e)
		{
			cmdOpenSub(sender, e, true);
		}

		/// <summary>
		/// With RefreshView false, the view switch is skipped. An empty path stops here with a
		/// prompt, and nothing is loaded.
		/// </summary>
		public void cmdOpenSub(object sender, System.EventArgs e, bool RefreshView)
		{
			if (txtSP.Text == "")
			{
				MessageBox.Show(m_PleaseSelect, "HPV Solo");
				cmdBrowse.Focus();
				return;
			}
			
			mpp.LoadProgressChanged += new MPPFile.LoadProgressChangedDelegate(mpp_LoadProgressChanged);

			SubprojectInfo mSPInfo = null;
			// The first record wins when its old task ID matches and its path contains the shown
			// file name. If no record matches, mSPInfo keeps the last record visited, or null when
			// there are none, and is passed on anyway.
			for (int i = 0; i < mpp.SubProjectsInfo.Count; i++)
			{
				mSPInfo = (SubprojectInfo)mpp.SubProjectsInfo.GetByIndex(i);
				if (mSPInfo.TaskUniqueId == mOldTaskUniqueID && mSPInfo.SubProjectPath.IndexOf(lblSP.Text) >= 0)
					break;
			}
			
			// Load the subproject.
			bool ret = LoadSub(mSPInfo, "");

			if (ret)
			{
				// The view name is read before the file is swapped in, so the same view can be
				// reopened afterwards.
				string CurView = Global.app.activeView.View.Name;
				// Switch projects
				Global.app.mFile = mpp;
				foreach (Screens.ScreenControl ctrl in Global.app.AllViews.Values)
					ctrl.Filled = false;
				mpp.RaiseLoadProgressChanged(75);
				Global.app.SwitchSubproject = true;
				mpp.RaiseLoadProgressChanged(80);
				if (RefreshView)
					Global.app.SwitchToView(CurView);
				mpp.RaiseLoadProgressChanged(98);
			}
			
			// The dialog closes whether or not the load worked, and progress reaches 100 in both
			// cases.
			this.Close();
			mpp.RaiseLoadProgressChanged(100);

			// A successful load expands the task and marks it as loaded.
			if (ret)
			{
				SPTask.Collapsed = false;
				SPTask.IsSubprojectLoaded = true;
			}
			else
			{
				// A plan left unloaded (its password refused) stays collapsed, so the views'
				// default expansion does not ask for it again; expanding its row does.
				SPTask.Collapsed = true;
			}
		}

		/// <summary>
		/// Returns true only if both the load and updateStructure finish. Two password exceptions
		/// are recognised by comparing their message with translated strings; for the
		/// incorrect-password case an error is shown first. When the prompt returns text, the
		/// method calls itself with that password, so the user can keep retrying. An empty answer
		/// returns false. Any other exception also returns false, without a message. Progress 65 is
		/// raised after every attempt.
		/// </summary>
		private bool LoadSub(SubprojectInfo mSPInfo, string Password)
		{
			bool ret = true;
			try
			{
				mpp.LoadSubproject(mTaskUniqueID, mOldTaskUniqueID, txtSP.Text, mSPInfo, Global.app.Lang, Password);
				mpp.updateStructure();
			}
			catch (MPPPasswordException ppe)
			{
				ret = false;
				this.Cursor = Cursors.Default;
				if(ppe.Message == mpp.Lang.ValueForKeyNewLine("kException_InvalidPass"))
				{
					string PassText = "";
					Password dlgPass = new Password(this, txtSP.Text);
					dlgPass.ShowDialog();
					PassText = dlgPass.PasswordText;
					dlgPass.Dispose();
					if(PassText != "")
						ret = LoadSub(mSPInfo, PassText);
				}
				else if(ppe.Message == mpp.Lang.ValueForKeyNewLine("kException_IncorectPass"))
				{
					ppe = new MPPPasswordException(Global.app.m_PasswordIncorrect, ppe.File);
					Utils.ErrorHandler.ShowError(this.Name, "FileOpen", ppe);
					string PassText = "";
					Password dlgPass = new Password(this, txtSP.Text);
					dlgPass.ShowDialog();
					PassText = dlgPass.PasswordText;
					dlgPass.Dispose();
					if(PassText != "")
						ret = LoadSub(mSPInfo, PassText);
				}
			}
			catch (Exception)
			{
				ret = false;
			}
			mpp.RaiseLoadProgressChanged(65);
			return ret;
		}

		/// <summary>
		/// Walks up the parent chain and returns the first MainSolo ancestor, or null at the top.
		/// </summary>
		private Control FindMain(Control _current)
		{
			if(_current.Parent != null)
			{
				if(_current.Parent is MainSolo)
					return _current.Parent;
				else return FindMain(_current.Parent);
			}
			return null;
		}

		private void cmdBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Title = this.Text;
			ofd.FileName = lblSP.Text;
			ofd.Multiselect = false;
			ofd.Filter = "All MS Project files|*.mpp;*.mpt|MS Project project files (*.mpp)|*.mpp|MS Project template files (*.mpt)|*.mpt";
			DialogResult res = ofd.ShowDialog();

			// If the dialog returns an empty name, the path stays unchanged. Only OK copies the
			// chosen file.
			if(ofd.FileName != "") // doubleclick enters an empty string
			{
				if(res == System.Windows.Forms.DialogResult.OK)
				{
					txtSP.Text = ofd.FileName;
				}
			}
		}

		/// <summary>
		/// Sets the Language for Solo.
		/// </summary>
		/// <param name="ByPass">ByPass the Language if language is English.</param>
		public void SetLanguage(bool ByPass)
		{
			if (ByPass || (!ByPass && Global.Language != "En"))
			{			
				// Set title
				this.Text = Global.lang.HPVDictionary["kFRMOpenSubprj"].ToString();
				cmdBrowse.Text = Global.lang.HPVDictionary["kFRMOpenSubprj_Browse"].ToString();
				m_PleaseSelect = Global.lang.HPVDictionary["kFRMOpenSubprj_PleaseSelect"].ToString();
				cmdOpen.Text = Global.lang.HPVDictionary["kFile_Open"].ToString();
				cmdCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
			}
		}

		/// <summary>
		/// In the first status text, $NAME$ is replaced with the file name shown in the dialog.
		/// </summary>
		private void mpp_LoadProgressChanged(int _NewValue)
		{
			// update status
			Global.app.UpdateStatus(_NewValue, Global.lang.HPVDictionary["kStatus_Subproject_Open"].ToString().Replace("$NAME$", lblSP.Text), Global.lang.HPVDictionary["kStatus_Subproject_Loaded"].ToString());
		}
	}
}
