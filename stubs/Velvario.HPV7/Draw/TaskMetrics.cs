// Replacement, written for this project, of part of the plan library Velvario.HPV7: where a task's bar begins and which link ends it has.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// How a task's bars sit on the chart (Task.Metrics): Start is the number of days the earliest of
	/// its bars begins before the task's start; ShapeStart, ShapeMiddle and ShapeFinish hold, by view
	/// name, 1 when the task's main bar in that view has a start shape, a middle bar or a finish shape
	/// (0 otherwise), which is where links attach.
	/// </summary>
	public class TaskMetrics
	{
		public double Start;
		public Hashtable ShapeStart = new Hashtable();
		public Hashtable ShapeMiddle = new Hashtable();
		public Hashtable ShapeFinish = new Hashtable();
	}
}
