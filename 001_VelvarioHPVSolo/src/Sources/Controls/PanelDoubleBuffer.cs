/*
 * A `Panel` that paints only in its own `OnPaint`, through an off-screen buffer, to avoid flicker.
 */
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Sources.Controls
{
   public class PanelDoubleBuffer : Panel
   {
      public PanelDoubleBuffer()
         : base()
      {
         SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
      }
   }
}
