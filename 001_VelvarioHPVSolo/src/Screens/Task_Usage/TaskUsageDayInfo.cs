using System.Drawing;

namespace Velvario.HPV_Solo.Screens.Task_Usage
{
	/// <summary>
	/// Where one day cell of a usage row is drawn. Setting the location moves the cell itself.
	/// </summary>
	public class TaskUsageDayInfo
	{
		private readonly TaskUsageDay mDay;

		public TaskUsageDayInfo(TaskUsageDay mDay)
		{
			this.mDay = mDay;
		}

		public Point location
		{
			get { return mDay.location; }
			set { mDay.location = value; }
		}

		public Size size
		{
			get { return mDay.size; }
		}
	}
}
