/*
 * Opens example plans that refer to other plans and drives the main window as a user would,
 * calling its non-public handlers through reflection. Each test first registers an answerer with
 * Harness.Answer that returns true for the dialogs it handles and schedules their button clicks
 * with Harness.Later. It then starts MainSolo, opens a plan through FileOpen, and checks grid
 * rows, diagram boxes, resources, dialog lists or the messages Harness captured. The answerers
 * note handled forms in mSeen, because a dialog that stays open is offered to them again. Folders
 * made by NewFolder are listed in mFolders and deleted by Dispose.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Velvario.HPV_Solo.Screens.Network_Diagram;
using Xunit;

namespace HPVSolo.Tests
{
    /// <summary>
    /// Plans linked to other plans (Examples/): Programme.mpp inserts Fitout.mpp and the protected Alarm.mpp
    /// (password "alarm"); Install.mpp holds tasks of Supplier.mpp; Signage.mpp shares the resources of Pool.mpp,
    /// Lighting.mpp those of the protected LockedPool.mpp (password "pool"); Protected.mpp has the password
    /// "solo"; Links.mpp has hyperlinks. Dialogs are answered by a timer while they are modal.
    /// </summary>
    public class LinkTests : IDisposable
    {
        /// <summary>
        /// Lets reflection find members whether public or not and whether instance or static, which
        /// is how FileOpen, GetRowStart and the event handlers are reached.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// Forms already answered; without it a dialog still shown on a later tick would get a
        /// second set of clicks.
        /// </summary>
        ArrayList mSeen = new ArrayList();
        /// <summary>
        /// Every distinct file dialog ChooseFile has handled; its count shows how many times the
        /// program asked for a file.
        /// </summary>
        ArrayList mDialogs = new ArrayList();
        /// <summary>
        /// True from the moment ChooseFile schedules a choice until that choice runs, so ticks in
        /// between schedule no second one.
        /// </summary>
        bool mChoosing;
        ArrayList mFolders = new ArrayList();

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so each test's
        /// temporary folders are removed, contents and all, when it ends.
        /// </summary>
        public void Dispose()
        {
            foreach (string folder in mFolders)
                Directory.Delete(folder, true);
        }

        [Fact]
        public void AnInsertedProjectLoadsUnderItsRowAndAProtectedOneAsksForItsPasswordWhenExpanded()
        {
            // Answers in order: null cancels the prompt Alarm's row raises during the open, and
            // "alarm" serves the prompt raised when that row is expanded.
            Queue passwords = new Queue(new string[] { null, "alarm" });
            Harness.Answer(delegate (Form form) { return Password(form, passwords); });
            MainSolo main = Harness.StartMain();
            TRow alarm;
            Open(main, Harness.Example("Programme.mpp"));

            // The row of Fit-out was expanded at the open: its plan's tasks are under it. Alarm's password was
            // asked once and refused (Cancel), so its row stays to be loaded.
            Assert.Equal(1, passwords.Count);
            Assert.Equal(new object[] { "Design shop", "Fit-out", "Walls and floor", "Lighting", "Shelves", "Alarm", "Opening" }, Names(main));
            alarm = Row(main, "Alarm");
            // The refused plan's row is kept and flagged so it can be loaded later on demand.
            Assert.True(alarm.MustLoadSubProject);

            // Selects the Alarm row by clicking 40 pixels into its column-2 cell, then expands it
            // with Ctrl+Shift+E, which loads the inserted plan and raises the second password
            // prompt.
            Click(Grid(main), alarm, 2, 40);
            PressCtrlShiftE(Grid(main));

            // Both queued answers are used: the expansion asked once more.
            Assert.Empty(passwords);
            Assert.Equal(new object[] { "Design shop", "Fit-out", "Walls and floor", "Lighting", "Shelves", "Alarm", "Fit sensors", "Test alarm", "Opening" }, Names(main));
            // The loaded tasks hang under the Alarm row's task and keep the dates of their own
            // plan; the inserted plan's resource joins the main file's resource list.
            Task sensors = (Task)Row(main, "Fit sensors").Tag;
            Assert.Equal(new DateTime(2025, 4, 14, 8, 0, 0), sensors.Start.Date);
            Assert.Equal(alarm.Tag, sensors.ParentTask);
            Assert.Contains("Max Noll", ResourceNames(main.mFile));
        }

        [Fact]
        public void AnInsertedProjectNotWhereThePlanSaysIsChosenWithBrowseOrFoundInASubfolder()
        {
            // Only Programme.mpp sits in the folder, with Fitout.mpp in its parts subfolder, so
            // the paths stored in the plan find neither inserted plan; Alarm.mpp is not copied at
            // all.
            string folder = NewFolder();
            File.Copy(Harness.Example("Programme.mpp"), Path.Combine(folder, "Programme.mpp"));
            string moved = Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "parts")).FullName, "Fitout.mpp");
            File.Copy(Harness.Example("Fitout.mpp"), moved);
            ArrayList browsed = new ArrayList();
            // File dialogs are handled first, picking the moved copy. In OpenSubproject an empty
            // txtSP means no file has been picked yet, so Browse is clicked once (browsed stops
            // later ticks from clicking again); once the browse has filled it, the form is marked
            // seen and Open is clicked.
            Harness.Answer(delegate (Form form)
            {
                if (ChooseFile(form, moved))
                    return true;
                if (!(form is OpenSubproject) || mSeen.Contains(form))
                    return false;
                OpenSubproject open = (OpenSubproject)form;
                if (open.txtSP.Text == "")
                {
                    if (!browsed.Contains(form))
                        Harness.Later(form, delegate { Harness.Click(form, "cmdBrowse"); });
                    browsed.Add(form);
                }
                else
                {
                    mSeen.Add(form);
                    Harness.Later(form, delegate { Harness.Click(form, "cmdOpen"); });
                }
                return true;
            });
            MainSolo main = Harness.StartMain();
            Open(main, Path.Combine(folder, "Programme.mpp"));
            // Neither inserted plan is beside Programme.mpp (Alarm.mpp nowhere): both rows stay to be loaded.
            Assert.Equal(new object[] { "Design shop", "Fit-out", "Alarm", "Opening" }, Names(main));
            Assert.True(Row(main, "Fit-out").MustLoadSubProject);

            // Expanding the Fit-out row raises OpenSubproject and, through Browse, the one file
            // dialog counted in mDialogs.
            Click(Grid(main), Row(main, "Fit-out"), 2, 40);
            PressCtrlShiftE(Grid(main));
            Assert.Single(mDialogs);
            Assert.Equal(new object[] { "Design shop", "Fit-out", "Walls and floor", "Lighting", "Shelves", "Alarm", "Opening" }, Names(main));
            // The task now refers to the copy in parts/, the file chosen in the dialog.
            Assert.Equal(moved, ((Task)Row(main, "Fit-out").Tag).SubprojectFile);

            // With Search Subfolders the open finds it in parts/ and expands its row.
            main.SearchSubfolders = true;
            // This second open finds Fitout.mpp without any dialog, so mDialogs still holds one.
            Open(main, Path.Combine(folder, "Programme.mpp"));
            Assert.Equal(new object[] { "Design shop", "Fit-out", "Walls and floor", "Lighting", "Shelves", "Alarm", "Opening" }, Names(main));
            Assert.Single(mDialogs);
        }

        [Fact]
        public void TheNetworkDiagramLoadsAnInsertedProjectWhenThePlusOfItsBoxIsClicked()
        {
            // null cancels Alarm's prompt during the open; "alarm" answers the one raised by
            // clicking the box's plus.
            Queue passwords = new Queue(new string[] { null, "alarm" });
            Harness.Answer(delegate (Form form) { return Password(form, passwords); });
            MainSolo main = Harness.StartMain();
            main.Show();
            Open(main, Harness.Example("Programme.mpp"));
            main.SwitchToView("Network Diagram");
            // The active view is now the diagram; Alarm's inserted tasks have no box shown yet.
            SNetworkDiagram network = (SNetworkDiagram)main.activeView;
            Assert.DoesNotContain("Fit sensors", Boxes(network));

            NetworkDiagram diagram = (NetworkDiagram)Harness.Field(network, "networkDiagram");
            NetworkDiagram.NetworkTask alarm = null;
            foreach (NetworkDiagram.NetworkTask box in diagram.Tasks)
                if (box.MppTask.Name == "Alarm")
                    alarm = box;
            // The box's top-left pixel in the panel at the current zoom, with the diagram's Offset
            // taken away.
            Point at = alarm.PositionPixels(new Point(-diagram.Offset.X, -diagram.Offset.Y), diagram.Zoom);
            // The plus lies a tenth of the box width plus 4 pixels right of that corner and 8
            // pixels above it: a 200-pixel-wide box at (100, 50) puts it at (124, 42).
            Point plus = new Point(at.X + alarm.SizePixels(diagram.Zoom).Width / 10 + 4, at.Y - 12 + 4);
            // The diagram reads where the mouse pointer is.
            Cursor.Position = network.PointToScreen(plus);
            // Waits until the moved pointer reads back at the plus in panel coordinates; the
            // handler is then called directly with a left button down at the same point.
            Assert.True(Harness.Wait(delegate { return network.PointToClient(Control.MousePosition) == plus; }, 5));
            Call(network, "panelNetwork_MouseDown", Harness.Field(network, "panelNetwork"), new MouseEventArgs(MouseButtons.Left, 1, plus.X, plus.Y, 0));

            Assert.Empty(passwords);
            // The view is read again, so the checks use whatever view is active after the load.
            network = (SNetworkDiagram)main.activeView;
            Assert.Contains("Fit sensors", Boxes(network));
            Assert.Contains("Test alarm", Boxes(network));
        }

        [Fact]
        public void LinksBetweenProjectsShowsTheOtherPlansChangesByItselfAndAcceptTakesThem()
        {
            // Every shown ExternalLinks dialog adds its predecessor lines and then its successor
            // lines, so the first dialog fills entries 0 and 1 and the second starts at entry 2.
            ArrayList lists = new ArrayList();
            int dialogs = 0;
            Harness.Answer(delegate (Form form)
            {
                if (!(form is ExternalLinks) || mSeen.Contains(form))
                    return false;
                mSeen.Add(form);
                dialogs++;
                ListView predecessors = (ListView)Harness.Field(form, "listViewPredecessors");
                lists.Add(Lines(predecessors));
                lists.Add(Lines((ListView)Harness.Field(form, "listViewSuccessors")));
                // In the first dialog, row 1 of the predecessors, the linked task under Install
                // shelves, is selected and accepted alone; the second dialog takes Accept All.
                // Both are then closed.
                Harness.Later(form, delegate
                {
                    if (dialogs == 1)
                    {
                        predecessors.Items[1].Focused = true;
                        predecessors.Items[1].Selected = true;
                        Harness.Click(form, "btnAccept");
                    }
                    else
                        Harness.Click(form, "btnAcceptAll");
                    Harness.Click(form, "btnClose");
                });
                return true;
            });
            MainSolo main = Harness.StartMain();
            Open(main, Harness.Example("Install.mpp"));
            // The dialog comes up by itself during the open of Install.mpp; the test waits until
            // it has been answered and has closed.
            Assert.True(Harness.Wait(delegate { return dialogs == 1 && !OpenForm(typeof(ExternalLinks)); }, 10));

            // Supplier.mpp delivers two working days later than Install.mpp last saw it, and names task 3 otherwise.
            Assert.Equal(new object[] { "2|Install shelves||||", "|Deliver shelves|FS|" + D(3, 28, 17) + "|0%|Start: " + D(3, 31, 8),
                "|||||Finish: " + D(4, 1, 17) }, lists[0]);
            // Row 0 of a list holds the local task's ID and name, and the rows under it hold the
            // linked tasks. The successor's change is a new name, and the first dialog left it
            // unaccepted.
            Assert.Equal(new object[] { "3|Stock shelves||||", "|Invoice|FS|" + D(4, 7, 8) + "|0%|Name: Send invoice" }, lists[1]);
            // The accepted predecessor change has moved the delivery's finish to the supplier's
            // finish.
            Task delivery = (Task)Row(main, "Deliver shelves").Tag;
            Assert.Equal(new DateTime(2025, 4, 1, 17, 0, 0), delivery.Finish.Date);
            // The successor's rename is still pending, so the plan still shows differences.
            Assert.True(main.mFile.HasVisibleDifferences());

            // Opening the dialog from the Tools menu shows the accepted predecessor with no change
            // left; Accept All then takes the rename, which clears the differences and renames the
            // task.
            Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuToolsExternalLinks"));
            Assert.Equal(new object[] { "2|Install shelves||||", "|Deliver shelves|FS|" + D(4, 1, 17) + "|0%|None" }, lists[2]);
            Assert.False(main.mFile.HasVisibleDifferences());
            Assert.NotNull(Row(main, "Send invoice"));
        }

        [Fact]
        public void ALinkToAPlanThatMovedIsNotFoundUntilBrowsePointsItToTheFile()
        {
            // Only Install.mpp is in the folder and Supplier.mpp sits in a subfolder, so the
            // link's stored path, beside Install.mpp, finds nothing.
            string folder = NewFolder();
            File.Copy(Harness.Example("Install.mpp"), Path.Combine(folder, "Install.mpp"));
            string moved = Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "supplier")).FullName, "Supplier.mpp");
            File.Copy(Harness.Example("Supplier.mpp"), moved);
            ArrayList lists = new ArrayList();
            // The answerer records four entries: the first predecessor lines, the path label with
            // row 1 chosen, the lines rebuilt after Browse has picked the moved file through
            // ChooseFile, and whether Browse is enabled then.
            Harness.Answer(delegate (Form form)
            {
                if (ChooseFile(form, moved))
                    return true;
                if (!(form is ExternalLinks) || mSeen.Contains(form))
                    return false;
                mSeen.Add(form);
                ListView predecessors = (ListView)Harness.Field(form, "listViewPredecessors");
                lists.Add(Lines(predecessors));
                Harness.Later(form, delegate
                {
                    predecessors.Items[1].Focused = true;
                    predecessors.Items[1].Selected = true;
                    lists.Add(((Label)Harness.Field(form, "lblPathValue")).Text);
                    Harness.Click(form, "btnBrowse");
                    lists.Add(Lines(predecessors));
                    lists.Add(((Button)Harness.Field(form, "btnBrowse")).Enabled);
                    Harness.Click(form, "btnClose");
                });
                return true;
            });
            MainSolo main = Harness.StartMain();
            Open(main, Path.Combine(folder, "Install.mpp"));
            Assert.True(Harness.Wait(delegate { return lists.Count == 4 && !OpenForm(typeof(ExternalLinks)); }, 10));
            Assert.Equal(new object[] { "2|Install shelves||||", "|Deliver shelves|FS|" + D(3, 28, 17) + "|0%|Project not found: Supplier.mpp" }, lists[0]);
            // The label shows where the plan expects the supplier's plan: beside Install.mpp.
            Assert.Equal(Path.Combine(folder, "Supplier.mpp"), lists[1]);
            // Once the file is found, the lines show the supplier's changes, one line per changed
            // field, the second with its first five columns empty.
            Assert.Equal(new object[] { "2|Install shelves||||", "|Deliver shelves|FS|" + D(3, 28, 17) + "|0%|Start: " + D(3, 31, 8),
                "|||||Finish: " + D(4, 1, 17) }, lists[2]);
            // The rebuilt lists have no row chosen: Browse is off until one is.
            Assert.False((bool)lists[3]);
            // The chosen file also becomes the external plan path of the successor task Invoice.
            Assert.Equal(moved, ((Task)Row(main, "Invoice").Tag).ExternalProjectPath);
        }

        [Fact]
        public void AResourcePoolIsLoadedAfterTheOpenWhenTheUserAgreesAndAProtectedOneAsksForItsPassword()
        {
            // "wrong" is refused with a message and the prompt comes back for "pool";
            // Signage.mpp's pool asks for no password.
            Queue passwords = new Queue(new string[] { "wrong", "pool" });
            int asked = 0;
            // The pool question is answered Yes once per dialog; every other form goes to the
            // password answerer.
            Harness.Answer(delegate (Form form)
            {
                if (form is OpenResourcePool && !mSeen.Contains(form))
                {
                    mSeen.Add(form);
                    asked++;
                    Harness.Later(form, delegate { Harness.Click(form, "buttonYes"); });
                    return true;
                }
                return Password(form, passwords);
            });
            MainSolo main = Harness.StartMain();
            Open(main, Harness.Example("Signage.mpp"));
            Assert.Equal(1, asked);
            // The pool's resources, with the plan's Lena Moss added; Anna Berg's task is the pool's Anna Berg's.
            Assert.Equal(new object[] { "Anna Berg", "Ian Jones", "Kim Lee", "Lena Moss" }, ResourceNames(main.mFile));
            Resource anna = (Resource)main.mFile.AllResources[0];
            // The plan's first resource is the very object the pool holds, and its assignment is
            // to this plan's task.
            Assert.Same(main.mFile.ResourcePool.RPFile.AllResources[0], anna);
            Assert.Equal("Design sign", ((ResourceAssignment)anna.ResourceAssignments[0]).Task.Name);

            // Opening Lighting.mpp asks about its pool again; the wrong password gives the one
            // captured message before the right one loads the pool.
            Open(main, Harness.Example("Lighting.mpp"));
            Assert.Equal(2, asked);
            Assert.Empty(passwords);
            Assert.Equal(new object[] { Global.app.m_PasswordIncorrect + Environment.NewLine + Environment.NewLine + "MainSolo - FileOpen" },
                Harness.Messages.ToArray());
            Assert.Equal(new object[] { "Anna Berg", "Ian Jones" }, ResourceNames(main.mFile));
            Assert.Equal(new DateTime(2025, 4, 9, 17, 0, 0), ((ResourceAssignment)((Resource)main.mFile.AllResources[1]).ResourceAssignments[0]).Finish.Date);
        }

        [Fact]
        public void APlanKeepsItsOwnResourcesWhenThePoolIsRefusedOrCannotBeRead()
        {
            string folder = NewFolder();
            File.Copy(Harness.Example("Signage.mpp"), Path.Combine(folder, "Signage.mpp"));
            // The delayed click reads this when it runs, so setting it to Yes below changes how
            // the next pool question is answered.
            DialogResult answer = DialogResult.No;
            Harness.Answer(delegate (Form form)
            {
                if (!(form is OpenResourcePool) || mSeen.Contains(form))
                    return false;
                mSeen.Add(form);
                Harness.Later(form, delegate { Harness.Click(form, answer == DialogResult.Yes ? "buttonYes" : "buttonNo"); });
                return true;
            });
            MainSolo main = Harness.StartMain();
            // With No, the plan keeps its own resources and no pool file is attached.
            Open(main, Harness.Example("Signage.mpp"));
            Assert.Equal(new object[] { "Anna Berg", "Lena Moss" }, ResourceNames(main.mFile));
            Assert.Null(main.mFile.ResourcePool.RPFile);

            // Pool.mpp is not beside this copy.
            answer = DialogResult.Yes;
            Open(main, Path.Combine(folder, "Signage.mpp"));
            // The error text comes from the language file with $RESPOOL$ replaced by the pool's
            // file name, and the plan's own resources stay.
            Assert.Equal(new object[] { Global.lang.ValueForKey("kFRMMainSolo_ResourcePoolError").Replace("$RESPOOL$", "Pool.mpp") },
                Harness.Messages.ToArray());
            Assert.Equal(new object[] { "Anna Berg", "Lena Moss" }, ResourceNames(main.mFile));
        }

        [Fact]
        public void AProtectedPlanAsksForItsPasswordAgainAfterAWrongOneAndCancelKeepsTheOpenPlan()
        {
            // "wrong" is refused and asked again, then null cancels; the second open gets "solo".
            Queue passwords = new Queue(new string[] { "wrong", null, "solo" });
            Harness.Answer(delegate (Form form) { return Password(form, passwords); });
            MainSolo main = Harness.StartMain();
            Open(main, Harness.Example("Links.mpp"));
            // Kept to show that the cancelled open leaves this same file object in place.
            MPPFile before = main.mFile;

            // A wrong password is told and asked again; Cancel then leaves Links.mpp open.
            Open(main, Harness.Example("Protected.mpp"));
            Assert.Same(before, main.mFile);
            Assert.Equal(new object[] { "Order shelves", "Order lights", "Read fitting guide", "Install scanner" }, Names(main));
            // One message comes for the wrong password and none for the Cancel.
            Assert.Equal(new object[] { Global.lang.ValueForKeyNewLine("kException_IncorectPass") }, Harness.Messages.ToArray());

            Open(main, Harness.Example("Protected.mpp"));
            Assert.Empty(passwords);
            Assert.Equal("IT checklist (protected)", main.mFile.ProjectHeader.ProjectTab);
            Assert.Equal(new object[] { "Back up servers", "Move servers", "Test systems" }, Names(main));
        }

        [Fact]
        public void AHyperlinkInACellIsHandedToTheSystemAndCopiedAndACellShowingAnotherAddressWarns()
        {
            string folder = NewFolder();
            string link = FollowingPlan(folder);
            // The returned timer is disposed in finally, so this answerer stops with the test.
            Timer timer = Harness.Answer(delegate (Form form)
            {
                if (!(form is ColumnDefinition) || mSeen.Contains(form))
                    return false;
                mSeen.Add(form);
                // The column dialog's field list is set to the Hyperlink field before OK is
                // clicked.
                ComboBox fields = (ComboBox)Harness.Field(form, "comboBoxFieldName");
                foreach (ColumnTitle title in fields.Items)
                    if (title.ID == (int)EColumnTask.tHyperlink)
                        fields.SelectedItem = title;
                Harness.Later(form, delegate { Harness.Click(form, "buttonOK"); });
                return true;
            });
            MainSolo main = Harness.StartMain();
            Table table = null;
            try
            {
                Open(main, Path.Combine(folder, "Links.mpp"));
                GridControl grid = Grid(main);
                TRow shelves = Row(main, "Order shelves");
                // The hyperlink's picture in the Indicators column.
                TCell indicators = (TCell)shelves.Cells[1];
                // Scans right from x 0 along y 5 until the point is over the hyperlink picture;
                // the same x is reused later for Install scanner's cell in that column.
                int x = 0;
                while (!indicators.OverHyperlink(new Point(x, 5)))
                    x++;
                Click(grid, shelves, 1, x + 2);
                // Following the link hands the script to the system; the script appends its own
                // path to followed.txt, so the file's text equals the link.
                Assert.True(Harness.Wait(delegate { return File.Exists(Path.Combine(folder, "followed.txt")); }, 10));
                Assert.Equal(link, File.ReadAllText(Path.Combine(folder, "followed.txt")).Trim());

                // Calls the grid's hyperlink Copy handler directly; the copy is checked on the
                // clipboard.
                Call(grid, "menuCellsHyperlinkCopy_Click", null, EventArgs.Empty);
                Assert.Equal(link, Clipboard.GetText());

                // Insert > Column: the Hyperlink field before Name. Order lights' hyperlink text is an address
                // other than the one it opens.
                table = (Table)Harness.Field(grid, "mTable");
                // Selecting the Name cell puts the inserted column before Name, at index 2, where
                // Order lights' text is then read.
                Click(grid, shelves, 2, 40);
                Call(main, "menuInsertColumn_Click", null, EventArgs.Empty);
                Assert.Equal("http://www.example.com/lights", ((TCell)Row(main, "Order lights").Cells[2]).Text);
                // Clicking the text 10 pixels in follows the link, which warns because the shown
                // text is an address other than the one opened.
                Click(grid, Row(main, "Order lights"), 2, 10);
                // A link to a program warns too, though its text is its address.
                Click(grid, Row(main, "Install scanner"), 1, x + 2);
                string warning = Global.lang.ValueForKey("kHyperlink_WarningMsg");
                // The two warnings, each with $URL$ replaced by the address that would be opened.
                Assert.Equal(new object[] { warning.Replace("$URL$", "http://www.example.com/lights"), warning.Replace("$URL$", "drivers/setup.exe") },
                    Harness.Messages.ToArray());
                // Neither warned link added a line: followed.txt still holds only the first
                // click's.
                Assert.Single(File.ReadAllLines(Path.Combine(folder, "followed.txt")));
            }
            finally
            {
                timer.Dispose();
                // The table is the global file's: the other tests see it.
                if (table != null && table.Columns.Count > 8)
                    table.Columns.RemoveAt(2);
            }
        }

        [Fact]
        public void AHyperlinkOfANetworkBoxOpensIsCopiedAndAddedToTheFavorites()
        {
            string folder = NewFolder();
            string link = FollowingPlan(folder);
            string favorite = Path.Combine(folder, "Shelves.url");
            // Every file dialog, here the one Add to Favorites shows, gets Shelves.url in the test
            // folder.
            Harness.Answer(delegate (Form form)
            {
                return ChooseFile(form, favorite);
            });
            MainSolo main = Harness.StartMain();
            main.Show();
            Open(main, Path.Combine(folder, "Links.mpp"));
            main.SwitchToView("Network Diagram");
            SNetworkDiagram network = (SNetworkDiagram)main.activeView;
            NetworkDiagram diagram = (NetworkDiagram)Harness.Field(network, "networkDiagram");
            NetworkDiagram.NetworkTask shelves = null;
            foreach (NetworkDiagram.NetworkTask box in diagram.Tasks)
                if (box.MppTask.Name == "Order shelves")
                    shelves = box;
            // A point 10 pixels right of and below the box's top-left corner, inside the box.
            Point at = shelves.PositionPixels(new Point(-diagram.Offset.X, -diagram.Offset.Y), diagram.Zoom);
            at.Offset(10, 10);
            Cursor.Position = network.PointToScreen(at);
            Assert.True(Harness.Wait(delegate { return network.PointToClient(Control.MousePosition) == at; }, 5));
            // A right button down there opens the box's context menu, whose hyperlink item is
            // shown because the task has a link.
            Call(network, "panelNetwork_MouseDown", Harness.Field(network, "panelNetwork"), new MouseEventArgs(MouseButtons.Right, 1, at.X, at.Y, 0));
            Assert.True(((MenuItem)Harness.Field(network, "menuContextHyperlink")).Visible);

            Call(network, "menuContextHyperlinkOpen_Click", null, EventArgs.Empty);
            Assert.True(Harness.Wait(delegate { return File.Exists(Path.Combine(folder, "followed.txt")); }, 10));
            Assert.Equal(link, File.ReadAllText(Path.Combine(folder, "followed.txt")).Trim());
            Call(network, "menuContextHyperlinkCopy_Click", null, EventArgs.Empty);
            Assert.Equal(link, Clipboard.GetText());
            // The favorite is written as an internet shortcut file holding the link.
            Call(network, "menuContextHyperlinkAddFav_Click", null, EventArgs.Empty);
            Assert.Equal(new string[] { "[InternetShortcut]", "URL=" + link }, File.ReadAllLines(favorite));
        }

        /// <summary>Links.mpp in the folder, Order shelves' hyperlink pointing to a script there that notes it ran
        /// (in followed.txt): what the program hands to the system runs without a browser. Returns the link.</summary>
        static string FollowingPlan(string folder)
        {
            // The script appends $0, the path it was started by, to followed.txt, and since the
            // link is the script's path that line equals the link; chmod makes it runnable so the
            // system can start it directly.
            string script = Path.Combine(folder, "follow.sh");
            File.WriteAllText(script, "#!/bin/sh\necho \"$0\" >> \"" + Path.Combine(folder, "followed.txt") + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            // Links.mpp is copied as text with Order shelves' address swapped for the script path.
            File.WriteAllText(Path.Combine(folder, "Links.mpp"),
                File.ReadAllText(Harness.Example("Links.mpp")).Replace("http://www.example.com/shelves", script));
            return script;
        }

        /// <summary>Chooses the file in a shown Open or Save dialog; again a tick later while it stays open (a dialog
        /// not ready yet keeps its own file name).</summary>
        bool ChooseFile(Form form, string path)
        {
            // A form without a file dialog is left to the other answers.
            FileDialog dialog = Harness.FileDialogOf(form);
            if (dialog == null)
                return false;
            if (!mDialogs.Contains(form))
                mDialogs.Add(form);
            // Only one choice is pending at a time; while it waits, later ticks just report the
            // dialog as handled.
            if (!mChoosing)
            {
                mChoosing = true;
                Harness.Later(form, delegate
                {
                    mChoosing = false;
                    // A dialog already closed by then is left alone; one still open gets the path,
                    // and if it stays open the next tick schedules another try.
                    if (form.Visible)
                        Harness.ChooseFile(dialog, path);
                });
            }
            return true;
        }

        /// <summary>Answers the next Password dialog from the queue: a password, or Cancel for null.</summary>
        bool Password(Form form, Queue answers)
        {
            if (!(form is Password) || mSeen.Contains(form))
                return false;
            mSeen.Add(form);
            // Dequeue throws InvalidOperationException when more prompts come than answers were
            // queued.
            string answer = (string)answers.Dequeue();
            if (answer != null)
                ((TextBox)Harness.Field(form, "txtPassword")).Text = answer;
            // A null answer leaves the box empty and clicks Cancel instead of OK.
            Harness.Later(form, delegate { Harness.Click(form, answer != null ? "cmdOk" : "cmdCancel"); });
            return true;
        }

        static void Open(MainSolo main, string path)
        {
            // Picks the FileOpen overload taking two strings and passes an empty string as the
            // second.
            typeof(MainSolo).GetMethod("FileOpen", All, null, new Type[] { typeof(string), typeof(string) }, null).Invoke(main, new object[] { path, "" });
        }

        static object Call(object o, string name, params object[] args)
        {
            // Looks the method up by name alone, so the name must not be overloaded on that type,
            // or GetMethod throws AmbiguousMatchException.
            return o.GetType().GetMethod(name, All).Invoke(o, args);
        }

        static bool OpenForm(Type type)
        {
            // Exact type match: forms of derived types are not counted.
            foreach (Form form in Application.OpenForms)
                if (form.GetType() == type)
                    return true;
            return false;
        }

        static GridControl Grid(MainSolo main)
        {
            // The cast throws InvalidCastException while another view, such as the Network
            // Diagram, is active.
            return ((SGanttChart)main.activeView).gridControl;
        }

        static TRow Row(MainSolo main, string name)
        {
            // Returns the first row whose task has that name; rows tagged with anything but a Task
            // are skipped, and null comes back when none matches.
            foreach (TRow row in Grid(main).TRows)
                if (row.Tag is Task && ((Task)row.Tag).Name == name)
                    return row;
            return null;
        }

        static object[] Names(MainSolo main)
        {
            ArrayList names = new ArrayList();
            foreach (TRow row in Grid(main).TRows)
                if (row.Tag is Task)
                    names.Add(((Task)row.Tag).Name);
            return names.ToArray();
        }

        static System.Collections.Generic.List<string> Boxes(SNetworkDiagram network)
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            // Only boxes marked Visible count, so tasks whose boxes are hidden are left out.
            foreach (NetworkDiagram.NetworkTask box in ((NetworkDiagram)Harness.Field(network, "networkDiagram")).Tasks)
                if (box.Visible)
                    names.Add(box.MppTask.Name);
            return names;
        }

        static object[] ResourceNames(MPPFile file)
        {
            ArrayList names = new ArrayList();
            // Resources flagged IsNull are left out of the names.
            foreach (Resource r in file.AllResources)
                if (!r.IsNull)
                    names.Add(r.Name);
            return names.ToArray();
        }

        static object[] Lines(ListView list)
        {
            // Each item becomes its subitem texts joined by "|": an item with ID 2, the name
            // Install shelves and four empty subitems gives "2|Install shelves||||".
            ArrayList lines = new ArrayList();
            foreach (ListViewItem item in list.Items)
            {
                ArrayList texts = new ArrayList();
                foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
                    texts.Add(sub.Text);
                lines.Add(string.Join("|", (string[])texts.ToArray(typeof(string))));
            }
            return lines.ToArray();
        }

        /// <summary>Ctrl, then Shift are held down (the grid notes them), then E is pressed.</summary>
        static void PressCtrlShiftE(GridControl grid)
        {
            // The modifier key-downs come first so the grid has recorded Ctrl and Shift when
            // ProcessDialogKey receives E; the closing key-up with no key ends the press.
            Call(grid, "OnKeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
            Call(grid, "OnKeyDown", new KeyEventArgs(Keys.ShiftKey | Keys.Shift | Keys.Control));
            Call(grid, "ProcessDialogKey", Keys.E | Keys.Shift | Keys.Control);
            Call(grid, "OnKeyUp", new KeyEventArgs(Keys.None));
        }

        /// <summary>A date of 2025 as the program writes it ("g").</summary>
        static string D(int month, int day, int hour)
        {
            // "g" formats in the current culture, so the expected text depends on the culture the
            // tests run in.
            return new DateTime(2025, month, day, hour, 0, 0).ToString("g");
        }

        string NewFolder()
        {
            // A GUID in "N" form, 32 hex digits, keeps the folders of separate tests apart.
            string folder = Path.Combine(Path.GetTempPath(), "links-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            mFolders.Add(folder);
            return folder;
        }

        /// <summary>A left click x pixels into the row's cell of the column.</summary>
        static void Click(GridControl grid, TRow row, int column, int x)
        {
            // The cell's left edge is the sum of the widths of the columns before it: with widths
            // 30 and 50, column 2 starts at 80 and x 40 clicks at 120. The click lands 3 pixels
            // below the row's top from GetRowStart, and a down followed by an up makes one full
            // click.
            int left = 0;
            for (int i = 0; i < column; i++)
                left += grid.TColumns[i].Width;
            int top = (int)Call(grid, "GetRowStart", grid.TRows.IndexOf(row));
            Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, left + x, top + 3, 0));
            Call(grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, left + x, top + 3, 0));
        }
    }
}
