/*
 * Base record for a printed page: its index, column index and a zoom pair defaulting to 100,100;
 * IsBlank is always false and ignores writes.
 */
using System.Drawing;

namespace Velvario.HPV_Solo.Screens.Print
{
	public abstract class PageInfoBase
	{
		public Point Zoom = new Point(100,100);
		public int PageIndex;
		public int ColumnIndex;

		public virtual bool IsBlank
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public override string ToString()
		{
			return this.PageIndex.ToString() + "\n" + this.Zoom.ToString() + "\n";
		}
	}
}
