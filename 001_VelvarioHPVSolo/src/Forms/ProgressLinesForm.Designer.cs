namespace Velvario.HPV_Solo.Forms
{
    partial class ProgressLinesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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

            this.components = new System.ComponentModel.Container();
            this.resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressLinesForm));
            this.tabProgressLines = new System.Windows.Forms.TabControl();
            this.tabDatesAndInterval = new System.Windows.Forms.TabPage();
            this.groupDisplayProgressLinesInRelationTo = new System.Windows.Forms.GroupBox();
            this.radioBaselinePlan = new System.Windows.Forms.RadioButton();
            this.radioActualPlan = new System.Windows.Forms.RadioButton();
            this.groupDisplaySelectedProgressLines = new System.Windows.Forms.GroupBox();
            this.panelBack = new System.Windows.Forms.Panel();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.panelSmallButtons = new System.Windows.Forms.Panel();
            this.buttonErase = new System.Windows.Forms.Button();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.panelColumns = new Velvario.HPV_Solo.Forms.ProgressLinesForm.PanelDoubleBuffer();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.textBoxField = new System.Windows.Forms.TextBox();
            this.panelTextBoxField = new System.Windows.Forms.Panel();
            this.btnDelete = new System.Windows.Forms.Button();
            this.chkDisplaySelectedProgressLines = new System.Windows.Forms.CheckBox();
            this.groupDisplayProgressLinesAtRecurringIntervals = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dateTimeBeginAt = new System.Windows.Forms.DateTimePicker();
            this.radioCalendar = new System.Windows.Forms.RadioButton();
            this.radioProjectStart = new System.Windows.Forms.RadioButton();
            this.labelBeginAt = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radioDaily = new System.Windows.Forms.RadioButton();
            this.radioMonthly = new System.Windows.Forms.RadioButton();
            this.radioWeekly = new System.Windows.Forms.RadioButton();
            this.groupWeekly = new System.Windows.Forms.GroupBox();
            this.chkSun = new System.Windows.Forms.CheckBox();
            this.chkSat = new System.Windows.Forms.CheckBox();
            this.chkFri = new System.Windows.Forms.CheckBox();
            this.chkThu = new System.Windows.Forms.CheckBox();
            this.chkWed = new System.Windows.Forms.CheckBox();
            this.chkTue = new System.Windows.Forms.CheckBox();
            this.chkMon = new System.Windows.Forms.CheckBox();
            this.labelWeekOn = new System.Windows.Forms.Label();
            this.comboWeeklyEvery = new System.Windows.Forms.ComboBox();
            this.groupMonthly = new System.Windows.Forms.GroupBox();
            this.labelMonth2 = new System.Windows.Forms.Label();
            this.comboMonthlyEvery2 = new System.Windows.Forms.ComboBox();
            this.labelMonthlyOf2 = new System.Windows.Forms.Label();
            this.comboMonthlyWorkday = new System.Windows.Forms.ComboBox();
            this.comboMonthlyFirstLast = new System.Windows.Forms.ComboBox();
            this.labelMonth1 = new System.Windows.Forms.Label();
            this.comboMonthlyEvery1 = new System.Windows.Forms.ComboBox();
            this.labelMonthlyOf1 = new System.Windows.Forms.Label();
            this.numericUpDownMonthly = new System.Windows.Forms.NumericUpDown();
            this.radioMonthlyThe = new System.Windows.Forms.RadioButton();
            this.radioMonthlyDay = new System.Windows.Forms.RadioButton();
            this.groupDaily = new System.Windows.Forms.GroupBox();
            this.radioWorkDay = new System.Windows.Forms.RadioButton();
            this.radioDay = new System.Windows.Forms.RadioButton();
            this.comboDailyEvery = new System.Windows.Forms.ComboBox();
            this.chkDisplayProgressLinesAtRecurringIntervals = new System.Windows.Forms.CheckBox();
            this.groupAlwaysDisplayCurrentProgressLines = new System.Windows.Forms.GroupBox();
            this.radioAtCurrentDate = new System.Windows.Forms.RadioButton();
            this.radioAtProjectStatusDate = new System.Windows.Forms.RadioButton();
            this.chkAlwayDisplayCurrentProgressLine = new System.Windows.Forms.CheckBox();
            this.tabLineStyles = new System.Windows.Forms.TabPage();
            this.groupDateDisplay = new System.Windows.Forms.GroupBox();
            this.comboFormat = new System.Windows.Forms.ComboBox();
            this.buttonChangeFont = new System.Windows.Forms.Button();
            this.labelFormat = new System.Windows.Forms.Label();
            this.checkShowDateForEachProgressLine = new System.Windows.Forms.CheckBox();
            this.groupLineStyle = new System.Windows.Forms.GroupBox();
            this.cboLineColor4 = new System.Windows.Forms.ComboBox();
            this.comboPointShape2 = new System.Windows.Forms.ComboBox();
            this.comboLineType2 = new System.Windows.Forms.ComboBox();
            this.cboLineColor2 = new System.Windows.Forms.ComboBox();
            this.labelLineType = new System.Windows.Forms.Label();
            this.labelLineColor = new System.Windows.Forms.Label();
            this.cboLineColor3 = new System.Windows.Forms.ComboBox();
            this.labelProgressPointShape = new System.Windows.Forms.Label();
            this.comboPointShape1 = new System.Windows.Forms.ComboBox();
            this.ProgressPointColor = new System.Windows.Forms.Label();
            this.comboLineType1 = new System.Windows.Forms.ComboBox();
            this.labelAllOtherProgressLines = new System.Windows.Forms.Label();
            this.labelCurrentProgressLine = new System.Windows.Forms.Label();
            this.cboLineColor1 = new System.Windows.Forms.ComboBox();
            this.groupProgressLineType = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.imageListLineType = new System.Windows.Forms.ImageList(this.components);
            this.fontDialogLabel = new System.Windows.Forms.FontDialog();
            this.tabProgressLines.SuspendLayout();
            this.tabDatesAndInterval.SuspendLayout();
            this.groupDisplayProgressLinesInRelationTo.SuspendLayout();
            this.groupDisplaySelectedProgressLines.SuspendLayout();
            this.panelBack.SuspendLayout();
            this.panelSmallButtons.SuspendLayout();
            this.groupDisplayProgressLinesAtRecurringIntervals.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupWeekly.SuspendLayout();
            this.groupMonthly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMonthly)).BeginInit();
            this.groupDaily.SuspendLayout();
            this.groupAlwaysDisplayCurrentProgressLines.SuspendLayout();
            this.tabLineStyles.SuspendLayout();
            this.groupDateDisplay.SuspendLayout();
            this.groupLineStyle.SuspendLayout();
            this.groupProgressLineType.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabProgressLines
            // 
            this.tabProgressLines.Controls.Add(this.tabDatesAndInterval);
            this.tabProgressLines.Controls.Add(this.tabLineStyles);
            this.tabProgressLines.ItemSize = new System.Drawing.Size(58, 18);
            this.tabProgressLines.Location = new System.Drawing.Point(2, 0);
            this.tabProgressLines.Name = "tabProgressLines";
            this.tabProgressLines.SelectedIndex = 0;
            this.tabProgressLines.Size = new System.Drawing.Size(619, 332);
            this.tabProgressLines.TabIndex = 0;
            // 
            // tabDatesAndInterval
            // 
            this.tabDatesAndInterval.Controls.Add(this.groupDisplayProgressLinesInRelationTo);
            this.tabDatesAndInterval.Controls.Add(this.groupDisplaySelectedProgressLines);
            this.tabDatesAndInterval.Controls.Add(this.groupDisplayProgressLinesAtRecurringIntervals);
            this.tabDatesAndInterval.Controls.Add(this.groupAlwaysDisplayCurrentProgressLines);
            this.tabDatesAndInterval.Location = new System.Drawing.Point(4, 22);
            this.tabDatesAndInterval.Name = "tabDatesAndInterval";
            this.tabDatesAndInterval.Padding = new System.Windows.Forms.Padding(3);
            this.tabDatesAndInterval.Size = new System.Drawing.Size(611, 306);
            this.tabDatesAndInterval.TabIndex = 0;
            this.tabDatesAndInterval.Text = "Dates and Intervals";
            this.tabDatesAndInterval.UseVisualStyleBackColor = true;
            // 
            // groupDisplayProgressLinesInRelationTo
            // 
            this.groupDisplayProgressLinesInRelationTo.Controls.Add(this.radioBaselinePlan);
            this.groupDisplayProgressLinesInRelationTo.Controls.Add(this.radioActualPlan);
            this.groupDisplayProgressLinesInRelationTo.Location = new System.Drawing.Point(331, 217);
            this.groupDisplayProgressLinesInRelationTo.Name = "groupDisplayProgressLinesInRelationTo";
            this.groupDisplayProgressLinesInRelationTo.Size = new System.Drawing.Size(274, 43);
            this.groupDisplayProgressLinesInRelationTo.TabIndex = 4;
            this.groupDisplayProgressLinesInRelationTo.TabStop = false;
            this.groupDisplayProgressLinesInRelationTo.Text = "Display progress lines in relation to";
            // 
            // radioBaselinePlan
            // 
            this.radioBaselinePlan.AutoSize = true;
            this.radioBaselinePlan.Location = new System.Drawing.Point(156, 18);
            this.radioBaselinePlan.Name = "radioBaselinePlan";
            this.radioBaselinePlan.Size = new System.Drawing.Size(88, 17);
            this.radioBaselinePlan.TabIndex = 1;
            this.radioBaselinePlan.Text = "&Baseline plan";
            this.radioBaselinePlan.UseVisualStyleBackColor = true;
            // 
            // radioActualPlan
            // 
            this.radioActualPlan.AutoSize = true;
            this.radioActualPlan.Location = new System.Drawing.Point(20, 19);
            this.radioActualPlan.Name = "radioActualPlan";
            this.radioActualPlan.Size = new System.Drawing.Size(78, 17);
            this.radioActualPlan.TabIndex = 0;
            this.radioActualPlan.Text = "Actual pla&n";
            this.radioActualPlan.UseVisualStyleBackColor = true;
            // 
            // groupDisplaySelectedProgressLines
            // 
            this.groupDisplaySelectedProgressLines.Controls.Add(this.panelBack);
            this.groupDisplaySelectedProgressLines.Controls.Add(this.btnDelete);
            this.groupDisplaySelectedProgressLines.Controls.Add(this.chkDisplaySelectedProgressLines);
            this.groupDisplaySelectedProgressLines.Location = new System.Drawing.Point(331, 6);
            this.groupDisplaySelectedProgressLines.Name = "groupDisplaySelectedProgressLines";
            this.groupDisplaySelectedProgressLines.Size = new System.Drawing.Size(274, 195);
            this.groupDisplaySelectedProgressLines.TabIndex = 3;
            this.groupDisplaySelectedProgressLines.TabStop = false;
            // 
            // panelBack
            // 
            this.panelBack.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panelBack.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelBack.Controls.Add(this.vScrollBar);
            this.panelBack.Controls.Add(this.panelSmallButtons);
            this.panelBack.Controls.Add(this.panelColumns);
            this.panelBack.Controls.Add(this.panelHeader);
            this.panelBack.Controls.Add(this.textBoxField);
            this.panelBack.Controls.Add(this.panelTextBoxField);
            this.panelBack.Enabled = false;
            this.panelBack.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelBack.Location = new System.Drawing.Point(15, 25);
            this.panelBack.Name = "panelBack";
            this.panelBack.Size = new System.Drawing.Size(145, 157);
            this.panelBack.TabIndex = 16;
            // 
            // vScrollBar
            // 
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar.Location = new System.Drawing.Point(125, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(16, 153);
            this.vScrollBar.TabIndex = 0;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // panelSmallButtons
            // 
            this.panelSmallButtons.BackColor = System.Drawing.SystemColors.Control;
            this.panelSmallButtons.Controls.Add(this.buttonErase);
            this.panelSmallButtons.Controls.Add(this.buttonAccept);
            this.panelSmallButtons.Location = new System.Drawing.Point(0, 0);
            this.panelSmallButtons.Name = "panelSmallButtons";
            this.panelSmallButtons.Size = new System.Drawing.Size(27, 14);
            this.panelSmallButtons.TabIndex = 4;
            // 
            // buttonErase
            // 
            this.buttonErase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonErase.BackgroundImage")));
            this.buttonErase.Location = new System.Drawing.Point(1, 1);
            this.buttonErase.Name = "buttonErase";
            this.buttonErase.Size = new System.Drawing.Size(12, 12);
            this.buttonErase.TabIndex = 14;
            this.buttonErase.Visible = false;
            this.buttonErase.Click += new System.EventHandler(this.buttonErase_Click);
            // 
            // buttonAccept
            // 
            this.buttonAccept.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonAccept.BackgroundImage")));
            this.buttonAccept.Location = new System.Drawing.Point(14, 1);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(12, 12);
            this.buttonAccept.TabIndex = 15;
            this.buttonAccept.Visible = false;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // panelColumns
            // 
            this.panelColumns.BackColor = System.Drawing.Color.White;
            this.panelColumns.Location = new System.Drawing.Point(0, 31);
            this.panelColumns.Name = "panelColumns";
            this.panelColumns.Size = new System.Drawing.Size(125, 121);
            this.panelColumns.TabIndex = 3;
            this.panelColumns.Paint += new System.Windows.Forms.PaintEventHandler(this.panelColumns_Paint);
            this.panelColumns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelColumns_MouseDown);
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.Control;
            this.panelHeader.Location = new System.Drawing.Point(0, 15);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(125, 16);
            this.panelHeader.TabIndex = 2;
            this.panelHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelHeader_Paint);
            // 
            // textBoxField
            // 
            this.textBoxField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxField.Location = new System.Drawing.Point(35, 0);
            this.textBoxField.Name = "textBoxField";
            this.textBoxField.Size = new System.Drawing.Size(106, 14);
            this.textBoxField.TabIndex = 1;
            this.textBoxField.Enter += new System.EventHandler(this.textBoxField_Enter);
            this.textBoxField.Leave += new System.EventHandler(this.textBoxField_Leave);
            this.textBoxField.TextChanged += new System.EventHandler(this.textBoxField_TextChanged);
            this.textBoxField.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxField_KeyDown);
            // 
            // panelTextBoxField
            // 
            this.panelTextBoxField.BackColor = System.Drawing.Color.White;
            this.panelTextBoxField.Location = new System.Drawing.Point(28, 0);
            this.panelTextBoxField.Name = "panelTextBoxField";
            this.panelTextBoxField.Size = new System.Drawing.Size(7, 14);
            this.panelTextBoxField.TabIndex = 14;
            this.panelTextBoxField.Visible = false;
            // 
            // btnDelete
            // 
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(169, 95);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 23);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "De&lete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // chkDisplaySelectedProgressLines
            // 
            this.chkDisplaySelectedProgressLines.AutoSize = true;
            this.chkDisplaySelectedProgressLines.Location = new System.Drawing.Point(15, 0);
            this.chkDisplaySelectedProgressLines.Name = "chkDisplaySelectedProgressLines";
            this.chkDisplaySelectedProgressLines.Size = new System.Drawing.Size(170, 17);
            this.chkDisplaySelectedProgressLines.TabIndex = 0;
            this.chkDisplaySelectedProgressLines.Text = "D&isplay selected progress lines";
            this.chkDisplaySelectedProgressLines.UseVisualStyleBackColor = true;
            this.chkDisplaySelectedProgressLines.CheckedChanged += new System.EventHandler(this.chkDisplaySelectedProgressLines_CheckedChanged);
            // 
            // groupDisplayProgressLinesAtRecurringIntervals
            // 
            this.groupDisplayProgressLinesAtRecurringIntervals.Controls.Add(this.panel1);
            this.groupDisplayProgressLinesAtRecurringIntervals.Controls.Add(this.panel2);
            this.groupDisplayProgressLinesAtRecurringIntervals.Controls.Add(this.chkDisplayProgressLinesAtRecurringIntervals);
            this.groupDisplayProgressLinesAtRecurringIntervals.Location = new System.Drawing.Point(6, 62);
            this.groupDisplayProgressLinesAtRecurringIntervals.Name = "groupDisplayProgressLinesAtRecurringIntervals";
            this.groupDisplayProgressLinesAtRecurringIntervals.Size = new System.Drawing.Size(319, 198);
            this.groupDisplayProgressLinesAtRecurringIntervals.TabIndex = 2;
            this.groupDisplayProgressLinesAtRecurringIntervals.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dateTimeBeginAt);
            this.panel1.Controls.Add(this.radioCalendar);
            this.panel1.Controls.Add(this.radioProjectStart);
            this.panel1.Controls.Add(this.labelBeginAt);
            this.panel1.Enabled = false;
            this.panel1.Location = new System.Drawing.Point(6, 165);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(307, 25);
            this.panel1.TabIndex = 5;
            // 
            // dateTimeBeginAt
            // 
            this.dateTimeBeginAt.CustomFormat = "";
            this.dateTimeBeginAt.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimeBeginAt.Location = new System.Drawing.Point(221, 3);
            this.dateTimeBeginAt.Name = "dateTimeBeginAt";
            this.dateTimeBeginAt.Size = new System.Drawing.Size(84, 20);
            this.dateTimeBeginAt.TabIndex = 10;
            // 
            // radioCalendar
            // 
            this.radioCalendar.AutoSize = true;
            this.radioCalendar.Location = new System.Drawing.Point(206, 7);
            this.radioCalendar.Name = "radioCalendar";
            this.radioCalendar.Size = new System.Drawing.Size(14, 13);
            this.radioCalendar.TabIndex = 13;
            this.radioCalendar.UseVisualStyleBackColor = true;
            this.radioCalendar.CheckedChanged += new System.EventHandler(this.radioCalendar_CheckedChanged);
            // 
            // radioProjectStart
            // 
            this.radioProjectStart.AutoSize = true;
            this.radioProjectStart.Location = new System.Drawing.Point(73, 5);
            this.radioProjectStart.Name = "radioProjectStart";
            this.radioProjectStart.Size = new System.Drawing.Size(81, 17);
            this.radioProjectStart.TabIndex = 12;
            this.radioProjectStart.Text = "&Project start";
            this.radioProjectStart.UseVisualStyleBackColor = true;
            this.radioProjectStart.CheckedChanged += new System.EventHandler(this.radioProjectStart_CheckedChanged);
            // 
            // labelBeginAt
            // 
            this.labelBeginAt.AutoSize = true;
            this.labelBeginAt.Location = new System.Drawing.Point(-2, 5);
            this.labelBeginAt.Name = "labelBeginAt";
            this.labelBeginAt.Size = new System.Drawing.Size(49, 13);
            this.labelBeginAt.TabIndex = 11;
            this.labelBeginAt.Text = "Begin at:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radioDaily);
            this.panel2.Controls.Add(this.radioMonthly);
            this.panel2.Controls.Add(this.radioWeekly);
            this.panel2.Controls.Add(this.groupWeekly);
            this.panel2.Controls.Add(this.groupMonthly);
            this.panel2.Controls.Add(this.groupDaily);
            this.panel2.Enabled = false;
            this.panel2.Location = new System.Drawing.Point(6, 24);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(307, 139);
            this.panel2.TabIndex = 7;
            // 
            // radioDaily
            // 
            this.radioDaily.AutoSize = true;
            this.radioDaily.Location = new System.Drawing.Point(6, 6);
            this.radioDaily.Name = "radioDaily";
            this.radioDaily.Size = new System.Drawing.Size(48, 17);
            this.radioDaily.TabIndex = 15;
            this.radioDaily.Text = "&Daily";
            this.radioDaily.UseVisualStyleBackColor = true;
            this.radioDaily.CheckedChanged += new System.EventHandler(this.radioDaily_CheckedChanged);
            // 
            // radioMonthly
            // 
            this.radioMonthly.AutoSize = true;
            this.radioMonthly.Location = new System.Drawing.Point(215, 6);
            this.radioMonthly.Name = "radioMonthly";
            this.radioMonthly.Size = new System.Drawing.Size(62, 17);
            this.radioMonthly.TabIndex = 12;
            this.radioMonthly.Text = "&Monthly";
            this.radioMonthly.UseVisualStyleBackColor = true;
            this.radioMonthly.CheckedChanged += new System.EventHandler(this.radioMonthly_CheckedChanged);
            // 
            // radioWeekly
            // 
            this.radioWeekly.AutoSize = true;
            this.radioWeekly.Location = new System.Drawing.Point(104, 6);
            this.radioWeekly.Name = "radioWeekly";
            this.radioWeekly.Size = new System.Drawing.Size(61, 17);
            this.radioWeekly.TabIndex = 11;
            this.radioWeekly.Text = "&Weekly";
            this.radioWeekly.UseVisualStyleBackColor = true;
            this.radioWeekly.CheckedChanged += new System.EventHandler(this.radioWeekly_CheckedChanged);
            // 
            // groupWeekly
            // 
            this.groupWeekly.Controls.Add(this.chkSun);
            this.groupWeekly.Controls.Add(this.chkSat);
            this.groupWeekly.Controls.Add(this.chkFri);
            this.groupWeekly.Controls.Add(this.chkThu);
            this.groupWeekly.Controls.Add(this.chkWed);
            this.groupWeekly.Controls.Add(this.chkTue);
            this.groupWeekly.Controls.Add(this.chkMon);
            this.groupWeekly.Controls.Add(this.labelWeekOn);
            this.groupWeekly.Controls.Add(this.comboWeeklyEvery);
            this.groupWeekly.Location = new System.Drawing.Point(6, 24);
            this.groupWeekly.Name = "groupWeekly";
            this.groupWeekly.Size = new System.Drawing.Size(298, 111);
            this.groupWeekly.TabIndex = 13;
            this.groupWeekly.TabStop = false;
            this.groupWeekly.Text = "Weekly";
            // 
            // chkSun
            // 
            this.chkSun.AutoSize = true;
            this.chkSun.Location = new System.Drawing.Point(222, 83);
            this.chkSun.Name = "chkSun";
            this.chkSun.Size = new System.Drawing.Size(45, 17);
            this.chkSun.TabIndex = 9;
            this.chkSun.Text = "S&un";
            this.chkSun.UseVisualStyleBackColor = true;
            // 
            // chkSat
            // 
            this.chkSat.AutoSize = true;
            this.chkSat.Location = new System.Drawing.Point(160, 82);
            this.chkSat.Name = "chkSat";
            this.chkSat.Size = new System.Drawing.Size(42, 17);
            this.chkSat.TabIndex = 8;
            this.chkSat.Text = "S&at";
            this.chkSat.UseVisualStyleBackColor = true;
            // 
            // chkFri
            // 
            this.chkFri.AutoSize = true;
            this.chkFri.Location = new System.Drawing.Point(83, 82);
            this.chkFri.Name = "chkFri";
            this.chkFri.Size = new System.Drawing.Size(37, 17);
            this.chkFri.TabIndex = 7;
            this.chkFri.Text = "&Fri";
            this.chkFri.UseVisualStyleBackColor = true;
            // 
            // chkThu
            // 
            this.chkThu.AutoSize = true;
            this.chkThu.Location = new System.Drawing.Point(12, 82);
            this.chkThu.Name = "chkThu";
            this.chkThu.Size = new System.Drawing.Size(45, 17);
            this.chkThu.TabIndex = 6;
            this.chkThu.Text = "T&hu";
            this.chkThu.UseVisualStyleBackColor = true;
            // 
            // chkWed
            // 
            this.chkWed.AutoSize = true;
            this.chkWed.Location = new System.Drawing.Point(160, 56);
            this.chkWed.Name = "chkWed";
            this.chkWed.Size = new System.Drawing.Size(49, 17);
            this.chkWed.TabIndex = 5;
            this.chkWed.Text = "W&ed";
            this.chkWed.UseVisualStyleBackColor = true;
            // 
            // chkTue
            // 
            this.chkTue.AutoSize = true;
            this.chkTue.Location = new System.Drawing.Point(83, 56);
            this.chkTue.Name = "chkTue";
            this.chkTue.Size = new System.Drawing.Size(45, 17);
            this.chkTue.TabIndex = 4;
            this.chkTue.Text = "&Tue";
            this.chkTue.UseVisualStyleBackColor = true;
            // 
            // chkMon
            // 
            this.chkMon.AutoSize = true;
            this.chkMon.Location = new System.Drawing.Point(12, 56);
            this.chkMon.Name = "chkMon";
            this.chkMon.Size = new System.Drawing.Size(47, 17);
            this.chkMon.TabIndex = 3;
            this.chkMon.Text = "M&on";
            this.chkMon.UseVisualStyleBackColor = true;
            // 
            // labelWeekOn
            // 
            this.labelWeekOn.AutoSize = true;
            this.labelWeekOn.Location = new System.Drawing.Point(125, 29);
            this.labelWeekOn.Name = "labelWeekOn";
            this.labelWeekOn.Size = new System.Drawing.Size(48, 13);
            this.labelWeekOn.TabIndex = 2;
            this.labelWeekOn.Text = "wee&k on";
            // 
            // comboWeeklyEvery
            // 
            this.comboWeeklyEvery.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboWeeklyEvery.FormattingEnabled = true;
            this.comboWeeklyEvery.Location = new System.Drawing.Point(12, 26);
            this.comboWeeklyEvery.MaxDropDownItems = 12;
            this.comboWeeklyEvery.Name = "comboWeeklyEvery";
            this.comboWeeklyEvery.Size = new System.Drawing.Size(107, 21);
            this.comboWeeklyEvery.TabIndex = 1;
            // 
            // groupMonthly
            // 
            this.groupMonthly.Controls.Add(this.labelMonth2);
            this.groupMonthly.Controls.Add(this.comboMonthlyEvery2);
            this.groupMonthly.Controls.Add(this.labelMonthlyOf2);
            this.groupMonthly.Controls.Add(this.comboMonthlyWorkday);
            this.groupMonthly.Controls.Add(this.comboMonthlyFirstLast);
            this.groupMonthly.Controls.Add(this.labelMonth1);
            this.groupMonthly.Controls.Add(this.comboMonthlyEvery1);
            this.groupMonthly.Controls.Add(this.labelMonthlyOf1);
            this.groupMonthly.Controls.Add(this.numericUpDownMonthly);
            this.groupMonthly.Controls.Add(this.radioMonthlyThe);
            this.groupMonthly.Controls.Add(this.radioMonthlyDay);
            this.groupMonthly.Location = new System.Drawing.Point(6, 24);
            this.groupMonthly.Name = "groupMonthly";
            this.groupMonthly.Size = new System.Drawing.Size(298, 111);
            this.groupMonthly.TabIndex = 12;
            this.groupMonthly.TabStop = false;
            this.groupMonthly.Text = "Monthly";
            this.groupMonthly.Visible = false;
            // 
            // labelMonth2
            // 
            this.labelMonth2.AutoSize = true;
            this.labelMonth2.Location = new System.Drawing.Point(154, 84);
            this.labelMonth2.Name = "labelMonth2";
            this.labelMonth2.Size = new System.Drawing.Size(36, 13);
            this.labelMonth2.TabIndex = 10;
            this.labelMonth2.Text = "month";
            // 
            // comboMonthlyEvery2
            // 
            this.comboMonthlyEvery2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMonthlyEvery2.FormattingEnabled = true;
            this.comboMonthlyEvery2.Location = new System.Drawing.Point(56, 82);
            this.comboMonthlyEvery2.MaxDropDownItems = 12;
            this.comboMonthlyEvery2.Name = "comboMonthlyEvery2";
            this.comboMonthlyEvery2.Size = new System.Drawing.Size(92, 21);
            this.comboMonthlyEvery2.TabIndex = 9;
            // 
            // labelMonthlyOf2
            // 
            this.labelMonthlyOf2.AutoSize = true;
            this.labelMonthlyOf2.Location = new System.Drawing.Point(36, 84);
            this.labelMonthlyOf2.Name = "labelMonthlyOf2";
            this.labelMonthlyOf2.Size = new System.Drawing.Size(16, 13);
            this.labelMonthlyOf2.TabIndex = 8;
            this.labelMonthlyOf2.Text = "of";
            // 
            // comboMonthlyWorkday
            // 
            this.comboMonthlyWorkday.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMonthlyWorkday.FormattingEnabled = true;
            this.comboMonthlyWorkday.Location = new System.Drawing.Point(135, 54);
            this.comboMonthlyWorkday.MaxDropDownItems = 10;
            this.comboMonthlyWorkday.Name = "comboMonthlyWorkday";
            this.comboMonthlyWorkday.Size = new System.Drawing.Size(110, 21);
            this.comboMonthlyWorkday.TabIndex = 7;
            // 
            // comboMonthlyFirstLast
            // 
            this.comboMonthlyFirstLast.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMonthlyFirstLast.FormattingEnabled = true;
            this.comboMonthlyFirstLast.Location = new System.Drawing.Point(56, 54);
            this.comboMonthlyFirstLast.MaxDropDownItems = 5;
            this.comboMonthlyFirstLast.Name = "comboMonthlyFirstLast";
            this.comboMonthlyFirstLast.Size = new System.Drawing.Size(62, 21);
            this.comboMonthlyFirstLast.TabIndex = 6;
            // 
            // labelMonth1
            // 
            this.labelMonth1.AutoSize = true;
            this.labelMonth1.Enabled = false;
            this.labelMonth1.Location = new System.Drawing.Point(251, 27);
            this.labelMonth1.Name = "labelMonth1";
            this.labelMonth1.Size = new System.Drawing.Size(36, 13);
            this.labelMonth1.TabIndex = 5;
            this.labelMonth1.Text = "month";
            // 
            // comboMonthlyEvery1
            // 
            this.comboMonthlyEvery1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMonthlyEvery1.Enabled = false;
            this.comboMonthlyEvery1.FormattingEnabled = true;
            this.comboMonthlyEvery1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.comboMonthlyEvery1.Location = new System.Drawing.Point(135, 24);
            this.comboMonthlyEvery1.MaxDropDownItems = 12;
            this.comboMonthlyEvery1.Name = "comboMonthlyEvery1";
            this.comboMonthlyEvery1.Size = new System.Drawing.Size(110, 21);
            this.comboMonthlyEvery1.TabIndex = 4;
            // 
            // labelMonthlyOf1
            // 
            this.labelMonthlyOf1.AutoSize = true;
            this.labelMonthlyOf1.Enabled = false;
            this.labelMonthlyOf1.Location = new System.Drawing.Point(118, 26);
            this.labelMonthlyOf1.Name = "labelMonthlyOf1";
            this.labelMonthlyOf1.Size = new System.Drawing.Size(16, 13);
            this.labelMonthlyOf1.TabIndex = 3;
            this.labelMonthlyOf1.Text = "of";
            // 
            // numericUpDownMonthly
            // 
            this.numericUpDownMonthly.Enabled = false;
            this.numericUpDownMonthly.Location = new System.Drawing.Point(56, 24);
            this.numericUpDownMonthly.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMonthly.Name = "numericUpDownMonthly";
            this.numericUpDownMonthly.Size = new System.Drawing.Size(61, 20);
            this.numericUpDownMonthly.TabIndex = 2;
            this.numericUpDownMonthly.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // radioMonthlyThe
            // 
            this.radioMonthlyThe.AutoSize = true;
            this.radioMonthlyThe.Location = new System.Drawing.Point(11, 56);
            this.radioMonthlyThe.Name = "radioMonthlyThe";
            this.radioMonthlyThe.Size = new System.Drawing.Size(44, 17);
            this.radioMonthlyThe.TabIndex = 1;
            this.radioMonthlyThe.Text = "&The";
            this.radioMonthlyThe.UseVisualStyleBackColor = true;
            // 
            // radioMonthlyDay
            // 
            this.radioMonthlyDay.AutoSize = true;
            this.radioMonthlyDay.Location = new System.Drawing.Point(10, 26);
            this.radioMonthlyDay.Name = "radioMonthlyDay";
            this.radioMonthlyDay.Size = new System.Drawing.Size(44, 17);
            this.radioMonthlyDay.TabIndex = 0;
            this.radioMonthlyDay.Text = "D&ay";
            this.radioMonthlyDay.UseVisualStyleBackColor = true;
            this.radioMonthlyDay.CheckedChanged += new System.EventHandler(this.radioMonthlyDay_CheckedChanged);
            // 
            // groupDaily
            // 
            this.groupDaily.AutoSize = true;
            this.groupDaily.Controls.Add(this.radioWorkDay);
            this.groupDaily.Controls.Add(this.radioDay);
            this.groupDaily.Controls.Add(this.comboDailyEvery);
            this.groupDaily.Location = new System.Drawing.Point(6, 24);
            this.groupDaily.Name = "groupDaily";
            this.groupDaily.Size = new System.Drawing.Size(298, 111);
            this.groupDaily.TabIndex = 11;
            this.groupDaily.TabStop = false;
            this.groupDaily.Text = "Daily";
            this.groupDaily.Visible = false;
            // 
            // radioWorkDay
            // 
            this.radioWorkDay.AutoSize = true;
            this.radioWorkDay.Location = new System.Drawing.Point(140, 56);
            this.radioWorkDay.Name = "radioWorkDay";
            this.radioWorkDay.Size = new System.Drawing.Size(65, 17);
            this.radioWorkDay.TabIndex = 2;
            this.radioWorkDay.Text = "wor&kday";
            this.radioWorkDay.UseVisualStyleBackColor = true;
            // 
            // radioDay
            // 
            this.radioDay.AutoSize = true;
            this.radioDay.Location = new System.Drawing.Point(140, 29);
            this.radioDay.Name = "radioDay";
            this.radioDay.Size = new System.Drawing.Size(42, 17);
            this.radioDay.TabIndex = 1;
            this.radioDay.Text = "d&ay";
            this.radioDay.UseVisualStyleBackColor = true;
            // 
            // comboDailyEvery
            // 
            this.comboDailyEvery.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboDailyEvery.FormattingEnabled = true;
            this.comboDailyEvery.Location = new System.Drawing.Point(12, 26);
            this.comboDailyEvery.MaxDropDownItems = 12;
            this.comboDailyEvery.Name = "comboDailyEvery";
            this.comboDailyEvery.Size = new System.Drawing.Size(121, 21);
            this.comboDailyEvery.TabIndex = 0;
            // 
            // chkDisplayProgressLinesAtRecurringIntervals
            // 
            this.chkDisplayProgressLinesAtRecurringIntervals.AutoSize = true;
            this.chkDisplayProgressLinesAtRecurringIntervals.Location = new System.Drawing.Point(6, 0);
            this.chkDisplayProgressLinesAtRecurringIntervals.Name = "chkDisplayProgressLinesAtRecurringIntervals";
            this.chkDisplayProgressLinesAtRecurringIntervals.Size = new System.Drawing.Size(225, 17);
            this.chkDisplayProgressLinesAtRecurringIntervals.TabIndex = 2;
            this.chkDisplayProgressLinesAtRecurringIntervals.Text = "Display progress lines at recurring inter&vals";
            this.chkDisplayProgressLinesAtRecurringIntervals.UseVisualStyleBackColor = true;
            this.chkDisplayProgressLinesAtRecurringIntervals.CheckedChanged += new System.EventHandler(this.chkDisplayProgressLinesAtRecurringIntervals_CheckedChanged);
            // 
            // groupAlwaysDisplayCurrentProgressLines
            // 
            this.groupAlwaysDisplayCurrentProgressLines.Controls.Add(this.radioAtCurrentDate);
            this.groupAlwaysDisplayCurrentProgressLines.Controls.Add(this.radioAtProjectStatusDate);
            this.groupAlwaysDisplayCurrentProgressLines.Controls.Add(this.chkAlwayDisplayCurrentProgressLine);
            this.groupAlwaysDisplayCurrentProgressLines.Location = new System.Drawing.Point(6, 6);
            this.groupAlwaysDisplayCurrentProgressLines.Name = "groupAlwaysDisplayCurrentProgressLines";
            this.groupAlwaysDisplayCurrentProgressLines.Size = new System.Drawing.Size(319, 51);
            this.groupAlwaysDisplayCurrentProgressLines.TabIndex = 1;
            this.groupAlwaysDisplayCurrentProgressLines.TabStop = false;
            // 
            // radioAtCurrentDate
            // 
            this.radioAtCurrentDate.AutoSize = true;
            this.radioAtCurrentDate.Enabled = false;
            this.radioAtCurrentDate.Location = new System.Drawing.Point(189, 23);
            this.radioAtCurrentDate.Name = "radioAtCurrentDate";
            this.radioAtCurrentDate.Size = new System.Drawing.Size(95, 17);
            this.radioAtCurrentDate.TabIndex = 2;
            this.radioAtCurrentDate.Text = "At &current date";
            this.radioAtCurrentDate.UseVisualStyleBackColor = true;
            // 
            // radioAtProjectStatusDate
            // 
            this.radioAtProjectStatusDate.AutoSize = true;
            this.radioAtProjectStatusDate.Enabled = false;
            this.radioAtProjectStatusDate.Location = new System.Drawing.Point(7, 23);
            this.radioAtProjectStatusDate.Name = "radioAtProjectStatusDate";
            this.radioAtProjectStatusDate.Size = new System.Drawing.Size(125, 17);
            this.radioAtProjectStatusDate.TabIndex = 1;
            this.radioAtProjectStatusDate.Text = "At project &status date";
            this.radioAtProjectStatusDate.UseVisualStyleBackColor = true;
            // 
            // chkAlwayDisplayCurrentProgressLine
            // 
            this.chkAlwayDisplayCurrentProgressLine.AutoSize = true;
            this.chkAlwayDisplayCurrentProgressLine.Location = new System.Drawing.Point(6, 0);
            this.chkAlwayDisplayCurrentProgressLine.Name = "chkAlwayDisplayCurrentProgressLine";
            this.chkAlwayDisplayCurrentProgressLine.Size = new System.Drawing.Size(192, 17);
            this.chkAlwayDisplayCurrentProgressLine.TabIndex = 0;
            this.chkAlwayDisplayCurrentProgressLine.Text = "Always display cu&rrent progress line";
            this.chkAlwayDisplayCurrentProgressLine.UseVisualStyleBackColor = true;
            this.chkAlwayDisplayCurrentProgressLine.CheckedChanged += new System.EventHandler(this.chkBoxAlwayDisplayCurrentProgressLine_CheckedChanged);
            // 
            // tabLineStyles
            // 
            this.tabLineStyles.Controls.Add(this.groupDateDisplay);
            this.tabLineStyles.Controls.Add(this.groupLineStyle);
            this.tabLineStyles.Controls.Add(this.groupProgressLineType);
            this.tabLineStyles.Location = new System.Drawing.Point(4, 22);
            this.tabLineStyles.Name = "tabLineStyles";
            this.tabLineStyles.Padding = new System.Windows.Forms.Padding(3);
            this.tabLineStyles.Size = new System.Drawing.Size(611, 306);
            this.tabLineStyles.TabIndex = 1;
            this.tabLineStyles.Text = "Line Styles";
            this.tabLineStyles.UseVisualStyleBackColor = true;
            // 
            // groupDateDisplay
            // 
            this.groupDateDisplay.Controls.Add(this.comboFormat);
            this.groupDateDisplay.Controls.Add(this.buttonChangeFont);
            this.groupDateDisplay.Controls.Add(this.labelFormat);
            this.groupDateDisplay.Controls.Add(this.checkShowDateForEachProgressLine);
            this.groupDateDisplay.Location = new System.Drawing.Point(4, 214);
            this.groupDateDisplay.Name = "groupDateDisplay";
            this.groupDateDisplay.Size = new System.Drawing.Size(597, 46);
            this.groupDateDisplay.TabIndex = 5;
            this.groupDateDisplay.TabStop = false;
            this.groupDateDisplay.Text = "Date display";
            // 
            // comboFormat
            // 
            this.comboFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFormat.Enabled = false;
            this.comboFormat.FormattingEnabled = true;
            this.comboFormat.Location = new System.Drawing.Point(291, 17);
            this.comboFormat.MaxDropDownItems = 10;
            this.comboFormat.Name = "comboFormat";
            this.comboFormat.Size = new System.Drawing.Size(168, 21);
            this.comboFormat.TabIndex = 3;
            // 
            // buttonChangeFont
            // 
            this.buttonChangeFont.Enabled = false;
            this.buttonChangeFont.Location = new System.Drawing.Point(487, 15);
            this.buttonChangeFont.Name = "buttonChangeFont";
            this.buttonChangeFont.Size = new System.Drawing.Size(104, 23);
            this.buttonChangeFont.TabIndex = 2;
            this.buttonChangeFont.Text = "Change &Font...";
            this.buttonChangeFont.UseVisualStyleBackColor = true;
            this.buttonChangeFont.Click += new System.EventHandler(this.buttonChangeFont_Click);
            // 
            // labelFormat
            // 
            this.labelFormat.AutoSize = true;
            this.labelFormat.Enabled = false;
            this.labelFormat.Location = new System.Drawing.Point(243, 21);
            this.labelFormat.Name = "labelFormat";
            this.labelFormat.Size = new System.Drawing.Size(42, 13);
            this.labelFormat.TabIndex = 1;
            this.labelFormat.Text = "For&mat:";
            // 
            // checkShowDateForEachProgressLine
            // 
            this.checkShowDateForEachProgressLine.AutoSize = true;
            this.checkShowDateForEachProgressLine.Location = new System.Drawing.Point(6, 20);
            this.checkShowDateForEachProgressLine.Name = "checkShowDateForEachProgressLine";
            this.checkShowDateForEachProgressLine.Size = new System.Drawing.Size(181, 17);
            this.checkShowDateForEachProgressLine.TabIndex = 0;
            this.checkShowDateForEachProgressLine.Text = "Show &date for each progress line";
            this.checkShowDateForEachProgressLine.UseVisualStyleBackColor = true;
            this.checkShowDateForEachProgressLine.CheckedChanged += new System.EventHandler(this.checkShowDateForEachProgressLine_CheckedChanged);
            // 
            // groupLineStyle
            // 
            this.groupLineStyle.Controls.Add(this.cboLineColor4);
            this.groupLineStyle.Controls.Add(this.comboPointShape2);
            this.groupLineStyle.Controls.Add(this.comboLineType2);
            this.groupLineStyle.Controls.Add(this.cboLineColor2);
            this.groupLineStyle.Controls.Add(this.labelLineType);
            this.groupLineStyle.Controls.Add(this.labelLineColor);
            this.groupLineStyle.Controls.Add(this.cboLineColor3);
            this.groupLineStyle.Controls.Add(this.labelProgressPointShape);
            this.groupLineStyle.Controls.Add(this.comboPointShape1);
            this.groupLineStyle.Controls.Add(this.ProgressPointColor);
            this.groupLineStyle.Controls.Add(this.comboLineType1);
            this.groupLineStyle.Controls.Add(this.labelAllOtherProgressLines);
            this.groupLineStyle.Controls.Add(this.labelCurrentProgressLine);
            this.groupLineStyle.Controls.Add(this.cboLineColor1);
            this.groupLineStyle.Location = new System.Drawing.Point(185, 6);
            this.groupLineStyle.Name = "groupLineStyle";
            this.groupLineStyle.Size = new System.Drawing.Size(416, 202);
            this.groupLineStyle.TabIndex = 4;
            this.groupLineStyle.TabStop = false;
            this.groupLineStyle.Text = "Line Style";
            this.groupLineStyle.Paint += new System.Windows.Forms.PaintEventHandler(this.groupLineStyle_Paint);
            // 
            // cboLineColor4
            // 
            this.cboLineColor4.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboLineColor4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLineColor4.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
            this.cboLineColor4.Location = new System.Drawing.Point(296, 170);
            this.cboLineColor4.MaxDropDownItems = 16;
            this.cboLineColor4.Name = "cboLineColor4";
            this.cboLineColor4.Size = new System.Drawing.Size(112, 21);
            this.cboLineColor4.TabIndex = 15;
            this.cboLineColor4.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboLineColor4_DrawItem);
            // 
            // comboPointShape2
            // 
            this.comboPointShape2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboPointShape2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPointShape2.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "13",
            "4",
            "5",
            "6",
            "7",
            "15",
            "16",
            "8",
            "14",
            "17",
            "18",
            "9",
            "10",
            "11",
            "12",
            "19",
            "20"});
            this.comboPointShape2.Location = new System.Drawing.Point(295, 129);
            this.comboPointShape2.MaxDropDownItems = 21;
            this.comboPointShape2.Name = "comboPointShape2";
            this.comboPointShape2.Size = new System.Drawing.Size(112, 21);
            this.comboPointShape2.TabIndex = 14;
            this.comboPointShape2.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboPointShape2_DrawItem);
            // 
            // comboLineType2
            // 
            this.comboLineType2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboLineType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLineType2.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.comboLineType2.Location = new System.Drawing.Point(295, 47);
            this.comboLineType2.Name = "comboLineType2";
            this.comboLineType2.Size = new System.Drawing.Size(112, 21);
            this.comboLineType2.TabIndex = 13;
            this.comboLineType2.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboLineType2_DrawItem);
            // 
            // cboLineColor2
            // 
            this.cboLineColor2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboLineColor2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLineColor2.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
            this.cboLineColor2.Location = new System.Drawing.Point(295, 88);
            this.cboLineColor2.MaxDropDownItems = 16;
            this.cboLineColor2.Name = "cboLineColor2";
            this.cboLineColor2.Size = new System.Drawing.Size(112, 21);
            this.cboLineColor2.TabIndex = 12;
            this.cboLineColor2.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboLineColor2_DrawItem);
            // 
            // labelLineType
            // 
            this.labelLineType.AutoSize = true;
            this.labelLineType.Location = new System.Drawing.Point(8, 50);
            this.labelLineType.Name = "labelLineType";
            this.labelLineType.Size = new System.Drawing.Size(53, 13);
            this.labelLineType.TabIndex = 4;
            this.labelLineType.Text = "&Line type:";
            // 
            // labelLineColor
            // 
            this.labelLineColor.AutoSize = true;
            this.labelLineColor.Location = new System.Drawing.Point(8, 91);
            this.labelLineColor.Name = "labelLineColor";
            this.labelLineColor.Size = new System.Drawing.Size(56, 13);
            this.labelLineColor.TabIndex = 5;
            this.labelLineColor.Text = "Line &color:";
            // 
            // cboLineColor3
            // 
            this.cboLineColor3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboLineColor3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLineColor3.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
            this.cboLineColor3.Location = new System.Drawing.Point(166, 170);
            this.cboLineColor3.MaxDropDownItems = 16;
            this.cboLineColor3.Name = "cboLineColor3";
            this.cboLineColor3.Size = new System.Drawing.Size(112, 21);
            this.cboLineColor3.TabIndex = 11;
            this.cboLineColor3.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboLineColor3_DrawItem);
            // 
            // labelProgressPointShape
            // 
            this.labelProgressPointShape.AutoSize = true;
            this.labelProgressPointShape.BackColor = System.Drawing.Color.Transparent;
            this.labelProgressPointShape.Location = new System.Drawing.Point(6, 129);
            this.labelProgressPointShape.Name = "labelProgressPointShape";
            this.labelProgressPointShape.Size = new System.Drawing.Size(109, 13);
            this.labelProgressPointShape.TabIndex = 6;
            this.labelProgressPointShape.Text = "Progress point &shape:";
            // 
            // comboPointShape1
            // 
            this.comboPointShape1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboPointShape1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPointShape1.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "13",
            "4",
            "5",
            "6",
            "7",
            "15",
            "16",
            "8",
            "14",
            "17",
            "18",
            "9",
            "10",
            "11",
            "12",
            "19",
            "20"});
            this.comboPointShape1.Location = new System.Drawing.Point(166, 129);
            this.comboPointShape1.MaxDropDownItems = 21;
            this.comboPointShape1.Name = "comboPointShape1";
            this.comboPointShape1.Size = new System.Drawing.Size(112, 21);
            this.comboPointShape1.TabIndex = 10;
            this.comboPointShape1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboPointShape1_DrawItem);
            // 
            // ProgressPointColor
            // 
            this.ProgressPointColor.AutoSize = true;
            this.ProgressPointColor.Location = new System.Drawing.Point(8, 170);
            this.ProgressPointColor.Name = "ProgressPointColor";
            this.ProgressPointColor.Size = new System.Drawing.Size(103, 13);
            this.ProgressPointColor.TabIndex = 7;
            this.ProgressPointColor.Text = "P&rogress point color:";
            // 
            // comboLineType1
            // 
            this.comboLineType1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboLineType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLineType1.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.comboLineType1.Location = new System.Drawing.Point(166, 47);
            this.comboLineType1.Name = "comboLineType1";
            this.comboLineType1.Size = new System.Drawing.Size(112, 21);
            this.comboLineType1.TabIndex = 9;
            this.comboLineType1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboLineType1_DrawItem);
            // 
            // labelAllOtherProgressLines
            // 
            this.labelAllOtherProgressLines.AutoSize = true;
            this.labelAllOtherProgressLines.Location = new System.Drawing.Point(275, 22);
            this.labelAllOtherProgressLines.Name = "labelAllOtherProgressLines";
            this.labelAllOtherProgressLines.Size = new System.Drawing.Size(115, 13);
            this.labelAllOtherProgressLines.TabIndex = 8;
            this.labelAllOtherProgressLines.Text = "All other progress lines:";
            // 
            // labelCurrentProgressLine
            // 
            this.labelCurrentProgressLine.AutoSize = true;
            this.labelCurrentProgressLine.Location = new System.Drawing.Point(151, 22);
            this.labelCurrentProgressLine.Name = "labelCurrentProgressLine";
            this.labelCurrentProgressLine.Size = new System.Drawing.Size(106, 13);
            this.labelCurrentProgressLine.TabIndex = 3;
            this.labelCurrentProgressLine.Text = "Current progress line:";
            // 
            // cboLineColor1
            // 
            this.cboLineColor1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboLineColor1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLineColor1.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
            this.cboLineColor1.Location = new System.Drawing.Point(166, 88);
            this.cboLineColor1.MaxDropDownItems = 16;
            this.cboLineColor1.Name = "cboLineColor1";
            this.cboLineColor1.Size = new System.Drawing.Size(112, 21);
            this.cboLineColor1.TabIndex = 2;
            this.cboLineColor1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboLineColor1_DrawItem);
            // 
            // groupProgressLineType
            // 
            this.groupProgressLineType.Controls.Add(this.panel3);
            this.groupProgressLineType.Location = new System.Drawing.Point(6, 6);
            this.groupProgressLineType.Name = "groupProgressLineType";
            this.groupProgressLineType.Size = new System.Drawing.Size(173, 202);
            this.groupProgressLineType.TabIndex = 3;
            this.groupProgressLineType.TabStop = false;
            this.groupProgressLineType.Text = "&Progress line type";
            // 
            // panel3
            // 
            this.panel3.Location = new System.Drawing.Point(15, 35);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(141, 141);
            this.panel3.TabIndex = 5;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(521, 297);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(6, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(80, 17);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(440, 297);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // imageListLineType
            // 
            this.imageListLineType.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLineType.ImageStream")));
            this.imageListLineType.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLineType.Images.SetKeyName(0, "1.PNG");
            this.imageListLineType.Images.SetKeyName(1, "2.PNG");
            this.imageListLineType.Images.SetKeyName(2, "3.PNG");
            this.imageListLineType.Images.SetKeyName(3, "4.PNG");
            this.imageListLineType.Images.SetKeyName(4, "1a.PNG");
            this.imageListLineType.Images.SetKeyName(5, "2a.PNG");
            this.imageListLineType.Images.SetKeyName(6, "3a.PNG");
            this.imageListLineType.Images.SetKeyName(7, "4a.PNG");
            // 
            // fontDialogLabel
            // 
            this.fontDialogLabel.AllowScriptChange = false;
            this.fontDialogLabel.FontMustExist = true;
            // 
            // ProgressLinesForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(619, 332);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabProgressLines);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressLinesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Progress Lines";
            this.tabProgressLines.ResumeLayout(false);
            this.tabDatesAndInterval.ResumeLayout(false);
            this.groupDisplayProgressLinesInRelationTo.ResumeLayout(false);
            this.groupDisplayProgressLinesInRelationTo.PerformLayout();
            this.groupDisplaySelectedProgressLines.ResumeLayout(false);
            this.groupDisplaySelectedProgressLines.PerformLayout();
            this.panelBack.ResumeLayout(false);
            this.panelBack.PerformLayout();
            this.panelSmallButtons.ResumeLayout(false);
            this.groupDisplayProgressLinesAtRecurringIntervals.ResumeLayout(false);
            this.groupDisplayProgressLinesAtRecurringIntervals.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupWeekly.ResumeLayout(false);
            this.groupWeekly.PerformLayout();
            this.groupMonthly.ResumeLayout(false);
            this.groupMonthly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMonthly)).EndInit();
            this.groupDaily.ResumeLayout(false);
            this.groupDaily.PerformLayout();
            this.groupAlwaysDisplayCurrentProgressLines.ResumeLayout(false);
            this.groupAlwaysDisplayCurrentProgressLines.PerformLayout();
            this.tabLineStyles.ResumeLayout(false);
            this.groupDateDisplay.ResumeLayout(false);
            this.groupDateDisplay.PerformLayout();
            this.groupLineStyle.ResumeLayout(false);
            this.groupLineStyle.PerformLayout();
            this.groupProgressLineType.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.ComponentModel.ComponentResourceManager resources;
        private System.Windows.Forms.TabControl tabProgressLines;
        private System.Windows.Forms.TabPage tabDatesAndInterval;
        private System.Windows.Forms.TabPage tabLineStyles;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupAlwaysDisplayCurrentProgressLines;
        private System.Windows.Forms.CheckBox chkAlwayDisplayCurrentProgressLine;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.RadioButton radioAtProjectStatusDate;
        private System.Windows.Forms.RadioButton radioAtCurrentDate;
        private System.Windows.Forms.GroupBox groupDisplayProgressLinesAtRecurringIntervals;
        private System.Windows.Forms.CheckBox chkDisplayProgressLinesAtRecurringIntervals;
        private System.Windows.Forms.GroupBox groupDisplayProgressLinesInRelationTo;
        private System.Windows.Forms.RadioButton radioBaselinePlan;
        private System.Windows.Forms.RadioButton radioActualPlan;
        private System.Windows.Forms.GroupBox groupDisplaySelectedProgressLines;
        private System.Windows.Forms.CheckBox chkDisplaySelectedProgressLines;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ComboBox cboLineColor1;
        private System.Windows.Forms.GroupBox groupDateDisplay;
        private System.Windows.Forms.GroupBox groupLineStyle;
        private System.Windows.Forms.GroupBox groupProgressLineType;
        private System.Windows.Forms.Label labelAllOtherProgressLines;
        private System.Windows.Forms.Label ProgressPointColor;
        private System.Windows.Forms.Label labelProgressPointShape;
        private System.Windows.Forms.Label labelLineColor;
        private System.Windows.Forms.Label labelLineType;
        private System.Windows.Forms.Label labelCurrentProgressLine;
        private System.Windows.Forms.ComboBox cboLineColor3;
        private System.Windows.Forms.ComboBox comboPointShape1;
        private System.Windows.Forms.ComboBox comboLineType1;
        private System.Windows.Forms.ComboBox cboLineColor4;
        private System.Windows.Forms.ComboBox comboPointShape2;
        private System.Windows.Forms.ComboBox comboLineType2;
        private System.Windows.Forms.ComboBox cboLineColor2;
        private System.Windows.Forms.Button buttonChangeFont;
        private System.Windows.Forms.Label labelFormat;
        private System.Windows.Forms.CheckBox checkShowDateForEachProgressLine;
        private System.Windows.Forms.ComboBox comboFormat;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Panel panelBack;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.Panel panelSmallButtons;
        private System.Windows.Forms.Button buttonErase;
        private System.Windows.Forms.Button buttonAccept;
        private PanelDoubleBuffer panelColumns;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.TextBox textBoxField;
        private System.Windows.Forms.Panel panelTextBoxField;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioCalendar;
        private System.Windows.Forms.RadioButton radioProjectStart;
        private System.Windows.Forms.Label labelBeginAt;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupWeekly;
        private System.Windows.Forms.CheckBox chkSun;
        private System.Windows.Forms.CheckBox chkSat;
        private System.Windows.Forms.CheckBox chkFri;
        private System.Windows.Forms.CheckBox chkThu;
        private System.Windows.Forms.CheckBox chkWed;
        private System.Windows.Forms.CheckBox chkTue;
        private System.Windows.Forms.CheckBox chkMon;
        private System.Windows.Forms.Label labelWeekOn;
        private System.Windows.Forms.ComboBox comboWeeklyEvery;
        private System.Windows.Forms.GroupBox groupMonthly;
        private System.Windows.Forms.Label labelMonth2;
        private System.Windows.Forms.ComboBox comboMonthlyEvery2;
        private System.Windows.Forms.Label labelMonthlyOf2;
        private System.Windows.Forms.ComboBox comboMonthlyWorkday;
        private System.Windows.Forms.ComboBox comboMonthlyFirstLast;
        private System.Windows.Forms.Label labelMonth1;
        private System.Windows.Forms.ComboBox comboMonthlyEvery1;
        private System.Windows.Forms.Label labelMonthlyOf1;
        private System.Windows.Forms.NumericUpDown numericUpDownMonthly;
        private System.Windows.Forms.RadioButton radioMonthlyThe;
        private System.Windows.Forms.RadioButton radioMonthlyDay;
        private System.Windows.Forms.GroupBox groupDaily;
        private System.Windows.Forms.RadioButton radioWorkDay;
        private System.Windows.Forms.RadioButton radioDay;
        private System.Windows.Forms.ComboBox comboDailyEvery;
        private System.Windows.Forms.RadioButton radioMonthly;
        private System.Windows.Forms.RadioButton radioWeekly;
        private System.Windows.Forms.RadioButton radioDaily;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ImageList imageListLineType;
        private System.Windows.Forms.DateTimePicker dateTimeBeginAt;
        private System.Windows.Forms.FontDialog fontDialogLabel;
    }
}
