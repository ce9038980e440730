using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV_Solo.Screens.Common;
using Velvario.HPV_Solo.Screens.Gantt_Chart;
using Velvario.HPV_Solo.Screens.Resource_Graph;
using Xunit;

namespace HPVSolo.Tests
{
	/// <summary>
	/// The Format menu of the Gantt Chart (Timescale, Gridlines, Bar layout) and of the Resource Graph (Timescale),
	/// Tools > Tracking > Progress Lines and the chart's context menu, with Examples/Example.mpp open: each OK changes
	/// the view's settings and what the chart paints (the chart's own paint, drawn into a bitmap).
	/// </summary>
	public class FormatTests
	{
		[Fact]
		public void TimescaleOkSetsTheTiersTheChartDraws()
		{
			ArrayList shown = new ArrayList();
			Harness.Answer(delegate (Form form)
			{
				if (!(form is TimescaleDialog) || form.Tag != null)
					return false;
				form.Tag = form;
				Harness.Later(form, delegate
				{
					// Show Three tiers, One, then Two: each tier shown again keeps its units (the top tier, hidden, has the
					// middle tier's), with no message.
					ComboBox show = (ComboBox)Harness.Field(form, "comboBoxMShow");
					show.SelectedIndex = 2;
					shown.Add(((ComboBox)Harness.Field(form, "comboBoxTUnits")).Text);
					show.SelectedIndex = 0;
					show.SelectedIndex = 1;
					shown.Add(((ComboBox)Harness.Field(form, "comboBoxBUnits")).Text);
					shown.Add(Harness.Messages.Count);
					// The units combos list Year first: index 8 - units. Hours over days: the tier size mismatch
					// message, after which the dialog goes on.
					((ComboBox)Harness.Field(form, "comboBoxMUnits")).SelectedIndex = 8 - (int)UnitsTypes.HOUR;
					((ComboBox)Harness.Field(form, "comboBoxMUnits")).SelectedIndex = 8 - (int)UnitsTypes.MONTH;
					((ComboBox)Harness.Field(form, "comboBoxBUnits")).SelectedIndex = 8 - (int)UnitsTypes.WEEK;
					Harness.Click(form, "buttonMOK");
				});
				return true;
			});
			MainSolo main = Open();
			SGanttChart gantt = (SGanttChart)main.activeView;
			Assert.Equal(UnitsTypes.DAY, gantt.View.Timescale.BottomTier.Units);
			Bitmap before = Paint(gantt.ganttControl);
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuFormatTimescale"));

			Assert.Equal(new object[] { "Weeks", "Days", 0 }, shown.ToArray());
			Assert.Equal(1, Harness.Messages.Count);
			Assert.StartsWith("Tier size mismatch", (string)Harness.Messages[0]);
			Assert.Equal(UnitsTypes.MONTH, gantt.View.Timescale.MiddleTier.Units);
			Assert.Equal(UnitsTypes.WEEK, gantt.View.Timescale.BottomTier.Units);
			Assert.True(Differ(before, Paint(gantt.ganttControl)) > 1000);
		}

		[Fact]
		public void ResourceGraphTimescaleOkSetsTheUnitsTheGraphDrawsAndCancelKeepsThem()
		{
			bool cancel = false;
			Harness.Answer(delegate (Form form)
			{
				if (!(form is Unit))
					return false;
				// Years, Months, Weeks, Days: Months over Weeks, then Years over Years and Cancel.
				((ComboBox)Harness.Field(form, "comboBoxUnitsTop")).SelectedIndex = cancel ? 0 : 1;
				((ComboBox)Harness.Field(form, "comboBoxUnitsBottom")).SelectedIndex = cancel ? 0 : 2;
				Harness.Later(form, delegate { Harness.Click(form, cancel ? "buttonCancel" : "buttonOK"); });
				return true;
			});
			MainSolo main = Open();
			main.SwitchToView("Resource Graph");
			ResGraph graph = ((SResourceGraph)main.activeView).resGraph;
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuFormatTimescale"));

			// A column a week from Sunday 1/26: Anna Berg's peak of the weeks of 3/2 and 3/9 is 150%.
			Assert.Equal(new object[] { 1, 2 }, new object[] { graph.unit.topUnitsIndex, graph.unit.bottomUnitsIndex });
			Assert.Equal(new DateTime(2025, 1, 26), graph.unit.hDateBottom.Date);
			double[] weeks = (double[])Harness.Field(Harness.Field(graph, "visRes"), "values");
			Assert.Equal(new double[] { 0, 0, 0, 0, 0, 1.5, 1.5 }, new ArraySegment<double>(weeks, 0, 7));

			cancel = true;
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuFormatTimescale"));
			Assert.Equal(new object[] { 1, 2 }, new object[] { graph.unit.topUnitsIndex, graph.unit.bottomUnitsIndex });
			Assert.Equal(weeks, (double[])Harness.Field(Harness.Field(graph, "visRes"), "values"));
			Assert.Empty(Harness.Messages);
		}

