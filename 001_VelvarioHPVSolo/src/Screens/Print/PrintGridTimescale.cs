////////////////////////////////////////////////////////////////////////////////
//PrintGridTimescale.cs
////////////////////////////////////////////////////////////////////////////////
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms; 


using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Screens.Gantt_Chart; 
using Velvario.HPV_Solo.Utils; 

using Velvario.HPV7.Mpp; 

using Velvario.PrintEngine; 
using Velvario.Print;

using Velvario.HPV_Solo.Screens.Print;

namespace Velvario.HPV_Solo.Screens.Print
{
	////////////////////////////////////////////////////////////////////////////////
	//PERFORM THE COMPUTATIONS FOR THE GANTT PRINT LAYOUT: TIMESCALE AND GRID
	////////////////////////////////////////////////////////////////////////////////
	public class GridTimescaleViewsPrintComputations : IDisposable
	{
		public readonly GridControl GridControl;
		public readonly Timescale Timescale;
		public AdvancedPrintSettings AdvancedPrintSettings;
		private int _NumberOfColumns = 0;
		private int _NumberOfRowsWithGrid = 0;

		public Size PageSize;
		public DateTime Start;
		public DateTime Finish;
		public Point Zoom;
		public int SpecifiedUnitWidth = -1; 
		public bool AllColumnsInGrid; 
		public int SplitPosition;

		public ArrayList PagesInfo = new ArrayList();

		//===================================
		public GridTimescaleViewsPrintComputations
			(GridControl GridControl, bool AllColumnsInGrid, Timescale Timescale, 
			DateTime Start, DateTime Finish, Point Zoom, 
			int SplitPosition, int SpecifiedUnitWidth,  
			AdvancedPrintSettings AdvancedPrintSettings, Size UsefulPageSize) 
		{
			PageSize = UsefulPageSize;
			this.GridControl = GridControl;
			this.AllColumnsInGrid = (AllColumnsInGrid || AdvancedPrintSettings.PrintAllColumns);
			this.Timescale = Timescale;
			this.Start = Start; //the start date is the chart start date
			GridControl.EnlargeTheRowsToFitLargeFonts();
			if (Timescale == null) 
				this.Finish = Start;
			else 
			{
				this.Finish = Finish; //the finish date is to be calculated
				if (AdvancedPrintSettings.Timescale == TimescaleType.AllTaskDuration) {
					GridControl.GetStartAndFinishDatesForVisibleItems(out this.Start, out this.Finish,
						GridControl.ScreenControlParent is SGanttChart, Timescale, Zoom, true); 
				}
			}
			this.Zoom = Zoom; 
			this.AdvancedPrintSettings = AdvancedPrintSettings;
			this.SplitPosition = SplitPosition;
			this.SpecifiedUnitWidth = SpecifiedUnitWidth; 
		}

