/*
 * Switches the form's upper and lower panes between project views and reapplies filters, groups
 * and tables to the active view. SwitchToUpperView and SwitchToLowerView look up a cached
 * ScreenControl, decide whether it must be refilled, dock it in its panel, and then keep a split
 * window in step: splitter position, shared timescale scroll range and position, and the lower
 * pane's items, which CreateItemsListForLowerView derives from the upper pane's selection. The
 * filter, group and table switches fill the view and then call a Copy helper that gives the object
 * a fresh ID above the open file's largest and puts a clone into the matching MPPFile.Global
 * collection. Shared flags such as SwitchFill, SwitchSort, FillTasks and RefreshView are set
 * around Fill calls and cleared afterwards, and the combo-box *_Allowed flags are cleared while
 * code sets a combo's selection.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using TD.SandBar;
using System.Resources;
using Velvario.HPV7.Mpp;
using Velvario.HReports;
using Velvario.Print;
using Velvario.HPV_Solo.Screens;
using Velvario.HPV_Solo.Screens.Calendar;
using Velvario.HPV_Solo.Screens.Resource_Usage;
using Velvario.HPV_Solo.Screens.Task_Usage;
using Velvario.HPV_Solo.Utils;

namespace Velvario.HPV_Solo 
{
	public partial class MainSolo : System.Windows.Forms.Form
	{
		#region SwitchToUpperView/SwitchToLowerView
		/// <summary>
		/// Shows the named view in the upper pane, refilling it only when it is new, unfilled,
		/// forced by RefreshView or needs its filter reapplied, and finishes by syncing the lower
		/// pane when the window is split.
		/// </summary>
		public void SwitchToUpperView(string view,bool close)
		{
			ScreenControl new_UpperView = (ScreenControl)AllViews[view];
			if (new_UpperView==null) 
			{
				// The last shortcut item opens the More Views dialog instead of naming a
				// registered view.
				if (view == listViewShortcuts.Items[listViewShortcuts.Items.Count-1].Text)
				{
					menuViewMoreViews_Click(null, EventArgs.Empty);
					return;
				}
				MessageBox.Show("'"+ view +"' is not a valid name for a view");
				return;
			}
				
			ViewData newView = mFile.Views[view];

			// True when another control is chosen or a refresh is forced, even if the same control
			// stays in place.
			bool switchView = upperView != new_UpperView || RefreshView;

			// Evaluates as (switchView && activeView != null) || RefreshView, so filters are
			// reconsidered only on a real switch with an existing active view, or on a forced
			// refresh.
			bool filterSort = switchView && activeView != null || RefreshView;

			if (switchView)
			{
				labelCaption.Text = new_UpperView.View.Name;
				labelCaption.Invalidate(true);
			}
			if (new_UpperView!=null)
			{
				// A forced refresh clears Filled, so the view is refilled whatever filterSort
				// later becomes.
				new_UpperView.Filled = new_UpperView.Filled && !RefreshView;
				upperView = new_UpperView;
				activeView = upperView;
				new_UpperView.SetLowerTimescale(false);
			}

			// Hidden while it is reconfigured and filled; it is shown again near the end of this
			// method.
			upperView.Visible = false;
			
			// Cleared only after it has been read into switchView, filterSort and Filled, so a
			// forced refresh applies to this one call.
			RefreshView = false;

			// A subproject switch skips filter reselection and instead forces a sort-style refill
			// through SwitchSort.
			if (SwitchSubproject)
			{
				filterSort = false;
				SwitchSort = true;
			}

			// Held so that a cancelled filter-values dialog can put back the view's previous
			// filter and highlight mode.
			Filter filterHold = newView.Filter;
			bool highlightHold = newView.Highlight;
			
			// Task views get their outline levels recomputed before any filtered or sorted refill.
			if (filterSort || SwitchSort)
			{
				if (newView.ItemsType == ClassType.Type_Task)
					ResetOutline();
			}

			if (filterSort) //Switching filters
			{
				// The view already carries its named filter and is filled, so a refill is kept
				// only for the cases tested below.
				if (newView.FilterName == newView.Filter.Name && new_UpperView.Filled)
				{
					// Reapplies the named filter when the default view is being reset or the
					// highlight mode differs from the view's HighlightFilter setting.
					if ((ResetDefaultFilter && newView.Name == mFile.DefaultViewName) || newView.Highlight != newView.HighlightFilter)
					{
						foreach (Filter filter in mFile.Filters)
						{
							if (filter.Name == newView.FilterName && filter.Type == newView.ItemsType)
							{
								newView.Filter = filter;
								newView.Highlight = newView.HighlightFilter;
								cboFilters_SelectedValueChanged_Allowed =  false;
								cboFilters.ComboBox.SelectedItem = newView.Filter.Name;
								cboFilters_SelectedValueChanged_Allowed = true;
								break;
							}
						}
					}
					else 
					{
						// Otherwise the refill is kept only if some filter value is Variable and
						// must be asked for again; the inner break leaves only the current row's
						// loop.
						filterSort = false;
						foreach (Filter.Row row in newView.Filter.Rows)
						{
							foreach (FilterValue filterValue in row.Values)
							{
								if (filterValue.ValueType == FilterValue.ValueTypes.Variable)
								{
									filterSort = true;
									break;
								}
							}
						}
					}
				}
				else 
				{
					// The current filter differs from the view's FilterName, or the view is
					// unfilled: the filter with that name and item type is applied.
					foreach (Filter filter in mFile.Filters)
					{
						if (filter.Name == newView.FilterName && filter.Type == newView.ItemsType)
						{
							newView.Filter = filter;
							newView.Highlight = newView.HighlightFilter;
							cboFilters_SelectedValueChanged_Allowed = false;
							cboFilters.ComboBox.SelectedItem = newView.Filter.Name;
							cboFilters_SelectedValueChanged_Allowed = true;
							break;
						}
					}
				}
				// The default-view reset request is consumed once the default view has been
				// refiltered.
				if (filterSort && ResetDefaultFilter && newView.Name == mFile.DefaultViewName)
					ResetDefaultFilter = false;
			}

			if (mppIsOpen)
			{
				// The view data is reassigned from the file only when a fill will follow.
				if (!upperView.Filled || filterSort)
					upperView.View = mFile.Views[view];
			}

			if (switchView)
			{
				upperView.Dock = DockStyle.Fill;
				upperViewPanel.Controls.Clear();
				upperViewPanel.Controls.Add(upperView);
				upperView.Parent = upperViewPanel;
				upperView.Focus();
			}	

			// Reached when the same view is kept with no filter change but FillTasks is set, as
			// SwitchToGroup does; unset Variable values are prompted for, and a cancel restores
			// the held filter.
			if (!filterSort && !switchView && activeView != null && FillTasks)
			{
				bool flag = false;

				foreach (Filter.Row row in newView.Filter.Rows)
				{
					foreach (FilterValue filterValue in row.Values)
					{
						if (filterValue.ValueType == FilterValue.ValueTypes.Variable && filterValue.Value == null)
						{
							flag = true; break;
						}
					}
					if (flag) 
						break;
				}
				
				if (flag)
				{
					newView.Filter.RequestValues = true;
					FilterValues filterValues = new FilterValues(upperView.View.Filter, mFile);
					if (filterValues.ShowDialog() != DialogResult.OK)
					{
						upperView.View.Filter = filterHold;
						upperView.View.Highlight = highlightHold;
						SwitchFill = false;
					}
				}
			}

			// FillTasks is one-shot and is cleared whether or not a prompt appeared.
			FillTasks = false;

			if(mppIsOpen)
			{
				if (!upperView.Filled || filterSort)
				{
					// SwitchFill stays true for the Fill below when it is a filter or sort refill,
					// and is cleared right after.
					SwitchFill = filterSort || SwitchSort;
					this.Cursor = Cursors.WaitCursor;
					
					if (upperView.RaisesLoadProgressChanged)
						upperView.LoadProgressChanged+=new Velvario.HPV7.Mpp.MPPFile.LoadProgressChangedDelegate(activeView_LoadProgressChanged);

					if (filterSort)
					{
						FilterValues filterValues = new FilterValues(upperView.View.Filter, mFile);
						// On cancel, a changed filter is rolled back; if the held filter was
						// already in use, the view falls back to its item type's no-filter entry
						// instead.
						if (filterValues.ShowDialog() != DialogResult.OK)
						{
							if (upperView.View.Filter != filterHold)
							{
								upperView.View.Filter = filterHold;
								upperView.View.Highlight = highlightHold;
								SwitchFill = false;
							}
							else
							{
								foreach (Filter filter in mFile.Filters)
								{
									if (filter.Type == upperView.View.ItemsType && filter.IsNoFilter)
									{
										filterHold = filter; break;
									}
								}

								upperView.View.Filter = filterHold;
								upperView.View.Highlight = highlightHold;
							}
						}
					}
					
					// The fill runs after any values dialog so that the filter it uses is final.
					upperView.Fill(mFile, view);
					this.Cursor = Cursors.Default;
					SwitchFill = false;
					SwitchSubproject = false;
				}
			}

			// Post-fill steps run on every call, filled or not, including registering the view
			// copy through CopyView.
			upperView.ActionsAfterActivated();
			activeView = upperView;
			InitListViewShortcuts();
	
			CopyView(upperView.View);
			upperView.Visible = true;
			upperView.Invalidate(true);
				
			SetMenuToolbarView();
					
			// In a split window the lower pane takes the upper pane's splitter position.
			if (IsWindowSplit && lowerView.HasSplitter && upperView.HasSplitter)
				lowerView.UpdateSplitterPosition(upperView.GetSplitPosition());
				
			// The upper timescale scroll bar is shown by default and hidden when both panes have
			// timescales.
			upperView.UnhideTimescaleScrollBar();
			if (IsWindowSplit && upperView.HasTimescale && lowerView.HasTimescale)
				upperView.HideTimescaleScrollBar();
					
			if (IsWindowSplit && upperView.HasTimescale && lowerView.HasTimescale)
			{
				// Both panes get the larger maximum: upper 500 and lower 300 sets the lower to
				// 500; equal values leave the upper set to the same number.
				int upperMax =  upperView.GetScrollBarMaximumValue();
				int lowerMax =  lowerView.GetScrollBarMaximumValue();

				if (upperMax > lowerMax)
					lowerView.SetScrollBarMaximumValue(upperMax);
				else
					upperView.SetScrollBarMaximumValue(lowerMax);
			}

			if (IsWindowSplit && upperView.HasTimescale && lowerView.HasTimescale)
				lowerView.ScrollTimescaleTo(upperView.GetTimescaleScrollBarValue());

			if (IsWindowSplit)
			{
				// The lower pane's items are rebuilt from the new selection, and its timescale is
				// scrolled again after the items are replaced.
				lowerView.SetVisibleListItemsForLowerView(CreateItemsListForLowerView());
				if (IsWindowSplit && upperView.HasTimescale && lowerView.HasTimescale)
					lowerView.ScrollTimescaleTo(upperView.GetTimescaleScrollBarValue());
			}
			
			// The outline-level toolbar is rebuilt from clones of the Project Outline menu items.
			toolBarLevel.Items.Clear();
			
			foreach (MenuButtonItem menu in menuProjectOutline.Items)
				toolBarLevel.Items.Add(menu.CloneItem());
			
			upperView.Focus();
		}
		
		public void SwitchToLowerView(string view)
		{
			SwitchToLowerView(view, false);
		}

		/// <summary>
		/// JustTimescale keeps the pane visible and the active view unchanged but still forces a
		/// refill.
		/// </summary>
		public void SwitchToLowerView(string view, bool JustTimescale)
		{
			ScreenControl new_LowerView = (ScreenControl)AllLowerViews[view];

			if (new_LowerView==null) 
			{
				if (view == listViewShortcuts.Items[listViewShortcuts.Items.Count-1].Text)
				{
					menuViewMoreViews_Click(null, EventArgs.Empty);
					return;
				}
				// A lower view not yet cached is built on demand; only when that yields null is
				// the name rejected.
				new_LowerView = ConstructLowerView(view);
				if (new_LowerView == null)
				{
					MessageBox.Show("'"+ view +"' is not a valid name for a view");
					return;
				}
			}

			bool switchView = lowerView!=new_LowerView;
			if (new_LowerView!=null)
			{
				lowerView = new_LowerView;
				new_LowerView.SetLowerTimescale(false);
			}

			if(!JustTimescale)
			{
				lowerView.Visible = false;
			}
			if (switchView)
			{
				if(mppIsOpen)
					lowerView.View = mFile.Views[view];
				lowerView.Dock = DockStyle.Fill;
				labelCaption.Text = lowerView.View.Name;
				lowerViewPanel.Controls.Clear();
				lowerViewPanel.Controls.Add(lowerView);
				lowerView.Parent = lowerViewPanel;
			}

			// A refill happens on a real switch, a timescale-only call or a pending sort, with
			// SwitchFill true around Fill.
			if(switchView || JustTimescale || SwitchSort)
			{
				SwitchFill = true;
				
				lowerView.Fill(mFile, view);
				
				SwitchFill = false;
			}

			// The lower pane becomes active with expand, collapse and the timescale dialog
			// disabled.
			if (!JustTimescale)
			{
				activeView = lowerView;
				lowerView.CanExpand = false;
				lowerView.CanCollapse = false;
				lowerView.CanShowTimescaleDialog = false;
				
				SetMenuToolbarView();

				if(lowerView.HasSplitter && upperView.HasSplitter)
					lowerView.UpdateSplitterPosition(upperView.GetSplitPosition());
			}
				
			if(IsWindowSplit && upperView.HasTimescale && lowerView.HasTimescale)
			{
				int upperMax =  upperView.GetScrollBarMaximumValue();
				int lowerMax =  lowerView.GetScrollBarMaximumValue();

				if (upperMax > lowerMax)
					lowerView.SetScrollBarMaximumValue(upperMax);
				else
					upperView.SetScrollBarMaximumValue(lowerMax);
			}
				
			// The upper scroll bar is shown when the lower pane has no timescale and hidden when
			// both have one; when only the lower has one, it is left unchanged.
			if(!lowerView.HasTimescale)
				upperView.UnhideTimescaleScrollBar();
			if(lowerView.HasTimescale && upperView.HasTimescale)
				upperView.HideTimescaleScrollBar();
			
			if(upperView.HasSplitter && lowerView.HasSplitter)
				lowerView.ScrollTimescaleTo(upperView.GetTimescaleScrollBarValue());
						
			lowerView.SetVisibleListItemsForLowerView(CreateItemsListForLowerView());
				
			CopyView(lowerView.View);
									
			lowerView.Visible = true;
			lowerView.Invalidate(true);
		}
		
		/// <summary>
		/// Keeps the lower pane in step with the upper pane's selection while the window is split.
		/// </summary>
		private void upperView_SelectionChanged(object sender, ArrayList selectedItems)
		{
			if(IsWindowSplit)
			{
				lowerView.SetVisibleListItemsForLowerView(CreateItemsListForLowerView());
				
				if(upperView.HasTimescale && lowerView.HasTimescale)
					lowerView.ScrollTimescaleTo(upperView.GetTimescaleScrollBarValue());
			}
		}

		/// <summary>
		/// Maps the upper pane's selection to items for the lower pane according to the upper
		/// screen type and both item types. Each list is sorted with a LowerViewComparer over the
		/// lower view's AllItems; null is returned when no case matches.
		/// </summary>
		private ArrayList CreateItemsListForLowerView()
		{
			ArrayList selectionList = upperView.GetSelectedItems();
			ArrayList newLowerItems = null;
			
			// Rows created by a group style are dropped before mapping.
			selectionList = RemoveGroupSpecificItems(selectionList);
			
			if (upperView.View.ScreenType == ScreenTypes.Resource_Usage && lowerView.View.ItemsType == ClassType.Type_Resource)
			{
				// Resource Usage feeding a resource view uses the screen's own selected resources,
				// keeping Resource objects only and dropping duplicates.
				selectionList = ((SResourceUsage)upperView).GetSelectedResources();
				newLowerItems = new ArrayList();
				foreach (object item in selectionList)
					if (item is Resource && !newLowerItems.Contains(item))
						newLowerItems.Add(item);
				newLowerItems.Sort(new LowerViewComparer(lowerView.View.AllItems));
				
				return newLowerItems;
			}
			else if (upperView.View.ScreenType == ScreenTypes.Resource_Usage && lowerView.View.ItemsType == ClassType.Type_Task)
			{
				newLowerItems = new ArrayList();
				foreach (object item in selectionList)
				{
					if(item is Resource) 
					{
						Resource res = (Resource)item;
						// The unassigned-resource row brings in non-summary tasks that have
						// assignments but none with both a resource and a task; a task with no
						// assignments at all is left out.
						if (res==UnassignedRes)
						{
							foreach (Task task in mFile.AllTasks)
							{
								if (!task.IsNull && !task.Summary.Bool)
								{
									bool isUnassignedTask = task.ResourceAssignments.Count > 0;
									if (isUnassignedTask)
										foreach (ResourceAssignment assignment in task.ResourceAssignments)
											if (assignment.Resource != null && assignment.Task != null)
											{
												isUnassignedTask = false;
												break;
											}

									if (isUnassignedTask &&!newLowerItems.Contains(task)) 
										newLowerItems.Add(task);
								}
							}
						}
						// Tasks assigned to the resource are added as well, including for the
						// unassigned row.
						AddAllAssignedTasks(res, newLowerItems);
					}
					if (item is Task && !newLowerItems.Contains(item))
						newLowerItems.Add(item);
				}
				
				newLowerItems.Sort(new LowerViewComparer(lowerView.View.AllItems));
				return newLowerItems;
			}
			else if (upperView.View.ScreenType == ScreenTypes.Task_Usage && lowerView.View.ItemsType == ClassType.Type_Task)
			{
				// Task Usage feeding a task view uses the screen's selected tasks, filtered for
				// group rows again; duplicates are not removed here.
				selectionList = ((STaskUsage) upperView).GetSelectedTasks();
				
				newLowerItems = new ArrayList();
				selectionList = RemoveGroupSpecificItems(selectionList);
				
				foreach (object item in selectionList)
					if (item is Task)
						newLowerItems.Add(item);
				newLowerItems.Sort(new LowerViewComparer(lowerView.View.AllItems));
				return newLowerItems;
			}
			else if (upperView.View.ScreenType == ScreenTypes.Task_Usage && lowerView.View.ItemsType == ClassType.Type_Resource)
			{
				newLowerItems = new ArrayList();
				foreach (object item in selectionList)
				{
					if (item is Task)
						AddAllAssignedResources((Task)item, newLowerItems);
					if (item is Resource && !newLowerItems.Contains(item)) 
						newLowerItems.Add(item);
				}
				newLowerItems.Sort(new LowerViewComparer(lowerView.View.AllItems));
				return newLowerItems;
			}
			else if (upperView.View.ItemsType == ClassType.Type_Task && lowerView.View.ItemsType == ClassType.Type_Task)
			{
				// With matching item types the filtered selection itself is sorted and passed on.
				newLowerItems = selectionList;
				newLowerItems.Sort(new LowerViewComparer(lowerView.View.AllItems));
				return newLowerItems;
			}
			else if (upperView.View.ItemsType == ClassType.Type_Resource && lowerView.View.ItemsType == ClassType.Type_Resource)
			{
				newLowerItems = selectionList;
				newLowerItems.Sort(new LowerViewComparer(lowerView.View.AllItems));
				return newLowerItems;
			}
			else if (upperView.View.ItemsType == ClassType.Type_Task && lowerView.View.ItemsType == ClassType.Type_Resource)
			{
				newLowerItems = new ArrayList();
				foreach (object item in selectionList)
					if (item is Task)
						AddAllAssignedResources((Task)item, newLowerItems);
				
				newLowerItems.Sort(new LowerViewComparer(lowerView.View.AllItems));
				return newLowerItems;
			}
			else if (upperView.View.ItemsType == ClassType.Type_Resource && lowerView.View.ItemsType == ClassType.Type_Task)
			{
				newLowerItems = new ArrayList();
				foreach (object item in selectionList)
					if (item is Resource)
						AddAllAssignedTasks((Resource)item, newLowerItems);
				
				newLowerItems.Sort(new LowerViewComparer(lowerView.View.AllItems));
				return newLowerItems;
			}
			return newLowerItems;
		}
		
		/// <summary>
		/// Returns a new list of the Task and Resource items not created by a group style; items of
		/// any other type are dropped, and an empty input gives an empty list.
		/// </summary>
		private ArrayList RemoveGroupSpecificItems(ArrayList list)
		{
			ArrayList newlist = new ArrayList();
			foreach (object item in list)
			{
				if (item is Task && !((Task)item).IsCreatedByAGroupStyle)
					newlist.Add(item);
				if (item is Resource && !((Resource)item).IsCreatedByAGroupStyle)
					newlist.Add(item);
			}
			return newlist;
		}
		
		/// <summary>
		/// Appends each assigned task of the resource once, skipping null tasks and tasks already
		/// in the list.
		/// </summary>
		private void AddAllAssignedTasks(Resource res, ArrayList list)
		{
			if (res.ResourceAssignments != null && res.ResourceAssignments.Count > 0 )
				foreach (ResourceAssignment item in res.ResourceAssignments)
					if (item.Task != null && !list.Contains(item.Task))
						list.Add(item.Task);
		}

		/// <summary>
		/// Appends assigned resources in the order given by ResourceAssignmentsSorted, each at most
		/// once.
		/// </summary>
		private void AddAllAssignedResources(Task mTask, ArrayList list)
		{
			if (mTask.ResourceAssignments != null && mTask.ResourceAssignments.Count > 0 )
				foreach (ResourceAssignment item	in mTask.ResourceAssignmentsSorted())
					if (item.Resource != null && !list.Contains(item.Resource))
						list.Add(item.Resource);	
		}
		
		/// <summary>
		/// Collapses the lower panel and makes the upper view active again.
		/// </summary>
		private void RemoveSplit()
		{
			lowerViewPanel.Controls.Clear();
			viewContainer.Panel2Collapsed = true;
			IsWindowSplit = false;
			activeView = upperView;
		}
		
		/// <summary>
		/// Only opens the panel; the caller must still place a lower view in it.
		/// </summary>
		private void SplitWindow()
		{
			viewContainer.Panel2Collapsed = false;
			IsWindowSplit = true;
		}

		/// <summary>
		/// Returns false and warns when a single-layout view names a table that cannot be resolved;
		/// an unknown view or an empty table name passes. Combination views check the top view and
		/// then the bottom view, and the bottom one is skipped once the top fails.
		/// </summary>
		private bool CheckView(string mViewName)
		{
			bool flag=true;
			ViewData view = mFile.Views[mViewName];
			if (view==null) 
				return flag;
			if(view.Layout == ViewData.LayoutType.Single)
			{
				if(view.TableName != null && view.TableName != string.Empty)
				{
					if(view.Table == null)
					{
						foreach (Table table in mFile.Tables)
						{
							// A table must match the name and its resource flag must agree with
							// whether the view lists resources.
							if(table.Name == view.TableName && table.ResourceFlag == (view.ItemsType == ClassType.Type_Resource))
							{
								view.Table = table;
								break;
							}
						}
					}

					if(view.Table == null)
					{
						flag = false;
						MessageBox.Show(Lang.HPVDictionary["kTable_Deleted"].ToString().Replace("$TABLE$",view.TableName), ApplicationName, MessageBoxButtons.OK,MessageBoxIcon.Warning);
					}
				}
			}
			else
			{
				flag = flag && CheckView(view.ViewTop);
				flag = flag && CheckView(view.ViewBottom);
			}
			return flag;
		}
		
		/// <summary>
		/// Gives the view a new ID and puts a copy of it in place of its entry in MPPFile.Global
		/// </summary>
		private void CopyView(ViewData view)
		{
			if (view != null && view.ID < 0) //Copy view if not already copied
			{
				ViewData viewCopy = (ViewData)view.Clone(); //Make a copy
				
				//Increment ID until not already used
				int maxID = 1;
				// IDs 3, 7 and -1 give maxID 4 after 3, then 8 after 7, while -1 is skipped, so
				// the result is 8.
				foreach (ViewData item in mFile.Views.Values)
					if (maxID <= item.ID) maxID = item.ID + 1;
				
				view.ID = maxID;

				//Add it back into the Global 
				if (MPPFile.Global.Views.ContainsKey(view.Name))
					MPPFile.Global.Views[view.Name] = viewCopy;
			}
		}

		/// <summary>
		/// Applies the filter matching the name and the active view's item type once its values
		/// dialog returns OK, refilling the upper pane. On cancel only the combo is reset to the
		/// current filter; with no match nothing happens.
		/// </summary>
		public void SwitchToFilter(string name, bool highlight)
		{
			foreach (Filter filter in mFile.Filters)
			{
				if (filter.Name == name && filter.Type == activeView.View.ItemsType)
				{
					FilterValues filterValues = new FilterValues(filter, mFile);
					if (filterValues.ShowDialog()==DialogResult.OK)
					{	
						activeView.View.Filter = filter;
						activeView.View.Highlight = highlight;
						cboFilters_SelectedValueChanged_Allowed = false;
						cboFilters.ComboBox.SelectedItem = activeView.View.Filter.Name;
						cboFilters_SelectedValueChanged_Allowed = true;
						SwitchFill = true;
						upperView.Fill(mFile, upperView.View.Name);
						SwitchFill = false;
						upperView.ActionsAfterActivated();
						upperView.Invalidate(true);
						if (IsWindowSplit)
							lowerView.SetVisibleListItemsForLowerView(CreateItemsListForLowerView());
					}
					cboFilters_SelectedValueChanged_Allowed =  false;
					cboFilters.ComboBox.SelectedItem = activeView.View.Filter.Name;
					cboFilters_SelectedValueChanged_Allowed = true;
					CopyFilter(activeView.View.Filter);
					break;
				}
			}
		}

		/// <summary>
		/// Unlike CopyView, the original object is taken out of Global and its clone, still
		/// carrying the old negative ID, is added in its place.
		/// </summary>
		private void CopyFilter(Filter filter)
		{
			if (filter != null && filter.ID < 0) //Copy filter if not already copied
			{
				Filter filterCopy = (Filter)filter.Clone();
				
				//Increment ID until not already used
				int maxID = 1;
				foreach (Filter item in mFile.Filters)
					if (maxID <= item.ID) maxID = item.ID + 1;
				
				filter.ID = maxID; 

				//Remove old filter and add copy in its place
				if (MPPFile.Global.Filters.Contains(filter))
				{
					MPPFile.Global.Filters.Remove(filter);
					MPPFile.Global.Filters.Add(filterCopy);
				}
			}
		}
		
		/// <summary>
		/// Refills the upper pane with its current filter settings and rebuilds the lower pane's
		/// items while SwitchFill is set.
		/// </summary>
		public void SwitchToAutoFilter()
		{
			SwitchFill = true;
			upperView.Fill(mFile, upperView.View.Name);
			if (IsWindowSplit)
				lowerView.SetVisibleListItemsForLowerView(CreateItemsListForLowerView());
			SwitchFill = false;
			upperView.ActionsAfterActivated();
			upperView.Invalidate(true);
		}

		public void SwitchToGroup(string name)
		{
			foreach (Group group in mFile.Groups)
			{
				if (group.Name == name && group.Type == activeView.View.ItemsType)
				{
					// Groups that group assignments are refused outside the usage screens: the
					// combo is put back to the current group and a message is shown.
					if (group.GroupAssignments && activeView.View.ScreenType != ScreenTypes.Resource_Usage && activeView.View.ScreenType != ScreenTypes.Task_Usage)
					{
						comboBoxGroupBy_SelectedValueChanged_Allowed =   false;
						comboBoxGroupBy.ComboBox.SelectedItem = activeView.View.Group.Name;
						comboBoxGroupBy_SelectedValueChanged_Allowed = true;
						MessageBox.Show((IWin32Window) this, msgGroup,"HPV Solo 2007 SP2",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
						break;
					}

					activeView.View.Group = group;
					comboBoxGroupBy_SelectedValueChanged_Allowed =  false;
					comboBoxGroupBy.ComboBox.SelectedItem = activeView.View.Group.Name;
					comboBoxGroupBy_SelectedValueChanged_Allowed = true;
					// FillTasks is true only while the variable-value prompt runs; the dialog's
					// result is not checked.
					FillTasks = true;

					bool flag = false;

					foreach (Filter.Row row in upperView.View.Filter.Rows)
					{
						foreach (FilterValue filterValue in row.Values)
						{
							if (filterValue.ValueType == FilterValue.ValueTypes.Variable && filterValue.Value == null)
							{
								flag = true; break;
							}
						}
						if (flag) 
							break;
					}
				
					if (flag)
					{
						upperView.View.Filter.RequestValues = true;
						FilterValues filterValues = new FilterValues(upperView.View.Filter, mFile);
						filterValues.ShowDialog();
					}

					FillTasks = false;

					SwitchFill = true;
					activeView.Fill(mFile, activeView.View.Name);
					SwitchFill = false;
					if (IsWindowSplit)
						lowerView.SetVisibleListItemsForLowerView(CreateItemsListForLowerView());
					
					activeView.ActionsAfterActivated();
					activeView.Invalidate(true);
					CopyGroup(activeView.View.Group);
					break;
				}
			}
		}

		private void CopyGroup(Group group)
		{
			if (group != null && group.ID < 0) //Copy group if not already copied
			{
				Group groupCopy = (Group)group.Clone();
				
				//Increment ID until not already used
				int maxID = 1;
				foreach (Group item in mFile.Groups)
					if (maxID <= item.ID) maxID = item.ID + 1;
				
				group.ID = maxID; 

				//Remove old group and add copy in its place
				if (MPPFile.Global.Groups.Contains(group))
				{
					MPPFile.Global.Groups.Remove(group);
					MPPFile.Global.Groups.Add(groupCopy);
				}
			}
		}
		
		/// <summary>
		/// Applies a table by name to the active view; when no table matches, the name is still
		/// applied as long as the view's table is not already null, and CopyTable then does
		/// nothing.
		/// </summary>
		public void SwitchToTable(string name)
		{
			Table table = null;
			
			foreach (Table tableIt in mFile.Tables)
			{
				if (tableIt.Name == name && tableIt.ResourceFlag == (activeView.View.ItemsType == ClassType.Type_Resource))
				{
					table = tableIt;
					break;
				}
			}
			
			if (table != activeView.View.Table)
			{
				foreach (MenuButtonItem item in menuViewTable.Items)
					item.Checked = (name == item.Text) ;
				
				activeView.View.TableName	= name;
				activeView.View.SetRel(mFile);
				
				menuViewTable.Text = m_Table +name;
				
				// Pending UI messages are processed before the wait cursor and the refill.
				Application.DoEvents();
				
				this.Cursor = Cursors.WaitCursor;
				// A lower pane only rebuilds its item list, while an upper pane is fully refilled.
				if(activeView.IsLower)
					activeView.SetVisibleListItemsForLowerView(CreateItemsListForLowerView());
				else
					activeView.Fill(mFile, activeView.View.Name);
				activeView.ActionsAfterActivated();
				this.Cursor = Cursors.Default;
				CopyTable(table);
			}
		}
		
		private void CopyTable(Table table)
		{
			if (table != null && table.ID < 0) //Copy table if not already copied
			{
				Table tableCopy = (Table)table.Clone();
				
				//Increment ID until not already used
				int maxID = 1;
				foreach (Table item in mFile.Tables)
					if (maxID <= item.ID) maxID = item.ID + 1;
				
				table.ID = maxID; 

				//Remove old table and add copy in its place
				if (MPPFile.Global.Tables.Contains(table))
				{
					MPPFile.Global.Tables.Remove(table);
					MPPFile.Global.Tables.Add(tableCopy);
				}
			}
		}

		/// <summary>
		/// Each non-summary task with a parent gets its parent's level plus one, so a parent at
		/// level 2 gives 3; summary tasks keep their level.
		/// </summary>
		private void ResetOutline()
		{
			foreach (Task task in mFile.AllTasks)
			{
				if (!task.Summary.Bool && task.ParentTask != null)
					task.OutlineLevel =  task.ParentTask.OutlineLevel + 1;
			}
		}

		public void ConstructViews()
		{
			ConstructViews(false);
		}
		#endregion

	}
}
