/*
 * Dialog that asks the user to locate each subproject file of a project being opened. The
 * constructor builds one row per entry of the SubprojectsInfo it is given: a file-name label, a
 * read-only path box and a Browse button. It then resizes the frames to fit. Browse fills a row's
 * box from a file dialog. Continue requires every box to be filled, writes each path into
 * SubProjectLocalPath and sets the owner's mAction to actionOK, while Cancel sets actionCancel.
 * Both buttons cast Owner to MainSolo.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Utils;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Summary description for SubprojectsForm.
	/// </summary>
	public class SubprojectsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox fraNavigation;
		private System.Windows.Forms.Button cmdContinue;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.GroupBox fraSubprojects;
		private System.Windows.Forms.GroupBox fraInfo;
		private System.Windows.Forms.Label lblInfo;
		/// <summary>
		/// Subprojects passed in; rows are built and read back through GetByIndex with the same
		/// index, so row i pairs with entry i.
		/// </summary>
		private SubprojectsInfo SProjectsInfo;
		private System.Windows.Forms.Label[] SPLabels;
		private System.Windows.Forms.TextBox[] SPTexts;
		private System.Windows.Forms.Button[] SPButtons;
		/// <summary>
		/// Scratch reference that the loops reuse for the current entry.
		/// </summary>
		private SubprojectInfo SProject;
		private int mSPCounts;
		private System.ComponentModel.Container components;
		/// <summary>
		/// Caption that each Browse button copies when InitializeSPComponents creates the rows.
		/// </summary>
		private string mBrowse = "Browse";

		public SubprojectsForm(SubprojectsInfo _SProjectsInfo)
		{
			InitializeComponent();

			SProjectsInfo = _SProjectsInfo;
			InitializeSPComponents();

			SetLanguage(false);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SubprojectsForm));
			this.fraSubprojects = new System.Windows.Forms.GroupBox();
			this.fraNavigation = new System.Windows.Forms.GroupBox();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdContinue = new System.Windows.Forms.Button();
			this.fraInfo = new System.Windows.Forms.GroupBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.fraNavigation.SuspendLayout();
			this.fraInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// fraSubprojects
			// 
			this.fraSubprojects.Location = new System.Drawing.Point(8, 64);
			this.fraSubprojects.Name = "fraSubprojects";
			this.fraSubprojects.Size = new System.Drawing.Size(696, 176);
			this.fraSubprojects.TabIndex = 0;
			this.fraSubprojects.TabStop = false;
			this.fraSubprojects.Text = "Subprojects Selection";
			// 
			// fraNavigation
			// 
			this.fraNavigation.Controls.Add(this.cmdCancel);
			this.fraNavigation.Controls.Add(this.cmdContinue);
			this.fraNavigation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.fraNavigation.Location = new System.Drawing.Point(8, 240);
			this.fraNavigation.Name = "fraNavigation";
			this.fraNavigation.Size = new System.Drawing.Size(696, 48);
			this.fraNavigation.TabIndex = 1;
			this.fraNavigation.TabStop = false;
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.cmdCancel.Location = new System.Drawing.Point(568, 16);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(112, 24);
			this.cmdCancel.TabIndex = 1;
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// cmdContinue
			// 
			this.cmdContinue.Location = new System.Drawing.Point(8, 16);
			this.cmdContinue.Name = "cmdContinue";
			this.cmdContinue.Size = new System.Drawing.Size(112, 24);
			this.cmdContinue.TabIndex = 0;
			this.cmdContinue.Text = "Contin&ue";
			this.cmdContinue.Click += new System.EventHandler(this.cmdContinue_Click);
			// 
			// fraInfo
			// 
			this.fraInfo.Controls.Add(this.lblInfo);
			this.fraInfo.Location = new System.Drawing.Point(8, 8);
			this.fraInfo.Name = "fraInfo";
			this.fraInfo.Size = new System.Drawing.Size(696, 48);
			this.fraInfo.TabIndex = 2;
			this.fraInfo.TabStop = false;
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(8, 16);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(680, 24);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "The MS Project file you want to open contains subprojects. Please locate the subp" +
				"rojects first, before continuing:";
			this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SubprojectsForm
			// 
			this.AcceptButton = this.cmdContinue;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(714, 295);
			this.Controls.Add(this.fraInfo);
			this.Controls.Add(this.fraNavigation);
			this.Controls.Add(this.fraSubprojects);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SubprojectsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Subprojects";
			this.fraNavigation.ResumeLayout(false);
			this.fraInfo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void InitializeSPComponents()
		{
			try
			{
				// Rows are spaced by the 25 px label height, so row i sits at y = 20 + 25*i. Its
				// controls take TabIndex 3i+1, 3i+2 and 3i+3, e.g. row 2 gets 7, 8 and 9.
				mSPCounts = SProjectsInfo.Count;

				SPLabels = new Label[mSPCounts];
				SPTexts = new TextBox[mSPCounts];
				SPButtons = new Button[mSPCounts];
			
				for(int i=0; i<mSPCounts; i++)
				{
					SProject = (SubprojectInfo)SProjectsInfo.GetByIndex(i);
			
					SPLabels[i] = new Label();
					// Tag carries the row index; Browse_Click reads it from the button to know
					// which box to fill.
					SPLabels[i].Tag = i;
					SPLabels[i].Text = System.IO.Path.GetFileName(SProject.SubProjectPath);
					SPLabels[i].Size = new System.Drawing.Size(200,25);
					SPLabels[i].Location = new System.Drawing.Point(10,(20+SPLabels[i].Height*i));
					SPLabels[i].Visible = true;
					SPLabels[i].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					SPLabels[i].TabIndex = 3*i+1;

					SPTexts[i] = new TextBox();
					SPTexts[i].Tag = i;
					SPTexts[i].Text = "";
					SPTexts[i].Size = new System.Drawing.Size(350,25);
					// The box starts 10 px after the label (10+200+10 = 220), and the button
					// starts 10 px after the box (220+350+10 = 580).
					SPTexts[i].Location = new System.Drawing.Point((SPLabels[i].Left + SPLabels[i].Width + 10),(20 + SPLabels[i].Height*i));
					SPTexts[i].Visible = true;
					SPTexts[i].ReadOnly = true;
					SPTexts[i].TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
					SPTexts[i].TabIndex = 3*i+2;

					SPButtons[i] = new Button();
					SPButtons[i].Tag = i;
					SPButtons[i].Text = mBrowse;
					SPButtons[i].Size = new System.Drawing.Size(100,21);
					SPButtons[i].Location = new System.Drawing.Point((SPTexts[i].Left + SPTexts[i].Width + 10),(20 + SPLabels[i].Height*i));
					SPButtons[i].Visible = true;
					SPButtons[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
					SPButtons[i].TabIndex = 3*i+3;
					SPButtons[i].Click += new System.EventHandler(Browse_Click);

					fraSubprojects.Controls.Add(SPLabels[i]);
					fraSubprojects.Controls.Add(SPTexts[i]);
					fraSubprojects.Controls.Add(SPButtons[i]);
				}

				fraSubprojects.Top = fraInfo.Top + fraInfo.Height + 4;
				// Frame height = 20 top margin + one 25 px row per subproject + 10, e.g. 3
				// subprojects give 105. The navigation frame and the form height follow from it.
				// With zero subprojects SPLabels[0] throws, and ErrorHandler reports it.
				fraSubprojects.Height = 20 + SPLabels[0].Height*mSPCounts + 10;

				fraNavigation.Top = fraSubprojects.Top + fraSubprojects.Height + 4;
				this.Height = fraNavigation.Top + fraNavigation.Height + 35;
			}
			catch(Exception Ex )
			{
				ErrorHandler.ShowError( this.Name, "InitializeSPComponents", Ex);
			}
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				((MainSolo)this.Owner).mAction = MainSolo.ActionEnum.actionCancel;
				this.Close();
			}
			catch(Exception Ex )
			{
				ErrorHandler.ShowError( this.Name, "cmdCancel_Click", Ex);
			}
		}

		private void cmdContinue_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Checks rows in order and stops at the first empty box, focusing its Browse
				// button. Rows before it already have SubProjectLocalPath written.
				for(int i=0; i<mSPCounts; i++)
				{
					SProject = (SubprojectInfo)SProjectsInfo.GetByIndex(i);
					if(SPTexts[i].Text == "")
					{
						MessageBox.Show("Please select the file '" + SPLabels[i].Text + "' if you wish to continue.");
						SPButtons[i].Focus();
						return;
					}
					SProject.SubProjectLocalPath = SPTexts[i].Text;
				}
			
				((MainSolo)this.Owner).mAction = MainSolo.ActionEnum.actionOK;
				this.Close();
			}
			catch(Exception Ex )
			{
				ErrorHandler.ShowError( this.Name, "cmdContinue_Click", Ex);
			}
		}

		private void Browse_Click(object sender, EventArgs e)
		{
			try
			{
				int tmpIndex = (int)((System.Windows.Forms.Button)sender).Tag;

				System.Windows.Forms.OpenFileDialog objFileBrowse = new  System.Windows.Forms.OpenFileDialog();

				objFileBrowse.Multiselect = false;
				objFileBrowse.Filter = "All MS Project files|*.mpp;*.mpt|MS Project project files (*.mpp)|*.mpp|MS Project template files (*.mpt)|*.mpt";
				// The dialog result is ignored; a cancelled dialog leaves FileName empty, so the
				// box keeps its previous path.
				objFileBrowse.ShowDialog();

				if(objFileBrowse.FileName != "" )
				{
					SPTexts[tmpIndex].Text =  objFileBrowse.FileName;
				}
			}
			catch(Exception Ex )
			{
				ErrorHandler.ShowError( this.Name, "Browse_Click", Ex);
			}
		}

		/// <summary>
		/// Loads dictionary captions, including the Browse caption, when ByPass is true or the
		/// language is not "En".
		/// </summary>
		public void SetLanguage(bool ByPass)
		{
			if( ByPass || !ByPass && Global.Language != "En")
			{
				// Form

				this.Text = Global.lang.HPVDictionary["kFRMSubprojects"].ToString();
				lblInfo.Text = Global.lang.HPVDictionary["kFRMSubprojects_Info"].ToString();
				fraSubprojects.Text = Global.lang.HPVDictionary["kFRMSubprojects_Select"].ToString();
				cmdContinue.Text =Global.lang.HPVDictionary["kFRMSubprojects_Cont"].ToString();
				cmdCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
				mBrowse = Global.lang.HPVDictionary["kFRMSubprojects_Browse"].ToString();
			}
		}
	}
}
