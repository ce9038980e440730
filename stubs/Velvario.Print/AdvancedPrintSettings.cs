// Replacement, written for this project, of the library Velvario.Print: the print settings of a view or of the reports.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.PrintEngine;

namespace Velvario.Print
{
	/// <summary>
	/// The page setup of one view (or of the reports): paper, orientation, margins, scaling, header and footer,
	/// legend, borders, dates and the view options of the page setup dialog. The header and footer texts are the
	/// view's own (ViewData.Header_RTF_* / Footer_RTF_*); they are printed inside the margins, above and below the
	/// area the view prints in.
	/// </summary>
	public class AdvancedPrintSettings : IDisposable
	{
		/// <summary>The kinds of page the settings are for, told apart by the view's screen type.</summary>
		internal enum Kind { Report, Gantt, Usage, Network, TaskSheet, ResourceSheet, Calendar, ResourceGraph }

		private const int TextPad = 3;

		private ViewData mViewData;
		private Kind mKind;
		private PrinterSettings mPrinterSettings;
		private PageSettings mPageSettings;
		private int mHeaderHeight;
		private int mFooterHeight;
		private static Font mFont;
		private static RichTextBox mRtf;

		public int AdjustTo = 100;
		public Size FitTo = new Size(1, 1);
		public Point FitToZoom = new Point(100, 100);
		public ScalingType Scaling;
		public BordersType Borders = BordersType.All;
		public int FirstPageNumber = 1;
		public int Current_Page;
		public int Total_Pages;
		public LegendType PrintLegend = LegendType.None;
		public bool PrintAllColumns;
		public bool PrintColumns;
		public int PrintColumnsCount = 1;
		public bool PrintLeftColumnOfPagesOnly;
		public bool PrintNotes;
		public bool PrintBlankPages = true;
		public bool PrintTitle = true;
		public int PrintMonthsPerPage = 1;
		public bool ShowAdditional;
		public AdditionalType ShowAdditionalType = AdditionalType.LastPage;
		public TimescaleType Timescale;
		public DateTime TimescaleStart;
		public DateTime TimescaleFinish;

		// What the page setup dialog offers for these settings.
		public bool HasBorder;
		public bool HasPageNumber;
		public bool HasPrintButton;
		public bool HasPrintPreviewButton;
		public bool HasScaling;
		public bool HasScalingFitInto;

		// Images the views keep their header, footer and legend drawings in between pages.
		public Bitmap Hdr_Image;
		public Bitmap Ftr_Image;
		public Graphics Hdr_Graphics;
		public Graphics Ftr_Graphics;
		public Graphics Lgd_Graphics;

		/// <summary>
		/// Settings for the given screen type. ViewData (a view's settings) gets that view's defaults and shows
		/// every option of its kind in the page setup dialog; DEFAULT starts with plain defaults and offers only
		/// what the caller turns on with the Has* flags.
		/// </summary>
		public AdvancedPrintSettings(SettingType type, ScreenTypes screen, ViewData view)
		{
			mViewData = view;
			mKind = KindOf(screen);
			mPrinterSettings = new PrinterSettings();
			mPageSettings = (PageSettings)mPrinterSettings.DefaultPageSettings.Clone();
			Scaling = NormalScaling;
			Timescale = WholeTimescale;
			TimescaleStart = TimescaleAllStart;
			TimescaleFinish = TimescaleAllFinish;
			if (type != SettingType.DEFAULT)
			{
				HasBorder = HasPageNumber = HasPrintButton = HasPrintPreviewButton = HasScaling = true;
				HasScalingFitInto = mKind != Kind.Calendar && mKind != Kind.ResourceGraph;
				if (mKind == Kind.Gantt)
					PrintLegend = LegendType.TopOfPage;
				if (mKind == Kind.Network)
					PrintLegend = LegendType.Expanded;
			}
		}

		internal static Kind KindOf(ScreenTypes screen)
		{
			switch (screen)
			{
				case ScreenTypes.Gantt: return Kind.Gantt;
				case ScreenTypes.TaskU: return Kind.Usage;
				case ScreenTypes.ResourceU: return Kind.Usage;
				case ScreenTypes.Network: return Kind.Network;
				case ScreenTypes.Task: return Kind.TaskSheet;
				case ScreenTypes.ResourceS: return Kind.ResourceSheet;
				case ScreenTypes.Calendar: return Kind.Calendar;
				case ScreenTypes.Resource: return Kind.ResourceGraph;
				default: return Kind.Report;
			}
		}

		internal Kind PageKind
		{
			get { return mKind; }
		}

		public ViewData ViewData
		{
			get { return mViewData; }
		}

		public MPPFile mFile
		{
			get { return mViewData == null ? null : mViewData.mFile; }
		}

