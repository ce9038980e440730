/*
 * Shows a resource graph as two docked panels, a resource side on the left and a timescale side on
 * the right, divided by a splitter and each with its own horizontal scroll bar. Fill builds one
 * ResGraph and hands it to the inner panels of both controls, so the two sides always draw the
 * same generated state. The left bar sets resGraph.hScrollLeft and the right bar sets
 * resGraph.hScroll. Every scroll, zoom, timescale or resize path then calls Generate with the
 * right panel's client size and invalidates both sides. Fill must run before those paths, since
 * most of them use resGraph and mppFile directly. Printing runs through PrintStart/Print on page
 * events or through IPrintable, which uses a cached ResourceGraphPrintComputations.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using Velvario.HPV_Solo.Screens.Print;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Forms;
using Velvario.PrintEngine;

namespace Velvario.HPV_Solo.Screens.Resource_Graph
{
	public class SResourceGraph : ScreenControl , IDisposable, IPrintable
	{
        /// <summary>
        /// Built lazily by the ResourceGraphPrintComputations property and disposed by its setter
        /// whenever it is replaced or cleared.
        /// </summary>
        private ResourceGraphPrintComputations _ResourceGraphPrintComputations = null;

		private int Pattern;
		/// <summary>
		/// Set by Fill; the zoom and timescale resets read the project start date from it, and
		/// IPrintable.Name reads the project tab from it.
		/// </summary>
		MPPFile mppFile;
		/// <summary>
		/// Recreated on every Fill and shared by reference with controlLeft.panel and
		/// controlRight.panel.
		/// </summary>
		public ResGraph	resGraph;

		private System.Windows.Forms.Panel panelLeft;
		private System.Windows.Forms.HScrollBar hScrollBarLeft;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.HScrollBar hScrollBarRight;
        private ResourceGraphControlLeft controlLeft;
        private ResourceGraphControlRight controlRight;
        private System.Windows.Forms.Splitter splitter;
        private System.ComponentModel.Container components = null;

        public SResourceGraph()
		{
			//Required for Windows Form Designer support
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this.panelLeft = new System.Windows.Forms.Panel();
            this.controlLeft = new Velvario.HPV_Solo.Screens.Resource_Graph.ResourceGraphControlLeft();
            this.hScrollBarLeft = new System.Windows.Forms.HScrollBar();
            this.splitter = new System.Windows.Forms.Splitter();
            this.panelRight = new System.Windows.Forms.Panel();
            this.controlRight = new Velvario.HPV_Solo.Screens.Resource_Graph.ResourceGraphControlRight();
            this.hScrollBarRight = new System.Windows.Forms.HScrollBar();
            this.panelLeft.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLeft
            // 
            this.panelLeft.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelLeft.Controls.Add(this.controlLeft);
            this.panelLeft.Controls.Add(this.hScrollBarLeft);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(214, 352);
            this.panelLeft.TabIndex = 2;
            // 
            // controlLeft
            // 
            this.controlLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlLeft.Location = new System.Drawing.Point(0, 0);
            this.controlLeft.Name = "controlLeft";
            this.controlLeft.Size = new System.Drawing.Size(210, 332);
            this.controlLeft.TabIndex = 1;
            this.controlLeft.Resize += new System.EventHandler(this.controlLeft_Resize);
            // 
            // hScrollBarLeft
            // 
            this.hScrollBarLeft.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBarLeft.Location = new System.Drawing.Point(0, 332);
            this.hScrollBarLeft.Name = "hScrollBarLeft";
            this.hScrollBarLeft.Size = new System.Drawing.Size(210, 16);
            this.hScrollBarLeft.TabIndex = 0;
            this.hScrollBarLeft.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarLeft_Scroll);
            this.hScrollBarLeft.ValueChanged += new System.EventHandler(this.hScrollBarLeft_ValueChanged);
            // 
            // splitter
            // 
            this.splitter.Location = new System.Drawing.Point(214, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(3, 352);
            this.splitter.TabIndex = 5;
            this.splitter.TabStop = false;
            this.splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter_SplitterMoved);
            // 
            // panelRight
            // 
            this.panelRight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelRight.Controls.Add(this.controlRight);
            this.panelRight.Controls.Add(this.hScrollBarRight);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(217, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(127, 352);
            this.panelRight.TabIndex = 4;
            // 
            // controlRight
            // 
            this.controlRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlRight.Location = new System.Drawing.Point(0, 0);
            this.controlRight.Name = "controlRight";
            this.controlRight.Size = new System.Drawing.Size(123, 332);
            this.controlRight.TabIndex = 1;
            this.controlRight.Resize += new System.EventHandler(this.controlRight_Resize);
            // 
            // hScrollBarRight
            // 
            this.hScrollBarRight.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBarRight.Location = new System.Drawing.Point(0, 332);
            this.hScrollBarRight.Name = "hScrollBarRight";
            this.hScrollBarRight.Size = new System.Drawing.Size(123, 16);
            this.hScrollBarRight.TabIndex = 0;
            this.hScrollBarRight.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarRight_Scroll);
            // 
            // SResourceGraph
            // 
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.panelLeft);
            this.Name = "SResourceGraph";
            this.Size = new System.Drawing.Size(344, 352);
            this.Load += new System.EventHandler(this.SResourceGraph_Load);
            this.VisibleChanged += new System.EventHandler(this.SResourceGraph_VisibleChanged);
            this.panelLeft.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Setting Value in code, as GoToID does, raises ValueChanged but not Scroll, so this
		/// routes it into the same handler; BarLeftScrollHTo ignores unchanged values, so firing
		/// both events costs nothing.
		/// </summary>
		private void hScrollBarLeft_ValueChanged(object sender, EventArgs e)
		{
			hScrollBarLeft_Scroll(hScrollBarLeft, new ScrollEventArgs(ScrollEventType.ThumbPosition, hScrollBarLeft.Value));
		}
		/// <summary>
		/// Left and Right step the resource bar by one; Alt+Left and Alt+Right step the timescale
		/// bar. The upper bound Maximum - LargeChange + 1 is the highest value the thumb can reach:
		/// Maximum 29 with LargeChange 10 stops at 20. Handled keys return false instead of
		/// reaching the base handler.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			switch(keyData)
			{
				case Keys.Left:
					if(hScrollBarLeft.Value > hScrollBarLeft.Minimum)
					{
						hScrollBarLeft.Value--;
						BarLeftScrollHTo(hScrollBarLeft.Value);
					}
					return false;
				case Keys.Right:
					if(hScrollBarLeft.Value < hScrollBarLeft.Maximum - hScrollBarLeft.LargeChange + 1)
					{
						hScrollBarLeft.Value++;
						BarLeftScrollHTo(hScrollBarLeft.Value);
					}
					return false;
				case Keys.Left | Keys.Alt:
					if(hScrollBarRight.Value > hScrollBarRight.Minimum)
					{
						hScrollBarRight.Value--;
						// Routing through the Scroll handler, rather than BarRightScrollHTo, also
						// forwards the new value to the upper view when the window is split.
						hScrollBarRight_Scroll(null, new ScrollEventArgs(ScrollEventType.EndScroll, hScrollBarRight.Value));
					}
					return false;
				case Keys.Right | Keys.Alt:
					if(hScrollBarRight.Value < hScrollBarRight.Maximum - hScrollBarRight.LargeChange + 1)
					{
						hScrollBarRight.Value++;
						hScrollBarRight_Scroll(null, new ScrollEventArgs(ScrollEventType.EndScroll, hScrollBarRight.Value));
					}
					return false;
			}
			return base.ProcessDialogKey(keyData);
		}
		/// <summary>
		/// With 25 visible items, LargeChange 10 and resStart 0, Maximum becomes 33, so the
		/// reachable value 24 puts the last item on the first row. When the graph is empty, Maximum
		/// equals LargeChange - 1, so the thumb fills the track and Value can only be 0.
		/// </summary>
		public override void SetVisibleListItemsForLowerView(ArrayList visibleItems)
		{
			resGraph.SetVisibleResources(visibleItems);
			hScrollBarLeft.Minimum = 0;
			if(resGraph.isEmpty) hScrollBarLeft.Maximum = hScrollBarLeft.LargeChange - 1;
			else hScrollBarLeft.Maximum = visibleItems.Count - 1 + (hScrollBarLeft.LargeChange - 1) - resGraph.resStart;
			hScrollBarLeft.Value = 0;
			resGraph.hScrollLeft = 0;
			// Generate gets true on every path that changes the resource rows and false on those
			// that only move or rescale the timescale.
			resGraph.Generate(controlRight.panel.ClientSize.Width,controlRight.panel.ClientSize.Height,true);

            controlLeft.Invalidate(true);
            controlRight.Invalidate(true);
            this.Invalidate(true);
		}
		public override ArrayList GetSelectedItems()
		{
			return resGraph.selectedItems;
		}
		
		/// <summary>
		/// Returns at once on a null file. On the first fill only, when advanced print settings
		/// exist, their page settings are switched to landscape. A new ResGraph must be given to
		/// both panels before Generate and before the scroll ranges read isEmpty and resStart.
		/// </summary>
		public override void Fill(MPPFile mFile, string ViewName)
		{
            if (mFile == null) return;
            mFile.reprocessResourceData();
			base.Fill(mFile, ViewName);
            if (!this.Filled)
            {
                if (View.AdvancedPrintSettings != null)
                {
                    PageSettings page = new PageSettings(((Velvario.Print.AdvancedPrintSettings)View.AdvancedPrintSettings).GetPrinterSettings());
                    page.Landscape = true;
                    ((Velvario.Print.AdvancedPrintSettings)View.AdvancedPrintSettings).SetPageSettings(page);
                }
            }
			Filled = true;
			mppFile = mFile;
			
			resGraph = new ResGraph(mFile, View);
        	controlLeft.panel.resGraph = resGraph;
        	controlRight.panel.resGraph = resGraph; 

			hScrollBarLeft.Minimum = 0;
			if(resGraph.isEmpty) hScrollBarLeft.Maximum = hScrollBarLeft.LargeChange - 1;
			else hScrollBarLeft.Maximum = View.AllResources.Count - 1 + (hScrollBarLeft.LargeChange - 1) - resGraph.resStart;
			hScrollBarLeft.Value = 0;
			resGraph.hScrollLeft = 0;

			// ChangeDate takes a step delta, so hScroll and the unit's date both move two steps
			// back together, matching the scroll bar value -2 set below.
			resGraph.hScroll = -2;
			resGraph.unit.ChangeDate(resGraph.hScroll);
			// This range is temporary so that Value can be set to -2 without leaving the bar's
			// range; the real Maximum is known only after Generate.
			hScrollBarRight.Minimum = -5;
			hScrollBarRight.Maximum = 100;
			hScrollBarRight.Value = resGraph.hScroll;

			resGraph.Generate(controlRight.panel.ClientSize.Width,controlRight.panel.ClientSize.Height,true);

			// Adding LargeChange - 1 makes the reachable value equal to GetHSteps: 40 steps with
			// LargeChange 10 gives Maximum 49 and a top value of 40.
			hScrollBarRight.Maximum = resGraph.GetHSteps(controlRight.panel.ClientSize.Width) + hScrollBarRight.LargeChange - 1;

            controlLeft.panel.Show();
            controlRight.panel.Show();

            controlLeft.Invalidate(true);
            controlRight.Invalidate(true);
            SetOptions();
            this.Invalidate(true);
            this.Focus();
		}
		protected override bool ZoomInState()
		{
			return resGraph.zoom.IsLastIn();
		}
		protected override bool ZoomOutState()
		{
			return resGraph.zoom.IsLastOut();
		}
		/// <summary>
		/// Resets the view to two steps before the project start. The unit date is reset to the
		/// start first, so the -2 delta is measured from the start and not from the old position.
		/// </summary>
		public override void ZoomIn()
		{
			resGraph.zoom.Decrease();
			resGraph.hScroll = -2;
			resGraph.unit.hDate = new DateTime(mppFile.ProjectHeader.StartDate.Ticks);
			resGraph.unit.ChangeDate(resGraph.hScroll);
			resGraph.Generate(controlRight.panel.ClientSize.Width,controlRight.panel.ClientSize.Height,false);
			hScrollBarRight.Maximum = resGraph.GetHSteps(controlRight.panel.ClientSize.Width) + hScrollBarRight.LargeChange - 1;
			controlRight.Invalidate(true);
			controlLeft.Invalidate(true);
		}
		public override void ZoomOut()
		{
			resGraph.zoom.Increase();
			resGraph.hScroll = -2;
			resGraph.unit.hDate = new DateTime(mppFile.ProjectHeader.StartDate.Ticks);
			resGraph.unit.ChangeDate(resGraph.hScroll);
			resGraph.Generate(controlRight.panel.ClientSize.Width,controlRight.panel.ClientSize.Height,false);
			hScrollBarRight.Maximum = resGraph.GetHSteps(controlRight.panel.ClientSize.Width) + hScrollBarRight.LargeChange - 1;
			controlRight.Invalidate(true);
			controlLeft.Invalidate(true);
		}
		
		/// <summary>
		/// Does nothing before Fill. The zoom dialog receives the panel width first. Value is
		/// clamped to the current range before Maximum is recomputed, because assigning a value
		/// outside the range throws.
		/// </summary>
		public override void ShowZoom()
		{
			if(resGraph == null) return;
			resGraph.zoom.viewSize = controlRight.panel.ClientSize.Width;
			resGraph.zoom.ShowDialog();
			resGraph.hScroll = -2;
			resGraph.unit.hDate = new DateTime(mppFile.ProjectHeader.StartDate.Ticks);
			resGraph.unit.ChangeDate(resGraph.hScroll);
			hScrollBarRight.Value = Math.Min(Math.Max(resGraph.hScroll,hScrollBarRight.Minimum), hScrollBarRight.Maximum);
			resGraph.Generate(controlRight.panel.ClientSize.Width,controlRight.panel.ClientSize.Height,false);
			hScrollBarRight.Maximum = resGraph.GetHSteps(controlRight.panel.ClientSize.Width) + hScrollBarRight.LargeChange - 1;
			controlRight.Invalidate(true);
			controlLeft.Invalidate(true);
		}
		
		protected override void SetOptions()
		{
			CanGoTo				= true;
			HasTimescale		= true;
			HasZoom				= true;
			HasSort				= true;
			CanFilter			= true;
			CanAutoFilter		= false;
			CanPrint			= true;
			CanViewTaskInformation		= true;
			CanViewTaskNotes				= true;
			HasSplitter			= true;
		}
		
		/// <summary>
		/// After the timescale dialog, the view restarts at the bar's minimum of -5 steps before
		/// the project start, and zoom.Update aligns the zoom with the unit's chosen indexes. The
		/// final clamp keeps at least one page of range: if GetHSteps were -7, max would be 2,
		/// below -5 + 10, so it becomes 4.
		/// </summary>
		public override void ShowTimescale()
		{
			resGraph.unit.ShowDialog();
			hScrollBarRight.Minimum = -5;
			hScrollBarRight.Maximum = 1;
			resGraph.hScroll = -5;
			resGraph.unit.hDate = new DateTime(mppFile.ProjectHeader.StartDate.Ticks);
			resGraph.unit.ChangeDate(resGraph.hScroll);
			hScrollBarRight.Value = resGraph.hScroll;
			resGraph.zoom.Update(resGraph.unit.topUnitsIndex, resGraph.unit.bottomUnitsIndex, resGraph.unit.sizeIndex);
			resGraph.Generate(controlRight.panel.ClientSize.Width,controlRight.panel.ClientSize.Height,false);
			int max = resGraph.GetHSteps(controlRight.panel.ClientSize.Width) + hScrollBarRight.LargeChange - 1;
			if (max < hScrollBarRight.Minimum + hScrollBarRight.LargeChange )
				max = hScrollBarRight.Minimum + hScrollBarRight.LargeChange - 1;
			hScrollBarRight.Maximum = max;
			controlRight.Invalidate(true);
			controlLeft.Invalidate(true);
		}
		
		/// <summary>
		/// Rebuilds from the application's current file and active view, but only when this screen
		/// has already been filled.
		/// </summary>
		public override void ApplyOptions()
		{
			if(Filled)
			{
				Fill(Global.app.mFile, Global.app.activeView.View.Name);
			}
		}
		
		/// <summary>
		/// When the screen is placed in a new parent after being filled, it refills so it reflects
		/// the current options; the base handler runs on every path.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			if(this.Parent != null)
			{
				if(Filled)
				{
					if(mppFile != null)
					{
						ApplyOptions();
					}
					base.OnParentChanged (e);
					return;
				}
			}
			base.OnParentChanged (e);
		}
        /// <summary>
        /// Assigns only when the position differs, so mirroring a position that already matches
        /// changes nothing.
        /// </summary>
        public override void UpdateSplitterPosition(int newSplitPosition)
        {
            if (splitter.SplitPosition != newSplitPosition)
                splitter.SplitPosition = newSplitPosition;
        }
        public override int GetSplitPosition()
        {
            return splitter.SplitPosition;
        }
        public override void HideTimescaleScrollBar()
        {
            hScrollBarRight.Hide();
        }
        public override void UnhideTimescaleScrollBar()
        {
            hScrollBarRight.Show();
        }
        public override int GetTimescaleScrollBarValue()
        {
            return hScrollBarRight.Value;
        }
        /// <summary>
        /// Moves the graph before setting Value, so the delta is taken from the old hScroll.
        /// Setting Value raises no Scroll event, and the right bar has no ValueChanged handler, so
        /// nothing is forwarded back to the other view.
        /// </summary>
        public override void ScrollTimescaleTo(int hScroll)
        {
            BarRightScrollHTo(hScroll);
            hScrollBarRight.Value = hScroll;
        }
        public override void SetScrollBarMaximumValue(int maxValue)
        {
            hScrollBarRight.Maximum = maxValue;
        }
        public override int GetScrollBarMaximumValue()
        {
            return hScrollBarRight.Maximum;
        }
        public override void ResetScrollBarMaximumValueToDefault()
        {
            hScrollBarRight.Maximum = resGraph.GetHSteps(controlRight.panel.ClientSize.Width) + hScrollBarRight.LargeChange - 1;
        }

		
		#region handles

		private void hScrollBarLeft_Scroll(object sender, ScrollEventArgs e)
		{
			BarLeftScrollHTo(e.NewValue);
		}
		/// <summary>
		/// Does nothing before Fill or when the row offset has not changed. Otherwise it
		/// regenerates, repaints and reports resGraph.selectedItems as the new selection.
		/// </summary>
		private void BarLeftScrollHTo(int NewValue)
		{
			if(resGraph != null && NewValue - resGraph.hScrollLeft != 0)
			{
				resGraph.hScrollLeft = NewValue;
				resGraph.Generate(controlRight.panel.ClientSize.Width,controlRight.panel.ClientSize.Height,true);
				controlLeft.Invalidate(true);
				controlRight.Invalidate(true);
                RaiseSelectionChanged(this, resGraph.selectedItems);
			}
		}
		/// <summary>
		/// When the window is split, the upper view follows this bar. If this screen is itself the
		/// upper view, the forwarded call finds hScroll already equal and only resets Value.
		/// </summary>
		private void hScrollBarRight_Scroll(object sender, ScrollEventArgs e)
		{
			BarRightScrollHTo(e.NewValue);
            if (Global.app.IsWindowSplit == true)
                Global.app.upperView.ScrollTimescaleTo(e.NewValue);
		}
		/// <summary>
		/// ChangeDate receives the difference before hScroll is updated: going from -2 to 3 shifts
		/// the date by 5 steps.
		/// </summary>
		private void BarRightScrollHTo(int NewValue)
		{
			if(resGraph != null && NewValue - resGraph.hScroll != 0)
			{
				resGraph.unit.ChangeDate(NewValue - resGraph.hScroll);
				resGraph.hScroll = NewValue;
				resGraph.Generate(controlRight.panel.ClientSize.Width,controlRight.panel.ClientSize.Height,false);
				controlRight.Invalidate(true);
				controlLeft.Invalidate(true);
			}
		}

		#region resizing
		private void controlLeft_Resize(object sender, EventArgs e)
		{
			if(resGraph != null && resGraph.ok)
			{
				controlLeft.Invalidate(true);
			}
		}
		/// <summary>
		/// If the step count for the new width falls below the current position, both the date and
		/// the offset are pulled back to that count. Any failure while assigning the bar value is
		/// swallowed, and Maximum is recomputed right after.
		/// </summary>
		private void controlRight_Resize(object sender, EventArgs e)
		{
			if(resGraph != null && resGraph.ok)
			{
				int x = resGraph.GetHSteps(controlRight.panel.ClientSize.Width);
				if(x < resGraph.hScroll)
				{
					resGraph.unit.ChangeDate(x - resGraph.hScroll);
					resGraph.hScroll = x;
					try
					{
						hScrollBarRight.Value = resGraph.hScroll;
					}
					catch{}
				}
				resGraph.Generate(controlRight.panel.ClientSize.Width,controlRight.panel.ClientSize.Height,false);
				hScrollBarRight.Maximum = resGraph.GetHSteps(controlRight.panel.ClientSize.Width) + hScrollBarRight.LargeChange - 1;
				
				controlLeft.Invalidate(true);
				controlRight.Invalidate(true);
			}
		}
		#endregion
        
        private void SResourceGraph_Load(object sender, EventArgs e)
        {
            this.Focus();
        }

        private void SResourceGraph_VisibleChanged(object sender, EventArgs e)
        {
            this.Focus();
        }
        /// <summary>
        /// With a split window, moving this splitter moves the other view's splitter to the same
        /// position when that view has one.
        /// </summary>
        private void splitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (this == Global.app.upperView && Global.app.IsWindowSplit == true && Global.app.lowerView.HasSplitter == true)
            {
                Global.app.lowerView.UpdateSplitterPosition(splitter.SplitPosition);
            }
            if (this == Global.app.lowerView && Global.app.IsWindowSplit == true && Global.app.upperView.HasSplitter == true)
            {
                Global.app.upperView.UpdateSplitterPosition(splitter.SplitPosition);
            }
        }
		#endregion

        /// <summary>
        /// Opens the resource information dialog for resGraph.res, or does nothing when no resource
        /// is set.
        /// </summary>
        public override void TaskInformation()
        {
            if (resGraph.res == null) return;
            Resource res = resGraph.res;
            ResourceInfo resInfo = new ResourceInfo(res);
            resInfo.ShowDialog();
            resInfo.Dispose();
        }
		public override bool HasPrintData()
		{
			return !resGraph.isEmpty;
		}
		/// <summary>
		/// resGraph.prevLine is set back to -1 before every print job or copy, so resGraph.Print
		/// starts again from its first line.
		/// </summary>
		public override void PrintStart(object sender, PrintEventArgs e)
		{
            base.PrintStart(sender, e);
			PrintData.FooterHeight = 30;
			PrintData.HeaderHeight = 30;

			PrintData.LegendHeight = 0;
			resGraph.prevLine = -1;
		}
		/// <summary>
		/// Each pass clears the page and draws one page. While a page range is chosen, pages before
		/// FromPage are drawn and then overwritten on the same Graphics, and output stops once
		/// TotalPages reaches ToPage. The Mpp timescale uses the project start and finish;
		/// otherwise it uses the custom range. After the last page the copy count is decremented:
		/// with 2 copies the job restarts once, and the next decrement to 0 ends it.
		/// </summary>
		public override void Print(object sender, PrintPageEventArgs e)
		{
            do
            {
                e.Graphics.Clear(Color.White);
                PrintData.PrintDirection = Velvario.Print.PrintUtility.PrintDirection.None;
                Rectangle PageSize;
                PrintData.StartNewPage(e, out PageSize);
                bool Complete;
                e.HasMorePages = resGraph.Print(e.Graphics, PageSettings.Timescale == Velvario.Print.TimescaleType.Mpp ? Global.app.mFile.ProjectHeader.StartDate : PageSettings.TimescaleStart,
                                                             PageSettings.Timescale == Velvario.Print.TimescaleType.Mpp ? Global.app.mFile.ProjectHeader.FinishDate : PageSettings.TimescaleFinish,
                                                             PageSize.Location, PageSize.Width, PageSize.Height, PageSettings.AdjustTo, out Complete);
                e.Graphics.DrawRectangle(Pens.Black, PageSize.Left, PageSize.Top, PageSize.Width - 1, PageSize.Height - 1);
                if (e.PageSettings.PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.SomePages && PrintData.TotalPages >= e.PageSettings.PrinterSettings.ToPage)
                    e.HasMorePages = false;
            } while (e.PageSettings.PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.SomePages && PrintData.TotalPages < e.PageSettings.PrinterSettings.FromPage);
            if (e.HasMorePages == false)
            {
                if (--(AditionalPrintData.Copies) > 0)
                {
                    e.HasMorePages = true;
                    PrintStart(sender, new System.Drawing.Printing.PrintEventArgs());
                }
            }
		}
		public override void PrintEnd(object sender, PrintEventArgs e)
		{
            base.PrintEnd(sender, e);
		}
        public override void TaskNotes()
        {
            if (resGraph.res == null) return;
            Resource res = resGraph.res;
            ResourceInfo resInfo = new ResourceInfo(res, ResourceInfoEnum.Notes);

            resInfo.ShowDialog();
            resInfo.Dispose();
        }
        void IDisposable.Dispose()
        {
            if (resGraph != null)
            {
                resGraph.Dispose();
            }
            base.Dispose();
        }

        #region IPrintable Interface
        /// <summary>
        /// The getter computes from the printable area of the default page, after
        /// ScreenControl.PrintStart adjusts it by reference. The Mpp timescale uses
        /// TimescaleAllStart and TimescaleAllFinish. Assigning null disposes the cache so that the
        /// next read rebuilds it.
        /// </summary>
        public ResourceGraphPrintComputations ResourceGraphPrintComputations
        {
            get
            {
                if (_ResourceGraphPrintComputations == null)
                {
                    Size UsefullArea = PrintEngine.PrintEngine.GetUsefulAreaOfThePage(PageSettings.GetPrinterSettings().DefaultPageSettings).Size;
                    ScreenControl.PrintStart(this, ref UsefullArea);
                    DateTime StartDate = PageSettings.Timescale == Velvario.Print.TimescaleType.Mpp ? PageSettings.TimescaleAllStart : PageSettings.TimescaleStart;
                    DateTime FinishDate = PageSettings.Timescale == Velvario.Print.TimescaleType.Mpp ? PageSettings.TimescaleAllFinish : PageSettings.TimescaleFinish;
                    _ResourceGraphPrintComputations = new ResourceGraphPrintComputations(this, UsefullArea, StartDate, FinishDate);
                    _ResourceGraphPrintComputations.Compute();
                }
                return _ResourceGraphPrintComputations;
            }
            set
            {
                if (_ResourceGraphPrintComputations != null)
                    _ResourceGraphPrintComputations.Dispose();
                _ResourceGraphPrintComputations = value;
            }
        }
        #region IPrintable Members

        void IPrintable.PrintStart(Rectangle UsefullPageSize)
        {
            this.ResetPagesCounters();
        }

        void IPrintable.PrintEnd()
        {
            this.ResourceGraphPrintComputations = null;
        }
        public int NumberOfColumns
        {
            get
            {
                return this.ResourceGraphPrintComputations.NumberOfColumns;
            }
        }

        public bool HasDataToPrint
        {
            get { return View.AllResources.Count > 0; }
        }

        public int NumberOfRows
        {
            get
            {
                return this.ResourceGraphPrintComputations.NumberOfRows;
            }
        }

        /// <summary>
        /// Drops the cached computations and then reads the property, which rebuilds them at once
        /// from the current page settings.
        /// </summary>
        public void ResetPagesCounters()
        {
            this.ResourceGraphPrintComputations = null;
            ResourceGraphPrintComputations.ToString();
        }

        string IPrintable.Name
        {
            get { return mppFile.ProjectHeader.ProjectTab; }
        }

        public void PrintPage(PrintPageEventArgs e, int index)
        {
            ScreenControl.PrintPage(this, ref e, this, index);
            ResourceGraphPrintComputations.PrintPage(e, index);
        }

        /// <summary>
        /// Assumes every entry in PagesInfo is a PageInfoResourceGraph and that index is within its
        /// range.
        /// </summary>
        public bool IsPageBlank(int index)
        {
            return ((PageInfoResourceGraph)ResourceGraphPrintComputations.PagesInfo[index] ).IsBlank;
        }

        public void SetPageIsBlank(int index)
        {
        }


        System.Drawing.Printing.PageSettings IPrintable.PageSettings
        {
            get { return PageSettings.GetPrinterSettings().DefaultPageSettings; }
        }

        public int NumberOfPages
        {
            get { return this.ResourceGraphPrintComputations.NumberOfPages; }
        }
        #endregion
        #endregion

        /// <summary>
        /// Uses each resource's position in the shared resourceList as the row offset. The Value
        /// assignment raises ValueChanged, which scrolls and regenerates the graph, and any later
        /// match overrides an earlier one.
        /// </summary>
        public override void GoToID(object mObject, int mID)
        {
            int i = 0;
            foreach (Resource res in controlLeft.panel.resGraph.resourceList)
            {
                if (res.ID == mID)
                {
                    hScrollBarLeft.Value = Math.Max(hScrollBarLeft.Minimum, i);
                    Invalidate();
                }
                i++;
            }
        }
        /// <summary>
        /// Only the unit's date is set before the right panel is repainted; neither hScroll nor the
        /// right bar's value changes.
        /// </summary>
        public override void GoToDate(DateTime mDate)
        {
            controlRight.panel.resGraph.unit.hDate = mDate;
            controlRight.panel.Refresh();
        }
    }

}


namespace Velvario.HPV_Solo.Screens.Resource_Graph
{
	/// <summary>
	/// Holds the left PanelResGraph, which fills the control; SResourceGraph assigns its resGraph
	/// during Fill.
	/// </summary>
	public class ResourceGraphControlLeft : System.Windows.Forms.UserControl
	{
		public PanelResGraph panel;

        private System.ComponentModel.Container components = null;

        public ResourceGraphControlLeft()
        {
            InitializeComponent();
        }

		protected override void Dispose( bool disposing )
		{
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
		private void InitializeComponent()
		{
			this.panel = new Velvario.HPV_Solo.Screens.Resource_Graph.PanelResGraph(true);
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(150, 150);
			this.panel.TabIndex = 0;
			// 
			// ResourceGraphControlLeft
			// 
			this.Controls.Add(this.panel);
			this.Name = "ResourceGraphControlLeft";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
