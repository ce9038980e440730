using System.Collections.Generic;

namespace Velvario.HPV_Solo.Sources.Controls
{
	/// <summary>
	/// The header row of a GridPanel: its columns from left to right. Several grids may share one.
	/// </summary>
	public class Header
	{
		private readonly List<GridColumn> mColumns = new List<GridColumn>();

		public void Add(GridColumn mColumn)
		{
			mColumns.Add(mColumn);
		}

		internal int Count
		{
			get { return mColumns.Count; }
		}

		internal GridColumn this[int index]
		{
			get { return mColumns[index]; }
		}
	}
}
