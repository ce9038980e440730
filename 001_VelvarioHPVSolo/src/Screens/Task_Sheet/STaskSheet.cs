/*
 * Hosts the task sheet, a grid control beside a vertical scroll bar, and passes the screen's
 * commands on to the grid. Fill loads the file into the grid and sizes the scroll range. User
 * scrolling, and code that sets the bar's value, both move the grid through the bar's events. Find
 * and go-to walk the grid rows and count the visible ones to place the bar. Printing goes through
 * one cached computation object: it is built on first read, discarded by ResetPagesCounters and
 * disposed by PrintEnd, so page queries must follow IPrintable.PrintStart.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;

using Velvario.HPV7.Mpp;
using Velvario.PrintEngine;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Screens.Print;

using Velvario.Print;

namespace Velvario.HPV_Solo.Screens.Task_Sheet
{
	public class STaskSheet: ScreenControl, IDisposable, IPrintable
	{
		private Panel panelScroll;
		private Panel panelGrid;
		private Panel panel;
		private VScrollBar vScrollBar;
		private Velvario.HPV_Solo.Screens.Common.GridControl gridControl;
		#region Designer Created

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;



		public STaskSheet()
		{

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			panelScroll = new Panel();
			vScrollBar = new VScrollBar();
			panel = new Panel();
			panelGrid = new Panel();
			gridControl = new Velvario.HPV_Solo.Screens.Common.GridControl();
			panelScroll.SuspendLayout();
			panelGrid.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelScroll
			// 
			panelScroll.Controls.Add(this.vScrollBar);
			panelScroll.Controls.Add(this.panel);
			panelScroll.Dock = DockStyle.Right;
			panelScroll.Location = new Point(296, 0);
			panelScroll.Name = "panelScroll";
			panelScroll.Size = new Size(16, 352);
			panelScroll.TabIndex = 0;
			// 
			// vScrollBar
			// 
			vScrollBar.Dock = DockStyle.Right;
			vScrollBar.Location = new Point(0, 0);
			vScrollBar.Name = "vScrollBar";
			vScrollBar.Size = new Size(16, 336);
			vScrollBar.TabIndex = 1;
			vScrollBar.Scroll += new ScrollEventHandler(this.vScrollBar_Scroll);
			vScrollBar.ValueChanged += new EventHandler(this.vScrollBar_ValueChanged);
			// 
			// panel
			// 
			panel.Dock = DockStyle.Bottom;
			panel.Location = new Point(0, 336);
			panel.Name = "panel";
			panel.Size = new Size(16, 16);
			panel.TabIndex = 0;
			// 
			// panelGrid
			// 
			panelGrid.BorderStyle = BorderStyle.Fixed3D;
			panelGrid.Controls.Add(this.gridControl);
			panelGrid.Dock = DockStyle.Fill;
			panelGrid.Location = new Point(0, 0);
			panelGrid.Name = "panelGrid";
			panelGrid.Size = new Size(296, 352);
			panelGrid.TabIndex = 1;
			// 
			// gridControl
			// 
			gridControl.Dock = DockStyle.Fill;
			gridControl.Highlight = -1;
			gridControl.Location = new Point(0, 0);
			gridControl.Name = "gridControl";
			gridControl.Size = new Size(292, 348);
			gridControl.TabIndex = 0;
			// 
			// STaskSheet
			// 
			this.Controls.Add(this.panelGrid);
			this.Controls.Add(this.panelScroll);
			this.Name = "STaskSheet";
			this.Size = new Size(312, 352);
			this.HighlightRowChanged += new HighlightEventHandler(this.STaskSheet_HighlightRowChanged);
			this.HighlightMousePositionChanged += new HighlightEventHandler(this.STaskSheet_HighlightMousePositionChanged);
			panelScroll.ResumeLayout(false);
			panelGrid.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		/// <summary>
		/// base.Fill runs first and the grid is initialised from View afterwards; once Filled is
		/// set, OnParentChanged may refresh columns.
		/// </summary>
		public override void Fill(Velvario.HPV7.Mpp.MPPFile mFile,string ViewName)
		{
			base.Fill(mFile,ViewName);

            Filled = true;

			gridControl.Init(mFile,View);
			// The bar returns to the top before its range is set for the new data; Maximum is nine
			// more than the item count, so 40 items give 49.
			vScrollBar.Value = 0;
			vScrollBar.Maximum = 9 + gridControl.ItemsCount;
            SetOptions();

            this.Invalidate(true);
		}

		public override void RefreshTable()
		{
			gridControl.RefreshColumns();
		}

		/// <summary>
		/// Rebuilds the grid from the application's file, limited to the given items.
		/// </summary>
		public override void SetVisibleListItemsForLowerView(ArrayList visibleItems)
		{
			gridControl.Init(Global.app.mFile,View,visibleItems);
		}

		public override ArrayList GetSelectedItems()
		{
			return gridControl.SelectedItems;
		}

		/// <summary>
		/// Scroll fires while the user drags and carries the new position, so the grid follows the
		/// thumb before the final value is set.
		/// </summary>
		private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			gridControl.ScrollVTo(e.NewValue);
			gridControl.Invalidate();
		}


		public override bool CopyToClipboard()
		{
		    return gridControl.CopyToClipboard();			
		}


		/// <summary>
		/// Clamping keeps the Value setter from throwing on out-of-range input: with Maximum 49, a
		/// request for 60 sets 49 and -3 sets the minimum. The ValueChanged handler then scrolls
		/// the grid.
		/// </summary>
		public override void ScrollVTo(int index)
		{
			index = Math.Max(vScrollBar.Minimum,index);
			index = Math.Min(vScrollBar.Maximum,index);
			vScrollBar.Value = index;
		}
		public override void AutoFilterActivate(bool Active)
		{
			gridControl.AutoFilterButtons_Activate(Active);
		}

		/// <summary>
		/// Also fires when code sets Value, as ScrollVTo, find and go-to do, so those moves reach
		/// the grid here.
		/// </summary>
		private void vScrollBar_ValueChanged(object sender, EventArgs e)
		{
			gridControl.ScrollVTo(vScrollBar.Value);
			gridControl.Invalidate();
		}

	    protected override bool HideState()
	    {
	        return gridControl.HideState();
	    }

	    public override void HideColumn()
	    {
	        gridControl.HideColumn();
	    }

	    protected override void OnParentChanged(EventArgs e)
	    {
	        // Columns are refreshed on re-parenting only once Fill has set Filled.
	        if (this.Parent != null && Filled)
	        {
                gridControl.RefreshColumns();
	        }
		
	        base.OnParentChanged(e);
	    }


        /// <summary>
        /// Every capability flag is switched on; Fill calls this after loading.
        /// </summary>
        protected override void SetOptions()
        {
            this.CanCollapse = true;
            this.CanExpand = true;
            this.CanInsert = true;
            this.CanSelectAll = true;
            this.HasSort = true;
            this.CanFind = true;
            this.CanGoTo = true;
            this.CanFilter = true;
            this.CanAutoFilter = true;
            this.CanCopy = true;
            this.CanExport = true;
            this.CanViewTaskInformation = true;
            this.CanChangeTable = true;
            this.CanPrint = true;
            this.CanViewTaskNotes = true;
            this.CanGroup = true;
        }

		public override void InsertColumn()
		{
			gridControl.InsertColumn();
		}

		private void STaskSheet_HighlightRowChanged(object sender, HighlightEventArgs e)
		{
			gridControl.Highlight = e.HighlightedRow;
		}

        public override void SelectAll()
        {
            gridControl.SelectAll(true);
        }

		public override void FindTasks_Initiate()
		{
			// The status index is a position in the full row list, hidden rows included.
			FindTasks_status.MaximumIndex = gridControl.TRows.Count - 1;

			Common.TRow focusedRow = gridControl.FocusedCell.PRow;

			if(focusedRow == null)
			{
				FindTasks_status.Index = 0;
				FindTasks_status.Direction = FindTasks_Status.EDirection.Down;
				return;
			}

			// i counts every row, visible or not, so Index becomes the focused row's list
			// position. If the focused row is not among the visible rows, Index is left unchanged.
			int i = 0;
			foreach(Common.TRow row in gridControl.TRows)
			{
				if(row.Visible)
				{
					if(row == focusedRow)
					{
						FindTasks_status.Index = i;
						break;
					}
				}

				i++;
			}
		}

		/// <summary>
		/// Down searches forward from the row after Index; Up searches backward from Index - 1. On
		/// a match the row is selected and focused, the bar scrolls so one visible row stays above
		/// it, Index moves to the match, and true is returned. With no match nothing changes and
		/// false is returned.
		/// </summary>
		public override bool FindTasks_FindNext()
		{
			if(FindTasks_status.Direction == FindTasks_Status.EDirection.Down)
			{
				int i = 0;
				int iVisible = 0;

				
				// i is the list position and iVisible the number of visible rows before this one:
				// a match at position 7 with 5 visible rows above it sets Index to 7 and the
				// scroll value to 4.
				foreach(Common.TRow row in gridControl.TRows)
				{
					if(row.Visible)
					{
						if(i > FindTasks_status.Index)
						{
							if(FindTasks_DoesThisTaskMatches((Velvario.HPV7.Mpp.Task)row.Tag))
							{
								gridControl.KeyControl = false;

								gridControl.SelectRow(row);
								gridControl.FocusedCell = (Common.TCell)row.Cells[1];
								vScrollBar.Value = Math.Max(vScrollBar.Minimum,iVisible - 1);
									
								this.Invalidate();

								FindTasks_status.Index = i;

								return true;
							}
						}

						iVisible++;
					}

					i++;
				}
			}
			else
			{ // UP
				// The start is clamped to the last row, and the loop never runs when Index is 0.
				for(int i = Math.Min(gridControl.TRows.Count - 1,FindTasks_status.Index - 1); i >= 0; i--)
				{
					Common.TRow row = gridControl.TRows[i];

					if(row.Visible)
					{						
						if(FindTasks_DoesThisTaskMatches((Velvario.HPV7.Mpp.Task)row.Tag))
						{
							// The row at the old Index is deselected by hand before the match is
							// selected.
							gridControl.TRows[FindTasks_status.Index].Selected = false;
							row.Selected = true;

							gridControl.FocusedCell = (Common.TCell)row.Cells[1];
							// The list position is converted to a visible-row position, the unit
							// the bar counts in, before scrolling.
							vScrollBar.Value = Math.Max(vScrollBar.Minimum,gridControl.GetRowVisibleIndex(i) - 1);
									
							this.Invalidate();

							FindTasks_status.Index = i;

							return true;
						}
					}
				}
			}

			return false;
		}

        public override void ExpandAll()
        {
            this.gridControl.ExpandAll();
        }

        public override void CollapseAll()
        {
            this.gridControl.CollapseAll();
        }

        public override void ExpandSelected()
        {
            this.gridControl.ExpandSelected();
        }

        public override void CollapseSelected()
        {
            this.gridControl.CollapseSelected();
        }

        public override void ShowLevel(int level)
        {
            this.gridControl.ShowLevel(level);
        }

        public override void DefaultExpand()
        {
            this.gridControl.DefaultExpand();
        }

		public override void ApplyOptions()
		{
			gridControl.ApplyOptions();
		}

        /// <summary>
        /// Writes the grid's text form to a file the user chooses; any exception along the way is
        /// shown in a message box instead of propagating.
        /// </summary>
        public override void ExportToCSV()
        {
			try
			{
                if (this.gridControl != null)
                {
                    SaveFileDialog mOpenFileDialog = new SaveFileDialog();

                    mOpenFileDialog.AddExtension = true;
                    mOpenFileDialog.DefaultExt = ".csv";

                    mOpenFileDialog.Filter = "Comma Separated Value Files (*.csv)|*.csv";

                    if (mOpenFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string data = this.gridControl.ToString();
                        FileInfo info = new FileInfo(mOpenFileDialog.FileName);

                        // only if we need to overwrite a file which alredy exists
                        if (info.Exists)
                            info.Delete();

                        // CreateNew throws if the file exists, which is why an existing file is
                        // deleted first.
                        FileStream mWriter = new FileStream(info.FullName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite);
                        StreamWriter mStreamWriter = new StreamWriter(mWriter);
                        mStreamWriter.Write(data);
                        // Closing the writer flushes it and closes the underlying file stream.
                        mStreamWriter.Close();

                        MessageBox.Show(Global.lang.ValueForKey("kCSVExportComplete"),Global.lang.ValueForKey("kCSVExportCompleteTitle"),MessageBoxButtons.OK,MessageBoxIcon.Information);                       
                    }
                }
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
        }

		/// <summary>
		/// Opens the information dialog only when a cell is focused and its row carries a non-null
		/// task; the dialog is modal and is disposed after it closes.
		/// </summary>
		public override void TaskInformation()
		{
			if(this.gridControl.FocusedCell != null)
			{
                if (this.gridControl.FocusedCell.PRow.Tag != null)
                {
				    Velvario.HPV7.Mpp.Task t = (Velvario.HPV7.Mpp.Task)gridControl.FocusedCell.PRow.Tag;

					if(!t.IsNull)
					{
						TaskInfo form = new TaskInfo(t);

						form.ShowDialog();
						form.Dispose();
					}
                }
			}
		}

		public override bool HasPrintData()
		{
			return (gridControl.ItemsCount > 0);
		}

		#region IPrintable Members

		/// <summary>
		/// The grid prepares its print data first; the screen then takes that data over.
		/// </summary>
		public override void PrintStart(object sender, PrintEventArgs e)
		{
			gridControl.PrintStart(sender, e, this);

			PrintData = gridControl.PrintData;
		}

		public override void Print(object sender, PrintPageEventArgs e)
		{
			gridControl.Print(sender, e);
		}

		public override void PrintEnd(object sender, PrintEventArgs e)
		{
			gridControl.PrintEnd(sender, e);
		}
		#endregion


        public override void TaskNotes()
        {
            if (this.gridControl.FocusedCell != null)
            {
                if (this.gridControl.FocusedCell.PRow.Tag != null)
                {
                    Velvario.HPV7.Mpp.Task t = (Velvario.HPV7.Mpp.Task)gridControl.FocusedCell.PRow.Tag;

                    if (!t.IsNull)
                    {
                        TaskInfo form = new TaskInfo(t,TaskInfoEnum.Notes);

                        form.ShowDialog();
                        form.Dispose();
                    }
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the grid, then the control itself through the base Dispose.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this.gridControl != null)
            {
                this.gridControl.Dispose();
            }

            base.Dispose();
        }

        #endregion

        private void STaskSheet_HighlightMousePositionChanged(object sender, HighlightEventArgs e)
        {
            this.gridControl.HighlightEventHandler(sender,e);

        }

        /// <summary>
        /// After activation the default expansion is applied and the grid takes keyboard focus.
        /// </summary>
        public override void ActionsAfterActivated()
        {
            base.ActionsAfterActivated();
            this.DefaultExpand();
            this.gridControl.Focus();
        }


        /// <summary>
        /// Cached print computation; null until the property below builds it, and set back to null
        /// by ResetPagesCounters.
        /// </summary>
        Velvario.HPV_Solo.Screens.Print.GridTimescaleViewsPrintComputations _GridTimescaleViewsPrintComputations = null;

        public Velvario.HPV_Solo.Screens.Print.GridTimescaleViewsPrintComputations GridTimescaleViewsPrintComputations
        {
           
            // Built once and then reused. The date range is the whole project or the chosen start
            // and finish, and ScreenControl.PrintStart adjusts the page area before use.
            get
            {
                if (_GridTimescaleViewsPrintComputations == null)
                {
                  
                    Point grid_scaling = new Point();
                    DateTime startt = PageSettings.Timescale == TimescaleType.FullProject ? PageSettings.TimescaleAllStart : PageSettings.TimescaleStart;
                    DateTime endd = PageSettings.Timescale == TimescaleType.FullProject ? PageSettings.TimescaleAllFinish : PageSettings.TimescaleFinish;
                    //Printer 
                    Size printable_area = Velvario.PrintEngine.PrintEngine.GetUsefulAreaOfThePage(PageSettings.GetPrinterSettings().DefaultPageSettings).Size;

                    ScreenControl.PrintStart(this, ref printable_area);

                    // For a scaling type not listed here nothing is built and null is returned, so
                    // the next read tries again.
                    switch (PageSettings.Scaling)
                    {
                        // Percentage-pages scaling computes at plain 100 percent in both
                        // directions.
                        case ScalingType.AdjustTo_PercentagePages:
                            // N.B. basic scaling of grid is computed from width; here we want to use height of page because tasks are rows
                            grid_scaling = new Point(100,100);
                            this._GridTimescaleViewsPrintComputations = new Velvario.HPV_Solo.Screens.Print.GridTimescaleViewsPrintComputations(this.gridControl, true, null, startt, endd, grid_scaling, -1, -1, PageSettings, printable_area);
                            this._GridTimescaleViewsPrintComputations.Compute();
                            break;

                        // Uses the chosen AdjustTo percentage for both axes, so 75 gives a zoom of
                        // 75 by 75.
                        case ScalingType.AdjustTo:
                            // N.B. basic scaling of grid is computed from width; here we want to use height of page because tasks are rows
                            grid_scaling = new Point(PageSettings.AdjustTo, PageSettings.AdjustTo);
                            this._GridTimescaleViewsPrintComputations = new Velvario.HPV_Solo.Screens.Print.GridTimescaleViewsPrintComputations(this.gridControl, true, null, startt, endd, grid_scaling, -1, -1, PageSettings, printable_area);
                            this._GridTimescaleViewsPrintComputations.Compute();
                            break;

                        case ScalingType.FitTo:
                            this.Cursor = Cursors.WaitCursor;
                                                        
                            // Tries zooms from 100 down to 10 and keeps the first whose layout
                            // fits within FitTo pages across and down. With FitTo 1 by 2, a layout
                            // three pages wide at 100 is rejected and smaller zooms are tried.
                            // Each failed attempt is disposed except the one at 10, which is kept
                            // even if it does not fit.
                            for (int i = 100; i >= 10; i--)
                            {
                                grid_scaling = new Point(i, i);
                                this._GridTimescaleViewsPrintComputations = new Velvario.HPV_Solo.Screens.Print.GridTimescaleViewsPrintComputations(this.gridControl, true, null, startt, endd, grid_scaling, -1, -1, PageSettings, printable_area);
                                this._GridTimescaleViewsPrintComputations.Compute(true);
                                if (this._GridTimescaleViewsPrintComputations.NumberOfColumns <= PageSettings.FitTo.Width && this._GridTimescaleViewsPrintComputations.NumberOfRowsWithGrid <= PageSettings.FitTo.Height)
                                    break;
                                else
                                    if (i > 10)
                                        _GridTimescaleViewsPrintComputations.Dispose();
                            }

                            // The chosen layout then gets a Compute() call without the argument
                            // used during the search.
                            this._GridTimescaleViewsPrintComputations.Compute();


                            this.Cursor = Cursors.Default;

                            break;
                        default:
                            break;
                    }
                }

                return this._GridTimescaleViewsPrintComputations;
            }
        }
        


        /// <summary>
        /// Drops any cached computation and reads the property, so a fresh one is built for this
        /// print run.
        /// </summary>
        void IPrintable.PrintStart(System.Drawing.Rectangle UsefullPageSize)
        {
            this.ResetPagesCounters();
            GridTimescaleViewsPrintComputations _gridtimescaleviewsprintcomputations = this.GridTimescaleViewsPrintComputations;
        }
        void IPrintable.PrintEnd() 
        {
            // Disposes the computation but keeps the reference; only ResetPagesCounters clears it.
            GridTimescaleViewsPrintComputations.Dispose();
        }

        /// <summary>
        /// This and the other page counts read the property, so they build the computation if none
        /// is cached.
        /// </summary>
        public int NumberOfColumns
        {
            get
            {
                return this.GridTimescaleViewsPrintComputations.NumberOfColumns;
            }
        }
        
        public bool HasDataToPrint
        {
            get {
                // Counts all grid rows, hidden ones included, whereas HasPrintData uses the item
                // count.
                return (this.gridControl.TRows.Count > 0);
            }
        }
        
        public int NumberOfRows
        {
            get
            {
                return this.GridTimescaleViewsPrintComputations.NumberOfRows;
            }
        }

        public void ResetPagesCounters() {
            if (_GridTimescaleViewsPrintComputations != null)
                _GridTimescaleViewsPrintComputations.Dispose();

            _GridTimescaleViewsPrintComputations = null;
        }
        string IPrintable.Name
        { 
            get
            { 
                return this.gridControl.mFile.ProjectHeader.ProjectTab; 
            } 
        }

        /// <summary>
        /// The shared page printing runs first, then the page entry at index decides the content. A
        /// grid page prints its row and column subsets at its zoom from the margin origin, then
        /// receives the grid's columns for their widths. A notes page prints its lines.
        /// </summary>
        public void PrintPage(PrintPageEventArgs e, int index)
        {
            PrintPage(this, ref e, this, index);

            object info = GridTimescaleViewsPrintComputations.PagesInfo[index];

            if (info is Velvario.HPV_Solo.Screens.Print.PageInfoGridTimescale)
            {
                PageInfoGridTimescale pi = (PageInfoGridTimescale)info;

                if (pi.IncludesGrid)
                {
                    this.gridControl.Print(e.Graphics, e.MarginBounds.Location,pi.Zoom, pi.GridRowsIndexes, pi.GridColumnsIndexes);
					pi.GridColumnsWidth(gridControl.TColumns);
                }
            }

            if (info is Velvario.HPV_Solo.Screens.Print.PageInfoNotes)
            {
                PageInfoNotes pinote = (PageInfoNotes)info;
                NotesPrintComputations.PrintPage(e, pinote.Lines, pinote.Zoom);
            }
        }

        /// <summary>
        /// Index is a position in PagesInfo; each entry is read as its common base type.
        /// </summary>
        public bool IsPageBlank(int index)
        {
            return ((PageInfoBase)GridTimescaleViewsPrintComputations.PagesInfo[index]).IsBlank;
        }

        public void SetPageIsBlank(int index)
        {
            ((PageInfoBase)GridTimescaleViewsPrintComputations.PagesInfo[index]).IsBlank = true;
        }
        PageSettings IPrintable.PageSettings { get { return PageSettings.GetPrinterSettings().DefaultPageSettings; } }
        public int NumberOfPages { get { return GridTimescaleViewsPrintComputations.NumberOfPages; } }
        /// <summary>
        /// The counter counts only visible rows, the scroll bar's unit. The loop does not stop at a
        /// match, so each visible row with this ID is selected in turn and the last one decides the
        /// scroll position.
        /// </summary>
        public override void GoToID(object mObject, int mID)
        {
            int i = 0;
            foreach (Common.TRow row in gridControl.TRows)
            {
                if (row.Visible)
                {
                    Velvario.HPV7.Mpp.Task t = (row.Tag as Velvario.HPV7.Mpp.Task);
                    if (t.ID == mID)
                    {
                        gridControl.KeyControl = false;

                        gridControl.SelectRow(row);
                        vScrollBar.Value = Math.Max(vScrollBar.Minimum,i - 1);

                        this.Invalidate();
                    }

                    i++;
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
