/*
 * Shows project tasks as a month calendar: a seven-column header list sits above a CalendarTable,
 * with month buttons, scroll bars and a month label around them. Fill gives the MPP file and the
 * project's date range to the table. Navigation, zoom and GoTo calls move the table's first shown
 * date to a Sunday, then rebuild the month label and the vertical scroll bar from the table's row
 * counts. Printing has two paths. The PrintPage handler prints month by month through the Print
 * overloads, using the PrintDate and overflows state that StartPrint resets. The IPrintable
 * members use a lazily built CalendarPrintComputations, which ResetPagesCounters discards.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HReports;
using Velvario.PrintEngine;
using Velvario.Print;
using Velvario.HPV_Solo.Screens.Print;

namespace Velvario.HPV_Solo.Screens.Calendar
{
	public class SCalendar : ScreenControl, IPrintable
	{
		private System.Windows.Forms.Panel panelMonth;
		private System.Windows.Forms.Button buttonRight;
		private System.Windows.Forms.Button buttonLeft;
		private System.Windows.Forms.Panel panelScroll;
		private System.Windows.Forms.VScrollBar vScrollBar;
		private System.Windows.Forms.HScrollBar hScrollBar;
		private System.Windows.Forms.Label labelMonth;
		private CalendarHeader calendarHeader;
		private CalendarTable calendarTable;
		private CalendarZoom zoom;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set by Fill; IPrintable.Name reads it, and OnParentChanged checks it before refilling.
		/// </summary>
		private MPPFile mppFile;
        private Font fontH = new System.Drawing.Font("Arial", 22, System.Drawing.FontStyle.Bold);
        private Font font = new System.Drawing.Font("Arial", 8);
		/// <summary>
		/// Pattern is not read or written anywhere in this class.
		/// </summary>
		private int Pattern;
        /// <summary>
        /// Month now being printed. MinValue means printing has not started; the first calendar
        /// page seeds it with StartDate, and each calendar page moves it on by one month.
        /// </summary>
        public DateTime PrintDate;
        /// <summary>
        /// Overflowing tasks collected week by week while printing. PrintAdditional drains it from
        /// index 0, so entries print in key order.
        /// </summary>
        public System.Collections.SortedList overflows;
        /// <summary>
        /// Shared by every DrawString in printing. PrintAdditional sets it to Near while it draws
        /// and sets it back to Center afterwards.
        /// </summary>
        private StringFormat format;

		public SCalendar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Initialize the label
			this.calendarTable.SetLabelLink(ref labelMonth);

			format = new StringFormat();
			format.Alignment = StringAlignment.Center;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCalendar));
            this.panelMonth = new System.Windows.Forms.Panel();
            this.buttonLeft = new System.Windows.Forms.Button();
            this.buttonRight = new System.Windows.Forms.Button();
            this.labelMonth = new System.Windows.Forms.Label();
            this.panelScroll = new System.Windows.Forms.Panel();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.calendarHeader = new Velvario.HPV_Solo.Screens.Calendar.CalendarHeader();
            this.calendarTable = new Velvario.HPV_Solo.Screens.Calendar.CalendarTable();
            this.panelMonth.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMonth
            // 
            this.panelMonth.BackColor = System.Drawing.SystemColors.Control;
            this.panelMonth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelMonth.Controls.Add(this.buttonLeft);
            this.panelMonth.Controls.Add(this.buttonRight);
            this.panelMonth.Controls.Add(this.labelMonth);
            this.panelMonth.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMonth.Location = new System.Drawing.Point(0, 0);
            this.panelMonth.Name = "panelMonth";
            this.panelMonth.Size = new System.Drawing.Size(400, 24);
            this.panelMonth.TabIndex = 0;
            // 
            // buttonLeft
            // 
            this.buttonLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLeft.Image = ((System.Drawing.Image)(resources.GetObject("buttonLeft.Image")));
            this.buttonLeft.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonLeft.Location = new System.Drawing.Point(356, 0);
            this.buttonLeft.Name = "buttonLeft";
            this.buttonLeft.Size = new System.Drawing.Size(20, 20);
            this.buttonLeft.TabIndex = 1;
            this.buttonLeft.Click += new System.EventHandler(this.buttonLeft_Click);
            // 
            // buttonRight
            // 
            this.buttonRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRight.Image = ((System.Drawing.Image)(resources.GetObject("buttonRight.Image")));
            this.buttonRight.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonRight.Location = new System.Drawing.Point(376, 0);
            this.buttonRight.Name = "buttonRight";
            this.buttonRight.Size = new System.Drawing.Size(20, 20);
            this.buttonRight.TabIndex = 0;
            this.buttonRight.Click += new System.EventHandler(this.buttonRight_Click);
            // 
            // labelMonth
            // 
            this.labelMonth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMonth.Location = new System.Drawing.Point(0, 0);
            this.labelMonth.Name = "labelMonth";
            this.labelMonth.Size = new System.Drawing.Size(396, 20);
            this.labelMonth.TabIndex = 2;
            this.labelMonth.Text = "label1";
            this.labelMonth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelScroll
            // 
            this.panelScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelScroll.BackColor = System.Drawing.SystemColors.Control;
            this.panelScroll.Location = new System.Drawing.Point(384, 284);
            this.panelScroll.Name = "panelScroll";
            this.panelScroll.Size = new System.Drawing.Size(16, 16);
            this.panelScroll.TabIndex = 1;
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar.Location = new System.Drawing.Point(384, 24);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(16, 260);
            this.vScrollBar.TabIndex = 2;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // hScrollBar
            // 
            this.hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar.Location = new System.Drawing.Point(5, 284);
            this.hScrollBar.Maximum = 15;
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(384, 16);
            this.hScrollBar.TabIndex = 3;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            // 
            // calendarHeader
            // 
            this.calendarHeader.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            this.calendarHeader.AutoArrange = false;
            this.calendarHeader.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.calendarHeader.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.calendarHeader.LabelWrap = false;
            this.calendarHeader.Location = new System.Drawing.Point(0, 24);
            this.calendarHeader.MultiSelect = false;
            this.calendarHeader.Name = "calendarHeader";
            this.calendarHeader.Scrollable = false;
            this.calendarHeader.Size = new System.Drawing.Size(1400, 16);
            this.calendarHeader.TabIndex = 4;
            this.calendarHeader.UseCompatibleStateImageBehavior = false;
            this.calendarHeader.View = System.Windows.Forms.View.Details;
            this.calendarHeader.Resize += new System.EventHandler(this.calendarHeader_Resize);
            // 
            // calendarTable
            // 
            this.calendarTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.calendarTable.Location = new System.Drawing.Point(0, 40);
            this.calendarTable.Name = "calendarTable";
            this.calendarTable.Size = new System.Drawing.Size(1400, 244);
            this.calendarTable.TabIndex = 5;
            // 
            // SCalendar
            // 
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.calendarHeader);
            this.Controls.Add(this.calendarTable);
            this.Controls.Add(this.panelScroll);
            this.Controls.Add(this.panelMonth);
            this.Name = "SCalendar";
            this.Size = new System.Drawing.Size(400, 300);
            this.Load += new System.EventHandler(this.CalendarView_Load);
            this.Resize += new System.EventHandler(this.SCalendar_Resize);
            this.panelMonth.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void CalendarView_Load(object sender, System.EventArgs e)
		{
			// Removes column 0, then gives the next seven columns a seventh of the width each, so
			// at least seven columns must remain. Example: width 400 gives columns of 57, and the
			// table and header are 399 wide.
			calendarHeader.Columns.RemoveAt(0);

			int width = this.Width / 7;
			calendarHeader.ColumnWidth = width;

			for(int i=0; i<7; i++)
			{
				calendarHeader.Columns[i].Width = width;
			}

			calendarTable.Width = width * 7;
			calendarHeader.Width = width * 7;
		}

		private void calendarHeader_Resize(object sender, System.EventArgs e)
		{
			// Shifts the table left by as many whole columns as the scroll value, e.g. value 2
			// with 57-wide columns gives x = -114, so the table stays lined up with the header.
			int delta = this.hScrollBar.Value * calendarHeader.ColumnWidth;
			calendarTable.Location = new Point(-1 * delta, calendarTable.Location.Y);

			calendarTable.Width = calendarHeader.ColumnWidth * 7;
			// The header spans all its columns, but the table spans only the seven day columns.
			calendarHeader.Width = calendarHeader.ColumnWidth * calendarHeader.Columns.Count;

			calendarTable.Select();
			calendarTable.Refresh();
		}

		private void buttonLeft_Click(object sender, System.EventArgs e)
		{
			this.Focus();

			DateTime dt;
			string lbl;
			
			// Adding 6 days to the first row's Sunday gives its Saturday. When that row holds a
			// month's 1st, the Saturday falls on the 1st to 7th of that month. Example: a month
			// starting on Tuesday has a first row that starts two days before the 1st, and its
			// Saturday is the 5th. The code then moves one month back, goes to day 1, and steps
			// back to the Sunday that starts the grid.
			dt = this.calendarTable.GetDate().AddDays(6);
			dt = dt.AddMonths(-1);
			dt = dt.AddDays(-1 * dt.Day + 1);
			while(dt.DayOfWeek != DayOfWeek.Sunday)
				dt = dt.AddDays(-1);

			calendarTable.SetDate(dt);

			dt = dt.AddDays(6);
			// The label uses the first row's Saturday, so it names the month the new row begins
			// rather than the previous month.
			lbl = dt.ToString("MMMM yyyy");
			this.labelMonth.Text = lbl;

			// The row count can change with the month, so the scroll bar is clamped again before
			// the repaint.
			SetVScroll();
			this.calendarTable.Refresh();
		}

		private void buttonRight_Click(object sender, System.EventArgs e)
		{

			this.Focus();

			DateTime dt;
			string lbl;
			
			// Same steps as the left button, but the month moves forward by one.
			dt = this.calendarTable.GetDate().AddDays(6);
			dt = dt.AddMonths(1);
			dt = dt.AddDays(-1 * dt.Day + 1);
			while(dt.DayOfWeek != DayOfWeek.Sunday)
				dt = dt.AddDays(-1);

			calendarTable.SetDate(dt);

			dt = dt.AddDays(6);
			lbl = dt.ToString("MMMM yyyy");
			this.labelMonth.Text = lbl;

			SetVScroll();
			this.calendarTable.Refresh();
		}

		private void hScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// The designer sets hScrollBar.Maximum to 15. Each step moves the table one header
			// column to the left, and the header is told to scroll by the same count.
			int delta = this.hScrollBar.Value * calendarHeader.ColumnWidth;
			calendarTable.Location = new Point(-1 * delta, calendarTable.Location.Y);
			calendarTable.Refresh();
			calendarHeader.SetScroll(this.hScrollBar.Value);
		}

		private void vScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// The table takes the raw scroll bar value as its vertical position.
			calendarTable.SetVBScroll(this.vScrollBar.Value);
		}

		public override void Fill(MPPFile mFile, string ViewName)
		{
			// The order matters: base.Fill runs first, then the file is kept and the screen marked
			// filled. The date range goes to the table before Process reads the tasks, and the
			// capability flags are set last.
			base.Fill(mFile, ViewName);

			mppFile = mFile;
			Filled = true;

			SetDates(mFile.ProjectHeader.StartDate, mFile.ProjectHeader.FinishDate);

			calendarTable.Process(mFile);

			this.Refresh();
			SetOptions();
            this.Invalidate(true);
		}

		public override ArrayList GetSelectedItems()
		{
			// Returns the table's own list instead of a copy.
			return calendarTable.selectedItems;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Passes the raw wheel delta to the table, then brings the scroll bar back in line
			// with the row the table chose. The base handler is not called.
			calendarTable.SetVScroll(e.Delta);
			SetVScroll();
		}

		public override void TaskInformation()
		{
			calendarTable.ShowTaskInfo();
		}

		public override void TaskNotes()
		{
			calendarTable.ShowNotes();
		}

		public bool HasInfo()
		{
			return calendarTable.HasInfo();
		}

		public bool HasNotes()
		{
			return calendarTable.HasNotes();
		}

		private void SetLabelMonth()
		{
			DateTime dt;
			string lbl;
			
			// Uses the same +6 day rule as the buttons to pick the month the label names.
			dt = this.calendarTable.GetDate().AddDays(6);
			lbl = dt.ToString("MMMM yyyy");

			this.labelMonth.Text = lbl;
		}

		private void SetVScroll()
		{
			// Clamps the table's row into the range 0 to rowsCount - rowsPage. Example: with 20
			// rows and 6 per page, row 17 becomes 14 and row -1 becomes 0. If there are fewer rows
			// than a page holds, the result is 0.
			int value = calendarTable.GetRow();
			int rowsPage = this.calendarTable.GetRowsPerPage();

			if(value <= this.calendarTable.GetRowsCount()-rowsPage &&
				value >= 0)
				vScrollBar.Value = value;

			if(value > this.calendarTable.GetRowsCount()-rowsPage) 
				vScrollBar.Value = this.calendarTable.GetRowsCount()-rowsPage >= 0 ?
					this.calendarTable.GetRowsCount()-rowsPage : 0;

			if(value < 0)
				vScrollBar.Value = 0;
		}

		public void SetDates(DateTime StartDate, DateTime FinishDate)
		{
			// If either project date is unset, the calendar shows from today through the next two
			// months.
			if(StartDate == DateTime.MinValue || FinishDate == DateTime.MinValue)
			{
				StartDate = DateTime.Today;
				FinishDate = StartDate.AddMonths(2);
			}

			this.calendarTable.SetDates(StartDate, FinishDate);

			SetLabelMonth();

			// Set the V scroll
			int rowsPage = this.calendarTable.GetRowsPerPage();
			int span = this.calendarTable.GetRowsCount() - rowsPage;
			if(span < 0) span = 0;

			// A WinForms scroll bar can only reach Maximum - LargeChange + 1, so adding
			// LargeChange - 1 lets the top value equal span. Example: LargeChange 10 with span 14
			// gives Maximum 23 and a top value of 14.
			this.vScrollBar.Maximum = this.vScrollBar.LargeChange - 1 + span;
			this.calendarTable.Refresh();
		}

		public void SetDate(DateTime CurrentDate)
		{
			calendarTable.SetDate(CurrentDate);

			SetLabelMonth();

			// Set the V scroll
			int rowsPage = this.calendarTable.GetRowsPerPage();
			int span = this.calendarTable.GetRowsCount() - rowsPage;
			if(span < 0) span = 0;

			// Value goes to 0 before the new Maximum is set, and SetVScroll then rebuilds it from
			// the table's row.
			this.vScrollBar.Value = 0;
			this.vScrollBar.Maximum = this.vScrollBar.LargeChange - 1 + span;

			SetVScroll();
			this.calendarTable.Refresh();
		}
 
		public override void ShowTimescale()
		{
			calendarTable.ShowOptions();
		}

		public override void ShowZoom()
		{
			// Opens the zoom dialog with the current first date and rows per page. Those are
			// applied again only if the user changed either one.
			DateTime dt = calendarTable.GetDate();
			int Weeks = calendarTable.GetRowsPerPage();

			zoom = new CalendarZoom(dt, Weeks);
			if(zoom.ShowDialog() == DialogResult.OK)
			{
				if(zoom.GetStartDate() != dt || zoom.GetWeeks() != Weeks)
				{
					calendarTable.SetRowsPerPage(zoom.GetWeeks());
					SetDate(zoom.GetStartDate());
				}
			}
		}

		public void SetWidth()
		{
			// The vertical scroll bar's width is left out. Example: 400 - 16 = 384, split into
			// columns of 54 that total 378.
			int width = (this.Width - this.vScrollBar.Width) / 7;
			
			calendarHeader.ColumnWidth = width;
			for(int i=0; i<7; i++)
				calendarHeader.Columns[i].Width = width;

			calendarTable.Width = width * 7;
			calendarHeader.Width = width * 7;
		}

		#region Zooming
		protected override bool ZoomOutState()
		{
			// Together with ZoomInState, keeps the rows per page between 1 and 14 as far as these
			// commands go.
			return (this.calendarTable.GetRowsPerPage() < 14);
		}

		protected override bool ZoomInState()
		{
			return (this.calendarTable.GetRowsPerPage() > 1);
		}

		public override void ZoomOut()
		{
			// SetDate is called again so the scroll bar range and value match the new rows per
			// page.
			this.calendarTable.SetRowsPerPage(this.calendarTable.GetRowsPerPage() + 1);
			SetDate(this.calendarTable.GetDate());
		}

		public override void ZoomIn()
		{
			this.calendarTable.SetRowsPerPage(this.calendarTable.GetRowsPerPage() - 1);
			SetDate(this.calendarTable.GetDate());
		}
		#endregion zooming

		#region Print

		public override bool HasPrintData()
		{
			return (Global.app.upperView.View.AllTasks.Count > 0);
		}
		
		/// <summary>
		/// Must run before each print job starts. The Print overloads use PrintDate as a cursor and
		/// fill overflows as they go.
		/// </summary>
		public void StartPrint()
		{
			this.PrintDate = DateTime.MinValue;
			this.overflows = new SortedList();
		}
		
		public bool Print(Graphics g, DateTime StartDate, DateTime FinishDate,
            System.Drawing.Point Start, int Width, int Height, int Zoom, bool PrintOverflow, AdditionalType AddType, bool PrintTitle, int Pages)
		{
			bool HasMorePages;
			bool OverFirst, OverLast;

			// A wide area puts two months side by side; a tall area stacks them.
			OverFirst = (Width >= Height);

			// True once PrintDate has moved past FinishDate's month, meaning every calendar month
			// has been printed.
			bool OverCondition = ((this.PrintDate.Month > FinishDate.Month && this.PrintDate.Year == FinishDate.Year) || 
				this.PrintDate.Year > FinishDate.Year);
			
			if(PrintOverflow || OverCondition)
			{
				// Chooses the page kind. With Always, the page is a calendar page only while no
				// overflows are pending; any pending overflow gets its own page first. With
				// LastPage, calendar pages come first, and overflows print only after the months
				// run out. With any other AddType, OverLast is false whenever this branch is
				// reached.
				if(AddType != AdditionalType.Always || this.overflows.Count != 0 || OverCondition)
				{
					OverLast = (AddType == AdditionalType.LastPage && !OverCondition);
				}
				else
				{
					OverLast = true;
				}                
			}
			else
			{
				OverLast = true;
			}

			if(OverLast)
			{
				if(Pages == 1)
				{
					Print(g, StartDate, FinishDate, Start, Width, Height, Zoom, PrintOverflow, PrintTitle );
				}
				else
				{
					// With two months per page the area is halved, and each inner Print moves
					// PrintDate on by one month. Example: 800x600 gives two 400x600 halves side by
					// side.
					if(OverFirst)
						Width = Width/2;
					else
						Height = Height/2;
					
					Print(g, StartDate, FinishDate, Start, Width, Height, Zoom, PrintOverflow, PrintTitle );

					if(OverFirst)
						Start.X += Width;
					else
						Start.Y += Height;

					Print(g, StartDate, FinishDate, Start, Width, Height, Zoom, PrintOverflow, PrintTitle );
				}
			}
			else
			{
				// An overflow page that has nothing to print leaves the page empty apart from its
				// frame.
				if(this.overflows.Count > 0)
					PrintAdditional(g, StartDate, FinishDate, Start, Width, Height, Zoom);
			}

			// PrintDate has already moved past the months printed above. Example: with FinishDate
			// in March, printing March leaves PrintDate in April, so this is false unless
			// overflows remain.
			HasMorePages = ((this.PrintDate.Month <= FinishDate.Month || this.PrintDate.Year != FinishDate.Year) && this.PrintDate.Year <= FinishDate.Year) || this.overflows.Count != 0;
		
			return HasMorePages;

		}

		/// <summary>
		/// Print the calendar in a given rectangle onto a page.
		/// </summary>
		/// <param name="g">The target Graphics.</param>
		/// <param name="StartDate">The first date of the period to be printed.</param>
		/// <param name="FinishDate">The last date of the period to be printed.</param>
		/// <param name="Start">The top left corner of the rectangle where the print is to be done.</param>
		/// <param name="Width">The width in units of the screen resolution.</param>
		/// <param name="Height">The height in units of the screen resolution.</param>
		/// <param name="Zoom">Not used in this implementation.</param>
		/// <param name="PrintOverflow">Collect or not the overflows.</param>
		/// <param name="PrintTitle">Print or not the sheet title.</param>
		/// <returns>Returns true if there are more months to print, false otherwise.</returns>        
		public bool Print(Graphics g, DateTime StartDate, DateTime FinishDate,
			Point Start, int Width, int Height, int Zoom, bool PrintOverflow, bool PrintTitle)
		{
			// Only the first call of a print run seeds the cursor.
			if(this.PrintDate == DateTime.MinValue)
				this.PrintDate = StartDate;

			bool HasMorePages;

			int topMargin;
			if(PrintTitle)
				topMargin = 50;
			else
				topMargin = 0;

			// compute the first day of the week of the month
			DateTime mFirst = PrintDate.AddDays( -1 * PrintDate.Day + 1);
			// Steps back to the Sunday on or before the 1st, so column 0 matches DayOfWeek 0 in
			// the header loop.
			while(mFirst.DayOfWeek != DayOfWeek.Sunday)
				mFirst = mFirst.AddDays(-1);

			// compute the last day of the month
			DateTime mLast = PrintDate.AddDays( -1 * PrintDate.Day + 1 );
			mLast = mLast.AddMonths( 1 ).AddDays( -1 );

			DateTime current = mFirst;

			Point pos = new Point(Start.X + 10 + 1, Start.Y + 22 + topMargin + 1);
			
			int cols = 7;
			// Number of week rows from the grid's first Sunday to the month's last day. Example: a
			// 31-day month starting on Saturday spans 36 days, so 36 / 7 + 1 = 6 rows. A 28-day
			// month starting on Sunday spans 27 days, so 4 rows.
			int rows = (int)mLast.Subtract(mFirst).Days / 7 + 1;
			// Keeps a 10-unit margin on each side. Vertically, it keeps the 10-unit top margin,
			// the 12-unit day-name row, a 10-unit gap below the grid, and the title area.
			int w = (Width - 20) / cols;
			int h = (Height - 32 - topMargin) / rows;

			string month;

			if(PrintTitle)
			{
				month = PrintDate.ToString("MMMM yyyy");
				g.DrawString(month, this.fontH, Brushes.Black, new Rectangle(Start.X, Start.Y + 20, Width, 50), this.format);
			}
			
			// Print headers
			for(int i=0; i<cols; i++)
			{
				Rectangle rect = new Rectangle(Start.X + 10 + i * w, Start.Y + 10 + topMargin, w, 12);

				g.DrawRectangle(Pens.Black, rect);
				// The header text is the DayOfWeek enum name, not a text from the language
				// dictionary.
				g.DrawString(((DayOfWeek)i).ToString(), this.font, Brushes.Black, rect, this.format);
			}

			DateTime rowDate;

			// Print tasks
            for (int r = 0; r < rows; r++)
            {
                rowDate = current;
                for (int c = 0; c < cols; c++)
                {
                    // The last argument tells DrawCell whether the day belongs to the month being
                    // printed, since the grid also shows days from the months on either side.
                    this.calendarTable.DrawCell(g, current, h, w, pos, true, current.Month == PrintDate.Month);

                    current = current.AddDays(1);
                    pos.X += w;
                }
                // Goes back to the first column's X, the same Start.X + 11 set above.
                pos.X = Start.X + 11;

                // Tasks for the week are drawn after all seven cells, so they appear on top of the
                // cell drawing.
                this.calendarTable.DrawTasks(g, rowDate, h, w, pos, true);

                if (PrintOverflow)
                    this.calendarTable.AddOverflowForWeek(rowDate, this.overflows, h);

                pos.Y += h;
            }
			
			pos = new Point(Start.X + 10, Start.Y + 22 + topMargin);
			Rectangle r1 = new Rectangle(pos.X, pos.Y, w * cols, h * rows);
			g.DrawRectangle(Pens.Black, r1);

			// Worked out before PrintDate moves on. It is false only when the month just printed
			// is FinishDate's month.
			HasMorePages = (this.PrintDate.Month != FinishDate.Month || (this.PrintDate.Year != FinishDate.Year));
			
			this.PrintDate = this.PrintDate.AddMonths( 1 );

			return HasMorePages;
		}
        
		/// <summary>
		/// Prints the overflow section onto a page. Prints a page with overflown tasks.
		/// </summary>
		/// <param name="g">Graphics object to draw at.</param>
		/// <param name="StartDate">The first day of the interval to print.</param>
		/// <param name="FinishDate">The last day of the interval to print.</param>
		/// <param name="start">The top-left corner to draw at.</param>
		/// <param name="w">The available width.</param>
		/// <param name="h">The available height.</param>
		/// <param name="Zoom">Not used in this implementation.</param>
		/// <returns>True if more pages are to be printed, false otherwise.</returns>
		private bool PrintAdditional(Graphics g, DateTime StartDate, DateTime FinishDate, Point start, int w, int h, int Zoom)
		{
			bool HasMorePages;

			// data
			Font font = new Font("Arial", 9);
			// Each pair is an X offset and a width. The Start and Finish columns are 140 wide and
			// set against the right edge; Name fills the space in between. Example: w = 800 puts
			// Start at 500 and Finish at 640, and gives Name a width of 460.
			int[,] columns = { { 10, 30 }, { 40, 0 }, { 0, 140 }, { 0, 140 } };
			columns[2, 0]= w - 160 - 140;
			columns[3, 0]= w - 160;
			columns[1, 1] = columns[2, 0] - columns[1, 0];
			// The header takes up the top 80 units; each task line below it is 20 high.
			int rows = (h - 80) / 20;

			g.DrawString("Overflow Tasks", font, Brushes.Black, new Rectangle(start.X, start.Y + 20, w, 50), this.format);

			g.DrawLine(Pens.Black, start.X + 10, start.Y + 75, start.X + w - 20, start.Y + 75);

			format.Alignment = StringAlignment.Near;
			g.DrawString(Global.lang.HPVDictionary["kCalendar_ID"].ToString(), font, Brushes.Black, new Rectangle(start.X + columns[0,0], start.Y + 60, columns[0,1], 20), this.format);
			g.DrawString(Global.lang.HPVDictionary["kCalendar_Name"].ToString(), font, Brushes.Black, new Rectangle(start.X + columns[1,0], start.Y + 60, columns[1,1], 20), this.format);
			g.DrawString(Global.lang.HPVDictionary["kCalendar_Start"].ToString(), font, Brushes.Black, new Rectangle(start.X + columns[2,0], start.Y + 60, columns[2,1], 20), this.format);
			g.DrawString(Global.lang.HPVDictionary["kCalendar_Finish"].ToString(), font, Brushes.Black, new Rectangle(start.X + columns[3,0], start.Y + 60, columns[3,1], 20), this.format);

			for(int i=0; i<rows; i++)
			{
				if(this.overflows.Count <= 0)
					break;

				OverflowTask over = (OverflowTask)this.overflows.GetByIndex(0);
				g.DrawString(over.ID, font, Brushes.Black, new Rectangle(start.X + columns[0,0], start.Y + 80 + i*20, columns[0,1], 20), this.format); 

				g.DrawString(over.Name, font, Brushes.Black, new Rectangle(start.X + columns[1,0], start.Y + 80 + i*20, columns[1,1], 20), this.format); 
				g.DrawString(over.StartDate, font, Brushes.Black, new Rectangle(start.X + columns[2,0], start.Y + 80 + i*20, columns[2,1], 20), this.format); 
				g.DrawString(over.FinishDate, font, Brushes.Black, new Rectangle(start.X + columns[3,0], start.Y + 80 + i*20, columns[3,1], 20), this.format);

				// Each printed entry is removed, so the next overflow page carries on where this
				// one stopped.
				this.overflows.RemoveAt(0);
			}

			this.format.Alignment = StringAlignment.Center;

			// PrintDate is already one month past the last calendar month printed, so stepping
			// back one month gives that month.
			DateTime nextDate = PrintDate.AddMonths(-1);
			HasMorePages = (nextDate.Month != FinishDate.Month || nextDate.Year != FinishDate.Year);
			if(this.overflows.Count > 0)
				HasMorePages = true;

			return HasMorePages;
		}
		
		private void SCalendar_Resize(object sender, System.EventArgs e)
		{
			SetWidth();	
		}

		protected override void SetOptions()
		{
			CanGoTo = true;

			HasTimescale	= true;
			HasZoom			= true;
			HasSort			= true;
			CanFilter		= true;
			CanAutoFilter	= false;
			CanPrint		= true;

			CanViewTaskInformation		= true;
			CanViewTaskNotes			= true;
		}

		public override void ApplyOptions()
		{
			// Reloads from the application's current file and view rather than the file kept in
			// mppFile.
			if(Filled) Fill(Global.app.mFile, Global.app.upperView.View.Name);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// When the screen is attached to a parent again after being filled, it is refilled so
			// it reflects the current options.
			if(this.Parent != null)
				if(Filled && this.mppFile != null)		
					ApplyOptions();

			base.OnParentChanged (e);
		}

		public override void PrintStart(object sender, PrintEventArgs e)
		{
			base.PrintStart(sender, e);

			this.PrintData.FooterHeight = 30;
			this.PrintData.HeaderHeight = 30;
			this.PrintData.LegendHeight = 0;

			// init the calendar header print data
			StartPrint();
		}

		public override void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			// The inner Print overload that this call reaches is the one that decides between a
			// calendar page and an overflow page.
			do
			{
				// For a SomePages range, the loop runs again while PrintData.TotalPages is below
				// FromPage. Each pass clears the same Graphics, so pages before the range are
				// drawn and then wiped; those passes still move PrintDate on and drain overflows.
				e.Graphics.Clear(Color.White);

				PrintData.PrintDirection = Velvario.Print.PrintUtility.PrintDirection.Vertical;
				Rectangle printRectangle;

				PrintData.StartNewPage(e, out printRectangle);

				e.HasMorePages = Print(e.Graphics, 
					this.PageSettings.Timescale == TimescaleType.All ? Global.app.mFile.ProjectHeader.StartDate : PageSettings.TimescaleStart, 
					this.PageSettings.Timescale == TimescaleType.All ? Global.app.mFile.ProjectHeader.FinishDate : PageSettings.TimescaleFinish, 
					printRectangle.Location,
					printRectangle.Width,
					printRectangle.Height,
					PageSettings.AdjustTo,
					PageSettings.ShowAdditional,
					this.PageSettings.ShowAdditionalType,
					this.PageSettings.PrintTitle,
					this.PageSettings.PrintMonthsPerPage);

				// draw the border
				e.Graphics.DrawRectangle(Pens.Black, printRectangle.Left, printRectangle.Top, printRectangle.Width - 1, printRectangle.Height - 1);

				// Stops once the page count reaches the requested ToPage.
				if(e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && PrintData.TotalPages >= e.PageSettings.PrinterSettings.ToPage)
				{
					e.HasMorePages = false;
				}

			}
			// fond the next page to start from
			while(e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && PrintData.TotalPages < e.PageSettings.PrinterSettings.FromPage);

			// when the pages are done, start over for the remaining copies
			if(!e.HasMorePages)
			{
				// When one copy finishes, the copy count goes down. If copies remain, PrintStart
				// resets the print state so the next page starts the range again.
				if(--AditionalPrintData.Copies > 0 )
				{
					e.HasMorePages = true;
					PrintStart(sender, new PrintEventArgs()); // a little strange ...
				}
			}
		}

		public override void PrintEnd(object sender, PrintEventArgs e)
		{
			base.PrintEnd(sender, e);
		}
		#endregion Print

		#region Printing System v2.0

		CalendarPrintComputations _CalendarPrintComputations;
		/// <summary>
		/// Built on first use from the chosen date range and the page's useful area, which
		/// PrintStart may adjust through ref before it is passed on. Setting a new value disposes
		/// the old one, so setting null forces a fresh computation.
		/// </summary>
		public CalendarPrintComputations CalendarPrintComputations
		{
			get
			{
				if(_CalendarPrintComputations == null)
				{
					DateTime StartDate = 
						PageSettings.Timescale == TimescaleType.All 
						? PageSettings.TimescaleAllStart
						: PageSettings.TimescaleStart;
					DateTime FinishDate = 
							PageSettings.Timescale == TimescaleType.All 
							? PageSettings.TimescaleAllFinish
							: PageSettings.TimescaleFinish;

					System.Drawing.Size usefulAreaOfPageSize = PrintEngine.PrintEngine.GetUsefulAreaOfThePage(PageSettings.GetPrinterSettings().DefaultPageSettings).Size;
					PrintStart(this, ref  usefulAreaOfPageSize);

					_CalendarPrintComputations = new CalendarPrintComputations(
						this,
						usefulAreaOfPageSize,
						StartDate,
						FinishDate);

					_CalendarPrintComputations.Compute();
				}

				return _CalendarPrintComputations;
			}
			set
			{
				if(_CalendarPrintComputations != null)
					_CalendarPrintComputations.Dispose();

				_CalendarPrintComputations = value;
			}
		}

		#region IPrintable Members

		void IPrintable.PrintStart(Rectangle UsefullPageSize)
		{
			// A new print pass drops any cached computation, so page counts reflect the current
			// settings.
			ResetPagesCounters();
		}

		void IPrintable.PrintEnd()
		{
			ResetPagesCounters();
		}

		public int NumberOfColumns
		{
			get
			{
				return CalendarPrintComputations.NumberOfColumns;
			}

		}

		public bool HasDataToPrint
		{
			get
			{
				return View.AllTasks.Count > 0;
			}
		}

		public int NumberOfRows
		{
			get
			{
				return CalendarPrintComputations.NumberOfRows;
			}
			
		}

		public void ResetPagesCounters()
		{
			// we need to recompute everything
			this.CalendarPrintComputations = null; // will be created when needed

		}

		string IPrintable.Name
		{
			get
			{
				// Reads mppFile, which is only set after Fill.
				return mppFile.ProjectHeader.ProjectTab;
			}
		}


		public void PrintPage(System.Drawing.Printing.PrintPageEventArgs e, int index)
		{
			// The shared ScreenControl routine draws its part of the page first, then the cached
			// computation draws page index.
			ScreenControl.PrintPage(this, ref e, this, index);

			CalendarPrintComputations.PrintPage(e, index);
		}

		public bool IsPageBlank(int index)
		{
			// never blank
			return false;
		}

		public void SetPageIsBlank(int index)
		{

		}

		System.Drawing.Printing.PageSettings IPrintable.PageSettings
		{
			get
			{
				// Gives IPrintable the printer's default page settings rather than the screen's
				// own PageSettings object.
				return base.PageSettings.GetPrinterSettings().DefaultPageSettings;
			}
		}

		public int NumberOfPages
		{
			get
			{
				return CalendarPrintComputations.NumberOfPages;
			}
		}

		#endregion

		#endregion

		public override void GoToID(object mObject, int mID)
		{
			// A Task moves the calendar to its start date. Any other object keeps the date and
			// only changes the selection by ID; listeners are then told about the selection.
			Task task = mObject as Task;
			if(task != null)
			{
				calendarTable.SetDate((DateTime)task.Start);
			}
			calendarTable.SetSelectedID(mID);
			calendarTable.Refresh();
			RaiseSelectionChanged(this, calendarTable.selectedItems);
		}

		public override void GoToDate(DateTime mDate)
		{
			DateTime start = Global.app.mFile.ProjectHeader.StartDate;
			DateTime finish = Global.app.mFile.ProjectHeader.FinishDate;

			// Clamps the requested date to the project's range before moving the table, then
			// repaints and updates the label.
			if(DateTime.Compare(mDate, start) < 0)
			{
				this.calendarTable.SetDate(start);
			}
			else if(DateTime.Compare(finish, mDate) < 0)
			{
				this.calendarTable.SetDate(finish);
			}
			else
			{
				this.calendarTable.SetDate(mDate);
			}
			calendarTable.Refresh();
			calendarTable.SetLabel();
		}
	}
}
