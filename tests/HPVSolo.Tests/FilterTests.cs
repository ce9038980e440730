using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using TD.SandBar;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Utils;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// Project > Filtered for, the toolbar's filter box, More Filters and AutoFilter, from the main window with
	/// Examples/Example.mpp open (its inserted Sub.mpp shows tasks 1-3 under 10 IT checklist).
	/// </summary>
	public class FilterTests
	{
		internal static readonly string[] AllTasks = { "1 Office move", "2 Planning", "3 Kick-off meeting", "4 Choose new site",
			"5 Plan approved", "6 Preparation", "7 Pack office", "8 Set up network", "9 Test systems", "10 IT checklist",
			"1 Back up servers", "2 Move servers", "3 Test systems", "11 Moving day", "12 Move completed", "13 Hand over keys" };

		[Fact]
		public void EachFilterOfTheFilteredForMenuShowsTheRowsItSelects()
		{
			Harness.Answer(null);
			MainSolo main = Open();
			Assert.Equal(new string[] { "1 Office move", "2 Planning", "4 Choose new site" }, Filtered(main, "In Progress Tasks"));
			Assert.Equal(new string[] { "3 Kick-off meeting" }, Filtered(main, "Completed Tasks"));
			Assert.Equal(Without(AllTasks, "3 Kick-off meeting"), Filtered(main, "Incomplete Tasks"));
			Assert.Equal(new string[] { "5 Plan approved", "12 Move completed" }, Filtered(main, "Milestones"));
			Assert.Equal(new string[] { "1 Office move", "2 Planning", "6 Preparation", "10 IT checklist" }, Filtered(main, "Summary Tasks"));
			Assert.Equal(new string[] { "5 Plan approved" }, Filtered(main, "Tasks With Deadlines"));
			// Total slack <= 0, not complete: the deadline of 5 Plan approved (3/7) is missed by a day.
			Assert.Equal(new string[] { "1 Office move", "2 Planning", "4 Choose new site", "5 Plan approved", "6 Preparation",
				"7 Pack office", "11 Moving day", "12 Move completed", "13 Hand over keys" }, Filtered(main, "Critical"));
			Assert.Equal(AllTasks, Filtered(main, "All Tasks"));

			main.SwitchToView("Resource Sheet");
			Assert.Equal(new string[] { "1 Anna Berg" }, Filtered(main, "Overallocated Resources"));
			Assert.Equal(new string[] { "4 Packing boxes" }, Filtered(main, "Resources - Material"));
			Assert.Equal(new string[] { "1 Anna Berg", "1 Frank Green", "2 Carl Diaz", "3 Eva Fox" }, Filtered(main, "Resources - Work"));
			Assert.Equal(5, Filtered(main, "All Resources").Length);
			Assert.Empty(Harness.Messages);
		}

		[Fact]
		public void TheToolbarsFilterBoxAppliesTheFilterChosenInIt()
		{
			Harness.Answer(null);
			MainSolo main = Open();
			// The box shows in the main window, on the Formatting toolbar.
			ComboBox box = ((ComboBoxItem)Harness.Field(main, "cboFilters")).ComboBox;
			Assert.Same(main, box.FindForm());
			box.SelectedItem = "Milestones";
			Harness.Call(main, "menuProject_Popup", main, EventArgs.Empty);

			Assert.Equal(new string[] { "5 Plan approved", "12 Move completed" }, Rows(main));
			Assert.Equal("Filtered for: Milestones", ((MenuButtonItem)Harness.Field(main, "menuProjectFiltered")).Text.Replace("&", ""));
		}

		[Fact]
		public void AFilterThatPromptsAsksForItsValuesAndCancelLeavesTheViewAsItWas()
		{
			string[] answers = null;
			ArrayList prompts = new ArrayList();
			Harness.Answer(delegate (Form form)
			{
				if (!(form is FilterValues))
					return false;
				ArrayList boxes = (ArrayList)Harness.Field(form, "mTextBoxes");
				foreach (Control box in form.Controls)
					if (box is Label)
						prompts.Add(box.Text);
				for (int i = 0; answers != null && i < boxes.Count; i++)
					((TextBox)boxes[i]).Text = answers[i];
				Harness.Later(form, delegate { Harness.Click(form, answers != null ? "buttonOK" : "buttonCancel"); });
				return true;
			});
			MainSolo main = Open();
			answers = new string[] { "3", "7" };
			string[] range = Filtered(main, "Task Range...");
			answers = null;
			string[] cancelled = Filtered(main, "Date Range...");
			answers = new string[] { "Eva Fox" };
			string[] eva = Filtered(main, "Using Resource...");

			// IDs 3 to 7, in the plan's outline: the inserted plan's 3 Test systems stays under 10 IT checklist.
			Assert.Equal(new string[] { "3 Kick-off meeting", "4 Choose new site", "5 Plan approved", "6 Preparation", "7 Pack office",
				"3 Test systems" }, range);
			Assert.Equal(range, cancelled);
			Assert.Equal(new string[] { "8 Set up network", "11 Moving day" }, eva);
			Assert.Equal(new object[] { "Show tasks with IDs from:", "To:", "Show tasks that start or finish after:", "And before:",
				"Show tasks using resource:" }, prompts.ToArray());
			Assert.Equal("Using Resource...", ((ComboBoxItem)Harness.Field(main, "cboFilters")).ComboBox.SelectedItem);

			// IDs no task has: no rows, and a right-click in the table's cells shows its menu (closed once shown)
			// without the Hyperlink item.
			answers = new string[] { "20", "30" };
			Assert.Empty(Filtered(main, "Task Range..."));
			GridControl grid = OpenTests.Grid(main.activeView);
			Harness.Later(grid, delegate { Harness.Call(Harness.Field(Harness.Field(grid, "contextMenuCells"), "tracker"), "Deactivate"); });
			Harness.Call(grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 200, 40, 0));
			Assert.False(((MenuItem)Harness.Field(grid, "menuCellsHyperlinkItem")).Visible);
		}

		[Fact]
		public void MoreFiltersAppliesAFilterOrHighlightsTheRowsItSelects()
		{
			string chosen = null, button = null;
			Harness.Answer(delegate (Form form)
			{
				if (!(form is MoreFilters))
					return false;
				((ListBox)Harness.Field(form, "listBoxFilters")).SelectedItem = chosen;
				Harness.Later(form, delegate { Harness.Click(form, button); });
				return true;
			});
			MainSolo main = Open();
			chosen = "Completed Tasks";
			button = "buttonHighlight";
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuProjectFilteredMore"));
			string[] highlighted = Rows(main);
			ArrayList marked = new ArrayList();
			foreach (TRow row in OpenTests.Grid(main.activeView).TRows)
				if (((Task)row.Tag).Highlighted.Contains("Gantt Chart"))
					marked.Add(((Task)row.Tag).Name);
			chosen = "Milestones";
			button = "buttonApply";
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuProjectFilteredMore"));

			Assert.Equal(AllTasks, highlighted);
			Assert.Equal(new object[] { "Kick-off meeting" }, marked.ToArray());
			Assert.Equal(new string[] { "5 Plan approved", "12 Move completed" }, Rows(main));
			Assert.False(main.activeView.View.Highlight);
		}

		[Fact]
		public void AutoFilterOnShowsAListPerColumnWhoseValueKeepsItsRowsAndOffShowsAllAgain()
		{
			Harness.Answer(null);
			MainSolo main = Open();
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuProjectAutoFilter"));
			ArrayList entries = new ArrayList();
			foreach (object entry in OpenList(main, 29).Items)
				entries.Add(entry.ToString());
			Choose(main, 29, "1 day");
			string[] oneDay = Rows(main);
			// Off through the toolbar's AutoFilter button, which shows pressed while its menu item is checked.
			ToolbarItemBase button = (ToolbarItemBase)Harness.Field(main, "toolBarAutoFilter");
			bool pressed = ((ToolStripButton)Harness.Field(button, "mItem")).Checked;
			Harness.Click(button);

			Assert.Equal(new object[] { "(All)", "(Custom...)", "0 days", "1 day", "2 days", "3 days", "4 days", "5 days", "6 days",
				"8 days", "15 days" }, entries.ToArray());
			// The tasks of one day, with their summary tasks.
			Assert.Equal(new string[] { "1 Office move", "2 Planning", "3 Kick-off meeting", "6 Preparation", "9 Test systems",
				"10 IT checklist", "1 Back up servers", "3 Test systems", "13 Hand over keys" }, oneDay);
			Assert.True(pressed);
			Assert.False(((ToolStripButton)Harness.Field(button, "mItem")).Checked);
			Assert.False(main.mFile.AutoFilterActive);
			Assert.Equal(AllTasks, Rows(main));
			Assert.Empty(Harness.Messages);
		}

		[Fact]
		public void TheCustomAutoFilterJoinsTwoConditionsWithAndOrOrAndRefusesAValueItCannotRead()
		{
			// Per column: the first condition, "And"/"Or", the second condition (null: none).
			string[] conditions = null;
			string kept = null;
			Harness.Answer(delegate (Form form)
			{
				if (!(form is CustomAutoFilter))
					return false;
				if (Harness.Messages.Count > 0)
				{
					kept = ((ComboBox)Harness.Field(form, "comboBox_FilterValue1")).Text;
					Harness.Later(form, delegate { Harness.Click(form, "buttonCancel"); });
					return true;
				}
				Select((ComboBox)Harness.Field(form, "comboBox_FilterType1"), conditions[0]);
				((ComboBox)Harness.Field(form, "comboBox_FilterValue1")).Text = conditions[1];
				if (conditions.Length > 2)
				{
					((RadioButton)Harness.Field(form, "radioButton_" + conditions[2])).Checked = true;
					Select((ComboBox)Harness.Field(form, "comboBox_FilterType2"), conditions[3]);
					Select((ComboBox)Harness.Field(form, "comboBox_FilterValue2"), conditions[4]);
				}
				Harness.Later(form, delegate { Harness.Click(form, "buttonOK"); });
				return true;
			});
			MainSolo main = Open();
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuProjectAutoFilter"));
			conditions = new string[] { "is greater than or equal to", "3/13/2025", "And", "is less than or equal to", "Fri 3/14/25" };
			Choose(main, 35, "(Custom...)");
			string[] both = Rows(main);
			Choose(main, 35, "(All)");
			conditions = new string[] { "begins with", "Test", "Or", "equals", "Moving day" };
			Choose(main, 14, "(Custom...)");
			string[] either = Rows(main);
			conditions = new string[] { "is greater than", "soon" };
			Choose(main, 36, "(Custom...)");

			// Starting on 3/13 or 3/14, with their summary tasks.
			Assert.Equal(new string[] { "1 Office move", "6 Preparation", "7 Pack office", "10 IT checklist", "1 Back up servers",
				"2 Move servers" }, both);
			Assert.Equal(new string[] { "1 Office move", "6 Preparation", "9 Test systems", "10 IT checklist", "3 Test systems",
				"11 Moving day" }, either);
			Assert.Equal(new object[] { Harness.Text("kFRMCustomAutoFilter_MsgError") }, Harness.Messages.ToArray());
			// After the warning the dialog stays open with the value typed, and is cancelled.
			Assert.Equal("soon", kept);
			Assert.Equal(either, Rows(main));
		}

		/// <summary>
		/// The main window behind the licence check with the example plan opened as File > Open does it. The start
		/// (FileOpenDummy) loads the global file again, so no change of an earlier test is seen.
		/// </summary>
		internal static MainSolo Open()
		{
			MainSolo main = Harness.StartMain();
			Harness.FileOpen(main, Harness.Example("Example.mpp"));
			main.StartPosition = FormStartPosition.Manual;
			main.Bounds = new Rectangle(0, 0, 1280, 1000);
			main.Show();
			Harness.Wait(delegate { return false; }, 1);
			return main;
		}

		/// <summary>The rows the active view's grid shows: "ID Name" of each task or resource, a group's header by its name.</summary>
		internal static string[] Rows(MainSolo main)
		{
			ArrayList rows = new ArrayList();
			foreach (TRow row in OpenTests.Grid(main.activeView).TRows)
			{
				if (!row.Visible)
					continue;
				if (row.Tag is Task)
				{
					Task task = (Task)row.Tag;
					rows.Add(task.IsCreatedByAGroupStyle ? task.Name : task.ID + " " + task.Name);
				}
				else
				{
					Resource resource = (Resource)row.Tag;
					rows.Add(resource.IsCreatedByAGroupStyle ? resource.Name : resource.ID + " " + resource.Name);
				}
			}
			return (string[])rows.ToArray(typeof(string));
		}

		/// <summary>Project > Filtered for > the filter; the rows shown then.</summary>
		static string[] Filtered(MainSolo main, string filter)
		{
			Harness.Click(OpenTests.MenuItem(main, "menuProjectFiltered", filter));
			return Rows(main);
		}

		static string[] Without(string[] rows, string row)
		{
			ArrayList list = new ArrayList(rows);
			list.Remove(row);
			return (string[])list.ToArray(typeof(string));
		}

		/// <summary>Clicks the AutoFilter button of the column showing the field; its list.</summary>
		static ListBox OpenList(MainSolo main, int field)
		{
			foreach (TColumn column in OpenTests.Grid(main.activeView).TColumns)
			{
				if (column.FieldType == field)
				{
					// The grid places the button when it paints its header; the mouse takes the focus to it and clicks.
					Assert.True(Harness.Wait(delegate { return column.AutoFilterButton != null && Harness.Field(column.AutoFilterButton, "mButton") != null; }, 5));
					Button button = (Button)Harness.Field(column.AutoFilterButton, "mButton");
					button.Focus();
					button.PerformClick();
					return (ListBox)Harness.Field(column.AutoFilterButton, "mListBox");
				}
			}
			throw new ArgumentException(field.ToString());
		}

		/// <summary>Picks the entry of the column's AutoFilter list and presses Enter.</summary>
		static void Choose(MainSolo main, int field, string entry)
		{
			ListBox list = OpenList(main, field);
			Select(list, entry);
			foreach (TColumn column in OpenTests.Grid(main.activeView).TColumns)
				if (column.FieldType == field)
					Harness.Call(column.AutoFilterButton, "listBoxAutoFilter_KeyUp", list, new KeyEventArgs(Keys.Return));
			Harness.Wait(delegate { return false; }, 0);
		}

		static void Select(ListControl list, string text)
		{
			IList items = list is ListBox ? (IList)((ListBox)list).Items : ((ComboBox)list).Items;
			foreach (object item in items)
			{
				if (item.ToString() == text)
				{
					if (list is ListBox)
						((ListBox)list).SelectedItem = item;
					else
						((ComboBox)list).SelectedItem = item;
					return;
				}
			}
			throw new ArgumentException(text);
		}
	}
}
