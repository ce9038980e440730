/*
 * Paints the three-tier timescale header (top, middle and bottom rows) onto a Graphics, for either
 * the screen panel or a print page, and records each painted segment's pixel span and date text.
 * Every Draw and Print call funnels into the private Draw, which clears and refills six tip lists.
 * GetTipPoint maps a mouse position to a (segment index, tier row) pair against those lists, and
 * GetTipText turns that pair back into text, so tips reflect only the latest paint. The bottom
 * tier drives the loop, one pass per cell, and each upper-tier segment is closed when its end date
 * falls inside the next cell.
 */
namespace Velvario.HPV_Solo.Screens.Gantt_Chart
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using Velvario.HPV7.Mpp;

	using System.Drawing.Drawing2D;
	using System.Collections;
    using HPV_Solo.Screens.Common;
    using Velvario.HPV7;

    public class DrawHeader : DrawHeadBack
	{
		/// <summary>
		/// Origin used by the screen Draw overloads; printing passes its own start point instead.
		/// </summary>
		private Point mDrawPoint = new Point(0, 0);

        /// <summary>
        /// Tip data is kept in parallel pairs per tier (B bottom, M middle, T top, as Draw fills
        /// them). Each text list holds the tooltip string, and the point list at the same index
        /// holds that segment's pixel span, with X as its first pixel and Y as its last.
        /// </summary>
        private ArrayList mBTipText;
        private ArrayList mMTipText;
        private ArrayList mTTipText;

        private ArrayList mBTipPoint;
        private ArrayList mMTipPoint;
        private ArrayList mTTipPoint;

        public DrawHeader(ViewData _View, Timescale _Timescale, DateTime _Start, DateTime _ProjectStart, DateTime _ProjectFinish, MPPDatePattern _DatePattern, Panel _Panel, int _Heigth) :
            base(_View, _Timescale, _Start, _ProjectStart, _ProjectFinish, _DatePattern, _Panel, _Heigth)
        {
            mBTipText = new ArrayList();
            mBTipPoint = new ArrayList();
            mMTipText = new ArrayList();
            mMTipPoint = new ArrayList();
            mTTipText = new ArrayList();
            mTTipPoint = new ArrayList();
        }


        /// <summary>
        /// Screen paint at 100% zoom with 17-pixel tiers from the stored origin and start date; the
        /// unit-size field decides whether a fixed cell width is used.
        /// </summary>
        public override void Draw(Graphics g, bool DrawNW)
		{
            Draw(g, mDrawPoint, mStart, DrawNW, 100, 100, 17, mUnitSize);
		}

        /// <summary>
        /// Same as the override, but the caller's unit size shadows the field for this call only.
        /// </summary>
        public void Draw(Graphics g, bool DrawNW, int mUnitSize)
        {
            Draw(g, mDrawPoint, mStart, DrawNW, 100, 100, 17, mUnitSize);
        
        }

		public void Print(Graphics g, Point mStartPoint, DateTime mStartDate, int xZoom, int yZoom,  int mTierHeight)
		{
            this.Print(g, mStartPoint, mStartDate, xZoom, yZoom, mTierHeight, mUnitSize);
		}

        /// <summary>
        /// Printing turns off the background clear so the page behind the header is kept; this
        /// class never sets mClear back to true, so later screen draws on this instance do not
        /// clear either.
        /// </summary>
        public void Print(Graphics g, Point mStartPoint, DateTime mStartDate, int xZoom, int yZoom, int mTierHeight, int mUnitSize)
        {
            mClear = false;
            Draw(g, mStartPoint, mStartDate, true, xZoom, yZoom, mTierHeight, mUnitSize);
        }

        private void Draw(Graphics g, Point mStartPoint, DateTime mStartDate, bool DrawNW, int xZoom, int yZoom, int mTierHeight, int mUnitSize)
        {            
            bool MultiSelect = Global.app.IsWindowSplit;
			// Only exactly zero throws: negative values and values from 1 to 9 are raised to 10
			// before the cell width is computed.
			if (xZoom == 0)
                throw new Exception("DrawHeader.Draw: xZoom must be greater than zero.");
			if (xZoom < 10)
				xZoom = 10;

            // Reset the tip lists so they describe only this paint; GetTipPoint and GetTipText
            // index into them.
            mBTipText.Clear();
            mBTipPoint.Clear();
            mMTipText.Clear();
            mMTipPoint.Clear();
            mTTipText.Clear();
            mTTipPoint.Clear();

            // Each tier style's bold, italic and underline flags are OR-ed into a FontStyle. As
            // the DrawString calls show, style 1's font and colour go to bottom-tier text and
            // style 3's go to top-tier text.
            TextStyle      tstyle = TextStyles.GetTierStyle(mView, 1);
            FontStyle     fstyle1 = FontStyle.Regular;
            if (tstyle.Bold)
                fstyle1 |= FontStyle.Bold;
            if (tstyle.Italic)
                fstyle1 |= FontStyle.Italic;
            if (tstyle.Underline)
                fstyle1 |= FontStyle.Underline;

            TextStyle      mstyle = TextStyles.GetTierStyle(mView, 2);
            FontStyle     fstyle2 = FontStyle.Regular;
            if (mstyle.Bold)
                fstyle2 |= FontStyle.Bold;
            if (mstyle.Italic)
                fstyle2 |= FontStyle.Italic;
            if (mstyle.Underline)
                fstyle2 |= FontStyle.Underline;

            TextStyle bstyle = TextStyles.GetTierStyle(mView, 3);
            FontStyle  fstyle3 = FontStyle.Regular;
            if (bstyle.Bold)
                fstyle3 |= FontStyle.Bold;
            if (bstyle.Italic)
                fstyle3 |= FontStyle.Italic;
            if (bstyle.Underline)
                fstyle3 |= FontStyle.Underline;

            
            // Point size is capped at 8 and then scaled by the yZoom percentage: a 10-point style
            // at yZoom 150 gives 8 * 150 / 100 = 12 points, and a 6-point style gives 9.
            Font tierFont1 = new Font(tstyle.FontName,
                (tstyle.FontSize > 8 ? 8f : tstyle.FontSize) * yZoom / 100f, fstyle1, GraphicsUnit.Point);
            Font tierFont2 = new Font(mstyle.FontName,
                (mstyle.FontSize > 8 ? 8f : mstyle.FontSize) * yZoom / 100f, fstyle2, GraphicsUnit.Point);
            Font tierFont3 = new Font(bstyle.FontName,
                (bstyle.FontSize > 8 ? 8f : bstyle.FontSize) * yZoom / 100f, fstyle3, GraphicsUnit.Point);

            SolidBrush topFontBrush = new SolidBrush(tstyle.CellColor);
            SolidBrush midFontBrush = new SolidBrush(mstyle.CellColor);
            SolidBrush botFontBrush = new SolidBrush(bstyle.CellColor);

            int bSize, bLeft, mLeft, bPre, mPre, mSLeft, mPreS;
            DateTime tDate, bDate, mDate, tmDate, mmDate, mSize;
			RectangleF rectb, rectm, rectt;
			StringFormat bSformat, mSformat, tSformat;
			bool EndedMiddlePeriod = false;
			bool EndedTopPeriod = false;

			// The mDate start's on a different pixel than mStart.
			// We want both to start on the same pixel.
			// The subtraction below should move the mDate drawing point to the left
			// This overcomes the mStart rounding problem.

            tDate = mStartDate;

            // Both upper-tier cursors are computed from the project start, not from mStartDate.
            // They are then stepped forward to the visible start in whole multiples of the tier's
            // Count.
            mmDate = GanttUnit.SetStartCount(mProjectStart, mTimescale.MiddleTier.Units, mTimescale.MiddleYearStartMonth, mTimescale.WeekStart, mTimescale.MiddleTier.Count);
            mDate = GanttUnit.SetStartCount(mProjectStart, mTimescale.TopTier.Units, mTimescale.TopYearStartMonth, mTimescale.WeekStart, mTimescale.TopTier.Count);


            // Count up discrete unit steps
            int mmDif = GanttUnit.UnitsDifCount(mmDate, tDate, mTimescale.MiddleTier.Units, mTimescale.MiddleTier.Count);
            mmDate = GanttUnit.AddUnit(mmDate, mTimescale.MiddleTier.Units, mTimescale.MiddleTier.Count * mmDif);
            // Keeps mmDate at or before tDate by stepping back one Count at a time if the forward
            // jump overshot.
            while (mmDate.Ticks > tDate.Ticks)
            {
                // It should never get into this loop, but here for safety.
                mmDate = GanttUnit.AddUnit(mmDate, mTimescale.MiddleTier.Units, mTimescale.MiddleTier.Count * -1);
            }

            // Count up discrete unit steps
            int mDif = GanttUnit.UnitsDifCount(mDate, tDate, mTimescale.TopTier.Units, mTimescale.TopTier.Count);
            mDate = GanttUnit.AddUnit(mDate, mTimescale.TopTier.Units, mTimescale.TopTier.Count * mDif);
            while (mDate.Ticks > tDate.Ticks)
            {
                // It should never get into this loop, but here for safety.
                mDate = GanttUnit.AddUnit(mmDate, mTimescale.TopTier.Units, mTimescale.TopTier.Count * -1);
            }

            // Calculate stop dates
            bDate = GanttUnit.AddUnit(tDate, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count);
            // These are the end dates of the current segment in each tier: bDate for the bottom
            // cell, tmDate for the middle segment and mSize for the top segment.
            tmDate = GanttUnit.AddUnit(mmDate, mTimescale.MiddleTier.Units, mTimescale.MiddleTier.Count);
            mSize = GanttUnit.AddUnit(mDate, mTimescale.TopTier.Units, mTimescale.TopTier.Count); ;

            // Calculate size of bottom units
            bSize = GanttUnit.GetUnitSize(mTimescale, mDatePattern, xZoom, mUnitSize != -1, mUnitSize);
            // mBTicks is the length of one bottom cell in ticks, measured backward from tDate.
            // Dividing a tick span by it and multiplying by bSize turns a date gap into pixels;
            // with daily cells and bSize 30, a 36-hour gap becomes 1.5 * 30 = 45 pixels.
            DateTime subt = GanttUnit.AddUnit(tDate, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count * -1);
            double mBTicks = tDate.Ticks - subt.Ticks;
                       
            // Screen drawing fills the panel width; printing uses the clip rectangle's right edge
            // measured from the start point.
            int aWidth = (mPanel != null) ? (mPanel.Width) : (int)g.ClipBounds.Right - mStartPoint.X + 1;
            if (bSize == 0)
                throw new Exception("DrawHeader.Draw: mBSize is 0. Avoided divide by 0.");
            // One extra cell covers the partial cell at the right edge: a 1000-pixel width with
            // 30-pixel cells gives 1000 / 30 + 1 = 34 cells.
            int mTotal = aWidth / bSize + 1;           

            bLeft = bPre = 0;

            if (mBTicks == 0.0)
                throw new Exception("DrawHeader.Draw: mBTicks is 0. Avoided divide by 0.");
			// mPreS and mPre hold the right edge of the previous middle and top segment. Starting
			// them at minus the distance from each segment's start to tDate puts the first
			// segment's left edge left of the origin. With 30-pixel daily cells and a middle
			// segment that began 3 days before tDate, mPreS starts at -90.
			mPreS = bPre - (int) ((tDate.Ticks - mmDate.Ticks) / mBTicks * bSize);
			mPre = bPre - (int) ((tDate.Ticks - mDate.Ticks) / mBTicks * bSize);

			// Each tier's text rectangle takes its vertical position from the timescale's tier
			// offset, scaled by yZoom, plus one pixel; X and width are filled per segment in the
			// loop.
			rectb = new RectangleF(0, mTimescale.TopBottomTier * yZoom / 100 + 1 + mStartPoint.Y, 0, mTierHeight - 1);
			tSformat = new StringFormat();
			tSformat.Alignment = (StringAlignment)mTimescale.TopTier.Align;
			tSformat.FormatFlags = StringFormatFlags.LineLimit;
			tSformat.Trimming = StringTrimming.Character;

			rectm = new RectangleF(0, mTimescale.TopMiddleTier * yZoom / 100 + 1 + mStartPoint.Y, 0, mTierHeight - 1);
			mSformat = new StringFormat();
			mSformat.Alignment = (StringAlignment)mTimescale.MiddleTier.Align;
			mSformat.FormatFlags = StringFormatFlags.LineLimit;
			mSformat.Trimming = StringTrimming.Character;

			rectt = new RectangleF(0, mTimescale.TopTopTier * yZoom / 100 + 1 + mStartPoint.Y, 0, mTierHeight - 1);
			bSformat = new StringFormat();
			bSformat.Alignment = (StringAlignment)mTimescale.BottomTier.Align;
			bSformat.FormatFlags = StringFormatFlags.LineLimit;
			bSformat.Trimming = StringTrimming.Character;

			if (mClear)
				g.Clear(SystemColors.Control);
			// Gray pens are the fallback when there is no view; with a view, the title gridline
			// settings choose the colour and dash type.
			Pen GraphPen  = new Pen(Color.Gray);
			Pen GraphPen3 = new Pen(Color.Gray);

			if (mView != null)
			{
            GraphPen  = DrawShape.ScreenGantt.GetPen(mView.GGridlines.TitleVertical.Color,   mView.GGridlines.TitleVertical.Type);
            GraphPen3 = DrawShape.ScreenGantt.GetPen(mView.GGridlines.TitleHorizontal.Color, mView.GGridlines.TitleHorizontal.Type);
			}
			for (int i=0; i<mTotal; i++)
			{
				// Bottom cells are exactly bSize wide. The text rectangle is inset 2 pixels on
				// each side, and the tick line sits on the cell's last pixel, bPre - 1.
				bLeft = bPre;
				bPre = bLeft + bSize;

                rectb.X = bLeft + 2 + mStartPoint.X;
                rectb.Width = bPre - bLeft - 4;
				string bText = mDatePattern.GetTimescaleText(mTimescale.BottomTier.Label, tDate, mProjectStart, mProjectFinish);

				if (mTimescale.BottomTier.TickLines && mTimescale.ShowBottomTier)
					g.DrawLine(GraphPen, bPre-1+mStartPoint.X,
					mTimescale.TopBottomTier*yZoom/100+mStartPoint.Y,
					bPre-1+mStartPoint.X,
					mTimescale.BottomBottomTier*yZoom/100 - 1+mStartPoint.Y);

				if (mTimescale.ShowBottomTier)
                    g.DrawString(bText, tierFont1, topFontBrush, rectb, bSformat);
				// Tip spans are stored relative to the draw origin, without mStartPoint, so
				// GetTipPoint expects coordinates in that same space.
				mBTipPoint.Add(new Point(bLeft, bPre-1));
				mBTipText.Add(tDate.ToShortDateString());

				// From here tDate holds the start of the next cell, which the tier checks below
				// measure from.
				tDate = bDate;
				bDate = GanttUnit.AddUnit(tDate, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count);

				// A top segment ends inside the next bottom cell, so its right edge is bPre plus
				// mSize's pixel offset into that cell. If mSize equals the new tDate, the width is
				// 0 and the edge meets the bottom tick; if mSize lies half a cell later at bSize
				// 30, the edge is bPre + 15.
				if (mSize.Ticks < bDate.Ticks)
				{
					int width = (int) ((mSize.Ticks - tDate.Ticks) / mBTicks * bSize);

					mLeft = mPre;
					mPre = bPre + width;

                    rectt.X = mLeft + 2 + mStartPoint.X;
                    rectt.Width = mPre - mLeft - 4;

					string tText = mDatePattern.GetTimescaleText(mTimescale.TopTier.Label, mDate, mProjectStart, mProjectFinish);
					if (mTimescale.TopTier.TickLines && mTimescale.ShowTopTier)
						g.DrawLine(GraphPen, mPre-1+mStartPoint.X,
						mTimescale.TopTopTier*yZoom/100+mStartPoint.Y,
						mPre-1+mStartPoint.X,
						mTimescale.BottomTopTier*yZoom/100 - 1+mStartPoint.Y);
					if (mTimescale.ShowTopTier)
						g.DrawString(tText, tierFont3, botFontBrush,rectt, tSformat);
					mTTipPoint.Add(new Point(mLeft, mPre-1));
					mTTipText.Add(mDate.ToShortDateString()+" - "+mSize.ToShortDateString());

					mDate = mSize;
					mSize = GanttUnit.AddUnit(mDate, mTimescale.TopTier.Units, mTimescale.TopTier.Count);

					// Records whether the final cell closed the top segment; if not, the open
					// segment is finished after the loop.
					EndedTopPeriod = (i == mTotal-1);
				}
				// The middle tier follows the same rule, with tmDate as its end and mPreS as its
				// running edge.
				if (tmDate.Ticks < bDate.Ticks)
				{
					int width = (int) ((tmDate.Ticks - tDate.Ticks) / mBTicks * bSize);

					mSLeft = mPreS;
					mPreS = bPre + width;

                    rectm.X = mSLeft + 2 + mStartPoint.X;
                    rectm.Width = mPreS - mSLeft - 4;

					string sText = mDatePattern.GetTimescaleText(mTimescale.MiddleTier.Label, mmDate, mProjectStart, mProjectFinish);
					if (mTimescale.MiddleTier.TickLines && mTimescale.ShowMiddleTier)
						g.DrawLine(GraphPen, mPreS-1+mStartPoint.X,
						mTimescale.TopMiddleTier*yZoom/100+mStartPoint.Y,
						mPreS-1+mStartPoint.X,
						mTimescale.BottomMiddleTier*yZoom/100 - 1+mStartPoint.Y);
					if (mTimescale.ShowMiddleTier)
						g.DrawString(sText, tierFont2, midFontBrush, rectm, mSformat);

					mMTipPoint.Add(new Point(mSLeft, mPreS-1));
					mMTipText.Add(mmDate.ToShortDateString()+" - "+tmDate.ToShortDateString());

                    mmDate = tmDate;
					tmDate = GanttUnit.AddUnit(mmDate, mTimescale.MiddleTier.Units, mTimescale.MiddleTier.Count);

					EndedMiddlePeriod = (i == mTotal-1);
				}
			}
			// Closes the top segment still open after the final cell, extending its right edge to
			// mSize even past the visible width. Here the tick line uses a plain gray pen and runs
			// from the start point down to the tier height.
			if (!EndedTopPeriod)
			{
				int width = (int) ((mSize.Ticks - tDate.Ticks) / mBTicks * bSize);

				mLeft = mPre;
				mPre = bPre + width;

                rectt.X = mLeft + 2 + mStartPoint.X;
                rectt.Width = mPre - mLeft - 4;

				string tText = mDatePattern.GetTimescaleText(mTimescale.TopTier.Label, mDate, mProjectStart, mProjectFinish);
				if (mTimescale.TopTier.TickLines && mTimescale.ShowTopTier)
					g.DrawLine(Pens.Gray, mPre-1+mStartPoint.X, mStartPoint.Y, mPre-1+mStartPoint.X, mTierHeight - 1+mStartPoint.Y);
				if (mTimescale.ShowTopTier)
                    g.DrawString(tText, tierFont3, botFontBrush, rectt, tSformat);
				mTTipPoint.Add(new Point(mLeft, mPre-1));
				mTTipText.Add(mDate.ToShortDateString()+" - "+mSize.ToShortDateString());
			}
			// Same closing step for a middle segment still open after the loop.
			if (!EndedMiddlePeriod)
			{
				int width = (int) ((tmDate.Ticks - tDate.Ticks) / mBTicks * bSize);

				mSLeft = mPreS;
				mPreS = bPre + width;

                rectm.X = mSLeft + 2 + mStartPoint.X;
                rectm.Width = mPreS - mSLeft - 4;

				string sText = mDatePattern.GetTimescaleText(mTimescale.MiddleTier.Label, mmDate, mProjectStart, mProjectFinish);
				if (mTimescale.MiddleTier.TickLines && mTimescale.ShowMiddleTier)
					g.DrawLine(Pens.Gray, mPreS-1+mStartPoint.X, mStartPoint.Y, mPreS-1+mStartPoint.X, mTierHeight - 1+mStartPoint.Y);
				if (mTimescale.ShowMiddleTier)
                    g.DrawString(sText, tierFont2, midFontBrush, rectm, mSformat);

				mMTipPoint.Add(new Point(mSLeft, mPreS-1));
				mMTipText.Add(mmDate.ToShortDateString()+" - "+tmDate.ToShortDateString());
			}
			// Draws horizontal separators at the top and bottom offsets of each visible tier,
			// across the full drawing width.
			if (mTimescale.ScaleSeparator)
			{
                if (mTimescale.ShowTopTier)
                {
                    g.DrawLine(GraphPen3,
                       mStartPoint.X, mTimescale.TopTopTier * yZoom / 100 - 1 + mStartPoint.Y,
                       aWidth - 1 + mStartPoint.X, mTimescale.TopTopTier * yZoom / 100 - 1 + mStartPoint.Y);
                    g.DrawLine(GraphPen3,
                       mStartPoint.X, mTimescale.BottomTopTier * yZoom / 100 - 1 + mStartPoint.Y,
                       aWidth - 1 + mStartPoint.X, mTimescale.BottomTopTier * yZoom / 100 - 1 + mStartPoint.Y);
                } // if (mTimescale.ShowTopTier)

                if (mTimescale.ShowMiddleTier)
                {
                    g.DrawLine(GraphPen3,
                       mStartPoint.X, mTimescale.TopMiddleTier * yZoom / 100 - 1 + mStartPoint.Y,
                       aWidth - 1 + mStartPoint.X, mTimescale.TopMiddleTier * yZoom / 100 - 1 + mStartPoint.Y);
                    g.DrawLine(GraphPen3,
                       mStartPoint.X, mTimescale.BottomMiddleTier * yZoom / 100 - 1 + mStartPoint.Y,
                       aWidth - 1 + mStartPoint.X, mTimescale.BottomMiddleTier * yZoom / 100 - 1 + mStartPoint.Y);
                } // if (mTimescale.ShowMiddleTier)

                if (mTimescale.ShowBottomTier)
                {
                    g.DrawLine(GraphPen3,
                       mStartPoint.X, mTimescale.TopBottomTier * yZoom / 100 - 1 + mStartPoint.Y,
                       aWidth - 1 + mStartPoint.X, mTimescale.TopBottomTier * yZoom / 100 - 1 + mStartPoint.Y);
                    g.DrawLine(GraphPen3,
                       mStartPoint.X, mTimescale.BottomBottomTier * yZoom / 100 - 1 + mStartPoint.Y,
                       aWidth - 1 + mStartPoint.X, mTimescale.BottomBottomTier * yZoom / 100 - 1 + mStartPoint.Y);
                } // if (mTimescale.ShowBottomTier)
			} // if (mTimescale.ScaleSeparator)
		}

		/// <summary>
		/// Row 0 reads the top-tier list, row 1 the middle and row 2 the bottom, matching the Y
		/// values GetTipPoint produces. An index of -1, an out-of-range index or any other row
		/// gives an empty string.
		/// </summary>
		public override string GetTipText(Point mTip)
		{
			string tip = "";

			if (mTip.Y == 1)
			{
                if (mTip.X >= 0 && mTip.X < mMTipText.Count)
                {
                    tip = (string)mMTipText[mTip.X];
                } // if (mTip.X >= 0 && mTip.X < mMTipText.Count)
			} // if (mTip.Y == 1)
			if (mTip.Y == 2)
			{
				if (mTip.X >= 0 && mTip.X < mBTipText.Count)
				{
					tip = (string) mBTipText[mTip.X];
				} // if (mTip.X >= 0 && mTip.X < mBTipText.Count)
			} // if (mTip.Y == 2)
			if (mTip.Y == 0)
			{
				if (mTip.X >= 0 && mTip.X < mTTipText.Count)
				{
					tip = (string) mTTipText[mTip.X];
				} // if (mTip.X >= 0 && mTip.X < mTTipText.Count)
			} // if (mTip.Y == 0)
			return tip;
		} // public string GetTipText(Point mTip)

		/// <summary>
		/// Returns the tier row in Y and the index of the matching span in X. X stays -1 when no
		/// span contains mX, and GetTipText then returns an empty string.
		/// </summary>
		public override Point GetTipPoint(int mX, int mY)
		{
			Point tip = new Point(-1, -1);
			int count = -1;

			// The row is found by dividing by a fixed 17 pixels, so it ignores zoom and the
			// configured tier heights. With the top tier hidden, the first row is the middle tier.
			tip.Y = mY/17 + (mTimescale.ShowTopTier ? 0 : 1);

			if (tip.Y == 0)
			{
                if (mTimescale.ShowTopTier)
                {
				    foreach (Point pnt in mTTipPoint)
				    {
					    // The second tier's list in a row is searched only when the first tier is
					    // hidden. The last matching segment wins.
					    count++;
					    if (mX >= pnt.X && mX <= pnt.Y)
						    tip.X = count;
				    } // foreach (Point pnt in mTTipPoint)
                } // if (mTimescale.ShowTopTier)

                else if (mTimescale.ShowMiddleTier)
                {
                    foreach (Point pnt in mMTipPoint)
                    {
                        count++;
                        if (mX >= pnt.X && mX <= pnt.Y)
                            tip.X = count;
                    } // foreach (Point pnt in mMTipPoint)
                } // if (mTimescale.ShowMiddleTier)
			}
			if (tip.Y == 1)
			{
                if (mTimescale.ShowMiddleTier)
                {
				    foreach (Point pnt in mMTipPoint)
				    {
					    count++;
					    if (mX >= pnt.X && mX <= pnt.Y)
						    tip.X = count;
				    } // foreach (Point pnt in mMTipPoint)
                } // if (mTimescale.ShowMiddleTier)

                else if (mTimescale.ShowBottomTier)
                {
                   foreach (Point pnt in mBTipPoint)
                   {
                      count++;
                     if (mX >= pnt.X && mX <= pnt.Y)
                       tip.X = count;
                   } // foreach (Point pnt in mBTipPoint)
                } // if (mTimescale.ShowBottomTier)
			}
			// Row 2 always searches the bottom list, whichever tiers are shown.
			if (tip.Y == 2)
			{
				foreach (Point pnt in mBTipPoint)
				{
					count++;
					if (mX >= pnt.X && mX <= pnt.Y)
						tip.X = count;
				} // foreach (Point pnt in mBTipPoint)
			} // if (tip.Y == 2)
			return tip;
		} // public Point GetTipPoint(int mX, int mY)
    }
}
