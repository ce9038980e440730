// Replacement, written for this project, of the typed filter values of the Velvario.HPV7 library.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// Turns the text a user types as a filter value into a value of the field's kind, comparable
	/// with the fields' values (Task.GetTaskFieldValue): DateTime, double (durations and work in
	/// minutes, cost, percent, numbers), bool, int or string. Text that does not fit the kind
	/// throws FormatException.
	/// </summary>
	public static class MPPCreateField
	{
		public static object CreateField(MPPFile file, ClassType type, int field, string text)
		{
			text = text.Trim();
			// A condition left blank has no value.
			if (text == "")
				return null;
			switch (GetFieldType.GetType(field, type))
			{
				case GetFieldType.MPPType.Date:
					return DateTime.Parse(text, CultureInfo.CurrentCulture);
				case GetFieldType.MPPType.Duration:
				case GetFieldType.MPPType.DurationVariance:
					return Minutes(file, text, MPPTimeUnit.Days);
				case GetFieldType.MPPType.Work:
					return Minutes(file, text, MPPTimeUnit.Hours);
				case GetFieldType.MPPType.Cost:
				case GetFieldType.MPPType.Rate:
					return double.Parse(Regex.Replace(text, @"[^0-9\-.,]|/.*$", ""), NumberStyles.Number, CultureInfo.CurrentCulture);
				case GetFieldType.MPPType.Percent:
				case GetFieldType.MPPType.Units:
				case GetFieldType.MPPType.Number:
					return double.Parse(text.TrimEnd('%', ' '), NumberStyles.Float, CultureInfo.CurrentCulture);
				case GetFieldType.MPPType.Integer:
					return int.Parse(text, CultureInfo.CurrentCulture);
				case GetFieldType.MPPType.Bool:
					Lang lang = file.Lang;
					if (string.Compare(text, lang.ValueForKey("kBool_yes"), true) == 0 || string.Compare(text, "true", true) == 0)
						return true;
					if (string.Compare(text, lang.ValueForKey("kBool_no"), true) == 0 || string.Compare(text, "false", true) == 0)
						return false;
					throw new FormatException(text);
				default:
					return text;
			}
		}

		/// <summary>
		/// The minutes of an amount with an optional unit ("5", "5d", "2 wks", "3 edays", "1.5h").
		/// </summary>
		private static double Minutes(MPPFile file, string text, MPPTimeUnit unit)
		{
			Match m = Regex.Match(text, @"^(-?[0-9]*[.,]?[0-9]+)\s*(e?)([a-zA-Z]*)\??$");
			if (!m.Success)
				throw new FormatException(text);
			double amount = double.Parse(m.Groups[1].Value, NumberStyles.Float, CultureInfo.CurrentCulture);
			string label = m.Groups[3].Value.ToLower();
			if (label.StartsWith("mo"))
				unit = MPPTimeUnit.Months;
			else if (label.StartsWith("m"))
				unit = MPPTimeUnit.Minutes;
			else if (label.StartsWith("h"))
				unit = MPPTimeUnit.Hours;
			else if (label.StartsWith("d"))
				unit = MPPTimeUnit.Days;
			else if (label.StartsWith("w"))
				unit = MPPTimeUnit.Weeks;
			else if (label.StartsWith("y"))
				unit = MPPTimeUnit.Years;
			else if (label != "")
				throw new FormatException(text);
			if (m.Groups[2].Value != "")
				unit += 7;
			return amount * MPPDuration.MinutesPer(unit, file.DefaultSettings);
		}
	}
}
