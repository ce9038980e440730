using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;

using Velvario.HPV_Solo.Utils;
using Velvario.HPV7.Mpp;
using Velvario.PrintEngine;

using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Velvario.HPV_Solo.Screens.Print;

using Velvario.HPV_Solo.Forms;

namespace Velvario.HPV_Solo.Screens.Resource_Usage
{
	public class SResourceUsage : ScreenControl, IDisposable, IPrintable
	{
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.Panel panelLeft;
		public Velvario.HPV_Solo.Screens.Common.GridControl mppTree;
		public ResourceUsageGen resUsage;
		private System.Windows.Forms.Panel panelTreeHeader;
		public PanelResUsage panelResUsage;

		public PanelDB panelHeader;
		private System.Windows.Forms.VScrollBar vScrollBar;
		private System.Windows.Forms.HScrollBar hScrollBar;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		//////////////////////////////////////////////////////////////////////////
		// Variables 

		private Velvario.HPV7.Mpp.MPPFile mppFile;
		private System.Windows.Forms.Panel panelRight;
        private int Pattern;

		public DateTime StartDate
		{
			get
			{
				return resUsage.mStart;
			}
			set
			{
				resUsage.mStart = value;
				this.Invalidate(true);
			}
		}

		public DateTime FinishDate
		{
			get
			{
				return resUsage.endDate;
			}
		}

		public bool needRefresh = true;

		private bool vScrollBar_ValueChangedAllowed = true;

		public SResourceUsage()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			resUsage = new ResourceUsageGen(null, null, null,this);
			panelResUsage.resUsage = resUsage ;

			panelResUsage.hScrollBar = hScrollBar;

			resUsage.ScreenControlParent = this;

			vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);

			// Set the options for this control
			SetOptions();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			panelResUsage = new Velvario.HPV_Solo.Screens.Resource_Usage.PanelResUsage();
			vScrollBar = new System.Windows.Forms.VScrollBar();
			hScrollBar = new System.Windows.Forms.HScrollBar();
			splitter = new System.Windows.Forms.Splitter();
			panelLeft = new System.Windows.Forms.Panel();
			mppTree = new Velvario.HPV_Solo.Screens.Common.GridControl();
			panelTreeHeader = new System.Windows.Forms.Panel();
			panelHeader = new Velvario.HPV_Solo.Screens.Gantt_Chart.PanelDB();
			panelRight = new System.Windows.Forms.Panel();
			SuspendLayout();
			// 
			// panelResUsage
			// 
			panelResUsage.Dock = System.Windows.Forms.DockStyle.Fill;
			panelResUsage.Location = new System.Drawing.Point(360, 0);
			panelResUsage.Name = "panelResUsage";
			panelResUsage.Size = new System.Drawing.Size(432, 664);
			panelResUsage.TabIndex = 6;
			panelResUsage.MouseMove += new System.Windows.Forms.MouseEventHandler(panelResUsage_MouseMove);
			panelResUsage.MouseLeave += new System.EventHandler(panelResUsage_MouseLeave);
			panelResUsage.MouseDown += new System.Windows.Forms.MouseEventHandler(panelResUsage_MouseDown);
			// 
			// panelRight
			// 
			panelRight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
			panelRight.Location = new System.Drawing.Point(360, 0);
			panelRight.Name = "panelRight";
			panelRight.Size = new System.Drawing.Size(432, 664);
			panelRight.TabIndex = 7;
			// 
			// vScrollBar
			// 
			vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
			vScrollBar.Location = new System.Drawing.Point(416, 0);
			vScrollBar.Name = "vScrollBar";
			vScrollBar.Size = new System.Drawing.Size(16, 648);
			vScrollBar.TabIndex = 1;
			vScrollBar.Resize += new System.EventHandler(vScrollBar_Resize);
			vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(vScrollBar_Scroll);
			// 
			// hScrollBar
			// 
			hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			hScrollBar.Location = new System.Drawing.Point(0, 648);
			hScrollBar.Minimum = -2;
			hScrollBar.Name = "hScrollBar";
			hScrollBar.Size = new System.Drawing.Size(432, 16);
			hScrollBar.TabIndex = 0;
			hScrollBar.Resize += new System.EventHandler(hScrollBar_Resize);
			hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(hScrollBar_Scroll);
			// 
			// splitter
			// 
			splitter.BackColor = System.Drawing.SystemColors.Control;
			splitter.BorderStyle = System.Windows.Forms.BorderStyle.None;
			splitter.Location = new System.Drawing.Point(355, 0);
			splitter.Name = "splitter";
			splitter.Size = new System.Drawing.Size(4, 664);
			splitter.TabIndex = 5;
			splitter.TabStop = false;
			splitter.DoubleClick += new System.EventHandler(splitter_DoubleClick);
			splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(splitter_SplitterMoved);
			// 
			// panelLeft
			// 
			panelLeft.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			panelLeft.Controls.Add(mppTree);
			panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			panelLeft.Location = new System.Drawing.Point(0, 0);
			panelLeft.Name = "panelLeft";
			panelLeft.Size = new System.Drawing.Size(355, 664);
			panelLeft.TabIndex = 4;
			// 
			// mppTree
			// 
			mppTree.Dock = System.Windows.Forms.DockStyle.Fill;
			mppTree.Location = new System.Drawing.Point(0, 14);
			mppTree.Name = "mppTree";
			mppTree.Size = new System.Drawing.Size(355, 650);
			mppTree.TabIndex = 0;
			mppTree.AfterExpand += new Velvario.HPV_Solo.Screens.Common.GridControl.RowAfterExpandDelegate(mppTree_AfterExpand);
			mppTree.AfterCollapse += new Velvario.HPV_Solo.Screens.Common.GridControl.RowAfterCollapseDelegate(mppTree_AfterCollapse);
			mppTree.BackColor = System.Drawing.Color.White;
			// 
			// panelTreeHeader
			// 
			panelTreeHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panelTreeHeader.Dock = System.Windows.Forms.DockStyle.Top;
			panelTreeHeader.Location = new System.Drawing.Point(0, 0);
			panelTreeHeader.Name = "panelTreeHeader";
			panelTreeHeader.Size = new System.Drawing.Size(355, 14);
			panelTreeHeader.TabIndex = 2;
			// 
			// panelHeader
			// 
			panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
			panelHeader.Location = new System.Drawing.Point(246, 0);
			panelHeader.Name = "panelHeader";
			panelHeader.Size = new System.Drawing.Size(734, 33);
			panelHeader.TabIndex = 7;
			panelHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(panelHeader_MouseDown);
			// 
			// panelRight
			// 
			panelRight.Controls.Add(panelHeader);
			panelRight.Controls.Add(hScrollBar);
			panelRight.Controls.Add(panelResUsage);

