// Replacement, written for this project, of the language side of the plan file of the Velvario.HPV7 library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// The plan's texts: its language, its field titles (with the custom names it gives fields)
	/// and the options its values are shown with.
	/// </summary>
	public partial class MPPFile
	{
		private ColumnTitles mColumnTitles;
		private Dictionary<int, ColumnTitle> mColumnsTask;
		private Dictionary<int, ColumnTitle> mColumnsResource;
		private ColumnTitle[] mColumnsTaskTitle;
		private ColumnTitle[] mColumnsResourceTitle;
		private ArrayList mTaskFields;
		private ArrayList mResourceFields;
		private Hashtable mTaskCustomFields = new Hashtable();
		private Hashtable mResourceCustomFields = new Hashtable();
		private OptionsViewDate mOptionsViewDate;
		private MPPDatePattern mDatePattern;
		private MPPOptions mOptions = new MPPOptions();

		/// <summary>
		/// The language the plan was opened with.
		/// </summary>
		public Lang Lang
		{
			get { return mLang; }
		}

		/// <summary>
		/// The title of every field in the plan's language.
		/// </summary>
		public ColumnTitles Column_Titles
		{
			get
			{
				if (mColumnTitles == null)
					mColumnTitles = new ColumnTitles(mLang);
				return mColumnTitles;
			}
		}

		/// <summary>
		/// Every task field by id, and by id + 4096 the entry of a field with a custom name.
		/// </summary>
		public Dictionary<int, ColumnTitle> ColumnsTask
		{
			get
			{
				if (mColumnsTask == null)
					mColumnsTask = BuildColumns(Column_Titles.TASK_COLUMNS, Column_Titles.TASK_COLUMNS_KEYS, mTaskCustomFields, out mColumnsTaskTitle);
				return mColumnsTask;
			}
		}

		/// <summary>
		/// The entries of ColumnsTask in the order the field lists show them (by name).
		/// </summary>
		public ColumnTitle[] ColumnsTaskTitle
		{
			get
			{
				if (mColumnsTask == null)
					mColumnsTask = BuildColumns(Column_Titles.TASK_COLUMNS, Column_Titles.TASK_COLUMNS_KEYS, mTaskCustomFields, out mColumnsTaskTitle);
				return mColumnsTaskTitle;
			}
		}

		public Dictionary<int, ColumnTitle> ColumnsResource
		{
			get
			{
				if (mColumnsResource == null)
					mColumnsResource = BuildColumns(Column_Titles.RESOURCE_COLUMNS, Column_Titles.RESOURCE_COLUMNS_KEYS, mResourceCustomFields, out mColumnsResourceTitle);
				return mColumnsResource;
			}
		}

		public ColumnTitle[] ColumnsResourceTitle
		{
			get
			{
				if (mColumnsResource == null)
					mColumnsResource = BuildColumns(Column_Titles.RESOURCE_COLUMNS, Column_Titles.RESOURCE_COLUMNS_KEYS, mResourceCustomFields, out mColumnsResourceTitle);
				return mColumnsResourceTitle;
			}
		}

		/// <summary>
		/// The titles of the task fields, sorted, a field with a custom name written
		/// "Title ( Name )".
		/// </summary>
		public ArrayList TaskFields
		{
			get
			{
				if (mTaskFields == null)
					mTaskFields = BuildFields(Column_Titles.TASK_COLUMNS, Column_Titles.TASK_COLUMNS_KEYS, mTaskCustomFields);
				return mTaskFields;
			}
		}

		public ArrayList ResourceFields
		{
			get
			{
				if (mResourceFields == null)
					mResourceFields = BuildFields(Column_Titles.RESOURCE_COLUMNS, Column_Titles.RESOURCE_COLUMNS_KEYS, mResourceCustomFields);
				return mResourceFields;
			}
		}

		/// <summary>
		/// The custom definitions (CustomField) of task fields by field id.
		/// </summary>
		public Hashtable Task_Custom_Fields
		{
			get { return mTaskCustomFields; }
		}

		public Hashtable Resource_Custom_Fields
		{
			get { return mResourceCustomFields; }
		}

		/// <summary>
		/// The date formats the plan's dates are shown in (the main window's, once it opened the plan).
		/// </summary>
		public OptionsViewDate OptionsViewDate
		{
			get
			{
				if (mOptionsViewDate == null)
					mOptionsViewDate = new OptionsViewDate(mLang);
				return mOptionsViewDate;
			}
			set { mOptionsViewDate = value; }
		}

		/// <summary>
		/// The timescale label formats in the plan's language.
		/// </summary>
		public MPPDatePattern DatePattern
		{
			get
			{
				if (mDatePattern == null)
					mDatePattern = new MPPDatePattern(mLang);
				return mDatePattern;
			}
		}

		public MPPOptions Options
		{
			get { return mOptions; }
		}

		private static Dictionary<int, ColumnTitle> BuildColumns(List<string> titles, string[] keys, Hashtable custom, out ColumnTitle[] list)
		{
			Dictionary<int, ColumnTitle> columns = new Dictionary<int, ColumnTitle>();
			ArrayList entries = new ArrayList();
			for (int id = 0; id < keys.Length; id++)
			{
				if (keys[id] == null)
					continue;
				CustomField field = (CustomField)custom[id];
				string name = field != null ? field.Name : "";
				ColumnTitle title = new ColumnTitle(id, id, titles[id], name);
				columns[id] = title;
				entries.Add(title);
				if (name != "")
				{
					title = new ColumnTitle(id, id + ColumnTitle.CustomOffset, titles[id], name);
					columns[id + ColumnTitle.CustomOffset] = title;
					entries.Add(title);
				}
			}
			entries.Sort(new TitleComparer());
			list = (ColumnTitle[])entries.ToArray(typeof(ColumnTitle));
			return columns;
		}

		private static ArrayList BuildFields(List<string> titles, string[] keys, Hashtable custom)
		{
			ArrayList fields = new ArrayList();
			for (int id = 0; id < keys.Length; id++)
			{
				if (keys[id] == null)
					continue;
				CustomField field = (CustomField)custom[id];
				fields.Add(field != null ? titles[id] + " ( " + field.Name + " )" : titles[id]);
			}
			fields.Sort();
			return fields;
		}

		private class TitleComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return string.Compare(((ColumnTitle)x).DisplayName, ((ColumnTitle)y).DisplayName, StringComparison.CurrentCulture);
			}
		}
	}

	/// <summary>
	/// The plan's options (Tools > Options).
	/// </summary>
	public class MPPOptions
	{
		public readonly EditOptions Edit = new EditOptions();

		/// <summary>
		/// How durations and work are written: for each unit the index of its label (0 short,
		/// 1 abbreviated, 2 full: m/min/minute, h/hr/hour, d/dy/day, w/wk/week, mo/mon/month,
		/// y/yr/year; the language's kDate_<index>_<unit> texts) and whether a space goes before it.
		/// </summary>
		public class EditOptions
		{
			public int TimeUnits_Minutes = 1;
			public int TimeUnits_Hours = 1;
			public int TimeUnits_Days = 2;
			public int TimeUnits_Weeks = 1;
			public int TimeUnits_Months = 1;
			public int TimeUnits_Years = 1;
			public bool TimeUnits_AddSpaceBeforeLabel = true;
		}
	}
}
