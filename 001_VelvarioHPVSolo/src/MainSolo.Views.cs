/*
 * Builds and tears down the screen controls that display each view of the loaded plan, and keeps
 * the View menu, shortcut list and toolbar in step with the available views. ConstructViews fills
 * AllViews with one upper-pane screen per single-layout view, while ConstructLowerView creates
 * lower-pane screens one at a time into AllLowerViews, and ReconstructView replaces both screens
 * for one view. DestroyViews disposes the contents of both tables and is run first by
 * ConstructViews. SetMenuToolbarState enables or disables commands from the open-plan flag and the
 * active view's abilities, then rebuilds the view entries from either the global file or the open
 * file.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using TD.SandBar;

using Velvario.HPV7;
using Velvario.HPV7.Mpp;

using Velvario.HPV_Solo.Utils;
using Velvario.HPV_Solo.Screens;
using Velvario.HPV_Solo.Controls;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Velvario.HPV_Solo.Screens.Calendar;
using Velvario.HPV_Solo.Screens.Network_Diagram;
using Velvario.HPV_Solo.Screens.Resource_Graph;
using Velvario.HPV_Solo.Screens.Resource_Sheet;
using Velvario.HPV_Solo.Screens.Resource_Usage;
using Velvario.HPV_Solo.Screens.Task_Sheet;
using Velvario.HPV_Solo.Screens.Task_Usage;

namespace Velvario.HPV_Solo
{
	/// <summary>
	/// Main shell for screens. Load/Unload screens. Intermediary for communication between screens, datasource and transcoders/controls.
	/// </summary>
	public partial class MainSolo : Form
	{
		//---------------------------------------------------------------------
		#region Public Methods
		//---------------------------------------------------------------------
		/// <summary>
		/// Called after a plan is loaded successfully.
		/// </summary>
		public void ConstructViews(bool JustGantt)
		{
			// Clearing first releases the screens of any earlier plan, so the tables end up
			// holding only screens for the current file.
			DestroyViews();

			if (mFile == null) //<-- just-in-case
				return;

			// Both tables are keyed by view name; Hashtable.Add throws ArgumentException if two
			// views share a Name.
			AllViews = new Hashtable();
			// The lower table starts empty here; lower screens are added later, one per call to
			// ConstructLowerView.
			AllLowerViews = new Hashtable();

			//-----------------------------Construct Views-----------------------------
			ScreenControl screenC;
			foreach (ViewData mView in mFile.Views.Values)
			{
				// Reset on each pass so a view with no matching screen leaves screenC null and is
				// skipped. The clone below sets LowerTimescale from Clone rather than the upper
				// timescale's own reference, so the lower pane has its own timescale object.
				screenC = null;

				//assign duplicate timescales
				if (mView.Timescale != null)
					mView.LowerTimescale = (Timescale)mView.Timescale.Clone();

				// Only single-layout views get a screen; any other layout produces no entry.
				if (mView.Layout == ViewData.LayoutType.Single)
				{
					// With JustGantt set, only Gantt views get a screen. For example, a plan with
					// a Gantt and a Calendar view and JustGantt true ends with AllViews holding
					// just the Gantt entry.
					if (JustGantt && mView.ScreenType == ScreenTypes.Gantt)
						this.AllViews.Add(mView.Name, screenC = new SGanttChart());
					else if (!JustGantt) switch (mView.ScreenType)
					{
						case ScreenTypes.Calendar:	this.AllViews.Add(mView.Name, screenC = new SCalendar()); break;
						case ScreenTypes.Gantt:		this.AllViews.Add(mView.Name, screenC = new SGanttChart()); break;
						case ScreenTypes.Network:	this.AllViews.Add(mView.Name, screenC = new SNetworkDiagram()); break;
						case ScreenTypes.Resource:	this.AllViews.Add(mView.Name, screenC = new SResourceGraph()); break;
						case ScreenTypes.ResourceS: this.AllViews.Add(mView.Name, screenC = new SResourceSheet()); break;
						case ScreenTypes.ResourceU: this.AllViews.Add(mView.Name, screenC = new SResourceUsage()); break;
						case ScreenTypes.Task:		this.AllViews.Add(mView.Name, screenC = new STaskSheet()); break;
						case ScreenTypes.TaskU:		this.AllViews.Add(mView.Name, screenC = new STaskUsage()); break;
						default: break;
					}
					// Unsupported screen types and views filtered out by JustGantt leave screenC
					// null.
					if (screenC == null)
						continue;
					screenC.View = mView;
					screenC.IsLower = false;
					// Only upper screens are subscribed to upperView_SelectionChanged.
					screenC.SelectionChanged += new ScreenControl.DelegateSelectionChanged(upperView_SelectionChanged);
				}
			}
		}
		/// <summary>
		/// Builds one lower-pane screen for the named view, adds it to AllLowerViews and returns
		/// it. It returns null when no file is loaded, the name is unknown, the layout is not
		/// Single or the screen type is unsupported. Calling it again for a name already in
		/// AllLowerViews makes Hashtable.Add throw.
		/// </summary>
		private ScreenControl ConstructLowerView(string viewName)
		{
			if (mFile == null) //<-- just-in-case
				return null;

			//get the view from the mpp file
			ViewData mView = null;
			// TryGetValue leaves mView null for an unknown name, which the check below handles.
			mFile.Views.TryGetValue(viewName, out mView);

			ScreenControl screenC = null;
			if (mView != null)
			{
				//assign duplicate timescales
				if (mView.Timescale != null)
					mView.LowerTimescale = (Timescale)mView.Timescale.Clone();

				if (mView.Layout == ViewData.LayoutType.Single)
				{
					switch (mView.ScreenType)
					{
						case ScreenTypes.Calendar: this.AllLowerViews.Add(mView.Name, screenC = new SCalendar()); break;
						case ScreenTypes.Gantt: this.AllLowerViews.Add(mView.Name, screenC = new SGanttChart()); break;
						case ScreenTypes.Network: this.AllLowerViews.Add(mView.Name, screenC = new SNetworkDiagram()); break;
						case ScreenTypes.Resource: this.AllLowerViews.Add(mView.Name, screenC = new SResourceGraph()); break;
						case ScreenTypes.ResourceS: this.AllLowerViews.Add(mView.Name, screenC = new SResourceSheet()); break;
						case ScreenTypes.ResourceU: this.AllLowerViews.Add(mView.Name, screenC = new SResourceUsage()); break;
						case ScreenTypes.Task: this.AllLowerViews.Add(mView.Name, screenC = new STaskSheet()); break;
						case ScreenTypes.TaskU: this.AllLowerViews.Add(mView.Name, screenC = new STaskUsage()); break;
						default: break;
					}
					if (screenC != null)
					{
						screenC.View = mView;
						// Lower screens get no SelectionChanged handler, unlike the upper ones.
						screenC.IsLower = true;
					}
				}
			}

			return screenC;
		}

		/// <summary>
		/// Called before a plan is opened or loaded.
		/// </summary>
		public void DestroyViews()
		{
			// The null check covers a call made before ConstructViews has created the tables.
			if (AllViews != null)
			{
				foreach (object screenControl in AllViews.Values)
				{
					if (screenControl is IDisposable)
						((IDisposable)screenControl).Dispose();

					if (screenControl is Control)
						((Control)screenControl).Dispose();
				}

				// Clear keeps the same table instances; ConstructViews replaces them with new ones
				// afterwards.
				AllViews.Clear();
			}


			if (AllLowerViews != null)
			{
				foreach (object screenControl in AllLowerViews.Values)
				{
					if (screenControl is IDisposable)
						((IDisposable)screenControl).Dispose();

					if (screenControl is Control)
						((Control)screenControl).Dispose();
				}

				AllLowerViews.Clear();
			}

			// Forces a garbage collection once the screens have been released.
			GC.Collect();
		}
		/// <summary>
		/// Replaces both the upper and the lower screen of one view with new instances of its
		/// screen type, and clears ScreenReconstruct. Removing the old entries first keeps Add from
		/// throwing on the existing name. Both tables must already exist, so ConstructViews has to
		/// have run.
		/// </summary>
		public void ReconstructView(ViewData mView)
		{
			mView.ScreenReconstruct = false;
			if (mView.Layout == ViewData.LayoutType.Single)
			{
				if (AllViews.ContainsKey(mView.Name))
					AllViews.Remove(mView.Name);

				if (AllLowerViews.ContainsKey(mView.Name))
					AllLowerViews.Remove(mView.Name);

				ScreenControl upper = null;
				ScreenControl lower = null;

				switch (mView.ScreenType)
				{
					case ScreenTypes.Calendar: this.AllViews.Add(mView.Name, upper = new SCalendar()); this.AllLowerViews.Add(mView.Name, lower = new SCalendar()); break;
					case ScreenTypes.Gantt: this.AllViews.Add(mView.Name, upper = new SGanttChart()); this.AllLowerViews.Add(mView.Name, lower = new SGanttChart()); break;
					case ScreenTypes.Network: this.AllViews.Add(mView.Name, upper = new SNetworkDiagram()); this.AllLowerViews.Add(mView.Name, lower = new SNetworkDiagram()); break;
					case ScreenTypes.Resource: this.AllViews.Add(mView.Name, upper = new SResourceGraph()); this.AllLowerViews.Add(mView.Name, lower = new SResourceGraph()); break;
					case ScreenTypes.ResourceS: this.AllViews.Add(mView.Name, upper = new SResourceSheet()); this.AllLowerViews.Add(mView.Name, lower = new SResourceSheet()); break;
					case ScreenTypes.ResourceU: this.AllViews.Add(mView.Name, upper = new SResourceUsage()); this.AllLowerViews.Add(mView.Name, lower = new SResourceUsage()); break;
					case ScreenTypes.Task: this.AllViews.Add(mView.Name, upper = new STaskSheet()); this.AllLowerViews.Add(mView.Name, lower = new STaskSheet()); break;
					case ScreenTypes.TaskU: this.AllViews.Add(mView.Name, upper = new STaskUsage()); this.AllLowerViews.Add(mView.Name, lower = new STaskUsage()); break;
					default: break;
				}

				// An unsupported screen type leaves both screens null, and nothing else is set.
				if (upper == null || lower == null)
					return;

				upper.View = mView; upper.IsLower = false;

				lower.View = mView; lower.IsLower = true;

				// As in ConstructViews, only the upper screen reports selection changes.
				upper.SelectionChanged += new ScreenControl.DelegateSelectionChanged(upperView_SelectionChanged);
			}
		}


		/// <summary>
		/// Sets which menu and toolbar commands can be used and rebuilds the view menu, the
		/// shortcut list and its context menu. A true state is only honoured when a plan is open.
		/// </summary>
		public void SetMenuToolbarState(bool state)
		{
			try
			{
				// A request to enable is turned into a disable when no plan is open, so every item
				// below is disabled.
				if(state && !mppIsOpen)
					state = false;

				// The per-view entries sit before menuViewMoreViews. The loop sets that item too
				// and then stops, leaving later items unchanged.
				foreach (MenuButtonItem menuItem in menuView.Items)
				{
					menuItem.Enabled = state;
					if (menuItem == this.menuViewMoreViews)
						break;
				}

				menuFilePrint.Enabled = state;
				menuFilePageSetup.Enabled = state;
				menuFilePrintPreview.Enabled = state;
				toolBarPageSetup.Enabled = state;
				toolBarPrint.Enabled = state;
				toolBarPrintPreview.Enabled = state;
				menuFileProperties.Enabled = state;
				menuProjectProjectInformation.Enabled = state;
				menuToolsOrganizer.Enabled = state;
				menuFileClose.Enabled = state;
				menuViewHeader.Enabled = state;
				menuViewReports.Enabled = state;
				menuToolsExternalLinks.Enabled = state;
				menuSplit.Enabled = state;

				// Find and Go To need both the state and support from the active view; with no
				// active view they are disabled.
				menuEditFind.Enabled = (state ? (activeView != null ? activeView.CanFind : false) : state);
				menuEditGoTo.Enabled = (state ? (activeView != null ? activeView.CanGoTo : false) : state);
				toolBarFind.Enabled = menuEditFind.Enabled;

				// Filter and Copy depend only on the active view, not on state.
				menuProjectFiltered.Enabled = (activeView != null && activeView.CanFilter);
				toolBarFilter.Enabled = menuProjectFiltered.Enabled;

				menuFileExport.Enabled = ((activeView == null) || (!activeView.CanExport) ? false : state);

				menuEditCopy.Enabled = (activeView != null && activeView.CanCopy);

				menuProjectTaskInformation.Enabled = ((activeView == null) || (!activeView.CanViewTaskInformation) ? false : state);
				menuProjectTaskNotes.Enabled = ((activeView == null) || (!activeView.CanViewTaskNotes) ? false : state);

				cboFilters.Enabled = state;

				menuProjectGroup.Enabled = state;
				comboBoxGroupBy.Enabled = state;

				// The print and page-setup items set earlier are overwritten here by
				// stateForPrint.
				bool stateForPrint;
				if (mppIsOpen && activeView.CanPrint)
					stateForPrint = state;
				else
					stateForPrint = false;

				menuFilePageSetup.Enabled = menuFilePrint.Enabled = menuFilePrintPreview.Enabled = stateForPrint;
				toolBarPageSetup.Enabled = toolBarPrint.Enabled = toolBarPrintPreview.Enabled = stateForPrint;

				// In the disabled branch the view entries are rebuilt from MPPFile.Global and
				// added disabled, so the menu still lists view names.
				if (state == false)
				{
					menuFormatTimescale.Enabled = state;
					menuFormatLayout.Enabled = state;
					toolBarZoomIn.Enabled = state;
					toolBarZoomOut.Enabled = state;
					menuViewZoom.Enabled = state;
					this.listViewShortcuts.ContextMenu = null;

					// The rebuild happens only when mLanguage is not empty.
					if (mLanguage != string.Empty)
					{
						ArrayList single = new ArrayList();
						ArrayList many = new ArrayList();
						// Views shown in the menu are split into Single item-type views and all
						// others, each sorted by name, with Single views listed first.
						foreach (ViewData view in MPPFile.Global.Views.Values)
						{
							if (view.ShowInMenu)
							{
								if (view.ItemsType == ClassType.Single)
									single.Add(view.Name);
								else
									many.Add(view.Name);
							}
						}
						single.Sort();
						many.Sort();

						ArrayList menuItems = new ArrayList();

						foreach (string viewName in single)
						{
							MenuButtonItem vm = new MenuButtonItem(viewName, new EventHandler(menuViewViewName_Click));
							vm.Enabled = false;
							menuItems.Add(vm);
						}

						foreach (string viewName in many)
						{
							MenuButtonItem vm = new MenuButtonItem(viewName, new EventHandler(menuViewViewName_Click));
							// The first non-Single entry starts a new group. With Single views A
							// and B and another view C, menuItems.Count is 2 when C is added,
							// which equals single.Count, so C gets BeginGroup.
							if (menuItems.Count == single.Count)
								vm.BeginGroup = true;
							vm.Enabled = false;
							menuItems.Add(vm);
						}

						// Removes the earlier view entries, which are every item ahead of
						// menuViewMoreViews.
						while (menuView.Items.Count > 0 && menuView.Items[0] != this.menuViewMoreViews)
							this.menuView.Items.RemoveAt(0);

						this.menuViewMoreViews.BeginGroup = true;
						// Inserting from index 0 in list order means the menu item at index k
						// matches the k-th name in single followed by many.
						int i = 0;
						foreach (MenuButtonItem vm in menuItems)
							this.menuView.Items.Insert(i++, vm);

						// The last shortcut is used as a template for the new ones and added back
						// at the end of the list.
						ListViewItem vic = listViewShortcuts.Items[listViewShortcuts.Items.Count - 1];
						ArrayList newList = new ArrayList();
						ListViewItem vi = (ListViewItem)vic.Clone();
						int k = 0;
						foreach (string name in single)
						{
							ViewData v = MPPFile.Global.Views[name];
							ListViewItem avis = (ListViewItem)vi.Clone();
							avis.Text = v.Name;
							avis.ImageIndex = (int)v.ScreenType;
							// Tag links each shortcut to the menu item at the same position,
							// relying on the insertion order above.
							avis.Tag = this.menuView.Items[k];
							k++;
							newList.Add(avis);
						}
						foreach (string name in many)
						{
							ViewData v = MPPFile.Global.Views[name];
							ListViewItem avis = (ListViewItem)vi.Clone();
							avis.Text = v.Name;
							avis.ImageIndex = (int)v.ScreenType;
							avis.Tag = this.menuView.Items[k];
							k++;
							newList.Add(avis);
						}
						newList.Add(vic);

						listViewShortcuts.Items.Clear();
						foreach (ListViewItem avis in newList)
							listViewShortcuts.Items.Add(avis);
						// Resets the list's starting item to the first one and repaints it.
						listViewShortcuts.ListViewItemStart = 0;
						listViewShortcuts.Invalidate();
					}
				}
				else
				{
					// The enabled branch builds from the open file's views and marks the active
					// view's entry as checked.
					if (mFile == null)
						return;
					ArrayList single = new ArrayList();
					ArrayList many = new ArrayList();
					foreach (ViewData view in mFile.Views.Values)
					{
						if (view.ShowInMenu)
						{
							if (view.ItemsType == ClassType.Single)
								single.Add(view.Name);
							else
								many.Add(view.Name);
						}
					}
					single.Sort();
					many.Sort();

					ArrayList menuItems = new ArrayList();

					foreach (string viewName in single)
					{
						MenuButtonItem vm = new MenuButtonItem(viewName, new EventHandler(menuViewViewName_Click));
						// activeView is dereferenced here, so it must be set whenever this branch
						// runs.
						if (this.activeView.View != null && this.activeView.View.Name == viewName)
							vm.Checked = true;
						menuItems.Add(vm);
					}

					foreach (string viewName in many)
					{
						MenuButtonItem vm = new MenuButtonItem(viewName, new EventHandler(menuViewViewName_Click));
						if (menuItems.Count == single.Count)
							vm.BeginGroup = true;
						if (this.activeView.View != null && this.activeView.View.Name == viewName)
							vm.Checked = true;
						menuItems.Add(vm);
					}

					while (menuView.Items.Count > 0 && menuView.Items[0] != this.menuViewMoreViews)
						this.menuView.Items.RemoveAt(0);

					this.menuViewMoreViews.BeginGroup = true;
					int i = 0;
					foreach (MenuButtonItem vm in menuItems)
						this.menuView.Items.Insert(i++, vm);

					// The context menu copies the view menu's entries up to and including More
					// Views.
					this.contextMenuShortcuts.MenuItems.Clear();
					foreach (MenuButtonItem mbi in menuView.Items)
					{
						// Each context entry uses the same click handler as the menu, with the
						// menu item's text.
						this.contextMenuShortcuts.MenuItems.Add(mbi.Text, new EventHandler(menuViewViewName_Click));
						if (mbi.Text == this.menuViewMoreViews.Text)
							break;
					}

					listViewShortcuts.ContextMenu = this.contextMenuShortcuts;

					ListViewItem vic = listViewShortcuts.Items[listViewShortcuts.Items.Count - 1];
					ArrayList newList = new ArrayList();
					ListViewItem vi = (ListViewItem)vic.Clone();
					int k = 0;
					foreach (string name in single)
					{
						ViewData v = mFile.Views[name];
						ListViewItem avis = (ListViewItem)vi.Clone();
						avis.Text = v.Name;
						avis.ImageIndex = (int)v.ScreenType;
						avis.Tag = this.menuView.Items[k];
						k++;
						newList.Add(avis);
					}
					foreach (string name in many)
					{
						ViewData v = mFile.Views[name];
						ListViewItem avis = (ListViewItem)vi.Clone();
						avis.Text = v.Name;
						avis.ImageIndex = (int)v.ScreenType;
						avis.Tag = this.menuView.Items[k];
						k++;
						newList.Add(avis);
					}
					newList.Add(vic);

					listViewShortcuts.Items.Clear();
					foreach (ListViewItem avis in newList)
						listViewShortcuts.Items.Add(avis);
					listViewShortcuts.ListViewItemStart = 0;
					listViewShortcuts.Invalidate();
				}
			}
			catch (Exception ex)
			{
				// Any exception while updating the menus is caught here and shown through
				// ErrorHandler instead of being passed on.
				ErrorHandler.ShowError("MainSolo", "SetMenuToolbarState", ex);
			}
		}


		#endregion
	}
}
