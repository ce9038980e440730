/*
 * Per-page calendar snapshot holding the print date and overflows list a page starts from; Dispose
 * empties that list.
 */
using System;
using System.Drawing.Printing;
using System.Collections;

namespace Velvario.HPV_Solo.Screens.Print
{
	public class PageInfoCalendar : PageInfoBase,IDisposable
	{
		public DateTime PrintDate;
		public SortedList overflows;

		#region Destruction

		public	void Dispose()
		{
			overflows.Clear();
		}

		#endregion
	}
}
