// Replacement, written for this project, of the sorting of the Velvario.HPV7 library.
using System;
using System.Collections;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV7.util
{
	/// <summary>
	/// Sorts the tasks or resources of a view by its sort keys (Sort_Criteria_1 to 3, each a
	/// field id or 0xFFFF for none, ascending or descending); items the keys do not tell apart
	/// keep their ID order. With KeepOutlineStructure, tasks are sorted among their siblings and
	/// stay under their summary task; without it the list is flat.
	/// </summary>
	public class SortFunctions
	{
		private ClassType mType;
		private MPPFile mFile;
		private int[] mFields;
		private bool[] mAscending;

		public SortFunctions(ClassType type, MPPFile file)
		{
			mType = type;
			mFile = file;
		}

		/// <summary>
		/// Sets the view's AllItemsSorted to its items (the view's tasks, or the plan's resources)
		/// in order, and puts the view's filtered task lists in the same order.
		/// </summary>
		public void Sort(ViewData view)
		{
			ArrayList keys = new ArrayList();
			ArrayList asc = new ArrayList();
			AddKey(keys, asc, view.Sort_Criteria_1, view.Sort_Criteria_1_Ascending);
			AddKey(keys, asc, view.Sort_Criteria_2, view.Sort_Criteria_2_Ascending);
			AddKey(keys, asc, view.Sort_Criteria_3, view.Sort_Criteria_3_Ascending);
			mFields = (int[])keys.ToArray(typeof(int));
			mAscending = (bool[])asc.ToArray(typeof(bool));

			if (mType == ClassType.Resource)
			{
				view.AllItemsSorted = SortFlat(mFile.AllResources);
				return;
			}
			bool outline = view.Sort.KeepOutlineStructure;
			view.AllItemsSorted = SortTasks(view.AllTasks, outline);
			if (view.m_allTasksViewsFilter != null)
				view.m_allTasksViewsFilter = SortTasks(view.m_allTasksViewsFilter, outline);
			if (view.m_allTasksViewsSortFilter != null)
				view.m_allTasksViewsSortFilter = SortTasks(view.m_allTasksViewsSortFilter, outline);
			if (!outline)
			{
				// A flat list: no task hangs under another in this view.
				foreach (Task t in view.AllItemsSorted)
				{
					t.ParentItem[view.Name] = null;
					if (t.UniqueID != 0)
						t.OutlineLevel = 1;
				}
			}
			else
			{
				// Each task hangs under its summary task in this view, unless the fill has set its parent
				// (the tasks of a hidden project summary hang under none).
				foreach (Task t in view.AllItemsSorted)
				{
					if (!t.ParentItem.ContainsKey(view.Name))
						t.ParentItem[view.Name] = t.ParentTask;
				}
			}
		}

		private static void AddKey(ArrayList keys, ArrayList asc, int field, bool ascending)
		{
			if (field != 0xFFFF && field >= 0)
			{
				keys.Add(field);
				asc.Add(ascending);
			}
		}

		private ArrayList SortTasks(ArrayList tasks, bool outline)
		{
			if (!outline)
				return SortFlat(tasks);
			// Siblings are sorted under their parent, then the tree is read top down. A parent the
			// list lacks (a filter left it out) still orders its tasks in the plan's outline.
			Hashtable inList = new Hashtable();
			foreach (object o in tasks)
				inList[o] = true;
			Hashtable children = new Hashtable();
			ArrayList top = new ArrayList();
			foreach (object o in tasks)
				Place(o, children, top);
			ArrayList result = new ArrayList();
			AddSorted(top, children, result, inList);
			return result;
		}

		/// <summary>Puts the item under its parent, placing the parent first when it is not placed yet.</summary>
		private static void Place(object o, Hashtable children, ArrayList top)
		{
			Task t = o as Task;
			Task p = t != null ? t.ParentTask : null;
			if (p == null)
			{
				if (!top.Contains(o))
					top.Add(o);
				return;
			}
			ArrayList l = (ArrayList)children[p];
			if (l == null)
			{
				children[p] = l = new ArrayList();
				Place(p, children, top);
			}
			if (!l.Contains(o))
				l.Add(o);
		}

		private void AddSorted(ArrayList siblings, Hashtable children, ArrayList result, Hashtable inList)
		{
			foreach (object o in SortFlat(siblings))
			{
				if (inList.ContainsKey(o))
					result.Add(o);
				ArrayList l = (ArrayList)children[o];
				if (l != null)
					AddSorted(l, children, result, inList);
			}
		}

		/// <summary>The items ordered by the keys, then by ID; the plan's summary task stays first.</summary>
		private ArrayList SortFlat(ArrayList items)
		{
			object[] a = items.ToArray();
			object[][] values = new object[a.Length][];
			int[] order = new int[a.Length];
			for (int i = 0; i < a.Length; i++)
			{
				order[i] = i;
				values[i] = new object[mFields.Length];
				for (int k = 0; k < mFields.Length; k++)
					values[i][k] = Value(a[i], mFields[k]);
			}
			Array.Sort(order, delegate(int x, int y)
			{
				int c = First(a[y]).CompareTo(First(a[x]));
				if (c != 0)
					return c;
				for (int k = 0; k < mFields.Length; k++)
				{
					c = Filter.Compare(values[x][k], values[y][k]);
					if (c != 0)
						return mAscending[k] ? c : -c;
				}
				c = ID(a[x]).CompareTo(ID(a[y]));
				return c != 0 ? c : x.CompareTo(y);
			});
			ArrayList r = new ArrayList(a.Length);
			foreach (int i in order)
				r.Add(a[i]);
			return r;
		}

		private static int First(object o)
		{
			return o is Task && ((Task)o).UniqueID == 0 ? 1 : 0;
		}

		private static int ID(object o)
		{
			if (o is Task)
				return ((Task)o).ID;
			if (o is Resource)
				return ((Resource)o).ID;
			return 0;
		}

		private static object Value(object o, int field)
		{
			if (o is Task)
				return ((Task)o).IsNull ? null : ((Task)o).GetTaskFieldValue(field);
			if (o is Resource)
				return ((Resource)o).IsNull ? null : ((Resource)o).GetResourceFieldValue(field);
			return null;
		}
	}
}
