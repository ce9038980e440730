/*
 * Models one row of a tree-shaped grid, bound to a Task or Resource in Tag, with an optional
 * second object in Tag2 that the usage screens read as an assignment. The constructor links the
 * row into its parent's SubRows and derives its type, file and level from the bound object and
 * screen type. It also creates one TCell per column, registered on both the row and the column.
 * Layout values (height, indent, visibility, plus/minus box) are computed on demand from the
 * parent chain, the grid's view and the file's project header. Text, field ID and cell type
 * lookups delegate to the bound object, with field IDs remapped when a row appears inside the
 * other object's usage screen.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Velvario.Print;
using Velvario.HPV7.Mpp;
using System.Text;
using System.Globalization;

namespace Velvario.HPV_Solo.Screens.Common
{
	/// <summary>
	/// Summary description for TRow.
	/// </summary>
	public class TRow : IDisposable
	{
		/// <summary>
		/// Set from Tag's type in the constructor; if Tag is neither a Task nor a Resource it stays
		/// TASK, the zero value.
		/// </summary>
		private enum RowType { TASK, RESOURCE };
		RowType Type;
		public GridControl ParentGrid;
		public ArrayList Cells;
		public TRow Parent;
		public ArrayList SubRows;
		public bool _Selected;
		public bool Highlighted;
		bool _Expanded;
		/// <summary>
		/// Cache of the descendant count; -1 means not yet computed. Once computed it is kept.
		/// </summary>
		int _NumberOfChildren = -1;
		public int Level;
		public object Tag;
		public object Tag2;
		public Velvario.HPV7.Mpp.MPPFile mppFile;
		/// <summary>
		/// Number of text lines this row spans; Height multiplies it by RowHeight, and SetRows may
		/// raise it.
		/// </summary>
		public int Rows = 1;

		public int RowHeight
		{
			get
			{
				// Uses 19 when there is no grid or view, otherwise the larger of the view's
				// minimum row height and bar height. For example, 17 and 21 give 21.
				return ((ParentGrid == null)||(ParentGrid.ScreenControlParent.View == null))
					?19:Math.Max(ParentGrid.ScreenControlParent.View.MinRowHeight
					,ParentGrid.ScreenControlParent.View.GLayout.BarHeight);
			}
		}

		public int NumberOfChildren
		{
			get
			{
				if (_NumberOfChildren == -1)
				{
					int n = 0;
					if (SubRows!=null)
					{
						foreach (TRow subRow in SubRows)
						{
							// Each subrow counts itself plus all its descendants. For example, two
							// children, one of which has three children, give (0+1)+(3+1)=5.
							n += subRow.NumberOfChildren + 1;
						}
					}
					_NumberOfChildren = n; 
					return n;
				}
				else
					return _NumberOfChildren;
			}
		}

		public bool Selected
		{			
			get{ return _Selected; }
			// Keeps each cell's flag and the grid's SelectedCells in step, adding a cell only if
			// it is missing, then repaints the grid and its child controls.
			set
			{ 
				_Selected = value;
				foreach (TCell cell in Cells)
				{
					cell.Selected = value;
					if (ParentGrid != null)
					{
						if(value)
						{
							if (!ParentGrid.SelectedCells.Contains(cell))
							{
								ParentGrid.SelectedCells.Add(cell);
							}
						}						
						else
						{
							ParentGrid.SelectedCells.Remove(cell);
						}
					}
				}
				ParentGrid.Invalidate(true);
			}
		}

		public bool Visible
		{
			get
			{
				// A row is visible when it has no parent or its parent is both visible and
				// expanded. The check recurses, so any collapsed ancestor hides the row.
				return !(Parent != null && !(Parent.Visible && Parent.Expanded));
			}
		}
		public bool Expanded
		{
			get
			{
				return _Expanded;
			}
			set
			{
				_Expanded = value;
			}
		}

		public bool HasPlusMinus
		{
			get
			{
				// A box is drawn for rows with subrows, an unloaded subproject, or, in task views,
				// a summary task, and only while outline symbols are enabled.
				return ((SubRows.Count > 0 || MustLoadSubProject ) || 
					(ParentGrid.mView != null && ParentGrid.mView.ItemsType == ClassType.TASK 
					&& Tag is Task && ((Task)Tag).Summary.Bool)) 
					&& ShowOutlineSymbols;
			}
		}
        
		public int Indent
		{
			get
			{
				// 14 pixels per level, plus one extra level when the project summary row is shown.
				// For example, level 2 gives 42 with the summary and 28 without.
				return (ShowProjectSummary)?(Level + 1) * 14:Level * 14;
			}
		}

		public int Height
		{
			get
			{
				return Rows * RowHeight;
			}
		}

        public bool ShowProjectSummary
        {
            get
            {
                return (mppFile != null && mppFile.ProjectHeader.ShowProjectSummaryTask);
            }
        }

        public bool ShowOutlineSymbols
        {
            get
            {
                // With no file, outline symbols and name indenting both default to on.
                return (mppFile == null || mppFile.ProjectHeader.ShowOutlineSymbol);
            }
        }

        public bool IndentName
        {
            get
            {
                return (mppFile == null || mppFile.ProjectHeader.IndentName);
            }
        }

        public bool MustLoadSubProject
		{
			get
			{
				// True only for task rows whose task is a subproject not yet loaded.
				if ((this.Type == RowType.TASK && 
					this.Tag != null && 
					((Task)this.Tag).IsSubproject && 
					!((Task)this.Tag).IsSubprojectLoaded))
					return true;
				else 
					return false;
			}
		}

		public TRow(GridControl grid, object _Value, ArrayList _Columns,TRow _ParentRow
			, object _Tag2)
		{
			ParentGrid = grid;
			Tag = _Value;
			Tag2 = _Tag2;
			SubRows = new ArrayList();
			Parent = null;
            Parent = _ParentRow;
            if (Parent != null)
			{
				// Adds the row to its parent's list, so subrows keep the order in which they were
				// constructed.
				Parent.SubRows.Add(this);
			}

            Task t;
			if (Tag != null)
			{
				if (Tag is Task)
				{
					Type = RowType.TASK;
					t = (Task)Tag;
                    mppFile = t.ParentFile;
					if(ParentGrid.ScreenType == ScreenTypes.Resource_Usage)
					{
						// In resource usage, task rows nest under resource rows, so the level
						// comes from the parent chain, with 1 at the top. Elsewhere the task's
						// outline level is used, and a null task gets 0 or 1 depending on the
						// project summary.
						Level = (Parent != null)?Parent.Level + 1:1;
					}
					else
					{
                        Level = (t.IsNull) ? ((ShowProjectSummary) ? 0 : 1) : t.OutlineLevel;
					}
					Expanded = !t.IsSubproject;
				}
				if (Tag is Resource)
				{
                    mppFile = ((Resource)Tag).ParentFile;
					Type = RowType.RESOURCE;
                    if (ParentGrid.ScreenType == ScreenTypes.Resource_Usage || 
						ParentGrid.UseLevel)
					{
						Level = (Parent != null)?Parent.Level + 1:1;
					}
					else
					{
						// A parentless resource row outside these cases keeps level 0.
						if (Parent != null)
						{
							Level = Parent.Level + 1;
						}
					}
				}
			}
			// Every row ends construction expanded, whatever the bound object is.
			Expanded = true;
			SetRows();
			Cells = new ArrayList();
            TCell cell;
			foreach (TColumn c in _Columns)
			{
				cell = new TCell(c, this);
				cell.Tag = Tag;						            
				// Only the first column's cell is marked fixed.
				cell.Fixed = (Cells.Count == 0);
				Cells.Add(cell);
				c.Cells.Add(cell);
			}
		}

		/// <summary>
		/// Only Gantt, network diagram and task sheet views change Rows. The bar rows plus the text
		/// lines above and below each bar give the base count. That count is compared with the
		/// task's per-view style rows when set, else with the table row height, and the larger
		/// wins. For example, 1 bar row with 1 line above and 0 below gives 2, so a table height of
		/// 1 yields Rows = 2.
		/// </summary>
		public void SetRows()
		{
			if(ParentGrid.mView != null)
			{
				if (ParentGrid.mView.ScreenType == ScreenTypes.GanttChart ||
                    ParentGrid.mView.ScreenType == ScreenTypes.NetworkDiagram ||
					ParentGrid.mView.ScreenType == ScreenTypes.TaskSheet)
				{
					int r = 0;
					if(Tag is Task)
					{
						Task t = (Task)Tag;
						if(t.Styles.Contains(ParentGrid.mView.Name))
						{
							r = ((Format)t.Styles[ParentGrid.mView.Name]).Rows;
						}
					}
					int res = ParentGrid.mView.BarRows;
					for(int i = 0; i  < ParentGrid.mView.BarRows; i++)
					{
						res += ParentGrid.mView.TextTop[i] + ParentGrid.mView.TextBottom[i];
					}
					int gr = ParentGrid.mView.Table.RowHeight;
					Rows = (r == 0) ? Math.Max(res, gr) : Math.Max(res,r);
				}
			}
		}

        public string GetText(int mFieldType, bool IsFixed)
		{
			string s = "";
			// Field 65535 always yields an empty string.
			if(mFieldType != 65535)
			{
                if (Tag != null && Tag is Task)
				{
					Task t = (Task)Tag;
					// A null task yields text only for field 23; other fields stay empty.
					if(!t.IsNull || mFieldType == 23)
					{
                        if (ParentGrid != null && ParentGrid.ScreenType == ScreenTypes.Resource_Usage)
						{
							// In resource usage, a task row shows its assignment's values read
							// from the resource side; without an assignment in Tag2 the text stays
							// empty.
							if(Tag2 != null && Tag2 is ResourceAssignment)
							{
								ResourceAssignment ra = (ResourceAssignment)Tag2;
								s = ra.GetAssignmetFieldText(mFieldType, ra
									,Velvario.HPV7.Mpp.ClassType.RESOURCE
									, ParentGrid.DatePattern, Global.lang);
							}
						}
						else
						{
							s = t.GetTaskFieldText(mFieldType, ParentGrid.DatePattern, Global.lang);
							// Tools > Options > View > Show outline number: the name follows the task's outline number.
							if (mFieldType == 14 && mppFile.ProjectHeader.ShowOutlineNumber && t.OutlineNumber != "")
								s = t.OutlineNumber + " " + s;
						}
					}
				}
				if(Tag != null && Tag is Resource)
				{
                    Resource r = (Resource)Tag;
                    if (ParentGrid != null && ParentGrid.ScreenType == ScreenTypes.Task_Usage)
                    {
                        if (Tag2 != null && Tag2 is ResourceAssignment)
                        {
                            ResourceAssignment ra = (ResourceAssignment)Tag2;
                            s = ra.GetAssignmetFieldText(mFieldType, ra
                                , Velvario.HPV7.Mpp.ClassType.TASK
                                , ParentGrid.DatePattern, Global.lang);
                        }
                    }
                    else
                    {
                        // A null resource yields text only for field 0.
                        if (!r.IsNull || mFieldType == 0)
                        {
                            s = r.GetResourceFieldText(mFieldType, ParentGrid.DatePattern, Global.lang);
                        }
                    }
				}
			}
			return s;
		}

		/// <summary>
		/// Remaps field IDs for task rows in resource usage and resource rows in task usage; all
		/// other rows and unlisted IDs return the input. For example, a task row in resource usage
		/// maps 1 to 14.
		/// </summary>
		public int GetFieldID(int mFieldType)
		{
			int r = mFieldType;
			if(mFieldType != 65535)
			{
                if (Tag != null && Tag is Task && ParentGrid != null && ParentGrid.ScreenType == ScreenTypes.Resource_Usage)
				{
					switch(mFieldType)
					{
						case 0 : r = 23; break;
						case 1 : r = 14; break;
						case 13 : r = 0; break;
						case 12 : r = 5; break;
					}
				}
				if(Tag != null && Tag is Resource  && ParentGrid != null && ParentGrid.ScreenType == ScreenTypes.Task_Usage)
				{
					switch(mFieldType)
					{
						case 0 : r = 13; break;
						case 5 : r = 12; break;
						case 14 : r = 1; break;
						case 23 : r = 0; break;
						case 29 : r = 29; break;
						case 35 : r = 265; break;
						case 36 : r = 262; break;
					}
				}
			}
			return r;
		}

		public Type GetCellType(int mFieldType)
		{
			// Object when Tag is neither a Task nor a Resource.
			Type r = typeof(Object);
            if (Tag != null && Tag is Velvario.HPV7.Mpp.Task)
			{
                Velvario.HPV7.Mpp.Task t = (Velvario.HPV7.Mpp.Task)Tag;
                r = t.GetTaskFieldType(mFieldType);
			}
			if(Tag != null && Tag is Resource)
			{
                Resource resc = (Resource)Tag;
                r = resc.GetResourceFieldType(mFieldType);
			}
			return r;
		}

		public override string ToString()
		{
			StringBuilder row = null;
			if(Cells.Count > 0)
			{
				row = new StringBuilder(Cells[0].ToString());
                // Joins cell texts with the current culture's list separator and ends with a
                // newline. For example, "A" and "B" with "," give "A,B" plus a newline. A row
                // without cells yields just a newline.
                for (int j = 1; j < Cells.Count; j++)
                {
                    row.Append(CultureInfo.CurrentCulture.TextInfo.ListSeparator.ToString());
                    row.Append(Cells[j].ToString());
                }
                row.Append(Environment.NewLine);
			}
			return (row != null)?row.ToString():Environment.NewLine;
		}

		public void Dispose()
		{
			// Only empties this row's list; the constructor also added each cell to its column's
			// Cells list.
			Cells.Clear();
		}
	}
}
