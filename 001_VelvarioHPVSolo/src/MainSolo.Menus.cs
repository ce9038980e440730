using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Text;
using System.Xml;
using System.Globalization;
using System.Xml.Serialization;
using Velvario.HPV_Solo.Utils;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.License;
using Velvario.HPV_Solo.Screens;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Velvario.HPV_Solo.Screens.Calendar;
using Velvario.HPV_Solo.Screens.Resource_Sheet;
using Velvario.HPV_Solo.Screens.Task_Sheet;
using Velvario.HPV_Solo.Screens.Resource_Usage;
using Velvario.HPV_Solo.Screens.Task_Usage;
using Velvario.HReports;
using TD.SandBar;
using HPV7=Velvario.HPV7;


namespace Velvario.HPV_Solo 
{
#region Menu Functions

public partial class MainSolo : System.Windows.Forms.Form
	{
		
		private void InitMenus()
		{
		}

#region File Menu
	/// <summary>
	/// Place recently opened file names in File menu
	/// </summary>
	public void ConstructRecent()
	{
		try
		{ 
			// The menu handler is built inline on each item below, so this local is not what gets
			// attached.
			EventHandler recents = new System.EventHandler(recentFile_Clicked);
			// Add all recent items to menu.
			int fxPos = ((ToolbarItemBaseCollection)this.menuFile.Items).IndexOf(this.menuFileExport);
			// Items after the Export entry are regenerated on every call, so anything placed after
			// Export in the designer is removed here; Exit is added back at the end afterwards.
			int pos = fxPos + 1;
			while (pos < this.menuFile.Items.Count) 
			{
				this.menuFile.Items.RemoveAt(pos);
			}   
			int dpos = this.menuFile.Items.Count;
			// Only the first character of the application path is compared, so the check works on
			// the drive letter alone and is case sensitive.
			string cDrive = Global.GetAppPath().Substring(0, 1);
			string sPath = "";
			// Entries are numbered from 1 so the "&1", "&2" prefixes give keyboard accelerators,
			// and only the first entry begins a new group, so one separator sits above the recent
			// list.
			for (pos = 1; pos <= this.recFiles.items.Count; pos++)
			{
				string fPath = this.recFiles.items[pos - 1].ToString();
				// Paths on the same drive letter as the application lose their first two
				// characters, so "C:\Plans\a.mpp" is shown as "\Plans\a.mpp" when the program also
				// runs from drive C.
				if (fPath.Substring(0, 1).CompareTo(cDrive) == 0 && fPath.Substring(1, 1) == ":")
				{
					fPath = fPath.Substring(2);
				}
				// Paths over 64 characters are shortened to the text up to and including the first
				// backslash, then "...", then the tail. The tail length is 64 - jPos - 3, so the
				// result is exactly 64 characters; with jPos = 1, a 100-character path keeps 1 + 3
				// + 60 characters.
				if (fPath.Length > 64)
				{
					int jPos = fPath.IndexOf("\\") + 1;
					// IndexOf returns -1 when there is no backslash, which makes jPos 0, so this
					// test is always true; with no backslash the prefix is empty and the path
					// becomes "..." plus its last 61 characters.
					if (jPos >= 0)
					{
						fPath = fPath.Substring(0, jPos) + "..." + fPath.Substring(fPath.Length - (64 - jPos - 3));
					}
				}
				MenuButtonItem item = new MenuButtonItem("&" + pos.ToString() + " " + fPath, new System.EventHandler(this.recentFile_Clicked));
				item.BeginGroup = pos == 1;
				this.menuFile.Items.Add(item);
			}
			// Exit menu item goes at the end of the list.
			this.menuFile.Items.Add(this.menuFileExit);
		}
		catch(Exception err)
		{
			ErrorHandler.ShowError(this.Name, "ConstructRecent", err);
		}
	}
		/// <summary>
		/// Open the recently used file whose File menu item was clicked.
		/// </summary>
		private void recentFile_Clicked(System.Object sender, System.EventArgs e)
		{
			try
			{
				// Load file on MenuButtonItem click
				int pos = (menuFile.Items as ToolbarItemBaseCollection).IndexOf(sender as MenuButtonItem) - (1 + (menuFile.Items as ToolbarItemBaseCollection).IndexOf(menuFileExport));
				FileOpen(this.recFiles.items[pos].ToString(), null);
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "recentFile_Clicked", err);
			}
		}
		/// <summary>
		/// Open on File menu clicked.
		/// </summary>
		/// <param name="sender">Standard parameter.</param>
		/// <param name="e">Standard parameter.</param>
		private void menuFileOpen_Click(object sender, System.EventArgs e)
		{
			fileOpen_Click(sender, e);
		}

