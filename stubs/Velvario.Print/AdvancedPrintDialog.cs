// Replacement, written for this project, of the library Velvario.Print: the page setup dialog.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.PrintEngine;

namespace Velvario.Print
{
	/// <summary>
	/// Page setup of a view (or of the reports): tabs Page, Margins, Header, Footer, Legend and View, each shown
	/// when the settings have something of its kind. OK writes the choices into the view's AdvancedPrintSettings
	/// (and the header and footer texts into the view); Print Preview and Print do so and then preview or print
	/// the screen.
	/// </summary>
	public class AdvancedPrintDialog : Form
	{
		private enum After { Nothing, Preview, Print }

		private AdvancedPrintSettings mSettings;
		private ViewData mView;
		private Control mScreen;
		private Lang mLang;
		private After mAfter = After.Nothing;
		private AdvancedPrintSettings.Kind mKind;
		private TabControl tabs = new TabControl();
		private int mY;

		private RadioButton radioPortrait, radioLandscape, radioAdjust, radioFit;
		private NumericUpDown numAdjust, numFitWide, numFitTall, numFirstPage;
		private ComboBox comboPaper;
		private NumericUpDown numTop, numBottom, numLeft, numRight;
		private CheckBox checkBorders;
		private TextBox[] textHeader, textFooter;
		private RadioButton[] radioLegend;
		private LegendType[] legendValues;
		private CheckBox checkAllColumns, checkFirstColumns, checkNotes, checkBlankPages, checkLeftColumn, checkTitle, checkAdditional;
		private NumericUpDown numColumns;
		private RadioButton radioOneMonth, radioTwoMonths, radioAfterEveryPage, radioAfterLastPage, radioAllDates, radioDates;
		private DateTimePicker dateFrom, dateTo;

		/// <summary>Page setup of the view's settings (view.AdvancedPrintSettings), opened at tab number tab (0 Page, 2 Header).</summary>
		public AdvancedPrintDialog(SettingType type, int tab, ViewData view, Control screen)
		{
			mView = view;
			mScreen = screen;
			mSettings = (AdvancedPrintSettings)view.AdvancedPrintSettings;
			mKind = mSettings.PageKind;
			mLang = view.mFile.Lang;

			Text = Key("kFile_PageSetup").TrimEnd('.');
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			ClientSize = new Size(470, 380);
			tabs.SetBounds(8, 8, 454, 324);
			Controls.Add(tabs);

			bool isView = mKind != AdvancedPrintSettings.Kind.Report;
			AddPageTab();
			AddMarginsTab();
			if (isView)
			{
				textHeader = AddTextsTab("Header", mView.Header_RTF_Left, mView.Header_RTF_Center, mView.Header_RTF_Right);
				textFooter = AddTextsTab("Footer", mView.Footer_RTF_Left, mView.Footer_RTF_Center, mView.Footer_RTF_Right);
			}
			if (mKind == AdvancedPrintSettings.Kind.Gantt || mKind == AdvancedPrintSettings.Kind.Network)
				AddLegendTab();
			if (isView)
				AddViewTab();
			string[] order = { "Page", "Margins", "Header", "Footer", "Legend", "View" };
			foreach (TabPage page in tabs.TabPages)
			{
				if (tab >= 0 && tab < order.Length && page.Name == order[tab])
					tabs.SelectedTab = page;
			}

			int x = ClientSize.Width - 8;
			x = AddButton("Cancel", x, DialogResult.Cancel, After.Nothing);
			CancelButton = Controls[Controls.Count - 1] as Button;
			x = AddButton("OK", x, DialogResult.OK, After.Nothing);
			AcceptButton = Controls[Controls.Count - 1] as Button;
			if (mScreen is IPrintable)
			{
				if (mSettings.HasPrintButton)
					x = AddButton(Key("kFile_Print"), x, DialogResult.OK, After.Print);
				if (mSettings.HasPrintPreviewButton)
					x = AddButton(Key("kFile_PrintPreview"), x, DialogResult.OK, After.Preview);
			}
		}