		public void Compute() 
		{
			Compute(false); 
		}
		//=================
		public int NumberOfPages { get { return PagesInfo.Count; } }
		public int NumberOfRows 
		{ 
			get 
			{ 
				if (_NumberOfColumns == 0)
					return 0; 
				return (PagesInfo.Count%_NumberOfColumns == 0 ? 0 : 1) + PagesInfo.Count/_NumberOfColumns; 
			} 
		}
		public int NumberOfRowsWithGrid { get { return _NumberOfRowsWithGrid; } }
		public int NumberOfColumns { get { return _NumberOfColumns; } } 
		/// <summary>
		/// Lays out pages row band by row band: each band takes as many visible rows as fit the
		/// page height below the column header, then walks across pages left to right. The first
		/// band fixes _NumberOfColumns and later bands reuse it, so every band has the same page
		/// count across.
		/// </summary>
		public void Compute(bool JustForMeasuring) 
		{
			Bitmap B = new Bitmap(1, 1); 
			Graphics G = Graphics.FromImage(B); 
			// Clearing here lets Compute run again on the same object; the fit-to search in
			// GetGridTimescaleViewsPrintComputationsFor runs it once per zoom it tries.
			PagesInfo.Clear();
			_NumberOfColumns = 0;
			int ColumnThatIsALastGridColumn = -1; 

			int ColumnHeight = GridControl.TColumns.Height * Zoom.Y / 100; 
			int GridZoomY = Zoom.Y;

			// A split position of zero or less means the grid columns are limited only by the page
			// width.
			if (SplitPosition <= 0) SplitPosition = PageSize.Width; 

			switch (AdvancedPrintSettings.PrintLegend)
			{
				case LegendType.TopOfPage:
					AdvancedPrintSettings.FitToZoom = new Point(GridZoomY, Zoom.Y);
					// Space for a legend at the top is taken from every page's height here and
					// given back after the loop. The two must stay paired, or PageSize keeps
					// shrinking on each Compute call.
					PageSize.Height -= AdvancedPrintSettings.GetLegendHeight(PageSize.Width);
					break;
				case LegendType.None: 
				case LegendType.LegendPageOnly:
					break; 
			}
	
			int TimescaleUnitWidth = (Timescale == null) ? 
				0 : GanttUnit.GetUnitSize(Timescale, GridControl.mFile.DatePattern,  
					Zoom.X, (SpecifiedUnitWidth != -1), SpecifiedUnitWidth); 

			ArrayList RowsWithNotes = new ArrayList();
			ArrayList ColumnsDone = new ArrayList();
			ColumnsDone.Add(0); //always the first column
			int TotalWidth = GridControl.TColumns[0].Width;
			// Column 0 is always printed. Without AllColumnsInGrid the grid starts at the first
			// column scrolled into view, and it stops at the splitter position.
			int i = (AllColumnsInGrid ? 1 : GridControl.hScrollBar.Value+1); //skip already included first column

			while ( AllColumnsInGrid ? 
				i < GridControl.TColumns.Count : 
				i < GridControl.TColumns.Count && TotalWidth + GridControl.TColumns[i].Width <= SplitPosition)
			{
				ColumnsDone.Add(i);
				int CW = GridControl.TColumns[i].Width;
				// A column wider than the page can never be placed, so the layout stops here
				// rather than looping with no progress.
				if (CW > PageSize.Width) throw new ColumnTooWideException(); 
				TotalWidth += CW;
				++i; 			
			}//while TotWidth

			int RowsIIncluded = 0;
			int j = 0;
			while (j < GridControl.TRows.Count)
			{
				PageInfoGridTimescale PageInfo;
				// Each band starts with the column header height. A visible row that would
				// overflow the page ends the band and is read again at the start of the next band,
				// unless the band is still empty, in which case the row is placed on its own, even
				// when the header alone fills the page.
				int UsedHeigth = ColumnHeight; 
				ArrayList RowsIndexes = new ArrayList();
				while ( (UsedHeigth < PageSize.Height || RowsIndexes.Count == 0) && j < GridControl.TRows.Count ) 
				{
					TRow TR = GridControl.TRows[j];
					if (TR.Visible)
					{
						int NewHeight = TR.Height * Zoom.Y / 100;
						if (UsedHeigth + NewHeight > PageSize.Height && RowsIndexes.Count > 0) break; 
						UsedHeigth += NewHeight;
						RowsIndexes.Add(j); 
						if (TR.Tag != null) 
						{
							if (TR.Tag is Task) 
							{
								Task TROwner = (Task)TR.Tag; 
								// Each task or resource with notes is collected once, however many
								// rows show it, so it gets only one notes entry.
								if (TROwner.Notes != null && TROwner.Notes != "" && !RowsWithNotes.Contains(TROwner)) 
									RowsWithNotes.Add(TROwner); 
							}
							if (TR.Tag is Resource) 
							{
								Resource RROwner = (Resource)TR.Tag; 
								if (RROwner.Notes != null && RROwner.Notes != "" && !RowsWithNotes.Contains(RROwner)) 
									RowsWithNotes.Add(RROwner); 
							}
						}
					}
					j++;
				} //while rows fit in the page

				//scan the columns
				int k = 0;
				DateTime _Start = Start;
				// The XOR holds two rules in one test. On the first band (_NumberOfColumns still
				// 0) it runs until the dates or grid columns are used up. On later bands it runs
				// exactly _NumberOfColumns times.
				while (_Start <= Finish && ((_NumberOfColumns == 0) ^ k < _NumberOfColumns))
				{
					PageInfo = new PageInfoGridTimescale(); 
					PageInfo.GridRowsIndexes = (ArrayList)RowsIndexes.Clone(); 
					PageInfo.PageIndex = PagesInfo.Count;
					PageInfo.ColumnIndex = k; 
					PageInfo.LegendType = AdvancedPrintSettings.PrintLegend; 
					if (AdvancedPrintSettings.PrintColumns) 
						PageInfo.GridPrintColumnsCount = AdvancedPrintSettings.PrintColumnsCount;
					PageInfo.Zoom = Zoom;
					PageInfo.TimescaleZoomX = Zoom.X;
					PageInfo.GridZoomX = GridZoomY;
					PageInfo.UsedHeigth = UsedHeigth;

					// Only the first band decides which grid columns go on each page across. Later
					// bands copy the list from the page directly above, which sits NumberOfColumns
					// entries back.
					if (_NumberOfColumns == 0)  //first row
					{
						int UsedWidth = 0;
						if (AdvancedPrintSettings.PrintColumns)
						{
							PageInfo.GridColumnsIndexes.Add(0); 
							UsedWidth += GridControl.TColumns[0].Width * GridZoomY/100; 
							ColumnsDone.Remove(0);

							//add the columns to the grid
							int tmpNumber = AdvancedPrintSettings.PrintColumnsCount; 
							for (int h = (AllColumnsInGrid ? 1 : GridControl.hScrollBar.Value+1);  
								h < GridControl.TColumns.Count && 
								(h < tmpNumber &&
								UsedWidth + GridControl.TColumns[h].Width * GridZoomY/100 <= PageSize.Width); h++)
							{
								// Zero-width columns raise the limit by one, so hidden columns do
								// not use up the requested column count.
								if (GridControl.TColumns[h].Width == 0) tmpNumber++; 
								UsedWidth += GridControl.TColumns[h].Width * GridZoomY/100;
								PageInfo.GridColumnsIndexes.Add(h); 
								ColumnsDone.Remove(h);
							}
						}

						if (ColumnsDone.Count > 0)
						{
							int ColumnsLeft = ColumnsDone.Count; 
							//add more columns if there's space
							while (UsedWidth < PageSize.Width && ColumnsDone.Count > 0 && 
								UsedWidth + GridControl.TColumns[(int)ColumnsDone[0]].Width*GridZoomY/100 <= PageSize.Width)
							{
								int ColumnWidth = GridControl.TColumns[(int)ColumnsDone[0]].Width*GridZoomY/100;
								PageInfo.GridColumnsIndexes.Add(ColumnsDone[0]);//index to admit
								UsedWidth += ColumnWidth;
								ColumnsDone.RemoveAt(0); //this index is dealt with
							}
							//if we couldn't pass even one column, throw an error
							if (ColumnsDone.Count == ColumnsLeft) 
								throw new ColumnTooWideException(); 
						}

						// Records the first page across on which every grid column has been
						// placed. The timescale starts on that page in every band.
						if (ColumnsDone.Count == 0 && ColumnThatIsALastGridColumn == -1) ColumnThatIsALastGridColumn = k; 
					}
					//all other times
					else PageInfo.GridColumnsIndexes = 
							 (ArrayList)((PageInfoGridTimescale)PagesInfo[PagesInfo.Count - NumberOfColumns]).
								GridColumnsIndexes.Clone(); 

					//compute a time scale if needed
					int GridColumnsWidthForGridOnly = PageInfo.GridColumnsWidth(GridControl.TColumns); 
					bool TimescalePage = false;
					if (Timescale != null) 
					{
						// The timescale only gets the width left over after the grid columns. It
						// begins on the page where the last grid column was placed, and on later
						// bands on every page from that index on.
						if ((ColumnThatIsALastGridColumn == -1 && ColumnsDone.Count == 0) ||  
							(ColumnThatIsALastGridColumn != -1 && k >= ColumnThatIsALastGridColumn)) 
						{
							int BlankWidth = PageSize.Width - GridColumnsWidthForGridOnly; 

							// The first timescale page is aligned to the start of a bottom tier
							// unit, for example the week start day when the units are weeks.
							if (_Start == Start)
								_Start = GanttUnit.SetStartCount(_Start, Timescale.BottomTier.Units, 0,
									this.GridControl.mFile.ProjectHeader.WeekStartDay, Timescale.BottomTier.Count);

							PageInfo.Start = _Start;
							// TimescaleUnitWidth comes out of GetUnitSize and is divided by here
							// with no check, so a value of 0 throws DivideByZeroException.
							PageInfo.TimescaleColumns = BlankWidth / TimescaleUnitWidth;

							DateTime OldStart = _Start; 
							//next page of the grid, next start date
							_Start = GanttUnit.AddUnit(_Start, Timescale.BottomTier.Units, 
								Timescale.BottomTier.Count * PageInfo.TimescaleColumns);

							if (_Start >= Finish&& AdvancedPrintSettings.Timescale == TimescaleType.Dates) 
							{//this is the timescale last page columns, so get the zoom right
								// On the last page of a fixed date range the unit zoom is scaled
								// so that only the remaining units fill the page. For example, 20
								// columns and 5 remaining units give 100 * 20 / 5 = 400.
								float TimeDif = 1 + GanttUnit.UnitsDifCount(OldStart, Finish, 
									Timescale.BottomTier.Units, Timescale.BottomTier.Count); 
								TimeDif = Math.Max(1, TimeDif);//prevent div by 0
								PageInfo.TimescaleZoomX = (int)((float)PageInfo.Zoom.X * (float)PageInfo.TimescaleColumns / TimeDif);
							}
							//stop after this page if we insist on printing only the pages on the left
							if (AdvancedPrintSettings.PrintLeftColumnOfPagesOnly) 
							{
								// Moving _Start past Finish ends the walk across the page, so only
								// the first page of timescale is printed.
								_Start = Finish.AddDays(1); 
								//just exit, the computations are done
							}
							TimescalePage = true; 
						}//there are columns left
					}//timesclae not null
					// With no timescale page, the walk stops once every grid column has been
					// placed (first band), or on the index where that happened (later bands).
					if (!TimescalePage && ((_NumberOfColumns == 0 && ColumnsDone.Count == 0) ||  
						(_NumberOfColumns != 0 && k == ColumnThatIsALastGridColumn))) 
						_Start = Finish.AddDays(1); 

					//add a legend page?
					if (AdvancedPrintSettings.PrintLegend == LegendType.TopOfPage) 
						PageInfo.IncludesLegend = true; 

					if (!PagesInfo.Contains(PageInfo)) 
						PagesInfo.Add(PageInfo);
					// A hard limit on the page count, so very large zooms or date ranges fail
					// rather than run out of memory.
					if (PagesInfo.Count > 10000) throw new PrintJobTooComplex(); 

					k++;
				}// while (Start <= Finish && (NumberOfColumns == 0 || k < NumberOfColumns))

				if (_NumberOfColumns == 0) _NumberOfColumns = k; 
					
				// Counts the row bands so far. The last value set is the number of bands that hold
				// grid rows.
				_NumberOfRowsWithGrid = RowsIIncluded + 1;
				RowsIIncluded++;
			}//while (j < GridControl.TRows.Count)

			//add the legend page
			switch (AdvancedPrintSettings.PrintLegend)
			{
				case LegendType.TopOfPage:
					AdvancedPrintSettings.FitToZoom = new Point(GridZoomY, Zoom.Y);
					PageSize.Height += AdvancedPrintSettings.GetLegendHeight(PageSize.Width);
					break;
				case LegendType.LegendPageOnly: 
					PageInfoGridTimescale PageInfo = new PageInfoGridTimescale(); 
					PageInfo.PageIndex = PagesInfo.Count;
					// NumberOfColumns is 0 if no page across was made (no rows, or a start date
					// after the finish), and then the column index is 0.
					PageInfo.ColumnIndex = NumberOfColumns == 0 ? 0 : PageInfo.PageIndex % NumberOfColumns; 
					PageInfo.Zoom = Zoom; 
					PageInfo.IncludesLegend = true; 
					PagesInfo.Add(PageInfo);
					break; 
				case LegendType.None: 
					break; 
			}

			//////////////////////////////////////////////////
			//compute the pages for note printing
			//////////////////////////////////////////////////
			if (AdvancedPrintSettings.PrintNotes && (RowsWithNotes.Count > 0) && !JustForMeasuring)
			{
				//compute the notes pages that follow the gantt chart
				NotesPrintComputations NotesComputation = new NotesPrintComputations(RowsWithNotes, 
					PageSize, Zoom, G);
				foreach(PageInfoNotes PageInfo in NotesComputation.PagesInfo)
				{
					PageInfo.PageIndex = PagesInfo.Count;
					// Notes pages follow the chart pages and get a column index that wraps with
					// the page count across.
					PageInfo.ColumnIndex = _NumberOfColumns == 0 ? 0 : PagesInfo.Count % _NumberOfColumns;  
					PagesInfo.Add(PageInfo); 
				}
				NotesComputation.PagesInfo.Clear(); 
			}

			//free GDI
			G.Dispose(); B.Dispose(); 
			return;
		}

