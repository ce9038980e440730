/*
 * Provides a modal timescale dialog and, through the same instance, the date arithmetic and
 * drawing for a two-tier date header, where each tier uses years, months, weeks or days (indices 0
 * to 3). Setting hDate snaps it to the start of its bottom unit in hDateBottom, and then to the
 * start of the enclosing top unit in hDateTop. The pDate path through SetPDateBottom, SetPDateTop
 * and AddPDateBottom does the same for printing. DrawHeader and DrawBackground lay out cells whose
 * pixel width comes from widths, the pairing of the two tiers and the size percentage. While the
 * dialog is open, the control handlers update these settings and repaint the preview panel, and
 * closing without OK writes back the settings captured in Unit_Load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV_Solo.Screens.Task_Usage;
using Velvario.HPV_Solo.Utils;
using Velvario.HReports;
using System.Resources;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Screens.Common
{
	/// <summary>
	/// Timescale formatting dialog.
	/// </summary>
	public class UnitUsage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.GroupBox groupBox6;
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
		private System.Windows.Forms.ComboBox comboBoxSize;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;		
		/// <summary>
		/// Set when a units setter rejects a value. The setter then resets the combo, which fires
		/// SelectedIndexChanged again, and the handler clears this flag and ignores that one event.
		/// </summary>
		private bool unitsException;
		private int m_topAlignIndex;
		private int m_bottomAlignIndex;
		private int m_sizeIndex;
		private bool topLine;
		private bool bottomLine;
		private bool separatorLine;
		public bool nwDrawBehind;
		public bool nwDrawInFront;
		public bool nwNotDraw;
		private System.Windows.Forms.CheckBox checkBoxLinesBottom;
		private System.Windows.Forms.GroupBox groupBoxNW;
		private int m_nwColor;

		public int typeTop = 2;
		public int typeBottom = 3;
		/// <summary>
		/// m_width is the unscaled pixel width of one bottom-tier cell. width is m_width times the
		/// size percentage, truncated, and it is the value the drawing and distance methods read.
		/// Example: a Days bottom tier (50) at size 150 gives a width of 75.
		/// </summary>
		public int m_width = 50;
		public int width = 50;
		public double height = 17;
		private double scale = 1;
		/// <summary>
		/// Base cell widths, indexed by bottom units: years 200, months 150, weeks 100 and days 50.
		/// Days drop to 40 when the constructor gets nonWorkingEnabled false.
		/// </summary>
		private int[] widths = new int[4]{200,150,100,50};
		/// <summary>
		/// Row y offsets. heights[i] is the truncated running sum of height (17 by default), so
		/// heights[1] is 17 and heights[2] is 34. The header fills the two bands above heights[2],
		/// and the background grid starts there.
		/// </summary>
		public int[] heights = new int[300];
		public int[] pHeights = new int[300];

		private SolidBrush headerBrushBack;		
		private SolidBrush pHeaderBrushBack;
		private SolidBrush headerBrushText;
		private SolidBrush backWhiteBrush = new SolidBrush(Color.FromArgb(255,255,255));
		private StringFormat headerFormatTextTop;
		private StringFormat headerFormatTextBottom;
		private Pen headerPenLine;
		private Font headerFont;
		private SolidBrush backBrush;
		private Pen backPen;
		private string[] days={"S", "M", "T", "W", "T", "F", "S"};
		private string[] daysMed={ "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat"};
		private string[] months = {"Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"};
		private string[] monthsLong = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
		private Point hPoint;
		/// <summary>
		/// m_hDate is the screen start date. hDateBottom is that date snapped to midnight at the
		/// start of its bottom unit, and hDateTop is hDateBottom snapped to the start of its top
		/// unit.
		/// </summary>
		private DateTime m_hDate;
		private DateTime hDateTop;
		public DateTime hDateBottom;
		/// <summary>
		/// The 1-based week-of-month number of hDateTop (pWeekTop is the same for pDateTop). It is
		/// computed only when the top tier uses weeks.
		/// </summary>
		private int weekTop;
		private int pWeekTop;
		private int m_topUnitsIndex = 2;
		private int m_bottomUnitsIndex = 3;
		/// <summary>
		/// Settings captured in Unit_Load. Unit_Closed writes them back when the dialog closes
		/// without OK.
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
		/// inDialog is true only between the end of Unit_Load and Unit_Closing. Every control
		/// handler checks it, so control values written in code outside that window do not feed
		/// back into the settings.
		/// </summary>
		private bool inDialog;
		private bool okExit;

		/// <summary>
		/// Print-side counterparts of hDate, hDateBottom and hDateTop. Callers set pDate, then call
		/// SetPDateBottom and then SetPDateTop, because the top date is derived from pDateBottom.
		/// </summary>
		public DateTime pDate;
		public DateTime pDateTop;
		public DateTime pDateBottom;
		/// <summary>
		/// mFile may be null. In that case weeks start on day 0 (Sunday), Saturday and Sunday are
		/// the non-working days, and GetDistance uses raw elapsed days.
		/// </summary>
		private Velvario.HPV7.Mpp.MPPFile mFile;
		private bool nwEnabled;

		/// <summary>
		/// A top index greater than the bottom index (a finer top tier) is rejected with a message,
		/// and the top combo is set back. Otherwise the cell width is taken from the bottom units
		/// and widened when both tiers use the same unit: days ×4 (50 to 200), weeks ×3 (100 to
		/// 300), months ×2 (150 to 300), and years are left unchanged.
		/// </summary>
		public int topUnitsIndex
		{
			get { return m_topUnitsIndex;}
			set 
			{
				if (m_bottomUnitsIndex < value) {
					unitsException = true;
					MessageBox.Show("Tier size mismatch : \nThe top tier has less time per tick than the bottom tier. \nChange the value in the tier's Units box.");
					comboBoxUnitsTop.SelectedIndex = m_topUnitsIndex;
				} else {
					unitsException = false;
					m_topUnitsIndex = value;
					m_width = widths[m_bottomUnitsIndex];
					if (m_bottomUnitsIndex == m_topUnitsIndex) {
						if (m_bottomUnitsIndex == 3) { //days : day
							m_width *= 4;
						}
						if (m_bottomUnitsIndex == 2) { //weeks : week
							m_width *= 3;
						}
						if (m_bottomUnitsIndex == 1) { //months : month
							m_width *= 2;
						}
					}
					width = (int)(scale*m_width);
					// Only the top date needs re-snapping, because hDateBottom depends on hDate
					// and the bottom units alone.
					SetDateTop();
				}
			}
		}
		/// <summary>
		/// This mirrors the top rule: a bottom index smaller than the top index is rejected and the
		/// bottom combo is reset. An accepted value recomputes the width and re-snaps both dates,
		/// bottom first, because SetDateTop reads hDateBottom.
		/// </summary>
		public int bottomUnitsIndex
		{
			get { return m_bottomUnitsIndex;}
			set 
			{
				if (value < m_topUnitsIndex)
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
					if (m_bottomUnitsIndex == m_topUnitsIndex)
					{
						if (m_bottomUnitsIndex == 3) { //days : day
							m_width *= 4;
						}
						if (m_bottomUnitsIndex == 2) { //weeks : week
							m_width *= 3;
						}
						if (m_bottomUnitsIndex == 1) { //months : month
							m_width *= 2;
						}
					}
					width = (int)(scale*m_width);
					SetDateBottom();
					SetDateTop();
				}
			}
		}
		/// <summary>
		/// Maps 0, 1 and 2 (Left, Center, Right) to the top row's horizontal alignment. Any other
		/// value is stored but leaves the format unchanged. InitStyles must have created the format
		/// before this setter runs.
		/// </summary>
		private int topAlignIndex
		{
			get { return m_topAlignIndex;}
			set 
			{
				m_topAlignIndex = value;
				switch (value)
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
		private int bottomAlignIndex
		{
			get { return m_bottomAlignIndex;}
			set 
			{
				m_bottomAlignIndex = value;
				switch (value)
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
		/// Reads the percentage text of the size combo at this index and divides it by 100.
		/// Example: " 75" parses as 75 (Convert.ToInt32 allows leading spaces), giving a scale of
		/// 0.75, so a 50-pixel day cell becomes 37 pixels after truncation.
		/// </summary>
		public int sizeIndex
		{
			get { return m_sizeIndex;}
			set 
			{
				m_sizeIndex = value;
				scale = (Convert.ToInt32(comboBoxSize.Items[m_sizeIndex]))/100.0;
				width = (int)(m_width*scale);
			}
		}
		/// <summary>
		/// Index 0 turns backBrush light gray and index 1 turns it light blue. Any other index
		/// keeps the current color.
		/// </summary>
		private int nwColor
		{
			get { return m_nwColor;}
			set 
			{
				m_nwColor = value;
				switch (m_nwColor)
				{
					case 0:
						backBrush.Color = Color.LightGray;
						break;
					case 1:
						backBrush.Color = Color.LightBlue;
						break;
				}
			}
		}
		/// <summary>
		/// Setting the start date re-snaps hDateBottom and then hDateTop. The constructor and
		/// ChangeDate both go through this setter.
		/// </summary>
		public DateTime hDate
		{
			get { return m_hDate;}
			set 
			{
				m_hDate = value;
				SetDateBottom();
				SetDateTop();
			}
		}

		public UnitUsage(Velvario.HPV7.Mpp.MPPFile mFile_ref, DateTime startDate, bool nonWorkingEnabled)
		{
			// The days base width is lowered before anything reads widths, so every days-based
			// width derived later uses 40.
			if (!nonWorkingEnabled)
			{
				widths[3] = 40;
			}
			inDialog = false;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// InitStyles must run first, because the alignment and color setters below write into
			// the formats and brush it creates. mFile is assigned before hDate so that the first
			// snap uses the project's week start day.
			try
			{
				InitStyles();
				nwEnabled = nonWorkingEnabled;
				mFile = mFile_ref;
				// A default DateTime (zero ticks) is replaced with the current date and time.
				if (startDate.Ticks == 0)
				{
					startDate = DateTime.Now;
				}
				hDate = new DateTime(startDate.Ticks);
				pDate = new DateTime(startDate.Ticks);

				double dH = 0;
				// Fills both row tables. With a height of 17 every entry equals i*17, for example
				// heights[2] = 34.
				for (int i=0; i<300; i++)
				{
					heights[i] = (int)(dH);
					dH += height;
					pHeights[i] = (int)(i*height);
				}
				// The combos are set while inDialog is false, so their handlers ignore these
				// changes, and the properties are then set directly. Bottom units are set after
				// top units, so the same-unit widening check sees both final values.
				comboBoxUnitsTop.SelectedIndex = 2;
				comboBoxUnitsBottom.SelectedIndex = 3;
				comboBoxAlignTop.SelectedIndex = 0;
				comboBoxAlignBottom.SelectedIndex = 1;
				comboBoxSize.SelectedIndex = 3;
				topUnitsIndex = 2;
				bottomUnitsIndex = 3;
				topAlignIndex = 0;
				bottomAlignIndex = 1;
				sizeIndex = 2;
				topLine = true;
				bottomLine = true;
				separatorLine = true;
				nwDrawBehind = true;
				nwDrawInFront = false;
				nwNotDraw = false;
				nwColor = 0;
				hPoint = new Point(0,0);
				// Without non-working support, the mode is forced to "do not draw" and the whole
				// group is disabled so it cannot be changed.
				if (!nwEnabled)
				{
					nwDrawBehind = false;
					nwDrawInFront = false;
					nwNotDraw = true;
					nwColor = 0;
					radioButtonNWNotDraw.Checked = true;
					comboBoxNWColor.SelectedIndex = 0;
					radioButtonNWBehind.Enabled = false;
					radioButtonNWInFront.Enabled = false;
					radioButtonNWNotDraw.Enabled = false;
					comboBoxNWColor.Enabled = false;
					label7.Enabled = false;
					groupBoxNW.Enabled = false;
				}
			}
			catch (Exception unitE)
			{
				// Any failure is reported rather than thrown, and the remaining steps of the block
				// are skipped.
				ErrorHandler.ShowError(Name, "Constructor", unitE);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.checkBoxSeparator = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkBoxLinesTop = new System.Windows.Forms.CheckBox();
			this.comboBoxAlignTop = new System.Windows.Forms.ComboBox();
			this.comboBoxUnitsTop = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.comboBoxSize = new System.Windows.Forms.ComboBox();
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
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.checkBoxSeparator);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Location = new System.Drawing.Point(24, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(336, 224);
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
			this.groupBox5.Location = new System.Drawing.Point(176, 24);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(144, 112);
			this.groupBox5.TabIndex = 1;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Bottom";
			// 
			// checkBoxLinesBottom
			// 
			this.checkBoxLinesBottom.Checked = true;
			this.checkBoxLinesBottom.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxLinesBottom.Location = new System.Drawing.Point(32, 80);
			this.checkBoxLinesBottom.Name = "checkBoxLinesBottom";
			this.checkBoxLinesBottom.Size = new System.Drawing.Size(72, 24);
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
			this.comboBoxAlignBottom.Location = new System.Drawing.Point(56, 48);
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
			this.comboBoxUnitsBottom.Location = new System.Drawing.Point(56, 22);
			this.comboBoxUnitsBottom.Name = "comboBoxUnitsBottom";
			this.comboBoxUnitsBottom.Size = new System.Drawing.Size(80, 21);
			this.comboBoxUnitsBottom.TabIndex = 0;
			this.comboBoxUnitsBottom.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnitsBottom_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Align :";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 0;
			this.label4.Text = "Units :";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(136, 174);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(16, 13);
			this.label6.TabIndex = 4;
			this.label6.Text = "%";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(48, 172);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(32, 16);
			this.label5.TabIndex = 2;
			this.label5.Text = "Size :";
			// 
			// checkBoxSeparator
			// 
			this.checkBoxSeparator.Checked = true;
			this.checkBoxSeparator.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSeparator.Location = new System.Drawing.Point(200, 168);
			this.checkBoxSeparator.Name = "checkBoxSeparator";
			this.checkBoxSeparator.TabIndex = 3;
			this.checkBoxSeparator.Text = "Scale separator";
			this.checkBoxSeparator.CheckedChanged += new System.EventHandler(this.checkBoxSeparator_CheckedChanged);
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
			this.groupBox2.Size = new System.Drawing.Size(144, 112);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Top";
			// 
			// checkBoxLinesTop
			// 
			this.checkBoxLinesTop.Checked = true;
			this.checkBoxLinesTop.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxLinesTop.Location = new System.Drawing.Point(32, 80);
			this.checkBoxLinesTop.Name = "checkBoxLinesTop";
			this.checkBoxLinesTop.Size = new System.Drawing.Size(72, 24);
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
			this.comboBoxAlignTop.Location = new System.Drawing.Point(56, 48);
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
			this.comboBoxUnitsTop.Location = new System.Drawing.Point(56, 22);
			this.comboBoxUnitsTop.Name = "comboBoxUnitsTop";
			this.comboBoxUnitsTop.Size = new System.Drawing.Size(80, 21);
			this.comboBoxUnitsTop.TabIndex = 0;
			this.comboBoxUnitsTop.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnitsTop_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Align :";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Units :";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.comboBoxSize);
			this.groupBox3.Location = new System.Drawing.Point(16, 152);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(304, 56);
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
			this.comboBoxSize.Location = new System.Drawing.Point(64, 16);
			this.comboBoxSize.Name = "comboBoxSize";
			this.comboBoxSize.Size = new System.Drawing.Size(56, 21);
			this.comboBoxSize.TabIndex = 0;
			this.comboBoxSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxSize_SelectedIndexChanged);
			// 
			// groupBoxNW
			// 
			this.groupBoxNW.Controls.Add(this.label7);
			this.groupBoxNW.Controls.Add(this.comboBoxNWColor);
			this.groupBoxNW.Controls.Add(this.radioButtonNWInFront);
			this.groupBoxNW.Controls.Add(this.radioButtonNWNotDraw);
			this.groupBoxNW.Controls.Add(this.radioButtonNWBehind);
			this.groupBoxNW.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBoxNW.Location = new System.Drawing.Point(368, 16);
			this.groupBoxNW.Name = "groupBoxNW";
			this.groupBoxNW.Size = new System.Drawing.Size(200, 224);
			this.groupBoxNW.TabIndex = 1;
			this.groupBoxNW.TabStop = false;
			this.groupBoxNW.Text = "Non-working time";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(24, 170);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(40, 16);
			this.label7.TabIndex = 5;
			this.label7.Text = "Color :";
			// 
			// comboBoxNWColor
			// 
			this.comboBoxNWColor.Items.AddRange(new object[] {
																 "Light Gray",
																 "Light Blue"});
			this.comboBoxNWColor.Location = new System.Drawing.Point(72, 168);
			this.comboBoxNWColor.Name = "comboBoxNWColor";
			this.comboBoxNWColor.Size = new System.Drawing.Size(88, 21);
			this.comboBoxNWColor.TabIndex = 3;
			this.comboBoxNWColor.SelectedIndexChanged += new System.EventHandler(this.comboBoxNWColor_SelectedIndexChanged);
			// 
			// radioButtonNWInFront
			// 
			this.radioButtonNWInFront.Location = new System.Drawing.Point(24, 64);
			this.radioButtonNWInFront.Name = "radioButtonNWInFront";
			this.radioButtonNWInFront.Size = new System.Drawing.Size(120, 24);
			this.radioButtonNWInFront.TabIndex = 1;
			this.radioButtonNWInFront.Text = "In front of task bars";
			this.radioButtonNWInFront.CheckedChanged += new System.EventHandler(this.radioButtonNWInFront_CheckedChanged);
			// 
			// radioButtonNWNotDraw
			// 
			this.radioButtonNWNotDraw.Location = new System.Drawing.Point(24, 88);
			this.radioButtonNWNotDraw.Name = "radioButtonNWNotDraw";
			this.radioButtonNWNotDraw.TabIndex = 2;
			this.radioButtonNWNotDraw.Text = "Do not draw";
			this.radioButtonNWNotDraw.CheckedChanged += new System.EventHandler(this.radioButtonNWNotDraw_CheckedChanged);
			// 
			// radioButtonNWBehind
			// 
			this.radioButtonNWBehind.Checked = true;
			this.radioButtonNWBehind.Location = new System.Drawing.Point(24, 40);
			this.radioButtonNWBehind.Name = "radioButtonNWBehind";
			this.radioButtonNWBehind.Size = new System.Drawing.Size(112, 24);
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
			this.panelPreview.Size = new System.Drawing.Size(528, 80);
			this.panelPreview.TabIndex = 2;
			this.panelPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPreview_Paint);
			// 
			// groupBox6
			// 
			this.groupBox6.Location = new System.Drawing.Point(24, 248);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(544, 104);
			this.groupBox6.TabIndex = 2;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Preview";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(352, 360);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(456, 360);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// UnitUsage
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(594, 391);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.panelPreview);
			this.Controls.Add(this.groupBoxNW);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox6);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(600, 416);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 416);
			this.Name = "UnitUsage";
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

		#region Implementation

		//inits the header styles;
		private void InitStyles()
		{
			// The top row starts near-aligned and the bottom row centered, matching the
			// constructor's alignment indices 0 and 1. Both rows center their text vertically.
			headerFormatTextTop = new StringFormat();
			headerFormatTextTop.Alignment = StringAlignment.Near;
			headerFormatTextTop.LineAlignment = StringAlignment.Center;

			headerFormatTextBottom = new StringFormat();
			headerFormatTextBottom.Alignment = StringAlignment.Center;
			headerFormatTextBottom.LineAlignment = StringAlignment.Center;

			// The screen header uses the system control color, and the printed header uses white.
			headerBrushBack = new SolidBrush(SystemColors.Control);
			pHeaderBrushBack = new SolidBrush(Color.White);

			headerPenLine = new Pen(Color.DarkGray);
			headerBrushText = new SolidBrush(Color.Black);
			headerFont = new Font("Arial",8);

			backBrush = new SolidBrush(Color.LightGray);
			backPen = new Pen(Color.Gray);
		}
		public DateTime retPDB()
		{
			return new DateTime(pDateBottom.Ticks);
		}
		/// <summary>
		/// Gets number of units between 2 dates
		/// </summary>
		public int GetDistanceInUnits(DateTime startDate, DateTime endDate)
		{
			// Counts the bottom units touched from startDate to endDate, inclusive. Start is
			// floored to midnight and end is set to 01:01:01, so whole-day subtraction still
			// counts the end day. Example in days: two equal dates give 0 days + 1 = 1.
			int distance = 0;
			DateTime StartDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
			DateTime EndDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, 1, 1, 1);
			switch (bottomUnitsIndex)
			{
				case 3: //days
					TimeSpan length = new TimeSpan(EndDate.Subtract(StartDate).Ticks);
					distance = length.Days + 1;
					break;
				case 2: //weeks
					int NWS = 0;
					if (mFile != null)
						NWS = mFile.ProjectHeader.WeekStartDay;
					// End is pushed forward to the next week start (1 to 7 days ahead; a date
					// already on a week start moves a full week), and start is pulled back to its
					// own week start. Example with Sunday starts: start and end on the same Sunday
					// put end 7 days on, the span is 7 days plus 01:01:01, and the result is 1.
					EndDate = EndDate.AddDays((((NWS - (int)EndDate.DayOfWeek - 7) % 7) + 7));
					StartDate = StartDate.AddDays(((NWS - (int)StartDate.DayOfWeek - 7) % 7));
					distance = EndDate.Subtract(StartDate).Days / 7;
					break;
				case 1: //months
					// Example: January 2024 to March 2024 gives 0*12 + 3 - 1 + 1 = 3.
					distance = ((EndDate.Year - StartDate.Year)*12 + EndDate.Month - StartDate.Month) + 1;
					break;
				case 0: //years
					distance = (EndDate.Year - StartDate.Year) + 1;
					break;
			}		
			return distance;
		}
		//gets if pDB is bigger than cDate in units
		public bool IsOver(DateTime compDate)
		{
			// Compares midnight of pDateBottom with compDate's exact ticks. A compDate later on
			// that same day therefore returns false.
			return (new DateTime(pDateBottom.Year, pDateBottom.Month, pDateBottom.Day,0,0,0).Ticks) > compDate.Ticks;
		}		
		private void SetDateTop()
		{
			try
			{
				int NWS = 0;
				if (mFile != null)
					NWS = mFile.ProjectHeader.WeekStartDay;
				switch (topUnitsIndex)		
				{
					case 3: //days
						hDateTop = new DateTime(hDateBottom.Ticks);
						break;
					case 2: //weeks	
						// The offset (NWS - dayOfWeek - 7) % 7 always lies in -6..0, because the
						// C# remainder keeps the sign of the dividend. Example: a Monday week
						// start (1) and a Sunday (0) give -6 % 7 = -6, moving back to Monday. A
						// date already on the start day gives -7 % 7 = 0.
						this.hDateTop = this.hDateBottom.AddDays((((NWS - Convert.ToInt32(this.hDateBottom.DayOfWeek) - 7)) % 7));
						break;
					case 1: //months
						this.hDateTop = this.hDateBottom.AddDays(-1*hDateBottom.Day + 1);
						break;
					case 0: //years
						this.hDateTop = this.hDateBottom.AddMonths(-1*this.hDateBottom.Month + 1);				
						this.hDateTop = this.hDateTop.AddDays(-1*this.hDateTop.Day + 1);
						break;
				}
				if (topUnitsIndex == 2)
				{
					// Starting from the 1st of hDateTop's month, moves to the first week-start
					// day, then counts week starts up to hDateTop. Example with Sunday starts: if
					// the 1st is a Sunday and hDateTop is Sunday the 15th, it counts the 1st, 8th
					// and 15th, so weekTop is 3.
					DateTime tD = hDateTop.AddDays(-1*hDateTop.Day + 1);
					while (Convert.ToInt32(tD.DayOfWeek) != NWS)
					{
						tD = tD.AddDays(1);
					}
					weekTop = 0;
					while (tD.Ticks <= hDateTop.Ticks)
					{
						weekTop++;
						tD = tD.AddDays(7);
					}
				}
			}
			catch (Exception unitE)
			{
				ErrorHandler.ShowError(Name, "SetDateTop", unitE);
			}
		}
		private void SetDateBottom()
		{
			try
			{
				int NWS = 0;
				if (mFile != null)
					NWS = mFile.ProjectHeader.WeekStartDay;
				switch (bottomUnitsIndex)
				{
					case 3: //days
						hDateBottom = new DateTime(hDate.Ticks);
						break;
					case 2: //weeks
						hDateBottom = hDate.AddDays((((NWS - Convert.ToInt32(this.hDate.DayOfWeek) - 7)) % 7));
						break;
					case 1: //months
						this.hDateBottom = hDate.AddDays(-1*hDate.Day + 1);
						break;
					case 0: //years
						this.hDateBottom = hDate.AddMonths(-1*hDate.Month + 1);		
						hDateBottom = hDateBottom.AddDays(-1*hDateBottom.Day + 1);
						break;
				}
				// Clears the time of day, so hDateBottom, and hDateTop derived from it, sit at
				// midnight.
				hDateBottom = new DateTime(hDateBottom.Year, hDateBottom.Month, hDateBottom.Day, 0, 0, 0);
			}
			catch (Exception unitE)
			{
				ErrorHandler.ShowError(Name, "SetDateBottom", unitE);
			}
		}
		/// <summary>
		/// Applies the same snapping and week count as SetDateTop to pDateBottom, writing pDateTop
		/// and pWeekTop. Call it after SetPDateBottom.
		/// </summary>
		public void SetPDateTop()
		{
			try
			{
				int NWS = 0;
				if (mFile != null)
					NWS = mFile.ProjectHeader.WeekStartDay;
				switch (topUnitsIndex)		
				{
					case 3: //days
						this.pDateTop = new DateTime(pDateBottom.Ticks);
						break;
					case 2: //weeks	
						this.pDateTop = pDateBottom.AddDays((((NWS - Convert.ToInt32(this.pDateBottom.DayOfWeek) - 7)) % 7));
						break;
					case 1: //months
						this.pDateTop = this.pDateBottom.AddDays(-1*pDateBottom.Day + 1);
						break;
					case 0: //years
						this.pDateTop = this.pDateBottom.AddMonths(-1*this.pDateBottom.Month + 1);				
						this.pDateTop = this.pDateTop.AddDays(-1*this.pDateTop.Day + 1);
						break;
				}
				if (topUnitsIndex == 2)
				{
					DateTime tD = pDateTop.AddDays(-1*pDateTop.Day + 1);
					while (Convert.ToInt32(tD.DayOfWeek) != NWS)
					{
						tD = tD.AddDays(1);
					}
					pWeekTop = 0;
					while (tD.Ticks <= pDateTop.Ticks)
					{
						pWeekTop++;
						tD = tD.AddDays(7);
					}
				}
			}
			catch (Exception unitE)
			{
				ErrorHandler.ShowError(Name, "SetPDsteTop", unitE);
			}
		}
		/// <summary>
		/// Snaps pDate the same way SetDateBottom snaps hDate, except that the time of day is not
		/// cleared, so pDateBottom keeps pDate's time.
		/// </summary>
		public void SetPDateBottom()
		{
			try
			{
				int NWS = 0;
				if (mFile != null)
					NWS = mFile.ProjectHeader.WeekStartDay;
				switch (bottomUnitsIndex)
				{
					case 3: //days
						pDateBottom = new DateTime(pDate.Ticks);
						break;
					case 2: //weeks
						pDateBottom = pDate.AddDays((((NWS - Convert.ToInt32(this.pDate.DayOfWeek) - 7)) % 7));
						break;
					case 1: //months
						this.pDateBottom = pDate.AddDays(-1*pDate.Day + 1);
						break;
					case 0: //years
						this.pDateBottom = pDate.AddMonths(-1*pDate.Month + 1);		
						this.pDateBottom = pDateBottom.AddDays(-1*pDateBottom.Day + 1);
						break;
				}
			}
			catch (Exception unitE)
			{
				ErrorHandler.ShowError(Name, "SetPDateBottom", unitE);
			}
		}
		/// <summary>
		/// Without a project file, Saturday and Sunday are non-working. With one, the project
		/// calendar decides. If the check throws, it is reported and the day counts as working.
		/// </summary>
		private bool NonWorkingDay(DateTime dayNW)
		{
			bool result = false;
			try
			{
				if (mFile == null)
				{
					result = (dayNW.DayOfWeek.ToString() == "Sunday" || dayNW.DayOfWeek.ToString() == "Saturday");
				}
				else
				{
					result = !mFile.GetProjectCalendar().isWorkingDate(dayNW);
				}
			}
			catch (Exception unitE)
			{
				ErrorHandler.ShowError(Name, "NonWorkingDay", unitE);
			}
			return result; 
		}
		/// <summary>
		/// Moves the start date by step bottom units through the hDate setter, which re-snaps both
		/// tier dates. Example: step -2 in weeks moves 14 days back. A step of zero returns without
		/// touching anything.
		/// </summary>
		public void ChangeDate(int step)
		{
			try
			{
				if (step == 0)
					return;
				switch (bottomUnitsIndex)
				{
					case 3: //days
						this.hDate = hDate.AddDays(step);
						break;
					case 2: //weeks
						this.hDate = hDate.AddDays(7*step);
						break;
					case 1: //months
						this.hDate = hDate.AddMonths(step);
						break;
					case 0: //years
						this.hDate = hDate.AddYears(step);
						break;
				}
			}
			catch  (Exception unitE)
			{
				ErrorHandler.ShowError(Name, "ChangeDate", unitE);
			}
		}
		/// <summary>
		/// Advances pDateBottom by the number of whole bottom cells that fit in pWidth. Example:
		/// pWidth 1000 with width 75 gives 13, which is 13 days in days mode. pDateTop is not
		/// updated here.
		/// </summary>
		public void AddPDateBottom(int pWidth)
		{
			try
			{
				int addStep = pWidth / width;
				switch (bottomUnitsIndex)
				{
					case 3: //days
						this.pDateBottom = pDateBottom.AddDays(addStep);
						break;
					case 2: //weeks
						this.pDateBottom = pDateBottom.AddDays(7*addStep);
						break;
					case 1: //months
						this.pDateBottom = pDateBottom.AddMonths(addStep);
						break;
					case 0: //years
						this.pDateBottom = pDateBottom.AddYears(addStep);
						break;
				}
			}
			catch (Exception unitE)
			{
				ErrorHandler.ShowError(Name, "AddPDateBottom", unitE);
			}
		}
		/// <summary>
		/// Converts a date span to a pixel offset at the bottom-tier scale. With a project file,
		/// the calendar's full distance is used. Otherwise elapsed ticks become fractional days
		/// (10,000,000 ticks per second). Months and years use fixed lengths of 30 and 365 days.
		/// Example: 10 days in week mode with width 100 gives 10/7*100 = 142 pixels.
		/// </summary>
		public int GetDistance(DateTime startDateP, DateTime endDateP)
		{
			if (startDateP.Ticks == endDateP.Ticks)
				return 0;
			int distance = 0;
			double delta = 0.0;
			try
			{
				if (mFile != null)
				{
					delta = mFile.GetProjectCalendar().getFullDistance(startDateP, endDateP);
				}
				else
				{
					delta = endDateP.Ticks - startDateP.Ticks;
					// convert ticks to days
					delta /= (10000000L*60*60*24);
				}
				switch (bottomUnitsIndex)
				{
					case 3: //days
						distance = (int)(delta*width);
						break;
					case 2: //weeks
						delta /= 7;
						distance = (int)(delta*width);
						break;
					case 1: //months
						delta /= 30;
						distance = (int)(delta*width);
						break;
					case 0: //years
						delta /= 365;
						distance = (int)(delta*width);
						break;
				}
			}	
			catch (Exception unitE)
			{
				ErrorHandler.ShowError(Name, "GetDistance", unitE);
			}
			return distance;
		}
		/// <summary>
		/// Computes a calendar-exact pixel span in whole bottom units. DrawHeader uses it to start
		/// the top row left of the header, so the top cell that began before the bottom start lines
		/// up. Example: months over days, with hDateTop on January 1 and hDateBottom on January 10,
		/// gives 9*width. Weeks truncate days*width/7, and an index outside 0..3 gives 0.
		/// </summary>
		public int GetDistanceTop(DateTime startDateP, DateTime endDateP)
		{
			if (startDateP.Ticks == endDateP.Ticks)
				return 0;
			switch (bottomUnitsIndex)
			{
				case 3: //days
					TimeSpan length = new TimeSpan(endDateP.Subtract(startDateP).Ticks);
					return length.Days*width;
				case 2: //weeks
					return (endDateP.Subtract(startDateP).Days*width / 7);
				case 1: //months
					return ((endDateP.Year - startDateP.Year)*12 + (endDateP.Month - startDateP.Month))*width;
				case 0: //years
					return (endDateP.Year - startDateP.Year)*width;
			}
			return 0;
		}

		/// <summary>
		/// Draws the bottom row first, advancing dTO one unit per cell. It then draws top cells
		/// from the top date until they reach where the bottom row stopped. On screen it adds one
		/// extra bottom cell to cover a partial cell at the right edge; when printing it draws only
		/// whole cells.
		/// </summary>
		public void DrawHeader(Graphics g, DateTime hStartDate, Point dStart, 
								 int hWidth, int hHeight, bool IsPrinting, bool peakUnits)
		{
			try
			{
				DateTime dTO;
				SolidBrush cB;
				int rBC;
				if (IsPrinting)
				{
					dTO = new DateTime(this.pDateBottom.Ticks);
					cB = this.pHeaderBrushBack;
					rBC = hWidth/this.width;
				}
				else
				{
					dTO = new DateTime(this.hDateBottom.Ticks);
					cB = this.headerBrushBack;
					rBC = hWidth/this.width + 1;
				}
				int x = dStart.X;
				int y = dStart.Y;
				int indSep;
				indSep = Convert.ToInt32(separatorLine);
				int indTop = Convert.ToInt32(topLine);
				int indBottom = Convert.ToInt32(bottomLine);
				string s;
				RectangleF r = new RectangleF();
				RectangleF r1 = new RectangleF();
				int mon = dTO.Month;
				// The upper band is one pixel shorter when the separator is on, leaving room for
				// the separator line at y + heights[1] - 1. The lower band always leaves its last
				// pixel for the border line.
				g.FillRectangle(cB, x, y, hWidth, heights[1] - indSep);
				g.FillRectangle(cB, x, y + heights[1], hWidth, heights[1] - 1);
				if (separatorLine)
					g.DrawLine(headerPenLine, x, y + heights[1] - 1, x + hWidth,y + heights[1] - 1);
				g.DrawLine(headerPenLine, x, y + heights[2] - 1, x + hWidth,y + heights[2] - 1);
				// Shifts the top row left of x by the width of the part of the first top unit that
				// lies before the bottom start.
				if (IsPrinting)
					r.X = (x - GetDistanceTop(pDateTop, pDateBottom));
				else
					r.X = (x - GetDistanceTop(hDateTop, hDateBottom));
				r.Y = y;
				r.Height = heights[1]-1;
				r.Width = width;
				r1.X = x;
				r1.Y = y + heights[1];
				r1.Height = heights[1]-1;
				r1.Width = width;
				int numFormat = Global.app.OptionsViewDate.Order;
				string separator = Global.app.OptionsViewDate.Separator;
				for (int i=0; i<rBC; i++)
				{
					switch (bottomUnitsIndex)
					{
						case 3 : //days
							// A pattern of five or more d's gives the full day name, and only its
							// first character is shown, uppercased, for example "M".
							s = dTO.ToString("ddddd").ToUpper()[0].ToString();
							dTO = dTO.AddDays(1); 
							break;
						case 2 : //weeks
							// Every order case yields month, separator, day, for example "03/14"
							// when the separator is "/".
							string day = dTO.ToString("dd");
							string month = dTO.ToString("MM");
							switch (numFormat)
							{
								case 0:
									s = month + separator + day;
									break;
								case 1:
									s = month + separator + day;
									break;
								case 2:
									s = month + separator + day;
									break;
								case 3:
									s = month + separator + day;
									break;
								case 4:
									s = month + separator + day;
									break;
								default:
									s = month + separator + day;
									break;
							
							}
							dTO = dTO.AddDays(7); 
							break;
						case 1 : //months
							s = dTO.ToString("MMM");
							dTO = dTO.AddMonths(1); 
							break;
						case 0 : //years						
							s = "'" + dTO.ToString("yy");
							dTO = dTO.AddYears(1); 
							break;
						default : //none					
							s = "";
							break;
					}
					g.DrawString(s, headerFont, headerBrushText, r1, headerFormatTextBottom);
					r1.X += width;
					if (bottomLine)
						g.DrawLine(headerPenLine, r1.X, r1.Y, r1.X, r1.Y + heights[1] - 1);
				}
				DateTime tDT;
				int tW;
				if (IsPrinting)
				{
					tDT = new DateTime(this.pDateTop.Ticks);
					tW = this.pWeekTop;
				}
				else
				{
					tDT = new DateTime(this.hDateTop.Ticks);
					tW = this.weekTop;
				}
				int tMon = tDT.Month;
				DateTime temp;
				int temp1 = 0;
				TimeSpan tSpan;
				string dayOfWeek, d, month1;
				string month2;
				string year;
				string resultBack;
				// Each top cell's width, temp1, is the number of bottom cells it spans times
				// width. Because the top tier is never finer than the bottom, every top unit has a
				// branch that assigns temp1 for the current bottom unit.
				while (tDT.Ticks < dTO.Ticks)
				{
					switch (topUnitsIndex)
					{
						case 3 : //day
							dayOfWeek = tDT.ToString("ddd") + ", ";
							string day = tDT.ToString("dd");
							string month = tDT.ToString("MMM");
							switch (numFormat)
							{
								case 0:
									dayOfWeek += month + " " + day;
									break;
								case 1:
									dayOfWeek += day + " " + month;;
									break;
								case 2:
									dayOfWeek += day + " " + month;
									break;
								case 3:
									dayOfWeek += month + " " + day;
									break;
								case 4:
									dayOfWeek += month + " " + day;
									break;
								default:
									dayOfWeek += day + " " + month;
									break;
							}
							s = dayOfWeek;
							if (bottomUnitsIndex == 3)
								temp1 = width;
							tDT = tDT.AddDays(1);
							break;
						case 2 : //week
							// d carries a trailing comma. Orders 3 and 4 put d last, and the check
							// below strips that comma, for example "Mar '24 14," becomes "Mar '24
							// 14".
							d = tDT.ToString("dd") + ",";
							month1 = tDT.ToString("MMM");
							month2 = "'" + tDT.ToString("yy");
							resultBack = "";
							switch (numFormat)
							{
								case 0:
									resultBack = month1 + " " + d + " " + month2;
									break;
								case 1:
									resultBack = d + " " + month1 + " " + month2;
									break;
								case 2:
									resultBack = d + " " + month2 + " " + month1;
									break;
								case 3:
									resultBack = month1 + " " + month2 + " " + d;
									break;
								case 4:
									resultBack = month2 + " " + month1 + " " + d;
									break;
								case 5:
									resultBack = month2 + " " + d + " " + month1;
									break;
							}
							if (resultBack[resultBack.Length - 1] == ',')
								resultBack = resultBack.Substring(0, resultBack.Length - 1);
							s = resultBack;
							tDT = tDT.AddDays(7);	
							// tW counts weeks within the month and resets to 1 when the next week
							// falls in a new month.
							tW++;
							if (tMon != tDT.Month)
							{
								tMon = tDT.Month;
								tW = 1;
							}
							if (bottomUnitsIndex == 3)
								temp1 = width*7;
							if (bottomUnitsIndex == 2)
								temp1 = width;
							break;
						case 1 : //month
							month1 = tDT.ToString("MMM");
							year = tDT.ToString("yyyy");
							switch (numFormat)
							{
								case 0:
									resultBack = month1 + ", " + year;
									break;
								case 1:
									resultBack = month1 + ", " + year;
									break;
								case 2:
									resultBack = year + ", " + month1;
									break;
								case 3:
									resultBack = month1 + ", " + year;
									break;
								case 4:
									resultBack = year + ", " + month1;
									break;
								default:
									resultBack = year + ", " + month1;
									break;

							}
							s = resultBack;
							temp = tDT.AddMonths(1);
							// The span is the real length of the month. Example: February 2024
							// over a days bottom tier with width 50 is 29*50 = 1450 pixels, and
							// over a weeks bottom tier it is 29*50/7 = 207.
							tSpan = new TimeSpan(temp.Subtract(tDT).Ticks);
							if (bottomUnitsIndex == 3)
								temp1 = width*tSpan.Days;
							if (bottomUnitsIndex == 2)
								temp1 = width*tSpan.Days/7;
							if (bottomUnitsIndex == 1)
								temp1 = width;
							tDT = temp;
							break;
						case 0 : //year
							s = tDT.ToString("yyyy");
							temp = tDT.AddYears(1);
							tSpan = new TimeSpan(temp.Subtract(tDT).Ticks);
							if (bottomUnitsIndex == 3)
								temp1 = width*tSpan.Days;
							if (bottomUnitsIndex == 2)
								temp1 = width*tSpan.Days/7;
							if (bottomUnitsIndex == 1)
								temp1 = width*12;
							if (bottomUnitsIndex == 0)
								temp1 = width;
							tDT = temp;
							break;

						default : //none
							s = "";
							break;
					}
					// r holds the running x of the top row. Each label is drawn across its full
					// span, and the tick line goes at the span's right edge.
					r.Width = temp1;
					g.DrawString(s, headerFont, headerBrushText, r, headerFormatTextTop);
					r.X += temp1;
					if (topLine)
						g.DrawLine(headerPenLine, r.X, r.Y, r.X, r.Y + heights[1] - 1);
				}
			}
			catch (Exception unitE)
			{
				ErrorHandler.ShowError(Name, "DrawHeader", unitE);
			}
		}
		/// <summary>
		/// Paints grid cells below the header, and only when the bottom tier is days: one column
		/// per day and one row per height step. With a collection, rows start at index vScroll and
		/// stop at the collection's end. Hidden rows are skipped in place, then painted as extra
		/// cells after the visible ones. Without a collection, as in the preview, hBC rows are
		/// painted.
		/// </summary>
		public void DrawBackground(Graphics g, DateTime hStartDate, Point dStart,
									 int hWidth, int hHeight, int vScroll, 
									 TaskUsageInfoCollection tuInfoCol, bool IsPrinting)
		{
			try
			{
				if (bottomUnitsIndex == 3)
				{
					DateTime dTO;
					if (IsPrinting)
						dTO = new DateTime(this.pDateBottom.Ticks);
					else
						dTO = new DateTime(this.hDateBottom.Ticks);
					int rBC = hWidth/this.width + 1;
					int hBC = hHeight/(int)this.height + 1;
					RectangleF r = new RectangleF();

					int x = dStart.X;
					int y;
					if (IsPrinting)
						y = dStart.Y + heights[2];
					else
						y = dStart.Y + heights[2]; 
					r.X = x;
					r.Y = y;
					r.Height = (int)this.height;
					r.Width = this.width;
					// These brushes come from the shared Brushes set and are only cast, not
					// created here.
					SolidBrush brushWhite = (SolidBrush)Brushes.WhiteSmoke;
					SolidBrush brushYellow = (SolidBrush)Brushes.LightYellow;
					SolidBrush backBrush2 = (SolidBrush)Brushes.White;
					SolidBrush currentBrush;
					Pen lightPen = new Pen(Brushes.Silver, 1);
					for (int i=0; i<rBC; i++)
					{
						if (NonWorkingDay(dTO))
							currentBrush = brushWhite;
						else
							currentBrush = brushYellow;
						int normiCount = 0;
						int kolWidth = 0;
						int j=0;
						while (normiCount<hBC)
						{
							if (tuInfoCol != null)
							{
								if (vScroll + j >= tuInfoCol.Count)
									break;
								if (tuInfoCol[vScroll+j].isVisible == false)
								{
									kolWidth ++;
								}
								else
								{
									if (tuInfoCol != null)
										if (!(currentBrush == brushWhite))
											if (vScroll + j < tuInfoCol.Count)
											{
												if (tuInfoCol[vScroll+j].isResource)
													currentBrush = backBrush2;
												else
													currentBrush = brushYellow;
											}
									g.FillRectangle(currentBrush, r);
									g.DrawRectangle(lightPen, r.X, r.Y, r.Width, r.Height);
									r.Y += (float)this.height;
									normiCount++;
								}
							}
							else
							{
								g.FillRectangle(currentBrush, r);
								g.DrawRectangle(lightPen, r.X, r.Y, r.Width, r.Height);
								r.Y += (float)this.height;
								normiCount++;
							}
							j++;
						}
						// Paints one cell for each hidden row skipped above, continuing down from
						// the last visible row.
						if (kolWidth > 0)
							for (int q=0; q < kolWidth; q++)
							{
								if (tuInfoCol != null)
									if (!(currentBrush == brushWhite))
										currentBrush = brushYellow;
								g.FillRectangle(currentBrush, r);
								g.DrawRectangle(lightPen, r.X, r.Y, r.Width, r.Height);
								r.Y += (float)this.height;
							}
						// Moves to the next day's column and back to the top row of the grid.
						dTO = dTO.AddDays(1);
						r.X += this.width;
						r.Y = y;
					}
				}
			}
			catch (Exception unitE)
			{
				ErrorHandler.ShowError(Name, "DrawBackground", unitE);
			}
		}
		public void DrawWhiteBackground(Graphics g)
		{
			try
			{
				// Starts at y = 34, which equals heights[2] at the default row height, and uses
				// the clip bounds' width and height.
				g.FillRectangle(this.backWhiteBrush,0,34,(int)g.VisibleClipBounds.Width,(int)g.VisibleClipBounds.Height);
			}
			catch (Exception unitE)
			{
				ErrorHandler.ShowError(Name, "DrawWhiteBackground", unitE);
			}
		}
		#endregion

		private void Unit_Load(object sender, System.EventArgs e)
		{
			// These writes happen while inDialog is still false, so the handlers ignore them. The
			// settings are then snapshotted for Cancel, and the handlers are enabled last.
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
			nwDrawBehind_s = nwDrawBehind;
			nwDrawInFront_s = nwDrawInFront;
			nwNotDraw_s = nwNotDraw;
			separatorLine_s = separatorLine;
			nwColor_s = nwColor;
			inDialog = true;
			okExit = false;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The designer gives OK an OK dialog result. This flag tells Unit_Closed to keep the
			// edits.
			okExit = true;
		}

		/// <summary>
		/// Cancel, Escape and the close box all leave okExit false, so Unit_Closed restores the
		/// snapshot.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
		}

		private void panelPreview_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Paints from the panel origin using the screen dates. The non-working grid goes under
			// the header in "behind" mode, over it in "in front" mode, and is skipped in "do not
			// draw" mode.
			if (nwDrawBehind)
				DrawBackground(e.Graphics, hDate, hPoint, (int)e.Graphics.VisibleClipBounds.Width, (int)e.Graphics.VisibleClipBounds.Height, 0, null, false);
			DrawHeader(e.Graphics, hDate, hPoint, (int)e.Graphics.VisibleClipBounds.Width, (int)e.Graphics.VisibleClipBounds.Height, false, false);
			if (nwDrawInFront)
				DrawBackground(e.Graphics, hDate, hPoint, (int)e.Graphics.VisibleClipBounds.Width, (int)e.Graphics.VisibleClipBounds.Height, 0, null, false);
		}

		private void comboBoxUnitsTop_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A rejected value resets the combo, which re-enters this handler, and unitsException
			// swallows that event. An accepted change updates the width and dates, then repaints
			// the preview.
			if (unitsException)
			{
				unitsException = false;
				return;
			}
			if (inDialog)
			{
				topUnitsIndex = ((ComboBox)sender).SelectedIndex;
				panelPreview.Refresh();
			}
		}

		private void comboBoxAlignTop_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (inDialog)
			{
				topAlignIndex = ((ComboBox)sender).SelectedIndex;
				panelPreview.Refresh();
			}
		}

		private void checkBoxLinesTop_CheckedChanged(object sender, System.EventArgs e)
		{
			if (inDialog)
			{
				topLine = ((CheckBox)sender).Checked;
				panelPreview.Refresh();
			}
		}

		private void comboBoxUnitsBottom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (unitsException)
			{
				unitsException = false;
				return;
			}
			if (inDialog)
			{
				bottomUnitsIndex = ((ComboBox)sender).SelectedIndex;
				panelPreview.Refresh();
			}
		}

		private void comboBoxAlignBottom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (inDialog)
			{
				bottomAlignIndex = ((ComboBox)sender).SelectedIndex;
				panelPreview.Refresh();
			}
		}

		private void checkBoxLinesBottom_CheckedChanged(object sender, System.EventArgs e)
		{
			if (inDialog)
			{
				bottomLine = ((CheckBox)sender).Checked;
				panelPreview.Refresh();
			}
		}

		private void comboBoxSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (inDialog)
			{
				sizeIndex = ((ComboBox)sender).SelectedIndex;
				panelPreview.Refresh();
			}
		}

		private void checkBoxSeparator_CheckedChanged(object sender, System.EventArgs e)
		{
			if (inDialog)
			{
				separatorLine = ((CheckBox)sender).Checked;
				panelPreview.Refresh();
			}
		}

		/// <summary>
		/// A radio button raises CheckedChanged both when it gains and when it loses the check, so
		/// the three non-working flags follow their buttons.
		/// </summary>
		private void radioButtonNWBehind_CheckedChanged(object sender, System.EventArgs e)
		{
			if (inDialog)
			{
				nwDrawBehind = ((RadioButton)sender).Checked;
				panelPreview.Refresh();
			}
		}

		private void radioButtonNWInFront_CheckedChanged(object sender, System.EventArgs e)
		{
			if (inDialog)
			{
				nwDrawInFront = ((RadioButton)sender).Checked;
				panelPreview.Refresh();
			}
		}

		private void radioButtonNWNotDraw_CheckedChanged(object sender, System.EventArgs e)
		{
			if (inDialog)
			{
				nwNotDraw = ((RadioButton)sender).Checked;
				panelPreview.Refresh();
			}
		}

		private void comboBoxNWColor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (inDialog)
			{
				nwColor = ((ComboBox)sender).SelectedIndex;
				panelPreview.Refresh();
			}
		}

		private void Unit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Turning the handlers off here keeps any later control events from writing settings.
			inDialog = false;
		}

		private void Unit_Closed(object sender, System.EventArgs e)
		{
			// Writes the snapshot back through the property setters, so width, scale, alignment
			// formats, brush color and both tier dates are recomputed.
			if (!okExit)
			{
				topUnitsIndex = topUnitsIndex_s;
				bottomUnitsIndex = bottomUnitsIndex_s;
				topAlignIndex = topAlignIndex_s;
				bottomAlignIndex = bottomAlignIndex_s;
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
	}
}
