/*
 * The main application window, with its shared state and its start-up sequence. The constructor
 * registers the form in Global, takes settings and language from there, builds the designer
 * controls, menus and shortcut bar, and makes a Gantt chart the only visible view. It then chooses
 * what to load: a file named on the command line (which may be printed at once), the most recent
 * file, or a dummy file. The public fields let other screens and dialogs read and change the open
 * project, the views and the switches that control refreshing.
 */
namespace Velvario.HPV_Solo
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing.Printing;
	using System.Runtime.Serialization.Formatters;
	using System.Runtime.Serialization.Formatters.Soap;
	using System.Text;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using Velvario.HPV_Solo.Screens;
	using Velvario.HPV_Solo.Screens.Calendar;
	using Velvario.HPV_Solo.Screens.Gantt_Chart;
	using Velvario.HPV_Solo.Screens.Network_Diagram;
	using Velvario.HPV_Solo.Screens.Resource_Graph;
	using Velvario.HPV_Solo.Screens.Resource_Sheet;
	using Velvario.HPV_Solo.Screens.Resource_Usage;
	using Velvario.HPV_Solo.Screens.Task_Usage;
	using Velvario.HPV_Solo.Utils;
	using Velvario.HPV_Solo.Utils.MenuImageLib;
	using Velvario.HPV_Solo.Utils.Toolbar;
	using Velvario.HPV7.Mpp;
	using Velvario.Print;

	public partial class MainSolo : Form
	{
		#region cmd

		/// <summary>
		/// Static so that it can be set before the form exists; the constructor reads it only after
		/// the command-line file has opened. A value of 1 calls menuFilePrint_Click(null, null),
		/// and 2 calls the four-argument overload with false and cmdPath. Any other value simply
		/// leaves the file open.
		/// </summary>
		public static int cmdOption = 0;
		/// <summary>
		/// The constructor treats both null and the empty string as meaning that no file was given
		/// on the command line.
		/// </summary>
		public static string cmdFile = null;

		#endregion

		#region fields / properties

		public string ApplicationName;
		public MPPFile mFile;
		public MPPFile newFile;
		public Lang Lang;
		public OptionsViewDate OptionsViewDate;
		public AdvancedPrintSettings ReportsPageSettings;
		public ViewData ReportsViewData;
		public int mAction;
		/// <summary>
		/// Values a dialog leaves in mAction: how the user closed it.
		/// </summary>
		public static class ActionEnum
		{
			public const int actionOK = 1;
			public const int actionCancel = 2;
		}
		public MenuImage NiceMenuImage;
		public bool SearchSubfolders;
		public string ErrPrinter;
		public bool IsWindowSplit;
		public Resource UnassignedRes;
		/// <summary>
		/// Taken from ColumnRelationship.Instance when the form is created; the constructor sets
		/// its language before InitializeComponent runs.
		/// </summary>
		public ColumnRelationship ColumnRelationship = ColumnRelationship.Instance;
		/// <summary>
		/// Evaluated once, when the form object is created, so printers that are installed or
		/// removed later do not change it.
		/// </summary>
		public bool PrinterAvailable = ( PrinterSettings.InstalledPrinters.Count != 0 );
		public bool SwitchFill;
		public bool SwitchSubproject;
		public bool SwitchSort;
		bool ResetDefaultFilter;
		public bool FillTasks;
		bool RefreshView;
		public bool CanShowTimescaleDialog = true;
		/// <summary>
		/// Returns recFiles, which the constructor sets to Global.Settings; it is null until that
		/// assignment runs.
		/// </summary>
		public Recent AppSettings
		{
			get { return recFiles; }
		}
		ToolBarCustomizationManager ToolBarCustomizationManager;
		Recent recFiles;

		#endregion

		#region private fields

		public bool mppIsOpen;
		string mLanguage = "";
		StringBuilder mClipboardString;
		public Hashtable AllViews;
		public Hashtable AllLowerViews;
		public bool cboFilters_SelectedValueChanged_Allowed = true;
		bool comboBoxGroupBy_SelectedValueChanged_Allowed = true;
		string msgGroup = "Group By invalid for current view\n\nThe Group By definition you selected only applies to assignments in a usage view.\nPlease choose another Group By definition.";

		#endregion

		#region controls

		ToolBarManager _toolBarManager;

		ToolBarDockHolder toolHolderStandard;
		ToolBarDockHolder toolHolderFormatting;
		ToolBarDockHolder toolHolderFilter;

		public string m_PasswordIncorrect;
		string m_Tasks;
		string m_Resources;
		string mMessage1;
		string m_Table;
		int m_LoadProgress = 0;
		HReports.HReports m_Reports = null;

		public StatusBar statusBar;
		Panel panelCaption;
		ImageList imageListToolbar;
		ToolBarButton toolBarSeparator7;
		ImageList imageListShortcuts;
		SoloViewBar listViewShortcuts;
		/// <summary>
		/// The constructor creates an SGanttChart here and also stores it in upperView, so both
		/// fields refer to the same control at start-up; lowerView is not set by the constructor.
		/// </summary>
		public ScreenControl activeView;
		public ScreenControl lowerView;
		public ScreenControl upperView;
		Label labelCaption;
		StatusBarPanel sbpInfo;
		StatusBarPanel sbpProgress;
		TD.SandBar.SandBarManager sandBarManager1;
		TD.SandBar.ToolBarContainer leftSandBarDock;
		TD.SandBar.ToolBarContainer rightSandBarDock;
		TD.SandBar.ToolBarContainer bottomSandBarDock;
		TD.SandBar.ToolBarContainer topSandBarDock;
		TD.SandBar.MenuBar menuBar1;
		TD.SandBar.MenuBarItem menuBarItem1;
		TD.SandBar.MenuBarItem menuBarItem2;
		TD.SandBar.MenuBarItem menuBarItem3;
		TD.SandBar.MenuBarItem menuBarItem4;
		TD.SandBar.MenuBarItem menuBarItem5;
		TD.SandBar.MenuBarItem menuFile;
		TD.SandBar.MenuButtonItem menuFileOpen;
		TD.SandBar.MenuButtonItem menuFileClose;
		TD.SandBar.MenuButtonItem menuFilePageSetup;
		TD.SandBar.MenuButtonItem menuFilePrintPreview;
		TD.SandBar.MenuButtonItem menuFilePrint;
		TD.SandBar.MenuButtonItem menuFileProperties;
		TD.SandBar.MenuButtonItem menuFileExport;
		TD.SandBar.MenuButtonItem menuFileExit;
		TD.SandBar.MenuBarItem menuEdit;
		TD.SandBar.MenuButtonItem menuEditCopy;
		TD.SandBar.MenuButtonItem menuEditSelectAll;
		TD.SandBar.MenuButtonItem menuEditHide;
		TD.SandBar.MenuButtonItem menuEditFind;
		TD.SandBar.MenuButtonItem menuEditGoTo;
		TD.SandBar.MenuBarItem menuView;
		TD.SandBar.MenuButtonItem menuViewCalendar;
		TD.SandBar.MenuButtonItem menuViewGanttChart;
		TD.SandBar.MenuButtonItem menuViewNetworkDiagram;
		TD.SandBar.MenuButtonItem menuViewTaskUsage;
		TD.SandBar.MenuButtonItem menuViewTrackingGantt;
		TD.SandBar.MenuButtonItem menuViewResourceGraph;
		TD.SandBar.MenuButtonItem menuViewResourceSheet;
		TD.SandBar.MenuButtonItem menuViewResourceUsage;
		TD.SandBar.MenuButtonItem menuViewMoreViews;
		TD.SandBar.MenuButtonItem menuViewTable;
		TD.SandBar.MenuButtonItem menuViewTablesMore;
		TD.SandBar.MenuButtonItem menuViewToolbars;
		TD.SandBar.MenuButtonItem menuViewToolbarsStandard;
		TD.SandBar.MenuButtonItem menuViewToolbarsFormatting;
		TD.SandBar.MenuButtonItem menuViewToolbarsCaption;
		TD.SandBar.MenuButtonItem menuViewToolbarsStatus;
		TD.SandBar.MenuButtonItem menuViewViewBar;
		TD.SandBar.MenuButtonItem menuViewHeader;
		TD.SandBar.MenuButtonItem menuViewZoom;
		TD.SandBar.MenuBarItem menuInsert;
		TD.SandBar.MenuButtonItem menuInsertColumn;
		TD.SandBar.MenuBarItem menuFormat;
		TD.SandBar.MenuButtonItem menuFormatTimescale;
		TD.SandBar.MenuButtonItem menuFormatLayout;
		TD.SandBar.MenuButtonItem menuFormatGridlines;
		TD.SandBar.MenuBarItem menuTools;
		TD.SandBar.MenuButtonItem menuToolsOptions;
		TD.SandBar.MenuBarItem menuProject;
		TD.SandBar.MenuButtonItem menuProjectSort;
		TD.SandBar.MenuButtonItem menuProjectSortSortBy;
		TD.SandBar.MenuButtonItem menuProjectSortTStart;
		TD.SandBar.MenuButtonItem menuProjectSortTFinish;
		TD.SandBar.MenuButtonItem menuProjectSortTPriority;
		TD.SandBar.MenuButtonItem menuProjectSortTCost;
		TD.SandBar.MenuButtonItem menuProjectSortTID;
		TD.SandBar.MenuButtonItem menuProjectSortRCost;
		TD.SandBar.MenuButtonItem menuProjectSortRName;
		TD.SandBar.MenuButtonItem menuProjectSortRID;
		TD.SandBar.MenuButtonItem menuProjectFiltered;
		TD.SandBar.MenuButtonItem menuProjectFilteredMore;
		TD.SandBar.MenuButtonItem menuProjectTaskInformation;
		TD.SandBar.MenuButtonItem menuProjectTaskNotes;
		TD.SandBar.MenuButtonItem menuProjectProjectInformation;
		TD.SandBar.MenuBarItem menuHelp;
		TD.SandBar.MenuButtonItem menuHelpHelp;
		TD.SandBar.MenuButtonItem menuHelpRegister;
		TD.SandBar.MenuButtonItem menuHelpAbout;
		TD.SandBar.ContextMenuBarItem contextMenuToolbars;
		TD.SandBar.MenuButtonItem menuContextToolbar;
		TD.SandBar.MenuButtonItem menuContextStandard;
		TD.SandBar.MenuButtonItem menuContextFormatting;
		TD.SandBar.MenuButtonItem menuContextCaption;
		TD.SandBar.MenuButtonItem menuContextStatus;
		TD.SandBar.MenuButtonItem menuContextViewBar;
		TD.SandBar.ContextMenuBarItem contextMenuLevel;
		TD.SandBar.MenuButtonItem menuContextLevelAll;
		TD.SandBar.MenuButtonItem menuContextLevel1;
		TD.SandBar.MenuButtonItem menuContextLevel2;
		TD.SandBar.MenuButtonItem menuContextLevel3;
		TD.SandBar.MenuButtonItem menuContextLevel4;
		TD.SandBar.MenuButtonItem menuContextLevel5;
		TD.SandBar.MenuButtonItem menuContextLevel6;
		TD.SandBar.MenuButtonItem menuContextLevel7;
		TD.SandBar.MenuButtonItem menuContextLevel8;
		TD.SandBar.MenuButtonItem menuContextLevel9;
		TD.SandBar.ToolBar toolBarStandard;
		TD.SandBar.ButtonItem toolBarOpen;
		TD.SandBar.ButtonItem toolBarODBC;
		TD.SandBar.ButtonItem toolBarPageSetup;
		TD.SandBar.ButtonItem toolBarPrint;
		TD.SandBar.ButtonItem toolBarPrintPreview;
		TD.SandBar.ButtonItem toolBarZoomIn;
		TD.SandBar.ButtonItem toolBarZoomOut;
		TD.SandBar.ButtonItem toolBarGoToTask;
		TD.SandBar.ButtonItem toolBarFind;
		TD.SandBar.ButtonItem toolBarSort;
		TD.SandBar.ButtonItem toolBarFilter;
		TD.SandBar.ButtonItem toolBarAbout;
		TD.SandBar.ToolBar toolBarFormatting;
		TD.SandBar.ButtonItem toolBarExpand;
		TD.SandBar.ButtonItem toolBarCollapse;
		TD.SandBar.DropDownMenuItem toolBarLevel;
		ContextMenu contextMenuShortcuts;
		TD.SandBar.ButtonItem toolBarCopy;
		TD.SandBar.ButtonItem toolBarTaskInformation;
		TD.SandBar.ButtonItem toolBarTaskNotes;
		TD.SandBar.ButtonItem toolBarReports;
		TD.SandBar.MenuButtonItem menuProjectGroup;
		TD.SandBar.MenuButtonItem menuProjectGroupMore;
		TD.SandBar.ComboBoxItem comboBoxGroupBy;
		TD.SandBar.MenuButtonItem menuFileOpenODBC;
		TD.SandBar.ContextMenuBarItem contextMenuViews;
		TD.SandBar.ButtonItem toolBarClose;
		TD.SandBar.MenuButtonItem menuProjectOutline1;
		TD.SandBar.MenuButtonItem menuProjectOutline;
		TD.SandBar.MenuButtonItem menuOutlineLevelAll;
		TD.SandBar.MenuButtonItem menuOutlineLevel1;
		TD.SandBar.MenuButtonItem menuOutlineLevel2;
		TD.SandBar.MenuButtonItem menuOutlineLevel3;
		TD.SandBar.MenuButtonItem menuOutlineLevel4;
		TD.SandBar.MenuButtonItem menuOutlineLevel5;
		TD.SandBar.MenuButtonItem menuOutlineLevel6;
		TD.SandBar.MenuButtonItem menuOutlineLevel7;
		TD.SandBar.MenuButtonItem menuOutlineLevel8;
		TD.SandBar.MenuButtonItem menuOutlineLevel9;
		TD.SandBar.MenuButtonItem menuProjectOutlineShowSub;
		TD.SandBar.MenuButtonItem menuProjectOutlineHideSub;
		TD.SandBar.MenuBarItem menuCollaborate;
		TD.SandBar.MenuButtonItem menuCollaborateOptions;
		TD.SandBar.MenuButtonItem menuFileOpenProject;
		TD.SandBar.ButtonItem toolBarProject;
		TD.SandBar.MenuButtonItem menuProjectAutoFilter;
		SplitContainer viewContainer;
		Panel focusPanel1;
		Panel focusPanel2;
		TD.SandBar.MenuBarItem menuWindow;
		TD.SandBar.MenuButtonItem menuToolsExternalLinks;
		TD.SandBar.MenuButtonItem menuSplit;
		Panel upperViewPanel;
		Panel lowerViewPanel;
		TD.SandBar.ButtonItem toolBarAutoFilter;
		TD.SandBar.MenuButtonItem menuProjectOutlineShowSymbols;
		TD.SandBar.MenuButtonItem menuTracking;
		TD.SandBar.MenuButtonItem menuProgressLines;
		TD.SandBar.MenuBarItem menuReport;
		TD.SandBar.MenuButtonItem menuViewReports;
		TD.SandBar.MenuButtonItem menuToolsOrganizer;
		TD.SandBar.ComboBoxItem cboFilters;
		IContainer components;

		#endregion

		#region constructor

		/// <summary>
		/// The order of steps matters. Global.app is assigned first, so that later steps can reach
		/// this form through Global, and the SandBar texts are set before InitializeComponent
		/// creates the toolbars. ApplicationName is read from Text only after the designer has set
		/// it.
		/// </summary>
		public MainSolo()
		{
			try
			{
				Global.app = this;
				recFiles = Global.Settings;
				Lang = Global.lang;
				// These are static SandBar settings, so they apply to every SandBar toolbar that
				// is created after this point.
				TD.SandBar.SandBarLanguage.AddRemoveButtonsText = Lang.ValueForKey( "kToolbar_AddRemoveText" );
				TD.SandBar.SandBarLanguage.ToolbarOptionsText = Lang.ValueForKey( "kToolbar_Options" );
				// The date options start from the date format stored in the global settings.
				OptionsViewDate = new OptionsViewDate( Lang );
				OptionsViewDate.Default = Global.Settings.DateFormat;
				ColumnRelationship.SetLang( Lang );
				InitializeComponent();
				// Text holds the caption set by InitializeComponent, so this assignment must
				// follow that call.
				ApplicationName = Text;
				Init();
				InitMenus();
				InitListViewShortcuts();
				// The recent-files list is built only when the settings already contain entries.
				if ( recFiles.items.Count > 0 )
					ConstructRecent();

				mClipboardString = new StringBuilder();

				//default view
				activeView = new SGanttChart();
				// The Gantt chart fills the upper panel. Collapsing Panel2 hides the lower panel,
				// so the window starts unsplit with no lower view.
				activeView.Dock = DockStyle.Fill;
				upperViewPanel.Controls.Add( activeView );
				activeView.Parent = upperViewPanel;
				upperView = activeView;
				viewContainer.Panel2Collapsed = true;

				SetLanguage( false );
				InitToolBarStandard();
				// A dummy file is opened only when there is no command-line file and the last file
				// will not be reopened. For example, with cmdFile null, OpenLastFileOnStartup true
				// and no recent items, the dummy opens. With two recent items, it is skipped and
				// the later call opens items[0].
				if ( ( cmdFile == null || cmdFile == string.Empty ) &&
							( !recFiles.OpenLastFileOnStartup || recFiles.items.Count == 0 ) )
					FileOpenDummy();
				// The start form is closed after all controls are built and before any real file
				// is loaded.
				if ( StartForm != null )
					StartForm.Close();
				// When the command-line file opens (mppIsOpen is true), the print option is
				// applied and the constructor returns. If it does not open, control falls through
				// to the recent-file check below.
				if ( cmdFile != "" && cmdFile != null )
				{
					FileOpen( cmdFile, string.Empty );
					if ( mppIsOpen )
					{
						if ( cmdOption == 1 )
							menuFilePrint_Click( null, null );
						if ( cmdOption == 2 )
							menuFilePrint_Click( null, null, false, cmdPath );
						// Returning here skips the recent-file open, so a command-line file is
						// never replaced by the last-used one.
						return;
					}
				}
				// items[0] is taken as the most recent entry. This line is also reached after a
				// command-line file fails to open.
				if ( recFiles.OpenLastFileOnStartup && recFiles.items.Count > 0 )
					FileOpen( recFiles.items[0].ToString(), string.Empty );
			}
			catch ( Exception e )
			{
				// Any exception during start-up is reported through ErrorHandler.ShowError with
				// the class and method names. The constructor then returns normally, with the form
				// only as far set up as the failing step allowed.
				ErrorHandler.ShowError( "MainSolo", "MainSolo", e );
			}
		}

		#endregion

		#region dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose call (disposing true) and only if
			// the designer created it. The base Form then releases its own resources.
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion
	}
}