		////////////////////////////////////////////////////////////////////////////////
		//compute
		////////////////////////////////////////////////////////////////////////////////
		//returns a GridTimescaleViewsPrintComputations that should be disposed 
		public static GridTimescaleViewsPrintComputations GetGridTimescaleViewsPrintComputationsFor
			(AdvancedPrintSettings APS, GridControl gridControl, Timescale timescale, 
			int splitterSplitPosition, int SpecifiedUnitWidth)
		{
			Point Zoom = new Point();
			GridTimescaleViewsPrintComputations GTVPC = null;

			DateTime start = APS.Timescale == TimescaleType.AllTaskDuration ? 
				APS.TimescaleAllStart : APS.TimescaleStart; 

			DateTime finish = APS.Timescale == TimescaleType.AllTaskDuration ? 
				APS.TimescaleAllFinish : APS.TimescaleFinish; 

			//get the UsefulPageSize measured in PageUnits
			Size UsefulPageSize = PrintEngine.PrintEngine.GetUsefulAreaOfThePage(APS.GetPrinterSettings().DefaultPageSettings).Size; 
			// PrintStart can change UsefulPageSize through ref, so every computation below uses
			// the adjusted size.
			APS.PrintStart(ref UsefulPageSize); //PrintStart; make sure the settings are the current pagesize
			
			switch (APS.Scaling)
			{
				case ScalingType.None: 
					Zoom = new Point(100, 100);   //normal zoom 
					GTVPC = new GridTimescaleViewsPrintComputations(gridControl, false, timescale, 
						start, finish, Zoom, splitterSplitPosition, SpecifiedUnitWidth, APS, UsefulPageSize); 
					GTVPC.Compute();
					break; 
				case ScalingType.AdjustTo:
					Zoom = new Point(APS.AdjustTo, APS.AdjustTo);   
					GTVPC = new GridTimescaleViewsPrintComputations(gridControl, false, timescale, 
						start, finish, Zoom, splitterSplitPosition, SpecifiedUnitWidth, APS, UsefulPageSize); 
					GTVPC.Compute();
					break;
				case ScalingType.FitTo:

					Point ZoomNT = new Point(-1, -1); 
					int aZoom = 100; 
					ZoomNT = new Point(100, 100);   //normal zoom 
					bool InsistOnFitToHeight = true; 

					//HEIGHT: compute the list of specified heigth and get aZoom for columns
					int Z = 100;
					// First pass: find the largest vertical zoom, from 100 down to 11, at which
					// the rows fit within FitTo.Height pages. It only counts rows and page breaks;
					// no layout is built.
					for (; Z > 10; Z--)   // make it 10 so it's not too crazy for printing (diff from legacy) 
					{
						int tmpPages = 1;//this causes it to always have at least one page

						int ColumnHeight = gridControl.TColumns.Height * Z/100; 
						foreach (TRow TR in gridControl.TRows) 
						{
							if (!TR.Visible) continue; 
							int NewHeight = TR.Height * Z/100;
							if (ColumnHeight + NewHeight <= UsefulPageSize.Height) ColumnHeight += NewHeight;
							else 
							{
								tmpPages++;
								if (tmpPages > APS.FitTo.Height) break;
								ColumnHeight = gridControl.TColumns.Height * Z/100; 
							}
						}//for Task i
						if (tmpPages <= APS.FitTo.Height) 
						{
							break;//we found a height zoom value that fits in the page
						}
					}//for Z = 100 to 10

					//get this zoom
					aZoom = Z; 
					// Second pass: first lower Y from that zoom until the number of row bands fits
					// the height, or Y reaches 10. Then start again at X = 100 and lower X by 2
					// until the page grid fits FitTo.Width by FitTo.Height.
					while (aZoom >= 10)
					{
							//check if it fits
							if (InsistOnFitToHeight) ZoomNT.Y = aZoom ; else ZoomNT.X = aZoom; 
							GTVPC = new GridTimescaleViewsPrintComputations(gridControl, false, timescale, 
								start, finish, ZoomNT, splitterSplitPosition, SpecifiedUnitWidth, APS, UsefulPageSize);
							GTVPC.Compute(true);  //true so no Note rows
							if (!InsistOnFitToHeight && (GTVPC.NumberOfColumns <= APS.FitTo.Width) && 
								(GTVPC.NumberOfRows <= APS.FitTo.Height))
							{
								break; //we found the one 
							}
						
						if (InsistOnFitToHeight) 
						{
							if (GTVPC.NumberOfRows <= APS.FitTo.Height || aZoom == 10)  //height fits, time for FitToWidth, but 
								//don't keep trying if the zoom is 10. Because it won't fit.  
							{
								// Set to 101 so that after the step below the width search starts
								// at 100.
								InsistOnFitToHeight = false; aZoom = 101; 
							}
						}
						// Each attempt is disposed before the next. After the loop ZoomNT holds
						// the zoom chosen, and the layout is computed again with notes included.
						GTVPC.Dispose(); 
						aZoom -= InsistOnFitToHeight ? 1 : 2; //do a bigger zoom step for speed
					}//while aZoom >= 10

					//return a GridTimescaleViewsPrintComputations for this zoom
					GTVPC = new GridTimescaleViewsPrintComputations(gridControl, false, timescale, 
						start, finish, ZoomNT, splitterSplitPosition, SpecifiedUnitWidth, APS, UsefulPageSize);
					GTVPC.Compute();
					break;
			}//switch APS.Scaling

			return GTVPC;
		}

