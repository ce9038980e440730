/*
 * Edits a view's gridline settings through a working table of ints that stays apart from the view
 * until OK. The constructor loads m_values from m_view.GGridlines, one row per line kind in list
 * order, then shows row 0. Choosing a list row loads that row into the type, colour and interval
 * controls, and each control's change handler writes its value straight back into the current row.
 * Only buttonOK_Click copies the table back into GGridlines and, on a Gantt chart screen, repaints
 * it. The colour and type combo boxes are owner-drawn with colour swatches and line previews.
 */
namespace Velvario.HPV_Solo.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using Velvario.HPV7.Mpp;
	using Velvario.HPV_Solo.Utils;
	
	/// <summary>
	/// Dialog for the gridlines of one ViewData; the selected index of lstItems is the row used by
	/// every read and write of m_values.
	/// </summary>
	public class GridlinesForm : Form
	{
		/// <summary>
		/// Pairs a display name with the colour it draws; a colour value stored in a gridline is an
		/// index into ColorItems.
		/// </summary>
		public struct ColorItem
		{
			public string ColorName;
			public Color Color;
			
			public ColorItem(string mColorName, Color mColor)
			{
				this.ColorName	= mColorName;
				this.Color		= mColor;
			}
		}
		
		#region Construction

		/// <summary>
		/// The order matters: the colour combos are filled before any SelectedIndex is set on them,
		/// and m_view and m_values must exist before SetObjectToArray and before the list selection
		/// reaches the handlers that read and write m_values.
		/// </summary>
		public GridlinesForm(ViewData _view) : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InitLayoutPanel();

			m_view		= _view;
			// Rows follow lstItems order, from 0 Gantt Rows to 13 Top Tier Column; columns are 0
			// Type, 1 Color, 2 SInterval, 3 SType, 4 SColor.
			m_values	= Array.CreateInstance(typeof(int), 14, 5);

			SetObjectToArray();
			
			// SetLanguage runs before the list selection so the text match in
			// lstItems_SelectedIndexChanged sees the final item texts.
			SetLanguage(false);
			lstItems.SelectedIndex = 0;
			// Called directly so the controls are loaded with row 0 as part of construction.
			lstItems_SelectedIndexChanged(null, null);
		}

		#endregion

		#region Overrides

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		private void InitializeComponent()
		{
			this.lstItems = new System.Windows.Forms.ListBox();
			this.cboType = new System.Windows.Forms.ComboBox();
			this.cboColor = new System.Windows.Forms.ComboBox();
			this.lblType = new System.Windows.Forms.Label();
			this.lblColor = new System.Windows.Forms.Label();
			this.fraNormal = new System.Windows.Forms.GroupBox();
			this.fraList = new System.Windows.Forms.GroupBox();
			this.fraSInterval = new System.Windows.Forms.GroupBox();
			this.txtSInterval = new System.Windows.Forms.NumericUpDown();
			this.rboSIntervalOther = new System.Windows.Forms.RadioButton();
			this.rboSInterval4 = new System.Windows.Forms.RadioButton();
			this.rboSInterval3 = new System.Windows.Forms.RadioButton();
			this.rboSInterval2 = new System.Windows.Forms.RadioButton();
			this.rboSInterval1 = new System.Windows.Forms.RadioButton();
			this.rboSInterval0 = new System.Windows.Forms.RadioButton();
			this.cboSColor = new System.Windows.Forms.ComboBox();
			this.lblSType = new System.Windows.Forms.Label();
			this.lblSColor = new System.Windows.Forms.Label();
			this.cboSType = new System.Windows.Forms.ComboBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.fraNormal.SuspendLayout();
			this.fraList.SuspendLayout();
			this.fraSInterval.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtSInterval)).BeginInit();
			this.SuspendLayout();
			// 
			// lstItems
			// 
			this.lstItems.Items.AddRange(new object[] {
            "Gantt Rows",
            "Bar Rows",
            "Middle Tier Column",
            "Bottom Tier Column",
            "Current Date",
            "Sheet Rows",
            "Sheet Columns",
            "Title Vertical",
            "Title Horizontal",
            "Page Breaks",
            "Project Start",
            "Project Finish",
            "Status Date",
            "Top Tier Column"});
			this.lstItems.Location = new System.Drawing.Point(8, 16);
			this.lstItems.Name = "lstItems";
			this.lstItems.Size = new System.Drawing.Size(136, 160);
			this.lstItems.TabIndex = 0;
			this.lstItems.SelectedIndexChanged += new System.EventHandler(this.lstItems_SelectedIndexChanged);
			// 
			// cboType
			// 
			this.cboType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboType.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4"});
			this.cboType.Location = new System.Drawing.Point(56, 16);
			this.cboType.Name = "cboType";
			this.cboType.Size = new System.Drawing.Size(96, 21);
			this.cboType.TabIndex = 0;
			this.cboType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
			this.cboType.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboType_DrawItem);
			// 
			// cboColor
			// 
			this.cboColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cboColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboColor.Location = new System.Drawing.Point(208, 16);
			this.cboColor.Name = "cboColor";
			this.cboColor.Size = new System.Drawing.Size(104, 21);
			this.cboColor.TabIndex = 1;
			this.cboColor.SelectedIndexChanged += new System.EventHandler(this.cboColor_SelectedIndexChanged);
			this.cboColor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboColor_DrawItem);
			// 
			// lblType
			// 
			this.lblType.Location = new System.Drawing.Point(8, 16);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(40, 16);
			this.lblType.TabIndex = 3;
			this.lblType.Text = "&Type:";
			this.lblType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblColor
			// 
			this.lblColor.Location = new System.Drawing.Point(160, 16);
			this.lblColor.Name = "lblColor";
			this.lblColor.Size = new System.Drawing.Size(56, 16);
			this.lblColor.TabIndex = 4;
			this.lblColor.Text = "&Color:";
			this.lblColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fraNormal
			// 
			this.fraNormal.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.cboColor,
            this.lblType,
            this.lblColor,
            this.cboType});
			this.fraNormal.Location = new System.Drawing.Point(168, 8);
			this.fraNormal.Name = "fraNormal";
			this.fraNormal.Size = new System.Drawing.Size(320, 48);
			this.fraNormal.TabIndex = 1;
			this.fraNormal.TabStop = false;
			this.fraNormal.Text = "Normal";
			// 
			// fraList
			// 
			this.fraList.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lstItems});
			this.fraList.Location = new System.Drawing.Point(8, 8);
			this.fraList.Name = "fraList";
			this.fraList.Size = new System.Drawing.Size(152, 184);
			this.fraList.TabIndex = 0;
			this.fraList.TabStop = false;
			this.fraList.Text = "&Line to change:";
			// 
			// fraSInterval
			// 
			this.fraSInterval.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.txtSInterval,
            this.rboSIntervalOther,
            this.rboSInterval4,
            this.rboSInterval3,
            this.rboSInterval2,
            this.rboSInterval1,
            this.rboSInterval0,
            this.cboSColor,
            this.lblSType,
            this.lblSColor,
            this.cboSType});
			this.fraSInterval.Location = new System.Drawing.Point(168, 64);
			this.fraSInterval.Name = "fraSInterval";
			this.fraSInterval.Size = new System.Drawing.Size(320, 96);
			this.fraSInterval.TabIndex = 2;
			this.fraSInterval.TabStop = false;
			this.fraSInterval.Text = "At interval";
			// 
			// txtSInterval
			// 
			this.txtSInterval.Location = new System.Drawing.Point(256, 24);
			this.txtSInterval.Name = "txtSInterval";
			this.txtSInterval.Size = new System.Drawing.Size(56, 20);
			this.txtSInterval.TabIndex = 6;
			this.txtSInterval.LostFocus += new System.EventHandler(this.txtSInterval_ValueChanged);
			this.txtSInterval.ValueChanged += new System.EventHandler(this.txtSInterval_ValueChanged);
			// 
			// rboSIntervalOther
			// 
			this.rboSIntervalOther.Location = new System.Drawing.Point(192, 26);
			this.rboSIntervalOther.Name = "rboSIntervalOther";
			this.rboSIntervalOther.Size = new System.Drawing.Size(80, 16);
			this.rboSIntervalOther.TabIndex = 5;
			this.rboSIntervalOther.Text = "&Other:";
			this.rboSIntervalOther.CheckedChanged += new System.EventHandler(this.rboSIntervalOther_CheckedChanged);
			// 
			// rboSInterval4
			// 
			this.rboSInterval4.Location = new System.Drawing.Point(160, 26);
			this.rboSInterval4.Name = "rboSInterval4";
			this.rboSInterval4.Size = new System.Drawing.Size(32, 16);
			this.rboSInterval4.TabIndex = 4;
			this.rboSInterval4.Text = "&4";
			this.rboSInterval4.CheckedChanged += new System.EventHandler(this.rboSInterval4_CheckedChanged);
			// 
			// rboSInterval3
			// 
			this.rboSInterval3.Location = new System.Drawing.Point(128, 26);
			this.rboSInterval3.Name = "rboSInterval3";
			this.rboSInterval3.Size = new System.Drawing.Size(32, 16);
			this.rboSInterval3.TabIndex = 3;
			this.rboSInterval3.Text = "&3";
			this.rboSInterval3.CheckedChanged += new System.EventHandler(this.rboSInterval3_CheckedChanged);
			// 
			// rboSInterval2
			// 
			this.rboSInterval2.Location = new System.Drawing.Point(96, 26);
			this.rboSInterval2.Name = "rboSInterval2";
			this.rboSInterval2.Size = new System.Drawing.Size(32, 16);
			this.rboSInterval2.TabIndex = 2;
			this.rboSInterval2.Text = "&2";
			this.rboSInterval2.CheckedChanged += new System.EventHandler(this.rboSInterval2_CheckedChanged);
			// 
			// rboSInterval1
			// 
			this.rboSInterval1.Location = new System.Drawing.Point(64, 26);
			this.rboSInterval1.Name = "rboSInterval1";
			this.rboSInterval1.Size = new System.Drawing.Size(32, 16);
			this.rboSInterval1.TabIndex = 1;
			this.rboSInterval1.Text = "&1";
			this.rboSInterval1.CheckedChanged += new System.EventHandler(this.rboSInterval1_CheckedChanged);
			// 
			// rboSInterval0
			// 
			this.rboSInterval0.Location = new System.Drawing.Point(8, 26);
			this.rboSInterval0.Name = "rboSInterval0";
			this.rboSInterval0.Size = new System.Drawing.Size(56, 16);
			this.rboSInterval0.TabIndex = 0;
			this.rboSInterval0.Text = "&None";
			this.rboSInterval0.CheckedChanged += new System.EventHandler(this.rboSInterval0_CheckedChanged);
			// 
			// cboSColor
			// 
			this.cboSColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cboSColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSColor.Location = new System.Drawing.Point(208, 64);
			this.cboSColor.Name = "cboSColor";
			this.cboSColor.Size = new System.Drawing.Size(104, 21);
			this.cboSColor.TabIndex = 8;
			this.cboSColor.SelectedIndexChanged += new System.EventHandler(this.cboSColor_SelectedIndexChanged);
			this.cboSColor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboSColor_DrawItem);
			// 
			// lblSType
			// 
			this.lblSType.Location = new System.Drawing.Point(8, 64);
			this.lblSType.Name = "lblSType";
			this.lblSType.Size = new System.Drawing.Size(40, 16);
			this.lblSType.TabIndex = 3;
			this.lblSType.Text = "&Type:";
			this.lblSType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSColor
			// 
			this.lblSColor.Location = new System.Drawing.Point(160, 64);
			this.lblSColor.Name = "lblSColor";
			this.lblSColor.Size = new System.Drawing.Size(56, 16);
			this.lblSColor.TabIndex = 4;
			this.lblSColor.Text = "&Color:";
			this.lblSColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboSType
			// 
			this.cboSType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cboSType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSType.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4"});
			this.cboSType.Location = new System.Drawing.Point(56, 64);
			this.cboSType.Name = "cboSType";
			this.cboSType.Size = new System.Drawing.Size(96, 21);
			this.cboSType.TabIndex = 7;
			this.cboSType.SelectedIndexChanged += new System.EventHandler(this.cboSType_SelectedIndexChanged);
			this.cboSType.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboSType_DrawItem);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonCancel.Location = new System.Drawing.Point(400, 168);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(320, 168);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// GridlinesForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(490, 198);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.buttonOK,
            this.buttonCancel,
            this.fraSInterval,
            this.fraList,
            this.fraNormal});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GridlinesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Gridlines";
			this.fraNormal.ResumeLayout(false);
			this.fraList.ResumeLayout(false);
			this.fraSInterval.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtSInterval)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Closing the dialog any other way leaves GGridlines untouched, since no other path calls
		/// SetArrayToObject.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			SetArrayToObject();
			// Only on a Gantt chart screen is the active view repainted: its grid is invalidated
			// and its Gantt control refreshed at once.
			if ( m_view.ScreenType == ScreenTypes.SGanttChart )
			{
				((Screens.Gantt_Chart.SGanttChart)Global.app.activeView).gridControl.Invalidate();
				((Screens.Gantt_Chart.SGanttChart)Global.app.activeView).ganttControl.Refresh();
			}
		}

		/// <summary>
		/// Loads the newly selected row into the controls. The branch is found by comparing the
		/// shown text with the dictionary entry, so each list item must hold exactly that
		/// dictionary text; the row passed on is the list index itself.
		/// </summary>
		private void lstItems_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sValue;
			
			// Re-enabled on every selection because the Page Breaks and Top Tier Column branches
			// disable them.
			cboColor.Enabled	= true;
			cboType.Enabled		= true;

			sValue		= lstItems.SelectedItem.ToString();
			if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_GanttRows"].ToString() )
				SetValuesToArray(m_view.GGridlines.GanttRows, lstItems.SelectedIndex);
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_BarRows"].ToString() )
				SetValuesToArray(m_view.GGridlines.BarRows, lstItems.SelectedIndex);
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_MiddleTierColumn"].ToString() )
				SetValuesToArray(m_view.GGridlines.MiddleTierColumn, lstItems.SelectedIndex);
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_BottomTierColumn"].ToString() )
				SetValuesToArray(m_view.GGridlines.BottomTierColumn, lstItems.SelectedIndex);
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_CurrentDate"].ToString() )
				SetValuesToArray(m_view.GGridlines.CurrentDate, lstItems.SelectedIndex);
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_SheetRows"].ToString() )
				SetValuesToArray(m_view.GGridlines.SheetRows, lstItems.SelectedIndex);
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_SheetColumns"].ToString() )
				SetValuesToArray(m_view.GGridlines.SheetColumns, lstItems.SelectedIndex);
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_TitleVertical"].ToString() )
				SetValuesToArray(m_view.GGridlines.TitleVertical, lstItems.SelectedIndex);
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_TitleHorizontal"].ToString() )
				SetValuesToArray(m_view.GGridlines.TitleHorizontal, lstItems.SelectedIndex);
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_PageBreaks"].ToString() )
			{
				// The row is loaded before the combos are disabled, so they still show its stored
				// type and colour.
				SetValuesToArray(m_view.GGridlines.PageBreaks, lstItems.SelectedIndex);
				cboColor.Enabled	= false;
				cboType.Enabled		= false;
			}
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_ProjectStart"].ToString() )
				SetValuesToArray(m_view.GGridlines.ProjectStart, lstItems.SelectedIndex);
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_ProjectFinish"].ToString() )
				SetValuesToArray(m_view.GGridlines.ProjectFinish, lstItems.SelectedIndex);
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_StatusDate"].ToString() )
				SetValuesToArray(m_view.GGridlines.StatusDate, lstItems.SelectedIndex);
			else if ( sValue == Global.lang.HPVDictionary["kFRMGridlines_TopTierColumn"].ToString() )
			{
				SetValuesToArray(m_view.GGridlines.TopTierColumn, lstItems.SelectedIndex);
				cboColor.Enabled	= false;
				cboType.Enabled		= false;
			}
		}

		/// <summary>
		/// Enables the interval box only while Other is checked. Coming from None (stored interval
		/// 0) the box starts at 5; coming from 1 to 4 it keeps its current value. Example: the row
		/// holds 3 and the box shows 7, so checking Other stores 7 in column 2.
		/// </summary>
		private void rboSIntervalOther_CheckedChanged(object sender, System.EventArgs e)
		{
			txtSInterval.Enabled	= rboSIntervalOther.Checked;
			if ( ( rboSIntervalOther.Checked ) && ( (int)m_values.GetValue(lstItems.SelectedIndex, 2) == 0 ) )
				txtSInterval.Value	= 5;
			if ( rboSIntervalOther.Checked )
				m_values.SetValue((int)txtSInterval.Value, lstItems.SelectedIndex, 2);
		}

		/// <summary>
		/// Each combo handler stores its SelectedIndex in its column of the current row. Because
		/// the list index changes before SetArrayToScreen sets the combos, the echo from loading a
		/// row writes that row's own value back.
		/// </summary>
		private void cboType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_values.SetValue(cboType.SelectedIndex, lstItems.SelectedIndex, 0);
		}

		private void cboColor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_values.SetValue(cboColor.SelectedIndex, lstItems.SelectedIndex, 1);
		}

		private void cboSType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_values.SetValue(cboSType.SelectedIndex, lstItems.SelectedIndex, 3);
		}

		private void cboSColor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_values.SetValue(cboSColor.SelectedIndex, lstItems.SelectedIndex, 4);
		}

		/// <summary>
		/// Runs on both ValueChanged and LostFocus and stores the box's Value as the current row's
		/// interval.
		/// </summary>
		private void txtSInterval_ValueChanged(object sender, System.EventArgs e)
		{
			m_values.SetValue((int)txtSInterval.Value, lstItems.SelectedIndex, 2);
		}

		/// <summary>
		/// Each numbered radio stores its own interval only when it becomes checked; the radio
		/// being unchecked at the same time writes nothing.
		/// </summary>
		private void rboSInterval4_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( rboSInterval4.Checked )
				m_values.SetValue(4, lstItems.SelectedIndex, 2);
		}

		private void rboSInterval3_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( rboSInterval3.Checked )
				m_values.SetValue(3, lstItems.SelectedIndex, 2);
		}

		private void rboSInterval2_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( rboSInterval2.Checked )
				m_values.SetValue(2, lstItems.SelectedIndex, 2);
		}

		private void rboSInterval1_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( rboSInterval1.Checked )
				m_values.SetValue(1, lstItems.SelectedIndex, 2);
		}

		/// <summary>
		/// None stores 0, which rboSIntervalOther_CheckedChanged later reads as the cue to start
		/// the box at 5.
		/// </summary>
		private void rboSInterval0_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( rboSInterval0.Checked )
				m_values.SetValue(0, lstItems.SelectedIndex, 2);
		}

		/// <summary>
		/// Draws one interval colour entry: index -1 (no item) is skipped, then a swatch filled
		/// with ColorItems[e.Index].Color is drawn at the left with its name beside it.
		/// </summary>
		private void cboSColor_DrawItem(object sender, DrawItemEventArgs e)
		{
			if ( e.Index < 0 )
				return;
			
			ComboBox cmbsender = (ComboBox) sender;
			if ( sender == null )
				return;

			SolidBrush myBrush = new SolidBrush(ColorItems[e.Index].Color);
			Graphics g = e.Graphics;

			Cursor.Hide();
			// Redraws the outlines of all rows from this one: row i lies (i - e.Index) row heights
			// away, so drawing row 2 with height 15 puts row 5 at +45. Every row gets a white
			// outline except the selected one while the box has focus.
			for ( int i=0; i < cmbsender.Items.Count; i++ )
			{
				Rectangle rect = e.Bounds;
				rect.Offset(0, (e.Index - i) * e.Bounds.Height * -1);
				if ( ( cmbsender.SelectedIndex != i ) || ( ! cmbsender.Focused ) )
					g.DrawRectangle(Pens.White, rect);
			}

			Rectangle rect2 = e.Bounds;
			rect2.Offset(0, 0);
			// The row being drawn gets a black border while the box has focus.
			if ( cmbsender.Focused )
				g.DrawRectangle(Pens.Black, rect2);
			Cursor.Show();

			// Square swatch 2 pixels in from the row edge: with row height 15 it is 11 by 11, and
			// the name starts 20 pixels in, clear of it.
			rect2 = e.Bounds;
			rect2.Offset(2,2);
			rect2.Height = rect2.Height - 4;
			rect2.Width = rect2.Height;
			g.FillRectangle(myBrush, rect2);
			g.DrawRectangle(Pens.Black, rect2);
			g.DrawString(ColorItems[e.Index].ColorName, Font, Brushes.Black, e.Bounds.X+20, e.Bounds.Y + 1);
		}

		/// <summary>
		/// Draws the normal colour entries the same way as cboSColor_DrawItem, from the same
		/// ColorItems table.
		/// </summary>
		private void cboColor_DrawItem(object sender, DrawItemEventArgs e)
		{
			if ( e.Index < 0 )
				return;
			
			ComboBox cmbsender = (ComboBox) sender;
			if ( sender == null )
				return;

			SolidBrush myBrush = new SolidBrush(ColorItems[e.Index].Color);
			Graphics g = e.Graphics;

			Cursor.Hide();
			for ( int i=0; i < cmbsender.Items.Count; i++ )
			{
				Rectangle rect = e.Bounds;
				rect.Offset(0, (e.Index - i) * e.Bounds.Height * -1);
				if ( ( cmbsender.SelectedIndex != i ) || ( ! cmbsender.Focused ) )
					g.DrawRectangle(Pens.White, rect);
			}

			Rectangle rect2 = e.Bounds;
			rect2.Offset(0, 0);
			if ( cmbsender.Focused )
				g.DrawRectangle(Pens.Black, rect2);
			Cursor.Show();

			rect2 = e.Bounds;
			rect2.Offset(2,2);
			rect2.Height = rect2.Height - 4;
			rect2.Width = rect2.Height;
			g.FillRectangle(myBrush, rect2);
			g.DrawRectangle(Pens.Black, rect2);
			g.DrawString(ColorItems[e.Index].ColorName, Font, Brushes.Black, e.Bounds.X+20, e.Bounds.Y + 1);
		}

		/// <summary>
		/// Previews line style e.Index as a horizontal line across the middle of the row, using the
		/// pen DrawShape.ScreenGantt.GetPen returns for 0 and the index.
		/// </summary>
		private void cboType_DrawItem(object sender, DrawItemEventArgs e)
		{
			ComboBox cmbsender = (ComboBox) sender;
			if ( sender == null )
				return;
	
			Graphics g = e.Graphics;

			g.DrawLine(DrawShape.ScreenGantt.GetPen(0, e.Index), e.Bounds.X, e.Bounds.Y + e.Bounds.Height / 2, e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height / 2);
			
			// Here the white outline is skipped only for the selected row while the box is
			// unfocused; while focused, every row gets white and the drawn row then a black
			// border.
			for ( int i=0; i < cmbsender.Items.Count; i++ )
			{
				Rectangle rect = e.Bounds;
				rect.Offset(0, (e.Index - i) * e.Bounds.Height * -1);
				if ( ( cmbsender.SelectedIndex != i ) || ( cmbsender.Focused ) )
					g.DrawRectangle(Pens.White, rect);
			}
			Cursor.Hide();
			if ( cmbsender.Focused )
				g.DrawRectangle(Pens.Black, e.Bounds);
			Cursor.Show();
		}

		/// <summary>
		/// Same preview for the interval style, inset one pixel at each end; its outline rule
		/// matches the colour combos, where the selected row gets no white outline while focused.
		/// </summary>
		private void cboSType_DrawItem(object sender, DrawItemEventArgs e)
		{
			ComboBox cmbsender = (ComboBox) sender;
			if ( sender == null )
				return;

			Graphics g = e.Graphics;
	
			g.DrawLine(DrawShape.ScreenGantt.GetPen(0, e.Index), e.Bounds.X + 1, e.Bounds.Y + e.Bounds.Height / 2, e.Bounds.X + e.Bounds.Width - 1, e.Bounds.Y + e.Bounds.Height / 2);
			
			for ( int i=0; i < cmbsender.Items.Count; i++ )
			{
				Rectangle rect = e.Bounds;
				rect.Offset(0, (e.Index - i) * e.Bounds.Height * -1);
				if ( ( cmbsender.SelectedIndex != i ) || ( ! cmbsender.Focused ) )
					g.DrawRectangle(Pens.White, rect);
			}
			Cursor.Hide();
			if ( cmbsender.Focused )
				g.DrawRectangle(Pens.Black, e.Bounds);
			Cursor.Show();
		}

		/// <summary>
		/// Fills both colour combos in ColorItems order, so a combo index, a ColorItems index and a
		/// stored colour value are the same number. An exception is reported through
		/// ErrorHandler.ShowError under this form's Name instead of leaving the constructor.
		/// </summary>
		private void InitLayoutPanel()
		{
			try
			{
				int iCount;
				for ( iCount=0; iCount < ColorItems.Length; iCount++ )
					cboColor.Items.Add(ColorItems[iCount].ColorName);

				for ( iCount=0; iCount < ColorItems.Length; iCount++ )
					cboSColor.Items.Add(ColorItems[iCount].ColorName);

				// Stays disabled until Other is checked; rboSIntervalOther_CheckedChanged turns it
				// on.
				txtSInterval.Enabled	= false;
			}
			catch ( Exception exc )
			{
				ErrorHandler.ShowError(Name, "InitLayoutPanel", exc);
			}
		}
		
		/// <summary>
		/// Shows one row of the table. A stored colour of 16 lies past the 16 entries
		/// (0 to 15) of ColorItems, so it is shown as entry 0.
		/// </summary>
		private void SetValuesToArray(GridlinesDetails m_Line, int index)
		{
			if ( (int)m_values.GetValue(index, 1) == 16 )
				m_values.SetValue(0, index, 1);

			if ( (int)m_values.GetValue(index, 4) == 16 )
				m_values.SetValue(0, index, 4);
			
			// Only rows 0, 5 and 6 (Gantt Rows, Sheet Rows, Sheet Columns) enable the interval
			// controls; every other row shows its normal line only.
			switch ( index )
			{
				case 0:
				case 5:
				case 6:
					SetArrayToScreen(true, index);
					break;
				default:
					SetArrayToScreen(false, index);
					break;
			}
		}

		/// <summary>
		/// Pushes one row into the controls. Setting each SelectedIndex or Checked fires the
		/// matching handler, which writes the same value back into the row. Colour values must lie
		/// in 0 to 15 to be a valid combo index.
		/// </summary>
		private void SetArrayToScreen(bool mSpecial, int index)
		{
			cboType.SelectedIndex = (int)m_values.GetValue(index, 0);
			cboColor.SelectedIndex = (int)m_values.GetValue(index, 1);
			
			if ( mSpecial )
			{
				cboSType.Enabled		= true;
				cboSColor.Enabled		= true;
				rboSInterval0.Enabled	= true;
				rboSInterval1.Enabled	= true;
				rboSInterval2.Enabled	= true;
				rboSInterval3.Enabled	= true;
				rboSInterval4.Enabled	= true;
				rboSIntervalOther.Enabled = true;
				cboSType.SelectedIndex = (int)m_values.GetValue(index, 3);
				cboSColor.SelectedIndex = (int)m_values.GetValue(index, 4);
				// Intervals 0 to 4 map onto their radio; any other value goes to Other with the
				// number in the box. Example: 7 sets the box to 7, then checks Other, whose
				// handler finds 7, not 0, and stores 7 again.
				switch ( (int)m_values.GetValue(index, 2) )
				{
					case 0:
						rboSInterval0.Checked = true;
						break;
					case 1:
						rboSInterval1.Checked = true;
						break;
					case 2:
						rboSInterval2.Checked = true;
						break;
					case 3:
						rboSInterval3.Checked = true;
						break;
					case 4:
						rboSInterval4.Checked = true;
						break;
					default:
						// The box is set before Other is checked so the Other handler, which
						// copies the box into column 2, copies the stored number and not the box's
						// previous one. NumericUpDown keeps its default range of 0 to 100 here and
						// throws on a Value outside its range.
						txtSInterval.Value = (int)m_values.GetValue(index, 2);
						rboSIntervalOther.Checked = true;
						break;
				}
			}
			else
			{
				// Rows without intervals disable these controls but leave their last values in
				// place; nothing is written to the row.
				cboSType.Enabled		= false;
				cboSColor.Enabled		= false;
				rboSInterval0.Enabled	= false;
				rboSInterval1.Enabled	= false;
				rboSInterval2.Enabled	= false;
				rboSInterval3.Enabled	= false;
				rboSInterval4.Enabled	= false;
				rboSIntervalOther.Enabled = false;
				txtSInterval.Enabled	= false;
			}
		}

		/// <summary>
		/// Copies all 14 gridline kinds from the view into their rows; the row numbers must match
		/// the lstItems order and those used by SetArrayToObject.
		/// </summary>
		private void SetObjectToArray()
		{
			SetObjectToArrayDetails(m_view.GGridlines.GanttRows, 0);
			SetObjectToArrayDetails(m_view.GGridlines.BarRows, 1);
			SetObjectToArrayDetails(m_view.GGridlines.MiddleTierColumn, 2);
			SetObjectToArrayDetails(m_view.GGridlines.BottomTierColumn, 3);
			SetObjectToArrayDetails(m_view.GGridlines.CurrentDate, 4);
			SetObjectToArrayDetails(m_view.GGridlines.SheetRows, 5);
			SetObjectToArrayDetails(m_view.GGridlines.SheetColumns, 6);
			SetObjectToArrayDetails(m_view.GGridlines.TitleVertical, 7);
			SetObjectToArrayDetails(m_view.GGridlines.TitleHorizontal, 8);
			SetObjectToArrayDetails(m_view.GGridlines.PageBreaks, 9);
			SetObjectToArrayDetails(m_view.GGridlines.ProjectStart, 10);
			SetObjectToArrayDetails(m_view.GGridlines.ProjectFinish, 11);
			SetObjectToArrayDetails(m_view.GGridlines.StatusDate, 12);
			SetObjectToArrayDetails(m_view.GGridlines.TopTierColumn, 13);
		}

		/// <summary>
		/// Stores one line's five settings across the columns of its row.
		/// </summary>
		private void SetObjectToArrayDetails(GridlinesDetails m_Line, int index)
		{
			m_values.SetValue(m_Line.Type, index, 0);
			m_values.SetValue(m_Line.Color, index, 1);
			m_values.SetValue(m_Line.SInterval, index, 2);
			m_values.SetValue(m_Line.SType, index, 3);
			m_values.SetValue(m_Line.SColor, index, 4);
		}

		/// <summary>
		/// Writes every row back, the inverse of SetObjectToArray with the same row numbers.
		/// </summary>
		private void SetArrayToObject()
		{
			SetArrayToObjectDetails(ref m_view.GGridlines.GanttRows, 0);
			SetArrayToObjectDetails(ref m_view.GGridlines.BarRows, 1);
			SetArrayToObjectDetails(ref m_view.GGridlines.MiddleTierColumn, 2);
			SetArrayToObjectDetails(ref m_view.GGridlines.BottomTierColumn, 3);
			SetArrayToObjectDetails(ref m_view.GGridlines.CurrentDate, 4);
			SetArrayToObjectDetails(ref m_view.GGridlines.SheetRows, 5);
			SetArrayToObjectDetails(ref m_view.GGridlines.SheetColumns, 6);
			SetArrayToObjectDetails(ref m_view.GGridlines.TitleVertical, 7);
			SetArrayToObjectDetails(ref m_view.GGridlines.TitleHorizontal, 8);
			SetArrayToObjectDetails(ref m_view.GGridlines.PageBreaks, 9);
			SetArrayToObjectDetails(ref m_view.GGridlines.ProjectStart, 10);
			SetArrayToObjectDetails(ref m_view.GGridlines.ProjectFinish, 11);
			SetArrayToObjectDetails(ref m_view.GGridlines.StatusDate, 12);
			SetArrayToObjectDetails(ref m_view.GGridlines.TopTierColumn, 13);
		}

		/// <summary>
		/// ref passes the field of GGridlines itself, so the assignments reach the view even if
		/// GridlinesDetails is a value type.
		/// </summary>
		private void SetArrayToObjectDetails(ref GridlinesDetails m_Line, int index)
		{
			m_Line.Type			= (int)m_values.GetValue(index, 0);
			m_Line.Color		= (int)m_values.GetValue(index, 1);
			m_Line.SInterval	= (int)m_values.GetValue(index, 2);
			m_Line.SType		= (int)m_values.GetValue(index, 3);
			m_Line.SColor		= (int)m_values.GetValue(index, 4);
		}

		/// <summary>
		/// Replaces the built-in English texts with dictionary texts when ByPass is true or the
		/// language is not "En"; with ByPass false and language "En" nothing changes. List items
		/// are replaced by position, so position i must stay the same line kind as row i of
		/// m_values. The radio labels 1 to 4 keep their digits.
		/// </summary>
		public void SetLanguage(bool ByPass)
		{
			if ( ( ByPass ) || ( ( ! ByPass ) && ( Global.Language != "En" ) ) )
			{
				Text				= Global.lang.HPVDictionary["kFRMGridlines"].ToString();
				fraList.Text		= Global.lang.HPVDictionary["kFRMGridlines_LineToChange"].ToString();
				fraNormal.Text		= Global.lang.HPVDictionary["kFRMGridlines_Normal"].ToString();
				lblType.Text		= Global.lang.HPVDictionary["kFRMGridlines_Type"].ToString();
				lblSType.Text		= Global.lang.HPVDictionary["kFRMGridlines_Type"].ToString();
				lblColor.Text		= Global.lang.HPVDictionary["kFRMGridlines_Color"].ToString();
				lblSColor.Text		= Global.lang.HPVDictionary["kFRMGridlines_Color"].ToString();
				fraSInterval.Text	= Global.lang.HPVDictionary["kFRMGridlines_Interval"].ToString();
				rboSIntervalOther.Text	= Global.lang.HPVDictionary["kFRMGridlines_Other"].ToString();
				rboSInterval0.Text	= Global.lang.HPVDictionary["kFRMGridlines_None"].ToString();
				buttonOK.Text		= Global.lang.HPVDictionary["kOK"].ToString();
				buttonCancel.Text	= Global.lang.HPVDictionary["kCancel"].ToString();

				lstItems.Items[0]	= Global.lang.HPVDictionary["kFRMGridlines_GanttRows"].ToString();
				lstItems.Items[1]	= Global.lang.HPVDictionary["kFRMGridlines_BarRows"].ToString();
				lstItems.Items[2]	= Global.lang.HPVDictionary["kFRMGridlines_MiddleTierColumn"].ToString();
				lstItems.Items[3]	= Global.lang.HPVDictionary["kFRMGridlines_BottomTierColumn"].ToString();
				lstItems.Items[4]	= Global.lang.HPVDictionary["kFRMGridlines_CurrentDate"].ToString();
				lstItems.Items[5]	= Global.lang.HPVDictionary["kFRMGridlines_SheetRows"].ToString();
				lstItems.Items[6]	= Global.lang.HPVDictionary["kFRMGridlines_SheetColumns"].ToString();
				lstItems.Items[7]	= Global.lang.HPVDictionary["kFRMGridlines_TitleVertical"].ToString();
				lstItems.Items[8]	= Global.lang.HPVDictionary["kFRMGridlines_TitleHorizontal"].ToString();
				lstItems.Items[9]	= Global.lang.HPVDictionary["kFRMGridlines_PageBreaks"].ToString();
				lstItems.Items[10]	= Global.lang.HPVDictionary["kFRMGridlines_ProjectStart"].ToString();
				lstItems.Items[11]	= Global.lang.HPVDictionary["kFRMGridlines_ProjectFinish"].ToString();
				lstItems.Items[12]	= Global.lang.HPVDictionary["kFRMGridlines_StatusDate"].ToString();
				lstItems.Items[13]	= Global.lang.HPVDictionary["kFRMGridlines_TopTierColumn"].ToString();
			}
		}

		/// <summary>
		/// Sixteen colours, indices 0 to 15. Names are looked up once, when the static field is
		/// initialized, so Global.lang must be loaded before this class is first used, and a later
		/// language change does not rename them.
		/// </summary>
		public static ColorItem[] ColorItems = new ColorItem[]{
			new ColorItem(Global.lang.HPVDictionary["kColor_Black"].ToString(), Color.Black),
			new ColorItem(Global.lang.HPVDictionary["kColor_Red"].ToString(), Color.Red),
			new ColorItem(Global.lang.HPVDictionary["kColor_Yellow"].ToString(), Color.Yellow),
			new ColorItem(Global.lang.HPVDictionary["kColor_Lime"].ToString(), Color.Lime),
			new ColorItem(Global.lang.HPVDictionary["kColor_Aqua"].ToString(), Color.Aqua),
			new ColorItem(Global.lang.HPVDictionary["kColor_Blue"].ToString(), Color.Blue),
			new ColorItem(Global.lang.HPVDictionary["kColor_Fuchsia"].ToString(), Color.Fuchsia),
			new ColorItem(Global.lang.HPVDictionary["kColor_White"].ToString(), Color.White),
			new ColorItem(Global.lang.HPVDictionary["kColor_Maroon"].ToString(), Color.Maroon),
			new ColorItem(Global.lang.HPVDictionary["kColor_Green"].ToString(), Color.Green),
			new ColorItem(Global.lang.HPVDictionary["kColor_Olive"].ToString(), Color.Olive),
			new ColorItem(Global.lang.HPVDictionary["kColor_Navy"].ToString(), Color.Navy),
			new ColorItem(Global.lang.HPVDictionary["kColor_Purple"].ToString(), Color.Purple),
			new ColorItem(Global.lang.HPVDictionary["kColor_Teal"].ToString(), Color.Teal),
			new ColorItem(Global.lang.HPVDictionary["kColor_Gray"].ToString(), Color.Gray),
			new ColorItem(Global.lang.HPVDictionary["kColor_Silver"].ToString(), Color.Silver),
		};

		#region Object references

		private ListBox			lstItems;
		private ComboBox		cboType;
		private Label			lblColor;
		private ComboBox		cboColor;
		private Label			lblType;
		private GroupBox		fraNormal;
		private GroupBox		fraSInterval;
		private ComboBox		cboSColor;
		private ComboBox		cboSType;
		private RadioButton		rboSInterval0;
		private RadioButton		rboSInterval1;
		private RadioButton		rboSInterval2;
		private RadioButton		rboSInterval3;
		private RadioButton		rboSInterval4;
		private RadioButton		rboSIntervalOther;
		private NumericUpDown		txtSInterval;
		private Button			buttonCancel;
		private Button			buttonOK;
		private GroupBox		fraList;
		private Label			lblSType;
		private Label			lblSColor;

		#endregion

		#region Definitions

		/// <summary>
		/// View whose GGridlines is read at construction and written on OK.
		/// </summary>
		private ViewData			m_view;
		/// <summary>
		/// Working copy of the settings, an int table reached through Array, so every read needs an
		/// (int) cast.
		/// </summary>
		private Array				m_values;
		
		#endregion
		
		private System.ComponentModel.Container components = null;

	}
}
