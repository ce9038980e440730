// Replacement, written for this project, of the AutoFilter of the Velvario.HPV7 library.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// The AutoFilter of a view: per column (by field id) the entry chosen in the column's list.
	/// An item passes when it meets the choice of every column that has one.
	/// </summary>
	public class AutoFilter
	{
		/// <summary>The comparison of a custom AutoFilter condition.</summary>
		public class FilterType
		{
			public enum FilterTypesEnum
			{
				none,
				nombreEgal,
				nombreDifferent,
				nombreSuperieur,
				nombreSuperieurOuEgal,
				nombreInferieur,
				nombreInferieurOuEgal,
				/// <summary>Between the two values (both included).</summary>
				entreValeurs,
				/// <summary>Not between the two values.</summary>
				entreChampDeType,
				endWith,
				startWith,
				doesNotStartWith
			}

			private static readonly string[] Texts = new string[]
			{
				"", "equals", "does not equal", "is greater than", "is greater than or equal to", "is less than",
				"is less than or equal to", "is within", "is not within", "ends with", "begins with", "does not begin with"
			};

			private MPPFile mFile;
			private FilterTypesEnum mType;

			public FilterType(MPPFile file, FilterTypesEnum type)
			{
				mFile = file;
				mType = type;
			}

			/// <summary>The comparison (it hides object.GetType, as the dialog calls it).</summary>
			public new FilterTypesEnum GetType()
			{
				return mType;
			}

			public override string ToString()
			{
				return Texts[(int)mType];
			}
		}

		/// <summary>How the two conditions of a custom AutoFilter are joined.</summary>
		public enum AndOrEnum
		{
			none,
			And,
			Or
		}

		/// <summary>The column filters (ColumnAutoFilter) by field id.</summary>
		public Hashtable Columns = new Hashtable();
		/// <summary>Keeps the summary tasks of the tasks that pass (when the view is not grouped).</summary>
		public bool GroupActive = true;

		public AutoFilter()
		{
		}

		/// <summary>Adds the column's filter unless the field has one already (its choice stays).</summary>
		public void AddColumn(int field, ColumnAutoFilter column)
		{
			if (Columns[field] == null)
				Columns[field] = column;
		}

		public bool isActive(int field)
		{
			ColumnAutoFilter c = Columns[field] as ColumnAutoFilter;
			return c != null && c.IsActive;
		}

		/// <summary>Every column back to "(All)".</summary>
		public void Reset()
		{
			foreach (ColumnAutoFilter c in Columns.Values)
				c.SelectedItem = new AutoFilterListItemGenericTag(c.File, AutoFilterListItemGenericTag.GenericInformationTypes.ShowAll);
		}

		private bool AnyActive
		{
			get
			{
				foreach (ColumnAutoFilter c in Columns.Values)
					if (c.IsActive)
						return true;
				return false;
			}
		}

		/// <summary>True when the item meets every active column; assignments and group headers always pass.</summary>
		public bool Passes(object item)
		{
			if (item is ResourceAssignment || Filter.IsGroupHeader(item))
				return true;
			foreach (ColumnAutoFilter c in Columns.Values)
			{
				if (c.IsActive && !c.Passes(item))
					return false;
			}
			return true;
		}

		/// <summary>True when no column chooses anything, so the resource and all under it pass untested.</summary>
		public bool PassesByDefault(Resource resource)
		{
			return !AnyActive;
		}

		/// <summary>
		/// The items that pass, in their order, with the summary tasks above them when GroupActive
		/// and the group headers that still head an item.
		/// </summary>
		public ArrayList AutoFilterList(ArrayList items, string viewName)
		{
			Hashtable keep = new Hashtable();
			foreach (object o in items)
			{
				if (Filter.IsGroupHeader(o) || !Passes(o))
					continue;
				keep[o] = true;
				if (GroupActive && o is Task)
				{
					for (Task p = ((Task)o).ParentTask; p != null; p = p.ParentTask)
						keep[p] = true;
				}
				for (object p = ParentInView(o, viewName); p != null; p = ParentInView(p, viewName))
				{
					if (Filter.IsGroupHeader(p))
						keep[p] = true;
				}
			}
			ArrayList r = new ArrayList();
			foreach (object o in items)
			{
				if (keep.ContainsKey(o))
					r.Add(o);
			}
			return r;
		}

		private static object ParentInView(object o, string viewName)
		{
			if (o is Task)
				return ((Task)o).ParentItem[viewName];
			if (o is Resource)
				return ((Resource)o).ParentItem[viewName];
			return null;
		}

		/// <summary>The different values the items have in the field, in order (SortedList).</summary>
		public AutoFilterValue GetList(ArrayList items, int field)
		{
			AutoFilterValue list = new AutoFilterValue();
			Hashtable seen = new Hashtable();
			if (items == null)
				return list;
			foreach (object o in items)
			{
				if (Filter.IsGroupHeader(o) || (o is Task && ((Task)o).IsNull) || (o is Resource && ((Resource)o).IsNull))
					continue;
				object value = Filter.FieldValue(o, field);
				if (value == null)
					continue;
				AutoFilterItemValue v = new AutoFilterItemValue(o, value, field, o is Resource ? ClassType.Resource : ClassType.Task);
				string text = v.ToString();
				if (text == "" || seen.ContainsKey(text))
					continue;
				seen[text] = true;
				list.Add(v);
			}
			list.Values.Sort(new AutoFilterItemValue.ValueComparer());
			return list;
		}

		/// <summary>The column list's value entries: one AutoFilterListItemValueTag per value of the field.</summary>
		public object[] GetObjectList(MPPFile file, ArrayList items, int field)
		{
			ArrayList r = new ArrayList();
			foreach (AutoFilterItemValue v in GetList(items, field).SortedList)
			{
				AutoFilterListItemValueTag tag = new AutoFilterListItemValueTag();
				tag.FilterName = v.ToString();
				tag.Value1.FilterType = FilterType.FilterTypesEnum.nombreEgal;
				tag.Value1.ValueType = AutoFilterValue.ValueEnum.ConstraintsConstants;
				tag.Value1.Add(v);
				tag.Value1.First = v.Value;
				r.Add(tag);
			}
			return r.ToArray();
		}
	}

	/// <summary>
	/// One condition of a custom AutoFilter, or a list of values: the comparison, the value(s) and
	/// how they are read (typed values, an entry of the column's list, or another field).
	/// </summary>
	public class AutoFilterValue
	{
		public enum ValueEnum
		{
			/// <summary>First (and Second) are the typed values.</summary>
			Normal,
			/// <summary>Values[0] is an entry chosen from the column's list (AutoFilterItemValue).</summary>
			ConstraintsConstants,
			/// <summary>Values[0] holds the id of the field compared with (AutoFilterItemValue.Value).</summary>
			Comparison
		}

		public AutoFilter.FilterType.FilterTypesEnum FilterType = AutoFilter.FilterType.FilterTypesEnum.none;
		public ValueEnum ValueType = ValueEnum.Normal;
		public object First;
		public object Second;
		public ArrayList Values = new ArrayList();

		public void Add(object value)
		{
			Values.Add(value);
		}

		/// <summary>The values, in order.</summary>
		public ArrayList SortedList
		{
			get { return Values; }
		}

		/// <summary>True when the item's field meets the condition (no condition: true).</summary>
		internal bool Passes(object item, int field)
		{
			if (FilterType == AutoFilter.FilterType.FilterTypesEnum.none)
				return true;
			object value = Filter.FieldValue(item, field);
			object first = First, second = Second;
			AutoFilterItemValue entry = Values.Count > 0 ? Values[0] as AutoFilterItemValue : null;
			if (ValueType == ValueEnum.Comparison && entry != null)
				first = Filter.FieldValue(item, Convert.ToInt32(entry.Value));
			else if (ValueType == ValueEnum.ConstraintsConstants && entry != null)
			{
				first = entry.Value;
				// An entry of the column's list equals the items whose cell shows the same text.
				if (entry.Item != null && (FilterType == AutoFilter.FilterType.FilterTypesEnum.nombreEgal || FilterType == AutoFilter.FilterType.FilterTypesEnum.nombreDifferent))
				{
					bool same = AutoFilterItemValue.CellText(item, field) == entry.ToString();
					return FilterType == AutoFilter.FilterType.FilterTypesEnum.nombreEgal ? same : !same;
				}
			}
			// A date without a time stands for the whole day.
			if (value is DateTime && first is DateTime && ((DateTime)first).TimeOfDay == TimeSpan.Zero
				&& (second == null || (second is DateTime && ((DateTime)second).TimeOfDay == TimeSpan.Zero)))
				value = ((DateTime)value).Date;
			switch (FilterType)
			{
				case AutoFilter.FilterType.FilterTypesEnum.nombreEgal: return Filter.Compare(value, first) == 0;
				case AutoFilter.FilterType.FilterTypesEnum.nombreDifferent: return Filter.Compare(value, first) != 0;
				case AutoFilter.FilterType.FilterTypesEnum.nombreSuperieur: return value != null && Filter.Compare(value, first) > 0;
				case AutoFilter.FilterType.FilterTypesEnum.nombreSuperieurOuEgal: return value != null && Filter.Compare(value, first) >= 0;
				case AutoFilter.FilterType.FilterTypesEnum.nombreInferieur: return value != null && first != null && Filter.Compare(value, first) < 0;
				case AutoFilter.FilterType.FilterTypesEnum.nombreInferieurOuEgal: return value != null && first != null && Filter.Compare(value, first) <= 0;
				case AutoFilter.FilterType.FilterTypesEnum.entreValeurs:
					return value != null && Filter.Compare(value, first) >= 0 && Filter.Compare(value, second != null ? second : first) <= 0;
				case AutoFilter.FilterType.FilterTypesEnum.entreChampDeType:
					return !(value != null && Filter.Compare(value, first) >= 0 && Filter.Compare(value, second != null ? second : first) <= 0);
				case AutoFilter.FilterType.FilterTypesEnum.startWith:
					return AutoFilterItemValue.CellText(item, field).StartsWith(Filter.Text(first), StringComparison.CurrentCultureIgnoreCase);
				case AutoFilter.FilterType.FilterTypesEnum.doesNotStartWith:
					return !AutoFilterItemValue.CellText(item, field).StartsWith(Filter.Text(first), StringComparison.CurrentCultureIgnoreCase);
				case AutoFilter.FilterType.FilterTypesEnum.endWith:
					return AutoFilterItemValue.CellText(item, field).EndsWith(Filter.Text(first), StringComparison.CurrentCultureIgnoreCase);
			}
			return true;
		}
	}

	/// <summary>
	/// A value shown in a custom AutoFilter's value list: a value of an item's field (shown as its
	/// cell), a typed value, or "[Field]" naming another field.
	/// </summary>
	public class AutoFilterItemValue
	{
		internal class ValueComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				int c = Filter.Compare(((AutoFilterItemValue)x).Value, ((AutoFilterItemValue)y).Value);
				return c != 0 ? c : string.Compare(x.ToString(), y.ToString(), true);
			}
		}

		/// <summary>The task or resource the value was read from (null for a typed value).</summary>
		internal object Item;
		internal object Value;
		private int mField;

		public AutoFilterItemValue(object item, object value, int fieldType, ClassType classType)
		{
			Item = item;
			Value = value;
			mField = fieldType;
		}

		/// <summary>The field's text as the item's cell shows it.</summary>
		internal static string CellText(object item, int field)
		{
			if (item is Task)
				return ((Task)item).GetTaskFieldText(field, 255, null);
			if (item is Resource)
				return ((Resource)item).GetResourceFieldText(field, 255, null);
			return Filter.Text(Filter.FieldValue(item, field));
		}

		public override string ToString()
		{
			if (Item != null)
				return CellText(Item, mField);
			return Filter.Text(Value);
		}
	}

	/// <summary>
	/// An entry of a column's AutoFilter list that keeps rows by value: one value (the entries
	/// made from the column's values) or a custom AutoFilter (two conditions joined by AndOr).
	/// </summary>
	public class AutoFilterListItemValueTag
	{
		public string FilterName = "";
		public AutoFilterValue Value1 = new AutoFilterValue();
		public AutoFilterValue Value2 = new AutoFilterValue();
		public AutoFilter.AndOrEnum AndOr = AutoFilter.AndOrEnum.none;
		private int mAdded;

		public AutoFilterListItemValueTag()
		{
		}

		/// <summary>The first call sets the first condition, the next the second.</summary>
		public void Add(AutoFilterValue value)
		{
			if (mAdded == 0)
				Value1 = value;
			else
				Value2 = value;
			mAdded++;
		}

		/// <summary>True when the first condition compares with a value.</summary>
		public bool IsValid()
		{
			if (Value1.FilterType == AutoFilter.FilterType.FilterTypesEnum.none)
				return false;
			if (Value1.ValueType == AutoFilterValue.ValueEnum.Normal && Value1.First == null)
				return false;
			if ((Value1.FilterType == AutoFilter.FilterType.FilterTypesEnum.entreValeurs || Value1.FilterType == AutoFilter.FilterType.FilterTypesEnum.entreChampDeType)
				&& Value1.ValueType == AutoFilterValue.ValueEnum.Normal && Value1.Second == null)
				return false;
			return true;
		}

		/// <summary>True when the item's field meets the entry.</summary>
		internal virtual bool Passes(object item, int field)
		{
			bool first = Value1.Passes(item, field);
			if (Value2.FilterType == AutoFilter.FilterType.FilterTypesEnum.none)
				return first;
			bool second = Value2.Passes(item, field);
			return AndOr == AutoFilter.AndOrEnum.Or ? first || second : first && second;
		}

		public override string ToString()
		{
			return FilterName;
		}
	}

	/// <summary>An entry of a column's AutoFilter list that is not a value: "(All)" or "(Custom...)".</summary>
	public class AutoFilterListItemGenericTag : AutoFilterListItemValueTag
	{
		public enum GenericInformationTypes
		{
			ShowAll,
			CustomAutoFilter,
			/// <summary>A column that has chosen nothing yet.</summary>
			EmptyColumn,
			/// <summary>The whole list (nothing chosen).</summary>
			EntireList
		}

		private GenericInformationTypes mType;

		public AutoFilterListItemGenericTag(MPPFile file, GenericInformationTypes type)
		{
			mType = type;
			FilterName = type == GenericInformationTypes.CustomAutoFilter ? "(Custom...)" : "(All)";
		}

		public GenericInformationTypes InformationType
		{
			get { return mType; }
		}

		internal override bool Passes(object item, int field)
		{
			return true;
		}
	}

	/// <summary>The AutoFilter of one column: its list's fixed entries and the entry chosen.</summary>
	public class ColumnAutoFilter
	{
		private MPPFile mFile;
		private int mFieldType;
		private ClassType mClassType;
		private ArrayList mAllItems = new ArrayList();
		private SortedList mRelationList;

		/// <summary>The entry chosen (an AutoFilterListItemGenericTag when nothing is chosen).</summary>
		public AutoFilterListItemValueTag SelectedItem;

		public ColumnAutoFilter(MPPFile file, AutoFilterListItemGenericTag.GenericInformationTypes type, int fieldType, ClassType classType, ScreenTypes screenType)
		{
			mFile = file;
			mFieldType = fieldType;
			mClassType = MPPFields.IsResource(classType) ? ClassType.Resource : ClassType.Task;
			SelectedItem = new AutoFilterListItemGenericTag(file, type);
			mAllItems.Add(new AutoFilterListItemGenericTag(file, AutoFilterListItemGenericTag.GenericInformationTypes.ShowAll));
			mAllItems.Add(new AutoFilterListItemGenericTag(file, AutoFilterListItemGenericTag.GenericInformationTypes.CustomAutoFilter));
		}

		internal MPPFile File
		{
			get { return mFile; }
		}

		/// <summary>The fixed entries of the column's list: "(All)" and "(Custom...)".</summary>
		public ArrayList AllItems
		{
			get { return mAllItems; }
		}

		public int FieldType
		{
			get { return mFieldType; }
		}

		public ClassType ClassType
		{
			get { return mClassType; }
		}

		public bool IsActive
		{
			get { return SelectedItem != null && !(SelectedItem is AutoFilterListItemGenericTag); }
		}

		/// <summary>
		/// The other fields of the same kind a custom AutoFilter can compare with, as "[Title]"
		/// by title.
		/// </summary>
		public SortedList RelationList
		{
			get
			{
				if (mRelationList == null)
				{
					mRelationList = new SortedList();
					bool resource = mClassType == ClassType.Resource;
					GetFieldType.MPPType kind = GetFieldType.GetType(mFieldType, mClassType);
					Hashtable fields = resource ? MPPFields.ResourceFieldTable : MPPFields.TaskFieldTable;
					foreach (MPPFields.FieldInfo info in fields.Values)
					{
						if (info.ID == mFieldType || info.Type != kind || mFile == null || mFile.Column_Titles == null)
							continue;
						string title = GroupTotals.FieldTitle(mFile, info.ID, resource);
						if (title != "" && !mRelationList.ContainsKey(title))
							mRelationList.Add(title, "[" + title + "]");
					}
				}
				return mRelationList;
			}
		}

		/// <summary>True when the item meets the chosen entry.</summary>
		internal bool Passes(object item)
		{
			if (!IsActive)
				return true;
			if ((item is Resource) != (mClassType == ClassType.Resource))
				return true;
			return SelectedItem.Passes(item, mFieldType);
		}
	}

	/// <summary>A custom AutoFilter value that cannot be read.</summary>
	public class InvalidCustomAutoFilterValueException : Exception
	{
	}

	/// <summary>A custom AutoFilter value of a kind that cannot be typed (durations).</summary>
	public class InvalidCustomAutoFilterTypeException : Exception
	{
	}
}
