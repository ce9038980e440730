/*
 * A double-buffered panel that paints nothing itself and passes all drawing to its TaskUsageGen,
 * when one is set. Show draws at once through the window handle. OnPaint clips to the client area,
 * starting at y 34 when the repaint region's corner is (0, 34). Timescale runs the unit dialog,
 * resets scroll and date, then updates zoom and repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Screens.Task_Usage {

  public class PanelTaskUsage : Panel {
    public TaskUsageGen taskUsage;
    private Rectangle clip = new Rectangle(0, 0, 0, 0);
    private int panelMouseY = -1;

    public PanelTaskUsage() {
      SetStyle( ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer,true );
    }

    /// <summary>
    /// Left empty so the background is not erased before Draw covers it, which avoids flicker.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs pevent) {
    }

    public virtual void Show() {
      base.Show();

      if (taskUsage != null) {
        using (Graphics g = Graphics.FromHwnd(this.Handle)) {
          g.SetClip(this.ClientRectangle);
          taskUsage.Draw(g);
        }
      }
    }

    protected override void OnPaint(PaintEventArgs pevent) {
      if (taskUsage == null) return;

      Rectangle rect = pevent.ClipRectangle;
      if (rect.X == 0 && pevent.ClipRectangle.Y == 34) {
        clip.Y = 34;
      } else {
        clip.Y = 0;
      }
      clip.Width = ClientSize.Width;
      clip.Height = ClientSize.Height;
      pevent.Graphics.SetClip(clip);
      taskUsage.Draw(pevent.Graphics);
    }

    public void Timescale() {
      taskUsage.unit.ShowDialog();
      taskUsage.hScroll = 0;
      taskUsage.unit.hDate = new DateTime(taskUsage.mFile.ProjectHeader.StartDate.Ticks);
      taskUsage.zoom.Update(taskUsage.unit.topUnitsIndex,
                            taskUsage.unit.bottomUnitsIndex,
                            taskUsage.unit.sizeIndex);
      Invalidate();
    }

    protected override void OnMouseUp(MouseEventArgs e) {
      panelMouseY = e.Y;
    }
  }
}
