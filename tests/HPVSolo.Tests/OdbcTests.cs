using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;
using Xunit;

namespace HPVSolo.Tests
{
    /// <summary>
    /// File > Open from Database against the database tools/setup-odbc.sh sets up (run before the tests): data
    /// source HPVSolo without credentials, user hpv, password hpv-odbc, the plans of tools/odbc/plans.sql (Example.mpp
    /// as project 1, last saved 3/10/2025; Sub.mpp as project 2, last saved 3/14/2025). Dialogs are answered by a
    /// timer while they are modal.
    /// </summary>
    public class OdbcTests
    {
        ArrayList mSeen = new ArrayList();
        string mPassword;
        bool mSorted;
        bool mBusy;

        [Fact]
        public void OpenFromDatabaseAsksForTheLoginListsTheProjectsByLastSavedAndOpensTheChosenOneAsItsMpxFile()
        {
            mPassword = "hpv-odbc";
            MainSolo main = OpenFromDatabase();

            Assert.Equal(new object[] { "sources: HPVSolo=MariaDB Unicode", "login: HPVSolo hpv",
                "projects: 2 IT checklist Eva Fox; 1 Office Move Anna Berg; ",
                "projects: 1 Office Move Anna Berg; 2 IT checklist Eva Fox; " }, mSeen.ToArray());
            Assert.Empty(Harness.Messages);
            MPPFile file = new MPPFile(Harness.Example("Example.mpp"), 0, Global.lang);
            file.Reprocess();
            Assert.True(main.mFile.FromDB);
            Assert.Equal("Office Move", main.mFile.mFileName);
            Assert.Equal(Plan(file), Plan(main.mFile));
        }

        [Fact]
        public void AWrongPasswordGivesTheDriversLoginMessageAndOpensNothing()
        {
            mPassword = "wrong";
            MainSolo main = OpenFromDatabase();

            Assert.Equal(new object[] { "sources: HPVSolo=MariaDB Unicode", "login: HPVSolo hpv", "projects: " }, mSeen.ToArray());
            // The message box "HPV Solo, 28000" of ODBCChooseProject shows the driver's message.
            Assert.Single(Harness.Messages);
            Assert.StartsWith("ERROR [28000]", (string)Harness.Messages[0]);
            Assert.Contains("Access denied for user 'hpv'", (string)Harness.Messages[0]);
            Assert.Null(main.mFile);
        }

        /// <summary>The main window as Solo.Main builds it, then File > Open from Database.</summary>
        MainSolo OpenFromDatabase()
        {
            AnswerDialogs();
            MainSolo main = Harness.StartMain();
            Harness.Messages.Clear();
            Harness.Call(main, "menuFileOpenODBC_Activate", null, EventArgs.Empty);
            return main;
        }

        /// <summary>Picks HPVSolo, logs on with mPassword, clicks the Last Update header once, then opens project 1.</summary>
        Timer AnswerDialogs()
        {
            return Harness.Answer(delegate (Form form)
            {
                if (mBusy)
                    return true;
                if (form is ODBCDataSource)
                {
                    ListView sources = (ListView)Harness.Field(form, "lstUserDSN");
                    string seen = "sources:";
                    foreach (ListViewItem item in sources.Items)
                    {
                        seen += " " + item.Text + "=" + item.SubItems[1].Text;
                        item.Selected = item.Text == "HPVSolo";
                    }
                    mSeen.Add(seen);
                    Later(form, delegate { Harness.Click(form, "cmdOK"); });
                    return true;
                }
                if (form is ODBC)
                {
                    mSeen.Add("login: " + ((TextBox)Harness.Field(form, "txtDSN")).Text + " " + ((TextBox)Harness.Field(form, "txtUsername")).Text);
                    ((TextBox)Harness.Field(form, "txtPassword")).Text = mPassword;
                    Later(form, delegate { Harness.Click(form, "cmdOpen"); });
                    return true;
                }
                if (form is ODBCChooseProject)
                {
                    ListView projects = (ListView)Harness.Field(form, "lstProjects");
                    string seen = "projects: ";
                    foreach (ListViewItem item in projects.Items)
                        seen += item.SubItems[0].Text + " " + item.SubItems[1].Text + " " + item.SubItems[2].Text + "; ";
                    mSeen.Add(seen);
                    if (projects.Items.Count == 0)
                        Later(form, delegate { Harness.Click(form, "cmdCancel"); });
                    else if (!mSorted)
                    {
                        mSorted = true;
                        // A click on the header of the sort column sorts the other way.
                        Later(form, delegate { Harness.Call(projects, "OnColumnClick", new ColumnClickEventArgs(3)); });
                    }
                    else
                    {
                        foreach (ListViewItem item in projects.Items)
                            item.Selected = item.Text == "1";
                        Later(form, delegate { Harness.Click(form, "cmdOpen"); });
                    }
                    return true;
                }
                return false;
            });
        }

        /// <summary>Acts once this tick is over (the action may open another modal dialog).</summary>
        void Later(Form form, MethodInvoker action)
        {
            mBusy = true;
            Harness.Later(form, delegate
            {
                mBusy = false;
                action();
            });
        }

        /// <summary>The tasks (dates, duration, work, links, assignments) and resources of a plan, as text.</summary>
        static string Plan(MPPFile file)
        {
            StringBuilder plan = new StringBuilder();
            foreach (Task t in file.AllTasks)
            {
                plan.Append(t.ID + " " + t.Name + " " + t.Start + " " + t.Finish + " " + t.Duration + " " + t.Work);
                foreach (MPPRelation link in t.Predecessors)
                    plan.Append(" <" + link.RelTask.ID + link.TypeString + link.Duration);
                foreach (ResourceAssignment a in t.ResourceAssignments)
                    plan.Append(" @" + (a.Resource == null ? "" : a.Resource.Name) + " " + a.Units + " " + a.Work);
                plan.Append('\n');
            }
            foreach (Resource r in file.AllResources)
                plan.Append(r.ID + " " + r.Name + " " + r.StandardRate + " " + r.Work + " " + r.Cost + "\n");
            return plan.ToString();
        }
    }
}
