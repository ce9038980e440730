// Replacement, written for this project, of the calendar of the plan library Velvario.HPV7.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// A base or resource calendar: for each weekday whether it works (or, in a resource calendar, follows its
	/// base calendar) and its working hours, plus exceptions (date ranges that are non-working, or working with
	/// their own hours). Times are minutes after midnight; a range may end at 1440 (midnight).
	/// </summary>
	public class MPXCalendar : ICloneable
	{
		/// <summary>Kinds of a weekday, numbered as in MPX: 0 non-working, 1 working, 2 as the base calendar.</summary>
		public enum DayType
		{
			NonWorking = 0, Working = 1, Default = 2
		}

		private class CalendarException
		{
			public DateTime From;
			public DateTime To;
			public bool Working;
			public ArrayList Ranges = new ArrayList();

			public object MemberwiseCopy()
			{
				return MemberwiseClone();
			}
		}

		private string mName;
		private int mID;
		private int mUniqueID;
		private MPPFile mParentFile;
		private MPXCalendar mBaseCalendar;
		private DayType[] mDays = new DayType[7];
		private ArrayList[] mHours = new ArrayList[7];
		private ArrayList mExceptions = new ArrayList();

		/// <summary>A base calendar with no working day; set the days with SetDay and AddHours.</summary>
		public MPXCalendar(string name)
		{
			mName = name;
			for (int i = 0; i < 7; i++)
				mHours[i] = new ArrayList();
		}

		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		/// <summary>Number of the calendar in its plan; below 0 for a calendar that may not be changed.</summary>
		public int ID
		{
			get { return mID; }
			set { mID = value; }
		}

		public int UniqueID
		{
			get { return mUniqueID; }
			set { mUniqueID = value; }
		}

		public MPPFile ParentFile
		{
			get { return mParentFile; }
			set { mParentFile = value; }
		}

		/// <summary>The base calendar a resource calendar follows on its Default days; null for a base calendar.</summary>
		public MPXCalendar BaseCalendar
		{
			get { return mBaseCalendar; }
			set { mBaseCalendar = value; }
		}

		public override string ToString()
		{
			return mName;
		}

		public object Clone()
		{
			MPXCalendar copy = (MPXCalendar)MemberwiseClone();
			copy.mDays = (DayType[])mDays.Clone();
			copy.mHours = new ArrayList[7];
			for (int i = 0; i < 7; i++)
				copy.mHours[i] = (ArrayList)mHours[i].Clone();
			copy.mExceptions = new ArrayList();
			foreach (CalendarException e in mExceptions)
			{
				CalendarException c = (CalendarException)e.MemberwiseCopy();
				c.Ranges = (ArrayList)e.Ranges.Clone();
				copy.mExceptions.Add(c);
			}
			return copy;
		}

		/// <summary>Sets the kind of a weekday.</summary>
		public void SetDay(DayOfWeek day, DayType type)
		{
			mDays[(int)day] = type;
		}

		public DayType GetDay(DayOfWeek day)
		{
			return mDays[(int)day];
		}

		/// <summary>Adds a working range (minutes after midnight) to a weekday.</summary>
		public void AddHours(DayOfWeek day, int fromMinute, int toMinute)
		{
			if (toMinute == 0)
				toMinute = 1440;
			if (toMinute > fromMinute)
				mHours[(int)day].Add(new int[] { fromMinute, toMinute });
		}

		/// <summary>The working ranges (int[2], minutes after midnight) set for a weekday with AddHours.</summary>
		internal ArrayList GetHours(DayOfWeek day)
		{
			return (ArrayList)mHours[(int)day].Clone();
		}

		/// <summary>The exceptions, each as object[] { DateTime from, DateTime to, bool working, ArrayList ranges }.</summary>
		internal ArrayList GetExceptions()
		{
			ArrayList list = new ArrayList();
			foreach (CalendarException e in mExceptions)
				list.Add(new object[] { e.From, e.To, e.Working, e.Ranges.Clone() });
			return list;
		}

		/// <summary>Adds an exception from one date to another (both days included); a working exception may
		/// have working ranges of its own (see AddExceptionHours), without any it works the standard hours.</summary>
		public void AddException(DateTime from, DateTime to, bool working)
		{
			CalendarException e = new CalendarException();
			e.From = from.Date;
			e.To = to.Date < from.Date ? from.Date : to.Date;
			e.Working = working;
			mExceptions.Add(e);
		}

		/// <summary>Adds a working range to the exception added last.</summary>
		public void AddExceptionHours(int fromMinute, int toMinute)
		{
			if (mExceptions.Count == 0)
				return;
			if (toMinute == 0)
				toMinute = 1440;
			if (toMinute > fromMinute)
				((CalendarException)mExceptions[mExceptions.Count - 1]).Ranges.Add(new int[] { fromMinute, toMinute });
		}

		/// <summary>The standard hours of a working day when a calendar gives none: 8:00-12:00, 13:00-17:00.</summary>
		private static readonly ArrayList sStandardHours = new ArrayList(new int[][] { new int[] { 480, 720 }, new int[] { 780, 1020 } });

		/// <summary>The working ranges of a weekday when no exception applies.</summary>
		private ArrayList WeekdayRanges(DayOfWeek day)
		{
			switch (mDays[(int)day])
			{
				case DayType.Working:
					return mHours[(int)day].Count > 0 ? mHours[(int)day] : sStandardHours;
				case DayType.Default:
					return mBaseCalendar != null ? mBaseCalendar.WeekdayRanges(day) : sStandardHours;
				default:
					return new ArrayList();
			}
		}

		/// <summary>The working ranges (int[2], minutes after midnight, in order) of a date.</summary>
		internal ArrayList WorkingRanges(DateTime date)
		{
			date = date.Date;
			for (int i = mExceptions.Count - 1; i >= 0; i--)
			{
				CalendarException e = (CalendarException)mExceptions[i];
				if (date >= e.From && date <= e.To)
				{
					if (!e.Working)
						return new ArrayList();
					return e.Ranges.Count > 0 ? e.Ranges : WeekdayRanges(date.DayOfWeek).Count > 0 ? WeekdayRanges(date.DayOfWeek) : sStandardHours;
				}
			}
			if (mBaseCalendar != null && mDays[(int)date.DayOfWeek] == DayType.Default)
				return mBaseCalendar.WorkingRanges(date);
			return WeekdayRanges(date.DayOfWeek);
		}

		/// <summary>True when the date has working time.</summary>
		public bool isWorkingDate(DateTime date)
		{
			return WorkingRanges(date).Count > 0;
		}

		/// <summary>True when some working time falls between the two moments.</summary>
		public bool isWorkingRange(DateTime start, DateTime finish)
		{
			return GetWorkingMinutes(start, finish) > 0;
		}

		/// <summary>Working minutes between two moments (0 when finish is not after start).</summary>
		public double GetWorkingMinutes(DateTime start, DateTime finish)
		{
			if (finish <= start)
				return 0;
			double minutes = 0;
			for (DateTime day = start.Date; day < finish; day = day.AddDays(1))
			{
				foreach (int[] r in WorkingRanges(day))
				{
					DateTime a = day.AddMinutes(r[0]), b = day.AddMinutes(r[1]);
					if (a < start) a = start;
					if (b > finish) b = finish;
					if (b > a)
						minutes += (b - a).TotalMinutes;
				}
			}
			return minutes;
		}

		/// <summary>The moment reached after the given working minutes from start; with 0 minutes, start itself.
		/// A calendar without any working day counts clock time.</summary>
		public DateTime AddWorkingMinutes(DateTime start, double minutes)
		{
			if (minutes <= 0)
				return start;
			if (!HasWorkingDays())
				return start.AddMinutes(minutes);
			DateTime day = start.Date;
			while (true)
			{
				foreach (int[] r in WorkingRanges(day))
				{
					DateTime a = day.AddMinutes(r[0]), b = day.AddMinutes(r[1]);
					if (b <= start)
						continue;
					if (a < start) a = start;
					double span = (b - a).TotalMinutes;
					if (span >= minutes)
						return a.AddMinutes(minutes);
					minutes -= span;
				}
				day = day.AddDays(1);
			}
		}

		/// <summary>The first working moment at or after the given one.</summary>
		public DateTime NextWorkingTime(DateTime start)
		{
			if (!HasWorkingDays())
				return start;
			for (DateTime day = start.Date; ; day = day.AddDays(1))
				foreach (int[] r in WorkingRanges(day))
				{
					DateTime b = day.AddMinutes(r[1]);
					if (b > start)
					{
						DateTime a = day.AddMinutes(r[0]);
						return a > start ? a : start;
					}
				}
		}

		/// <summary>The end of the day's last working range on the date (or the date itself on a free day).</summary>
		internal DateTime EndOfWorkingDay(DateTime date)
		{
			ArrayList ranges = WorkingRanges(date);
			return ranges.Count == 0 ? date.Date : date.Date.AddMinutes(((int[])ranges[ranges.Count - 1])[1]);
		}

		private bool HasWorkingDays()
		{
			DateTime monday = new DateTime(2001, 1, 1);
			for (int i = 0; i < 7; i++)
				if (WeekdayRanges(monday.AddDays(i).DayOfWeek).Count > 0)
					return true;
			return false;
		}

		/// <summary>Days from one moment to another, counted on the clock (fractions of a day included).</summary>
		public double getDistance(DateTime start, DateTime finish)
		{
			return (finish - start).TotalDays;
		}

		/// <summary>Whole calendar days from the day of one moment to the day of another.</summary>
		public double getFullDistance(DateTime start, DateTime finish)
		{
			return (finish.Date - start.Date).TotalDays;
		}

		/// <summary>A calendar named Standard, Monday to Friday 8:00-12:00 and 13:00-17:00, for a plan that
		/// defines none.</summary>
		internal static MPXCalendar CreateStandard(string name)
		{
			MPXCalendar calendar = new MPXCalendar(name);
			for (int i = 1; i <= 5; i++)
				calendar.SetDay((DayOfWeek)i, DayType.Working);
			return calendar;
		}
	}
}
