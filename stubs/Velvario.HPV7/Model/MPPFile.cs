// Replacement, written for this project, of the plan of the plan library Velvario.HPV7: it reads plans in MPX,
// Microsoft Project's text exchange format, and derives what the views show.
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// A plan. The constructor only keeps the path; Reprocess reads the file (MPX text, whatever its name) and
	/// derives the outline, summary rows, links both ways, dates, work, cost and usage.
	/// </summary>
	public partial class MPPFile : IDisposable
	{
		/// <summary>Units of a unique ID the tasks of each inserted plan are moved by (plan index times this).</summary>
		internal const int UniqueIDOffset = 4194304;

		public delegate void LoadProgressChangedDelegate(int percent);

		/// <summary>Raised while a plan loads, with the percent done.</summary>
		public event LoadProgressChangedDelegate LoadProgressChanged;

		private static string sAppPath = "";
		private static string sSettingsPath = "";

		internal Lang mLang;
		/// <summary>Index of the plan among the inserted plans of the plan that opened it (0: a plan opened itself).</summary>
		internal int mIndex;
		private string mPath;
		private bool mIsGlobal;
		/// <summary>The index the next inserted plan gets (indexes are unique in the program, so the unique IDs of
		/// plans inserted into inserted plans never meet).</summary>
		private static int sNextSubprojectIndex = 1;

		/// <summary>The plan's file (for a plan from a database or server: its name there).</summary>
		public string mFileName;
		public bool FromDB;
		/// <summary>Look for linked files (inserted plans, pools, external tasks) in the subfolders of the plan's
		/// folder when they are not where the plan says.</summary>
		public bool SearchSubfolders;
		/// <summary>The password to open the plan with; "" for none.</summary>
		public string PasswordProtection = "";
		/// <summary>The stream the plan was read from (closed once read).</summary>
		public Stream SourceStream;
		/// <summary>The task the network diagram has the focus on.</summary>
		public Task FocusedTask;

		private ArrayList mAllTasks = new ArrayList();
		private ArrayList mAllResources = new ArrayList();
		private ArrayList mAllAssignments = new ArrayList();
		private ArrayList mBaseCalendars = new ArrayList();
		private Hashtable mTasksIDs = new Hashtable();
		private Hashtable mTasksUniqueIDs = new Hashtable();
		private ProjectHeader mProjectHeader = new ProjectHeader();
		private CurrencySettings mCurrencySettings = new CurrencySettings();
		private NumberFormatInfo mCurrencyFormat;
		private DefaultSettings mDefaultSettings = new DefaultSettings();
		private DateTimeSettings mDateTimeSettings = new DateTimeSettings();
		private DataTable mWBSCode;
		private SubprojectsInfo mSubProjectsInfo = new SubprojectsInfo();
		private ResourcePoolInfo mResourcePool;
		private SortedList mExternalLinkedTasks;

		/// <summary>A plan for the file at path (read by Reprocess); index: 0, or the number of an inserted plan.</summary>
		public MPPFile(string path, int index, Lang lang)
		{
			mPath = path == null ? "" : path;
			mFileName = mPath;
			mIndex = index;
			mLang = lang;
			UpdateCurrencyFormat();
			mWBSCode = NewWBSCode();
		}

		public static string AppPath
		{
			get { return sAppPath; }
			set { sAppPath = value; }
		}

		public static string SettingsPath
		{
			get { return sSettingsPath; }
			set { sSettingsPath = value; }
		}

		/// <summary>True for the global file (views, tables, filters ... shared by all plans).</summary>
		public bool IsGlobal
		{
			get { return mIsGlobal; }
			protected set { mIsGlobal = value; }
		}

		/// <summary>Full path of the plan's file.</summary>
		public string ProjectPath
		{
			get { return mPath == "" ? "" : Path.GetFullPath(mPath); }
		}

		public void RaiseLoadProgressChanged(int percent)
		{
			if (LoadProgressChanged != null)
				LoadProgressChanged(percent);
		}

		/// <summary>Every task of the plan in outline order, the plan's summary task (UniqueID 0) first.</summary>
		public ArrayList AllTasks
		{
			get { return mAllTasks; }
		}

		public ArrayList AllResources
		{
			get { return mAllResources; }
			set { mAllResources = value; }
		}

		public ArrayList AllResourceAssignments
		{
			get { return mAllAssignments; }
		}

		/// <summary>The tasks by ID (the plan's own tasks).</summary>
		public Hashtable TasksIDs
		{
			get { return mTasksIDs; }
		}

		/// <summary>The tasks by unique ID.</summary>
		public Hashtable TasksUniqueIDs
		{
			get { return mTasksUniqueIDs; }
		}

		public ArrayList BaseCalendars
		{
			get { return mBaseCalendars; }
		}

		public ProjectHeader ProjectHeader
		{
			get { return mProjectHeader; }
		}

		public CurrencySettings CurrencySettings
		{
			get { return mCurrencySettings; }
		}

		/// <summary>The number format of the currency settings (see UpdateCurrencyFormat).</summary>
		public NumberFormatInfo CurrencyFormat
		{
			get { return mCurrencyFormat; }
		}

		/// <summary>Makes CurrencyFormat follow a change of CurrencySettings.</summary>
		public void UpdateCurrencyFormat()
		{
			mCurrencyFormat = MPPUtility.CurrencyFormat(mCurrencySettings);
		}

		public DefaultSettings DefaultSettings
		{
			get { return mDefaultSettings; }
		}

		public DateTimeSettings DateTimeSettings
		{
			get { return mDateTimeSettings; }
		}

		/// <summary>The levels of the plan's WBS codes (Level, Separator, Length), one row per level the tasks' codes have.</summary>
		public DataTable WBS_Code
		{
			get { return mWBSCode; }
		}

		private static DataTable NewWBSCode()
		{
			DataTable table = new DataTable("WBS_Code");
			table.Columns.Add("Level", typeof(int));
			table.Columns.Add("Separator", typeof(string));
			table.Columns.Add("Length", typeof(int));
			return table;
		}

		public SubprojectsInfo SubProjectsInfo
		{
			get { return mSubProjectsInfo; }
		}

		public bool HasResourcePool
		{
			get { return mResourcePool != null; }
		}

		/// <summary>The plan's resource pool; null when it has none.</summary>
		public ResourcePoolInfo ResourcePool
		{
			get { return mResourcePool; }
		}

		/// <summary>The tasks of this plan linked to tasks of other plans (ExternalLinkedTask by task ID); null
		/// before ComputeExternalDifferences.</summary>
		public SortedList ExternalLinkedTasks
		{
			get { return mExternalLinkedTasks; }
		}

		public Task getTaskByUniqueID(int uniqueID)
		{
			return (Task)mTasksUniqueIDs[uniqueID];
		}

		/// <summary>A base calendar, or a resource's calendar, by unique ID; null when there is none.</summary>
		public MPXCalendar getCalendarByUniqueID(int uniqueID)
		{
			MPXCalendar calendar = getBaseCalendarByUniqueID(uniqueID);
			if (calendar != null)
				return calendar;
			foreach (Resource r in mAllResources)
				if (r.ResourceCalendar != null && r.ResourceCalendar.UniqueID == uniqueID)
					return r.ResourceCalendar;
			return null;
		}

		public MPXCalendar getBaseCalendarByUniqueID(int uniqueID)
		{
			foreach (MPXCalendar c in mBaseCalendars)
				if (c.UniqueID == uniqueID)
					return c;
			return null;
		}

		/// <summary>The base calendar the project header names (the first base calendar when none has that name).</summary>
		public MPXCalendar GetProjectCalendar()
		{
			foreach (MPXCalendar c in mBaseCalendars)
				if (c.Name == mProjectHeader.Calendar)
					return c;
			if (mBaseCalendars.Count == 0)
			{
				MPXCalendar standard = MPXCalendar.CreateStandard(mProjectHeader.Calendar);
				standard.ID = 1;
				standard.UniqueID = 1;
				standard.ParentFile = this;
				mBaseCalendars.Add(standard);
			}
			return (MPXCalendar)mBaseCalendars[0];
		}

		/// <summary>Reads the plan's file and derives what the views show. Throws MPXException for a file that is
		/// not an MPX plan or holds a record that can't be read, MPPPasswordException for a protected plan
		/// opened without its password or with a wrong one.</summary>
		public void Reprocess()
		{
			Reprocess(null);
		}

		/// <summary>Reprocess from a stream (closed once read) instead of the file (null: the file).</summary>
		internal void Reprocess(Stream stream)
		{
			mAllTasks.Clear();
			mAllResources.Clear();
			mAllAssignments.Clear();
			mBaseCalendars.Clear();
			mSubProjectsInfo.Clear();
			mProjectHeader = new ProjectHeader();
			mCurrencySettings = new CurrencySettings();
			mDefaultSettings = new DefaultSettings();
			mDateTimeSettings = new DateTimeSettings();
			mResourcePool = null;
			RaiseLoadProgressChanged(0);
			if (stream == null && ReadGlobal())
				return;
			MPXReader reader = new MPXReader(this);
			SourceStream = stream != null ? stream : new FileStream(mPath, FileMode.Open, FileAccess.Read, FileShare.Read);
			try
			{
				reader.Read(SourceStream);
			}
			finally
			{
				SourceStream.Close();
			}
			UpdateCurrencyFormat();
			RaiseLoadProgressChanged(60);
			Derive();
			// MPX names no view: a plan opens in the Gantt Chart.
			if (DefaultViewName == "")
				DefaultViewName = Text("kView_Gantt_Chart");
			RaiseLoadProgressChanged(75);
		}

		internal string Text(string key)
		{
			return mLang != null ? mLang.ValueForKeyNewLine(key) : key;
		}

		#region Derivation

		/// <summary>Everything the views read that the file does not give: resolved links and assignments,
		/// dates and durations in working time, work and cost, the outline, summaries, project dates, usage.</summary>
		private void Derive()
		{
			GetProjectCalendar();
			foreach (Task t in mAllTasks)
				if (t.ExternalProjectPath != "")
					t.ExternalProjectPath = ResolvePath(t.ExternalProjectPath);
			BuildOutline();
			ScheduleTasks();
			foreach (Task t in mAllTasks)
				if (!t.mIsNull && !t.Summary.Bool && t.ExternalTask.Bool == false)
					DeriveWork(t);
			updateStructure();
			if (((Task)mAllTasks[0]).Start.IsNull && !mProjectHeader.HasFinishDate)
				mProjectHeader.FinishDate = mProjectHeader.StartDate;
			reprocessResourceData();
			BuildWBSCode();
			// The default end of a working day: the end of the project calendar's first working weekday.
			MPXCalendar calendar = GetProjectCalendar();
			for (DateTime day = new DateTime(2001, 1, 1); day < new DateTime(2001, 1, 8); day = day.AddDays(1))
				if (calendar.isWorkingDate(day))
				{
					mDateTimeSettings.DefaultEndTimeAsDate = new DateTime(1, 1, 1) + (calendar.EndOfWorkingDay(day) - day);
					break;
				}
			if (mProjectHeader.ResourcePoolPath != "")
			{
				mResourcePool = new ResourcePoolInfo();
				mResourcePool.ResourcePoolLocalPath = mProjectHeader.ResourcePoolPath;
				mResourcePool.BrowsePath = ResolvePath(mProjectHeader.ResourcePoolPath);
			}
			foreach (Task t in mAllTasks)
				if (t.SubPrjInfo != null)
					mSubProjectsInfo[t.UniqueID] = t.SubPrjInfo;
		}

		/// <summary>Parents and summary flags from the outline levels (task 0 is the root).</summary>
		private void BuildOutline()
		{
			Task[] stack = new Task[256];
			foreach (Task t in mAllTasks)
			{
				t.mChildren.Clear();
				t.mParentTask = null;
			}
			foreach (Task t in mAllTasks)
			{
				int level = Math.Max(0, Math.Min(255, t.OutlineLevelOriginal));
				if (level > 0)
				{
					Task parent = null;
					for (int l = level - 1; l >= 0 && parent == null; l--)
						parent = stack[l];
					t.mParentTask = parent;
					if (parent != null)
						parent.mChildren.Add(t);
				}
				stack[level] = t;
				for (int l = level + 1; l < stack.Length && stack[l] != null; l++)
					stack[l] = null;
			}
			foreach (Task t in mAllTasks)
				t.Summary = new MPPBool(t.mChildren.Count > 0 || t.IsSubproject);
		}

		/// <summary>Gives every working task a start, finish and duration: dates the file gives stay; a missing
		/// start follows the task's links (or the project start), a missing finish comes from the duration in
		/// the task's working time, a missing duration from the dates.</summary>
		private void ScheduleTasks()
		{
			Hashtable state = new Hashtable();
			foreach (Task t in mAllTasks)
				if (!t.mIsNull && t.mChildren.Count == 0 && t.UniqueID != mIndex * UniqueIDOffset)
					Schedule(t, state);
		}

		private void Schedule(Task t, Hashtable state)
		{
			if (state.Contains(t))
				return;
			state[t] = true;
			MPXCalendar calendar = t.TaskCalendar != null ? t.TaskCalendar : GetProjectCalendar();
			double minutes = t.Duration.Minutes;
			bool hasDuration = t.mFields.Contains(MPXReader.TaskDuration);
			if (t.Start.IsNull && !t.ActualStart.IsNull)
				t.Start = t.ActualStart;
			if (t.Finish.IsNull && !t.ActualFinish.IsNull)
				t.Finish = t.ActualFinish;
			if (t.Start.IsNull)
			{
				DateTime start = mProjectHeader.StartDate;
				if (!t.Finish.IsNull && hasDuration)
					start = AddTime(calendar, t.Finish.Date, -minutes, t.Duration.IsElapsed);
				else
				{
					foreach (MPPRelation rel in t.Predecessors)
					{
						Task p = rel.RelTask;
						if (p.mChildren.Count > 0)
							foreach (Task child in Leaves(p))
								Schedule(child, state);
						else
							Schedule(p, state);
						DateTime pStart = p.mChildren.Count > 0 ? EarliestStart(p) : p.Start.Date;
						DateTime pFinish = p.mChildren.Count > 0 ? LatestFinish(p) : p.Finish.Date;
						double lag = rel.Duration != null ? rel.Duration.Minutes : 0;
						bool elapsed = rel.Duration != null && rel.Duration.IsElapsed;
						DateTime date;
						switch (rel.Type)
						{
							case RelationEnum.StartToStart: date = AddTime(calendar, pStart, lag, elapsed); break;
							case RelationEnum.FinishToFinish: date = AddTime(calendar, AddTime(calendar, pFinish, lag, elapsed), -minutes, t.Duration.IsElapsed); break;
							case RelationEnum.StartToFinish: date = AddTime(calendar, AddTime(calendar, pStart, lag, elapsed), -minutes, t.Duration.IsElapsed); break;
							default: date = AddTime(calendar, pFinish, lag, elapsed); break;
						}
						if (date > start)
							start = date;
					}
					ConstraintTypeEnum c = t.ConstraintType.Type;
					if (!t.ConstraintDate.IsNull && (c == ConstraintTypeEnum.Must_Start_On || (c == ConstraintTypeEnum.Start_No_Earlier_Than && t.ConstraintDate.Date > start)))
						start = t.ConstraintDate.Date;
					if (!t.ConstraintDate.IsNull && (c == ConstraintTypeEnum.Must_Finish_On || (c == ConstraintTypeEnum.Finish_No_Earlier_Than && AddTime(calendar, start, minutes, t.Duration.IsElapsed) < t.ConstraintDate.Date)))
						start = AddTime(calendar, t.ConstraintDate.Date, -minutes, t.Duration.IsElapsed);
					if (minutes > 0 && !t.Duration.IsElapsed)
						start = calendar.NextWorkingTime(start);
				}
				t.Start = new MPPDate(start);
			}
			if (t.Finish.IsNull)
				t.Finish = new MPPDate(AddTime(calendar, t.Start.Date, minutes, t.Duration.IsElapsed));
			if (!hasDuration)
			{
				double working = calendar.GetWorkingMinutes(t.Start.Date, t.Finish.Date);
				t.Duration = MPPDuration.FromMinutes(working, mDefaultSettings.DefaultDurationUnits, mDefaultSettings);
			}
			if (!t.mFields.Contains(MPXReader.TaskMilestone))
				t.Milestone = new MPPBool(t.Duration.Minutes == 0);
		}

		/// <summary>A moment moved by minutes of working time (clock time when elapsed); backwards when negative.</summary>
		private static DateTime AddTime(MPXCalendar calendar, DateTime date, double minutes, bool elapsed)
		{
			if (elapsed)
				return date.AddMinutes(minutes);
			if (minutes >= 0)
				return calendar.AddWorkingMinutes(date, minutes);
			DateTime day = date.Date;
			double left = -minutes;
			for (int guard = 0; guard < 36600; guard++, day = day.AddDays(-1))
			{
				ArrayList ranges = calendar.WorkingRanges(day);
				for (int i = ranges.Count - 1; i >= 0; i--)
				{
					int[] r = (int[])ranges[i];
					DateTime a = day.AddMinutes(r[0]), b = day.AddMinutes(r[1]);
					if (a >= date)
						continue;
					if (b > date) b = date;
					double span = (b - a).TotalMinutes;
					if (span >= left)
						return b.AddMinutes(-left);
					left -= span;
				}
			}
			return date.AddMinutes(minutes);
		}

		private static ArrayList Leaves(Task t)
		{
			ArrayList leaves = new ArrayList();
			foreach (Task child in t.mChildren)
				if (child.mChildren.Count > 0)
					leaves.AddRange(Leaves(child));
				else if (!child.mIsNull)
					leaves.Add(child);
			return leaves;
		}

		private static DateTime EarliestStart(Task t)
		{
			DateTime start = DateTime.MaxValue;
			foreach (Task leaf in Leaves(t))
				if (!leaf.Start.IsNull && leaf.Start.Date < start)
					start = leaf.Start.Date;
			return start == DateTime.MaxValue ? DateTime.MinValue : start;
		}

		private static DateTime LatestFinish(Task t)
		{
			DateTime finish = DateTime.MinValue;
			foreach (Task leaf in Leaves(t))
				if (!leaf.Finish.IsNull && leaf.Finish.Date > finish)
					finish = leaf.Finish.Date;
			return finish;
		}

		/// <summary>Work and cost of a working task from its assignments: an assignment without work given
		/// works its units over the task's duration, one without cost costs its work at the resource's standard
		/// rate plus the cost per use. A task no resource is assigned to gets one assignment without a resource.</summary>
		private void DeriveWork(Task t)
		{
			bool hasWork = t.mFields.Contains(MPXReader.TaskWork);
			if (t.mAssignments.Count == 0)
			{
				ResourceAssignment none = new ResourceAssignment(this, t, null);
				none.Units = new MPPPercent(hasWork && t.Duration.Minutes > 0 ? (decimal)(t.Work.Work * 60 / t.Duration.Minutes * 100) : 0);
				none.Work = t.Work;
				none.mHasWork = true;
				t.mAssignments.Add(none);
				mAllAssignments.Add(none);
			}
			double work = 0, actualWork = 0;
			decimal cost = 0, actualCost = 0;
			double done = (double)t.PercentComplete.Percent / 100;
			foreach (ResourceAssignment ra in t.mAssignments)
			{
				MPXCalendar calendar = ra.Calendar;
				if (ra.Start.IsNull)
				{
					DateTime start = t.Start.Date;
					if (ra.Delay != null && ra.Delay.Minutes > 0)
						start = AddTime(calendar, start, ra.Delay.Minutes, ra.Delay.IsElapsed);
					ra.Start = new MPPDate(start);
				}
				if (ra.Finish.IsNull)
					ra.Finish = t.Finish.Date > ra.Start.Date ? t.Finish : ra.Start;
				if (!ra.mHasWork && ra.Resource != null)
				{
					if (ra.Resource.IsWork())
						ra.Work = new MPPWork(calendar.GetWorkingMinutes(ra.Start.Date, ra.Finish.Date) / 60 * (double)ra.Units.Percent / 100);
					else
						ra.Work = new MPPWork((double)ra.Units.Percent);
				}
				if (!ra.mHasActualWork)
					ra.ActualWork = new MPPWork(ra.Work.Work * done);
				ra.RemainingWork = new MPPWork(Math.Max(0, ra.Work.Work - ra.ActualWork.Work));
				if (!ra.mHasCost && ra.Resource != null)
				{
					decimal rate = ra.Resource.IsWork() ? ra.Resource.StandardRate.PerHour : ra.Resource.StandardRate.Amount;
					ra.Cost = new MPPCost(this, (decimal)ra.Work.Work * rate + ra.Resource.CostPerUse.Cost);
				}
				if (!ra.mHasActualCost)
					ra.ActualCost = new MPPCost(this, Math.Round(ra.Cost.Cost * (decimal)done, 2));
				if (ra.ActualStart == null && done > 0)
					ra.ActualStart = ra.Start;
				if (ra.ActualFinish == null && done >= 1)
					ra.ActualFinish = ra.Finish;
				if (ra.Resource == null || ra.Resource.IsWork())
				{
					work += ra.Work.Work;
					actualWork += ra.ActualWork.Work;
				}
				cost += ra.Cost.Cost;
				actualCost += ra.ActualCost.Cost;
			}
			if (!hasWork || t.mAssignments.Count > 1 || ((ResourceAssignment)t.mAssignments[0]).Resource != null)
				t.Work = new MPPWork(work);
			if (!t.mFields.Contains(MPXReader.TaskActualWork))
				t.ActualWork = new MPPWork(actualWork);
			if (!t.mFields.Contains(MPXReader.TaskRemainingWork))
				t.RemainingWork = new MPPWork(Math.Max(0, t.Work.Work - t.ActualWork.Work));
			if (!t.mFields.Contains(MPXReader.TaskCost))
				t.Cost = new MPPCost(this, cost + t.FixedCost.Cost);
			if (!t.mFields.Contains(MPXReader.TaskActualCost))
				t.ActualCost = new MPPCost(this, actualCost + Math.Round(t.FixedCost.Cost * (decimal)done, 2));
			if (!t.mFields.Contains(MPXReader.TaskRemainingCost))
				t.RemainingCost = new MPPCost(this, t.Cost.Cost - t.ActualCost.Cost);
			if (!t.mFields.Contains(MPXReader.TaskPercentWorkComplete))
				t.PercentWorkComplete = new MPPPercent(t.Work.Work > 0 ? Math.Round((decimal)(t.ActualWork.Work / t.Work.Work * 100)) : t.PercentComplete.Percent);
			if (t.ActualStart.IsNull && done > 0)
				t.ActualStart = t.Start;
			if (t.ActualFinish.IsNull && done >= 1)
				t.ActualFinish = t.Finish;
		}

		/// <summary>Rebuilds what hangs on the order of the tasks: the ID tables, parents and summary rows, the
		/// summaries' dates, work, cost and percent complete, the project's start and finish, and the links in
		/// both directions.</summary>
		public void updateStructure()
		{
			mTasksIDs.Clear();
			mTasksUniqueIDs.Clear();
			foreach (Task t in mAllTasks)
			{
				if (!t.mInserted && !mTasksIDs.Contains(t.ID))
					mTasksIDs[t.ID] = t;
				mTasksUniqueIDs[t.UniqueID] = t;
			}
			BuildOutline();
			foreach (Task t in mAllTasks)
				t.mSuccessors.Clear();
			foreach (Task t in mAllTasks)
				foreach (MPPRelation rel in t.mPredecessors)
					rel.RelTask.mSuccessors.Add(new MPPRelation(t, rel.Type, rel.Duration));
			for (int i = mAllTasks.Count - 1; i >= 0; i--)
			{
				Task t = (Task)mAllTasks[i];
				if (t.mChildren.Count > 0)
					RollUp(t);
			}
			Task root = (Task)mTasksUniqueIDs[0];
			if (root != null && !root.Start.IsNull)
			{
				mProjectHeader.StartDate = root.Start.Date;
				mProjectHeader.FinishDate = root.Finish.Date;
			}
			foreach (Task t in mAllTasks)
			{
				if (t.VisibleID == 0 && !t.ExternalTask.Bool)
					t.VisibleID = t.ID;
				if (!t.mFields.Contains(MPXReader.TaskActualDuration))
					t.ActualDuration = new MPPDuration(t.Duration.Duration * (double)t.PercentComplete.Percent / 100, t.Duration.Units, t.Duration.Minutes * (double)t.PercentComplete.Percent / 100);
				if (!t.mFields.Contains(MPXReader.TaskRemainingDuration))
					t.RemainingDuration = new MPPDuration(t.Duration.Duration - t.ActualDuration.Duration, t.Duration.Units, Math.Max(0, t.Duration.Minutes - t.ActualDuration.Minutes));
			}
			NumberOutline(root, "");
			ComputeSlack();
		}

		/// <summary>Outline numbers from the outline: "1", "1.2", "1.2.3" (the plan's summary row has none).</summary>
		private static void NumberOutline(Task parent, string prefix)
		{
			if (parent == null)
				return;
			int n = 0;
			foreach (Task child in parent.mChildren)
			{
				n++;
				child.OutlineNumber = prefix + n;
				NumberOutline(child, child.OutlineNumber + ".");
			}
		}

		/// <summary>A summary's dates, duration, work, cost and percent complete from its rows.</summary>
		private void RollUp(Task t)
		{
			DateTime start = DateTime.MaxValue, finish = DateTime.MinValue, actualStart = DateTime.MaxValue;
			double work = 0, actualWork = 0, doneMinutes = 0, minutes = 0;
			decimal cost = 0, actualCost = 0;
			foreach (Task c in t.mChildren)
			{
				if (c.mIsNull || c.Start.IsNull || c.ExternalTask.Bool)
					continue;
				if (c.Start.Date < start) start = c.Start.Date;
				if (c.Finish.Date > finish) finish = c.Finish.Date;
				if (!c.ActualStart.IsNull && c.ActualStart.Date < actualStart) actualStart = c.ActualStart.Date;
				work += c.Work.Work;
				actualWork += c.ActualWork.Work;
				cost += c.Cost.Cost;
				actualCost += c.ActualCost.Cost;
				minutes += c.Duration.Minutes;
				doneMinutes += c.Duration.Minutes * (double)c.PercentComplete.Percent / 100;
			}
			if (start == DateTime.MaxValue)
				return;
			MPXCalendar calendar = t.TaskCalendar != null ? t.TaskCalendar : GetProjectCalendar();
			t.Start = new MPPDate(start);
			t.Finish = new MPPDate(finish);
			t.Duration = MPPDuration.FromMinutes(calendar.GetWorkingMinutes(start, finish), mDefaultSettings.DefaultDurationUnits, mDefaultSettings);
			t.Work = new MPPWork(work);
			t.ActualWork = new MPPWork(actualWork);
			t.RemainingWork = new MPPWork(Math.Max(0, work - actualWork));
			t.Cost = new MPPCost(this, cost + t.FixedCost.Cost);
			t.ActualCost = new MPPCost(this, actualCost);
			t.RemainingCost = new MPPCost(this, t.Cost.Cost - actualCost);
			t.PercentComplete = new MPPPercent(minutes > 0 ? Math.Round((decimal)(doneMinutes / minutes * 100)) : 0);
			t.PercentWorkComplete = new MPPPercent(work > 0 ? Math.Round((decimal)(actualWork / work * 100)) : 0);
			t.Milestone = new MPPBool(false);
			// The earliest actual start of its tasks; none while none has started.
			t.ActualStart = actualStart != DateTime.MaxValue ? new MPPDate(actualStart) : MPPDate.NA;
			t.ActualFinish = t.PercentComplete.Percent >= 100 ? t.Finish : MPPDate.NA;
		}

		/// <summary>Rebuilds each resource's work, cost, peak and overallocation from its assignments (after
		/// assignments moved, e.g. to a resource pool).</summary>
		public void reprocessResourceData()
		{
			foreach (Resource r in mAllResources)
			{
				double work = 0, actualWork = 0, baseline = 0;
				decimal cost = 0, actualCost = 0, baselineCost = 0;
				foreach (ResourceAssignment ra in r.ResourceAssignments)
				{
					work += ra.Work.Work;
					actualWork += ra.ActualWork.Work;
					baseline += ra.BaselineWork.Work;
					cost += ra.Cost.Cost;
					actualCost += ra.ActualCost.Cost;
					baselineCost += ra.BaselineCost.Cost;
				}
				r.Work = new MPPWork(work);
				r.ActualWork = new MPPWork(actualWork);
				r.RemainingWork = new MPPWork(Math.Max(0, work - actualWork));
				if (!r.mFields.Contains(MPXReader.ResourceBaselineWork))
					r.BaselineWork = new MPPWork(baseline);
				r.Cost = new MPPCost(this, cost);
				r.ActualCost = new MPPCost(this, actualCost);
				if (!r.mFields.Contains(MPXReader.ResourceBaselineCost))
					r.BaselineCost = new MPPCost(this, baselineCost);
				TPDList usage = r.TPDList;
				double peak = 0;
				foreach (ResourceAssignment ra in r.ResourceAssignments)
					if (!ra.Start.IsNull && !ra.Finish.IsNull && ra.Finish.Date > ra.Start.Date)
						peak = Math.Max(peak, usage.Peak(ra.Start.Date, ra.Finish.Date, true));
				r.Peak = new MPPPercent((decimal)peak, !r.IsWork());
				r.Overallocated = new MPPBool(r.IsWork() && peak > (double)r.MaxUnits.Percent + 0.001);
			}
		}

		/// <summary>One WBS_Code row per level of the tasks' WBS codes (the separator and the longest part).</summary>
		private void BuildWBSCode()
		{
			mWBSCode = NewWBSCode();
			ArrayList lengths = new ArrayList();
			foreach (Task t in mAllTasks)
			{
				if (t.WBS == "")
					continue;
				string[] parts = t.WBS.Split('.');
				for (int i = 0; i < parts.Length; i++)
				{
					if (lengths.Count <= i)
						lengths.Add(0);
					lengths[i] = Math.Max((int)lengths[i], parts[i].Length);
				}
			}
			for (int i = 0; i < lengths.Count; i++)
				mWBSCode.Rows.Add(i + 1, ".", lengths[i]);
		}

		/// <summary>The full path of a file another plan names: as given, else beside this plan, else (with
		/// SearchSubfolders) in a subfolder of this plan's folder; the path beside this plan when none is found.</summary>
		internal string ResolvePath(string path)
		{
			if (path == null || path == "")
				return "";
			string plain = path.Replace('\\', Path.DirectorySeparatorChar);
			string folder = mPath != "" ? Path.GetDirectoryName(Path.GetFullPath(mPath)) : Directory.GetCurrentDirectory();
			string name = Path.GetFileName(plain);
			if (Path.IsPathRooted(plain) && File.Exists(plain))
				return plain;
			string beside = Path.Combine(folder, Path.IsPathRooted(plain) ? name : plain);
			if (File.Exists(beside))
				return Path.GetFullPath(beside);
			if (File.Exists(Path.Combine(folder, name)))
				return Path.Combine(folder, name);
			if (SearchSubfolders && Directory.Exists(folder))
			{
				string[] found = Directory.GetFiles(folder, name, SearchOption.AllDirectories);
				if (found.Length > 0)
					return found[0];
			}
			return Path.GetFullPath(beside);
		}

		#endregion

		#region Resource pool, inserted plans, external tasks

		/// <summary>Reads the plan's resource pool (another MPX plan) into ResourcePool.RPFile and moves this
		/// plan's assignments to the pool's resources of the same name; a resource the pool lacks is added to it.
		/// A protected pool needs RPFile.PasswordProtection (MPPPasswordException otherwise).</summary>
		public void LoadResourcePool(string path)
		{
			if (mResourcePool == null)
			{
				mResourcePool = new ResourcePoolInfo();
				mResourcePool.ResourcePoolLocalPath = path;
				mResourcePool.BrowsePath = path;
			}
			MPPFile pool = mResourcePool.RPFile;
			if (pool == null || pool.mPath != path)
			{
				pool = new MPPFile(path, 0, mLang);
				pool.SearchSubfolders = SearchSubfolders;
				mResourcePool.RPFile = pool;
			}
			pool.Reprocess();
			Hashtable byName = new Hashtable();
			foreach (Resource r in pool.AllResources)
				if (!r.IsNull && !byName.Contains(r.Name))
					byName[r.Name] = r;
			foreach (Resource own in mAllResources)
			{
				if (own.IsNull)
					continue;
				Resource shared = (Resource)byName[own.Name];
				if (shared == null)
				{
					pool.AllResources.Add(own);
					byName[own.Name] = own;
					continue;
				}
				foreach (ResourceAssignment ra in own.ResourceAssignments)
				{
					ra.Resource = shared;
					shared.ResourceAssignments.Add(ra);
				}
				own.ResourceAssignments.Clear();
			}
			pool.reprocessResourceData();
		}

		/// <summary>Reads an inserted plan and puts its tasks below the task (unique ID taskUniqueID) that stands
		/// for it: their outline levels move below it, their unique IDs by the plan's offset (OldUniqueID keeps the
		/// plan's own), their resources and assignments join this plan's lists. Call updateStructure after.</summary>
		public void LoadSubproject(int taskUniqueID, int oldTaskUniqueID, string path, SubprojectInfo info, Lang lang, string password)
		{
			Task parent = getTaskByUniqueID(taskUniqueID);
			if (parent == null)
				throw new MPXException("No task with unique ID " + taskUniqueID + " in " + mFileName);
			MPPFile sub = new MPPFile(path, sNextSubprojectIndex, lang != null ? lang : mLang);
			sub.SearchSubfolders = SearchSubfolders;
			sub.PasswordProtection = password == null ? "" : password;
			sub.Reprocess();
			sNextSubprojectIndex = sNextSubprojectIndex % 500 + 1;
			if (info != null)
				info.SubProjectLocalPath = path;
			int at = mAllTasks.IndexOf(parent) + 1;
			while (at < mAllTasks.Count && ((Task)mAllTasks[at]).OutlineLevelOriginal > parent.OutlineLevelOriginal)
				at++;
			ArrayList inserted = new ArrayList();
			foreach (Task t in sub.AllTasks)
			{
				if (t.UniqueID == sub.mIndex * UniqueIDOffset)
					continue;
				t.mFile = this;
				t.mInserted = true;
				t.SetOutlineLevelOriginal(t.OutlineLevelOriginal + parent.OutlineLevelOriginal);
				inserted.Add(t);
			}
			mAllTasks.InsertRange(at, inserted);
			foreach (Resource r in sub.AllResources)
			{
				r.mFile = this;
				mAllResources.Add(r);
			}
			foreach (ResourceAssignment ra in sub.AllResourceAssignments)
			{
				ra.mFile = this;
				mAllAssignments.Add(ra);
			}
			parent.Summary = new MPPBool(true);
			parent.SubprojectFile = path;
			parent.IsSubprojectLoaded = true;
		}

		/// <summary>Reads the other plans this plan's external tasks belong to and lists, for each task of this
		/// plan linked to one, the links and how each external task differs from the other plan as it is now
		/// (name, dates, duration, percent complete; a task or plan no longer found). With the project option
		/// AutoAcceptExternalChanges the differences are taken at once.</summary>
		public void ComputeExternalDifferences()
		{
			mExternalLinkedTasks = new SortedList();
			Hashtable plans = new Hashtable();
			foreach (Task ext in mAllTasks)
			{
				if (!ext.ExternalTask.Bool)
					continue;
				ArrayList differences = Compare(ext, plans);
				foreach (Task local in mAllTasks)
				{
					if (local.ExternalTask.Bool)
						continue;
					foreach (MPPRelation rel in local.mPredecessors)
						if (rel.RelTask == ext)
							AddLink(local, new ExternalLink(LinkType.Predecessor, ext, rel), differences);
					foreach (MPPRelation rel in ext.mPredecessors)
						if (rel.RelTask == local)
							AddLink(local, new ExternalLink(LinkType.Successor, ext, rel), differences);
				}
			}
			if (mProjectHeader.AutoAcceptExternalChanges)
				AcceptAllDifferences();
		}

		private void AddLink(Task local, ExternalLink link, ArrayList differences)
		{
			link.mDifferences.AddRange(differences);
			ExternalLinkedTask linked = (ExternalLinkedTask)mExternalLinkedTasks[local.ID];
			if (linked == null)
			{
				linked = new ExternalLinkedTask(local);
				mExternalLinkedTasks[local.ID] = linked;
			}
			linked.ExternalLinks.Add(link);
		}

		/// <summary>How an external task differs from its task in the other plan (read once per plan).</summary>
		private ArrayList Compare(Task ext, Hashtable plans)
		{
			ArrayList differences = new ArrayList();
			MPPFile other = (MPPFile)plans[ext.ExternalProjectPath];
			if (other == null && !plans.Contains(ext.ExternalProjectPath))
			{
				try
				{
					other = new MPPFile(ext.ExternalProjectPath, 0, mLang);
					other.Reprocess();
				}
				catch (Exception)
				{
					other = null;
				}
				plans[ext.ExternalProjectPath] = other;
			}
			if (other == null)
			{
				differences.Add(new Difference("", "Project not found: " + Path.GetFileName(ext.ExternalProjectPath), null));
				return differences;
			}
			Task source = (Task)other.TasksIDs[ext.ExternalTaskID];
			if (source == null || source.UniqueID == 0)
			{
				differences.Add(new Difference("", "Task " + ext.ExternalTaskID + " not found in " + Path.GetFileName(ext.ExternalProjectPath), null));
				return differences;
			}
			if (source.Name != ext.Name)
				differences.Add(new Difference("Name", "Name: " + source.Name, source.Name));
			if (source.Start.Date != ext.Start.Date)
				differences.Add(new Difference("Start", "Start: " + source.Start, source.Start));
			if (source.Finish.Date != ext.Finish.Date)
				differences.Add(new Difference("Finish", "Finish: " + source.Finish, source.Finish));
			if (Math.Abs(source.Duration.Minutes - ext.Duration.Minutes) > 0.5)
				differences.Add(new Difference("Duration", "Duration: " + source.Duration, source.Duration));
			if (source.PercentComplete.Percent != ext.PercentComplete.Percent)
				differences.Add(new Difference("PercentComplete", "% Complete: " + source.PercentComplete, source.PercentComplete));
			return differences;
		}

		/// <summary>Points the external tasks of one plan to another file and compares them again.</summary>
		public void ReComputeExternalDifferences(string oldPath, string newPath)
		{
			foreach (Task t in mAllTasks)
				if (t.ExternalTask.Bool && string.Compare(t.ExternalProjectPath, oldPath, StringComparison.OrdinalIgnoreCase) == 0)
					t.ExternalProjectPath = Path.GetFullPath(newPath);
			ComputeExternalDifferences();
		}

		/// <summary>True when a link to another plan has differences.</summary>
		public bool HasVisibleDifferences()
		{
			if (mExternalLinkedTasks == null)
				return false;
			foreach (ExternalLinkedTask linked in mExternalLinkedTasks.Values)
				foreach (ExternalLink link in linked.ExternalLinks)
					if (link.HasVisibleDifferences)
						return true;
			return false;
		}

		/// <summary>Takes every difference of every link.</summary>
		public void AcceptAllDifferences()
		{
			if (mExternalLinkedTasks == null)
				return;
			foreach (ExternalLinkedTask linked in mExternalLinkedTasks.Values)
				foreach (ExternalLink link in linked.ExternalLinks)
					link.AcceptDifferences();
		}

		#endregion

		#region Database and project server

		#endregion

		/// <summary>Drops the plan's data and its pool.</summary>
		public void Dispose()
		{
			if (SourceStream != null)
				SourceStream.Close();
			if (mResourcePool != null && mResourcePool.RPFile != null)
				mResourcePool.RPFile.Dispose();
			mAllTasks.Clear();
			mAllResources.Clear();
			mAllAssignments.Clear();
			mTasksIDs.Clear();
			mTasksUniqueIDs.Clear();
			FocusedTask = null;
		}
	}
}
