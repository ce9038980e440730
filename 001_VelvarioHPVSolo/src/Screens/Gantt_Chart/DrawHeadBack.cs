/*
 * Holds the shared state for drawing a Gantt chart's timescale header: the view, the timescale,
 * the date pattern, the first visible date, the project start and finish, and the target panel.
 * Draw, GetTipPoint and GetTipText do nothing here until a subclass overrides them. SetDate and
 * GetDate move the first visible date that drawing starts from.
 */
using System;

namespace Velvario.HPV_Solo.Screens.Gantt_Chart
{
    using System.Windows.Forms;
    using System.Drawing;
    using Velvario.HPV7.Mpp;

    using System.Drawing.Drawing2D;
    using HPV_Solo.Screens.Common;
    using Velvario.HPV7;



    public class DrawHeadBack
    {
        public Timescale mTimescale;
        protected MPPDatePattern mDatePattern;
        protected DateTime mStart = new DateTime(0);
        protected DateTime mProjectStart = new DateTime(0);
        protected DateTime mProjectFinish = new DateTime(0);
        public ViewData mView;
        public Panel mPanel;
        public bool mClear = true;
        private int mHeight = 51;

        /// <summary>
        /// Reports the panel's live height when a panel is attached; otherwise it falls back to the
        /// height given to the constructor, or 51 if the private constructor was used.
        /// </summary>
        public int Height { get { if (mPanel != null) return mPanel.Height; else return mHeight; } }

        /// <summary>
        /// -1 means no fixed unit size; DrawHeader then passes false to GanttUnit.GetUnitSize so
        /// the bottom-cell width comes from zoom.
        /// </summary>
        public int mUnitSize = -1;


        private DrawHeadBack() { }
         
        public DrawHeadBack(ViewData _View,Timescale _Timescale, 
                            DateTime _Start, 
                            DateTime _ProjectStart, 
                            DateTime _ProjectFinish, 
                            MPPDatePattern _DatePattern, Panel _panel, int _Height)
        {
            mView = _View;
            mTimescale = _Timescale;
            mStart = _Start;
            mProjectStart = _ProjectStart;
            mProjectFinish = _ProjectFinish;
            mPanel = _panel;
            mHeight = _Height;
            mDatePattern = _DatePattern;
        }

        public void SetDate(DateTime _Date)
        {
            mStart = _Date;
        }

        public DateTime GetDate()
        {
            return mStart;
        }

        public virtual void Draw(Graphics g,bool DrawNW)
        {
        }

        public virtual Point GetTipPoint(int mX, int mY)
        {
            return new Point(-1, -1);
        }

        public virtual string GetTipText(Point mTip)
        {
            return "";
        }
    }

}
