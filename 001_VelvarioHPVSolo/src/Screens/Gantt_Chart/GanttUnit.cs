/*
 * Provides static date arithmetic and labels for Gantt chart timescale units, switching on
 * UnitsTypes from minutes up to years. SetStart and SetStartCount floor a date to the start of one
 * unit or of a group of mCount units. SetFinish moves a date to the next unit boundary, and
 * SetFinishCount builds on SetFinish, UnitsDif and AddUnit to round a range up to whole groups.
 * GetUnitSize and GetStep turn a unit's pixel width into pixels per day. The three text methods
 * build tier labels using the date order and separator read from Global.app.OptionsViewDate.
 */
using System;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Screens.Gantt_Chart
{
	/// <summary>
	/// Has no fields, only static methods. Each date method returns its input unchanged when the
	/// unit matches no case.
	/// </summary>
	public class GanttUnit
	{
		/// <summary>
		/// Moves mDate by count units, going back for negative counts. Calendar units use
		/// DateTime.AddMonths or AddYears, which clamp a day past the target month's end to that
		/// month's last day.
		/// </summary>
		public static DateTime AddUnit(DateTime mDate, UnitsTypes mUnitType, int count)
		{
			DateTime returnDate = mDate;
			int day;
			switch (mUnitType)
			{
				case UnitsTypes.MINUTE:
					returnDate = mDate.AddMinutes(count);
					break;
				case UnitsTypes.HOUR:
					returnDate = mDate.AddHours(count);
					break;
				case UnitsTypes.DAY:
					returnDate = mDate.AddDays(count);
					break;
				case UnitsTypes.WEEK:
					returnDate = mDate.AddDays(count * 7);
					break;
				// Treats each month as three ten-day periods starting on the 1st, 11th and 21st.
				case UnitsTypes.TENDAY:
					// Every full three periods become one month; the remainder then shifts the day
					// by 10 per period.
					returnDate = mDate.AddMonths(count / 3);
					day = mDate.Day + 10 * (count % 3);
					// From day 21 with count 1, day becomes 31, so the month is bumped and day
					// becomes 1, and AddDays(1 - 21) lands on the next month's 1st. From day 1
					// with count -1, count / 3 is 0 and count % 3 is -1 because C# truncates
					// toward zero, so day is -9; the month drops and day becomes 21.
					if (day < 0)
					{
						returnDate = returnDate.AddMonths(-1);
						day += 30;
					} 
					else if (day > 30)
					{
						returnDate = returnDate.AddMonths(1);
						day -= 30;
					}
					// Applies the result as a day delta, which keeps the time of day.
					returnDate = returnDate.AddDays(day - mDate.Day);
					break;
				case UnitsTypes.MONTH:
					returnDate = mDate.AddMonths(count);
					break;
				case UnitsTypes.QUARTER:
					returnDate = mDate.AddMonths(count * 3);
					break;
				case UnitsTypes.HALF:
					returnDate = mDate.AddMonths(count * 6);
					break;
				case UnitsTypes.YEAR:
					returnDate = mDate.AddYears(count);
					break;
			}
			return returnDate;
		}

		/// <summary>
		/// Floors mDate to the start of the unit containing it and drops all finer fields.
		/// Quarters, halves and years always align to January here.
		/// </summary>
		public static DateTime SetStart(DateTime mDate, UnitsTypes mUnitType, int mYearStartMonth, int mWeekStartDay)
		{
			DateTime returnDate = mDate;
			int day;
			switch (mUnitType)
			{
				case UnitsTypes.MINUTE:
					returnDate = new DateTime(mDate.Year, mDate.Month, mDate.Day, mDate.Hour, mDate.Minute, 0);
					break;
				case UnitsTypes.HOUR:
					returnDate = new DateTime(mDate.Year, mDate.Month, mDate.Day, mDate.Hour, 0, 0);
					break;
				case UnitsTypes.DAY:
					returnDate = new DateTime(mDate.Year, mDate.Month, mDate.Day, 0, 0, 0);
					break;
				case UnitsTypes.WEEK:
					// The dividend runs from -13 to -1, so the C# remainder is between -6 and 0
					// and always moves back to the week start (DayOfWeek counts Sunday as 0). With
					// weeks starting on Monday (1), a Wednesday gives (1 - 3 - 7) % 7 = -2, and a
					// Sunday gives -6.
					returnDate = mDate.AddDays((mWeekStartDay - Convert.ToInt32(returnDate.DayOfWeek) - 7) % 7);
					// AddDays keeps the time of day, so it is zeroed afterwards.
					returnDate = new DateTime(returnDate.Year, returnDate.Month, returnDate.Day, 0, 0, 0);
					break;
				case UnitsTypes.TENDAY:
					// Caps day 31 at 30 so it falls in the third period. Without the cap, (31 - 1)
					// / 10 * 10 + 1 would give 31.
					day = mDate.Day < 31 ? mDate.Day : 30; 
					// Day 15 gives 14 / 10 * 10 + 1 = 11, and day 30 gives 21.
					returnDate = new DateTime(mDate.Year, mDate.Month, ((day - 1) / 10) * 10 + 1, 0, 0, 0);
					break;
				case UnitsTypes.MONTH:
					returnDate = new DateTime(mDate.Year, mDate.Month, 1, 0, 0, 0);
					break;
				case UnitsTypes.QUARTER:
					// Month 5 gives (4 / 3) * 3 + 1 = 4, the start of the second quarter.
					returnDate = new DateTime(mDate.Year, ((mDate.Month - 1) / 3) * 3 + 1, 1, 0, 0, 0);
					break;
				case UnitsTypes.HALF:
					returnDate = new DateTime(mDate.Year, ((mDate.Month - 1) / 6) * 6 + 1, 1, 0, 0, 0);
					break;
				case UnitsTypes.YEAR:
					returnDate = new DateTime(mDate.Year, 1, 1, 0, 0, 0);
					break;
			}
			return returnDate;
		}

		/// <summary>
		/// Like SetStart, but floors to a multiple of mCount units counted from the hour, the week
		/// start or January, depending on the unit. Units that divide by mCount reject zero. WEEK,
		/// TENDAY and YEAR ignore mCount.
		/// </summary>
		public static DateTime SetStartCount(DateTime mDate, UnitsTypes mUnitType, int mYearStartMonth, int mWeekStartDay, int mCount)
		{
			DateTime returnDate = mDate;
			int month = 1;
			int quarter = 1;
			int day;
			switch (mUnitType)
			{
				case UnitsTypes.MINUTE:
					if (mCount == 0)
					{
						throw new System.Exception("GanttUnit.SetStartCount: mCount is 0. Avoided divide by 0.");
					}
					// Minute 47 with mCount 15 becomes 45.
					returnDate = new DateTime(mDate.Year, mDate.Month, mDate.Day, mDate.Hour, mDate.Minute / mCount * mCount, 0);
					break;
				case UnitsTypes.HOUR:
					if (mCount == 0)
					{
						throw new System.Exception("GanttUnit.SetStartCount: mCount is 0. Avoided divide by 0.");
					}
					returnDate = new DateTime(mDate.Year, mDate.Month, mDate.Day, mDate.Hour / mCount * mCount, 0, 0);
					break;
				case UnitsTypes.DAY:
					if (mCount == 0)
					{
						throw new System.Exception("GanttUnit.SetStartCount: mCount is 0. Avoided divide by 0.");
					}
					// First steps back to the week start, keeping mDate's time of day.
					returnDate = mDate.AddDays((mWeekStartDay - Convert.ToInt32(returnDate.DayOfWeek) - 7) % 7);
					// Both dates share the same time, so the difference is a whole number of days
					// from 0 to 6. With weeks starting Monday, a Thursday gives 3; with mCount 2
					// that floors to 2, which is the Wednesday.
					day = mDate.Subtract(returnDate).Days;
					returnDate = returnDate.AddDays(day / mCount * mCount);
					returnDate = new DateTime(returnDate.Year, returnDate.Month, returnDate.Day, 0, 0, 0);
					break;
				case UnitsTypes.WEEK:
					returnDate = mDate.AddDays((mWeekStartDay - Convert.ToInt32(returnDate.DayOfWeek) - 7) % 7);
					// Same week-start floor as SetStart.
					returnDate = new DateTime(returnDate.Year, returnDate.Month, returnDate.Day);
					break;
				case UnitsTypes.TENDAY:
					day = mDate.Day < 31 ? mDate.Day : 30; 
					returnDate = new DateTime(mDate.Year, mDate.Month, ((day - 1) / 10) * 10 + 1, 0, 0, 0);
					break;
				case UnitsTypes.MONTH:
					if (mCount == 0)
					{
						throw new System.Exception("GanttUnit.SetStartCount: mCount is 0. Avoided divide by 0.");
					}
					// Month 8 with mCount 3 gives 7 / 3 * 3 + 1 = 7, so the result is July 1.
					month = (mDate.Month - 1) / mCount * mCount + 1;
					returnDate = new DateTime(mDate.Year, 1, 1, 0, 0, 0);
					returnDate = returnDate.AddMonths(month - 1);
					break;
				case UnitsTypes.QUARTER:
					if (mCount == 0)
					{
						throw new System.Exception("GanttUnit.SetStartCount: mCount is 0. Avoided divide by 0.");
					}
					// Holds the zero-based quarter index, 0 to 3. Month 8 gives 2; with mCount 2
					// the month is 2 / 2 * 2 * 3 + 1 = 7.
					quarter = (mDate.Month - 1) / 3;
					month = quarter / mCount * mCount * 3 + 1;
					returnDate = new DateTime(mDate.Year, 1, 1, 0, 0, 0);
					returnDate = returnDate.AddMonths(month - 1);
					break;
				case UnitsTypes.HALF:
					if (mCount == 0)
					{
						throw new System.Exception("GanttUnit.SetStartCount: mCount is 0. Avoided divide by 0.");
					}
					// Reuses quarter for the zero-based half index, 0 or 1. With mCount 2, any
					// month floors to January.
					quarter = (mDate.Month - 1) / 6;
					month = quarter / mCount * mCount * 6 + 1;
					returnDate = new DateTime(mDate.Year, 1, 1, 0, 0, 0);
					returnDate = returnDate.AddMonths(month - 1);
					break;
				case UnitsTypes.YEAR:
					returnDate = new DateTime(mDate.Year, 1, 1, 0, 0, 0);
					break;
			}
			return returnDate;
		}

		/// <summary>
		/// Returns the exclusive end of the unit containing mDate, which is the start of the next
		/// unit. A date already on a boundary still moves a whole unit forward.
		/// </summary>
		public static DateTime SetFinish(DateTime mDate, UnitsTypes mUnitType, int mYearStartMonth, int mWeekStartDay)
		{
			DateTime returnDate = mDate;
			int day;
			switch (mUnitType)
			{
				case UnitsTypes.MINUTE:
					returnDate = new DateTime(mDate.Year, mDate.Month, mDate.Day, mDate.Hour, mDate.Minute, 0);
					returnDate = returnDate.AddMinutes(1);
					break;
				case UnitsTypes.HOUR:
					returnDate = new DateTime(mDate.Year, mDate.Month, mDate.Day, mDate.Hour, 0, 0);
					returnDate = returnDate.AddHours(1);
					break;
				case UnitsTypes.DAY:
					returnDate = new DateTime(mDate.Year, mDate.Month, mDate.Day, 0, 0, 0);
					returnDate = returnDate.AddDays(1);
					break;
				case UnitsTypes.WEEK:
					returnDate = new DateTime(mDate.Year, mDate.Month, mDate.Day, 0, 0, 0);
					// Adds 7 to the SetStart offset of -6 to 0, giving 1 to 7 days ahead. With
					// weeks starting Monday, a Wednesday moves 5 days to the next Monday, and a
					// Monday moves 7.
					returnDate = returnDate.AddDays((mWeekStartDay - Convert.ToInt32(returnDate.DayOfWeek) - 7) % 7 + 7);
					break;
				case UnitsTypes.TENDAY:
					day = mDate.Day < 31 ? mDate.Day : 30; 
					returnDate = new DateTime(mDate.Year, mDate.Month, ((day - 1) / 10) * 10 + 1, 0, 0, 0);
					// Relies on AddUnit stepping cleanly from the 1st, 11th or 21st to the next
					// period start.
					returnDate = AddUnit(returnDate, UnitsTypes.TENDAY, 1);
					break;
				case UnitsTypes.MONTH:
					returnDate = new DateTime(mDate.Year, mDate.Month, 1, 0, 0, 0);
					returnDate = returnDate.AddMonths(1);
					break;
				case UnitsTypes.QUARTER:
					returnDate = new DateTime(mDate.Year, 1, 1, 0, 0, 0);
					// Month 5 gives (1 + 1) * 3 = 6 months past January, which is July 1. December
					// gives 12, which is January 1 of the next year.
					returnDate = returnDate.AddMonths(((mDate.Month - 1) / 3 + 1) * 3);
					break;
				case UnitsTypes.HALF:
					returnDate = new DateTime(mDate.Year, 1, 1, 0, 0, 0);
					returnDate = returnDate.AddMonths(((mDate.Month - 1) / 6 + 1) * 6);
					break;
				case UnitsTypes.YEAR:
					returnDate = new DateTime(mDate.Year + 1, 1, 1, 0, 0, 0);
					break;
			}
			return returnDate;
		}

		/// <summary>
		/// Rounds the unit end of mDate up so that the span from mStart is a whole number of
		/// mCount-unit groups. A zero mCount makes the % throw DivideByZeroException.
		/// </summary>
		public static DateTime SetFinishCount(DateTime mStart, DateTime mDate, UnitsTypes mUnitType, int mYearStartMonth, int mWeekStartDay, int mCount)
		{
			DateTime returnDate = SetFinish(mDate, mUnitType, mYearStartMonth, mWeekStartDay);
			// For MONTH with mStart on January 1, mDate on February 10 and mCount 3, the boundary
			// is March 1 and unitsDif is 2. The remainder 2 then adds 1 month, giving April 1.
			int unitsDif = GanttUnit.UnitsDif(mStart, returnDate, mUnitType);
			if ((unitsDif % mCount) != 0)
			{
				returnDate = GanttUnit.AddUnit(returnDate, mUnitType, mCount - (unitsDif % mCount));
			}
			return returnDate;
		}

		/// <summary>
		/// Counts whole units from mStart to mFinish, and the result is negative when mFinish is
		/// earlier. The dates are ordered first so each case works with mStart &lt;= mFinish, then
		/// the sign is restored.
		/// </summary>
		public static int UnitsDif(DateTime mStart, DateTime mFinish, UnitsTypes mUnitType)
		{
			int amount=0;
			TimeSpan span;
			int sign = 1;
			DateTime dateTemp;
			if (mStart.Ticks > mFinish.Ticks)
			{
				// Switch the dates so that mStart <= mFinish
				dateTemp = mFinish;
				mFinish = mStart;
				mStart = dateTemp;
				sign = -1;
			}
			switch (mUnitType)
			{
				case UnitsTypes.MINUTE:
					span = mFinish.Subtract(mStart);
					// The cast truncates, so 90 seconds counts as 1 minute.
					amount = (int)span.TotalMinutes;
					break;
				case UnitsTypes.HOUR:
					span = mFinish.Subtract(mStart);
					amount = (int)span.TotalHours;
					break;
				case UnitsTypes.DAY:
					span = mFinish.Subtract(mStart);
					amount = (int)span.TotalDays;
					break;
				case UnitsTypes.WEEK:
					span = mFinish.Subtract(mStart);
					// The cast applies to TotalDays before dividing, so this is integer division
					// of whole days: 13 days gives 1 week.
					amount = (int)span.TotalDays / 7;
					break;
				case UnitsTypes.TENDAY:
					// Counts 36 periods per year and 3 per month, then corrects by the day
					// difference in tens. From the 21st of one month to the 1st of the next, this
					// gives 3 + (1 - 21) / 10 = 3 - 2 = 1.
					amount = (mFinish.Year - mStart.Year) * 12 * 3;
					amount += (mFinish.Month - mStart.Month) * 3;
					amount += (mFinish.Day - mStart.Day) / 10;
					break;
				case UnitsTypes.MONTH:
					// Counts calendar months only and ignores days, so the 31st of one month to
					// the 1st of the next counts as 1.
					amount = (mFinish.Year - mStart.Year) * 12;
					amount += (mFinish.Month - mStart.Month);
					break;
				case UnitsTypes.QUARTER:
					amount = (mFinish.Year - mStart.Year) * 4;
					// Month differences truncate toward zero, so November to February of the next
					// year gives 4 + (2 - 11) / 3 = 4 - 3 = 1.
					amount += (mFinish.Month - mStart.Month) / 3;
					break;
				case UnitsTypes.HALF:
					amount = (mFinish.Year - mStart.Year) * 2;
					amount += (mFinish.Month - mStart.Month) / 6;
					break;
				case UnitsTypes.YEAR:
					amount = (mFinish.Year - mStart.Year);
					break;
			}
			return amount * sign;
		}

		/// <summary>
		/// Returns the number of complete mCount-unit groups, truncated toward zero: 7 days with
		/// mCount 3 gives 2.
		/// </summary>
		public static int UnitsDifCount(DateTime mStart, DateTime mFinish, UnitsTypes mUnitType, int mCount)
		{
			if (mCount == 0)
			{
				throw new System.Exception("GanttUnit.UnitsDifCount: mCount is 0. Avoided divide by 0.");
			}
			int amount = UnitsDif(mStart, mFinish, mUnitType) / mCount;
			return amount;
		}


		/// <summary>
		/// In this overload the base width always comes from mDatePattern.GetSize.
		/// </summary>
		public static int GetUnitSize(Timescale mTimescale, MPPDatePattern mDatePattern, int xZoom)
		{
			return GetUnitSize(mTimescale, mDatePattern, xZoom, false, 0);
		}

		/// <summary>
		/// Scales the base unit width by mTimescale.Size and xZoom, both treated as percentages,
		/// then truncates and never returns less than 1. A base of 30 with Size 150 and xZoom 50
		/// gives 22.5, which is returned as 22.
		/// </summary>
		public static int GetUnitSize(Timescale mTimescale, MPPDatePattern mDatePattern, int xZoom, bool mUseSpecifiedUnitSize, int mUnitSize)
		{
			int size = mUseSpecifiedUnitSize ? mUnitSize : 20;
			if (! mUseSpecifiedUnitSize)
			{
				mUnitSize = mDatePattern.GetSize(mTimescale);
			}
			size = (int) (mUnitSize * mTimescale.Size / 100.0 * xZoom / 100.0);
			if (size < 1)
			{
				size = 1;
			}
			return size;
		}

		/// <summary>
		/// Passes -1 as the unit size, which makes GetUnitSize take the width from the date
		/// pattern.
		/// </summary>
		public static float GetStep(Timescale mTimescale, MPPDatePattern mDatePattern, UnitsTypes mUnitType,
			int mSize, int mCount, bool mSame, int xZoom)
		{
			return GetStep(mTimescale, mDatePattern, mUnitType, mSize, mCount, mSame, xZoom, -1);
		}

		/// <summary>
		/// Converts the pixel width of one unit into pixels per day, then divides by mCount for
		/// cells that span several units. Month, quarter, half and year use 365-day averages. A
		/// 21-pixel WEEK cell gives 3 pixels per day, and a 60-pixel HOUR cell gives 1440. A zero
		/// mCount gives infinity because the division is in double.
		/// </summary>
		public static float GetStep(Timescale mTimescale, MPPDatePattern mDatePattern, UnitsTypes mUnitType,
			int mSize, int mCount, bool mSame, int xZoom, int mUnitSize)
		{
			double step = 1;
			step = GetUnitSize(mTimescale, mDatePattern, xZoom,
				mUnitSize != -1, mUnitSize);
			switch (mUnitType)
			{
				case UnitsTypes.MINUTE:
					step *= (24 * 60);
					break;
				case UnitsTypes.HOUR:
					step *= (24);
					break;
				case UnitsTypes.DAY:
					step *= (1);
					break;
				case UnitsTypes.WEEK:
					step /= (7);
					break;
				case UnitsTypes.TENDAY:
					step /= (10);
					break;
				case UnitsTypes.MONTH:
					step /= (365.0 / 12);
					break;
				case UnitsTypes.QUARTER:
					step /= (365.0 / 4);
					break;
				case UnitsTypes.HALF:
					step /= (365.0 / 2);
					break;
				case UnitsTypes.YEAR:
					step /= (365);
					break;
			}
			step /= mCount;
			return (float)step;
		}

		/// <summary>
		/// Builds the short label for the lowest tier. Names such as days and months come from the
		/// current culture through DateTime.ToString.
		/// </summary>
		public static string GetBottomText(DateTime mDate, UnitsTypes mUnitType)
		{
			int order = Global.app.OptionsViewDate.Order;
			string separator = Global.app.OptionsViewDate.Separator;
			string strBottom = "";
			switch (mUnitType)
			{
				case UnitsTypes.MINUTE:
					strBottom = mDate.Minute.ToString();
					break;
				case UnitsTypes.HOUR:
					strBottom = mDate.Hour.ToString();
					break;
				case UnitsTypes.DAY:
					// Uses the first character of the abbreviated day name.
					strBottom = mDate.ToString("ddd")[0].ToString();
					break;
				case UnitsTypes.WEEK:
					string day = mDate.Day.ToString();
					string month = mDate.Month.ToString();
					// Both branches build month, separator, day, so the 14th of month 3 with "/"
					// gives 3/14.
					switch (order)
					{
						case (int)Velvario.HPV7.Mpp.Order.MDY:
						case (int)Velvario.HPV7.Mpp.Order.MYD:
						case (int)Velvario.HPV7.Mpp.Order.YMD:
							strBottom = month + separator + day;
							break;
						default:
							strBottom = month + separator + day;
							break;
					}
					break;
				case UnitsTypes.TENDAY:
					// Days 1 to 10 give B, days 11 to 20 give M, and day 21 onward gives E,
					// matching the ten-day periods.
					if (mDate.Day < 11)
					{
						strBottom = "B";
					}
					else if (mDate.Day < 21)
					{
						strBottom = "M";
					}
					else
					{
						strBottom = "E";
					}
					break;
				case UnitsTypes.MONTH:
					strBottom = mDate.ToString("MMM");
					break;
				case UnitsTypes.QUARTER:
					// Month 5 gives "Qtr 2".
					strBottom = "Qtr " + ((mDate.Month - 1) / 3 + 1);
					break;
				case UnitsTypes.HALF:
					strBottom = "H" + ((mDate.Month - 1) / 6 + 1);
					break;
				case UnitsTypes.YEAR:
					// Gives an apostrophe followed by the two-digit year.
					strBottom = "'" + mDate.ToString("yy");
					break;
			}
			return strBottom;
		}

		/// <summary>
		/// Builds the longer label for the middle tier. For days, weeks and ten-day periods, order
		/// decides whether the month or the day comes first.
		/// </summary>
		public static string GetMiddleText(DateTime mDate, UnitsTypes mUnitType)
		{
			int order = Global.app.OptionsViewDate.Order;
			string separator = Global.app.OptionsViewDate.Separator;
			string text = "";
			string day, monthStr, year;

			string sup = "";
			int quarter;
			switch (mUnitType)
			{
				case UnitsTypes.MINUTE:
					text = mDate.ToString("t");
					break;
				case UnitsTypes.HOUR:
					text = mDate.ToString("t");
					break;
				case UnitsTypes.DAY:
					text = mDate.ToString("ddd");
					day = mDate.ToString("dd");
					monthStr = mDate.ToString("MMM");
					// MDY, MYD and YMD give abbreviated day, month, two-digit day; every other
					// order puts the day before the month.
					switch (order)
					{
						case (int)Velvario.HPV7.Mpp.Order.MDY:
						case (int)Velvario.HPV7.Mpp.Order.MYD:
						case (int)Velvario.HPV7.Mpp.Order.YMD:
							text = text + " " + monthStr + " " + day;
							break;
						default:
							text = text + " " + day + " " + monthStr;
							break;
					}
					break;
				case UnitsTypes.WEEK:
					// The day carries a trailing comma for orders where text follows it; the check
					// below removes it when the day ends the label.
					day = mDate.Day + ",";
					monthStr = mDate.ToString("MMM");
					year = "'" + mDate.ToString("yy");
					if (order == (int)Velvario.HPV7.Mpp.Order.MDY)
					{
						text = monthStr + " " + day + " " + year;
					}
					if (order == (int)Velvario.HPV7.Mpp.Order.DMY)
					{
						text = day + " " + monthStr + " " + year;
					}
					if (order == (int)Velvario.HPV7.Mpp.Order.DYM)
					{
						text = day + " " + year + " " + monthStr;
					}
					if (order == (int)Velvario.HPV7.Mpp.Order.MYD)
					{
						text = monthStr + " " + year + " " + day;
					}
					if (order == (int)Velvario.HPV7.Mpp.Order.YMD)
					{
						text = year + " " + monthStr + " " + day;
					}
					if (order == (int)Velvario.HPV7.Mpp.Order.YDM)
					{
						text = year + " " + day + " " + monthStr;
					}
					// Order must be one of the six values tested above. Otherwise text stays empty
					// and indexing its last character throws.
					if (text[text.Length - 1] == ',')
					{
						text = text.Substring(0, text.Length - 1);
					}
					break;
				case UnitsTypes.TENDAY:
					day = mDate.Day.ToString();
					monthStr = mDate.ToString("MMMM");
					switch (order)
					{
						case (int)Velvario.HPV7.Mpp.Order.MDY:
						case (int)Velvario.HPV7.Mpp.Order.YMD:
						case (int)Velvario.HPV7.Mpp.Order.MYD:
							text = monthStr + " " + day;
							break;
						default:
							text = day + " " + monthStr;
							break;
					}
					break;
				case UnitsTypes.MONTH:
					text = mDate.ToString("MMMM");
					break;
				case UnitsTypes.QUARTER:
					// Quarter 2 gives "2nd Quarter".
					quarter = (mDate.Month - 1) / 3 + 1;
					if (quarter == 1)
					{
						sup = "st";
					}
					if (quarter == 2)
					{
						sup = "nd";
					}
					if (quarter == 3)
					{
						sup = "rd";
					}
					if (quarter == 4)
					{
						sup = "th";
					}
					text = quarter + sup + " Quarter";
					break;
				case UnitsTypes.HALF:
					// Here quarter holds the half number, 1 or 2, so month 8 gives "2nd Half".
					quarter = (mDate.Month - 1) / 6 + 1;
					if (quarter == 1)
					{
						sup = "st";
					}
					if (quarter == 2)
					{
						sup = "nd";
					}
					text = quarter + sup + " Half";
					break;
				case UnitsTypes.YEAR:
					text = mDate.ToString("yyyy");
					break;
			}
			return text;
		}

		/// <summary>
		/// Produces the same string as GetMiddleText for every unit and order, including the week
		/// comma handling.
		/// </summary>
		public static string GetTopText(DateTime mDate, UnitsTypes mUnitType)
		{
			int order = Global.app.OptionsViewDate.Order;
			string separator = Global.app.OptionsViewDate.Separator;
			string text = "";
			string day, monthStr, year;
			string sup = "";
			int quarter;
			switch (mUnitType)
			{
				case UnitsTypes.MINUTE:
					text = mDate.ToString("t");
					break;
				case UnitsTypes.HOUR:
					text = mDate.ToString("t");
					break;
				case UnitsTypes.DAY:
					text = mDate.ToString("ddd");
					day = mDate.ToString("dd");
					monthStr = mDate.ToString("MMM");
					switch (order)
					{
						case (int)Velvario.HPV7.Mpp.Order.MDY:
						case (int)Velvario.HPV7.Mpp.Order.YMD:
						case (int)Velvario.HPV7.Mpp.Order.MYD:
							text = text + " " + monthStr + " " + day;
							break;
						default:
							text = text + " " + day + " " + monthStr;
							break;
					}
					break;
				case UnitsTypes.WEEK:
					day = mDate.Day + ",";
					monthStr = mDate.ToString("MMM");
					year = "'" + mDate.ToString("yy");
					if (order == (int)Velvario.HPV7.Mpp.Order.MDY)
					{
						text = monthStr + " " + day + " " + year;
					}
					if (order == (int)Velvario.HPV7.Mpp.Order.DMY)
					{
						text = day + " " + monthStr + " " + year;
					}
					if (order == (int)Velvario.HPV7.Mpp.Order.DYM)
					{
						text = day + " " + year + " " + monthStr;
					}
					if (order == (int)Velvario.HPV7.Mpp.Order.MYD)
					{
						text = monthStr + " " + year + " " + day;
					}
					if (order == (int)Velvario.HPV7.Mpp.Order.YMD)
					{
						text = year + " " + monthStr + " " + day;
					}
					if (order == (int)Velvario.HPV7.Mpp.Order.YDM)
					{
						text = year + " " + day + " " + monthStr;
					}
					if (text[text.Length - 1] == ',')
					{
						text = text.Substring(0, text.Length - 1);
					}
					break;
				case UnitsTypes.TENDAY:
					day = mDate.Day.ToString();
					monthStr = mDate.ToString("MMMM");
					switch (order)
					{
						case (int)Velvario.HPV7.Mpp.Order.MDY:
						case (int)Velvario.HPV7.Mpp.Order.YMD:
						case (int)Velvario.HPV7.Mpp.Order.MYD:
							text = monthStr + " " + day;
							break;
						default:
							text = day + " " + monthStr;
							break;
					}
					break;
				case UnitsTypes.MONTH:
					text = mDate.ToString("MMMM");
					break;
				case UnitsTypes.QUARTER:
					quarter = (mDate.Month - 1) / 3 + 1;
					if (quarter == 1)
					{
						sup = "st";
					}
					if (quarter == 2)
					{
						sup = "nd";
					}
					if (quarter == 3)
					{
						sup = "rd";
					}
					if (quarter == 4)
					{
						sup = "th";
					}
					text = quarter + sup + " Quarter";
					break;
				case UnitsTypes.HALF:
					quarter = (mDate.Month - 1) / 6 + 1;
					if (quarter == 1)
					{
						sup = "st";
					}
					if (quarter == 2)
					{
						sup = "nd";
					}
					text = quarter + sup + " Half";
					break;
				case UnitsTypes.YEAR:
					text = mDate.ToString("yyyy");
					break;
			}
			return text;
		}

		// Test if lowerCount of lowerUnit is not longer than upperCount of upperUnit.
		// e.g. Is (25 hours) <= (1 day)?
		public static bool Compare(UnitsTypes lowerUnit, int lowerCount, UnitsTypes upperUnit, int upperCount)
		{
			// Converts both sides to approximate minutes, counting a month as 30 days and a year
			// as 360 days. For the example above, 25 hours is 1500 minutes against 1440 for a day,
			// so it returns false.
			int uCount = 0;
			int lCount = 0;
			switch (lowerUnit)
			{
				case UnitsTypes.MINUTE:	// 1 min
					lCount = lowerCount;
					break;
				case UnitsTypes.HOUR: // 60 min
					lCount = 60 * lowerCount;
					break;
				case UnitsTypes.DAY: // 60 * 24 mins
					lCount = 60 * 24 * lowerCount;
					break;
				case UnitsTypes.WEEK: // 60 * 24 * 7 mins
					lCount = 60 * 24 * 7 * lowerCount;
					break;
				case UnitsTypes.TENDAY: // 60 * 24 * 10 mins
					lCount = 60 * 24 * 10 * lowerCount;
					break;
				case UnitsTypes.MONTH: // 60 * 24 * 30 mins
					lCount = 60 * 24 * 30 * lowerCount;
					break;
				case UnitsTypes.QUARTER: // 60 * 24 * 3 * 30 mins
					lCount = 60 * 24 * 3 * 30 * lowerCount;
					break;
				case UnitsTypes.HALF: // 60 * 24 * 6 * 30 mins
					lCount = 60 * 24 * 6 * 30 * lowerCount;
					break;
				case UnitsTypes.YEAR: // 60 * 24 * 12 * 30 mins
					lCount = 60 * 24 * 12 * 30 * lowerCount;
					break;
			}
			// Uses the same scale for the upper side, so any two units compare on one minute axis.
			// For example, 12 weeks (120960 minutes) fits in a quarter (129600 minutes), but 13
			// weeks (131040 minutes) does not.
			switch (upperUnit)
			{
				case UnitsTypes.MINUTE:	// 1 min
					uCount = upperCount;
					break;
				case UnitsTypes.HOUR: // 60 min
					uCount = 60 * upperCount;
					break;
				case UnitsTypes.DAY: // 60 * 24 mins
					uCount = 60 * 24 * upperCount;
					break;
				case UnitsTypes.WEEK: // 60 * 24 * 7 mins
					uCount = 60 * 24 * 7 * upperCount;
					break;
				case UnitsTypes.TENDAY: // 60 * 24 * 10 mins
					uCount = 60 * 24 * 10 * upperCount;
					break;
				case UnitsTypes.MONTH: // 60 * 24 * 30 mins
					uCount = 60 * 24 * 30 * upperCount;
					break;
				case UnitsTypes.QUARTER: // 60 * 24 * 3 * 30 mins
					uCount = 60 * 24 * 3 * 30 * upperCount;
					break;
				case UnitsTypes.HALF: // 60 * 24 * 6 * 30 mins
					uCount = 60 * 24 * 6 * 30 * upperCount;
					break;
				case UnitsTypes.YEAR: // 60 * 24 * 12 * 30 mins
					uCount = 60 * 24 * 12 * 30 * upperCount;
					break;
			}
			// Equal lengths count as not longer, so 7 DAY against 1 WEEK returns true.
			return lCount <= uCount;
		}
	}
}
