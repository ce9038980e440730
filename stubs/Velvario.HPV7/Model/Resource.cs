// Replacement, written for this project, of the resource and the assignment of the plan library Velvario.HPV7.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// A resource of a plan (MPX record 50). Its work, cost and overallocation are derived from its assignments.
	/// </summary>
	public partial class Resource
	{
		internal MPPFile mFile;
		/// <summary>The fields the file gives, by MPX field number.</summary>
		internal Hashtable mFields = new Hashtable();

		private int mID;
		private int mUniqueID;
		private bool mIsNull;
		private bool mCollapsed;
		private ArrayList mAssignments = new ArrayList();
		private Hashtable mParentItem = new Hashtable();

		public string Name = "";
		public string Initials = "";
		public string Group = "";
		public string Code = "";
		public string EmailAddress = "";
		public string WindowsUserAccount = "";
		public string MaterialLabel = "";
		public string Hyperlink = "";
		public string HyperlinkAddress = "";
		public string HyperlinkSubAddress = "";
		/// <summary>The notes in RTF; empty when the resource has none.</summary>
		public string Notes = "";
		public MPPPercent MaxUnits = new MPPPercent(100);
		public MPPRate StandardRate;
		public MPPRate OvertimeRate;
		public MPPCost CostPerUse;
		public MPPAccrueType AccrueAt = MPPAccrueType.Prorated;
		/// <summary>Null: MPX plans give no booking type.</summary>
		public MPPBookingType BookingType;
		public MPPResourceType Type = new MPPResourceType(MPPResourceTypeEnum.Work);
		public MPPCostRateTable CostRateTable = new MPPCostRateTable(MPPCostRateTableEnum.A1);
		public MPPDate AvailableFrom = MPPDate.NA;
		public MPPDate AvailableTo = MPPDate.NA;
		/// <summary>The resource's own calendar; null when it works on the project calendar.</summary>
		public MPXCalendar ResourceCalendar;
		public MPPCost Cost;
		public MPPCost ActualCost;
		public MPPCost BaselineCost;
		public MPPWork Work = new MPPWork(0);
		public MPPWork ActualWork = new MPPWork(0);
		public MPPWork BaselineWork = new MPPWork(0);
		public MPPWork RemainingWork = new MPPWork(0);
		public MPPBool Overallocated = new MPPBool(false);
		/// <summary>The highest units the resource is asked for at one time.</summary>
		public MPPPercent Peak = new MPPPercent(0);

		internal Resource(MPPFile file)
		{
			mFile = file;
			StandardRate = new MPPRate(file, 0, MPPTimeUnit.Hours);
			OvertimeRate = new MPPRate(file, 0, MPPTimeUnit.Hours);
			CostPerUse = new MPPCost(file, 0);
			Cost = new MPPCost(file, 0);
			ActualCost = new MPPCost(file, 0);
			BaselineCost = new MPPCost(file, 0);
		}

		/// <summary>A resource that belongs to no row of the file; with unassigned true it is the row the
		/// usage views gather the assignments without a resource under.</summary>
		public Resource(MPPFile file, bool unassigned) : this(file)
		{
			if (unassigned)
				Name = "Unassigned";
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

		/// <summary>A blank row of the plan.</summary>
		public bool IsNull
		{
			get { return mIsNull; }
		}

		internal void SetNull(bool value)
		{
			mIsNull = value;
		}

		public MPPFile ParentFile
		{
			get { return mFile; }
		}

		public Hashtable ParentItem
		{
			get { return mParentItem; }
		}

		public ArrayList ResourceAssignments
		{
			get { return mAssignments; }
		}

		/// <summary>Set by the Resource Usage view when the resource's row is collapsed there.</summary>
		public bool CollapsedInResourceUsage
		{
			get { return mCollapsed; }
			set { mCollapsed = value; }
		}

		/// <summary>True for a work resource, false for a material one.</summary>
		public bool IsWork()
		{
			return Type.ResourceType == MPPResourceTypeEnum.Work;
		}

		/// <summary>The calendar the resource works on: its own, or the project calendar.</summary>
		internal MPXCalendar Calendar
		{
			get { return ResourceCalendar != null ? ResourceCalendar : mFile.GetProjectCalendar(); }
		}

		/// <summary>Work of the resource over time, from its assignments.</summary>
		public TPDList TPDList
		{
			get
			{
				TPDList list = new TPDList(mFile, this, true);
				foreach (ResourceAssignment ra in mAssignments)
					list.Add(ra);
				return list;
			}
		}

		public bool HasHypelink
		{
			get { return Hyperlink != "" || HyperlinkAddress != "" || HyperlinkSubAddress != ""; }
		}

		public string HyperlinkHref
		{
			get { return MPPUtility.Href(HyperlinkAddress, HyperlinkSubAddress); }
		}

		public bool isHyperlinkHrefDangerous
		{
			get { return MPPUtility.IsDangerous(HyperlinkHref); }
		}

		/// <summary>A field by its MPX resource field number (Text1-5 5-9, Overtime Work 24 ...) as the file gives it;
		/// null when absent.</summary>
		internal object GetValue(int mpxField)
		{
			return mFields[mpxField];
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// The assignment of a resource to a task (MPX record 75). An assignment without a resource stands for a
	/// task no resource is assigned to. Its work is spread evenly over its working time.
	/// </summary>
	public partial class ResourceAssignment
	{
		internal MPPFile mFile;
		private Task mTask;
		private Resource mResource;
		private Hashtable mParentItem = new Hashtable();

		public MPPPercent Units = new MPPPercent(100);
		public MPPWork Work = new MPPWork(0);
		public MPPWork BaselineWork = new MPPWork(0);
		public MPPWork ActualWork = new MPPWork(0);
		public MPPWork RemainingWork = new MPPWork(0);
		public MPPWork OvertimeWork = new MPPWork(0);
		public MPPCost Cost;
		public MPPCost BaselineCost;
		public MPPCost ActualCost;
		public MPPDate Start = MPPDate.NA;
		public MPPDate Finish = MPPDate.NA;
		/// <summary>Null until the work has started.</summary>
		public MPPDate ActualStart;
		/// <summary>Null until the work is finished.</summary>
		public MPPDate ActualFinish;
		/// <summary>Null when the assignment has no delay.</summary>
		public MPPDuration Delay;
		public MPPWorkContour WorkContour = MPPWorkContour.Flat;
		/// <summary>MPX plans hold no assignment notes: always empty.</summary>
		public string Notes = "";

		internal bool mHasWork;
		internal bool mHasCost;
		internal bool mHasActualWork;
		internal bool mHasActualCost;
		/// <summary>The resource ID or unique ID the record names, until it is resolved.</summary>
		internal int mResourceID;
		internal int mResourceUniqueID = -1;

		internal ResourceAssignment(MPPFile file, Task task, Resource resource)
		{
			mFile = file;
			mTask = task;
			mResource = resource;
			Cost = new MPPCost(file, 0);
			BaselineCost = new MPPCost(file, 0);
			ActualCost = new MPPCost(file, 0);
		}

		public Task Task
		{
			get { return mTask; }
		}

		/// <summary>Null for the assignment of a task no resource is assigned to.</summary>
		public Resource Resource
		{
			get { return mResource; }
			set { mResource = value; }
		}

		public string ResourceName
		{
			get { return mResource != null ? mResource.Name : ""; }
		}

		public string TaskName
		{
			get { return mTask != null ? mTask.Name : ""; }
		}

		/// <summary>The actual work as a share of the work, in whole percent (as a task's).</summary>
		public MPPPercent PercentWorkComplete
		{
			get { return new MPPPercent(Work.Work > 0 ? Math.Round((decimal)(ActualWork.Work / Work.Work * 100)) : 0); }
		}

		public Hashtable ParentItem
		{
			get { return mParentItem; }
		}

		/// <summary>The calendar the work follows: the resource's, the task's, or the project's.</summary>
		internal MPXCalendar Calendar
		{
			get
			{
				if (mResource != null && mResource.ResourceCalendar != null)
					return mResource.ResourceCalendar;
				if (mTask != null && mTask.TaskCalendar != null)
					return mTask.TaskCalendar;
				return mFile.GetProjectCalendar();
			}
		}

		/// <summary>Work of the assignment over time.</summary>
		public TPDList TPDList
		{
			get
			{
				TPDList list = new TPDList(mFile, mResource, false);
				list.Add(this);
				return list;
			}
		}
	}
}
