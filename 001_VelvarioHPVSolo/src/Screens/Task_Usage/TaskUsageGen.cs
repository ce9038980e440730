/*
 * Builds and paints a task-usage grid. Each task gets one row, followed by one row per resource
 * assignment, and each bottom-tier timescale period is a column whose cell shows the work in that
 * period. The constructor chooses a timescale, aligns mStart and mFinish to it, creates the header
 * and background drawers, and fills TUInfoCol. Draw then calls DrawTasksUsage, which reads work
 * values from the TUCachedColumns cache. Zoom, timescale and scroll methods realign the start
 * date, rebuild the cache, reset hScrollBar through SetHorizontal and repaint both panels;
 * hScrollBar is never assigned in this class, so it must be set before those run.
 */
using System;
using System.Collections;
using System.Drawing;
using Velvario.HPV7.Mpp;
using System.Windows.Forms;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Velvario.HPV_Solo.Utils;
using Velvario.HPV_Solo.Screens.Common;
using System.Drawing.Drawing2D;
using static Velvario.HPV7.Mpp.DrawShape;

namespace Velvario.HPV_Solo.Screens.Task_Usage
{
  /// <summary>
  /// Owns the row collection and the duration cache, and Dispose releases both.
  /// </summary>
  public class TaskUsageGen : IDisposable
  {
	  /// <summary>
	  /// Passed to ErrorHandler.ShowError as the source name in the catch blocks.
	  /// </summary>
	  private string Name = "TaskUsageGen";
  
    public ScreenControl Screen; 
    bool IsUserDate;

    public DrawHeader mHeader;
    public Timescale mTimescale;
    public PanelDB panelHeader;
    public PanelTaskUsage panelUsage;

    /// <summary>
    /// mStart and mFinish are the project start and finish aligned to bottom-tier units and counts.
    /// Date is the first period shown in the header and moves as the view scrolls.
    /// </summary>
    public DateTime mProjectStart = new DateTime(); 
    public DateTime mProjectFinish = new DateTime(); 
    public DateTime Date = new System.DateTime(); 
    public DateTime mStart = new System.DateTime();
    public DateTime mFinish = new System.DateTime();
    public DrawBackground mBackground;

    public ArrayList mCalendars;
    public int mProjectCalendar;

    public TUCachedColumns Cache;
    public MPPFile mFile;
    public ViewData mView;
    
    public DateTime startDate = new DateTime();
    public DateTime endDate = new DateTime();
    /// <summary>
    /// Set to 1 when the project summary task is hidden and the first task in AllTasks has UniqueID
    /// 0. Row generation then starts at index 1 to skip that task, and numberVisibleTasks starts at
    /// -1.
    /// </summary>
    private int mppNumDiff = 0;
    public UnitUsage unit;
    private DateTime hDate = new DateTime();

    int m_hScroll = 0;
    /// <summary>
    /// The setter turns the change in scroll position into bottom-tier units and moves Date by that
    /// amount. It sends Date to the header drawer and sets pixelStart to value × unit.width.
    /// Without a timescale it returns before storing the value.
    /// </summary>
    public int  hScroll
    {
      get { return m_hScroll; }
      set
      {
        if (mTimescale == null)
          return;

        // Scrolling from 3 to 5 with a bottom-tier Count of 2 moves Date forward by 4 units.
        int unitsOffset = (value - m_hScroll) * mTimescale.BottomTier.Count;

        Date = GanttUnit.AddUnit(Date, mTimescale.BottomTier.Units, unitsOffset);
        
        m_hScroll = value;

        if (panelHeader != null && panelHeader.mDraw != null)
        {
          panelHeader.mDraw.SetDate(Date);
          panelHeader.Invalidate();
        }

        m_hScroll = value;
        pixelStart = m_hScroll * unit.width;
      }
    }

    public int ZoomX = 100;

    private Point hPoint = new Point(0, 0);
    public int vScroll = 0;
    public HScrollBar hScrollBar;

    private int pXOffset = 0;
    private int pixelStart = 0;
    public int numberVisibleTasks = 30;

    public TaskUsageInfoCollection TUInfoCol = null;

    public int gWidth = 0;
    SolidBrush lettersColor = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
    Font font = new Font("Arial", 8);
    public int prevLine = -1;
    Point pBackPoint = new Point(0, 0);
    public Zoom zoom;
    public bool firstTime = true;

    public ScreenControl ScreenControlParent = null;

	  /// <summary>
	  /// TUInfoCol index of the highlighted row, or -1 when no row is highlighted. DrawTasksUsage
	  /// paints that row with the cell background brush instead of the hatch.
	  /// </summary>
	  private int _Highlight = -1;

