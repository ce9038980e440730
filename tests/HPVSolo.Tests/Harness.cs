using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Utils;
using Xunit.Sdk;

[assembly: HPVSolo.Tests.Isolated]

namespace HPVSolo.Tests
{
    /// <summary>
    /// Starts the program behind the licence check as Solo.Main and hpv do (the tests' folder is the install folder:
    /// it holds the program, its data files and the example plans), answers the dialogs it opens while they are
    /// modal, and reaches the program's private members.
    /// </summary>
    public static class Harness
    {
        public static readonly Type MessageBoxForm = typeof(MessageBox).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>The texts of the message boxes the watcher closed.</summary>
        public static ArrayList Messages = new ArrayList();

        /// <summary>The timers Answer started, stopped after each test.</summary>
        internal static ArrayList Timers = new ArrayList();

        public static string App
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static string Example(string name)
        {
            return Path.Combine(Path.Combine(App, "Examples"), name);
        }

        /// <summary>What Solo.Main sets up before the licence check (SetGlobal is its own) and what hpv's
        /// constructor loads: settings and language.</summary>
        public static void SetUpGlobal()
        {
            Directory.SetCurrentDirectory(App);
            Global.mAppPath = App;
            MPPFile.AppPath = App;
            typeof(Solo).GetMethod("SetGlobal", All).Invoke(null, null);
            Global.mSettingsPath = MPPFile.SettingsPath;
            ErrorHandler.appPath = App;
            Global.Settings = new Recent(Global.GetSettingsPath(), Global.GetAppPath());
            Lang lang = new Lang();
            lang.PathToLangFile = Global.LanguagePath;
            lang.LoadLangFile();
            Global.lang = lang;
        }

        /// <summary>The main window as Solo.Main builds it behind the licence check (no plan on the command line).</summary>
        public static MainSolo StartMain()
        {
            SetUpGlobal();
            MainSolo.cmdFile = null;
            MainSolo.cmdOption = 0;
            new MainSolo();
            return Global.app;
        }

        /// <summary>Every 100 ms: closes a message box (keeping its text in Messages), else offers each other shown
        /// dialog to answer, topmost first. The answer may open another modal dialog: use Later for clicks.</summary>
        public static Timer Answer(Func<Form, bool> answer)
        {
            Messages.Clear();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form form = Application.OpenForms[i];
                    if (!form.Visible || !form.Modal && form.GetType() != MessageBoxForm)
                        continue;
                    if (form.GetType() == MessageBoxForm)
                    {
                        Messages.Add(Field(form, "msgbox_text"));
                        form.Close();
                        return;
                    }
                    if (answer != null && answer(form))
                        return;
                }
            };
            timer.Start();
            Timers.Add(timer);
            return timer;
        }

        /// <summary>Runs the action once this timer tick is over (it may show a modal dialog).</summary>
        public static void Later(Control control, MethodInvoker action)
        {
            control.BeginInvoke(action);
        }

        /// <summary>Pumps messages until the condition holds or the seconds pass.</summary>
        public static bool Wait(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null)
                    return f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(All))
                    if (m.Name == name && m.GetParameters().Length == args.Length)
                        return m.Invoke(o, args);
            throw new MissingMethodException(o.GetType().Name, name);
        }

        public static void Click(Form form, string button)
        {
            ((Button)Field(form, button)).PerformClick();
        }

        public static string Text(string key)
        {
            return Global.lang.HPVDictionary[key].ToString();
        }

        /// <summary>Clicks a TD.SandBar menu or toolbar item through the Windows Forms item that shows it.</summary>
        public static void Click(TD.SandBar.ToolbarItemBase item)
        {
            ((ToolStripItem)Field(item, "mItem")).PerformClick();
        }

        /// <summary>The Open or Save dialog that a shown dialog form of Mono belongs to, or null.</summary>
        public static FileDialog FileDialogOf(Form form)
        {
            FieldInfo owner = form.GetType().GetField("owner", All);
            return owner == null ? null : owner.GetValue(form) as FileDialog;
        }

        /// <summary>Types the file name into a shown Open or Save dialog and presses its Open/Save button.</summary>
        public static void ChooseFile(FileDialog dialog, string path)
        {
            // First to the file's folder, as the dialog's folder box does: Mono's dialog opens in the folder it last
            // showed or on the desktop, and refuses every name while that folder does not exist.
            Call(Field(dialog, "mwfFileView"), "ChangeDirectory", null, Path.GetDirectoryName(path), Call(dialog, "get_CustomFilter"));
            ((ComboBox)Field(dialog, "fileNameComboBox")).Text = path;
            ((Button)Field(dialog, "openSaveButton")).PerformClick();
        }

        /// <summary>MainSolo's FileOpen(path, password) with no password, as File > Open calls it.</summary>
        public static void FileOpen(MainSolo main, string path)
        {
            typeof(MainSolo).GetMethod("FileOpen", All, null, new Type[] { typeof(string), typeof(string) }, null).Invoke(main, new object[] { path, null });
        }
    }

    /// <summary>
    /// Every test starts as a new run of the program on this machine does and leaves nothing behind, whatever it did
    /// and whether it passed: after it, the windows it left open are closed, the answering timers stopped, the files
    /// of the settings folder (Settings.ini, Global.xml, toolbar.ini) put back as they were before it, the program's
    /// statics as at its start, the current folder and the mouse where they were.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class IsolatedAttribute : BeforeAfterTestAttribute
    {
        static Hashtable sFiles;
        static string sDirectory;
        static System.Drawing.Point sCursor;

        static string SettingsFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HPV Solo 2007 SP2"); }
        }

        public override void Before(MethodInfo test)
        {
            sDirectory = Directory.GetCurrentDirectory();
            sCursor = Cursor.Position;
            sFiles = new Hashtable();
            if (Directory.Exists(SettingsFolder))
                foreach (string file in Directory.GetFiles(SettingsFolder))
                    sFiles[file] = File.ReadAllBytes(file);
        }

        public override void After(MethodInfo test)
        {
            foreach (Timer timer in Harness.Timers)
                timer.Dispose();
            Harness.Timers.Clear();
            Harness.Messages.Clear();
            ArrayList forms = new ArrayList();
            foreach (Form form in Application.OpenForms)
                forms.Add(form);
            if (Global.app != null)
                forms.Add(Global.app);
            for (int i = forms.Count - 1; i >= 0; i--)
            {
                // A main window's screens outside its controls too (a lower view taken out by Window > Split).
                MainSolo main = forms[i] as MainSolo;
                if (main != null)
                    foreach (Hashtable views in new Hashtable[] { main.AllViews, main.AllLowerViews })
                        if (views != null)
                            foreach (Control view in new ArrayList(views.Values))
                                view.Dispose();
                ((Form)forms[i]).Dispose();
            }
            Global.app = null;
            MainSolo.cmdFile = null;
            MainSolo.cmdOption = 0;
            MainSolo.cmdPath = string.Empty;
            MainSolo.StartForm = null;
            typeof(Velvario.HPV_Solo.Utils.Toolbar.ToolBarCustomizationManager).GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            MPPFile.Global = null;
            MPPFile.Global98 = null;
            MPPFile.LoadGlobal = true;
            if (Directory.Exists(SettingsFolder))
                foreach (string file in Directory.GetFiles(SettingsFolder))
                    if (!sFiles.ContainsKey(file))
                        File.Delete(file);
            foreach (DictionaryEntry file in sFiles)
                File.WriteAllBytes((string)file.Key, (byte[])file.Value);
            Directory.SetCurrentDirectory(sDirectory);
            Cursor.Position = sCursor;
        }
    }
}
