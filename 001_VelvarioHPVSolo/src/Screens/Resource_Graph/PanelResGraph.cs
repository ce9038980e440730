/*
 * A double-buffered panel that draws one side of a resource graph, left or right as chosen at
 * construction, by passing its Graphics to resGraph. A click gives focus to the ScreenControl
 * three parents up. A double click in the top 34 pixels asks that control to show the timescale.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Velvario.HPV7.Mpp;


namespace Velvario.HPV_Solo.Screens.Resource_Graph
{
	/// <summary>
	/// Summary description for PanelResGraph.
	/// </summary>
	public class PanelResGraph : Panel
	{
		private Point mousePos;
		private bool left;
		public ResGraph resGraph;
		private Rectangle clip = new Rectangle(0, 0, 0 ,0);

		public PanelResGraph(Boolean side)
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			left = side;
			this.MouseUp += new MouseEventHandler(PanelResGraph_MouseUp);
			this.DoubleClick += new EventHandler(PanelResGraph_DoubleClick);
			this.Click += new EventHandler(PanelResGraph_Click);
		}
		/// <summary>
		/// The background erase is skipped; all drawing happens in OnPaint.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
		{
			// do not do anything
		}

		public virtual void Show()
		{
			base.Show();
			if (resGraph != null)
			{
				Graphics g;

				if (left)
				{
					g = Graphics.FromHwnd(this.Handle);
					g.SetClip(this.ClientRectangle);
					resGraph.DrawLeft(g);
				}
				else
				{
					g = Graphics.FromHwnd(this.Handle);
					g.SetClip(this.ClientRectangle);
					resGraph.DrawRight(g);
				}
			}
		}
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pevent)
		{
			if (resGraph != null)
			{
				Rectangle r = pevent.ClipRectangle;
				// A repaint region starting at (0, 34) keeps the clip's top at 34. Any other
				// region is widened to the full client area from y 0.
				if (r.X == 0 && pevent.ClipRectangle.Y == 34)
					clip.Y = 34;
				else
					clip.Y = 0;

				clip.Width = this.ClientSize.Width;
				clip.Height = this.ClientSize.Height;

				pevent.Graphics.SetClip(clip);
				if (left)
					resGraph.DrawLeft(pevent.Graphics);
				else
					resGraph.DrawRight(pevent.Graphics);
			}
		}


		/// <summary>
		/// mousePos is set on MouseUp, so it holds the last button release before this event.
		/// </summary>
		private void PanelResGraph_DoubleClick(object sender, EventArgs e)
		{
			if (mousePos.Y < 34)
			{
				ScreenControl sc;
				sc = (ScreenControl)(this.Parent.Parent.Parent);
				sc.ShowTimescale();
			}
		}

		private void PanelResGraph_Click(object sender, EventArgs e)
		{
			ScreenControl sc;
			sc = (ScreenControl)(this.Parent.Parent.Parent);
			sc.Focus();
		}

		private void PanelResGraph_MouseUp(object sender, MouseEventArgs e)
		{
			mousePos = new Point(e.X, e.Y);
		}
	}
}
