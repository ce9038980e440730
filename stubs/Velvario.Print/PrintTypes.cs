// Replacement, written for this project, of the library Velvario.Print: the kinds of print settings.
namespace Velvario.Print
{
	/// <summary>What a set of print settings is for: a view's pages, the page setup dialog, or the reports.</summary>
	public enum SettingType
	{
		DEFAULT,
		PageLayout,
		ViewData
	}

	/// <summary>
	/// How the pages are scaled. Each view reads its own three names: normal size, adjusted to a percentage,
	/// or fitted to a number of pages (FitTo). Gantt and usage views: None, AdjustTo, FitTo; network diagram:
	/// ActualSize, Fromat, FitTo; task sheet: AdjustTo_PercentagePages, AdjustTo, FitTo; resource sheet:
	/// Pixels, Proportional, FitTo; calendar and resource graph read AdjustTo only.
	/// </summary>
	public enum ScalingType
	{
		None,
		AdjustTo,
		FitTo,
		ActualSize,
		Fromat,
		AdjustTo_PercentagePages,
		Pixels,
		Proportional,
		OneUp,
		Scaled,
		NTo
	}

	/// <summary>
	/// The dates printed: Dates (TimescaleStart to TimescaleFinish), or the whole plan under the name the view
	/// reads: AllTaskDuration (Gantt and usage views), All (calendar), Mpp (resource graph), FullProject (task
	/// sheet), Working (resource sheet), Full.
	/// </summary>
	public enum TimescaleType
	{
		Dates,
		All,
		AllTaskDuration,
		Full,
		FullProject,
		Mpp,
		Working
	}

	/// <summary>
	/// Where the legend is printed. Gantt chart: TopOfPage (every page), LegendPageOnly (a page of its own), None.
	/// Network diagram: Expanded (every page), SeparatePageBottom (a page of its own), CornerOnly/None (none).
	/// </summary>
	public enum LegendType
	{
		None,
		TopOfPage,
		LegendPageOnly,
		BelowTable,
		LegendPage,
		Expanded,
		SeparatePageBottom,
		CornerOnly,
		NewPage
	}

	/// <summary>Borders printed around the page.</summary>
	public enum BordersType
	{
		None,
		All
	}

	/// <summary>When the calendar prints the tasks that did not fit in the days: after every page, or after the last.</summary>
	public enum AdditionalType
	{
		Always,
		LastPage
	}
}
