/*
 * Builds a task report from the open project file and prints or previews it through
 * System.Drawing.Printing. The constructor picks a Report subclass from the requested type, runs
 * Fill and then DrawStart, and shows a warning instead when the report is missing or empty;
 * otherwise it wires a PrintDocument to the page handlers and a custom print controller. The
 * report is a virtual table whose pixel size comes from column widths and task heights. Each
 * PrintPage call draws the slice starting at the report's StartPoint and then the header, and
 * StartPoint moves right across horizontal pages and then down. BeginPrint restores the saved
 * start point, so preview and print each begin at the top.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices ;
using System.Windows.Forms ;
using Velvario.HPV7.Mpp ;
using System.Threading;

using Velvario.HPV_Solo.Utils;

namespace Velvario.HPV_Solo.Report {

	/// <summary>
	/// Holds one report plus the print document, page counter and mode flag that the print event
	/// handlers share.
	/// </summary>
	public class PrintUtilityReports : IDisposable {

		/// <summary>
		/// Start point of the report right after DrawStart, copied back into the report by every
		/// BeginPrint so each run starts from it.
		/// </summary>
		private System.Drawing.Point savePoint ;
		/// <summary>
		/// Stored page setup that supplies printer settings and margins for both preview and print.
		/// </summary>
		private Velvario.Print.AdvancedPrintSettings mAPS ;

		#region DEVMODE struct
		/// <summary>
		/// Sequential layout of the Win32 DEVMODE block, read directly from the printer's HDEVMODE
		/// memory in PrintPreview to get the custom paper width and length.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
			internal struct DEVMODE {

			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
			public string dmDeviceName;

			[MarshalAs(UnmanagedType.U2)]
			public short dmSpecVersion;

			[MarshalAs(UnmanagedType.U2)]
			public short dmDriverVersion;

			[MarshalAs(UnmanagedType.U2)]
			public short dmSize;

			[MarshalAs(UnmanagedType.U2)]
			public short dmDriverExtra;

			[MarshalAs(UnmanagedType.U4)]
			public int dmFields; 

			[MarshalAs(UnmanagedType.I2)]
			public short dmOrientation;  //Select orientation: landscape or portrait.

			[MarshalAs(UnmanagedType.I2)]
			public short dmPaperSize;  //Indicates the size of the paper to print on. 

			[MarshalAs(UnmanagedType.I2)]
			public short dmPaperLength;

			[MarshalAs(UnmanagedType.I2)]
			public short dmPaperWidth;   //Paper width, in tenths of a millimeter. 

			[MarshalAs(UnmanagedType.I2)]
			public short dmScale; 

			[MarshalAs(UnmanagedType.I2)]
			public short dmCopies;  //Retrieves or sets the number of copies of the document to be printed.

			[MarshalAs(UnmanagedType.I2)]
			public short dmDefaultSource; 

			[MarshalAs(UnmanagedType.I2)]
			public short dmPrintQuality;

			[MarshalAs(UnmanagedType.I2)]
			public short dmColor;  //Switch between color and monochrome on color printers.

			[MarshalAs(UnmanagedType.I2)]
			public short dmDuplex;  //Retrieves or sets a value indicating whether a document is to be printed one- or two-sides

			[MarshalAs(UnmanagedType.I2)]
			public short dmYResolution;

			[MarshalAs(UnmanagedType.I2)]
			public short dmTTOption;

			[MarshalAs(UnmanagedType.I2)]
			public short dmCollate;

			[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)]
			public string dmFormName;

			[MarshalAs(UnmanagedType.U2)]
			public short dmLogPixels;  //Retrieves or sets the number of pixels per logical inch.

			[MarshalAs(UnmanagedType.U4)]
			public int dmBitsPerPel;

			[MarshalAs(UnmanagedType.U4)]
			public int dmPelsWidth;

			[MarshalAs(UnmanagedType.U4)]
			public int dmPelsHeight;

			[MarshalAs(UnmanagedType.U4)]
			public int dmNup;

			[MarshalAs(UnmanagedType.U4)]
			public int dmDisplayFrequency;

			[MarshalAs(UnmanagedType.U4)]
			public int dmICMMethod;

			[MarshalAs(UnmanagedType.U4)]
			public int dmICMIntent;

			[MarshalAs(UnmanagedType.U4)]
			public int dmMediaType;

			[MarshalAs(UnmanagedType.U4)]
			public int dmDitherType;

			[MarshalAs(UnmanagedType.U4)]
			public int dmReserved1;

			[MarshalAs(UnmanagedType.U4)]
			public int dmReserved2;
		}
		#endregion

		public enum PrintType { Print, PrintPreview } ;
		private ArrayList Tasks = new ArrayList() ;
		private PrintUtilityReports.ReportTypes ReportType ;

		/// <summary>
		/// Warning shown when there is nothing to print; SetLanguage may replace it with a
		/// dictionary entry.
		/// </summary>
		private string mMessageNoPrint = "There is no data for you to print.\n\nMost likely, the filter applied to your view or report does not display any tasks or\nresources. Velvario Project Viewer does not print views or reports on which no tasks\nor resources are displayed.";
		#region fileds
		private System.Drawing.Printing.PrintDocument mPrintDoc = null ;
		private PageSettings mPageSettings = new PageSettings();
		private PrinterSettings mPrinterSettings = new PrinterSettings();
		private int mPageNumber ;

		/// <summary>
		/// Chooses how PrintPage builds its rectangles; PrintPreview sets it to PrintPreview, and
		/// UController switches it to Print when a print starts.
		/// </summary>
		private PrintType mPrintType =  PrintType.PrintPreview ;
		#endregion
		private MainSolo hpvui;

		public enum ReportTypes {

			NotImplemented = 0,

			Overview = 1 ,
			Overview_TopLevelTasks = 2,

			CurentActivities = 3,
			CurentActivities_UnstartedTasks = 4,
			CurentActivities_TasksInProgress = 5,
			CurentActivities_CompletedTasks = 6
		}

		public Report report = null ;

		/// <summary>
		/// Any exception here, including a null owner or file, is reported through ErrorHandler and
		/// not rethrown, so the object can be left without a print document.
		/// </summary>
		public PrintUtilityReports(MainSolo hpvui, ReportTypes ReportType) {

			try {

				SetLanguage(false) ;

				this.ReportType = ReportType ;
				
				// Reaching this check with a null owner or file throws into the outer catch, so no
				// report and no print document are created.
				if (hpvui == null || hpvui.mFile == null) {
					throw new Exception("mfile null");
				}
				// Only the four leaf report types have a case; Overview, CurentActivities and
				// NotImplemented leave report null, which leads to the no-data warning below.
				switch (ReportType) {
					case ReportTypes.Overview_TopLevelTasks: {
						report = new Report_Overview_TopLevelTasks(hpvui.mFile);
					} ;
						break ;
					case ReportTypes.CurentActivities_UnstartedTasks: {
						report = new Report_CurentActivities_UnstartedTasks(hpvui.mFile);
					} ;
						break ;
					case ReportTypes.CurentActivities_TasksInProgress: {
						report = new Report_CurentActivities_TasksInProgress(hpvui.mFile);
					} ;
						break ;
					case ReportTypes.CurentActivities_CompletedTasks: {
						report = new Report_CurentActivities_CompletedTasks(hpvui.mFile);
					} ;
						break ;
				}
				if (report != null) {
					try {
						report.Fill() ;
					} catch(Exception err) {
						ErrorHandler.ShowError("PrintUtilityReports","report.Fill()",err);
					} ;
					try {
						report.DrawStart() ;
					} catch(Exception err) {
						ErrorHandler.ShowError("PrintUtilityReports","report.DrawStart()",err) ;
					}
				}
				// Returning here leaves mPrintDoc null; PrintPreview makes the same null-or-empty
				// check, so it does nothing later.
				if (report == null || report.IsEmpty()) {
					System.Windows.Forms.MessageBox.Show( mMessageNoPrint ,
						"Velvario Project Viewer",
						System.Windows.Forms.MessageBoxButtons.OK, 
						System.Windows.Forms.MessageBoxIcon.Warning) ;
					return ;
				}
				// DrawStart has just reset StartPoint, so this saved copy is the top-left of the
				// report.
				savePoint = new Point(report.StartPoint.X,report.StartPoint.Y) ;

				mPageSettings = new PageSettings();
				mPrinterSettings = new PrinterSettings();

				this.hpvui = hpvui;
				mPrintDoc = new System.Drawing.Printing.PrintDocument();
				mPrintDoc.BeginPrint+=new PrintEventHandler(printDoc_BeginPrint);
				mPrintDoc.PrintPage+=new PrintPageEventHandler(printDoc_PrintPage);
				mPrintDoc.EndPrint+=new PrintEventHandler(printDoc_EndPrint);

				// The controller reads mPrintType and mAPS from this object, so mAPS must be set
				// before any print starts.
				UController c = new UController(this);
				// Set bare: Mono's preview keeps a status-dialog controller and prints through it.
				mPrintDoc.PrintController = c;

				mAPS = Global.app.ReportsPageSettings;
			}
			catch (Exception e){
				ErrorHandler.ShowError("PrintUtilityReports","PrintUtilityReports:1",e);
			}
		}

		/// <summary>
		/// Print controller that, when a print starts while the mode is still PrintPreview, applies
		/// the stored printer settings to the document first.
		/// </summary>
		public class UController : StandardPrintController {
			private PrintUtilityReports obj;
			public UController(PrintUtilityReports p) {
				obj = p;
			}
			/// <summary>
			/// Both PrinterSettings and DefaultPageSettings come from mAPS. The mode then stays
			/// Print until PrintPreview sets it back, so later PrintPage calls take the
			/// VisibleClipBounds branch.
			/// </summary>
			public override void OnStartPrint(PrintDocument document,PrintEventArgs e) {
				if (obj.mPrintType == PrintType.PrintPreview) {
					document.PrinterSettings = obj.mAPS.GetPrinterSettings();
					document.DefaultPageSettings = obj.mAPS.GetPrinterSettings().DefaultPageSettings;
					obj.mPrintType = PrintType.Print;
				}
				base.OnStartPrint(document, e);
			}
		}

		/// <summary>
		/// Each print run, whether preview or real print, starts again from page 1 and from the
		/// report's saved top-left.
		/// </summary>
		private void printDoc_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
			mPageNumber = 0;

			report.StartPoint = new System.Drawing.Point(savePoint.X,savePoint.Y);
		}

		/// <summary>
		/// Draws one page: a margin frame, the report slice below a header band, the header, and a
		/// centred page number. Errors are shown and the page ends with HasMorePages false.
		/// </summary>
		private void printDoc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
			try {
				//Adding Sleep so program process doesn't get stuck
				System.Threading.Thread.Sleep(10);
				mPageNumber++;
				System.Drawing.Graphics g = e.Graphics;
				int PageNumber = mPageNumber;
				// Stays false unless report.Draw says more slices remain, so a report failure or a
				// null report ends the job after this page.
				e.HasMorePages = false;

				g.Clear(Color.White);

				Rectangle MarginRect ;
				RectangleF PageRect,VisRect ;
				Margins m;
				// In Print mode the rectangle comes from the printable area shrunk by the stored
				// margins. For example, visible bounds 0,0 800x1050 with 50 on each side give a
				// margin rectangle of 50,50 700x950.
				if (mPrintType == PrintType.Print) {
					PageRect = (RectangleF) e.Graphics.VisibleClipBounds;
					VisRect = e.Graphics.VisibleClipBounds;
					m = mAPS.GetMargins();
					MarginRect = new Rectangle((int) VisRect.X + m.Left,
						(int) VisRect.Y + m.Top ,
						(int) VisRect.Width - m.Left - m.Right,
						(int) VisRect.Height - m.Top - m.Bottom);
				} else {
					// Preview uses the page and margin bounds the framework computes from
					// DefaultPageSettings.
					PageRect =  (RectangleF) e.PageBounds;
					MarginRect = new Rectangle(e.MarginBounds.Location,e.MarginBounds.Size);
				}

				g.SmoothingMode = SmoothingMode.AntiAlias;
				Rectangle old = MarginRect;
				// Saved so the clip can be restored after the report and header set their own
				// clips.
				RectangleF clipRect = g.ClipBounds ;
				g.SetClip(old);

				g.DrawRectangle(Pens.DarkGray,MarginRect);

				if (report != null) {
					RectangleF oldclip  = g.ClipBounds ;
					// The report area is the margin rectangle minus the fixed header band. With
					// the example above it starts at y 115 and is 885 high.
					g.SetClip(new RectangleF(old.Left,old.Top+Report.HeaderHeight,old.Width,old.Height-Report.HeaderHeight));
					// The report is drawn before the header, so by the time DrawHeader runs,
					// StartPoint already points at the next slice and the header must use
					// OldStartPoint.
					e.HasMorePages = report.Draw(g,new Rectangle(old.Left,old.Top+Report.HeaderHeight,old.Width,old.Height-Report.HeaderHeight));
					g.SetClip(old);
					report.DrawHeader(g,old) ;
					g.SetClip(oldclip);
				}
				// Restoring the page clip lets the page number be drawn below the margin
				// rectangle.
				g.SetClip(clipRect);

				Brush b = new SolidBrush(Color.Black);
				String pn = PageNumber.ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
				Font f = new Font(FontFamily.GenericSansSerif , 10);

				SizeF sz = g.MeasureString(pn,f);
				// Centred horizontally on the page and placed one fifth of the way from the margin
				// bottom to the page bottom. For example, margin bottom 1000 and page bottom 1100
				// put the number's centre at y 1020.
				PointF middle = new PointF( PageRect.Width/2 , MarginRect.Bottom+(PageRect.Bottom - MarginRect.Bottom)/5);
				PointF topleft = new PointF(middle.X - sz.Width/2 , middle.Y - sz.Height/2);
				g.DrawString(pn,f,b,topleft);
			}
			catch (Exception err){
				ErrorHandler.ShowError("PrintUtility", "printDoc_PrintPage",err) ;
			}
		}

		private void printDoc_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
		}

		/// <summary>
		/// Does nothing when the report is missing or empty. Otherwise it sets preview mode,
		/// applies the stored page setup and margins to the document, and shows a full-screen
		/// preview dialog.
		/// </summary>
		public void PrintPreview() {
			if (report != null && !report.IsEmpty()) {
				try {
					PageSettings pp = mAPS.GetPrinterSettings().DefaultPageSettings;
					mPrintType = PrintType.PrintPreview;
					PrintPreviewDialog ppdlg = new PrintPreviewDialog();
					ppdlg.Document = mPrintDoc ;
					// A custom paper size reported with width 0 has its real size read from the
					// printer's DEVMODE block.
					if (pp.PaperSize.Kind == PaperKind.Custom  && pp.PaperSize.Width == 0) {
						PageSettings  ps = pp ;
						IntPtr mem = ps.PrinterSettings.GetHdevmode();
						IntPtr dvm = GlobalLock(mem);
						DEVMODE DM = (DEVMODE)System.Runtime.InteropServices.Marshal.PtrToStructure(dvm,typeof(DEVMODE));
						// DEVMODE sizes are in tenths of a millimetre and PaperSize uses
						// hundredths of an inch, hence the division by 2.54. A width of 2100
						// becomes 827.
						ps.PaperSize = new PaperSize(ps.PaperSize.PaperName,
							(int)Math.Round(DM.dmPaperWidth / 2.54),
							(int)Math.Round(DM.dmPaperLength / 2.54) );
						ps.Margins =  mAPS.GetMargins();
						ppdlg.Document.DefaultPageSettings = ps;
					} else {
						pp.Margins =  mAPS.GetMargins();
						ppdlg.Document.DefaultPageSettings = pp;
						ppdlg.Document.PrinterSettings = pp.PrinterSettings;
					}
					// The window's Print button prints the report.
					Velvario.Print.PrintUtility.HookPrintButton(ppdlg, mPrintDoc.Print);

					// Sized to cover the primary screen before it is shown modally. The dialog is
					// disposed after it closes, but the print document is kept.
					ppdlg.SetBounds(0,0,
						System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,
						System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height) ;

					ppdlg.ShowDialog();
					ppdlg.Dispose();
				}
				catch (Exception err){
					ErrorHandler.ShowError("PrintUtility","PrintPreview",err) ;
				}
			}
		}

		public void Dispose () {
		}

		/// <summary>
		/// ByPass forces the dictionary text; otherwise the dictionary text is used only when the
		/// global language is not "En".
		/// </summary>
		public void SetLanguage(bool ByPass) {
			if (ByPass || (!ByPass && Global.Language != "En")) {
				mMessageNoPrint = Global.lang.HPVDictionary["kFRMMain_MessageNoDataPrint"].ToString();
			}
		}

		/// <summary>
		/// Locks the global memory handle of the printer's DEVMODE so that its fields can be
		/// marshalled into the DEVMODE struct.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError=true)]
		private static extern IntPtr GlobalLock(IntPtr hMem);

		#region implementation
		/// <summary>
		/// Base of a report drawn as a virtual table in pixels. StartPoint marks the top-left of
		/// the slice for the next page, and OldStartPoint marks the slice just drawn.
		/// </summary>
		public class Report {
			/// <summary>
			/// Height of the title and column-label band above the report area on every page;
			/// shared by all reports.
			/// </summary>
			public static int HeaderHeight = 65 ;
			public ColumnHeader[] ColumnHeaders ;
			public ColumnHeader[] ColumnHeadersRes ;

			/// <summary>
			/// Width is set from the column widths by ComputeSize, and height is left to
			/// subclasses.
			/// </summary>
			protected Size _SizePixels = new Size(0,0) ;
			public Point StartPoint = new Point(0,0) ;
			public Point OldStartPoint = new Point(0,0) ;

			public Velvario.HPV7.Mpp.MPPFile mFile ;
			public string Name = "Report" ;

			/// <summary>
			/// Row heights used by the paginator; the base report is a single block as tall as the
			/// whole report.
			/// </summary>
			public virtual int[] Heights() {
				int[] r = {SizePixels.Height};
				return r;
			}

			public Report (MPPFile mFile){
				this.mFile = mFile;
			}

			public Size SizePixels { get {
											 return _SizePixels ;
										 }
			}

			/// <summary>
			/// For example, the top-level overview columns give 50 + 300 + 6 x 70 = 770 pixels.
			/// </summary>
			public virtual void ComputeSize () {
				_SizePixels.Width = 0 ;
				for (int i = 0; i < ColumnHeaders.Length; i++) {
					_SizePixels.Width += ColumnHeaders[i].Width ;
				}
			}

			/// <summary>
			/// Must run after Fill, because subclasses compute height from the filled task list.
			/// </summary>
			public virtual void DrawStart (){
				StartPoint = new Point(0,0);
				ComputeSize();
			}

			/// <summary>
			/// Part of the report still to draw, capped by the page size.
			/// </summary>
			public Size SizeLeft(Size PageSize){
				return new Size(Math.Min(PageSize.Width,SizePixels.Width - StartPoint.X),
					Math.Min(PageSize.Height,SizePixels.Height - StartPoint.Y));
			}

			/// <summary>
			/// Moves one page to the right. When that passes the report width it wraps back to x 0
			/// and moves down by PageSize.Height. For example, with width 1000 and a 700-wide page,
			/// (0,0) goes to (700,0) and then to (0,h) with LastHorizontalPage true.
			/// </summary>
			public void NextStartPoint(Size PageSize,out bool LastLine,out bool LastHorizontalPage){
				OldStartPoint = new Point(StartPoint.X,StartPoint.Y);
				StartPoint.X += PageSize.Width;
				if (StartPoint.X >= SizePixels.Width) {
					StartPoint.X = 0;
					StartPoint.Y += PageSize.Height;
					LastHorizontalPage = true;
				} else {
					LastHorizontalPage = false;
				}
				// True once the vertical position has reached the total height, whether or not a
				// wrap happened on this call.
				LastLine = StartPoint.Y >= SizePixels.Height;
			}

			/// <summary>
			/// Frames the whole report shifted by the current start point, so only the visible part
			/// lands in the clip, and then advances StartPoint.
			/// </summary>
			public virtual bool Draw(Graphics g,Rectangle Where){
				g.DrawRectangle(Pens.DarkGray,
					-StartPoint.X + Where.X,
					-StartPoint.Y + Where.Y,
					_SizePixels.Width,
					_SizePixels.Height);
				bool LastLine,LastHorizontalPage;
				NextStartPoint(Where.Size,out LastLine,out LastHorizontalPage);
				// Another page is needed unless this call both wrapped the last column of pages
				// and reached the bottom.
				return (!(LastLine && LastHorizontalPage));
			}

			/// <summary>
			/// Draws the title, the report name with the current date, and the column labels. They
			/// are centred over the full report width and shifted by OldStartPoint.X, so on
			/// horizontal pages the header lines up with the slice below it.
			/// </summary>
			public virtual int DrawHeader(Graphics g,Rectangle Where) {

				Font f = Util.FontForHeight(g,20,100,true);
				int w;
				String s = Util.StringToFit(mFile.ProjectHeader.ProjectTab,f,Where.Size.Width,g,out w);
				// The x position centres the fitted title on the report width, not the page width.
				Point p = new Point(SizePixels.Width/2 - w/2,0);
				p.Offset(Where.Left,Where.Top);
				p.Offset(-OldStartPoint.X,0);

				Point p2 = new Point(Where.Left,Where.Top);
				p2.Offset(-OldStartPoint.X,0);
				int wid=0;
				for (int i = 0; i < ColumnHeaders.Length; i++) {
					wid += ColumnHeaders[i].Width ;
				}
				// White fill over the whole band hides any report content drawn into the header
				// area.
				g.FillRectangle(Brushes.White,p2.X,p2.Y,wid,HeaderHeight);
				g.DrawRectangle(Pens.Black,p2.X,p2.Y,wid,HeaderHeight);
				g.DrawString(s,f,Brushes.Black,p);

				f.Dispose();
				f = Util.FontForHeight(g,18,100,false);
				s = Util.StringToFit(Name + mFile.Lang.ValueForKey("kReports_AsOf") + System.DateTime.Now.ToLongDateString() ,
					f,Where.Size.Width,g,out w);
				// Second line sits 15 pixels below the header top.
				g.DrawString(s,f,Brushes.Black,SizePixels.Width/2 - w/2 + Where.Left-OldStartPoint.X,Where.Top + 15);

				// Column labels sit 40 pixels below the top, and each label is underlined across
				// its column width.
				p2.Offset(0,40);
				wid=0;
				for (int i = 0; i < ColumnHeaders.Length; i++) {
					Point p3 = new Point(p2.X,p2.Y);
					wid += ColumnHeaders[i].Width ;
					g.DrawString(ColumnHeaders[i].Text,f,Brushes.Black,p3);
					p2.Offset(ColumnHeaders[i].Width,0);
					g.DrawLine((i%2==0)?Pens.Black:Pens.Black,p3,p2);
				}

				f.Dispose();
				return HeaderHeight ;
			}

			public virtual void Fill() {
			}

			public virtual bool IsEmpty() {
				return true;
			}
		}

		#region TaskBased Report
		/// <summary>
		/// Report made of ReportTask rows, each as tall as its task line plus its resource block.
		/// Pages break only between whole tasks.
		/// </summary>
		public class TaskBasedReport : Report {
			public ArrayList Tasks = new ArrayList();

	   		public TaskBasedReport(MPPFile mFile):base(mFile) {
				// Columns of the resource sub-table drawn under each task that has assignments;
				// the text values must match the names ReportTask.Draw tests.
				ColumnHeadersRes = new ColumnHeader[] {
														  new ColumnHeader(),
														  new ColumnHeader(),
														  new ColumnHeader(),
														  new ColumnHeader(),
														  new ColumnHeader(),
														  new ColumnHeader(),
														  new ColumnHeader()
													  } ;
				ColumnHeadersRes[0].Text = "ID" ;
				ColumnHeadersRes[0].Width = 30 ;
				ColumnHeadersRes[1].Text = "Resource Name" ;
				ColumnHeadersRes[1].Width = 170 ;
				ColumnHeadersRes[2].Text = "Units" ;
				ColumnHeadersRes[2].Width = 50 ;
				ColumnHeadersRes[3].Text = "Work" ;
				ColumnHeadersRes[3].Width = 50 ;
				ColumnHeadersRes[4].Text = "Delay" ;
				ColumnHeadersRes[4].Width = 50 ;
				ColumnHeadersRes[5].Text = "Start" ;
				ColumnHeadersRes[5].Width = 100 ;
				ColumnHeadersRes[6].Text = "Finish" ;
				ColumnHeadersRes[6].Width = 100 ;
			}

			/// <summary>
			/// One entry per task height, with at least one element so an empty list still yields
			/// an array.
			/// </summary>
			public override int [] Heights() {
				int[] r = new int[Math.Max(1,Tasks.Count)];
				r[0] = SizePixels.Height;
				for (int i = 0; i < Tasks.Count; i++) {
					ReportTask t = (ReportTask)Tasks[i] ;
					r[i] = t.Height();
				}
				return r;
			}

			/// <summary>
			/// Only whole tasks are drawn. A task is drawn when its top lies inside this page's
			/// vertical window and it still fits in the height left on the page, or is the first
			/// task drawn on the page.
			/// </summary>
			public override bool Draw(Graphics g,Rectangle Where){
				// Points are shifted by the start point, so row tops in report coordinates turn
				// into page coordinates.
				Point p = new Point(Where.Left,Where.Top);
				p.Offset(-StartPoint.X,-StartPoint.Y);
				Font f = Util.FontForHeight(g,17,100,false);

				int[] heights = Heights();
				int lastposition = 0;
				int drawnposition = 0;
				// lastposition is the top of task i in report coordinates, and drawnposition is
				// the height drawn so far on this page. For example, with heights 18, 54, 18 and a
				// 60-high page from y 0, only the first task is drawn because 18 + 54 exceeds 60.
				// The next page starts at y 18, where the 54 task is drawn first.
				for (int i=0;i < Tasks.Count; i++) {
					if (lastposition >= StartPoint.Y && (drawnposition == 0 ||
						lastposition <= StartPoint.Y+Where.Height && drawnposition+heights[i] <= Where.Height)) {
						ReportTask t = (ReportTask)Tasks[i] ;
						t.Draw(g,p,ColumnHeaders,ColumnHeadersRes);
						drawnposition += heights[i];
					}
					p.Offset(0,heights[i]);
					lastposition += heights[i];
				}

				// The page height becomes the height actually drawn, so the base Draw moves the
				// next row down to the first undrawn task. Every horizontal page at the same row
				// draws the same tasks.
				Where.Height = drawnposition;
				return base.Draw(g,Where);
			}

			/// <summary>
			/// Height is the sum of the task heights, and so includes the resource blocks.
			/// </summary>
			public override void ComputeSize () {
				base.ComputeSize();
				_SizePixels.Height = 0 ;
				for (int i = 0; i < Tasks.Count; i++) {
					ReportTask t = (ReportTask)Tasks[i] ;
					_SizePixels.Height += t.Height();
				}
			}

			/// <summary>
			/// Empty means Fill found no matching tasks.
			/// </summary>
			public override bool IsEmpty() {
				return Tasks.Count == 0;
			}
		}
		#endregion

		#region OverView_TopLevelTasks Report

		/// <summary>
		/// Lists every non-null task at outline level 1 with the overview columns. Fill adds no
		/// resource assignments, so each row is one line high.
		/// </summary>
		public class Report_Overview_TopLevelTasks : TaskBasedReport {
			public Report_Overview_TopLevelTasks(MPPFile mFile):base(mFile) {
				Name = "Top Level Tasks" ;

				ColumnHeaders = new ColumnHeader[] {
													   new ColumnHeader(),
													   new ColumnHeader(),
													   new ColumnHeader(),
													   new ColumnHeader(),
													   new ColumnHeader(),
													   new ColumnHeader(),
													   new ColumnHeader(),
													   new ColumnHeader()
												   } ;
				ColumnHeaders[0].Text = "ID" ;
				ColumnHeaders[0].Width = 50 ;
				ColumnHeaders[1].Text = "Task Name" ;
				ColumnHeaders[1].Width = 300 ;
				ColumnHeaders[2].Text = "Duration" ;
				ColumnHeaders[2].Width = 70 ;
				ColumnHeaders[3].Text = "Start" ;
				ColumnHeaders[3].Width = 70 ;
				ColumnHeaders[4].Text = "Finish" ;
				ColumnHeaders[4].Width = 70 ;
				ColumnHeaders[5].Text = "% Comp" ;
				ColumnHeaders[5].Width = 70 ;
				ColumnHeaders[6].Text = "Cost" ;
				ColumnHeaders[6].Width = 70 ;
				ColumnHeaders[7].Text = "Work" ;
				ColumnHeaders[7].Width = 70 ;
			}

			/// <summary>
			/// Tasks are taken in file order, and that order is the print order.
			/// </summary>
			public override void Fill() {
				for (int i = 0; i < mFile.AllTasks.Count;i++) {
					Task t = (Task) mFile.AllTasks[i] ;
					if (t.OutlineLevel == 1 && !t.IsNull) {
						ReportTask rt = new ReportTask();
						rt.Task = t;
						Tasks.Add(rt) ;
					}
				}
				base.Fill();
			}
		}

		#endregion
		#region CurrentActivities Reports

		#region Unstarted Report

		/// <summary>
		/// Lists leaf tasks with 0 percent complete, together with the assignments that have a
		/// resource.
		/// </summary>
		public class Report_CurentActivities_UnstartedTasks : TaskBasedReport {
			public Report_CurentActivities_UnstartedTasks(MPPFile mFile):
				base(mFile) {
				Name = "Unstarted Tasks" ;

				this.ColumnHeaders = new ColumnHeader[] {
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader()
														} ;
				ColumnHeaders[0].Text = "ID" ;
				ColumnHeaders[0].Width = 50 ;
				ColumnHeaders[1].Text = "Task Name" ;
				ColumnHeaders[1].Width = 250 ;
				ColumnHeaders[2].Text = "Duration" ;
				ColumnHeaders[2].Width =70 ;
				ColumnHeaders[3].Text = "Start" ;
				ColumnHeaders[3].Width = 70 ;
				ColumnHeaders[4].Text = "Finish" ;
				ColumnHeaders[4].Width = 70 ;
				ColumnHeaders[5].Text = "Predecessors" ;
				ColumnHeaders[5].Width = 150 ;
				ColumnHeaders[6].Text = "Resource Names" ;
				ColumnHeaders[6].Width = 150 ;
			}

			public override void Fill() {
				// With no tasks there is no last task to check below, so the method returns first.
				// The loop starts at index 1 when the project summary task is hidden. A task
				// counts as a leaf when the next task is not deeper: with levels 1, 2, 2, 1 the
				// first task is skipped as a summary, and the last task is checked separately.
				if (mFile.AllTasks.Count < 1) {
					return ;
				}
				// Fistly, we add all data tasks
				for (int i = (mFile.ProjectHeader.ShowProjectSummaryTask) ?  0 : 1; i<mFile.AllTasks.Count - 1 ; i++) {
					Task t  = (Task) mFile.AllTasks[i] ;
					Task t2 = (Task) mFile.AllTasks[i+1] ;
					if (t.PercentComplete.Percent == 0 &&
						!t.IsNull && t.OutlineLevel >= t2.OutlineLevel) {
						ReportTask rt = new ReportTask();
						rt.Task = t;
						Tasks.Add(rt) ;
						foreach(object res  in t.ResourceAssignments) {
							if (res != null && ((ResourceAssignment)res).Resource != null) {
								rt.Resources.Add ((ResourceAssignment) res) ;
							}
						}
					}
				}

				// The last task has no following task, so it is taken without the outline test.
				Task t3 = (Task) mFile.AllTasks[mFile.AllTasks.Count-1] ;
				if (t3.PercentComplete.Percent == 0 && !t3.IsNull) {
					ReportTask rt = new ReportTask();
					rt.Task = t3;
					Tasks.Add(rt) ;
					foreach(object res  in t3.ResourceAssignments) {
						if (res != null && ((ResourceAssignment)res).Resource != null) {
							rt.Resources.Add ((ResourceAssignment) res) ;
						}
					}
				}

				base.Fill() ;
			}
		}

		#endregion //End Unstarted Tasks

		#region InProgress Report

		/// <summary>
		/// Same leaf selection as the unstarted report, but keeps tasks strictly between 0 and 100
		/// percent complete.
		/// </summary>
		public class Report_CurentActivities_TasksInProgress : TaskBasedReport {
			public Report_CurentActivities_TasksInProgress(MPPFile mFile):
				base(mFile) {
				Name = "Tasks in progress" ;

				this.ColumnHeaders = new ColumnHeader[] {
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader()
														} ;
				ColumnHeaders[0].Text = "ID" ;
				ColumnHeaders[0].Width = 50 ;
				ColumnHeaders[1].Text = "Task Name" ;
				ColumnHeaders[1].Width = 250 ;
				ColumnHeaders[2].Text = "Duration" ;
				ColumnHeaders[2].Width =70 ;
				ColumnHeaders[3].Text = "Start" ;
				ColumnHeaders[3].Width = 100 ;
				ColumnHeaders[4].Text = "Finish" ;
				ColumnHeaders[4].Width = 70 ;
				ColumnHeaders[5].Text = "Predecessors" ;
				ColumnHeaders[5].Width = 150 ;
				ColumnHeaders[6].Text = "Resource Names" ;
				ColumnHeaders[6].Width = 150 ;
			}

			public override void Fill() {
				if (mFile.AllTasks.Count < 1) {
					return ;
				}
				for (int i = (mFile.ProjectHeader.ShowProjectSummaryTask) ?  0 : 1; i<mFile.AllTasks.Count - 1 ; i++) {
					Task t  = (Task) mFile.AllTasks[i] ;
					Task t2 = (Task) mFile.AllTasks[i+1] ;
					// 0 and 100 are both excluded, so started and finished tasks belong to the
					// other two reports.
					if (t.PercentComplete.Percent > 0 && t.PercentComplete.Percent < 100 &&
						!t.IsNull && t.OutlineLevel >= t2.OutlineLevel) {
						ReportTask rt = new ReportTask();
						rt.Task = t;
						Tasks.Add(rt) ;
						foreach(object res  in t.ResourceAssignments) {
							if (res != null && ((ResourceAssignment)res).Resource != null) {
								rt.Resources.Add ((ResourceAssignment) res) ;
							}
						}
					}
				}
				Task t3 = (Task) mFile.AllTasks[mFile.AllTasks.Count-1] ;
				if (t3.PercentComplete.Percent >0 && t3.PercentComplete.Percent <100 && !t3.IsNull) {
					ReportTask rt = new ReportTask();
					rt.Task = t3;
					Tasks.Add(rt) ;
					foreach(object res  in t3.ResourceAssignments) {
						if (res != null && ((ResourceAssignment)res).Resource != null) {
							rt.Resources.Add ((ResourceAssignment) res) ;
						}
					}
				}

				base.Fill() ;
			}
		}

		#endregion //End InProgress Tasks

		#region Completed Report

		/// <summary>
		/// Same leaf selection, keeping only tasks at exactly 100 percent complete.
		/// </summary>
		public class Report_CurentActivities_CompletedTasks : TaskBasedReport {
			public Report_CurentActivities_CompletedTasks(MPPFile mFile):
				base(mFile) {
				Name = "Completed Tasks" ;

				this.ColumnHeaders = new ColumnHeader[] {
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader(),
															new ColumnHeader()
														} ;
				ColumnHeaders[0].Text = "ID" ;
				ColumnHeaders[0].Width = 50 ;
				ColumnHeaders[1].Text = "Task Name" ;
				ColumnHeaders[1].Width = 250 ;
				ColumnHeaders[2].Text = "Duration" ;
				ColumnHeaders[2].Width =70 ;
				ColumnHeaders[3].Text = "Start" ;
				ColumnHeaders[3].Width = 70 ;
				ColumnHeaders[4].Text = "Finish" ;
				ColumnHeaders[4].Width = 70 ;
				ColumnHeaders[5].Text = "% Comp" ;
				ColumnHeaders[5].Width = 50 ;
				ColumnHeaders[6].Text = "Cost" ;
				ColumnHeaders[6].Width = 50 ;
				ColumnHeaders[7].Text = "Work" ;
				ColumnHeaders[7].Width = 60 ;
			}

			public override void Fill() {
				if (mFile.AllTasks.Count < 1) {
					return ;
				}
				for (int i = (mFile.ProjectHeader.ShowProjectSummaryTask) ? 0 : 1 ; i<mFile.AllTasks.Count - 1 ; i++) {
					Task t  = (Task) mFile.AllTasks[i] ;
					Task t2 = (Task) mFile.AllTasks[i+1] ;
					if (t.PercentComplete.Percent == 100 &&
						!t.IsNull && t.OutlineLevel >= t2.OutlineLevel) {
						ReportTask rt = new ReportTask();
						rt.Task = t;
						Tasks.Add(rt) ;
						foreach(object res  in t.ResourceAssignments) {
							if (res != null && ((ResourceAssignment)res).Resource != null) {
								rt.Resources.Add ((ResourceAssignment) res) ;
							}
						}
					}
				}
				Task t3 = (Task) mFile.AllTasks[mFile.AllTasks.Count-1] ;
				if (t3.PercentComplete.Percent == 100 && !t3.IsNull) {
					ReportTask rt = new ReportTask();
					rt.Task = t3;
					Tasks.Add(rt) ;
					foreach(object res  in t3.ResourceAssignments) {
						if (res != null && ((ResourceAssignment)res).Resource != null) {
							rt.Resources.Add ((ResourceAssignment) res) ;
						}
					}
				}

				base.Fill() ;
			}
		}

		#endregion //End Completed Tasks
		#endregion //End Current Activities

		#region ReportTask
		/// <summary>
		/// One task row with its resource assignments. Enumerating it yields the assignments.
		/// </summary>
		public class ReportTask : IEnumerable {
			public static int LineHeight = 18 ;
			public Task Task ;
			public ArrayList Resources = new ArrayList() ;
			/// <summary>
			/// Integer arithmetic gives 18 * 80 / 100 = 14 pixels per resource line.
			/// </summary>
			public static int LineHeightResource = LineHeight * 80 / 100;

			/// <summary>
			/// Draws the task line and then, one line lower and indented 30 pixels, a resource
			/// sub-table with one row per assignment. Columns outside the clip are skipped, and the
			/// method returns the same value as Height.
			/// </summary>
			public int Draw(Graphics g,Point Offset,
				ColumnHeader[] ch,ColumnHeader[] chres) {
				Font f = Util.FontForHeight(g,LineHeight,100,false);
				Point curOffset = new Point(Offset.X,Offset.Y);
				int H = Height();
				int totalwidth = 0 ;
				for (int i = 0; i < ch.Length ; i++) {
					totalwidth += ch[i].Width ;
					// Columns outside the current clip are not drawn, which saves work on
					// horizontal pages.
					if ( g.ClipBounds.IntersectsWith(new RectangleF(curOffset,
						new Size(ch[i].Width,H)))) {

						string s = "-";
						// Cells are picked by matching the header text exactly. A header text with
						// no match prints "-", so changing a header's text changes what its column
						// shows.
						if (ch[i].Text == "ID") s = Task.ID.ToString();
						if (ch[i].Text == "Task Name") s = Task.Name;
						if (ch[i].Text == "Duration") s = Task.Duration.ToString();
						if (ch[i].Text == "Start") s = Task.Start.ToShortDateString();
						if (ch[i].Text == "Finish") s = Task.Finish.ToShortDateString();
						if (ch[i].Text == "% Comp") s = Task.PercentComplete.ToString();
						if (ch[i].Text == "Cost") s = Task.Cost.ToString();
						if (ch[i].Text == "Work") s = Task.Work.ToString();
						if (ch[i].Text == "Predecessors") {
							s = "";
							if (Task.Predecessors != null) s = Task.Predecessors.ToString();
						}
						if (ch[i].Text == "Resource Names") s = Task.ResourceNames.ToString();
						int wtemp ;
						g.DrawString( Util.StringToFit(s,f,ch[i].Width,g,out wtemp),f,Brushes.Black, curOffset);
					}
					curOffset.Offset(ch[i].Width,0);
				}


				curOffset = new Point(Offset.X,Offset.Y);
				curOffset.Offset(0,LineHeight);

				// The resource block is drawn only if its area, starting one line below the task,
				// intersects the clip.
				if (g.ClipBounds.IntersectsWith(new RectangleF(curOffset,
					new Size(totalwidth,H)))) {

					if (Resources.Count > 0 && chres != null && chres.Length > 0) {
						Font frs = Util.FontForHeight(g,LineHeightResource,100,false,true);
						Graphics gc = g ;
						// Each resource column is drawn in full, with its label, an underline, and
						// one cell per assignment below it, before moving on to the next column.
						int x; Point curOffsetres = new Point(curOffset.X+30,curOffset.Y);

						for(int j = 0; j < chres.Length ; j++) {
							Point cot = new Point(curOffsetres.X,curOffsetres.Y);
							gc.DrawString(Util.StringToFit(chres[j].Text,frs,
								chres[j].Width,gc,out x),frs, Brushes.Black,curOffsetres);
							gc.DrawLine(Pens.Black,curOffsetres.X,curOffsetres.Y+LineHeightResource,
								curOffsetres.X+chres[j].Width,curOffsetres.Y+LineHeightResource);

							for(int i = 0; i < Resources.Count ; i ++) {
								ResourceAssignment ra = (ResourceAssignment) Resources[i] ;
								cot.Offset(0,LineHeightResource);
								string s = "-";
								try {
									// A missing assignment or resource, or any failure while
									// reading it, leaves the cell as "-".
									if (ra == null || ra.Resource == null) {
										throw new Exception("resourceassignment null");
									}
									if (chres[j].Text == "ID") s = ra.Resource.ID.ToString();
									if (chres[j].Text == "Resource Name") s = ra.Resource.Name;
									if (chres[j].Text == "Delay" && ra.Delay != null) s = ra.Delay.ToString();
									if (chres[j].Text == "Units") s = ra.Units.ToString();
									if (chres[j].Text == "Work" && ra.Work != null) s = ra.Work.ToString();
									if (chres[j].Text == "Start") s = ra.Start.ToShortDateString();
									if (chres[j].Text == "Finish") s = ra.Finish.ToShortDateString();
								} catch {
								}
								gc.DrawString(Util.StringToFit(s,frs,
									chres[j].Width,gc,out x) ,frs, Brushes.Black,cot);
							}
							curOffsetres.Offset(chres[j].Width,0);
						}
					}
				}
				f.Dispose();
				return H;
			}

			/// <summary>
			/// Task line, plus a header line when there are resources, plus one short line per
			/// resource. For example, 2 resources give 18 + 18 + 2 x 14 = 64.
			/// </summary>
			public int Height(){
				int h = LineHeight ;
				if (Resources.Count > 0) {
					h += LineHeight ;
				}
				h += Resources.Count * LineHeightResource ;
				return h;
			}

			/// <summary>
			/// Yields the resource assignments, not the task.
			/// </summary>
			public IEnumerator GetEnumerator() {
				return (Resources != null)?Resources.GetEnumerator():null;
			}
		}
		#endregion
		#endregion
	}
}
