/*
 * Shows a read-only, tabbed dialog that describes one scheduling task: its general figures,
 * predecessor links, resource assignments, advanced settings, notes and custom fields. The
 * constructor first builds the columns of the three grids from localized captions. It then fills
 * those grids from the task and from the open project file in Global.app.mFile, and copies the
 * task's single values into text boxes and checkboxes. For a subproject task, ChangeAdvanced
 * reshapes the Advanced tab, and SetLanguage runs last to replace the designer's English captions.
 * InitializeComponent must run before all of this, because every later step writes into the
 * controls it creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Summary description for TaskInfo.
	/// </summary>
	public class TaskInfo : System.Windows.Forms.Form
	{
		/// <summary>
		/// Released in Dispose when it is not null.
		/// </summary>
		private readonly System.ComponentModel.Container components;
		/// <summary>
		/// The letter after the control-type prefix names the tab that holds the control: G is
		/// General, P Predecessors, R Resources, A Advanced, N Notes and C Custom fields; label5 is
		/// the Name caption on Resources.
		/// </summary>
		private System.Windows.Forms.TabPage tabAdvanced;
        private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button buttonAClose;
		private System.Windows.Forms.Button buttonCClose;
		private System.Windows.Forms.Button buttonGClose;
		private System.Windows.Forms.Button buttonNClose;
		private System.Windows.Forms.Button buttonPClose;
		private System.Windows.Forms.Button buttonRClose;
		/// <summary>
		/// InitializeComponent disables these checkboxes, so they only reflect task flags and
		/// cannot be toggled.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxAMilestone;
		private System.Windows.Forms.CheckBox checkBoxGHideBar;
		private System.Windows.Forms.CheckBox checkBoxGRollUp;
		/// <summary>
		/// Each grid gets its header, columns, row settings and Items in the constructor, not in
		/// InitializeComponent.
		/// </summary>
		private Velvario.HPV_Solo.Sources.Controls.GridPanel grdCustom;
		private Velvario.HPV_Solo.Sources.Controls.GridPanel grdPredecesor;
		private Velvario.HPV_Solo.Sources.Controls.GridPanel grdResource;
		/// <summary>
		/// These group boxes have no caption and are 8 pixels tall, so each one is drawn as a
		/// horizontal divider between sections.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBoxALineConstraint;
		private System.Windows.Forms.GroupBox groupBoxALineConstraintTask;
		private System.Windows.Forms.GroupBox groupBoxALineTask;
		private System.Windows.Forms.GroupBox groupBoxGLineDates;
		private System.Windows.Forms.GroupBox groupBoxLineCheck;
		private System.Windows.Forms.Label labeGDates;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelCDuration;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label labelCName;
		private System.Windows.Forms.Label labelACalendar;
		private System.Windows.Forms.Label labelAConstrainTask;
		private System.Windows.Forms.Label labelAConstraintDate;
		private System.Windows.Forms.Label labelAConstraintType;
		private System.Windows.Forms.Label labelADeadline;
		private System.Windows.Forms.Label labelADuration;
		private System.Windows.Forms.Label labelAlName;
		private System.Windows.Forms.Label labelAMilestone;
		private System.Windows.Forms.Label labelATaskType;
		private System.Windows.Forms.Label labelAWBSCode;
		private System.Windows.Forms.Label labelC;
		private System.Windows.Forms.Label labelGDuration;
		private System.Windows.Forms.Label labelGFinish;
		private System.Windows.Forms.Label labelGHide;
		private System.Windows.Forms.Label labelGName;
		private System.Windows.Forms.Label labelGPercentComplete;
		private System.Windows.Forms.Label labelGPriority;
		private System.Windows.Forms.Label labelGRollUp;
		private System.Windows.Forms.Label labelGStart;
		private System.Windows.Forms.Label labelNDuration;
		private System.Windows.Forms.Label labelNName;
		private System.Windows.Forms.Label labelNNote;
		private System.Windows.Forms.Label labelP;
		private System.Windows.Forms.Label labelPDuration;
		private System.Windows.Forms.Label labelPName;
		private System.Windows.Forms.Label labelR;
		private System.Windows.Forms.Label labelRDuration;
		private System.Windows.Forms.TabPage tabGeneral;

		private System.Windows.Forms.TabPage tabPredecessors;
		private System.Windows.Forms.TabPage tabResources;
		private System.Windows.Forms.TabPage tabNotes;
		private System.Windows.Forms.TabPage tabCustomFields;
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.RichTextBox richTextBoxNNote;
		private System.Windows.Forms.TabControl TabControl;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		/// <summary>
		/// InitializeComponent marks every text box ReadOnly; the constructor is the only code
		/// shown that writes their Text.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxACalendar;
		private System.Windows.Forms.TextBox textBoxAConstraintDate;
		private System.Windows.Forms.TextBox textBoxAConstraintType;
		private System.Windows.Forms.TextBox textBoxADeadline;
		private System.Windows.Forms.TextBox textBoxADuration;
		private System.Windows.Forms.TextBox textBoxAName;
		private System.Windows.Forms.TextBox textBoxATaskType;
		private System.Windows.Forms.TextBox textBoxAWBSCode;
		private System.Windows.Forms.TextBox textBoxCDuration;
		private System.Windows.Forms.TextBox textBoxCName;
		private System.Windows.Forms.TextBox textBoxGDuration;
		private System.Windows.Forms.TextBox textBoxGFinish;
		private System.Windows.Forms.TextBox textBoxGName;
		private System.Windows.Forms.TextBox textBoxGPercentComplete;
		private System.Windows.Forms.TextBox textBoxGPriority;
		private System.Windows.Forms.TextBox textBoxGStart;
		private System.Windows.Forms.TextBox textBoxNDuration;
		private System.Windows.Forms.TextBox textBoxNName;
		private System.Windows.Forms.TextBox textBoxPDuration;
		private System.Windows.Forms.TextBox textBoxPName;
		private System.Windows.Forms.TextBox textBoxRDuration;
		private System.Windows.Forms.TextBox textBoxRName;

        //=======================================================================
        //=======================================================================
        public TaskInfo(Velvario.HPV7.Mpp.Task mTask) : this(mTask, TaskInfoEnum.General)
        {
        }
        //=======================================================================
        //=======================================================================
        public TaskInfo(Velvario.HPV7.Mpp.Task mTask, TaskInfoEnum mDefaultTabActive)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();


            // Each line swaps in its page only when the enum matches and otherwise keeps the
            // current page, so at most one line takes effect. For example, Resources leaves the
            // first two lines unchanged, sets tabResources, and the last three keep it. A value
            // matching none of the six keeps the designer's SelectedIndex 0, the General page.
            TabControl.SelectedTab = mDefaultTabActive ==TaskInfoEnum.General       ?tabGeneral      :TabControl.SelectedTab;
            TabControl.SelectedTab = mDefaultTabActive ==TaskInfoEnum.Predecessors  ?tabPredecessors :TabControl.SelectedTab;
            TabControl.SelectedTab = mDefaultTabActive ==TaskInfoEnum.Resources     ?tabResources    :TabControl.SelectedTab;
            TabControl.SelectedTab = mDefaultTabActive ==TaskInfoEnum.Advanced      ?tabAdvanced     :TabControl.SelectedTab;
            TabControl.SelectedTab = mDefaultTabActive ==TaskInfoEnum.Notes         ?tabNotes        :TabControl.SelectedTab;
            TabControl.SelectedTab = mDefaultTabActive ==TaskInfoEnum.CustomFields  ?tabCustomFields :TabControl.SelectedTab;

			// Custom
            grdCustom.ShowBackGround = true;
            grdCustom.ItemsAutoSize = true;
            //===========
			string Selection = "";
			// Column captions come from the language table; Selection is the empty caption of the
			// narrow first column.
			string id        = Global.app.Lang.ValueForKey("TASK_ID");
			string Name      = Global.app.Lang.ValueForKey("kTaskFieldColumn_Name");
			string Type      = Global.app.Lang.ValueForKey("kResourceFieldColumn_Type");
			string Lag       = Global.app.Lang.ValueForKey("kReports_Simple_Lag");

			grdPredecesor.Header = new Velvario.HPV_Solo.Sources.Controls.Header();
			// Widths 25+45+300+135+70 add up to 575 pixels, which fits inside the 593-pixel-wide
			// grid.
			grdPredecesor.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(25,  Selection));
			grdPredecesor.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(45,  id       ));
			grdPredecesor.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(300, Name     ));
			grdPredecesor.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(135, Type     ));
			grdPredecesor.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(70,  Lag      ));

			grdPredecesor.RowMaxCount = 500;
            grdPredecesor.VisibleRows = 11;

            //---
			PredecessorsTab  LInformations = new PredecessorsTab();
			PredecessorItem LItem;
			// Builds one PredecessorItem per relation, in the order mTask.Predecessors yields
			// them; a task without predecessors gets an empty grid.
			foreach (Velvario.HPV7.Mpp.MPPRelation LRelation in mTask.Predecessors)
			{
                LItem = new PredecessorItem(LRelation);
                LInformations.Add(LItem);
			}
			grdPredecesor.Items = LInformations;

			// Resource
            //===========
            string Assign = "";
			// Reassigning Name does not change the predecessor column built above, because that
			// column already received the earlier string.
			Name          = Global.app.Lang.ValueForKey("kResourceFieldColumn_ResourceName");
			string Owner  = Global.app.Lang.ValueForKey("kTaskInfo_AssignmentOwner");
			string Units  = Global.app.Lang.ValueForKey("kReports_Simple_Units");
			string Cost   = Global.app.Lang.ValueForKey("TASK_COST");

			grdResource.Header = new Velvario.HPV_Solo.Sources.Controls.Header();
			// Widths 25+215+119+108+108 also add up to 575 pixels, matching the predecessor grid.
			grdResource.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(25,  Assign));
			grdResource.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(215, Name  ));
			grdResource.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(119, Owner ));
			grdResource.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(108, Units ));
			grdResource.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(108, Cost  ));

			grdResource.RowMaxCount = 500;
            grdResource.VisibleRows = 11;

            //---
			ResourcesTab  LResources = new ResourcesTab();
			ResourceItem LResource;
			// Builds one ResourceItem per assignment of this task, in collection order.
			foreach (Velvario.HPV7.Mpp.ResourceAssignment LAssignment in mTask.ResourceAssignments)
			{
                LResource = new ResourceItem(LAssignment);
                LResources.Add(LResource);
			}
			grdResource.Items = LResources;

			// Custom
            //===========
			string Field = "";
			string nameField  = Global.app.Lang.ValueForKey("kTaskInfo_CustomFieldName");
			string valueField = Global.app.Lang.ValueForKey("kTaskInfo_Value");

			grdCustom.Header = new Velvario.HPV_Solo.Sources.Controls.Header();
			grdCustom.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(0,   Field));
			grdCustom.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(360, nameField));
			grdCustom.AddColumn(new Velvario.HPV_Solo.Sources.Controls.GridColumn(215, valueField));

			grdCustom.RowMaxCount = 0;
            grdCustom.VisibleRows = 11;

			//---
			CustomTab  LCustom = new CustomTab();
			CustomItem LCustomItem;

			// Only task columns that have custom data and whose ID differs from their UID become
			// rows. Each value is this task's field text, formatted with the file's default date
			// view and Global.app.Lang.
			foreach (Velvario.HPV7.Mpp.ColumnTitle LColumn in Global.app.mFile.ColumnsTaskTitle)
			{
				if(LColumn.HasCustom && LColumn.ID!=LColumn.UID)
				{
					string FieldName = LColumn.DisplayName;
					string Value     = mTask.GetTaskFieldText(LColumn.ID, Global.app.mFile.OptionsViewDate.Default, Global.app.Lang);
					//--
					LCustomItem = new CustomItem(LColumn.ID, "", FieldName, Value);
					LCustom.Add(LCustomItem);
				}
			}

			// The WBS row appears only when the file's WBS code table has rows. It passes
			// Int32.MaxValue where the column rows pass their column ID.
			if(Global.app.mFile.WBS_Code.Rows.Count>0)
			{
				LCustomItem = new CustomItem(Int32.MaxValue, "", Global.app.Lang.ValueForKey("TASK_WBS"), mTask.WBS);
				LCustom.Add(LCustomItem);
			}
			// Sorting happens after the WBS row is added, so CustomItemComparer orders that row
			// together with the column rows.
			LCustom.Sort(new CustomItemComparer());
			//---
			grdCustom.Items = LCustom;

            // The grids are already filled from the task's collections at this point. The early
            // return also skips ChangeAdvanced and SetLanguage, so a null task leaves the
            // designer's English captions in place.
            if (mTask.IsNull)
                return;

            // Every tab repeats the task name and duration in its own header boxes, so chained
            // assignments write the same value into all six.
            textBoxCName.Text            =
            textBoxRName.Text            =
            textBoxPName.Text            =
            textBoxGName.Text            =
            textBoxAName.Text            =
            textBoxNName.Text            = mTask.Name;
            textBoxCDuration.Text        =
            textBoxRDuration.Text        =
            textBoxPDuration.Text        =
            textBoxGDuration.Text        =
            textBoxADuration.Text        =
            textBoxNDuration.Text        = mTask.Duration.ToString(Global.lang);
            // Percent complete, priority, start, finish, deadline and constraint date use plain
            // ToString, while duration, constraint type and task type are formatted through
            // Global.lang.
            textBoxGPercentComplete.Text = mTask.PercentComplete.ToString();
            textBoxGPriority.Text        = mTask.Priority.ToString();
            textBoxGStart.Text           = mTask.Start.ToString();
            textBoxGFinish.Text          = mTask.Finish.ToString();
            checkBoxGHideBar.Checked     = mTask.HideBar.Bool;
            checkBoxGRollUp.Checked      = mTask.Rollup.Bool;
            textBoxADeadline.Text        = mTask.Deadline.ToString();
            textBoxAConstraintType.Text  = mTask.ConstraintType.ToString(Global.lang);
            textBoxAConstraintDate.Text  = mTask.ConstraintDate.ToString();
            textBoxATaskType.Text        = mTask.Type.ToString(Global.lang);
            // A task without its own calendar shows the localized "none" caption instead of a
            // name.
            textBoxACalendar.Text        = (mTask.TaskCalendar != null) ? mTask.TaskCalendar.Name : Global.lang.ValueForKey("kcalendar_none");
            textBoxAWBSCode.Text         = mTask.WBS;
            checkBoxAMilestone.Checked   = mTask.Milestone.Bool;
            // Assigned through Rtf, so Notes is read as RTF markup and its formatting is kept in
            // the read-only box.
            richTextBoxNNote.Rtf         = mTask.Notes;

            //---
            if(mTask.IsSubproject)
            {
                // For a subproject, the Advanced tab shows the linked file in place of the task's
                // constraint details.
                ChangeAdvanced(mTask.SubprojectFile);
            }

            //---
            SetLanguage(false);
		}
        //=======================================================================
        //=======================================================================
        private void ChangeAdvanced(string name)
        {
            // These captions are hard-coded English. The constructor calls SetLanguage(false)
            // afterwards, and when Global.Language is not "En" it overwrites both with the
            // kFRMTaskInfo_Adv_Constr and kFRMTaskInfo_Adv_Deadline texts.
            labelAConstrainTask.Text =  "Source Project"; 
            labelADeadline.Text      =  "Link to project:";
            // Widens the label from 96 to 121 pixels and the box from 136 to 286 pixels, so the
            // longer caption and the file path fit.
            labelADeadline.Width    += 25;
            textBoxADeadline.Width  += 150;
            textBoxADeadline.Text    =  name;
	        // Hides the constraint, task type, WBS, milestone and calendar rows. Name, duration,
	        // the section caption and the repurposed deadline row stay visible.
	        groupBoxALineConstraint.Visible = false;
	        labelAConstraintType.Visible    = false;
	        textBoxAConstraintType.Visible  = false;
	        labelAConstraintDate.Visible    = false;
	        textBoxAConstraintDate.Visible  = false;
	        labelATaskType.Visible          = false;
	        textBoxATaskType.Visible        = false;
	        labelAWBSCode.Visible           = false;
	        textBoxAWBSCode.Visible         = false;
	        labelAMilestone.Visible         = false;
	        checkBoxAMilestone.Visible      = false;
	        groupBoxALineTask.Visible       = false;
	        labelACalendar.Visible          = false;
	        textBoxACalendar.Visible        = false;

        }

		/// <summary>
		/// Replaces the designer's English texts with values from Global.lang. Passing true forces
		/// this; with false it happens only when Global.Language is not "En". For example, Language
		/// "En" with ByPass false changes nothing.
		/// </summary>
		public void SetLanguage(bool ByPass)
		{
			if(ByPass || (!ByPass && Global.Language != "En"))
			{
				// Sets the dialog's title bar.
				this.Text					= Global.lang.ValueForKey("kFRMTaskInfo");
				TabControl.Text				= Global.lang.ValueForKey("kFRMTaskInfo_Name");

				// All six Name labels share one key, as do the six Duration labels below.
				labelGName.Text				= Global.lang.ValueForKey("kFRMTaskInfo_Name");
				labelPName.Text				= Global.lang.ValueForKey("kFRMTaskInfo_Name");
				label5.Text					= Global.lang.ValueForKey("kFRMTaskInfo_Name");
				labelAlName.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Name");
				labelNName.Text				= Global.lang.ValueForKey("kFRMTaskInfo_Name");
				labelCName.Text				= Global.lang.ValueForKey("kFRMTaskInfo_Name");

				labelGDuration.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Duration");
				labelPDuration.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Duration");
				labelRDuration.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Duration");
				labelADuration.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Duration");
				labelNDuration.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Duration");
				labelCDuration.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Duration");

				labelGStart.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Gen_Start");
				labelGFinish.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Gen_Finish");
				labeGDates.Text				= Global.lang.ValueForKey("kFRMTaskInfo_Gen_Dates");
				labelGPercentComplete.Text	= Global.lang.ValueForKey("kFRMTaskInfo_Gen_PercCompl");
				labelGPriority.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Gen_Priority");
				labelGHide.Text				= Global.lang.ValueForKey("kFRMTaskInfo_Gen_HideBar");
				labelGRollUp.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Gen_RollUp");

				labelAConstrainTask.Text	= Global.lang.ValueForKey("kFRMTaskInfo_Adv_Constr");
				labelADeadline.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Adv_Deadline");
				labelAConstraintType.Text	= Global.lang.ValueForKey("kFRMTaskInfo_Adv_ConstrType");
				labelAConstraintDate.Text	= Global.lang.ValueForKey("kFRMTaskInfo_Adv_ConstrDate");
				labelATaskType.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Adv_TaskType");
				labelAWBSCode.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Adv_WBS");
				labelAMilestone.Text		= Global.lang.ValueForKey("kFRMTaskInfo_Adv_Milestone");
				labelACalendar.Text			= Global.lang.ValueForKey("kFRMTaskInfo_Adv_Calendar");
									
				labelNNote.Text				= Global.lang.ValueForKey("kFRMTaskInfo_Notes_Notes");

				labelC.Text					= Global.lang.ValueForKey("kInfo_CustomFields");

				// Indices follow the order of Controls.Add in InitializeComponent: General,
				// Predecessors, Resources, Advanced, Notes, Custom fields. Reordering the pages
				// there would put these captions on the wrong tabs.
				TabControl.TabPages[0].Text	= Global.lang.ValueForKey("kFRMTaskInfo_Gen");
				TabControl.TabPages[1].Text	= Global.lang.ValueForKey("kFRMTaskInfo_Predecessors");
				TabControl.TabPages[2].Text	= Global.lang.ValueForKey("kFRMTaskInfo_Resources");
				TabControl.TabPages[3].Text	= Global.lang.ValueForKey("kFRMTaskInfo_Adv");
				TabControl.TabPages[4].Text	= Global.lang.ValueForKey("kFRMTaskInfo_Notes");
				TabControl.TabPages[5].Text	= Global.lang.ValueForKey("kInfo_CustomFields");


				// Each tab has its own close button; all of them take the kFile_Close caption and
				// return DialogResult.OK.
				buttonAClose.Text			= Global.lang.ValueForKey("kFile_Close");
				buttonPClose.Text			= Global.lang.ValueForKey("kFile_Close");
				buttonRClose.Text			= Global.lang.ValueForKey("kFile_Close");
				buttonAClose.Text			= Global.lang.ValueForKey("kFile_Close");
				buttonGClose.Text			= Global.lang.ValueForKey("kFile_Close");
				buttonNClose.Text			= Global.lang.ValueForKey("kFile_Close");
				buttonCClose.Text			= Global.lang.ValueForKey("kFile_Close");
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base Form dispose runs in both cases and releases the controls and the window
			// handle.
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grdPredecesor = new Velvario.HPV_Solo.Sources.Controls.GridPanel();
			this.grdResource = new Velvario.HPV_Solo.Sources.Controls.GridPanel();
			this.grdCustom = new Velvario.HPV_Solo.Sources.Controls.GridPanel();
			this.TabControl = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.labeGDates = new System.Windows.Forms.Label();
			this.labelGRollUp = new System.Windows.Forms.Label();
			this.labelGHide = new System.Windows.Forms.Label();
			this.buttonGClose = new System.Windows.Forms.Button();
			this.groupBoxLineCheck = new System.Windows.Forms.GroupBox();
			this.groupBoxGLineDates = new System.Windows.Forms.GroupBox();
			this.checkBoxGRollUp = new System.Windows.Forms.CheckBox();
			this.checkBoxGHideBar = new System.Windows.Forms.CheckBox();
			this.textBoxGDuration = new System.Windows.Forms.TextBox();
			this.labelGDuration = new System.Windows.Forms.Label();
			this.textBoxGPercentComplete = new System.Windows.Forms.TextBox();
			this.labelGPercentComplete = new System.Windows.Forms.Label();
			this.textBoxGPriority = new System.Windows.Forms.TextBox();
			this.labelGPriority = new System.Windows.Forms.Label();
			this.textBoxGFinish = new System.Windows.Forms.TextBox();
			this.labelGFinish = new System.Windows.Forms.Label();
			this.textBoxGStart = new System.Windows.Forms.TextBox();
			this.labelGStart = new System.Windows.Forms.Label();
			this.textBoxGName = new System.Windows.Forms.TextBox();
			this.labelGName = new System.Windows.Forms.Label();
			this.tabPredecessors = new System.Windows.Forms.TabPage();
			this.labelP = new System.Windows.Forms.Label();
			this.buttonPClose = new System.Windows.Forms.Button();
			this.textBoxPDuration = new System.Windows.Forms.TextBox();
			this.labelPDuration = new System.Windows.Forms.Label();
			this.textBoxPName = new System.Windows.Forms.TextBox();
			this.labelPName = new System.Windows.Forms.Label();
			this.tabResources = new System.Windows.Forms.TabPage();
			this.labelR = new System.Windows.Forms.Label();
			this.buttonRClose = new System.Windows.Forms.Button();
			this.textBoxRDuration = new System.Windows.Forms.TextBox();
			this.labelRDuration = new System.Windows.Forms.Label();
			this.textBoxRName = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.tabAdvanced = new System.Windows.Forms.TabPage();
			this.labelAConstrainTask = new System.Windows.Forms.Label();
			this.labelACalendar = new System.Windows.Forms.Label();
			this.textBoxACalendar = new System.Windows.Forms.TextBox();
			this.labelAMilestone = new System.Windows.Forms.Label();
			this.buttonAClose = new System.Windows.Forms.Button();
			this.textBoxAWBSCode = new System.Windows.Forms.TextBox();
			this.labelAWBSCode = new System.Windows.Forms.Label();
			this.checkBoxAMilestone = new System.Windows.Forms.CheckBox();
			this.textBoxATaskType = new System.Windows.Forms.TextBox();
			this.labelATaskType = new System.Windows.Forms.Label();
			this.groupBoxALineConstraintTask = new System.Windows.Forms.GroupBox();
			this.groupBoxALineTask = new System.Windows.Forms.GroupBox();
			this.textBoxAConstraintDate = new System.Windows.Forms.TextBox();
			this.labelAConstraintDate = new System.Windows.Forms.Label();
			this.textBoxAConstraintType = new System.Windows.Forms.TextBox();
			this.labelAConstraintType = new System.Windows.Forms.Label();
			this.groupBoxALineConstraint = new System.Windows.Forms.GroupBox();
			this.textBoxADeadline = new System.Windows.Forms.TextBox();
			this.labelADeadline = new System.Windows.Forms.Label();
			this.textBoxADuration = new System.Windows.Forms.TextBox();
			this.labelADuration = new System.Windows.Forms.Label();
			this.textBoxAName = new System.Windows.Forms.TextBox();
			this.labelAlName = new System.Windows.Forms.Label();
			this.tabNotes = new System.Windows.Forms.TabPage();
			this.labelNNote = new System.Windows.Forms.Label();
			this.richTextBoxNNote = new System.Windows.Forms.RichTextBox();
			this.buttonNClose = new System.Windows.Forms.Button();
			this.textBoxNDuration = new System.Windows.Forms.TextBox();
			this.labelNDuration = new System.Windows.Forms.Label();
			this.textBoxNName = new System.Windows.Forms.TextBox();
			this.labelNName = new System.Windows.Forms.Label();
			this.tabCustomFields = new System.Windows.Forms.TabPage();
			this.labelC = new System.Windows.Forms.Label();
			this.buttonCClose = new System.Windows.Forms.Button();
			this.textBoxCDuration = new System.Windows.Forms.TextBox();
			this.labelCDuration = new System.Windows.Forms.Label();
			this.textBoxCName = new System.Windows.Forms.TextBox();
			this.labelCName = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.TabControl.SuspendLayout();
			this.tabPredecessors.SuspendLayout();
			this.tabResources.SuspendLayout();
			this.tabAdvanced.SuspendLayout();
			this.tabNotes.SuspendLayout();
			this.tabCustomFields.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			this.SuspendLayout();
			// 
			// grdPredecesor
			// 
			this.grdPredecesor.Header = null;
			this.grdPredecesor.Items = null;
			this.grdPredecesor.Location = new System.Drawing.Point(11, 65);
			this.grdPredecesor.Name = "grdPredecesor";
			this.grdPredecesor.RowMaxCount = 0;
			this.grdPredecesor.SelectedHeader = 1;
			this.grdPredecesor.SelectedIndex = 0;
			this.grdPredecesor.Size = new System.Drawing.Size(593, 216);
			this.grdPredecesor.TabIndex = 16;
			this.grdPredecesor.VisibleRows = 0;
			// 
			// grdResource
			// 
			this.grdResource.Header = null;
			this.grdResource.Items = null;
			this.grdResource.Location = new System.Drawing.Point(11, 65);
			this.grdResource.Name = "grdResource";
			this.grdResource.RowMaxCount = 0;
			this.grdResource.SelectedHeader = 1;
			this.grdResource.SelectedIndex = 0;
			this.grdResource.Size = new System.Drawing.Size(593, 216);
			this.grdResource.TabIndex = 20;
			this.grdResource.VisibleRows = 0;
			// 
			// grdCustom
			// 
			this.grdCustom.Header = null;
			this.grdCustom.Items = null;
			this.grdCustom.Location = new System.Drawing.Point(11, 65);
			this.grdCustom.Name = "grdCustom";
			this.grdCustom.RowMaxCount = 0;
			this.grdCustom.SelectedHeader = 1;
			this.grdCustom.SelectedIndex = 0;
			this.grdCustom.Size = new System.Drawing.Size(593, 216);
			this.grdCustom.TabIndex = 21;
			this.grdCustom.VisibleRows = 0;
			// 
			// TabControl
			// 
			this.TabControl.Controls.Add(this.tabGeneral);
			this.TabControl.Controls.Add(this.tabPredecessors);
			this.TabControl.Controls.Add(this.tabResources);
			this.TabControl.Controls.Add(this.tabAdvanced);
			this.TabControl.Controls.Add(this.tabNotes);
			this.TabControl.Controls.Add(this.tabCustomFields);
			this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabControl.Location = new System.Drawing.Point(0, 0);
			this.TabControl.Name = "TabControl";
			this.TabControl.SelectedIndex = 0;
			this.TabControl.Size = new System.Drawing.Size(622, 367);
			this.TabControl.TabIndex = 0;
			// 
			// tabGeneral
			// 
			this.tabGeneral.Controls.Add(this.labeGDates);
			this.tabGeneral.Controls.Add(this.labelGRollUp);
			this.tabGeneral.Controls.Add(this.labelGHide);
			this.tabGeneral.Controls.Add(this.buttonGClose);
			this.tabGeneral.Controls.Add(this.groupBoxLineCheck);
			this.tabGeneral.Controls.Add(this.groupBoxGLineDates);
			this.tabGeneral.Controls.Add(this.checkBoxGRollUp);
			this.tabGeneral.Controls.Add(this.checkBoxGHideBar);
			this.tabGeneral.Controls.Add(this.textBoxGDuration);
			this.tabGeneral.Controls.Add(this.labelGDuration);
			this.tabGeneral.Controls.Add(this.textBoxGPercentComplete);
			this.tabGeneral.Controls.Add(this.labelGPercentComplete);
			this.tabGeneral.Controls.Add(this.textBoxGPriority);
			this.tabGeneral.Controls.Add(this.labelGPriority);
			this.tabGeneral.Controls.Add(this.textBoxGFinish);
			this.tabGeneral.Controls.Add(this.labelGFinish);
			this.tabGeneral.Controls.Add(this.textBoxGStart);
			this.tabGeneral.Controls.Add(this.labelGStart);
			this.tabGeneral.Controls.Add(this.textBoxGName);
			this.tabGeneral.Controls.Add(this.labelGName);
			this.tabGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.Size = new System.Drawing.Size(614, 341);
			this.tabGeneral.TabIndex = 0;
			this.tabGeneral.Text = "General";
			// 
			// labeGDates
			// 
			this.labeGDates.AutoSize = true;
			this.labeGDates.Location = new System.Drawing.Point(8, 80);
			this.labeGDates.Name = "labeGDates";
			this.labeGDates.Size = new System.Drawing.Size(35, 13);
			this.labeGDates.TabIndex = 17;
			this.labeGDates.Text = "Dates";
			// 
			// labelGRollUp
			// 
			this.labelGRollUp.Location = new System.Drawing.Point(24, 177);
			this.labelGRollUp.Name = "labelGRollUp";
			this.labelGRollUp.Size = new System.Drawing.Size(240, 14);
			this.labelGRollUp.TabIndex = 7;
			this.labelGRollUp.Text = "Roll up Gantt Bar to Summary";
			// 
			// labelGHide
			// 
			this.labelGHide.Location = new System.Drawing.Point(24, 153);
			this.labelGHide.Name = "labelGHide";
			this.labelGHide.Size = new System.Drawing.Size(240, 14);
			this.labelGHide.TabIndex = 6;
			this.labelGHide.Text = "Hide task bar";
			// 
			// buttonGClose
			// 
			this.buttonGClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonGClose.Location = new System.Drawing.Point(531, 296);
			this.buttonGClose.Name = "buttonGClose";
			this.buttonGClose.Size = new System.Drawing.Size(75, 22);
			this.buttonGClose.TabIndex = 8;
			this.buttonGClose.Text = "Close";
			// 
			// groupBoxLineCheck
			// 
			this.groupBoxLineCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxLineCheck.Location = new System.Drawing.Point(8, 136);
			this.groupBoxLineCheck.Name = "groupBoxLineCheck";
			this.groupBoxLineCheck.Size = new System.Drawing.Size(598, 8);
			this.groupBoxLineCheck.TabIndex = 16;
			this.groupBoxLineCheck.TabStop = false;
			// 
			// groupBoxGLineDates
			// 
			this.groupBoxGLineDates.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxGLineDates.Location = new System.Drawing.Point(48, 80);
			this.groupBoxGLineDates.Name = "groupBoxGLineDates";
			this.groupBoxGLineDates.Size = new System.Drawing.Size(558, 8);
			this.groupBoxGLineDates.TabIndex = 15;
			this.groupBoxGLineDates.TabStop = false;
			// 
			// checkBoxGRollUp
			// 
			this.checkBoxGRollUp.BackColor = System.Drawing.SystemColors.Control;
			this.checkBoxGRollUp.Enabled = false;
			this.checkBoxGRollUp.Location = new System.Drawing.Point(8, 176);
			this.checkBoxGRollUp.Name = "checkBoxGRollUp";
			this.checkBoxGRollUp.Size = new System.Drawing.Size(16, 16);
			this.checkBoxGRollUp.TabIndex = 14;
			this.checkBoxGRollUp.UseVisualStyleBackColor = false;
			// 
			// checkBoxGHideBar
			// 
			this.checkBoxGHideBar.BackColor = System.Drawing.SystemColors.Control;
			this.checkBoxGHideBar.Enabled = false;
			this.checkBoxGHideBar.Location = new System.Drawing.Point(8, 152);
			this.checkBoxGHideBar.Name = "checkBoxGHideBar";
			this.checkBoxGHideBar.Size = new System.Drawing.Size(16, 16);
			this.checkBoxGHideBar.TabIndex = 13;
			this.checkBoxGHideBar.UseVisualStyleBackColor = false;
			// 
			// textBoxGDuration
			// 
			this.textBoxGDuration.BackColor = System.Drawing.Color.White;
			this.textBoxGDuration.Location = new System.Drawing.Point(454, 16);
			this.textBoxGDuration.Name = "textBoxGDuration";
			this.textBoxGDuration.ReadOnly = true;
			this.textBoxGDuration.Size = new System.Drawing.Size(80, 20);
			this.textBoxGDuration.TabIndex = 1;
			// 
			// labelGDuration
			// 
			this.labelGDuration.Location = new System.Drawing.Point(402, 19);
			this.labelGDuration.Name = "labelGDuration";
			this.labelGDuration.Size = new System.Drawing.Size(56, 14);
			this.labelGDuration.TabIndex = 10;
			this.labelGDuration.Text = "Duration:";
			// 
			// textBoxGPercentComplete
			// 
			this.textBoxGPercentComplete.BackColor = System.Drawing.Color.White;
			this.textBoxGPercentComplete.Location = new System.Drawing.Point(110, 48);
			this.textBoxGPercentComplete.Name = "textBoxGPercentComplete";
			this.textBoxGPercentComplete.ReadOnly = true;
			this.textBoxGPercentComplete.Size = new System.Drawing.Size(80, 20);
			this.textBoxGPercentComplete.TabIndex = 2;
			// 
			// labelGPercentComplete
			// 
			this.labelGPercentComplete.Location = new System.Drawing.Point(8, 51);
			this.labelGPercentComplete.Name = "labelGPercentComplete";
			this.labelGPercentComplete.Size = new System.Drawing.Size(96, 14);
			this.labelGPercentComplete.TabIndex = 8;
			this.labelGPercentComplete.Text = "Percent complete:";
			// 
			// textBoxGPriority
			// 
			this.textBoxGPriority.BackColor = System.Drawing.Color.White;
			this.textBoxGPriority.Location = new System.Drawing.Point(454, 48);
			this.textBoxGPriority.Name = "textBoxGPriority";
			this.textBoxGPriority.ReadOnly = true;
			this.textBoxGPriority.Size = new System.Drawing.Size(80, 20);
			this.textBoxGPriority.TabIndex = 3;
			// 
			// labelGPriority
			// 
			this.labelGPriority.Location = new System.Drawing.Point(402, 51);
			this.labelGPriority.Name = "labelGPriority";
			this.labelGPriority.Size = new System.Drawing.Size(48, 14);
			this.labelGPriority.TabIndex = 6;
			this.labelGPriority.Text = "Priority:";
			// 
			// textBoxGFinish
			// 
			this.textBoxGFinish.BackColor = System.Drawing.Color.White;
			this.textBoxGFinish.Location = new System.Drawing.Point(363, 105);
			this.textBoxGFinish.Name = "textBoxGFinish";
			this.textBoxGFinish.ReadOnly = true;
			this.textBoxGFinish.Size = new System.Drawing.Size(243, 20);
			this.textBoxGFinish.TabIndex = 5;
			// 
			// labelGFinish
			// 
			this.labelGFinish.Location = new System.Drawing.Point(311, 107);
			this.labelGFinish.Name = "labelGFinish";
			this.labelGFinish.Size = new System.Drawing.Size(48, 14);
			this.labelGFinish.TabIndex = 4;
			this.labelGFinish.Text = "Finish:";
			// 
			// textBoxGStart
			// 
			this.textBoxGStart.BackColor = System.Drawing.Color.White;
			this.textBoxGStart.Location = new System.Drawing.Point(62, 104);
			this.textBoxGStart.Name = "textBoxGStart";
			this.textBoxGStart.ReadOnly = true;
			this.textBoxGStart.Size = new System.Drawing.Size(243, 20);
			this.textBoxGStart.TabIndex = 4;
			// 
			// labelGStart
			// 
			this.labelGStart.Location = new System.Drawing.Point(8, 107);
			this.labelGStart.Name = "labelGStart";
			this.labelGStart.Size = new System.Drawing.Size(48, 14);
			this.labelGStart.TabIndex = 2;
			this.labelGStart.Text = "Start:";
			// 
			// textBoxGName
			// 
			this.textBoxGName.BackColor = System.Drawing.Color.White;
			this.textBoxGName.Location = new System.Drawing.Point(48, 16);
			this.textBoxGName.Name = "textBoxGName";
			this.textBoxGName.ReadOnly = true;
			this.textBoxGName.Size = new System.Drawing.Size(348, 20);
			this.textBoxGName.TabIndex = 0;
			// 
			// labelGName
			// 
			this.labelGName.Location = new System.Drawing.Point(8, 19);
			this.labelGName.Name = "labelGName";
			this.labelGName.Size = new System.Drawing.Size(40, 14);
			this.labelGName.TabIndex = 0;
			this.labelGName.Text = "Name:";
			// 
			// tabPredecessors
			// 
			this.tabPredecessors.BackColor = System.Drawing.SystemColors.Control;
			this.tabPredecessors.Controls.Add(this.labelP);
			this.tabPredecessors.Controls.Add(this.grdPredecesor);
			this.tabPredecessors.Controls.Add(this.buttonPClose);
			this.tabPredecessors.Controls.Add(this.textBoxPDuration);
			this.tabPredecessors.Controls.Add(this.labelPDuration);
			this.tabPredecessors.Controls.Add(this.textBoxPName);
			this.tabPredecessors.Controls.Add(this.labelPName);
			this.tabPredecessors.Location = new System.Drawing.Point(4, 22);
			this.tabPredecessors.Name = "tabPredecessors";
			this.tabPredecessors.Padding = new System.Windows.Forms.Padding(3);
			this.tabPredecessors.Size = new System.Drawing.Size(614, 341);
			this.tabPredecessors.TabIndex = 3;
			this.tabPredecessors.Text = "Predecessors";
			// 
			// labelP
			// 
			this.labelP.Location = new System.Drawing.Point(8, 42);
			this.labelP.Name = "labelP";
			this.labelP.Size = new System.Drawing.Size(232, 14);
			this.labelP.TabIndex = 25;
			this.labelP.Text = "Predecessors:";
			// 
			// buttonPClose
			// 
			this.buttonPClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonPClose.Location = new System.Drawing.Point(531, 296);
			this.buttonPClose.Name = "buttonPClose";
			this.buttonPClose.Size = new System.Drawing.Size(75, 22);
			this.buttonPClose.TabIndex = 15;
			this.buttonPClose.Text = "Close";
			// 
			// textBoxPDuration
			// 
			this.textBoxPDuration.BackColor = System.Drawing.Color.White;
			this.textBoxPDuration.Location = new System.Drawing.Point(454, 16);
			this.textBoxPDuration.Name = "textBoxPDuration";
			this.textBoxPDuration.ReadOnly = true;
			this.textBoxPDuration.Size = new System.Drawing.Size(80, 20);
			this.textBoxPDuration.TabIndex = 13;
			// 
			// labelPDuration
			// 
			this.labelPDuration.Location = new System.Drawing.Point(402, 19);
			this.labelPDuration.Name = "labelPDuration";
			this.labelPDuration.Size = new System.Drawing.Size(56, 14);
			this.labelPDuration.TabIndex = 14;
			this.labelPDuration.Text = "Duration:";
			// 
			// textBoxPName
			// 
			this.textBoxPName.BackColor = System.Drawing.Color.White;
			this.textBoxPName.Location = new System.Drawing.Point(48, 16);
			this.textBoxPName.Name = "textBoxPName";
			this.textBoxPName.ReadOnly = true;
			this.textBoxPName.Size = new System.Drawing.Size(348, 20);
			this.textBoxPName.TabIndex = 11;
			// 
			// labelPName
			// 
			this.labelPName.Location = new System.Drawing.Point(8, 19);
			this.labelPName.Name = "labelPName";
			this.labelPName.Size = new System.Drawing.Size(40, 14);
			this.labelPName.TabIndex = 12;
			this.labelPName.Text = "Name:";
			// 
			// tabResources
			// 
			this.tabResources.BackColor = System.Drawing.SystemColors.Control;
			this.tabResources.Controls.Add(this.labelR);
			this.tabResources.Controls.Add(this.buttonRClose);
			this.tabResources.Controls.Add(this.textBoxRDuration);
			this.tabResources.Controls.Add(this.labelRDuration);
			this.tabResources.Controls.Add(this.textBoxRName);
			this.tabResources.Controls.Add(this.label5);
			this.tabResources.Controls.Add(this.grdResource);
			this.tabResources.Location = new System.Drawing.Point(4, 22);
			this.tabResources.Name = "tabResources";
			this.tabResources.Padding = new System.Windows.Forms.Padding(3);
			this.tabResources.Size = new System.Drawing.Size(614, 341);
			this.tabResources.TabIndex = 4;
			this.tabResources.Text = "Resources";
			// 
			// labelR
			// 
			this.labelR.Location = new System.Drawing.Point(8, 42);
			this.labelR.Name = "labelR";
			this.labelR.Size = new System.Drawing.Size(232, 14);
			this.labelR.TabIndex = 24;
			this.labelR.Text = "Resources:";
			// 
			// buttonRClose
			// 
			this.buttonRClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonRClose.Location = new System.Drawing.Point(531, 296);
			this.buttonRClose.Name = "buttonRClose";
			this.buttonRClose.Size = new System.Drawing.Size(75, 22);
			this.buttonRClose.TabIndex = 19;
			this.buttonRClose.Text = "Close";
			// 
			// textBoxRDuration
			// 
			this.textBoxRDuration.BackColor = System.Drawing.Color.White;
			this.textBoxRDuration.Location = new System.Drawing.Point(454, 16);
			this.textBoxRDuration.Name = "textBoxRDuration";
			this.textBoxRDuration.ReadOnly = true;
			this.textBoxRDuration.Size = new System.Drawing.Size(80, 20);
			this.textBoxRDuration.TabIndex = 17;
			// 
			// labelRDuration
			// 
			this.labelRDuration.Location = new System.Drawing.Point(402, 19);
			this.labelRDuration.Name = "labelRDuration";
			this.labelRDuration.Size = new System.Drawing.Size(56, 14);
			this.labelRDuration.TabIndex = 18;
			this.labelRDuration.Text = "Duration:";
			// 
			// textBoxRName
			// 
			this.textBoxRName.BackColor = System.Drawing.Color.White;
			this.textBoxRName.Location = new System.Drawing.Point(48, 16);
			this.textBoxRName.Name = "textBoxRName";
			this.textBoxRName.ReadOnly = true;
			this.textBoxRName.Size = new System.Drawing.Size(348, 20);
			this.textBoxRName.TabIndex = 15;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 19);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 14);
			this.label5.TabIndex = 16;
			this.label5.Text = "Name:";
			// 
			// tabAdvanced
			// 
			this.tabAdvanced.Controls.Add(this.labelAConstrainTask);
			this.tabAdvanced.Controls.Add(this.labelACalendar);
			this.tabAdvanced.Controls.Add(this.textBoxACalendar);
			this.tabAdvanced.Controls.Add(this.labelAMilestone);
			this.tabAdvanced.Controls.Add(this.buttonAClose);
			this.tabAdvanced.Controls.Add(this.textBoxAWBSCode);
			this.tabAdvanced.Controls.Add(this.labelAWBSCode);
			this.tabAdvanced.Controls.Add(this.checkBoxAMilestone);
			this.tabAdvanced.Controls.Add(this.textBoxATaskType);
			this.tabAdvanced.Controls.Add(this.labelATaskType);
			this.tabAdvanced.Controls.Add(this.groupBoxALineConstraintTask);
			this.tabAdvanced.Controls.Add(this.groupBoxALineTask);
			this.tabAdvanced.Controls.Add(this.textBoxAConstraintDate);
			this.tabAdvanced.Controls.Add(this.labelAConstraintDate);
			this.tabAdvanced.Controls.Add(this.textBoxAConstraintType);
			this.tabAdvanced.Controls.Add(this.labelAConstraintType);
			this.tabAdvanced.Controls.Add(this.groupBoxALineConstraint);
			this.tabAdvanced.Controls.Add(this.textBoxADeadline);
			this.tabAdvanced.Controls.Add(this.labelADeadline);
			this.tabAdvanced.Controls.Add(this.textBoxADuration);
			this.tabAdvanced.Controls.Add(this.labelADuration);
			this.tabAdvanced.Controls.Add(this.textBoxAName);
			this.tabAdvanced.Controls.Add(this.labelAlName);
			this.tabAdvanced.Location = new System.Drawing.Point(4, 22);
			this.tabAdvanced.Name = "tabAdvanced";
			this.tabAdvanced.Size = new System.Drawing.Size(614, 341);
			this.tabAdvanced.TabIndex = 1;
			this.tabAdvanced.Text = "Advanced";
			// 
			// labelAConstrainTask
			// 
			this.labelAConstrainTask.AutoSize = true;
			this.labelAConstrainTask.Location = new System.Drawing.Point(8, 56);
			this.labelAConstrainTask.Name = "labelAConstrainTask";
			this.labelAConstrainTask.Size = new System.Drawing.Size(74, 13);
			this.labelAConstrainTask.TabIndex = 24;
			this.labelAConstrainTask.Text = "Constrain task";
			// 
			// labelACalendar
			// 
			this.labelACalendar.Location = new System.Drawing.Point(8, 212);
			this.labelACalendar.Name = "labelACalendar";
			this.labelACalendar.Size = new System.Drawing.Size(80, 14);
			this.labelACalendar.TabIndex = 38;
			this.labelACalendar.Text = "Calendar:";
			// 
			// textBoxACalendar
			// 
			this.textBoxACalendar.BackColor = System.Drawing.Color.White;
			this.textBoxACalendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxACalendar.Location = new System.Drawing.Point(112, 210);
			this.textBoxACalendar.Name = "textBoxACalendar";
			this.textBoxACalendar.ReadOnly = true;
			this.textBoxACalendar.Size = new System.Drawing.Size(136, 20);
			this.textBoxACalendar.TabIndex = 6;
			// 
			// labelAMilestone
			// 
			this.labelAMilestone.Location = new System.Drawing.Point(24, 272);
			this.labelAMilestone.Name = "labelAMilestone";
			this.labelAMilestone.Size = new System.Drawing.Size(200, 14);
			this.labelAMilestone.TabIndex = 8;
			this.labelAMilestone.Text = "Mark task as milestone";
			// 
			// buttonAClose
			// 
			this.buttonAClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonAClose.Location = new System.Drawing.Point(531, 296);
			this.buttonAClose.Name = "buttonAClose";
			this.buttonAClose.Size = new System.Drawing.Size(75, 22);
			this.buttonAClose.TabIndex = 9;
			this.buttonAClose.Text = "Close";
			// 
			// textBoxAWBSCode
			// 
			this.textBoxAWBSCode.BackColor = System.Drawing.Color.White;
			this.textBoxAWBSCode.Location = new System.Drawing.Point(112, 239);
			this.textBoxAWBSCode.Name = "textBoxAWBSCode";
			this.textBoxAWBSCode.ReadOnly = true;
			this.textBoxAWBSCode.Size = new System.Drawing.Size(136, 20);
			this.textBoxAWBSCode.TabIndex = 7;
			// 
			// labelAWBSCode
			// 
			this.labelAWBSCode.Location = new System.Drawing.Point(8, 241);
			this.labelAWBSCode.Name = "labelAWBSCode";
			this.labelAWBSCode.Size = new System.Drawing.Size(80, 14);
			this.labelAWBSCode.TabIndex = 33;
			this.labelAWBSCode.Text = "WBS Code:";
			// 
			// checkBoxAMilestone
			// 
			this.checkBoxAMilestone.BackColor = System.Drawing.SystemColors.Control;
			this.checkBoxAMilestone.Enabled = false;
			this.checkBoxAMilestone.Location = new System.Drawing.Point(8, 271);
			this.checkBoxAMilestone.Name = "checkBoxAMilestone";
			this.checkBoxAMilestone.Size = new System.Drawing.Size(16, 16);
			this.checkBoxAMilestone.TabIndex = 32;
			this.checkBoxAMilestone.UseVisualStyleBackColor = false;
			// 
			// textBoxATaskType
			// 
			this.textBoxATaskType.BackColor = System.Drawing.Color.White;
			this.textBoxATaskType.Location = new System.Drawing.Point(112, 181);
			this.textBoxATaskType.Name = "textBoxATaskType";
			this.textBoxATaskType.ReadOnly = true;
			this.textBoxATaskType.Size = new System.Drawing.Size(136, 20);
			this.textBoxATaskType.TabIndex = 5;
			// 
			// labelATaskType
			// 
			this.labelATaskType.Location = new System.Drawing.Point(8, 183);
			this.labelATaskType.Name = "labelATaskType";
			this.labelATaskType.Size = new System.Drawing.Size(80, 14);
			this.labelATaskType.TabIndex = 30;
			this.labelATaskType.Text = "Task type:";
			// 
			// groupBoxALineConstraintTask
			// 
			this.groupBoxALineConstraintTask.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxALineConstraintTask.Location = new System.Drawing.Point(85, 56);
			this.groupBoxALineConstraintTask.Name = "groupBoxALineConstraintTask";
			this.groupBoxALineConstraintTask.Size = new System.Drawing.Size(526, 8);
			this.groupBoxALineConstraintTask.TabIndex = 22;
			this.groupBoxALineConstraintTask.TabStop = false;
			// 
			// groupBoxALineTask
			// 
			this.groupBoxALineTask.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxALineTask.Location = new System.Drawing.Point(11, 160);
			this.groupBoxALineTask.Name = "groupBoxALineTask";
			this.groupBoxALineTask.Size = new System.Drawing.Size(600, 8);
			this.groupBoxALineTask.TabIndex = 29;
			this.groupBoxALineTask.TabStop = false;
			// 
			// textBoxAConstraintDate
			// 
			this.textBoxAConstraintDate.BackColor = System.Drawing.Color.White;
			this.textBoxAConstraintDate.Location = new System.Drawing.Point(352, 133);
			this.textBoxAConstraintDate.Name = "textBoxAConstraintDate";
			this.textBoxAConstraintDate.ReadOnly = true;
			this.textBoxAConstraintDate.Size = new System.Drawing.Size(136, 20);
			this.textBoxAConstraintDate.TabIndex = 4;
			// 
			// labelAConstraintDate
			// 
			this.labelAConstraintDate.Location = new System.Drawing.Point(256, 125);
			this.labelAConstraintDate.Name = "labelAConstraintDate";
			this.labelAConstraintDate.Size = new System.Drawing.Size(96, 37);
			this.labelAConstraintDate.TabIndex = 27;
			this.labelAConstraintDate.Text = "Constraint date:";
			this.labelAConstraintDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxAConstraintType
			// 
			this.textBoxAConstraintType.BackColor = System.Drawing.Color.White;
			this.textBoxAConstraintType.Location = new System.Drawing.Point(112, 133);
			this.textBoxAConstraintType.Name = "textBoxAConstraintType";
			this.textBoxAConstraintType.ReadOnly = true;
			this.textBoxAConstraintType.Size = new System.Drawing.Size(136, 20);
			this.textBoxAConstraintType.TabIndex = 3;
			// 
			// labelAConstraintType
			// 
			this.labelAConstraintType.Location = new System.Drawing.Point(16, 125);
			this.labelAConstraintType.Name = "labelAConstraintType";
			this.labelAConstraintType.Size = new System.Drawing.Size(104, 37);
			this.labelAConstraintType.TabIndex = 25;
			this.labelAConstraintType.Text = "Constraint type:";
			this.labelAConstraintType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBoxALineConstraint
			// 
			this.groupBoxALineConstraint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBoxALineConstraint.Location = new System.Drawing.Point(19, 112);
			this.groupBoxALineConstraint.Name = "groupBoxALineConstraint";
			this.groupBoxALineConstraint.Size = new System.Drawing.Size(592, 8);
			this.groupBoxALineConstraint.TabIndex = 23;
			this.groupBoxALineConstraint.TabStop = false;
			// 
			// textBoxADeadline
			// 
			this.textBoxADeadline.BackColor = System.Drawing.Color.White;
			this.textBoxADeadline.Location = new System.Drawing.Point(112, 85);
			this.textBoxADeadline.Name = "textBoxADeadline";
			this.textBoxADeadline.ReadOnly = true;
			this.textBoxADeadline.Size = new System.Drawing.Size(136, 20);
			this.textBoxADeadline.TabIndex = 2;
			// 
			// labelADeadline
			// 
			this.labelADeadline.Location = new System.Drawing.Point(16, 83);
			this.labelADeadline.Name = "labelADeadline";
			this.labelADeadline.Size = new System.Drawing.Size(96, 24);
			this.labelADeadline.TabIndex = 18;
			this.labelADeadline.Text = "Deadline:";
			this.labelADeadline.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxADuration
			// 
			this.textBoxADuration.BackColor = System.Drawing.Color.White;
			this.textBoxADuration.Location = new System.Drawing.Point(454, 16);
			this.textBoxADuration.Name = "textBoxADuration";
			this.textBoxADuration.ReadOnly = true;
			this.textBoxADuration.Size = new System.Drawing.Size(80, 20);
			this.textBoxADuration.TabIndex = 1;
			// 
			// labelADuration
			// 
			this.labelADuration.Location = new System.Drawing.Point(402, 19);
			this.labelADuration.Name = "labelADuration";
			this.labelADuration.Size = new System.Drawing.Size(56, 14);
			this.labelADuration.TabIndex = 14;
			this.labelADuration.Text = "Duration:";
			// 
			// textBoxAName
			// 
			this.textBoxAName.BackColor = System.Drawing.Color.White;
			this.textBoxAName.Location = new System.Drawing.Point(48, 16);
			this.textBoxAName.Name = "textBoxAName";
			this.textBoxAName.ReadOnly = true;
			this.textBoxAName.Size = new System.Drawing.Size(348, 20);
			this.textBoxAName.TabIndex = 0;
			// 
			// labelAlName
			// 
			this.labelAlName.Location = new System.Drawing.Point(8, 19);
			this.labelAlName.Name = "labelAlName";
			this.labelAlName.Size = new System.Drawing.Size(40, 14);
			this.labelAlName.TabIndex = 12;
			this.labelAlName.Text = "Name:";
			// 
			// tabNotes
			// 
			this.tabNotes.Controls.Add(this.labelNNote);
			this.tabNotes.Controls.Add(this.richTextBoxNNote);
			this.tabNotes.Controls.Add(this.buttonNClose);
			this.tabNotes.Controls.Add(this.textBoxNDuration);
			this.tabNotes.Controls.Add(this.labelNDuration);
			this.tabNotes.Controls.Add(this.textBoxNName);
			this.tabNotes.Controls.Add(this.labelNName);
			this.tabNotes.Location = new System.Drawing.Point(4, 22);
			this.tabNotes.Name = "tabNotes";
			this.tabNotes.Size = new System.Drawing.Size(614, 341);
			this.tabNotes.TabIndex = 2;
			this.tabNotes.Text = "Notes";
			// 
			// labelNNote
			// 
			this.labelNNote.Location = new System.Drawing.Point(8, 42);
			this.labelNNote.Name = "labelNNote";
			this.labelNNote.Size = new System.Drawing.Size(232, 14);
			this.labelNNote.TabIndex = 21;
			this.labelNNote.Text = "Notes:";
			// 
			// richTextBoxNNote
			// 
			this.richTextBoxNNote.BackColor = System.Drawing.Color.White;
			this.richTextBoxNNote.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.richTextBoxNNote.Location = new System.Drawing.Point(8, 65);
			this.richTextBoxNNote.Name = "richTextBoxNNote";
			this.richTextBoxNNote.ReadOnly = true;
			this.richTextBoxNNote.Size = new System.Drawing.Size(593, 216);
			this.richTextBoxNNote.TabIndex = 2;
			this.richTextBoxNNote.Text = "";
			// 
			// buttonNClose
			// 
			this.buttonNClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonNClose.Location = new System.Drawing.Point(531, 296);
			this.buttonNClose.Name = "buttonNClose";
			this.buttonNClose.Size = new System.Drawing.Size(75, 22);
			this.buttonNClose.TabIndex = 3;
			this.buttonNClose.Text = "Close";
			// 
			// textBoxNDuration
			// 
			this.textBoxNDuration.BackColor = System.Drawing.Color.White;
			this.textBoxNDuration.Location = new System.Drawing.Point(454, 16);
			this.textBoxNDuration.Name = "textBoxNDuration";
			this.textBoxNDuration.ReadOnly = true;
			this.textBoxNDuration.Size = new System.Drawing.Size(80, 20);
			this.textBoxNDuration.TabIndex = 1;
			// 
			// labelNDuration
			// 
			this.labelNDuration.Location = new System.Drawing.Point(402, 19);
			this.labelNDuration.Name = "labelNDuration";
			this.labelNDuration.Size = new System.Drawing.Size(56, 14);
			this.labelNDuration.TabIndex = 14;
			this.labelNDuration.Text = "Duration:";
			// 
			// textBoxNName
			// 
			this.textBoxNName.BackColor = System.Drawing.Color.White;
			this.textBoxNName.Location = new System.Drawing.Point(48, 16);
			this.textBoxNName.Name = "textBoxNName";
			this.textBoxNName.ReadOnly = true;
			this.textBoxNName.Size = new System.Drawing.Size(348, 20);
			this.textBoxNName.TabIndex = 0;
			// 
			// labelNName
			// 
			this.labelNName.Location = new System.Drawing.Point(8, 19);
			this.labelNName.Name = "labelNName";
			this.labelNName.Size = new System.Drawing.Size(40, 14);
			this.labelNName.TabIndex = 12;
			this.labelNName.Text = "Name:";
			// 
			// tabCustomFields
			// 
			this.tabCustomFields.BackColor = System.Drawing.SystemColors.Control;
			this.tabCustomFields.Controls.Add(this.labelC);
			this.tabCustomFields.Controls.Add(this.buttonCClose);
			this.tabCustomFields.Controls.Add(this.textBoxCDuration);
			this.tabCustomFields.Controls.Add(this.labelCDuration);
			this.tabCustomFields.Controls.Add(this.textBoxCName);
			this.tabCustomFields.Controls.Add(this.labelCName);
			this.tabCustomFields.Controls.Add(this.grdCustom);
			this.tabCustomFields.Location = new System.Drawing.Point(4, 22);
			this.tabCustomFields.Name = "tabCustomFields";
			this.tabCustomFields.Padding = new System.Windows.Forms.Padding(3);
			this.tabCustomFields.Size = new System.Drawing.Size(614, 341);
			this.tabCustomFields.TabIndex = 5;
			this.tabCustomFields.Text = "Custom Fields";
			// 
			// labelC
			// 
			this.labelC.AutoSize = true;
			this.labelC.Location = new System.Drawing.Point(8, 42);
			this.labelC.Name = "labelC";
			this.labelC.Size = new System.Drawing.Size(72, 13);
			this.labelC.TabIndex = 23;
			this.labelC.Text = "Custom Fields";
			// 
			// buttonCClose
			// 
			this.buttonCClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonCClose.Location = new System.Drawing.Point(531, 296);
			this.buttonCClose.Name = "buttonCClose";
			this.buttonCClose.Size = new System.Drawing.Size(75, 22);
			this.buttonCClose.TabIndex = 22;
			this.buttonCClose.Text = "Close";
			// 
			// textBoxCDuration
			// 
			this.textBoxCDuration.BackColor = System.Drawing.Color.White;
			this.textBoxCDuration.Location = new System.Drawing.Point(454, 16);
			this.textBoxCDuration.Name = "textBoxCDuration";
			this.textBoxCDuration.ReadOnly = true;
			this.textBoxCDuration.Size = new System.Drawing.Size(80, 20);
			this.textBoxCDuration.TabIndex = 16;
			// 
			// labelCDuration
			// 
			this.labelCDuration.Location = new System.Drawing.Point(402, 19);
			this.labelCDuration.Name = "labelCDuration";
			this.labelCDuration.Size = new System.Drawing.Size(56, 14);
			this.labelCDuration.TabIndex = 18;
			this.labelCDuration.Text = "Duration:";
			// 
			// textBoxCName
			// 
			this.textBoxCName.BackColor = System.Drawing.Color.White;
			this.textBoxCName.Location = new System.Drawing.Point(48, 16);
			this.textBoxCName.Name = "textBoxCName";
			this.textBoxCName.ReadOnly = true;
			this.textBoxCName.Size = new System.Drawing.Size(348, 20);
			this.textBoxCName.TabIndex = 15;
			// 
			// labelCName
			// 
			this.labelCName.Location = new System.Drawing.Point(8, 19);
			this.labelCName.Name = "labelCName";
			this.labelCName.Size = new System.Drawing.Size(40, 14);
			this.labelCName.TabIndex = 17;
			this.labelCName.Text = "Name:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(232, 14);
			this.label1.TabIndex = 21;
			this.label1.Text = "Notes:";
			// 
			// richTextBox1
			// 
			this.richTextBox1.BackColor = System.Drawing.Color.White;
			this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.richTextBox1.Location = new System.Drawing.Point(8, 56);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.Size = new System.Drawing.Size(598, 232);
			this.richTextBox1.TabIndex = 2;
			this.richTextBox1.Text = "";
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(531, 296);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 22);
			this.button1.TabIndex = 3;
			this.button1.Text = "Close";
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.Color.White;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox1.Location = new System.Drawing.Point(454, 16);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(80, 20);
			this.textBox1.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(402, 19);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 14);
			this.label2.TabIndex = 14;
			this.label2.Text = "Duration:";
			// 
			// textBox2
			// 
			this.textBox2.BackColor = System.Drawing.Color.White;
			this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox2.Location = new System.Drawing.Point(48, 16);
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(348, 20);
			this.textBox2.TabIndex = 0;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 19);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 14);
			this.label3.TabIndex = 12;
			this.label3.Text = "Name:";
			// 
			// TaskInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(622, 367);
			this.Controls.Add(this.TabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TaskInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Task Information";
			this.TabControl.ResumeLayout(false);
			this.tabPredecessors.ResumeLayout(false);
			this.tabPredecessors.PerformLayout();
			this.tabResources.ResumeLayout(false);
			this.tabResources.PerformLayout();
			this.tabAdvanced.ResumeLayout(false);
			this.tabAdvanced.PerformLayout();
			this.tabNotes.ResumeLayout(false);
			this.tabNotes.PerformLayout();
			this.tabCustomFields.ResumeLayout(false);
			this.tabCustomFields.PerformLayout();
			this.tabGeneral.ResumeLayout(false);
			this.tabGeneral.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
