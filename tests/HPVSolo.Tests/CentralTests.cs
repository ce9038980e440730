using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Controls;
using Velvario.HPV_Solo.Forms;
using Xunit;

namespace HPVSolo.Tests
{
    /// <summary>
    /// File > Open from Project Server and the Options dialog's test button, against the stand-in project server
    /// (stubs/CentralServer) started here on a free port. Dialogs are answered by a timer while they are modal.
    /// </summary>
    public class CentralTests
    {
        static readonly Type MessageBoxForm = typeof(MessageBox).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");

        ArrayList mMessages = new ArrayList();
        ArrayList mListed = new ArrayList();
        int mLogons;
        bool mBusy;

        [Fact]
        public void OpenFromProjectServerRefusesAWrongPasswordListsThePlansAndOpensTheChosenOne()
        {
            string plans = NewPlansFolder();
            int port = FreePort();
            CentralServer.Server server = new CentralServer.Server(port, plans, new string[] { "anna=secret" });
            server.Start();
            Timer timer = AnswerDialogs();
            MainSolo main = NewMain(port);
            try
            {
                Call(main, "menuFileOpenProject_Activate", main, EventArgs.Empty);

                Assert.Equal(2, mLogons);
                Assert.Equal(new object[] { Text("kFRMCentralLogon2007_MsgLoginFailed") }, mMessages.ToArray());
                Assert.Equal(new object[] { "Example Published No ", "Sub Working Yes anna" }, mListed.ToArray());
                MPPFile file = new MPPFile(Path.Combine(plans, "Example.mpp"), 0, Global.lang);
                file.Reprocess();
                Assert.Equal("Example", main.mFile.mFileName);
                Assert.Equal(Names(file), Names(main.mFile));

                server.Stop();
                mMessages.Clear();
                Call(main, "menuFileOpenProject_Activate", main, EventArgs.Empty);
                Assert.Equal(new object[] { Text("kFRMCentralLogon_MsgErrConnection") }, mMessages.ToArray());
                Assert.Equal(2, mLogons);
            }
            finally
            {
                timer.Dispose();
                server.Stop();
            }
        }

        [Fact]
        public void OptionsTestButtonReportsWhetherTheServerAnswers()
        {
            int port = FreePort();
            CentralServer.Server server = new CentralServer.Server(port, NewPlansFolder(), new string[0]);
            server.Start();
            Timer timer = AnswerDialogs();
            MainSolo main = NewMain(port);
            ToolsOptions options = new ToolsOptions(main.mFile, main.AppSettings, ToolsOptions.Tab.COLLABORATE);
            try
            {
                Call(options, "btnCbTest_Click", options, EventArgs.Empty);
                server.Stop();
                Call(options, "btnCbTest_Click", options, EventArgs.Empty);
                Assert.Equal(new object[] { Text("kTools_Options_Collaborate_MsgValid"),
                    Text("kTools_Options_Collaborate_MsgErrConnection") }, mMessages.ToArray());
            }
            finally
            {
                options.Dispose();
                timer.Dispose();
                server.Stop();
            }
        }

        /// <summary>Logs on with a wrong password first, then the right one; opens "Example" from the list.</summary>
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
                    if (form.GetType() == MessageBoxForm && form.Visible)
                    {
                        mMessages.Add(MessageBoxForm.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                        form.Close();
                        return;
                    }
                    if (form is CentralLogon2007 && form.Visible)
                    {
                        mLogons++;
                        ((TextBox)Field(form, "txtUserName")).Text = "anna";
                        ((TextBox)Field(form, "txtPassword")).Text = mLogons == 1 ? "wrong" : "secret";
                        Click(form, "btnOK");
                        return;
                    }
                    if (form is OpenCentral && form.Visible)
                    {
                        ListGrid grid = (ListGrid)Field(form, "listGrid");
                        foreach (ListCell item in grid.Items)
                        {
                            MPPCentral.Project p = (MPPCentral.Project)item.Tag;
                            mListed.Add(p.Prefix + " " + ((ListCell)item.SubItems[1]).Text + " " + ((ListCell)item.SubItems[2]).Text + " " + p.CheckedoutUser);
                            if (p.Prefix == "Example")
                                grid.ActiveCell = item;
                        }
                        Click(form, "btnOpen");
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Clicks once this tick is over (the click may open another modal dialog).</summary>
        void Click(Form form, string button)
        {
            mBusy = true;
            form.BeginInvoke((MethodInvoker)delegate
            {
                mBusy = false;
                ((Button)Field(form, button)).PerformClick();
            });
        }

        /// <summary>The main window as Solo.Main builds it, with the stand-in server's URL set as the Options dialog sets it.</summary>
        MainSolo NewMain(int port)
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
            Global.Settings.CollaborateMethodIndex = 0;
            Global.Settings.CollaborateURL = "http://127.0.0.1:" + port + "/projectserver";
            Global.Settings.CollaborateWindowsUser = false;
            new MainSolo();
            mMessages.Clear();
            return Global.app;
        }

        /// <summary>Example.mpp as the server's published plan, Sub.mpp as a working plan checked out by anna.</summary>
        static string NewPlansFolder()
        {
            string plans = Path.Combine(Path.GetTempPath(), "central-" + Guid.NewGuid().ToString("N"));
            string examples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Examples");
            Directory.CreateDirectory(plans);
            File.Copy(Path.Combine(examples, "Example.mpp"), Path.Combine(plans, "Example.mpp"));
            File.Copy(Path.Combine(examples, "Sub.mpp"), Path.Combine(plans, "Sub.Working.mpp"));
            File.WriteAllText(Path.Combine(plans, "Sub.Working.mpp.checkout"), "anna");
            return plans;
        }

        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static string Names(MPPFile file)
        {
            string names = "";
            foreach (Task t in file.AllTasks)
                names += t.Name + ";";
            return names;
        }

        static string Text(string key)
        {
            return Global.lang.HPVDictionary[key].ToString();
        }

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }
    }
}