			// 
			// SResourceUsage
			// 
			Controls.Add(panelRight);
			Controls.Add(splitter);
			Controls.Add(vScrollBar);
			Controls.Add(panelLeft);
			Name = "ResourceUsage";
			Size = new System.Drawing.Size(792, 664);
			ResumeLayout(false);
			Load += new System.EventHandler(this.ResourceUsage_Load);
			HighlightMousePositionChanged += new HighlightEventHandler(SResourceUsage_HighlightMousePositionChanged);

		}
		#endregion

		[Browsable(false)]
		public Velvario.HPV7.Mpp.MPPFile MPPFileReference
		{
			get 
			{
				return mppFile ; 
			}
			set 
			{
				mppFile = value ;
				mppTree.Init(value, View, AllResources) ;

				try
				{
					if (panelResUsage.resUsage != null)
					{
						// Detaches the handler from the old generator before it is replaced, so a
						// double click on the shared header does not fire for both the old and new
						// instances.
						resUsage.panelHeader.DoubleClick -= new EventHandler(resUsage.panelHeader_DoubleClick);
					}
					// Copies the timescale of the outgoing generator back to the view so a rebuild
					// keeps the current zoom. This is skipped for the lower pane of a split
					// window.
					if (panelResUsage.resUsage != null && !IsLower)
						View.Timescale = panelResUsage.resUsage.mTimescale ; 

				}catch{}

				// A fresh generator is built for each file; the fields below must be wired before
				// SetHorizontal and RefillResUsage use them.
				panelResUsage.resUsage = new ResourceUsageGen(mppFile, View, panelResUsage,this) ;
				resUsage = panelResUsage.resUsage ;

				resUsage.panelHeader = panelHeader;
				resUsage.panelHeader.DoubleClick += new EventHandler(resUsage.panelHeader_DoubleClick );
				resUsage.panelUsage = panelResUsage ;

				resUsage.hScrollBar = hScrollBar;

				resUsage.SetHorizontal() ;

				// The header drawer is shared between the generator and the header panel, so both
				// paint the same tiers.
				resUsage.panelHeader.mDraw = resUsage.mHeader;
				resUsage.panelHeader.mDraw.mPanel = panelHeader;

				RefillResUsage() ;
			}
		}

		private void RefillResUsage()
		{
			if(resUsage == null || resUsage.unit == null)
				return ;

			try
			{
				hScrollBar.Value = 0;
				vScrollBar.Value = 0;
				SetVScrollMax();

				resUsage.SetHorizontal() ;

				panelResUsage.resUsage = resUsage;
				// Shifts the usage units by the change in scroll position, then records the new
				// position so the next refill measures from it.
				panelResUsage.resUsage.unit.ChangeDate(hScrollBar.Value - panelResUsage.resUsage.hScroll);
				panelResUsage.resUsage.hScroll = hScrollBar.Value;
				
				panelResUsage.Invalidate();
			}
			catch(System.Exception err)
			{
				Velvario.HPV_Solo.Utils.ErrorHandler.ShowError(Name,"RefillResUsage", err);
			}
		}
	
		private void SetHScrollMax()
		{
			try
			{
				if(panelResUsage.resUsage != null && panelResUsage.resUsage.mFile != null)
				{
					panelResUsage.resUsage.SetHorizontal() ;
				}
				else
				{
					hScrollBar.Maximum = 100 ;
					hScrollBar.Value = 0 ;
				}
			}
			catch(System.Exception err)
			{
				Velvario.HPV_Solo.Utils.ErrorHandler.ShowError(Name,"SetHScrollMax", err);
			}
		}

		private void SetVScrollMax()
		{
			try
			{
				vScrollBar.Minimum = 0;

				if(panelResUsage.resUsage != null && panelResUsage.resUsage.mFile != null)
				{
					int max = mppTree.ItemsCount;
					if(max<0)
						max = 0;

					// Value is reset before Maximum is lowered so it never sits above the new
					// range.
					vScrollBar.Value = 0;

					// The Maximum is the item count plus one page, so the thumb can reach the last
					// row. When the grid is empty the Maximum is one less, so the bar still has a
					// valid range.
					if(max==0)
						max += vScrollBar.LargeChange - 1;
					else
						max += vScrollBar.LargeChange ;

					vScrollBar.SmallChange = 1;

					vScrollBar.Maximum = max ;
				}
				else
				{
					vScrollBar.Maximum = 100 ;
					vScrollBar.Value = 0 ;
				}
			}
			catch(System.Exception err)
			{
				Velvario.HPV_Solo.Utils.ErrorHandler.ShowError(Name,"SetVScrollMax", err);
			}
		}

		////////////////////////////////////////////////////////////////
		// Event Handlers


		private void mppTree_AfterExpand(int Index, int Count)
		{
			Index = mppTree.GetRowVisibleIndex(Index);

			resUsage.Expand(Index, Count);

			panelResUsage.Invalidate();
		}

		private void mppTree_AfterCollapse(int Index, int Count)
		{

			Index = mppTree.GetRowVisibleIndex(Index);

			resUsage.Collapse(Index, Count);

			panelResUsage.Invalidate();
		}




		private void ResourceUsage_Load(object sender, System.EventArgs e)
		{
			SetHScrollMax() ;
		}

		private void vScrollBar_Resize(object sender, System.EventArgs e)
		{
			SetVScrollMax() ;
			panelResUsage.Invalidate();
		}

		private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			{
				int num = 0, curr = 0 ;
				// Translates a visible row position into an index in RUInfoCol by counting only
				// visible rows. With rows visible, hidden, visible and NewValue 2, the loop stops
				// at index 3.
				for(num=0;num<resUsage.RUInfoCol.Count ;num++)
				{
					if(curr == e.NewValue)
						break;

					if(resUsage.RUInfoCol[num].isVisible)
						curr++ ;
				}

				if(num >= 0)
				{
					mppTree.ScrollVTo(e.NewValue);
					resUsage.vScroll = num ;
					panelResUsage.Invalidate();
					panelResUsage.Update();
					// Setting Value raises ValueChanged, which would call back into this method.
					// The flag stops that loop.
					vScrollBar_ValueChangedAllowed = false;
					vScrollBar.Value = e.NewValue;
					vScrollBar_ValueChangedAllowed = true;
				}
			}
		}

		public override void ScrollVTo(int index)
		{
			vScrollBar_Scroll(vScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, Math.Min(Math.Max(index, vScrollBar.Minimum), vScrollBar.Maximum)));
		}

		public override void AutoFilterActivate(bool Active)
		{
			mppTree.AutoFilterButtons_Activate(Active);
		}


		private void vScrollBar_ValueChanged( object sender, EventArgs e )
		{
			if(vScrollBar_ValueChangedAllowed)
			{
				// The flag is cleared before the call so the Value assignment inside the scroll
				// handler does not come back here.
				vScrollBar_ValueChangedAllowed = false ;
				vScrollBar_Scroll(vScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, vScrollBar.Value));
				vScrollBar_ValueChangedAllowed = true ;
			}
		}

		private void hScrollBar_Resize(object sender, System.EventArgs e)
		{
			SetHScrollMax() ;
			panelResUsage.Invalidate();
		}

		private void hScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			{
				ScrollHTo(e.NewValue);

				// Scrolling the other view if we have a split window
				if (Global.app.IsWindowSplit)
				{
					Global.app.upperView.ScrollTimescaleTo(e.NewValue);
				}
			}
		}
        private void ScrollHTo(int NewValue)
        {
            if (this.resUsage != null)
            {
                if (NewValue != (this.hScrollBar.Value))
                {
                    if (NewValue >= hScrollBar.Minimum && NewValue <= hScrollBar.Maximum - hScrollBar.LargeChange + 1)
                    {
                        // Each scroll step is one bottom-tier group, so the date shift is steps
                        // times the tier count. Moving from 3 to 5 with a tier count of 7 days
                        // shifts the start by 14 days.
                        int differenceInUnits = (NewValue - this.hScrollBar.Value) * (this.resUsage.mTimescale.BottomTier.Count);
                        this.StartDate = GanttUnit.AddUnit(this.StartDate, this.resUsage.mTimescale.BottomTier.Units, differenceInUnits);
                        // The scrollbar value is set only after StartDate has been shifted,
                        // because the difference above is measured against the old value.
                        this.hScrollBar.Value = NewValue;

                        if (this.panelHeader.mDraw != null)
                        {
                            panelHeader.mDraw.SetDate(StartDate);
                            this.panelHeader.Invalidate();
                        }

                        if (this.panelResUsage != null)
                        {
                            // Both the start date and the draw start are set so the chart paints
                            // from the same date as the header.
                            panelResUsage.resUsage.mStart = panelResUsage.resUsage.startDate = StartDate;
                            this.panelResUsage.Invalidate();
                        }
                    }
                }
            }
        }
		private void splitter_DoubleClick(object sender, System.EventArgs e)
		{
			if(mppTree != null)
			{
				if(mppTree.TColumns != null)
				{
					int width = mppTree.TColumns[0].Width;
					// Adds column widths, starting after the first scrolled-past column, until the
					// total reaches the current splitter position. The splitter then snaps to that
					// column boundary plus a 5 pixel margin.
					for(int i=mppTree.hScrollBar.Value + 1; i<mppTree.TColumns.Count; i++)
					{
						if(width >= splitter.SplitPosition)
						{
							break;
						}
						width += mppTree.TColumns[i].Width;
					}
					splitter.SplitPosition = width + 5;
				}
			}
		}

		private void splitter_SplitterMoved(object sender, System.EventArgs e)
		{
			// Each pane pushes its own position to the other. UpdateSplitterPosition only assigns
			// when the value differs, which stops the two panes echoing back and forth.
			if(this == Global.app.upperView && Global.app.IsWindowSplit && Global.app.lowerView.HasSplitter)
			{
				// Synchronizing both views
				Global.app.lowerView.UpdateSplitterPosition(splitter.SplitPosition);
			}

			if(this == Global.app.lowerView  && Global.app.IsWindowSplit && Global.app.upperView.HasSplitter)
			{
				// Synchronizing both views
				Global.app.upperView.UpdateSplitterPosition(splitter.SplitPosition);
			}
		}

		public override void ScrollTimescaleLeft()
		{
			ScrollHTo(hScrollBar.Value - 1);
		}

		public override void ScrollTimescaleRight()
		{
			ScrollHTo(hScrollBar.Value + 1);
		}


		public override void ScrollTimescaleTo(int index)
		{
			ScrollHTo(index);
		}


		public override void HideTimescaleScrollBar()
		{
			hScrollBar.Hide();
		}

		public override void UnhideTimescaleScrollBar()
		{
			hScrollBar.Show();
		}

		public override int GetTimescaleScrollBarValue()
		{
			return hScrollBar.Value;
		}

		public override void SetScrollBarMaximumValue(int maxValue)
		{
			hScrollBar.Maximum = maxValue;
		}

		public override int GetScrollBarMaximumValue()
		{
			return hScrollBar.Maximum;
		}

		public override void ResetScrollBarMaximumValueToDefault()
		{
			
				// SetHorizontal recomputes the range and may reset the value, so the position is
				// saved and restored.
				int saveScrollBarValue = hScrollBar.Value;
				panelResUsage.resUsage.SetHorizontal();
				hScrollBar.Value = saveScrollBarValue;
			
		}
		public override ArrayList GetSelectedItems()
		{
			return mppTree.SelectedItems;
		}

		public ArrayList GetSelectedResources()
		{
			return mppTree.SelectedResources;
		}

		public override void SetVisibleListItemsForLowerView(ArrayList visibleItems)
		{
			this.AllResources = visibleItems;
			this.Filled = true;
			this.resUsage.firstTime = true;
			this.resUsage.ScreenControlParent = this;
			this.MPPFileReference = this.mppFile;

			this.Invalidate(true);
		}

		public override void Fill(Velvario.HPV7.Mpp.MPPFile mFile, string ViewName)
		{
			if(mFile == null)
			{
				return;
			}

			mFile.reprocessResourceData();
			

			Velvario.HPV7.Mpp.Resource unassignedRes = Global.app.UnassignedRes;
			unassignedRes.ResourceAssignments.Clear();
			// Assignments that have a task but no resource are gathered under the shared
			// unassigned resource so they appear as their own row. The list is cleared first so a
			// refill does not add duplicates.
			foreach(Velvario.HPV7.Mpp.ResourceAssignment ra in mFile.AllResourceAssignments)
			{
				if(ra.Task != null && ra.Resource == null)
				{
					unassignedRes.ResourceAssignments.Add(ra);
				}
			}
			unassignedRes.UniqueID = 0;

			base.Fill(mFile, ViewName);

			AllResources = View.AllResources;
			Filled = true;
			resUsage.firstTime = true;
			resUsage.ScreenControlParent = this;
			MPPFileReference = mFile;
			SetOptions();
			Invalidate(true);
		}

		protected override void SetOptions()
		{
			CanGoTo = true;
			CanCollapse = true;
			CanExpand = true;
			HasTimescale = true;
			HasZoom = true;
			CanInsert = true;
			HasSort = true;
			CanFilter = true;
			CanAutoFilter = true;
			CanViewTaskInformation = true;
			CanViewTaskNotes = true;
			CanPrint = true;
			CanCopy = true;
			CanChangeTable = true;
			CanGroup = true;
			HasSplitter = true;
			CanSelectAll = true;
		}
		public override bool CopyToClipboard()
		{
			return mppTree.CopyToClipboard();
		}

		public override void InsertColumn()
		{
			mppTree.InsertColumn();
		}
		public override void RefreshTable()
		{
			mppTree.RefreshColumns();
		}

		public override void ExpandAll()
		{
			mppTree.ExpandAll();
			// After the tree changes shape, the view goes back to the top so the chart row index
			// matches the grid again.
			vScrollBar_Scroll(vScrollBar, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.ThumbPosition, 0));
		}

		public override void CollapseAll()
		{
			mppTree.CollapseAll();
			vScrollBar_Scroll(vScrollBar, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.ThumbPosition, 0));
		}

		public override void ExpandSelected()
		{
			mppTree.ExpandSelected();
			vScrollBar_Scroll(vScrollBar, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.ThumbPosition, 0));

		}
		public override void CollapseSelected()
		{
			mppTree.CollapseSelected();
			vScrollBar_Scroll(vScrollBar, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.ThumbPosition, 0));
		}

		public override void ShowLevel(int level)
		{
			mppTree.ShowLevel(level);
			vScrollBar_Scroll(vScrollBar, new System.Windows.Forms.ScrollEventArgs(ScrollEventType.ThumbPosition, 0));
		}

		public override void ApplyOptions()
		{
			if(Filled == true)
			{
				Fill(Global.app.mFile, View.Name);
			}
		}

		public override void ActionsAfterActivated()
		{
			base.ActionsAfterActivated();
			this.mppTree.Focus();
		}

		public override bool CanResizeRowsInGrid
		{
			get { return false; }
		}

		protected override void OnParentChanged(EventArgs e)
		{
			if(Parent != null && this.Filled)
			{
				if (this.mppFile != null)
				{
					ApplyOptions();
				}
			}
			base.OnParentChanged(e);
		}

		public override void SelectAll()
		{
			mppTree.SelectAll(true);
		}

		protected override bool HideState()
		{
			return mppTree.HideState();
		}

		public override void HideColumn()
		{
			mppTree.HideColumn();
		}
		public override void ShowTimescale()
		{
			DialogResult dr = resUsage.ShowTimescale();
			if(dr == DialogResult.OK)
			{
				resUsage.RedrawWindowToAccommodateTimescaleChanges();
				mppTree.RedrawWindowToAccommodateTimescaleChanges();
				resUsage.Screen.SetLowerTimescale(true);
			}
		}
		protected override bool ZoomInState()
		{
			return resUsage.ZoomInState();
		}

		protected override bool ZoomOutState()
		{
			return resUsage.ZoomOutState();
		}
		public override void ZoomIn()
		{
			resUsage.ZoomIn();
			SetLowerTimescale(true);
		}
		public override void ZoomOut()
		{
			resUsage.ZoomOut();
			SetLowerTimescale(true);
		}
		public override void ShowZoom()
		{
			resUsage.Zoom(mppTree.SelectedItems);
		}
		public override void UpdateSplitterPosition(int newSplitPosition)
		{
			if(this.splitter.SplitPosition != newSplitPosition)
			{
				this.splitter.SplitPosition = newSplitPosition;
			}
		}
		public override int GetSplitPosition()
		{
			return splitter.SplitPosition;
		}

		public override void TaskInformation()
		{
			if (this.mppTree.FocusedCell != null)
			{
				if (this.mppTree.FocusedCell.PRow.Tag2 != null && this.mppTree.FocusedCell.PRow.Tag2 is ResourceAssignment)
				{
					ResourceAssignment RA = this.mppTree.FocusedCell.PRow.Tag2 as ResourceAssignment;
					AssignmentInfo AI = new AssignmentInfo(RA, ClassType.ResourceAssignment);
					AI.ShowDialog();
					AI.Dispose();
				}
				else
				{
					if (this.mppTree.FocusedCell.PRow.Tag != null && this.mppTree.FocusedCell.PRow.Tag is Resource)
					{
						Resource res = this.mppTree.FocusedCell.PRow.Tag as Resource;
						// Resources with IsNull set are skipped, so no dialog opens for them.
						if (res.IsNull == false)
						{
							Velvario.HPV_Solo.Forms.ResourceInfo RI = new ResourceInfo(res);
							RI.ShowDialog();
							RI.Dispose();
						}
					}
				}
			}
		}

		public override bool HasPrintData()
		{
			return (this.mppTree.ItemsCount > 0);
		}

		public override void TaskNotes()
		{
			if (this.mppTree.FocusedCell != null)
			{
				if (this.mppTree.FocusedCell.PRow.Tag2 != null && this.mppTree.FocusedCell.PRow.Tag2 is ResourceAssignment)
				{
					ResourceAssignment RA = this.mppTree.FocusedCell.PRow.Tag2 as ResourceAssignment;
					AssignmentInfo AI = new AssignmentInfo(RA, ClassType.ResourceAssignment, Velvario.HPV_Solo.Forms.AssignmentInfoEnum.Notes);
					AI.ShowDialog();
					AI.Dispose();
				}
				else
				{
					if (this.mppTree.FocusedCell.PRow.Tag != null && this.mppTree.FocusedCell.PRow.Tag is Resource)
					{
						Resource res = this.mppTree.FocusedCell.PRow.Tag as Resource;
						ResourceInfo RI = new ResourceInfo(res, Velvario.HPV_Solo.Forms.ResourceInfoEnum.Notes);
						RI.ShowDialog();
						RI.Dispose();
					}
				}
			}
		}


		void System.IDisposable.Dispose()
		{
			if (resUsage != null)
			{
				resUsage.Dispose();
			}
		}

		private void SResourceUsage_HighlightMousePositionChanged(Object sender, HighlightEventArgs e)
		{
			// The chart row is taken from the grid so both panes highlight the same row.
			this.resUsage.HightlightedRow = mppTree.GetRowAt(e.HighlightedRow);
			this.panelResUsage.Update();

			mppTree.HighlightEventHandler(sender, e);
		}

		private void panelResUsage_MouseMove(object sender, MouseEventArgs e)
		{
			// The highlight is raised only while the grid has focus.
			if(mppTree.Focused)
			RaiseHighlightMousePositionChanged(sender, e.Y);
		}

		private void panelResUsage_MouseDown(object sender, MouseEventArgs e)
		{
			this.mppTree.Focus();
		}

		private void panelResUsage_MouseLeave(object sender, EventArgs e)
		{
			RaiseHighlightMousePositionChanged(sender, -1);
		}

		private void panelHeader_MouseDown(object sender, EventArgs e)
		{
			this.mppTree.Focus();
		}


		#region Printing
		////////////////////////////////////////////
		/// PRINTING //////////////////////////////
		///////////////////////////////////////////


		private GridTimescaleViewsPrintComputations _GridTimescaleViewsPrintComputations = null;
		/// <summary>
		/// The grid-timescale views print computations object for the resource usage view
		/// </summary>
		public GridTimescaleViewsPrintComputations GridTimescaleViewsPrintComputations
		{
			// Computed once on first use and cached until ResetPagesCounters clears it.
			get
			{
				// if we did not compute the pages yet
				if(_GridTimescaleViewsPrintComputations == null)
				{
					this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					// get the pages' computations - using our grid and timescale
					_GridTimescaleViewsPrintComputations = Velvario.HPV_Solo.Screens.Print.GridTimescaleViewsPrintComputations.GetGridTimescaleViewsPrintComputationsFor(
						this.PageSettings,//							pageSettings
						this.mppTree,//								gsource - our resource grid
						this.resUsage.mTimescale,//					tsource
						this.splitter.SplitPosition, //				lastLeftColumn - the splitter position serves as the lastLeftColumn.
						-1 );//										rows

					this.Cursor = System.Windows.Forms.Cursors.Default;
				}
				return _GridTimescaleViewsPrintComputations; 
			}
		}
		/// <summary>
		/// IPrintable implementation
		/// <para>We do not implement any special cleanup. Nothing special happens at the start. We just compute the combined grid-timescale's view</para>
		/// <para>pagesettings so that we can use it in our subsequent printing methods.</para>
		/// </summary>
		/// <param name="UsefullPageSize"></param>
		void IPrintable.PrintStart( System.Drawing.Rectangle UsefullPageSize)
		{
			// Clean up of the pages' counters is done in .ResetPagesCounters
			this.ResetPagesCounters();
			// we compute the pages' counters at the start of printing to be sure that the user set
			// the print options he requires in the document settings dialog (which he can use after the print preview windo displayed.
			GridTimescaleViewsPrintComputations x = GridTimescaleViewsPrintComputations;
		}
		/// <summary>
		/// IPrintable implementation
		/// Do cleanup of any allocated resources at the end of printing
		/// </summary>
		void IPrintable.PrintEnd()
		{
			GridTimescaleViewsPrintComputations.Dispose();
			// Making sure all the pages counters are reset so that we will create new instances of the pages' counters at the next start of printing or of the print preview.
			this.ResetPagesCounters();
		}
		/// <summary>
		/// IPrintable implementation
		/// exposes the horizontal pages count
		/// </summary>
		public int NumberOfColumns 
		{
			get
			{ 
				return GridTimescaleViewsPrintComputations.NumberOfColumns ; 
			}
		}
		public bool HasDataToPrint 
		{
			get 
			{
				return this.mppTree.TRows.Count > 0;
			}
		}
		/// <summary>
		/// IPrintable implementation
		/// exposes the vertical pages count
		/// </summary>
		public int NumberOfRows 
		{
			get
			{ 
				return GridTimescaleViewsPrintComputations.NumberOfRows ; 
			}
		}

		/// <summary>
		/// We clean up the pages' counters. This means that if the user won't change the print settings 
		/// we will need to recompute them.
		/// </summary>
		public void ResetPagesCounters()
		{
			if(_GridTimescaleViewsPrintComputations != null)
				_GridTimescaleViewsPrintComputations.Dispose();
			_GridTimescaleViewsPrintComputations = null;
		}


		#region IPrintable Members

		string IPrintable.Name 
		{
			get{ return this.mppTree.mFile.ProjectHeader.ProjectTab;}
		}
		/// <summary>
		/// We thank to the ScreenControl.PrintPage methd which prints our legend if needed.
		/// Then we print the respective page from the combined grid-timescale views pages
		/// </summary>
		/// <param name="e"></param>
		/// <param name="index">the page number to print</param>
		public void PrintPage(System.Drawing.Printing.PrintPageEventArgs e, int index)
		{
			// let the base Screen Control print the legend, if any
			ScreenControl.PrintPage(this,//			The source Screen-Control we work for
									ref e,//			The printing context
									this,//			The source sceren control for the legend
									index//			The page number to print
							);

			// We extract the pageInfo from the already computed pages counters.
			object polymorphicPageInfo = GridTimescaleViewsPrintComputations.PagesInfo[index];

			// we distinguish two ttypes of pages - either combined grid-timescale, or notes
			if(polymorphicPageInfo is PageInfoGridTimescale)
			{// if it is a combined grid-timescale view we print using the grid and the timescale
			 // we also also consider the fact that either part may be not needed on this page
				PageInfoGridTimescale page = (PageInfoGridTimescale)polymorphicPageInfo;
				int TimescalePosition = 0;// the place after the grid - where we should start printing the timescale
				if(page.IncludesGrid)
				{
					mppTree.Print(e.Graphics, e.MarginBounds.Location, page.GridZoom, page.GridRowsIndexes, page.GridColumnsIndexes);
					// The timescale starts right after the printed grid columns, or at the left
					// margin when this page has no grid.
					TimescalePosition = page.GridColumnsWidth(this.mppTree.TColumns);
				}
				if(page.IncludesTimescale)
				{
					Point start = e.MarginBounds.Location;
					start.Offset(TimescalePosition, 0);
					Size sizeAllowed = new Size(e.MarginBounds.Width - TimescalePosition, page.UsedHeigth);
					Region oldClip = e.Graphics.Clip;
					// The clip keeps the chart inside its area; the previous clip is restored
					// afterwards so the frame and legend can draw anywhere.
					e.Graphics.SetClip(new Rectangle(start, sizeAllowed));
					DrawHeader header = new DrawHeader(View, resUsage.mTimescale, page.Start, 
										mppFile.ProjectHeader.StartDate, mppFile.ProjectHeader.FinishDate, 
										mppFile.DatePattern, null,
										resUsage.mTimescale.Height * page.Zoom.Y / 100);
					header.Print(e.Graphics, start, page.Start, page.TimescaleZoomX, page.Zoom.Y, (17 * page.Zoom.Y/100));

					// The usage rows start below the scaled timescale header.
					start.Offset(0, (resUsage.mTimescale.Height * page.Zoom.Y/100));

					page.IsTimescaleBlank = this.resUsage.DrawResourceUsage(e.Graphics, start, 
							page.Start, 
							GanttUnit.AddUnit(page.Start, this.resUsage.mTimescale.BottomTier.Units, this.resUsage.mTimescale.BottomTier.Count * page.TimescaleColumns ),  
							sizeAllowed.Width, sizeAllowed.Height,((int)page.GridRowsIndexes[0]), page.TimescaleZoomX, page.Zoom.Y, true);
					e.Graphics.SetClip(oldClip, CombineMode.Replace);
				}
				e.Graphics.DrawRectangle(Pens.Black, e.MarginBounds.Left,e.MarginBounds.Top, e.MarginBounds.Width, page.UsedHeigth);

				// print the legend if needed
				if(page.IncludesLegend)
				{
					// we should consider the fact that there is no place on the end of this page because of the cmbined grid-timescale
					if(page.IncludesGrid  ||  page.IncludesTimescale)
					{
						// we will print the legend at the end of the margins-!!
						Rectangle legendRect = new Rectangle(e.MarginBounds.Left,
																		e.MarginBounds.Bottom - 100, //  fixed hieght of 100
																		e.MarginBounds.Width, 
																		100);//  fixed hieght of 100
						e.Graphics.FillRectangle(Brushes.White, legendRect);
						this.PrintLegend(e, legendRect);
					}
					// we print the legend on a page of its own
					else
					{
						this.PrintLegendPage(null, e);
					}
				}
			}

			if(polymorphicPageInfo is PageInfoNotes)
			{
				PageInfoNotes pageNotes = (PageInfoNotes)polymorphicPageInfo;

				NotesPrintComputations.PrintPage(e, pageNotes.Lines, pageNotes.Zoom);
			}
		}		

		/// <summary>
		/// Check if a page is completely blank. This happens if the _start_ timescale view 
		/// is the last Column or if the grid's start view is the last Row
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public bool IsPageBlank(int index)
		{
			return ((PageInfoBase)GridTimescaleViewsPrintComputations.PagesInfo[index]).IsBlank;
		}
		public void SetPageIsBlank(int index)
		{
			((PageInfoBase)GridTimescaleViewsPrintComputations.PagesInfo[index]).IsBlank = true;
		}

		PageSettings IPrintable.PageSettings
		{
			get 
			{				
				return this.PageSettings.GetPrinterSettings().DefaultPageSettings;
			}
		}
		public int NumberOfPages
		{
			get { return this.GridTimescaleViewsPrintComputations.NumberOfPages;}
		}
		#endregion
		#endregion

		public override void GoToID(object mObject, int mID)
		{
			// This form can show only resource
			int ItemsCount = 0;
			foreach(TRow tRow in mppTree.TRows)
			{
				if(tRow.Visible == true)
				{
					if(tRow.Tag != null && tRow.Tag is Resource)
					{
						Resource res = tRow.Tag as Resource;
						if(res.ID == mID)
						{
							mppTree.KeyControl = false;
							mppTree.SelectRow(tRow);
							// The value is one before the match so the found row is not the very
							// first line. It is clamped at Minimum for the first row. Only visible rows
							// are counted, and all rows with a matching ID are selected in turn, so
							// the last match wins.
							vScrollBar.Value = Math.Max(vScrollBar.Minimum, ItemsCount -1);
							this.Invalidate(); // Forcing this screen to repaint itself
						}
					}
					ItemsCount ++;
				}
			}
		}

		public override void GoToDate(DateTime mDate)
		{
			//Calculate from the selected date the corresponding value for the horizontal scroll
			hScrollBar_Scroll(hScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, Math.Max(hScrollBar.Minimum, Math.Min(hScrollBar.Maximum - hScrollBar.LargeChange + 1, GanttUnit.UnitsDifCount(mppFile.ProjectHeader.StartDate, mDate, resUsage.mTimescale.BottomTier.Units, resUsage.mTimescale.BottomTier.Count))) ));
		}
	}
}
