/*
 * Builds and paints a resource-usage grid in which each row is a resource, a task or an
 * assignment, and each column is one bottom-tier timescale period. The constructor picks a
 * timescale, borrowing and cloning one from a Gantt view if needed, and aligns mStart and mFinish
 * to the bottom tier. It then creates the duration cache and the header and background drawers,
 * and fills RUInfoCol, the flat ordered row list that all later methods index into. Draw sets the
 * column width and calls DrawResourceUsage, which asks the cache for the work in every visible
 * cell and draws it over calendar shading and a dotted grid. Expand and Collapse change row
 * visibility and YOffset in 17-pixel steps. Every zoom or timescale change repeats one sequence:
 * recompute mStart and mFinish, replace the cache, reset the header date and the scroll bar, and
 * invalidate both panels.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Velvario.HPV7;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Screens.Task_Usage;
using Velvario.HPV_Solo.Utils;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Screens.Resource_Usage;
using static Velvario.HPV7.Mpp.DrawShape;  //makeFriendly

namespace Velvario.HPV_Solo.Screens.Resource_Usage
{
	/// <summary>
	/// Holds the state of one resource-usage pane, either upper or lower. Dispose releases the
	/// cache and empties the row list.
	/// </summary>
	public class ResourceUsageGen : IDisposable
	{
		public ScreenControl Screen;
		/// <summary>
		/// Passed as the source name to ErrorHandler.ShowError in every catch block, so errors are
		/// reported and not rethrown.
		/// </summary>
		string Name = "ResourceUsageGen";
		/// <summary>
		/// The constructor sets this culture's short date pattern to MM/dd/yyyy.
		/// </summary>
		CultureInfo en = new CultureInfo("en-us");
		public int ZoomX = 100;
		Point hPoint = new Point(0, 0);
		bool IsUserDate = false;
		public int numberVisibleTasks = 30;
		Font font = new Font("Arial", 8);
		public DrawHeader mHeader;
		public Timescale mTimescale;
		public PanelDB panelHeader;
		public PanelResUsage panelUsage;
		//
		public DateTime mProjectStart, mProjectFinish;
		public DateTime Date;
		public DateTime mStart, mFinish;
		public DrawBackground mBackground; 
		public ArrayList mCalendars;
		public int mProjectCalendar;
		public int prevLine = -1;	//makeFriendly: should be deprecated.  ScreenScroll uses prevLine to scroll.
		public bool firstTime = true;  // To track if this is our first time through this screen.
		
		/// <summary>
		/// Per-period duration lookup used for every cell. It is replaced after each change to the
		/// timescale units or start, so it must be rebuilt before the next paint.
		/// </summary>
		public RUCachedColumns Cache;
		//
		public MPPFile mFile;
		public ViewData mView;
		public DateTime startDate, endDate;
		/// <summary>
		/// 1 when the project summary task is hidden and the first task has UniqueID 0, otherwise
		/// 0. It is only set when the file has tasks.
		/// </summary>
		private int mppNumDiff;
		public UnitUsage unit;
		private DateTime hDate;
		private int m_hScroll;	// Need to track Horizontal Scroll.
		/// <summary>
		/// The setter keeps pixelStart equal to m_hScroll * unit.width, so unit must already exist.
		/// For example, a value of 3 with a width of 50 gives pixelStart 150.
		/// </summary>
		public int hScroll
		{	get { return m_hScroll; }
			set
			{	m_hScroll = value;
				pixelStart = m_hScroll*unit.width;
			}
		}	
		public int vScroll;
		public HScrollBar hScrollBar;	//makeFriendly: should be deprecated.  Use hScroll
		//
		private int pXOffset;      //makeFriendly
		private int pixelStart;
		/// <summary>
		/// Rows in drawing order. Indexes into this list are what _Highlight, taskStart and
		/// FindVisibleIndex work with.
		/// </summary>
		public TaskUsageInfoCollection RUInfoCol;
		public int gWidth;
		private Point pBackPoint;
		public Zoom zoom;
		// !!! Access the parent Screen Control.
		public ScreenControl ScreenControlParent;	// $CON
		/// <summary>
		/// Highlight == the selected, or focused row.  This is the row the
		/// mouse clicks on.  Its highlight color is green by default, but this
		/// can be controlled by an option in EditOptionsDialog.UserInterface				
		/// </summary>
		private int _Highlight = -1;	//used in ProjectRun.ProjectRun_DragEnter to place highlight	
		
		/// <summary>
		/// Determines whether we should write only Work Incomplete
		/// or Work Complete tasks to the report.
		/// </summary>
		private bool workComplete = false;
		/// <summary>
		/// When either flag is true, GenerateResUsageInfo removes task rows whose remaining work is
		/// above zero (workComplete) or exactly zero (workIncomplete). Both default to false.
		/// </summary>
		private bool workIncomplete = false;
		//
		/// <summary>
		/// Only used when printing.  Keeps track of becoming a new row
		/// for printing when the timescale can't be reduced any smaller
		/// to fit the row on a single page. $PRT
		/// </summary>
		public int mPrevLine = -1;
		public DateTime mPrintStart, mPrintFinish;
		public DateTime mPrintDate;
		public DrawHeader mPrintHead;
		public DrawBackground mPrintBack;
		
		
		/// <summary>
		/// A null file, or a file with no tasks (mFile is then set to null), leaves default dates
		/// and builds no rows. A null view skips all timescale, cache and drawer setup, so Cache
		/// and mTimescale stay null and DrawResourceUsage returns at once.
		/// </summary>
		public ResourceUsageGen(MPPFile mFile_ref, ViewData _View, PanelResUsage panelResUsageGen, ScreenControl _Screen)
		{
			//
			Screen = _Screen;
			
			en.DateTimeFormat.ShortDatePattern = "MM/dd/yyyy";
			mFile = mFile_ref;
			mView = _View;

			if(mFile != null)
			{
				if(_View != null)
				{
					mProjectStart = mFile.ProjectHeader.StartDate;
					mProjectFinish = mFile.ProjectHeader.FinishDate;
					//
					mTimescale = Screen.IsLower ? _View.LowerTimescale : _View.Timescale;
					// With no timescale on this view, the first non-null Gantt view's timescale is
					// used. If none exists, construction throws.
					if(mTimescale == null)  //$TSX  cl
					{	//Get the default gantt timescale, from another view, if current view has no gantt timescale
						ViewData GanttView = null;
						foreach(ViewData vw in mFile.Views.Values)
							if(vw != null && vw.Timescale != null && vw.ScreenType == ScreenTypes.Gantt)
							{	GanttView = vw;
								break;
							}
						if(GanttView == null)  throw new Exception("can't find gantt view");
						mTimescale = GanttView.Timescale;
						if(mTimescale == null)  throw new Exception("null timescale");
						// The clone, not the Gantt view's own object, is the one stored on the
						// active view and edited later by zooming.
						mTimescale = (Timescale)mTimescale.Clone();
		//Gantt uses similar code.  There is a middle timescale for an option that we are not using.
						Global.app.activeView.View.Timescale = mTimescale;	// save the new timescale for the current view $TSX
					}
					// When Show is 1, the bottom tier is replaced by the middle tier before any
					// dates are computed from BottomTier.
					if(mTimescale.Show == 1)  mTimescale.BottomTier = mTimescale.MiddleTier;  // make the timescale consistent
					mTimescale.MinSize = Timescale.USAGE_DEFAULT_SIZE;
					//
					mStart = GanttUnit.SetStartCount(mProjectStart, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
					mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
					Date = mStart;

					// Dispose the cache if cache variable is not null.
					if(Cache != null)
					{	Cache.Dispose();
						Cache = null;
					}
					Cache = new RUCachedColumns(mFile);
					//
					mCalendars = mFile.BaseCalendars;
					mProjectCalendar = mFile.GetProjectCalendar().UniqueID;
					//
					mHeader = new DrawHeader(_View, mTimescale, Date, mProjectStart, mProjectFinish, mFile.DatePattern, panelHeader, -1); // $TH
					mHeader.SetDate(Date);  // $TH
					//
					mBackground = new DrawBackground(_View, mTimescale, mStart, mFile.ProjectHeader.StartDate, mFile.ProjectHeader.FinishDate, mFile.DatePattern, panelUsage, -1);
					mBackground.SetDate(Date);
					
					// The cast throws if the panel's grandparent control is not a ScreenControl.
					ScreenControlParent = (ScreenControl)panelResUsageGen.Parent.Parent; // $CON
					if(panelHeader != null) panelHeader.DoubleClick += new EventHandler(panelHeader_DoubleClick);
				}
				//
				startDate = mFile.ProjectHeader.StartDate;
				// Rebuilding from year, month and day drops the time of day, so both bounds fall
				// on midnight.
				startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day);
				endDate = mFile.ProjectHeader.FinishDate;
				endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day);
				endDate.AddDays(1);
				
				// With no tasks the file is dropped (mFile = null). Later checks then treat the
				// pane as having no project: no rows are built and Draw paints only a white
				// background.
				if(mFile.AllTasks.Count > 0)
				{
					if(mFile.ProjectHeader.ShowProjectSummaryTask == true)
						mppNumDiff = 0;
					else if(((Task)mFile.AllTasks[0]).UniqueID == 0)
						mppNumDiff = 1;
					else
						mppNumDiff = 0;
				}
				else mFile = null;
			}
			else
			{
				// Without a file the range defaults to today through one month later.
				startDate = DateTime.Today;
				endDate = DateTime.Today.AddMonths(1);
			}

			if(mFile != null)
			{
				firstTime = true;
			}
			numberVisibleTasks = -mppNumDiff;
			
			// Zero ticks is DateTime.MinValue, meaning the start date was never set, so the
			// current time is used instead.
			if(startDate.Ticks == 0)
				startDate = DateTime.Now;
			
			hDate = new DateTime(startDate.Ticks);
			// unit supplies the row height used by GenerateResUsageInfo and the column width used
			// by the hScroll setter.
			unit = new UnitUsage(mFile, startDate, true);
			zoom = new Zoom(unit);
			
			pBackPoint = new Point(0, 0);
			if(mFile != null)
			{
				// firstTime stays true until the rows exist. Expand returns early while it is
				// true, so expand requests that arrive during construction are ignored.
				GenerateResUsageInfo(panelResUsageGen, true);
				firstTime = false;
			}
		}

        /// <summary>
        /// Draw the gantt usage chart.  If highlighted row, draw a green box.
        /// </summary>
		public void Draw(Graphics g)
		{
			// Exceptions are reported through ErrorHandler and not rethrown, so a failed paint
			// leaves the panel cleared.
			try
			{	g.Clear(Color.White);

				#region adjust resource usage min size
	// use approx same code as in gantt view
				unit.width =
						(mTimescale != null && mFile != null) ?
					(int)GanttUnit.GetStep(mTimescale, mFile.DatePattern, mTimescale.BottomTier.Units, mTimescale.Size, mTimescale.BottomTier.Count,
						mTimescale.BottomTier.Units == mTimescale.MiddleTier.Units && mTimescale.BottomTier.Count == mTimescale.MiddleTier.Count, 100)
						: 50;
				#endregion

				// Drawing starts at row vScroll and fills the whole usage panel at 100% zoom, in
				// screen mode.
				if(mFile != null)  DrawResourceUsage(g, hPoint, mStart, mFinish, panelUsage.Width, panelUsage.Height, vScroll, 100, 100, false);
			}
			catch(Exception e_Uncaught)
			{	ErrorHandler.ShowError(Name, "Draw", e_Uncaught);	//catch any uncaught exception
			}
		}

		/// <summary>
		/// Draws rows starting at taskStart and columns starting at mStart. ZoomX and ZoomY are
		/// percentages. Returns true when no cell had a positive duration, and also on early exit
		/// or on error.
		/// </summary>
		public bool DrawResourceUsage(Graphics g, Point hPoint, DateTime mStart, DateTime mFinish, int hWidth,
			int hHeight, int taskStart, int ZoomX, int ZoomY, bool IsPrinting)
		{
			bool blank = true;

			try
			{	// mTimescale==null when project is null, this would cause exception.
				if(mTimescale == null || Cache == null) return blank;
				// A MinRowHeight of 0 is replaced by 18 and written back to the view. The row
				// height is that value scaled by ZoomY, so ZoomY 50 gives 9 pixels.
				if(mView.MinRowHeight == 0) mView.MinRowHeight = 18;
				int vWidth, vHeight = mView.MinRowHeight * ZoomY / 100;

				int x = 0, y = 0;
				Rectangle vRect;
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Far;
				format.Trimming = StringTrimming.Character;
				format.FormatFlags = StringFormatFlags.NoWrap;

				Pen vBackDashed = new Pen(Brushes.Black, 1);
				vBackDashed.DashStyle = DashStyle.Dot;

				#region get vWidth
				// The cell width comes from the timescale at ZoomX and is separate from
				// unit.width, which Draw sets.
				vWidth = GanttUnit.GetUnitSize(mTimescale, mFile.DatePattern, ZoomX, false, 50);
				#endregion

				MPXCalendar myCalendarBase = null;
				// If the timescale's calendar id is not found, the project calendar is used and
				// its id is written back to the timescale.
				if(mTimescale != null && Global.app.mFile != null)
					myCalendarBase = Global.app.mFile.getCalendarByUniqueID(mTimescale.Calendar);
				if(myCalendarBase == null)
				{	myCalendarBase = Global.app.mFile.GetProjectCalendar();
					if(mTimescale != null)  mTimescale.Calendar = myCalendarBase.UniqueID;
				}

				#region set colors
				TaskUsageInfo vTaskUsageInfo;
				DateTime vDate1, vDate2;
				MPXDuration myDuration;
				Font vFont = null;
				
				bool IsTask;
				Color sColor, hBackColor = Color.White;
				sColor = TimescaleDialog.ColorItems[mTimescale.Color].Color;
				string sText;

				// vHatchBrush is white on white, so it paints a plain white cell.
				Brush vHatchBrush = new HatchBrush(HatchStyle.Cross, Color.White, Color.White),
					rWeekEndBrush = new HatchBrush(HatchStyle.Percent25, Color.Yellow, Color.White),
					timescalePatternBrush = ScreenGantt.GetHatchBrush(mTimescale.Pattern, ref sColor, ref hBackColor),
					hColorBrush = new SolidBrush(XPTheme.SystemColors_CellBackground), vBrush;
				#endregion

				// Keyed by column start date. Every row shares the same columns, so each column's
				// working-time check runs once per paint: 0 means working, 2 means non-working.
				Hashtable mCalendarIsNotWeekend = new Hashtable(0);	// keep track of calendar days which aren't weekend
			
				// y begins one row above the first row, because each drawn row adds vHeight before
				// painting. On screen it also skips the header height plus one pixel.
				y = hPoint.Y-vHeight;
                if(IsPrinting==false) y += panelHeader.Height+1;	//$BUG clear problem

				// numberOfRows starts at 1 and grows once per drawn row. Columns are counted only
				// while the first drawn row is painted (numberOfRows == 2), giving 1 plus that
				// row's column count for the grid.
				int numberOfColumns = 1;		//$N is the minimum for first (fictitious) assignment
				int numberOfRows    = 1;
				#region draw data
				// When printing, drawing stops at the last row or when another row would not fit.
				// On screen it continues until the panel bottom, so indexes past the end of the
				// list give null info and draw as empty background rows. Hidden rows consume an
				// index but no space.
				for(int i_v = taskStart; (IsPrinting)? (i_v < RUInfoCol.Count && !(y + 2 * vHeight > hPoint.Y + hHeight)) : (y < hPoint.Y + hHeight); i_v++)
				{
					//
					vTaskUsageInfo = (i_v < RUInfoCol.Count) ? RUInfoCol[i_v] : null;
					if(vTaskUsageInfo == null || vTaskUsageInfo.isVisible)
					{
						IsTask = vTaskUsageInfo != null && vTaskUsageInfo.objUsage != null && vTaskUsageInfo.objUsage is Task;
						vFont = null;
						x = hPoint.X;
						y += vHeight;								//$YP vertical dimension of a row
						numberOfRows++;
						// When printing, only whole columns are drawn; on screen a partly visible
						// last column is also painted.
						for(vDate1 = mStart; (IsPrinting)? x+vWidth <= hPoint.X + hWidth : x < hPoint.X + hWidth;
							vDate1 = GanttUnit.AddUnit(vDate1, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count))
						{
							vDate2 = GanttUnit.AddUnit(vDate1, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count);
							// The assignment is looked up in preference to objUsage. The second
							// lookup uses the key "Unassigned" when the row has neither, or
							// retries with objUsage when the first lookup returned null.
							myDuration = (vTaskUsageInfo != null && (vTaskUsageInfo.objUsage != null || vTaskUsageInfo.ResAssign != null)) ?
								Cache.GetDuration((vTaskUsageInfo.ResAssign != null) ? (object)vTaskUsageInfo.ResAssign : vTaskUsageInfo.objUsage, vDate1, vDate2) : null;

							if(myDuration == null && vTaskUsageInfo != null)
								myDuration = Cache.GetDuration(
									(vTaskUsageInfo.objUsage == null && vTaskUsageInfo.ResAssign == null)?
									"Unassigned" : vTaskUsageInfo.objUsage, vDate1, vDate2);

							int index;
							if(!mCalendarIsNotWeekend.Contains(vDate1))  // store result of calendar lookup to improve performance in calendar false case
							{	index = myCalendarBase.isWorkingRange(vDate1.AddSeconds(1), vDate2.AddSeconds(-1)) ? 0 : 2;
								mCalendarIsNotWeekend.Add(vDate1, index);
							}
							else
								index = (int)mCalendarIsNotWeekend[vDate1];
							// Non-working periods get the timescale pattern. Working periods on
							// rows that are neither assignments nor tasks, such as resource rows
							// and empty rows, get the yellow hatch. Assignment and task rows stay
							// white.
							if(index != 0 && index != 1)
								vBrush = timescalePatternBrush;
							else if ((vTaskUsageInfo == null || vTaskUsageInfo.ResAssign == null) && !IsTask)
								vBrush = rWeekEndBrush;
							else
								vBrush = vHatchBrush;
							// The -1 offset lines the cell up with the grid lines, which are drawn
							// starting at hPoint.X-1 and one pixel higher.
							vRect = new Rectangle(x - 1, y - 1, vWidth, vHeight);  // $GRIDLINE: How come we need to take one off here???? Shouldn't we be adding one instead?
							// The highlight colour replaces the background only on screen, only
							// for the highlighted row, and only when the ShowHighlight setting is
							// on.
							g.FillRectangle((i_v == _Highlight && !IsPrinting &&
								Global.app.AppSettings.ShowHighlight) ? hColorBrush : vBrush, vRect);
							if(myDuration != null && myDuration.Duration > 0)
							{	blank = false;
								// A positive duration implies vTaskUsageInfo is not null, because
								// both lookups above require it. The value is converted before
								// formatting, and the work formatter receives it multiplied by
								// 60000.
								myDuration.convertToUnits(1);
								// Assignments to a resource whose IsWork() is false show a number
								// in the file's currency format; every other row shows short work
								// text.
								if(vTaskUsageInfo.ResAssign != null && vTaskUsageInfo.ResAssign.Resource != null && !vTaskUsageInfo.ResAssign.Resource.IsWork())
									sText = MPPUtility.FormatNumber((decimal)myDuration.Duration, mFile.CurrencyFormat);
								else
									sText = (new MPPWork(mFile, myDuration.Duration*60000)).ToStringShort(Global.app.Lang);
								// The font is chosen once per row, from the first non-empty cell,
								// and is rescaled only when ZoomY is not 100.
								if(vFont == null)
								{	vFont = vTaskUsageInfo.font;
									if(ZoomY != 100)  vFont = new Font(vTaskUsageInfo.font.Name, vTaskUsageInfo.font.Size * ZoomY / 100, vTaskUsageInfo.font.Style, GraphicsUnit.Point);
								}
								// Periods the cache marks as overallocated are drawn in red.
								if(myDuration.Overallocated)
									g.DrawString(sText, vFont, Brushes.Red, vRect, format);
								else
									g.DrawString(sText, vFont, Brushes.Black, vRect, format);
							}
							x = x + vWidth;
							if(numberOfRows == 2)
                                numberOfColumns++;  //$N for the first assignment line
						}
					}
				}
				#endregion draw data

				#region draw grid
				// Grid lines start one pixel left of and above the cells, matching the -1 cell
				// offset.
				x = hPoint.X-1;
				y = hPoint.Y-vHeight-1;
				if(IsPrinting==false) y += panelHeader.Height+1;	//$BUG z clear problem

				// gridBottom and gridRight come from the counts gathered while drawing, so the
				// grid covers exactly the painted area.
				int gridBottom = y + vHeight * numberOfRows;
				int gridRight = x + vWidth * numberOfColumns;  //$N
                int i_r;
                // The loop runs numberOfColumns + 1 times so the right edge is closed. For
                // example, 3 counted columns draw 4 vertical lines.
                for(i_r = 0; i_r <= numberOfColumns; i_r++)
				{
					g.DrawLine(vBackDashed, x, y, x, gridBottom);
					x = x + vWidth;
				}
				x = hPoint.X-1;
				for(i_r = 0; i_r <= numberOfRows; i_r++)
				{
					g.DrawLine(vBackDashed, x, y, gridRight, y);
					y = y + vHeight;
				}
                #endregion
			}
			catch(Exception e_Uncaught)
			{
				ErrorHandler.ShowError(Name, "DrawTasksUsage", e_Uncaught);	//catch any uncaught exception
			}
			return blank;
		}

		/// <summary>
		/// Returns the index of the row whose Resource has this UniqueID. For an id of 0 or less,
		/// returns the first row with a null objUsage. Returns 0 when nothing matches, which cannot
		/// be told apart from a match at row 0.
		/// </summary>
		private int FindParentResource(int resourceUniqueID)
		{	int i;
			try
			{	for(i = 0; i < RUInfoCol.Count; i++)
					if(resourceUniqueID > 0)
					{	if(!(RUInfoCol[i].objUsage is Resource)) continue;
						if(((Resource)RUInfoCol[i].objUsage).UniqueID != resourceUniqueID) continue;
						return i;
					}
					else
						if(RUInfoCol[i].objUsage == null) return i;
			}
			catch(Exception e_Uncaught)
			{
				ErrorHandler.ShowError(Name, "FindParentResource", e_Uncaught);	//catch any uncaught exception
			}
			return 0;
		}

        /// <summary>
        /// True only when the app's unassigned resource passes the view filter and auto-filter, the
        /// view has no grouping, the lower pane (if this is one) contains it, and at least one
        /// non-null, non-summary task has no assignment with both Resource and Task set. It returns
        /// false whenever these conditions fail.
        /// </summary>
        private bool ShowUnassigned()
        {
            bool show = false;
            bool canShow = true;
            Resource res = Global.app.UnassignedRes;	//default unassigned
            canShow = Global.app.activeView.View.Filter.Passes(res);
            canShow = canShow && Global.app.activeView.View.AutoFilter.Passes(res);
            canShow = canShow && Global.app.activeView.View.Group.IsNoGroup;
            if (this.Screen.IsLower)
                canShow = canShow && this.Screen.AllResources.Contains(res);
            if (canShow)
            {
                foreach (Task tsk in Global.app.mFile.AllTasks)
                {
                    if (tsk.IsNull || tsk.Summary.Bool)
                        continue;
                    show = tsk.ResourceAssignments.Count == 0;
                    if (show == false)
                    {
                        show = true;
                        foreach (ResourceAssignment resAss in tsk.ResourceAssignments)
                        {
                            if (resAss.Resource != null && resAss.Task != null)
                            {
                                show = false;
                                break;
                            }
                        }
                    }
                    if (show == true)
                        break;  // Show unassigned and break out of for loop
                }
                if (show == true)
                    return true;
                else
                    return false;
            }
            else
            {
                if (show == false)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Rebuilds RUInfoCol from scratch and sets numberVisibleTasks to the final row count.
        /// Exceptions are reported, so a failure can leave a partly built list.
        /// </summary>
        private void GenerateResUsageInfo(PanelResUsage panel, bool first)
		{
			try
			{	if(this.Screen.HasGroupAssignmentsApplied)
				{	Resource myResource = null;
					TaskUsageInfo myTaskUsageInfo = null;
					ResourceAssignment myAssignment = null;
					// Offsets start two row heights down and each item adds one more, so the first
					// row sits at three heights.
					int myY = (int)(2 * unit.height);
					numberVisibleTasks = 0;
					//
					if(mFile.ProjectHeader.StartDate.Ticks == 0)
						unit.hDate = DateTime.Now;
					else
						unit.hDate = new DateTime(mFile.ProjectHeader.StartDate.Ticks);
					RUInfoCol = new TaskUsageInfoCollection();
					foreach(object anItem in this.Screen.AllResources)
					{
						numberVisibleTasks ++;
						myY += (int)unit.height;
						if(anItem is Resource)
						{
							myResource = (Resource)anItem;
							myTaskUsageInfo = new TaskUsageInfo();
							myTaskUsageInfo.objUsage = myResource;
							myTaskUsageInfo.YOffset = myY;
							myTaskUsageInfo.isResource = false;
							myTaskUsageInfo.font = font;
							myTaskUsageInfo.Parent = null;
							RUInfoCol.Add(myTaskUsageInfo);
						}
						else
						{
							myAssignment = (ResourceAssignment)anItem;
							//
							TaskUsageInfo vTaskUsageInfo;
							vTaskUsageInfo = new TaskUsageInfo();
							vTaskUsageInfo.objUsage = myAssignment.Task;
							vTaskUsageInfo.font = font;
							vTaskUsageInfo.isResource = true;
							vTaskUsageInfo.YOffset = myY;
							vTaskUsageInfo.Parent = myTaskUsageInfo;
							vTaskUsageInfo.ResAssign = myAssignment;
							RUInfoCol.Add(vTaskUsageInfo);
						}
					}
				}
				else  // filtered by resource)
				{

                    // This branch builds an unassigned pseudo-resource followed by each resource
                    // with its assignments. It then prunes the list according to ShowUnassigned
                    // and the work filters.
                    bool showUnassigned = ShowUnassigned ();

                    if (mFile.ProjectHeader.StartDate.Ticks == 0)
                        unit.hDate = DateTime.Now;
                    else
                        unit.hDate = new DateTime(mFile.ProjectHeader.StartDate.Ticks);

                    RUInfoCol = new TaskUsageInfoCollection();
                    panel.CreateGraphics();						// $RG							
                    //
                    Resource vResource;
                    TaskUsageInfo vTaskUsageInfo;
                    int vY = (int)(2 * unit.height);
                    // Add calculated bounds to table.
                                    
                    for(int i_arrView = 0; i_arrView <= Screen.AllResources.Count; i_arrView++)
                    {	
                        
                        if(i_arrView == 0)
						{	numberVisibleTasks ++;
							vY += (int)unit.height;
                            vTaskUsageInfo = new TaskUsageInfo();
							vTaskUsageInfo.objUsage = null;	//unassigned resource
							vTaskUsageInfo.YOffset = vY;
							vTaskUsageInfo.isResource = false;
							vTaskUsageInfo.font = font;
							vTaskUsageInfo.Parent = null;
							RUInfoCol.Add(vTaskUsageInfo);
							//
							foreach(Task tsk in Global.app.mFile.AllTasks)
							{
								if(tsk.IsNull || tsk.Summary.Bool)
									continue;
                                bool show = tsk.ResourceAssignments.Count > 0;
								if(show)
								{	show = true;
									foreach(ResourceAssignment ra in tsk.ResourceAssignments)
										if(ra.Resource != null && ra.Task != null)
										{	show = false;
											break;
										}
								}
								if(show)
								{
									TaskUsageInfo vTaskUsageInfo1;
									vTaskUsageInfo1 = new TaskUsageInfo();
									vTaskUsageInfo1.objUsage = tsk;
									vTaskUsageInfo1.font = font;
									vTaskUsageInfo1.isResource = false;
									vTaskUsageInfo1.YOffset = vY;
									vTaskUsageInfo1.Parent = vTaskUsageInfo;
									vTaskUsageInfo1.ResAssign = null;	// no assignment for the row
									RUInfoCol.Add(vTaskUsageInfo1);
								}
							}
							continue;
						}
						vResource = (Resource)Screen.AllResources[i_arrView - 1];
						numberVisibleTasks ++;
						vY += (int)unit.height;
						TaskUsageInfo vTaskUsageInfo2;
						vTaskUsageInfo2 = new TaskUsageInfo();
						vTaskUsageInfo2.objUsage = vResource;
						vTaskUsageInfo2.YOffset = vY;
						vTaskUsageInfo2.isResource = false;
						vTaskUsageInfo2.font = font;
						vTaskUsageInfo2.Parent = null;
						RUInfoCol.Add(vTaskUsageInfo2);
						foreach(ResourceAssignment vAssignment1 in vResource.ResourceAssignments)
						{
							// An assignment is listed when it has a resource, or when the
							// resource's UniqueID is 0.
							if(vAssignment1.Resource != null || vResource.UniqueID == 0)
							{	TaskUsageInfo vTaskUsageInfo3;
								vTaskUsageInfo3 = new TaskUsageInfo();
								vTaskUsageInfo3.objUsage = vAssignment1.Task;
								vTaskUsageInfo3.font = font;
								vTaskUsageInfo3.isResource = true;
								vTaskUsageInfo3.YOffset = vY;
								vTaskUsageInfo3.Parent = vTaskUsageInfo2;
								vTaskUsageInfo3.ResAssign = vAssignment1;
								RUInfoCol.Add(vTaskUsageInfo3);
							}
						}
					}
                    //
                    // Erase the unassigned, if unassigned should not be showed
                    if (showUnassigned)
					{	if(RUInfoCol.Count > 1)
							if(RUInfoCol[1].objUsage is Resource)
								RUInfoCol.RemoveAt(0);
					}
					else
					{	if(RUInfoCol.Count > 0)
							RUInfoCol.RemoveAt(0);
						if(RUInfoCol.Count > 0)
							while(!(RUInfoCol[0].objUsage is Resource))
							{
								RUInfoCol.RemoveAt(0);
								if(RUInfoCol.Count == 0)
									break;
							}
					}
					
					//makeFriendly
					// teststatus filtering
					#region remove work incomplete and work complete tl
					int i_TasksRemoved = 0; // $RU keep track of the number of items removed (so we can set YOffset of our remaining tasks).
					// Removals shift later rows down, so indexing at i_vView - i_TasksRemoved
					// keeps pointing at the next unchecked row. For example, after one removal,
					// loop step 5 reads list index 4.
					int maxCount = RUInfoCol.Count;
					if(workComplete || workIncomplete)
					{	for(int i_vView = 0; i_vView < maxCount; i_vView++)
						{	if(!(RUInfoCol[i_vView - i_TasksRemoved].objUsage is Resource))
							{	Task task = (Task)RUInfoCol[i_vView - i_TasksRemoved].objUsage;
								if((workComplete && task.RemainingWork.Work>0) ||
							       (workIncomplete && task.RemainingWork.Work==0)) // Check Remaining Work
                                {   RUInfoCol.RemoveAt(i_vView - i_TasksRemoved);
									i_TasksRemoved ++; // $RU
								}
							}
						}
					#endregion remove work incomplete and work complete tl

					#region remove from unrevealed resources
						// This pass, and the trailing check after it, run only inside the
						// work-filter block. They drop a resource row directly followed by another
						// resource row, plus a resource row left last, so that resources with no
						// remaining children disappear.
						maxCount = RUInfoCol.Count-1; // Exclude the last item.
						i_TasksRemoved = 0;
						for(int i_vView = 0; i_vView < maxCount; i_vView++)
						{	if((RUInfoCol[i_vView - i_TasksRemoved].objUsage is Resource) &&
							   (RUInfoCol[i_vView - i_TasksRemoved + 1].objUsage is Resource))  // Check the NEXT one to see if it's a resource.
							{	RUInfoCol.RemoveAt(i_vView - i_TasksRemoved);
								i_TasksRemoved ++; // $RU
							}
						}
						if(RUInfoCol.Count-1 >= 0 && (RUInfoCol[RUInfoCol.Count-1].objUsage is Resource))
							RUInfoCol.RemoveAt(RUInfoCol.Count-1);
					}
					#endregion remove from unrevealed resources
					
					// Set the YOffset
					vY = (int)(2*unit.height);
					for(int i_vView = 0; i_vView < RUInfoCol.Count; i_vView ++)
					{	vY += (int)unit.height;
						RUInfoCol[i_vView].YOffset = vY;
					}
				}
				numberVisibleTasks = RUInfoCol.Count;
			}
			catch(Exception e_Uncaught)
			{
				ErrorHandler.ShowError(Name, "GenerateTasksUsageInfo", e_Uncaught);	//catch any uncaught exception
			}
		}

		/// <summary>
		/// True when the next task in AllTasks has a deeper outline level. The last task always
		/// returns false.
		/// </summary>
		private bool HasChilds(int index)
		{
			if(index == mFile.AllTasks.Count - 1)
				return false;
			if(((Task)mFile.AllTasks[index]).OutlineLevel < ((Task)mFile.AllTasks[index + 1]).OutlineLevel)
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// index counts visible rows and is mapped to a list index first. count is clipped to the
		/// list end. Rows index+1 through index+count-1 become visible, and every row after index
		/// is respaced 17 pixels apart from that row's offset.
		/// </summary>
		public void Expand1(int index, int count)
		{
			try
			{
				index = FindVisibleIndex(index);
				if(index + count > RUInfoCol.Count)
					count = RUInfoCol.Count - index;
				int vY=RUInfoCol[index].YOffset;
				for(int i_v = index + 1; i_v < index + count; i_v ++)
				{
					RUInfoCol[i_v].isVisible = true;
				}
				for(int i_v = index + 1; i_v < RUInfoCol.Count; i_v ++)
				{
					vY += 17;
					RUInfoCol[i_v].YOffset = vY;
				}
			}
			catch{}
		}
		
		/// <summary>
		/// Hides rows index+1 through index+count-1 after mapping. The base offset comes from the
		/// row before the unmapped index, or 34 for index 0. The first row kept after the hidden
		/// block is placed 34 pixels below that base: for index 0 it lands at 68.
		/// </summary>
		public void Collapse1(int index, int count)
		{
			try
			{
				int x=index;
				index=FindVisibleIndex(index);
				if(index + count > RUInfoCol.Count)
					count = RUInfoCol.Count - index;
				int vY = 34;
				if(x >0)
					vY=RUInfoCol[x-1].YOffset;
				for(int i_v = index + 1; i_v < index + count; i_v ++)
				{
					RUInfoCol[i_v].isVisible = false;
				}
                //
                vY = vY + 17;						//$size better code unit.height
                if(index + count < RUInfoCol.Count)
				{
					for(int i_v = index + count; i_v < RUInfoCol.Count; i_v ++)
					{
                        vY += 17;						//$size better code unit.height
                        RUInfoCol[i_v].YOffset = vY;
					}
				}
			}
			catch{}
		}
		
		/// <summary>
		/// levelCollapsed counts the collapses covering a row. A row already hidden by an outer
		/// collapse only increments its counter and is removed from vOffset. For example, a count
		/// of 3 with one row already collapsed shifts the rows after it up by 2 × 17 = 34 pixels.
		/// </summary>
		public void Collapse(int index, int count)
		{
			try
			{
				int vOffset = count;
				
				index = FindVisibleIndex(index);
				if(index + count > RUInfoCol.Count)
					count = RUInfoCol.Count - index;
				for(int i_v = index + 1; i_v <= index + count; i_v ++)
				{
					RUInfoCol[i_v].levelCollapsed ++;
					if(RUInfoCol[i_v].levelCollapsed > 1)
						vOffset --;
					else
					{
						RUInfoCol[i_v].isVisible = false;
					}
				}
				for(int i_v = index + count + 1; i_v < RUInfoCol.Count; i_v ++)
				{
					RUInfoCol[i_v].YOffset -= vOffset * 17;  //unit.height is in hours so can't use may be 17 ??????
				}
				numberVisibleTasks = numberVisibleTasks - vOffset;
			}
			catch(Exception e_Uncaught)
			{   ErrorHandler.ShowError(Name, "Collapse", e_Uncaught);	//catch any uncaught exception
			}
		}
		
		/// <summary>
		/// Mirrors Collapse: a row becomes visible only when its counter reaches 0, and rows still
		/// covered by another collapse do not add space. Calls made before construction finishes
		/// are ignored.
		/// </summary>
		public void Expand(int index, int count)
		{
			if (firstTime)
				return;
		    
			try
			{
				int vOffset = count;
				
				index = FindVisibleIndex(index);
				if (index + count > RUInfoCol.Count)
					count = RUInfoCol.Count - index;
				for(int i_v = index + 1; i_v < index + count + 1; i_v ++)
				{
					RUInfoCol[i_v].levelCollapsed --;
					if(RUInfoCol[i_v].levelCollapsed > 0)
						vOffset --;
					else
					{
						RUInfoCol[i_v].isVisible = true;
					}
				}
				for(int i_v = index + count + 1; i_v < RUInfoCol.Count; i_v ++)
				{
					RUInfoCol[i_v].YOffset += vOffset * 17;		// $MH 17?  Better to make this variable and use unit.height
				}
				numberVisibleTasks = numberVisibleTasks + vOffset;
			}
			catch(Exception e_Uncaught)
			{   ErrorHandler.ShowError(Name, "Expand", e_Uncaught);	//catch any uncaught exception
			}
		}
		
		/// <summary>
		/// Returns the list index of the index-th visible row. For visibility [yes, no, yes, yes],
		/// index 1 returns 2. If there are fewer visible rows, the input is returned unchanged.
		/// </summary>
		private int FindVisibleIndex(int index)
		{
			try
			{
				int vCounter = 0;
				for(int i = 0; i < RUInfoCol.Count; i ++)
				{
					if(((TaskUsageInfo)RUInfoCol[i]).isVisible)
					{
						if(vCounter == index)
							return i;
						vCounter ++;
					}
				}
			}
			catch{}
			return index;
		}
		
		/// <summary>
		/// Number of horizontal scroll steps; 100 when there is no file. For example, gWidth 1000,
		/// sWidth 400 and a unit width of 50 give 600/50 + 1 = 13.
		/// </summary>
		public int GetHSteps(int sWidth)
		{	
			if(mFile == null)  return 100;
			this.CalculateGWidth();
			return (this.gWidth - sWidth) / unit.width + 1;
		}
		
		/// <summary>
		/// gWidth becomes the largest right edge (location.X + width) over every row's Days
		/// entries, or 0 when there are none.
		/// </summary>
		public void CalculateGWidth()
		{
			try
			{
				int vMaxWidth = 0, x = 0;
				for(int i_t = 0; i_t < RUInfoCol.Count; i_t ++)
				{
					for(int ii_t = 0; ii_t < ((TaskUsageInfo)RUInfoCol[i_t]).Days.Count; ii_t ++)
					{
						x = ((TaskUsageInfo)RUInfoCol[i_t]).Days.GetByIndex(ii_t).location.X + ((TaskUsageInfo)RUInfoCol[i_t]).Days.GetByIndex(ii_t).size.Width;
						if(x > vMaxWidth)
							vMaxWidth = x;
					}
				}
				this.gWidth = vMaxWidth;
			}
			catch(Exception e_Uncaught)
			{   ErrorHandler.ShowError(Name, "CalculateGWidth", e_Uncaught);	//catch any uncaught exception
			}
		}
		
		#region Timescale-Related Methods
		public void panelHeader_DoubleClick(object sender, EventArgs e)  // We can double-click on the panelHeader (which has the timescale) and show the user the Timescale Dialog.
		{	Global.app.activeView.ShowTimescale();
		}
		
		/// <summary>
		/// Saves the scroll value first, because SetHorizontal resets it. ScrollHTo then restores
		/// it, which moves mStart forward again by the same number of periods.
		/// </summary>
		public void RedrawWindowToAccommodateTimescaleChanges()  // $TSca we must redraw after finishing the timescale
		{
			int oldValue = hScrollBar.Value;

			// Recalc timescale dates.
			// $TSca start
			mStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			Date = mStart;
			// $TSca end

			if(Cache != null) Cache.Dispose();

			Cache = new RUCachedColumns(mFile);
			// $TSca start
			panelHeader.mDraw.SetDate(Date);
			SetHorizontal();
			// $TSca end
			
			panelHeader.Height = mTimescale.Height;
			panelUsage.Top = mTimescale.Height;
			panelUsage.Height = panelUsage.Height - mTimescale.Height;
			
			panelHeader.Invalidate();
			panelUsage.Invalidate();

			ScrollHTo(oldValue);
		}
		
		
		/// <summary>
		/// Values outside Minimum through Maximum-LargeChange+1 (the highest value a user can
		/// scroll to in WinForms) are ignored. The step difference is multiplied by the bottom-tier
		/// count: moving from 0 to 3 with Count 2 advances mStart by 6 units.
		/// </summary>
		private void ScrollHTo(int NewValue)
		{	
			if(NewValue == hScrollBar.Value) return;  // No need to update display if nothing changes
			if(NewValue < hScrollBar.Minimum || NewValue > hScrollBar.Maximum-hScrollBar.LargeChange+1) return;
			// $THScroll start
			int difference = (NewValue-hScrollBar.Value)*mTimescale.BottomTier.Count;
			mStart = GanttUnit.AddUnit(mStart, mTimescale.BottomTier.Units, difference);
			
			hScrollBar.Value = NewValue;
			if(panelHeader.mDraw != null)
			{	panelHeader.mDraw.SetDate(mStart);
				panelHeader.Invalidate();
			}
			
			if(panelUsage != null)
			{
				panelUsage.resUsage.mStart = panelUsage.resUsage.startDate = mStart;
				panelUsage.Invalidate();
			}
		}
		
		/// <summary>
		/// The range runs from -5 to -5 + (periods between mStart and mFinish) + 19, so 30 periods
		/// give a Maximum of 44. The value is the number of periods from mStart to Date, clamped
		/// into that range.
		/// </summary>
		public void SetHorizontal()
		{
			if(mTimescale != null)
			{
				hScrollBar.Minimum = -5;
				hScrollBar.Value = 0;
				hScrollBar.Maximum = hScrollBar.Minimum + GanttUnit.UnitsDifCount(mStart, mFinish, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count)+9+10;  //$SB
				hScrollBar.Value = Math.Min(Math.Max(GanttUnit.UnitsDifCount(mStart, Date, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count), hScrollBar.Minimum), hScrollBar.Maximum);
			}
		}
		#endregion Timescale-Related Methods

		#region ShowTimeScale, ZoomIn, ZoomOut
		/// <summary>
		/// Opens the dialog only for the upper pane, when the app allows it and a file is loaded;
		/// otherwise returns Abort. Applying the result is left to the caller.
		/// </summary>
		public DialogResult ShowTimescale()
		{
			if(Screen.IsLower == false && Global.app.CanShowTimescaleDialog && mFile != null)  //$TSca & $stupid
			{	TimescaleDialog vDlg = new TimescaleDialog(mView, mTimescale, mCalendars, mProjectCalendar,
					Date, mFile.ProjectHeader.StartDate, mFile.ProjectHeader.FinishDate, mFile.DatePattern);
				
				DialogResult dr = vDlg.ShowDialog();  // $TSca save new timescale
				return dr;
			}

			return System.Windows.Forms.DialogResult.Abort;
		}


		/// <summary>
		/// Each tier moves one unit type finer by enum arithmetic, comparing against the
		/// neighbouring tier's unit before that neighbour changes. Top moves only while it differs
		/// from middle, middle only while it differs from bottom, and bottom stops at minutes.
		/// Labels reset to default ids 3, 2 and 1.
		/// </summary>
		public void ZoomIn()
		{
			if(mTimescale.TopTier.Units != mTimescale.MiddleTier.Units)
			{	mTimescale.TopTier.Units = (UnitsTypes)((int)mTimescale.TopTier.Units - 1);
				mTimescale.TopTier.Label = mFile.DatePattern.GetTimescaleDefaultID(3, mTimescale.TopTier.Units);
			}
			
			if(mTimescale.MiddleTier.Units != mTimescale.BottomTier.Units)
			{	mTimescale.MiddleTier.Units = (UnitsTypes)((int)mTimescale.MiddleTier.Units - 1);
				mTimescale.MiddleTier.Label = mFile.DatePattern.GetTimescaleDefaultID(2, mTimescale.MiddleTier.Units);
			}
			
			if(mTimescale.BottomTier.Units != UnitsTypes.umMinutes)
			{	mTimescale.BottomTier.Units = (UnitsTypes)((int)mTimescale.BottomTier.Units - 1);
				mTimescale.BottomTier.Label = mFile.DatePattern.GetTimescaleDefaultID(1, mTimescale.BottomTier.Units);
			}
			
			// If the bottom tier no longer matches the middle tier by GanttUnit.Compare, the
			// bottom count is set to the middle count before the start dates are recomputed from
			// it.
			if(!GanttUnit.Compare(mTimescale.BottomTier.Units, mTimescale.BottomTier.Count,
				mTimescale.MiddleTier.Units, mTimescale.MiddleTier.Count))
				mTimescale.BottomTier.Count = mTimescale.MiddleTier.Count;
			if(Cache != null) Cache.Dispose();
			Cache = new RUCachedColumns(mFile);
			mStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			Date = mStart;
			panelHeader.mDraw.SetDate(Date);
			SetHorizontal();
			panelHeader.Invalidate();
			panelUsage.Invalidate();
		}
		
		/// <summary>
		/// Mirror of ZoomIn: bottom moves coarser until it equals middle, while middle and top move
		/// coarser until they reach years. The same refresh sequence follows.
		/// </summary>
		public void ZoomOut()
		{
			if(mTimescale.BottomTier.Units != mTimescale.MiddleTier.Units)
			{	mTimescale.BottomTier.Units = (UnitsTypes)((int)mTimescale.BottomTier.Units + 1);
				mTimescale.BottomTier.Label = mFile.DatePattern.GetTimescaleDefaultID(1, mTimescale.BottomTier.Units);
			}
			
			if(mTimescale.MiddleTier.Units != UnitsTypes.umYears)
			{	mTimescale.MiddleTier.Units = (UnitsTypes)((int)mTimescale.MiddleTier.Units + 1);
				mTimescale.MiddleTier.Label = mFile.DatePattern.GetTimescaleDefaultID(2, mTimescale.MiddleTier.Units);
			}

			if(mTimescale.TopTier.Units != UnitsTypes.umYears)
			{	mTimescale.TopTier.Units = (UnitsTypes)((int)mTimescale.TopTier.Units + 1);
				mTimescale.TopTier.Label = mFile.DatePattern.GetTimescaleDefaultID(3, mTimescale.TopTier.Units);
			}
			
			if(!GanttUnit.Compare(mTimescale.BottomTier.Units, mTimescale.BottomTier.Count, mTimescale.MiddleTier.Units, mTimescale.MiddleTier.Count))
				mTimescale.BottomTier.Count = mTimescale.MiddleTier.Count;
			if(Cache != null) Cache.Dispose();
			Cache = new RUCachedColumns(mFile);
			mStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			Date = mStart;
			panelHeader.mDraw.SetDate(Date);
			SetHorizontal();
			panelHeader.Invalidate();
			panelUsage.Invalidate();
		}
		
		/// <summary>
		/// Based on the middle tier reaching minutes, although ZoomIn itself checks each tier
		/// separately.
		/// </summary>
		public bool ZoomInState()
		{	bool Result = mTimescale.MiddleTier.Units != UnitsTypes.umMinutes;
			return Result;
		}
		
		public bool ZoomOutState()
		{	bool Result = mTimescale.BottomTier.Units != UnitsTypes.umYears;
			return Result;
		}
		#endregion ShowTimeScale, ZoomIn, ZoomOut

		#region Zoom(), ZoomFit()
		/// <summary>
		/// The dialog is shown only when the header is wider than 100 pixels. On OK, dates and
		/// cache are rebuilt, Date is moved by the dialog's unitsOffset bottom-tier units, and the
		/// lower timescale is synchronised.
		/// </summary>
		public void Zoom(ArrayList mSelectedItems)
		{
			// Zooming will fit our timescale to the view as best it can.
			ZoomGantt vDlg;
			Size s = panelHeader.ClientSize;
			if(s.Width > 100)
			{	vDlg = new ZoomGantt(mTimescale, mFile.DatePattern, new System.Collections.ArrayList(), mFile.ProjectHeader.StartDate, mFile.ProjectHeader.FinishDate, panelHeader.ClientSize.Width, true);  // Holding this.panelHeader.ClientSize.Width there until future time
				if(vDlg.ShowDialog() == DialogResult.OK)
				{
					//
					// Recalc timescale dates.
					mStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
					mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
					Date = mStart;

					if(Cache != null) Cache.Dispose();

					Cache = new RUCachedColumns(mFile);
					Date = GanttUnit.AddUnit(Date, mTimescale.BottomTier.Units, vDlg.unitsOffset);
					panelHeader.mDraw.SetDate(Date);
					SetHorizontal();

					panelHeader.Invalidate();
					panelUsage.Invalidate();
                    Screen.SetLowerTimescale(true);
                }
			}
		}
		
		
		/// <summary>
		/// Returns a zoom percentage that fits the range into the given page widths, or 9 when no
		/// width fits. Passing MinValue for both dates uses the project range padded by one
		/// bottom-tier step on each side.
		/// </summary>
		public int ZoomFit(DateTime mStart, DateTime mFinish, int mFirstWidth, int mOthersWidth, int mPages)
		{
			int mStatus = 9;  //$9  $ug $DefaultTimeScaleSizeForUsageTimeScale
			
			// Use values indicated, otherwise use project start and finish dates.
			DateTime vStart, vFinish;
			if(mStart.Ticks == DateTime.MinValue.Ticks
				&& mFinish.Ticks == DateTime.MinValue.Ticks)
			{
				// Recalc timescale dates.
				vStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
				vFinish = GanttUnit.SetFinishCount(vStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
				// ^^^ set up timescale start date
				
				vStart = GanttUnit.AddUnit(vStart, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count  * -1);  // subtract to give 1 for leeway for formatting
				vFinish = GanttUnit.AddUnit(vFinish, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count);  // add to give 1 for leeway for formatting
			}
			else
			{
				vStart = GanttUnit.SetStartCount(mStart, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
				vFinish = GanttUnit.SetFinishCount(vStart, mFinish, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			}
			
			// Calc how many units we have to show.
			int vUnits;
			vUnits = GanttUnit.UnitsDifCount(vStart, vFinish, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count);
			int vUnitWidth100 = GanttUnit.GetUnitSize(mTimescale, mFile.DatePattern, 100, false, 50); // This will tell us what one day is worth
			
			int vNewScalingMax;
			// Total width is the first page plus the other pages. For example, 800 + 600 × 1 =
			// 1400 pixels over 70 periods gives a maximum of 20 pixels per period.
			vNewScalingMax = (int)((double)(mFirstWidth + (mOthersWidth * (mPages - 1))) / vUnits);
			// We have enough space on our viewingArea (excluding buttons,...)
			for (int i = vNewScalingMax; i > 0; i--)
                // Stop when we can fit everything into the space provided
                if (mFirstWidth / i + mOthersWidth / i * (mPages - 1) >= vUnits)
                {	mStatus = (int)((double)i / vUnitWidth100 * 100);
					//
					while (GanttUnit.GetUnitSize(mTimescale, mFile.DatePattern, mStatus) > i)
						mStatus--;
					break;
				}
			
			return mStatus;
		}
		#endregion Zoom(), ZoomFit()
		
		#region Printing Methods  // $PRT
		// Set Minute start, end.
		public void SetPrintRange(bool mRange, int mStart, int mFinish)
		{	// mRange == true == All, else use other parameters.
		}
		#endregion Printing Methods

		#region IDisposable Members: Dispose()
		/// <summary>
		/// Only the cache is disposed and the row list emptied; the fields keep their references.
		/// </summary>
		public void Dispose()
		{
			if(Cache != null) Cache.Dispose();
			if(RUInfoCol != null) RUInfoCol.Clear();
		}
		#endregion IDisposable Members: Dispose()

        #region HighLightedRow - the green color of the selected box
		/// <summary>
		/// Repaints only when the value actually changes and highlighting is enabled.
		/// </summary>
		public int HightlightedRow
		{	get{ return _Highlight; }
			set
			{	bool Change = _Highlight != value;
				_Highlight = value;
				if(Change && Global.app.AppSettings.ShowHighlight)
				{	panelUsage.Invalidate();
				}
			}
		}
		#endregion HighLightedRow - the green color of the selected box

    }
}
