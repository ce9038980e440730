/*
 * Toolbar panel that fills each repainted area with a gradient brush built on first use and
 * cached.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velvario.HPV_Solo.Utils.Toolbar
{
	public class SoloToolbarPanel : Panel
	{
		LinearGradientBrush _BackgroundBrush;
		public SoloToolbarPanel() : base()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			g.FillRectangle(BackgroundBrush,e.ClipRectangle);
		}
		public void ComputeBackgroundBrush()
		{
			Color C1 = XPTheme.SystemColors_Control;
			Color C2 = XPTheme.LighterColor(C1,0.8f);
			Color C3 = XPTheme.LighterColor(C1,0.4f);
			// The gradient spans a 28-pixel square at 90 degrees, running from C2, derived from
			// the control color, to the control color itself, and tiles beyond that square.
			LinearGradientBrush BackgroundBrush = new LinearGradientBrush(new Rectangle(0,0,28,28),C2,C1,90);
			_BackgroundBrush = BackgroundBrush;
		}
		public LinearGradientBrush BackgroundBrush
		{
			get
			{ 
				if (_BackgroundBrush == null)
				{
					ComputeBackgroundBrush();
				}
				return _BackgroundBrush;
			}
		}
	}
}