		private string Key(string key)
		{
			return mLang.ValueForKey(key).Replace("&", "");
		}

		#region Layout

		private TabPage NewTab(string name)
		{
			TabPage page = new TabPage(name);
			page.Name = name;
			tabs.TabPages.Add(page);
			mY = 12;
			return page;
		}

		private T Place<T>(TabPage page, T control, int x, int width) where T : Control
		{
			TextBox box = control as TextBox;
			control.SetBounds(x, mY, width, box != null && box.Multiline ? 44 : 22);
			page.Controls.Add(control);
			return control;
		}

		private Label Note(TabPage page, string text, int x, int width)
		{
			Label label = Place(page, new Label(), x, width);
			label.Text = text;
			label.TextAlign = ContentAlignment.MiddleLeft;
			return label;
		}

		private RadioButton Radio(TabPage page, string text, int x, int width, bool on)
		{
			RadioButton radio = Place(page, new RadioButton(), x, width);
			radio.Text = text;
			radio.Checked = on;
			return radio;
		}

		/// <summary>A radio button at the top of a panel that groups it with the panel's other buttons.</summary>
		private RadioButton RadioIn(Panel group, string text, int x, int width, bool on)
		{
			RadioButton radio = new RadioButton();
			radio.Text = text;
			radio.SetBounds(x, 0, width, 22);
			radio.Checked = on;
			group.Controls.Add(radio);
			return radio;
		}

		private CheckBox Check(TabPage page, string text, int x, int width, bool on)
		{
			CheckBox check = Place(page, new CheckBox(), x, width);
			check.Text = text;
			check.Checked = on;
			return check;
		}

		private NumericUpDown Number(TabPage page, int x, decimal min, decimal max, decimal value, int decimals)
		{
			NumericUpDown number = Place(page, new NumericUpDown(), x, 64);
			number.DecimalPlaces = decimals;
			number.Increment = decimals == 0 ? 1 : 0.1m;
			number.Minimum = min;
			number.Maximum = max;
			number.Value = Math.Max(min, Math.Min(max, value));
			return number;
		}

		private int AddButton(string text, int right, DialogResult result, After after)
		{
			Button button = new Button();
			button.Text = text;
			button.SetBounds(right - 96, ClientSize.Height - 36, 96, 26);
			button.Click += delegate
			{
				mAfter = after;
				DialogResult = result;
			};
			Controls.Add(button);
			return right - 104;
		}

		#endregion

		#region Tabs

		private void AddPageTab()
		{
			TabPage page = NewTab("Page");
			PageSettings current = mSettings.GetPrinterSettings().DefaultPageSettings;
			Note(page, "Orientation", 8, 120);
			// A panel of their own keeps these two apart from the scaling choice.
			Panel orientation = Place(page, new Panel(), 130, 220);
			radioPortrait = RadioIn(orientation, "Portrait", 0, 100, !current.Landscape);
			radioLandscape = RadioIn(orientation, "Landscape", 110, 100, current.Landscape);
			mY += 34;
			if (mSettings.HasScaling)
			{
				bool fit = mSettings.Scaling == ScalingType.FitTo;
				Note(page, "Scaling", 8, 120);
				radioAdjust = Radio(page, "Adjust to:", 130, 90, !fit);
				numAdjust = Number(page, 224, 10, 500, mSettings.AdjustTo, 0);
				Note(page, "% normal size", 294, 120);
				if (mSettings.HasScalingFitInto)
				{
					mY += 28;
					radioFit = Radio(page, "Fit to:", 130, 90, fit);
					numFitWide = Number(page, 224, 1, 100, mSettings.FitTo.Width, 0);
					Note(page, "pages wide by", 294, 90);
					mY += 28;
					numFitTall = Number(page, 224, 1, 100, mSettings.FitTo.Height, 0);
					Note(page, "tall", 294, 90);
				}
				mY += 34;
			}
			Note(page, "Paper size", 8, 120);
			comboPaper = Place(page, new ComboBox(), 130, 290);
			comboPaper.DropDownStyle = ComboBoxStyle.DropDownList;
			comboPaper.DisplayMember = "PaperName";
			foreach (PaperSize size in mSettings.GetPrinterSettings().PaperSizes)
			{
				comboPaper.Items.Add(size);
				if (size.PaperName == current.PaperSize.PaperName)
					comboPaper.SelectedItem = size;
			}
			if (mSettings.HasPageNumber)
			{
				mY += 34;
				Note(page, "First page number", 8, 120);
				numFirstPage = Number(page, 130, 0, 9999, mSettings.FirstPageNumber, 0);
			}
		}

