/*
 * Paints and prints a task schedule as horizontal bars against a timescale. The bars come with row
 * gridlines, bar-row separators, dependency links between tasks, free drawings and progress lines.
 * AllTasks and the parallel mCollapsed array drive every pass: an entry whose Level is not zero is
 * hidden, and Index holds each shown row's position, which Expand and Collapse renumber. Every
 * layer walks the same row layout, in which a task takes as many sub-rows as its style or the
 * view's bar and text rows require. Draw and both Print methods call the layers in a fixed
 * back-to-front order, and the paged Print keeps its place in the mPrint fields between calls.
 */
namespace Velvario.HPV_Solo.Screens.Gantt_Chart
{
    using System;
    using System.Drawing;
    using System.Collections;
	using System.Windows.Forms;
	using Velvario.HPV_Solo.Screens.Common;
    using Utils;
	using Velvario.HPV7.Mpp;
	using HPV_Solo;

    /// <summary>
    /// Holds the layout state for one chart pane. The task list, view, file and panel are handed in
    /// by the caller and stay shared with it, and only the mCollapsed table is built here.
    /// </summary>
    public class Gantt : IDisposable
	{
        /// <summary>
        /// Host tab. Only its IsLower flag is read, in the constructor, to choose which of the
        /// view's two timescales this chart draws against.
        /// </summary>
        private ScreenControl Screen;

        /// <summary>
        /// Source of the units, counts and sizes used by every date-to-pixel conversion. The
        /// constructor and every Draw write its MinSize.
        /// </summary>
        public Timescale mTimescale = null;

		/// <summary>
		/// Background and vertical-line painter built for the screen. Draw uses it, and so do both
		/// Print overloads.
		/// </summary>
		public DrawBackground mDrawBack = null;
        /// <summary>
        /// Grid shown beside the chart. DrawGanttRows and DrawBarRows read its TRowEmpty height for
        /// the filler rows below the last task, and they dereference it without a check, so it must
        /// be assigned before the first paint.
        /// </summary>
        public GridControl linkedGrid;
        
        /// <summary>
        /// Date at the left edge of the screen view. Every on-screen x position is the number of
        /// days after it multiplied by the step.
        /// </summary>
        public DateTime mDate;
		public DateTime mStart;

		private int mStartTask;
		private int mFinishTask;
        public int mPrintStartTask;
        public int mPrintFinishTask;

        /// <summary>
        /// Date range of the paged printout. The second Print overload sets both ends when a new
        /// vertical band starts.
        /// </summary>
        public DateTime mPrintStart;
        public DateTime mPrintFinish;
		/// <summary>
		/// Left date of the next printed page. It moves forward by the page's unit count after each
		/// page.
		/// </summary>
		public DateTime mPrintDate;

		/// <summary>
		/// Header built for paged printing. While it is null, the paged Print rebuilds its range
		/// and header on the next call.
		/// </summary>
		private DrawHeader mPrintHead = null;
		private DrawBackground mPrintBack = null;

		private string ViewName;

        /// <summary>
        /// Tasks in display order, one per mCollapsed entry. DrawLinks2 and
        /// NumberOfRowsForRowChanged refuse to work when the two lengths differ.
        /// </summary>
        public System.Collections.ArrayList AllTasks;

		public PanelDB panelTasks;

		/// <summary>
		/// Top shown row for screen painting. The draw passes compare it with Collaps.Index, and
		/// RowIndexForYPosition uses it as the array position where its scan starts.
		/// </summary>
		public int vScroll;
		public int hScroll;

		public bool OnlyDrawHighlight = false;

        /// <summary>
        /// Number of entries with Level zero. It starts at AllTasks.Count, one less when the
        /// summary row is hidden, and Expand and Collapse recount it.
        /// </summary>
        public int mVisibleCount;
        /// <summary>
        /// Row count left by the latest row pass. In Draw the last pass to set it is DrawBarRows,
        /// which counts task rows only.
        /// </summary>
        public int mVisNow;

        private MPPFile mFile;
        private ViewData mView;
        /// <summary>
        /// Set to 1 when the project summary task is hidden, otherwise 0. Expand and Collapse add
        /// it to their index and begin renumbering from it, so the hidden summary entry keeps its
        /// Index of -1.
        /// </summary>
        private int mDStart;
        /// <summary>
        /// One entry per task in AllTasks, at the same position.
        /// </summary>
        public Collaps[] mCollapsed;

        public int HighlightOld = -1;
        /// <summary>
        /// Position in AllTasks of the highlighted task, not a shown-row number. DrawTasks fills
        /// that task's whole row band when the application's ShowHighlight setting is on, and -1
        /// highlights nothing.
        /// </summary>
        public int Highlight = -1;

        /// <summary>
        /// startTask of the last paged Print call. A different value starts a new vertical band and
        /// resets the date range and header.
        /// </summary>
        public int mPrevLine = -1;

		/// <summary>
		/// Per-task record that DrawLinks2 fills in its first pass and reads in its second.
		/// IndexInScreen is the shown row counted from the top row, -1 for tasks before it. Y is
		/// the link sub-row's vertical offset from the drawing origin.
		/// </summary>
		public class LinksStructure
		{
			public Task mTask;
			public int IndexInScreen;
			public int Y;
		}

		/// <summary>
		/// Level 0 means shown. Each Collapse over a task adds 1 and each Expand subtracts 1, so
		/// nested collapses need the same number of expands. Index is the shown-row number, and a
		/// hidden entry repeats the number of the shown row before it.
		/// </summary>
		public struct Collaps
		{
			public int Level;
			public int Index;
		}

        /// <summary>
        /// конструктор.
        /// </summary>
        /// <param name="_Screen">Указатель на вкладку, в которой отображается диаграмма Ганта</param>
        /// <param name="View">Управляющая информация</param>
        /// <param name="panelTasks">Указатель на компонент, в котором выводятся задачи</param>
        /// <param name="AllTasks">Список всех задач</param>
        public Gantt(MPPFile File, ViewData View, PanelDB panelTasks, System.Collections.ArrayList AllTasks, ScreenControl _Screen)
        {
            // Only the constructor reads the host tab, for its IsLower flag.
            Screen = _Screen;
            int iHop = 0;
            mView = View;
            mFile = File;
            this.panelTasks = panelTasks;

            this.AllTasks = AllTasks;

            // The screen's left date starts at the project start.
            mDate = mFile.ProjectHeader.StartDate;
            mStart = mFile.ProjectHeader.StartDate;
            mVisibleCount = AllTasks.Count;
            this.mCollapsed = new Collaps[mVisibleCount];
            // When the first task is the project summary (UniqueID 0) and the project does not
            // show it, iHop becomes -1. That entry then gets Index -1 and Level -1, so every pass
            // skips it. The remaining tasks number from 0, for example four tasks give Index -1,
            // 0, 1, 2 and mVisibleCount 3.
            if (AllTasks.Count > 0 && ((Task)AllTasks[0]).UniqueID == 0 && mFile.ProjectHeader.ShowProjectSummaryTask == false)
            {
                iHop = -1;
                mDStart = 1;
            }
            // Every task starts shown, with Index equal to its position shifted by iHop.
            for (int ii = 0; ii < this.mCollapsed.Length; ii++)
            {
                this.mCollapsed[ii] = new Collaps();
                this.mCollapsed[ii].Level = 0;
                this.mCollapsed[ii].Index = ii + iHop;
            }

            mVisibleCount += iHop;
            // The length check keeps an empty task list from touching entry 0. Without a hidden
            // summary, iHop is 0 and Level stays 0.
            if (this.mCollapsed.Length > 0)
                this.mCollapsed[0].Level += iHop;

            // A lower pane in a split window draws against the view's lower timescale, and an
            // upper or single pane against the main one.
            if (Screen.IsLower)
                mTimescale = mView.LowerTimescale;
            else
                mTimescale = mView.Timescale;

            mTimescale.MinSize = Timescale.GANTT_DEFAULT_SIZE;

            mDrawBack = new DrawBackground(mView, this.mTimescale, mDate, mFile.ProjectHeader.StartDate, mFile.ProjectHeader.FinishDate, mFile.DatePattern, panelTasks, -1);

            // The screen and print task ranges start out covering every task.
            mStartTask = 0;
            mFinishTask = AllTasks.Count;

            mPrintStartTask = 0;
            mPrintFinishTask = AllTasks.Count;

            ViewName = mView.Name;
        }

        private string Name = "Gantt class";
 
        /// <summary>
        /// отрисовка диаграммы. 
        /// </summary>
        /// <param name="g">канва</param>
        /// <param name="Height">ВысотаВидимости</param>
        public void Draw(Graphics g, int Height)
        {
            // A disposed view leaves nothing to paint, so the call returns before clearing the
            // canvas.
            if (mView.IsDisposed())
                return;

            try
            {
                // StartOfThis is passed as the zoom, 100 percent on both axes. The empty Zoom
                // point is passed as the origin for drawings and links, so on screen everything is
                // drawn from the panel's top-left corner.
                Point StartOfThis = new Point(100, 100);
                Point Zoom = new Point();
                mDrawBack.mClear = false;
                g.Clear(Color.White);

                // MinSize goes back to the default on every paint. It is raised to the usage size
                // only when a split window pairs a Gantt view with a task usage or resource usage
                // view, in either pane.
                mTimescale.MinSize = Timescale.GANTT_DEFAULT_SIZE;

                if (Global.app.IsWindowSplit)
                {
                    ScreenTypes upperType = Global.app.upperView.View.ScreenType, lowerType = Global.app.lowerView.View.ScreenType;
                    if ((upperType == ScreenTypes.Gantt && (lowerType == ScreenTypes.TaskUsage || lowerType == ScreenTypes.ResourceUsage))
                        || (lowerType == ScreenTypes.Gantt && (upperType == ScreenTypes.TaskUsage || upperType == ScreenTypes.ResourceUsage)))
                        mTimescale.MinSize = Timescale.USAGE_DEFAULT_SIZE;
                }

                // Layers go back to front: row gridlines, shading when it belongs behind bars,
                // vertical lines, drawings with ZOrder 0, bars, shading when it belongs in front,
                // bar-row separators, links, drawings with ZOrder 1, and then progress lines. The
                // row height for every layer is the larger of the view's minimum row height and
                // bar height.
                this.DrawGanttRows(g, new Point(0, 0), this.vScroll, this.mDate,
                    this.Highlight,
                    StartOfThis,
                    Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight), false,
                    this.panelTasks.Size);

                if (this.mTimescale.Draw == TimescaleDraw.BackTasks)
                {
                    this.mDrawBack.DrawBack(g, true, this.panelTasks.Size);
                }
                this.mDrawBack.DrawLines(g, true, this.panelTasks.Size);

                if (this.mView.GLayout.ShowDrawings)
                {
                    DrawDrawings(g, Zoom, this.panelTasks.Size, StartOfThis, this.mDate, this.vScroll, 0);
                }

                // DrawTasks clears each task's DrawStart, DrawFinish and DrawOffset before drawing
                // bars. The ZOrder 1 drawings run after it and the ZOrder 0 drawings before it, so
                // the two groups can see different values for tasks they are attached to.
                this.DrawTasks(g, new Point(0, 0), this.vScroll, this.mDate,
                    this.Highlight,
                    StartOfThis,
                    Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight), false,
                    this.panelTasks.Size);

                if (this.mTimescale.Draw == TimescaleDraw.FrontTasks)
                {
                    this.mDrawBack.DrawBack(g, true, this.panelTasks.Size);
                }

                DrawBarRows(g, new Point(0, 0), this.vScroll, this.mDate,
                    Highlight,
                    StartOfThis,
                    Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight), false,
                    this.panelTasks.Size);

