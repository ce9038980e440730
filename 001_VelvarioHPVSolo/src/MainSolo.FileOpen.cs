/*
 * Loads project files into the main form and shows them in its upper and lower view panes.
 * SwitchToView puts a named view either into the active pane (full-page layouts) or into both
 * panes of a split window (combined layouts). Each FileOpen overload installs a new MPPFile as the
 * shared mFile, disposing the previous file and reports, and builds print settings and views. It
 * then prepares the default view's item list from the file's saved filter, visible items and
 * grouping, shows it, and raises progress milestones from 80 to 100. FileOpenDummy runs a
 * language-specific start file through the same steps, then tears everything down, leaving an
 * empty Gantt chart, disabled menus and freshly loaded global data.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using Velvario.Print;
using Velvario.HPV7.Mpp;
using System.Data;
using Mpp = Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo
{
    public partial class MainSolo : System.Windows.Forms.Form
    {
        #region private Methods

        #region View Methods

        #region SWITCH

        /// <summary>
        /// Shows the named view. A full-page layout replaces the view in whichever pane is active,
        /// while a combined layout fills both panes from its ViewTop and ViewBottom names.
        /// mFile.ActiveViewData is updated only on the full-page paths.
        /// </summary>
        public void SwitchToView(string mViewName)
        {
            // When CheckView rejects the name, only the shortcut list is rebuilt and the current
            // views stay as they are.
            if (!CheckView(mViewName))
            {
                InitListViewShortcuts();
                return;
            }

            // The lookup happens only after CheckView has accepted the name.
            ViewData pView = mFile.Views[mViewName];
            if (pView.Layout == ViewData.LayoutType.FULLPAGE)
            {
                // If activeView is neither pane, neither branch matches and the full-page view is
                // not shown.
                if (activeView == upperView)
                {
                    SwitchToUpperView(mViewName, false);

                    // ActiveViewData is read back from the pane after the switch, so it holds the
                    // view actually displayed.
                    mFile.ActiveViewData = activeView.View;
                }
                else if (activeView == lowerView)
                {
                    ViewData ttView = null;
                    mFile.Views.TryGetValue(mViewName, out ttView);

                    // A Task_Allocation screen is refused in the lower pane. Focus returns to the
                    // current view, and ActiveViewData keeps its old value.
                    if (ttView.ScreenType == ScreenTypes.Task_Allocation)
                    {
                        MessageBox.Show(Global.lang.ValueForKey("kFRMMainSolo_LowerViewError"), Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        activeView.Focus();
                        return;
                    }

                    SwitchToLowerView(mViewName);

                    mFile.ActiveViewData = activeView.View;
                }
            }
            else
            {
                // Combined layout: pView names the two pane views rather than being shown itself.
                if (IsWindowSplit)
                {
                    // When the window is already split, the upper pane is filled before the lower
                    // one.
                    SwitchToUpperView(pView.ViewTop, false);
                    SwitchToLowerView(pView.ViewBottom);
                }
                else
                {
                    // When the window is not yet split, it is split first, and the lower pane is
                    // filled before the upper pane.
                    SplitWindow();

                    SwitchToLowerView(pView.ViewBottom);
                    SwitchToUpperView(pView.ViewTop, false);
                }
                // Simulating an enter on Panel1 makes the upper pane the active one once both
                // panes hold their views.
                OnPanelEnter(this.viewContainer.Panel1, null);
            }
        }

        #endregion

        #region FileManager

        /// <summary>
        /// Opens a project from a path. On a password exception the user is prompted. A non-empty
        /// password left on newFile re-enters this method with it, so the prompt repeats until the
        /// load succeeds or the password comes back empty. A global file opens the organizer and
        /// leaves the current document in place.
        /// </summary>
        private void FileOpen(string fileName, string password)
        {
            // Pending window messages are handled before the wait cursor is set and the long load
            // starts.
            System.Windows.Forms.Application.DoEvents();
            Cursor = Cursors.WaitCursor;
            try
            {
                // Any split is removed first, so a later SplitWindow starts from a single pane.
                RemoveSplit();

                // newFile is a field rather than a local so the password catch blocks can hand it
                // to the Password form and read PasswordProtection back.
                newFile = new Mpp.MPPFile(fileName, 0, Lang);
                newFile.OptionsViewDate = Global.app.OptionsViewDate;
                // The progress handler is attached before Reprocess, so progress raised during
                // loading reaches the form.
                newFile.LoadProgressChanged += new MPPFile.LoadProgressChangedDelegate(mFile_LoadProgressChanged);
                newFile.SearchSubfolders = SearchSubfolders;

                // A password is set only when it is neither null nor empty.
                if (password != "" && password != null)
                    newFile.PasswordProtection = password;

                // Reprocess does the load. MPPPasswordException and MPXException thrown here are
                // handled separately below; anything else goes to the general catch.
                newFile.Reprocess();

                // For a global file, progress is forced to 100 and the organizer is shown instead
                // of replacing mFile.
                if (newFile.IsGlobal)
                {
                    newFile.RaiseLoadProgressChanged(100);
                    this.Cursor = Cursors.Default;

                    menuToolsOrganizer_Activate(null, null);
                }
                else
                {
                    // External differences are computed before the file becomes current;
                    // HasVisibleDifferences uses them at the end of the load.
                    newFile.ComputeExternalDifferences();
                    // The previous reports and file are disposed only after the new file has
                    // loaded without throwing, so a failed load leaves the old document open.
                    if (m_Reports != null)
                    {
                        m_Reports.Dispose();
                        m_Reports = null;
                    }

                    if (mFile != null)
                    {
                        // The old file's source stream is closed before the file itself is
                        // disposed.
                        if (mFile.SourceStream != null)
                        {
                            mFile.SourceStream.Close();
                        }

                        mFile.Dispose();
                        mFile = null;
                    }

                    mFile = newFile;


                    // Links each subproject to its task by UniqueID and stores the local path on
                    // that task. The break stops at the first matching task, and a subproject with
                    // no matching task is left unassigned.
                    foreach (SubprojectInfo SPI in mFile.SubProjectsInfo.Values)
                    {
                        foreach (Mpp.Task isubtask in mFile.AllTasks)
                        {
                            if (SPI.TaskUniqueId == isubtask.UniqueID)
                            {
                                isubtask.SubprojectFile = SPI.SubProjectLocalPath;
                                break;
                            }
                        }
                    }

                    // Report print settings are built only when a printer is available.
                    // ReportsViewData covers the whole file with ScreenTypes.ALL and scaling, but
                    // not fit-into scaling.
                    if (PrinterAvailable)
                    {
                        ReportsViewData = new ViewData();
                        ReportsViewData.mFile = mFile;
                        ReportsPageSettings = new AdvancedPrintSettings(SettingType.DEFAULT, ScreenTypes.ALL, ReportsViewData);
                        ReportsPageSettings.HasBorder = true;
                        ReportsPageSettings.HasPageNumber = true;
                        ReportsPageSettings.HasPrintButton = true;
                        ReportsPageSettings.HasPrintPreviewButton = true;
                        ReportsPageSettings.HasScalingFitInto = false;
                        ReportsPageSettings.HasScaling = true;
                        ReportsViewData.AdvancedPrintSettings = ReportsPageSettings;
                    }

                    if (mFile != null)
                    {
                        mppIsOpen = true;

                        mFile.RaiseLoadProgressChanged(80);

                        mFile.RaiseLoadProgressChanged(82);
                        // The caption shows only the text after the last backslash, e.g.
                        // "C:\Plans\a.mpp" gives "a.mpp".
                        this.Text = "HPV Solo 2007 SP2 - " + fileName.Split('\\')[fileName.Split('\\').Length - 1];

                        // The path is added to the recent list before the recent-files menu is
                        // rebuilt from it.
                        recFiles.Add(fileName);
                        ConstructRecent();

                        // Views are constructed here because the AllViews lookups just below
                        // depend on them.
                        ConstructViews();

                        mLanguage = mFile.Lang.Language;

                        mFile.RaiseLoadProgressChanged(85);

                        // The top and bottom default view names are checked separately. Each falls
                        // back to the localized Gantt chart name when it is empty or unknown to
                        // AllViews.
                        if (mFile.DefaultViewName == "" || AllViews[mFile.DefaultViewName] == null)
                        {
                            mFile.DefaultViewName = Global.lang.ValueForKey("kView_Gantt_Chart");
                        }
                        if (mFile.DefaultViewBottomName == "" || AllViews[mFile.DefaultViewBottomName] == null)
                        {
                            mFile.DefaultViewBottomName = Global.lang.ValueForKey("kView_Gantt_Chart");
                        }

                        // The default view gets a copy of the file's items, which is sorted and
                        // then replaced by a copy of the sorted result. ArrayList.Clone copies the
                        // list but not the items, so mFile.AllTasks and mFile.AllResources keep
                        // their own order.
                        ViewData pView = mFile.Views[mFile.DefaultViewName];
                        if (pView.ItemsType == ClassType.Task)
                        {
                            pView.AllTasks = (ArrayList)mFile.AllTasks.Clone();
                            HPV7.util.SortFunctions ssort = new HPV7.util.SortFunctions(pView.ItemsType, mFile);
                            ssort.Sort(pView);
                            pView.AllTasks = (ArrayList)pView.AllItemsSorted.Clone();
                        }
                        else
                        {
                            pView.AllResources = (ArrayList)mFile.AllResources.Clone();
                            HPV7.util.SortFunctions ssort = new HPV7.util.SortFunctions(pView.ItemsType, mFile);
                            ssort.Sort(pView);
                            pView.AllResources = (ArrayList)pView.AllItemsSorted.Clone();
                        }

                        //find filter specified in the file
                        ResetDefaultFilter = true;
                        // The first filter whose name matches the saved default and whose type
                        // matches the view's item type is attached; otherwise the view keeps its
                        // existing filter.
                        foreach (Filter f in mFile.Filters)
                        {
                            if (f.Name == mFile.DefaultFilterName && f.Type == pView.ItemsType)
                            {
                                pView.Filter = f;
                                break;
                            }
                        }

                        //find visible items specified in the file
                        if (mFile.DefaultVisibleItems != null)
                        {
                            // The sorted list is copied so it can be walked while pView.AllTasks
                            // is cleared and refilled in the same order.
                            ArrayList auxList = (ArrayList)pView.AllTasks.Clone();
                            // A task is kept when its UniqueID is listed, or when some ancestor is
                            // both listed and collapsed. Example: listed parent P is collapsed and
                            // child C is not listed, so C is kept; if P is expanded, C is dropped.
                            if (pView.ItemsType == ClassType.Task)
                            {
                                pView.AllTasks.Clear();
                                foreach (Mpp.Task tt in auxList)
                                {
                                    if (mFile.DefaultVisibleItems.Contains(tt.UniqueID))
                                    {
                                        pView.AllTasks.Add(tt);
                                    }
                                    else
                                    {
                                        bool shouldShow = false;
                                        // Walks up the ParentTask chain to the root and stops at
                                        // the first ancestor that qualifies.
                                        for (Mpp.Task pParentTask = tt.ParentTask; pParentTask != null; pParentTask = pParentTask.ParentTask)
                                        {
                                            if (mFile.DefaultVisibleItems.Contains(pParentTask.UniqueID) && pParentTask.Collapsed)
                                            {
                                                shouldShow = true;
                                                break;
                                            }
                                        }

                                        if (shouldShow)
                                        {
                                            pView.AllTasks.Add(tt);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Resources are indexed by UniqueID, then rebuilt in the order of
                                // DefaultVisibleItems, not the sorted order. Listed IDs with no
                                // resource are skipped. SortedList.Add throws on a repeated key,
                                // which would reach the general catch.
                                SortedList IDs = new SortedList();
                                foreach (Mpp.Resource tt in pView.AllResources)
                                {
                                    IDs.Add(tt.UniqueID, tt);
                                }
                                pView.AllResources.Clear();
                                foreach (int iTskID in mFile.DefaultVisibleItems)
                                {
                                    if (IDs.Contains(iTskID))
                                    {
                                        pView.AllResources.Add(IDs[iTskID]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            //apply filter
                            if (pView.Filter != null && !pView.Filter.IsNoFilter && !pView.Filter.RequestValues)
                            {
                                // The filter runs only when no visible-items list was saved, the
                                // filter is a real one, and it does not ask for input values.
                                // Grouping is applied afterwards in every case.
                                if (pView.ItemsType == Mpp.ClassType.Task)
                                    pView.AllTasks = pView.Filter.FilterList(pView.AllTasks, false, pView.Name);
                                else
                                    pView.AllResources = pView.Filter.FilterList(pView.AllResources, false, pView.Name);
                            }
                        }

                        //apply grouping
                        if (pView.ItemsType == Mpp.ClassType.Task)
                            pView.AllTasks = pView.Group.GroupList(pView.AllTasks, mFile, pView.Name);
                        else
                            pView.AllResources = pView.Group.GroupList(pView.AllResources, mFile, pView.Name);

                        // The 87 milestone comes after the item list is final and before the views
                        // are shown.
                        mFile.RaiseLoadProgressChanged(87);
                        // The unassigned resource is recreated against the new mFile.
                        UnassignedRes = new Mpp.Resource(mFile, true);

                        //enable menu and toolbar
                        SetMenuToolbarState(true);

                        //Initialize the active view.
                        activeView = upperView = null;

                        // activeView and upperView were both just set to null, so SwitchToView's
                        // activeView == upperView test is true and a full-page default view goes
                        // into the upper pane.
                        SwitchToView(mFile.DefaultViewName);
                        // A saved split layout adds the bottom default view in a new lower pane,
                        // then returns focus to the upper pane.
                        if (mFile.WindowSplit)
                        {
                            SplitWindow();
                            SwitchToLowerView(mFile.DefaultViewBottomName);
                            upperView.Focus();
                        }

                        mFile.RaiseLoadProgressChanged(95);

                        //Add this after all other processes
                        activeView.DefaultExpand();

                        mFile.RaiseLoadProgressChanged(100);
                        // The external links form opens only after progress reaches 100, and only
                        // when the header asks for it and visible differences exist.
                        if (mFile.ProjectHeader.ShowExternaLinkForm && mFile.HasVisibleDifferences())
                            menuToolsExternalLinks_Activate(null, null);

                        // ProcessRP runs as the last loading step.
                        ProcessRP(true);
                    }
                }
            }
            catch (MPPPasswordException ee)
            {
                // The two password messages are told apart by comparing against their localized
                // texts. Any other password message goes to the error handler.
                this.Cursor = Cursors.Default;
                UpdateStatus(AppMessageTypes.PROJECTTYPE);

                if (ee.Message == Lang.ValueForKeyNewLine("kException_InvalidPass"))
                {
                    // The Password form works on newFile. After the dialog, a non-empty
                    // PasswordProtection triggers a fresh open with that value, which builds a new
                    // MPPFile; an empty one clears newFile.
                    Forms.Password fPass = new Forms.Password(this, ee.File, newFile);
                    fPass.ShowDialog();
                    fPass.Dispose();

                    if (newFile.PasswordProtection != "")
                    {
                        FileOpen(fileName, newFile.PasswordProtection);
                    }
                    else
                        newFile = null;
                }
                else if (ee.Message == Lang.ValueForKeyNewLine("kException_IncorectPass"))
                {
                    // For a wrong password the message is shown first, then the same
                    // prompt-and-retry as above follows.
                    MessageBox.Show(this, ee.Message, ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Forms.Password fPass = new Forms.Password(this, ee.File, newFile);
                    fPass.ShowDialog();
                    fPass.Dispose();

                    if (newFile.PasswordProtection != "")
                    {
                        FileOpen(fileName, newFile.PasswordProtection);
                    }
                    else
                        newFile = null;
                }
                else
                    Utils.ErrorHandler.ShowError(this.Name, "FileOpen", ee);
            }
            catch (MPXException ex)
            {
                // The message may arrive either as the localized text or as the raw key, so both
                // are compared. Any other MPX message is reported through the error handler, and the
                // cursor is reset after the catch.
                UpdateStatus(AppMessageTypes.PROJECTTYPE);
                if (ex.Message == Lang.ValueForKeyNewLine("kException_InvalidFile") || ex.Message == "kException_InvalidFile")
                    MessageBox.Show(this, Lang.ValueForKeyNewLine("kException_InvalidFile"), ApplicationName + " [" + Utils.ErrorHandler.version + "]", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    Utils.ErrorHandler.ShowError(this.Name, "FileOpen", ex);
            }
            catch (Exception ex)
            {
                // Cursor and status are reset before the error is reported, so the dialog is not
                // shown under a wait cursor.
                this.Cursor = Cursors.Default;
                UpdateStatus(AppMessageTypes.PROJECTTYPE);
                Utils.ErrorHandler.ShowError(this.Name, "FileOpen", ex);
            }

            // Reached after every path that does not rethrow, including the global-file path and
            // the password retries.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Installs an MPPFile that is already loaded instead of reading a path. It marks the file
        /// FromDB and takes its title from mFileName. It applies the saved filter only inside the
        /// visible-items pass and does no sorting or grouping. DefaultExpand runs only when the
        /// visible-items list is non-empty. Every exception goes to the general handler.
        /// </summary>
        private void FileOpen(Mpp.MPPFile _newfile, string password)
        {
            System.Windows.Forms.Application.DoEvents();
            Cursor = Cursors.WaitCursor;
            try
            {
                RemoveSplit();

                // The previous reports and file are disposed before _newfile takes their place, so
                // they are gone even if a later step throws.
                if (m_Reports != null)
                {
                    m_Reports.Dispose();
                    m_Reports = null;
                }

                if (mFile != null)
                {
                    mFile.Dispose();
                    mFile = null;
                }

                // mFile now owns _newfile and will dispose it on the next open.
                mFile = _newfile;

                foreach (SubprojectInfo SPI in mFile.SubProjectsInfo.Values)
                {
                    foreach (Mpp.Task isubtask in mFile.AllTasks)
                    {
                        if (SPI.TaskUniqueId == isubtask.UniqueID)
                        {
                            isubtask.SubprojectFile = SPI.SubProjectLocalPath;
                            break;
                        }
                    }
                }

                if (PrinterAvailable)
                {
                    //Loading reports
                    ReportsViewData = new ViewData();
                    ReportsViewData.mFile = mFile;
                    ReportsPageSettings = new AdvancedPrintSettings(SettingType.DEFAULT, ScreenTypes.ALL, ReportsViewData);
                    ReportsPageSettings.HasBorder = true;
                    ReportsPageSettings.HasPageNumber = true;
                    ReportsPageSettings.HasPrintButton = true;
                    ReportsPageSettings.HasPrintPreviewButton = true;
                    ReportsPageSettings.HasScalingFitInto = false;
                    ReportsPageSettings.HasScaling = true;
                    ReportsViewData.AdvancedPrintSettings = ReportsPageSettings;
                }

                if (mFile != null)
                {
                    mppIsOpen = true;

                    mFile.RaiseLoadProgressChanged(80);

                    mFile.RaiseLoadProgressChanged(82);
                    this.Text = "HPV Solo 2007 SP2 - " + mFile.mFileName;

                    // FromDB is set before ConstructViews, so the views are built for a file
                    // marked as coming from the database.
                    mFile.FromDB = true;

                    ConstructViews();

                    mFile.RaiseLoadProgressChanged(85);

                    if (mFile.DefaultViewName == "" || AllViews[mFile.DefaultViewName] == null)
                    {
                        mFile.DefaultViewName = Global.lang.ValueForKey("kView_Gantt_Chart");
                    }
                    // Unlike the path overload, the bottom name is also checked for null here.
                    if (mFile.DefaultViewBottomName == null || mFile.DefaultViewBottomName == "" || AllViews[mFile.DefaultViewBottomName] == null)
                    {
                        mFile.DefaultViewBottomName = Global.lang.ValueForKey("kView_Gantt_Chart");
                    }

                    // ff keeps the matched filter for the visible-items pass below; it stays null
                    // when no filter matches.
                    Filter ff = null;
                    ViewData pView = mFile.Views[mFile.DefaultViewName];
                    foreach (Filter f in mFile.Filters)
                    {
                        if (f.Name == mFile.DefaultFilterName && pView.ItemsType == f.Type)
                        {
                            pView.Filter = f;
                            ff = f;
                            break;
                        }
                    }

                    //find visible items specified in the file
                    if (mFile.DefaultVisibleItems != null)
                    {
                        // Starts from mFile.AllTasks in file order. A listed summary task is
                        // always kept. A listed non-summary task must pass ff, unless ff is null
                        // or requests values. Example: a listed non-summary task that fails
                        // ff.Passes is dropped.
                        if (pView.ItemsType == ClassType.Task)
                        {
                            pView.AllTasks.Clear();
                            foreach (Mpp.Task tt in mFile.AllTasks)
                            {
                                if (mFile.DefaultVisibleItems.Contains(tt.UniqueID))
                                {
                                    if (ff != null && !ff.RequestValues && !tt.Summary.Bool)
                                    {
                                        if (ff.Passes(tt))
                                            pView.AllTasks.Add(tt);
                                    }
                                    else
                                        pView.AllTasks.Add(tt);
                                }
                                else
                                {
                                    // Here an unlisted task is kept when any ancestor is
                                    // collapsed, whether or not that ancestor is listed.
                                    bool shouldShow = false;
                                    for (Mpp.Task pParentTask = tt.ParentTask; pParentTask != null; pParentTask = pParentTask.ParentTask)
                                    {
                                        if (pParentTask.Collapsed)
                                        {
                                            shouldShow = true;
                                            break;
                                        }
                                    }

                                    if (shouldShow)
                                    {
                                        pView.AllTasks.Add(tt);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Resources follow the same rule as in the path overload: listed IDs
                            // in list order, unknown IDs skipped.
                            SortedList IDs = new SortedList();
                            foreach (Mpp.Resource tt in pView.AllResources)
                            {
                                IDs.Add(tt.UniqueID, tt);
                            }
                            pView.AllResources.Clear();
                            foreach (int iTskID in mFile.DefaultVisibleItems)
                            {
                                if (IDs.Contains(iTskID))
                                {
                                    pView.AllResources.Add(IDs[iTskID]);
                                }
                            }
                        }
                    }

                    //enable menu and toolbar
                    mFile.RaiseLoadProgressChanged(87);
                    // The unassigned resource is rebuilt for this file before menus are enabled.
                    UnassignedRes = new Mpp.Resource(mFile, true);
                    SetMenuToolbarState(true);

                    //Initialize the active view.
                    activeView = upperView = null;

                    // Both pane fields are null here, so a full-page default view lands in the
                    // upper pane, as in the path overload.
                    SwitchToView(mFile.DefaultViewName);
                    if (mFile.WindowSplit)
                    {
                        SplitWindow();
                        SwitchToLowerView(mFile.DefaultViewBottomName);
                        upperView.Focus();
                    }

                    mFile.RaiseLoadProgressChanged(95);

                    //Add this after all other processes
                    if (mFile.DefaultVisibleItems != null && mFile.DefaultVisibleItems.Count > 0)
                        activeView.DefaultExpand();

                    mFile.RaiseLoadProgressChanged(100);
                }
            }
            catch (Exception ex)
            {
                // Password and file-format exceptions get no special handling here; all of them
                // are reported through the error handler.
                this.Cursor = Cursors.Default;
                UpdateStatus(AppMessageTypes.PROJECTTYPE);
                Utils.ErrorHandler.ShowError(this.Name, "FileOpen", ex);
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Loads a start file named from the language code, e.g. ShortLanguage "en" gives
        /// "starten.dat". It runs the full open sequence, then destroys the views and disposes the
        /// file. Finally it reloads the static Global98 and Global data. There is no try/catch, so
        /// any exception reaches the caller.
        /// </summary>
        private void FileOpenDummy()
        {

            string path_temp = string.Format("start{0}.dat", Lang.ShortLanguage);
            newFile = new Mpp.MPPFile(path_temp, 0, Lang);
            newFile.OptionsViewDate = Global.app.OptionsViewDate;
            newFile.SearchSubfolders = SearchSubfolders;
            newFile.Reprocess();
            newFile.ComputeExternalDifferences();

            // newFile becomes mFile directly, without the reports and file disposal done by the
            // FileOpen overloads.
            mFile = newFile;

            if (PrinterAvailable)
            {
                ReportsViewData = new ViewData();
                ReportsViewData.mFile = mFile;
                ReportsPageSettings = new AdvancedPrintSettings(SettingType.DEFAULT, ScreenTypes.ALL, ReportsViewData);
                ReportsPageSettings.HasBorder = true;
                ReportsPageSettings.HasPageNumber = true;
                ReportsPageSettings.HasPrintButton = true;
                ReportsPageSettings.HasPrintPreviewButton = true;
                ReportsPageSettings.HasScalingFitInto = false;
                ReportsPageSettings.HasScaling = true;
                ReportsViewData.AdvancedPrintSettings = ReportsPageSettings;
            }

            // mppIsOpen is true only while the start file is loaded, and is reset to false after
            // teardown.
            mppIsOpen = true;

            ConstructRecent();

            ConstructViews();

            mLanguage = mFile.Lang.Language;

            // The default view name is used here without the Gantt chart fallback the FileOpen
            // overloads apply.
            ViewData pView = mFile.Views[mFile.DefaultViewName];
            if (pView.ItemsType == ClassType.Task)
            {
                pView.AllTasks = (ArrayList)mFile.AllTasks.Clone();
                HPV7.util.SortFunctions ssort = new HPV7.util.SortFunctions(pView.ItemsType, mFile);
                ssort.Sort(pView);
                pView.AllTasks = (ArrayList)pView.AllItemsSorted.Clone();
            }
            else
            {
                pView.AllResources = (ArrayList)mFile.AllResources.Clone();
                HPV7.util.SortFunctions ssort1 = new HPV7.util.SortFunctions(pView.ItemsType, mFile);
                ssort1.Sort(pView);
                pView.AllResources = (ArrayList)pView.AllItemsSorted.Clone();
            }

            //find filter specified in the file
            ResetDefaultFilter = true;
            foreach (Filter f in mFile.Filters)
            {
                if (f.Name == mFile.DefaultFilterName && f.Type == pView.ItemsType)
                {
                    pView.Filter = f;
                    break;
                }
            }

            //find visible items specified in the fil
            if (mFile.DefaultVisibleItems != null)
            {
                // Same visible-items rule as the path overload: listed tasks, plus tasks with a
                // listed collapsed ancestor; resources in saved-list order.
                ArrayList auxList = (ArrayList)pView.AllTasks.Clone();
                if (pView.ItemsType == ClassType.Task)
                {
                    pView.AllTasks.Clear();
                    foreach (Mpp.Task tt in auxList)
                    {
                        if (mFile.DefaultVisibleItems.Contains(tt.UniqueID))
                        {
                            pView.AllTasks.Add(tt);
                        }
                        else
                        {
                            bool shouldShow = false;
                            for (Mpp.Task pParentTask = tt.ParentTask; pParentTask != null; pParentTask = pParentTask.ParentTask)
                            {
                                if (mFile.DefaultVisibleItems.Contains(pParentTask.UniqueID) && pParentTask.Collapsed)
                                {
                                    shouldShow = true;
                                    break;
                                }
                            }

                            if (shouldShow)
                            {
                                pView.AllTasks.Add(tt);
                            }
                        }
                    }
                }
                else
                {
                    // Resources are indexed by UniqueID, then re-added in DefaultVisibleItems
                    // order.
                    SortedList IDs = new SortedList();
                    foreach (Mpp.Resource tt in pView.AllResources)
                    {
                        IDs.Add(tt.UniqueID, tt);
                    }
                    pView.AllResources.Clear();
                    foreach (int iTskID in mFile.DefaultVisibleItems)
                    {
                        if (IDs.Contains(iTskID))
                        {
                            pView.AllResources.Add(IDs[iTskID]);
                        }
                    }
                }

            }

            //apply grouping
            if (pView.ItemsType == Mpp.ClassType.Task)
                pView.AllTasks = pView.Group.GroupList(pView.AllTasks, mFile, pView.Name);
            else
                pView.AllResources = pView.Group.GroupList(pView.AllResources, mFile, pView.Name);

            // The unassigned resource is built for the start file and released again during
            // teardown.
            UnassignedRes = new Mpp.Resource(mFile, true);

            activeView = upperView = null;

            // With both pane fields null, a full-page default view goes into the upper pane.
            SwitchToView(mFile.DefaultViewName);
            //Add this after all other processes
            activeView.DefaultExpand();

            // The external links form follows the same condition as in the path overload.
            if (mFile.ProjectHeader.ShowExternaLinkForm && mFile.HasVisibleDifferences())
                menuToolsExternalLinks_Activate(null, null);

            // ProcessRP runs with the start file loaded, before the teardown that follows.
            ProcessRP(true);

            //Reset all
            DestroyViews();
            // Views are destroyed before the flag is cleared and a new empty Gantt chart is put in
            // place.
            mppIsOpen = false;

            //New upperview
            upperView = activeView = new Screens.Gantt_Chart.SGanttChart();

            // The new chart fills the upper panel. The panel is cleared first, so the chart is its
            // only child, and it is focused before ActionsAfterActivated runs.
            activeView.Dock = DockStyle.Fill;
            upperViewPanel.Controls.Clear();
            upperViewPanel.Controls.Add(activeView);
            activeView.Parent = upperViewPanel;
            activeView.Focus();
            activeView.ActionsAfterActivated();

            // The reports, the unassigned resource and the start file are released, so no document
            // remains open.
            if (m_Reports != null)
            {
                m_Reports.Dispose();
                m_Reports = null;
            }
            UnassignedRes = null;
            mFile.Dispose();
            mFile = null;

            //Restore tabs
            foreach (ListViewItem it in listViewShortcuts.Items)
            {
                // Shortcut selections and the filter and group-by lists are cleared to match the
                // empty state.
                it.Selected = false;
                it.Focused = false;
            }
            cboFilters.ComboBox.Items.Clear();
            comboBoxGroupBy.ComboBox.Items.Clear();

            // Menus and toolbar are disabled, then the view-dependent state is refreshed.
            SetMenuToolbarState(false);
            SetMenuToolbarView();

            // A collection is forced once the start file and its views have been released.
            System.GC.Collect();

            // The static global data is recreated, Global98 from "Global98.xml" and Global from
            // Lang, and LoadGlobal is then set to false.
            HPV7.Mpp.MPPFile.Global98 = new HPV7.Mpp.GlobalXml(Lang, "Global98.xml");
            HPV7.Mpp.MPPFile.Global = new HPV7.Mpp.GlobalXml(Lang);

            HPV7.Mpp.MPPFile.LoadGlobal = false;
        }
        #endregion

        #endregion

        #endregion
    }
}
