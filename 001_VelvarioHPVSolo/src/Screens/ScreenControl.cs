/*
 * Base class for the application's screens, which are user controls that each show one ViewData.
 * Fill builds the view's item lists from an MPPFile. For tasks it drops hidden external tasks,
 * then filters, sorts, applies the auto filter and groups; resources follow their own order.
 * Public capability flags and virtual hooks with empty or constant bodies are what derived screens
 * override. Printing runs through the view's AdvancedPrintSettings and an AditionalPrintData
 * object that keeps page-grid state across pages. Much of the work goes through Global.app: Sort
 * and SortBy set FillTasks, set SwitchSort around a view switch, and clear Filled so the switch
 * refills the screen.
 */
namespace Velvario.HPV_Solo.Screens
{
    using Velvario.HPV7;
    using Velvario.HPV7.Mpp;
    using Velvario.HPV7.util;
    using Velvario.HPV_Solo.Forms;
    using Velvario.HReports;
    using Velvario.Print;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Abstract screen that owns a ViewData and raises highlight, selection and load-progress
    /// events to whoever subscribes; subclasses must supply GoToDate and GoToID.
    /// </summary>
    public abstract class ScreenControl : UserControl, IDisposable
    {
        /// <summary>
        /// Capability flags start false and are set by derived screens; AutoFilter_Choose reads
        /// CanAutoFilter from the upper view.
        /// </summary>
        public bool CanAutoFilter;
        public bool CanChangeTable;
        public bool CanCopy;
        /// <summary>
        /// Backing values for CanCollapse and CanExpand, which the view's sort can override.
        /// </summary>
        private bool _CanCollapse;
        private bool _CanExpand;
        public bool CanFilter;
        public bool CanFind;
        public bool CanGoTo;
        public bool CanGroup;
        public bool CanProgressLines;
        public bool CanPrint;
        public bool CanShowTimescaleDialog;
        public bool CanInsert;
        public bool CanExport;
        public bool CanSelectAll;
        public bool CanViewTaskInformation;
        public bool CanViewTaskNotes;
        public bool CanGoToTask;
        public bool HasAutoFilter;
        public bool HasSort;
        public bool HasLayout;
        public bool HasGridlines;
        public bool HasSplitter;
        private System.ComponentModel.Container components;
        public bool CanFillControlsAgain;
        /// <summary>
        /// Delegate list behind the LoadProgressChanged event, invoked by OnLoadProgressChanged.
        /// </summary>
        private MPPFile.LoadProgressChangedDelegate LoadProgressChangedEvent;
        public bool RaisesLoadProgressChanged;
        /// <summary>
        /// Replaced with a fresh instance by PrintStart(object, PrintEventArgs) at the start of
        /// each print job.
        /// </summary>
        public ScreenControl.AditionalPrintData PrintData;
        /// <summary>
        /// While false, Fill does its one-time setup (binding the file and page settings); Sort and
        /// SortBy set it false so the next view switch refills.
        /// </summary>
        public bool Filled;
        public ScreenControl.FindTasks_Status FindTasks_status;
        public bool HasTimescale;
        public bool HasZoom;
        /// <summary>
        /// Starts at -1 from the constructor; the HightlightRow setter keeps it only while View is
        /// alive.
        /// </summary>
        private int _HightlightRow;
        private ScreenControl.HighlightEventHandler HighlightRowChangedEvents;
        private ScreenControl.HighlightEventHandler HighlightMousePositionChangedEvents;
        public bool IsLower;
        /// <summary>
        /// Gate checked by RaiseHighlightMousePositionChanged; the constructor sets it true.
        /// </summary>
        public bool RaiseHighlightMousePositionChanged_Allowed;
        public ArrayList AllResources;
        public ArrayList AllTasks;
        /// <summary>
        /// Starts at -1 from the constructor.
        /// </summary>
        public int ZoomIndex;
        private ScreenControl.DelegateSelectionChanged SelectionChangedEvents;
        /// <summary>
        /// The view model this screen shows; PageSettings, Fill, Sort, ToString and most helpers
        /// dereference it, so it must be set before they run.
        /// </summary>
        public Velvario.HPV7.Mpp.ViewData View;

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base control
        /// release itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>Invalidate(true) as Windows does it: Mono's reaches only the direct children, and the views'
        /// tables, charts and headers sit deeper.</summary>
        public new void Invalidate(bool invalidateChildren)
        {
            // Repaints this control only; InvalidateChildren then walks every level below it.
            base.Invalidate();
            if (invalidateChildren)
                InvalidateChildren(this);
        }

        /// <summary>
        /// Depth-first walk: each descendant is invalidated once, before its own children.
        /// </summary>
        private static void InvalidateChildren(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                child.Invalidate();
                InvalidateChildren(child);
            }
        }

        /// <summary>
        /// The view's print settings, cast to AdvancedPrintSettings.
        /// </summary>
        public AdvancedPrintSettings PageSettings
        {
            get
            {
                return (AdvancedPrintSettings) this.View.AdvancedPrintSettings;
            }
            set
            {
                // The setter refuses settings unless both the view and the new settings already
                // have a file; Fill binds View.mFile before assigning here, so that order matters.
                if (this.View.mFile == null)
                {
                    throw new Exception("ScreenControl.PageSettings.set: View.mFile is null");
                }
                if (value.mFile == null)
                {
                    throw new Exception("ScreenControl.PageSettings.set: value.mFile is null");
                }
                this.View.AdvancedPrintSettings = value;
            }
        }

        /// <summary>
        /// Returns false whenever the view has a sort that does not keep the outline structure,
        /// whatever was stored; with no View or no Sort the stored value is returned.
        /// </summary>
        public bool CanExpand
        {
            get
            {
                if ((this.View != null) && (this.View.Sort != null) && !this.View.Sort.KeepOutlineStructure)
                {
                    return false;
                }
                return this._CanExpand;
            }
            set
            {
                this._CanExpand = value;
            }
        }