    /// <summary>
    /// With a null file, only startDate and endDate are set, to today and one month ahead. No
    /// timescale or rows are built, so Draw just clears to white. Any exception is shown in a
    /// message box prefixed "TUG: ", and the object keeps whatever it had built so far.
    /// </summary>
    public TaskUsageGen(MPPFile mFile_ref, ViewData _View, PanelTaskUsage panelTaskUsageGen, PanelDB panelHeader, ScreenControl _Screen)
    {
      Screen = _Screen;

      panelUsage = panelTaskUsageGen;
      this.panelHeader = panelHeader;

      try
      {
        mFile = mFile_ref;

        ViewData vd;
        if (mFile == null)
        {
          startDate = DateTime.Today;
          endDate = DateTime.Today.AddMonths(1);
        }
        else
        {
          mView = _View;

          if (_View != null)
          {
            mProjectStart = mFile.ProjectHeader.StartDate;
            mProjectFinish = mFile.ProjectHeader.FinishDate;

            // The lower split screen uses the view's LowerTimescale, and every other screen uses
            // its main Timescale.
            mTimescale = Screen.IsLower ? _View.LowerTimescale : _View.Timescale;
            if ((mTimescale == null))
            {
              //Find View
              vd = null;
              // Fallback: takes the first Gantt view in mFile.Views enumeration order that has a
              // non-null timescale. If none is found, it throws into the catch below.
              foreach (ViewData viewData in mFile.Views.Values)
              {
                if (viewData != null)
                {
                  if (viewData.Timescale != null)
                  {
                    if (viewData.ScreenType == ScreenTypes.Gantt)
                    {
                      vd = viewData;
                      break;
                    }
                  }
                }
              }
              if (vd == null)
              {
                throw new Exception("can't find gantt view");
              }
              mTimescale = vd.Timescale;
              if (mTimescale == null)
              {
                throw new Exception("null timescale");
              }
              // The clone is what gets edited from here on, by MinSize, zoom and the tier changes.
              // It also becomes the active view's timescale.
              mTimescale = (Timescale)mTimescale.Clone();
              Global.app.activeView.View.Timescale = mTimescale;
            }
            // When Show is 1, the bottom tier takes the middle tier's settings, so the columns
            // follow the middle tier.
            if (mTimescale.Show == 1)
              mTimescale.BottomTier = mTimescale.MiddleTier;

            mTimescale.MinSize = Timescale.USAGE_DEFAULT_SIZE;
            // Column drawing starts at mStart, which is derived from the project start using
            // bottom-tier units and count, year start month and week start. mFinish is derived
            // from mStart and the project finish in the same way.
            mStart = GanttUnit.SetStartCount(mProjectStart, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
            mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
            Date = mStart;

            mCalendars = mFile.BaseCalendars;
            mProjectCalendar = mFile.GetProjectCalendar().UniqueID;

            mHeader = new DrawHeader(_View, mTimescale, Date, mProjectStart, mProjectFinish, mFile.DatePattern, panelHeader, -1);
            mBackground = new DrawBackground(_View, mTimescale, mStart, mFile.ProjectHeader.StartDate, mFile.ProjectHeader.FinishDate, mFile.DatePattern, panelUsage, -1);
            mBackground.SetDate(Date);

            // Assumes the usage panel sits two levels inside a ScreenControl. Otherwise the cast
            // throws, and the outer catch handles it.
            ScreenControlParent = (ScreenControl)panelTaskUsageGen.Parent.Parent;

            if (panelHeader != null)
            {
              panelHeader.DoubleClick += panelHeader_DoubleClick;
            }
          }
          if (Cache != null)
          {
            Cache.Dispose();
          }
          // The cache is tied to the file and is rebuilt after every timescale change, because its
          // cells depend on the column periods.
          Cache = new TUCachedColumns(mFile);

          startDate = mFile.ProjectHeader.StartDate;
          // Keeps only the date part and drops any time of day.
          startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day);
          endDate = mFile.ProjectHeader.FinishDate;
          endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day);
          endDate.AddDays(1.0);
          // mppNumDiff stays 0 when AllTasks is empty, when the summary task is shown, or when the
          // first task is not UniqueID 0.
          if (Screen.AllTasks.Count > 0)
          {
            if (mFile.ProjectHeader.ShowProjectSummaryTask)
            {
              mppNumDiff = 0;
            }
            else
            {
              if (((Task)Screen.AllTasks[0]).UniqueID == 0)
              {
                mppNumDiff = 1;
              }
              else
              {
                mppNumDiff = 0;
              }
            }
          }
        }
        if (mFile != null)
        {
          firstTime = true;

          // GenerateTasksUsageInfo adds one for every row it creates. For example, with one
          // skipped task, three other tasks and two assignments, the count ends at -1 + 3 + 2 = 4.
          numberVisibleTasks = -mppNumDiff;
          hDate = new DateTime(startDate.Ticks);
          unit = new UnitUsage(mFile, startDate, true);
          zoom = new Zoom(unit);
          pBackPoint = new Point(0, 0);

          // firstTime stays true while rows are generated, so Expand(int, int) does nothing during
          // that time.
          if (mFile != null)
          {
            GenerateTasksUsageInfo(panelTaskUsageGen, true);
            firstTime = false;
          }
        }
      }
      catch (Exception e)
      {
        MessageBox.Show("TUG: " + e.Message);
      }
    }
    /// <summary>
    /// Clears to white first, so a missing file, timescale, row list, cache or unit still leaves a
    /// blank panel. unit.width is recomputed from the timescale step on every paint, and the
    /// hScroll setter uses it to compute pixelStart.
    /// </summary>
    public void Draw(Graphics g)
    {
      try
      {
        g.Clear(Color.White);
        if (mFile == null || mTimescale == null || TUInfoCol == null || Cache == null || unit == null)
          return;
        unit.width = mTimescale != null ? (int)GanttUnit.GetStep(mTimescale, mFile.DatePattern, mTimescale.BottomTier.Units, mTimescale.Size, mTimescale.BottomTier.Count, mTimescale.BottomTier.Units == mTimescale.MiddleTier.Units && mTimescale.BottomTier.Count == mTimescale.MiddleTier.Count, 100) : 50;
        if (mFile != null)
        {
          // Screen painting always uses 100% zoom, no printing, and vScroll as the first row
          // index.
          DrawTasksUsage(g, hPoint, mStart, mFinish, panelUsage.Width, panelUsage.Height, vScroll, 100, 100, false);
        }
      }
      catch (Exception e)
      {
        ErrorHandler.ShowError(Name, "Draw", e);
      }
    }

