/*
 * Wires the main form's toolbars, status bar, view bar and level menu to the active project view.
 * Init fills the shortcut bar with nine fixed view entries. InitListViewShortcuts then links each
 * entry to the View menu item with the same text and rebuilds the views context menu from that
 * menu. Toolbar buttons carry the menu item they stand for in Tag, and the two combo boxes switch
 * filter or group unless their guard flags are off. Toolbar, combo and level handlers all act on
 * activeView, which must be set before they fire.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TD.SandBar;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Utils;

namespace Velvario.HPV_Solo
{
    public partial class MainSolo : Form
    {
        /// <summary>
        /// Flips the status bar and both checkmarks independently rather than copying Visible, so
        /// the two menus stay in step only while they start in step.
        /// </summary>
        private void menuContextStatus_Click(object sender, EventArgs e)
        {
            statusBar.Visible = !statusBar.Visible;
            menuContextStatus.Checked = !menuContextStatus.Checked;
            menuViewToolbarsStatus.Checked = !menuViewToolbarsStatus.Checked;
        }

        /// <summary>
        /// Same toggle as the status bar, applied to the shortcut bar and its two menu checkmarks.
        /// </summary>
        private void menuContextViewBar_Click(object sender, EventArgs e)
        {
            listViewShortcuts.Visible = !listViewShortcuts.Visible;
            menuContextViewBar.Checked = !menuContextViewBar.Checked;
            menuViewViewBar.Checked = !menuViewViewBar.Checked;
        }

        /// <summary>
        /// The level is the clicked item's offset from the Level 1 item in contextMenuLevel: with
        /// Level 1 at index 2 and the clicked item at index 4, level is 2 and ShowLevel(3) runs. A
        /// click from an item with no parent leaves level 0, so ShowLevel(1).
        /// </summary>
        private void menuContextLevel_Click(object sender, EventArgs e)
        {
            int level = 0;
            MenuButtonItem item = (MenuButtonItem)sender;
            if (item.Parent != null)
            {
                // A missing item only shows a message; execution continues with the index -1 in
                // the subtraction.
                int itemIndex = IndexOfTextIn_MenuItemBase_Items(contextMenuLevel, item.Text);
                if (itemIndex == -1)
                {
                    MessageBox.Show("contextMenuLevel doesn't contain any " + item.Text);
                }
                int firstLevelIndex = IndexOfTextIn_MenuItemBase_Items(contextMenuLevel, menuContextLevel1.Text);
                if (firstLevelIndex == -1)
                {
                    MessageBox.Show("contextMenuLevel doesn't contain any " + menuContextLevel1.Text);
                }
                level = itemIndex - firstLevelIndex;
            }
            // A negative offset, such as from an item placed before Level 1 in the menu, expands
            // the whole outline instead of showing a level.
            if (level < 0)
            {
                activeView.ExpandAll();
                return;
            }
            activeView.ShowLevel(level + 1);
        }

        /// <summary>
        /// Clears the checkmark on all nine numbered levels and on All, and checks none of them.
        /// </summary>
        private void LevelContextMenuCheck(object sender)
        {
            menuContextLevel1.Checked = false;
            menuContextLevel2.Checked = false;
            menuContextLevel3.Checked = false;
            menuContextLevel4.Checked = false;
            menuContextLevel5.Checked = false;
            menuContextLevel6.Checked = false;
            menuContextLevel7.Checked = false;
            menuContextLevel8.Checked = false;
            menuContextLevel9.Checked = false;
            menuContextLevelAll.Checked = false;
        }

        private void Init()
        {
            // Under Mono a click on the bar, were it to cause no validation as the designer sets it, leaves the view that
            // had the focus queued for validation on the form, and taking that view out of its pane in the SplitContainer
            // then throws (ContainerControl.RemoveFromValidationChain).
            listViewShortcuts.CausesValidation = true;
            // Clearing first keeps a repeated call from doubling the entries.
            listViewShortcuts.Items.Clear();
            Font font = listViewShortcuts.Font;
            // The integer in each entry is its image index in the list view's image list, drawn as
            // white text on a GrayText background.
            ListViewItem calendar = new ListViewItem(new string[] { "Calendar" }, 13, Color.White, SystemColors.GrayText, font);
            ListViewItem ganttChart = new ListViewItem(new string[] { "Gantt Chart" }, 1, Color.White, SystemColors.GrayText, font);
            ListViewItem networkDiagram = new ListViewItem(new string[] { "Network Diagram" }, 2, Color.White, SystemColors.GrayText, font);
            ListViewItem taskUsage = new ListViewItem(new string[] { "Task Usage" }, 14, Color.White, SystemColors.GrayText, font);
            ListViewItem trackingGantt = new ListViewItem(new string[] { "Tracking Gantt" }, 1, Color.White, SystemColors.GrayText, font);
            ListViewItem resourceGraph = new ListViewItem(new string[] { "Resource Graph" }, 8, Color.White, SystemColors.GrayText, font);
            ListViewItem resourceSheet = new ListViewItem(new string[] { "Resource Sheet" }, 7, Color.White, SystemColors.GrayText, font);
            ListViewItem resourceUsage = new ListViewItem(new string[] { "Resource Usage" }, 15, Color.White, SystemColors.GrayText, font);
            ListViewItem moreViews = new ListViewItem(new string[] { "More Views" }, 9, Color.White, SystemColors.GrayText, font);
            // The order here is what InitListViewShortcuts relies on: it tags the last entry as
            // More Views, so moreViews must stay last.
            listViewShortcuts.Items.AddRange(new ListViewItem[]
            {
                calendar,
                ganttChart,
                networkDiagram,
                taskUsage,
                trackingGantt,
                resourceGraph,
                resourceSheet,
                resourceUsage,
                moreViews
            });
        }

        private void InitToolBarStandard()
        {
            // The caption takes XP theme colours.
            labelCaption.BackColor = XPTheme.SystemColors_ControlDark;
            labelCaption.ForeColor = XPTheme.SystemColors_ActiveCaptionText;
            // Each button's Tag holds the menu item it mirrors; toolBarStandard_ButtonClick reads
            // Tag and ignores a button whose Tag is not a ButtonItem.
            toolBarOpen.Tag = menuFileOpen;
            toolBarODBC.Tag = menuFileOpenODBC;
            toolBarPageSetup.Tag = menuFilePageSetup;
            toolBarPrint.Tag = menuFilePrint;
            toolBarPrintPreview.Tag = menuFilePrintPreview;
            toolBarAbout.Tag = menuHelpAbout;
            toolBarSort.Tag = menuProjectSortSortBy;
            toolBarFilter.Tag = menuProjectFilteredMore;
            toolBarFind.Tag = menuEditFind;
            cboFilters.ComboBox.SelectedValueChanged += new EventHandler(cboFilters_SelectedValueChanged);
            // Append completion with ListItems as the source completes typed text only from
            // entries already in the list.
            cboFilters.ComboBox.AutoCompleteMode = AutoCompleteMode.Append;
            cboFilters.ComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            // On leaving, the Leave handler puts back the active filter's name, so typed text that
            // selected nothing does not stay shown.
            cboFilters.ComboBox.Leave += new EventHandler(cboFilters_Leave);
            comboBoxGroupBy.ComboBox.SelectedValueChanged += new EventHandler(ComboBox_SelectedValueChanged);
            comboBoxGroupBy.ComboBox.AutoCompleteMode = AutoCompleteMode.Append;
            comboBoxGroupBy.ComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            comboBoxGroupBy.ComboBox.Leave += new EventHandler(cboGroups_Leave);
        }

        private void cboFilters_Leave(object sender, EventArgs e)
        {
            // When any link from the combo to the view's filter is null, the text is left as
            // typed.
            if (cboFilters != null && cboFilters.ComboBox != null && activeView != null && activeView.View != null && activeView.View.Filter != null)
            {
                cboFilters.ComboBox.Text = activeView.View.Filter.Name;
            }
        }

        private void cboGroups_Leave(object sender, EventArgs e)
        {
            // Same restore as the filter combo, using the active view's group name.
            if (comboBoxGroupBy != null && comboBoxGroupBy.ComboBox != null && activeView != null && activeView.View != null && activeView.View.Group != null)
            {
                comboBoxGroupBy.ComboBox.Text = activeView.View.Group.Name;
            }
        }

        private void cboFilters_SelectedValueChanged(object sender, EventArgs e)
        {
            // While this flag is false, a selection change switches nothing, so the list can be
            // changed from code without applying a filter.
            if (!cboFilters_SelectedValueChanged_Allowed)
            {
                return;
            }
            // SelectedItem is used unchecked here, so this relies on a selection existing when the
            // value changes.
            SwitchToFilter(cboFilters.ComboBox.SelectedItem.ToString(), false);
        }

        private void ComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // Same guard as the filter combo, with its own flag.
            if (!comboBoxGroupBy_SelectedValueChanged_Allowed)
            {
                return;
            }
            SwitchToGroup(comboBoxGroupBy.ComboBox.SelectedItem.ToString());
        }

        private void toolBarStandard_ButtonClick(object sender, ToolBarItemEventArgs e)
        {
            ButtonItem target = e.Item.Tag as ButtonItem;
            if (target != null)
            {
                // Only the first branch that matches runs; each one returns.
                if (target == toolBarPrint)
                {
                    menuFilePrint_Click(e.Item, null);
                    return;
                }
                if (target == toolBarZoomIn)
                {
                    activeView.ZoomIn();
                    // After one zoom step, zoom in stays enabled only while the view can zoom
                    // further, and zoom out is turned back on.
                    toolBarZoomIn.Enabled = activeView.CanZoomIn;
                    toolBarZoomOut.Enabled = true;
                    return;
                }
                if (target == toolBarZoomOut)
                {
                    activeView.ZoomOut();
                    toolBarZoomIn.Enabled = true;
                    toolBarZoomOut.Enabled = activeView.CanZoomOut;
                    return;
                }
                if (target == toolBarGoToTask)
                {
                    activeView.GoToTask();
                }
            }
        }

        private void toolBarFormatting_ButtonClick(object sender, ToolBarItemEventArgs e)
        {
            // This toolbar compares the clicked item itself, not its Tag.
            if (e.Item == toolBarExpand)
            {
                activeView.ExpandAll();
                return;
            }
            if (e.Item == toolBarCollapse)
            {
                activeView.CollapseAll();
            }
        }

        public void InitListViewShortcuts()
        {
            // Runs the View menu's popup handler before the menu items' Text and Checked are read
            // below.
            menuView_Popup(null, null);
            // Set before matching, so More Views keeps menuViewMoreViews unless a View item's text
            // also matches it.
            listViewShortcuts.Items[listViewShortcuts.Items.Count - 1].Tag = menuViewMoreViews;
            foreach (ListViewItem shortcut in listViewShortcuts.Items)
            {
                foreach (MenuButtonItem viewItem in menuView.Items)
                {
                    // Compares the entry text with the menu text after MPPUtility.RemoveAmp; the
                    // first match wins and an unmatched entry keeps its earlier Tag.
                    if (shortcut.Text == MPPUtility.RemoveAmp(viewItem.Text))
                    {
                        shortcut.Tag = viewItem;
                        // Selection mirrors the checked view, and is written only when it differs.
                        if (shortcut.Selected != viewItem.Checked)
                        {
                            shortcut.Selected = viewItem.Checked;
                        }
                        break;
                    }
                }
                shortcut.Focused = false;
            }
            contextMenuViews.Items.Clear();
            // Clones View menu items in order up to and including More Views; if menuViewMoreViews
            // is not in the menu, every item is cloned.
            foreach (MenuButtonItem viewItem in menuView.Items)
            {
                contextMenuViews.Items.Add(viewItem.CloneItem());
                if (viewItem == menuViewMoreViews)
                {
                    break;
                }
            }
            listViewShortcuts.ContextMenu = null;
            listViewShortcuts.SetCorectXPColors();
            // Invalidate(true) repaints the list and its child controls with the new colours.
            listViewShortcuts.Invalidate(true);
        }

        private void menuToolsSelectLang_Click(object sender, EventArgs e)
        {
            // A modal dialog owned by this form, disposed once it closes.
            SelectLang selectLang = new SelectLang(Global.GetAppPath());
            selectLang.Owner = this;
            selectLang.ShowDialog();
            selectLang.Dispose();
        }

        public void SaveLanguage(string lang, string path)
        {
            // Updates the global language settings and also stores them through recFiles.
            Global.Language = lang;
            Global.LanguagePath = path;
            recFiles.SaveLanguage(lang, path);
        }
    }
}