        /// <summary>
        /// Same sort rule as CanExpand.
        /// </summary>
        public bool CanCollapse
        {
            get
            {
                if ((this.View != null) && (this.View.Sort != null) && !this.View.Sort.KeepOutlineStructure)
                {
                    return false;
                }
                return this._CanCollapse;
            }
            set
            {
                this._CanCollapse = value;
            }
        }

        /// <summary>
        /// The virtual hooks with empty bodies do nothing here; derived screens override the ones
        /// they support.
        /// </summary>
        public virtual void ActionsAfterActivated(){}

        public virtual void ApplyOptions(){}

        public virtual void AutoFilterActivate(bool Active){}

        /// <summary>
        /// Opens the custom auto-filter dialog for one column if the upper view allows auto
        /// filtering. On OK it sets FillTasks, switches to the auto-filtered view under a wait
        /// cursor, then restores the cursor. The dialog is disposed whatever the result.
        /// </summary>
        public virtual void AutoFilter_Choose(Velvario.HPV7.Mpp.AutoFilter af, Velvario.HPV7.Mpp.ColumnAutoFilter caf)
        {
            if (Global.app.upperView.CanAutoFilter)
            {
                CustomAutoFilter filter = new CustomAutoFilter(af, caf);
                filter.ShowDialog();
                if (filter.DialogResult == DialogResult.OK)
                {
                    Application.DoEvents();
                    this.Cursor = Cursors.WaitCursor;
                    Global.app.FillTasks = true;
                    Global.app.SwitchToAutoFilter();
                    this.Cursor = Cursors.Default;
                }
                filter.Dispose();
            }
        }

        /// <summary>
        /// If the subproject path exists, the open form is driven without showing it: the path is
        /// put in its text box and its open handler is called directly. Otherwise the form is shown
        /// modally so the user can locate the file.
        /// </summary>
        public void LoadSubproject(Velvario.HPV7.Mpp.Task mTask)
        {
            FileInfo info = new FileInfo(mTask.SubPrjInfo.BrowsePath);
            if (info.Exists)
            {
                OpenSubproject project = new OpenSubproject(mTask.ParentFile, mTask, this);
                project.txtSP.Text = info.FullName;
                project.cmdOpen_Click(null, null);
                project.Dispose();
            }
            else
            {
                OpenSubproject subproject2 = new OpenSubproject(mTask.ParentFile, mTask, this);
                subproject2.ShowDialog();
                subproject2.Dispose();
            }
        }

