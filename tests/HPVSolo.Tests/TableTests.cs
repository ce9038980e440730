/*
 * UI tests for the Table menu, More Tables with Table Definition, Insert Column, the column
 * definition dialog and Hide Column. Each test first sets how dialogs are answered through
 * Harness.Answer, then opens the plan and works the main window by clicking its private menu
 * fields. The callbacks passed to Harness.Answer fill a dialog and queue its closing button with
 * Harness.Later, and they keep state in form.Tag or in captured locals. The two Fields overloads
 * turn a grid and a table into the same list of field-type strings, so the two can be compared
 * directly.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TD.SandBar;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Screens.Common;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// View > Table, More Tables with Table Definition, Insert > Column, the column definition and Hide Column, from
	/// the main window with Examples/Example.mpp open.
	/// </summary>
	public class TableTests
	{
		/// <summary>
		/// For each of the two views, every table of the Table menu is clicked, and the active
		/// table's name and its columns are checked against the grid's columns.
		/// </summary>
		[Fact]
		public void EachTableOfTheTableMenuShowsItsColumns()
		{
			Harness.Answer(null);
			MainSolo main = FilterTests.Open();
			ArrayList shown = new ArrayList();
			foreach (string view in new string[] { "Gantt Chart", "Resource Sheet" })
			{
				main.SwitchToView(view);
				ArrayList names = new ArrayList();
				foreach (MenuButtonItem item in ((MenuButtonItem)Harness.Field(main, "menuViewTable")).Items)
					names.Add(item.Text);
				// The menu's last entry is dropped, so only the table entries that are checked
				// against the expected names at the end get clicked.
				names.RemoveAt(names.Count - 1);
				foreach (string name in names)
				{
					Harness.Click(OpenTests.MenuItem(main, "menuViewTable", name));
					Assert.Equal(name, main.activeView.View.Table.Name);
					Assert.Equal(Fields(main.activeView.View.Table), Fields(OpenTests.Grid(main.activeView)));
					shown.Add(name);
				}
				if (view == "Gantt Chart")
				{
					Harness.Click(OpenTests.MenuItem(main, "menuViewTable", "Tracking"));
					// Rows(main)[2] is the third row, Kick-off meeting, as the Tracking table lays
					// it out.
					Assert.Equal("3|Kick-off meeting|Mon 3/3/25|Mon 3/3/25|100%|1 day|0 days|$740.00|12 hrs", OpenTests.Rows(main)[2]);
					// The menu's caption carries the chosen table's name after its & accelerator
					// prefix.
					Assert.Equal("Ta&ble: Tracking", ((MenuButtonItem)Harness.Field(main, "menuViewTable")).Text);
				}
			}

			// Eight task tables come from the Gantt Chart, then five resource tables from the
			// Resource Sheet, in menu order.
			Assert.Equal(new object[] { "Cost", "Entry", "Schedule", "Summary", "Tracking", "Usage", "Variance", "Work",
				"Cost", "Entry", "Summary", "Usage", "Work" }, shown.ToArray());
			Assert.Empty(Harness.Messages);
		}

		[Fact]
		public void TheTrackingTableStartsASummaryWithItsFirstStartedTask()
		{
			// Second.mpp with one task started, a day after the first task was to start.
			string plan = Path.Combine(Path.GetTempPath(), "Started.mpp");
			// The plan is plain text, so String.Replace can add the started task. If a searched
			// string is not found, Replace leaves the text unchanged and the asserts below fail.
			File.WriteAllText(plan, File.ReadAllText(Harness.Example("Second.mpp")).Replace("61,90,1,3,40,50,70,81,98", "61,90,1,3,40,50,70,81,98,44,58")
				.Replace("70,4,Write report,3,1d,,3SS+1d,,4", "70,4,Write report,3,1d,,3SS+1d,,4,50%,4/9/2025 07:00"));
			Harness.Answer(null);
			MainSolo main = OpenTests.Start(plan);
			// The temporary copy is deleted right after Start, so the rest of the test works only
			// on what was loaded.
			File.Delete(plan);
			Harness.Click(OpenTests.MenuItem(main, "menuViewTable", "Tracking"));
			string[] rows = OpenTests.Rows(main);

			// Act. Start: the summaries' is their first started task's; none while none has started.
			Assert.StartsWith("1|Bridge repair|Wed 4/9/25|NA|", rows[0]);
			Assert.StartsWith("2|Survey|Wed 4/9/25|NA|", rows[1]);
			// Inspect bridge has not started, so both its Act. Start and its finish read NA.
			Assert.StartsWith("3|Inspect bridge|NA|NA|", rows[2]);
			Assert.StartsWith("6|Repairs|NA|NA|", rows[5]);
		}

		/// <summary>
		/// The queue holds one triple per step: the table to select (or "Resource" for the Resource
		/// option), the button to press, and the rows to type. A null button means the chosen table
		/// is applied as it is.
		/// </summary>
		[Fact]
		public void MoreTablesAppliesATableAndTheNewEditedAndCopiedOnesOfTableDefinition()
		{
			// Each step: the button of More Tables, then the rows typed in Table Definition, then Apply.
			Queue steps = new Queue(new object[] {
				"Schedule", null, null,
				"Entry", "buttonNew", new string[] { "Name", "Duration" },
				"Table 1", "buttonEdit", new string[] { null, null, "Cost" },
				"Table 1", "buttonCopy", new string[0],
				"Resource", "buttonNew", new string[] { "Resource Name" } });
			ArrayList columns = new ArrayList();
			ArrayList resourceTables = new ArrayList();
			string[] typed = null;
			// The callback is a small state machine. typed holds the rows still to be entered in a
			// pending Table Definition, and MoreTables.Tag marks a dialog whose step has already
			// been taken from the queue.
			Harness.Answer(delegate (Form form)
			{
				// Null entries in typed skip their row. An empty array, as in the Copy step, still
				// reaches OK with nothing typed.
				if (form is TableDefinition && typed != null)
				{
					for (int i = 0; i < typed.Length; i++)
						if (typed[i] != null)
							Type(form, i, typed[i]);
					// Clearing typed lets the next call on More Tables go on to Apply or Cancel
					// instead of waiting.
					typed = null;
					Harness.Later(form, delegate { Harness.Click(form, "buttonOK"); });
					return true;
				}
				// While a Table Definition is still pending, a call on More Tables does nothing.
				// The result only tells whether the form is one of the two dialogs.
				if (!(form is MoreTables) || typed != null)
					return form is TableDefinition || form is MoreTables;
				ListBox list = (ListBox)Harness.Field(form, "listBoxTables");
				RadioButton resource = (RadioButton)Harness.Field(form, "radioButtonResource");
				// The first time a More Tables dialog is seen, one triple is dequeued. After Table
				// Definition closes, the same dialog skips straight to Apply.
				if (form.Tag == null)
				{
					string table = (string)steps.Dequeue();
					if (table == "Resource")
						resource.Checked = true;
					else
						list.SelectedItem = table;
					string button = (string)steps.Dequeue();
					typed = (string[])steps.Dequeue();
					form.Tag = button;
					if (button != null)
					{
						Harness.Later(form, delegate { Harness.Click(form, button); });
						return true;
					}
				}
				if (resource.Checked)
				{
					// A resource table is not applied to the task view: the list is noted, then Cancel.
					foreach (object item in list.Items)
						resourceTables.Add(item);
					// The selected item is added after the whole list, so the expected array ends
					// with the new table selected.
					resourceTables.Add(list.SelectedItem);
					Harness.Later(form, delegate { Harness.Click(form, "buttonCancel"); });
					return true;
				}
				Harness.Later(form, delegate { Harness.Click(form, "buttonApply"); });
				return true;
			});
			MainSolo main = FilterTests.Open();
			// Four clicks use the first four queued steps on task tables. The fifth step is taken
			// by the click below.
			for (int i = 0; i < 4; i++)
			{
				Harness.Click((ToolbarItemBase)Harness.Field(main, "menuViewTablesMore"));
				columns.Add(main.activeView.View.Table.Name + ": " + string.Join(",", Fields(OpenTests.Grid(main.activeView))));
			}

			// Schedule is applied unchanged. New gives a two-column Table 1, and Edit's third row
			// adds a third column. Copy keeps those three columns under the name Copy of Table 1.
			Assert.Equal(new object[] { "Schedule: 23,14,35,36,39,40,21,22", "Table 1: 14,29", "Table 1: 14,29,5", "Copy of Table 1: 14,29,5" },
				columns.ToArray());
			Assert.Equal("Kick-off meeting|1 day|$740.00", OpenTests.Rows(main)[2]);

			// With Resource chosen, the list after New shows the resource tables, the new one selected.
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuViewTablesMore"));
			// The five resource tables of the menu, plus the new Table 1 that is both listed and
			// selected.
			Assert.Equal(new object[] { "Cost", "Entry", "Summary", "Table 1", "Usage", "Work", "Table 1" }, resourceTables.ToArray());
			Assert.Empty(Harness.Messages);
		}

		/// <summary>
		/// Column 3 is focused. The new Cost column is inserted at index 3, pushing the former
		/// column 3 and the ones after it one place to the right, so the grid grows from eight to
		/// nine columns.
		/// </summary>
		[Fact]
		public void InsertColumnPutsTheFieldChosenInColumnDefinitionLeftOfTheSelectedColumn()
		{
			Harness.Answer(delegate (Form form)
			{
				return Define(form, "Cost", "Task cost");
			});
			MainSolo main = FilterTests.Open();
			GridControl grid = OpenTests.Grid(main.activeView);
			grid.FocusedCell = (TCell)grid.TRows[0].Cells[3];
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuInsertColumn"));

			Assert.Equal(new string[] { "23", "205", "14", "5", "29", "35", "36", "47", "49" }, Fields(grid));
			Assert.Equal("Task cost", grid.TColumns[3].Title);
			Assert.Equal("3||Kick-off meeting|$740.00|1 day|Mon 3/3/25|Mon 3/3/25||Anna Berg,Carl Diaz[50%]", OpenTests.Rows(main)[2]);
		}

		/// <summary>
		/// Unlike Insert Column, the definition dialog replaces the field of the column it opens
		/// on, so the grid keeps eight columns. opened records the field each dialog starts with:
		/// first the focused column's field, then the one of the double-clicked header.
		/// </summary>
		[Fact]
		public void AltF3AndADoubleClickOnAHeaderOpenTheColumnDefinitionWhoseFieldAndTitleTheColumnThenShows()
		{
			ArrayList opened = new ArrayList();
			Harness.Answer(delegate (Form form)
			{
				// Tag marks a dialog whose starting field was already recorded, so a later call on
				// it does not record the field Define picked.
				if (form is ColumnDefinition && form.Tag == null)
				{
					form.Tag = form;
					opened.Add(((ComboBox)Harness.Field(form, "comboBoxFieldName")).Text);
				}
				return Define(form, "Work", "Effort");
			});
			MainSolo main = FilterTests.Open();
			GridControl grid = OpenTests.Grid(main.activeView);
			grid.FocusedCell = (TCell)grid.TRows[0].Cells[3];
			Harness.Call(grid, "ProcessDialogKey", Keys.Alt | Keys.F3);

			Assert.Equal(new string[] { "23", "205", "14", "0", "35", "36", "47", "49" }, Fields(grid));
			Assert.Equal("Effort", grid.TColumns[3].Title);
			Assert.Equal("3||Kick-off meeting|12 hrs|Mon 3/3/25|Mon 3/3/25||Anna Berg,Carl Diaz[50%]", OpenTests.Rows(main)[2]);

			// A double click on the Start header, the focused cell in another column.
			Point start = new Point((int)Harness.Call(grid, "GetColumnStart", 4) + grid.TColumns[4].Width / 2, grid.TColumns.Height / 2);
			Cursor.Position = grid.PointToScreen(start);
			MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, start.X, start.Y, 0);
			Harness.Call(grid, "OnMouseDown", click);
			Harness.Call(grid, "OnMouseUp", click);
			Harness.Call(grid, "OnDoubleClick", EventArgs.Empty);

			Assert.Equal(new object[] { "Duration", "Start" }, opened.ToArray());
			// The Start column at index 4 now holds the same field as the column changed by
			// Alt+F3.
			Assert.Equal(new string[] { "23", "205", "14", "0", "0", "36", "47", "49" }, Fields(grid));
		}

		/// <summary>
		/// The selected column is removed from the grid and from the table behind it, so refilling
		/// the view does not bring it back.
		/// </summary>
		[Fact]
		public void HideColumnTakesTheSelectedColumnOutOfTheViewAndItsTable()
		{
			Harness.Answer(null);
			MainSolo main = FilterTests.Open();
			GridControl grid = OpenTests.Grid(main.activeView);
			grid.FocusedCell = (TCell)grid.TRows[0].Cells[3];
			grid.SelectColumn(grid.TColumns[3]);
			// The Edit menu's popup handler runs first, as it does when the menu opens, before its
			// Hide entry is clicked.
			Harness.Call(main, "menuEdit_Popup", null, EventArgs.Empty);
			Harness.Click((ToolbarItemBase)Harness.Field(main, "menuEditHide"));
			string[] hidden = Fields(grid);
			// The view filled again (another filter) keeps the table as it is now.
			Harness.Click(OpenTests.MenuItem(main, "menuProjectFiltered", "Milestones"));

			// The field at index 3 is gone, and the seven other columns keep their order.
			Assert.Equal(new string[] { "23", "205", "14", "35", "36", "47", "49" }, hidden);
			Assert.Equal(hidden, Fields(OpenTests.Grid(main.activeView)));
			Assert.Equal(hidden, Fields(main.activeView.View.Table));
		}

		/// <summary>
		/// Field types of the grid's columns, in display order, as strings that can be compared
		/// with Fields(Table).
		/// </summary>
		static string[] Fields(GridControl grid)
		{
			ArrayList fields = new ArrayList();
			foreach (TColumn column in grid.TColumns)
				fields.Add(column.FieldType.ToString());
			return (string[])fields.ToArray(typeof(string));
		}

		/// <summary>
		/// Field types of the table's columns, in the same string form as the grid overload.
		/// </summary>
		static string[] Fields(Table table)
		{
			ArrayList fields = new ArrayList();
			foreach (Column column in table.Columns)
				fields.Add(column.FieldType.ToString());
			return (string[])fields.ToArray(typeof(string));
		}

		/// <summary>Answers Column Definition: the field picked from its list, the title typed, OK.</summary>
		static bool Define(Form form, string field, string title)
		{
			// Other forms are left to the caller's callback, which gets false back.
			if (!(form is ColumnDefinition))
				return false;
			ComboBox fields = (ComboBox)Harness.Field(form, "comboBoxFieldName");
			// The item whose text equals field is selected. If none matches, the selection stays
			// as it was, and if several match, the last one wins.
			foreach (object item in fields.Items)
				if (item.ToString() == field)
					fields.SelectedItem = item;
			((TextBox)Harness.Field(form, "textBoxTitle")).Text = title;
			Harness.Later(form, delegate { Harness.Click(form, "buttonOK"); });
			return true;
		}

		/// <summary>Table Definition: the field name typed in the entry box for the row, then accepted.</summary>
		static void Type(Form form, int row, string field)
		{
			// The setter puts the entry box on row row of column 0. AcceptAndSave must return
			// true, or the test fails right here.
			Harness.Call(form, "set_SelectedCell", new Point(0, row));
			((TextBox)Harness.Field(form, "textBoxField")).Text = field;
			Assert.True((bool)Harness.Call(form, "AcceptAndSave"));
		}
	}
}
