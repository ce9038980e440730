/*
 * A resource sheet screen that puts a GridControl beside its own vertical scroll bar and passes
 * screen commands (filter, columns, copy, CSV export, info dialogs) on to the grid. Fill
 * reprocesses the resource data, loads the grid and sizes the scroll bar. The bar, ScrollVTo and
 * GoToID each keep the bar value and the grid offset in step. The PrintStart, Print and PrintEnd
 * overrides hand printing to the grid. The IPrintable members instead share one
 * GridTimescaleViewsPrintComputations object, built lazily by a property and discarded by
 * ResetPagesCounters.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Drawing.Printing;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Screens.Print;
using Velvario.HPV_Solo.Forms;
using Velvario.PrintEngine;

namespace Velvario.HPV_Solo.Screens.Resource_Sheet
{
	public class SResourceSheet : ScreenControl, IDisposable, IPrintable
	{
		private System.Windows.Forms.Panel panelScroll;
		private System.Windows.Forms.Panel panelGrid;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.VScrollBar vScrollBar;
		
		/// <summary>
		/// The grid holds the rows and columns; nearly every screen command here is delegated to
		/// it.
		/// </summary>
		private Velvario.HPV_Solo.Screens.Common.GridControl gridControl;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Cache behind the GridTimescaleViewsPrintComputations property; null means it is rebuilt
		/// on the next read.
		/// </summary>
		private GridTimescaleViewsPrintComputations _GridTimescaleViewsPrintComputations = null;

		public SResourceSheet()
		{
			InitializeComponent();
		}


		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			this.panelScroll = new System.Windows.Forms.Panel();
			this.vScrollBar = new System.Windows.Forms.VScrollBar();
			this.panel = new System.Windows.Forms.Panel();
			this.panelGrid = new System.Windows.Forms.Panel();
			this.gridControl = new Velvario.HPV_Solo.Screens.Common.GridControl();
			this.panelScroll.SuspendLayout();
			this.panelGrid.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelScroll
			// 
			this.panelScroll.Controls.Add(this.vScrollBar);
			this.panelScroll.Controls.Add(this.panel);
			this.panelScroll.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelScroll.Location = new System.Drawing.Point(296, 0);
			this.panelScroll.Name = "panelScroll";
			this.panelScroll.Size = new System.Drawing.Size(16, 352);
			this.panelScroll.TabIndex = 0;
			//
			// vScrollBar
			//
			this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.vScrollBar.Location = new System.Drawing.Point(0, 0);
			this.vScrollBar.Name = "vScrollBar";
			this.vScrollBar.Size = new System.Drawing.Size(16, 336);
			this.vScrollBar.TabIndex = 1;
			this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
			//
			// panel
			//
			this.panel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel.Location = new System.Drawing.Point(0, 336);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(16, 16);
			this.panel.TabIndex = 0;
			//
			// panelGrid
			//
			this.panelGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelGrid.Controls.Add(this.gridControl);
			this.panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelGrid.Location = new System.Drawing.Point(0, 0);
			this.panelGrid.Name = "panelGrid";
			this.panelGrid.Size = new System.Drawing.Size(296, 352);
			this.panelGrid.TabIndex = 1;
			//
			// gridControl
			//
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl.Highlight = -1;
			this.gridControl.Location = new System.Drawing.Point(0, 0);
			this.gridControl.Name = "gridControl";
			this.gridControl.Size = new System.Drawing.Size(292, 348);
			this.gridControl.TabIndex = 0;
			//
			// SResourceSheet
			//
			this.Controls.Add(this.panelGrid);
			this.Controls.Add(this.panelScroll);
			this.Name = "SResourceSheet";
			this.Size = new System.Drawing.Size(312, 352);
			this.HighlightRowChanged += new HPV_Solo.Screens.ScreenControl.HighlightEventHandler(this.SResourceSheet_HighlightRowChanged);
			this.HighlightMousePositionChanged += new HPV_Solo.Screens.ScreenControl.HighlightEventHandler(this.SResourceSheet_HighlightMousePositionChanged);
			this.panelScroll.ResumeLayout(false);
			this.panelGrid.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
	
		/// <summary>
		/// Reloads the grid from the global file and the current View, limited to the given items.
		/// </summary>
		public override void SetVisibleListItemsForLowerView(ArrayList visibleItems)
		{
			gridControl.Init(Global.app.mFile, View, visibleItems);
		}

		
		public override System.Collections.ArrayList GetSelectedItems()
		{
			return gridControl.SelectedItems;
		}
		

		public override void Fill(MPPFile mFile, string ViewName)
		{
			// A null file returns at once, leaving Filled and the grid as they were.
			if(mFile == null) return;
			// Resource data is reprocessed before the base fill and grid init, so the grid reads
			// current values.
			mFile.reprocessResourceData();
			base.Fill (mFile, ViewName);		
			this.Filled = true;
			gridControl.Init(mFile,View);
			// Scrolling restarts at the top on every fill.
			this.vScrollBar.Value = 0;
			// The range is the item count plus 9; for example, 40 items give a Maximum of 49.
			this.vScrollBar.Maximum = 9 + gridControl.ItemsCount;
			this.SetOptions();
			this.Invalidate(true);
		}

		/// <summary>
		/// A bar drag moves the grid to the new position, and Invalidate repaints the grid there.
		/// </summary>
		private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			gridControl.ScrollVTo(e.NewValue);
			gridControl.Invalidate();
		}

		public override void AutoFilterActivate(bool Active)
		{
			gridControl.AutoFilterButtons_Activate(Active);
		}

		public override void RefreshTable()
		{
			gridControl.RefreshColumns();
		}

		public override void ScrollVTo(int index)
		{
			// Clamps to the bar's range first: with Maximum 49, a request of 60 becomes 49 and -3
			// becomes 0 (Minimum is left at its default). Nothing moves until Fill has run.
			index=System.Math.Max(this.vScrollBar.Minimum,index);
			index=System.Math.Min(this.vScrollBar.Maximum,index);
			if (this.Filled)
			{
				this.vScrollBar.Value=index;
				gridControl.ScrollVTo(index);
			}
		}

		protected override bool HideState()
		{
			return gridControl.HideState();
		}

		public override void HideColumn()
		{
			gridControl.HideColumn();
		}

		protected override void OnParentChanged(System.EventArgs e)
		{
			// Columns are refreshed only when the sheet has been filled and is attached to a
			// parent.
			if (this.Parent!=null && Filled)
				gridControl.RefreshColumns();
			base.OnParentChanged (e);
		}

		protected override void SetOptions()
		{
			// Fill calls this after loading, so these commands are offered only once data is
			// present.
			CanGoTo = true;
			CanInsert = true;
			HasSort = true;
			CanFilter = true;
			CanAutoFilter = true;
			CanCopy = true;
			CanExport = true;
			CanChangeTable = true;
			CanPrint = true; 
			CanViewTaskInformation = true;
			CanViewTaskNotes = true;	
			CanGroup = true;
		}

		public override bool CopyToClipboard()
		{
			return gridControl.CopyToClipboard();
		}

		public override void InsertColumn()
		{
			gridControl.InsertColumn();
		}

		private void SResourceSheet_HighlightRowChanged(object sender, HighlightEventArgs e)
		{
			gridControl.Highlight = e.HighlightedRow;
		}

		public override void ApplyOptions()
		{
			gridControl.ApplyOptions();
		}

		public override void ActionsAfterActivated()
		{
			base.ActionsAfterActivated();
			gridControl.Focus();
		}

		public override void ExportToCSV()
		{
			// Any exception from the dialog or the file write is shown in a message box and does
			// not propagate.
			try
			{
				if (gridControl!=null)
				{
					//Get the Name of the Saving File
					SaveFileDialog SaveFileAs = new SaveFileDialog();
					SaveFileAs.AddExtension = true;
					SaveFileAs.DefaultExt=".csv";
					SaveFileAs.Filter="Comma Separated Value Files (*.csv)|*.csv";
					if(SaveFileAs.ShowDialog() == DialogResult.OK)
					{					
						//Get the grid output text
						string text = gridControl.ToString();

						//Perform the save operation
						FileInfo fi = new FileInfo(SaveFileAs.FileName);
						// An existing file is deleted first because the stream opens with
						// CreateNew, which fails if the file is already there.
						if(fi.Exists)
						{
							fi.Delete();
						}
						FileStream fst = new FileStream(fi.FullName, System.IO.FileMode.CreateNew,FileAccess.ReadWrite,FileShare.ReadWrite);
						StreamWriter mStreamWriter = new StreamWriter(fst);
						mStreamWriter.Write(text);
						mStreamWriter.Close();

						MessageBox.Show( Global.lang.ValueForKey("kCSVExportComplete"), 
							Global.lang.ValueForKey("kCSVExportCompleteTitle"),
							MessageBoxButtons.OK, 
							MessageBoxIcon.Asterisk);
					}
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		public override void TaskInformation()
		{
			// The focused row's Tag is cast to a Resource; a Resource reporting IsNull opens no
			// dialog.
			if ((gridControl.FocusedCell!=null)&&(gridControl.FocusedCell.PRow.Tag!=null))
			{
				Velvario.HPV7.Mpp.Resource mResource = (Velvario.HPV7.Mpp.Resource)gridControl.FocusedCell.PRow.Tag;
				if (!mResource.IsNull)
				{
					ResourceInfo mResourceInfo = new ResourceInfo(mResource);
					mResourceInfo.ShowDialog();
					mResourceInfo.Dispose();
				}
			}
		}

		public override bool HasPrintData()
		{
			return (gridControl.ItemsCount>0);
		}
		
		public override void PrintStart(object sender, PrintEventArgs e)
		{
			gridControl.PrintStart(sender, e, this);
			this.PrintData = gridControl.PrintData;
		}

		public override void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			gridControl.Print(sender, e);
		}

		public override void PrintEnd(object sender, PrintEventArgs e)
		{
			gridControl.PrintEnd(sender, e);
		}
		
		public override void TaskNotes()
		{
			if ((gridControl.FocusedCell!=null)&&(gridControl.FocusedCell.PRow.Tag!=null))
			{
				Velvario.HPV7.Mpp.Resource mResource = (Velvario.HPV7.Mpp.Resource)gridControl.FocusedCell.PRow.Tag;
				// Opens the same resource dialog, but directly on its notes page.
				ResourceInfo mResourceInfo = new ResourceInfo(mResource, ResourceInfoEnum.Notes);
				mResourceInfo.ShowDialog();
				mResourceInfo.Dispose();
			}
		}
		

		#region IDisposable Members

		/// <summary>
		/// The explicit interface Dispose disposes the grid before the control's own Dispose.
		/// </summary>
		void IDisposable.Dispose()
		{
			if (gridControl!=null)
				gridControl.Dispose();
			this.Dispose();
		}

		#endregion


		private void SResourceSheet_HighlightMousePositionChanged(object sender, HighlightEventArgs e)
		{
			gridControl.HighlightEventHandler(sender,e);
		
		}

		public GridTimescaleViewsPrintComputations GridTimescaleViewsPrintComputations
		{
			get
			{
				// Built on first read and cached until ResetPagesCounters disposes it and clears
				// the field.
				if(_GridTimescaleViewsPrintComputations == null)
				{				
					Point startingPoint;
					
					// A Working timescale uses the all-project start and finish; any other type
					// uses the explicit range.
					DateTime startDate = this.PageSettings.Timescale == Velvario.Print.TimescaleType.Working ? this.PageSettings.TimescaleAllStart : this.PageSettings.TimescaleStart;
					DateTime endDate = this.PageSettings.Timescale == Velvario.Print.TimescaleType.Working ? this.PageSettings.TimescaleAllFinish : this.PageSettings.TimescaleFinish;
					
					// The printable page area, which ScreenControl.PrintStart can change through
					// the ref argument.
					Size printRectangleSize = PrintEngine.PrintEngine.GetUsefulAreaOfThePage(this.PageSettings.GetPrinterSettings().DefaultPageSettings).Size;
					ScreenControl.PrintStart(this, ref printRectangleSize);
					
					switch(PageSettings.Scaling)
					{
						case (Velvario.Print.ScalingType.Pixels):												
							// Pixels scaling always starts from the fixed point 100,100.
							startingPoint = new Point(25*4,25*4);
							_GridTimescaleViewsPrintComputations = new GridTimescaleViewsPrintComputations(this.gridControl,true,null,startDate,endDate,startingPoint,-1,-1,this.PageSettings,printRectangleSize);
							_GridTimescaleViewsPrintComputations.Compute();
							break;
						case (Velvario.Print.ScalingType.Proportional):																		
							//Por ratio
							startingPoint = new Point(this.PageSettings.AdjustTo,this.PageSettings.AdjustTo);
							_GridTimescaleViewsPrintComputations = new GridTimescaleViewsPrintComputations(this.gridControl,true,null,startDate,endDate,startingPoint,-1,-1,this.PageSettings,printRectangleSize);
							_GridTimescaleViewsPrintComputations.Compute();
							break;
						case (Velvario.Print.ScalingType.FitTo):																		
							startingPoint = new Point();
							this.Cursor = Cursors.WaitCursor;
							// Tries v from 100 down to 10 and keeps the first result whose page
							// columns and grid rows fit within FitTo width and height. For a FitTo
							// of 2 by 1, the loop stops at the first v giving at most 2 columns
							// and 1 row. Each rejected attempt is disposed, except the one at v =
							// 10, which is kept when nothing fits.
							for(int v =100; v>=10 ;v--) //Busca la mejor resolucion para la paginas
							{
								startingPoint = new Point(v,v);
								_GridTimescaleViewsPrintComputations = new GridTimescaleViewsPrintComputations(this.gridControl,true,null,startDate,endDate,startingPoint,-1,-1,this.PageSettings,printRectangleSize);
								_GridTimescaleViewsPrintComputations.Compute(true);
								if(_GridTimescaleViewsPrintComputations.NumberOfColumns <= this.PageSettings.FitTo.Width && _GridTimescaleViewsPrintComputations.NumberOfRowsWithGrid <= this.PageSettings.FitTo.Height)
									break;												
								else 								
									if(v>10)
										_GridTimescaleViewsPrintComputations.Dispose();				
							}							
							// The loop used Compute(true); the chosen result then gets a full
							// Compute.
							_GridTimescaleViewsPrintComputations.Compute();
							this.Cursor = Cursors.Default;
							break;
						// Any other scaling leaves the cache null, so the next read tries again.
						default:
									break;
					}
				}
				return _GridTimescaleViewsPrintComputations;
			}
		}
		
		#region IPrintable Members

		void IPrintable.PrintStart(Rectangle UsefullPageSize)
		{
			// Drops any earlier computations, then reads the property so they are rebuilt for the
			// current page settings.
			this.ResetPagesCounters();
			GridTimescaleViewsPrintComputations _GridTimescaleViewsPrintComputations = this.GridTimescaleViewsPrintComputations; //PrintStart - init the Grid Timescale Views			
		}

		void IPrintable.PrintEnd()
		{
			this.GridTimescaleViewsPrintComputations.Dispose();
		}
		
		public int NumberOfColumns
		{
			get{return this.GridTimescaleViewsPrintComputations.NumberOfColumns;}
		}

		public bool HasDataToPrint
		{
			// Counts every grid row, whereas HasPrintData above counts grid items.
			get{return this.gridControl.TRows.Count > 0;}
		}

		public int NumberOfRows
		{
			get{return this.GridTimescaleViewsPrintComputations.NumberOfRows;}
		}
		
		public void ResetPagesCounters()
		{
			if(this._GridTimescaleViewsPrintComputations != null)
				this._GridTimescaleViewsPrintComputations.Dispose();
			this._GridTimescaleViewsPrintComputations = null;
		}

		string IPrintable.Name
		{
			get {
					return this.gridControl.mFile.ProjectHeader.ProjectTab;
				}
		}
		
		public void PrintPage(PrintPageEventArgs e, int index)
		{
			// ScreenControl.PrintPage draws the common page parts first. A grid page then prints
			// its own row and column indexes at its zoom, and a notes page prints its lines.
			ScreenControl.PrintPage(this, ref e, this, index);
			object pageInfo = this.GridTimescaleViewsPrintComputations.PagesInfo[index];
			PageInfoGridTimescale gridPageInfo = pageInfo as PageInfoGridTimescale;
			if (gridPageInfo != null && gridPageInfo.IncludesGrid)
			{
				gridControl.Print(e.Graphics, e.MarginBounds.Location, gridPageInfo.Zoom, gridPageInfo.GridRowsIndexes, gridPageInfo.GridColumnsIndexes);
				// Runs after the grid slice is drawn, handing the page info the grid's columns.
				gridPageInfo.GridColumnsWidth(gridControl.TColumns);
			}
			PageInfoNotes notesPageInfo = pageInfo as PageInfoNotes;
			if (notesPageInfo != null)
				NotesPrintComputations.PrintPage(e, notesPageInfo.Lines, notesPageInfo.Zoom);
		}

		public bool IsPageBlank(int index)
		{
			// Reads the blank flag from the cached page info; SetPageIsBlank below sets the same
			// entry.
			return ((PageInfoBase)GridTimescaleViewsPrintComputations.PagesInfo[index]).IsBlank;
		}

		public void SetPageIsBlank(int index)
		{
			((PageInfoBase)GridTimescaleViewsPrintComputations.PagesInfo[index]).IsBlank = true;
		}

		System.Drawing.Printing.PageSettings IPrintable.PageSettings
		{
			get
			{
				// Returns the printer's default page settings rather than this screen's own
				// PageSettings object.
				return PageSettings.GetPrinterSettings().DefaultPageSettings;
			}
		}

		public int NumberOfPages
		{
			get
			{
				return this.GridTimescaleViewsPrintComputations.NumberOfPages;
			}
		}

		#endregion

		public override void GoToID(object mObject, int mID)
		{
			// Only visible rows are counted, so index is the row's visible position. On a match,
			// the row is selected and the view scrolls to leave one row above it. For example,
			// visible index 5 scrolls to 4, while index 0 stays at 0. The loop keeps going after a
			// match.
			int index = 0;
			foreach (TRow mRow in gridControl.TRows)
			{
				if (mRow.Visible)
				{
					HPV7.Mpp.Resource mResource = mRow.Tag as HPV7.Mpp.Resource;
					if (mResource.ID == mID)
					{
						gridControl.KeyControl = false;
						gridControl.SelectRow(mRow);
						this.vScrollBar.Value = System.Math.Max(this.vScrollBar.Minimum,index-1);
						gridControl.ScrollVTo(this.vScrollBar.Value);
						this.Invalidate();
					}
					index++;
				}
			}
		}

		/// <summary>
		/// The sheet has no timescale, so there is no date to scroll to.
		/// </summary>
		public override void GoToDate(DateTime mDate)
		{
		}
	}
}
