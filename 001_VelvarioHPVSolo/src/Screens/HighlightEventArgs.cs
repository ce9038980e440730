using System;

namespace Velvario.HPV_Solo.Screens
{
	/// <summary>
	/// Carries the row to highlight; -1 means no row
	/// </summary>
	public class HighlightEventArgs : System.EventArgs
	{
		public int					HighlightedRow;

		public HighlightEventArgs()
		{
			// Starts with no row highlighted until a handler sets one.
			HighlightedRow = -1;
		}
	}
}