		/// <summary>
		/// Activate event handler for the file project menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <remarks>We need this code to verify that users are truly authenticated before trying to show the project open
		/// dialog. An enterprise token that expires but does not close down the application will cause the standard project
		/// open ui to throw errors. This prevents that from being possible.</remarks>
		private void menuFileOpenProject_Activate(object sender, System.EventArgs e)
		{
			// Logon is attempted only when the check reports it is needed. The project list is
			// then opened only if the collaboration settings report an authenticated session, so a
			// failed or cancelled logon leaves the menu doing nothing.
			CentralCheck cc = new CentralCheck();
			if( cc.LogonNeeded )
			{
				cc.Logon();
			}
			if( Global.app.AppSettings.CollaborateMPP.Authenticated )
			{
				this.centralOpen_Click(sender, e);
			}
		}

		private void centralOpen_Click(object sender, System.EventArgs e)
		{
			OpenCentral dlg = new OpenCentral();
			DialogResult res =  dlg.ShowDialog();
			// Yes from the central dialog means the user chose to browse local files instead, so
			// the normal Open dialog is shown. OK means a server project was picked, and any other
			// result just closes the dialog.
			if(res == DialogResult.Yes)
			{
				// Open file.
				this.fileOpen_Click(sender, e);
			}
			else if(res == DialogResult.OK)
			{
				// First, process pending events and show the wait cursor
				System.Windows.Forms.Application.DoEvents();
				this.Cursor = Cursors.WaitCursor;
				// Build a minimal MPPFile...
				HPV7.Mpp.MPPFile file = new HPV7.Mpp.MPPFile("",0,Lang);
				file.OptionsViewDate = Global.app.OptionsViewDate;
				// Add event handler for status
				file.LoadProgressChanged += new HPV7.Mpp.MPPFile.LoadProgressChangedDelegate(mFile_LoadProgressChanged);
				// Instruct the file to open from the central database.
				file.LoadMSPCentral(AppSettings.CollaborateMPP, dlg.ProjectID);
				file.mFileName = dlg.ProjectName;
				// Open it!
				this.FileOpen(file, "");
			}
			dlg.Dispose();
		}

