/*
 * Holds usage rows in a list in the order they were added, read back by index.
 */
using System.Collections.Generic;

namespace Velvario.HPV_Solo.Screens.Task_Usage
{
	/// <summary>
	/// The rows of a usage view, top to bottom.
	/// </summary>
	public class TaskUsageInfoCollection
	{
		private readonly List<TaskUsageInfo> mItems = new List<TaskUsageInfo>();

		public TaskUsageInfo this[int index]
		{
			get { return mItems[index]; }
		}

		public int Count
		{
			get { return mItems.Count; }
		}

		public void Add(TaskUsageInfo mItem)
		{
			mItems.Add(mItem);
		}

		/// <summary>
		/// Removing a row moves every later row up one index; an index outside 0 to Count - 1
		/// throws.
		/// </summary>
		public void RemoveAt(int index)
		{
			mItems.RemoveAt(index);
		}

		public void Clear()
		{
			mItems.Clear();
		}
	}
}
