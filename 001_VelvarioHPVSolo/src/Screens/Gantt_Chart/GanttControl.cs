/*
 * Hosts the Gantt chart of a screen: a time-scale header panel, a task panel painted by a Gantt
 * object, and a horizontal scroll bar that moves the chart through time. Init builds the date
 * range and drawers, either from a project file and view or as an empty placeholder, and the
 * panels' mDraw and mGantt fields then share the current left-edge Date. Horizontal scrolling,
 * zooming and time-scale edits all recompute the aligned range mStart..mFinish, move Date, push it
 * to the chart, header and background drawers, and reset the scroll bar from it. Row highlighting
 * and focus go through the linked grid and the enclosing ScreenControl, and printing and
 * zoom-to-fit are passed to the chart.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Screens;
using Velvario.HPV_Solo.Screens.Common;

namespace Velvario.HPV_Solo.Screens.Gantt_Chart
{
	public class GanttControl : System.Windows.Forms.UserControl, System.IDisposable
	{
		/// <summary>
		/// The owning screen; its IsLower flag picks the lower or upper time scale and gates the
		/// time-scale dialog.
		/// </summary>
		public ScreenControl Screen;
		/// <summary>
		/// Null until Init receives a project file; every method that touches it either checks for
		/// null or needs a file loaded first.
		/// </summary>
		public Gantt gantt;
		/// <summary>
		/// Date shown at the left edge of header and chart; each scroll or zoom changes it and then
		/// copies it into the drawers.
		/// </summary>
		private System.DateTime Date;
		private System.DateTime mStart;
		private System.DateTime mFinish;
		/// <summary>
		/// Drawer for the header panel, rebuilt on each Init.
		/// </summary>
		private DrawHeader mHeader;
		/// <summary>
		/// Background drawer; it is created only in the null-file branch of Init, which the
		/// constructor always runs, so a later Init with a file reuses it.
		/// </summary>
		private DrawBackground mBackground;
		private MPPFile mFile;
		/// <summary>
		/// Base calendars of the file, passed to the time-scale dialog; empty when no file is
		/// loaded.
		/// </summary>
		private System.Collections.ArrayList mCalendars;
		private int mProjectCalendar;
		/// <summary>
		/// Grid shown next to the chart; it is copied into the chart during Init and is focused on
		/// clicks, so it must be set before Init and before any mouse input.
		/// </summary>
		public Velvario.HPV_Solo.Screens.Common.GridControl linkedGrid;

		/// <summary>
		/// Setting a different count calls SetVertical; setting the same count does nothing.
		/// </summary>
		private int VisibleCount
		{
			get { return mVisibleCount; }
			set 
			{
				if(mVisibleCount != value)
				{
					mVisibleCount = value;
					SetVertical();
				}
			}
		}
		
		/// <summary>
		/// Vertical row offset of the chart, or 0 when no chart exists.
		/// </summary>
		public int vScroll
		{
			get 
			{
				if(gantt == null) return 0;
				return gantt.vScroll;
			}
		}
		private Velvario.HPV_Solo.Utils.MenuImageLib.MenuImage NiceMenuImage;
		public System.Collections.ArrayList AllTasks;

		
		public MPPFile File
		{
			get{ return mFile; }
			set{ mFile = value; }
		}
		
		private int _Highlight = -1;
		/// <summary>
		/// Index of the highlighted row; -1 is used for no highlight.
		/// </summary>
		public int Highlight
		{
			get{ return _Highlight; }
			set
			{
				// The chart's old highlight is saved and OnlyDrawHighlight is set before the panel
				// is invalidated, so the next paint has both rows.
				_Highlight = value;
				if(gantt!=null)
				{
					gantt.HighlightOld = gantt.Highlight;
					gantt.Highlight = _Highlight;
					gantt.OnlyDrawHighlight = true;
				}

				if(panelTasks != null)
					panelTasks.Invalidate();
			}
		}
		//
		// =======================================================================
		//
		private int mVisibleCount;
		/// <summary>
		/// Rows that fit in the task panel, worked out in Init from the panel height and row
		/// height.
		/// </summary>
		private int mVisibleNow;
		public Velvario.HPV7.Mpp.Timescale mTimescale;
		private Velvario.HPV7.Mpp.ViewData mView;
		private System.Windows.Forms.ToolTip toolTipHeader;
		public System.Windows.Forms.HScrollBar hScrollBar;
		public PanelDB panelHeader;
		public PanelDB panelTasks;
		
		/// <summary>
		/// Last header tooltip point; (-1, -1) means no tooltip is shown.
		/// </summary>
		private Point mTip = new Point(-1, -1);
		
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.ContextMenu GanttContextMenu;
		private MenuItem menuContextLayout;
		private MenuItem menuContextGridlines;
		private MenuItem menuContextNonworking;
		private MenuItem menuSeparator;
		private MenuItem menuContextProgressLines;
		private MenuItem menuContextSplit;
		public int ZoomX = 100;
		/// <summary>
		/// Callers can clear this to run several Expand or Collapse calls and repaint once at the
		/// end.
		/// </summary>
		public bool AllowExpandCollapseInvalidate = true;

		public GanttControl(ScreenControl _Screen)
		{
			this.Screen = _Screen;

			// InitializeComponent has to run first because Init sizes and assigns the panels it
			// creates.
			InitializeComponent();

			// Starts in the empty state, with today's date and no chart, until a file is loaded.
			this.Init((MPPFile)null, (ViewData)null);

			NiceMenuImage = new Velvario.HPV_Solo.Utils.MenuImageLib.MenuImage(this.components);
			
			NiceMenuImage.SetMenuImage(this.menuContextGridlines, null);
			NiceMenuImage.SetMenuImage(this.menuContextLayout, null);
			NiceMenuImage.SetMenuImage(this.menuContextNonworking, null);
			NiceMenuImage.SetMenuImage(this.menuContextProgressLines, null);
			NiceMenuImage.SetMenuImage(this.menuContextSplit, null);

			NiceMenuImage.SetMenuImage(this.menuSeparator, null);
			
			// False keeps the designer's English menu texts when the language is "En".
			SetLanguage(false);
			
		}
		//
		// =======================================================================
		//
		public void Init(MPPFile mppFile, ViewData View)
		{
			// With no file an empty task list is used; otherwise View must be non-null because its
			// AllTasks list is taken.
			if(mppFile == null )
				this.Init(mppFile, View, new ArrayList());
			else
				this.Init(mppFile, View, View.AllTasks);
		}
		//
		// =======================================================================
		//
		public void Init(MPPFile mppFile, ViewData View, ArrayList AllTasks)
		{
			mFile = mppFile;
			mView = View;
			this.AllTasks = AllTasks;
			
			System.DateTime mStartDate;
			System.DateTime mFinishDate;
			MPPDatePattern mDatePattern;
			
			// Placeholder state: the default time scale, a range from the aligned start of today
			// to three months later, and no chart.
			if(mFile == null)
			{
				mTimescale = new Timescale();
				mStartDate = System.DateTime.Today;
				mFinishDate = System.DateTime.Today;
				// A count of 1 aligns today to a single bottom-tier unit.
				mStart = GanttUnit.SetStartCount(mStartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, 1);
				mFinish = mStart.AddMonths(3);
				Date = mStart;
				mCalendars = new ArrayList();
				gantt = null;
				mDatePattern = new MPPDatePattern(Global.app.Lang);
				this.panelHeader.Height = this.mTimescale.Height;
				this.panelTasks.Top = this.mTimescale.Height;
				this.panelTasks.Height = this.Height - this.mTimescale.Height;
				
				mBackground = new DrawBackground(View, this.mTimescale, Date, mStartDate, mFinishDate, mDatePattern, this.panelTasks, -1);

			}
			else
			{
				mStartDate = mFile.ProjectHeader.StartDate;
				mFinishDate = mFile.ProjectHeader.FinishDate;
				mDatePattern = mFile.DatePattern;


				// The lower pane of a split window has its own time scale in the view.
				mTimescale = this.Screen.IsLower ? mView.LowerTimescale : mView.Timescale;

				// The header is as tall as the time scale and the task panel fills the rest of the
				// control below it.
				this.panelHeader.Height = this.mTimescale.Height;
				this.panelTasks.Top = this.mTimescale.Height;
				this.panelTasks.Height = this.Height - this.mTimescale.Height;

				// When Show is 1 the bottom and top tiers copy the middle tier, and when it is 2
				// only the top tier does, so every later calculation on BottomTier uses the tier
				// actually set.
				if(mTimescale.Show == 1)
				{
					mTimescale.BottomTier = mTimescale.MiddleTier;
					mTimescale.TopTier = mTimescale.MiddleTier;
				}
				if(mTimescale.Show == 2)
				{
					mTimescale.TopTier = mTimescale.MiddleTier;
				}



				// mStart is the project start aligned to the bottom tier's unit and count, and
				// mFinish the project finish aligned from it; the chart opens at mStart.
				mStart = GanttUnit.SetStartCount(mStartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
				mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
				Date = mStart;
				mCalendars = mFile.BaseCalendars;
				mProjectCalendar = mFile.GetProjectCalendar().UniqueID;
				gantt = new Gantt(mFile, View, panelTasks, AllTasks, this.Screen);
				gantt.mDate = gantt.mStart = Date;
				gantt.mDrawBack.SetDate(Date);
				gantt.linkedGrid = this.linkedGrid;
				// Precondition: this control sits two levels below a ScreenControl, or the cast
				// fails.
				gantt.mDrawBack.parentIsLowerView = ((ScreenControl)this.Parent.Parent).IsLower;


				// A zero MinRowHeight is made 18 here as in the chart's drawing, so the table painted or
				// printed before the chart has the chart's row height.
				if (mView.MinRowHeight == 0)
					mView.MinRowHeight = 18;
				// Example: a 262 pixel panel, MinRowHeight 18 and BarHeight 12 give 262 / 18 = 14
				// rows.
				mVisibleNow = panelTasks.Size.Height/Math.Max(mView.MinRowHeight, mView.GLayout.BarHeight); // количество видимых строк
				VisibleCount = gantt.mVisibleCount;
			}
			// Runs for both branches so the scroll bar range matches the range just set.
			SetHorizontal();

			mHeader = new DrawHeader(View, this.mTimescale, Date, mStartDate, mFinishDate, mDatePattern, panelHeader, -1);

			// The panels draw through these shared objects, so later SetDate calls on them move
			// what is painted.
			panelHeader.mDraw = mHeader;
			panelTasks.mDraw = mBackground;
			panelTasks.mGantt = gantt;

		}
		//
		// =======================================================================
		//
		protected override void Dispose(bool disposing)
		{
			// Only the components container is disposed here; the chart is disposed by the
			// explicit IDisposable.Dispose below.
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		//
		//===============================
		//
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.hScrollBar = new System.Windows.Forms.HScrollBar();
			this.GanttContextMenu = new System.Windows.Forms.ContextMenu();
			this.menuContextGridlines = new System.Windows.Forms.MenuItem();
			this.menuContextLayout = new System.Windows.Forms.MenuItem();
			this.menuContextNonworking = new System.Windows.Forms.MenuItem();
			this.menuContextProgressLines = new System.Windows.Forms.MenuItem();
			this.menuSeparator = new System.Windows.Forms.MenuItem();
			this.menuContextSplit = new System.Windows.Forms.MenuItem();
			this.toolTipHeader = new System.Windows.Forms.ToolTip(this.components);
			this.panelTasks = new PanelDB();
			this.panelHeader = new PanelDB();
			this.SuspendLayout();
			// 
			// hScrollBar
			// 
			this.hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.hScrollBar.Location = new System.Drawing.Point(0, 313);
			this.hScrollBar.Name = "hScrollBar";
			this.hScrollBar.Size = new System.Drawing.Size(320, 16);
			this.hScrollBar.TabIndex = 2;
			this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
			// 
			// GanttContextMenu
			// 
			this.GanttContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuContextGridlines,
																							  this.menuContextLayout,
																							  this.menuContextNonworking,
																							  this.menuContextProgressLines,
																							  this.menuSeparator,
																							  this.menuContextSplit});
			this.GanttContextMenu.Popup += new System.EventHandler(this.GanttContextMenu_Popup);
			// 
			// menuContextGridlines
			// 
			this.menuContextGridlines.Index = 0;
			this.menuContextGridlines.Text = "Gridlines...";
			this.menuContextGridlines.Click += new System.EventHandler(this.menuContextGridlines_Click);
			// 
			// menuContextLayout
			// 
			this.menuContextLayout.Index = 1;
			this.menuContextLayout.Text = "Layout...";
			this.menuContextLayout.Click += new System.EventHandler(this.menuContextLayout_Click);
			// 
			// menuContextNonworking
			// 
			this.menuContextNonworking.Index = 2;
			this.menuContextNonworking.Text = "&Nonworking Time...";
			this.menuContextNonworking.Click += new System.EventHandler(this.menuContextNonworking_Click);
			// 
			// menuContextProgressLines
			// 
			this.menuContextProgressLines.Index = 3;
			this.menuContextProgressLines.Text = "Progress Lines...";
			this.menuContextProgressLines.Click += new System.EventHandler(this.menuContextProgressLines_Click);
			// 
			// menuSeparator
			// 
			this.menuSeparator.Index = 4;
			this.menuSeparator.Text = "-";
			// 
			// menuContextSplit
			// 
			this.menuContextSplit.Index = 5;
			this.menuContextSplit.Text = "&Split";
			this.menuContextSplit.Click += new System.EventHandler(this.menuSplit_Click);
			// 
			// panelTasks
			// 
			this.panelTasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelTasks.ContextMenu = this.GanttContextMenu;
			this.panelTasks.Location = new System.Drawing.Point(0, 51);
			this.panelTasks.Name = "panelTasks";
			this.panelTasks.Size = new System.Drawing.Size(320, 262);
			this.panelTasks.TabIndex = 4;
			this.panelTasks.DoubleClick += new System.EventHandler(this.panelTasks_DoubleClick);
			this.panelTasks.MouseLeave += new System.EventHandler(this.panelTasks_MouseLeave);
			this.panelTasks.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelTasks_MouseMove);
			this.panelTasks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTasks_MouseDown);
			this.panelTasks.MouseEnter += new System.EventHandler(this.panelTasks_MouseEnter);
			// 
			// panelHeader
			// 
			this.panelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panelHeader.Location = new System.Drawing.Point(0, 0);
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new System.Drawing.Size(320, 51);
			this.panelHeader.TabIndex = 3;
			this.panelHeader.DoubleClick += new System.EventHandler(this.panelHeader_DoubleClick);
			this.panelHeader.MouseLeave += new System.EventHandler(this.panelHeader_MouseLeave);
			this.panelHeader.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseMove);
			this.panelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseDown);
			// 
			// GanttControl
			// 
			this.Controls.Add(this.hScrollBar);
			this.Controls.Add(this.panelTasks);
			this.Controls.Add(this.panelHeader);
			this.Name = "GanttControl";
			this.Size = new System.Drawing.Size(320, 329);
			this.Resize += new System.EventHandler(this.GanttControl_Resize);
			this.ResumeLayout(false);

		}
		//
		// =======================================================================
		//
		private void panelHeader_DoubleClick(object sender, EventArgs e)
		{
			// Goes through the application's active view, not this control's own ShowTimescale.
			Global.app.activeView.ShowTimescale();
		}
		//
		// =======================================================================
		//
		private void panelTasks_DoubleClick(object sender, System.EventArgs e)
		{
			// With no file there is no chart to hit-test.
			if(mFile == null)
				return;

			Point point;
			Point offset = new Point(0,0);

			// The local view shadows the mView field and is taken from the application's active
			// view.
			ViewData mView = Global.app.activeView.View;

			point = PointToClient(MousePosition);

			// The mouse point is in this control's coordinates, so the task rectangles are shifted
			// down by the header height.
			offset.Y += panelHeader.Height;

			int i = -1;
			// i follows the task list index so it can read the matching mCollapsed entry.
			foreach (Task task in mView.AllTasks)
			{
				i++;
				// Only tasks whose mCollapsed entry has level 0 are hit-tested.
				if(gantt.mCollapsed[i].Level == 0)
				{
					// The hit box runs from DrawStart to DrawFinish across and from the top offset
					// down by DrawHeight, all moved by DrawOffset; null tasks are skipped.
					if (point.X >= offset.X + task.DrawStart + task.DrawOffset.X && 
						point.X <= offset.X + task.DrawFinish + task.DrawOffset.X &&
						point.Y >= offset.Y + task.DrawOffset.Y &&
						point.Y <= offset.Y + task.DrawHeight + task.DrawOffset.Y &&
						!task.IsNull)
					{
						// The first task hit opens its info dialog and the search stops.
						Forms.TaskInfo ti = new Velvario.HPV_Solo.Forms.TaskInfo(task);
						ti.ShowDialog();
						ti.Dispose();
						break;
					}
				}
			}
		
		}
		//
		// =======================================================================
		//
		private void GanttControl_Resize(object sender, EventArgs e)
		{
			// Both panels repaint because their size sets how many units and rows are drawn.
			panelHeader.Invalidate();
			panelTasks.Invalidate();
		}
		//
		// =======================================================================
		//
		public void NumberOfRowsForRowChanged(int RowRealIndex, int NewNumberOfRows)
		{
			
			// Forwarded to the chart only when one exists.
			if(gantt != null) gantt.NumberOfRowsForRowChanged(RowRealIndex, NewNumberOfRows);
		}
		//
		// =======================================================================
		//
		public void Expand(int index, int count)
		{
			if(gantt != null)
			{
				// After the chart changes its rows, its visible count is copied here so the
				// VisibleCount setter can react.
				gantt.Expand(index, count);
				VisibleCount = gantt.mVisibleCount;
				
				if(this.AllowExpandCollapseInvalidate)
					panelTasks.Invalidate();
			}
		}
		//
		// =======================================================================
		//
		public void Collapse(int index, int count)
		{
			if(gantt != null)
			{
				gantt.Collapse(index, count);

				VisibleCount = gantt.mVisibleCount;

				if(this.AllowExpandCollapseInvalidate)
					panelTasks.Invalidate();
			}
		}
		//
		// =======================================================================
		//
		public void vScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// Without a chart there is nothing to scroll.
			if(gantt == null) 
				return;
		}
		//
		// =======================================================================
		//
		public void ScrollVTo(int index)
		{
			// Needs a chart; Invalidate then Update repaints the task panel at once instead of
			// waiting for the message loop.
			gantt.vScroll = index;
			panelTasks.Invalidate();
			panelTasks.Update();
		}
		//
		// =======================================================================
		//
		private void SetVertical()
		{
		}
		//
		// =======================================================================
		//
		private void hScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// In a split window the upper view's time scale is moved to the same position so both
			// panes stay in step.
			ScrollHTo(e.NewValue);

			if (Global.app.IsWindowSplit)
				Global.app.upperView.ScrollTimescaleTo(e.NewValue);


		}
		//
		// =======================================================================
		//
		public void ScrollLeft()
		{
			// ScrollHTo ignores the call at the edge of the range.
			ScrollHTo(this.hScrollBar.Value - 1);
		}
		//
		// =======================================================================
		//
		public void ScrollRight()
		{
			ScrollHTo(this.hScrollBar.Value + 1);
		}
		//
		// =======================================================================
		//
		public void ScrollHTo(int NewValue)
		{
			// The upper bound is the highest value a user can reach by dragging, Maximum -
			// LargeChange + 1; values outside the range are ignored and leave Date unchanged.
			if(NewValue < hScrollBar.Minimum || NewValue > hScrollBar.Maximum - hScrollBar.LargeChange + 1)
				return;
			
			// Date moves by the difference from the current position, so Date and the scroll value
			// must stay in step; e.g. going from 3 to 5 with a bottom-tier count of 2 adds 4
			// units.
			int i = (NewValue - hScrollBar.Value) * mTimescale.BottomTier.Count;
			Date = GanttUnit.AddUnit(Date, mTimescale.BottomTier.Units, i);

			// Set only after Date is computed, because the step above reads the old value.
			hScrollBar.Value = NewValue;
			if(gantt != null)
			{
				gantt.mDate = Date;
				gantt.mDrawBack.SetDate(Date);
			}
			if(panelHeader.mDraw != null)
			{
				panelHeader.mDraw.SetDate(Date);
				panelHeader.Invalidate();
			}
			if(panelTasks.mDraw != null)
			{
				panelTasks.mDraw.SetDate(Date);
				panelTasks.Invalidate();
			}
		}
		//
		// =======================================================================
		//
		public void SetHorizontal()
		{
			// Five positions below 0 let the view scroll before the aligned start; at position 0
			// Date equals mStart.
			hScrollBar.Minimum = -5;
			hScrollBar.Value = 0;

			// Maximum is the number of bottom-tier steps from mStart to mFinish, offset by the
			// minimum plus 19 positions; e.g. 30 steps give -5 + 30 + 19 = 44.
			hScrollBar.Maximum = hScrollBar.Minimum + GanttUnit.UnitsDifCount(mStart, mFinish, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count) + 9 + 10;
			// The position is derived from Date, so callers set Date first and then call this.
			hScrollBar.Value = GanttUnit.UnitsDifCount(mStart, Date, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count);
		}
		//
		// =======================================================================
		//
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// Without a chart the wheel is ignored.
			if(this.gantt == null) return;
		}
		//
		// =======================================================================
		//
		private void panelTasks_MouseEnter(object sender, System.EventArgs e)
		{

		}
		//
		// =======================================================================
		//
		private void panelTasks_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Clicks on the chart give focus to the grid, because the mouse handlers below act
			// only while it is focused.
			this.linkedGrid.Focus();
		}
		//
		// =======================================================================
		//
		private void panelTasks_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Highlighting follows the mouse only while the linked grid has focus.
			if(!linkedGrid.Focused)
				return;

			if(gantt==null) 
				return;

			// Every ScreenControl among the ancestors is told, not just the nearest; Y is turned
			// into this control's coordinates by adding the header height.
			for (Control p = this.Parent; p != null; p = p.Parent)
			{
				if ( p is ScreenControl )
				{
					((ScreenControl)p).RaiseHighlightMousePositionChanged((object)this, e.Y + panelHeader.Height);
				}
			}
		}
		//
		// =======================================================================
		//
		public void HighlightEventHandler(Object sender, HighlightEventArgs e)
		{
			// Without a chart there are no rows to highlight.
			if(this.gantt == null)
				return;
			
			int newHighlight = e.HighlightedRow;

			// The row is assigned only when it changes, so moving within one row does not set the
			// chart's highlight flags again.
			if(this.Highlight != newHighlight)
			{
				Highlight = newHighlight;
			}
			// Runs even when the row is unchanged.
			this.Update();
		}
		//
		// =======================================================================
		//
		private void panelTasks_MouseLeave(object sender, System.EventArgs e)
		{
			if(!linkedGrid.Focused)
				return;

			// -1 clears the highlight on the enclosing screens when the mouse leaves the chart.
			SetHighlight(-1);
		}
		//
		// =======================================================================
		//
		private void panelHeader_MouseDown(object sender, System.EventArgs e)
		{
			if(!linkedGrid.Focused)
				this.linkedGrid.Focus();

		}
		//
		// =======================================================================
		//
		private void SetHighlight(int _NewHighlite)
		{
			// Like the mouse handler, this sets the row on every ScreenControl ancestor.
			for (Control p = this.Parent; p != null; p = p.Parent)
			{
				if ( p is ScreenControl )
				{
					((ScreenControl)p).HightlightRow = _NewHighlite;
				}
			}
		}
		//
		// =======================================================================
		//
		public void ScrollHTo(System.DateTime mDate)
		{
			// The target date is put a little way in from the left edge: one unit back for months
			// or coarser, four units back for finer units.
			if(mTimescale.BottomTier.Units >= UnitsTypes.Months)
				Date = GanttUnit.AddUnit(mDate, mTimescale.BottomTier.Units, -1);
			else
				Date = GanttUnit.AddUnit(mDate, mTimescale.BottomTier.Units, -4);

			// The start is then aligned to a unit boundary, using the file's week start day, so a
			// file must be loaded.
			Date = GanttUnit.SetStart(Date, mTimescale.BottomTier.Units, 0, mFile.ProjectHeader.WeekStartDay);

			if(gantt!=null)
			{
				gantt.mDate = Date;
				gantt.mDrawBack.SetDate(Date);
			}
			if(panelHeader.mDraw != null)
			{
				panelHeader.mDraw.SetDate(Date);
				panelHeader.Invalidate();
			}
			if(panelTasks.mDraw != null)
			{
				panelTasks.mDraw.SetDate(Date);
				panelTasks.Invalidate();
			}

			// Called last so the scroll position is worked out from the new Date.
			SetHorizontal();
		}
		//
		// =======================================================================
		//
		public System.Windows.Forms.DialogResult ShowTimescale(byte mTabToStart)
		{
			// Returns Abort when this is the lower screen, when the application does not allow the
			// dialog, or with no file loaded.
			if (!this.Screen.IsLower == false)
				return DialogResult.Abort;
			if (Global.app.CanShowTimescaleDialog == false)
				return DialogResult.Abort;
			if(mFile == null)
				return DialogResult.Abort;

			// The dialog gets the live time scale object and the current Date; applying the result
			// is up to the caller.
			TimescaleDialog dlgTimescale = new TimescaleDialog(this.mView, mTimescale, mCalendars, mProjectCalendar, Date, mFile.ProjectHeader.StartDate, mFile.ProjectHeader.FinishDate, mFile.DatePattern, mTabToStart);
			DialogResult ret = dlgTimescale.ShowDialog();

			return ret;
		}
		//
		// =======================================================================
		//
		public void RedrawWindowToAccommodateTimescaleChanges()
		{
			int tmpValue;
			// The scroll position is saved because the range below is rebuilt and Date is reset to
			// mStart.
			tmpValue = hScrollBar.Value;

			// Needs a loaded file and chart; the range is recomputed from the project dates with
			// the possibly changed bottom tier.
			mStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);

			Date = mStart;

			gantt.mDate = Date;
			gantt.mDrawBack.SetDate(Date);
			// The header height follows the time scale height, which the dialog may have changed.
			this.panelHeader.Height = this.mTimescale.Height;
			this.panelTasks.Top = this.mTimescale.Height;
			this.panelTasks.Height = this.Height - this.mTimescale.Height;
			
			panelHeader.mDraw.SetDate(Date);
			// With Date at mStart this puts the scroll bar at 0.
			SetHorizontal();
			
			panelHeader.Invalidate();
			panelTasks.Invalidate();

			// Moves forward by the saved amount to return to the old position; if it is out of the
			// new range, ScrollHTo ignores it and the view stays at the start.
			this.ScrollHTo(tmpValue);
		}
		//
		// =======================================================================
		//
		public void ShowProgressLines()
		{
			// Progress line settings are created on the active view the first time they are
			// needed.
			if(Global.app.activeView.View.ProgressLines == null)
				Global.app.activeView.View.ProgressLines = new ProgressLines(mFile);

			Velvario.HPV_Solo.Forms.ProgressLinesForm frmProgressLines = new Velvario.HPV_Solo.Forms.ProgressLinesForm(Global.app.activeView.View.ProgressLines);
			// Only an OK result repaints the active view and its children.
			if(frmProgressLines.ShowDialog() == DialogResult.OK)
				Global.app.activeView.Invalidate(true);

			frmProgressLines.Dispose();
		}
		//
		// =======================================================================
		//		
		public void ShowLayout()
		{
			// Without a file there is no view to edit.
			if(mFile == null)
				return;
			
			Velvario.HPV_Solo.Forms.Layout layoutDialog = new Velvario.HPV_Solo.Forms.Layout(mView);
			layoutDialog.ShowDialog();
		}
		//
		// =======================================================================
		//
		private void menuContextLayout_Click(object sender, System.EventArgs e)
		{
			this.ShowLayout();
		}
		//
		// =======================================================================
		//
		public void ShowGridlines()
		{
			if(mFile == null)
				return;

			Velvario.HPV_Solo.Forms.GridlinesForm gridlinesDialog = new Velvario.HPV_Solo.Forms.GridlinesForm(mView);
			gridlinesDialog.ShowDialog();

		}
		//
		// =======================================================================
		//
		private void menuContextGridlines_Click(object sender, System.EventArgs e)
		{
			this.ShowGridlines();
		}
		//
		// =======================================================================
		//
		private void menuContextNonworking_Click(object sender, System.EventArgs e)
		{
			// On its Nonworking tab, with the redraw of Format > Timescale on OK.
			((SGanttChart)this.Screen).ShowTimescale(4);
		}
		//
		// =======================================================================
		//
		private void menuContextProgressLines_Click(object sender, System.EventArgs e)
		{
			// Same as the Tools menu command.
			this.ShowProgressLines();
		}
		//
		// =======================================================================
		//
		private void panelHeader_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Tooltips appear only while the linked grid has focus.
			if(!linkedGrid.Focused)
				return;

			// The header drawer maps the mouse to a tip point, and the Tip setter shows or removes
			// the tooltip.
			Tip = panelHeader.mDraw.GetTipPoint(e.X, e.Y);
		}
		//
		// =======================================================================
		//
		private void panelHeader_MouseLeave(object sender, System.EventArgs e)
		{
			if(!linkedGrid.Focused)
				return;

			// Clears the tooltip with the no-tip point.
			Tip = new Point(-1,-1);
		}
		//
		// =======================================================================
		//
		private Point Tip
		{
			set
			{
				// Only a change of point updates the tooltip, so moving within one tip area does
				// not reset it.
				if(mTip.X != value.X || mTip.Y != value.Y)
				{
					mTip = value;
					// A real point gets the drawer's text for that point; (-1, -1) removes every
					// tooltip of this control.
					if(mTip.X != (-1) && mTip.Y != (-1))
						toolTipHeader.SetToolTip(this.panelHeader, panelHeader.mDraw.GetTipText(mTip));
					else
						toolTipHeader.RemoveAll();
				}
			}
		}
		//
		// =======================================================================
		//
		public void ZoomIn()
		{
			// Each tier moves one unit finer, with each comparison made before the lower tier
			// changes: the top stops at the middle's unit, the middle at the bottom's unit, and
			// the bottom at unit 0.
			if(this.mTimescale.TopTier.Units != this.mTimescale.MiddleTier.Units)
			{
				this.mTimescale.TopTier.Units = this.mTimescale.TopTier.Units - 1;
				// Labels go back to the default format for the tier, 3 for top, 2 for middle, 1
				// for bottom.
				this.mTimescale.TopTier.Label = mFile.DatePattern.GetTimescaleDefaultID(3, mTimescale.TopTier.Units);
			}
			if(this.mTimescale.MiddleTier.Units != this.mTimescale.BottomTier.Units)
			{
				this.mTimescale.MiddleTier.Units = this.mTimescale.MiddleTier.Units - 1;
				this.mTimescale.MiddleTier.Label = mFile.DatePattern.GetTimescaleDefaultID(2, mTimescale.MiddleTier.Units);
			}
			if(this.mTimescale.BottomTier.Units != 0)
			{
				this.mTimescale.BottomTier.Units = this.mTimescale.BottomTier.Units - 1;
				this.mTimescale.BottomTier.Label = mFile.DatePattern.GetTimescaleDefaultID(1, mTimescale.BottomTier.Units);
			}
			// When GanttUnit.Compare rejects the bottom unit and count against the middle tier,
			// the bottom count is set to the middle's count.
			if(!GanttUnit.Compare(mTimescale.BottomTier.Units, mTimescale.BottomTier.Count, mTimescale.MiddleTier.Units, mTimescale.MiddleTier.Count))
				mTimescale.BottomTier.Count = mTimescale.MiddleTier.Count;

			// Needs a loaded file and chart; the range is rebuilt for the new bottom unit and the
			// view returns to the project start.
			mStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			Date = mStart;

			gantt.mDate = Date;
			gantt.mDrawBack.SetDate(Date);
			panelHeader.mDraw.SetDate(Date);
			SetHorizontal();

			panelHeader.Invalidate();
			panelTasks.Invalidate();
		}
		//
		// =======================================================================
		//
		public void ZoomOut()
		{
			// Each tier moves one unit coarser: the bottom stops at the middle's unit, and the
			// middle and top stop at Years.
			if(this.mTimescale.BottomTier.Units != this.mTimescale.MiddleTier.Units)
			{
				this.mTimescale.BottomTier.Units = this.mTimescale.BottomTier.Units + 1;
				this.mTimescale.BottomTier.Label = mFile.DatePattern.GetTimescaleDefaultID(1, mTimescale.BottomTier.Units);
			}
			if(this.mTimescale.MiddleTier.Units != UnitsTypes.Years)
			{
				this.mTimescale.MiddleTier.Units = this.mTimescale.MiddleTier.Units + 1;
				this.mTimescale.MiddleTier.Label = mFile.DatePattern.GetTimescaleDefaultID(2, mTimescale.MiddleTier.Units);
			}
			if(this.mTimescale.TopTier.Units != UnitsTypes.Years)
			{
				this.mTimescale.TopTier.Units = this.mTimescale.TopTier.Units + 1;
				this.mTimescale.TopTier.Label = mFile.DatePattern.GetTimescaleDefaultID(3, mTimescale.TopTier.Units);
			}
			// The same bottom and middle count check as in ZoomIn.
			if(!GanttUnit.Compare(mTimescale.BottomTier.Units, mTimescale.BottomTier.Count, mTimescale.MiddleTier.Units, mTimescale.MiddleTier.Count))
				mTimescale.BottomTier.Count = mTimescale.MiddleTier.Count;

			// As in ZoomIn, the view returns to the aligned project start.
			mStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			Date = mStart;

			gantt.mDate = Date;
			gantt.mDrawBack.SetDate(Date);
			panelHeader.mDraw.SetDate(Date);
			SetHorizontal();

			panelHeader.Invalidate();
			panelTasks.Invalidate();
		}
		//
		// =======================================================================
		//
		public bool ZoomInState()
		{
			// Zoom in is offered unless the middle tier is already at Minutes.
			bool enabled = !(mTimescale.MiddleTier.Units == UnitsTypes.Minutes);
			return enabled;
		}
		//
		// =======================================================================
		//
		public bool ZoomOutState()
		{
			// Zoom out is offered unless the bottom tier is already at Years.
			bool enabled =  !(mTimescale.BottomTier.Units == UnitsTypes.Years);
			return enabled;
		}
		//
		// =======================================================================
		//
		public void Zoom(System.Collections.ArrayList mSelectedItems)
		{
			// The dialog is shown only when the header is wider than 100 pixels, since it is given
			// that width.
			if(panelHeader.ClientSize.Width > 100)
			{
				ZoomGantt zoomDialog = new Velvario.HPV_Solo.Screens.Gantt_Chart.ZoomGantt(mTimescale, mFile.DatePattern, mSelectedItems, mFile.ProjectHeader.StartDate, mFile.ProjectHeader.FinishDate, panelHeader.ClientSize.Width, false);
				if(zoomDialog.ShowDialog() == DialogResult.OK)
				{
					// The dialog edits mTimescale in place, so on OK the range is rebuilt from it.
					mStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
					mFinish = GanttUnit.SetFinishCount(mStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
					Date = mStart;
					// The dialog's unitsOffset moves the start date, and SetHorizontal then places
					// the thumb to match.
					Date = GanttUnit.AddUnit(Date, mTimescale.BottomTier.Units, zoomDialog.unitsOffset);

					gantt.mDate = Date;
					gantt.mDrawBack.SetDate(Date);
					panelHeader.mDraw.SetDate(Date);
					SetHorizontal();

					panelHeader.Invalidate();
					panelTasks.Invalidate();
					// The screen is told to update its lower time scale after the change.
					this.Screen.SetLowerTimescale(true);
				}
			}
		}
		//
		// =======================================================================
		//
		public bool Print(Graphics g, Point startPoint, int startTask, int tasksCount, int pWidth, int pHeight, System.DateTime DateFrom, System.DateTime DateTo, Point Zoom, int HeaderHeight100Percent)
		{
			// Returns false with no chart; otherwise it passes on the chart's result.
			bool mGoOn = false;
			if(gantt!=null)
				mGoOn = gantt.Print(g, startPoint, startTask, tasksCount, pWidth, pHeight, DateFrom, DateTo, Zoom, HeaderHeight100Percent);
			return mGoOn;
		}
		//
		// =======================================================================
		//
		public void SetPrintStart()
		{
			// Resets the chart's print line marker to -1 before a print run.
			if(gantt != null)
				gantt.mPrevLine = -1;
		}
		//
		// =======================================================================
		//
		public void SetPrintRange(bool mRange, int mStart, int mFinish)
		{
			if(gantt != null)
			{
				// With no range the whole view is printed, from task 0 to the task count.
				if(mRange)
				{
					gantt.mPrintStartTask = mStart;
					gantt.mPrintFinishTask = mFinish;
				}
				else
				{
					gantt.mPrintStartTask = 0;
					gantt.mPrintFinishTask = mView.AllTasks.Count;
				}
			}
		}
		//
		// =======================================================================
		//
		public int ZoomFit(System.DateTime mStart, System.DateTime mFinish, int mFirstWidth, int mOthersWidth, int mPages)
		{
			System.DateTime ProjectStart, ProjectFinish;
			// When both dates are MinValue the project dates are used, aligned and padded by one
			// bottom-tier step on each side.
			if(mStart.Ticks == System.DateTime.MinValue.Ticks && mFinish.Ticks == System.DateTime.MinValue.Ticks)
			{
				ProjectStart = GanttUnit.SetStartCount(mFile.ProjectHeader.StartDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
				ProjectFinish = GanttUnit.SetFinishCount(ProjectStart, mFile.ProjectHeader.FinishDate, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
				ProjectStart = GanttUnit.AddUnit(ProjectStart, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count * -1);
				ProjectFinish = GanttUnit.AddUnit(ProjectFinish, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count);
			}
			else
			{
				ProjectStart = GanttUnit.SetStartCount(mStart, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
				ProjectFinish = GanttUnit.SetFinishCount(ProjectStart, mFinish, mTimescale.BottomTier.Units, mTimescale.BottomYearStartMonth, mTimescale.WeekStart, mTimescale.BottomTier.Count);
			}
			

			// i is the number of bottom-tier steps in the range that has to fit.
			int i = GanttUnit.UnitsDifCount(ProjectStart, ProjectFinish, mTimescale.BottomTier.Units, mTimescale.BottomTier.Count);
			int ZoomFactor;
			int TryNumber;
			int unitSize;
			int FirstUnitsCount;
			int UnitsCount;
			// Zoom percentages are tried from 100 down to 10, so the largest one that fits is
			// returned.
			for(TryNumber = 100; TryNumber >= 10; TryNumber--)
			{
				unitSize = GanttUnit.GetUnitSize(mTimescale, mFile.DatePattern, TryNumber);
				// Whole units that fit on the first page and on each later page at this zoom.
				FirstUnitsCount = mFirstWidth/unitSize;
				UnitsCount = mOthersWidth/unitSize;

				// It fits when the first page plus the rest hold more than i+1 units; e.g. i = 20,
				// one page 500 pixels wide and 22 pixel units give 22 > 21.
				if(FirstUnitsCount + (mPages - 1)*UnitsCount > i+1)
				{
					ZoomFactor = TryNumber;
					return ZoomFactor;
				}
			}
			// Falls back to 10 when no zoom fits.
			return 10;
		}
		//
		// =======================================================================
		//
		void System.IDisposable.Dispose()
		{
			// A call through an IDisposable reference reaches this method and disposes only the
			// chart.
			if(gantt != null)
				gantt.Dispose();
		}

		public void SetLanguage(bool ByPass)
		{			
			// The dictionary texts are used when ByPass is set or the language is not "En";
			// otherwise the English designer texts stay.
			if(ByPass || (!ByPass && Global.Language != "En"))
			{
				this.menuContextGridlines.Text = Global.lang.HPVDictionary["kFormat_Gridlines"].ToString();
				this.menuContextLayout.Text = Global.lang.HPVDictionary["kFormat_Layout"].ToString();
				this.menuContextNonworking.Text = Global.lang.HPVDictionary["kFRMTimescale_Nonwork"].ToString() + "...";
				this.menuContextProgressLines.Text = Global.lang.HPVDictionary["kTools_ProgressLines"].ToString();
				this.menuContextSplit.Text = Global.lang.HPVDictionary["kWindow_Split"].ToString();

			}
		}


		private void menuSplit_Click(object sender, System.EventArgs e)
		{
			// Passes the click to the application's split menu command, which both splits and
			// removes the split.
			Global.app.menuSplit_Activate(null, null);
		}

		private void GanttContextMenu_Popup(object sender, System.EventArgs e)
		{
			// The text is set each time the menu opens, so it shows whether choosing it will split
			// the window or remove the split.
			if (Global.app.IsWindowSplit)
			{
				this.menuContextSplit.Text = Global.lang.ValueForKey("kWindow_RemoveSplit");
			}
			else
			{
				this.menuContextSplit.Text = Global.lang.ValueForKey("kWindow_Split");
			}
		}
		//
		// =======================================================================
		//
		private void panelHeader_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
		//
		// =======================================================================
		//
	}
}