		private void AddMarginsTab()
		{
			TabPage page = NewTab("Margins");
			Margins m = mSettings.GetMargins();
			Note(page, "Margins in inches:", 8, 300);
			mY += 28;
			Note(page, "Top", 8, 60);
			numTop = Number(page, 70, 0, 5, m.Top / 100m, 2);
			Note(page, "Bottom", 160, 60);
			numBottom = Number(page, 222, 0, 5, m.Bottom / 100m, 2);
			mY += 28;
			Note(page, "Left", 8, 60);
			numLeft = Number(page, 70, 0, 5, m.Left / 100m, 2);
			Note(page, "Right", 160, 60);
			numRight = Number(page, 222, 0, 5, m.Right / 100m, 2);
			if (mSettings.HasBorder)
			{
				mY += 40;
				checkBorders = Check(page, "Print a border around every page", 8, 300, mSettings.Borders == BordersType.All);
			}
		}

		private TextBox[] AddTextsTab(string name, string left, string center, string right)
		{
			TabPage page = NewTab(name);
			string[] keys = { "kFRMPageSetup_Header_Left", "kFRMPageSetup_Header_Center", "kFRMPageSetup_Header_Right" };
			string[] texts = { left, center, right };
			TextBox[] boxes = new TextBox[3];
			for (int i = 0; i < 3; i++)
			{
				Note(page, Key(keys[i]), 8, 80);
				TextBox box = new TextBox();
				box.Multiline = true;
				box.Text = AdvancedPrintSettings.PlainText(texts[i]).TrimEnd('\r', '\n').Replace("\r\n", "\n").Replace("\n", "\r\n");
				box.Tag = box.Text;
				boxes[i] = Place(page, box, 90, 340);
				mY += 54;
			}
			Label codes = Note(page, "Codes: &[Page] &[Pages] &[Date] &[Time] &[Project Title] &[Company] &[Manager] &[View]", 8, 430);
			codes.UseMnemonic = false;
			codes.Height = 40;
			return boxes;
		}

		private void AddLegendTab()
		{
			TabPage page = NewTab("Legend");
			Note(page, "Legend on:", 8, 300);
			string[] names = { "Every page", "Legend page", "None" };
			legendValues = mKind == AdvancedPrintSettings.Kind.Network
				? new LegendType[] { LegendType.Expanded, LegendType.SeparatePageBottom, LegendType.None }
				: new LegendType[] { LegendType.TopOfPage, LegendType.LegendPageOnly, LegendType.None };
			radioLegend = new RadioButton[3];
			bool any = false;
			for (int i = 0; i < 3; i++)
			{
				mY += 26;
				radioLegend[i] = Radio(page, names[i], 20, 200, mSettings.PrintLegend == legendValues[i]);
				any |= radioLegend[i].Checked;
			}
			if (!any)
				radioLegend[2].Checked = true;
		}

