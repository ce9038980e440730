// Replacement, written for this project, of the column titles of the Velvario.HPV7 library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// The translated title of every task and resource field, indexed by field id. A field id no
	/// table knows has a null key and an empty title.
	/// </summary>
	public class ColumnTitles
	{
		public List<string> TASK_COLUMNS = new List<string>();
		public string[] TASK_COLUMNS_KEYS;
		public List<string> RESOURCE_COLUMNS = new List<string>();
		public string[] RESOURCE_COLUMNS_KEYS;

		public ColumnTitles(Lang lang)
		{
			TASK_COLUMNS_KEYS = Fill(TASK_COLUMNS, MPPFields.TaskFieldTable, lang);
			RESOURCE_COLUMNS_KEYS = Fill(RESOURCE_COLUMNS, MPPFields.ResourceFieldTable, lang);
		}

		private static string[] Fill(List<string> titles, Hashtable fields, Lang lang)
		{
			int count = 0;
			foreach (int id in fields.Keys)
				count = Math.Max(count, id + 1);
			string[] keys = new string[count];
			for (int i = 0; i < count; i++)
			{
				MPPFields.FieldInfo info = (MPPFields.FieldInfo)fields[i];
				keys[i] = info != null ? info.Key : null;
				titles.Add(info != null ? lang.ValueForKey(info.Key) : "");
			}
			return keys;
		}

		/// <summary>
		/// The id of the field with this title, -1 when none has it.
		/// </summary>
		public int GetFieldIDByTitle(ClassType type, string title)
		{
			bool resource = MPPFields.IsResource(type);
			List<string> titles = resource ? RESOURCE_COLUMNS : TASK_COLUMNS;
			string[] keys = resource ? RESOURCE_COLUMNS_KEYS : TASK_COLUMNS_KEYS;
			for (int i = 0; i < titles.Count; i++)
			{
				if (keys[i] != null && titles[i] == title)
					return i;
			}
			return -1;
		}
	}

	/// <summary>
	/// One entry of a file's field list: a field under its title, or (UID = ID + 4096) a field
	/// with a custom name under that name.
	/// </summary>
	public class ColumnTitle
	{
		public const int CustomOffset = 4096;

		private int mID;
		private int mUID;
		private string mName;
		private string mCustomName;

		public ColumnTitle(int id, int uid, string name, string customName)
		{
			mID = id;
			mUID = uid;
			mName = name;
			mCustomName = customName;
		}

		/// <summary>
		/// The field id.
		/// </summary>
		public int ID
		{
			get { return mID; }
		}

		/// <summary>
		/// The key of the entry in the file's list: the id, or id + 4096 for the custom-name entry.
		/// </summary>
		public int UID
		{
			get { return mUID; }
		}

		/// <summary>
		/// The field's translated title.
		/// </summary>
		public string Name
		{
			get { return mName; }
		}

		/// <summary>
		/// The custom name the file gives the field; empty when it has none.
		/// </summary>
		public string CustomName
		{
			get { return mCustomName; }
		}

		public bool HasCustom
		{
			get { return mCustomName != ""; }
		}

		/// <summary>
		/// The text the field lists show: the title, and the custom name after it on the
		/// custom-name entry, e.g. "Text1 (Supplier)".
		/// </summary>
		public string DisplayName
		{
			get { return mUID != mID ? mName + " (" + mCustomName + ")" : mName; }
		}

		public override string ToString()
		{
			return DisplayName;
		}
	}

	/// <summary>
	/// The custom definition a file gives a field: its name and graphical indicators.
	/// </summary>
	public class CustomField
	{
		private string mName;
		private GraphicalIndicators mIndicators;

		public CustomField(string name, GraphicalIndicators indicators)
		{
			mName = name;
			mIndicators = indicators;
		}

		public string Name
		{
			get { return mName; }
		}

		public GraphicalIndicators Indicators
		{
			get { return mIndicators; }
		}
	}

	/// <summary>
	/// The main window's one instance; it keeps the language the column titles are read in.
	/// </summary>
	public class ColumnRelationship
	{
		private static ColumnRelationship mInstance = new ColumnRelationship();
		private Lang mLang;

		public static ColumnRelationship Instance
		{
			get { return mInstance; }
		}

		public void SetLang(Lang lang)
		{
			mLang = lang;
		}
	}
}
