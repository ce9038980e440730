// Replacement, written for this project, of the value formatting of the Velvario.HPV7 library.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// Writes field values as the cells show them: dates in an OptionsViewDate format, durations
	/// and work with the plan's time unit labels (Tools > Options > General), costs with its
	/// currency settings, percents, flags as Yes/No.
	/// </summary>
	internal static class FieldFormat
	{
		/// <summary>Duration units: minutes, hours, days, weeks, months, years.</summary>
		public const int Minutes = 0, Hours = 1, Days = 2, Weeks = 3, Months = 4, Years = 5;

		private static readonly string[] UnitKeys = { "Min", "Hr", "Day", "Wk", "Mon", "Yr" };

		/// <summary>
		/// A field's value (a plan value type or a plain value; null: absent) as the cells show it.
		/// </summary>
		public static string Text(MPPFile file, object value, GetFieldType.MPPType kind, int format, Lang lang)
		{
			if (value == null)
				return kind == GetFieldType.MPPType.Date ? lang.ValueForKey("kDate_NotAvailable") : "";
			if (value is MPPDate)
				return Date(file, ((MPPDate)value).IsNull ? DateTime.MinValue : ((MPPDate)value).Date, format, lang);
			if (value is DateTime)
				return Date(file, (DateTime)value, format, lang);
			if (value is MPPDuration)
				return Duration(file, (MPPDuration)value, lang);
			if (value is MPPWork)
				return Work(file, (MPPWork)value, lang);
			if (value is MPPCost)
				return Cost(file, (double)((MPPCost)value).Cost);
			if (value is MPPRate)
				return Rate(file, (MPPRate)value, lang);
			if (value is MPPBool)
				return Bool(((MPPBool)value).Bool, lang);
			if (value is bool)
				return Bool((bool)value, lang);
			if (value is MPPNumber)
				return Number(((MPPNumber)value).Number);
			if (value is MPXCalendar)
				return ((MPXCalendar)value).Name;
			if (value is double || value is decimal || value is float)
			{
				double number = Convert.ToDouble(value);
				if (kind == GetFieldType.MPPType.Cost)
					return Cost(file, number);
				if (kind == GetFieldType.MPPType.Percent || kind == GetFieldType.MPPType.Units)
					return Percent(number);
				return Number(number);
			}
			return value.ToString();
		}

		/// <summary>
		/// Links as the Predecessors column shows them: "2,3FS+1 day,4SS" (the finish-to-start
		/// type is left out when the link has no lag), by ID or by unique ID.
		/// </summary>
		public static string Relations(MPPFile file, IEnumerable relations, bool uniqueIDs, Lang lang)
		{
			StringBuilder text = new StringBuilder();
			foreach (MPPRelation relation in relations)
			{
				if (relation.RelTask == null)
					continue;
				bool lag = relation.Duration != null && relation.Duration.Duration != 0;
				if (text.Length > 0)
					text.Append(CultureInfo.CurrentCulture.TextInfo.ListSeparator);
				text.Append(uniqueIDs ? relation.RelTask.UniqueID : relation.RelTask.ID);
				if (lag || relation.TypeString != "FS")
					text.Append(relation.TypeString);
				if (lag)
					text.Append((relation.Duration.Duration > 0 ? "+" : "") + Duration(file, relation.Duration, lang));
			}
			return text.ToString();
		}

		/// <summary>
		/// A field's value as a plain comparable value: DateTime, double (durations and work in
		/// minutes, cost, percent, numbers), bool, int, string; null when absent.
		/// </summary>
		public static object Plain(object value)
		{
			if (value == null)
				return null;
			if (value is MPPDate)
				return ((MPPDate)value).IsNull ? (object)null : ((MPPDate)value).Date;
			if (value is DateTime)
				return (DateTime)value == DateTime.MinValue ? (object)null : value;
			if (value is MPPDuration)
				return ((MPPDuration)value).Minutes;
			if (value is MPPWork)
				return ((MPPWork)value).Work * 60;
			if (value is MPPCost)
				return (double)((MPPCost)value).Cost;
			if (value is MPPRate)
				return (double)((MPPRate)value).PerHour;
			if (value is MPPPercent)
				return (double)((MPPPercent)value).Percent;
			if (value is MPPBool)
				return ((MPPBool)value).Bool;
			if (value is MPPNumber)
				return ((MPPNumber)value).Number;
			if (value is double || value is decimal || value is float)
				return Convert.ToDouble(value);
			if (value is int || value is bool || value is string)
				return value;
			if (value is MPXCalendar)
				return ((MPXCalendar)value).Name;
			return value.ToString();
		}

		/// <summary>
		/// The date in the format with this id (255: the plan's default); DateTime.MinValue is NA.
		/// </summary>
		public static string Date(MPPFile file, DateTime date, int format, Lang lang)
		{
			if (date == DateTime.MinValue)
				return lang.ValueForKey("kDate_NotAvailable");
			return file.OptionsViewDate.Format(date, format);
		}

		/// <summary>
		/// A duration with its unit's label, e.g. "5 days", "2 ewks", "1 hr", "50%".
		/// </summary>
		public static string Duration(MPPFile file, MPPDuration duration, Lang lang)
		{
			int unit = (int)duration.Units % 7;
			if (unit == (int)MPPTimeUnit.Percent)
				return Number(duration.Duration) + "%";
			return Amount(file, duration.Duration, unit == (int)MPPTimeUnit.Years ? Years : unit, duration.IsElapsed, lang);
		}

		/// <summary>
		/// Work in hours: "40 hrs".
		/// </summary>
		public static string Work(MPPFile file, MPPWork work, Lang lang)
		{
			return Amount(file, work.Work, Hours, false, lang);
		}

		/// <summary>
		/// A quantity of a material resource with its label: "40 boxes".
		/// </summary>
		public static string Material(double amount, string label)
		{
			return Number(amount) + (label != "" ? " " + label : "");
		}

		/// <summary>
		/// An amount of a unit with the unit's label in the plan's choice of labels.
		/// </summary>
		private static string Amount(MPPFile file, double amount, int unit, bool elapsed, Lang lang)
		{
			MPPOptions.EditOptions edit = file.Options.Edit;
			int[] choice = { edit.TimeUnits_Minutes, edit.TimeUnits_Hours, edit.TimeUnits_Days, edit.TimeUnits_Weeks,
				edit.TimeUnits_Months, edit.TimeUnits_Years };
			int index = Math.Max(0, Math.Min(2, choice[unit]));
			string key = "kDate_" + index + "_" + UnitKeys[unit];
			string label = lang.HPVDictionary.ContainsKey(key) ? lang.ValueForKey(key) : lang.ValueForKey("kDate_1_" + UnitKeys[unit]);
			if (index > 0 && Math.Abs(amount) != 1)
				label += "s";
			return Number(amount) + (edit.TimeUnits_AddSpaceBeforeLabel ? " " : "") + (elapsed ? "e" : "") + label;
		}

		/// <summary>
		/// The amount with the plan's currency symbol, placement and digits: "$1,200.00".
		/// </summary>
		public static string Cost(MPPFile file, double amount)
		{
			CurrencySettings currency = file.CurrencySettings;
			NumberFormatInfo numbers = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
			numbers.NumberGroupSeparator = currency.ThousandsSeparator;
			numbers.NumberDecimalSeparator = currency.DecimalSeparator;
			string number = Math.Abs(amount).ToString("N" + Math.Max(0, Math.Min(10, currency.CurrencyDigits)), numbers);
			string text;
			switch (currency.SymbolPosition)
			{
				case 1: text = number + currency.CurrencySymbol; break;
				case 2: text = currency.CurrencySymbol + " " + number; break;
				case 3: text = number + " " + currency.CurrencySymbol; break;
				default: text = currency.CurrencySymbol + number; break;
			}
			return amount < 0 ? "(" + text + ")" : text;
		}

		/// <summary>
		/// A cost per unit of time: "$50.00/hr".
		/// </summary>
		public static string Rate(MPPFile file, MPPRate rate, Lang lang)
		{
			int unit = (int)rate.Units % 7;
			if (unit == (int)MPPTimeUnit.Percent)
				unit = Hours;
			else if (unit == (int)MPPTimeUnit.Years)
				unit = Years;
			return Cost(file, (double)rate.Amount) + "/" + lang.ValueForKey("kDate_1_" + UnitKeys[unit]);
		}

		public static string Percent(double percent)
		{
			return Number(percent) + "%";
		}

		public static string Bool(bool value, Lang lang)
		{
			return lang.ValueForKey(value ? "kBool_yes" : "kBool_no");
		}

		/// <summary>
		/// A number with at most two decimals: 5, 2.5, 0.33.
		/// </summary>
		public static string Number(double value)
		{
			return Math.Round(value, 2).ToString("0.##", CultureInfo.CurrentCulture);
		}
	}
}
