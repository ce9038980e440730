using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Screens.Common;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// The language file (Languages/En.xml read through Lang) and the field texts the cells show.
	/// </summary>
	public class LangTests
	{
		[Fact]
		public void EveryKeyTheProgramReadsIsInTheLanguageFile()
		{
			Harness.SetUpGlobal();
			// The tests run in tests/HPVSolo.Tests/bin of the repository; the keys are read where the code names
			// them literally: ValueForKey("k"), ValueForKeyNewLine("k"), HPVDictionary["k"].
			string repository = Path.GetFullPath(Path.Combine(Harness.App, Path.Combine("..", Path.Combine("..", ".."))));
			Regex read = new Regex("(?:ValueForKey(?:NewLine)?\\(|HPVDictionary\\[)\\s*@?\"([^\"]*)\"\\s*[\\)\\]]");
			ArrayList keys = new ArrayList();
			ArrayList missing = new ArrayList();
			foreach (string folder in new string[] { Path.Combine("001_VelvarioHPVSolo", "src"), "stubs" })
				foreach (string file in Directory.GetFiles(Path.Combine(repository, folder), "*.cs", SearchOption.AllDirectories))
					foreach (Match m in read.Matches(File.ReadAllText(file)))
					{
						string key = m.Groups[1].Value;
						if (keys.Contains(key))
							continue;
						keys.Add(key);
						if (!Global.lang.HPVDictionary.ContainsKey(key))
							missing.Add(key + " (" + Path.GetFileName(file) + ")");
					}

			Assert.True(keys.Count > 700, keys.Count + " keys found");
			Assert.Empty(missing);
		}

		[Fact]
		public void TheCellsShowTheDatesInTheFormatChosenInOptionsAndTheDurationWorkCostAndRateThePlanGives()
		{
			int format = 0;
			ArrayList answered = new ArrayList();
			Timer timer = Harness.Answer(delegate (Form form)
			{
				if (!(form is ToolsOptions) || answered.Contains(form))
					return false;
				answered.Add(form);
				((ComboBox)Harness.Field(form, "cboVDateFormat")).SelectedIndex = format;
				Harness.Later(form, delegate { Harness.Click(form, "btnOK"); });
				return true;
			});
			MainSolo main = Harness.StartMain();
			try
			{
				Harness.FileOpen(main, Harness.Example("Example.mpp"));
				main.SwitchToTable("Summary");
				ArrayList rows = new ArrayList();
				foreach (int id in new int[] { 2, 20 })
				{
					format = id;
					Harness.Call(main, "menuToolsOptions_Click", main, EventArgs.Empty);
					rows.Add(Row(main, "Choose new site"));
				}
				main.SwitchToView("Resource Sheet");
				rows.Add(Row(main, "Anna Berg"));

				// Summary table: ID, Name, Duration, Start, Finish, % Complete, Cost, Work; the plan's dates are
				// month/day/year with "/" and a 24-hour clock (record 12). Resource Sheet: ... Std. Rate, Ovt. Rate ...
				Assert.Equal(new object[] {
					"4|Choose new site|5 days|March 4, 2025 8:00|March 10, 2025 17:00|60%|$2,400.00|40 hrs",
					"4|Choose new site|5 days|3/4/2025|3/10/2025|60%|$2,400.00|40 hrs",
					"1||Anna Berg|Work||AB|Planning|100%|$60.00/hr|$90.00/hr|$0.00|Prorated|Standard|" }, rows.ToArray());
				Assert.Equal(2, answered.Count);
				Assert.Empty(Harness.Messages);
			}
			finally
			{
				timer.Dispose();
			}
		}

		/// <summary>The cells of the active view's row that shows the name, joined by "|".</summary>
		static string Row(MainSolo main, string name)
		{
			GridControl grid = (GridControl)Harness.Field(main.activeView, "gridControl");
			foreach (TRow row in grid.TRows)
			{
				string[] cells = new string[row.Cells.Count];
				for (int i = 0; i < cells.Length; i++)
					cells[i] = ((TCell)row.Cells[i]).Text;
				if (Array.IndexOf(cells, name) >= 0)
					return string.Join("|", cells);
			}
			return null;
		}
	}
}