		private void AddViewTab()
		{
			TabPage page = NewTab("View");
			bool grid = mKind == AdvancedPrintSettings.Kind.Gantt || mKind == AdvancedPrintSettings.Kind.Usage
				|| mKind == AdvancedPrintSettings.Kind.TaskSheet || mKind == AdvancedPrintSettings.Kind.ResourceSheet;
			bool timescale = mKind == AdvancedPrintSettings.Kind.Gantt || mKind == AdvancedPrintSettings.Kind.Usage
				|| mKind == AdvancedPrintSettings.Kind.Calendar || mKind == AdvancedPrintSettings.Kind.ResourceGraph;
			if (grid)
			{
				checkAllColumns = Check(page, "Print all sheet columns", 8, 300, mSettings.PrintAllColumns);
				mY += 26;
				checkFirstColumns = Check(page, "Print first", 8, 90, mSettings.PrintColumns);
				numColumns = Number(page, 100, 1, 100, mSettings.PrintColumnsCount, 0);
				Note(page, "columns on all pages", 170, 200);
				mY += 26;
			}
			if (mKind == AdvancedPrintSettings.Kind.Gantt || mKind == AdvancedPrintSettings.Kind.Usage)
			{
				checkLeftColumn = Check(page, "Print left column of pages only", 8, 300, mSettings.PrintLeftColumnOfPagesOnly);
				mY += 26;
			}
			if (grid || mKind == AdvancedPrintSettings.Kind.Network)
			{
				checkNotes = Check(page, "Print notes", 8, 300, mSettings.PrintNotes);
				mY += 26;
			}
			if (mKind != AdvancedPrintSettings.Kind.Calendar)
			{
				checkBlankPages = Check(page, "Print blank pages", 8, 300, mSettings.PrintBlankPages);
				mY += 26;
			}
			if (mKind == AdvancedPrintSettings.Kind.Calendar)
			{
				Note(page, "Months per page", 8, 120);
				radioOneMonth = Radio(page, "1", 130, 50, mSettings.PrintMonthsPerPage != 2);
				radioTwoMonths = Radio(page, "2", 190, 50, mSettings.PrintMonthsPerPage == 2);
				mY += 26;
				checkTitle = Check(page, "Print month titles", 8, 300, mSettings.PrintTitle);
				mY += 26;
				checkAdditional = Check(page, "Print the tasks that do not fit in the days", 8, 360, mSettings.ShowAdditional);
				mY += 26;
				Panel when = Place(page, new Panel(), 24, 400);
				radioAfterEveryPage = RadioIn(when, "After every page", 0, 150, mSettings.ShowAdditionalType == AdditionalType.Always);
				radioAfterLastPage = RadioIn(when, "After the last page", 160, 180, mSettings.ShowAdditionalType != AdditionalType.Always);
				mY += 30;
			}
			if (timescale)
			{
				Panel dates = Place(page, new Panel(), 8, 430);
				dates.Height = 56;
				bool whole = mSettings.Timescale != TimescaleType.Dates;
				radioAllDates = new RadioButton();
				radioAllDates.Text = "All dates of the plan";
				radioAllDates.SetBounds(0, 0, 200, 22);
				radioAllDates.Checked = whole;
				radioDates = new RadioButton();
				radioDates.Text = Key("kFRMPageSetup_View_Dates_From");
				radioDates.SetBounds(0, 28, 80, 22);
				radioDates.Checked = !whole;
				dateFrom = new DateTimePicker();
				dateFrom.Format = DateTimePickerFormat.Short;
				dateFrom.SetBounds(84, 28, 120, 22);
				dateFrom.Value = mSettings.TimescaleStart;
				Label to = new Label();
				to.Text = Key("kFRMPageSetup_View_Dates_To");
				to.SetBounds(210, 28, 40, 22);
				to.TextAlign = ContentAlignment.MiddleCenter;
				dateTo = new DateTimePicker();
				dateTo.Format = DateTimePickerFormat.Short;
				dateTo.SetBounds(252, 28, 120, 22);
				dateTo.Value = mSettings.TimescaleFinish;
				dates.Controls.AddRange(new Control[] { radioAllDates, radioDates, dateFrom, to, dateTo });
			}
		}

		#endregion

		#region Apply

