/*
 * Shows project items (tasks, resources or assignments) as a scrollable table with a fixed first
 * column, and handles selection, column resizing and moving, row-height dragging, outline expand
 * and collapse, hyperlinks, clipboard copy and paged printing. Init builds TColumns, TRows and the
 * filler row TRowEmpty from a view's table and items. Drawing, every hit test and printing walk
 * the same geometry: scrolled columns start at index hScrollBar.Value + 1, and rows start at the
 * raw index vScrollBar_Value. Selection lives both in the Selected lists and in flags on cells,
 * rows and columns. KeyControl, KeyShift and ExtendSelection decide how each Select method
 * combines them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Text;

using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Utils;

using Velvario.HPV7.Mpp;
using static Velvario.HPV7.Mpp.DrawShape;

using Velvario.Print;
using static Velvario.Print.PrintUtility;

using Velvario.HPV_Solo.Utils.MenuImageLib;

namespace Velvario.HPV_Solo.Screens.Common
{
	/// <summary>
	/// ParentControlDesigner lets the control hold child controls on a design surface.
	/// </summary>
	[ Designer( "System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(IDesigner) ) ]
	public class GridControl : System.Windows.Forms.UserControl, IDisposable
	{
		/// <summary>
		/// Hit-test result for pointer positions. GetColumnAction returns Cross over the fixed
		/// column's header, Down inside a column, Resize on a border, Show on a border next to a
		/// zero-width column and Out past the last column. GetRowAction returns Show for a plain
		/// row hit and Resize near a row edge.
		/// </summary>
		public enum ColumnAction {Down=0, Cross, Resize, Move, Show, Out};
		
		/// <summary>
		/// Index is the row's position in TRows, hidden rows included. Count is the row's
		/// NumberOfChildren as returned by Expand or Collapse.
		/// </summary>
		public delegate void RowAfterExpandDelegate (int Index, int Count);
		public delegate void RowAfterCollapseDelegate (int Index, int Count);
		/// <summary>
		/// The Before handlers get only the row index. They run before the row changes and have no
		/// way to stop the change.
		/// </summary>
		public delegate void RowBeforeExpandDelegate (int Index);
		public delegate void RowBeforeCollapseDelegate (int Index);
		
		[Description("Occurs after the tree node is expanded")]
		public event RowAfterExpandDelegate AfterExpand;
		
		[Description("Occurs before the tree node is collapsed")]
		public event RowAfterCollapseDelegate AfterCollapse;
		
		[Description("Occurs before the tree node is expanded")]
		public event RowBeforeExpandDelegate BeforeExpand;
		
		[Description("Occurs before the tree node is collapsed")]
		public event RowBeforeCollapseDelegate BeforeCollapse;
		
		/// <summary>
		/// Sorts boxed int lists; SelectionOkForCopyToClipboard uses it to order column and row
		/// indexes.
		/// </summary>
		public class IntegerComparer : IComparer
		{
			/// <summary>
			/// Both arguments are unboxed, so any value that is not a boxed int throws
			/// InvalidCastException.
			/// </summary>
			public int Compare( Object x, Object y )
			{
				return((int)x).CompareTo((int)y);
			}
		}
		
		/// <summary>
		/// F8 toggles this flag in ProcessKey. While it is set, SelectCell extends the selection
		/// from cellstart the way Shift does, with no key held.
		/// </summary>
		private bool ExtendSelection;
		/// <summary>
		/// Init sets this to true when the first resource in the list has a negative UniqueID; an
		/// empty list leaves it false.
		/// </summary>
		public bool UseLevel;
		/// <summary>
		/// Date format of the current table. ApplyOptions swaps in the file's default format when
		/// the table's format is 255.
		/// </summary>
		public int DatePattern;
		
		/// <summary>
		/// These localized texts are read once, when the grid is constructed. msgHyperlinkWarning
		/// holds a $URL$ placeholder that OnMouseDown fills in with the link.
		/// </summary>
		private string msgHyperlinkWarning = Global.lang.HPVDictionary[ "kHyperlink_WarningMsg" ].ToString();
		private string msgOpenLinkWarning = Global.lang.HPVDictionary[ "kOpenLink_WarningMsg" ].ToString();
		private string msgHyperlinkTaskInformation = Global.lang.HPVDictionary[ "kHyperlink_TaskInformation" ].ToString();
		private string msgHyperlinkResourceInformation = Global.lang.HPVDictionary[ "kHyperlink_ResourceInformation" ].ToString();
		private string msgHyperlinkTaskNotes = Global.lang.HPVDictionary[ "kHyperlink_TaskNotes" ].ToString();
		private string msgHyperlinkResourceNotes = Global.lang.HPVDictionary[ "kHyperlink_ResourceNotes" ].ToString();
		
		/// <summary>
		/// OnKeyDown and OnKeyUp mirror the modifier keys here. Several methods set KeyControl to
		/// true for a moment so that a Select call adds to the selection, then reset it.
		/// </summary>
		public bool KeyControl, KeyShift;
		
		/// <summary>
		/// Print overwrites both values on the first page of every job. FitTo scaling can lower
		/// them, in steps of 2, to as little as 24.
		/// </summary>
		public int ZoomX = 100, ZoomY = 100; // Zoom factor in percent (0-100%)
		
        /// <summary>
        /// Created in the constructor after Init(null, null). The view branch of Init adds table
        /// menu items through it, so that branch only works on a fully constructed grid.
        /// </summary>
        private MenuImage NiceMenuImage;
		
		public ScreenTypes ScreenType;
		
		/// <summary>
		/// Holds the Tag objects (tasks or resources) of the selected rows. SelectAll(false) clears
		/// it, SelectColumn and SelectAll(true) refill it from every visible row, and the other
		/// Select methods append to it.
		/// </summary>
		public ArrayList SelectedItems;
		/// <summary>
		/// RaiseSelectionChanged rebuilds these two lists from SelectedCells, and only for the
		/// upper pane of a split window.
		/// </summary>
		public ArrayList SelectedResources;
		public ArrayList SelectedTasks;
		
		/// <summary>
		/// Backing field of FocusedCell; the setter keeps the cell's Focused flag in step with it.
		/// </summary>
		private TCell _FocusedCell;
		
		
		/// <summary>
		/// These three flags mark a column-border drag, a row-border drag and a column move.
		/// OnMouseMove feeds the pointer position to the matching method, and OnMouseUp ends the
		/// operation.
		/// </summary>
		private bool Resizing, ResizingRows;
		public bool MovingColumn;
		/// <summary>
		/// Passed to TCell.Draw for every cell. Init turns them off for the lower pane of a split
		/// window.
		/// </summary>
		private bool useIdentation = true, usePlusMinus = true;
		
		public Lang Lang;
		
		/// <summary>
		/// All three are null after the constructor's Init(null, null). In that case mTable is a
		/// default table built locally.
		/// </summary>
		public MPPFile mFile;
		public ViewData mView;
		private Table mTable;

        /// <summary>
        /// The item list Init was last called with. RefreshColumns passes it back to Init when the
        /// column layout has to be rebuilt.
        /// </summary>
        private ArrayList AllItems;

		/// <summary>
		/// Both collections are replaced on every Init. Any index held from before a re-init refers
		/// to the old objects.
		/// </summary>
		public TColumnsCollection TColumns;
		public TRowsCollection    TRows;
		
		/// <summary>
		/// Filler row that Draw paints below the last real row so the grid reaches the bottom of
		/// the clip. Its Cells list must gain, lose and reorder cells along with every column
		/// change.
		/// </summary>
		public TRow TRowEmpty;
		
		/// <summary>
		/// Each Selected list mirrors the Selected flags on its objects. Code that sets a flag
		/// directly without updating the list leaves SelectAll(false) unable to clear it.
		/// </summary>
		public ArrayList SelectedColumns = new ArrayList();
		public ArrayList SelectedRows    = new ArrayList();
		public ArrayList SelectedCells   = new ArrayList();
		
		/// <summary>
		/// Raw TRows index of the first row drawn; hidden rows count. The vScrollBar_Value_Real
		/// setter derives it, and EnsureVisible also steps it directly.
		/// </summary>
		private int vScrollBar_Value;
		/// <summary>
		/// Scroll position counted in visible rows only, as set by the parent screen through
		/// ScrollVTo.
		/// </summary>
		private int mVScrollBar_Value_Real;

		/// <summary>
		/// Value counts the scrollable columns hidden off the left edge. Column 0 is always drawn
		/// first, and the next column drawn is hScrollBar.Value + 1.
		/// </summary>
		public System.Windows.Forms.HScrollBar hScrollBar;
		
		/// <summary>
		/// OverCell fills this tooltip with the text of the cell under the pointer. OnMouseDown
		/// also uses it for the sort message.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ImageList imageListContext;
		private System.Windows.Forms.ContextMenu contextMenuColumns;
		private System.Windows.Forms.MenuItem menuColumnInsert;
		private System.Windows.Forms.MenuItem menuColumnHide;
		private System.Windows.Forms.MenuItem menuColumnSeparator;
		private System.Windows.Forms.MenuItem menuColumnSort;
		private System.Windows.Forms.ContextMenu contextMenuTables;
		private System.Windows.Forms.MenuItem menuTablesSeparator1;
		private System.Windows.Forms.MenuItem menuMoreTables;
		private System.Windows.Forms.MenuItem menuCellsSeparator2;
		private System.Windows.Forms.MenuItem menuCellsHyperlinkItem;
		private System.Windows.Forms.MenuItem menuCellsHyperlinkOpen;
		private System.Windows.Forms.MenuItem menuCellsSeparator3;
		private System.Windows.Forms.MenuItem menuCellsHyperlinkOpenNew;
		private System.Windows.Forms.MenuItem menuCellsHyperlinkCopy;
		private System.Windows.Forms.MenuItem menuCellsHyperlinkAddToFavorites;
        private System.Windows.Forms.ContextMenu contextMenuCells;
        private System.Windows.Forms.MenuItem menuCellsCopy;
        private System.Windows.Forms.MenuItem menuCellsSeparator1;
		private System.Windows.Forms.MenuItem menuCellsNotes;
		private System.Windows.Forms.MenuItem menuCellsInformation;
		private SaveFileDialog saveFavorites;
	    /// <summary>
	    /// Anchor of a mouse drag selection. OnMouseDown sets it, OnMouseMove stretches the
	    /// rectangle from it, and OnMouseUp clears it.
	    /// </summary>
	    public TCell SelectedFirstCell;
		/// <summary>
		/// Anchor row for dragging down the fixed column; it is set on mouse down and cleared on
		/// mouse up.
		/// </summary>
		public TRow SelectedFirstRow;
		/// <summary>
		/// Anchor for Shift and F8 range selection. Only a plain click in SelectCell sets it, so a
		/// range always starts from the last plainly clicked cell.
		/// </summary>
		private TCell cellstart;
		
		/// <summary>
		/// Per-job print state. PrintStart creates it and Print advances it page by page.
		/// </summary>
		public ScreenControl.AditionalPrintData PrintData;
		
		/// <summary>
		/// Index of the column being resized (CStartResize) or moved (CStartMove).
		/// </summary>
		private int column;
		/// <summary>
		/// Left edge of the column being resized. CResize never lets the guide line move left of
		/// it, so the new width cannot be negative.
		/// </summary>
		private int start;
		/// <summary>
		/// Right limit for the resize guide: the control's width when the drag began.
		/// </summary>
		private int end;
		/// <summary>
		/// Screen-relative x (or y for rows) where the reversible guide line is now drawn; -1 means
		/// no line is drawn. The end methods read it to work out the new size.
		/// </summary>
		private int pos;
		/// <summary>
		/// TRows index of the row whose height is being dragged, found by GetRowAtForResize.
		/// </summary>
		private int row;
		
		
		public GridControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// With the empty OnPaintBackground override, these styles make Draw the only painter
			// and paint through an off-screen buffer.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			// Add any constructor code after InitializeComponent call
			this.ScreenType = ScreenTypes.GANTT_CHART;
			// Builds a default column layout with no file or view, so Draw and the hit tests have
			// columns before the first real Init.
			this.Init(null, null);
			
            //
            // Create menu image
            //
            NiceMenuImage = new MenuImage(components);
            NiceMenuImage.ImageList = this.imageListContext;
            
            
            // Every context-menu item is registered with the menu image helper. Only the
            // hide-column and sort items pass a non-null argument.
            NiceMenuImage.SetMenuImage(this.menuColumnInsert, null); // columns
            NiceMenuImage.SetMenuImage(this.menuColumnHide, "0");
            NiceMenuImage.SetMenuImage(this.menuColumnSeparator, null);
            NiceMenuImage.SetMenuImage(this.menuMoreTables, null); // tables
            NiceMenuImage.SetMenuImage(this.menuTablesSeparator1, null);
            NiceMenuImage.SetMenuImage(this.menuColumnSort, "1");
            NiceMenuImage.SetMenuImage(this.menuCellsCopy, null); // cells
            NiceMenuImage.SetMenuImage(this.menuCellsSeparator1, null);
            NiceMenuImage.SetMenuImage(this.menuCellsInformation, null);
            NiceMenuImage.SetMenuImage(this.menuCellsNotes, null);
            NiceMenuImage.SetMenuImage(this.menuCellsSeparator2, null);
            NiceMenuImage.SetMenuImage(this.menuCellsHyperlinkItem, null);
            NiceMenuImage.SetMenuImage(this.menuCellsHyperlinkOpen, null);
            NiceMenuImage.SetMenuImage(this.menuCellsSeparator3, null);
            NiceMenuImage.SetMenuImage(this.menuCellsHyperlinkOpenNew, null);
            NiceMenuImage.SetMenuImage(this.menuCellsHyperlinkCopy, null);
            NiceMenuImage.SetMenuImage(this.menuCellsHyperlinkAddToFavorites, null);
            
			// With false, the English texts set in InitializeComponent stay unless the application
			// language is something other than "En".
			SetLanguage(false);
		}
		
		/// <summary>
		/// X holds the row index and Y the column index, the reverse of screen order. (-1, -1)
		/// means no cell yet, so the first hover always updates the tooltip.
		/// </summary>
		private Point _OverCell = new Point(-1, -1);
		/// <summary>
		/// Highlighted row index in TRows, or -1 for none.
		/// </summary>
		private int _Highlight = -1;

		/// <summary>
		/// Cache that Draw and Print refresh through the IndexOfNameColumn getter before any cell
		/// is painted.
		/// </summary>
		public int IndexOfNameColumnValue = -1;

		/// <summary>
		/// Chooses which items the grid shows for the view's screen type, then hands over to the
		/// three-argument Init. Gantt, split and network views get a copy of the view's task list,
		/// and resource activity and usage views get a copy of the resource list. Any other screen
		/// type passes a null list.
		/// </summary>
		public void Init(MPPFile _MPPFile, ViewData _View)
		{
			if (_View == null)
			{
                this.Init(_MPPFile, _View, null);
            }
			else
			{
                ArrayList AllItems = null;
                // ScreenType follows the view only when a view is given; Init(null, null) keeps
                // the value already set.
                ScreenType = _View.ScreenType;
                switch (_View.ScreenType)
                {
                    case ScreenTypes.GANTT_CHART:
                    case ScreenTypes.SPLIT:
                    // Clone gives the grid its own ArrayList, so later changes to the grid's list
                    // leave the view's list untouched; the items themselves are shared.
                    case ScreenTypes.NETWORK_DIAGRAM: AllItems = (ArrayList)_View.AllTasks.Clone(); break;
                    case ScreenTypes.VIEW_RESOURCE_ACTIVITY_SHEET:
                    case ScreenTypes.RESOURCE_USAGE: 
                        AllItems = (ArrayList)_View.AllResources.Clone();
                        // Example: a list whose first resource has UniqueID -1 sets UseLevel to
                        // true. An empty list or a first ID of 0 or more sets it to false.
                        this.UseLevel = ((AllItems.Count > 0 && ((Resource)AllItems[0]).UniqueID < 0));
                        break;
                }
                
                this.Init(_MPPFile, _View, AllItems);
			}
		}
		
		/// <summary>
		/// Resets selection and rebuilds columns, rows, the filler row and the tables menu for a
		/// view, or builds a default layout when _View is null. The final part turns off the
		/// plus/minus signs (and, for a lower Gantt pane, indentation) when the grid is the lower
		/// pane of a split window.
		/// </summary>
		public void Init(MPPFile _MPPFile, ViewData _View, ArrayList AllItems)
		{
			// Fresh lists drop any selection left from the previous layout, whose rows and cells
			// are about to be replaced.
			this.SelectedItems = new ArrayList();
			this.SelectedResources = new ArrayList();
			this.SelectedTasks = new ArrayList();

			this.AllItems = AllItems;

			// Starting header height; the view branch changes it below.
			int TimescaleHeight = 51;
			this.mTable = null;
			this.mFile = _MPPFile;
			this.mView = _View;

            ArrayList TableGantt = null;

            if (this.mView == null)
            {
                // With no view, the default "Entry" table supplies the columns. The row list stays
                // empty, so only TRowEmpty is painted.
                this.mTable = new Table("Entry", false, Global.app.Lang);

                TableGantt = new ArrayList();

                this.DatePattern = mTable.DateFormat;
                // Header height is fixed at 34 for the default layout.
                TColumns = new TColumnsCollection(this, mTable, 34);
                TRowEmpty = new TRow(this, null, TColumns.GetList(),null,null);
                // With no file loaded, the project summary task counts as shown.
                TRows = new TRowsCollection(this, TableGantt, TColumns, this.mFile != null ? this.mFile.ProjectHeader.ShowProjectSummaryTask : true);
                vScrollBar_Value_Real = 0;
                // The scroll range grows with the column count: 10 columns give a maximum of 17.
                // InsertColumn and HideColumn then step it by one to keep it in line.
                hScrollBar.Maximum = 9 + TColumns.Count - 2;
            }
            else
            {
                // The view's own table and the item list passed in drive the layout.
                this.mTable = mView.Table;
                TableGantt = AllItems;

                // Set the default height of headers
                // It may depend on the screen type
                if (mView.ScreenType == ScreenTypes.VIEW_RESOURCE_ACTIVITY_SHEET || mView.ScreenType == ScreenTypes.SPLIT)
                {
                    TimescaleHeight = 18;
                }

                // Compute the height of the necessary headers names
                if (mTable != null)
                {
                    // Raises the height to the tallest column title measured in 7.9-point Arial.
                    Font FontForHeaders = new Font("Arial", 7.9f);
                    float TitleHeight;
                    foreach (Column c in mTable.Columns)
                    {
                        TitleHeight = TCell.GraphicsForMeasurement.MeasureString(c.Title, FontForHeaders).Height;
                        if (TimescaleHeight < TitleHeight)
                            TimescaleHeight = (int)Math.Ceiling(TitleHeight);
                    }
                }

                DatePattern = mTable.DateFormat;
                {
                    ArrayList TableNames = new ArrayList();
                    // Only tables of the same kind as the current one (resource or task) that are
                    // marked for the menu are listed.
                    bool flag = mTable.ResourceFlag;
                    this.contextMenuTables.MenuItems.Clear();
                    foreach (Table t in mFile.Tables)
                    {
                        if (t.ResourceFlag == flag && t.ShowInMenu)
                        {
                            TableNames.Add(t.Name);
                        }
                    }
                    // Names are sorted alphabetically. The current table's entry is checked, and
                    // the separator and "More Tables" item are added back at the end because the
                    // menu was cleared.
                    TableNames.Sort();

                    {
                        foreach (String TheName in TableNames)
                        {					
                            MenuItem item = new MenuItem(TheName, new System.EventHandler(this.menuTablesTable_Click));
                            if (mTable.Name == TheName)
                                item.Checked = true;
			                NiceMenuImage.SetMenuImage(item, null);
                            this.contextMenuTables.MenuItems.Add(item);
                        }
                    
			            this.contextMenuTables.MenuItems.Add(this.menuTablesSeparator1);
			            this.contextMenuTables.MenuItems.Add(this.menuMoreTables);

                        DatePattern = mTable.DateFormat;
                        // Releases the auto filter buttons of the previous column set before
                        // TColumns is replaced.
                        if (TColumns != null) TColumns.DisposeAutoFilterButtons();
					
                        // The header height actually used comes from the view's timescale.
                        // RedrawWindowToAccommodateTimescaleChanges copies the same value later
                        // when the timescale changes.
                        TimescaleHeight = mView.Timescale.Height; // TimescaleHeight
                        TColumns = new TColumnsCollection(this, mTable, TimescaleHeight);
                        TRowEmpty = new TRow(this, null, TColumns.GetList(),null,null);
                        // The screen type is passed on so TRowsCollection can build rows for this
                        // kind of view.
                        TRows = new TRowsCollection(this, TableGantt, TColumns, this.mFile != null ? this.mFile.ProjectHeader.ShowProjectSummaryTask : true, mView.ScreenType);
                        // Resetting through the property also recomputes the raw first-row index
                        // for the new rows.
                        vScrollBar_Value_Real = 0;
                        hScrollBar.Maximum = 9 + TColumns.Count - 2;
                        // Initial focus goes to row 0, column 1, the first scrollable column. With
                        // fewer than 2 columns or no rows, nothing has focus, which the keyboard
                        // handlers check for.
                        if (TColumns.Count >= 2 && TRows.Count > 0)
                        {
                            this.FocusedCell = (TCell)TRows[0].Cells[1];
                            FocusedCell.Focused = true;
                            this.SelectCell(FocusedCell);
                        }
                        else
                        {
                            this.FocusedCell = null;
                        }
                    }
                }
            }
				
            // ScreenControlParent is null while the grid has no parent, for example during the
            // constructor's Init, so this block is skipped then.
            if (Global.app.IsWindowSplit && this.ScreenControlParent != null && ScreenControlParent.IsLower)
            {
                this.usePlusMinus = false;
                if (ScreenControlParent.View.ScreenType == ScreenTypes.GANTT_CHART)
                {
                    this.useIdentation = false;
                }
            }
			// The first call repaints the grid; the second also repaints child controls such as
			// the auto filter buttons.
			this.Invalidate();
            this.Invalidate(true);
		}
		
		/// <summary>
		/// Setting the property moves the Focused flag from the old cell to the new one. Null is
		/// allowed and means no cell has focus.
		/// </summary>
		public TCell FocusedCell
		{
			get
			{
				return _FocusedCell;
			}
			set
			{
				if (_FocusedCell != null)
				{
					_FocusedCell.Focused = false;
				}
				_FocusedCell = value;
				if (_FocusedCell != null)
				{
					_FocusedCell.Focused = true;
				}
			}
		}
		
		/// <summary>
		/// Counts all rows, hidden ones included.
		/// </summary>
		public int ItemsCount
		{
			get
			{
				return this.TRows.Count;
			}
		}
		
		/// <summary>
		/// The getter returns the position in visible rows. The setter also converts that position
		/// into the raw TRows index that Draw starts from.
		/// </summary>
		public int vScrollBar_Value_Real
		{
			get
			{
				return this.mVScrollBar_Value_Real;
			}
			set
			{
				this.mVScrollBar_Value_Real = value;
				
				int realIndex = -1;
				int index = -1;
				
				// Walks the rows and counts only the visible ones. Example: with visibility
				// [shown, hidden, shown, shown] and value 2, the count reaches 2 at i = 3, so
				// drawing starts at row 3.
				for (int i = 0; i < TRows.Count; i++)
				{
					if (TRows[i].Visible)
					{
						realIndex ++;
					}
					if (realIndex == this.mVScrollBar_Value_Real)
					{
						index = i;
						break;
					}
				}
				// A position past the last visible row gives TRows.Count, so Draw paints only
				// TRowEmpty.
				this.vScrollBar_Value = index >= 0 ? index : TRows.Count;
			}
		}
		
		/// <summary>
		/// Setting it pushes the value into TRows and repaints only the strips of the old and new
		/// rows.
		/// </summary>
		public int Highlight
		{
			get
			{
				return _Highlight;
			}
			set
			{
				_Highlight = value;
				// TRows is null until the first Init finishes, so the value is only stored then.
				if (TRows != null)
				{
					int oldHighlight = TRows.Highlight;
					TRows.Highlight = _Highlight;
					// Before the window handle exists, nothing can be invalidated, so the value is
					// only recorded.
					if (this.Created)
					{
						this.Invalidate(oldHighlight, _Highlight);
					}
				}
			}
		}
		
		/// <summary>
		/// The lower pane of a split window always reports no grouping; otherwise the view decides.
		/// Fails if the grid has no ScreenControl parent.
		/// </summary>
		public bool HasNoGroup
		{
			get 
			{
				if (this.ScreenControlParent.IsLower) return true;
				return mView.HasNoGroup;
			}
		}

		#region " Windows Form Designer generated code "

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
			// Control.Dispose() and the container path reach this override, which disposes only
			// the designer components. Rows, cells and columns are released by the explicit
			// IDisposable.Dispose further down.
			if (disposing)
            {
				if (components != null)
                {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridControl));
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageListContext = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuColumns = new System.Windows.Forms.ContextMenu();
            this.menuColumnInsert = new System.Windows.Forms.MenuItem();
            this.menuColumnHide = new System.Windows.Forms.MenuItem();
            this.menuColumnSeparator = new System.Windows.Forms.MenuItem();
            this.menuColumnSort = new System.Windows.Forms.MenuItem();
            this.contextMenuTables = new System.Windows.Forms.ContextMenu();
            this.menuTablesSeparator1 = new System.Windows.Forms.MenuItem();
            this.menuMoreTables = new System.Windows.Forms.MenuItem();
            this.contextMenuCells = new System.Windows.Forms.ContextMenu();
            this.menuCellsCopy = new System.Windows.Forms.MenuItem();
            this.menuCellsSeparator1 = new System.Windows.Forms.MenuItem();
            this.menuCellsInformation = new System.Windows.Forms.MenuItem();
            this.menuCellsNotes = new System.Windows.Forms.MenuItem();
            this.menuCellsSeparator2 = new System.Windows.Forms.MenuItem();
            this.menuCellsHyperlinkItem = new System.Windows.Forms.MenuItem();
            this.menuCellsHyperlinkOpen = new System.Windows.Forms.MenuItem();
            this.menuCellsSeparator3 = new System.Windows.Forms.MenuItem();
            this.menuCellsHyperlinkOpenNew = new System.Windows.Forms.MenuItem();
            this.menuCellsHyperlinkCopy = new System.Windows.Forms.MenuItem();
            this.menuCellsHyperlinkAddToFavorites = new System.Windows.Forms.MenuItem();
            this.saveFavorites = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // hScrollBar
            // 
            this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar.Location = new System.Drawing.Point(0, 400);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(328, 16);
            this.hScrollBar.TabIndex = 0;
            this.hScrollBar.ValueChanged += new System.EventHandler(this.hScrollBar_ValueChanged);
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            // 
            // imageListContext
            // 
            this.imageListContext.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListContext.ImageStream")));
            this.imageListContext.TransparentColor = System.Drawing.Color.White;
            this.imageListContext.Images.SetKeyName(0, "");
            this.imageListContext.Images.SetKeyName(1, "");
            this.imageListContext.Images.SetKeyName(2, "");
            this.imageListContext.Images.SetKeyName(3, "");
            // 
            // contextMenuColumns
            // 
            this.contextMenuColumns.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuColumnInsert,
            this.menuColumnHide,
            this.menuColumnSeparator,
            this.menuColumnSort});
            this.contextMenuColumns.Popup += new System.EventHandler(this.contextMenuColumns_Popup);
            // 
            // menuColumnInsert
            // 
            this.menuColumnInsert.Index = 0;
            this.menuColumnInsert.Text = "Insert Column...";
            this.menuColumnInsert.Click += new System.EventHandler(this.menuColumnInsert_Click);
            // 
            // menuColumnHide
            // 
            this.menuColumnHide.Index = 1;
            this.menuColumnHide.Text = "Hide Column";
            this.menuColumnHide.Click += new System.EventHandler(this.menuColumnHide_Click);
            // 
            // menuColumnSeparator
            // 
            this.menuColumnSeparator.Index = 2;
            this.menuColumnSeparator.Text = "-";
            // 
            // menuColumnSort
            // 
            this.menuColumnSort.Index = 3;
            this.menuColumnSort.Text = "Sort by...";
            this.menuColumnSort.Click += new System.EventHandler(this.menuColumnSort_Click);
            // 
            // contextMenuTables
            // 
            this.contextMenuTables.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuTablesSeparator1,
            this.menuMoreTables});
            this.contextMenuTables.Popup += new System.EventHandler(this.contextMenuTables_Popup);
            // 
            // menuTablesSeparator1
            // 
            this.menuTablesSeparator1.Index = 0;
            this.menuTablesSeparator1.Text = "-";
            // 
            // menuMoreTables
            // 
            this.menuMoreTables.Index = 1;
            this.menuMoreTables.Text = "More Tables...";
            this.menuMoreTables.Click += new System.EventHandler(this.menuMoreTables_Click);
            // 
            // contextMenuCells
            // 
            this.contextMenuCells.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuCellsCopy,
            this.menuCellsSeparator1,
            this.menuCellsInformation,
            this.menuCellsNotes,
            this.menuCellsSeparator2,
            this.menuCellsHyperlinkItem});
            // 
            // menuCellsCopy
            // 
            this.menuCellsCopy.Index = 0;
            this.menuCellsCopy.Text = "&Copy Cell";
            this.menuCellsCopy.Click += new System.EventHandler(this.menuCellsCopy_Click);
            // 
            // menuCellsSeparator1
            // 
            this.menuCellsSeparator1.Index = 1;
            this.menuCellsSeparator1.Text = "-";
            // 
            // menuCellsInformation
            // 
            this.menuCellsInformation.Index = 2;
            this.menuCellsInformation.Text = "Task &Information...";
            this.menuCellsInformation.Click += new System.EventHandler(this.menuCellsInformation_Click);
            // 
            // menuCellsNotes
            // 
            this.menuCellsNotes.Index = 3;
            this.menuCellsNotes.Text = "Task &Notes";
            this.menuCellsNotes.Click += new System.EventHandler(this.menuCellsNotes_Click);
            // 
            // menuCellsSeparator2
            // 
            this.menuCellsSeparator2.Index = 4;
            this.menuCellsSeparator2.Text = "-";
            // 
            // menuCellsHyperlinkItem
            // 
            this.menuCellsHyperlinkItem.Index = 5;
            this.menuCellsHyperlinkItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuCellsHyperlinkOpen,
            this.menuCellsSeparator3,
            this.menuCellsHyperlinkOpenNew,
            this.menuCellsHyperlinkCopy,
            this.menuCellsHyperlinkAddToFavorites});
            this.menuCellsHyperlinkItem.Text = "&Hyperlink...";
            // 
            // menuCellsHyperlinkOpen
            // 
            this.menuCellsHyperlinkOpen.Index = 0;
            this.menuCellsHyperlinkOpen.Text = "Open";
            this.menuCellsHyperlinkOpen.Click += new System.EventHandler(this.menuCellsHyperlinkOpen_Click);
            // 
            // menuCellsSeparator3
            // 
            this.menuCellsSeparator3.Index = 1;
            this.menuCellsSeparator3.Text = "-";
            // 
            // menuCellsHyperlinkOpenNew
            // 
            this.menuCellsHyperlinkOpenNew.Index = 2;
            this.menuCellsHyperlinkOpenNew.Text = "Open in New &Window";
            this.menuCellsHyperlinkOpenNew.Click += new System.EventHandler(this.menuCellsHyperlinkOpenNew_Click);
            // 
            // menuCellsHyperlinkCopy
            // 
            this.menuCellsHyperlinkCopy.Index = 3;
            this.menuCellsHyperlinkCopy.Text = "&Copy Hyperlink";
            this.menuCellsHyperlinkCopy.Click += new System.EventHandler(this.menuCellsHyperlinkCopy_Click);
            // 
            // menuCellsHyperlinkAddToFavorites
            // 
            this.menuCellsHyperlinkAddToFavorites.Index = 4;
            this.menuCellsHyperlinkAddToFavorites.Text = "&Add to Favorites...";
            this.menuCellsHyperlinkAddToFavorites.Click += new System.EventHandler(this.menuCellsHyperlinkAddToFavorites_Click);
            // 
            // saveFavorites
            // 
            this.saveFavorites.Filter = "Internet Shourcuts (*.url)|*.url";
            // 
            // GridControl
            // 
            this.Controls.Add(this.hScrollBar);
            this.Name = "GridControl";
            this.Size = new System.Drawing.Size(328, 416);
            this.Load += new System.EventHandler(this.GridControl_Load);
            this.ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// Draw reads hScrollBar.Value for every column, so any scroll change needs a full repaint.
		/// </summary>
		private void hScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			this.Invalidate();
		}

		private void hScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// The path every expand takes. It raises BeforeExpand, changes the row through Expand,
		/// then raises AfterExpand with the child count. Calling Expand directly changes the row
		/// but fires no events.
		/// </summary>
		protected virtual void OnBeforeExpand(int e)
		{
			if (BeforeExpand != null)
			{
				BeforeExpand(e);
			}
			// For a row that still has to load its sub-project, Expand returns 0 and AfterExpand
			// reports 0 children.
			int count = this.Expand(e);
			
			this.RaiseAfterExpand(e, count);
		}

		/// <summary>
		/// Same sequence as OnBeforeExpand: BeforeCollapse, then Collapse, then AfterCollapse with
		/// the number of children.
		/// </summary>
		protected virtual void OnBeforeCollapse(int e)
		{
			if (BeforeCollapse != null)
			{
				BeforeCollapse(e);
			}
			int count = this.Collapse(e);
			
			this.RaiseAfterCollapse(e, count);
		}

		protected virtual void OnAfterExpand(int e, int c)
		{
			if (AfterExpand != null)
			{
				AfterExpand(e, c);
			}
		}

		protected virtual void OnAfterCollapse(int e, int c)
		{
			if (AfterCollapse != null)
			{
				AfterCollapse(e, c);
			}
		}

		/// <summary>
		/// These internal wrappers let cells and rows start the expand and collapse sequences
		/// without reaching the protected On methods.
		/// </summary>
		internal void RaiseBeforeExpand(int e)
		{
			this.OnBeforeExpand(e);
		}

		internal void RaiseBeforeCollapse(int e)
		{
			this.OnBeforeCollapse(e);
		}

		internal void RaiseAfterExpand(int e, int c)
		{
			this.OnAfterExpand(e, c);
		}

		internal void RaiseAfterCollapse(int e, int c)
		{
			this.OnAfterCollapse(e, c);
		}

		/// <summary>
		/// Collapses row e and returns how many children it had. Throws if e is not a valid TRows
		/// index.
		/// </summary>
		public int Collapse(int e)
		{
			int count = 0;
			TRow mRow = TRows[e];
			// The count is read before the flag changes, so it reports the children that are being
			// hidden.
			count = mRow.NumberOfChildren;
			mRow.Expanded = false;
			// The collapsed state is written back to the task or resource, so
			// CollapseAndExpandBecauseOfTasks and other views see it.
			if (mRow.Tag != null && mRow.Tag is Task)
			{
				((Task)mRow.Tag).Collapsed = true;
			}
			if (mRow.Tag != null && mRow.Tag is Resource)
			{
				((Resource)mRow.Tag).CollapsedInResourceUsage = true;
			}
			// Assigning the property its own value recomputes the raw first-row index, which
			// shifts when rows above become hidden.
			vScrollBar_Value_Real = mVScrollBar_Value_Real;
			this.Invalidate();
			return count;
		}

		/// <summary>
		/// Expands row e and returns its child count. A row whose sub-project is not loaded yet is
		/// handled separately and returns 0.
		/// </summary>
		public int Expand(int e)
		{
			int count = 0;
			TRow mRow = TRows[e];
			// If the sub-project file exists, the parent screen loads it and the row itself is
			// left unchanged here. If it is missing, the row stays collapsed.
			if (mRow.MustLoadSubProject)
			{
				Task task = (Task)mRow.Tag;
				FileInfo subProjectFile = new FileInfo(task.SubPrjInfo.BrowsePath);
				if (subProjectFile.Exists)
				{
					ScreenControlParent.LoadSubproject(task);
				}
				else
				{
					mRow.Expanded = false;
					task.Collapsed = false;
				}
				return count;
			}
			// The child count is taken before the row opens, matching Collapse.
			count = mRow.NumberOfChildren;
			mRow.Expanded = true;
			if (mRow.Tag != null && mRow.Tag is Task)
			{
				((Task)mRow.Tag).Collapsed = false;
			}
			if (mRow.Tag != null && mRow.Tag is Resource)
			{
				((Resource)mRow.Tag).CollapsedInResourceUsage = false;
			}
			// Expanded children become visible, so the raw first-row index is recomputed from the
			// unchanged visible position.
			vScrollBar_Value_Real = mVScrollBar_Value_Real;
			this.Invalidate();
			return count;
		}

		/// <summary>
		/// Brings every row with a plus/minus sign in line with its task's Collapsed flag. Only the
		/// rows that differ go through the full expand or collapse sequence, so handlers fire just
		/// for real changes.
		/// </summary>
		public void CollapseAndExpandBecauseOfTasks()
		{
			int index = -1;
			foreach (TRow mRow in TRows)
			{
				index++;
				// index counts every row, hidden ones included, so it matches the TRows index the
				// Raise methods expect.
				if (mRow.HasPlusMinus && mRow.Tag != null && mRow.Tag is Task)
				{
					Task task = (Task)mRow.Tag;
					if (task.Collapsed && mRow.Expanded)
					{
						this.RaiseBeforeCollapse(index);
					}
					else if (!task.Collapsed)
					{
						// A task marked open is expanded when its row is closed, and also whenever
						// its sub-project still has to be loaded.
						if (!mRow.Expanded || mRow.MustLoadSubProject)
						{
							this.RaiseBeforeExpand(index);
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the scroll position in visible rows, then paints at once instead of waiting for the
		/// next paint message.
		/// </summary>
		public void ScrollVTo(int index)
		{
			vScrollBar_Value_Real = index;
			this.Invalidate();
			this.Update();
		}

		public void DefaultExpand()
		{
			this.CollapseAndExpandBecauseOfTasks();
		}

		/// <summary>
		/// Places every column's auto filter button at that column's total offset from column 0.
		/// The horizontal scroll position is not taken into account.
		/// </summary>
		public void AutoFilterButtons_Activate(bool Active)
		{
			int width = 0;
			int left = 0;
			for (int i = 0; i < TColumns.Count; i++)
			{
				width = TColumns[i].Width;
				TColumns[i].AutoFilterButton_Activate(Active, left, 0);
				left += width;
			}
		}

		/// <summary>
		/// Set from OnMouseMove with (row, column). The tooltip is rebuilt only when the pointer
		/// enters a different cell, so hovering inside one cell does not reset its timer.
		/// </summary>
		private Point OverCell
		{
			set
			{
				// The tooltip text is replaced only when the pointer moves to a different cell.
				if (value.X != this._OverCell.X || value.Y != this._OverCell.Y)
				{
					toolTip1.RemoveAll();
					this._OverCell = value;
					
					// Uses X as the row index and Y as the column index, matching how OnMouseMove
					// builds the point.
					TCell tcell = (TCell)this.TRows[this._OverCell.X].Cells[this._OverCell.Y];
					if (tcell.ShowTooltip() && tcell.Tooltip != String.Empty)
					{
						// Delays are in milliseconds: 100 before the tooltip appears, 5000 before
						// it disappears, and 10 between tooltips.
						toolTip1.AutoPopDelay = 5000;
						toolTip1.InitialDelay = 100;
						toolTip1.ReshowDelay = 10;
						toolTip1.Active = true;
						toolTip1.ShowAlways = true;	
						toolTip1.SetToolTip(this,tcell.Tooltip);
					}
				}
			}
		}

		/// <summary>
		/// Left empty on purpose: Draw clears the whole surface to white, so a separate background
		/// paint would only add work.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}
		
		/// <summary>
		/// Draws only what the clip rectangle needs; Draw skips cells and rows outside it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Draw(e.Graphics, e.ClipRectangle);
		}

		/// <summary>
		/// Paints the grid in three passes. First it hides auto filter buttons of columns that are
		/// off screen, then draws the headers (fixed column first), then draws rows from
		/// vScrollBar_Value down until the clip bottom is passed.
		/// </summary>
		private void Draw(Graphics g, Rectangle Clip)
		{
			g.Clear(Color.White);
			// With no columns or no filler cells, the grid is only cleared.
			if (TColumns.Count < 1 || TRowEmpty.Cells.Count < 1) return;
			
			// Refreshes the cached name-column index before any cell is drawn.
			this.IndexOfNameColumnValue = this.IndexOfNameColumn;
			
			int col;
			int colIndex;
			int width = 0;
			int height = 0;
			// Rows start below the header, and scrollable columns start right of the fixed column.
			int y = TColumns.Height;
			int x = TColumns[0].Width;
			
			// header of the fixed column
			if (x + width >= Clip.X)
			{
				// The fixed column's header is drawn only when the clip reaches its right edge.
				TColumns[0].Draw(g, 0);
			}
			
			// hide the auto filter buttons of the columns out of the screen
			for (col = 0; col < TColumns.Count; col++)
			{
				width = TColumns[col].Width;
				// A column scrolled off the left (index up to hScrollBar.Value) must not show its
				// button.
				if (col < hScrollBar.Value + 1 && TColumns[col].AutoFilterButton != null && TColumns[col].AutoFilterButton.ButtonVisible)
				{
					TColumns[col].AutoFilterButton.ButtonVisible = false;
				}
				// x is the left edge of the current column here. A column that starts past the
				// client width also has its button hidden.
				if (col > hScrollBar.Value && x > this.ClientSize.Width && TColumns[col].AutoFilterButton != null && TColumns[col].AutoFilterButton.ButtonVisible)
				{
					TColumns[col].AutoFilterButton.ButtonVisible = false;
				}
				// Only displayed columns add their width, so x follows the on-screen layout.
				if (col > hScrollBar.Value)
					x += width;
			}
			
			// column headers
			width = 0;
			x = TColumns[0].Width;
			// Drawing starts at the first unscrolled column and stops once a column's right edge
			// passes the clip's right edge.
			for (col = hScrollBar.Value + 1; col < TColumns.Count; col++)
			{
				width = TColumns[col].Width;
				// Columns whose right edge is left of the clip are skipped but still move x
				// forward.
				if (x + width >= Clip.X)
				{
					TColumns[col].Draw(g, x);
				}
				x += width;
				if (x > Clip.X + Clip.Width) break;
			}
			
			// rows
			int rowIndex = vScrollBar_Value;
			// Positions past the last row use TRowEmpty, so the grid keeps drawing empty rows
			// until the clip bottom.
			TRow mRow = rowIndex < TRows.Count ? TRows[rowIndex] : TRowEmpty;
			height = mRow.Height;
			// The loop ends on y alone. rowIndex keeps rising past TRows.Count and the filler row
			// is reused for each extra line.
			while (y < Clip.Y + Clip.Height)
			{
				mRow = rowIndex < TRows.Count ? TRows[rowIndex] : TRowEmpty;
				// Hidden rows take no space: y does not move and the next row is drawn in the same
				// place.
				if (mRow.Visible)
				{
					height = mRow.Height;
					// Rows that end above the clip are not drawn but still push y down.
					if (y + height > Clip.Y)
					{
						width = 0;
						x = TColumns[0].Width;
						// The fixed cell is drawn at x 0, whatever the horizontal scroll.
						if (x + width >= Clip.X)
						{
							((TCell)mRow.Cells[0]).Draw(g, 0, y);
						}
						for (colIndex = hScrollBar.Value + 1; colIndex < TColumns.Count; colIndex++)
						{
							width = TColumns[colIndex].Width;
							Pen rowPen = new Pen(Color.LightGray);
							Pen columnPen = new Pen(Color.LightGray);
							// Only Gantt views use custom gridlines; other views draw light gray
							// lines.
							if (mView != null && mView.ScreenType == ScreenTypes.GANTT_CHART)
							{
								// Every SInterval-th row, counted from 1, gets the special pen; an
								// interval of 0 turns this off. Example: with an interval of 5,
								// rows 4, 9 and 14 use SColor and SType.
								if (mView.GGridlines.SheetRows.SInterval != 0 && (rowIndex + 1) % mView.GGridlines.SheetRows.SInterval == 0)
									rowPen = ScreenGantt.GetPen(mView.GGridlines.SheetRows.SColor, mView.GGridlines.SheetRows.SType);
								else
									rowPen = ScreenGantt.GetPen(mView.GGridlines.SheetRows.Color, mView.GGridlines.SheetRows.Type);
								
								// Columns are counted by their index in TColumns, so with an
								// interval of 3, columns 3, 6 and 9 get the special pen.
								if (mView.GGridlines.SheetColumns.SInterval != 0 && colIndex % mView.GGridlines.SheetColumns.SInterval == 0)
									columnPen = ScreenGantt.GetPen(mView.GGridlines.SheetColumns.SColor, mView.GGridlines.SheetColumns.SType);
								else
									columnPen = ScreenGantt.GetPen(mView.GGridlines.SheetColumns.Color, mView.GGridlines.SheetColumns.Type);
							}
							// The cell gets both pens and the indentation and plus/minus switches
							// set in Init.
							if (x + width >= Clip.X)
							{
								((TCell)mRow.Cells[colIndex]).Draw(g, x, y, columnPen, rowPen, useIdentation, usePlusMinus);
							}
							x += width;
							if (x > Clip.X + Clip.Width) break;
						}
					}
					// Only visible rows move y down; hidden rows are skipped without taking space.
					y += height;
				}
				rowIndex++;
			}
		}
		
		/// <summary>
		/// Only acts while the grid has focus and has at least two columns. During a drag it only
		/// moves the guide line. Otherwise it picks the cursor and extends a mouse-button selection
		/// across the header, the fixed column or the cells, then updates the tooltip and
		/// highlight.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Without focus, the hover cursor, tooltip and highlight do not change.
			if (!this.Focused)
			{
				return;
			}

			if (TColumns.Count < 2)
			{
				return;
			}

			// An active drag takes over every move; cursor choice and hover logic are skipped.
			if ((Resizing) || ResizingRows)
			{
				if (Resizing)
					this.CResize(e.X);
				else
					this.RResize(e.Y);
			}
			else if (MovingColumn)
			{
				// true lets CMove scroll the columns one step when the pointer reaches an edge.
				CMove(e.X, true);
			}
			else
			{
				Cursor cr;
				ColumnAction ColumnAction;

				// header row
				if (e.Y <= TColumns.Height)
				{
					
					// In the header, the ColumnAction under the pointer chooses the cursor.
					ColumnAction = this.GetColumnAction(e.X);
					switch (ColumnAction)
					{
						case ColumnAction.Cross:
							cr = CustomCursors.CursorCross;
							break;
						case ColumnAction.Down:
							cr = CustomCursors.CursorDownArrow;
							// Dragging across column headers with the left button adds each column
							// the pointer enters. KeyControl is forced on so SelectColumn adds
							// instead of replacing.
							if (MouseButtons.Left == System.Windows.Forms.Control.MouseButtons)
							{
								int col = this.GetColumnAt(e.X);
								if (col >= 0 && col < TColumns.Count)
								{
									TColumn Column = TColumns[col];
									if (!Column.Selected)
									{
										KeyControl = true;
										this.SelectColumn(Column);
										KeyControl = false;
									}
								}
							}
							break;
						case ColumnAction.Move:
							cr = CustomCursors.CursorMove;
							break;
						case ColumnAction.Out:
							cr = System.Windows.Forms.Cursors.Default;
							break;
						case ColumnAction.Resize:
							cr = CustomCursors.CursorVResize;
							break;
						case ColumnAction.Show:
							cr = CustomCursors.CursorVResize;
							break;
						default:
							cr = System.Windows.Forms.Cursors.Default;
							break;
					}
					// The cursor is set only when it changes, so it is not reassigned on every
					// move.
					if (cr != this.Cursor)
					{
						this.Cursor = cr;
					}
				}
				else // data rows
				{
					// The fixed column works as a row header: a right arrow normally, and a
					// north-south cursor on a row edge that can be resized.
					if (e.X < TColumns[0].Width)
					{
						// fixed column
						cr = CustomCursors.CursorRightArrow;
						switch (this.GetRowAction(e.Y))
						{
							case ColumnAction.Show:
								cr = CustomCursors.CursorRightArrow;
								// Dragging down the row header from the anchor row first clears
								// the selection, then selects every row between the anchor and the
								// pointer, hidden rows included.
								if (e.Button == MouseButtons.Left && this.SelectedFirstRow != null)
								{
									int startrow = this.TRows.IndexOf(SelectedFirstRow);
									this.SelectAll(false);
									
									int crow = this.GetRowAt(e.Y);
									// Below the last row, GetRowAt returns -1 and the range runs
									// to the last row.
									if (crow == -1)
										crow = this.TRows.Count - 1;
									// Example: anchor row 8 and pointer over row 3 select rows 3
									// through 8. Both ends are clamped to valid row indexes.
									int rowst = Math.Max(0, Math.Min(startrow, crow));
									int rowend = Math.Min(Math.Max(startrow, crow), this.TRows.Count -1);
									
									// With KeyControl on and KeyShift off, each SelectRow call
									// adds its row after the clear above.
									this.KeyControl = true;
									this.KeyShift = false;
									
									for(int v = rowst; v <= rowend; v++)
									{
										SelectRow(this.TRows[v]);
									}
									this.KeyControl = false;
									this.Invalidate();
								}
								break;
							case ColumnAction.Resize:
								cr = System.Windows.Forms.Cursors.SizeNS;
								break;
						}
					}
					else
					{
						// Past the last column the cursor is the default and nothing is selected.
						ColumnAction = this.GetColumnAction(e.X);
						if (ColumnAction == ColumnAction.Out)
						{
							cr = System.Windows.Forms.Cursors.Default; 
						}
						else
						{
							cr = CustomCursors.CursorCross;
							// Dragging with the left button over the cells stretches a rectangle
							// from SelectedFirstCell to the cell under the pointer.
							if (MouseButtons.Left == System.Windows.Forms.Control.MouseButtons && this.SelectedCells.Count > 0)
							{
								int RowIndex = GetRowAt(e.Y);
								int ColumnIndex = GetColumnAt(e.X);
								// Column 0 is excluded, so a drag into the fixed column does not
								// change the rectangle.
								if (RowIndex >= 0 && RowIndex < TRows.Count && ColumnIndex > 0 && ColumnIndex < TColumns.Count && this.SelectedFirstCell != null)
								{
									if (KeyControl || KeyShift)
									{
										// With Shift, the anchor moves to the first cell in
										// SelectedCells, so the rectangle grows from where the
										// selection began.
										if (KeyShift && SelectedCells.Count > 0)
										{
											this.SelectedFirstCell = SelectedCells[0] as TCell;
											this.SelectAreaOfCells(TRows.IndexOf(SelectedFirstCell.PRow),
												TColumns.IndexOf(SelectedFirstCell.PColumn),
												RowIndex, ColumnIndex, true, true);
										}
										else
										{
											// Control alone adds the rectangle to the existing
											// selection instead of clearing first.
											this.SelectAreaOfCells(TRows.IndexOf(SelectedFirstCell.PRow),
												TColumns.IndexOf(SelectedFirstCell.PColumn),
												RowIndex, ColumnIndex, true, false);
										}
									}
									else
									{
										// A plain drag replaces the selection with the rectangle
										// each time the pointer moves.
										this.SelectAreaOfCells(TRows.IndexOf(SelectedFirstCell.PRow),
											TColumns.IndexOf(SelectedFirstCell.PColumn),
											RowIndex, ColumnIndex, true, true);
									}
									
								}
							}
							else
							{
								// Without a selection drag, the pointer is only tracked: cursor
								// over the plus/minus sign or hyperlinks, tooltip cell, and row
								// highlight.
								int RowIndex = GetRowAt(e.Y);
								int ColumnIndex = GetColumnAt(e.X);
								if (RowIndex != -1 && ColumnIndex != -1)
								{
									TRow Row = TRows[RowIndex];
									// The plus/minus hotspot is 14 pixels wide, ends at the cell's
									// left edge plus the row indent, and runs from 2 to 14 pixels
									// below the row top. Example: a cell starting at x 100 with
									// indent 28 gives a hotspot from x 114 to 128.
									if (Row.HasPlusMinus && ((TCell)(Row.Cells[ColumnIndex])).ShowPlusMinus)
									{
										// over the plus - minus sign
										int indentation = Row.Indent;
										// Here the hotspot always uses Row.Indent. OnMouseDown
										// uses 14 unless the project indents names.
										Point startpm = GetCellStart(e.X, e.Y);
										if (e.X >= startpm.X + indentation - 14 && e.X <= startpm.X + indentation && e.Y >= startpm.Y + 2 && e.Y <= startpm.Y + 14)
										{
											cr = System.Windows.Forms.Cursors.Default;
										}
									}
									// OverHyperlink takes a point relative to the cell's top-left
									// corner, so the absolute start is subtracted first.
									if (((TCell)(Row.Cells[ColumnIndex])).HasHyperlink || ((TCell)(Row.Cells[ColumnIndex])).isHyperlink)
									{
										Point startc = GetCellStart(e.X, e.Y);
										startc.X = e.X - startc.X; startc.Y = e.Y - startc.Y;
										bool OverHyperlink = ((TCell)(Row.Cells[ColumnIndex])).OverHyperlink(startc);
										
										if (OverHyperlink)
										{
											cr = System.Windows.Forms.Cursors.Hand;
										}
									}
								
									// Updates the tooltip for this cell; the setter does nothing
									// when the cell has not changed.
									this.OverCell = new Point(RowIndex,ColumnIndex);
								}
								// When the row under the pointer is not the highlighted one, every
								// ScreenControl above the grid gets the y position, so the panes
								// can move their highlight together.
								if (Highlight != RowIndex)
								{
									Control c;
									// All ScreenControl ancestors are notified, not just the
									// nearest one.
									for (c=this.Parent; c != null; c=c.Parent)
									{
										if (c is ScreenControl)
										{
											((ScreenControl)c).RaiseHighlightMousePositionChanged(this, e.Y);
										}
									}
								}
							}
						}
					}
					// Sets the data-area cursor only when it has changed.
					if (this.Cursor != cr)
					{
						this.Cursor = cr;
					}
				}
			}
			// The base MouseMove event is raised even after a drag step or a selection change.
			base.OnMouseMove(e);
		}

		/// <summary>
		/// Turns wheel movement into a visible-row scroll and sends it through the parent screen
		/// instead of scrolling this grid directly.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			
			// One wheel notch is 120 units of Delta. Example: pulling the wheel back one notch
			// gives Delta -120, which with 3 scroll lines moves 3 visible rows down.
			int newIndex = vScrollBar_Value_Real - e.Delta * SystemInformation.MouseWheelScrollLines / 120;
			
			// The parent decides the final position; the result can be negative or past the end
			// here.
			ScreenControlParent.ScrollVTo(newIndex);
			
			// A null sender tells the parent the highlight change did not come from this grid.
			ScreenControlParent.RaiseHighlightMousePositionChanged(null, e.Y);			
		}

		/// <summary>
		/// A double-click has three possible effects. Inside a column header it opens the column
		/// format dialog. On a header border it fits the column width to its text. On a data row it
		/// opens the task, resource or assignment information dialog.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			Point pt = this.PointToClient(Control.MousePosition);
			// The header check uses the pointer position at the time of the double-click and needs
			// at least one row.
			if(pt.Y < this.TColumns.Height && this.TRows.Count > 0)
			{
				int startcolumn = this.GetColumnStartAt(pt.X);
				int col = this.GetColumnAt(pt.X);
				if (col != -1)
				{
					int tcell_width = this.TColumns[col].Width;
					// Only clicks more than 2 pixels inside both column edges count, so border
					// double-clicks go on to auto-fit.
					if ( (pt.X > startcolumn + 2) && (pt.X < startcolumn + tcell_width - 2) )            
					{
						// FormatColumn edits the column of the focused cell.
						this.FormatColumn();
					}
				}
			}

			// Auto-fit runs for left, middle or no button, so a right double-click on a border
			// leaves the width alone.
			if (System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Left
				||
				System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Middle
				||
				System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.None
				)
			{
				Point pt2 = this.PointToClient(Control.MousePosition);
				if (pt2.Y < this.TColumns.Height && this.TRows.Count > 0)
				{
					ColumnAction action = this.GetColumnAction(pt2.X);
					if (action == ColumnAction.Resize)
					{
						int col = this.GetColumnAt(pt2.X);
						TColumn Column = this.TColumns[col];
						// When the next column is narrower than WidthMultiplier (for example
						// hidden at width 0), that column is fitted instead, so a double-click on
						// its border brings it back.
						if (col + 1 < TColumns.Count && TColumns[col + 1].Width < TColumn.WidthMultiplier)
						{
							col = col + 1;
							Column = TColumns[col];
						}
						else
						{
							// Finds the left edge of the column under the pointer, counting only
							// displayed columns.
							int start = TColumns[0].Width;
							for (int i = this.hScrollBar.Value + 1; i < col; i++)
							{
								start += TColumns[i].Width;
							}
							// Within 6 pixels right of a left edge, the click is on the border of
							// the column to the left, so that column is fitted.
							if ((pt2.X - start >= 0) && (pt2.X - start <= 6))
							{
								col = col - 1;
								Column = TColumns[col];
							}
						}

						// Fitted widths are at least 10 pixels.
						int width = Math.Max( 10 , Column.TextWidth);
						// Rounds up to a multiple of WidthMultiplier. For example, with a
						// multiplier of 10, a text width of 43 becomes 50 and 40 stays 40.
						if (width % TColumn.WidthMultiplier != 0)
							width = (int) (((int)(width / TColumn.WidthMultiplier) + 1) * TColumn.WidthMultiplier);
						// Columns of field type 65535 keep their width.
						if (Column.FieldType != 65535)
							Column.Width = width;
						this.Invalidate();
					}
				}
			}

			// Header double-clicks give -1 here, so the information dialogs open only for data
			// rows.
			int row = GetRowAt(pt.Y);

			if (row >= 0 && row < TRows.Count)
			{
				// A row with only Tag set opens the task or resource dialog. Placeholder items
				// with IsNull set get no dialog.
				if (this.TRows[row].Tag != null && this.TRows[row].Tag is Task && this.TRows[row].Tag2 == null)
				{
					Task task = (Task)this.TRows[row].Tag;
					
					if (task != null && !task.IsNull)
					{
						TaskInfo ti = new TaskInfo(task);
						ti.ShowDialog();
						ti.Dispose();
					}
				}
				
				if (this.TRows[row].Tag != null && this.TRows[row].Tag is Resource && this.TRows[row].Tag2 == null)
				{
					Resource res = (Resource)this.TRows[row].Tag;
					
					if (res != null && !res.IsNull)
					{
						ResourceInfo ri = new ResourceInfo(res);
						ri.ShowDialog(); 
						ri.Dispose();
					}
				}
				
				// A row with Tag2 set is an assignment row and opens the assignment dialog
				// instead.
				if (this.TRows[row].Tag != null && this.TRows[row].Tag2 != null)
				{
					ResourceAssignment assignment = (ResourceAssignment)this.TRows[row].Tag2;
					
					if (assignment != null)
					{
						AssignmentInfo ai = new AssignmentInfo(assignment, this.mView.ItemsType);
						ai.ShowDialog(); 
						ai.Dispose();
					}
				}
			}
			
			// The base DoubleClick event is raised after any dialog has closed.
			base.OnDoubleClick(e);
		}

		/// <summary>
		/// Takes keyboard focus, then acts on the button and area under the pointer. With the left
		/// button it selects, starts a column drag, toggles an outline row or follows a hyperlink.
		/// With the right button it selects the item the context menu will act on.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.Focus();
			// Becomes false when the click hit a plus/minus sign, so the base MouseDown event is
			// not raised for that click.
			bool DoInitialProcessing = true;
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				if (e.Y <= TColumns.Height)
				{
					ColumnAction action = GetColumnAction(e.X);
					int Column = GetColumnAt(e.X);
					switch (action)
					{
						case ColumnAction.Out:
							break;
						case ColumnAction.Cross:
							// A click on the fixed column's header selects every column and every
							// visible row.
							this.SelectAll(true);
							break;
						case ColumnAction.Down:
							// Plain click selects only this column, Control adds it; see
							// SelectColumn.
							this.SelectColumn(TColumns[Column]);
							break;
						case ColumnAction.Move:
							// Starts a column move; OnMouseMove draws the drop line and OnMouseUp
							// performs the move.
							this.CStartMove(e.X);
							break;
						case ColumnAction.Resize:
							// Resize and Show both start a border drag. Show is the border next to
							// a zero-width column, and CStartResize then picks that hidden column.
							this.CStartResize(e.X);
							break;
						case ColumnAction.Show:
							this.CStartResize(e.X);
							break;
					}
				}
				else
				{
					int RowIndex = GetRowAt(e.Y);
					if (e.X < TColumns[0].Width)
					{	// fixed column
						switch(GetRowAction(e.Y))
						{
							case ColumnAction.Show:
								// Clicks below the last row are ignored.
								if (RowIndex == -1 || RowIndex >= TRows.Count) break;
								// Sets the row anchor that OnMouseMove uses for drag selection
								// down the row header.
								this.SelectRow(this.SelectedFirstRow = this.TRows[RowIndex]);
								break;
							case ColumnAction.Resize:
								// Starts a row-height drag; OnMouseMove draws the guide and
								// OnMouseUp applies the height.
								this.RStartResize(e.Y);
								break;
						}
					}
					else
					{
						if (RowIndex != -1)
						{
							int ColumnIndex = GetColumnAt(e.X);
							if (ColumnIndex != -1)
							{
								bool DidClickOnAPlusMinusSign = false;
								
								if (TRows[RowIndex].HasPlusMinus && ((TCell)TRows[RowIndex].Cells[ColumnIndex]).ShowPlusMinus)
								{
									// The hotspot is 14 pixels wide and ends at the cell's left
									// edge plus 14. If the project indents names, it ends at the
									// cell's left edge plus the row indent instead.
									int indentation = 14;
									if (this.mFile.ProjectHeader.IndentName) 
										indentation = this.TRows[RowIndex].Indent;

									Point startc = GetCellStart(e.X, e.Y);
									// The hotspot runs from 2 to 14 pixels below the row top.
									if (e.X >= startc.X + indentation - 14 && e.X <= startc.X + indentation && e.Y >= startc.Y + 2 && e.Y <= startc.Y + 14)
									{
										//  plus - minus
										if (ScreenControlParent.CanCollapse || ScreenControlParent.CanExpand || !mView.HasNoGroup)
										{
											// Outline clicks work only when the parent allows
											// collapse or expand, or when the view is grouped.
											DoInitialProcessing = false;
											
											//
											// IF the task has subtasks that must be loaded, do it now
											//
											if (TRows[RowIndex].MustLoadSubProject)
											{
												// A sub-project is loaded with a wait cursor shown,
												// instead of expanding the row.
												this.Cursor = Cursors.WaitCursor;
												Task t = (Task) this.TRows[RowIndex].Tag;
												ScreenControlParent.LoadSubproject(t);
												DidClickOnAPlusMinusSign = true;
												this.Cursor = Cursors.Default;
											}
											else if (TRows[RowIndex].Expanded)
											{
												// An open row is closed through the full collapse
												// sequence.
												this.RaiseBeforeCollapse(RowIndex);
											}
											else
											{
												// A closed row is opened through the full expand
												// sequence before the refill check below.
												this.RaiseBeforeExpand(RowIndex);
												
												// Fill controls again to see tasks that were not shown because of the group
												object Object = this.TRows[RowIndex].Tag;
												// For an ungrouped task view, the row's children are
												// checked against the file outline after expanding.
												if (ScreenControlParent.CanFillControlsAgain)
												{
													if (Object != null && Object is Task && mView.Group.IsNoGroup)
													{
														Task t = (Task) Object;

														// If the row has a different number of children than
														// the outline says, the view's task list gets this
														// task's children removed and added again. The
														// parent then rebuilds its controls, which replaces
														// this grid's rows.
														if (this.TRows[RowIndex].NumberOfChildren != mFile.NumberOfChildrenForTaskByOutlineLevel(t))
														{
															mFile.RemoveChildTasksFromTheList(t, mView.AllTasks);
															mFile.AddChildTasksToTheList(t, mView.AllTasks, mView);

															// After the refill, the old row and cell objects are
															// gone. DidClickOnAPlusMinusSign stops the cell
															// selection below from using them.
															ScreenControlParent.FillControlsAgain();
															DidClickOnAPlusMinusSign = true;
														}
													}
												}
											}
										}
										// This message goes into the tooltip on any hotspot click
										// while the sort does not keep the outline structure.
										if (!this.mView.Sort.KeepOutlineStructure)
										{
											this.toolTip1.SetToolTip(this, "Tasks can't be collapsed/expanded while the view is sorted without keeping the outline structure");
										}
									}
								}
								
								// A plain cell click (no outline change) may follow a hyperlink
								// and then selects the cell.
								if (!DidClickOnAPlusMinusSign)
								{
									// Follow the hyperlink under the mouse
									if (((TCell)TRows[RowIndex].Cells[ColumnIndex]).HasHyperlink || ((TCell)TRows[RowIndex].Cells[ColumnIndex]).isHyperlink)
									{
										Point startc = GetCellStart(e.X, e.Y);
										startc.X = e.X - startc.X; startc.Y = e.Y - startc.Y;
										bool OverHyperlink = ((TCell)TRows[RowIndex].Cells[ColumnIndex]).OverHyperlink(startc);
										
										string TheHyperlink = "";
										if (OverHyperlink)
										{
											// For task rows, a cell with HasHyperlink uses the
											// task's stored link. A hyperlink-column cell
											// (isHyperlink) uses its own text, which wins when
											// both apply.
											if ( TRows[RowIndex].Tag is Task ) 
											{
												Task linkTask = TRows[RowIndex].Tag as Task;
												
												if (((TCell)TRows[RowIndex].Cells[ColumnIndex]).HasHyperlink) TheHyperlink = linkTask.HyperlinkHref;
												if (((TCell)TRows[RowIndex].Cells[ColumnIndex]).isHyperlink) TheHyperlink = ((TCell)TRows[RowIndex].Cells[ColumnIndex]).Text;
												
												// Confirmation is asked when the link to open
												// differs from the task's stored link, or when the
												// stored link is flagged dangerous. Only Yes opens
												// it.
												bool confirmTaskLink = TheHyperlink != linkTask.HyperlinkHref || linkTask.isHyperlinkHrefDangerous;
												if (confirmTaskLink)
												{
													// The $URL$ placeholder in the localized warning is
													// replaced with the link about to be opened.
													DialogResult MsgResult = MessageBox.Show(this, msgHyperlinkWarning.Replace("$URL$", TheHyperlink), "Velvario Project Viewer", MessageBoxButtons.YesNo, MessageBoxIcon.Stop);
													if (MsgResult == DialogResult.Yes) 
													{
														this.FollowLink(TheHyperlink);
													}
												}
												else
												{
													this.FollowLink(TheHyperlink);
												}
											}
											
											// Resource rows follow the same rules with the
											// resource's stored link.
											if ( TRows[RowIndex].Tag is Resource ) 
											{
												Resource linkResource = TRows[RowIndex].Tag as Resource;
												
												if (((TCell)TRows[RowIndex].Cells[ColumnIndex]).HasHyperlink) TheHyperlink = linkResource.HyperlinkHref;
												if (((TCell)TRows[RowIndex].Cells[ColumnIndex]).isHyperlink) TheHyperlink = ((TCell)TRows[RowIndex].Cells[ColumnIndex]).Text;
												
												bool confirmResourceLink = TheHyperlink != linkResource.HyperlinkHref || linkResource.isHyperlinkHrefDangerous;
												if (confirmResourceLink)
												{
													DialogResult MsgResult2 = MessageBox.Show(this, msgHyperlinkWarning.Replace("$URL$", TheHyperlink), "Velvario Project Viewer", MessageBoxButtons.YesNo, MessageBoxIcon.Stop);
													if (MsgResult2 == DialogResult.Yes) 
													{
														this.FollowLink(TheHyperlink);
													}
												}
												else
												{
													this.FollowLink(TheHyperlink);
												}
											}
										}
									}
									
									// Records the drag anchor and selects the cell; the current
									// modifier keys decide whether it replaces, adds or extends.
									SelectCell(this.SelectedFirstCell = ((TCell)TRows[RowIndex].Cells[ColumnIndex]));
								}
							}
						}
						else
						{
							// A click below the last row clears the whole selection.
							this.SelectAll(false);
						}
					}
				}
			}
			
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// A right-click in the header selects what the column menu will act on: the whole
				// grid for the fixed column, otherwise that column.
				if (e.Y <= this.TColumns.Height)
				{
					int Column = GetColumnAt(e.X);
					if (Column != -1)
					{
						if (Column == 0) this.SelectAll(true);
						else	this.SelectColumn(TColumns[Column]);
					}
				}
				// A right-click on a cell selects it, so the cell menu acts on it.
				int Row = GetRowAt(e.Y);

				// Right-clicks in the fixed column leave the selection as it is.
				if (e.X >= TColumns[0].Width && Row != -1)
				{
					int Column = GetColumnAt(e.X);
					if (Column != -1)
					{
						SelectCell(this.SelectedFirstCell = ((TCell)TRows[Row].Cells[Column]));
					}
				}
			}		

			// The base event is skipped only after an outline click.
			if (DoInitialProcessing) base.OnMouseDown(e);
		}

		/// <summary>
		/// Clears the drag anchors, then either opens the right-click context menu or ends
		/// whichever left-button drag is active.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
            // Anchors last only for one press, so the next drag must start with a new mouse down.
            SelectedFirstCell = null;
            SelectedFirstRow = null;
			
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// Without a loaded file, no context menu is shown.
				if (mFile != null)
				{
                    if (e.Y < TColumns.Height)
                    {
                        if (e.X > TColumns[0].Width)
                        {
                            if (GetColumnAction(e.X) != ColumnAction.Out)
                            {
                                // Right of the fixed column in the header: the column menu, unless
                                // the pointer is past the last column.
                                contextMenuColumns.Show(this, new Point(e.X, e.Y));
                            }
                        }
                        else
                        {
                            // Over the fixed column's header, the tables menu opens; its Popup
                            // handler rebuilds the table list first.
                            contextMenuTables.Show(this, new Point(e.X, e.Y));
                        }
                    }
                    else
                    {
                        // In the data area, the cell menu is adapted to the focused item before it
                        // is shown.
                        if (GetColumnAction(e.X) != ColumnAction.Out)
                        {
                            if (FocusedCell != null && FocusedCell.Tag is Task)
                            {
                                Task task = FocusedCell.Tag as Task;
                                // The hyperlink submenu and its separator appear only when the
                                // task or resource has a hyperlink. The information and notes
                                // items use task or resource wording to match.
                                menuCellsHyperlinkItem.Visible = task.HasHypelink;
                                menuCellsSeparator2.Visible = menuCellsHyperlinkItem.Visible;
                                menuCellsInformation.Text = msgHyperlinkTaskInformation;
                                menuCellsNotes.Text = msgHyperlinkTaskNotes;
                            }
                            if (FocusedCell != null && FocusedCell.Tag is Resource)
                            {
                                Resource res = FocusedCell.Tag as Resource;
                                menuCellsHyperlinkItem.Visible = res.HasHypelink;
                                menuCellsSeparator2.Visible = menuCellsHyperlinkItem.Visible;
                                menuCellsInformation.Text = msgHyperlinkResourceInformation;
                                menuCellsNotes.Text = msgHyperlinkResourceNotes;
                            }
                            // With no focused cell, the hyperlink items are hidden; the copy,
                            // information and notes items stay.
                            if (FocusedCell == null)
                                menuCellsHyperlinkItem.Visible = menuCellsSeparator2.Visible = false;

                            // For rows that are neither tasks nor resources, the menu keeps the
                            // settings from its previous use.
                            contextMenuCells.Show(this, new Point(e.X, e.Y));

                        }
                    }
				}
			}
			else if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// The three end methods each check their own flag, so only the active drag is
				// finished.
				if (Resizing)
				{
					this.CEndResize();
				}
				if (this.ResizingRows)
				{
					this.REndResize();
				}
				if (MovingColumn)
				{
					this.CEndMove();
				}
			}
		}
		
		/// <summary>
		/// Stops any drag feedback and clears the highlight when the pointer leaves, then restores
		/// the default cursor.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			if (Resizing)
			{
				// Moves the column guide to whichever limit is nearer. Example: start 100, end 500
				// and guide at 320 give distances 220 and 180, so the guide moves to 500.
				int point = Math.Abs(pos - start) < Math.Abs(pos - end) ? start : end;
				this.CResize(point);
			}
			if (this.ResizingRows)
			{
				// Moving the row guide to -1 removes it from the grid and leaves pos at -1, so a
				// later REndResize applies no height.
				this.RResize(-1);
			}

			// A highlight position of -1 tells the parent to clear the row highlight.
			if (Highlight >= 0)
			{
				ScreenControlParent.RaiseHighlightMousePositionChanged(this, -1);
			}
			
			this.Cursor = Cursors.Default;
			base.OnMouseLeave(e);
		}
		
		/// <summary>
		/// The modifier state at each key press drives the Select methods. It stays set until
		/// OnKeyUp clears both flags.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			this.KeyControl = e.Control;
			this.KeyShift = e.Shift;
			base.OnKeyDown(e);
		}
		
		protected override void OnKeyUp(KeyEventArgs e)
		{
			this.KeyControl = false;
			this.KeyShift = false;
			base.OnKeyUp(e);
		}
		
		/// <summary>
		/// Handles grid keys before normal key processing: selection shortcuts, arrow and page
		/// navigation (Shift extends), Control+Home and Control+End, sub-project loading, timescale
		/// scrolling, column formatting and F8 extend mode.
		/// </summary>
		public bool ProcessKey(Keys keyData)
		{
			// Every assignment in this method sets CallBase to false, so the method returns false
			// on every path.
			bool CallBase = false;
			switch(keyData)
			{
				// Shift+Space widens the selection to the whole rows of the selected cells, and
				// Control+Space to their whole columns.
				case Keys.Space | Keys.Shift:	//Shift + Space
					this.SelectRows(true);
					
					break;
				
				case Keys.Space | Keys.Control:	//Control + Space
					this.SelectColumns(true);
					
					break;
			}
			
			// Plain and Shift navigation run only while Control is not down.
			if (!KeyControl)
			{
				if (TRows.Count > 0)
				{
					// Shift is noted in KeyShift and its bit is removed with XOR, so Shift+Down is
					// handled as Down and SelectCell extends the selection.
					if ((keyData & Keys.Shift) == Keys.Shift)
					{	// Shift is used
						this.KeyShift = true;
						keyData = keyData ^ Keys.Shift;
					}
					
					if (FocusedCell != null)
					{
						TCell NewFocusedCell = null;
						switch (keyData)
						{
							// Left and Right skip zero-width columns and stop at the last column
							// or at column 1. Up and Down skip hidden rows.
							case Keys.Right:
								NewFocusedCell = this.NextCell(FocusedCell, false);
								CallBase = false;
								break;
								
							case Keys.Left:
								NewFocusedCell = this.PreviousCell(FocusedCell, false);
								CallBase = false;
								break;
								
							case Keys.Up:
								NewFocusedCell = this.PreviousRow(FocusedCell);
								CallBase = false;
								break;
								
							case Keys.Down:
								NewFocusedCell = this.NextRow(FocusedCell);
								CallBase = false;
								break;
								
							// Page Down moves focus down by as many rows as fit between the
							// focused row's top and the bottom of the client area, above the
							// horizontal scroll bar.
							case Keys.Next:
								TCell prevTCell = this.FocusedCell;
								
								NewFocusedCell = this.FocusedCell;
								int index = this.TRows.IndexOf(NewFocusedCell.PRow);
								int rowStart = this.GetRowStart(index);
								// Example: 200 pixels of space and 20-pixel rows stop the walk at
								// the row whose height would bring the total to 200, which is nine
								// rows down.
								int height = this.Height - (this.hScrollBar.Visible ? this.hScrollBar.Height : 0) - rowStart;
								
								// Hidden rows are skipped by NextRow and take no space. A walk
								// that runs past the last row ends on the last row it reached.
								for(int h = 0; NewFocusedCell != null && h + NewFocusedCell.PRow.Height < height; NewFocusedCell = this.NextRow(NewFocusedCell))
								{
									h += NewFocusedCell.PRow.Height;
									prevTCell = NewFocusedCell;
								}
								
								if (NewFocusedCell == null)
								{
									NewFocusedCell = prevTCell;
								}
								else
								{
									// When the walk stops inside the grid, the target row is
									// scrolled to the top of the display.
									this.EnsureVisibleForPage(NewFocusedCell.PRow);
								}
								
								
								CallBase = false;
								break;
								
							// Page Up walks upward through the same height as a full page below
							// the header.
							case Keys.Prior:
								TCell nextTCell = this.FocusedCell;
								
								NewFocusedCell = this.FocusedCell;
								int pageHeight = this.Height - (this.hScrollBar.Visible ? this.hScrollBar.Height : 0) - this.TColumns[0].Height;
								for(int h = 0; NewFocusedCell != null && h + NewFocusedCell.PRow.Height < pageHeight; NewFocusedCell = this.PreviousRow(NewFocusedCell))
								{
									h += NewFocusedCell.PRow.Height;
									nextTCell = NewFocusedCell;
								}
								
								// Running past the first row leaves focus on the topmost row
								// reached.
								if (NewFocusedCell == null) NewFocusedCell = nextTCell;
								
								CallBase = false;
								break;
								
							// Home walks left until PreviousCell returns null, which happens at
							// column 1. Focus stays on the last non-null cell, the first
							// scrollable column.
							case Keys.Home:
								TCell prevTCell2 = this.FocusedCell;
								
								NewFocusedCell = this.FocusedCell;
								while (NewFocusedCell != null && !NewFocusedCell.PColumn.Fixed)
								{
									prevTCell2 = NewFocusedCell;
									NewFocusedCell = this.PreviousCell(NewFocusedCell, false);
								}
								NewFocusedCell = prevTCell2;
								
								CallBase = false;
								break;
								
							// End walks right to the last column with width.
							case Keys.End:
								TCell nextTCell2 = this.FocusedCell;
								
								NewFocusedCell = this.FocusedCell;
								while (NewFocusedCell != null && !NewFocusedCell.PColumn.Fixed)
								{
									nextTCell2 = NewFocusedCell;
									NewFocusedCell = this.NextCell(NewFocusedCell, false);
								}
								NewFocusedCell = nextTCell2;
								
								CallBase = false;
								break;
						}
						
						if (NewFocusedCell != null)
						{
							this.EnsureVisible(NewFocusedCell);
							this.SelectCell(NewFocusedCell);
						}
					}
				}
			}
			
			// Control without Shift: Home jumps to the first scrollable cell of row 0, End to the
			// last cell of the last visible row.
			if (KeyControl && !KeyShift)
			{
				if (FocusedCell != null)
				{
					if (TRows.Count > 0)
					{
					
						// The Control bit is removed so the switch below can match Home and End.
						keyData = keyData & ~Keys.Control;

						TCell NewFocusedCell = null;
						switch (keyData)
						{
							case Keys.Home:
								TRow mRow = TRows[0];
								foreach (TCell mCell in mRow.Cells)
								{
									if (!mCell.PColumn.Fixed)
									{
										NewFocusedCell = mCell;
											break;
									}
								}
								CallBase = false;
								break;

							case Keys.End:
								TRow mRow2 = TRows[0];
								foreach (TRow mRow1 in TRows)
								{
									if (mRow1.Visible){
										mRow2 = mRow1;
									}
								}
								// If the row has no cells, the exception is swallowed and focus
								// stays where it is.
								try
								{
									NewFocusedCell = (TCell)mRow2.Cells[mRow2.Cells.Count - 1];
								}
								catch
								{
								}
								CallBase = false;
								break;
						}
						
						if (NewFocusedCell != null)
						{
							// The old focused cell is unmarked first. KeyControl is still set, so
							// SelectCell toggles the target into the selection instead of
							// replacing it.
							this.FocusedCell.Selected = false;
							this.FocusedCell.Focused = false;
							this.EnsureVisible(NewFocusedCell);

							this.SelectCell(NewFocusedCell);
						}
					}
				}
			}

            // Control+Shift+E loads the focused row's sub-project, when it has one that is not
            // loaded yet.
            if (keyData == (Keys.E | Keys.Shift | Keys.Control))
            {
                if (FocusedCell != null && FocusedCell.PRow.MustLoadSubProject)
                {
                    this.Cursor = Cursors.WaitCursor;
                    Task t = (Task)this.FocusedCell.PRow.Tag;
                    ScreenControlParent.LoadSubproject(t);
                    this.Cursor = Cursors.Default;
                }
            }

			// These shortcuts run on every call. keyData has lost its Shift or Control bit when
			// the branches above removed it.
			switch(keyData)
			{
				case Keys.Left | Keys.Alt:	// Alt + Left
					ScreenControlParent.ScrollTimescaleLeft();
					break;
				case Keys.Right | Keys.Alt: // Alt + Right
					ScreenControlParent.ScrollTimescaleRight();
					break;
				case (Keys.F3 | Keys.Alt): // ALT + F3
					FormatColumn() ;
					break;
                // F8 toggles extend mode; while it is on, SelectCell selects ranges from cellstart
                // without Shift.
                case Keys.F8: // F8 - Extend selection
                    ExtendSelection = !ExtendSelection;
                    break;
			}

			return (CallBase);
		}
		
		/// <summary>
		/// Runs ProcessKey first. Because ProcessKey returns false, the base method is not called
		/// and the key goes on to normal processing.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool CallBase = ProcessKey(keyData);
			if (CallBase) CallBase = base.ProcessDialogKey(keyData);
			return CallBase;
		}

        /// <summary>
        /// Copying, notes and information are delegated to the application's active view rather
        /// than this grid.
        /// </summary>
        private void menuCellsCopy_Click(object sender, EventArgs e)
        {
            if (Global.app.activeView != null && Global.app.activeView.CanCopy)
                Global.app.activeView.CopyToClipboard();
        }

        private void menuCellsNotes_Click(object sender, System.EventArgs e)
        {
            Global.app.activeView.TaskNotes();
        }

        private void menuCellsInformation_Click(object sender, System.EventArgs e)
        {
            Global.app.activeView.TaskInformation();
        }

        private void menuCellsHyperlinkOpen_Click(object sender, System.EventArgs e)
        {
            // Both open items and the copy and favorites items act on SelectedItems[0], the first
            // item added to the selection.
            ScreenControlParent.OpenHyperlink( SelectedItems[0] );
        }

        private void menuCellsHyperlinkOpenNew_Click(object sender, System.EventArgs e)
        {
            ScreenControlParent.OpenHyperlink( SelectedItems[0] );
        }

        private void menuCellsHyperlinkCopy_Click(object sender, System.EventArgs e)
        {
            ScreenControlParent.CopyHyperlink( SelectedItems[0] );
        }

        private void menuCellsHyperlinkAddToFavorites_Click(object sender, System.EventArgs e)
        {
            ScreenControlParent.AddHyperlinkToFavourites( SelectedItems[0] );
        }
		
        /// <summary>
        /// Moves focus to mCell (only if a cell already had focus) and applies the click to the
        /// selection. A plain click replaces the selection and sets the range anchor. Control
        /// toggles the cell. Shift or F8 selects the rectangle from the anchor. Finally the row's
        /// item is recorded and the change is announced.
        /// </summary>
        private void SelectCell(TCell mCell)
		{
			// If no cell has focus, focus is not moved here. Init normally sets a first focus when
			// rows exist.
			if (this.FocusedCell != null && this.FocusedCell != mCell)
			{
				this.FocusedCell.Focused = false;
				this.FocusedCell = mCell;
				this.FocusedCell.Focused = true;
			}
			// Plain click: the selection becomes this one cell, and it becomes the anchor for
			// later Shift ranges.
			if (!this.KeyControl && !this.KeyShift && !this.ExtendSelection)
			{
				this.SelectAll(false);
                this.SelectedCells.Add(mCell);
				this.cellstart = mCell;
				mCell.Selected = true;
				this.Invalidate();
			}

			// Control flips the cell's membership. The same cell clicked twice ends up unselected.
			if (this.KeyControl)
			{
                if (mCell.Selected)
                {
					mCell.Selected = false;
					if (SelectedCells.Contains(mCell)) SelectedCells.Remove(mCell);
				}
				else
				{
					mCell.Selected = true;
					this.SelectedCells.Add(mCell);
				}
				this.Invalidate();
			}

			// Range mode needs an existing selection and no Control key.
			if (this.KeyShift || this.ExtendSelection)
			{
				if (!this.KeyControl && this.SelectedCells.Count > 0)
				{
					// Whether the anchor's whole row or column was selected is read first, because
					// SelectAreaOfCells clears all flags before selecting the rectangle.
					bool flag = this.cellstart.PRow.Selected;
					bool flag2 = this.cellstart.PColumn.Selected;
					this.SelectedCells.Add(mCell);
					mCell.Selected = true;
					
					// The rectangle from anchor to mCell replaces the whole selection, including
					// mCell added just above.
					this.SelectAreaOfCells(this.cellstart, mCell, false);
					// If the anchor's column was selected as a whole, the new rectangle is widened
					// to whole columns again, and rows likewise.
					if (flag2)
					{
						this.SelectColumns(false);
					}
					if (flag)
					{
						this.SelectRows(false);
					}
					this.Invalidate(true);
				}
			}

			// The item is added only if it is not there yet, and the selection change is raised
			// even when nothing new was added.
			if (!SelectedItems.Contains(mCell.PRow.Tag)) SelectedItems.Add(mCell.PRow.Tag);
			this.RaiseSelectionChanged();

		}

		/// <summary>
		/// Converts two cells to row and column indexes and selects the rectangle between them,
		/// clearing the previous selection first.
		/// </summary>
		public void SelectAreaOfCells(TCell cell1, TCell cell2, bool DoInvalidate)
		{
			int RowIndex1 = TRows.IndexOf(cell1.PRow);
			int ColumnIndex1 = TColumns.IndexOf(cell1.PColumn);
			int RowIndex2 = TRows.IndexOf(cell2.PRow);
			int ColumnIndex2 = TColumns.IndexOf(cell2.PColumn);
			this.SelectAreaOfCells(RowIndex1, ColumnIndex1, RowIndex2, ColumnIndex2, DoInvalidate, true);
		}

		/// <summary>
		/// Selects every cell in the rectangle between two corners in any order. Hidden rows are
		/// skipped, and each newly covered row's item joins SelectedItems.
		/// </summary>
		public void SelectAreaOfCells(int RowIndex1, int ColumnIndex1, int RowIndex2, int ColumnIndex2, bool DoInvalidate, bool clearSelection)
		{
			bool DidSelectSomething = false;
			// With clearSelection true, the rectangle replaces the selection; false adds it.
			if (clearSelection) SelectAll(false);
			// Swaps the corners without a temporary variable. Example: rows 5 and 2 become 7, then
			// 5, then 2, so the loop runs from 2 to 5.
			if (RowIndex1 > RowIndex2)
			{
				RowIndex1 = RowIndex1 + RowIndex2;
				RowIndex2 = RowIndex1 - RowIndex2;
				RowIndex1 = RowIndex1 - RowIndex2;
			}
			if (ColumnIndex1 > ColumnIndex2)
			{
				ColumnIndex1 = ColumnIndex1 + ColumnIndex2;
				ColumnIndex2 = ColumnIndex1 - ColumnIndex2;
				ColumnIndex1 = ColumnIndex1 - ColumnIndex2;
			}
			// Row bounds are clamped to the grid; column bounds must already be valid.
			if (RowIndex1 < 0)
			{
				RowIndex1 = 0;
			}
			if (RowIndex2 >= TRows.Count)
			{
				RowIndex2 = TRows.Count - 1;
			}
			
			for (int i = RowIndex1; i <= RowIndex2; i++)
			{
				TRow Row = TRows[i];
				// Hidden rows inside the rectangle stay unselected and add nothing to
				// SelectedItems.
				if (Row.Visible)
				{
					for (int j = ColumnIndex1; j <= ColumnIndex2; j++)
					{
						TCell tcell = (TCell)Row.Cells[j];
						tcell.Selected = true;
						if (!this.SelectedCells.Contains(tcell))
						{
							this.SelectedCells.Add(tcell);				
						}
					}
					// An item counts only the first time, so repeated drags over the same rows
					// raise no extra notifications.
					if (!SelectedItems.Contains(Row.Tag))
					{
						SelectedItems.Add(Row.Tag);
						DidSelectSomething = true;
					}
				}
			}
			
			// The change is raised only when a new item joined SelectedItems, which keeps drag
			// updates cheap.
			if (DidSelectSomething)
			{
				this.RaiseSelectionChanged();
			}
			if (DoInvalidate)
			{
				this.Invalidate(true);
			}
		}

		/// <summary>
		/// Selects a whole column. Plain click replaces the selection and Control adds to it. Focus
		/// moves to the column's cell in the top displayed row, and SelectedItems becomes every
		/// visible row's item.
		/// </summary>
		public void SelectColumn(TColumn mColumn)
		{
			bool changedfocus = false;
			TCell mCell = null;
			
			// The focus row is the first row drawn, or the last row when the grid is scrolled past
			// the end.
			if (this.TRows.Count > 0)
			{
				int index;
				if (vScrollBar_Value < this.TRows.Count)
				{
					index = vScrollBar_Value;
				}
				else
				{
					index = this.TRows.Count - 1;
				}
				mCell = (TCell)TRows[index].Cells[TColumns.IndexOf(mColumn)];
			}

			// Focus moves only when some cell already had focus.
			if (FocusedCell != null && mCell != null && FocusedCell != mCell && mCell != null)
			{
				FocusedCell.Focused = false;
				FocusedCell = mCell;
				this.FocusedCell.Focused = true;
				changedfocus = true;
			}

			// With Control on a column that is already selected, nothing changes apart from the
			// focus repaint. Column selection cannot be toggled off this way.
			if (this.KeyControl && mColumn.Selected)
			{
				if (changedfocus)
				{
					this.Invalidate();
				}
				return;
			}
			
			// A plain click clears everything else before selecting this column.
			if (!this.KeyControl)
			{
				this.SelectAll(false);
				SelectedColumns.Add(mColumn);
				mColumn.Selected = true;
				this.Invalidate();
			}

			if (this.KeyControl)
			{
				mColumn.Selected = true;
				SelectedColumns.Add(mColumn);
				this.Invalidate();
			}

			// A column covers every row, so SelectedItems is rebuilt from all visible rows.
			SelectedItems.Clear();
			foreach (TRow mRow in TRows.GetList())
			{
				if (mRow.Visible) SelectedItems.Add(mRow.Tag);
			}

			this.RaiseSelectionChanged();
		}

		/// <summary>
		/// Selects a row with the modifier rules of SelectRow(TRow, bool) and repaints.
		/// </summary>
		public void SelectRow(TRow mRow)
		{
			this.SelectRow(mRow, true);
		}

		/// <summary>
		/// Selects or toggles a whole row. Plain replaces the selection, Control toggles the row,
		/// and Shift selects from the most recently added row to this one. Focus moves to the row's
		/// column-1 cell, and DoInvalidate false leaves repainting to the caller.
		/// </summary>
		public void SelectRow(TRow mRow, bool DoInvalidate)
		{
			bool changedfocus = false;
			TCell mCell = null;
			
			// The focus cell is column 1, the first scrollable column, and exists only when there
			// are at least two columns.
			if (this.TColumns.Count > 1)
			{
				mCell = (TCell)mRow.Cells[1];
			}

			if (FocusedCell != null && mCell != null && FocusedCell != mCell)
			{
				FocusedCell.Focused = false;
				FocusedCell = mCell;
				this.FocusedCell.Focused = true;
				changedfocus = true;
			}

			// With Control on a selected row, this only repaints the focus change. The Control
			// branch below then removes the row.
			if (this.KeyControl && mRow.Selected)
			{
				if (changedfocus)
				{
					if (DoInvalidate) this.Invalidate();
				}
			}

			// Plain click: the row becomes the only selection.
			if (!this.KeyControl && !this.KeyShift)
			{
				this.SelectAll(false);
				SelectedRows.Add(mRow);
				mRow.Selected = true;
				if (DoInvalidate) this.Invalidate();
			}

			// Control alone flips the row in or out of the selection.
			if (this.KeyControl && !this.KeyShift)
			{
				if (!mRow.Selected)
				{
					mRow.Selected = true;
					SelectedRows.Add(mRow);
				}
				else
				{
					mRow.Selected = false;
					SelectedRows.Remove(mRow);
				}
				if (DoInvalidate) this.Invalidate();
			}

			// Shift selects from the most recently added row to this one, or only this row when
			// none is selected yet.
			if (this.KeyShift)
			{
				if (this.SelectedRows.Count == 0)
				{
					this.SelectAll(false);
					SelectedRows.Add(mRow);
					mRow.Selected = true;
					if (DoInvalidate) this.Invalidate();
				}
				else
				{
					// Example: last added row 7 and clicked row 3 select rows 3 to 7. Hidden rows
					// in between are selected too.
					TRow oldrow = (TRow)SelectedRows[SelectedRows.Count - 1];
					int oldrowindex = TRows.IndexOf(oldrow);
					int currowindex = TRows.IndexOf(mRow);
					int start, end;
					if (oldrowindex < currowindex)
					{
						start = oldrowindex;
						end = currowindex;
					}
					else
					{
						start = currowindex;
						end = oldrowindex;
					}
					// Rows already in the list are flagged again but not added twice.
					for (int i = start; i <= end; i++)
					{
						TRow tcurrowi = this.TRows[i];
						tcurrowi.Selected = true;
						if (!SelectedRows.Contains(tcurrowi)) SelectedRows.Add(tcurrowi);
					}
					if (DoInvalidate) this.Invalidate(true);
				}
			}
			
			// The row's item is added even when Control just removed the row from the selection.
			if (!this.SelectedItems.Contains(mRow.Tag)) SelectedItems.Add(mRow.Tag);

			this.RaiseSelectionChanged();
		}

		/// <summary>
		/// Widens the selection to every column that has a selected cell. The loop runs over a copy
		/// of SelectedCells.
		/// </summary>
		private void SelectColumns(bool DoInvalidate)
		{
			ArrayList cells = (ArrayList)this.SelectedCells.Clone();
			foreach (TCell mCell in cells)
			{
				TColumn mColumn = mCell.PColumn;
				if (!SelectedColumns.Contains(mColumn))
				{
					mColumn.Selected = true;
					SelectedColumns.Add(mColumn);
				}
			}
			if (DoInvalidate) this.Invalidate(true);
		}

		/// <summary>
		/// Widens the selection to every row that has a selected cell. ExpandSelected and
		/// CollapseSelected use this to turn a cell selection into rows.
		/// </summary>
		private void SelectRows(bool DoInvalidate)
		{
			ArrayList cells = (ArrayList)this.SelectedCells.Clone();
			foreach (TCell mCell in cells)
			{
				TRow mRow = mCell.PRow;

				if (!SelectedRows.Contains(mRow))
				{
					mRow.Selected = true;
					SelectedRows.Add(mRow);
				}
			}
			if (DoInvalidate) this.Invalidate(true);
		}

		/// <summary>
		/// With true, selects every column and every visible row's item and moves focus to column 1
		/// of the top row. With false, clears all flags and lists and raises no selection event.
		/// </summary>
		public void SelectAll(bool Select)
		{
			if (Select)
			{
				TCell mCell = null;
				// The new focus cell is column 1 of the first displayed row, or of the last row
				// when scrolled past the end.
				if (this.TColumns.Count > 1 && TRows.Count > 0)
				{
					int index;
					if (vScrollBar_Value < TRows.Count)
					{
						index = vScrollBar_Value;
					}
					else
					{
						index = TRows.Count - 1;
					}
					mCell = (TCell)TRows[index].Cells[1];
				}

				// Focus moves only if some cell already had focus.
				if (this.FocusedCell != null && mCell != null && this.FocusedCell != mCell && mCell != null)
				{
					this.FocusedCell.Focused = false;
					this.FocusedCell = mCell;
					this.FocusedCell.Focused = true;
				}
				
				// Every column is flagged, and SelectedColumns is replaced by a copy of the column
				// list instead of being filled one by one.
				TColumns.SelectAll();
				this.SelectedColumns = TColumns.GetListClone();
				this.Invalidate();
				
				// Only visible rows put their item into SelectedItems.
				SelectedItems.Clear();
				foreach (TRow mRow in TRows.GetList())
				{
					if (mRow.Visible) SelectedItems.Add(mRow.Tag);
				}
					
				this.RaiseSelectionChanged();
			}
			else
			{
				// Selected cells also lose their Focused flag, so a selected focused cell is drawn
				// unfocused while FocusedCell still points at it.
				foreach (TCell mCell in SelectedCells)
				{
					mCell.Selected = false;
					mCell.Focused = false;
				}
				SelectedCells.Clear();
				foreach (TRow mRow in SelectedRows)
				{
					mRow.Selected = false;
				}
				SelectedRows.Clear();
				foreach (TColumn mColumn in SelectedColumns)
				{
					mColumn.Selected = false;
				}
				SelectedColumns.Clear();

				// Clearing does not raise a selection change; callers that select afterwards raise
				// it themselves.
				SelectedItems.Clear();

				this.Invalidate(true);
			}
		}
		
		/// <summary>
		/// Checks that the selected cells form a full rectangle and returns its column and row
		/// indexes, sorted ascending, for CopyToClipboard. Fixed-column cells and cells in hidden
		/// rows are ignored.
		/// </summary>
		public bool SelectionOkForCopyToClipboard(out ArrayList UsedColumns, out ArrayList UsedRows)
		{
			try
			{
				UsedColumns = new ArrayList();
				UsedRows = new ArrayList();

				// No selected cells means nothing to copy; both out lists are returned empty.
				if (SelectedCells.Count == 0)
				{
					return false;
				}
				
				// Each usable cell is stored as (column, row) while the distinct columns and rows
				// are collected.
				ArrayList CellsSet = new ArrayList();
				foreach (TCell mCell in SelectedCells)
				{
					if (!mCell.Fixed && mCell.PRow.Visible)
					{
						int RowIndex = TRows.IndexOf(mCell.PRow);
						int ColumnIndex = TColumns.IndexOf(mCell.PColumn);
						
						if (RowIndex != -1 && ColumnIndex != -1)
						{
							CellsSet.Add(new Point(ColumnIndex, RowIndex));
							if (!UsedColumns.Contains(ColumnIndex)) UsedColumns.Add(ColumnIndex);
							if (!UsedRows.Contains(RowIndex)) UsedRows.Add(RowIndex);
						}
					}
				}
				
				// A full rectangle has exactly rows × columns cells. Example: cells (1,2), (2,2)
				// and (1,3) span 2 columns and 2 rows but give only 3 cells, so the selection is
				// refused.
				if (CellsSet.Count != UsedRows.Count * UsedColumns.Count)
				{
					return false;
				}
				
				UsedColumns.Sort(new IntegerComparer());
				UsedRows.Sort(new IntegerComparer());

				// The grid is indexed by the position in the sorted lists, not by the raw index,
				// so gaps between columns do not matter.
				bool[,] array = new bool[UsedColumns.Count, UsedRows.Count];
				array.Initialize();
				
				foreach (Point cell in CellsSet)
				{
					array[UsedColumns.IndexOf(cell.X), UsedRows.IndexOf(cell.Y)] = true;
				}
				
				// Any combination of a used column and a used row with no selected cell rejects
				// the selection.
				foreach (bool flag in array)
				{
					if (!flag )
					{
						return false;
					}
				}
				return true;
			}
			catch (Exception e)
			{
				// Any failure is rethrown as a plain Exception with the method name in front; only
				// the message of the original is kept.
				throw new Exception("GridControl.SelectionOkForCopyToClipboard: " + e.Message);
			}
		}

		/// <summary>
		/// Copies the selected rectangle as text: one line per row in row order, cells separated by
		/// tabs. Returns false after telling the user when the selection is not a rectangle.
		/// </summary>
		public bool CopyToClipboard()
		{
			ArrayList UsedColumns, UsedRows;
			bool isOK = SelectionOkForCopyToClipboard(out UsedColumns, out UsedRows);
			if (!isOK)
			{
				// The check failed, so the user is told to select the same columns in every row.
				System.Windows.Forms.MessageBox.Show("This is not a valid selection.\nSelect the same columns for each row that holds selected cells");
				// KeyControl is reset so the next click does not keep adding to this rejected
				// selection.
				KeyControl = false;
				return false;
			}

			StringBuilder sb = new StringBuilder();
			// Example: rows 2 and 3 with columns 1 and 2 give "a\tb\r\nc\td\r\n" from the four
			// cell texts.
			foreach (int RowIndex in UsedRows)
			{
				if (RowIndex < 0 || RowIndex >= this.TRows.Count)
				{
					throw new Exception(RowIndex.ToString());
				}
				
				TRow mRow = this.TRows[RowIndex];
				
				bool first = true;
				foreach (int ColumnIndex in UsedColumns)
				{
					// Column 0 is never copied.
					if (ColumnIndex != 0)
					{
						TCell mCell = (TCell)mRow.Cells[ColumnIndex];
						
						if (!first) sb.Append("\t");
						sb.Append(mCell.Text);
						first = false;
					}
				}
				// Every row line, the last one included, ends with CRLF.
				sb.Append("\r\n");
			}
			// With true, the text stays on the clipboard after the application exits.
			Clipboard.SetDataObject(sb.ToString(), true);
			return true;
		}
		
		/// <summary>
		/// Returns the top-left corner of the cell under (x, y). Either part is -1 when the
		/// position is outside the columns or rows.
		/// </summary>
		private Point GetCellStart(int x, int y)
		{
			return new Point(GetColumnStartAt(x), GetRowStartAt(y));
		}
		
		/// <summary>
		/// Returns the top y of the visible row under y, or -1 in the header or below the last row.
		/// Example: header 34 and 20-pixel rows put y 70 in the second row, so 54 is returned.
		/// </summary>
		private int GetRowStartAt(int y)
		{
			int rv = -1;
			int yy = TColumns.Height;
			if (y >= yy)
			{
				int start = this.vScrollBar_Value;
				// The walk starts at the first displayed row and stops at the bottom of the
				// control.
				for(int i = start; i < this.TRows.Count && yy < this.Height; i++)
				{
					TRow row = this.TRows[i];
					if (row.Visible)
					{
						// Hidden rows are skipped, since they take no space.
						if (yy + row.Height > y)
						{
							rv = yy;
							break;
						}
 						yy += row.Height;
					}
				}
			}
			return rv;
		}

		/// <summary>
		/// Returns the top y of row index on screen. Rows above the first displayed row all get the
		/// header height. Example: header 34, scrolled to row 10 and 20-pixel rows put row 12 at
		/// 74.
		/// </summary>
		private int GetRowStart(int index)
		{
			int yy = TColumns.Height;
			
			// Only visible rows between the first displayed row and the target add their height.
			if (index > this.vScrollBar_Value)
			{
				for(int i = this.vScrollBar_Value; i < index; i++)
				{
					TRow row = this.TRows[i];
					if (row.Visible)
					{
                        yy += row.Height;
					}
				}
			}
			return yy;
		}

		/// <summary>
		/// Returns the TRows index of the visible row under y, or -1 for the header, below the last
		/// row, or below the control's height.
		/// </summary>
		public int GetRowAt(int y)
		{
			int rv = -1;
			int yy = TColumns.Height;
			if (y >= yy)
			{
				int start = this.vScrollBar_Value;
				for(int i = start; i < this.TRows.Count && yy < this.Height; i++)
				{
					TRow row = this.TRows[i];
					if (row.Visible)
					{
						if (yy + row.Height > y)
						{
							rv = i;
							break;
						}
						yy += row.Height;
					}
				}
			}
			return rv;
		}

		/// <summary>
		/// Like GetRowAt, but the top 3 pixels of a row count as the lower border of the previous
		/// visible row, so a drag there resizes the row above.
		/// </summary>
		public int GetRowAtForResize(int y)
		{
			int rv = -1, prevRow = -1 ;
			int yy = TColumns.Height;
			// Border tolerance in pixels, the same as GetRowAction uses.
			int deltaMouseY = 3;
			
			if (y >= yy)
			{
				int start = this.vScrollBar_Value;
				for (int i = start; i < this.TRows.Count && yy < this.Height; i++)
				{
					TRow row = this.TRows[i];
					if (row.Visible)
					{
						if (yy <= y && y < yy + row.Height)
						{
							// Example: header 34 and 20-pixel rows put y 55 one pixel into the
							// second row, so the first row is returned. On the first displayed row
							// prevRow is still -1.
							if ( y - yy < deltaMouseY ) 
							{ 
								return prevRow;
							}
							else
							{
								if (yy + row.Height > y)
								{
									rv = i;
									break;
								}								
							}
						}
						yy += row.Height;
						// prevRow tracks only visible rows, so hidden rows between two rows do not
						// change the result.
						prevRow = i;
					}
				}
			}

			return rv;
		}

		/// <summary>
		/// Classifies a y position on the row header: Out in the header, Resize within 3 pixels of
		/// a row edge (when the parent allows row resizing), otherwise Show.
		/// </summary>
		public ColumnAction GetRowAction(int y)
		{
			// Header positions are not row actions.
			if (y < TColumns.Height) return ColumnAction.Out;

			int deltaMouseY = 3;

			int yy = TColumns.Height;
			int start = this.vScrollBar_Value;

			for (int i = start; i < this.TRows.Count && yy < this.Height; i++)
			{
				TRow row = this.TRows[i];
				if (row.Visible)
				{
					if ((yy <= y) && (y < yy + row.Height))
					{
						
						// Without a parent that allows row resizing, every row hit returns Show.
						if ( ScreenControlParent != null && ScreenControlParent.CanResizeRowsInGrid )
						{
							// The first displayed row's top edge does not count as a border,
							// because the header sits above it. Every row's bottom edge does.
							if (	( ((y-yy) < deltaMouseY) && (i != start) ) ||	// above
									( ((yy + row.Height - y) < deltaMouseY) )	// under
								)													
								return ColumnAction.Resize;
							else
								break;
						}
						else break;
					}
					yy += row.Height;
				}
			}

			// Positions below the last row also return Show; callers check the row index
			// themselves.
			return ColumnAction.Show;
		}

		/// <summary>
		/// Returns the screen x of the left edge of column index. The fixed column gets 0, and the
		/// first column after it gets the fixed column's width.
		/// </summary>
		private int GetColumnStart(int index)
		{
			int rv = 0;
			if (index > 0)
			{
				rv = TColumns[0].Width;
				if (index > 1)
				{
					int w;
					// Only displayed columns from hScrollBar.Value + 1 up to the target add their
					// width. A column scrolled off the left gets the fixed column's width.
					for (int i = hScrollBar.Value + 1; i < Math.Min(TColumns.Count, index); i++)
					{
						w = TColumns[i].Width;
						rv += w;
					}
				}
			}
			return rv;
		}

		/// <summary>
		/// Returns the left edge of the column under x: 0 inside the fixed column, -1 past the last
		/// column or when there are two columns or fewer.
		/// </summary>
		private int GetColumnStartAt(int x)
		{
			int rv = -1;
			if (TColumns.Count > 2)
			{
				int w, xx = TColumns[0].Width;
				if (x < xx) rv = 0;
				if (rv == -1)
				{
					int start = hScrollBar.Value + 1;
					for (int i = start; i < TColumns.Count; i++)
					{
						w = TColumns[i].Width;
						
						if (x < xx + w)
						{
							rv = xx;
						}
						xx += w;
						
						if (rv != -1) break;
					}
				}
			}
			return rv;
		}

		/// <summary>
		/// Returns the index of the column under x, or -1 past the end or when there are two
		/// columns or fewer. The fixed column is 0. Positions near borders are assigned so that
		/// hidden columns can still be reached.
		/// </summary>
		private int GetColumnAt(int x)
		{
			int rv = -1;
			if (TColumns.Count > 2)
			{
				int w, xx = TColumns[0].Width;
				if (x < xx) rv = 0;
				if (rv == -1)
				{
					int start = hScrollBar.Value + 1;
					for (int i = start; i < TColumns.Count; i++)
					{
						w = TColumns[i].Width;
						
						// Everything up to 2 pixels before the right border belongs to the column.
						if (x < xx + w - 2)
						{
							rv = i;
						}
							// Test if the column is 0 size, in this case the cell begins before the column separator
						else if (x < xx + w)
						{
							// In the last 2 pixels of a column followed by zero-width columns, the
							// last of those hidden columns is returned. Example: column 3 followed
							// by hidden columns 4 and 5 and a visible column 6 gives 5.
							while (i < TColumns.Count-1 && TColumns[i+1].Width==0)
							{
								i++;
							}
							rv = i;
						}

						xx += w;

						if (rv != -1) break;
						// the last column
						if (i == TColumns.Count - 1 && x < xx + 2 )
						{
							// The last column also keeps 2 pixels past its right edge.
							rv = i;
						}
					}
				}
			}
			return rv;
		}

		/// <summary>
		/// Returns the column whose right border is at or up to 3 pixels left of x, so a border
		/// drag acts on the column to its left. 0 means the fixed column's border.
		/// </summary>
		private int GetColumnAtForResize(int x)
		{
			int rv = -1;
			if (TColumns.Count > 2)
			{
				int w, xx = TColumns[0].Width;
				// Anything up to 3 pixels past the fixed column's right edge resizes the fixed
				// column.
				if (x < xx + 3) rv = 0;
				if (rv == -1)
				{
					int start = hScrollBar.Value + 1;
					for (int i = start; i < TColumns.Count; i++)
					{
						w = TColumns[i].Width;
						
						// A column is found when x lies left of its right edge plus 3.
						if (x < xx + w + 3)
						{
							rv = i;
						}
						xx += w;

						if (rv != -1) break;
					}
				}
			}
			return rv;
		}

		/// <summary>
		/// Classifies an x position in the header or cell area into a ColumnAction. Example: fixed
		/// width 40 and next column 100 wide give Cross at 30, Resize at 39 and 41, Down at 80, and
		/// Resize or Show at 139.
		/// </summary>
		private ColumnAction GetColumnAction(int x)
		{
			ColumnAction rv = ColumnAction.Out;
			if (TColumns.Count > 2)
			{
				int w, xx = TColumns[0].Width;

				// The fixed column has a 2-pixel border zone at its right edge; the rest of it is
				// Cross.
				if (x < xx - 2)
					rv = ColumnAction.Cross;
				else if (x < xx)
					rv = ColumnAction.Resize;

				if (rv == ColumnAction.Out)
				{
					int start = hScrollBar.Value + 1;
					for (int i = start; i < TColumns.Count; i++)
					{
						w = TColumns[i].Width;
						
						// The first 2 pixels after a column's left edge belong to the border with
						// the column before it.
						if (x <= xx + 2)
						{
							rv = ColumnAction.Resize;
						}
						else if (x < xx + w - 2)
						{
							rv = ColumnAction.Down;
						}
						else if ( x < xx + w )
						{
							// A right border followed by a zero-width column gives Show, so a drag
							// there brings the hidden column back.
							if ( i < TColumns.Count-1 && TColumns[i+1].Width == 0 )
							{
								rv = ColumnAction.Show;
							}
							else
							{
								rv = ColumnAction.Resize;
							}
							
						}
						xx += w;

						if (rv != ColumnAction.Out) break;
						
						if (i == TColumns.Count - 1 && x < xx + 2 )
						{	// last column is hidden
							// Past the last column, a 2-pixel zone still counts as its border:
							// Show when the column is hidden, Resize otherwise.
							rv =  TColumns[i].Width == 0 ? ColumnAction.Show : ColumnAction.Resize;
							break;
						}
					}
				}
			}
			return rv;
		}

		/// <summary>
		/// Draws the given rows and columns at a zoom, starting at offset, with the headers above
		/// the first row. Returns the size drawn in pixels. Both index lists must be valid TRows
		/// and column indexes.
		/// </summary>
		public Size Print(Graphics g, Point offset, Point Zoom, ArrayList RowIndexes, ArrayList ColumnIndexes)
		{
			// Refreshes the cached name-column index, the same way Draw does.
			this.IndexOfNameColumnValue = this.IndexOfNameColumn;
			
			// Zoom values are percentages. Example: header 34 at zoom 50 is drawn 17 pixels high;
			// integer division rounds down.
			int headerHeight = TColumns.Height * Zoom.Y / 100;
			int y = offset.Y + headerHeight;
			int maxX = 0;
			foreach (int rowIndex in RowIndexes)
			{
				TRow mRow = TRows[rowIndex];
				int x = offset.X;
				foreach (int colIndex in ColumnIndexes)
				{
					TCell mCell = (TCell)mRow.Cells[colIndex];
					Pen rowPen = new Pen(Color.LightGray);
					Pen columnPen = new Pen(Color.LightGray);
					if (mView != null && mView.ScreenType == ScreenTypes.GANTT_CHART)
					{
						// Gridline pens follow the same row and column intervals as Draw, using
						// the index in TRows and TColumns.
						if (mView.GGridlines.SheetRows.SInterval != 0 && (rowIndex + 1) % mView.GGridlines.SheetRows.SInterval == 0)
							rowPen = ScreenGantt.GetPen(mView.GGridlines.SheetRows.SColor, mView.GGridlines.SheetRows.SType);
						else
							rowPen = ScreenGantt.GetPen(mView.GGridlines.SheetRows.Color, mView.GGridlines.SheetRows.Type);
						
						if (mView.GGridlines.SheetColumns.SInterval != 0 && colIndex % mView.GGridlines.SheetColumns.SInterval == 0)
							columnPen = ScreenGantt.GetPen(mView.GGridlines.SheetColumns.SColor, mView.GGridlines.SheetColumns.SType);
						else
							columnPen = ScreenGantt.GetPen(mView.GGridlines.SheetColumns.Color, mView.GGridlines.SheetColumns.Type);
					}
					mCell.Draw(g, x, y, true, Zoom.X, Zoom.Y, columnPen, rowPen, true, true);
					
					// the headers are drawn with the first row
					if (y == offset.Y + headerHeight)
					{
						// Headers are drawn only while y is still the first row's position, so
						// each header appears once, above the first row.
						mCell.PColumn.Draw(g, x, y - headerHeight, true, Zoom.X, Zoom.Y);
					}
					// Each column moves x by its zoomed width, and maxX keeps the widest row for
					// the returned size.
					x += mCell.PColumn.Width * Zoom.X / 100;
					if (maxX < x) maxX = x;
				}
				y += mRow.Height * Zoom.Y / 100;
			}
			// Width and height are measured from offset, header included.
			return new Size(maxX - offset.X, y - offset.Y);
		}

		/// <summary>
		/// Starts a print job: new print state for the screen being printed, cancelled when the
		/// grid has no columns or rows.
		/// </summary>
		public virtual void PrintStart(object sender, PrintEventArgs e, ScreenControl gridview)
		{
			PrintData = new ScreenControl.AditionalPrintData(gridview);
			// An empty grid cancels the job, so the page handler never runs.
			if (TColumns.Count == 0 || TRows.Count == 0)
			{
				e.Cancel = true;
				return;
			}
			PrintData.FooterHeight = 30;
			// Printing starts at cell index 1, or 2 when the project summary task is not shown.
			PrintData.InformationRowStart = 1 + (Global.app.mFile.ProjectHeader.ShowProjectSummaryTask ? 0 : 1);
			// -1 marks that no row or column band has been printed yet; Print checks the column
			// marker to decide the print direction.
			PrintData.InformationRowFinish = -1;
			PrintData.InformationColumnFinish = -1;
		}

		public virtual void PrintEnd(object sender, PrintEventArgs e)
		{
		}

		/// <summary>
		/// Prints one page. Columns that do not fit the width spill onto later pages for the same
		/// rows, and only when all columns are done does the next band of rows start. With a page
		/// range, earlier pages are laid out but left out of the output.
		/// </summary>
		public virtual void Print(object sender, PrintPageEventArgs e)
		{
			// The loop reruns the page layout while a page range is set and the page count is
			// still below the first requested page, so earlier pages are skipped.
			do
			{
				e.Graphics.Clear(Color.White);
				PrintData.PrintDirection = PrintDirection.Vertical;
				// A column marker of -1 means a new band of rows begins, which is printed
				// horizontally; within a band, later pages are vertical.
				if (PrintData.InformationColumnFinish == -1)
				{
					PrintData.PrintDirection = PrintDirection.Horizontal;
					PrintData.InformationColumnFinish = 0;
				}
				
				Rectangle bounds;
				// StartNewPage gives the printable rectangle for the page, and all drawing below
				// is clipped to it.
				PrintData.StartNewPage(e, out bounds);
				Region oldClip = e.Graphics.Clip;
				e.Graphics.SetClip(bounds);
				// Starts as false; it is set to true only once this page has been laid out.
				e.HasMorePages = false;
				
				// The step number says which phase failed in the error message: 2 zoom, 3 choosing
				// columns, 4 drawing.
				int step = 1;
				try
				{
					int pageWidth = bounds.Width;
					step = 2;
					TColumnsCollection columns = TColumns;
					
					// Compute the zoom on the first page
					if (PrintData.TotalPages == 1)
					{
						// The zoom is decided only on the first page and kept for the rest of the
						// job.
						switch (PrintData.View.PageSettings.Scaling)
						{
							case ScalingType.None:
								ZoomX = 100;
								ZoomY = 100;
								break;
							// AdjustTo uses the same percentage for both directions.
							case ScalingType.AdjustTo:
								ZoomX = PrintData.View.PageSettings.AdjustTo;
								ZoomY = PrintData.View.PageSettings.AdjustTo;
								break;
							case ScalingType.FitTo:
								// The usable area leaves out the legend, header and footer
								// heights.
								Rectangle area = new Rectangle(e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, e.MarginBounds.Height - PrintData.LegendHeight - PrintData.HeaderHeight - PrintData.FooterHeight);
								ZoomX = 100;
								ZoomY = 100;
								// Width zoom drops by 2 from 100 until the grid fits the requested
								// number of pages across or the zoom reaches 24. The height zoom
								// is then searched the same way.
								while (ZoomX > 25 && PrintPagesOccupiedAtZoom(area.Size, ZoomX, ZoomY).X > PrintData.View.PageSettings.FitTo.Width)
								{
									ZoomX -= 2;
								}
								// The height search starts again at 100, independent of the width
								// zoom.
								ZoomY = 100;
								while (ZoomY > 25 && PrintPagesOccupiedAtZoom(area.Size, ZoomX, ZoomY).Y > PrintData.View.PageSettings.FitTo.Height)
								{
									ZoomY -= 2;
								}
								// The smaller of the two zooms is stored back as AdjustTo.
								PrintData.View.PageSettings.AdjustTo = Math.Min(ZoomX, ZoomY);
								break;
						}
					}
					step = 3;
					
					// Find the columns of the current page
					int usedWidth = 0;
					// Counts page columns from 1. Columns before the current page column only move
					// the counter forward.
					int pageColumn = 1;
					ArrayList pageColumns = new ArrayList();
					bool columnsLeft = false;
					foreach (TColumn tcol in columns)
					{
						int w = tcol.Width * ZoomX / 100;
						// A column that does not fit on an earlier page column starts the next
						// one; that is where the counter increases.
						if (pageColumn < PrintData.PageColumn)
						{
							if (usedWidth + w <= pageWidth)
							{
								usedWidth += w;
							}
							else
							{
								// The column that overflows starts the next page column, so it is
								// then checked for the current page in the block below.
								pageColumn++;
								usedWidth = 0;
							}
						}
						// Columns are taken until one does not fit the page width. The rest are
						// left for the next page.
						if (pageColumn == PrintData.PageColumn)
						{
							if (usedWidth + w <= pageWidth)
							{
								usedWidth += w;
								pageColumns.Add(tcol);
							}
							else
							{
								// Marks that more columns remain for the same rows.
								columnsLeft = true;
								break;
							}
						}
					}
					step = 4;
					
					// Draw the columns of the page
					usedWidth = 0;
					foreach (TColumn tcol in pageColumns)
					{
						int y = 0;
						// Each column is drawn top to bottom, header first, then its cells.
						tcol.Draw(e.Graphics, bounds.Left + usedWidth, bounds.Top + y, true, ZoomX, ZoomY);
						y += tcol.Height * ZoomY / 100;
						
						// cellIndex indexes the column's Cells list and is also used as a TRows
						// index, so both lists must stay aligned.
						int cellIndex = PrintData.InformationRowStart;
						int lastIndex = cellIndex;
						bool first = true;
						// Stops at the end of the column or once the page height is used.
						for (; cellIndex >= 0 && cellIndex < tcol.Cells.Count && y < bounds.Height; cellIndex++)
						{
							TCell mCell = (TCell)tcol.Cells[cellIndex];
							if (mCell.PRow.Visible)
							{
								// A row that would cross the bottom is left for the next row band.
								if (y + mCell.PRow.Height * ZoomY / 100 > bounds.Height) break;
								if (first)
								{
									// Records the visible-row number of the first row on the page
									// for the page footer or header.
									PrintData.InformationRowVisibleStart = GetRowVisibleIndex(cellIndex);
									first = false;
								}
								mCell.Draw(e.Graphics, bounds.Left + usedWidth, bounds.Top + y, true, ZoomX, ZoomY);
								y += mCell.PRow.Height * ZoomY / 100;
								lastIndex = cellIndex;
							}
						}
						// Each column records where it stopped. All columns on the page cover the
						// same rows, so the last one's values stand for the page.
						PrintData.InformationRowFinish = lastIndex;
						PrintData.InformationRowVisibleFinish = GetRowVisibleIndex(lastIndex);
						usedWidth += tcol.Width * ZoomX / 100;
					}
					
					// True by default here; the band of rows continues while columns are left.
					e.HasMorePages = true;
					// With every column printed, the next page starts a new row band right after
					// the last printed row.
					if (!columnsLeft)
					{
						PrintData.InformationColumnFinish = -1;
						PrintData.InformationRowStart = PrintData.InformationRowFinish + 1;
						e.HasMorePages = false;
						// More pages follow only if a visible row remains after the last one
						// printed.
						for (int i = PrintData.InformationRowFinish + 1; i < TRows.Count; i++)
						{
							if (TRows[i].Visible) e.HasMorePages = true;
						}
					}
				}
				catch (Exception ex)
				{
					// Errors are shown to the user with the step number; the page then ends with
					// whatever was drawn.
					ErrorHandler.ShowError("SGanttChart", "Print", new Exception("Exception with tasks ( where in code: " + step + " ): " + ex.Message));
				}
				
				// With a page range, printing stops once the last requested page has been
				// produced.
				if (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && PrintData.TotalPages >= e.PageSettings.PrinterSettings.ToPage)
				{
					e.HasMorePages = false;
				}
				// Restores the clip the graphics had before this page.
				e.Graphics.SetClip(oldClip, CombineMode.Replace);
			}
			while (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && PrintData.TotalPages < e.PageSettings.PrinterSettings.FromPage);
			
			// When a copy finishes, the copy count goes down. If copies remain, the print state is
			// rebuilt and printing continues in the same job.
			if (!e.HasMorePages)
			{
				ScreenControl.AditionalPrintData.Copies = ScreenControl.AditionalPrintData.Copies - 1;
				if (ScreenControl.AditionalPrintData.Copies > 0)
				{
					e.HasMorePages = true;
					PrintStart(sender, new PrintEventArgs(), PrintData.View);
				}
			}
		}

		/// <summary>
		/// Starts a column border drag. Picks the column whose right border is under x, or the
		/// nearly hidden column after it, and fixes the range the guide line may move in.
		/// </summary>
		private void CStartResize(int x)
		{
			pos = -1;
			Resizing = true;
			// Border hits resolve to the column on the left of the border.
			column = GetColumnAtForResize(x);
			// A following column narrower than 2 pixels is resized instead, so a hidden column can
			// be dragged open.
			if (column + 1 < TColumns.Count && TColumns[column + 1].Width < 2)
			{
				column++;
			}
			// The guide can move from the column's left edge to the control's right edge; for the
			// fixed column the left edge is 0.
			start = GetColumnStart(column);
			end = this.Width;
		}

		/// <summary>
		/// Moves the column guide to x, clamped to the allowed range.
		/// </summary>
		private void CResize(int x)
		{
			// Clamping keeps the new width between 0 and the distance to the control's right edge.
			if (x < start) x = start;
			if (x > end) x = end;
			if (pos != x)
			{
				// Reversible lines are XOR-drawn on the screen: drawing the old line again erases
				// it before the new one is drawn.
				if (pos != -1)
				{
					ControlPaint.DrawReversibleLine(this.PointToScreen(new Point(pos, 0)), this.PointToScreen(new Point(pos, this.Height)), SystemColors.Window);
				}
				ControlPaint.DrawReversibleLine(this.PointToScreen(new Point(x, 0)), this.PointToScreen(new Point(x, this.Height)), SystemColors.Window);
				pos = x;
			}
		}

		/// <summary>
		/// Ends a column resize. It erases the guide, sets the width from the guide's distance to
		/// the left edge, and in a split window repaints the other pane.
		/// </summary>
		private void CEndResize()
		{
			Resizing = false;
			if (pos != -1)
			{
				ControlPaint.DrawReversibleLine(this.PointToScreen(new Point(pos, 0)), this.PointToScreen(new Point(pos, this.Height)), SystemColors.Window);
				// Example: left edge 120 and guide at 200 give width 80. If the guide never moved,
				// the width stays as it was.
				TColumns[column].Width = pos - start;
				this.Invalidate();
			}
			// The other pane is repainted after any border drag, even when no width changed.
			if (Global.app.IsWindowSplit)
			{
				if (ScreenControlParent.IsLower)
				{
					Global.app.upperView.Invalidate(true);
				}
				else
				{
					Global.app.lowerView.Invalidate(true);
				}
			}
		}

		/// <summary>
		/// Raised when a row's line count changes through a row-height drag.
		/// </summary>
		public event DelegateNumberOfRowsForRowChanged NumberOfRowsForRowChanged;
		
		/// <summary>
		/// Passes the changed row's line count on to listeners and optionally repaints the parent
		/// screen.
		/// </summary>
		public void RaiseNumberOfRowsForRowChanged(int RowRealIndex, int NewNumberOfRows, bool Invalidate)
		{
			if (NumberOfRowsForRowChanged != null)
			{
				// The row index is shifted by the difference between the view's task count and the
				// grid's row count. Example: 50 tasks, 48 rows and row 10 give 12.
				int newIndex = RowRealIndex + (this.mView.AllTasks.Count - this.TRows.Count);
				NumberOfRowsForRowChanged(newIndex, NewNumberOfRows);
			}
			// The Invalidate parameter only controls repainting, which happens even with no
			// listeners.
			if (Invalidate) ScreenControlParent.Invalidate(true);
		}

		/// <summary>
		/// RowRealIndex is the shifted index computed in RaiseNumberOfRowsForRowChanged.
		/// </summary>
		public delegate void DelegateNumberOfRowsForRowChanged(int RowRealIndex, int NewNumberOfRows);
		
		/// <summary>
		/// Starts a row-height drag on the row whose lower border is under y.
		/// </summary>
		private void RStartResize(int y)
		{
			this.pos = -1;
			this.ResizingRows = true;
			// GetRowAtForResize assigns a hit near the top of a row to the row above.
			this.row = this.GetRowAtForResize(y);
		}

		/// <summary>
		/// Moves the horizontal row guide to y. Positions over the horizontal scroll bar are
		/// ignored, so the guide stays where it was.
		/// </summary>
		private void RResize(int y)
		{
			if (this.pos != y)
			{
				// When the scroll bar is hidden, the whole control height is allowed.
				if (y < this.Height - (this.hScrollBar.Visible ? this.hScrollBar.Height : 0))
				{
					if (this.pos != -1)
					{
						ControlPaint.DrawReversibleLine(this.PointToScreen(new Point(0, this.pos)), this.PointToScreen(new Point(this.Width, this.pos)), SystemColors.Window);
					}
					ControlPaint.DrawReversibleLine(this.PointToScreen(new Point(0, y)), this.PointToScreen(new Point(this.Width, y)), SystemColors.Window);
					this.pos = y;
				}
			}
		}

		/// <summary>
		/// Ends a row-height drag. It erases the guide, turns the distance from the row's top into
		/// a line count, clamps that between a minimum and 20, and then reports and repaints.
		/// </summary>
		private void REndResize()
		{
			this.ResizingRows = false;
			if (this.pos != -1)
			{
				ControlPaint.DrawReversibleLine(this.PointToScreen(new Point(0, this.pos)), this.PointToScreen(new Point(this.Width, this.pos)), SystemColors.Window);

				// Fails when the drag started where GetRowAtForResize returned -1.
				TRow Row = TRows[this.row];
				// Rows without a task need at least one line.
				int minimum = 1;
				int top = this.GetRowStart(this.row);
				if (Row.Tag != null && Row.Tag is Task)
				{
                    Task t = (Task)Row.Tag;

					// A task row needs one line per bar row, plus the text lines above and below
					// each bar. Example: one bar row with one text line above and none below needs
					// 2.
					minimum = mView.BarRows;
					for (int i = 0; i < mView.BarRows; i++)
					{
						minimum += mView.TextTop[i] + mView.TextBottom[i];
					}
					// Tasks without a style named after this view need at least the table's
					// RowHeight.
					if (!t.Styles.Contains(mView.Name))
					{
						minimum = Math.Max(mView.Table.RowHeight, minimum);
					}
				}
				// The distance is rounded to the nearest whole line. Example: top 54, guide 100
				// and line height 18 give (46 + 9) / 18 = 3 lines, clamped between the minimum and
				// 20.
				Row.Rows = Math.Min(20, Math.Max(minimum, (this.pos - top + Row.RowHeight / 2) / Row.RowHeight));

				// Listeners and the parent are told even when the line count did not change.
				this.RaiseNumberOfRowsForRowChanged(this.row, Row.Rows, true);
				ScreenControlParent.Invalidate(true);
			}
		}


		/// <summary>
		/// Starts a column move: records the column under x; the guide is drawn on the first mouse
		/// move.
		/// </summary>
		private void CStartMove(int x)
		{
			MovingColumn = true;
			int col = GetColumnAt(x);
			column = col;
			pos = -1;
		}
		
		/// <summary>
		/// Draws the move guide at the right edge of the column under x. Near either edge it
		/// scrolls one column first and tries again once; the false argument stops further
		/// scrolling in that call.
		/// </summary>
		private void CMove(int x, bool CalledFirstTime)
		{
			int col = this.GetColumnAt(x);
			if (col < 0 || col >= TColumns.Count) return;
			int start = GetColumnStart(col);
			int finish = start + TColumns[col].Width;
			// When the column's right edge is past the control, scroll one column right so the
			// drop target comes into view.
			if (finish > this.Width && hScrollBar.Value < hScrollBar.Maximum)
			{
				if (CalledFirstTime)
				{
					// Scrolling changes the layout, so the column under x is found again.
					hScrollBar.Value = Math.Min(hScrollBar.Maximum, hScrollBar.Value + 1);
					this.CMove(x, false);
					return;
				}
			}
			// Over the fixed column while scrolled, scroll one column left. pos is reset because
			// the old guide position no longer matches the layout.
			if (col == 0 && hScrollBar.Value > hScrollBar.Minimum)
			{
				if (CalledFirstTime)
				{
					pos = -1;
					hScrollBar.Value = Math.Max(hScrollBar.Minimum, hScrollBar.Value - 1);
					this.CMove(x, false);
					return;
				}
			}
			
			// The guide marks the drop point: the moved column will go right after the column
			// under the pointer.
			x = finish;
			if (pos != x)
			{
				if (pos != -1)
				{
					ControlPaint.DrawReversibleLine(this.PointToScreen(new Point(pos, 0)), this.PointToScreen(new Point(pos, this.Height - hScrollBar.Height)), SystemColors.Window);	
				}
				ControlPaint.DrawReversibleLine(this.PointToScreen(new Point(x, 0)), this.PointToScreen(new Point(x, this.Height - hScrollBar.Height)), SystemColors.Window);
				pos = x;
			}
		}
		
		/// <summary>
		/// Completes a column move. The column lands right after the column under the pointer, and
		/// the move is applied the same way to the grid columns, the table's columns, every row's
		/// cells and the filler row, so all four stay index-aligned.
		/// </summary>
		private void CEndMove()
		{
			MovingColumn = false;
			if (pos != -1)
			{
				ControlPaint.DrawReversibleLine(this.PointToScreen(new Point(pos, 0)), this.PointToScreen(new Point(pos, this.Height - hScrollBar.Height)), SystemColors.Window);
				// The drop target is taken from the current pointer position, not the last guide
				// position.
				int col = GetColumnAt(this.PointToClient(MousePosition).X);
				// Dropping on the fixed column while scrolled targets the column just scrolled off
				// the left.
				if (col == 0 && hScrollBar.Value > hScrollBar.Minimum) col = hScrollBar.Value;
				if (col < 0 || col >= TColumns.Count) return;

				// Dropping a column onto itself or onto its left neighbour leaves the order
				// unchanged. This return also skips the repaint below.
				if (column == col || column == col + 1) return;
				
				TColumn tcol = TColumns[column];

				TColumns.Remove(tcol);
				// After removal, indexes right of the old position shift down by one. Moving right
				// therefore inserts at col and moving left at col + 1. Example: moving 2 onto 5
				// gives order 0,1,3,4,5,2,6.
				TColumns.Insert(col + (column < col ? 0 : 1), tcol);
				
				Column d = tcol.GetColumnBase();
				mTable.Columns.Remove(d);
				// The table's Column list gets the same move, so a table refresh keeps the new
				// order.
				mTable.Columns.Insert(col + (column < col ? 0 : 1), d);
				
				object obj;
				// Each row's cells are moved the same way, so row.Cells[i] keeps matching
				// TColumns[i].
				foreach(TRow row in TRows)
				{
					obj = row.Cells[column];
					row.Cells.Remove(obj);
					row.Cells.Insert(col + (column < col ? 0 : 1), obj);
				}
				{
					// The filler row is moved too, or Draw would paint its cells under the wrong
					// headers.
					obj = TRowEmpty.Cells[column];
					TRowEmpty.Cells.Remove(obj);
					TRowEmpty.Cells.Insert(col + (column < col ? 0 : 1), obj);
				}
			}
			
			// Invalidate the parent
			if (this.Parent != null) this.Parent.Invalidate();
			// The parent is repainted as well, since it may show the table's column layout.
			this.Invalidate();
		}
		
		/// <summary>
		/// Adds up the heights of visible rows only; hidden rows add nothing.
		/// </summary>
		public int TotalHeightOfTheRows
		{
			get
			{
				int total = 0;
				foreach (TRow row in TRows)
				{
					if (row.Visible)
					{
						total += row.Height;
					}
				}
				return total;
			}
		}
		
		/// <summary>
		/// Computes the date range covered by visible task and assignment rows. With
		/// ConsiderBarText it widens the range so bar labels fit. Any bound nothing moved, or any
		/// failure, falls back to the project dates.
		/// </summary>
		public void GetStartAndFinishDatesForVisibleItems(out DateTime start, out DateTime finish, bool ConsiderBarText, Timescale timescale, Point Zoom, bool IsPrinting)
		{
			// The range starts reversed (project finish to project start), so the first item moves
			// both bounds.
			start = mFile.ProjectHeader.FinishDate;
			finish = mFile.ProjectHeader.StartDate;
			
			try
			{
				// A 1x1 bitmap provides a Graphics object for measuring bar text.
				Bitmap TheMap = new System.Drawing.Bitmap(1,1);
				Graphics Graph = System.Drawing.Graphics.FromImage(TheMap);

				foreach (TRow row in this.TRows)
				{
					if (row.Visible)
					{
						object o = null;
						// Rows with no Tag are checked through Tag2 instead.
						if (row.Tag != null)
							o = (object)row.Tag;
						else
							o =(object)row.Tag2;
						if (o != null)
						{
							if (o is Task)
							{
								Task t = (Task)o;
								
								if (!t.IsNull)
								{
									// Placeholder tasks with IsNull set are skipped.
									if (t.Start < start) start = t.Start;
									if (t.Finish > finish) finish = t.Finish;
									if (ConsiderBarText && timescale != null)
									{
										// Leave room for the bar texts on both sides of the task
										int unitsize  = GanttUnit.GetUnitSize(timescale, mFile.DatePattern, Zoom.X);
										// The length of one bottom-tier unit is measured by adding
										// it to the current time. Dividing the unit's pixel size
										// by that length gives pixels per day.
										DateTime before = DateTime.Now;
										DateTime after = GanttUnit.AddUnit(before, timescale.BottomTier.Units, timescale.BottomTier.Count);
										TimeSpan datetimespan = after - before;
										// Example: a one-day unit drawn 30 pixels wide gives 30
										// pixels per day.
										float KoefUnitToDateTime = (float) unitsize / (float) datetimespan.TotalDays;

										// The width of one timescale column limits how much bar
										// text is measured.
										float ColumnWidth = GanttUnit.GetStep(timescale, mFile.DatePattern, timescale.BottomTier.Units, timescale.Size, timescale.BottomTier.Count, timescale.Same, Zoom.X);
										
										// Both lengths are reset to -1 before they are measured
										// again.
										t.LeftBarTextLength = t.RightBarTextLength = -1;
										t.ComputeBarTextLength(mFile, Graph, new SizeF(ColumnWidth, (float)(Math.Max(1, ScreenControlParent.View.GLayout.BarHeight) * Zoom.Y / 100)), mFile.OptionsViewDate.Default, ScreenControlParent.View.Name, true, mFile.Lang, Zoom, null);
										
										DateTime LeftDate = t.Start.Date;
										// The start moves earlier by the left text plus a 20-pixel
										// margin, in whole days. Example: 70 pixels of text at 30
										// pixels per day gives ceil(90 / 30) = 3 days.
										DateTime newTaskStart = LeftDate.AddDays( -Math.Ceiling((20.0 + t.LeftBarTextLength)/KoefUnitToDateTime) );
										if (newTaskStart < start) start = newTaskStart;
										
										// The finish moves later by the right text plus a 15-pixel
										// margin. Example: 50 pixels at 30 pixels per day gives
										// ceil(65 / 30) = 3 days.
										DateTime newTaskFinish = t.Finish.Date.AddDays( Math.Ceiling((15.0 + t.RightBarTextLength)/KoefUnitToDateTime) );
										if (newTaskFinish > finish) finish = newTaskFinish;

									}
								}
							}
							// Assignment rows add their own start and finish; bar text is not
							// measured for them.
							if (o is ResourceAssignment)
							{
								ResourceAssignment a = (ResourceAssignment)o;
								if (a.Start < start) start = a.Start;
								if (a.Finish > finish) finish = a.Finish;
							}
						}
					}
				}
				
				
				Graph.Dispose();
				TheMap.Dispose();
			}
			catch 
			{
				// On any failure, both bounds become the project dates.
				start = mFile.ProjectHeader.StartDate;
				finish = mFile.ProjectHeader.FinishDate;
			}
			
			// A bound still at its reversed starting value means no item moved it, so it falls
			// back to the project date.
			if (start == mFile.ProjectHeader.FinishDate) start = mFile.ProjectHeader.StartDate;
			if (finish == mFile.ProjectHeader.StartDate) finish = mFile.ProjectHeader.FinishDate;
		}
		
		/// <summary>
		/// Counts pages across (X) and down (Y) at a zoom. A column or row that does not fit starts
		/// a new page, and every page down repeats the header.
		/// </summary>
		public Point PrintPagesOccupiedAtZoom(Size PageSize, int ZoomX, int ZoomY)
		{
			Point rv = new Point(0, 0);
			int dx;
			
			int totalColumnsWidth = 0;
			// There is always at least one page in each direction, even with no columns or rows.
			rv.X = 1;
			foreach (TColumn mColumn in TColumns)
			{
				dx = mColumn.Width * ZoomX / 100;
				// A column that overflows starts the next page and counts as that page's first
				// width. Wider-than-page columns still take one page each.
				if (totalColumnsWidth + dx <= PageSize.Width)
				{
					totalColumnsWidth += dx;
				}
				else
				{
					// Each new page starts with the overflowing column's width.
					rv.X += 1;
					totalColumnsWidth = dx;
				}
			}
			
			int dy;

			// Every page down begins with the zoomed header height.
			int totalRowsHeight = this.TColumns[0].Height * ZoomY / 100;
			rv.Y = 1;
			foreach (TRow mRow in this.TRows)
			{
				if (mRow.Visible)
				{
					dy = mRow.Height * ZoomY / 100;
					// Example: page height 500, header 34 and 20-pixel rows fit 23 rows (34 + 460
					// = 494); the 24th starts page 2.
					if (totalRowsHeight + dy <= PageSize.Height)
					{
						totalRowsHeight += dy;
					}
					else
					{
						rv.Y += 1;
						// A new page holds the header plus the row that did not fit.
						totalRowsHeight = this.TColumns[0].Height * ZoomY / 100 + dy;
					}
				}
			}
			
			return rv;
		}

		/// <summary>
		/// Applies changed date options: re-reads the date format, clears every cell's text, and
		/// repaints.
		/// </summary>
		public void ApplyOptions()
		{
			// A table date format of 255 takes the file's default date format.
			if (this.mTable.DateFormat == 255)
				this.DatePattern = mFile.OptionsViewDate.Default;
			else
				this.DatePattern = mTable.DateFormat;
			
			foreach (TRow row in this.TRows.GetList())
            {
                foreach (TCell cell in row.Cells)
                {
                    // All cells are cleared, including cells of hidden rows.
                    cell.Text = null;
                }
            }
            this.Invalidate(true);
		}

		/// <summary>
		/// Shows the outline down to a level. Closed rows with children above the level are
		/// expanded, and open rows at exactly the level are collapsed. Example: level 2 opens
		/// level-1 rows and closes level-2 rows.
		/// </summary>
		public void ShowLevel(int level)
		{
			for(int i=0; i<this.TRows.Count; i++)
			{
				// Rows are handled top to bottom. Expanding a parent first makes its children
				// visible before they are checked.
				if (!this.TRows[i].Expanded && TRows[i].SubRows.Count > 0 && TRows[i].Level < level)
				{
					this.RaiseBeforeExpand(i);
				}
				// Collapsing at the level hides everything below it.
				if (this.TRows[i].Expanded && TRows[i].Level == level)
				{
					this.RaiseBeforeCollapse(i);
				}
			}
		}

		/// <summary>
		/// Expands every closed row that has children, and every row whose sub-project is not
		/// loaded yet.
		/// </summary>
		public void ExpandAll()
		{
			for(int i=0; i<this.TRows.Count; i++)
			{
				// && binds tighter than ||, so sub-project rows are expanded whatever their
				// current state.
				if (!this.TRows[i].Expanded && TRows[i].SubRows.Count > 0 || TRows[i].MustLoadSubProject)
				{
					this.RaiseBeforeExpand(i);
				}
			}
		}
		
		/// <summary>
		/// Collapses every open row, working from the last row up to the first.
		/// </summary>
		public void CollapseAll()
		{
			// The children are collapsed before their parents.
			for(int i = this.TRows.Count - 1; i >= 0; i--)
			{
				if (this.TRows[i].Expanded)
				{
					this.RaiseBeforeCollapse(i);
				}
			}
		}
		
		/// <summary>
		/// Expands every selected row that has children or an unloaded sub-project. The selected
		/// cells are first widened to whole rows.
		/// </summary>
		public void ExpandSelected()
		{
			this.SelectRows(false); // To fill up the SelectedRows collection
			
			foreach (TRow mRow in this.SelectedRows)
			{
				if (!mRow.Expanded && mRow.SubRows.Count > 0 || mRow.MustLoadSubProject)
				{
					this.RaiseBeforeExpand(this.TRows.IndexOf(mRow));
				}
			}
		}

		/// <summary>
		/// Collapses the selection: the parent of each selected leaf row is added to the selection,
		/// then every open selected row is collapsed.
		/// </summary>
		public void CollapseSelected()
		{
			this.SelectRows(false); // To fill up the SelectedRows collection
			
			// collapse all selected rows and select its parents
			bool done;
            // Leaf rows already handled are remembered, so each one adds its parent only once.
            LinkedList<TRow> LLRows = new LinkedList<TRow>();
			
			// The loop starts over after each change, because SelectRow changes SelectedRows and
			// an ArrayList enumerator throws once its list has changed.
			do
			{
				done = false;
				
				foreach (TRow row in this.SelectedRows)
				{
					// Only leaves with an unselected parent are handled; rows with children are
					// collapsed directly below.
					if (row.SubRows.Count == 0 && row.Parent != null && !LLRows.Contains(row) && !SelectedRows.Contains(row.Parent))
					{
						LLRows.AddLast(row);
						// With KeyControl forced on, SelectRow adds the parent instead of
						// replacing the selection; repainting is left for later.
						this.KeyControl = true;
						this.SelectRow(row.Parent, false);
						this.KeyControl = false;
						done = true;
						break;
					}
				}
				
			} while (done);

			// Collapsing changes only visibility, not TRows indexes, so IndexOf stays valid inside
			// this loop.
			foreach (TRow mRow in this.SelectedRows)
			{
				if (mRow.Expanded)
				{
					this.RaiseBeforeCollapse(this.TRows.IndexOf(mRow));
				}
			}
		}
	
		/// <summary>
		/// Hiding is allowed only when the focused cell's column is selected and more than two
		/// columns exist.
		/// </summary>
		public bool HideState()
		{
			return (this.FocusedCell != null && this.FocusedCell.PColumn.Selected && this.TColumns.Count > 2);
		}

		/// <summary>
		/// Removes the focused cell's column from the grid: every row's cells, the column
		/// collection and the filler row. It then moves focus, shrinks the scroll range and
		/// refreshes the other pane of a split window.
		/// </summary>
		public void HideColumn()
		{
			
			// Fails when no cell has focus; the column menu enables this command only through
			// HideState.
			int col = TColumns.IndexOf(FocusedCell.PColumn);
			
			// If this is the UpperView, remove the AutoFilter button
			if ((object)Global.app.activeView == (object)Global.app.upperView && mFile.AutoFilterActive)
			{
				// In the upper view with auto filter on, the column's filter button is disposed
				// along with the column.
				this.TColumns[col].AutoFilterButton.Dispose();
			}
			
			// The cell at this index is removed from every row so cell indexes keep matching
			// column indexes.
			foreach (TRow mRow in TRows.GetList())
			{
				mRow.Cells.RemoveAt(col);
			}
			TColumns.RemoveAt(col);
			// The filler row loses the same cell, or Draw would paint it under the wrong header.
			TRowEmpty.Cells.RemoveAt(col);
			
            if (TColumns.Count > 1)
            {
                // Selection moves to the second cell of the column at index 1, when that column
                // has more than one cell.
                if (TColumns[1].Cells.Count > 1)
                {
                    this.SelectCell((TCell)TColumns[1].Cells[1]);
                }
                this.Invalidate();
            }
            // The scroll range shrinks by one, and the scroll position steps back one, but not
            // below Minimum.
            if (hScrollBar.Minimum < (hScrollBar.Maximum - 1))
            {
                this.hScrollBar.Value = Math.Max(hScrollBar.Minimum, hScrollBar.Value - 1);
                this.hScrollBar.Maximum = this.hScrollBar.Maximum - 1;
            }
            
            Invalidate();

            // The other pane of a split window reloads its table to show the change.
            if (Global.app.IsWindowSplit)
            {
                if (ScreenControlParent.IsLower)
                {
                    Global.app.upperView.RefreshTable();
                }
                else
                {
                    Global.app.lowerView.RefreshTable();
                }
            }
		}
		
		/// <summary>
		/// Brings the grid in line with its table. A different column count or a changed field type
		/// rebuilds everything through Init. Otherwise titles are re-read and the date options
		/// applied again.
		/// </summary>
		public void RefreshColumns()
		{
			bool regenerate = false;
			// A count mismatch always leads to a full rebuild.
			if (this.TColumns.Count != this.mTable.Columns.Count)
			{
				regenerate = true;
			}
			else
			{
				for(int i=0; i<this.TColumns.Count; i++)
				{
					// Titles are refreshed while the field types are compared, so columns checked
					// before a mismatch also get new titles.
					this.TColumns[i].SetTitle();
					if (this.TColumns[i].FieldType != ((Column)this.mTable.Columns[i]).FieldType)
					{
						regenerate = true;
						break;
					}
				}
			}
			// A rebuild also resets the selection and scroll position, as Init does.
			if (regenerate)
			{
				this.Init(this.mFile, this.mView, this.AllItems);
			}
			else
			{
				this.ApplyOptions();
			}
		}

		/// <summary>
		/// Walks up the parent chain to the nearest ScreenControl; null when there is none, for
		/// example before the grid has been placed in a screen.
		/// </summary>
		public ScreenControl ScreenControlParent
		{
			get
			{
				Control parent;
				// The loop body is empty; the for statement itself does the walk.
				for(parent = this.Parent; parent != null && !(parent is ScreenControl); parent = parent.Parent);
				if (!(parent is ScreenControl)) return null;
				return (ScreenControl)parent;
			}
		}
		
		
		
		/// <summary>
		/// Opens the column definition dialog in insert mode at the focused column, or at the first
		/// selected column when no cell has focus. On OK it builds the new grid column and its
		/// cells from the table and keeps the filler row, scroll range and other split pane in
		/// step.
		/// </summary>
		public void InsertColumn()
		{
			int col = -1;
			// The focused cell's column is preferred over the selected columns.
			if (this.FocusedCell != null)
			{
				col = TColumns.IndexOf(FocusedCell.PColumn);
			}
			else
			{
				int i = 0;
				foreach (TColumn TC in TColumns.GetList())
				{
					if (TC.Selected) 
					{
						col = i; break;
					}
					i = i + 1;
				}
			}
			// With no focused cell and no selected column there is nothing to insert at.
			if (col < 0 || col >= TColumns.Count) return;
			
			TColumn TCol = TColumns[col];
			Column c = (Column)mTable.Columns[col];
			// true opens the dialog in insert mode. After OK the code reads the new Column from
			// mTable.Columns at index col, and CheckColumnsToBeCorrect verifies the result at the
			// end.
			ColumnDefinition dialog = new ColumnDefinition(this.mTable, c, true);
			dialog.ShowDialog();

			if (dialog.DialogResult == DialogResult.OK)
			{
                // In the upper view, a new field gets an auto filter entry covering the entire
                // list, unless one already exists for that field.
                if (Global.app.activeView == Global.app.upperView)
				{
					Column c0 = mTable.Columns[col] as Column;
					if (Global.app.upperView.View.AutoFilter.Columns[c0.FieldType] == null)
					{
						ClassType ct = Global.app.upperView.View.ItemsType;

						int fieldid = c0.FieldType;
						
						ColumnAutoFilter cf = new ColumnAutoFilter(mFile, AutoFilterListItemGenericTag.GenericInformationTypes.EntireList,
							fieldid, ct, this.ScreenType);
						Global.app.upperView.View.AutoFilter.AddColumn(fieldid, cf);
					}
				}
				
                // The new grid column takes the table column now at col and is placed at the same
                // index.
                TColumn newTCol = new TColumn(this, (Column)mTable.Columns[col], false);
				TColumns.Insert(col, newTCol);
				
                // This local variable hides the field of the same name and only marks the first
                // row.
                bool useIdentation = true;

				// Each row gets a new cell at col, so row.Cells stays aligned with the columns.
				foreach(TRow row in TRows.GetList())
				{
                    TCell cell = new TCell(newTCol, row);
					row.Cells.Insert(col, cell);
					if (useIdentation)
					{
                        // For the first row only, any cells that the old column holds ahead of
                        // that row are copied into the new column with their Tag, so both columns'
                        // Cells lists line up.
                        foreach (TCell tcell in TCol.Cells)
                        {
                            if ((object)tcell.PRow == (object)cell.PRow) break;
                            newTCol.Cells.Add(new TCell(newTCol, tcell.PRow, tcell.Tag));
                        }
					}
					newTCol.Cells.Add(cell);
					// After the first row, no more leading cells are copied.
					useIdentation = false;
				}
				// The filler row also gets a cell at the new index.
				TRowEmpty.Cells.Insert(col, new TCell(newTCol, TRowEmpty));

				// One more column means one more scroll step.
				hScrollBar.Maximum = hScrollBar.Maximum + 1;
				
				Invalidate();

                if (Global.app.IsWindowSplit)
                {
                    if (ScreenControlParent.IsLower)
                    {
                        Global.app.upperView.RefreshTable();
                    }
                    else
                    {
                        Global.app.lowerView.RefreshTable();
                    }
                }
                
				// A mismatch between grid columns and table columns after the insert is reported
				// with a message.
				if (this.CheckColumnsToBeCorrect() > 0)
					MessageBox.Show("Columns not ok");
			}
		}
		
		/// <summary>
		/// Compares grid columns with table columns. Returns 1000 when the counts differ, the first
		/// index whose field type differs, or 0 when all match.
		/// </summary>
		public int CheckColumnsToBeCorrect()
		{
			if (this.TColumns.Count != this.mTable.Columns.Count)
			{
				return 1000;
			}
			else
			{
				for(int i=0; i<this.TColumns.Count; i++)
				{
					if (this.TColumns[i].FieldType != ((Column)this.mTable.Columns[i]).FieldType)
					{
						return i;
					}
				}
			}
			return 0; // no error was found
		}
		
		/// <summary>
		/// Returns the position of row _index among visible rows, counted from 0. Example:
		/// visibility [shown, hidden, shown] and index 2 give 1. A hidden row gets the position of
		/// the visible row before it.
		/// </summary>
		public int GetRowVisibleIndex(int _index)
		{
			int index = -1;
			// Indexes past the end are limited to the rows that exist.
			for (int i = 0; i <= _index && i < this.TRows.Count; i++)
			{
				if (this.TRows[i].Visible)
				{
					index++;
				}
			}
			return index;
		}

		/// <summary>
		/// Returns the TRows index reached once vi visible rows have been passed, or -1 when there
		/// are fewer rows. Example: [hidden, shown, shown] with vi 1 gives 2, and with vi 0 gives 0
		/// even though row 0 is hidden.
		/// </summary>
		public int GetIndexForVisibleIndex(int vi)
		{
			int index = 0;
			int visible_index = 0;
			foreach(TRow row in this.TRows)
			{
				// The check runs before the current row is counted, so the returned row is the one
				// right after the vi-th visible row.
				if (visible_index == vi)
				{
					return index;
				}
				if (row.Visible)
				{
					visible_index++;
				}
				index++;
			}
			return -1;
		}

		/// <summary>
		/// Writes the grid as text: a header line of column strings separated by the current
		/// culture's list separator, followed by each row's own text.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			if (TColumns.Count > 0)
			{
				sb.Append(TColumns[0].ToString());
				for(int col=1; col<TColumns.Count; col++)
				{
					// The list separator depends on the culture, for example a comma or a
					// semicolon.
					sb.Append(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator.ToString());
					sb.Append(TColumns[col].ToString());
				}
				sb.Append(Environment.NewLine);
			}
			for(int row=0; row<TRows.Count; row++)
			{
				sb.Append(TRows[row].ToString());
			}
			return sb.ToString();
		}

		/// <summary>
		/// Finds the index of the first column whose field type is 14 in task views or 1 in
		/// resource-usage views. The result is stored in IndexOfNameColumnValue as a side effect.
		/// </summary>
		public int IndexOfNameColumn
		{
			get
			{
				// With no view, the cache is left unchanged and -1 is returned.
				if (this.mView == null) return -1;

				int i = -1;
                foreach (TColumn column in TColumns)
                {
                    i = i + 1;
                    // Other item types match no column and reset the cache to -1.
                    if ((this.mView.ItemsType == ClassType.Task && column.FieldType == 14) ||
                        (this.mView.ItemsType == ClassType.ResourceUsage && column.FieldType == 1))
                    {
                        return this.IndexOfNameColumnValue = i;
                    }
                }
				return this.IndexOfNameColumnValue = -1;
			}
		}

		/// <summary>
		/// Opens a link by starting a process with the link text as its file name. Any failure
		/// shows the localized open-link warning instead.
		/// </summary>
		private void FollowLink(string mLink)
		{
			try
			{
				System.Diagnostics.Process p = new System.Diagnostics.Process();
				// The link is passed as it is.
				p.StartInfo.FileName = mLink; 
				p.Start();
			}
	   		catch
			{
				// Every exception leads to the same message; the error itself is not shown.
				System.Windows.Forms.MessageBox.Show(this, msgOpenLinkWarning, "Velvario Project Viewer", MessageBoxButtons.OK, MessageBoxIcon.None);
			}
			return;
		}
		
		/// <summary>
		/// Returns the next cell to the right in the same row, skipping zero-width columns, or null
		/// when there is none.
		/// </summary>
		private TCell NextCell(TCell mCell, bool ChangeRow)
		{
			TCell rv = null;
			
			int rowIndex = mCell.PRow.Cells.IndexOf(mCell);
			int index = rowIndex + 1;
			if (!ChangeRow) 
			{
				rowIndex = mCell.PRow.Cells.IndexOf(mCell);
				// Hidden (zero-width) columns are stepped over, so focus never lands on them.
				while(index < TColumns.Count && TColumns[index].Width==0)
				{
					index++;
				}
				// Past the last column the result is null, and the caller keeps focus where it
				// was.
				if (index < TColumns.Count && index != rowIndex)
				{
					rv = (TCell)mCell.PRow.Cells[index];
				}
				
			}
			
			
			return rv;
		}

		/// <summary>
		/// Returns the previous cell to the left, skipping zero-width columns. It stops at column
		/// 1, so the fixed column 0 is never returned.
		/// </summary>
		private TCell PreviousCell(TCell mCell, bool ChangeRow)
		{
			TCell rv = null;
			
			int rowIndex = mCell.PRow.Cells.IndexOf(mCell);
			int index = rowIndex - 1;
			
			if (!ChangeRow)
			{
				rowIndex = mCell.PRow.Cells.IndexOf(mCell);
				// The walk stops at index 1, so the fixed column is never entered.
				while(index > 0 && TColumns[index].Width==0)
				{
					index--;
				}
				
				// Index 0 gives null, which is how Home knows it has reached the first scrollable
				// column.
				if (index > 0 && index != rowIndex)
					rv = (TCell)mCell.PRow.Cells[index];
			}
			return rv;
		}

		/// <summary>
		/// Returns the cell in the same column of the next visible row, or null after the last one.
		/// </summary>
		private TCell NextRow(TCell mCell)
		{
			TCell rv = null;
			int index = this.TRows.IndexOf(mCell.PRow) + 1;
			int colIndex = mCell.PRow.Cells.IndexOf(mCell);
			// Hidden rows are skipped.
			while(index < TRows.Count && !TRows[index].Visible)
			{
				index++;
			}
			if (index < TRows.Count)
			{
				rv = (TCell)TRows[index].Cells[colIndex];
			}
			return rv;
		}

		/// <summary>
		/// Returns the cell in the same column of the previous visible row, or null before the
		/// first one.
		/// </summary>
		private TCell PreviousRow(TCell mCell)
		{
			TCell rv = null;
			int index = this.TRows.IndexOf(mCell.PRow) - 1;
			int colIndex = mCell.PRow.Cells.IndexOf(mCell);
			while (index >= 0 && !TRows[index].Visible)
			{
				index--;
			}
			if (index >= 0)
			{
				rv = (TCell)TRows[index].Cells[colIndex];
			}
			return rv;
		}

		/// <summary>
		/// Scrolls horizontally so the cell's column shows, then vertically so its row shows.
		/// </summary>
		private void EnsureVisible(TCell mCell)
		{
			this.EnsureVisible(mCell.PColumn);
			this.EnsureVisible(mCell.PRow);
		}

		/// <summary>
		/// Scrolls horizontally until the column is fully shown. Columns to the left become the
		/// first displayed; columns to the right are scrolled into view one step at a time.
		/// </summary>
		private void EnsureVisible(TColumn mColumn)
		{
			// Subtracting one turns the column index into the scroll value that makes it the first
			// displayed column.
			int index = TColumns.IndexOf(mColumn) - 1;
			// In case the column is to the left of the screen bounds
			if (index < this.hScrollBar.Value)
			{
				// Columns left of the view are brought in directly. For the fixed column this
				// assigns -1.
				this.hScrollBar.Value = index;
			}
			else if (index > hScrollBar.Value)
			{
				// The right edge of the column is its left edge (from GetColumnStart) plus its
				// width.
				int dx = GetColumnStart(index + 1) + mColumn.Width;
				while (dx > this.Width)
				{
					if (this.hScrollBar.Value >= index) break;
					this.hScrollBar.Value = this.hScrollBar.Value + 1;
					dx = GetColumnStart(index + 1) + mColumn.Width;
				}
			}
		}

		/// <summary>
		/// Scrolls vertically until the row shows. Rows above become the top row; rows below are
		/// scrolled in one raw row at a time. The final position is converted to a visible-row
		/// count and passed to the parent's ScrollVTo.
		/// </summary>
		private void EnsureVisible(TRow mRow)
		{
			int index = vScrollBar_Value;
			int index2 = TRows.IndexOf(mRow);
			// In case the row is above the screen bounds
			if (index2 < index)
			{
				// The row above the view becomes the first displayed row.
				vScrollBar_Value = index2;
				// Counts visible rows up to and including the target to get the position in
				// visible rows.
				int tmp = -1;
				for(int i = 0; i <= index2; i++){
					if (TRows[i].Visible) tmp++;
				}
				ScreenControlParent.ScrollVTo(tmp);
			}
			else if (index2 > index)
			{
				// The walk moves one raw row at a time until the row's bottom is at least 16
				// pixels above the control's bottom edge.
				int dy = GetRowStart(index2) + mRow.Height;
				// The loop also stops once the target is the first displayed row, so very tall
				// rows cannot loop forever.
				while (dy > this.Height - 16)
				{
					if (this.vScrollBar_Value >= index2) break;
					this.vScrollBar_Value++;
					dy = GetRowStart(index2) + mRow.Height;
				}
				if (index != vScrollBar_Value)
				{
					// The parent is told only when the first displayed row actually changed.
					int tmp = -1;
					for(int i = 0; i <= vScrollBar_Value; i++){
						if (TRows[i].Visible) tmp++;
					}
					ScreenControlParent.ScrollVTo(tmp);
				}
			}
		}
		
		/// <summary>
		/// Like EnsureVisible(TRow), but a row below the view becomes the first displayed row
		/// instead of just being brought into view; Page Down uses this. The grid's grandparent
		/// must be a ScreenControl.
		/// </summary>
		private void EnsureVisibleForPage(TRow mRow)
		{
			int index = vScrollBar_Value;
			int index2 = TRows.IndexOf(mRow);
			// In case the row is above the screen bounds
			if (index2 < index)
			{
				vScrollBar_Value = index2;
				int tmp = -1;
				for(int i = 0; i <= index2; i++){
					if (TRows[i].Visible) tmp++;
				}
				((ScreenControl)this.Parent.Parent).ScrollVTo(tmp);
			}
			else if (index2 > index)
			{
				int dy = GetRowStart(index2) + mRow.Height;
				// GetRowStart is never below the header height, so the test stays true and the
				// loop runs until the target row is at the top.
				while (dy > 0)
				{
					if (this.vScrollBar_Value >= index2) break;
					this.vScrollBar_Value++;
					dy = GetRowStart(index2) + mRow.Height;
				}
				if (index != vScrollBar_Value)
				{
					int tmp = -1;
					for(int i = 0; i <= vScrollBar_Value; i++){
						if (TRows[i].Visible) tmp++;
					}
					((ScreenControl)this.Parent.Parent).ScrollVTo(tmp);
				}
			}
		}

		/// <summary>
		/// The menu command hides the focused column.
		/// </summary>
		private void menuColumnHide_Click(object sender, System.EventArgs e)
		{
			this.HideColumn();
		}
		
		/// <summary>
		/// The hide item is enabled each time the column menu opens, based on the current focus and
		/// selection.
		/// </summary>
		private void contextMenuColumns_Popup(object sender, System.EventArgs e)
		{
			this.menuColumnHide.Enabled = this.HideState();
		}

		/// <summary>
		/// Passes a highlighted row to the parent screen; without a parent nothing happens.
		/// </summary>
		private void SetHighlight(int _NewHighlite)
		{
			ScreenControl sc = this.ScreenControlParent;
			if (sc != null) sc.HightlightRow = _NewHighlite;
		}
		
		/// <summary>
		/// Handles a highlight change from the parent screen. The event carries a y position, which
		/// is turned into a row index here.
		/// </summary>
		public void HighlightEventHandler(object sender, HighlightEventArgs e)
		{
			// y positions outside the rows give -1, which clears the highlight.
			int RowIndex = GetRowAt(e.HighlightedRow);
			if (RowIndex != Highlight )
				Highlight = RowIndex;

			// Paints the invalidated strips at once so the highlight follows the pointer smoothly.
			this.Update();
		}

		/// <summary>
		/// Opens the column definition dialog for the focused cell's column. On OK it replaces the
		/// column's filter button, registers an auto filter for the field, refreshes the title and,
		/// if the field changed, rebuilds that column's cell in every row.
		/// </summary>
		private void FormatColumn()
		{
			// Fails when no cell has focus; Alt+F3 and header double-clicks reach this directly.
			int col = TColumns.IndexOf(FocusedCell.PColumn);
			
			Column c = (Column)mTable.Columns[TColumns.IndexOf(FocusedCell.PColumn)];
			
			int FieldTypeBefore = c.FieldType;
			
			// false opens the dialog in edit mode for the existing table column.
			ColumnDefinition dialog = new ColumnDefinition(this.mTable, c, false);
			dialog.ShowDialog();
			if (dialog.DialogResult == DialogResult.OK)
			{
				TColumn TC = FocusedCell.PColumn;
				
				// With auto filter active, the button is given the new field type and then
				// disposed.
				if (Global.app.mFile.AutoFilterActive)
				{
					TC.AutoFilterButton.FieldType = TC.FieldType;
					FocusedCell.PColumn.AutoFilterButton.Dispose();
				}
				
				// The filter entry is always added to the upper view's auto filter, whichever pane
				// the grid is in.
				AutoFilter AF = Global.app.upperView.View.AutoFilter;
				ColumnAutoFilter COAF = new ColumnAutoFilter(mFile, AutoFilterListItemGenericTag.GenericInformationTypes.EntireList,
					TC.FieldType, mView.ItemsType, mView.ScreenType);
				AF.AddColumn(TC.FieldType, COAF);
				
				TC.SetTitle();
				// A different field needs new cells so each row shows the new field's value.
				if (FieldTypeBefore != c.FieldType)
				{
					foreach (TRow mRow in TRows.GetList())
					{
						mRow.Cells[col] = new TCell(TC, mRow);
					}
				}
				
				this.Invalidate();
			}
		}
		
		/// <summary>
		/// The menu command inserts a column at the focused or selected column.
		/// </summary>
		private void menuColumnInsert_Click(System.Object sender, System.EventArgs e)
		{
			this.InsertColumn();
		}

		/// <summary>
		/// Sorting is done by the grandparent, which must be a ScreenControl.
		/// </summary>
		private void menuColumnSort_Click(object sender, System.EventArgs e)
		{
			((ScreenControl)this.Parent.Parent).Sort();
		}

		/// <summary>
		/// Both table commands are handled by the application, which switches the active view's
		/// table.
		/// </summary>
		private void menuMoreTables_Click(System.Object sender, System.EventArgs e)
		{
			Global.app.menuViewTablesMore_Click(sender, e);
		}
		
		private void menuTablesTable_Click(System.Object sender, System.EventArgs e)
		{
			Global.app.menuViewTablesTable_Click(sender, e);
		}

		/// <summary>
		/// Repaints only the full-width strips of the old and new highlighted rows. Indexes outside
		/// TRows are ignored.
		/// </summary>
		protected void Invalidate(int OldHighlightedRow, int NewHighlightedRow)
		{
			int x;
			int y;
			int w;
			int h;
			// Row tops come from GetRowStart, so the strips match what Draw painted.
			if (OldHighlightedRow >= 0 && OldHighlightedRow < this.TRows.Count)
			{
				x = 0;
				y = this.GetRowStart(OldHighlightedRow);
				w = this.ClientRectangle.Width;
				h = TRows[OldHighlightedRow].Height;
				this.Invalidate(new Rectangle(x, y, w, h));
			}
			if (NewHighlightedRow >= 0 && NewHighlightedRow < this.TRows.Count)
			{
				x = 0;
				y = this.GetRowStart(NewHighlightedRow);
				w = this.ClientRectangle.Width;
				h = TRows[NewHighlightedRow].Height;
				this.Invalidate(new Rectangle(x, y, w, h));
			}
		}

		/// <summary>
		/// Rebuilds the tables menu each time it opens, from the active view's current state. The
		/// layout is the same as in Init.
		/// </summary>
		private void contextMenuTables_Popup(object sender, System.EventArgs e)
		{
			ArrayList TableNames = new ArrayList();
			// Resource tables are listed when the active view shows resource usage; otherwise task
			// tables are listed.
			bool isResource = Global.app.activeView.View.ItemsType == ClassType.ResourceUsage;
			this.contextMenuTables.MenuItems.Clear();
            foreach (Table table1 in this.mFile.Tables)
            {
                if (table1.ResourceFlag == isResource)
                {
                    if (table1.ShowInMenu)
                    {
                        TableNames.Add(table1.Name);
                    }
                }
            }
            TableNames.Sort();

            {
                foreach (String TheName in TableNames)
                {
                    MenuItem item = this.contextMenuTables.MenuItems.Add(TheName, new System.EventHandler(this.menuTablesTable_Click));
                    // The active view's current table gets the check mark.
                    if (Global.app.activeView.View.TableName == TheName)
                        item.Checked = true;
                    NiceMenuImage.SetMenuImage(item, null);
                }
                this.contextMenuTables.MenuItems.Add(this.menuTablesSeparator1);
                this.contextMenuTables.MenuItems.Add(this.menuMoreTables);
            }
		}

		/// <summary>
		/// Replaces the English menu texts with localized ones. With ByPass false this happens only
		/// when the application language is not "En".
		/// </summary>
		private void SetLanguage(bool ByPass)
		{
			// ByPass true forces the localized texts whatever the language.
			if (ByPass || (!ByPass && Global.Language != "En"))
			{

				this.menuMoreTables.Text = Global.lang.HPVDictionary[ "kTableMore" ].ToString() + "...";
				
				this.menuColumnInsert.Text = Global.lang.HPVDictionary[ "kFRMInsertColumn_InsertColumn" ].ToString() + "...";
				this.menuColumnHide.Text = Global.lang.HPVDictionary[ "kFRMInsertColumn_HideColumn" ].ToString();
				this.menuColumnSort.Text = Global.lang.HPVDictionary[ "kFRMSort_SortBy" ].ToString() + "...";

                this.menuCellsCopy.Text = Global.lang.HPVDictionary["kEdit_Copy"].ToString();
                this.menuCellsHyperlinkItem.Text = Global.lang.HPVDictionary["kHyperlink_Hyperlink"].ToString();
                this.menuCellsHyperlinkOpen.Text = Global.lang.HPVDictionary["kHyperlink_Open"].ToString();
                this.menuCellsHyperlinkOpenNew.Text = Global.lang.HPVDictionary["kHyperlink_OpenNew"].ToString();
                this.menuCellsHyperlinkCopy.Text = Global.lang.HPVDictionary["kHyperlink_Copy"].ToString();
                this.menuCellsHyperlinkAddToFavorites.Text = Global.lang.HPVDictionary["kHyperlink_AddToFavorites"].ToString();
			}
		}
		
		/// <summary>
		/// Because the class lists IDisposable again itself, calls through an IDisposable
		/// reference, such as a using block, run this method. It clears the selection lists and
		/// disposes rows, the filler row, every cell, the columns and the image list.
		/// </summary>
		void IDisposable.Dispose()
		{
			// Lists are only cleared, so objects that still refer to them see them empty.
			if (this.SelectedCells != null) this.SelectedCells.Clear();
			if (this.SelectedColumns != null) this.SelectedColumns.Clear();
			if (this.SelectedItems != null) this.SelectedItems.Clear();
			if (this.SelectedRows != null) this.SelectedRows.Clear();

            // Each collection is disposed only if Init ever created it.
            if (TRows != null) 
            {
                TRows.Dispose();
            }

            if (TRowEmpty != null) 
            {
                TRowEmpty.Dispose();
            }

            if (TColumns != null) 
            {
                foreach (TColumn col in TColumns)
                {
                    foreach (TCell cell in col.Cells)
                    {
                        cell.Dispose();
                    }
                }
                TColumns.Dispose();
            }

             if (imageListContext != null) imageListContext.Dispose();
		}

		/// <summary>
		/// On first load, the grid takes focus so key handling works at once, and repaints with its
		/// children.
		/// </summary>
		private void GridControl_Load(object sender, System.EventArgs e)
		{
			this.Focus();
			this.Invalidate(true);
		}

		/// <summary>
		/// Lets each cell of every visible row make its row taller to fit large fonts, then
		/// repaints the parent. Only works when the parent allows row resizing.
		/// </summary>
		public void EnlargeTheRowsToFitLargeFonts()
		{
			// Throws when the grid has no ScreenControl parent.
			if (this.ScreenControlParent.CanResizeRowsInGrid)
			{
				foreach (TRow mrow in this.TRows)
				{
					if (mrow.Visible)
					{
						foreach ( TCell mcell in mrow.Cells)
						{
							// false is passed to each cell; the parent is repainted once at the
							// end instead.
							mcell.EnlargeTheRowToFitLargeFonts(false);
						}
					}
				}
				
				this.ScreenControlParent.Invalidate(true);
			}
		}

		/// <summary>
		/// Announces a selection change. It records the focused task on the file and, for the upper
		/// pane of a split window, rebuilds SelectedResources or SelectedTasks and notifies the
		/// parent screen with SelectedItems.
		/// </summary>
		private void RaiseSelectionChanged()
		{
			// Without a focused cell nothing is announced, not even to the parent.
			if (FocusedCell == null) return;
			
            // The file always learns the focused task, even when no split window exists.
            if (FocusedCell.PRow.Tag is Task)
            {
                mFile.FocusedTask = (Task)FocusedCell.PRow.Tag;
            }
			
			// Without a split window the other notifications are not needed.
			if (!Global.app.IsWindowSplit) return;
				
			// The lower pane never announces; only the upper pane drives the split window.
			if (ScreenControlParent == Global.app.lowerView) return;
			
			// The parent screen's view type decides which extra list is rebuilt.
			switch (ScreenControlParent.View.ScreenType)
			{
				case ScreenTypes.RESOURCE_USAGE:
					this.SelectedResources.Clear();
					foreach (TCell mCell in SelectedCells)
					{
						// In resource usage, resource rows not created by a group style add the
						// cell's Tag.
						if (mCell.PRow.Tag is Resource && !((Resource)mCell.PRow.Tag).IsCreatedByAGroupStyle && !SelectedResources.Contains(mCell.Tag))
						{
							SelectedResources.Add(mCell.Tag);
						}
						// Task rows here are assignments, so their resource comes from Tag2.
						if (mCell.PRow.Tag is Task && !((Task)mCell.PRow.Tag).IsCreatedByAGroupStyle)
						{
							Resource Res = ((ResourceAssignment)mCell.PRow.Tag2).Resource;
							// An assignment without a resource counts as the application's
							// unassigned resource.
							if (Res == null) Res = Global.app.UnassignedRes;
							if (!SelectedResources.Contains(Res))
							{
								SelectedResources.Add(Res);
							}
						}
					}
					
					// The notification carries SelectedItems; SelectedResources stays on the grid
					// as a public field.
					ScreenControlParent.RaiseSelectionChanged(ScreenControlParent, SelectedItems);
					break;
				case ScreenTypes.NETWORK_DIAGRAM:
					// In the network diagram, task rows add their cell's Tag, and resource rows
					// add the task of their parent row.
					this.SelectedTasks.Clear();
					foreach (TCell mCell in SelectedCells)
					{
						if (mCell.PRow.Tag is Task && !((Task)mCell.PRow.Tag).IsCreatedByAGroupStyle && !SelectedTasks.Contains(mCell.Tag))
						{
							SelectedTasks.Add(mCell.Tag);
						}
						// Resource rows must have a parent row, whose Tag is the task.
						if (mCell.PRow.Tag is Resource && !SelectedTasks.Contains(mCell.PRow.Parent.Tag))
						{
							SelectedTasks.Add(mCell.PRow.Parent.Tag);
						}
					}
					
					// Here too the notification carries SelectedItems; SelectedTasks stays on the
					// grid.
					ScreenControlParent.RaiseSelectionChanged(ScreenControlParent, SelectedItems);
					break;
				case ScreenTypes.GANTT_CHART:
				case ScreenTypes.SPLIT:
				default:
					ScreenControlParent.RaiseSelectionChanged(ScreenControlParent, SelectedItems);
					break;
			}	
		}

		/// <summary>
		/// If the zoom changed, redraw the window to resize the header height
		/// </summary>
		internal void RedrawWindowToAccommodateTimescaleChanges()
		{
			// The header height must match the timescale because Draw and every hit test start
			// rows below TColumns.Height.
			TColumns.Height = mView.Timescale.Height;
			ScreenControlParent.Invalidate(true);
		}
	}
}
