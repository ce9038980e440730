/*
 * Checks that MainSolo's menus, with Example.mpp open, list exactly the views, tables, filters and
 * groups that Global.xml marks ShowInMenu. Expected lists come from the XML through Listed, and
 * actual lists from menu items through Menu. Tables, filters and groups are checked once for each
 * type.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// The views, tables, filters and groups of the shipped Global.xml (stubs/Velvario.HPV7/Views) in MainSolo's menus,
	/// with Examples/Example.mpp open.
	/// </summary>
	public class ViewsTests
	{
		[Fact]
		public void GlobalXmlGivesTheViewsTablesFiltersAndGroupsTheMenusList()
		{
			Harness.SetUpGlobal();
			string global = Path.Combine(Harness.App, "Global.xml");
			// The copy is made before MainSolo starts, and the expected names are read from this
			// same file.
			File.Copy(global, Path.Combine(MPPFile.SettingsPath, "Global.xml"), true);
			XmlDocument doc = new XmlDocument();
			doc.Load(global);
			Harness.Answer(null);
			MainSolo main = Harness.StartMain();
			Harness.FileOpen(main, Harness.Example("Example.mpp"));
			ArrayList views = Listed(doc, "Views/View", "Task");
			views.AddRange(Listed(doc, "Views/View", "Resource"));
			views.Add(Text(main, "menuViewMoreViews"));
			// The View menu is compared only up to the More Views item, so any items after it are
			// not checked.
			Assert.Equal(views.ToArray(), Menu(main, "menuView", Text(main, "menuViewMoreViews")));
			foreach (string type in new string[] { "Task", "Resource" })
			{
				// Each type's tables, filters and groups are checked while a view of that type is
				// active.
				main.SwitchToView(type == "Task" ? "Gantt Chart" : "Resource Sheet");
				ArrayList tables = Listed(doc, "Tables/Table", type);
				tables.Add(Text(main, "menuViewTablesMore"));
				ArrayList filters = Listed(doc, "Filters/Filter", type);
				filters.Add(Text(main, "menuProjectFilteredMore"));
				filters.Add(Text(main, "menuProjectAutoFilter"));
				ArrayList groups = Listed(doc, "Groups/Group", type);
				// Removing and then inserting moves "No Group" to the front, whatever its sorted
				// place.
				groups.Remove("No Group");
				groups.Insert(0, "No Group");
				groups.Add(Text(main, "menuProjectGroupMore"));

				Assert.Equal(tables.ToArray(), Menu(main, "menuViewTable", null));
				Assert.Equal(filters.ToArray(), Menu(main, "menuProjectFiltered", null));
				Assert.Equal(groups.ToArray(), Menu(main, "menuProjectGroup", null));
			}
			// No message may have been raised anywhere in the run.
			Assert.Empty(Harness.Messages);
		}

		/// <summary>The names of the elements of the type the menus show (ShowInMenu), sorted; a Key gives the name.</summary>
		static ArrayList Listed(XmlDocument doc, string path, string type)
		{
			ArrayList names = new ArrayList();
			foreach (XmlElement e in doc.DocumentElement.SelectNodes(path))
				if (e.GetAttribute("Type") == type && e.GetAttribute("ShowInMenu") == "true")
					names.Add(e.GetAttribute("Key") != "" ? Global.lang.ValueForKey(e.GetAttribute("Key")).Replace("&", "") : e.GetAttribute("Name"));
			// The expected lists are alphabetical, so the menus must list their items in the same
			// order.
			names.Sort();
			return names;
		}

		/// <summary>The texts of a menu's items, up to the item with the text last (null: all).</summary>
		static object[] Menu(MainSolo main, string menu, string last)
		{
			ArrayList texts = new ArrayList();
			// The cast in the foreach means every item must be a MenuButtonItem.
			foreach (TD.SandBar.MenuButtonItem item in ((TD.SandBar.MenuItemBase)Harness.Field(main, menu)).Items)
			{
				texts.Add(item.Text);
				// With last null, no item text matches, so all items are taken.
				if (item.Text == last)
					break;
			}
			return texts.ToArray();
		}

		static string Text(MainSolo main, string item)
		{
			return ((TD.SandBar.ToolbarItemBase)Harness.Field(main, item)).Text;
		}
	}
}
