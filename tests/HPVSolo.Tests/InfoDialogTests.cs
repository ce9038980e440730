/*
 * Drives the information dialogs of the main window against the example plan. Each test first
 * registers an answer delegate with Harness.Answer, then triggers the menu item, key or
 * double-click. When the modal dialog appears, the delegate reads its controls' texts by field
 * name into a table or list, defers the dialog's close through Harness.Later and returns true. The
 * triggering call comes back only after the modal dialog has closed, so the assertions that follow
 * see the captured values. Open, Grid, RowOf and Select find and focus a row by name; Row joins a
 * GridPanel row's cells, and PressKey feeds a key straight to ProcessCmdKey.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Velvario.HPV_Solo.Sources.Controls;
using GridItem = Velvario.HPV_Solo.Sources.Controls.GridItem;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// The information dialogs of the Project and File menus with Examples/Example.mpp open: Task, Resource and
	/// Assignment Information, Notes, Project Information and File > Properties.
	/// </summary>
	public class InfoDialogTests
	{
		[Fact]
		public void ShiftF2OnAGanttRowShowsTheTasksValuesOnEveryTab()
		{
			// Captured texts keyed by field name. Its Count also serves as a done flag, so only
			// the first TaskInfo is read.
			Hashtable seen = new Hashtable();
			Harness.Answer(delegate (Form form)
			{
				// Returning false tells the answerer this form is not handled here.
				if (!(form is TaskInfo) || seen.Count > 0)
					return false;
				foreach (string box in new string[] { "textBoxGName", "textBoxGDuration", "textBoxGPercentComplete", "textBoxGStart", "textBoxGFinish", "textBoxAWBSCode", "textBoxADeadline", "textBoxATaskType" })
					seen[box] = ((TextBox)Harness.Field(form, box)).Text;
				// Row 0 of the predecessor grid, columns 1 through 4, joined with " | ".
				seen["predecessor"] = Row(form, "grdPredecesor", 0, 1, 4);
				// Two resource rows are joined with "; ". An empty second column gives the double
				// space seen in the expected text.
				seen["resources"] = Row(form, "grdResource", 0, 1, 4) + "; " + Row(form, "grdResource", 1, 1, 4);
				seen["notes"] = ((RichTextBox)Harness.Field(form, "richTextBoxNNote")).Text;
				// The close is deferred past this answer rather than done inside it. Its modal
				// loop then ends and the key press below returns.
				Harness.Later(form, delegate { form.Close(); });
				return true;
			});
			MainSolo main = Open();
			Select(main, "Set up network");
			// The key goes straight to ProcessCmdKey, and true means the main window handled it.
			// By then the dialog has been read and closed.
			Assert.True(PressKey(main, Keys.Shift | Keys.F2));

			Assert.Equal("Set up network", seen["textBoxGName"]);
			Assert.Equal("3 days", seen["textBoxGDuration"]);
			Assert.Equal("0%", seen["textBoxGPercentComplete"]);
			// Start and finish are parsed rather than compared as text, so the check holds
			// whatever date format the box uses.
			Assert.Equal(new DateTime(2025, 3, 7, 8, 0, 0), DateTime.Parse((string)seen["textBoxGStart"]));
			Assert.Equal(new DateTime(2025, 3, 11, 17, 0, 0), DateTime.Parse((string)seen["textBoxGFinish"]));
			Assert.Equal("4 | Choose new site | Start-to-Start (SS) | 3 days", seen["predecessor"]);
			// Each assignment's cost: Eva Fox (no Fridays in her calendar) 8 hours at $75.00/h, Anna Berg 12 at $60.00/h.
			Assert.Equal("Eva Fox |  | 50% | $600.00; Anna Berg |  | 50% | $720.00", seen["resources"]);
			Assert.Equal("1.2.2", seen["textBoxAWBSCode"]);
			Assert.Equal("NA", seen["textBoxADeadline"]);
			Assert.Equal("Cabling is done by the landlord; we connect and test.", seen["notes"]);
			// No message box was raised while the dialog opened.
			Assert.Empty(Harness.Messages);
		}

		[Fact]
		public void ADoubleClickOnAGanttRowOrBarOpensTaskInformationForThatTask()
		{
			// Holds pairs: each answered form, then the name it showed. names[1] and names[3] are
			// therefore the first and second dialog's names, and the stored form keeps one dialog
			// from being read twice.
			ArrayList names = new ArrayList();
			Harness.Answer(delegate (Form form)
			{
				if (!(form is TaskInfo) || names.Contains(form))
					return false;
				names.Add(form);
				names.Add(((TextBox)Harness.Field(form, "textBoxGName")).Text);
				Harness.Later(form, delegate { form.Close(); });
				return true;
			});
			MainSolo main = Open();
			// Shown so the grid and chart have handles and a layout for PointToScreen and the row
			// and bar positions.
			main.Show();
			SGanttChart gantt = (SGanttChart)main.activeView;
			GridControl grid = gantt.gridControl;
			int row = RowOf(grid, "Kick-off meeting");
			int y = 0;
			// Scans down from the grid's top until GetRowAt reports the wanted row. The scan has
			// no upper bound, so the row has to be on screen for it to end.
			while ((int)Harness.Call(grid, "GetRowAt", y) != row)
				y++;
			// OnDoubleClick carries no position, so the cursor is first put over the row, 100
			// pixels in and 2 below the row's first y.
			Cursor.Position = grid.PointToScreen(new Point(100, y + 2));
			Harness.Call(grid, "OnDoubleClick", EventArgs.Empty);

			// The bar where the last paint put it.
			GanttControl chart = gantt.ganttControl;
			// Refresh paints at once, so the task's Draw values below match the current layout.
			chart.panelTasks.Refresh();
			Task task = (Task)grid.TRows[RowOf(grid, "Pack office")].Tag;
			// Aims at the middle of the bar, with the header panel's height added to the vertical
			// offset. With DrawOffset.X 10, DrawStart 40 and DrawFinish 120, x is 10 + 80 = 90.
			Cursor.Position = chart.PointToScreen(new Point(task.DrawOffset.X + (task.DrawStart + task.DrawFinish) / 2,
				chart.panelHeader.Height + task.DrawOffset.Y + task.DrawHeight / 2));
			Harness.Call(chart.panelTasks, "OnDoubleClick", EventArgs.Empty);

			// The odd indexes hold the names the two dialogs showed, in the order the grid and
			// chart double-clicks opened them.
			Assert.Equal(new object[] { "Kick-off meeting", "Pack office" }, new object[] { names[1], names[3] });
		}

		[Fact]
		public void ResourceInformationOnTheResourceSheetShowsGeneralCostRatesAndNotes()
		{
			// Same capture scheme as the task test: the first ResourceInfo fills the table, and
			// any later one is not handled.
			Hashtable seen = new Hashtable();
			Harness.Answer(delegate (Form form)
			{
				if (!(form is ResourceInfo) || seen.Count > 0)
					return false;
				// One of these is a label, so each field is cast to Control, which reads Text from
				// boxes and labels alike.
				foreach (string box in new string[] { "txtGeneralResource", "txtGeneralEmail", "txtGeneralGroup", "txtGeneralInitials", "txtGeneralType", "txtCostAccrual", "lblGeneralGroup" })
					seen[box] = ((Control)Harness.Field(form, box)).Text;
				// Row 0 of the cost-rate grid, columns 2 and 3 only.
				seen["rates"] = Row(form, "grdCostA", 0, 2, 3);
				seen["notes"] = ((RichTextBox)Harness.Field(form, "rtbNotesText")).Text;
				Harness.Later(form, delegate { form.Close(); });
				return true;
			});
			MainSolo main = Open();
			main.SwitchToView("Resource Sheet");
			Select(main, "Anna Berg");
			// On the Resource Sheet the same Task Information menu item opens ResourceInfo for the
			// focused resource.
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuProjectTaskInformation"));

			Assert.Equal("Anna Berg", seen["txtGeneralResource"]);
			Assert.Equal("anna.berg@example.com", seen["txtGeneralEmail"]);
			Assert.Equal("Planning", seen["txtGeneralGroup"]);
			Assert.Equal("Group:", seen["lblGeneralGroup"]);
			Assert.Equal("AB", seen["txtGeneralInitials"]);
			Assert.Equal("Work", seen["txtGeneralType"]);
			Assert.Equal("Prorated", seen["txtCostAccrual"]);
			Assert.Equal("$60.00/h | $90.00/h", seen["rates"]);
			Assert.Equal("Leads the move. Ask her before any change to the plan.", seen["notes"]);
		}

		[Fact]
		public void AssignmentInformationOnTaskUsageShowsTheAssignment()
		{
			Hashtable seen = new Hashtable();
			Harness.Answer(delegate (Form form)
			{
				if (!(form is AssignmentInfo) || seen.Count > 0)
					return false;
				foreach (string box in new string[] { "txtGeneralTask", "txtGeneralResource", "txtGeneralWork", "txtGeneralUnits", "txtGeneralCost", "txtGeneralWorkContour", "txtTrackingWorkComplete" })
					seen[box] = ((TextBox)Harness.Field(form, box)).Text;
				Harness.Later(form, delegate { form.Close(); });
				return true;
			});
			MainSolo main = Open();
			main.SwitchToView("Task Usage");
			GridControl grid = Grid(main);
			// Rows with a ResourceAssignment in Tag2 are assignment rows. Each row matching both
			// task and resource is selected, so if several match, the last stays selected.
			for (int i = 0; i < grid.TRows.Count; i++)
			{
				ResourceAssignment a = grid.TRows[i].Tag2 as ResourceAssignment;
				if (a != null && a.Task.Name == "Kick-off meeting" && a.ResourceName == "Anna Berg")
					grid.SelectRow(grid.TRows[i]);
			}
			// With an assignment row selected, the menu item opens AssignmentInfo.
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuProjectTaskInformation"));

			Assert.Equal("Kick-off meeting", seen["txtGeneralTask"]);
			Assert.Equal("Anna Berg", seen["txtGeneralResource"]);
			Assert.Equal("8 hrs", seen["txtGeneralWork"]);
			Assert.Equal("100%", seen["txtGeneralUnits"]);
			// 8 hours at $60.00/h.
			Assert.Equal("$480.00", seen["txtGeneralCost"]);
			Assert.Equal("Flat", seen["txtGeneralWorkContour"]);
			// The task is done: its Tracking tab shows all the work complete, not the contour.
			Assert.Equal("100%", seen["txtTrackingWorkComplete"]);
		}

		[Fact]
		public void NotesOpenTheInformationDialogOnItsNotesTabForATaskAndAResource()
		{
			// Same pairing as the double-click test: the form, then "tab name: note text".
			ArrayList seen = new ArrayList();
			Harness.Answer(delegate (Form form)
			{
				if (!(form is TaskInfo || form is ResourceInfo) || seen.Contains(form))
					return false;
				seen.Add(form);
				TabControl tabs = (TabControl)Harness.Field(form, "TabControl");
				// The two dialogs name their note box differently, so the field is picked by form
				// type. The selected tab's name shows which tab the Notes command opened.
				seen.Add(tabs.SelectedTab.Name + ": " + ((RichTextBox)Harness.Field(form, form is TaskInfo ? "richTextBoxNNote" : "rtbNotesText")).Text);
				Harness.Later(form, delegate { form.Close(); });
				return true;
			});
			MainSolo main = Open();
			// One menu item serves both views; it is read once and clicked after each selection.
			TD.SandBar.ToolbarItemBase notes = (TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuProjectTaskNotes");
			Select(main, "Kick-off meeting");
			Harness.Click(notes);
			main.SwitchToView("Resource Sheet");
			Select(main, "Anna Berg");
			Harness.Click(notes);

			Assert.Equal(new object[] { "tabNotes: Agenda: scope, budget and dates of the move.",
				"tabPageNotes: Leads the move. Ask her before any change to the plan." }, new object[] { seen[1], seen[3] });
		}

		[Fact]
		public void ProjectInformationShowsThePlansDatesAndCalendar()
		{
			Hashtable seen = new Hashtable();
			Harness.Answer(delegate (Form form)
			{
				if (!(form is ProjectInfo) || seen.Count > 0)
					return false;
				// The dialog's caption carries the project title, checked with Contains below.
				seen["title"] = form.Text;
				foreach (string box in new string[] { "textBoxStart", "textBoxFinish", "textBoxCalendar", "textBoxSchedule" })
					seen[box] = ((TextBox)Harness.Field(form, box)).Text;
				Harness.Later(form, delegate { form.Close(); });
				return true;
			});
			MainSolo main = Open();
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuProjectProjectInformation"));

			Assert.Contains("Office Move", (string)seen["title"]);
			Assert.Equal("Mon 3/3/25", seen["textBoxStart"]);
			Assert.Equal("Mon 3/24/25", seen["textBoxFinish"]);
			Assert.Equal("Standard", seen["textBoxCalendar"]);
			Assert.Equal("Project Start Date", seen["textBoxSchedule"]);
		}

		/// <summary>Needs the stand-ins libshell32.so, libUser32.so and libkernel32.so beside the program
		/// (stubs/shell32, stubs/user32, stubs/kernel32) and the program's dllmap of kernel32.dll.</summary>
		[Fact]
		public void FilePropertiesShowsThePlansSummaryAndItsFile()
		{
			Hashtable seen = new Hashtable();
			Harness.Answer(delegate (Form form)
			{
				if (!(form is FileProperties) || seen.Count > 0)
					return false;
				foreach (string box in new string[] { "txtTitle", "txtCompany", "txtKeywords", "textBoxName", "textBoxType", "textBoxLocation", "textBoxSize", "textBoxMSDOS" })
					seen[box] = ((TextBox)Harness.Field(form, box)).Text;
				// Only the icon's size is kept, since only its dimensions are compared.
				seen["icon"] = ((PictureBox)Harness.Field(form, "pictureBox")).Image.Size;
				Harness.Later(form, delegate { form.Close(); });
				return true;
			});
			MainSolo main = Open();
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuFileProperties"));

			// The file on disk is the reference for the location and size boxes.
			FileInfo plan = new FileInfo(Harness.Example("Example.mpp"));
			Assert.Empty(Harness.Messages);
			Assert.Equal("Office Move", seen["txtTitle"]);
			Assert.Equal("Example Ltd", seen["txtCompany"]);
			Assert.Equal("move;office", seen["txtKeywords"]);
			Assert.Equal("Example.mpp", seen["textBoxName"]);
			// What Windows calls a type nobody registered, and the name in MS-DOS form (8.3 already).
			Assert.Equal("MPP File", seen["textBoxType"]);
			Assert.Equal("Example.mpp", seen["textBoxMSDOS"]);
			Assert.Equal(plan.DirectoryName, seen["textBoxLocation"]);
			// The size box must end with the byte count in the current culture's n0 form, e.g.
			// 123456 bytes gives "(123,456 bytes)". Whatever comes before it is not checked.
			Assert.EndsWith("(" + plan.Length.ToString("n0") + " bytes)", (string)seen["textBoxSize"]);
			Assert.Equal(new Size(32, 32), seen["icon"]);
		}

		/// <summary>The main window behind the licence check with File > Open's FileOpen of Examples/Example.mpp.</summary>
		static MainSolo Open()
		{
			MainSolo main = Harness.StartMain();
			// FileOpen is invoked by name with the plan's path and an empty second argument.
			Harness.Call(main, "FileOpen", Harness.Example("Example.mpp"), "");
			// Confirms the plan loaded before any test relies on it: its header's ProjectTab holds
			// the title.
			Assert.Equal("Office Move", main.mFile.ProjectHeader.ProjectTab);
			return main;
		}

		static GridControl Grid(MainSolo main)
		{
			// Views keep their grid in a field named gridControl or mppTree. A view lacking the
			// first name raises MissingFieldException and the next name is tried; with neither,
			// null is returned.
			foreach (string name in new string[] { "gridControl", "mppTree" })
			{
				try { return (GridControl)Harness.Field(main.activeView, name); }
				catch (MissingFieldException) { }
			}
			return null;
		}

		static int RowOf(GridControl grid, string name)
		{
			for (int i = 0; i < grid.TRows.Count; i++)
			{
				object tag = grid.TRows[i].Tag;
				// Rows carrying a Tag2, such as assignment rows, are skipped. The first task or
				// resource row with the name wins, so with duplicate names the earlier row is
				// returned.
				if (grid.TRows[i].Tag2 == null && (tag is Task && ((Task)tag).Name == name || tag is Resource && ((Resource)tag).Name == name))
					return i;
			}
			// An unknown name throws, with the name as the message.
			throw new ArgumentException(name);
		}

		/// <summary>Selects the row of the task or resource as a click on it does (the focused cell moves there).</summary>
		static void Select(MainSolo main, string name)
		{
			GridControl grid = Grid(main);
			grid.SelectRow(grid.TRows[RowOf(grid, name)]);
			// SelectRow must also have moved the focused cell to that row; otherwise the assertion
			// fails.
			Assert.Same(grid.TRows[RowOf(grid, name)], grid.FocusedCell.PRow);
		}

		/// <summary>The texts of columns first..last of a row of a GridPanel of the dialog.</summary>
		static string Row(Form form, string panel, int row, int first, int last)
		{
			GridItem item = ((GridPanel)Harness.Field(form, panel)).Items[row];
			// Both ends are inclusive: first 1 and last 4 give four cells, as "a | b | c | d".
			string s = item[first];
			for (int i = first + 1; i <= last; i++)
				s += " | " + item[i];
			return s;
		}

		/// <summary>A key pressed in the main window, as Windows Forms hands it to the form's ProcessCmdKey.</summary>
		static bool PressKey(MainSolo main, Keys keys)
		{
			// The message carries only the key code, with the modifiers masked off.
			// ProcessCmdKey's second argument keeps the full combination, such as Shift | F2, and
			// lParam is zero.
			Message msg = Message.Create(main.Handle, 0x100, (IntPtr)(int)(keys & Keys.KeyCode), IntPtr.Zero);
			// ProcessCmdKey is protected on Form, so it is reached through Harness.Call. Its bool
			// says whether the form handled the key.
			return (bool)Harness.Call(main, "ProcessCmdKey", msg, keys);
		}
	}
}
