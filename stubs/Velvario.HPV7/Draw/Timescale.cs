// Replacement, written for this project, of part of the plan library Velvario.HPV7: a view's timescale.
using System;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// One tier of a timescale: its unit, how many units one label covers, the label format and
	/// alignment. A value type: "BottomTier = MiddleTier" copies the settings, and each tier changes alone.
	/// </summary>
	public struct TimescaleTier
	{
		public UnitsTypes Units;
		public int Count;
		/// <summary>Label format: an ID of the date pattern's timescale samples.</summary>
		public int Label;
		/// <summary>Text alignment as StringAlignment: 0 near, 1 center, 2 far.</summary>
		public int Align;
		public bool TickLines;
		public bool UseFiscalYear;

		public TimescaleTier(UnitsTypes units, int count, int label, int align, bool tickLines)
		{
			Units = units;
			Count = count;
			Label = label;
			Align = align;
			TickLines = tickLines;
			UseFiscalYear = false;
		}
	}

	/// <summary>
	/// The timescale of a view: up to three tiers (Show 1: middle only, 2: middle and bottom, 3: all),
	/// the width of a bottom unit in percent (Size), and how non-working time is shaded.
	/// </summary>
	public class Timescale
	{
		/// <summary>Height in pixels of one tier of the header.</summary>
		public static int mTierHeight = 17;
		/// <summary>Minimum width in pixels of a bottom unit at 100% in a Gantt chart.</summary>
		public static int GANTT_DEFAULT_SIZE = 20;
		/// <summary>Minimum width in pixels of a bottom unit at 100% in a usage view (wide enough for its numbers).</summary>
		public static int USAGE_DEFAULT_SIZE = 50;

		public TimescaleTier TopTier;
		public TimescaleTier MiddleTier;
		public TimescaleTier BottomTier;

		private int mShow = 2;
		private int mHeightRows = 2;
		/// <summary>True when the header keeps its height (HeightRows) whatever the number of tiers shown.</summary>
		public bool HeightFixed;
		/// <summary>Bottom unit width in percent of the unit's natural width.</summary>
		public int Size = 100;
		/// <summary>Minimum unit width in pixels, set by the screen (GANTT_DEFAULT_SIZE or USAGE_DEFAULT_SIZE).</summary>
		private int mMinSize = GANTT_DEFAULT_SIZE;
		public bool ScaleSeparator = true;
		/// <summary>First month (1-12) of the fiscal year.</summary>
		public int YearStart = 1;
		/// <summary>First day of the week, as DayOfWeek (0 = Sunday).</summary>
		public int WeekStart = 0;

		/// <summary>Unique ID of the base calendar whose non-working time is shaded (-1: none chosen).</summary>
		public int Calendar = -1;
		/// <summary>Index of that calendar in the timescale dialog's list.</summary>
		public int CalendarIndex;
		/// <summary>Colour of the non-working shade: index into the timescale dialog's colour list (0 automatic).</summary>
		public int Color;
		/// <summary>Pattern of the non-working shade (see DrawShape.ScreenGantt.GetHatchBrush).</summary>
		public int Pattern = 3;
		/// <summary>0: shade behind the bars, 1: in front of them, 2: not drawn (TimescaleDraw).</summary>
		public int Draw = TimescaleDraw.BackTasks;

		public Timescale(UnitsTypes top, int topCount, UnitsTypes middle, int middleCount, UnitsTypes bottom, int bottomCount, int show)
		{
			TopTier = new TimescaleTier(top, topCount, DefaultLabel(3, top), 1, true);
			MiddleTier = new TimescaleTier(middle, middleCount, DefaultLabel(2, middle), 0, true);
			BottomTier = new TimescaleTier(bottom, bottomCount, DefaultLabel(1, bottom), 1, true);
			mShow = show;
			mHeightRows = show;
		}

		/// <summary>The Gantt chart's timescale: weeks over days.</summary>
		public Timescale() : this(UnitsTypes.MONTH, 1, UnitsTypes.WEEK, 1, UnitsTypes.DAY, 1, 2)
		{
		}

		private static MPPDatePattern mPatterns;

		/// <summary>The label a tier (1 bottom, 2 middle, 3 top) shows by default for the units.</summary>
		private static int DefaultLabel(int tier, UnitsTypes units)
		{
			if (mPatterns == null)
				mPatterns = new MPPDatePattern(null);
			return mPatterns.GetTimescaleDefaultID(tier, units);
		}

		/// <summary>Number of tiers shown (1 to 3).</summary>
		public int Show
		{
			get { return mShow; }
			set { mShow = Math.Max(1, Math.Min(3, value)); }
		}

		/// <summary>Height of the header in tier rows; at least Show.</summary>
		public int HeightRows
		{
			get { return Math.Max(mHeightRows, mShow); }
			set { mHeightRows = value; }
		}

		public int MinSize
		{
			get { return mMinSize; }
			set { mMinSize = value; }
		}

		public bool ShowTopTier { get { return mShow >= 3; } }
		public bool ShowMiddleTier { get { return true; } }
		public bool ShowBottomTier { get { return mShow >= 2; } }

		/// <summary>True when the bottom tier repeats the middle tier (same units and count).</summary>
		public bool Same
		{
			get { return BottomTier.Units == MiddleTier.Units && BottomTier.Count == MiddleTier.Count; }
		}

		/// <summary>Height of the header in pixels.</summary>
		public int Height
		{
			get { return HeightRows * mTierHeight; }
		}

		/// <summary>Height of one shown tier: the header height shared by the shown tiers.</summary>
		private int TierBand
		{
			get { return Height / mShow; }
		}

		// Top and bottom pixel of each tier in the header. A hidden tier has no height, at the
		// edge where it would sit (the top tier above the middle one, the bottom tier below it).
		public int TopTopTier { get { return 0; } }
		public int BottomTopTier { get { return ShowTopTier ? TierBand : 0; } }
		public int TopMiddleTier { get { return BottomTopTier; } }
		public int BottomMiddleTier { get { return TopMiddleTier + TierBand; } }
		public int TopBottomTier { get { return BottomMiddleTier; } }
		public int BottomBottomTier { get { return ShowBottomTier ? TopBottomTier + TierBand : TopBottomTier; } }

		// First month of the year for each tier: the fiscal year's when the tier counts fiscal years.
		public int TopYearStartMonth { get { return TopTier.UseFiscalYear ? YearStart : 1; } }
		public int MiddleYearStartMonth { get { return MiddleTier.UseFiscalYear ? YearStart : 1; } }
		public int BottomYearStartMonth { get { return BottomTier.UseFiscalYear ? YearStart : 1; } }

		/// <summary>A copy (all settings are values, the tiers included).</summary>
		public Timescale Clone()
		{
			return (Timescale)MemberwiseClone();
		}

		/// <summary>Takes over every setting of the other timescale.</summary>
		public void Copy(Timescale other)
		{
			Timescale t = other;
			TopTier = t.TopTier;
			MiddleTier = t.MiddleTier;
			BottomTier = t.BottomTier;
			mShow = t.mShow;
			mHeightRows = t.mHeightRows;
			HeightFixed = t.HeightFixed;
			Size = t.Size;
			mMinSize = t.mMinSize;
			ScaleSeparator = t.ScaleSeparator;
			YearStart = t.YearStart;
			WeekStart = t.WeekStart;
			Calendar = t.Calendar;
			CalendarIndex = t.CalendarIndex;
			Color = t.Color;
			Pattern = t.Pattern;
			Draw = t.Draw;
		}

		/// <summary>
		/// Takes over what sets the width of the time columns (tiers' units and counts, Size), so that a
		/// lower pane lines up with the upper one.
		/// </summary>
		public void CopySize(Timescale other)
		{
			Size = other.Size;
			CopyUnits(ref TopTier, other.TopTier);
			CopyUnits(ref MiddleTier, other.MiddleTier);
			CopyUnits(ref BottomTier, other.BottomTier);
		}

		private static void CopyUnits(ref TimescaleTier to, TimescaleTier from)
		{
			if (to.Units != from.Units)
				to.Label = from.Label;
			to.Units = from.Units;
			to.Count = from.Count;
		}
	}
}
