// Replacement, written for this project, of the library Velvario.Print: print, print preview, legends and notes pages.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.PrintEngine;

namespace Velvario.Print
{
	public class PrintUtility
	{
		/// <summary>The way a view moves to its next page.</summary>
		public enum PrintDirection
		{
			None,
			Vertical,
			Horizontal,
			Right,
			Down
		}

		/// <summary>The first line PrintNotes prints next (-1: start from the beginning).</summary>
		public int startLine = -1;

		#region Print and print preview

		/// <summary>False, after telling the user with errPrinter, when the settings' printer cannot be used.</summary>
		private static bool PrinterReady(IWin32Window owner, AdvancedPrintSettings settings, string errPrinter)
		{
			if (PrinterSettings.InstalledPrinters.Count > 0 && settings.GetPrinterSettings().IsValid)
				return true;
			MessageBox.Show(owner, errPrinter, Caption(owner), MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}

		/// <summary>Tells the user the view shows nothing to print.</summary>
		private static void NoData(IWin32Window owner, Lang lang)
		{
			MessageBox.Show(owner, lang.ValueForKey("kFRMMain_MessageNoDataPrint").Replace("\\n", "\n"), Caption(owner), MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private static string Caption(IWin32Window owner)
		{
			Form form = owner as Form;
			return form == null ? "" : form.Text;
		}

		/// <summary>Shows the view's pages, laid out by its settings, in a print preview window that can print them.</summary>
		public static void CallPrintPreview(Form owner, Control view, object settings, string errPrinter, Lang lang)
		{
			IPrintable doc = (IPrintable)view;
			AdvancedPrintSettings aps = (AdvancedPrintSettings)settings;
			if (!PrinterReady(owner, aps, errPrinter))
				return;
			if (!doc.HasDataToPrint)
			{
				NoData(owner, lang);
				return;
			}
			ViewPrintDocument document = new ViewPrintDocument(doc, aps);
			PrintPreviewDialog dialog = new PrintPreviewDialog();
			dialog.Text = lang.ValueForKey("kFile_PrintPreview").Replace("&", "");
			dialog.WindowState = FormWindowState.Maximized;
			dialog.PrintPreviewControl.Columns = Math.Max(1, Math.Min(4, doc.NumberOfColumns));
			dialog.Document = document;
			// The Print button prints the view through the print dialog.
			HookPrintButton(dialog, delegate { CallPrint2(dialog, view, settings, errPrinter, true, ""); });
			try
			{
				dialog.ShowDialog(owner);
			}
			catch (InvalidPrinterException)
			{
				MessageBox.Show(owner, errPrinter, Caption(owner), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			dialog.Dispose();
			document.Dispose();
		}

		/// <summary>
		/// Prints the view's pages, after the print dialog when showDialog is set; with a filePath the printer
		/// writes its output to that file instead of printing it.
		/// </summary>
		public static void CallPrint2(Form owner, Control view, object settings, string errPrinter, bool showDialog, string filePath)
		{
			IPrintable doc = (IPrintable)view;
			AdvancedPrintSettings aps = (AdvancedPrintSettings)settings;
			if (!PrinterReady(owner, aps, errPrinter))
				return;
			if (!doc.HasDataToPrint)
			{
				NoData(owner, aps.mFile.Lang);
				return;
			}
			ViewPrintDocument document = new ViewPrintDocument(doc, aps);
			ForMono(document);
			PrinterSettings printer = document.PrinterSettings;
			if (showDialog)
			{
				PrintDialog dialog = new PrintDialog();
				dialog.Document = document;
				dialog.AllowSomePages = true;
				printer.PrintRange = PrintRange.AllPages;
				DialogResult result = dialog.ShowDialog(owner);
				dialog.Dispose();
				if (result != DialogResult.OK)
					return;
			}
			bool toFile = filePath != null && filePath.Length > 0;
			if (toFile)
			{
				printer.PrintToFile = true;
				printer.PrintFileName = filePath;
			}
			try
			{
				document.Print();
			}
			catch (InvalidPrinterException)
			{
				MessageBox.Show(owner, errPrinter, Caption(owner), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (toFile)
					printer.PrintToFile = false;
				document.Dispose();
			}
		}

		/// <summary>
		/// Mono's print preview window gives its Print button (a ToolBar button tagged 0) no action: here it runs
		/// print, after giving the document back the print controller it had (Mono's preview leaves its own in the
		/// document). The document previews and prints as on Windows (ForMono).
		/// </summary>
		public static void HookPrintButton(PrintPreviewDialog dialog, MethodInvoker print)
		{
			PrintDocument document = dialog.Document;
			ForMono(document);
			PrintController controller = document.PrintController;
			foreach (Control control in dialog.Controls)
			{
				ToolBar bar = control as ToolBar;
				if (bar != null)
					bar.ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e)
					{
						if (e.Button.Tag is int && (int)e.Button.Tag == 0)
						{
							document.PrintController = controller;
							print();
						}
					};
			}
		}

		/// <summary>
		/// Gives a print document what Mono's printing lacks. Mono's preview draws each page on paper of the upright
		/// size, and CUPS turns the pages after the first of a job it is told is landscape, so a landscape page is
		/// previewed and printed on upright paper of the turned size (the same page area, margins and bounds);
		/// printed pages get the Graphics a Windows printer gives (PagePrintController).
		/// </summary>
		private static void ForMono(PrintDocument document)
		{
			document.PrintController = new PagePrintController(document.PrintController);
			document.QueryPageSettings += delegate(object sender, QueryPageSettingsEventArgs e)
			{
				// The document's own page too: Mono tells CUPS its orientation once the job is printed.
				foreach (PageSettings page in new PageSettings[] { document.DefaultPageSettings, e.PageSettings })
					if (page.Landscape)
					{
						page.PaperSize = new PaperSize(page.PaperSize.PaperName, page.PaperSize.Height, page.PaperSize.Width);
						page.Landscape = false;
					}
			};
		}

		/// <summary>
		/// Prints through another print controller, each page with the Graphics a Windows printer gives it: no clip,
		/// the page as its visible bounds and hundredths of an inch as its unit. Mono keeps one Graphics for all the
		/// pages, with empty bounds, and prints no text drawn in a rectangle or a clip in its unit (Display), so
		/// the unit is the point, scaled by 0.72.
		/// </summary>
		private class PagePrintController : PrintController
		{
			[DllImport("gdiplus")]
			private static extern int GdipSetVisibleClip_linux(IntPtr graphics, ref Rectangle bounds);

			private PrintController mController;

			public PagePrintController(PrintController controller)
			{
				mController = controller;
			}

			public override bool IsPreview
			{
				get { return mController.IsPreview; }
			}

			public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
			{
				mController.OnStartPrint(document, e);
			}

			public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
			{
				Graphics g = mController.OnStartPage(document, e);
				// The bounds in the printer's points, as Mono's Graphics.FromImage sets an image's.
				Rectangle bounds = new Rectangle(0, 0, e.PageBounds.Width * 72 / 100, e.PageBounds.Height * 72 / 100);
				GdipSetVisibleClip_linux((IntPtr)typeof(Graphics).GetProperty("NativeObject", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(g, null), ref bounds);
				g.ResetClip();
				g.PageUnit = GraphicsUnit.Point;
				g.Transform = new Matrix(0.72f, 0, 0, 0.72f, 0, 0);
				return g;
			}

			public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
			{
				mController.OnEndPage(document, e);
			}

			public override void OnEndPrint(PrintDocument document, PrintEventArgs e)
			{
				mController.OnEndPrint(document, e);
			}
		}

		#endregion

		#region Legends

		private const int LegendPad = 4;

		/// <summary>
		/// Draws the left part every legend has, the project title and today's date, and returns the box left
		/// for the legend's samples.
		/// </summary>
		private static Rectangle DrawLegendTitle(Graphics g, Rectangle where, ViewData view, Font font)
		{
			int width = Math.Min(where.Width / 3, 250);
			string title = view != null && view.mFile != null ? view.mFile.ProjectHeader.ProjectTab : "";
			string text = "Project: " + title + "\nDate: " + DateTime.Now.ToShortDateString();
			RectangleF box = new RectangleF(where.Left + LegendPad, where.Top + LegendPad, width - 2 * LegendPad, where.Height - 2 * LegendPad);
			g.DrawString(text, font, Brushes.Black, box);
			g.DrawLine(Pens.Black, where.Left + width, where.Top, where.Left + width, where.Bottom - 1);
			return new Rectangle(where.Left + width + LegendPad, where.Top + LegendPad, where.Width - width - 2 * LegendPad, where.Height - 2 * LegendPad);
		}

		/// <summary>The box of sample number i when the samples run down columns of rowCount lines.</summary>
		private static Rectangle SampleBox(Rectangle area, int i, int rowCount, int columnWidth, int lineHeight)
		{
			return new Rectangle(area.Left + (i / rowCount) * columnWidth, area.Top + (i % rowCount) * lineHeight, columnWidth, lineHeight);
		}

		/// <summary>
		/// Draws the legend of a Gantt chart in the box: the project and date on the left, then one sample of
		/// each of the view's bar styles, drawn as the chart draws them, with its name.
		/// </summary>
		public static void DrawGanttLegend(Graphics g, Rectangle Where, ViewData View)
		{
			Region clip = g.Clip;
			g.SetClip(Where, CombineMode.Intersect);
			g.FillRectangle(Brushes.White, Where);
			using (Font font = new Font("Arial", 8f))
			{
				Rectangle area = DrawLegendTitle(g, Where, View, font);
				ArrayList styles = View != null && View.GLayout != null ? View.GLayout.BarStyles : new ArrayList();
				int lineHeight = (int)font.GetHeight(g) + 6;
				int rowCount = Math.Max(1, area.Height / lineHeight);
				int columnWidth = Math.Max(1, Math.Min(220, area.Width / Math.Max(1, (styles.Count + rowCount - 1) / rowCount)));
				int sampleWidth = Math.Min(60, columnWidth / 3);
				for (int i = 0; i < styles.Count; i++)
				{
					GanttBarStyle style = (GanttBarStyle)styles[i];
					Rectangle box = SampleBox(area, i, rowCount, columnWidth, lineHeight);
					int h = Math.Max(3, lineHeight - 8);
					int y = box.Top + (lineHeight - h) / 2;
					int x1 = box.Left + h / 2, x2 = box.Left + sampleWidth - h / 2;
					if (style.From == style.To)
						x2 = x1 = box.Left + sampleWidth / 2;
					if (style.MiddleShape != GanttBarStyle.BarShape.None && x2 > x1)
					{
						Rectangle bar = new Rectangle(x1, y, x2 - x1, h);
						if (style.MiddleShape == GanttBarStyle.BarShape.Thin)
							bar = new Rectangle(x1, y + h / 3, x2 - x1, Math.Max(1, h / 3));
						else if (style.MiddleShape == GanttBarStyle.BarShape.ThinTop)
							bar = new Rectangle(x1, y, x2 - x1, Math.Max(1, h / 3));
						Color fore = DrawShape.ScreenGantt.GetColor(style.MiddleColor), back = Color.White;
						using (Brush b = DrawShape.ScreenGantt.GetHatchBrush(style.MiddlePattern, ref fore, ref back))
							g.FillRectangle(b, bar);
					}
					DrawShape.ScreenGantt.PStartEnd(g, style.StartShape, style.StartColor, 0, x1, y, h);
					DrawShape.ScreenGantt.PStartEnd(g, style.EndShape, style.EndColor, 0, x2, y, h);
					RectangleF label = new RectangleF(box.Left + sampleWidth + LegendPad, box.Top, box.Width - sampleWidth - 2 * LegendPad, lineHeight);
					StringFormat format = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
					format.LineAlignment = StringAlignment.Center;
					format.Trimming = StringTrimming.EllipsisCharacter;
					g.DrawString(style.Name, font, Brushes.Black, label, format);
					format.Dispose();
				}
			}
			g.SetClip(clip, CombineMode.Replace);
		}

		/// <summary>The boxes of the network diagram: name, border colour, fill colour, outline (0 box, 1 hexagon, 2 parallelogram), border width.</summary>
		private static readonly object[][] NetworkBoxes =
		{
			new object[] { "Critical", Color.Red, Color.White, 0, 2 },
			new object[] { "Noncritical", Color.Blue, Color.LightCyan, 0, 1 },
			new object[] { "Critical Milestone", Color.Red, Color.White, 1, 2 },
			new object[] { "Milestone", Color.Blue, Color.LightCyan, 1, 1 },
			new object[] { "Critical Summary", Color.Red, Color.White, 2, 2 },
			new object[] { "Summary", Color.Blue, Color.LightCyan, 2, 1 },
			new object[] { "Critical Subproject", Color.Red, Color.LightGray, 2, 2 },
			new object[] { "Subproject", Color.Blue, Color.LightGray, 2, 1 }
		};

		/// <summary>
		/// Draws the legend of a network diagram in the box: the project and date on the left, then a sample
		/// of each kind of task box with its name.
		/// </summary>
		public static void DrawNetworkLegend(Graphics g, Rectangle Where, ViewData View)
		{
			Region clip = g.Clip;
			g.SetClip(Where, CombineMode.Intersect);
			g.FillRectangle(Brushes.White, Where);
			using (Font font = new Font("Arial", 8f))
			{
				Rectangle area = DrawLegendTitle(g, Where, View, font);
				int lineHeight = (int)font.GetHeight(g) + 10;
				int rowCount = Math.Max(1, area.Height / lineHeight);
				int columnWidth = Math.Max(1, Math.Min(220, area.Width / Math.Max(1, (NetworkBoxes.Length + rowCount - 1) / rowCount)));
				int sampleWidth = Math.Min(50, columnWidth / 3);
				for (int i = 0; i < NetworkBoxes.Length; i++)
				{
					object[] kind = NetworkBoxes[i];
					Rectangle box = SampleBox(area, i, rowCount, columnWidth, lineHeight);
					Rectangle shape = new Rectangle(box.Left + 2, box.Top + 3, sampleWidth - 4, lineHeight - 6);
					int w = shape.Height / 2;
					Point[] outline;
					switch ((int)kind[3])
					{
						case 1:
							outline = new Point[] { new Point(shape.Left, shape.Top + w), new Point(shape.Left + w, shape.Top), new Point(shape.Right - w, shape.Top), new Point(shape.Right, shape.Top + w), new Point(shape.Right - w, shape.Bottom), new Point(shape.Left + w, shape.Bottom) };
							break;
						case 2:
							outline = new Point[] { new Point(shape.Left + w, shape.Top), new Point(shape.Right, shape.Top), new Point(shape.Right - w, shape.Bottom), new Point(shape.Left, shape.Bottom) };
							break;
						default:
							outline = new Point[] { new Point(shape.Left, shape.Top), new Point(shape.Right, shape.Top), new Point(shape.Right, shape.Bottom), new Point(shape.Left, shape.Bottom) };
							break;
					}
					using (Brush fill = new SolidBrush((Color)kind[2]))
					using (Pen border = new Pen((Color)kind[1], (int)kind[4]))
					{
						g.FillPolygon(fill, outline);
						g.DrawPolygon(border, outline);
					}
					RectangleF label = new RectangleF(box.Left + sampleWidth + LegendPad, box.Top, box.Width - sampleWidth - 2 * LegendPad, lineHeight);
					StringFormat format = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
					format.LineAlignment = StringAlignment.Center;
					format.Trimming = StringTrimming.EllipsisCharacter;
					g.DrawString((string)kind[0], font, Brushes.Black, label, format);
					format.Dispose();
				}
			}
			g.SetClip(clip, CombineMode.Replace);
		}

		#endregion

		#region Notes

		/// <summary>
		/// Prints, from line startLine on, the notes of the tasks and resources listed: each one's ID and name in
		/// bold, then its notes. Returns true while lines are left for another page.
		/// </summary>
		public bool PrintNotes(Graphics g, Rectangle Where, ArrayList Notes)
		{
			ArrayList lines = new ArrayList();
			foreach (object item in Notes)
			{
				Task task = item as Task;
				Resource resource = item as Resource;
				string notes = task != null ? task.Notes : resource != null ? resource.Notes : null;
				if (task == null && resource == null)
					continue;
				lines.Add(task != null ? task.VisibleID + "  " + task.Name : resource.ID + "  " + resource.Name);
				lines.Add(null);
				foreach (string line in AdvancedPrintSettings.PlainText(notes).Split('\n'))
					lines.Add(line.TrimEnd('\r'));
			}
			if (startLine < 0)
				startLine = 0;
			float y = Where.Top;
			using (Font font = new Font("Arial", 9f))
			using (Font bold = new Font("Arial", 9f, FontStyle.Bold))
			{
				while (startLine < lines.Count)
				{
					string text = (string)lines[startLine];
					if (text == null)
					{
						startLine++;
						continue;
					}
					bool heading = startLine + 1 < lines.Count && lines[startLine + 1] == null;
					Font f = heading ? bold : font;
					float height = Math.Max(font.GetHeight(g), g.MeasureString(text, f, Where.Width).Height);
					if (y + height > Where.Bottom && y > Where.Top)
						break;
					g.DrawString(text, f, Brushes.Black, new RectangleF(Where.Left, y, Where.Width, height));
					y += height;
					startLine++;
				}
			}
			return startLine < lines.Count;
		}

		#endregion
	}
}
