// Replacement, written for this project, of the links and the usage lists of the plan library Velvario.HPV7.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// A link between two tasks. In a task's Predecessors RelTask is the predecessor, in its UniqueIDSuccessors
	/// the successor. Duration is the lag (negative: lead).
	/// </summary>
	public class MPPRelation
	{
		private Task mRelTask;
		private RelationEnum mType;
		private MPPDuration mLag;

		public MPPRelation(Task relTask, RelationEnum type, MPPDuration lag)
		{
			mRelTask = relTask;
			mType = type;
			mLag = lag;
		}

		public Task RelTask
		{
			get { return mRelTask; }
		}

		public RelationEnum Type
		{
			get { return mType; }
		}

		public MPPDuration Duration
		{
			get { return mLag; }
		}

		/// <summary>"FS", "SS", "FF" or "SF".</summary>
		public string TypeString
		{
			get
			{
				switch (mType)
				{
					case RelationEnum.StartToStart: return "SS";
					case RelationEnum.FinishToFinish: return "FF";
					case RelationEnum.StartToFinish: return "SF";
					default: return "FS";
				}
			}
		}

		/// <summary>"Finish-to-Start" and so on.</summary>
		public string LongTypeString
		{
			get
			{
				switch (mType)
				{
					case RelationEnum.StartToStart: return "Start-to-Start";
					case RelationEnum.FinishToFinish: return "Finish-to-Finish";
					case RelationEnum.StartToFinish: return "Start-to-Finish";
					default: return "Finish-to-Start";
				}
			}
		}

		internal static bool TryParseType(string text, out RelationEnum type)
		{
			switch (text.ToUpperInvariant())
			{
				case "FS": type = RelationEnum.FinishToStart; return true;
				case "SS": type = RelationEnum.StartToStart; return true;
				case "FF": type = RelationEnum.FinishToFinish; return true;
				case "SF": type = RelationEnum.StartToFinish; return true;
				default: type = RelationEnum.FinishToStart; return false;
			}
		}

		/// <summary>As MPX writes a link: the task ID, then the type and lag when they are not plain FS:
		/// "3", "3SS", "3FS+2 days".</summary>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			text.Append(mRelTask != null ? mRelTask.ID.ToString() : "");
			bool lag = mLag != null && mLag.Duration != 0;
			if (mType != RelationEnum.FinishToStart || lag)
				text.Append(TypeString);
			if (lag)
				text.Append(mLag.Duration > 0 ? "+" : "").Append(mLag.ToString());
			return text.ToString();
		}
	}

	/// <summary>
	/// The links of a task, shown as MPX writes them: "2,3SS,5FS+1 day".
	/// </summary>
	public class MPPRelationList : ArrayList
	{
		public override string ToString()
		{
			string[] parts = new string[Count];
			for (int i = 0; i < Count; i++)
				parts[i] = this[i].ToString();
			return string.Join(",", parts);
		}
	}

	/// <summary>
	/// Work of a task, resource or assignment over time, for the usage views and the resource graph. Each
	/// assignment spreads its work evenly over the working time of its calendar between its start and finish;
	/// values are hours (a quantity for a material resource), units are percent (100 = one full resource).
	/// </summary>
	public class TPDList
	{
		private MPPFile mFile;
		private Resource mResource;
		private ArrayList mAssignments = new ArrayList();
		private bool mOwnList;

		/// <summary>A list of work that belongs to the given resource (null for a task); ownList: the list holds
		/// all of the resource's assignments.</summary>
		internal TPDList(MPPFile file, Resource resource, bool ownList)
		{
			mFile = file;
			mResource = resource;
			mOwnList = ownList;
		}

		internal void Add(ResourceAssignment assignment)
		{
			mAssignments.Add(assignment);
		}

		private static double WorkingMinutes(ResourceAssignment ra, DateTime start, DateTime finish)
		{
			DateTime a = ra.Start.Date > start ? ra.Start.Date : start;
			DateTime b = ra.Finish.Date < finish ? ra.Finish.Date : finish;
			return ra.Calendar.GetWorkingMinutes(a, b);
		}

		/// <summary>Work (or quantity) per working minute of an assignment.</summary>
		private static double Rate(ResourceAssignment ra)
		{
			if (ra.Start.IsNull || ra.Finish.IsNull)
				return 0;
			double minutes = ra.Calendar.GetWorkingMinutes(ra.Start.Date, ra.Finish.Date);
			return minutes > 0 ? ra.Work.Work / minutes : 0;
		}

		/// <summary>Hours of work (or the quantity of a material) between two moments, with Overallocated set
		/// when the resource is asked for more than its maximum units in that time.</summary>
		public MPXDuration GetDurationForInterval(DateTime start, DateTime finish)
		{
			double hours = 0;
			foreach (ResourceAssignment ra in mAssignments)
				hours += Rate(ra) * WorkingMinutes(ra, start, finish);
			MPXDuration duration = new MPXDuration(hours, (int)MPPTimeUnit.Hours, mFile != null ? mFile.DefaultSettings : null);
			duration.Overallocated = GetIntervalOverallocation(start, finish);
			return duration;
		}

		/// <summary>The highest units the resource is asked for at one time between two moments, as the resource
		/// graph reads them: 1 = one full resource (a material: its quantity per working hour).</summary>
		public double GetIntervalPeak(DateTime start, DateTime finish)
		{
			return Peak(start, finish, false);
		}

		/// <summary>The highest units at one time between two moments, counting only assignments that have
		/// working time there; percent: in percent as the assignments give them (100 = one full resource).</summary>
		internal double Peak(DateTime start, DateTime finish, bool percent)
		{
			ArrayList active = new ArrayList();
			foreach (ResourceAssignment ra in mAssignments)
				if (Rate(ra) > 0 && WorkingMinutes(ra, start, finish) > 0)
					active.Add(ra);
			double peak = 0;
			foreach (ResourceAssignment at in active)
			{
				DateTime moment = at.Start.Date > start ? at.Start.Date : start;
				double units = 0;
				foreach (ResourceAssignment ra in active)
					if (ra.Start.Date <= moment && ra.Finish.Date > moment)
						units += percent || mResource == null || mResource.IsWork() ? (double)ra.Units.Percent : Rate(ra) * 6000;
				if (units > peak)
					peak = units;
			}
			return percent ? peak : peak / 100;
		}

		/// <summary>True when a work resource is asked for more than its maximum units between two moments
		/// (for an assignment: its resource, by all of the resource's assignments; a task's list: never).</summary>
		public bool GetIntervalOverallocation(DateTime start, DateTime finish)
		{
			if (mResource == null || !mResource.IsWork())
				return false;
			if (!mOwnList)
				return mResource.TPDList.GetIntervalOverallocation(start, finish);
			return Peak(start, finish, true) > (double)mResource.MaxUnits.Percent + 0.001;
		}
	}
}
