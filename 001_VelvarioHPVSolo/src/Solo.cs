/*
 * Starts the application: reads command-line switches and a project file or path into MainSolo,
 * works out the program folder from the raw command line, prepares the per-user settings folder,
 * then, depending on the license type reported by the hpv form, creates MainSolo and runs its
 * message loop. Setup and run are in separate try blocks, so a setup failure is reported through
 * ErrorHandler and the run block still executes. Exceptions on the UI thread go to a message box
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.License;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Utils;
using Velvario.HPV_Solo.Controls;

namespace Velvario.HPV_Solo
{
    public class Solo
    {
        [STAThread]
        
        static void Main(string[] args)
        {
            Application.ThreadException +=
                new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

            try
            {
                // Later arguments overwrite earlier ones: "/p" sets option 1 and "/dp" option 2
                // (exact, case-sensitive matches), an argument ending in .mpp or .mpt becomes the
                // file, and any other argument not starting with "/" becomes the path.
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i] == "/p")
                    {
                        MainSolo.cmdOption = 1;
                    }
                    if (args[i] == "/dp")
                    {
                        MainSolo.cmdOption = 2;
                    }

                    if (args[i].ToLower().EndsWith(".mpp") || args[i].ToLower().EndsWith(".mpt"))
                    {
                        MainSolo.cmdFile = args[i];
                    }
                    if (!args[i].ToLower().StartsWith("/") && !args[i].ToLower().EndsWith(".mpp") && !args[i].ToLower().EndsWith(".mpt"))
                    {
                        MainSolo.cmdPath = args[i];
                    }
                }

                string commandLine = Environment.CommandLine;
                // Cuts the command line just before the executable name, dropping the separator in
                // front of it: for "\"C:\App\HPVSolo2007SP2.exe\" x.mpp" this gives "\"C:\App",
                // and the quote removal below leaves "C:\App". If the name is absent, IndexOf
                // gives -1, Substring throws and the catch below reports it.
                string projectFilePath = commandLine.Substring(0, commandLine.ToLower().IndexOf("hpvsolo2007sp2.") - 1);
                projectFilePath = projectFilePath.Replace("\"", "");
                projectFilePath = projectFilePath.Replace("'", "");
                projectFilePath = projectFilePath.Trim();
                Global.mAppPath = projectFilePath;
                MPPFile.AppPath = projectFilePath;
                // SetGlobal reads MPPFile.AppPath, so it must follow the assignment above, and it
                // sets MPPFile.SettingsPath, which the next line copies.
                SetGlobal();
                Global.mSettingsPath = MPPFile.SettingsPath;
                ErrorHandler.appPath = projectFilePath;
                ErrorHandler.version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                
            }
            catch (Exception ex)
            {
                ErrorHandler.ShowError("Solo", "Main", ex);
            }
  
            try
            { 
                hpv hpv = new hpv();
				if (hpv.licenseType == LicenseRW.LicenseTypes.Trial)
                {
                    hpv.ShowDialog();
                    // Trial licenses always show the hpv form modally first; MainSolo is created
                    // only when the form ends with a new or open action.
                    if (hpv.HPVAction == (int)Globals.HPVActions.hpv_NEW ||
                        hpv.HPVAction == (int)Globals.HPVActions.hpv_OPEN)
                    {
                        // With a command-line option MainSolo is constructed without starting a
                        // message loop; with none, Global.app is run as the main form.
                        if (MainSolo.cmdOption > 0)
                        {
                            new MainSolo();
                        }
                        else
                        {
                            new MainSolo();
                            Application.Run(Global.app);
                        }
                    }
                }
                else if (hpv.licenseType == LicenseRW.LicenseTypes.Complete)
                {
                    // Complete licenses show the hpv form non-modally only when no command-line
                    // option is given, pump pending messages so it paints, and hand it to MainSolo
                    // as StartForm; with an option the form is never shown and its HPVAction is
                    // read as is.
                    if (MainSolo.cmdOption == 0)
                    {
                        hpv.Show();
                        Application.DoEvents();
                        MainSolo.StartForm = hpv;
                    }
                    if (hpv.HPVAction == (int)Globals.HPVActions.hpv_NEW ||
                        hpv.HPVAction == (int)Globals.HPVActions.hpv_OPEN)
                    {
                        if (MainSolo.cmdOption > 0)
                        {
                            new MainSolo();
                        }
                        else
                        {
                            new MainSolo();
                            Application.Run(Global.app);
                        }
                    }
                }
				// Any other license type creates no MainSolo, so the form is disposed and Main
				// returns.
				if (hpv != null)
				{
					hpv.Dispose();
				}
            }
            catch (Exception ex)
            {
                ErrorHandler.ShowError("Solo", "Run", ex);
            }
        }

        // Handle the UI exceptions by showing a dialog box.
        private static void Application_ThreadException(object sender,
            System.Threading.ThreadExceptionEventArgs e)
        {
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            MessageBox.Show(e.Exception.Message + "\n\nStack trace:\n"
               + e.Exception.StackTrace, "HPV Solo 2007 SP2 [" + version + "]",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

		/// <summary>
		/// Ensures an "HPV Solo 2007 SP2" folder under the user's application data and makes it the
		/// settings path. Global.xml is copied there from the program folder, overwriting, when the
		/// settings copy is missing or the program folder's copy was written later.
		/// </summary>
		private static void SetGlobal()
		{
            DirectoryInfo appData = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            string appDataPath = appData.FullName + "\\HPV Solo 2007 SP2";
            if (!Directory.Exists(appDataPath))
            {
                Directory.CreateDirectory(appDataPath);
            }
            MPPFile.SettingsPath = appDataPath;
            string badPath;
            string goodPath = MPPFile.SettingsPath + "\\Global.xml";
            badPath = MPPFile.AppPath + "\\Global.xml";
            FileInfo goodInfo = new FileInfo(goodPath);
            FileInfo badInfo = new FileInfo(badPath);
            if (!goodInfo.Exists || badInfo.LastWriteTime > goodInfo.LastWriteTime)
            {
                badInfo.CopyTo(goodPath, true);
            }            
		}
    }
}
