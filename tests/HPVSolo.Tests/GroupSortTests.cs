/*
 * Exercises grouping and sorting through the main window's menus, its toolbar group box and the
 * More Groups and Sort dialogs, reading the rows shown after each step. Each test first calls
 * Harness.Answer, which clears the recorded messages and starts the timer that closes message
 * boxes and answers modal dialogs, so it must run before anything can open one. Then
 * FilterTests.Open opens the example plan. Grouped and Sorted click a submenu item by its text and
 * return FilterTests.Rows, so each result reflects only the grouping or sort applied last.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using TD.SandBar;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// Project > Group by, the toolbar's group box, More Groups, Project > Sort and its quick sorts, from the main
	/// window with Examples/Example.mpp open.
	/// </summary>
	public class GroupSortTests
	{
		[Fact]
		public void EachGroupOfTheGroupByMenuPutsTheRowsUnderHeadersThatTotalThem()
		{
			// With no answer, the timer still closes every message box and keeps its text, which
			// the final Assert.Empty checks.
			Harness.Answer(null);
			MainSolo main = FilterTests.Open();
			// The Summary table's columns are what the header row read into twoDays is checked
			// against.
			Harness.Click(OpenTests.MenuItem(main, "menuViewTable", "Summary"));
			string[] milestones = Grouped(main, "Milestones");
			string[] durations = Grouped(main, "Duration");
			// The header's index in the Duration grouping picks the same row from OpenTests.Rows,
			// so this read must come before No Group replaces that grouping.
			string twoDays = OpenTests.Rows(main)[Array.IndexOf(durations, "Duration: 2 days")];
			string[] none = Grouped(main, "No Group");
			// Resource Group groups resources, so it is applied in the Resource Sheet, not the
			// task view.
			main.SwitchToView("Resource Sheet");
			string[] groups = Grouped(main, "Resource Group");

			Assert.Equal(new string[] { "Milestone: Yes", "5 Plan approved", "12 Move completed", "Milestone: No", "1 Office move",
				"2 Planning", "3 Kick-off meeting", "4 Choose new site", "6 Preparation", "7 Pack office", "8 Set up network",
				"9 Test systems", "10 IT checklist", "1 Back up servers", "2 Move servers", "3 Test systems", "11 Moving day",
				"13 Hand over keys" }, milestones);
			Assert.Equal(new string[] { "Duration: 0 days", "5 Plan approved", "12 Move completed", "Duration: 1 day",
				"3 Kick-off meeting", "9 Test systems", "1 Back up servers", "3 Test systems", "13 Hand over keys",
				"Duration: 2 days", "2 Move servers", "11 Moving day", "Duration: 3 days", "8 Set up network", "Duration: 4 days",
				"7 Pack office", "10 IT checklist", "Duration: 5 days", "4 Choose new site", "Duration: 6 days", "2 Planning",
				"Duration: 8 days", "6 Preparation", "Duration: 15 days", "1 Office move" }, durations);
			// Move servers (Fri 3/14 - Tue 3/18) and Moving day (Thu 3/20 - Fri 3/21): 5 working days, 48 hours.
			Assert.StartsWith("|Duration: 2 days|5 days|Fri 3/14/25|Fri 3/21/25|0%|", twoDays);
			Assert.EndsWith("|48 hrs", twoDays);
			// No Group gives back the plain outline, the same rows as an ungrouped plan.
			Assert.Equal(FilterTests.AllTasks, none);
			Assert.Equal(new string[] { "Group: IT", "1 Frank Green", "3 Eva Fox", "Group: Material", "4 Packing boxes", "Group: Movers",
				"2 Carl Diaz", "Group: Planning", "1 Anna Berg" }, groups);
			Assert.Empty(Harness.Messages);
		}

		[Fact]
		public void TheToolbarsGroupBoxAndMoreGroupsApplyTheGroupChosen()
		{
			// Only More Groups is answered; any other modal dialog is left to stay open.
			Harness.Answer(delegate (Form form)
			{
				if (!(form is MoreGroups))
					return false;
				((ListBox)Harness.Field(form, "listBoxGroups")).SelectedItem = "Critical";
				// The click runs after the timer tick ends, since Apply may itself show a modal
				// dialog the next tick must answer.
				Harness.Later(form, delegate { Harness.Click(form, "buttonApply"); });
				return true;
			});
			MainSolo main = FilterTests.Open();
			((ComboBoxItem)Harness.Field(main, "comboBoxGroupBy")).ComboBox.SelectedItem = "Priority";
			string[] priority = FilterTests.Rows(main);
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuProjectGroupMore"));
			// The popup handler is called by hand because the Group by item's caption checked
			// below is read after it runs.
			Harness.Call(main, "menuProject_Popup", main, EventArgs.Empty);

			// Every task has priority 500, so Priority yields one header followed by all tasks in
			// their usual order.
			Assert.Equal("Priority: 500", priority[0]);
			Assert.Equal(FilterTests.AllTasks, Skip(priority, 1));
			Assert.Equal(new string[] { "Critical: Yes", "1 Office move", "2 Planning", "4 Choose new site", "5 Plan approved",
				"6 Preparation", "7 Pack office", "11 Moving day", "12 Move completed", "13 Hand over keys", "Critical: No",
				"3 Kick-off meeting", "8 Set up network", "9 Test systems", "10 IT checklist", "1 Back up servers", "2 Move servers",
				"3 Test systems" }, FilterTests.Rows(main));
			// Ampersands are mnemonic markers and are removed before comparing the caption.
			Assert.Equal("Group by: Critical", ((MenuButtonItem)Harness.Field(main, "menuProjectGroup")).Text.Replace("&", ""));
			Assert.Equal("Critical", ((ComboBoxItem)Harness.Field(main, "comboBoxGroupBy")).ComboBox.SelectedItem);
		}

		[Fact]
		public void AGroupOfAssignmentsIsRefusedWithTheProgramsMessageOutsideTheUsageViews()
		{
			Harness.Answer(null);
			MainSolo main = FilterTests.Open();
			// A plan may bring a group of assignments (Group Definition's "Group assignments, not resources").
			Group assignments = (Group)GroupNamed(main.mFile, "Resource Group").Clone();
			assignments.Name = "Assignments by Group";
			assignments.GroupAssignments = true;
			// Adding it to the plan's groups makes it appear under Project > Group by.
			main.mFile.Groups.Add(assignments);
			main.SwitchToView("Resource Sheet");
			string[] before = FilterTests.Rows(main);
			// In the Resource Sheet this choice is refused, so the rows, the view's group and the
			// combo are read afterwards to show nothing changed.
			Harness.Click(OpenTests.MenuItem(main, "menuProjectGroup", "Assignments by Group"));
			string[] refused = FilterTests.Rows(main);
			string group = main.activeView.View.Group.Name;
			object box = ((ComboBoxItem)Harness.Field(main, "comboBoxGroupBy")).ComboBox.SelectedItem;
			main.SwitchToView("Resource Usage");
			Harness.Click(OpenTests.MenuItem(main, "menuProjectGroup", "Assignments by Group"));

			// Exactly one message, the program's msgGroup text, comes from the Resource Sheet
			// attempt; the Resource Usage attempt shows none.
			Assert.Equal(new object[] { Harness.Field(main, "msgGroup") }, Harness.Messages.ToArray());
			Assert.Equal(before, refused);
			Assert.Equal("No Group", group);
			Assert.Equal("No Group", box);
			// In Resource Usage the view takes the very Group instance that was added to the plan.
			Assert.Same(assignments, main.activeView.View.Group);
		}

		[Fact]
		public void TheSortDialogOrdersByUpToThreeKeysFlatOrKeepingTheOutline()
		{
			// The dialog's answer reads this flag when it runs, so one answer serves both sorts:
			// first flat, then with the outline kept.
			bool outline = false;
			Harness.Answer(delegate (Form form)
			{
				if (!(form is SoloSort))
					return false;
				((ComboBox)Harness.Field(form, "comboBox_SortBy")).SelectedItem = "Duration";
				((RadioButton)Harness.Field(form, "radioButton_SortBy_Descending")).Checked = true;
				((ComboBox)Harness.Field(form, "comboBox_ThenBy1")).SelectedItem = "Start";
				((ComboBox)Harness.Field(form, "comboBox_ThenBy2")).SelectedItem = "Name";
				((CheckBox)Harness.Field(form, "checkBoxKeepOutlineStructure")).Checked = outline;
				Harness.Later(form, delegate { Harness.Click(form, "button_Sort"); });
				return true;
			});
			MainSolo main = FilterTests.Open();
			// "&Sort by..." is the item's text with its mnemonic, matched as it stands.
			Harness.Click(OpenTests.MenuItem(main, "menuProjectSort", "&Sort by..."));
			string[] flat = FilterTests.Rows(main);
			// The flat list shows no outline, but the Outline Level field keeps each task's level in the plan.
			foreach (Task t in main.activeView.View.AllTasks)
				if (t.Name == "Back up servers")
					Assert.Equal(4, t.GetTaskFieldValue((int)EColumnTask.tOutlineLevel));
			outline = true;
			// The toolbar's sort button opens the same SoloSort dialog, now answered with Keep
			// outline structure checked.
			Harness.Click((ToolbarItemBase)Harness.Field(main, "toolBarSort"));

			// Longest first, then the earlier start, then the name (Pack office and IT checklist start together).
			Assert.Equal(new string[] { "1 Office move", "6 Preparation", "2 Planning", "4 Choose new site", "10 IT checklist",
				"7 Pack office", "8 Set up network", "2 Move servers", "11 Moving day", "3 Kick-off meeting", "1 Back up servers",
				"3 Test systems", "9 Test systems", "13 Hand over keys", "5 Plan approved", "12 Move completed" }, flat);
			// With the outline kept, the same three keys order each task only among its siblings,
			// so summary tasks stay above their subtasks.
			Assert.Equal(new string[] { "1 Office move", "6 Preparation", "10 IT checklist", "2 Move servers", "1 Back up servers",
				"3 Test systems", "7 Pack office", "8 Set up network", "9 Test systems", "2 Planning", "4 Choose new site",
				"3 Kick-off meeting", "5 Plan approved", "11 Moving day", "13 Hand over keys", "12 Move completed" },
				FilterTests.Rows(main));
		}

		[Fact]
		public void TheQuickSortsOrderTheTasksAndTheResourcesByTheirField()
		{
			Harness.Answer(null);
			MainSolo main = FilterTests.Open();
			string[] start = Sorted(main, "by S&tart Date");
			string[] finish = Sorted(main, "by &Finish Date");
			string[] cost = Sorted(main, "by &Cost");
			// Sorting by ID restores the plan's own order, equal to FilterTests.AllTasks.
			string[] id = Sorted(main, "by &ID");
			main.SwitchToView("Resource Sheet");
			// In the Resource Sheet the same quick sort items order resources by the resource
			// fields.
			string[] resourceCost = Sorted(main, "by &Cost");
			string[] name = Sorted(main, "by &Name");

			// Each sort orders the tasks among their siblings (the outline stays).
			Assert.Equal(new string[] { "1 Office move", "2 Planning", "3 Kick-off meeting", "4 Choose new site", "5 Plan approved",
				"6 Preparation", "8 Set up network", "7 Pack office", "10 IT checklist", "1 Back up servers", "2 Move servers",
				"3 Test systems", "9 Test systems", "11 Moving day", "12 Move completed", "13 Hand over keys" }, start);
			// Slice(finish, 6, 4) takes positions 6 to 9, the only stretch of the finish sort that
			// is checked.
			Assert.Equal(new string[] { "8 Set up network", "7 Pack office", "9 Test systems", "10 IT checklist" }, Slice(finish, 6, 4));
			Assert.Equal(new string[] { "1 Office move", "12 Move completed", "13 Hand over keys", "11 Moving day", "2 Planning",
				"5 Plan approved", "3 Kick-off meeting", "4 Choose new site", "6 Preparation", "9 Test systems", "8 Set up network",
				"7 Pack office", "10 IT checklist", "1 Back up servers", "3 Test systems", "2 Move servers" }, cost);
			Assert.Equal(FilterTests.AllTasks, id);
			Assert.Equal(new string[] { "4 Packing boxes", "3 Eva Fox", "1 Frank Green", "2 Carl Diaz", "1 Anna Berg" }, resourceCost);
			Assert.Equal(new string[] { "1 Anna Berg", "2 Carl Diaz", "3 Eva Fox", "1 Frank Green", "4 Packing boxes" }, name);
			// The ID sort is repeated last so that it starts from the name sort's order.
			Assert.Equal(new string[] { "1 Anna Berg", "1 Frank Green", "2 Carl Diaz", "3 Eva Fox", "4 Packing boxes" },
				Sorted(main, "by &ID"));
		}

		/// <summary>Project > Group by > the group; the rows shown then.</summary>
		static string[] Grouped(MainSolo main, string group)
		{
			// The item is found by its visible text, so the group must exist in the plan's groups
			// to be clicked.
			Harness.Click(OpenTests.MenuItem(main, "menuProjectGroup", group));
			return FilterTests.Rows(main);
		}

		/// <summary>Project > Sort > the quick sort; the rows shown then.</summary>
		static string[] Sorted(MainSolo main, string sort)
		{
			// The sort text must include its mnemonic ampersand, as in "by &Cost".
			Harness.Click(OpenTests.MenuItem(main, "menuProjectSort", sort));
			return FilterTests.Rows(main);
		}

		/// <summary>
		/// Finds the plan's group by exact name; the first match wins when names repeat.
		/// </summary>
		static Group GroupNamed(MPPFile file, string name)
		{
			foreach (Group group in file.Groups)
				if (group.Name == name)
					return group;
			// A missing name fails the test with that name in the exception.
			throw new ArgumentException(name);
		}

		static string[] Skip(string[] rows, int count)
		{
			// For example, 17 rows skipped by 1 leave the 16 rows from index 1 on.
			return Slice(rows, count, rows.Length - count);
		}

		static string[] Slice(string[] rows, int from, int count)
		{
			string[] part = new string[count];
			// Array.Copy throws when from plus count runs past the end of rows, which fails the
			// test rather than returning a short slice.
			Array.Copy(rows, from, part, 0, count);
			return part;
		}
	}
}