                // Height, the visible height passed by the caller, is used only here, to limit
                // which link ends count as on screen.
                if (this.mView.GLayout.LinkType != LinkTypeEnum.None)
                    DrawLinks2(g, Zoom, this.vScroll, Height, this.mDate, StartOfThis, Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight));

                if (this.mView.GLayout.ShowDrawings)
                {
                    DrawDrawings(g, new Point(0, 0), this.panelTasks.Size, StartOfThis, this.mDate, this.vScroll, 1);
                }

                // Reference marks for the progress-line dates are drawn first, then the lines
                // through the tasks.
                if (this.mView.ProgressLines != null)
				{
                    this.mDrawBack.DrawProgressLinesReferences(g, this.panelTasks.Size, this.mView.ProgressLines.ProgressLineDates);

                    this.DrawProgressLines(g, new Point(0, 0), this.vScroll, this.mDate, StartOfThis, Math.Max(mView.MinRowHeight, mView.GLayout.BarHeight), this.panelTasks.Size);
				}

                this.OnlyDrawHighlight = false;
            }
            catch (Exception ex)
            {
                // Any failure is reported through ErrorHandler under this class's name, and
                // whatever was painted before it stays on the canvas.
                ErrorHandler.ShowError(Name, "Draw", ex);
            }
        }

        /// <summary>
        /// Prints one rectangular piece of the chart at a given zoom percentage: the timescale
        /// header first, then the body below it, clipped to that body. It returns true when no bar
        /// or bar text reaches the printed body.
        /// </summary>
        public bool Print(Graphics g, Point startPoint, Size size, Point Zoom, DateTime start, int startTask)
        {
            this.mDrawBack.mClear = false;

            // The header height is the active view's timescale height scaled by Zoom.Y. For
            // example, a height of 40 at 50 percent gives 20.
            this.mPrintHead = new DrawHeader(mView, this.mTimescale,
                start, this.mFile.ProjectHeader.StartDate, this.mFile.ProjectHeader.FinishDate,
                this.mFile.DatePattern, null, (int)((float)(Global.app.activeView.View.Timescale.Height * Zoom.Y) / 100f));
            // The last argument is 34 * Zoom.Y / 100 / 2, so 17 at 100 percent.
            this.mPrintHead.Print(g, startPoint, start, Zoom.X, Zoom.Y, (int)((float)(34 * Zoom.Y) / 100f / 2f));

            // The body is moved down and shortened by the scaled header height, so header and body
            // do not overlap inside the given area.
            startPoint.Offset(0, (int)((float)(Global.app.activeView.View.Timescale.Height * Zoom.Y) / 100f));
            size.Height -= (int)((float)(Global.app.activeView.View.Timescale.Height * Zoom.Y) / 100f);

            bool IsBlank;

            // The caller's clip is saved here and put back at the end, so later printing on the
            // same page is not confined to this body.
            Region r = g.Clip;
            g.SetClip(new Rectangle(startPoint, size));

            // The row height is scaled by Zoom.Y, so a 20-pixel row at 75 percent becomes 15.
            // Highlight -1 keeps row highlighting out of print.
            this.DrawGanttRows(g, startPoint, startTask, start, -1, Zoom, (int)((float)(Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight) * Zoom.Y) / 100f), true, size);

            if (this.mTimescale.Draw == TimescaleDraw.BackTasks)
            {
                this.mDrawBack.PrintBack(g, startPoint, start, Zoom.X, size);
            }
            this.mDrawBack.PrintLines(g, startPoint, start, Zoom.X, size);

            if (mView.GLayout.ShowDrawings)
            {
                DrawDrawings(g, startPoint, size, Zoom, start, startTask, 0);
            }

            // Only this DrawTasks call reports IsBlank, and its value becomes the method's result.
            this.DrawTasks(g, startPoint, startTask, start, -1, Zoom, (int)((float)(Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight) * Zoom.Y) / 100f), true, size, out IsBlank);

            if (this.mTimescale.Draw == TimescaleDraw.FrontTasks)
            {
                this.mDrawBack.PrintBack(g, startPoint, start, Zoom.X, size);
            }

            this.DrawBarRows(g, startPoint, startTask, start, -1, Zoom, (int)((float)(Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight) * Zoom.Y) / 100f), true, size);

            if (this.mView.GLayout.LinkType != LinkTypeEnum.None)
                DrawLinks2(g, startPoint, startTask, size.Height, start, Zoom, (int)((float)(Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight) * Zoom.Y) / 100f));

            if (this.mView.GLayout.ShowDrawings)
            {
                DrawDrawings(g, startPoint, size, Zoom, start, startTask, 1);
            }

            if (this.mView.ProgressLines != null)
            {
                this.mDrawBack.PrintProgressLinesReferences(g, startPoint, start, Zoom.X, size, this.mView.ProgressLines.ProgressLineDates);

                this.DrawProgressLines(g, startPoint, startTask, start, Zoom, (int)((float)(Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight) * Zoom.Y) / 100f), size);
            }

            g.SetClip(r, System.Drawing.Drawing2D.CombineMode.Replace);

            return IsBlank;
        }

        /// <summary>
        /// Печать диаграммы. Level 1
        /// </summary>
        /// <param name="g">Канва</param>
        /// <param name="startPoint">Откуда рисовать</param>
        /// <param name="startTask">Начальная задача</param>
        /// <param name="tasksCount">Число задач</param>
        /// <param name="pWidth">Ширина вывода</param>
        /// <param name="pHeight">Высота вывода</param>
        /// <param name="DateFrom">Начальная дата вывода</param>
        /// <param name="DateTo">Конечная дата вывода</param>
        /// <param name="Zoom">Зум</param>
        /// <returns>Пуст ли вывод</returns>
        public bool Print(Graphics g, Point startPoint, int startTask, int tasksCount, int pWidth, int pHeight, DateTime DateFrom, DateTime DateTo, Point Zoom, int HeaderHeight100Percent)
        {
            try
            {
                // Zoom.X below 10 is raised to 10, the same value the width-fitting search below
                // starts from.
                if (Zoom.X < 10)
                    Zoom.X = 10;

                if (mFile == null)
                    throw new Exception ("no file");

                if (mTimescale == null)
                    throw new Exception ("no timescale");

                // A negative start row is treated as the first row.
                if (startTask < 0)
                    startTask = 0;
                
                // ScaleHeight is the header height scaled by Zoom.Y. PageHeight subtracts the
                // unscaled header height from the page height.
                int ScaleHeight = (int)((float)(HeaderHeight100Percent * Zoom.Y) / 100);
                int PageHeight = pHeight - HeaderHeight100Percent;
                 
					// The range, header and background are rebuilt only for a new startTask or
					// when no header exists yet. Later calls with the same startTask carry on
					// across the width from mPrintDate, one page per call.
					if (this.mPrevLine != startTask || this.mPrintHead == null)
					{
						this.mPrevLine = startTask;
						
						Size sizePrint;
						// Both dates left at DateTime.MinValue means no range was given, so the
						// range is taken from the tasks' extents.
						if (DateFrom.Ticks == DateTime.MinValue.Ticks && DateTo.Ticks == DateTime.MinValue.Ticks)
						{
							// Width comes back at most -1 and Height at least 1, both counted in
							// blocks of bottom-tier units.
							sizePrint = GetPrintStartFinish(g);
							// The start is first snapped from the project start. The finish is
							// that snapped start plus Height blocks, snapped to a block end, and
							// only then is the start moved by Width blocks, which is earlier. With
							// Count 1, Width -2 and Height 30, printing starts two units before
							// the project start and ends thirty units after it.
							this.mPrintStart = GanttUnit.SetStartCount(
								mFile.ProjectHeader.StartDate,
								mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart,
								mTimescale.BottomTier.Count);
							this.mPrintFinish = GanttUnit.AddUnit(
								this.mPrintStart, mTimescale.BottomTier.Units,
								mTimescale.BottomTier.Count * sizePrint.Height);
							this.mPrintFinish = GanttUnit.SetFinishCount(
								this.mPrintStart, this.mPrintFinish,
								mTimescale.BottomTier.Units,
								mTimescale.BottomYearStartMonth, mTimescale.WeekStart,
								mTimescale.BottomTier.Count);
							this.mPrintStart = GanttUnit.AddUnit(
								this.mPrintStart, mTimescale.BottomTier.Units,
								mTimescale.BottomTier.Count * sizePrint.Width);
							this.mPrintDate = this.mPrintStart;
						}
						else
						{
							// An explicit range is snapped the same way, with DateTo as the
							// finish.
							this.mPrintStart = GanttUnit.SetStartCount(DateFrom,
								mTimescale.BottomTier.Units,
								mTimescale.BottomYearStartMonth, mTimescale.WeekStart,
								mTimescale.BottomTier.Count);
							this.mPrintFinish = GanttUnit.SetFinishCount(
								this.mPrintStart, DateTo,
								mTimescale.BottomTier.Units,
								mTimescale.BottomYearStartMonth, mTimescale.WeekStart,
								mTimescale.BottomTier.Count);
                            this.mPrintDate = this.mPrintStart;
						}
						// The header takes the scaled ScaleHeight and the background the page body
						// height. Both start at the new print start.
						this.mPrintHead = new DrawHeader(mView, mTimescale,
							this.mPrintStart, mFile.ProjectHeader.StartDate, mFile.ProjectHeader.FinishDate,
							mFile.DatePattern, null, ScaleHeight);
						this.mPrintBack = new DrawBackground(mView, mTimescale,
							this.mPrintStart, mFile.ProjectHeader.StartDate, mFile.ProjectHeader.FinishDate,
							mFile.DatePattern, null, PageHeight);
					}

                    // mPrintDate goes through GanttUnit.SetStart with the bottom-tier units and
                    // the project's week start day before each page, so the page begins at the
                    // value it returns.
                    this.mPrintDate = GanttUnit.SetStart(this.mPrintDate,
                        mTimescale.BottomTier.Units, 0,
                        mFile.ProjectHeader.WeekStartDay);

                    int mUnitSize;
                    // Pixel width of one bottom-tier unit at Zoom.X. A value of zero or less
                    // throws, and the catch below turns that into a false result.
                    mUnitSize = GanttUnit.GetUnitSize(
                        mTimescale,
                        mFile.DatePattern, Zoom.X);
                    if (mUnitSize <= 0)
                        throw new Exception("Gantt.Print: mUnitSize is <=0 (Zoom.X=" + Zoom.X + ")");

                    // Whole units that fit across the page. For example, 800 pixels at 30 per unit
                    // gives 26 units, 780 pixels wide.
                    int fittingCount = pWidth / mUnitSize;

                    // A unit wider than the page fits nothing, and the call returns true without
                    // printing anything.
                    if (fittingCount <= 0)
                    {
                        return true;
                    }

                    // When a full page would run past mPrintFinish, the last page takes only the
                    // remaining units, at least one. Zoom.X is then searched upward from 10 in
                    // steps of 1, stopping at 1001, until that many units reach pWidth. The step
                    // back afterwards keeps the last tested zoom whose width stayed below pWidth.
                    // For example, three units left on a 600-pixel page stretch to just under 600
                    // pixels.
                    if (GanttUnit.AddUnit(this.mPrintDate,
                        mTimescale.BottomTier.Units,
                        mTimescale.BottomTier.Count * fittingCount) > this.mPrintFinish)
                    {
                        fittingCount = GanttUnit.UnitsDifCount(this.mPrintDate, this.mPrintFinish,
                            mTimescale.BottomTier.Units,
                            mTimescale.BottomTier.Count);
                        if (fittingCount <= 0)
                            fittingCount = 1;
                        Zoom.X = 9;
                        do
                        {
                            Zoom.X++;

                            mUnitSize = GanttUnit.GetUnitSize(
                                mTimescale,
                                mFile.DatePattern, Zoom.X);
                        }
                        while (mUnitSize * fittingCount < pWidth && Zoom.X < 1001);
                        Zoom.X--;

                        mUnitSize = GanttUnit.GetUnitSize(
                            mTimescale,
                            mFile.DatePattern, Zoom.X);
                    }

                    int mWidth = mUnitSize * fittingCount;

                    // A width over the page throws, and the catch turns it into a false result.
                    if (mWidth > pWidth)
                        throw new Exception ("Gantt.Print: mWidth > pWidth");

                    RectangleF savedClipArea = g.ClipBounds;
                    Size size = new Size(mWidth, PageHeight);

                    // The header is clipped to the page width and its scaled height.
                    RectangleF clipHeaderArea = new RectangleF(startPoint.X, startPoint.Y, mWidth, ScaleHeight);
                    g.SetClip(clipHeaderArea);
                    if (this.mPrintHead == null)
                    {
                        throw new Exception("mPrintHead is null");
                    }
                    this.mPrintHead.Print(g, startPoint, this.mPrintDate, Zoom.X, Zoom.Y, ScaleHeight / 2);

                    // The body starts right under the scaled header and is clipped to the fitted
                    // width and PageHeight.
                    Point point = new Point(startPoint.X, startPoint.Y + ScaleHeight);
                    RectangleF clipBodyArea = new RectangleF(point.X, point.Y, mWidth, PageHeight);

                    g.SetClip(clipBodyArea);

                    // This page draws the shading, vertical lines, bars and links. It draws no row
                    // gridlines, bar-row separators, drawings or progress lines.
                    if (mTimescale.Draw == TimescaleDraw.BackTasks)
                    {
                        this.mDrawBack.PrintBack(g, point, this.mPrintDate, Zoom.X, size);
                    }

                    this.mDrawBack.PrintLines(g, point, this.mPrintDate, Zoom.X, size);

                    // The row height here uses integer arithmetic, so 18 at 75 percent gives 13.
                    this.DrawTasks(g, point, startTask, this.mPrintDate, -1, Zoom,
                        Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight) * Zoom.Y / 100,
                        false,
                        new Size(mWidth, PageHeight));

                    if (this.mTimescale.Draw == TimescaleDraw.FrontTasks)
                    {
                        this.mDrawBack.PrintBack(g, point, this.mPrintDate, Zoom.X, size);
                    }

                    if (mView.GLayout.LinkType != LinkTypeEnum.None)
                        DrawLinks2(g, point, startTask, PageHeight, this.mPrintDate, Zoom, Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight) * Zoom.Y / 100);

                    g.SetClip(savedClipArea);

                    // mPrintDate moves past the units just printed, so the next call with the same
                    // startTask prints the next page across.
                    this.mPrintDate = GanttUnit.AddUnit(this.mPrintDate,
                        mTimescale.BottomTier.Units,
                        mTimescale.BottomTier.Count * fittingCount);
                    // Returns true while mPrintDate is still before mPrintFinish, which tells the
                    // caller that another page across remains. The page that reaches the finish
                    // returns false.
                    return this.mPrintDate.Ticks < this.mPrintFinish.Ticks &&
                        0 <= GanttUnit.UnitsDifCount(this.mPrintDate, this.mPrintFinish,
                        mTimescale.BottomTier.Units,
                        mTimescale.BottomTier.Count);

            }
            catch (Exception ex)
			{
                // Every error, including the checks thrown above, is reported and ends with a
                // false result.
                ErrorHandler.ShowError("Gantt", "Print", ex);
			}
            return false;
        }

        /// <summary>
        /// Walks the shown tasks and asks each one for its extent, at 100 percent zoom, through
        /// Task.GetMinMax. It keeps the smallest Width and the largest Height. The seeds -1 and 1
        /// bound the result: Width never exceeds -1 and Height never drops below 1, even when no
        /// task is shown.
        /// </summary>
        private Size GetPrintStartFinish(Graphics g)
        {
            Size ret = new Size(-1, 1);

            Size r;

            int i = -1;

            // Step at 100 percent zoom. The flag tells GetStep whether the bottom and middle tiers
            // share units and count.
            float step = GanttUnit.GetStep(
                mTimescale, mFile.DatePattern,
                mTimescale.BottomTier.Units,
                mTimescale.Size,
                mTimescale.BottomTier.Count,
                this.mTimescale.BottomTier.Units == this.mTimescale.MiddleTier.Units && this.mTimescale.BottomTier.Count == this.mTimescale.MiddleTier.Count,
                100);

            foreach (Task xTask in this.AllTasks)
            {
                i++;
                // i keeps pace with the foreach so that mCollapsed is read at the same position as
                // the task.
                if (this.mCollapsed[i].Level != 0)
                    continue;

                // This uses the application's default date option directly, not the view's
                // DateFormatType.
                int showTaskDurations = Global.app.OptionsViewDate.Default;
                int mUnitSize = GanttUnit.GetUnitSize(
                    mTimescale, mFile.DatePattern, 100, false, 0);
                // The extent is measured for the active view's name and a cell one step wide and
                // one row tall.
                r = xTask.GetMinMax(
                    g, mFile,
                    Global.app.activeView.View.Name,
                    new SizeF(step, Math.Max(this.mView.MinRowHeight,
                        this.mView.GLayout.BarHeight)), showTaskDurations,
                    Global.lang, mUnitSize);

                ret.Width = Math.Min(ret.Width, r.Width);
                ret.Height = Math.Max(ret.Height, r.Height);
            }
            return ret;
        }
		
        /// <summary>
        /// Draws the horizontal gridline under each shown task row from mStartTask down, then draws
        /// filler lines at the empty-row height until the area is full. It returns the y just below
        /// the last task row laid out. Every SInterval-th row uses the secondary colour and style,
        /// so with SInterval 5 rows 5, 10 and 15 get it, counting on into the filler rows.
        /// </summary>
        private int DrawGanttRows(Graphics g, Point mPoint, int mStartTask, DateTime mSDate,
            int Highlight,
            Point Zoom, int mTaskHeight, bool isPrinting, Size AreaSize)
		{
            int mZoomX = Zoom.X;

			int index = -1;

			int mWidth;

			int visCount = 0;
			int lineCount = 0;

			float mStep;
			float mPosY = mPoint.Y;
            // A DateFormatType of 255 means the application's default date option is used.
            int mShowTaskDurations =
                mView.GLayout.DateFormatType == 255
                ?
                Global.app.OptionsViewDate.Default
                :
                mView.GLayout.DateFormatType;

            int mClientSizeWidth;
            int mClientSizeHeight;

            bool DrawGreenRect = true;

            mClientSizeWidth = AreaSize.Width;
            mClientSizeHeight = AreaSize.Height;

            Rectangle rDest = new Rectangle(mPoint, AreaSize);

            SolidBrush bkgr = new SolidBrush(XPTheme.SystemColors_CellBackground);

			// mStep is the number of pixels per day at this zoom. A bar's x is its offset in days
			// from mSDate multiplied by it.
			mStep = GanttUnit.GetStep(
                mTimescale, mFile.DatePattern,
				mTimescale.BottomTier.Units,
				mTimescale.Size,
				mTimescale.BottomTier.Count,
				mTimescale.BottomTier.Units == mTimescale.MiddleTier.Units &&
				mTimescale.BottomTier.Count == mTimescale.MiddleTier.Count,
                mZoomX);

            // A zero minimum row height is replaced by 18 and written back into the view, so later
            // passes and row lookups see 18 as well.
            if (this.mView.MinRowHeight == 0)
                this.mView.MinRowHeight = 18;

            Pen nextPen = new Pen(Color.Transparent);

            // Rows is the number of bar rows plus the text rows they carry. For example, two bar
            // rows with a top text row on the first and a bottom text row on the second give 4.
            int Rows = mView.BarRows;
            for (int ii = 0; ii < mView.BarRows; ii++)
                Rows += mView.TextTop[ii] + mView.TextBottom[ii];

            index = -1;
            foreach (Task xTask in AllTasks)
            {
                index++;
                /*Collapse*/if (mCollapsed[index].Level != 0)
                    continue;

                // mSI is the task's shown row relative to the top row. Rows above the scroll
                // position are skipped before any height is added.
                int mSI = mCollapsed[index].Index - mStartTask;
                if (mSI < 0)
                {
                    continue;
                }

                int iRow = 0;
                if (xTask.Styles.Contains (mView.Name))
                {
                    iRow = ((Format)(xTask.Styles[mView.Name])).Rows;
                }
                // A task's sub-row count is the larger of Rows and its style's Rows, or of Rows
                // and the table row height when the style gives 0 or the task has no style for
                // this view. For example, Rows 2 with a style of 3 gives 3.
                int iiRow = iRow == 0 ? Math.Max (Rows, mView.Table.RowHeight) : Math.Max (Rows, iRow);

                int NextI = 0;

                // Once the running y has passed the bottom of the area, no further task rows are
                // laid out.
                if (mPosY - mPoint.Y > mClientSizeHeight ) break;

                lineCount++;

                // Each pass adds one bar sub-row, plus any text row above or below it. NextI
                // counts the text rows used so far, so text rows count against iiRow too. With the
                // 4-row example, iH 0 adds a top text row and a bar row, iH 1 adds a bar row and a
                // bottom text row, and the loop stops at iH 2 with four heights added.
                for (int iH = 0; iH + NextI < iiRow; iH++)
                {
                    // Text rows are looked up only for sub-rows 0 to 3.
                    if (iH < 4 && mView.TextTop[iH] == 1)
                    {
                        mPosY += mTaskHeight;
                        NextI++;
                        if (iH + NextI >= iiRow)
                            break;
                    }
                    mPosY += mTaskHeight;
                    if (!xTask.IsNull)
                    {
                        // Sub-rows more than one row below the area end the walk for this task.
                        if (mPosY > mClientSizeHeight + mPoint.Y + mTaskHeight)
                            break;

                        // x is the distance in days from the left date, less the task's own
                        // Metrics.Start, times the step. A start 3 days in with Metrics.Start 0.5
                        // at 20 pixels per day lands at 50.
                        mWidth = (int)(((xTask.Start.Ticks - mSDate.Ticks) / (float)TimeSpan.TicksPerDay - xTask.Metrics.Start) * mStep);
                        mWidth += mPoint.X;

                        // The bar is centred vertically in its sub-row. A 20-pixel row with a
                        // 12-pixel bar at 100 percent puts the bar 4 pixels below the sub-row top.
                        Point startPoint = new Point (mWidth,
                            (int)(mPosY - mTaskHeight + (mTaskHeight - mView.GLayout.BarHeight * Zoom.Y / 100) / 2));

                        if (DrawGreenRect && !xTask.IsNull)
                        {
                            Rectangle rSrc = new Rectangle(
                                xTask.DrawStart + xTask.DrawOffset.X - xTask.LeftBarTextLength, startPoint.Y,
                                xTask.DrawFinish - xTask.DrawStart + xTask.LeftBarTextLength + xTask.RightBarTextLength, mTaskHeight);
                            if (rDest.IntersectsWith(rSrc))
                            {
                                DrawGreenRect = false;
                            }
                        }
                    }
                    if (iH < 4 && mView.TextBottom[iH] == 1)
                    {
                        mPosY += mTaskHeight;
                        NextI++;
                        if (iH + NextI >= iiRow)
                            break;
                    }
                }

                visCount++;

                // The secondary pen applies only when SInterval is positive, so 0 disables it.
                if (this.mView.GGridlines.GanttRows.SInterval > 0 && visCount % this.mView.GGridlines.GanttRows.SInterval == 0)
                    nextPen = DrawShape.ScreenGantt.GetPen(this.mView.GGridlines.GanttRows.SColor, this.mView.GGridlines.GanttRows.SType);
                else
                    nextPen = DrawShape.ScreenGantt.GetPen(this.mView.GGridlines.GanttRows.Color, this.mView.GGridlines.GanttRows.Type);

                // The line sits one pixel above the next row's top. Its ends are shifted by the
                // clip's x so it spans the clipped width.
                g.DrawLine(nextPen,
                            0 + g.ClipBounds.X,
                            (int)mPosY - 1,
                            mClientSizeWidth + g.ClipBounds.X,
                            (int)mPosY - 1);
            }

            // Filler lines continue below the last task at the grid's empty-row height until the
            // area is full.
            TRow trow = linkedGrid.TRowEmpty;
            for (float ff = mPosY; ff - mPoint.Y <= mClientSizeHeight; )
            {
                visCount++;

                // ff is advanced before drawing, so the first filler line lies one empty-row
                // height below the last task row, less one pixel.
                ff += trow.Height;

                if (this.mView.GGridlines.GanttRows.SInterval > 0 && visCount % this.mView.GGridlines.GanttRows.SInterval == 0)
                    nextPen = DrawShape.ScreenGantt.GetPen(this.mView.GGridlines.GanttRows.SColor, this.mView.GGridlines.GanttRows.SType);
                else
                    nextPen = DrawShape.ScreenGantt.GetPen(this.mView.GGridlines.GanttRows.Color, this.mView.GGridlines.GanttRows.Type);

                g.DrawLine(nextPen,
                            0,
                            (int)ff - 1,
                            mClientSizeWidth,
                            (int)ff - 1);
            }

            // mVisNow here includes the filler rows.
            mVisNow = visCount;

			return (int)mPosY;
		}

		/// <summary>
		/// Uses the same row walk as DrawGanttRows but draws the separators between bar rows inside
		/// each task row. It then repeats the separator pattern in the empty rows below the tasks
		/// and returns the y after the last task row laid out.
		/// </summary>
		private int DrawBarRows(Graphics g, Point mPoint, int mStartTask, DateTime mSDate,
			int Highlight,
			Point Zoom, int mTaskHeight, bool isPrinting, Size AreaSize)
		{
            int mZoomX = Zoom.X;

			int index = -1;

			int mWidth;

			int visCount = 0;
			int lineCount = 0;

			float mStep;
			float mPosY = mPoint.Y;

            int mShowTaskDurations =
                mView.GLayout.DateFormatType == 255
                ?
                Global.app.OptionsViewDate.Default
                :
                mView.GLayout.DateFormatType;

            Pen barRowsPen = new Pen(Color.Transparent);
            // One pen from the view's bar-row gridline settings serves every separator.
            barRowsPen = DrawShape.ScreenGantt.GetPen(this.mView.GGridlines.BarRows.Color, this.mView.GGridlines.BarRows.Type);


            bool DrawGreenRect = true;

            int mClientSizeWidth;
            int mClientSizeHeight;

            mClientSizeWidth = AreaSize.Width;
            mClientSizeHeight = AreaSize.Height;

            Rectangle rDest = new Rectangle(mPoint, AreaSize);

            SolidBrush bkgr = new SolidBrush(XPTheme.SystemColors_CellBackground);

            mStep = GanttUnit.GetStep(
                mTimescale, mFile.DatePattern,
                mTimescale.BottomTier.Units,
                mTimescale.Size,
                mTimescale.BottomTier.Count,
                mTimescale.BottomTier.Units == mTimescale.MiddleTier.Units &&
				mTimescale.BottomTier.Count == mTimescale.MiddleTier.Count,
                mZoomX);

            if (this.mView.MinRowHeight == 0)
                this.mView.MinRowHeight = 18;

            int Rows = mView.BarRows;
            for (int ii = 0; ii < mView.BarRows; ii++)
                Rows += mView.TextTop[ii] + mView.TextBottom[ii];

            index = -1;
            foreach (Task xTask in AllTasks)
            {
                index++;
                /*Collapse*/if (mCollapsed[index].Level != 0)
                    continue;

                int mSI = mCollapsed[index].Index - mStartTask;
                if (mSI < 0)
                {
                    continue;
                }

                int iRow = 0;
                if (xTask.Styles.Contains(mView.Name))
                {
                    iRow = ((Format)(xTask.Styles[mView.Name])).Rows;
                }
                int iiRow = iRow == 0 ? Math.Max(Rows, mView.Table.RowHeight) : Math.Max(Rows, iRow);

                int NextI = 0;

                if (mPosY - mPoint.Y > mClientSizeHeight ) break;

                lineCount++;

                bool IsNotEmptyRow = true;

                // visCount counts task rows only, before the sub-row walk, and becomes mVisNow at
                // the end.
                visCount++;

                for (int iH = 0; iH + NextI < iiRow; iH++)
                {
                    if (iH < 4 && mView.TextTop[iH] == 1)
                    {
                        mPosY += mTaskHeight;
                        NextI++;
                        if (iH + NextI >= iiRow)
                            break;
                    }

                    mPosY += mTaskHeight;

                    if (!xTask.IsNull)
                    {
                        if (mPosY > mClientSizeHeight + mPoint.Y + mTaskHeight)
                            break;

                        mWidth = (int)(((xTask.Start.Ticks - mSDate.Ticks) / (float)TimeSpan.TicksPerDay - xTask.Metrics.Start) * mStep);
                        mWidth += mPoint.X;

                        Point startPoint = new Point (mWidth,
                            (int)(mPosY - mTaskHeight + (mTaskHeight - mView.GLayout.BarHeight * Zoom.Y / 100) / 2));

                        // A separator goes at the top of every sub-row after the first and below
                        // Rows. Its y undoes the bar centring: startPoint.Y minus (row height -
                        // bar height) / 2, which is the sub-row top at 100 percent.
                        if (IsNotEmptyRow && iH < Rows && iH > 0)
                        {
                            g.DrawLine(barRowsPen,
                                0 + g.ClipBounds.X,
                                startPoint.Y - ((mTaskHeight - mView.GLayout.BarHeight) / 2),
                                mClientSizeWidth + g.ClipBounds.X,
                                startPoint.Y - ((mTaskHeight - mView.GLayout.BarHeight) / 2));
                        }

                        if (DrawGreenRect && !xTask.IsNull)
                        {
                            Rectangle rSrc = new Rectangle(
                                xTask.DrawStart + xTask.DrawOffset.X - xTask.LeftBarTextLength, startPoint.Y,
                                xTask.DrawFinish - xTask.DrawStart + xTask.LeftBarTextLength + xTask.RightBarTextLength, mTaskHeight);
                            if (rDest.IntersectsWith(rSrc))
                            {
                                DrawGreenRect = false;
                            }
                        }
                    }
                    if (iH < 4 && mView.TextBottom[iH] == 1)
                    {
                        mPosY += mTaskHeight;
                        NextI++;
                        if (iH + NextI >= iiRow)
                            break;
                    }
                }
            }

            {
                // Each empty row gets BarRows - 1 separators. Each bar row before the next
                // separator adds its own text rows plus one row height, so a bar row with one top
                // text row puts the next separator two row heights down. The row then advances by
                // the empty-row height.
                TRow trow = linkedGrid.TRowEmpty;
                for (float ff = mPosY; ff - mPoint.Y <= mClientSizeHeight; )
                {
                    float yy = ff;
                    for (int iR = 1; iR < mView.BarRows; iR++)
                    {
                        ff += (mView.TextTop[iR - 1] + mView.TextBottom[iR - 1] + 1) * mTaskHeight;

                        g.DrawLine(barRowsPen,
                                        0,
                                        ff,
                                        mClientSizeWidth,
                                        ff);
                    }
                    // ff goes back to the row top before adding the empty-row height, so the
                    // separators do not shift the next row.
                    ff = yy + trow.Height;
                }
            }
            this.mVisNow = visCount;


            return (int)mPosY;
		}

        /// <summary>
        /// Screen form of DrawTasks that throws away the IsBlank result.
        /// </summary>
        private int DrawTasks(Graphics g, Point mPoint, int mStartTask, DateTime mSDate,
            int Highlight,
            Point Zoom, int mTaskHeight, bool isPrinting, Size AreaSize)
        {
            bool IsBlank;
            return this.DrawTasks(g, mPoint, mStartTask, mSDate,
                Highlight,
                Zoom, mTaskHeight, isPrinting, AreaSize, out IsBlank);
        }

        /// <summary>
        /// Works out where each shown task's progress line meets its bar, then has the view's
        /// progress-line object draw the lines. It follows the same row walk as the bar passes, so
        /// the points line up with the bars drawn at the same zoom.
        /// </summary>
        private int DrawProgressLines(Graphics g, Point mPoint, int mStartTask, DateTime mSDate,
            Point Zoom, int mTaskHeight, Size AreaSize)
        {
            int mZoomX = Zoom.X;

            int index = -1;

            int visCount = 0;
            int lineCount = 0;

            float mStep;
            float mPosY = mPoint.Y;

            int mClientSizeHeight;
            mClientSizeHeight = AreaSize.Height;

            mStep = GanttUnit.GetStep(
                mTimescale, mFile.DatePattern,
                mTimescale.BottomTier.Units,
                mTimescale.Size,
                mTimescale.BottomTier.Count,
                mTimescale.BottomTier.Units == mTimescale.MiddleTier.Units &&
                mTimescale.BottomTier.Count == mTimescale.MiddleTier.Count,
                mZoomX);

            if (this.mView.MinRowHeight == 0)
                this.mView.MinRowHeight = 18;

            // stepWidth is the smaller of pixels per day and the pixel width of one bottom-tier
            // unit.
            float stepWidth = Math.Min(
                mStep,
                GanttUnit.GetUnitSize(
                    mTimescale, mFile.DatePattern,
                    mZoomX));

            int Rows = mView.BarRows;
            for (int ii = 0; ii < mView.BarRows; ii++)
                Rows += mView.TextTop[ii] + mView.TextBottom[ii];

            index = -1;
            // Every task in the view's own list is first flagged not visible, so only tasks laid
            // out in this pass are flagged visible for ProgressLinesDraw.
            foreach (Task xTask in mView.AllTasks)
            {
                xTask.ProgressLineStart.TaskVisible = false;
                xTask.ProgressLineFinish.TaskVisible = false;
            }

            index = -1;
            foreach (Task xTask in AllTasks)
            {
                index++;
                /*Collapse*/if (mCollapsed[index].Level != 0)
                    continue;

                int mSI = mCollapsed[index].Index - mStartTask;
                if (mSI < 0)
                {
                    continue;
                }

                int iRow = 0;
                if (xTask.Styles.Contains(mView.Name))
                {
                    iRow = ((Format)(xTask.Styles[mView.Name])).Rows;
                }
                int iiRow = iRow == 0 ? Math.Max(Rows, mView.Table.RowHeight) : Math.Max(Rows, iRow);

                int NextI = 0;

                if (mPosY - mPoint.Y > mClientSizeHeight) break;

                lineCount++;

                // Top and Bottom span the whole task row, iiRow row heights from its top, for both
                // ends of the line.
                xTask.ProgressLineStart.TaskVisible = true;
                xTask.ProgressLineFinish.TaskVisible = true;

                xTask.ProgressLineStart.Top = (int)mPosY;
                xTask.ProgressLineStart.Bottom = (int)mPosY + mTaskHeight * iiRow;
                xTask.ProgressLineFinish.Top = (int)mPosY;
                xTask.ProgressLineFinish.Bottom = (int)mPosY + mTaskHeight * iiRow;

                for (int iH = 0; iH + NextI < iiRow; iH++)
                {
                    if (iH < 4 && mView.TextTop[iH] == 1)
                    {
                        mPosY += mTaskHeight;
                        NextI++;
                        if (iH + NextI >= iiRow)
                            break;
                    }
                    mPosY += mTaskHeight;

                    if (!xTask.IsNull)
                    {
                        if (mPosY > mClientSizeHeight + mPoint.Y + mTaskHeight)
                            break;

                        MPPDate currentDate;
                        // A NaN metric skips that end, so its Middle keeps whatever value it
                        // already had.
                        double currentTask = xTask.ProgressLineStart.MetricStart(mView.ProgressLines.ProgressLinesRelationTo.Value);

                        currentDate = xTask.ProgressLineStart.Start(mView.ProgressLines.ProgressLinesRelationTo.Value);
                        if (!double.IsNaN(currentTask))
                        {
                            // Same x formula as the bars, but taken from the progress line's date
                            // and metric for the chosen relation.
                            int mWidth = (int)(
                                ((currentDate.Ticks - mSDate.Ticks) / (float)TimeSpan.TicksPerDay - currentTask) * mStep) + mPoint.X;
                            int mTop = (int)(mPosY - mTaskHeight + (mTaskHeight - mView.GLayout.BarHeight * Zoom.Y / 100) / 2);

                            Point startPoint = new Point(mWidth, mTop);

                            Point middle = new Point();
                            // Middle is replaced only when GetTaskStartPoint returns true. It is
                            // called for every sub-row, so a later sub-row can overwrite an
                            // earlier one.
                            if (xTask.GetTaskStartPoint(mFile, mView, mStep, startPoint, iH, stepWidth, ref middle))
                                xTask.ProgressLineStart.Middle = middle;
                        }

                        currentDate = xTask.ProgressLineFinish.Start(mView.ProgressLines.ProgressLinesRelationTo.Value);
                        currentTask = xTask.ProgressLineFinish.MetricStart(mView.ProgressLines.ProgressLinesRelationTo.Value);
                        if (!double.IsNaN(currentTask))
                        {
                            int mWidth = (int)(
                                ((currentDate.Ticks - mSDate.Ticks) / (float)TimeSpan.TicksPerDay - currentTask) * mStep) + mPoint.X;
                            int mTop = (int)(mPosY - mTaskHeight + (mTaskHeight - mView.GLayout.BarHeight * Zoom.Y / 100) / 2);

                            Point startPoint = new Point(mWidth, mTop);

                            Point middle = new Point();
                            // The finish end follows the same rule through GetTaskFinishPoint.
                            if (xTask.GetTaskFinishPoint(mFile, mView, mStep, startPoint, iH, stepWidth, ref middle))
                                xTask.ProgressLineFinish.Middle = middle;
                        }
                    }
                    if (iH < 4 && mView.TextBottom[iH] == 1)
                    {
                        mPosY += mTaskHeight;
                        NextI++;
                        if (iH + NextI >= iiRow)
                            break;
                    }
                }
            }
            // Drawn once, after every shown task has its points for this area.
            mView.ProgressLines.ProgressLinesDraw(g, mView, AreaSize, mStep, stepWidth);

            return (int)mPosY;
        }

		/// <summary>
		/// Draws the bars of every shown task, sub-row by sub-row, from mStartTask down. IsBlank
		/// reports whether any bar, with its side texts, overlaps the area. It returns the y after
		/// the last task row and sets mVisNow to the number of task rows drawn.
		/// </summary>
		private int DrawTasks(Graphics g, Point mPoint, int mStartTask, DateTime mSDate,
			int Highlight,
			Point Zoom, int mTaskHeight, bool isPrinting, Size AreaSize, out bool IsBlank)
		{
            int mZoomX = Zoom.X;

			int index = -1;

			int mWidth;

			int visCount = 0;
			int lineCount = 0;

			float mStep, step;
			float mPosY = mPoint.Y;
			int showTaskDurations =
				mView.GLayout.DateFormatType == 255
					?
					Global.app.OptionsViewDate.Default
					:
					mView.GLayout.DateFormatType;

            // IsBlank starts true and is cleared by the first overlap found.
            IsBlank = true;

            int mClientSizeWidth;
            int mClientSizeHeight;

            mClientSizeWidth = AreaSize.Width;
            mClientSizeHeight = AreaSize.Height;

            Rectangle rDest = new Rectangle(mPoint, AreaSize);

            SolidBrush bkgr = new SolidBrush(XPTheme.SystemColors_CellBackground);

            mStep = GanttUnit.GetStep(
                mTimescale, mFile.DatePattern,
                mTimescale.BottomTier.Units,
                mTimescale.Size,
                mTimescale.BottomTier.Count,
                mTimescale.BottomTier.Units == mTimescale.MiddleTier.Units &&
				mTimescale.BottomTier.Count == mTimescale.MiddleTier.Count,
                mZoomX);

            if (this.mView.MinRowHeight == 0)
                this.mView.MinRowHeight = 18;

            // step is the smaller of pixels per day and the pixel width of one bottom-tier unit.
            // DrawBar receives both this value and mStep.
            step = Math.Min(
                mStep,
                GanttUnit.GetUnitSize(
                    mTimescale, mFile.DatePattern,
                    mZoomX));

            // Draw positions on all tasks are cleared first. A task not drawn in this pass is left
            // with zeros, which DrawDrawings treats as not on screen.
            foreach (Task xTask in AllTasks)
            {
                xTask.DrawStart = 0;
                xTask.DrawFinish = 0;
                xTask.DrawOffset = new Point(0, 0);

                xTask.DrawHeight = 0;
            }

            int Rows = mView.BarRows;
			for(int ii = 0; ii < mView.BarRows; ii++)
				Rows += mView.TextTop[ii] + mView.TextBottom[ii];

			index = -1;
			foreach (Task xTask in AllTasks)
			{
                index++;
                /*Collapse*/if (mCollapsed[index].Level != 0)
                    continue;

				int mSI = mCollapsed[index].Index - mStartTask;
                if (mSI < 0)
                {
                    continue;
                }

				int iRow = 0;
				if (xTask.Styles.Contains(mView.Name))
				{
					iRow = ((Format)(xTask.Styles[mView.Name])).Rows;
				}
				int iiRow = iRow == 0 ? Math.Max(Rows, mView.Table.RowHeight) : Math.Max(Rows, iRow);

				int NextI = 0;

				if (mPosY - mPoint.Y > mClientSizeHeight) break;

				bool mDrawing = true;

                // The highlight fills the full row band, iiRow row heights across the whole width,
                // before the bars are drawn over it.
                if (index == Highlight && Global.app.AppSettings.ShowHighlight)
                {
                    Rectangle r = new Rectangle(0, (int)mPosY, mClientSizeWidth, mTaskHeight * iiRow);
                    g.FillRectangle(bkgr, r);
                }

                lineCount++;

				visCount++;

				for (int iH = 0; iH + NextI < iiRow; iH++)
				{
					if (iH < 4 && mView.TextTop[iH] == 1)
					{
						mPosY += mTaskHeight;
						NextI++;
						if (iH + NextI >= iiRow)
							break;
					}
					mPosY += mTaskHeight;

					if (!xTask.IsNull)
					{
                        if (mPosY > mClientSizeHeight + mPoint.Y + mTaskHeight)
                            break;

						mWidth = (int)(((xTask.Start.Ticks - mSDate.Ticks) / (float)TimeSpan.TicksPerDay - xTask.Metrics.Start) * mStep);
						mWidth += mPoint.X;

						Point startPoint = new Point (mWidth,
							(int)(mPosY - mTaskHeight + (mTaskHeight - mView.GLayout.BarHeight *Zoom.Y/100)/2));

						// iH tells DrawBar which sub-row it is drawing. The last argument is
						// always true here, because hidden tasks were skipped above.
						if (mDrawing)
							xTask.DrawBar(
								g, mFile, isPrinting, mView,
								new SizeF(mStep, mView.GLayout.BarHeight * Zoom.Y / 100),
								startPoint, showTaskDurations,
								iH, true, step, mCollapsed[index].Level == 0);

						// The rectangle tested runs from DrawStart shifted by DrawOffset.X,
						// widened by the left and right bar text lengths, and is one row tall. A
						// single overlap with the area makes the output non-blank.
						if (IsBlank && !xTask.IsNull)
						{
							Rectangle rSrc = new Rectangle(
								xTask.DrawStart + xTask.DrawOffset.X - xTask.LeftBarTextLength, startPoint.Y,
								xTask.DrawFinish - xTask.DrawStart + xTask.LeftBarTextLength + xTask.RightBarTextLength, mTaskHeight);
							if (rDest.IntersectsWith(rSrc))
							{
								IsBlank = false;
							}
						}
					}
					if (iH < 4 && mView.TextBottom[iH] == 1)
					{
						mPosY += mTaskHeight;
						NextI++;
						if (iH + NextI >= iiRow)
							break;
					}
				}
			}
            this.mVisNow = visCount;

			return (int) mPosY;
		}

        private void DrawSubtasks(Task xTask, Graphics g,

            MPPFile mFile, bool isPrinting, ViewData mView, SizeF mSize,
            Point mOffset, string mDatePattern, int mRow, bool mShowDeadline, float mUnitSize)
        {
		}

        /// <summary>
        /// Узнать номер строки по координатам
        /// </summary>
        /// <param name="y">y-координата</param>
        /// <param name="VisibleHeightPixels">Высота текущей видимой области</param>
        /// <returns>Номер строки</returns>
        public int RowIndexForYPosition(int y, int VisibleHeightPixels)
        {
            // Uses the unzoomed row height, the same one the screen Draw uses.
            int mTaskHeight = Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight);
            int mStartTask = this.vScroll;
			
            int Rows;
            Rows = mView.BarRows;
            for(int ii = 0; ii < mView.BarRows; ii++)
                Rows += mView.TextTop[ii] + mView.TextBottom[ii];

            int Y = 0;
            // The scan starts at array position vScroll and adds each shown task's band height,
            // the row height times iiRow, until y falls inside a band. With 20-pixel rows and
            // bands of 2 and 3 rows, y 50 falls in the second task, which covers 40 to 100.
            int visCountC = mStartTask;
            int visCountT = -1;
            while (visCountC < this.mCollapsed.Length && Y < VisibleHeightPixels)
            {
                Collaps xCollaps = this.mCollapsed[visCountC];
                /*Collapse*/if (xCollaps.Level != 0)
                {
                    visCountC++;
                    continue;
                }
                visCountT++;

                if (visCountC >= mStartTask)
                {
                    Task xTask = (Task)this.AllTasks[visCountC];
                    int iRow = 0;
                    if (xTask.Styles.Contains(this.mView.Name))
                    {
                        iRow = ((Format)(xTask.Styles[this.mView.Name])).Rows;
                    }
                    int iiRow = iRow == 0 ? Math.Max(Rows, this.mView.Table.RowHeight) : Math.Max(Rows, iRow);

                    int tmpH = mTaskHeight * iiRow;

                    if (Y <= y && y < Y + tmpH)
                    {
                        // The result is the task's position in AllTasks and mCollapsed, not a
                        // shown-row number.
                        return visCountC;
                    }
                    Y += tmpH;
                }
                visCountC++;
            }
            // -1 when y lies below the last task or beyond VisibleHeightPixels.
            return -1;
        }

		// Draw Links
		private void DrawLinks2(Graphics g, Point mPoint, int mStartVisibleTask, int VisibleHeightPixels, DateTime mSDate, Point Zoom, int mRowHeight)
		{
            // Works in two passes. The first lays out every task's link sub-row into LS, and the
            // second draws each shown predecessor's links to its shown successors from those
            // positions. mPoint is the drawing origin and Zoom holds the percentages, and arrow
            // sizes and gaps scale with Zoom.Y.
            int mZoomX = Zoom.X;

			// LS and mCollapsed are indexed by position in AllTasks. When the lengths differ, a
			// red message is drawn at the origin and no links are drawn.
			if(this.AllTasks.Count != this.mCollapsed.Length)
			{
				g.DrawString("DrawLinks2: AllTasks.Count != mCollapsed.Length"
					,new Font("Arial", 10, FontStyle.Bold)
					,Brushes.Red
                    , mPoint);
				return;
			}

			int Rows = this.mView.BarRows;
			for(int ii = 0; ii < this.mView.BarRows; ii++)
				Rows += this.mView.TextTop[ii] + this.mView.TextBottom[ii];

            // The step passes mTimescale.Same instead of comparing the tiers as the other passes
            // do.
            float step = GanttUnit.GetStep(this.mTimescale, this.mFile.DatePattern,
                this.mTimescale.BottomTier.Units, this.mTimescale.Size,
                this.mTimescale.BottomTier.Count, this.mTimescale.Same,
                mZoomX);

			// iStartVisible is the array position of the top shown row, and iEndVisible the last
			// one laid out inside the visible height.
			int iStartVisible = -1, iEndVisible = -1;
			int index1 = -1;
			int RowCount = -1;
			int iY = 0;
			LinksStructure [] LS = new LinksStructure[this.mCollapsed.Length];
			int index0 = -1;
			int RowNumber = -1;

			foreach(Task xTask in this.AllTasks)
			{
				index0++;
                Collaps xCollaps = this.mCollapsed[index0];
                // RowNumber counts shown tasks from -1. A hidden task keeps the number of the
                // shown task before it.
                if (xCollaps.Level == 0)
                    RowNumber++;

                int beginOffset = 0;
                
                // Default link heights: before any row has been laid out, one row above the
                // origin; once past the visible height, one row below it. Otherwise the value
                // stays 0 until the link sub-row is found.
                if (iY == 0)                        // TaskListBox.OnlyRow
                    beginOffset = -mRowHeight;      // Есть ситуации когда для первой задачи не прорисовываются связи
                if (iY > VisibleHeightPixels)
                    beginOffset = VisibleHeightPixels + mRowHeight;

                if (iStartVisible == -1 && RowNumber == mStartVisibleTask) 
					iStartVisible = index0;	// начало видимой области

                /*Collapse*/if (xCollaps.Level == 0 && iStartVisible > -1 && iY <= VisibleHeightPixels)	// конец видимой области
                {
                    // RowCount is the shown row counted from the top row, and becomes
                    // IndexInScreen.
                    RowCount++;

                    iEndVisible = index0;

                    int localRowCount = 0;
                    if (xTask.Styles.Contains(this.mView.Name))
                    {
                        localRowCount = ((Format)(xTask.Styles[this.mView.Name])).Rows;
                    }
                    int switchingCount = localRowCount == 0 ? Math.Max(Rows, this.mView.Table.RowHeight) : Math.Max(Rows, localRowCount);

                    int localI = 0;
                    int counterI = 0;
                    for (int iH = 0; iH + localI < switchingCount; iH++)
                    {
						if(iH < 4 && this.mView.TextTop[iH] == 1)
						{
                            iY += mRowHeight;
                            counterI += mRowHeight;
                            localI++;
							if(iH + localI >= switchingCount)
								break;
						}

                        // LinkRow names the sub-row that links attach to in this view, and is 0
                        // when it is not set.
                        int rowLink = xTask.LinkRow.Contains(this.mView.Name) ? (int) xTask.LinkRow[this.mView.Name] : 0;
                        if (rowLink == iH)
                        {
                            // counterI holds the text-row heights passed so far, and that part is
                            // rescaled by Zoom.Y. For example, iY 60 with 20 pixels of text rows
                            // at 50 percent gives 50.
                            beginOffset = iY - counterI + (counterI * Zoom.Y / 100);
                        }

                        iY += mRowHeight;
						if(iH < 4 && this.mView.TextBottom[iH] == 1)
						{
                            iY += mRowHeight;
                            counterI += mRowHeight;
                            localI++;
							if(iH + localI >= switchingCount)
								break;
						}
					}
				}

                // Every task gets a record. Tasks after the last laid-out row carry the last
                // RowCount and the below-the-area height.
                LS[index0] = new LinksStructure();
                LS[index0].mTask = xTask;
                LS[index0].IndexInScreen = RowCount;
                LS[index0].Y = beginOffset;
			}

			// отрисовка линий связи
			Point[] mTriangle = new Point[3];

            int clientWidth;
            int VisibleClientHeight = VisibleHeightPixels;

            // Only shown predecessors that have a link colour for this view and a successor list
            // draw links.
            foreach (Task xTask in this.AllTasks)
			{
				index1++;

				Collaps xCollaps = this.mCollapsed[index1];
                /*Collapse*/if (xCollaps.Level != 0 || !xTask.LinkColor.Contains(this.mView.Name))
                   continue;

                if (xTask.UniqueIDSuccessors == null)
                    continue;
				
                LinksStructure LS1 = LS[index1];
				int index11 = LS1.IndexInScreen;
                
                foreach (MPPRelation xRelation in xTask.UniqueIDSuccessors)
                {
                    Task xTask1 = xRelation.RelTask;
                    if (!xTask1.LinkColor.Contains (this.mView.Name))
                        continue;

                    // A successor missing from AllTasks, hidden, or without a link colour for this
                    // view gets no link.
                    int index2 = this.AllTasks.IndexOf (xTask1);
                    if(index2 < 0)
                        continue;

                    var xCollaps2 = this.mCollapsed[index2];
                    if (xCollaps2.Level != 0)
                        continue;
                    var LS2 = LS[index2];
                    int index22 = LS2.IndexInScreen;

                    // Links whose ends both lie above the top row, or both after the last laid-out
                    // row, are skipped. A link with one end on screen is drawn and runs off the
                    // edge.
                    if (index1 < iStartVisible && index2 < iStartVisible)
                        continue;
                    if (index1 > iEndVisible && index2 > iEndVisible)
                        continue;

                    // Despite their names, x1tmp and x2tmp hold y values, the tops of the
                    // predecessor's and successor's link sub-rows. y1tmp starts as the successor's
                    // screen row and is reused below.
                    int x1tmp = mPoint.Y + LS1.Y;
                    int y1tmp = index22;
                    int x2tmp = mPoint.Y + LS2.Y;
                    int arrowHeight = 2;
                    // Link sizes scale with Zoom.Y. At 50 percent the gap and summary height
                    // become 5 and the triangle sizes 3.
                    int summaryHeight = 10 * Zoom.Y/100;
                    int triangleWidth = 6 * Zoom.Y/100;
                    int gap = 10 * Zoom.Y/100;
                    int triangleHeight = 6 * Zoom.Y/100;
                    int shape = 0, shape1 = 0, shape2 = 0, shape3 = 0, shape4 = 0, shape5 = 0;

                    Color linkColor = Color.Black;

                    if (xTask.LinkColor.Contains (this.mView.Name))
                    {
                        linkColor = (Color) xTask.LinkColor[this.mView.Name];

                        // Shape values are read per view from the task's metrics, for the start,
                        // middle and finish of each bar.
                        shape = (int) xTask.Metrics.ShapeStart[this.mView.Name];
                        shape2 = (int) xTask.Metrics.ShapeFinish[this.mView.Name];
                        shape1 = (int) xTask.Metrics.ShapeMiddle[this.mView.Name];

                    }

                    shape3 = (int) xTask1.Metrics.ShapeStart[this.mView.Name];
                    shape5 = (int) xTask1.Metrics.ShapeFinish[this.mView.Name];
                    shape4 = (int) xTask1.Metrics.ShapeMiddle[this.mView.Name];

					// source bottom start point
                    int point_1x = (int) ((xTask.Start.Ticks - mSDate.Ticks)/(float)TimeSpan.TicksPerDay*step);
                    // source bottom end point
                    int point_2x = (int) ((xTask.Finish.Ticks - mSDate.Ticks)/(float)TimeSpan.TicksPerDay*step);

                    // destination bottom start point
                    int point_3x = (int) ((xTask1.Start.Ticks - mSDate.Ticks)/(float)TimeSpan.TicksPerDay*step);
                    // destination bottom end point
                    int point_4x = (int) ((xTask1.Finish.Ticks - mSDate.Ticks)/(float)TimeSpan.TicksPerDay*step);

                    // unitStep is the pixel width of one bottom-tier unit, capped at the day step.
                    float unitStep = Math.Min(step, GanttUnit.GetUnitSize(this.mTimescale, this.mFile.DatePattern, mZoomX));
                    // Ends are rounded only with rounded bars and bottom-tier units whose enum
                    // value is 2 or less.
                    if (this.mView.GLayout.RoundBars && (int)this.mTimescale.BottomTier.Units <= 2)
                    {
                        RoundLinkEnds(xTask, ref point_1x, ref point_2x, unitStep);
                        RoundLinkEnds(xTask1, ref point_3x, ref point_4x, unitStep);
                    }

                    // A task with no middle or finish shape has its finish end put one triangle
                    // height after its start. The predecessor and the successor each use their own
                    // shapes for this.
                    if (shape1 == 0 && shape2 == 0)
                        point_2x = point_1x + triangleHeight;
                    if (shape4 == 0 && shape5 == 0)
                        point_4x = point_3x + triangleHeight;

                    // Ends are pushed outward by their shape values, starts to the left and
                    // finishes to the right, one triangle height per unit of shape.
                    point_1x += shape * triangleHeight * -1;
                    point_2x += shape2 * triangleHeight;
                    point_3x += shape3 * triangleHeight * -1;
                    point_4x += shape5 * triangleHeight;

                    point_1x += mPoint.X;
                    point_2x += mPoint.X;
                    point_3x += mPoint.X;
                    point_4x += mPoint.X;

                    switch (xRelation.Type)
                    {
                        // Finish-to-finish: a line runs right from the predecessor's finish to a
                        // gap past the later finish, then vertically to the successor's row
                        // middle. It ends in a short line back left and an arrow pointing left at
                        // the successor's finish.
                        case RelationEnum.FinishToFinish:
                            x1tmp += mRowHeight/2;
                            clientWidth = (point_4x > point_2x ? point_4x : point_2x) + gap;
                            // Segments at the predecessor's end are drawn only when it has a
                            // screen row and its y is within the area. The vertical connector is
                            // always drawn, leaving the clip to cut it.
                            if(index11 >= 0 && x1tmp <= VisibleClientHeight + mPoint.Y)
                                g.DrawLine (new Pen(linkColor), point_2x, x1tmp, clientWidth, x1tmp);
                            
                            y1tmp = x2tmp + mRowHeight/2;
                            g.DrawLine (new Pen(linkColor), clientWidth, x1tmp, clientWidth, y1tmp);
                            if (index22 >= 0 && x2tmp <= VisibleClientHeight + mPoint.Y)
                            {
                                g.DrawLine (new Pen(linkColor), clientWidth, y1tmp, clientWidth - gap, y1tmp);
                                mTriangle[0].X = clientWidth - gap + triangleHeight;
                                mTriangle[0].Y = y1tmp - summaryHeight/2;
                                mTriangle[1].X = clientWidth - gap + triangleHeight;
                                mTriangle[1].Y = y1tmp + summaryHeight/2;
                                mTriangle[2].X = clientWidth - gap;
                                mTriangle[2].Y = y1tmp;
                                g.FillPolygon(new SolidBrush(linkColor), mTriangle);
                            }
                            break;

                        // Finish-to-start. Angled links bend through the successor's row, and
                        // other links drop vertically onto the successor bar.
                        case RelationEnum.FinishToStart:
                            if (this.mView.GLayout.LinkType == LinkTypeEnum.Angled)
                            {
                                // When the successor starts more than two triangle heights after
                                // the predecessor finishes, the line runs right to a gap before
                                // the successor's start, drops to its row middle and enters it
                                // with an arrow pointing right.
                                if (point_3x - point_2x > triangleHeight * 2)
                                {
                                    x1tmp += mRowHeight / 2;
                                    clientWidth = (point_3x > point_2x ? point_3x : point_2x) - gap;
                                    if (index11 >= 0 && x1tmp <= VisibleClientHeight + mPoint.Y)
                                        g.DrawLine(new Pen(linkColor), point_2x, x1tmp, clientWidth, x1tmp);

                                    g.DrawLine (new Pen(linkColor), point_3x - gap, x1tmp, point_3x - gap, x2tmp + mRowHeight/2);
                                    if (index22 >= 0 && x2tmp <= VisibleClientHeight + mPoint.Y)
                                    {
                                        g.DrawLine(new Pen(linkColor), point_3x - gap, x2tmp + mRowHeight / 2, point_3x, x2tmp + mRowHeight / 2);

                                        clientWidth = point_3x;
                                        y1tmp = x2tmp + mRowHeight / 2;
                                        mTriangle[0].X = clientWidth - triangleWidth;
                                        mTriangle[0].Y = y1tmp - summaryHeight / 2;
                                        mTriangle[1].X = clientWidth - triangleWidth;
                                        mTriangle[1].Y = y1tmp + summaryHeight / 2;
                                        mTriangle[2].X = clientWidth;
                                        mTriangle[2].Y = y1tmp;
                                        g.FillPolygon(new SolidBrush(linkColor), mTriangle);
                                    }
                                }
                                else
                                {
                                    // Otherwise the line runs just past the later of the two x
                                    // values, steps half a row toward the successor, doubles back
                                    // to a gap before the successor's start, drops to its row and
                                    // enters it with an arrow pointing right.
                                    x1tmp += mRowHeight / 2;
                                    clientWidth = (point_3x > point_2x ? point_3x : point_2x) + gap/2;
                                    if (index11 >= 0 && x1tmp <= VisibleClientHeight + mPoint.Y)
                                        g.DrawLine(new Pen(linkColor), point_2x, x1tmp, clientWidth, x1tmp);

                                    // The direction is 1 when the successor is further down the
                                    // screen and -1 when it is higher.
                                    int topBottomDirection = index11 < index22 ? 1 : -1;

                                    if (index11 >= 0 && x1tmp <= VisibleClientHeight + mPoint.Y)	// top vertical line
                                    {
                                        g.DrawLine(new Pen(linkColor), clientWidth, x1tmp, clientWidth, x1tmp + mRowHeight / 2 * topBottomDirection);

                                        x1tmp += mRowHeight / 2 * topBottomDirection;
                                        g.DrawLine (new Pen(linkColor), point_3x - gap, x1tmp, clientWidth, x1tmp);
                                    }
                                    g.DrawLine (new Pen(linkColor), point_3x - gap, x1tmp, point_3x - gap, x2tmp + mRowHeight/2);
                                    if (index22 >= 0 && x2tmp <= VisibleClientHeight + mPoint.Y)
                                    {
                                        g.DrawLine (new Pen(linkColor), point_3x - gap, x2tmp + mRowHeight/2, point_3x, x2tmp + mRowHeight/2);

                                        clientWidth = point_3x;
                                        y1tmp = x2tmp + mRowHeight/2;
                                        mTriangle[0].X = clientWidth - triangleWidth;
                                        mTriangle[0].Y = y1tmp - summaryHeight/2;
                                        mTriangle[1].X = clientWidth - triangleWidth;
                                        mTriangle[1].Y = y1tmp + summaryHeight/2;
                                        mTriangle[2].X = clientWidth;
                                        mTriangle[2].Y = y1tmp;
                                        g.FillPolygon(new SolidBrush(linkColor), mTriangle);
                                    }
                                }
                            }
                            else
                            {
                                // For non-angled links, the line first runs right to half a gap
                                // past the later of the predecessor's finish and the successor's
                                // start.
                                x1tmp += mRowHeight / 2;
                                clientWidth = (point_3x > point_2x ? point_3x : point_2x) + gap/2;
                                if (index11 >= 0 && x1tmp <= VisibleClientHeight + mPoint.Y)
                                    g.DrawLine(new Pen(linkColor), point_2x, x1tmp, clientWidth, x1tmp);

                                // Unless the successor starts more than two triangle heights
                                // before the predecessor finishes, the line drops straight to the
                                // successor row's top edge, or its bottom edge when the successor
                                // is higher. It ends in a vertical arrow.
                                if (point_3x - point_2x > triangleHeight * -2)
                                {
                                    y1tmp = index11 < index22 ? x2tmp : x2tmp + mRowHeight;
                                    g.DrawLine (new Pen(linkColor), clientWidth, x1tmp, clientWidth, y1tmp);
                                    if (index22 >= 0 && x2tmp <= VisibleClientHeight + mPoint.Y)
                                    {
                                        int topBottomDirection = index11 < index22 ? 1 : -1;
                                        // The one-pixel shift applies only to upward arrows.
                                        int addition = index11 < index22 ? 0 : -1;
                                        mTriangle[0].X = clientWidth - summaryHeight/2;
                                        mTriangle[0].Y = y1tmp + (arrowHeight - triangleWidth) * topBottomDirection + addition;
                                        mTriangle[1].X = clientWidth + summaryHeight/2;
                                        mTriangle[1].Y = y1tmp + (arrowHeight - triangleWidth) * topBottomDirection + addition;
                                        mTriangle[2].X = clientWidth;
                                        mTriangle[2].Y = y1tmp + (arrowHeight * topBottomDirection) + addition;
                                        g.FillPolygon(new SolidBrush(linkColor), mTriangle);
                                    }
                                }
                                else // рисовать в противоположном прессе
                                {
                                    // y1tmp is reused as the direction, 1 downward and -1 upward,
                                    // and the link takes the same detour as the angled backward
                                    // case.
                                    y1tmp = index11 < index22 ? 1 : -1;
                                    if (index11 >= 0 && x1tmp <= VisibleClientHeight + mPoint.Y)	// top vertical line
                                    {
                                        g.DrawLine(new Pen(linkColor), clientWidth, x1tmp, clientWidth, x1tmp + mRowHeight / 2 * y1tmp);

                                        x1tmp += mRowHeight / 2 * y1tmp;
                                        g.DrawLine (new Pen(linkColor), point_3x - gap, x1tmp, clientWidth, x1tmp);
                                    }

                                    g.DrawLine (new Pen(linkColor), point_3x - gap, x1tmp, point_3x - gap, x2tmp + mRowHeight/2);
                                    if (index22 >= 0 && x2tmp <= VisibleClientHeight + mPoint.Y)
                                    {
                                        g.DrawLine (new Pen(linkColor), point_3x - gap, x2tmp + mRowHeight/2, point_3x, x2tmp + mRowHeight/2);

                                        clientWidth = point_3x;
                                        y1tmp = x2tmp + mRowHeight/2;
                                        mTriangle[0].X = clientWidth - triangleWidth;
                                        mTriangle[0].Y = y1tmp - summaryHeight/2;
                                        mTriangle[1].X = clientWidth - triangleWidth;
                                        mTriangle[1].Y = y1tmp + summaryHeight/2;
                                        mTriangle[2].X = clientWidth;
                                        mTriangle[2].Y = y1tmp;
                                        g.FillPolygon(new SolidBrush(linkColor), mTriangle);
                                    }
                                }
                            }
                            break;

						// Start-to-finish: a line runs left from the predecessor's start by a gap,
						// turns half a row toward the successor, then runs to a gap past the
						// successor's finish. It drops to the successor's row and ends in an arrow
						// pointing left at the finish.
						case RelationEnum.StartToFinish:
							x1tmp += mRowHeight/2;
							clientWidth = point_1x - gap;
							if(index11 >= 0 && x1tmp <= VisibleClientHeight + mPoint.Y)
							{
								g.DrawLine (new Pen(linkColor), point_1x, x1tmp, clientWidth, x1tmp);
								g.DrawLine (new Pen(linkColor), clientWidth, x1tmp, clientWidth, index11 < index22 ? x1tmp + mRowHeight/2 : x1tmp - mRowHeight/2);
								g.DrawLine (new Pen(linkColor), clientWidth, index11 < index22 ? x1tmp + mRowHeight/2 : x1tmp - mRowHeight/2, point_4x + gap, index11 < index22 ? x1tmp + mRowHeight/2: x1tmp - mRowHeight/2);
							}
							x1tmp = index11 < index22 ? x1tmp + mRowHeight/2: x1tmp - mRowHeight/2;
							clientWidth = point_4x + gap;
							y1tmp = x2tmp + mRowHeight/2;
							g.DrawLine (new Pen(linkColor), clientWidth, x1tmp, clientWidth, y1tmp);
							if (index22 >= 0 && x2tmp <= VisibleClientHeight + mPoint.Y)
							{
                                g.DrawLine(new Pen(linkColor), clientWidth, y1tmp, clientWidth - gap, y1tmp);
                                mTriangle[0].X = clientWidth - gap + triangleHeight;
                                mTriangle[0].Y = y1tmp - summaryHeight/2;
                                mTriangle[1].X = clientWidth - gap + triangleHeight;
                                mTriangle[1].Y = y1tmp + summaryHeight/2;
                                mTriangle[2].X = clientWidth - gap;
                                mTriangle[2].Y = y1tmp;
                                g.FillPolygon(new SolidBrush(linkColor), mTriangle);
                            }
                            break;

                        // Start-to-start: a line runs left to a gap before the earlier of the two
                        // starts, drops to the successor's row and runs right into its start,
                        // ending in an arrow pointing right.
                        case RelationEnum.StartToStart:
                            x1tmp += mRowHeight / 2;
                            clientWidth = (point_3x < point_1x ? point_3x : point_1x) - gap;
                            if (index11 >= 0 && x1tmp <= VisibleClientHeight + mPoint.Y)
                                g.DrawLine (new Pen(linkColor), point_1x, x1tmp, clientWidth, x1tmp);
                            y1tmp = x2tmp + mRowHeight/2;
                            g.DrawLine (new Pen(linkColor), clientWidth, x1tmp, clientWidth, y1tmp);
                            if (index22 >= 0 && x2tmp <= VisibleClientHeight + mPoint.Y)
                            {
                                g.DrawLine (new Pen(linkColor), clientWidth, y1tmp, point_3x, y1tmp);
                                clientWidth = point_3x - gap;
                                mTriangle[0].X = clientWidth + gap - triangleHeight;
                                mTriangle[0].Y = y1tmp - summaryHeight/2;
                                mTriangle[1].X = clientWidth + gap - triangleHeight;
                                mTriangle[1].Y = y1tmp + summaryHeight/2;
                                mTriangle[2].X = clientWidth + gap;
                                mTriangle[2].Y = y1tmp;
                                g.FillPolygon (new SolidBrush (linkColor), mTriangle);
                            }
                            break;
					}
				}
			}
		}

        // Snaps link ends to whole timescale units when bars are drawn rounded
        private void RoundLinkEnds(Task xTask, ref int startX, ref int finishX, float unitStep)
        {
            // Ends at the file's default start or end time of day are snapped to the unit grid,
            // starts down and finishes up. With a unit step of 20, a start at 47 becomes 40 and a
            // finish at 47 becomes 60.
            var defaultStart = this.mFile.DateTimeSettings.DefaultStartTimeAsDate;
            var defaultEnd = this.mFile.DateTimeSettings.DefaultEndTimeAsDate;
            bool startsAtDefault = xTask.Start.Date.Hour == defaultStart.Hour && xTask.Start.Date.Minute == defaultStart.Minute;

            // Zero-length bars and milestones collapse to one point. It is rounded down when the
            // task starts at the default start time, and rounded up from the finish otherwise.
            if (startX == finishX || xTask.Milestone.Bool)
            {
                if (startsAtDefault)
                {
                    startX = (int)((int)(startX / unitStep) * unitStep);
                    finishX = startX;
                }
                else
                {
                    finishX = RoundUpToStep(finishX, unitStep);
                    startX = finishX;
                }
                return;
            }

            if (xTask.Finish.Date.Hour == defaultEnd.Hour && xTask.Finish.Date.Minute == defaultEnd.Minute)
                finishX = RoundUpToStep(finishX, unitStep);
            if (startsAtDefault)
                startX = (int)((int)(startX / unitStep) * unitStep);
        }

        /// <summary>
        /// Rounds up to the next multiple of unitStep and leaves exact multiples alone. With 20, 40
        /// stays 40 and 41 becomes 60.
        /// </summary>
        private static int RoundUpToStep(int x, float unitStep)
        {
            int whole = (int)(x / unitStep);
            return (int)((whole + (whole == x / unitStep ? 0 : 1)) * unitStep);
        }

		// Draw Gantt links
		private void DrawLinks(Graphics g, Point mPoint, int mStartTask, DateTime mSDate, int mRStart, int mRFinish, 
            int xZoom, int mRowHeight)
		{
			// Link painter limited to AllTasks positions mRStart through mRFinish. For each link
			// it rescans the shown rows to find both ends' link sub-rows. Its arrow sizes are
			// fixed pixels, and its area height comes from the graphics' visible clip.
			int index = -1;
			int RowN0;
			int RowN1;

			Point [] mTriangle = new Point[3];

			int mY0;
			int mY1;
			int tHop;
			int ClientWidth;
            int arrowHeight = 2;
            int summaryHeight = 10;
            int triangleWidth = 6;
            int gap = 10;
            int triangleHeight = 6;
			Color lineColor;

            int VisibleClientHeight = (int)g.VisibleClipBounds.Height;

			float step = GanttUnit.GetStep(
                this.mTimescale, this.mFile.DatePattern,
				this.mTimescale.BottomTier.Units, this.mTimescale.Size,
				this.mTimescale.BottomTier.Count,
                this.mTimescale.BottomTier.Units == this.mTimescale.MiddleTier.Units &&
				this.mTimescale.BottomTier.Count == this.mTimescale.MiddleTier.Count,
                xZoom);

			foreach(Task xTask in this.AllTasks)
			{
				index++;

                if (index < mRStart || index > mRFinish)
                    continue;

				Collaps xCollaps = this.mCollapsed[index];
                // Hidden, null and hidden-bar tasks draw no links, and none are drawn to them
                // either.
                if (xCollaps.Level != 0 || xTask.IsNull || xTask.HideBar.Bool)
                    continue;

                if (!xTask.LinkColor.Contains (this.mView.Name))
                    continue;
                
                if (xTask.UniqueIDSuccessors == null)
                    continue;

                RowN0 = xCollaps.Index - mStartTask;
                foreach (MPPRelation xMPPRelation in xTask.UniqueIDSuccessors)
                {
                    // The successor is looked up again in the file by its UniqueID, then located
                    // in AllTasks by IndexOf.
                    Task task = this.mFile.getTaskByUniqueID(xMPPRelation.RelTask.UniqueID);
                    if (!task.LinkColor.Contains (this.mView.Name))
                        continue;

                    int index1 = this.AllTasks.IndexOf (task);
                    if(index1 < mRStart || index1 > mRFinish)
                        continue;

                    Collaps xCollaps1 = this.mCollapsed[index1];
                    if (xCollaps1.Level != 0 || task.IsNull || task.HideBar.Bool)
                        continue;

                    // RowN0 and RowN1 are the shown rows of both ends counted from the top row.
                    // Both negative means the whole link lies above the area.
                    RowN1 = xCollaps1.Index - mStartTask;
                    if(RowN0 < 0 && RowN1 < 0)
                        continue;

                    // Before the scan, an end above the top row is placed one row above the
                    // origin, and any other end just below the visible height. The scan overwrites
                    // the value when it finds that end's link sub-row on screen.
                    if(RowN0 < 0)
                        mY1 = mPoint.Y - mRowHeight;
                    else
                        mY1 = mPoint.Y + VisibleClientHeight + 1;

                    if(RowN1 < 0)
                        tHop = mPoint.Y - mRowHeight;
                    else
                        tHop = mPoint.Y + VisibleClientHeight + 1;

                    // The scan walks shown rows from mStartTask, adding text and bar sub-rows, and
                    // records the y of the LinkRow sub-row for each end.
                    int iY = mPoint.Y;
                    int index0 = -1;
                    foreach (Task xTask2 in this.AllTasks)
                    {
                        index0++;
                        if (this.mCollapsed[index0].Level != 0)
                            continue;

                        int mSI = this.mCollapsed[index0].Index - mStartTask;
                        if (mSI < 0)
                            continue;

                        int Rows = this.mView.BarRows;
                        for (int ii = 0; ii < this.mView.BarRows; ii++)
                            Rows += this.mView.TextTop[ii] + this.mView.TextBottom[ii];

                        int RT = 0;
                        if (xTask2.Styles.Contains(this.mView.Name))
                        {
                            RT = ((Format)(xTask2.Styles[this.mView.Name])).Rows;
                        }
                        int iiRow = RT == 0 ? Math.Max (Rows, this.mView.Table.RowHeight) : Math.Max(Rows, RT);

                        int NextI = 0;
                        for (int iH = 0; iH + NextI < iiRow; iH++)
                        {
                            if (iH < 4 && this.mView.TextTop[iH] == 1)
                            {
                                iY += mRowHeight;
                                NextI++;
                                if (iH + NextI >= iiRow)
                                    break;
                            }

                            // Sub-rows starting at or below the visible height are not recorded,
                            // so such an end keeps its default.
                            if (iY >= VisibleClientHeight + mPoint.Y)
                                break;

                            int rowLink = xTask2.LinkRow.Contains(this.mView.Name) ? (int) xTask2.LinkRow[this.mView.Name] : 0;
                            if (RowN0 == mSI && rowLink == iH)
                                mY1 = iY;
                            if (RowN1 == mSI && rowLink == iH)
                                tHop = iY;

                            iY += mRowHeight;
                            if (iH < 4 && this.mView.TextBottom[iH] == 1)
                            {
                                iY += mRowHeight;
                                NextI++;
                                if (iH + NextI >= iiRow)
                                    break;
                            }
                        }
                    }

                    // Skipped when both ends lie below the visible height, which is measured here
                    // without the origin's y.
                    if (mY1 > VisibleClientHeight && tHop > VisibleClientHeight)
                        continue;

					lineColor = Color.Black;

					int Shape0 = 0, Shape1 = 0, Shape2 = 0;

					if(xTask.LinkColor.Contains(this.mView.Name))
					{
						lineColor = (Color) xTask.LinkColor[this.mView.Name];
						Shape0 = (int) xTask.Metrics.ShapeStart[this.mView.Name];
						Shape2 = (int) xTask.Metrics.ShapeFinish[this.mView.Name];
						Shape1 = (int) xTask.Metrics.ShapeMiddle[this.mView.Name];
					}

					int x1 = Shape0 * triangleHeight * -1 + (int) ((xTask.Start.Ticks - mSDate.Ticks)/(float)TimeSpan.TicksPerDay*step);
					int x2 = Shape2 * triangleHeight + (int) ((xTask.Finish.Ticks - mSDate.Ticks)/(float)TimeSpan.TicksPerDay*step);

					int x3 = Shape0 * triangleHeight * -1 + (int) ((task.Start.Ticks - mSDate.Ticks)/(float)TimeSpan.TicksPerDay*step);
					int x4 = Shape2 * triangleHeight + (int) ((task.Finish.Ticks - mSDate.Ticks)/(float)TimeSpan.TicksPerDay*step);

					// Without middle or finish shapes, the finish x is placed two triangle heights
					// after the start x.
					if(Shape1 == 0 && Shape2 == 0)
						x2 = x1 + 2*triangleHeight;
					if(Shape1 == 0 && Shape2 == 0)
						x4 = x3 + 2*triangleHeight;
					x1 += mPoint.X;
					x2 += mPoint.X;
					x3 += mPoint.X;
					x4 += mPoint.X;

					int tr1, tr2;

					// The same four relation shapes as in DrawLinks2, with the y values found by
					// the scan above.
					switch (xMPPRelation.Type)
					{
						case RelationEnum.FinishToFinish:
							mY1 += mRowHeight/2;
							ClientWidth = (x4 > x2 ? x4 : x2) + gap;

							if(RowN0 >= 0 && mY1 <= VisibleClientHeight + mPoint.Y)
								g.DrawLine (new Pen(lineColor), x2, mY1, ClientWidth, mY1);

							mY0 = tHop + mRowHeight/2;

							g.DrawLine (new Pen(lineColor), ClientWidth, mY1, ClientWidth, mY0);

                            if (RowN1 >= 0 && tHop <= VisibleClientHeight + mPoint.Y)
                            {
                                g.DrawLine (new Pen(lineColor), ClientWidth, mY0, ClientWidth - gap, mY0);
                                mTriangle[0].X = ClientWidth - gap + triangleWidth;
                                mTriangle[0].Y = mY0 - summaryHeight/2;
                                mTriangle[1].X = ClientWidth - gap + triangleWidth;
                                mTriangle[1].Y = mY0 + summaryHeight/2;
                                mTriangle[2].X = ClientWidth - gap;
                                mTriangle[2].Y = mY0;
                                g.FillPolygon (new SolidBrush (lineColor), mTriangle);
                            }
                            break;

                        case RelationEnum.FinishToStart:
                            mY1 += mRowHeight / 2;
                            ClientWidth = (x3 > x2 ? x3 : x2) + gap / 2;
                            if (RowN0 >= 0 && mY1 <= VisibleClientHeight + mPoint.Y)
                                g.DrawLine(new Pen(lineColor), x2, mY1, ClientWidth, mY1);

                            if (x3 - x2 > triangleHeight * -2)
                            {
                                mY0 = RowN0 < RowN1 ? tHop : tHop + mRowHeight;
                                g.DrawLine (new Pen(lineColor), ClientWidth, mY1, ClientWidth, mY0);
                                if (RowN1 >= 0 && tHop <= VisibleClientHeight + mPoint.Y)
                                {
                                    tr1 = RowN0 < RowN1 ? 1 : -1;
                                    tr2 = RowN0 < RowN1 ? 0 : -1;
                                    mTriangle[0].X = ClientWidth - summaryHeight/2;
                                    mTriangle[0].Y = mY0 + (arrowHeight - triangleWidth)*tr1 + tr2;
                                    mTriangle[1].X = ClientWidth + summaryHeight/2;
                                    mTriangle[1].Y = mY0 + (arrowHeight - triangleWidth)*tr1 + tr2;
                                    mTriangle[2].X = ClientWidth;
                                    mTriangle[2].Y = mY0 + arrowHeight*tr1 + tr2;
                                    g.FillPolygon(new SolidBrush(lineColor), mTriangle);
                                }
                            }
                            else // рисовать в противоположном прессе
                            {
                                tr1 = RowN0 < RowN1 ? 1 : -1;
                                if (RowN0 >= 0 && mY1 <= VisibleClientHeight + mPoint.Y) // top vertical line
                                {
                                    g.DrawLine(new Pen(lineColor), ClientWidth, mY1, ClientWidth, mY1 + mRowHeight/2*tr1);

                                    mY1 += mRowHeight / 2 * tr1;
                                    g.DrawLine (new Pen(lineColor), x3 - gap, mY1, ClientWidth, mY1);
                                }
                                g.DrawLine (new Pen(lineColor), x3 - gap, mY1, x3 - gap, tHop + mRowHeight/2);
                                if (RowN1 >= 0 && tHop <= VisibleClientHeight + mPoint.Y)
                                {
                                    g.DrawLine (new Pen(lineColor), x3 - gap, tHop + mRowHeight/2, x3, tHop + mRowHeight/2);

                                    ClientWidth = x3;
                                    mY0 = tHop + mRowHeight/2;
                                    mTriangle[0].X = ClientWidth - triangleWidth;
                                    mTriangle[0].Y = mY0 - summaryHeight/2;
                                    mTriangle[1].X = ClientWidth - triangleWidth;
                                    mTriangle[1].Y = mY0 + summaryHeight/2;
                                    mTriangle[2].X = ClientWidth;
                                    mTriangle[2].Y = mY0;
                                    g.FillPolygon(new SolidBrush(lineColor), mTriangle);
                                }
                            }
							break;

						case RelationEnum.StartToFinish:
							mY1 += mRowHeight/2;
							ClientWidth = x1 - gap;
							if(RowN0 >= 0 && mY1 <= VisibleClientHeight + mPoint.Y)
							{
								g.DrawLine (new Pen(lineColor), x1, mY1, ClientWidth, mY1);
								g.DrawLine (new Pen(lineColor), ClientWidth, mY1, ClientWidth, RowN0 < RowN1 ? mY1 + mRowHeight/2 : mY1 - mRowHeight/2);
								g.DrawLine (new Pen(lineColor), ClientWidth, RowN0 < RowN1 ? mY1 + mRowHeight/2 : mY1 - mRowHeight/2, x4 + gap, RowN0 < RowN1 ? mY1 + mRowHeight/2 : mY1 - mRowHeight/2);
							}
							mY1 = RowN0 < RowN1 ? mY1 + mRowHeight/2 : mY1 - mRowHeight/2;
							ClientWidth = x4 + gap;
							mY0 = tHop + mRowHeight/2;
							g.DrawLine (new Pen(lineColor), ClientWidth, mY1, ClientWidth, mY0);
							if(RowN1 >= 0 && tHop <= VisibleClientHeight + mPoint.Y)
							{
								g.DrawLine (new Pen(lineColor), ClientWidth, mY0, ClientWidth - gap, mY0);
								mTriangle[0].X = ClientWidth - gap + triangleWidth;
								mTriangle[0].Y = mY0 - summaryHeight/2;
								mTriangle[1].X = ClientWidth - gap + triangleWidth;
								mTriangle[1].Y = mY0 + summaryHeight/2;
								mTriangle[2].X = ClientWidth - gap;
								mTriangle[2].Y = mY0;
                                g.FillPolygon(new SolidBrush(lineColor), mTriangle);
                            }
                            break;

                        case RelationEnum.StartToStart:
                            mY1 += mRowHeight / 2;
                            ClientWidth = (x3 < x1 ? x3 : x1) - gap;
                            if (RowN0 >= 0 && mY1 <= VisibleClientHeight + mPoint.Y)
                                g.DrawLine(new Pen(lineColor), x1, mY1, ClientWidth, mY1);
                            mY0 = tHop + mRowHeight / 2;
                            g.DrawLine(new Pen(lineColor), ClientWidth, mY1, ClientWidth, mY0);
                            if (RowN1 >= 0 && tHop <= VisibleClientHeight + mPoint.Y)
                            {
                                g.DrawLine(new Pen(lineColor), ClientWidth, mY0, x3, mY0);
                                ClientWidth = x3 - gap;
                                mTriangle[0].X = ClientWidth + gap - triangleWidth;
                                mTriangle[0].Y = mY0 - summaryHeight/2;
                                mTriangle[1].X = ClientWidth + gap - triangleWidth;
                                mTriangle[1].Y = mY0 + summaryHeight/2;
                                mTriangle[2].X = ClientWidth + gap;
                                mTriangle[2].Y = mY0;
                                g.FillPolygon(new SolidBrush(lineColor), mTriangle);
                            }
                            break;
                    }
                }
			}
		}

        /// <summary>
        /// Positions the view's free drawings for one layer and draws them. inFront selects the
        /// layer: 0 for the drawings behind the bars and 1 for those in front. A drawing is
        /// anchored either to a date and a vertical offset, or to a task's last drawn bar.
        /// </summary>
        private void DrawDrawings(Graphics g, Point startPoint, Size size, Point Zoom, DateTime start, int startTask, int inFront)
        {
            // A view without a drawing list draws nothing.
            if (mView.Drawings == null)
                return;

            float mStep = GanttUnit.GetStep(
                mTimescale, mFile.DatePattern,
                mTimescale.BottomTier.Units,
                mTimescale.Size,
                mTimescale.BottomTier.Count,
                mTimescale.BottomTier.Units == mTimescale.MiddleTier.Units &&
				mTimescale.BottomTier.Count == mTimescale.MiddleTier.Count,
                Zoom.X);

            foreach (Drawing lineTel in mView.Drawings)
            {
                if (inFront == lineTel.ZOrder)
                {
                    if (lineTel.AttachedToTimescale)
                    {
                        Point p1 = new Point(0, 0);

                        // A timescale-anchored drawing's x is its date's offset in days from the
                        // left date, times the step.
                        p1.X = startPoint.X + (int)(((lineTel.Pos_Date_Tml.Ticks - start.Ticks) / (float)TimeSpan.TicksPerDay - 0) * mStep);

                        int lastYAdd = 0;
                        int index = -1;
                        // lastYAdd sums the zoomed heights of shown rows scrolled off above, so
                        // the drawing moves up with the chart. The loop stops at the first entry
                        // whose Index reaches startTask.
                        foreach (Task xTask in AllTasks)
                        {
                            index++;
                            if (mCollapsed[index].Index >= startTask)
                                break;
                            if (mCollapsed[index].Level != 0)
                                continue;

                            int mUnitSize = Math.Max(this.mView.MinRowHeight, this.mView.GLayout.BarHeight);

                            int Rows = mView.BarRows;
                            for (int ii = 0; ii < mView.BarRows; ii++)
                                Rows += mView.TextTop[ii] + mView.TextBottom[ii];

                            int iRow = 0;
                            if (xTask.Styles.Contains(mView.Name))
                            {
                                iRow = ((Format)(xTask.Styles[mView.Name])).Rows;
                            }
                            int switchingCount = iRow == 0 ? Math.Max(Rows, mView.Table.RowHeight) : Math.Max(Rows, iRow);
                            lastYAdd += switchingCount * mUnitSize * Zoom.Y / 100;
                        }

                        // The y is the drawing's stored vertical position, less the scrolled
                        // height, from the area origin.
                        p1.Y = startPoint.Y + lineTel.Pos_V_Tml - lastYAdd;
                        lineTel.Draw(g, p1, Zoom);
                    }
                    else
                    {
                        // A task-anchored drawing is found through the file's TasksIDs table, and
                        // nothing is drawn when that task is missing.
                        Task xTask = (Task)mFile.TasksIDs[lineTel.Pos_ID_Task];
                        if (xTask != null)
                        {
                            Point p1 = new Point(0, 0);

                            p1.X = xTask.DrawOffset.X;
                            p1.Y = xTask.DrawOffset.Y;

                            // The attachment point picks the bar's start or its finish as the
                            // anchor x.
                            if (lineTel.AttachmentPoint == (int) AttachmentPoint.Start)
                            {
                                p1.X += xTask.DrawStart;
                            }
                            else
                            {
                                p1.X += xTask.DrawFinish;
                            }
                             p1.X += lineTel.Pos_H_Task + startPoint.X;
                             p1.Y += lineTel.Pos_V_Task + startPoint.Y;

                            // Drawn only when the task still has a non-zero draw position. All
                            // zeros means DrawTasks did not draw it in the last pass that ran.
                            if (xTask.DrawFinish != 0 || xTask.DrawOffset.X != 0 || xTask.DrawOffset.Y != 0 || xTask.DrawStart != 0)
                            	{
                                lineTel.Draw(g, p1, Zoom);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search for the first entry whose Index equals the given shown-row number. Because
        /// a hidden entry repeats the number of the shown row before it, the first match is that
        /// shown row. It returns -1 when no entry has that number.
        /// </summary>
        public int RealIndexForCollapsedWithIndexField(int index)
        {
            int realIndex = -1;
            foreach (Collaps collaps in this.mCollapsed)
            {
                realIndex++;
                if (collaps.Index == index)
                    return realIndex;
            }
            return -1;
        }

        public void NumberOfRowsForRowChanged(int RowRealIndex, int NewNumberOfRows)
		{
            // Throws unless AllTasks and mCollapsed are the same length, since the index below is
            // used for both.
            if (AllTasks.Count != this.mCollapsed.Length)
                throw new Exception("Gantt.NumberOfRowsForRowChanged: AllTasks.Count - mCollapsed.Length = " + (AllTasks.Count - this.mCollapsed.Length).ToString());
            
            // RowRealIndex is a position in AllTasks, not a shown-row number. Out-of-range values
            // throw.
            if (0 <= RowRealIndex && RowRealIndex < this.mCollapsed.Length)
            {
                Collaps xCollaps = this.mCollapsed[RowRealIndex];

                int index = RowRealIndex;
                if (0 <= index && index < AllTasks.Count)
                {
                    Task xTask = (Task) AllTasks[index];
                    // The style is looked up under ViewName but read under mView.Name. The
                    // constructor sets both from the same view.
                    if (xTask.Styles.Contains(ViewName))
                    {
                        Format f = ((Format)(xTask.Styles[mView.Name]));
                        f.Rows = NewNumberOfRows;
                    }
                    else
                    {
                        // A task with no style for this view gets a new Format that holds only the
                        // new row count.
                        Format xF = new Format();
                        xF.Rows = NewNumberOfRows;
                        xTask.Styles[ViewName] = xF;
                    }
                }
                else
                {
                    throw new Exception("Gantt.NumberOfRowsForRowChanged: index=" + index + "  mCollapsed.Length=" + mCollapsed.Length);
                }
            }
            else
            {
                throw new Exception("Gantt.NumberOfRowsForRowChanged: RowRealIndex=" + RowRealIndex + "  mCollapsed.Length=" + mCollapsed.Length);
            }
		}

		/// <summary>
		/// Undoes one level of collapse for the count entries after index, skipped past a hidden
		/// summary row. Example: index 2, mDStart 1 and count 3 touch entries 4, 5 and 6. An
		/// out-of-range entry throws, and the error is reported through ErrorHandler instead of
		/// being passed on.
		/// </summary>
		public void Expand(int index, int count)
		{
			try
            {
                for (int ii = 1; ii <= count; ii++)
                {
                    this.mCollapsed[index + this.mDStart + ii].Level--;
                }
                int iHop = -1;
                // Renumbering gives each shown entry the next row number from 0 and each hidden
                // entry the number of the shown entry before it. The last number plus one is the
                // shown count.
                for (int ii = mDStart; ii < this.mCollapsed.Length; ii++)
                {
                    Collaps xCollaps = this.mCollapsed[ii];
                    if (xCollaps.Level == 0)
                        iHop++;
                    xCollaps.Index = iHop;
                    this.mCollapsed[ii] = xCollaps;
                }

                this.mVisibleCount = iHop + 1;
            }
            catch (Exception ex)
			{
                ErrorHandler.ShowError(this.Name, "Expand", ex);
			}
		}

		/// <summary>
		/// Adds one level of collapse to the same entries that Expand would touch for the same
		/// index and count. An entry that is already hidden goes deeper and needs as many Expands
		/// to return.
		/// </summary>
		public void Collapse(int index, int count)
		{
			try 
            {
                for (int ii = 1; ii <= count; ii++)
                {
                    this.mCollapsed[index + this.mDStart + ii].Level++;
                }
                int iHop = -1;
                // The same renumbering as Expand, so Index and mVisibleCount match the new Levels.
                for (int ii = mDStart; ii < this.mCollapsed.Length; ii++)
                {
                    Collaps xCollaps = this.mCollapsed[ii];
                    if (xCollaps.Level == 0)
                        iHop++;
                    xCollaps.Index = iHop;
                    this.mCollapsed[ii] = xCollaps;
                }

                this.mVisibleCount = iHop + 1;
            }
			catch (Exception ex)
			{
                ErrorHandler.ShowError(this.Name, "Collapse", ex);
			}
		}

		/// <summary>
		/// Only the collapse table is released here. The task list, view and file remain referenced
		/// by this object.
		/// </summary>
		public void Dispose()
		{
            this.mCollapsed = null;
		}
    }
}
