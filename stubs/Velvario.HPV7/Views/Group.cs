// Replacement, written for this project, of the groups of the Velvario.HPV7 library.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// A group: the rows of a view are put under header rows, one level per GroupBy row, by the
	/// value of its field. A header row is a made-up task or resource (IsCreatedByAGroupStyle,
	/// negative UniqueID) that holds the totals of the items under it. A group without rows
	/// (No Group) leaves the list as it is.
	/// </summary>
	public class Group
	{
		/// <summary>One level of a group: the field, the order and the look of its header rows.</summary>
		public class GroupBy
		{
			internal int Field;
			internal bool Ascending = true;
			/// <summary>Colour number of the header cells (DrawShape.ScreenGantt.GetColor).</summary>
			public int CellBackground = 2;
			/// <summary>Pattern of the header cells (DrawShape.ScreenGantt.GetHatchBrush).</summary>
			public int Pattern = 1;
			/// <summary>The font of the header rows.</summary>
			public TextStyle Style = new TextStyle("Arial", 8.0f, TextStyle.Automatic, TextStyle.Automatic, 0, true, false, false);

			internal GroupBy Clone()
			{
				GroupBy g = (GroupBy)MemberwiseClone();
				g.Style = Style.Clone();
				return g;
			}
		}

		public string Name = "";
		/// <summary>Below 0: the global file's group, not yet used by the plan.</summary>
		public int ID = -1;
		public ClassType Type = ClassType.Task;
		public bool ShowInMenu = true;
		/// <summary>Groups assignments rather than tasks or resources (usage views only).</summary>
		public bool GroupAssignments;
		/// <summary>The GroupBy levels, outermost first.</summary>
		public ArrayList Rows = new ArrayList();

		public Group()
		{
		}

		/// <summary>The group that groups nothing.</summary>
		internal static Group NoGroup(ClassType type)
		{
			Group g = new Group();
			g.Type = type;
			return g;
		}

		public bool IsNoGroup
		{
			get { return Rows.Count == 0; }
		}

		/// <summary>
		/// The items under header rows: the items are ordered by the group's fields (in each
		/// field's order; items with the same values keep their order), every change of a field's
		/// value starts a header, and each item and header gets its parent in the view
		/// (ParentItem[viewName]) and its level (OutlineLevel). Summary tasks and the plan's own
		/// summary are left out, unless the plan shows summary tasks. Group headers already in the
		/// list are dropped first.
		/// </summary>
		public ArrayList GroupList(ArrayList items, MPPFile file, string viewName)
		{
			ArrayList list = new ArrayList();
			foreach (object o in items)
			{
				if (Filter.IsGroupHeader(o))
					continue;
				if (!IsNoGroup && o is Task)
				{
					Task t = (Task)o;
					if (t.IsNull || t.UniqueID == 0)
						continue;
					if (t.Summary.Bool && !(file != null && file.ProjectHeader.ShowSummaryTasks))
						continue;
				}
				list.Add(o);
			}
			if (IsNoGroup)
			{
				// Resources keep no header from an earlier group (tasks get theirs back in ScreenControl.Fill).
				foreach (object o in list)
					if (o is Resource)
						((Resource)o).ParentItem[viewName] = null;
				return list;
			}

			object[] sorted = list.ToArray();
			object[][] keys = new object[sorted.Length][];
			for (int i = 0; i < sorted.Length; i++)
			{
				keys[i] = new object[Rows.Count];
				for (int r = 0; r < Rows.Count; r++)
					keys[i][r] = Filter.FieldValue(sorted[i], ((GroupBy)Rows[r]).Field);
			}
			int[] order = new int[sorted.Length];
			for (int i = 0; i < order.Length; i++)
				order[i] = i;
			Array.Sort(order, delegate(int a, int b)
			{
				for (int r = 0; r < Rows.Count; r++)
				{
					int c = Filter.Compare(keys[a][r], keys[b][r]);
					if (c != 0)
						return ((GroupBy)Rows[r]).Ascending ? c : -c;
				}
				return a.CompareTo(b);
			});

			ArrayList result = new ArrayList();
			object[] headers = new object[Rows.Count];
			object[] current = null;
			int nextID = -1;
			foreach (int i in order)
			{
				object item = sorted[i];
				int first = Rows.Count;
				for (int r = 0; r < Rows.Count; r++)
				{
					if (current == null || Filter.Compare(current[r], keys[i][r]) != 0)
					{
						first = r;
						break;
					}
				}
				for (int r = first; r < Rows.Count; r++)
				{
					GroupBy by = (GroupBy)Rows[r];
					object parent = r > 0 ? headers[r - 1] : null;
					headers[r] = NewHeader(item, file, by, keys[i][r], nextID--, r + 1, parent, viewName);
					result.Add(headers[r]);
				}
				current = keys[i];
				SetParent(item, headers[Rows.Count - 1], viewName, Rows.Count + 1);
				result.Add(item);
			}

			// The totals of each header: the items below it, at any depth.
			Hashtable below = new Hashtable();
			foreach (object o in result)
			{
				if (Filter.IsGroupHeader(o))
					continue;
				for (object p = ParentOf(o, viewName); p != null; p = ParentOf(p, viewName))
				{
					ArrayList l = (ArrayList)below[p];
					if (l == null)
						below[p] = l = new ArrayList();
					l.Add(o);
				}
			}
			foreach (DictionaryEntry e in below)
				GroupTotals.Set(e.Key, (ArrayList)e.Value, file);
			return result;
		}

		private static object ParentOf(object o, string viewName)
		{
			if (o is Task)
				return ((Task)o).ParentItem[viewName];
			if (o is Resource)
				return ((Resource)o).ParentItem[viewName];
			return null;
		}

		private static void SetParent(object item, object parent, string viewName, int level)
		{
			if (item is Task)
			{
				((Task)item).ParentItem[viewName] = parent;
				((Task)item).OutlineLevel = level;
			}
			else if (item is Resource)
			{
				((Resource)item).ParentItem[viewName] = parent;
			}
		}

		/// <summary>A header row for the items whose field has the value.</summary>
		private object NewHeader(object item, MPPFile file, GroupBy by, object value, int id, int level, object parent, string viewName)
		{
			bool resource = item is Resource;
			string title = GroupTotals.FieldTitle(file, by.Field, resource);
			string text = value == null ? GroupTotals.NoValue(file) : GroupTotals.ValueText(item, by.Field, value, file);
			string name = title + ": " + text;
			object header;
			if (resource)
			{
				Resource r = GroupTotals.NewResource(file, name, id);
				r.GroupStyle = by;
				r.ParentItem[viewName] = parent;
				header = r;
			}
			else
			{
				Task t = GroupTotals.NewTask(file, name, id, level);
				t.GroupStyle = by;
				t.ParentItem[viewName] = parent;
				header = t;
			}
			return header;
		}

		/// <summary>A copy with copies of the levels.</summary>
		public object Clone()
		{
			Group g = (Group)MemberwiseClone();
			g.Rows = new ArrayList();
			foreach (GroupBy r in Rows)
				g.Rows.Add(r.Clone());
			return g;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