        /// <summary>
        /// Saves an Internet shortcut for a task's or resource's hyperlink into a file the user
        /// picks, starting in the Favorites folder. The suggested name is the file name after the
        /// last backslash, then "#", the view name, "!-" and the unique ID. For example,
        /// "C:\plans\a.mpp", view "Gantt", task 12 gives "a.mpp#Gantt!-12.url". A null item does
        /// nothing. Other item types give an empty ID and URL.
        /// </summary>
        public void AddHyperlinkToFavourites(object mItem)
        {
            if (mItem != null)
            {
                MPPFile file = this.View.mFile;
                string projectTab = file.ProjectHeader.ProjectTab;
                string mFileName = file.mFileName;
                int index = mFileName.LastIndexOf('\\');
                if (index >= 0)
                {
                    mFileName = mFileName.Remove(0, index + 1);
                }
                string name = this.View.Name;
                string str4 = "";
                if (mItem is Velvario.HPV7.Mpp.Task)
                {
                    str4 = ((Velvario.HPV7.Mpp.Task)mItem).UniqueID.ToString();
                }
                if (mItem is Resource)
                {
                    str4 = ((Resource)mItem).UniqueID.ToString();
                }
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "Internet Shourcuts (*.url)|*.url";
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
                dialog.FileName = mFileName + "#" + name + "!-" + str4 + ".url";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    string str5 = "";
                    if (mItem is Velvario.HPV7.Mpp.Task)
                    {
                        str5 = ((Velvario.HPV7.Mpp.Task)mItem).HyperlinkHref;
                    }
                    if (mItem is Resource)
                    {
                        str5 = ((Resource)mItem).HyperlinkHref;
                    }
                    // Writes the two-line shortcut format: a section header and a URL entry
                    // holding HyperlinkHref.
                    StreamWriter writer = File.CreateText(dialog.FileName);
                    writer.WriteLine("[InternetShortcut]");
                    writer.WriteLine("URL=" + str5);
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Grid rows are resizable unless a derived screen says otherwise.
        /// </summary>
        public virtual bool CanResizeRowsInGrid
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// CanZoomIn, CanZoomOut and CanHide each forward to a protected virtual state method that
        /// returns false in this class.
        /// </summary>
        public bool CanZoomIn
        {
            get
            {
                return this.ZoomInState();
            }
        }

        public bool CanZoomOut
        {
            get
            {
                return this.ZoomOutState();
            }
        }

        public bool CanHide
        {
            get
            {
                return this.HideState();
            }
        }

        /// <summary>
        /// The base copies nothing and still reports success.
        /// </summary>
        public virtual bool CopyToClipboard()
        {
            return true;
        }

        /// <summary>
        /// Puts the item's HyperlinkHref on the clipboard as text; the true argument keeps the data
        /// there after the program exits. Null or other item types do nothing.
        /// </summary>
        public void CopyHyperlink(object mItem)
        {
            if (mItem != null)
            {
                if (mItem is Velvario.HPV7.Mpp.Task)
                {
                    Clipboard.SetDataObject(((Velvario.HPV7.Mpp.Task)mItem).HyperlinkHref.ToString(), true);
                }
                if (mItem is Resource)
                {
                    Clipboard.SetDataObject(((Resource)mItem).HyperlinkHref.ToString(), true);
                }
            }
        }

        public virtual void CollapseAll(){}

        public virtual void CollapseSelected(){}

        /// <summary>
        /// Scans the file's tasks for the first one that is expanded, is a subproject, is not
        /// loaded yet and whose file exists, and loads it silently. Tasks whose file is missing are
        /// skipped. Returns whether that one load succeeded. If the load fails, it returns false at
        /// once, even if later tasks could still load.
        /// </summary>
        private bool DefaultExpandSubprojects()
        {
            bool flag = false;
            foreach (Velvario.HPV7.Mpp.Task task in Global.app.mFile.AllTasks)
            {
                if (!task.Collapsed && (task.IsSubproject && !task.IsSubprojectLoaded))
                {
                    FileInfo info = new FileInfo(task.SubprojectFile);
                    if (info.Exists)
                    {
                        OpenSubproject subproject2 = new OpenSubproject(task.ParentFile, task, this.Parent);
                        subproject2.txtSP.Text = info.FullName;
                        subproject2.cmdOpenSub(null, null, false);
                        subproject2.Dispose();
                        flag = task.IsSubprojectLoaded;
                        // Stops the enumeration after one attempt, so DefaultExpand starts a fresh
                        // scan that sees AllTasks as it stands after the load.
                        break;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Repeats single-subproject loads until a pass loads nothing. Tasks added by a load are
        /// examined by later passes. A loaded task no longer matches, so the loop ends.
        /// </summary>
        public virtual void DefaultExpand()
        {
            do
            {
            }
            while (this.DefaultExpandSubprojects());
        }

        public virtual void ExpandAll(){}

        public virtual void ExpandSelected(){}

        public virtual void ExportToCSV(){}

        /// <summary>
        /// Builds the view's lists from mFile. For tasks the order is: remove hidden external
        /// tasks, filter, sort, apply the optional auto filter, then group. For resources it is:
        /// sort, group, filter, then the auto filter. The list-building part runs only when
        /// Global.app.SwitchFill is set; otherwise Fill only does its first-time setup.
        /// </summary>
        public virtual void Fill(MPPFile mFile, string ViewName)
        {
            if (!this.Filled)
            {
                if (mFile == null)
                {
                    throw new Exception("ScreenControl.Fill: mFile is null");
                }
                // An existing binding is kept; mFile is only written into a view that has no file
                // yet.
                if (this.View.mFile == null)
                {
                    this.View.mFile = mFile;
                }
                if (this.View.mFile == null)
                {
                    throw new Exception("ScreenControl.Fill: View.mFile is null");
                }
                // Page settings are created only when a printer is available, so printing members
                // that read PageSettings depend on this.
                if (Global.app.PrinterAvailable)
                {
                    this.PageSettings = new AdvancedPrintSettings(Velvario.Print.SettingType.ViewData, this.View.ScreenType, this.View);
                }
            }
            // Shallow copy: removals below change this list, not mFile.AllTasks, and the task
            // objects stay shared.
            ArrayList list = (ArrayList) mFile.AllTasks.Clone();
            ArrayList list2 = new ArrayList();
            // External tasks are hidden per header option. For example, with predecessors hidden
            // and successors shown, an external task flagged ExternalPredecessor is dropped, and
            // one flagged only ExternalSuccessor stays.
            if (!mFile.ProjectHeader.ShowExternalPredecessors || !mFile.ProjectHeader.ShowExternalSuccessors)
            {
                foreach (Velvario.HPV7.Mpp.Task task in list)
                {
                    if (task.ExternalTask.Bool)
                    {
                        if (((bool)task.ExternalPredecessor && !mFile.ProjectHeader.ShowExternalPredecessors) || ((bool)task.ExternalSuccessor && !mFile.ProjectHeader.ShowExternalSuccessors))
                        {
                            list2.Add(task);
                        }
                    }
                }
            }
            // External tasks with a negative VisibleID are dropped regardless of the options. A
            // task caught by both checks is listed twice; ArrayList.Remove removes only the first
            // match, so the second call finds nothing.
            foreach (Velvario.HPV7.Mpp.Task task2 in list)
            {
                if (task2.ExternalTask.Bool && (task2.VisibleID < 0))
                {
                    list2.Add(task2);
                }
            }
            if (list2.Count > 0)
            {
                foreach (Velvario.HPV7.Mpp.Task task3 in list2)
                {
                    list.Remove(task3);
                }
            }
            if (Global.app.SwitchFill)
            {
                // A set HighlightFilter turns Highlight on; a cleared one leaves Highlight as it
                // was.
                if (this.View.HighlightFilter)
                {
                    this.View.Highlight = this.View.HighlightFilter;
                }
                // Restores every task of the file to its original outline level before the view's
                // lists are rebuilt.
                foreach (Velvario.HPV7.Mpp.Task task4 in mFile.AllTasks)
                {
                    task4.OutlineLevel = task4.OutlineLevelOriginal;
                }
                if (this.View.ItemsType == ClassType.Task)
                {
                    // Refers to the same list object as list, not a copy.
                    ArrayList items = list;
                    bool flag = false;
                    // The task with UniqueID 0 is taken out when the header hides the project
                    // summary; the flag records that for the parent pass below.
                    if (!mFile.ProjectHeader.ShowProjectSummaryTask && mFile.TasksUniqueIDs.Contains(0))
                    {
                        Velvario.HPV7.Mpp.Task task5 = (Velvario.HPV7.Mpp.Task) mFile.TasksUniqueIDs[0];
                        items.Remove(task5);
                        flag = true;
                    }
                    foreach (Velvario.HPV7.Mpp.Task task6 in items)
                    {
                        // Parents are stored per view name. Children of a removed summary get
                        // null, so they show as top level in this view only.
                        task6.ParentItem[this.View.Name] = task6.ParentTask;
                        if ((task6.ParentTask != null) && (task6.ParentTask.UniqueID == 0))
                        {
                            if (flag)
                            {
                                task6.ParentItem[this.View.Name] = null;
                            }
                        }
                    }
                    this.View.AllTasks = (ArrayList) items.Clone();
                    this.View.m_allTasksViewsSortFilter = (ArrayList) this.View.AllTasks.Clone();
                    // In highlight mode every item stays in the view, and the filter's matches are
                    // marked Highlighted under this view's name. Otherwise the filter's result
                    // becomes the visible list, and those tasks lose this view's mark.
                    if (this.View.Highlight)
                    {
                        ArrayList list4 = this.View.Filter.FilterList(items, this.View.Highlight, this.View.Name);
                        this.View.m_allTasksViewsFilter = items;
                        this.View.AllItems = items;
                        foreach (Velvario.HPV7.Mpp.Task task7 in list4)
                        {
                            task7.Highlighted.Add(this.View.Name);
                        }
                    }
                    else
                    {
                        this.View.m_allTasksViewsFilter = this.View.Filter.FilterList(items, this.View.Highlight, this.View.Name);
                        this.View.AllItems = items;
                        foreach (Velvario.HPV7.Mpp.Task task8 in this.View.m_allTasksViewsFilter)
                        {
                            task8.Highlighted.Remove(this.View.Name);
                        }
                    }
                    // The filtered list is copied before SortFunctions.Sort runs on the view; the
                    // sorted order is then read back from AllItemsSorted.
                    this.View.m_allTasksViewsSortFilter = (ArrayList) this.View.m_allTasksViewsFilter.Clone();
                    new SortFunctions(this.View.ItemsType, mFile).Sort(this.View);
                    items = (ArrayList) this.View.AllItemsSorted.Clone();
                    if (mFile.AutoFilterActive)
                    {
                        // With auto filtering active, the auto filter is applied to the filtered
                        // list and replaces the sort-filter list. Grouping then builds the final
                        // list from whichever list results.
                        this.View.m_allTasksViewsSortFilter = this.View.AutoFilter.AutoFilterList(this.View.m_allTasksViewsFilter, this.View.Name);
                    }
                    this.View.m_allTasksViewsSortFilterAutoFilter = this.View.Group.GroupList(this.View.m_allTasksViewsSortFilter, Global.app.mFile, this.View.Name);
                }
                else
                {
                    // For a grouped team planner with unassigned work, the shared unassigned
                    // resource is added to AllResources with ID 0 just for the sort. It is then
                    // removed and its ID set back to -1, so the file's resource list is left as
                    // before.
                    if (((this.View.ScreenType == ScreenTypes.TeamPlanner) && !this.View.Group.IsNoGroup) && (Global.app.UnassignedRes.ResourceAssignments.Count > 0))
                    {
                        Global.app.UnassignedRes.ID = 0;
                        mFile.AllResources.Add(Global.app.UnassignedRes);
                    }
                    new SortFunctions(this.View.ItemsType, mFile).Sort(this.View);
                    if (((this.View.ScreenType == ScreenTypes.TeamPlanner) && !this.View.Group.IsNoGroup) && (Global.app.UnassignedRes.ResourceAssignments.Count > 0))
                    {
                        Global.app.UnassignedRes.ID = -1;
                        mFile.AllResources.Remove(Global.app.UnassignedRes);
                    }
                    // Resources are grouped after sorting and before filtering, unlike tasks.
                    ArrayList list6 = (ArrayList) this.View.AllItemsSorted.Clone();
                    list6 = this.View.Group.GroupList(list6, Global.app.mFile, this.View.Name);
                    if (this.View.Highlight)
                    {
                        // In highlight mode all grouped rows stay visible and the filter's matches
                        // are marked. Otherwise only the filter's result stays, and its entries
                        // lose the mark.
                        this.View.m_allResourcesViewsSortFilter = this.View.Filter.FilterList(list6, this.View.Highlight, this.View.Name);
                        ArrayList list7 = this.View.m_allResourcesViewsSortFilter;
                        this.View.AllResources = list6;
                        this.View.AllItems = list6;
                        foreach (Resource resource in list7)
                        {
                            resource.Highlighted.Add(this.View.Name);
                        }
                    }
                    else
                    {
                        this.View.m_allResourcesViewsSortFilter = this.View.Filter.FilterList(list6, this.View.Highlight, this.View.Name);
                        this.View.AllResources = this.View.m_allResourcesViewsSortFilter;
                        this.View.AllItems = list6;
                        foreach (object obj2 in this.View.AllResources)
                        {
                            // The type test skips any entry of the grouped list that isn't a
                            // Resource.
                            if (obj2 is Resource)
                            {
                                Resource resource2 = (Resource) obj2;
                                resource2.Highlighted.Remove(this.View.Name);
                            }
                        }
                    }
                    if (mFile.AutoFilterActive)
                    {
                        // The auto filter narrows AllResources only; AllItems keeps the full
                        // grouped list.
                        this.View.AllResources = this.View.AutoFilter.AutoFilterList(this.View.AllResources, this.View.Name);
                        this.View.AllItems = list6;
                    }
                }
            }
        }

        public virtual void FillControlsAgain(){}

        /// <summary>
        /// Gets the task's text for the chosen field using the default date format and current
        /// language, lowercases both strings unless MatchCase is set, and applies the chosen test.
        /// For example, "Detailed design review" searched for "design" lowercases to "detailed
        /// design review", where IndexOf gives 9, so Contains matches. An empty FindWhat gives
        /// index 0, so Contains matches every task and Contains_Not matches none. Any other test
        /// value returns false.
        /// </summary>
        public virtual bool FindTasks_DoesThisTaskMatches(Velvario.HPV7.Mpp.Task t)
        {
            string strA = t.GetTaskFieldText(this.FindTasks_status.FieldType, Global.app.OptionsViewDate.Default, Global.lang);
            // FindWhat is static, so every screen searches for the same text.
            string strB = FindTasks_Status.FindWhat;
            if (!this.FindTasks_status.MatchCase)
            {
                strA = strA.ToLower();
                strB = strB.ToLower();
            }
            switch (this.FindTasks_status.TestToPerform)
            {
                case FindTasks_Status.ETestToPerform.Equals:
                    return strA.Equals(strB);

                case FindTasks_Status.ETestToPerform.Equals_Not:
                    return !strA.Equals(strB);

                case FindTasks_Status.ETestToPerform.Contains:
                    return (strA.IndexOf(strB) != -1);

                case FindTasks_Status.ETestToPerform.Contains_Not:
                    return (strA.IndexOf(strB) == -1);
            }
            return false;
        }

        public virtual bool FindTasks_FindNext()
        {
            return false;
        }

        public virtual void FindTasks_Initiate(){}

        public virtual void Filters_Choose(){}

        public abstract void GoToDate(DateTime mDate);

        public abstract void GoToID(object mObject, int mID);

        public virtual void GoToTask(){}

        /// <summary>
        /// Always false for the lower view; otherwise it follows the view's group setting.
        /// </summary>
        public bool HasGroupAssignmentsApplied
        {
            get
            {
                if (this.IsLower)
                {
                    return false;
                }
                return this.View.Group.GroupAssignments;
            }
        }

        public int HightlightRow
        {
            get
            {
                return this._HightlightRow;
            }
            // When View is null or disposed, the value is dropped, not stored. The event fires
            // only after the screen is filled and has subscribers, and it fires even when the row
            // is unchanged.
            set
            {
                if ((this.View != null) && !this.View.IsDisposed())
                {
                    this._HightlightRow = value;
                    if (this.Filled && (this.HighlightRowChangedEvents != null))
                    {
                        HighlightEventArgs e = new HighlightEventArgs();
                        e.HighlightedRow = this._HightlightRow;
                        this.HighlightRowChangedEvents(this, e);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the container that Dispose(bool) releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public virtual void InsertColumn(){}

        /// <summary>
        /// The base draws nothing, and HasMorePages false ends the job after this page.
        /// </summary>
        public virtual void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.HasMorePages = false;
        }

        public virtual void PrintEnd(object sender, System.Drawing.Printing.PrintEventArgs e){}

        public virtual bool HasPrintData()
        {
            return false;
        }

        public virtual void PrintLegend(System.Drawing.Printing.PrintPageEventArgs e, Rectangle Where){}

        public virtual void PrintLegendPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.HasMorePages = false;
        }

        /// <summary>
        /// Forwards one page, by index, to the screen's own view print settings.
        /// </summary>
        public static void PrintPage(ScreenControl View, ref System.Drawing.Printing.PrintPageEventArgs e, Velvario.PrintEngine.IPrintable doc, int index)
        {
            AdvancedPrintSettings viewSettings = (AdvancedPrintSettings) View.View.AdvancedPrintSettings;
            viewSettings.PrintPage(ref e, doc, index);
        }

        /// <summary>
        /// Each job gets new page counters. The AditionalPrintData constructor reads PageSettings,
        /// so this needs the settings that Fill creates when a printer exists.
        /// </summary>
        public virtual void PrintStart(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            this.PrintData = new AditionalPrintData(this);
        }

        /// <summary>
        /// Passes the size by reference so the print settings can read and change it.
        /// </summary>
        public static void PrintStart(ScreenControl View, ref System.Drawing.Size UsefullPageSize)
        {
            View.PageSettings.PrintStart(ref UsefullPageSize);
        }
        
        public virtual bool PrintBlankPages { get { return PageSettings.PrintBlankPages; } }
        
        /// <summary>
        /// Forwards a mouse position to subscribers, with the Y coordinate carried in
        /// HighlightedRow and the caller's sender passed on. Nothing is raised when View is gone,
        /// when the gate is off or when nobody listens.
        /// </summary>
        public void RaiseHighlightMousePositionChanged(object sender, int MouseY)
        {
            if ((((this.View != null) && !this.View.IsDisposed()) && this.RaiseHighlightMousePositionChanged_Allowed) && (this.HighlightMousePositionChangedEvents != null))
            {
                HighlightEventArgs e = new HighlightEventArgs();
                e.HighlightedRow = MouseY;
                this.HighlightMousePositionChangedEvents(sender, e);
                // No Application.DoEvents here or in HightlightRow (the handlers paint with Update()): from a
                // mouse handler it ran a click already queued, File > Exit, and Mono's DoEvents drops the quit
                // message that closing the main window posts, so the program kept running without a window.
            }
        }

        /// <summary>
        /// Acts only when the window is split and both views have a timescale. Refill re-switches
        /// the lower view so it is rebuilt. Without Refill, the upper timescale's size is copied
        /// into the lower view's LowerTimescale.
        /// </summary>
        public void SetLowerTimescale(bool Refill)
        {
            if ((((Global.app.IsWindowSplit && Global.app.upperView.HasTimescale) && (Global.app.upperView.View.Timescale != null)) && Global.app.lowerView.HasTimescale) && (Global.app.lowerView.View.Timescale != null))
            {
                if (Refill)
                {
                    Global.app.SwitchToLowerView(Global.app.lowerView.View.Name, true);
                }
                else
                {
                    Global.app.lowerView.View.LowerTimescale.CopySize(Global.app.upperView.View.Timescale);
                }
            }
        }

        public virtual void SetScrollBarMaximumValue(int maxValue){}

        public virtual int GetScrollBarMaximumValue()
        {
            return 0;
        }

        public virtual void ResetScrollBarMaximumValueToDefault(){}
        
        public virtual void SetVisibleListItemsForLowerView(ArrayList visibleItems){}

        /// <summary>
        /// ZoomIndex -1 and HightlightRow -1 mean nothing is chosen yet. Filled false makes the
        /// first Fill run its setup.
        /// </summary>
        public ScreenControl()
        {
            this.ZoomIndex = -1;
            this.FindTasks_status = new FindTasks_Status();
            this.CanShowTimescaleDialog = true;
            this.RaiseHighlightMousePositionChanged_Allowed = true;
            this.InitializeComponent();
            this.Filled = false;
            this._HightlightRow = -1;
        }

        public virtual void ScrollTimescaleTo(int index){}

        public virtual void ScrollVTo(int index){}

        public virtual void HideColumn(){}

        public virtual void ShowGridlines(){}

        public virtual void ShowLayout(){}

        public virtual void ShowLevel(int level){}
        
        public virtual void ShowPogressLine(){}

        public virtual void ShowTimescale(){}

        public virtual void ShowZoom(){}

        public virtual void ZoomIn(){}

        public virtual void ZoomOut(){}

        public virtual void WriteInString(ref StringBuilder mString, ref int mLevel){}

        /// <summary>
        /// Shows the sort dialog. On OK, if the window is split and both views share a screen type,
        /// both are marked unfilled and refilled, upper then lower. Otherwise only this screen is
        /// refilled. SwitchSort is set for the switch and cleared after it, and the dialog is
        /// disposed either way.
        /// </summary>
        public virtual void Sort()
        {
            SoloSort sort = new SoloSort(this.View.ItemsType, this.View);
            if (DialogResult.OK == sort.ShowDialog())
            {
                Global.app.FillTasks = true;
                Application.DoEvents();
                this.Cursor = Cursors.WaitCursor;
                Global.app.SwitchSort = true;
                if (Global.app.IsWindowSplit && (Global.app.upperView.View.ScreenType == Global.app.lowerView.View.ScreenType))
                {
                    Global.app.upperView.Filled = false;
                    Global.app.lowerView.Filled = false;
                    Global.app.SwitchToUpperView(this.View.Name, false);
                    Global.app.SwitchToLowerView(this.View.Name);
                }
                else
                {
                    this.Filled = false;
                    Global.app.SwitchToView(this.View.Name);
                }
                Global.app.SwitchSort = false;
                this.Cursor = Cursors.Default;
            }
            sort.Dispose();
        }

        /// <summary>
        /// Sorts by one criterion index in ascending order and refills only this screen, even when
        /// the window is split.
        /// </summary>
        public virtual void SortBy(int index)
        {
            this.View.Sort_Criteria_1 = index;
            this.View.Sort_Criteria_1_Ascending = true;
            this.Filled = false;
            Global.app.FillTasks = true;
            Global.app.SwitchSort = true;
            Global.app.SwitchToView(this.View.Name);
            Global.app.SwitchSort = false;
            this.Cursor = Cursors.Default;
        }

        public virtual void Close(){}

        public virtual void ScrollTimescaleLeft(){}

        public virtual void ScrollTimescaleRight(){}

        public virtual void TaskInformation(){}

        public virtual void TaskNotes(){}

        public virtual void SelectAll(){}

        public virtual void UnhideTimescaleScrollBar()
        {
        }

        public virtual void HideTimescaleScrollBar()
        {
        }

        public virtual void UpdateSplitterPosition(int newSplitPosition){}

        public virtual int GetSplitPosition()
        {
            return 0;
        }

        public virtual int GetTimescaleScrollBarValue()
        {
            return 0;
        }

        public virtual ArrayList GetSelectedItems()
        {
            return null;
        }

        public virtual void RefreshTable(){}

        /// <summary>
        /// Custom accessors with synchronized add and remove, which lock the instance while the
        /// delegate list is combined or removed; the same pattern backs the three events below.
        /// </summary>
        public event HighlightEventHandler HighlightRowChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.HighlightRowChangedEvents = (HighlightEventHandler) Delegate.Combine(this.HighlightRowChangedEvents, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.HighlightRowChangedEvents = (HighlightEventHandler) Delegate.Remove(this.HighlightRowChangedEvents, value);
            }
        }

        public event HighlightEventHandler HighlightMousePositionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.HighlightMousePositionChangedEvents = (HighlightEventHandler) Delegate.Combine(this.HighlightMousePositionChangedEvents, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.HighlightMousePositionChangedEvents = (HighlightEventHandler) Delegate.Remove(this.HighlightMousePositionChangedEvents, value);
            }
        }

        public event DelegateSelectionChanged SelectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.SelectionChangedEvents = (DelegateSelectionChanged) Delegate.Combine(this.SelectionChangedEvents, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.SelectionChangedEvents = (DelegateSelectionChanged) Delegate.Remove(this.SelectionChangedEvents, value);
            }
        }

        public event MPPFile.LoadProgressChangedDelegate LoadProgressChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.LoadProgressChangedEvent = (MPPFile.LoadProgressChangedDelegate) Delegate.Combine(this.LoadProgressChangedEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.LoadProgressChangedEvent = (MPPFile.LoadProgressChangedDelegate) Delegate.Remove(this.LoadProgressChangedEvent, value);
            }
        }

        /// <summary>
        /// Reports load progress to subscribers; with none it does nothing.
        /// </summary>
        public void OnLoadProgressChanged(int NewValue)
        {
            if (this.LoadProgressChangedEvent != null)
            {
                this.LoadProgressChangedEvent(NewValue);
            }
        }

        /// <summary>
        /// Starts a process whose file name is the item's HyperlinkHref. Any exception shows the
        /// localized warning text in a message box. An empty link or an item that is neither a Task
        /// nor a Resource does nothing.
        /// </summary>
        public void OpenHyperlink(object mItem)
        {
            if (mItem != null)
            {
                System.Diagnostics.Process process;
                string @string = Global.lang.HPVDictionary[@"kOpenLink_WarningMsg"].ToString();
                if (mItem != null && mItem is Velvario.HPV7.Mpp.Task)
                {
                    Velvario.HPV7.Mpp.Task task = mItem as Velvario.HPV7.Mpp.Task;
                    if (task.HyperlinkHref != "")
                    {
                        try
                        {
                            process = new System.Diagnostics.Process();
                            process.StartInfo.FileName = task.HyperlinkHref;
                            process.Start();
                        }
                        catch
                        {
                            MessageBox.Show(this, @string, @"Velvario Project Viewer", MessageBoxButtons.OK, MessageBoxIcon.None);
                        }
                    }
                }
                if (mItem != null && mItem is Resource)
                {
                    Resource resource = mItem as Resource;
                    if (resource.HyperlinkHref != "")
                    {
                        try
                        {
                            process = new System.Diagnostics.Process();
                            process.StartInfo.FileName = resource.HyperlinkHref;
                            process.Start();
                        }
                        catch
                        {
                            MessageBox.Show(this, @string, @"Velvario Project Viewer", MessageBoxButtons.OK, MessageBoxIcon.None);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the view's own text.
        /// </summary>
        public override string ToString()
        {
            return this.View.ToString();
        }

        /// <summary>
        /// Re-implements IDisposable explicitly, so a call made through an IDisposable reference
        /// runs this body, which disposes PageSettings; Dispose() called on the class itself still
        /// goes to the base component.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            if (this.PageSettings != null)
            {
                this.PageSettings.Dispose();
            }
        }

        protected virtual void SetOptions(){}

        /// <summary>
        /// Base answers for the zoom and hide state checks; derived screens return their own state.
        /// </summary>
        protected virtual bool ZoomInState()
        {
            return false;
        }

        protected virtual bool ZoomOutState()
        {
            return false;
        }

        protected virtual bool HideState()
        {
            return false;
        }

        /// <summary>
        /// Forwards the caller's sender and selection list; with no subscribers nothing happens.
        /// </summary>
        public void RaiseSelectionChanged(object sender, ArrayList selectedItems)
        {
            if (this.SelectionChangedEvents != null)
            {
                this.SelectionChangedEvents(sender, selectedItems);
            }
        }

        public delegate void DelegateSelectionChanged(object sender, ArrayList selectedItems);

        /// <summary>
        /// Page-layout state for one print job: header and footer sizes, the grid of page rows and
        /// columns, and the Stage of the current page. Stage is compared with the page constants
        /// below. Copies and Collate are static, so they are shared by every job.
        /// </summary>
        public class AditionalPrintData
        {
            public const int LEGEND_PAGE = 1000;
            public const int NOTES_PAGE = 1001;
            public const int BLANK_PAGE = 1002;
            public const int MAX_PRINTPREVIEW_PAGEROWS = 8;
            public bool PrintPreview;
            public PrintUtility PrintUtility;
            public bool Legend;
            public int LegendHeight;
            public int HeaderHeight;
            public int FooterHeight;
            public int PageRow;
            public int PageColumn;
            public int PageRows;
            public int PageColumns;
            public int TotalPages;
            public int HorizontalSeparatorPosition;
            /// <summary>
            /// A Width of -1 in SizeInPixels means the drawing width is unknown, so StartNewPage
            /// keeps the current PrintDirection.
            /// </summary>
            public Size PageSize = new Size(0, 0);
            public PrinterSettings PrinterSettings;
            public static int Copies = 1;
            public static bool Collate = true;
            public ScreenControl View;
            public int Stage;
            public ArrayList Notes = new ArrayList();
            public PrintUtility.PrintDirection PrintDirection = PrintUtility.PrintDirection.Down;
            public Font Font = new Font("Arial", 9f);
            public Size SizeInPixels = new Size(-1, -1);
            public int InformationRowsToPrint;
            public int InformationRowStart;
            public int InformationRowVisibleStart;
            public int InformationRowFinish;
            public int InformationRowVisibleFinish;
            public int InformationColumnStart;
            public int InformationColumnFinish;

            /// <summary>
            /// Clearing the cached header, footer and legend graphics makes the first StartNewPage
            /// of this job measure them and build new bitmaps.
            /// </summary>
            public AditionalPrintData(ScreenControl view)
            {
                this.View = view;
                this.PrinterSettings = this.View.PageSettings.GetPrinterSettings();
                this.View.PageSettings.Hdr_Graphics = null;
                this.View.PageSettings.Ftr_Graphics = null;
                this.View.PageSettings.Lgd_Graphics = null;
                this.PrintUtility = new PrintUtility();
                this.PrintUtility.startLine = -1;
            }

            /// <summary>
            /// Prepares one page: numbers it, draws header, footer and a legend below the table,
            /// shrinks DestinationRectangle to the space left for content, and advances the
            /// page-grid position.
            /// </summary>
            public void StartNewPage(PrintPageEventArgs e, out Rectangle DestinationRectangle)
            {
                this.PageSize = e.PageBounds.Size;
                this.TotalPages++;
                DestinationRectangle = e.MarginBounds;
                if (this.PrintPreview)
                {
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
                }
                // Both page numbers are offset from FirstPageNumber; for example, FirstPageNumber
                // 5 on the third page gives 5 - 1 + 3 = 7.
                this.View.PageSettings.Current_Page = (this.View.PageSettings.FirstPageNumber - 1) + this.TotalPages;
                this.View.PageSettings.Total_Pages = (this.View.PageSettings.FirstPageNumber - 1) + this.TotalPages;
                // Header height starts at 20 and MeasureHF may change it. A bitmap is made only
                // when height and width are positive, and only while no header graphics are
                // cached.
                if (this.View.PageSettings.Hdr_Graphics == null)
                {
                    this.HeaderHeight = 20;
                    this.View.PageSettings.MeasureHF(this.View.View.Header_RTF_Left, this.View.View.Header_RTF_Center, this.View.View.Header_RTF_Right, ref this.HeaderHeight);
                    if ((this.HeaderHeight > 0) && (DestinationRectangle.Width > 0))
                    {
                        this.View.PageSettings.Hdr_Image = new Bitmap(DestinationRectangle.Width, this.HeaderHeight);
                        this.View.PageSettings.Hdr_Graphics = Graphics.FromImage(this.View.PageSettings.Hdr_Image);
                        if (this.PrintPreview)
                        {
                            this.View.PageSettings.Hdr_Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
                        }
                    }
                }
                // Drawn on every page except blank pages in preview: rendered into the cached
                // bitmap, copied one pixel below the top and boxed.
                if ((!this.PrintPreview || (this.Stage != AditionalPrintData.BLANK_PAGE)) && (this.HeaderHeight > 0))
                {
                    this.View.PageSettings.DrawHF(this.View.PageSettings.Hdr_Graphics, Global.app.mFile, this.View.View.Header_RTF_Left, this.View.View.Header_RTF_Center, this.View.View.Header_RTF_Right, DestinationRectangle.Width, this.HeaderHeight, true);
                    e.Graphics.DrawImageUnscaled(this.View.PageSettings.Hdr_Image, DestinationRectangle.Left, DestinationRectangle.Top + 1);
                    e.Graphics.DrawRectangle(Pens.Black, DestinationRectangle.Left, DestinationRectangle.Top, DestinationRectangle.Width - 1, this.HeaderHeight);
                }
                // Same measure-once pattern as the header, for the footer.
                if (this.View.PageSettings.Ftr_Graphics == null)
                {
                    this.FooterHeight = 20;
                    this.View.PageSettings.MeasureHF(this.View.View.Footer_RTF_Left, this.View.View.Footer_RTF_Center, this.View.View.Footer_RTF_Right, ref this.FooterHeight);
                    if ((this.FooterHeight > 0) && (DestinationRectangle.Width > 0))
                    {
                        this.View.PageSettings.Ftr_Image = new Bitmap(DestinationRectangle.Width, this.FooterHeight);
                        this.View.PageSettings.Ftr_Graphics = Graphics.FromImage(this.View.PageSettings.Ftr_Image);
                        if (this.PrintPreview)
                        {
                            this.View.PageSettings.Ftr_Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
                        }
                    }
                }
                if ((!this.PrintPreview || (this.Stage != AditionalPrintData.BLANK_PAGE)) && (this.FooterHeight > 0))
                {
                    this.View.PageSettings.DrawHF(this.View.PageSettings.Ftr_Graphics, Global.app.mFile, this.View.View.Footer_RTF_Left, this.View.View.Footer_RTF_Center, this.View.View.Footer_RTF_Right, DestinationRectangle.Width, this.FooterHeight, true);
                    e.Graphics.DrawImageUnscaled(this.View.PageSettings.Ftr_Image, DestinationRectangle.Left, (DestinationRectangle.Bottom - this.FooterHeight) + 1);
                    e.Graphics.DrawRectangle(Pens.Black, DestinationRectangle.Left, DestinationRectangle.Bottom - this.FooterHeight, DestinationRectangle.Width - 1, this.FooterHeight - 1);
                }
                // Content space drops the header, footer and one pixel, then moves below the
                // header. For example, a margin height of 900 with header 40 and footer 30 leaves
                // 829, starting 40 lower.
                DestinationRectangle.Height -= (this.HeaderHeight + this.FooterHeight) + 1;
                DestinationRectangle.Offset(0, this.HeaderHeight);
                // The legend takes the bottom strip of every page except notes pages and preview
                // blank pages; the clip is restored afterwards.
                if ((!this.PrintPreview || (this.Stage != AditionalPrintData.BLANK_PAGE)) && ((this.View.PageSettings.PrintLegend == LegendType.BelowTable) && (this.Stage != AditionalPrintData.NOTES_PAGE)))
                {
                    DestinationRectangle.Height -= this.LegendHeight;
                    Rectangle rect = new Rectangle(DestinationRectangle.Left, DestinationRectangle.Bottom, DestinationRectangle.Width - 1, this.LegendHeight - 1);
                    Region clip = e.Graphics.Clip;
                    e.Graphics.SetClip(rect);
                    this.View.PrintLegend(e, rect);
                    e.Graphics.DrawRectangle(Pens.Black, rect);
                    e.Graphics.SetClip(clip, System.Drawing.Drawing2D.CombineMode.Replace);
                }
                if (this.SizeInPixels.Width != -1)
                {
                    // More columns are needed while the columns printed so far are narrower than
                    // the drawing. For example, with width 700 and 2000 pixels, PageColumn 2 gives
                    // 1400 < 2000, so the next page goes right.
                    this.PrintDirection = ((this.PageColumn * DestinationRectangle.Width) < this.SizeInPixels.Width) ? PrintUtility.PrintDirection.Right : PrintUtility.PrintDirection.Down;
                }
                // Preview blank pages carry a red notice and always step right.
                if (this.PrintPreview && (this.Stage == AditionalPrintData.BLANK_PAGE))
                {
                    e.Graphics.DrawString("This blank page is for print preview purposes only, it will not appear when printing.", this.Font, Brushes.Red, DestinationRectangle);
                    this.PrintDirection = PrintUtility.PrintDirection.Right;
                }
                // Right keeps the row at least 1 and moves to the next column; on the first page,
                // row 0 and column 0 become row 1, column 1. Down starts a new row at column 1.
                // PageRows and PageColumns keep the largest values reached.
                if (this.PrintDirection == PrintUtility.PrintDirection.Right)
                {
                    this.PageRow = Math.Max(1, this.PageRow);
                    this.PageColumn++;
                }
                else
                {
                    this.PageRow++;
                    this.PageColumn = 1;
                }
                this.PageColumns = Math.Max(this.PageColumn, this.PageColumns);
                this.PageRows = Math.Max(this.PageRow, this.PageRows);
            }
        }

        /// <summary>
        /// Search settings for one screen. FindWhat is static and shared by all screens. The field
        /// starts at type 14 and the test at Contains.
        /// </summary>
        public class FindTasks_Status
        {
            public static string FindWhat = "";
            public int FieldType = 14;
            public int Index;
            public FindTasks_Status.ETestToPerform TestToPerform = FindTasks_Status.ETestToPerform.Contains;
            public FindTasks_Status.EDirection Direction;
            public bool MatchCase;
            public int MaximumIndex;

            public enum EDirection
            {
                Down,
                Up,
                /// <summary>
                /// Alias with the same value as Down.
                /// </summary>
                DOWN = Down
            }

            public enum ETestToPerform
            {
                Equals,
                Equals_Not,
                Contains,
                Contains_Not
            }
        }

        public delegate void HighlightEventHandler(object sender, HighlightEventArgs e);
    }
}
