/*
 * Runs the modal Zoom dialog for a Gantt timescale. The constructor takes the timescale, date
 * pattern, selected tasks, project dates and a width, then preselects a zoom choice from the
 * current bottom-tier unit or from the `ZoomIndex` remembered on `Global.app.activeView`.
 * `buttonOK_Click` saves the new choice back to `ZoomIndex` and turns it into a span of days. From
 * days per screen it picks the bottom and middle tier units, then rescales `mNTimescale.Size`
 * within 25 to 1000. Results are left in `mNTimescale` and in the public `unitsOffset` field, and
 * the form closes with `DialogResult.OK`; Cancel leaves both untouched.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Screens.Gantt_Chart
{
    public class ZoomGantt : System.Windows.Forms.Form
    {
        private GroupBox groupBox1;
        private Button buttonCancel;
        private RadioButton radioButtonCustom;
        private ComboBox comboBoxCustom;
        private RadioButton radioButtonSelectedTask;
        private RadioButton radioButton1month;
        private RadioButton radioButton1week;
        private RadioButton radioButton2weeks;
        private RadioButton radioButton3months;
        private RadioButton radioButtonEntireProject;
        private Button buttonOK;

        private Label labelZoomTo;
        private TextBox textBoxCustom;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Default English text for a bad custom count. `SetLanguage` overwrites it with the
        /// dictionary entry when the dialog is translated.
        /// </summary>
        private string ErrMsg = "This value is not valid.\n\nThe custom zoom number is not valid. Try the following:\n\n• Type only positive, whole numbers.\n\n• Type a duration between 1 Day and 65 Years.";

        /// <summary>
        /// Code for the bottom-tier unit seen when the dialog opened: 1 for days or weeks, 2 for
        /// kORWeeks, 3 for months, 5 for kHalfYears, and 4 for quarters and the three year-sized
        /// units. Units the constructor's switch does not list leave it 0. `buttonOK_Click`
        /// compares it with the chosen preset so that choosing the matching preset closes without
        /// rescaling.
        /// </summary>
        int InitialState;
        private MPPDatePattern DatePattern;

        /// <summary>
        /// Set only when "Selected tasks" is chosen. It holds the count of bottom-tier units from
        /// the aligned project start to the aligned start of the earliest selected task, as
        /// measured by `GanttUnit.UnitsDif`.
        /// </summary>
        public int unitsOffset = 0;

        /// <summary>
        /// May hold nulls and non-Task objects; both the constructor and `buttonOK_Click` skip
        /// those, and also skip tasks whose `IsNull` is true.
        /// </summary>
        ArrayList mSelTasks;
        DateTime mPStart;
        DateTime mPFinish;
        Timescale mNTimescale;
        /// <summary>
        /// Width in pixels used twice: divided by 40 to count screens, and divided by the new unit
        /// step when computing `newSize`.
        /// </summary>
        int mTotalWidth;
        /// <summary>
        /// Chooses the last argument to `GanttUnit.GetStep`: 50 in a usage view, -1 otherwise.
        /// </summary>
        public bool mUsageView = false;

        public ZoomGantt(Timescale mTimescale, MPPDatePattern mDatePattern, ArrayList mTasks, DateTime mProjectStart, DateTime mProjectFinish, int mWidth, bool mUsageView)
        {
            InitializeComponent();

            this.mSelTasks = mTasks;
            this.mPStart = mProjectStart;
            this.mPFinish = mProjectFinish;
            this.mTotalWidth = mWidth;
            this.mUsageView = mUsageView;

            this.DatePattern = mDatePattern;
            this.mNTimescale = mTimescale;

            // "Selected tasks" is enabled only if at least one entry is a `Task` with `IsNull`
            // false. An empty list, or one holding only nulls, non-tasks or null tasks, leaves it
            // disabled.
            if (mTasks.Count == 0)
            {
                radioButtonSelectedTask.Enabled = false;
            }
            else
            {
                radioButtonSelectedTask.Enabled = false;
                foreach (Object mObj in mSelTasks)
                {
                    if (mObj != null && mObj is Task)
                    {
                        Task mTask = mObj as Task;
                        if (mTask.IsNull == false)
                        {
                            radioButtonSelectedTask.Enabled = true;
                            break;
                        }
                    }
                }
            }

            // Sets `InitialState` and a default custom unit and count from the current bottom
            // tier. Setting `SelectedIndex` and `Text` fires the two handlers wired in
            // `InitializeComponent`, so Custom becomes checked here unless a later line checks
            // another button. The preset radio is checked in this switch only when `ZoomIndex` is
            // -1. For example, kORWeeks gives `InitialState` 2, a custom value of 2 Week(s), and
            // "2 weeks" checked.
            switch (mNTimescale.BottomTier.Units)
            {
                case UnitsTypes.kDays:
                    InitialState = 1;
                    comboBoxCustom.SelectedIndex = 0;
                    textBoxCustom.Text = "1";
                    if (Global.app.activeView.ZoomIndex == -1)
                    {
                        radioButton1week.Checked = true;
                    }
                    break;
                case UnitsTypes.kWeeks:
                    InitialState = 1;
                    comboBoxCustom.SelectedIndex = 1;
                    textBoxCustom.Text = "1";
                    if (Global.app.activeView.ZoomIndex == -1)
                    {
                        radioButton1week.Checked = true;
                    }
                    break;
                case UnitsTypes.kORWeeks:
                    InitialState = 2;
                    comboBoxCustom.SelectedIndex = 1;
                    textBoxCustom.Text = "2";
                    if (Global.app.activeView.ZoomIndex == -1)
                    {
                        radioButton2weeks.Checked = true;
                    }
                    break;
                case UnitsTypes.kMonths:
                    InitialState = 3;
                    comboBoxCustom.SelectedIndex = 2;
                    textBoxCustom.Text = "1";
                    if (Global.app.activeView.ZoomIndex == -1)
                    {
                        radioButton1month.Checked = true;
                    }
                    break;
                case UnitsTypes.kQuarters:
                    InitialState = 4;
                    comboBoxCustom.SelectedIndex = 4;
                    textBoxCustom.Text = "1";
                    if (Global.app.activeView.ZoomIndex == -1)
                    {
                        radioButton3months.Checked = true;
                    }
                    break;
                case UnitsTypes.kHalfYears:
                    InitialState = 5;
                    comboBoxCustom.SelectedIndex = 5;
                    textBoxCustom.Text = "1";
                    if (Global.app.activeView.ZoomIndex == -1)
                    {
                        radioButtonCustom.Checked = true;
                    }
                    break;
                case UnitsTypes.kYears:
                    InitialState = 4;
                    comboBoxCustom.SelectedIndex = 4;
                    textBoxCustom.Text = "3";
                    if (Global.app.activeView.ZoomIndex == -1)
                    {
                        radioButton3months.Checked = true;
                    }
                    break;
                case UnitsTypes.kThirdYears:
                    InitialState = 4;
                    comboBoxCustom.SelectedIndex = 5;
                    textBoxCustom.Text = "3";
                    if (Global.app.activeView.ZoomIndex == -1)
                    {
                        radioButton3months.Checked = true;
                    }
                    break;
                case UnitsTypes.kHalfYear:
                    InitialState = 4;
                    comboBoxCustom.SelectedIndex = 5;
                    textBoxCustom.Text = "6";
                    if (Global.app.activeView.ZoomIndex == -1)
                    {
                        radioButton3months.Checked = true;
                    }
                    break;
            }         

            // The remembered zoom choice overrides the unit-based default: 0 to 3 map to the four
            // presets and 6 to Custom. A value of -1 keeps whatever the first switch checked; any
            // other value checks nothing here.
            switch (Global.app.activeView.ZoomIndex)
            {
                case 0:
                    radioButton1week.Checked = true;
                    break;
                case 1:
                    radioButton2weeks.Checked = true;
                    break;
                case 2:
                    radioButton1month.Checked = true;
                    break;
                case 3:
                    radioButton3months.Checked = true;
                    break;
                case 6:
                    radioButtonCustom.Checked = true;
                    break;
                case -1:
                    break;
            }

            // Passing false translates only when `Global.Language` is not "En", so an English UI
            // keeps the designer text.
            SetLanguage(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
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
            groupBox1 = new System.Windows.Forms.GroupBox();
            comboBoxCustom = new System.Windows.Forms.ComboBox();
            radioButtonSelectedTask = new System.Windows.Forms.RadioButton();
            radioButton1month = new System.Windows.Forms.RadioButton();
            radioButton1week = new System.Windows.Forms.RadioButton();
            radioButtonCustom = new System.Windows.Forms.RadioButton();
            buttonCancel = new System.Windows.Forms.Button();
            labelZoomTo = new System.Windows.Forms.Label();
            radioButton2weeks = new System.Windows.Forms.RadioButton();
            radioButton3months = new System.Windows.Forms.RadioButton();
            radioButtonEntireProject = new System.Windows.Forms.RadioButton();
            textBoxCustom = new System.Windows.Forms.TextBox();
            buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Location = new System.Drawing.Point(56, 16);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(224, 3);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            // 
            // comboBoxCustom
            // 
            comboBoxCustom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxCustom.Items.AddRange(new object[] {
            "Day(s)",
            "Week(s)",
            "Thirds of Month(s)",
            "Month(s)",
            "Quarter(s)",
            "Half Year(s)",
            "Year(s)"});
            comboBoxCustom.Location = new System.Drawing.Point(176, 176);
            comboBoxCustom.Name = "comboBoxCustom";
            comboBoxCustom.Size = new System.Drawing.Size(100, 21);
            comboBoxCustom.TabIndex = 8;
            comboBoxCustom.SelectedIndexChanged += new System.EventHandler(this.comboBoxCustom_SelectedIndexChanged);
            // 
            // radioButtonSelectedTask
            // 
            radioButtonSelectedTask.Location = new System.Drawing.Point(24, 128);
            radioButtonSelectedTask.Name = "radioButtonSelectedTask";
            radioButtonSelectedTask.Size = new System.Drawing.Size(248, 20);
            radioButtonSelectedTask.TabIndex = 4;
            radioButtonSelectedTask.Text = "Selected tasks";
            // 
            // radioButton1month
            // 
            radioButton1month.Location = new System.Drawing.Point(24, 80);
            radioButton1month.Name = "radioButton1month";
            radioButton1month.Size = new System.Drawing.Size(248, 20);
            radioButton1month.TabIndex = 2;
            radioButton1month.Text = "1 month";
            // 
            // radioButton1week
            // 
            radioButton1week.Location = new System.Drawing.Point(24, 32);
            radioButton1week.Name = "radioButton1week";
            radioButton1week.Size = new System.Drawing.Size(248, 20);
            radioButton1week.TabIndex = 0;
            radioButton1week.Text = "1 week";
            // 
            // radioButtonCustom
            // 
            radioButtonCustom.Location = new System.Drawing.Point(24, 176);
            radioButtonCustom.Name = "radioButtonCustom";
            radioButtonCustom.Size = new System.Drawing.Size(104, 20);
            radioButtonCustom.TabIndex = 6;
            radioButtonCustom.Text = "Custom";
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(160, 216);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 20);
            buttonCancel.TabIndex = 10;
            buttonCancel.Text = "Cancel";
            // 
            // labelZoomTo
            // 
            labelZoomTo.Location = new System.Drawing.Point(8, 8);
            labelZoomTo.Name = "labelZoomTo";
            labelZoomTo.Size = new System.Drawing.Size(56, 20);
            labelZoomTo.TabIndex = 3;
            labelZoomTo.Text = "Zoom to";
            labelZoomTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // radioButton2weeks
            // 
            radioButton2weeks.Location = new System.Drawing.Point(24, 56);
            radioButton2weeks.Name = "radioButton2weeks";
            radioButton2weeks.Size = new System.Drawing.Size(248, 20);
            radioButton2weeks.TabIndex = 1;
            radioButton2weeks.Text = "2 weeks";
            // 
            // radioButton3months
            // 
            radioButton3months.Location = new System.Drawing.Point(24, 104);
            radioButton3months.Name = "radioButton3months";
            radioButton3months.Size = new System.Drawing.Size(248, 20);
            radioButton3months.TabIndex = 3;
            radioButton3months.Text = "3 months";
            // 
            // radioButtonEntireProject
            // 
            radioButtonEntireProject.Location = new System.Drawing.Point(24, 152);
            radioButtonEntireProject.Name = "radioButtonEntireProject";
            radioButtonEntireProject.Size = new System.Drawing.Size(248, 20);
            radioButtonEntireProject.TabIndex = 5;
            radioButtonEntireProject.Text = "Entire project";
            // 
            // textBoxCustom
            // 
            textBoxCustom.Location = new System.Drawing.Point(128, 176);
            textBoxCustom.Name = "textBoxCustom";
            textBoxCustom.Size = new System.Drawing.Size(40, 20);
            textBoxCustom.TabIndex = 7;
            textBoxCustom.Text = "";
            textBoxCustom.TextChanged += new System.EventHandler(this.textBoxCustom_TextChanged);
            // 
            // buttonOK
            // 
            buttonOK.Location = new System.Drawing.Point(64, 216);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(75, 20);
            buttonOK.TabIndex = 9;
            buttonOK.Text = "OK";
            buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // ZoomGantt
            // 
            this.AcceptButton = buttonOK;
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = buttonCancel;
            this.ClientSize = new System.Drawing.Size(290, 247);
            this.Controls.Add(buttonOK);
            this.Controls.Add(textBoxCustom);
            this.Controls.Add(radioButtonEntireProject);
            this.Controls.Add(radioButton3months);
            this.Controls.Add(radioButton2weeks);
            this.Controls.Add(groupBox1);
            this.Controls.Add(labelZoomTo);
            this.Controls.Add(buttonCancel);
            this.Controls.Add(radioButtonSelectedTask);
            this.Controls.Add(radioButton1month);
            this.Controls.Add(radioButton1week);
            this.Controls.Add(radioButtonCustom);
            this.Controls.Add(comboBoxCustom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ZoomGantt";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zoom";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Replaces the designer captions with dictionary text when `ByPass` is true or the
        /// language is not "En", provided `Global.app` is set. Combo items are replaced by
        /// position, so the dictionary entries must keep the order Days, Weeks, Thirds of Months,
        /// Months, Quarters, Half Years, Years, which `buttonOK_Click` relies on when it reads
        /// `SelectedIndex`.
        /// </summary>
        public void SetLanguage(bool ByPass)
        {
            if (ByPass || (!ByPass && Global.Language != "En" ))
            {
                if (Global.app != null)
                {
                    this.Text = Global.lang.HPVDictionary["kFRMZoom"].ToString();
                    labelZoomTo.Text =Global.lang.HPVDictionary["kFRMZoom_ZoomTo"].ToString();
                    radioButton1week.Text =Global.lang.HPVDictionary["kFRMZoom_Week"].ToString();
                    radioButton2weeks.Text = Global.lang.HPVDictionary["kFRMZoom_2Weeks"].ToString();
                    radioButton1month.Text =Global.lang.HPVDictionary["kFRMZoom_Month"].ToString();
                    radioButton3months.Text = Global.lang.HPVDictionary["kFRMZoom_3Months"].ToString();
                    radioButtonSelectedTask.Text = Global.lang.HPVDictionary["kFRMZoom_SelectedTasks"].ToString();
                    radioButtonEntireProject.Text = Global.lang.HPVDictionary["kFRMZoom_Entire"].ToString();
                    radioButtonCustom.Text = Global.lang.HPVDictionary["kFRMZoom_Custom"].ToString();
                    comboBoxCustom.Items[0] = Global.lang.HPVDictionary["kFRMZoom_Custom_Days"].ToString();
                    comboBoxCustom.Items[1] = Global.lang.HPVDictionary["kFRMZoom_Custom_Weeks"].ToString();
                    comboBoxCustom.Items[2] = Global.lang.HPVDictionary["kFRMZoom_Custom_Thirds_of_Months"].ToString();
                    comboBoxCustom.Items[3] = Global.lang.HPVDictionary["kFRMZoom_Custom_Months"].ToString();
                    comboBoxCustom.Items[4] = Global.lang.HPVDictionary["kFRMZoom_Custom_Quarters"].ToString();
                    comboBoxCustom.Items[5] = Global.lang.HPVDictionary["kFRMZoom_Custom_HalfYears"].ToString();
                    comboBoxCustom.Items[6] = Global.lang.HPVDictionary["kFRMZoom_Custom_Years"].ToString();
                    buttonOK.Text =Global.lang.HPVDictionary["kOK"].ToString();
                    buttonCancel.Text =Global.lang.HPVDictionary["kCancel"].ToString();
                    ErrMsg = Global.lang.HPVDictionary["kFRMZoom_ErrMsg"].ToString();
                }
            }
        }
        /// <summary>
        /// Choosing a custom unit switches to Custom and selects the whole count text, so the next
        /// keystrokes replace it.
        /// </summary>
        private void comboBoxCustom_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            radioButtonCustom.Checked = true;
            textBoxCustom.Select();
            textBoxCustom.SelectAll();
        }

        /// <summary>
        /// Any edit of the count, including one made in code, checks Custom.
        /// </summary>
        private void textBoxCustom_TextChanged(object sender, System.EventArgs e)
        {
            radioButtonCustom.Checked = true;
        }

        /// <summary>
        /// Validates a custom count and stores the choice in `ZoomIndex`. It then returns early if
        /// the choice matches the opening unit. Otherwise it converts the choice to days, picks
        /// tier units from days per screen, scales `mNTimescale.Size`, and sets `unitsOffset` for
        /// selected tasks.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            double mSelDays = 1;
            double daysPerScreen = 1;
            int screens;
            int tmpCust = 1;
            DateTime dtMin = DateTime.MaxValue;
            DateTime dtMax = DateTime.MinValue;
            bool mUnit = false;

            // `Convert.ToInt32` throws on empty, non-numeric or out-of-range text. The warning is
            // then shown and the method returns, so the dialog stays open and `ZoomIndex` is
            // unchanged.
            if (radioButtonCustom.Checked)
            {
                try
                {
                    tmpCust = Convert.ToInt32(textBoxCustom.Text);
                }
                catch
                {
                    MessageBox.Show(this, ErrMsg, Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Only one radio button in the form can be checked, so exactly one of these
            // assignments runs. "Entire project" and "Selected tasks" both store -1.
            if (radioButton1week.Checked)
            {
                Global.app.activeView.ZoomIndex = 0;
            }
            if (radioButton2weeks.Checked)
            {
                Global.app.activeView.ZoomIndex = 1;
            }
            if (radioButton1month.Checked)
            {
                Global.app.activeView.ZoomIndex = 2;
            }
            if (radioButton3months.Checked)
            {
                Global.app.activeView.ZoomIndex = 3;
            }
            if (radioButtonEntireProject.Checked)
            {
                Global.app.activeView.ZoomIndex = -1;
            }
            if (radioButtonSelectedTask.Checked)
            {
                Global.app.activeView.ZoomIndex = -1;

            }
            if (radioButtonCustom.Checked)
            {
                Global.app.activeView.ZoomIndex = 6;
            }
            // If the chosen preset matches the unit code captured at open, the timescale is
            // already right. The dialog then closes with OK without touching `mNTimescale` or
            // `unitsOffset`. Custom matches only for a count of 1 with Half Year(s) while
            // `InitialState` is 5.
            if ((radioButton1week.Checked && InitialState == 1)
               || (radioButton2weeks.Checked && InitialState == 2)
               || (radioButton1month.Checked && InitialState == 3)
               || (radioButton3months.Checked && InitialState == 4)
               || (radioButtonCustom.Checked && InitialState == 5 && tmpCust == 1 && comboBoxCustom.SelectedIndex == 5))
            {
                DialogResult = DialogResult.OK;
                return;
            }

            // Integer division by 40; for example, a width of 800 gives 20 screens.
            screens = mTotalWidth / 40;
            // Preset spans in days: 7, 14, 30 and 91.
            if (radioButton1week.Checked)
            {
                mSelDays = 7;
            }
            if (radioButton2weeks.Checked)
            {
                mSelDays = 14;
            }
            if (radioButton1month.Checked)
            {
                mSelDays = 30;
            }
            if (radioButton3months.Checked)
            {
                mSelDays = 91;
            }

            // Uses the fractional day count between project start and finish, including any time
            // of day.
            if (radioButtonEntireProject.Checked)
            {
                TimeSpan mProjTS = mPFinish.Subtract(mPStart);
                mSelDays = mProjTS.TotalDays;
            }

            // Compares full ticks but stores `.Date`, so the span runs from midnight of the
            // earliest start to midnight of the latest finish. For example, a start of day 3 at
            // 14:00 and a finish of day 10 at 09:00 give 7 days.
            if (radioButtonSelectedTask.Checked)
            {
                foreach (Object mObj in mSelTasks)
                {
                    if (mObj != null && mObj is Task)
                    {
                        Task mFieldTask = (Task)mObj;
                        if (mFieldTask.IsNull == false)
                        {
                            if (mFieldTask.Start.Ticks < dtMin.Ticks)
                            {
                                dtMin = mFieldTask.Start.Date;
                            }
                            if (mFieldTask.Finish.Ticks > dtMax.Ticks)
                            {
                                dtMax = mFieldTask.Finish.Date;
                            }
                        }
                    }
                }
                //if task selected:
                mSelDays = dtMax.Subtract(dtMin).TotalDays;
            }

            // Custom count times a fixed length per unit, indexed by combo position: 1, 7, 10, 30,
            // 91, 182 and 365 days. For example, 2 Quarter(s) gives 182 days.
            if (radioButtonCustom.Checked)
            {
                if (comboBoxCustom.SelectedIndex == 0)
                {
                    mSelDays = tmpCust;
                }
                if (comboBoxCustom.SelectedIndex == 1)
                {
                    mSelDays = 7 * tmpCust;
                }
                if (comboBoxCustom.SelectedIndex == 2)
                {
                    mSelDays = 10 * tmpCust;
                }
                if (comboBoxCustom.SelectedIndex == 3)
                {
                    mSelDays = 30 * tmpCust;
                } 
                if (comboBoxCustom.SelectedIndex == 4)
                {
                    mSelDays = 91 * tmpCust;
                }
                if (comboBoxCustom.SelectedIndex == 5)
                {
                    mSelDays = 182 * tmpCust;
                }
                if (comboBoxCustom.SelectedIndex == 6)
                {
                    mSelDays = 365 * tmpCust;
                }
            }

            // The ranges of the next three checks overlap between 1 and 5. The later check runs
            // last and wins, so the effective bands are: under 0.25, 0.25 up to 1, 1 up to 8, and
            // 8 or more. For example, 91 days over 20 screens gives 4.55, which ends as Months
            // over Quarters.
            daysPerScreen = mSelDays / screens;
            if (daysPerScreen < 0.25)
            {
                mNTimescale.BottomTier.Units = UnitsTypes.kWeeks;           //Unit
                mNTimescale.MiddleTier.Units = UnitsTypes.kORWeeks;         //Picture    
                mNTimescale.BottomTier.Count = 1;
                mNTimescale.MiddleTier.Count = 1;
            }
            if (daysPerScreen >= 0.25 && daysPerScreen < 5)
            {
                mNTimescale.BottomTier.Units = UnitsTypes.kORWeeks;         //Unit
                mNTimescale.MiddleTier.Units = UnitsTypes.kMonths;          //Picture   
                mNTimescale.BottomTier.Count = 1;
                mNTimescale.MiddleTier.Count = 1;
            }
            if (daysPerScreen >= 1 && daysPerScreen < 8)
            {
                mNTimescale.BottomTier.Units = UnitsTypes.kMonths;          //Unit
                mNTimescale.MiddleTier.Units = UnitsTypes.kQuarters;        //Picture 
                mNTimescale.BottomTier.Count = 1;
                mNTimescale.MiddleTier.Count = 1;
            }
            // For wide spans, each entry divides days per screen by a unit length, and the unit
            // whose ratio is nearest 1 is chosen. Strict `<` keeps the earlier unit on a tie. For
            // example, 40 days gives 5.71, 4, 1.33, 0.44, 0.22 and 0.11; 1.33 is nearest, so index
            // 2 selects kHalfYears over kYears.
            if (daysPerScreen >= 8)
            {
                // Makes the gantt look like ms project
                double[,] days = new double[3, 6];
                // Holds the chosen column index (0 to 5) as a double; the branches below map it to
                // tier units.
                double mCurUnit=0;
                days[0, 0] = daysPerScreen / 7;                                 //Weeks
                days[0, 1] = daysPerScreen / 10;                                //Thirds of Months
                days[0, 2] = daysPerScreen / 30;                                //Months
                days[0, 3] = daysPerScreen / 90;                                //Quarters
                days[0, 4] = daysPerScreen / 182;                               //Half Years
                days[0, 5] = daysPerScreen / 365;                               //Years
                double closestToOne=double.MaxValue;
                for (int x=0;x<6;x++)
                {
                    if (Math.Abs(days[0, x] - 1) < closestToOne)
                    {
                        closestToOne = Math.Abs(days[0, x] - 1);                //Getting closest value to 1
                        mCurUnit = x;                                           //Filling CurUnit with Placeholder
                    }
                }

                if (mCurUnit==0)
                {
                    mNTimescale.BottomTier.Units = UnitsTypes.kMonths;          //Unit
                    mNTimescale.MiddleTier.Units = UnitsTypes.kQuarters;        //Picture 
                    mNTimescale.BottomTier.Count = 1;
                    mNTimescale.MiddleTier.Count = 1;
                }
                if (mCurUnit == 1)
                {
                    mNTimescale.BottomTier.Units = UnitsTypes.kQuarters;        //Unit
                    mNTimescale.MiddleTier.Units = UnitsTypes.kHalfYears;       //Picture 
                    mNTimescale.BottomTier.Count = 1;
                    mNTimescale.MiddleTier.Count = 1;
                }
                if (mCurUnit == 2)
                {
                    mNTimescale.BottomTier.Units = UnitsTypes.kHalfYears;       //Unit
                    mNTimescale.MiddleTier.Units = UnitsTypes.kYears;           //Picture 
                    mNTimescale.BottomTier.Count = 1;
                    mNTimescale.MiddleTier.Count = 1;
                }
                if (mCurUnit == 3)
                {
                    mNTimescale.BottomTier.Units = UnitsTypes.kYears;           //Unit
                    mNTimescale.MiddleTier.Units = UnitsTypes.kThirdYears;      //Picture 
                    mNTimescale.BottomTier.Count = 1;
                    mNTimescale.MiddleTier.Count = 1;
                }
                if (mCurUnit == 4)
                {
                    mNTimescale.BottomTier.Units = UnitsTypes.kThirdYears;          //Unit
                    mNTimescale.MiddleTier.Units = UnitsTypes.kHalfYear;        //Picture 
                    mNTimescale.BottomTier.Count = 1;
                    mNTimescale.MiddleTier.Count = 1;
                }
                if (mCurUnit == 5)
                {
                    mNTimescale.BottomTier.Units = UnitsTypes.kHalfYear;          //Unit
                    mNTimescale.MiddleTier.Units = UnitsTypes.kHalfYear;        //Picture 
                    mNTimescale.BottomTier.Count = 1;
                    mNTimescale.MiddleTier.Count = 1;
                }
            }

            // The project start is aligned to a boundary of the new bottom unit. It is needed only
            // to measure `unitsOffset` for selected tasks.
            DateTime dtStart = GanttUnit.SetStart(mPStart, mNTimescale.BottomTier.Units, mNTimescale.BottomYearStartMonth, mNTimescale.WeekStart);
            // Among the branches above, only index 5 sets equal bottom and middle units, and every
            // branch uses a count of 1, so this is true only there.
            mUnit = (mNTimescale.BottomTier.Units == mNTimescale.MiddleTier.Units) && (mNTimescale.BottomTier.Count == mNTimescale.MiddleTier.Count);

            // The per-unit step returned by `GetStep` is multiplied by the day span. `newSize`
            // then scales the current `Size` by width divided by that product. For example, width
            // 800, step 2, 91 days and `Size` 100 give 800 / 182 × 100, truncated to 439.
            double UnitWidth_New = GanttUnit.GetStep(mNTimescale, DatePattern, mNTimescale.BottomTier.Units, 100, 1, mUnit, 100, mUsageView ? 50 : -1);
            
            UnitWidth_New *= mSelDays;
            int newSize = (int)((mTotalWidth / UnitWidth_New) * (mNTimescale.Size));
            
            // Clamps the result to the range 25 to 1000 before it is stored.
            if (newSize < 25)
            {
                newSize = 25;                
            }
            if (newSize > 1000)
            {
                newSize = 1000;
            }
                
            mNTimescale.Size = newSize;

            // Both dates are aligned with the same unit, year start month and week start, so
            // `UnitsDif` counts whole bottom-tier units between them.
            if (radioButtonSelectedTask.Checked)
            {
                DateTime dtMin2 = GanttUnit.SetStart(dtMin, mNTimescale.BottomTier.Units, mNTimescale.BottomYearStartMonth, mNTimescale.WeekStart);
                unitsOffset = GanttUnit.UnitsDif(dtStart, dtMin2, mNTimescale.BottomTier.Units);
            }

            // Resets both tier labels to the date pattern's default format for the newly chosen
            // units; 1 is the bottom tier and 2 the middle tier.
            mNTimescale.BottomTier.Label = DatePattern.GetTimescaleDefaultID(1, mNTimescale.BottomTier.Units);
            mNTimescale.MiddleTier.Label = DatePattern.GetTimescaleDefaultID(2, mNTimescale.MiddleTier.Units);
      
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
