/*
 * Lists projects from an ODBC data source in a details view so the user can pick one. The caller
 * reads the choice from ProjectID and ProjectName after the dialog closes. For
 * OpenProjectTypeEnum.ODBCProject every row of MSP_PROJECTS is listed. Otherwise the user is first
 * looked up by NT account or by resource name, and only the projects that resource may view are
 * listed. Clicking a column header changes OrderByColumnName/OrderByOrder and runs the query
 * again. If the server refuses to sort on a column, the list is reloaded sorted by the first
 * column.
 */
#region Namespaces.
using System;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;

using Velvario.HPV7.Mpp;

#endregion
namespace Velvario.HPV_Solo.Forms
{
    public class ODBCChooseProject : System.Windows.Forms.Form
    {
        public enum OpenProjectTypeEnum
        {
            ODBCProject = 0,
            MSPCProject = 1
        }
        public enum AuthTypeEnum
        {
            NTAuth = 0,
            PJServer = 1
        }
        private System.Windows.Forms.ColumnHeader chProjectName;
        /// <summary>
        /// Stays -1 until a row is selected; clearing the selection later leaves the last picked
        /// values in place.
        /// </summary>
        public int ProjectID = -1;
        public string ProjectName = "";
        private System.Windows.Forms.ColumnHeader chManager;
        private System.Windows.Forms.ColumnHeader chLastUpdate;
        private System.Windows.Forms.ListView lstProjects;
        private System.Windows.Forms.Button cmdOpen;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.ColumnHeader chID;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private string ConnectionString;
        private OpenProjectTypeEnum ProjectType;
        private string Username;
        private string Password;
        private AuthTypeEnum AuthType;

