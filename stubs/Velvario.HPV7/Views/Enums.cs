// Replacement, written for this project, of the view kinds of the Velvario.HPV7 library.
namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// The screen a view is shown on. The value is also the index of the view's picture in the
	/// view bar (MainSolo's imageListShortcuts: 0 combination, 1 Gantt chart, 2 network diagram,
	/// 5 task sheet, 7 resource sheet, 8 resource graph, 13 calendar, 14 task usage, 15 resource
	/// usage), so the names of one screen share one value.
	/// </summary>
	public enum ScreenTypes
	{
		/// <summary>No screen of its own: a combination view (two panes), or no view.</summary>
		Unknown = 0,
		Gantt = 1,
		GANTT_CHART = 1,
		GanttChart = 1,
		SGanttChart = 1,
		HDGantt = 1,
		Network = 2,
		NETWORK_DIAGRAM = 2,
		NetworkDiagram = 2,
		/// <summary>The task sheet; its text styles are the TaskUsage branch of TextStyles.</summary>
		Task = 5,
		TaskSheet = 5,
		SPLIT = 5,
		TaskUsage = 5,
		ResourceS = 7,
		ResourceSheet = 7,
		VIEW_RESOURCE_ACTIVITY_SHEET = 7,
		Resource = 8,
		Calendar = 13,
		/// <summary>Task usage: tasks with their assignments (resources) as child rows.</summary>
		TaskU = 14,
		Task_Usage = 14,
		TaskSheetWithResAssignments = 14,
		/// <summary>Resource usage: resources with their assignments (tasks) as child rows.</summary>
		ResourceU = 15,
		ResourceUsage = 15,
		RESOURCE_USAGE = 15,
		Resource_Usage = 15,
		/// <summary>Screens this viewer does not have; no view of the global file uses them.</summary>
		ControlGantt = 16,
		TimelineUpper = 17,
		TeamPlanner = 18,
		Task_Allocation = 19,
		/// <summary>Every screen (the report page settings).</summary>
		ALL = 20
	}

	/// <summary>
	/// The kind of item a view, table, filter, group or column holds.
	/// </summary>
	public enum ClassType
	{
		Task = 0,
		TASK = 0,
		Type_Task = 0,
		TaskColumn = 0,
		/// <summary>Views listed in the first group of the View menu (the task views).</summary>
		Single = 0,
		Resource = 1,
		RESOURCE = 1,
		Type_Resource = 1,
		ResourceColumn = 1,
		ResourceUsage = 1,
		ResourceAssignment = 2,
		Project = 3
	}

	/// <summary>
	/// The view a plan was last drawn in (MPPFile.ActiveView).
	/// </summary>
	public enum ViewTypes
	{
		NetworkDiagram = 2
	}
}
