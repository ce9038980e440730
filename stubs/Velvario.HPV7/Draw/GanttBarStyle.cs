// Replacement, written for this project, of part of the plan library Velvario.HPV7: the bar styles of a Gantt chart.
using System;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// One bar style of a Gantt chart: which tasks it is for, the dates its bar runs between, how the
	/// bar and its end shapes look, and which field is written at each side of the bar.
	/// </summary>
	public class GanttBarStyle
	{
		/// <summary>Kinds of task a style is for.</summary>
		[Flags]
		public enum ShowFor
		{
			Normal = 1,
			Milestone = 2,
			Summary = 4,
			ProjectSummary = 8,
			Critical = 16,
			Noncritical = 32,
			InProgress = 64
		}

		/// <summary>The dates a bar can run from and to.</summary>
		public enum BarDate
		{
			Start,
			Finish,
			/// <summary>The date up to which the task is done: start plus percent complete of its span.</summary>
			CompleteThrough
		}

		/// <summary>No text (bar texts are task field ids, as Task.GetTaskFieldText takes them).</summary>
		public const int NoText = -1;
		public const int FieldName = 14, FieldStart = 35, FieldFinish = 36, FieldResourceNames = 49;

		/// <summary>Shapes of the middle of a bar.</summary>
		public enum BarShape
		{
			None = 0,
			/// <summary>Full bar height.</summary>
			Bar = 1,
			/// <summary>A third of the bar height, centred.</summary>
			Thin = 2,
			/// <summary>A third of the bar height, at the top.</summary>
			ThinTop = 3
		}

		public string Name;
		/// <summary>All of these must hold (Normal: not milestone, summary or project summary).</summary>
		public ShowFor Conditions;
		public BarDate From;
		public BarDate To;
		public BarShape MiddleShape;
		/// <summary>Colour index (DrawShape.ScreenGantt.GetColor) and pattern (GetHatchBrush) of the middle.</summary>
		public int MiddleColor;
		public int MiddlePattern = 1;
		/// <summary>End shapes by DrawShape.ScreenGantt.PStartEnd number (0 none).</summary>
		public int StartShape;
		public int StartColor;
		public int EndShape;
		public int EndColor;
		/// <summary>Bar row (0-based) of the task's rows the bar is drawn in.</summary>
		public int Row;
		public int LeftText = NoText;
		public int RightText = NoText;
		public int TopText = NoText;
		public int BottomText = NoText;
		public int InsideText = NoText;

		public GanttBarStyle(string name, ShowFor conditions, BarDate from, BarDate to, BarShape middle, int middleColor)
		{
			Name = name;
			Conditions = conditions;
			From = from;
			To = to;
			MiddleShape = middle;
			MiddleColor = middleColor;
		}

		public GanttBarStyle Clone()
		{
			return (GanttBarStyle)MemberwiseClone();
		}

		/// <summary>True when the style is for the task.</summary>
		public bool AppliesTo(bool milestone, bool summary, bool projectSummary, bool critical, bool inProgress)
		{
			ShowFor c = Conditions;
			if ((c & ShowFor.Normal) != 0 && (milestone || summary || projectSummary)) return false;
			if ((c & ShowFor.Milestone) != 0 && !milestone) return false;
			if ((c & ShowFor.Summary) != 0 && !summary) return false;
			if ((c & ShowFor.ProjectSummary) != 0 && !projectSummary) return false;
			if ((c & ShowFor.Critical) != 0 && !critical) return false;
			if ((c & ShowFor.Noncritical) != 0 && critical) return false;
			if ((c & ShowFor.InProgress) != 0 && !inProgress) return false;
			return true;
		}

		/// <summary>The Gantt chart's styles: task, critical task, progress, milestone, summary and project summary.</summary>
		public static GanttBarStyle[] GanttChartStyles()
		{
			const int Black = 0, Red = 1, Blue = 5, Gray = 14;
			GanttBarStyle task = new GanttBarStyle("Task", ShowFor.Normal | ShowFor.Noncritical, BarDate.Start, BarDate.Finish, BarShape.Bar, Blue);
			task.RightText = FieldResourceNames;
			GanttBarStyle critical = new GanttBarStyle("Critical", ShowFor.Normal | ShowFor.Critical, BarDate.Start, BarDate.Finish, BarShape.Bar, Red);
			critical.RightText = FieldResourceNames;
			GanttBarStyle progress = new GanttBarStyle("Progress", ShowFor.Normal, BarDate.Start, BarDate.CompleteThrough, BarShape.Thin, Black);
			GanttBarStyle milestone = new GanttBarStyle("Milestone", ShowFor.Milestone, BarDate.Start, BarDate.Start, BarShape.None, Black);
			milestone.StartShape = 1;
			milestone.StartColor = Black;
			milestone.RightText = FieldFinish;
			GanttBarStyle summary = new GanttBarStyle("Summary", ShowFor.Summary, BarDate.Start, BarDate.Finish, BarShape.ThinTop, Black);
			summary.StartShape = summary.EndShape = 5;
			GanttBarStyle project = new GanttBarStyle("Project Summary", ShowFor.ProjectSummary, BarDate.Start, BarDate.Finish, BarShape.ThinTop, Gray);
			project.StartShape = project.EndShape = 5;
			project.StartColor = project.EndColor = Gray;
			return new GanttBarStyle[] { task, critical, progress, milestone, summary, project };
		}
	}
}
