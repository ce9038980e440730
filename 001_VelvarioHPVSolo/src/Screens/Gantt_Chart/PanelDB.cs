/*
 * Double-buffered panel that paints itself entirely in OnPaint. It draws the Gantt chart when one
 * is attached, and otherwise the header drawer.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Screens.Gantt_Chart
{
	public class PanelDB:Panel
	{
		public DrawHeadBack mDraw;
		public Velvario.HPV_Solo.Screens.Gantt_Chart.Gantt mGantt;
		private Rectangle clip = new Rectangle(0,0,0,0);
		public bool DrawNW = true;

		public PanelDB():base()
		{
			SetStyle(ControlStyles.UserPaint
				| ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		/// <summary>
		/// Left empty so the background is not erased before OnPaint, which avoids flicker; OnPaint
		/// must therefore cover the whole area.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}
		protected override void OnPaint(PaintEventArgs pevent)
		{
			// Mono hands double-buffered controls an unclipped Graphics; the Gantt's row lines start at the clip's left.
			pevent.Graphics.SetClip(pevent.ClipRectangle);
			if (mGantt != null)
			{
				mGantt.Draw(pevent.Graphics,mGantt.panelTasks.Height);
			}else
			{
				if (mDraw != null)
					mDraw.Draw(pevent.Graphics,DrawNW);
			}
		}
	}
}
