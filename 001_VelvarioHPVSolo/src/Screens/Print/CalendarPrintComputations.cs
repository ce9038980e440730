/*
 * Paginates a calendar printout by running SCalendar.Print against a throwaway 1x1 bitmap until it
 * reports no more output, storing the PrintDate and overflows each page starts from. PrintPage
 * later restores a chosen page's snapshot and prints it for real, so Compute must run before
 * PrintPage, and page indexes come from PagesInfo.
 */
using System;
using System.Collections;
using Velvario.HPV_Solo.Screens.Calendar;
using Velvario.HPV_Solo.Screens.Print;
using System.Drawing;
using System.Drawing.Printing;
using Velvario;

namespace Velvario.HPV_Solo.Screens.Print
{
	public class CalendarPrintComputations : System.IDisposable
	{
		#region Data

		public SCalendar Calendar;
		
		public DateTime Start;
		public DateTime Finish;

		/// <summary>
		/// page size according to printer settings
		/// </summary>
		public Size PageSize;

		public int NumberOfPages 
		{
			get
			{
				return this.PagesInfo.Count;
			}
		}

		/// <summary>
		/// Returns the page count, the same value as NumberOfPages.
		/// </summary>
		public int NumberOfRows
		{
			get
			{
				return this.PagesInfo.Count;
			}
		}

		public ArrayList PagesInfo = new ArrayList();
		public int NumberOfColumns = 1;

		#endregion

		#region Construction

		public CalendarPrintComputations(SCalendar Calendar,Size PageSize,DateTime Start,DateTime Finish) : base()
		{
			this.Calendar = Calendar;
			this.PageSize = PageSize;
			this.Start = Start;
			this.Finish = Finish;
		}


		public void Compute()
		{
			Bitmap DummyBitmap = new Bitmap(1,1);
			Graphics g = Graphics.FromImage(DummyBitmap);

			Point point = new Point(0,0);
			
			PagesInfo.Clear();

			bool more = false;

			this.Calendar.StartPrint();

			do
			{
				// State is captured before Print advances it, so each entry records where its page
				// begins; the do-while always yields at least one page.
				PageInfoCalendar info = new PageInfoCalendar();
				info.PrintDate = this.Calendar.PrintDate;
				info.overflows = (SortedList)this.Calendar.overflows.Clone();
				info.PageIndex = PagesInfo.Count;

				more = Calendar.Print
					(
					g,
					Start,
					Finish,
					point,
					PageSize.Width,
					PageSize.Height,
					100,
					Calendar.PageSettings.ShowAdditional,
					Calendar.PageSettings.ShowAdditionalType,
					Calendar.PageSettings.PrintTitle,
					Calendar.PageSettings.PrintMonthsPerPage
					);
				PagesInfo.Add(info);
			}
			while(more);
			g.Dispose();
			DummyBitmap.Dispose();
		}

		/// <summary>
		/// Measuring used PageSize from point 0,0, while the real print uses the event's margin
		/// bounds.
		/// </summary>
		public void PrintPage(PrintPageEventArgs e,int index)
		{
			PageInfoCalendar info = (PageInfoCalendar) PagesInfo[index];

			this.Calendar.PrintDate = info.PrintDate;

			// Restores a clone so the stored snapshot stays intact and the same page can be
			// printed again.
			this.Calendar.overflows = (SortedList)info.overflows.Clone();
			
			Calendar.Print
				(
				e.Graphics,
				Start,
				Finish,
				e.MarginBounds.Location,
				e.MarginBounds.Width,
				e.MarginBounds.Height,
				100,
				Calendar.PageSettings.ShowAdditional,
				Calendar.PageSettings.ShowAdditionalType,
				Calendar.PageSettings.PrintTitle,
				Calendar.PageSettings.PrintMonthsPerPage
				);			
		}
		#endregion

		#region Dispose

		public void Dispose()
		{
			// Disposing each PageInfoCalendar clears its overflows list before PagesInfo itself is
			// emptied.
			foreach(object o in this.PagesInfo)
			{
				if(o is IDisposable)
					((IDisposable)o).Dispose();
			}

			this.PagesInfo.Clear();
		}

		#endregion
	}
}
