// Replacement, written for this project, of the task of the plan library Velvario.HPV7.
using System;
using System.Collections;
using System.IO;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// A task of a plan (MPX record 70). The plan's own summary task has UniqueID 0 and OutlineLevel 0; the
	/// file's tasks hang below it. Summary rows, dates of summaries, work, cost, links both ways and usage
	/// are derived by MPPFile from the file's fields.
	/// </summary>
	public partial class Task
	{
		internal MPPFile mFile;
		/// <summary>The fields the file gives, by MPX field number.</summary>
		internal Hashtable mFields = new Hashtable();
		/// <summary>The fields of mFields the backward pass set (MPPFile.ComputeSlack).</summary>
		internal Hashtable mSlackFields = new Hashtable();

		private int mID;
		private int mUniqueID;
		private int mOldUniqueID;
		private int mOutlineLevel = 1;
		private int mOutlineLevelOriginal = 1;
		private bool mCollapsed;
		private bool mIsSubprojectLoaded;
		private string mSubprojectFile = "";
		private Hashtable mParentItem = new Hashtable();

		internal Task mParentTask;
		internal ArrayList mChildren = new ArrayList();
		internal MPPRelationList mPredecessors = new MPPRelationList();
		internal MPPRelationList mSuccessors = new MPPRelationList();
		internal ArrayList mAssignments = new ArrayList();
		internal bool mInserted;
		internal bool mIsNull;

		/// <summary>Task ids of the plan a link of the file names, with their link text, until the links are resolved.</summary>
		internal string mPredecessorText = "";
		internal string mUniquePredecessorText = "";

		public MPPDate Start = MPPDate.NA;
		public MPPDate Finish = MPPDate.NA;
		public MPPDuration Duration;
		public MPPWork Work = new MPPWork(0);
		public MPPWork BaselineWork = new MPPWork(0);
		public MPPWork ActualWork = new MPPWork(0);
		public MPPWork RemainingWork = new MPPWork(0);
		public MPPCost Cost;
		public MPPCost BaselineCost;
		public MPPCost ActualCost;
		public MPPCost RemainingCost;
		public MPPCost FixedCost;
		public MPPPercent PercentComplete = new MPPPercent(0);
		public MPPPercent PercentWorkComplete = new MPPPercent(0);
		public MPPDate ActualStart = MPPDate.NA;
		public MPPDate ActualFinish = MPPDate.NA;
		public MPPDate BaselineStart = MPPDate.NA;
		public MPPDate BaselineFinish = MPPDate.NA;
		public MPPDuration BaselineDuration;
		public MPPDuration ActualDuration;
		public MPPDuration RemainingDuration;
		public MPPConstraintType ConstraintType = new MPPConstraintType(ConstraintTypeEnum.As_Soon_As_Possible);
		public MPPDate ConstraintDate = MPPDate.NA;
		/// <summary>Null when the task has no deadline.</summary>
		public MPPDate Deadline = MPPDate.NA;
		public int Priority = 500;
		public MPPTaskType Type = new MPPTaskType(MPPTaskTypeEnum.FixedUnits);
		public MPPBool Milestone = new MPPBool(false);
		public MPPBool Summary = new MPPBool(false);
		public MPPBool Critical = new MPPBool(false);
		public MPPBool Rollup = new MPPBool(false);
		public MPPBool HideBar = new MPPBool(false);
		public MPPBool Marked = new MPPBool(false);
		/// <summary>True for a task of another plan shown here because a task of this plan is linked to it.</summary>
		public MPPBool ExternalTask = new MPPBool(false);
		/// <summary>An external task that is the predecessor of a task of this plan.</summary>
		public bool ExternalPredecessor;
		/// <summary>An external task that is the successor of a task of this plan.</summary>
		public bool ExternalSuccessor;
		/// <summary>The plan an external task belongs to (full path).</summary>
		public string ExternalProjectPath = "";
		/// <summary>The ID of an external task in its own plan.</summary>
		internal int ExternalTaskID;
		public string Name = "";
		public string WBS = "";
		public string OutlineNumber = "";
		public string Hyperlink = "";
		public string HyperlinkAddress = "";
		public string HyperlinkSubAddress = "";
		/// <summary>The notes in RTF; empty when the task has none.</summary>
		public string Notes = "";
		public MPXCalendar TaskCalendar;
		/// <summary>Null unless the task recurs.</summary>
		public RecurringTask RecurringTask;
		public SubprojectInfo SubPrjInfo;
		public int VisibleID;

		internal Task(MPPFile file)
		{
			mFile = file;
			Cost = new MPPCost(file, 0);
			BaselineCost = new MPPCost(file, 0);
			ActualCost = new MPPCost(file, 0);
			RemainingCost = new MPPCost(file, 0);
			FixedCost = new MPPCost(file, 0);
			Duration = new MPPDuration(0, MPPTimeUnit.Days, 0);
		}

		public int ID
		{
			get { return mID; }
			set { mID = value; }
		}

		public int UniqueID
		{
			get { return mUniqueID; }
			set { mUniqueID = value; }
		}

		/// <summary>The unique ID the task has in its own plan (differs for the tasks of an inserted plan).</summary>
		public int OldUniqueID
		{
			get { return mOldUniqueID; }
			set { mOldUniqueID = value; }
		}

		public int OutlineLevel
		{
			get { return mOutlineLevel; }
			set { mOutlineLevel = value; }
		}

		/// <summary>The outline level as the plan gives it (views that group tasks change OutlineLevel).</summary>
		public int OutlineLevelOriginal
		{
			get { return mOutlineLevelOriginal; }
		}

		internal void SetOutlineLevelOriginal(int level)
		{
			mOutlineLevelOriginal = level;
			mOutlineLevel = level;
		}

		public bool Collapsed
		{
			get { return mCollapsed; }
			set { mCollapsed = value; }
		}

		/// <summary>A blank row of the plan.</summary>
		public bool IsNull
		{
			get { return mIsNull; }
		}

		public MPPFile ParentFile
		{
			get { return mFile; }
		}

		public Task ParentTask
		{
			get { return mParentTask; }
		}

		/// <summary>The parent row of the task in each view (by view name); views that group tasks set it.</summary>
		public Hashtable ParentItem
		{
			get { return mParentItem; }
		}

		public MPPRelationList Predecessors
		{
			get { return mPredecessors; }
		}

		public MPPRelationList Successors
		{
			get { return mSuccessors; }
		}

		/// <summary>The links to the task's successors (RelTask is the successor).</summary>
		public MPPRelationList UniqueIDSuccessors
		{
			get { return mSuccessors; }
		}

		public ArrayList ResourceAssignments
		{
			get { return mAssignments; }
		}

		/// <summary>The assignments by resource ID; the one without a resource last.</summary>
		public ArrayList ResourceAssignmentsSorted()
		{
			ArrayList list = (ArrayList)mAssignments.Clone();
			list.Sort(new AssignmentByResourceID());
			return list;
		}

		private class AssignmentByResourceID : IComparer
		{
			public int Compare(object x, object y)
			{
				Resource a = ((ResourceAssignment)x).Resource, b = ((ResourceAssignment)y).Resource;
				int ia = a != null ? a.ID : int.MaxValue, ib = b != null ? b.ID : int.MaxValue;
				return ia.CompareTo(ib);
			}
		}

		/// <summary>Names of the assigned resources, with their units when not 100%: "Ann,Bob[50%]".</summary>
		public string ResourceNames
		{
			get
			{
				ArrayList names = new ArrayList();
				foreach (ResourceAssignment ra in mAssignments)
					if (ra.Resource != null)
						names.Add(ra.Units.Percent == 100 || !ra.Resource.IsWork() ? ra.Resource.Name : ra.Resource.Name + "[" + ra.Units + "]");
				return string.Join(",", (string[])names.ToArray(typeof(string)));
			}
		}

		/// <summary>True for a working task no resource is assigned to (it has one assignment without a resource).</summary>
		public bool IsUnassigned
		{
			get
			{
				if (mIsNull || Summary.Bool || mAssignments.Count == 0)
					return false;
				foreach (ResourceAssignment ra in mAssignments)
					if (ra.Resource != null)
						return false;
				return true;
			}
		}

		public bool Unassigned
		{
			get { return IsUnassigned; }
		}

		/// <summary>Work of the task over time: its assignments' work, or for an unassigned task its own.</summary>
		public TPDList TPDList
		{
			get
			{
				TPDList list = new TPDList(mFile, null, false);
				foreach (ResourceAssignment ra in mAssignments)
					list.Add(ra);
				return list;
			}
		}

		public bool HasHypelink
		{
			get { return Hyperlink != "" || HyperlinkAddress != "" || HyperlinkSubAddress != ""; }
		}

		/// <summary>The address the hyperlink opens: address, then "#" and the sub-address when there is one.</summary>
		public string HyperlinkHref
		{
			get { return MPPUtility.Href(HyperlinkAddress, HyperlinkSubAddress); }
		}

		/// <summary>True when opening the hyperlink would run a program.</summary>
		public bool isHyperlinkHrefDangerous
		{
			get { return MPPUtility.IsDangerous(HyperlinkHref); }
		}

		/// <summary>The task stands for an inserted plan (its Subproject File field is set).</summary>
		public bool IsSubproject
		{
			get { return SubPrjInfo != null; }
		}

		public bool IsSubprojectLoaded
		{
			get { return mIsSubprojectLoaded; }
			set { mIsSubprojectLoaded = value; }
		}

		/// <summary>The inserted plan's file as found on this computer.</summary>
		public string SubprojectFile
		{
			get { return mSubprojectFile; }
			set { mSubprojectFile = value; }
		}

		/// <summary>A field of the task by its MPX field number (see the table in Reader.cs: Text1-10 4-13, Contact 15,
		/// Cost1-3 36-38, Duration1-3 46-48, Start1/Finish1 60/61 ... Start3/Finish3 64/65, Start4/Finish4 126/127,
		/// Start5/Finish5 128/129, Flag1-10 110-119, Number1-5 140-144 ...) as the file gives it: a string, MPPDate,
		/// MPPBool, MPPNumber, MPPCost, MPPWork or MPPDuration; null when the file does not give it.</summary>
		internal object GetValue(int mpxField)
		{
			return mFields[mpxField];
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
