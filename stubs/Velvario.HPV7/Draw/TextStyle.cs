// Replacement, written for this project, of part of the plan library Velvario.HPV7: text styles of the views.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velvario.HPV7.Mpp
{
	/// <summary>Index of each text style in a Gantt chart view's TextStyles.</summary>
	public enum GanttStyles
	{
		Noncritical = 0,
		Critical = 1,
		Milestone = 2,
		Summary = 3,
		Project = 4,
		Marked = 5,
		Highlight = 6,
		Header = 7,
		ExternalTask = 8,
		TierThree = 9,
		TierTwo = 10,
		TierOne = 11
	}

	/// <summary>Index of each text style in a task sheet (with assignments) view's TextStyles.</summary>
	public enum TaskSheetStyles
	{
		Noncritical = 0,
		Critical = 1,
		Milestone = 2,
		Summary = 3,
		Project = 4,
		Marked = 5,
		Highlight = 6,
		Header = 7,
		Assignment = 8,
		TierThree = 9,
		TierTwo = 10,
		TierOne = 11
	}

	/// <summary>Index of each text style in a task usage view's TextStyles.</summary>
	public enum TaskUsageStyles
	{
		Noncritical = 0,
		Critical = 1,
		Milestone = 2,
		Summary = 3,
		Project = 4,
		Marked = 5,
		Highlight = 6,
		Header = 7,
		External = 8
	}

	/// <summary>Index of each text style in a resource sheet or resource usage view's TextStyles.</summary>
	public enum ResourceUsageStyles
	{
		Under = 0,
		Over = 1,
		Task = 2,
		Highlight = 3,
		Header = 4,
		TierOne = 5,
		TierTwo = 6,
		TierThree = 7
	}

	/// <summary>Key of the entry of Format.TextStyles that applies to every field of an item.</summary>
	public enum TextStylesType
	{
		Default = -1
	}

	/// <summary>
	/// A text style: font, text colour and cell background. Colours are indexes of the 16 project
	/// colours (DrawShape.ScreenGantt.GetColor); 16 means automatic (black text, white background).
	/// </summary>
	public class TextStyle
	{
		public const int Automatic = 16;

		private string mFontName;
		private float mFontSize;
		private int mColor;
		private int mBackColor;
		private int mBackPattern;
		private bool mBold, mItalic, mUnderline;

		public TextStyle(string fontName, float fontSize, int color, int backColor, int backPattern, bool bold, bool italic, bool underline)
		{
			mFontName = fontName;
			mFontSize = fontSize;
			mColor = color;
			mBackColor = backColor;
			mBackPattern = backPattern;
			mBold = bold;
			mItalic = italic;
			mUnderline = underline;
		}

		public string FontName { get { return mFontName; } }
		public float FontSize { get { return mFontSize; } }
		public bool Bold { get { return mBold; } }
		public bool Italic { get { return mItalic; } }
		public bool Underline { get { return mUnderline; } }
		/// <summary>The colour numbers and pattern, as TextStyleEx names them (for saving the style).</summary>
		public int color { get { return mColor; } }
		public int backColor { get { return mBackColor; } }
		public int backPattern { get { return mBackPattern; } }

		public FontStyle Style
		{
			get
			{
				FontStyle s = FontStyle.Regular;
				if (mBold) s |= FontStyle.Bold;
				if (mItalic) s |= FontStyle.Italic;
				if (mUnderline) s |= FontStyle.Underline;
				return s;
			}
		}

		/// <summary>A new font of the style (the caller owns it).</summary>
		public Font CellFont
		{
			get { return new Font(mFontName, mFontSize, Style); }
		}

		public Color CellColor
		{
			get { return mColor >= Automatic ? Color.Black : DrawShape.ScreenGantt.GetColor(mColor); }
		}

		/// <summary>The cell background: the background colour in the style's pattern over white.</summary>
		public HatchBrush CellBackground
		{
			get
			{
				Color back = mBackColor >= Automatic ? Color.White : DrawShape.ScreenGantt.GetColor(mBackColor);
				Color white = Color.White;
				return DrawShape.ScreenGantt.GetHatchBrush(mBackPattern, ref back, ref white);
			}
		}

		public TextStyle Clone()
		{
			return (TextStyle)MemberwiseClone();
		}

		private static TextStyle Plain()
		{
			return new TextStyle("Arial", 8f, Automatic, Automatic, 1, false, false, false);
		}

		private static TextStyle Bold8()
		{
			return new TextStyle("Arial", 8f, Automatic, Automatic, 1, true, false, false);
		}

		private static TextStyle Colored(int color)
		{
			return new TextStyle("Arial", 8f, color, Automatic, 1, false, false, false);
		}

		/// <summary>The default text styles of a Gantt chart, by GanttStyles.</summary>
		public static TextStyle[] GanttChartStyles()
		{
			TextStyle[] a = new TextStyle[12];
			for (int i = 0; i < a.Length; i++)
				a[i] = Plain();
			a[(int)GanttStyles.Summary] = Bold8();
			a[(int)GanttStyles.Project] = Bold8();
			a[(int)GanttStyles.Highlight] = Colored(5);
			a[(int)GanttStyles.ExternalTask] = Colored(14);
			return a;
		}

		/// <summary>The default text styles of a task sheet (with assignments), by TaskSheetStyles.</summary>
		public static TextStyle[] TaskSheetStyles()
		{
			TextStyle[] a = new TextStyle[12];
			for (int i = 0; i < a.Length; i++)
				a[i] = Plain();
			a[(int)Mpp.TaskSheetStyles.Summary] = Bold8();
			a[(int)Mpp.TaskSheetStyles.Project] = Bold8();
			a[(int)Mpp.TaskSheetStyles.Highlight] = Colored(5);
			a[(int)Mpp.TaskSheetStyles.Assignment] = new TextStyle("Arial", 8f, Automatic, Automatic, 1, false, true, false);
			return a;
		}

		/// <summary>The default text styles of the task usage view, by TaskUsageStyles.</summary>
		public static TextStyle[] TaskUsageStyles()
		{
			TextStyle[] a = new TextStyle[9];
			for (int i = 0; i < a.Length; i++)
				a[i] = Plain();
			a[(int)Mpp.TaskUsageStyles.Summary] = Bold8();
			a[(int)Mpp.TaskUsageStyles.Project] = Bold8();
			a[(int)Mpp.TaskUsageStyles.Highlight] = Colored(5);
			a[(int)Mpp.TaskUsageStyles.External] = Colored(14);
			return a;
		}

		/// <summary>The default text styles of the resource sheet and resource usage views, by ResourceUsageStyles.</summary>
		public static TextStyle[] ResourceStyles()
		{
			TextStyle[] a = new TextStyle[8];
			for (int i = 0; i < a.Length; i++)
				a[i] = Plain();
			a[(int)ResourceUsageStyles.Over] = new TextStyle("Arial", 8f, 1, Automatic, 1, true, false, false);
			a[(int)ResourceUsageStyles.Highlight] = Colored(5);
			return a;
		}

		/// <summary>A copy of a view's styles (the styles themselves never change, so they are shared).</summary>
		public static TextStyle[] Copy(TextStyle[] styles)
		{
			return styles == null ? null : (TextStyle[])styles.Clone();
		}
	}

	/// <summary>A text style stored for one item (task or resource) in one view.</summary>
	public class TextStyleEx
	{
		public string FontName;
		public float FontSize;
		public int color;
		public int backColor;
		public int backPattern;
		public bool Bold;
		public bool Italic;
		public bool Underline;

		public TextStyleEx(string fontName, float fontSize, int color, int backColor, int backPattern, bool bold, bool italic, bool underline)
		{
			FontName = fontName;
			FontSize = fontSize;
			this.color = color;
			this.backColor = backColor;
			this.backPattern = backPattern;
			Bold = bold;
			Italic = italic;
			Underline = underline;
		}
	}

	/// <summary>
	/// What one task or resource has of its own in one view (Task.Styles[view name]): its number of
	/// rows (0: the table's) and text styles by field (TextStylesType.Default for all fields).
	/// </summary>
	public class Format
	{
		public int Rows;
		public Hashtable TextStyles = new Hashtable();

		public bool HasTextStyles
		{
			get { return TextStyles.Count > 0; }
		}
	}
}
