/*
 * Hosts a task grid on the left and a Gantt chart on the right, split by a movable splitter and
 * scrolled together by one vertical scrollbar. Fill and FillControlsAgain initialise both panes
 * from the same file and view. Collapse, expand, row-height and highlight events from the grid are
 * forwarded to the chart so bars stay on their rows. Printing takes one of two paths. The
 * PrintDocument handlers run a page-by-page stage machine: grid rows, then the chart beside them,
 * then legend, notes and blank filler pages. The IPrintable members instead draw indexed pages
 * from a lazily built print layout.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Screens;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Forms;
using Timer = System.Windows.Forms.Timer;
using Velvario.HPV_Solo.Utils;
using Velvario.HPV_Solo.Screens.Print;
using Velvario.PrintEngine;
using Velvario.Print;

namespace Velvario.HPV_Solo.Screens.Gantt_Chart
{
	/// <summary>
	/// Summary description for GanttChartScreen. 
	/// </summary>
	public class SGanttChart : ScreenControl, IDisposable, IPrintable
	{
		/// <summary>
		/// panelScroll holds the shared vertical scrollbar at the right edge, panelGrid is docked
		/// left and its width is what the splitter moves, and panelGantt fills the remaining space.
		/// </summary>
		private System.Windows.Forms.Panel panelScroll, panelGrid, panelGantt;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.VScrollBar vScrollBar;
		public GridControl gridControl;
		public GanttControl ganttControl;
		private Splitter splitter;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Task list the screen currently shows: View.AllTasks after Fill, or the subset handed in
		/// for the lower view; PrintStart cancels on an empty list and the mouse highlight mapping
		/// uses its count.
		/// </summary>
		private ArrayList AllTasks;
		/// <summary>
		/// Re-entry guard for splitter_SplitterMoved, cleared while that handler assigns
		/// SplitPosition itself; as a bool it starts false, so no clamping happens until
		/// ActionsAfterActivated sets it true.
		/// </summary>
		public bool splitter_SplitterMovedAllowed;
		/// <summary>
		/// Starts true; while false, scrollbar value changes no longer scroll the grid or the
		/// chart.
		/// </summary>
		private bool vScrollBar_ValueChangedAllowed = true;

		/// <summary>
		/// Wires the grid's per-row height changes to the chart and links the chart to the grid
		/// before SetOptions publishes this screen's capabilities.
		/// </summary>
		public SGanttChart()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Setup
			this.gridControl.NumberOfRowsForRowChanged += new GridControl.DelegateNumberOfRowsForRowChanged(gridControl_NumberOfRowsForRowChanged);
			this.gridControl.Focus();
			// Gives the chart a reference to the grid it is drawn alongside.
			this.ganttControl.linkedGrid=this.gridControl;
			
			// Setup Options
			SetOptions();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; the explicit IDisposable.Dispose
			// further down disposes the grid and chart controls.
			if( disposing )
			{
				if(components != null)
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
			this.panelScroll = new System.Windows.Forms.Panel();
			this.vScrollBar = new System.Windows.Forms.VScrollBar();
			this.panel = new System.Windows.Forms.Panel();
			this.panelGrid = new System.Windows.Forms.Panel();
			this.gridControl = new Velvario.HPV_Solo.Screens.Common.GridControl();
			this.splitter = new System.Windows.Forms.Splitter();
			this.panelGantt = new System.Windows.Forms.Panel();
			this.ganttControl = new Velvario.HPV_Solo.Screens.Gantt_Chart.GanttControl(this);
			this.panelScroll.SuspendLayout();
			this.panelGrid.SuspendLayout();
			this.panelGantt.SuspendLayout();
			this.SuspendLayout();

			// panelScroll
			this.panelScroll.Controls.Add(this.vScrollBar);
			this.panelScroll.Controls.Add(this.panel);
			this.panelScroll.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelScroll.Location = new System.Drawing.Point(680, 0);
			this.panelScroll.Name = "panelScroll";
			this.panelScroll.Size = new System.Drawing.Size(16, 352);
			this.panelScroll.TabIndex = 0;

			// vScrollBar
			this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.vScrollBar.Location = new System.Drawing.Point(0, 0);
			this.vScrollBar.Name = "vScrollBar";
			this.vScrollBar.Size = new System.Drawing.Size(16, 336);
			this.vScrollBar.TabIndex = 1;
 			this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
			this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);

			// panel
			this.panel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel.Location = new System.Drawing.Point(0, 336);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(16, 16);
			this.panel.TabIndex = 0;

			// panelGrid
			this.panelGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelGrid.Controls.Add(this.gridControl);
			this.panelGrid.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelGrid.Location = new System.Drawing.Point(0, 0);
			this.panelGrid.Name = "panelGrid";
			this.panelGrid.Size = new System.Drawing.Size(604, 352);
			this.panelGrid.TabIndex = 1;

			// gridControl
			this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl.Highlight = -1;
			this.gridControl.Location = new System.Drawing.Point(0, 0);
			this.gridControl.Name = "gridControl";
			this.gridControl.Size = new System.Drawing.Size(600, 348);
			this.gridControl.TabIndex = 0;
			this.gridControl.AfterCollapse +=new GridControl.RowAfterCollapseDelegate(this.gridControl_AfterCollapse);
			this.gridControl.AfterExpand +=new GridControl.RowAfterExpandDelegate(this.gridControl_AfterExpand);

			// splitter
			this.splitter.Location = new System.Drawing.Point(604, 0);
			this.splitter.MinExtra = 0;
			this.splitter.MinSize = 0;
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(4, 352);
			this.splitter.TabIndex = 2;
			this.splitter.TabStop = false;
			this.splitter.DoubleClick += new System.EventHandler(this.splitter_DoubleClick);
			this.splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter_SplitterMoved);

			// panelGantt
			this.panelGantt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelGantt.Controls.Add(this.ganttControl);
			this.panelGantt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelGantt.Location = new System.Drawing.Point(608, 0);
			this.panelGantt.Name = "panelGantt";
			this.panelGantt.Size = new System.Drawing.Size(72, 352);
			this.panelGantt.TabIndex = 3;

			// ganttControl
			this.ganttControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ganttControl.File = null;
			this.ganttControl.Highlight = -1;
			this.ganttControl.Location = new System.Drawing.Point(0, 0);
			this.ganttControl.Name = "ganttControl";
			this.ganttControl.Size = new System.Drawing.Size(68, 348);
			this.ganttControl.TabIndex = 0;

			// SGanttChart
			this.Controls.Add(this.panelGantt);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.panelGrid);
			this.Controls.Add(this.panelScroll);
			this.Name = "SGanttChart";
			this.Size = new System.Drawing.Size(696, 352);
			this.HighlightRowChanged += new ScreenControl.HighlightEventHandler(this.SGanttChart_HighlightRowChanged);
			this.HighlightMousePositionChanged += new ScreenControl.HighlightEventHandler(this.SGanttChart_HighlightMousePositionChanged);
			this.Resize += new System.EventHandler(this.SGanttChart_Resize);

			this.panelScroll.ResumeLayout(false);
			this.panelGrid.ResumeLayout(false);
			this.panelGantt.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region ScreenControl Abstract Functions 
		/// <summary>
		/// These timescale members all forward to the chart's horizontal scrollbar or its scroll
		/// methods; the grid plays no part in them.
		/// </summary>
		public override void HideTimescaleScrollBar()
		{
			ganttControl.hScrollBar.Hide(); 
		}

		public override void UnhideTimescaleScrollBar()
		{
			ganttControl.hScrollBar.Show(); 
		}

		public override int GetTimescaleScrollBarValue()
		{
			return ganttControl.hScrollBar.Value; 
		}

		public override void ScrollTimescaleLeft() 
		{
			ganttControl.ScrollLeft(); 
		}

		public override void ScrollTimescaleRight()
		{
			ganttControl.ScrollRight(); 
		}

		public override void ScrollTimescaleTo(int index)
		{
			ganttControl.ScrollHTo(index); 
		}

		public override void SetScrollBarMaximumValue(int maxValue)
		{
			ganttControl.hScrollBar.Maximum = maxValue; 
		}

		public override int GetScrollBarMaximumValue()
		{
			return ganttControl.hScrollBar.Maximum; 
		}

		/// <summary>
		/// SetHorizontal recomputes the chart's horizontal range, so the thumb position is saved
		/// first and put back afterwards to keep the user's place.
		/// </summary>
		public override void ResetScrollBarMaximumValueToDefault()
		{
			int hValue=ganttControl.hScrollBar.Value;
			this.ganttControl.SetHorizontal();
			this.ganttControl.hScrollBar.Value=hValue;
		}

		/// <summary>
		/// Seeds the search state: with no focused cell it starts at row 0 searching down,
		/// otherwise it records the focused row's position. The counter advances for every row,
		/// visible or not, so Index ends up as the position in TRows, the same real index
		/// FindTasks_FindNext compares against. With a focused row, Direction is left as it was.
		/// </summary>
		public override void FindTasks_Initiate()
		{
			// Last valid row index; with an empty grid this is -1.
			this.FindTasks_status.MaximumIndex=this.gridControl.TRows.Count-1;
			TRow currentTRow=this.gridControl.FocusedCell!=null ? this.gridControl.FocusedCell.PRow : null;
			if(currentTRow==null)
			{
				this.FindTasks_status.Index = 0;
				this.FindTasks_status.Direction=FindTasks_Status.EDirection.Down;
			}
			else
			{
				int visibleRowIndex = 0;
				foreach(TRow tRow in this.gridControl.TRows)
				{
					if(tRow.Visible && (object)tRow==(object)currentTRow)
					{
						this.FindTasks_status.Index = visibleRowIndex;
						break;
					}
					visibleRowIndex++;
				}
			}
		}
		/// <summary>
		/// Searches from the stored Index in the current direction for the next visible row whose
		/// task matches, then selects and focuses it, scrolls it to one row below the top and
		/// stores its real index. Returns false when no further match exists, leaving Index
		/// unchanged.
		/// </summary>
		public override bool FindTasks_FindNext()
		{
			if(this.FindTasks_status.Direction==FindTasks_Status.EDirection.Down)
			{
				// trealindex counts every row and decides where the search resumes; tvisibleindex
				// counts only visible rows and becomes the scroll position. Example: Index 1 with
				// row 2 hidden: row 3 is the first candidate, at visible index 2, so the scrollbar
				// goes to 1.
				int trealindex=0;
				int tvisibleindex=0;
				foreach(TRow trow in this.gridControl.TRows)
				{
					if(trow.Visible)
					{
						if(trealindex>this.FindTasks_status.Index)
						{
							Task task = (Task)trow.Tag;
							if(this.FindTasks_DoesThisTaskMatches(task))
							{
								this.gridControl.KeyControl=false;
								this.gridControl.SelectRow(trow);
								this.gridControl.FocusedCell=(TCell)trow.Cells[1];
								// Subtracting one keeps one row of context above the match;
								// Math.Max stops the value going below the scrollbar minimum when
								// the match is the first visible row.
								this.vScrollBar.Value=Math.Max(this.vScrollBar.Minimum,tvisibleindex-1);
								this.Invalidate();
								this.FindTasks_status.Index=trealindex;
								return true;
							}
						}
						tvisibleindex++;
					}
					trealindex++;
				}
			}
			else
			{
				// The upward search starts just above the stored Index, clamped to the last row,
				// and walks real indexes down to 0. It deselects the previously found row instead
				// of calling SelectRow, and converts the real index to a scroll position through
				// GetRowVisibleIndex.
				for(int trealindex=Math.Min(this.gridControl.TRows.Count-1,this.FindTasks_status.Index-1);trealindex>=0;trealindex--)
				{
					TRow trow = this.gridControl.TRows[trealindex];
					if(trow.Visible)
					{
						Task task = (Task)trow.Tag;
						if( this.FindTasks_DoesThisTaskMatches(task))
						{
							this.gridControl.TRows[this.FindTasks_status.Index].Selected=false;
							trow.Selected=true;
							this.gridControl.FocusedCell=(TCell)trow.Cells[1];
							this.vScrollBar.Value=Math.Max(this.vScrollBar.Minimum,this.gridControl.GetRowVisibleIndex(trealindex)-1);
							this.Invalidate();
							this.FindTasks_status.Index=trealindex;
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Turns the splitter clamp on and runs it once, so the split fits the current width; then
		/// applies the default outline expansion and gives the grid focus.
		/// </summary>
		public override void ActionsAfterActivated()
		{
			base.ActionsAfterActivated();
			this.splitter_SplitterMovedAllowed=true;
			this.splitter_SplitterMoved(this.splitter,null);
			this.DefaultExpand();
			this.gridControl.Focus();
		}

		/// <summary>
		/// Rebuilds both panes from the given subset of items instead of the whole view, using the
		/// application's open file. AllTasks follows the subset, so highlight mapping and the print
		/// check use it too.
		/// </summary>
		public override void SetVisibleListItemsForLowerView(ArrayList visibleItems)
		{
			AllTasks = visibleItems;
			gridControl.Init(Global.app.mFile, View, visibleItems);
			ganttControl.Init(Global.app.mFile, View, visibleItems);
			gridControl.Invalidate();
			ganttControl.Invalidate(true);
		}

		public override ArrayList GetSelectedItems()
		{
			return gridControl.SelectedItems;
		}

		public override void Fill(MPPFile mFile, string ViewName)
		{
			// Base filling
			base.Fill(mFile, ViewName);

			// Filled is read before being set, so the saved splitter width from the view is
			// applied only on the first fill; later fills keep the width the user dragged to.
			bool wasFilled = Filled;
			Filled = true;

			// Adds all tasks
			AllTasks = View.AllTasks;

			// Fills
			ganttControl.Init(mFile, View);
			gridControl.Init(mFile, View);

			// Slider horizontal position
			if(!wasFilled)
			{
				// View.Split is taken as the grid width in pixels, and panelGrid's width is where
				// the splitter sits.
				panelGrid.Size = new Size(View.Split,panelGrid.Size.Height);
			}			
			
			// Scroll
			vScrollBar.Value = 0;
			// With LargeChange left at its default of 10, the highest value the thumb can reach is
			// Maximum-9, which equals ItemsCount; with 40 items the maximum is 49 and the top row
			// can go to 40.
			vScrollBar.Maximum = 9 + gridControl.ItemsCount;

			// Options
			SetOptions();
			this.Invalidate(true);
		}
		/// <summary>
		/// Re-inits both panes from the file and view they already hold, re-applies default
		/// expansion and keeps the horizontal position. The vertical maximum only ever grows here:
		/// it becomes the larger of its old value and the row count.
		/// </summary>
		public override void FillControlsAgain()
		{			
			base.FillControlsAgain();			
			//Estas alterações foram necessárias para fazer o fill again com precisão, sem ter que retirar as linhas todas na main.
			//(estranho problema da vista Data Sheet se não for tela cheia)
			int hValue=this.ganttControl.hScrollBar.Value;
			this.ganttControl.Init(this.gridControl.mFile,this.View);
			this.gridControl.Init(this.gridControl.mFile,this.View);			
			this.DefaultExpand();
			// Init resets the chart's horizontal scrollbar, so the value saved above is put back
			// afterwards.
			this.ganttControl.hScrollBar.Value=hValue;			
			this.vScrollBar.Maximum=Math.Max(this.vScrollBar.Maximum,this.gridControl.TRows.Count);			
			// ScrollVTo clamps the current value into the new range; a changed value reaches both
			// panes through vScrollBar_ValueChanged.
			this.ScrollVTo(this.vScrollBar.Value);			
			this.Invalidate(true);
		}

		/// <summary>
		/// Sets the base ScreenControl capability flags; the constructor and Fill both call it, so
		/// the flags are applied again after every fill.
		/// </summary>
		protected override void SetOptions()
		{
			CanCollapse = true;
			CanExpand = true;
			HasTimescale = true;
			HasZoom = true;
			CanInsert = true;
			CanSelectAll = true;
			CanFind = true;
			CanGoTo = true;
			CanFilter = true;
			CanAutoFilter = true;
			CanProgressLines = true;
			HasSort = true;
			CanCopy = true;
			CanExport = true;
			CanViewTaskInformation = true;
			CanChangeTable = true;
			CanPrint = true;
			CanGoToTask = true;
			CanViewTaskNotes = true;
		    HasLayout = true;
		    HasGridlines = true;
            CanGroup = true;
            CanFillControlsAgain = true;
		    HasSplitter = true;
		}

		/// <summary>
		/// Opens the timescale dialog on tab index 2.
		/// </summary>
		public override void ShowTimescale()
		{
			ShowTimescale(2);
		}
		/// <summary>The timescale dialog on the given tab; on OK the chart and the table are redrawn.</summary>
		public void ShowTimescale(byte mTabToStart)
		{
			DialogResult answer = ganttControl.ShowTimescale(mTabToStart);
			if(answer==DialogResult.OK)
			{
				this.ganttControl.RedrawWindowToAccommodateTimescaleChanges();
				this.gridControl.RedrawWindowToAccommodateTimescaleChanges();
				this.ganttControl.Screen.SetLowerTimescale(true);
			}
		}
		public override void ShowPogressLine()
		{
			ganttControl.ShowProgressLines();
		}
		public override void ShowLayout()
		{
			ganttControl.ShowLayout();
		}
		public override void ShowGridlines()
		{
			ganttControl.ShowGridlines();
		}
		public override void ShowZoom() 
		{
			ganttControl.Zoom(gridControl.SelectedItems);
		}
		protected override bool ZoomInState()
		{
			return ganttControl.ZoomInState();
		}
		protected override bool ZoomOutState()
		{
			return ganttControl.ZoomOutState();
		}
		/// <summary>
		/// ZoomIndex is reset to -1 after a manual zoom in or out; splitter moves reset it too.
		/// </summary>
		public override void ZoomIn() 
		{
			ganttControl.ZoomIn();
			SetLowerTimescale(true);
			ZoomIndex=-1;
		}
		public override void ZoomOut() 
		{
			ganttControl.ZoomOut(); 
			SetLowerTimescale(true);
			ZoomIndex=-1;
		}
		/// <summary>
		/// Called by the other view of a split window. The assignment is skipped when the position
		/// already matches, so two views mirroring each other settle instead of echoing the same
		/// value back.
		/// </summary>
		public override void UpdateSplitterPosition(int newSplitPosition) 
		{
			if(this.splitter.SplitPosition != newSplitPosition)
				this.splitter.SplitPosition=newSplitPosition;
		}
		public override int GetSplitPosition() 
		{
			return this.splitter.SplitPosition;
		}

		public override void RefreshTable()
		{
			gridControl.RefreshColumns();
		}

		/// <summary>
		/// The grid reports the first row index and how many rows changed; the chart collapses or
		/// expands the same span so bars stay beside their rows.
		/// </summary>
		private void gridControl_AfterCollapse(int Index, int Count)
		{			
			ganttControl.Collapse(Index, Count);
		}

		private void gridControl_AfterExpand(int Index, int Count)
		{			
			ganttControl.Expand(Index, Count);
		}

		/// <summary>
		/// Pushes the pending scroll value into Value while the thumb moves, so ValueChanged
		/// scrolls both panes; before the first Fill the scrollbar is ignored.
		/// </summary>
		private void vScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			if(this.Filled)
				vScrollBar.Value = e.NewValue;
		}

		/// <summary>
		/// Clamps to the scrollbar range; with Minimum 0 and Maximum 49, a request for 60 becomes
		/// 49 and -3 becomes 0.
		/// </summary>
		public override void ScrollVTo(int index)
		{
			index = Math.Max(this.vScrollBar.Minimum,index);
			index = Math.Min(this.vScrollBar.Maximum,index);
			if(this.Filled)
				this.vScrollBar.Value = index;
		}
		public override void AutoFilterActivate(bool Active)
		{
			gridControl.AutoFilterButtons_Activate(Active);
		}
		/// <summary>
		/// Vertical scrolling reaches the panes here, and both receive the same index so their rows
		/// stay aligned.
		/// </summary>
		private void vScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			if(this.Filled && this.vScrollBar_ValueChangedAllowed)
			{
				gridControl.ScrollVTo(vScrollBar.Value);
				ganttControl.ScrollVTo(vScrollBar.Value);
			}
		}
		public override bool CopyToClipboard()
		{
			return gridControl.CopyToClipboard();
		}

		/// <summary>
		/// Empties both panes by initialising them with no file or view, and sets the grid pane
		/// back to 606 pixels wide.
		/// </summary>
		public override void Close()
		{
			this.gridControl.Init(null,null);
			this.ganttControl.Init(null,null);
			this.panelGrid.Size = new Size(606,this.panelGrid.Size.Height);
			this.gridControl.Invalidate();
			this.ganttControl.Invalidate();
		}

		protected override bool HideState()
		{
			return gridControl.HideState();
		}

		public override void HideColumn()
		{
			gridControl.HideColumn();
		}

		/// <summary>
		/// Re-parenting a filled screen refreshes the grid columns; an unfilled screen, or one
		/// being removed (Parent null), skips that step.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			if(this.Parent!=null && this.Filled) 
			{
				this.gridControl.RefreshColumns();
			}
			base.OnParentChanged (e);
		}

		/// <summary>
		/// The grid takes the real row index as it is, while the chart gets the row's visible
		/// index, the position counted over visible rows only.
		/// </summary>
		private void SGanttChart_HighlightRowChanged(object sender, HighlightEventArgs e)
		{
			gridControl.Highlight=e.HighlightedRow;
			ganttControl.Highlight=gridControl.GetRowVisibleIndex(e.HighlightedRow);
		}

		public override void InsertColumn()
		{
			gridControl.InsertColumn();
		}

		/// <summary>
		/// Snaps the splitter to a column boundary. Starting from the first column's width, it adds
		/// columns from the grid's first scrolled-in column (hScrollBar.Value+1) until the sum
		/// reaches the current split, then adds 5. Example: split 250, column 0 at 40 and next
		/// columns 100 and 120: 40, 140, 260 stops, so the split becomes 265.
		/// </summary>
		private void splitter_DoubleClick(object sender, System.EventArgs e)
		{
			if(this.gridControl!=null && this.gridControl.TColumns!=null && this.gridControl.TColumns.Count>0)//when closing the file, my case =0.
			{
				int tempSplitPosition = this.gridControl.TColumns[0].Width;
				for(int i=gridControl.hScrollBar.Value+1;i<gridControl.TColumns.Count && tempSplitPosition<splitter.SplitPosition;i++)
				{
					tempSplitPosition += this.gridControl.TColumns[i].Width;
				}
				this.splitter.SplitPosition = tempSplitPosition+5;
			}
		}

		/// <summary>
		/// Clamps the split between the first column's width and 30 pixels short of the control
		/// width, mirrors the result to the other pane of a split window, and resets ZoomIndex.
		/// Each clamp clears the allowed flag while it assigns SplitPosition, so the handler's own
		/// re-entry does nothing. Example: width 700 with split 690 gives 670; split 20 with a
		/// 40-pixel first column gives 40.
		/// </summary>
		private void splitter_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			// Width-30 must be positive, so a very narrow control is never forced to a zero or
			// negative split.
			if(this.Filled && this.Width-30>0 && this.splitter.SplitPosition>this.Width-30 && this.splitter_SplitterMovedAllowed)
			{
				this.splitter_SplitterMovedAllowed=false;
				this.splitter.SplitPosition=this.Width-30;
				this.splitter_SplitterMovedAllowed=true;
			}
			// The lower bound applies only when there is at least one column and the control is
			// wider than it; it keeps the first column's full width inside the grid pane.
			if(this.Filled && this.gridControl.TColumns.Count>0 && this.Width>this.gridControl.TColumns[0].Width && 
			   this.splitter.SplitPosition<this.gridControl.TColumns[0].Width && this.splitter_SplitterMovedAllowed)
			{
				this.splitter_SplitterMovedAllowed=false;
				this.splitter.SplitPosition=this.gridControl.TColumns[0].Width;
				this.splitter_SplitterMovedAllowed=true;
			}
			// Mirroring happens only when the window is split and the other view has a splitter;
			// the other view's UpdateSplitterPosition ignores a value it already has.
			if(this==Global.app.upperView && Global.app.IsWindowSplit && Global.app.lowerView.HasSplitter)
			{
				Global.app.lowerView.UpdateSplitterPosition(this.splitter.SplitPosition);
			}

			if(this==Global.app.lowerView && Global.app.IsWindowSplit && Global.app.upperView.HasSplitter)
			{
				Global.app.upperView.UpdateSplitterPosition(this.splitter.SplitPosition);
			}
			this.ZoomIndex=-1;
		}

		/// <summary>
		/// Reruns the clamp on every resize, so shrinking the control keeps the 30-pixel gap; the
		/// null arguments are not read by the handler.
		/// </summary>
		private void SGanttChart_Resize(object sender, System.EventArgs e)
		{
			this.splitter_SplitterMoved(null, null);	
		}

		public override void SelectAll()
		{
			gridControl.SelectAll(true);
		}

		/// <summary>
		/// The chart's expand/collapse invalidation flag is cleared around the grid operation, and
		/// the chart's task panel is invalidated once afterwards. ExpandAll, ShowLevel,
		/// ExpandSelected, CollapseSelected and DefaultExpand use the same bracket.
		/// </summary>
		public override void CollapseAll()
		{
			ganttControl.AllowExpandCollapseInvalidate=false;
			gridControl.CollapseAll();
			ganttControl.AllowExpandCollapseInvalidate=true;
			ganttControl.panelTasks.Invalidate();
		}

		public override void ExpandAll()
		{
			ganttControl.AllowExpandCollapseInvalidate=false;
			gridControl.ExpandAll();
			ganttControl.AllowExpandCollapseInvalidate=true;
			ganttControl.panelTasks.Invalidate();
		}

		public override void ShowLevel(int level)
		{
			ganttControl.AllowExpandCollapseInvalidate=false;
			gridControl.ShowLevel(level);
			ganttControl.AllowExpandCollapseInvalidate=true;
			ganttControl.panelTasks.Invalidate();
		}

		public override void ExpandSelected()
		{
			ganttControl.AllowExpandCollapseInvalidate=false;
			gridControl.ExpandSelected();
			ganttControl.AllowExpandCollapseInvalidate=true;
			ganttControl.panelTasks.Invalidate();
		}

		public override void CollapseSelected()
		{
			ganttControl.AllowExpandCollapseInvalidate=false;
			gridControl.CollapseSelected();
			ganttControl.AllowExpandCollapseInvalidate=true;
			ganttControl.panelTasks.Invalidate();
		}

		public override void DefaultExpand() 
		{ 
			this.ganttControl.AllowExpandCollapseInvalidate=false;
			gridControl.DefaultExpand();
			this.ganttControl.AllowExpandCollapseInvalidate=true;
			this.ganttControl.panelTasks.Invalidate();
		}
		
		public override void ApplyOptions() 
		{
		    gridControl.ApplyOptions();
		    ganttControl.Invalidate(true);
		}

		/// <summary>
		/// Writes the grid's ToString text as the file content. Any exception from the dialog or
		/// the disk is shown in a message box instead of being raised.
		/// </summary>
		public override void ExportToCSV()
		{
			try
			{
				if(gridControl!=null)
				{
					SaveFileDialog saveFileDialog = new SaveFileDialog();
					saveFileDialog.AddExtension=true;
					saveFileDialog.DefaultExt = ".csv";
					saveFileDialog.Filter = "Comma Separated Value Files (*.csv)|*.csv";
					if(saveFileDialog.ShowDialog()==DialogResult.OK)
					{
						String myCSV=this.gridControl.ToString();
						FileInfo infile = new System.IO.FileInfo(saveFileDialog.FileName);
						// An existing file is deleted first because FileMode.CreateNew fails when
						// the file exists.
						if(infile.Exists) infile.Delete();
						FileStream fileStream = new FileStream(infile.FullName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite);
						StreamWriter streamWriter = new StreamWriter(fileStream);
						streamWriter.Write(myCSV);
						streamWriter.Close();
						MessageBox.Show(Global.lang.ValueForKey("kCSVExportComplete"), Global.lang.ValueForKey("kCSVExportCompleteTitle"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
			}
			catch(Exception error)
			{
				MessageBox.Show(error.Message);
			}
		}

		/// <summary>
		/// Acts on the task behind the focused cell's row; nothing happens with no focused cell, an
		/// untagged row or a task whose IsNull is set. TaskNotes follows the same checks and opens
		/// the dialog on its notes tab.
		/// </summary>
		public override void TaskInformation()
		{
			if(gridControl.FocusedCell!=null && gridControl.FocusedCell.PRow.Tag!=null)
			{
				Task task = (Task)gridControl.FocusedCell.PRow.Tag;
				if(!task.IsNull)
				{
					TaskInfo t = new TaskInfo(task);
					t.ShowDialog();
					t.Dispose();
				}
			}
		}

		/// <summary>
		/// Scrolls the chart horizontally to the date part of the focused task's start.
		/// </summary>
		public override void GoToTask()
		{
			if(gridControl.FocusedCell!=null && gridControl.FocusedCell.PRow.Tag!=null)
			{
				Task task = (Task)gridControl.FocusedCell.PRow.Tag;
				if(!task.IsNull)
				{
					ganttControl.ScrollHTo(task.Start.Date);
				}
			}
		}

		/********* BEGIN Print ***********/
		public override bool HasPrintData()
		{
			// Counts grid items, the same count Fill uses for the scroll range; HasDataToPrint
			// below counts TRows instead.
			return gridControl.ItemsCount>0;
		}

		public override void PrintStart(object sender, System.Drawing.Printing.PrintEventArgs e)
		{		
			base.PrintStart(sender, e);

			// An empty task list cancels the print job before any page is produced.
			if(AllTasks.Count == 0)
			{
				e.Cancel = true;
				return;
			}

			// Initial print state: stage 8 prints grid rows first, the grid area starts at the
			// on-screen split width, and the first printed row index is 1, or 2 when the project
			// summary task is hidden.
			PrintData.LegendHeight = 100;
			PrintData.FooterHeight = 30;
			PrintData.HorizontalSeparatorPosition = this.splitter.SplitPosition;
			PrintData.Stage = 8;
			PrintData.InformationRowStart = 1 + (Global.app.mFile.ProjectHeader.ShowProjectSummaryTask?0:1);
			PrintData.InformationRowFinish = -1;
			this.ganttControl.SetPrintStart();
		}

		public override void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{		
			// Each pass of the outer loop produces one page. When a page range is set, passes
			// repeat without returning until the page counter reaches FromPage, each new pass
			// clearing the page drawn before it. Stage picks the content: 8 for grid rows, 1 for
			// the chart beside them, then legend, notes and blank filler pages. The inner TryAgain
			// loop lets stage 8 fall straight into stage 1 on the same page.
			do
			{
				e.Graphics.Clear(Color.White);
				Rectangle PageOnGraphics;

				// Zoom & Scale for First Page
				if(PrintData.TotalPages == 0)
				{
					// Zoom is chosen only before the first page (TotalPages 0): 100 for one-up,
					// the AdjustTo percentage for scaled printing, and a fit search for NTo.
					if(PageSettings.Scaling == ScalingType.OneUp)
					{
						gridControl.ZoomX=100;
						gridControl.ZoomY=100;
					}
					else if (PageSettings.Scaling == ScalingType.Scaled)
					{
						gridControl.ZoomX=PageSettings.AdjustTo;
						gridControl.ZoomY=PageSettings.AdjustTo;
					}
					else if (PageSettings.Scaling == ScalingType.NTo)
					{
						// Lowers vertical zoom by 2 from 100 until the grid fits in FitTo.Height
						// pages or zoom reaches 25, then clamps it to 10..100 and uses it
						// horizontally too. The usable height excludes legend, header and footer.
						// Example: if 100 needs three pages and one is allowed, it tries 98, 96
						// and so on until one fits.
						Rectangle margins = e.MarginBounds;
						PageOnGraphics = new Rectangle(margins.Left,e.MarginBounds.Top,e.MarginBounds.Width,e.MarginBounds.Height-PrintData.LegendHeight-PrintData.HeaderHeight-PrintData.FooterHeight);
						gridControl.ZoomY=100;
						while(gridControl.ZoomY>25 && gridControl.PrintPagesOccupiedAtZoom(PageOnGraphics.Size,gridControl.ZoomX,gridControl.ZoomY).Y>PageSettings.FitTo.Height)
						{
							gridControl.ZoomY-=2;
						}	
						gridControl.ZoomY=Math.Max(Math.Min(gridControl.ZoomY,100),10);
						gridControl.ZoomX=gridControl.ZoomY;
					}
				}
				// Grid and chart stages print vertically; other stages switch to horizontal at the
				// start of each row of pages, when TotalPages is a multiple of PageColumns.
				if(PrintData.Stage == 1 || PrintData.Stage == 8)
				{
					PrintData.PrintDirection = PrintUtility.PrintDirection.Vertical;
				}
				else 
				{
					if(PrintData.TotalPages%PrintData.PageColumns == 0)
						PrintData.PrintDirection = PrintUtility.PrintDirection.Horizontal;
					else
						PrintData.PrintDirection = PrintUtility.PrintDirection.Vertical;
				}

				// InformationColumnFinish is -1 after the chart ended a band of rows with more
				// rows still to come, so this page restarts at stage 8 for the next band.
				if(PrintData.Stage == 1 && PrintData.InformationColumnFinish == -1)
				{
					PrintData.PrintDirection = PrintUtility.PrintDirection.Horizontal;
					PrintData.Stage = 8;
				}
				
				// The page rectangle from StartNewPage becomes the clip; the previous clip is
				// saved and restored at the end of the pass.
				PrintData.StartNewPage(e,out PageOnGraphics);
				Region clip = e.Graphics.Clip;
				e.Graphics.SetClip(PageOnGraphics);

				e.HasMorePages=false;
				// With fixed columns requested, a page due for the chart starts again at stage 8,
				// so the chosen columns are drawn beside each chart page.
				if(PageSettings.PrintColumns)
				{
					if(PrintData.Stage==1)
					{
						PrintData.Stage=8;
					}
				}
				
				bool TryAgain = false;
				do
				{
					switch(PrintData.Stage)
					{
						case 8: //Information rows
						{					
							// since records how far the step got (1 to 4) and is quoted in the
							// error message if an exception occurs.
							int since=1;
							try
							{
								// Grid area width is the separator position capped at the page
								// width, or the whole page when columns are chosen explicitly or
								// all columns print.
								int PrintWidth = PrintData.HorizontalSeparatorPosition<PageOnGraphics.Width?PrintData.HorizontalSeparatorPosition:PageOnGraphics.Width;
								if(PageSettings.PrintColumns || PageSettings.PrintAllColumns)
								{
									PrintWidth=PageOnGraphics.Width;
								}
								bool FirstInformationColumnPage = PrintData.PageColumn == 1;
								since=2;
								ArrayList informationList = new ArrayList();
								// Column 0 always goes first; the rest start after the grid's
								// horizontal scroll offset, or at 1 when PrintAllColumns or
								// PrintColumns is set. Zero-width columns are skipped.
								informationList.Add(gridControl.TColumns[0]);
								int visiblewidth = gridControl.TColumns[0].Width;
								int i = gridControl.hScrollBar.Value+1;
								if(PageSettings.PrintAllColumns)
								{
									i = 1;
								}
								if(PageSettings.PrintColumns)
								{
									i = 1;
								}
								for(;i<gridControl.TColumns.Count;i++)
								{
									if(gridControl.TColumns[i].Width!=0)
									{
										// With PrintColumns, the first page column stops only at a
										// column that is both at or past PrintColumnsCount and
										// would exceed the split; later page columns stop at
										// PrintColumnsCount entries. With neither option, columns
										// stop at the first one that would pass the on-screen
										// split.
										if(PageSettings.PrintColumns)
										{
											if(FirstInformationColumnPage)
											{
												if(!(i < PageSettings.PrintColumnsCount || (visiblewidth+gridControl.TColumns[i].Width <= this.splitter.SplitPosition)))
													break;
											}
											else
											{
												if(informationList.Count>=PageSettings.PrintColumnsCount)
													break;
											}
										}
										if(!PageSettings.PrintColumns && !PageSettings.PrintAllColumns && visiblewidth+gridControl.TColumns[i].Width > this.splitter.SplitPosition)
											break;
									    informationList.Add(gridControl.TColumns[i]);
										visiblewidth += gridControl.TColumns[i].Width;
									}
								}
								since=3;
								int xpos = 0;
								int	pagecolumn = 1;
								ArrayList	printInformationList = new ArrayList();
								bool smaller = false;
								// Lays zoomed widths left to right into PrintWidth-wide page
								// columns, skipping earlier ones; the current page column collects
								// columns until one overflows, which sets smaller. Example:
								// PrintWidth 300, widths 120, 150, 100, PageColumn 2: 120 and 150
								// fill the first, 100 overflows and opens the second, which prints
								// it. With PrintColumns it takes whatever fits from the left.
								foreach(TColumn item in informationList)
								{
								    int itemWidth = item.Width*gridControl.ZoomX/100;
									if(PageSettings.PrintColumns)
									{
										if(xpos+itemWidth<=PrintWidth)
										{
											xpos+=itemWidth;
											printInformationList.Add(item);
										}
									}
									else
									{
										if(pagecolumn<PrintData.PageColumn)
										{
											if(xpos+itemWidth<=PrintWidth)
											{
												xpos+=itemWidth;
											}
											else
											{
												pagecolumn++;
												xpos=0;
											}
										}
										if(pagecolumn == PrintData.PageColumn)
										{
											if(xpos+itemWidth<=PrintWidth)
											{
												xpos+=itemWidth;
												printInformationList.Add(item);
											}
											else
											{
												smaller = true;
												break;
											}
										}
									}
								}
								// smaller is cleared when nothing fits, so an empty page is
								// decided by the row count check below.
								if(printInformationList.Count==0)
									smaller=false;
								since=4;
								xpos = 0;
								PrintData.InformationRowsToPrint=0;

								// Each column draws its header and then walks the same rows from
								// InformationRowStart, so every column ends on the same row. The
								// first and last real and visible row indexes of this band are
								// recorded for the chart stage.
								foreach(TColumn item in printInformationList)
								{
								    int ypos = 0;
                                    item.Draw(e.Graphics, PageOnGraphics.Left+xpos, PageOnGraphics.Top+ypos,true,gridControl.ZoomX,gridControl.ZoomY);					
							        ypos += item.Height*gridControl.ZoomY/100;

							        int rendindex = PrintData.InformationRowStart;
                                    int row_lastinformationindexadded = rendindex;// igual o index do ultimo elemento da coluna se so houver uma linha a mostrar.
                                    int row_firstinformationindex = -1;//index of the first element shown in the column
                                    for (; rendindex >= 0 && rendindex < item.Cells.Count && ypos < PageOnGraphics.Height; rendindex++)
                                    {
                                        TCell cell = (TCell)item.Cells[rendindex];
                                        if (cell.PRow.Visible)
                                        {
                                            // Stops before a row whose height would pass the page
                                            // bottom.
                                            if (ypos + cell.PRow.Height > PageOnGraphics.Height)
                                                break;

                                            if (row_firstinformationindex == -1)
                                            {
                                                PrintData.InformationRowVisibleStart = gridControl.GetRowVisibleIndex(rendindex);
                                                row_firstinformationindex = rendindex;
                                            }

                                            cell.Draw(e.Graphics, PageOnGraphics.Left + xpos, PageOnGraphics.Top + ypos, true, gridControl.ZoomX, gridControl.ZoomY);
                                            ypos += cell.PRow.Height * gridControl.ZoomY / 100;
                                            row_lastinformationindexadded = rendindex;

                                            // add note
                                            if (FirstInformationColumnPage && cell.PRow.Tag is Task)
                                            {
                                                Task task = (Task)cell.PRow.Tag;
                                                // Notes are collected only on the first page column,
                                                // and Contains stops a task being added twice, so
                                                // each task appears once in the notes pages.
                                                if (task.Notes != null && task.Notes != "" && !PrintData.Notes.Contains(task))
                                                {
                                                    PrintData.Notes.Add(task);
                                                }
                                            }

                                            // Number of Rows
                                            if (item == printInformationList[0])
                                            {
                                                // Rows are counted for the first printed column
                                                // only, since every column covers the same rows.
                                                PrintData.InformationRowsToPrint++;
                                            }
                                        }
                                    }
                                    PrintData.InformationRowFinish = row_lastinformationindexadded;
                                    PrintData.InformationRowVisibleFinish = gridControl.GetRowVisibleIndex(row_lastinformationindexadded);
								    xpos += item.Width*gridControl.ZoomX/100;
								}
								e.HasMorePages = true;//Por causa das legendas que precisam de ser impressas no fim.
								// When every chosen column fit and rows were printed, the chart
								// goes to the right of the last column on this page: Stage becomes
								// 1, the separator moves to xpos and TryAgain reruns the switch.
								// If a column overflowed, Stage stays 8 and the next page prints
								// the next page column of the same rows.
								if(!smaller)
								{
									if(PrintData.InformationRowsToPrint>0)
									{
										PrintData.Stage = 1;
										PrintData.HorizontalSeparatorPosition=xpos;
										TryAgain=true;
										//gantt chart horizontal size adjustments
										bool adjust = true;
										// With fixed columns, later page columns keep the chart
										// range and zoom set on the first one.
										if(PrintData.PageColumn > 1 && PrintData.View.PageSettings.PrintColumns) 
											adjust = false;
										if(adjust)
										{
											// Range and zoom are recomputed only when the chart's
											// previous line differs from this band's first visible
											// row, shifted by 1 or 2 in the same way as the start
											// row, so each new band of rows gets a fresh range.
											if(ganttControl.gantt.mPrevLine != PrintData.InformationRowVisibleStart-(Global.app.mFile.ProjectHeader.ShowProjectSummaryTask? 1: 2))
											{
												// A full timescale passes DateTime.MinValue for both
												// ends; otherwise the start and finish from the page
												// settings are used.
												if(PageSettings.Timescale == TimescaleType.Full)
												{
													ganttControl.gantt.mPrintStart = DateTime.MinValue;
													ganttControl.gantt.mPrintFinish = DateTime.MinValue;
												}
												else
												{
													ganttControl.gantt.mPrintStart = PageSettings.TimescaleStart;
													ganttControl.gantt.mPrintFinish = PageSettings.TimescaleFinish;
												}
												ganttControl.SetPrintRange(true, PrintData.InformationRowVisibleStart-1, PrintData.InformationRowVisibleFinish-1);
												// For fit-to printing, ZoomFit gets the project or
												// configured period, the width left beside the grid,
												// the page width minus the fixed columns' zoomed
												// widths, and the page count across minus the page
												// columns already used. Otherwise the chart takes
												// the grid's horizontal zoom.
												if(PageSettings.Scaling == ScalingType.NTo)
												{
													DateTime PrintPerStart = PageSettings.Timescale == TimescaleType.Full ? Global.app.mFile.ProjectHeader.StartDate : PageSettings.TimescaleStart;
													DateTime PrintPerFinish = PageSettings.Timescale == TimescaleType.Full ? Global.app.mFile.ProjectHeader.FinishDate : PageSettings.TimescaleFinish;
													int printwidth = PageOnGraphics.Width-PrintData.HorizontalSeparatorPosition;
													int gridwidth = 0;
													if(PageSettings.PrintColumns)
													{
														for(int j=0; j<gridControl.TColumns.Count && j<PageSettings.PrintColumnsCount; j++)
														{
															gridwidth += gridControl.TColumns[j].Width*gridControl.ZoomX/100;
														}
													}
													gridwidth = PageOnGraphics.Width-gridwidth;
													ganttControl.ZoomX = ganttControl.ZoomFit(PrintPerStart, PrintPerFinish, printwidth,gridwidth, PageSettings.FitTo.Width-(PrintData.PageColumn-1));
												}
												else
												{
													ganttControl.ZoomX = gridControl.ZoomX;
												}
											}
										}
									}
									else
									{
										e.HasMorePages = false;
									}
								}
							}
							catch(Exception err)
							{
								ErrorHandler.ShowError("SGanttChart","Print", new Exception("Exception with tasks ( where in code: "+since.ToString()+" ): "+err.Message));								
							}
						}
							break;
						case 1: // chart
						{		
							try
							{								
								// Draws the chart beside the grid from the band's first visible
								// row, shifted like the start row, for as many rows as the grid
								// printed (or the visible span when that count is 0), with the
								// grid's vertical zoom and header height so bars line up with
								// rows.
								TryAgain = ganttControl.Print(e.Graphics, new Point(PageOnGraphics.Left+PrintData.HorizontalSeparatorPosition,PageOnGraphics.Top), 
									PrintData.InformationRowVisibleStart - (Global.app.mFile.ProjectHeader.ShowProjectSummaryTask?1:2), 
									(int)(PrintData.InformationRowsToPrint != 0 ? PrintData.InformationRowsToPrint : PrintData.InformationRowVisibleFinish - PrintData.InformationRowVisibleStart+1), 
									PageOnGraphics.Width-PrintData.HorizontalSeparatorPosition, PageOnGraphics.Height, 
									ganttControl.gantt.mPrintStart,ganttControl.gantt.mPrintFinish, 
									new Point(ganttControl.ZoomX,gridControl.ZoomY), gridControl.TColumns.Height);
								// A false result ends the chart for this band; a true result sets
								// the separator to 0 and asks for another page, so the chart
								// continues across the full width of the next page.
								if(!TryAgain)
								{
									e.HasMorePages = false;
									// Any visible row after the last printed one means another
									// band: the separator goes back to the on-screen split and the
									// next band starts after InformationRowFinish. Otherwise the
									// legend page, then notes, follow when configured.
									for(int nextRow=PrintData.InformationRowFinish+1; nextRow<gridControl.TRows.Count && !e.HasMorePages; nextRow++)
									{
										if(gridControl.TRows[nextRow].Visible)
											e.HasMorePages = true;
									}
									if(e.HasMorePages)
									{
										PrintData.InformationColumnFinish = -1;
										PrintData.HorizontalSeparatorPosition = this.splitter.SplitPosition;
										PrintData.InformationRowStart = PrintData.InformationRowFinish+1;
									}
									else
									{
										PrintData.InformationColumnFinish = 0;
									}
									if(!e.HasMorePages)
									{
										if(PrintData.View.PageSettings.PrintLegend == LegendType.LegendPage)
										{
											e.HasMorePages = true;
											PrintData.Stage = AditionalPrintData.LEGEND_PAGE;
										}
										else if(PageSettings.PrintNotes && PrintData.Notes.Count > 0)
										{
											PrintData.Stage = AditionalPrintData.NOTES_PAGE;
											e.HasMorePages = true;
										}
										else
										{
											e.HasMorePages = false;
										}
									}
								}
								else
								{
									PrintData.InformationColumnFinish = 0;
									PrintData.HorizontalSeparatorPosition = 0;
									e.HasMorePages = true;
								}
							}
							catch(Exception err)
							{
								ErrorHandler.ShowError("SGanttChart","Print", new Exception("Exception with gantt: "+err.Message));
								e.HasMorePages=false;
								
							}
							// Cleared in every case, so stage 1 never loops back within the same
							// page.
							TryAgain = false;
						}
							break;
						// After the legend page, notes pages follow only when notes printing is on
						// and notes were collected.
						case AditionalPrintData.LEGEND_PAGE: // legend
						{ 
							PrintLegendPage(sender, e);
							//Notes?
							if(PageSettings.PrintNotes && PrintData.Notes.Count > 0)
							{
								e.HasMorePages = PageSettings.PrintNotes;
								PrintData.Stage=AditionalPrintData.NOTES_PAGE;
							}
							else
								e.HasMorePages = false;
						}
							break;
						case AditionalPrintData.NOTES_PAGE: // Notes
						{
							try
							{
								// PrintNotes reports whether notes remain for another page.
								e.HasMorePages=PrintData.PrintUtility.PrintNotes(e.Graphics, PageOnGraphics, PrintData.Notes);
							}
							catch(Exception err) 
							{
								e.HasMorePages=false;
								System.Windows.Forms.MessageBox.Show("notes "+err.Message);
							}
						}
							break;
                        case AditionalPrintData.BLANK_PAGE://some empty white pages at the end to finish off a line.
						{
                            // Adds blank pages until the page count is a multiple of PageColumns,
                            // completing the last row of pages.
                            e.HasMorePages = !(PrintData.TotalPages%PrintData.PageColumns == 0);
						}
							break;
					}

				}while(TryAgain);

				// In preview only, when printing would stop partway through a row of pages and
				// there are more page rows than MAX_PRINTPREVIEW_PAGEROWS, blank pages fill out
				// that row.
				if(PrintData.PrintPreview && !e.HasMorePages && PrintData.Stage != AditionalPrintData.BLANK_PAGE && PrintData.TotalPages%PrintData.PageColumns!=0 && PrintData.PageRows>AditionalPrintData.MAX_PRINTPREVIEW_PAGEROWS)
				{
					PrintData.Stage=AditionalPrintData.BLANK_PAGE;
					e.HasMorePages=true;
				}

				e.Graphics.DrawRectangle(Pens.Black, PageOnGraphics.Left, PageOnGraphics.Top, PageOnGraphics.Width-1, PageOnGraphics.Height-1);

				// For a page range, printing stops once ToPage is reached; the loop condition
				// below covers the pages before FromPage.
				if(!PrintData.PrintPreview && e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages)
				{
					if(PrintData.TotalPages >= e.PageSettings.PrinterSettings.ToPage)
						e.HasMorePages = false;
				}
				e.Graphics.SetClip(clip, System.Drawing.Drawing2D.CombineMode.Replace);
			}
			while(e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && PrintData.TotalPages < e.PageSettings.PrinterSettings.FromPage);
			// Each finished copy decrements the shared Copies counter; while copies remain,
			// PrintStart resets the print state and the same job continues.
			if(!e.HasMorePages)
			{
				if(--ScreenControl.AditionalPrintData.Copies > 0)
				{
					e.HasMorePages = true;
					PrintStart(sender,new System.Drawing.Printing.PrintEventArgs());
				}
			}

		}
		public override void PrintLegend(System.Drawing.Printing.PrintPageEventArgs e, System.Drawing.Rectangle Where)
		{
			PrintUtility.DrawGanttLegend(e.Graphics, Where, View);
			if(PageSettings.Borders == BordersType.All)
				e.Graphics.DrawRectangle(Pens.Black, Where.Left, Where.Top, Where.Width-1, Where.Height-1);
		}
		
		/// <summary>
		/// Measures the legend at 100% zoom for the margin width and draws it along the bottom of
		/// the margin area.
		/// </summary>
		public override void PrintLegendPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			AdvancedPrintSettings advancedPrintSettings = View.AdvancedPrintSettings as AdvancedPrintSettings;
			advancedPrintSettings.FitToZoom = new Point(100,100);
			int legendHeight = advancedPrintSettings.GetLegendHeight(e.MarginBounds.Width);

			{
				Rectangle legendRectangle =  new Rectangle(e.MarginBounds.Left, e.MarginBounds.Bottom-legendHeight, e.MarginBounds.Width, legendHeight);
				PrintUtility.DrawGanttLegend(e.Graphics, legendRectangle, View);
				if(PageSettings.Borders == BordersType.All)
					e.Graphics.DrawRectangle(Pens.Black, legendRectangle);
			}
		}

		public override void PrintEnd(object sender, System.Drawing.Printing.PrintEventArgs e)
		{		
			base.PrintEnd(sender, e);
		}
		/********* END Print ***********/

		public override void TaskNotes()
		{
			if(gridControl.FocusedCell!=null && gridControl.FocusedCell.PRow.Tag!=null)
			{
				Task task = (Task)gridControl.FocusedCell.PRow.Tag;
				if(!task.IsNull)
				{
					TaskInfo t = new TaskInfo(task, TaskInfoEnum.Notes);
					t.ShowDialog();
					t.Dispose();
				}
			}
		}

		#endregion

		#region IDisposable Members
		/// <summary>
		/// Disposes the grid and the chart, then base.Dispose(), which runs the Dispose(bool)
		/// override above.
		/// </summary>
		void System.IDisposable.Dispose()
		{
			if(gridControl!=null)
			{
				gridControl.Dispose();
			}
			if(ganttControl!=null)
			{
				ganttControl.Dispose();
			}
			base.Dispose();
		}

		#endregion

		/// <summary>
		/// For the lower view, the mouse row maps to a grid row and then to its visible index. For
		/// the upper view, it maps to a grid row plus the number of tasks in AllTasks beyond the
		/// grid's rows; with 50 tasks and 45 rows the offset is 5. The chart gets the converted
		/// value, and the original is restored before the grid handler because both receive the
		/// same args object.
		/// </summary>
		private void SGanttChart_HighlightMousePositionChanged(object sender, HighlightEventArgs e)
		{
			int originalLine = e.HighlightedRow;

			if(this == Global.app.lowerView)
				e.HighlightedRow = gridControl.GetRowVisibleIndex( gridControl.GetRowAt(e.HighlightedRow));
			else
				e.HighlightedRow = gridControl.GetRowAt(e.HighlightedRow) + (AllTasks.Count-gridControl.TRows.Count);
		
			ganttControl.HighlightEventHandler(sender, e);
		
			e.HighlightedRow = originalLine;
			gridControl.HighlightEventHandler(sender, e);
		}

		#region Implementation of Velvario.PrintEngine.IPrintable

		#region code to be the same across screens

		/// <summary>
		/// Built on first access from the page settings, the grid, the chart's timescale and the
		/// split position, with a wait cursor shown meanwhile; ResetPagesCounters disposes and
		/// clears it so the next access rebuilds it.
		/// </summary>
		private Velvario.HPV_Solo.Screens.Print.GridTimescaleViewsPrintComputations _GridTimescaleViewsPrintComputations;
		public Velvario.HPV_Solo.Screens.Print.GridTimescaleViewsPrintComputations GridTimescaleViewsPrintComputations
		{
			get
			{
				if(_GridTimescaleViewsPrintComputations==null)
				{
					this.Cursor = Cursors.WaitCursor;
					_GridTimescaleViewsPrintComputations = Velvario.HPV_Solo.Screens.Print.GridTimescaleViewsPrintComputations.GetGridTimescaleViewsPrintComputationsFor(
						PageSettings,gridControl,this.ganttControl.gantt.mTimescale,splitter.SplitPosition,-1);
					this.Cursor = Cursors.Default;
				}
				return _GridTimescaleViewsPrintComputations;
			}
		}

		/// <summary>
		/// Drops any earlier layout first, so the one built here reflects the current settings and
		/// split.
		/// </summary>
		void Velvario.PrintEngine.IPrintable.PrintStart(Rectangle UsefullPageSize)
		{
			this.ResetPagesCounters();
			{
				//make sure computations are done so page preview wont have to wait for later...
				Velvario.HPV_Solo.Screens.Print.GridTimescaleViewsPrintComputations temp = this.GridTimescaleViewsPrintComputations;
			}
		}

		/// <summary>
		/// Clears the cached layout after a print job, so the next job builds a new one.
		/// </summary>
		void Velvario.PrintEngine.IPrintable.PrintEnd()
		{
			this.GridTimescaleViewsPrintComputations.Dispose();
			this.ResetPagesCounters();
		}

		public int NumberOfColumns{get{return this.GridTimescaleViewsPrintComputations.NumberOfColumns;}}

		/// <summary>
		/// Counts TRows, unlike HasPrintData, which counts grid items.
		/// </summary>
		public bool HasDataToPrint
		{
			get{return this.gridControl.TRows.Count>0;}
		}

		public int  NumberOfRows{get{return this.GridTimescaleViewsPrintComputations.NumberOfRows;}}
		public void ResetPagesCounters()
		{
			if(_GridTimescaleViewsPrintComputations!=null) 
				_GridTimescaleViewsPrintComputations.Dispose();
			_GridTimescaleViewsPrintComputations=null;
		}
		/// <summary>
		/// Uses the project tab text from the open file's header as the printable name.
		/// </summary>
		string Velvario.PrintEngine.IPrintable.Name
		{
			get{return this.gridControl.mFile.ProjectHeader.ProjectTab;}
		}

		#endregion

		/// <summary>
		/// Draws one page of the precomputed layout. A grid page draws its rows and columns at the
		/// page's grid zoom from the top-left margin, the chart fills the remaining width down to
		/// UsedHeigth, then a border and the legend follow. A notes page goes to
		/// NotesPrintComputations.
		/// </summary>
		public void PrintPage(PrintPageEventArgs e,int index)
		{
            ScreenControl.PrintPage(this, ref e, this, index);//this call needs to be done here because the varible will be used below

			object obj = this.GridTimescaleViewsPrintComputations.PagesInfo[index];

			if(obj is PageInfoGridTimescale)
			{
				PageInfoGridTimescale pageInfo = (PageInfoGridTimescale)obj;

				// Print Grids (headings and lines info)
				int gridWidth=0;
				if(pageInfo.IncludesGrid)
				{
					gridControl.Print(
						e.Graphics,
						e.MarginBounds.Location,
						pageInfo.GridZoom,
						pageInfo.GridRowsIndexes,
						pageInfo.GridColumnsIndexes);		
				
					// The printed grid width is where the chart begins on this page; it stays 0 on
					// chart-only pages.
					gridWidth = pageInfo.GridColumnsWidth(gridControl.TColumns);

				}
				// Print Gantt (timescale and lines info)
				if(pageInfo.IncludesTimescale)
				{
					Rectangle clipRectangle = e.MarginBounds;
					Point location = clipRectangle.Location;
					// The chart is clipped to the area right of the grid and down to the used
					// height, so it cannot draw over the grid or the legend.
					location.Offset(gridWidth,0);
					Size size = new Size(e.MarginBounds.Width-gridWidth,pageInfo.UsedHeigth);
					Region clip = e.Graphics.Clip;
					e.Graphics.SetClip(new Rectangle(location,size));
					// The chart starts at the visible index of the page's first grid row; its
					// result records whether the timescale part came out blank.
					pageInfo.IsTimescaleBlank=ganttControl.gantt.Print(e.Graphics, location, size, new Point(pageInfo.TimescaleZoomX,pageInfo.Zoom.Y), pageInfo.Start,this.gridControl.GetRowVisibleIndex((int)pageInfo.GridRowsIndexes[0]));
					e.Graphics.SetClip(clip,System.Drawing.Drawing2D.CombineMode.Replace);
				}


				// Border
				e.Graphics.DrawRectangle(Pens.Black, e.MarginBounds.Left, e.MarginBounds.Top, 
					e.MarginBounds.Width, pageInfo.UsedHeigth);

				// Legend
				if(pageInfo.IncludesLegend)
				{
					// On a page with grid or chart content, the legend goes in a white-filled
					// strip at the bottom, measured at the page's grid zoom; a page with neither
					// uses the full legend page layout.
					if(pageInfo.IncludesGrid || pageInfo.IncludesTimescale)
					{					
						AdvancedPrintSettings advancedPrintSettings = View.AdvancedPrintSettings as AdvancedPrintSettings;
						advancedPrintSettings.FitToZoom = pageInfo.GridZoom;
						int legendHeight = advancedPrintSettings.GetLegendHeight(e.MarginBounds.Width);

						Rectangle legendRectangle =  new Rectangle(e.MarginBounds.Left, e.MarginBounds.Bottom-legendHeight, e.MarginBounds.Width, legendHeight);
						e.Graphics.FillRectangle(Brushes.White,legendRectangle);//avoids overprinting

						PrintLegend(e, legendRectangle);
					}
					else
					{						
						PrintLegendPage(null, e);
					}
				}
			}

			if(obj is PageInfoNotes)
			{
				PageInfoNotes pageInfo =(PageInfoNotes) obj;

				Velvario.HPV_Solo.Screens.Print.NotesPrintComputations.PrintPage(e,pageInfo.Lines,pageInfo.Zoom);
			}
		}
		/// <summary>
		/// Blank flags live on the cached page info, so they are lost whenever ResetPagesCounters
		/// rebuilds the layout.
		/// </summary>
		public bool IsPageBlank(int index)
		{
			return ((PageInfoBase)GridTimescaleViewsPrintComputations.PagesInfo[index]).IsBlank;
		}
		public void SetPageIsBlank(int index)
		{
			((PageInfoBase)GridTimescaleViewsPrintComputations.PagesInfo[index]).IsBlank=true;
		}
		System.Drawing.Printing.PageSettings Velvario.PrintEngine.IPrintable.PageSettings
		{
			get
			{
				return this.PageSettings.GetPrinterSettings().DefaultPageSettings;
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

		/// <summary>
		/// Passes the grid's new line count for a row, by real index, to the chart so that row's
		/// bar takes the same height.
		/// </summary>
		private void gridControl_NumberOfRowsForRowChanged(int RowRealIndex, int NewNumberOfRows)
		{
			this.ganttControl.NumberOfRowsForRowChanged(RowRealIndex,NewNumberOfRows);
		}

		/// <summary>
		/// Walks the visible rows, counting their visible position, and selects each task whose
		/// VisibleID equals mID, scrolling it to one row below the top.
		/// </summary>
		public override void GoToID(object mObject, int mID)
		{
			int visibleRowIndex = 0;
			foreach(TRow tRow in this.gridControl.TRows)
			{
				Task task;
				if(tRow.Visible)
				{
					task = tRow.Tag as Task;
					if(task.VisibleID==mID)
					{
						this.gridControl.KeyControl=false;
						this.gridControl.SelectRow(tRow);
						this.vScrollBar.Value=Math.Max(this.vScrollBar.Minimum,visibleRowIndex-1);
						this.Invalidate();
					}
					visibleRowIndex++;
				}
			}
		}

		/// <summary>
		/// A date before the project start scrolls to the left end, a date after the finish to the
		/// last reachable position, and any other date to the date itself.
		/// </summary>
		public override void GoToDate(DateTime mDate)
		{
			DateTime projectStartDate=Global.app.mFile.ProjectHeader.StartDate;
			DateTime projectFinishDate=Global.app.mFile.ProjectHeader.FinishDate; 
			int retcode=DateTime.Compare(mDate,projectStartDate);
			if(retcode<0)
			{
				this.ganttControl.ScrollHTo(this.ganttControl.hScrollBar.Minimum);
				return;
			}
			retcode=DateTime.Compare(projectFinishDate,mDate);
			if(retcode<0)
			{
				// The last thumb position reachable is Maximum-LargeChange+1; with Maximum 200 and
				// LargeChange 20 that is 181.
				this.ganttControl.ScrollHTo(this.ganttControl.hScrollBar.Maximum-this.ganttControl.hScrollBar.LargeChange+1);
				return;
			}
			this.ganttControl.ScrollHTo(mDate);
		}

	}
}
