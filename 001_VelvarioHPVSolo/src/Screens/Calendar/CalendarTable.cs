/*
 * Draws a custom calendar that shows weeks as rows of seven day cells. It hands task drawing, task
 * selection and task dialogs to a CalendarMPP object that Process builds from the project file.
 * Most delegating methods check for that object and do nothing or return false until Process runs;
 * until then, weekends count as non-working. SetDates widens the range to whole Sunday-to-Saturday
 * weeks. SetDate, SetVScroll and SetVBScroll then move the first visible week, keeping CurrentRow
 * and CurrentDate in step, and the scroll methods update the month label linked through
 * SetLabelLink. Mouse clicks map pixels to a day and a task line, and the selection is reported to
 * the parent ScreenControl.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Screens.Calendar
{
	public class CalendarTable : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Returns the calendar object's selected-task list itself; Process must have run first.
		/// </summary>
		public System.Collections.ArrayList selectedItems 
		{
			get { return MPPCalendar.selectedTask;}
		}
		private CalendarMPP MPPCalendar;
		private Font font = new Font("Arial", 8);
		/// <summary>
		/// Right-aligned with character trimming, so day numbers sit at the right end of each
		/// cell's header strip.
		/// </summary>
		private StringFormat format = new StringFormat();

		/// <summary>
		/// Number of visible week rows; the control height divided by it gives RowHeight.
		/// </summary>
		private int RowsPerPage;
		/// <summary>
		/// Offset in weeks of the first visible row from StartDate.
		/// </summary>
		private int CurrentRow;
		private int TotalRows;
		private int CurrentColumn;
		private int ColumnsPerPage;
		private int RowHeight;
		private int ColumnWidth;
		private int[] coord = new int[2];
		private DateTime StartDate;
		private DateTime FinishDate;
		/// <summary>
		/// Sunday of the first visible week; the dates of all drawn cells are counted from it.
		/// </summary>
		private DateTime CurrentDate;
		/// <summary>
		/// Day drawn with a double outline. DateTime.MinValue means the last click hit a task, and
		/// OnDoubleClick uses that to choose task info over day options.
		/// </summary>
		private DateTime SelectedDay;

		private System.Windows.Forms.Label LabelMonth;

		private System.ComponentModel.Container components = null;

		public CalendarTable()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// UserPaint with double buffering, together with the empty OnPaintBackground, leaves
			// all drawing to OnPaint.
			this.SetStyle(ControlStyles.UserPaint | 
				ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			RowsPerPage = 4;
			CurrentRow = 0;
			CurrentColumn = 0;
			ColumnsPerPage = 7;

			format.Alignment = StringAlignment.Far;
			format.Trimming = StringTrimming.Character;
		}

		public void Process(MPPFile mFile)
		{
			MPPCalendar = new CalendarMPP(mFile);
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "CalendarTable";
			this.Size = new System.Drawing.Size(0, 0);
			this.Resize += new System.EventHandler(this.CalendarTable_Resize);
		}
		#endregion

		/// <summary>
		/// Left empty because OnPaint clears the whole area itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(Color.LightGray);
			DrawTable(e.Graphics);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.Parent.Focus();
			coord[0] = e.X;
			coord[1] = e.Y;
			int r = e.Y / RowHeight;
			int column = e.X / ColumnWidth;
			int row = (e.Y % RowHeight) / 16 - 1;
			if ((e.Y % RowHeight) % 16 >= 14)
			{
				row = -1;
			}
			// Horizontal position inside the cell as a fraction from 0 up to just under 1, passed
			// on for task hit testing.
			double dColumn = (double)(e.X % ColumnWidth) / (double)(ColumnWidth);
			bool ok = true;

			this.SelectedDay = CurrentDate.AddDays(r*7+column);
			if (MPPCalendar != null)
			{
				if (row >= 0)
				{
					// SelectTask returns true when a task was hit; ok then becomes false, and the
					// day selection is cleared below.
					ok = !MPPCalendar.SelectTask(SelectedDay, row, dColumn);
				}
				else
				{
					// A click on the header or a gap clears any task selection.
					MPPCalendar.SetNotSeleted();
				}
			}
			
			if (!ok)
			{
				SelectedDay = DateTime.MinValue;
			}

			this.Refresh();
			((ScreenControl)this.Parent).RaiseSelectionChanged((ScreenControl)(this.Parent), MPPCalendar.selectedTask);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (SelectedDay != DateTime.MinValue)
			{
				ShowOptions();
			}
			else
			{
				MPPCalendar.ShowTaskInfo();
			}
		}

		/// <summary>
		/// Integer division: a width of 703 gives 100-pixel columns, and the 3 leftover pixels show
		/// the LightGray background.
		/// </summary>
		private void CalendarTable_Resize(object sender, System.EventArgs e)
		{
			ColumnWidth = this.Width / ColumnsPerPage;
			RowHeight = this.Height  / RowsPerPage;
			this.Refresh();
		}

		/// <summary>
		/// Paints each visible week in three passes: the seven cell backgrounds, then the week's
		/// tasks, then the outline on the selected day, so task bars cannot cover that outline.
		/// dateC is reset to the row's Sunday before the later passes and ends the row seven days
		/// on.
		/// </summary>
		private void DrawTable (Graphics g)
		{
			System.Drawing.Point xy = new System.Drawing.Point(-1, -1);
			DateTime dateC = CurrentDate;
			for (int i=CurrentRow; i <CurrentRow+RowsPerPage; i++)
			{
				DateTime def = dateC;
				for (int j=CurrentColumn; j<ColumnsPerPage; j++)
				{
					DrawCell(g, dateC, RowHeight, ColumnWidth, xy, false, true);
					xy.X = xy.X + ColumnWidth;
					dateC = dateC.AddDays(1);
				}
				xy.X = -1;
				dateC = def;
				DrawTasks(g, dateC, RowHeight, ColumnWidth, xy, false);
				for (int j=CurrentColumn; j<ColumnsPerPage; j++)
				{
					if (dateC == SelectedDay)
					{
						g.DrawRectangle(Pens.Black, xy.X, xy.Y,
							ColumnWidth - 1, RowHeight - 1);
						g.DrawRectangle(Pens.Black, xy.X + 1, xy.Y + 1,
							ColumnWidth - 3, RowHeight - 3);
					}
					xy.X = xy.X + ColumnWidth;
					dateC = dateC.AddDays(1);
				}
				xy.X = -1;
				xy.Y = xy.Y + RowHeight;
			}
		}

		/// <summary>
		/// Fills working days white and other days WhiteSmoke, adds a 14-pixel Gainsboro header,
		/// and draws gray right and bottom borders. On screen the first of a month gets the short
		/// month name before the day number. When printing there is never a prefix, and the number
		/// appears only if showDay is true.
		/// </summary>
		public void DrawCell (Graphics g, DateTime date, int rowHeight, int columnWidth,
			System.Drawing.Point start, bool printing, bool showDay)
		{
			g.FillRectangle(WorkingDay(date) ? Brushes.White : Brushes.WhiteSmoke, start.X, start.Y,
				columnWidth-1, rowHeight-1);
			g.FillRectangle(Brushes.Gainsboro, start.X, start.Y, 
				columnWidth-1, 14);
			g.DrawLine(Pens.Gray, start.X, start.Y+rowHeight-1, 
				start.X+columnWidth-1, start.Y+rowHeight-1);
			g.DrawLine(Pens.Gray, start.X+columnWidth-1, start.Y, 
				start.X+columnWidth-1, start.Y+rowHeight-1);

			string day = "";
			if (!printing && date.Day == 1)
			{
				day = date.ToString("MMM") + " ";
			}
			day = day + date.Day.ToString();
			if ((!printing) || (printing && showDay))
			{
				g.DrawString(day, font, Brushes.Black, 
					new Rectangle(start.X, start.Y, columnWidth - 4, 14), format);
			}
		}

		public void DrawTasks (Graphics g, DateTime date, int RowHeight, int ColumnWidth, 
			System.Drawing.Point start, bool printing)
		{
			if (MPPCalendar != null)
			{
				MPPCalendar.DrawWeekTasks(g, date, RowHeight, ColumnWidth, start, printing);
			}
		}

		public void SetSelectedID (int mID)
		{
			if (MPPCalendar != null)
			{
				MPPCalendar.SelectedID = mID;
			}
		}

		public void ShowTaskInfo()
		{
			if (MPPCalendar != null)
			{
				MPPCalendar.ShowTaskInfo();
			}
		}

		public void ShowNotes ()
		{
			if (MPPCalendar != null)
			{
				MPPCalendar.ShowNotes();
			}
		}

		public bool HasInfo()
		{
			return (MPPCalendar != null) && MPPCalendar.HasInfo();
		}

		public bool HasNotes()
		{
			return (MPPCalendar != null) && MPPCalendar.HasNotes();
		}

		public void AddOverflowForWeek(DateTime currentDate, SortedList overflows, int RowHeight)
		{
			if (MPPCalendar != null)
			{
				MPPCalendar.AddOverflowForWeek(currentDate, overflows, RowHeight);
			}
		}

		/// <summary>
		/// DayOfWeek counts Sunday as 0, so StartDate moves back to Sunday and FinishDate forward
		/// to Saturday. For a start on a Wednesday the 10th and a finish on Monday the 22nd,
		/// StartDate is Sunday the 7th and FinishDate is Saturday the 27th. That is 20 days, so
		/// TotalRows is 20 / 7 + 1 = 3. CurrentRow is not reset here.
		/// </summary>
		public void SetDates (DateTime startDate, DateTime finishDate)
		{
			SelectedDay = startDate;
			StartDate = startDate.AddDays(-1 * (int)startDate.DayOfWeek);
			FinishDate = finishDate.AddDays(-1 * (int)finishDate.DayOfWeek + 6);
			CurrentDate = StartDate;
			// This is counted from the widened dates, so it is the number of whole weeks covered.
			TotalRows = FinishDate.Subtract(StartDate).Days / 7 + 1;
		}

		public int GetRowsCount()
		{
			return TotalRows;
		}

		/// <summary>
		/// Shows the week that contains date, starting from its Sunday. CurrentRow counts whole
		/// weeks from StartDate: 9 days after it gives row 1, matching that week's Sunday.
		/// </summary>
		public void SetDate (DateTime date)
		{
			CurrentDate = date.AddDays(-1 * (int)date.DayOfWeek);
			CurrentRow = date.Subtract(StartDate).Days / 7;
		}

		public DateTime GetDate ()
		{
			return CurrentDate;
		}

		public void SetLabelLink(ref Label label)
		{
			LabelMonth = label;
		}

		/// <summary>
		/// Uses the Saturday that ends the first visible week, so a week spanning two months is
		/// labelled with the later month. SetLabelLink must have been called first.
		/// </summary>
		public void SetLabel()
		{
			string temp = CurrentDate.AddDays(6).ToString("MMMM yyyy");
			LabelMonth.Text = temp;
		}

		/// <summary>
		/// Without a calendar object, only Saturday and Sunday are non-working.
		/// </summary>
		private bool WorkingDay (DateTime day)
		{
			if (MPPCalendar != null)
			{
				return MPPCalendar.WorkingDay(day);
			}
			else
			{
				if ((day.DayOfWeek == DayOfWeek.Sunday) || 
					(day.DayOfWeek == DayOfWeek.Saturday))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Only the sign of rows counts: positive shows one week earlier, negative one week later,
		/// and zero just redraws. An input of 3 still moves a single row.
		/// </summary>
		public void SetVScroll(int rows)
		{
			if (rows > 0)
			{
				rows = 1;
			}
			if (rows < 0)
			{
				rows = -1;
			}
			CurrentRow = CurrentRow - rows;
			CurrentDate = StartDate.AddDays(CurrentRow * 7);
			SetLabel();
			this.Refresh();
		}

		/// <summary>
		/// Jumps straight to a row and recomputes CurrentDate from StartDate so the two stay
		/// consistent.
		/// </summary>
		public void SetVBScroll(int row)
		{
			CurrentRow = row;
			CurrentDate = StartDate.AddDays(CurrentRow * 7);
			SetLabel();
			this.Refresh();
		}

		public int GetRow()
		{
			return CurrentRow;
		}

		public int GetRowsPerPage()
		{
			return RowsPerPage;
		}

		/// <summary>
		/// Recomputes RowHeight without repainting; ColumnWidth is unchanged.
		/// </summary>
		public void SetRowsPerPage(int rows)
		{
			RowsPerPage = rows;
			RowHeight = this.Height  / RowsPerPage;
		}

		/// <summary>
		/// Repaints only when SetCalendar returns true.
		/// </summary>
		public void ShowOptions()
		{
			if ((MPPCalendar != null) && (MPPCalendar.SetCalendar()))
			{
				this.Refresh();
			}
		}
	}
}