    /// <summary>
    /// Returns true when no cell with a positive duration was drawn or the prerequisites are
    /// missing. Returns false once any value is written, or after an exception. Rows are drawn top
    /// to bottom and cells left to right, and the dotted grid is drawn last over the cells.
    /// </summary>
    public bool DrawTasksUsage(Graphics g, Point hPoint, DateTime mStart, DateTime mFinish, int hWidth, int hHeight, int taskStart, int ZoomX, int ZoomY, bool IsPrinting)
    {
      try
      {
        if (mTimescale == null || TUInfoCol == null || Cache == null)
          return true; 
        #region STANDARD
        // A zero row height is replaced with 18 and written back into the view.
        if (mView.MinRowHeight == 0)
        {
          mView.MinRowHeight = 18;
        }
        // Row height scales with ZoomY, so 18 pixels at 150 becomes 27.
        int yPixelsOffset = (int)((double)mView.MinRowHeight * ((double)ZoomY / 100));
        int x,
        y;
        Rectangle cell;

        StringFormat format = new StringFormat();
        format.Alignment = StringAlignment.Far;
        format.Trimming = StringTrimming.Character;
        format.FormatFlags = StringFormatFlags.NoWrap;

        // Cell width comes from GetUnitSize at ZoomX and does not depend on unit.width.
        int cellWidth = (int)GanttUnit.GetUnitSize(mTimescale, mFile.DatePattern, ZoomX, false, 50);

        //draw rectangle
        Pen p = new Pen(Color.Black);
        p.DashStyle = DashStyle.Dot;
        MPXCalendar _calendar = null;
        // The calendar is looked up in Global.app.mFile, not this.mFile. If none matches, the
        // project calendar is used and its id is stored back in the timescale.
        if (mTimescale != null && Global.app.mFile != null)
        {
          _calendar = Global.app.mFile.getCalendarByUniqueID(mTimescale.Calendar);
        }
        if (_calendar == null)
        {
          _calendar = Global.app.mFile.GetProjectCalendar();
          if (mTimescale != null)
          {
            mTimescale.Calendar = _calendar.UniqueID;
          }
        }

        TaskUsageInfo tui;
        System.Drawing.Font f = null;

        DateTime start,
        end;
        MPXDuration duration;
        int typeOfCalendar;
        Color clr1 = Color.Black;
        Color clr2 = Color.White;
        clr1 = TimescaleDialog.ColorItems[mTimescale.Color].Color;

        // Working cells of assignment rows use the white cross hatch. Working cells of task rows
        // and of empty filler rows use the yellow 25% hatch. Non-working cells use the timescale's
        // pattern brush, and the highlighted row uses the cell background colour.
        Brush brush, HatchBrush = new HatchBrush(HatchStyle.Cross, Color.White, Color.White), HatchBrush2 = new HatchBrush(HatchStyle.Percent25, Color.Yellow, Color.White), bckgBrush = ScreenGantt.GetHatchBrush(mTimescale.Pattern, ref clr1, ref clr2); Brush bckg = new SolidBrush(XPTheme.SystemColors_CellBackground);
        // Maps each column start date to its calendar type, 0 for working or 2 for non-working.
        // This way isWorkingRange runs once per column instead of once per cell.
        Hashtable hashTable = new Hashtable();
        bool _first = true;
        string str;
        x = hPoint.X;
        // y starts one row above the first row, because the loop adds a row height before drawing.
        // On screen, the grid is also pushed below the header.
        y = hPoint.Y - yPixelsOffset;
        if (!IsPrinting)
          y += panelHeader.Height + 1;

        //
        // vertical lines
        //
        int countVerticalLines = 1;
        int countHorizontalLines = 1;
        int index = Math.Max(0, taskStart);
        // On screen, the loop runs until y reaches the panel bottom, and rows past the collection
        // are drawn empty (tui null) so the grid fills the panel. When printing, it stops at the
        // last row or when the next row would not fit.
        while (IsPrinting ? index < TUInfoCol.Count && !(y + 2 * yPixelsOffset > hPoint.Y + hHeight) : y < hPoint.Y + hHeight)
        {
          tui = index < TUInfoCol.Count ? TUInfoCol[index] : null;
          // Hidden rows move index forward but not y, so the visible rows below them close up.
          if (tui == null || tui.isVisible)
          {
            f = null;
            x = hPoint.X;
            y += yPixelsOffset;
            if (tui != null)
            {
              // HightlightedRow uses this stored y to invalidate the right strip.
              tui.YCoordinateLastTimeDrawing = y;
            }
            countHorizontalLines++;
            // Rows outside the clip rectangle are counted but their cells are not painted.
            if (g.ClipBounds.IntersectsWith(new Rectangle(x, y, hWidth, hHeight)))
            {
              start = mStart;
              // Columns start at mStart. When printing, only whole cells are drawn; on screen, the
              // last cell may be cut off at the edge.
              while (IsPrinting ? x + cellWidth <= hPoint.X + hWidth - 1 : x < hPoint.X + hWidth - 1)
              {
                end = GanttUnit.AddUnit(start, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count);
                // Assignment rows query the cache with their ResourceAssignment, and task rows
                // with the task. Empty filler rows get no duration.
                duration = tui != null ? Cache.GetDuration(tui.ResAssign != null ? tui.ResAssign : tui.objUsage, start, end) : null;

                if (!hashTable.Contains(start))
                {
                  // Tests only the inside of the period, leaving out its exact start and end
                  // instants.
                  typeOfCalendar = _calendar.isWorkingRange(start.AddSeconds(1), end.AddSeconds(-1)) ? 0 : 2;

                  hashTable.Add(start, typeOfCalendar);
                }
                else
                {
                  typeOfCalendar = (int)hashTable[start];
                }

                brush = typeOfCalendar == 0 || typeOfCalendar == 1 ? (tui != null && tui.ResAssign != null ? HatchBrush : HatchBrush2) : bckgBrush;
                cell = new System.Drawing.Rectangle(x - 1, y - 1, cellWidth, yPixelsOffset);
                g.FillRectangle(index == _Highlight && !IsPrinting && Global.app.AppSettings.ShowHighlight ? bckg : brush, cell);

                if (duration != null && duration.Duration > 0)
                {
                  _first = false;
                  // The duration is formatted as work text in the application language.
                  str = new MPPWork(mFile, (Decimal)duration.Duration, null).ToString(Global.app.Lang);
                  // The font is resolved once per row. With ZoomY 150, an 8pt row font becomes
                  // 12pt.
                  if (f == null)
                  {
                    f = tui.font;
                    if (ZoomY != 100)
                      f = new Font(tui.font.Name, (tui.font.Size * ZoomY) / 100f, tui.font.Style, GraphicsUnit.Point);
                  }
                  g.DrawString(str, f, lettersColor, cell, format);
                }
                x += cellWidth;

                // countHorizontalLines is 2 only during the first visible row, so columns are
                // counted just once for the vertical lines.
                if (countHorizontalLines == 2)
                  countVerticalLines++;

                start = GanttUnit.AddUnit(start, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count);
              }

            }
          }
          index++;
        }

        // Starts one pixel up and left to match the cell rectangles, which were drawn at x-1, y-1.
        x = hPoint.X - 1;
        y = hPoint.Y - yPixelsOffset - 1;
        if (!IsPrinting)
          y += panelHeader.Height + 1;
        // rightEndPos is the y where the vertical lines stop, and leftEndPos is the x where the
        // horizontal lines stop.
        int rightEndPos = y + yPixelsOffset * countHorizontalLines;
        int leftEndPos = x + cellWidth * countVerticalLines;
        //vertical
        for (int m = 0; m <= countVerticalLines; m++)
        {
          g.DrawLine(p, x, y, x, rightEndPos);
          x += cellWidth;
        }
        //horizontal
        x = hPoint.X - 1;
        // Draws count + 1 lines, so the last row gets its closing edge.
        for (int m = 0; m <= countHorizontalLines; m++)
        {
          g.DrawLine(p, x, y, leftEndPos, y);
          y += yPixelsOffset;
        }

        return _first;
        #endregion
      }
      catch (Exception e)
      {
        ErrorHandler.ShowError(Name, "DrawTasksUsage", e);
      }
      return false;
    }

