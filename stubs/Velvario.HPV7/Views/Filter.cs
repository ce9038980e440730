// Replacement, written for this project, of the filters of the Velvario.HPV7 library.
using System;
using System.Collections;
using System.Globalization;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// A filter: rows, each testing one field of a task or resource against one or two values,
	/// joined by And or Or (And binds first: "a And b Or c" is "(a And b) Or c"). A filter without
	/// rows lets every item through (All Tasks, All Resources).
	/// </summary>
	public class Filter
	{
		/// <summary>The comparison of a row.</summary>
		internal enum Tests
		{
			Equals,
			NotEquals,
			Greater,
			GreaterOrEqual,
			Less,
			LessOrEqual,
			/// <summary>Between the row's two values (both included).</summary>
			Within,
			NotWithin,
			/// <summary>The text holds the value (not case sensitive).</summary>
			Contains,
			NotContains,
			/// <summary>One of the comma-separated parts of the text equals the value.</summary>
			ContainsExactly
		}

		/// <summary>One condition of a filter.</summary>
		public class Row
		{
			/// <summary>True when the row joins the rows above with And, false with Or.</summary>
			internal bool And = true;
			internal int Field;
			internal Tests Test = Tests.Equals;
			/// <summary>The FilterValue(s) the field is compared with: two for Within and NotWithin.</summary>
			public ArrayList Values = new ArrayList();

			internal Row Clone()
			{
				Row r = (Row)MemberwiseClone();
				r.Values = new ArrayList();
				foreach (FilterValue v in Values)
					r.Values.Add(v.Clone());
				return r;
			}
		}

		public string Name = "";
		/// <summary>Below 0: the global file's filter, not yet used by the plan.</summary>
		public int ID = -1;
		public ClassType Type = ClassType.Task;
		public bool ShowInMenu = true;
		/// <summary>The Row conditions, top to bottom.</summary>
		public ArrayList Rows = new ArrayList();
		/// <summary>Keeps summary tasks whose subtasks pass (Show related summary rows).</summary>
		internal bool ShowRelatedSummaryRows;
		/// <summary>The file whose field values the rows read (for parsing typed values).</summary>
		internal MPPFile ParentFile;

		private bool mRequestValues = true;

		public Filter()
		{
		}

		/// <summary>The filter that lets every item of the kind through.</summary>
		internal static Filter NoFilter(ClassType type)
		{
			Filter f = new Filter();
			f.Type = type;
			return f;
		}

		public bool IsNoFilter
		{
			get { return Rows.Count == 0; }
		}

		/// <summary>
		/// True while a prompted value still has to be asked (every time the filter is chosen;
		/// the program sets it again to ask anew). Setting it false keeps the values typed.
		/// </summary>
		public bool RequestValues
		{
			get { return mRequestValues && HasVariableValues; }
			set { mRequestValues = value; }
		}

		private bool HasVariableValues
		{
			get
			{
				foreach (Row row in Rows)
					foreach (FilterValue v in row.Values)
						if (v.ValueType == FilterValue.ValueTypes.Variable)
							return true;
				return false;
			}
		}

		/// <summary>
		/// True when the task, resource or assignment meets the rows. A prompted value not given
		/// yet tests true; group header rows always pass.
		/// </summary>
		public bool Passes(object item)
		{
			if (IsGroupHeader(item))
				return true;
			bool result = false;
			bool group = true;
			for (int i = 0; i < Rows.Count; i++)
			{
				Row row = (Row)Rows[i];
				if (i > 0 && !row.And)
				{
					result = result || group;
					group = true;
				}
				group = group && RowPasses(row, item);
			}
			return result || group;
		}

		/// <summary>
		/// The items of the list that pass, in their order, keeping group headers that still head
		/// an item. When highlight is true, every item stays and the list returned holds the ones
		/// that pass (to be highlighted). Summary tasks pass as well when a subtask passes and the
		/// filter shows related summary rows.
		/// </summary>
		public ArrayList FilterList(ArrayList items, bool highlight, string viewName)
		{
			ArrayList passed = new ArrayList();
			Hashtable keep = new Hashtable();
			foreach (object o in items)
			{
				if (IsGroupHeader(o))
					continue;
				if (Passes(o))
				{
					keep[o] = true;
					if (ShowRelatedSummaryRows && o is Task)
					{
						for (Task p = ((Task)o).ParentTask; p != null; p = p.ParentTask)
							keep[p] = true;
					}
				}
			}
			foreach (object o in items)
			{
				if (highlight && !keep.ContainsKey(o))
				{
					// A highlight filter replaces the one before: what it does not select is
					// no longer highlighted in the view.
					if (o is Task)
						((Task)o).Highlighted.Remove(viewName);
					else if (o is Resource)
						((Resource)o).Highlighted.Remove(viewName);
				}
				if (keep.ContainsKey(o))
					passed.Add(o);
				else if (!highlight && IsGroupHeader(o) && HeadsAny(o, items, keep, viewName))
					passed.Add(o);
			}
			return passed;
		}

		/// <summary>True when some kept item lies under the group header (by its parent in the view).</summary>
		private static bool HeadsAny(object header, ArrayList items, Hashtable keep, string viewName)
		{
			foreach (object o in keep.Keys)
			{
				for (object p = ParentInView(o, viewName); p != null; p = ParentInView(p, viewName))
				{
					if (p == header)
						return true;
				}
			}
			return false;
		}

		private static object ParentInView(object o, string viewName)
		{
			if (o is Task)
				return ((Task)o).ParentItem[viewName];
			if (o is Resource)
				return ((Resource)o).ParentItem[viewName];
			return null;
		}

		internal static bool IsGroupHeader(object o)
		{
			return (o is Task && ((Task)o).IsCreatedByAGroupStyle) || (o is Resource && ((Resource)o).IsCreatedByAGroupStyle);
		}

		private bool RowPasses(Row row, object item)
		{
			object value = FieldValue(item, row.Field);
			object first = row.Values.Count > 0 ? ((FilterValue)row.Values[0]).Resolve(this, item, row.Field) : null;
			object second = row.Values.Count > 1 ? ((FilterValue)row.Values[1]).Resolve(this, item, row.Field) : null;
			if (row.Values.Count > 0 && first == null && ((FilterValue)row.Values[0]).ValueType == FilterValue.ValueTypes.Variable)
				return true;
			// A date without a time stands for the whole day: "before 3/14" keeps what starts on the 14th.
			if (value is DateTime && first is DateTime && ((DateTime)first).TimeOfDay == TimeSpan.Zero
				&& (second == null || (second is DateTime && ((DateTime)second).TimeOfDay == TimeSpan.Zero)))
				value = ((DateTime)value).Date;
			switch (row.Test)
			{
				case Tests.Equals: return Compare(value, first) == 0;
				case Tests.NotEquals: return Compare(value, first) != 0;
				case Tests.Greater: return value != null && first != null && Compare(value, first) > 0;
				case Tests.GreaterOrEqual: return value != null && first != null && Compare(value, first) >= 0;
				case Tests.Less: return value != null && first != null && Compare(value, first) < 0;
				case Tests.LessOrEqual: return value != null && first != null && Compare(value, first) <= 0;
				case Tests.Within:
					return value != null && first != null && second != null && Compare(value, first) >= 0 && Compare(value, second) <= 0;
				case Tests.NotWithin:
					return !(value != null && first != null && second != null && Compare(value, first) >= 0 && Compare(value, second) <= 0);
				case Tests.Contains:
					return Text(value).IndexOf(Text(first), StringComparison.CurrentCultureIgnoreCase) >= 0;
				case Tests.NotContains:
					return Text(value).IndexOf(Text(first), StringComparison.CurrentCultureIgnoreCase) < 0;
				case Tests.ContainsExactly:
					// Each part of a list, without the units in brackets ("Eva Fox[50%]").
					foreach (string part in Text(value).Split(','))
					{
						string name = part.IndexOf('[') >= 0 ? part.Substring(0, part.IndexOf('[')) : part;
						if (string.Compare(name.Trim(), Text(first).Trim(), true) == 0)
							return true;
					}
					return false;
			}
			return false;
		}

		/// <summary>The value of a field of a task, resource or assignment, as LANG gives it.</summary>
		internal static object FieldValue(object item, int field)
		{
			if (item is Task)
				return ((Task)item).GetTaskFieldValue(field);
			if (item is Resource)
				return ((Resource)item).GetResourceFieldValue(field);
			if (item is ResourceAssignment)
				return ((ResourceAssignment)item).GetAssignmentFieldValue(field, ClassType.RESOURCE);
			return null;
		}

		internal static string Text(object v)
		{
			if (v == null)
				return "";
			if (v is DateTime)
				return ((DateTime)v).ToString(CultureInfo.CurrentCulture);
			return Convert.ToString(v, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Orders two field values: numbers as numbers, dates as dates, text without case; an
		/// absent value (null) comes before any other.
		/// </summary>
		internal static int Compare(object a, object b)
		{
			if (a == null || b == null)
				return a == null ? (b == null ? 0 : -1) : 1;
			if (IsNumber(a) && IsNumber(b))
				return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
			if (a is DateTime && b is DateTime)
				return ((DateTime)a).CompareTo((DateTime)b);
			if (a is bool && b is bool)
				return ((bool)a).CompareTo((bool)b);
			return string.Compare(Text(a), Text(b), true, CultureInfo.CurrentCulture);
		}

		private static bool IsNumber(object o)
		{
			return o is int || o is double || o is float || o is long || o is short || o is decimal;
		}

		/// <summary>A copy with copies of the rows (its values are asked anew).</summary>
		public object Clone()
		{
			Filter f = (Filter)MemberwiseClone();
			f.Rows = new ArrayList();
			foreach (Row r in Rows)
				f.Rows.Add(r.Clone());
			return f;
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// A value of a filter row: a constant (text, read as the field's kind), another field of the
	/// same item, or a value the user is asked for (Prompt) each time the filter is applied.
	/// </summary>
	public class FilterValue
	{
		public enum ValueTypes
		{
			Constant,
			Field,
			Variable
		}

		public ValueTypes ValueType = ValueTypes.Constant;
		/// <summary>Constant: the text; Field: the field id (int); Variable: the text typed, null until asked.</summary>
		public object Value;
		/// <summary>The question of a Variable value.</summary>
		public string Prompt = "";

		internal FilterValue(ValueTypes type, object value, string prompt)
		{
			ValueType = type;
			Value = value;
			Prompt = prompt;
		}

		/// <summary>
		/// The value to compare the item's field with: the text read as the field's kind (kept as
		/// text when it does not fit), or the other field's value.
		/// </summary>
		internal object Resolve(Filter filter, object item, int field)
		{
			if (Value == null)
				return null;
			if (ValueType == ValueTypes.Field)
				return Filter.FieldValue(item, Convert.ToInt32(Value));
			if (!(Value is string))
				return Value;
			// NA: the field has no value.
			if (string.Compare(((string)Value).Trim(), "NA", true) == 0)
				return null;
			MPPFile file = filter.ParentFile;
			if (item is Task)
				file = ((Task)item).ParentFile;
			else if (item is Resource)
				file = ((Resource)item).ParentFile;
			try
			{
				return MPPCreateField.CreateField(file, filter.Type, field, (string)Value);
			}
			catch (Exception)
			{
				return Value;
			}
		}

		internal FilterValue Clone()
		{
			return (FilterValue)MemberwiseClone();
		}
	}
}
