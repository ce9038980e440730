/*
 * Draws the Gantt chart background: vertical gridlines for the bottom, middle and top timescale
 * tiers, marker lines for project start, project finish, status date and today, hatching over
 * nonworking columns, and x positions for progress-line reference items. Screen methods draw from
 * mDrawPoint at the instance's start date, with zoom taken from mUnitSize, or 100 when it is -1.
 * Print methods take their own origin, start date and zoom. Public entries forward through private
 * overloads that add mUnitSize. Line drawing and reference placement first re-read the current
 * view from Global.app, so pens and project dates follow the pane this instance draws for. Across
 * the methods, the start date maps to x = -1 from the origin, and each bottom-tier unit spans one
 * pixel step.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
namespace Velvario.HPV_Solo.Screens.Gantt_Chart
{
	public class DrawBackground:DrawHeadBack
	{

		/// <summary>
		/// Origin used by the screen-drawing entries. The Print methods pass their own origin
		/// instead.
		/// </summary>
		private Point mDrawPoint=new Point(0,0);
        /// <summary>
        /// When Global.app reports a split window, this picks the lower view (true) or the upper
        /// view (false) as the source of gridline settings and project dates.
        /// </summary>
        public bool parentIsLowerView;
		public DrawBackground(ViewData _View,Timescale _Timescale, DateTime  _Start,DateTime _ProjectStartDate,DateTime _ProjectFinishDate,MPPDatePattern _DatePattern,Panel _Panel,int _Height):
			base(_View,_Timescale,_Start,_ProjectStartDate,_ProjectFinishDate,_DatePattern,_Panel,_Height)
		{
		}

		/// <summary>
		/// The value of mTimescale.Draw sets the layering. With 1, lines are drawn first and the
		/// shading goes over them. With 0 or less, the shading goes first and the lines on top.
		/// With 2 or more, only lines are drawn, because DrawBack is skipped.
		/// </summary>
		public override void Draw(Graphics g, bool DrawNW)
		{
			if (mClear) g.Clear(Color.White);
			if (mTimescale.Draw==1) DrawLines(g,DrawNW,mPanel.Size);
			if (mTimescale.Draw<2) DrawBack(g,DrawNW,mPanel.Size);
			if (mTimescale.Draw!=1) DrawLines(g,DrawNW,mPanel.Size);
		}

		/// <summary>
		/// When mUnitSize is -1, 100 is passed as the zoom. Otherwise mUnitSize itself serves as
		/// the zoom.
		/// </summary>
		public void DrawLines(Graphics g,bool DrawNW, Size AreaSize)
		{
            if (mUnitSize==-1)
                DrawLines(g,mDrawPoint,mStart,DrawNW,100,AreaSize);
            else
                DrawLines(g,mDrawPoint,mStart,DrawNW,mUnitSize,AreaSize);
		}
        public void DrawProgressLinesReferences(Graphics g,  Size AreaSize, SortedList Dates)
        {
            if (mUnitSize == -1)
                DrawProgressLinesReferences(g, mDrawPoint, mStart, 100, AreaSize, Dates);
            else
                DrawProgressLinesReferences(g, mDrawPoint, mStart, mUnitSize, AreaSize, Dates);
        }
        /// <summary>
        /// Print entry point. The caller supplies origin, start date and zoom directly, so the
        /// mUnitSize fallback used by the screen methods does not apply.
        /// </summary>
        public void PrintProgressLinesReferences(Graphics g, Point mStartPoint, DateTime mStartDate, int xZoom, Size AreaSize, SortedList Dates)
        {
            DrawProgressLinesReferences(g, mStartPoint, mStartDate, xZoom, AreaSize, Dates);
        }
        public void DrawBack(Graphics g,bool DrawNW, Size AreaSize)
        {
            if (mUnitSize == -1)
                DrawBack(g, mDrawPoint, mStart, DrawNW, 100, AreaSize);
            else
                DrawBack(g, mDrawPoint, mStart, DrawNW, mUnitSize, AreaSize);
        }

		/// <summary>
		/// Always draws with DrawNW set to true.
		/// </summary>
		public void PrintLines(Graphics g,Point mStartPoint,DateTime mStartDate,int xZoom,Size AreaSize)		
		{
			// Clearing the inherited flag also stops later Draw calls on this instance from
			// clearing to white, because nothing here sets it back.
			mClear=false;
			DrawLines(g,mStartPoint,mStartDate,true,xZoom,AreaSize);
		}

		public void PrintBack(Graphics g,Point mStartPoint,DateTime mStartDate,int xZoom, Size AreaSize)		
		{
			mClear=false;
			DrawBack(g,mStartPoint,mStartDate,true,xZoom,AreaSize);
		}

		/// <summary>
		/// Forwards the mUnitSize field as the extra argument. In the overload below, that
		/// parameter hides the field.
		/// </summary>
		private void DrawLines(Graphics g,Point mStartPoint,DateTime mStartDate,bool DrawNW,int xZoom, Size AreaSize)		
		{
            DrawLines(g, mStartPoint, mStartDate, DrawNW, xZoom, mUnitSize, AreaSize);			
		}
        private void DrawProgressLinesReferences(Graphics g, Point mStartPoint, DateTime mStartDate, int xZoom, Size AreaSize, SortedList Dates)
        {
            DrawProgressLinesReferences(g, mStartPoint, mStartDate, xZoom, mUnitSize, AreaSize, Dates);			
        }

        /// <summary>
        /// Walks the visible bottom-tier columns left to right. Within each column it draws any
        /// project start, finish, status or today marker falling inside it, then either a
        /// bottom-tier line or the middle and top tier boundaries that fall before the column's
        /// end.
        /// </summary>
        private void DrawLines(Graphics g, Point mStartPoint, DateTime mStartDate, bool DrawNW, int xZoom, int mUnitSize, Size AreaSize)		
		{
            // The view is replaced only when the chosen pane has one. Otherwise the previously
            // held mView stays in use.
            if(Global.app.IsWindowSplit == true)
            {
                if(this.parentIsLowerView == true)
                {
                    if(Global.app.lowerView.View != null)
                    {
                        this.mView = Global.app.lowerView.View;
                    }
                }
                else
                {
                    if(Global.app.upperView.View != null)
                    {
                        this.mView = Global.app.upperView.View;
                    }
                }
            }
            // Normal screen view
            else
            {
                if (Global.app.activeView.View != null)
                {
                    this.mView = Global.app.activeView.View;
                }
            }

			DateTime mMLineDate=mStartDate,mLLineDate,mMLineStart,mTLineStart,end,end4a,largeEnd;
			int i,j,mMLineWidth,mTLineWidth,mLLineStep,startTLine,end4,end3,end2,width,Height;
            double unitTicks;
			
			// Aligns the middle and top tier counters to their unit grids, counting from the
			// project start, so tier boundaries line up with the project's calendar rather than
			// with the scroll position.
			mMLineStart=GanttUnit.SetStartCount(mProjectStart,mTimescale.MiddleTier.Units,mTimescale.MiddleYearStartMonth,mTimescale.WeekStart,mTimescale.MiddleTier.Count);
			mTLineStart=GanttUnit.SetStartCount(mProjectStart,mTimescale.TopTier.Units,mTimescale.MiddleYearStartMonth,mTimescale.WeekStart,mTimescale.TopTier.Count);

            // ** Find end of range
            int z;
		// Advances each aligned start by whole tier periods, to the period reached by the visible
		// start date.
		z = GanttUnit.UnitsDifCount(mMLineStart,mMLineDate,mTimescale.MiddleTier.Units,mTimescale.MiddleTier.Count);
			mMLineStart=GanttUnit.AddUnit(mMLineStart,mTimescale.MiddleTier.Units,mTimescale.MiddleTier.Count*z);
			z=GanttUnit.UnitsDifCount(mTLineStart,mMLineDate,mTimescale.TopTier.Units,mTimescale.TopTier.Count);
		    mTLineStart=GanttUnit.AddUnit(mTLineStart,mTimescale.TopTier.Units,mTimescale.TopTier.Count*z);
			mLLineDate=GanttUnit.AddUnit(mMLineDate,mTimescale.BottomTier.Units,mTimescale.BottomTier.Count);
			// end and end4a hold the next middle and top tier boundaries. The loops below move
			// them forward as they are drawn.
			end=GanttUnit.AddUnit(mMLineStart,mTimescale.MiddleTier.Units,mTimescale.MiddleTier.Count);
			end4a=GanttUnit.AddUnit(mTLineStart,mTimescale.TopTier.Units,mTimescale.TopTier.Count);

			// mLLineStep is the width in pixels of one bottom-tier unit.
			mLLineStep=GanttUnit.GetUnitSize(mTimescale,mDatePattern,xZoom,(mUnitSize!=-1),mUnitSize);
			// unitTicks is the length of the bottom unit ending at the start date. It is used as
			// the tick span of one step for every column, including when the unit length varies.
			largeEnd=GanttUnit.AddUnit(mMLineDate,mTimescale.BottomTier.Units,mTimescale.BottomTier.Count*-1);
            unitTicks=mMLineDate.Ticks-largeEnd.Ticks;
			width=AreaSize.Width;
			Height=AreaSize.Height;
			
			// One extra column covers a partial column at the right edge. For example, a width of
			// 410 with a step of 20 gives 21 columns.
			i=width/mLLineStep+1;
			startTLine=0; 
            DateTime progressReferenceDate;
                        
			// These are fallback pens: a silver dotted middle tier and transparent (invisible)
			// pens for the rest. They are replaced by the view's gridline settings when an active
			// view exists.
			Pen mMColPen=new Pen(Color.Silver);  
            mMColPen.DashPattern = new float[] { 1, 1 };// This makes the middle tier gridlines dotted
            			
			Pen mTColPen=new Pen(Color.Transparent);
			Pen mLColPen=new Pen(Color.Transparent);
            Pen currentDatePen=new Pen(Color.Transparent);
            Pen projectStartPen=new Pen(Color.Transparent);
            Pen projectFinishPen=new Pen(Color.Transparent);
            Pen statusDatePen = new Pen(Color.Transparent);
            Pen penPtr=new Pen(Color.Transparent);
            Single progressReferenceOffset;
            progressReferenceOffset = 0;
            if(Global.app.activeView.View!=null)
            {
                mLColPen = DrawShape.ScreenGantt.GetPen(this.mView.GGridlines.BottomTierColumn.Color, this.mView.GGridlines.BottomTierColumn.Type);
                mMColPen = DrawShape.ScreenGantt.GetPen(this.mView.GGridlines.MiddleTierColumn.Color, this.mView.GGridlines.MiddleTierColumn.Type);
                currentDatePen = DrawShape.ScreenGantt.GetPen(this.mView.GGridlines.CurrentDate.Color, this.mView.GGridlines.CurrentDate.Type);
                projectStartPen = DrawShape.ScreenGantt.GetPen(this.mView.GGridlines.ProjectStart.Color, this.mView.GGridlines.ProjectStart.Type);
                projectFinishPen = DrawShape.ScreenGantt.GetPen(this.mView.GGridlines.ProjectFinish.Color, this.mView.GGridlines.ProjectFinish.Type);
                statusDatePen = DrawShape.ScreenGantt.GetPen(this.mView.GGridlines.StatusDate.Color, this.mView.GGridlines.StatusDate.Type);
                mTColPen = DrawShape.ScreenGantt.GetPen(this.mView.GGridlines.TopTierColumn.Color, this.mView.GGridlines.TopTierColumn.Type);
            }

			// In iteration j the column spans from mMLineDate to mLLineDate, and its left edge is
			// startTLine = (j+1)*step. This holds because mLLineDate began one unit past the start
			// date, which matches x = -1 at the start date.
			for (j=0;j<i;j++) {
				end3=startTLine;
				startTLine=end3+mLLineStep;
                mMLineDate=mLLineDate;
                mLLineDate=GanttUnit.AddUnit(mMLineDate,mTimescale.BottomTier.Units,mTimescale.BottomTier.Count);
                
                // Draw the "Project Start" gridline
                progressReferenceOffset = 0;
                if (mView != null)
                {
                    // The test is inclusive at both ends, so a date exactly on a boundary matches
                    // two adjacent columns. Both compute the same x.
                    if (mMLineDate.Date <= this.mView.mFile.ProjectHeader.StartDate.Date)
                    {
                        if (mLLineDate.Date >= this.mView.mFile.ProjectHeader.StartDate.Date)
                        {
                            penPtr = projectStartPen;
                            // With RoundBars the marker sits at midnight of the start day.
                            // Otherwise it sits at the exact start time. Example: day units, a
                            // step of 20, and a start at 06:00, three days after the visible start
                            // date. In iteration j=2 the offset is 0.25, so x = 60-1+5 = 64.
                            // Rounded, x = 59.
                            if (mView.GLayout.RoundBars == true)
                                progressReferenceDate = new DateTime(mView.mFile.ProjectHeader.StartDate.Year, mView.mFile.ProjectHeader.StartDate.Month, mView.mFile.ProjectHeader.StartDate.Day, 0, 0, 0, 0);
                            else
                                progressReferenceDate = this.mView.mFile.ProjectHeader.StartDate;
                            // offset is the fraction of the column elapsed at the marker date,
                            // from 0 to 1. It is scaled by the step to place the line inside the
                            // column.
                            progressReferenceOffset = (float)(progressReferenceDate.Ticks - mMLineDate.Ticks) / (float)(mLLineDate.Ticks - mMLineDate.Ticks);
                            g.DrawLine(penPtr, (startTLine - 1) + mStartPoint.X + (mLLineStep * progressReferenceOffset), mStartPoint.Y, startTLine - 1 + mStartPoint.X + (mLLineStep * progressReferenceOffset), Height - 1 + mStartPoint.Y);
                        }
                    }
                }
                // Draw the "Project Finish" gridline
                if (mView != null)
                {
                    // The finish marker is matched against the day after the finish date. With
                    // RoundBars it is drawn at the end of the finish day, otherwise at the exact
                    // finish time.
                    if (mMLineDate.Date <= this.mView.mFile.ProjectHeader.FinishDate.Date.AddDays(1))
                    {
                        if (mLLineDate.Date >= this.mView.mFile.ProjectHeader.FinishDate.Date.AddDays(1))
                        {
                            penPtr = projectFinishPen;
                            if (mView.GLayout.RoundBars == true)
                            {
                                progressReferenceDate = new DateTime(mView.mFile.ProjectHeader.FinishDate.Year, mView.mFile.ProjectHeader.FinishDate.Month, mView.mFile.ProjectHeader.FinishDate.Day, 0, 0, 0, 0);
                                progressReferenceDate = progressReferenceDate.AddDays(1);
                            }
                            else
                                progressReferenceDate = this.mView.mFile.ProjectHeader.FinishDate;
                            progressReferenceOffset = (float)(progressReferenceDate.Ticks - mMLineDate.Ticks) / (float)(mLLineDate.Ticks - mMLineDate.Ticks);
                            g.DrawLine(penPtr, (startTLine - 1) + mStartPoint.X + (mLLineStep * progressReferenceOffset), mStartPoint.Y, startTLine - 1 + mStartPoint.X + (mLLineStep * progressReferenceOffset), Height - 1 + mStartPoint.Y);
                        }
                    }
                }
                // Draw the "Status Date" gridline
                if (mView != null)
                {
                    if (mMLineDate.Date <= this.mView.mFile.ProjectHeader.DateStatus.Date.AddDays(1))
                    {
                        if (mLLineDate.Date >= this.mView.mFile.ProjectHeader.DateStatus.Date.AddDays(1))
                        {
                            penPtr = statusDatePen;
                            // The status marker is always drawn one day past the stored status
                            // date and time, regardless of RoundBars.
                            progressReferenceDate = this.mView.mFile.ProjectHeader.DateStatus;
                            progressReferenceDate = progressReferenceDate.AddDays(1);
                            progressReferenceOffset = (float)(progressReferenceDate.Ticks - mMLineDate.Ticks) / (float)(mLLineDate.Ticks - mMLineDate.Ticks);
                            g.DrawLine(penPtr, (startTLine - 1) + mStartPoint.X + (mLLineStep * progressReferenceOffset), mStartPoint.Y, startTLine - 1 + mStartPoint.X + (mLLineStep * progressReferenceOffset), Height - 1 + mStartPoint.Y);
                        }
                    }
                }
                // Draw the "Today" gridline
                if (mMLineDate <= System.DateTime.Today && mLLineDate >= System.DateTime.Today)
                {
                    // Today is compared as full date-times at midnight, without the .Date
                    // truncation used above.
                    penPtr = currentDatePen;
                    progressReferenceOffset = (float)(System.DateTime.Today.Ticks - mMLineDate.Ticks) / (float)(mLLineDate.Ticks - mMLineDate.Ticks);
                    g.DrawLine(penPtr, (startTLine - 1) + mStartPoint.X + (mLLineStep * progressReferenceOffset), mStartPoint.Y, startTLine - 1 + mStartPoint.X + (mLLineStep * progressReferenceOffset), Height - 1 + mStartPoint.Y);
                }
				// A bottom-tier line is drawn at the column's left edge only when no middle
				// boundary falls before the column's end. Otherwise the loops below draw tier
				// lines in its place.
				if (end.Ticks >= mLLineDate.Ticks) 
				{     
					penPtr = mLColPen;	
					g.DrawLine(penPtr,(startTLine-1)+mStartPoint.X,mStartPoint.Y,startTLine-1+mStartPoint.X,Height-1+mStartPoint.Y);
				} 
				while (end.Ticks < mLLineDate.Ticks) 
				{
					// The boundary's x inside the column is its tick distance from the column
					// start, divided by unitTicks and multiplied by the step. The loop continues
					// until all middle boundaries before the column's end are drawn.
					mMLineWidth=(int)((end.Ticks-mMLineDate.Ticks) / unitTicks * mLLineStep);
					end2=startTLine+mMLineWidth;
					g.DrawLine(mMColPen,end2-1+mStartPoint.X,mStartPoint.Y,end2-1+mStartPoint.X,Height-1+mStartPoint.Y);
					mMLineStart=end;
					end=GanttUnit.AddUnit(mMLineStart,mTimescale.MiddleTier.Units,mTimescale.MiddleTier.Count);
				}
				// Top tier lines are drawn after middle ones, so where both fall on the same x,
				// the top pen is the one left visible.
				while (end4a.Ticks < mLLineDate.Ticks) 
				{
					mTLineWidth=(int)((end4a.Ticks-mMLineDate.Ticks) / unitTicks * mLLineStep);
					end4=startTLine+mTLineWidth;
					g.DrawLine(mTColPen,end4-1+mStartPoint.X,mStartPoint.Y,end4-1+mStartPoint.X,Height-1+mStartPoint.Y);
					mTLineStart=end4a;
					end4a=GanttUnit.AddUnit(mTLineStart,mTimescale.TopTier.Units,mTimescale.TopTier.Count);
				}
			}
		}

        /// <summary>
        /// Does not draw anything. It sets Visible and Left on each ProgressLineDataItem in Dates
        /// so that callers can position the references.
        /// </summary>
        private void DrawProgressLinesReferences(Graphics g, Point mStartPoint, DateTime mStartDate, int xZoom, int mUnitSize, Size AreaSize, SortedList Dates)
        {
            if (Global.app.IsWindowSplit == true)
            {
                if (this.parentIsLowerView == true)
                {
                    if (Global.app.lowerView.View != null)
                    {
                        this.mView = Global.app.lowerView.View;
                    }
                }
                else
                {
                    if (Global.app.upperView.View != null)
                    {
                        this.mView = Global.app.upperView.View;
                    }
                }
            }
            // Normal screen view
            else
            {
                if (Global.app.activeView.View != null)
                {
                    this.mView = Global.app.activeView.View;
                }
            }

            // GetStep gives a fractional pixel step per day. This keeps progress
            // references from drifting by the rounding that the integer mLLineStep would build up.
            float mLLineStepFloat = GanttUnit.GetStep(mTimescale, mDatePattern, this.mTimescale.BottomTier.Units, this.mTimescale.Size, this.mTimescale.BottomTier.Count, this.mTimescale.BottomTier.Units == this.mTimescale.MiddleTier.Units && this.mTimescale.BottomTier.Count == this.mTimescale.MiddleTier.Count, xZoom);

            // Each value's Data must be a DateTime, because the cast below depends on it.
            foreach (ProgressLineDataItem x in Dates.Values)
            {
                DateTime currentDate = (DateTime)x.Data;
                // 864000000000 ticks is one day. Adding one day before the integer division gives
                // the day count to the right edge of the day containing the date. Example: 2.5
                // days after the start date gives (2.5+1) truncated to 3.
                int currentLeft = (int)(((currentDate.Ticks - mStartDate.Ticks + 864000000000)) / 864000000000);
                if (currentLeft < 0)
                {
                    x.Visible = false;
                }
                else
                {

                    // Continuing that example with a step of 20, Left = 3*20-1 = 59 plus the
                    // origin x. This is the same x at which DrawLines places the start date plus
                    // three days.
                    x.Visible = true;
                    // Left is worked out as days times the step per day, so it matches the column
                    // grid whatever the bottom tier's units.
                    x.Left = (int)(currentLeft * mLLineStepFloat - 1) + mStartPoint.X;
                }
            }
        }

		/// <summary>
		/// Forwards the mUnitSize field, which the overload below turns into a pixel step through
		/// GetUnitSize.
		/// </summary>
		private void DrawBack(Graphics g,Point mStartPoint,DateTime mStartDate,bool DrawNW,int xZoom, Size AreaSize)

		{
			DrawBack(g,mStartPoint,mStartDate,DrawNW,xZoom,mUnitSize, AreaSize);
		}

		/// <summary>
		/// Hatches every bottom-tier column that counts as nonworking, going left to right from the
		/// start date.
		/// </summary>
		private void DrawBack(Graphics g,Point mStartPoint,DateTime mStartDate,bool DrawNW,int xZoom,int mUnitSize, Size AreaSize)

		{
			int barDif=0;
			int end=0,width=0,Height=0;			
			DateTime mUWeekDate=mStartDate;
			Color c2=Color.Black,c3=Color.White;
			width=AreaSize.Width;
			Height=AreaSize.Height;
			// From here on, mUnitSize is reused to hold the column width in pixels.
			mUnitSize=GanttUnit.GetUnitSize(mTimescale,mDatePattern,xZoom,(mUnitSize!=-1),mUnitSize);
			end = width / mUnitSize + 1;
			// The hatch uses the timescale's chosen color as c2 and white as c3. Both are passed
			// by ref into GetHatchBrush.
			c2=TimescaleDialog.ColorItems[mTimescale.Color].Color;
			HatchBrush tBrush = DrawShape.ScreenGantt.GetHatchBrush(mTimescale.Pattern, ref c2,ref  c3);
			MPXCalendar cal = null;
			if (mTimescale != null && Global.app.mFile != null)
			{
				// When a calendar is found, it decides which columns are nonworking. Without one,
				// weekends are used.
				cal = Global.app.mFile.getBaseCalendarByUniqueID(mTimescale.Calendar);
			}

			for (int j=0;j<end;j++) {
				// DrawNW and Draw do not change inside the loop, so either every iteration
				// advances the column dates or none does.
				if ((DrawNW) && mTimescale.Draw<2)
				{
					mStartDate=mUWeekDate;
					mUWeekDate=GanttUnit.AddUnit(mStartDate,mTimescale.BottomTier.Units,mTimescale.BottomTier.Count);

					if (cal!=null)
					{
						// A column is hatched when isWorkingRange reports false for its whole
						// span. Width plus one and the x-1 offset make adjacent hatched columns
						// meet without a gap.
						if (!cal.isWorkingRange(mStartDate,mUWeekDate))
						g.FillRectangle(tBrush,new Rectangle(barDif-1+mStartPoint.X,mStartPoint.Y,mUnitSize+1,Height));
					}	
					else if ((mStartDate.DayOfWeek==System.DayOfWeek.Saturday) || (mStartDate.DayOfWeek==System.DayOfWeek.Sunday))
					
						g.FillRectangle(tBrush,new Rectangle(barDif-1+mStartPoint.X,mStartPoint.Y,mUnitSize+1,Height));
				}
					// The x offset advances every iteration, whether or not anything was filled,
					// so columns stay aligned with the gridlines.
					barDif+=mUnitSize;
				
			}
		}
	}
}
