/*
 * Builds and holds the ordered list of grid rows (TRow) that a GridControl shows, one row per
 * task, resource or assignment item it is given. ShareConstructor is used by two of the
 * constructors and works in three passes. First, on a resource usage screen, it may add the
 * unassigned resource with its unassigned tasks. Next it turns each input item into a row, adding
 * child assignment rows after tasks or resources depending on the screen type. Last it links rows
 * into parent and sub-row trees through the ParentItem recorded under the view's name. Highlight
 * flags one row by index, and Dispose disposes every row held.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Screens.Common
{
	/// <summary>
	/// Summary description for TRowsCollection.
	/// </summary>
	public class TRowsCollection : System.Collections.CollectionBase,IDisposable
	{
		/// <summary>
		/// Grid passed to every TRow created here; ShareConstructor also overwrites its ScreenType.
		/// </summary>
		public GridControl ParentGrid;
		/// <summary>
		/// Columns whose GetList() result is handed to each TRow this collection creates.
		/// </summary>
		private TColumnsCollection mColumns;
		/// <summary>
		/// -1 means no row is highlighted.
		/// </summary>
		private int mHighlight = -1;
		public int Highlight
		{
			get
			{
				return mHighlight;
			}
			// Clears the Highlighted flag on the previous row before flagging the new one. An
			// index of -1, or one at or past Count, is stored but touches no row: setting 5 with 3
			// rows records 5 and flags nothing.
			set
			{
				if(mHighlight!=-1 && mHighlight<Count) this[mHighlight].Highlighted = false;
				mHighlight = value;
				if(mHighlight!=-1 && mHighlight<Count) this[mHighlight].Highlighted = true;
			}
		}

		/// <summary>
		/// Wraps the value in a new top-level TRow with no parent row and no assignment.
		/// </summary>
		public void Add(object _Value)
		{
			List.Add(new TRow(ParentGrid,_Value,mColumns.GetList(),null,null));
		}

		/// <summary>
		/// Creates an empty collection with no rows; rows come only through Add.
		/// </summary>
		public TRowsCollection(GridControl grid,TColumnsCollection _Columns)
		{
			mColumns = _Columns;
			ParentGrid = grid;
		}

		public TRowsCollection(GridControl grid,ArrayList _Rows,TColumnsCollection _Columns,bool _ShowProjectSummary)
		{
			ShareConstructor(grid,_Rows,_Columns,_ShowProjectSummary,ScreenTypes.Unknown);
		}

		public TRowsCollection(GridControl grid,ArrayList _Rows,TColumnsCollection _Columns,bool _ShowProjectSummary,ScreenTypes ScreenType)
		{
			ShareConstructor(grid,_Rows,_Columns,_ShowProjectSummary,ScreenType);
		}

		public void ShareConstructor(GridControl grid,ArrayList _Rows,TColumnsCollection _Columns,bool _ShowProjectSummary,ScreenTypes ScreenType)
		{
			// Empty when the grid has no view. The name is the key for every ParentItem lookup,
			// and an empty name skips the hierarchy pass at the end.
			string viewName = (grid.mView!=null) ? grid.mView.Name : "";

			ParentGrid = grid;
			// The grid's screen type is always replaced, so the four-argument constructor leaves
			// the grid at ScreenTypes.Unknown.
			ParentGrid.ScreenType = ScreenType;

			mColumns = _Columns;
			ArrayList columns = mColumns.GetList();

			#region Add Unassigned item, which will be top level for all items not auto filtered
			if(ScreenType==ScreenTypes.ResourceUsage && grid.mView!=null && grid.mView.Group.IsNoGroup) // Note: Other screen types do not have implemented the Unassigned Row yet
			{
				bool add = true;
				Resource uR = Global.app.UnassignedRes;
				add = ParentGrid.mView.Filter.Passes(uR);
				add = add && ParentGrid.mView.AutoFilter.Passes(uR);
				// In the lower view the unassigned row is added only when the caller's first item
				// is the unassigned resource itself; an empty row list adds nothing.
				if(grid.ScreenControlParent==Global.app.lowerView)
				{
					if(_Rows.Count>0)
						add = add && _Rows[0]==uR;
					else
						add = false;
				}
				if(add)
				{
					ArrayList uAssignmentTasks = new ArrayList();
					// When the auto filter passes the unassigned resource by default, every
					// unassigned task is taken without being tested against the filter.
					bool passByDefault = ParentGrid.mView.AutoFilter.PassesByDefault(uR);
					foreach(Task task in Global.app.mFile.AllTasks)
					{
						if(task.IsUnassigned)
						{
							// AutoFilter Task
							if( passByDefault || ParentGrid.mView.AutoFilter.Passes(task) )
							{
								uAssignmentTasks.Add(task);
							}
						}

					}
					if(uAssignmentTasks.Count>0)
					{
						// The unassigned resource row sits at level 1, and each task row below it
						// carries the task's first resource assignment. These rows never enter the
						// hash, so later items cannot find them as parent rows.
						TRow uRow = uRow = new TRow(ParentGrid,uR,columns,null,null);
						uRow.Level = 1;
						List.Add(uRow);

						// Add the rows for the tasks
						foreach(Task task in uAssignmentTasks)
						{
							// Add the TRow
							TRow newRow = new TRow(ParentGrid,task,columns,uRow,task.ResourceAssignments[0]);
							List.Add(newRow);
						}
					}
				}
			}
			#endregion


			// Maps each input item to its row so that later assignments and sub-resources can find
			// their parent row. A duplicate item in _Rows makes Hashtable.Add throw.
			Hashtable hash = new Hashtable();
			foreach(Object obj in _Rows)
			{
				// Skips the unassigned resource in the lower view of a resource usage screen,
				// because only the block above may add it there.
				if(grid.ScreenControlParent!=Global.app.lowerView || obj!=Global.app.UnassignedRes || grid.ScreenControlParent.View.ScreenType != ScreenTypes.ResourceUsage)
				{
					// On the task sheet with assignments only Task items get rows of their own;
					// assignment rows are generated beneath each task.
					if(!(ScreenType==ScreenTypes.TaskSheetWithResAssignments && !(obj is Task)))
					{
						TRow parentRow;
						TRow newRow;
						if(obj is ResourceAssignment)
						{
							// Looks the parent row up by the assignment's ParentItem for this
							// view; it is null when that item has no row yet.
							parentRow = (TRow)hash[((ResourceAssignment)obj).ParentItem[viewName]];
							newRow = new TRow(ParentGrid,((ResourceAssignment)obj).Task,columns,parentRow,obj);
						}
						else if(obj is Resource)
						{
							parentRow = null;
							// A sub-resource's level is one deeper than its parent row's level; a
							// resource whose parent has no row keeps its default level.
							if(((Resource)obj).ParentItem[viewName]!=null)
								parentRow = (TRow)hash[((Resource)obj).ParentItem[viewName]];
							newRow = new TRow(ParentGrid,obj,columns,null,null);
							if(parentRow!=null)
								newRow.Level = parentRow.Level + 1;
						}
						else
						{
							newRow = new TRow(ParentGrid,obj,columns,null,null);
						}
						hash.Add(obj,newRow);

						List.Add(newRow);

						// Resource Rows
						if(ScreenType==ScreenTypes.TaskSheetWithResAssignments && obj is Task && !((Task)obj).IsNull)
						{
							Task task = ((Task)obj);
							if(task.ResourceAssignments!=null && task.ResourceAssignments.Count>0)
							{
								foreach(ResourceAssignment assignment in task.ResourceAssignmentsSorted())
								{
									if(assignment.Resource!=null && ParentGrid.mView.AutoFilter.Passes(assignment))
									{
										TRow resRow = new TRow(ParentGrid,assignment.Resource,columns,newRow,assignment);

										List.Add(resRow);
									}
								}
							}
						}

						// Assignment rows for resources
						if(ScreenType == ScreenTypes.ResourceUsage && obj is Resource && grid.mView!=null && !grid.ScreenControlParent.HasGroupAssignmentsApplied)
						{
							Resource resource = (Resource)obj;
							if(resource.ResourceAssignments!=null && resource.ResourceAssignments.Count>0)
							{
								foreach(ResourceAssignment assignment in resource.ResourceAssignments)
								{
									if(assignment!=null && ParentGrid.mView.AutoFilter.Passes(assignment))
									{
										TRow assignmentRow = new TRow(ParentGrid,assignment.Task,columns,newRow,assignment);

										List.Add(assignmentRow);
									}
								}
							}
						}
					}
				}
			}
			// Now setup the hierarchy
			if(viewName != "")
			{
				if(ParentGrid.mView.ItemsType==ClassType.Task)
				{
					// The rows may not hold unique items, so only the first row of each item is used.
					Hashtable reHash = new Hashtable();
					// Only the earliest row for each UniqueID is kept, so where several rows carry
					// the same item only that one gets a parent and sub-rows.
					foreach(TRow mRow in List)
					{
						if (mRow.Tag is Task && !reHash.ContainsKey(((Task)mRow.Tag).UniqueID))
							reHash.Add(((Task)mRow.Tag).UniqueID,mRow);
					}
					// Task rows get Parent and SubRows here but keep the Level they already had;
					// the resource branch below also sets Level.
					foreach(TRow mRow in reHash.Values)
					{
						Task task = (Task)mRow.Tag;
						Task parentItem = (Task)task.ParentItem[viewName];
						if(parentItem!=null && reHash.Contains(parentItem.UniqueID))
						{
							TRow row = (TRow)reHash[parentItem.UniqueID];
							mRow.Parent = row;
							row.SubRows.Add(mRow);
						}
					}
				}
				else
				{
					Hashtable reHash = new Hashtable();
					foreach(TRow mRow in List)
					{
						if (mRow.Tag is Resource && !reHash.ContainsKey(((Resource)mRow.Tag).UniqueID))
							reHash.Add(((Resource)mRow.Tag).UniqueID,mRow);
					}
					// Example: a resource whose parent row has Level 2 gets Level 3.
					foreach(TRow mRow in reHash.Values)
					{
						Resource res = (Resource)mRow.Tag;
						Resource parentItem = (Resource)res.ParentItem[viewName];
						if(parentItem!=null && reHash.Contains(parentItem.UniqueID))
						{
							TRow row = (TRow)reHash[parentItem.UniqueID];
							mRow.Parent = row;
							row.SubRows.Add(mRow);
							mRow.Level = row.Level + 1;
						}
					}
				}
			}

			// Removes the row at index 0 when the first input item is the task with UniqueID 0 and
			// the project summary is not to be shown.
			if(!_ShowProjectSummary && List.Count>0 &&  _Rows.Count>0 && (_Rows[0] is Task) && ((Task)_Rows[0]).UniqueID==0)
				List.RemoveAt(0);
		}

		/// <summary>
		/// ArrayList.Clone is shallow: callers can reorder or drop entries without changing this
		/// collection, but the TRow objects are shared.
		/// </summary>
		public ArrayList GetListClone()
		{
			ArrayList cloneList = (ArrayList)InnerList.Clone();
			return cloneList;
		}

		/// <summary>
		/// Returns the live inner list, so changes made through it bypass CollectionBase's On*
		/// hooks.
		/// </summary>
		public ArrayList GetList()
		{
			return InnerList;
		}

		public TRow this[int index]
		{
			get
			{
				return (TRow)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		public int IndexOf(TRow mRow)
		{
			return InnerList.IndexOf(mRow);
		}

		/// <summary>
		/// Disposes each row but leaves the rows in the list.
		/// </summary>
		public void Dispose()
		{
			if(InnerList!=null)
			{
				foreach(TRow mRow in InnerList)
				{
					mRow.Dispose();
				}
			}
		}
	}
}
