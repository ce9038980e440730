// Replacement, written for this project, of the plan settings of the plan library Velvario.HPV7 (MPX records 10, 11, 12, 30).
using System;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// The project header (MPX record 30) and the plan's view options. StartDate and FinishDate are the plan's
	/// start and finish as derived from its tasks (the header's start when it has no task).
	/// </summary>
	public class ProjectHeader
	{
		public string ProjectTab = "";
		public string Company = "";
		public string Manager = "";
		/// <summary>Name of the project's base calendar.</summary>
		public string Calendar = "Standard";
		public DateTime StartDate = DateTime.Today;
		public DateTime FinishDate = DateTime.Today;
		/// <summary>True when the plan is scheduled from its start, false from its finish.</summary>
		public bool StartSoon = true;
		public DateTime CurrentDate = DateTime.Today;
		public DateTime DateStatus = DateTime.Today;
		public string Comments = "";
		public string Subject = "";
		public string Author = "";
		public string Keywords = "";
		public string Category = "";
		public string HyperlinkBase = "";
		public int Priority = 500;
		/// <summary>First day of the week, 0 = Sunday.</summary>
		public int WeekStartDay = 0;
		/// <summary>First month of the fiscal year, 0 = January.</summary>
		public int FiscalYear = 0;

		public bool ShowProjectSummaryTask = false;
		public bool ShowSummaryTasks = true;
		public bool ShowOutlineSymbol = true;
		public bool ShowOutlineNumber = false;
		public bool IndentName = true;
		public bool ShowExternalPredecessors = true;
		public bool ShowExternalSuccessors = true;
		public bool ShowExternaLinkForm = true;
		public bool AutoAcceptExternalChanges = false;

		/// <summary>SHA-256 (hex) of the plan's password, empty when it has none (stand-in field, see the reader).</summary>
		internal string PasswordHash = "";
		/// <summary>The resource pool plan as the header gives it (stand-in field), empty when there is none.</summary>
		internal string ResourcePoolPath = "";
		/// <summary>True when the header gives the start, so tasks without dates begin there.</summary>
		internal bool HasStartDate;
		internal bool HasFinishDate;
	}

	/// <summary>
	/// Currency settings (MPX record 10). SymbolPosition: 0 "$1", 1 "1$", 2 "$ 1", 3 "1 $".
	/// </summary>
	public class CurrencySettings
	{
		public string CurrencySymbol = "$";
		public int SymbolPosition = 0;
		public int CurrencyDigits = 2;
		public string ThousandsSeparator = ",";
		public string DecimalSeparator = ".";
	}

	/// <summary>
	/// Default settings (MPX record 11).
	/// </summary>
	public class DefaultSettings
	{
		public MPPTimeUnit DefaultDurationUnits = MPPTimeUnit.Days;
		public MPPTimeUnit DefaultWorkUnits = MPPTimeUnit.Hours;
		public double DefaultHoursInDay = 8;
		public double DefaultHoursInWeek = 40;
		public double DaysPerMonth = 20;
		public decimal DefaultStandardRate = 0;
		public decimal DefaultOvertimeRate = 0;

		internal double MinutesPerDay
		{
			get { return DefaultHoursInDay * 60; }
		}

		internal double MinutesPerWeek
		{
			get { return DefaultHoursInWeek * 60; }
		}
	}

	/// <summary>
	/// Date and time settings (MPX record 12). DateOrder: 0 month/day/year, 1 day/month/year, 2 year/month/day.
	/// The default start time is the file's; the default end time is the end of the project calendar's working day.
	/// </summary>
	public class DateTimeSettings
	{
		public int DateOrder = 0;
		public bool Time24Hours = false;
		public string DateSeparator = "/";
		public string TimeSeparator = ":";
		public string AMText = "am";
		public string PMText = "pm";
		public DateTime DefaultStartTimeAsDate = new DateTime(1, 1, 1, 8, 0, 0);
		public DateTime DefaultEndTimeAsDate = new DateTime(1, 1, 1, 17, 0, 0);
	}

	/// <summary>
	/// A recurring task (MPX record 72): its first and last dates and how many times it occurs.
	/// </summary>
	public class RecurringTask
	{
		public DateTime StartDate;
		public DateTime FinishDate;
		public int NumberOfOccurances;
	}
}
