using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
        /// <summary>
        /// Each row the OpenCentral dialog listed: prefix, second and third columns and checked-out
        /// user joined by spaces, so a row with no user ends in a space, as in "Example Published
        /// No ".
        /// </summary>
        ArrayList mListed = new ArrayList();
        /// <summary>
        /// How many times the logon dialog was answered; the first answer types a wrong password,
        /// every later one the right one.
        /// </summary>
        int mLogons;
        /// <summary>
        /// Set while a deferred button click is pending, so a dialog still open in that tick is
        /// reported handled and not filled in again.
        /// </summary>
        bool mBusy;

        [Fact]
        public void OpenFromProjectServerRefusesAWrongPasswordListsThePlansAndOpensTheChosenOne()
        {
            string plans = NewPlansFolder();
            int port = FreePort();
            // The server's only account is anna with password secret.
            CentralServer.Server server = new CentralServer.Server(port, plans, new string[] { "anna=secret" });
            server.Start();
            Timer timer = AnswerDialogs();
            MainSolo main = NewMain(port);
            try
            {
                Harness.Call(main, "menuFileOpenProject_Activate", main, EventArgs.Empty);

                // Two logons: the wrong password is refused with the login-failed message, then
                // the dialog is answered again with the right one.
                Assert.Equal(2, mLogons);
                Assert.Equal(new object[] { Harness.Text("kFRMCentralLogon2007_MsgLoginFailed") }, Harness.Messages.ToArray());
                Assert.Equal(new object[] { "Example Published No ", "Example Working No ", "Sub Working Yes anna" }, mListed.ToArray());
                // The expected plan is read straight from the served file, a copy of Second.mpp,
                // so equal task names show the chosen working version was the one opened.
                MPPFile file = new MPPFile(Path.Combine(plans, "Example.Working.mpp"), 0, Global.lang);
                file.Reprocess();
                Assert.Equal("Example.Working", main.mFile.mFileName);
                Assert.Equal(Names(file), Names(main.mFile));

                server.Stop();
                Harness.Messages.Clear();
                // With the server stopped, opening reports the connection error, and the unchanged
                // logon count shows no logon dialog was answered.
                Harness.Call(main, "menuFileOpenProject_Activate", main, EventArgs.Empty);
                Assert.Equal(new object[] { Harness.Text("kFRMCentralLogon_MsgErrConnection") }, Harness.Messages.ToArray());
                Assert.Equal(2, mLogons);
            }
            finally
            {
                timer.Dispose();
                // Stop runs here too so the server is stopped even when an assertion fails
                // earlier.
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
                // The first click, with the server up, reports the valid message; the second,
                // after Stop, the connection error.
                Harness.Call(options, "btnCbTest_Click", options, EventArgs.Empty);
                server.Stop();
                Harness.Call(options, "btnCbTest_Click", options, EventArgs.Empty);
                Assert.Equal(new object[] { Harness.Text("kTools_Options_Collaborate_MsgValid"),
                    Harness.Text("kTools_Options_Collaborate_MsgErrConnection") }, Harness.Messages.ToArray());
            }
            finally
            {
                options.Dispose();
                timer.Dispose();
                server.Stop();
            }
        }

        /// <summary>Logs on with a wrong password first, then the right one; opens "Example" Working from the list.</summary>
        Timer AnswerDialogs()
        {
            return Harness.Answer(delegate (Form form)
            {
                if (mBusy)
                    return true;
                if (form is CentralLogon2007)
                {
                    mLogons++;
                    ((TextBox)Harness.Field(form, "txtUserName")).Text = "anna";
                    ((TextBox)Harness.Field(form, "txtPassword")).Text = mLogons == 1 ? "wrong" : "secret";
                    Click(form, "btnOK");
                    return true;
                }
                if (form is OpenCentral)
                {
                    ListGrid grid = (ListGrid)Harness.Field(form, "listGrid");
                    foreach (ListCell item in grid.Items)
                    {
                        // Each row's Tag holds its project; making the Example.Working row active
                        // makes it the one Open loads.
                        MPPCentral.Project p = (MPPCentral.Project)item.Tag;
                        mListed.Add(p.Prefix + " " + ((ListCell)item.SubItems[1]).Text + " " + ((ListCell)item.SubItems[2]).Text + " " + p.CheckedoutUser);
                        if (p.Name == "Example.Working")
                            grid.ActiveCell = item;
                    }
                    Click(form, "btnOpen");
                    return true;
                }
                // Any other form is not answered by this handler.
                return false;
            });
        }

        /// <summary>Clicks once this tick is over (the click may open another modal dialog).</summary>
        void Click(Form form, string button)
        {
            mBusy = true;
            Harness.Later(form, delegate
            {
                // Cleared before the click, since the click may open the next modal dialog, which
                // must then be answered.
                mBusy = false;
                Harness.Click(form, button);
            });
        }

        /// <summary>The main window as Solo.Main builds it, with the stand-in server's URL set as the Options dialog sets it.</summary>
        static MainSolo NewMain(int port)
        {
            MainSolo main = Harness.StartMain();
            main.AppSettings.CollaborateMethodIndex = 0;
            main.AppSettings.CollaborateURL = "http://127.0.0.1:" + port + "/projectserver";
            main.AppSettings.CollaborateWindowsUser = false;
            // Messages shown while the main window starts are cleared, so each test sees only its
            // own.
            Harness.Messages.Clear();
            return main;
        }

        /// <summary>Example.mpp as the server's published plan and Second.mpp as its working version, Sub.mpp as a working
        /// plan checked out by anna.</summary>
        static string NewPlansFolder()
        {
            // A new folder per run, named by a new GUID, so tests never share plans.
            string plans = Path.Combine(Path.GetTempPath(), "central-" + Guid.NewGuid().ToString("N"));
            string examples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Examples");
            Directory.CreateDirectory(plans);
            File.Copy(Path.Combine(examples, "Example.mpp"), Path.Combine(plans, "Example.mpp"));
            File.Copy(Path.Combine(examples, "Second.mpp"), Path.Combine(plans, "Example.Working.mpp"));
            File.Copy(Path.Combine(examples, "Sub.mpp"), Path.Combine(plans, "Sub.Working.mpp"));
            // The .checkout file beside Sub.Working.mpp names its checked-out user, which the test
            // expects listed as "Yes anna".
            File.WriteAllText(Path.Combine(plans, "Sub.Working.mpp.checkout"), "anna");
            return plans;
        }

        static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port; the listener stops at once so the
            // server can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static string Names(MPPFile file)
        {
            // Names joined with ";" in AllTasks order, so two plans compare equal only with the
            // same task names in the same order.
            string names = "";
            foreach (Task t in file.AllTasks)
                names += t.Name + ";";
            return names;
        }
    }
}