		[Fact]
		public void GridlinesOkDrawsTheGanttRowLines()
		{
			Harness.Answer(delegate (Form form)
			{
				if (!(form is GridlinesForm))
					return false;
				((ListBox)Harness.Field(form, "lstItems")).SelectedIndex = 0;
				((ComboBox)Harness.Field(form, "cboType")).SelectedIndex = 1;
				((ComboBox)Harness.Field(form, "cboColor")).SelectedIndex = 6;
				// To Bar Rows and back: the changes of Gantt Rows are kept.
				((ListBox)Harness.Field(form, "lstItems")).SelectedIndex = 1;
				((ListBox)Harness.Field(form, "lstItems")).SelectedIndex = 0;
				Harness.Later(form, delegate { Harness.Click(form, "buttonOK"); });
				return true;
			});
			MainSolo main = Open();
			SGanttChart gantt = (SGanttChart)main.activeView;
			Assert.Equal(0, Count(Paint(gantt.ganttControl), Color.Fuchsia));
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuFormatGridlines"));

			// Solid fuchsia (colour 6) lines under every row, across the chart.
			Assert.Equal(1, gantt.View.GGridlines.GanttRows.Type);
			Assert.Equal(6, gantt.View.GGridlines.GanttRows.Color);
			Assert.True(Count(Paint(gantt.ganttControl), Color.Fuchsia) > 5 * gantt.ganttControl.panelTasks.Width);
		}

		[Fact]
		public void BarLayoutOkDrawsTheBarsAtTheChosenHeight()
		{
			Harness.Answer(delegate (Form form)
			{
				if (!(form is Layout))
					return false;
				ComboBox heights = (ComboBox)Harness.Field(form, "cboBarHeight");
				heights.SelectedIndex = heights.Items.Count - 1;
				Harness.Later(form, delegate { Harness.Click(form, "btnOK"); });
				return true;
			});
			MainSolo main = Open();
			SGanttChart gantt = (SGanttChart)main.activeView;
			Task task = (Task)main.mFile.TasksIDs[3];
			Paint(gantt.ganttControl);
			int height = task.DrawHeight;
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuFormatLayout"));
			Paint(gantt.ganttControl);

			Assert.Equal(ViewData.BarHeightList[ViewData.BarHeightList.Length - 1], gantt.View.GLayout.BarHeight);
			Assert.True(task.DrawHeight > height, task.DrawHeight + " > " + height);
		}

