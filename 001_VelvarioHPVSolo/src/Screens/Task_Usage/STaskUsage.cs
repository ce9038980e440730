/*
 * Shows a task usage screen: a task grid on the left and, beside it behind a splitter, a
 * time-phased usage panel with a timescale header and its own vertical and horizontal scroll bars.
 * Assigning MPPFileReference rebuilds the grid and the TaskUsageGen, which the usage panel, the
 * header and the print code all draw from. The horizontal bar value maps to the first shown date
 * in bottom-tier timescale steps. The vertical bar value counts visible rows and is mapped to an
 * index in the generator's TUInfoCol, with the grid scrolled to the same row. Expand and collapse
 * in the grid are forwarded to the generator, and in a split window horizontal scrolling and
 * splitter moves are copied to the other view. Printing reads a page layout that is built on first
 * use and kept until ResetPagesCounters discards it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Utils;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Velvario.HPV_Solo.Screens.Print;
using Velvario.PrintEngine;
using Velvario.HPV_Solo.Forms;

namespace Velvario.HPV_Solo.Screens.Task_Usage
{
    /// <summary>
    /// 	Summary description for TaskUsage.
    /// </summary>
    public class STaskUsage : ScreenControl, IDisposable, IPrintable
    {
        /// <summary>
        /// Used only as the header's starting height; the MPPFileReference setter later replaces it
        /// with the timescale's height.
        /// </summary>
        public const int UnitSizePixels = 50;
        /// <summary>
        /// First date shown in the usage panel, stored on the generator; setting it repaints this
        /// control and all its children.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return this.taskUsage.mStart;
            }
            set
            {
                this.taskUsage.mStart = value;
                Invalidate(true);
            }
        }
        /// <summary>
        /// Read-only; the generator supplies the end date and nothing here sets it.
        /// </summary>
        public DateTime FinishDate
        {
            get
            {
                return this.taskUsage.endDate;
            }
        }
        private int Pattern;
        /// <summary>
        /// Built in the constructor rather than in InitializeComponent, then docked into panelLeft;
        /// its visible rows set the rows drawn in the usage panel.
        /// </summary>
        public Screens.Common.GridControl mppTree;
        public bool needRefresh = true;

        /// <summary> 
        /// 	Required designer variable.
        /// </summary>
        private Container components = null;
        /// <summary>
        /// Replaced whenever MPPFileReference is set, and always the same instance as
        /// panelTaskUsage.taskUsage, so both must be updated together.
        /// </summary>
        public TaskUsageGen taskUsage;
        private VScrollBar vScrollBarTaskUsage;
        private HScrollBar hScrollBarTaskUsage;
        private PanelDB panelHeader;
        private MPPFile mppFile;
        private Panel panelLeft;
        private Splitter splitter;
        private Panel panelRight;
        public PanelTaskUsage panelTaskUsage;
        /// <summary>
        /// Guard flag: cleared while this code itself assigns the vertical bar's Value, so
        /// vScrollBarTaskUsage_ValueChanged does not run the scroll handler a second time.
        /// </summary>
        public bool vScrollBarTaskUsage_ScrollAllowed = true;
        /// <summary>
        /// Cleared during bulk expand or collapse so each per-row Collapse or Expand skips its
        /// visibility update; SetVisibleItems then runs once after the bulk call.
        /// </summary>
        private bool AllowSetVisible = true;

        /// <summary>
        /// InitializeComponent must run first, since it creates panelLeft and panelTaskUsage that
        /// the following lines use. The placeholder generator, built with no file or view, gives
        /// the panel and the handlers a non-null taskUsage until a file is assigned.
        /// </summary>
        public STaskUsage() : base()
        {

            //This call is required by the Windows.Forms Designer.
            InitializeComponent();

            this.mppTree = new Screens.Common.GridControl();
            this.mppTree.Name = "mppTree";
            // 
            // mppTree
            // 
            this.mppTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mppTree.BeforeCollapse += new Screens.Common.GridControl.RowBeforeCollapseDelegate(this.mppTree_BeforeCollapse);
            this.mppTree.BeforeExpand += new Screens.Common.GridControl.RowBeforeExpandDelegate(this.mppTree_BeforeExpand);
            this.mppTree.AfterCollapse += new Screens.Common.GridControl.RowAfterCollapseDelegate(this.gridControl_AfterCollapse);
            this.mppTree.AfterExpand += new Screens.Common.GridControl.RowAfterExpandDelegate(this.gridControl_AfterExpand);

            this.panelLeft.Controls.Add(this.mppTree);

            taskUsage = new TaskUsageGen(null, null, null, null, this);
            this.panelTaskUsage.taskUsage = taskUsage;

            // Hooked here in addition to the Scroll event, so Value changes made in code (GoToID,
            // for example) also scroll the grid and the usage panel.
            this.vScrollBarTaskUsage.ValueChanged += new System.EventHandler(this.vScrollBarTaskUsage_ValueChanged);

            SetOptions();

        }

        /// <summary> 
        /// 	Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed resources are released, and only on an explicit dispose; base.Dispose
            // always runs.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region " Component Designer generated code "

        /// <summary> 
        /// 	Required method for Designer support - do not modify 
        /// 	the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.splitter = new System.Windows.Forms.Splitter();
            this.panelTaskUsage = new Velvario.HPV_Solo.Screens.Task_Usage.PanelTaskUsage();
            this.vScrollBarTaskUsage = new System.Windows.Forms.VScrollBar();
            this.hScrollBarTaskUsage = new System.Windows.Forms.HScrollBar();
            this.panelHeader = new Velvario.HPV_Solo.Screens.Gantt_Chart.PanelDB();
            this.SuspendLayout();
            // 
            // panelLeft
            // 
            this.panelLeft.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(241, 576);
            this.panelLeft.TabIndex = 6;
            // 
            // splitter
            // 
            this.splitter.BackColor = System.Drawing.SystemColors.Control;
            this.splitter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.splitter.Location = new System.Drawing.Point(241, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(4, 576);
            this.splitter.TabIndex = 5;
            this.splitter.TabStop = false;
            this.splitter.DoubleClick += new EventHandler(this.splitter_DoubleClick);
            this.splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter_SplitterMoved);
            
            // 
            // panelRight
            // 
            this.panelRight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(246, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(750, 576);
            this.panelRight.TabIndex = 4;
            // 
            // panelTaskUsage
            // 
            this.panelTaskUsage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTaskUsage.Location = new System.Drawing.Point(246, 0);
            this.panelTaskUsage.Name = "panelTaskUsage";
            this.panelTaskUsage.Size = new System.Drawing.Size(750, 576);
            this.panelTaskUsage.TabIndex = 3;
            this.panelTaskUsage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelTaskUsage_MouseMove);
            this.panelTaskUsage.MouseLeave += new System.EventHandler(this.panelTaskUsage_MouseLeave);
            this.panelTaskUsage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTaskUsage_MouseDown);

            // 
            // vScrollBarTaskUsage
            // 
            this.vScrollBarTaskUsage.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBarTaskUsage.Location = new System.Drawing.Point(980, 0);
            this.vScrollBarTaskUsage.Name = "vScrollBarTaskUsage";
            this.vScrollBarTaskUsage.Size = new System.Drawing.Size(16, 560);
            this.vScrollBarTaskUsage.TabIndex = 1;
            this.vScrollBarTaskUsage.Resize += new System.EventHandler(this.vScrollBarTaskUsage_Resize);
            this.vScrollBarTaskUsage.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarTaskUsage_Scroll);
            // 
            // hScrollBarTaskUsage
            // 
            this.hScrollBarTaskUsage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBarTaskUsage.Location = new System.Drawing.Point(246, 560);
            this.hScrollBarTaskUsage.Minimum = -2;
            this.hScrollBarTaskUsage.Name = "hScrollBarTaskUsage";
            this.hScrollBarTaskUsage.Size = new System.Drawing.Size(750, 16);
            this.hScrollBarTaskUsage.TabIndex = 2;
            this.hScrollBarTaskUsage.Resize += new System.EventHandler(this.hScrollBarTaskUsage_Resize);
            this.hScrollBarTaskUsage.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarTaskUsage_Scroll);
            // 
            // panelHeader
            // 
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(246, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(734, UnitSizePixels);
            this.panelHeader.TabIndex = 0;
            this.panelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelHeader_MouseDown);
            this.panelRight.Controls.Add(this.panelHeader);
            this.panelRight.Controls.Add(this.hScrollBarTaskUsage);
            this.panelRight.Controls.Add(this.panelTaskUsage);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.splitter);

            this.Controls.Add(this.vScrollBarTaskUsage);
            this.Controls.Add(this.panelLeft);
            this.Name = "STaskUsage";
            this.Size = new System.Drawing.Size(996, 576);
            this.Load += new System.EventHandler(this.TaskUsage_Load);
            this.HighlightMousePositionChanged += new ScreenControl.HighlightEventHandler(this.STaskUsage_HighlightMousePositionChanged);
            this.ResumeLayout(false);
        }
        
		/// <summary>
		/// Cached print layout; null until the GridTimescaleViewsPrintComputations property first
		/// builds it, and set back to null by ResetPagesCounters.
		/// </summary>
		private Velvario.HPV_Solo.Screens.Print.GridTimescaleViewsPrintComputations _GridTimescaleViewsPrintComputations;
        #endregion

        private void TaskUsage_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Setting a file rebuilds the whole screen: the grid first, then the timescale and header
        /// sizes, a new generator wired to the panel, header and horizontal bar, and finally a
        /// reset of both scroll positions.
        /// </summary>
        [Browsable(false)]
        public MPPFile MPPFileReference
        {
            get
            {
                return this.mppFile;
            }
            set
            {
                this.mppFile = value;
                // The grid must be initialised before the vertical range is set, because that
                // range is derived from the grid's ItemsCount.
                this.mppTree.Init(this.mppFile, this.View, base.AllTasks);
                this.vScrollBarTaskUsage.Value = 0;
                this.vScrollBarTaskUsage.Maximum = 9 + this.mppTree.ItemsCount;

                try
                {
                    if (this.taskUsage != null)
                    {
                        // The old generator's double-click handler is detached before the
                        // generator is replaced, so the header stops calling into the discarded
                        // instance.
                        this.panelHeader.DoubleClick -= this.taskUsage.panelHeader_DoubleClick;
                    }
                    // The outgoing generator's timescale is carried into the view, except when
                    // IsLower is set; any exception in this block is ignored and the rebuild
                    // continues.
                    if (this.taskUsage != null && this.taskUsage.mTimescale != null && !this.IsLower)
                    {
                        this.View.Timescale = this.taskUsage.mTimescale;
                    }
                }
                catch
                {
                }

                // The header takes the timescale's height and the usage panel starts directly
                // below it, using the rest of the control's height.
                this.panelHeader.Height = this.View.Timescale.Height;

                this.panelTaskUsage.Top = this.View.Timescale.Height;
                this.panelTaskUsage.Height = this.Height - this.View.Timescale.Height;

                // Both fields are pointed at one new generator, so the panel and this screen read
                // the same state.
                this.panelTaskUsage.taskUsage = new TaskUsageGen(this.mppFile, this.View, this.panelTaskUsage, this.panelHeader, this);
                this.taskUsage = this.panelTaskUsage.taskUsage;
                this.taskUsage.panelHeader = this.panelHeader;
                // Removing before adding keeps exactly one subscription, even if the handler was
                // already attached.
                this.taskUsage.panelHeader.DoubleClick -= this.taskUsage.panelHeader_DoubleClick;
                this.taskUsage.panelHeader.DoubleClick += new EventHandler(this.taskUsage.panelHeader_DoubleClick);

                this.taskUsage.panelUsage = this.panelTaskUsage;
                this.taskUsage.hScrollBar = this.hScrollBarTaskUsage;

                // SetHorizontal needs hScrollBar, which is assigned just above, so these two steps
                // cannot be swapped.
                this.taskUsage.SetHorizontal();
                this.panelHeader.mDraw = taskUsage.mHeader;

                this.RefillTaskUsage();
            }
        }

        /// <summary>
        /// Returns when there is no generator or no unit (the constructor's placeholder, for
        /// instance). Otherwise both bars go back to 0 and the unit's date is shifted by the change
        /// from the last recorded hScroll: with hScroll 5 and the bar now at 0, ChangeDate(-5) is
        /// called and hScroll becomes 0.
        /// </summary>
        private void RefillTaskUsage()
        {
            if (taskUsage == null || taskUsage.unit == null)
                return;
            try
            {
                this.hScrollBarTaskUsage.Value = 0;
                // The vertical Value change goes through vScrollBarTaskUsage_ValueChanged, which
                // resets the grid and the row index too.
                this.vScrollBarTaskUsage.Value = 0;
                this.SetVScrollMax();
                this.SetHScrollMax();
                this.panelTaskUsage.taskUsage = this.taskUsage;
                this.panelTaskUsage.taskUsage.unit.ChangeDate(this.hScrollBarTaskUsage.Value - this.panelTaskUsage.taskUsage.hScroll);
                this.panelTaskUsage.taskUsage.hScroll = this.hScrollBarTaskUsage.Value;
                this.panelTaskUsage.Invalidate();
            }
            catch (Exception exc)
            {
                // Failures are reported through ErrorHandler with this screen's name and are not
                // thrown on.
                ErrorHandler.ShowError(this.Name, "RefillTaskUsage", exc);
            }
        }

        /// <summary>
        /// In a split window the upper view is moved to the same bar value, so both timescales show
        /// the same dates.
        /// </summary>
        private void hScrollBarTaskUsage_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            ScrollHTo(e.NewValue);
            if(Global.app.IsWindowSplit)
                Global.app.upperView.ScrollTimescaleTo(e.NewValue);
        }

        /// <summary>
        /// Does nothing without a generator, when the value does not change, or when the value
        /// falls outside Minimum to Maximum - LargeChange + 1, the highest value the thumb can
        /// reach. StartDate moves by the difference times the bottom tier's Count, in the bottom
        /// tier's units.
        /// </summary>
        private void ScrollHTo(int NewValue)
        {
            if (this.taskUsage != null && NewValue != this.hScrollBarTaskUsage.Value)
            {
                if (NewValue < this.hScrollBarTaskUsage.Minimum || NewValue > this.hScrollBarTaskUsage.Maximum - this.hScrollBarTaskUsage.LargeChange + 1)
                {
                    return;
                }

                // Example: moving from 3 to 5 with a bottom tier of 2 days gives dif = 4, so
                // StartDate moves 4 days later; moving back gives a negative dif.
                int dif = (NewValue - this.hScrollBarTaskUsage.Value) * this.taskUsage.mTimescale.BottomTier.Count;
                StartDate = GanttUnit.AddUnit(StartDate, this.taskUsage.mTimescale.BottomTier.Units, dif);
                this.hScrollBarTaskUsage.Value = NewValue;

                // The header keeps its own date, so it has to be told the new start and repainted
                // apart from the usage panel.
                if (this.panelHeader.mDraw != null)
                {
                    this.panelHeader.mDraw.SetDate(StartDate);
                    this.panelHeader.Invalidate();
                }

                if (this.panelTaskUsage != null)
                {
                    // Both start fields on the generator are set to the same date so they cannot
                    // drift apart.
                    this.panelTaskUsage.taskUsage.mStart = this.panelTaskUsage.taskUsage.startDate = StartDate;
                    this.panelTaskUsage.Invalidate();
                }
            }
        }
        /// <summary>
        /// Maps a bar value, which counts visible rows, to an index in TUInfoCol by walking forward
        /// and counting visible entries until the count equals NewValue. Example: visibility [true,
        /// false, true, true] with NewValue 2 stops at index 3, the first row left after two
        /// visible rows are skipped. If NewValue exceeds the visible count, the index ends at
        /// Count.
        /// </summary>
        private void vScrollBarTaskUsage_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // Nothing is done until the generator has built its row list.
            if (this.taskUsage.TUInfoCol == null)
                return;
            // This range check uses the full Maximum, unlike the horizontal check, which subtracts
            // LargeChange.
            if (e.NewValue < this.vScrollBarTaskUsage.Minimum || e.NewValue > this.vScrollBarTaskUsage.Maximum)
                return;
            int oldIndex = 0;
            int scrollPostion = 0;

            for (oldIndex = 0; oldIndex < this.taskUsage.TUInfoCol.Count; oldIndex++)
            {
                if (scrollPostion == e.NewValue)
                    break;
                if (this.taskUsage.TUInfoCol[oldIndex].isVisible)
                    scrollPostion++;
            }

            (this.mppTree as GridControl).ScrollVTo(e.NewValue);
            this.taskUsage.vScroll = oldIndex;
            // The flag stays cleared around the Value assignment so ValueChanged does not call
            // back into this handler.
            vScrollBarTaskUsage_ScrollAllowed = false;
            this.vScrollBarTaskUsage.Value = e.NewValue;
            vScrollBarTaskUsage_ScrollAllowed = true;
            this.panelTaskUsage.Invalidate();
            // Update paints at once rather than waiting for the next paint message, so the rows
            // follow the thumb while it is dragged.
            this.panelTaskUsage.Update();
        }
        /// <summary>
        /// Converts a grid row index into a bar value by the offset from the grid's current real
        /// position: with the grid at 10, index 14 and the bar at 10, the bar goes to 14. Targets
        /// outside the bar's range are ignored.
        /// </summary>
        public override void ScrollVTo(int index)
        {
            int dif = index - (this.mppTree as GridControl).vScrollBar_Value_Real;
            int NewValue = this.vScrollBarTaskUsage.Value + dif;
            if (NewValue >= this.vScrollBarTaskUsage.Minimum && NewValue <= this.vScrollBarTaskUsage.Maximum)
            {
                vScrollBarTaskUsage_Scroll(this.vScrollBarTaskUsage, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.ThumbPosition, NewValue));
            }
        }

        /// <summary>
        /// Runs only for changes that did not come from the scroll handler itself; the flag is
        /// cleared around the call so the Value assignment inside it cannot recurse.
        /// </summary>
        private void vScrollBarTaskUsage_ValueChanged(object sender, EventArgs e)
        {
            if (vScrollBarTaskUsage_ScrollAllowed)
            {
                this.vScrollBarTaskUsage_ScrollAllowed = false;
                vScrollBarTaskUsage_Scroll(this.vScrollBarTaskUsage, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.ThumbPosition, vScrollBarTaskUsage.Value));
                this.vScrollBarTaskUsage_ScrollAllowed = true;
            }
        }

        /// <summary>
        /// Resizing changes how many rows fit, so the range is recomputed and the panel repainted.
        /// </summary>
        private void vScrollBarTaskUsage_Resize(object sender, System.EventArgs e)
        {
            this.SetVScrollMax();
            this.panelTaskUsage.Invalidate();
        }

        private void hScrollBarTaskUsage_Resize(object sender, System.EventArgs e)
        {
            this.SetHScrollMax();
            this.panelTaskUsage.Invalidate();
        }

        /// <summary>
        /// With a loaded file the generator computes the horizontal range. Without one, a fixed
        /// range up to 100 is used and Value is set to Minimum or 0, whichever is larger (0 with
        /// the designer's Minimum of -2).
        /// </summary>
        private void SetHScrollMax()
        {
            try
            {
                if (this.panelTaskUsage.taskUsage != null && this.panelTaskUsage.taskUsage.mFile != null)
                {
                    this.panelTaskUsage.taskUsage.SetHorizontal();
                }
                else
                {
                    this.hScrollBarTaskUsage.Maximum = 100;
                    this.hScrollBarTaskUsage.Value = Math.Max(0, this.hScrollBarTaskUsage.Minimum);
                }
            }
            catch (Exception exc)
            {
                ErrorHandler.ShowError(this.Name, "SetHScrollMax", exc);
            }
        }

        private void SetVScrollMax()
        {
        }

        public override void AutoFilterActivate(bool Active)
        {
            this.mppTree.AutoFilterButtons_Activate(Active);
        }

        #region Splitter

        /// <summary>
        /// Snaps the splitter to a grid column edge. It starts from column 0's width, then adds the
        /// widths of the columns after those scrolled off to the left until the total reaches the
        /// current position, and adds 5. Example: widths 40, 100, 120, no grid scroll and position
        /// 150 give 40, 140, then 260, so the splitter goes to 265.
        /// </summary>
        private void splitter_DoubleClick(object sender, EventArgs e)
        {
            
            if (mppTree != null && mppTree.TColumns != null)
            {
                int SplitPos = mppTree.TColumns[0].Width;
                for (int i=mppTree.hScrollBar.Value+1;i<mppTree.TColumns.Count;i++)
                {
                    if( SplitPos >= splitter.SplitPosition )
                        break;
                    SplitPos += mppTree.TColumns[i].Width;
                }
                splitter.SplitPosition = SplitPos + 5;
            }
        }

        /// <summary>
        /// In a split window each view passes its new splitter position to the other view, provided
        /// that view has a splitter.
        /// </summary>
        private void splitter_SplitterMoved(object sender, EventArgs e)
        {
            if (this == Global.app.upperView && Global.app.IsWindowSplit && Global.app.lowerView.HasSplitter)
                Global.app.lowerView.UpdateSplitterPosition(this.splitter.SplitPosition);
            if (this == Global.app.lowerView && Global.app.IsWindowSplit && Global.app.upperView.HasSplitter)
                Global.app.upperView.UpdateSplitterPosition(this.splitter.SplitPosition);


        }
        #endregion

        public override ArrayList GetSelectedItems()
        {
            return this.mppTree.SelectedItems;
        }

        public ArrayList GetSelectedTasks()
        {
            return this.mppTree.SelectedTasks;
        }

        /// <summary>
        /// The lower view gets its row list from outside. Reassigning the same file through
        /// MPPFileReference rebuilds the grid and generator with that list.
        /// </summary>
        public override void SetVisibleListItemsForLowerView(ArrayList visibleItems)
        {
            AllTasks = visibleItems;
            Filled = true;
            taskUsage.firstTime = true;
            MPPFileReference = mppFile;
            this.Invalidate(true);
        }

        #region Inherited methods
        /// <summary>
        /// A null file leaves the screen unchanged. Resource data is reprocessed before the base
        /// fill. AllTasks must be set before MPPFileReference, because the setter passes
        /// base.AllTasks to the grid.
        /// </summary>
        public override void Fill(MPPFile mFile, String ViewName)
        {
            if (mFile == null)
                return;
            mFile.reprocessResourceData();
            base.Fill(mFile, ViewName);
            AllTasks = this.View.AllTasks;
            Filled = true;
            taskUsage.firstTime = true;
            MPPFileReference = mFile;

            this.SetOptions();
            this.Invalidate(true);
        }

        /// <summary>
        /// Capability flags that ScreenControl reads to enable commands for this screen.
        /// </summary>
        protected override void SetOptions()
        {
            this.CanGoTo = true;
            this.CanCollapse = true;
            this.CanExpand = true;
            this.HasTimescale = true;
            this.HasZoom = true;
            this.CanInsert = true;
            this.HasSort = true;
            this.CanFilter = true;
            this.CanAutoFilter = true;
            this.CanViewTaskNotes = true;
            this.CanViewTaskInformation = true;
            this.CanPrint = true;
            this.CanCopy = true;
            this.CanGoToTask = true;
            this.CanChangeTable = true;
            this.CanGroup = true;
            this.HasSplitter = true;
            this.CanSelectAll = true;
        }

        public override bool CopyToClipboard()
        {
            return this.mppTree.CopyToClipboard();
        }

        public override void InsertColumn()
        {
            this.mppTree.InsertColumn();
        }

        public override void RefreshTable()
        {
            this.mppTree.RefreshColumns();
        }

        /// <summary>
        /// Unlike the other expand and collapse commands, this keeps the current scroll position
        /// after recomputing visibility.
        /// </summary>
        public override void DefaultExpand()
        {
            base.DefaultExpand();
            AllowSetVisible = false;
            this.mppTree.CollapseAndExpandBecauseOfTasks();
            AllowSetVisible = true;

            this.taskUsage.SetVisibleItems();
        }

        /// <summary>
        /// The grid expands with per-row visibility updates turned off. Visibility is then
        /// recomputed once, and scrolling to 0 resets the grid, the row index and the panel
        /// together.
        /// </summary>
        public override void ExpandAll()
        {
            AllowSetVisible = false;
            this.mppTree.ExpandAll();
            AllowSetVisible = true;

            this.taskUsage.SetVisibleItems();
            this.vScrollBarTaskUsage_Scroll(this.vScrollBarTaskUsage, new ScrollEventArgs(ScrollEventType.ThumbPosition, 0));
        }

        public override void CollapseAll()
        {
            AllowSetVisible = false;
            this.mppTree.CollapseAll();
            AllowSetVisible = true;

            this.taskUsage.SetVisibleItems();
            this.vScrollBarTaskUsage_Scroll(this.vScrollBarTaskUsage, new ScrollEventArgs(ScrollEventType.ThumbPosition, 0));
        }

        public override void ExpandSelected()
        {
            AllowSetVisible = false;
            this.mppTree.ExpandSelected();
            AllowSetVisible = true;

            this.taskUsage.SetVisibleItems();
            this.vScrollBarTaskUsage_Scroll(this.vScrollBarTaskUsage, new ScrollEventArgs(ScrollEventType.ThumbPosition, 0));
        }

        public override void CollapseSelected()
        {
            AllowSetVisible = false;
            this.mppTree.CollapseSelected();
            AllowSetVisible = true;

            this.taskUsage.SetVisibleItems();
            this.vScrollBarTaskUsage_Scroll(this.vScrollBarTaskUsage, new ScrollEventArgs(ScrollEventType.ThumbPosition, 0));
        }

        public override void ShowLevel(int level)
        {
            AllowSetVisible = false;
            this.mppTree.ShowLevel(level);
            AllowSetVisible = true;

            this.taskUsage.SetVisibleItems();
            this.vScrollBarTaskUsage_Scroll(this.vScrollBarTaskUsage, new ScrollEventArgs(ScrollEventType.ThumbPosition, 0));
        }

        /// <summary>
        /// Refills from the application's current file under the current view name, but only after
        /// a first fill.
        /// </summary>
        public override void ApplyOptions()
        {
            if (this.Filled)
                Fill(Global.app.mFile, this.View.Name);
        }

        /// <summary>
        /// Both sides are redrawn only when the timescale dialog returns OK; the lower timescale is
        /// then updated through the generator's Screen.
        /// </summary>
        public override void ShowTimescale()
        {
            DialogResult a = this.taskUsage.ShowTimescale();
            if (a == DialogResult.OK)
            {
                this.taskUsage.RedrawWindowToAccommodateTimescaleChanges();
                this.mppTree.RedrawWindowToAccommodateTimescaleChanges();
                this.taskUsage.Screen.SetLowerTimescale(true);
            }
        }

        protected override bool ZoomInState()
        {
            return this.taskUsage.ZoomInState();
        }

        protected override bool ZoomOutState()
        {
            return this.taskUsage.ZoomOutState();
        }

        /// <summary>
        /// Zoom changes the timescale, so the lower view's timescale is updated after it.
        /// </summary>
        public override void ZoomIn()
        {
            this.taskUsage.ZoomIn();
            this.SetLowerTimescale(true);
        }

        public override void ZoomOut()
        {
            this.taskUsage.ZoomOut();
            this.SetLowerTimescale(true);
        }

        /// <summary>
        /// Zooms the timescale to fit the rows selected in the grid.
        /// </summary>
        public override void ShowZoom()
        {
            this.taskUsage.Zoom(this.mppTree.SelectedItems);
        }

        /// <summary>
        /// A filled screen that is moved to a new parent is refilled before the base handler runs.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (this.Parent != null && Filled && mppFile!=null)
            {
                this.ApplyOptions();
            }
            base.OnParentChanged(e);
        }

        public override void SelectAll()
        {
            this.mppTree.SelectAll(true);
        }

        protected override bool HideState()
        {
            return this.mppTree.HideState();
        }

        public override void HideColumn()
        {
            this.mppTree.HideColumn();
        }
        #endregion

        #region GridControl events

        /// <summary>
        /// The generator mirrors the grid's collapse and updates row visibility itself only when
        /// AllowSetVisible is set.
        /// </summary>
        private void gridControl_AfterCollapse(int Index, int Count)
        {
            this.taskUsage.Collapse(Index, AllowSetVisible);
            this.panelTaskUsage.Invalidate();
        }

        private void gridControl_AfterExpand(int Index, int Count)
        {
            this.taskUsage.Expand(Index, AllowSetVisible);
            this.panelTaskUsage.Invalidate();
        }

        #endregion
        /// <summary>
        /// Based on the grid's item count; HasDataToPrint uses the row collection's count.
        /// </summary>
        public override bool HasPrintData()
        {
            return (this.mppTree.ItemsCount > 0);
        }

        /// <summary>
        /// An assignment in the focused row's Tag2 takes precedence over a task in Tag. Each dialog
        /// is modal and disposed when it closes; null tasks open nothing.
        /// </summary>
        public override void TaskInformation()
        {
            if (this.mppTree.FocusedCell != null)
            {
                if (this.mppTree.FocusedCell.PRow.Tag2 is ResourceAssignment)
                {
                    ResourceAssignment r = (ResourceAssignment) this.mppTree.FocusedCell.PRow.Tag2;
                    AssignmentInfo a = new AssignmentInfo(r, ClassType.Project);
                    a.ShowDialog();
                    a.Dispose();
                    return;
                }
                else if (this.mppTree.FocusedCell.PRow.Tag != null && this.mppTree.FocusedCell.PRow.Tag is Task)
                {
                    Task t = (Task)this.mppTree.FocusedCell.PRow.Tag;
                    if (!t.IsNull)
                    {
                        TaskInfo d = new TaskInfo(t);
                        d.ShowDialog();
                        d.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Same choice as TaskInformation, except that both dialogs are opened with their notes
        /// option.
        /// </summary>
        public override void TaskNotes()
        {

            if (this.mppTree.FocusedCell != null)
            {
                if (this.mppTree.FocusedCell.PRow.Tag2 is ResourceAssignment)
                {
                    ResourceAssignment r = (ResourceAssignment) this.mppTree.FocusedCell.PRow.Tag2;
                    AssignmentInfo a = new AssignmentInfo(r, ClassType.ResourceAssignment, AssignmentInfoEnum.Notes);
			        a.ShowDialog();
			        a.Dispose();
                    return;
                }
                else if (this.mppTree.FocusedCell.PRow.Tag is Task)
                {
                    Task t = (Task)this.mppTree.FocusedCell.PRow.Tag;
                    if (!t.IsNull)
                    {
                        TaskInfo d = new TaskInfo(t, TaskInfoEnum.Notes);
                        d.ShowDialog();
                        d.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// One bar step in either direction; ScrollHTo ignores steps that leave the range, so
        /// repeated calls stop at either end.
        /// </summary>
        public override void ScrollTimescaleLeft()
        {
            this.ScrollHTo(this.hScrollBarTaskUsage.Value - 1);
        }

        public override void ScrollTimescaleRight()
        {
            this.ScrollHTo(this.hScrollBarTaskUsage.Value + 1);
        }

        public override void ScrollTimescaleTo(int index)
        {
            this.ScrollHTo(index);
        }
        /// <summary>
        /// Sets the raw Maximum only; the usable top is still Maximum - LargeChange + 1.
        /// </summary>
        public override void SetScrollBarMaximumValue(int maxValue)
        {
            this.hScrollBarTaskUsage.Maximum = maxValue;
        }

        public override int GetScrollBarMaximumValue()
        {
            return this.hScrollBarTaskUsage.Maximum;
        }

        /// <summary>
        /// SetHorizontal may move Value, so the previous position is saved and put back afterwards.
        /// </summary>
        public override void ResetScrollBarMaximumValueToDefault()
        {
            int old = this.hScrollBarTaskUsage.Value;
            this.panelTaskUsage.taskUsage.SetHorizontal();
            this.hScrollBarTaskUsage.Value = old;
        }

        public override void ActionsAfterActivated()
        {
            base.ActionsAfterActivated();

            DefaultExpand();

            mppTree.Focus();
        }

        public override bool CanResizeRowsInGrid
        {
            get
            {
                return false;   
            }
        }

        /// <summary>
        /// Focus is always passed on to the grid, which handles keyboard input for this screen.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            mppTree.Focus();
        }

        private void mppTree_BeforeCollapse(int Index)
        {
        }

        private void mppTree_BeforeExpand(int Index)
        {
        }


        //this changes the date to the start of the day of the selected task.
        public override void GoToTask()
        {
            // The bar value is the number of bottom-tier steps from project start to the task's
            // start day, minus 1, clamped to the reachable range. If UnitsDifCount returns 3, the
            // bar goes to 2. The Scroll handler is used so a split window's upper view follows.
            if(mppTree.FocusedCell != null && mppTree.FocusedCell.PRow.Tag != null && mppTree.FocusedCell.PRow.Tag is Task)
            {
                Task t = (Task)mppTree.FocusedCell.PRow.Tag;
                if(!t.IsNull)
                {
                    hScrollBarTaskUsage_Scroll(hScrollBarTaskUsage, new ScrollEventArgs(ScrollEventType.ThumbPosition, Math.Max(this.hScrollBarTaskUsage.Minimum, Math.Min(this.hScrollBarTaskUsage.Maximum - this.hScrollBarTaskUsage.LargeChange + 1, -1 + GanttUnit.UnitsDifCount(mppFile.ProjectHeader.StartDate, t.Start.Date, taskUsage.mTimescale.BottomTier.Units, taskUsage.mTimescale.BottomTier.Count)))));
                }
            }
        }

        /// <summary>
        /// The position is assigned only when it differs, so repeated calls with the same position
        /// change nothing.
        /// </summary>
        public override void UpdateSplitterPosition(int newSplitPosition)
        {
            if (this.splitter.SplitPosition != newSplitPosition)
            {
                this.splitter.SplitPosition = newSplitPosition;
            }
        }
        public override int GetSplitPosition()
        {
            return this.splitter.SplitPosition;
        }

        public override void HideTimescaleScrollBar()
        {
            this.hScrollBarTaskUsage.Hide();
        }

        public override void UnhideTimescaleScrollBar()
        {
            this.hScrollBarTaskUsage.Show();
        }
        public override int GetTimescaleScrollBarValue()
        {
            return this.hScrollBarTaskUsage.Value;
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the grid and the generator before the base control.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this.mppTree != null)
                ((IDisposable)this.mppTree).Dispose();
            this.taskUsage.Dispose();
            base.Dispose();
        }

        #endregion

        /// <summary>
        /// The highlight event's Y coordinate is turned into a grid row, which is stored on the
        /// generator for drawing and then passed on to the grid.
        /// </summary>
        private void STaskUsage_HighlightMousePositionChanged(object sender, HighlightEventArgs e)
        {
            this.taskUsage.HightlightedRow = (mppTree as GridControl).GetRowAt(e.HighlightedRow);
            this.panelTaskUsage.Update();
            (this.mppTree as GridControl).HighlightEventHandler(sender, e);

        }

        private void panelTaskUsage_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Mouse movement highlights a row only while the grid has focus.
            if ((mppTree as GridControl).Focused) RaiseHighlightMousePositionChanged(this, e.Y);
        }

        private void panelTaskUsage_MouseLeave(object sender, EventArgs e)
        {
            // -1 is passed when the mouse leaves the panel.
            RaiseHighlightMousePositionChanged(this, -1);
        }

        /// <summary>
        /// Clicks on the usage panel or the header move focus to the grid, which keeps keyboard
        /// control.
        /// </summary>
        private void panelTaskUsage_MouseDown(object sender, EventArgs e)
        {
            mppTree.Focus();
        }

        private void panelHeader_MouseDown(object sender, EventArgs e)
        {
            mppTree.Focus();
        }

        #region IPrintable Members
		/// <summary>
		/// Built on first access with the current page settings, grid, timescale and splitter
		/// position, with a wait cursor shown while it is computed; later reads get the cached
		/// layout.
		/// </summary>
		public GridTimescaleViewsPrintComputations GridTimescaleViewsPrintComputations
		{
			get
			{
				if (this._GridTimescaleViewsPrintComputations == null)
				{
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					this._GridTimescaleViewsPrintComputations = GridTimescaleViewsPrintComputations.GetGridTimescaleViewsPrintComputationsFor(this.PageSettings, this.mppTree, this.taskUsage.mTimescale, this.splitter.SplitPosition, -1);
					this.Cursor = System.Windows.Forms.Cursors.Default;
				}
				return this._GridTimescaleViewsPrintComputations;
			}
		}

		/// <summary>
		/// Any cached layout is discarded, then a fresh one is built at the start of each print
		/// run.
		/// </summary>
		void IPrintable.PrintStart(Rectangle UsefullPageSize)
		{
			ResetPagesCounters();
			GridTimescaleViewsPrintComputations tempVar = this.GridTimescaleViewsPrintComputations;
		}
        /// <summary>
        /// The layout is released and the cache cleared, so the next print run rebuilds it.
        /// </summary>
        void IPrintable.PrintEnd()
        {
			this.GridTimescaleViewsPrintComputations.Dispose();
            ResetPagesCounters();
        }
		/// <summary>
		/// This and the other page-count properties read the cached layout and build it if needed.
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
            get
            {
                return this.mppTree.TRows.Count > 0;
            }
        }
		public int NumberOfRows
		{
			get
			{
				return this.GridTimescaleViewsPrintComputations.NumberOfRows;
			}
		}
		public void ResetPagesCounters()
		{
			if (this._GridTimescaleViewsPrintComputations != null) this._GridTimescaleViewsPrintComputations.Dispose();
			this._GridTimescaleViewsPrintComputations = null;
		}

		/// <summary>
		/// The print name comes from the project header's tab value.
		/// </summary>
		string IPrintable.Name
		{
			get
			{
				return this.mppTree.mFile.ProjectHeader.ProjectTab;
			}
		}

		/// <summary>
		/// Each page's info is either a grid-and-timescale page or a notes page. Shared
		/// ScreenControl page printing runs first, then the content for that page type.
		/// </summary>
		public void PrintPage(PrintPageEventArgs e, int index)
		{
			ScreenControl.PrintPage(this, ref e, this,index);
			object pageInfo = this.GridTimescaleViewsPrintComputations.PagesInfo[index];
            if (pageInfo is PageInfoGridTimescale)
            {
                PageInfoGridTimescale pageInfoGTS = (PageInfoGridTimescale)pageInfo;

				#region Print Grid
                // Stays 0 when the page has no grid, so the timescale then starts at the left
                // margin and uses the full width.
                int gridPageWidth = 0;
                if (pageInfoGTS.IncludesGrid)
                {
                    this.mppTree.Print(e.Graphics, e.MarginBounds.Location, pageInfoGTS.GridZoom, pageInfoGTS.GridRowsIndexes, pageInfoGTS.GridColumnsIndexes);
                    gridPageWidth = pageInfoGTS.GridColumnsWidth(this.mppTree.TColumns); 
                }
				#endregion

				#region Print Timescale

                if (pageInfoGTS.IncludesTimescale)
                {
                    // The timescale starts to the right of the printed grid and fills the rest of
                    // the margin width, clipped so drawing cannot spill onto the grid; the old
                    // clip is restored afterwards.
                    Point TimeScalePosition = e.MarginBounds.Location;
                    TimeScalePosition.Offset(gridPageWidth, 0);

                    Size TimescaleSize = new Size(e.MarginBounds.Width - gridPageWidth, pageInfoGTS.UsedHeigth);
                    Region oldClip = e.Graphics.Clip;
                    e.Graphics.SetClip(new Rectangle(TimeScalePosition, TimescaleSize));
                    // Header height is scaled by the vertical zoom percent: a 40-pixel timescale
                    // at Zoom.Y 50 prints 20 pixels high, and the usage rows start just below it.
                    DrawHeader a = new DrawHeader(this.View, this.taskUsage.mTimescale, pageInfoGTS.Start, this.mppFile.ProjectHeader.StartDate, this.mppFile.ProjectHeader.FinishDate, this.mppFile.DatePattern, null, this.taskUsage.mTimescale.Height * pageInfoGTS.Zoom.Y / 100);
                    a.Print(e.Graphics, TimeScalePosition, pageInfoGTS.Start, pageInfoGTS.TimescaleZoomX, pageInfoGTS.Zoom.Y, (17 * pageInfoGTS.Zoom.Y) / 100);
                    TimeScalePosition.Offset(0, (this.taskUsage.mTimescale.Height * pageInfoGTS.Zoom.Y) / 100);

                    // The usage spans the page's start plus Count times TimescaleColumns
                    // bottom-tier steps: with a bottom tier of 1 week and 12 columns, that is 12
                    // weeks. Passing the page's first grid row keeps usage rows aligned with grid
                    // rows.
                    pageInfoGTS.IsTimescaleBlank = this.taskUsage.DrawTasksUsage(e.Graphics, TimeScalePosition, pageInfoGTS.Start, GanttUnit.AddUnit(pageInfoGTS.Start, this.taskUsage.mTimescale.BottomTier.Units, this.taskUsage.mTimescale.BottomTier.Count * pageInfoGTS.TimescaleColumns), TimescaleSize.Width, TimescaleSize.Height, (int)pageInfoGTS.GridRowsIndexes[0], pageInfoGTS.TimescaleZoomX, pageInfoGTS.Zoom.Y, true); 
                    e.Graphics.SetClip(oldClip, CombineMode.Replace);
                }
				#endregion

				#region Print Border Rectangle
				// The border covers the full margin width but only the height the page actually
				// uses.
				e.Graphics.DrawRectangle(Pens.Black, e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, pageInfoGTS.UsedHeigth);
				#endregion

				#region Print Legend
				// On a page with grid or timescale, a 100-pixel band at the bottom is painted
				// white and the legend drawn in it; otherwise the whole page is a legend page.
				if(pageInfoGTS.IncludesLegend)
				{
                    if (pageInfoGTS.IncludesGrid || pageInfoGTS.IncludesTimescale)
                    {
                        Rectangle LegendRectangle = e.MarginBounds;
                        LegendRectangle = new Rectangle(LegendRectangle.Left, e.MarginBounds.Bottom - 100, e.MarginBounds.Width, 100);
                        e.Graphics.FillRectangle(Brushes.White, LegendRectangle);
                        this.PrintLegend(e, LegendRectangle);
                    }
                    else
                        this.PrintLegendPage(null,e);
				}
				#endregion
            }

            if (pageInfo is PageInfoNotes)
            {
                PageInfoNotes pageInfoN = (PageInfoNotes)pageInfo;
                NotesPrintComputations.PrintPage(e, pageInfoN.Lines, pageInfoN.Zoom);
            }
        }

		/// <summary>
		/// Blank flags live on the cached page info, so they are lost when the layout is reset.
		/// </summary>
		public bool IsPageBlank(int index)
		{
			return ((PageInfoBase)this.GridTimescaleViewsPrintComputations.PagesInfo[index]).IsBlank;
		}

		public void SetPageIsBlank(int index)
		{
			((PageInfoBase)this.GridTimescaleViewsPrintComputations.PagesInfo[index]).IsBlank = true;
		}

		/// <summary>
		/// Uses the printer's default page settings, not this screen's PageSettings object
		/// directly.
		/// </summary>
		PageSettings IPrintable.PageSettings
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
		/// Selects the visible task whose VisibleID matches and sets the bar to one row above it,
		/// clamped to Minimum; ValueChanged then scrolls the grid and the panel. A match as the
		/// sixth visible row (index 5) gives Value 4. The loop does not stop at a match, so the
		/// last matching visible task decides.
		/// </summary>
		public override void GoToID(Object mObject, int mID)
		{
			int index = 0;
			foreach(Screens.Common.TRow r in mppTree.TRows)
			{
				if(r.Visible && r.Tag is Task)
				{
					Task t = r.Tag as Task;
					if(t.VisibleID == mID)
					{
						mppTree.KeyControl = false;
						mppTree.SelectRow(r);
						vScrollBarTaskUsage.Value = Math.Max(vScrollBarTaskUsage.Minimum,index-1);
						mppTree.Invalidate();
					}
				}
				// The index counts only visible rows, so it matches the scroll-bar position.
				if (r.Visible)
					index++;
			}
		}

        /// <summary>
        /// Dates before project start go to the first position and dates after finish to the last
        /// reachable one. Other dates use the bottom-tier step count from project start without the
        /// -1 used by GoToTask, clamped, through the Scroll handler so a split view follows.
        /// </summary>
        public override void GoToDate(DateTime mDate)
        {
            // The bounds come from the application's current file, while the step count below uses
            // this screen's mppFile.
            DateTime minDate = Global.app.mFile.ProjectHeader.StartDate;
            DateTime maxDate = Global.app.mFile.ProjectHeader.FinishDate;
            int result = DateTime.Compare(mDate,minDate);
            if (result < 0)
            {
                ScrollHTo(hScrollBarTaskUsage.Minimum);
                return;
            }
            result = DateTime.Compare(maxDate,mDate);
            if(result < 0)
            {
                ScrollHTo(hScrollBarTaskUsage.Maximum - hScrollBarTaskUsage.LargeChange + 1);
                return;
            }
            hScrollBarTaskUsage_Scroll(hScrollBarTaskUsage, new ScrollEventArgs(ScrollEventType.ThumbPosition, Math.Max(this.hScrollBarTaskUsage.Minimum, Math.Min(this.hScrollBarTaskUsage.Maximum - this.hScrollBarTaskUsage.LargeChange + 1, GanttUnit.UnitsDifCount(mppFile.ProjectHeader.StartDate, mDate, taskUsage.mTimescale.BottomTier.Units, taskUsage.mTimescale.BottomTier.Count)))));
        }
    }
}
