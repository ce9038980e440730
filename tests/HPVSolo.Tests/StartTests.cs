/*
 * Both tests start the application the way it starts for a user. The first builds hpv without a
 * License.key: the timer presses OK on TrialExpired, enters a made-up key in Register and presses
 * Register, and cancels Register once the refusal message has been recorded. The second runs
 * MainSolo in its own message loop; the Shown handler reads the bars' visibility one tick later,
 * then closes the window and so ends Application.Run.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.License;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Xunit;

namespace HPVSolo.Tests
{
    public class StartTests
    {
        [Fact]
        public void WithoutALicenceTheStartShowsTheLicenceScreenWhereAMadeUpKeyIsRefused()
        {
            Harness.SetUpGlobal();
            string key = Path.Combine(Harness.App, "License.key");
            // With the licence file gone, the start falls through to the licence screens, and the
            // end of the test checks that the refused key wrote no file.
            File.Delete(key);
            ArrayList seen = new ArrayList();
            Timer timer = Harness.Answer(delegate (Form form)
            {
                // The seen list lets each dialog instance be answered only once, even though it
                // stays open across several ticks.
                if (form is TrialExpired && !seen.Contains(form))
                {
                    seen.Add(form);
                    Harness.Later(form, delegate { Harness.Click(form, "btnOK"); });
                    return true;
                }
                if (form is Register && !seen.Contains(form))
                {
                    seen.Add(form);
                    ((TextBox)Harness.Field(form, "txtLicense")).Text = "abcdefgh1234xyz";
                    Harness.Later(form, delegate { Harness.Click(form, "cmdRegister"); });
                    return true;
                }
                // Register stays open after the refused key; once the refusal message has been
                // recorded, Cancel ends the licence screens.
                if (form is Register && Harness.Messages.Count > 0)
                {
                    Harness.Later(form, delegate { Harness.Click(form, "cmdCancel"); });
                    return true;
                }
                return false;
            });
            // The constructor runs the whole start, modal dialogs included, and returns only after
            // Register is cancelled, so the timer can then be disposed.
            hpv start = new hpv();
            timer.Dispose();

            Assert.Equal(2, seen.Count);
            Assert.Equal(new object[] { Global.lang.ValueForKey("kRegister_Text1") + Environment.NewLine + Global.lang.ValueForKey("kRegister_Text2") },
                Harness.Messages.ToArray());
            // Solo.Main starts the main window only for a Trial or Complete licence.
            Assert.Equal(LicenseRW.LicenseTypes.NotValid, start.licenseType);
            Assert.False(File.Exists(key));
        }

        [Fact]
        public void BehindTheLicenceCheckTheMainWindowOpensWithItsBarsAndAnEmptyGanttChart()
        {
            Timer timer = Harness.Answer(null);
            MainSolo main = Harness.StartMain();
            ArrayList shown = new ArrayList();
            main.Shown += delegate
            {
                // The checks run one tick after Shown, once the window is on screen; main.Close
                // then makes Application.Run return.
                Harness.Later(main, delegate
                {
                    shown.Add(((Control)Harness.Field(main, "menuBar1")).Visible);
                    shown.Add(((TD.SandBar.ToolBar)Harness.Field(main, "toolBarStandard")).Visible);
                    shown.Add(((TD.SandBar.ToolBar)Harness.Field(main, "toolBarFormatting")).Visible);
                    shown.Add(((Control)Harness.Field(main, "listViewShortcuts")).Visible);
                    shown.Add(((Control)Harness.Field(main, "statusBar")).Visible);
                    shown.Add(main.activeView.Visible);
                    main.Close();
                });
            };
            Application.Run(main);
            timer.Dispose();

            Assert.Empty(Harness.Messages);
            Assert.Equal(new object[] { true, true, true, true, true, true }, shown.ToArray());
            Assert.Equal(14, ((TD.SandBar.MenuBar)Harness.Field(main, "menuBar1")).Items.Count);
            Assert.IsType<SGanttChart>(main.activeView);
            // The start plan (start<LANG>.dat) set the views up and was closed again: no plan is open.
            Assert.Null(main.mFile);
        }
    }
}
