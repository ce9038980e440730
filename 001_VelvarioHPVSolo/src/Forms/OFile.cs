/*
 * Wraps either one loaded project file or the shared global store in `MPPFile.Global`, so that one
 * API can list, add, rename and delete views, calendars, filters, tables and groups in either of
 * them. The constructor picks the mode, and every operation branches on `IsXml`. Each change on
 * the global side is written out at once with `MPPFile.Global.Save()`, and stored copies there
 * carry ID -1. Global renames and deletes also update the project that is open in `Global.app`.
 * Project-side changes only edit the project's in-memory collections; for calendars, filters,
 * tables and groups, deleting a project item puts the global item of the same name back into the
 * project. The listing properties hide most negative-ID entries from a project's lists, and the
 * `Exists` checks read those lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;


namespace Velvario.HPV_Solo.Forms
{
    public class OFile : System.Object, System.IComparable
    {
        /// <summary>
        /// True for the global store. It is set for any constructor argument that is not an
        /// `MPPFile`, null included, and it picks the branch in every `Add`, `Rename` and `Delete`
        /// method and in each listing property.
        /// </summary>
        public bool IsXml;

        /// <summary>
        /// The project whose collections the non-global branches edit; `IsLive` compares it by
        /// reference with the application's open file.
        /// </summary>
        public MPPFile MppFile;
        // not set for IsXML

        public string Name;


        public OFile(object file)
        {
            // In the global mode `MppFile` stays null and `Name` is always the fixed text
            // `Global.Xml`.
            this.IsXml = !(file is MPPFile);
            if (this.IsXml)
            {
                Name = "Global.Xml";
                return;
            }
            else
            {
                this.MppFile = (MPPFile)file;
                string s = MppFile.mFileName;
                // Keeps only the text after the last backslash: `plans\site.mpp` gives i = 5 and
                // `Name` "site.mpp"; with no backslash i is -1 and the whole string is kept.
                int i = s.LastIndexOf("\\");

                string t = s.Substring(i < 0 ? 0 : i + 1);

                Name = t;
            }
        }


        /// <summary>
        /// True when this wrapper's project is the very object open in the application (a reference
        /// comparison); only the project branch of `RenameView` reads it.
        /// </summary>
        private bool IsLive
        {
            get
            {
                return (this.MppFile == Global.app.mFile);
            }
        }

        /// <summary>
        /// The project open in the application, or null when nothing is open or the open file is
        /// the global one. Global-side renames and deletes mirror their change into it, and
        /// `AddCalendar` gives it to the incoming calendar as `ParentFile`.
        /// </summary>
        private MPPFile LiveMpp
        {
            get
            {
                if ((Global.app.mFile != null) && !Global.app.mFile.IsGlobal)
                {
                    return Global.app.mFile;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Orders by `Name` against `obj.ToString()`, which for another `OFile` is its `Name`; the
        /// string comparison is culture-sensitive, and a null obj throws `NullReferenceException`.
        /// </summary>
        public int CompareTo(object obj)
        {
            return Name.CompareTo(obj.ToString());
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Stores a clone of `oView` rather than `oView` itself, replacing any view already stored
        /// under the same name.
        /// </summary>
        public void AddView(ViewData oView)
        {
            ViewData oViewClone = (ViewData)oView.Clone();

            if (this.IsXml)
            {
                // `Dictionary.Add` throws on an existing key, so a same-named global view is
                // removed first. The clone then gets ID -1, is added, and the store is saved at
                // once.
                if (MPPFile.Global.Views.ContainsKey(oView.Name))
                {
                    MPPFile.Global.Views.Remove(oView.Name);
                }
                (oViewClone).ID = -1;
                MPPFile.Global.Views.Add(oViewClone.Name, oViewClone);

                MPPFile.Global.Save();
            }
            else
            {
                bool mAdd = true;
                // `mNewID` ends one above the largest existing ID, or at 1 when no ID is positive:
                // IDs 3, -1 and 7 take it from 1 to 4, leave it at 4, then raise it to 8. The scan
                // runs before the same-named view is removed, so that view's ID still counts.
                int mNewID = 1;
                foreach (ViewData localViewData in MppFile.Views.Values)
                {
                    if (mNewID <= localViewData.ID)
                    {
                        mNewID = localViewData.ID + 1;
                    }
                }
                if (this.MppFile.Views.ContainsKey(oView.Name))
                {
                    this.MppFile.Views.Remove(oView.Name);
                }
                if (mAdd)
                {
                    oViewClone.ID = mNewID;
                    (oViewClone).SetRel(this.MppFile);
                    (oViewClone).ScreenReconstruct = true;
                    this.MppFile.Views.Add(oViewClone.Name, oViewClone);
                }
            }
        }

        /// <summary>
        /// Renames `oView` in place and rekeys it in the dictionary that holds it; renaming to the
        /// current name returns at once. Every step looks entries up by the old name, so
        /// `oView.Name` changes only near the end of each branch.
        /// </summary>
        public void RenameView(ViewData oView, string sNewName)
        {
            if (oView.Name == sNewName)
            {
                return;
            }

            if (IsXml)
            {
                // The view is rekeyed under `sNewName`; if that key is already taken, `Add` throws
                // after the old entry has been removed.
                MPPFile.Global.Views.Remove(oView.Name);
                MPPFile.Global.Views.Add(sNewName, oView);

                // Mirrors the rename into the open project when it has an entry under the old
                // name. A negative-ID entry there is dropped if the project already has a view
                // under the new name; otherwise it is rekeyed to `oView`. An entry with ID 0 or
                // more stays, and `oView` is added beside it under the new name unless that name
                // is taken, then bound to the project and flagged for `ScreenReconstruct`.
                if ((LiveMpp != null) && LiveMpp.Views.ContainsKey(oView.Name))
                {
                    if ((LiveMpp.Views[oView.Name]).ID < 0)
                    {
                        if (LiveMpp.Views.ContainsKey(sNewName))
                        {
                            LiveMpp.Views.Remove(oView.Name);
                        }
                        else
                        {
                            LiveMpp.Views.Remove(oView.Name);
                            LiveMpp.Views.Add(sNewName, oView);
                        }
                    }
                    else
                    {
                        if (!LiveMpp.Views.ContainsKey(sNewName))
                        {
                            LiveMpp.Views.Add(sNewName, oView);
                            oView.SetRel(LiveMpp);
                            oView.ScreenReconstruct = true;
                        }
                    }
                }

                // The rename happens only here, after the lookups above that key on the old name.
                oView.Name = sNewName;

                MPPFile.Global.Save();
            }
            else
            {
                // Takes the view out under its old name; the steps below settle what the old and
                // the new name map to afterwards.
                MppFile.Views.Remove(oView.Name);

                // When this project is open and the global store has a view with the old name,
                // that global view is put back under the old name and bound to this project, so
                // the name still resolves after the project's own view leaves it.
                if (IsLive && MPPFile.Global.Views.ContainsKey(oView.Name))
                {
                    ViewData oViewG = MPPFile.Global.Views[oView.Name];

                    MppFile.Views.Add(oViewG.Name, oViewG);
                    oViewG.SetRel(MppFile);
                    oViewG.ScreenReconstruct = true;

                }

                // In the open project, a view already under the new name is dropped so the final
                // `Add` cannot hit a duplicate key. In a project that is not open, a taken new
                // name makes that `Add` throw.
                if (IsLive && MppFile.Views.ContainsKey(sNewName))
                {
                    MppFile.Views.Remove(sNewName);
                }

                // Per-task and per-resource style entries keyed by the view name follow the
                // rename; this has to run while `oView.Name` still holds the old name.
                MoveExceptions(oView.Name, sNewName);

                oView.Name = sNewName;
                MppFile.Views.Add(oView.Name, oView);
            }
        }
        /// <summary>
        /// Removing an absent name does nothing in either branch, because `Dictionary.Remove` just
        /// returns false. Unlike the other `Delete` methods, the project branch does not bring back
        /// a global view of the same name.
        /// </summary>
        public void DeleteView(ViewData oView)
        {
            if (IsXml)
            {
                MPPFile.Global.Views.Remove(oView.Name);
                MPPFile.Global.Save();
                // In the open project only a negative-ID entry under that name is removed; a view
                // of the same name with ID 0 or more stays.
                if ((LiveMpp != null) && LiveMpp.Views.ContainsKey(oView.Name))
                {
                    if ((LiveMpp.Views[oView.Name]).ID < 0)
                    {
                        LiveMpp.Views.Remove(oView.Name);
                    }
                }
            }
            else
            {
                MppFile.Views.Remove(oView.Name);
            }
        }

        /// <summary>
        /// Reads the `Views` property, so for a project, views with a negative ID are not counted.
        /// </summary>
        public bool ExistsView(string sName)
        {
            return Views.ContainsKey(sName);
        }
        /// <summary>
        /// Moves each task's and each resource's `Styles` entry from `oldName` to `newName`,
        /// overwriting whatever `newName` held. An entry whose stored value is null is removed but
        /// not re-added, because `exc` also serves as the found flag. Tasks and resources with no
        /// `oldName` entry are left untouched.
        /// </summary>
        void MoveExceptions(string oldName, string newName)
        {
            object exc;
            foreach (Task oTask in MppFile.AllTasks)
            {
                exc = null;
                if (oTask.Styles.ContainsKey(oldName))
                {
                    exc = oTask.Styles[oldName];
                    oTask.Styles.Remove(oldName);
                }

                if (exc != null)
                {
                    if (oTask.Styles.ContainsKey(newName))
                    {
                        oTask.Styles[newName] = exc;
                    }
                    else
                    {
                        oTask.Styles.Add(newName, exc);
                    }
                }
            }

            foreach (Resource oResource in MppFile.AllResources)
            {
                exc = null;
                if (oResource.Styles.ContainsKey(oldName))
                {
                    exc = oResource.Styles[oldName];
                    oResource.Styles.Remove(oldName);
                }

                if (exc != null)
                {
                    if (oResource.Styles.ContainsKey(newName))
                    {
                        oResource.Styles[newName] = exc;
                    }
                    else
                    {
                        oResource.Styles.Add(newName, exc);
                    }
                }
            }
        }

        /// <summary>
        /// Stores a clone of `oCalendar`, replacing only the first calendar found with the same
        /// name, matched exactly.
        /// </summary>
        public void AddCalendar(MPXCalendar oCalendar)
        {
            int mNewID;
            MPXCalendar oMpxFoundCalendar;

            // Set on the caller's object before it is cloned: the open project, or null when none
            // is open or the open file is global.
            oCalendar.ParentFile = LiveMpp;

            MPXCalendar oCalendarClone = (MPXCalendar)(oCalendar.Clone());

            if (IsXml)
            {
                // Only the first global calendar with that name is removed. The clone is then
                // added with ID -1 and the store is saved.
                MPXCalendar deleteCalendar = null;
                foreach (MPXCalendar oMpxCalendar in MPPFile.Global.Calendars)
                {
                    if (oMpxCalendar.Name == oCalendar.Name)
                    {
                        deleteCalendar = oMpxCalendar;
                        break;
                    }
                }

                if (deleteCalendar != null)
                {
                    MPPFile.Global.Calendars.Remove(deleteCalendar);
                }
                (oCalendarClone).ID = -1;
                MPPFile.Global.Calendars.Add(oCalendarClone);

                MPPFile.Global.Save();
            }
            else
            {
                // A project copy always gets ID 1 here, not one computed from the existing IDs;
                // since 1 is above 0, the `Calendars` property lists it.
                mNewID = 1;
                oMpxFoundCalendar = null;
                foreach (MPXCalendar oMpxCalendar in MppFile.BaseCalendars)
                {
                    if (oMpxCalendar.Name == oCalendar.Name)
                    {
                        oMpxFoundCalendar = oMpxCalendar;
                        break;
                    }
                }
                if (oMpxFoundCalendar != null)
                {
                    MppFile.BaseCalendars.Remove(oMpxFoundCalendar);
                }
                (oCalendarClone).ID = mNewID;
                MppFile.BaseCalendars.Add(oCalendarClone);
            }
        }
        /// <summary>
        /// Removes by reference, so a different calendar object that only shares the name is left
        /// in the list.
        /// </summary>
        public void DeleteCalendar(MPXCalendar oCalendar)
        {
            if (IsXml)
            {
                MPPFile.Global.Calendars.Remove(oCalendar);
                MPPFile.Global.Save();
                // The same object is also taken out of the open project, where `RenameCalendar`
                // can have added it.
                if ((LiveMpp != null) && LiveMpp.BaseCalendars.Contains(oCalendar))
                {
                    LiveMpp.BaseCalendars.Remove(oCalendar);
                }
            }
            else
            {
                // After the project's calendar goes, the first global calendar with the same name
                // is added to the project's base calendars. That object keeps its own ID (-1 when
                // `AddCalendar` stored it), so the `Calendars` property, which lists only IDs
                // above 0, does not show it.
                MppFile.BaseCalendars.Remove(oCalendar);

                MPXCalendar oGCalendar = null;
                foreach (MPXCalendar oMpxCalendar in MPPFile.Global.Calendars)
                {
                    if (oMpxCalendar.Name == oCalendar.Name)
                    {
                        oGCalendar = oMpxCalendar;
                        break;
                    }
                }

                if (oGCalendar != null)
                {
                    MppFile.BaseCalendars.Add(oGCalendar);
                }
            }
        }

        /// <summary>
        /// The name check is exact and case-sensitive. `RenameFilter`, `RenameTable` and
        /// `RenameGroup` repeat this shape but also match on `Type` or `ResourceFlag`.
        /// </summary>
        public void RenameCalendar(MPXCalendar oCalendar, string sNewName)
        {
            if (oCalendar.Name == sNewName)
            {
                return;
            }
            if (IsXml)
            {
                // Mirrors into the open project. If the project holds this calendar and also holds
                // another one already named `sNewName`, this calendar is removed there, so the two
                // never share a name. If the project does not hold it and the new name is free, it
                // is added. The search runs before the rename below, so a match is always some
                // other calendar.
                if (LiveMpp != null)
                {
                    if (LiveMpp.BaseCalendars.Contains(oCalendar))
                    {
                        MPXCalendar oMpxCalendar = null;
                        foreach (MPXCalendar oMpxFilter in LiveMpp.BaseCalendars)
                        {
                            if (oMpxFilter.Name == sNewName)
                            {
                                oMpxCalendar = oMpxFilter;
                                break;
                            }
                        }

                        if (oMpxCalendar != null)
                        {
                            LiveMpp.BaseCalendars.Remove(oCalendar);
                        }
                    }
                    else
                    {
                        bool bFound = false;
                        foreach (MPXCalendar oMpxFilter in LiveMpp.BaseCalendars)
                        {
                            if (oMpxFilter.Name == sNewName)
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound)
                        {
                            LiveMpp.BaseCalendars.Add(oCalendar);
                        }
                    }
                }
                oCalendar.Name = sNewName;

                MPPFile.Global.Save();
            }
            else
            {
                // The first project calendar already named `sNewName` is removed, so the renamed
                // calendar takes that name over.
                MPXCalendar oMpxCalendar = null;
                foreach (MPXCalendar oMpxFilter in MppFile.BaseCalendars)
                {
                    if (oMpxFilter.Name == sNewName)
                    {
                        oMpxCalendar = oMpxFilter;
                        break;
                    }
                }

                if (oMpxCalendar != null)
                {
                    MppFile.BaseCalendars.Remove(oMpxCalendar);
                }

                oCalendar.Name = sNewName;
            }
        }

        /// <summary>
        /// Goes through the `Calendars` property, so for a project only calendars with an ID above
        /// 0 count; the name must match exactly.
        /// </summary>
        public bool ExistsCalendar(string sName)
        {
            bool rResult = false;
            ArrayList colCalendars = Calendars;
            foreach (MPXCalendar oMpxCalendar in colCalendars)
            {
                if (oMpxCalendar.Name == sName)
                {
                    rResult = true;
                    break;
                }
            }
            return rResult;
        }

        /// <summary>
        /// Same flow as `AddCalendar`, except that two filters count as the same only when both
        /// `Name` and `Type` match, so a task filter and a resource filter can share a name;
        /// `ParentFile` is not set here.
        /// </summary>
        public void AddFilter(Filter oFilter)
        {
            int mNewID;
            Filter oMpxFoundFilter;

            Filter oFilterClone = (Filter)(oFilter.Clone());

            if (IsXml)
            {
                Filter deleteFilter = null;
                foreach (Filter oMpxFilter in MPPFile.Global.Filters)
                {
                    if ((oMpxFilter.Name == oFilter.Name) && (oMpxFilter.Type == oFilter.Type))
                    {
                        deleteFilter = oMpxFilter;
                        break;
                    }
                }

                if (deleteFilter != null)
                {
                    MPPFile.Global.Filters.Remove(deleteFilter);
                }
                (oFilterClone).ID = -1;
                MPPFile.Global.Filters.Add(oFilterClone);

                MPPFile.Global.Save();
            }
            else
            {
                // A project copy gets ID 1, which the `Filters` property (IDs 0 and up) lists.
                mNewID = 1;
                oMpxFoundFilter = null;
                foreach (Filter oMpxFilter in MppFile.Filters)
                {
                    if ((oMpxFilter.Name == oFilter.Name) && (oMpxFilter.Type == oFilter.Type))
                    {
                        oMpxFoundFilter = oMpxFilter;
                        break;
                    }
                }
                if (oMpxFoundFilter != null)
                {
                    MppFile.Filters.Remove(oMpxFoundFilter);
                }
                (oFilterClone).ID = mNewID;
                MppFile.Filters.Add(oFilterClone);
            }
        }
        /// <summary>
        /// Same flow as `DeleteCalendar`, matching on `Name` and `Type`: deleting a project filter
        /// brings back the global filter of that name and type, if one exists.
        /// </summary>
        public void DeleteFilter(Filter oFilter)
        {
            if (IsXml)
            {
                MPPFile.Global.Filters.Remove(oFilter);
                MPPFile.Global.Save();
                if ((LiveMpp != null) && LiveMpp.Filters.Contains(oFilter))
                {
                    LiveMpp.Filters.Remove(oFilter);
                }
            }
            else
            {
                MppFile.Filters.Remove(oFilter);

                Filter oGFilter = null;
                foreach (Filter oMpxFilter in MPPFile.Global.Filters)
                {
                    if ((oMpxFilter.Name == oFilter.Name) && (oMpxFilter.Type == oFilter.Type))
                    {
                        oGFilter = oMpxFilter;
                        break;
                    }
                }

                if (oGFilter != null)
                {
                    MppFile.Filters.Add(oGFilter);
                }
            }
        }

        /// <summary>
        /// Same flow as `RenameCalendar`; only a filter of the same `Type` under `sNewName` counts
        /// as a clash.
        /// </summary>
        public void RenameFilter(Filter oFilter, string sNewName)
        {
            if (oFilter.Name == sNewName)
            {
                return;
            }
            if (IsXml)
            {
                if (LiveMpp != null)
                {
                    if (LiveMpp.Filters.Contains(oFilter))
                    {
                        Filter oMpxFilter = null;
                        foreach (Filter oMpxFilter2 in LiveMpp.Filters)
                        {
                            if ((oMpxFilter2.Name == sNewName) && (oMpxFilter2.Type == oFilter.Type))
                            {
                                oMpxFilter = oMpxFilter2;
                                break;
                            }
                        }

                        if (oMpxFilter != null)
                        {
                            LiveMpp.Filters.Remove(oFilter);
                        }
                    }
                    else
                    {
                        bool bFound = false;
                        foreach (Filter oMpxFilter in LiveMpp.Filters)
                        {
                            if ((oMpxFilter.Name == sNewName) && (oMpxFilter.Type == oFilter.Type))
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound)
                        {
                            LiveMpp.Filters.Add(oFilter);
                        }
                    }
                }
                oFilter.Name = sNewName;

                MPPFile.Global.Save();
            }
            else
            {
                Filter oMpxFilter = null;
                foreach (Filter oMpxFilter2 in MppFile.Filters)
                {
                    if ((oMpxFilter2.Name == sNewName) && (oMpxFilter2.Type == oFilter.Type))
                    {
                        oMpxFilter = oMpxFilter2;
                        break;
                    }
                }

                if (oMpxFilter != null)
                {
                    MppFile.Filters.Remove(oMpxFilter);
                }

                oFilter.Name = sNewName;
            }
        }

        /// <summary>
        /// A true `bIsResource` matches only filters whose `Type` is `ClassType.Resource`; false
        /// matches every other `Type`. For a project, negative-ID filters are not in `Filters` and
        /// so never match.
        /// </summary>
        public bool ExistsFilter(string sName, bool bIsResource)
        {
            bool rResult = false;
            ArrayList colFilters = Filters;
            foreach (Filter oMpxFilter in colFilters)
            {
                if ((oMpxFilter.Name == sName) && ((oMpxFilter.Type == ClassType.Resource) == bIsResource))
                {
                    rResult = true;
                    break;
                }
            }
            return rResult;
        }

        /// <summary>
        /// Same flow as `AddFilter`, with `ResourceFlag` instead of `Type` deciding whether two
        /// tables with one name are the same.
        /// </summary>
        public void AddTable(Table oTable)
        {
            int mNewID;
            Table oMpxFoundTable;

            Table oTableClone = (Table)(oTable.Clone());

            if (IsXml)
            {
                Table deleteTable = null;
                foreach (Table oMpxTable in MPPFile.Global.Tables)
                {
                    if ((oMpxTable.Name == oTable.Name) && (oMpxTable.ResourceFlag == oTable.ResourceFlag))
                    {
                        deleteTable = oMpxTable;
                        break;
                    }
                }

                if (deleteTable != null)
                {
                    MPPFile.Global.Tables.Remove(deleteTable);
                }
                (oTableClone).ID = -1;
                MPPFile.Global.Tables.Add(oTableClone);

                MPPFile.Global.Save();
            }
            else
            {
                mNewID = 1;
                oMpxFoundTable = null;
                foreach (Table oMpxTable in MppFile.Tables)
                {
                    if ((oMpxTable.Name == oTable.Name) && (oMpxTable.ResourceFlag == oTable.ResourceFlag))
                    {
                        oMpxFoundTable = oMpxTable;
                        break;
                    }
                }
                if (oMpxFoundTable != null)
                {
                    MppFile.Tables.Remove(oMpxFoundTable);
                }
                (oTableClone).ID = mNewID;
                MppFile.Tables.Add(oTableClone);
            }
        }
        /// <summary>
        /// Same flow as `DeleteFilter`, matching on `Name` and `ResourceFlag`.
        /// </summary>
        public void DeleteTable(Table oTable)
        {
            if (IsXml)
            {
                MPPFile.Global.Tables.Remove(oTable);
                MPPFile.Global.Save();
                if ((LiveMpp != null) && LiveMpp.Tables.Contains(oTable))
                {
                    LiveMpp.Tables.Remove(oTable);
                }
            }
            else
            {
                MppFile.Tables.Remove(oTable);

                Table oGTable = null;
                foreach (Table oMpxTable in MPPFile.Global.Tables)
                {
                    if ((oMpxTable.Name == oTable.Name) && (oMpxTable.ResourceFlag == oTable.ResourceFlag))
                    {
                        oGTable = oMpxTable;
                        break;
                    }
                }

                if (oGTable != null)
                {
                    MppFile.Tables.Add(oGTable);
                }
            }
        }

        /// <summary>
        /// Same flow as `RenameFilter`; only a table with the same `ResourceFlag` under `sNewName`
        /// counts as a clash.
        /// </summary>
        public void RenameTable(Table oTable, string sNewName)
        {
            if (oTable.Name == sNewName)
            {
                return;
            }
            if (IsXml)
            {
                if (LiveMpp != null)
                {
                    if (LiveMpp.Tables.Contains(oTable))
                    {
                        Table oMpxTable = null;
                        foreach (Table oMpxTable2 in LiveMpp.Tables)
                        {
                            if ((oMpxTable2.Name == sNewName) && (oMpxTable2.ResourceFlag == oTable.ResourceFlag))
                            {
                                oMpxTable = oMpxTable2;
                                break;
                            }
                        }

                        if (oMpxTable != null)
                        {
                            LiveMpp.Tables.Remove(oTable);
                        }
                    }
                    else
                    {
                        bool bFound = false;
                        foreach (Table oMpxTable in LiveMpp.Tables)
                        {
                            if ((oMpxTable.Name == sNewName) && (oMpxTable.ResourceFlag == oTable.ResourceFlag))
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound)
                        {
                            LiveMpp.Tables.Add(oTable);
                        }
                    }
                }
                oTable.Name = sNewName;

                MPPFile.Global.Save();
            }
            else
            {
                Table oMpxTable = null;
                foreach (Table oMpxTable2 in MppFile.Tables)
                {
                    if ((oMpxTable2.Name == sNewName) && (oMpxTable2.ResourceFlag == oTable.ResourceFlag))
                    {
                        oMpxTable = oMpxTable2;
                        break;
                    }
                }

                if (oMpxTable != null)
                {
                    MppFile.Tables.Remove(oMpxTable);
                }

                oTable.Name = sNewName;
            }
        }

        /// <summary>
        /// Compares `ResourceFlag` directly with `bIsResource`; for a project, negative-ID tables
        /// are not in `Tables` and so never match.
        /// </summary>
        public bool ExistsTable(string sName, bool bIsResource)
        {
            bool rResult = false;
            ArrayList colTables = Tables;
            foreach (Table oMpxTable in colTables)
            {
                if ((oMpxTable.Name == sName) && (oMpxTable.ResourceFlag == bIsResource))
                {
                    rResult = true;
                    break;
                }
            }
            return rResult;
        }

        /// <summary>
        /// Same flow as `AddFilter`: a group is replaced only when both `Name` and `Type` match,
        /// and a project copy gets ID 1.
        /// </summary>
        public void AddGroup(Group oGroup)
        {
            int mNewID;
            Group oMpxFoundGroup;

            Group oGroupClone = (Group)(oGroup.Clone());

            if (IsXml)
            {
                Group deleteGroup = null;
                foreach (Group oMpxGroup in MPPFile.Global.Groups)
                {
                    if ((oMpxGroup.Name == oGroup.Name) && (oMpxGroup.Type == oGroup.Type))
                    {
                        deleteGroup = oMpxGroup;
                        break;
                    }
                }

                if (deleteGroup != null)
                {
                    MPPFile.Global.Groups.Remove(deleteGroup);
                }
                (oGroupClone).ID = -1;
                MPPFile.Global.Groups.Add(oGroupClone);

                MPPFile.Global.Save();
            }
            else
            {
                mNewID = 1;
                oMpxFoundGroup = null;
                foreach (Group oMpxGroup in MppFile.Groups)
                {
                    if ((oMpxGroup.Name == oGroup.Name) && (oMpxGroup.Type == oGroup.Type))
                    {
                        oMpxFoundGroup = oMpxGroup;
                        break;
                    }
                }
                if (oMpxFoundGroup != null)
                {
                    MppFile.Groups.Remove(oMpxFoundGroup);
                }
                (oGroupClone).ID = mNewID;
                MppFile.Groups.Add(oGroupClone);
            }
        }
        /// <summary>
        /// Same flow as `DeleteFilter`, matching on `Name` and `Type`.
        /// </summary>
        public void DeleteGroup(Group oGroup)
        {
            if (IsXml)
            {
                MPPFile.Global.Groups.Remove(oGroup);
                MPPFile.Global.Save();
                if ((LiveMpp != null) && LiveMpp.Groups.Contains(oGroup))
                {
                    LiveMpp.Groups.Remove(oGroup);
                }
            }
            else
            {
                MppFile.Groups.Remove(oGroup);

                Group oGroup2 = null;
                foreach (Group oMpxGroup in MPPFile.Global.Groups)
                {
                    if ((oMpxGroup.Name == oGroup.Name) && (oMpxGroup.Type == oGroup.Type))
                    {
                        oGroup2 = oMpxGroup;
                        break;
                    }
                }

                if (oGroup2 != null)
                {
                    MppFile.Groups.Add(oGroup2);
                }
            }
        }

        /// <summary>
        /// Same flow as `RenameFilter`; only a group of the same `Type` under `sNewName` counts as
        /// a clash.
        /// </summary>
        public void RenameGroup(Group oGroup, string sNewName)
        {
            if (oGroup.Name == sNewName)
            {
                return;
            }
            if (IsXml)
            {
                if (LiveMpp != null)
                {
                    if (LiveMpp.Groups.Contains(oGroup))
                    {
                        Group oMpxGroup = null;
                        foreach (Group oMpxGroup2 in LiveMpp.Groups)
                        {
                            if ((oMpxGroup2.Name == sNewName) && (oMpxGroup2.Type == oGroup.Type))
                            {
                                oMpxGroup = oMpxGroup2;
                                break;
                            }
                        }

                        if (oMpxGroup != null)
                        {
                            LiveMpp.Groups.Remove(oGroup);
                        }
                    }
                    else
                    {
                        bool bFound = false;
                        foreach (Group oMpxGroup in LiveMpp.Groups)
                        {
                            if ((oMpxGroup.Name == sNewName) && (oMpxGroup.Type == oGroup.Type))
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound)
                        {
                            LiveMpp.Groups.Add(oGroup);
                        }
                    }
                }
                oGroup.Name = sNewName;

                MPPFile.Global.Save();
            }
            else
            {
                Group oMpxGroup = null;
                foreach (Group oMpxGroup2 in MppFile.Groups)
                {
                    if ((oMpxGroup2.Name == sNewName) && (oMpxGroup2.Type == oGroup.Type))
                    {
                        oMpxGroup = oMpxGroup2;
                        break;
                    }
                }

                if (oMpxGroup != null)
                {
                    MppFile.Groups.Remove(oMpxGroup);
                }

                oGroup.Name = sNewName;
            }
        }

        /// <summary>
        /// Unlike the other `Exists` checks, `Groups` also lists negative-ID groups that have no
        /// rows, so those can match here.
        /// </summary>
        public bool ExistsGroup(string sName, bool bIsResource)
        {
            bool rResult = false;
            ArrayList colGroups = Groups;
            foreach (Group oMpxGroup in colGroups)
            {
                if ((oMpxGroup.Name == sName) && ((oMpxGroup.Type == ClassType.Resource) == bIsResource))
                {
                    rResult = true;
                    break;
                }
            }
            return rResult;
        }


        /// <summary>
        /// For the global store the list comes from `MPPFile.Global.Calendars`. For a project, a
        /// new `ArrayList` holds only base calendars with an ID above 0, which leaves out both ID 0
        /// and the ID -1 copies; adding to that returned list does not change the project.
        /// </summary>
        public ArrayList Calendars
        {
            get
            {
                ArrayList colCalendars;
                if (IsXml)
                {
                    colCalendars = MPPFile.Global.Calendars;
                }
                else
                {
                    colCalendars = new ArrayList();
                    foreach (MPXCalendar oMPXCalendar in MppFile.BaseCalendars)
                    {
                        if (oMPXCalendar.ID > 0)
                        {
                            colCalendars.Add(oMPXCalendar);
                        }
                    }
                }

                return colCalendars;
            }
        }

        /// <summary>
        /// Keeps IDs of 0 and above, whereas `Calendars` also drops 0.
        /// </summary>
        public ArrayList Filters
        {
            get
            {
                ArrayList colFilters;
                if (IsXml)
                {
                    colFilters = MPPFile.Global.Filters;
                }
                else
                {
                    colFilters = new ArrayList();
                    foreach (Filter oFilter in MppFile.Filters)
                    {
                        if (oFilter.ID >= 0)
                        {
                            colFilters.Add(oFilter);
                        }
                    }
                }

                return colFilters;
            }
        }

        /// <summary>
        /// A group is kept when its ID is 0 or more, or when it has no rows whatever its ID: a
        /// group with ID -1 and three rows is left out, while one with ID -1 and no rows is listed.
        /// </summary>
        public ArrayList Groups
        {
            get
            {
                ArrayList colGroups;
                if (IsXml)
                {
                    colGroups = MPPFile.Global.Groups;
                }
                else
                {
                    colGroups = new ArrayList();
                    foreach (Group oGroup in MppFile.Groups)
                    {
                        if (oGroup.ID >= 0 || oGroup.Rows.Count == 0)
                        {
                            colGroups.Add(oGroup);
                        }
                    }
                }

                return colGroups;
            }
        }

        /// <summary>
        /// For a project, only tables with ID 0 or more go into the new list.
        /// </summary>
        public ArrayList Tables
        {
            get
            {
                ArrayList colTables;
                if (IsXml)
                {
                    colTables = MPPFile.Global.Tables;
                }
                else
                {
                    colTables = new ArrayList();
                    foreach (Table oTable in MppFile.Tables)
                    {
                        if (oTable.ID >= 0)
                        {
                            colTables.Add(oTable);
                        }
                    }
                }

                return colTables;
            }
        }

        /// <summary>
        /// For a project, a new dictionary under the same keys holds only views with ID 0 or more;
        /// `ExistsView` reads it, so its answer depends on those IDs.
        /// </summary>
        public Dictionary<string, ViewData> Views
        {
            get
            {
                Dictionary<string, ViewData> colView;
                if (IsXml)
                {
                    colView = MPPFile.Global.Views;
                }
                else
                {
                    colView = new Dictionary<string, ViewData>();
                    this.MppFile.Views.GetEnumerator();
                    foreach (KeyValuePair<string, ViewData> kvpViewData in MppFile.Views)
                    {
                        if (kvpViewData.Value.ID >= 0)
                        {
                            colView.Add(kvpViewData.Key, kvpViewData.Value);
                        }
                    }
                }

                return colView;
            }
        }
    }
}
