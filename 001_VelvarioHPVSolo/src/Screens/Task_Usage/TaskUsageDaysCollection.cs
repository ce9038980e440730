using System.Collections;

namespace Velvario.HPV_Solo.Screens.Task_Usage
{
	/// <summary>
	/// The day cells of one usage row, kept sorted by their key.
	/// </summary>
	public class TaskUsageDaysCollection
	{
		private readonly SortedList mDays = new SortedList();

		public TaskUsageDay this[string mKey]
		{
			get { return (TaskUsageDay)mDays[mKey]; }
		}

		public int Count
		{
			get { return mDays.Count; }
		}

		public void Add(string mKey, TaskUsageDay mDay)
		{
			mDays.Add(mKey, mDay);
		}

		public bool ContainsKey(string mKey)
		{
			return mDays.ContainsKey(mKey);
		}

		/// <summary>
		/// The place of the cell at this position in key order.
		/// </summary>
		public TaskUsageDayInfo GetByIndex(int index)
		{
			return new TaskUsageDayInfo((TaskUsageDay)mDays.GetByIndex(index));
		}
	}
}