    /// <summary>
    /// Searches backwards for the nearest earlier row whose task is the current task's ParentItem
    /// in the active view, skipping resource rows. Returns null for an empty list or when no parent
    /// is found. mCurrent.objUsage must be a Task, because it is cast.
    /// </summary>
    private TaskUsageInfo FindParent(TaskUsageInfo mCurrent, TaskUsageInfoCollection mList)
    {
      try
      {
        if (mList.Count == 0)
        {
          return null;
        }
        for (int t = mList.Count - 1; t >= 0; t--)
        {
          if (mList[t].objUsage is Task)
          {
            if (((Task)mCurrent.objUsage).ParentItem[Global.app.activeView.View.Name] == ((Task)mList[t].objUsage))
            {
              return mList[t];
            }
          }
        }
      }
      catch (Exception e)
      {
        ErrorHandler.ShowError(Name, "FindParent", e);
      }
      return null;
    }

    /// <summary>
    /// Rebuilds TUInfoCol from Screen.AllTasks, starting at mppNumDiff. Each task row is followed
    /// by rows for its assignments in ResourceAssignmentsSorted order, but only assignments with a
    /// non-null Resource. YOffset starts at twice unit.height and grows by one height per row; with
    /// a height of 17, the first rows sit at 51, 68, 85.
    /// </summary>
    private void GenerateTasksUsageInfo(PanelTaskUsage panel, bool first)
    {
      try
      {
        // Resets startDate to the project start, this time with its time of day, replacing the
        // date-only value set in the constructor.
        unit.hDate = mFile.ProjectHeader.StartDate;
        startDate = unit.hDate;

        Graphics g;
        TUInfoCol = new TaskUsageInfoCollection();
        g = panel.CreateGraphics();

        int _Y = (int)(2.0 * unit.height);
        for (int t = mppNumDiff; t < Screen.AllTasks.Count; t++)
        {
          Task tt = (Task)Screen.AllTasks[t];
          numberVisibleTasks += 1;
          _Y += (int)unit.height;

          TaskUsageInfo tui = new TaskUsageInfo();
          tui.objUsage = tt;
          tui.YOffset = _Y;
          tui.isResource = false;
          tui.font = font;

          // The parent is resolved before the row is added, so only earlier rows are searched. A
          // parentless task keeps the default outline level.
          tui.Parent = FindParent(tui, TUInfoCol);
          if (tui.Parent != null)
          {
            tui.OutlineLevel = tui.Parent.OutlineLevel + 1;
          }

          TUInfoCol.Add(tui);

          // A task flagged IsNull still gets a row but no assignment rows.
          if (!tt.IsNull)
          {
            foreach (ResourceAssignment ra in tt.ResourceAssignmentsSorted())
            {
              Resource r = ra.Resource;
              if (r != null)
              {
                numberVisibleTasks += 1;
                DateTime start = ra.Start.Date;
                DateTime end = ra.Finish.Date;
                _Y += (int)unit.height;

                TaskUsageInfo resourceInfo = new TaskUsageInfo();
                resourceInfo.objUsage = ra.Resource;
                resourceInfo.font = font;
                resourceInfo.isResource = true;
                resourceInfo.YOffset = _Y;
                resourceInfo.Parent = tui;
                resourceInfo.ResAssign = ra;
                resourceInfo.OutlineLevel = tui.OutlineLevel + 1;

                TUInfoCol.Add(resourceInfo);
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        ErrorHandler.ShowError(Name, "GenerateTasksUsageInfo", e);
      }
    }

    /// <summary>
    /// Indexes AllTasks, not TUInfoCol. Returns true when the next task is nested deeper, and false
    /// for the last task.
    /// </summary>
    private bool HasChilds(int index)
    {
      if (index == Screen.AllTasks.Count - 1)
      {
        return false;
      }
      return ((Task)Screen.AllTasks[index]).OutlineLevel < ((Task)Screen.AllTasks[index + 1]).OutlineLevel;
    }

    /// <summary>
    /// index is a visible-row position and is mapped to a TUInfoCol index. The count - 1 rows after
    /// it become visible. Every later row is then laid out at 17-pixel steps from this row's
    /// YOffset; for example, 51 gives 68, 85 and so on.
    /// </summary>
    public void Expand1(int index, int count)
    {
      try
      {
        index = FindVisibleIndex(index);

        if (index + count > TUInfoCol.Count)
          count = TUInfoCol.Count - index;

        int YOffset = 34;
        YOffset = TUInfoCol[index].YOffset;

        for (int t = index + 1; t < index + count; t++)
        {
          TUInfoCol[t].isVisible = true;
        }
        for (int t = index + 1; t < TUInfoCol.Count; t++)
        {
          YOffset += 17;
          TUInfoCol[t].YOffset = YOffset;
        }
      }
      catch { }
    }

    /// <summary>
    /// Hides the count - 1 rows after the mapped index. The rows after the hidden block restart at
    /// 34 pixels below the row just before indexCopy, then step by 17; for example, 51 gives 85,
    /// 102 and so on.
    /// </summary>
    public void Collapse1(int index, int count)
    {
      try
      {
        // Keeps the unmapped position, which selects the row whose YOffset is the base.
        int indexCopy = index;
        index = FindVisibleIndex(index);

        if (index + count > TUInfoCol.Count)
          count = TUInfoCol.Count - index;

        int YOffset = 34;
        if (indexCopy > 0)
        {
          YOffset = TUInfoCol[indexCopy - 1].YOffset;
        }

        for (int t = index + 1; t < index + count; t++)
        {
          TUInfoCol[t].isVisible = false;
        }

        YOffset += 17;

        if ((index + count) < TUInfoCol.Count)
        {
          for (int t = (index + count); t < TUInfoCol.Count; t++)
          {
            YOffset += 17;
            TUInfoCol[t].YOffset = YOffset;
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Collapse that tracks nesting. Each of the count rows after the mapped index gets its
    /// levelCollapsed raised. Only rows reaching level 1 count as newly hidden. Later rows shift up
    /// 17 pixels per newly hidden row; for example, with count 3 and one row already collapsed, the
    /// shift is 34. numberVisibleTasks drops by the same amount.
    /// </summary>
    public void Collapse(int index, int count)
    {
      try
      {
        int i = 0;
        int totalCountCollapsed = count;

        index = FindVisibleIndex(index);

        if (index + count > TUInfoCol.Count)
          count = TUInfoCol.Count - index;

        // The upper bound is inclusive, so count rows are affected. The break stops the loop at
        // the end of the collection.
        for (i = index + 1; i <= (index + count); i++)
        {
          if (i >= TUInfoCol.Count) break;

          TUInfoCol[i].levelCollapsed += 1;
          // if levelcollapsed>1 then was already collapsed
          if (TUInfoCol[i].levelCollapsed > 1)
          {
            totalCountCollapsed--;
            TUInfoCol[i].isVisible = true;
          }
          else
          {
            TUInfoCol[i].isVisible = false;
          }
        }

        for (i = index + count + 1; i < TUInfoCol.Count; i++)
        {
          TUInfoCol[i].YOffset -= totalCountCollapsed * 17;
        }

        numberVisibleTasks -= totalCountCollapsed;
      }
      catch (Exception e)
      {
        ErrorHandler.ShowError(Name, "Collapse", e);
      }
    }

    /// <summary>
    /// index is a direct TUInfoCol index. Stores the collapsed flag on the row and on its task.
    /// When SetVisible is true, visibility is recomputed for every row.
    /// </summary>
    public void Collapse(int index, bool SetVisible)
    {
      TaskUsageInfo info = TUInfoCol[index];
      int level = info.OutlineLevel;
      info.Collapsed = true;

      if (info.objUsage != null && info.objUsage is Task)
      {
        ((Task)info.objUsage).Collapsed = info.Collapsed;
      }
      if (SetVisible)
      {
        SetVisibleItems();
      }
    }

    /// <summary>
    /// Mirror of Collapse(int, bool): clears the flag on the row and its task, then optionally
    /// recomputes visibility.
    /// </summary>
    public void Expand(int index, bool SetVisible)
    {
      TaskUsageInfo info = TUInfoCol[index];
      int level = info.OutlineLevel;
      info.Collapsed = false;

      if (info.objUsage != null && info.objUsage is Task)
      {
        ((Task)info.objUsage).Collapsed = info.Collapsed;
      }
      if (SetVisible)
      {
        SetVisibleItems();
      }
    }

    /// <summary>
    /// Rebuilds isVisible for every row from the Collapsed flags. A collapsed row is recorded only
    /// while no ancestor is recorded, so the list never holds more than one row. Rows deeper than
    /// the recorded row are hidden. A row at or above its level removes it, and i-- makes the loop
    /// check that same row again. For example, levels 1 (collapsed), 2, 3, 1 give visible, hidden,
    /// hidden, visible.
    /// </summary>
    public void SetVisibleItems()
    {
      if (TUInfoCol == null)
        return;

      ArrayList mAddRemList = new ArrayList();

      for (int i = 0; i < TUInfoCol.Count; i++)
      {
        TaskUsageInfo info = TUInfoCol[i];

        TaskUsageInfo check = mAddRemList.Count > 0 ? (TaskUsageInfo)mAddRemList[mAddRemList.Count - 1] : null;

        if (check == null)
        {
          if (info.Collapsed)
            mAddRemList.Add(info);

          info.isVisible = true;
        }
        else
        {
          if (info.OutlineLevel > check.OutlineLevel)
            info.isVisible = false;

          if (info.OutlineLevel <= check.OutlineLevel)
          {
            mAddRemList.Remove(check);
            i--;
          }
        }
      }
    }

    /// <summary>
    /// Reverses Collapse(int, int). Each of the count rows after the mapped index gets its
    /// levelCollapsed lowered. Rows still above 0 stay hidden and are not counted. Later rows shift
    /// down 17 pixels per row that was actually shown. Does nothing while rows are first being
    /// generated.
    /// </summary>
    public void Expand(int index, int count)
    {
      if (firstTime)
        return;

      try
      {
        int i = 0, totalCountExpanded = count;

        index = FindVisibleIndex(index);

        if (index + count > TUInfoCol.Count)
          count = TUInfoCol.Count - index;

        for (i = index + 1; i < (index + count + 1); i++)
        {
          TUInfoCol[i].levelCollapsed -= 1;

          if (TUInfoCol[i].levelCollapsed > 0)
          {
            totalCountExpanded--;
            TUInfoCol[i].isVisible = false;
          }
          else
          {
            TUInfoCol[i].isVisible = true;
          }
        }

        for (i = index + count + 1; i < TUInfoCol.Count; i++)
        {
          TUInfoCol[i].YOffset += totalCountExpanded * 17;
        }

        numberVisibleTasks += totalCountExpanded;
      }
      catch (Exception e)
      {
        ErrorHandler.ShowError(Name, "Expand", e);
      }
    }

    /// <summary>
    /// Maps a visible-row position to its TUInfoCol index. For example, with rows 0 visible, 1
    /// hidden and 2 visible, position 1 maps to 2. Returns the argument unchanged when there are
    /// too few visible rows or on error.
    /// </summary>
    private int FindVisibleIndex(int index)
    {
      try
      {
        int counter = 0;
        for (int i = 0; i < TUInfoCol.Count; i++)
        {
          if (TUInfoCol[i].isVisible)
          {
            if (counter == index)
            {
              return i;
            }
            else
            {
              counter++;
            }
          }
        }
      }
      catch { }
      return index;
    }

    /// <summary>
    /// Number of scroll steps for the grid width. For example, gWidth 1000, sWidth 400 and
    /// unit.width 50 give 13. Returns 100 when there is no file.
    /// </summary>
    public int GetHSteps(int sWidth)
    {
      if (mFile == null)
      {
        return 100;
      }
      CalculateGWidth();
      return (gWidth - sWidth) / unit.width + 1;
    }

    /// <summary>
    /// gWidth becomes the rightmost edge, location.X + Width, over every Days entry of every row,
    /// or 0 when there are none.
    /// </summary>
    public void CalculateGWidth()
    {
      try
      {
        int g = 0;
        int tmpG = 0;
        for (int t = 0; t < TUInfoCol.Count; t++)
        {
          for (int i = 0; i < TUInfoCol[t].Days.Count; i++)
          {
            tmpG = TUInfoCol[t].Days.GetByIndex(i).location.X + TUInfoCol[t].Days.GetByIndex(i).size.Width;
            if (tmpG > g)
            {
              g = tmpG;
            }
          }
        }
        gWidth = g;
      }
      catch (Exception e)
      {
        ErrorHandler.ShowError(Name, "CalculateGWidth", e);
      }
    }

    /// <summary>
    /// Subscribed to the header's DoubleClick in the constructor, and opens the timescale dialog
    /// through the active view.
    /// </summary>
    public void panelHeader_DoubleClick(object sender, EventArgs e)
    {
      Global.app.activeView.ShowTimescale();
    }

    /// <summary>
    /// Saves the scroll position, realigns mStart and Date, and lets SetHorizontal reset the bar.
    /// It rebuilds the cache and places the usage panel under a header resized to the timescale
    /// height; the usage panel's current height shrinks by that height. Finally it scrolls back to
    /// the saved position.
    /// </summary>
    public void RedrawWindowToAccommodateTimescaleChanges()
    {
      int ourValue = hScrollBar.Value;

      mStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
      mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
      Date = mStart;
      panelHeader.mDraw.SetDate(Date);

      SetHorizontal();

      if (Cache != null)
      {
        Cache.Dispose();
      }
      Cache = new TUCachedColumns(mFile);
      panelHeader.Height = mTimescale.Height;
      panelUsage.Top = mTimescale.Height;
      panelUsage.Height = panelUsage.Height - mTimescale.Height;
      panelHeader.Invalidate();
      panelUsage.Invalidate();

      ScrollHTo(ourValue);
    }

    /// <summary>
    /// Does nothing for an unchanged value or one outside Minimum to Maximum - LargeChange + 1,
    /// which is the highest value a user can reach. Shifts mStart, not Date, by the step difference
    /// times the bottom-tier Count. It then copies mStart into the panel's taskUsage mStart and
    /// startDate.
    /// </summary>
    private void ScrollHTo(int NewValue)
    {
      //tasks
      if (NewValue != hScrollBar.Value)
      {
        //horizontal scroll
        if (NewValue < hScrollBar.Minimum || NewValue > hScrollBar.Maximum - hScrollBar.LargeChange + 1)
          return;

        int unitsOffset = (NewValue - hScrollBar.Value) * mTimescale.BottomTier.Count;
        mStart = GanttUnit.AddUnit(mStart, mTimescale.BottomTier.Units, unitsOffset);
        hScrollBar.Value = NewValue;

        if (panelHeader.mDraw != null)
        {
          panelHeader.mDraw.SetDate(mStart);
          panelHeader.Invalidate();
        }
        if (panelUsage != null)
        {
          panelUsage.taskUsage.mStart = panelUsage.taskUsage.startDate = mStart;
          panelUsage.Invalidate();
        }

      }
    }

    /// <summary>
    /// The bar starts at -5, leaving room to scroll five columns before the project start. Maximum
    /// adds the unit count between the aligned start and finish plus 19. For example, 30 units give
    /// a Maximum of 44. The value is Date's unit offset from the start, clamped to the range.
    /// Errors are ignored.
    /// </summary>
    public void SetHorizontal()
    {
      try
      {
        if (mTimescale != null)
        {
          hScrollBar.Minimum = -5;
          hScrollBar.Value = 0;

          DateTime S = GanttUnit.SetStart(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.YearStart, mTimescale.WeekStart);
          DateTime E = GanttUnit.SetFinish(mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.YearStart, mTimescale.WeekStart);

          hScrollBar.Maximum = hScrollBar.Minimum + GanttUnit.UnitsDifCount(S, E, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count) + 9 + 10;
          hScrollBar.Value = Math.Min(Math.Max(GanttUnit.UnitsDifCount(S, Date, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count), hScrollBar.Minimum), hScrollBar.Maximum);
        }
      }
      catch { }
    }

    /// <summary>
    /// Shows the timescale dialog only for the upper screen, when the app allows it and a file and
    /// timescale exist. Returns Abort otherwise. This method does not apply any result.
    /// </summary>
    public DialogResult ShowTimescale()
    {
      if (!Screen.IsLower && Global.app.CanShowTimescaleDialog && mFile != null && mTimescale != null)
      {
        TimescaleDialog dlg = new TimescaleDialog(mView, mTimescale, mCalendars, mProjectCalendar, Date, mFile.ProjectHeader.StartDate, mFile.ProjectHeader.FinishDate, mFile.DatePattern);
        DialogResult result = dlg.ShowDialog();
        return result;
      }
      return DialogResult.Abort;
    }

    /// <summary>
    /// Each tier moves one unit finer, by decrementing its units value. Top and middle stop once
    /// they equal the tier below, and bottom stops at Minutes. Middle is compared before bottom
    /// moves. Labels reset to defaults for tiers 3, 2 and 1. If Compare fails, the bottom Count is
    /// set to the middle Count. Then the cache, dates and scroll bar are rebuilt.
    /// </summary>
    public void ZoomIn()
    {
      if (mTimescale.TopTier.Units != mTimescale.MiddleTier.Units)
      {
        mTimescale.TopTier.Units--;
        mTimescale.TopTier.Label = mFile.DatePattern.GetTimescaleDefaultID(3, mTimescale.TopTier.Units);
      }
      if (mTimescale.MiddleTier.Units != mTimescale.BottomTier.Units)
      {
        mTimescale.MiddleTier.Units--;
        mTimescale.MiddleTier.Label = mFile.DatePattern.GetTimescaleDefaultID(2, mTimescale.MiddleTier.Units);
      }
      if (mTimescale.BottomTier.Units != UnitsTypes.Minutes)
      {
        mTimescale.BottomTier.Units--;
        mTimescale.BottomTier.Label = mFile.DatePattern.GetTimescaleDefaultID(1, mTimescale.BottomTier.Units);
      }
      if (!GanttUnit.Compare(mTimescale.BottomTier.Units, mTimescale.BottomTier.Count, mTimescale.MiddleTier.Units, mTimescale.MiddleTier.Count))
      {
        mTimescale.BottomTier.Count = mTimescale.MiddleTier.Count;
      }
      if (Cache != null)
      {
        Cache.Dispose();
      }
      Cache = new TUCachedColumns(mFile);
      mStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
      mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
      Date = mStart;
      panelHeader.mDraw.SetDate(Date);

      SetHorizontal();

      panelHeader.Invalidate();
      panelUsage.Invalidate();
    }

    /// <summary>
    /// Mirror of ZoomIn: bottom moves one unit coarser unless it equals middle, and it is compared
    /// before middle moves. Middle and top move coarser unless they are Unknown. Labels, Count,
    /// cache, dates and scroll bar are then reset as in ZoomIn.
    /// </summary>
    public void ZoomOut()
    {
      if (mTimescale.BottomTier.Units != mTimescale.MiddleTier.Units)
      {
        mTimescale.BottomTier.Units++;
        mTimescale.BottomTier.Label = mFile.DatePattern.GetTimescaleDefaultID(1, mTimescale.BottomTier.Units);
      }
      if (mTimescale.MiddleTier.Units != UnitsTypes.Unknown)
      {
        mTimescale.MiddleTier.Units++;
        mTimescale.MiddleTier.Label = mFile.DatePattern.GetTimescaleDefaultID(2, mTimescale.MiddleTier.Units);
      }
      if (mTimescale.TopTier.Units != UnitsTypes.Unknown)
      {
        mTimescale.TopTier.Units++;
        mTimescale.TopTier.Label = mFile.DatePattern.GetTimescaleDefaultID(3, mTimescale.TopTier.Units);
      }
      if (!GanttUnit.Compare(mTimescale.BottomTier.Units, mTimescale.BottomTier.Count, mTimescale.MiddleTier.Units, mTimescale.MiddleTier.Count))
      {
        mTimescale.BottomTier.Count = mTimescale.MiddleTier.Count;
      }
      if (Cache != null)
      {
        Cache.Dispose();
      }
      Cache = new TUCachedColumns(mFile);
      mStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
      mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
      Date = mStart;
      panelHeader.mDraw.SetDate(Date);

      SetHorizontal();

      panelHeader.Invalidate();
      panelUsage.Invalidate();
    }

    /// <summary>
    /// Checks the middle tier, not the bottom one: zooming in is offered while the middle tier is
    /// not yet Minutes.
    /// </summary>
    public bool ZoomInState()
    {
      bool bRet = mTimescale.MiddleTier.Units != UnitsTypes.Minutes;
      return bRet;
    }

    /// <summary>
    /// Zooming out is offered while the bottom tier is not Unknown.
    /// </summary>
    public bool ZoomOutState()
    {
      bool bRet = mTimescale.BottomTier.Units != UnitsTypes.Unknown;
      return bRet;
    }

    /// <summary>
    /// Runs only when the header is wider than 100 pixels. On OK, it realigns from the project
    /// start, then moves mStart, startDate and Date together by the dialog's unitsOffset in
    /// bottom-tier units. It then refreshes the scroll bar, panels and lower timescale.
    /// </summary>
    public void Zoom(ArrayList mSelectedItems)
    {
      Size s = panelHeader.ClientSize;
      if (s.Width > 100)
      {
        ZoomGantt dlg = new ZoomGantt(mTimescale, mFile.DatePattern, mSelectedItems, mFile.ProjectHeader.StartDate, mFile.ProjectHeader.FinishDate, panelHeader.ClientSize.Width, true);
        if (dlg.ShowDialog() == DialogResult.OK)
        {
          mStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
          mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
          Date = mStart;

          if (Cache != null)
          {
            Cache.Dispose();
          }
          Cache = new TUCachedColumns(mFile);

          mStart = startDate = Date = GanttUnit.AddUnit(Date, mTimescale.BottomTier.Units, dlg.unitsOffset);

          panelHeader.mDraw.SetDate(Date);
          SetHorizontal();
          panelHeader.Invalidate();
          panelUsage.Invalidate();
          Screen.SetLowerTimescale(true);
        }
      }
    }
    /// <summary>
    /// Disposes the cache and empties the row list, so Draw does nothing until the rows are
    /// rebuilt.
    /// </summary>
    public void Dispose()
    {
      if (Cache != null)
      {
        Cache.Dispose();
      }
      if (TUInfoCol != null)
      {
        TUInfoCol.Clear();
      }
    }

    #region Highlight Row

    /// <summary>
    /// When the value changes and ShowHighlight is on, invalidates only the old and new rows'
    /// strips, using their last drawn y and MinRowHeight. Out-of-range indices, such as -1, are
    /// skipped.
    /// </summary>
    public int HightlightedRow
    {
      get
      {
        return _Highlight;
      }
      set
      {
        int iPrevious = _Highlight;
        _Highlight = value;
        if (_Highlight != iPrevious && panelUsage != null && unit != null && Global.app.AppSettings.ShowHighlight)
        {
          TaskUsageInfo tui;
          if (iPrevious >= 0 && iPrevious < TUInfoCol.Count)
          {
            tui = TUInfoCol[iPrevious];
            panelUsage.Invalidate(new Rectangle(0, tui.YCoordinateLastTimeDrawing, panelUsage.Width, mView.MinRowHeight));
          }
          if (_Highlight >= 0 && _Highlight < TUInfoCol.Count)
          {
            tui = TUInfoCol[_Highlight];
            panelUsage.Invalidate(new Rectangle(0, tui.YCoordinateLastTimeDrawing, panelUsage.Width, mView.MinRowHeight));
          }
        }
      }
    }

    #endregion
  }

}
