// Replacement, written for this project, of the plan library Velvario.HPV7: late dates, slack and critical tasks.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	public partial class MPPFile
	{
		/// <summary>The backward pass over the scheduled plan, in each task's working time. A task's late finish is
		/// the project finish, or earlier where a successor's late dates less the link's lag, its deadline or a
		/// must/no-later-than constraint require it; its late start is the late finish less its duration. Total slack
		/// is the working time from the finish to the late finish, free slack from the finish (or start) to what its
		/// successors' early dates allow (never below 0 nor above the total slack). A task is critical when its total slack is 0 or less and it is not
		/// complete; a summary when one of its tasks is. Links of a summary hold for every task below it. External
		/// tasks are left out. What the file gives stays.</summary>
		private void ComputeSlack()
		{
			DateTime projectFinish = DateTime.MinValue;
			foreach (Task t in mAllTasks)
				if (IsScheduled(t) && t.mChildren.Count == 0 && t.Finish.Date > projectFinish)
					projectFinish = t.Finish.Date;
			Hashtable late = new Hashtable();
			for (int i = mAllTasks.Count - 1; i >= 0; i--)
			{
				Task t = (Task)mAllTasks[i];
				if (!IsScheduled(t))
					continue;
				DateTime lateFinish = LateFinish(t, late, projectFinish);
				MPXCalendar calendar = t.TaskCalendar != null ? t.TaskCalendar : GetProjectCalendar();
				double total, free;
				bool critical = false;
				if (t.mChildren.Count == 0)
				{
					total = Signed(calendar, t.Finish.Date, lateFinish);
					free = total;
					for (Task a = t; a != null; a = a.mParentTask)
						foreach (MPPRelation rel in a.mSuccessors)
							if (IsScheduled(rel.RelTask))
								free = Math.Min(free, FreeSlack(t, rel, calendar));
					critical = total <= 0 && t.PercentComplete.Percent < 100;
				}
				else
				{
					total = free = double.MaxValue;
					foreach (Task c in t.mChildren)
						if (IsScheduled(c))
						{
							total = Math.Min(total, ((MPPDuration)c.GetValue(94)).Minutes);
							free = Math.Min(free, ((MPPDuration)c.GetValue(93)).Minutes);
							critical |= c.Critical.Bool;
						}
					if (total == double.MaxValue)
						total = free = Signed(calendar, t.Finish.Date, lateFinish);
				}
				// A late finish at the start of a working time shows as the end of the working time before it.
				if (!t.Duration.IsElapsed)
					lateFinish = AddTime(calendar, AddTime(calendar, lateFinish, -1, false), 1, false);
				DateTime lateStart = LateStart(t, lateFinish, late);
				Set(t, 52, t.Start);
				Set(t, 53, t.Finish);
				Set(t, 54, new MPPDate(lateStart));
				Set(t, 55, new MPPDate(lateFinish));
				Set(t, 93, MPPDuration.FromMinutes(Math.Max(0, Math.Min(free, total)), mDefaultSettings.DefaultDurationUnits, mDefaultSettings));
				Set(t, 94, MPPDuration.FromMinutes(total, mDefaultSettings.DefaultDurationUnits, mDefaultSettings));
				if (!t.mFields.Contains(82))
					t.Critical = new MPPBool(critical);
			}
		}

		private bool IsScheduled(Task t)
		{
			return !t.mIsNull && !t.ExternalTask.Bool && !t.Start.IsNull && (t.mChildren.Count > 0 || t.UniqueID != mIndex * UniqueIDOffset);
		}

		/// <summary>Sets a field the file does not give (t.mSlackFields: the ones set here before).</summary>
		private static void Set(Task t, int field, object value)
		{
			if (t.mFields.Contains(field) && !t.mSlackFields.Contains(field))
				return;
			t.mFields[field] = value;
			t.mSlackFields[field] = true;
		}

		/// <summary>The late finish of a task (of a summary: the latest of its tasks'), kept in late.</summary>
		private DateTime LateFinish(Task t, Hashtable late, DateTime projectFinish)
		{
			if (late.Contains(t))
				return (DateTime)late[t];
			late[t] = projectFinish;
			DateTime finish = t.mChildren.Count > 0 ? DateTime.MinValue : projectFinish;
			if (t.mChildren.Count > 0)
			{
				foreach (Task c in t.mChildren)
					if (IsScheduled(c))
						finish = Max(finish, LateFinish(c, late, projectFinish));
				late[t] = finish = finish == DateTime.MinValue ? projectFinish : finish;
				return finish;
			}
			MPXCalendar calendar = t.TaskCalendar != null ? t.TaskCalendar : GetProjectCalendar();
			double minutes = t.Duration.Minutes;
			bool elapsed = t.Duration.IsElapsed;
			for (Task a = t; a != null; a = a.mParentTask)
				foreach (MPPRelation rel in a.mSuccessors)
				{
					Task s = rel.RelTask;
					if (!IsScheduled(s))
						continue;
					double lag = rel.Duration != null ? rel.Duration.Minutes : 0;
					bool lagElapsed = rel.Duration != null && rel.Duration.IsElapsed;
					DateTime sFinish = LateFinish(s, late, projectFinish);
					DateTime sStart = LateStart(s, sFinish, late);
					DateTime bound;
					switch (rel.Type)
					{
						case RelationEnum.StartToStart: bound = AddTime(calendar, AddTime(calendar, sStart, -lag, lagElapsed), minutes, elapsed); break;
						case RelationEnum.FinishToFinish: bound = AddTime(calendar, sFinish, -lag, lagElapsed); break;
						case RelationEnum.StartToFinish: bound = AddTime(calendar, AddTime(calendar, sFinish, -lag, lagElapsed), minutes, elapsed); break;
						default: bound = AddTime(calendar, sStart, -lag, lagElapsed); break;
					}
					finish = Min(finish, bound);
				}
			if (!t.Deadline.IsNull)
				finish = Min(finish, t.Deadline.Date);
			ConstraintTypeEnum type = t.ConstraintType.Type;
			if (!t.ConstraintDate.IsNull && (type == ConstraintTypeEnum.Must_Finish_On || type == ConstraintTypeEnum.Finish_No_Later_Than))
				finish = type == ConstraintTypeEnum.Must_Finish_On ? t.ConstraintDate.Date : Min(finish, t.ConstraintDate.Date);
			if (!t.ConstraintDate.IsNull && (type == ConstraintTypeEnum.Must_Start_On || type == ConstraintTypeEnum.Start_No_Later_Than))
			{
				DateTime bound = AddTime(calendar, t.ConstraintDate.Date, minutes, elapsed);
				finish = type == ConstraintTypeEnum.Must_Start_On ? bound : Min(finish, bound);
			}
			late[t] = finish;
			return finish;
		}

		/// <summary>The late start: the late finish less the duration (of a summary: the earliest of its tasks').</summary>
		private DateTime LateStart(Task t, DateTime lateFinish, Hashtable late)
		{
			if (t.mChildren.Count == 0)
			{
				MPXCalendar calendar = t.TaskCalendar != null ? t.TaskCalendar : GetProjectCalendar();
				return AddTime(calendar, lateFinish, -t.Duration.Minutes, t.Duration.IsElapsed);
			}
			DateTime start = DateTime.MaxValue;
			foreach (Task c in t.mChildren)
				if (IsScheduled(c) && late.Contains(c))
					start = Min(start, LateStart(c, (DateTime)late[c], late));
			return start == DateTime.MaxValue ? lateFinish : start;
		}

		/// <summary>The working time a successor's early dates leave after the task (before the link's lag).</summary>
		private double FreeSlack(Task t, MPPRelation rel, MPXCalendar calendar)
		{
			Task s = rel.RelTask;
			double lag = rel.Duration != null ? rel.Duration.Minutes : 0;
			bool lagElapsed = rel.Duration != null && rel.Duration.IsElapsed;
			switch (rel.Type)
			{
				case RelationEnum.StartToStart: return Signed(calendar, AddTime(calendar, t.Start.Date, lag, lagElapsed), s.Start.Date);
				case RelationEnum.FinishToFinish: return Signed(calendar, AddTime(calendar, t.Finish.Date, lag, lagElapsed), s.Finish.Date);
				case RelationEnum.StartToFinish: return Signed(calendar, AddTime(calendar, t.Start.Date, lag, lagElapsed), s.Finish.Date);
				default: return Signed(calendar, AddTime(calendar, t.Finish.Date, lag, lagElapsed), s.Start.Date);
			}
		}

		/// <summary>Working minutes from a to b, negative when b is earlier.</summary>
		private static double Signed(MPXCalendar calendar, DateTime a, DateTime b)
		{
			return b >= a ? calendar.GetWorkingMinutes(a, b) : -calendar.GetWorkingMinutes(b, a);
		}

		private static DateTime Min(DateTime a, DateTime b)
		{
			return a < b ? a : b;
		}

		private static DateTime Max(DateTime a, DateTime b)
		{
			return a > b ? a : b;
		}
	}
}
