/*
 * Applies the language file's texts to the main form and loads a project's resource pool.
 * SetLanguage can first build a new Lang from Global.LanguagePath, then looks up each key and
 * writes the result into menus, toolbar tooltips, the view shortcut bar, outline-level items,
 * stored message strings and the status bar. It rebuilds the shortcut bar through Init and
 * reorders its entries alphabetically in two groups. ProcessRP loads the current file's resource
 * pool, optionally after a confirmation dialog, then copies the pool's resources into the file and
 * switches to the default view. A password failure shows the Password dialog and calls ProcessRP
 * again.
 */
#region Using Directives

using System;
using System.IO;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;

using TD.SandBar;
using Velvario.HPV7.Mpp;
using Velvario.HReports;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Utils;

#endregion

#region Namespace

namespace Velvario.HPV_Solo
{
    #region Class

    public partial class MainSolo : Form
    {
        #region Methods

        /// <summary>
        /// Sets every translated caption on the form from Lang. With ByPass false it reuses
        /// whatever Lang already holds, so Lang must already be loaded. With ByPass true it reloads
        /// the file first, so texts can be refreshed after the language changes.
        /// </summary>
        public void SetLanguage(Boolean ByPass)
        {
            if (ByPass)
            {
                // A fresh Lang object replaces the old one, so lookups below never read entries
                // cached from an earlier language file.
                Lang = new Lang();

                Lang.PathToLangFile = Global.LanguagePath;
                // The file has to be loaded before the first ValueForKey call below, because every
                // caption in this method comes from it.
                Lang.LoadLangFile();
            }

            //Menu

            //File
            menuFile.Text           = Lang.ValueForKey("kFile");
            // Menu captions take the looked-up text as is, while toolbar names and tooltips
            // further down pass the same keys through MPPUtility.RemoveAmp.
            menuFileOpen.Text       = Lang.ValueForKey("kFile_Open");
            menuFileClose.Text      = Lang.ValueForKey("kFile_Close");
            menuFilePageSetup.Text  = Lang.ValueForKey("kFile_PageSetup");
            menuFilePrintPreview.Text = Lang.ValueForKey("kFile_PrintPreview");
            menuFilePrint.Text      = Lang.ValueForKey("kFile_Print");
            menuFileProperties.Text = Lang.ValueForKey("kFile_Properties");
            menuFileOpenProject.Text = Lang.ValueForKey("kFile_OpenProject");
            menuFileOpenODBC.Text   = Lang.ValueForKey("kFile_OpenODBC");
            menuFileExport.Text     = Lang.ValueForKey("kFile_ExportToExcel");
            menuFileExit.Text       = Lang.ValueForKey("kFile_Exit");

            //Edit
            menuEdit.Text           = Lang.ValueForKey("kEdit");
            menuEditGoTo.Text       = Lang.ValueForKey("kEdit_GoTo");
            menuEditFind.Text       = Lang.ValueForKey("kEdit_Find");
            menuEditSelectAll.Text  = Lang.ValueForKey("kEdit_SelectAll");
            menuEditCopy.Text       = Lang.ValueForKey("kEdit_Copy");
            // The Hide item has no key of its own under kEdit and takes its caption from the
            // insert-column dialog's key.
            menuEditHide.Text       = Lang.ValueForKey("kFRMInsertColumn_HideColumn");

            //View
            menuView.Text = Lang.ValueForKey("kView");

            menuViewCalendar.Text = Lang.ValueForKey("kView_Calendar");
            menuViewGanttChart.Text = Lang.ValueForKey("kView_Gantt_Chart");
            menuViewNetworkDiagram.Text = Lang.ValueForKey("kView_Network_Diagram");
            menuViewTaskUsage.Text = Lang.ValueForKey("kView_Task_Usage");
            menuViewTrackingGantt.Text = Lang.ValueForKey("kView_Tracking_Gantt");
            menuViewResourceGraph.Text = Lang.ValueForKey("kView_Resource_Graph");
            menuViewResourceSheet.Text = Lang.ValueForKey("kView_Resource_Sheet");
            menuViewResourceUsage.Text = Lang.ValueForKey("kView_Resource_Usage");
            menuViewMoreViews.Text = Lang.ValueForKey("kView_MoreViews");
            menuViewReports.Text = Lang.ValueForKey("kView_Reports");

            menuViewToolbars.Text = Lang.ValueForKey("kView_Toolbars");
            // Each View > Toolbars item and its twin in the toolbar context menu read the same
            // key, so both menus always show identical names.
            menuContextToolbar.Text = Lang.ValueForKey("kView_Toolbars");
            menuViewToolbarsStandard.Text = Lang.ValueForKey("kView_Toolbars_Standard");
            menuViewToolbarsFormatting.Text = Lang.ValueForKey("kView_Toolbars_Formatting");

            menuContextStandard.Text = Lang.ValueForKey("kView_Toolbars_Standard");
            menuViewToolbarsCaption.Text = Lang.ValueForKey("kView_Toolbars_Caption");
            menuContextCaption.Text = Lang.ValueForKey("kView_Toolbars_Caption");
            menuViewToolbarsStatus.Text = Lang.ValueForKey("kView_Toolbars_Status");
            menuContextStatus.Text = Lang.ValueForKey("kView_Toolbars_Status");
            menuViewViewBar.Text = Lang.ValueForKey("kView_ViewBar");
            menuContextViewBar.Text = Lang.ValueForKey("kView_ViewBar");
            menuViewHeader.Text = Lang.ValueForKey("kView_HeaderFooter");
            menuViewZoom.Text = Lang.ValueForKey("kView_Zoom");

            menuInsert.Text = Lang.ValueForKey("kInsert");
            menuInsertColumn.Text = Lang.ValueForKey("kInsert_Column");

            //Format
            menuFormat.Text = Lang.ValueForKey("kFormat");
            menuFormatTimescale.Text = Lang.ValueForKey("kFormat_Timescale");
            menuFormatGridlines.Text = Lang.ValueForKey("kFormat_Gridlines");
            menuFormatLayout.Text = Lang.ValueForKey("kFormat_Layout");

            //Tools
            menuTools.Text = Lang.ValueForKey("kTools");
            menuToolsExternalLinks.Text = Lang.ValueForKey("kTools_LinksBetweenProjects");
            menuTracking.Text = Lang.ValueForKey("kTools_Tracking");
            menuProgressLines.Text = Lang.ValueForKey("kTools_ProgressLines");
            menuToolsOptions.Text = Lang.ValueForKey("kTools_Options");
            menuToolsOrganizer.Text = Lang.ValueForKey("kTools_Organizer");

            //Project
            menuProject.Text = Lang.ValueForKey("kProject");
            menuProjectSort.Text = Lang.ValueForKey("kProject_Sort");
            menuProjectFiltered.Text = Lang.ValueForKey("kProject_Filter");
            menuProjectFilteredMore.Text = Lang.ValueForKey("kProject_FilterMore");
            menuProjectAutoFilter.Text = Lang.ValueForKey("kProject_Autofilter");
            menuProjectGroup.Text = Lang.ValueForKey("kProject_GroupBy");
            menuProjectGroupMore.Text = Lang.ValueForKey("kProject_GroupMore");
            menuProjectOutline1.Text = Lang.ValueForKey("kProject_Outline");
            menuProjectOutline.Text = Lang.ValueForKey("kProject_Show");
            menuProjectOutlineShowSub.Text = Lang.ValueForKey("kProject_Outline_ShowSubtasks");
            menuProjectOutlineHideSub.Text = Lang.ValueForKey("kProject_Outline_HideSubtasks");
            menuProjectTaskInformation.Text = Lang.ValueForKey("kProject_TaskInfo");
            menuProjectTaskNotes.Text = Lang.ValueForKey("kProject_TaskNotes");
            menuProjectProjectInformation.Text = Lang.ValueForKey("kProject_Information");
            // Task sorting items and the resource sorting items at the end of this block share the
            // kFRMSort keys; ByCost and ByID each appear twice.
            menuProjectSortTStart.Text = Lang.ValueForKey("kFRMSort_ByStart");
            menuProjectSortTFinish.Text = Lang.ValueForKey("kFRMSort_ByFinish");
            menuProjectSortTPriority.Text = Lang.ValueForKey("kFRMSort_ByPriority");
            menuProjectSortTCost.Text = Lang.ValueForKey("kFRMSort_ByCost");
            menuProjectSortTID.Text = Lang.ValueForKey("kFRMSort_ByID");
            menuProjectSortSortBy.Text = Lang.ValueForKey("kFRMSort");
            menuProjectSortRCost.Text = Lang.ValueForKey("kFRMSort_ByCost");
            menuProjectSortRID.Text = Lang.ValueForKey("kFRMSort_ByID");
            menuProjectSortRName.Text = Lang.ValueForKey("kFRMSort_ByName");

            //Reports
            menuReport.Text = Lang.ValueForKey("kView_Reports");
    
            //Collaborate
            menuCollaborate.Text = Lang.ValueForKey("kCollaborate");
            menuCollaborateOptions.Text = Lang.ValueForKey("kCollaborate_Options");

            //Window
            menuWindow.Text = Lang.ValueForKey("kWindow");
            menuSplit.Text = Lang.ValueForKey("kWindow_Split");

            //Help
            menuHelp.Text = Lang.ValueForKey("kHelp");
            menuHelpHelp.Text = Lang.ValueForKey("kHelp_HPVHelp");
            menuHelpRegister.Text = Lang.ValueForKey("kHelp_Register");
            menuHelpAbout.Text = Lang.ValueForKey("kHelp_About");


            //Toolbar

            //Toolbar name
            toolBarStandard.Text   = MPPUtility.RemoveAmp(Lang.ValueForKey("kView_Toolbars_Standard"));
            // Toolbar names and tooltips go through MPPUtility.RemoveAmp, unlike the menu captions
            // above that use the same keys.
            toolBarFormatting.Text = MPPUtility.RemoveAmp(Lang.ValueForKey("kView_Toolbars_Formatting"));

            //ToolBar Standard
            toolBarOpen.ToolTipText       = MPPUtility.RemoveAmp(Lang.ValueForKey("kFile_Open"));
            toolBarODBC.ToolTipText       = MPPUtility.RemoveAmp(Lang.ValueForKey("kFile_OpenODBC"));
            toolBarProject.ToolTipText    = MPPUtility.RemoveAmp(Lang.ValueForKey("kFile_OpenProject"));
            toolBarClose.ToolTipText      = MPPUtility.RemoveAmp(Lang.ValueForKey("kFile_Close"));
            toolBarPageSetup.ToolTipText  = MPPUtility.RemoveAmp(Lang.ValueForKey("kFile_PageSetup"));
            toolBarPrint.ToolTipText      = MPPUtility.RemoveAmp(Lang.ValueForKey("kFile_Print"));
            toolBarPrintPreview.ToolTipText = MPPUtility.RemoveAmp(Lang.ValueForKey("kFile_PrintPreview"));
            toolBarExpand.ToolTipText     = MPPUtility.RemoveAmp(Lang.ValueForKey("kProject_Outline_ShowSubtasks"));
            toolBarCollapse.ToolTipText   = MPPUtility.RemoveAmp(Lang.ValueForKey("kProject_Outline_HideSubtasks"));
            toolBarZoomIn.ToolTipText     = MPPUtility.RemoveAmp(Lang.ValueForKey("kToolbar_ZoomIn"));
            toolBarZoomOut.ToolTipText    = MPPUtility.RemoveAmp(Lang.ValueForKey("kToolbar_ZoomOut"));
            toolBarFind.ToolTipText       = MPPUtility.RemoveAmp(Lang.ValueForKey("kEdit_Find"));
            toolBarGoToTask.ToolTipText   = MPPUtility.RemoveAmp(Lang.ValueForKey("kToolbar_GoToTask"));
            toolBarSort.ToolTipText       = MPPUtility.RemoveAmp(Lang.ValueForKey("kProject_Sort"));
            toolBarFilter.ToolTipText     = MPPUtility.RemoveAmp(Lang.ValueForKey("kProject_FilterMore"));
            toolBarAutoFilter.ToolTipText = MPPUtility.RemoveAmp(Lang.ValueForKey("kProject_Autofilter"));
            toolBarAbout.ToolTipText      = MPPUtility.RemoveAmp(Lang.ValueForKey("kHelp_About"));
            toolBarReports.ToolTipText    = MPPUtility.RemoveAmp(Lang.ValueForKey("kView_Reports"));
            toolBarCopy.ToolTipText       = MPPUtility.RemoveAmp(Lang.ValueForKey("kEdit_Copy"));

            //ToolBar Formatting
            toolBarTaskInformation.ToolTipText = MPPUtility.RemoveAmp(Lang.ValueForKey("kProject_TaskInfo"));
            toolBarTaskNotes.ToolTipText       = MPPUtility.RemoveAmp(Lang.ValueForKey("kProject_TaskNotes"));
            // The two combo boxes on the formatting toolbar get tooltips only; their items are
            // filled elsewhere.
            comboBoxGroupBy.ToolTipText        = MPPUtility.RemoveAmp(Lang.ValueForKey("kProject_GroupBy"));
            cboFilters.ToolTipText             = MPPUtility.RemoveAmp(Lang.ValueForKey("kFRMFilter"));

            //Shortcuts
            // The lines below name the view bar's nine entries of Init by position; once a plan (or the start
            // file) has been opened the bar holds its views instead, so the nine are built again first.
            Init();
            // Indexes 0 to 8 rely on the order in which Init adds the nine entries; 0 to 4 are
            // task views, 5 to 7 resource views and 8 More Views.
            listViewShortcuts.Items[ 0 ].Text  = Lang.ValueForKey( "kView_Calendar" );
            listViewShortcuts.Items[ 1 ].Text  = Lang.ValueForKey( "kView_Gantt_Chart" );
            listViewShortcuts.Items[ 2 ].Text  = Lang.ValueForKey( "kView_Network_Diagram" );
            listViewShortcuts.Items[ 3 ].Text  = Lang.ValueForKey( "kView_Task_Usage" );
            listViewShortcuts.Items[ 4 ].Text  = Lang.ValueForKey( "kView_Tracking_Gantt" );
            listViewShortcuts.Items[ 5 ].Text  = Lang.ValueForKey( "kView_Resource_Graph" );
            listViewShortcuts.Items[ 6 ].Text  = Lang.ValueForKey( "kView_Resource_Sheet" );
            listViewShortcuts.Items[ 7 ].Text  = Lang.ValueForKey( "kView_Resource_Usage" );
            listViewShortcuts.Items[ 8 ].Text  = Lang.ValueForKey( "kView_MoreViews" );

            // SortedList orders keys with the default comparer, so each group ends up alphabetical
            // by translated name. Keys must be distinct and non-null: Add throws ArgumentException
            // if two entries in one group get the same text.
            SortedList lTop    = new SortedList();
            SortedList lBottom = new SortedList();
            ListViewItem lMoreViews = listViewShortcuts.Items[ 8 ];

            //Sort items
            for ( int i = 0; i < 5; i++ )
            {
                // The task group is keyed by caption. For example, if the captions were Gantt,
                // Calendar, Network, Usage and Tracking, they would come back as Calendar, Gantt,
                // Network, Tracking, Usage.
                lTop.Add( listViewShortcuts.Items[ i ].Text, listViewShortcuts.Items[ i ] );
            }

            for ( int i = 5; i < 8; i++ )
            {
                // The three resource views form a separate group, so sorting never mixes them with
                // task views.
                lBottom.Add( listViewShortcuts.Items[ i ].Text, listViewShortcuts.Items[ i ] );
            }

            //Refill shortcut view
            listViewShortcuts.Items.Clear();

            // GetByIndex returns values in key order, so the bar is refilled as the five sorted
            // task views followed by the three sorted resource views.
            for ( int i = 0; i < 5; i++ )
            {
                listViewShortcuts.Items.Add( (ListViewItem)lTop.GetByIndex( i ) );
            }

            // The bound 3 matches the three entries added to lBottom above; a different count
            // would leave entries out or make GetByIndex throw.
            for ( int i = 0; i < 3; i++ )
            {
                listViewShortcuts.Items.Add( (ListViewItem)lBottom.GetByIndex( i ) );
            }

            // More Views is added last on purpose, so it stays at the bottom whatever its
            // translated text sorts to.
            listViewShortcuts.Items.Add( lMoreViews );
            
            // Clearing Selected and Focused on all entries leaves no shortcut highlighted after
            // the refill.
            foreach ( ListViewItem lItem in listViewShortcuts.Items )
            {
                lItem.Selected = false;
                lItem.Focused  = false;
            }
            // The views of the open plan (or of the global file) on the bar again, as after opening the plan.
            if ( mLanguage != string.Empty )
            {
                // Both calls run only when mLanguage is not empty. They reset menu and toolbar
                // state for whether a plan is open, then restore that plan's views on the bar.
                SetMenuToolbarState( mppIsOpen );
                SetMenuToolbarView();
            }
            // InitListViewShortcuts runs after the views are back on the bar in every case,
            // including when the block above was skipped.
            InitListViewShortcuts();

            labelCaption.Text = Lang.ValueForKey("kView_Gantt_Chart");
            // The Gantt caption is only a default; with a plan open the label shows the active
            // view's own name instead.
            if ( mppIsOpen ) labelCaption.Text = activeView.View.Name;

            //Level
            toolBarLevel.Text = Lang.ValueForKey("kProject_Show");
            menuContextLevelAll.Text = Lang.ValueForKey("kProject_ShowAll");
            menuOutlineLevelAll.Text = menuContextLevelAll.Text;

            //Show level x
            string lLevel = Lang.ValueForKey("kProject_ShowOutlineLevel");
            // The key holds a %1 placeholder that is replaced with the level number. For example,
            // a text of Level %1 gives Level 3 for the third item. Each outline menu item copies
            // its context menu twin.
            menuContextLevel1.Text   = lLevel.Replace("%1", "1");
            menuOutlineLevel1.Text   = menuContextLevel1.Text;
            menuContextLevel2.Text   = lLevel.Replace("%1", "2");
            menuOutlineLevel2.Text   = menuContextLevel2.Text;
            menuContextLevel3.Text   = lLevel.Replace("%1", "3");
            menuOutlineLevel3.Text   = menuContextLevel3.Text;
            menuContextLevel4.Text   = lLevel.Replace("%1", "4");
            menuOutlineLevel4.Text   = menuContextLevel4.Text;
            menuContextLevel5.Text   = lLevel.Replace("%1", "5");
            menuOutlineLevel5.Text   = menuContextLevel5.Text;
            menuContextLevel6.Text   = lLevel.Replace("%1", "6");
            menuOutlineLevel6.Text   = menuContextLevel6.Text;
            menuContextLevel7.Text   = lLevel.Replace("%1", "7");
            menuOutlineLevel7.Text   = menuContextLevel7.Text;
            menuContextLevel8.Text   = lLevel.Replace("%1", "8");
            menuOutlineLevel8.Text   = menuContextLevel8.Text;
            menuContextLevel9.Text   = lLevel.Replace("%1", "9");
            menuOutlineLevel9.Text   = menuContextLevel9.Text;

            //Filters
            m_Tasks     = Lang.ValueForKey("kFRMFilter_Filters_AllTasks");
            // These two strings are stored rather than shown, for use as the all-tasks and
            // all-resources filter names.
            m_Resources = Lang.ValueForKey("kFRMFilter_Filters_AllResources");

            //Tables
            menuViewTablesMore.Text = Lang.ValueForKey("kTableMore");
            // menuViewTable keeps this kTable-plus-colon-and-space text. m_Table itself is
            // assigned again in the messages block below, so after this method it holds the
            // kFRMMainSolo_Table text.
            m_Table = Lang.ValueForKey("kTable").ToString() + ": ";
            menuViewTable.Text = m_Table;

            //ComboBoxes widths
            cboFilters.ComboBox.DropDownWidth = cboFilters.ComboBox.Width + 100;
            // Each drop-down is set to its box's current width plus 100, for example 150 becomes
            // 250. The value is worked out from Width, not from the old DropDownWidth, so repeated
            // calls do not keep widening it.
            comboBoxGroupBy.ComboBox.DropDownWidth = comboBoxGroupBy.ComboBox.Width + 100;

            //Messages
            mMessage1            = Lang.ValueForKey("kFRMMain_MessageNoDataPrint");
            m_PasswordIncorrect  = Lang.ValueForKey("kFRMPassword_pass_incorrect");
            // The language file stores line breaks as the two characters backslash and n; Replace
            // turns them into real newlines for the message box.
            ErrPrinter           = Lang.ValueForKey("kFRMMainSolo_PrinterConnectionError").Replace("\\n", "\n");
            m_Table              = Lang.ValueForKey("kFRMMainSolo_Table");

            //Status
            sbpInfo.Text = Lang.ValueForKey("kStatus_Ready");
        }


