/*
 * Draws a separator on a double-buffered panel. Without text it is an etched two-pixel rule; with
 * `Text` set, it draws the text at the top left followed by an etched rule at the text's
 * mid-height. The text size is measured with the control's `Font`, cached, and reset whenever
 * `Text` is assigned. Both `OnPaint` and `OnResize` use that size to force `Height`, so the
 * control's height follows its text instead of its layout.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Velvario.HReports;

namespace Velvario.HPV_Solo.Sources.Controls
{
    public class HorizontalLine : PanelDoubleBuffer
    {
        private string mText = string.Empty;
        /// <summary>
        /// `SizeF.Empty` marks "not measured yet"; a measurement that comes out as zero by zero is
        /// taken again on every read.
        /// </summary>
        private SizeF mTextDimension = SizeF.Empty;

        public HorizontalLine()
            : base()
        {
            this.Height = 2;
        }

        public string Text
        {
            set
            {
                mText = value;
                mTextDimension = SizeF.Empty;
            }

            get
            {
                return mText;
            }
        }

        public SizeF TextDimension
        {
            get
            {
                if (object.Equals(mTextDimension, SizeF.Empty))
                {
                    // A trailing space is measured along with the text, so `TextWidth` ends one
                    // space past the text and the rule starts after a gap.
                    mTextDimension = CreateGraphics().MeasureString(Text + " ", Font);
                }

                return mTextDimension;
            }
        }

        public int TextHeight
        {
            get
            {
                return (int)TextDimension.Height;
            }
        }

        public int TextWidth
        {
            get
            {
                return (int)TextDimension.Width;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rClipRectangle = this.ClientRectangle;
            Graphics gGraphics = e.Graphics;

            if (string.Equals(mText, string.Empty))
            {
                Height = 2;

                Pen pDarkPen = new Pen(SystemColors.ControlDark);
                gGraphics.DrawLine(pDarkPen, rClipRectangle.X, rClipRectangle.Y, rClipRectangle.X + rClipRectangle.Width - 1, rClipRectangle.Y);
                pDarkPen = new Pen(Color.White);
                gGraphics.DrawLine(pDarkPen, rClipRectangle.X, rClipRectangle.Y + rClipRectangle.Height - 1, rClipRectangle.X + rClipRectangle.Width - 1, rClipRectangle.Y + rClipRectangle.Height - 1);
            }
            else
            {
                // With a measured text height of 15, `Height` becomes 15, the dark rule runs at y
                // 7 and the white one at y 8, provided the client area spans the full height.
                Height = TextHeight;

                gGraphics.DrawString(Text, Font, Brushes.Black, 0, 0);
                Pen pDarkPen = new Pen(SystemColors.ControlDark);
                gGraphics.DrawLine(pDarkPen, TextWidth + rClipRectangle.X, rClipRectangle.Y + Height / 2, TextWidth + rClipRectangle.X + rClipRectangle.Width - 1, rClipRectangle.Y + Height / 2);
                pDarkPen = new Pen(Color.White);
                gGraphics.DrawLine(pDarkPen, TextWidth + rClipRectangle.X, rClipRectangle.Y + rClipRectangle.Height / 2 + 1, TextWidth + rClipRectangle.X + rClipRectangle.Width - 1, rClipRectangle.Y + rClipRectangle.Height / 2 + 1);
            }
        }

        protected override void OnResize(EventArgs eventargs)
        {
            if (string.Equals(mText, string.Empty))
            {
                Height = 2;
            }
            else
            {
                int mHeight = (int)TextDimension.Height;

                Height = mHeight;
            }

            base.OnResize(eventargs);
        }
    }
}