        #region SORT
        public enum OrderByOrderEnum
        {
            ASC = 0,
            DESC = 1
        }
        private OrderByOrderEnum OrderByOrder = OrderByOrderEnum.DESC;
        private string OrderByColumnName = "";
        #endregion
        public ODBCChooseProject(string _ConnectionString, OpenProjectTypeEnum _ProjectType, string _Username,
            string _Password, AuthTypeEnum _AuthType)
        {
            InitializeComponent();     
            ConnectionString = _ConnectionString;
            ProjectType = _ProjectType;
            Username = _Username;
            Password = _Password;
            AuthType = _AuthType;
            // The first load lists the most recently saved projects first.
            OrderByColumnName = "PROJ_LAST_SAVED";
            OrderByOrder = OrderByOrderEnum.DESC;
            // Runs the query from the constructor, so connection or query errors appear as message
            // boxes before the form is shown.
            FillListOfProjects();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
                        "1",
                        "qq",
                        "ww",
                        "ee"}, -1);
            this.lstProjects = new System.Windows.Forms.ListView();
            this.chID = new System.Windows.Forms.ColumnHeader();
            this.chProjectName = new System.Windows.Forms.ColumnHeader();
            this.chManager = new System.Windows.Forms.ColumnHeader();
            this.chLastUpdate = new System.Windows.Forms.ColumnHeader();
            this.cmdOpen = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lstProjects
            // 
            this.lstProjects.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lstProjects.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstProjects.CausesValidation = false;
            this.lstProjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        this.chID,
                        this.chProjectName,
                        this.chManager,
                        this.chLastUpdate});
            this.lstProjects.FullRowSelect = true;
            this.lstProjects.GridLines = true;
            this.lstProjects.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
                        listViewItem1});
            this.lstProjects.Location = new System.Drawing.Point(8, 8);
            this.lstProjects.MultiSelect = false;
            this.lstProjects.Name = "lstProjects";
            this.lstProjects.Size = new System.Drawing.Size(588, 357);
            this.lstProjects.TabIndex = 0;
            this.lstProjects.UseCompatibleStateImageBehavior = false;
            this.lstProjects.View = System.Windows.Forms.View.Details;
            this.lstProjects.SelectedIndexChanged += new System.EventHandler(this.lstProjects_SelectedIndexChanged);
            this.lstProjects.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstProjects_ColumnClick);
            // 
            // chID
            // 
            this.chID.Text = "ID";
            this.chID.Width = 55;
            // 
            // chProjectName
            // 
            this.chProjectName.Text = "Project Name";
            this.chProjectName.Width = 229;
            // 
            // chManager
            // 
            this.chManager.Text = "Owner";
            this.chManager.Width = 153;
            // 
            // chLastUpdate
            // 
            this.chLastUpdate.Text = "Last Update";
            this.chLastUpdate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chLastUpdate.Width = 117;
            // 
            // cmdOpen
            // 
            this.cmdOpen.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.cmdOpen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOpen.Location = new System.Drawing.Point(508, 373);
            this.cmdOpen.Name = "cmdOpen";
            this.cmdOpen.Size = new System.Drawing.Size(88, 23);
            this.cmdOpen.TabIndex = 1;
            this.cmdOpen.Text = "&Open";
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(8, 373);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(88, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "&Cancel";
            // 
            // ODBCChooseProject
            // 
            this.AcceptButton = this.cmdOpen;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(604, 402);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOpen);
            this.Controls.Add(this.lstProjects);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(475, 205);
            this.Name = "ODBCChooseProject";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Open ODBC - Choose Project";
            this.ResumeLayout(false);

        }
        #endregion
        private void lstProjects_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lstProjects.SelectedItems.Count > 0)
            {
                // Reads the ID and the name from the first two cells, which follow the row layout
                // built in FillListOfProjects.
                ProjectID = Convert.ToInt32(lstProjects.SelectedItems[0].SubItems[0].Text); 
                ProjectName = Convert.ToString(lstProjects.SelectedItems[0].SubItems[1].Text); 
            }
        }
        public void FillListOfProjects()
        {
            // Removes any rows already present, including the row added in InitializeComponent,
            // before the new result set is loaded.
            lstProjects.Items.Clear();
            // The enum name is used as the SQL keyword, e.g. PROJ_LAST_SAVED with DESC gives "
            // ORDER BY PROJ_LAST_SAVED DESC ".
            string orderby = " ORDER BY " + OrderByColumnName + " " + OrderByOrder.ToString() + " ";
            OdbcConnection conn = new OdbcConnection(ConnectionString);
            OdbcCommand comm = null;
            OdbcDataReader dataReader = null;
            bool ComeAgain = false;
            try
            {
                conn.Open();

                #region GET command
                if (ProjectType == OpenProjectTypeEnum.ODBCProject)
                {
                    comm = new OdbcCommand("SELECT * FROM MSP_PROJECTS" + orderby, conn);
                    comm.CommandType = CommandType.Text;
                }
                else
                {
                    // Two lookups of the web resource: an NT account with WRES_USE_NT_LOGON = 1,
                    // or a resource name with the flag 0. The ODBC "?" markers are positional, so
                    // the parameter names do not matter, and a null Username is sent as an empty
                    // string.
                    if (AuthType == AuthTypeEnum.NTAuth)
                    {
                        comm = new OdbcCommand("SELECT WRES_ID, WRES_GUID, RES_NAME FROM MSP_WEB_RESOURCES " +
                            " MWR WHERE WRES_USE_NT_LOGON = 1 AND " +
                            "WRES_NT_ACCOUNT = ?", conn);
                        comm.Parameters.AddWithValue("@WRES_NT_ACCOUNT", Username ?? "");
                        comm.CommandType = CommandType.Text;
                    }
                    else
                    {
                        comm = new OdbcCommand("SELECT WRES_ID, WRES_GUID, RES_NAME FROM MSP_WEB_RESOURCES " +
                            " MWR WHERE WRES_USE_NT_LOGON = 0 AND " +
                            "RES_NAME = ?", conn);
                        comm.Parameters.AddWithValue("@RES_NAME", Username ?? "");
                        comm.CommandType = CommandType.Text;
                    }
                    dataReader = comm.ExecuteReader();
                    int WResID = 0;
                    // Only the first matching resource row is used; with no row, the exception
                    // below is shown by the general catch block.
                    if (dataReader.Read())
                    { WResID = (Int32)MPPCentral.GetInt32(dataReader, "WRES_ID"); }
                    else
                    {
                        dataReader.Close();
                        comm.Dispose();
                        conn.Close();
                        throw new Exception("User could not be found in the database!");
                    }
                    dataReader.Close();
                    // Lists only the projects returned for this resource ID by the server
                    // function; the ID is placed into the SQL as text.
                    string sqlCommand = "SELECT MP.PROJ_ID, MP.PROJ_NAME, MP.PROJ_PROP_AUTHOR, " +
                        "MP.PROJ_LAST_SAVED FROM MSP_PROJECTS MP INNER JOIN MSP_WEB_PROJECTS MWP " +
                        "ON MP.PROJ_ID = MWP.PROJ_ID" +
                        " WHERE MWP.WPROJ_ID IN (SELECT WPROJ_ID FROM MSP_WEB_FN_SEC_GetAllProjectsResCanViewByViewID(" + WResID.ToString() + ", 1013, 1, 3))";
                    sqlCommand += orderby; 

                    comm = new OdbcCommand(sqlCommand, conn);
                    comm.CommandType = CommandType.StoredProcedure;
                }
                #endregion

                #region ERROR-CATCHING: OdbcException
                dataReader = comm.ExecuteReader();
                // Each header's Tag holds the database column it shows; lstProjects_ColumnClick
                // and SetLanguage compare these tags with OrderByColumnName.
                lstProjects.Columns[0].Tag = "PROJ_ID";
                lstProjects.Columns[1].Tag = "PROJ_NAME";
                lstProjects.Columns[2].Tag = "PROJ_PROP_AUTHOR";
                lstProjects.Columns[3].Tag = "PROJ_LAST_SAVED";

                // Cells are added in header order (ID, name, author, last saved); the date keeps
                // only its short date form in the current culture.
                while (dataReader.Read())
                {
                    string[] row = new string[4];
                    row[0] = MPPODBC.GetText(dataReader, "PROJ_ID");
                    row[1] = MPPODBC.GetText(dataReader, "PROJ_NAME");
                    row[2] = MPPODBC.GetText(dataReader, "PROJ_PROP_AUTHOR");
                    row[3] = MPPODBC.GetDateTime(dataReader, "PROJ_LAST_SAVED").ToString("d");
                    lstProjects.Items.Add(new ListViewItem(row));
                }
                #endregion
            }
            #region ERROR-CATCHING
            catch (OdbcException ex)
            {
                // Picks the message from the SQLSTATE of the first reported error; an exception
                // without error records shows its plain message.
                if (ex.Errors.Count > 0)
                {
                switch (ex.Errors[0].SQLState)
                {
                    case "28000":
                        MessageBox.Show(ex.Message, "HPV Solo, 28000", MessageBoxButtons.OK, 
                            MessageBoxIcon.Exclamation);
                        break;
                    case "42000":
                        // cannot order by the column that this column is on
                        if (ex.Message ==
                            "ERROR [42000] [Microsoft][ODBC SQL Server Driver][SQL Server]The text, ntext, and image data types cannot be used in an ORDER BY clause.")
                        {
                            MessageBox.Show(Global.lang.ValueForKey("kError_CantSortByColumn"),
                                "HPV Solo, 42000", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            // Only this exact driver message marks the column as unsortable; it
                            // asks for a reload sorted by the first column once cleanup has
                            // finished.
                            ComeAgain = true;
                        }
                        else
                        {
                            MessageBox.Show(ex.Message, "HPV Solo, 42000", MessageBoxButtons.OK, 
                                MessageBoxIcon.Exclamation);
                        }
                        break;

                    default:
                        MessageBox.Show("ODBCChooseProject: " + ex.Message, "HPV Solo," +
                            ex.Errors[0].SQLState, MessageBoxButtons.OK, 
                            MessageBoxIcon.Exclamation);
                        break;
                }
                }
                else
                {
                    MessageBox.Show("ODBCChooseProject(OdbcException): " + ex.Message, "HPV Solo",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ODBCChooseProject(Exception): " + ex.Message, "HPV Solo", 
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            #endregion
            finally
            {
                #region CLOSE and CLEAN UP
                if (dataReader != null)
                {
                    dataReader.Close();
                    dataReader = null;
                }
                if (comm != null)
                {
                    comm.Dispose();
                    comm = null;
                }
                // The connection is closed and disposed only when it is still open.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
                #endregion
            }
            // ByPass is true so the headers are rebuilt even in English, which is what adds the
            // sort marker to the sorted column.
            SetLanguage(true);
            if (ComeAgain)
            {
                // Column 0's tag is PROJ_ID, which differs from the failed column, so
                // lstProjects_ColumnClick switches to PROJ_ID ascending and loads again. Example:
                // sorting by PROJ_NAME fails, so the list reloads with ORDER BY PROJ_ID ASC.
                lstProjects_ColumnClick(lstProjects,
                    new ColumnClickEventArgs(0));
            }
        }
        public void SetLanguage(bool ByPass)
        {
            if(!ByPass && Global.Language == "En") return;
                
            this.Text = Global.lang.HPVDictionary["kFRMODBC_CP"].ToString();
            
            string[] columns = new string[]{
                "kFRMODBC_CP_ID",
                "kFRMODBC_CP_ProjectName",
                "kFRMODBC_CP_Owner",
                "kFRMODBC_CP_LastUpdate"};
                
            // Three spaces and then "/\" for ascending or "\/" for descending are appended to the
            // caption of the sorted column.
            string marker = "   " + 
                (OrderByOrder == OrderByOrderEnum.ASC ? "/\\" : "\\/");

            int loop = -1;
            foreach (ColumnHeader CH in lstProjects.Columns)
            {
                loop ++;
                // The loop counter pairs each header with a key by position, so the key array must
                // have one entry per column, four here.
                CH.Text = Global.lang.ValueForKey(columns[loop]) + (OrderByColumnName == CH.Tag as string ? marker : "");
            }
            cmdCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
            cmdOpen.Text = Global.lang.HPVDictionary["kFile_Open"].ToString(); 
            
        }
        private void lstProjects_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            ColumnHeader CH = lstProjects.Columns[e.Column];

            string opc = CH.Tag as string;
            // Clicking the sorted column again flips its direction, and clicking another column
            // sorts it ascending. Example: PROJ_LAST_SAVED DESC, then a click on Owner, gives
            // PROJ_PROP_AUTHOR ASC, and a second click on Owner gives DESC.
            if (opc == OrderByColumnName)
            {
                OrderByOrder = (OrderByOrder == OrderByOrderEnum.ASC ? OrderByOrderEnum.DESC :
                    OrderByOrderEnum.ASC);
            }
            else
            {
                OrderByOrder = OrderByOrderEnum.ASC;
            }

            OrderByColumnName = opc;
            // Reloads at once with the new order, which also redraws the header markers through
            // SetLanguage(true).
            FillListOfProjects();

        }
    }
}
