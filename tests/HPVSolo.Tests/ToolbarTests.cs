/*
 * The tests drive the main window through Harness. Each one registers a dialog answerer with
 * Harness.Answer, starts MainSolo, and clicks menu items that it looks up by field name. It then
 * checks bar visibility, files in the settings folder and the texts collected in Harness.Messages.
 * An answerer returns true when it handles a form, and it usually queues a button click with
 * Harness.Later so the modal dialog is read first and closed afterwards. Tests that change the
 * toolbar manager's static instance, Settings.ini or toolbar.ini put them back or delete them in
 * finally blocks.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.License;
using Velvario.HPV_Solo.Utils;
using Velvario.HPV_Solo.Utils.Toolbar;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// View > Toolbars, the toolbar layout kept in toolbar.ini, Tools > Select Language and the Help menu.
	/// </summary>
	public class ToolbarTests
	{
		[Fact]
		public void TheViewMenuHidesAndShowsTheToolbarsTheCaptionTheStatusBarAndTheViewBar()
		{
			Harness.Answer(null);
			MainSolo main = Harness.StartMain();
			main.Show();
			// The two arrays are paired by index: the View item at position i toggles the bar at
			// position i, and Shown depends on that pairing.
			string[] items = { "menuViewToolbarsStandard", "menuViewToolbarsFormatting", "menuViewToolbarsCaption", "menuViewToolbarsStatus", "menuViewViewBar" };
			string[] bars = { "toolBarStandard", "toolBarFormatting", "panelCaption", "statusBar", "listViewShortcuts" };
			// One click on each item hides all five from their shown start. The second pass below
			// must show them all again, so toggling has to round-trip.
			foreach (string item in items)
				Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, item));
			Assert.Equal(new object[] { false, false, false, false, false }, Shown(main, bars, items));
			foreach (string item in items)
				Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, item));
			Assert.Equal(new object[] { true, true, true, true, true }, Shown(main, bars, items));
		}

		[Fact]
		public void TheToolbarLayoutIsSavedInToolbarIniOnExitAndRestoredOnTheNextStart()
		{
			// The timer Answer returns is kept so that the finally block can dispose it.
			Timer timer = Harness.Answer(null);
			// mInstance is static and non-public, so it is reached by reflection. Clearing it
			// before each StartMain makes the new window build a fresh manager that reads
			// toolbar.ini.
			FieldInfo instance = typeof(ToolBarCustomizationManager).GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic);
			string ini = null;
			MainSolo main = null;
			try
			{
				// One manager per run of the program: each start of these tests gets its own.
				instance.SetValue(null, null);
				main = Harness.StartMain();
				main.Show();
				ini = Path.Combine(Global.mSettingsPath, "toolbar.ini");
				TD.SandBar.ToolBar standard = (TD.SandBar.ToolBar)Harness.Field(main, "toolBarStandard");
				// Add or Remove Buttons on the Standard bar's options drop-down: its second button off.
				ToolStrip strip = (ToolStrip)standard.Controls[0];
				// The options drop-down is the last item on the Standard bar's strip.
				ToolStripDropDownButton options = (ToolStripDropDownButton)strip.Items[strip.Items.Count - 1];
				options.ShowDropDown();
				// The first entry is Add or Remove Buttons. Its first submenu lists the Standard
				// bar's buttons, and entry 1 there matches standard.Items[1].
				ToolStripMenuItem addRemove = (ToolStripMenuItem)options.DropDownItems[0];
				addRemove.ShowDropDown();
				((ToolStripMenuItem)addRemove.DropDownItems[0]).DropDownItems[1].PerformClick();
				options.HideDropDown();
				Assert.False(standard.Items[1].Visible);
				// Hiding the Formatting bar adds a second piece of layout that must survive the
				// restart.
				Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuViewToolbarsFormatting"));
				// Closing the window is what writes toolbar.ini.
				main.Close();
				Assert.True(File.Exists(ini));

				instance.SetValue(null, null);
				main = Harness.StartMain();
				main.Show();
				Assert.False(((TD.SandBar.ToolBar)Harness.Field(main, "toolBarStandard")).Items[1].Visible);
				// Items[2] must stay visible, so only the button that was turned off is restored
				// hidden.
				Assert.True(((TD.SandBar.ToolBar)Harness.Field(main, "toolBarStandard")).Items[2].Visible);
				Assert.False(((TD.SandBar.ToolBar)Harness.Field(main, "toolBarFormatting")).Visible);
				Assert.False(((TD.SandBar.MenuButtonItem)Harness.Field(main, "menuViewToolbarsFormatting")).Checked);
				// Restoring the layout must raise no message box.
				Assert.Empty(Harness.Messages);
			}
			finally
			{
				timer.Dispose();
				if (main != null)
					main.Close();
				// Clearing the singleton and deleting toolbar.ini again keeps this layout out of
				// other tests.
				instance.SetValue(null, null);
				if (ini != null)
					File.Delete(ini);
			}
		}

		[Fact]
		public void SelectLanguageOnTheToolsMenuListsTheLanguageFilesAndSavesTheChoice()
		{
			ArrayList listed = new ArrayList();
			Timer timer = Harness.Answer(delegate (Form form)
			{
				// Only the first SelectLang dialog is read; once listed has entries, any later one
				// is left unanswered.
				if (!(form is SelectLang) || listed.Count > 0)
					return false;
				listed.AddRange(((ListBox)Harness.Field(form, "listBoxLanguages")).Items);
				// The click is queued so that it runs after this answer returns, which accepts the
				// language selected in the list.
				Harness.Later(form, delegate { Harness.Click(form, "buttonOK"); });
				return true;
			});
			MainSolo main = OpenTests.Start("Example.mpp");
			string settings = Path.Combine(Global.GetSettingsPath(), "Settings.ini");
			// Choosing a language rewrites Settings.ini, so its text is kept here and written back
			// in finally.
			string saved = File.ReadAllText(settings);
			try
			{
				string[] bar = ViewTests.SoloBar.Texts(main);
				TD.SandBar.MenuItemBase tools = (TD.SandBar.MenuItemBase)Harness.Field(main, "menuTools");
				TD.SandBar.ToolbarItemBase item = null;
				foreach (TD.SandBar.ToolbarItemBase i in tools.Items)
					if (i.Text == "Select &Language...")
						item = i;
				// Switching to Task Sheet first lets the caption check below confirm that choosing
				// a language keeps the current view.
				new ViewTests.SoloBar(main).Click("Task Sheet");
				Harness.Click(item);

				// With a plan open the view bar still shows the plan's views, and each switches to its view.
				Assert.Equal(bar, ViewTests.SoloBar.Texts(main));
				Assert.Equal("Task Sheet", ((Label)Harness.Field(main, "labelCaption")).Text);
				Assert.Contains("Task Sheet", bar);
				for (int i = 0; i < bar.Length - 1; i++)
				{
					// Every entry but the last must make activeView the view of the same name.
					new ViewTests.SoloBar(main).Click(bar[i]);
					Assert.Equal(bar[i], main.activeView.View.Name);
				}

				// The dialog listed exactly one language file, En.
				Assert.Equal(new object[] { "En" }, listed.ToArray());
				XmlDocument doc = new XmlDocument();
				doc.Load(settings);
				XmlElement language = (XmlElement)doc.SelectSingleNode("//SETTINGS/Language");
				Assert.Equal("En", language.GetAttribute("Value"));
				Assert.Equal(Path.Combine(Path.Combine(Harness.App, "Languages"), "En.xml"), language.GetAttribute("Path"));
				Assert.Equal(language.GetAttribute("Path"), Global.LanguagePath);
				// Find's and Sort's field lists hold the fields of the language chosen, each once.
				Assert.Equal(Array.FindAll(Global.Column_Titles.TASK_COLUMNS_KEYS, delegate (string k) { return k != null; }).Length, Global.TaskFields.Count);
				// The next start keeps the language saved, also one that the Windows language would not pick.
				string mine = Path.Combine(Global.GetSettingsPath(), "Mine.xml");
				File.Copy(Global.LanguagePath, mine, true);
				main.SaveLanguage("Mine", mine);
				// Constructing Recent stands in for the next start: afterwards Global must hold
				// the language saved by SaveLanguage, not one picked from the Windows language.
				new Recent(Global.GetSettingsPath(), Global.GetAppPath());
				Assert.Equal("Mine", Global.Language);
				Assert.Equal(mine, Global.LanguagePath);
			}
			finally
			{
				timer.Dispose();
				main.Dispose();
				// Restores the Settings.ini text read before the test.
				File.WriteAllText(settings, saved);
			}
		}

		[Fact]
		public void HelpRegisterRefusesAMadeUpKeyWithTheProgramsMessageAndMakesNoKey()
		{
			ArrayList seen = new ArrayList();
			// The Register dialog is answered twice. The first time, a made-up key is typed and
			// Register is clicked. Later, once a message has been recorded, Cancel is clicked.
			// Returning false while no message exists leaves the dialog alone.
			Harness.Answer(delegate (Form form)
			{
				if (!(form is Register))
					return false;
				if (!seen.Contains(form))
				{
					seen.Add(form);
					((TextBox)Harness.Field(form, "txtLicense")).Text = "abcdefgh1234xyz";
					Harness.Later(form, delegate { Harness.Click(form, "cmdRegister"); });
					return true;
				}
				if (Harness.Messages.Count == 0)
					return false;
				Harness.Later(form, delegate { Harness.Click(form, "cmdCancel"); });
				return true;
			});
			MainSolo main = Harness.StartMain();
			string key = Path.Combine(Harness.App, "License.key");
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuHelpRegister"));

			// Exactly one Register dialog was seen, so Cancel closed it and nothing reopened it.
			Assert.Single(seen);
			// The refusal is one message made of two texts joined by a newline.
			Assert.Equal(new object[] { Harness.Text("kRegister_Text1") + Environment.NewLine + Harness.Text("kRegister_Text2") }, Harness.Messages.ToArray());
			Assert.Equal("The registration key is not valid.", Harness.Text("kRegister_Text1"));
			// A refused key must leave no License.key behind, and the license check must still
			// report NotValid.
			Assert.False(File.Exists(key));
			Assert.Equal(LicenseRW.LicenseTypes.NotValid, LicenseRW.GetLicenses());
		}

		[Fact]
		public void HelpAboutShowsTheProductAndItsBuild()
		{
			Hashtable seen = new Hashtable();
			Harness.Answer(delegate (Form form)
			{
				// Only the first About dialog is read; its title and labels are saved before OK is
				// clicked.
				if (!(form is About) || seen.Count > 0)
					return false;
				seen["title"] = form.Text;
				seen["product"] = ((Label)Harness.Field(form, "lblProduct")).Text;
				seen["build"] = ((Label)Harness.Field(form, "lblBuild")).Text;
				Harness.Later(form, delegate { Harness.Click(form, "btnOK"); });
				return true;
			});
			MainSolo main = Harness.StartMain();
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuHelpAbout"));

			Assert.Equal("About HPV Solo", seen["title"]);
			Assert.Equal(main.ApplicationName, seen["product"]);
			// The build label is the kLicense_Build text with $VERSION$ replaced by the version of
			// the assembly that holds MainSolo.
			Assert.Equal(Harness.Text("kLicense_Build").Replace("$VERSION$", typeof(MainSolo).Assembly.GetName().Version.ToString()), seen["build"]);
		}

		[Fact]
		public void HelpWithoutAHelpFileShowsTheProgramsMessage()
		{
			Harness.Answer(null);
			MainSolo main = Harness.StartMain();
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuHelpHelp"));

			// Assert.Single fails unless exactly one message was recorded.
			string message = (string)Assert.Single(Harness.Messages);
			Assert.EndsWith("MainSolo - Help file HPV_Solo_2007_SP2_En.chm not available", message);
			// The help file's name must also appear in the message's first line, ahead of the
			// first newline.
			Assert.Contains("HPV_Solo_2007_SP2_En.chm", message.Substring(0, message.IndexOf(Environment.NewLine)));
		}

		/// <summary>Whether each bar is shown and its View menu item checked (both must agree).</summary>
		static object[] Shown(MainSolo main, string[] bars, string[] items)
		{
			object[] shown = new object[bars.Length];
			for (int i = 0; i < bars.Length; i++)
			{
				object bar = Harness.Field(main, bars[i]);
				// A SandBar ToolBar is read through its own type, and every other bar through
				// Control.
				bool visible = bar is TD.SandBar.ToolBar ? ((TD.SandBar.ToolBar)bar).Visible : ((Control)bar).Visible;
				bool check = ((TD.SandBar.MenuButtonItem)Harness.Field(main, items[i])).Checked;
				// When bar and check agree, the entry is the bool itself and compares equal to
				// true or false. When they disagree, a string such as "bar True, check False"
				// makes Assert.Equal fail and shows both values.
				shown[i] = visible == check ? (object)visible : "bar " + visible + ", check " + check;
			}
			return shown;
		}
	}
}
