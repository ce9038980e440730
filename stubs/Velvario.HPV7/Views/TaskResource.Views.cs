// Replacement, written for this project, of what the views of the Velvario.HPV7 library keep on tasks and resources.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	public partial class Task
	{
		/// <summary>The group level whose header row this task is (null for the plan's tasks).</summary>
		public Group.GroupBy GroupStyle;
		/// <summary>True for the header rows a group makes.</summary>
		public bool IsCreatedByAGroupStyle;
		/// <summary>The names of the views whose filter highlights the task.</summary>
		public ArrayList Highlighted = new ViewNames();
	}

	public partial class Resource
	{
		public Group.GroupBy GroupStyle;
		public bool IsCreatedByAGroupStyle;
		public ArrayList Highlighted = new ViewNames();
	}
}

namespace Velvario.HPV7.Mpp
{
	/// <summary>A list of view names that holds each name once.</summary>
	internal class ViewNames : ArrayList
	{
		public override int Add(object value)
		{
			int i = IndexOf(value);
			return i >= 0 ? i : base.Add(value);
		}
	}
}
