// Replacement, written for this project, of part of the plan library Velvario.HPV7: how a task draws its Gantt bars.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velvario.HPV7.Mpp
{
	public partial class Task
	{
		/// <summary>What the task has of its own in each view, by view name (Format).</summary>
		public Hashtable Styles = new Hashtable();
		/// <summary>By view name: the colour of the links from the task; a task without an entry has no bar, and no links, in that view.</summary>
		public Hashtable LinkColor = new Hashtable();
		/// <summary>By view name: the bar row (0-based) the task's links attach to.</summary>
		public Hashtable LinkRow = new Hashtable();
		public TaskMetrics Metrics = new TaskMetrics();

		// Where the bar was drawn last, relative to DrawOffset (the point the chart gave DrawBar).
		public int DrawStart;
		public int DrawFinish;
		public int DrawHeight;
		public Point DrawOffset;
		/// <summary>Widths in pixels of the texts left and right of the bar (-1: not measured).</summary>
		public int LeftBarTextLength;
		public int RightBarTextLength;

		private ProgressLinePoint mProgressLineStart;
		private ProgressLinePoint mProgressLineFinish;

		/// <summary>Where progress lines meet the start of the task's bar.</summary>
		public ProgressLinePoint ProgressLineStart
		{
			get
			{
				if (mProgressLineStart == null)
					mProgressLineStart = new ProgressLinePoint(this, false);
				return mProgressLineStart;
			}
		}

		/// <summary>Where progress lines meet the task's progress point (the date it is complete through).</summary>
		public ProgressLinePoint ProgressLineFinish
		{
			get
			{
				if (mProgressLineFinish == null)
					mProgressLineFinish = new ProgressLinePoint(this, true);
				return mProgressLineFinish;
			}
		}

		#region Bar styles

		private bool IsProjectSummary
		{
			get { return UniqueID == 0 || IsSubproject; }
		}

		/// <summary>The view's bar styles that apply to the task, in drawing order (none for a blank row or a hidden bar).</summary>
		private ArrayList BarStylesFor(ViewData view)
		{
			ArrayList list = new ArrayList();
			if (IsNull || HideBar.Bool)
				return list;
			GanttLayout layout = view != null ? view.GLayout : null;
			IList styles = layout != null && layout.BarStyles.Count > 0 ? (IList)layout.BarStyles : GanttBarStyle.GanttChartStyles();
			double pct = (double)PercentComplete.Percent;
			bool project = IsProjectSummary;
			foreach (GanttBarStyle s in styles)
			{
				if (s.AppliesTo(Milestone.Bool, Summary.Bool && !project, project && Summary.Bool, Critical.Bool, pct > 0 && pct < 100))
					list.Add(s);
			}
			return list;
		}

		/// <summary>The main style: the first one that draws a bar or shape (its colour is the links' colour).</summary>
		private static GanttBarStyle MainStyle(ArrayList styles)
		{
			foreach (GanttBarStyle s in styles)
				if (s.MiddleShape != GanttBarStyle.BarShape.None || s.StartShape != 0 || s.EndShape != 0)
					return s;
			return null;
		}

		/// <summary>The date a style's bar runs from or to.</summary>
		private DateTime BarDate(GanttBarStyle.BarDate which)
		{
			DateTime start = Start.Date, finish = Finish.Date;
			switch (which)
			{
				case GanttBarStyle.BarDate.Finish:
					return finish;
				case GanttBarStyle.BarDate.CompleteThrough:
					return start.AddTicks((long)((finish - start).Ticks * ((double)PercentComplete.Percent / 100.0)));
				default:
					return start;
			}
		}

		/// <summary>
		/// With "round bars to whole days" and a timescale in days or smaller units, a bar begins at the
		/// start of its first day and ends at the end of its last; a point in time goes to the start of
		/// its day when it lies in the morning and to the end of its day otherwise.
		/// </summary>
		private static bool RoundsBars(ViewData view)
		{
			return view != null && view.GLayout != null && view.GLayout.RoundBars && view.Timescale != null && view.Timescale.BottomTier.Units <= UnitsTypes.DAY;
		}

		private static DateTime RoundDown(DateTime d)
		{
			return d.Date;
		}

		private static DateTime RoundUp(DateTime d)
		{
			return d.TimeOfDay.Ticks == 0 ? d : d.Date.AddDays(1);
		}

		private static DateTime RoundPoint(DateTime d)
		{
			return d.Hour < 12 ? d.Date : RoundUp(d);
		}

		/// <summary>Fills LinkColor, LinkRow and Metrics for this view, from the view's bar styles.</summary>
		private void SetLinkInfo(ViewData view)
		{
			string name = view.Name;
			ArrayList styles = BarStylesFor(view);
			GanttBarStyle main = MainStyle(styles);
			double before = 0;
			foreach (GanttBarStyle s in styles)
				before = Math.Max(before, (Start.Date - BarDate(s.From)).TotalDays);
			Metrics.Start = before;
			Metrics.ShapeStart[name] = main != null && main.StartShape != 0 ? 1 : 0;
			Metrics.ShapeMiddle[name] = main != null && main.MiddleShape != GanttBarStyle.BarShape.None && BarDate(main.From) != BarDate(main.To) ? 1 : 0;
			Metrics.ShapeFinish[name] = main != null && main.EndShape != 0 ? 1 : 0;
			if (main == null)
			{
				LinkColor.Remove(name);
				LinkRow.Remove(name);
				return;
			}
			LinkColor[name] = DrawShape.ScreenGantt.GetColor(main.MiddleShape != GanttBarStyle.BarShape.None ? main.MiddleColor : main.StartShape != 0 ? main.StartColor : main.EndColor);
			LinkRow[name] = main.Row;
		}

		/// <summary>
		/// Makes sure every task of the file has its link information for the view: links are drawn
		/// between tasks off the screen too, so all of them need it, not only those drawn so far.
		/// </summary>
		private void EnsureLinkInfo(MPPFile file, ViewData view)
		{
			if (view == null || view.Name == null || Metrics.ShapeStart.Contains(view.Name))
				return;
			if (file != null)
			{
				foreach (Task t in file.AllTasks)
					if (!t.Metrics.ShapeStart.Contains(view.Name))
						t.SetLinkInfo(view);
			}
			if (!Metrics.ShapeStart.Contains(view.Name))
				SetLinkInfo(view);
		}

		#endregion

		#region Bar texts

		/// <summary>A bar text: the task's field, as the sheet shows it (empty for NoText).</summary>
		private string BarText(int field, int dateFormat, Lang lang)
		{
			if (field == GanttBarStyle.NoText)
				return "";
			string text = GetTaskFieldText(field, dateFormat, lang);
			return text == null ? "" : text;
		}

		/// <summary>The view's text style for the task's kind of row.</summary>
		private TextStyle BarTextStyle(ViewData view)
		{
			GanttStyles kind = Critical.Bool ? GanttStyles.Critical : GanttStyles.Noncritical;
			if (Milestone.Bool) kind = GanttStyles.Milestone;
			if (Summary.Bool) kind = GanttStyles.Summary;
			if (IsProjectSummary) kind = GanttStyles.Project;
			if (view != null && view.TextStyles != null && (int)kind < view.TextStyles.Length && view.TextStyles[(int)kind] != null)
				return view.TextStyles[(int)kind];
			return new TextStyle("Arial", 8f, 0, TextStyle.Automatic, 0, false, false, false);
		}

		/// <summary>The bar text font at the bar's zoom (barHeight against the view's bar height).</summary>
		private static Font BarFont(TextStyle style, ViewData view, float barHeight)
		{
			float zoom = 1f;
			if (view != null && view.GLayout != null && view.GLayout.BarHeight > 0 && barHeight > 0)
				zoom = barHeight / view.GLayout.BarHeight;
			return new Font(style.FontName, Math.Max(1f, style.FontSize * zoom), style.Style);
		}

		/// <summary>Half the width of a start or end shape of a bar 'height' high.</summary>
		private static int ShapeHalf(int shape, float height)
		{
			return shape != 0 ? (int)(height / 2) : 0;
		}

		/// <summary>
		/// Measures the texts written left and right of the task's bars in the view into
		/// LeftBarTextLength and RightBarTextLength (with the gap to the bar). Done again only when
		/// a length is unknown (-1) or 'force' is set. The view is found by name when not given.
		/// </summary>
		public void ComputeBarTextLength(MPPFile file, Graphics g, SizeF size, int dateFormat, string viewName, bool force, Lang lang, Point zoom, ViewData view)
		{
			if (!force && LeftBarTextLength >= 0 && RightBarTextLength >= 0)
				return;
			if (view == null && file != null && viewName != null)
				file.Views.TryGetValue(viewName, out view);
			int left = 0, right = 0;
			using (Font font = BarFont(BarTextStyle(view), view, size.Height))
			{
				foreach (GanttBarStyle s in BarStylesFor(view))
				{
					string l = BarText(s.LeftText, dateFormat, lang), r = BarText(s.RightText, dateFormat, lang);
					if (l.Length > 0)
						left = Math.Max(left, (int)Math.Ceiling(g.MeasureString(l, font).Width) + ShapeHalf(s.StartShape, size.Height) + 2);
					if (r.Length > 0)
						right = Math.Max(right, (int)Math.Ceiling(g.MeasureString(r, font).Width) + ShapeHalf(s.EndShape != 0 ? s.EndShape : s.StartShape, size.Height) + 2);
				}
			}
			LeftBarTextLength = left;
			RightBarTextLength = right;
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Draws the task's bars of row 'row' by the view's bar styles, with their texts. size.Width is
		/// the number of pixels per day and size.Height the bar height; offset is where the chart puts
		/// the day Metrics.Start days before the task's start, at the top of the bar. Records the
		/// bar's extent (DrawOffset, DrawStart, DrawFinish, DrawHeight) and the text widths.
		/// </summary>
		public void DrawBar(Graphics g, MPPFile file, bool isPrinting, ViewData view, SizeF size, Point offset, int dateFormat, int row, bool showDeadline, float unitSize, bool visible)
		{
			EnsureLinkInfo(file, view);
			if (!visible || IsNull)
				return;
			ArrayList styles = BarStylesFor(view);
			GanttBarStyle main = MainStyle(styles);
			bool round = RoundsBars(view);
			float h = size.Height;
			int y = offset.Y;
			int minX = int.MaxValue, maxX = int.MinValue, textMinX = int.MaxValue, textMaxX = int.MinValue;
			TextStyle textStyle = BarTextStyle(view);
			Lang lang = file != null ? file.Lang : null;
			SmoothingMode oldMode = g.SmoothingMode;
			using (Font font = BarFont(textStyle, view, h))
			using (Brush textBrush = new SolidBrush(textStyle.CellColor))
			{
				foreach (GanttBarStyle s in styles)
				{
					if (s.Row != row)
						continue;
					DateTime from = BarDate(s.From), to = BarDate(s.To);
					if (round)
					{
						if (from == to)
							from = to = RoundPoint(from);
						else
						{
							from = RoundDown(from);
							to = RoundUp(to);
						}
					}
					int x1 = XOf(from, offset.X, size.Width), x2 = XOf(to, offset.X, size.Width);
					int startHalf = ShapeHalf(s.StartShape, h), endHalf = ShapeHalf(s.EndShape, h);
					bool drawn = false;
					if (s.MiddleShape != GanttBarStyle.BarShape.None && from < to)
					{
						RectangleF r = new RectangleF(x1, y, Math.Max(1, x2 - x1), h);
						if (s.MiddleShape == GanttBarStyle.BarShape.Thin)
							r = new RectangleF(x1, y + h / 3, r.Width, Math.Max(1, h / 3));
						else if (s.MiddleShape == GanttBarStyle.BarShape.ThinTop)
							r = new RectangleF(x1, y, r.Width, Math.Max(1, h / 3));
						Color fore = DrawShape.ScreenGantt.GetColor(s.MiddleColor), back = Color.White;
						using (Brush b = DrawShape.ScreenGantt.GetHatchBrush(s.MiddlePattern, ref fore, ref back))
							g.FillRectangle(b, r);
						minX = Math.Min(minX, x1);
						maxX = Math.Max(maxX, x1 + (int)r.Width);
						drawn = true;
					}
					if (s.StartShape != 0)
					{
						DrawShape.ScreenGantt.PStartEnd(g, s.StartShape, s.StartColor, 0, x1, y, (int)h);
						minX = Math.Min(minX, x1 - startHalf);
						maxX = Math.Max(maxX, x1 + startHalf);
						drawn = true;
					}
					if (s.EndShape != 0)
					{
						DrawShape.ScreenGantt.PStartEnd(g, s.EndShape, s.EndColor, 0, x2, y, (int)h);
						minX = Math.Min(minX, x2 - endHalf);
						maxX = Math.Max(maxX, x2 + endHalf);
						drawn = true;
					}
					if (!drawn)
						continue;
					// Side texts sit 2 pixels off the bar and its end shapes.
					int leftEdge = Math.Min(x1, x1 - startHalf) - 2;
					int rightEdge = Math.Max(Math.Max(x2, x2 + endHalf), x1 + startHalf) + 2;
					string text = BarText(s.LeftText, dateFormat, lang);
					if (text.Length > 0)
					{
						SizeF ts = g.MeasureString(text, font);
						g.DrawString(text, font, textBrush, leftEdge - ts.Width, y + (h - ts.Height) / 2);
						textMinX = Math.Min(textMinX, leftEdge - (int)Math.Ceiling(ts.Width));
					}
					text = BarText(s.RightText, dateFormat, lang);
					if (text.Length > 0)
					{
						SizeF ts = g.MeasureString(text, font);
						g.DrawString(text, font, textBrush, rightEdge, y + (h - ts.Height) / 2);
						textMaxX = Math.Max(textMaxX, rightEdge + (int)Math.Ceiling(ts.Width));
					}
					text = BarText(s.InsideText, dateFormat, lang);
					if (text.Length > 0)
					{
						SizeF ts = g.MeasureString(text, font);
						g.DrawString(text, font, textBrush, (x1 + x2 - ts.Width) / 2, y + (h - ts.Height) / 2);
					}
					text = BarText(s.TopText, dateFormat, lang);
					if (text.Length > 0)
					{
						SizeF ts = g.MeasureString(text, font);
						g.DrawString(text, font, textBrush, (x1 + x2 - ts.Width) / 2, y - ts.Height);
					}
					text = BarText(s.BottomText, dateFormat, lang);
					if (text.Length > 0)
					{
						SizeF ts = g.MeasureString(text, font);
						g.DrawString(text, font, textBrush, (x1 + x2 - ts.Width) / 2, y + h);
					}
				}
			}
			// A deadline is marked with a green arrow pointing down at its date, in the main bar's row.
			if (showDeadline && main != null && main.Row == row && Deadline != null && !Deadline.IsNull)
			{
				int xd = XOf(round ? RoundUp(Deadline.Date) : Deadline.Date, offset.X, size.Width);
				DrawShape.ScreenGantt.PStartEnd(g, 9, 9, 0, xd, y, (int)h);
			}
			g.SmoothingMode = oldMode;
			if (minX == int.MaxValue)
				return;
			DrawOffset = offset;
			DrawStart = minX - offset.X;
			DrawFinish = maxX - offset.X;
			DrawHeight = (int)Math.Ceiling(h);
			LeftBarTextLength = textMinX == int.MaxValue ? 0 : Math.Max(0, minX - textMinX);
			RightBarTextLength = textMaxX == int.MinValue ? 0 : Math.Max(0, textMaxX - maxX);
		}

		/// <summary>The x of a date, given the x of the day Metrics.Start days before the task's start.</summary>
		private int XOf(DateTime d, int originX, float pixelsPerDay)
		{
			return originX + (int)Math.Round(((d - Start.Date).TotalDays + Metrics.Start) * pixelsPerDay);
		}

		/// <summary>
		/// How far the task's bars and texts reach, at 100%, from the project's start: Width the
		/// leftmost and Height the rightmost reach, in whole units of unitSize pixels (rounded outwards).
		/// size.Width is the number of pixels per day.
		/// </summary>
		public Size GetMinMax(Graphics g, MPPFile file, string viewName, SizeF size, int dateFormat, Lang lang, int unitSize)
		{
			if (IsNull || unitSize <= 0)
				return new Size(0, 0);
			ViewData view = null;
			if (file != null && viewName != null)
				file.Views.TryGetValue(viewName, out view);
			ComputeBarTextLength(file, g, size, dateFormat, viewName, true, lang, new Point(100, 100), view);
			DateTime projectStart = file.ProjectHeader.StartDate;
			double from = double.MaxValue, to = double.MinValue;
			foreach (GanttBarStyle s in BarStylesFor(view))
			{
				from = Math.Min(from, (BarDate(s.From) - projectStart).TotalDays * size.Width - ShapeHalf(s.StartShape, size.Height));
				to = Math.Max(to, (BarDate(s.To) - projectStart).TotalDays * size.Width + ShapeHalf(s.EndShape != 0 ? s.EndShape : s.StartShape, size.Height));
			}
			if (from == double.MaxValue)
				return new Size(0, 0);
			from -= LeftBarTextLength;
			to += RightBarTextLength;
			return new Size((int)Math.Floor(from / unitSize), (int)Math.Ceiling(to / unitSize));
		}

		/// <summary>
		/// The point where progress lines meet the start of the task's bar, when row 'row' holds the
		/// bar: at the x of 'offset' (the chart's x of ProgressLineStart's date and metric, moved as
		/// the bar is when bars are rounded to whole days), halfway down the bar.
		/// </summary>
		public bool GetTaskStartPoint(MPPFile file, ViewData view, float step, Point offset, int row, float unitStep, ref Point middle)
		{
			return ProgressPoint(view, step, offset, row, false, ref middle);
		}

		/// <summary>The point where progress lines meet the task's progress point (see GetTaskStartPoint).</summary>
		public bool GetTaskFinishPoint(MPPFile file, ViewData view, float step, Point offset, int row, float unitStep, ref Point middle)
		{
			return ProgressPoint(view, step, offset, row, true, ref middle);
		}

		private bool ProgressPoint(ViewData view, float step, Point offset, int row, bool progress, ref Point middle)
		{
			GanttBarStyle main = MainStyle(BarStylesFor(view));
			if (main == null || main.Row != row)
				return false;
			int x = offset.X;
			bool actual = view.ProgressLines == null || view.ProgressLines.ProgressLinesRelationTo.Value == ProgressLinesRelationTo.ValueEnum.ActualPlan;
			if (actual && RoundsBars(view))
			{
				// The same rounding as the drawn bar: a bar's start and the end of its progress.
				DateTime d = progress ? BarDate(GanttBarStyle.BarDate.CompleteThrough) : Start.Date;
				DateTime r = Milestone.Bool ? RoundPoint(d) : progress && PercentComplete.Percent > 0 ? RoundUp(d) : RoundDown(d);
				x += (int)Math.Round((r - d).TotalDays * step);
			}
			int h = view.GLayout != null ? view.GLayout.BarHeight : 12;
			middle = new Point(x, offset.Y + h / 2);
			return true;
		}

		#endregion
	}
}