		public void Dispose()
		{
			foreach (object o in PagesInfo) if (o is IDisposable) ((IDisposable)o).Dispose(); 
		}
	}//class 


	////////////////////////////////////////////////////////////////////////////////
	//PageInfoGridTimescale
	////////////////////////////////////////////////////////////////////////////////
	//used for MS Scheduling-like print layout of timescale + grid 
	public class PageInfoGridTimescale : PageInfoBase, IDisposable
	{
		public ArrayList GridRowsIndexes = new ArrayList();
		public ArrayList GridColumnsIndexes = new ArrayList();
		public int TimescaleZoomX = 100;  //this must be set on print and overwrite
		public int GridZoomX = 100; // " 
		public bool IsTimescaleBlank = false;//set by Print
		public int GridPrintColumnsCount = 0; 
		public int UsedHeigth;
		public DateTime Start;
		public int TimescaleColumns;  
		public bool IncludesLegend; //at the bottom or at the top of the grid?
		public LegendType LegendType; 

		public bool IncludesGrid { get {return GridColumnsIndexes.Count > 0; } }
		public bool IncludesTimescale { get {return TimescaleColumns > 0; } }

		/// <summary>
		/// Throws if no rows are in the list, as on a legend-only page.
		/// </summary>
		public int LastRowIndex { get { return (int)GridRowsIndexes[GridRowsIndexes.Count-1]; }	}
		public int LastColumnIndex { get { return (int)GridColumnsIndexes[GridColumnsIndexes.Count-1]; } }	

