/*
 * Double-buffered panel that paints a ResourceUsageGen and lets the user change its timescale
 * through the unit dialog, after which scrolling restarts at the project start.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Screens.Resource_Usage
{
	public class PanelResUsage : Panel
	{
		public System.Windows.Forms.HScrollBar hScrollBar;

		public ResourceUsageGen resUsage = null;
	
		public PanelResUsage() : base()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		private Rectangle clip = new Rectangle(0,0,0,0);
		
		private int panelMouseY = -1;

		protected override void OnPaintBackground (PaintEventArgs pevent)
		{
		}


		public virtual void Show()
		{
			base.Show();
			if (resUsage != null)
            {
			    // Paints at once through a Graphics created from the window handle rather than
			    // waiting for OnPaint.
			    Graphics g = Graphics.FromHwnd(Handle);
				g.SetClip(ClientRectangle);
				resUsage.Draw(g);
			}
		}
		// Draw the items
		protected override void OnPaint(PaintEventArgs pevent)
		{
			if (resUsage != null)
            {
                Rectangle cr = pevent.ClipRectangle;
                
                // An invalidation starting at x 0, y 34 clips drawing to y 34 and below, leaving
                // the band above untouched; any other region repaints the whole client area.
                if (cr.X == 0 && (pevent.ClipRectangle.Y == 34))
                {
                    // Chart
                    clip.Y = 34;
                }
                else
                {
                    clip.Y = 0;
                }

				clip.Width = ClientSize.Width;
				clip.Height = ClientSize.Height;

				pevent.Graphics.SetClip(clip);

				resUsage.Draw(pevent.Graphics);
			}
		}

		public void Timescale()
		{
			resUsage.unit.ShowDialog();

			// After the dialog closes, scroll offset, first visible date and scroll bar all return
			// to the project start, and the zoom level is re-derived from the new indexes.
			this.resUsage.hScroll = 0;
			this.resUsage.unit.hDate = new DateTime(this.resUsage.mFile.ProjectHeader.StartDate.Ticks);
			this.hScrollBar.Value = 0;

			this.resUsage.zoom.Update(this.resUsage.unit.topUnitsIndex, this.resUsage.unit.bottomUnitsIndex, this.resUsage.unit.sizeIndex);

			this.Invalidate();
		}

		#region Mouse Message Handling


		protected override void OnMouseUp (System.Windows.Forms.MouseEventArgs e)
		{
			// remember last
			panelMouseY = e.Y;
		}

		#endregion
	}
}
