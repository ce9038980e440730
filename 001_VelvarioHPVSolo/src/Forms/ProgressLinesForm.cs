/*
 * Edits one ProgressLines settings object in a two-tab dialog. The constructor copies each setting
 * into the controls, and the CheckedChanged handlers then keep dependent controls enabled or
 * visible. btnOk_Click validates the input and writes every value back into the same ProgressLines
 * instance. The "selected progress lines" list is a 256-row owner-painted grid held in
 * GridColumns. A row is edited through textBoxField and an in-grid text box, arrow button and
 * calendar that live in GridColumn's static fields, and AcceptAndSave is the single point that
 * date-checks text and stores it into a row. GridType tracks which of four pictures is the chosen
 * progress-line type and swaps their images when the choice changes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Forms
{
    public partial class ProgressLinesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// These localized strings are read in field initializers, which run before the constructor
        /// body, so Global.lang must already be loaded when the form is created. msgError is shown
        /// by AcceptAndSave and msgWeeklyError by btnOk_Click. msgWarning has "$COUNT$" replaced by
        /// the date count, and Header becomes the grid's column title.
        /// </summary>
        private string msgError = Global.lang.HPVDictionary["kFRMProgressLines_ErrMsg"].ToString();
        private string msgWeeklyError = Global.lang.HPVDictionary["kFRMProgressLines_WeeklyErrMsg"].ToString();
        private string msgWarning = Global.lang.HPVDictionary["kFRMProgressLines_WarningMsg"].ToString();
        private string Header = Global.lang.HPVDictionary["kFRMProgressLines_CalendarHeader"].ToString();

        /// <summary>
        /// Taken from Global.app.mFile in the constructor. It supplies Lang to SetLanguage and
        /// DatePattern to ComboAddLabelFormat, so it must be set before either one runs.
        /// </summary>
        private MPPFile mFile;
        private ProgressLines mProgressLines;
        /// <summary>
        /// Returns the instance passed to the constructor, not a copy. btnOk_Click and
        /// buttonChangeFont_Click write straight into it, so the caller sees the changes without
        /// any further copy step.
        /// </summary>
        public ProgressLines ProgressLines
        {
            get { return mProgressLines; }
            set { mProgressLines = value; }
        }
        /// <summary>
        /// Sixteen entries whose array index is the owner-drawn item index in the four line-color
        /// combos, which each hold 16 items. On save the selected index is cast to ColorEnum, so
        /// reordering this array changes which stored value a color maps to.
        /// </summary>
        public ColorItem[] ColorItems = new ColorItem[]{
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Black"].ToString(),System.Drawing.Color.Black),                                                           
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Red"].ToString(),System.Drawing.Color.Red),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Yellow"].ToString(),System.Drawing.Color.Yellow),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Lime"].ToString(),System.Drawing.Color.Lime),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Aqua"].ToString(),System.Drawing.Color.Aqua),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Blue"].ToString(),System.Drawing.Color.Blue),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Fuchsia"].ToString(),System.Drawing.Color.Fuchsia),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_White"].ToString(),System.Drawing.Color.White),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Maroon"].ToString(),System.Drawing.Color.Maroon),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Green"].ToString(),System.Drawing.Color.Green),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Olive"].ToString(),System.Drawing.Color.Olive),                                                           
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Navy"].ToString(),System.Drawing.Color.Navy),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Purple"].ToString(),System.Drawing.Color.Purple),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Teal"].ToString(),System.Drawing.Color.Teal),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Gray"].ToString(),System.Drawing.Color.Gray),
                                               new ColorItem(Global.lang.HPVDictionary["kColor_Silver"].ToString(),System.Drawing.Color.Silver)};

        /// <summary>
        /// Twelve "every N" labels. Combo index i stands for an interval of i+1: the constructor
        /// loads Every - 1 and btnOk_Click stores SelectedIndex + 1. For example, "every 3" sits at
        /// index 2 and is saved as 3.
        /// </summary>
        public string[] EveryItems = new string[]{Global.lang.HPVDictionary["kFRMProgressLines_every1"].ToString(),
                                                     Global.lang.HPVDictionary["kFRMProgressLines_every2"].ToString(),
                                                     Global.lang.HPVDictionary["kFRMProgressLines_every3"].ToString(),
                                                     Global.lang.HPVDictionary["kFRMProgressLines_every4"].ToString(),
                                                     Global.lang.HPVDictionary["kFRMProgressLines_every5"].ToString(),
                                                     Global.lang.HPVDictionary["kFRMProgressLines_every6"].ToString(),
                                                     Global.lang.HPVDictionary["kFRMProgressLines_every7"].ToString(),
                                                     Global.lang.HPVDictionary["kFRMProgressLines_every8"].ToString(),
                                                     Global.lang.HPVDictionary["kFRMProgressLines_every9"].ToString(),
                                                     Global.lang.HPVDictionary["kFRMProgressLines_every10"].ToString(),
                                                     Global.lang.HPVDictionary["kFRMProgressLines_every11"].ToString(),
                                                     Global.lang.HPVDictionary["kFRMProgressLines_every12"].ToString()};

        /// <summary>
        /// Five ordinal labels. They are stored one-based like EveryItems, so index 4 ("Last") is
        /// saved as WhenEnum 5 and loaded back with When - 1.
        /// </summary>
        public string[] WhenItems = new string[]{Global.lang.HPVDictionary["kFRMProgressLines_First"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Second"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Third"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Fourth"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Last"].ToString()};

        /// <summary>
        /// Ten day-type labels. Unlike the other two arrays they map without an offset:
        /// SelectedIndex is cast straight to TypeEnum, and Type is loaded straight into
        /// SelectedIndex. Sunday is 0 and Workday is 8.
        /// </summary>
        public string[] TypeItems = new string[]{Global.lang.HPVDictionary["kFRMProgressLines_Sunday"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Monday"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Tuesday"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Wednesday"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Thursday"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Friday"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Saturday"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Day"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Workday"].ToString(),
                                                    Global.lang.HPVDictionary["kFRMProgressLines_Nonworking_day"].ToString()};

        /// <summary>
        /// Fixed number of grid rows. The constructor loads at most this many dates from
        /// ProgressLinesDateList, and btnOk_Click scans exactly this many rows when rebuilding the
        /// list.
        /// </summary>
        private int RowsCount = 256;

        /// <summary>
        /// X is kept at 0 because GetCell never returns another column. Y is the absolute row index
        /// into GridColumns, not the on-screen row.
        /// </summary>
        private Point mSelectedCell = new Point(0, 0);
        /// <summary>
        /// Assigning a cell, even the same one again, opens the in-grid editor on that row. It sets
        /// EditMode, moves the shared textBoxList to the row's on-screen position, fills it with
        /// the row's stored text and re-parents the arrow and calendar. btnDelete_Click and
        /// textBoxField_TextChanged rely on self-assignment to refresh the editor.
        /// </summary>
        private Point SelectedCell
        {
            get { return mSelectedCell; }
            set
            {
                mSelectedCell = value;
                // Setting EditMode to true never triggers validation; the setter only calls
                // AcceptAndSave on a change from true to false.
                EditMode = true;
                const int xCell = (1);
                // This is the on-screen top of the row. For example, row 10 with the scroll bar at
                // 4 gives (10 - 4) * 17 + 1 = 103 pixels into panelColumns.
                int yCell = (mSelectedCell.Y - vScrollBar.Value) * ProgressLinesForm.GridColumn.Height + 1;
                this.panelColumns.Focus();
                // Clearing first ensures panelColumns holds only this row's text box and arrow.
                // The same static controls are moved rather than recreated for each row.
                this.panelColumns.Controls.Clear();
                // The box is hidden while it is re-added and moved, then shown once it sits at the
                // new row.
                ProgressLinesForm.GridColumn.textBoxList.Visible = false;
                this.panelColumns.Controls.Add(ProgressLinesForm.GridColumn.textBoxList);
                ProgressLinesForm.GridColumn.textBoxList.Location = new Point(xCell, yCell);
                ProgressLinesForm.GridColumn.textBoxList.Visible = true;
                ProgressLinesForm.GridColumn.textBoxList.Text = GridColumns[mSelectedCell.Y].Fields;
                this.panelColumns.Controls.Add(ProgressLinesForm.GridColumn.buttonArrow);
                ProgressLinesForm.GridColumn.monthCalendar.Visible = false;
                // The calendar goes on the form instead of the grid panel so that
                // buttonArrow_Click can place it outside the panel's bounds. It stays hidden until
                // the arrow is clicked.
                this.Controls.Add(ProgressLinesForm.GridColumn.monthCalendar);
            }
        }

        /// <summary>
        /// Turning editing off first commits the text through AcceptAndSave. If the text is not a
        /// date, the setter returns early and editing stays on.
        /// </summary>
        private bool EditMode
        {
            get { return mEditMode; }
            set
            {
                // Only a true-to-false change validates. A rejected value leaves mEditMode
                // unchanged, and AcceptAndSave has already shown the error and refocused the
                // field.
                if (!value && mEditMode)
                    if (!AcceptAndSave()) return;
                mEditMode = value;
                // Leaving edit mode removes the in-grid editor controls and hides the small accept
                // and erase buttons next to textBoxField.
                if (!mEditMode)
                {
                    this.panelColumns.Controls.Clear();
                    buttonAccept.Visible = false;
                    buttonErase.Visible = false;
                }
                // The grid is repainted in both cases, because panelColumns_Paint draws the
                // selection and mirrors the selected row into textBoxField depending on EditMode.
                panelColumns.Invalidate();
            }
        }

        /// <summary>
        /// One entry per grid row, each holding that row's raw text. btnDelete_Click shifts the
        /// entries, and btnOk_Click parses them back into dates.
        /// </summary>
        private GridColumn[] GridColumns;
        private GridType GridTypes;
        /// <summary>
        /// Number of whole rows that fit in panelColumns: 121 / 17 = 7. It is used for the scroll
        /// bar's LargeChange and the paint loops.
        /// </summary>
        private int VisibleRowsCount;
        private bool mEditMode = false;
        /// <summary>
        /// Set by vScrollBar_Scroll and cleared by the next panelColumns_Paint, which is the only
        /// place that repositions the editor after a scroll.
        /// </summary>
        private bool Scroll = false;
        /// <summary>
        /// Static, so it is shared by every instance of this dialog for the life of the process.
        /// Once the user accepts the many-dates warning, it is not shown again in any later dialog.
        /// </summary>
        private static bool ShowWarning = true;
        /// <summary>
        /// The last date picked in the month calendar, assigned in monthCalendar_DateSelected.
        /// </summary>
        private DateTime DateSelected;
        #region Inialization
        /// <summary>
        /// The order of steps matters. mFile must be set before SetLanguage reads mFile.Lang.
        /// InitializeComponent must run before any control is touched and before resources is used
        /// for the arrow images. GridTypes.imageListLineType must be assigned before
        /// ProgressLineType, whose setter reads those images.
        /// </summary>
        public ProgressLinesForm(ProgressLines mProgressLines)
        {
            mFile = Global.app.mFile;
            this.mProgressLines = mProgressLines;
            InitializeComponent();

            // ByPass true makes SetLanguage replace the designer texts whatever the current
            // language is.
            SetLanguage(true);

            // Setting Checked raises the CheckedChanged handlers wired in InitializeComponent, so
            // loading a true Status also enables that group's radio buttons. A false Status raises
            // no event, so the radios keep the disabled state the designer gave them.
            this.chkAlwayDisplayCurrentProgressLine.Checked = ProgressLines.ProgressLinesAlwaysDisplayCurrent.Status;
            this.radioAtProjectStatusDate.Checked = (ProgressLines.ProgressLinesAlwaysDisplayCurrent.Value == ProgressLinesAlwaysDisplayCurrent.ValueEnum.ProjectStatusDate);
            this.radioAtCurrentDate.Checked = (ProgressLines.ProgressLinesAlwaysDisplayCurrent.Value == ProgressLinesAlwaysDisplayCurrent.ValueEnum.CurrentDate);

            this.chkDisplayProgressLinesAtRecurringIntervals.Checked = ProgressLines.ProgressLinesRecurringInterval.Status;
            // Whichever radio becomes checked raises its handler, which shows the matching Daily,
            // Weekly or Monthly group. If none matches, the designer's default stays, with only
            // the Weekly group visible.
            this.radioDaily.Checked = (ProgressLines.ProgressLinesRecurringInterval.Value == ProgressLinesRecurringIntervals.RecurringValueEnum.Daily);
            this.radioWeekly.Checked = (ProgressLines.ProgressLinesRecurringInterval.Value == ProgressLinesRecurringIntervals.RecurringValueEnum.Weekly);
            this.radioMonthly.Checked = (ProgressLines.ProgressLinesRecurringInterval.Value == ProgressLinesRecurringIntervals.RecurringValueEnum.Monthly);

            this.comboDailyEvery.Items.AddRange(this.EveryItems);
            // Every is one-based, so it is shifted down by one. A value past 12 makes
            // SelectedIndex throw ArgumentOutOfRangeException. A value of 0 gives -1, which leaves
            // the combo with no selection.
            this.comboDailyEvery.SelectedIndex = (int)ProgressLines.ProgressLinesRecurringInterval.IntervalDaily.Every - 1;
            this.radioDay.Checked = (ProgressLines.ProgressLinesRecurringInterval.IntervalDaily.Day == ProgressLinesRecurringIntervals.RecurringDaily.RecurringDailyEnum.Day);
            this.radioWorkDay.Checked = (ProgressLines.ProgressLinesRecurringInterval.IntervalDaily.Day == ProgressLinesRecurringIntervals.RecurringDaily.RecurringDailyEnum.Weekday);

            this.comboWeeklyEvery.Items.AddRange(this.EveryItems);
            this.comboWeeklyEvery.SelectedIndex = (int)ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Every - 1;
            this.chkSun.Checked = (ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Sun);
            this.chkMon.Checked = (ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Mon);
            this.chkTue.Checked = (ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Tue);
            this.chkWed.Checked = (ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Wed);
            this.chkThu.Checked = (ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Thu);
            this.chkFri.Checked = (ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Fri);
            this.chkSat.Checked = (ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Sat);

            // Only radioMonthlyDay has a handler. Checking it enables the day-of-month controls
            // and disables the "The" controls. For SpecificDay no event fires, and the designer's
            // defaults already have the day-of-month controls disabled and the "The" controls
            // enabled.
            this.radioMonthlyDay.Checked = (ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.Value == ProgressLinesRecurringIntervals.RecurringMonthly.ValueEnum.CalendarDay);
            this.radioMonthlyThe.Checked = (ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.Value == ProgressLinesRecurringIntervals.RecurringMonthly.ValueEnum.SpecificDay);
            // NumericUpDown rejects values outside its Minimum of 1 and its default Maximum of 100
            // with ArgumentOutOfRangeException.
            this.numericUpDownMonthly.Value = ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.DayValue;
            this.comboMonthlyEvery1.Items.AddRange(this.EveryItems);
            this.comboMonthlyEvery1.SelectedIndex = (int)ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.DayEvery - 1;
            this.comboMonthlyEvery2.Items.AddRange(this.EveryItems);
            this.comboMonthlyEvery2.SelectedIndex = (int)ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.Every - 1;
            this.comboMonthlyFirstLast.Items.AddRange(this.WhenItems);
            this.comboMonthlyFirstLast.SelectedIndex = (int)ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.When - 1;
            this.comboMonthlyWorkday.Items.AddRange(this.TypeItems);
            // Type is zero-based, so it is loaded without the -1 used for the other combos.
            this.comboMonthlyWorkday.SelectedIndex = (int)ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.Type;

            this.radioProjectStart.Checked = (ProgressLines.ProgressLinesRecurringInterval.BeginAt.Begin == ProgressLinesRecurringIntervals.RecurringBeginAt.ValueEnum.ProjectStart);
            this.radioCalendar.Checked = (ProgressLines.ProgressLinesRecurringInterval.BeginAt.Begin == ProgressLinesRecurringIntervals.RecurringBeginAt.ValueEnum.Calendar);
            // DateTimePicker.Value throws ArgumentOutOfRangeException for a date outside the
            // picker's MinDate and MaxDate range.
            this.dateTimeBeginAt.Value = ProgressLines.ProgressLinesRecurringInterval.BeginAt.DateCustom;

            this.chkDisplaySelectedProgressLines.Checked = ProgressLines.ProgressLinesDateList.Status;
            this.radioActualPlan.Checked = (ProgressLines.ProgressLinesRelationTo.Value == ProgressLinesRelationTo.ValueEnum.ActualPlan);
            this.radioBaselinePlan.Checked = (ProgressLines.ProgressLinesRelationTo.Value == ProgressLinesRelationTo.ValueEnum.BaselinePlan);

            // The designer gives these combos 6 line types, 16 colors and 21 shapes, and each
            // stored value is used directly as an item index. Values beyond those counts make
            // SelectedIndex throw.
            this.comboLineType1.SelectedIndex = (int)ProgressLines.ProgressLinesLineStyle.LineTypeCurrent;
            this.cboLineColor1.SelectedIndex = (int)ProgressLines.ProgressLinesLineStyle.LineColorCurrent;
            this.comboPointShape1.SelectedIndex = ProgressLines.ProgressLinesLineStyle.LinePointShapeCurrent;
            this.cboLineColor3.SelectedIndex = (int)ProgressLines.ProgressLinesLineStyle.LinePointColorCurrent;
            this.comboLineType2.SelectedIndex = (int)ProgressLines.ProgressLinesLineStyle.LineTypeAllOther;
            this.cboLineColor2.SelectedIndex = (int)ProgressLines.ProgressLinesLineStyle.LineColorAllOther;
            this.comboPointShape2.SelectedIndex = ProgressLines.ProgressLinesLineStyle.LinePointShapeAllOther;
            this.cboLineColor4.SelectedIndex = (int)ProgressLines.ProgressLinesLineStyle.LinePointColorAllOther;

            this.checkShowDateForEachProgressLine.Checked = ProgressLines.ProgressLinesDateDisplay.Show;
            // This selects the format sample whose ID equals the stored value. If no sample
            // matches, the combo is left without a selection, and btnOk_Click reads SelectedItem.
            this.ComboAddLabelFormat(this.comboFormat, UnitsTypes.Date, ProgressLines.ProgressLinesDateDisplay.Value);

            //
            // buttonArrow
            //
            ProgressLinesForm.GridColumn.buttonArrow = new System.Windows.Forms.Button();
            ProgressLinesForm.GridColumn.buttonArrow.BackColor = System.Drawing.SystemColors.Control;
            ProgressLinesForm.GridColumn.buttonArrow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonArrow.BackgroundImage")));
            ProgressLinesForm.GridColumn.buttonArrow.FlatAppearance.BorderColor = System.Drawing.Color.White;
            ProgressLinesForm.GridColumn.buttonArrow.FlatAppearance.BorderSize = 0;
            ProgressLinesForm.GridColumn.buttonArrow.Image = ((System.Drawing.Image)(resources.GetObject("buttonArrow.Image")));
            // Both the position and visibility set here are temporary: textBoxList_Enter moves the
            // arrow to the right edge of the row's text box and shows it.
            ProgressLinesForm.GridColumn.buttonArrow.Location = new System.Drawing.Point(105, -1);
            ProgressLinesForm.GridColumn.buttonArrow.Name = "buttonArrow";
            ProgressLinesForm.GridColumn.buttonArrow.Size = new System.Drawing.Size(18, 18);
            ProgressLinesForm.GridColumn.buttonArrow.TabIndex = 0;
            ProgressLinesForm.GridColumn.buttonArrow.UseVisualStyleBackColor = false;
            ProgressLinesForm.GridColumn.buttonArrow.Visible = false;
            ProgressLinesForm.GridColumn.buttonArrow.Enter += new System.EventHandler(this.buttonArrow_Enter);
            ProgressLinesForm.GridColumn.buttonArrow.Click += new System.EventHandler(this.buttonArrow_Click);
            ProgressLinesForm.GridColumn.buttonArrow.Leave += new System.EventHandler(this.buttonArrow_Leave);

            //
            // monthCalendar
            //
            ProgressLinesForm.GridColumn.monthCalendar = new System.Windows.Forms.MonthCalendar();
            ProgressLinesForm.GridColumn.monthCalendar.Location = new System.Drawing.Point(195, 45);
            ProgressLinesForm.GridColumn.monthCalendar.Name = "monthCalendar";
            // Picking a date writes it into the editing row through monthCalendar_DateSelected.
            ProgressLinesForm.GridColumn.monthCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar_DateSelected);

            //
            // textBoxList
            //
            ProgressLinesForm.GridColumn.textBoxList = new System.Windows.Forms.TextBox();
            ProgressLinesForm.GridColumn.textBoxList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            ProgressLinesForm.GridColumn.textBoxList.Location = new System.Drawing.Point(1, 3);
            ProgressLinesForm.GridColumn.textBoxList.Name = "textBoxList";
            ProgressLinesForm.GridColumn.textBoxList.Size = new System.Drawing.Size(123, 14);
            ProgressLinesForm.GridColumn.textBoxList.TabIndex = 0;
            // TextChanged mirrors typing into textBoxField. Enter and Leave show and hide the
            // accept and erase buttons, and KeyDown commits on Enter.
            ProgressLinesForm.GridColumn.textBoxList.TextChanged += new System.EventHandler(this.textBoxList_TextChanged);
            ProgressLinesForm.GridColumn.textBoxList.Enter += new System.EventHandler(this.textBoxList_Enter);
            ProgressLinesForm.GridColumn.textBoxList.Leave += new System.EventHandler(this.textBoxList_Leave);
            ProgressLinesForm.GridColumn.textBoxList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxList_KeyDown);

            ProgressLinesForm.GridColumn.Titles = Header;

            // Header text is centered horizontally and aligned to the bottom of the header strip.
            // Cell text below is drawn left-aligned, also against the bottom edge.
            ProgressLinesForm.GridColumn.HeaderFormat = new System.Drawing.StringFormat();
            ProgressLinesForm.GridColumn.HeaderFormat.Alignment = System.Drawing.StringAlignment.Center;
            ProgressLinesForm.GridColumn.HeaderFormat.LineAlignment = System.Drawing.StringAlignment.Far;

            // A dash pattern of { 1, 1 } draws one pixel on and one pixel off, giving dotted row
            // separators.
            ProgressLinesForm.GridColumn.LinePen = new Pen(System.Drawing.Color.Black);
            ProgressLinesForm.GridColumn.LinePen.DashPattern = new float[] { 1, 1 };

            ProgressLinesForm.GridColumn.CellFormat = new System.Drawing.StringFormat();
            ProgressLinesForm.GridColumn.CellFormat.Alignment = System.Drawing.StringAlignment.Near;
            ProgressLinesForm.GridColumn.CellFormat.LineAlignment = System.Drawing.StringAlignment.Far;

            // With 7 visible rows, LargeChange is 7 and Maximum is 254. A WinForms scroll bar's
            // highest reachable Value is Maximum - LargeChange + 1 = 248. Paint draws rows Value
            // through Value + 7, so the last reachable view shows rows 248 to 255, which is
            // exactly the final row of 256.
            this.VisibleRowsCount = this.panelColumns.Height / ProgressLinesForm.GridColumn.Height;
            this.GridColumns = new ProgressLinesForm.GridColumn[RowsCount];
            this.vScrollBar.LargeChange = VisibleRowsCount;
            this.vScrollBar.Maximum = RowsCount - 2;
            for (int i = 0; i < RowsCount; i++)
            {
                // A null list leaves every row blank. Only the first 256 entries are loaded, and
                // each entry must be a boxed DateTime for the cast to succeed. Rows keep only the
                // short-date text, so any time of day is dropped.
                if ((ProgressLines.ProgressLinesDateList.List != null) && (i < ProgressLines.ProgressLinesDateList.List.Count))
                {
                    DateTime date = (DateTime)ProgressLines.ProgressLinesDateList.List[i];
                    this.GridColumns[i] = new GridColumn(date);
                }
                else
                {
                    this.GridColumns[i] = new GridColumn();
                }
            }
            // The four pictures are created here, given the shared image list and laid out in
            // panel3. Their images are assigned later, once ProgressLineType is set.
            this.GridTypes = new GridType();
            this.GridTypes.panelLeftTop = new System.Windows.Forms.PictureBox();
            this.GridTypes.panelRightTop = new System.Windows.Forms.PictureBox();
            this.GridTypes.panelLeftBottom = new System.Windows.Forms.PictureBox();
            this.GridTypes.panelRightBottom = new System.Windows.Forms.PictureBox();
            this.GridTypes.imageListLineType = this.imageListLineType;
            this.panel3.Controls.Add(this.GridTypes.panelRightBottom);
            this.panel3.Controls.Add(this.GridTypes.panelLeftBottom);
            this.panel3.Controls.Add(this.GridTypes.panelRightTop);
            this.panel3.Controls.Add(this.GridTypes.panelLeftTop);
            this.panel3.Visible = true;
            //
            // panelLeftTop
            //
            this.GridTypes.panelLeftTop.Location = new System.Drawing.Point(0, 0);
            this.GridTypes.panelLeftTop.Name = "panelLeftTop";
            this.GridTypes.panelLeftTop.Size = new System.Drawing.Size(70, 70);
            this.GridTypes.panelLeftTop.TabIndex = 0;
            this.GridTypes.panelLeftTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.GridTypes.panelLeftTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelLeftTop_MouseDown);
            this.GridTypes.panelLeftTop.Visible = true;
            //
            // panelRightTop
            //
            this.GridTypes.panelRightTop.Location = new System.Drawing.Point(71, 0);
            this.GridTypes.panelRightTop.Name = "panelRightTop";
            this.GridTypes.panelRightTop.Size = new System.Drawing.Size(70, 70);
            this.GridTypes.panelRightTop.TabIndex = 1;
            this.GridTypes.panelRightTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.GridTypes.panelRightTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelRightTop_MouseDown);
            this.GridTypes.panelRightTop.Visible = true;
            //
            // panelLeftBottom
            //
            this.GridTypes.panelLeftBottom.Location = new System.Drawing.Point(0, 71);
            this.GridTypes.panelLeftBottom.Name = "panelLeftBottom";
            this.GridTypes.panelLeftBottom.Size = new System.Drawing.Size(70, 70);
            this.GridTypes.panelLeftBottom.TabIndex = 2;
            this.GridTypes.panelLeftBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.GridTypes.panelLeftBottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelLeftBottom_MouseDown);
            this.GridTypes.panelLeftBottom.Visible = true;
            //
            // panelRightBottom
            //
            this.GridTypes.panelRightBottom.Location = new System.Drawing.Point(71, 71);
            this.GridTypes.panelRightBottom.Name = "panelRightBottom";
            this.GridTypes.panelRightBottom.Size = new System.Drawing.Size(70, 70);
            this.GridTypes.panelRightBottom.TabIndex = 3;
            this.GridTypes.panelRightBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.GridTypes.panelRightBottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelRightBottom_MouseDown);
            this.GridTypes.panelRightBottom.Visible = true;

            // This is the first assignment, made while isEmpty is still true, so the setter gives
            // all four pictures an image before marking the stored type as selected.
            this.GridTypes.ProgressLineType = ProgressLines.ProgressLinesType.Type;
        }

        #endregion
        #region Progress Line Types

        #region Private

        /// <summary>
        /// Each picture's MouseDown stores its own type. GridType swaps only the images whose
        /// selected state changed.
        /// </summary>
        private void panelLeftTop_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            GridTypes.ProgressLineType = ProgressLinesType.TypeEnum.LeftTop;
        }

        private void panelRightTop_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            GridTypes.ProgressLineType = ProgressLinesType.TypeEnum.RightTop;
        }

        private void panelLeftBottom_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            GridTypes.ProgressLineType = ProgressLinesType.TypeEnum.LeftBottom;
        }

        private void panelRightBottom_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            GridTypes.ProgressLineType = ProgressLinesType.TypeEnum.RightBottom;
        }

        #endregion

        #endregion
        #region Dates and Interval

        #region Private

        /// <summary>
        /// Every control in the group except the checkbox itself follows the checkbox, so the two
        /// radio buttons are usable only while the current line is enabled.
        /// </summary>
        private void chkBoxAlwayDisplayCurrentProgressLine_CheckedChanged(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Control pControl in this.groupAlwaysDisplayCurrentProgressLines.Controls)
                if (!pControl.Equals(this.chkAlwayDisplayCurrentProgressLine))
                    pControl.Enabled = this.chkAlwayDisplayCurrentProgressLine.Checked;
        }

        /// <summary>
        /// The Daily, Weekly and Monthly groups share one location in panel2, so each radio handler
        /// hides the other two groups and shows its own.
        /// </summary>
        private void radioWeekly_CheckedChanged(object sender, System.EventArgs e)
        {
            this.groupDaily.Visible = false;
            this.groupWeekly.Visible = true;
            this.groupMonthly.Visible = false;
        }

        /// <summary>
        /// The group's other children are panel2 and panel1. Disabling them also disables
        /// everything inside, including the interval combos, the weekday boxes and the start date.
        /// </summary>
        private void chkDisplayProgressLinesAtRecurringIntervals_CheckedChanged(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Control pControl in this.groupDisplayProgressLinesAtRecurringIntervals.Controls)
                if (!pControl.Equals(this.chkDisplayProgressLinesAtRecurringIntervals))
                    pControl.Enabled = this.chkDisplayProgressLinesAtRecurringIntervals.Checked;
        }

        private void radioDaily_CheckedChanged(object sender, System.EventArgs e)
        {
            this.groupDaily.Visible = true;
            this.groupWeekly.Visible = false;
            this.groupMonthly.Visible = false;
        }

        private void radioMonthly_CheckedChanged(object sender, System.EventArgs e)
        {
            this.groupDaily.Visible = false;
            this.groupWeekly.Visible = false;
            this.groupMonthly.Visible = true;
        }

        /// <summary>
        /// This handler runs when radioMonthlyDay becomes checked and also when it becomes
        /// unchecked. That is enough to switch both control sets, so radioMonthlyThe needs no
        /// handler of its own.
        /// </summary>
        private void radioMonthlyDay_CheckedChanged(object sender, System.EventArgs e)
        {
            this.numericUpDownMonthly.Enabled = this.radioMonthlyDay.Checked;
            this.labelMonthlyOf1.Enabled = this.radioMonthlyDay.Checked;
            this.comboMonthlyEvery1.Enabled = this.radioMonthlyDay.Checked;
            this.labelMonth1.Enabled = this.radioMonthlyDay.Checked;
            this.comboMonthlyFirstLast.Enabled = this.radioMonthlyThe.Checked;
            this.comboMonthlyWorkday.Enabled = this.radioMonthlyThe.Checked;
            this.labelMonthlyOf2.Enabled = this.radioMonthlyThe.Checked;
            this.comboMonthlyEvery2.Enabled = this.radioMonthlyThe.Checked;
            this.labelMonth2.Enabled = this.radioMonthlyThe.Checked;
        }


        #endregion

        #endregion
        #region Line Style

        #region Private

        /// <summary>
        /// The color combos are OwnerDrawFixed, so each visible item is painted by ComboAddColors
        /// using the item's index into ColorItems.
        /// </summary>
        private void cboLineColor1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (sender == null) return;
            ComboAddColors((sender as ComboBox), e);
        }

        /// <summary>
        /// Shape items are drawn by index through ComboAddShape. Their designer strings are not
        /// what gets drawn.
        /// </summary>
        private void comboPointShape1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (sender == null) return;
            ComboAddShape((sender as ComboBox), e);
        }

        private void comboPointShape2_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (sender == null) return;
            ComboAddShape((sender as ComboBox), e);
        }

        /// <summary>
        /// Draws a vertical divider at x = 285, between the "current" column of combos (x 166 to
        /// 278) and the "all other" column (from x 295).
        /// </summary>
        private void groupLineStyle_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.DrawLine(new Pen(System.Drawing.Color.Black, 1), 285, 48, 285, 190);
        }

        private void cboLineColor2_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (sender == null) return;
            ComboAddColors((sender as ComboBox), e);
        }

        private void cboLineColor3_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (sender == null) return;
            ComboAddColors((sender as ComboBox), e);
        }

        private void cboLineColor4_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (sender == null) return;
            ComboAddColors((sender as ComboBox), e);
        }

        /// <summary>
        /// Line-type items are drawn by index through ComboAddLines. The same index is saved as the
        /// dash style.
        /// </summary>
        private void comboLineType1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (sender == null) return;
            ComboAddLines((sender as ComboBox), e);
        }

        private void comboLineType2_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (sender == null) return;
            ComboAddLines((sender as ComboBox), e);
        }

        #endregion

        #region Date Display

        /// <summary>
        /// The format combo, its label and the font button are enabled only while dates are shown
        /// on progress lines.
        /// </summary>
        private void checkShowDateForEachProgressLine_CheckedChanged(object sender, System.EventArgs e)
        {
            foreach (Control pControl in this.groupDateDisplay.Controls)
                if (!pControl.Equals(this.checkShowDateForEachProgressLine))
                    pControl.Enabled = this.checkShowDateForEachProgressLine.Checked;
        }

        #endregion

        #endregion
        #region Progress Line Selection

        #region Private

        /// <summary>
        /// Unchecking disables panelBack, which disables the whole grid editor, and also hides the
        /// small white strip beside textBoxField.
        /// </summary>
        private void chkDisplaySelectedProgressLines_CheckedChanged(object sender, System.EventArgs e)
        {
            this.panelTextBoxField.Visible = chkDisplaySelectedProgressLines.Checked;
            this.panelBack.Enabled = chkDisplaySelectedProgressLines.Checked;
            this.btnDelete.Enabled = chkDisplaySelectedProgressLines.Checked;
        }

        /// <summary>
        /// Rows below the selection move up by one and a fresh blank row fills the end. For
        /// example, deleting row 2 from [a, b, c, d] gives [a, b, d, ""]. Reassigning SelectedCell
        /// reloads the editor from the row now in that position, and SetText copies it into
        /// textBoxField, replacing any unsaved text.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            for (int i = SelectedCell.Y; i < this.GridColumns.Length - 1; i++)
                this.GridColumns[i] = GridColumns[i + 1];
            this.GridColumns[this.GridColumns.Length - 1] = new ProgressLinesForm.GridColumn();
            this.SelectedCell = this.SelectedCell;
            this.SetText();
        }

        #endregion

        #region Public

        /// <summary>
        /// Both begin-at handlers read radioCalendar, so the date picker is enabled only for the
        /// calendar option, whichever of the two events fires.
        /// </summary>
        private void radioProjectStart_CheckedChanged(object sender, System.EventArgs e)
        {
            this.dateTimeBeginAt.Enabled = radioCalendar.Checked;
        }

        private void radioCalendar_CheckedChanged(object sender, System.EventArgs e)
        {
            this.dateTimeBeginAt.Enabled = radioCalendar.Checked;
        }
        #endregion

        #endregion
        #region Progress Lines List

        #region Private

        /// <summary>
        /// The header has a single column. The rectangle starts at x = 0 plus a zero width, so it
        /// spans x 0 to 125 at the panel's full height, with a raised border and the centered
        /// title.
        /// </summary>
        private void panelHeader_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Rectangle pRectangle = new Rectangle(0, 0, 0, this.panelHeader.Height);
            System.Drawing.Graphics pGraphics = e.Graphics;

            pRectangle.X += pRectangle.Width;
            pRectangle.Width = GridColumn.Width;

            System.Windows.Forms.ControlPaint.DrawBorder3D(pGraphics, pRectangle, System.Windows.Forms.Border3DStyle.RaisedInner);
            pGraphics.DrawString(ProgressLinesForm.GridColumn.Titles, this.panelHeader.Font, System.Drawing.Brushes.Black, pRectangle, ProgressLinesForm.GridColumn.HeaderFormat);
        }

        /// <summary>
        /// Paints the rows from the scroll position down. The selected row is drawn white on black,
        /// and dotted separators go underneath. When a scroll happened during editing, it first
        /// moves the in-grid text box to the selected row's new position and hides it if that row
        /// is scrolled out of view.
        /// </summary>
        private void panelColumns_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Rectangle Rect = new Rectangle(0, 0, 0, ProgressLinesForm.GridColumn.Height);
            System.Drawing.Graphics pGraphics = e.Graphics;
            int RowStart = this.vScrollBar.Value;
            ProgressLinesForm.GridColumn.buttonArrow.Visible = false;
            if (Scroll && EditMode)
            {
                // The row is on screen when it lies within the 7 whole rows starting at the scroll
                // value. For example, with Value 10, rows 10 to 16 count as visible.
                bool Visible = (SelectedCell.Y >= RowStart) && (SelectedCell.Y < (RowStart + VisibleRowsCount));
                ProgressLinesForm.GridColumn.textBoxList.Location = new Point(ProgressLinesForm.GridColumn.textBoxList.Location.X, (SelectedCell.Y - this.vScrollBar.Value) * ProgressLinesForm.GridColumn.Height + 1);
                ProgressLinesForm.GridColumn.textBoxList.Visible = Visible;
                Scroll = false;
            }
            // The loop runs VisibleRowsCount + 1 times, drawing 8 rows so that the partly visible
            // last row is painted too. The scroll limit keeps the index at 255 or below.
            for (int i = RowStart; i <= (RowStart + VisibleRowsCount); i++)
            {
                Rect.X = 0;
                Rect.Width = ProgressLinesForm.GridColumn.Width;
                bool blnSelect = SelectedCell.Y == i;
                if (blnSelect)
                {
                    // While no row is being edited, repainting the selected row pushes its text
                    // back into textBoxField, so the top field mirrors the selected row.
                    if (!EditMode)
                        textBoxField.Text = GridColumns[i].Fields.ToString();
                    // The fill is one pixel shorter than the row so the dotted separator under the
                    // selected row stays visible.
                    Rect.Height -= 1;
                    pGraphics.FillRectangle(Brushes.Black, Rect);
                    Rect.Height += 1;
                }
                // Text is drawn 4 pixels narrower than the cell to keep a right margin. Both width
                // adjustments are undone so the next row starts at full width.
                Rect.Width -= 4;
                pGraphics.DrawString(GridColumns[i].Fields, this.panelColumns.Font, blnSelect ? System.Drawing.Brushes.White : System.Drawing.Brushes.Black, Rect, ProgressLinesForm.GridColumn.CellFormat);
                Rect.Width += 4;
                Rect.X += Rect.Width;
                Rect.Y += Rect.Height;
            }
            // Separators fall at y = 16, 33, 50, and so on, one pixel above each next row's top.
            // The eighth separator, at y = 135, lies past the panel's 121-pixel height and is
            // clipped.
            int y = -1;
            for (int i = 0; i <= VisibleRowsCount; i++)
            {
                y += ProgressLinesForm.GridColumn.Height;
                pGraphics.DrawLine(ProgressLinesForm.GridColumn.LinePen, 0, y, this.panelColumns.Width, y);
            }
        }

        /// <summary>
        /// A click on a different row first commits textBoxField into the row still held in
        /// SelectedCell, because SelectedCell has not moved yet. If that text is not a date, the
        /// click is ignored and the old row stays selected. Otherwise the clicked row becomes the
        /// edited row and its text is copied into textBoxField.
        /// </summary>
        private void panelColumns_MouseDown(object sender, MouseEventArgs e)
        {
            // For example, a click at y = 40 with the scroll bar at 3 selects row 3 + 40 / 17 = 5.
            Point pt = GetCell(e.X, e.Y);
            if ((pt.X != SelectedCell.X) || (pt.Y != SelectedCell.Y))
                if (!AcceptAndSave()) return;
            if (((pt.X != SelectedCell.X) || (pt.Y != SelectedCell.Y)) || !EditMode)
            {
                SelectedCell = pt;
                SetText();
            }
        }

        /// <summary>
        /// Discards the current edit by reloading textBoxField from the stored row. The field is
        /// focused before SetText because textBoxField_TextChanged only copies text into
        /// textBoxList while the field has focus, so the restored text reaches both boxes.
        /// </summary>
        private void buttonErase_Click(object sender, System.EventArgs e)
        {
            this.panelColumns.Focus();
            buttonAccept.Visible = false;
            buttonErase.Visible = false;
            textBoxField.Focus();
            SetText();
            this.panelColumns.Focus();
        }

        /// <summary>
        /// Commits the edit. The result is not checked here because AcceptAndSave itself shows the
        /// error and refocuses the field on failure.
        /// </summary>
        private void buttonAccept_Click(object sender, System.EventArgs e)
        {
            this.panelColumns.Focus();
            buttonAccept.Visible = false;
            buttonErase.Visible = false;
            AcceptAndSave();
        }

        private void textBoxField_Enter(object sender, System.EventArgs e)
        {
            buttonAccept.Visible = true;
            buttonErase.Visible = true;
        }

        private void textBoxField_Leave(object sender, System.EventArgs e)
        {
            // If focus moved onto the accept or erase button, they stay visible so the click can
            // land. Any other destination hides them.
            if ((this.ActiveControl != buttonAccept) && (this.ActiveControl != buttonErase))
            {
                buttonAccept.Visible = false;
                buttonErase.Visible = false;
            }
        }

        /// <summary>
        /// Typing in the top field while no row is being edited opens the editor on the selected
        /// row. That self-assignment moves focus to panelColumns, so focus is then returned to the
        /// field. The Focused check stops this handler and textBoxList_TextChanged from echoing
        /// text back and forth.
        /// </summary>
        private void textBoxField_TextChanged(object sender, System.EventArgs e)
        {
            if (textBoxField.Focused)
            {
                if (!EditMode)
                {
                    this.SelectedCell = this.SelectedCell;
                    textBoxField.Focus();
                }
                ProgressLinesForm.GridColumn.textBoxList.Text = textBoxField.Text;
            }
        }

        private void textBoxField_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter commits only when the key came from the field itself and not while one of the
            // small buttons is active. The buttons are hidden only after a successful commit.
            if (((e.KeyCode == Keys.Enter)) && ((this.ActiveControl != buttonAccept) && (this.ActiveControl != buttonErase)))
            {
                if (!AcceptAndSave()) return;
                buttonAccept.Visible = false;
                buttonErase.Visible = false;
            }
        }

        private void vScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // The scroll handler only raises the flag and repaints; panelColumns_Paint uses the
            // flag to move or hide the in-grid text box.
            Scroll = true;
            this.panelColumns.Invalidate();
        }

        private void monthCalendar_DateSelected(object sender, System.Windows.Forms.DateRangeEventArgs e)
        {
            // The chosen date is written as short-date text into both boxes and then committed.
            // The calendar closes only when AcceptAndSave succeeds.
            ProgressLinesForm.GridColumn.textBoxList.Text = e.Start.ToShortDateString();
            textBoxField.Text = ProgressLinesForm.GridColumn.textBoxList.Text;
            this.DateSelected = e.Start;
            if (!AcceptAndSave()) return;
            ProgressLinesForm.GridColumn.monthCalendar.Visible = false;
        }

        private void textBoxList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (((e.KeyCode == Keys.Enter)) && ((this.ActiveControl != buttonAccept) && (this.ActiveControl != buttonErase)))
            {
                if (!AcceptAndSave()) return;
                buttonAccept.Visible = false;
                buttonErase.Visible = false;
            }
        }

        private void textBoxList_TextChanged(object sender, System.EventArgs e)
        {
            // The mirror only acts while textBoxList has focus, matching the guard in
            // textBoxField_TextChanged, so text set by code on either box does not loop.
            if (ProgressLinesForm.GridColumn.textBoxList.Focused)
                textBoxField.Text = ProgressLinesForm.GridColumn.textBoxList.Text;
        }

        private void textBoxList_Leave(object sender, System.EventArgs e)
        {
            if ((this.ActiveControl != buttonAccept) && (this.ActiveControl != buttonErase))
            {
                buttonAccept.Visible = false;
                buttonErase.Visible = false;
            }
        }

        private void textBoxList_Enter(object sender, System.EventArgs e)
        {
            buttonAccept.Visible = true;
            buttonErase.Visible = true;
            // Places the arrow at the right end of the in-grid text box: x = 123 - 15 = 108, and
            // two pixels above the box top. BringToFront keeps it drawn over the text box.
            ProgressLinesForm.GridColumn.buttonArrow.Location = new Point(ProgressLinesForm.GridColumn.textBoxList.Width - 15, ProgressLinesForm.GridColumn.textBoxList.Top - 2);
            ProgressLinesForm.GridColumn.buttonArrow.Visible = true;
            ProgressLinesForm.GridColumn.buttonArrow.BringToFront();
        }

        private void buttonArrow_Click(object sender, System.EventArgs e)
        {
            // These are form coordinates. For row 2 at scroll 0, the text box top is 35 and the
            // arrow top is 33, so the calendar's top is 80 + 33 + 21 = 134, below the grid row.
            ProgressLinesForm.GridColumn.monthCalendar.Location = new Point(301, 80 + ProgressLinesForm.GridColumn.buttonArrow.Top + 21);
            ProgressLinesForm.GridColumn.monthCalendar.Visible = true;
            ProgressLinesForm.GridColumn.monthCalendar.BringToFront();
        }

        private void buttonArrow_Enter(object sender, System.EventArgs e)
        {
            buttonAccept.Visible = true;
            buttonErase.Visible = true;
        }

        private void buttonArrow_Leave(object sender, System.EventArgs e)
        {
            // Leaving the arrow hides it and the small buttons. textBoxList_Enter shows it again
            // the next time the row's text box gets focus.
            buttonAccept.Visible = false;
            buttonErase.Visible = false;
            ProgressLinesForm.GridColumn.buttonArrow.Visible = false;
        }

        #endregion

        #endregion
        #region Validate

        /// <summary>
        /// Fails only when recurring intervals are on, Weekly is chosen and no weekday box is
        /// checked. Daily or Monthly, or recurring intervals switched off, always pass.
        /// </summary>
        private bool Validate
        {
            get
            {
                bool pValid = (!this.chkDisplayProgressLinesAtRecurringIntervals.Checked) || (!this.radioWeekly.Checked) ||
                    (this.radioWeekly.Checked && (this.chkMon.Checked || this.chkTue.Checked || this.chkWed.Checked || this.chkThu.Checked || this.chkFri.Checked || this.chkSat.Checked || this.chkSun.Checked));
                return pValid;
            }
        }

        /// <summary>
        /// btnOk has DialogResult.OK set in the designer, and the button assigns that to the form
        /// before this handler runs. Setting DialogResult back to None is what keeps the dialog
        /// open after a validation failure or a cancelled warning.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (Validate == false)
            {
                System.Windows.Forms.MessageBox.Show(this, this.msgWeeklyError, "Velvario Project Viewer", MessageBoxButtons.OK, MessageBoxIcon.None);
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }
            #region Save Dates and Interval

            // Each radio pair writes a value only for the checked button. If neither button of a
            // pair is checked, the value loaded earlier is kept.
            this.ProgressLines.ProgressLinesAlwaysDisplayCurrent.Status = this.chkAlwayDisplayCurrentProgressLine.Checked;
            if (this.radioAtProjectStatusDate.Checked)
                this.ProgressLines.ProgressLinesAlwaysDisplayCurrent.Value = ProgressLinesAlwaysDisplayCurrent.ValueEnum.ProjectStatusDate;
            if (this.radioAtCurrentDate.Checked)
                this.ProgressLines.ProgressLinesAlwaysDisplayCurrent.Value = ProgressLinesAlwaysDisplayCurrent.ValueEnum.CurrentDate;

            this.ProgressLines.ProgressLinesRecurringInterval.Status = this.chkDisplayProgressLinesAtRecurringIntervals.Checked;
            if (this.radioDaily.Checked)
                this.ProgressLines.ProgressLinesRecurringInterval.Value = ProgressLinesRecurringIntervals.RecurringValueEnum.Daily;
            if (this.radioWeekly.Checked)
                this.ProgressLines.ProgressLinesRecurringInterval.Value = ProgressLinesRecurringIntervals.RecurringValueEnum.Weekly;
            if (this.radioMonthly.Checked)
                this.ProgressLines.ProgressLinesRecurringInterval.Value = ProgressLinesRecurringIntervals.RecurringValueEnum.Monthly;

            // Converts the zero-based combo indexes back to the one-based EveryEnum. For example,
            // index 0 ("every 1") is stored as 1.
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalDaily.Every = (ProgressLinesRecurringIntervals.EveryEnum)this.comboDailyEvery.SelectedIndex + 1;
            if (this.radioDay.Checked)
                this.ProgressLines.ProgressLinesRecurringInterval.IntervalDaily.Day = ProgressLinesRecurringIntervals.RecurringDaily.RecurringDailyEnum.Day;
            if (this.radioWorkDay.Checked)
                this.ProgressLines.ProgressLinesRecurringInterval.IntervalDaily.Day = ProgressLinesRecurringIntervals.RecurringDaily.RecurringDailyEnum.Weekday;

            this.ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Every = (ProgressLinesRecurringIntervals.EveryEnum)this.comboWeeklyEvery.SelectedIndex + 1;
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Sun = this.chkSun.Checked;
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Mon = this.chkMon.Checked;
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Tue = this.chkTue.Checked;
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Wed = this.chkWed.Checked;
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Thu = this.chkThu.Checked;
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Fri = this.chkFri.Checked;
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalWeekly.Sat = this.chkSat.Checked;

            if (this.radioMonthlyDay.Checked)
                this.ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.Value = ProgressLinesRecurringIntervals.RecurringMonthly.ValueEnum.CalendarDay;
            if (this.radioMonthlyThe.Checked)
                this.ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.Value = ProgressLinesRecurringIntervals.RecurringMonthly.ValueEnum.SpecificDay;
            // The NumericUpDown value goes through its string form to an int. With no decimal
            // places set, a value of 5 gives "5" and then 5.
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.DayValue = int.Parse(this.numericUpDownMonthly.Value.ToString());
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.DayEvery = (ProgressLinesRecurringIntervals.EveryEnum)this.comboMonthlyEvery1.SelectedIndex + 1;
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.Every = (ProgressLinesRecurringIntervals.EveryEnum)this.comboMonthlyEvery2.SelectedIndex + 1;
            // When is stored one-based like the Every values, while Type on the next line is
            // stored zero-based.
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.When = (ProgressLinesRecurringIntervals.RecurringMonthly.WhenEnum)this.comboMonthlyFirstLast.SelectedIndex + 1;
            this.ProgressLines.ProgressLinesRecurringInterval.IntervalMonthly.Type = (ProgressLinesRecurringIntervals.RecurringMonthly.TypeEnum)this.comboMonthlyWorkday.SelectedIndex;

            if (this.radioProjectStart.Checked)
                this.ProgressLines.ProgressLinesRecurringInterval.BeginAt.Begin = ProgressLinesRecurringIntervals.RecurringBeginAt.ValueEnum.ProjectStart;
            if (this.radioCalendar.Checked)
                this.ProgressLines.ProgressLinesRecurringInterval.BeginAt.Begin = ProgressLinesRecurringIntervals.RecurringBeginAt.ValueEnum.Calendar;
            // The picker's date is saved even when Project start is chosen, so the custom date is
            // remembered for later.
            this.ProgressLines.ProgressLinesRecurringInterval.BeginAt.DateCustom = this.dateTimeBeginAt.Value;

            this.ProgressLines.ProgressLinesDateList.Status = this.chkDisplaySelectedProgressLines.Checked;
            // The existing list object is cleared and refilled when there is one, instead of being
            // replaced.
            if (this.ProgressLines.ProgressLinesDateList.List == null)
                this.ProgressLines.ProgressLinesDateList.List = new System.Collections.ArrayList();
            else
                this.ProgressLines.ProgressLinesDateList.List.Clear();
            // Only text already stored into GridColumns by AcceptAndSave is read here. Blank rows
            // and text that DateTime.Parse rejects are skipped without a message. Dates keep grid
            // order and are not sorted or de-duplicated.
            for (int i = 0; i < RowsCount; i++)
            {
                if (this.GridColumns[i].Fields != string.Empty)
                {
                    try
                    {
                        DateTime date = DateTime.Parse(this.GridColumns[i].Fields);
                        this.ProgressLines.ProgressLinesDateList.List.Add(date);
                    }
                    catch { }
                }
            }
            if (this.radioActualPlan.Checked)
                this.ProgressLines.ProgressLinesRelationTo.Value = ProgressLinesRelationTo.ValueEnum.ActualPlan;
            if (this.radioBaselinePlan.Checked)
                this.ProgressLines.ProgressLinesRelationTo.Value = ProgressLinesRelationTo.ValueEnum.BaselinePlan;

            #endregion
            #region Line Style

            // The selected picture's type is copied from GridTypes, and each combo index is cast
            // to the matching enum or kept as a plain index for point shapes.
            this.ProgressLines.ProgressLinesType.Type = this.GridTypes.ProgressLineType;
            this.ProgressLines.ProgressLinesLineStyle.LineTypeCurrent = (ProgressLinesLineStyle.LineDashStyleEnum)this.comboLineType1.SelectedIndex;
            this.ProgressLines.ProgressLinesLineStyle.LineColorCurrent = (ProgressLinesLineStyle.ColorEnum)this.cboLineColor1.SelectedIndex;
            this.ProgressLines.ProgressLinesLineStyle.LinePointShapeCurrent = this.comboPointShape1.SelectedIndex;
            this.ProgressLines.ProgressLinesLineStyle.LinePointColorCurrent = (ProgressLinesLineStyle.ColorEnum)this.cboLineColor3.SelectedIndex;
            this.ProgressLines.ProgressLinesLineStyle.LineTypeAllOther = (ProgressLinesLineStyle.LineDashStyleEnum)this.comboLineType2.SelectedIndex;
            this.ProgressLines.ProgressLinesLineStyle.LineColorAllOther = (ProgressLinesLineStyle.ColorEnum)this.cboLineColor2.SelectedIndex;
            this.ProgressLines.ProgressLinesLineStyle.LinePointShapeAllOther = this.comboPointShape2.SelectedIndex;
            this.ProgressLines.ProgressLinesLineStyle.LinePointColorAllOther = (ProgressLinesLineStyle.ColorEnum)this.cboLineColor4.SelectedIndex;

            this.ProgressLines.ProgressLinesDateDisplay.Show = this.checkShowDateForEachProgressLine.Checked;
            // The format ID is taken from the selected TimescaleSample, so this step needs
            // comboFormat to have a selection.
            this.ProgressLines.ProgressLinesDateDisplay.Value = ((TimescaleSample)this.comboFormat.SelectedItem).ID;

            #endregion

            this.ProgressLines.ProgressLineDates = null;
            // With 100 or more dates, and unless the warning was already accepted, the user is
            // asked to confirm. For 150 dates the message has "$COUNT$" replaced by "150". OK
            // turns the static ShowWarning off for every later dialog; Cancel sets DialogResult to
            // None so this dialog stays open for edits.
            if (this.ProgressLines.ProgressLineDates.Count >= 100 && ShowWarning)
            {
                System.Windows.Forms.DialogResult pResult = System.Windows.Forms.MessageBox.Show(this, this.msgWarning.Replace("$COUNT$", this.ProgressLines.ProgressLineDates.Count.ToString()), "Velvario Project Viewer", MessageBoxButtons.OKCancel, MessageBoxIcon.None);
                if (pResult == DialogResult.OK) ShowWarning = false;
                if (pResult == DialogResult.Cancel) this.DialogResult = System.Windows.Forms.DialogResult.None;
            }


        }

        #endregion
        #region Line Discription

        #region Private

        /// <summary>
        /// The chosen font is written into ProgressLines at once, before OK is pressed. If the font
        /// dialog is cancelled, its Font keeps the value set just before it opened, so the
        /// write-back leaves the label font unchanged.
        /// </summary>
        private void buttonChangeFont_Click(object sender, System.EventArgs e)
        {
            this.fontDialogLabel.Font = ProgressLines.ProgressLinesDateDisplay.Label;
            this.fontDialogLabel.ShowDialog(this);
            this.ProgressLines.ProgressLinesDateDisplay.Label = this.fontDialogLabel.Font;
        }

        /// <summary>
        /// Replaces the designer texts, including their mnemonic ampersands, with strings from
        /// mFile.Lang. This happens when ByPass is true or the global language is anything other
        /// than "En"; otherwise the designer texts stay.
        /// </summary>
        public void SetLanguage(bool ByPass)
        {
            if (ByPass || (Global.Language != "En"))
            {
                //tabProgressLines
                this.Text = mFile.Lang.ValueForKey("kFRMProgressLines");
                this.tabDatesAndInterval.Text = mFile.Lang.ValueForKey("kFRMProgressLines_DateAndInterval");
                this.tabLineStyles.Text = mFile.Lang.ValueForKey("kFRMProgressLines_LineStyles");
                this.chkAlwayDisplayCurrentProgressLine.Text = mFile.Lang.ValueForKey("kFRMProgressLines_AlwaysDisplay");
                this.radioAtProjectStatusDate.Text = mFile.Lang.ValueForKey("kFRMProgressLines_AtProjectStatusDate");
                this.radioAtCurrentDate.Text = mFile.Lang.ValueForKey("kFRMProgressLines_AtCurrentDate");
                this.chkDisplayProgressLinesAtRecurringIntervals.Text = mFile.Lang.ValueForKey("kFRMProgressLines_DisplayPLRecuringInterval");
                this.radioDaily.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Daily");
                this.radioWeekly.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Weekly");
                this.radioMonthly.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Monthly");
                this.groupDaily.Text = mFile.Lang.ValueForKey("kFRMProgressLines_GDaily");
                this.groupWeekly.Text = mFile.Lang.ValueForKey("kFRMProgressLines_GWeekly");
                this.groupMonthly.Text = mFile.Lang.ValueForKey("kFRMProgressLines_GMonthly");
                this.radioDay.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Day");
                this.radioWorkDay.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Workday");
                this.labelWeekOn.Text = mFile.Lang.ValueForKey("kFRMProgressLines_weekon");
                this.chkMon.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Mon");
                this.chkTue.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Tue");
                this.chkWed.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Wed");
                this.chkThu.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Thu");
                this.chkFri.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Fri");
                this.chkSat.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Sat");
                this.chkSun.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Sun");
                this.radioMonthlyDay.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Day");
                this.radioMonthlyThe.Text = mFile.Lang.ValueForKey("kFRMProgressLines_The");
                this.labelMonthlyOf1.Text = mFile.Lang.ValueForKey("kFRMProgressLines_of");
                this.labelMonthlyOf2.Text = mFile.Lang.ValueForKey("kFRMProgressLines_of");
                this.labelMonth1.Text = mFile.Lang.ValueForKey("kFRMProgressLines_month");
                this.labelMonth2.Text = mFile.Lang.ValueForKey("kFRMProgressLines_month");
                this.labelBeginAt.Text = mFile.Lang.ValueForKey("kFRMProgressLines_BeginAt");
                this.radioProjectStart.Text = mFile.Lang.ValueForKey("kFRMProgressLines_ProjectStart");
                this.chkDisplaySelectedProgressLines.Text = mFile.Lang.ValueForKey("kFRMProgressLines_DisplaySelectedPL");
                this.groupDisplayProgressLinesInRelationTo.Text = mFile.Lang.ValueForKey("kFRMProgressLines_DisplayPLRelationTo");
                this.radioActualPlan.Text = mFile.Lang.ValueForKey("kFRMProgressLines_ActualPlan");
                this.radioBaselinePlan.Text = mFile.Lang.ValueForKey("kFRMProgressLines_BaselinePlan");
                this.groupProgressLineType.Text = mFile.Lang.ValueForKey("kFRMProgressLines_LineType");
                this.groupLineStyle.Text = mFile.Lang.ValueForKey("kFRMProgressLines_LineStyle");
                this.labelCurrentProgressLine.Text = mFile.Lang.ValueForKey("kFRMProgressLines_CurrentPL");
                this.labelAllOtherProgressLines.Text = mFile.Lang.ValueForKey("kFRMProgressLines_AllOtherPL");
                // The line-type label and the progress-line-type group both read the
                // "kFRMProgressLines_LineType" key, so they show the same text.
                this.labelLineType.Text = mFile.Lang.ValueForKey("kFRMProgressLines_LineType");
                this.labelLineColor.Text = mFile.Lang.ValueForKey("kFRMProgressLines_LineColor");
                this.labelProgressPointShape.Text = mFile.Lang.ValueForKey("kFRMProgressLines_PointShape");
                this.ProgressPointColor.Text = mFile.Lang.ValueForKey("kFRMProgressLines_PointColor");
                this.groupDateDisplay.Text = mFile.Lang.ValueForKey("kFRMProgressLines_DateDisplay");
                this.checkShowDateForEachProgressLine.Text = mFile.Lang.ValueForKey("kFRMProgressLines_ShowDate");
                this.labelFormat.Text = mFile.Lang.ValueForKey("kFRMProgressLines_Format");
                this.buttonChangeFont.Text = mFile.Lang.ValueForKey("kFRMProgressLines_ChangeFont");

                this.btnDelete.Text = mFile.Lang.ValueForKey("kDelete");

                //btnBottom
                this.btnOk.Text = mFile.Lang.ValueForKey("kOK");
                this.btnCancel.Text = mFile.Lang.ValueForKey("kCancel");
            }
        }

        /// <summary>
        /// Paints one color item: a square swatch filled with ColorItems[e.Index] and outlined in
        /// black, followed by the color name. An index below zero means there is no item to draw,
        /// so nothing is painted.
        /// </summary>
        private void ComboAddColors(System.Windows.Forms.ComboBox cmb, DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }
            System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(this.ColorItems[e.Index].Color);
            System.Drawing.Graphics g = e.Graphics;

            Cursor.Hide();
            if (cmb != null)
            {
                // The offset (e.Index - i) * Height * -1 moves the current item's bounds to where
                // item i lies in the drop-down list. For example, with item 3 being drawn, height
                // 15 and i = 5, the rectangle moves 30 pixels down. White outlines drawn there
                // clear earlier focus frames on the other items.
                for (int i = 0; i < cmb.Items.Count; i++)
                {
                    Rectangle rect = e.Bounds;
                    rect.Offset(0, (e.Index - i) * e.Bounds.Height * -1);
                    if ((cmb.SelectedIndex != i) || (!cmb.Focused))
                        g.DrawRectangle(System.Drawing.Pens.White, rect);
                }
            }
            Rectangle rect1 = e.Bounds;
            rect1.Offset(0, 0);
            // A black frame marks the item while the combo has focus. The cursor is hidden around
            // the outline drawing and shown again afterwards.
            if (cmb != null)
                if (cmb.Focused)
                    g.DrawRectangle(System.Drawing.Pens.Black, rect1);

            Cursor.Show();

            // The swatch is inset by 2 pixels and is square. With a 15-pixel item it is 11 by 11
            // at (X + 2, Y + 2), and the name starts 20 pixels in, clear of the swatch.
            rect1 = e.Bounds;
            rect1.Offset(2, 2);
            rect1.Height -= 4;
            rect1.Width = rect1.Height;
            g.FillRectangle(solidBrush, rect1);
            g.DrawRectangle(System.Drawing.Pens.Black, rect1);
            g.DrawString(ColorItems[e.Index].ColorName, this.Font, System.Drawing.Brushes.Black, (Int32)(e.Bounds.X + 20), (Int32)(e.Bounds.Y + 1));
        }

        /// <summary>
        /// Draws the point shape numbered by the item index, centered in the item with a 12-pixel
        /// size. The item's text is not used, so the fifth item (text "13") draws shape 4, and
        /// btnOk_Click saves that same index.
        /// </summary>
        private void ComboAddShape(System.Windows.Forms.ComboBox cmb, DrawItemEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            Velvario.HPV7.Mpp.DrawShape.ScreenGantt.PStartEnd(
                g, 				// GFX
                e.Index,						// Shape
                0, 0,							// Start/End Left Location
                e.Bounds.X + e.Bounds.Width / 2,		// Start/End Top Location
                e.Bounds.Y + e.Bounds.Height / 2 - 6,		// Start/End Bottom Location
                12);							// Point Width

            // Uses the same offset as ComboAddColors to reach each list item's rectangle and
            // outline it in white before the focus frame is drawn.
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                Rectangle rect = e.Bounds;
                rect.Offset(0, (e.Index - i) * e.Bounds.Height * -1);
                if ((cmb.SelectedIndex != i) || (cmb.Focused))
                    g.DrawRectangle(System.Drawing.Pens.White, rect);
            }
            Cursor.Hide();
            if (cmb.Focused)
                g.DrawRectangle(System.Drawing.Pens.Black, e.Bounds);
            Cursor.Show();
        }

        /// <summary>
        /// Draws one horizontal line across the middle of the item with
        /// ProgressLinesLineStyle.GetPen(0, index). The item index is the dash style that
        /// btnOk_Click saves.
        /// </summary>
        private void ComboAddLines(System.Windows.Forms.ComboBox cmb, DrawItemEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            g.DrawLine(ProgressLinesLineStyle.GetPen(0, e.Index), e.Bounds.X, e.Bounds.Y + e.Bounds.Height / 2, e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height / 2);
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                Rectangle rect = e.Bounds;
                rect.Offset(0, (e.Index - i) * e.Bounds.Height * -1);
                if ((cmb.SelectedIndex != i) || (cmb.Focused))
                    g.DrawRectangle(System.Drawing.Pens.White, rect);
            }
            Cursor.Hide();
            if (cmb.Focused)
                g.DrawRectangle(System.Drawing.Pens.Black, e.Bounds);
            Cursor.Show();
        }

        /// <summary>
        /// Fills the combo with the date-format samples for the unit type and selects the one whose
        /// ID equals mDefault. If several samples share that ID, the last one stays selected. A
        /// null sample list leaves the combo empty.
        /// </summary>
        private void ComboAddLabelFormat(System.Windows.Forms.ComboBox mCombo, UnitsTypes mUnitType, int mDefault)
        {
            mCombo.Items.Clear();
            ArrayList pList = mFile.DatePattern.GetTimescaleSamples(mUnitType);
            if (pList != null)
            {
                foreach (TimescaleSample item in pList)
                {
                    mCombo.Items.Add(item);
                    if (item.ID == mDefault)
                        mCombo.SelectedItem = item;
                }
            }
        }

        #endregion

        #endregion 
        #region Private

        /// <summary>
        /// Only the row is computed, by integer division of the y position by the 17-pixel row
        /// height plus the scroll offset; the column is always 0. The result is not clamped to the
        /// row count.
        /// </summary>
        private Point GetCell(int x, int y)
        {
            Point Pt = new Point();
            Pt.X = 0;
            Pt.Y = vScrollBar.Value + y / GridColumn.Height;
            return Pt;
        }

        /// <summary>
        /// Empty text is accepted, so committing an empty field clears the row. Anything else must
        /// parse with DateTime.Parse under the current culture, and any exception from the parse
        /// means the text is rejected.
        /// </summary>
        private bool AcceptField()
        {
            if (textBoxField.Text == string.Empty) return true;
            try
            {
                DateTime dtm = DateTime.Parse(textBoxField.Text);
                return true;
            }
            catch (Exception) { }
            return false;
        }

        private void SaveField()
        {
            // Stores the text exactly as typed, not in a normalized date format. btnOk_Click
            // parses it again when saving.
            GridColumns[SelectedCell.Y].Fields = textBoxField.Text;
        }

        /// <summary>
        /// Every commit path goes through here: mouse clicks, the Enter key, the accept button and
        /// the calendar. On failure the user sees msgError, focus returns to textBoxField and false
        /// tells the caller to stop.
        /// </summary>
        private bool AcceptAndSave()
        {
            bool Flag = AcceptField();
            if (Flag) SaveField(); else
            {
                System.Windows.Forms.MessageBox.Show(this, msgError, "Velvario Project Viewer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                textBoxField.Focus();
            }
            return Flag;
        }

        private void SetText()
        {
            // Copies the selected row's stored text into the top field, for example after a row
            // change or a delete.
            textBoxField.Text = GridColumns[SelectedCell.Y].Fields;
        }
        #endregion

        #region GridColumn

        /// <summary>
        /// Each instance holds the text of one grid row. The static members are shared by all rows
        /// and by every instance of the form, and each form constructor overwrites them.
        /// </summary>
        private class GridColumn
        {
            public string Fields;

            public GridColumn(DateTime mDate)
            {
                Fields = mDate.ToShortDateString();
            }

            public GridColumn()
            {
                Fields = "";
            }

            public static System.Windows.Forms.MonthCalendar monthCalendar = null;
            public static System.Windows.Forms.Button buttonArrow = null;
            public static System.Windows.Forms.TextBox textBoxList = null;
            public static string Titles = null;
            public static System.Drawing.StringFormat HeaderFormat = null;
            public static System.Drawing.StringFormat CellFormat = null;
            /// <summary>
            /// The width equals panelColumns' 125-pixel width. The 17-pixel height is the row pitch
            /// used for hit testing, painting and editor placement.
            /// </summary>
            public static int Width = 125;
            public static int Height = 17;
            public static System.Drawing.Pen LinePen = null;
        }

        #endregion
        #region PanelDoubleBuffer

        /// <summary>
        /// User painting with double buffering draws each panelColumns repaint off screen first, so
        /// the Invalidate calls made while scrolling and editing do not flicker.
        /// </summary>
        private class PanelDoubleBuffer : System.Windows.Forms.Panel
        {
            public PanelDoubleBuffer()
            {
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            }
        }

        #endregion
        #region GridType

        /// <summary>
        /// Keeps one flag per picture that records which image it currently shows, and swaps an
        /// image only when its flag changes. A selected picture shows image 4 to 7 and an
        /// unselected one shows image 0 to 3, matching its position.
        /// </summary>
        private class GridType
        {
            private ProgressLinesType.TypeEnum mProgressLineType;
            private bool mLeftTop, mRightTop, mLeftBottom, mRightBottom;
            public System.Windows.Forms.PictureBox panelRightBottom;
            public System.Windows.Forms.PictureBox panelLeftBottom;
            public System.Windows.Forms.PictureBox panelRightTop;
            public System.Windows.Forms.PictureBox panelLeftTop;
            public System.Windows.Forms.ImageList imageListLineType;
            /// <summary>
            /// While this is true, the next ProgressLineType assignment first sets up every
            /// picture's image.
            /// </summary>
            public bool isEmpty = true;

            public GridType() { }

            public ProgressLinesType.TypeEnum ProgressLineType
            {
                get { return mProgressLineType; }
                set
                {
                    // Each flag is first set to the opposite of the state wanted for the current
                    // type, so the property set that follows always sees a change and assigns an
                    // image. The picture matching the current type gets its selected image and the
                    // other three get their plain images.
                    if (isEmpty)
                    {
                        this.mLeftTop = !(this.ProgressLineType == ProgressLinesType.TypeEnum.LeftTop);
                        this.LeftTop = this.ProgressLineType == ProgressLinesType.TypeEnum.LeftTop;
                        this.mRightTop = !(this.ProgressLineType == ProgressLinesType.TypeEnum.RightTop);
                        this.RightTop = this.ProgressLineType == ProgressLinesType.TypeEnum.RightTop;
                        this.mLeftBottom = !(this.ProgressLineType == ProgressLinesType.TypeEnum.LeftBottom);
                        this.LeftBottom = this.ProgressLineType == ProgressLinesType.TypeEnum.LeftBottom;
                        this.mRightBottom = !(this.ProgressLineType == ProgressLinesType.TypeEnum.RightBottom);
                        this.RightBottom = this.ProgressLineType == ProgressLinesType.TypeEnum.RightBottom;
                        isEmpty = false;
                    }
                    // After that, only an actual change of type updates the flags. Usually two
                    // pictures change: the old one gets its plain image and the new one its
                    // selected image.
                    if (mProgressLineType != value)
                    {
                        mProgressLineType = value;
                        this.LeftTop = this.mProgressLineType == ProgressLinesType.TypeEnum.LeftTop;
                        this.RightTop = this.mProgressLineType == ProgressLinesType.TypeEnum.RightTop;
                        this.LeftBottom = this.mProgressLineType == ProgressLinesType.TypeEnum.LeftBottom;
                        this.RightBottom = this.mProgressLineType == ProgressLinesType.TypeEnum.RightBottom;
                    }
                }
            }

            /// <summary>
            /// Write-only switch: it assigns an image only when the requested state differs from
            /// the recorded one, then records the new state.
            /// </summary>
            private bool LeftTop
            {
                set
                {
                    if (this.mLeftTop != value)
                    {
                        if (value)
                            this.panelLeftTop.BackgroundImage = imageListLineType.Images[4];
                        else
                            this.panelLeftTop.BackgroundImage = imageListLineType.Images[0];
                        this.mLeftTop = value;
                    }
                }
            }

            private bool RightTop
            {
                set
                {
                    if (this.mRightTop != value)
                    {
                        if (value)
                            this.panelRightTop.BackgroundImage = imageListLineType.Images[5];
                        else
                            this.panelRightTop.BackgroundImage = imageListLineType.Images[1];
                        this.mRightTop = value;
                    }
                }
            }

            private bool LeftBottom
            {
                set
                {
                    if (this.mLeftBottom != value)
                    {
                        if (value)
                            this.panelLeftBottom.BackgroundImage = imageListLineType.Images[6];
                        else
                            this.panelLeftBottom.BackgroundImage = imageListLineType.Images[2];
                        this.mLeftBottom = value;
                    }
                }
            }

            private bool RightBottom
            {
                set
                {
                    if (this.mRightBottom != value)
                    {
                        if (value)
                            this.panelRightBottom.BackgroundImage = imageListLineType.Images[7];
                        else
                            this.panelRightBottom.BackgroundImage = imageListLineType.Images[3];
                        this.mRightBottom = value;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Pairs a localized color name with the color used to fill its swatch in ComboAddColors.
        /// </summary>
        public struct ColorItem
        {
            public string ColorName;
            public System.Drawing.Color Color;

            public ColorItem(string mColorName, System.Drawing.Color mColor)
            {
                this.ColorName = mColorName;
                this.Color = mColor;
            }
        }

    }
}
