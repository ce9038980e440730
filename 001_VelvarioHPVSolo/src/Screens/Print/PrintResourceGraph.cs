/*
 * Splits a resource graph into printed pages and redraws any one of them later. Compute draws the
 * whole Start–Finish range onto a 1x1 bitmap, page after page, until resGraph.Print reports
 * nothing left. Before each page it saves resGraph's position state. PrintPage restores the state
 * saved for one index and draws that page onto the real printer graphics. Call Compute before
 * PrintPage, because PrintPage does nothing until pages exist.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using Velvario.HPV_Solo.Screens.Resource_Graph;

namespace Velvario.HPV_Solo.Screens.Print
{
	/// <summary>
	/// master class for print operations
	/// </summary>
	public class ResourceGraphPrintComputations : IDisposable 
	{
		
		// class data members

		public SResourceGraph RGraph;
		/// <summary>
		/// Every page in Compute uses this size as its full drawing area, because Compute sets the
		/// header and footer heights to zero.
		/// </summary>
		public Size PageSize;
		/// <summary>
		/// Start and Finish go to every resGraph.Print call in both passes, so Compute and
		/// PrintPage split the same date range.
		/// </summary>
		public DateTime Start;
		public DateTime Finish;
		
		// class properties

		public int NumberOfPages
		{
			get
			{
				return PagesInfo.Count;
			}
		}

		/// <summary>
		/// Pages lie in one row, so each page is its own column: three computed pages give three
		/// columns and one row.
		/// </summary>
		public int NumberOfColumns
		{
			get
			{
				return PagesInfo.Count;
			}
		}

		public int NumberOfRows
		{
			get
			{
				return 1;
			}
		}

	    // PagesInfo
		public System.Collections.ArrayList PagesInfo = new System.Collections.ArrayList();

		// constructor

		public ResourceGraphPrintComputations
            (SResourceGraph RGraph, Size PageSize, DateTime Start, DateTime Finish)
		{
			this.RGraph = RGraph;
			this.PageSize = PageSize;
		    this.Start = Start;
		    this.Finish = Finish;
		}

		// Compute
		public void Compute()
		{
			// dispose first
			Dispose();

			// in order to use DrawingContext.MeasureString 
			// we need a dummy Graphics instance
			Bitmap bmp = new Bitmap(1, 1);
			// The graphics object only measures and lays out text; nothing drawn here is kept.
			Graphics dummyGraphics = Graphics.FromImage(bmp);

			// init from page settings
			RGraph.PrintStart(null, new PrintEventArgs());
            // no header/footer
			RGraph.PrintData.HeaderHeight = RGraph.PrintData.FooterHeight = 0;

			// compute overall drawing area rectangle

			Rectangle overallRect = new Rectangle(	0,0,
				PageSize.Width, 
				PageSize.Height);

			// get printer info
			PageSettings defaultPageSettings = RGraph.PageSettings.GetPrinterSettings().DefaultPageSettings;

			// loop	(pages)
		    PrintPageEventArgs ppea = null;
            PageInfoResourceGraph pageInfo;
			// Because ppea is null on the first pass, there is always at least one page, even for
			// an empty range.
			while (ppea == null || ppea.HasMorePages)
			{
				// create new page info
                pageInfo = new PageInfoResourceGraph();
                // The count before Add becomes the index, so the first page gets 0, the second 1,
                // and so on.
                pageInfo.PageIndex = pageInfo.ColumnIndex = PagesInfo.Count;
				// add required fields
                pageInfo.Zoom = new Point(RGraph.PageSettings.AdjustTo, RGraph.PageSettings.AdjustTo);
			    // Each Print call moves these resGraph values forward, so this page's starting
			    // values are saved here for PrintPage to restore.
			    pageInfo.prevLine = RGraph.resGraph.prevLine;
                pageInfo.unit_pDate = RGraph.resGraph.unit.pDate;
                pageInfo.unit_pDateBottom = RGraph.resGraph.unit.pDateBottom;
                pageInfo.unit_pDateTop = RGraph.resGraph.unit.pDateTop;

				PagesInfo.Add(pageInfo);

	            // The margin and page bounds are both the full PageSize rectangle at 0,0.
	            ppea = new PrintPageEventArgs(dummyGraphics,
	                            overallRect /*marginBounds overall drawing area rectangle*/,
	                            overallRect, defaultPageSettings);
	            // The return value says whether content remains. The out parameter marks the page
	            // just added as blank or not.
	            ppea.HasMorePages =
                    RGraph.resGraph.Print(ppea.Graphics, Start,
                                                        Finish,
                                                        ppea.MarginBounds.Location,
                                                        ppea.MarginBounds.Width, ppea.MarginBounds.Height,
                                                        RGraph.PageSettings.AdjustTo,
                                                        out pageInfo._IsBlank);
			}
			// This ends the print session opened by PrintStart earlier in Compute.
			RGraph.PrintEnd(null, new PrintEventArgs());

			// dispose of dummy graphics
			dummyGraphics.Dispose();
			bmp.Dispose();
		}

	    // PrintPage
		public void PrintPage(PrintPageEventArgs e, int index)
		{
			// check index
			if (index < 0 || index >= PagesInfo.Count)
				return;
			// The cast holds because Compute adds only PageInfoResourceGraph entries.
			PageInfoResourceGraph pageInfo = (PageInfoResourceGraph)PagesInfo[index];
            // restore variables to values at beginning of page
		    RGraph.resGraph.prevLine = pageInfo.prevLine;
		    RGraph.resGraph.unit.pDate = pageInfo.unit_pDate;
		    RGraph.resGraph.unit.pDateBottom = pageInfo.unit_pDateBottom;
		    RGraph.resGraph.unit.pDateTop = pageInfo.unit_pDateTop;
			// Clipping keeps drawing that runs past this page off the printed sheet.
			e.Graphics.SetClip(e.MarginBounds);
            // The more-pages result is ignored here, since Compute already fixed the page count;
            // only the blank flag is refreshed.
            RGraph.resGraph.Print(e.Graphics, Start, Finish,
                                                e.MarginBounds.Location,
                                                e.MarginBounds.Width, e.MarginBounds.Height,
                                                RGraph.PageSettings.AdjustTo,
                                                out pageInfo._IsBlank);
		}

		#region IDisposable Members

		// Dispose
		public void Dispose()
		{
			// dispose of page info instances
			foreach (object obj in PagesInfo)
			{
				// Entries that are not IDisposable are skipped. Clear then lets Compute start
				// numbering again at zero.
				if (obj is IDisposable)
					((IDisposable)obj).Dispose();
			}
			PagesInfo.Clear();
		}

		#endregion

	}

    // PageInfoResourceGraph
    public class PageInfoResourceGraph : PageInfoBase, IDisposable
    {
        public int prevLine;
        public DateTime unit_pDate;
        public DateTime unit_pDateBottom;
        public DateTime unit_pDateTop;

        public bool _IsBlank;

        /// <summary>
        /// The public backing field exists so that Print can fill it through an out parameter.
        /// </summary>
        public override bool IsBlank
        {
            get { return _IsBlank; }
            set { _IsBlank = value; }
        }

        #region IDisposable Members

        /// <summary>
        /// performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }



}
