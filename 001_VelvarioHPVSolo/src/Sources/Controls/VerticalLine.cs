/*
 * Draws a two-pixel-wide etched separator; the width is forced to 2 in the constructor and again
 * on every resize, whatever size a layout assigns.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Velvario.HReports;

namespace Velvario.HPV_Solo.Sources.Controls
{
    public class VerticalLine : PanelDoubleBuffer
    {
        public VerticalLine()
            : base()
        {
            this.Width = 2;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Works only within the area being repainted: a dark line along its top row and a
            // white line along its bottom row.
            Rectangle rClipRectangle = e.ClipRectangle;
            Graphics gGraphics = e.Graphics;
            Pen pDarkPen = new Pen(SystemColors.ControlDark);
            gGraphics.DrawLine(pDarkPen, rClipRectangle.X, rClipRectangle.Y, rClipRectangle.X + rClipRectangle.Width - 1, rClipRectangle.Y);
            pDarkPen = new Pen(Color.White);
            gGraphics.DrawLine(pDarkPen, rClipRectangle.X, rClipRectangle.Y + rClipRectangle.Height - 1, rClipRectangle.X + rClipRectangle.Width - 1, rClipRectangle.Y + rClipRectangle.Height - 1);
        }

        protected override void OnResize(EventArgs eventargs)
        {
            this.Width = 2;

            base.OnResize(eventargs);
        }
    }
}
