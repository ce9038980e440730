// Replacement, written for this project, of part of the plan library Velvario.HPV7: gridlines and layout of a view.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// One kind of gridline: its line type (0 none, 1 solid, 2 dotted, 3 dashed, 4 long dashes) and
	/// colour (0-15, 16 automatic), and for rows and columns every SInterval-th line in SType/SColor.
	/// </summary>
	public struct GridlinesDetails
	{
		public int Type;
		public int Color;
		public int SInterval;
		public int SType;
		public int SColor;

		public GridlinesDetails(int type, int color)
		{
			Type = type;
			Color = color;
			SInterval = 0;
			SType = 0;
			SColor = 0;
		}
	}

	/// <summary>The gridlines of a view (ViewData.GGridlines).</summary>
	public class Gridlines
	{
		public const int Gray = 14;
		public const int Silver = 15;
		public const int Blue = 5;
		public const int Black = 0;

		public GridlinesDetails GanttRows = new GridlinesDetails(0, Silver);
		public GridlinesDetails BarRows = new GridlinesDetails(0, Silver);
		public GridlinesDetails TopTierColumn = new GridlinesDetails(1, Gray);
		public GridlinesDetails MiddleTierColumn = new GridlinesDetails(0, Silver);
		public GridlinesDetails BottomTierColumn = new GridlinesDetails(0, Silver);
		public GridlinesDetails CurrentDate = new GridlinesDetails(2, Blue);
		public GridlinesDetails SheetRows = new GridlinesDetails(1, Silver);
		public GridlinesDetails SheetColumns = new GridlinesDetails(1, Silver);
		public GridlinesDetails TitleVertical = new GridlinesDetails(1, Gray);
		public GridlinesDetails TitleHorizontal = new GridlinesDetails(1, Gray);
		public GridlinesDetails PageBreaks = new GridlinesDetails(0, Black);
		public GridlinesDetails ProjectStart = new GridlinesDetails(0, Silver);
		public GridlinesDetails ProjectFinish = new GridlinesDetails(0, Silver);
		public GridlinesDetails StatusDate = new GridlinesDetails(0, Silver);

		public Gridlines Clone()
		{
			return (Gridlines)MemberwiseClone();
		}
	}

	/// <summary>How links are drawn in a Gantt chart (Layout dialog: no links, arrows onto the bar, S-shaped to the bar's start).</summary>
	public enum LinkTypeEnum
	{
		None = 0,
		STRAIGHT_LINES = None,
		ALL_PATHS = 1,
		OPEN_PATHS = 2,
		Angled = OPEN_PATHS
	}

	/// <summary>The layout of a Gantt chart view (ViewData.GLayout): bars, links, dates on bars, drawings.</summary>
	public class GanttLayout
	{
		/// <summary>Bar height in pixels at 100%.</summary>
		public int BarHeight = 12;
		/// <summary>Date format of dates shown on bars: an OptionsViewDate ID, 255 for the program's default.</summary>
		public int DateFormatType = 255;
		public LinkTypeEnum LinkType = LinkTypeEnum.ALL_PATHS;
		public bool ShowDrawings = true;
		public bool RoundBars = true;
		public bool AllwaysRollup;
		public bool HideRollup;
		public bool ShowSplit = true;
		/// <summary>The bar styles (GanttBarStyle), drawn in this order: a later style is drawn over an earlier one.</summary>
		public ArrayList BarStyles = new ArrayList();

		public GanttLayout()
		{
		}

		/// <summary>The layout of the Gantt chart with the usual bar styles.</summary>
		public static GanttLayout GanttChart()
		{
			GanttLayout l = new GanttLayout();
			l.BarStyles.AddRange(GanttBarStyle.GanttChartStyles());
			return l;
		}

		/// <summary>A deep copy (the bar styles are copied).</summary>
		public GanttLayout Clone()
		{
			GanttLayout l = (GanttLayout)MemberwiseClone();
			l.BarStyles = new ArrayList();
			foreach (GanttBarStyle s in BarStyles)
				l.BarStyles.Add(s.Clone());
			return l;
		}
	}
}
