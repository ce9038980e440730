// Replacement, written for this project, of the global file of the Velvario.HPV7 library.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// The global file: the views, tables, filters, groups and base calendars every plan starts
	/// from, read from and written to an XML file (Global.xml in the settings folder):
	/// Global/Calendars/Calendar (Day, Exception), Global/Tables/Table (Column),
	/// Global/Filters/Filter (Row, Value), Global/Groups/Group (GroupBy), Global/Views/View
	/// (Timescale). A Key attribute names the language text that gives the name (without "&amp;").
	/// </summary>
	public class GlobalXml : MPPFile
	{
		private string mXmlPath;
		/// <summary>The language keys names were read from (a name that is still a key's text is written with its key).</summary>
		private ArrayList mKeys = new ArrayList();

		/// <summary>The global file of the settings folder (Global.xml).</summary>
		public GlobalXml(Lang lang) : this(lang, Path.Combine(MPPFile.SettingsPath, "Global.xml"))
		{
		}

		/// <summary>The global file at path; a relative path not found there is looked for in the install folder.</summary>
		public GlobalXml(Lang lang, string path) : base(path, 0, lang)
		{
			IsGlobal = true;
			if (!File.Exists(path) && !Path.IsPathRooted(path) && MPPFile.AppPath != "")
				path = Path.Combine(MPPFile.AppPath, path);
			mXmlPath = path;
			mViews = new System.Collections.Generic.Dictionary<string, ViewData>();
			mTables = new ArrayList();
			mFilters = new ArrayList();
			mGroups = new ArrayList();
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			Read(doc.DocumentElement);
		}

		/// <summary>The base calendars (MPXCalendar).</summary>
		public ArrayList Calendars
		{
			get { return BaseCalendars; }
		}

		#region Reading

		private void Read(XmlElement root)
		{
			int uid = 1;
			foreach (XmlElement e in root.SelectNodes("Calendars/Calendar"))
			{
				MPXCalendar c = ReadCalendar(e);
				c.ID = -1;
				c.UniqueID = uid++;
				BaseCalendars.Add(c);
			}
			foreach (XmlElement e in root.SelectNodes("Tables/Table"))
				mTables.Add(ReadTable(e));
			foreach (XmlElement e in root.SelectNodes("Filters/Filter"))
			{
				Filter f = ReadFilter(e);
				Keep(e);
				mFilters.Add(f);
			}
			foreach (XmlElement e in root.SelectNodes("Groups/Group"))
				mGroups.Add(ReadGroup(e));
			foreach (XmlElement e in root.SelectNodes("Views/View"))
			{
				ViewData v = ReadView(e);
				Keep(e);
				mViews[v.Name] = v;
			}
			foreach (ViewData v in mViews.Values)
				v.SetRel(this);
		}

		private string Name(XmlElement e)
		{
			string text = KeyText(e.GetAttribute("Key"));
			return text != null ? text : e.GetAttribute("Name");
		}

		/// <summary>The language text of the key without its "&amp;", null when there is none.</summary>
		private string KeyText(string key)
		{
			string text;
			if (key != "" && mLang != null && mLang.HPVDictionary.TryGetValue(key, out text))
				return text.Replace("&", "");
			return null;
		}

		private void Keep(XmlElement e)
		{
			if (e.GetAttribute("Key") != "" && !mKeys.Contains(e.GetAttribute("Key")))
				mKeys.Add(e.GetAttribute("Key"));
		}

		/// <summary>Writes the name, with the key whose text it is.</summary>
		private void SetName(XmlElement e, string name)
		{
			foreach (string key in mKeys)
			{
				if (KeyText(key) == name)
				{
					e.SetAttribute("Key", key);
					break;
				}
			}
			Set(e, "Name", name);
		}

		private static string Attr(XmlElement e, string name, string def)
		{
			return e.HasAttribute(name) ? e.GetAttribute(name) : def;
		}

		private static int Int(XmlElement e, string name, int def)
		{
			return e.HasAttribute(name) ? int.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : def;
		}

		private static bool Bool(XmlElement e, string name, bool def)
		{
			return e.HasAttribute(name) ? XmlConvert.ToBoolean(e.GetAttribute(name)) : def;
		}

		private static ClassType Items(XmlElement e)
		{
			return Attr(e, "Type", "Task") == "Resource" ? ClassType.Resource : ClassType.Task;
		}

		private static int Minutes(string hhmm)
		{
			string[] p = hhmm.Split(':');
			return int.Parse(p[0], CultureInfo.InvariantCulture) * 60 + int.Parse(p[1], CultureInfo.InvariantCulture);
		}

		/// <summary>Hours="08:00-12:00 13:00-17:00" as ranges of minutes.</summary>
		private static ArrayList Ranges(string hours)
		{
			ArrayList r = new ArrayList();
			foreach (string part in hours.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] p = part.Split('-');
				r.Add(new int[] { Minutes(p[0]), Minutes(p[1]) });
			}
			return r;
		}

		private MPXCalendar ReadCalendar(XmlElement e)
		{
			MPXCalendar c = new MPXCalendar(Name(e));
			foreach (XmlElement d in e.SelectNodes("Day"))
			{
				DayOfWeek day = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), d.GetAttribute("Day"));
				c.SetDay(day, (MPXCalendar.DayType)Enum.Parse(typeof(MPXCalendar.DayType), Attr(d, "Type", "Working")));
				foreach (int[] r in Ranges(Attr(d, "Hours", "")))
					c.AddHours(day, r[0], r[1]);
			}
			foreach (XmlElement x in e.SelectNodes("Exception"))
			{
				DateTime from = XmlConvert.ToDateTime(x.GetAttribute("From"), XmlDateTimeSerializationMode.Unspecified);
				DateTime to = XmlConvert.ToDateTime(Attr(x, "To", x.GetAttribute("From")), XmlDateTimeSerializationMode.Unspecified);
				c.AddException(from, to, Bool(x, "Working", false));
				foreach (int[] r in Ranges(Attr(x, "Hours", "")))
					c.AddExceptionHours(r[0], r[1]);
			}
			return c;
		}

		private Table ReadTable(XmlElement e)
		{
			Table t = new Table();
			t.Name = Name(e);
			t.ResourceFlag = Items(e) == ClassType.Resource;
			t.ShowInMenu = Bool(e, "ShowInMenu", true);
			t.LockFirstColumn = Bool(e, "LockFirstColumn", true);
			t.RowHeight = Int(e, "RowHeight", 1);
			t.DateFormat = Int(e, "DateFormat", 255);
			foreach (XmlElement c in e.SelectNodes("Column"))
			{
				t.Columns.Add(new Column(t, Int(c, "Field", 65535), Int(c, "Width", 10), Int(c, "AlignData", 1),
					Int(c, "AlignTitle", 2), Attr(c, "Title", ""), Bool(c, "Wrap", true)));
			}
			return t;
		}

		private Filter ReadFilter(XmlElement e)
		{
			Filter f = new Filter();
			f.Name = Name(e);
			f.Type = Items(e);
			f.ShowInMenu = Bool(e, "ShowInMenu", true);
			f.ShowRelatedSummaryRows = Bool(e, "RelatedSummaryRows", false);
			f.ParentFile = this;
			foreach (XmlElement r in e.SelectNodes("Row"))
			{
				Filter.Row row = new Filter.Row();
				row.And = Attr(r, "Join", "And") == "And";
				row.Field = Int(r, "Field", 0);
				row.Test = (Filter.Tests)Enum.Parse(typeof(Filter.Tests), Attr(r, "Test", "Equals"));
				foreach (XmlElement v in r.SelectNodes("Value"))
				{
					FilterValue.ValueTypes type = (FilterValue.ValueTypes)Enum.Parse(typeof(FilterValue.ValueTypes), Attr(v, "Type", "Constant"));
					object value = null;
					if (type == FilterValue.ValueTypes.Field)
						value = int.Parse(v.InnerText, CultureInfo.InvariantCulture);
					else if (type == FilterValue.ValueTypes.Constant)
						value = v.InnerText;
					row.Values.Add(new FilterValue(type, value, Attr(v, "Prompt", "")));
				}
				f.Rows.Add(row);
			}
			return f;
		}

		private Group ReadGroup(XmlElement e)
		{
			Group g = new Group();
			g.Name = Name(e);
			g.Type = Items(e);
			g.ShowInMenu = Bool(e, "ShowInMenu", true);
			g.GroupAssignments = Bool(e, "Assignments", false);
			foreach (XmlElement r in e.SelectNodes("GroupBy"))
			{
				Group.GroupBy by = new Group.GroupBy();
				by.Field = Int(r, "Field", 0);
				by.Ascending = Bool(r, "Ascending", true);
				by.CellBackground = Int(r, "Background", by.CellBackground);
				by.Pattern = Int(r, "Pattern", by.Pattern);
				by.Style = new TextStyle(Attr(r, "Font", "Arial"), float.Parse(Attr(r, "Size", "8"), CultureInfo.InvariantCulture),
					TextStyle.Automatic, by.CellBackground, by.Pattern, Bool(r, "Bold", true), false, false);
				g.Rows.Add(by);
			}
			return g;
		}

		private ViewData ReadView(XmlElement e)
		{
			ViewData v = new ViewData();
			v.Name = Name(e);
			v.ID = -1;
			v.ShowInMenu = Bool(e, "ShowInMenu", true);
			if (e.HasAttribute("Top"))
			{
				v.Layout = ViewData.LayoutType.Split;
				v.ScreenType = ScreenTypes.Unknown;
				XmlElement top = Pane(e, "Top");
				XmlElement bottom = Pane(e, "Bottom");
				v.ViewTop = top != null ? Name(top) : e.GetAttribute("Top");
				v.ViewBottom = bottom != null ? Name(bottom) : e.GetAttribute("Bottom");
				v.ItemsType = top != null ? Items(top) : ClassType.Task;
				return v;
			}
			v.ScreenType = (ScreenTypes)Enum.Parse(typeof(ScreenTypes), Attr(e, "Screen", "Gantt"));
			v.ItemsType = Items(e);
			v.TableName = Attr(e, "Table", "");
			v.FilterName = Attr(e, "Filter", "");
			v.GroupName = Attr(e, "Group", "");
			v.HighlightFilter = Bool(e, "Highlight", false);
			v.Highlight = v.HighlightFilter;
			v.Sort_Criteria_1 = Int(e, "Sort1", 0xFFFF);
			v.Sort_Criteria_1_Ascending = Bool(e, "Sort1Ascending", true);
			v.Sort_Criteria_2 = Int(e, "Sort2", 0xFFFF);
			v.Sort_Criteria_2_Ascending = Bool(e, "Sort2Ascending", true);
			v.Sort_Criteria_3 = Int(e, "Sort3", 0xFFFF);
			v.Sort_Criteria_3_Ascending = Bool(e, "Sort3Ascending", true);
			v.Sort.KeepOutlineStructure = Bool(e, "KeepOutline", true);
			v.TextStyles = DefaultTextStyles(v.ScreenType);
			// Every screen gets a timescale: the sheets' header height is the timescale's.
			XmlElement ts = (XmlElement)e.SelectSingleNode("Timescale");
			if (ts != null)
			{
				v.Timescale = new Timescale(Units(ts, "Top"), Int(ts, "TopCount", 1), Units(ts, "Middle"), Int(ts, "MiddleCount", 1),
					Units(ts, "Bottom"), Int(ts, "BottomCount", 1), Int(ts, "Show", 2));
				v.Timescale.Size = Int(ts, "Size", 100);
			}
			else
			{
				v.Timescale = new Timescale();
			}
			if (v.ScreenType == ScreenTypes.Gantt)
			{
				v.GLayout = GanttLayout.GanttChart();
				v.ProgressLines = new ProgressLines(this);
			}
			if (v.ScreenType == ScreenTypes.Network)
			{
				v.BoxStyles = new BoxStyleNetworkDiagram[14];
				for (int i = 0; i < v.BoxStyles.Length; i++)
					v.BoxStyles[i] = new BoxStyleNetworkDiagram(255, 255);
				// The highlighted tasks' boxes: yellow.
				v.BoxStyles[13] = new BoxStyleNetworkDiagram(255, 2);
			}
			return v;
		}

		/// <summary>The view element a combination view names for a pane (by its Name attribute).</summary>
		private static XmlElement Pane(XmlElement e, string pane)
		{
			foreach (XmlElement v in e.ParentNode.SelectNodes("View"))
			{
				if (v.GetAttribute("Name") == e.GetAttribute(pane))
					return v;
			}
			return null;
		}

		private static UnitsTypes Units(XmlElement e, string name)
		{
			return (UnitsTypes)Enum.Parse(typeof(UnitsTypes), Attr(e, name, "DAY"));
		}

		/// <summary>
		/// The text styles of a screen, indexed as TextStyles reads them: Arial 8, summaries
		/// bold, the project row bold, highlighted rows on yellow, headers and tiers plain.
		/// </summary>
		internal static TextStyle[] DefaultTextStyles(ScreenTypes screen)
		{
			int count;
			int[] bold;
			int highlight;
			switch (screen)
			{
				case ScreenTypes.Gantt:
					count = 12;
					bold = new int[] { (int)GanttStyles.Summary, (int)GanttStyles.Project };
					highlight = (int)GanttStyles.Highlight;
					break;
				case ScreenTypes.TaskU:
					count = 12;
					bold = new int[] { (int)TaskSheetStyles.Summary, (int)TaskSheetStyles.Project };
					highlight = (int)TaskSheetStyles.Highlight;
					break;
				case ScreenTypes.Task:
					count = 9;
					bold = new int[] { (int)TaskUsageStyles.Summary, (int)TaskUsageStyles.Project };
					highlight = (int)TaskUsageStyles.Highlight;
					break;
				case ScreenTypes.ResourceS:
				case ScreenTypes.ResourceU:
				case ScreenTypes.Resource:
					count = 8;
					bold = new int[] { };
					highlight = (int)ResourceUsageStyles.Highlight;
					break;
				default:
					return null;
			}
			TextStyle[] styles = new TextStyle[count];
			for (int i = 0; i < count; i++)
			{
				bool b = Array.IndexOf(bold, i) >= 0;
				int back = i == highlight ? 2 : TextStyle.Automatic;
				styles[i] = new TextStyle("Arial", 8.0f, TextStyle.Automatic, back, i == highlight ? 1 : 0, b, false, false);
			}
			if (screen == ScreenTypes.ResourceS || screen == ScreenTypes.ResourceU || screen == ScreenTypes.Resource)
			{
				// Overallocated resources in red.
				styles[(int)ResourceUsageStyles.Over] = new TextStyle("Arial", 8.0f, 1, TextStyle.Automatic, 0, true, false, false);
			}
			return styles;
		}

		#endregion

		#region Writing

		/// <summary>Writes the views, tables, filters, groups and calendars back to the file they were read from.</summary>
		public void Save()
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
			XmlElement root = doc.CreateElement("Global");
			doc.AppendChild(root);
			XmlElement list = Child(root, "Calendars");
			foreach (MPXCalendar c in BaseCalendars)
				WriteCalendar(Child(list, "Calendar"), c);
			list = Child(root, "Tables");
			foreach (Table t in mTables)
				WriteTable(Child(list, "Table"), t);
			list = Child(root, "Filters");
			foreach (Filter f in mFilters)
				WriteFilter(Child(list, "Filter"), f);
			list = Child(root, "Groups");
			foreach (Group g in mGroups)
				WriteGroup(Child(list, "Group"), g);
			list = Child(root, "Views");
			foreach (ViewData v in mViews.Values)
				WriteView(Child(list, "View"), v);
			doc.Save(mXmlPath);
		}

		private static XmlElement Child(XmlElement parent, string name)
		{
			XmlElement e = parent.OwnerDocument.CreateElement(name);
			parent.AppendChild(e);
			return e;
		}

		private static void Set(XmlElement e, string name, object value)
		{
			string s;
			if (value is bool)
				s = XmlConvert.ToString((bool)value);
			else if (value is IFormattable)
				s = ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
			else
				s = value.ToString();
			e.SetAttribute(name, s);
		}

		private static string Hours(ArrayList ranges)
		{
			string s = "";
			foreach (int[] r in ranges)
				s += (s == "" ? "" : " ") + string.Format("{0:00}:{1:00}-{2:00}:{3:00}", r[0] / 60, r[0] % 60, r[1] / 60, r[1] % 60);
			return s;
		}

		private static void WriteCalendar(XmlElement e, MPXCalendar c)
		{
			Set(e, "Name", c.Name);
			for (int i = 0; i < 7; i++)
			{
				DayOfWeek day = (DayOfWeek)i;
				XmlElement d = Child(e, "Day");
				Set(d, "Day", day);
				Set(d, "Type", c.GetDay(day));
				string hours = Hours(c.GetHours(day));
				if (hours != "")
					Set(d, "Hours", hours);
			}
			foreach (object[] x in c.GetExceptions())
			{
				XmlElement d = Child(e, "Exception");
				Set(d, "From", XmlConvert.ToString((DateTime)x[0], "yyyy-MM-dd"));
				Set(d, "To", XmlConvert.ToString((DateTime)x[1], "yyyy-MM-dd"));
				Set(d, "Working", (bool)x[2]);
				string hours = Hours((ArrayList)x[3]);
				if (hours != "")
					Set(d, "Hours", hours);
			}
		}

		private static void WriteTable(XmlElement e, Table t)
		{
			Set(e, "Name", t.Name);
			Set(e, "Type", t.ResourceFlag ? "Resource" : "Task");
			Set(e, "ShowInMenu", t.ShowInMenu);
			Set(e, "LockFirstColumn", t.LockFirstColumn);
			Set(e, "RowHeight", t.RowHeight);
			Set(e, "DateFormat", t.DateFormat);
			foreach (Column c in t.Columns)
			{
				XmlElement ce = Child(e, "Column");
				Set(ce, "Field", c.FieldType);
				Set(ce, "Width", c.Width);
				Set(ce, "AlignData", c.AlignData);
				Set(ce, "AlignTitle", c.AlignTitle);
				if (c.Title != null && c.Title != "")
					Set(ce, "Title", c.Title);
				Set(ce, "Wrap", c.TextWrapping);
			}
		}

		private void WriteFilter(XmlElement e, Filter f)
		{
			SetName(e, f.Name);
			Set(e, "Type", f.Type == ClassType.Resource ? "Resource" : "Task");
			Set(e, "ShowInMenu", f.ShowInMenu);
			if (f.ShowRelatedSummaryRows)
				Set(e, "RelatedSummaryRows", true);
			foreach (Filter.Row r in f.Rows)
			{
				XmlElement re = Child(e, "Row");
				Set(re, "Join", r.And ? "And" : "Or");
				Set(re, "Field", r.Field);
				Set(re, "Test", r.Test);
				foreach (FilterValue v in r.Values)
				{
					XmlElement ve = Child(re, "Value");
					Set(ve, "Type", v.ValueType);
					if (v.ValueType == FilterValue.ValueTypes.Variable)
						Set(ve, "Prompt", v.Prompt);
					else if (v.Value != null)
						ve.InnerText = Convert.ToString(v.Value, CultureInfo.InvariantCulture);
				}
			}
		}

		private static void WriteGroup(XmlElement e, Group g)
		{
			Set(e, "Name", g.Name);
			Set(e, "Type", g.Type == ClassType.Resource ? "Resource" : "Task");
			Set(e, "ShowInMenu", g.ShowInMenu);
			if (g.GroupAssignments)
				Set(e, "Assignments", true);
			foreach (Group.GroupBy by in g.Rows)
			{
				XmlElement be = Child(e, "GroupBy");
				Set(be, "Field", by.Field);
				Set(be, "Ascending", by.Ascending);
				Set(be, "Background", by.CellBackground);
				Set(be, "Pattern", by.Pattern);
				Set(be, "Font", by.Style.FontName);
				Set(be, "Size", by.Style.FontSize);
				Set(be, "Bold", by.Style.Bold);
			}
		}

		private void WriteView(XmlElement e, ViewData v)
		{
			SetName(e, v.Name);
			Set(e, "ShowInMenu", v.ShowInMenu);
			if (v.Layout == ViewData.LayoutType.Split)
			{
				Set(e, "Top", v.ViewTop);
				Set(e, "Bottom", v.ViewBottom);
				return;
			}
			Set(e, "Screen", v.ScreenType);
			Set(e, "Type", v.ItemsType == ClassType.Resource ? "Resource" : "Task");
			Set(e, "Table", v.Table != null ? v.Table.Name : v.TableName);
			Set(e, "Filter", v.FilterName);
			Set(e, "Group", v.Group.IsNoGroup && v.GroupName == "" ? "" : v.Group.Name);
			Set(e, "Highlight", v.HighlightFilter);
			if (v.Sort_Criteria_1 != 0xFFFF)
			{
				Set(e, "Sort1", v.Sort_Criteria_1);
				Set(e, "Sort1Ascending", v.Sort_Criteria_1_Ascending);
			}
			if (v.Sort_Criteria_2 != 0xFFFF)
			{
				Set(e, "Sort2", v.Sort_Criteria_2);
				Set(e, "Sort2Ascending", v.Sort_Criteria_2_Ascending);
			}
			if (v.Sort_Criteria_3 != 0xFFFF)
			{
				Set(e, "Sort3", v.Sort_Criteria_3);
				Set(e, "Sort3Ascending", v.Sort_Criteria_3_Ascending);
			}
			if (!v.Sort.KeepOutlineStructure)
				Set(e, "KeepOutline", false);
			if (v.Timescale != null)
			{
				XmlElement ts = Child(e, "Timescale");
				Set(ts, "Top", v.Timescale.TopTier.Units);
				Set(ts, "TopCount", v.Timescale.TopTier.Count);
				Set(ts, "Middle", v.Timescale.MiddleTier.Units);
				Set(ts, "MiddleCount", v.Timescale.MiddleTier.Count);
				Set(ts, "Bottom", v.Timescale.BottomTier.Units);
				Set(ts, "BottomCount", v.Timescale.BottomTier.Count);
				Set(ts, "Show", v.Timescale.Show);
				Set(ts, "Size", v.Timescale.Size);
			}
		}

		#endregion
	}
}