		[Fact]
		public void ProgressLinesOkDrawsTheLineAtTheStatusDate()
		{
			Harness.Answer(delegate (Form form)
			{
				if (!(form is ProgressLinesForm))
					return false;
				((CheckBox)Harness.Field(form, "chkAlwayDisplayCurrentProgressLine")).Checked = true;
				((RadioButton)Harness.Field(form, "radioAtProjectStatusDate")).Checked = true;
				Harness.Later(form, delegate { Harness.Click(form, "btnOk"); });
				return true;
			});
			MainSolo main = Open();
			SGanttChart gantt = (SGanttChart)main.activeView;
			// Wholly on the screen, which is read below (each new window opens further down and right).
			main.Location = Point.Empty;
			Harness.Click((TD.SandBar.ToolbarItemBase)Harness.Field(main, "menuProgressLines"));
			Harness.Wait(delegate { return false; }, 1);

			Assert.True(gantt.View.ProgressLines.ProgressLinesAlwaysDisplayCurrent.Status);
			Assert.Equal(new object[] { main.mFile.ProjectHeader.DateStatus.Date }, new ArrayList(gantt.View.ProgressLines.ProgressLineDates.Keys).ToArray());
			// The chart as the screen shows it: the line's red over its whole height.
			PanelDB panel = gantt.ganttControl.panelTasks;
			Bitmap shot = new Bitmap(panel.Width, panel.Height);
			using (Graphics g = Graphics.FromImage(shot))
				g.CopyFromScreen(panel.PointToScreen(Point.Empty), Point.Empty, shot.Size);
			for (int y = 0; y < shot.Height * 9 / 10; y++)
			{
				bool red = false;
				for (int x = 0; x < shot.Width && !red; x++)
					red = shot.GetPixel(x, y).ToArgb() == Color.Red.ToArgb();
				Assert.True(red, "no red in the chart's row " + y);
			}
			Assert.Empty(Harness.Messages);
		}

		[Fact]
		public void TheChartsContextMenuOpensItsDialogsAndNonworkingTimeOkChangesTheShading()
		{
			ArrayList handled = new ArrayList();
			ArrayList opened = new ArrayList();
			Harness.Answer(delegate (Form form)
			{
				if (handled.Contains(form))
					return false;
				handled.Add(form);
				opened.Add(form.GetType().Name);
				if (form is TimescaleDialog)
				{
					opened.Add(((TabControl)Harness.Field(form, "tabControl")).SelectedTab.Name);
					((RadioButton)Harness.Field(form, "radioButtonNNotDraw")).Checked = true;
					Harness.Later(form, delegate { Harness.Click(form, "buttonNOK"); });
				}
				else
					Harness.Later(form, delegate { form.Close(); });
				return true;
			});
			MainSolo main = Open();
			SGanttChart gantt = (SGanttChart)main.activeView;
			ContextMenu menu = gantt.ganttControl.panelTasks.ContextMenu;
			Bitmap before = Paint(gantt.ganttControl);
			foreach (MenuItem item in menu.MenuItems)
			{
				if (item.Text != "-" && item.Text != "&Split")
					item.PerformClick();
			}

			Assert.Equal(new object[] { "GridlinesForm", "Layout", "TimescaleDialog", "tabPageNonWorking", "ProgressLinesForm" }, opened.ToArray());
			// "Do not draw" (2): the weekends are no longer shaded.
			Assert.Equal(2, gantt.View.Timescale.Draw);
			Assert.True(Differ(before, Paint(gantt.ganttControl)) > 1000);
		}

		/// <summary>The main window, shown, with File > Open's FileOpen of Examples/Example.mpp (the Gantt Chart).</summary>
		static MainSolo Open()
		{
			MainSolo main = Harness.StartMain();
			main.Show();
			Harness.Call(main, "FileOpen", Harness.Example("Example.mpp"), "");
			Harness.Wait(delegate { return false; }, 1);
			Assert.IsType<SGanttChart>(main.activeView);
			return main;
		}

		/// <summary>The chart's bars as its panel paints them.</summary>
		static Bitmap Paint(GanttControl chart)
		{
			PanelDB panel = chart.panelTasks;
			Bitmap bitmap = new Bitmap(panel.Width, panel.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
				Harness.Call(panel, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, panel.Width, panel.Height)));
			return bitmap;
		}

		static int Differ(Bitmap a, Bitmap b)
		{
			int n = 0;
			for (int x = 0; x < a.Width; x++)
				for (int y = 0; y < a.Height; y++)
					if (a.GetPixel(x, y) != b.GetPixel(x, y))
						n++;
			return n;
		}

		static int Count(Bitmap bitmap, Color color)
		{
			int n = 0;
			for (int x = 0; x < bitmap.Width; x++)
				for (int y = 0; y < bitmap.Height; y++)
					if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
						n++;
			return n;
		}
	}
}
