/*
 * Shows one resource assignment in a fixed-size dialog with three tabs: General, Tracking and
 * Notes. The constructor builds the controls and selects the requested starting tab. If the passed
 * object is a ResourceAssignment with a resource, it copies the assignment's values into the text
 * boxes. It then calls SetLanguage(false), which replaces the designer's English captions with
 * strings looked up in Global.lang. Dispose releases the components container before the base form
 * cleans up.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Forms
{
    /// <summary>
    /// A dialog form whose three Close buttons all set DialogResult.OK, so ShowDialog returns OK
    /// whichever tab the user closes it from.
    /// </summary>
    public class AssignmentInfo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label labelTaskName;
        /// <summary>
        /// Docked to fill the client area and holding the pages in the order General, Tracking,
        /// Notes; the designer's SelectedIndex of 0 means General is shown unless the constructor
        /// picks another page.
        /// </summary>
        private System.Windows.Forms.TabControl TabControl;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabTracking;
        private System.Windows.Forms.TabPage tabNotes;
        private System.Windows.Forms.RichTextBox rtfNotes;
        private System.Windows.Forms.Label lblNotes;
        private System.Windows.Forms.Button btnNotesClose;
        /// <summary>
        /// Task and resource boxes exist on every tab so both names stay visible whichever page is
        /// active; the constructor writes the same two values into all three sets.
        /// </summary>
        private System.Windows.Forms.TextBox txtGeneralResource;
        private System.Windows.Forms.Label lblGeneralResource;
        private System.Windows.Forms.TextBox txtGeneralTask;
        private System.Windows.Forms.Label lblGeneralTask;
        private System.Windows.Forms.TextBox txtTrackingResource;
        private System.Windows.Forms.Label lblTrackingResource;
        private System.Windows.Forms.TextBox txtTrackingTask;
        private System.Windows.Forms.Label lblTrackingTask;
        private System.Windows.Forms.TextBox txtNotesResource;
        private System.Windows.Forms.Label lblNotesResource;
        private System.Windows.Forms.TextBox txtNotesTask;
        private System.Windows.Forms.Label lblNotesTask;
        private System.Windows.Forms.Button btnGeneralClose;
        private System.Windows.Forms.Button btnTrackingClose;
        private System.Windows.Forms.Label lblGeneralUnits;
        private System.Windows.Forms.Label lblGeneralFinish;
        private System.Windows.Forms.Label lblGeneralCostRateTable;
        private System.Windows.Forms.Label lblGeneralWorkContour;
        private System.Windows.Forms.Label lblGeneralStart;
        private System.Windows.Forms.Label lblGeneralWork;
        private System.Windows.Forms.Label lblGeneralAssignmentOwner;
        private System.Windows.Forms.Label lblGeneralCost;
        private System.Windows.Forms.Label lblGeneralBookingType;
        private System.Windows.Forms.TextBox txtGeneralFinish;
        private System.Windows.Forms.TextBox txtGeneralStart;
        private System.Windows.Forms.TextBox txtGeneralWorkContour;
        private System.Windows.Forms.TextBox txtGeneralWork;
        private System.Windows.Forms.TextBox txtGeneralAssignmentOwner;
        private System.Windows.Forms.TextBox txtGeneralCost;
        private System.Windows.Forms.TextBox txtGeneralBookingType;
        private System.Windows.Forms.TextBox txtGeneralUnits;
        private System.Windows.Forms.TextBox txtGeneralCostRateTable;
        private System.Windows.Forms.Label lblTrackingActualCost;
        private System.Windows.Forms.Label lblTrackingActualFinish;
        private System.Windows.Forms.Label lblTrackingActualStart;
        private System.Windows.Forms.Label lblTrackingActualWork;
        private System.Windows.Forms.Label lblTrackingWork;
        private System.Windows.Forms.Label lblTrackingCostRateTable;
        private System.Windows.Forms.Label lblTrackingRemainingWork;
        private System.Windows.Forms.Label lblTrackingWorkComplete;
        private System.Windows.Forms.TextBox txtTrackingWork;
        private System.Windows.Forms.TextBox txtTrackingCostRateTable;
        private System.Windows.Forms.TextBox txtTrackingRemainingWork;
        private System.Windows.Forms.TextBox txtTrackingWorkComplete;
        private System.Windows.Forms.TextBox txtTrackingActualCost;
        private System.Windows.Forms.TextBox txtTrackingActualFinish;
        private System.Windows.Forms.TextBox txtTrackingActualStart;
        private System.Windows.Forms.TextBox txtTrackingActualWork;

        /// <summary>
        /// Convenience overload that forwards to the main constructor with the General tab as the
        /// starting page.
        /// </summary>
        public AssignmentInfo(object mItem, ClassType mType) : this (mItem, mType, AssignmentInfoEnum.General) {}		

		public AssignmentInfo(object mItem, ClassType mType, AssignmentInfoEnum mDefaultTabActive)
		{
			InitializeComponent();
			// Each of these three lines replaces the selection only when its enum value matches
			// and otherwise keeps the current tab, so at most one line wins; for Tracking, this
			// line keeps General, the next sets tabTracking and the last keeps it.
			this.TabControl.SelectedTab = (mDefaultTabActive == AssignmentInfoEnum.General) ? this.tabGeneral : this.TabControl.SelectedTab;
			this.TabControl.SelectedTab = (mDefaultTabActive == AssignmentInfoEnum.Tracking) ? this.tabTracking : this.TabControl.SelectedTab;
			this.TabControl.SelectedTab = (mDefaultTabActive == AssignmentInfoEnum.Notes) ? this.tabNotes : this.TabControl.SelectedTab;

			// The as-cast yields null for any other type; then every box keeps its designer
			// default and only the captions are localized.
			Velvario.HPV7.Mpp.ResourceAssignment ra = mItem as Velvario.HPV7.Mpp.ResourceAssignment;
			// The Resource check is required because several lines below read BookingType and
			// CostRateTable through ra.Resource.
			if (ra != null && ra.Resource != null)
			{
				// Assignment owner is cleared rather than read from the assignment, as is
				// remaining work further down.
				this.txtGeneralAssignmentOwner.Text  = "";
				// A null booking type is shown as an empty box instead of calling ToString on
				// null.
				this.txtGeneralBookingType.Text      = (ra.Resource.BookingType == null) ? "" : ra.Resource.BookingType.ToString();
				this.txtGeneralCost.Text             = ra.Cost.ToString();
				this.txtGeneralCostRateTable.Text    = ra.Resource.CostRateTable.ToString();
				this.txtGeneralFinish.Text           = ra.Finish.ToString();
				this.txtGeneralResource.Text         = ra.ResourceName;
				this.txtGeneralStart.Text            = ra.Start.ToString();
				this.txtGeneralTask.Text             = ra.TaskName;
				this.txtGeneralUnits.Text            = ra.Units.ToString();
				this.txtGeneralWork.Text             = ra.Work.ToString();
				this.txtGeneralWorkContour.Text      = ra.WorkContour.ToString();

				this.txtTrackingActualCost.Text      = ra.ActualCost.ToString();
				// A missing actual finish or start shows the localized not-available text instead
				// of an empty box.
				this.txtTrackingActualFinish.Text    = (ra.ActualFinish == null) ? Global.lang.ValueForKey("kDate_NotAvailable") : ra.ActualFinish.ToString();
				this.txtTrackingActualStart.Text     = (ra.ActualStart == null) ? Global.lang.ValueForKey("kDate_NotAvailable") : ra.ActualStart.ToString();
				this.txtTrackingActualWork.Text      = ra.ActualWork.ToString();
				this.txtTrackingCostRateTable.Text   = ra.Resource.CostRateTable.ToString();
				this.txtTrackingRemainingWork.Text   = "";
				this.txtTrackingResource.Text        = ra.ResourceName;
				this.txtTrackingTask.Text            = ra.TaskName;
				this.txtTrackingWork.Text            = ra.Work.ToString();
				this.txtTrackingWorkComplete.Text    = ra.PercentWorkComplete.ToString();

				// Notes is assigned to the Rtf property, not Text, so its content is read as RTF
				// markup rather than shown as literal characters.
				this.rtfNotes.Rtf                    = ra.Notes;
				this.txtNotesTask.Text               = ra.TaskName;
				this.txtNotesResource.Text           = ra.ResourceName;
			}
			// Must run after InitializeComponent because it writes the Text of the created
			// controls; it changes only captions, never the values filled in above.
			SetLanguage(false);
		}

		/// <summary>
		/// The condition reduces to ByPass or a language other than "En": with the default "En" and
		/// ByPass false, the designer's English captions stay, while passing true forces the lookup
		/// even for English. Being public, it can be called again to relabel an open dialog.
		/// </summary>
		public void SetLanguage(bool ByPass)
		{
			if (ByPass || (!ByPass && Global.Language != "En"))
			{
				// Only the form title and the Notes tab caption are looked up here; the General
				// and Tracking tab captions keep their designer text.
				this.Text                               = Global.lang.ValueForKey("kFRMAssignmentInfo");
				
				this.lblGeneralAssignmentOwner.Text     = Global.lang.ValueForKey("kTaskInfo_AssignmentOwner");
				this.lblGeneralBookingType.Text         = Global.lang.ValueForKey("TASK_BOOKING_TYPE");
				this.lblGeneralCost.Text                = Global.lang.ValueForKey("kTable_Cost");
				this.lblGeneralCostRateTable.Text       = Global.lang.ValueForKey("kResouceInfo_CostRate");
				this.lblGeneralFinish.Text              = Global.lang.ValueForKey("kTaskFieldColumn_Finish");
				this.lblGeneralResource.Text            = Global.lang.ValueForKey("kFRMTableMore_Resource");
				this.lblGeneralStart.Text               = Global.lang.ValueForKey("kTaskFieldColumn_Start");
				this.lblGeneralTask.Text                = Global.lang.ValueForKey("kFRMTableMore_Task");
				this.lblGeneralUnits.Text               = Global.lang.ValueForKey("kReports_Simple_Units");
				this.lblGeneralWork.Text                = Global.lang.ValueForKey("kReports_Simple_Work");
				this.lblGeneralWorkContour.Text         = Global.lang.ValueForKey("TASK_WORK_CONTOUR");
				// All three Close buttons share the kFile_Close key, and both cost-rate labels
				// share kResouceInfo_CostRate, so changing one of those entries relabels every
				// matching control.
				this.btnGeneralClose.Text               = Global.lang.ValueForKey("kFile_Close");

				this.lblTrackingActualCost.Text         = Global.lang.ValueForKey("TASK_ACTUAL_COST");
				this.lblTrackingActualFinish.Text       = Global.lang.ValueForKey("TASK_ACTUAL_FINISH");
				this.lblTrackingActualStart.Text        = Global.lang.ValueForKey("TASK_ACTUAL_START");
				this.lblTrackingActualWork.Text         = Global.lang.ValueForKey("TASK_ACTUAL_WORK");
				this.lblTrackingCostRateTable.Text      = Global.lang.ValueForKey("kResouceInfo_CostRate");
				this.lblTrackingRemainingWork.Text      = Global.lang.ValueForKey("TASK_REMAINING_WORK");
				this.lblTrackingResource.Text           = Global.lang.ValueForKey("kFRMTableMore_Resource");
				this.lblTrackingTask.Text               = Global.lang.ValueForKey("kFRMTableMore_Task");
				this.lblTrackingWork.Text               = Global.lang.ValueForKey("kTable_Work");
				this.lblTrackingWorkComplete.Text       = Global.lang.ValueForKey("kFRMFilter_Filters_WorkComplete");
				this.btnTrackingClose.Text              = Global.lang.ValueForKey("kFile_Close");

				// The Notes tab uses its own kFRMAssignmentInfo keys for task and resource, while
				// the other two tabs use the kFRMTableMore keys for the same fields.
				this.lblNotesTask.Text                  = Global.lang.ValueForKey("kFRMAssignmentInfo_TaskName");
				this.lblNotesResource.Text              = Global.lang.ValueForKey("kFRMAssignmentInfo_ResourceName");
				this.tabNotes.Text                      = Global.lang.ValueForKey("kFRMAssignmentInfo_Notes");
				this.lblNotes.Text                      = Global.lang.ValueForKey("kFRMAssignmentInfo_Notes_Notes");
				this.btnNotesClose.Text                 = Global.lang.ValueForKey("kFile_Close");
			}
		}
		
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // disposing is true only for an explicit Dispose call, the only case in which the
            // managed components may be touched.
            if( disposing )
            {
                // InitializeComponent never assigns components, so it stays null and this guard
                // skips the call.
                if(components != null)
                    components.Dispose();
            }
            // Runs in both the disposing and finalizer paths so the base form always releases its
            // window handle and child controls.
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.labelTaskName = new System.Windows.Forms.Label();
			this.TabControl = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.txtGeneralAssignmentOwner = new System.Windows.Forms.TextBox();
			this.txtGeneralCost = new System.Windows.Forms.TextBox();
			this.txtGeneralBookingType = new System.Windows.Forms.TextBox();
			this.txtGeneralUnits = new System.Windows.Forms.TextBox();
			this.txtGeneralCostRateTable = new System.Windows.Forms.TextBox();
			this.txtGeneralFinish = new System.Windows.Forms.TextBox();
			this.txtGeneralStart = new System.Windows.Forms.TextBox();
			this.txtGeneralWorkContour = new System.Windows.Forms.TextBox();
			this.txtGeneralWork = new System.Windows.Forms.TextBox();
			this.btnGeneralClose = new System.Windows.Forms.Button();
			this.txtGeneralResource = new System.Windows.Forms.TextBox();
			this.lblGeneralAssignmentOwner = new System.Windows.Forms.Label();
			this.lblGeneralCost = new System.Windows.Forms.Label();
			this.lblGeneralBookingType = new System.Windows.Forms.Label();
			this.lblGeneralUnits = new System.Windows.Forms.Label();
			this.lblGeneralFinish = new System.Windows.Forms.Label();
			this.lblGeneralCostRateTable = new System.Windows.Forms.Label();
			this.lblGeneralWorkContour = new System.Windows.Forms.Label();
			this.lblGeneralStart = new System.Windows.Forms.Label();
			this.lblGeneralResource = new System.Windows.Forms.Label();
			this.lblGeneralWork = new System.Windows.Forms.Label();
			this.txtGeneralTask = new System.Windows.Forms.TextBox();
			this.lblGeneralTask = new System.Windows.Forms.Label();
			this.tabTracking = new System.Windows.Forms.TabPage();
			this.txtTrackingCostRateTable = new System.Windows.Forms.TextBox();
			this.txtTrackingRemainingWork = new System.Windows.Forms.TextBox();
			this.txtTrackingWorkComplete = new System.Windows.Forms.TextBox();
			this.txtTrackingActualCost = new System.Windows.Forms.TextBox();
			this.txtTrackingActualFinish = new System.Windows.Forms.TextBox();
			this.txtTrackingActualStart = new System.Windows.Forms.TextBox();
			this.txtTrackingActualWork = new System.Windows.Forms.TextBox();
			this.txtTrackingWork = new System.Windows.Forms.TextBox();
			this.btnTrackingClose = new System.Windows.Forms.Button();
			this.txtTrackingResource = new System.Windows.Forms.TextBox();
			this.lblTrackingCostRateTable = new System.Windows.Forms.Label();
			this.lblTrackingRemainingWork = new System.Windows.Forms.Label();
			this.lblTrackingWorkComplete = new System.Windows.Forms.Label();
			this.lblTrackingActualCost = new System.Windows.Forms.Label();
			this.lblTrackingActualFinish = new System.Windows.Forms.Label();
			this.lblTrackingActualStart = new System.Windows.Forms.Label();
			this.lblTrackingActualWork = new System.Windows.Forms.Label();
			this.lblTrackingWork = new System.Windows.Forms.Label();
			this.lblTrackingResource = new System.Windows.Forms.Label();
			this.txtTrackingTask = new System.Windows.Forms.TextBox();
			this.lblTrackingTask = new System.Windows.Forms.Label();
			this.tabNotes = new System.Windows.Forms.TabPage();
			this.txtNotesResource = new System.Windows.Forms.TextBox();
			this.lblNotesResource = new System.Windows.Forms.Label();
			this.txtNotesTask = new System.Windows.Forms.TextBox();
			this.lblNotesTask = new System.Windows.Forms.Label();
			this.btnNotesClose = new System.Windows.Forms.Button();
			this.rtfNotes = new System.Windows.Forms.RichTextBox();
			this.lblNotes = new System.Windows.Forms.Label();
			this.TabControl.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			this.tabTracking.SuspendLayout();
			this.tabNotes.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelTaskName
			// 
			this.labelTaskName.AutoSize = true;
			this.labelTaskName.Location = new System.Drawing.Point(100, 8);
			this.labelTaskName.Name = "labelTaskName";
			this.labelTaskName.Size = new System.Drawing.Size(0, 13);
			this.labelTaskName.TabIndex = 2;
			// 
			// TabControl
			// 
			this.TabControl.Controls.Add(this.tabGeneral);
			this.TabControl.Controls.Add(this.tabTracking);
			this.TabControl.Controls.Add(this.tabNotes);
			this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabControl.Location = new System.Drawing.Point(0, 0);
			this.TabControl.Name = "TabControl";
			this.TabControl.SelectedIndex = 0;
			this.TabControl.Size = new System.Drawing.Size(527, 293);
			this.TabControl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.TabControl.TabIndex = 7;
			// 
			// tabGeneral
			// 
			this.tabGeneral.Controls.Add(this.txtGeneralAssignmentOwner);
			this.tabGeneral.Controls.Add(this.txtGeneralCost);
			this.tabGeneral.Controls.Add(this.txtGeneralBookingType);
			this.tabGeneral.Controls.Add(this.txtGeneralUnits);
			this.tabGeneral.Controls.Add(this.txtGeneralCostRateTable);
			this.tabGeneral.Controls.Add(this.txtGeneralFinish);
			this.tabGeneral.Controls.Add(this.txtGeneralStart);
			this.tabGeneral.Controls.Add(this.txtGeneralWorkContour);
			this.tabGeneral.Controls.Add(this.txtGeneralWork);
			this.tabGeneral.Controls.Add(this.btnGeneralClose);
			this.tabGeneral.Controls.Add(this.txtGeneralResource);
			this.tabGeneral.Controls.Add(this.lblGeneralAssignmentOwner);
			this.tabGeneral.Controls.Add(this.lblGeneralCost);
			this.tabGeneral.Controls.Add(this.lblGeneralBookingType);
			this.tabGeneral.Controls.Add(this.lblGeneralUnits);
			this.tabGeneral.Controls.Add(this.lblGeneralFinish);
			this.tabGeneral.Controls.Add(this.lblGeneralCostRateTable);
			this.tabGeneral.Controls.Add(this.lblGeneralWorkContour);
			this.tabGeneral.Controls.Add(this.lblGeneralStart);
			this.tabGeneral.Controls.Add(this.lblGeneralResource);
			this.tabGeneral.Controls.Add(this.lblGeneralWork);
			this.tabGeneral.Controls.Add(this.txtGeneralTask);
			this.tabGeneral.Controls.Add(this.lblGeneralTask);
			this.tabGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.tabGeneral.Size = new System.Drawing.Size(519, 267);
			this.tabGeneral.TabIndex = 1;
			this.tabGeneral.Text = "General";
			this.tabGeneral.UseVisualStyleBackColor = true;
			// 
			// txtGeneralAssignmentOwner
			// 
			this.txtGeneralAssignmentOwner.Location = new System.Drawing.Point(390, 150);
			this.txtGeneralAssignmentOwner.Name = "txtGeneralAssignmentOwner";
			this.txtGeneralAssignmentOwner.Size = new System.Drawing.Size(121, 20);
			this.txtGeneralAssignmentOwner.TabIndex = 15;
			// 
			// txtGeneralCost
			// 
			this.txtGeneralCost.Location = new System.Drawing.Point(390, 126);
			this.txtGeneralCost.Name = "txtGeneralCost";
			this.txtGeneralCost.Size = new System.Drawing.Size(121, 20);
			this.txtGeneralCost.TabIndex = 15;
			// 
			// txtGeneralBookingType
			// 
			this.txtGeneralBookingType.Location = new System.Drawing.Point(390, 102);
			this.txtGeneralBookingType.Name = "txtGeneralBookingType";
			this.txtGeneralBookingType.Size = new System.Drawing.Size(121, 20);
			this.txtGeneralBookingType.TabIndex = 15;
			// 
			// txtGeneralUnits
			// 
			this.txtGeneralUnits.Location = new System.Drawing.Point(392, 54);
			this.txtGeneralUnits.Name = "txtGeneralUnits";
			this.txtGeneralUnits.Size = new System.Drawing.Size(121, 20);
			this.txtGeneralUnits.TabIndex = 15;
			// 
			// txtGeneralCostRateTable
			// 
			this.txtGeneralCostRateTable.Location = new System.Drawing.Point(151, 150);
			this.txtGeneralCostRateTable.Name = "txtGeneralCostRateTable";
			this.txtGeneralCostRateTable.Size = new System.Drawing.Size(121, 20);
			this.txtGeneralCostRateTable.TabIndex = 15;
			// 
			// txtGeneralFinish
			// 
			this.txtGeneralFinish.Location = new System.Drawing.Point(151, 126);
			this.txtGeneralFinish.Name = "txtGeneralFinish";
			this.txtGeneralFinish.Size = new System.Drawing.Size(121, 20);
			this.txtGeneralFinish.TabIndex = 15;
			// 
			// txtGeneralStart
			// 
			this.txtGeneralStart.Location = new System.Drawing.Point(151, 102);
			this.txtGeneralStart.Name = "txtGeneralStart";
			this.txtGeneralStart.Size = new System.Drawing.Size(121, 20);
			this.txtGeneralStart.TabIndex = 15;
			// 
			// txtGeneralWorkContour
			// 
			this.txtGeneralWorkContour.Location = new System.Drawing.Point(151, 78);
			this.txtGeneralWorkContour.Name = "txtGeneralWorkContour";
			this.txtGeneralWorkContour.Size = new System.Drawing.Size(121, 20);
			this.txtGeneralWorkContour.TabIndex = 15;
			// 
			// txtGeneralWork
			// 
			this.txtGeneralWork.Location = new System.Drawing.Point(151, 54);
			this.txtGeneralWork.Name = "txtGeneralWork";
			this.txtGeneralWork.Size = new System.Drawing.Size(121, 20);
			this.txtGeneralWork.TabIndex = 15;
			// 
			// btnGeneralClose
			// 
			this.btnGeneralClose.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnGeneralClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnGeneralClose.Location = new System.Drawing.Point(438, 236);
			this.btnGeneralClose.Name = "btnGeneralClose";
			this.btnGeneralClose.Size = new System.Drawing.Size(75, 23);
			this.btnGeneralClose.TabIndex = 14;
			this.btnGeneralClose.Text = "Close";
			this.btnGeneralClose.UseVisualStyleBackColor = true;
			// 
			// txtGeneralResource
			// 
			this.txtGeneralResource.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.txtGeneralResource.BackColor = System.Drawing.Color.White;
			this.txtGeneralResource.Location = new System.Drawing.Point(151, 30);
			this.txtGeneralResource.Name = "txtGeneralResource";
			this.txtGeneralResource.ReadOnly = true;
			this.txtGeneralResource.Size = new System.Drawing.Size(362, 20);
			this.txtGeneralResource.TabIndex = 13;
			// 
			// lblGeneralAssignmentOwner
			// 
			this.lblGeneralAssignmentOwner.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblGeneralAssignmentOwner.AutoSize = true;
			this.lblGeneralAssignmentOwner.Location = new System.Drawing.Point(278, 153);
			this.lblGeneralAssignmentOwner.Name = "lblGeneralAssignmentOwner";
			this.lblGeneralAssignmentOwner.Size = new System.Drawing.Size(98, 13);
			this.lblGeneralAssignmentOwner.TabIndex = 12;
			this.lblGeneralAssignmentOwner.Text = "Assignment Owner:";
			this.lblGeneralAssignmentOwner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGeneralCost
			// 
			this.lblGeneralCost.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblGeneralCost.AutoSize = true;
			this.lblGeneralCost.Location = new System.Drawing.Point(278, 129);
			this.lblGeneralCost.Name = "lblGeneralCost";
			this.lblGeneralCost.Size = new System.Drawing.Size(31, 13);
			this.lblGeneralCost.TabIndex = 12;
			this.lblGeneralCost.Text = "Cost:";
			this.lblGeneralCost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGeneralBookingType
			// 
			this.lblGeneralBookingType.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblGeneralBookingType.AutoSize = true;
			this.lblGeneralBookingType.Location = new System.Drawing.Point(278, 105);
			this.lblGeneralBookingType.Name = "lblGeneralBookingType";
			this.lblGeneralBookingType.Size = new System.Drawing.Size(72, 13);
			this.lblGeneralBookingType.TabIndex = 12;
			this.lblGeneralBookingType.Text = "Booking type:";
			this.lblGeneralBookingType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGeneralUnits
			// 
			this.lblGeneralUnits.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblGeneralUnits.AutoSize = true;
			this.lblGeneralUnits.Location = new System.Drawing.Point(278, 57);
			this.lblGeneralUnits.Name = "lblGeneralUnits";
			this.lblGeneralUnits.Size = new System.Drawing.Size(34, 13);
			this.lblGeneralUnits.TabIndex = 12;
			this.lblGeneralUnits.Text = "Units:";
			this.lblGeneralUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGeneralFinish
			// 
			this.lblGeneralFinish.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblGeneralFinish.AutoSize = true;
			this.lblGeneralFinish.Location = new System.Drawing.Point(10, 129);
			this.lblGeneralFinish.Name = "lblGeneralFinish";
			this.lblGeneralFinish.Size = new System.Drawing.Size(37, 13);
			this.lblGeneralFinish.TabIndex = 12;
			this.lblGeneralFinish.Text = "Finish:";
			this.lblGeneralFinish.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGeneralCostRateTable
			// 
			this.lblGeneralCostRateTable.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblGeneralCostRateTable.AutoSize = true;
			this.lblGeneralCostRateTable.Location = new System.Drawing.Point(10, 153);
			this.lblGeneralCostRateTable.Name = "lblGeneralCostRateTable";
			this.lblGeneralCostRateTable.Size = new System.Drawing.Size(87, 13);
			this.lblGeneralCostRateTable.TabIndex = 10;
			this.lblGeneralCostRateTable.Text = "Cost Rate Table:";
			this.lblGeneralCostRateTable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGeneralWorkContour
			// 
			this.lblGeneralWorkContour.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblGeneralWorkContour.AutoSize = true;
			this.lblGeneralWorkContour.Location = new System.Drawing.Point(10, 81);
			this.lblGeneralWorkContour.Name = "lblGeneralWorkContour";
			this.lblGeneralWorkContour.Size = new System.Drawing.Size(76, 13);
			this.lblGeneralWorkContour.TabIndex = 12;
			this.lblGeneralWorkContour.Text = "Work Contour:";
			this.lblGeneralWorkContour.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGeneralStart
			// 
			this.lblGeneralStart.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblGeneralStart.AutoSize = true;
			this.lblGeneralStart.Location = new System.Drawing.Point(10, 105);
			this.lblGeneralStart.Name = "lblGeneralStart";
			this.lblGeneralStart.Size = new System.Drawing.Size(32, 13);
			this.lblGeneralStart.TabIndex = 10;
			this.lblGeneralStart.Text = "Start:";
			this.lblGeneralStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGeneralResource
			// 
			this.lblGeneralResource.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblGeneralResource.AutoSize = true;
			this.lblGeneralResource.Location = new System.Drawing.Point(10, 33);
			this.lblGeneralResource.Name = "lblGeneralResource";
			this.lblGeneralResource.Size = new System.Drawing.Size(56, 13);
			this.lblGeneralResource.TabIndex = 12;
			this.lblGeneralResource.Text = "Resource:";
			this.lblGeneralResource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGeneralWork
			// 
			this.lblGeneralWork.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblGeneralWork.AutoSize = true;
			this.lblGeneralWork.Location = new System.Drawing.Point(10, 57);
			this.lblGeneralWork.Name = "lblGeneralWork";
			this.lblGeneralWork.Size = new System.Drawing.Size(36, 13);
			this.lblGeneralWork.TabIndex = 10;
			this.lblGeneralWork.Text = "Work:";
			this.lblGeneralWork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtGeneralTask
			// 
			this.txtGeneralTask.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.txtGeneralTask.BackColor = System.Drawing.Color.White;
			this.txtGeneralTask.Location = new System.Drawing.Point(151, 6);
			this.txtGeneralTask.Name = "txtGeneralTask";
			this.txtGeneralTask.ReadOnly = true;
			this.txtGeneralTask.Size = new System.Drawing.Size(362, 20);
			this.txtGeneralTask.TabIndex = 11;
			// 
			// lblGeneralTask
			// 
			this.lblGeneralTask.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblGeneralTask.AutoSize = true;
			this.lblGeneralTask.Location = new System.Drawing.Point(10, 9);
			this.lblGeneralTask.Name = "lblGeneralTask";
			this.lblGeneralTask.Size = new System.Drawing.Size(34, 13);
			this.lblGeneralTask.TabIndex = 10;
			this.lblGeneralTask.Text = "Task:";
			this.lblGeneralTask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabTracking
			// 
			this.tabTracking.Controls.Add(this.txtTrackingCostRateTable);
			this.tabTracking.Controls.Add(this.txtTrackingRemainingWork);
			this.tabTracking.Controls.Add(this.txtTrackingWorkComplete);
			this.tabTracking.Controls.Add(this.txtTrackingActualCost);
			this.tabTracking.Controls.Add(this.txtTrackingActualFinish);
			this.tabTracking.Controls.Add(this.txtTrackingActualStart);
			this.tabTracking.Controls.Add(this.txtTrackingActualWork);
			this.tabTracking.Controls.Add(this.txtTrackingWork);
			this.tabTracking.Controls.Add(this.btnTrackingClose);
			this.tabTracking.Controls.Add(this.txtTrackingResource);
			this.tabTracking.Controls.Add(this.lblTrackingCostRateTable);
			this.tabTracking.Controls.Add(this.lblTrackingRemainingWork);
			this.tabTracking.Controls.Add(this.lblTrackingWorkComplete);
			this.tabTracking.Controls.Add(this.lblTrackingActualCost);
			this.tabTracking.Controls.Add(this.lblTrackingActualFinish);
			this.tabTracking.Controls.Add(this.lblTrackingActualStart);
			this.tabTracking.Controls.Add(this.lblTrackingActualWork);
			this.tabTracking.Controls.Add(this.lblTrackingWork);
			this.tabTracking.Controls.Add(this.lblTrackingResource);
			this.tabTracking.Controls.Add(this.txtTrackingTask);
			this.tabTracking.Controls.Add(this.lblTrackingTask);
			this.tabTracking.Location = new System.Drawing.Point(4, 22);
			this.tabTracking.Name = "tabTracking";
			this.tabTracking.Padding = new System.Windows.Forms.Padding(3);
			this.tabTracking.Size = new System.Drawing.Size(519, 267);
			this.tabTracking.TabIndex = 2;
			this.tabTracking.Text = "Tracking";
			this.tabTracking.UseVisualStyleBackColor = true;
			// 
			// txtTrackingCostRateTable
			// 
			this.txtTrackingCostRateTable.Location = new System.Drawing.Point(392, 150);
			this.txtTrackingCostRateTable.Name = "txtTrackingCostRateTable";
			this.txtTrackingCostRateTable.Size = new System.Drawing.Size(121, 20);
			this.txtTrackingCostRateTable.TabIndex = 17;
			// 
			// txtTrackingRemainingWork
			// 
			this.txtTrackingRemainingWork.Location = new System.Drawing.Point(392, 78);
			this.txtTrackingRemainingWork.Name = "txtTrackingRemainingWork";
			this.txtTrackingRemainingWork.Size = new System.Drawing.Size(60, 20);
			this.txtTrackingRemainingWork.TabIndex = 17;
			// 
			// txtTrackingWorkComplete
			// 
			this.txtTrackingWorkComplete.Location = new System.Drawing.Point(392, 54);
			this.txtTrackingWorkComplete.Name = "txtTrackingWorkComplete";
			this.txtTrackingWorkComplete.Size = new System.Drawing.Size(60, 20);
			this.txtTrackingWorkComplete.TabIndex = 17;
			// 
			// txtTrackingActualCost
			// 
			this.txtTrackingActualCost.Location = new System.Drawing.Point(151, 150);
			this.txtTrackingActualCost.Name = "txtTrackingActualCost";
			this.txtTrackingActualCost.Size = new System.Drawing.Size(121, 20);
			this.txtTrackingActualCost.TabIndex = 16;
			// 
			// txtTrackingActualFinish
			// 
			this.txtTrackingActualFinish.Location = new System.Drawing.Point(151, 126);
			this.txtTrackingActualFinish.Name = "txtTrackingActualFinish";
			this.txtTrackingActualFinish.Size = new System.Drawing.Size(121, 20);
			this.txtTrackingActualFinish.TabIndex = 16;
			// 
			// txtTrackingActualStart
			// 
			this.txtTrackingActualStart.Location = new System.Drawing.Point(151, 102);
			this.txtTrackingActualStart.Name = "txtTrackingActualStart";
			this.txtTrackingActualStart.Size = new System.Drawing.Size(121, 20);
			this.txtTrackingActualStart.TabIndex = 16;
			// 
			// txtTrackingActualWork
			// 
			this.txtTrackingActualWork.Location = new System.Drawing.Point(151, 78);
			this.txtTrackingActualWork.Name = "txtTrackingActualWork";
			this.txtTrackingActualWork.Size = new System.Drawing.Size(121, 20);
			this.txtTrackingActualWork.TabIndex = 16;
			// 
			// txtTrackingWork
			// 
			this.txtTrackingWork.Location = new System.Drawing.Point(151, 54);
			this.txtTrackingWork.Name = "txtTrackingWork";
			this.txtTrackingWork.Size = new System.Drawing.Size(121, 20);
			this.txtTrackingWork.TabIndex = 16;
			// 
			// btnTrackingClose
			// 
			this.btnTrackingClose.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnTrackingClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnTrackingClose.Location = new System.Drawing.Point(438, 236);
			this.btnTrackingClose.Name = "btnTrackingClose";
			this.btnTrackingClose.Size = new System.Drawing.Size(75, 23);
			this.btnTrackingClose.TabIndex = 14;
			this.btnTrackingClose.Text = "Close";
			this.btnTrackingClose.UseVisualStyleBackColor = true;
			// 
			// txtTrackingResource
			// 
			this.txtTrackingResource.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.txtTrackingResource.BackColor = System.Drawing.Color.White;
			this.txtTrackingResource.Location = new System.Drawing.Point(151, 30);
			this.txtTrackingResource.Name = "txtTrackingResource";
			this.txtTrackingResource.ReadOnly = true;
			this.txtTrackingResource.Size = new System.Drawing.Size(362, 20);
			this.txtTrackingResource.TabIndex = 13;
			// 
			// lblTrackingCostRateTable
			// 
			this.lblTrackingCostRateTable.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblTrackingCostRateTable.AutoSize = true;
			this.lblTrackingCostRateTable.Location = new System.Drawing.Point(278, 153);
			this.lblTrackingCostRateTable.Name = "lblTrackingCostRateTable";
			this.lblTrackingCostRateTable.Size = new System.Drawing.Size(78, 13);
			this.lblTrackingCostRateTable.TabIndex = 12;
			this.lblTrackingCostRateTable.Text = "Cost rate table:";
			this.lblTrackingCostRateTable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTrackingRemainingWork
			// 
			this.lblTrackingRemainingWork.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblTrackingRemainingWork.AutoSize = true;
			this.lblTrackingRemainingWork.Location = new System.Drawing.Point(278, 81);
			this.lblTrackingRemainingWork.Name = "lblTrackingRemainingWork";
			this.lblTrackingRemainingWork.Size = new System.Drawing.Size(86, 13);
			this.lblTrackingRemainingWork.TabIndex = 12;
			this.lblTrackingRemainingWork.Text = "Remaining work:";
			this.lblTrackingRemainingWork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTrackingWorkComplete
			// 
			this.lblTrackingWorkComplete.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblTrackingWorkComplete.AutoSize = true;
			this.lblTrackingWorkComplete.Location = new System.Drawing.Point(278, 57);
			this.lblTrackingWorkComplete.Name = "lblTrackingWorkComplete";
			this.lblTrackingWorkComplete.Size = new System.Drawing.Size(93, 13);
			this.lblTrackingWorkComplete.TabIndex = 12;
			this.lblTrackingWorkComplete.Text = "% Work complete:";
			this.lblTrackingWorkComplete.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTrackingActualCost
			// 
			this.lblTrackingActualCost.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblTrackingActualCost.AutoSize = true;
			this.lblTrackingActualCost.Location = new System.Drawing.Point(10, 153);
			this.lblTrackingActualCost.Name = "lblTrackingActualCost";
			this.lblTrackingActualCost.Size = new System.Drawing.Size(64, 13);
			this.lblTrackingActualCost.TabIndex = 12;
			this.lblTrackingActualCost.Text = "Actual Cost:";
			this.lblTrackingActualCost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTrackingActualFinish
			// 
			this.lblTrackingActualFinish.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblTrackingActualFinish.AutoSize = true;
			this.lblTrackingActualFinish.Location = new System.Drawing.Point(10, 129);
			this.lblTrackingActualFinish.Name = "lblTrackingActualFinish";
			this.lblTrackingActualFinish.Size = new System.Drawing.Size(70, 13);
			this.lblTrackingActualFinish.TabIndex = 12;
			this.lblTrackingActualFinish.Text = "Actual Finish:";
			this.lblTrackingActualFinish.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTrackingActualStart
			// 
			this.lblTrackingActualStart.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblTrackingActualStart.AutoSize = true;
			this.lblTrackingActualStart.Location = new System.Drawing.Point(10, 105);
			this.lblTrackingActualStart.Name = "lblTrackingActualStart";
			this.lblTrackingActualStart.Size = new System.Drawing.Size(65, 13);
			this.lblTrackingActualStart.TabIndex = 12;
			this.lblTrackingActualStart.Text = "Actual Start:";
			this.lblTrackingActualStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTrackingActualWork
			// 
			this.lblTrackingActualWork.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblTrackingActualWork.AutoSize = true;
			this.lblTrackingActualWork.Location = new System.Drawing.Point(10, 81);
			this.lblTrackingActualWork.Name = "lblTrackingActualWork";
			this.lblTrackingActualWork.Size = new System.Drawing.Size(66, 13);
			this.lblTrackingActualWork.TabIndex = 12;
			this.lblTrackingActualWork.Text = "Actual work:";
			this.lblTrackingActualWork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTrackingWork
			// 
			this.lblTrackingWork.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblTrackingWork.AutoSize = true;
			this.lblTrackingWork.Location = new System.Drawing.Point(10, 57);
			this.lblTrackingWork.Name = "lblTrackingWork";
			this.lblTrackingWork.Size = new System.Drawing.Size(36, 13);
			this.lblTrackingWork.TabIndex = 12;
			this.lblTrackingWork.Text = "Work:";
			this.lblTrackingWork.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTrackingResource
			// 
			this.lblTrackingResource.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblTrackingResource.AutoSize = true;
			this.lblTrackingResource.Location = new System.Drawing.Point(10, 33);
			this.lblTrackingResource.Name = "lblTrackingResource";
			this.lblTrackingResource.Size = new System.Drawing.Size(56, 13);
			this.lblTrackingResource.TabIndex = 12;
			this.lblTrackingResource.Text = "Resource:";
			this.lblTrackingResource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtTrackingTask
			// 
			this.txtTrackingTask.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.txtTrackingTask.BackColor = System.Drawing.Color.White;
			this.txtTrackingTask.Location = new System.Drawing.Point(151, 6);
			this.txtTrackingTask.Name = "txtTrackingTask";
			this.txtTrackingTask.ReadOnly = true;
			this.txtTrackingTask.Size = new System.Drawing.Size(362, 20);
			this.txtTrackingTask.TabIndex = 11;
			// 
			// lblTrackingTask
			// 
			this.lblTrackingTask.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblTrackingTask.AutoSize = true;
			this.lblTrackingTask.Location = new System.Drawing.Point(10, 9);
			this.lblTrackingTask.Name = "lblTrackingTask";
			this.lblTrackingTask.Size = new System.Drawing.Size(34, 13);
			this.lblTrackingTask.TabIndex = 10;
			this.lblTrackingTask.Text = "Task:";
			this.lblTrackingTask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabNotes
			// 
			this.tabNotes.Controls.Add(this.txtNotesResource);
			this.tabNotes.Controls.Add(this.lblNotesResource);
			this.tabNotes.Controls.Add(this.txtNotesTask);
			this.tabNotes.Controls.Add(this.lblNotesTask);
			this.tabNotes.Controls.Add(this.btnNotesClose);
			this.tabNotes.Controls.Add(this.rtfNotes);
			this.tabNotes.Controls.Add(this.lblNotes);
			this.tabNotes.Location = new System.Drawing.Point(4, 22);
			this.tabNotes.Name = "tabNotes";
			this.tabNotes.Padding = new System.Windows.Forms.Padding(3);
			this.tabNotes.Size = new System.Drawing.Size(519, 267);
			this.tabNotes.TabIndex = 0;
			this.tabNotes.Text = "Notes";
			this.tabNotes.UseVisualStyleBackColor = true;
			// 
			// txtNotesResource
			// 
			this.txtNotesResource.BackColor = System.Drawing.Color.White;
			this.txtNotesResource.Location = new System.Drawing.Point(151, 30);
			this.txtNotesResource.Name = "txtNotesResource";
			this.txtNotesResource.ReadOnly = true;
			this.txtNotesResource.Size = new System.Drawing.Size(362, 20);
			this.txtNotesResource.TabIndex = 16;
			// 
			// lblNotesResource
			// 
			this.lblNotesResource.AutoSize = true;
			this.lblNotesResource.Location = new System.Drawing.Point(10, 33);
			this.lblNotesResource.Name = "lblNotesResource";
			this.lblNotesResource.Size = new System.Drawing.Size(56, 13);
			this.lblNotesResource.TabIndex = 15;
			this.lblNotesResource.Text = "Resource:";
			this.lblNotesResource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtNotesTask
			// 
			this.txtNotesTask.BackColor = System.Drawing.Color.White;
			this.txtNotesTask.Location = new System.Drawing.Point(151, 6);
			this.txtNotesTask.Name = "txtNotesTask";
			this.txtNotesTask.ReadOnly = true;
			this.txtNotesTask.Size = new System.Drawing.Size(362, 20);
			this.txtNotesTask.TabIndex = 14;
			// 
			// lblNotesTask
			// 
			this.lblNotesTask.AutoSize = true;
			this.lblNotesTask.Location = new System.Drawing.Point(10, 9);
			this.lblNotesTask.Name = "lblNotesTask";
			this.lblNotesTask.Size = new System.Drawing.Size(34, 13);
			this.lblNotesTask.TabIndex = 13;
			this.lblNotesTask.Text = "Task:";
			this.lblNotesTask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnNotesClose
			// 
			this.btnNotesClose.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnNotesClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnNotesClose.Location = new System.Drawing.Point(438, 236);
			this.btnNotesClose.Name = "btnNotesClose";
			this.btnNotesClose.Size = new System.Drawing.Size(75, 23);
			this.btnNotesClose.TabIndex = 12;
			this.btnNotesClose.Text = "Close";
			this.btnNotesClose.UseVisualStyleBackColor = true;
			// 
			// rtfNotes
			// 
			this.rtfNotes.BackColor = System.Drawing.Color.White;
			this.rtfNotes.Location = new System.Drawing.Point(10, 92);
			this.rtfNotes.Name = "rtfNotes";
			this.rtfNotes.ReadOnly = true;
			this.rtfNotes.Size = new System.Drawing.Size(503, 138);
			this.rtfNotes.TabIndex = 11;
			this.rtfNotes.Text = "";
			// 
			// lblNotes
			// 
			this.lblNotes.AutoSize = true;
			this.lblNotes.Location = new System.Drawing.Point(8, 68);
			this.lblNotes.Name = "lblNotes";
			this.lblNotes.Size = new System.Drawing.Size(38, 13);
			this.lblNotes.TabIndex = 10;
			this.lblNotes.Text = "Notes:";
			this.lblNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// AssignmentInfo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(527, 293);
			this.Controls.Add(this.TabControl);
			this.Controls.Add(this.labelTaskName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AssignmentInfo";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Assignment Information";
			this.TabControl.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			this.tabGeneral.PerformLayout();
			this.tabTracking.ResumeLayout(false);
			this.tabTracking.PerformLayout();
			this.tabNotes.ResumeLayout(false);
			this.tabNotes.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
