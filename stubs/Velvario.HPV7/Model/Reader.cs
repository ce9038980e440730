// Replacement, written for this project, of the plan reader of the plan library Velvario.HPV7: it reads MPX,
// Microsoft Project's text exchange format (records and field numbers as MPX 4.0 defines them, plus the
// stand-in's own fields listed in CONTRACTS.md).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// Reads one MPX file into an MPPFile. The first line is "MPX,&lt;program&gt;,&lt;version&gt;,&lt;code page&gt;"
	/// (the character after MPX is the field delimiter); every other line is a record whose first field is its
	/// number. Task (70) and resource (50) records list their fields in the order the task model (61 numbers,
	/// or 60 names) and resource model (41, or 40) give.
	/// </summary>
	internal class MPXReader
	{
		internal const int TaskWork = 20, TaskActualWork = 22, TaskRemainingWork = 23, TaskPercentWorkComplete = 25,
			TaskCost = 30, TaskActualCost = 32, TaskRemainingCost = 33, TaskDuration = 40, TaskActualDuration = 42,
			TaskRemainingDuration = 43, TaskMilestone = 81;
		internal const int ResourceBaselineWork = 21, ResourceBaselineCost = 31;

		private enum Kind
		{
			Text, Integer, Date, Duration, Work, Cost, Rate, Percent, Bool, Number, Units, Ignore
		}

		private class Field
		{
			public int Number;
			public string Name;
			public Kind Kind;

			public Field(int number, string name, Kind kind)
			{
				Number = number;
				Name = name;
				Kind = kind;
			}
		}

		private static readonly Hashtable sTaskFields = new Hashtable();
		private static readonly Hashtable sTaskNames = new Hashtable();
		private static readonly Hashtable sResourceFields = new Hashtable();
		private static readonly Hashtable sResourceNames = new Hashtable();

		private static void T(int number, string name, Kind kind)
		{
			Field f = new Field(number, name, kind);
			sTaskFields[number] = f;
			sTaskNames[name.ToLowerInvariant()] = f;
		}

		private static void R(int number, string name, Kind kind)
		{
			Field f = new Field(number, name, kind);
			sResourceFields[number] = f;
			sResourceNames[name.ToLowerInvariant()] = f;
		}

		static MPXReader()
		{
			T(1, "Name", Kind.Text); T(2, "WBS", Kind.Text); T(3, "Outline Level", Kind.Integer);
			for (int i = 1; i <= 10; i++)
				T(3 + i, "Text" + i, Kind.Text);
			T(14, "Notes", Kind.Text); T(15, "Contact", Kind.Text); T(16, "Resource Group", Kind.Text);
			T(20, "Work", Kind.Work); T(21, "Baseline Work", Kind.Work); T(22, "Actual Work", Kind.Work);
			T(23, "Remaining Work", Kind.Work); T(24, "Work Variance", Kind.Ignore); T(25, "% Work Complete", Kind.Percent);
			T(30, "Cost", Kind.Cost); T(31, "Baseline Cost", Kind.Cost); T(32, "Actual Cost", Kind.Cost);
			T(33, "Remaining Cost", Kind.Cost); T(34, "Cost Variance", Kind.Ignore); T(35, "Fixed Cost", Kind.Cost);
			for (int i = 1; i <= 3; i++)
				T(35 + i, "Cost" + i, Kind.Cost);
			T(40, "Duration", Kind.Duration); T(41, "Baseline Duration", Kind.Duration); T(42, "Actual Duration", Kind.Duration);
			T(43, "Remaining Duration", Kind.Duration); T(44, "% Complete", Kind.Percent); T(45, "Duration Variance", Kind.Ignore);
			for (int i = 1; i <= 3; i++)
				T(45 + i, "Duration" + i, Kind.Duration);
			T(50, "Start", Kind.Date); T(51, "Finish", Kind.Date); T(52, "Early Start", Kind.Date); T(53, "Early Finish", Kind.Date);
			T(54, "Late Start", Kind.Date); T(55, "Late Finish", Kind.Date); T(56, "Baseline Start", Kind.Date);
			T(57, "Baseline Finish", Kind.Date); T(58, "Actual Start", Kind.Date); T(59, "Actual Finish", Kind.Date);
			T(60, "Start1", Kind.Date); T(61, "Finish1", Kind.Date); T(62, "Start2", Kind.Date); T(63, "Finish2", Kind.Date);
			T(64, "Start3", Kind.Date); T(65, "Finish3", Kind.Date); T(66, "Start Variance", Kind.Ignore);
			T(67, "Finish Variance", Kind.Ignore); T(68, "Constraint Date", Kind.Date);
			T(70, "Predecessors", Kind.Text); T(71, "Successors", Kind.Ignore); T(72, "Resource Names", Kind.Ignore);
			T(73, "Resource Initials", Kind.Ignore); T(74, "Unique ID Predecessors", Kind.Text); T(75, "Unique ID Successors", Kind.Ignore);
			T(80, "Fixed", Kind.Bool); T(81, "Milestone", Kind.Bool); T(82, "Critical", Kind.Bool); T(83, "Marked", Kind.Bool);
			T(84, "Rollup", Kind.Bool); T(85, "BCWS", Kind.Cost); T(86, "BCWP", Kind.Cost); T(87, "SV", Kind.Cost); T(88, "CV", Kind.Cost);
			T(90, "ID", Kind.Integer); T(91, "Constraint Type", Kind.Text); T(92, "Delay", Kind.Duration);
			T(93, "Free Slack", Kind.Duration); T(94, "Total Slack", Kind.Duration); T(95, "Priority", Kind.Integer);
			T(96, "Subproject File", Kind.Text); T(97, "Project", Kind.Text); T(98, "Unique ID", Kind.Integer);
			T(99, "Outline Number", Kind.Text);
			for (int i = 1; i <= 10; i++)
				T(109 + i, "Flag" + i, Kind.Bool);
			T(120, "Summary", Kind.Ignore); T(121, "Objects", Kind.Ignore); T(122, "Linked Fields", Kind.Ignore);
			T(123, "Hide Bar", Kind.Bool); T(125, "Created", Kind.Date); T(126, "Start4", Kind.Date); T(127, "Finish4", Kind.Date);
			T(128, "Start5", Kind.Date); T(129, "Finish5", Kind.Date); T(135, "Confirmed", Kind.Bool); T(136, "Update Needed", Kind.Bool);
			for (int i = 1; i <= 5; i++)
				T(139 + i, "Number" + i, Kind.Number);
			T(150, "Stop", Kind.Date); T(151, "Resume No Earlier Than", Kind.Date); T(152, "Resume", Kind.Date);
			T(500, "Deadline", Kind.Date); T(501, "Hyperlink", Kind.Text); T(502, "Hyperlink Address", Kind.Text);
			T(503, "Hyperlink SubAddress", Kind.Text); T(504, "Task Calendar", Kind.Text); T(505, "External Task ID", Kind.Integer);

			R(1, "Name", Kind.Text); R(2, "Initials", Kind.Text); R(3, "Group", Kind.Text); R(4, "Code", Kind.Text);
			for (int i = 1; i <= 5; i++)
				R(4 + i, "Text" + i, Kind.Text);
			R(10, "Notes", Kind.Text); R(11, "Email Address", Kind.Text);
			R(20, "Work", Kind.Ignore); R(21, "Baseline Work", Kind.Work); R(22, "Actual Work", Kind.Ignore);
			R(23, "Remaining Work", Kind.Ignore); R(24, "Overtime Work", Kind.Work); R(25, "Work Variance", Kind.Ignore);
			R(26, "% Work Complete", Kind.Ignore); R(30, "Cost", Kind.Ignore); R(31, "Baseline Cost", Kind.Cost);
			R(32, "Actual Cost", Kind.Ignore); R(33, "Remaining Cost", Kind.Ignore); R(34, "Cost Variance", Kind.Ignore);
			R(40, "ID", Kind.Integer); R(41, "Max Units", Kind.Units); R(42, "Standard Rate", Kind.Rate);
			R(43, "Overtime Rate", Kind.Rate); R(44, "Cost Per Use", Kind.Cost); R(45, "Accrue At", Kind.Text);
			R(46, "Overallocated", Kind.Ignore); R(47, "Peak", Kind.Ignore); R(48, "Base Calendar", Kind.Text);
			R(49, "Unique ID", Kind.Integer); R(50, "Objects", Kind.Ignore); R(51, "Linked Fields", Kind.Ignore);
			R(500, "Type", Kind.Text); R(501, "Material Label", Kind.Text); R(502, "Hyperlink", Kind.Text);
			R(503, "Hyperlink Address", Kind.Text); R(504, "Hyperlink SubAddress", Kind.Text);
			R(505, "Windows User Account", Kind.Text); R(506, "Available From", Kind.Date); R(507, "Available To", Kind.Date);
		}

		private MPPFile mFile;
		private char mDelimiter = ',';
		private int mLineNumber;
		private string mLine;
		private Field[] mTaskModel;
		private Field[] mResourceModel;
		private MPXCalendar mCalendar;
		private Task mTask;
		private Resource mResource;
		private Task mRoot;
		private Hashtable mResourcesByID = new Hashtable();
		private Hashtable mResourcesByUID = new Hashtable();
		private Hashtable mTasksByID = new Hashtable();
		private Hashtable mTasksByUID = new Hashtable();
		private Hashtable mResourceBaseCalendar = new Hashtable();
		private Hashtable mTaskCalendarName = new Hashtable();
		private Hashtable mTaskLines = new Hashtable();
		private int mCalendarUniqueID = 1;

		internal MPXReader(MPPFile file)
		{
			mFile = file;
		}

		private MPXException Error(string text)
		{
			// The program shows its own message for a file it can't read; the inner exception names the line.
			return new MPXException(mFile.Text("kException_InvalidFile"), new FormatException("Line " + mLineNumber + ": " + text + " [" + (mLine.Length > 60 ? mLine.Substring(0, 60) + "..." : mLine) + "]"));
		}

		internal void Read(Stream stream)
		{
			byte[] bytes;
			using (MemoryStream copy = new MemoryStream())
			{
				stream.CopyTo(copy);
				bytes = copy.ToArray();
			}
			// A binary compound file (Microsoft Project's own .mpp) or any text that isn't MPX.
			if (bytes.Length < 4 || bytes[0] == 0xD0 && bytes[1] == 0xCF && bytes[2] == 0x11 && bytes[3] == 0xE0)
				throw new MPXException(mFile.Text("kException_InvalidFile"));
			int skip = bytes.Length >= 3 && bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF ? 3 : 0;
			if (bytes.Length < skip + 4 || bytes[skip] != 'M' || bytes[skip + 1] != 'P' || bytes[skip + 2] != 'X')
				throw new MPXException(mFile.Text("kException_InvalidFile"));
			mDelimiter = (char)bytes[skip + 3];
			string firstLine = Encoding.ASCII.GetString(bytes, skip, Math.Min(bytes.Length - skip, 200)).Split('\r', '\n')[0];
			string codePage = firstLine.Split(mDelimiter).Length > 3 ? firstLine.Split(mDelimiter)[3].Trim().ToUpperInvariant() : "";
			string[] lines = Decode(bytes, skip, codePage).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');

			int reported = 0;
			for (int i = 1; i < lines.Length; i++)
			{
				mLineNumber = i + 1;
				mLine = lines[i];
				if (mLine.Trim() == "")
					continue;
				string[] fields = Split(mLine);
				int record;
				if (!int.TryParse(fields[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out record))
					throw Error("'" + fields[0] + "' is not a record number");
				Record(record, fields);
				int percent = 5 + 50 * i / lines.Length;
				if (percent >= reported + 5)
				{
					reported = percent;
					mFile.RaiseLoadProgressChanged(percent);
				}
			}
			Resolve();
		}

		/// <summary>The text of the file: UTF-8 when it has a byte order mark, says so or is valid UTF-8, else the
		/// Windows code page the MPX header names (ANSI: 1252), else Latin-1.</summary>
		private static string Decode(byte[] bytes, int skip, string codePage)
		{
			try
			{
				return new UTF8Encoding(false, true).GetString(bytes, skip, bytes.Length - skip);
			}
			catch (ArgumentException)
			{
			}
			int number;
			if (!int.TryParse(codePage, out number) || number < 1250)
				number = 1252;
			try
			{
				return Encoding.GetEncoding(number).GetString(bytes, skip, bytes.Length - skip);
			}
			catch (Exception)
			{
				return Encoding.GetEncoding("iso-8859-1").GetString(bytes, skip, bytes.Length - skip);
			}
		}

		/// <summary>The fields of a line: split at the delimiter outside quotes, quotes removed ("" is a quote).</summary>
		private string[] Split(string line)
		{
			ArrayList fields = new ArrayList();
			StringBuilder field = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
					{
						field.Append('"');
						i++;
					}
					else if (c == '"')
						quoted = false;
					else
						field.Append(c);
				}
				else if (c == '"' && field.ToString().Trim() == "")
				{
					field.Length = 0;
					quoted = true;
				}
				else if (c == mDelimiter)
				{
					fields.Add(field.ToString());
					field.Length = 0;
				}
				else
					field.Append(c);
			}
			if (quoted)
				throw Error("a quote is not closed");
			fields.Add(field.ToString());
			return (string[])fields.ToArray(typeof(string));
		}

		private static string At(string[] fields, int index)
		{
			return index < fields.Length ? fields[index].Trim() : "";
		}

		private void Record(int record, string[] f)
		{
			switch (record)
			{
				case 10: Currency(f); break;
				case 11: Defaults(f); break;
				case 12: DateTimes(f); break;
				case 20: BaseCalendar(f); break;
				case 25: case 56: CalendarHours(f); break;
				case 26: case 57: CalendarException(f); break;
				case 30: Header(f); break;
				case 40: mResourceModel = Model(f, sResourceNames, true); break;
				case 41: mResourceModel = Model(f, sResourceFields, false); break;
				case 50: NewResource(f); break;
				case 51: ResourceNotes(f); break;
				case 55: ResourceCalendar(f); break;
				case 60: if (mTaskModel == null) mTaskModel = Model(f, sTaskNames, true); break;
				case 61: mTaskModel = Model(f, sTaskFields, false); break;
				case 70: NewTask(f); break;
				case 71: TaskNotes(f); break;
				case 72: Recurring(f); break;
				case 75: Assignment(f); break;
				default:
					// Other records (workgroup fields, DDE and OLE data, project names ...) hold nothing the views show.
					break;
			}
		}

		#region Settings

		private void Currency(string[] f)
		{
			CurrencySettings c = mFile.CurrencySettings;
			if (At(f, 1) != "") c.CurrencySymbol = At(f, 1);
			// MPX: 0 after, 1 before, 2 after with a space, 3 before with a space.
			if (At(f, 2) != "") c.SymbolPosition = new int[] { 1, 0, 3, 2 }[Math.Max(0, Math.Min(3, Int(At(f, 2), "symbol position")))];
			if (At(f, 3) != "") c.CurrencyDigits = Int(At(f, 3), "currency digits");
			if (f.Length > 4) c.ThousandsSeparator = f[4];
			if (At(f, 5) != "") c.DecimalSeparator = At(f, 5);
		}

		private void Defaults(string[] f)
		{
			DefaultSettings d = mFile.DefaultSettings;
			if (At(f, 1) != "") d.DefaultDurationUnits = (MPPTimeUnit)Int(At(f, 1), "default duration units");
			if (At(f, 3) != "") d.DefaultWorkUnits = (MPPTimeUnit)Int(At(f, 3), "default work units");
			if (At(f, 4) != "") d.DefaultHoursInDay = Dbl(At(f, 4), "hours per day");
			if (At(f, 5) != "") d.DefaultHoursInWeek = Dbl(At(f, 5), "hours per week");
			if (At(f, 6) != "") d.DefaultStandardRate = ParseRate(At(f, 6)).Amount;
			if (At(f, 7) != "") d.DefaultOvertimeRate = ParseRate(At(f, 7)).Amount;
		}

		private void DateTimes(string[] f)
		{
			DateTimeSettings d = mFile.DateTimeSettings;
			if (At(f, 1) != "") d.DateOrder = Int(At(f, 1), "date order");
			if (At(f, 2) != "") d.Time24Hours = Int(At(f, 2), "time format") == 1;
			if (At(f, 4) != "") d.DateSeparator = At(f, 4);
			if (At(f, 5) != "") d.TimeSeparator = At(f, 5);
			if (At(f, 6) != "") d.AMText = At(f, 6);
			if (At(f, 7) != "") d.PMText = At(f, 7);
			if (At(f, 3) != "")
				d.DefaultStartTimeAsDate = new DateTime(1, 1, 1).AddMinutes(Time(At(f, 3)));
		}

		/// <summary>Minutes after midnight of a time ("8:00", "08:00 am", "17:30"), or a plain number of minutes.</summary>
		private int Time(string text)
		{
			DateTimeSettings d = mFile.DateTimeSettings;
			int minutes;
			if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out minutes) && text.IndexOf(d.TimeSeparator) < 0)
				return minutes;
			string t = text.Trim().ToLowerInvariant();
			bool pm = false, am = false;
			if (d.PMText != "" && t.EndsWith(d.PMText.ToLowerInvariant())) { pm = true; t = t.Substring(0, t.Length - d.PMText.Length).Trim(); }
			else if (d.AMText != "" && t.EndsWith(d.AMText.ToLowerInvariant())) { am = true; t = t.Substring(0, t.Length - d.AMText.Length).Trim(); }
			string[] parts = t.Split(new string[] { d.TimeSeparator, ":" }, StringSplitOptions.None);
			int h, m = 0;
			if (parts.Length < 1 || parts.Length > 3 || !int.TryParse(parts[0], out h) || (parts.Length > 1 && !int.TryParse(parts[1], out m)) || h > 24 || m > 59)
				throw Error("'" + text + "' is not a time");
			if (pm && h < 12) h += 12;
			if (am && h == 12) h = 0;
			return h * 60 + m;
		}

		private void BaseCalendar(string[] f)
		{
			MPXCalendar c = new MPXCalendar(At(f, 1) != "" ? At(f, 1) : "Standard");
			for (int day = 0; day < 7; day++)
				c.SetDay((DayOfWeek)day, DayType(At(f, 2 + day)));
			c.ParentFile = mFile;
			c.ID = mFile.BaseCalendars.Count + 1;
			c.UniqueID = At(f, 9) != "" ? Int(At(f, 9), "unique ID") : mCalendarUniqueID;
			mCalendarUniqueID = Math.Max(mCalendarUniqueID, c.UniqueID) + 1;
			mFile.BaseCalendars.Add(c);
			mCalendar = c;
		}

		private MPXCalendar.DayType DayType(string text)
		{
			switch (text)
			{
				case "": case "2": return MPXCalendar.DayType.Default;
				case "0": return MPXCalendar.DayType.NonWorking;
				case "1": return MPXCalendar.DayType.Working;
				default: throw Error("'" + text + "' is not a day type (0, 1 or 2)");
			}
		}

		private void CalendarHours(string[] f)
		{
			if (mCalendar == null)
				throw Error("calendar hours before any calendar");
			int day = Int(At(f, 1), "day");
			if (day < 1 || day > 7)
				throw Error("day " + day + " is not 1 (Sunday) to 7 (Saturday)");
			for (int i = 2; i + 1 < f.Length; i += 2)
				if (At(f, i) != "" && At(f, i + 1) != "")
					mCalendar.AddHours((DayOfWeek)(day - 1), Time(At(f, i)), Time(At(f, i + 1)));
		}

		private void CalendarException(string[] f)
		{
			if (mCalendar == null)
				throw Error("calendar exception before any calendar");
			DateTime from = Date(At(f, 1)).Date;
			DateTime to = At(f, 2) != "" ? Date(At(f, 2)).Date : from;
			mCalendar.AddException(from, to, Bool(At(f, 3)));
			for (int i = 4; i + 1 < f.Length; i += 2)
				if (At(f, i) != "" && At(f, i + 1) != "")
					mCalendar.AddExceptionHours(Time(At(f, i)), Time(At(f, i + 1)));
		}

		/// <summary>Record 30: 1 title, 2 company, 3 manager, 4 calendar, 5 start, 6 finish, 7 schedule from
		/// (0 start), 8 current date, 9 comments, 10-26 totals (derived here), 27 subject, 28 author, 29 keywords;
		/// the stand-in's: 30 category, 31 hyperlink base, 32 status date, 33 password (SHA-256, hex), 34 resource pool.</summary>
		private void Header(string[] f)
		{
			ProjectHeader h = mFile.ProjectHeader;
			h.ProjectTab = At(f, 1);
			h.Company = At(f, 2);
			h.Manager = At(f, 3);
			if (At(f, 4) != "") h.Calendar = At(f, 4);
			if (At(f, 5) != "") { h.StartDate = Date(At(f, 5)); h.HasStartDate = true; }
			if (At(f, 6) != "") { h.FinishDate = Date(At(f, 6)); h.HasFinishDate = true; }
			if (At(f, 7) != "") h.StartSoon = Int(At(f, 7), "schedule from") == 0;
			if (At(f, 8) != "") h.CurrentDate = Date(At(f, 8));
			h.DateStatus = h.CurrentDate;
			h.Comments = At(f, 9);
			h.Subject = At(f, 27);
			h.Author = At(f, 28);
			h.Keywords = At(f, 29);
			h.Category = At(f, 30);
			h.HyperlinkBase = At(f, 31);
			if (At(f, 32) != "") h.DateStatus = Date(At(f, 32));
			h.PasswordHash = At(f, 33).ToLowerInvariant();
			h.ResourcePoolPath = At(f, 34);
			if (h.ProjectTab == "")
				h.ProjectTab = Path.GetFileNameWithoutExtension(mFile.mFileName);
			CheckPassword();
		}

		/// <summary>A plan with a password hash opens only with the password that has that hash.</summary>
		private void CheckPassword()
		{
			string hash = mFile.ProjectHeader.PasswordHash;
			if (hash == "")
				return;
			string given = mFile.PasswordProtection == null ? "" : mFile.PasswordProtection;
			if (given == "")
				throw new MPPPasswordException(mFile.Text("kException_InvalidPass"), mFile.mFileName);
			if (Hash(given) != hash)
				throw new MPPPasswordException(mFile.Text("kException_IncorectPass"), mFile.mFileName);
		}

		/// <summary>SHA-256 of the password's UTF-8 bytes, as lower-case hex.</summary>
		internal static string Hash(string password)
		{
			using (SHA256 sha = SHA256.Create())
			{
				byte[] digest = sha.ComputeHash(Encoding.UTF8.GetBytes(password));
				StringBuilder hex = new StringBuilder();
				foreach (byte b in digest)
					hex.Append(b.ToString("x2"));
				return hex.ToString();
			}
		}

		private Field[] Model(string[] f, Hashtable table, bool byName)
		{
			Field[] model = new Field[f.Length - 1];
			for (int i = 1; i < f.Length; i++)
			{
				string key = f[i].Trim();
				if (key == "")
					continue;
				object field;
				if (byName)
					field = table[key.ToLowerInvariant()];
				else
					field = table[Int(key, "field number")];
				// A field the stand-in does not know is skipped, as the views show nothing of it.
				model[i - 1] = (Field)field;
			}
			return model;
		}

		#endregion

		#region Resources

		private void NewResource(string[] f)
		{
			if (mResourceModel == null)
				throw Error("resource before the resource model (record 40 or 41)");
			Resource r = new Resource(mFile);
			bool empty = true;
			string maxUnits = null;
			for (int i = 1; i < f.Length; i++)
			{
				string text = At(f, i);
				if (text == "")
					continue;
				if (i - 1 >= mResourceModel.Length)
					throw Error("more fields than the resource model has");
				Field field = mResourceModel[i - 1];
				if (field == null || field.Kind == Kind.Ignore)
					continue;
				if (field.Number != 40 && field.Number != 49)
					empty = false;
				if (field.Number == 41)
					maxUnits = text;
				else
					ResourceField(r, field, text);
			}
			// Max units are a quantity for a material resource, whose type may come later in the record.
			if (maxUnits != null)
				r.MaxUnits = Units(maxUnits, !r.IsWork());
			r.SetNull(empty);
			if (!r.mFields.Contains(40))
				r.ID = mFile.AllResources.Count + 1;
			if (!r.mFields.Contains(49))
				r.UniqueID = r.ID;
			if (mResourcesByID.Contains(r.ID))
				throw Error("resource ID " + r.ID + " is used twice");
			mResourcesByID[r.ID] = r;
			mResourcesByUID[r.UniqueID] = r;
			mFile.AllResources.Add(r);
			mResource = r;
			mCalendar = null;
		}

		private void ResourceField(Resource r, Field field, string text)
		{
			object value = Value(field, text);
			r.mFields[field.Number] = value;
			switch (field.Number)
			{
				case 1: r.Name = text; break;
				case 2: r.Initials = text; break;
				case 3: r.Group = text; break;
				case 4: r.Code = text; break;
				case 10: r.Notes = Rtf(text); break;
				case 11: r.EmailAddress = text; break;
				case 21: r.BaselineWork = (MPPWork)value; break;
				case 31: r.BaselineCost = (MPPCost)value; break;
				case 40: r.ID = (int)value; break;
				case 42: r.StandardRate = (MPPRate)value; break;
				case 43: r.OvertimeRate = (MPPRate)value; break;
				case 44: r.CostPerUse = (MPPCost)value; break;
				case 45: r.AccrueAt = Accrue(text); break;
				case 48: mResourceBaseCalendar[r] = text; break;
				case 49: r.UniqueID = (int)value; break;
				case 500:
					if (string.Compare(text, "Material", true) == 0 || text == "1")
						r.Type = new MPPResourceType(MPPResourceTypeEnum.Material);
					else if (string.Compare(text, "Work", true) == 0 || text == "0")
						r.Type = new MPPResourceType(MPPResourceTypeEnum.Work);
					else
						throw Error("'" + text + "' is not a resource type (Work or Material)");
					break;
				case 501: r.MaterialLabel = text; break;
				case 502: r.Hyperlink = text; break;
				case 503: r.HyperlinkAddress = text; break;
				case 504: r.HyperlinkSubAddress = text; break;
				case 505: r.WindowsUserAccount = text; break;
				case 506: r.AvailableFrom = (MPPDate)value; break;
				case 507: r.AvailableTo = (MPPDate)value; break;
			}
		}

		private MPPAccrueType Accrue(string text)
		{
			switch (text.ToLowerInvariant())
			{
				case "1": case "start": return MPPAccrueType.Start;
				case "2": case "end": return MPPAccrueType.End;
				case "3": case "prorated": return MPPAccrueType.Prorated;
				default: throw Error("'" + text + "' is not Start, End or Prorated");
			}
		}

		private void ResourceNotes(string[] f)
		{
			if (mResource == null)
				throw Error("resource notes before any resource");
			mResource.Notes = Rtf(Rest(f));
		}

		private void ResourceCalendar(string[] f)
		{
			if (mResource == null)
				throw Error("resource calendar before any resource");
			MPXCalendar c = new MPXCalendar(mResource.Name);
			string baseName = At(f, 1);
			if (baseName != "")
				mResourceBaseCalendar[mResource] = baseName;
			for (int day = 0; day < 7; day++)
				c.SetDay((DayOfWeek)day, DayType(At(f, 2 + day)));
			c.ParentFile = mFile;
			c.ID = -mResource.UniqueID - 1;
			c.UniqueID = 100000 + mResource.UniqueID;
			mResource.ResourceCalendar = c;
			mCalendar = c;
		}

		#endregion

		#region Tasks

		private void NewTask(string[] f)
		{
			if (mTaskModel == null)
				throw Error("task before the task model (record 60 or 61)");
			int offset = mFile.mIndex * MPPFile.UniqueIDOffset;
			AddRoot();
			Task t = new Task(mFile);
			bool empty = true;
			for (int i = 1; i < f.Length; i++)
			{
				string text = At(f, i);
				if (text == "")
					continue;
				if (i - 1 >= mTaskModel.Length)
					throw Error("more fields than the task model has");
				Field field = mTaskModel[i - 1];
				if (field == null || field.Kind == Kind.Ignore)
					continue;
				if (field.Number != 90 && field.Number != 98)
					empty = false;
				TaskField(t, field, text);
			}
			t.mIsNull = empty;
			if (!t.mFields.Contains(90))
				t.ID = mFile.AllTasks.Count;
			int uid = t.mFields.Contains(98) ? (int)t.mFields[98] : t.ID;
			t.OldUniqueID = uid;
			t.UniqueID = uid + offset;
			if (t.ID == 0 && uid == 0)
			{
				// The plan's own summary task written out: it names the plan's summary row.
				if (t.Name != "")
					mRoot.Name = t.Name;
				mRoot.Notes = t.Notes;
				mTask = mRoot;
				return;
			}
			if (t.ID == 0 || uid == 0)
				throw Error("ID 0 and unique ID 0 belong to the plan's own summary task");
			if (mTasksByID.Contains(t.ID))
				throw Error("task ID " + t.ID + " is used twice");
			if (mTasksByUID.Contains(uid))
				throw Error("task unique ID " + uid + " is used twice");
			mTasksByID[t.ID] = t;
			mTasksByUID[uid] = t;
			mTaskLines[t] = mLineNumber;
			if (t.mFields.Contains(97))
			{
				if (!t.mFields.Contains(505))
					throw Error("an external task (Project field) needs its External Task ID");
				t.ExternalTask = new MPPBool(true);
				t.ExternalProjectPath = (string)t.mFields[97];
				t.VisibleID = t.ExternalTaskID;
			}
			mFile.AllTasks.Add(t);
			mTask = t;
		}

		/// <summary>The plan's own summary task (ID 0, unique ID 0, outline level 0), first of all tasks.</summary>
		private void AddRoot()
		{
			if (mRoot != null)
				return;
			mRoot = new Task(mFile);
			mRoot.Name = mFile.ProjectHeader.ProjectTab != "" ? mFile.ProjectHeader.ProjectTab : Path.GetFileNameWithoutExtension(mFile.mFileName);
			mRoot.UniqueID = mFile.mIndex * MPPFile.UniqueIDOffset;
			mRoot.SetOutlineLevelOriginal(0);
			mRoot.Summary = new MPPBool(true);
			mFile.AllTasks.Add(mRoot);
		}

		private void TaskField(Task t, Field field, string text)
		{
			object value = Value(field, text);
			t.mFields[field.Number] = value;
			switch (field.Number)
			{
				case 1: t.Name = text; break;
				case 2: t.WBS = text; break;
				case 3: t.SetOutlineLevelOriginal((int)value); break;
				case 14: t.Notes = Rtf(text); break;
				case 20: t.Work = (MPPWork)value; break;
				case 21: t.BaselineWork = (MPPWork)value; break;
				case 22: t.ActualWork = (MPPWork)value; break;
				case 23: t.RemainingWork = (MPPWork)value; break;
				case 25: t.PercentWorkComplete = (MPPPercent)value; break;
				case 30: t.Cost = (MPPCost)value; break;
				case 31: t.BaselineCost = (MPPCost)value; break;
				case 32: t.ActualCost = (MPPCost)value; break;
				case 33: t.RemainingCost = (MPPCost)value; break;
				case 35: t.FixedCost = (MPPCost)value; break;
				case 40: t.Duration = (MPPDuration)value; break;
				case 41: t.BaselineDuration = (MPPDuration)value; break;
				case 42: t.ActualDuration = (MPPDuration)value; break;
				case 43: t.RemainingDuration = (MPPDuration)value; break;
				case 44: t.PercentComplete = (MPPPercent)value; break;
				case 50: t.Start = (MPPDate)value; break;
				case 51: t.Finish = (MPPDate)value; break;
				case 56: t.BaselineStart = (MPPDate)value; break;
				case 57: t.BaselineFinish = (MPPDate)value; break;
				case 58: t.ActualStart = (MPPDate)value; break;
				case 59: t.ActualFinish = (MPPDate)value; break;
				case 68: t.ConstraintDate = (MPPDate)value; break;
				case 70: t.mPredecessorText = text; break;
				case 74: t.mUniquePredecessorText = text; break;
				case 80: t.Type = new MPPTaskType(((MPPBool)value).Bool ? MPPTaskTypeEnum.FixedDuration : MPPTaskTypeEnum.FixedUnits); break;
				case 81: t.Milestone = (MPPBool)value; break;
				case 82: t.Critical = (MPPBool)value; break;
				case 83: t.Marked = (MPPBool)value; break;
				case 84: t.Rollup = (MPPBool)value; break;
				case 90: t.ID = (int)value; break;
				case 91:
					t.ConstraintType = MPPConstraintType.Parse(text);
					if (t.ConstraintType == null)
						throw Error("'" + text + "' is not a constraint type");
					break;
				case 95: t.Priority = (int)value; break;
				case 96:
					t.SubPrjInfo = new SubprojectInfo(0, text, mFile.ResolvePath(text));
					t.SubprojectFile = t.SubPrjInfo.BrowsePath;
					break;
				case 123: t.HideBar = (MPPBool)value; break;
				case 500: t.Deadline = (MPPDate)value; break;
				case 501: t.Hyperlink = text; break;
				case 502: t.HyperlinkAddress = text; break;
				case 503: t.HyperlinkSubAddress = text; break;
				case 504: mTaskCalendarName[t] = text; break;
				case 505: t.ExternalTaskID = (int)value; break;
			}
		}

		private void TaskNotes(string[] f)
		{
			if (mTask == null)
				throw Error("task notes before any task");
			mTask.Notes = Rtf(Rest(f));
		}

		/// <summary>Record 72, after its task: 1 first start, 2 last finish, 5 number of occurrences.</summary>
		private void Recurring(string[] f)
		{
			if (mTask == null)
				throw Error("recurring task before any task");
			RecurringTask r = new RecurringTask();
			r.StartDate = Date(At(f, 1));
			r.FinishDate = At(f, 2) != "" ? Date(At(f, 2)) : r.StartDate;
			r.NumberOfOccurances = At(f, 5) != "" ? Int(At(f, 5), "occurrences") : 1;
			mTask.RecurringTask = r;
		}

		/// <summary>Record 75, after its task: 1 resource ID, 2 units, 3 work, 4 baseline work, 5 actual work,
		/// 6 overtime work, 7 cost, 8 baseline cost, 9 actual cost, 10 start, 11 finish, 12 delay, 13 resource unique ID.</summary>
		private void Assignment(string[] f)
		{
			if (mTask == null)
				throw Error("assignment before any task");
			Resource r;
			if (At(f, 13) != "")
				r = (Resource)mResourcesByUID[Int(At(f, 13), "resource unique ID")];
			else
				r = (Resource)mResourcesByID[Int(At(f, 1), "resource ID")];
			if (r == null)
				throw Error("no resource " + (At(f, 13) != "" ? "with unique ID " + At(f, 13) : At(f, 1)));
			ResourceAssignment ra = new ResourceAssignment(mFile, mTask, r);
			if (At(f, 2) != "") ra.Units = Units(At(f, 2), !r.IsWork());
			if (At(f, 3) != "") { ra.Work = WorkOrQuantity(At(f, 3), r); ra.mHasWork = true; }
			if (At(f, 4) != "") ra.BaselineWork = WorkOrQuantity(At(f, 4), r);
			if (At(f, 5) != "") { ra.ActualWork = WorkOrQuantity(At(f, 5), r); ra.mHasActualWork = true; }
			if (At(f, 6) != "") ra.OvertimeWork = WorkOrQuantity(At(f, 6), r);
			if (At(f, 7) != "") { ra.Cost = Cost(At(f, 7)); ra.mHasCost = true; }
			if (At(f, 8) != "") ra.BaselineCost = Cost(At(f, 8));
			if (At(f, 9) != "") { ra.ActualCost = Cost(At(f, 9)); ra.mHasActualCost = true; }
			if (At(f, 10) != "") ra.Start = Date(At(f, 10), true);
			if (At(f, 11) != "") ra.Finish = Date(At(f, 11), true);
			if (At(f, 12) != "") ra.Delay = Duration(At(f, 12));
			mTask.ResourceAssignments.Add(ra);
			r.ResourceAssignments.Add(ra);
			mFile.AllResourceAssignments.Add(ra);
		}

		private MPPWork WorkOrQuantity(string text, Resource r)
		{
			if (!r.IsWork())
				return new MPPWork(Dbl(text.Replace(r.MaterialLabel, "").Trim(), "quantity"));
			return Work(text);
		}

		#endregion

		#region Resolving

		/// <summary>After the last line: calendars by name, links by ID or unique ID.</summary>
		private void Resolve()
		{
			AddRoot();
			foreach (DictionaryEntry e in mResourceBaseCalendar)
			{
				Resource r = (Resource)e.Key;
				MPXCalendar baseCalendar = CalendarNamed((string)e.Value);
				if (r.ResourceCalendar != null)
					r.ResourceCalendar.BaseCalendar = baseCalendar != null ? baseCalendar : mFile.GetProjectCalendar();
				else if (baseCalendar != null && baseCalendar != mFile.GetProjectCalendar())
					r.ResourceCalendar = baseCalendar;
			}
			foreach (Resource r in mFile.AllResources)
				if (r.ResourceCalendar != null && r.ResourceCalendar.BaseCalendar == null && r.ResourceCalendar.ParentFile == mFile && !mFile.BaseCalendars.Contains(r.ResourceCalendar))
					r.ResourceCalendar.BaseCalendar = mFile.GetProjectCalendar();
			foreach (DictionaryEntry e in mTaskCalendarName)
			{
				mLineNumber = (int)mTaskLines[e.Key];
				mLine = "";
				MPXCalendar c = CalendarNamed((string)e.Value);
				if (c == null)
					throw Error("no base calendar named '" + e.Value + "'");
				((Task)e.Key).TaskCalendar = c;
			}
			foreach (Task t in mFile.AllTasks)
			{
				if (t == mRoot)
					continue;
				mLineNumber = (int)mTaskLines[t];
				mLine = t.mUniquePredecessorText != "" ? t.mUniquePredecessorText : t.mPredecessorText;
				if (t.mUniquePredecessorText != "")
					Links(t, t.mUniquePredecessorText, mTasksByUID);
				else if (t.mPredecessorText != "")
					Links(t, t.mPredecessorText, mTasksByID);
				if (t.SubPrjInfo != null)
					t.SubPrjInfo = new SubprojectInfo(t.UniqueID, t.SubPrjInfo.SubProjectPath, t.SubPrjInfo.BrowsePath);
			}
			foreach (Task t in mFile.AllTasks)
				foreach (MPPRelation rel in t.Predecessors)
				{
					if (rel.RelTask.ExternalTask.Bool)
						rel.RelTask.ExternalPredecessor = true;
					if (t.ExternalTask.Bool)
						t.ExternalSuccessor = true;
				}
		}

		private MPXCalendar CalendarNamed(string name)
		{
			foreach (MPXCalendar c in mFile.BaseCalendars)
				if (string.Compare(c.Name, name, true) == 0)
					return c;
			return null;
		}

		/// <summary>A list of links: "2,3SS,5FS+2d,7FF-1 day": the task, then the type (FS when none) and the lag.</summary>
		private void Links(Task t, string text, Hashtable tasks)
		{
			foreach (string token in text.Split(mDelimiter == ',' ? ',' : ';', ','))
			{
				string link = token.Trim();
				if (link == "")
					continue;
				int i = 0;
				while (i < link.Length && char.IsDigit(link[i]))
					i++;
				int id;
				if (i == 0 || !int.TryParse(link.Substring(0, i), out id))
					throw Error("'" + link + "' is not a link");
				Task p = (Task)tasks[id];
				if (p == null)
					throw Error("the link '" + link + "' names no task of the plan");
				RelationEnum type = RelationEnum.FinishToStart;
				if (i + 2 <= link.Length && char.IsLetter(link[i]))
				{
					if (!MPPRelation.TryParseType(link.Substring(i, 2), out type))
						throw Error("'" + link.Substring(i, 2) + "' is not a link type (FS, SS, FF, SF)");
					i += 2;
				}
				// No lag: a lag of 0 days, as the Predecessors tab shows it.
				MPPDuration lag = new MPPDuration(0, MPPTimeUnit.Days, 0);
				string rest = link.Substring(i).Trim();
				if (rest != "")
				{
					if (rest[0] != '+' && rest[0] != '-')
						throw Error("'" + link + "' is not a link");
					lag = Duration(rest.Substring(1).Trim());
					if (lag.Units == MPPTimeUnit.Percent || lag.Units == MPPTimeUnit.ElapsedPercent)
						lag = new MPPDuration(lag.Duration, lag.Units, p.Duration.Minutes * lag.Duration / 100);
					if (rest[0] == '-')
						lag = new MPPDuration(-lag.Duration, lag.Units, -lag.Minutes);
				}
				t.Predecessors.Add(new MPPRelation(p, type, lag));
			}
		}

		#endregion

		#region Values

		private object Value(Field field, string text)
		{
			switch (field.Kind)
			{
				case Kind.Integer: return Int(text, field.Name);
				case Kind.Date: return Date(text, true);
				case Kind.Duration: return Duration(text);
				case Kind.Work: return Work(text);
				case Kind.Cost: return Cost(text);
				case Kind.Rate: return ParseRate(text);
				case Kind.Percent: return Percent(text);
				case Kind.Bool: return new MPPBool(Bool(text));
				case Kind.Number: return new MPPNumber(Dbl(text, field.Name));
				case Kind.Units: return Units(text, false);
				default: return text;
			}
		}

		private int Int(string text, string what)
		{
			int value;
			if (!int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
				throw Error("'" + text + "' is not a whole number (" + what + ")");
			return value;
		}

		private double Dbl(string text, string what)
		{
			double value;
			string plain = text.Trim().Replace(mFile.CurrencySettings.ThousandsSeparator == "" ? "\u0001" : mFile.CurrencySettings.ThousandsSeparator, "")
				.Replace(mFile.CurrencySettings.DecimalSeparator, ".");
			if (!double.TryParse(plain, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				throw Error("'" + text + "' is not a number (" + what + ")");
			return value;
		}

		private bool Bool(string text)
		{
			switch (text.Trim().ToLowerInvariant())
			{
				case "1": case "yes": case "true": case "y": return true;
				case "0": case "no": case "false": case "n": case "": return false;
				default: throw Error("'" + text + "' is not Yes or No");
			}
		}

		private MPPPercent Percent(string text)
		{
			return new MPPPercent((decimal)Dbl(text.Replace("%", ""), "percent"));
		}

		/// <summary>Units: "50%", or a fraction ("0.5" = 50%); for a material resource a quantity.</summary>
		private MPPPercent Units(string text, bool material)
		{
			if (material)
				return new MPPPercent((decimal)Dbl(text.Replace("%", ""), "units"), true);
			if (text.IndexOf('%') >= 0)
				return new MPPPercent((decimal)Dbl(text.Replace("%", ""), "units"));
			return new MPPPercent((decimal)Dbl(text, "units") * 100);
		}

		private MPPCost Cost(string text)
		{
			string plain = text.Replace(mFile.CurrencySettings.CurrencySymbol, "").Trim();
			bool negative = plain.StartsWith("(") && plain.EndsWith(")");
			if (negative)
				plain = plain.Substring(1, plain.Length - 2);
			decimal value = (decimal)Dbl(plain, "cost");
			return new MPPCost(mFile, negative ? -value : value);
		}

		private MPPRate ParseRate(string text)
		{
			string amount = text, unit = "h";
			int slash = text.IndexOf('/');
			if (slash >= 0)
			{
				amount = text.Substring(0, slash);
				unit = text.Substring(slash + 1).Trim();
			}
			else
				// A rate without a time unit is a price per unit of a material.
				return new MPPRate(mFile, Cost(amount).Cost, MPPTimeUnit.Hours, true);
			MPPTimeUnit units;
			bool elapsed;
			if (!TryUnit(unit, out units, out elapsed) || elapsed || units == MPPTimeUnit.Percent)
				throw Error("'" + text + "' is not a rate");
			return new MPPRate(mFile, Cost(amount).Cost, units);
		}

		private static bool TryUnit(string text, out MPPTimeUnit units, out bool elapsed)
		{
			string u = text.Trim().ToLowerInvariant().TrimEnd('?');
			elapsed = u.StartsWith("e") && u.Length > 1;
			if (elapsed)
				u = u.Substring(1);
			switch (u)
			{
				case "m": case "min": case "mins": case "minute": case "minutes": units = MPPTimeUnit.Minutes; break;
				case "h": case "hr": case "hrs": case "hour": case "hours": units = MPPTimeUnit.Hours; break;
				case "d": case "dy": case "day": case "days": units = MPPTimeUnit.Days; break;
				case "w": case "wk": case "wks": case "week": case "weeks": units = MPPTimeUnit.Weeks; break;
				case "mo": case "mon": case "mons": case "month": case "months": units = MPPTimeUnit.Months; break;
				case "y": case "yr": case "yrs": case "year": case "years": units = MPPTimeUnit.Years; break;
				case "%": units = MPPTimeUnit.Percent; break;
				default: units = MPPTimeUnit.Minutes; return false;
			}
			return true;
		}

		/// <summary>A duration: a number and a unit ("5d", "2 wks", "16h", "3ed", "10%"); no unit: the default.</summary>
		private MPPDuration Duration(string text)
		{
			string t = text.Trim().TrimEnd('?');
			int i = 0;
			while (i < t.Length && (char.IsDigit(t[i]) || t[i] == '.' || t[i] == ',' || t[i] == '-'))
				i++;
			double value = Dbl(t.Substring(0, i), "duration");
			MPPTimeUnit units = mFile.DefaultSettings.DefaultDurationUnits;
			bool elapsed = false;
			if (t.Substring(i).Trim() != "" && !TryUnit(t.Substring(i), out units, out elapsed))
				throw Error("'" + text + "' is not a duration");
			if (elapsed)
				units = units == MPPTimeUnit.Percent ? MPPTimeUnit.ElapsedPercent : (MPPTimeUnit)((int)units == 6 ? 12 : (int)units + 7);
			return new MPPDuration(value, units, value * MPPDuration.MinutesPer(units, mFile.DefaultSettings));
		}

		/// <summary>Work in hours from "40h", "5d", "2400m" (no unit: the default work unit).</summary>
		private MPPWork Work(string text)
		{
			string t = text.Trim();
			bool hasUnit = t.Length > 0 && char.IsLetter(t[t.Length - 1]);
			MPPDuration d = Duration(hasUnit ? t : t + UnitText(mFile.DefaultSettings.DefaultWorkUnits));
			return new MPPWork(d.Minutes / 60);
		}

		private static string UnitText(MPPTimeUnit units)
		{
			switch (units)
			{
				case MPPTimeUnit.Minutes: return "m";
				case MPPTimeUnit.Days: return "d";
				case MPPTimeUnit.Weeks: return "w";
				case MPPTimeUnit.Months: return "mo";
				case MPPTimeUnit.Years: return "y";
				default: return "h";
			}
		}

		private DateTime Date(string text)
		{
			MPPDate date = Date(text, false);
			return date.Date;
		}

		/// <summary>A date in the order and with the separators of record 12, with an optional time
		/// ("1/6/2025", "01/06/2025 08:00", "1/6/25 8:00 am"); "NA" is no date where one may be missing.</summary>
		private MPPDate Date(string text, bool mayBeNA)
		{
			string t = text.Trim();
			if (t.ToUpperInvariant() == "NA")
			{
				if (mayBeNA)
					return MPPDate.NA;
				throw Error("a date is needed here, not NA");
			}
			DateTimeSettings s = mFile.DateTimeSettings;
			int space = t.IndexOf(' ');
			string datePart = space < 0 ? t : t.Substring(0, space);
			string timePart = space < 0 ? "" : t.Substring(space + 1).Trim();
			string[] parts = datePart.Split(new string[] { s.DateSeparator }, StringSplitOptions.None);
			int a, b, c;
			if (parts.Length != 3 || !int.TryParse(parts[0], out a) || !int.TryParse(parts[1], out b) || !int.TryParse(parts[2], out c))
				throw Error("'" + text + "' is not a date");
			int year, month, day;
			switch (s.DateOrder)
			{
				case 1: day = a; month = b; year = c; break;
				case 2: year = a; month = b; day = c; break;
				default: month = a; day = b; year = c; break;
			}
			if (year < 100)
				year += year < 70 ? 2000 : 1900;
			if (month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(Math.Max(1, Math.Min(9999, year)), month) || year < 1 || year > 9999)
				throw Error("'" + text + "' is not a date");
			DateTime date = new DateTime(year, month, day);
			if (timePart != "")
				date = date.AddMinutes(Time(timePart));
			return new MPPDate(date);
		}

		/// <summary>Notes text (record 51/71; MPX writes a line break as character 127) as RTF.</summary>
		private static string Rtf(string text)
		{
			if (text == "")
				return "";
			StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fswiss Arial;}}\f0\fs17 ");
			foreach (char ch in text.Replace("\r\n", "\n").Replace('\u007f', '\n'))
			{
				if (ch == '\\' || ch == '{' || ch == '}')
					rtf.Append('\\').Append(ch);
				else if (ch == '\n')
					rtf.Append(@"\par ");
				else if (ch > 127)
					rtf.Append(@"\u").Append((int)(short)ch).Append('?');
				else
					rtf.Append(ch);
			}
			return rtf.Append('}').ToString();
		}

		/// <summary>The rest of a notes record: all its fields again joined (a note may hold the delimiter).</summary>
		private string Rest(string[] f)
		{
			string[] parts = new string[f.Length - 1];
			Array.Copy(f, 1, parts, 0, parts.Length);
			return string.Join(mDelimiter.ToString(), parts);
		}

		#endregion
	}
}
