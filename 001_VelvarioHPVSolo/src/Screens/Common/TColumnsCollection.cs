/*
 * Holds the grid's column wrappers in order, one per column of a table, and keeps that table's
 * column list in step when columns are removed. The full constructor may register an auto-filter
 * per column, then wraps each column, marking only the first one as first. Refresh rebuilds the
 * wrappers from the same table. One shared height is stored here and pushed to every held column
 * and to each inserted one.
 */
using System;
using System.Collections;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Screens.Common
{
	public class TColumnsCollection: System.Collections.CollectionBase, IDisposable
	{
		public GridControl ParentGrid;

		private Table mTable;
		private int mHeight;

		/// <summary>
		/// Setting the height also applies it to every column already held, so held and later
		/// inserted columns agree.
		/// </summary>
		public int Height
		{
			set
			{
				mHeight = value;
				foreach(TColumn mColumn in List)
				{
					mColumn.Height = mHeight;
				}
			}
			get
			{
				return mHeight;
			}
		}

		public void SelectAll()
		{
			foreach(TColumn mColumn in List)
			{
				mColumn.Selected = true;
			}
		}
		public TColumn this[int index]
		{
			get
			{
				return  (TColumn)List[index];
			}
			set
			{
				List[index] = value;
			}
		}


		public TColumnsCollection(GridControl grid):base()
		{
			ParentGrid = grid;
		}


		public TColumnsCollection(GridControl grid, Table _Table, int _Height):base()
		{
            // Auto-filter entries are added only when the upper view has an auto-filter and the
            // grid has a file, one per table column, keyed by field type.
            if ((Global.app.upperView != null) && (Global.app.upperView.View != null) && (Global.app.upperView.View.AutoFilter != null))
            {
                if (grid.mFile != null)
                {
                    foreach (Column mColumn in _Table.Columns)
                    {
                        ColumnAutoFilter cAuto = new ColumnAutoFilter(grid.mFile,
                                            AutoFilterListItemGenericTag.GenericInformationTypes.EmptyColumn,
                                            mColumn.FieldType, grid.mView.ItemsType, grid.mView.ScreenType);

                        Global.app.upperView.View.AutoFilter.AddColumn(mColumn.FieldType, cAuto);
                    }
                }
            }


			ParentGrid = grid;
			bool firstColumn = true;
			foreach(Column mColumn in _Table.Columns)
			{
				List.Add(new TColumn(ParentGrid, mColumn, firstColumn));
				firstColumn = false;
			}

			mTable = _Table;
			// Set through the property after the list is built, so every new column gets this
			// height.
			Height = _Height;
		}


		public void   Refresh()
		{
			bool firstColumn = true;

			List.Clear();
			foreach(Column mColumn in mTable.Columns)
			{
				List.Add(new TColumn(ParentGrid, mColumn, firstColumn));
				firstColumn = false;
			}

			// Assumes the table has at least one column; the first rebuilt column is pinned as
			// fixed.
			this[0].Fixed = true;
		}

		/// <summary>
		/// Removing first shifts later indexes, so the column lands just before afterColumn: with
		/// A,B,C,D, moving A after C gives B,A,C,D. Remove also takes the column out of the table.
		/// </summary>
		public void Move(TColumn mColumn, TColumn afterColumn)
		{
			if(mColumn != afterColumn)
			{
				Remove(mColumn);
				Insert(IndexOf(afterColumn), mColumn);
			}
		}


		public int IndexOf(TColumn mColumn)
		{
			return List.IndexOf(mColumn);
		}




		public void Insert(int index, TColumn column)
		{
			column.Height = Height;
			List.Insert(index,column);
		}

		public void Remove(TColumn mColumn)
		{
			List.Remove(mColumn);
			mTable.Columns.Remove(mColumn.GetColumnBase());
		}public void RemoveAt(int index)
		{
			// One index is used for both lists, so wrappers and table columns must be in the same
			// order.
			List.RemoveAt(index);
			mTable.Columns.RemoveAt(index);
		}

		/// <summary>
		/// This is a shallow copy: the list can be changed freely, but the columns in it are the
		/// same objects.
		/// </summary>
		public System.Collections.ArrayList GetListClone()
		{
			return (System.Collections.ArrayList) this.InnerList.Clone();
		}

		public System.Collections.ArrayList GetList()
		{
			return this.InnerList;
		}

		public void DisposeAutoFilterButtons()
		{
			if(this.InnerList != null)
			{
				foreach(TColumn mColumn in this.InnerList)
				{
					if(mColumn.AutoFilterButton != null)
					{
						mColumn.AutoFilterButton.Dispose();
					}
					
				}
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
            if (this.InnerList != null)
            {
                foreach (TColumn c in this.InnerList)
                {
                    c.Dispose();
                }
            }
        }

		#endregion
	}
}