		/// <summary>The scaling the view reads as normal size (100%).</summary>
		internal ScalingType NormalScaling
		{
			get
			{
				switch (mKind)
				{
					case Kind.Network: return ScalingType.ActualSize;
					case Kind.TaskSheet: return ScalingType.AdjustTo_PercentagePages;
					case Kind.ResourceSheet: return ScalingType.Pixels;
					case Kind.Gantt:
					case Kind.Usage: return ScalingType.None;
					default: return ScalingType.AdjustTo;
				}
			}
		}

		/// <summary>The scaling the view reads as "adjust to AdjustTo percent".</summary>
		internal ScalingType AdjustScaling
		{
			get
			{
				switch (mKind)
				{
					case Kind.Network: return ScalingType.Fromat;
					case Kind.ResourceSheet: return ScalingType.Proportional;
					default: return ScalingType.AdjustTo;
				}
			}
		}

		/// <summary>The timescale value the view reads as "the whole plan".</summary>
		internal TimescaleType WholeTimescale
		{
			get
			{
				switch (mKind)
				{
					case Kind.Calendar: return TimescaleType.All;
					case Kind.ResourceGraph: return TimescaleType.Mpp;
					case Kind.TaskSheet: return TimescaleType.FullProject;
					case Kind.ResourceSheet: return TimescaleType.Working;
					default: return TimescaleType.AllTaskDuration;
				}
			}
		}

		public DateTime TimescaleAllStart
		{
			get { return mFile == null ? DateTime.Today : mFile.ProjectHeader.StartDate; }
		}

		public DateTime TimescaleAllFinish
		{
			get { return mFile == null ? DateTime.Today : mFile.ProjectHeader.FinishDate; }
		}

		public Margins GetMargins()
		{
			return (Margins)mPageSettings.Margins.Clone();
		}

		/// <summary>
		/// The printer with these settings' paper, orientation and margins as its DefaultPageSettings (Mono keeps
		/// the one DefaultPageSettings object of a PrinterSettings, so the views' later reads see them).
		/// </summary>
		public PrinterSettings GetPrinterSettings()
		{
			PageSettings page = mPrinterSettings.DefaultPageSettings;
			page.Landscape = mPageSettings.Landscape;
			page.Margins = (Margins)mPageSettings.Margins.Clone();
			page.PaperSize = mPageSettings.PaperSize;
			return mPrinterSettings;
		}

		/// <summary>Takes the paper, orientation and margins of the given page.</summary>
		public void SetPageSettings(PageSettings page)
		{
			mPageSettings.Landscape = page.Landscape;
			mPageSettings.Margins = (Margins)page.Margins.Clone();
			mPageSettings.PaperSize = page.PaperSize;
		}

		/// <summary>A copy of the page these settings print on, for a print document.</summary>
		internal PageSettings CreatePageSettings()
		{
			PageSettings page = (PageSettings)GetPrinterSettings().DefaultPageSettings.Clone();
			page.PrinterSettings = mPrinterSettings;
			return page;
		}

		/// <summary>Height of the legend printed over a page width, at the zoom of FitToZoom.</summary>
		public int GetLegendHeight(int width)
		{
			int height = mKind == Kind.Network ? 130 : 100;
			return Math.Max(40, height * FitToZoom.Y / 100);
		}

		#region Header and footer

		private static Font HFFont
		{
			get
			{
				if (mFont == null)
					mFont = new Font("Arial", 9f);
				return mFont;
			}
		}

		/// <summary>The plain text of a header or footer part given as RTF or as plain text.</summary>
		internal static string PlainText(string text)
		{
			if (text == null)
				return "";
			if (!text.StartsWith("{\\rtf"))
				return text;
			if (mRtf == null)
				mRtf = new RichTextBox();
			mRtf.Rtf = text;
			return mRtf.Text;
		}

		private static int LineCount(string text)
		{
			string plain = PlainText(text).TrimEnd('\r', '\n');
			return plain.Length == 0 ? 0 : plain.Split('\n').Length;
		}

		/// <summary>
		/// Sets Height to what the three parts need (at least the value it comes with), or 0 when all are empty.
		/// </summary>
		public void MeasureHF(string Left, string Center, string Right, ref int Height)
		{
			int lines = Math.Max(LineCount(Left), Math.Max(LineCount(Center), LineCount(Right)));
			if (lines == 0)
				Height = 0;
			else
				Height = Math.Max(Height, lines * HFFont.Height + 2 * TextPad);
		}

		/// <summary>The text of a part with its codes replaced by this page's values.</summary>
		internal string ExpandCodes(string text, MPPFile file)
		{
			string s = PlainText(text).TrimEnd('\r', '\n');
			s = s.Replace("&[Pages]", Total_Pages.ToString());
			s = s.Replace("&[Page]", Current_Page.ToString());
			s = s.Replace("&[Date]", DateTime.Now.ToShortDateString());
			s = s.Replace("&[Time]", DateTime.Now.ToShortTimeString());
			if (file != null)
			{
				s = s.Replace("&[Project Title]", file.ProjectHeader.ProjectTab);
				s = s.Replace("&[Company]", file.ProjectHeader.Company);
				s = s.Replace("&[Manager]", file.ProjectHeader.Manager);
			}
			if (mViewData != null)
				s = s.Replace("&[View]", mViewData.Name);
			return s;
		}

