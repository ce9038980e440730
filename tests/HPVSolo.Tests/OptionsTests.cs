using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Screens.Common;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>Tools > Options: OK saves Settings.ini, and the open views and the next start apply it.</summary>
	public class OptionsTests
	{
		[Fact]
		public void OptionsOkSavesTheSettingsTheViewsAndTheNextStartApply()
		{
			Timer timer = Harness.Answer(delegate (Form form)
			{
				if (!(form is ToolsOptions))
					return false;
				((ComboBox)Harness.Field(form, "cboVDateFormat")).SelectedIndex = 0;
				((CheckBox)Harness.Field(form, "chkVStatusBar")).Checked = false;
				((CheckBox)Harness.Field(form, "chkVShowOutlineNumber")).Checked = true;
				((CheckBox)Harness.Field(form, "chkGOpenLastFile")).Checked = true;
				((NumericUpDown)Harness.Field(form, "udcGRecentlyUsed")).Value = 6;
				Harness.Later(form, delegate { Harness.Click(form, "btnOK"); });
				return true;
			});
			MainSolo main = Harness.StartMain();
			string settings = Path.Combine(Global.GetSettingsPath(), "Settings.ini");
			string saved = File.ReadAllText(settings);
			MainSolo next = null;
			try
			{
				Harness.Call(main, "FileOpen", Harness.Example("Example.mpp"), "");
				Assert.Contains("Mon 3/3/25", Cells(main, "Kick-off meeting"));

				Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuToolsOptions"));

				// The first date format of the list (date and time) in the Gantt Chart's table.
				Assert.Contains("3/3/25 8:00", Cells(main, "Kick-off meeting"));
				// Each name after its outline number.
				Assert.Contains("| 1.1.1 Kick-off meeting |", Cells(main, "Kick-off meeting"));
				Assert.False(main.statusBar.Visible);
				XmlDocument doc = new XmlDocument();
				doc.Load(settings);
				Assert.Equal(main.OptionsViewDate.GetID(0).ToString(), doc.SelectSingleNode("//SETTINGS/DateFormat").InnerText);
				Assert.Equal("False", doc.SelectSingleNode("//SETTINGS/ShowStatusBar").InnerText);
				Assert.Equal("True", doc.SelectSingleNode("//SETTINGS/OpenLastFile").InnerText);
				Assert.Equal("6", doc.SelectSingleNode("//SETTINGS/Recent/@Count").Value);

				// The next start reads them back (a count above four included) and opens the last plan.
				next = Harness.StartMain();
				Assert.Equal(6, Global.Settings.RecentlyFileNumber);
				Assert.Equal(Harness.Example("Example.mpp"), next.mFile.mFileName);
				Assert.Empty(Harness.Messages);
			}
			finally
			{
				timer.Dispose();
				main.Dispose();
				if (next != null)
					next.Dispose();
				File.WriteAllText(settings, saved);
			}
		}

		/// <summary>The cell texts of the task's row in the active view's table.</summary>
		static string Cells(MainSolo main, string task)
		{
			GridControl grid = (GridControl)Harness.Field(main.activeView, "gridControl");
			for (int i = 0; i < grid.TRows.Count; i++)
			{
				Velvario.HPV7.Mpp.Task t = grid.TRows[i].Tag as Velvario.HPV7.Mpp.Task;
				if (t != null && t.Name == task)
				{
					string s = "";
					foreach (TCell cell in grid.TRows[i].Cells)
						s += cell + " | ";
					return s;
				}
			}
			return null;
		}
	}
}
