/*
 * A dialog for choosing how many weeks the calendar shows and from which start date. The
 * constructor stores the caller's start date and week count. On Load these fill the controls and
 * select the matching preset (1, 2, 4 or 6 weeks) or Custom. On OK, buttonOK_Click turns the
 * chosen option back into Weeks, and into StartDate too for a From/To range, then caps Weeks at
 * 14. The caller reads GetStartDate and GetWeeks after the dialog closes. The radio handlers
 * enable the number box or the date pickers only while their option is checked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Screens.Calendar
{
    public class CalendarZoom : Form
    {
        private GroupBox groupBoxZoom;
        private RadioButton radioButton1W;
        private RadioButton radioButton2W;
        private RadioButton radioButton4W;
        private RadioButton radioButton6W;
        private RadioButton radioButtonC;
        private RadioButton radioButtonF;
        private Button buttonOK;
        private Button buttonCancel;
        private NumericUpDown numericUpDownCustom;
        private DateTimePicker dateTimePickerFrom;
        private DateTimePicker dateTimePickerTo;
        private Label labelWeeks;
        private Label labelTo;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components;

        /// <summary>
        /// StartDate and Weeks are both input and output: the constructor seeds them and only a
        /// successful OK overwrites them, so after Cancel the getters return the values passed in.
        /// </summary>
        DateTime StartDate;
        int Weeks;

        /// <summary>
        /// Both pickers take their display pattern from Global.app.mFile, so that object must be
        /// set before this dialog is built.
        /// </summary>
        public CalendarZoom(DateTime startDate, int weeks)
        {
            InitializeComponent();
            dateTimePickerFrom.CustomFormat = Global.app.mFile.OptionsViewDate.GetPattern();
            dateTimePickerTo.CustomFormat = Global.app.mFile.OptionsViewDate.GetPattern();
            StartDate = startDate;
            Weeks = weeks;
            SetLanguage(false);
        }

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

        #region Windows Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            groupBoxZoom = new GroupBox();
            labelWeeks = new Label();
            dateTimePickerTo = new DateTimePicker();
            dateTimePickerFrom = new DateTimePicker();
            numericUpDownCustom = new NumericUpDown();
            labelTo = new Label();
            radioButtonF = new RadioButton();
            radioButtonC = new RadioButton();
            radioButton6W = new RadioButton();
            radioButton4W = new RadioButton();
            radioButton2W = new RadioButton();
            radioButton1W = new RadioButton();
            buttonOK = new Button();
            buttonCancel = new Button();
            groupBoxZoom.SuspendLayout();
            (numericUpDownCustom).BeginInit();
            SuspendLayout();
            // 
            // groupBoxZoom
            // 
            groupBoxZoom.Controls.Add(labelWeeks);
            groupBoxZoom.Controls.Add(dateTimePickerTo);
            groupBoxZoom.Controls.Add(dateTimePickerFrom);
            groupBoxZoom.Controls.Add(numericUpDownCustom);
            groupBoxZoom.Controls.Add(labelTo);
            groupBoxZoom.Controls.Add(radioButtonF);
            groupBoxZoom.Controls.Add(radioButtonC);
            groupBoxZoom.Controls.Add(radioButton6W);
            groupBoxZoom.Controls.Add(radioButton4W);
            groupBoxZoom.Controls.Add(radioButton2W);
            groupBoxZoom.Controls.Add(radioButton1W);
            groupBoxZoom.Location = new Point(16, 8);
            groupBoxZoom.Name = "groupBoxZoom";
            groupBoxZoom.Size = new Size(240, 208);
            groupBoxZoom.TabIndex = 0;
            groupBoxZoom.TabStop = false;
            groupBoxZoom.Text = @"Zoom to";
            // 
            // labelWeeks
            // 
            labelWeeks.Location = new Point(144, 120);
            labelWeeks.Name = "labelWeeks";
            labelWeeks.Size = new Size(72, 20);
            labelWeeks.TabIndex = 10;
            labelWeeks.Text = @"weeks";
            labelWeeks.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dateTimePickerTo
            // 
            dateTimePickerTo.CustomFormat = @"ddd MM/dd/yy";
            dateTimePickerTo.Enabled = false;
            dateTimePickerTo.Format = DateTimePickerFormat.Custom;
            dateTimePickerTo.Location = new Point(88, 176);
            dateTimePickerTo.Name = "dateTimePickerTo";
            dateTimePickerTo.Size = new Size(136, 20);
            dateTimePickerTo.TabIndex = 9;
            dateTimePickerTo.ValueChanged += dateTimePickerTo_ValueChanged;
            // 
            // dateTimePickerFrom
            // 
            dateTimePickerFrom.CustomFormat = @"ddd MM/dd/yy";
            dateTimePickerFrom.Enabled = false;
            dateTimePickerFrom.Format = DateTimePickerFormat.Custom;
            dateTimePickerFrom.Location = new Point(88, 152);
            dateTimePickerFrom.Name = "dateTimePickerFrom";
            dateTimePickerFrom.Size = new Size(136, 20);
            dateTimePickerFrom.TabIndex = 8;
            dateTimePickerFrom.ValueChanged += dateTimePickerFrom_ValueChanged;
            // 
            // numericUpDownCustom
            // 
            numericUpDownCustom.Enabled = false;
            numericUpDownCustom.Location = new Point(88, 120);
            numericUpDownCustom.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownCustom.Name = "numericUpDownCustom";
            numericUpDownCustom.Size = new Size(48, 20);
            numericUpDownCustom.TabIndex = 7;
            numericUpDownCustom.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // labelTo
            // 
            labelTo.Enabled = false;
            labelTo.Location = new Point(24, 176);
            labelTo.Name = "labelTo";
            labelTo.Size = new Size(56, 16);
            labelTo.TabIndex = 6;
            labelTo.Text = @"&To:";
            // 
            // radioButtonF
            // 
            radioButtonF.Location = new Point(8, 152);
            radioButtonF.Name = "radioButtonF";
            radioButtonF.Size = new Size(72, 16);
            radioButtonF.TabIndex = 5;
            radioButtonF.Text = @"&From:";
            radioButtonF.CheckedChanged += radioButtonF_CheckedChanged;
            // 
            // radioButtonC
            // 
            radioButtonC.Location = new Point(8, 120);
            radioButtonC.Name = "radioButtonC";
            radioButtonC.Size = new Size(88, 16);
            radioButtonC.TabIndex = 4;
            radioButtonC.Text = @"&Custom:";
            radioButtonC.CheckedChanged += radioButtonC_CheckedChanged;
            // 
            // radioButton6W
            // 
            radioButton6W.Location = new Point(8, 96);
            radioButton6W.Name = "radioButton6W";
            radioButton6W.Size = new Size(144, 16);
            radioButton6W.TabIndex = 3;
            radioButton6W.Text = @"&6 weeks";
            // 
            // radioButton4W
            // 
            radioButton4W.Checked = true;
            radioButton4W.Location = new Point(8, 72);
            radioButton4W.Name = "radioButton4W";
            radioButton4W.Size = new Size(144, 16);
            radioButton4W.TabIndex = 2;
            radioButton4W.TabStop = true;
            radioButton4W.Text = @"&4 weeks";
            // 
            // radioButton2W
            // 
            radioButton2W.Location = new Point(8, 48);
            radioButton2W.Name = "radioButton2W";
            radioButton2W.Size = new Size(144, 16);
            radioButton2W.TabIndex = 1;
            radioButton2W.Text = @"&2 weeks";
            // 
            // radioButton1W
            // 
            radioButton1W.Location = new Point(8, 24);
            radioButton1W.Name = "radioButton1W";
            radioButton1W.Size = new Size(144, 16);
            radioButton1W.TabIndex = 0;
            radioButton1W.Text = @"&1 week";
            // 
            // buttonOK
            // 
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(88, 224);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 20);
            buttonOK.TabIndex = 1;
            buttonOK.Text = @"OK";
            buttonOK.Click += buttonOK_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(176, 224);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 20);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = @"Cancel";
            buttonCancel.Click += buttonCancel_Click;
            // 
            // CalendarZoom
            // 
            AcceptButton = buttonOK;
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = buttonCancel;
            ClientSize = new Size(274, 255);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(groupBoxZoom);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CalendarZoom";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = @"Zoom";
            Load += CalendarZoom_Load;
            groupBoxZoom.ResumeLayout(false);
            (numericUpDownCustom).EndInit();
            ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// The date pickers and their label follow the From option's checked state.
        /// </summary>
        private void radioButtonF_CheckedChanged(object sender, EventArgs e)
        {
            labelTo.Enabled = ((RadioButton)sender).Checked;
            dateTimePickerFrom.Enabled = ((RadioButton)sender).Checked;
            dateTimePickerTo.Enabled = ((RadioButton)sender).Checked;
        }

        private void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {
            ;
        }

        private void dateTimePickerTo_ValueChanged(object sender, EventArgs e)
        {
            ;
        }

        /// <summary>
        /// The week count box is editable only while Custom is checked.
        /// </summary>
        private void radioButtonC_CheckedChanged(object sender, EventArgs e)
        {
            numericUpDownCustom.Enabled = ((RadioButton)sender).Checked;
        }

        /// <summary>
        /// A From date later than the To date shows a warning. Setting DialogResult to None cancels
        /// the OK result the button assigned, so the dialog stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (radioButtonF.Checked)
            {
                if (dateTimePickerFrom.Value > dateTimePickerTo.Value)
                {
                    MessageBox.Show(@"The From date must be before the To date.", @"Velvario Project Viewer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            // The radio buttons share one group box, so only one of these assignments applies.
            if (radioButton1W.Checked) { Weeks = 1; }
            if (radioButton2W.Checked) { Weeks = 2; }
            if (radioButton4W.Checked) { Weeks = 4; }
            if (radioButton6W.Checked) { Weeks = 6; }
            if (radioButtonC.Checked) { Weeks = (int)numericUpDownCustom.Value; }
            if (radioButtonF.Checked)
            {
                // The From date is moved back to the start of its week (Sunday), e.g. a Wednesday
                // (DayOfWeek 3) moves back 3 days. If To then lies 10 whole days after that
                // Sunday, Weeks is 10 / 7 + 1 = 2.
                StartDate = dateTimePickerFrom.Value.AddDays(-1 * (int)dateTimePickerFrom.Value.DayOfWeek);
                Weeks = (dateTimePickerTo.Value.Subtract(StartDate).Days / 7) + 1;
            }
            // The 14-week cap applies to every option, so a custom 20 or a long From/To range both
            // become 14.
            if (Weeks > 14) { Weeks = 14; }
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The To picker shows the last day of the span, Weeks * 7 - 1 days after the start; for 4
        /// weeks that is 27 days later. Checking a radio button here fires its CheckedChanged
        /// handler, which enables the matching controls.
        /// </summary>
        private void CalendarZoom_Load(object sender, EventArgs e)
        {
            dateTimePickerFrom.Value = StartDate;
            dateTimePickerTo.Value = StartDate.AddDays(Weeks*7 -1);
            numericUpDownCustom.Value = Weeks;
            // Week counts with no preset, such as 3 or 10, select Custom and show in the number
            // box.
            switch (Weeks)
            {
                case 1: radioButton1W.Checked = true; break;
                case 2: radioButton2W.Checked = true; break;
                case 4: radioButton4W.Checked = true; break;
                case 6: radioButton6W.Checked = true; break;
                default: radioButtonC.Checked = true; break;
            }
        }

        /// <summary>
        /// Meant to be read after the dialog closes.
        /// </summary>
        public DateTime GetStartDate()
        {
            return StartDate;
        }

        public int GetWeeks()
        {
            return Weeks;
        }

        /// <summary>
        /// Uses the same rule as the other dialogs: translated strings are applied when ByPass is
        /// true or the language is not "En". The From and To captions reuse the page setup
        /// dictionary keys.
        /// </summary>
        public void SetLanguage(bool ByPass)
        {
            if (ByPass || !ByPass && Global.Language != "En")
            {
                Text = Global.lang.HPVDictionary["kFRMZoom"].ToString();
                groupBoxZoom.Text = Global.lang.HPVDictionary["kFRMZoom_ZoomTo"].ToString();
                radioButton1W.Text = Global.lang.HPVDictionary["kFRMCalZoom_1week"].ToString();
                radioButton2W.Text = Global.lang.HPVDictionary["kFRMCalZoom_2week"].ToString();
                radioButton4W.Text = Global.lang.HPVDictionary["kFRMCalZoom_4week"].ToString();
                radioButton6W.Text = Global.lang.HPVDictionary["kFRMCalZoom_6week"].ToString();
                radioButtonC.Text = Global.lang.HPVDictionary["kFRMZoom_Custom"].ToString();
                labelWeeks.Text = Global.lang.HPVDictionary["kFRMZoom_Custom_Weeks"].ToString();
                radioButtonF.Text = Global.lang.HPVDictionary["kFRMPageSetup_View_Dates_From"].ToString();
                labelTo.Text = Global.lang.HPVDictionary["kFRMPageSetup_View_Dates_To"].ToString();
                buttonOK.Text = Global.lang.HPVDictionary["kOK"].ToString();
                buttonCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
            }
        }

    }
}
