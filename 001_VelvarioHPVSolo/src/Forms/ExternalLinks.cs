/*
 * Shows, in a fixed dialog, the tasks of an MPPFile that link to other projects, split into an
 * external-predecessors tab and an external-successors tab, and lets the user accept reported
 * differences or point a link at another project file. The constructor fills both ListViews
 * through ProcessDifferences, which writes a header row per linked task and one or more rows per
 * link through AddItem. AddItem records each link row in listItemToExternalLinkReferences, and
 * getActiveExternalLink reads that map back from the focused row of the selected tab, so the
 * selection, Accept and Browse handlers all act on the same link. Browse recomputes the
 * differences in the MPPFile and rebuilds both lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Controls;


namespace Velvario.HPV_Solo.Forms
{
    public class ExternalLinks : Form
    {
        private IContainer components = null;
        private TabControl tabcExternalLinks;
        private TabPage tabpPredecessors;
        private Button btnAccept;
        private Button btnAcceptAll;
        private Button btnBrowse;
        private Button btnClose;
        private Label lblPathLabel;
        private Label lblPathValue;
        TextBox tbCellContentPredecessors;
        private TabPage tabpSuccessors;
        TextBox tbCellContentSuccessors;
        private ListView listViewPredecessors;
        private ListView listViewSuccessors;
        /// <summary>
        /// Set by ProcessDifferences when any linked task reports successors; the tab handler
        /// copies it into btnAcceptAll.Enabled when the successors tab is selected.
        /// </summary>
        private bool hasSuccesorDifferences;
        private bool hasPredecessorDifferences;

        /// <summary>
        /// Column header texts; SetLanguage may replace them, so they are only read when
        /// AddColumnsToGrid runs after it.
        /// </summary>
        private string mID = "ID";
        private string mTask = "Task";
        private string mType = "Type";
        private string mDate = "Date";
        private string mCompleted = "% Comp.";
        private string mDifferences = "Differences";

        private Dictionary<ListCell, ExternalLink> listCellToExternalLinkReferences = new Dictionary<ListCell, ExternalLink>();
        /// <summary>
        /// Maps each link row to its ExternalLink so a focused row can be turned back into a link;
        /// task header rows are never added, which is how handlers tell them apart.
        /// </summary>
        private Dictionary<ListViewItem, ExternalLink> listItemToExternalLinkReferences = new Dictionary<ListViewItem, ExternalLink>();

        private MPPFile mppFile;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two tabs that each hold a disabled text box docked at the top and a details-view
        /// ListView filling the rest; both lists share one selection handler. Accept and Browse
        /// start disabled until a link row is focused, and Close carries DialogResult.Cancel so it
        /// ends a modally shown dialog without a handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabcExternalLinks = new System.Windows.Forms.TabControl();
            this.tabpPredecessors = new System.Windows.Forms.TabPage();
            this.listViewPredecessors = new System.Windows.Forms.ListView();
            this.tbCellContentPredecessors = new System.Windows.Forms.TextBox();
            this.tabpSuccessors = new System.Windows.Forms.TabPage();
            this.listViewSuccessors = new System.Windows.Forms.ListView();
            this.tbCellContentSuccessors = new System.Windows.Forms.TextBox();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnAcceptAll = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblPathLabel = new System.Windows.Forms.Label();
            this.lblPathValue = new System.Windows.Forms.Label();
            this.tabcExternalLinks.SuspendLayout();
            this.tabpPredecessors.SuspendLayout();
            this.tabpSuccessors.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabcExternalLinks
            // 
            this.tabcExternalLinks.Controls.Add(this.tabpPredecessors);
            this.tabcExternalLinks.Controls.Add(this.tabpSuccessors);
            this.tabcExternalLinks.Location = new System.Drawing.Point(11, 12);
            this.tabcExternalLinks.Name = "tabcExternalLinks";
            this.tabcExternalLinks.SelectedIndex = 0;
            this.tabcExternalLinks.Size = new System.Drawing.Size(604, 274);
            this.tabcExternalLinks.TabIndex = 0;
            this.tabcExternalLinks.Selected += new TabControlEventHandler(this.tabcExternalLinks_Selected);
            // 
            // tabpPredecessors
            // 
            this.tabpPredecessors.AutoScroll = true;
            this.tabpPredecessors.Controls.Add(this.listViewPredecessors);
            this.tabpPredecessors.Controls.Add(this.tbCellContentPredecessors);
            this.tabpPredecessors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabpPredecessors.Location = new System.Drawing.Point(4, 22);
            this.tabpPredecessors.Name = "tabpPredecessors";
            this.tabpPredecessors.Padding = new System.Windows.Forms.Padding(3);
            this.tabpPredecessors.Size = new System.Drawing.Size(596, 248);
            this.tabpPredecessors.TabIndex = 0;
            this.tabpPredecessors.Text = "External Predecessors";
            this.tabpPredecessors.UseVisualStyleBackColor = true;
            // 
            // listViewPredecessors
            // 
            this.listViewPredecessors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewPredecessors.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.listViewPredecessors.FullRowSelect = true;
            this.listViewPredecessors.HideSelection = false;
            this.listViewPredecessors.Location = new System.Drawing.Point(3, 23);
            this.listViewPredecessors.MultiSelect = false;
            this.listViewPredecessors.Name = "listViewPredecessors";
            this.listViewPredecessors.Size = new System.Drawing.Size(590, 222);
            this.listViewPredecessors.TabIndex = 8;
            this.listViewPredecessors.UseCompatibleStateImageBehavior = false;
            this.listViewPredecessors.View = System.Windows.Forms.View.Details;
            this.listViewPredecessors.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.listView_ItemSelectionChanged);
            // 
            // tbCellContentPredecessors
            // 
            this.tbCellContentPredecessors.BackColor = System.Drawing.Color.White;
            this.tbCellContentPredecessors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbCellContentPredecessors.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbCellContentPredecessors.Enabled = false;
            this.tbCellContentPredecessors.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.tbCellContentPredecessors.Location = new System.Drawing.Point(3, 3);
            this.tbCellContentPredecessors.Name = "tbCellContentPredecessors";
            this.tbCellContentPredecessors.Size = new System.Drawing.Size(590, 20);
            this.tbCellContentPredecessors.TabIndex = 1;
            // 
            // tabpSuccessors
            // 
            this.tabpSuccessors.Controls.Add(this.listViewSuccessors);
            this.tabpSuccessors.Controls.Add(this.tbCellContentSuccessors);
            this.tabpSuccessors.Location = new System.Drawing.Point(4, 22);
            this.tabpSuccessors.Name = "tabpSuccessors";
            this.tabpSuccessors.Padding = new System.Windows.Forms.Padding(3);
            this.tabpSuccessors.Size = new System.Drawing.Size(596, 248);
            this.tabpSuccessors.TabIndex = 1;
            this.tabpSuccessors.Text = "External Successors";
            this.tabpSuccessors.UseVisualStyleBackColor = true;
            // 
            // listViewSuccessors
            // 
            this.listViewSuccessors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewSuccessors.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.listViewSuccessors.FullRowSelect = true;
            this.listViewSuccessors.HideSelection = false;
            this.listViewSuccessors.Location = new System.Drawing.Point(3, 23);
            this.listViewSuccessors.MultiSelect = false;
            this.listViewSuccessors.Name = "listViewSuccessors";
            this.listViewSuccessors.Size = new System.Drawing.Size(590, 222);
            this.listViewSuccessors.TabIndex = 9;
            this.listViewSuccessors.UseCompatibleStateImageBehavior = false;
            this.listViewSuccessors.View = System.Windows.Forms.View.Details;
            this.listViewSuccessors.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.listView_ItemSelectionChanged);
            // 
            // tbCellContentSuccessors
            // 
            this.tbCellContentSuccessors.BackColor = System.Drawing.Color.White;
            this.tbCellContentSuccessors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbCellContentSuccessors.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbCellContentSuccessors.Enabled = false;
            this.tbCellContentSuccessors.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.tbCellContentSuccessors.Location = new System.Drawing.Point(3, 3);
            this.tbCellContentSuccessors.Name = "tbCellContentSuccessors";
            this.tbCellContentSuccessors.Size = new System.Drawing.Size(590, 20);
            this.tbCellContentSuccessors.TabIndex = 5;
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAccept.Enabled = false;
            this.btnAccept.Location = new System.Drawing.Point(7, 321);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 2;
            this.btnAccept.Text = "&Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnAcceptAll
            // 
            this.btnAcceptAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAcceptAll.Location = new System.Drawing.Point(88, 321);
            this.btnAcceptAll.Name = "btnAcceptAll";
            this.btnAcceptAll.Size = new System.Drawing.Size(75, 23);
            this.btnAcceptAll.TabIndex = 3;
            this.btnAcceptAll.Text = "A&ll";
            this.btnAcceptAll.UseVisualStyleBackColor = true;
            this.btnAcceptAll.Click += new System.EventHandler(this.btnAcceptAll_Click);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnBrowse.Enabled = false;
            this.btnBrowse.Location = new System.Drawing.Point(169, 321);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "&Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(542, 321);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // lblPathLabel
            // 
            this.lblPathLabel.AutoSize = true;
            this.lblPathLabel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblPathLabel.Location = new System.Drawing.Point(8, 297);
            this.lblPathLabel.Name = "lblPathLabel";
            this.lblPathLabel.Size = new System.Drawing.Size(33, 13);
            this.lblPathLabel.TabIndex = 6;
            this.lblPathLabel.Text = "Path:";
            // 
            // lblPathValue
            // 
            this.lblPathValue.AutoEllipsis = true;
            this.lblPathValue.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblPathValue.Location = new System.Drawing.Point(46, 297);
            this.lblPathValue.Name = "lblPathValue";
            this.lblPathValue.Size = new System.Drawing.Size(569, 13);
            this.lblPathValue.TabIndex = 7;
            // 
            // ExternalLinks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(628, 354);
            this.Controls.Add(this.lblPathValue);
            this.Controls.Add(this.lblPathLabel);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnAcceptAll);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.tabcExternalLinks);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExternalLinks";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Links Between Projects";
            this.tabcExternalLinks.ResumeLayout(false);
            this.tabpPredecessors.ResumeLayout(false);
            this.tabpPredecessors.PerformLayout();
            this.tabpSuccessors.ResumeLayout(false);
            this.tabpSuccessors.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public ExternalLinks(MPPFile mppFile)
        {
            InitializeComponent();
            this.mppFile = mppFile;
            // SetLanguage must run before AddColumnsToGrid, because it rewrites the header strings
            // the columns are created from, and before the title is extended below, because it
            // replaces this.Text.
            SetLanguage();

            AddColumnsToGrid(listViewPredecessors);
            AddColumnsToGrid(listViewSuccessors);

            ProcessDifferences(mppFile);
            if (hasPredecessorDifferences)
            {
                btnAcceptAll.Enabled = hasPredecessorDifferences;
            }
            else if (hasSuccesorDifferences)
            {
                // With no predecessor rows but some successor rows, the successors tab is opened
                // first; the direct call to the Selected handler then sets Accept All, Accept,
                // Browse and the path label for that tab.
                tabcExternalLinks.SelectTab(tabpSuccessors);
                btnAcceptAll.Enabled = hasPredecessorDifferences;
                tabcExternalLinks_Selected(null, new TabControlEventArgs(tabpSuccessors, 1, TabControlAction.Selected));
            }

            this.Text +=  mppFile.ProjectPath;
        }

        /// <summary>
        /// Walks every linked task and writes rows into the two lists: a header row carrying the
        /// task ID and name, added to each list for which the task has links of that kind, then the
        /// rows of each link in the list chosen by its Type (Predecessor goes to predecessors,
        /// anything else to successors).
        /// </summary>
        private void ProcessDifferences(MPPFile mppFile)
        {
            System.Collections.SortedList linkedTasks = mppFile.ExternalLinkedTasks;
            if (linkedTasks == null)
            {
                // A null ExternalLinkedTasks leaves both lists empty and both flags false.
                return;
            }
            foreach (ExternalLinkedTask linkedTask in linkedTasks.GetValueList())
            {
                if (linkedTask != null)
                {
                    if (linkedTask.HasSuccessors())
                    {
                        hasSuccesorDifferences = true;
                        AddItem(linkedTask.LinkedTask.ID.ToString(), linkedTask.LinkedTask.Name, "", "", "", "", listViewSuccessors, null);
                    }
                    if (linkedTask.HasPredecessors())
                    {
                        hasPredecessorDifferences = true;
                        AddItem(linkedTask.LinkedTask.ID.ToString(), linkedTask.LinkedTask.Name, "", "", "", "", listViewPredecessors, null);
                    }
                  
                    foreach (ExternalLink externalLink in linkedTask.ExternalLinks)
                    {
                        bool firstDifference = true;
                        if (externalLink.HasVisibleDifferences)
                        {
                            // A link with three visible differences yields three rows: the first
                            // carries task name, type, date, percent complete and the first
                            // difference text; the other two carry only their difference text. All
                            // three map to the same link, so any of them selects it. A link
                            // flagged with visible differences but an empty Differences list
                            // yields no row.
                            foreach (Difference diff in externalLink.Differences)
                            {
                                if (firstDifference)
                                {
                                    AddItem("", externalLink.LocalTask.Name, externalLink.LinkingType, externalLink.Date.ToString(), externalLink.Completed.ToString(), diff.TextToDisplay, externalLink.Type == LinkType.Predecessor ? listViewPredecessors : listViewSuccessors, externalLink);
                                    firstDifference = false;
                                }
                                else
                                {
                                    AddItem("", "", "", "", "", diff.TextToDisplay, externalLink.Type == LinkType.Predecessor ? listViewPredecessors : listViewSuccessors, externalLink);
                                }
                            }
                        }
                        else
                        {
                            // Links without visible differences still get a single row, with
                            // "None" in the Differences column.
                            AddItem("", externalLink.LocalTask.Name, externalLink.LinkingType, externalLink.Date.ToString(), externalLink.Completed.ToString(), "None", externalLink.Type == LinkType.Predecessor ? listViewPredecessors : listViewSuccessors, externalLink);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the rows and refills them from the MPPFile, then resets the path label and
        /// disables Accept and Browse, since no row is focused in the new lists.
        /// </summary>
        private void ReProcessDifferences(MPPFile mppFile)
        {
            listViewPredecessors.Items.Clear();
            listViewSuccessors.Items.Clear();
            ProcessDifferences(mppFile);
            lblPathValue.Text = "";
            btnAccept.Enabled = false;
            btnBrowse.Enabled = false;
            this.Invalidate(true);
        }

        private void AddColumnsToGrid(ListView listView)
        {
            listView.Columns.Add(mID, 30);
            listView.Columns.Add(mTask, 160);
            listView.Columns.Add(mType, 60);
            listView.Columns.Add(mDate, 135);
            listView.Columns.Add(mCompleted, 60);
            listView.Columns.Add(mDifferences, 140);
        }

        /// <summary>
        /// The first value becomes the item's own text (ID column) and the other five are sub-items
        /// in column order, so SubItems[1] is always the Task column. Only rows with a link are
        /// registered in the lookup map.
        /// </summary>
        private void AddItem(string mIDValue, string mTaskValue, string mTypeValue, string mDateValue, string mCompletedValue, string mDifferencesValue, ListView listView, ExternalLink sourceLink)
        {
            ListViewItem listItem = new ListViewItem(mIDValue);
            if (sourceLink != null)
            {
                listItemToExternalLinkReferences.Add(listItem, sourceLink);
            }
            listItem.SubItems.Add(mTaskValue);
            listItem.SubItems.Add(mTypeValue);
            listItem.SubItems.Add(mDateValue);
            listItem.SubItems.Add(mCompletedValue);
            listItem.SubItems.Add(mDifferencesValue);
            listView.Items.Add(listItem);
        }

        /// <summary>
        /// Returns the link behind the focused row of the list on the selected tab; null when
        /// nothing is focused or the focused row is a task header, since TryGetValue leaves the out
        /// value null for keys not in the map.
        /// </summary>
        private ExternalLink getActiveExternalLink()
        {
            TabPage currentTabPage = tabcExternalLinks.SelectedTab;
            ListViewItem listItem = null;
            if (currentTabPage.Equals(tabpPredecessors))
            {
                listItem = listViewPredecessors.FocusedItem;
            }
            if (currentTabPage.Equals(tabpSuccessors))
            {
                listItem = listViewSuccessors.FocusedItem;
            }
            if (listItem == null)
            {
                return null;
            }
            ExternalLink sourceLink;
            listItemToExternalLinkReferences.TryGetValue(listItem, out sourceLink);
            return sourceLink;
        }

        private void btnAcceptAll_Click(object sender, EventArgs e)
        {
            // No tab or row is passed; what gets accepted is decided inside MPPFile.
            mppFile.AcceptAllDifferences();
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            ExternalLink sourceLink = getActiveExternalLink();
            if (sourceLink != null)
            {
                sourceLink.AcceptDifferences();
            }
        }

        /// <summary>
        /// Runs on tab change and is also called directly from the constructor. It first sets
        /// Accept All from the flag of the newly shown tab, then refreshes Accept, Browse and the
        /// path label from that tab's focused row.
        /// </summary>
        private void tabcExternalLinks_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == tabpPredecessors)
            {
                btnAcceptAll.Enabled = hasPredecessorDifferences;
            }
            if (e.TabPage == tabpSuccessors)
            {
                btnAcceptAll.Enabled = hasSuccesorDifferences;
            }
            ExternalLink sourceLink = getActiveExternalLink();
            if (sourceLink == null)
            {
                lblPathValue.Text = "";
                btnAccept.Enabled = false;
                btnBrowse.Enabled = false;
                return;
            }
            btnAccept.Enabled = true;
            btnBrowse.Enabled = true;
            lblPathValue.Text = TruncatePath(sourceLink.LocalTask.ExternalProjectPath, 100);
        }

        /// <summary>
        /// Shared by both lists. It reads FocusedItem rather than the event's item, copies the Task
        /// column of that row into the text box above the list, then applies the same
        /// link-dependent button and path updates as the tab handler.
        /// </summary>
        private void listView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (sender is ListView)
            {
                ListView source = sender as ListView;

                ListViewItem listItem = source.FocusedItem;
                if (listItem == null)
                {
                    return;
                }
                if (source == listViewPredecessors)
                {
                    tbCellContentPredecessors.Text = listItem.SubItems[1].Text;
                }
                if (source == listViewSuccessors)
                {
                    tbCellContentSuccessors.Text = listItem.SubItems[1].Text;
                }
                
                ExternalLink sourceLink = getActiveExternalLink();
                if (sourceLink == null)
                {
                    lblPathValue.Text = "";
                    btnAccept.Enabled = false;
                    btnBrowse.Enabled = false;
                    return;
                }
                btnAccept.Enabled = true;
                btnBrowse.Enabled = true;
                lblPathValue.Text = TruncatePath(sourceLink.LocalTask.ExternalProjectPath, 100);
           }
        }

        /// <summary>
        /// Lets the user pick an .mpp file; on OK the differences are recomputed with the link's
        /// current external project path and the chosen file, and both lists are rebuilt.
        /// Cancelling leaves everything unchanged.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            ExternalLink sourceLink = getActiveExternalLink();
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = "Browse";
            openFileDialog1.Filter = "Project files (*.mpp)|*.mpp";
            openFileDialog1.FileName = "";
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.CheckPathExists = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                mppFile.ReComputeExternalDifferences(sourceLink.LocalTask.ExternalProjectPath, openFileDialog1.FileName);
                ReProcessDifferences(mppFile);
            }
            openFileDialog1.Dispose();
        }

        /// <summary>
        /// Applies the translated texts only when Global.lang is set; otherwise the English texts
        /// from InitializeComponent and the field initializers stay. Column headers get a leading
        /// space.
        /// </summary>
        private void SetLanguage()
        {
            if (Global.lang != null)
            {
                this.Text = Global.lang.HPVDictionary["kFRMExternalLinks"].ToString();
                this.tabpPredecessors.Text = Global.lang.HPVDictionary["kFRMExternalLinks_PredecessorsTab"].ToString();
                this.tabpSuccessors.Text = Global.lang.HPVDictionary["kFRMExternalLinks_SuccessorsTab"].ToString();
                this.btnAccept.Text = Global.lang.HPVDictionary["kFRMExternalLinks_Accept"].ToString();
                this.btnAcceptAll.Text = Global.lang.HPVDictionary["kFRMExternalLinks_All"].ToString();
                this.btnBrowse.Text = Global.lang.HPVDictionary["kFRMExternalLinks_Browse"].ToString();
                this.btnClose.Text = Global.lang.HPVDictionary["kFile_Close"].ToString();
                this.lblPathLabel.Text = Global.lang.HPVDictionary["kFRMExternalLinks_Path"].ToString();
                mID = " " + Global.lang.HPVDictionary["TASK_ID"].ToString();
                mTask = " " + Global.lang.HPVDictionary["kFRMTableMore_Task"].ToString();
                mType = " " + Global.lang.HPVDictionary["TASK_TYPE"].ToString();
                mDate = " " + Global.lang.HPVDictionary["kFRMODBC_DSA_Drivers_Date"].ToString();
                mCompleted = " " + Global.lang.HPVDictionary["kFRMExternalLinks_Completed"].ToString();
                mDifferences = " " + Global.lang.HPVDictionary["kFRMExternalLinks_Differences"].ToString();
            }
        }

        /// <summary>
        /// Shortens a path for the path label. Null gives an empty string, a path within charlimit
        /// is returned unchanged, and a file name alone longer than charlimit is returned on its
        /// own.
        /// </summary>
        private string TruncatePath(string filename, int charlimit)
        {
        	if (filename == null)
        	{
        		return "";
        	}
            string truncatedFilename = filename;
            if (filename.Length > charlimit)
            {
            	FileInfo fi = new FileInfo(filename);
                if (fi.Name.Length > charlimit)
                {
                    truncatedFilename = fi.Name;
                }
                else
                {
                    // Keeps the first three characters, adds "...\" and then prepends parent
                    // directories, deepest first, while they fit. With "C:\a\bb\ccc\file.mpp" and
                    // a limit of 19: prefix "C:\...\" (7) plus "file.mpp" (8) starts i at 15;
                    // "ccc" fits since 15+3 < 19, raising i to 19; "bb" does not, giving
                    // "C:\...\ccc\file.mpp".
                    truncatedFilename = fi.FullName.Substring(0, 3) + "...\\";
                    DirectoryInfo tmp = fi.Directory;
                    List<string> filePath = new List<string>();
                    // Each added directory costs its name plus one separator; the walk stops at
                    // the root (no Parent), so the root is never added again after the
                    // three-character prefix.
                    for (int i = truncatedFilename.Length + fi.Name.Length; tmp.Parent != null && i + tmp.Name.Length < charlimit; i += tmp.Name.Length + 1, tmp = tmp.Parent)
                    {
                        filePath.Add(tmp.Name);
                    }
                    // Directories were gathered walking upward, so they are reversed into top-down
                    // order before being joined.
                    filePath.Reverse();
                    foreach (string dirPath in filePath)
                    {
                        truncatedFilename += dirPath + "\\";
                    }
                    truncatedFilename += fi.Name;
                }
            }
            return truncatedFilename;
        }
    }
}
