/*
 * Collects task search options for a ScreenControl and asks that view to find the next match. The
 * constructor has the view set up its search state, and the Load handler fills the combos and
 * copies that state into the controls. Each Find Next click writes the controls back into
 * activeView.FindTasks_status and then calls FindTasks_FindNext. When no further match is
 * reported, the index is reset to the start or the end, so the next click wraps around. The search
 * text is held on the status type itself rather than on the view, so it carries over to every
 * view.
 */
#region NAMESPACES.
using System;
using System.Drawing;
using System.Windows.Forms;

using Velvario.HPV_Solo.Screens;

using Velvario.HPV_Solo.Screens.Common;



#endregion

namespace Velvario.HPV_Solo.Forms 
{
    public class FindTask : System.Windows.Forms.Form
    {
        #region INNER CLASSES
        public enum ETaskColumnsToSearchInto
        {
            ID = 23,
            Name = 14,
            Notes = 94,
            ResourceNames = 49
        }
        #endregion
        #region WINDOWS DESIGNER ELEMENTS
        private System.Windows.Forms.TextBox txtFindWhat;
        private System.Windows.Forms.Label lblFindWhat;
        private System.Windows.Forms.Label lblLook;
        private System.Windows.Forms.ComboBox cboField;
        private System.Windows.Forms.Label lblTest;
        private System.Windows.Forms.ComboBox cboTest;
        private System.Windows.Forms.ComboBox cboSearch;
        private System.Windows.Forms.CheckBox chkMatchCase;
        private System.Windows.Forms.Button cmdFind;
        private System.Windows.Forms.Button cmdClose;
        private System.Windows.Forms.Label lblSearch;
        private System.ComponentModel.Container components = null;
        #endregion
        #region MEMBER VARIABLES
        private int FindPos = 0;
        private bool SearchUp = false;
        private int VisibleCount = 0;
        private ScreenControl activeView = null;
		/// <summary>
		/// End-of-search message shown when FindTasks_FindNext returns false; SetLanguage replaces
		/// it with the dictionary text unless the language is English.
		/// </summary>
		private string mMessage		= "Velvario Project Viewer has reached the end of the field.";
        #endregion
        public FindTask(ScreenControl activeView)
        {
            InitializeComponent();

            this.activeView = activeView;
            // Runs before the Load handler, which reads activeView.FindTasks_status to fill the
            // controls.
            activeView.FindTasks_Initiate();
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
			this.txtFindWhat = new System.Windows.Forms.TextBox();
			this.lblFindWhat = new System.Windows.Forms.Label();
			this.lblLook = new System.Windows.Forms.Label();
			this.cboField = new System.Windows.Forms.ComboBox();
			this.lblTest = new System.Windows.Forms.Label();
			this.cboTest = new System.Windows.Forms.ComboBox();
			this.lblSearch = new System.Windows.Forms.Label();
			this.cboSearch = new System.Windows.Forms.ComboBox();
			this.chkMatchCase = new System.Windows.Forms.CheckBox();
			this.cmdFind = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtFindWhat
			// 
			this.txtFindWhat.Location = new System.Drawing.Point(102, 14);
			this.txtFindWhat.Name = "txtFindWhat";
			this.txtFindWhat.Size = new System.Drawing.Size(432, 20);
			this.txtFindWhat.TabIndex = 0;
			this.txtFindWhat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFindWhat_KeyPress);
			this.txtFindWhat.TextChanged += new System.EventHandler(this.txtFindWhat_TextChanged);
			// 
			// lblFindWhat
			// 
			this.lblFindWhat.Location = new System.Drawing.Point(8, 14);
			this.lblFindWhat.Name = "lblFindWhat";
			this.lblFindWhat.Size = new System.Drawing.Size(88, 18);
			this.lblFindWhat.TabIndex = 1;
			this.lblFindWhat.Text = "Find What:";
			this.lblFindWhat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLook
			// 
			this.lblLook.Location = new System.Drawing.Point(8, 60);
			this.lblLook.Name = "lblLook";
			this.lblLook.Size = new System.Drawing.Size(112, 16);
			this.lblLook.TabIndex = 2;
			this.lblLook.Text = "Look in field:";
			this.lblLook.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboField
			// 
			this.cboField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboField.Location = new System.Drawing.Point(102, 57);
			this.cboField.Name = "cboField";
			this.cboField.Size = new System.Drawing.Size(218, 22);
			this.cboField.Sorted = true;
			this.cboField.TabIndex = 3;
			// 
			// lblTest
			// 
			this.lblTest.Location = new System.Drawing.Point(326, 60);
			this.lblTest.Name = "lblTest";
			this.lblTest.Size = new System.Drawing.Size(80, 16);
			this.lblTest.TabIndex = 4;
			this.lblTest.Text = "Text:";
			this.lblTest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboTest
			// 
			this.cboTest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTest.Location = new System.Drawing.Point(390, 57);
			this.cboTest.Name = "cboTest";
			this.cboTest.Size = new System.Drawing.Size(144, 22);
			this.cboTest.TabIndex = 5;
			// 
			// lblSearch
			// 
			this.lblSearch.Location = new System.Drawing.Point(8, 92);
			this.lblSearch.Name = "lblSearch";
			this.lblSearch.Size = new System.Drawing.Size(112, 16);
			this.lblSearch.TabIndex = 6;
			this.lblSearch.Text = "Search:";
			this.lblSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboSearch
			// 
			this.cboSearch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSearch.Location = new System.Drawing.Point(102, 89);
			this.cboSearch.Name = "cboSearch";
			this.cboSearch.Size = new System.Drawing.Size(157, 22);
			this.cboSearch.TabIndex = 7;
			// 
			// chkMatchCase
			// 
			this.chkMatchCase.Location = new System.Drawing.Point(279, 92);
			this.chkMatchCase.Name = "chkMatchCase";
			this.chkMatchCase.Size = new System.Drawing.Size(192, 16);
			this.chkMatchCase.TabIndex = 8;
			this.chkMatchCase.Text = "Match Case";
			// 
			// cmdFind
			// 
			this.cmdFind.Location = new System.Drawing.Point(312, 117);
			this.cmdFind.Name = "cmdFind";
			this.cmdFind.Size = new System.Drawing.Size(112, 24);
			this.cmdFind.TabIndex = 9;
			this.cmdFind.Text = "Find Next";
			this.cmdFind.Click += new System.EventHandler(this.cmdFind_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.CausesValidation = false;
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Location = new System.Drawing.Point(430, 117);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(104, 24);
			this.cmdClose.TabIndex = 10;
			this.cmdClose.Text = "Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// FindTask
			// 
			this.AcceptButton = this.cmdFind;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(546, 143);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.cmdFind);
			this.Controls.Add(this.chkMatchCase);
			this.Controls.Add(this.cboSearch);
			this.Controls.Add(this.lblSearch);
			this.Controls.Add(this.cboTest);
			this.Controls.Add(this.lblTest);
			this.Controls.Add(this.cboField);
			this.Controls.Add(this.lblLook);
			this.Controls.Add(this.lblFindWhat);
			this.Controls.Add(this.txtFindWhat);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindTask";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Find Task";
			this.Load += new System.EventHandler(this.FindTask_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion

        #region WINDOW's EVENTS
        /// <summary>
        /// default for form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FindTask_Load(object sender, System.EventArgs e)
        {
            // Start disabled; assigning txtFindWhat.Text further down raises TextChanged, which
            // re-enables the button only when the remembered search text is not empty.
            cmdFind.Enabled = false;
            // Get the fields to search.
			cboField.Items.AddRange(Global.TaskFields.ToArray());

            // Set the combos
			cboField.SelectedItem = 
				TColumn.mColumnTitles.TASK_COLUMNS[activeView.FindTasks_status.FieldType];
            cboTest.Items.Add("equals");
            cboTest.Items.Add("does not equal");
            cboTest.Items.Add("contains");
            cboTest.Items.Add("does not contain");
			// The index comes straight from the enum value, so the four items must stay in the
			// order of the enum's numeric values; the same holds for Down/Up below.
			cboTest.SelectedIndex = (int) activeView.FindTasks_status.TestToPerform;

            cboSearch.Items.Add("Down");
            cboSearch.Items.Add("Up");
			cboSearch.SelectedIndex = (int)activeView.FindTasks_status.Direction;

            // FindWhat is reached through the type name, so it is a static member shared by every
            // view, unlike the per-view settings around it.
            txtFindWhat.Text = ScreenControl.FindTasks_Status.FindWhat;
			chkMatchCase.Checked = activeView.FindTasks_status.MatchCase;

            // Must follow the Items.Add calls, because SetLanguage overwrites combo items by index
            // and would go out of range on empty lists.
            SetLanguage(false);
        }

        #endregion
        #region FUNCTION
        private void cmdClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Find the next string that matches requirments about the search.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdFind_Click(object sender, System.EventArgs e)
        {
            #region REFRESH SETTINGS
            // Refresh settings
            activeView.FindTasks_status.MatchCase = chkMatchCase.Checked;
			activeView.FindTasks_status.Direction =
				(ScreenControl.FindTasks_Status.EDirection) cboSearch.SelectedIndex;
			activeView.FindTasks_status.TestToPerform = 
				(ScreenControl.FindTasks_Status.ETestToPerform) cboTest.SelectedIndex;
			// FindWhat is the shared static text; an empty value cannot reach here through the
			// button, because the button is disabled while the box is empty.
			ScreenControl.FindTasks_Status.FindWhat = txtFindWhat.Text;

			// Get the field 
			string SelectedItem = (string) cboField.SelectedItem;
			// Maps the selected column title back to its column index by scanning the title table,
			// skipping null keys. If no title matches, FieldType keeps its previous value; if
			// several match, the last one wins.
			for(int Field = 0;Field < TColumn.mColumnTitles.TASK_COLUMNS_KEYS.Length;Field ++ )
			{
				if(TColumn.mColumnTitles.TASK_COLUMNS_KEYS[Field] != null &&
					TColumn.mColumnTitles.TASK_COLUMNS[Field] == SelectedItem) {
					activeView.FindTasks_status.FieldType = Field; } }
            #endregion

            // Now that these settings are filled, process.
            if (!activeView.FindTasks_FindNext())
            {
					// Reached when FindTasks_FindNext finds nothing more in the chosen direction.
					// The index is reset to 0 for Down or to MaximumIndex for Up, so the next
					// click starts over from the opposite end.
					MessageBox.Show(this, mMessage, "Velvario Project Viewer",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                
				if (activeView.FindTasks_status.Direction == ScreenControl.FindTasks_Status.EDirection.DOWN)
                {
                    activeView.FindTasks_status.Index = 0;    
                }
                else
                {
                    activeView.FindTasks_status.Index =
						activeView.FindTasks_status.MaximumIndex;
                }
            }
        }
        private void cboSearch_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        
        }
        private void txtFindWhat_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter in the text box runs the same path as the button; the null arguments are fine
            // because cmdFind_Click does not read them.
            if (e.KeyChar == (char)13) // return key.
            {
                cmdFind.Focus();
                cmdFind_Click(null, null);
            }
        }
        private void txtFindWhat_TextChanged(object sender, System.EventArgs e)
        {
            // Keeps Find Next enabled only while there is text to search for, and touches Enabled
            // only when its state actually changes.
            if (txtFindWhat.Text == "")
            {
                if(cmdFind.Enabled) {
                    cmdFind.Enabled = false; }}
            else {
                if(!cmdFind.Enabled) {
                    cmdFind.Enabled = true; }}
        }
        #endregion
        #region LANGUAGE
        public void SetLanguage(bool ByPass)
        {
            // Unless ByPass is true, English keeps the designer's texts. Any other language
            // replaces every caption, and the combo items by index, from the dictionary.
            if(!ByPass && Global.Language == "En") return;
            {
                this.Text = Global.lang.HPVDictionary["kFRMFindTask"].ToString();
                lblFindWhat.Text = Global.lang.HPVDictionary["kFRMFindTask_FindWhat"].ToString();
                lblLook.Text = Global.lang.HPVDictionary["kFRMFindTask_LookInField"].ToString();
                lblTest.Text = Global.lang.HPVDictionary["kFRMFindTask_Test"].ToString();
                cboTest.Items[0] = Global.lang.HPVDictionary["kFRMFindTask_Test_Equals"].ToString();
                cboTest.Items[1] = Global.lang.HPVDictionary["kFRMFindTask_Test_NotEqual"].ToString();
                cboTest.Items[2] = Global.lang.HPVDictionary["kFRMFindTask_Test_Contains"].ToString();
                cboTest.Items[3] = Global.lang.HPVDictionary["kFRMFindTask_Test_NotContain"].ToString();
                lblSearch.Text = Global.lang.HPVDictionary["kFRMFindTask_Search"].ToString();
                cboSearch.Items[0] = Global.lang.HPVDictionary["kFRMFindTask_Search_Down"].ToString();
                cboSearch.Items[1] = Global.lang.HPVDictionary["kFRMFindTask_Search_Up"].ToString();
                chkMatchCase.Text = Global.lang.HPVDictionary["kFRMFindTask_MatchCase"].ToString();
                cmdFind.Text = Global.lang.HPVDictionary["kFRMFindTask_Find"].ToString();
                cmdClose.Text = Global.lang.HPVDictionary["kCancel"].ToString();
                // Also localizes the end-of-search message used by cmdFind_Click.
                mMessage = Global.lang.HPVDictionary["kFRMFindTask_Message1"].ToString();
            }
        }
        #endregion
    }
}
