// Replacement, written for this project, of part of the plan library Velvario.HPV7: progress lines of a Gantt chart.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velvario.HPV7.Mpp
{
	/// <summary>Whether a progress line is always drawn at the project's status date or at the current date.</summary>
	public class ProgressLinesAlwaysDisplayCurrent
	{
		public enum ValueEnum
		{
			ProjectStatusDate = 0,
			CurrentDate = 1
		}

		public bool Status;
		public ValueEnum Value = ValueEnum.ProjectStatusDate;
	}

	/// <summary>Progress lines drawn at recurring dates: daily, weekly or monthly, from a start date on.</summary>
	public class ProgressLinesRecurringIntervals
	{
		public enum RecurringValueEnum
		{
			Daily = 0,
			Weekly = 1,
			Monthly = 2
		}

		/// <summary>Every 1st .. 12th day, week or month.</summary>
		public enum EveryEnum
		{
			Every1 = 1, Every2, Every3, Every4, Every5, Every6, Every7, Every8, Every9, Every10, Every11, Every12
		}

		public class RecurringDaily
		{
			public enum RecurringDailyEnum
			{
				/// <summary>Every calendar day.</summary>
				Day = 0,
				/// <summary>Every working day of the project calendar.</summary>
				Weekday = 1
			}

			public EveryEnum Every = EveryEnum.Every1;
			public RecurringDailyEnum Day = RecurringDailyEnum.Day;

			public RecurringDaily Clone()
			{
				return (RecurringDaily)MemberwiseClone();
			}
		}

		public class RecurringWeekly
		{
			public EveryEnum Every = EveryEnum.Every1;
			public bool Sun, Mon, Tue, Wed, Thu, Sat;
			public bool Fri = true;

			public bool IsOn(DayOfWeek day)
			{
				switch (day)
				{
					case DayOfWeek.Sunday: return Sun;
					case DayOfWeek.Monday: return Mon;
					case DayOfWeek.Tuesday: return Tue;
					case DayOfWeek.Wednesday: return Wed;
					case DayOfWeek.Thursday: return Thu;
					case DayOfWeek.Friday: return Fri;
					default: return Sat;
				}
			}

			public RecurringWeekly Clone()
			{
				return (RecurringWeekly)MemberwiseClone();
			}
		}

		public class RecurringMonthly
		{
			public enum ValueEnum
			{
				/// <summary>Day DayValue of every DayEvery months.</summary>
				CalendarDay = 0,
				/// <summary>The When-th Type of every Every months.</summary>
				SpecificDay = 1
			}

			public enum WhenEnum
			{
				First = 1, Second = 2, Third = 3, Fourth = 4, Last = 5
			}

			/// <summary>Sunday .. Saturday (as DayOfWeek), any day, a working day, a non-working day.</summary>
			public enum TypeEnum
			{
				Sunday = 0, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Day, Workday, NonworkingDay
			}

			public ValueEnum Value = ValueEnum.CalendarDay;
			public int DayValue = 1;
			public EveryEnum DayEvery = EveryEnum.Every1;
			public EveryEnum Every = EveryEnum.Every1;
			public WhenEnum When = WhenEnum.First;
			public TypeEnum Type = TypeEnum.Monday;

			public RecurringMonthly Clone()
			{
				return (RecurringMonthly)MemberwiseClone();
			}
		}

		public class RecurringBeginAt
		{
			public enum ValueEnum
			{
				ProjectStart = 0,
				Calendar = 1
			}

			public ValueEnum Begin = ValueEnum.ProjectStart;
			public DateTime DateCustom = DateTime.Today;

			public RecurringBeginAt Clone()
			{
				return (RecurringBeginAt)MemberwiseClone();
			}
		}

		public bool Status;
		public RecurringValueEnum Value = RecurringValueEnum.Weekly;
		public RecurringDaily IntervalDaily = new RecurringDaily();
		public RecurringWeekly IntervalWeekly = new RecurringWeekly();
		public RecurringMonthly IntervalMonthly = new RecurringMonthly();
		public RecurringBeginAt BeginAt = new RecurringBeginAt();
	}

	/// <summary>Progress lines at dates chosen one by one (boxed DateTime values).</summary>
	public class ProgressLinesDateList
	{
		public bool Status;
		public ArrayList List = new ArrayList();
	}

	/// <summary>Whether the progress points are taken from the tasks' current or baseline bars.</summary>
	public class ProgressLinesRelationTo
	{
		public enum ValueEnum
		{
			ActualPlan = 0,
			BaselinePlan = 1
		}

		public ValueEnum Value = ValueEnum.ActualPlan;
	}

	/// <summary>Look of the current progress line and of all others.</summary>
	public class ProgressLinesLineStyle
	{
		/// <summary>Line types, in the order of the dialog's list.</summary>
		public enum LineDashStyleEnum
		{
			Solid = 0, Dash = 1, Dot = 2, DashDot = 3, DashDotDot = 4, LongDash = 5
		}

		/// <summary>The 16 project colours, in the order of DrawShape.ScreenGantt.GetColor.</summary>
		public enum ColorEnum
		{
			Black = 0, Red, Yellow, Lime, Aqua, Blue, Fuchsia, White, Maroon, Green, Olive, Navy, Purple, Teal, Gray, Silver
		}

		public LineDashStyleEnum LineTypeCurrent = LineDashStyleEnum.Solid;
		public ColorEnum LineColorCurrent = ColorEnum.Red;
		/// <summary>Progress point shape: index of the dialog's shape list (DrawShape.ScreenGantt.PStartEnd number).</summary>
		public int LinePointShapeCurrent = 2;
		public ColorEnum LinePointColorCurrent = ColorEnum.Red;
		public LineDashStyleEnum LineTypeAllOther = LineDashStyleEnum.Solid;
		public ColorEnum LineColorAllOther = ColorEnum.Blue;
		public int LinePointShapeAllOther = 0;
		public ColorEnum LinePointColorAllOther = ColorEnum.Blue;

		public ProgressLinesLineStyle Clone()
		{
			return (ProgressLinesLineStyle)MemberwiseClone();
		}

		/// <summary>A pen of the colour (0-15) and line type (LineDashStyleEnum).</summary>
		public static Pen GetPen(int color, int type)
		{
			Pen p = new Pen(DrawShape.ScreenGantt.GetColor(color));
			switch ((LineDashStyleEnum)type)
			{
				case LineDashStyleEnum.Dash: p.DashStyle = DashStyle.Dash; break;
				case LineDashStyleEnum.Dot: p.DashStyle = DashStyle.Dot; break;
				case LineDashStyleEnum.DashDot: p.DashStyle = DashStyle.DashDot; break;
				case LineDashStyleEnum.DashDotDot: p.DashStyle = DashStyle.DashDotDot; break;
				case LineDashStyleEnum.LongDash: p.DashPattern = new float[] { 8, 3 }; break;
			}
			return p;
		}
	}

	/// <summary>Whether the date of each progress line is written at its top, in which format (timescale sample ID) and font.</summary>
	public class ProgressLinesDateDisplay
	{
		public bool Show;
		/// <summary>111: date format 1 of OptionsViewDate, the short date ("1/28/02"), as Project starts with; the dialog selects it.</summary>
		public int Value = 111;
		public Font Label = new Font("Arial", 8f);
	}

	/// <summary>How a progress line reaches the progress points (see ProgressLines.ProgressLinesDraw).</summary>
	public class ProgressLinesType
	{
		public enum TypeEnum
		{
			LeftTop = 0,
			RightTop = 1,
			LeftBottom = 2,
			RightBottom = 3
		}

		public TypeEnum Type = TypeEnum.LeftTop;
	}

	/// <summary>One progress line date: its DateTime (Data), its x in the chart and whether it is on screen.</summary>
	public class ProgressLineDataItem
	{
		public object Data;
		public int Left;
		public bool Visible;
		/// <summary>True for the line at the status or current date (drawn in the "current" style).</summary>
		public bool Current;

		public ProgressLineDataItem(DateTime date, bool current)
		{
			Data = date;
			Current = current;
		}
	}

	/// <summary>
	/// Where a task meets the progress lines, worked out while the chart draws (Task.ProgressLineStart:
	/// the start of its bar, Task.ProgressLineFinish: the point its work is complete through).
	/// </summary>
	public class ProgressLinePoint
	{
		private Task mTask;
		private bool mFinish;
		private bool mTaskVisible;
		private Point mMiddle;
		/// <summary>True once Middle was set since the task was last marked not visible.</summary>
		public bool HasMiddle;
		/// <summary>Top and bottom of the task's rows on the chart.</summary>
		public int Top;
		public int Bottom;

		public ProgressLinePoint(Task task, bool finish)
		{
			mTask = task;
			mFinish = finish;
		}

		public bool TaskVisible
		{
			get { return mTaskVisible; }
			set
			{
				mTaskVisible = value;
				if (!value)
					HasMiddle = false;
			}
		}

		/// <summary>The point on the task's bar where a progress line meets it.</summary>
		public Point Middle
		{
			get { return mMiddle; }
			set { mMiddle = value; HasMiddle = true; }
		}

		/// <summary>True when the points are taken from the baseline bar (asked for, and the task has one).</summary>
		private bool UsesBaseline(ProgressLinesRelationTo.ValueEnum relation)
		{
			return relation == ProgressLinesRelationTo.ValueEnum.BaselinePlan && mTask.BaselineStart != null && !mTask.BaselineStart.IsNull
				&& mTask.BaselineFinish != null && !mTask.BaselineFinish.IsNull;
		}

		/// <summary>The date the point is measured from: the start of the current or baseline bar.</summary>
		public MPPDate Start(ProgressLinesRelationTo.ValueEnum relation)
		{
			return UsesBaseline(relation) ? mTask.BaselineStart : mTask.Start;
		}

		/// <summary>
		/// Days from Start(relation) back to the point, as Task.Metrics.Start is counted (negative:
		/// the point lies after Start); NaN when the task has no progress point (blank or summary rows).
		/// </summary>
		public double MetricStart(ProgressLinesRelationTo.ValueEnum relation)
		{
			if (mTask.IsNull || mTask.Summary.Bool)
				return double.NaN;
			if (!mFinish)
				return 0;
			DateTime start = Start(relation).Date;
			DateTime finish = UsesBaseline(relation) ? mTask.BaselineFinish.Date : mTask.Finish.Date;
			return -(finish - start).TotalDays * (double)mTask.PercentComplete.Percent / 100.0;
		}
	}

	/// <summary>The progress lines of a Gantt chart view and the dates they are drawn at.</summary>
	public class ProgressLines
	{
		private MPPFile mFile;
		private SortedList mDates;

		public ProgressLinesAlwaysDisplayCurrent ProgressLinesAlwaysDisplayCurrent = new ProgressLinesAlwaysDisplayCurrent();
		public ProgressLinesRecurringIntervals ProgressLinesRecurringInterval = new ProgressLinesRecurringIntervals();
		public ProgressLinesDateList ProgressLinesDateList = new ProgressLinesDateList();
		public ProgressLinesRelationTo ProgressLinesRelationTo = new ProgressLinesRelationTo();
		public ProgressLinesLineStyle ProgressLinesLineStyle = new ProgressLinesLineStyle();
		public ProgressLinesDateDisplay ProgressLinesDateDisplay = new ProgressLinesDateDisplay();
		public ProgressLinesType ProgressLinesType = new ProgressLinesType();

		public ProgressLines(MPPFile file)
		{
			mFile = file;
		}

		/// <summary>
		/// The dates of the lines (DateTime keys, ProgressLineDataItem values), worked out from the
		/// settings on first use; setting it (to null) makes it be worked out again.
		/// </summary>
		public SortedList ProgressLineDates
		{
			get
			{
				if (mDates == null)
					mDates = ComputeDates();
				return mDates;
			}
			set { mDates = value; }
		}

		/// <summary>A deep copy, for another view or file.</summary>
		public ProgressLines Clone(MPPFile file)
		{
			ProgressLines p = new ProgressLines(file);
			p.ProgressLinesAlwaysDisplayCurrent.Status = ProgressLinesAlwaysDisplayCurrent.Status;
			p.ProgressLinesAlwaysDisplayCurrent.Value = ProgressLinesAlwaysDisplayCurrent.Value;
			ProgressLinesRecurringIntervals r = ProgressLinesRecurringInterval, pr = p.ProgressLinesRecurringInterval;
			pr.Status = r.Status;
			pr.Value = r.Value;
			pr.IntervalDaily = r.IntervalDaily.Clone();
			pr.IntervalWeekly = r.IntervalWeekly.Clone();
			pr.IntervalMonthly = r.IntervalMonthly.Clone();
			pr.BeginAt = r.BeginAt.Clone();
			p.ProgressLinesDateList.Status = ProgressLinesDateList.Status;
			p.ProgressLinesDateList.List = new ArrayList(ProgressLinesDateList.List);
			p.ProgressLinesRelationTo.Value = ProgressLinesRelationTo.Value;
			p.ProgressLinesLineStyle = ProgressLinesLineStyle.Clone();
			p.ProgressLinesDateDisplay.Show = ProgressLinesDateDisplay.Show;
			p.ProgressLinesDateDisplay.Value = ProgressLinesDateDisplay.Value;
			p.ProgressLinesDateDisplay.Label = (Font)ProgressLinesDateDisplay.Label.Clone();
			p.ProgressLinesType.Type = ProgressLinesType.Type;
			return p;
		}

		private DateTime ProjectStart
		{
			get { return mFile != null ? mFile.ProjectHeader.StartDate : DateTime.Today; }
		}

		private DateTime ProjectFinish
		{
			get { return mFile != null ? mFile.ProjectHeader.FinishDate : DateTime.Today; }
		}

		private bool IsWorkingDay(DateTime day)
		{
			MPXCalendar cal = mFile != null ? mFile.GetProjectCalendar() : null;
			if (cal != null)
				return cal.isWorkingDate(day);
			return day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday;
		}

		/// <summary>The date of the current progress line: the status date (or, without one, the current date) or today.</summary>
		private DateTime CurrentLineDate
		{
			get
			{
				if (mFile != null && ProgressLinesAlwaysDisplayCurrent.Value == ProgressLinesAlwaysDisplayCurrent.ValueEnum.ProjectStatusDate)
				{
					DateTime status = mFile.ProjectHeader.DateStatus;
					if (status != DateTime.MinValue)
						return status.Date;
				}
				if (mFile != null)
				{
					DateTime current = mFile.ProjectHeader.CurrentDate;
					if (current != DateTime.MinValue)
						return current.Date;
				}
				return DateTime.Today;
			}
		}

		private SortedList ComputeDates()
		{
			SortedList dates = new SortedList();
			if (ProgressLinesRecurringInterval.Status)
			{
				foreach (DateTime d in RecurringDates())
					dates[d] = new ProgressLineDataItem(d, false);
			}
			if (ProgressLinesDateList.Status && ProgressLinesDateList.List != null)
			{
				foreach (object o in ProgressLinesDateList.List)
				{
					DateTime d = ((DateTime)o).Date;
					dates[d] = new ProgressLineDataItem(d, false);
				}
			}
			if (ProgressLinesAlwaysDisplayCurrent.Status)
			{
				DateTime d = CurrentLineDate;
				dates[d] = new ProgressLineDataItem(d, true);
			}
			return dates;
		}

		/// <summary>The recurring dates from the begin date to the project's finish.</summary>
		private ArrayList RecurringDates()
		{
			ProgressLinesRecurringIntervals r = ProgressLinesRecurringInterval;
			ArrayList list = new ArrayList();
			DateTime begin = (r.BeginAt.Begin == ProgressLinesRecurringIntervals.RecurringBeginAt.ValueEnum.Calendar ? r.BeginAt.DateCustom : ProjectStart).Date;
			DateTime end = ProjectFinish.Date;
			switch (r.Value)
			{
				case ProgressLinesRecurringIntervals.RecurringValueEnum.Daily:
				{
					int every = Math.Max(1, (int)r.IntervalDaily.Every);
					bool workdays = r.IntervalDaily.Day == ProgressLinesRecurringIntervals.RecurringDaily.RecurringDailyEnum.Weekday;
					int n = 0;
					for (DateTime d = begin; d <= end; d = d.AddDays(1))
					{
						if (workdays && !IsWorkingDay(d))
							continue;
						if (n++ % every == 0)
							list.Add(d);
					}
					break;
				}
				case ProgressLinesRecurringIntervals.RecurringValueEnum.Weekly:
				{
					int every = Math.Max(1, (int)r.IntervalWeekly.Every);
					DateTime weekStart = begin.AddDays(-(int)begin.DayOfWeek);
					for (DateTime d = begin; d <= end; d = d.AddDays(1))
					{
						int week = (int)((d - weekStart).TotalDays / 7);
						if (week % every == 0 && r.IntervalWeekly.IsOn(d.DayOfWeek))
							list.Add(d);
					}
					break;
				}
				case ProgressLinesRecurringIntervals.RecurringValueEnum.Monthly:
				{
					ProgressLinesRecurringIntervals.RecurringMonthly m = r.IntervalMonthly;
					bool calendarDay = m.Value == ProgressLinesRecurringIntervals.RecurringMonthly.ValueEnum.CalendarDay;
					int every = Math.Max(1, (int)(calendarDay ? m.DayEvery : m.Every));
					for (DateTime month = new DateTime(begin.Year, begin.Month, 1); month <= end; month = month.AddMonths(every))
					{
						DateTime d = calendarDay
							? month.AddDays(Math.Min(Math.Max(1, m.DayValue), DateTime.DaysInMonth(month.Year, month.Month)) - 1)
							: SpecificDay(month, m.When, m.Type);
						if (d >= begin && d <= end)
							list.Add(d);
					}
					break;
				}
			}
			return list;
		}

		/// <summary>The When-th (or last) day of the month that is of the given type.</summary>
		private DateTime SpecificDay(DateTime month, ProgressLinesRecurringIntervals.RecurringMonthly.WhenEnum when, ProgressLinesRecurringIntervals.RecurringMonthly.TypeEnum type)
		{
			ArrayList days = new ArrayList();
			for (DateTime d = month; d.Month == month.Month; d = d.AddDays(1))
			{
				bool match;
				switch (type)
				{
					case ProgressLinesRecurringIntervals.RecurringMonthly.TypeEnum.Day: match = true; break;
					case ProgressLinesRecurringIntervals.RecurringMonthly.TypeEnum.Workday: match = IsWorkingDay(d); break;
					case ProgressLinesRecurringIntervals.RecurringMonthly.TypeEnum.NonworkingDay: match = !IsWorkingDay(d); break;
					default: match = (int)d.DayOfWeek == (int)type; break;
				}
				if (match)
					days.Add(d);
			}
			if (days.Count == 0)
				return DateTime.MaxValue;
			if (when == ProgressLinesRecurringIntervals.RecurringMonthly.WhenEnum.Last)
				return (DateTime)days[days.Count - 1];
			int i = (int)when - 1;
			return i < days.Count ? (DateTime)days[i] : DateTime.MaxValue;
		}

		/// <summary>
		/// Draws the progress lines of the visible dates (ProgressLineDataItem.Left/Visible, set while the
		/// background was drawn) over the tasks whose rows are on screen (Task.ProgressLineStart/Finish,
		/// set while the bars were drawn). A line runs down at its date and, in each row of a task that
		/// is late at that date (begun and not finished, or due to have begun), reaches out to the
		/// task's progress point. Type: Top - straight from the row's top to the point and back to its
		/// bottom; Bottom - across at the point's height. Left - to points behind the line only; Right -
		/// also to points ahead of it (tasks done past the line's date).
		/// </summary>
		public void ProgressLinesDraw(Graphics g, ViewData view, Size area, float step, float unitStep)
		{
			SortedList dates = ProgressLineDates;
			ProgressLinesType.TypeEnum type = ProgressLinesType.Type;
			bool across = type == ProgressLinesType.TypeEnum.LeftBottom || type == ProgressLinesType.TypeEnum.RightBottom;
			bool ahead = type == ProgressLinesType.TypeEnum.RightTop || type == ProgressLinesType.TypeEnum.RightBottom;
			ProgressLinesLineStyle s = ProgressLinesLineStyle;
			// The lines run down the chart's area: the clip when one is set (a printed page's body),
			// else the area from the top.
			RectangleF clip = g.ClipBounds;
			bool clipped = clip.Height < 100000;
			int top = clipped ? (int)clip.Top : 0, bottom = clipped ? (int)clip.Bottom : area.Height;
			foreach (ProgressLineDataItem item in dates.Values)
			{
				if (!item.Visible)
					continue;
				DateTime date = (DateTime)item.Data;
				// The line marks the end of its day.
				DateTime dateEnd = date.AddDays(1);
				int x = item.Left;
				Pen pen = item.Current ? ProgressLinesLineStyle.GetPen((int)s.LineColorCurrent, (int)s.LineTypeCurrent) : ProgressLinesLineStyle.GetPen((int)s.LineColorAllOther, (int)s.LineTypeAllOther);
				int shape = item.Current ? s.LinePointShapeCurrent : s.LinePointShapeAllOther;
				int shapeColor = (int)(item.Current ? s.LinePointColorCurrent : s.LinePointColorAllOther);
				ArrayList points = new ArrayList();
				points.Add(new Point(x, top));
				foreach (Task t in view.AllTasks)
				{
					if (!t.ProgressLineFinish.TaskVisible || t.IsNull || t.Summary.Bool)
						continue;
					double pct = (double)t.PercentComplete.Percent;
					ProgressLinePoint p = null;
					if (pct > 0 && pct < 100 && t.ProgressLineFinish.HasMiddle)
						p = t.ProgressLineFinish;
					else if (pct == 0 && t.Start.Date < dateEnd && t.ProgressLineStart.HasMiddle)
						p = t.ProgressLineStart;
					if (p == null || (!ahead && p.Middle.X > x))
						continue;
					if (across)
					{
						points.Add(new Point(x, p.Middle.Y));
						points.Add(p.Middle);
						points.Add(new Point(x, p.Middle.Y));
					}
					else
					{
						points.Add(new Point(x, p.Top));
						points.Add(p.Middle);
						points.Add(new Point(x, p.Bottom));
					}
					DrawShape.ScreenGantt.PStartEnd(g, shape, shapeColor, 0, p.Middle.X, p.Middle.Y - 4, 8);
				}
				points.Add(new Point(x, bottom));
				g.DrawLines(pen, (Point[])points.ToArray(typeof(Point)));
				if (ProgressLinesDateDisplay.Show)
				{
					string text = mFile != null ? mFile.DatePattern.GetTimescaleText(ProgressLinesDateDisplay.Value, date, ProjectStart, ProjectFinish) : date.ToShortDateString();
					using (Brush b = new SolidBrush(pen.Color))
						g.DrawString(text, ProgressLinesDateDisplay.Label, b, x + 2, top + 2);
				}
				pen.Dispose();
			}
		}
	}
}
