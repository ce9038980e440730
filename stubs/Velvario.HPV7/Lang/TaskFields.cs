// Replacement, written for this project, of the field values of tasks of the Velvario.HPV7 library.
using System;

namespace Velvario.HPV7.Mpp
{
	public partial class Task
	{
		/// <summary>
		/// The field's value as the cells show it: dates in the format with id dateFormat (255:
		/// the default format), durations, work and costs with the plan's options.
		/// </summary>
		public string GetTaskFieldText(int field, int dateFormat, Lang lang)
		{
			if (lang == null)
				lang = ParentFile.Lang;
			object value = GetTaskFieldObject(field);
			if (value is MPPRelationList)
				return FieldFormat.Relations(ParentFile, (MPPRelationList)value, IsUniqueIDList(field), lang);
			return FieldFormat.Text(ParentFile, value, GetFieldType.GetType(field, ClassType.Task), dateFormat, lang);
		}

		/// <summary>
		/// The type of the field's values (MPPDate, MPPDuration, MPPCost, string ...).
		/// </summary>
		public Type GetTaskFieldType(int field)
		{
			return MPPFields.GetType(field, ClassType.Task);
		}

		/// <summary>
		/// The field's value to compare, sort and group by: DateTime, double (durations and work in
		/// minutes, cost, percent, numbers), bool, int or string; null when the task has none.
		/// </summary>
		public object GetTaskFieldValue(int field)
		{
			object value = GetTaskFieldObject(field);
			if (value is MPPRelationList)
				return FieldFormat.Relations(ParentFile, (MPPRelationList)value, IsUniqueIDList(field), ParentFile.Lang);
			return FieldFormat.Plain(value);
		}

		private static bool IsUniqueIDList(int field)
		{
			return field == (int)EColumnTask.tUniqueIDPredecessors || field == (int)EColumnTask.tUniqueIDSuccessors;
		}

		/// <summary>
		/// The working time from the baseline date to the date, in days (negative when earlier).
		/// </summary>
		private MPPDurationVariance Variance(MPPDate date, MPPDate baseline)
		{
			if (date == null || baseline == null || date.IsNull || baseline.IsNull)
				return null;
			MPXCalendar calendar = TaskCalendar != null ? TaskCalendar : ParentFile.GetProjectCalendar();
			double minutes = date.Date >= baseline.Date ? calendar.GetWorkingMinutes(baseline.Date, date.Date)
				: -calendar.GetWorkingMinutes(date.Date, baseline.Date);
			return new MPPDurationVariance(minutes / MPPDuration.MinutesPer(MPPTimeUnit.Days, ParentFile.DefaultSettings),
				MPPTimeUnit.Days, minutes);
		}

		/// <summary>
		/// The initials of the resources assigned to the task.
		/// </summary>
		private string ResourceInitials()
		{
			string initials = "";
			foreach (ResourceAssignment ra in ResourceAssignments)
				if (ra.Resource != null)
					initials += (initials == "" ? "" : ",") + ra.Resource.Initials;
			return initials;
		}

		/// <summary>
		/// The field's value as the plan holds it: a member of the task, a difference of two, or
		/// the value the MPX record gave for the field.
		/// </summary>
		private object GetTaskFieldObject(int field)
		{
			switch ((EColumnTask)field)
			{
				case EColumnTask.tWork: return Work;
				case EColumnTask.tBaselineWork: return BaselineWork;
				case EColumnTask.tActualWork: return ActualWork;
				case EColumnTask.tWorkVariance: return new MPPWork(Work.Work - BaselineWork.Work);
				case EColumnTask.tRemainingWork: return RemainingWork;
				case EColumnTask.tCost: return Cost;
				case EColumnTask.tBaselineCost: return BaselineCost;
				case EColumnTask.tActualCost: return ActualCost;
				case EColumnTask.tFixedCost: return FixedCost;
				case EColumnTask.tCostVariance:
					if (Cost == null || BaselineCost == null)
						return GetValue(34);
					return new MPPCost(ParentFile, Cost.Cost - BaselineCost.Cost);
				case EColumnTask.tRemainingCost: return RemainingCost;
				case EColumnTask.tName: return Name;
				case EColumnTask.tNotes: return Notes;
				case EColumnTask.tWBS: return WBS;
				case EColumnTask.tConstraintType: return ConstraintType;
				case EColumnTask.tConstraintDate: return ConstraintDate;
				case EColumnTask.tCritical: return Critical;
				case EColumnTask.tID: return IsCreatedByAGroupStyle ? null : (object)ID;
				case EColumnTask.tMilestone: return Milestone;
				case EColumnTask.tPriority: return Priority;
				case EColumnTask.tSubprojectFile: return SubprojectFile;
				case EColumnTask.tBaselineDuration: return BaselineDuration;
				case EColumnTask.tActualDuration: return ActualDuration;
				case EColumnTask.tDuration: return Duration;
				case EColumnTask.tDurationVariance:
					if (Duration == null || BaselineDuration == null)
						return null;
					double minutes = Duration.Minutes - BaselineDuration.Minutes;
					return new MPPDurationVariance(minutes / MPPDuration.MinutesPer(Duration.Units, ParentFile.DefaultSettings),
						Duration.Units, minutes);
				case EColumnTask.tRemainingDuration: return RemainingDuration;
				case EColumnTask.tPercentComplete: return PercentComplete;
				case EColumnTask.tPercentWorkComplete: return PercentWorkComplete;
				case EColumnTask.tStart: return Start;
				case EColumnTask.tFinish: return Finish;
				case EColumnTask.tActualStart: return ActualStart;
				case EColumnTask.tActualFinish: return ActualFinish;
				case EColumnTask.tBaselineStart: return BaselineStart;
				case EColumnTask.tBaselineFinish: return BaselineFinish;
				case EColumnTask.tStartVariance: return Variance(Start, BaselineStart);
				case EColumnTask.tFinishVariance: return Variance(Finish, BaselineFinish);
				case EColumnTask.tPredecessors: return Predecessors;
				case EColumnTask.tSuccessors: return Successors;
				case EColumnTask.tResourceNames: return ResourceNames;
				case EColumnTask.tResourceInitials: return ResourceInitials();
				case EColumnTask.tUniqueIDPredecessors: return Predecessors;
				case EColumnTask.tUniqueIDSuccessors: return Successors;
				case EColumnTask.tMarked: return Marked;
				case EColumnTask.tRollup: return Rollup;
				case EColumnTask.tOutlineLevel: return OutlineLevelOriginal;
				case EColumnTask.tUniqueID: return IsCreatedByAGroupStyle ? null : (object)UniqueID;
				case EColumnTask.tSummary: return Summary;
				case EColumnTask.tOutlineNumber: return OutlineNumber;
				case EColumnTask.tHideBar: return HideBar;
				case EColumnTask.tType: return this.Type;
				case EColumnTask.tHyperlink: return Hyperlink;
				case EColumnTask.tHyperlinkAddress: return HyperlinkAddress;
				case EColumnTask.tHyperlinkSubAddress: return HyperlinkSubAddress;
				case EColumnTask.tHyperlinkHref: return HyperlinkHref;
				case EColumnTask.tCalendar: return TaskCalendar;
				case EColumnTask.tDeadline: return Deadline;
				case EColumnTask.tRecurring: return new MPPBool(RecurringTask != null);
				case EColumnTask.tExternalTask: return ExternalTask;
				case EColumnTask.tIndicators: return null;
				default:
					MPPFields.FieldInfo info = MPPFields.Find(field, false);
					return info != null && info.Mpx != 0 ? GetValue(info.Mpx) : null;
			}
		}
	}
}
