// Replacement, written for this project, of the library Velvario.PrintEngine: the printable-view contract and the page area.
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Velvario.PrintEngine
{
	/// <summary>
	/// A view that prints itself page by page. PrintStart lays the pages out, PrintPage draws one of them
	/// (0-based index) inside e.MarginBounds, PrintEnd releases the layout.
	/// </summary>
	public interface IPrintable
	{
		void PrintStart(Rectangle UsefullPageSize);
		void PrintEnd();
		string Name { get; }
		PageSettings PageSettings { get; }
		bool HasDataToPrint { get; }
		int NumberOfPages { get; }
		int NumberOfColumns { get; }
		void PrintPage(PrintPageEventArgs e, int index);
		bool IsPageBlank(int index);
	}

	public static class PrintEngine
	{
		/// <summary>
		/// The part of the page inside the margins, in hundredths of an inch from the page's top left
		/// corner, with the paper turned for landscape: the MarginBounds the page events get.
		/// </summary>
		public static Rectangle GetUsefulAreaOfThePage(PageSettings pageSettings)
		{
			int width = pageSettings.PaperSize.Width;
			int height = pageSettings.PaperSize.Height;
			if (pageSettings.Landscape)
			{
				int swap = width;
				width = height;
				height = swap;
			}
			Margins m = pageSettings.Margins;
			return new Rectangle(m.Left, m.Top, width - m.Left - m.Right, height - m.Top - m.Bottom);
		}
	}

	/// <summary>Thrown by a page layout that would need more pages than can be printed.</summary>
	public class PrintJobTooComplex : Exception
	{
		public PrintJobTooComplex() : base("The print job needs too many pages. Choose a smaller scale or fewer dates.")
		{
		}
	}

	/// <summary>Thrown by a page layout when a column is wider than the page.</summary>
	public class ColumnTooWideException : Exception
	{
		public ColumnTooWideException() : base("A column is wider than the page. Make the column narrower or the scale smaller.")
		{
		}
	}
}