		/// <summary>Writes the dialog's choices into the settings and the view.</summary>
		private void Apply()
		{
			PageSettings page = mSettings.CreatePageSettings();
			page.Landscape = radioLandscape.Checked;
			page.Margins = new Margins((int)(numLeft.Value * 100), (int)(numRight.Value * 100), (int)(numTop.Value * 100), (int)(numBottom.Value * 100));
			if (comboPaper.SelectedItem != null)
				page.PaperSize = (PaperSize)comboPaper.SelectedItem;
			mSettings.SetPageSettings(page);
			if (radioAdjust != null)
			{
				mSettings.AdjustTo = (int)numAdjust.Value;
				mSettings.Scaling = mSettings.AdjustTo == 100 ? mSettings.NormalScaling : mSettings.AdjustScaling;
			}
			if (radioFit != null && radioFit.Checked)
			{
				mSettings.Scaling = ScalingType.FitTo;
				mSettings.FitTo = new Size((int)numFitWide.Value, (int)numFitTall.Value);
			}
			if (numFirstPage != null)
				mSettings.FirstPageNumber = (int)numFirstPage.Value;
			if (checkBorders != null)
				mSettings.Borders = checkBorders.Checked ? BordersType.All : BordersType.None;
			if (textHeader != null)
			{
				if (Changed(textHeader[0])) mView.Header_RTF_Left = textHeader[0].Text;
				if (Changed(textHeader[1])) mView.Header_RTF_Center = textHeader[1].Text;
				if (Changed(textHeader[2])) mView.Header_RTF_Right = textHeader[2].Text;
				if (Changed(textFooter[0])) mView.Footer_RTF_Left = textFooter[0].Text;
				if (Changed(textFooter[1])) mView.Footer_RTF_Center = textFooter[1].Text;
				if (Changed(textFooter[2])) mView.Footer_RTF_Right = textFooter[2].Text;
			}
			if (radioLegend != null)
			{
				for (int i = 0; i < radioLegend.Length; i++)
				{
					if (radioLegend[i].Checked)
						mSettings.PrintLegend = legendValues[i];
				}
			}
			if (checkAllColumns != null)
			{
				mSettings.PrintAllColumns = checkAllColumns.Checked;
				mSettings.PrintColumns = checkFirstColumns.Checked;
				mSettings.PrintColumnsCount = (int)numColumns.Value;
			}
			if (checkLeftColumn != null)
				mSettings.PrintLeftColumnOfPagesOnly = checkLeftColumn.Checked;
			if (checkNotes != null)
				mSettings.PrintNotes = checkNotes.Checked;
			if (checkBlankPages != null)
				mSettings.PrintBlankPages = checkBlankPages.Checked;
			if (radioOneMonth != null)
			{
				mSettings.PrintMonthsPerPage = radioTwoMonths.Checked ? 2 : 1;
				mSettings.PrintTitle = checkTitle.Checked;
				mSettings.ShowAdditional = checkAdditional.Checked;
				mSettings.ShowAdditionalType = radioAfterEveryPage.Checked ? AdditionalType.Always : AdditionalType.LastPage;
			}
			if (radioAllDates != null)
			{
				mSettings.Timescale = radioAllDates.Checked ? mSettings.WholeTimescale : TimescaleType.Dates;
				mSettings.TimescaleStart = dateFrom.Value;
				mSettings.TimescaleFinish = dateTo.Value;
			}
		}

		/// <summary>A text is written back only when edited, so an RTF text left alone keeps its formatting.</summary>
		private static bool Changed(TextBox box)
		{
			return box.Text != (string)box.Tag;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (DialogResult == DialogResult.OK)
				Apply();
		}

		/// <summary>After the dialog has closed, Print Preview and Print show or print the screen with the new settings.</summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (DialogResult != DialogResult.OK || mAfter == After.Nothing)
				return;
			string errPrinter = mLang.ValueForKey("kFRMMainSolo_PrinterConnectionError").Replace("\\n", "\n");
			Form owner = Owner;
			if (mAfter == After.Preview)
				PrintUtility.CallPrintPreview(owner, mScreen, mSettings, errPrinter, mLang);
			else
				PrintUtility.CallPrint2(owner, mScreen, mSettings, errPrinter, true, "");
		}

		#endregion
	}
}
