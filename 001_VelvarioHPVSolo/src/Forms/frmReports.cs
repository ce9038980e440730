/*
 * Builds a fixed-size dialog that lists reports in a two-level tree. The kind nodes carry no Tag,
 * and each report leaf's Tag holds its PrintUtilityReports.ReportTypes value. The Preview button,
 * the Enter key or a double-click on a leaf builds a PrintUtilityReports for the selected type,
 * shows its print preview and disposes it. Page Setup opens AdvancedPrintDialog on the reports'
 * view settings, and Escape or Close dismisses the dialog. Captions come from the language table
 * with '&' removed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV_Solo.Report;
using Velvario.Print;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// The Reports dialog: lists the reports by kind (PrintUtilityReports.ReportTypes) and shows the chosen one
	/// in print preview, from where it can be printed. Page Setup edits the reports' page settings.
	/// </summary>
	public class frmReports : Form
	{
		private Velvario.HReports.HReports m_Reports;
		private TreeView treeReports;

		public frmReports(Velvario.HReports.HReports reports)
		{
			m_Reports = reports;

			this.Text = Key("kView_Reports");
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(420, 300);

			treeReports = new TreeView();
			treeReports.SetBounds(10, 10, 290, 280);
			treeReports.HideSelection = false;
			treeReports.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeReports_NodeMouseDoubleClick);
			TreeNode overview = treeReports.Nodes.Add("Overview");
			AddReport(overview, "Top Level Tasks", PrintUtilityReports.ReportTypes.Overview_TopLevelTasks);
			TreeNode current = treeReports.Nodes.Add("Current Activities");
			AddReport(current, "Unstarted Tasks", PrintUtilityReports.ReportTypes.CurentActivities_UnstartedTasks);
			AddReport(current, "Tasks In Progress", PrintUtilityReports.ReportTypes.CurentActivities_TasksInProgress);
			AddReport(current, "Completed Tasks", PrintUtilityReports.ReportTypes.CurentActivities_CompletedTasks);
			treeReports.ExpandAll();
			// Selecting the first leaf at start lets Preview work before any click. HideSelection
			// false keeps that selection visible while focus is on the buttons.
			treeReports.SelectedNode = overview.Nodes[0];
			this.Controls.Add(treeReports);

			Button preview = AddButton(Key("kFile_PrintPreview"), 10);
			preview.Click += new EventHandler(preview_Click);
			this.AcceptButton = preview;
			Button pageSetup = AddButton(Key("kFile_PageSetup"), 44);
			pageSetup.Click += new EventHandler(pageSetup_Click);
			Button close = AddButton(Key("kPrintPreview_Close"), 78);
			close.DialogResult = DialogResult.Cancel;
			this.CancelButton = close;
		}

		private string Key(string key)
		{
			// Strips every '&' so access-key markers in the language texts do not show in the
			// caption or turn into button mnemonics.
			return m_Reports.Lang.ValueForKey(key).Replace("&", "");
		}

		private void AddReport(TreeNode kind, string name, PrintUtilityReports.ReportTypes type)
		{
			TreeNode node = kind.Nodes.Add(name);
			// The Tag tells leaves from kind nodes. ShowReport and the double-click handler both
			// rely on kind nodes keeping a null Tag.
			node.Tag = type;
		}

		private Button AddButton(string text, int top)
		{
			Button button = new Button();
			button.Text = text;
			// Buttons stack in one column right of the tree. With the tops 10, 44 and 78 passed
			// in, each 26 px button is followed by an 8 px gap.
			button.SetBounds(310, top, 100, 26);
			this.Controls.Add(button);
			return button;
		}

		/// <summary>Shows the selected report in print preview; a kind selects its first report.</summary>
		private void ShowReport()
		{
			TreeNode node = treeReports.SelectedNode;
			if (node == null)
				return;
			// A kind node stands for its first report. For example, selecting "Current Activities"
			// previews Unstarted Tasks.
			if (node.Tag == null && node.Nodes.Count > 0)
				node = node.Nodes[0];
			PrintUtilityReports report = new PrintUtilityReports(Global.app, (PrintUtilityReports.ReportTypes)node.Tag);
			report.PrintPreview();
			// Each preview gets its own report object, released once PrintPreview returns.
			report.Dispose();
		}

		private void preview_Click(object sender, EventArgs e)
		{
			ShowReport();
		}

		private void treeReports_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// A double-click on a kind node only toggles its expansion in the TreeView; just
			// leaves open a preview.
			if (e.Node.Tag != null)
				ShowReport();
		}

		private void pageSetup_Click(object sender, EventArgs e)
		{
			AdvancedPrintDialog pageDlg = new AdvancedPrintDialog(SettingType.DEFAULT, 0, m_Reports.Settings.ViewData, null);
			pageDlg.ShowDialog(this);
			pageDlg.Dispose();
		}
	}
}