        /// <summary>
        /// Shows the Open dialog and opens the chosen project file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void fileOpen_Click(object sender, System.EventArgs e)
		{
            OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = Velvario.HPV7.Mpp.MPPUtility.RemoveAmp(this.Lang.ValueForKey("kFile_Open"));
			dlg.Filter = "All Files (*.*)|*.*|Project Files (*.mp*)|*.mp*|Projects (*.mpp)|*.mpp|Templates (*.mpt)|*.mpt";
			// FilterIndex is 1-based, so 2 selects "Project Files (*.mp*)" and not "All Files".
			dlg.FilterIndex = 2;
			dlg.FileName = "";
			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
			System.Windows.Forms.Application.DoEvents();
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				FileOpen(dlg.FileName, null);
			}
			dlg.Dispose();
		}

	/// <summary>
	/// Close on File menu clicked.
	/// </summary>
	public void menuFileClose_Click(System.Object sender, System.EventArgs e)
	{
		if(mFile != null)
		{
			System.Windows.Forms.Application.DoEvents();
			// The status values 10, 30, 60 and 100 only drive the progress display in
			// UpdateStatus. The views are destroyed first, and the split is then removed while
			// mppIsOpen is still true, because menuSplit_Activate returns early once mppIsOpen is
			// false.
			UpdateStatus(10, (string)Global.lang.HPVDictionary["kStatus_View_Close"], "");
			this.Cursor = Cursors.WaitCursor;
			DestroyViews();
			UpdateStatus(30, (string)Global.lang.HPVDictionary["kStatus_View_New"], "");
			if(IsWindowSplit)
				menuSplit_Activate(null, null);
			mppIsOpen = false;
			// Create default Gantt Chart, but don't do anything with it yet...
			upperView = activeView = new SGanttChart();
			// We always start with a Gantt Chart (after blanking the Gantt Chart),
			// so we put up an empty one until a file is opened.
			activeView.Dock = DockStyle.Fill;
			upperViewPanel.Controls.Clear();
			upperViewPanel.Controls.Add(activeView);
			activeView.Parent = upperViewPanel;
			activeView.Focus();
			activeView.ActionsAfterActivated();
			UpdateStatus(60, (string)Global.lang.HPVDictionary["kStatus_File_Close"], "");
			// Dispose of reports, these will be recreated for new file.
			if(m_Reports != null)
			{
				m_Reports.Dispose();
				m_Reports = null;
			}
			UnassignedRes = null;
			// This repeats the outer null test on purpose: the earlier steps run while mFile is
			// still set, and this is where the source stream is closed before the file is
			// disposed.
			if( mFile != null )
			{
				if(mFile.SourceStream != null)
					mFile.SourceStream.Close();
				mFile.Dispose();
				mFile = null;
			}
			// Clear Title
			this.labelCaption.Text = Lang.ValueForKey("kView_Gantt_Chart");
			// Give "deselected" appearance to ShortCuts
			foreach(ListViewItem aBar in this.listViewShortcuts.Items)
			{
				aBar.Selected = false;
				aBar.Focused = false;
			}
			// Empty Filters combo box.
			try
			{
				this.cboFilters.ComboBox.Items.Clear();
				this.cboFilters.ComboBox.Items.Add(this.Lang.ValueForKey("kFRMFilter_Filters_AllTasks"));
			}
			catch
			{}
			SetMenuToolbarState(false);
			SetMenuToolbarView();
			this.Text = "HPV Solo 2007 SP2";
			sbpInfo.Text = "";
			this.Cursor = Cursors.Default; // Ensure default cursor
			UpdateStatus(100, "", "");
			// A full collection is forced after the views and file are released, to reclaim the
			// memory held by the closed project.
			System.GC.Collect();
		}
	}
		
		/// <summary>
		/// Page Setup on File menu clicked.
		/// </summary>
		private void menuFilePageSetup_Click(object sender, System.EventArgs e)
		{
			// Page setup needs both a printer and printable data in the active view. The second
			// argument 0 selects the dialog's starting tab, and the Headers menu item opens the
			// same dialog with 2.
			if(this.PrinterAvailable == false)
			{
				MessageBox.Show(this, this.ErrPrinter, "HPV Solo 2007 SP2", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else if(this.activeView.HasPrintData() == false)
			{
				MessageBox.Show(this, Global.lang.ValueForKey("kFRMMain_MessageNoDataPrint").Replace("\\n","\n"), "HPV Solo 2007 SP2", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				Velvario.Print.AdvancedPrintDialog pageDlg = null;
				// This is where we can determine which setting tabs will show, so we add the 'Type' argument for this.
				pageDlg = new Velvario.Print.AdvancedPrintDialog(Velvario.Print.SettingType.PageLayout, 0, this.activeView.View, this.activeView);
				pageDlg.ShowDialog();
				pageDlg.Dispose();
			}
		}

		/// <summary>
		/// Print Preview on File menu clicked.
		/// </summary>
		public void menuFilePrintPreview_Click(object sender, System.EventArgs e)
		{
			if(PrinterAvailable == false)
			{
				MessageBox.Show(this, this.ErrPrinter, "HPV Solo 2007 SP2", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				// Preview and print do nothing for views that do not implement IPrintable, and
				// they show no message in that case.
				if(this.activeView is Velvario.PrintEngine.IPrintable)
				{
					Velvario.Print.PrintUtility.CallPrintPreview(this, this.activeView, this.activeView.View.AdvancedPrintSettings, this.ErrPrinter, this.Lang);
				}
			}
		}

		/// <summary>
		/// Print on File menu clicked; calls the print utility with the print dialog shown.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void menuFilePrint_Click(object sender, System.EventArgs e)
		{
			// The menu path always shows the print dialog and passes no file path. The
			// four-argument overload lets other callers print without a dialog or to a file.
			this.menuFilePrint_Click(sender, e, true, string.Empty);
		}

		/// <summary>
		/// Print on File menu clicked.
		/// </summary>
		public void menuFilePrint_Click(object sender, System.EventArgs e, bool showDialog, string filePath)
		{
			if(PrinterAvailable == false)
			{
				MessageBox.Show(this, this.ErrPrinter, "HPV Solo 2007 SP2", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				if(this.activeView is Velvario.PrintEngine.IPrintable)
				{
					Velvario.Print.PrintUtility.CallPrint2(this, this.activeView, this.activeView.View.AdvancedPrintSettings, this.ErrPrinter, showDialog, filePath);
				}
			}
		}


		/// <summary>
		/// Properties on File menu clicked.
		/// </summary>
		private void menuFileProperties_Click(object sender, System.EventArgs e)
		{
			FileProperties viewFileProperties = new FileProperties(mFile);
			viewFileProperties.ShowDialog();
			viewFileProperties.Dispose();
		}

		/// <summary>
		/// Export on File menu clicked.
		/// </summary>
		private void menuFileExport_Click(object sender, System.EventArgs e)
		{
			activeView.ExportToCSV();
		}

		/// <summary>
		/// Exit on File menu clicked.
		/// </summary>
		private void menuFileExit_Click(object sender, System.EventArgs e)
		{
			// Close the current file.
			if(mFile != null)
			{
				// This releases the file the same way menuFileClose_Click does, but without
				// rebuilding any views, because the form is about to close.
				if(mFile.SourceStream != null)
					mFile.SourceStream.Close();
				mFile.Dispose();
				mFile = null;
			}
			// Instruct the Operating System to close the window.
			Close();
		}
		#endregion

		#region Edit Menu

		/// <summary>
		/// Edit menu on popup.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuEdit_Popup(object sender, System.EventArgs e)
		{
			// When no file is loaded, the Hide item keeps whatever enabled state it had before.
			if(mFile != null)
				menuEditHide.Enabled = mppIsOpen && activeView.CanHide;
		}

		/// <summary>
		/// Copy on Edit menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuEditCopy_Click(object sender, System.EventArgs e)
		{
			if(activeView != null && activeView.CanCopy)
				activeView.CopyToClipboard();
		}

		/// <summary>
		/// Select All on Edit menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuEditSelectAll_Click(object sender, System.EventArgs e)
		{
			activeView.SelectAll();
			// Select All also rebuilds mClipboardString from the whole view. The max argument of
			// -1 is passed by reference to WriteInString.
			mClipboardString = new StringBuilder();
			int max = -1;
			activeView.WriteInString(ref mClipboardString, ref max);
		}

		/// <summary>
		/// Hide on Edit menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuEditHide_Click(object sender, System.EventArgs e)
		{
			activeView.HideColumn();
		}

		/// <summary>
		/// Go To on Edit menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuEditGoTo_Click(object sender, System.EventArgs e)
		{
			try
			{
				frmGoTo viewGoTo = new frmGoTo(activeView);
				viewGoTo.Owner = this;
				viewGoTo.ShowDialog();
				viewGoTo.Dispose();
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "menuGoTo_Click", err);
			}
		}

		/// <summary>
		/// Find on Edit menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuEditFind_Click(object sender, System.EventArgs e)
		{
			try
			{
				FindTask viewFind = new FindTask(activeView);
				viewFind.Owner = this;
				viewFind.ShowDialog();
				viewFind.Dispose();
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "menuEditFind_Click", err);
			}
		}
		#endregion

		#region View Menu

		/// <summary>
		/// When View menu dropdown, set radio buttons.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuView_Popup(object sender, System.EventArgs e)
		{
			if(mFile != null)
			{
				// Only the view-name items at the top of the menu are checked against the current
				// view. The loop stops at More Views, so items below it keep their state, and the
				// More Views item itself is also compared before the break.
				foreach(MenuButtonItem pMenu in menuView.Items)
				{
					pMenu.Checked = pMenu.Text == activeView.View.Name;
					// Stop checking once we get to last item on top part of menu.
					if(pMenu == menuViewMoreViews)
						break;
				}
			}
		}

		/// <summary>
		/// More Views on View menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuViewMoreViews_Click(object sender, System.EventArgs e)
		{
			if(mppIsOpen == true)
			{
				MoreViews viewMore = new MoreViews(mFile, activeView.View.Name);
				// Shortcuts are rebuilt only when the dialog is not closed with OK. The dialog is
				// not disposed here.
				if(viewMore.ShowDialog() != DialogResult.OK)
					InitListViewShortcuts();
			}
		}

		/// <summary>
		/// View Bar on View menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuViewViewBar_Click(object sender, System.EventArgs e)
		{
			menuContextViewBar_Click(sender, e);
		}

		/// <summary>
		/// Headers on View menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuViewHeader_Click(object sender, System.EventArgs e)
		{
			if(PrinterAvailable == false)
			{
				MessageBox.Show(this, this.ErrPrinter, "HPV Solo 2007 SP2", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				Velvario.Print.AdvancedPrintDialog pageDlg = null;
				// This is where we can determine which setting tabs will show, so we add the 'Type' argument for this.
				pageDlg = new Velvario.Print.AdvancedPrintDialog(Velvario.Print.SettingType.PageLayout, 2, this.activeView.View, this.activeView);
				pageDlg.ShowDialog();
				pageDlg.Dispose();
			}
		}

		/// <summary>
		/// Zoom on View menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuViewZoom_Click(object sender, System.EventArgs e)
		{
			activeView.ShowZoom();
			toolBarZoomIn.Enabled = activeView.CanZoomIn;
			toolBarZoomOut.Enabled = activeView.CanZoomOut;
		}

		/// <summary>
		/// All but the More Views on View menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuViewSwitch_Click(object sender, System.EventArgs e)
		{
			// The menu text is passed through RemoveAmp so the "&" accelerator markers match the
			// stored view names.
			SwitchToView(HPV7.Mpp.MPPUtility.RemoveAmp(((MenuButtonItem)sender).Text));
		}

		/// <summary>
		/// Table Choices on View menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void menuViewTablesMore_Click(object sender, System.EventArgs e)
		{
			MoreTables viewMore = new MoreTables();
			System.Windows.Forms.Application.DoEvents();
			viewMore.ShowDialog();
			// Cancel returns before Dispose, so a cancelled dialog is left undisposed.
			if(viewMore.DialogResult == DialogResult.Cancel)
				return;
			ReconstructTables();
			viewMore.Dispose();
			this.Cursor = Cursors.WaitCursor;
			// A lower (split) view is given the item list derived for the lower pane rather than
			// being refilled from the file, and the chosen table is then copied from the active
			// view.
			if(activeView.IsLower)
				activeView.SetVisibleListItemsForLowerView(CreateItemsListForLowerView());
			else
				activeView.Fill(mFile, activeView.View.Name);
			activeView.ActionsAfterActivated();
			CopyTable(activeView.View.Table);
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Table name on View menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void menuViewTablesTable_Click(object sender, System.EventArgs e)
		{
			// These handlers are shared with standard WinForms MenuItem senders, such as context
			// menus, and with SandBar items.
			string item = sender is MenuButtonItem ? ((MenuButtonItem)sender).Text : ((System.Windows.Forms.MenuItem)sender).Text;
			SwitchToTable(item);
		}

		/// <summary>
		/// View name on View menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void menuViewViewName_Click(object sender, System.EventArgs e)
		{
			string item = sender is MenuButtonItem ? ((MenuButtonItem)sender).Text : ((System.Windows.Forms.MenuItem)sender).Text;
			SwitchToView(item);
		}
		#endregion

		#region Insert Menu
		/// <summary>
		/// Column on Insert menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuInsertColumn_Click(object sender, System.EventArgs e)
		{
			activeView.InsertColumn();
		}
		#endregion

		#region Format Menu
		/// <summary>
		/// Timescale on Format menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuFormatTimescale_Click(object sender, System.EventArgs e)
		{
			activeView.ShowTimescale();
		}

		/// <summary>
		/// Layout on Format menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuFormatLayout_Click(object sender, System.EventArgs e)
		{
			activeView.ShowLayout();
		}

		/// <summary>
		/// Gridlines on Format menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuFormatGridlines_Click(object sender, System.EventArgs e)
		{
			activeView.ShowGridlines();
		}
		#endregion

		#region Tools Menu
		/// <summary>
		/// External Links on Tools menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuToolsExternalLinks_Activate(object sender, System.EventArgs e)
		{
			ExternalLinks viewLinks = new ExternalLinks(mFile);
			viewLinks.ShowDialog();
			viewLinks.Dispose();
			// RefreshView is set before switching to the view that is already shown, so
			// SwitchToView reloads it to pick up any link changes.
			RefreshView = true;
			this.SwitchToView(activeView.View.Name);
		}

		/// <summary>
		/// Tools Options on Tools menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuToolsOptions_Click(object sender, System.EventArgs e)
		{
			ToolsOptions viewOptions = new ToolsOptions(mFile, this.recFiles);
			if(viewOptions.ShowDialog() == DialogResult.OK)
			{
				if(mFile != null)
				{
					this.activeView.ApplyOptions();
					// After the options change, the upper view is always refilled, while
					// ApplyOptions goes to the active view, which may be the lower pane.
					this.upperView.Fill(mFile, upperView.View.Name);
					upperView.ActionsAfterActivated();
				}
			}
			viewOptions.Dispose();
		}

		/// <summary>
		/// Progress Line on Tools menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProgressLines_Activate(object sender, System.EventArgs e)
		{
			activeView.ShowPogressLine();
		}
		
		/// <summary>
		///  Tools-Organizer clicked.
		/// </summary>
		private void menuToolsOrganizer_Activate(object sender, System.EventArgs e)
		{
			// If user made any changes in Organizer, 
			// those changes are applied here.
			Organizer viewMore = new Organizer(sender == null);
			viewMore.ShowDialog();
			this.Reconstruct();
			viewMore.Dispose();
		}
		#endregion

		#region Project Menu

		/// <summary>
		/// On Project menu pop-up.
		/// </summary>
		private void menuProject_Popup(object sender, System.EventArgs e)
		{
			string filter = (string)(Lang.ValueForKey("kProject_Filter"));
			string group = (string)(Lang.ValueForKey("kProject_GroupBy"));
			if(mppIsOpen && activeView.CanFilter)
			{
				// A colon is added only if the localized label does not already end with one. The
				// Group text always gets ": ", and the Group item is never re-enabled here once
				// disabled.
				if(filter[filter.Length - 1] != ':')
					filter += ":";
				menuProjectFiltered.Enabled = true;
				menuProjectFiltered.Text = filter + " " + activeView.View.Filter.Name;
			}
			else
			{
				menuProjectFiltered.Text = filter;
				menuProjectFiltered.Enabled = false;
			}
			if(mppIsOpen && activeView.CanGroup)
				menuProjectGroup.Text = group + ": " + activeView.View.Group.Name;
			else
			{
				menuProjectGroup.Text = group;
				menuProjectGroup.Enabled = false;
			}
		}

		/// <summary>
		/// Sort By on the Project menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectSortSortBy_Click(object sender, System.EventArgs e)
		{
			activeView.Sort();
		}

		/// <summary>
		/// Task Start Date on the Project menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectSortTStart_Click(object sender, System.EventArgs e)
		{
			// The SortBy arguments are field numbers understood by the view: 35 start, 36 finish,
			// 25 priority, 5 task cost, 23 task ID, 12 resource cost, 1 resource name, 0 resource
			// ID, as the summaries name them.
			activeView.SortBy(35);
		}

		/// <summary>
		/// Task Finish Date on the Project menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectSortTFinish_Click(object sender, System.EventArgs e)
		{
			activeView.SortBy(36);
		}

		/// <summary>
		/// Task Priority on the Project menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectSortTPriority_Click(object sender, System.EventArgs e)
		{
			activeView.SortBy(25);
		}

		/// <summary>
		/// Task Cost on the Project menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectSortTCost_Click(object sender, System.EventArgs e)
		{
			activeView.SortBy(5);
		}

		/// <summary>
		/// Task ID on the Project menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectSortTID_Click(object sender, System.EventArgs e)
		{
			activeView.SortBy(23);
		}

		/// <summary>
		/// Resource Cost on the Project menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectSortRCost_Click(object sender, System.EventArgs e)
		{
			activeView.SortBy(12);
		}

		/// <summary>
		/// Resource Name on the Project menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectSortRName_Click(object sender, System.EventArgs e)
		{
			activeView.SortBy(1);
		}

		/// <summary>
		/// Resource ID on the Project menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectSortRID_Click(object sender, System.EventArgs e)
		{
			activeView.SortBy(0);
		}

		/// <summary>
		/// More on the Project-> Filtered menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectFilteredMore_Click(object sender, System.EventArgs e)
		{
			if(activeView.CanFilter)
			{
				MoreFilters viewFilter = new MoreFilters();
				System.Windows.Forms.Application.DoEvents();
				viewFilter.ShowDialog();
				viewFilter.Dispose();
			}
		}

		/// <summary>
		/// Select a different filter from the Project->Filtered menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectFilter_Filter(object sender, System.EventArgs e)
		{
			MenuButtonItem pMenu = (MenuButtonItem)sender;
			SwitchToFilter(pMenu.Text, false);
		}
		
		/// <summary>
		/// On Project-Filtered menu pop-up.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectFiltered_Popup(object sender, System.EventArgs e)
		{
			if(activeView.CanFilter)
			{
				foreach(MenuButtonItem pMenu in menuProjectFiltered.Items)
				{
					// The AutoFilter item sits in the same submenu but holds a toggle state, so it
					// is left out of the filter-name check.
					if(pMenu != menuProjectAutoFilter)
						pMenu.Checked = pMenu.Text == activeView.View.Filter.Name;
				}
			}
		}

		/// <summary>
		/// Auto Filter on Project->Filter menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void menuProjectAutoFilter_Click(object sender, System.EventArgs e)
		{
			menuProjectAutoFilter.Checked = !menuProjectAutoFilter.Checked;
			// The auto-filter is always cleared and reset first, and is turned back on only when a
			// project is open, the upper view supports it, and the item is now checked. The menu
			// check mark can therefore stay on while the filter stays off. This handler
			// dereferences mFile without a null check.
			mFile.AutoFilterActive = false;
			this.upperView.View.AutoFilter.Reset();
			if(mppIsOpen && upperView.CanAutoFilter)
			{
				if(menuProjectAutoFilter.Checked)
					mFile.AutoFilterActive = true;
			}
			FillTasks = true;
			if(!mFile.AutoFilterActive)
				SwitchToAutoFilter();
			else
				this.upperView.AutoFilterActivate(mFile.AutoFilterActive);
		}

		/// <summary>
		/// More in the Project->Group by submenu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectGroupMore_Activate(object sender, System.EventArgs e)
		{
			if(activeView.CanGroup)
			{
				MoreGroups viewGroup = new MoreGroups();
				System.Windows.Forms.Application.DoEvents();
				viewGroup.ShowDialog();
				viewGroup.Dispose();
			}
		}

		/// <summary>
		/// Select a different group from the Project->Group by menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectGroup_Group(object sender, System.EventArgs e)
		{
			MenuButtonItem pMenu = (MenuButtonItem)sender;
			SwitchToGroup(pMenu.Text);
		}

		/// <summary>
		/// On Project-Group by menu pop-up.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectGroup_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			if(activeView.CanGroup)
			{
				foreach(MenuButtonItem pMenu in menuProjectGroup.Items)
				{
					pMenu.Checked = pMenu.Text == activeView.View.Group.Name;
				}
			}
		}

		private void menuProjectOutline1_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			// Both the check mark and the label are taken from the project header before showing,
			// so the menu reflects the file and not an earlier click. The label names the action a
			// click will perform.
			this.menuProjectOutlineShowSymbols.Checked = this.mFile.ProjectHeader.ShowOutlineSymbol;
			if(this.menuProjectOutlineShowSymbols.Checked)
			{
				this.menuProjectOutlineShowSymbols.Text = (string)global::Velvario.HPV_Solo.Global.lang.HPVDictionary["kProject_Outline_HideOutline"]; //"&Hide Outline Symbol";
			}
			else
			{
				this.menuProjectOutlineShowSymbols.Text = (string)global::Velvario.HPV_Solo.Global.lang.HPVDictionary["kProject_Outline_ShowOutline"]; //"&Show Outline Symbol";
			}
		
		}

		private void menuProjectOutlineShowSymbols_Click(object sender, System.EventArgs e)
		{
			this.menuProjectOutlineShowSymbols.Checked = !this.menuProjectOutlineShowSymbols.Checked;
			if(this.menuProjectOutlineShowSymbols.Checked)
			{
				this.menuProjectOutlineShowSymbols.Text = (string)global::Velvario.HPV_Solo.Global.lang.HPVDictionary["kProject_Outline_HideOutline"]; //"&Hide Outline Symbol";
			}
			else
			{
				this.menuProjectOutlineShowSymbols.Text = (string)global::Velvario.HPV_Solo.Global.lang.HPVDictionary["kProject_Outline_ShowOutline"]; //"&Show Outline Symbol";
			}

			// The header flag follows the toggled check mark, and the upper view is refilled so
			// the symbols appear or disappear.
			this.mFile.ProjectHeader.ShowOutlineSymbol = this.menuProjectOutlineShowSymbols.Checked;
			this.upperView.Fill(this.mFile, this.upperView.View.Name);

		}

		/// <summary>
		/// Task Information on Project menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectTaskInformation_Click(object sender, System.EventArgs e)
		{
			activeView.TaskInformation();
		}

		/// <summary>
		/// Task Notes on Project menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectTaskNotes_Click(object sender, System.EventArgs e)
		{
			activeView.TaskNotes();
		}

		/// <summary>
		/// Project Information on Project menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuProjectProjectInformation_Click(object sender, System.EventArgs e)
		{
			ProjectInfo viewInfo = new ProjectInfo(mFile.ProjectHeader, mFile);
			viewInfo.ShowDialog();
			viewInfo.Dispose();
		}
		#endregion

		#region Reports Menu

		/// <summary>
		/// Select a report type form the Reports menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuViewReports_Click(object sender, System.EventArgs e)
		{
			if(PrinterAvailable == false)
			{
				MessageBox.Show(this, this.ErrPrinter, "HPV Solo 2007 SP2", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
			
				// One report set is created per open file and reused across dialog openings. The
				// close handler disposes it.
				if(m_Reports == null)
					m_Reports = new Velvario.HReports.HReports(this.mFile, ReportsPageSettings, Global.lang);
				frmReports viewReports = new frmReports(this.m_Reports);
				viewReports.ShowDialog();
				viewReports.Dispose();
			}
		}
		#endregion

		#region Collaborate Menu
		
		private void menuCollaborateOptions_Activate(object sender, System.EventArgs e)
		{
			ToolsOptions viewOptions = new ToolsOptions(mFile, this.recFiles, ToolsOptions.Tab.COLLABORATE);
			if(viewOptions.ShowDialog() == DialogResult.OK && mFile != null)
				this.activeView.ApplyOptions();
			viewOptions.Dispose();
		}
		#endregion

		#region Help Menu

		/// <summary>
		/// Display pop-over help in manual window.
		/// Help file name is based upon language being used.
		/// </summary>
		private void menuHelpHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				// NOTE: The help file "HPV_Solo_2007_SP2_" + Global.Language + ".chm"
				// must be in the same folder as the application.
				// Mono's ShowHelp answers a missing file with a message of its own; opening it first brings that case to the program's message below.
				new System.IO.FileInfo(Global.GetAppPath() + "\\HPV_Solo_2007_SP2_" + Global.Language + ".chm").OpenRead().Close();
				Help.ShowHelp(this, Global.GetAppPath() + "\\HPV_Solo_2007_SP2_" + Global.Language + ".chm");
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "Help file HPV_Solo_2007_SP2_" + Global.Language + ".chm not available", err);
			}
		}
	
		/// <summary>
		/// Open Register form.
		/// </summary>
		private void menuHelpRegister_Click(object sender, System.EventArgs e)
		{
			try
			{
				Register viewReg = new Register();
				viewReg.Owner = this;
				viewReg.ShowDialog();
				viewReg.Dispose();
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "menuHelpRegister_Click", err);
			}
		}

		/// <summary>
		/// Open About form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuHelpAbout_Click(object sender, System.EventArgs e)
		{
			try
			{
				About viewAbout = new About();
				viewAbout.Owner = this;
				viewAbout.ShowDialog();
				viewAbout.Dispose();
			}
			catch(Exception err)
			{
				ErrorHandler.ShowError(this.Name, "menuHelpAbout_Click", err);
			}
		}
		#endregion

		#region Window Menu
		private void menuWindow_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
			// Could also check for splitter record.
			if(this.IsWindowSplit)
				menuSplit.Text = this.Lang.ValueForKey("kWindow_RemoveSplit");
			else
				this.menuSplit.Text = this.Lang.ValueForKey("kWindow_Split");
		}
		/// <summary>
		/// Split Window Toggle on Window menu clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void menuSplit_Activate(object sender, System.EventArgs e)
		{
			// Splitting does nothing without an open project.
			if(mppIsOpen == false)
				return;
			// Turn splitter on or off with same setting.
			if(IsWindowSplit)
			{
				RemoveSplit();
				// Update time scale.
				if(upperView.HasTimescale && lowerView.HasTimescale)
				{
					upperView.UnhideTimescaleScrollBar();
					upperView.SetScrollBarMaximumValue(lowerView.GetScrollBarMaximumValue());
					upperView.ScrollTimescaleTo(lowerView.GetTimescaleScrollBarValue());
				}
				OnPanelEnter(this.viewContainer.Panel1, null);
				lowerView = null;
			}
			else
			{
				SplitWindow();
				// A Calendar upper view gets a Gantt chart in the lower pane; other views are
				// mirrored. The upper timescale bar is hidden so that the lower pane's bar drives
				// scrolling.
				if(this.upperView.View.ScreenType != HPV7.Mpp.ScreenTypes.Calendar)
					SwitchToLowerView(upperView.View.Name);
				else
					SwitchToLowerView((string)Lang.HPVDictionary["kView_Gantt_Chart"]);
				lowerView.SetVisibleListItemsForLowerView(CreateItemsListForLowerView());
				upperView.HideTimescaleScrollBar();
				lowerView.ScrollTimescaleTo(upperView.GetTimescaleScrollBarValue());
				OnPanelEnter(this.viewContainer.Panel2, null);
			}
		}
		#endregion

		#region Context Menu

		private void menuContextToolbar_Click(object sender, System.EventArgs e)
		{
		}

		private void menuContextStandard_Click(object sender, System.EventArgs e)
		{
			// Hide toolbar.
			toolBarStandard.Visible = !toolBarStandard.Visible;
			// Uncheck context menu item.
			menuContextStandard.Checked = !menuContextStandard.Checked;
			// Uncheck View-> Toolbar-> Standard menu item.
			menuViewToolbarsStandard.Checked = !menuViewToolbarsStandard.Checked;
		}

		private void menuContextFormatting_Click(object sender, System.EventArgs e)
		{
			// Hide toolbar.
			toolBarFormatting.Visible = !toolBarFormatting.Visible;
			// Uncheck context menu item
			menuContextFormatting.Checked = !menuContextFormatting.Checked;
			// Uncheck View->Toolbar->Formatting menu item.
			menuViewToolbarsFormatting.Checked = !menuViewToolbarsFormatting.Checked;
		}

		private void menuContextCaption_Click(object sender, System.EventArgs e)
		{
			// Hide caption 'toolbar'
			panelCaption.Visible = !panelCaption.Visible;
			// Uncheck context menu item
			menuContextCaption.Checked = !menuContextCaption.Checked;
			// Uncheck View->Toolbar->Caption
			menuViewToolbarsCaption.Checked = !menuViewToolbarsCaption.Checked;
		}
		#endregion
		#endregion
	}
}
