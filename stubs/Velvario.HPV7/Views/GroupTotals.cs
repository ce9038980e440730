// Replacement, written for this project, of the group header rows of the Velvario.HPV7 library.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// Makes the header rows of a group and fills in their totals: work and cost summed, the
	/// earliest start, the latest finish and the working time between them, the completion
	/// weighted by duration.
	/// </summary>
	internal static class GroupTotals
	{
		internal static Task NewTask(MPPFile file, string name, int uniqueID, int level)
		{
			Task t = new Task(file);
			t.Name = name;
			t.UniqueID = uniqueID;
			t.ID = uniqueID;
			t.SetOutlineLevelOriginal(level);
			t.Summary = new MPPBool(true);
			t.IsCreatedByAGroupStyle = true;
			return t;
		}

		internal static Resource NewResource(MPPFile file, string name, int uniqueID)
		{
			Resource r = new Resource(file, false);
			r.Name = name;
			r.UniqueID = uniqueID;
			r.ID = uniqueID;
			r.IsCreatedByAGroupStyle = true;
			return r;
		}

		internal static string FieldTitle(MPPFile file, int field, bool resource)
		{
			if (file == null || file.Column_Titles == null)
				return field.ToString();
			System.Collections.Generic.List<string> titles = resource ? file.Column_Titles.RESOURCE_COLUMNS : file.Column_Titles.TASK_COLUMNS;
			return field >= 0 && field < titles.Count ? titles[field] : field.ToString();
		}

		internal static string NoValue(MPPFile file)
		{
			return "No Value";
		}

		/// <summary>The value as the item's cell shows it.</summary>
		internal static string ValueText(object item, int field, object value, MPPFile file)
		{
			if (item is Task)
				return ((Task)item).GetTaskFieldText(field, 255, file != null ? file.Lang : null);
			if (item is Resource)
				return ((Resource)item).GetResourceFieldText(field, 255, file != null ? file.Lang : null);
			return Filter.Text(value);
		}

		internal static void Set(object header, ArrayList items, MPPFile file)
		{
			if (header is Task)
				SetTask((Task)header, items, file);
			else if (header is Resource)
				SetResource((Resource)header, items, file);
		}

		private static void SetTask(Task h, ArrayList items, MPPFile file)
		{
			double work = 0, actualWork = 0, baselineWork = 0, remainingWork = 0;
			decimal cost = 0, actualCost = 0, baselineCost = 0, remainingCost = 0;
			DateTime start = DateTime.MaxValue, finish = DateTime.MinValue;
			double doneMinutes = 0, allMinutes = 0;
			foreach (object o in items)
			{
				Task t = o as Task;
				if (t == null)
					continue;
				work += t.Work.Work;
				actualWork += t.ActualWork.Work;
				baselineWork += t.BaselineWork.Work;
				remainingWork += t.RemainingWork.Work;
				cost += Amount(t.Cost);
				actualCost += Amount(t.ActualCost);
				baselineCost += Amount(t.BaselineCost);
				remainingCost += Amount(t.RemainingCost);
				if (t.Start != null && !t.Start.IsNull && t.Start.Date < start)
					start = t.Start.Date;
				if (t.Finish != null && !t.Finish.IsNull && t.Finish.Date > finish)
					finish = t.Finish.Date;
				double minutes = t.Duration != null ? t.Duration.Minutes : 0;
				allMinutes += minutes;
				doneMinutes += minutes * (double)t.PercentComplete.Percent / 100.0;
			}
			h.Work = new MPPWork(work);
			h.ActualWork = new MPPWork(actualWork);
			h.BaselineWork = new MPPWork(baselineWork);
			h.RemainingWork = new MPPWork(remainingWork);
			h.Cost = new MPPCost(file, cost);
			h.ActualCost = new MPPCost(file, actualCost);
			h.BaselineCost = new MPPCost(file, baselineCost);
			h.RemainingCost = new MPPCost(file, remainingCost);
			if (start <= finish)
			{
				h.Start = new MPPDate(start);
				h.Finish = new MPPDate(finish);
				MPXCalendar calendar = file != null ? file.GetProjectCalendar() : null;
				double span = calendar != null ? calendar.GetWorkingMinutes(start, finish) : (finish - start).TotalMinutes;
				h.Duration = MPPDuration.FromMinutes(span, MPPTimeUnit.Days, file != null ? file.DefaultSettings : null);
			}
			h.PercentComplete = new MPPPercent(allMinutes > 0 ? (decimal)Math.Round(doneMinutes * 100.0 / allMinutes) : 0);
		}

		private static void SetResource(Resource h, ArrayList items, MPPFile file)
		{
			double work = 0, actualWork = 0, baselineWork = 0, remainingWork = 0;
			decimal cost = 0, actualCost = 0, baselineCost = 0;
			foreach (object o in items)
			{
				Resource r = o as Resource;
				if (r == null)
					continue;
				work += r.Work.Work;
				actualWork += r.ActualWork.Work;
				baselineWork += r.BaselineWork.Work;
				remainingWork += r.RemainingWork.Work;
				cost += Amount(r.Cost);
				actualCost += Amount(r.ActualCost);
				baselineCost += Amount(r.BaselineCost);
			}
			h.Work = new MPPWork(work);
			h.ActualWork = new MPPWork(actualWork);
			h.BaselineWork = new MPPWork(baselineWork);
			h.RemainingWork = new MPPWork(remainingWork);
			h.Cost = new MPPCost(file, cost);
			h.ActualCost = new MPPCost(file, actualCost);
			h.BaselineCost = new MPPCost(file, baselineCost);
		}

		private static decimal Amount(MPPCost c)
		{
			return c != null ? c.Cost : 0;
		}
	}
}
