/*
 * Edits a Gantt view's timescale in a modal tabbed dialog: the top, middle and bottom tiers, and
 * the shading of non-working time. Init copies the passed Timescale into mTimescaleClone, loads
 * every control from that clone, and points all preview panels at one shared DrawHeader and one
 * shared DrawBackground built on the clone. Each control handler writes straight into the clone
 * and repaints the selected tab's two preview panels. Tier units and count changes that
 * GanttUnit.Compare does not accept are undone, and ErrMsg is shown. Only buttonOK_Click copies
 * the clone back into the caller's Timescale; the Cancel buttons close the form without touching
 * it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.Print;  //SoloNumericUpDown
using static Velvario.HPV7.Mpp.DrawShape;

namespace Velvario.HPV_Solo.Screens.Gantt_Chart
{
	/// <summary>
	/// Form with four tab pages (Top Tier, Middle Tier, Bottom Tier, Non-working time), each
	/// carrying its own OK and Cancel pair; the form's accept and cancel buttons follow the
	/// selected tab.
	/// </summary>
	public class TimescaleDialog : Form
	{
		#region "Constructors"

		/// <summary>
		/// mTabToStart picks the opening tab: 3 opens Bottom Tier, 4 opens Non-working time, and
		/// any other value opens Middle Tier, so no value opens Top Tier. ProjectCalendar is the
		/// UniqueID that gets marked as the project calendar in the calendar list, and mDate is the
		/// first date the previews draw from.
		/// </summary>
		public TimescaleDialog(ViewData View, Timescale Timescale, ArrayList Calendars, int ProjectCalendar, DateTime mDate, DateTime mProjectStartDate, DateTime mProjectFinishDate, MPPDatePattern mMPPDatePattern, byte mTabToStart)
		{
			Init(View, Timescale, Calendars, ProjectCalendar, mDate, mProjectStartDate, mProjectFinishDate, mMPPDatePattern, mTabToStart);
		}

		/// <summary>
		/// Same as the first constructor with mTabToStart 1, which falls to the default branch and
		/// opens the Middle Tier tab.
		/// </summary>
		public TimescaleDialog(ViewData View, Timescale Timescale, ArrayList Calendars, int ProjectCalendar, DateTime mDate, DateTime mProjectStartDate, DateTime mProjectFinishDate, MPPDatePattern mMPPDatePattern)
		{
			Init(View, Timescale, Calendars, ProjectCalendar, mDate, mProjectStartDate, mProjectFinishDate, mMPPDatePattern, 1);
		}
		#endregion

		#region "Public Variables"
		#endregion

		#region "Private Variables"
		// mProjectStart and mProjectFinish are project start & finish dates passed in
		private DateTime mProjectStart;
		private DateTime mProjectFinish;
		// mDatePattern is a class of information used to look up date labels
		private MPPDatePattern mDatePattern;
		// The basic date we need to draw the preview
		private DateTime Date;

        /// <summary>
        /// Header and background preview panels of the selected tab; the handlers repaint only
        /// these two. They stay null until tabControl_SelectedIndexChanged first runs, and handlers
        /// raised while Init fills the controls run before that, which is why every handler checks
        /// them for null.
        /// </summary>
        private PanelDB activeHPanel;
        private PanelDB activeBPanel;

		// mTimescale is the actual Timescale from the View that this dialog affects
		private Timescale mTimescale;
		// mTimescaleClone is a copy of mTimescale which is used while this dialog is open
		//  When yuser clicks OK button, mTimescale is updated
		private Timescale mTimescaleClone;
		// mCalendars describes which calendars can be displayed for nonworking time
		private ArrayList mCalendars;

		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TabPage tabPageTopTier;
		private System.Windows.Forms.TabPage tabPageMiddleTier;
		private System.Windows.Forms.TabPage tabPageBottomTier;
		private System.Windows.Forms.TabPage tabPageNonWorking;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.GroupBox groupBox11;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.Button buttonTOK;
		private System.Windows.Forms.Button buttonTCancel;
		private System.Windows.Forms.Button buttonMOK;
		private System.Windows.Forms.Button buttonMCancel;
		private System.Windows.Forms.Button buttonBOK;
		private System.Windows.Forms.Button buttonBCancel;
		private System.Windows.Forms.Button buttonNOK;
		private System.Windows.Forms.Button buttonNCancel;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.CheckBox checkBoxBTick;
		private System.Windows.Forms.ComboBox comboBoxBAlign;
		private System.Windows.Forms.ComboBox comboBoxBUnits;
		private System.Windows.Forms.Label labelBAlign;
		private System.Windows.Forms.Label labelBUnits;
		private System.Windows.Forms.Label labelNColor;
		private System.Windows.Forms.ComboBox comboBoxNColor;
		private System.Windows.Forms.RadioButton radioButtonNInFront;
		private System.Windows.Forms.RadioButton radioButtonNNotDraw;
		private System.Windows.Forms.RadioButton radioButtonNBehind;
		private Velvario.Print.SoloNumericUpDown numericUpDownTSize;
		private System.Windows.Forms.ComboBox comboBoxTShow;
		private System.Windows.Forms.Label labelTTimescale;
		private System.Windows.Forms.CheckBox checkBoxTFiscal;
		private System.Windows.Forms.ComboBox comboBoxTAlign;
		private System.Windows.Forms.Label labelTLabel;
		private Velvario.Print.SoloNumericUpDown numericUpDownTCount;
		private System.Windows.Forms.Label labelTCount;
		private System.Windows.Forms.ComboBox comboBoxTUnits;
		private System.Windows.Forms.Label labelTop;
		private System.Windows.Forms.CheckBox checkBoxTScale;
		private System.Windows.Forms.Label labelTSize;
		private System.Windows.Forms.Label labelTUnits;
		private System.Windows.Forms.Label labelTAlign;
		private System.Windows.Forms.CheckBox checkBoxTTick;
		private System.Windows.Forms.Label labelTShow;
		private System.Windows.Forms.Panel panelTPreview;
		private System.Windows.Forms.Label labelTPreview;
		private Velvario.Print.SoloNumericUpDown numericUpDownMSize;
		private System.Windows.Forms.ComboBox comboBoxMShow;
		private System.Windows.Forms.Label labelMTimescale;
		private System.Windows.Forms.CheckBox checkBoxMFiscal;
		private System.Windows.Forms.ComboBox comboBoxMAlign;
		private System.Windows.Forms.Label labelMLabel;
		private Velvario.Print.SoloNumericUpDown numericUpDownMCount;
		private System.Windows.Forms.Label labelMCount;
		private System.Windows.Forms.ComboBox comboBoxMUnits;
		private System.Windows.Forms.Label labelMiddle;
		private System.Windows.Forms.CheckBox checkBoxMScale;
		private System.Windows.Forms.Label labelMSize;
		private System.Windows.Forms.Label labelMUnits;
		private System.Windows.Forms.Label labelMAlign;
		private System.Windows.Forms.CheckBox checkBoxMTick;
		private System.Windows.Forms.Label labelMShow;
		private System.Windows.Forms.Panel panelMPreview;
		private System.Windows.Forms.Label labelMPreview;
		private Velvario.Print.SoloNumericUpDown numericUpDownBSize;
		private System.Windows.Forms.ComboBox comboBoxBShow;
		private System.Windows.Forms.Label labelBTimescale;
		private System.Windows.Forms.CheckBox checkBoxBFiscal;
		private System.Windows.Forms.Label labelBLabel;
		private Velvario.Print.SoloNumericUpDown numericUpDownBCount;
		private System.Windows.Forms.Label labelBCount;
		private System.Windows.Forms.Label labelBottom;
		private System.Windows.Forms.Label labelBSize;
		private System.Windows.Forms.Panel panelBPreview;
		private System.Windows.Forms.Label labelBPreview;
		private System.Windows.Forms.Label labelBShow;
		private System.Windows.Forms.Panel panelNPreview;
		private System.Windows.Forms.Label labelNPreview;
		private System.Windows.Forms.ComboBox comboBoxNCalendar;
		private System.Windows.Forms.Label labelNCalendar;
		private System.Windows.Forms.ComboBox comboBoxNPattern;
		private System.Windows.Forms.Label labelNPattern;
		private System.Windows.Forms.Label labelDraw;
		private System.Windows.Forms.Label labelOptions;
		private PanelDB panelBPreviewHead;
		private PanelDB panelBPreviewBack;
		private PanelDB panelMPreviewBack;
		private PanelDB panelMPreviewHead;
		private PanelDB panelTPreviewBack;
		private PanelDB panelTPreviewHead;
		private PanelDB panelNPreviewBack;
		private PanelDB panelNPreviewHead;
		private System.Windows.Forms.ComboBox comboBoxMLabels;
		private System.Windows.Forms.ComboBox comboBoxBLabels;
		private System.Windows.Forms.ComboBox comboBoxTLabels;
		private System.Windows.Forms.CheckBox checkBoxBScale;

		/// <summary>
		/// Shown by ShowError when a tier change is rejected; SetLanguage replaces it with the
		/// dictionary text when it translates the form.
		/// </summary>
		private string ErrMsg = "Tier size mismatch: An upper tier has less time per tick than one of the tiers below it." +
			"\n\nTry the following:" +
			"\n\n• Change the value in the tier's Units box." +
			"\n\n• Change the number of units you want displayed in the tier's Count box.";

		/// <summary>
		/// Display text for the four built-in calendar names that Init matches; Init lists these
		/// fields instead of the stored name, and m_ProjCal is appended in parentheses to the
		/// calendar whose UniqueID equals ProjectCalendar.
		/// </summary>
		private string m_Cal_None = "None";
		private string m_Cal_Standard = "Standard";
		private string m_Cal_NightShift = "Night Shift";
		private string m_Cal_24Hours = "24 Hours";
		private string m_ProjCal = "Project Calendar";

		#endregion

		#region "Windows Form Designer generated code"

		/// <summary>
		/// Shared body of both constructors. iLoading is true from just after InitializeComponent
		/// to the end, so the three units handlers return early while their combos are set. The
		/// other handlers are not guarded and run during the fill, writing the same values back
		/// into the clone. This is why the clone must exist before any control is given a value.
		/// </summary>
		private void Init(ViewData View, Timescale Timescale, ArrayList Calendars, int ProjectCalendar, DateTime mDate, DateTime mProjectStartDate, DateTime mProjectFinishDate, MPPDatePattern mMPPDatePattern, byte mTabToStart)
		{
			InitializeComponent();

			iLoading = true;
			try
			{
				// Any failure while setting this font is ignored, and the designer font stays.
				comboBoxNCalendar.Font = new Font("Arial", 8.25F);
			}
			catch {}

			mProjectStart = mProjectStartDate;
			mProjectFinish = mProjectFinishDate;
			mDatePattern = mMPPDatePattern;
			mCalendars = Calendars;
			mTimescale = Timescale;
			// All edits go to the clone; mTimescale stays untouched until buttonOK_Click copies
			// the clone back. The clone's HeightRows is set to its Show count, the same rule
			// comboBoxShow_SelectedIndexChanged keeps, and buttonOK_Click works out the real
			// HeightRows afterwards.
			mTimescaleClone = (Timescale) mTimescale.Clone();
			mTimescaleClone.HeightRows = mTimescale.Show;

			// Fill the Color combo box with all color options
			for (int i= 0; i < ColorItems.Length; i++)
			{
				// Names are added in ColorItems order, so a combo position, Timescale.Color and a
				// ColorItems index all name the same entry.
				comboBoxNColor.Items.Add( ColorItems[i].ColorName );
			}

			// Each tier's label combo gets the samples for its current units and preselects the
			// clone's stored label ID. Selecting it raises the labels handler, which stores that
			// same ID back.
			FillCombo(comboBoxTLabels, mTimescaleClone.TopTier.Units, mTimescaleClone.TopTier.Label);
			FillCombo(comboBoxMLabels, mTimescaleClone.MiddleTier.Units, mTimescaleClone.MiddleTier.Label);
			FillCombo(comboBoxBLabels, mTimescaleClone.BottomTier.Units, mTimescaleClone.BottomTier.Label);

			string cString = "";
			int mIndexToUse = 0;
			int i2 = 0;

			// Calendars with a null Name are skipped, and i2 counts only the entries actually
			// added, so mIndexToUse is a combo position. Example: if the calendar whose UniqueID
			// equals the clone's Calendar is the third named one, mIndexToUse is 2. If no UniqueID
			// matches, the first entry is selected.
			foreach(MPXCalendar c in mCalendars)
			{
				if (c.Name != null)
				{
					// The name is trimmed before matching, so a padded built-in name still maps to
					// its m_Cal_ field; any other name is listed trimmed.
					cString = c.Name.Trim();
					if (cString == "None")
					{
						cString = m_Cal_None;
					}
					else if (cString == "Standard")
						cString = m_Cal_Standard;
					else if (cString == "Night Shift")
						cString = m_Cal_NightShift;
					else if (cString == "24 Hours")
						cString = m_Cal_24Hours;
					// Example: a calendar named Standard whose UniqueID equals ProjectCalendar is
					// listed as "Standard (Project Calendar)".
					comboBoxNCalendar.Items.Add(cString + (c.UniqueID == ProjectCalendar ? " (" + m_ProjCal  +  ")" : ""));
					// This will set the selected index in the combo to the currently selected index in the application
					if (c.UniqueID == mTimescaleClone.Calendar)
						mIndexToUse = i2;

					i2++;
				}
			}
			// Setting the index raises comboBoxNCalendar_SelectedIndexChanged, which stores
			// CalendarIndex and Calendar in the clone and runs CopyCalendar on that calendar while
			// Init is still running. Init needs at least one calendar with a name, because index 0
			// is out of range on an empty combo.
			comboBoxNCalendar.SelectedIndex = mIndexToUse;

			// Set initial values for the dialog based on values in mTimescale
			comboBoxNColor.SelectedIndex = mTimescaleClone.Color;
			// Color indexes the 17 ColorItems entries and Pattern indexes the 11 hatch entries "0"
			// to "10". A value outside those ranges makes the SelectedIndex assignment throw.
			comboBoxNPattern.SelectedIndex = mTimescaleClone.Pattern;

			// Draw maps to the radio buttons: 0 is behind the bars, 1 is in front, 2 is not drawn.
			// Any other value leaves all three unchecked. Checking a radio raises its handler,
			// which writes the same value back.
			switch (mTimescaleClone.Draw)
			{
				case 0:
					radioButtonNBehind.Checked = true;
					break;
				case 1:
					radioButtonNInFront.Checked = true;
					break;
				case 2:
					radioButtonNNotDraw.Checked = true;
					break;
			}
			// Units and combo positions run in opposite directions over the nine entries, with
			// index = 8 - Units. So Units 8 is index 0 (Years), Units 0 is index 8 (Minutes), and
			// Units 5 gives index 3 (Months). The units handlers use the same formula to convert
			// back.
			comboBoxTUnits.SelectedIndex = 8 - (int) mTimescaleClone.TopTier.Units;
			// Count must lie within the up-down range 1 to 50 and Size within 25 to 1000, or the
			// Value assignment throws. Size is one value shared by all three tiers, so all three
			// size boxes receive it.
			numericUpDownTCount.Value = (decimal) mTimescaleClone.TopTier.Count;
			numericUpDownTSize.Value = (decimal) mTimescaleClone.Size;
			checkBoxTFiscal.Checked = mTimescaleClone.TopTier.UseFiscalYear;
			checkBoxTScale.Checked = mTimescaleClone.ScaleSeparator;
			checkBoxTTick.Checked = mTimescaleClone.TopTier.TickLines;
			comboBoxTAlign.SelectedIndex = mTimescaleClone.TopTier.Align;

			comboBoxBUnits.SelectedIndex = 8 - (int) mTimescaleClone.BottomTier.Units;
			numericUpDownBCount.Value = (decimal) mTimescaleClone.BottomTier.Count;
			numericUpDownBSize.Value = (decimal) mTimescaleClone.Size;
			checkBoxBFiscal.Checked = mTimescaleClone.BottomTier.UseFiscalYear;
			checkBoxBScale.Checked = mTimescaleClone.ScaleSeparator;
			checkBoxBTick.Checked = mTimescaleClone.BottomTier.TickLines;
			comboBoxBAlign.SelectedIndex = mTimescaleClone.BottomTier.Align;

			comboBoxMUnits.SelectedIndex = 8 - (int) mTimescaleClone.MiddleTier.Units;
			numericUpDownMCount.Value = (decimal) mTimescaleClone.MiddleTier.Count;
			numericUpDownMSize.Value = (decimal) mTimescaleClone.Size;
			checkBoxMFiscal.Checked = mTimescaleClone.MiddleTier.UseFiscalYear;
			checkBoxMScale.Checked = mTimescaleClone.ScaleSeparator;
			checkBoxMTick.Checked = mTimescaleClone.MiddleTier.TickLines;
			comboBoxMAlign.SelectedIndex = mTimescaleClone.MiddleTier.Align;
			// Show is the number of tiers, 1 to 3, so its combo index is Show - 1. These
			// assignments raise comboBoxShow_SelectedIndexChanged, which sets the Enabled state of
			// the top and bottom controls. Through the EnabledChanged handlers, that also adds or
			// removes the None entries in the units combos.
			comboBoxTShow.SelectedIndex = comboBoxMShow.SelectedIndex = comboBoxBShow.SelectedIndex = Timescale.Show-1;

			if (mTabToStart==3)
				tabControl.SelectedTab = tabPageBottomTier;
			else if (mTabToStart==4)
			tabControl.SelectedTab = tabPageNonWorking;
			else
				tabControl.SelectedTab = tabPageMiddleTier;

			// Setup the Date the Preview Outline will start with
			Date = mDate;
		
			// Create the preview 
			// This is the preview to display if Non Working Time Drawing is in Front of the bar or not drawn
			this.panelBPreviewHead.mDraw = this.panelMPreviewHead.mDraw = this.panelTPreviewHead.mDraw = this.panelNPreviewHead.mDraw = new DrawHeader(View, mTimescaleClone, Date, mProjectStart, mProjectFinish, mDatePattern, panelBPreviewHead, -1);
		
			// This if the preview to display if Non Working Time Drawing is behind the bar
			this.panelBPreviewBack.mDraw = this.panelMPreviewBack.mDraw = this.panelTPreviewBack.mDraw = this.panelNPreviewBack.mDraw = new DrawBackground(View, mTimescaleClone, Date, mProjectStart, mProjectFinish, mDatePattern, panelBPreviewBack, -1);
			// One DrawHeader and one DrawBackground, both built on the clone, serve every tab. A
			// change to the clone therefore shows on whichever panel repaints next, and SetDate on
			// one panel's drawer moves the start date for all four tabs. Only the Non-working time
			// back panel has DrawNW set.
			this.panelBPreviewBack.DrawNW = this.panelMPreviewBack.DrawNW = this.panelTPreviewBack.DrawNW = false;
			this.panelNPreviewBack.DrawNW = true;

            // The starting preview target is the tab selected above; tabControl_SelectedIndexChanged switches it.
            tabControl_SelectedIndexChanged(tabControl, EventArgs.Empty);

			// Runs after all combos are filled. SetLanguage replaces item text by position, so the
			// units lists keep the order that the index = 8 - Units mapping relies on.
			SetLanguage(false);
			// From here on, the units handlers act on user changes.
			iLoading = false;
		}

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxBTick = new System.Windows.Forms.CheckBox();
			this.comboBoxBAlign = new System.Windows.Forms.ComboBox();
			this.comboBoxBUnits = new System.Windows.Forms.ComboBox();
			this.labelBAlign = new System.Windows.Forms.Label();
			this.labelBUnits = new System.Windows.Forms.Label();
			this.labelNColor = new System.Windows.Forms.Label();
			this.comboBoxNColor = new System.Windows.Forms.ComboBox();
			this.radioButtonNInFront = new System.Windows.Forms.RadioButton();
			this.radioButtonNNotDraw = new System.Windows.Forms.RadioButton();
			this.radioButtonNBehind = new System.Windows.Forms.RadioButton();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageTopTier = new System.Windows.Forms.TabPage();
			this.comboBoxTLabels = new System.Windows.Forms.ComboBox();
			this.labelTPreview = new System.Windows.Forms.Label();
			this.labelTTimescale = new System.Windows.Forms.Label();
			this.labelTop = new System.Windows.Forms.Label();
			this.comboBoxTShow = new System.Windows.Forms.ComboBox();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.checkBoxTFiscal = new System.Windows.Forms.CheckBox();
			this.comboBoxTAlign = new System.Windows.Forms.ComboBox();
			this.labelTLabel = new System.Windows.Forms.Label();
			this.labelTCount = new System.Windows.Forms.Label();
			this.comboBoxTUnits = new System.Windows.Forms.ComboBox();
			this.groupBox11 = new System.Windows.Forms.GroupBox();
			this.checkBoxTScale = new System.Windows.Forms.CheckBox();
			this.labelTSize = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.labelTUnits = new System.Windows.Forms.Label();
			this.labelTAlign = new System.Windows.Forms.Label();
			this.checkBoxTTick = new System.Windows.Forms.CheckBox();
			this.labelTShow = new System.Windows.Forms.Label();
			this.buttonTOK = new System.Windows.Forms.Button();
			this.buttonTCancel = new System.Windows.Forms.Button();
			this.panelTPreview = new System.Windows.Forms.Panel();
			this.panelTPreviewBack = new PanelDB();
			this.panelTPreviewHead = new PanelDB();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.numericUpDownTSize = new Velvario.Print.SoloNumericUpDown();
			this.numericUpDownTCount = new Velvario.Print.SoloNumericUpDown();
			this.tabPageMiddleTier = new System.Windows.Forms.TabPage();
			this.comboBoxMLabels = new System.Windows.Forms.ComboBox();
			this.labelMPreview = new System.Windows.Forms.Label();
			this.labelMLabel = new System.Windows.Forms.Label();
			this.labelMTimescale = new System.Windows.Forms.Label();
			this.labelMiddle = new System.Windows.Forms.Label();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.comboBoxMShow = new System.Windows.Forms.ComboBox();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.checkBoxMFiscal = new System.Windows.Forms.CheckBox();
			this.comboBoxMAlign = new System.Windows.Forms.ComboBox();
			this.labelMCount = new System.Windows.Forms.Label();
			this.comboBoxMUnits = new System.Windows.Forms.ComboBox();
			this.checkBoxMScale = new System.Windows.Forms.CheckBox();
			this.labelMSize = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.labelMUnits = new System.Windows.Forms.Label();
			this.labelMAlign = new System.Windows.Forms.Label();
			this.checkBoxMTick = new System.Windows.Forms.CheckBox();
			this.labelMShow = new System.Windows.Forms.Label();
			this.buttonMOK = new System.Windows.Forms.Button();
			this.buttonMCancel = new System.Windows.Forms.Button();
			this.panelMPreview = new System.Windows.Forms.Panel();
			this.panelMPreviewBack = new PanelDB();
			this.panelMPreviewHead = new PanelDB();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.numericUpDownMSize = new Velvario.Print.SoloNumericUpDown();
			this.numericUpDownMCount = new Velvario.Print.SoloNumericUpDown();
			this.tabPageBottomTier = new System.Windows.Forms.TabPage();
			this.comboBoxBLabels = new System.Windows.Forms.ComboBox();
			this.labelBTimescale = new System.Windows.Forms.Label();
			this.labelBPreview = new System.Windows.Forms.Label();
			this.labelBLabel = new System.Windows.Forms.Label();
			this.labelBottom = new System.Windows.Forms.Label();
			this.comboBoxBShow = new System.Windows.Forms.ComboBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.checkBoxBFiscal = new System.Windows.Forms.CheckBox();
			this.labelBCount = new System.Windows.Forms.Label();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.checkBoxBScale = new System.Windows.Forms.CheckBox();
			this.labelBSize = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.buttonBOK = new System.Windows.Forms.Button();
			this.buttonBCancel = new System.Windows.Forms.Button();
			this.panelBPreview = new System.Windows.Forms.Panel();
			this.panelBPreviewBack = new PanelDB();
			this.panelBPreviewHead = new PanelDB();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.labelBShow = new System.Windows.Forms.Label();
			this.numericUpDownBSize = new Velvario.Print.SoloNumericUpDown();
			this.numericUpDownBCount = new Velvario.Print.SoloNumericUpDown();
			this.tabPageNonWorking = new System.Windows.Forms.TabPage();
			this.labelNPreview = new System.Windows.Forms.Label();
			this.labelDraw = new System.Windows.Forms.Label();
			this.labelOptions = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonNOK = new System.Windows.Forms.Button();
			this.buttonNCancel = new System.Windows.Forms.Button();
			this.panelNPreview = new System.Windows.Forms.Panel();
			this.panelNPreviewBack = new PanelDB();
			this.panelNPreviewHead = new PanelDB();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.comboBoxNCalendar = new System.Windows.Forms.ComboBox();
			this.labelNCalendar = new System.Windows.Forms.Label();
			this.comboBoxNPattern = new System.Windows.Forms.ComboBox();
			this.labelNPattern = new System.Windows.Forms.Label();
			this.tabControl.SuspendLayout();
			this.tabPageTopTier.SuspendLayout();
			this.panelTPreview.SuspendLayout();
			this.tabPageMiddleTier.SuspendLayout();
			this.panelMPreview.SuspendLayout();
			this.tabPageBottomTier.SuspendLayout();
			this.panelBPreview.SuspendLayout();
			this.tabPageNonWorking.SuspendLayout();
			this.panelNPreview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBCount)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxBTick
			// 
			this.checkBoxBTick.Location = new System.Drawing.Point(344, 56);
			this.checkBoxBTick.Name = "checkBoxBTick";
			this.checkBoxBTick.Size = new System.Drawing.Size(200, 21);
			this.checkBoxBTick.TabIndex = 5;
			this.checkBoxBTick.Text = "Tick lines";
			this.checkBoxBTick.CheckedChanged += new System.EventHandler(this.checkBoxBTick_CheckedChanged);
			// 
			// comboBoxBAlign
			// 
			this.comboBoxBAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBAlign.Items.AddRange(new object[] {
																"Left",
																"Center",
																"Right"});
			this.comboBoxBAlign.Location = new System.Drawing.Point(256, 56);
			this.comboBoxBAlign.Name = "comboBoxBAlign";
			this.comboBoxBAlign.Size = new System.Drawing.Size(72, 21);
			this.comboBoxBAlign.TabIndex = 4;
			this.comboBoxBAlign.SelectedIndexChanged += new System.EventHandler(this.comboBoxBAlign_SelectedIndexChanged);
			// 
			// comboBoxBUnits
			// 
			this.comboBoxBUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBUnits.Items.AddRange(new object[] {
																"Years",
																"Half Years",
																"Quarters",
																"Months",
																"Thirds of Months",
																"Weeks",
																"Days",
																"Hours",
																"Minutes"});
			this.comboBoxBUnits.Location = new System.Drawing.Point(64, 32);
			this.comboBoxBUnits.MaxDropDownItems = 9;
			this.comboBoxBUnits.Name = "comboBoxBUnits";
			this.comboBoxBUnits.Size = new System.Drawing.Size(104, 21);
			this.comboBoxBUnits.TabIndex = 0;
			this.comboBoxBUnits.EnabledChanged += new System.EventHandler(this.comboBoxBUnits_EnabledChanged);
			this.comboBoxBUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxBUnits_SelectedIndexChanged);
			// 
			// labelBAlign
			// 
			this.labelBAlign.Location = new System.Drawing.Point(176, 56);
			this.labelBAlign.Name = "labelBAlign";
			this.labelBAlign.Size = new System.Drawing.Size(80, 21);
			this.labelBAlign.TabIndex = 2;
			this.labelBAlign.Text = "Align :";
			this.labelBAlign.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelBUnits
			// 
			this.labelBUnits.AutoSize = true;
			this.labelBUnits.Location = new System.Drawing.Point(8, 32);
			this.labelBUnits.Name = "labelBUnits";
			this.labelBUnits.Size = new System.Drawing.Size(37, 13);
			this.labelBUnits.TabIndex = 0;
			this.labelBUnits.Text = "Units :";
			this.labelBUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelNColor
			// 
			this.labelNColor.Location = new System.Drawing.Point(266, 32);
			this.labelNColor.Name = "labelNColor";
			this.labelNColor.Size = new System.Drawing.Size(88, 21);
			this.labelNColor.TabIndex = 5;
			this.labelNColor.Text = "Color :";
			this.labelNColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxNColor
			// 
			this.comboBoxNColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxNColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNColor.ItemHeight = 16;
			this.comboBoxNColor.Location = new System.Drawing.Point(360, 32);
			this.comboBoxNColor.MaxDropDownItems = 17;
			this.comboBoxNColor.Name = "comboBoxNColor";
			this.comboBoxNColor.Size = new System.Drawing.Size(200, 22);
			this.comboBoxNColor.TabIndex = 3;
			this.comboBoxNColor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxNColor_DrawItem);
			this.comboBoxNColor.SelectedIndexChanged += new System.EventHandler(this.comboBoxNColor_SelectedIndexChanged);
			// 
			// radioButtonNInFront
			// 
			this.radioButtonNInFront.AutoSize = true;
			this.radioButtonNInFront.Location = new System.Drawing.Point(88, 52);
			this.radioButtonNInFront.Name = "radioButtonNInFront";
			this.radioButtonNInFront.Size = new System.Drawing.Size(116, 17);
			this.radioButtonNInFront.TabIndex = 1;
			this.radioButtonNInFront.Text = "In front of task bars";
			this.radioButtonNInFront.CheckedChanged += new System.EventHandler(this.radioButtonNInFront_CheckedChanged);
			// 
			// radioButtonNNotDraw
			// 
			this.radioButtonNNotDraw.AutoSize = true;
			this.radioButtonNNotDraw.Location = new System.Drawing.Point(88, 72);
			this.radioButtonNNotDraw.Name = "radioButtonNNotDraw";
			this.radioButtonNNotDraw.Size = new System.Drawing.Size(83, 17);
			this.radioButtonNNotDraw.TabIndex = 2;
			this.radioButtonNNotDraw.Text = "Do not draw";
			this.radioButtonNNotDraw.CheckedChanged += new System.EventHandler(this.radioButtonNNotDraw_CheckedChanged);
			// 
			// radioButtonNBehind
			// 
			this.radioButtonNBehind.AutoSize = true;
			this.radioButtonNBehind.Location = new System.Drawing.Point(88, 32);
			this.radioButtonNBehind.Name = "radioButtonNBehind";
			this.radioButtonNBehind.Size = new System.Drawing.Size(104, 17);
			this.radioButtonNBehind.TabIndex = 0;
			this.radioButtonNBehind.Text = "Behind task bars";
			this.radioButtonNBehind.CheckedChanged += new System.EventHandler(this.radioButtonNBehind_CheckedChanged);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageTopTier);
			this.tabControl.Controls.Add(this.tabPageMiddleTier);
			this.tabControl.Controls.Add(this.tabPageBottomTier);
			this.tabControl.Controls.Add(this.tabPageNonWorking);
			this.tabControl.Location = new System.Drawing.Point(4, 4);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(596, 324);
			this.tabControl.TabIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabPageTopTier
			// 
			this.tabPageTopTier.Controls.Add(this.comboBoxTLabels);
			this.tabPageTopTier.Controls.Add(this.labelTPreview);
			this.tabPageTopTier.Controls.Add(this.labelTTimescale);
			this.tabPageTopTier.Controls.Add(this.labelTop);
			this.tabPageTopTier.Controls.Add(this.numericUpDownTSize);
			this.tabPageTopTier.Controls.Add(this.comboBoxTShow);
			this.tabPageTopTier.Controls.Add(this.groupBox10);
			this.tabPageTopTier.Controls.Add(this.checkBoxTFiscal);
			this.tabPageTopTier.Controls.Add(this.comboBoxTAlign);
			this.tabPageTopTier.Controls.Add(this.labelTLabel);
			this.tabPageTopTier.Controls.Add(this.numericUpDownTCount);
			this.tabPageTopTier.Controls.Add(this.labelTCount);
			this.tabPageTopTier.Controls.Add(this.comboBoxTUnits);
			this.tabPageTopTier.Controls.Add(this.groupBox11);
			this.tabPageTopTier.Controls.Add(this.checkBoxTScale);
			this.tabPageTopTier.Controls.Add(this.labelTSize);
			this.tabPageTopTier.Controls.Add(this.label33);
			this.tabPageTopTier.Controls.Add(this.labelTUnits);
			this.tabPageTopTier.Controls.Add(this.labelTAlign);
			this.tabPageTopTier.Controls.Add(this.checkBoxTTick);
			this.tabPageTopTier.Controls.Add(this.labelTShow);
			this.tabPageTopTier.Controls.Add(this.buttonTOK);
			this.tabPageTopTier.Controls.Add(this.buttonTCancel);
			this.tabPageTopTier.Controls.Add(this.panelTPreview);
			this.tabPageTopTier.Controls.Add(this.groupBox5);
			this.tabPageTopTier.Location = new System.Drawing.Point(4, 22);
			this.tabPageTopTier.Name = "tabPageTopTier";
			this.tabPageTopTier.Size = new System.Drawing.Size(588, 298);
			this.tabPageTopTier.TabIndex = 0;
			this.tabPageTopTier.Text = "Top Tier";
			// 
			// comboBoxTLabels
			// 
			this.comboBoxTLabels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTLabels.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboBoxTLabels.Location = new System.Drawing.Point(256, 32);
			this.comboBoxTLabels.Name = "comboBoxTLabels";
			this.comboBoxTLabels.Size = new System.Drawing.Size(168, 21);
			this.comboBoxTLabels.TabIndex = 64;
			this.comboBoxTLabels.SelectedIndexChanged += new System.EventHandler(this.comboBoxTLabels_SelectedIndexChanged);
			// 
			// labelTPreview
			// 
			this.labelTPreview.AutoSize = true;
			this.labelTPreview.Location = new System.Drawing.Point(8, 128);
			this.labelTPreview.Name = "labelTPreview";
			this.labelTPreview.Size = new System.Drawing.Size(45, 13);
			this.labelTPreview.TabIndex = 22;
			this.labelTPreview.Text = "Preview";
			this.labelTPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTTimescale
			// 
			this.labelTTimescale.AutoSize = true;
			this.labelTTimescale.Location = new System.Drawing.Point(8, 80);
			this.labelTTimescale.Name = "labelTTimescale";
			this.labelTTimescale.Size = new System.Drawing.Size(92, 13);
			this.labelTTimescale.TabIndex = 61;
			this.labelTTimescale.Text = "Timescale options";
			this.labelTTimescale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTop
			// 
			this.labelTop.AutoSize = true;
			this.labelTop.Location = new System.Drawing.Point(8, 8);
			this.labelTop.Name = "labelTop";
			this.labelTop.Size = new System.Drawing.Size(89, 13);
			this.labelTop.TabIndex = 54;
			this.labelTop.Text = "Top tier formating";
			this.labelTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxTShow
			// 
			this.comboBoxTShow.BackColor = System.Drawing.Color.White;
			this.comboBoxTShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTShow.Items.AddRange(new object[] {
															   "One tier (Middle)",
															   "Two tiers (Middle, Bottom)",
															   "Three tiers (Top, Middle, Bottom)"});
			this.comboBoxTShow.Location = new System.Drawing.Point(120, 104);
			this.comboBoxTShow.Name = "comboBoxTShow";
			this.comboBoxTShow.Size = new System.Drawing.Size(144, 21);
			this.comboBoxTShow.TabIndex = 6;
			this.comboBoxTShow.SelectedIndexChanged += new System.EventHandler(this.comboBoxShow_SelectedIndexChanged);
			// 
			// groupBox10
			// 
			this.groupBox10.Location = new System.Drawing.Point(98, 88);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(470, 3);
			this.groupBox10.TabIndex = 62;
			this.groupBox10.TabStop = false;
			// 
			// checkBoxTFiscal
			// 
			this.checkBoxTFiscal.AutoSize = true;
			this.checkBoxTFiscal.Location = new System.Drawing.Point(432, 32);
			this.checkBoxTFiscal.Name = "checkBoxTFiscal";
			this.checkBoxTFiscal.Size = new System.Drawing.Size(95, 17);
			this.checkBoxTFiscal.TabIndex = 2;
			this.checkBoxTFiscal.Text = "Use fiscal year";
			this.checkBoxTFiscal.CheckedChanged += new System.EventHandler(this.checkBoxTFiscal_CheckedChanged);
			// 
			// comboBoxTAlign
			// 
			this.comboBoxTAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTAlign.Items.AddRange(new object[] {
																"Left",
																"Center",
																"Right"});
			this.comboBoxTAlign.Location = new System.Drawing.Point(256, 56);
			this.comboBoxTAlign.Name = "comboBoxTAlign";
			this.comboBoxTAlign.Size = new System.Drawing.Size(72, 21);
			this.comboBoxTAlign.TabIndex = 4;
			this.comboBoxTAlign.SelectedIndexChanged += new System.EventHandler(this.comboBoxTAlign_SelectedIndexChanged);
			// 
			// labelTLabel
			// 
			this.labelTLabel.Location = new System.Drawing.Point(176, 32);
			this.labelTLabel.Name = "labelTLabel";
			this.labelTLabel.Size = new System.Drawing.Size(80, 20);
			this.labelTLabel.TabIndex = 58;
			this.labelTLabel.Text = "Label:";
			this.labelTLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTCount
			// 
			this.labelTCount.AutoSize = true;
			this.labelTCount.Location = new System.Drawing.Point(8, 56);
			this.labelTCount.Name = "labelTCount";
			this.labelTCount.Size = new System.Drawing.Size(41, 13);
			this.labelTCount.TabIndex = 56;
			this.labelTCount.Text = "Count :";
			this.labelTCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxTUnits
			// 
			this.comboBoxTUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTUnits.Items.AddRange(new object[] {
																"Years",
																"Half Years",
																"Quarters",
																"Months",
																"Thirds of Months",
																"Weeks",
																"Days",
																"Hours",
																"Minutes"});
			this.comboBoxTUnits.Location = new System.Drawing.Point(64, 32);
			this.comboBoxTUnits.MaxDropDownItems = 9;
			this.comboBoxTUnits.Name = "comboBoxTUnits";
			this.comboBoxTUnits.Size = new System.Drawing.Size(104, 21);
			this.comboBoxTUnits.TabIndex = 0;
			this.comboBoxTUnits.EnabledChanged += new System.EventHandler(this.comboBoxTUnits_EnabledChanged);
			this.comboBoxTUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxTUnits_SelectedIndexChanged);
			// 
			// groupBox11
			// 
			this.groupBox11.Location = new System.Drawing.Point(98, 16);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new System.Drawing.Size(470, 3);
			this.groupBox11.TabIndex = 55;
			this.groupBox11.TabStop = false;
			// 
			// checkBoxTScale
			// 
			this.checkBoxTScale.Location = new System.Drawing.Point(400, 104);
			this.checkBoxTScale.Name = "checkBoxTScale";
			this.checkBoxTScale.Size = new System.Drawing.Size(176, 21);
			this.checkBoxTScale.TabIndex = 8;
			this.checkBoxTScale.Text = "Scale separator";
			this.checkBoxTScale.CheckedChanged += new System.EventHandler(this.checkBoxScale_CheckedChanged);
			// 
			// labelTSize
			// 
			this.labelTSize.Location = new System.Drawing.Point(272, 104);
			this.labelTSize.Name = "labelTSize";
			this.labelTSize.Size = new System.Drawing.Size(72, 21);
			this.labelTSize.TabIndex = 5;
			this.labelTSize.Text = "Size :";
			this.labelTSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(384, 104);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(16, 21);
			this.label33.TabIndex = 52;
			this.label33.Text = "%";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTUnits
			// 
			this.labelTUnits.AutoSize = true;
			this.labelTUnits.Location = new System.Drawing.Point(8, 32);
			this.labelTUnits.Name = "labelTUnits";
			this.labelTUnits.Size = new System.Drawing.Size(37, 13);
			this.labelTUnits.TabIndex = 44;
			this.labelTUnits.Text = "Units :";
			this.labelTUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTAlign
			// 
			this.labelTAlign.Location = new System.Drawing.Point(176, 56);
			this.labelTAlign.Name = "labelTAlign";
			this.labelTAlign.Size = new System.Drawing.Size(80, 21);
			this.labelTAlign.TabIndex = 45;
			this.labelTAlign.Text = "Align :";
			this.labelTAlign.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkBoxTTick
			// 
			this.checkBoxTTick.Location = new System.Drawing.Point(344, 56);
			this.checkBoxTTick.Name = "checkBoxTTick";
			this.checkBoxTTick.Size = new System.Drawing.Size(192, 21);
			this.checkBoxTTick.TabIndex = 5;
			this.checkBoxTTick.Text = "Tick lines";
			this.checkBoxTTick.CheckedChanged += new System.EventHandler(this.checkBoxTTick_CheckedChanged);
			// 
			// labelTShow
			// 
			this.labelTShow.AutoSize = true;
			this.labelTShow.Location = new System.Drawing.Point(8, 104);
			this.labelTShow.Name = "labelTShow";
			this.labelTShow.Size = new System.Drawing.Size(37, 13);
			this.labelTShow.TabIndex = 49;
			this.labelTShow.Text = "Show:";
			this.labelTShow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonTOK
			// 
			this.buttonTOK.BackColor = System.Drawing.SystemColors.Control;
			this.buttonTOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonTOK.Location = new System.Drawing.Point(376, 256);
			this.buttonTOK.Name = "buttonTOK";
			this.buttonTOK.Size = new System.Drawing.Size(75, 20);
			this.buttonTOK.TabIndex = 9;
			this.buttonTOK.Text = "OK";
			this.buttonTOK.UseVisualStyleBackColor = false;
			this.buttonTOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonTCancel
			// 
			this.buttonTCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonTCancel.Location = new System.Drawing.Point(460, 256);
			this.buttonTCancel.Name = "buttonTCancel";
			this.buttonTCancel.Size = new System.Drawing.Size(75, 20);
			this.buttonTCancel.TabIndex = 10;
			this.buttonTCancel.Text = "Cancel";
			// 
			// panelTPreview
			// 
			this.panelTPreview.BackColor = System.Drawing.Color.White;
			this.panelTPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelTPreview.Controls.Add(this.panelTPreviewBack);
			this.panelTPreview.Controls.Add(this.panelTPreviewHead);
			this.panelTPreview.Location = new System.Drawing.Point(24, 152);
			this.panelTPreview.Name = "panelTPreview";
			this.panelTPreview.Size = new System.Drawing.Size(544, 96);
			this.panelTPreview.TabIndex = 24;
			// 
			// panelTPreviewBack
			// 
			this.panelTPreviewBack.Location = new System.Drawing.Point(0, 51);
			this.panelTPreviewBack.Name = "panelTPreviewBack";
			this.panelTPreviewBack.Size = new System.Drawing.Size(544, 41);
			this.panelTPreviewBack.TabIndex = 1;
			// 
			// panelTPreviewHead
			// 
			this.panelTPreviewHead.Location = new System.Drawing.Point(0, 0);
			this.panelTPreviewHead.Name = "panelTPreviewHead";
			this.panelTPreviewHead.Size = new System.Drawing.Size(544, 51);
			this.panelTPreviewHead.TabIndex = 0;
			// 
			// groupBox5
			// 
			this.groupBox5.Location = new System.Drawing.Point(98, 136);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(470, 3);
			this.groupBox5.TabIndex = 23;
			this.groupBox5.TabStop = false;
			// 
			// numericUpDownTSize
			// 
			this.numericUpDownTSize.Increment = new System.Decimal(new int[] {
																				  5,
																				  0,
																				  0,
																				  0});
			this.numericUpDownTSize.Location = new System.Drawing.Point(344, 104);
			this.numericUpDownTSize.Maximum = new System.Decimal(new int[] {
																			   1000,
																			   0,
																			   0,
																			   0});
			this.numericUpDownTSize.Minimum = new System.Decimal(new int[] {
																			   25,
																			   0,
																			   0,
																			   0});
			this.numericUpDownTSize.Name = "numericUpDownTSize";
			this.numericUpDownTSize.Size = new System.Drawing.Size(42, 20);
			this.numericUpDownTSize.TabIndex = 7;
			this.numericUpDownTSize.Value = new System.Decimal(new int[] {
																			 100,
																			 0,
																			 0,
																			 0});
			this.numericUpDownTSize.ValueChanged += new System.EventHandler(this.numericUpDownSize_ValueChanged);
			// 
			// numericUpDownTCount
			// 
			this.numericUpDownTCount.Location = new System.Drawing.Point(120, 56);
			this.numericUpDownTCount.Maximum = new System.Decimal(new int[] {
																				50,
																				0,
																				0,
																				0});
			this.numericUpDownTCount.Minimum = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			this.numericUpDownTCount.Name = "numericUpDownTCount";
			this.numericUpDownTCount.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownTCount.TabIndex = 3;
			this.numericUpDownTCount.Value = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.numericUpDownTCount.ValueChanged += new System.EventHandler(this.numericUpDownTCount_ValueChanged);
			// 
			// tabPageMiddleTier
			// 
			this.tabPageMiddleTier.Controls.Add(this.comboBoxMLabels);
			this.tabPageMiddleTier.Controls.Add(this.labelMPreview);
			this.tabPageMiddleTier.Controls.Add(this.labelMLabel);
			this.tabPageMiddleTier.Controls.Add(this.labelMTimescale);
			this.tabPageMiddleTier.Controls.Add(this.labelMiddle);
			this.tabPageMiddleTier.Controls.Add(this.groupBox9);
			this.tabPageMiddleTier.Controls.Add(this.comboBoxMShow);
			this.tabPageMiddleTier.Controls.Add(this.groupBox8);
			this.tabPageMiddleTier.Controls.Add(this.checkBoxMFiscal);
			this.tabPageMiddleTier.Controls.Add(this.comboBoxMAlign);
			this.tabPageMiddleTier.Controls.Add(this.labelMCount);
			this.tabPageMiddleTier.Controls.Add(this.comboBoxMUnits);
			this.tabPageMiddleTier.Controls.Add(this.checkBoxMScale);
			this.tabPageMiddleTier.Controls.Add(this.labelMSize);
			this.tabPageMiddleTier.Controls.Add(this.label24);
			this.tabPageMiddleTier.Controls.Add(this.labelMUnits);
			this.tabPageMiddleTier.Controls.Add(this.labelMAlign);
			this.tabPageMiddleTier.Controls.Add(this.checkBoxMTick);
			this.tabPageMiddleTier.Controls.Add(this.labelMShow);
			this.tabPageMiddleTier.Controls.Add(this.buttonMOK);
			this.tabPageMiddleTier.Controls.Add(this.buttonMCancel);
			this.tabPageMiddleTier.Controls.Add(this.panelMPreview);
			this.tabPageMiddleTier.Controls.Add(this.groupBox4);
			this.tabPageMiddleTier.Controls.Add(this.numericUpDownMSize);
			this.tabPageMiddleTier.Controls.Add(this.numericUpDownMCount);
			this.tabPageMiddleTier.Location = new System.Drawing.Point(4, 22);
			this.tabPageMiddleTier.Name = "tabPageMiddleTier";
			this.tabPageMiddleTier.Size = new System.Drawing.Size(588, 298);
			this.tabPageMiddleTier.TabIndex = 1;
			this.tabPageMiddleTier.Text = "Middle Tier";
			// 
			// comboBoxMLabels
			// 
			this.comboBoxMLabels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMLabels.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboBoxMLabels.Location = new System.Drawing.Point(256, 32);
			this.comboBoxMLabels.Name = "comboBoxMLabels";
			this.comboBoxMLabels.Size = new System.Drawing.Size(168, 21);
			this.comboBoxMLabels.TabIndex = 63;
			this.comboBoxMLabels.SelectedIndexChanged += new System.EventHandler(this.comboBoxMLabels_SelectedIndexChanged);
			// 
			// labelMPreview
			// 
			this.labelMPreview.AutoSize = true;
			this.labelMPreview.Location = new System.Drawing.Point(8, 128);
			this.labelMPreview.Name = "labelMPreview";
			this.labelMPreview.Size = new System.Drawing.Size(45, 13);
			this.labelMPreview.TabIndex = 22;
			this.labelMPreview.Text = "Preview";
			this.labelMPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMLabel
			// 
			this.labelMLabel.Location = new System.Drawing.Point(176, 32);
			this.labelMLabel.Name = "labelMLabel";
			this.labelMLabel.Size = new System.Drawing.Size(80, 20);
			this.labelMLabel.TabIndex = 58;
			this.labelMLabel.Text = "Label:";
			this.labelMLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMTimescale
			// 
			this.labelMTimescale.AutoSize = true;
			this.labelMTimescale.Location = new System.Drawing.Point(8, 80);
			this.labelMTimescale.Name = "labelMTimescale";
			this.labelMTimescale.Size = new System.Drawing.Size(92, 13);
			this.labelMTimescale.TabIndex = 61;
			this.labelMTimescale.Text = "Timescale options";
			this.labelMTimescale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMiddle
			// 
			this.labelMiddle.AutoSize = true;
			this.labelMiddle.Location = new System.Drawing.Point(8, 8);
			this.labelMiddle.Name = "labelMiddle";
			this.labelMiddle.Size = new System.Drawing.Size(101, 13);
			this.labelMiddle.TabIndex = 54;
			this.labelMiddle.Text = "Middle tier formating";
			this.labelMiddle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox9
			// 
			this.groupBox9.Location = new System.Drawing.Point(98, 16);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(470, 3);
			this.groupBox9.TabIndex = 55;
			this.groupBox9.TabStop = false;
			// 
			// comboBoxMShow
			// 
			this.comboBoxMShow.BackColor = System.Drawing.Color.White;
			this.comboBoxMShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMShow.Items.AddRange(new object[] {
															   "One tier (Middle)",
															   "Two tiers (Middle, Bottom)",
															   "Three tiers (Top, Middle, Bottom)"});
			this.comboBoxMShow.Location = new System.Drawing.Point(120, 104);
			this.comboBoxMShow.Name = "comboBoxMShow";
			this.comboBoxMShow.Size = new System.Drawing.Size(144, 21);
			this.comboBoxMShow.TabIndex = 6;
			this.comboBoxMShow.SelectedIndexChanged += new System.EventHandler(this.comboBoxShow_SelectedIndexChanged);
			// 
			// groupBox8
			// 
			this.groupBox8.Location = new System.Drawing.Point(98, 88);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(470, 3);
			this.groupBox8.TabIndex = 62;
			this.groupBox8.TabStop = false;
			// 
			// checkBoxMFiscal
			// 
			this.checkBoxMFiscal.AutoSize = true;
			this.checkBoxMFiscal.Location = new System.Drawing.Point(432, 32);
			this.checkBoxMFiscal.Name = "checkBoxMFiscal";
			this.checkBoxMFiscal.Size = new System.Drawing.Size(95, 17);
			this.checkBoxMFiscal.TabIndex = 2;
			this.checkBoxMFiscal.Text = "Use fiscal year";
			this.checkBoxMFiscal.CheckedChanged += new System.EventHandler(this.checkBoxMFiscal_CheckedChanged);
			// 
			// comboBoxMAlign
			// 
			this.comboBoxMAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMAlign.Items.AddRange(new object[] {
																"Left",
																"Center",
																"Right"});
			this.comboBoxMAlign.Location = new System.Drawing.Point(256, 56);
			this.comboBoxMAlign.Name = "comboBoxMAlign";
			this.comboBoxMAlign.Size = new System.Drawing.Size(72, 21);
			this.comboBoxMAlign.TabIndex = 4;
			this.comboBoxMAlign.SelectedIndexChanged += new System.EventHandler(this.comboBoxMAlign_SelectedIndexChanged);
			// 
			// labelMCount
			// 
			this.labelMCount.AutoSize = true;
			this.labelMCount.Location = new System.Drawing.Point(8, 56);
			this.labelMCount.Name = "labelMCount";
			this.labelMCount.Size = new System.Drawing.Size(41, 13);
			this.labelMCount.TabIndex = 56;
			this.labelMCount.Text = "Count :";
			this.labelMCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxMUnits
			// 
			this.comboBoxMUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMUnits.Items.AddRange(new object[] {
																"Years",
																"Half Years",
																"Quarters",
																"Months",
																"Thirds of Months",
																"Weeks",
																"Days",
																"Hours",
																"Minutes"});
			this.comboBoxMUnits.Location = new System.Drawing.Point(64, 32);
			this.comboBoxMUnits.MaxDropDownItems = 9;
			this.comboBoxMUnits.Name = "comboBoxMUnits";
			this.comboBoxMUnits.Size = new System.Drawing.Size(104, 21);
			this.comboBoxMUnits.TabIndex = 0;
			this.comboBoxMUnits.EnabledChanged += new System.EventHandler(this.comboBoxMUnits_EnabledChanged);
			this.comboBoxMUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxMUnits_SelectedIndexChanged);
			// 
			// checkBoxMScale
			// 
			this.checkBoxMScale.Location = new System.Drawing.Point(400, 104);
			this.checkBoxMScale.Name = "checkBoxMScale";
			this.checkBoxMScale.Size = new System.Drawing.Size(176, 21);
			this.checkBoxMScale.TabIndex = 8;
			this.checkBoxMScale.Text = "Scale separator";
			this.checkBoxMScale.CheckedChanged += new System.EventHandler(this.checkBoxScale_CheckedChanged);
			// 
			// labelMSize
			// 
			this.labelMSize.Location = new System.Drawing.Point(272, 104);
			this.labelMSize.Name = "labelMSize";
			this.labelMSize.Size = new System.Drawing.Size(72, 21);
			this.labelMSize.TabIndex = 51;
			this.labelMSize.Text = "Size :";
			this.labelMSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(384, 104);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(16, 21);
			this.label24.TabIndex = 52;
			this.label24.Text = "%";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMUnits
			// 
			this.labelMUnits.AutoSize = true;
			this.labelMUnits.Location = new System.Drawing.Point(8, 32);
			this.labelMUnits.Name = "labelMUnits";
			this.labelMUnits.Size = new System.Drawing.Size(37, 13);
			this.labelMUnits.TabIndex = 44;
			this.labelMUnits.Text = "Units :";
			this.labelMUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelMAlign
			// 
			this.labelMAlign.Location = new System.Drawing.Point(176, 56);
			this.labelMAlign.Name = "labelMAlign";
			this.labelMAlign.Size = new System.Drawing.Size(80, 21);
			this.labelMAlign.TabIndex = 45;
			this.labelMAlign.Text = "Align :";
			this.labelMAlign.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkBoxMTick
			// 
			this.checkBoxMTick.Location = new System.Drawing.Point(344, 56);
			this.checkBoxMTick.Name = "checkBoxMTick";
			this.checkBoxMTick.Size = new System.Drawing.Size(200, 21);
			this.checkBoxMTick.TabIndex = 5;
			this.checkBoxMTick.Text = "Tick lines";
			this.checkBoxMTick.CheckedChanged += new System.EventHandler(this.checkBoxMTick_CheckedChanged);
			// 
			// labelMShow
			// 
			this.labelMShow.AutoSize = true;
			this.labelMShow.Location = new System.Drawing.Point(8, 104);
			this.labelMShow.Name = "labelMShow";
			this.labelMShow.Size = new System.Drawing.Size(37, 13);
			this.labelMShow.TabIndex = 49;
			this.labelMShow.Text = "Show:";
			this.labelMShow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonMOK
			// 
			this.buttonMOK.BackColor = System.Drawing.SystemColors.Control;
			this.buttonMOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonMOK.Location = new System.Drawing.Point(376, 256);
			this.buttonMOK.Name = "buttonMOK";
			this.buttonMOK.Size = new System.Drawing.Size(75, 20);
			this.buttonMOK.TabIndex = 9;
			this.buttonMOK.Text = "OK";
			this.buttonMOK.UseVisualStyleBackColor = false;
			this.buttonMOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonMCancel
			// 
			this.buttonMCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonMCancel.Location = new System.Drawing.Point(460, 256);
			this.buttonMCancel.Name = "buttonMCancel";
			this.buttonMCancel.Size = new System.Drawing.Size(75, 20);
			this.buttonMCancel.TabIndex = 10;
			this.buttonMCancel.Text = "Cancel";
			// 
			// panelMPreview
			// 
			this.panelMPreview.BackColor = System.Drawing.Color.White;
			this.panelMPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelMPreview.Controls.Add(this.panelMPreviewBack);
			this.panelMPreview.Controls.Add(this.panelMPreviewHead);
			this.panelMPreview.Location = new System.Drawing.Point(24, 152);
			this.panelMPreview.Name = "panelMPreview";
			this.panelMPreview.Size = new System.Drawing.Size(544, 96);
			this.panelMPreview.TabIndex = 24;
			// 
			// panelMPreviewBack
			// 
			this.panelMPreviewBack.Location = new System.Drawing.Point(0, 51);
			this.panelMPreviewBack.Name = "panelMPreviewBack";
			this.panelMPreviewBack.Size = new System.Drawing.Size(544, 41);
			this.panelMPreviewBack.TabIndex = 3;
			// 
			// panelMPreviewHead
			// 
			this.panelMPreviewHead.Location = new System.Drawing.Point(0, 0);
			this.panelMPreviewHead.Name = "panelMPreviewHead";
			this.panelMPreviewHead.Size = new System.Drawing.Size(544, 51);
			this.panelMPreviewHead.TabIndex = 2;
			// 
			// groupBox4
			// 
			this.groupBox4.Location = new System.Drawing.Point(98, 136);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(470, 3);
			this.groupBox4.TabIndex = 23;
			this.groupBox4.TabStop = false;
			// 
			// numericUpDownMSize
			// 
			this.numericUpDownMSize.Increment = new System.Decimal(new int[] {
																				  5,
																				  0,
																				  0,
																				  0});
			this.numericUpDownMSize.Location = new System.Drawing.Point(344, 104);
			this.numericUpDownMSize.Maximum = new System.Decimal(new int[] {
																			   1000,
																			   0,
																			   0,
																			   0});
			this.numericUpDownMSize.Minimum = new System.Decimal(new int[] {
																			   25,
																			   0,
																			   0,
																			   0});
			this.numericUpDownMSize.Name = "numericUpDownMSize";
			this.numericUpDownMSize.Size = new System.Drawing.Size(42, 20);
			this.numericUpDownMSize.TabIndex = 7;
			this.numericUpDownMSize.Value = new System.Decimal(new int[] {
																			 100,
																			 0,
																			 0,
																			 0});
			this.numericUpDownMSize.ValueChanged += new System.EventHandler(this.numericUpDownSize_ValueChanged);
			// 
			// numericUpDownMCount
			// 
			this.numericUpDownMCount.Location = new System.Drawing.Point(120, 56);
			this.numericUpDownMCount.Maximum = new System.Decimal(new int[] {
																				50,
																				0,
																				0,
																				0});
			this.numericUpDownMCount.Minimum = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			this.numericUpDownMCount.Name = "numericUpDownMCount";
			this.numericUpDownMCount.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownMCount.TabIndex = 3;
			this.numericUpDownMCount.Value = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.numericUpDownMCount.ValueChanged += new System.EventHandler(this.numericUpDownMCount_ValueChanged);
			// 
			// tabPageBottomTier
			// 
			this.tabPageBottomTier.Controls.Add(this.comboBoxBLabels);
			this.tabPageBottomTier.Controls.Add(this.labelBTimescale);
			this.tabPageBottomTier.Controls.Add(this.labelBPreview);
			this.tabPageBottomTier.Controls.Add(this.labelBLabel);
			this.tabPageBottomTier.Controls.Add(this.labelBottom);
			this.tabPageBottomTier.Controls.Add(this.comboBoxBShow);
			this.tabPageBottomTier.Controls.Add(this.groupBox6);
			this.tabPageBottomTier.Controls.Add(this.checkBoxBFiscal);
			this.tabPageBottomTier.Controls.Add(this.comboBoxBAlign);
			this.tabPageBottomTier.Controls.Add(this.labelBCount);
			this.tabPageBottomTier.Controls.Add(this.comboBoxBUnits);
			this.tabPageBottomTier.Controls.Add(this.groupBox7);
			this.tabPageBottomTier.Controls.Add(this.checkBoxBScale);
			this.tabPageBottomTier.Controls.Add(this.labelBSize);
			this.tabPageBottomTier.Controls.Add(this.label6);
			this.tabPageBottomTier.Controls.Add(this.buttonBOK);
			this.tabPageBottomTier.Controls.Add(this.buttonBCancel);
			this.tabPageBottomTier.Controls.Add(this.panelBPreview);
			this.tabPageBottomTier.Controls.Add(this.groupBox3);
			this.tabPageBottomTier.Controls.Add(this.labelBUnits);
			this.tabPageBottomTier.Controls.Add(this.labelBAlign);
			this.tabPageBottomTier.Controls.Add(this.checkBoxBTick);
			this.tabPageBottomTier.Controls.Add(this.labelBShow);
			this.tabPageBottomTier.Controls.Add(this.numericUpDownBSize);
			this.tabPageBottomTier.Controls.Add(this.numericUpDownBCount);
			this.tabPageBottomTier.Location = new System.Drawing.Point(4, 22);
			this.tabPageBottomTier.Name = "tabPageBottomTier";
			this.tabPageBottomTier.Size = new System.Drawing.Size(588, 298);
			this.tabPageBottomTier.TabIndex = 2;
			this.tabPageBottomTier.Text = "Bottom Tier";
			// 
			// comboBoxBLabels
			// 
			this.comboBoxBLabels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBLabels.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboBoxBLabels.Location = new System.Drawing.Point(256, 32);
			this.comboBoxBLabels.Name = "comboBoxBLabels";
			this.comboBoxBLabels.Size = new System.Drawing.Size(168, 21);
			this.comboBoxBLabels.TabIndex = 64;
			this.comboBoxBLabels.SelectedIndexChanged += new System.EventHandler(this.comboBoxBLabels_SelectedIndexChanged);
			// 
			// labelBTimescale
			// 
			this.labelBTimescale.AutoSize = true;
			this.labelBTimescale.Location = new System.Drawing.Point(8, 80);
			this.labelBTimescale.Name = "labelBTimescale";
			this.labelBTimescale.Size = new System.Drawing.Size(92, 13);
			this.labelBTimescale.TabIndex = 40;
			this.labelBTimescale.Text = "Timescale options";
			this.labelBTimescale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelBPreview
			// 
			this.labelBPreview.AutoSize = true;
			this.labelBPreview.Location = new System.Drawing.Point(8, 128);
			this.labelBPreview.Name = "labelBPreview";
			this.labelBPreview.Size = new System.Drawing.Size(45, 13);
			this.labelBPreview.TabIndex = 22;
			this.labelBPreview.Text = "Preview";
			this.labelBPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelBLabel
			// 
			this.labelBLabel.Location = new System.Drawing.Point(176, 32);
			this.labelBLabel.Name = "labelBLabel";
			this.labelBLabel.Size = new System.Drawing.Size(80, 20);
			this.labelBLabel.TabIndex = 37;
			this.labelBLabel.Text = "Label:";
			this.labelBLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelBottom
			// 
			this.labelBottom.AutoSize = true;
			this.labelBottom.Location = new System.Drawing.Point(8, 8);
			this.labelBottom.Name = "labelBottom";
			this.labelBottom.Size = new System.Drawing.Size(103, 13);
			this.labelBottom.TabIndex = 33;
			this.labelBottom.Text = "Bottom tier formating";
			this.labelBottom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxBShow
			// 
			this.comboBoxBShow.BackColor = System.Drawing.Color.White;
			this.comboBoxBShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBShow.Items.AddRange(new object[] {
															   "One tier (Middle)",
															   "Two tiers (Middle, Bottom)",
															   "Three tiers (Top, Middle, Bottom)"});
			this.comboBoxBShow.Location = new System.Drawing.Point(120, 104);
			this.comboBoxBShow.Name = "comboBoxBShow";
			this.comboBoxBShow.Size = new System.Drawing.Size(144, 21);
			this.comboBoxBShow.TabIndex = 6;
			this.comboBoxBShow.SelectedIndexChanged += new System.EventHandler(this.comboBoxShow_SelectedIndexChanged);
			// 
			// groupBox6
			// 
			this.groupBox6.Location = new System.Drawing.Point(98, 88);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(470, 3);
			this.groupBox6.TabIndex = 41;
			this.groupBox6.TabStop = false;
			// 
			// checkBoxBFiscal
			// 
			this.checkBoxBFiscal.AutoSize = true;
			this.checkBoxBFiscal.Location = new System.Drawing.Point(432, 32);
			this.checkBoxBFiscal.Name = "checkBoxBFiscal";
			this.checkBoxBFiscal.Size = new System.Drawing.Size(95, 17);
			this.checkBoxBFiscal.TabIndex = 2;
			this.checkBoxBFiscal.Text = "Use fiscal year";
			this.checkBoxBFiscal.CheckedChanged += new System.EventHandler(this.checkBoxBFiscal_CheckedChanged);
			// 
			// labelBCount
			// 
			this.labelBCount.AutoSize = true;
			this.labelBCount.Location = new System.Drawing.Point(8, 56);
			this.labelBCount.Name = "labelBCount";
			this.labelBCount.Size = new System.Drawing.Size(41, 13);
			this.labelBCount.TabIndex = 35;
			this.labelBCount.Text = "Count :";
			this.labelBCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox7
			// 
			this.groupBox7.Location = new System.Drawing.Point(98, 16);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(470, 3);
			this.groupBox7.TabIndex = 34;
			this.groupBox7.TabStop = false;
			// 
			// checkBoxBScale
			// 
			this.checkBoxBScale.Location = new System.Drawing.Point(400, 104);
			this.checkBoxBScale.Name = "checkBoxBScale";
			this.checkBoxBScale.Size = new System.Drawing.Size(176, 21);
			this.checkBoxBScale.TabIndex = 8;
			this.checkBoxBScale.Text = "Scale separator";
			this.checkBoxBScale.CheckedChanged += new System.EventHandler(this.checkBoxScale_CheckedChanged);
			// 
			// labelBSize
			// 
			this.labelBSize.Location = new System.Drawing.Point(272, 104);
			this.labelBSize.Name = "labelBSize";
			this.labelBSize.Size = new System.Drawing.Size(72, 21);
			this.labelBSize.TabIndex = 28;
			this.labelBSize.Text = "Size :";
			this.labelBSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(384, 104);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(16, 21);
			this.label6.TabIndex = 6;
			this.label6.Text = "%";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonBOK
			// 
			this.buttonBOK.BackColor = System.Drawing.SystemColors.Control;
			this.buttonBOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonBOK.Location = new System.Drawing.Point(376, 256);
			this.buttonBOK.Name = "buttonBOK";
			this.buttonBOK.Size = new System.Drawing.Size(75, 20);
			this.buttonBOK.TabIndex = 9;
			this.buttonBOK.Text = "OK";
			this.buttonBOK.UseVisualStyleBackColor = false;
			this.buttonBOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonBCancel
			// 
			this.buttonBCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonBCancel.Location = new System.Drawing.Point(460, 256);
			this.buttonBCancel.Name = "buttonBCancel";
			this.buttonBCancel.Size = new System.Drawing.Size(75, 20);
			this.buttonBCancel.TabIndex = 10;
			this.buttonBCancel.Text = "Cancel";
			// 
			// panelBPreview
			// 
			this.panelBPreview.BackColor = System.Drawing.Color.White;
			this.panelBPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelBPreview.Controls.Add(this.panelBPreviewBack);
			this.panelBPreview.Controls.Add(this.panelBPreviewHead);
			this.panelBPreview.Location = new System.Drawing.Point(24, 152);
			this.panelBPreview.Name = "panelBPreview";
			this.panelBPreview.Size = new System.Drawing.Size(544, 96);
			this.panelBPreview.TabIndex = 24;
			// 
			// panelBPreviewBack
			// 
			this.panelBPreviewBack.Location = new System.Drawing.Point(0, 51);
			this.panelBPreviewBack.Name = "panelBPreviewBack";
			this.panelBPreviewBack.Size = new System.Drawing.Size(541, 41);
			this.panelBPreviewBack.TabIndex = 3;
			// 
			// panelBPreviewHead
			// 
			this.panelBPreviewHead.Location = new System.Drawing.Point(0, 0);
			this.panelBPreviewHead.Name = "panelBPreviewHead";
			this.panelBPreviewHead.Size = new System.Drawing.Size(544, 51);
			this.panelBPreviewHead.TabIndex = 2;
			// 
			// groupBox3
			// 
			this.groupBox3.Location = new System.Drawing.Point(98, 136);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(470, 3);
			this.groupBox3.TabIndex = 23;
			this.groupBox3.TabStop = false;
			// 
			// labelBShow
			// 
			this.labelBShow.AutoSize = true;
			this.labelBShow.Location = new System.Drawing.Point(8, 104);
			this.labelBShow.Name = "labelBShow";
			this.labelBShow.Size = new System.Drawing.Size(37, 13);
			this.labelBShow.TabIndex = 7;
			this.labelBShow.Text = "Show:";
			this.labelBShow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDownBSize
			// 
			this.numericUpDownBSize.Increment = new System.Decimal(new int[] {
																				 5,
																				 0,
																				 0,
																				 0});
			this.numericUpDownBSize.Location = new System.Drawing.Point(344, 104);
			this.numericUpDownBSize.Maximum = new System.Decimal(new int[] {
																			   1000,
																			   0,
																			   0,
																			   0});
			this.numericUpDownBSize.Minimum = new System.Decimal(new int[] {
																			   25,
																			   0,
																			   0,
																			   0});
			this.numericUpDownBSize.Name = "numericUpDownBSize";
			this.numericUpDownBSize.Size = new System.Drawing.Size(42, 20);
			this.numericUpDownBSize.TabIndex = 7;
			this.numericUpDownBSize.Value = new System.Decimal(new int[] {
																			 100,
																			 0,
																			 0,
																			 0});
			this.numericUpDownBSize.ValueChanged += new System.EventHandler(this.numericUpDownSize_ValueChanged);
			// 
			// numericUpDownBCount
			// 
			this.numericUpDownBCount.Location = new System.Drawing.Point(120, 56);
			this.numericUpDownBCount.Maximum = new System.Decimal(new int[] {
																				50,
																				0,
																				0,
																				0});
			this.numericUpDownBCount.Minimum = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			this.numericUpDownBCount.Name = "numericUpDownBCount";
			this.numericUpDownBCount.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownBCount.TabIndex = 3;
			this.numericUpDownBCount.Value = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.numericUpDownBCount.ValueChanged += new System.EventHandler(this.numericUpDownBCount_ValueChanged);
			// 
			// tabPageNonWorking
			// 
			this.tabPageNonWorking.Controls.Add(this.labelNPreview);
			this.tabPageNonWorking.Controls.Add(this.labelDraw);
			this.tabPageNonWorking.Controls.Add(this.labelOptions);
			this.tabPageNonWorking.Controls.Add(this.groupBox1);
			this.tabPageNonWorking.Controls.Add(this.buttonNOK);
			this.tabPageNonWorking.Controls.Add(this.buttonNCancel);
			this.tabPageNonWorking.Controls.Add(this.panelNPreview);
			this.tabPageNonWorking.Controls.Add(this.groupBox2);
			this.tabPageNonWorking.Controls.Add(this.comboBoxNCalendar);
			this.tabPageNonWorking.Controls.Add(this.labelNCalendar);
			this.tabPageNonWorking.Controls.Add(this.comboBoxNPattern);
			this.tabPageNonWorking.Controls.Add(this.labelNPattern);
			this.tabPageNonWorking.Controls.Add(this.comboBoxNColor);
			this.tabPageNonWorking.Controls.Add(this.radioButtonNBehind);
			this.tabPageNonWorking.Controls.Add(this.radioButtonNInFront);
			this.tabPageNonWorking.Controls.Add(this.radioButtonNNotDraw);
			this.tabPageNonWorking.Controls.Add(this.labelNColor);
			this.tabPageNonWorking.Location = new System.Drawing.Point(4, 22);
			this.tabPageNonWorking.Name = "tabPageNonWorking";
			this.tabPageNonWorking.Size = new System.Drawing.Size(588, 298);
			this.tabPageNonWorking.TabIndex = 3;
			this.tabPageNonWorking.Text = "Non-working time";
			// 
			// labelNPreview
			// 
			this.labelNPreview.AutoSize = true;
			this.labelNPreview.Location = new System.Drawing.Point(8, 128);
			this.labelNPreview.Name = "labelNPreview";
			this.labelNPreview.Size = new System.Drawing.Size(45, 13);
			this.labelNPreview.TabIndex = 17;
			this.labelNPreview.Text = "Preview";
			this.labelNPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelDraw
			// 
			this.labelDraw.Location = new System.Drawing.Point(16, 32);
			this.labelDraw.Name = "labelDraw";
			this.labelDraw.Size = new System.Drawing.Size(72, 20);
			this.labelDraw.TabIndex = 12;
			this.labelDraw.Text = "Draw:";
			// 
			// labelOptions
			// 
			this.labelOptions.AutoSize = true;
			this.labelOptions.Location = new System.Drawing.Point(8, 8);
			this.labelOptions.Name = "labelOptions";
			this.labelOptions.Size = new System.Drawing.Size(90, 13);
			this.labelOptions.TabIndex = 6;
			this.labelOptions.Text = "Formating options";
			this.labelOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(98, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(470, 3);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			// 
			// buttonNOK
			// 
			this.buttonNOK.BackColor = System.Drawing.SystemColors.Control;
			this.buttonNOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonNOK.Location = new System.Drawing.Point(376, 256);
			this.buttonNOK.Name = "buttonNOK";
			this.buttonNOK.Size = new System.Drawing.Size(75, 20);
			this.buttonNOK.TabIndex = 6;
			this.buttonNOK.Text = "OK";
			this.buttonNOK.UseVisualStyleBackColor = false;
			this.buttonNOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonNCancel
			// 
			this.buttonNCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonNCancel.Location = new System.Drawing.Point(460, 256);
			this.buttonNCancel.Name = "buttonNCancel";
			this.buttonNCancel.Size = new System.Drawing.Size(75, 20);
			this.buttonNCancel.TabIndex = 7;
			this.buttonNCancel.Text = "Cancel";
			// 
			// panelNPreview
			// 
			this.panelNPreview.BackColor = System.Drawing.Color.White;
			this.panelNPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelNPreview.Controls.Add(this.panelNPreviewBack);
			this.panelNPreview.Controls.Add(this.panelNPreviewHead);
			this.panelNPreview.Location = new System.Drawing.Point(24, 152);
			this.panelNPreview.Name = "panelNPreview";
			this.panelNPreview.Size = new System.Drawing.Size(544, 96);
			this.panelNPreview.TabIndex = 19;
			// 
			// panelNPreviewBack
			// 
			this.panelNPreviewBack.Location = new System.Drawing.Point(0, 51);
			this.panelNPreviewBack.Name = "panelNPreviewBack";
			this.panelNPreviewBack.Size = new System.Drawing.Size(552, 41);
			this.panelNPreviewBack.TabIndex = 3;
			// 
			// panelNPreviewHead
			// 
			this.panelNPreviewHead.Location = new System.Drawing.Point(0, 0);
			this.panelNPreviewHead.Name = "panelNPreviewHead";
			this.panelNPreviewHead.Size = new System.Drawing.Size(552, 51);
			this.panelNPreviewHead.TabIndex = 2;
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(98, 136);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(470, 3);
			this.groupBox2.TabIndex = 18;
			this.groupBox2.TabStop = false;
			// 
			// comboBoxNCalendar
			// 
			this.comboBoxNCalendar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNCalendar.ItemHeight = 13;
			this.comboBoxNCalendar.Location = new System.Drawing.Point(360, 80);
			this.comboBoxNCalendar.MaxDropDownItems = 11;
			this.comboBoxNCalendar.Name = "comboBoxNCalendar";
			this.comboBoxNCalendar.Size = new System.Drawing.Size(200, 21);
			this.comboBoxNCalendar.TabIndex = 5;
			this.comboBoxNCalendar.SelectedIndexChanged += new System.EventHandler(this.comboBoxNCalendar_SelectedIndexChanged);
			// 
			// labelNCalendar
			// 
			this.labelNCalendar.Location = new System.Drawing.Point(266, 80);
			this.labelNCalendar.Name = "labelNCalendar";
			this.labelNCalendar.Size = new System.Drawing.Size(88, 21);
			this.labelNCalendar.TabIndex = 15;
			this.labelNCalendar.Text = "Calendar:";
			this.labelNCalendar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxNPattern
			// 
			this.comboBoxNPattern.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxNPattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNPattern.DropDownWidth = 200;
			this.comboBoxNPattern.ItemHeight = 16;
			this.comboBoxNPattern.Items.AddRange(new object[] {
																  "0",
																  "1",
																  "2",
																  "3",
																  "4",
																  "5",
																  "6",
																  "7",
																  "8",
																  "9",
																  "10"});
			this.comboBoxNPattern.Location = new System.Drawing.Point(360, 56);
			this.comboBoxNPattern.MaxDropDownItems = 11;
			this.comboBoxNPattern.Name = "comboBoxNPattern";
			this.comboBoxNPattern.Size = new System.Drawing.Size(200, 22);
			this.comboBoxNPattern.TabIndex = 4;
			this.comboBoxNPattern.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxNPattern_DrawItem);
			this.comboBoxNPattern.SelectedIndexChanged += new System.EventHandler(this.comboBoxNPattern_SelectedIndexChanged);
			// 
			// labelNPattern
			// 
			this.labelNPattern.Location = new System.Drawing.Point(266, 56);
			this.labelNPattern.Name = "labelNPattern";
			this.labelNPattern.Size = new System.Drawing.Size(88, 21);
			this.labelNPattern.TabIndex = 13;
			this.labelNPattern.Text = "Pattern :";
			this.labelNPattern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TimescaleDialog
			// 
			this.AcceptButton = this.buttonMOK;
			this.CancelButton = this.buttonMCancel;
			this.ClientSize = new System.Drawing.Size(610, 331);
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TimescaleDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Timescale";
			this.tabControl.ResumeLayout(false);
			this.tabPageTopTier.ResumeLayout(false);
			this.tabPageTopTier.PerformLayout();
			this.panelTPreview.ResumeLayout(false);
			this.tabPageMiddleTier.ResumeLayout(false);
			this.tabPageMiddleTier.PerformLayout();
			this.panelMPreview.ResumeLayout(false);
			this.tabPageBottomTier.ResumeLayout(false);
			this.tabPageBottomTier.PerformLayout();
			this.panelBPreview.ResumeLayout(false);
			this.tabPageNonWorking.ResumeLayout(false);
			this.tabPageNonWorking.PerformLayout();
			this.panelNPreview.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBCount)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region "Constants, Data Structures, and Enumerations"
		#endregion

		/// <summary>
		/// Replaces the designer's English text with dictionary strings. It does this when ByPass
		/// is true or Global.Language is not "En", and then only if Global.app is set. The literal
		/// "None" entries that the EnabledChanged handlers add and remove are not part of this and
		/// stay untranslated.
		/// </summary>
		public void SetLanguage(bool ByPass)
		{
			if (ByPass || (!ByPass && Global.Language != "En"))
			{
				if (Global.app != null)
				{
					this.Text=Global.lang.HPVDictionary["kFRMTimescale"].ToString( );
					this.labelTop.Text=Global.lang.HPVDictionary["kFRMTimescale_TopTierForm"].ToString();
					this.labelMiddle.Text=Global.lang.HPVDictionary["kFRMTimescale_MiddleTierForm"].ToString();
					this.labelBottom.Text=Global.lang.HPVDictionary["kFRMTimescale_BottomTierForm"].ToString();
					this.labelOptions.Text=Global.lang.HPVDictionary["kFRMTimescale_OptionsForm"].ToString();
					this.labelTTimescale.Text=Global.lang.HPVDictionary["kFRMTimescale_OptionsForm"].ToString();
					this.labelMTimescale.Text=Global.lang.HPVDictionary["kFRMTimescale_OptionsForm"].ToString();
					this.labelBTimescale.Text=Global.lang.HPVDictionary["kFRMTimescale_OptionsForm"].ToString();
					this.labelTUnits.Text=Global.lang.HPVDictionary["kFRMTimescale_Units"].ToString();
					this.labelTCount.Text=Global.lang.HPVDictionary["kFRMTimescale_Count"].ToString();
					this.labelTLabel.Text=Global.lang.HPVDictionary["kFRMTimescale_Label"].ToString();
					this.labelTAlign.Text=Global.lang.HPVDictionary["kFRMTimescale_Align"].ToString();
					this.checkBoxTTick.Text=Global.lang.HPVDictionary["kFRMTimescale_TickLines"].ToString();
					this.checkBoxTFiscal.Text=Global.lang.HPVDictionary["kFRMTimescale_FiscalYear"].ToString();
					this.comboBoxTAlign.Items[0]=Global.lang.HPVDictionary["kFRMInsertColumn_Align_Left"].ToString();
					this.comboBoxTAlign.Items[1]=Global.lang.HPVDictionary["kFRMInsertColumn_Align_Center"].ToString();
					this.comboBoxTAlign.Items[2]=Global.lang.HPVDictionary["kFRMInsertColumn_Align_Right"].ToString();
					this.comboBoxTUnits.Items[0]=Global.lang.HPVDictionary["kFRMTimescale_Years"].ToString();
					this.comboBoxTUnits.Items[1]=Global.lang.HPVDictionary["kFRMTimescale_Half_Years"].ToString();
					this.comboBoxTUnits.Items[2]=Global.lang.HPVDictionary["kFRMTimescale_Quarters"].ToString();
					this.comboBoxTUnits.Items[3]=Global.lang.HPVDictionary["kFRMTimescale_Months"].ToString();
					this.comboBoxTUnits.Items[4]=Global.lang.HPVDictionary["kFRMTimescale_Thirds_of_Months"].ToString();
					this.comboBoxTUnits.Items[5]=Global.lang.HPVDictionary["kFRMTimescale_Weeks"].ToString();
					this.comboBoxTUnits.Items[6]=Global.lang.HPVDictionary["kFRMTimescale_Days"].ToString();
					this.comboBoxTUnits.Items[7]=Global.lang.HPVDictionary["kFRMTimescale_Hours"].ToString();
					this.comboBoxTUnits.Items[8]=Global.lang.HPVDictionary["kFRMTimescale_Minutes"].ToString();
					this.labelTSize.Text=Global.lang.HPVDictionary["kFRMTimescale_Size"].ToString();
					this.checkBoxTScale.Text=Global.lang.HPVDictionary["kFRMTimescale_ScaleSep"].ToString();
					this.labelTShow.Text=Global.lang.HPVDictionary["kFRMTimescale_Show"].ToString();
					this.buttonTOK.Text=Global.lang.HPVDictionary["kOK"].ToString();
					this.buttonTCancel.Text=Global.lang.HPVDictionary["kCancel"].ToString();
					this.buttonNCancel.Text=Global.lang.HPVDictionary["kCancel"].ToString();
					this.labelMUnits.Text=Global.lang.HPVDictionary["kFRMTimescale_Units"].ToString();
					this.labelMCount.Text=Global.lang.HPVDictionary["kFRMTimescale_Count"].ToString();
					this.labelMLabel.Text=Global.lang.HPVDictionary["kFRMTimescale_Label"].ToString();
					this.labelMAlign.Text=Global.lang.HPVDictionary["kFRMTimescale_Align"].ToString();
					this.checkBoxMTick.Text=Global.lang.HPVDictionary["kFRMTimescale_TickLines"].ToString();
					this.checkBoxMFiscal.Text=Global.lang.HPVDictionary["kFRMTimescale_FiscalYear"].ToString();
					this.comboBoxMAlign.Items[0]=Global.lang.HPVDictionary["kFRMInsertColumn_Align_Left"].ToString();
					this.comboBoxMAlign.Items[1]=Global.lang.HPVDictionary["kFRMInsertColumn_Align_Center"].ToString();
					this.comboBoxMAlign.Items[2]=Global.lang.HPVDictionary["kFRMInsertColumn_Align_Right"].ToString();
					this.comboBoxMUnits.Items[0]=Global.lang.HPVDictionary["kFRMTimescale_Years"].ToString();
					this.comboBoxMUnits.Items[1]=Global.lang.HPVDictionary["kFRMTimescale_Half_Years"].ToString();
					this.comboBoxMUnits.Items[2]=Global.lang.HPVDictionary["kFRMTimescale_Quarters"].ToString();
					this.comboBoxMUnits.Items[3]=Global.lang.HPVDictionary["kFRMTimescale_Months"].ToString();
					this.comboBoxMUnits.Items[4]=Global.lang.HPVDictionary["kFRMTimescale_Thirds_of_Months"].ToString();
					this.comboBoxMUnits.Items[5]=Global.lang.HPVDictionary["kFRMTimescale_Weeks"].ToString();
					this.comboBoxMUnits.Items[6]=Global.lang.HPVDictionary["kFRMTimescale_Days"].ToString();
					this.comboBoxMUnits.Items[7]=Global.lang.HPVDictionary["kFRMTimescale_Hours"].ToString();
					this.comboBoxMUnits.Items[8]=Global.lang.HPVDictionary["kFRMTimescale_Minutes"].ToString();
					this.labelMSize.Text=Global.lang.HPVDictionary["kFRMTimescale_Size"].ToString();
					this.checkBoxMScale.Text=Global.lang.HPVDictionary["kFRMTimescale_ScaleSep"].ToString();
					this.labelMShow.Text=Global.lang.HPVDictionary["kFRMTimescale_Show"].ToString();
					
					this.buttonMOK.Text=Global.lang.HPVDictionary["kOK"].ToString();
					this.buttonMCancel.Text=Global.lang.HPVDictionary["kCancel"].ToString();

					this.labelBUnits.Text=Global.lang.HPVDictionary["kFRMTimescale_Units"].ToString();
					this.labelBCount.Text=Global.lang.HPVDictionary["kFRMTimescale_Count"].ToString();
					this.labelBLabel.Text=Global.lang.HPVDictionary["kFRMTimescale_Label"].ToString();
					this.labelBAlign.Text=Global.lang.HPVDictionary["kFRMTimescale_Align"].ToString();
					this.checkBoxBTick.Text=Global.lang.HPVDictionary["kFRMTimescale_TickLines"].ToString();
					this.checkBoxBFiscal.Text=Global.lang.HPVDictionary["kFRMTimescale_FiscalYear"].ToString();
					this.comboBoxBAlign.Items[0]=Global.lang.HPVDictionary["kFRMInsertColumn_Align_Left"].ToString();
					this.comboBoxBAlign.Items[1]=Global.lang.HPVDictionary["kFRMInsertColumn_Align_Center"].ToString();
					this.comboBoxBAlign.Items[2]=Global.lang.HPVDictionary["kFRMInsertColumn_Align_Right"].ToString();
					this.comboBoxBUnits.Items[0]=Global.lang.HPVDictionary["kFRMTimescale_Years"].ToString();
					this.comboBoxBUnits.Items[1]=Global.lang.HPVDictionary["kFRMTimescale_Half_Years"].ToString();
					this.comboBoxBUnits.Items[2]=Global.lang.HPVDictionary["kFRMTimescale_Quarters"].ToString();
					this.comboBoxBUnits.Items[3]=Global.lang.HPVDictionary["kFRMTimescale_Months"].ToString();
					this.comboBoxBUnits.Items[4]=Global.lang.HPVDictionary["kFRMTimescale_Thirds_of_Months"].ToString();
					this.comboBoxBUnits.Items[5]=Global.lang.HPVDictionary["kFRMTimescale_Weeks"].ToString();
					this.comboBoxBUnits.Items[6]=Global.lang.HPVDictionary["kFRMTimescale_Days"].ToString();
					this.comboBoxBUnits.Items[7]=Global.lang.HPVDictionary["kFRMTimescale_Hours"].ToString();
					this.comboBoxBUnits.Items[8]=Global.lang.HPVDictionary["kFRMTimescale_Minutes"].ToString();
					this.labelBSize.Text=Global.lang.HPVDictionary["kFRMTimescale_Size"].ToString();
					this.checkBoxBScale.Text=Global.lang.HPVDictionary["kFRMTimescale_ScaleSep"].ToString();
					this.labelBShow.Text=Global.lang.HPVDictionary["kFRMTimescale_Show"].ToString();
					
					this.buttonBOK.Text=Global.lang.HPVDictionary["kOK"].ToString();
					this.buttonBCancel.Text=Global.lang.HPVDictionary["kCancel"].ToString();

					this.labelDraw.Text=Global.lang.HPVDictionary["kFRMTimescale_Draw"].ToString();
					this.radioButtonNBehind.Text=Global.lang.HPVDictionary["kFRMTimescale_Nonwork_Behind"].ToString();
					this.radioButtonNInFront.Text=Global.lang.HPVDictionary["kFRMTimescale_Nonwork_InFront"].ToString();
					this.radioButtonNNotDraw.Text=Global.lang.HPVDictionary["kFRMTimescale_Nonwork_DoNot"].ToString();

					this.tabPageTopTier.Text=Global.lang.HPVDictionary["kFRMTimescale_Top_Tier"].ToString();
					this.tabPageMiddleTier.Text=Global.lang.HPVDictionary["kFRMTimescale_Middle_Tier"].ToString();
					this.tabPageBottomTier.Text=Global.lang.HPVDictionary["kFRMTimescale_Bottom_Tier"].ToString();
					this.tabPageNonWorking.Text=Global.lang.HPVDictionary["kFRMTimescale_Nonwork"].ToString();

					this.labelNColor.Text=Global.lang.HPVDictionary["kFRMTimescale_Nonwork_Color"].ToString();
					this.labelNPattern.Text=Global.lang.HPVDictionary["kFRMTimescale_Nonwork_Pattern"].ToString();
					this.labelNCalendar.Text=Global.lang.HPVDictionary["kFRMTimescale_Nonwork_Calendar"].ToString();

					this.labelTPreview.Text=Global.lang.HPVDictionary["kFRMTimescale_Preview"].ToString();
					this.labelMPreview.Text=Global.lang.HPVDictionary["kFRMTimescale_Preview"].ToString();
					this.labelBPreview.Text=Global.lang.HPVDictionary["kFRMTimescale_Preview"].ToString();
					this.labelNPreview.Text=Global.lang.HPVDictionary["kFRMTimescale_Preview"].ToString();

					this.comboBoxTShow.Items[0]=Global.lang.HPVDictionary["kFRMTimescale_One_Tier"].ToString();
					this.comboBoxTShow.Items[1]=Global.lang.HPVDictionary["kFRMTimescale_Two_Tiers"].ToString();
					this.comboBoxTShow.Items[2]=Global.lang.HPVDictionary["kFRMTimescale_Three_Tiers"].ToString();
					this.comboBoxMShow.Items[0]=Global.lang.HPVDictionary["kFRMTimescale_One_Tier"].ToString();
					this.comboBoxMShow.Items[1]=Global.lang.HPVDictionary["kFRMTimescale_Two_Tiers"].ToString();
					this.comboBoxMShow.Items[2]=Global.lang.HPVDictionary["kFRMTimescale_Three_Tiers"].ToString();
					this.comboBoxBShow.Items[0]=Global.lang.HPVDictionary["kFRMTimescale_One_Tier"].ToString();
					this.comboBoxBShow.Items[1]=Global.lang.HPVDictionary["kFRMTimescale_Two_Tiers"].ToString();
					this.comboBoxBShow.Items[2]=Global.lang.HPVDictionary["kFRMTimescale_Three_Tiers"].ToString();
					
					// The rejection message is swapped too, so ShowError follows the interface
					// language.
					this.ErrMsg=Global.lang.HPVDictionary["kFRMTimescale_ErrMsg"].ToString();
				}
			}
		}


		#region "Event Routines"

		/// <summary>
		/// Fires when the size changes for one of the tiers, updates the display of sizes for all tiers since typically they stay
		///  the same
		/// </summary>
		private void numericUpDownSize_ValueChanged(object sender, System.EventArgs e)
		{
            // Keeps the three size boxes equal. Each box whose value changes raises this handler
            // again with the same value, which repeats the same writes; a box already holding the
            // value raises nothing. Example: typing 150 in the middle box sets the top and bottom
            // boxes and the clone's Size to 150.
            numericUpDownTSize.Value = numericUpDownMSize.Value = numericUpDownBSize.Value = ((NumericUpDown)sender).Value;
			mTimescaleClone.Size = (int) ((NumericUpDown)sender).Value;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
            if ( activeBPanel != null )
                activeBPanel.Invalidate();
		}

		/// <summary>
		/// Updates display when scale separator line is toggled, updates all tiers since generally that value 
		///  is consistent across all tiers
		/// </summary>
		private void checkBoxScale_CheckedChanged(object sender, System.EventArgs e)
		{
			// Same mirroring as the size boxes, for the scale separator: all three check boxes
			// follow the one clicked, and only the header preview is repainted.
			checkBoxTScale.Checked = checkBoxMScale.Checked = checkBoxBScale.Checked = ((CheckBox)sender).Checked;
			mTimescaleClone.ScaleSeparator = ((CheckBox)sender).Checked;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
		}

		#region "Public Shape events"
		/// <summary>
		/// Owner-draws one color entry as a swatch square in the ColorItems color with the color
		/// name beside it. e.Index picks the ColorItems entry, so the combo items must stay in
		/// ColorItems order.
		/// </summary>
		private void comboBoxNColor_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			ComboBox cb = (ComboBox) sender;
			if (sender == null) return;
			SolidBrush brush = new SolidBrush(ColorItems[e.Index].Color);
			Graphics g = e.Graphics;
			Cursor.Hide();
			for (int i = 0; i < cb.Items.Count; i++)
			{
				Rectangle r = e.Bounds;
				// Moves the entry rectangle up by (e.Index - i) rows so it lands on row i.
				// Example: drawing index 3 with 16-pixel rows, i = 1 gives an offset of -32, which
				// is row 1. A white outline is drawn there unless row i is the selected row of a
				// focused combo, which clears old focus frames on the other rows.
				r.Offset(0, (e.Index - i) * e.Bounds.Height * -1);
				if ((cb.SelectedIndex != i) || (! cb.Focused)) g.DrawRectangle(Pens.White, r);
			}
			Rectangle r2 = e.Bounds;
			r2.Offset(0,0);
			if (cb.Focused) g.DrawRectangle(Pens.Black, r2);
			Cursor.Show();
			r2 = e.Bounds;
			// The swatch starts 2 pixels in, is 4 pixels shorter than the row, and is square, so
			// with ItemHeight 16 it is 12 by 12. The name starts 20 pixels from the left edge,
			// past the swatch.
			r2.Offset(2,2);
			r2.Height -= 4;
			r2.Width = r2.Height;
			g.FillRectangle(brush, r2);
			g.DrawRectangle(Pens.Black, r2);
			g.DrawString(ColorItems[e.Index].ColorName, this.Font, Brushes.Black, e.Bounds.X + 20, e.Bounds.Y + 1);
		}

		/// <summary>
		/// Fills the whole entry with the hatch brush that ScreenGantt.GetHatchBrush returns for
		/// the entry index, passing black on white as the colors. The "0" to "10" item text is
		/// never drawn, so the pattern itself is the visible label.
		/// </summary>
		private void comboBoxNPattern_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			ComboBox cb = (ComboBox) sender;
			if (sender == null) return;
			Graphics g = e.Graphics;
			
			Rectangle r;
			Color foreground = Color.Black, background = Color.White;
			g.FillRectangle(Velvario.HPV7.Mpp.DrawShape.ScreenGantt.GetHatchBrush(e.Index, ref foreground, ref background), e.Bounds);
			for (int i = 0; i < cb.Items.Count; i++)
			{
				r = e.Bounds;
				r.Offset(0, (e.Index - i) * e.Bounds.Height * -1);
				// Uses the same row offset as the color list. Here white outlines are drawn only
				// while the combo has focus, over every row but the selected one, and a gray frame
				// then marks the entry being drawn.
				if (cb.Focused && cb.SelectedIndex != i) g.DrawRectangle(Pens.White, r);
			}
			Cursor.Hide();
			if (cb.Focused) g.DrawRectangle(Pens.Gray, e.Bounds);
			Cursor.Show();
		}

		/// <summary>
		/// Toggles the rendering behavior of the non-working time shade to go behind the bar
		/// </summary>
		private void radioButtonNBehind_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both the newly checked and the newly unchecked button raise CheckedChanged, so
			// acting only on the checked one writes Draw once per change. Only the background
			// preview is repainted for the three draw options.
			if (((RadioButton) sender).Checked)
			{
				mTimescaleClone.Draw = 0;
                if (activeBPanel != null)
                    activeBPanel.Invalidate();
			}
		}

		/// <summary>
		/// Toggles the rendering behaviour of the non-working time shade to go on top of the bar
		/// </summary>
		private void radioButtonNInFront_CheckedChanged(object sender, System.EventArgs e)
		{
			if (((RadioButton) sender).Checked)
			{
				mTimescaleClone.Draw = 1;
                if (activeBPanel != null)
                    activeBPanel.Invalidate();
			}
		}

		/// <summary>
		/// Toggles the rendering behaviour to not draw the non-working time
		/// </summary>
		private void radioButtonNNotDraw_CheckedChanged(object sender, System.EventArgs e)
		{
			if (((RadioButton) sender).Checked)
			{
				mTimescaleClone.Draw = 2;
                if (activeBPanel != null)
                    activeBPanel.Invalidate();
			}
		}

		/// <summary>
		/// Updates to display when selected color for non-working time shade is changed
		/// </summary>
		private void comboBoxNColor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Color and pattern changes repaint only the background preview. The stored value is
			// the raw combo position.
			mTimescaleClone.Color = ((ComboBox) sender).SelectedIndex;
            if (activeBPanel != null)
                activeBPanel.Invalidate();
		}

		/// <summary>
		/// Updates to display when selected hatch pattern for non-working time is changed
		/// </summary>
		private void comboBoxNPattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			mTimescaleClone.Pattern = ((ComboBox) sender).SelectedIndex;
            if (activeBPanel != null)
                activeBPanel.Invalidate();
		}

		/// <summary>
		/// Updates to display when selected calendar is changed. Copies calendar if it is read only
		/// </summary>
		private void comboBoxNCalendar_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// CalendarIndex is the combo position and indexes mCalendars directly, so combo
			// position n must be mCalendars[n]; Init keeps that when every calendar has a name.
			// Calendar stores that calendar's UniqueID.
			mTimescaleClone.CalendarIndex = ((ComboBox) sender).SelectedIndex;
			mTimescaleClone.Calendar = ((MPXCalendar) mCalendars[mTimescaleClone.CalendarIndex]).UniqueID;
            if (activeBPanel != null)
                activeBPanel.Invalidate();

			// Invalidate only queues a repaint, so the paint that follows sees whatever
			// CopyCalendar changes here.
			CopyCalendar((MPXCalendar) mCalendars[mTimescaleClone.CalendarIndex]);
		}

		/// <summary>
		/// Changes the clone of the Calendar if it is read only from MPXFile.
		/// </summary>
		private void CopyCalendar(MPXCalendar calendar)
		{
			// Acts only on a calendar with a negative ID. Afterwards the calendar carries a
			// positive ID, so selecting it again does nothing. ParentFile is set to the open file
			// before the clone is taken.
			if (calendar!= null && calendar.ID < 0)
			{
				calendar.ParentFile = Global.app.mFile;
				MPXCalendar calendarCopy = (MPXCalendar) calendar.Clone();
				// Find unused ID highest used ID in mFile.BaseCalendars, 
				// we can't use this.mCalendars because it includes readonly calendars
				int i = 1;
				// Leaves i one past the highest ID among the file's base calendars, or 1 when
				// there are none or all are below 1. Example: IDs 1, 4 and 2 give i = 5.
				foreach(MPXCalendar c in Global.app.mFile.BaseCalendars)
				{ 
					if (i<= c.ID) i = c.ID + 1;
				}

				// The new ID goes to the calendar object that mCalendars and the combo refer to;
				// calendarCopy was cloned before this assignment.
				calendar.ID = i;

				// Make new copy the Calendar, adding with a negative ID.
				if (MPPFile.Global.Calendars.Contains(calendar))
				{
					// When the global list holds the original, the clone takes its place there.
					// From then on the global list and mCalendars refer to different objects.
					MPPFile.Global.Calendars.Remove(calendar);
					MPPFile.Global.Calendars.Add(calendarCopy);
				}
			}
		}
		#endregion

		#region "Middle Tier evnets"

		/// <summary>
		/// True while Init loads the controls. While it is set, the three units handlers return at
		/// once, so loading a value neither runs the tier checks nor refills the label combos.
		/// </summary>
		private bool iLoading;
		/// <summary>
		/// Updates tiers when units for middle tier is upudated
		/// </summary>
		private void comboBoxMUnits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Mono raises this with no selection when the "None" entry of a hidden tier is removed
			// on enable; Windows raises nothing there, and the enable handler restores the units.
			if (iLoading || ((ComboBox) sender).SelectedIndex < 0)
				return;
			// New units are accepted only when the middle tier is shown and both neighbours pass
			// GanttUnit.Compare. Each call passes the lower tier's units and count first and the
			// higher tier's second, and a hidden neighbour skips its check. While the middle tier
			// is hidden, nothing happens.
			ComboBox cb = sender as ComboBox;

			// Just does a test to make sure that this tier doesn't have more seconds per tick than any higher tier
			if (mTimescaleClone.ShowMiddleTier)
			{
				// Example: index 6 (Days) gives Units 8 - 6 = 2.
				UnitsTypes units = (UnitsTypes) (8 - cb.SelectedIndex);
				if ( (! mTimescaleClone.ShowBottomTier) || 
					GanttUnit.Compare(mTimescaleClone.BottomTier.Units, mTimescaleClone.BottomTier.Count, units, mTimescaleClone.MiddleTier.Count) )
				{
					if ( (! mTimescaleClone.ShowTopTier) || 
						GanttUnit.Compare(units, mTimescaleClone.MiddleTier.Count, mTimescaleClone.TopTier.Units, mTimescaleClone.TopTier.Count) )
					{
						// With one tier shown, the bottom tier is assigned the middle tier, so the
						// bottom tier takes on the middle tier's settings.
						mTimescaleClone.MiddleTier.Units = units;
						// If only 1 tier is being displayed then update bottom tier with middle tier
						if (mTimescaleClone.Show == 1)
							mTimescaleClone.BottomTier = mTimescaleClone.MiddleTier;
						// Refilling the label combo selects the pattern's default label for the
						// new units; the first argument is 2 for the middle tier, 1 for the bottom
						// and 3 for the top. That selection raises the labels handler, which
						// stores the ID, so a units change also resets the tier's label. If no
						// sample has the default ID, nothing is selected and the old label ID
						// stays.
						FillCombo(comboBoxMLabels, units, mDatePattern.GetTimescaleDefaultID(2, units));
                        if (activeHPanel != null)
                            activeHPanel.Invalidate();
                        if (activeBPanel != null)
                            activeBPanel.Invalidate();
						return;
					}
				}
				// On rejection the combo goes back to the stored units. That index change raises
				// this handler again with the stored units before the message appears.
				cb.SelectedIndex = 8 - (int) mTimescaleClone.MiddleTier.Units;
				ShowError();
			}
		}

		/// <summary>
		/// Updates view when middle tier label is changed
		/// </summary>
		private void comboBoxMLabels_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedItem is a TimescaleSample that FillCombo put in the combo, and its ID is
			// what the tier keeps as its label.
			mTimescaleClone.MiddleTier.Label = ((TimescaleSample)comboBoxMLabels.SelectedItem).ID;

            if (activeHPanel != null)
                activeHPanel.Invalidate();
            if (activeBPanel != null)
                activeBPanel.Invalidate();
		}

		/// <summary>
		/// Updates view when middle tier count is changed
		/// </summary>
		private void numericUpDownMCount_ValueChanged(object sender, System.EventArgs e)
		{
			// The middle count is checked against the bottom tier below and the top tier above,
			// each only while that tier is shown. Unlike the units handler, this check does not
			// look at ShowMiddleTier.
			int count = (int) ((NumericUpDown) sender).Value;

			// does a test to make sure this tier doesn't have more seconds per tick than any higher tier
			if ( ( (! mTimescaleClone.ShowBottomTier) ||
				GanttUnit.Compare(mTimescaleClone.BottomTier.Units, mTimescaleClone.BottomTier.Count, mTimescaleClone.MiddleTier.Units, count) ) &&
				( (! mTimescaleClone.ShowTopTier) ||
				GanttUnit.Compare(mTimescaleClone.MiddleTier.Units, count, mTimescaleClone.TopTier.Units, mTimescaleClone.TopTier.Count) ) )
			{
				mTimescaleClone.MiddleTier.Count = count;
                if (activeHPanel != null)
                    activeHPanel.Invalidate();
                if (activeBPanel != null)
                    activeBPanel.Invalidate();
			}
			else
			{
				((NumericUpDown) sender).Value = (decimal) mTimescaleClone.MiddleTier.Count;
				// The old count is already back in the box here; setting it raised this handler
				// again with the stored count.
				ShowError();
			}
		}

		/// <summary>
		/// Tick lines and alignment repaint only the header preview, while the middle and bottom
		/// fiscal year handlers repaint both previews.
		/// </summary>
		private void checkBoxMTick_CheckedChanged(object sender, System.EventArgs e)
		{
			mTimescaleClone.MiddleTier.TickLines = ((CheckBox) sender).Checked;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
		}


		private void comboBoxMAlign_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			mTimescaleClone.MiddleTier.Align = ((ComboBox) sender).SelectedIndex;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
		}


		private void checkBoxMFiscal_CheckedChanged(object sender, System.EventArgs e)
		{
			mTimescaleClone.MiddleTier.UseFiscalYear = ((CheckBox) sender).Checked;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
            if (activeBPanel != null)
                activeBPanel.Invalidate();
		}

		#endregion

		#region "Bottom Tier"

		/// <summary>
		/// Updates tiers when bottom tier unit is changed
		/// </summary>
		private void comboBoxBUnits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Works like the middle tier's units handler, but the bottom tier is checked only
			// against the middle tier above it, and only while the bottom tier is shown.
			if (iLoading || ((ComboBox) sender).SelectedIndex < 0)
				return;
			ComboBox cb = sender as ComboBox;
			if (mTimescaleClone.ShowBottomTier)
			{
				UnitsTypes units = (UnitsTypes) (8 - cb.SelectedIndex);
				if ( (! mTimescaleClone.ShowMiddleTier) || 
					GanttUnit.Compare(units, mTimescaleClone.BottomTier.Count, mTimescaleClone.MiddleTier.Units, mTimescaleClone.MiddleTier.Count) )
				{
					mTimescaleClone.BottomTier.Units = units;
					FillCombo(comboBoxBLabels, units, mDatePattern.GetTimescaleDefaultID(1, units));
					// Recomputes the preview start for the new units. SetStartCount derives a
					// starting date from the project start for these units and count, using the
					// bottom year start month and the week start. UnitsDifCount counts whole steps
					// of that size from there to Date, and AddUnit moves forward by Count × steps.
					// Example: Weeks with count 2 and 3 steps moves the start 6 weeks. Because the
					// drawers are shared, the new date applies to every tab.
					DateTime start = GanttUnit.SetStartCount(mProjectStart, mTimescaleClone.BottomTier.Units, mTimescaleClone.BottomYearStartMonth, mTimescaleClone.WeekStart, mTimescaleClone.BottomTier.Count);
					int difcount = GanttUnit.UnitsDifCount(start, Date, mTimescaleClone.BottomTier.Units, mTimescaleClone.BottomTier.Count);
					start = GanttUnit.AddUnit(start, mTimescaleClone.BottomTier.Units, mTimescaleClone.BottomTier.Count * difcount);

                    if (activeHPanel != null)
                    {
                        activeHPanel.mDraw.SetDate(start);
                        activeHPanel.Invalidate();
                    }
                    if (activeBPanel != null)
                    {
                        activeBPanel.mDraw.SetDate(start);
                        activeBPanel.Invalidate();
                    }
					return;
				}
				else
				{
					// On rejection the index is restored from the stored units, which raises this
					// handler again with them.
					cb.SelectedIndex = 8 - (int) mTimescaleClone.BottomTier.Units;
					ShowError();
				}
			}
		}

		/// <summary>
		/// Updates view when bottom tier label changes
		/// </summary>
		private void comboBoxBLabels_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			mTimescaleClone.BottomTier.Label = ((TimescaleSample) comboBoxBLabels.SelectedItem).ID;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
            if (activeBPanel != null)
                activeBPanel.Invalidate();
		}

		/// <summary>
		/// Updates view when bottom tier count changes, and sets the date back to the last time. For instance
		/// if the last time is outside of the boundaries of the selected time then then it would move the cell
		/// to include that time.
		/// </summary>
		private void numericUpDownBCount_ValueChanged(object sender, System.EventArgs e)
		{
			// Compares only against the middle tier, and runs whether or not the bottom tier is
			// shown. The count is stored only when it passes, and the preview start is then
			// recomputed as for a units change, now with the new count.
			int count = (int) ((NumericUpDown) sender).Value;

			// does a test to make sure the tier doesn't have more seconds per tick than a higher tier
			if (GanttUnit.Compare(mTimescaleClone.BottomTier.Units, count, mTimescaleClone.MiddleTier.Units, mTimescaleClone.MiddleTier.Count))
			{
				mTimescaleClone.BottomTier.Count = count;
				DateTime start = GanttUnit.SetStartCount(mProjectStart, this.mTimescaleClone.BottomTier.Units, mTimescaleClone.BottomYearStartMonth, mTimescaleClone.WeekStart, mTimescaleClone.BottomTier.Count);
				int difcount = GanttUnit.UnitsDifCount(start, Date, mTimescaleClone.BottomTier.Units, mTimescaleClone.BottomTier.Count);
				start = GanttUnit.AddUnit(start, mTimescaleClone.BottomTier.Units, mTimescaleClone.BottomTier.Count * difcount);

                if (activeHPanel != null)
                {
                    activeHPanel.mDraw.SetDate(start);
                    activeHPanel.Invalidate();
                }
                if (activeBPanel != null)
                {
                    activeBPanel.mDraw.SetDate(start);
                    activeBPanel.Invalidate();
                }
			}
			else
			{
				((NumericUpDown) sender).Value = (decimal) mTimescaleClone.BottomTier.Count;
				ShowError();
			}
		}

		private void checkBoxBTick_CheckedChanged(object sender, System.EventArgs e)
		{
			mTimescaleClone.BottomTier.TickLines = ((CheckBox) sender).Checked;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
		}


		private void comboBoxBAlign_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			mTimescaleClone.BottomTier.Align = ((ComboBox) sender).SelectedIndex;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
		}


		private void checkBoxBFiscal_CheckedChanged(object sender, System.EventArgs e)
		{
			mTimescaleClone.BottomTier.UseFiscalYear = ((CheckBox) sender).Checked;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
            if (activeBPanel != null)
                activeBPanel.Invalidate();
		}
		#endregion

		#region "Top Tier"

		/// <summary>
		///  Update views when top tier unit is changed
		/// </summary>
		private void comboBoxTUnits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Top units are checked only against the middle tier, with the middle tier passed
			// first as the lower one. Nothing changes while the top tier is hidden.
			if (iLoading || ((ComboBox) sender).SelectedIndex < 0)
				return;
			ComboBox cb = sender as ComboBox;
			if (mTimescaleClone.ShowTopTier)
			{
				UnitsTypes units = (UnitsTypes) (8 - cb.SelectedIndex);
				if ( (! mTimescaleClone.ShowMiddleTier) || 
					GanttUnit.Compare(mTimescaleClone.MiddleTier.Units, mTimescaleClone.MiddleTier.Count, units, mTimescaleClone.TopTier.Count) )
				{
					mTimescaleClone.TopTier.Units = units;
					FillCombo(comboBoxTLabels, mTimescaleClone.TopTier.Units, mDatePattern.GetTimescaleDefaultID(3, units));
                    if (activeHPanel != null)
                        activeHPanel.Invalidate();
                    if (activeBPanel != null)
                        activeBPanel.Invalidate();
					return;
				}
				else
				{
					cb.SelectedIndex = 8 - (int) mTimescaleClone.TopTier.Units;
					ShowError();
				}
			}
		}

		/// <summary>
		/// Updates view when top tier label changes
		/// </summary>
		private void comboBoxTLabels_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			mTimescaleClone.TopTier.Label = ((TimescaleSample) comboBoxTLabels.SelectedItem).ID;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
            if (activeBPanel != null)
                activeBPanel.Invalidate();
		}

		/// <summary>
		/// Updates view when user changes the count for top tier
		/// </summary>
		private void numericUpDownTCount_ValueChanged(object sender, System.EventArgs e)
		{
			// The check is skipped when either the top or the middle tier is hidden, so a hidden
			// top tier accepts any count in the 1 to 50 range.
			int count = (int) ((NumericUpDown) sender).Value;

			if ( (! mTimescaleClone.ShowTopTier) || (! mTimescaleClone.ShowMiddleTier) ||
				GanttUnit.Compare(mTimescaleClone.MiddleTier.Units, mTimescaleClone.MiddleTier.Count, mTimescaleClone.TopTier.Units, count) )
			{
				mTimescaleClone.TopTier.Count = count;
				if (activeHPanel != null)
					activeHPanel.Invalidate();
				if (activeBPanel != null)
					activeBPanel.Invalidate();
			}
			else
			{
				((NumericUpDown) sender).Value = (decimal) mTimescaleClone.TopTier.Count;
				ShowError();
			}
		}

		private void checkBoxTTick_CheckedChanged(object sender, System.EventArgs e)
		{
			mTimescaleClone.TopTier.TickLines = ((CheckBox) sender).Checked;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
		}


		private void comboBoxTAlign_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			mTimescaleClone.TopTier.Align = ((ComboBox) sender).SelectedIndex;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
		}

		/// <summary>
		/// Unlike the middle and bottom fiscal handlers, this one repaints only the header preview.
		/// </summary>
		private void checkBoxTFiscal_CheckedChanged(object sender, System.EventArgs e)
		{
			mTimescaleClone.TopTier.UseFiscalYear = ((CheckBox) sender).Checked;
            if (activeHPanel != null)
                activeHPanel.Invalidate();
		}
		#endregion

		/// <summary>
		/// This updates the preview area based on which tab the user is on.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Matches the tab pages' Name strings set in InitializeComponent. A page renamed there
			// without a matching case here falls to the default branch and keeps the previous
			// accept and cancel buttons and preview targets. Each tab has its own OK and Cancel,
			// so Enter and Esc are pointed at the visible pair. No repaint is requested here.
			switch (tabControl.SelectedTab.Name)
			{
				case "tabPageTopTier":
					this.AcceptButton = buttonTOK;
					this.CancelButton = buttonTCancel;
					activeHPanel = panelTPreviewHead;
					activeBPanel = panelTPreviewBack;
					break;
				case "tabPageMiddleTier":
					this.AcceptButton = buttonMOK;
					this.CancelButton = buttonMCancel;
					activeHPanel = panelMPreviewHead;
					activeBPanel = panelMPreviewBack;
					break;
				case "tabPageBottomTier":
					this.AcceptButton = buttonBOK;
					this.CancelButton = buttonBCancel;
					activeHPanel = panelBPreviewHead;
					activeBPanel = panelBPreviewBack;
					break;
				case "tabPageNonWorking":
					this.AcceptButton = buttonNOK;
					this.CancelButton = buttonNCancel;
					activeHPanel = panelNPreviewHead;
					activeBPanel = panelNPreviewBack;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// This does some cleanup before closing, copies the timeline to the actual View from which it was called.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			if (tabControl.SelectedTab==tabPageTopTier)
				buttonTOK.Focus();
			if (tabControl.SelectedTab==tabPageMiddleTier)
				buttonMOK.Focus();
			if (tabControl.SelectedTab==tabPageBottomTier)
				buttonBOK.Focus();
			if (tabControl.SelectedTab==tabPageNonWorking)
				buttonNOK.Focus();

			// This is a hack to resize the timescale if heightrows has changed in this dialog, but only if it's variable height
			int mHeightRows = this.mTimescale.HeightRows;
			// HeightRows never ends below the tier count, and it drops to the tier count only when
			// the height is not fixed. Examples: HeightRows 2 with Show 3 gives 3. HeightRows 3
			// with Show 2 gives 2 when HeightFixed is false, and stays 3 when it is true.
			int mShow = this.mTimescaleClone.Show;
			if (mShow > this.mTimescale.HeightRows)
				mHeightRows = mShow;
			if (!mTimescale.HeightFixed && (mShow < this.mTimescale.HeightRows) )
				mHeightRows = mShow;

			// Copy brings over the clone's HeightRows, which this dialog keeps equal to its Show,
			// so the value worked out above is put back right after.
			mTimescale.Copy(this.mTimescaleClone);
			// Need to restore heightrows since we just updated it in the copy from the clone
			mTimescale.HeightRows = mHeightRows;
			// Setting DialogResult ends the modal loop with OK. The Cancel buttons need no handler
			// because they carry DialogResult.Cancel. Calendar renumbering done by CopyCalendar
			// has already happened either way.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// True only while the error message box is open; the three units EnabledChanged handlers
		/// return at once while it is set.
		/// </summary>
		private bool iShowingError;

		/// <summary>
		/// Pops up an error in a Messagebox. This is fired if there's a tier mismatch.
		/// </summary>
		private void ShowError()
		{
			// Mono disables this dialog while the message shows and enables it again after, which raises the
			// units combos' EnabledChanged: they must not take the "None" entry of a hidden tier as units.
			iShowingError = true;
			MessageBox.Show(this, ErrMsg, "Velvario Project Viewer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			iShowingError = false;
		}

		/// <summary>
		/// Fills a combo box with a list of options that are available for the selected tier and units
		/// </summary>
		private void FillCombo(ComboBox mCombo, UnitsTypes mUnitType, int mDefault)
		{
			// Clearing first leaves only samples for mUnitType in the combo, and a null sample
			// list leaves the combo empty. Each matching sample is selected as it is added, so
			// among samples with the same ID the last one wins.
			mCombo.Items.Clear();
			ArrayList items = mDatePattern.GetTimescaleSamples(mUnitType);
			if (items != null)
			{
				foreach (TimescaleSample ts in items)
				{
					mCombo.Items.Add(ts);
					if (ts.ID == mDefault)
						mCombo.SelectedItem = ts;
				}
			}
		}

		/// <summary>
		/// Updates display when the user changes the number of tiers visible
		/// </summary>
		private void comboBoxShow_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Shared by the three Show combos. It stores the tier count (index + 1) as the clone's
			// Show and HeightRows, copies the selection into the other two combos, and resizes
			// every tab's header preview to Show × Timescale.mTierHeight with the back panel
			// starting just below it. Each sibling whose selection changes raises this handler
			// again with the same index, which redoes the same work.
			ComboBox cb = sender as ComboBox;
			if (cb != null)
			{
				mTimescaleClone.Show = cb.SelectedIndex + 1;
				mTimescaleClone.HeightRows = mTimescaleClone.Show;
				comboBoxBShow.SelectedItem = cb.SelectedItem;
				this.panelTPreviewHead.Height = ((cb.SelectedIndex + 1) * Timescale.mTierHeight);
				this.panelTPreviewBack.Top = ((cb.SelectedIndex + 1)* Timescale.mTierHeight);
				this.panelTPreviewBack.Height = 92 - panelBPreviewBack.Top;

				comboBoxMShow.SelectedItem = cb.SelectedItem;
				this.panelBPreviewHead.Height = ((cb.SelectedIndex + 1) * Timescale.mTierHeight);
				this.panelBPreviewBack.Top = ((cb.SelectedIndex + 1)* Timescale.mTierHeight);
				this.panelBPreviewBack.Height = 92 - panelBPreviewBack.Top;

				comboBoxTShow.SelectedItem = cb.SelectedItem;
				this.panelMPreviewHead.Height = ((cb.SelectedIndex + 1) * Timescale.mTierHeight);
				this.panelMPreviewBack.Top = ((cb.SelectedIndex + 1)* Timescale.mTierHeight);
				this.panelMPreviewBack.Height = 92 - panelBPreviewBack.Top;

				this.panelNPreviewHead.Height = ((cb.SelectedIndex + 1) * Timescale.mTierHeight);
				this.panelNPreviewBack.Top = ((cb.SelectedIndex + 1)* Timescale.mTierHeight);
				this.panelNPreviewBack.Height = 92 - panelNPreviewBack.Top;

				// Bottom controls are enabled for two or three tiers (index 1 or 2), middle
				// controls always, and top controls only for three tiers (index 2). Changing the
				// units combos' Enabled raises their EnabledChanged handlers, which add or remove
				// the None entry.
				labelBUnits.Enabled = ( (cb.SelectedIndex == 1) || (cb.SelectedIndex == 2) );
				comboBoxBUnits.Enabled = ( (cb.SelectedIndex == 1) || (cb.SelectedIndex == 2) );
				labelBLabel.Enabled =  ( (cb.SelectedIndex == 1) || (cb.SelectedIndex == 2) );
				comboBoxBLabels.Enabled =  ( (cb.SelectedIndex == 1) || (cb.SelectedIndex == 2) );
				this.checkBoxBFiscal.Enabled = ( (cb.SelectedIndex == 1) || (cb.SelectedIndex == 2) );
				this.labelBCount.Enabled = ( (cb.SelectedIndex == 1) || (cb.SelectedIndex == 2) );
				this.numericUpDownBCount.Enabled = ( (cb.SelectedIndex == 1) || (cb.SelectedIndex == 2) );
				this.labelBAlign.Enabled = ( (cb.SelectedIndex == 1) || (cb.SelectedIndex == 2) );
				this.comboBoxBAlign.Enabled = ( (cb.SelectedIndex == 1) || (cb.SelectedIndex == 2) );
				this.checkBoxBTick.Enabled = ( (cb.SelectedIndex == 1) || (cb.SelectedIndex == 2) );

				labelMUnits.Enabled = true;
				comboBoxMUnits.Enabled = true;
				labelMLabel.Enabled =  true;
				comboBoxMLabels.Enabled = true;
				this.checkBoxMFiscal.Enabled = true;
				this.labelMCount.Enabled = true;
				this.numericUpDownMCount.Enabled = true;
				this.labelMAlign.Enabled = true;
				this.comboBoxMAlign.Enabled = true;
				this.checkBoxMTick.Enabled = true;

				labelTUnits.Enabled = (cb.SelectedIndex == 2);
				comboBoxTUnits.Enabled = (cb.SelectedIndex == 2);
				labelTLabel.Enabled = (cb.SelectedIndex == 2);
				comboBoxTLabels.Enabled =  (cb.SelectedIndex == 2);
				this.checkBoxTFiscal.Enabled = (cb.SelectedIndex == 2);
				this.labelTCount.Enabled = (cb.SelectedIndex == 2);
				this.numericUpDownTCount.Enabled = (cb.SelectedIndex == 2);
				this.labelTAlign.Enabled = (cb.SelectedIndex == 2);
				this.comboBoxTAlign.Enabled = (cb.SelectedIndex == 2);
				this.checkBoxTTick.Enabled = (cb.SelectedIndex == 2);

                if (activeHPanel != null)
                    activeHPanel.Invalidate();
                if (activeBPanel != null)
                    activeBPanel.Invalidate();
			}
		}

		/// <summary>
		/// When the top tier is eanbled or disabled this updates the combo boxes. This is fired due to updates initiated by
		/// the show combo box
		/// </summary>
		private void comboBoxTUnits_EnabledChanged(object sender, System.EventArgs e)
		{
			if (iShowingError)
				return;
			ComboBox cb = sender as ComboBox;
			// When enabled, the None entry is removed. The top units are set to the middle tier's
			// units when the top's are the same or smaller; otherwise they are kept. The units
			// handler is then called directly, because the index may not change and would then
			// raise nothing. Example: top Units 3 and middle Units 5 give index 8 - 5 = 3, Months.
			if (cb.Enabled)
			{
				cb.Items.Remove("None");
				if (mTimescaleClone.TopTier.Units <= mTimescaleClone.MiddleTier.Units)
					cb.SelectedIndex = 8 - (int) mTimescaleClone.MiddleTier.Units;
				else
					cb.SelectedIndex = 8 - (int) mTimescaleClone.TopTier.Units;
				comboBoxTUnits_SelectedIndexChanged(sender, e);
			}
			else
			{
				// When disabled, a None entry is appended after the nine units and shown as the
				// combo's text.
				cb.Items.Add("None");
				cb.Text = "None";
				comboBoxTLabels.SelectedIndex = comboBoxTLabels.Items.Count - 1; // This shows the None label, which is last in the list
			}
		}

		/// <summary>
		/// When the middle tier is eanbled or disabled this updates the combo boxes. This is fired due to updates initiated by
		/// the show combo box
		/// </summary>
		private void comboBoxMUnits_EnabledChanged(object sender, System.EventArgs e)
		{
			if (iShowingError)
				return;
			ComboBox cb = sender as ComboBox;
			if (cb.Enabled)
			{
				// The middle tier's stored units are restored unchanged, and its handler is then
				// called directly, for the same reason as for the top tier.
				cb.Items.Remove("None");
				cb.SelectedIndex = 8 - (int) mTimescaleClone.MiddleTier.Units;
				comboBoxMUnits_SelectedIndexChanged(sender, e);
			}
			else
			{
				cb.Items.Add("None");
				cb.Text = "None";
				comboBoxMLabels.SelectedIndex = comboBoxMLabels.Items.Count - 1; // This shows the None label, which is last in the list
			}
		}

		/// <summary>
		/// When the bottom tier is enabled or disabled this updates the combo boxes. This is fired due to updates initiated by
		/// the show combo box
		/// </summary>
		private void comboBoxBUnits_EnabledChanged(object sender, System.EventArgs e)
		{
			if (iShowingError)
				return;
			ComboBox cb = sender as ComboBox;
			if (cb.Enabled)
			{
				cb.Items.Remove("None");
				// Bottom units stay when smaller than the middle tier's; otherwise they take the
				// middle tier's. Example: bottom Units 2 with middle Units 4 gives index 8 - 2 = 6
				// (Days); bottom 4 with middle 4 gives index 4 (Thirds of Months).
				if (mTimescaleClone.BottomTier.Units < mTimescaleClone.MiddleTier.Units)
					cb.SelectedIndex = 8 - (int) mTimescaleClone.BottomTier.Units;
				else
					cb.SelectedIndex = 8 - (int) mTimescaleClone.MiddleTier.Units;
				comboBoxBUnits_SelectedIndexChanged(sender, e);
			}
			else
			{
				cb.Items.Add("None");
				cb.Text = "None";
				comboBoxBLabels.SelectedIndex = comboBoxBLabels.Items.Count - 1; // This shows the None label, which is last in the list
			}
		}

		#endregion

		/// <summary>
		/// Seventeen color entries. Timescale.Color is an index into this array, Init fills the
		/// color combo from it in order, and the color DrawItem handler paints from it. The names
		/// come from Global.lang when the type is initialized, no later than its first use, so
		/// Global.lang must be loaded by then, and later language changes do not rename them.
		/// Entries 0 and 16 both use Color.Silver.
		/// </summary>
		public static ColorItem[] ColorItems = new ColorItem[] 
		{
			new ColorItem(Global.lang.HPVDictionary["kColor_Automatic"].ToString(), Color.Silver), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Black"].ToString(), Color.Black), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Red"].ToString(), Color.Red), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Yellow"].ToString(), Color.Yellow), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Lime"].ToString(), Color.Lime), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Aqua"].ToString(), Color.Aqua), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Blue"].ToString(), Color.Blue), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Fuchsia"].ToString(), Color.Fuchsia), 
			new ColorItem(Global.lang.HPVDictionary["kColor_White"].ToString(), Color.White), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Maroon"].ToString(), Color.Maroon), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Green"].ToString(), Color.Green), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Olive"].ToString(), Color.Olive), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Navy"].ToString(), Color.Navy), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Purple"].ToString(), Color.Purple), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Teal"].ToString(), Color.Teal), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Gray"].ToString(), Color.Gray), 
			new ColorItem(Global.lang.HPVDictionary["kColor_Silver"].ToString(), Color.Silver)
		};

		#region "Structures and Data Types"

		/// <summary>
		/// Display name and swatch color for one entry of the non-working color list.
		/// </summary>
		public struct ColorItem
		{
			public string ColorName;
			public Color Color;
			public ColorItem(string mColorName, Color mColor)
			{
				this.ColorName = mColorName;
				this.Color = mColor;
			}
		}
		#endregion
	}
}
