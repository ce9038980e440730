using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Velvario.HPV7.Mpp;
using Velvario.HPV7.util;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Utils;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// Views, tables, filters, groups and sorting (stubs/Velvario.HPV7/Views) as MainSolo and its screens call them,
	/// on Examples/Example.mpp with the views of the shipped Global.xml.
	/// </summary>
	public class ViewsTests
	{
		[Fact]
		public void AFilterWithPromptsKeepsTheTasksBetweenTheDatesFilterValuesWasGiven()
		{
			MPPFile file = Example();
			Filter filter = FilterNamed(file.Filters, "Date Range...");
			FilterValues prompt = new FilterValues(filter, file);
			ArrayList boxes = (ArrayList)Harness.Field(prompt, "mTextBoxes");
			((TextBox)boxes[0]).Text = "3/12/2025";
			((TextBox)boxes[1]).Text = "3/14/2025";
			Harness.Call(prompt, "buttonOK_Click", prompt, EventArgs.Empty);
			prompt.Dispose();

			// Rows: Finish >= the first answer, and Start <= the second.
			Assert.Equal(new object[] { "Office Move", "Office move", "Preparation", "Pack office", "IT checklist" },
				Names(filter.FilterList(file.AllTasks, false, "Gantt Chart")));
		}

		[Fact]
		public void TheCriticalGroupPutsTheCriticalPathFirstUnderHeadersThatTotalTheirTasks()
		{
			MPPFile file = Example();
			// Tools > Options > View: summary tasks not shown.
			file.ProjectHeader.ShowSummaryTasks = false;

			ArrayList rows = GroupNamed(file.Groups, "Critical").GroupList(file.AllTasks, file, "Gantt Chart");

			ArrayList shown = new ArrayList();
			foreach (Task t in rows)
				shown.Add(!t.IsCreatedByAGroupStyle ? t.ID + " " + t.Name : t.Name + " | " + Date(t.Start) + " - " + Date(t.Finish) + " | "
					+ t.Duration + " | " + t.Work.Work + "h $" + t.Cost.Cost.ToString("0", CultureInfo.InvariantCulture) + " " + t.PercentComplete.Percent + "%");
			Assert.Equal(new object[] {
				"Critical: Yes | 3/4 08:00 - 3/24 17:00 | 14 days | 104h $5700 25%",
				"4 Choose new site", "5 Plan approved", "7 Pack office", "11 Moving day", "12 Move completed", "13 Hand over keys",
				"Critical: No | 3/3 08:00 - 3/19 17:00 | 12 days | 32h $2060 20%",
				"3 Kick-off meeting", "8 Set up network", "9 Test systems" }, shown.ToArray());
			Assert.Same(rows[0], ((Task)rows[1]).ParentItem["Gantt Chart"]);
		}

		[Fact]
		public void SortingByThreeKeysOrdersSiblingsUnderTheirSummaryOrTheWholeListFlat()
		{
			MPPFile file = Example();
			ViewData view = file.Views["Gantt Chart"];
			// Start ascending, then Finish descending, then Name: Pack office and IT checklist share both dates.
			view.Sort_Criteria_1 = (int)EColumnTask.tStart;
			view.Sort_Criteria_2 = (int)EColumnTask.tFinish;
			view.Sort_Criteria_2_Ascending = false;
			view.Sort_Criteria_3 = (int)EColumnTask.tName;
			ArrayList orders = new ArrayList();
			foreach (bool outline in new bool[] { true, false })
			{
				view.Sort.KeepOutlineStructure = outline;
				view.AllTasks = (ArrayList)file.AllTasks.Clone();
				new SortFunctions(view.ItemsType, file).Sort(view);
				orders.Add(IDs(view.AllItemsSorted));
			}

			Assert.Equal(new object[] { "0 1 2 3 4 5 6 8 10 7 9 11 12 13", "0 1 2 3 4 6 8 5 10 7 9 11 12 13" }, orders.ToArray());
			Assert.Equal(1, ((Task)file.TasksIDs[7]).OutlineLevel);
			Assert.Null(((Task)file.TasksIDs[7]).ParentItem["Gantt Chart"]);
		}

		[Fact]
		public void GlobalXmlGivesTheViewsTablesFiltersAndGroupsTheMenusList()
		{
			Harness.SetUpGlobal();
			string global = Path.Combine(Harness.App, "Global.xml");
			File.Copy(global, Path.Combine(MPPFile.SettingsPath, "Global.xml"), true);
			XmlDocument doc = new XmlDocument();
			doc.Load(global);
			Timer timer = Harness.Answer(null);
			MainSolo main = Harness.StartMain();
			try
			{
				Harness.FileOpen(main, Harness.Example("Example.mpp"));
				ArrayList views = Listed(doc, "Views/View", "Task");
				views.AddRange(Listed(doc, "Views/View", "Resource"));
				views.Add(Text(main, "menuViewMoreViews"));
				Assert.Equal(views.ToArray(), Menu(main, "menuView", Text(main, "menuViewMoreViews")));
				foreach (string type in new string[] { "Task", "Resource" })
				{
					main.SwitchToView(type == "Task" ? "Gantt Chart" : "Resource Sheet");
					ArrayList tables = Listed(doc, "Tables/Table", type);
					tables.Add(Text(main, "menuViewTablesMore"));
					ArrayList filters = Listed(doc, "Filters/Filter", type);
					filters.Add(Text(main, "menuProjectFilteredMore"));
					filters.Add(Text(main, "menuProjectAutoFilter"));
					ArrayList groups = Listed(doc, "Groups/Group", type);
					groups.Remove("No Group");
					groups.Insert(0, "No Group");
					groups.Add(Text(main, "menuProjectGroupMore"));

					Assert.Equal(tables.ToArray(), Menu(main, "menuViewTable", null));
					Assert.Equal(filters.ToArray(), Menu(main, "menuProjectFiltered", null));
					Assert.Equal(groups.ToArray(), Menu(main, "menuProjectGroup", null));
				}
				Assert.Empty(Harness.Messages);
			}
			finally
			{
				timer.Dispose();
			}
		}

		/// <summary>The example plan with the views of the shipped global file, as MainSolo loads them.</summary>
		static MPPFile Example()
		{
			Harness.SetUpGlobal();
			MPPFile.Global = new GlobalXml(Global.lang, Path.Combine(Harness.App, "Global.xml"));
			MPPFile file = new MPPFile(Harness.Example("Example.mpp"), 0, Global.lang);
			file.Reprocess();
			return file;
		}

		static Filter FilterNamed(ArrayList filters, string name)
		{
			foreach (Filter f in filters)
				if (f.Name == name)
					return f;
			throw new ArgumentException(name);
		}

		static Group GroupNamed(ArrayList groups, string name)
		{
			foreach (Group g in groups)
				if (g.Name == name && g.Type == ClassType.Task)
					return g;
			throw new ArgumentException(name);
		}

		/// <summary>The names of the elements of the type the menus show (ShowInMenu), sorted; a Key gives the name.</summary>
		static ArrayList Listed(XmlDocument doc, string path, string type)
		{
			ArrayList names = new ArrayList();
			foreach (XmlElement e in doc.DocumentElement.SelectNodes(path))
				if (e.GetAttribute("Type") == type && e.GetAttribute("ShowInMenu") == "true")
					names.Add(e.GetAttribute("Key") != "" ? Global.lang.ValueForKey(e.GetAttribute("Key")).Replace("&", "") : e.GetAttribute("Name"));
			names.Sort();
			return names;
		}

		/// <summary>The texts of a menu's items, up to the item with the text last (null: all).</summary>
		static object[] Menu(MainSolo main, string menu, string last)
		{
			ArrayList texts = new ArrayList();
			foreach (TD.SandBar.MenuButtonItem item in ((TD.SandBar.MenuItemBase)Harness.Field(main, menu)).Items)
			{
				texts.Add(item.Text);
				if (item.Text == last)
					break;
			}
			return texts.ToArray();
		}

		static string Text(MainSolo main, string item)
		{
			return ((TD.SandBar.ToolbarItemBase)Harness.Field(main, item)).Text;
		}

		static object[] Names(ArrayList tasks)
		{
			ArrayList names = new ArrayList();
			foreach (Task t in tasks)
				names.Add(t.Name);
			return names.ToArray();
		}

		static string IDs(ArrayList tasks)
		{
			string ids = "";
			foreach (Task t in tasks)
				ids += (ids == "" ? "" : " ") + t.ID;
			return ids;
		}

		static string Date(DateTime date)
		{
			return date.ToString("M/d HH:mm", CultureInfo.InvariantCulture);
		}
	}
}
