// Replacement, written for this project, of what the plans of the Velvario.HPV7 library keep about their views.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Velvario.HPV7.Mpp
{
	public partial class MPPFile
	{
		/// <summary>The global file (Global.xml in the settings folder): the views, tables, filters, groups and calendars every plan starts from.</summary>
		public static GlobalXml Global;
		/// <summary>The global file of the former format (Global98.xml).</summary>
		public static GlobalXml Global98;
		/// <summary>While true, the first plan whose views are asked for loads Global when it is not loaded yet.</summary>
		public static bool LoadGlobal = true;

		internal Dictionary<string, ViewData> mViews;
		internal ArrayList mTables;
		internal ArrayList mFilters;
		internal ArrayList mGroups;

		/// <summary>The view shown first: a view name, "" for the program's default.</summary>
		public string DefaultViewName = "";
		/// <summary>The view of the lower pane when the window is split.</summary>
		public string DefaultViewBottomName = "";
		/// <summary>The filter applied first to the default view ("" for none).</summary>
		public string DefaultFilterName = "";
		/// <summary>The unique IDs (int) of the rows shown when the plan was saved; null to show all.</summary>
		public ArrayList DefaultVisibleItems;
		/// <summary>True when the plan opens with the window split.</summary>
		public bool WindowSplit;
		public bool AutoFilterActive;
		public ViewTypes ActiveView;
		public ViewData ActiveViewData;

		/// <summary>The views by name: the global file's (copies, ID -1) and the plan's own.</summary>
		public Dictionary<string, ViewData> Views
		{
			get
			{
				if (mViews == null)
					StartFromGlobal();
				return mViews;
			}
		}

		/// <summary>The tables (Table): the global file's (the same objects, ID -1) and the plan's own.</summary>
		public ArrayList Tables
		{
			get
			{
				if (mTables == null)
					StartFromGlobal();
				return mTables;
			}
		}

		public ArrayList Filters
		{
			get
			{
				if (mFilters == null)
					StartFromGlobal();
				return mFilters;
			}
		}

		public ArrayList Groups
		{
			get
			{
				if (mGroups == null)
					StartFromGlobal();
				return mGroups;
			}
		}

		/// <summary>
		/// The plan's views, tables, filters and groups start as the global file's: the tables,
		/// filters and groups are shared until the plan changes one (MainSolo then puts a copy back
		/// in the global file), the views are copied because they hold the plan's rows.
		/// </summary>
		private void StartFromGlobal()
		{
			if (Global == null && LoadGlobal && !(this is GlobalXml))
				Global = new GlobalXml(mLang);
			mViews = new Dictionary<string, ViewData>();
			mTables = new ArrayList();
			mFilters = new ArrayList();
			mGroups = new ArrayList();
			if (Global == null || Global == this)
				return;
			mTables.AddRange(Global.Tables);
			mFilters.AddRange(Global.Filters);
			mGroups.AddRange(Global.Groups);
			foreach (ViewData v in Global.Views.Values)
			{
				ViewData copy = (ViewData)v.Clone();
				copy.ID = -1;
				mViews.Add(copy.Name, copy);
			}
			foreach (ViewData v in mViews.Values)
			{
				v.SetRel(this);
				if (v.ProgressLines != null)
					v.ProgressLines = v.ProgressLines.Clone(this);
				// A plan's timescales shade the non-working time of its project calendar until Format > Timescale picks another.
				if (v.Timescale != null && v.Timescale.Calendar == -1 && mBaseCalendars.Count > 0)
					v.Timescale.Calendar = GetProjectCalendar().UniqueID;
			}
		}

		/// <summary>The number of tasks right below the task in the plan's outline.</summary>
		public int NumberOfChildrenForTaskByOutlineLevel(Task task)
		{
			int n = 0;
			foreach (Task t in AllTasks)
			{
				if (t.ParentTask == task)
					n++;
			}
			return n;
		}

		/// <summary>Takes every task below the task (at any depth) out of the list.</summary>
		public void RemoveChildTasksFromTheList(Task task, ArrayList list)
		{
			for (int i = list.Count - 1; i >= 0; i--)
			{
				Task t = list[i] as Task;
				if (t != null && IsBelow(t, task))
					list.RemoveAt(i);
			}
		}

		/// <summary>
		/// Puts every task below the task right after it in the list, in outline order, the ones the
		/// view's filter hides left out (a highlighting filter hides none).
		/// </summary>
		public void AddChildTasksToTheList(Task task, ArrayList list, ViewData view)
		{
			int at = list.IndexOf(task);
			if (at < 0)
				return;
			bool filter = view != null && !view.Highlight && !view.Filter.IsNoFilter;
			foreach (Task t in AllTasks)
			{
				if (!IsBelow(t, task))
					continue;
				if (filter && !view.Filter.Passes(t))
					continue;
				if (view != null)
					t.ParentItem[view.Name] = t.ParentTask;
				list.Insert(++at, t);
			}
		}

		private static bool IsBelow(Task t, Task task)
		{
			for (Task p = t.ParentTask; p != null; p = p.ParentTask)
			{
				if (p == task)
					return true;
			}
			return false;
		}
	}
}