		/// <summary>
		/// Draws the left, centre and right parts of a header or footer in the box (0, 0, Width, Height) of the
		/// Graphics, after clearing it to white when Clear is set.
		/// </summary>
		public void DrawHF(Graphics g, MPPFile file, string Left, string Center, string Right, int Width, int Height, bool Clear)
		{
			if (Clear)
				g.Clear(Color.White);
			RectangleF box = new RectangleF(TextPad, TextPad, Width - 2 * TextPad, Height - 2 * TextPad);
			StringFormat format = new StringFormat(StringFormatFlags.NoClip);
			format.LineAlignment = StringAlignment.Center;
			string[] parts = { Left, Center, Right };
			StringAlignment[] alignments = { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
			for (int i = 0; i < 3; i++)
			{
				string text = ExpandCodes(parts[i], file);
				if (text.Length == 0)
					continue;
				format.Alignment = alignments[i];
				g.DrawString(text, HFFont, Brushes.Black, box, format);
			}
			format.Dispose();
		}

		#endregion

		#region Pages

		/// <summary>
		/// Measures the view's header and footer and takes their heights from UsefulPageSize, so the view lays
		/// its pages out in the area PrintPage leaves it.
		/// </summary>
		public void PrintStart(ref Size UsefulPageSize)
		{
			mHeaderHeight = 0;
			mFooterHeight = 0;
			if (mViewData != null)
			{
				MeasureHF(mViewData.Header_RTF_Left, mViewData.Header_RTF_Center, mViewData.Header_RTF_Right, ref mHeaderHeight);
				MeasureHF(mViewData.Footer_RTF_Left, mViewData.Footer_RTF_Center, mViewData.Footer_RTF_Right, ref mFooterHeight);
			}
			UsefulPageSize.Height -= mHeaderHeight + mFooterHeight;
		}

		/// <summary>
		/// Prints the page's header, footer and border (page Current_Page of Total_Pages) and replaces e with
		/// one whose MarginBounds is the area left between header and footer, where the view prints page index.
		/// </summary>
		public void PrintPage(ref PrintPageEventArgs e, IPrintable doc, int index)
		{
			Graphics g = e.Graphics;
			Rectangle m = e.MarginBounds;
			if (mHeaderHeight > 0)
			{
				DrawHFAt(g, m.Left, m.Top, m.Width, mHeaderHeight, mViewData.Header_RTF_Left, mViewData.Header_RTF_Center, mViewData.Header_RTF_Right);
				g.DrawLine(Pens.Black, m.Left, m.Top + mHeaderHeight - 1, m.Right - 1, m.Top + mHeaderHeight - 1);
			}
			if (mFooterHeight > 0)
			{
				DrawHFAt(g, m.Left, m.Bottom - mFooterHeight, m.Width, mFooterHeight, mViewData.Footer_RTF_Left, mViewData.Footer_RTF_Center, mViewData.Footer_RTF_Right);
				g.DrawLine(Pens.Black, m.Left, m.Bottom - mFooterHeight, m.Right - 1, m.Bottom - mFooterHeight);
			}
			if (Borders == BordersType.All)
				g.DrawRectangle(Pens.Black, m.Left, m.Top, m.Width - 1, m.Height - 1);
			Rectangle area = new Rectangle(m.Left, m.Top + mHeaderHeight, m.Width, m.Height - mHeaderHeight - mFooterHeight);
			e = new PrintPageEventArgs(g, area, e.PageBounds, e.PageSettings);
		}

		private void DrawHFAt(Graphics g, int x, int y, int width, int height, string left, string center, string right)
		{
			GraphicsState state = g.Save();
			g.TranslateTransform(x, y);
			g.IntersectClip(new Rectangle(0, 0, width, height));
			DrawHF(g, mFile, left, center, right, width, height, false);
			g.Restore(state);
		}

		#endregion

		public void Dispose()
		{
			if (Hdr_Graphics != null) Hdr_Graphics.Dispose();
			if (Ftr_Graphics != null) Ftr_Graphics.Dispose();
			if (Lgd_Graphics != null) Lgd_Graphics.Dispose();
			if (Hdr_Image != null) Hdr_Image.Dispose();
			if (Ftr_Image != null) Ftr_Image.Dispose();
			Hdr_Graphics = Ftr_Graphics = Lgd_Graphics = null;
			Hdr_Image = Ftr_Image = null;
		}
	}
}