		public int GridColumnsWidth(TColumnsCollection tcol)
		{
			int Width = 0;
			foreach (int i in GridColumnsIndexes)
				Width += tcol[i].Width * GridZoomX/100; 
			return Width; 
		}
		public Point GridZoom { get {return new Point(GridZoomX, Zoom.Y);} }

		public void Dispose()
		{
			GridRowsIndexes.Clear();
			GridColumnsIndexes.Clear();
		}

		//=========
		public override bool IsBlank
		{
			get 
			{
				// The first page across in each band always prints. Other pages print only if they
				// hold grid columns beyond the fixed print columns, or a timescale that is not
				// blank.
				if (ColumnIndex == 0)  return false; //always print them page layout pages
				//print the grid, but only if we print only the columns in grid.GridColumnsIndexes
				if (IncludesGrid && GridColumnsIndexes.Count > GridPrintColumnsCount) return false; 
				if (IncludesTimescale && !IsTimescaleBlank) return false;
				return true; 
			}
			set {} 
		}//IsBlank



		public override string ToString()
		{
			string S = base.ToString() + IncludesGrid + "\n";
			S+= "\nrow indexes: ";
			foreach (int I in this.GridRowsIndexes) S += I + " ";
			if (IncludesGrid) 
			{
				S+= "\ncolumn indexes: ";
				foreach (int I in this.GridColumnsIndexes) S += I + " ";
				S += "\n";
			}
			S +=  "\n" + IncludesTimescale + "\n";
			if (IncludesTimescale) 
				S += this.Start.ToString() + "\n" + this.TimescaleColumns + "\n"; 
			return S; 
		}
	}
}
