// Replacement, written for this project, of the table definitions of the Velvario.HPV7 library.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// A table: the columns a sheet shows, for tasks or for resources (ResourceFlag).
	/// </summary>
	public class Table
	{
		public string Name = "";
		/// <summary>Below 0: the global file's table, not yet used by the plan.</summary>
		public int ID = -1;
		public bool ResourceFlag;
		public bool ShowInMenu = true;
		public bool LockFirstColumn = true;
		public int RowHeight = 1;
		/// <summary>Date format of the table's dates: an OptionsViewDate ID, 255 for the default.</summary>
		public int DateFormat = 255;
		/// <summary>The columns (Column), left to right.</summary>
		public ArrayList Columns = new ArrayList();

		public Table()
		{
		}

		/// <summary>
		/// The named table of the global file (the first of that name and kind), or, when there is
		/// none, a table of that name showing the ID and Name fields.
		/// </summary>
		public Table(string name, bool resource, Lang lang)
		{
			Name = name;
			ResourceFlag = resource;
			if (MPPFile.Global != null)
			{
				foreach (Table t in MPPFile.Global.Tables)
				{
					if (t.Name == name && t.ResourceFlag == resource)
					{
						CopyFrom(t);
						return;
					}
				}
			}
			Columns.Add(new Column(this, resource ? 0 : 23, 6, 2, 2, "", false));
			Columns.Add(new Column(this, resource ? 1 : 14, 24, 1, 2, "", false));
		}

		private void CopyFrom(Table t)
		{
			ShowInMenu = t.ShowInMenu;
			LockFirstColumn = t.LockFirstColumn;
			RowHeight = t.RowHeight;
			DateFormat = t.DateFormat;
			Columns = new ArrayList();
			foreach (Column c in t.Columns)
				Columns.Add(c.Clone(this));
		}

		/// <summary>A copy with copies of the columns.</summary>
		public object Clone()
		{
			Table t = new Table();
			t.Name = Name;
			t.ID = ID;
			t.ResourceFlag = ResourceFlag;
			t.CopyFrom(this);
			return t;
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// A column of a table: the field it shows (a field id, 65535 for none), its width in
	/// characters, the alignment of data and title (1 left, 2 center, 3 right), the title (empty:
	/// the field's name) and whether the title wraps.
	/// </summary>
	public class Column
	{
		public Table Parent;
		public int FieldType = 65535;
		public int Width = 10;
		public int AlignData = 1;
		public int AlignTitle = 2;
		public string Title = "";
		public bool TextWrapping = true;

		public Column(Table parent)
		{
			Parent = parent;
		}

		public Column(Table parent, int fieldType, int width, int alignData, int alignTitle, string title, bool textWrapping)
		{
			Parent = parent;
			FieldType = fieldType;
			Width = width;
			AlignData = alignData;
			AlignTitle = alignTitle;
			Title = title;
			TextWrapping = textWrapping;
		}

		/// <summary>A copy belonging to another table.</summary>
		internal Column Clone(Table parent)
		{
			return new Column(parent, FieldType, Width, AlignData, AlignTitle, Title, TextWrapping);
		}
	}
}
