/*
 * A settings dialog that also serves as the timescale engine for drawing. It keeps a top and a
 * bottom tier unit (0 years, 1 months, 2 weeks, 3 days), label alignment, tick-line and separator
 * switches, a size percentage and a non-working-time mode, and turns them into a pixel width per
 * bottom unit. The hDate property aligns the screen start to the bottom unit (hDateBottom) and
 * then to the top unit (hDateTop); printing keeps its own pDate chain, which callers advance with
 * SetPDateBottom, SetPDateTop and AddPDateBottom. The distance methods turn date spans into pixels
 * with that width, and DrawHeader, ReDrawHeader and DrawBackground paint the two-tier header and
 * the non-working shading, both for the preview panel and, through their printing flag, for print
 * output. While the dialog is open, control handlers write straight into the settings and repaint
 * the preview; Unit_Load snapshots the settings and Unit_Closed restores them unless the dialog
 * ended with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Utils;
using Velvario.HPV_Solo.Screens.Network_Diagram;

namespace Velvario.HPV_Solo.Screens.Common
{
	/// <summary>
	/// Rule kept by the two unit setters: topUnitsIndex is never greater than bottomUnitsIndex, so
	/// the top tier is never finer than the bottom one. The width and label cases in the drawing
	/// code rely on this.
	/// </summary>
	public class Unit : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBoxUnitsTop;
		private System.Windows.Forms.ComboBox comboBoxAlignTop;
		private System.Windows.Forms.CheckBox checkBoxLinesTop;
		private System.Windows.Forms.CheckBox checkBoxSeparator;
		private System.Windows.Forms.RadioButton radioButtonNWBehind;
		private System.Windows.Forms.RadioButton radioButtonNWNotDraw;
		private System.Windows.Forms.RadioButton radioButtonNWInFront;
		private System.Windows.Forms.Panel panelPreview;
		private System.Windows.Forms.ComboBox comboBoxNWColor;
		private System.Windows.Forms.ComboBox comboBoxAlignBottom;
		private System.Windows.Forms.ComboBox comboBoxUnitsBottom;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ComboBox comboBoxSize;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBox6;
		/// <summary>
		/// Set when a unit setter refuses a value and puts its combo back. The combo's resulting
		/// SelectedIndexChanged sees the flag, clears it and returns, so the put-back is not taken
		/// as a new choice.
		/// </summary>
		private bool unitsException = false;

		/// <summary>
		/// Backing fields for the alignment and size properties, whose setters also update the
		/// label formats and the scale.
		/// </summary>
		private int m_topAlignIndex;
		private int m_bottomAlignIndex;
		private int m_sizeIndex;

		/// <summary>
		/// Tick lines for the top and bottom tiers and the one-pixel separator between them;
		/// DrawHeader reads them on every paint.
		/// </summary>
		private bool topLine;
		private bool bottomLine;
        private bool separatorLine;
        /// <summary>
        /// The three non-working-time modes, one flag per radio button. panelPreview_Paint shades
        /// before drawing the header when nwDrawBehind is set and after it when nwDrawInFront is
        /// set.
        /// </summary>
        public bool nwDrawBehind;
		public bool nwDrawInFront;
		public bool nwNotDraw;
		private System.Windows.Forms.CheckBox checkBoxLinesBottom;
		private System.Windows.Forms.GroupBox groupBoxNW;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// Backing value for nwColor; its setter recolours backBrush.
		/// </summary>
		private int m_nwColor;
		/// <summary>
		/// Header fill for screen drawing (system control colour); the next field is the fill for
		/// printing (white).
		/// </summary>
		private SolidBrush headerBrushBack;
		private SolidBrush pHeaderBrushBack;

		private SolidBrush headerBrushText;
		/// <summary>
		/// Top and bottom label formats. Both centre the text vertically, and the alignment setters
		/// change their horizontal Alignment.
		/// </summary>
		private StringFormat headerFormatTextTop;
		private StringFormat headerFormatTextBottom;
		private Pen headerPenLine;
		private Font headerFont;

		private SolidBrush backBrush;
		private Pen backPen;

		/// <summary>
		/// Origin that the preview panel passes to the drawing methods.
		/// </summary>
		private Point hPoint;
		/// <summary>
		/// Screen start date behind the hDate property; setting that property recomputes
		/// hDateBottom and then hDateTop.
		/// </summary>
		private DateTime m_hDate;
		/// <summary>
		/// Start of the top-tier unit that contains hDateBottom, so the first top label can begin
		/// left of the visible area.
		/// </summary>
		private DateTime hDateTop;
		/// <summary>
		/// hDate moved back to the start of its bottom-tier unit; screen drawing starts its bottom
		/// tier here.
		/// </summary>
		public DateTime hDateBottom;
		private int weekTop;
		private int pWeekTop;

		/// <summary>
		/// Snapshot of the settings taken in Unit_Load, written back by Unit_Closed when the dialog
		/// does not end with OK.
		/// </summary>
		private int topUnitsIndex_s;
		private int bottomUnitsIndex_s;
		private int topAlignIndex_s;
		private int bottomAlignIndex_s;
		private int sizeIndex_s;

		private bool topLine_s;
		private bool bottomLine_s;
        private bool separatorLine_s;
			  
		private bool nwDrawBehind_s;
		private bool nwDrawInFront_s;
		private bool nwNotDraw_s;
		private int nwColor_s;

		/// <summary>
		/// True only between Unit_Load and Unit_Closing. The handlers ignore control changes made
		/// while it is false, such as those the constructor and Unit_Load make themselves.
		/// </summary>
		private bool inDialog;
		/// <summary>
		/// Set from the dialog result in Unit_Closing; Unit_Closed uses it to decide whether the
		/// snapshot is restored.
		/// </summary>
		private bool okExit;

		public int typeTop = 2; //Nominal timescale before user changes by default - day
		public int typeBottom = 3; //Nominal timescale before user changes by default - week
		/// <summary>
		/// Unscaled pixels per bottom unit: widths[bottom] times the same-tier factor applied in
		/// the unit setters.
		/// </summary>
		public int m_width = 20;
		/// <summary>
		/// Pixels per bottom unit on screen, m_width times the size scale. Every distance and
		/// drawing method multiplies by it, and printing scales it again by pZoom.
		/// </summary>
		public int width = 20;
		/// <summary>
		/// Row height with its fraction. heights[i] accumulates it and truncates, so heights[2] is
		/// 34, just below the two 17-pixel tiers.
		/// </summary>
		public double height = 17.1;
		/// <summary>
		/// Unzoomed print tier height; DrawHeader scales it by pZoomV.
		/// </summary>
		public int pHeight = 17;
		/// <summary>
		/// Size factor from the Size combo, e.g. 1.5 for the item "150".
		/// </summary>
		private double scale = 1;
		/// <summary>
		/// Unscaled pixels per unit, indexed like the units combos: years 80, months 60, weeks 40,
		/// days 20 (40 when non-working time is disabled).
		/// </summary>
		public int[] widths = {80, 60, 40, 20};
		/// <summary>
		/// Filled in the constructor for 300 rows; the drawing methods read heights[2] as the top
		/// of the chart body.
		/// </summary>
		public int[] heights = new int[300];
		public int[] pHeights = new int[300];

		/// <summary>
		/// Backing unit indices, starting at weeks over days. A larger index is a finer unit, and
		/// the setters compare on that order.
		/// </summary>
		private int m_topUnitsIndex = 2;
		private int m_bottomUnitsIndex = 3;

		private SolidBrush backWhiteBrush = new SolidBrush(Color.White);

		private string [] days = {"S", "M", "T", "W", "T", "F", "S"};
		private string [] daysMed = {"Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat"};
		private string [] months = {"Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"};
		private string [] monthsLong = {"January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December"};
	   
		//Printing
		public DateTime pDate;
		/// <summary>
		/// Printing start dates for the top and bottom tiers, set by SetPDateTop and SetPDateBottom
		/// from pDate.
		/// </summary>
		public DateTime pDateTop;
		public DateTime pDateBottom;
		/// <summary>
		/// Print zoom percentages: pZoom scales the unit width, pZoomV the tier height.
		/// </summary>
		public int pZoom = 100;
		public int pZoomV = 100;
        private MPPFile mFile;

		/// <summary>
		/// When false, the constructor forces the "do not draw" mode and disables the non-working
		/// controls.
		/// </summary>
		private bool nwEnabled;

		public Unit(MPPFile mFile_ref, DateTime startDate, bool nonWorkingEnabled)
		{
			// Days get double width when non-working time is off. widths is an instance array, so
			// only this form is affected.
			if(!nonWorkingEnabled)
			{
				widths[3] = 40;
			}
			// Keeps the handlers from acting on the control changes made below.
			inDialog = false;
			InitializeComponent();
			try
			{
				// The styles must exist before the alignment and nwColor setters below write into
				// them.
				InitStyles();

				nwEnabled = nonWorkingEnabled;  

				// mFile must be set before hDate, because that property's setter reads the
				// project's week start day.
				mFile = mFile_ref;

				// A zero date (the DateTime default) falls back to the current time.
				if(startDate.Ticks == 0)
					startDate = DateTime.Now;
				// Goes through the property, so hDateBottom and hDateTop are aligned right away
				// with the default units (top weeks, bottom days).
				hDate = new DateTime(startDate.Ticks);
				pDate = new DateTime(startDate.Ticks);
		

				//Temporary height calculation - for using in form design
				double h = 0;
				// heights[i] is the truncated running sum of 17.1, giving 0, 17, 34, 51 and so on;
				// pHeights[i] is exactly i*17.
				for(int i=0; i<300; i++){
					heights[i] = (int)h;
					h += height;
					pHeights[i] = i*17;
				}

				// These combo changes reach the handlers while inDialog is false, so they only
				// move the controls. The properties below set the real state: topUnitsIndex
				// computes the width and the top date, and bottomUnitsIndex recomputes the width
				// and both dates.
				comboBoxUnitsTop.SelectedIndex = 2;
				comboBoxUnitsBottom.SelectedIndex = 3;
				comboBoxAlignTop.SelectedIndex = 0;
				comboBoxAlignBottom.SelectedIndex = 1;
				comboBoxSize.SelectedIndex = 3;
				topUnitsIndex = 2;
				bottomUnitsIndex = 3;
				topAlignIndex = 0;
				bottomAlignIndex = 1;
				// Index 2 is the Size item "100", so the scale is 1.0. Unit_Load later selects
				// this same index in the combo.
				this.sizeIndex = 2;
				topLine = true;
				bottomLine = true;
                separatorLine = true;
                
                //Non-working time
                nwDrawBehind = true;
				nwDrawInFront = false;
				nwNotDraw = false;
				// Index 0 sets backBrush to the gray shade (WhiteSmoke).
				nwColor = 0;

				hPoint = new Point(0,0);

				// With non-working time disabled, the mode is fixed to "do not draw" and its
				// controls are greyed out.
				if(!nwEnabled)
				{
					nwDrawBehind = false;
					nwDrawInFront = false;
					nwNotDraw = true;
					nwColor = 0;
					radioButtonNWNotDraw.Checked = nwNotDraw;
					comboBoxNWColor.SelectedIndex = nwColor;

					radioButtonNWBehind.Enabled = false;
					radioButtonNWInFront.Enabled = false;
					radioButtonNWNotDraw.Enabled = false;
					comboBoxNWColor.Enabled = false;
					label7.Enabled = false;
					groupBoxNW.Enabled = false;
				}

				// Replaces the English texts only when the language is not English.
				SetLanguage(false);
			}
			catch(Exception err)
			{
				// A failure is reported and the constructor still returns, with the remaining
				// steps undone.
				ErrorHandler.ShowError(this.Name, "Constructor", err);
			}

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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.checkBoxLinesBottom = new System.Windows.Forms.CheckBox();
			this.comboBoxAlignBottom = new System.Windows.Forms.ComboBox();
			this.comboBoxUnitsBottom = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkBoxLinesTop = new System.Windows.Forms.CheckBox();
            this.checkBoxSeparator = new System.Windows.Forms.CheckBox();
			this.comboBoxAlignTop = new System.Windows.Forms.ComboBox();
			this.comboBoxUnitsTop = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.comboBoxSize = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBoxNW = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.comboBoxNWColor = new System.Windows.Forms.ComboBox();
			this.radioButtonNWInFront = new System.Windows.Forms.RadioButton();
			this.radioButtonNWNotDraw = new System.Windows.Forms.RadioButton();
			this.radioButtonNWBehind = new System.Windows.Forms.RadioButton();
			this.panelPreview = new System.Windows.Forms.Panel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBoxNW.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBox5);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Location = new System.Drawing.Point(24, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 224);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Tier formatting";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.checkBoxLinesBottom);
			this.groupBox5.Controls.Add(this.comboBoxAlignBottom);
			this.groupBox5.Controls.Add(this.comboBoxUnitsBottom);
			this.groupBox5.Controls.Add(this.label2);
			this.groupBox5.Controls.Add(this.label4);
			this.groupBox5.Location = new System.Drawing.Point(200, 24);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(168, 112);
			this.groupBox5.TabIndex = 1;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Bottom";
			// 
			// checkBoxLinesBottom
			// 
			this.checkBoxLinesBottom.Checked = true;
			this.checkBoxLinesBottom.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxLinesBottom.Location = new System.Drawing.Point(8, 80);
			this.checkBoxLinesBottom.Name = "checkBoxLinesBottom";
			this.checkBoxLinesBottom.Size = new System.Drawing.Size(144, 24);
			this.checkBoxLinesBottom.TabIndex = 2;
			this.checkBoxLinesBottom.Text = "Tick lines";
			this.checkBoxLinesBottom.CheckedChanged += new System.EventHandler(this.checkBoxLinesBottom_CheckedChanged);
			// 
			// comboBoxAlignBottom
			// 
			this.comboBoxAlignBottom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAlignBottom.Items.AddRange(new object[] {
																	 "Left",
																	 "Center",
																	 "Right"});
			this.comboBoxAlignBottom.Location = new System.Drawing.Point(80, 48);
			this.comboBoxAlignBottom.Name = "comboBoxAlignBottom";
			this.comboBoxAlignBottom.Size = new System.Drawing.Size(80, 21);
			this.comboBoxAlignBottom.TabIndex = 1;
			this.comboBoxAlignBottom.SelectedIndexChanged += new System.EventHandler(this.comboBoxAlignBottom_SelectedIndexChanged);
			// 
			// comboBoxUnitsBottom
			// 
			this.comboBoxUnitsBottom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUnitsBottom.Items.AddRange(new object[] {
																	 "Years",
																	 "Months",
																	 "Weeks",
																	 "Days"});
			this.comboBoxUnitsBottom.Location = new System.Drawing.Point(80, 22);
			this.comboBoxUnitsBottom.Name = "comboBoxUnitsBottom";
			this.comboBoxUnitsBottom.Size = new System.Drawing.Size(80, 21);
			this.comboBoxUnitsBottom.TabIndex = 0;
			this.comboBoxUnitsBottom.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnitsBottom_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Align :";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 0;
			this.label4.Text = "Units :";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.checkBoxLinesTop);
			this.groupBox2.Controls.Add(this.comboBoxAlignTop);
			this.groupBox2.Controls.Add(this.comboBoxUnitsTop);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(16, 24);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(176, 112);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Top";
			// 
			// checkBoxLinesTop
			// 
			this.checkBoxLinesTop.Checked = true;
			this.checkBoxLinesTop.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxLinesTop.Location = new System.Drawing.Point(8, 80);
			this.checkBoxLinesTop.Name = "checkBoxLinesTop";
			this.checkBoxLinesTop.Size = new System.Drawing.Size(152, 24);
			this.checkBoxLinesTop.TabIndex = 2;
			this.checkBoxLinesTop.Text = "Tick lines";
			this.checkBoxLinesTop.CheckedChanged += new System.EventHandler(this.checkBoxLinesTop_CheckedChanged);
			// 
			// comboBoxAlignTop
			// 
			this.comboBoxAlignTop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAlignTop.Items.AddRange(new object[] {
																  "Left",
																  "Center",
																  "Right"});
			this.comboBoxAlignTop.Location = new System.Drawing.Point(88, 48);
			this.comboBoxAlignTop.Name = "comboBoxAlignTop";
			this.comboBoxAlignTop.Size = new System.Drawing.Size(80, 21);
			this.comboBoxAlignTop.TabIndex = 1;
			this.comboBoxAlignTop.SelectedIndexChanged += new System.EventHandler(this.comboBoxAlignTop_SelectedIndexChanged);
			// 
			// comboBoxUnitsTop
			// 
			this.comboBoxUnitsTop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUnitsTop.Items.AddRange(new object[] {
																  "Years",
																  "Months",
																  "Weeks",
																  "Days"});
			this.comboBoxUnitsTop.Location = new System.Drawing.Point(88, 24);
			this.comboBoxUnitsTop.Name = "comboBoxUnitsTop";
			this.comboBoxUnitsTop.Size = new System.Drawing.Size(80, 21);
			this.comboBoxUnitsTop.TabIndex = 0;
			this.comboBoxUnitsTop.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnitsTop_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Align :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Units :";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.comboBoxSize);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.checkBoxSeparator);
			this.groupBox3.Location = new System.Drawing.Point(16, 152);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(352, 56);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Common";
			// 
			// comboBoxSize
			// 
			this.comboBoxSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSize.Items.AddRange(new object[] {
															  " 50",
															  " 75",
															  "100",
															  "150",
															  "200",
															  "300"});
			this.comboBoxSize.Location = new System.Drawing.Point(56, 22);
			this.comboBoxSize.Name = "comboBoxSize";
			this.comboBoxSize.Size = new System.Drawing.Size(56, 21);
			this.comboBoxSize.TabIndex = 0;
			this.comboBoxSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxSize_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(112, 26);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(16, 13);
			this.label6.TabIndex = 1;
			this.label6.Text = "%";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 22);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 21);
			this.label5.TabIndex = 2;
			this.label5.Text = "Size :";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkBoxSeparator
			// 
			this.checkBoxSeparator.Checked = true;
			this.checkBoxSeparator.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSeparator.Location = new System.Drawing.Point(136, 16);

			this.checkBoxSeparator.Name = "checkBoxSeparator";
			this.checkBoxSeparator.Size = new System.Drawing.Size(208, 32);
			this.checkBoxSeparator.TabIndex = 5;
			this.checkBoxSeparator.Text = "Scale separator";
			this.checkBoxSeparator.CheckedChanged += new System.EventHandler(this.checkBoxSeparator_CheckedChanged);
			// 
			// groupBoxNW
			// 
			this.groupBoxNW.Controls.Add(this.label7);
			this.groupBoxNW.Controls.Add(this.comboBoxNWColor);
			this.groupBoxNW.Controls.Add(this.radioButtonNWInFront);
			this.groupBoxNW.Controls.Add(this.radioButtonNWNotDraw);
			this.groupBoxNW.Controls.Add(this.radioButtonNWBehind);
			this.groupBoxNW.Location = new System.Drawing.Point(408, 16);
			this.groupBoxNW.Name = "groupBoxNW";
			this.groupBoxNW.Size = new System.Drawing.Size(224, 224);
			this.groupBoxNW.TabIndex = 1;
			this.groupBoxNW.TabStop = false;
			this.groupBoxNW.Text = "Non-working time";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 170);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(88, 16);
			this.label7.TabIndex = 5;
			this.label7.Text = "Color :";
			// 
			// comboBoxNWColor
			// 
			this.comboBoxNWColor.Items.AddRange(new object[] {
																 "Gray",
																 "Blue"});
			this.comboBoxNWColor.Location = new System.Drawing.Point(120, 168);
			this.comboBoxNWColor.Name = "comboBoxNWColor";
			this.comboBoxNWColor.Size = new System.Drawing.Size(88, 21);
			this.comboBoxNWColor.TabIndex = 3;
			this.comboBoxNWColor.SelectedIndexChanged += new System.EventHandler(this.comboBoxNWColor_SelectedIndexChanged);
			// 
			// radioButtonNWInFront
			// 
			this.radioButtonNWInFront.Location = new System.Drawing.Point(16, 64);
			this.radioButtonNWInFront.Name = "radioButtonNWInFront";
			this.radioButtonNWInFront.Size = new System.Drawing.Size(200, 24);
			this.radioButtonNWInFront.TabIndex = 1;
			this.radioButtonNWInFront.Text = "In front of task bars";
			this.radioButtonNWInFront.CheckedChanged += new System.EventHandler(this.radioButtonNWInFront_CheckedChanged);
			// 
			// radioButtonNWNotDraw
			// 
			this.radioButtonNWNotDraw.Location = new System.Drawing.Point(16, 88);
			this.radioButtonNWNotDraw.Name = "radioButtonNWNotDraw";
			this.radioButtonNWNotDraw.Size = new System.Drawing.Size(200, 24);
			this.radioButtonNWNotDraw.TabIndex = 2;
			this.radioButtonNWNotDraw.Text = "Do not draw";
			this.radioButtonNWNotDraw.CheckedChanged += new System.EventHandler(this.radioButtonNWNotDraw_CheckedChanged);
			// 
			// radioButtonNWBehind
			// 
			this.radioButtonNWBehind.Checked = true;
			this.radioButtonNWBehind.Location = new System.Drawing.Point(16, 40);
			this.radioButtonNWBehind.Name = "radioButtonNWBehind";
			this.radioButtonNWBehind.Size = new System.Drawing.Size(200, 24);
			this.radioButtonNWBehind.TabIndex = 0;
			this.radioButtonNWBehind.TabStop = true;
			this.radioButtonNWBehind.Text = "Behind task bars";
			this.radioButtonNWBehind.CheckedChanged += new System.EventHandler(this.radioButtonNWBehind_CheckedChanged);
			// 
			// panelPreview
			// 
			this.panelPreview.BackColor = System.Drawing.Color.White;
			this.panelPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelPreview.Location = new System.Drawing.Point(32, 264);
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.Size = new System.Drawing.Size(592, 80);
			this.panelPreview.TabIndex = 0;
			this.panelPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPreview_Paint);
			// 
			// groupBox6
			// 
			this.groupBox6.Location = new System.Drawing.Point(24, 248);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(608, 104);
			this.groupBox6.TabIndex = 2;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Preview";
			// 
			// buttonOK
			// 
			this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(352, 360);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(456, 360);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// Unit
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(650, 389);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.panelPreview);
			this.Controls.Add(this.groupBoxNW);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox6);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Unit";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Timescale";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Unit_Closing);
			this.Load += new System.EventHandler(this.Unit_Load);
			this.Closed += new System.EventHandler(this.Unit_Closed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBoxNW.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion	

		#region functions

		/// <summary>
		/// Creates the brushes, pens, font and label formats that the drawing methods share. It
		/// must run before any property setter that writes into them.
		/// </summary>
		private void InitStyles()
		{
			headerFormatTextTop = new StringFormat();
			headerFormatTextTop.Alignment = StringAlignment.Near;
			headerFormatTextTop.LineAlignment = StringAlignment.Center;

			headerFormatTextBottom = new StringFormat();
			headerFormatTextBottom.Alignment = StringAlignment.Center;
			headerFormatTextBottom.LineAlignment = StringAlignment.Center;

			headerBrushBack = new SolidBrush(SystemColors.Control);
			pHeaderBrushBack = new SolidBrush(Color.White);
			headerPenLine = new Pen(Color.DarkGray);

			headerBrushText = new SolidBrush(Color.Black);
			// Default header font; DrawHeader replaces it on each call.
			headerFont = new Font("Arial", 8);

			backBrush = new SolidBrush(Color.WhiteSmoke);
			backPen = new Pen(Color.LightGray);
		}
        
		/// <summary>
		/// A copy of the printing bottom start, rebuilt from ticks, so its Kind is Unspecified.
		/// </summary>
		public DateTime retPDB()
		{
			return new DateTime(this.pDateBottom.Ticks);
		}
		
		/// <summary>
		/// Moves hDateBottom back to the start of the top-tier unit that contains it, keeping the
		/// time of day. It reads hDateBottom, so it must run after SetDateBottom.
		/// </summary>
		private void SetDateTop()
		{
			try
			{
				switch(topUnitsIndex)
				{
					case 3: 
						hDateTop = new DateTime(hDateBottom.Ticks);
						break;
					case 2: 
						int wsd = 0;
						if(mFile != null)
							wsd = mFile.ProjectHeader.WeekStartDay;
						// (wsd - dayOfWeek - 7) % 7 lies between -6 and 0 for days numbered 0 to
						// 6, because C#'s % keeps the sign of the left side. With a Monday (1)
						// week start and a Wednesday (3): (1-3-7)%7 = -2, back to Monday; on a
						// Monday itself it is 0.
						hDateTop = hDateBottom.AddDays((wsd - Convert.ToInt32(hDateBottom.DayOfWeek) - 7) % 7); //Previous week day
						break;
					case 1: 
						// Back Day-1 days, to the 1st of the month.
						hDateTop = hDateBottom.AddDays(-1*hDateBottom.Day + 1);
						break;
					case 0: 
						// Back to January, then to the 1st; e.g. 31 May becomes 31 January, then 1
						// January.
						hDateTop = hDateBottom.AddMonths(-1* hDateBottom.Month + 1);
						hDateTop = hDateTop.AddDays(-1*hDateTop.Day + 1);
						break;
				}
				if(topUnitsIndex == 2)
				{
					int weekDayS = 0;
					if(mFile != null)
						weekDayS = mFile.ProjectHeader.WeekStartDay;
					DateTime dTop = hDateTop.AddDays(hDateBottom.Day+1);
					while(Convert.ToInt32(dTop.DayOfWeek) != weekDayS)
						dTop = dTop.AddDays(1);
					weekTop = 0;
					while(dTop.Ticks <= hDateTop.Ticks)
					{
						weekTop++;
						dTop = dTop.AddDays(7);
					}
				}
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "SetDateTop", err);
			}
		}

		/// <summary>
		/// Aligns hDate back to the start of its bottom-tier unit and stores the result in
		/// hDateBottom, using the same arithmetic as SetDateTop.
		/// </summary>
		private void SetDateBottom()
		{
			try
			{
				switch(bottomUnitsIndex)
				{
					case 3: 
						hDateBottom = new DateTime(hDate.Ticks);
						break;
					case 2: 
						int wsd = 0;
						// hDateBottom takes hDate first because the offset below reads
						// hDateBottom.DayOfWeek; otherwise the weekday of the previous value would
						// be used.
						hDateBottom = hDate;
						if(mFile != null)
							wsd = mFile.ProjectHeader.WeekStartDay;
						hDateBottom = hDate.AddDays((wsd - Convert.ToInt32(hDateBottom.DayOfWeek) - 7) % 7); //Previous week day
						break;
					case 1: 
						hDateBottom = hDate.AddDays(-1*hDate.Day + 1);
						break;
					case 0: 
						hDateBottom = hDate.AddMonths(-1*hDate.Month + 1);
						hDateBottom = hDateBottom.AddDays(-1*hDateBottom.Day + 1);
						break;
				}
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "SetDateBottom", err);
			}
		}

		/// <summary>
		/// Printing twin of SetDateTop: aligns pDateBottom to the top unit and stores it in
		/// pDateTop, so callers must run SetPDateBottom first.
		/// </summary>
		public void SetPDateTop()
		{
			try
			{
				switch(topUnitsIndex)
				{
					case 3: 
						pDateTop = new DateTime(this.pDateBottom.Ticks);
						break;
					case 2: 
						int wsd = 0;
						if(mFile != null)
							wsd = mFile.ProjectHeader.WeekStartDay;
						pDateTop = pDateBottom.AddDays((wsd - Convert.ToInt32(this.pDateBottom.DayOfWeek) - 7) % 7); //Previous week day
						break;
					case 1: 
						pDateTop = pDateBottom.AddDays(-1*pDateBottom.Day + 1);
						break;
					case 0: 
						pDateTop = pDateBottom.AddMonths(-1* pDateBottom.Month + 1);
						pDateTop = pDateTop.AddDays(-1*pDateTop.Day + 1);
						break;
				}
				if(topUnitsIndex == 2)
				{
					int weekDayS = 0;
					if(mFile != null)
						weekDayS = mFile.ProjectHeader.WeekStartDay;
					DateTime dTop = pDateTop.AddDays(pDateTop.Day + 1);
					while(Convert.ToInt32(dTop.DayOfWeek) != weekDayS)
						dTop = dTop.AddDays(1);
					pWeekTop = 0;
					while(dTop.Ticks <= pDateTop.Ticks)
					{
						pWeekTop++;
						dTop = dTop.AddDays(7);
					}
				}
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "SetPDsteTop", err);
			}
		}

		/// <summary>
		/// Printing twin of SetDateBottom, working from pDate. With IsGantt the start moves two
		/// more bottom units earlier: 2 days, 14 days, 2 months or 2 years.
		/// </summary>
		public void SetPDateBottom(bool IsGantt)
		{
			try
			{
				switch(bottomUnitsIndex)
				{
					case 3: 
						pDateBottom = new DateTime(pDate.Ticks);
						if(IsGantt)
							pDateBottom = pDateBottom.AddDays(-2);
						break;
					case 2: 
						int wsd = 0;
						// Same reason as in SetDateBottom: the weekday below is read from
						// pDateBottom.
						pDateBottom = pDate;
						if(mFile != null)
							wsd = mFile.ProjectHeader.WeekStartDay;
						pDateBottom = pDate.AddDays((wsd - Convert.ToInt32(pDateBottom.DayOfWeek) - 7) % 7); //Previous week day
						if(IsGantt)
							pDateBottom = pDateBottom.AddDays(-14);
						break;
					case 1: 
						pDateBottom = pDate.AddDays(-1*pDate.Day + 1);
						if(IsGantt)
							pDateBottom = pDateBottom.AddMonths(-2);
						break;
					case 0: 
						pDateBottom = pDate.AddMonths(-1*pDate.Month + 1);
						pDateBottom = pDateBottom.AddDays(-1*pDateBottom.Day + 1);
						if(IsGantt)
							pDateBottom = pDateBottom.AddYears(-2);
						break;
				}
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "SetPDateBottom", err);
			}
		}

		/// <summary>
		/// Without a project, Saturday and Sunday count as non-working; DayOfWeek.ToString gives
		/// the enum name whatever the culture. With a project, its calendar decides. A failure is
		/// reported and the day counts as working.
		/// </summary>
		private bool NonWorkingDay(DateTime dayNW)
		{
			bool ret = false;
			try
			{
				if(mFile == null)
					ret = (dayNW.DayOfWeek).ToString() == "Sunday" || (dayNW.DayOfWeek).ToString() == "Saturday"; 
				else
					ret = !mFile.GetProjectCalendar().isWorkingDate(dayNW);
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "NonWorkingDay", err);
			}
			return ret;
		}

		/// <summary>
		/// Scrolls the screen start by step bottom units, going back when step is negative.
		/// Assigning hDate realigns hDateBottom and hDateTop. A step of 0 changes nothing.
		/// </summary>
		public void ChangeDate(int step)
		{
			try
			{
				if(step == 0)
					return;
				switch(bottomUnitsIndex)
				{
					case 3: 
						hDate = hDate.AddDays(step);
						break;
					case 2: 
						hDate = hDate.AddDays(7*step);
						break;
					case 1: 
						hDate = hDate.AddMonths(step);
						break;
					case 0: 
						hDate = hDate.AddYears(step);
						break;
				}
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "ChangeDate", err);
			}
		}

		/// <summary>
		/// Returns the first point at or after endDate on a grid that starts one bottom unit before
		/// startDate's day, at endDate's time of day, and moves step units at a time. With days,
		/// start 10 Jan 08:00, end 14 Jan 17:00 and step 3, the grid runs 9 Jan 17:00, 12 Jan
		/// 17:00, and 15 Jan 17:00 is returned.
		/// </summary>
		public DateTime NormalizeEndDate(DateTime startDate, DateTime endDate, int step)
		{
			try
			{
				if(step == 0)
					return endDate;
				DateTime tmpEndDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, endDate.Hour, endDate.Minute, endDate.Second, endDate.Millisecond);
				switch(bottomUnitsIndex)
				{
					case 3: 
						tmpEndDate = tmpEndDate.AddDays(-1);
						break;
					case 2: 
						tmpEndDate = tmpEndDate.AddDays(-7);
						break;
					case 1: 
						tmpEndDate = tmpEndDate.AddMonths(-1);
						break;
					case 0: 
						tmpEndDate = tmpEndDate.AddYears(-1);
						break;
				}
				while(tmpEndDate.Ticks < endDate.Ticks)
				{
					switch(bottomUnitsIndex)
					{
						case 3: 
							tmpEndDate = tmpEndDate.AddDays(step);
							break;
						case 2: 
							tmpEndDate = tmpEndDate.AddDays(7*step);
							break;
						case 1: 
							tmpEndDate = tmpEndDate.AddMonths(step);
							break;
						case 0: 
							tmpEndDate = tmpEndDate.AddYears(step);
							break;
					}
				}
				return tmpEndDate;
			}
			catch(Exception err)
			{
				// On failure, e.g. a date beyond DateTime's range, endDate is returned unchanged.
				ErrorHandler.ShowError(this.Name, "NormalizeEndDate", err);
				return endDate;
			}
		}

		/// <summary>
		/// Moves the print start forward by the whole bottom units that fit in pWidth at print
		/// zoom. Width 20 and pZoom 150 give 30 px per unit, so 700 px advances 23 units. This uses
		/// the same hWidth/_width count that DrawHeader prints, so when pWidth equals that header
		/// width the next page starts at the unit after the last one printed. A zoomed width under
		/// 1 px divides by zero, which is reported and leaves the date unchanged.
		/// </summary>
		public void AddPDateBottom(int pWidth)
		{
			try
			{
				int tWidth = width*pZoom/100;
				int step = pWidth/tWidth;
				switch(bottomUnitsIndex)
				{
					case 3: 
						pDateBottom = pDateBottom.AddDays(step);
						break;
					case 2: 
						pDateBottom = pDateBottom.AddDays(7*step);
						break;
					case 1: 
						pDateBottom = pDateBottom.AddMonths(step);
						break;
					case 0: 
						pDateBottom = pDateBottom.AddYears(step);
						break;
				}
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "AddPDateBottom", err);
			}                               
		}

		/// <summary>
		/// Counts the bottom units touched from startDate to endDate, both ends included. The start
		/// is set to midnight and the end to 01:01:01, so day differences come out whole and a
		/// same-day pair counts as 1.
		/// </summary>
		public int GetDistanceInUnits(DateTime startDate, DateTime endDate)
		{
			int d = 0;
				DateTime startDateD = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
			DateTime endDateD = new DateTime(endDate.Year, endDate.Month, endDate.Day, 1, 1, 1);
			int wsd;
			switch(bottomUnitsIndex)
			{
				case 3: 
					TimeSpan ts = endDateD.Subtract(startDateD);
					// E.g. 1 Jan to 3 Jan is 2 days 1:01:01; Days is 2, plus 1 gives 3.
					d = ts.Days+1;
					break;
				case 2: 
					wsd = 0;
					if(mFile != null)
						wsd = mFile.ProjectHeader.WeekStartDay;
					// The end moves to the week start after its own week (offset -6..0, plus 7)
					// and the start moves back to its week start, so the difference is a whole
					// number of weeks. With a Monday week start, Wednesday to the following
					// Tuesday gives 14 days, i.e. 2 weeks.
					endDateD = endDateD.AddDays((wsd - (int)endDateD.DayOfWeek - 7) % 7 + 7);
					startDateD = startDateD.AddDays((wsd - (int)startDateD.DayOfWeek - 7) % 7);
					d = endDateD.Subtract(startDateD).Days/7;
					break;
				case 1: 
					// Calendar months, inclusive and ignoring the day: January to March gives 3.
					d = (endDateD.Year-startDateD.Year)*12+(endDateD.Month-startDateD.Month) + 1;
					break;
				case 0: 
					d = (endDateD.Year-startDateD.Year) + 1;
					break;
			}
			return d;
		}

		/// <summary>
		/// Pixel length of a date span at the current bottom unit and width; equal dates give 0.
		/// </summary>
		public int GetDistance(DateTime startDateP, DateTime endDateP)
		{
			if(startDateP.Ticks == endDateP.Ticks)
				return 0;
			int ret = 0;
			double del = 0;
			try
			{
				if(mFile != null)
				{
					// Both branches feed the switch below, which treats del as a number of days.
					del = mFile.GetProjectCalendar().getDistance(startDateP, endDateP);
				}
				else
				{
					// Ticks to days: 10,000,000 ticks a second times 86,400 seconds a day.
					del = endDateP.Ticks - startDateP.Ticks;
					del = del /(1000.0*1000.0*10.0*60.0*60.0*24.0);
				}
				switch(bottomUnitsIndex)
				{
					case 3: 
						ret = (int)(del*width);
						break;
					case 2: 
						// Weeks count as 7 days, months as 30 and years as 365; e.g. 3.5 days in
						// weeks at width 20 gives 10 px. The result is truncated.
						del = del/7.0;
						ret = (int)(del*width);
						break;
					case 1: 
						del = del/30.0;
						ret = (int)(del*width);
						break;
					case 0: 
						del = del/365.0;
						ret = (int)(del*width);
						break;
				}
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "GetDistance", err);
			}
			return ret;
		}

		/// <summary>
		/// Days per bottom unit, the same 1, 7, 30 and 365 that GetDistance uses; an unknown index
		/// gives 1.
		/// </summary>
		public float GetZoom()
		{
			float ret = 1.0F;
			switch(bottomUnitsIndex)
			{
				case 3: 
					ret = 1.0F;
					break;
				case 2: 
					ret = 7.0F;
					break;
				case 1: 
					ret = 30.0F;
					break;
				case 0: 
					ret = 365.0F;
					break;
			}
			return ret;
		}


		/// <summary>
		/// Pixel length from the start of startDate's day through the whole of endDate's day: the
		/// end moves to 01:01:01 on the next day, so a same-day pair gives one full cell at days.
		/// </summary>
		public int GetDistanceDeadline(DateTime startDate, DateTime endDate)
		{
			double d = 0;
			DateTime startDateD = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
			DateTime endDateD = new DateTime(endDate.Year, endDate.Month, endDate.Day, 1, 1, 1);
			endDateD = endDateD.AddDays(1);
			switch(bottomUnitsIndex)
			{
				case 3: 
					TimeSpan ts = endDateD.Subtract(startDateD);
					d = ts.Days;
					break;
				case 2: 
					d = endDateD.Subtract(startDateD).Days/7.0;
					break;
				case 1: 
					// Months plus a day fraction over 31; e.g. 1 Jan to 15 Feb makes the end 16
					// Feb, giving 1 + 15/31, about 1.48 months.
					d = (endDateD.Year-startDateD.Year)*12.0+(
						endDateD.Month-startDateD.Month) + ((endDateD.Day-startDateD.Day) / 31.0);
					break;
				case 0: 
					d = (endDateD.Year-startDateD.Year) +((endDateD.Month-startDateD.Month) / 12.0 )+ ((endDateD.Day-startDateD.Day) / 365.0);
					break;
			}
			// Scaled by width and truncated.
			return (int)(d * width);
		}
		
		/// <summary>
		/// Pixel offset from a top-tier start to a bottom-tier start, counted in bottom units at
		/// the screen width or the print width. With top weeks starting Monday, bottom days on a
		/// Wednesday and width 20: 2 days give 40 px. Months and years compare only the calendar
		/// fields.
		/// </summary>
		public int GetDistanceTop(DateTime startDateP, DateTime endDateP, bool IsPrinting)
		{
			if(startDateP.Ticks == endDateP.Ticks)
				return 0;
			int _width = width;
			if(IsPrinting)
				_width = width*pZoom/100;
			switch(bottomUnitsIndex)
			{
				case 3: 
					TimeSpan ts = endDateP.Subtract(startDateP);
					return ts.Days*_width;
				case 2: 
					return endDateP.Subtract(startDateP).Days*_width/7;
				case 1: 
					return ((endDateP.Year - startDateP.Year)*12 + (endDateP.Month - startDateP.Month))*_width;
				case 0: 
					return ((endDateP.Year - startDateP.Year))*_width;
			}
			return 0;
		}

		/// <summary>
		/// Paints the two-tier header at dStart, with the top tier above the bottom one and each
		/// _height tall, plus vertical grid lines through the chart body at each top-tier boundary.
		/// The bottom tier is drawn first because its loop leaves cDate at the end of the drawn
		/// range, and that date bounds the top tier's loop.
		/// </summary>
		public void DrawHeader(Graphics g, DateTime hStartDate, Point dStart, int hWidth, int hHeight, bool IsPrinting, bool peakUnits)
		{
			try
			{
				int _width = width;
				int _height;
				DateTime cDate;
				SolidBrush headerBrushBack;
				int n = 0;
				// Printing uses the zoomed width and height, a white fill, a font fitted to the
				// height, and only the whole units that fit. The screen adds one unit so a partial
				// cell at the right edge is still labelled.
				if(IsPrinting)
				{
					cDate = new DateTime(this.pDateBottom.Ticks);
					_width = width*pZoom/100;
					headerBrushBack = this.pHeaderBrushBack;
					n = hWidth/_width;
					_height = pHeight*pZoomV/100;
					headerFont = NetworkDiagram.FontForHeight(g, _height, pZoomV, false);
				}
				else
				{
					cDate = new DateTime(hDateBottom.Ticks);
					headerBrushBack = this.headerBrushBack;
					n = hWidth/_width + 1;
					// 17 px per tier matches heights[2] = 34, which the body code starts below.
					_height = 17;
					headerFont = new Font("Arial", 8);
				}

				int x0 = dStart.X;
				int y0 = dStart.Y;
				// As 1 or 0, l shortens the top fill to leave its last row for the separator line.
				int l = Convert.ToInt32(separatorLine);
				int l1 = Convert.ToInt32(topLine);
				int l2 = Convert.ToInt32(bottomLine);
				int M = cDate.Month;
				string s;

				RectangleF rect = new RectangleF(0, 0, 0, 0);
				RectangleF rect2 = new RectangleF(0, 0, 0, 0);

				g.FillRectangle(headerBrushBack, x0, y0, hWidth, _height - l);
				// The bottom fill stops one row short, leaving room for the closing line drawn
				// beneath it.
				g.FillRectangle(headerBrushBack, x0, y0 + _height, hWidth, _height - 1);
				if(separatorLine)
					g.DrawLine(headerPenLine, x0, y0 + _height - 1, x0 + hWidth, y0 + _height - 1);
				g.DrawLine(headerPenLine, x0, y0 + _height*2 - 1, x0 + hWidth, y0 + _height*2 - 1);

				// Starting the top rectangle left of x0 by the top-to-bottom offset keeps the top
				// cell boundaries on the bottom cell boundaries.
				if(IsPrinting)
					rect.X = x0 - GetDistanceTop(pDateTop, pDateBottom, true);
				else
					rect.X = x0 - GetDistanceTop(hDateTop, hDateBottom, false);
				rect.Y = y0;
				rect.Height = _height - 1;
				rect.Width = _width;
				rect2.X = x0;
				rect2.Y = y0 + _height;
				rect2.Height = _height - 1;
				rect2.Width = _width;

				// The global date order and separator from the view options choose the label
				// layout.
				int _orderForm = Global.app.OptionsViewDate.Order;
				string _separator = Global.app.OptionsViewDate.Separator;

				for(int i=0; i<n; i++)
				{
					string _s;
					switch(bottomUnitsIndex)
					{
						case 3: 
							// Day cells show the first letter of the full day name ("ddddd" yields
							// the full name), upper-cased.
							s = cDate.ToString("ddddd").ToUpper()[0].ToString();
							cDate = cDate.AddDays(1);
							break;
						case 2: 
							string _day = cDate.ToString("dd");
							string _month = cDate.ToString("MM");
							// Every order gives month, separator and day, e.g. 03/14 with "/".
							switch(_orderForm)
							{
								case 0:
								case 3:
								case 4:
									_s = "" + _month + _separator + _day;
									break;
								default:
									_s = "" + _month + _separator + _day;
									break;
							}
							s = _s;
							cDate = cDate.AddDays(7);
							break;
						case 1: 
							s = cDate.ToString("MMM");
							cDate = cDate.AddMonths(1);
							break;
						case 0: 
							// Year cells show an apostrophe and the two-digit year.
							s = "'" + cDate.ToString("yy");
							cDate = cDate.AddYears(1);
							break;
						default: 
							s = "";
							break;
					}
					// Each label is centred in a _width cell; the bottom tick is drawn at the
					// cell's right edge after advancing.
					g.DrawString(s, headerFont, headerBrushText, rect2, headerFormatTextBottom);
					rect2.X += _width;
					if(bottomLine)
						g.DrawLine(headerPenLine, rect2.X, rect2.Y, rect2.X, rect2.Y + _height - 1);
				}

				DateTime cDate1;
				int nw1;
				if(IsPrinting)
				{
					cDate1 = new DateTime(pDateTop.Ticks);
					nw1 = pWeekTop;
				}
				else
				{
					cDate1 = new DateTime(hDateTop.Ticks);
					nw1 = weekTop;
				}

				int M1 = cDate1.Month;
				DateTime cDateNext;
				int _width1 = 0;
				TimeSpan ts;
				// Runs until the top tier reaches the end of the bottom tier, so the last top cell
				// may extend past the drawn width.
				while(cDate1.Ticks < cDate.Ticks)
				{
					switch(topUnitsIndex)
					{
						// Top tier in days: "ddd, MMM dd" for orders 0, 3 and 4, otherwise "ddd,
						// dd MMM". By the unit rule, the bottom tier is then also days.
						case 3: 
							string _s;
							string _day;
							string _month;
							string _year;
							string _s1;
							_day = cDate1.ToString("dd");
							_month = cDate1.ToString("MMM");
							switch(_orderForm)
							{
								case 0:
								case 3:
								case 4:
									_s1 = "" + cDate1.ToString("ddd") + ", " + _month + " " + _day;
									break;
								default:
									_s1 = "" + cDate1.ToString("ddd") + ", " + _day + " " + _month;
									break;
							}
							_s = _s1;
							s = _s;
							if(bottomUnitsIndex == 3)
								_width1 = _width;
							cDate1 = cDate1.AddDays(1);
							break;
						case 2:
							// Week label: the day carries a comma, and orders 0 to 5 place day,
							// month and 'yy. When the day ends the label (orders 3 and 4), the
							// comma is cut. Order 0 gives e.g. "Mar 04, '24".
							_day = cDate1.ToString("dd") + ",";
							_month = cDate1.ToString("MMM");
							_year = "'" + cDate1.ToString("yy");
							_s = "";
							if(_orderForm == 0)
								_s = "" + _month + " " + _day + " " + _year;
							if(_orderForm == 1)
								_s = "" + _day + " " + _month + " " + _year;
							if(_orderForm == 2)
								_s = "" + _day + " " + _year + " " + _month;
							if(_orderForm == 3)
								_s = "" + _month + " " + _year + " " + _day;
							if(_orderForm == 4)
								_s = "" + _year + " " + _month + " " + _day;
							if(_orderForm == 5)
								_s = "" + _year + " " + _day + " " + _month;
							if(_s[_s.Length-1] == ',')
								_s = _s.Substring(0, _s.Length-1);
							s = _s;
							cDate1 = cDate1.AddDays(7);
							nw1++;
							if(M1 != cDate1.Month)
							{
								M1 = cDate1.Month;
								nw1 = 1;
							}
							// _width1 is the top cell's pixel width: seven day cells or one week
							// cell. The unit rule leaves only the combinations set in these cases,
							// so it is always assigned.
							if(bottomUnitsIndex == 3)
								_width1 = _width*7;
							if(bottomUnitsIndex == 2)
								_width1 = _width;
							break;
						case 1: 
							string _mon = cDate1.ToString("MMM");
							string _ye = cDate1.ToString("yyyy");
							string _s2;
							if(_orderForm == 0 || _orderForm == 1 || _orderForm == 3)
								_s2 = _mon + ", " + _ye;
							else
								_s2 = _ye + ", " + _mon;
							s = _s2;
							// Month cells use the real month length: 31 days at width 20 over
							// weeks give 31*20/7 = 88 px (integer division).
							cDateNext = cDate1.AddMonths(1);
							ts = cDateNext.Subtract(cDate1);
							if(bottomUnitsIndex == 3)
								_width1 = _width*ts.Days;
							if(bottomUnitsIndex == 2)
								_width1 = _width * ts.Days / 7;
							if(bottomUnitsIndex == 1)
								_width1 = _width;
							cDate1 = cDateNext;
							break;
						case 0: 
							s = cDate1.ToString("yyyy");
							cDateNext = cDate1.AddYears(1);
							ts = cDateNext.Subtract(cDate1);
							if(bottomUnitsIndex == 3)
								_width1 = _width*ts.Days;
							if(bottomUnitsIndex == 2)
								_width1 = _width*ts.Days/7;
							// Year over months is 12 cells, e.g. 240 px at width 20.
							if(bottomUnitsIndex == 1)
								_width1 = _width*12;
							if(bottomUnitsIndex == 0)
								_width1 = _width;
							cDate1 = cDateNext;
							break;
						default: 
							s = "";
							break;
					}
					rect.Width = _width1;
					if(IsPrinting)
					{
						// When printing, a label whose cell starts more than 90 px left of the
						// page edge is skipped. Ticks and grid lines past the right edge are
						// skipped as well.
						if(rect.X > dStart.X - 90)
							g.DrawString(s, headerFont, headerBrushText, rect, headerFormatTextTop);
					}
					else
						g.DrawString(s, headerFont, headerBrushText, rect, headerFormatTextTop);
					rect.X += _width1;
					if(topLine)
					{
						if(IsPrinting)
						{
							if(rect.X < dStart.X + hWidth)
								g.DrawLine(headerPenLine, rect.X, rect.Y, rect.X, rect.Y + _height - 1);
						}
						else
							g.DrawLine(headerPenLine, rect.X, rect.Y, rect.X, rect.Y + _height - 1);
					}

					int h0;
					// Grid lines run from below the tiers (heights[2]) to 15 px above the bottom
					// with peakUnits, otherwise to 32 px above it.
					if(peakUnits)
						h0 = hHeight - 15;
					else
						h0 = hHeight - 32;
					if(IsPrinting)
					{
						if(rect.X < dStart.X + hWidth)
							g.DrawLine(backPen, rect.X, rect.Y + heights[2], rect.X, rect.Y + h0);
					}
					else
						g.DrawLine(backPen, rect.X, rect.Y + heights[2], rect.X, rect.Y + h0);
				}
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "DrawHeader", err);
			}
		}

		/// <summary>
		/// Shades each non-working day column with backBrush over the full hHeight. Shading happens
		/// only when the bottom unit is days.
		/// </summary>
		public void DrawBackground(Graphics g, DateTime hStartDate, Point dStart, int hWidth, int hHeight, bool IsPrinting)
		{
			try
			{
				int _width = width;
				if(IsPrinting)
					_width = width*pZoom/100;
				if(bottomUnitsIndex == 3)
				{
					DateTime cDate;
					
					if(IsPrinting)
						cDate = new DateTime(this.pDateBottom.Ticks);
					else
						cDate = new DateTime(hDateBottom.Ticks);
					// One extra column covers a partial day at the right edge.
					int n = hWidth/_width + 1;
					RectangleF rect = new RectangleF(0, 0, 0, 0);
					rect.X = dStart.X;
					// On screen the shading starts below the two header tiers; when printing it
					// starts at dStart.Y.
					if(IsPrinting)
						rect.Y = dStart.Y;
					else
						rect.Y = dStart.Y + heights[2];
					rect.Height = hHeight;
					rect.Width = _width;
					for(int i=0; i<n; i++)
					{
						if(this.NonWorkingDay(cDate))
							g.FillRectangle(backBrush, rect);
						cDate = cDate.AddDays(1);
						rect.X += _width;
					}
				}
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "DrawBackground", err);
			}
		}
		/// <summary>
		/// Clears the area below the 34 px header to white, out to the visible clip size.
		/// </summary>
		public void DrawWhiteBackground(Graphics g)
		{
			try
			{
				g.FillRectangle(backWhiteBrush, 0, 34, (int)g.VisibleClipBounds.Width, (int)g.VisibleClipBounds.Height);
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "DrawWhiteBackground", err);
			}
		}
        #endregion



		#region Events
		/// <summary>
		/// Shows the current settings in the controls while inDialog is still false, so the
		/// handlers don't write them back. It then snapshots the settings for Unit_Closed and
		/// finally turns the handlers on.
		/// </summary>
		private void Unit_Load(object sender, System.EventArgs e)
		{

			comboBoxUnitsTop.SelectedIndex = topUnitsIndex;
			comboBoxUnitsBottom.SelectedIndex = bottomUnitsIndex;
			comboBoxAlignTop.SelectedIndex = topAlignIndex;
			comboBoxAlignBottom.SelectedIndex = bottomAlignIndex;
			comboBoxSize.SelectedIndex = sizeIndex;
			checkBoxLinesTop.Checked = topLine;
			checkBoxLinesBottom.Checked = bottomLine;
            checkBoxSeparator.Checked = separatorLine;
			radioButtonNWBehind.Checked = nwDrawBehind;
			radioButtonNWInFront.Checked = nwDrawInFront;
			radioButtonNWNotDraw.Checked = nwNotDraw;
			comboBoxNWColor.SelectedIndex = nwColor;
			
			topUnitsIndex_s = topUnitsIndex;
			bottomUnitsIndex_s = bottomUnitsIndex;
			topAlignIndex_s = topAlignIndex;
			bottomAlignIndex_s = bottomAlignIndex;
			sizeIndex_s = sizeIndex;
			topLine_s = topLine;
			bottomLine_s = bottomLine;
            separatorLine_s = separatorLine;
			nwDrawBehind_s = nwDrawBehind;
			nwDrawInFront_s = nwDrawInFront;
			nwNotDraw_s = nwNotDraw;
			nwColor_s = nwColor;

			inDialog = true;
			okExit = false;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			okExit = true;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Draws the preview at the panel origin: shading before the header for "behind", after it
		/// for "in front", and none for "do not draw".
		/// </summary>
		private void panelPreview_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(nwDrawBehind)
				DrawBackground(e.Graphics, this.hDate, hPoint, (int)e.Graphics.VisibleClipBounds.Width, (int)e.Graphics.VisibleClipBounds.Height, false);
			DrawHeader(e.Graphics, this.hDate, hPoint, (int)e.Graphics.VisibleClipBounds.Width, (int)e.Graphics.VisibleClipBounds.Height, false, false);
			if(nwDrawInFront)
				DrawBackground(e.Graphics, this.hDate, hPoint, (int)e.Graphics.VisibleClipBounds.Width, (int)e.Graphics.VisibleClipBounds.Height, false);
		}

		/// <summary>
		/// Writes through topUnitsIndex, whose check may refuse the choice and put the combo back;
		/// the flag test swallows that put-back event.
		/// </summary>
		private void comboBoxUnitsTop_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(unitsException)
			{
				unitsException = false;
				return;
			}
			if(inDialog)
			{
				topUnitsIndex = ((ComboBox)sender).SelectedIndex;
				panelPreview.Refresh();
			}
		}

		private void comboBoxAlignTop_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(inDialog)
			{
				// The setter changes headerFormatTextTop's alignment, which the repainted preview
				// uses.
				topAlignIndex = ((ComboBox)sender).SelectedIndex;
				panelPreview.Refresh();
			}
		}

		private void checkBoxLinesTop_CheckedChanged(object sender, System.EventArgs e)
		{
			if(inDialog)
			{
				topLine = ((CheckBox)sender).Checked;
				panelPreview.Refresh();
			}
		}

		private void comboBoxUnitsBottom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(unitsException)
			{
				unitsException = false;
				return;
			}
			if(inDialog)
			{
				// The setter recomputes the width and both tier dates before the repaint.
				bottomUnitsIndex = ((ComboBox)sender).SelectedIndex;
				panelPreview.Refresh();
			}
		}

		private void comboBoxAlignBottom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(inDialog)
			{
				bottomAlignIndex = ((ComboBox)sender).SelectedIndex;
				panelPreview.Refresh();
			}
		}

		private void checkBoxLinesBottom_CheckedChanged(object sender, System.EventArgs e)
		{
			if(inDialog)
			{
				bottomLine = ((CheckBox)sender).Checked;
				panelPreview.Refresh();
			}
		}

		private void comboBoxSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(inDialog)
			{
				// The setter recomputes the scale and the width from the chosen item.
				sizeIndex = ((ComboBox)sender).SelectedIndex;
				panelPreview.Refresh();
			}		
		}
           
		private void checkBoxSeparator_CheckedChanged(object sender, System.EventArgs e)
		{
			if(inDialog)
			{
				separatorLine = ((CheckBox)sender).Checked;
				panelPreview.Refresh();
			}
		}

		private void radioButtonNWBehind_CheckedChanged(object sender, System.EventArgs e)
		{
			if(inDialog)
			{
				// CheckedChanged fires for both the button turned on and the one turned off, so
				// the three flags stay in step with the buttons.
				nwDrawBehind = ((RadioButton)sender).Checked;
				panelPreview.Refresh();
			}
		}

		private void radioButtonNWInFront_CheckedChanged(object sender, System.EventArgs e)
		{
			if(inDialog)
			{
				nwDrawInFront = ((RadioButton)sender).Checked;
				panelPreview.Refresh();
			}
		}

		private void radioButtonNWNotDraw_CheckedChanged(object sender, System.EventArgs e)
		{
			if(inDialog)
			{
				nwNotDraw = ((RadioButton)sender).Checked;
				panelPreview.Refresh();
			}
		}

		private void comboBoxNWColor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(inDialog)
			{
				// The nwColor setter recolours backBrush before the repaint.
				nwColor = ((ComboBox)sender).SelectedIndex;
				panelPreview.Refresh();
			}		
		}

		/// <summary>
		/// Cleared here, before Closed, so the restore in Unit_Closed does not go back through the
		/// control handlers. okExit is taken from the dialog result, since Mono closes the form
		/// before the OK button's Click runs.
		/// </summary>
		private void Unit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			inDialog = false;
			okExit = (DialogResult == DialogResult.OK);
		}

		private void Unit_Closed(object sender, System.EventArgs e)
		{
			// Closing without OK restores the snapshot; OK keeps what the handlers wrote.
			if(!okExit)
			{
				// The field, not the property: the tier check against the bottom unit chosen in
				// the dialog would refuse a finer top; bottomUnitsIndex then sets the width.
				m_topUnitsIndex = topUnitsIndex_s;
				bottomUnitsIndex = bottomUnitsIndex_s;
				topAlignIndex = topAlignIndex_s;
				bottomAlignIndex = bottomAlignIndex_s;
				// sizeIndex comes after bottomUnitsIndex: the unit setter computes the width with
				// the dialog's scale, and sizeIndex then redoes it with the restored scale.
				sizeIndex = sizeIndex_s;
				topLine = topLine_s;
				bottomLine = bottomLine_s;
				nwDrawBehind = nwDrawBehind_s;
				nwDrawInFront = nwDrawInFront_s;
				nwNotDraw = nwNotDraw_s;
                separatorLine = separatorLine_s;
				nwColor = nwColor_s;
			}
		}
		#endregion


		#region Properties

		/// <summary>
		/// Top-tier unit. A value finer than the bottom unit (a larger index) is refused with a
		/// message, and the combo is put back to the current value.
		/// </summary>
		public int topUnitsIndex
		{
			get
			{
				return m_topUnitsIndex;
			}
			set
			{
				if(m_bottomUnitsIndex < value)
				{
					unitsException = true;
					MessageBox.Show("Tier size mismatch : \nThe top tier has less time per tick than the bottom tier. \nChange the value in the tier's Units box.");
					comboBoxUnitsTop.SelectedIndex = m_topUnitsIndex;
				}
				else
				{
					unitsException = false;
					m_topUnitsIndex = value;
					// The unscaled width follows the bottom unit. When both tiers use the same
					// unit it is widened: days 4x (80), weeks 3x (120), months 2x (120), years 1x
					// (80).
					m_width = widths[m_bottomUnitsIndex];
					if(m_bottomUnitsIndex == m_topUnitsIndex)
					{
						if(m_bottomUnitsIndex == 3)
							m_width *= 4;
						if(m_bottomUnitsIndex == 2)
							m_width *= 3;
						if(m_bottomUnitsIndex == 1)
							m_width *= 2;
						if(m_bottomUnitsIndex == 0)
							m_width = m_width;
					}
					// E.g. weeks under months at 150%: 40*1.5 = 60 px.
					width = (int)(scale * m_width);
					// Only the top date changes here; hDateBottom depends on the bottom unit
					// alone.
					SetDateTop();
				}
			}
		}
		/// <summary>
		/// Bottom-tier unit. A value coarser than the top unit (a smaller index) is refused in the
		/// same way.
		/// </summary>
		public int bottomUnitsIndex
		{
			get
			{
				return m_bottomUnitsIndex;
			}
			set
			{
				if(value < m_topUnitsIndex)
				{
					unitsException = true;
					MessageBox.Show("Tier size mismatch : \nThe top tier has less time per tick than the bottom tier. \nChange the value in the tier's Units box.");
					comboBoxUnitsBottom.SelectedIndex = m_bottomUnitsIndex;
				}
				else
				{
					unitsException = false;
					m_bottomUnitsIndex = value;
					m_width = widths[m_bottomUnitsIndex];
					if(m_bottomUnitsIndex == m_topUnitsIndex)
					{
						if(m_bottomUnitsIndex == 3)
							m_width *= 4;
						if(m_bottomUnitsIndex == 2)
							m_width *= 3;
						if(m_bottomUnitsIndex == 1)
							m_width *= 2;
						if(m_bottomUnitsIndex == 0)
							m_width = m_width;
					}
					width = (int)(scale * m_width);
					// Bottom before top, because SetDateTop aligns from hDateBottom.
					SetDateBottom();
					SetDateTop();
				}
			}
		}

		/// <summary>
		/// Alignment index 0 left, 1 centre, 2 right, written into the top label format; any other
		/// value keeps the previous alignment.
		/// </summary>
		private int topAlignIndex
		{
			get
			{
				return m_topAlignIndex;
			}
			set
			{
				m_topAlignIndex = value;
				switch(value)
				{
					case 0:
						headerFormatTextTop.Alignment = StringAlignment.Near;
						break;
					case 1:
						headerFormatTextTop.Alignment = StringAlignment.Center;
						break;
					case 2:
						headerFormatTextTop.Alignment = StringAlignment.Far;
						break;
				}
			}
		}
		/// <summary>
		/// Same mapping as topAlignIndex, applied to the bottom label format.
		/// </summary>
		private int bottomAlignIndex
		{
			get
			{
				return m_bottomAlignIndex;
			}
			set
			{
				m_bottomAlignIndex = value;
				switch(value)
				{
					case 0:
						headerFormatTextBottom.Alignment = StringAlignment.Near;
						break;
					case 1:
						headerFormatTextBottom.Alignment = StringAlignment.Center;
						break;
					case 2:
						headerFormatTextBottom.Alignment = StringAlignment.Far;
						break;
				}
			}
		}

		/// <summary>
		/// Reads the percentage from the Size combo's item text; Convert.ToInt32 accepts the
		/// leading space in " 50". The width is rebuilt from m_width, the unscaled value the unit
		/// setters keep.
		/// </summary>
		public int sizeIndex
		{
			get
			{
				return m_sizeIndex;
			}
			set
			{
				m_sizeIndex = value;
				scale = Convert.ToInt32((string)comboBoxSize.Items[m_sizeIndex])/100.0;
				width = (int)(m_width * scale);
			}
		}
		/// <summary>
		/// 0 gives WhiteSmoke, 1 Lavender; any other value keeps the current colour.
		/// </summary>
		private int nwColor
		{
			get
			{
				return m_nwColor;
			}
			set
			{
				m_nwColor = value;

				switch(m_nwColor)
				{
					case 0://Gray
						backBrush.Color = Color.WhiteSmoke;
						break;
					case 1://Blue
						backBrush.Color = Color.Lavender;
						break;
				}
			}
		}
		/// <summary>
		/// Assigning realigns hDateBottom and then hDateTop to the current units.
		/// </summary>
		public DateTime hDate
		{
			get
			{
				return m_hDate;
			}
			set
			{
				m_hDate = value;
				SetDateBottom();
				SetDateTop();
			}
		}
		#endregion
		/// <summary>
		/// True when the print start's day, taken at midnight, lies after compDate. A print start
		/// of 5 Mar 10:00 is over 4 Mar 23:00 but not over 5 Mar 00:00.
		/// </summary>
		public bool IsOver(DateTime compDate)
		{
			DateTime cmp1 = new DateTime(pDateBottom.Year, pDateBottom.Month, pDateBottom.Day, 0, 0, 0);
			return cmp1.Ticks > compDate.Ticks;
		}

		//Printing
		public void ReDrawHeader(Graphics g, DateTime hStartDate, Point dStart, int hWidth, int hHeight, bool IsPrinting, bool peakUnits)
		{
			// Paints the same two tiers as DrawHeader, with the same start dates, widths and label
			// rules, but draws only the tiers and their tick lines, with no grid lines through the
			// chart body.
			try
			{
				int _width = width;
				int _height;
				DateTime cDate;
				SolidBrush headerBrushBack;
				int n = 0;
				if(IsPrinting)
				{
					cDate = new DateTime(this.pDateBottom.Ticks);
					_width = width*pZoom/100;
					headerBrushBack = this.pHeaderBrushBack;
					n = hWidth/_width;
					_height = pHeight*pZoomV/100;
					headerFont = NetworkDiagram.FontForHeight(g, _height, pZoomV, false);
				}
				else
				{
					cDate = new DateTime(hDateBottom.Ticks);
					headerBrushBack = this.headerBrushBack;
					n = hWidth/_width + 1;
					_height = 17;
					headerFont = new Font("Arial", 8);
				}

				int x0 = dStart.X;
				int y0 = dStart.Y;
				int l = Convert.ToInt32(separatorLine);
				int l1 = Convert.ToInt32(topLine);
				int l2 = Convert.ToInt32(bottomLine);
				int M = cDate.Month;
				string s;

				RectangleF rect = new RectangleF(0, 0, 0, 0);
				RectangleF rect2 = new RectangleF(0, 0, 0, 0);

				g.FillRectangle(headerBrushBack, x0, y0, hWidth, _height - l);
				g.FillRectangle(headerBrushBack, x0, y0 + _height, hWidth, _height - 1);
				if(separatorLine)
					g.DrawLine(headerPenLine, x0, y0 + _height - 1, x0 + hWidth, y0 + _height - 1);
				g.DrawLine(headerPenLine, x0, y0 + _height*2 - 1, x0 + hWidth, y0 + _height*2 - 1);

				if(IsPrinting)
					rect.X = x0 - GetDistanceTop(pDateTop, pDateBottom, true);
				else
					rect.X = x0 - GetDistanceTop(hDateTop, hDateBottom, false);
				rect.Y = y0;
				rect.Height = _height - 1;
				rect.Width = _width;
				rect2.X = x0;
				rect2.Y = y0 + _height;
				rect2.Height = _height - 1;
				rect2.Width = _width;

				int _orderForm = Global.app.OptionsViewDate.Order;
				string _separator = Global.app.OptionsViewDate.Separator;

				for(int i=0; i<n; i++)
				{
					string _s;
					switch(bottomUnitsIndex)
					{
						case 3: 
							s = cDate.ToString("ddddd").ToUpper();
							s = s[0].ToString();
							cDate = cDate.AddDays(1);
							break;
						case 2: 
							string _day = cDate.ToString("dd");
							string _month = cDate.ToString("MM");
							switch(_orderForm)
							{
								case 0:
								case 3:
								case 4:
									_s = "" + _month + _separator + _day;
									break;
								default:
									_s = "" + _month + _separator + _day;
									break;
							}
							s = _s;
							cDate = cDate.AddDays(7);
							break;
						case 1: 
							s = cDate.ToString("MMM");
							cDate = cDate.AddMonths(1);
							break;
						case 0: 
							s = "'" + cDate.ToString("yy");
							cDate = cDate.AddYears(1);
							break;
						default: 
							s = "";
							break;
					}
					g.DrawString(s, headerFont, headerBrushText, rect2, headerFormatTextBottom);
					rect2.X += _width;
					if(bottomLine)
						g.DrawLine(headerPenLine, rect2.X, rect2.Y, rect2.X, rect2.Y + _height - 1);
				}

				DateTime cDate1;
				int nw1;
				if(IsPrinting)
				{
					cDate1 = new DateTime(pDateTop.Ticks);
					nw1 = pWeekTop;
				}
				else
				{
					cDate1 = new DateTime(hDateTop.Ticks);
					nw1 = weekTop;
				}
				int M1 = cDate1.Month;
				DateTime cDateNext;
				int _width1 = 0;
				TimeSpan ts;
				while(cDate1.Ticks < cDate.Ticks)
				{
					switch(topUnitsIndex)
					{
						case 3: 
							string _s;
							string _day;
							string _month;
							string _year;
							string _s1;
							_day = cDate1.ToString("dd");
							_month = cDate1.ToString("MMM");
							switch(_orderForm)
							{
								case 0:
								case 3:
								case 4:
									_s1 = "" + cDate1.ToString("ddd") + ", " + _month + " " + _day;
									break;
								default:
									_s1 = "" + cDate1.ToString("ddd") + ", " + _day + " " + _month;
									break;
							}
							_s = _s1;
							s = _s;
							if(bottomUnitsIndex == 3)
								_width1 = _width;
							cDate1 = cDate1.AddDays(1);
							break;
						case 2:
							_day = cDate1.ToString("dd") + ",";
							_month = cDate1.ToString("MMM");
							_year = "'" + cDate1.ToString("yy");
							_s = "";
							if(_orderForm == 0)
								_s = "" + _month + " " + _day + " " + _year;
							if(_orderForm == 1)
								_s = "" + _day + " " + _month + " " + _year;
							if(_orderForm == 2)
								_s = "" + _day + " " + _year + " " + _month;
							if(_orderForm == 3)
								_s = "" + _month + " " + _year + " " + _day;
							if(_orderForm == 4)
								_s = "" + _year + " " + _month + " " + _day;
							if(_orderForm == 5)
								_s = "" + _year + " " + _day + " " + _month;
							if(_s[_s.Length-1] == ',')
								_s = _s.Substring(0, _s.Length-1);
							s = _s;
							cDate1 = cDate1.AddDays(7);
							nw1++;
							if(M1 != cDate1.Month)
							{
								M1 = cDate1.Month;
								nw1 = 1;
							}
							if(bottomUnitsIndex == 3)
								_width1 = _width*7;
							if(bottomUnitsIndex == 2)
								_width1 = _width;
							break;
						case 1: 
							string _mon = cDate1.ToString("MMM");
							string _ye = cDate1.ToString("yyyy");
							string _s2;
							if(_orderForm == 0 || _orderForm == 1 || _orderForm == 3)
								_s2 = _mon + ", " + _ye;
							else
								_s2 = _ye + ", " + _mon;
							s = _s2;
							cDateNext = cDate1.AddMonths(1);
							ts = cDateNext.Subtract(cDate1);
							if(bottomUnitsIndex == 3)
								_width1 = _width*ts.Days;
							if(bottomUnitsIndex == 2)
							{
								_width1 = _width * ts.Days / 7;
							}
							if(bottomUnitsIndex == 1)
								_width1 = _width;
							cDate1 = cDateNext;
							break;
						case 0: 
							s = cDate1.ToString("yyyy");
							cDateNext = cDate1.AddYears(1);
							ts = cDateNext.Subtract(cDate1);
							if(bottomUnitsIndex == 3)
								_width1 = _width*ts.Days;
							if(bottomUnitsIndex == 2)
								_width1 = _width*ts.Days/7;
							if(bottomUnitsIndex == 1)
								_width1 = _width*12;
							if(bottomUnitsIndex == 0)
								_width1 = _width;
							cDate1 = cDateNext;
							break;
						default: 
							s = "";
							break;
					}
					rect.Width = _width1;
					if(IsPrinting)
					{
						// Same 90 px rule for printed labels as in DrawHeader.
						if(rect.X > dStart.X - 90) 
							g.DrawString(s, headerFont, headerBrushText, rect, headerFormatTextTop);
					}
					else
						g.DrawString(s, headerFont, headerBrushText, rect, headerFormatTextTop);
					rect.X += _width1;
					if(topLine)
					{
						if(IsPrinting)
						{
							if(rect.X < dStart.X + hWidth)
								g.DrawLine(headerPenLine, rect.X, rect.Y, rect.X, rect.Y + _height - 1);
						}
						else
							g.DrawLine(headerPenLine, rect.X, rect.Y, rect.X, rect.Y + _height - 1);
					}
				}
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "ReDrawHeader", err);
			}
		}

		/// <summary>
		/// Pixel width of a span, taken from arguments instead of the form's state. The span is
		/// converted to bottom units (7, 30 or 365 days), multiplied by the same-tier factor 4, 3,
		/// 2 or 1 and by widths[bottomUnit], then scaled by the Size percentage for scaleLevel,
		/// where 0..5 matches the combo's 50..300. E.g. 14 days in weeks, same unit, level 3:
		/// 2*3*40*1.5 = 360. An unknown unit gives 0, and an unknown level leaves w unscaled.
		/// </summary>
		public int Size(TimeSpan ts, int bottomUnit, int scaleLevel, bool sameUnit)
		{
			double w = 0;
			switch(bottomUnit)
			{
				case 3:
					w = ts.TotalDays;
					if(sameUnit)
						w = w * 4;
					w = w * widths[bottomUnit];
					break;
				case 2:
					w = ts.TotalDays/7.0;
					if(sameUnit)
						w = w * 3;
					w = w * widths[bottomUnit];
					break;
				case 1:
					w = ts.TotalDays/30.0;
					if(sameUnit)
						w = w * 2;
					w = w * widths[bottomUnit];
					break;
				case 0:
					w = ts.TotalDays/365.0;
					if(sameUnit)
						w = w * 1;
					w = w * widths[bottomUnit];
					break;
			}
			switch(scaleLevel)
			{
				case 0: w *= 50.0/100.0; break;
				case 1: w *= 75.0/100.0; break;
				case 2: w *= 100.0/100.0; break;
				case 3: w *= 150.0/100.0; break;
				case 4: w *= 200.0/100.0; break;
				case 5: w *= 300.0/100.0; break;
			}
			return (int)w;
		}

		/// <summary>
		/// With ByPass the dictionary texts are always applied; otherwise only when Global.Language
		/// is not "En". Nothing changes while Global.app is null. Combo items are replaced in
		/// place, so the selected indices keep their meaning.
		/// </summary>
		public void SetLanguage(bool ByPass)
		{
			if(ByPass || (!ByPass && Global.Language != "En"))
			{
				if(Global.app != null)
				{
					this.Text = Global.lang.HPVDictionary["kFRMTimescale"].ToString();
					groupBox1.Text = Global.lang.HPVDictionary["kFRMTimescale_TierForm"].ToString();
					groupBox2.Text = Global.lang.HPVDictionary["kFRMTimescale_Top"].ToString();
					groupBox5.Text = Global.lang.HPVDictionary["kFRMTimescale_Bottom"].ToString();
					label1.Text = Global.lang.HPVDictionary["kFRMTimescale_Units"].ToString();
					label3.Text = Global.lang.HPVDictionary["kFRMTimescale_Align"].ToString();
					label2.Text = Global.lang.HPVDictionary["kFRMTimescale_Units"].ToString();
					label4.Text = Global.lang.HPVDictionary["kFRMTimescale_Align"].ToString();
					comboBoxUnitsTop.Items[0] = Global.lang.HPVDictionary["kFRMTimescale_Years"].ToString();
					comboBoxUnitsTop.Items[1] = Global.lang.HPVDictionary["kFRMTimescale_Months"].ToString();
					comboBoxUnitsTop.Items[2] = Global.lang.HPVDictionary["kFRMTimescale_Weeks"].ToString();
					comboBoxUnitsTop.Items[3] = Global.lang.HPVDictionary["kFRMTimescale_Days"].ToString();
					comboBoxUnitsBottom.Items[0] = Global.lang.HPVDictionary["kFRMTimescale_Years"].ToString();
					comboBoxUnitsBottom.Items[1] = Global.lang.HPVDictionary["kFRMTimescale_Months"].ToString();
					comboBoxUnitsBottom.Items[2] = Global.lang.HPVDictionary["kFRMTimescale_Weeks"].ToString();
					comboBoxUnitsBottom.Items[3] = Global.lang.HPVDictionary["kFRMTimescale_Days"].ToString();
					comboBoxAlignTop.Items[0] = Global.lang.HPVDictionary["kFRMInsertColumn_Align_Left"].ToString();
					comboBoxAlignTop.Items[1] = Global.lang.HPVDictionary["kFRMInsertColumn_Align_Center"].ToString();
					comboBoxAlignTop.Items[2] = Global.lang.HPVDictionary["kFRMInsertColumn_Align_Right"].ToString();
					comboBoxAlignBottom.Items[0] = Global.lang.HPVDictionary["kFRMInsertColumn_Align_Left"].ToString();
					comboBoxAlignBottom.Items[1] = Global.lang.HPVDictionary["kFRMInsertColumn_Align_Center"].ToString();
					comboBoxAlignBottom.Items[2] = Global.lang.HPVDictionary["kFRMInsertColumn_Align_Right"].ToString();
					checkBoxLinesTop.Text = Global.lang.HPVDictionary["kFRMTimescale_TickLines"].ToString();
					checkBoxLinesBottom.Text = Global.lang.HPVDictionary["kFRMTimescale_TickLines"].ToString();
					groupBox3.Text = Global.lang.HPVDictionary["kFRMTimescale_Common"].ToString();
					label5.Text = Global.lang.HPVDictionary["kFRMTimescale_Size"].ToString();
					checkBoxSeparator.Text = Global.lang.HPVDictionary["kFRMTimescale_ScaleSep"].ToString();
					groupBoxNW.Text = Global.lang.HPVDictionary["kFRMTimescale_Nonwork"].ToString();
					radioButtonNWBehind.Text = Global.lang.HPVDictionary["kFRMTimescale_Nonwork_Behind"].ToString();
					radioButtonNWInFront.Text = Global.lang.HPVDictionary["kFRMTimescale_Nonwork_InFront"].ToString();
					radioButtonNWNotDraw.Text = Global.lang.HPVDictionary["kFRMTimescale_Nonwork_DoNot"].ToString();
					label7.Text = Global.lang.HPVDictionary["kFRMTimescale_Nonwork_Color"].ToString();
					groupBox6.Text = Global.lang.HPVDictionary["kFRMTimescale_Preview"].ToString();
					comboBoxNWColor.Items[0] = Global.lang.HPVDictionary["kColor_Gray"].ToString();
					comboBoxNWColor.Items[1] = Global.lang.HPVDictionary["kColor_Blue"].ToString(); 
					buttonOK.Text = Global.lang.HPVDictionary["kOK"].ToString();
					buttonCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
				}
			}
		}
	}
}
