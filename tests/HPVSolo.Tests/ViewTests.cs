/*
 * UI tests for the eight views of the main window, run on Example.mpp (and Second.mpp for the
 * outline test). Each test starts the window with OpenTests.Start, switches views through menus,
 * the view bar or SwitchToView, and reads private fields and calls private handlers through
 * Harness.Field and Harness.Call. Dialogs are answered by callbacks given to Harness.Answer, which
 * returns a Timer that is disposed once the dialog step is over. Helpers look up tasks and
 * assignments by name, read one day of a usage cache, compute a Gantt bar's pixel edges, send
 * shortcut keys, and click the view bar. Most tests close the window at the end.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TD.SandBar;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Screens;
using Velvario.HPV_Solo.Screens.Calendar;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Velvario.HPV_Solo.Screens.Network_Diagram;
using Velvario.HPV_Solo.Screens.Resource_Graph;
using Velvario.HPV_Solo.Screens.Resource_Sheet;
using Velvario.HPV_Solo.Screens.Resource_Usage;
using Velvario.HPV_Solo.Screens.Task_Sheet;
using Velvario.HPV_Solo.Screens.Task_Usage;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>The views of the main window and what is done in them, on the example plan.</summary>
	public class ViewTests
	{
		/// <summary>
		/// Parallel arrays: the screen type at index i is the one the view named at index i must
		/// show.
		/// </summary>
		static readonly string[] Views = { "Calendar", "Gantt Chart", "Network Diagram", "Task Sheet", "Task Usage", "Resource Graph", "Resource Sheet", "Resource Usage" };
		static readonly Type[] Screens = { typeof(SCalendar), typeof(SGanttChart), typeof(SNetworkDiagram), typeof(STaskSheet), typeof(STaskUsage), typeof(SResourceGraph), typeof(SResourceSheet), typeof(SResourceUsage) };

		[Fact]
		public void TheViewMenuAndTheViewBarSwitchToEachOfTheEightViews()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			SoloBar bar = new SoloBar(main);
			// Each View menu entry must be enabled, and a click on it changes the screen type, the
			// view's name and the caption label.
			for (int i = 0; i < Views.Length; i++)
			{
				MenuButtonItem item = OpenTests.MenuItem(main, "menuView", Views[i]);
				Assert.True(item.Enabled);
				Harness.Click(item);
				Assert.IsType(Screens[i], main.activeView);
				Assert.Equal(Views[i], main.activeView.View.Name);
				Assert.Equal(Views[i], ((Label)Harness.Field(main, "labelCaption")).Text);
			}
			// After a click in the table, which selects its grid as the mouse does, the view bar still switches.
			OpenTests.Grid(main.activeView).Select();
			for (int i = 0; i < Views.Length; i++)
			{
				// Starting at index 3 (Task Sheet) and wrapping with % Views.Length, the eight
				// clicks still visit every view once.
				bar.Click(Views[(i + 3) % Views.Length]);
				Assert.IsType(Screens[(i + 3) % Views.Length], main.activeView);
			}
			// The pointer over the Calendar entry, then over the space between it and the next entry: a click there
			// leaves the view as it is.
			Control viewBar = (Control)Harness.Field(main, "listViewShortcuts");
			ScreenControl shown = main.activeView;
			foreach (Point at in new Point[] { new Point(30, 30), new Point(30, 75) })
			{
				Cursor.Position = viewBar.PointToScreen(at);
				// The wait makes sure the pointer really is at the point before the move handler
				// runs with the same coordinates.
				Assert.True(Harness.Wait(delegate { return viewBar.PointToClient(Control.MousePosition) == at; }, 5));
				Harness.Call(viewBar, "SoloViewBar_MouseMove", viewBar, new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0));
			}
			// The press is at (30, 75), the gap between entries, after the pointer has moved
			// there.
			Harness.Call(viewBar, "SoloViewBar_MouseDown", viewBar, new MouseEventArgs(MouseButtons.Left, 1, 30, 75, 0));
			Assert.Same(shown, main.activeView);
			main.Close();
		}

		/// <summary>
		/// Bar geometry is compared in pixels, using the kick-off bar's width as the length of one
		/// day.
		/// </summary>
		[Fact]
		public void TheGanttChartShowsTheTableBarsMilestonesSummaryBarsLinksAndTimescale()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			SGanttChart gantt = (SGanttChart)main.activeView;
			Task kickOff = TaskNamed(main, "Kick-off meeting"), site = TaskNamed(main, "Choose new site"),
				approved = TaskNamed(main, "Plan approved"), planning = TaskNamed(main, "Planning");
			// Kick-off meeting lasts one day, so its bar width is one day on the timescale.
			int day = Right(kickOff) - Left(kickOff);

			Assert.Equal(16, OpenTests.Rows(main).Length);
			// Tue 3/4 to Mon 3/10: seven days of the timescale, one day after the kick-off.
			Assert.Equal(day, Left(site) - Left(kickOff));
			Assert.Equal(7 * day, Right(site) - Left(site));
			// The milestone is a small shape at the end of its predecessor; the summary bar spans its tasks.
			Assert.InRange((Left(approved) + Right(approved)) / 2, Right(site) - 1, Right(site) + 1);
			Assert.True(Right(approved) - Left(approved) < day);
			Assert.True(Left(planning) < Left(kickOff) && Right(planning) > Right(site));
			// Links take the colour of their bar: critical red, others blue.
			Assert.Equal("Red", ((System.Drawing.Color)site.LinkColor["Gantt Chart"]).Name);
			Assert.Equal("Blue", ((System.Drawing.Color)kickOff.LinkColor["Gantt Chart"]).Name);
			// The chart's first drawn day is Mon 3/3/25, the kick-off's start, and the bottom tier
			// counts days.
			Assert.Equal(new DateTime(2025, 3, 3), (DateTime)Harness.Field(gantt.ganttControl, "mStart"));
			Assert.Equal(UnitsTypes.DAY, main.activeView.View.Timescale.BottomTier.Units);
			main.Close();
		}

		[Fact]
		public void TheTaskSheetAndTheResourceSheetShowTheirTables()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			main.SwitchToView("Task Sheet");
			string[] tasks = OpenTests.Rows(main);
			main.SwitchToView("Resource Sheet");
			string[] resources = OpenTests.Rows(main);

			Assert.Equal(16, tasks.Length);
			// tasks[13] is the fourteenth row, Moving day, with its predecessors and its resources
			// with their units.
			Assert.Equal("11||Moving day|2 days|Thu 3/20/25|Fri 3/21/25|7,8FF+1 day|Carl Diaz,Anna Berg[50%],Eva Fox", tasks[13]);
			Assert.Equal(new string[] {
				"1||Anna Berg|Work||AB|Planning|100%|$60.00/hr|$90.00/hr|$0.00|Prorated|Standard|",
				"1||Frank Green|Work||FG|IT|100%|$50.00/hr|$75.00/hr|$0.00|Prorated|Standard|",
				"2||Carl Diaz|Work||CD|Movers|100%|$40.00/hr|$60.00/hr|$100.00|Start|Standard|",
				"3||Eva Fox|Work||EF|IT|100%|$75.00/hr|$110.00/hr|$0.00|Prorated|Standard|",
				"4||Packing boxes|Material|boxes|PB|Material|100%|$2.50|$0.00|$0.00|Start||" }, resources);
			main.Close();
		}

		/// <summary>
		/// Work per day is read from the usage screen's cache and compared in hours for a task, a
		/// resource's assignment, and the task total.
		/// </summary>
		[Fact]
		public void TaskUsageShowsTheTasksWithTheirAssignmentsAndTheWorkPerDay()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			main.SwitchToView("Task Usage");
			string[] rows = OpenTests.Rows(main);
			STaskUsage usage = (STaskUsage)main.activeView;
			Hashtable friday = Day(usage.taskUsage.Cache, new DateTime(2025, 3, 7));
			Task network = TaskNamed(main, "Set up network");

			Assert.Equal("4||Choose new site|40 hrs|5 days|Tue 3/4/25|Mon 3/10/25", rows[5]);
			Assert.Equal("||Anna Berg|40 hrs||Tue 3/4/25|Mon 3/10/25", rows[6]);
			// On Fri 3/7, Office move totals 12 hours, of which Set up network has 4, all of them
			// Anna Berg's.
			Assert.Equal(12.0, Hours(friday, TaskNamed(main, "Office move")));
			Assert.Equal(4.0, Hours(friday, network));
			Assert.Equal(4.0, Hours(friday, Assignment(network, "Anna Berg")));
			// Eva Fox's calendar has no Friday: her half of the work falls on Monday and Tuesday.
			Assert.Equal(0.0, Hours(friday, Assignment(network, "Eva Fox")));
			Assert.Equal(4.0, Hours(Day(usage.taskUsage.Cache, new DateTime(2025, 3, 10)), Assignment(network, "Eva Fox")));
			// Mon 3/17 is a holiday.
			Assert.Equal(0.0, Hours(Day(usage.taskUsage.Cache, new DateTime(2025, 3, 17)), TaskNamed(main, "Office move")));
			main.Close();
		}

		/// <summary>
		/// The Resource Usage rows and the per-day cache give Anna Berg's hours and her
		/// overallocation flag.
		/// </summary>
		[Fact]
		public void ResourceUsageShowsTheResourcesTheirAssignmentsAndTheWorkPerDay()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			main.SwitchToView("Resource Usage");
			string[] rows = OpenTests.Rows(main);
			SResourceUsage usage = (SResourceUsage)main.activeView;
			Hashtable friday = Day(usage.resUsage.Cache, new DateTime(2025, 3, 7));
			Resource anna = (Resource)main.mFile.AllResources[0];

			// rows[4] is Anna Berg's total line; her assignment rows follow, with Choose new site
			// at rows[6].
			Assert.Equal("1||Anna Berg|68 hrs", rows[4]);
			Assert.Equal("||Choose new site|40 hrs", rows[6]);
			// 12 hours on Fri 3/7, 8 of them on Choose new site, is flagged overallocated. Tue 3/4
			// is not.
			Assert.Equal(12.0, Hours(friday, anna));
			Assert.True(((MPXDuration)friday[anna]).Overallocated);
			Assert.Equal(8.0, Hours(friday, Assignment(TaskNamed(main, "Choose new site"), "Anna Berg")));
			Assert.False(((MPXDuration)Day(usage.resUsage.Cache, new DateTime(2025, 3, 4))[anna]).Overallocated);
			main.Close();
		}

		[Fact]
		public void TheResourceGraphShowsTheUnitsPerDayWithTheOverallocation()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			main.SwitchToView("Resource Graph");
			ResGraph graph = ((SResourceGraph)main.activeView).resGraph;
			// Each row of allVal holds a value in column 0 and a date in ticks in column 1. The
			// loop keys them by the M/d day string, so a later row for the same day overwrites an
			// earlier one.
			double[,] days = (double[,])Harness.Field(Harness.Field(graph, "visRes"), "allVal");
			Hashtable units = new Hashtable();
			for (int i = 0; i < days.GetLength(0); i++)
				units[new DateTime((long)days[i, 1]).ToString("M/d")] = days[i, 0];

			// The graph shows the first resource, Anna Berg.
			Assert.Equal("Anna Berg", ((Resource)Harness.Field(graph, "res")).Name);
			// 1 = 100% of one resource, above her maximum units (100%) on 3/7 and 3/10.
			Assert.Equal(1.0, units["3/4"]);
			Assert.Equal(1.5, units["3/7"]);
			Assert.Equal(0.0, units["3/8"]);
			Assert.Equal(1.5, units["3/10"]);
			Assert.Equal(0.5, units["3/11"]);
			Assert.Equal(100m, ((Resource)Harness.Field(graph, "res")).MaxUnits.Percent);
			main.Close();
		}

		[Fact]
		public void TheCalendarShowsTheWeeksWithTheTasksBars()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			main.SwitchToView("Calendar");
			// The calendar control inside the view's table does the week layout that is called
			// below.
			object calendar = Harness.Field(Harness.Field(main.activeView, "calendarTable"), "MPPCalendar");
			ArrayList week = new ArrayList();
			// LayoutWeek returns one bar per task for the week given. Each bar is written as name,
			// Left-Right and Slot.
			foreach (object bar in (ArrayList)Harness.Call(calendar, "LayoutWeek", new DateTime(2025, 3, 9)))
				week.Add(((Task)Harness.Field(bar, "Task")).Name + " " + Harness.Field(bar, "Left") + "-" + Harness.Field(bar, "Right") + " " + Harness.Field(bar, "Slot"));

			// The calendar table starts on Sun 3/2/25, the Sunday before the plan's first day.
			Assert.Equal(new DateTime(2025, 3, 2), ((DateTime)Harness.Field(Harness.Field(main.activeView, "calendarTable"), "StartDate")).Date);
			// Days from the week's Sunday (3/9), the last one excluded, and the row of the bar.
			Assert.Equal(new object[] { "Choose new site 0-2 0", "Set up network 0-3 1", "Plan approved 1-2 2",
				"Back up servers 4-5 0", "Pack office 4-7 1", "Move servers 5-7 0" }, week.ToArray());
			main.Close();
		}

		/// <summary>
		/// The diagram's box list and line list are read, each box by its task and type, each line
		/// by its first and last box's task.
		/// </summary>
		[Fact]
		public void TheNetworkDiagramShowsABoxPerTaskWithItsFieldsAndTheLinks()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			main.SwitchToView("Network Diagram");
			object diagram = Harness.Field(Harness.Field(main.activeView, "panelNetwork"), "networkDiagram");
			ArrayList boxes = new ArrayList(), links = new ArrayList();
			foreach (object box in (ArrayList)Harness.Field(diagram, "Tasks"))
				boxes.Add(((Task)Harness.Field(box, "MppTask")).Name + " " + Harness.Field(box, "taskType"));
			foreach (object line in (ArrayList)Harness.Field(diagram, "Lines"))
				links.Add(((Task)Harness.Field(Harness.Field(line, "first"), "MppTask")).Name + " > " + ((Task)Harness.Field(Harness.Field(line, "last"), "MppTask")).Name);

			string[] shown = (string[])boxes.ToArray(typeof(string)), linked = (string[])links.ToArray(typeof(string));

			// One box per row of the task table, sixteen in all.
			Assert.Equal(16, shown.Length);
			Assert.Contains("Choose new site Critical", shown);
			Assert.Contains("Plan approved CriticalMilestone", shown);
			Assert.Contains("Planning CriticalSummary", shown);
			Assert.Contains("Kick-off meeting > Choose new site", linked);
			Assert.Contains("Choose new site > Set up network", linked);
			main.Close();
		}

		/// <summary>
		/// More Views applies the Task Usage Detail combination, which splits the window. Window
		/// &gt; Split then toggles the split: the first click removes it, the second mirrors the
		/// upper view below.
		/// </summary>
		[Fact]
		public void MoreViewsOpensACombinationViewAndWindowSplitKeepsTheLowerViewInStep()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			Timer timer = Harness.Answer(delegate (Form form)
			{
				if (!(form is Velvario.HPV_Solo.Forms.MoreViews))
					return false;
				((ListBox)Harness.Field(form, "listBoxViews")).SelectedItem = "Task Usage Detail";
				Harness.Later(form, delegate { Harness.Click(form, "buttonApply"); });
				return true;
			});
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuViewMoreViews"));
			// The timer is disposed so the callback stops answering dialogs once More Views is
			// done.
			timer.Dispose();
			Assert.True(main.IsWindowSplit);
			Assert.IsType<SGanttChart>(main.upperView);
			Assert.IsType<STaskUsage>(main.lowerView);

			// The lower view shows what is selected in the upper one.
			GridControl upper = OpenTests.Grid(main.upperView);
			upper.SelectRow(upper.TRows[3]);
			// The handler is called directly, with the upper view's current selection, after the
			// row is selected in code.
			Harness.Call(main, "upperView_SelectionChanged", main.upperView, main.upperView.GetSelectedItems());
			// TRows[3], Choose new site, shows in the lower Task Usage with its one assignment
			// row.
			Assert.Equal(new string[] { "4||Choose new site|40 hrs|5 days|Tue 3/4/25|Mon 3/10/25", "||Anna Berg|40 hrs||Tue 3/4/25|Mon 3/10/25" }, LowerRows(main));

			ToolbarItemBase split = (ToolbarItemBase)Harness.Field(main, "menuSplit");
			Harness.Click(split);
			Assert.False(main.IsWindowSplit);
			// With the split removed, the upper view becomes the active one.
			Assert.Same(main.upperView, main.activeView);
			// Window > Split mirrors the upper view below it, showing the selected task.
			main.SwitchToView("Gantt Chart");
			upper = OpenTests.Grid(main.upperView);
			// TRows[13] is Moving day. The mirrored lower Gantt Chart shows only that task's row.
			upper.SelectRow(upper.TRows[13]);
			Harness.Click(split);
			Assert.True(main.IsWindowSplit);
			Assert.IsType<SGanttChart>(main.lowerView);
			Assert.Equal(new string[] { "11||Moving day|2 days|Thu 3/20/25|Fri 3/21/25|7,8FF+1 day|Carl Diaz,Anna Berg[50%],Eva Fox" }, LowerRows(main));
			main.Close();
		}

		/// <summary>
		/// Row counts after each outline command: hiding the subtasks of TRows[1] leaves 7 of 10
		/// rows, level 1 leaves only the top summary, and level 2 leaves 4.
		/// </summary>
		[Fact]
		public void OutlineCommandsHideAndShowSubtasksLevelsSymbolsAndRows()
		{
			// On the view that opens with a plan that inserts no subproject.
			MainSolo main = OpenTests.Start("Second.mpp");
			GridControl grid = OpenTests.Grid(main.activeView);
			grid.SelectRow(grid.TRows[1]);
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuProjectOutlineHideSub"));
			int hidden = OpenTests.Rows(main).Length;
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuProjectOutlineShowSub"));
			int shown = OpenTests.Rows(main).Length;
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuOutlineLevel1"));
			string[] level1 = OpenTests.Rows(main);
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuOutlineLevel2"));
			int level2 = OpenTests.Rows(main).Length;
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuOutlineLevelAll"));
			int all = OpenTests.Rows(main).Length;
			// The row's - button, then its + button.
			grid.Collapse(5);
			int collapsed = OpenTests.Rows(main).Length;
			grid.Expand(5);

			Assert.Equal(7, hidden);
			Assert.Equal(10, shown);
			Assert.Equal(new string[] { "1||Bridge repair|11 days|Mon 4/7/25|Sat 4/19/25||" }, level1);
			Assert.Equal(4, level2);
			Assert.Equal(10, all);
			Assert.Equal(7, collapsed);
			Assert.Equal(10, OpenTests.Rows(main).Length);

			bool before = main.mFile.ProjectHeader.ShowOutlineSymbol;
			// The Outline menu's popup handler runs first, as it does when the menu opens, before
			// Show Symbols is clicked. The click must flip both the header flag and the menu
			// check.
			Harness.Call(main, "menuProjectOutline1_BeforePopup", null, new MenuPopupEventArgs());
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuProjectOutlineShowSymbols"));
			Assert.Equal(!before, main.mFile.ProjectHeader.ShowOutlineSymbol);
			Assert.Equal(!before, ((MenuButtonItem)Harness.Field(main, "menuProjectOutlineShowSymbols")).Checked);
			main.Close();
		}

		/// <summary>
		/// Ctrl+G goes to task ID 8. Ctrl+F runs three searches for "Test", with the search
		/// direction changed before the third. Scroll to Task on Moving day moves the timescale.
		/// </summary>
		[Fact]
		public void GoToFindAndScrollToTaskSelectTheTaskAndShowItsDates()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			GridControl grid = OpenTests.Grid(main.activeView);
			HScrollBar timescale = ((SGanttChart)main.activeView).ganttControl.hScrollBar;
			int start = timescale.Value;
			string find = null;
			ArrayList found = new ArrayList();
			Timer timer = Harness.Answer(delegate (Form form)
			{
				// Tag marks a Go To or Find dialog already answered, so each opening is answered
				// only once.
				if (form is Velvario.HPV_Solo.Forms.frmGoTo && form.Tag == null)
				{
					form.Tag = form;
					((TextBox)Harness.Field(form, "textBoxID")).Text = "8";
					Harness.Later(form, delegate { Harness.Click(form, "buttonOK"); });
					return true;
				}
				if (form is Velvario.HPV_Solo.Forms.FindTask && form.Tag == null)
				{
					form.Tag = form;
					((TextBox)Harness.Field(form, "txtFindWhat")).Text = find;
					((ComboBox)Harness.Field(form, "cboTest")).SelectedIndex = 2;
					Harness.Later(form, delegate
					{
						Harness.Click(form, "cmdFind");
						// After each Find, the focused row's task is noted.
						found.Add(FocusedTask(grid));
						Harness.Click(form, "cmdFind");
						found.Add(FocusedTask(grid));
						((ComboBox)Harness.Field(form, "cboSearch")).SelectedIndex = 1;
						Harness.Click(form, "cmdFind");
						found.Add(FocusedTask(grid));
						form.Close();
					});
					return true;
				}
				return false;
			});
			Key(main, Keys.Control | Keys.G);
			string goneTo = FocusedTask(grid);
			find = "Test";
			Key(main, Keys.Control | Keys.F);
			// Row 13, Moving day, is selected and focused before Scroll to Task.
			grid.SelectRow(grid.TRows[13]);
			grid.FocusedCell = (TCell)grid.TRows[13].Cells[1];
			Harness.Click((ToolbarItemBase)Harness.Field(main, "toolBarGoToTask"));
			timer.Dispose();

			Assert.Equal("8 Set up network", goneTo);
			// Down to the first and the second match of "Test", then up again to the first.
			Assert.Equal(new object[] { "9 Test systems", "3 Test systems", "9 Test systems" }, found.ToArray());
			// Scroll to Task brings Moving day (Thu 3/20) into the timescale.
			Assert.True(timescale.Value > start);
			main.Close();
		}

		/// <summary>
		/// Copy puts the selected cells on the clipboard, tab-separated with one CRLF-ended line
		/// per row. Select All selects every row across every column.
		/// </summary>
		[Fact]
		public void CopyAndSelectAllWorkOnTheSelectedCells()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			GridControl grid = OpenTests.Grid(main.activeView);
			grid.SelectAreaOfCells(2, 2, 4, 3, true, true);
			Key(main, Keys.Control | Keys.C);
			string copied = Clipboard.GetText();
			Key(main, Keys.Control | Keys.A);
			int selected = 0;
			// A row counts as selected when both column 2 and the last column are in the
			// selection, and all 16 rows must count.
			foreach (TRow row in grid.TRows)
				if (grid.SelectedCells.Contains(row.Cells[2]) && grid.SelectedCells.Contains(row.Cells[grid.TColumns.Count - 1]))
					selected++;

			Assert.Equal("Kick-off meeting\t1 day\r\nChoose new site\t5 days\r\nPlan approved\t0 days\r\n", copied);
			Assert.Equal(16, selected);
			main.Close();
		}

		[Fact]
		public void ZoomInAndOutAndTheZoomDialogsOfTheViewsChangeWhatIsShown()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			// Each dialog is answered once, marked through Tag: the calendar zoom is set to two
			// weeks and the percent zoom to a custom 50. Any other form gets false.
			Timer timer = Harness.Answer(delegate (Form form)
			{
				if (form.Tag != null)
					return false;
				form.Tag = form;
				if (form is CalendarZoom)
					((RadioButton)Harness.Field(form, "radioButton2W")).Checked = true;
				else if (form is Velvario.HPV_Solo.Forms.ZoomPercent)
				{
					((RadioButton)Harness.Field(form, "radioButtonCustom")).Checked = true;
					((NumericUpDown)Harness.Field(form, "numericUpDownCustom")).Value = 50;
				}
				else
					return false;
				Harness.Later(form, delegate { Harness.Click(form, "buttonOK"); });
				return true;
			});
			Timescale timescale = main.activeView.View.Timescale;
			UnitsTypes days = timescale.BottomTier.Units;
			// Zoom Out must move the bottom tier away from days, and Zoom In must bring it back.
			Harness.Click((ToolbarItemBase)Harness.Field(main, "toolBarZoomOut"));
			UnitsTypes zoomedOut = timescale.BottomTier.Units;
			Harness.Click((ToolbarItemBase)Harness.Field(main, "toolBarZoomIn"));
			UnitsTypes zoomedIn = timescale.BottomTier.Units;
			main.SwitchToView("Calendar");
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuViewZoom"));
			// Two weeks per page is read back from the calendar table.
			int weeks = (int)Harness.Call(Harness.Field(main.activeView, "calendarTable"), "GetRowsPerPage");
			main.SwitchToView("Network Diagram");
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuViewZoom"));
			int zoom = ((PanelNetwork)Harness.Field(main.activeView, "panelNetwork")).Zoom;
			timer.Dispose();

			Assert.Equal(UnitsTypes.DAY, days);
			Assert.NotEqual(days, zoomedOut);
			Assert.Equal(days, zoomedIn);
			Assert.Equal(2, weeks);
			Assert.Equal(50, zoom);
			main.Close();
		}

		/// <summary>
		/// Each of the three views is exported to its own CSV file in a temp folder, through the
		/// file dialog the answer callback fills in.
		/// </summary>
		[Fact]
		public void ExportWritesTheCsvOfTheGanttChartTaskSheetAndResourceSheet()
		{
			MainSolo main = OpenTests.Start("Example.mpp");
			string folder = Path.Combine(Path.GetTempPath(), "ViewTests");
			Directory.CreateDirectory(folder);
			ArrayList messages = new ArrayList();
			foreach (string view in new string[] { "Gantt Chart", "Task Sheet", "Resource Sheet" })
			{
				main.SwitchToView(view);
				string file = Path.Combine(folder, view.Replace(" ", "") + ".csv");
				// Deleting first keeps an older file from passing the checks. File.Delete does not
				// throw when the file is missing.
				File.Delete(file);
				Timer timer = Harness.Answer(delegate (Form form)
				{
					FileDialog dialog = Harness.FileDialogOf(form);
					if (dialog == null || form.Tag != null)
						return false;
					form.Tag = form;
					Harness.Later(form, delegate { Harness.ChooseFile(dialog, file); });
					return true;
				});
				Harness.Click((ToolbarItemBase)Harness.Field(main, "menuFileExport"));
				timer.Dispose();
				// Harness.Messages is gathered after each export. Three in all are expected, one
				// per export.
				messages.AddRange(Harness.Messages);
			}
			string[] gantt = File.ReadAllLines(Path.Combine(folder, "GanttChart.csv"));
			string[] sheet = File.ReadAllLines(Path.Combine(folder, "TaskSheet.csv"));
			string[] resources = File.ReadAllLines(Path.Combine(folder, "ResourceSheet.csv"));

			Assert.Equal(3, messages.Count);
			// 17 lines: a header plus the 16 task rows. The Gantt Chart and Task Sheet exports
			// must be identical.
			Assert.Equal(17, gantt.Length);
			Assert.Equal(",,Name,Duration,Start,Finish,Predecessors,Resource Names", gantt[0]);
			Assert.Equal("4,,Choose new site,5 days,Tue 3/4/25,Mon 3/10/25,3,Anna Berg", gantt[4]);
			Assert.Equal(gantt, sheet);
			// 6 lines: a header plus the 5 resources.
			Assert.Equal(6, resources.Length);
			Assert.Equal(",,Resource Name,Type,Material Label,Initials,Group,Max. Units,Std. Rate,Ovt. Rate,Cost/Use,Accrue At,Base Calendar,Code", resources[0]);
			Assert.StartsWith("3,,Eva Fox,Work,,EF,IT,100%", resources[4]);
			main.Close();
		}

		/// <summary>
		/// OpenTests.Rows reads the active view, so the lower view is made active just for that
		/// call and the previous one is then restored.
		/// </summary>
		static string[] LowerRows(MainSolo main)
		{
			ScreenControl active = main.activeView;
			main.activeView = main.lowerView;
			string[] rows = OpenTests.Rows(main);
			main.activeView = active;
			return rows;
		}

		static string FocusedTask(GridControl grid)
		{
			// Each grid row's Tag holds its Task, which gives the ID and name in the form the
			// asserts use.
			Task task = (Task)grid.FocusedCell.PRow.Tag;
			return task.ID + " " + task.Name;
		}

		/// <summary>A shortcut key pressed in the main window.</summary>
		static void Key(MainSolo main, Keys keys)
		{
			// 0x100 is WM_KEYDOWN. wParam carries only the key code, while ProcessCmdKey gets the
			// modifiers in keys. The assert needs the window to report the key as handled.
			Message message = Message.Create(main.Handle, 0x100, (IntPtr)(int)(keys & Keys.KeyCode), IntPtr.Zero);
			Assert.True((bool)Harness.Call(main, "ProcessCmdKey", message, keys));
		}

		static Task TaskNamed(MainSolo main, string name)
		{
			// The first task with the exact name is returned, and an unknown name throws
			// ArgumentException.
			foreach (Task task in main.mFile.AllTasks)
				if (task.Name == name)
					return task;
			throw new ArgumentException(name);
		}

		static ResourceAssignment Assignment(Task task, string resource)
		{
			// Assignments without a resource are skipped. If no resource matches,
			// ArgumentException is thrown.
			foreach (ResourceAssignment ra in task.ResourceAssignments)
				if (ra.Resource != null && ra.Resource.Name == resource)
					return ra;
			throw new ArgumentException(resource);
		}

		/// <summary>The usage screen's column of one day: work per task, resource and assignment.</summary>
		static Hashtable Day(TUCachedColumns cache, DateTime day)
		{
			// The cache column spans [day, day + 1 day), a single calendar day.
			return cache.GetColumn(day, day.AddDays(1));
		}

		static double Hours(Hashtable day, object item)
		{
			// Durations are rounded to three decimals, and an item with no entry for the day
			// counts as 0 hours.
			return day.Contains(item) ? Math.Round(((MPXDuration)day[item]).Duration, 3) : 0;
		}

		/// <summary>Where the task's bar was drawn, in the chart's pixels.</summary>
		static int Left(Task task) { return task.DrawOffset.X + task.DrawStart; }

		/// <summary>
		/// The bar's right edge, measured in the same pixels as Left.
		/// </summary>
		static int Right(Task task) { return task.DrawOffset.X + task.DrawFinish; }

		/// <summary>The view bar: an entry is clicked as the mouse does it, over the entry.</summary>
		internal class SoloBar
		{
			/// <summary>
			/// The view bar control, read once from the main window's listViewShortcuts field.
			/// </summary>
			readonly Control mBar;

			public SoloBar(MainSolo main)
			{
				mBar = (Control)Harness.Field(main, "listViewShortcuts");
			}

			/// <summary>
			/// The texts of the bar's entries, in list order.
			/// </summary>
			public static string[] Texts(MainSolo main)
			{
				ArrayList texts = new ArrayList();
				foreach (ListViewItem item in (IList)Harness.Call(Harness.Field(main, "listViewShortcuts"), "get_Items"))
					texts.Add(item.Text);
				return (string[])texts.ToArray(typeof(string));
			}

			public void Click(string view)
			{
				// Only the entry named view is left focused, and every other entry loses focus.
				foreach (ListViewItem item in (IList)Harness.Call(mBar, "get_Items"))
					item.Focused = item.Text == view;
				// The mouse selects the bar before its MouseDown.
				mBar.Select();
				// The press is sent at (0, 0) after the bar has been selected.
				Harness.Call(mBar, "SoloViewBar_MouseDown", mBar, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			}
		}
	}
}
