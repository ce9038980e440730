/*
 * Shows a dialog that lists the ODBC data sources and drivers found in the Windows registry and
 * lets the user pick one data source name. The constructor fills three list views: user DSNs from
 * the current-user hive, system DSNs from the local-machine hive, and installed drivers with
 * version, company, file name and date taken from each driver's file. Clicking OK copies the
 * selected row of the active tab into DSN and Type, which the read-only properties expose.
 * SetLanguage then replaces the designer captions with dictionary text when the global language is
 * not "En".
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Diagnostics;
using Velvario.HPV_Solo;

namespace Velvario.HPV_Solo.Forms
{
	public class ODBCDataSource : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.TabPage tpUserDSN;
        private System.Windows.Forms.TabPage tpSystemDSN;
        private System.Windows.Forms.TabPage tpFileDSN;
        private System.Windows.Forms.TabPage tpDrivers;
        private System.Windows.Forms.TabControl tcODBC;
        private System.Windows.Forms.Label lblUserTitle;
        private System.Windows.Forms.ListView lstUserDSN;
        private System.Windows.Forms.GroupBox fraUserDetail;
        private System.Windows.Forms.Label lblUserDetail;
        private System.Windows.Forms.PictureBox imgUserDetail;
        private System.Windows.Forms.ColumnHeader chUName;
        private System.Windows.Forms.ColumnHeader chUDriver;
        private System.Windows.Forms.GroupBox fraSystemDetail;
        private System.Windows.Forms.Label lblSystemDetail;
        private System.Windows.Forms.PictureBox imgSystemDetail;
        private System.Windows.Forms.ListView lstSystemDSN;
        private System.Windows.Forms.Label lblSystemTitle;
        private System.Windows.Forms.ColumnHeader chSName;
        private System.Windows.Forms.ColumnHeader chSDriver;
        private System.Windows.Forms.GroupBox fraDriversDetail;
        private System.Windows.Forms.PictureBox imgDriversDetail;
        private System.Windows.Forms.ListView lstDrivers;
        private System.Windows.Forms.Label lblDriversTitle;
        private System.Windows.Forms.ColumnHeader chDName;
        private System.Windows.Forms.ColumnHeader chDFile;
        private System.Windows.Forms.ColumnHeader chDDate;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Stays empty until OK is clicked with a row selected on the User or System tab, so an
		/// empty value means nothing was chosen.
		/// </summary>
		private string DSN="";
		private System.Windows.Forms.ColumnHeader chDVersion;
		private System.Windows.Forms.ColumnHeader chDCompany;
        private System.Windows.Forms.Label lblDriversDetail;
        /// <summary>
        /// Set to 0 for a user DSN and 1 for a system DSN. Because 0 is also the default, check
        /// ConnectionDSN before trusting this value.
        /// </summary>
        private int Type;
		/// <summary>
		/// Builds "DSN=" plus the chosen name, e.g. DSN "Sales" gives "DSN=Sales". It returns an
		/// empty string when no DSN was picked.
		/// </summary>
		public string ConnectionString{
			get {
				StringBuilder sb=new StringBuilder("");
				if(DSN!="")
				{
					sb.Append("DSN="+DSN);
				}
				return sb.ToString();
			}
		}
		public int ConnectionType{
			get{return this.Type;}
		}
		public string ConnectionDSN{
			get {return DSN;}
		}
		public ODBCDataSource()
		{
			InitializeComponent();

			lstUserDSN.Items.Clear();
			// Opened read-only. A null key leaves the list empty. Each value name under this key
			// is a DSN name and its data is the driver description, which gives the Name and
			// Driver columns.
			Microsoft.Win32.RegistryKey regOdbc = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources", false);
			if (regOdbc!=null)
			{
				string[] saKeys=regOdbc.GetValueNames();
				string[] sa;

				for(int i=0;i<saKeys.Length;i++)
				{
					// The "" default keeps ToString from running on a missing value.
					sa=new string[]{saKeys[i], regOdbc.GetValue(saKeys[i],"").ToString()};
					lstUserDSN.Items.Add(new ListViewItem(sa));
				}
			}

                        lstSystemDSN.Items.Clear();
			// Same layout as the user key, but the machine-wide list visible to all users.
			regOdbc = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBC.INI\\ODBC Data Sources", false);
			if (regOdbc!=null)
			{
				string[] saKeys=regOdbc.GetValueNames();
				string[] sa;

				for(int i=0;i<saKeys.Length;i++)
				{
					sa=new string[]{saKeys[i], regOdbc.GetValue(saKeys[i],"").ToString()};
					lstSystemDSN.Items.Add(new ListViewItem(sa));
				}
			}

                        
			lstDrivers.Items.Clear();
			// Value names here are driver names. Each driver's details, including its Driver file
			// path, live in a sibling subkey named after the driver.
			regOdbc = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBCINST.INI\\ODBC Drivers", false);
			if (regOdbc!=null)
			{
				string[] saKeys=regOdbc.GetValueNames();
				string[] sa;
				FileInfo fi;
				FileVersionInfo fv;
				Microsoft.Win32.RegistryKey regOdbcSub;
				string	sVersion;
				string	sCompany;
				string	sFile;
				string	sDate;
				string	keyName;

				for(int i=0;i<saKeys.Length;i++)
				{
					// Reset on every pass, so a driver with no Driver value or a missing file
					// shows its name with blank columns instead of the previous row's details.
					sVersion="";
					sCompany="";
					sFile="";
					sDate="";

					keyName=saKeys[i];
					// Builds the subkey path from the driver name, e.g.
					// "SOFTWARE\ODBC\ODBCINST.INI\" plus the name.
					regOdbcSub=Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\ODBC\\ODBCINST.INI\\"+keyName, false);
					if (regOdbcSub!=null && regOdbcSub.GetValue("Driver","").ToString()!="")
					{
						fi=new FileInfo(regOdbcSub.GetValue("Driver","").ToString());
						if (fi.Exists)
						{
							sFile=	fi.Name.ToUpper();
							// "d" is the current culture's short date pattern.
							sDate=	fi.LastWriteTime.ToString("d");

							// Version and company come from the file's version resource, not from
							// the registry.
							fv=FileVersionInfo.GetVersionInfo(fi.FullName);
							sVersion=	fv.FileVersion;
							sCompany=	fv.CompanyName;
						}
					}
					sa=new string[]{keyName,sVersion,sCompany,sFile,sDate};
					lstDrivers.Items.Add(new ListViewItem(sa));
				}
			}

            // Runs after the lists are filled. Passing false means captions are only replaced when
            // the language is not "En".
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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ODBCDataSource));
            this.tcODBC = new System.Windows.Forms.TabControl();
            this.tpUserDSN = new System.Windows.Forms.TabPage();
            this.fraUserDetail = new System.Windows.Forms.GroupBox();
            this.lblUserDetail = new System.Windows.Forms.Label();
            this.imgUserDetail = new System.Windows.Forms.PictureBox();
            this.lstUserDSN = new System.Windows.Forms.ListView();
            this.chUName = new System.Windows.Forms.ColumnHeader();
            this.chUDriver = new System.Windows.Forms.ColumnHeader();
            this.lblUserTitle = new System.Windows.Forms.Label();
            this.tpSystemDSN = new System.Windows.Forms.TabPage();
            this.fraSystemDetail = new System.Windows.Forms.GroupBox();
            this.lblSystemDetail = new System.Windows.Forms.Label();
            this.imgSystemDetail = new System.Windows.Forms.PictureBox();
            this.lstSystemDSN = new System.Windows.Forms.ListView();
            this.chSName = new System.Windows.Forms.ColumnHeader();
            this.chSDriver = new System.Windows.Forms.ColumnHeader();
            this.lblSystemTitle = new System.Windows.Forms.Label();
            this.tpDrivers = new System.Windows.Forms.TabPage();
            this.fraDriversDetail = new System.Windows.Forms.GroupBox();
            this.lblDriversDetail = new System.Windows.Forms.Label();
            this.imgDriversDetail = new System.Windows.Forms.PictureBox();
            this.lstDrivers = new System.Windows.Forms.ListView();
            this.chDName = new System.Windows.Forms.ColumnHeader();
            this.chDVersion = new System.Windows.Forms.ColumnHeader();
            this.chDCompany = new System.Windows.Forms.ColumnHeader();
            this.chDFile = new System.Windows.Forms.ColumnHeader();
            this.chDDate = new System.Windows.Forms.ColumnHeader();
            this.lblDriversTitle = new System.Windows.Forms.Label();
            this.tpFileDSN = new System.Windows.Forms.TabPage();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.tcODBC.SuspendLayout();
            this.tpUserDSN.SuspendLayout();
            this.fraUserDetail.SuspendLayout();
            this.tpSystemDSN.SuspendLayout();
            this.fraSystemDetail.SuspendLayout();
            this.tpDrivers.SuspendLayout();
            this.fraDriversDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcODBC
            // 
            this.tcODBC.Controls.Add(this.tpUserDSN);
            this.tcODBC.Controls.Add(this.tpSystemDSN);
            this.tcODBC.Controls.Add(this.tpDrivers);
            this.tcODBC.Location = new System.Drawing.Point(8, 8);
            this.tcODBC.Name = "tcODBC";
            this.tcODBC.SelectedIndex = 0;
            this.tcODBC.Size = new System.Drawing.Size(440, 304);
            this.tcODBC.TabIndex = 0;
            // 
            // tpUserDSN
            // 
            this.tpUserDSN.Controls.Add(this.fraUserDetail);
            this.tpUserDSN.Controls.Add(this.lstUserDSN);
            this.tpUserDSN.Controls.Add(this.lblUserTitle);
            this.tpUserDSN.Location = new System.Drawing.Point(4, 22);
            this.tpUserDSN.Name = "tpUserDSN";
            this.tpUserDSN.Size = new System.Drawing.Size(432, 278);
            this.tpUserDSN.TabIndex = 0;
            this.tpUserDSN.Text = "User DSN";
            // 
            // fraUserDetail
            // 
            this.fraUserDetail.Controls.Add(this.imgUserDetail);
            this.fraUserDetail.Controls.Add(this.lblUserDetail);
            this.fraUserDetail.Location = new System.Drawing.Point(16, 192);
            this.fraUserDetail.Name = "fraUserDetail";
            this.fraUserDetail.Size = new System.Drawing.Size(400, 72);
            this.fraUserDetail.TabIndex = 2;
            this.fraUserDetail.TabStop = false;
            // 
            // lblUserDetail
            // 
            this.lblUserDetail.Location = new System.Drawing.Point(52, 12);
            this.lblUserDetail.Name = "lblUserDetail";
            this.lblUserDetail.Size = new System.Drawing.Size(344, 56);
            this.lblUserDetail.TabIndex = 0;
            this.lblUserDetail.Text = "An ODBC User data source stores the information about how to connect to the indi" +
                "cated data provider. A User data source is only visible to you, and can only be" +
                " used on the current machine.";
            // 
            // imgUserDetail
            // 
            this.imgUserDetail.Image = ((System.Drawing.Image)(resources.GetObject("imgUserDetail.Image")));
            this.imgUserDetail.Location = new System.Drawing.Point(12, 16);
            this.imgUserDetail.Name = "imgUserDetail";
            this.imgUserDetail.Size = new System.Drawing.Size(32, 31);
            this.imgUserDetail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgUserDetail.TabIndex = 1;
            this.imgUserDetail.TabStop = false;
            // 
            // lstUserDSN
            // 
            this.lstUserDSN.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lstUserDSN.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chUName,
            this.chUDriver});
            this.lstUserDSN.Location = new System.Drawing.Point(16, 32);
            this.lstUserDSN.MultiSelect = false;
            this.lstUserDSN.Name = "lstUserDSN";
            this.lstUserDSN.Size = new System.Drawing.Size(400, 156);
            this.lstUserDSN.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lstUserDSN.TabIndex = 1;
            this.lstUserDSN.View = System.Windows.Forms.View.Details;
            // 
            // chUName
            // 
            this.chUName.Text = "Name";
            this.chUName.Width = 180;
            // 
            // chUDriver
            // 
            this.chUDriver.Text = "Driver";
            this.chUDriver.Width = 215;
            // 
            // lblUserTitle
            // 
            this.lblUserTitle.Location = new System.Drawing.Point(16, 12);
            this.lblUserTitle.Name = "lblUserTitle";
            this.lblUserTitle.Size = new System.Drawing.Size(396, 16);
            this.lblUserTitle.TabIndex = 0;
            this.lblUserTitle.Text = "User Data Sources:";
            // 
            // tpSystemDSN
            // 
            this.tpSystemDSN.Controls.Add(this.fraSystemDetail);
            this.tpSystemDSN.Controls.Add(this.lstSystemDSN);
            this.tpSystemDSN.Controls.Add(this.lblSystemTitle);
            this.tpSystemDSN.Location = new System.Drawing.Point(4, 22);
            this.tpSystemDSN.Name = "tpSystemDSN";
            this.tpSystemDSN.Size = new System.Drawing.Size(432, 278);
            this.tpSystemDSN.TabIndex = 1;
            this.tpSystemDSN.Text = "System DSN";
            // 
            // fraSystemDetail
            // 
            this.fraSystemDetail.Controls.Add(this.lblSystemDetail);
            this.fraSystemDetail.Controls.Add(this.imgSystemDetail);
            this.fraSystemDetail.Location = new System.Drawing.Point(16, 192);
            this.fraSystemDetail.Name = "fraSystemDetail";
            this.fraSystemDetail.Size = new System.Drawing.Size(400, 72);
            this.fraSystemDetail.TabIndex = 2;
            this.fraSystemDetail.TabStop = false;
            // 
            // lblSystemDetail
            // 
            this.lblSystemDetail.Location = new System.Drawing.Point(52, 12);
            this.lblSystemDetail.Name = "lblSystemDetail";
            this.lblSystemDetail.Size = new System.Drawing.Size(340, 56);
            this.lblSystemDetail.TabIndex = 0;
            this.lblSystemDetail.Text = "An ODBC System data source stores information about how to connect to the indica" +
                "ted data provider. A System data source is visible to all users on this machine" +
                ", including NT Services.";
            // 
            // imgSystemDetail
            // 
            this.imgSystemDetail.Image = ((System.Drawing.Image)(resources.GetObject("imgSystemDetail.Image")));
            this.imgSystemDetail.Location = new System.Drawing.Point(12, 16);
            this.imgSystemDetail.Name = "imgSystemDetail";
            this.imgSystemDetail.Size = new System.Drawing.Size(32, 31);
            this.imgSystemDetail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgSystemDetail.TabIndex = 1;
            this.imgSystemDetail.TabStop = false;
            // 
            // lstSystemDSN
            // 
            this.lstSystemDSN.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lstSystemDSN.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSName,
            this.chSDriver});
            this.lstSystemDSN.Location = new System.Drawing.Point(16, 32);
            this.lstSystemDSN.MultiSelect = false;
            this.lstSystemDSN.Name = "lstSystemDSN";
            this.lstSystemDSN.Size = new System.Drawing.Size(400, 156);
            this.lstSystemDSN.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lstSystemDSN.TabIndex = 1;
            this.lstSystemDSN.View = System.Windows.Forms.View.Details;
            // 
            // chSName
            // 
            this.chSName.Text = "Name";
            this.chSName.Width = 180;
            // 
            // chSDriver
            // 
            this.chSDriver.Text = "Driver";
            this.chSDriver.Width = 215;
            // 
            // lblSystemTitle
            // 
            this.lblSystemTitle.Location = new System.Drawing.Point(16, 12);
            this.lblSystemTitle.Name = "lblSystemTitle";
            this.lblSystemTitle.Size = new System.Drawing.Size(392, 16);
            this.lblSystemTitle.TabIndex = 0;
            this.lblSystemTitle.Text = "System Data Sources:";
            // 
            // tpDrivers
            // 
            this.tpDrivers.Controls.Add(this.fraDriversDetail);
            this.tpDrivers.Controls.Add(this.lstDrivers);
            this.tpDrivers.Controls.Add(this.lblDriversTitle);
            this.tpDrivers.Location = new System.Drawing.Point(4, 22);
            this.tpDrivers.Name = "tpDrivers";
            this.tpDrivers.Size = new System.Drawing.Size(432, 278);
            this.tpDrivers.TabIndex = 3;
            this.tpDrivers.Text = "Drivers";
            // 
            // fraDriversDetail
            // 
            this.fraDriversDetail.Controls.Add(this.lblDriversDetail);
            this.fraDriversDetail.Controls.Add(this.imgDriversDetail);
            this.fraDriversDetail.Location = new System.Drawing.Point(16, 192);
            this.fraDriversDetail.Name = "fraDriversDetail";
            this.fraDriversDetail.Size = new System.Drawing.Size(400, 72);
            this.fraDriversDetail.TabIndex = 2;
            this.fraDriversDetail.TabStop = false;
            // 
            // lblDriversDetail
            // 
            this.lblDriversDetail.Location = new System.Drawing.Point(52, 12);
            this.lblDriversDetail.Name = "lblDriversDetail";
            this.lblDriversDetail.Size = new System.Drawing.Size(340, 56);
            this.lblDriversDetail.TabIndex = 0;
            this.lblDriversDetail.Text = "An ODBC driver allows ODBC-enabled programs to get information from ODBC data sou" +
                "rces. To install new drivers, use the driver\'s setup program.";
            // 
            // imgDriversDetail
            // 
            this.imgDriversDetail.Image = ((System.Drawing.Image)(resources.GetObject("imgDriversDetail.Image")));
            this.imgDriversDetail.Location = new System.Drawing.Point(12, 16);
            this.imgDriversDetail.Name = "imgDriversDetail";
            this.imgDriversDetail.Size = new System.Drawing.Size(32, 31);
            this.imgDriversDetail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.imgDriversDetail.TabIndex = 1;
            this.imgDriversDetail.TabStop = false;
            // 
            // lstDrivers
            // 
            this.lstDrivers.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lstDrivers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDName,
            this.chDVersion,
            this.chDCompany,
            this.chDFile,
            this.chDDate});
            this.lstDrivers.Location = new System.Drawing.Point(16, 32);
            this.lstDrivers.MultiSelect = false;
            this.lstDrivers.Name = "lstDrivers";
            this.lstDrivers.Size = new System.Drawing.Size(400, 156);
            this.lstDrivers.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lstDrivers.TabIndex = 1;
            this.lstDrivers.View = System.Windows.Forms.View.Details;
            // 
            // chDName
            // 
            this.chDName.Text = "Name";
            this.chDName.Width = 260;
            // 
            // chDVersion
            // 
            this.chDVersion.Text = "Version";
            this.chDVersion.Width = 85;
            // 
            // chDCompany
            // 
            this.chDCompany.Text = "Company";
            this.chDCompany.Width = 132;
            // 
            // chDFile
            // 
            this.chDFile.Text = "File";
            this.chDFile.Width = 89;
            // 
            // chDDate
            // 
            this.chDDate.Text = "Date";
            this.chDDate.Width = 68;
            // 
            // lblDriversTitle
            // 
            this.lblDriversTitle.Location = new System.Drawing.Point(16, 12);
            this.lblDriversTitle.Name = "lblDriversTitle";
            this.lblDriversTitle.Size = new System.Drawing.Size(392, 16);
            this.lblDriversTitle.TabIndex = 0;
            this.lblDriversTitle.Text = "ODBC Drivers that are installed on your system:";
            // 
            // tpFileDSN
            // 
            this.tpFileDSN.Location = new System.Drawing.Point(4, 22);
            this.tpFileDSN.Name = "tpFileDSN";
            this.tpFileDSN.Size = new System.Drawing.Size(432, 278);
            this.tpFileDSN.TabIndex = 2;
            this.tpFileDSN.Text = "File DSN";
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(372, 320);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(76, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(288, 320);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(76, 23);
            this.cmdOK.TabIndex = 1;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // ODBCDataSource
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(456, 349);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.tcODBC);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ODBCDataSource";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ODBC Data Source Administrator";
            this.tcODBC.ResumeLayout(false);
            this.tpUserDSN.ResumeLayout(false);
            this.fraUserDetail.ResumeLayout(false);
            this.tpSystemDSN.ResumeLayout(false);
            this.fraSystemDetail.ResumeLayout(false);
            this.tpDrivers.ResumeLayout(false);
            this.fraDriversDetail.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		
		/// <summary>
		/// The button's DialogResult is OK, so the form closes after this handler runs. Index 0 is
		/// the User tab and 1 the System tab. On the Drivers tab, or with no row selected, DSN and
		/// Type keep their earlier values. SelectedItems[0].Text is the first column, which holds
		/// the DSN name.
		/// </summary>
		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			//see if a data set is selected
			if(this.tcODBC.SelectedIndex==0)
			{//user data
				if(this.lstUserDSN.SelectedItems.Count>0)
				{
					DSN=this.lstUserDSN.SelectedItems[0].Text;
					Type=0;
				}
			}
			else if(this.tcODBC.SelectedIndex==1)
			{//System DSN
				if(this.lstSystemDSN.SelectedItems.Count>0)
				{
					this.DSN=this.lstSystemDSN.SelectedItems[0].Text;
					this.Type=1;
				}
			}
		}

       

      

        /// <summary>
        /// The test reduces to ByPass or a language other than "En", so true forces translation.
        /// Nothing changes when Global.lang is null. Column headers are addressed by position and
        /// must follow the designer's column order. The Name key is reused for all three lists.
        /// </summary>
        private void SetLanguage(bool ByPass)
        {
            if ((ByPass) || ((!ByPass) && (Global.Language != "En")))
            {
                //Assign Language Values
                if (Global.lang != null)
                {
                    //Load Form Defaults
                    this.Text = Global.lang.HPVDictionary["kFRMODBC_DSA"].ToString();
                    tpUserDSN.Text = Global.lang.HPVDictionary["kFRMODBC_DSA_User"].ToString();
                    lblUserTitle.Text = Global.lang.HPVDictionary["kFRMODBC_DSA_User_DS"].ToString();
                    lblUserDetail.Text = Global.lang.HPVDictionary["kFRMODBC_DSA_User_Detail"].ToString();
                    lstUserDSN.Columns[0].Text = Global.lang.HPVDictionary["kFRMODBC_DSA_User_Name"].ToString();
                    lstUserDSN.Columns[1].Text = Global.lang.HPVDictionary["kFRMODBC_DSA_User_Driver"].ToString();
                    tpSystemDSN.Text = Global.lang.HPVDictionary["kFRMODBC_DSA_System"].ToString();
                    lblSystemTitle.Text = Global.lang.HPVDictionary["kFRMODBC_DSA_System_DS"].ToString();
                    lblSystemDetail.Text = Global.lang.HPVDictionary["kFRMODBC_DSA_System_Detail"].ToString();
                    lstSystemDSN.Columns[0].Text = Global.lang.HPVDictionary["kFRMODBC_DSA_User_Name"].ToString();
                    lstSystemDSN.Columns[1].Text = Global.lang.HPVDictionary["kFRMODBC_DSA_User_Driver"].ToString();
                    tpDrivers.Text = Global.lang.HPVDictionary["kFRMODBC_DSA_Drivers"].ToString();
                    lblDriversTitle.Text = Global.lang.HPVDictionary["kFRMODBC_DSA_Drivers_DS"].ToString();
                    lblDriversDetail.Text = Global.lang.HPVDictionary["kFRMODBC_DSA_Drivers_Detail"].ToString();
                    lstDrivers.Columns[0].Text = Global.lang.HPVDictionary["kFRMODBC_DSA_User_Name"].ToString();
                    lstDrivers.Columns[1].Text = Global.lang.HPVDictionary["kFRMODBC_DSA_Drivers_Version"].ToString();
                    lstDrivers.Columns[2].Text = Global.lang.HPVDictionary["kFRMODBC_DSA_Drivers_Company"].ToString();
                    lstDrivers.Columns[3].Text = Global.lang.HPVDictionary["kFRMODBC_DSA_Drivers_File"].ToString();
                    lstDrivers.Columns[4].Text = Global.lang.HPVDictionary["kFRMODBC_DSA_Drivers_Date"].ToString();
                    cmdOK.Text = Global.lang.HPVDictionary["kOK"].ToString();
                    cmdCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();

                }

            }
        }

	}
}
