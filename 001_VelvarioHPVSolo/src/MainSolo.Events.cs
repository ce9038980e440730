/*
 * Partial main-form code that keeps the menus and toolbars in step with the open project and the
 * focused view pane, and handles UI events. SetMenuToolbarView reads the capability flags of
 * activeView together with mppIsOpen and rebuilds the filter, group, sort and table lists from
 * mFile; the Reconstruct* methods and pane switching call it again after views, filters, groups or
 * tables change. Load progress from the file or a view goes through UpdateStatus into
 * m_LoadProgress, which statusBar_DrawItem paints as a bar. Other handlers open projects over ODBC
 * or by drag-and-drop, and save and restore the toolbar layout.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Web.Mail;
using TD.SandBar;
using Velvario.HPV7;
using Velvario.HPV7.Mpp;
using Velvario.Print;
using Velvario.HReports;
using Velvario.HPV_Solo.Utils;
using Velvario.HPV_Solo.Utils.Toolbar;
using Velvario.HPV_Solo.Screens;
using Velvario.HPV_Solo.Forms;
using Microsoft.Win32;

namespace Velvario.HPV_Solo
{
	public partial class MainSolo : System.Windows.Forms.Form
	{
		public static string cmdPath = string.Empty;

		#region Global Declarations

		public static Form StartForm = null;

		#region Set Menu-Toolbar State

		/// <summary>
		/// Recomputes the Enabled state of every view-dependent menu item and toolbar button, then
		/// rebuilds the filter, group, sort and table lists. Most flags are guarded by mppIsOpen,
		/// but activeView.IsLower and activeView.HasSort are read without that guard, so an active
		/// view must be set before this runs.
		/// </summary>
		private void SetMenuToolbarView()
		{
			menuProjectOutlineHideSub.Enabled = ( mppIsOpen && activeView.CanCollapse );
			toolBarCollapse.Enabled = ( mppIsOpen && activeView.CanCollapse );
			menuProjectOutlineShowSub.Enabled = ( mppIsOpen && activeView.CanExpand );
			toolBarExpand.Enabled = ( mppIsOpen && activeView.CanExpand );
			toolBarLevel.Enabled = ( mppIsOpen && activeView.CanExpand );
            menuProjectOutline.Enabled = (mppIsOpen && activeView.CanExpand);
            menuProjectOutline1.Enabled = (mppIsOpen && activeView.CanExpand);
			menuFormatTimescale.Enabled = ( mppIsOpen && activeView.HasTimescale && activeView.CanShowTimescaleDialog );
			menuFormatLayout.Enabled = ( mppIsOpen && activeView.HasLayout );
			menuFormatGridlines.Enabled = ( mppIsOpen && activeView.HasGridlines );
			
			// In the lower pane, zoom is offered only if the lower view zooms and the upper view
			// either cannot zoom or zooms without a timescale. For example, an upper view with a
			// zoomable timescale disables zoom for the lower pane.
			if ( activeView.IsLower )
			{
				if ( activeView.HasZoom && ( !upperView.HasZoom || ( upperView.HasZoom && !upperView.HasTimescale ) ) )
				{
					toolBarZoomIn.Enabled = ( mppIsOpen && activeView.CanZoomIn );
					toolBarZoomOut.Enabled = ( mppIsOpen && activeView.CanZoomOut );
                    menuViewZoom.Enabled = (mppIsOpen && activeView.HasZoom);
				}
				else
				{
					toolBarZoomIn.Enabled = false;
					toolBarZoomOut.Enabled = false;
                    menuViewZoom.Enabled = false;
				}
			}
			else
			{
				toolBarZoomIn.Enabled = ( mppIsOpen && activeView.CanZoomIn );
				toolBarZoomOut.Enabled = ( mppIsOpen && activeView.CanZoomOut );
                menuViewZoom.Enabled = (mppIsOpen && activeView.HasZoom);
			}

			menuInsertColumn.Enabled = ( mppIsOpen && activeView.CanInsert );
            menuEditFind.Enabled = (mppIsOpen && activeView.CanFind);
			toolBarFind.Enabled = menuEditFind.Enabled;
			menuEditGoTo.Enabled = ( mppIsOpen && activeView.CanGoTo );

			bool AllowPrint = ( mppIsOpen && activeView.CanPrint );
			menuFilePageSetup.Enabled = menuFilePrint.Enabled = menuFilePrintPreview.Enabled = AllowPrint;
			toolBarPageSetup.Enabled = toolBarPrint.Enabled = toolBarPrintPreview.Enabled = AllowPrint;

			menuEditSelectAll.Enabled = ( mppIsOpen && activeView.CanSelectAll );

            menuProjectFiltered.Enabled = (mppIsOpen && activeView.CanFilter && !activeView.IsLower);
			toolBarFilter.Enabled = menuProjectFiltered.Enabled;
			cboFilters.Enabled = menuProjectFiltered.Enabled;
            // The filter menu and the filter combo are cleared and refilled with the filters whose
            // item type matches the active view. The combo takes every such filter, and the menu
            // takes only those marked ShowInMenu.
            if (mppIsOpen && activeView.CanFilter && !activeView.IsLower)
            {
                ArrayList Sorted = new ArrayList();
                ArrayList TBSorted = new ArrayList();
                Filter NullFilter = null;
                menuProjectFiltered.Items.Clear();
                cboFilters.Items.Clear();
                foreach (Filter f in mFile.Filters)
                {
                    if (f.Type == activeView.View.ItemsType)
                    {
                        TBSorted.Add(f.Name);
                        if (f.ShowInMenu) Sorted.Add(f.Name);
                        // The else belongs to the inner if. Among filters with no rows, one with
                        // ID >= 0 always wins, and a later one replaces an earlier one. A
                        // negative-ID filter is kept only while nothing else has been chosen. For
                        // example, with IDs -1 and 3 both empty, filter 3 is kept in either order.
                        if (f.Rows.Count == 0) if (f.ID >= 0) NullFilter = f; else if (NullFilter == null) NullFilter = f;
                    }
                }
                //set TBSorted with NullFilter first
                TBSorted.Remove(NullFilter.Name);
                // Sorts the names alphabetically with the empty filter taken out, then puts it
                // back at the front. For example, {Zeta (empty), Late, Critical} becomes Zeta,
                // Critical, Late.
                TBSorted.Sort();
                TBSorted.Insert(0, NullFilter.Name);
                // The menu names are sorted as they are, and the More and AutoFilter items are
                // appended after them.
                Sorted.Sort();
                foreach (string T in Sorted) menuProjectFiltered.Items.Add(T, new EventHandler(menuProjectFilter_Filter));
                menuProjectFiltered.Items.Add(menuProjectFilteredMore);
                menuProjectFiltered.Items.Add(menuProjectAutoFilter);
                foreach (string T in TBSorted) cboFilters.Items.Add(T);
                // The flag is false only while the combo's selection is set from code to the
                // view's current filter.
                cboFilters_SelectedValueChanged_Allowed = false;
                cboFilters.ComboBox.SelectedItem = activeView.View.Filter.Name;
                cboFilters_SelectedValueChanged_Allowed = true;
            }
            menuProjectAutoFilter.Enabled = (mppIsOpen && activeView.CanAutoFilter && !activeView.IsLower);
            toolBarAutoFilter.Enabled = (mppIsOpen && activeView.CanAutoFilter && !activeView.IsLower);
            // AutoFilter is shown as checked only when the file has it active and the AutoFilter
            // button is enabled for this view.
            menuProjectAutoFilter.Checked = (mppIsOpen && mFile.AutoFilterActive && toolBarAutoFilter.Enabled);

            menuTracking.Enabled = (mppIsOpen && activeView.CanProgressLines);
            menuProgressLines.Enabled = (mppIsOpen && activeView.CanProgressLines);

            menuProjectGroup.Enabled = (mppIsOpen && activeView.CanGroup && !activeView.IsLower);
            comboBoxGroupBy.Enabled = menuProjectGroup.Enabled;
            // Builds the group lists the same way as the filters. Here the no-row group is moved
            // to the front of both the menu and the combo, and only the menu gets the More item
            // appended.
            if (mppIsOpen && activeView.CanGroup && !activeView.IsLower)
            {
                ArrayList Sorted = new ArrayList();
                ArrayList TBSorted = new ArrayList();
                Group HasNothing = null;
                menuProjectGroup.Items.Clear();
                comboBoxGroupBy.Items.Clear();
                foreach (Group g in mFile.Groups)
                {
                    if (g.Type == activeView.View.ItemsType)
                    {
                        TBSorted.Add(g.Name);
                        if (g.ShowInMenu) Sorted.Add(g.Name);
                        if (g.Rows.Count == 0) if (g.ID >= 0) HasNothing = g; else if (HasNothing == null) HasNothing = g;
                    }
                }
                //set TBSorted with HasNothing first
                TBSorted.Remove(HasNothing.Name);
                TBSorted.Sort();
                TBSorted.Insert(0, HasNothing.Name);
                //do the same thing for the menu
                Sorted.Remove(HasNothing.Name);
                Sorted.Sort();
                Sorted.Insert(0, HasNothing.Name);
                //transfer names to control
                foreach (string T in Sorted) menuProjectGroup.Items.Add(T, new EventHandler(menuProjectGroup_Group));
                menuProjectGroup.Items.Add(menuProjectGroupMore);
                foreach (string T in TBSorted) comboBoxGroupBy.Items.Add(T);
                comboBoxGroupBy_SelectedValueChanged_Allowed = false;
                comboBoxGroupBy.ComboBox.SelectedItem = activeView.View.Group.Name;
                comboBoxGroupBy_SelectedValueChanged_Allowed = true;
            }
			menuEditCopy.Enabled = mppIsOpen && activeView != null && activeView.CanCopy;
            menuProjectSort.Enabled = (mppIsOpen && activeView.HasSort);
            toolBarSort.Enabled = (mppIsOpen && activeView.HasSort);
            // The sort menu is emptied every time. It is refilled only when the view supports
            // sorting: task views get task sort keys, all other item types get resource keys, and
            // a separated Sort By item goes last.
            menuProjectSort.Items.Clear();
            if (activeView.HasSort && mppIsOpen)
            {
                if (activeView.View.ItemsType == ClassType.Task) //Tasks
                {
                    menuProjectSort.Items.Add(menuProjectSortTStart);
                    menuProjectSort.Items.Add(menuProjectSortTFinish);
                    menuProjectSort.Items.Add(menuProjectSortTPriority);
                    menuProjectSort.Items.Add(menuProjectSortTCost);
                    menuProjectSort.Items.Add(menuProjectSortTID);
                }
                else //Resources
                {
                    menuProjectSort.Items.Add(menuProjectSortRCost);
                    menuProjectSort.Items.Add(menuProjectSortRName);
                    menuProjectSort.Items.Add(menuProjectSortRID);
                }
                menuProjectSortSortBy.BeginGroup = true;
                menuProjectSort.Items.Add(menuProjectSortSortBy);
            }
			menuFileExport.Enabled = mppIsOpen && activeView != null && activeView.CanExport;

            menuViewTable.Enabled = (mppIsOpen && activeView.CanChangeTable);
            // Lists the tables whose ResourceFlag matches whether the view shows resources,
            // limited to those marked ShowInMenu, sorted by name. The menu caption is m_Table
            // followed by the current table name.
            if (mppIsOpen && activeView.CanChangeTable)
            {
                menuViewTable.Text = m_Table + activeView.View.TableName;
                ArrayList Sorted = new ArrayList();
                bool TableLook;
                if (activeView.View.ItemsType == ClassType.Resource) TableLook = true;
                else TableLook = false;
                menuViewTable.Items.Clear();
                foreach (Table T in mFile.Tables) if ((T.ResourceFlag == TableLook) && (T.ShowInMenu)) Sorted.Add(T.Name);
                Sorted.Sort();
                foreach (string S in Sorted)
                {
                    // Items.Add returns the new item's index, which is used to check the entry
                    // naming the view's current table.
                    int ListCounter = menuViewTable.Items.Add(S, new EventHandler(menuViewTablesTable_Click));
                    MenuButtonItem TempItem = menuViewTable.Items[ListCounter];
                    if (activeView.View.TableName == S) TempItem.Checked = true;
                }
                menuViewTable.Items.Add(menuViewTablesMore);
            }

            toolBarGoToTask.Enabled = (mppIsOpen && activeView != null && activeView.CanGoToTask);

            menuToolsOptions.Enabled = true;

            // The information and notes items are relabelled for tasks or resources from the
            // language table, and are disabled when no project is open.
            if (mppIsOpen && activeView != null)
            {
                if (activeView.View.ItemsType == ClassType.Task)
                {
                    menuProjectTaskInformation.Text = Lang.ValueForKey("kProject_TaskInfo");
                    menuProjectTaskNotes.Text = Lang.ValueForKey("kProject_TaskNotes");
                }
                else
                {
                    menuProjectTaskInformation.Text = Lang.ValueForKey("kProject_ResInfo");
                    menuProjectTaskNotes.Text = Lang.ValueForKey("kProject_ResNotes");
                }
                menuProjectTaskInformation.Enabled = activeView.CanViewTaskInformation;
                menuProjectTaskNotes.Enabled = activeView.CanViewTaskNotes;
            }
            else
            {
                menuProjectTaskInformation.Text = Lang.ValueForKey("kProject_TaskInfo");
                menuProjectTaskNotes.Text = Lang.ValueForKey("kProject_TaskNotes");
                menuProjectTaskInformation.Enabled = false;
                menuProjectTaskNotes.Enabled = false;
            }
        }
        private void Reconstruct()
        {

        }

        /// <summary>
        /// Rebuilds the upper and lower view maps so each is keyed by the view's current name, and
        /// drops controls whose view no longer exists in mFile.Views. When two entries hold views
        /// with the same name, the one filed under a key other than that name wins whatever the
        /// hashtable order. If the matching-key entry comes first it is replaced, and if it comes
        /// second it does not replace.
        /// </summary>
        public void ReconstructViews()
		{
			// The active view's name is captured before the maps are rebuilt, so the control can
			// be fetched again from the new map.
			string ActiveViewName = activeView.View.Name;
			ScreenControl AView;
			Hashtable AllViewsNamesSoFar = new Hashtable();
			foreach ( DictionaryEntry A in AllViews )
			{
				AView = (ScreenControl) A.Value;
				if ( mFile.Views.ContainsKey( AView.View.Name ) )
				{
					if ( !AllViewsNamesSoFar.ContainsKey( AView.View.Name ) )
					{
						AllViewsNamesSoFar.Add( AView.View.Name, AView );
					}
					else
					{
						if ( (string) A.Key != AView.View.Name ) AllViewsNamesSoFar[ AView.View.Name ] = AView;
					}
				}
			}
			AllViews = AllViewsNamesSoFar;

			AllViewsNamesSoFar = new Hashtable();
			foreach ( DictionaryEntry A in AllLowerViews )
			{
				AView = (ScreenControl) A.Value;
				if ( mFile.Views.ContainsKey( AView.View.Name ) )
				{
					if ( !AllViewsNamesSoFar.ContainsKey( AView.View.Name ) )
					{
						AllViewsNamesSoFar.Add( AView.View.Name, AView );
					}
					else
					{
						if ( (string) A.Key != AView.View.Name ) AllViewsNamesSoFar[ AView.View.Name ] = AView;
					}
				}
			}
			AllLowerViews = AllViewsNamesSoFar;

			activeView = (ScreenControl) AllViews[ ActiveViewName ];
			foreach ( ViewData VD in mFile.Views.Values )
			{
				// Only views flagged ScreenReconstruct are rebuilt.
				if ( VD.ScreenReconstruct ) ReconstructView( VD );
			}
			// General menu state and the shortcut list are refreshed before the view-specific
			// enables, which depend on the rebuilt activeView.
			SetMenuToolbarState( true );
			InitListViewShortcuts();
			SetMenuToolbarView();
			labelCaption.Text = ActiveViewName;
		}

		/// <summary>
		/// Filter lists are rebuilt inside SetMenuToolbarView, so a full refresh covers filter
		/// changes; the same holds for groups below.
		/// </summary>
		public void ReconstructFilters()
		{
			SetMenuToolbarView();
		}

		public void ReconstructGroups()
		{
			SetMenuToolbarView();
		}

		/// <summary>
		/// Copies the current table's name into TableName first, so a renamed table is matched when
		/// the menu is rebuilt and checked.
		/// </summary>
		public void ReconstructTables()
		{
			activeView.View.TableName = activeView.View.Table.Name;

            ArrayList Sorted = new ArrayList();
			bool TableLook;
			if ( activeView.View.ItemsType == ClassType.Resource ) TableLook = true;
            else TableLook = false;

			menuViewTable.Items.Clear();
			foreach ( Table T in mFile.Tables ) if ( ( T.ResourceFlag == TableLook ) && ( T.ShowInMenu ) ) Sorted.Add( T.Name );
            Sorted.Sort();

			MenuButtonItem TempItem;
			int ListCounter = 0;
			foreach ( string S in Sorted )
			{
				ListCounter = menuViewTable.Items.Add( S, new EventHandler( menuViewTablesTable_Click ) );
				if ( activeView.View.TableName == S )
				{
					TempItem = menuViewTable.Items[ ListCounter ];
					TempItem.Checked = true;
				}
			}
			menuViewTable.Items.Add( menuViewTablesMore );

			// Sets Checked again for every item, including the More item, by exact text comparison
			// with the current table name.
			foreach ( MenuButtonItem T in menuViewTable.Items )
			{
				T.Checked = ( activeView.View.TableName == T.Text );
			}

			menuViewTable.Text = m_Table + activeView.View.TableName;
		}

		public void ReconstructCalendars()
		{

		}

		#endregion

		#region FileOpen Events

		private void mFile_LoadProgressChanged( int _NewValue )
		{
			UpdateStatus( _NewValue );
		}

		public void UpdateStatus( int _NewValue )
		{
			UpdateStatus( _NewValue, "", Global.lang.HPVDictionary[ "kStatus_File_Loaded" ].ToString() );
		}

		/// <summary>
		/// A value of 100 means loading is finished: m_LoadProgress is reset to 0 so no bar is
		/// drawn, and the final message is shown. Any other value is stored as the bar position
		/// along with the current message.
		/// </summary>
		public void UpdateStatus( int _NewValue, string _CurrentMessage, string _FinalMessage )
		{
			if ( _NewValue == 100 )
			{
				m_LoadProgress = 0;
				sbpInfo.Text = _FinalMessage;
			}
			else
			{
				m_LoadProgress = _NewValue;
				sbpInfo.Text = _CurrentMessage;
			}
			statusBar.Invalidate();
			// Pumps pending messages so the status bar repaints while a long load runs on the UI
			// thread.
			Application.DoEvents();
		}

		/// <summary>
		/// Owner-draws the progress panel only while m_LoadProgress is above 0. The filled width is
		/// proportional: a 200-pixel panel at 30 % fills 60 pixels. The percentage text is centred
		/// horizontally at a fixed y of 5.
		/// </summary>
		private void statusBar_DrawItem( System.Object sender, StatusBarDrawItemEventArgs sbdevent )
		{
			Graphics g = sbdevent.Graphics;
			Rectangle r = sbdevent.Bounds;

			if ( m_LoadProgress > 0 )
			{
				Color MenuColor = XPTheme.SystemColors_ControlDark;
				MenuColor = XPTheme.LighterColor( MenuColor, 15.0f / 100.0f );
				Brush LoadBrush = new SolidBrush( MenuColor );
				Rectangle LoadRectangle = new Rectangle( r.X, r.Y, r.Width * m_LoadProgress / 100, r.Height );
				g.FillRectangle( LoadBrush, LoadRectangle );
				Font F = new Font( "Arial", 8.25F, System.Drawing.FontStyle.Bold );
				string PText = m_LoadProgress.ToString() + " %";
				int PWidth = (int) g.MeasureString( PText, F ).Width;
				int PX = ( r.Width - PWidth ) / 2 + r.X;
				int PY = 5;
				// Above 50 % the fill reaches past the centre where the text sits, so the text
				// switches to white.
				if ( m_LoadProgress > 50 )
				{
					g.DrawString( PText, F, Brushes.White, PX, PY );
				}
				else
				{
					g.DrawString( PText, F, Brushes.Black, PX, PY );
				}
			}
		}

		#endregion

		#region Pane State Changes

		/// <summary>
		/// Runs when one of the two split panes is entered. It makes that pane's view the active
		/// view, highlights its focus strip, points mFile.ActiveViewData at it, and selects the
		/// matching entry in the shortcut list.
		/// </summary>
		private void OnPanelEnter( object sender, EventArgs e )
		{
			bool SwitchPanes = false;
			if ( mppIsOpen )
			{
				// Computed before activeView is reassigned: it is true only when focus moves to
				// the other pane, not when the same pane is entered again.
				if ( ( activeView == lowerView && sender == viewContainer.Panel1 ) || ( activeView == upperView && sender == viewContainer.Panel2 ) )
				{
					SwitchPanes = true;
				}
				if ( sender == viewContainer.Panel1 )
				{
					activeView = upperView;
					focusPanel1.BackColor = XPTheme.SystemColors_ControlDark;
					focusPanel2.BackColor = SystemColors.InactiveCaptionText;
					CanShowTimescaleDialog = true;
				}
				if ( sender == viewContainer.Panel2 )
				{
					activeView = lowerView;
					focusPanel2.BackColor = XPTheme.SystemColors_ControlDark;
					focusPanel1.BackColor = SystemColors.InactiveCaptionText;
					// The timescale dialog is allowed from the lower pane only when the upper view
					// has no splitter.
					CanShowTimescaleDialog = !upperView.HasSplitter;
				}
				mFile.ActiveViewData = activeView.View;

				for ( int T = 0; T < listViewShortcuts.Items.Count; T++ )
				{
					if ( listViewShortcuts.Items[ T ].Text == activeView.View.Name )
					{
						listViewShortcuts.Items[ T ].Selected = true;
					}
				}
				listViewShortcuts.Invalidate();
				labelCaption.Text = activeView.View.Name;

				// The full menu rebuild runs only on a real pane switch. The view menu is
				// recreated on every entry.
				if ( SwitchPanes ) SetMenuToolbarView();
                menuView_Popup(null, null); // Recreate the Go To View Menu
				activeView.Focus();
			}
		}

		private void activeView_LoadProgressChanged( int _NewValue )
		{
			// The view's name replaces the $VIEW$ placeholder in the progress message, and the
			// final message is empty.
			UpdateStatus( _NewValue, Global.lang.HPVDictionary[ "kStatus_View_Loaded" ].ToString().Replace( "$VIEW$", activeView.View.Name ), "" );
		}

		#endregion

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
		}

		#region ListViewShortcuts Custom Renderer

		/// <summary>
		/// After zooming in, zooming out is always possible again, so only the zoom-in state is
		/// asked from the view; the zoom-out handler mirrors this.
		/// </summary>
		private void toolBarZoomIn_Activate( object sender, EventArgs e )
		{
			activeView.ZoomIn();
			toolBarZoomIn.Enabled = activeView.CanZoomIn;
			toolBarZoomOut.Enabled = true;
		}

		private void toolBarZoomOut_Activate( object sender, EventArgs e )
		{
			activeView.ZoomOut();
			toolBarZoomIn.Enabled = true;
			toolBarZoomOut.Enabled = activeView.CanZoomOut;
		}

		private void toolBarGoToTask_Activate( object sender, EventArgs e )
		{
			activeView.GoToTask();
		}

		private void toolBarExpand_Activate( object sender, EventArgs e )
		{
			activeView.ExpandSelected();
		}

		private void toolBarCollapse_Activate( object sender, EventArgs e )
		{
			activeView.CollapseSelected();
		}

		#endregion
		#region ListViewShortcuts

		/// <summary>
		/// The Tag marks the More Views entry, which opens the views dialog; every other entry
		/// switches to the view by name.
		/// </summary>
		private void listViewShortcuts_ItemNameSelected( string Name, object Tag )
		{
			if ( Tag != menuViewMoreViews )
			{
				SwitchToView( Name );
			}
			else
			{
				menuViewMoreViews_Click( menuViewMoreViews, EventArgs.Empty );
			}
		}
		
		#endregion

		#region EventHandlers to set menu items

		/// <summary>
		/// Returns the zero-based position of the first item whose text matches exactly, or -1 if
		/// none does. Each item is cast to MenuButtonItem by the foreach.
		/// </summary>
		public static int IndexOfTextIn_MenuItemBase_Items( MenuItemBase item, string str )
		{
			int j = 0;
			foreach ( MenuButtonItem i in item.Items )
			{
				if ( i.Text == str ) return j;
				j++;
			}
			return -1;
		}

		/// <summary>
		/// These BeforePopup handlers forward to the matching Popup handlers so the menu state is
		/// refreshed just before the menu opens.
		/// </summary>
		private void menuEdit_BeforePopup( object sender, MenuPopupEventArgs e )
		{
			menuEdit_Popup( menuEdit, EventArgs.Empty );
		}

		private void menuProjectFiltered_BeforePopup( object sender, MenuPopupEventArgs e )
		{
			menuProjectFiltered_Popup( null, EventArgs.Empty );
		}

		private void menuProject_BeforePopup( object sender, MenuPopupEventArgs e )
		{
			menuProject_Popup( null, EventArgs.Empty );
		}

		#endregion

		#region Custom Splash Message Events

		/// <summary>
		/// On a right click, shows the toolbar context menu at the cursor, converted to form
		/// coordinates; the caption label does the same.
		/// </summary>
		private void statusBar_MouseUp( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Right )
			{
				this.contextMenuToolbars.Show( this, PointToClient( Control.MousePosition ) );
			}
		}

		private void labelCaption_MouseUp( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Right )
			{
				this.contextMenuToolbars.Show( this, PointToClient( Control.MousePosition ) );
			}
		}

		#endregion
		#region Toolbar Events

		/// <summary>
		/// Creates a tooltip for the control that raised the event, using its Tag string as the
		/// text.
		/// </summary>
		private void ComboBox_ToolTip( object sender, EventArgs e )
		{
			System.Windows.Forms.ToolTip T = new System.Windows.Forms.ToolTip();
			T.SetToolTip( (Control) sender, (string) ((Control) sender).Tag );
		}
		
		#endregion

		#region ODBC

		/// <summary>
		/// Opens a project from an ODBC source. The user picks a data source, and the connection is
		/// opened once as a test. Then the user picks a project, which is loaded into a new MPPFile
		/// and passed to FileOpen. Any exception along the way ends in one localized warning.
		/// </summary>
		private void menuFileOpenODBC_Activate( object sender, EventArgs e )
		{
			bool Cancel;
			string ConnectionString;
			Velvario.HPV_Solo.Forms.ODBCDataSource dlg;
			OdbcConnection cn;
            Velvario.HPV_Solo.Forms.ODBC dlg2;
            Velvario.HPV_Solo.Forms.ODBCChooseProject dlg3;
			MPPFile mFileNew;
			string errmsg;

			try
			{
				Cancel = false;
				ConnectionString = "";
				dlg = new Velvario.HPV_Solo.Forms.ODBCDataSource();
				if ( dlg.ShowDialog() == DialogResult.OK )
				{
					ConnectionString = dlg.ConnectionString;
					if ( ConnectionString != "" )
					{
						cn = null;
						try
						{
							cn = new System.Data.Odbc.OdbcConnection( ConnectionString );
							cn.Open();
						}
						catch ( OdbcException oe )
						{
							if ( oe.Errors.Count > 0 )
							{
								int SQLState = Convert.ToInt32( oe.Errors[ 0 ].SQLState );
								// For these two states the user is asked for credentials, and that
								// dialog's connection string replaces the first one. An empty
								// string or a cancel stops the open.
								if ( SQLState == 28000 || SQLState == 42000 ) // SQLState is LoginFailed
								{
									dlg2 = new Velvario.HPV_Solo.Forms.ODBC( dlg.ConnectionDSN, dlg.ConnectionType );
									if ( dlg2.ShowDialog() == DialogResult.OK )
									{
										ConnectionString = dlg2.ConnectionString;
										if ( ConnectionString == "" ) Cancel = true;
									}
									else
									{
										Cancel = true;
									}
									dlg2.Dispose();
								}
								else
								{
									// Other ODBC errors are rethrown with the first error's
									// message and end in the outer catch.
									throw new Exception( "Test Connection: " + oe.Errors[ 0 ].Message );
								}
							}
							else
							{
								throw new Exception( "Test Connection: " + oe.Message );
							}
						}
						finally
						{
							// The connection is used only as a test, so it is closed and released
							// here if it opened.
							if ( cn.State == ConnectionState.Open )
							{
								cn.Close();
								cn.Dispose();
								cn = null;
							}
						}
					}
					else
					{
						Cancel = true;
					}
				}
				else
				{
					Cancel = true;
				}
				dlg.Dispose();

				if ( !Cancel )
				{
					dlg3 = new Velvario.HPV_Solo.Forms.ODBCChooseProject( ConnectionString, Velvario.HPV_Solo.Forms.ODBCChooseProject.OpenProjectTypeEnum.ODBCProject, null, null, Velvario.HPV_Solo.Forms.ODBCChooseProject.AuthTypeEnum.NTAuth );
					// A project ID of 0 or less is treated like a cancel.
					if ( dlg3.ShowDialog() == DialogResult.OK && dlg3.ProjectID > 0 )
					{
						mFileNew = new MPPFile( "", 0, Lang );
                        // The date display option is copied from the application before LoadODBC
                        // runs, and the project name is set afterwards as the file name.
                        mFileNew.OptionsViewDate = Global.app.OptionsViewDate;
						mFileNew.LoadODBC( ConnectionString, dlg3.ProjectID );
						mFileNew.mFileName = dlg3.ProjectName;
						FileOpen( mFileNew, "" );
					}
					dlg3.Dispose();
				}
			}
			catch ( Exception )
			{
				errmsg = Lang.ValueForKey( "kODBC_Error" );
				MessageBox.Show( errmsg, "HPV Solo", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
		}
		
		#endregion

		#region Context Menu Controls Stuff
		
		/// <summary>
		/// On a right click, shows the views context menu at the cursor's screen position.
		/// </summary>
		private void listViewShortcuts_MouseUp( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Right )
				this.contextMenuViews.ShowIndependent( Control.MousePosition );
		}

		#endregion

        /// <summary>
        /// Orders objects by their position in the list given to the constructor. With list [A, B,
        /// C], Compare(C, A) = 2 - 0 = 2, so C sorts after A. Objects not in the list get index -1
        /// and sort before all listed ones.
        /// </summary>
        public class LowerViewComparer : IComparer
        {
            private ArrayList list;
            public LowerViewComparer(ArrayList list)
            {
                this.list = list;
            }
            #region IComparer Members

            public int Compare(object x, object y)
            {
                return (list.IndexOf(x) - list.IndexOf(y));
            }

            #endregion
        }

		#endregion

		#region Drag'n'Drop
        /// <summary>
        /// Only the first dropped file is opened, and any failure is shown as a plain message box.
        /// </summary>
        private void MainSolo_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                try
                {
                    FileOpen(filenames[0], "");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        /// <summary>
        /// Copy is offered only for file drops; any other data gets no drop effect, so DragDrop
        /// only receives file lists.
        /// </summary>
        private void MainSolo_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }
        private void MainSolo_DragLeave(object sender, EventArgs e)
        {
        }
        private void MainSolo_DragOver(object sender, DragEventArgs e)
        {
        }
		#endregion
        private void MainSolo_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Save ToolBarLayout
            ToolBarCustomizationManager.Save();
        }

        /// <summary>
        /// The toolbar manager is created with the standard bar, the formatting bar, the menu bar
        /// and the settings path, and must exist before Load is called.
        /// </summary>
        private void MainSolo_Load(object sender, EventArgs e)
        {
            // Set toolbar renderer
            sandBarManager1.Renderer = new Office2003Renderer();

            // Restore ToolBarLayout
            this.ToolBarCustomizationManager = ToolBarCustomizationManager.Instance(
                    this.toolBarStandard,
                    this.toolBarFormatting,
                    this.menuBar1,
                    Global.mSettingsPath
                    );
            // Applies the saved layout to the bars passed in; FormClosed saves it again through
            // the same manager.
            this.ToolBarCustomizationManager.Load();
            // The View > Toolbars and context menu checks follow the restored bars.
            menuViewToolbarsStandard.Checked = menuContextStandard.Checked = toolBarStandard.Visible;
            menuViewToolbarsFormatting.Checked = menuContextFormatting.Checked = toolBarFormatting.Visible;
        }
    }
}
