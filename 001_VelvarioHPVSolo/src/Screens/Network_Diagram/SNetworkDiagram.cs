/*
 * Shows the project's visible tasks as a network diagram on a scrollable panel, with mouse
 * selection, expand and collapse, zoom, a context menu and printing. Fill builds a NetworkDiagram
 * from the file and hands it to panelNetwork, which draws it. The two scroll bars copy their
 * values into the diagram's Offset. Each layout change, such as a zoom, expand, collapse or level
 * change, is followed by resizing both scroll ranges to the new pixel size. Mouse handlers
 * hit-test each visible block using the negated Offset and the current Zoom. There are two print
 * paths: the PrintPageEventArgs handlers paginate the diagram stage by stage, while the IPrintable
 * members read page layout from a lazily built NetworkPrintComputations that ResetPagesCounters
 * discards.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Screens.Print;
using Velvario.Print;
using Velvario.PrintEngine;
using Velvario.HPV_Solo.Utils;
using System.Drawing.Printing;
using System.IO;
namespace Velvario.HPV_Solo.Screens.Network_Diagram
{
	/// <summary>
	/// Screen that shows the tasks as a network diagram
	/// </summary>
	public class SNetworkDiagram : ScreenControl, IDisposable, IPrintable
	{
		#region Fields

		#region Design

        /// <summary>
        /// Created in the constructor after InitializeComponent, because the container and menu
        /// items it receives must already exist.
        /// </summary>
        private Velvario.HPV_Solo.Utils.MenuImageLib.MenuImage NiceMenuImage;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelScroll;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.VScrollBar vScrollBarNetwork;
		private HPV_Solo.Screens.Network_Diagram.PanelNetwork panelNetwork;
		private System.Windows.Forms.HScrollBar hScrollBarNetwork;
		private System.Windows.Forms.ContextMenu NetworkContextMenu;
		private System.Windows.Forms.MenuItem menuContextTaskInformation;
		private System.Windows.Forms.MenuItem menuContextTaskNotes;
		private System.Windows.Forms.MenuItem menuContextHyperlink;
		private System.Windows.Forms.MenuItem menuContextHyperlinkOpen;
		private System.Windows.Forms.MenuItem menuContextHyperlinkSeparator;
		private System.Windows.Forms.MenuItem menuContextHyperlinkOpenNewWnd;
		private System.Windows.Forms.MenuItem menuContextHyperlinkCopy;
		private System.Windows.Forms.MenuItem menuContextHyperlinkAddFav;
		private System.Windows.Forms.MenuItem menuContextZoom;
		private System.Windows.Forms.MenuItem menuContextSplit;
		private System.Windows.Forms.MenuItem menuSeparator;
        #endregion

        /// <summary>
        /// Modifier states that MouseDown and MouseUp read to choose between replacing, toggling or
        /// extending the selection. This class only reads them, so the owner has to keep them
        /// current.
        /// </summary>
        public bool KeyControl;
        public bool KeyShift;
        /// <summary>
        /// Null until the first Fill. The scroll and hit-test handlers check for null, while the
        /// task dialogs, expand/collapse commands and print code rely on Fill having run.
        /// </summary>
        private NetworkDiagram networkDiagram;
        /// <summary>
        /// Kept from Fill for OnParentChanged, for expanding children through the plus/minus
        /// button, and for the printable name.
        /// </summary>
        private MPPFile mppFile;
        
		#endregion

		#region Constructors

		/// <summary>
		/// SNetwork Diagram 
		/// </summary>
		public SNetworkDiagram()
		{
			// Must run first: the menu items it creates are registered with NiceMenuImage and
			// relabelled by SetLanguage just below.
			InitializeComponent();

            NiceMenuImage = new Velvario.HPV_Solo.Utils.MenuImageLib.MenuImage(components);
            NiceMenuImage.SetMenuImage(menuContextTaskInformation, null);
            NiceMenuImage.SetMenuImage(menuContextTaskNotes, null);
            NiceMenuImage.SetMenuImage(menuContextZoom, null);
            NiceMenuImage.SetMenuImage(menuContextSplit, null);
            NiceMenuImage.SetMenuImage(menuSeparator, null);
            NiceMenuImage.SetMenuImage(menuContextHyperlink, null);
            NiceMenuImage.SetMenuImage(menuContextHyperlinkAddFav, null);
            NiceMenuImage.SetMenuImage(menuContextHyperlinkCopy, null);
            NiceMenuImage.SetMenuImage(menuContextHyperlinkOpen, null);
            NiceMenuImage.SetMenuImage(menuContextHyperlinkOpenNewWnd, null);
            NiceMenuImage.SetMenuImage(menuContextHyperlinkSeparator, null);
            // Passing false keeps the designer's English menu texts unless the global language
            // differs from "En".
            SetOptions();
            SetLanguage(false);
		}

		#endregion

        #region Dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed disposal releases the designer container; the diagram itself is
			// released by the explicit IDisposable.Dispose further down.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panelScroll = new System.Windows.Forms.Panel();
            this.vScrollBarNetwork = new System.Windows.Forms.VScrollBar();
            this.panel = new System.Windows.Forms.Panel();
            this.hScrollBarNetwork = new System.Windows.Forms.HScrollBar();
            this.panelNetwork = new Velvario.HPV_Solo.Screens.Network_Diagram.PanelNetwork();
            this.NetworkContextMenu = new System.Windows.Forms.ContextMenu();
            this.menuContextTaskInformation = new System.Windows.Forms.MenuItem();
            this.menuContextTaskNotes = new System.Windows.Forms.MenuItem();
            this.menuContextZoom = new System.Windows.Forms.MenuItem();
            this.menuSeparator = new System.Windows.Forms.MenuItem();
            this.menuContextSplit = new System.Windows.Forms.MenuItem();
            this.menuContextHyperlink = new System.Windows.Forms.MenuItem();
            this.menuContextHyperlinkOpen = new System.Windows.Forms.MenuItem();
            this.menuContextHyperlinkSeparator = new System.Windows.Forms.MenuItem();
            this.menuContextHyperlinkOpenNewWnd = new System.Windows.Forms.MenuItem();
            this.menuContextHyperlinkCopy = new System.Windows.Forms.MenuItem();
            this.menuContextHyperlinkAddFav = new System.Windows.Forms.MenuItem();
            this.panelScroll.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelScroll
            // 
            this.panelScroll.Controls.Add(this.vScrollBarNetwork);
            this.panelScroll.Controls.Add(this.panel);
            this.panelScroll.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelScroll.Location = new System.Drawing.Point(360, 0);
            this.panelScroll.Name = "panelScroll";
            this.panelScroll.Size = new System.Drawing.Size(16, 328);
            this.panelScroll.TabIndex = 1;
            // 
            // vScrollBarNetwork
            // 
            this.vScrollBarNetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vScrollBarNetwork.Location = new System.Drawing.Point(0, 0);
            this.vScrollBarNetwork.Name = "vScrollBarNetwork";
            this.vScrollBarNetwork.Size = new System.Drawing.Size(16, 312);
            this.vScrollBarNetwork.TabIndex = 3;
            this.vScrollBarNetwork.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarNetwork_Scroll);
            this.vScrollBarNetwork.ValueChanged += new System.EventHandler(this.vScrollBarNetwork_ValueChanged);
            this.vScrollBarNetwork.Resize += new System.EventHandler(this.vScrollBarNetwork_Resize);
            // 
            // panel
            // 
            this.panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel.Location = new System.Drawing.Point(0, 312);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(16, 16);
            this.panel.TabIndex = 2;
            // 
            // hScrollBarNetwork
            // 
            this.hScrollBarNetwork.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBarNetwork.Location = new System.Drawing.Point(0, 312);
            this.hScrollBarNetwork.Name = "hScrollBarNetwork";
            this.hScrollBarNetwork.Size = new System.Drawing.Size(360, 16);
            this.hScrollBarNetwork.TabIndex = 2;
            this.hScrollBarNetwork.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarNetwork_Scroll);
            this.hScrollBarNetwork.Resize += new System.EventHandler(this.hScrollBarNetwork_Resize);
            this.hScrollBarNetwork.ValueChanged += new System.EventHandler(this.hScrollBarNetwork_ValueChanged);
            // 
            // panelNetwork
            // 
            this.panelNetwork.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelNetwork.ContextMenu = this.NetworkContextMenu;
            this.panelNetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelNetwork.Location = new System.Drawing.Point(0, 0);
            this.panelNetwork.Name = "panelNetwork";
            this.panelNetwork.Size = new System.Drawing.Size(360, 312);
            this.panelNetwork.TabIndex = 3;
            this.panelNetwork.DoubleClick += new System.EventHandler(this.panelNetwork_DoubleClick);
            this.panelNetwork.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.panelNetwork_MouseWheel);
            this.panelNetwork.Click += new System.EventHandler(this.panelNetwork_Click);
            this.panelNetwork.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelNetwork_MouseDown);
            this.panelNetwork.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelNetwork_MouseMove);
            this.panelNetwork.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelNetwork_MouseUp);
            // 
            // NetworkContextMenu
            // 
            this.NetworkContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuContextTaskInformation,
            this.menuContextTaskNotes,
            this.menuContextZoom,
            this.menuSeparator,
            this.menuContextSplit,
            this.menuContextHyperlink});
            this.NetworkContextMenu.Popup += new System.EventHandler(this.NetworkContextMenu_Popup);
            // 
            // menuContextTaskInformation
            // 
            this.menuContextTaskInformation.Index = 0;
            this.menuContextTaskInformation.Text = "Task &Information...";
            this.menuContextTaskInformation.Click += new System.EventHandler(this.menuContextTaskInformation_Click);
            // 
            // menuContextTaskNotes
            // 
            this.menuContextTaskNotes.Index = 1;
            this.menuContextTaskNotes.Text = "Task &Notes...";
            this.menuContextTaskNotes.Click += new System.EventHandler(this.menuContextTaskNotes_Click);
            // 
            // menuContextZoom
            // 
            this.menuContextZoom.Index = 2;
            this.menuContextZoom.Text = "&Zoom";
            this.menuContextZoom.Click += new System.EventHandler(this.menuContextZoom_Click);
            // 
            // menuSeparator
            // 
            this.menuSeparator.Index = 3;
            this.menuSeparator.Text = "-";
            // 
            // menuContextSplit
            // 
            this.menuContextSplit.Index = 4;
            this.menuContextSplit.Text = "&Split";
            this.menuContextSplit.Click += new System.EventHandler(this.menuContextSplit_Click);
            // 
            // menuContextHyperlink
            // 
            this.menuContextHyperlink.Index = 5;
            this.menuContextHyperlink.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuContextHyperlinkOpen,
            this.menuContextHyperlinkSeparator,
            this.menuContextHyperlinkOpenNewWnd,
            this.menuContextHyperlinkCopy,
            this.menuContextHyperlinkAddFav});
            this.menuContextHyperlink.Text = "&Hyperlink...";
            // 
            // menuContextHyperlinkOpen
            // 
            this.menuContextHyperlinkOpen.Index = 0;
            this.menuContextHyperlinkOpen.Text = "Open";
            this.menuContextHyperlinkOpen.Click += new System.EventHandler(this.menuContextHyperlinkOpen_Click);
            // 
            // menuContextHyperlinkSeparator
            // 
            this.menuContextHyperlinkSeparator.Index = 1;
            this.menuContextHyperlinkSeparator.Text = "-";
            // 
            // menuContextHyperlinkOpenNewWnd
            // 
            this.menuContextHyperlinkOpenNewWnd.Index = 2;
            this.menuContextHyperlinkOpenNewWnd.Text = "Open in New &Window";
            this.menuContextHyperlinkOpenNewWnd.Click += new System.EventHandler(this.menuContextHyperlinkOpenNewWnd_Click);
            // 
            // menuContextHyperlinkCopy
            // 
            this.menuContextHyperlinkCopy.Index = 3;
            this.menuContextHyperlinkCopy.Text = "&Copy Hyperlink";
            this.menuContextHyperlinkCopy.Click += new System.EventHandler(this.menuContextHyperlinkCopy_Click);
            // 
            // menuContextHyperlinkAddFav
            // 
            this.menuContextHyperlinkAddFav.Index = 4;
            this.menuContextHyperlinkAddFav.Text = "&Add to Favorites...";
            this.menuContextHyperlinkAddFav.Click += new System.EventHandler(this.menuContextHyperlinkAddFav_Click);
            // 
            // SNetworkDiagram
            // 
            this.Controls.Add(this.panelNetwork);
            this.Controls.Add(this.hScrollBarNetwork);
            this.Controls.Add(this.panelScroll);
            this.Name = "SNetworkDiagram";
            this.Size = new System.Drawing.Size(376, 328);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.SNetworkDiagram_MouseWheel);
            this.GotFocus += new System.EventHandler(this.SNetworkDiagram_GotFocus);
            this.panelScroll.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region Public Methods

		/// <summary>
		/// This function sets the visible list items. 
		/// This function is called when the filter is changed.
		/// </summary>
		/// <param name="visibleItems">This are the items that are visible after the filter is applied</param>
		public override void SetVisibleListItemsForLowerView(ArrayList visibleItems)
		{
			// The same diagram instance is refilled from the filtered list, so its zoom and offset
			// carry over from before the filter change.
			networkDiagram.allTasks = visibleItems;
			networkDiagram.Fill();
			panelNetwork.networkDiagram = networkDiagram;
			panelNetwork.Invalidate();
			this.Invalidate(true);
		}

		/// <summary>
		/// Return the selected Task
		/// </summary>
		/// <returns></returns>
		public override ArrayList GetSelectedItems()
		{
			// Selection is owned by the diagram, so this only reads its current list of selected
			// MPP tasks.
			return networkDiagram.SelectedMPPTasks;
		}

		/// <summary>
		/// This function is called whe the Screen constructor is invoked
		/// to fillup the screen
		/// </summary>
		/// <param name="mFile"></param>
		public override void Fill(MPPFile mFile, string ViewName)
		{			
			// Filled is set before the scroll ranges are computed, because NetworkSetHScrollMax
			// and NetworkSetVScrollMax size the bars from the diagram only when Filled is true.
			base.Fill(mFile, ViewName);
			Filled = true;

            // Each Fill, including the refill done by ApplyOptions, starts the panel at 100
            // percent.
            panelNetwork.Zoom = 100;

			// A new diagram is built on every call and bound to panelNetwork. Its fill progress is
			// forwarded to this screen's load-progress event through
			// networkDiagram_FillProgressChanged.
			networkDiagram = new NetworkDiagram(mFile, panelNetwork);
            networkDiagram.FillProgressChanged += new MPPFile.LoadProgressChangedDelegate(networkDiagram_FillProgressChanged);
            networkDiagram.Fill();

			panelNetwork.networkDiagram = networkDiagram;
			panelNetwork.Invalidate();

			mppFile = mFile;
			// Both range setters reset their offset and bar value to zero, so the view starts at
			// the top-left before any focused task is scrolled into view.
			NetworkSetHScrollMax();
			NetworkSetVScrollMax();
			NetworkScrollToZero();
			SetOptions();

			// When the file has a focused task, its block is selected and scrolled into view;
			// otherwise the first block is selected, if there is one.
			if (mppFile.FocusedTask != null &&  !mppFile.FocusedTask.IsNull)
			{
                foreach (NetworkDiagram.NetworkTask nt in networkDiagram.Tasks)
                {
                    if (nt.MppTask == mppFile.FocusedTask)
                    {
                        networkDiagram.SelectBlock(nt);

                        // The offset was just zeroed, so p is the block's pixel position in the
                        // diagram at the current zoom.
                        Point offst = new Point(-networkDiagram.Offset.X, -networkDiagram.Offset.Y);
                        Point p = nt.PositionPixels(offst, networkDiagram.Zoom);
                        Size size = nt.SizePixels(networkDiagram.Zoom);

                        // Steps by SmallChange (20) until the block's right edge plus a 10-pixel
                        // margin fits in the panel. For example, with a panel width of 360 and a
                        // block right edge of 500, the loop stops at value 160, because 140 + 360
                        // = 500 is still below 510. Each step raises ValueChanged, which moves
                        // Offset.X.
                        while (hScrollBarNetwork.Value + panelNetwork.Width < p.X + size.Width + 10)
                        {
                            hScrollBarNetwork.Value += hScrollBarNetwork.SmallChange;
                        }

                        // Calling the Scroll handler directly keeps Offset.X in line with the bar.
                        // When ValueChanged has already done this, the handler's difference check
                        // makes it do nothing.
                        hScrollBarNetwork_Scroll(this, new ScrollEventArgs(ScrollEventType.SmallIncrement,
                            hScrollBarNetwork.Value));


                        // The same stepping is done vertically, using the block's bottom edge plus
                        // 10 pixels against the panel height.
                        while (vScrollBarNetwork.Value + panelNetwork.Height < p.Y + size.Height + 10)
                        {
                            vScrollBarNetwork.Value += vScrollBarNetwork.SmallChange;
                        }

                        vScrollBarNetwork_Scroll(this, new ScrollEventArgs(ScrollEventType.SmallIncrement, vScrollBarNetwork.Value));
                    }
                }

			}
			else if (networkDiagram.Tasks.Count > 0)
			{
				// Only reached when there is no focused task; with an empty task list, nothing is
				// selected.
				networkDiagram.SelectBlock(networkDiagram.Tasks[0] as NetworkDiagram.NetworkTask);
			}

			this.Invalidate(true);
			panelNetwork.Invalidate(true);
		}

		#endregion

		#region Scrolling

		/// <summary>
		/// Set maximum value for horizontal scrollbar
		/// </summary>
		private void NetworkSetHScrollMax()
		{
			try
			{
				// Minimum is fixed at 0 so that the Value of 0 set below always lies in range.
				hScrollBarNetwork.Minimum = 0;
				if (Filled && networkDiagram != null)
				{
					// The offset is reset together with the bar value, so the diagram and the bar
					// agree at zero.
					networkDiagram.Offset.X = 0;
					hScrollBarNetwork.SmallChange = 20;
					// LargeChange is 60, three small steps.
					hScrollBarNetwork.LargeChange = 3*hScrollBarNetwork.SmallChange;
					
					// Resetting first makes SizePixels reflect the current zoom and layout before
					// it is read.
					networkDiagram.SizePixelsReset();

                    // For example, a diagram 1000 wide in a 360-wide panel gives 640 + 100 = 740.
                    // A 200-wide diagram gives Max(10, -160) + 100 = 110, so the bar always keeps
                    // a range. WinForms lets the user reach only Maximum - LargeChange + 1, which
                    // is 681 in the first case.
                    hScrollBarNetwork.Maximum = Math.Max(10, networkDiagram.SizePixels.Width - panelNetwork.Width) + 100;
					hScrollBarNetwork.Value = 0; 
				}
				else
				{
					// This placeholder range applies before Fill, when there is no diagram to
					// measure.
					hScrollBarNetwork.Maximum = 100;
					hScrollBarNetwork.Value = 0;
				}
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "NetworkSetHScrollMax", err);
			}
        }

		/// <summary>
		/// Set maximum value for vertical scrollbar
		/// </summary>
		private void NetworkSetVScrollMax()
		{
			try
			{
				vScrollBarNetwork.Minimum = 0;
				if (Filled && networkDiagram != null)
				{
					networkDiagram.Offset.Y = 0;
					vScrollBarNetwork.SmallChange = 20;
					vScrollBarNetwork.LargeChange = 3*vScrollBarNetwork.SmallChange;

					networkDiagram.SizePixelsReset();

					// This is the vertical counterpart of the horizontal range: the diagram height
					// minus the panel height, at least 10, plus 100.
					vScrollBarNetwork.Maximum = Math.Max(10, networkDiagram.SizePixels.Height - panelNetwork.Height) + 100;
					vScrollBarNetwork.Value = 0;
				}
				else
				{
					vScrollBarNetwork.Maximum = 100;
					vScrollBarNetwork.Value = 0;
				}
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "NetworkSetHScrollMax", err);
			}
		}

		/// <summary>
		/// Scroll to zero position
		/// </summary>
		public void NetworkScrollToZero()
		{
			// Does nothing before Fill, when there is no diagram.
			if (networkDiagram != null &&
				vScrollBarNetwork != null)
			{
				// The offsets are set before the bar values, so ValueChanged finds no difference
				// and skips a redraw.
				networkDiagram.Offset.X = networkDiagram.Offset.Y = 0;
				vScrollBarNetwork.Value = 0;
				hScrollBarNetwork.Value = 0;
			}
        }
        #endregion

        #region Eventhandlers for Scrolling

        /// <summary>
        /// A resize of either bar, for example when the screen is resized, recomputes that axis's
        /// range and scrolls that axis back to zero.
        /// </summary>
        private void vScrollBarNetwork_Resize(object sender, EventArgs e)
		{
			NetworkSetVScrollMax();
			panelNetwork.Invalidate();
		}
		private void hScrollBarNetwork_Resize(object sender, EventArgs e)
		{
			NetworkSetHScrollMax();
			panelNetwork.Invalidate();
		}
		/// <summary>
		/// Scroll covers user drags and ValueChanged covers code that sets Value, such as Fill and
		/// GoToID. Both copy the bar position into the diagram's Offset and redraw only when it
		/// actually moved.
		/// </summary>
		private void vScrollBarNetwork_Scroll(object sender, ScrollEventArgs e)
		{
			if (networkDiagram != null && e.NewValue - networkDiagram.Offset.Y != 0)
			{
				networkDiagram.Offset.Y = e.NewValue;
				panelNetwork.Invalidate();
			}
		}
		private void vScrollBarNetwork_ValueChanged(object sender, EventArgs e)
		{
			if (networkDiagram != null && vScrollBarNetwork.Value - networkDiagram.Offset.Y != 0)
			{
				networkDiagram.Offset.Y = vScrollBarNetwork.Value;
				panelNetwork.Invalidate();
			}
		}
		private void hScrollBarNetwork_Scroll(object sender, ScrollEventArgs e)
		{
			if (networkDiagram != null && e.NewValue - networkDiagram.Offset.X != 0)
			{
				networkDiagram.Offset.X = e.NewValue;
				panelNetwork.Invalidate();
			}
		}
		private void hScrollBarNetwork_ValueChanged(object sender, EventArgs e)
		{
			if (networkDiagram != null && hScrollBarNetwork.Value - networkDiagram.Offset.X != 0)
			{
				networkDiagram.Offset.X = hScrollBarNetwork.Value;
				panelNetwork.Invalidate();
			}
        }
        #endregion

        #region Zoom

        /// <summary>
		/// Scrolls the network view vertically by the mouse wheel delta.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void NetworkMouseWheel(object sender, MouseEventArgs e)
		{
			MessageBox.Show("wheel");
			networkDiagram.Offset.Y += e.Delta;
			panelNetwork.Invalidate();
		}

		/// <summary>
		/// Zoom in 
		/// </summary>
		public override void ZoomIn()
		{
            // Order matters. The offsets are cleared, the panel changes zoom, both bars are
            // re-ranged for the new pixel size, and the offsets are cleared again so the view
            // starts at the top-left.
            NetworkScrollToZero();
			panelNetwork.ZoomIn();
			NetworkSetHScrollMax();
			NetworkSetVScrollMax();
            NetworkScrollToZero();
			panelNetwork.Invalidate();
		}

		/// <summary>
		/// Zoom out 
		/// </summary>
		public override void ZoomOut()
		{
            NetworkScrollToZero();
			panelNetwork.ZoomOut();
			NetworkSetHScrollMax();
			NetworkSetVScrollMax();
            NetworkScrollToZero();
			panelNetwork.Invalidate();
		}

		protected override bool ZoomInState()
		{
			return panelNetwork.ZoomInState();
		}

		protected override bool ZoomOutState()
		{
			return panelNetwork.ZoomOutState();
		}

		public override void ShowZoom()
		{
			// The dialog gets both the diagram and the panel. Only on OK does the panel take the
			// new zoom and the bars get re-ranged. The dialog is disposed either way.
			ZoomPercent zoom = new ZoomPercent(networkDiagram, panelNetwork);
			if (zoom.ShowDialog() == DialogResult.OK)
			{
				panelNetwork.ChangeZoom(zoom.Zoom);
				NetworkSetHScrollMax();
				NetworkSetVScrollMax();
				panelNetwork.Invalidate();
                NetworkScrollToZero();
			}
			zoom.Dispose();
		}
        #endregion

        #region Options

        /// <summary>
        /// Called from the constructor and again at the end of each Fill, so these capability flags
        /// are restored after the base Fill runs.
        /// </summary>
        protected override void SetOptions()
		{
			CanGoTo = true;							// Screen can use go to 
			HasZoom = true;							// Screen has Zoom in/Zoom out
			CanFilter = true;						// Can select a filter
			CanAutoFilter = false;					// Can select autofilter
			HasSort = false;						// Does not have sort
			CanPrint = true;						// Can sent to printer
			RaisesLoadProgressChanged = true;		// When inserting tasks, if raises an event that can be capture to 
													// show a progress bar
			CanExpand = true;
			CanCollapse = true;
			CanViewTaskInformation = true;
			CanViewTaskNotes = true;
		}

		public override void ApplyOptions()
		{
			// Rebuilds the whole screen from the application's current file and active view, but
			// only after a first Fill. Zoom and scroll position are reset as a result.
			if (Filled)
			{
				Fill(Global.app.mFile, Global.app.activeView.View.Name);
			}
		}
        #endregion

        #region Task Information/Notes

        public override void TaskInformation()
		{
			// Acts on the diagram's focused task, not the whole selection. Nothing happens if that
			// task's MPP task is a null task.
			if (networkDiagram.FocusedTask != null &&  !networkDiagram.FocusedTask.MppTask.IsNull)
			{
				TaskInfo ti = new TaskInfo(networkDiagram.FocusedTask.MppTask);
				ti.ShowDialog();
				ti.Dispose();
			}
		}

		public override void TaskNotes()
		{
			if (networkDiagram.FocusedTask != null &&  !networkDiagram.FocusedTask.MppTask.IsNull)
			{
				// Opens the same task dialog, but on its notes page.
				TaskInfo ti = new TaskInfo(networkDiagram.FocusedTask.MppTask, TaskInfoEnum.Notes);
				ti.ShowDialog();
				ti.Dispose();
			}

		}
        #endregion

        public override void ActionsAfterActivated()
		{
			base.ActionsAfterActivated();
			// Focus moves to the panel so that its mouse-wheel and keyboard handling receives
			// input.
			panelNetwork.Focus();
		}

		protected override void OnParentChanged(EventArgs e)
		{
            // A filled screen that gets a new parent is refilled through ApplyOptions; moving it
            // to no parent does nothing.
            if (this.Parent != null && Filled && mppFile != null)
            {
                ApplyOptions();
            }
			base.OnParentChanged(e);
        }
             
        #region MyScreen Interface

        /// <summary>
        /// An unloaded subproject is loaded only when its file exists on disk; any other selected
        /// task is simply marked expanded. Afterwards, positions and both scroll ranges are
        /// recomputed.
        /// </summary>
        public override void ExpandSelected()
        {
            foreach (NetworkDiagram.NetworkTask task in networkDiagram.SelectedTasks)
            {
                if (task.MppTask.IsSubproject && !task.MppTask.IsSubprojectLoaded)
                {
                    FileInfo fi = new FileInfo(task.MppTask.SubprojectFile);
                    if (fi.Exists)
                    {
                        LoadSubproject(task.MppTask);
                    }
                }
                else
                {
                    task.MppTask.Collapsed = false;
                }
            }

            networkDiagram.RecalculatePosition();
            NetworkSetHScrollMax();
            NetworkSetVScrollMax();
            this.Invalidate(true);
        }

		public override void CollapseSelected()
		{
			// The early return keeps an empty selection from reaching the closest-task search
			// below.
			if (networkDiagram.SelectedTasks == null ||
				networkDiagram.SelectedTasks.Count == 0)
			{
				return;
			}

			foreach (NetworkDiagram.NetworkTask task in networkDiagram.SelectedTasks)
			{
				task.MppTask.Collapsed = true;
			}

			networkDiagram.RecalculatePosition();
			NetworkSetHScrollMax();
			NetworkSetVScrollMax();

			// Need to select something 
			if (networkDiagram.FocusedTask.Visible)
			{
				networkDiagram.SelectBlock(networkDiagram.FocusedTask);
			}
			else
			{
				// Need to find the first selected task that is visible
				NetworkDiagram.NetworkTask closestTask = null;
				// Starting at the task count bounds the search. The strict comparison keeps the
				// first selected visible task at the smallest Manhattan distance from the focused
				// one. If no selected task is visible, the selection is left as it was.
				int distance = networkDiagram.Tasks.Count;	  
				foreach (NetworkDiagram.NetworkTask task in networkDiagram.SelectedTasks)
				{
					if (task.Visible && distance > NetworkDiagram.ManhattanDistance(task, networkDiagram.FocusedTask))
					{
						closestTask = task;
						distance = NetworkDiagram.ManhattanDistance(task, networkDiagram.FocusedTask);
					}
				}
				if (closestTask != null)
				{
					networkDiagram.SelectBlock(closestTask);
				}
			}
			this.Invalidate(true);
		}

        public override void ShowLevel(int level)
        {
            // Tasks above the given outline level are expanded and the rest are collapsed. For
            // example, level 2 expands level-1 tasks and collapses level-2 and deeper ones.
            foreach (NetworkDiagram.NetworkTask task in networkDiagram.Tasks)
            {
                if (task.MppTask.OutlineLevel < level)
                {
                    task.MppTask.Collapsed = false;
                }
                else
                {
                    task.MppTask.Collapsed = true;
                }
            }

            networkDiagram.RecalculatePosition();

            NetworkSetHScrollMax();
            NetworkSetVScrollMax();
            this.Invalidate(true);
        }

        public override void ExpandAll()
        {
            // Clears the collapsed flag on every block the diagram holds, then recomputes layout
            // and both scroll ranges.
            foreach (NetworkDiagram.NetworkTask task in networkDiagram.Tasks)
            {
                task.MppTask.Collapsed = false;
            }

            networkDiagram.RecalculatePosition();

            NetworkSetHScrollMax();
            NetworkSetVScrollMax();
            this.Invalidate(true);
        }
        #endregion

        #region Printing


        public override bool HasPrintData()
        {
            // Checks the active view's full task list, not the filtered tasks held by the diagram.
            return Global.app.activeView.View.AllTasks.Count > 0;
        }


        public override void PrintStart(object sender, PrintEventArgs e)
        {
            // The diagram's settings are saved before printing changes its zoom and offset;
            // PrintEnd restores them. Stage 2 is the diagram stage handled in Print. Heights of
            // 130, 30 and 30 are reserved for the legend, header and footer.
            networkDiagram.SaveSettings();

            base.PrintStart(sender, e);

            PrintData.LegendHeight = 130;
            PrintData.HeaderHeight = 30;
            PrintData.FooterHeight = 30;
            PrintData.Stage = 2;
        }

        public override void Print(object sender, PrintPageEventArgs e)
        {
            // When a page range is printed, pages before FromPage are drawn onto the same Graphics
            // and wiped by the Clear at the start of the next pass. The first page that actually
            // leaves this method is FromPage.
            do
            {
                e.Graphics.Clear(Color.White);

                #region Compute Size in Pixels
                // Zoom and total size are worked out only on the first page, when no page has been
                // counted yet.
                if (PrintData.TotalPages == 0)
                {
                    switch (PageSettings.Scaling)
                    {
                        case ScalingType.ActualSize:
                            networkDiagram.SaveSettings();
                            networkDiagram.Zoom = 100;
                            break;

                        case ScalingType.Fromat:
                            networkDiagram.SaveSettings();
                            networkDiagram.Zoom = PageSettings.AdjustTo;
                            break;

                        case ScalingType.FitTo:
                            Rectangle r = e.MarginBounds;
                            Rectangle sizeRect = new Rectangle(r.Left, e.MarginBounds.Top, e.MarginBounds.Width, e.MarginBounds.Height - PrintData.LegendHeight - PrintData.HeaderHeight - PrintData.FooterHeight);

                            networkDiagram.SaveSettings();
                            int maxWidht = PageSettings.FitTo.Width * sizeRect.Width;
                            int maxHeight = PageSettings.FitTo.Height * sizeRect.Height;

                            // Starting at 101 and decrementing before measuring makes 100 the
                            // first zoom tried. The zoom drops by 1 until the diagram fits
                            // FitTo.Width pages across and FitTo.Height pages down, or the zoom
                            // reaches 10. For example, a 700 by 500 area with FitTo 2 by 1 allows
                            // 1400 by 500 pixels.
                            networkDiagram.Zoom = 101;
                            do
                            {
                                networkDiagram.Zoom--;
                                networkDiagram.SizePixelsReset();
                            }
                            while ((networkDiagram.Zoom > 10) && ((networkDiagram.SizePixels.Width > maxWidht) || (networkDiagram.SizePixels.Height > maxHeight)));

                            // The zoom is clamped to 10 to 100 and written back to AdjustTo, so
                            // the page settings show the zoom that was chosen.
                            networkDiagram.Zoom = Math.Max(Math.Min(networkDiagram.Zoom, 100), 10);
                            networkDiagram.SizePixelsReset();
                            PageSettings.AdjustTo = networkDiagram.Zoom;

                            break;
                    }

                    // The diagram stage compares page rows and columns against this size to decide
                    // whether more pages follow.
                    PrintData.SizeInPixels = networkDiagram.SizePixels;
                }
                #endregion

                Rectangle r4;        // printable rectangle
                // StartNewPage advances the page counters and returns the printable rectangle r4;
                // all drawing is clipped to it.
                PrintData.StartNewPage(e, out r4);

                Region clip = e.Graphics.Clip;
                e.Graphics.SetClip(r4);

                switch (PrintData.Stage)
                {
                    #region Diagram
                    case 2:
                        // Shifts the diagram by whole page widths and heights for the current
                        // column and row, less r4's corner. For example, with r4.Left 50 and width
                        // 700, column 2 gives Offset.X = -50 + 700 = 650.
                        networkDiagram.Offset = new Point(-r4.Left + (PrintData.PageColumn - 1) * r4.Width,
                            -r4.Top + (PrintData.PageRow - 1) * r4.Height);
                        networkDiagram.Draw(e.Graphics, networkDiagram.Zoom);
                        break;
                    #endregion

                    #region Legend
                    case AditionalPrintData.LEGEND_PAGE:
                        PrintLegendPage(null, e);
                        break;

                    case AditionalPrintData.BLANK_PAGE:
                        // A blank page keeps going until the page total is a multiple of the
                        // column count, which fills out the last row of the preview.
                        e.HasMorePages = !(PrintData.TotalPages % PrintData.PageColumns == 0);
                        break;

                    case AditionalPrintData.NOTES_PAGE:
                        break;
                    #endregion
                }

                e.Graphics.DrawRectangle(Pens.Black, r4.Left, r4.Top, r4.Width - 1, r4.Height - 1);

                if (PrintData.Stage == 2)
                {
                    // More pages follow while the rows or columns printed so far do not yet cover
                    // the diagram. For example, a height of 1200 with r4 500 high still needs a
                    // third row after row 2 covers 1000.
                    e.HasMorePages = PrintData.PageRow * r4.Height < PrintData.SizeInPixels.Height ||
                        PrintData.PageColumn * r4.Width < PrintData.SizeInPixels.Width;
                    // Once the diagram is done and the legend goes on its own page, one more page
                    // is printed in the legend stage.
                    if (!e.HasMorePages && PageSettings.PrintLegend == LegendType.NewPage)
                    {
                        PrintData.Stage = AditionalPrintData.LEGEND_PAGE;
                        e.HasMorePages = true;
                    }
                }
                else if (PrintData.Legend && PageSettings.PrintLegend == LegendType.NewPage)
                {
                    // The legend page ends the job.
                    e.HasMorePages = false;
                }

                // In preview, when there are more rows than the preview limit, blank pages are
                // added to complete the last row of columns.
                if (PrintData.PrintPreview && !e.HasMorePages && PrintData.Stage != AditionalPrintData.BLANK_PAGE &&
                    PrintData.TotalPages % PrintData.PageColumns != 0 && PrintData.PageRows > AditionalPrintData.MAX_PRINTPREVIEW_PAGEROWS)
                {
                    PrintData.Stage = AditionalPrintData.BLANK_PAGE;
                    e.HasMorePages = true;
                }

                #region Stop condition
                // Only real printing stops at ToPage; preview shows every page.
                if (!PrintData.PrintPreview)
                {
                    if (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages &&
                        PrintData.TotalPages >= e.PageSettings.PrinterSettings.ToPage)
                    {
                        e.HasMorePages = false;
                    }
                }
                #endregion

                // Puts back the clip saved before drawing this page.
                e.Graphics.SetClip(clip, System.Drawing.Drawing2D.CombineMode.Replace);
            }
            while (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages &&
                   PrintData.TotalPages < e.PageSettings.PrinterSettings.FromPage);
            #region Perform Number of copies printing
            // When the job would end, one copy is counted off. If any copies remain, PrintStart
            // saves settings again and resets the stage to 2 to print the next copy.
            if (!e.HasMorePages)
            {
                AditionalPrintData.Copies--;
                if (AditionalPrintData.Copies > 0)
                {
                    e.HasMorePages = true;
                    PrintStart(sender, new PrintEventArgs());
                }
            }
            #endregion
        }

        public override void PrintLegend(PrintPageEventArgs e, Rectangle Where)
        {
            PrintUtility.DrawNetworkLegend(e.Graphics, Where, View);
        }

        public override void PrintLegendPage(object sender, PrintPageEventArgs e)
        {
            Rectangle r = e.MarginBounds;
            // The legend sits at the bottom of the margin area, just above the footer. For
            // example, a margin bottom of 1000 gives a top of 1000 - 30 - 130 = 840 and a height
            // of 130.
            Rectangle where = new Rectangle(r.Left, e.MarginBounds.Bottom - PrintData.FooterHeight - PrintData.LegendHeight, e.MarginBounds.Width, PrintData.LegendHeight);
            PrintUtility.DrawNetworkLegend(e.Graphics, where, View);
        }

        public override void PrintEnd(object sender, PrintEventArgs e)
        {
            base.PrintEnd(sender, e);

            // Puts back the zoom and offset that the print loop overwrote.
            networkDiagram.RestoreSettings();
        }

        #endregion

		private void panelNetwork_DoubleClick(object sender, System.EventArgs e)
		{
            if (Filled && networkDiagram != null)
            {
                // The cursor is mapped to this control's coordinates. TaskInformation then opens
                // the focused task, which the preceding MouseDown has made the block under the
                // cursor.
                Point p = this.PointToClient(Control.MousePosition);

                // The offset is negated so that PositionPixels returns each block's on-screen
                // position for the current scroll.
                Point offst = new Point(0, 0);
                offst.X = -networkDiagram.Offset.X;
                offst.Y = -networkDiagram.Offset.Y;
                foreach (NetworkDiagram.NetworkTask task in networkDiagram.Tasks)
                {
                    if (task.Visible)
                    {
                        Point pos = task.PositionPixels(offst, networkDiagram.Zoom);
                        Size size = task.SizePixels(networkDiagram.Zoom);

                        if (p.X >= pos.X && p.X <= pos.X + size.Width &&
                            p.Y >= pos.Y && p.Y <= pos.Y + size.Height)
                        {
                            TaskInformation();
                        }
                    }
                }
            }
		}

		private void panelNetwork_Click(object sender, EventArgs e)
		{
            this.Focus();
			panelNetwork.Focus();
		}

		private void panelNetwork_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            this.Focus();
			panelNetwork.Focus();
			if (Filled && networkDiagram != null)
			{
				Point p = this.PointToClient(Control.MousePosition);

				Point offst = new Point(0, 0);
				offst.X = -networkDiagram.Offset.X;
				offst.Y = -networkDiagram.Offset.Y;
				foreach (NetworkDiagram.NetworkTask task in networkDiagram.Tasks)
				{
					if (task.Visible)
					{
						Point pos = task.PositionPixels(offst, networkDiagram.Zoom);
						Size size = task.SizePixels(networkDiagram.Zoom);

						if (p.X >= pos.X && p.X <= pos.X + size.Width && 
							p.Y >= pos.Y && p.Y <= pos.Y + size.Height)
						{
							// A right click on a block makes it the only selection and shows the
							// task items. The hyperlink submenu and separator appear only when the
							// task has a hyperlink. Returning here skips all other handling.
							if (e.Button == MouseButtons.Right)
							{
								networkDiagram.SelectBlock(task);
								menuContextTaskInformation.Visible = true;
                                menuContextTaskNotes.Visible = true;
								menuContextZoom.Visible = false;
								menuContextSplit.Visible = false;
								menuContextHyperlink.Visible = networkDiagram.FocusedTask.MppTask.HasHypelink;
								menuSeparator.Visible = menuContextHyperlink.Visible;
								this.Invalidate(true);
								return;
							}

							// Ctrl toggles the block, but ShrinkSelection is never used on the
							// last selected block.
							if (KeyControl)
							{
								if (task.Selected)
								{
									if (networkDiagram.SelectedTasks.Count > 1)
									{
										networkDiagram.ShrinkSelection(task);
									}
								}
								else
								{
									networkDiagram.ExtendSelection(task);
								}
							}
							else if(KeyShift)
							{
								// Shift on a summary block adds its children, otherwise its
								// successors, and then the block itself.
								if (task.MppTask.Summary.Bool)
								{
									networkDiagram.SelectAllChildren(task);
								}
								else
								{
									networkDiagram.SelectAllSuccessors(task);
								}
								networkDiagram.ExtendSelection(task);
							}
							else
							{
								networkDiagram.SelectBlock(task);
							}

							this.Invalidate(true);
							return;
						}

						// Search also for +/- button
                        if (e.Button == MouseButtons.Left && task.HasPlusMinus)
						{
							// The plus/minus box is drawn 12 pixels above the block and one tenth
							// of its width in from the left; its size comes from the first image
							// in the PlusMinus list. For example, a 150-wide block at (200, 100)
							// puts the box corner at (215, 88).
							int boxLeft = pos.X + size.Width/10;
							int boxTop = pos.Y - 12;

							int boxRight = boxLeft + Common.PlusMinus.Images.Images[0].Width;
							int boxBottom = boxTop + Common.PlusMinus.Images.Images[0].Height;
							if (p.X >= boxLeft && p.X <= boxRight &&
								p.Y >= boxTop && p.Y <= boxBottom)
							{
                                // The ID is kept because a refill builds new NetworkTask objects,
                                // so the block has to be found again by ID afterwards.
                                int targetTaskId;

                                networkDiagram.SelectBlock(task);
								targetTaskId = task.MppTask.ID;
                                if (task.Collapsed)
                                {
                                    if (task.MppTask.IsSubproject && !task.MppTask.IsSubprojectLoaded)
                                    {
                                        FileInfo fi = new FileInfo(task.MppTask.SubprojectFile);
                                        if (fi.Exists)
                                        {
                                            LoadSubproject(task.MppTask);
                                        }
                                    }
                                    else
                                    {
                                        task.MppTask.Collapsed = false;
                                        // When the diagram holds a different number of children
                                        // than the file reports for this outline level, the
                                        // children are removed from and re-added to the task list,
                                        // and the diagram is refilled.
                                        if (task.Children.Count != mppFile.NumberOfChildrenForTaskByOutlineLevel(task.MppTask))
                                        {
                                            // Task is collapsed, we need to
                                            // remove child tasks from the list and add them back
                                            mppFile.RemoveChildTasksFromTheList(task.MppTask, networkDiagram.allTasks);
                                            mppFile.AddChildTasksToTheList(task.MppTask, networkDiagram.allTasks, View);
                                            networkDiagram.Fill();  // Refill the network diagram

                                            // After refilling the object, all the references will change
                                            // search the tempTask again and select it
                                            foreach (NetworkDiagram.NetworkTask nt in networkDiagram.Tasks)
                                            {
                                                if (nt.MppTask.ID == targetTaskId)
                                                {
                                                    networkDiagram.SelectBlock(nt);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    task.MppTask.Collapsed = true;
                                }

								// Whether the task was expanded or collapsed, positions and both
								// scroll ranges are recomputed before the redraw.
								networkDiagram.RecalculatePosition();
								NetworkSetHScrollMax();
								NetworkSetVScrollMax();
								this.Invalidate(true);
								return;
							}
						}
					}
				}				

				// A right click on empty space offers the diagram-level items (Zoom and Split)
				// instead of the task items.
				if (e.Button == MouseButtons.Right)
				{
					menuContextTaskInformation.Visible = false;
                    menuContextTaskNotes.Visible = false;
					menuContextZoom.Visible = true;
					menuContextSplit.Visible = true;
					menuContextHyperlink.Visible = false;
					menuSeparator.Visible = true;
				}
				else
				{
					// A left press on empty space starts a rubber-band selection: the anchor is
					// stored, the diagram's MouseSelection flag is set and the cursor changes.
					// MouseUp completes it.
					networkDiagram.MouseDownLocation = p;
					networkDiagram.MouseSelection = true;
					this.Cursor = Cursors.Cross;
				}
				this.Invalidate(true);
			}
		}

		private void panelNetwork_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The cursor is reset even when no rubber band was started.
			this.Cursor = Cursors.Default;
			if (!networkDiagram.MouseSelection)
			{
				return;
			}

			Point p = this.PointToClient(Control.MousePosition);

			Point offst = new Point(0, 0);
			offst.X = -networkDiagram.Offset.X;
			offst.Y = -networkDiagram.Offset.Y;

			Point topLeft = networkDiagram.MouseDownLocation;
			Point bottomRight = p;

			// The corners are swapped so the rectangle has positive size whichever way the mouse
			// was dragged. For example, a press at (300, 200) and release at (100, 50) give a
			// top-left of (100, 50) and a bottom-right of (300, 200).
			if(topLeft.X > bottomRight.X)
			{
				int xx = topLeft.X;
				topLeft.X = bottomRight.X;
				bottomRight.X = xx;
			}
			if(topLeft.Y > bottomRight.Y)
			{
				int xx = topLeft.Y;
				topLeft.Y = bottomRight.Y;
				bottomRight.Y = xx;
			}

			// The first block hit clears the old selection unless Ctrl or Shift is held. If no
			// block is hit, the old selection stays.
			bool bClearSelection = true;
			foreach (NetworkDiagram.NetworkTask task in networkDiagram.Tasks)
			{
				if (task.Visible)
				{
					Point pos = task.PositionPixels(offst, networkDiagram.Zoom);
					Size size = task.SizePixels(networkDiagram.Zoom);
					Rectangle rOne = new Rectangle(pos, size), 
						rTwo = new Rectangle(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
					// Any overlap with a block's rectangle selects it; the block does not have to
					// be fully enclosed.
					if (!Rectangle.Intersect(rOne, rTwo).IsEmpty)
					{
						if (bClearSelection)
						{
							if (!KeyControl && !KeyShift)
							{
								networkDiagram.ClearSelection();
							}
							bClearSelection = false;
						}

						networkDiagram.ExtendSelection(task);
					}
				}
			}

			networkDiagram.MouseSelection = false;
		}

		private void panelNetwork_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point p = this.PointToClient(Control.MousePosition);
			// Every move stores the cursor position in the diagram and repaints the whole control.
			networkDiagram.MouseLocation = p;
			this.Invalidate(true);
		}

		private void panelNetwork_MouseWheel(object sender, MouseEventArgs e)
		{
			// A positive wheel delta (rolling up) lowers the bar value; the result is clamped to
			// the bar's range. For example, value 200 with delta 120 becomes 80. The Scroll
			// handler is then called directly to move the offset.
			int newVal = vScrollBarNetwork.Value - e.Delta; 
			vScrollBarNetwork.Value =
				Math.Min(Math.Max(vScrollBarNetwork.Minimum, newVal), vScrollBarNetwork.Maximum);
			vScrollBarNetwork_Scroll(vScrollBarNetwork,
				new ScrollEventArgs(ScrollEventType.ThumbTrack, vScrollBarNetwork.Value));

			this.Invalidate(true);
		}

        private void SNetworkDiagram_GotFocus(object sender, EventArgs e)
        {
			// Focus is forwarded so the panel, not the container, receives the input.
			panelNetwork.Focus();
        }

		private void SNetworkDiagram_MouseWheel(object sender, MouseEventArgs e)
		{
			// Wheel events on the screen itself go to the same handler as the panel's.
			panelNetwork_MouseWheel(sender, e);
		}

		#region IDisposable Members

		/// <summary>
		/// Dispose the network diagram together with the control
		/// </summary>
		void IDisposable.Dispose()
		{
            // The diagram is disposed first, then the control through the base Dispose.
            if (networkDiagram != null)
            {
                networkDiagram.Dispose();
            }
			base.Dispose();
		}

		#endregion

		#region networkDiagram events
        /// <summary>
        /// Events that are called while inserting tasks
        /// </summary>
		/// <param name="_NewValue"></param>
		private void networkDiagram_FillProgressChanged(int _NewValue)
		{
			OnLoadProgressChanged(_NewValue);
		}

        #endregion

        #region NetworkPrintComputations
        /// <summary>
        /// Cached page layout for the IPrintable path; null means it has to be rebuilt. The getter
        /// builds it for the current scaling mode, and the setter disposes any previous instance
        /// before replacing it.
        /// </summary>
        private NetworkPrintComputations _NetworkPrintComputations;
        public NetworkPrintComputations NetworkPrintComputations
        {
            get
            {
                if (_NetworkPrintComputations == null)
                {
                    Size UsefulAreaOfThePage = PrintEngine.PrintEngine.GetUsefulAreaOfThePage(PageSettings.GetPrinterSettings().DefaultPageSettings).Size;

                    // The useful area is passed by reference, so PrintStart can change it before
                    // the page computations use it.
                    PrintStart(this, ref UsefulAreaOfThePage);

                    switch (PageSettings.Scaling)
                    {
                        case ScalingType.ActualSize:
                            {
                                _NetworkPrintComputations = new NetworkPrintComputations(networkDiagram,
                                    PageSettings, 100,
                                    UsefulAreaOfThePage);
                                _NetworkPrintComputations.Compute();
                            }
                            break;

                        case ScalingType.Fromat:
                            {
                                _NetworkPrintComputations = new NetworkPrintComputations(networkDiagram,
                                    PageSettings, PageSettings.AdjustTo,
                                    UsefulAreaOfThePage);
                                _NetworkPrintComputations.Compute();
                            }
                            break;

                        case ScalingType.FitTo:
                            {
                                this.Cursor = Cursors.WaitCursor;
                                networkDiagram.SaveSettings();

                                // Compute the size at Zoom = 100
                                networkDiagram.Zoom = 100;
                                networkDiagram.SizePixelsReset();

                                // Guess about a good initial value for best Zoom
                                int betterZoom =
                                    (PageSettings.FitTo.Width * UsefulAreaOfThePage.Width * 100) / networkDiagram.SizePixels.Width;

                                betterZoom = Math.Min((PageSettings.FitTo.Height * UsefulAreaOfThePage.Height * 100) / networkDiagram.SizePixels.Height,
                                    betterZoom);
                                
                                
                                // The guess is clamped to 10 to 100 before the search.
                                betterZoom = Math.Max(Math.Min(100, betterZoom), 10);

                                // Undoes the temporary 100 percent zoom used for measuring.
                                networkDiagram.RestoreSettings();

                                // Adjust The 'betterZoom' above with the real number of pages
                                // {NumberOfColumns} x {NumberOfRowsWithTasks}
                                for (int i = betterZoom; i >= 10; i--)
                                {

                                    _NetworkPrintComputations = new NetworkPrintComputations(networkDiagram,
                                        PageSettings, i, UsefulAreaOfThePage);
                                    _NetworkPrintComputations.Compute(true);

                                    if ((_NetworkPrintComputations.NumberOfColumns <= PageSettings.FitTo.Width) &&
                                        (_NetworkPrintComputations.NumberOfRowsWithTasks <= PageSettings.FitTo.Height))
                                        break;

                                    // Dispose the object if not the last! last is the value of the Zoom
                                    if (i > 10)
                                        _NetworkPrintComputations.Dispose();
                                }


                                // The chosen layout gets a full Compute before it is returned.
                                _NetworkPrintComputations.Compute();
                                this.Cursor = Cursors.Default;
                            }
                            break;
                    }

                }

                return _NetworkPrintComputations;
            }

            set
            {
                if (_NetworkPrintComputations != null)
                    _NetworkPrintComputations.Dispose();
                _NetworkPrintComputations = value;
            }
        }
#endregion

		#region NiceDialog.IPrintable Members

		void IPrintable.PrintStart(Rectangle UsefullPageSize)
		{
			// Drops the cached layout so the getter used below builds a new one for the current
			// settings.
			ResetPagesCounters();

            // Create a COMMON FONT for the network...
            Bitmap bmp = new Bitmap(1, 1);
            Graphics g = System.Drawing.Graphics.FromImage(bmp);

            // Requires at least one task. Every block is printed with a shared font sized to a
            // quarter of the first block's height at the print zoom. A 1 by 1 bitmap supplies a
            // Graphics for measuring, and both are disposed afterwards.
            NetworkDiagram.NetworkTask _task = networkDiagram.Tasks[0] as NetworkDiagram.NetworkTask;
            int height = _task.SizePixels(this.NetworkPrintComputations.Zoom).Height / 4;
            NetworkDiagram.NetworkTask.font =
                NetworkDiagram.FontForHeight(g, height,
                this.NetworkPrintComputations.Zoom,
                false);

            g.Dispose();
            bmp.Dispose();
		}

		void IPrintable.PrintEnd()
		{
			ResetPagesCounters();
		}

		public int NumberOfColumns
		{
			get
			{
				// Reading this builds the page layout on first access.
				return this.NetworkPrintComputations.NumberOfColumns;

			}
		}

		public bool HasDataToPrint
		{
			get
			{
				// Checks the diagram's filtered tasks, unlike HasPrintData, which checks the
				// active view's full list.
				return networkDiagram.Tasks.Count > 0;
			}
        }

		public int NumberOfRows
		{
			get
			{
				return this.NetworkPrintComputations.NumberOfRows;
			}
		}

		public void ResetPagesCounters()
		{
            // Ensure that the NetworkPrintComputations is invalid for a future print
            this.NetworkPrintComputations = null; 
		}

		string IPrintable.Name
		{
			get
			{
				// The project tab from the file header serves as the print job's name.
				return mppFile.ProjectHeader.ProjectTab;
			}
		}

		/// <summary>
		/// Prepare the Network Diagram to print
		/// </summary>
		/// <param name="e"></param>
		/// <param name="index"></param> 
		public void PrintPage(PrintPageEventArgs e, int index)
		{
			// The shared PrintPage overload runs first; the clip is then reset to the margins
			// before the page body is drawn.
			PrintPage(this, ref e, this, index); 
			e.Graphics.SetClip(e.MarginBounds);

			// Each page entry is either a diagram page or a notes page, and each kind is drawn by
			// its own printer.
			object pageInfo = this.NetworkPrintComputations.PagesInfo[index];

			if (pageInfo is PageInfoNetwork)
			{
				PageInfoNetwork pi = (PageInfoNetwork)pageInfo;
                // Draw Network Diagram
                this.NetworkPrintComputations.PrintPage(e, pi);
			}

			if (pageInfo is PageInfoNotes)
			{
				PageInfoNotes pi = (PageInfoNotes)pageInfo;
                // Print Notes...
                NotesPrintComputations.PrintPage(e, pi.Lines, pi.Zoom);
            }

        }

		public bool IsPageBlank(int index)
		{
			// Reads the blank flag that the page computations stored for this page.
			return ((PageInfoBase)this.NetworkPrintComputations.PagesInfo[index]).IsBlank;
		}
        public void SetPageIsBlank(int index)
        {
        }

        System.Drawing.Printing.PageSettings IPrintable.PageSettings
		{
			get
			{
                // Print page settings come from the printer's defaults, not from the current
                // screen settings.
                return PageSettings.GetPrinterSettings().DefaultPageSettings;
			}
		}

		#endregion

		public int NumberOfPages
		{
			get
			{
				// The page count is the number of entries in the cached layout, which is built on
				// first use.
				return this.NetworkPrintComputations.PagesInfo.Count;
			}
		}

		private void menuContextTaskInformation_Click(object sender, System.EventArgs e)
		{
			TaskInformation();		
		}

        private void menuContextTaskNotes_Click(object sender, System.EventArgs e)
        {
            TaskNotes();		
        }

		private void menuContextSplit_Click(object sender, System.EventArgs e)
		{
			Global.app.menuSplit_Activate(null, null);
		}

		private void menuContextZoom_Click(object sender, System.EventArgs e)
		{
			ShowZoom();		
		}

		private void NetworkContextMenu_Popup(object sender, System.EventArgs e)
		{
			// The split item's label follows the window's current split state each time the menu
			// opens.
			if (Global.app.IsWindowSplit)
			{
				menuContextSplit.Text = Global.lang.ValueForKey("kWindow_RemoveSplit");
			}
			else
			{
				menuContextSplit.Text = Global.lang.ValueForKey("kWindow_Split");
			}
		}

		private void menuContextHyperlinkOpen_Click(object sender, System.EventArgs e)
		{
			// Like the other hyperlink items, this acts on the focused task, which a right click
			// on a block has just selected.
			OpenHyperlink(networkDiagram.FocusedTask.MppTask);		
		}

		private void menuContextHyperlinkOpenNewWnd_Click(object sender, System.EventArgs e)
		{
			OpenHyperlink(networkDiagram.FocusedTask.MppTask);		
			}

		private void menuContextHyperlinkCopy_Click(object sender, System.EventArgs e)
		{
			CopyHyperlink(networkDiagram.FocusedTask.MppTask);		
		}

		private void menuContextHyperlinkAddFav_Click(object sender, System.EventArgs e)
		{
			AddHyperlinkToFavourites(networkDiagram.FocusedTask.MppTask);		
		}

		/// <summary>
		/// Set languages for the context menu
		/// </summary>
		public void SetLanguage(bool ByPass)
		{
			// Equivalent to ByPass or a language other than "En"; with ByPass true the dictionary
			// texts are applied even for English.
			if (ByPass || (!ByPass && Global.Language != "En"))
			{
				menuContextTaskInformation.Text = Global.lang.HPVDictionary["kProject_TaskInfo"].ToString();
				menuContextTaskNotes.Text = Global.lang.HPVDictionary["kProject_TaskNotes"].ToString();
				menuContextZoom.Text = Global.lang.HPVDictionary["kView_Zoom"].ToString();
				menuContextHyperlink.Text = Global.lang.HPVDictionary["kHyperlink_Hyperlink"].ToString();
				menuContextHyperlinkCopy.Text = Global.lang.HPVDictionary["kHyperlink_Copy"].ToString();
				menuContextHyperlinkOpen.Text = Global.lang.HPVDictionary["kHyperlink_Open"].ToString();
				menuContextHyperlinkOpenNewWnd.Text = Global.lang.HPVDictionary["kHyperlink_OpenNew"].ToString();
				menuContextHyperlinkAddFav.Text = Global.lang.HPVDictionary["kHyperlink_AddToFavorites"].ToString();
			}
        }

        #region Selection

        public override void GoToID(object mObject, int mID)
        {
            // Selects the block, reports the new selection, and scrolls so the block lies near the
            // middle of the panel. Position is a grid cell scaled by 1.4 times the block size. For
            // example, Position (3, 2) with a 100 by 50 block gives (420, 140).
            NetworkDiagram.NetworkTask nt = networkDiagram.TaskWithID (mID);
            if (nt != null)
            {
                networkDiagram.SelectBlock(nt);
                RaiseSelectionChanged(this, networkDiagram.SelectedTasks);

                Size mSize = nt.SizePixels(networkDiagram.Zoom);
                Point mLocation = new Point(nt.Position.X, nt.Position.Y);
                mLocation.X *= mSize.Width * 14 / 10; 
                mLocation.Y *= mSize.Height * 14 / 10;

                // Continuing that example in a 360-wide panel: 420 - 180 is not negative, so the
                // value is 240 + 100 = 340, capped at Maximum.
                int tmpValue = (mLocation.X - panelNetwork.Width / 2) < 0 ? mLocation.X : mLocation.X - panelNetwork.Width / 2 + mSize.Width;
                hScrollBarNetwork.Value = tmpValue > hScrollBarNetwork.Maximum ? hScrollBarNetwork.Maximum : tmpValue;
                // Vertically, in a 312-high panel: 140 - 156 is negative, so the value is 140 - 50
                // = 90, kept within Minimum and Maximum.
                tmpValue = (mLocation.Y - panelNetwork.Height / 2) < 0 ? mLocation.Y - mSize.Height : mLocation.Y - panelNetwork.Height / 2 + mSize.Height;
                tmpValue = Math.Max(vScrollBarNetwork.Minimum, tmpValue);
                vScrollBarNetwork.Value = tmpValue > vScrollBarNetwork.Maximum ? vScrollBarNetwork.Maximum : tmpValue;
            }
        }

        /// <summary>
        /// The diagram places tasks by their links, not on a timescale, so there is no date to
        /// scroll to.
        /// </summary>
        public override void GoToDate(DateTime mDate)
        {
        }
        #endregion
    }
}
