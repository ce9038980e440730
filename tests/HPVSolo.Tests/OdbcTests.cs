using System;
using System.Collections;
using System.IO;
using System.Reflection;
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
        static readonly Type MessageBoxForm = typeof(MessageBox).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");

        ArrayList mMessages = new ArrayList();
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
            Assert.Empty(mMessages);
            MPPFile file = new MPPFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Examples", "Example.mpp"), 0, Global.lang);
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
            Assert.Single(mMessages);
            Assert.StartsWith("HPV Solo, 28000: ERROR [28000]", (string)mMessages[0]);
            Assert.Contains("Access denied for user 'hpv'", (string)mMessages[0]);
            Assert.Null(main.mFile);
        }

        /// <summary>The main window as Solo.Main builds it, then File > Open from Database.</summary>
        MainSolo OpenFromDatabase()
        {
            string app = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            Directory.SetCurrentDirectory(app);
            Global.mAppPath = app;
            MPPFile.AppPath = app;
            string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HPV Solo 2007 SP2");
            Directory.CreateDirectory(settings);
            File.Copy(Path.Combine(app, "Global.xml"), Path.Combine(settings, "Global.xml"), true);
            MPPFile.SettingsPath = settings;
            Global.mSettingsPath = settings;
            Global.Settings = new Velvario.HPV_Solo.Utils.Recent(settings, app);
            Lang lang = new Lang();
            lang.PathToLangFile = Global.LanguagePath;
            lang.LoadLangFile();
            Global.lang = lang;
            Timer timer = AnswerDialogs();
            try
            {
                new MainSolo();
                mMessages.Clear();
                typeof(MainSolo).GetMethod("menuFileOpenODBC_Activate", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Global.app, new object[] { null, EventArgs.Empty });
            }
            finally
            {
                timer.Dispose();
            }
            return Global.app;
        }

        /// <summary>Picks HPVSolo, logs on with mPassword, clicks the Last Update header once, then opens project 1.</summary>
        Timer AnswerDialogs()
        {
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                if (mBusy)
                    return;
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form form = Application.OpenForms[i];
                    if (!form.Visible)
                        continue;
                    if (form.GetType() == MessageBoxForm)
                    {
                        mMessages.Add(form.Text + ": " + MessageBoxForm.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                        form.Close();
                        return;
                    }
                    if (form is ODBCDataSource)
                    {
                        ListView sources = (ListView)Field(form, "lstUserDSN");
                        string seen = "sources:";
                        foreach (ListViewItem item in sources.Items)
                        {
                            seen += " " + item.Text + "=" + item.SubItems[1].Text;
                            item.Selected = item.Text == "HPVSolo";
                        }
                        mSeen.Add(seen);
                        Later(form, ((Button)Field(form, "cmdOK")).PerformClick);
                        return;
                    }
                    if (form is ODBC)
                    {
                        mSeen.Add("login: " + ((TextBox)Field(form, "txtDSN")).Text + " " + ((TextBox)Field(form, "txtUsername")).Text);
                        ((TextBox)Field(form, "txtPassword")).Text = mPassword;
                        Later(form, ((Button)Field(form, "cmdOpen")).PerformClick);
                        return;
                    }
                    if (form is ODBCChooseProject)
                    {
                        ListView projects = (ListView)Field(form, "lstProjects");
                        string seen = "projects: ";
                        foreach (ListViewItem item in projects.Items)
                            seen += item.SubItems[0].Text + " " + item.SubItems[1].Text + " " + item.SubItems[2].Text + "; ";
                        mSeen.Add(seen);
                        if (projects.Items.Count == 0)
                            Later(form, ((Button)Field(form, "cmdCancel")).PerformClick);
                        else if (!mSorted)
                        {
                            mSorted = true;
                            // A click on the header of the sort column sorts the other way.
                            Later(form, delegate { typeof(ListView).GetMethod("OnColumnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(projects, new object[] { new ColumnClickEventArgs(3) }); });
                        }
                        else
                        {
                            foreach (ListViewItem item in projects.Items)
                                item.Selected = item.Text == "1";
                            Later(form, ((Button)Field(form, "cmdOpen")).PerformClick);
                        }
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Acts once this tick is over (the action may open another modal dialog).</summary>
        void Later(Form form, MethodInvoker action)
        {
            mBusy = true;
            form.BeginInvoke((MethodInvoker)delegate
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

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }
    }
}
