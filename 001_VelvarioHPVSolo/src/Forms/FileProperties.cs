/*
 * Shows a read-only properties dialog for an MPPFile. The Summary tab holds the project header
 * fields, and the General tab holds file-system details read from disk: icon, type name, folder,
 * size, short name, timestamps and attributes. The constructor builds the controls, applies
 * translated labels through SetLanguage and then fills values in Init. The order matters because
 * SetLanguage sets mUnknown, which Init writes into the timestamp boxes when there is no disk file
 * to read. The icon, type name and short name come from Windows shell and kernel calls.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Velvario.HReports;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Summary description for FileProperties.
	/// </summary>
	public class FileProperties : Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TabPage tabGeneral;
		private System.Windows.Forms.TabPage tabSummary;
		private System.Windows.Forms.GroupBox fraLine;
		private System.Windows.Forms.TextBox txtCompany;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.TextBox txtManager;
		private System.Windows.Forms.Label lblManager;
		private System.Windows.Forms.TextBox txtAuthor;
		private System.Windows.Forms.Label lblAuthor;
		private System.Windows.Forms.TextBox txtSubject;
		private System.Windows.Forms.Label lblSubject;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TextBox txtHyperlink;
		private System.Windows.Forms.Label lblHyperlink;
		private System.Windows.Forms.TextBox txtComments;
		private System.Windows.Forms.Label lblComments;
		private System.Windows.Forms.TextBox txtKeywords;
		private System.Windows.Forms.Label lblKeywords;
		private System.Windows.Forms.TextBox txtCategory;
		private System.Windows.Forms.Label lblCategory;
		private System.Windows.Forms.TabControl tabProperties;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.Label labelSize;
		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.TextBox textBoxSize;
		private System.Windows.Forms.TextBox textBoxLocation;
		private System.Windows.Forms.TextBox textBoxType;
		private System.Windows.Forms.TextBox textBoxCreated;
		private System.Windows.Forms.TextBox textBoxModified;
		private System.Windows.Forms.TextBox textBoxAccessed;
		private System.Windows.Forms.Label labelModified;
		private System.Windows.Forms.Label labelAccessed;
		private System.Windows.Forms.Label labelCreated;
		private System.Windows.Forms.TextBox textBoxMSDOS;
		private System.Windows.Forms.Label labelMSDOS;
		private System.Windows.Forms.Label labelAttributes;
		private System.Windows.Forms.CheckBox checkBoxReadonly;
		private System.Windows.Forms.CheckBox checkBoxSystem;
		private System.Windows.Forms.CheckBox checkBoxHidden;
		private System.Windows.Forms.CheckBox checkBoxArchive;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Button cmdOk;

		public FileProperties(MPPFile file)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run before Init, so that mUnknown already holds its translated text when Init
			// uses it.
			SetLanguage(false);
			Init(file);
		}

		private void Init(MPPFile file)
		{
			// Disk details are read only for a file that was loaded from a path. For a database
			// file or an empty name, only the three timestamp boxes are set, and every other field
			// keeps its empty designer state.
			if (!file.FromDB && file.mFileName != string.Empty)
			{
				FileInfo info = new FileInfo(file.mFileName);

				string Title = file.ProjectHeader.ProjectTab;
				
				string l_FileName = file.mFileName;
				// Strips the folder part, so "C:\p\Plan.mpp" becomes "Plan.mpp".
				int  iSlash1  = l_FileName.LastIndexOf('\\');

				if(iSlash1>=0)	
				{
					l_FileName=l_FileName.Remove(0,iSlash1+1);
				}

				// If the project tab name equals the file name without its last four characters
				// (for example "Plan" against "Plan.mpp"), the title shows the full file name. The
				// length check keeps Substring from getting a negative length.
				if(l_FileName.Length>=4 && Title == l_FileName.Substring(0,l_FileName.Length-4))
				{
					Title=l_FileName;
				}

				txtTitle.Text = Title;
				txtSubject.Text = file.ProjectHeader.Subject;
				txtAuthor.Text = file.ProjectHeader.Author;
				txtManager.Text = file.ProjectHeader.Manager;
				txtCompany.Text = file.ProjectHeader.Company;
				txtCategory.Text = file.ProjectHeader.Category;
				txtKeywords.Text = file.ProjectHeader.Keywords;
				txtComments.Text = file.ProjectHeader.Comments;
				txtHyperlink.Text = file.ProjectHeader.HyperlinkBase;
			
				pictureBox.Image = GetFileIcon(info.FullName);
				textBoxName.Text = info.Name;
				textBoxType.Text = GetTypeName(info.FullName);
				textBoxLocation.Text = info.DirectoryName;
				textBoxSize.Text = GetSize(info.Length);
				textBoxMSDOS.Text = GetShortName(info.FullName);
				// Each date is shown as the long date plus the long time in the current culture.
				textBoxAccessed.Text = info.LastAccessTime.ToLongDateString() + " " + info.LastAccessTime.ToLongTimeString();
				textBoxCreated.Text = info.CreationTime.ToLongDateString() + " " + info.CreationTime.ToLongTimeString();
				textBoxModified.Text = info.LastWriteTime.ToLongDateString() + " " + info.LastWriteTime.ToLongTimeString();

				// Each checkbox tests one bit of the attribute mask. The designer disables these
				// checkboxes, so they only display state.
				checkBoxArchive.Checked = (info.Attributes & FileAttributes.Archive) == FileAttributes.Archive;
				checkBoxHidden.Checked = (info.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
				checkBoxReadonly.Checked = (info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
				checkBoxSystem.Checked = (info.Attributes & FileAttributes.System) == FileAttributes.System;
			}
			else
			{
				textBoxAccessed.Text = mUnknown;
				textBoxCreated.Text = mUnknown;
				textBoxModified.Text = mUnknown;
			}
			// The dialog opens on the second tab, Summary.
			tabProperties.SelectedIndex = 1;
		}

		#region Impostazioni Ereditate
		
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileProperties));
			this.cmdOk = new System.Windows.Forms.Button();
			this.tabProperties = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.checkBoxHidden = new System.Windows.Forms.CheckBox();
			this.checkBoxSystem = new System.Windows.Forms.CheckBox();
			this.checkBoxArchive = new System.Windows.Forms.CheckBox();
			this.checkBoxReadonly = new System.Windows.Forms.CheckBox();
			this.textBoxMSDOS = new System.Windows.Forms.TextBox();
			this.textBoxCreated = new System.Windows.Forms.TextBox();
			this.textBoxModified = new System.Windows.Forms.TextBox();
			this.textBoxAccessed = new System.Windows.Forms.TextBox();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.labelAttributes = new System.Windows.Forms.Label();
			this.labelMSDOS = new System.Windows.Forms.Label();
			this.labelModified = new System.Windows.Forms.Label();
			this.labelAccessed = new System.Windows.Forms.Label();
			this.labelCreated = new System.Windows.Forms.Label();
			this.textBoxType = new System.Windows.Forms.TextBox();
			this.textBoxLocation = new System.Windows.Forms.TextBox();
			this.textBoxSize = new System.Windows.Forms.TextBox();
			this.labelLocation = new System.Windows.Forms.Label();
			this.labelSize = new System.Windows.Forms.Label();
			this.labelType = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tabSummary = new System.Windows.Forms.TabPage();
			this.txtHyperlink = new System.Windows.Forms.TextBox();
			this.lblHyperlink = new System.Windows.Forms.Label();
			this.txtComments = new System.Windows.Forms.TextBox();
			this.lblComments = new System.Windows.Forms.Label();
			this.txtKeywords = new System.Windows.Forms.TextBox();
			this.lblKeywords = new System.Windows.Forms.Label();
			this.txtCategory = new System.Windows.Forms.TextBox();
			this.lblCategory = new System.Windows.Forms.Label();
			this.fraLine = new System.Windows.Forms.GroupBox();
			this.txtCompany = new System.Windows.Forms.TextBox();
			this.lblCompany = new System.Windows.Forms.Label();
			this.txtManager = new System.Windows.Forms.TextBox();
			this.lblManager = new System.Windows.Forms.Label();
			this.txtAuthor = new System.Windows.Forms.TextBox();
			this.lblAuthor = new System.Windows.Forms.Label();
			this.txtSubject = new System.Windows.Forms.TextBox();
			this.lblSubject = new System.Windows.Forms.Label();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.tabProperties.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.tabSummary.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(252, 356);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(80, 24);
			this.cmdOk.TabIndex = 1;
			this.cmdOk.Text = "&OK";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// tabProperties
			// 
			this.tabProperties.Controls.Add(this.tabGeneral);
			this.tabProperties.Controls.Add(this.tabSummary);
			this.tabProperties.Location = new System.Drawing.Point(8, 8);
			this.tabProperties.Name = "tabProperties";
			this.tabProperties.SelectedIndex = 0;
			this.tabProperties.Size = new System.Drawing.Size(348, 340);
			this.tabProperties.TabIndex = 0;
			// 
			// tabGeneral
			// 
			this.tabGeneral.Controls.Add(this.checkBoxHidden);
			this.tabGeneral.Controls.Add(this.checkBoxSystem);
			this.tabGeneral.Controls.Add(this.checkBoxArchive);
			this.tabGeneral.Controls.Add(this.checkBoxReadonly);
			this.tabGeneral.Controls.Add(this.textBoxMSDOS);
			this.tabGeneral.Controls.Add(this.textBoxCreated);
			this.tabGeneral.Controls.Add(this.textBoxModified);
			this.tabGeneral.Controls.Add(this.textBoxAccessed);
			this.tabGeneral.Controls.Add(this.pictureBox);
			this.tabGeneral.Controls.Add(this.textBoxName);
			this.tabGeneral.Controls.Add(this.labelAttributes);
			this.tabGeneral.Controls.Add(this.labelMSDOS);
			this.tabGeneral.Controls.Add(this.labelModified);
			this.tabGeneral.Controls.Add(this.labelAccessed);
			this.tabGeneral.Controls.Add(this.labelCreated);
			this.tabGeneral.Controls.Add(this.textBoxType);
			this.tabGeneral.Controls.Add(this.textBoxLocation);
			this.tabGeneral.Controls.Add(this.textBoxSize);
			this.tabGeneral.Controls.Add(this.labelLocation);
			this.tabGeneral.Controls.Add(this.labelSize);
			this.tabGeneral.Controls.Add(this.labelType);
			this.tabGeneral.Controls.Add(this.groupBox3);
			this.tabGeneral.Controls.Add(this.groupBox2);
			this.tabGeneral.Controls.Add(this.groupBox1);
			this.tabGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.Size = new System.Drawing.Size(340, 314);
			this.tabGeneral.TabIndex = 0;
			this.tabGeneral.Text = "General";
			// 
			// checkBoxHidden
			// 
			this.checkBoxHidden.Enabled = false;
			this.checkBoxHidden.Location = new System.Drawing.Point(192, 256);
			this.checkBoxHidden.Name = "checkBoxHidden";
			this.checkBoxHidden.Size = new System.Drawing.Size(112, 16);
			this.checkBoxHidden.TabIndex = 44;
			this.checkBoxHidden.Text = "Hidden";
			// 
			// checkBoxSystem
			// 
			this.checkBoxSystem.Enabled = false;
			this.checkBoxSystem.Location = new System.Drawing.Point(192, 272);
			this.checkBoxSystem.Name = "checkBoxSystem";
			this.checkBoxSystem.Size = new System.Drawing.Size(112, 16);
			this.checkBoxSystem.TabIndex = 43;
			this.checkBoxSystem.Text = "System";
			// 
			// checkBoxArchive
			// 
			this.checkBoxArchive.Enabled = false;
			this.checkBoxArchive.Location = new System.Drawing.Point(80, 272);
			this.checkBoxArchive.Name = "checkBoxArchive";
			this.checkBoxArchive.Size = new System.Drawing.Size(112, 16);
			this.checkBoxArchive.TabIndex = 45;
			this.checkBoxArchive.Text = "Archive";
			// 
			// checkBoxReadonly
			// 
			this.checkBoxReadonly.Enabled = false;
			this.checkBoxReadonly.Location = new System.Drawing.Point(80, 256);
			this.checkBoxReadonly.Name = "checkBoxReadonly";
			this.checkBoxReadonly.Size = new System.Drawing.Size(112, 16);
			this.checkBoxReadonly.TabIndex = 42;
			this.checkBoxReadonly.Text = "Read only";
			// 
			// textBoxMSDOS
			// 
			this.textBoxMSDOS.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxMSDOS.Location = new System.Drawing.Point(120, 168);
			this.textBoxMSDOS.Name = "textBoxMSDOS";
			this.textBoxMSDOS.ReadOnly = true;
			this.textBoxMSDOS.Size = new System.Drawing.Size(216, 16);
			this.textBoxMSDOS.TabIndex = 40;
			// 
			// textBoxCreated
			// 
			this.textBoxCreated.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxCreated.Location = new System.Drawing.Point(120, 184);
			this.textBoxCreated.Name = "textBoxCreated";
			this.textBoxCreated.ReadOnly = true;
			this.textBoxCreated.Size = new System.Drawing.Size(216, 16);
			this.textBoxCreated.TabIndex = 38;
			// 
			// textBoxModified
			// 
			this.textBoxModified.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxModified.Location = new System.Drawing.Point(120, 200);
			this.textBoxModified.Name = "textBoxModified";
			this.textBoxModified.ReadOnly = true;
			this.textBoxModified.Size = new System.Drawing.Size(216, 16);
			this.textBoxModified.TabIndex = 37;
			// 
			// textBoxAccessed
			// 
			this.textBoxAccessed.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxAccessed.Location = new System.Drawing.Point(120, 216);
			this.textBoxAccessed.Name = "textBoxAccessed";
			this.textBoxAccessed.ReadOnly = true;
			this.textBoxAccessed.Size = new System.Drawing.Size(216, 16);
			this.textBoxAccessed.TabIndex = 36;
			// 
			// pictureBox
			// 
			this.pictureBox.Location = new System.Drawing.Point(16, 16);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(32, 32);
			this.pictureBox.TabIndex = 47;
			this.pictureBox.TabStop = false;
			// 
			// textBoxName
			// 
			this.textBoxName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxName.Location = new System.Drawing.Point(88, 16);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.ReadOnly = true;
			this.textBoxName.Size = new System.Drawing.Size(232, 16);
			this.textBoxName.TabIndex = 46;
			// 
			// labelAttributes
			// 
			this.labelAttributes.Location = new System.Drawing.Point(8, 256);
			this.labelAttributes.Name = "labelAttributes";
			this.labelAttributes.Size = new System.Drawing.Size(72, 16);
			this.labelAttributes.TabIndex = 41;
			this.labelAttributes.Text = "Attributes:";
			// 
			// labelMSDOS
			// 
			this.labelMSDOS.Location = new System.Drawing.Point(8, 168);
			this.labelMSDOS.Name = "labelMSDOS";
			this.labelMSDOS.Size = new System.Drawing.Size(128, 16);
			this.labelMSDOS.TabIndex = 39;
			this.labelMSDOS.Text = "MS-DOS Name:";
			// 
			// labelModified
			// 
			this.labelModified.Location = new System.Drawing.Point(8, 200);
			this.labelModified.Name = "labelModified";
			this.labelModified.Size = new System.Drawing.Size(128, 16);
			this.labelModified.TabIndex = 35;
			this.labelModified.Text = "Modified:";
			// 
			// labelAccessed
			// 
			this.labelAccessed.Location = new System.Drawing.Point(8, 216);
			this.labelAccessed.Name = "labelAccessed";
			this.labelAccessed.Size = new System.Drawing.Size(128, 16);
			this.labelAccessed.TabIndex = 34;
			this.labelAccessed.Text = "Accessed:";
			// 
			// labelCreated
			// 
			this.labelCreated.Location = new System.Drawing.Point(8, 184);
			this.labelCreated.Name = "labelCreated";
			this.labelCreated.Size = new System.Drawing.Size(128, 16);
			this.labelCreated.TabIndex = 33;
			this.labelCreated.Text = "Created:";
			// 
			// textBoxType
			// 
			this.textBoxType.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxType.Location = new System.Drawing.Point(96, 88);
			this.textBoxType.Name = "textBoxType";
			this.textBoxType.ReadOnly = true;
			this.textBoxType.Size = new System.Drawing.Size(224, 16);
			this.textBoxType.TabIndex = 32;
			// 
			// textBoxLocation
			// 
			this.textBoxLocation.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxLocation.Location = new System.Drawing.Point(96, 104);
			this.textBoxLocation.Name = "textBoxLocation";
			this.textBoxLocation.ReadOnly = true;
			this.textBoxLocation.Size = new System.Drawing.Size(224, 16);
			this.textBoxLocation.TabIndex = 31;
			// 
			// textBoxSize
			// 
			this.textBoxSize.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxSize.Location = new System.Drawing.Point(96, 120);
			this.textBoxSize.Name = "textBoxSize";
			this.textBoxSize.ReadOnly = true;
			this.textBoxSize.Size = new System.Drawing.Size(224, 16);
			this.textBoxSize.TabIndex = 30;
			// 
			// labelLocation
			// 
			this.labelLocation.Location = new System.Drawing.Point(8, 104);
			this.labelLocation.Name = "labelLocation";
			this.labelLocation.Size = new System.Drawing.Size(88, 16);
			this.labelLocation.TabIndex = 28;
			this.labelLocation.Text = "Location:";
			// 
			// labelSize
			// 
			this.labelSize.Location = new System.Drawing.Point(8, 120);
			this.labelSize.Name = "labelSize";
			this.labelSize.Size = new System.Drawing.Size(88, 16);
			this.labelSize.TabIndex = 27;
			this.labelSize.Text = "Size:";
			// 
			// labelType
			// 
			this.labelType.Location = new System.Drawing.Point(8, 88);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(88, 16);
			this.labelType.TabIndex = 25;
			this.labelType.Text = "Type:";
			// 
			// groupBox3
			// 
			this.groupBox3.Location = new System.Drawing.Point(8, 56);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(316, 8);
			this.groupBox3.TabIndex = 24;
			this.groupBox3.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(8, 232);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(316, 8);
			this.groupBox2.TabIndex = 23;
			this.groupBox2.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(8, 144);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(316, 8);
			this.groupBox1.TabIndex = 22;
			this.groupBox1.TabStop = false;
			// 
			// tabSummary
			// 
			this.tabSummary.Controls.Add(this.txtHyperlink);
			this.tabSummary.Controls.Add(this.lblHyperlink);
			this.tabSummary.Controls.Add(this.txtComments);
			this.tabSummary.Controls.Add(this.lblComments);
			this.tabSummary.Controls.Add(this.txtKeywords);
			this.tabSummary.Controls.Add(this.lblKeywords);
			this.tabSummary.Controls.Add(this.txtCategory);
			this.tabSummary.Controls.Add(this.lblCategory);
			this.tabSummary.Controls.Add(this.fraLine);
			this.tabSummary.Controls.Add(this.txtCompany);
			this.tabSummary.Controls.Add(this.lblCompany);
			this.tabSummary.Controls.Add(this.txtManager);
			this.tabSummary.Controls.Add(this.lblManager);
			this.tabSummary.Controls.Add(this.txtAuthor);
			this.tabSummary.Controls.Add(this.lblAuthor);
			this.tabSummary.Controls.Add(this.txtSubject);
			this.tabSummary.Controls.Add(this.lblSubject);
			this.tabSummary.Controls.Add(this.txtTitle);
			this.tabSummary.Controls.Add(this.lblTitle);
			this.tabSummary.Location = new System.Drawing.Point(4, 22);
			this.tabSummary.Name = "tabSummary";
			this.tabSummary.Size = new System.Drawing.Size(340, 314);
			this.tabSummary.TabIndex = 1;
			this.tabSummary.Text = "Summary";
			// 
			// txtHyperlink
			// 
			this.txtHyperlink.BackColor = System.Drawing.Color.White;
			this.txtHyperlink.Location = new System.Drawing.Point(96, 280);
			this.txtHyperlink.Name = "txtHyperlink";
			this.txtHyperlink.ReadOnly = true;
			this.txtHyperlink.Size = new System.Drawing.Size(232, 20);
			this.txtHyperlink.TabIndex = 8;
			// 
			// lblHyperlink
			// 
			this.lblHyperlink.Location = new System.Drawing.Point(8, 280);
			this.lblHyperlink.Name = "lblHyperlink";
			this.lblHyperlink.Size = new System.Drawing.Size(88, 24);
			this.lblHyperlink.TabIndex = 28;
			this.lblHyperlink.Text = "Hyperlink base:";
			this.lblHyperlink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtComments
			// 
			this.txtComments.BackColor = System.Drawing.Color.White;
			this.txtComments.Location = new System.Drawing.Point(96, 216);
			this.txtComments.Multiline = true;
			this.txtComments.Name = "txtComments";
			this.txtComments.ReadOnly = true;
			this.txtComments.Size = new System.Drawing.Size(232, 52);
			this.txtComments.TabIndex = 7;
			// 
			// lblComments
			// 
			this.lblComments.Location = new System.Drawing.Point(8, 216);
			this.lblComments.Name = "lblComments";
			this.lblComments.Size = new System.Drawing.Size(88, 20);
			this.lblComments.TabIndex = 26;
			this.lblComments.Text = "Comments:";
			this.lblComments.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtKeywords
			// 
			this.txtKeywords.BackColor = System.Drawing.Color.White;
			this.txtKeywords.Location = new System.Drawing.Point(96, 192);
			this.txtKeywords.Name = "txtKeywords";
			this.txtKeywords.ReadOnly = true;
			this.txtKeywords.Size = new System.Drawing.Size(232, 20);
			this.txtKeywords.TabIndex = 6;
			// 
			// lblKeywords
			// 
			this.lblKeywords.Location = new System.Drawing.Point(8, 192);
			this.lblKeywords.Name = "lblKeywords";
			this.lblKeywords.Size = new System.Drawing.Size(88, 20);
			this.lblKeywords.TabIndex = 24;
			this.lblKeywords.Text = "Keywords:";
			this.lblKeywords.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtCategory
			// 
			this.txtCategory.BackColor = System.Drawing.Color.White;
			this.txtCategory.Location = new System.Drawing.Point(96, 160);
			this.txtCategory.Name = "txtCategory";
			this.txtCategory.ReadOnly = true;
			this.txtCategory.Size = new System.Drawing.Size(232, 20);
			this.txtCategory.TabIndex = 5;
			// 
			// lblCategory
			// 
			this.lblCategory.Location = new System.Drawing.Point(8, 160);
			this.lblCategory.Name = "lblCategory";
			this.lblCategory.Size = new System.Drawing.Size(88, 20);
			this.lblCategory.TabIndex = 22;
			this.lblCategory.Text = "Category:";
			this.lblCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fraLine
			// 
			this.fraLine.Location = new System.Drawing.Point(8, 144);
			this.fraLine.Name = "fraLine";
			this.fraLine.Size = new System.Drawing.Size(316, 8);
			this.fraLine.TabIndex = 21;
			this.fraLine.TabStop = false;
			// 
			// txtCompany
			// 
			this.txtCompany.BackColor = System.Drawing.Color.White;
			this.txtCompany.Location = new System.Drawing.Point(96, 120);
			this.txtCompany.Name = "txtCompany";
			this.txtCompany.ReadOnly = true;
			this.txtCompany.Size = new System.Drawing.Size(232, 20);
			this.txtCompany.TabIndex = 4;
			// 
			// lblCompany
			// 
			this.lblCompany.Location = new System.Drawing.Point(8, 120);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(88, 20);
			this.lblCompany.TabIndex = 19;
			this.lblCompany.Text = "Company:";
			this.lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtManager
			// 
			this.txtManager.BackColor = System.Drawing.Color.White;
			this.txtManager.Location = new System.Drawing.Point(96, 88);
			this.txtManager.Name = "txtManager";
			this.txtManager.ReadOnly = true;
			this.txtManager.Size = new System.Drawing.Size(232, 20);
			this.txtManager.TabIndex = 3;
			// 
			// lblManager
			// 
			this.lblManager.Location = new System.Drawing.Point(8, 88);
			this.lblManager.Name = "lblManager";
			this.lblManager.Size = new System.Drawing.Size(88, 20);
			this.lblManager.TabIndex = 17;
			this.lblManager.Text = "Manager:";
			this.lblManager.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtAuthor
			// 
			this.txtAuthor.BackColor = System.Drawing.Color.White;
			this.txtAuthor.Location = new System.Drawing.Point(96, 64);
			this.txtAuthor.Name = "txtAuthor";
			this.txtAuthor.ReadOnly = true;
			this.txtAuthor.Size = new System.Drawing.Size(232, 20);
			this.txtAuthor.TabIndex = 2;
			// 
			// lblAuthor
			// 
			this.lblAuthor.Location = new System.Drawing.Point(8, 64);
			this.lblAuthor.Name = "lblAuthor";
			this.lblAuthor.Size = new System.Drawing.Size(88, 20);
			this.lblAuthor.TabIndex = 15;
			this.lblAuthor.Text = "Author:";
			this.lblAuthor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtSubject
			// 
			this.txtSubject.BackColor = System.Drawing.Color.White;
			this.txtSubject.Location = new System.Drawing.Point(96, 32);
			this.txtSubject.Name = "txtSubject";
			this.txtSubject.ReadOnly = true;
			this.txtSubject.Size = new System.Drawing.Size(232, 20);
			this.txtSubject.TabIndex = 1;
			// 
			// lblSubject
			// 
			this.lblSubject.Location = new System.Drawing.Point(8, 32);
			this.lblSubject.Name = "lblSubject";
			this.lblSubject.Size = new System.Drawing.Size(88, 20);
			this.lblSubject.TabIndex = 13;
			this.lblSubject.Text = "Subject:";
			this.lblSubject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtTitle
			// 
			this.txtTitle.BackColor = System.Drawing.Color.White;
			this.txtTitle.Location = new System.Drawing.Point(96, 8);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.ReadOnly = true;
			this.txtTitle.Size = new System.Drawing.Size(232, 20);
			this.txtTitle.TabIndex = 0;
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(8, 8);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(88, 20);
			this.lblTitle.TabIndex = 11;
			this.lblTitle.Text = "Title:";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FileProperties
			// 
			this.AcceptButton = this.cmdOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(366, 389);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.tabProperties);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Properties";
			this.tabProperties.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.tabSummary.ResumeLayout(false);
			this.tabSummary.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The OK button only closes the form, because no field can be edited.
		/// </summary>
		private void cmdOk_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		[DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		public static extern int GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string path, [MarshalAs(UnmanagedType.LPTStr)] System.Text.StringBuilder shortPath, int shortPathLength); 

		/// <summary>
		/// Returns only the last segment of the 8.3 short path, or "" when GetShortPathName returns
		/// 0. The buffer is 80 characters, and its capacity is passed as the limit.
		/// </summary>
		private string GetShortName(string name)
		{
			string ret;
			System.Text.StringBuilder shortNameBuffer = new System.Text.StringBuilder(80);
			int lSize = GetShortPathName(name, shortNameBuffer, shortNameBuffer.Capacity);
			if (lSize != 0)
			{
				ret = shortNameBuffer.ToString();
			}
			else
			{
				ret = "";
			}
			// The guard leaves a result that ends in a backslash unchanged, so Substring never
			// gets a zero length from the end.
			int  iSlash1  = ret.LastIndexOf("\\");
			if(iSlash1>=0 && iSlash1<ret.Length-1)
			{
				ret = ret.Substring(iSlash1+1,ret.Length-iSlash1-1);
			}
			return ret;
		}

		/// <summary>
		/// Builds text such as "1.5KB (1,536 bytes)" or "500 bytes". The unit is KB or MB, with up
		/// to two truncated decimals, followed by the grouped byte count.
		/// </summary>
		private string GetSize(long size)
		{
			string st = "";
			string ret = "";
			double dSize = -1;
			string stHold = "";
			// Format "n" adds a decimal separator and two digits, for example "1,536.00". Removing
			// the last three characters leaves "1,536".
			ret = size.ToString("n");
			if (ret.Length > 3)
			{
				ret = ret.Substring(0, ret.Length - 3);
			}
			// The test is strictly greater than, so exactly 1024 bytes stays as "1,024 bytes". A
			// dSize of -1 marks that no unit applies.
			if (size > 1024)
			{
				dSize = size/1024.0;
				stHold = "KB";
			}
			// MB is the largest unit, so a file of several gigabytes shows as thousands of MB.
			if (dSize > 1024)
			{
				dSize = dSize / 1024;
				stHold = "MB";
			}
			// Decimals are cut off, not rounded, and trailing zero decimals are dropped. For
			// example, 1536 bytes gives 1.5 and the result "1.5KB (1,536 bytes)".
			if (dSize != -1)
			{
				// Get floor
				st = Math.Floor(dSize).ToString();
				// See if they want a decimal
				if ((int) (Math.Floor(dSize * 10) % 10) > 0)
				{
					st = st + "." + Convert.ToString((int) (Math.Floor(dSize * 10) % 10));
				}
				// See if they want a second decimal
				if ((int) (Math.Floor(dSize * 100) % 10) > 0)
				{
					// If the first decimal is zero, the code adds ".0" before the second decimal.
					// For example, 1075 bytes gives 1.0498 KB, whose tenths digit is 0 and
					// hundredths digit is 4, so the result is "1.04KB".
					if ((int) (Math.Floor(dSize * 10) % 10) == 0)
					{
						st = st + ".0";
					}
					st = st + Convert.ToString((int) (Math.Floor(dSize * 100) % 10));
				}
				st = st + stHold + " (" + ret + " bytes)";
			}
			else
			{
				// Reached only for sizes of 1024 bytes or less.
				st = ret + " bytes";
			}
			return st;
		}

		/// <summary>
		/// Receives results from SHGetFileInfo. The field order and the fixed string lengths of 260
		/// and 80 must match the layout that the shell writes into.
		/// </summary>
		public struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public int dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst =80)]public string szTypeName;
		};

		public const int MAX_PATH = 260;

		/// <summary>
		/// The Ansi character set also makes the struct's ByValTStr strings marshal as single-byte
		/// text.
		/// </summary>
		[DllImport("shell32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
		private static extern IntPtr SHGetFileInfo(string pszPath, int dwFileAttributes, out SHFILEINFO psfi , int cbFileInfo, int uFlags);

		[DllImport ("User32.dll" , EntryPoint="DestroyIcon")]
		public static extern int DestroyIcon (IntPtr hIcon);
		/// <summary>
		/// These flags are OR-ed together into the uFlags argument of SHGetFileInfo.
		/// </summary>
		public const int SHGFI_ICON = 0x000000100;     // get icon
		public const int SHGFI_USEFILEATTRIBUTES    = 0x000000010;     // use passed dwFileAttribute
		public const int SHGFI_TYPENAME             = 0x000000400;     // get type name

		public const int FILE_ATTRIBUTE_NORMAL = 0x00000080;

		/// <summary>
		/// SHGFI_USEFILEATTRIBUTES together with the normal attribute makes the shell pick the icon
		/// from the name and extension. The Icon is cloned before DestroyIcon so that it does not
		/// keep the released handle. The ImageList turns it into a 32x32 Image that fits the
		/// picture box.
		/// </summary>
		public Image GetFileIcon(string name)
		{
			SHFILEINFO shfi = new SHFILEINFO();
			uint flags = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES;
			SHGetFileInfo(name, FILE_ATTRIBUTE_NORMAL, out shfi, Marshal.SizeOf(shfi), (int) flags);

			Icon icon = (Icon) System.Drawing.Icon.FromHandle(shfi.hIcon).Clone();
			DestroyIcon(shfi.hIcon);   

			System.Windows.Forms.ImageList images = new ImageList();
			images.ImageSize = new Size(32, 32);
			images.Images.Add(icon);
			return images.Images[0];
		}

		/// <summary>
		/// Requests only the type name and passes zero attributes. The text comes back in
		/// szTypeName.
		/// </summary>
		public string GetTypeName(string name)
		{
			SHFILEINFO shfi = new SHFILEINFO();
			uint flags = SHGFI_TYPENAME;
			SHGetFileInfo(name, 0, out shfi, Marshal.SizeOf(shfi), (int) flags);
			return shfi.szTypeName;
		}

		/// <summary>
		/// Timestamp text for files with no disk details. It stays empty until SetLanguage loads
		/// it.
		/// </summary>
		private string mUnknown = "";

		/// <summary>
		/// ByPass forces relabeling from the dictionary. Otherwise labels are replaced only when
		/// Global.Language is not "En", and the designer's English text stays as it is.
		/// </summary>
		public void SetLanguage(bool ByPass)
		{
			if(ByPass || (!ByPass && Global.Language != "En"))
			{
				this.Text = Global.lang.HPVDictionary["kFRMProperties"].ToString();
				tabGeneral.Text = Global.lang.HPVDictionary["kFRMProperties_General"].ToString();
				tabSummary.Text = Global.lang.HPVDictionary["kFRMProperties_Summary"].ToString();

				lblTitle.Text = Global.lang.HPVDictionary["kFRMProperties_Title"].ToString();
				lblSubject.Text = Global.lang.HPVDictionary["kFRMProperties_Subject"].ToString();
				lblAuthor.Text = Global.lang.HPVDictionary["kFRMProperties_Author"].ToString();
				lblManager.Text = Global.lang.HPVDictionary["kFRMProperties_Manager"].ToString();
				lblCompany.Text = Global.lang.HPVDictionary["kFRMProperties_Company"].ToString();
				lblCategory.Text = Global.lang.HPVDictionary["kFRMProperties_Category"].ToString();
				lblKeywords.Text = Global.lang.HPVDictionary["kFRMProperties_Keywords"].ToString();
				lblComments.Text = Global.lang.HPVDictionary["kFRMProperties_Comments"].ToString();
				lblHyperlink.Text = Global.lang.HPVDictionary["kFRMProperties_Hyperlink"].ToString();

				labelType.Text = Global.lang.HPVDictionary["kFRMProperties_General_Type"].ToString();
				labelLocation.Text = Global.lang.HPVDictionary["kFRMProperties_General_Location"].ToString();
				labelSize.Text = Global.lang.HPVDictionary["kFRMProperties_General_Size"].ToString();
				labelMSDOS.Text = Global.lang.HPVDictionary["kFRMProperties_General_MSDOS"].ToString();
				labelCreated.Text = Global.lang.HPVDictionary["kFRMProperties_General_Created"].ToString();
				labelAccessed.Text = Global.lang.HPVDictionary["kFRMProperties_General_Accessed"].ToString();
				labelModified.Text = Global.lang.HPVDictionary["kFRMProperties_General_Modified"].ToString();
				labelAttributes.Text = Global.lang.HPVDictionary["kFRMProperties_General_Attributes"].ToString();

				checkBoxArchive.Text = Global.lang.HPVDictionary["kFRMProperties_General_Archive"].ToString();
				checkBoxHidden.Text = Global.lang.HPVDictionary["kFRMProperties_General_Hidden"].ToString();
				checkBoxReadonly.Text = Global.lang.HPVDictionary["kFRMProperties_General_ReadOnly"].ToString();
				checkBoxSystem.Text = Global.lang.HPVDictionary["kFRMProperties_General_System"].ToString();
			}

			// Runs in every case, whatever the language, because Init needs this text for the
			// timestamp fields.
			mUnknown = Global.lang.HPVDictionary["kFRMProperties_General_Unknown"].ToString();
		}
	}
}
