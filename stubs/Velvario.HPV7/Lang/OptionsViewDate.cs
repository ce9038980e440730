// Replacement, written for this project, of the date display options of the Velvario.HPV7 library.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// The date formats a view can show dates in (Tools > Options > View > Date format), by id:
	/// 0 "1/28/02 12:33 PM", 1 "1/28/02", 2 "January 28, 2002 12:33 PM", 3 "January 28, 2002",
	/// 4 "Jan 28 12:33 PM", 5 "Jan 28 '02", 6 "January 28", 7 "Jan 28", 8 "Mon 1/28/02 12:33 PM",
	/// 9 "Mon 1/28/02", 10 "Mon Jan 28, '02", 11 "Mon 12:33 PM", 12 "1/28", 13 "28", 14 "12:33 PM",
	/// 15 "Mon Jan 28", 16 "Mon 1/28", 17 "Mon 28", 18 "W5/1", 19 "W5/1/02 12:33 PM",
	/// 20 "1/28/2002". 255 means the default format (Default). Numeric dates and times follow the
	/// plan's date settings once File is set, else the current culture; month and day names come
	/// from the language.
	/// </summary>
	public class OptionsViewDate
	{
		public const int Count = 21;

		private Lang mLang;
		private int mDefault = 9;
		private MPPFile mFile;

		public OptionsViewDate(Lang lang)
		{
			mLang = lang;
		}

		/// <summary>
		/// The format dates are shown in where a view or table asks for the default (255).
		/// </summary>
		public int Default
		{
			get { return mDefault; }
			set { mDefault = (value >= 0 && value < Count) ? value : 9; }
		}

		/// <summary>
		/// The plan the Options dialog shows.
		/// </summary>
		public MPPFile File
		{
			get { return mFile; }
			set { mFile = value; }
		}

		/// <summary>
		/// The order of day, month and year in numeric dates, as an Order value: the plan's (File)
		/// when one is set, else the current culture's.
		/// </summary>
		public int Order
		{
			get
			{
				if (mFile != null)
					return mFile.DateTimeSettings.DateOrder;
				string pattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
				int d = pattern.IndexOf('d'), m = pattern.IndexOf('M'), y = pattern.IndexOf('y');
				char[] parts = { 'D', 'M', 'Y' };
				int[] places = { d, m, y };
				Array.Sort(places, parts);
				return (int)(Order)Enum.Parse(typeof(Order), new string(parts));
			}
		}

		/// <summary>
		/// The separator of numeric dates: the plan's when File is set, else the culture's.
		/// </summary>
		public string Separator
		{
			get { return mFile != null ? mFile.DateTimeSettings.DateSeparator : CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator; }
		}

		/// <summary>
		/// The format id of the entry at this index of a list Fill made without the Default entry.
		/// </summary>
		public int GetID(int index)
		{
			return (index >= 0 && index < Count) ? index : mDefault;
		}

		/// <summary>
		/// Lists every format, each as a sample of today, and selects the format with the given
		/// id; with withDefault the list starts with a Default entry, selected by id 255.
		/// </summary>
		public void Fill(ComboBox combo, int selected, bool withDefault)
		{
			combo.Items.Clear();
			if (withDefault)
				combo.Items.Add(mLang.ValueForKey("kTools_Options_View_DateDefault"));
			DateTime now = DateTime.Now;
			for (int i = 0; i < Count; i++)
				combo.Items.Add(Format(now, i));
			if (withDefault && (selected < 0 || selected >= Count))
				combo.SelectedIndex = 0;
			else
				combo.SelectedIndex = (selected >= 0 && selected < Count ? selected : mDefault) + (withDefault ? 1 : 0);
		}

		/// <summary>
		/// The date in the default format.
		/// </summary>
		public string GetDefaultDate(DateTime date, MPPFile file)
		{
			return Format(date, mDefault);
		}

		/// <summary>
		/// The default format as a custom format of a DateTimePicker.
		/// </summary>
		public string GetPattern()
		{
			return Pattern(mDefault);
		}

		/// <summary>
		/// The date in the format with this id (255 or an unknown id: the default format).
		/// </summary>
		public string Format(DateTime date, int id)
		{
			if (id < 0 || id >= Count)
				id = mDefault;
			DateTimeFormatInfo names = Names(mLang);
			names.DateSeparator = Separator;
			if (mFile != null)
			{
				names.AMDesignator = mFile.DateTimeSettings.AMText;
				names.PMDesignator = mFile.DateTimeSettings.PMText;
			}
			if (id == 18 || id == 19)
			{
				int week = names.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstDay, names.FirstDayOfWeek);
				int day = ((int)date.DayOfWeek - (int)names.FirstDayOfWeek + 7) % 7 + 1;
				string text = "W" + week + "/" + day;
				if (id == 19)
					text += date.ToString("'/'yy " + Pattern(14), names);
				return text;
			}
			return date.ToString(Pattern(id), names);
		}

		/// <summary>
		/// The .NET custom format of a format id (the week formats give their numeric date).
		/// </summary>
		private string Pattern(int id)
		{
			string time = Names(mLang).ShortTimePattern;
			if (mFile != null)
				time = mFile.DateTimeSettings.Time24Hours ? "H:mm" : "h:mm tt";
			switch (id)
			{
				case 0: return Numeric("yy") + " " + time;
				case 1: return Numeric("yy");
				case 2: return "MMMM d, yyyy " + time;
				case 3: return "MMMM d, yyyy";
				case 4: return "MMM d " + time;
				case 5: return "MMM d \\'yy";
				case 6: return "MMMM d";
				case 7: return "MMM d";
				case 8: return "ddd " + Numeric("yy") + " " + time;
				case 9: return "ddd " + Numeric("yy");
				case 10: return "ddd MMM d, \\'yy";
				case 11: return "ddd " + time;
				case 12: return Numeric(null);
				case 13: return "%d";
				case 14: return time;
				case 15: return "ddd MMM d";
				case 16: return "ddd " + Numeric(null);
				case 17: return "ddd d";
				case 18: return Numeric("yy");
				case 19: return Numeric("yy") + " " + time;
				default: return Numeric("yyyy");
			}
		}

		/// <summary>
		/// Day, month and (unless year is null) year as numbers, in the culture's order.
		/// </summary>
		private string Numeric(string year)
		{
			string order = ((Order)Order).ToString();
			string text = "";
			foreach (char c in order)
			{
				string part = c == 'D' ? "d" : c == 'M' ? "M" : year;
				if (part == null)
					continue;
				text += (text == "" ? "" : "/") + part;
			}
			return text;
		}

		/// <summary>
		/// The current culture's date format with the month and day names of the language
		/// (abbreviations are their first three letters).
		/// </summary>
		internal static DateTimeFormatInfo Names(Lang lang)
		{
			DateTimeFormatInfo names = (DateTimeFormatInfo)CultureInfo.CurrentCulture.DateTimeFormat.Clone();
			if (lang == null)
				return names;
			string[] months = { "January", "February", "March", "April", "May", "June", "July", "August", "September",
				"October", "November", "December" };
			string[] days = { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };
			string[] full = new string[13], abbreviated = new string[13];
			full[12] = abbreviated[12] = "";
			for (int i = 0; i < 12; i++)
			{
				full[i] = lang.ValueForKey("kMth_" + months[i]);
				abbreviated[i] = Abbreviate(full[i]);
			}
			names.MonthNames = names.MonthGenitiveNames = full;
			names.AbbreviatedMonthNames = names.AbbreviatedMonthGenitiveNames = abbreviated;
			string[] dayNames = new string[7], shortDays = new string[7];
			for (int i = 0; i < 7; i++)
			{
				dayNames[i] = lang.ValueForKey("kDay_" + days[i]);
				shortDays[i] = Abbreviate(dayNames[i]);
			}
			names.DayNames = dayNames;
			names.AbbreviatedDayNames = shortDays;
			return names;
		}

		private static string Abbreviate(string name)
		{
			return name.Length > 3 ? name.Substring(0, 3) : name;
		}
	}
}
