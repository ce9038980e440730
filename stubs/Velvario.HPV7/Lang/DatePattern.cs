// Replacement, written for this project, of the timescale label patterns of the Velvario.HPV7 library.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// One label format a timescale tier (or a progress line) can show: its id and a sample.
	/// </summary>
	public class TimescaleSample
	{
		private int mID;
		private string mText;

		public TimescaleSample(int id, string text)
		{
			mID = id;
			mText = text;
		}

		public int ID
		{
			get { return mID; }
		}

		public override string ToString()
		{
			return mText;
		}
	}

	/// <summary>
	/// The label formats of the timescale tiers. A label id names both the units and the format
	/// (samples for Sunday January 27, 2002 1:45 PM; "from start" counts from the project start):
	/// years 0 "2002", 1 "'02", 2 "02", 3 "Year 1", 4 "Y1", 5 "Year -1" (to the project finish);
	/// half years 10 "1st Half 2002", 11 "1st Half", 12 "H1 '02", 13 "H1", 14 "1", 15 "Half 1", 16 "H1"
	/// (from start); quarters 20 "1st Quarter 2002", 21 "1st Quarter", 22 "Q1 '02", 23 "Q1", 24 "1",
	/// 25 "Quarter 1", 26 "Q1" (from start), 27 "Qtr 1, 2002"; months 30 "January 2002", 31 "Jan '02",
	/// 32 "January", 33 "Jan", 34 "J", 35 "1", 36 "1/02", 37 "Month 1", 38 "M1" (from start);
	/// thirds of months 40 "B" (beginning, middle, end), 41 "Jan 21", 42 "21", 43 "1/21";
	/// weeks 50 "January 27, 2002", 51 "Jan 27, '02", 52 "January 27", 53 "Jan 27", 54 "27",
	/// 55 "Sun 1/27/02", 56 "1/27/02", 57 "1/27", 58 "Week 5", 59 "W5" (of the year), 60 "Week 1",
	/// 61 "W1" (from start), 62 "Sun Jan 27, '02";
	/// days 70 "Sunday, January 27, 2002", 71 "January 27, 2002", 72 "Jan 27, '02", 73 "Sun 1/27/02",
	/// 74 "1/27/02", 75 "Sun Jan 27", 76 "Sun 27", 77 "January 27", 78 "Jan 27", 79 "1/27", 80 "27",
	/// 81 "Sunday", 82 "Sun", 83 "S", 84 "Day 1", 85 "D1" (from start), 86 "27" (day of the year);
	/// hours 90 "1:00 PM", 91 "13", 92 "1 PM", 93 "Sun 1:00 PM", 94 "1/27 1:00 PM";
	/// minutes 100 "1:45 PM", 101 "45", 102 "Sun 1:45 PM", 103 "1/27 1:45 PM";
	/// dates (progress lines) 110 + n: the date format n of OptionsViewDate.
	/// </summary>
	public class MPPDatePattern
	{
		private Lang mLang;
		private OptionsViewDate mDates;
		private Hashtable mSizes = new Hashtable();

		public MPPDatePattern(Lang lang)
		{
			mLang = lang;
			mDates = new OptionsViewDate(lang);
		}

		/// <summary>
		/// The label id a tier (1 bottom, 2 middle, 3 top) shows by default for these units.
		/// </summary>
		public int GetTimescaleDefaultID(int tier, UnitsTypes units)
		{
			int[] ids;
			switch (units)
			{
				case UnitsTypes.YEAR: ids = new int[] { 0, 0, 0 }; break;
				case UnitsTypes.HALF: ids = new int[] { 13, 12, 10 }; break;
				case UnitsTypes.QUARTER: ids = new int[] { 23, 22, 27 }; break;
				case UnitsTypes.MONTH: ids = new int[] { 33, 31, 30 }; break;
				case UnitsTypes.TENDAY: ids = new int[] { 40, 41, 41 }; break;
				case UnitsTypes.WEEK: ids = new int[] { 53, 51, 51 }; break;
				case UnitsTypes.DAY: ids = new int[] { 83, 75, 73 }; break;
				case UnitsTypes.HOUR: ids = new int[] { 92, 93, 93 }; break;
				case UnitsTypes.MINUTE: ids = new int[] { 101, 100, 102 }; break;
				default: ids = new int[] { 110 + 9, 110 + 9, 110 + 9 }; break;
			}
			return ids[Math.Max(1, Math.Min(3, tier)) - 1];
		}

		/// <summary>
		/// Every label format of these units, each with a sample of today; null for units that
		/// have none.
		/// </summary>
		public ArrayList GetTimescaleSamples(UnitsTypes units)
		{
			int first, last;
			switch (units)
			{
				case UnitsTypes.YEAR: first = 0; last = 5; break;
				case UnitsTypes.HALF: first = 10; last = 16; break;
				case UnitsTypes.QUARTER: first = 20; last = 27; break;
				case UnitsTypes.MONTH: first = 30; last = 38; break;
				case UnitsTypes.TENDAY: first = 40; last = 43; break;
				case UnitsTypes.WEEK: first = 50; last = 62; break;
				case UnitsTypes.DAY: first = 70; last = 86; break;
				case UnitsTypes.HOUR: first = 90; last = 94; break;
				case UnitsTypes.MINUTE: first = 100; last = 103; break;
				case UnitsTypes.Date: first = 110; last = 110 + OptionsViewDate.Count - 1; break;
				default: return null;
			}
			DateTime now = DateTime.Now;
			DateTime start = new DateTime(now.Year, 1, 1);
			ArrayList samples = new ArrayList();
			for (int id = first; id <= last; id++)
				samples.Add(new TimescaleSample(id, GetTimescaleText(id, now, start, now)));
			return samples;
		}

		/// <summary>
		/// The width in pixels, at 100%, of one label of the bottom tier: its widest label over a
		/// year of dates, with a margin, and no less than the timescale's MinSize.
		/// </summary>
		public int GetSize(Timescale timescale)
		{
			int label = timescale.BottomTier.Label;
			if (mSizes.ContainsKey(label))
				return Math.Max((int)mSizes[label], timescale.MinSize);
			DateTime date = new DateTime(DateTime.Now.Year, 1, 1);
			DateTime start = date;
			float width = 0;
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Font font = new Font("Arial", 8f))
			{
				for (int i = 0; i < 24; i++)
				{
					DateTime sample = date.AddDays(i * 15 + i % 7).AddHours(i);
					width = Math.Max(width, g.MeasureString(GetTimescaleText(label, sample, start, date.AddYears(1)), font).Width);
				}
			}
			int size = (int)Math.Ceiling(width) + 6;
			mSizes[label] = size;
			return Math.Max(size, timescale.MinSize);
		}

		/// <summary>
		/// The label of the date in the format with this label id.
		/// </summary>
		public string GetTimescaleText(int label, DateTime date, DateTime projectStart, DateTime projectFinish)
		{
			DateTimeFormatInfo n = OptionsViewDate.Names(mLang);
			int half = (date.Month - 1) / 6 + 1, quarter = (date.Month - 1) / 3 + 1;
			int third = date.Day < 11 ? 0 : date.Day < 21 ? 1 : 2;
			string md = mDates.Format(date, 12);
			switch (label)
			{
				case 0: return date.ToString("yyyy", n);
				case 1: return date.ToString("\\'yy", n);
				case 2: return date.ToString("yy", n);
				case 3: return Text("kDatePattern_Year") + " " + (date.Year - projectStart.Year + 1);
				case 4: return Text("kDatePattern_Y") + (date.Year - projectStart.Year + 1);
				case 5: return Text("kDatePattern_Year") + " " + (date.Year - projectFinish.Year - 1);
				case 10: return Ordinal(half) + " " + Text("kDatePattern_Half") + " " + date.Year;
				case 11: return Ordinal(half) + " " + Text("kDatePattern_Half");
				case 12: return Text("kDatePattern_H") + half + date.ToString(" \\'yy", n);
				case 13: return Text("kDatePattern_H") + half;
				case 14: return half.ToString();
				case 15: return Text("kDatePattern_Half") + " " + (Months(projectStart, date) / 6 + 1);
				case 16: return Text("kDatePattern_H") + (Months(projectStart, date) / 6 + 1);
				case 20: return Ordinal(quarter) + " " + Text("kDatePattern_Quarter") + " " + date.Year;
				case 21: return Ordinal(quarter) + " " + Text("kDatePattern_Quarter");
				case 22: return Text("kDatePattern_Q") + quarter + date.ToString(" \\'yy", n);
				case 23: return Text("kDatePattern_Q") + quarter;
				case 24: return quarter.ToString();
				case 25: return Text("kDatePattern_Quarter") + " " + (Months(projectStart, date) / 3 + 1);
				case 26: return Text("kDatePattern_Q") + (Months(projectStart, date) / 3 + 1);
				case 27: return Text("kDatePattern_Qtr") + " " + quarter + ", " + date.Year;
				case 30: return date.ToString("MMMM yyyy", n);
				case 31: return date.ToString("MMM \\'yy", n);
				case 32: return date.ToString("MMMM", n);
				case 33: return date.ToString("MMM", n);
				case 34: return date.ToString("MMM", n).Substring(0, 1);
				case 35: return date.Month.ToString();
				case 36: return date.ToString("M'/'yy", n);
				case 37: return Text("kDatePattern_Month") + " " + (Months(projectStart, date) + 1);
				case 38: return Text("kDatePattern_M") + (Months(projectStart, date) + 1);
				case 40: return Text(third == 0 ? "kDatePattern_Beginning" : third == 1 ? "kDatePattern_Middle" : "kDatePattern_End");
				case 41: return date.ToString("MMM d", n);
				case 42: return date.Day.ToString();
				case 43: return md;
				case 50: return date.ToString("MMMM d, yyyy", n);
				case 51: return date.ToString("MMM d, \\'yy", n);
				case 52: return date.ToString("MMMM d", n);
				case 53: return date.ToString("MMM d", n);
				case 54: return date.Day.ToString();
				case 55: return date.ToString("ddd ", n) + mDates.Format(date, 1);
				case 56: return mDates.Format(date, 1);
				case 57: return md;
				case 58: return Text("kDatePattern_Week") + " " + WeekOfYear(date, n);
				case 59: return Text("kDatePattern_W") + WeekOfYear(date, n);
				case 60: return Text("kDatePattern_Week") + " " + (Days(projectStart, date) / 7 + 1);
				case 61: return Text("kDatePattern_W") + (Days(projectStart, date) / 7 + 1);
				case 62: return date.ToString("ddd MMM d, \\'yy", n);
				case 70: return date.ToString("dddd, MMMM d, yyyy", n);
				case 71: return date.ToString("MMMM d, yyyy", n);
				case 72: return date.ToString("MMM d, \\'yy", n);
				case 73: return date.ToString("ddd ", n) + mDates.Format(date, 1);
				case 74: return mDates.Format(date, 1);
				case 75: return date.ToString("ddd MMM d", n);
				case 76: return date.ToString("ddd d", n);
				case 77: return date.ToString("MMMM d", n);
				case 78: return date.ToString("MMM d", n);
				case 79: return md;
				case 80: return date.Day.ToString();
				case 81: return date.ToString("dddd", n);
				case 82: return date.ToString("ddd", n);
				case 83: return date.ToString("ddd", n).Substring(0, 1);
				case 84: return Text("kDatePattern_Day") + " " + (Days(projectStart, date) + 1);
				case 85: return Text("kDatePattern_D") + (Days(projectStart, date) + 1);
				case 86: return date.DayOfYear.ToString();
				case 90: return date.ToString(n.ShortTimePattern, n);
				case 91: return date.ToString("HH", n);
				case 92: return date.ToString("h tt", n).Trim();
				case 93: return date.ToString("ddd " + n.ShortTimePattern, n);
				case 94: return md + " " + date.ToString(n.ShortTimePattern, n);
				case 100: return date.ToString(n.ShortTimePattern, n);
				case 101: return date.ToString("mm", n);
				case 102: return date.ToString("ddd " + n.ShortTimePattern, n);
				case 103: return md + " " + date.ToString(n.ShortTimePattern, n);
				default:
					if (label >= 110 && label < 110 + OptionsViewDate.Count)
						return mDates.Format(date, label - 110);
					return mDates.Format(date, 1);
			}
		}

		private string Text(string key)
		{
			return mLang.ValueForKey(key);
		}

		private string Ordinal(int number)
		{
			return Text("kDatePattern_Ordinal" + number);
		}

		private static int Months(DateTime from, DateTime to)
		{
			return (to.Year - from.Year) * 12 + to.Month - from.Month;
		}

		private static int Days(DateTime from, DateTime to)
		{
			return (int)Math.Floor((to.Date - from.Date).TotalDays);
		}

		private static int WeekOfYear(DateTime date, DateTimeFormatInfo names)
		{
			return names.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstDay, names.FirstDayOfWeek);
		}
	}
}
