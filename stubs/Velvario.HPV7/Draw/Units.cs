// Replacement, written for this project, of part of the plan library Velvario.HPV7: timescale units and their helpers.
namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// Units of a timescale tier. The nine units run from the shortest (0) to the longest (8); the
	/// timescale dialog lists them in reverse order (combo index = 8 - value). The other names are
	/// the spellings the screens use for the same units. The zoom dialog names a unit by the span
	/// it shows (kMonths: a month-wide zoom counted in weeks), two steps coarser than the unit.
	/// </summary>
	public enum UnitsTypes
	{
		Unknown = -1,
		MINUTE = 0,
		HOUR = 1,
		DAY = 2,
		WEEK = 3,
		TENDAY = 4,
		MONTH = 5,
		QUARTER = 6,
		HALF = 7,
		YEAR = 8,
		/// <summary>Not a tier unit: selects the plain date formats (progress line labels).</summary>
		Date = 9,

		Minutes = MINUTE,
		umMinutes = MINUTE,
		Months = MONTH,
		Years = YEAR,
		umYears = YEAR,

		kDays = MINUTE,
		kWeeks = HOUR,
		kORWeeks = DAY,
		kMonths = WEEK,
		kQuarters = TENDAY,
		kHalfYears = MONTH,
		kYears = QUARTER,
		kThirdYears = HALF,
		kHalfYear = YEAR
	}

	/// <summary>Order of day, month and year in a short date (OptionsViewDate.Order).</summary>
	public enum Order
	{
		MDY = 0,
		DMY = 1,
		YMD = 2,
		YDM = 3,
		MYD = 4,
		DYM = 5
	}

	/// <summary>Values of Timescale.Draw: non-working time shaded behind or in front of the bars (2: not drawn).</summary>
	public static class TimescaleDraw
	{
		public const int BackTasks = 0;
		public const int FrontTasks = 1;
	}
}
