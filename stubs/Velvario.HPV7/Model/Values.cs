// Replacement, written for this project, of the value types of the plan library Velvario.HPV7 (dates, durations, work, cost ...).
using System;
using System.Collections;
using System.Globalization;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// Time units of durations, numbered as in MPX: 0 minutes, 1 hours, 2 days, 3 weeks, 4 months, 5 percent,
	/// 6 years, then the elapsed forms 7 to 13 (elapsed time counts every hour of the clock).
	/// </summary>
	public enum MPPTimeUnit
	{
		Minutes = 0, Hours = 1, Days = 2, Weeks = 3, Months = 4, Percent = 5, Years = 6,
		ElapsedMinutes = 7, ElapsedHours = 8, ElapsedDays = 9, ElapsedWeeks = 10, ElapsedMonths = 11,
		ElapsedYears = 12, ElapsedPercent = 13
	}

	/// <summary>
	/// A date of the plan. A missing date ("NA" in the file) is a date whose IsNull is true.
	/// </summary>
	public class MPPDate : IComparable
	{
		private DateTime mDate;
		private bool mIsNull;

		public MPPDate(DateTime date)
		{
			mDate = date;
		}

		private MPPDate()
		{
			mDate = DateTime.MinValue;
			mIsNull = true;
		}

		/// <summary>A date the file does not give.</summary>
		public static MPPDate NA
		{
			get { return new MPPDate(); }
		}

		public DateTime Date
		{
			get { return mDate; }
		}

		public long Ticks
		{
			get { return mDate.Ticks; }
		}

		public bool IsNull
		{
			get { return mIsNull; }
		}

		public static implicit operator DateTime(MPPDate date)
		{
			return date == null ? DateTime.MinValue : date.mDate;
		}

		public string ToShortDateString()
		{
			return mIsNull ? "NA" : mDate.ToShortDateString();
		}

		/// <summary>The short date with a two-digit year, e.g. 1/28/02.</summary>
		public string ToShortDate()
		{
			if (mIsNull)
				return "NA";
			string pattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace("yyyy", "yy");
			return mDate.ToString(pattern);
		}

		public override string ToString()
		{
			return mIsNull ? "NA" : mDate.ToString("g");
		}

		public int CompareTo(object obj)
		{
			MPPDate other = obj as MPPDate;
			if (other == null)
				return 1;
			return mDate.CompareTo(other.mDate);
		}
	}

	/// <summary>
	/// A duration as the file writes it (value and unit) with its length in working minutes, reckoned with the
	/// plan's minutes per day and week (elapsed units count 24 hours a day).
	/// </summary>
	public class MPPDuration : IComparable
	{
		private double mDuration;
		private MPPTimeUnit mUnits;
		private double mMinutes;

		public MPPDuration(double duration, MPPTimeUnit units, double minutes)
		{
			mDuration = duration;
			mUnits = units;
			mMinutes = minutes;
		}

		/// <summary>A duration of the given working minutes shown in the unit given.</summary>
		internal static MPPDuration FromMinutes(double minutes, MPPTimeUnit units, DefaultSettings settings)
		{
			return new MPPDuration(minutes / MinutesPer(units, settings), units, minutes);
		}

		internal static double MinutesPer(MPPTimeUnit units, DefaultSettings settings)
		{
			double day = settings != null ? settings.MinutesPerDay : 480;
			double week = settings != null ? settings.MinutesPerWeek : 2400;
			switch (units)
			{
				case MPPTimeUnit.Minutes: case MPPTimeUnit.ElapsedMinutes: return 1;
				case MPPTimeUnit.Hours: case MPPTimeUnit.ElapsedHours: return 60;
				case MPPTimeUnit.Days: return day;
				case MPPTimeUnit.Weeks: return week;
				case MPPTimeUnit.Months: return day * (settings != null ? settings.DaysPerMonth : 20);
				case MPPTimeUnit.Years: return week * 52;
				case MPPTimeUnit.ElapsedDays: return 1440;
				case MPPTimeUnit.ElapsedWeeks: return 10080;
				case MPPTimeUnit.ElapsedMonths: return 43200;
				case MPPTimeUnit.ElapsedYears: return 525600;
				default: return 1;
			}
		}

		public double Duration
		{
			get { return mDuration; }
		}

		public MPPTimeUnit Units
		{
			get { return mUnits; }
		}

		/// <summary>Length in minutes (working minutes, or clock minutes for elapsed units).</summary>
		public double Minutes
		{
			get { return mMinutes; }
		}

		public bool IsElapsed
		{
			get { return mUnits >= MPPTimeUnit.ElapsedMinutes; }
		}

		private static readonly string[] sSingular = { "min", "hr", "day", "wk", "mon", "%", "yr", "emin", "ehr", "eday", "ewk", "emon", "eyr", "e%" };
		private static readonly string[] sPlural = { "mins", "hrs", "days", "wks", "mons", "%", "yrs", "emins", "ehrs", "edays", "ewks", "emons", "eyrs", "e%" };

		/// <summary>As a plan shows it: "5 days", "1 day", "16 hrs", "2 wks", "3 edays".</summary>
		public override string ToString()
		{
			int u = (int)mUnits;
			string value = Math.Round(mDuration, 2).ToString("0.##", CultureInfo.CurrentCulture);
			if (mUnits == MPPTimeUnit.Percent || mUnits == MPPTimeUnit.ElapsedPercent)
				return value + sPlural[u];
			return value + " " + (Math.Abs(mDuration) == 1 ? sSingular[u] : sPlural[u]);
		}

		/// <summary>The same text; the unit abbreviations are the plan's own, not the language's.</summary>
		public string ToString(Lang lang)
		{
			return ToString();
		}

		public int CompareTo(object obj)
		{
			MPPDuration other = obj as MPPDuration;
			if (other == null)
				return 1;
			return mMinutes.CompareTo(other.mMinutes);
		}
	}

	/// <summary>
	/// A difference of two durations or dates (start, finish, duration variance).
	/// </summary>
	public class MPPDurationVariance : MPPDuration
	{
		public MPPDurationVariance(double duration, MPPTimeUnit units, double minutes) : base(duration, units, minutes)
		{
		}
	}

	/// <summary>
	/// Work, held in hours. The two-argument constructor takes the value in thousandths of a minute (hours
	/// times 60000), the three-argument one takes hours; with a material resource the value is a quantity.
	/// </summary>
	public class MPPWork : IComparable
	{
		private double mHours;
		private Resource mResource;

		public MPPWork(MPPFile file, double thousandthsOfMinute)
		{
			mHours = thousandthsOfMinute / 60000.0;
		}

		public MPPWork(MPPFile file, decimal hours, Resource resource)
		{
			mHours = (double)hours;
			mResource = resource;
		}

		internal MPPWork(double hours)
		{
			mHours = hours;
		}

		/// <summary>Work in hours.</summary>
		public double Work
		{
			get { return mHours; }
		}

		private bool IsMaterial
		{
			get { return mResource != null && !mResource.IsWork(); }
		}

		private string Value
		{
			get { return Math.Round(mHours, 2).ToString("0.##", CultureInfo.CurrentCulture); }
		}

		/// <summary>"40 hrs"; a material quantity with its label, e.g. "12 tons".</summary>
		public override string ToString()
		{
			if (IsMaterial)
				return Value + (mResource.MaterialLabel != "" ? " " + mResource.MaterialLabel : "");
			return Value + (mHours == 1 ? " hr" : " hrs");
		}

		public string ToString(Lang lang)
		{
			return ToString();
		}

		/// <summary>"40h", for the narrow cells of the usage views.</summary>
		public string ToStringShort(Lang lang)
		{
			if (IsMaterial)
				return Value;
			return Value + "h";
		}

		public int CompareTo(object obj)
		{
			MPPWork other = obj as MPPWork;
			if (other == null)
				return 1;
			return mHours.CompareTo(other.mHours);
		}
	}

	/// <summary>
	/// An amount of money, shown with the plan's currency settings.
	/// </summary>
	public class MPPCost : IComparable
	{
		private decimal mCost;
		private MPPFile mFile;

		public MPPCost(MPPFile file, decimal cost)
		{
			mFile = file;
			mCost = cost;
		}

		public decimal Cost
		{
			get { return mCost; }
		}

		public override string ToString()
		{
			return MPPUtility.FormatCurrency(mCost, mFile != null ? mFile.CurrencySettings : null);
		}

		public int CompareTo(object obj)
		{
			MPPCost other = obj as MPPCost;
			if (other == null)
				return 1;
			return mCost.CompareTo(other.mCost);
		}
	}

	/// <summary>
	/// A rate: an amount per time unit, e.g. "$50.00/h".
	/// </summary>
	public class MPPRate : IComparable
	{
		private decimal mAmount;
		private MPPTimeUnit mUnits;
		private MPPFile mFile;

		private bool mPerUnit;

		public MPPRate(MPPFile file, decimal amount, MPPTimeUnit units)
		{
			mFile = file;
			mAmount = amount;
			mUnits = units;
		}

		/// <summary>perUnit: a price per unit of a material, shown without a time unit.</summary>
		internal MPPRate(MPPFile file, decimal amount, MPPTimeUnit units, bool perUnit) : this(file, amount, units)
		{
			mPerUnit = perUnit;
		}

		public decimal Amount
		{
			get { return mAmount; }
		}

		public MPPTimeUnit Units
		{
			get { return mUnits; }
		}

		/// <summary>The amount per working hour.</summary>
		public decimal PerHour
		{
			get
			{
				double minutes = MPPDuration.MinutesPer(mUnits, mFile != null ? mFile.DefaultSettings : null);
				return minutes == 0 ? 0 : mAmount * 60 / (decimal)minutes;
			}
		}

		private static readonly string[] sUnit = { "m", "h", "d", "w", "mo", "%", "y" };

		public override string ToString()
		{
			int u = (int)mUnits;
			string amount = MPPUtility.FormatCurrency(mAmount, mFile != null ? mFile.CurrencySettings : null);
			return mPerUnit ? amount : amount + "/" + (u < sUnit.Length ? sUnit[u] : "h");
		}

		public int CompareTo(object obj)
		{
			MPPRate other = obj as MPPRate;
			if (other == null)
				return 1;
			return PerHour.CompareTo(other.PerHour);
		}
	}

	/// <summary>
	/// A percentage (100 = 100%). Units of a material resource are a quantity and show without the sign.
	/// </summary>
	public class MPPPercent : IComparable
	{
		private decimal mPercent;
		private bool mQuantity;

		public MPPPercent(decimal percent)
		{
			mPercent = percent;
		}

		internal MPPPercent(decimal value, bool quantity)
		{
			mPercent = value;
			mQuantity = quantity;
		}

		public decimal Percent
		{
			get { return mPercent; }
		}

		public override string ToString()
		{
			string value = Math.Round(mPercent, 2).ToString("0.##", CultureInfo.CurrentCulture);
			return mQuantity ? value : value + "%";
		}

		public int CompareTo(object obj)
		{
			MPPPercent other = obj as MPPPercent;
			if (other == null)
				return 1;
			return mPercent.CompareTo(other.mPercent);
		}
	}

	/// <summary>
	/// A yes/no field.
	/// </summary>
	public class MPPBool : IComparable
	{
		private bool mBool;

		public MPPBool(bool value)
		{
			mBool = value;
		}

		public bool Bool
		{
			get { return mBool; }
		}

		public override string ToString()
		{
			return mBool ? "Yes" : "No";
		}

		public int CompareTo(object obj)
		{
			MPPBool other = obj as MPPBool;
			if (other == null)
				return 1;
			return mBool.CompareTo(other.mBool);
		}
	}

	/// <summary>
	/// A number field (Number1 ... Number5).
	/// </summary>
	public class MPPNumber : IComparable
	{
		private double mNumber;

		public MPPNumber(double number)
		{
			mNumber = number;
		}

		public double Number
		{
			get { return mNumber; }
		}

		public override string ToString()
		{
			return mNumber.ToString("0.##", CultureInfo.CurrentCulture);
		}

		public int CompareTo(object obj)
		{
			MPPNumber other = obj as MPPNumber;
			if (other == null)
				return 1;
			return mNumber.CompareTo(other.mNumber);
		}
	}

	/// <summary>
	/// A list of texts shown joined by the list separator (resource names, resource initials).
	/// </summary>
	public class MPPTextList : ArrayList
	{
		public override string ToString()
		{
			return string.Join(CultureInfo.CurrentCulture.TextInfo.ListSeparator, (string[])ToArray(typeof(string)));
		}
	}

	/// <summary>How a resource's cost accrues.</summary>
	public enum MPPAccrueType
	{
		Start = 1, End = 2, Prorated = 3
	}

	/// <summary>The booking type of a resource; MPX plans have none, so a resource read from one has null.</summary>
	public class MPPBookingType
	{
		private bool mCommitted;

		public MPPBookingType(bool committed)
		{
			mCommitted = committed;
		}

		public override string ToString()
		{
			return mCommitted ? "Committed" : "Proposed";
		}
	}

	/// <summary>Earned value method of a task.</summary>
	public enum MPPEarnedValueMethod
	{
		PercentComplete = 0, PhysicalPercentComplete = 1
	}

	/// <summary>Workgroup messaging of a resource.</summary>
	public enum MPPWorkgroup
	{
		Default = 0, None = 1, Email = 2, Web = 3
	}

	/// <summary>Constraint types, numbered as in MPX.</summary>
	public enum ConstraintTypeEnum
	{
		As_Soon_As_Possible = 0, As_Late_As_Possible = 1, Must_Start_On = 2, Must_Finish_On = 3,
		Start_No_Earlier_Than = 4, Start_No_Later_Than = 5, Finish_No_Earlier_Than = 6, Finish_No_Later_Than = 7
	}

	/// <summary>
	/// The constraint of a task.
	/// </summary>
	public class MPPConstraintType : IComparable
	{
		private ConstraintTypeEnum mType;

		public MPPConstraintType(ConstraintTypeEnum type)
		{
			mType = type;
		}

		public ConstraintTypeEnum Type
		{
			get { return mType; }
		}

		private static readonly string[] sNames = { "As Soon As Possible", "As Late As Possible", "Must Start On", "Must Finish On",
			"Start No Earlier Than", "Start No Later Than", "Finish No Earlier Than", "Finish No Later Than" };

		public override string ToString()
		{
			return sNames[(int)mType];
		}

		/// <summary>The name as MPX writes it (the language files hold no constraint names).</summary>
		public string ToString(Lang lang)
		{
			return ToString();
		}

		internal static MPPConstraintType Parse(string text)
		{
			int n;
			if (int.TryParse(text, out n) && n >= 0 && n < sNames.Length)
				return new MPPConstraintType((ConstraintTypeEnum)n);
			for (int i = 0; i < sNames.Length; i++)
				if (string.Compare(sNames[i], text, true, CultureInfo.InvariantCulture) == 0)
					return new MPPConstraintType((ConstraintTypeEnum)i);
			return null;
		}

		public int CompareTo(object obj)
		{
			MPPConstraintType other = obj as MPPConstraintType;
			if (other == null)
				return 1;
			return mType.CompareTo(other.mType);
		}
	}

	/// <summary>Task types.</summary>
	public enum MPPTaskTypeEnum
	{
		FixedUnits = 0, FixedDuration = 1, FixedWork = 2
	}

	/// <summary>
	/// The type of a task. MPX gives only the Fixed flag (fixed duration); other tasks are fixed units.
	/// </summary>
	public class MPPTaskType : IComparable
	{
		private MPPTaskTypeEnum mType;

		public MPPTaskType(MPPTaskTypeEnum type)
		{
			mType = type;
		}

		public MPPTaskTypeEnum Type
		{
			get { return mType; }
		}

		public override string ToString()
		{
			switch (mType)
			{
				case MPPTaskTypeEnum.FixedDuration: return "Fixed Duration";
				case MPPTaskTypeEnum.FixedWork: return "Fixed Work";
				default: return "Fixed Units";
			}
		}

		public string ToString(Lang lang)
		{
			return ToString();
		}

		public int CompareTo(object obj)
		{
			MPPTaskType other = obj as MPPTaskType;
			if (other == null)
				return 1;
			return mType.CompareTo(other.mType);
		}
	}

	/// <summary>Resource types; the mrt names are other spellings of the same values.</summary>
	public enum MPPResourceTypeEnum
	{
		Work = 0, Material = 1,
		mrtWork = Work, mrtMaterial = Material
	}

	/// <summary>
	/// The type of a resource (work or material).
	/// </summary>
	public class MPPResourceType : IComparable
	{
		private MPPResourceTypeEnum mType;

		public MPPResourceType(MPPResourceTypeEnum type)
		{
			mType = type;
		}

		public MPPResourceTypeEnum ResourceType
		{
			get { return mType; }
		}

		public override string ToString()
		{
			return mType == MPPResourceTypeEnum.Material ? "Material" : "Work";
		}

		public int CompareTo(object obj)
		{
			MPPResourceType other = obj as MPPResourceType;
			if (other == null)
				return 1;
			return mType.CompareTo(other.mType);
		}
	}

	/// <summary>The cost rate tables; A1 and A2 are both table A.</summary>
	public enum MPPCostRateTableEnum
	{
		A1 = 0, A2 = 5, B = 1, C = 2, D = 3, E = 4
	}

	/// <summary>
	/// The cost rate table used (MPX plans hold one rate set, table A).
	/// </summary>
	public class MPPCostRateTable : IComparable
	{
		private MPPCostRateTableEnum mTable;

		public MPPCostRateTable(MPPCostRateTableEnum table)
		{
			mTable = table;
		}

		public MPPCostRateTableEnum CostRateTable
		{
			get { return mTable; }
		}

		public override string ToString()
		{
			return mTable == MPPCostRateTableEnum.A1 || mTable == MPPCostRateTableEnum.A2 ? "A" : mTable.ToString();
		}

		public int CompareTo(object obj)
		{
			MPPCostRateTable other = obj as MPPCostRateTable;
			if (other == null)
				return 1;
			return ToString().CompareTo(other.ToString());
		}
	}

	/// <summary>Work contours of an assignment, numbered as in MPX.</summary>
	public enum MPPWorkContour
	{
		Flat = 0, BackLoaded = 1, FrontLoaded = 2, DoublePeak = 3, EarlyPeak = 4, LatePeak = 5, Bell = 6, Turtle = 7
	}

	/// <summary>
	/// An amount of time (or of a material) of a usage cell, with its unit (MPPTimeUnit numbers: 0 minutes,
	/// 1 hours, 2 days, 3 weeks). The usage lists (TPDList) give hours.
	/// </summary>
	public class MPXDuration
	{
		private double mDuration;
		private int mType;
		private bool mOverallocated;
		private string mMaterialLabel = "";
		private double mMinutesPerDay = 480;
		private double mMinutesPerWeek = 2400;

		public MPXDuration(double duration, int type)
		{
			mDuration = duration;
			mType = type;
		}

		internal MPXDuration(double duration, int type, DefaultSettings settings) : this(duration, type)
		{
			if (settings != null)
			{
				mMinutesPerDay = settings.MinutesPerDay;
				mMinutesPerWeek = settings.MinutesPerWeek;
			}
		}

		public double Duration
		{
			get { return mDuration; }
			set { mDuration = value; }
		}

		public int Type
		{
			get { return mType; }
			set { mType = value; }
		}

		/// <summary>True when the resource is asked for more than it has in the interval.</summary>
		public bool Overallocated
		{
			get { return mOverallocated; }
			set { mOverallocated = value; }
		}

		/// <summary>Set (to any text) when the value is a material quantity, not time.</summary>
		public string ResourceMaterialLabel
		{
			get { return mMaterialLabel; }
			set { mMaterialLabel = value; }
		}

		private double MinutesPer(int type)
		{
			switch (type)
			{
				case 0: return 1;
				case 2: return mMinutesPerDay;
				case 3: return mMinutesPerWeek;
				default: return 60;
			}
		}

		/// <summary>Converts the value to another unit (0 minutes, 1 hours, 2 days, 3 weeks); a material
		/// quantity stays as it is.</summary>
		public void convertToUnits(int type)
		{
			if (type == mType || mMaterialLabel != "")
				return;
			mDuration = mDuration * MinutesPer(mType) / MinutesPer(type);
			mType = type;
		}
	}
}