        /// <summary>
        /// Loads the resource pool of the open file mFile and does nothing if the file has none.
        /// RequestConfirmation decides whether the user is asked first. Retries after a password
        /// prompt pass false, so the question is not repeated.
        /// </summary>
        private void ProcessRP(Boolean RequestConfirmation)
        {
            if (mFile.HasResourcePool)
            {
                Boolean Ok = true;

                if (RequestConfirmation)
                {
                    OpenResourcePool OpenRP = new OpenResourcePool();

                    // Only a Yes answer continues. Closing the dialog any other way leaves Ok
                    // false and skips loading.
                    Ok = (OpenRP.ShowDialog() == DialogResult.Yes);

                    OpenRP.Dispose();

                    // DoEvents handles pending window messages after the dialog is disposed and
                    // before the load runs on this thread.
                    Application.DoEvents();
                }

                if (Ok)
                {
                    try
                    {
                        // The pool is loaded from its BrowsePath. The generic handler below names
                        // ResourcePoolLocalPath in its message instead.
                        mFile.LoadResourcePool(mFile.ResourcePool.BrowsePath);

                        // ArrayList.Clone makes a new list holding the same resource objects.
                        // Adding or removing entries in mFile.AllResources leaves the pool's list
                        // unchanged, but edits to a resource object reach both lists.
                        mFile.AllResources = (ArrayList)mFile.ResourcePool.RPFile.AllResources.Clone();

                        // RefreshView is set before SwitchToView so that the switch runs with it
                        // already true.
                        RefreshView = true;

                        SwitchToView(mFile.DefaultViewName);
                    }
                    catch (MPPPasswordException e)
                    {
                        // The cursor is reset and the status updated before any dialog opens, so
                        // the prompt does not appear under a busy cursor.
                        this.Cursor = Cursors.Default;

                        UpdateStatus(AppMessageTypes.PROJECTTYPE);

                        // The case is chosen by comparing the exception text with the translated
                        // kException_InvalidPass text, so both must come from the same language
                        // file.
                        if (e.Message == Lang.ValueForKeyNewLine("kException_InvalidPass"))
                        {
                            Password Password = new Password(this, e.File, mFile.ResourcePool.RPFile);

                            Password.ShowDialog();

                            Password.Dispose();

                            // After the dialog, another attempt runs only while PasswordProtection
                            // on the pool file is not empty. An empty value ends here without
                            // loading. Each retry is a nested call, one level deeper per attempt.
                            if (mFile.ResourcePool.RPFile.PasswordProtection != "")
                            {
                                ProcessRP(false);
                            }
                        }
                        else if (e.Message == Lang.ValueForKeyNewLine("kException_IncorectPass"))
                        {
                            // For a wrong password the exception is replaced by one carrying the
                            // translated m_PasswordIncorrect text for the same file, so the error
                            // box shows that text before the prompt opens again.
                            e = new MPPPasswordException(m_PasswordIncorrect, e.File);

                            ErrorHandler.ShowError(this.Name, "FileOpen", e);

                            Password Password = new Password(this, e.File, mFile.ResourcePool.RPFile);

                            Password.ShowDialog();

                            Password.Dispose();

                            if (mFile.ResourcePool.RPFile.PasswordProtection != "")
                            {
                                ProcessRP(false);
                            }
                        }
                        else
                        {
                            // Any other password exception is only reported, and no retry follows.
                            ErrorHandler.ShowError(this.Name, "FileOpen", e);
                        }
                    }
                    catch (Exception)
                    {
                        // Failures other than password exceptions show one warning built from
                        // Global.lang, not Lang. $RESPOOL$ is replaced by the pool's local path,
                        // and the file stays open without the pool's resources.
                        System.Windows.Forms.MessageBox.Show(Global.lang.ValueForKey("kFRMMainSolo_ResourcePoolError").Replace("$RESPOOL$", mFile.ResourcePool.ResourcePoolLocalPath), ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        #endregion
    }

    #endregion
}

#endregion
