/*
 * Drives page setup, header and footer, print preview, printing, the command-line print options
 * and the reports from the main window. Results are checked against the view's print computations
 * (pages, grid rows and columns, timescale days, diagram boxes) and against preview page pixels or
 * the shape and text of the PDF the printer writes. Answer installs a timer-driven answerer that
 * copies each preview's page bitmaps into mPreviews before closing it, and hands every other modal
 * dialog to mDialog. Each test sets mDialog before the call that opens the dialog. Printed output
 * is found as a new PDF in Pdfs and read with pdfinfo and pdftotext.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Report;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Velvario.HPV_Solo.Screens.Network_Diagram;
using Velvario.HPV_Solo.Screens.Print;
using Velvario.HPV_Solo.Screens.Resource_Graph;
using Velvario.Print;
using Xunit;

namespace HPVSolo.Tests
{
    /// <summary>
    /// Page setup, header and footer, print preview, print, the /p and /dp command-line options and the reports, from
    /// the main window with Examples/Example.mpp open, on the stand-in printer (CUPS with its PDF printer, made the
    /// default by tools/setup-printer.sh: printed pages land as a PDF in ~/PDF). Previews are read from the preview
    /// window's pages (bitmaps of the paper in hundredths of an inch); dialogs are answered by a timer while modal.
    /// </summary>
    public class PrintTests : IDisposable
    {
        /// <summary>
        /// The plan's finish; timescale pages must reach past it.
        /// </summary>
        static readonly DateTime Finish = new DateTime(2025, 3, 24);
        /// <summary>
        /// The folder under the home directory where printed PDFs appear. PdfPages watches it for a
        /// file that was not listed before the print.
        /// </summary>
        static readonly string Pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");

        /// <summary>
        /// One entry per preview shown, each an array of its page bitmaps in order. Preview and
        /// Previews index into it by count.
        /// </summary>
        ArrayList mPreviews = new ArrayList();
        /// <summary>
        /// Forms accepted by mDialog. A form in here is never answered again, and the count tells
        /// how many dialogs the prints opened.
        /// </summary>
        ArrayList mAnswered = new ArrayList();
        /// <summary>
        /// For report previews, one comma-joined list of task names per preview. The /dp test
        /// reuses it to record captions of any dialog that appears.
        /// </summary>
        ArrayList mRows = new ArrayList();
        /// <summary>
        /// The answer for dialogs other than previews, replaced between steps of a test. While it
        /// is null, no such dialog is answered.
        /// </summary>
        Func<Form, bool> mDialog;
        /// <summary>
        /// When set, each preview is printed through its own Print button before it closes.
        /// </summary>
        bool mPrintPreviews;

        [Fact]
        public void PreviewOfTheGanttChartShowsThePagesItsPrintComputationsGive()
        {
            MainSolo main = OpenExample();
            SGanttChart gantt = (SGanttChart)main.activeView;
            Bitmap[] pages = Preview(main);

            // Read after the preview, so the computations it used can be set against the page
            // pixels.
            GridTimescaleViewsPrintComputations print = gantt.GridTimescaleViewsPrintComputations;
            Assert.Equal(2, print.NumberOfPages);
            Assert.Equal(2, print.NumberOfColumns);
            Assert.Equal(2, pages.Length);
            PageInfoGridTimescale first = (PageInfoGridTimescale)print.PagesInfo[0];
            PageInfoGridTimescale second = (PageInfoGridTimescale)print.PagesInfo[1];
            // The plan is wider than a page: the grid (ID and indicators, untitled, Name and Duration) and the first
            // weeks, then the rest of the timescale.
            Assert.Equal(new object[] { 0, 1, 2, 3 }, first.GridColumnsIndexes.ToArray());
            Assert.Equal(", , Name, Duration", Titles(print.GridControl, first.GridColumnsIndexes));
            Assert.Empty(second.GridColumnsIndexes);
            Assert.Equal("Office move, Planning, Kick-off meeting, Choose new site, Plan approved, Preparation, Pack office, "
                + "Set up network, Test systems, IT checklist, Back up servers, Move servers, Test systems, Moving day, "
                + "Move completed, Hand over keys", Names(print.GridControl, first.GridRowsIndexes));
            // Both pages print the same rows; the second page only continues the timescale.
            Assert.Equal(first.GridRowsIndexes.ToArray(), second.GridRowsIndexes.ToArray());
            Assert.Equal(new DateTime(2025, 3, 2), first.Start);
            // The second page starts where the first page's timescale columns end, one day per
            // column as AddDays takes them.
            Assert.Equal(first.Start.AddDays(first.TimescaleColumns), second.Start);
            Assert.True(second.Start <= Finish && Finish < second.Start.AddDays(second.TimescaleColumns));
            Assert.True(first.IncludesLegend && second.IncludesLegend);

            // Each page: bars in the chart beside the grid, and the legend (its task and critical samples) at the bottom.
            Rectangle area = Area(main);
            // Width of the grid part on the first page; bars are looked for only to its right.
            int gridWidth = first.GridColumnsWidth(print.GridControl.TColumns);
            // Height of the legend strip at this print width. The legend is searched in that strip
            // at the bottom of the area.
            int legend = ((AdvancedPrintSettings)main.activeView.View.AdvancedPrintSettings).GetLegendHeight(area.Width);
            foreach (Bitmap page in pages)
                Assert.True(Has(page, new Rectangle(area.X, area.Bottom - legend, area.Width, legend), IsBlue) && Has(page, new Rectangle(area.X, area.Bottom - legend, area.Width, legend), IsRed));
            Assert.True(Has(pages[0], new Rectangle(area.X + gridWidth, area.Y, area.Width - gridWidth, first.UsedHeigth), IsBlue));
            Assert.True(Has(pages[1], new Rectangle(area.X, area.Y, area.Width, second.UsedHeigth), IsBlue));
            // Below the used height, inset by 2 so edge lines do not count and stopping above the
            // legend, the second page is blank.
            Assert.False(Has(pages[1], new Rectangle(area.X + 2, area.Y + second.UsedHeigth + 2, area.Width - 4, area.Height - legend - second.UsedHeigth - 4), IsInk));
        }

        [Fact]
        public void PreviewOfTheNetworkDiagramShowsThePagesItsPrintComputationsGive()
        {
            MainSolo main = OpenExample();
            main.SwitchToView("Network Diagram");
            SNetworkDiagram network = (SNetworkDiagram)main.activeView;
            Bitmap[] pages = Preview(main);

            NetworkPrintComputations print = network.NetworkPrintComputations;
            // One row of five pages: the diagram is split across the width only.
            Assert.Equal(5, pages.Length);
            Assert.Equal(5, print.PagesInfo.Count);
            Assert.Equal(5, print.NumberOfColumns);
            Assert.Equal(1, print.NumberOfRows);
            // The diagram is five pages wide: each page holds the boxes its part of the diagram touches.
            string[] names = new string[5];
            ArrayList all = new ArrayList();
            for (int i = 0; i < 5; i++)
            {
                PageInfoNetwork info = (PageInfoNetwork)print.PagesInfo[i];
                ArrayList page = new ArrayList();
                // A box that crosses a page edge is listed on each page it touches, so a task can
                // appear twice; all keeps every occurrence.
                foreach (NetworkDiagram.NetworkTask task in info.Tasks)
                {
                    page.Add(task.MppTask.Name);
                    all.Add(task);
                }
                names[i] = string.Join(", ", (string[])page.ToArray(typeof(string)));
                Assert.True(info.IncludesLegend);
            }
            Assert.Equal(new string[] { "Office move, Planning, Preparation", "Kick-off meeting, Choose new site, IT checklist, Back up servers",
                "Choose new site, Plan approved, Pack office, Set up network, Test systems, Back up servers, Move servers, Test systems",
                "Pack office, Test systems, Test systems, Moving day, Move completed", "Move completed, Hand over keys" }, names);
            // Every box of the diagram lands on at least one page.
            foreach (NetworkDiagram.NetworkTask task in print.NetworkDiagram.Tasks)
                Assert.True(all.Contains(task), task.MppTask.Name);

            // Each page draws its boxes where the diagram puts them, and the legend in the strip at the bottom.
            Rectangle area = Area(main);
            for (int i = 0; i < 5; i++)
            {
                PageInfoNetwork info = (PageInfoNetwork)print.PagesInfo[i];
                // The page's offset within the diagram, moved into the printable area; each box is
                // placed relative to it.
                Point offset = new Point(area.X + info.Offset.X, area.Y + info.Offset.Y);
                foreach (NetworkDiagram.NetworkTask task in info.Tasks)
                {
                    // The box in page pixels at the print zoom, clipped to the printable area. A
                    // box cut by the page edge is therefore searched only where it shows.
                    Rectangle box = Rectangle.Intersect(new Rectangle(task.PositionPixels(offset, print.Zoom), task.SizePixels(print.Zoom)), area);
                    Assert.True(Has(pages[i], box, IsInk), task.MppTask.Name + " on page " + (i + 1));
                }
                // A strip 130 high at the bottom of the area holds the legend with its red sample.
                Assert.True(Has(pages[i], new Rectangle(area.X, area.Bottom - 130, area.Width, 130), IsRed));
            }
        }

        [Fact]
        public void PreviewOfEachViewShowsItsPages()
        {
            MainSolo main = OpenExample();
            string[] views = { "Gantt Chart", "Network Diagram", "Task Sheet", "Task Usage", "Resource Graph", "Resource Sheet", "Resource Usage", "Calendar" };
            int[] counts = new int[views.Length];
            // Counts page setup dialogs, one expected per view.
            int setups = 0;
            mDialog = delegate (Form form)
            {
                if (!(form is AdvancedPrintDialog))
                    return false;
                setups++;
                // Closed without pressing any button.
                Harness.Later(form, delegate { form.Close(); });
                return true;
            };
            for (int i = 0; i < views.Length; i++)
            {
                main.SwitchToView(views[i]);
                // Each view with rows has a page setup.
                Harness.Call(main, "menuFilePageSetup_Click", main, EventArgs.Empty);
                // A view without a page setup leaves the count behind and fails here.
                Assert.Equal(i + 1, setups);
                Bitmap[] pages = Preview(main);
                counts[i] = pages.Length;
                // The view's own page count must equal the pages the preview made.
                Assert.Equal(((Velvario.PrintEngine.IPrintable)main.activeView).NumberOfPages, pages.Length);
                foreach (Bitmap page in pages)
                    Assert.True(Has(page, Area(main), IsInk), views[i]);
            }
            // Views wider than a page go on over several pages; the resource graph prints landscape.
            Assert.Equal(new int[] { 2, 5, 2, 3, 2, 2, 3, 1 }, counts);
            // The fifth preview is the Resource Graph's. In hundredths of an inch its page is
            // 11.69 by 8.27 inches, wider than tall.
            Assert.Equal(new Size(1169, 827), ((Bitmap[])mPreviews[4])[0].Size);
            Assert.Empty(Harness.Messages);
        }

        [Fact]
        public void PageSetupChangesWhatThePreviewShows()
        {
            MainSolo main = OpenExample();
            mDialog = delegate (Form form)
            {
                AdvancedPrintDialog setup = form as AdvancedPrintDialog;
                if (setup == null)
                    return false;
                ((RadioButton)Harness.Field(setup, "radioLandscape")).Checked = true;
                ((NumericUpDown)Harness.Field(setup, "numLeft")).Value = 0.5m;
                ((NumericUpDown)Harness.Field(setup, "numRight")).Value = 0.5m;
                ((RadioButton[])Harness.Field(setup, "radioLegend"))[2].Checked = true;
                // The dialog's own Print Preview button opens the preview with the new settings.
                // It therefore shows up in mPreviews without going through Preview.
                Harness.Later(setup, delegate { Button(setup, "Print Preview").PerformClick(); });
                return true;
            };
            Harness.Call(main, "menuFilePageSetup_Click", main, EventArgs.Empty);
            // Exactly one preview so far, taken from the list directly.
            Bitmap[] pages = Previews(1)[0];

            // Landscape with narrower margins takes the whole plan on one page, without the legend.
            Assert.Single(pages);
            Assert.True(pages[0].Width > pages[0].Height);
            Rectangle area = Area(main);
            // Margins in hundredths of an inch: the 0.5 in set left and right gives 50, while top
            // and bottom were left at 100.
            Assert.Equal(new int[] { 50, 50, 100, 100 }, new int[] { area.Left, pages[0].Width - area.Right, area.Top, pages[0].Height - area.Bottom });
            GridTimescaleViewsPrintComputations print = ((SGanttChart)main.activeView).GridTimescaleViewsPrintComputations;
            PageInfoGridTimescale info = (PageInfoGridTimescale)print.PagesInfo[0];
            Assert.False(info.IncludesLegend);
            Assert.True(info.Start.AddDays(info.TimescaleColumns) > Finish);
            // Ink in a 40-wide strip near the right of the area shows the timescale reaching the
            // page's right side.
            Assert.True(Has(pages[0], new Rectangle(area.Right - 60, area.Y, 40, info.UsedHeigth), IsInk));
            // Below the used height, inset by 2, nothing is drawn: with the legend off, the area
            // under the rows is empty.
            Assert.False(Has(pages[0], new Rectangle(area.X + 2, area.Y + info.UsedHeigth + 2, area.Width - 4, area.Height - info.UsedHeigth - 4), IsInk));

            // At 500% with the legend at the top of every page, the legend and the header leave no room for a row on
            // the landscape page: each page still takes one row, the first page the first row.
            mDialog = delegate (Form form)
            {
                AdvancedPrintDialog setup = form as AdvancedPrintDialog;
                if (setup == null)
                    return false;
                ((NumericUpDown)Harness.Field(setup, "numAdjust")).Value = 500;
                ((RadioButton[])Harness.Field(setup, "radioLegend"))[0].Checked = true;
                // OK this time; the preview is opened separately through the menu below.
                Harness.Later(setup, delegate { Button(setup, "OK").PerformClick(); });
                return true;
            };
            Harness.Call(main, "menuFilePageSetup_Click", main, EventArgs.Empty);
            pages = Preview(main);
            print = ((SGanttChart)main.activeView).GridTimescaleViewsPrintComputations;
            Assert.Equal(print.NumberOfPages, pages.Length);
            // The first page's rows are just row 0.
            Assert.Equal(new object[] { 0 }, ((PageInfoGridTimescale)print.PagesInfo[0]).GridRowsIndexes.ToArray());
            Assert.Empty(Harness.Messages);
        }

        [Fact]
        public void ResourceGraphPagesCoverThePlanAtEveryScale()
        {
            MainSolo main = OpenExample();
            main.SwitchToView("Resource Graph");
            SResourceGraph graph = (SResourceGraph)main.activeView;
            Bitmap first = null;
            // The scale is set in the dialog's adjust box: first 100, then 50.
            foreach (int scale in new int[] { 100, 50 })
            {
                mDialog = delegate (Form form)
                {
                    AdvancedPrintDialog setup = form as AdvancedPrintDialog;
                    if (setup == null)
                        return false;
                    ((NumericUpDown)Harness.Field(setup, "numAdjust")).Value = scale;
                    Harness.Later(setup, delegate { Button(setup, "OK").PerformClick(); });
                    return true;
                };
                Harness.Call(main, "menuFilePageSetup_Click", main, EventArgs.Empty);
                Bitmap[] pages = Preview(main);

                // The pages run past the plan's finish (3/24): at 100% a page of three weeks and the last day on a page
                // of its own, at 50% the whole plan on one page.
                Assert.Equal(scale == 100 ? 2 : 1, pages.Length);
                // At each scale the graph's last shown date lies past the plan's finish.
                Assert.True(graph.resGraph.unit.pDateBottom.Date > Finish, graph.resGraph.unit.pDateBottom.ToString());
                // Keeps the first page of the 100% preview for the pixel check below.
                first = first ?? pages[0];
            }

            // Anna Berg's first day is 100%: the top of its bar (blue edge) meets the 100% line, seen in the gap after it.
            int x = 0, top = 0;
            // Walks right along the page's middle row to the first blue pixel, the left edge of
            // the first bar.
            while (!IsBlue(first.GetPixel(x, first.Height / 2)))
                x++;
            // Walks down that column to the bar's top edge.
            while (!IsBlue(first.GetPixel(x, top)))
                top++;
            // Moves right until the pixel 20 below the top is near white, that is into the gap
            // after the bar.
            while (first.GetPixel(x, top + 20).GetBrightness() < 0.95f)
                x++;
            // A dark pixel within one row of the bar's top, in that gap, is the 100% line. The
            // message gives the column and top if it is missing.
            Assert.True(Has(first, new Rectangle(x, top - 1, 1, 3), c => c.GetBrightness() < 0.3f), x + "," + top);

            // View dates 3/5 to 3/12, picked as a date picker does (the day changes, its time of day stays): one page of
            // those days with Anna Berg's units on them.
            mDialog = delegate (Form form)
            {
                AdvancedPrintDialog setup = form as AdvancedPrintDialog;
                if (setup == null)
                    return false;
                ((RadioButton)Harness.Field(setup, "radioDates")).Checked = true;
                DateTimePicker from = (DateTimePicker)Harness.Field(setup, "dateFrom");
                DateTimePicker to = (DateTimePicker)Harness.Field(setup, "dateTo");
                from.Value = new DateTime(2025, 3, 5) + from.Value.TimeOfDay;
                to.Value = new DateTime(2025, 3, 12) + to.Value.TimeOfDay;
                Harness.Later(setup, delegate { Button(setup, "OK").PerformClick(); });
                return true;
            };
            Harness.Call(main, "menuFilePageSetup_Click", main, EventArgs.Empty);
            Assert.Single(Preview(main));
            // The graph's per-day values for the chosen range, eight in all, read from its
            // pVisRes.
            Assert.Equal(new double[] { 1, 1, 1.5, 0, 0, 1.5, 0.5, 0 }, (double[])Harness.Field(Harness.Field(graph.resGraph, "pVisRes"), "values"));
        }

        [Fact]
        public void HeaderAndFooterArePrintedOnEveryPage()
        {
            MainSolo main = OpenExample();
            main.SwitchToView("Task Sheet");
            string tab = null;
            mDialog = delegate (Form form)
            {
                AdvancedPrintDialog setup = form as AdvancedPrintDialog;
                if (setup == null)
                    return false;
                // Records which tab the dialog opened on; the Header command must open it on the
                // header tab.
                tab = ((TabControl)Harness.Field(setup, "tabs")).SelectedTab.Name;
                ((TextBox[])Harness.Field(setup, "textHeader"))[2].Text = "&[Project Title]";
                ((TextBox[])Harness.Field(setup, "textFooter"))[2].Text = "Page &[Page] of &[Pages]";
                Harness.Later(setup, delegate { Button(setup, "OK").PerformClick(); });
                return true;
            };
            // The Header command opens the same page setup dialog.
            Harness.Call(main, "menuViewHeader_Click", main, EventArgs.Empty);
            Assert.Equal("Header", tab);
            Assert.Equal("&[Project Title]", main.activeView.View.Header_RTF_Right);
            Assert.Equal("Page &[Page] of &[Pages]", main.activeView.View.Footer_RTF_Right);

            Bitmap[] pages = Preview(main);
            Assert.Equal(2, pages.Length);
            Rectangle area = Area(main);
            foreach (Bitmap page in pages)
            {
                // The texts at the right of the header and footer boxes, each set off by a line; the sheet between them.
                Assert.True(Has(page, new Rectangle(area.Right - 80, area.Y, 76, 18), IsInk));
                Assert.True(Has(page, new Rectangle(area.Right - 80, area.Bottom - 18, 76, 18), IsInk));
                // Looks for the header's closing line in the first 30 rows of the area, and for
                // the footer's in the 29 rows starting 30 above the bottom.
                int header = Line(page, area, area.Y + 1, 30);
                int footer = Line(page, area, area.Bottom - 30, 29);
                // Line gives -1 when it finds nothing, which fails this check for the header.
                Assert.True(header > area.Y && footer < area.Bottom, header + " " + footer);
                // The header's left half stays empty, since only its right text was set.
                Assert.False(Has(page, new Rectangle(area.X + 2, area.Y + 2, area.Width / 2, header - area.Y - 3), IsInk));
                // The sheet's rows start just under the header line.
                Assert.True(Has(page, new Rectangle(area.X, header + 1, area.Width, 40), IsInk));
            }
        }

        [Fact]
        public void PrintOfEachViewWritesItsPagesWithTheirTextToThePdfPrinter()
        {
            MainSolo main = OpenExample();
            // Every print dialog is answered with OK for all pages.
            mDialog = PrintDialogOK(null);
            string[] views = { "Gantt Chart", "Network Diagram", "Task Sheet", "Task Usage", "Resource Graph", "Resource Sheet", "Resource Usage", "Calendar" };
            for (int i = 0; i < views.Length; i++)
            {
                main.SwitchToView(views[i]);
                // Files already present are listed, so PdfPages can pick out the new one.
                string[] before = Directory.GetFiles(Pdfs);
                main.menuFilePrint_Click(main, EventArgs.Empty);

                // Each view's print opened exactly one print dialog.
                Assert.Equal(i + 1, mAnswered.Count);
                string[][] pages = PdfPages(before);
                Assert.Equal(((Velvario.PrintEngine.IPrintable)main.activeView).NumberOfPages, pages.Length);
                // Every page holds text as the preview shows it (names, dates, legends), the plan's names among them; the
                // resource graph's landscape pages all come out upright at the turned size.
                string text = "";
                foreach (string[] page in pages)
                {
                    // page[1] is the page's text; a word character shows that text was printed,
                    // not just lines.
                    Assert.Matches(@"\w", page[1]);
                    // page[0] is the shape. Only the Resource Graph prints wider than tall, and no
                    // page is rotated.
                    Assert.Equal(views[i] == "Resource Graph" ? "landscape, rot 0" : "portrait, rot 0", page[0]);
                    text += page[1];
                }
                // Resource views carry resource names, the others task names.
                Assert.Contains(views[i].StartsWith("Resource") ? "Anna Berg" : "Choose new site", text);
            }
            Assert.Empty(Harness.Messages);
        }

        [Fact]
        public void PrintOfSomePagesPrintsOnlyThose()
        {
            MainSolo main = OpenExample();
            main.SwitchToView("Network Diagram");
            string[] before = Directory.GetFiles(Pdfs);
            // Pages 2 to 4 are typed into the range boxes, so three pages are expected.
            mDialog = PrintDialogOK("2-4");
            main.menuFilePrint_Click(main, EventArgs.Empty);

            Assert.Equal(3, PdfPages(before).Length);
        }

        [Fact]
        public void CommandLinePOpensThePlanAndPrintsItThroughThePrintDialog()
        {
            string[] before = Directory.GetFiles(Pdfs);
            mDialog = PrintDialogOK(null);
            // Option 1 (/p) with no output path.
            MainSolo main = StartWith(1, "");

            Assert.True(main.mppIsOpen);
            // A window started for printing is never shown.
            Assert.False(main.Visible);
            // The print dialog appeared once and was accepted.
            Assert.Single(mAnswered);
            string[][] pages = PdfPages(before);
            Assert.Equal(2, pages.Length);
            Assert.Contains("Choose new site", pages[0][1]);
            Assert.Contains("Project: Office Move", pages[1][1]);
        }

        [Fact]
        public void CommandLineDpPrintsThePlanWithoutADialog()
        {
            string[] before = Directory.GetFiles(Pdfs);
            // Records the caption of any dialog and answers none. /dp must open no dialog, so
            // mRows stays empty.
            mDialog = delegate (Form form) { mRows.Add(form.Text); return false; };
            StartWith(2, "");

            string[][] pages = PdfPages(before);
            Assert.Equal(2, pages.Length);
            Assert.Contains("Choose new site", pages[0][1]);
            Assert.Contains("Project: Office Move", pages[1][1]);
            Assert.Empty(mRows);
            Assert.Empty(Harness.Messages);

            // A path given beside the plan gets the printer's output (PostScript here); Mono hands that file to the
            // printer as well.
            string path = Path.Combine(Path.GetTempPath(), "hpv-print-" + Guid.NewGuid().ToString("N") + ".ps");
            before = Directory.GetFiles(Pdfs);
            StartWith(2, path);
            // The PostScript page count comment must say two pages.
            Assert.Contains("%%Pages: 2", File.ReadAllText(path));
            File.Delete(path);
            Assert.Equal(2, PdfPages(before).Length);
        }

        [Fact]
        public void ReportsListTheirKindsAndPreviewThePlansRows()
        {
            MainSolo main = OpenExample();
            ArrayList listed = new ArrayList();
            mDialog = delegate (Form form)
            {
                frmReports reports = form as frmReports;
                if (reports == null)
                    return false;
                TreeView tree = (TreeView)Harness.Field(reports, "treeReports");
                // The walk through the tree runs after this answer returns, since each
                // preview_Click opens a modal preview that the same timer answers.
                Harness.Later(reports, delegate
                {
                    foreach (TreeNode kind in tree.Nodes)
                        foreach (TreeNode report in kind.Nodes)
                        {
                            // Each report's kind and name, in tree order; each report is then
                            // selected and previewed.
                            listed.Add(kind.Text + ": " + report.Text);
                            tree.SelectedNode = report;
                            Harness.Call(reports, "preview_Click", reports, EventArgs.Empty);
                        }
                    reports.Close();
                });
                return true;
            };
            Harness.Call(main, "menuViewReports_Click", main, EventArgs.Empty);

            Assert.Equal(new object[] { "Overview: Top Level Tasks", "Current Activities: Unstarted Tasks",
                "Current Activities: Tasks In Progress", "Current Activities: Completed Tasks" }, listed.ToArray());
            // One list per report preview from mRows: the task names each report took.
            Assert.Equal(new object[] { "Office move",
                "Plan approved, Pack office, Set up network, Test systems, Back up servers, Move servers, Test systems, Moving day, Move completed, Hand over keys",
                "Choose new site", "Kick-off meeting" }, mRows.ToArray());
            // The reports' columns are wider than a page: the last ones go on a second page.
            Assert.Equal(new int[] { 2, 2, 2, 2 }, Counts(Previews(4)));
            Assert.Empty(Harness.Messages);
        }

        [Fact]
        public void ReportPrintsFromItsPreviewOnTheSheetOfItsPageSetup()
        {
            MainSolo main = OpenExample();
            string[] before = Directory.GetFiles(Pdfs);
            // In the first part, each preview is printed through its Print button.
            mPrintPreviews = true;
            // Zero leaves the top and bottom margins alone on the first run; the second run sets
            // them.
            decimal margin = 0;
            mDialog = delegate (Form form)
            {
                AdvancedPrintDialog setup = form as AdvancedPrintDialog;
                if (setup != null)
                {
                    ((RadioButton)Harness.Field(setup, "radioLandscape")).Checked = true;
                    if (margin > 0)
                    {
                        ((NumericUpDown)Harness.Field(setup, "numTop")).Value = margin;
                        ((NumericUpDown)Harness.Field(setup, "numBottom")).Value = margin;
                    }
                    Harness.Later(setup, delegate { Button(setup, "OK").PerformClick(); });
                    return true;
                }
                frmReports reports = form as frmReports;
                if (reports == null)
                    return false;
                TreeView tree = (TreeView)Harness.Field(reports, "treeReports");
                Harness.Later(reports, delegate
                {
                    // Page setup before the preview opens the AdvancedPrintDialog answered above.
                    Harness.Call(reports, "pageSetup_Click", reports, EventArgs.Empty);
                    // The first report under the second kind, which the listing test shows as
                    // Unstarted Tasks.
                    tree.SelectedNode = tree.Nodes[1].Nodes[0];
                    Harness.Call(reports, "preview_Click", reports, EventArgs.Empty);
                    reports.Close();
                });
                return true;
            };
            Harness.Call(main, "menuViewReports_Click", main, EventArgs.Empty);

            // The landscape report on a landscape sheet; its preview's Print button prints its pages, each with the
            // report's text, upright at the turned size.
            Bitmap[] pages = Previews(1)[0];
            Assert.True(pages[0].Width > pages[0].Height);
            string[][] printed = PdfPages(before);
            // The printer wrote as many pages as the preview showed.
            Assert.Equal(pages.Length, printed.Length);
            string text = "";
            foreach (string[] page in printed)
            {
                Assert.Equal("landscape, rot 0", page[0]);
                text += page[1];
            }
            foreach (string words in new string[] { "Unstarted Tasks", "Resource Names", "Plan approved", "Hand over keys", "Frank Green" })
                Assert.Contains(words, text);

            // Margins of 3.5 in above and below leave less height than a task with two resources takes (its row, the
            // resources' heading and a row for each): such a task goes on a page of its own, and the preview ends, with
            // nine pages.
            mPrintPreviews = false;
            // The new margins take effect through the same delegate on the next run.
            margin = 3.5m;
            Harness.Call(main, "menuViewReports_Click", main, EventArgs.Empty);
            // Previews(2) holds the first run's preview and this one, which has nine pages.
            Assert.Equal(9, Previews(2)[1].Length);
            Assert.Empty(Harness.Messages);
        }

        [Fact]
        public void WithoutAPrinterThePrintJobsSaySo()
        {
            MainSolo main = OpenExample();
            // The message text the main window shows when there is no printer.
            string error = (string)Harness.Field(main, "ErrPrinter");

            // PrinterAvailable is false when the main window starts without any printer.
            main.PrinterAvailable = false;
            foreach (string job in new string[] { "menuFilePageSetup_Click", "menuFilePrintPreview_Click", "menuFilePrint_Click", "menuViewHeader_Click", "menuViewReports_Click" })
                Harness.Call(main, job, main, EventArgs.Empty);
            // Each of the five jobs shows that message once and opens no preview or dialog.
            Assert.Equal(new object[] { error, error, error, error, error }, Harness.Messages.ToArray());
            Assert.Empty(mPreviews);
            Assert.Empty(mAnswered);
        }

        #region The main window, dialogs and pages

        /// <summary>The main window behind the licence check with the example plan open in its default view (Gantt Chart).</summary>
        MainSolo OpenExample()
        {
            // The answerer is installed before the window exists, so dialogs raised while opening
            // are answered too.
            Answer();
            MainSolo main = Harness.StartMain();
            // Shown, so Dispose closes it after the test.
            main.Show();
            Harness.Call(main, "FileOpen", Harness.Example("Example.mpp"), "");
            Assert.True(main.mppIsOpen);
            // Messages from start-up and opening are dropped, so each test sees only its own.
            Harness.Messages.Clear();
            return main;
        }

        /// <summary>The main window as Solo.Main builds it for "/p" (1) or "/dp" (2) with the example plan and the path.</summary>
        MainSolo StartWith(int option, string path)
        {
            Answer();
            Harness.SetUpGlobal();
            // The constructor reads these static fields. The finally resets them, so later windows
            // start normally even if construction throws.
            MainSolo.cmdOption = option;
            MainSolo.cmdFile = Harness.Example("Example.mpp");
            MainSolo.cmdPath = path;
            try
            {
                new MainSolo();
            }
            finally
            {
                MainSolo.cmdOption = 0;
                MainSolo.cmdFile = null;
                MainSolo.cmdPath = string.Empty;
            }
            // The new window is read back from Global.app.
            return Global.app;
        }

        /// <summary>
        /// Answers the dialogs while they are modal: a print preview once its pages are made (kept in mPreviews, and the
        /// report's rows in mRows), printed by its Print button first when mPrintPreviews is set; any other dialog by
        /// mDialog. The timer stops with the test's window.
        /// </summary>
        void Answer()
        {
            Timer timer = Harness.Answer(delegate (Form form)
            {
                // A form already answered by mDialog is left alone on later ticks.
                if (mAnswered.Contains(form))
                    return false;
                PrintPreviewDialog preview = form as PrintPreviewDialog;
                if (preview != null)
                {
                    // page_infos stays null until the preview's pages are made. Returning false
                    // lets a later tick try again.
                    PreviewPageInfo[] infos = (PreviewPageInfo[])Harness.Field(preview.PrintPreviewControl, "page_infos");
                    if (infos == null)
                        return false;
                    Bitmap[] pages = new Bitmap[infos.Length];
                    for (int i = 0; i < infos.Length; i++)
                        pages[i] = new Bitmap(infos[i].Image);
                    mPreviews.Add(pages);
                    // When the document's PrintPage handler belongs to a PrintUtilityReports, the
                    // report's task names are recorded.
                    Delegate printPage = (Delegate)Harness.Field(preview.Document, "PrintPage");
                    PrintUtilityReports report = printPage == null ? null : printPage.Target as PrintUtilityReports;
                    if (report != null)
                        mRows.Add(Names(((PrintUtilityReports.TaskBasedReport)report.report).Tasks));
                    Harness.Later(preview, delegate
                    {
                        // The Print button: the ToolBar's button tagged 0.
                        foreach (Control bar in preview.Controls)
                            if (mPrintPreviews && bar is ToolBar)
                                foreach (ToolBarButton button in ((ToolBar)bar).Buttons)
                                    if (button.Tag is int && (int)button.Tag == 0)
                                        Harness.Call(bar, "OnButtonClick", new ToolBarButtonClickEventArgs(button));
                        // Closed in every case, after the optional Print click.
                        preview.Close();
                    });
                    return true;
                }
                // A dialog mDialog turns down stays unanswered and is offered again on the next
                // tick.
                if (mDialog == null || !mDialog(form))
                    return false;
                mAnswered.Add(form);
                return true;
            });
            // Kept so Dispose stops every answerer this test started.
            mTimers.Add(timer);
        }

        ArrayList mTimers = new ArrayList();

        /// <summary>Closes the test's window, if shown (its dialogs still answered), then stops answering.</summary>
        public void Dispose()
        {
            if (Global.app != null && Global.app.Visible)
                Global.app.Close();
            // Stopped after the window is closed, so any dialog raised while closing is still
            // answered.
            foreach (Timer timer in mTimers)
                timer.Dispose();
        }

        Bitmap[] Preview(MainSolo main)
        {
            // Index the new preview will take. The menu call returns after the modal preview has
            // closed, so exactly one more entry is expected.
            int count = mPreviews.Count;
            main.menuFilePrintPreview_Click(main, EventArgs.Empty);
            return Previews(count + 1)[count];
        }

        Bitmap[][] Previews(int count)
        {
            // Fails unless exactly count previews have been seen so far.
            Assert.Equal(count, mPreviews.Count);
            return (Bitmap[][])mPreviews.ToArray(typeof(Bitmap[]));
        }

        static int[] Counts(Bitmap[][] previews)
        {
            int[] counts = new int[previews.Length];
            for (int i = 0; i < previews.Length; i++)
                counts[i] = previews[i].Length;
            return counts;
        }

        /// <summary>Answers the print dialog with OK, after choosing the pages "from-to" when given.</summary>
        static Func<Form, bool> PrintDialogOK(string pages)
        {
            return delegate (Form form)
            {
                // Only a dialog titled "Print" that has an OK button is answered.
                if (form.Text != "Print" || Button(form, "OK") == null)
                    return false;
                if (pages != null)
                {
                    ((RadioButton)Find(form, "Pa&ges")).Checked = true;
                    TextBox[] range = { null, null };
                    int n = 0;
                    // The first two text boxes in control order, skipping a NumericUpDown's inner
                    // box, are taken as from and to.
                    foreach (Control box in All(form))
                        if (box is TextBox && !(box.Parent is NumericUpDown) && n < 2)
                            range[n++] = (TextBox)box;
                    // "2-4" splits into "2" for the from box and "4" for the to box.
                    range[0].Text = pages.Split('-')[0];
                    range[1].Text = pages.Split('-')[1];
                }
                Harness.Later(form, delegate { Button(form, "OK").PerformClick(); });
                return true;
            };
        }

        /// <summary>
        /// The pages of the PDF the printer writes after the listed files, once written: for each, its shape as pdfinfo
        /// gives it ("portrait, rot 0": width against height, then the turn) and its text (pdftotext).
        /// </summary>
        static string[][] PdfPages(string[] before)
        {
            string pdf = null;
            string info = "";
            // Polls with a limit of 60 until a new PDF exists and pdfinfo reports page 1. If
            // several new PDFs are found, the last one listed is taken.
            Assert.True(Harness.Wait(delegate
            {
                foreach (string file in Directory.GetFiles(Pdfs))
                    if (Array.IndexOf(before, file) < 0 && file.EndsWith(".pdf"))
                        pdf = file;
                // With -f 1 -l 999, pdfinfo lists size and rotation for each page, not just the
                // first.
                info = pdf == null ? "" : Run("pdfinfo", "-f 1 -l 999 \"" + pdf + "\"");
                return info.Contains("Page    1 size:");
            }, 60), "no new PDF in " + Pdfs);
            ArrayList pages = new ArrayList();
            // Pages are counted from pdfinfo's "Page N size" lines, stopping at the first missing
            // number.
            for (int i = 1; Regex.IsMatch(info, "Page +" + i + " size"); i++)
            {
                Match size = Regex.Match(info, "Page +" + i + " size: +([0-9.]+) x ([0-9.]+)");
                // Width greater than height means landscape; e.g. "842 x 595" gives landscape.
                string shape = double.Parse(size.Groups[1].Value) > double.Parse(size.Groups[2].Value) ? "landscape" : "portrait";
                shape += ", rot " + Regex.Match(info, "Page +" + i + " rot: +([0-9]+)").Groups[1].Value;
                // pdftotext of page i alone, written to standard output by the trailing "-".
                pages.Add(new string[] { shape, Run("pdftotext", "-f " + i + " -l " + i + " \"" + pdf + "\" -") });
            }
            // Deleted once read, so the next print's search does not find it.
            File.Delete(pdf);
            return (string[][])pages.ToArray(typeof(string[]));
        }

        static string Run(string tool, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(tool, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                // Output is read to the end before waiting, so a full pipe cannot hold up the
                // tool.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>The part of the paper the active view prints in (the margins' inside), in hundredths of an inch.</summary>
        static Rectangle Area(MainSolo main)
        {
            AdvancedPrintSettings settings = (AdvancedPrintSettings)main.activeView.View.AdvancedPrintSettings;
            // The page settings of the view's printer give the area inside the margins, e.g. 50
            // from the left for a 0.5 in margin.
            return Velvario.PrintEngine.PrintEngine.GetUsefulAreaOfThePage(settings.GetPrinterSettings().DefaultPageSettings);
        }

        /// <summary>
        /// Ink is any dark pixel with all three channels under 160, or the strong blue or red of
        /// bars and samples.
        /// </summary>
        static bool IsInk(Color c) { return c.R < 160 && c.G < 160 && c.B < 160 || IsBlue(c) || IsRed(c); }
        static bool IsBlue(Color c) { return c.B > 200 && c.R < 90 && c.G < 90; }
        static bool IsRed(Color c) { return c.R > 200 && c.G < 90 && c.B < 90; }

        /// <summary>
        /// Returns on the first matching pixel. The rectangle is clipped to the page first, so
        /// parts off the paper are ignored, and an empty result gives false.
        /// </summary>
        static bool Has(Bitmap page, Rectangle where, Func<Color, bool> kind)
        {
            where.Intersect(new Rectangle(Point.Empty, page.Size));
            for (int y = where.Top; y < where.Bottom; y++)
                for (int x = where.Left; x < where.Right; x++)
                    if (kind(page.GetPixel(x, y)))
                        return true;
            return false;
        }

        /// <summary>The first y from top, within count rows, where a dark line runs across most of the area.</summary>
        static int Line(Bitmap page, Rectangle area, int top, int count)
        {
            // Scans count rows down from top, inset 2 pixels at each side.
            for (int y = top; y < top + count; y++)
            {
                int dark = 0;
                for (int x = area.Left + 2; x < area.Right - 2; x++)
                    if (page.GetPixel(x, y).GetBrightness() < 0.3f)
                        dark++;
                // Over 90% of the area's width must be dark: for a width of 700, more than 630 of
                // the 696 scanned pixels.
                if (dark > area.Width * 9 / 10)
                    return y;
            }
            // -1 when none of the rows holds such a line.
            return -1;
        }

        static string Titles(GridControl grid, ArrayList columns)
        {
            ArrayList titles = new ArrayList();
            foreach (int i in columns)
                titles.Add(grid.TColumns[i].Title);
            return string.Join(", ", (string[])titles.ToArray(typeof(string)));
        }

        static string Names(GridControl grid, ArrayList rows)
        {
            ArrayList names = new ArrayList();
            // Each listed row's Tag must be a task, or the cast fails.
            foreach (int i in rows)
                names.Add(((Task)grid.TRows[i].Tag).Name);
            return string.Join(", ", (string[])names.ToArray(typeof(string)));
        }

        static string Names(ArrayList reportTasks)
        {
            ArrayList names = new ArrayList();
            foreach (PrintUtilityReports.ReportTask task in reportTasks)
                names.Add(task.Task.Name);
            return string.Join(", ", (string[])names.ToArray(typeof(string)));
        }

        static IEnumerable All(Control parent)
        {
            // Every descendant, depth first, each control before its children.
            ArrayList all = new ArrayList();
            foreach (Control c in parent.Controls)
            {
                all.Add(c);
                foreach (Control d in All(c))
                    all.Add(d);
            }
            return all;
        }

        static Control Find(Control parent, string text)
        {
            // The first control in that order whose text matches exactly, ampersand mnemonics
            // included, e.g. "Pa&ges".
            foreach (Control c in All(parent))
                if (c.Text == text)
                    return c;
            return null;
        }

        static Button Button(Control parent, string text)
        {
            // Null when no control has the text or the one found is not a Button.
            return Find(parent, text) as Button;
        }

        #endregion
    }
}
