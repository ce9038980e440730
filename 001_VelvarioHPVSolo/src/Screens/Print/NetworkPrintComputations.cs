/*
 * Splits a network diagram into a grid of printable pages and draws each page. Compute measures
 * the diagram at the print zoom, tiles it row by row with pages of the usable size, and records
 * which tasks intersect each tile. It then appends an optional separate legend page, and notes
 * pages built by NotesPrintComputations. PrintPage draws a page's content shifted by that page's
 * offset plus the printer margin, with the legend strip drawn over the bottom. PageInfoNetwork
 * carries each tile's offset, tasks and legend flags.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using Velvario.HPV_Solo.Screens.Network_Diagram;
using Velvario.HPV7.Mpp;
using Velvario.Print;


namespace Velvario.HPV_Solo.Screens.Print
{
	/// /// /// <summary>
	/// Initializes a new instance of the NetworkPrintComputations class.  It calculates which parts
	/// of the network are going to be on which page, and creates the list of pages and their content.
	/// </summary>  ///
	/// /// <param name="NetworkDiagram"></param>  ///
	/// /// <param name="AdvancedPrintSettings"></param>  ///
	/// /// <param name="Zoom"></param>  ///
	/// /// <param name="UsefulPageSize"></param>  ///
	public class NetworkPrintComputations : IDisposable
	{
		public AdvancedPrintSettings AdvancedPrintSettings;
    	public NetworkDiagram NetworkDiagram;
		public ArrayList PagesInfo = new ArrayList();
        public Size UsefulPageSize;
        public int NumberOfColumns;
        /// <summary>
        /// Compute adds one to this for each row of tiles it creates.
        /// </summary>
        public int NumberOfRowsWithTasks;
        /// <summary>
        /// Rounds the page count up to whole rows, so 7 pages in 3 columns gives 2 + 1 = 3 rows.
        /// The count includes any legend and notes pages appended after the tiles.
        /// </summary>
        public int NumberOfRows
        {
            get
            {
                if (NumberOfColumns == 0) return 1;
                return (PagesInfo.Count % NumberOfColumns == 0 ? 0 : 1) + PagesInfo.Count / NumberOfColumns;
            }
        }
		public int Zoom = 100;
		
		public NetworkPrintComputations(
			NetworkDiagram NetworkDiagram,
			AdvancedPrintSettings AdvancedPrintSettings,
			int Zoom,
			Size UsefulPageSize
			)
		{
			this.AdvancedPrintSettings = AdvancedPrintSettings;
			this.NetworkDiagram = NetworkDiagram;
			this.Zoom = Zoom;
			this.UsefulPageSize = UsefulPageSize;
		}
		
	    public void Compute() { Compute(false); }
		public void Compute(bool JustForMeasuring)
		{
            Bitmap bitmap = new Bitmap(1, 1); // used for the graphics context only
            Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
	
			PagesInfo.Clear();
		
		    Size PageSize = UsefulPageSize;
		
		    // The diagram's settings are saved before the zoom changes and restored after the size
		    // is read. This way the size is measured at print zoom while the on-screen diagram
		    // keeps its own zoom and layout.
		    NetworkDiagram.SaveSettings();
			NetworkDiagram.Zoom = Zoom;
			NetworkDiagram.SizePixelsReset();
			Size SizePixels = NetworkDiagram.SizePixels;
			NetworkDiagram.RestoreSettings();

            Point Offset = new Point(0, 0);
			
            ArrayList Notes = new ArrayList();
	
			Point ZoomPoint = new Point(this.Zoom, this.Zoom);
	
	        NumberOfColumns = 0;
            
			// make a list of pages
	
			switch (AdvancedPrintSettings.PrintLegend)
			{
				// Reserves a 130-pixel strip at the bottom of every tile for the legend. This
				// matches the rectangle PrintPage draws at the bottom margin, and the height is
				// given back after tiling.
				case LegendType.Expanded:
					PageSize.Height -= 130;
					break;
                case LegendType.CornerOnly:
                break;
                case LegendType.SeparatePageBottom:
                break;
			}
			
			// Tiles step by the page size. For example, a 2500x1000 diagram on 1000x800 pages
			// gives x = 0, 1000, 2000 and y = 0, 800, which is 3 columns, 2 rows and 6 pages.
			for (int y = 0; y < SizePixels.Height; y += PageSize.Height)
			{
   	    		for (int x = 0; x < SizePixels.Width; x += PageSize.Width)
   	    		{
                    // Columns are counted only while filling the first row, so NumberOfColumns is
                    // final before any later row uses it in a modulo.
                    if (y == 0) NumberOfColumns++;
   	    			Rectangle PagePosition = new Rectangle(x, y, PageSize.Width, PageSize.Height);
   	    			PageInfoNetwork pageInfo = new PageInfoNetwork();
   	    			
   	    			pageInfo.Zoom = ZoomPoint;   	    			
   	    			pageInfo.PageIndex = PagesInfo.Count;
                    pageInfo.ColumnIndex = y == 0 ? NumberOfColumns - 1 : pageInfo.PageIndex % NumberOfColumns; 
   	    			// A negative offset moves the tile's top-left corner to the page origin when
   	    			// drawing.
   	    			pageInfo.Offset.X = -x;
   	    			pageInfo.Offset.Y = -y;
   	    			
   	    			foreach (NetworkDiagram.NetworkTask task in NetworkDiagram.Tasks)
   	    			{
   	    				Rectangle TaskRectangle = new Rectangle(task.PositionPixels(Offset, this.Zoom), task.SizePixels(this.Zoom));
   	    				
   	    				// A task that straddles a page edge is added to every page it intersects.
   	    				if (PagePosition.IntersectsWith(TaskRectangle))
   	    				{
		    				pageInfo.Tasks.Add(task);
		    				
		    				if (AdvancedPrintSettings.PrintNotes)
		    				{
       							// Each MppTask with non-empty notes is collected once, even when
       							// its task appears on several pages.
       							if (			task.MppTask.Notes != null && 
       												task.MppTask.Notes != "" &&
		    											!Notes.Contains(task.MppTask)
       								)
		    												Notes.Add(task.MppTask);
		    				}
   	    				}
   	    			}

                     pageInfo.LegendType = AdvancedPrintSettings.PrintLegend;
                    if (AdvancedPrintSettings.PrintLegend == LegendType.Expanded)
                        pageInfo.IncludesLegend = true;
		    				
   	    			
   	    			PagesInfo.Add(pageInfo);

                    // Stops once the job passes 10000 pages.
                    if (PagesInfo.Count > 10000) throw new PrintEngine.PrintJobTooComplex();

   	    		}
                NumberOfRowsWithTasks++;
   	    	}
            switch (AdvancedPrintSettings.PrintLegend)
            {
                case LegendType.Expanded:
                    PageSize.Height += 130;
                    break;
                case LegendType.SeparatePageBottom:
                    // The legend page holds no tasks; IsBlank reports it as non-blank so it is
                    // still printed.
                    PageInfoNetwork end = new PageInfoNetwork();
                    end.PageIndex = PagesInfo.Count;
                    end.ColumnIndex = end.PageIndex % NumberOfColumns;
                    end.Zoom = ZoomPoint;
                    end.IncludesLegend = true;
                    end.LegendType = AdvancedPrintSettings.PrintLegend;
                    PagesInfo.Add(end);
                    break;
                case LegendType.CornerOnly:
                    break;
            }


            // Make a list of notes pages only if this is for real, not for measuring
            if (AdvancedPrintSettings.PrintNotes && Notes.Count > 0 && !JustForMeasuring)   
            {
		    	NotesPrintComputations npc = new NotesPrintComputations(Notes, PageSize, ZoomPoint, graphics);
		    	
                foreach (PageInfoNotes pi in npc.PagesInfo)
                {
                    // Notes pages are renumbered to continue after the network pages and to keep
                    // filling the column grid.
                    pi.PageIndex = PagesInfo.Count;
                    pi.ColumnIndex = PagesInfo.Count % NumberOfColumns;
                    PagesInfo.Add(pi);
                }
   	    		// The notes pages are moved into this list, so this object's Dispose is what
   	    		// releases them.
   	    		npc.PagesInfo.Clear();
            }
            graphics.Dispose();
            bitmap.Dispose();
		}
		
		public void PrintPage(PrintPageEventArgs e, PageInfoNetwork pin)
		{
			Point MarginOffset = e.MarginBounds.Location;
			Point PageOffset = pin.Offset;
			
			// Combines the printer margin with the tile's negative offset, so diagram coordinates
			// land on this page's area.
			Point Offset = new Point(MarginOffset.X + PageOffset.X, MarginOffset.Y + PageOffset.Y);
			
            // The separate legend page draws only the legend, not the diagram.
            if (!(pin.LegendType == LegendType.SeparatePageBottom && pin.IncludesLegend))
            {
			
			    foreach (NetworkDiagram.Line line in NetworkDiagram.Lines)
			    {
				    // Every visible line is drawn, not only lines of this page's tasks; lines
				    // lying outside the page fall beyond the printed area.
				    if (line.Visible) line.Draw(e.Graphics, Offset, pin.Zoom.X, line.first.Position.X < line.last.Position.X);
			    }
			
			    foreach (NetworkDiagram.NetworkTask task in pin.Tasks)
			    {
				    if (task.Visible) task.Draw(e.Graphics, Offset, pin.Zoom.X, true);
			    }
			}
			
			if (pin.IncludesLegend)
			{
                // Uses the same 130-pixel height that Compute reserved for the Expanded legend.
                Rectangle LegendRect = new Rectangle(e.MarginBounds.Left, e.MarginBounds.Bottom - 130, e.MarginBounds.Width, 130);
                e.Graphics.FillRectangle(Brushes.White, LegendRect); // Must clear first since this is sometimes drawn on top of the network diagram
                Velvario.Print.PrintUtility.DrawNetworkLegend(e.Graphics, LegendRect,AdvancedPrintSettings.ViewData);
			}           
		}

        #region IDisposable Members

        /// <summary>
        /// Disposes each page that implements IDisposable, which covers network pages and any notes
        /// pages, then empties the list.
        /// </summary>
        public void Dispose()
        {
            foreach (Object o in PagesInfo)
            {
                if (o is IDisposable) ((IDisposable)o).Dispose();
            }
            PagesInfo.Clear();            
        }

        #endregion
    }

    public class PageInfoNetwork: PageInfoBase, IDisposable
    {
        public Point Offset;
        public bool IncludesLegend;
        /// <summary>
        /// The getter ignores the stored base value. A separate legend page is never blank, and any
        /// other page is blank only when it has no tasks; the setter just forwards to the base.
        /// </summary>
        public override bool IsBlank
        {
            get
            {
                if (LegendType == LegendType.SeparatePageBottom && IncludesLegend) return false;
                return Tasks.Count == 0;
            }
            set
            {
                base.IsBlank = value;
            }
        }
            
        public ArrayList Tasks = new ArrayList();
        public LegendType LegendType = LegendType.SeparatePageBottom;
 
        #region IDisposable Members

        /// <summary>
        /// Only empties the task list; the tasks themselves stay owned by the diagram.
        /// </summary>
        public void Dispose()
        {
            Tasks.Clear();
        }

        #endregion
    }
}
