/*
 * The two tests drive the Organizer dialog from a timer while it is modal: Answer polls the open
 * forms every 100 ms, answers a message box Yes and hands any other visible modal form to the
 * test's callback. Each callback reacts to the first Organizer only, records what it sees in a
 * list, and runs its steps in one Harness.Later action that ends by closing the dialog. Closing it
 * lets the menu click or FileOpen return, so the asserts then compare the recorded list with the
 * steps expected. Both tests delete the settings folder's Global.xml at the end.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// Tools > Organizer between Global.xml (the settings folder's global file) and the open plan, and a global file
	/// opened with File > Open. The tests put the global file back as the install folder has it.
	/// </summary>
	public class OrganizerTests
	{
		[Fact]
		public void TheOrganizerCopiesRenamesAndDeletesATableBetweenGlobalXmlAndThePlan()
		{
			ArrayList steps = new ArrayList();
			Timer timer = Answer(delegate (Form form)
			{
				// The rename dialog opens on top of the Organizer while its steps are running, so
				// it is checked before the Organizer guard below.
				if (form is OrganizerRename)
				{
					((TextBox)Harness.Field(form, "textBoxNew")).Text = "Cost 2025";
					Harness.Later(form, delegate { Harness.Click(form, "buttonOK"); });
					return true;
				}
				// The Organizer stays open across many ticks, and the non-empty list stops later
				// ticks from starting the steps again.
				if (!(form is Organizer) || steps.Count > 0)
					return false;
				steps.Add("started");
				// The steps run one after another in this action; buttonTRename opens
				// OrganizerRename modally, which the timer answers with "Cost 2025".
				Harness.Later(form, delegate
				{
					((TabControl)Harness.Field(form, "tabControl")).SelectedIndex = 1;
					// The left list shows Global.xml and the right list the plan, so this copy
					// puts Global.xml's Cost table into the plan.
					Choose(form, "lbTItemsL", "Cost");
					Harness.Click(form, "buttonTCopy");
					steps.Add("plan: " + List(form, "lbTItemsR"));
					Choose(form, "lbTItemsR", "Cost");
					Harness.Click(form, "buttonTRename");
					steps.Add("plan: " + List(form, "lbTItemsR"));
					Choose(form, "lbTItemsR", "Cost 2025");
					// Copying the renamed table back from the plan writes it into Global.xml,
					// which GlobalHas reads from disk.
					Harness.Click(form, "buttonTCopy");
					steps.Add("global file: " + GlobalHas("Cost 2025"));
					Choose(form, "lbTItemsL", "Cost 2025");
					// The delete asks for confirmation in a message box; Answer records its text
					// and answers Yes, and that text is the single message checked below.
					Harness.Click(form, "buttonTDelete");
					steps.Add("global file: " + GlobalHas("Cost 2025") + ", " + List(form, "lbTItemsL").Contains("[Cost 2025]"));
					form.Close();
				});
				return true;
			});
			MainSolo main = Harness.StartMain();
			try
			{
				Harness.Call(main, "FileOpen", Harness.Example("Example.mpp"), "");
				Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuToolsOrganizer"));

				Assert.Equal(new object[] { "started", "plan: [Cost]", "plan: [Cost 2025]", "global file: True", "global file: False, False" }, steps.ToArray());
				// The plan keeps its own renamed copy.
				Assert.Contains(main.mFile.Tables.ToArray(), delegate (object t) { return ((Table)t).Name == "Cost 2025" && ((Table)t).ID >= 0; });
				Assert.Equal(new object[] { "Do you want to delete \"Cost 2025\"?" }, Harness.Messages.ToArray());
			}
			finally
			{
				timer.Dispose();
				main.Dispose();
				File.Delete(Path.Combine(MPPFile.SettingsPath, "Global.xml"));
			}
		}

		[Fact]
		public void OpeningAGlobalFileStartsTheOrganizerInUpgradeModeAndItsTablesGoToGlobalXml()
		{
			// A fresh, uniquely named temp folder keeps the test from clashing with other runs; it
			// is removed with its contents at the end.
			string folder = Path.Combine(Path.GetTempPath(), "hpv-organizer-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string global = Path.Combine(folder, "Global.mpt");
			ArrayList seen = new ArrayList();
			Timer timer = Answer(delegate (Form form)
			{
				if (!(form is Organizer) || seen.Count > 0)
					return false;
				// These values are read before any step runs: they are the dialog's starting state
				// in upgrade mode.
				seen.Add(((Button)Harness.Field(form, "buttonVCopy")).Text);
				seen.Add(((ComboBox)Harness.Field(form, "cbVFilesL")).Enabled);
				seen.Add(((Button)Harness.Field(form, "buttonVDelete")).Visible);
				Harness.Later(form, delegate
				{
					((TabControl)Harness.Field(form, "tabControl")).SelectedIndex = 1;
					seen.Add(((ComboBox)Harness.Field(form, "cbTFilesR")).Text);
					Choose(form, "lbTItemsL", "Old Costs");
					Harness.Click(form, "buttonTCopy");
					seen.Add(List(form, "lbTItemsR").Contains("[Old Costs]"));
					form.Close();
				});
				return true;
			});
			MainSolo main = Harness.StartMain();
			try
			{
				// The global file is the install folder's Global.xml with its Cost table renamed
				// "Old Costs", a name the settings folder's Global.xml does not have before the
				// copy.
				File.WriteAllText(global, File.ReadAllText(Path.Combine(Harness.App, "Global.xml"))
					.Replace("<Table Name=\"Cost\" Type=\"Task\"", "<Table Name=\"Old Costs\" Type=\"Task\""));
				Harness.Call(main, "FileOpen", global, "");

				Assert.Equal(new object[] { "Upgrade >>", false, false, "Global.Xml", true }, seen.ToArray());
				Assert.True(GlobalHas("Old Costs"));
				// The global file is no plan: nothing is open.
				Assert.Null(main.mFile);
				Assert.Empty(Harness.Messages);
			}
			finally
			{
				timer.Dispose();
				main.Dispose();
				File.Delete(Path.Combine(MPPFile.SettingsPath, "Global.xml"));
				Directory.Delete(folder, true);
			}
		}

		/// <summary>As Harness.Answer, but a message box is answered Yes (its text kept in Harness.Messages).</summary>
		static Timer Answer(Func<Form, bool> answer)
		{
			Harness.Messages.Clear();
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// Forms are visited from the last opened to the first, so a message box on top of
				// a dialog is answered before that dialog's callback runs.
				for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
				{
					Form form = Application.OpenForms[i];
					// && binds tighter than ||, so a form is skipped when it is hidden, or when it
					// is neither modal nor a message box.
					if (!form.Visible || !form.Modal && form.GetType() != Harness.MessageBoxForm)
						continue;
					if (form.GetType() == Harness.MessageBoxForm)
					{
						Harness.Messages.Add(Harness.Field(form, "msgbox_text"));
						form.DialogResult = DialogResult.Yes;
						// Only one form is handled per tick; any other waits for the next tick.
						return;
					}
					if (answer(form))
						return;
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>Selects the item of the list box as a click on it does.</summary>
		static void Choose(Form form, string list, string item)
		{
			ListBox box = (ListBox)Harness.Field(form, list);
			foreach (object o in box.Items)
				if (o.ToString() == item)
					box.SelectedItem = o;
			// Setting SelectedItem does not run the form's click handler, so the handler is called
			// directly. When several items match, the last one stays selected.
			Harness.Call(form, list + "_Click", box, EventArgs.Empty);
		}

		static string List(Form form, string list)
		{
			string s = "";
			// Each item is wrapped in brackets, so a Contains check for "[Cost 2025]" cannot match
			// an item that only starts with that text.
			foreach (object o in ((ListBox)Harness.Field(form, list)).Items)
				s += "[" + o + "]";
			return s;
		}

		static bool GlobalHas(string table)
		{
			// The closing quote is part of the search, so GlobalHas("Cost") does not match a table
			// named "Cost 2025".
			return File.ReadAllText(Path.Combine(MPPFile.SettingsPath, "Global.xml")).Contains("Name=\"" + table + "\"");
		}
	}
}
