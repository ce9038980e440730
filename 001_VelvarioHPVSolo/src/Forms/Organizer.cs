/*
 * Dialog that moves views, tables, filters, calendars and groups between two project files shown
 * side by side, one tab per item kind, each tab holding a left and right list whose file is picked
 * in a combo. The constructor loads localized strings, then builds the shared Files list and fills
 * every combo. Selecting a file calls the matching Set?Items method, which stores it in FileLeft
 * or FileRight and refills that list. ActiveLeft, set by list clicks, picks the source side for
 * copy, rename and delete. Each change passes a Check* guard, then asks Global.app to rebuild its
 * own state.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using System.Windows.Forms.Design;
using System.Drawing.Imaging;

using Velvario;
using Velvario.HPV7.Mpp;
using Velvario.Print;


namespace Velvario.HPV_Solo.Forms
{
    // ********************************************************************************** 
    public class Organizer : Form
    {
        /// <summary>
        /// Set once from the constructor argument before Set runs. When true, the left combos are
        /// disabled, delete buttons are hidden, copy and cancel buttons use the upgrade captions,
        /// and the list click handlers enable copying only when the left side is active.
        /// </summary>
        private bool UpgradeMode;
        
        /// <summary>
        /// Every OFile entry offered in the ten file combos. It is built once in SetFiles and
        /// sorted, and the same object references are placed in every combo. This matters because
        /// the Set* methods compare SelectedItem against FileLeft and FileRight by reference.
        /// </summary>
        private ArrayList Files;
        /// <summary>
        /// File shown on the left side. Every Set?Items call with bLeft true overwrites it. Because
        /// all five tabs share this field, switching tabs keeps the same pair of files on screen,
        /// and the copy and rename handlers read it as the source or destination.
        /// </summary>
        private OFile FileLeft;
        /// <summary>
        /// File shown on the right side. It is updated the same way as FileLeft, but only when
        /// Set?Items is called with bLeft false.
        /// </summary>
        private OFile FileRight;

        /// <summary>
        /// Copy caption when the left list is active. It is built in SetLanguage as the localized
        /// copy word followed by " &gt;&gt;". SetViews and the other tab setters restore it,
        /// because switching tabs resets ActiveLeft to true.
        /// </summary>
        private string sCopyL;
        /// <summary>
        /// Copy caption shown after a right-list click outside upgrade mode: "&lt;&lt; " plus the
        /// localized copy word, so the arrow points from right to left.
        /// </summary>
        private string sCopyR;
        /// <summary>
        /// Copy caption used in upgrade mode: the localized upgrade word plus " &gt;&gt;". The
        /// arrow always points left to right because upgrade mode only copies in that direction.
        /// </summary>
        private string sCopyU;
        /// <summary>
        /// Cancel caption used before anything has changed.
        /// </summary>
        private string sCancel;
        /// <summary>
        /// Caption taken from the print preview close key. Cancel buttons switch to it in upgrade
        /// mode, and also once bClose is set by the first copy, rename or delete.
        /// </summary>
        private string sCancelU;

        /// <summary>
        /// Template for the "available in" labels. SetLanguage replaces its $ITEMS$ placeholder
        /// with the plural item name of each tab.
        /// </summary>
        private string sAvailable;

        /// <summary>
        /// Warning shown by CheckFiles when the source and destination are the same file entry.
        /// </summary>
        private string sCopyMsg;
        /// <summary>
        /// Delete confirmation template. The $NAME$ placeholder is replaced with the selected item
        /// name before the Yes/No box is shown.
        /// </summary>
        private string sDeleteMsg;
        /// <summary>
        /// Shown while renaming when the new name already belongs to another item of the same kind.
        /// $NAME$ receives the rejected name, and the rename dialog then reopens.
        /// </summary>
        private string sRenameMsg;
        /// <summary>
        /// Shown by CheckView when the view is displayed in one of the main window panes. $VIEW$ is
        /// replaced with the view name.
        /// </summary>
        private string sInUseViewMsg;
        /// <summary>
        /// Shown by CheckView when renaming or deleting the default Gantt view of an XML file.
        /// </summary>
        private string sDefaultViewMsg;
        /// <summary>
        /// Shown by CheckFilter when the selected filter has IsNoFilter set. Such an entry cannot
        /// be copied, renamed or deleted.
        /// </summary>
        private string sFilterMsg;
        /// <summary>
        /// Shown by CheckGroup for an entry with IsNoGroup set. $GROUP$ is replaced with its name.
        /// </summary>
        private string sGroupMsg;
        /// <summary>
        /// Shown by CheckTable when the table is displayed in a visible pane of the open file.
        /// $TABLE$ is replaced with the table name.
        /// </summary>
        private string sInUseTableMsg;
        /// <summary>
        /// Shown by CheckCalendar when the selected calendar has UniqueID 1. That calendar is
        /// refused for rename and delete.
        /// </summary>
        private string sCalendarMsg;

        /// <summary>
        /// Plural names, copied from the localized tab captions in SetLanguage. They fill the
        /// $ITEMS$ slot of sAvailable.
        /// </summary>
        private string sCalendars;
        private string sFilters;
        private string sGroups;
        private string sTables;
        private string sViews;

        /// <summary>
        /// Singular names passed to the OrganizerCopy and OrganizerRename dialogs as the item kind.
        /// For tables, filters and groups they are prefixed with sTask or sResource.
        /// </summary>
        private string sCalendar;
        private string sFilter;
        private string sGroup;
        private string sTable;
        private string sView;

        /// <summary>
        /// Localized task and resource words, lower-cased and ending in a space. They can be
        /// prefixed directly to a singular name, e.g. sTask + sTable.
        /// </summary>
        private string sTask;
        private string sResource;

        /// <summary>
        /// Container disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Holds only the five pages tabPageViews, tabPageTables, tabPageFilters, tabPageCalendars
        /// and tabPageGroups. Its SelectedIndexChanged handler refreshes whichever page becomes
        /// visible.
        /// </summary>
        private TabControl tabControl;
        /// <summary>
        /// Page whose two lists show the views of FileLeft and FileRight. Its combos, lists and
        /// buttons are wired in InitializeComponent to cbFilesL/cbFilesR, lbVItemsL/R and the
        /// buttonV* handlers.
        /// </summary>
        private TabPage tabPageViews;
        private ComboBox cbVFilesR;
        private ComboBox cbVFilesL;
        private Button buttonVDelete;
        private Button buttonVRename;
        private Button buttonVCancel;
        private Button buttonVCopy;
        /// <summary>
        /// Sorted listbox, so views appear alphabetically regardless of the order of
        /// oFile.Views.Values.
        /// </summary>
        private ListBox lbVItemsR;
        private ListBox lbVItemsL;
        private Label lblVFileL;
        private Label lblVFileR;
        private Label lblVAvailL;
        private Label lblVAvailR;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private ComboBox comboBox3;
        private ComboBox comboBox4;
        private Button button5;
        private Button button6;
        private Button button7;
        private Button button8;
        private ListBox listBox3;
        private ListBox listBox4;
        
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private ComboBox comboBox7;
        private ComboBox comboBox8;
        private Button button13;
        private Button button14;
        private Button button15;
        private Button button16;
        private ListBox listBox7;
        private ListBox listBox8;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private Label label17;
        private Label label18;
        private Label label19;
        private Label label20;
        private ComboBox comboBox9;
        private ComboBox comboBox10;
        private Button button17;
        private Button button18;
        private Button button19;
        private Button button20;
        private ListBox listBox9;
        private ListBox listBox10;
        private TabPage tabPage5;
        private TabPage tabPage6;
        private Label label21;
        private Label label22;
        private Label label23;
        private Label label24;
        private ComboBox comboBox11;
        private ComboBox comboBox12;
        private Button button21;
        private Button button22;
        private Button button23;
        private Button button24;
        private ListBox listBox11;
        private ListBox listBox12;
        private TabPage tabPage7;
        private TabPage tabPage8;
        private TabPage tabPage9;
        private Label label25;
        private Label label26;
        private Label label27;
        private Label label28;
        private ComboBox comboBox13;
        private ComboBox comboBox14;
        private Button button25;
        private Button button26;
        private Button button27;
        private Button button28;
        private ListBox listBox13;
        private ListBox listBox14;
        private TabPage tabPage10;
        /// <summary>
        /// Calendars page. Its lists are refilled by SetCItems; the listboxes sort calendars by
        /// their display text.
        /// </summary>
        private TabPage tabPageCalendars;
        private ComboBox cbCFilesR;
        private ComboBox cbCFilesL;
        private Button buttonCDelete;
        private Button buttonCRename;
        private Button buttonCCancel;
        private Button buttonCCopy;
        private ListBox lbCItemsR;
        private ListBox lbCItemsL;
        private Label lblCFileL;
        private Label lblCFileR;
        private Label lblCAvailL;
        private Label lblCAvailR;
        /// <summary>
        /// Tables page. A Task/Resource radio pair on it decides which kind of table SetTItems
        /// lists.
        /// </summary>
        private TabPage tabPageTables;
        private ComboBox cbTFilesR;
        private ComboBox cbTFilesL;
        private Button buttonTDelete;
        private Button buttonTRename;
        private Button buttonTCancel;
        private Button buttonTCopy;
        private ListBox lbTItemsR;
        private ListBox lbTItemsL;
        private Label lblTFileL;
        private Label lblTFileR;
        private Label lblTAvailL;
        private Label lblTAvailR;
        private TabPage tabPage11;
        private ComboBox comboBox5;
        private ComboBox comboBox6;
        private Button button9;
        private Button button10;
        private Button button11;
        private Button button12;
        private ListBox listBox5;
        private ListBox listBox6;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private TabPage tabPage12;
        private RadioButton radioButton7;
        private RadioButton radioButton8;
        private Label label41;
        private Label label42;
        private Label label43;
        private Label label44;
        private ComboBox comboBox15;
        private ComboBox comboBox16;
        private Button button41;
        private Button button42;
        private Button button43;
        private Button button44;
        private ListBox listBox21;
        private ListBox listBox22;
        private TabPage tabPage13;
        private RadioButton radioButton9;
        private RadioButton radioButton10;
        private Label label45;
        private Label label46;
        private Label label47;
        private Label label48;
        private ComboBox comboBox21;
        private ComboBox comboBox22;
        private Button button45;
        private Button button46;
        private Button button47;
        private Button button48;
        private ListBox listBox23;
        private ListBox listBox24;
        private TabPage tabPage14;
        private ComboBox comboBox23;
        private ComboBox comboBox24;
        private Button button49;
        private Button button50;
        private Button button51;
        private Button button52;
        private ListBox listBox25;
        private ListBox listBox26;
        private Label label49;
        private Label label50;
        private Label label51;
        private Label label52;
        private TabPage tabPage15;
        private RadioButton radioButton11;
        private RadioButton radioButton12;
        private Label label53;
        private Label label54;
        private Label label55;
        private Label label56;
        private ComboBox comboBox25;
        private ComboBox comboBox26;
        private Button button53;
        private Button button54;
        private Button button55;
        private Button button56;
        private ListBox listBox27;
        private ListBox listBox28;

        /// <summary>
        /// Has no handler of its own. Checking it unchecks rbTTask, and that raises
        /// rbTTask_CheckedChanged, so one handler covers both directions of the switch.
        /// </summary>
        private RadioButton rbTResource;
        /// <summary>
        /// Checked by default, so each tables list starts with task tables.
        /// </summary>
        private RadioButton rbTTask;
        /// <summary>
        /// Groups page. Its lists are filled by SetGItems, which orders items with GroupsComparer
        /// instead of the listbox sort.
        /// </summary>
        private TabPage tabPageGroups;
        private RadioButton rbGResource;
        private RadioButton rbGTask;
        private ComboBox cbGFilesR;
        private ComboBox cbGFilesL;
        private Button buttonGDelete;
        private Button buttonGRename;
        private Button buttonGCancel;
        private Button buttonGCopy;
        private ListBox lbGItemsR;
        private ListBox lbGItemsL;
        private Label lblGFileL;
        private Label lblGFileR;
        private Label lblGAvailL;
        private Label lblGAvailR;
        /// <summary>
        /// Filters page. SetFItems fills its lists and turns off the listbox sort so that
        /// FiltersComparer order is kept.
        /// </summary>
        private TabPage tabPageFilters;
        /// <summary>
        /// Read by SetFItems and by ExistsFilter calls. Only rbFTask has a CheckedChanged handler,
        /// which fires for both directions of the switch.
        /// </summary>
        private RadioButton rbFResource;
        private RadioButton rbFTask;
        private ComboBox cbFFilesR;
        private ComboBox cbFFilesL;
        private Button buttonFDelete;
        private Button buttonFRename;
        private Button buttonFCancel;
        private Button buttonFCopy;
        private ListBox lbFItemsR;
        private ListBox lbFItemsL;
        private Label lblFFileL;
        private Label lblFFileR;
        private Label lblFAvailL;
        private Label lblFAvailR;

        /// <summary>
        /// Becomes true after the first successful copy, rename or delete and is never reset. From
        /// then on every Set?Items call shows the close caption on that tab's cancel button.
        /// </summary>
        private bool bClose;

        /// <summary>
        /// True when the left list was last clicked, and reset to true on every tab change. The
        /// copy handlers use it to choose source and destination; rename and delete use it to pick
        /// which side's file and selection to act on.
        /// </summary>
        private bool ActiveLeft = true;

        // ********************************************************************************** 
        protected override void Dispose( bool disposing )
        {
            // Disposes the component container only on an explicit dispose, not during
            // finalization.
            if ( disposing ) if ( components != null ) components.Dispose();
            base.Dispose( disposing );
        }

        // ********************************************************************************** 
        // ================================================================= InitializeComponent 
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageViews = new System.Windows.Forms.TabPage();
            this.cbVFilesR = new System.Windows.Forms.ComboBox();
            this.cbVFilesL = new System.Windows.Forms.ComboBox();
            this.buttonVDelete = new System.Windows.Forms.Button();
            this.buttonVRename = new System.Windows.Forms.Button();
            this.buttonVCancel = new System.Windows.Forms.Button();
            this.buttonVCopy = new System.Windows.Forms.Button();
            this.lbVItemsR = new System.Windows.Forms.ListBox();
            this.lbVItemsL = new System.Windows.Forms.ListBox();
            this.lblVFileL = new System.Windows.Forms.Label();
            this.lblVFileR = new System.Windows.Forms.Label();
            this.lblVAvailL = new System.Windows.Forms.Label();
            this.lblVAvailR = new System.Windows.Forms.Label();
            this.tabPageTables = new System.Windows.Forms.TabPage();
            this.rbTResource = new System.Windows.Forms.RadioButton();
            this.rbTTask = new System.Windows.Forms.RadioButton();
            this.cbTFilesR = new System.Windows.Forms.ComboBox();
            this.cbTFilesL = new System.Windows.Forms.ComboBox();
            this.buttonTDelete = new System.Windows.Forms.Button();
            this.buttonTRename = new System.Windows.Forms.Button();
            this.buttonTCancel = new System.Windows.Forms.Button();
            this.buttonTCopy = new System.Windows.Forms.Button();
            this.lbTItemsR = new System.Windows.Forms.ListBox();
            this.lbTItemsL = new System.Windows.Forms.ListBox();
            this.lblTFileL = new System.Windows.Forms.Label();
            this.lblTFileR = new System.Windows.Forms.Label();
            this.lblTAvailL = new System.Windows.Forms.Label();
            this.lblTAvailR = new System.Windows.Forms.Label();
            this.tabPageFilters = new System.Windows.Forms.TabPage();
            this.rbFResource = new System.Windows.Forms.RadioButton();
            this.rbFTask = new System.Windows.Forms.RadioButton();
            this.cbFFilesR = new System.Windows.Forms.ComboBox();
            this.cbFFilesL = new System.Windows.Forms.ComboBox();
            this.buttonFDelete = new System.Windows.Forms.Button();
            this.buttonFRename = new System.Windows.Forms.Button();
            this.buttonFCancel = new System.Windows.Forms.Button();
            this.buttonFCopy = new System.Windows.Forms.Button();
            this.lbFItemsR = new System.Windows.Forms.ListBox();
            this.lbFItemsL = new System.Windows.Forms.ListBox();
            this.lblFFileL = new System.Windows.Forms.Label();
            this.lblFFileR = new System.Windows.Forms.Label();
            this.lblFAvailL = new System.Windows.Forms.Label();
            this.lblFAvailR = new System.Windows.Forms.Label();
            this.tabPageCalendars = new System.Windows.Forms.TabPage();
            this.cbCFilesR = new System.Windows.Forms.ComboBox();
            this.cbCFilesL = new System.Windows.Forms.ComboBox();
            this.buttonCDelete = new System.Windows.Forms.Button();
            this.buttonCRename = new System.Windows.Forms.Button();
            this.buttonCCancel = new System.Windows.Forms.Button();
            this.buttonCCopy = new System.Windows.Forms.Button();
            this.lbCItemsR = new System.Windows.Forms.ListBox();
            this.lbCItemsL = new System.Windows.Forms.ListBox();
            this.lblCFileL = new System.Windows.Forms.Label();
            this.lblCFileR = new System.Windows.Forms.Label();
            this.lblCAvailL = new System.Windows.Forms.Label();
            this.lblCAvailR = new System.Windows.Forms.Label();
            this.tabPageGroups = new System.Windows.Forms.TabPage();
            this.rbGResource = new System.Windows.Forms.RadioButton();
            this.rbGTask = new System.Windows.Forms.RadioButton();
            this.cbGFilesR = new System.Windows.Forms.ComboBox();
            this.cbGFilesL = new System.Windows.Forms.ComboBox();
            this.buttonGDelete = new System.Windows.Forms.Button();
            this.buttonGRename = new System.Windows.Forms.Button();
            this.buttonGCancel = new System.Windows.Forms.Button();
            this.buttonGCopy = new System.Windows.Forms.Button();
            this.lbGItemsR = new System.Windows.Forms.ListBox();
            this.lbGItemsL = new System.Windows.Forms.ListBox();
            this.lblGFileL = new System.Windows.Forms.Label();
            this.lblGFileR = new System.Windows.Forms.Label();
            this.lblGAvailL = new System.Windows.Forms.Label();
            this.lblGAvailR = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.listBox3 = new System.Windows.Forms.ListBox();
            this.listBox4 = new System.Windows.Forms.ListBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.comboBox7 = new System.Windows.Forms.ComboBox();
            this.comboBox8 = new System.Windows.Forms.ComboBox();
            this.button13 = new System.Windows.Forms.Button();
            this.button14 = new System.Windows.Forms.Button();
            this.button15 = new System.Windows.Forms.Button();
            this.button16 = new System.Windows.Forms.Button();
            this.listBox7 = new System.Windows.Forms.ListBox();
            this.listBox8 = new System.Windows.Forms.ListBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.comboBox9 = new System.Windows.Forms.ComboBox();
            this.comboBox10 = new System.Windows.Forms.ComboBox();
            this.button17 = new System.Windows.Forms.Button();
            this.button18 = new System.Windows.Forms.Button();
            this.button19 = new System.Windows.Forms.Button();
            this.button20 = new System.Windows.Forms.Button();
            this.listBox9 = new System.Windows.Forms.ListBox();
            this.listBox10 = new System.Windows.Forms.ListBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.comboBox11 = new System.Windows.Forms.ComboBox();
            this.comboBox12 = new System.Windows.Forms.ComboBox();
            this.button21 = new System.Windows.Forms.Button();
            this.button22 = new System.Windows.Forms.Button();
            this.button23 = new System.Windows.Forms.Button();
            this.button24 = new System.Windows.Forms.Button();
            this.listBox11 = new System.Windows.Forms.ListBox();
            this.listBox12 = new System.Windows.Forms.ListBox();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.comboBox13 = new System.Windows.Forms.ComboBox();
            this.comboBox14 = new System.Windows.Forms.ComboBox();
            this.button25 = new System.Windows.Forms.Button();
            this.button26 = new System.Windows.Forms.Button();
            this.button27 = new System.Windows.Forms.Button();
            this.button28 = new System.Windows.Forms.Button();
            this.listBox13 = new System.Windows.Forms.ListBox();
            this.listBox14 = new System.Windows.Forms.ListBox();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.tabPage11 = new System.Windows.Forms.TabPage();
            this.comboBox5 = new System.Windows.Forms.ComboBox();
            this.comboBox6 = new System.Windows.Forms.ComboBox();
            this.button9 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.button12 = new System.Windows.Forms.Button();
            this.listBox5 = new System.Windows.Forms.ListBox();
            this.listBox6 = new System.Windows.Forms.ListBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tabPage12 = new System.Windows.Forms.TabPage();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.comboBox15 = new System.Windows.Forms.ComboBox();
            this.comboBox16 = new System.Windows.Forms.ComboBox();
            this.button41 = new System.Windows.Forms.Button();
            this.button42 = new System.Windows.Forms.Button();
            this.button43 = new System.Windows.Forms.Button();
            this.button44 = new System.Windows.Forms.Button();
            this.listBox21 = new System.Windows.Forms.ListBox();
            this.listBox22 = new System.Windows.Forms.ListBox();
            this.tabPage13 = new System.Windows.Forms.TabPage();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.radioButton10 = new System.Windows.Forms.RadioButton();
            this.label45 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.comboBox21 = new System.Windows.Forms.ComboBox();
            this.comboBox22 = new System.Windows.Forms.ComboBox();
            this.button45 = new System.Windows.Forms.Button();
            this.button46 = new System.Windows.Forms.Button();
            this.button47 = new System.Windows.Forms.Button();
            this.button48 = new System.Windows.Forms.Button();
            this.listBox23 = new System.Windows.Forms.ListBox();
            this.listBox24 = new System.Windows.Forms.ListBox();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.comboBox23 = new System.Windows.Forms.ComboBox();
            this.comboBox24 = new System.Windows.Forms.ComboBox();
            this.button49 = new System.Windows.Forms.Button();
            this.button50 = new System.Windows.Forms.Button();
            this.button51 = new System.Windows.Forms.Button();
            this.button52 = new System.Windows.Forms.Button();
            this.listBox25 = new System.Windows.Forms.ListBox();
            this.listBox26 = new System.Windows.Forms.ListBox();
            this.label49 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.tabPage15 = new System.Windows.Forms.TabPage();
            this.radioButton11 = new System.Windows.Forms.RadioButton();
            this.radioButton12 = new System.Windows.Forms.RadioButton();
            this.label53 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.comboBox25 = new System.Windows.Forms.ComboBox();
            this.comboBox26 = new System.Windows.Forms.ComboBox();
            this.button53 = new System.Windows.Forms.Button();
            this.button54 = new System.Windows.Forms.Button();
            this.button55 = new System.Windows.Forms.Button();
            this.button56 = new System.Windows.Forms.Button();
            this.listBox27 = new System.Windows.Forms.ListBox();
            this.listBox28 = new System.Windows.Forms.ListBox();
            this.tabControl.SuspendLayout();
            this.tabPageViews.SuspendLayout();
            this.tabPageTables.SuspendLayout();
            this.tabPageFilters.SuspendLayout();
            this.tabPageCalendars.SuspendLayout();
            this.tabPageGroups.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.tabPage11.SuspendLayout();
            this.tabPage12.SuspendLayout();
            this.tabPage13.SuspendLayout();
            this.tabPage14.SuspendLayout();
            this.tabPage15.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageViews);
            this.tabControl.Controls.Add(this.tabPageTables);
            this.tabControl.Controls.Add(this.tabPageFilters);
            this.tabControl.Controls.Add(this.tabPageCalendars);
            this.tabControl.Controls.Add(this.tabPageGroups);
            this.tabControl.ItemSize = new System.Drawing.Size(219, 20);
            this.tabControl.Location = new System.Drawing.Point( 5, 10 );
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size( 662, 309 );
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageViews
            // 
            this.tabPageViews.Controls.Add(this.cbVFilesR);
            this.tabPageViews.Controls.Add(this.cbVFilesL);
            this.tabPageViews.Controls.Add(this.buttonVDelete);
            this.tabPageViews.Controls.Add(this.buttonVRename);
            this.tabPageViews.Controls.Add(this.buttonVCancel);
            this.tabPageViews.Controls.Add(this.buttonVCopy);
            this.tabPageViews.Controls.Add(this.lbVItemsR);
            this.tabPageViews.Controls.Add(this.lbVItemsL);
            this.tabPageViews.Controls.Add(this.lblVFileL);
            this.tabPageViews.Controls.Add(this.lblVFileR);
            this.tabPageViews.Controls.Add(this.lblVAvailL);
            this.tabPageViews.Controls.Add(this.lblVAvailR);
            this.tabPageViews.Location = new System.Drawing.Point( 4, 44 );
            this.tabPageViews.Name = "tabPageViews";
            this.tabPageViews.Size = new System.Drawing.Size( 654, 261 );
            this.tabPageViews.TabIndex = 0;
            this.tabPageViews.Text = "Views";
            this.tabPageViews.UseVisualStyleBackColor = true;
            // 
            // cbVFilesR
            // 
            this.cbVFilesR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVFilesR.FormattingEnabled = true;
            this.cbVFilesR.Location = new System.Drawing.Point( 380, 232 );
            this.cbVFilesR.Name = "cbVFilesR";
            this.cbVFilesR.Size = new System.Drawing.Size( 268, 21 );
            this.cbVFilesR.TabIndex = 7;
            this.cbVFilesR.SelectedIndexChanged += new System.EventHandler(this.cbFilesR_SelectedIndexChanged);
            // 
            // cbVFilesL
            // 
            this.cbVFilesL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVFilesL.FormattingEnabled = true;
            this.cbVFilesL.Location = new System.Drawing.Point( 6, 232 );
            this.cbVFilesL.Name = "cbVFilesL";
            this.cbVFilesL.Size = new System.Drawing.Size( 268, 21 );
            this.cbVFilesL.TabIndex = 6;
            this.cbVFilesL.SelectedIndexChanged += new System.EventHandler(this.cbFilesL_SelectedIndexChanged);
            // 
            // buttonVDelete
            // 
            this.buttonVDelete.Location = new System.Drawing.Point( 283, 152 );
            this.buttonVDelete.Name = "buttonVDelete";
            this.buttonVDelete.Size = new System.Drawing.Size( 90, 23 );
            this.buttonVDelete.TabIndex = 5;
            this.buttonVDelete.Text = "&Delete...";
            this.buttonVDelete.UseVisualStyleBackColor = true;
            this.buttonVDelete.Click += new System.EventHandler(this.buttonVDelete_Click);
            // 
            // buttonVRename
            // 
            this.buttonVRename.Location = new System.Drawing.Point( 283, 124 );
            this.buttonVRename.Name = "buttonVRename";
            this.buttonVRename.Size = new System.Drawing.Size( 90, 23 );
            this.buttonVRename.TabIndex = 4;
            this.buttonVRename.Text = "Re&name...";
            this.buttonVRename.UseVisualStyleBackColor = true;
            this.buttonVRename.Click += new System.EventHandler(this.buttonVRename_Click);
            // 
            // buttonVCancel
            // 
            this.buttonVCancel.Location = new System.Drawing.Point( 283, 90 );
            this.buttonVCancel.Name = "buttonVCancel";
            this.buttonVCancel.Size = new System.Drawing.Size( 90, 23 );
            this.buttonVCancel.TabIndex = 3;
            this.buttonVCancel.Text = "Cancel";
            this.buttonVCancel.UseVisualStyleBackColor = true;
            this.buttonVCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonVCopy
            // 
            this.buttonVCopy.Location = new System.Drawing.Point( 282, 60 );
            this.buttonVCopy.Name = "buttonVCopy";
            this.buttonVCopy.Size = new System.Drawing.Size( 90, 23 );
            this.buttonVCopy.TabIndex = 2;
            this.buttonVCopy.Text = "&Copy >>";
            this.buttonVCopy.UseVisualStyleBackColor = true;
            this.buttonVCopy.Click += new System.EventHandler(this.buttonVCopy_Click);
            // 
            // lbVItemsR
            // 
            this.lbVItemsR.FormattingEnabled = true;
            this.lbVItemsR.Location = new System.Drawing.Point( 380, 50 );
            this.lbVItemsR.Name = "lbVItemsR";
            this.lbVItemsR.ScrollAlwaysVisible = true;
            this.lbVItemsR.Size = new System.Drawing.Size( 268, 160 );
            this.lbVItemsR.Sorted = true;
            this.lbVItemsR.TabIndex = 1;
            this.lbVItemsR.Click += new System.EventHandler(this.lbVItemsR_Click);
            // 
            // lbVItemsL
            // 
            this.lbVItemsL.FormattingEnabled = true;
            this.lbVItemsL.Location = new System.Drawing.Point( 6, 49 );
            this.lbVItemsL.Name = "lbVItemsL";
            this.lbVItemsL.ScrollAlwaysVisible = true;
            this.lbVItemsL.Size = new System.Drawing.Size( 268, 160 );
            this.lbVItemsL.Sorted = true;
            this.lbVItemsL.TabIndex = 0;
            this.lbVItemsL.Click += new System.EventHandler(this.lbVItemsL_Click);
            // 
            // lblVFileL
            // 
            this.lblVFileL.AutoSize = true;
            this.lblVFileL.Location = new System.Drawing.Point( 6, 34 );
            this.lblVFileL.Name = "lblVFileL";
            this.lblVFileL.Size = new System.Drawing.Size( 0, 13 );
            this.lblVFileL.TabIndex = 10;
            // 
            // lblVFileR
            // 
            this.lblVFileR.AutoSize = true;
            this.lblVFileR.Location = new System.Drawing.Point( 365, 34 );
            this.lblVFileR.Name = "lblVFileR";
            this.lblVFileR.Size = new System.Drawing.Size( 0, 13 );
            this.lblVFileR.TabIndex = 11;
            // 
            // lblVAvailL
            // 
            this.lblVAvailL.AutoSize = true;
            this.lblVAvailL.Location = new System.Drawing.Point( 6, 216 );
            this.lblVAvailL.Name = "lblVAvailL";
            this.lblVAvailL.Size = new System.Drawing.Size( 94, 13 );
            this.lblVAvailL.TabIndex = 8;
            this.lblVAvailL.Text = "Views available in:";
            this.lblVAvailL.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblVAvailR
            // 
            this.lblVAvailR.AutoSize = true;
            this.lblVAvailR.Location = new System.Drawing.Point( 380, 216 );
            this.lblVAvailR.Name = "lblVAvailR";
            this.lblVAvailR.Size = new System.Drawing.Size( 94, 13 );
            this.lblVAvailR.TabIndex = 9;
            this.lblVAvailR.Text = "Views available in:";
            this.lblVAvailR.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tabPageTables
            // 
            this.tabPageTables.Controls.Add(this.rbTResource);
            this.tabPageTables.Controls.Add(this.rbTTask);
            this.tabPageTables.Controls.Add(this.cbTFilesR);
            this.tabPageTables.Controls.Add(this.cbTFilesL);
            this.tabPageTables.Controls.Add(this.buttonTDelete);
            this.tabPageTables.Controls.Add(this.buttonTRename);
            this.tabPageTables.Controls.Add(this.buttonTCancel);
            this.tabPageTables.Controls.Add(this.buttonTCopy);
            this.tabPageTables.Controls.Add(this.lbTItemsR);
            this.tabPageTables.Controls.Add(this.lbTItemsL);
            this.tabPageTables.Controls.Add(this.lblTFileL);
            this.tabPageTables.Controls.Add(this.lblTFileR);
            this.tabPageTables.Controls.Add(this.lblTAvailL);
            this.tabPageTables.Controls.Add(this.lblTAvailR);
            this.tabPageTables.Location = new System.Drawing.Point( 4, 44 );
            this.tabPageTables.Name = "tabPageTables";
            this.tabPageTables.Size = new System.Drawing.Size( 654, 261 );
            this.tabPageTables.TabIndex = 10;
            this.tabPageTables.Text = "Tables";
            this.tabPageTables.UseVisualStyleBackColor = true;
            // 
            // rbTResource
            // 
            this.rbTResource.AutoSize = true;
            this.rbTResource.Location = new System.Drawing.Point( 90, 13 );
            this.rbTResource.Name = "rbTResource";
            this.rbTResource.Size = new System.Drawing.Size( 70, 17 );
            this.rbTResource.TabIndex = 15;
            this.rbTResource.Text = "&Resource";
            this.rbTResource.UseVisualStyleBackColor = true;
            // 
            // rbTTask
            // 
            this.rbTTask.AutoSize = true;
            this.rbTTask.Checked = true;
            this.rbTTask.Location = new System.Drawing.Point( 6, 13 );
            this.rbTTask.Name = "rbTTask";
            this.rbTTask.Size = new System.Drawing.Size( 47, 17 );
            this.rbTTask.TabIndex = 14;
            this.rbTTask.TabStop = true;
            this.rbTTask.Text = "T&ask";
            this.rbTTask.UseVisualStyleBackColor = true;
            this.rbTTask.CheckedChanged += new System.EventHandler(this.rbTTask_CheckedChanged);
            // 
            // cbTFilesR
            // 
            this.cbTFilesR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTFilesR.FormattingEnabled = true;
            this.cbTFilesR.Location = new System.Drawing.Point( 380, 232 );
            this.cbTFilesR.Name = "cbTFilesR";
            this.cbTFilesR.Size = new System.Drawing.Size( 268, 21 );
            this.cbTFilesR.TabIndex = 7;
            this.cbTFilesR.SelectedIndexChanged += new System.EventHandler(this.cbTFilesR_SelectedIndexChanged);
            // 
            // cbTFilesL
            // 
            this.cbTFilesL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTFilesL.FormattingEnabled = true;
            this.cbTFilesL.Location = new System.Drawing.Point( 6, 232 );
            this.cbTFilesL.Name = "cbTFilesL";
            this.cbTFilesL.Size = new System.Drawing.Size( 268, 21 );
            this.cbTFilesL.TabIndex = 6;
            this.cbTFilesL.SelectedIndexChanged += new System.EventHandler(this.cbTFilesL_SelectedIndexChanged);
            // 
            // buttonTDelete
            // 
            this.buttonTDelete.Location = new System.Drawing.Point( 283, 152 );
            this.buttonTDelete.Name = "buttonTDelete";
            this.buttonTDelete.Size = new System.Drawing.Size( 90, 23 );
            this.buttonTDelete.TabIndex = 5;
            this.buttonTDelete.Text = "&Delete...";
            this.buttonTDelete.UseVisualStyleBackColor = true;
            this.buttonTDelete.Click += new System.EventHandler(this.buttonTDelete_Click);
            // 
            // buttonTRename
            // 
            this.buttonTRename.Location = new System.Drawing.Point( 283, 124 );
            this.buttonTRename.Name = "buttonTRename";
            this.buttonTRename.Size = new System.Drawing.Size( 90, 23 );
            this.buttonTRename.TabIndex = 4;
            this.buttonTRename.Text = "Re&name...";
            this.buttonTRename.UseVisualStyleBackColor = true;
            this.buttonTRename.Click += new System.EventHandler(this.buttonTRename_Click);
            // 
            // buttonTCancel
            // 
            this.buttonTCancel.Location = new System.Drawing.Point( 283, 90 );
            this.buttonTCancel.Name = "buttonTCancel";
            this.buttonTCancel.Size = new System.Drawing.Size( 90, 23 );
            this.buttonTCancel.TabIndex = 3;
            this.buttonTCancel.Text = "Cancel";
            this.buttonTCancel.UseVisualStyleBackColor = true;
            this.buttonTCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonTCopy
            // 
            this.buttonTCopy.Location = new System.Drawing.Point( 282, 60 );
            this.buttonTCopy.Name = "buttonTCopy";
            this.buttonTCopy.Size = new System.Drawing.Size( 90, 23 );
            this.buttonTCopy.TabIndex = 2;
            this.buttonTCopy.Text = "&Copy >>";
            this.buttonTCopy.UseVisualStyleBackColor = true;
            this.buttonTCopy.Click += new System.EventHandler(this.buttonTCopy_Click);
            // 
            // lbTItemsR
            // 
            this.lbTItemsR.FormattingEnabled = true;
            this.lbTItemsR.Location = new System.Drawing.Point( 380, 50 );
            this.lbTItemsR.Name = "lbTItemsR";
            this.lbTItemsR.ScrollAlwaysVisible = true;
            this.lbTItemsR.Size = new System.Drawing.Size( 268, 160 );
            this.lbTItemsR.Sorted = true;
            this.lbTItemsR.TabIndex = 1;
            this.lbTItemsR.Click += new System.EventHandler(this.lbTItemsR_Click);
            // 
            // lbTItemsL
            // 
            this.lbTItemsL.FormattingEnabled = true;
            this.lbTItemsL.Location = new System.Drawing.Point( 6, 49 );
            this.lbTItemsL.Name = "lbTItemsL";
            this.lbTItemsL.ScrollAlwaysVisible = true;
            this.lbTItemsL.Size = new System.Drawing.Size( 268, 160 );
            this.lbTItemsL.Sorted = true;
            this.lbTItemsL.TabIndex = 0;
            this.lbTItemsL.Click += new System.EventHandler(this.lbTItemsL_Click);
            // 
            // lblTFileL
            // 
            this.lblTFileL.AutoSize = true;
            this.lblTFileL.Location = new System.Drawing.Point( 6, 34 );
            this.lblTFileL.Name = "lblTFileL";
            this.lblTFileL.Size = new System.Drawing.Size( 0, 13 );
            this.lblTFileL.TabIndex = 10;
            // 
            // lblTFileR
            // 
            this.lblTFileR.AutoSize = true;
            this.lblTFileR.Location = new System.Drawing.Point( 365, 34 );
            this.lblTFileR.Name = "lblTFileR";
            this.lblTFileR.Size = new System.Drawing.Size( 0, 13 );
            this.lblTFileR.TabIndex = 11;
            // 
            // lblTAvailL
            // 
            this.lblTAvailL.AutoSize = true;
            this.lblTAvailL.Location = new System.Drawing.Point( 6, 216 );
            this.lblTAvailL.Name = "lblTAvailL";
            this.lblTAvailL.Size = new System.Drawing.Size( 98, 13 );
            this.lblTAvailL.TabIndex = 8;
            this.lblTAvailL.Text = "Tables available in:";
            this.lblTAvailL.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblTAvailR
            // 
            this.lblTAvailR.AutoSize = true;
            this.lblTAvailR.Location = new System.Drawing.Point( 380, 216 );
            this.lblTAvailR.Name = "lblTAvailR";
            this.lblTAvailR.Size = new System.Drawing.Size( 98, 13 );
            this.lblTAvailR.TabIndex = 9;
            this.lblTAvailR.Text = "Tables available in:";
            this.lblTAvailR.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tabPageFilters
            // 
            this.tabPageFilters.Controls.Add(this.rbFResource);
            this.tabPageFilters.Controls.Add(this.rbFTask);
            this.tabPageFilters.Controls.Add(this.cbFFilesR);
            this.tabPageFilters.Controls.Add(this.cbFFilesL);
            this.tabPageFilters.Controls.Add(this.buttonFDelete);
            this.tabPageFilters.Controls.Add(this.buttonFRename);
            this.tabPageFilters.Controls.Add(this.buttonFCancel);
            this.tabPageFilters.Controls.Add(this.buttonFCopy);
            this.tabPageFilters.Controls.Add(this.lbFItemsR);
            this.tabPageFilters.Controls.Add(this.lbFItemsL);
            this.tabPageFilters.Controls.Add(this.lblFFileL);
            this.tabPageFilters.Controls.Add(this.lblFFileR);
            this.tabPageFilters.Controls.Add(this.lblFAvailL);
            this.tabPageFilters.Controls.Add(this.lblFAvailR);
            this.tabPageFilters.Location = new System.Drawing.Point( 4, 44 );
            this.tabPageFilters.Name = "tabPageFilters";
            this.tabPageFilters.Size = new System.Drawing.Size( 654, 261 );
            this.tabPageFilters.TabIndex = 12;
            this.tabPageFilters.Text = "Filters";
            this.tabPageFilters.UseVisualStyleBackColor = true;
            // 
            // rbFResource
            // 
            this.rbFResource.AutoSize = true;
            this.rbFResource.Location = new System.Drawing.Point( 90, 13 );
            this.rbFResource.Name = "rbFResource";
            this.rbFResource.Size = new System.Drawing.Size( 70, 17 );
            this.rbFResource.TabIndex = 15;
            this.rbFResource.Text = "&Resource";
            this.rbFResource.UseVisualStyleBackColor = true;
            // 
            // rbFTask
            // 
            this.rbFTask.AutoSize = true;
            this.rbFTask.Checked = true;
            this.rbFTask.Location = new System.Drawing.Point( 6, 13 );
            this.rbFTask.Name = "rbFTask";
            this.rbFTask.Size = new System.Drawing.Size( 47, 17 );
            this.rbFTask.TabIndex = 14;
            this.rbFTask.TabStop = true;
            this.rbFTask.Text = "T&ask";
            this.rbFTask.UseVisualStyleBackColor = true;
            this.rbFTask.CheckedChanged += new System.EventHandler(this.rbFTask_CheckedChanged);
            // 
            // cbFFilesR
            // 
            this.cbFFilesR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFFilesR.FormattingEnabled = true;
            this.cbFFilesR.Location = new System.Drawing.Point( 380, 232 );
            this.cbFFilesR.Name = "cbFFilesR";
            this.cbFFilesR.Size = new System.Drawing.Size( 268, 21 );
            this.cbFFilesR.TabIndex = 7;
            this.cbFFilesR.SelectedIndexChanged += new System.EventHandler(this.cbFFilesR_SelectedIndexChanged);
            // 
            // cbFFilesL
            // 
            this.cbFFilesL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFFilesL.FormattingEnabled = true;
            this.cbFFilesL.Location = new System.Drawing.Point( 6, 232 );
            this.cbFFilesL.Name = "cbFFilesL";
            this.cbFFilesL.Size = new System.Drawing.Size( 268, 21 );
            this.cbFFilesL.TabIndex = 6;
            this.cbFFilesL.SelectedIndexChanged += new System.EventHandler(this.cbFFilesL_SelectedIndexChanged);
            // 
            // buttonFDelete
            // 
            this.buttonFDelete.Location = new System.Drawing.Point( 283, 152 );
            this.buttonFDelete.Name = "buttonFDelete";
            this.buttonFDelete.Size = new System.Drawing.Size( 90, 23 );
            this.buttonFDelete.TabIndex = 5;
            this.buttonFDelete.Text = "&Delete...";
            this.buttonFDelete.UseVisualStyleBackColor = true;
            this.buttonFDelete.Click += new System.EventHandler(this.buttonFDelete_Click);
            // 
            // buttonFRename
            // 
            this.buttonFRename.Location = new System.Drawing.Point( 283, 124 );
            this.buttonFRename.Name = "buttonFRename";
            this.buttonFRename.Size = new System.Drawing.Size( 90, 23 );
            this.buttonFRename.TabIndex = 4;
            this.buttonFRename.Text = "Re&name...";
            this.buttonFRename.UseVisualStyleBackColor = true;
            this.buttonFRename.Click += new System.EventHandler(this.buttonFRename_Click);
            // 
            // buttonFCancel
            // 
            this.buttonFCancel.Location = new System.Drawing.Point( 283, 90 );
            this.buttonFCancel.Name = "buttonFCancel";
            this.buttonFCancel.Size = new System.Drawing.Size( 90, 23 );
            this.buttonFCancel.TabIndex = 3;
            this.buttonFCancel.Text = "Cancel";
            this.buttonFCancel.UseVisualStyleBackColor = true;
            this.buttonFCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonFCopy
            // 
            this.buttonFCopy.Location = new System.Drawing.Point( 282, 60 );
            this.buttonFCopy.Name = "buttonFCopy";
            this.buttonFCopy.Size = new System.Drawing.Size( 90, 23 );
            this.buttonFCopy.TabIndex = 2;
            this.buttonFCopy.Text = "&Copy >>";
            this.buttonFCopy.UseVisualStyleBackColor = true;
            this.buttonFCopy.Click += new System.EventHandler(this.buttonFCopy_Click);
            // 
            // lbFItemsR
            // 
            this.lbFItemsR.FormattingEnabled = true;
            this.lbFItemsR.Location = new System.Drawing.Point( 380, 50 );
            this.lbFItemsR.Name = "lbFItemsR";
            this.lbFItemsR.ScrollAlwaysVisible = true;
            this.lbFItemsR.Size = new System.Drawing.Size( 268, 160 );
            this.lbFItemsR.Sorted = true;
            this.lbFItemsR.TabIndex = 1;
            this.lbFItemsR.Click += new System.EventHandler(this.lbFItemsR_Click);
            // 
            // lbFItemsL
            // 
            this.lbFItemsL.FormattingEnabled = true;
            this.lbFItemsL.Location = new System.Drawing.Point( 6, 49 );
            this.lbFItemsL.Name = "lbFItemsL";
            this.lbFItemsL.ScrollAlwaysVisible = true;
            this.lbFItemsL.Size = new System.Drawing.Size( 268, 160 );
            this.lbFItemsL.Sorted = true;
            this.lbFItemsL.TabIndex = 0;
            this.lbFItemsL.Click += new System.EventHandler(this.lbFItemsL_Click);
            // 
            // lblFFileL
            // 
            this.lblFFileL.AutoSize = true;
            this.lblFFileL.Location = new System.Drawing.Point( 6, 34 );
            this.lblFFileL.Name = "lblFFileL";
            this.lblFFileL.Size = new System.Drawing.Size( 0, 13 );
            this.lblFFileL.TabIndex = 10;
            // 
            // lblFFileR
            // 
            this.lblFFileR.AutoSize = true;
            this.lblFFileR.Location = new System.Drawing.Point( 365, 34 );
            this.lblFFileR.Name = "lblFFileR";
            this.lblFFileR.Size = new System.Drawing.Size( 0, 13 );
            this.lblFFileR.TabIndex = 11;
            // 
            // lblFAvailL
            // 
            this.lblFAvailL.AutoSize = true;
            this.lblFAvailL.Location = new System.Drawing.Point( 6, 216 );
            this.lblFAvailL.Name = "lblFAvailL";
            this.lblFAvailL.Size = new System.Drawing.Size( 96, 13 );
            this.lblFAvailL.TabIndex = 8;
            this.lblFAvailL.Text = "Filters available in:";
            this.lblFAvailL.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblFAvailR
            // 
            this.lblFAvailR.AutoSize = true;
            this.lblFAvailR.Location = new System.Drawing.Point( 380, 216 );
            this.lblFAvailR.Name = "lblFAvailR";
            this.lblFAvailR.Size = new System.Drawing.Size( 96, 13 );
            this.lblFAvailR.TabIndex = 9;
            this.lblFAvailR.Text = "Filters available in:";
            this.lblFAvailR.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tabPageCalendars
            // 
            this.tabPageCalendars.Controls.Add(this.cbCFilesR);
            this.tabPageCalendars.Controls.Add(this.cbCFilesL);
            this.tabPageCalendars.Controls.Add(this.buttonCDelete);
            this.tabPageCalendars.Controls.Add(this.buttonCRename);
            this.tabPageCalendars.Controls.Add(this.buttonCCancel);
            this.tabPageCalendars.Controls.Add(this.buttonCCopy);
            this.tabPageCalendars.Controls.Add(this.lbCItemsR);
            this.tabPageCalendars.Controls.Add(this.lbCItemsL);
            this.tabPageCalendars.Controls.Add(this.lblCFileL);
            this.tabPageCalendars.Controls.Add(this.lblCFileR);
            this.tabPageCalendars.Controls.Add(this.lblCAvailL);
            this.tabPageCalendars.Controls.Add(this.lblCAvailR);
            this.tabPageCalendars.Location = new System.Drawing.Point( 4, 44 );
            this.tabPageCalendars.Name = "tabPageCalendars";
            this.tabPageCalendars.Size = new System.Drawing.Size( 654, 261 );
            this.tabPageCalendars.TabIndex = 9;
            this.tabPageCalendars.Text = "Calendars";
            this.tabPageCalendars.UseVisualStyleBackColor = true;
            // 
            // cbCFilesR
            // 
            this.cbCFilesR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCFilesR.FormattingEnabled = true;
            this.cbCFilesR.Location = new System.Drawing.Point( 380, 232 );
            this.cbCFilesR.Name = "cbCFilesR";
            this.cbCFilesR.Size = new System.Drawing.Size( 268, 21 );
            this.cbCFilesR.TabIndex = 7;
            this.cbCFilesR.SelectedIndexChanged += new System.EventHandler(this.cbCFilesR_SelectedIndexChanged);
            // 
            // cbCFilesL
            // 
            this.cbCFilesL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCFilesL.FormattingEnabled = true;
            this.cbCFilesL.Location = new System.Drawing.Point( 6, 232 );
            this.cbCFilesL.Name = "cbCFilesL";
            this.cbCFilesL.Size = new System.Drawing.Size( 268, 21 );
            this.cbCFilesL.TabIndex = 6;
            this.cbCFilesL.SelectedIndexChanged += new System.EventHandler(this.cbCFilesL_SelectedIndexChanged);
            // 
            // buttonCDelete
            // 
            this.buttonCDelete.Location = new System.Drawing.Point( 283, 152 );
            this.buttonCDelete.Name = "buttonCDelete";
            this.buttonCDelete.Size = new System.Drawing.Size( 90, 23 );
            this.buttonCDelete.TabIndex = 5;
            this.buttonCDelete.Text = "&Delete...";
            this.buttonCDelete.UseVisualStyleBackColor = true;
            this.buttonCDelete.Click += new System.EventHandler(this.buttonCDelete_Click);
            // 
            // buttonCRename
            // 
            this.buttonCRename.Location = new System.Drawing.Point( 283, 124 );
            this.buttonCRename.Name = "buttonCRename";
            this.buttonCRename.Size = new System.Drawing.Size( 90, 23 );
            this.buttonCRename.TabIndex = 4;
            this.buttonCRename.Text = "Re&name...";
            this.buttonCRename.UseVisualStyleBackColor = true;
            this.buttonCRename.Click += new System.EventHandler(this.buttonCRename_Click);
            // 
            // buttonCCancel
            // 
            this.buttonCCancel.Location = new System.Drawing.Point( 283, 90 );
            this.buttonCCancel.Name = "buttonCCancel";
            this.buttonCCancel.Size = new System.Drawing.Size( 90, 23 );
            this.buttonCCancel.TabIndex = 3;
            this.buttonCCancel.Text = "Cancel";
            this.buttonCCancel.UseVisualStyleBackColor = true;
            this.buttonCCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonCCopy
            // 
            this.buttonCCopy.Location = new System.Drawing.Point( 282, 60 );
            this.buttonCCopy.Name = "buttonCCopy";
            this.buttonCCopy.Size = new System.Drawing.Size( 90, 23 );
            this.buttonCCopy.TabIndex = 2;
            this.buttonCCopy.Text = "&Copy >>";
            this.buttonCCopy.UseVisualStyleBackColor = true;
            this.buttonCCopy.Click += new System.EventHandler(this.buttonCCopy_Click);
            // 
            // lbCItemsR
            // 
            this.lbCItemsR.FormattingEnabled = true;
            this.lbCItemsR.Location = new System.Drawing.Point( 380, 50 );
            this.lbCItemsR.Name = "lbCItemsR";
            this.lbCItemsR.ScrollAlwaysVisible = true;
            this.lbCItemsR.Size = new System.Drawing.Size( 268, 160 );
            this.lbCItemsR.Sorted = true;
            this.lbCItemsR.TabIndex = 1;
            this.lbCItemsR.Click += new System.EventHandler(this.lbCItemsR_Click);
            // 
            // lbCItemsL
            // 
            this.lbCItemsL.FormattingEnabled = true;
            this.lbCItemsL.Location = new System.Drawing.Point( 6, 49 );
            this.lbCItemsL.Name = "lbCItemsL";
            this.lbCItemsL.ScrollAlwaysVisible = true;
            this.lbCItemsL.Size = new System.Drawing.Size( 268, 160 );
            this.lbCItemsL.Sorted = true;
            this.lbCItemsL.TabIndex = 0;
            this.lbCItemsL.Click += new System.EventHandler(this.lbCItemsL_Click);
            // 
            // lblCFileL
            // 
            this.lblCFileL.AutoSize = true;
            this.lblCFileL.Location = new System.Drawing.Point( 6, 34 );
            this.lblCFileL.Name = "lblCFileL";
            this.lblCFileL.Size = new System.Drawing.Size( 0, 13 );
            this.lblCFileL.TabIndex = 10;
            // 
            // lblCFileR
            // 
            this.lblCFileR.AutoSize = true;
            this.lblCFileR.Location = new System.Drawing.Point( 365, 34 );
            this.lblCFileR.Name = "lblCFileR";
            this.lblCFileR.Size = new System.Drawing.Size( 0, 13 );
            this.lblCFileR.TabIndex = 11;
            // 
            // lblCAvailL
            // 
            this.lblCAvailL.AutoSize = true;
            this.lblCAvailL.Location = new System.Drawing.Point( 6, 216 );
            this.lblCAvailL.Name = "lblCAvailL";
            this.lblCAvailL.Size = new System.Drawing.Size( 115, 13 );
            this.lblCAvailL.TabIndex = 8;
            this.lblCAvailL.Text = "Calendars available in:";
            this.lblCAvailL.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblCAvailR
            // 
            this.lblCAvailR.AutoSize = true;
            this.lblCAvailR.Location = new System.Drawing.Point( 380, 216 );
            this.lblCAvailR.Name = "lblCAvailR";
            this.lblCAvailR.Size = new System.Drawing.Size( 115, 13 );
            this.lblCAvailR.TabIndex = 9;
            this.lblCAvailR.Text = "Calendars available in:";
            this.lblCAvailR.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tabPageGroups
            // 
            this.tabPageGroups.Controls.Add(this.rbGResource);
            this.tabPageGroups.Controls.Add(this.rbGTask);
            this.tabPageGroups.Controls.Add(this.cbGFilesR);
            this.tabPageGroups.Controls.Add(this.cbGFilesL);
            this.tabPageGroups.Controls.Add(this.buttonGDelete);
            this.tabPageGroups.Controls.Add(this.buttonGRename);
            this.tabPageGroups.Controls.Add(this.buttonGCancel);
            this.tabPageGroups.Controls.Add(this.buttonGCopy);
            this.tabPageGroups.Controls.Add(this.lbGItemsR);
            this.tabPageGroups.Controls.Add(this.lbGItemsL);
            this.tabPageGroups.Controls.Add(this.lblGFileL);
            this.tabPageGroups.Controls.Add(this.lblGFileR);
            this.tabPageGroups.Controls.Add(this.lblGAvailL);
            this.tabPageGroups.Controls.Add(this.lblGAvailR);
            this.tabPageGroups.Location = new System.Drawing.Point( 4, 44 );
            this.tabPageGroups.Name = "tabPageGroups";
            this.tabPageGroups.Size = new System.Drawing.Size( 654, 261 );
            this.tabPageGroups.TabIndex = 11;
            this.tabPageGroups.Text = "Groups";
            this.tabPageGroups.UseVisualStyleBackColor = true;
            // 
            // rbGResource
            // 
            this.rbGResource.AutoSize = true;
            this.rbGResource.Location = new System.Drawing.Point( 90, 13 );
            this.rbGResource.Name = "rbGResource";
            this.rbGResource.Size = new System.Drawing.Size( 70, 17 );
            this.rbGResource.TabIndex = 15;
            this.rbGResource.Text = "&Resource";
            this.rbGResource.UseVisualStyleBackColor = true;
            // 
            // rbGTask
            // 
            this.rbGTask.AutoSize = true;
            this.rbGTask.Checked = true;
            this.rbGTask.Location = new System.Drawing.Point( 6, 13 );
            this.rbGTask.Name = "rbGTask";
            this.rbGTask.Size = new System.Drawing.Size( 47, 17 );
            this.rbGTask.TabIndex = 14;
            this.rbGTask.TabStop = true;
            this.rbGTask.Text = "T&ask";
            this.rbGTask.UseVisualStyleBackColor = true;
            this.rbGTask.CheckedChanged += new System.EventHandler(this.rbGTask_CheckedChanged);
            // 
            // cbGFilesR
            // 
            this.cbGFilesR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGFilesR.FormattingEnabled = true;
            this.cbGFilesR.Location = new System.Drawing.Point( 380, 232 );
            this.cbGFilesR.Name = "cbGFilesR";
            this.cbGFilesR.Size = new System.Drawing.Size( 268, 21 );
            this.cbGFilesR.TabIndex = 7;
            this.cbGFilesR.SelectedIndexChanged += new System.EventHandler(this.cbGFilesR_SelectedIndexChanged);
            // 
            // cbGFilesL
            // 
            this.cbGFilesL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGFilesL.FormattingEnabled = true;
            this.cbGFilesL.Location = new System.Drawing.Point( 6, 232 );
            this.cbGFilesL.Name = "cbGFilesL";
            this.cbGFilesL.Size = new System.Drawing.Size( 268, 21 );
            this.cbGFilesL.TabIndex = 6;
            this.cbGFilesL.SelectedIndexChanged += new System.EventHandler(this.cbGFilesL_SelectedIndexChanged);
            // 
            // buttonGDelete
            // 
            this.buttonGDelete.Location = new System.Drawing.Point( 283, 152 );
            this.buttonGDelete.Name = "buttonGDelete";
            this.buttonGDelete.Size = new System.Drawing.Size( 90, 23 );
            this.buttonGDelete.TabIndex = 5;
            this.buttonGDelete.Text = "&Delete...";
            this.buttonGDelete.UseVisualStyleBackColor = true;
            this.buttonGDelete.Click += new System.EventHandler(this.buttonGDelete_Click);
            // 
            // buttonGRename
            // 
            this.buttonGRename.Location = new System.Drawing.Point( 283, 124 );
            this.buttonGRename.Name = "buttonGRename";
            this.buttonGRename.Size = new System.Drawing.Size( 90, 23 );
            this.buttonGRename.TabIndex = 4;
            this.buttonGRename.Text = "Re&name...";
            this.buttonGRename.UseVisualStyleBackColor = true;
            this.buttonGRename.Click += new System.EventHandler(this.buttonGRename_Click);
            // 
            // buttonGCancel
            // 
            this.buttonGCancel.Location = new System.Drawing.Point( 283, 90 );
            this.buttonGCancel.Name = "buttonGCancel";
            this.buttonGCancel.Size = new System.Drawing.Size( 90, 23 );
            this.buttonGCancel.TabIndex = 3;
            this.buttonGCancel.Text = "Cancel";
            this.buttonGCancel.UseVisualStyleBackColor = true;
            this.buttonGCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonGCopy
            // 
            this.buttonGCopy.Location = new System.Drawing.Point( 282, 60 );
            this.buttonGCopy.Name = "buttonGCopy";
            this.buttonGCopy.Size = new System.Drawing.Size( 90, 23 );
            this.buttonGCopy.TabIndex = 2;
            this.buttonGCopy.Text = "&Copy >>";
            this.buttonGCopy.UseVisualStyleBackColor = true;
            this.buttonGCopy.Click += new System.EventHandler(this.buttonGCopy_Click);
            // 
            // lbGItemsR
            // 
            this.lbGItemsR.FormattingEnabled = true;
            this.lbGItemsR.Location = new System.Drawing.Point( 380, 50 );
            this.lbGItemsR.Name = "lbGItemsR";
            this.lbGItemsR.ScrollAlwaysVisible = true;
            this.lbGItemsR.Size = new System.Drawing.Size( 268, 160 );
            this.lbGItemsR.Sorted = true;
            this.lbGItemsR.TabIndex = 1;
            this.lbGItemsR.Click += new System.EventHandler(this.lbGItemsR_Click);
            // 
            // lbGItemsL
            // 
            this.lbGItemsL.FormattingEnabled = true;
            this.lbGItemsL.Location = new System.Drawing.Point( 6, 49 );
            this.lbGItemsL.Name = "lbGItemsL";
            this.lbGItemsL.ScrollAlwaysVisible = true;
            this.lbGItemsL.Size = new System.Drawing.Size( 268, 160 );
            this.lbGItemsL.Sorted = true;
            this.lbGItemsL.TabIndex = 0;
            this.lbGItemsL.Click += new System.EventHandler(this.lbGItemsL_Click);
            // 
            // lblGFileL
            // 
            this.lblGFileL.AutoSize = true;
            this.lblGFileL.Location = new System.Drawing.Point( 6, 34 );
            this.lblGFileL.Name = "lblGFileL";
            this.lblGFileL.Size = new System.Drawing.Size( 0, 13 );
            this.lblGFileL.TabIndex = 10;
            // 
            // lblGFileR
            // 
            this.lblGFileR.AutoSize = true;
            this.lblGFileR.Location = new System.Drawing.Point( 365, 34 );
            this.lblGFileR.Name = "lblGFileR";
            this.lblGFileR.Size = new System.Drawing.Size( 0, 13 );
            this.lblGFileR.TabIndex = 11;
            // 
            // lblGAvailL
            // 
            this.lblGAvailL.AutoSize = true;
            this.lblGAvailL.Location = new System.Drawing.Point( 6, 216 );
            this.lblGAvailL.Name = "lblGAvailL";
            this.lblGAvailL.Size = new System.Drawing.Size( 101, 13 );
            this.lblGAvailL.TabIndex = 8;
            this.lblGAvailL.Text = "Groups available in:";
            this.lblGAvailL.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblGAvailR
            // 
            this.lblGAvailR.AutoSize = true;
            this.lblGAvailR.Location = new System.Drawing.Point( 380, 216 );
            this.lblGAvailR.Name = "lblGAvailR";
            this.lblGAvailR.Size = new System.Drawing.Size( 101, 13 );
            this.lblGAvailR.TabIndex = 9;
            this.lblGAvailR.Text = "Groups available in:";
            this.lblGAvailR.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 365, 34 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 36, 13 );
            this.label5.TabIndex = 11;
            this.label5.Text = "\'File2:\'";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 6, 34 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 36, 13 );
            this.label6.TabIndex = 10;
            this.label6.Text = "\'File1:\'";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point( 365, 218 );
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size( 94, 13 );
            this.label7.TabIndex = 9;
            this.label7.Text = "Views available in:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point( 3, 218 );
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size( 94, 13 );
            this.label8.TabIndex = 8;
            this.label8.Text = "Views available in:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox3.Location = new System.Drawing.Point( 368, 232 );
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox3.TabIndex = 7;
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox4.Location = new System.Drawing.Point( 6, 232 );
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox4.TabIndex = 6;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point( 283, 152 );
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size( 77, 23 );
            this.button5.TabIndex = 5;
            this.button5.Text = "&Delete...";
            this.button5.UseVisualStyleBackColor = true;
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point( 283, 124 );
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size( 77, 23 );
            this.button6.TabIndex = 4;
            this.button6.Text = "Re&name...";
            this.button6.UseVisualStyleBackColor = true;
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point( 283, 90 );
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size( 77, 23 );
            this.button7.TabIndex = 3;
            this.button7.Text = "Close";
            this.button7.UseVisualStyleBackColor = true;
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point( 282, 60 );
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size( 77, 23 );
            this.button8.TabIndex = 2;
            this.button8.Text = "&Copy >>";
            this.button8.UseVisualStyleBackColor = true;
            // 
            // listBox3
            // 
            this.listBox3.FormattingEnabled = true;
            this.listBox3.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox3.Location = new System.Drawing.Point( 368, 50 );
            this.listBox3.Name = "listBox3";
            this.listBox3.ScrollAlwaysVisible = true;
            this.listBox3.Size = new System.Drawing.Size( 268, 160 );
            this.listBox3.TabIndex = 1;
            // 
            // listBox4
            // 
            this.listBox4.FormattingEnabled = true;
            this.listBox4.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox4.Location = new System.Drawing.Point( 6, 49 );
            this.listBox4.Name = "listBox4";
            this.listBox4.ScrollAlwaysVisible = true;
            this.listBox4.Size = new System.Drawing.Size( 268, 160 );
            this.listBox4.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Controls.Add(this.label14);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.label16);
            this.tabPage1.Controls.Add(this.comboBox7);
            this.tabPage1.Controls.Add(this.comboBox8);
            this.tabPage1.Controls.Add(this.button13);
            this.tabPage1.Controls.Add(this.button14);
            this.tabPage1.Controls.Add(this.button15);
            this.tabPage1.Controls.Add(this.button16);
            this.tabPage1.Controls.Add(this.listBox7);
            this.tabPage1.Controls.Add(this.listBox8);
            this.tabPage1.Location = new System.Drawing.Point(4, 44);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size( 642, 261 );
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Views";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point( 365, 34 );
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size( 36, 13 );
            this.label13.TabIndex = 11;
            this.label13.Text = "\'File2:\'";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point( 6, 34 );
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size( 36, 13 );
            this.label14.TabIndex = 10;
            this.label14.Text = "\'File1:\'";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point( 365, 218 );
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size( 94, 13 );
            this.label15.TabIndex = 9;
            this.label15.Text = "Views available in:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point( 3, 218 );
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size( 94, 13 );
            this.label16.TabIndex = 8;
            this.label16.Text = "Views available in:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // comboBox7
            // 
            this.comboBox7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox7.FormattingEnabled = true;
            this.comboBox7.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox7.Location = new System.Drawing.Point( 368, 232 );
            this.comboBox7.Name = "comboBox7";
            this.comboBox7.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox7.TabIndex = 7;
            // 
            // comboBox8
            // 
            this.comboBox8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox8.FormattingEnabled = true;
            this.comboBox8.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox8.Location = new System.Drawing.Point( 6, 232 );
            this.comboBox8.Name = "comboBox8";
            this.comboBox8.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox8.TabIndex = 6;
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point( 283, 152 );
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size( 77, 23 );
            this.button13.TabIndex = 5;
            this.button13.Text = "&Delete...";
            this.button13.UseVisualStyleBackColor = true;
            // 
            // button14
            // 
            this.button14.Location = new System.Drawing.Point( 283, 124 );
            this.button14.Name = "button14";
            this.button14.Size = new System.Drawing.Size( 77, 23 );
            this.button14.TabIndex = 4;
            this.button14.Text = "Re&name...";
            this.button14.UseVisualStyleBackColor = true;
            // 
            // button15
            // 
            this.button15.Location = new System.Drawing.Point( 283, 90 );
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size( 77, 23 );
            this.button15.TabIndex = 3;
            this.button15.Text = "Close";
            this.button15.UseVisualStyleBackColor = true;
            // 
            // button16
            // 
            this.button16.Location = new System.Drawing.Point( 282, 60 );
            this.button16.Name = "button16";
            this.button16.Size = new System.Drawing.Size( 77, 23 );
            this.button16.TabIndex = 2;
            this.button16.Text = "&Copy >>";
            this.button16.UseVisualStyleBackColor = true;
            // 
            // listBox7
            // 
            this.listBox7.FormattingEnabled = true;
            this.listBox7.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox7.Location = new System.Drawing.Point( 368, 50 );
            this.listBox7.Name = "listBox7";
            this.listBox7.ScrollAlwaysVisible = true;
            this.listBox7.Size = new System.Drawing.Size( 268, 160 );
            this.listBox7.TabIndex = 1;
            // 
            // listBox8
            // 
            this.listBox8.FormattingEnabled = true;
            this.listBox8.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox8.Location = new System.Drawing.Point( 6, 49 );
            this.listBox8.Name = "listBox8";
            this.listBox8.ScrollAlwaysVisible = true;
            this.listBox8.Size = new System.Drawing.Size( 268, 160 );
            this.listBox8.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size( 642, 281 );
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Tables";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(4, 24);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size( 642, 281 );
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Filters";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label17);
            this.tabPage4.Controls.Add(this.label18);
            this.tabPage4.Controls.Add(this.label19);
            this.tabPage4.Controls.Add(this.label20);
            this.tabPage4.Controls.Add(this.comboBox9);
            this.tabPage4.Controls.Add(this.comboBox10);
            this.tabPage4.Controls.Add(this.button17);
            this.tabPage4.Controls.Add(this.button18);
            this.tabPage4.Controls.Add(this.button19);
            this.tabPage4.Controls.Add(this.button20);
            this.tabPage4.Controls.Add(this.listBox9);
            this.tabPage4.Controls.Add(this.listBox10);
            this.tabPage4.Location = new System.Drawing.Point( 4, 44 );
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size( 642, 261 );
            this.tabPage4.TabIndex = 5;
            this.tabPage4.Text = "Calendars";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point( 365, 34 );
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size( 36, 13 );
            this.label17.TabIndex = 11;
            this.label17.Text = "\'File2:\'";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point( 6, 34 );
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size( 36, 13 );
            this.label18.TabIndex = 10;
            this.label18.Text = "\'File1:\'";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point( 365, 218 );
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size( 94, 13 );
            this.label19.TabIndex = 9;
            this.label19.Text = "Views available in:";
            this.label19.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point( 3, 218 );
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size( 94, 13 );
            this.label20.TabIndex = 8;
            this.label20.Text = "Views available in:";
            this.label20.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // comboBox9
            // 
            this.comboBox9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox9.FormattingEnabled = true;
            this.comboBox9.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox9.Location = new System.Drawing.Point( 368, 232 );
            this.comboBox9.Name = "comboBox9";
            this.comboBox9.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox9.TabIndex = 7;
            // 
            // comboBox10
            // 
            this.comboBox10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox10.FormattingEnabled = true;
            this.comboBox10.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox10.Location = new System.Drawing.Point( 6, 232 );
            this.comboBox10.Name = "comboBox10";
            this.comboBox10.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox10.TabIndex = 6;
            // 
            // button17
            // 
            this.button17.Location = new System.Drawing.Point( 283, 152 );
            this.button17.Name = "button17";
            this.button17.Size = new System.Drawing.Size( 77, 23 );
            this.button17.TabIndex = 5;
            this.button17.Text = "&Delete...";
            this.button17.UseVisualStyleBackColor = true;
            // 
            // button18
            // 
            this.button18.Location = new System.Drawing.Point( 283, 124 );
            this.button18.Name = "button18";
            this.button18.Size = new System.Drawing.Size( 77, 23 );
            this.button18.TabIndex = 4;
            this.button18.Text = "Re&name...";
            this.button18.UseVisualStyleBackColor = true;
            // 
            // button19
            // 
            this.button19.Location = new System.Drawing.Point( 283, 90 );
            this.button19.Name = "button19";
            this.button19.Size = new System.Drawing.Size( 77, 23 );
            this.button19.TabIndex = 3;
            this.button19.Text = "Close";
            this.button19.UseVisualStyleBackColor = true;
            // 
            // button20
            // 
            this.button20.Location = new System.Drawing.Point( 282, 60 );
            this.button20.Name = "button20";
            this.button20.Size = new System.Drawing.Size( 77, 23 );
            this.button20.TabIndex = 2;
            this.button20.Text = "&Copy >>";
            this.button20.UseVisualStyleBackColor = true;
            // 
            // listBox9
            // 
            this.listBox9.FormattingEnabled = true;
            this.listBox9.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox9.Location = new System.Drawing.Point( 368, 50 );
            this.listBox9.Name = "listBox9";
            this.listBox9.ScrollAlwaysVisible = true;
            this.listBox9.Size = new System.Drawing.Size( 268, 160 );
            this.listBox9.TabIndex = 1;
            // 
            // listBox10
            // 
            this.listBox10.FormattingEnabled = true;
            this.listBox10.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox10.Location = new System.Drawing.Point( 6, 49 );
            this.listBox10.Name = "listBox10";
            this.listBox10.ScrollAlwaysVisible = true;
            this.listBox10.Size = new System.Drawing.Size( 268, 160 );
            this.listBox10.TabIndex = 0;
            // 
            // tabPage5
            // 
            this.tabPage5.Location = new System.Drawing.Point(4, 44);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size( 642, 261 );
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Groups";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.label21);
            this.tabPage6.Controls.Add(this.label22);
            this.tabPage6.Controls.Add(this.label23);
            this.tabPage6.Controls.Add(this.label24);
            this.tabPage6.Controls.Add(this.comboBox11);
            this.tabPage6.Controls.Add(this.comboBox12);
            this.tabPage6.Controls.Add(this.button21);
            this.tabPage6.Controls.Add(this.button22);
            this.tabPage6.Controls.Add(this.button23);
            this.tabPage6.Controls.Add(this.button24);
            this.tabPage6.Controls.Add(this.listBox11);
            this.tabPage6.Controls.Add(this.listBox12);
            this.tabPage6.Location = new System.Drawing.Point( 4, 44 );
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size( 642, 261 );
            this.tabPage6.TabIndex = 0;
            this.tabPage6.Text = "Views";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point( 365, 34 );
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size( 36, 13 );
            this.label21.TabIndex = 11;
            this.label21.Text = "\'File2:\'";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point( 6, 34 );
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size( 36, 13 );
            this.label22.TabIndex = 10;
            this.label22.Text = "\'File1:\'";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point( 365, 218 );
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size( 94, 13 );
            this.label23.TabIndex = 9;
            this.label23.Text = "Views available in:";
            this.label23.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point( 3, 218 );
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size( 94, 13 );
            this.label24.TabIndex = 8;
            this.label24.Text = "Views available in:";
            this.label24.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // comboBox11
            // 
            this.comboBox11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox11.FormattingEnabled = true;
            this.comboBox11.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox11.Location = new System.Drawing.Point( 368, 232 );
            this.comboBox11.Name = "comboBox11";
            this.comboBox11.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox11.TabIndex = 7;
            // 
            // comboBox12
            // 
            this.comboBox12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox12.FormattingEnabled = true;
            this.comboBox12.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox12.Location = new System.Drawing.Point( 6, 232 );
            this.comboBox12.Name = "comboBox12";
            this.comboBox12.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox12.TabIndex = 6;
            // 
            // button21
            // 
            this.button21.Location = new System.Drawing.Point( 283, 152 );
            this.button21.Name = "button21";
            this.button21.Size = new System.Drawing.Size( 77, 23 );
            this.button21.TabIndex = 5;
            this.button21.Text = "&Delete...";
            this.button21.UseVisualStyleBackColor = true;
            // 
            // button22
            // 
            this.button22.Location = new System.Drawing.Point( 283, 124 );
            this.button22.Name = "button22";
            this.button22.Size = new System.Drawing.Size( 77, 23 );
            this.button22.TabIndex = 4;
            this.button22.Text = "Re&name...";
            this.button22.UseVisualStyleBackColor = true;
            // 
            // button23
            // 
            this.button23.Location = new System.Drawing.Point( 283, 90 );
            this.button23.Name = "button23";
            this.button23.Size = new System.Drawing.Size( 77, 23 );
            this.button23.TabIndex = 3;
            this.button23.Text = "Close";
            this.button23.UseVisualStyleBackColor = true;
            // 
            // button24
            // 
            this.button24.Location = new System.Drawing.Point( 282, 60 );
            this.button24.Name = "button24";
            this.button24.Size = new System.Drawing.Size( 77, 23 );
            this.button24.TabIndex = 2;
            this.button24.Text = "&Copy >>";
            this.button24.UseVisualStyleBackColor = true;
            // 
            // listBox11
            // 
            this.listBox11.FormattingEnabled = true;
            this.listBox11.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox11.Location = new System.Drawing.Point( 368, 50 );
            this.listBox11.Name = "listBox11";
            this.listBox11.ScrollAlwaysVisible = true;
            this.listBox11.Size = new System.Drawing.Size( 268, 160 );
            this.listBox11.TabIndex = 1;
            // 
            // listBox12
            // 
            this.listBox12.FormattingEnabled = true;
            this.listBox12.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox12.Location = new System.Drawing.Point( 6, 49 );
            this.listBox12.Name = "listBox12";
            this.listBox12.ScrollAlwaysVisible = true;
            this.listBox12.Size = new System.Drawing.Size( 268, 160 );
            this.listBox12.TabIndex = 0;
            // 
            // tabPage7
            // 
            this.tabPage7.Location = new System.Drawing.Point(4, 24);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Size = new System.Drawing.Size( 642, 281 );
            this.tabPage7.TabIndex = 1;
            this.tabPage7.Text = "Tables";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // tabPage8
            // 
            this.tabPage8.Location = new System.Drawing.Point(4, 24);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Size = new System.Drawing.Size( 642, 281 );
            this.tabPage8.TabIndex = 2;
            this.tabPage8.Text = "Filters";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.label25);
            this.tabPage9.Controls.Add(this.label26);
            this.tabPage9.Controls.Add(this.label27);
            this.tabPage9.Controls.Add(this.label28);
            this.tabPage9.Controls.Add(this.comboBox13);
            this.tabPage9.Controls.Add(this.comboBox14);
            this.tabPage9.Controls.Add(this.button25);
            this.tabPage9.Controls.Add(this.button26);
            this.tabPage9.Controls.Add(this.button27);
            this.tabPage9.Controls.Add(this.button28);
            this.tabPage9.Controls.Add(this.listBox13);
            this.tabPage9.Controls.Add(this.listBox14);
            this.tabPage9.Location = new System.Drawing.Point( 4, 44 );
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Size = new System.Drawing.Size( 642, 261 );
            this.tabPage9.TabIndex = 5;
            this.tabPage9.Text = "Calendars";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point( 365, 34 );
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size( 36, 13 );
            this.label25.TabIndex = 11;
            this.label25.Text = "\'File2:\'";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point( 6, 34 );
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size( 36, 13 );
            this.label26.TabIndex = 10;
            this.label26.Text = "\'File1:\'";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point( 365, 218 );
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size( 94, 13 );
            this.label27.TabIndex = 9;
            this.label27.Text = "Views available in:";
            this.label27.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point( 3, 218 );
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size( 94, 13 );
            this.label28.TabIndex = 8;
            this.label28.Text = "Views available in:";
            this.label28.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // comboBox13
            // 
            this.comboBox13.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox13.FormattingEnabled = true;
            this.comboBox13.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox13.Location = new System.Drawing.Point( 368, 232 );
            this.comboBox13.Name = "comboBox13";
            this.comboBox13.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox13.TabIndex = 7;
            // 
            // comboBox14
            // 
            this.comboBox14.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox14.FormattingEnabled = true;
            this.comboBox14.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox14.Location = new System.Drawing.Point( 6, 232 );
            this.comboBox14.Name = "comboBox14";
            this.comboBox14.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox14.TabIndex = 6;
            // 
            // button25
            // 
            this.button25.Location = new System.Drawing.Point( 283, 152 );
            this.button25.Name = "button25";
            this.button25.Size = new System.Drawing.Size( 77, 23 );
            this.button25.TabIndex = 5;
            this.button25.Text = "&Delete...";
            this.button25.UseVisualStyleBackColor = true;
            // 
            // button26
            // 
            this.button26.Location = new System.Drawing.Point( 283, 124 );
            this.button26.Name = "button26";
            this.button26.Size = new System.Drawing.Size( 77, 23 );
            this.button26.TabIndex = 4;
            this.button26.Text = "Re&name...";
            this.button26.UseVisualStyleBackColor = true;
            // 
            // button27
            // 
            this.button27.Location = new System.Drawing.Point( 283, 90 );
            this.button27.Name = "button27";
            this.button27.Size = new System.Drawing.Size( 77, 23 );
            this.button27.TabIndex = 3;
            this.button27.Text = "Close";
            this.button27.UseVisualStyleBackColor = true;
            // 
            // button28
            // 
            this.button28.Location = new System.Drawing.Point( 282, 60 );
            this.button28.Name = "button28";
            this.button28.Size = new System.Drawing.Size( 77, 23 );
            this.button28.TabIndex = 2;
            this.button28.Text = "&Copy >>";
            this.button28.UseVisualStyleBackColor = true;
            // 
            // listBox13
            // 
            this.listBox13.FormattingEnabled = true;
            this.listBox13.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox13.Location = new System.Drawing.Point( 368, 50 );
            this.listBox13.Name = "listBox13";
            this.listBox13.ScrollAlwaysVisible = true;
            this.listBox13.Size = new System.Drawing.Size( 268, 160 );
            this.listBox13.TabIndex = 1;
            // 
            // listBox14
            // 
            this.listBox14.FormattingEnabled = true;
            this.listBox14.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox14.Location = new System.Drawing.Point( 6, 49 );
            this.listBox14.Name = "listBox14";
            this.listBox14.ScrollAlwaysVisible = true;
            this.listBox14.Size = new System.Drawing.Size( 268, 160 );
            this.listBox14.TabIndex = 0;
            // 
            // tabPage10
            // 
            this.tabPage10.Location = new System.Drawing.Point(4, 44);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Size = new System.Drawing.Size( 642, 261 );
            this.tabPage10.TabIndex = 4;
            this.tabPage10.Text = "Groups";
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // tabPage11
            // 
            this.tabPage11.Controls.Add(this.comboBox5);
            this.tabPage11.Controls.Add(this.comboBox6);
            this.tabPage11.Controls.Add(this.button9);
            this.tabPage11.Controls.Add(this.button10);
            this.tabPage11.Controls.Add(this.button11);
            this.tabPage11.Controls.Add(this.button12);
            this.tabPage11.Controls.Add(this.listBox5);
            this.tabPage11.Controls.Add(this.listBox6);
            this.tabPage11.Controls.Add(this.label9);
            this.tabPage11.Controls.Add(this.label10);
            this.tabPage11.Controls.Add(this.label11);
            this.tabPage11.Controls.Add(this.label12);
            this.tabPage11.Location = new System.Drawing.Point( 4, 44 );
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Size = new System.Drawing.Size( 642, 261 );
            this.tabPage11.TabIndex = 0;
            this.tabPage11.Text = "Views";
            this.tabPage11.UseVisualStyleBackColor = true;
            // 
            // comboBox5
            // 
            this.comboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox5.FormattingEnabled = true;
            this.comboBox5.Location = new System.Drawing.Point( 368, 232 );
            this.comboBox5.Name = "comboBox5";
            this.comboBox5.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox5.TabIndex = 7;
            // 
            // comboBox6
            // 
            this.comboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox6.FormattingEnabled = true;
            this.comboBox6.Location = new System.Drawing.Point( 6, 232 );
            this.comboBox6.Name = "comboBox6";
            this.comboBox6.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox6.TabIndex = 6;
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point( 283, 152 );
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size( 77, 23 );
            this.button9.TabIndex = 5;
            this.button9.Text = "&Delete...";
            this.button9.UseVisualStyleBackColor = true;
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point( 283, 124 );
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size( 77, 23 );
            this.button10.TabIndex = 4;
            this.button10.Text = "Re&name...";
            this.button10.UseVisualStyleBackColor = true;
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point( 283, 90 );
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size( 77, 23 );
            this.button11.TabIndex = 3;
            this.button11.Text = "Cancel";
            this.button11.UseVisualStyleBackColor = true;
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point( 282, 60 );
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size( 77, 23 );
            this.button12.TabIndex = 2;
            this.button12.Text = "&Copy >>";
            this.button12.UseVisualStyleBackColor = true;
            // 
            // listBox5
            // 
            this.listBox5.FormattingEnabled = true;
            this.listBox5.Location = new System.Drawing.Point( 368, 50 );
            this.listBox5.Name = "listBox5";
            this.listBox5.ScrollAlwaysVisible = true;
            this.listBox5.Size = new System.Drawing.Size( 268, 160 );
            this.listBox5.Sorted = true;
            this.listBox5.TabIndex = 1;
            // 
            // listBox6
            // 
            this.listBox6.FormattingEnabled = true;
            this.listBox6.Location = new System.Drawing.Point( 6, 49 );
            this.listBox6.Name = "listBox6";
            this.listBox6.ScrollAlwaysVisible = true;
            this.listBox6.Size = new System.Drawing.Size( 268, 160 );
            this.listBox6.Sorted = true;
            this.listBox6.TabIndex = 0;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point( 6, 34 );
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size( 0, 13 );
            this.label9.TabIndex = 10;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point( 365, 34 );
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size( 0, 13 );
            this.label10.TabIndex = 11;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point( 6, 216 );
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size( 94, 13 );
            this.label11.TabIndex = 8;
            this.label11.Text = "Views available in:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point( 368, 216 );
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size( 94, 13 );
            this.label12.TabIndex = 9;
            this.label12.Text = "Views available in:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tabPage12
            // 
            this.tabPage12.Controls.Add(this.radioButton7);
            this.tabPage12.Controls.Add(this.radioButton8);
            this.tabPage12.Controls.Add(this.label41);
            this.tabPage12.Controls.Add(this.label42);
            this.tabPage12.Controls.Add(this.label43);
            this.tabPage12.Controls.Add(this.label44);
            this.tabPage12.Controls.Add(this.comboBox15);
            this.tabPage12.Controls.Add(this.comboBox16);
            this.tabPage12.Controls.Add(this.button41);
            this.tabPage12.Controls.Add(this.button42);
            this.tabPage12.Controls.Add(this.button43);
            this.tabPage12.Controls.Add(this.button44);
            this.tabPage12.Controls.Add(this.listBox21);
            this.tabPage12.Controls.Add(this.listBox22);
            this.tabPage12.Location = new System.Drawing.Point( 4, 44 );
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Size = new System.Drawing.Size( 642, 261 );
            this.tabPage12.TabIndex = 6;
            this.tabPage12.Text = "Tables";
            this.tabPage12.UseVisualStyleBackColor = true;
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Location = new System.Drawing.Point( 99, 13 );
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size( 71, 17 );
            this.radioButton7.TabIndex = 13;
            this.radioButton7.TabStop = true;
            this.radioButton7.Text = "&Resource";
            this.radioButton7.UseVisualStyleBackColor = true;
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Location = new System.Drawing.Point( 6, 13 );
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new System.Drawing.Size( 49, 17 );
            this.radioButton8.TabIndex = 12;
            this.radioButton8.TabStop = true;
            this.radioButton8.Text = "T&ask";
            this.radioButton8.UseVisualStyleBackColor = true;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point( 365, 34 );
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size( 36, 13 );
            this.label41.TabIndex = 11;
            this.label41.Text = "\'File2:\'";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point( 6, 34 );
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size( 36, 13 );
            this.label42.TabIndex = 10;
            this.label42.Text = "\'File1:\'";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point( 365, 218 );
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size( 94, 13 );
            this.label43.TabIndex = 9;
            this.label43.Text = "Views available in:";
            this.label43.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point( 3, 218 );
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size( 94, 13 );
            this.label44.TabIndex = 8;
            this.label44.Text = "Views available in:";
            this.label44.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // comboBox15
            // 
            this.comboBox15.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox15.FormattingEnabled = true;
            this.comboBox15.Location = new System.Drawing.Point( 368, 232 );
            this.comboBox15.Name = "comboBox15";
            this.comboBox15.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox15.TabIndex = 7;
            // 
            // comboBox16
            // 
            this.comboBox16.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox16.FormattingEnabled = true;
            this.comboBox16.Location = new System.Drawing.Point( 6, 232 );
            this.comboBox16.Name = "comboBox16";
            this.comboBox16.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox16.TabIndex = 6;
            // 
            // button41
            // 
            this.button41.Location = new System.Drawing.Point( 283, 152 );
            this.button41.Name = "button41";
            this.button41.Size = new System.Drawing.Size( 77, 23 );
            this.button41.TabIndex = 5;
            this.button41.Text = "&Delete...";
            this.button41.UseVisualStyleBackColor = true;
            // 
            // button42
            // 
            this.button42.Location = new System.Drawing.Point( 283, 124 );
            this.button42.Name = "button42";
            this.button42.Size = new System.Drawing.Size( 77, 23 );
            this.button42.TabIndex = 4;
            this.button42.Text = "Re&name...";
            this.button42.UseVisualStyleBackColor = true;
            // 
            // button43
            // 
            this.button43.Location = new System.Drawing.Point( 283, 90 );
            this.button43.Name = "button43";
            this.button43.Size = new System.Drawing.Size( 77, 23 );
            this.button43.TabIndex = 3;
            this.button43.Text = "Close";
            this.button43.UseVisualStyleBackColor = true;
            // 
            // button44
            // 
            this.button44.Location = new System.Drawing.Point( 282, 60 );
            this.button44.Name = "button44";
            this.button44.Size = new System.Drawing.Size( 77, 23 );
            this.button44.TabIndex = 2;
            this.button44.Text = "&Copy >>";
            this.button44.UseVisualStyleBackColor = true;
            // 
            // listBox21
            // 
            this.listBox21.FormattingEnabled = true;
            this.listBox21.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox21.Location = new System.Drawing.Point( 368, 50 );
            this.listBox21.Name = "listBox21";
            this.listBox21.ScrollAlwaysVisible = true;
            this.listBox21.Size = new System.Drawing.Size( 268, 160 );
            this.listBox21.TabIndex = 1;
            // 
            // listBox22
            // 
            this.listBox22.FormattingEnabled = true;
            this.listBox22.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox22.Location = new System.Drawing.Point( 6, 49 );
            this.listBox22.Name = "listBox22";
            this.listBox22.ScrollAlwaysVisible = true;
            this.listBox22.Size = new System.Drawing.Size( 268, 160 );
            this.listBox22.TabIndex = 0;
            // 
            // tabPage13
            // 
            this.tabPage13.Controls.Add(this.radioButton9);
            this.tabPage13.Controls.Add(this.radioButton10);
            this.tabPage13.Controls.Add(this.label45);
            this.tabPage13.Controls.Add(this.label46);
            this.tabPage13.Controls.Add(this.label47);
            this.tabPage13.Controls.Add(this.label48);
            this.tabPage13.Controls.Add(this.comboBox21);
            this.tabPage13.Controls.Add(this.comboBox22);
            this.tabPage13.Controls.Add(this.button45);
            this.tabPage13.Controls.Add(this.button46);
            this.tabPage13.Controls.Add(this.button47);
            this.tabPage13.Controls.Add(this.button48);
            this.tabPage13.Controls.Add(this.listBox23);
            this.tabPage13.Controls.Add(this.listBox24);
            this.tabPage13.Location = new System.Drawing.Point( 4, 44 );
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Size = new System.Drawing.Size( 642, 261 );
            this.tabPage13.TabIndex = 7;
            this.tabPage13.Text = "Filters";
            this.tabPage13.UseVisualStyleBackColor = true;
            // 
            // radioButton9
            // 
            this.radioButton9.AutoSize = true;
            this.radioButton9.Location = new System.Drawing.Point( 99, 13 );
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.Size = new System.Drawing.Size( 71, 17 );
            this.radioButton9.TabIndex = 13;
            this.radioButton9.TabStop = true;
            this.radioButton9.Text = "&Resource";
            this.radioButton9.UseVisualStyleBackColor = true;
            // 
            // radioButton10
            // 
            this.radioButton10.AutoSize = true;
            this.radioButton10.Location = new System.Drawing.Point( 6, 13 );
            this.radioButton10.Name = "radioButton10";
            this.radioButton10.Size = new System.Drawing.Size( 49, 17 );
            this.radioButton10.TabIndex = 12;
            this.radioButton10.TabStop = true;
            this.radioButton10.Text = "T&ask";
            this.radioButton10.UseVisualStyleBackColor = true;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point( 365, 34 );
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size( 36, 13 );
            this.label45.TabIndex = 11;
            this.label45.Text = "\'File2:\'";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point( 6, 34 );
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size( 36, 13 );
            this.label46.TabIndex = 10;
            this.label46.Text = "\'File1:\'";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point( 365, 218 );
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size( 94, 13 );
            this.label47.TabIndex = 9;
            this.label47.Text = "Views available in:";
            this.label47.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point( 3, 218 );
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size( 94, 13 );
            this.label48.TabIndex = 8;
            this.label48.Text = "Views available in:";
            this.label48.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // comboBox21
            // 
            this.comboBox21.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox21.FormattingEnabled = true;
            this.comboBox21.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox21.Location = new System.Drawing.Point( 368, 232 );
            this.comboBox21.Name = "comboBox21";
            this.comboBox21.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox21.TabIndex = 7;
            // 
            // comboBox22
            // 
            this.comboBox22.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox22.FormattingEnabled = true;
            this.comboBox22.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox22.Location = new System.Drawing.Point( 6, 232 );
            this.comboBox22.Name = "comboBox22";
            this.comboBox22.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox22.TabIndex = 6;
            // 
            // button45
            // 
            this.button45.Location = new System.Drawing.Point( 283, 152 );
            this.button45.Name = "button45";
            this.button45.Size = new System.Drawing.Size( 77, 23 );
            this.button45.TabIndex = 5;
            this.button45.Text = "&Delete...";
            this.button45.UseVisualStyleBackColor = true;
            // 
            // button46
            // 
            this.button46.Location = new System.Drawing.Point( 283, 124 );
            this.button46.Name = "button46";
            this.button46.Size = new System.Drawing.Size( 77, 23 );
            this.button46.TabIndex = 4;
            this.button46.Text = "Re&name...";
            this.button46.UseVisualStyleBackColor = true;
            // 
            // button47
            // 
            this.button47.Location = new System.Drawing.Point( 283, 90 );
            this.button47.Name = "button47";
            this.button47.Size = new System.Drawing.Size( 77, 23 );
            this.button47.TabIndex = 3;
            this.button47.Text = "Close";
            this.button47.UseVisualStyleBackColor = true;
            // 
            // button48
            // 
            this.button48.Location = new System.Drawing.Point( 282, 60 );
            this.button48.Name = "button48";
            this.button48.Size = new System.Drawing.Size( 77, 23 );
            this.button48.TabIndex = 2;
            this.button48.Text = "&Copy >>";
            this.button48.UseVisualStyleBackColor = true;
            // 
            // listBox23
            // 
            this.listBox23.FormattingEnabled = true;
            this.listBox23.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox23.Location = new System.Drawing.Point( 368, 50 );
            this.listBox23.Name = "listBox23";
            this.listBox23.ScrollAlwaysVisible = true;
            this.listBox23.Size = new System.Drawing.Size( 268, 160 );
            this.listBox23.TabIndex = 1;
            // 
            // listBox24
            // 
            this.listBox24.FormattingEnabled = true;
            this.listBox24.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox24.Location = new System.Drawing.Point( 6, 49 );
            this.listBox24.Name = "listBox24";
            this.listBox24.ScrollAlwaysVisible = true;
            this.listBox24.Size = new System.Drawing.Size( 268, 160 );
            this.listBox24.TabIndex = 0;
            // 
            // tabPage14
            // 
            this.tabPage14.Controls.Add(this.comboBox23);
            this.tabPage14.Controls.Add(this.comboBox24);
            this.tabPage14.Controls.Add(this.button49);
            this.tabPage14.Controls.Add(this.button50);
            this.tabPage14.Controls.Add(this.button51);
            this.tabPage14.Controls.Add(this.button52);
            this.tabPage14.Controls.Add(this.listBox25);
            this.tabPage14.Controls.Add(this.listBox26);
            this.tabPage14.Controls.Add(this.label49);
            this.tabPage14.Controls.Add(this.label50);
            this.tabPage14.Controls.Add(this.label51);
            this.tabPage14.Controls.Add(this.label52);
            this.tabPage14.Location = new System.Drawing.Point( 4, 44 );
            this.tabPage14.Name = "tabPage14";
            this.tabPage14.Size = new System.Drawing.Size( 642, 261 );
            this.tabPage14.TabIndex = 9;
            this.tabPage14.Text = "Calendars";
            this.tabPage14.UseVisualStyleBackColor = true;
            // 
            // comboBox23
            // 
            this.comboBox23.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox23.FormattingEnabled = true;
            this.comboBox23.Location = new System.Drawing.Point( 368, 232 );
            this.comboBox23.Name = "comboBox23";
            this.comboBox23.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox23.TabIndex = 7;
            // 
            // comboBox24
            // 
            this.comboBox24.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox24.FormattingEnabled = true;
            this.comboBox24.Location = new System.Drawing.Point( 6, 232 );
            this.comboBox24.Name = "comboBox24";
            this.comboBox24.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox24.TabIndex = 6;
            // 
            // button49
            // 
            this.button49.Location = new System.Drawing.Point( 283, 152 );
            this.button49.Name = "button49";
            this.button49.Size = new System.Drawing.Size( 77, 23 );
            this.button49.TabIndex = 5;
            this.button49.Text = "&Delete...";
            this.button49.UseVisualStyleBackColor = true;
            // 
            // button50
            // 
            this.button50.Location = new System.Drawing.Point( 283, 124 );
            this.button50.Name = "button50";
            this.button50.Size = new System.Drawing.Size( 77, 23 );
            this.button50.TabIndex = 4;
            this.button50.Text = "Re&name...";
            this.button50.UseVisualStyleBackColor = true;
            // 
            // button51
            // 
            this.button51.Location = new System.Drawing.Point( 283, 90 );
            this.button51.Name = "button51";
            this.button51.Size = new System.Drawing.Size( 77, 23 );
            this.button51.TabIndex = 3;
            this.button51.Text = "Cancel";
            this.button51.UseVisualStyleBackColor = true;
            // 
            // button52
            // 
            this.button52.Location = new System.Drawing.Point( 282, 60 );
            this.button52.Name = "button52";
            this.button52.Size = new System.Drawing.Size( 77, 23 );
            this.button52.TabIndex = 2;
            this.button52.Text = "&Copy >>";
            this.button52.UseVisualStyleBackColor = true;
            // 
            // listBox25
            // 
            this.listBox25.FormattingEnabled = true;
            this.listBox25.Location = new System.Drawing.Point( 368, 50 );
            this.listBox25.Name = "listBox25";
            this.listBox25.ScrollAlwaysVisible = true;
            this.listBox25.Size = new System.Drawing.Size( 268, 160 );
            this.listBox25.Sorted = true;
            this.listBox25.TabIndex = 1;
            // 
            // listBox26
            // 
            this.listBox26.FormattingEnabled = true;
            this.listBox26.Location = new System.Drawing.Point( 6, 49 );
            this.listBox26.Name = "listBox26";
            this.listBox26.ScrollAlwaysVisible = true;
            this.listBox26.Size = new System.Drawing.Size( 268, 160 );
            this.listBox26.Sorted = true;
            this.listBox26.TabIndex = 0;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point( 6, 34 );
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size( 0, 13 );
            this.label49.TabIndex = 10;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point( 365, 34 );
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size( 0, 13 );
            this.label50.TabIndex = 11;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point( 6, 216 );
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size( 94, 13 );
            this.label51.TabIndex = 8;
            this.label51.Text = "Views available in:";
            this.label51.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point( 368, 216 );
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size( 94, 13 );
            this.label52.TabIndex = 9;
            this.label52.Text = "Views available in:";
            this.label52.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tabPage15
            // 
            this.tabPage15.Controls.Add(this.radioButton11);
            this.tabPage15.Controls.Add(this.radioButton12);
            this.tabPage15.Controls.Add(this.label53);
            this.tabPage15.Controls.Add(this.label54);
            this.tabPage15.Controls.Add(this.label55);
            this.tabPage15.Controls.Add(this.label56);
            this.tabPage15.Controls.Add(this.comboBox25);
            this.tabPage15.Controls.Add(this.comboBox26);
            this.tabPage15.Controls.Add(this.button53);
            this.tabPage15.Controls.Add(this.button54);
            this.tabPage15.Controls.Add(this.button55);
            this.tabPage15.Controls.Add(this.button56);
            this.tabPage15.Controls.Add(this.listBox27);
            this.tabPage15.Controls.Add(this.listBox28);
            this.tabPage15.Location = new System.Drawing.Point( 4, 44 );
            this.tabPage15.Name = "tabPage15";
            this.tabPage15.Size = new System.Drawing.Size( 642, 261 );
            this.tabPage15.TabIndex = 8;
            this.tabPage15.Text = "Groups";
            this.tabPage15.UseVisualStyleBackColor = true;
            // 
            // radioButton11
            // 
            this.radioButton11.AutoSize = true;
            this.radioButton11.Location = new System.Drawing.Point( 99, 13 );
            this.radioButton11.Name = "radioButton11";
            this.radioButton11.Size = new System.Drawing.Size( 71, 17 );
            this.radioButton11.TabIndex = 13;
            this.radioButton11.TabStop = true;
            this.radioButton11.Text = "&Resource";
            this.radioButton11.UseVisualStyleBackColor = true;
            // 
            // radioButton12
            // 
            this.radioButton12.AutoSize = true;
            this.radioButton12.Location = new System.Drawing.Point( 6, 13 );
            this.radioButton12.Name = "radioButton12";
            this.radioButton12.Size = new System.Drawing.Size( 49, 17 );
            this.radioButton12.TabIndex = 12;
            this.radioButton12.TabStop = true;
            this.radioButton12.Text = "T&ask";
            this.radioButton12.UseVisualStyleBackColor = true;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point( 365, 34 );
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size( 36, 13 );
            this.label53.TabIndex = 11;
            this.label53.Text = "\'File2:\'";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point( 6, 34 );
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size( 36, 13 );
            this.label54.TabIndex = 10;
            this.label54.Text = "\'File1:\'";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point( 365, 218 );
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size( 94, 13 );
            this.label55.TabIndex = 9;
            this.label55.Text = "Views available in:";
            this.label55.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point( 3, 218 );
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size( 94, 13 );
            this.label56.TabIndex = 8;
            this.label56.Text = "Views available in:";
            this.label56.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // comboBox25
            // 
            this.comboBox25.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox25.FormattingEnabled = true;
            this.comboBox25.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox25.Location = new System.Drawing.Point( 368, 232 );
            this.comboBox25.Name = "comboBox25";
            this.comboBox25.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox25.TabIndex = 7;
            // 
            // comboBox26
            // 
            this.comboBox26.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox26.FormattingEnabled = true;
            this.comboBox26.Items.AddRange(new object[] {
            "File1",
            "File2"});
            this.comboBox26.Location = new System.Drawing.Point( 6, 232 );
            this.comboBox26.Name = "comboBox26";
            this.comboBox26.Size = new System.Drawing.Size( 268, 21 );
            this.comboBox26.TabIndex = 6;
            // 
            // button53
            // 
            this.button53.Location = new System.Drawing.Point( 283, 152 );
            this.button53.Name = "button53";
            this.button53.Size = new System.Drawing.Size( 77, 23 );
            this.button53.TabIndex = 5;
            this.button53.Text = "&Delete...";
            this.button53.UseVisualStyleBackColor = true;
            // 
            // button54
            // 
            this.button54.Location = new System.Drawing.Point( 283, 124 );
            this.button54.Name = "button54";
            this.button54.Size = new System.Drawing.Size( 77, 23 );
            this.button54.TabIndex = 4;
            this.button54.Text = "Re&name...";
            this.button54.UseVisualStyleBackColor = true;
            // 
            // button55
            // 
            this.button55.Location = new System.Drawing.Point( 283, 90 );
            this.button55.Name = "button55";
            this.button55.Size = new System.Drawing.Size( 77, 23 );
            this.button55.TabIndex = 3;
            this.button55.Text = "Close";
            this.button55.UseVisualStyleBackColor = true;
            // 
            // button56
            // 
            this.button56.Location = new System.Drawing.Point( 282, 60 );
            this.button56.Name = "button56";
            this.button56.Size = new System.Drawing.Size( 77, 23 );
            this.button56.TabIndex = 2;
            this.button56.Text = "&Copy >>";
            this.button56.UseVisualStyleBackColor = true;
            // 
            // listBox27
            // 
            this.listBox27.FormattingEnabled = true;
            this.listBox27.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox27.Location = new System.Drawing.Point( 368, 50 );
            this.listBox27.Name = "listBox27";
            this.listBox27.ScrollAlwaysVisible = true;
            this.listBox27.Size = new System.Drawing.Size( 268, 160 );
            this.listBox27.TabIndex = 1;
            // 
            // listBox28
            // 
            this.listBox28.FormattingEnabled = true;
            this.listBox28.Items.AddRange(new object[] {
            "Item1",
            "Item2"});
            this.listBox28.Location = new System.Drawing.Point( 6, 49 );
            this.listBox28.Name = "listBox28";
            this.listBox28.ScrollAlwaysVisible = true;
            this.listBox28.Size = new System.Drawing.Size( 268, 160 );
            this.listBox28.TabIndex = 0;
            // 
            // Organizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 671, 324 );
            this.Controls.Add(this.tabControl);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Organizer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Organizer";
            this.tabControl.ResumeLayout(false);
            this.tabPageViews.ResumeLayout(false);
            this.tabPageViews.PerformLayout();
            this.tabPageTables.ResumeLayout(false);
            this.tabPageTables.PerformLayout();
            this.tabPageFilters.ResumeLayout(false);
            this.tabPageFilters.PerformLayout();
            this.tabPageCalendars.ResumeLayout(false);
            this.tabPageCalendars.PerformLayout();
            this.tabPageGroups.ResumeLayout(false);
            this.tabPageGroups.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.tabPage9.PerformLayout();
            this.tabPage11.ResumeLayout(false);
            this.tabPage11.PerformLayout();
            this.tabPage12.ResumeLayout(false);
            this.tabPage12.PerformLayout();
            this.tabPage13.ResumeLayout(false);
            this.tabPage13.PerformLayout();
            this.tabPage14.ResumeLayout(false);
            this.tabPage14.PerformLayout();
            this.tabPage15.ResumeLayout(false);
            this.tabPage15.PerformLayout();
            this.ResumeLayout(false);

        }

        // ********************************************************************************** 
        public Organizer( bool Upgrade )
        {
            // Controls must exist before Set fills combos and captions.
            InitializeComponent();
            // Stored before Set because SetFiles and the tab setters branch on UpgradeMode.
            UpgradeMode = Upgrade;
            // Set must run after the mode is stored, since it fills the combos and captions
            // according to that mode.
            Set();
        }

        // ********************************************************************************** 
        private void Set()
        {
            // Runs first because SetFiles reads sCancel/sCancelU, and SetViews reads
            // sCopyL/sCopyU, which only SetLanguage assigns.
            SetLanguage();
            // Builds the file list and shows the Views tab, the page selected at start.
            SetFiles();
        }
        
        // ================================================ SetCalendars 
        private void SetCalendars()
        {
            // Setting SelectedItem to a different entry raises SelectedIndexChanged, whose handler
            // calls SetCItems. If the combo already shows FileLeft, no event would fire, so
            // SetCItems is called directly instead. The left side always refreshes before the
            // right.
            if( cbCFilesL.SelectedItem != FileLeft ) cbCFilesL.SelectedItem = FileLeft;
            else SetCItems( FileLeft, true );
            // Same choice for the right side. Because ActiveLeft is true after a tab change, only
            // the left list gets a preselected item.
            if( cbCFilesR.SelectedItem != FileRight ) cbCFilesR.SelectedItem = FileRight;
            else SetCItems( FileRight, false );
            // Resets the caption to match ActiveLeft being true. In upgrade mode the upgrade
            // caption is shown.
            buttonCCopy.Text = (UpgradeMode ? sCopyU : sCopyL);
        }

        // ================================================ SetFiles 
        private void SetFiles()
        {
            // Rebuilt from scratch; SetFiles is only called from the constructor, so the combos
            // are filled once.
            Files = new ArrayList();
            OFile oFile;

            // An entry built from null is always added first, and both sides start on it.
            oFile = new OFile( null );
            Files.Add( oFile );
            FileLeft = oFile;
            FileRight = oFile;
                        
            // In upgrade mode the application's new file is added and placed on the left, the side
            // the upgrade copies from.
            if( UpgradeMode )
            {
                oFile = new OFile( Global.app.newFile );
                Files.Add( oFile );
                FileLeft = oFile;
            }
            
            // If the application has an open file it is added and placed on the right. Example:
            // upgrade mode with an open file gives three entries, with left = new file and right =
            // open file. Without upgrade and without an open file, there is one entry on both
            // sides, so every copy is refused by CheckFiles.
            if( Global.app.mFile != null )
            {
                oFile = new OFile( Global.app.mFile );
                Files.Add( oFile );
                FileRight = oFile;
            }
            
            // Sorting happens after FileLeft and FileRight are chosen. They hold references, so a
            // changed position does not affect them. ArrayList.Sort relies on the comparison OFile
            // itself provides.
            Files.Sort();
            // One array is shared by all combos, so every combo holds the same OFile instances
            // that FileLeft and FileRight point to.
            object[] oFiles = Files.ToArray();
                        
            // Calendars 
            cbCFilesL.Items.AddRange( oFiles );
            // In upgrade mode the left file cannot be changed by the user. The Set* methods can
            // still select it in code.
            if( !UpgradeMode ) cbCFilesL.Enabled = true;
            else cbCFilesL.Enabled = false;
            // The right combo stays enabled in both modes, so the destination can always be
            // chosen.
            cbCFilesR.Items.AddRange( oFiles );
            // Cancel caption chosen by mode. Set?Items later switches it to the close caption once
            // bClose is true.
            buttonCCancel.Text = (UpgradeMode ? sCancelU : sCancel);
            // Delete is hidden in upgrade mode. Rename stays visible.
            buttonCDelete.Visible = !UpgradeMode;
            
            // Filters 
            cbFFilesL.Items.AddRange( oFiles );
            // Same rule as the calendars tab: the left side is fixed in upgrade mode.
            if( !UpgradeMode ) cbFFilesL.Enabled = true;
            else cbFFilesL.Enabled = false;
            cbFFilesR.Items.AddRange( oFiles );
            // Filters cancel button follows the same mode rule as the other tabs.
            buttonFCancel.Text = (UpgradeMode ? sCancelU : sCancel);
            buttonFDelete.Visible = !UpgradeMode;
           
            // Groups 
            cbGFilesL.Items.AddRange( oFiles );
            // Groups left combo, locked in upgrade mode.
            if( !UpgradeMode ) cbGFilesL.Enabled = true;
            else cbGFilesL.Enabled = false;
            cbGFilesR.Items.AddRange( oFiles );
            // Groups cancel caption chosen by mode.
            buttonGCancel.Text = (UpgradeMode ? sCancelU : sCancel);
            buttonGDelete.Visible = !UpgradeMode;
            
            // Tables 
            cbTFilesL.Items.AddRange( oFiles );
            // Tables left combo, locked in upgrade mode.
            if( !UpgradeMode ) cbTFilesL.Enabled = true;
            else cbTFilesL.Enabled = false;
            cbTFilesR.Items.AddRange( oFiles );
            // Tables cancel caption chosen by mode.
            buttonTCancel.Text = (UpgradeMode ? sCancelU : sCancel);
            buttonTDelete.Visible = !UpgradeMode;
                        
            // Views 
            cbVFilesL.Items.AddRange( oFiles );
            // Views left combo, locked in upgrade mode.
            if( !UpgradeMode ) cbVFilesL.Enabled = true;
            else cbVFilesL.Enabled = false;
            cbVFilesR.Items.AddRange( oFiles );
            // Views cancel caption chosen by mode.
            buttonVCancel.Text = (UpgradeMode ? sCancelU : sCancel);
            buttonVDelete.Visible = !UpgradeMode;
                        
            // Views is the page shown at start, and no tab change event fires for it. It is filled
            // here: the combos have no selection yet, so SetViews selects FileLeft and FileRight,
            // and the handlers fill both lists.
            SetViews();
        }
        
        // ================================================ SetFilters 
        private void SetFilters()
        {
            // Same pattern as SetCalendars. Select the file to fire the handler, or call SetFItems
            // directly when it is already selected. This also rereads the list when the
            // Task/Resource radio changes.
            if( cbFFilesL.SelectedItem != FileLeft ) cbFFilesL.SelectedItem = FileLeft;
            else SetFItems( FileLeft, true );
            // Right filters list refreshed the same way, with ActiveLeft deciding which list gets
            // a selection.
            if( cbFFilesR.SelectedItem != FileRight ) cbFFilesR.SelectedItem = FileRight;
            else SetFItems( FileRight, false );
            // Copy caption reset for a fresh left-active state.
            buttonFCopy.Text = (UpgradeMode ? sCopyU : sCopyL);
        }
        
        // ================================================ SetGroups 
        private void SetGroups()
        {
            // Same pattern for groups. It also runs from rbGTask_CheckedChanged, so switching kind
            // rereads both lists.
            if( cbGFilesL.SelectedItem != FileLeft ) cbGFilesL.SelectedItem = FileLeft;
            else SetGItems( FileLeft, true );
            // Right groups list refreshed the same way.
            if( cbGFilesR.SelectedItem != FileRight ) cbGFilesR.SelectedItem = FileRight;
            else SetGItems( FileRight, false );
            // Copy caption reset for a fresh left-active state.
            buttonGCopy.Text = (UpgradeMode ? sCopyU : sCopyL);
        }

        // ================================================ SetTables 
        private void SetTables()
        {
            // Same pattern for tables. It also runs from rbTTask_CheckedChanged.
            if( cbTFilesL.SelectedItem != FileLeft ) cbTFilesL.SelectedItem = FileLeft;
            else SetTItems( FileLeft, true );
            // Right tables list refreshed the same way.
            if( cbTFilesR.SelectedItem != FileRight ) cbTFilesR.SelectedItem = FileRight;
            else SetTItems( FileRight, false );
            // Copy caption reset for a fresh left-active state.
            buttonTCopy.Text = (UpgradeMode ? sCopyU : sCopyL);
        }

        // ================================================ SetViews 
        private void SetViews()
        {
            // Same pattern for views. It is called at start and whenever the Views tab is
            // reselected.
            if( cbVFilesL.SelectedItem != FileLeft ) cbVFilesL.SelectedItem = FileLeft;
            else SetVItems( FileLeft, true );
            // Right views list refreshed the same way.
            if( cbVFilesR.SelectedItem != FileRight ) cbVFilesR.SelectedItem = FileRight;
            else SetVItems( FileRight, false );
            // Copy caption reset for a fresh left-active state.
            buttonVCopy.Text = (UpgradeMode ? sCopyU : sCopyL);
        }
        
        // ================================================ SetCItems 
        private void SetCItems( OFile oFile, bool bLeft )
        {
            // After any change the cancel button reads as a close button, even outside upgrade
            // mode.
            if( bClose ) buttonCCancel.Text = sCancelU;
            if( bLeft )
            {
                // Records the side's file. The field is shared, so the other tabs show this file
                // on this side next time they are refreshed.
                FileLeft = oFile;
                // File label shows the entry's string form in quotes followed by a colon.
                lblCFileL.Text = "'" + oFile + "':";
                lbCItemsL.Items.Clear();
                // Items are added unsorted, and the listbox's own sort orders them by display
                // text.
                foreach( MPXCalendar cal in oFile.Calendars ) lbCItemsL.Items.Add( cal );
                // Only the active side gets its first item selected, and the other side's
                // selection is cleared. This keeps at most one selected item across both lists,
                // which the button handlers rely on through ActiveLeft.
                if( ActiveLeft )
                {
                    if( lbCItemsL.Items.Count > 0 ) lbCItemsL.SelectedIndex = 0;
                    lbCItemsR.SelectedItem = null;
                }
            }
            else
            {
                // Right-side counterpart. It also runs when a copy refreshes the destination,
                // which is the right side when ActiveLeft is true.
                FileRight = oFile;
                lblCFileR.Text = "'" + oFile + "':";
                lbCItemsR.Items.Clear();
                foreach( MPXCalendar cal in oFile.Calendars ) lbCItemsR.Items.Add( cal );
                // Skipped when the left side is active, so copying left to right leaves the left
                // selection in place.
                if( !ActiveLeft )
                {
                    if( lbCItemsR.Items.Count > 0 ) lbCItemsR.SelectedIndex = 0;
                    lbCItemsL.SelectedItem = null;
                }
            }
        }

        // ================================================ SetFItems 
        private void SetFItems( OFile oFile, bool bLeft )
        {
            // Switches the filters cancel button to the close caption after a change.
            if( bClose ) buttonFCancel.Text = sCancelU;
            if( bLeft )
            {
                // Collects matching filters first so they can be sorted with FiltersComparer
                // before insertion.
                ArrayList List = new ArrayList();
                FileLeft = oFile;
                lblFFileL.Text = "'" + oFile + "':";
                lbFItemsL.Items.Clear();
                // The listbox was created with Sorted on. Turning it off keeps the comparer order,
                // which puts no-filter entries first instead of sorting them alphabetically.
                lbFItemsL.Sorted = false;
                foreach( Filter filter in oFile.Filters )
                    if( ( filter.Type == ClassType.Resource ) == rbFResource.Checked ) List.Add( filter );
                // Orders entries with IsNoFilter first, then by name.
                List.Sort( new FiltersComparer() );
                lbFItemsL.Items.AddRange( List.ToArray() );
                if( ActiveLeft )
                {
                    // Preselects the first entry only on the active side.
                    if( lbFItemsL.Items.Count > 0 ) lbFItemsL.SelectedIndex = 0;
                    lbFItemsR.SelectedItem = null;
                }
            }
            else
            {
                // Right-side counterpart, using the same radio state since both lists show one
                // kind at a time.
                ArrayList List = new ArrayList();
                FileRight = oFile;
                lblFFileR.Text = "'" + oFile + "':";
                lbFItemsR.Items.Clear();
                lbFItemsR.Sorted = false;
                foreach( Filter filter in oFile.Filters )
                    if( ( filter.Type == ClassType.Resource ) == rbFResource.Checked ) List.Add( filter );
                List.Sort( new FiltersComparer() );
                lbFItemsR.Items.AddRange( List.ToArray() );
                if( !ActiveLeft )
                {
                    if( lbFItemsR.Items.Count > 0 ) lbFItemsR.SelectedIndex = 0;
                    lbFItemsL.SelectedItem = null;
                }
            }
        }

        // ================================================ SetGItems 
        private void SetGItems( OFile oFile, bool bLeft )
        {
            // Switches the groups cancel button to the close caption after a change.
            if( bClose ) buttonGCancel.Text = sCancelU;
            if( bLeft )
            {
                ArrayList List = new ArrayList();
                FileLeft = oFile;
                lblGFileL.Text = "'" + oFile + "':";
                lbGItemsL.Items.Clear();
                // Sort off so the GroupsComparer order, with no-group entries first, survives
                // insertion.
                lbGItemsL.Sorted = false;
                foreach( Group group in oFile.Groups )
                    if( ( group.Type == ClassType.Resource ) == rbGResource.Checked ) List.Add( group );
                // Sorts no-group entries first, then by name.
                List.Sort( new GroupsComparer() );
                lbGItemsL.Items.AddRange( List.ToArray() );
                if( ActiveLeft )
                {
                    if( lbGItemsL.Items.Count > 0 ) lbGItemsL.SelectedIndex = 0;
                    lbGItemsR.SelectedItem = null;
                }
            }
            else
            {
                ArrayList List = new ArrayList();
                FileRight = oFile;
                lblGFileR.Text = "'" + oFile + "':";
                lbGItemsR.Items.Clear();
                // Right list sort turned off for the same reason as the left.
                lbGItemsR.Sorted = false;
                foreach( Group group in oFile.Groups )
                    if( ( group.Type == ClassType.Resource ) == rbGResource.Checked ) List.Add( group );
                List.Sort( new GroupsComparer() );
                lbGItemsR.Items.AddRange( List.ToArray() );
                if( !ActiveLeft )
                {
                    if( lbGItemsR.Items.Count > 0 ) lbGItemsR.SelectedIndex = 0;
                    lbGItemsL.SelectedItem = null;
                }
            }
        }

        // ================================================ SetTItems 
        private void SetTItems( OFile oFile, bool bLeft )
        {
            // Switches the tables cancel button to the close caption after a change.
            if( bClose ) buttonTCancel.Text = sCancelU;
            
            if( bLeft )
            {
                FileLeft = oFile;
                lblTFileL.Text = "'" + oFile + "':";
                lbTItemsL.Items.Clear();
                
                foreach( Table table in oFile.Tables )
                {
                    // A table is listed when its ResourceFlag equals the Resource radio state.
                    // Unlike filters and groups, the listbox keeps its own alphabetical sort here.
                    if( table.ResourceFlag == rbTResource.Checked )
                    {
                        lbTItemsL.Items.Add( table );
                    }
                }
             
                // Preselects the first table only on the active side.
                if( ActiveLeft )
                {
                    if( lbTItemsL.Items.Count > 0 ) lbTItemsL.SelectedIndex = 0;
                    lbTItemsR.SelectedItem = null;
                }
            }
            else
            {
                FileRight = oFile;
                lblTFileR.Text = "'" + oFile + "':";
                lbTItemsR.Items.Clear();
                
                foreach( Table table in oFile.Tables )
                {
                    // Same kind test for the right list.
                    if( table.ResourceFlag == rbTResource.Checked )
                    {
                        lbTItemsR.Items.Add( table );
                    }
                }
                
                if( !ActiveLeft )
                {
                    if( lbTItemsR.Items.Count > 0 ) lbTItemsR.SelectedIndex = 0;
                    lbTItemsL.SelectedItem = null;
                }
            }
        }

        // ================================================ SetVItems 
        private void SetVItems( OFile oFile, bool bLeft )
        {
            // Switches the views cancel button to the close caption after a change.
            if( bClose ) buttonVCancel.Text = sCancelU;
            
            if( bLeft )
            {
                FileLeft = oFile;
                lblVFileL.Text = "'" + oFile + "':";
                lbVItemsL.Items.Clear();
                
                // Views are read from the file's Views collection values; every view is listed,
                // with no kind filter.
                foreach( ViewData viewdata in oFile.Views.Values )
                {
                    lbVItemsL.Items.Add( viewdata );
                }
                
                // Preselects the first view only on the active side.
                if( ActiveLeft )
                {
                    if( lbVItemsL.Items.Count > 0 ) lbVItemsL.SelectedIndex = 0;
                    lbVItemsR.SelectedItem = null;
                }
            }
            else
            {
                FileRight = oFile;
                lblVFileR.Text = "'" + oFile + "':";
                lbVItemsR.Items.Clear();
                
                // Right list holds every view of FileRight.
                foreach( ViewData viewdata in oFile.Views.Values )
                {
                    lbVItemsR.Items.Add( viewdata );
                }
                
                if( !ActiveLeft )
                {
                    if( lbVItemsR.Items.Count > 0 ) lbVItemsR.SelectedIndex = 0;
                    lbVItemsL.SelectedItem = null;
                }
            }
        }
        
        // ================================================ SetAppViews 
        private void SetAppViews()
        {
            // Asks the application to rebuild its views after a change, but only when an
            // application object and an open file exist. Without an open file there is nothing on
            // screen to update.
            if( Global.app != null && Global.app.mFile != null ) Global.app.ReconstructViews();
        }
       
        // ================================================ SetAppFilters 
        private void SetAppFilters()
        {
            // Same guard before rebuilding filters.
            if( Global.app != null && Global.app.mFile != null ) Global.app.ReconstructFilters();
        }
        
        // ================================================ SetAppGroups 
        private void SetAppGroups()
        {
            // Same guard before rebuilding groups.
            if( Global.app != null && Global.app.mFile != null ) Global.app.ReconstructGroups();
        }

        // ================================================ SetAppTables 
        private void SetAppTables()
        {
            // Same guard before rebuilding tables.
            if( Global.app != null && Global.app.mFile != null ) Global.app.ReconstructTables();
        }

        // ================================================ SetAppCalendars 
        private void SetAppCalendars()
        {
            // Same guard before rebuilding calendars.
            if( Global.app != null && Global.app.mFile != null ) Global.app.ReconstructCalendars();
        }

        // ================================================ SetLanguage 
        private void SetLanguage()
        {
            // Every caption comes from the HPVDictionary lookup, replacing the designer's fixed
            // English text.
            this.Text = Global.lang.HPVDictionary["kFRMOrganizer"].ToString();
            tabPageCalendars.Text = Global.lang.HPVDictionary["kFRMOrganizer_Calendars"].ToString();
            tabPageFilters.Text = Global.lang.HPVDictionary["kFRMOrganizer_Filters"].ToString();
            tabPageGroups.Text = Global.lang.HPVDictionary["kFRMOrganizer_Groups"].ToString();
            tabPageTables.Text = Global.lang.HPVDictionary["kFRMOrganizer_Tables"].ToString();
            tabPageViews.Text = Global.lang.HPVDictionary["kFRMOrganizer_Views"].ToString();

            // Plural names reuse the tab captions just set, so labels and tabs stay in the same
            // wording.
            sCalendars = tabPageCalendars.Text;
            sFilters = tabPageFilters.Text;
            sGroups = tabPageGroups.Text;
            sTables = tabPageTables.Text;
            sViews = tabPageViews.Text;

            sCalendar = Global.lang.HPVDictionary["kFRMOrganizer_Calendar"].ToString();
            sFilter = Global.lang.HPVDictionary["kFRMOrganizer_Filter"].ToString();
            sGroup = Global.lang.HPVDictionary["kFRMOrganizer_Group"].ToString();
            sTable = Global.lang.HPVDictionary["kFRMOrganizer_Table"].ToString();
            sView = Global.lang.HPVDictionary["kFRMOrganizer_View"].ToString();

            // Both copy captions share one localized word. Only the arrow side differs, to show
            // the direction.
            sCopyL = Global.lang.HPVDictionary["kFRMOrganizer_Copy"].ToString() + " >>";
            sCopyR = "<< " + Global.lang.HPVDictionary["kFRMOrganizer_Copy"].ToString();
            sCopyU = Global.lang.HPVDictionary["kFRMOrganizer_Upgrade"].ToString() + " >>";
            // The cancel caption is borrowed from another form's dictionary key, and the close
            // caption from print preview.
            sCancel = Global.lang.HPVDictionary["kFRMCustomAutoFilter_Cancel"].ToString();
            sCancelU = Global.lang.HPVDictionary["kPrintPreview_Close"].ToString();
            
            sAvailable = Global.lang.HPVDictionary["kFRMOrganizer_Available"].ToString();
            
            // Message templates are kept raw, with their placeholders filled at the moment a
            // warning is shown.
            sCopyMsg = Global.lang.HPVDictionary["kFRMOrganizer_Copy_Msg"].ToString();
            sDeleteMsg = Global.lang.HPVDictionary["kFRMOrganizer_Delete_Msg"].ToString();
            sRenameMsg = Global.lang.HPVDictionary["kFRMOrganizer_Rename_Msg"].ToString();
            sInUseViewMsg = Global.lang.HPVDictionary["kFRMOrganizer_View_MsgInUse"].ToString();
            sDefaultViewMsg = Global.lang.HPVDictionary["kFRMOrganizer_View_MsgDefault"].ToString();
            sFilterMsg = Global.lang.HPVDictionary["kFRMOrganizer_Filter_Msg"].ToString();
            sGroupMsg = Global.lang.HPVDictionary["kFRMOrganizer_Group_Msg"].ToString();
            sInUseTableMsg = Global.lang.HPVDictionary["kFRMOrganizer_Table_MsgInUse"].ToString();
            sCalendarMsg = Global.lang.HPVDictionary["kFRMOrganizer_Calendar_Msg"].ToString();
            
            // Each tab's two labels get the same text. Example: a template "$ITEMS$ available in:"
            // with sCalendars "Calendars" gives "Calendars available in:".
            lblCAvailL.Text = sAvailable.Replace("$ITEMS$", sCalendars);
            lblCAvailR.Text = sAvailable.Replace("$ITEMS$", sCalendars);
            lblFAvailL.Text = sAvailable.Replace("$ITEMS$", sFilters);
            lblFAvailR.Text = sAvailable.Replace("$ITEMS$", sFilters);
            lblGAvailL.Text = sAvailable.Replace("$ITEMS$", sGroups);
            lblGAvailR.Text = sAvailable.Replace("$ITEMS$", sGroups);
            lblTAvailL.Text = sAvailable.Replace("$ITEMS$", sTables);
            lblTAvailR.Text = sAvailable.Replace("$ITEMS$", sTables);
            lblVAvailL.Text = sAvailable.Replace("$ITEMS$", sViews);
            lblVAvailR.Text = sAvailable.Replace("$ITEMS$", sViews);
            
            // All three Task/Resource radio pairs share the same two localized words.
            rbFResource.Text = Global.lang.HPVDictionary["kFRMTableMore_Resource"].ToString();
            rbFTask.Text = Global.lang.HPVDictionary["kFRMTableMore_Task"].ToString();
            rbGResource.Text = Global.lang.HPVDictionary["kFRMTableMore_Resource"].ToString();
            rbGTask.Text = Global.lang.HPVDictionary["kFRMTableMore_Task"].ToString();
            rbTResource.Text = Global.lang.HPVDictionary["kFRMTableMore_Resource"].ToString();
            rbTTask.Text = Global.lang.HPVDictionary["kFRMTableMore_Task"].ToString();
            
            sResource = Global.lang.HPVDictionary["kFRMTableMore_Resource"].ToString();
            sTask = Global.lang.HPVDictionary["kFRMTableMore_Task"].ToString();
            
            // Lower-cased with a trailing space so they read as a prefix in dialog titles, e.g.
            // sTask + sFilter.
            sResource = sResource.ToLower() + " ";
            sTask = sTask.ToLower() + " ";
            
            // Delete and rename captions for all five tabs come from the same two keys.
            buttonCDelete.Text = Global.lang.HPVDictionary["kFRMOrganizer_Delete"].ToString();
            buttonCRename.Text = Global.lang.HPVDictionary["kFRMOrganizer_Rename"].ToString();
            
            buttonFDelete.Text = Global.lang.HPVDictionary["kFRMOrganizer_Delete"].ToString();
            buttonFRename.Text = Global.lang.HPVDictionary["kFRMOrganizer_Rename"].ToString();
            
            buttonGDelete.Text = Global.lang.HPVDictionary["kFRMOrganizer_Delete"].ToString();
            buttonGRename.Text = Global.lang.HPVDictionary["kFRMOrganizer_Rename"].ToString();
            
            buttonTDelete.Text = Global.lang.HPVDictionary["kFRMOrganizer_Delete"].ToString();
            buttonTRename.Text = Global.lang.HPVDictionary["kFRMOrganizer_Rename"].ToString();
            
            buttonVDelete.Text = Global.lang.HPVDictionary["kFRMOrganizer_Delete"].ToString();
            buttonVRename.Text = Global.lang.HPVDictionary["kFRMOrganizer_Rename"].ToString();
        }

        // ================================================ cbFilesL_SelectedIndexChanged 
        private void cbFilesL_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Views left combo. It fires for user choices and for SelectedItem assignments in
            // SetViews, and passes the chosen OFile to SetVItems for the left side.
            SetVItems( (OFile)((ComboBox) sender).SelectedItem, true );
        }

        // ================================================ cbFilesR_SelectedIndexChanged 
        private void cbFilesR_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Views right combo, refilling the right list.
            SetVItems( (OFile)((ComboBox) sender).SelectedItem, false );
        }
        
        // ================================================ cbTFilesL_SelectedIndexChanged 
        private void cbTFilesL_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Tables left combo.
            SetTItems( (OFile)((ComboBox) sender).SelectedItem, true );
        }

        // ================================================ cbTFilesR_SelectedIndexChanged 
        private void cbTFilesR_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Tables right combo.
            SetTItems( (OFile)((ComboBox) sender).SelectedItem, false );
        }

        // ================================================ cbFFilesL_SelectedIndexChanged 
        private void cbFFilesL_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Filters left combo.
            SetFItems( (OFile)((ComboBox) sender).SelectedItem, true );
        }

        // ================================================ cbFFilesR_SelectedIndexChanged 
        private void cbFFilesR_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Filters right combo.
            SetFItems( (OFile)((ComboBox) sender).SelectedItem, false );
        }

        // ================================================ cbGFilesL_SelectedIndexChanged 
        private void cbGFilesL_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Groups left combo.
            SetGItems( (OFile)((ComboBox) sender).SelectedItem, true );
        }

        // ================================================ cbGFilesR_SelectedIndexChanged 
        private void cbGFilesR_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Groups right combo.
            SetGItems( (OFile)((ComboBox) sender).SelectedItem, false );
        }
        
        // ================================================ cbCFilesL_SelectedIndexChanged 
        private void cbCFilesL_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Calendars left combo.
            SetCItems( (OFile)((ComboBox) sender).SelectedItem, true );
        }

        // ================================================ cbCFilesR_SelectedIndexChanged 
        private void cbCFilesR_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Calendars right combo.
            SetCItems( (OFile)((ComboBox) sender).SelectedItem, false );
        }

        // ================================================ lbVItemsL_Click 
        private void lbVItemsL_Click( object sender, EventArgs e )
        {
            // Marks the left side as source and clears the right selection, so only one item is
            // selected across the two lists.
            ActiveLeft = true;
            lbVItemsR.SelectedItem = null;
            // Outside upgrade mode the caption shows the direction. In upgrade mode the caption
            // stays, and the button is enabled because left is the only allowed source.
            if( !UpgradeMode ) buttonVCopy.Text = sCopyL;
            else buttonVCopy.Enabled = ActiveLeft;
        }

        // ================================================ lbVItemsR_Click 
        private void lbVItemsR_Click( object sender, EventArgs e )
        {
            // Marks the right side as source and clears the left selection.
            ActiveLeft = false;
            lbVItemsL.SelectedItem = null;
            // In upgrade mode this disables copying, since ActiveLeft is now false. Rename still
            // acts on the right item.
            if( !UpgradeMode ) buttonVCopy.Text = sCopyR;
            else buttonVCopy.Enabled = ActiveLeft;
        }

        // ================================================ lbTItemsL_Click 
        private void lbTItemsL_Click( object sender, EventArgs e )
        {
            // Tables counterpart of lbVItemsL_Click.
            ActiveLeft = true;
            lbTItemsR.SelectedItem = null;
            if( !UpgradeMode ) buttonTCopy.Text = sCopyL;
            else buttonTCopy.Enabled = ActiveLeft;
        }

        // ================================================ lbTItemsR_Click 
        private void lbTItemsR_Click( object sender, EventArgs e )
        {
            // Tables counterpart of lbVItemsR_Click. It disables copy in upgrade mode.
            ActiveLeft = false;
            lbTItemsL.SelectedItem = null;
            if( !UpgradeMode ) buttonTCopy.Text = sCopyR;
            else buttonTCopy.Enabled = ActiveLeft;
        }

        // ================================================ lbFItemsL_Click 
        private void lbFItemsL_Click( object sender, EventArgs e )
        {
            // Filters left list becomes the source side.
            ActiveLeft = true;
            lbFItemsR.SelectedItem = null;
            if( !UpgradeMode ) buttonFCopy.Text = sCopyL;
            else buttonFCopy.Enabled = ActiveLeft;
        }

        // ================================================ lbFItemsR_Click 
        private void lbFItemsR_Click( object sender, EventArgs e )
        {
            // Filters right list becomes the source side. Copy is disabled in upgrade mode.
            ActiveLeft = false;
            lbFItemsL.SelectedItem = null;
            if( !UpgradeMode ) buttonFCopy.Text = sCopyR;
            else buttonFCopy.Enabled = ActiveLeft;
        }

        // ================================================ lbGItemsL_Click 
        private void lbGItemsL_Click( object sender, EventArgs e )
        {
            // Groups left list becomes the source side.
            ActiveLeft = true;
            lbGItemsR.SelectedItem = null;
            if( !UpgradeMode ) buttonGCopy.Text = sCopyL;
            else buttonGCopy.Enabled = ActiveLeft;
        }

        // ================================================ lbGItemsR_Click 
        private void lbGItemsR_Click( object sender, EventArgs e )
        {
            // Groups right list becomes the source side. Copy is disabled in upgrade mode.
            ActiveLeft = false;
            lbGItemsL.SelectedItem = null;
            if( !UpgradeMode ) buttonGCopy.Text = sCopyR;
            else buttonGCopy.Enabled = ActiveLeft;
        }

        // ================================================ lbCItemsL_Click 
        private void lbCItemsL_Click( object sender, EventArgs e )
        {
            // Calendars left list becomes the source side.
            ActiveLeft = true;
            lbCItemsR.SelectedItem = null;
            if( !UpgradeMode ) buttonCCopy.Text = sCopyL;
            else buttonCCopy.Enabled = ActiveLeft;
        }

        // ================================================ lbCItemsR_Click 
        private void lbCItemsR_Click( object sender, EventArgs e )
        {
            // Calendars right list becomes the source side. Copy is disabled in upgrade mode.
            ActiveLeft = false;
            lbCItemsL.SelectedItem = null;
            if( !UpgradeMode ) buttonCCopy.Text = sCopyR;
            else buttonCCopy.Enabled = ActiveLeft;
        }

        // ================================================ tabControl_SelectedIndexChanged 
        private void tabControl_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Each page is compared by reference against the page fields, and only the matching
            // setter runs.
            TabPage tabPage = ((TabControl) sender).SelectedTab;
            // Every page starts with the left side active, which the setters use to preselect the
            // left list.
            ActiveLeft = true;
            if( tabPage == tabPageViews ) SetViews();
            if( tabPage == tabPageTables )
            {
                // Entering the tab resets the kind to Task. If Resource was checked, checking Task
                // raises rbTTask_CheckedChanged, which already calls SetTables, so the else branch
                // avoids refreshing twice.
                if( rbTResource.Checked ) rbTTask.Checked = true;
                else SetTables();
            }
            if( tabPage == tabPageFilters )
            {
                // Same reset to Task for filters, refreshing once through rbFTask_CheckedChanged
                // or directly.
                if( rbFResource.Checked ) rbFTask.Checked = true;
                else SetFilters();
            }
            if( tabPage == tabPageGroups )
            {
                // Same reset to Task for groups.
                if( rbGResource.Checked ) rbGTask.Checked = true;
                else SetGroups();
            }
            // Calendars have no kind radio and refresh directly.
            if( tabPage == tabPageCalendars ) SetCalendars();
        }

        #region VIEWS *******************************************************************************
        // ================================================ buttonCancel_Click 
        private void buttonCancel_Click( object sender, EventArgs e )
        {
            // Shared by all five cancel buttons. Changes are made to the files as they happen, so
            // closing discards nothing that was already applied.
            Close();
        }

        // ================================================ buttonVCopy_Click 
        private void buttonVCopy_Click( object sender, EventArgs e )
        {
            // Starts as Yes so that a copy with no name clash in the destination proceeds without
            // asking.
            DialogResult result = DialogResult.Yes;
            // The active side is the source and the other side the destination.
            OFile sourceFile = ActiveLeft ? FileLeft : FileRight;
            OFile destFile = ActiveLeft ? FileRight : FileLeft;
            ViewData sourceItem = ActiveLeft ? (ViewData)lbVItemsL.SelectedItem : (ViewData)lbVItemsR.SelectedItem;
            // Nothing is selected, for example when the source list is empty.
            if( sourceItem == null ) return;
            
            // Refuses copying onto the same file entry.
            if( CheckFiles( sourceFile, destFile ) )
            {
                // On a name clash the OrganizerCopy dialog decides. Yes proceeds with the copy,
                // Retry switches to renaming, and anything else cancels.
                if( destFile.ExistsView( sourceItem.Name ) )
                {
                    OrganizerCopy oOrganizerCopy = new OrganizerCopy( sView, sourceItem.Name, sourceFile.Name, destFile.Name );
                    result = oOrganizerCopy.ShowDialog();
                    oOrganizerCopy.Dispose();
                }

                switch( result )
                {
                    // Only the in-use check runs, against the destination file. A same-named view
                    // shown in a pane of the open file blocks the copy.
                    case DialogResult.Yes : if( CheckView( destFile, sourceItem, false, true ) )
                        {
                            destFile.AddView( sourceItem );
                            // Refreshes the destination list, the side opposite ActiveLeft.
                            // Because ActiveLeft is unchanged, the source selection stays as it
                            // was.
                            bClose = true; SetVItems( destFile, !ActiveLeft );
                            SetAppViews();
                        }
                        break;
                    // Retry opens the rename handler, which acts on the active side, so the
                    // selected view in the source file is renamed. The copy is not repeated
                    // afterwards.
                    case DialogResult.Retry : buttonVRename_Click( null, null ); break;
                    default : break;
                }
            }
        }
        
        // ================================================ buttonVRename_Click 
        private void buttonVRename_Click( object sender, EventArgs e )
        {
            // The rename acts on the active side's file and selected view.
            OFile oFile = ActiveLeft ? FileLeft : FileRight;
            ViewData oItem = ActiveLeft ? (ViewData)lbVItemsL.SelectedItem : (ViewData)lbVItemsR.SelectedItem;
            if( oItem == null ) return;

            OrganizerRename oOrganizerRename;
            // Created before the check so the single Dispose at the end covers every path.
            oOrganizerRename = new OrganizerRename( oFile.Name, sView, oItem.Name );

            // Only the default-view rule applies here: the localized Gantt chart view of an XML
            // file cannot be renamed.
            if( CheckView( oFile, oItem, true, false ) )
                {
            // The dialog reopens after each rejected name, and the loop ends on cancel or on a
            // successful rename.
            while( oOrganizerRename.ShowDialog() == DialogResult.OK )
            {
                // A name taken by another view is rejected. Keeping the item's own name passes, so
                // confirming without change still renames to the same name.
                if( oFile.ExistsView( oOrganizerRename.NewName ) && oItem.Name != oOrganizerRename.NewName )
                    MessageBox.Show( this, sRenameMsg.Replace( "$NAME$", oOrganizerRename.NewName ), Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                else
                {
                    oFile.RenameView( oItem, oOrganizerRename.NewName );
                    bClose = true;
                    // Both sides are refilled because the same file may be shown on both.
                    SetVItems( FileLeft, true );
                    SetVItems( FileRight, false );
                    // The refill selected the first entry, so the renamed view is reselected by
                    // reference on the active side.
                    if( ActiveLeft ) lbVItemsL.SelectedItem = oItem;
                    else lbVItemsR.SelectedItem = oItem;
                    SetAppViews();
                    break;
                }
            }
            }

            oOrganizerRename.Dispose();
        }

        // ================================================ buttonVDelete_Click 
        private void buttonVDelete_Click( object sender, EventArgs e )
        {
            OFile oFile = ActiveLeft ? FileLeft : FileRight;
            ViewData oItem = ActiveLeft ? (ViewData)lbVItemsL.SelectedItem : (ViewData)lbVItemsR.SelectedItem;
            if( oItem == null ) return;

            // Fills $NAME$ with the view name for the confirmation text.
            string message = sDeleteMsg.Replace( "$NAME$", oItem.Name );
            // The confirmation comes first. CheckView only runs, and shows its warnings, after the
            // user answers Yes, because && stops at a No.
            if( MessageBox.Show( this, message, Global.app.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes
                && CheckView( oFile, oItem, true, true ) )
            {
                oFile.DeleteView( oItem );
                bClose = true;
                // Refreshes only the active side's list.
                SetVItems( oFile, ActiveLeft );
                SetAppViews();
            }
        }
        
        // ================================================ CheckView 
        private bool CheckView( OFile selFile, ViewData selItem, bool checkDefault, bool checkInUse )
        {
            // Both checks run independently, so a view can trigger two warnings before false is
            // returned.
            bool allow = true;

            // The default rule applies only to XML files and only to a view named exactly as the
            // localized Gantt chart entry.
            if( checkDefault && selFile.IsXml && selItem.Name == Global.lang.HPVDictionary["kView_Gantt_Chart"].ToString() )
            {
                MessageBox.Show( this, sDefaultViewMsg, Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                allow = false;
            }
            
            // The in-use rule applies only when the file entry wraps the application's currently
            // open file.
            if( checkInUse && selFile.MppFile == Global.app.mFile )
            {
                string sLowerViewName = "";
                string sUpperViewName = "";

                // Only a pane that exists, is visible and has a view contributes a name.
                if( Global.app.lowerView != null && Global.app.lowerView.Visible && Global.app.lowerView.View != null )
                    sLowerViewName = Global.app.lowerView.View.Name;
                if( Global.app.upperView != null && Global.app.upperView.Visible && Global.app.upperView.View != null )
                    sUpperViewName = Global.app.upperView.View.Name;

                // Views are matched by name, so a same-named view in this file counts as in use.
                if( selItem.Name == sLowerViewName || selItem.Name == sUpperViewName )
                {
                    MessageBox.Show( this, sInUseViewMsg.Replace( "$VIEW$", selItem.Name ), Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    allow = false;
                }
            }

            // True when no rule refused the action.
            return allow;
        }
        #endregion VIEWS

        #region TABLES ******************************************************************************
        // ================================================ buttonTCopy_Click 
        private void buttonTCopy_Click( object sender, EventArgs e )
        {
            // Starts as Yes so that a table without a name clash is copied without asking.
            DialogResult result = DialogResult.Yes;
            OFile sourceFile = ActiveLeft ? FileLeft : FileRight;
            OFile destFile = ActiveLeft ? FileRight : FileLeft;
            Table sourceItem = ActiveLeft ? (Table)lbTItemsL.SelectedItem : (Table)lbTItemsR.SelectedItem;
            if( sourceItem == null ) return;
            
            // Kind prefix for the dialog title, taken from the radio that is checked.
            string className = rbTTask.Checked ? sTask : sResource;

            if( CheckFiles( sourceFile, destFile ) )
            {
                // Name clashes are checked only among tables of the same kind. A task and a
                // resource table may share a name.
                if( destFile.ExistsTable( sourceItem.Name, rbTResource.Checked ) )
                {
                    // Dialog title combines kind and noun, e.g. sResource + sTable.
                    OrganizerCopy oOrganizerCopy = new OrganizerCopy( className + sTable, sourceItem.Name, sourceFile.Name, destFile.Name );
                    result = oOrganizerCopy.ShowDialog();
                    oOrganizerCopy.Dispose();
                }

                switch( result )
                {
                    // Blocks copying over a table that is shown in a visible pane when the
                    // destination is the open file.
                    case DialogResult.Yes : if( CheckTable( destFile, sourceItem ) )
                        {
                            destFile.AddTable( sourceItem );
                            // Refreshes the destination side so the copied table appears.
                            bClose = true; SetTItems( destFile, !ActiveLeft );
                            SetAppTables();
                        }
                        break;
                    // Retry renames the selected table in the source file through the rename
                    // handler.
                    case DialogResult.Retry : buttonTRename_Click( null, null ); break;
                    default : break;
                }
            }
        }
        
        // ================================================ buttonTRename_Click 
        private void buttonTRename_Click( object sender, EventArgs e )
        {
            // The rename acts on the active side. No in-use check is made for renaming tables.
            OFile oFile = ActiveLeft ? FileLeft : FileRight;
            Table oItem = ActiveLeft ? (Table)lbTItemsL.SelectedItem : (Table)lbTItemsR.SelectedItem;
            if( oItem == null ) return;

            string className = rbTTask.Checked ? sTask : sResource;
            OrganizerRename oOrganizerRename = new OrganizerRename( oFile.Name, className + sTable, oItem.Name );

            // Loops until cancel or until a name not used by another table of the same kind.
            while( oOrganizerRename.ShowDialog() == DialogResult.OK )
            {
                if( oFile.ExistsTable( oOrganizerRename.NewName, rbTResource.Checked ) && oItem.Name != oOrganizerRename.NewName )
                    MessageBox.Show( this, sRenameMsg.Replace( "$NAME$", oOrganizerRename.NewName ), Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                else
                {
                    // Renames, refreshes both sides, then reselects the renamed table by
                    // reference.
                    oFile.RenameTable( oItem, oOrganizerRename.NewName );
                    bClose = true;
                    SetTItems( FileLeft, true );
                    SetTItems( FileRight, false );
                    if( ActiveLeft ) lbTItemsL.SelectedItem = oItem;
                    else lbTItemsR.SelectedItem = oItem;
                    SetAppTables();
                    break;
                }
            }

            oOrganizerRename.Dispose();
        }

        // ================================================ buttonTDelete_Click 
        private void buttonTDelete_Click( object sender, EventArgs e )
        {
            OFile oFile = ActiveLeft ? FileLeft : FileRight;
            Table oItem = ActiveLeft ? (Table)lbTItemsL.SelectedItem : (Table)lbTItemsR.SelectedItem;
            if( oItem == null ) return;

            // Confirmation text names the table being deleted.
            string message = sDeleteMsg.Replace("$NAME$", oItem.Name);
            // The in-use check only runs after the user confirms.
            if( MessageBox.Show( this, message, Global.app.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes
                && CheckTable( oFile, oItem ) )
            {
                oFile.DeleteTable( oItem );
                bClose = true;
                SetTItems( oFile, ActiveLeft );
                SetAppTables();
            }
        }

        // ================================================ CheckTable 
        private bool CheckTable( OFile selFile, Table selItem )
        {
            // Files other than the application's open file always pass.
            bool allow = true;
            if( selFile.MppFile == Global.app.mFile )
            {
                bool inUse = false;
                // Tables are matched by name and kind against the table shown in the pane, so a
                // table copied from another file is matched too.
                if( Global.app.lowerView != null && Global.app.lowerView.Visible && Global.app.lowerView.View != null && IsSameTable( Global.app.lowerView.View.Table, selItem ) ) inUse = true;
                // The upper pane is checked the same way as the lower one. Either match blocks the
                // action.
                if( Global.app.upperView != null && Global.app.upperView.Visible && Global.app.upperView.View != null && IsSameTable( Global.app.upperView.View.Table, selItem ) ) inUse = true;

                if( inUse )
                {
                    MessageBox.Show( this, sInUseTableMsg.Replace( "$TABLE$", selItem.Name ), Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    allow = false;
                }
            }
            // False after the warning for a table in use.
            return allow;
        }

        // ================================================ IsSameTable 
        private bool IsSameTable( Table shown, Table selItem )
        {
            // The same instance always matches.
            if( shown == selItem ) return true;
            // Otherwise a match needs a shown table with the same kind flag and the same name. A
            // pane without a table never matches.
            return shown != null && shown.ResourceFlag == selItem.ResourceFlag && shown.Name == selItem.Name;
        }
        #endregion TABLES

        #region FILTERS *****************************************************************************
        // ================================================ buttonFCopy_Click 
        private void buttonFCopy_Click( object sender, EventArgs e )
        {
            // Starts as Yes so that copying a filter without a name clash proceeds without asking.
            DialogResult result = DialogResult.Yes;
            OFile sourceFile = ActiveLeft ? FileLeft : FileRight;
            OFile destFile = ActiveLeft ? FileRight : FileLeft;
            Filter sourceItem = ActiveLeft ? (Filter)lbFItemsL.SelectedItem : (Filter)lbFItemsR.SelectedItem;
            if( sourceItem == null ) return;
            
            // Kind prefix for the dialog title.
            string className = rbFTask.Checked ? sTask : sResource;

            // Besides the same-file rule, a no-filter entry is refused as the source. No in-use
            // check exists for filters.
            if( CheckFiles( sourceFile, destFile ) && CheckFilter( sourceItem ) )
            {
                // Clash check limited to filters of the radio's kind.
                if( destFile.ExistsFilter( sourceItem.Name, rbFResource.Checked ) )
                {
                    OrganizerCopy oOrganizerCopy = new OrganizerCopy( className + sFilter, sourceItem.Name, sourceFile.Name, destFile.Name );
                    result = oOrganizerCopy.ShowDialog();
                    oOrganizerCopy.Dispose();
                }

                switch( result )
                {
                    // On Yes the filter is added to the destination, with no further check.
                    case DialogResult.Yes :destFile.AddFilter( sourceItem );
                        bClose = true; SetFItems( destFile, !ActiveLeft );
                        SetAppFilters();
                        break;
                    // Retry renames the selected filter in the source file.
                    case DialogResult.Retry : buttonFRename_Click( null, null ); break;
                    default : break;
                }
            }
        }
        
        // ================================================ buttonFRename_Click 
        private void buttonFRename_Click( object sender, EventArgs e )
        {
            // The rename acts on the active side's selected filter.
            OFile oFile = ActiveLeft ? FileLeft : FileRight;
            Filter oItem = ActiveLeft ? (Filter)lbFItemsL.SelectedItem : (Filter)lbFItemsR.SelectedItem;
            if( oItem == null ) return;

            string className = rbFTask.Checked ? sTask : sResource;
            OrganizerRename oOrganizerRename = new OrganizerRename( oFile.Name, className + sFilter, oItem.Name );
            // A no-filter entry is refused before the dialog is shown. The dialog is still
            // disposed below.
            if( CheckFilter( oItem ) )
            {
                while( oOrganizerRename.ShowDialog() == DialogResult.OK )
                {
                    // Rejects a name already used by another filter of the same kind, and reopens
                    // the dialog.
                    if( oFile.ExistsFilter( oOrganizerRename.NewName, rbFResource.Checked ) && oItem.Name != oOrganizerRename.NewName )
                        MessageBox.Show( this, sRenameMsg.Replace( "$NAME$", oOrganizerRename.NewName ), Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    else
                    {
                        // After renaming, both sides are refilled and the filter is reselected by
                        // reference.
                        oFile.RenameFilter( oItem, oOrganizerRename.NewName );
                        bClose = true;
                        SetFItems( FileLeft, true );
                        SetFItems( FileRight, false );
                        if( ActiveLeft ) lbFItemsL.SelectedItem = oItem;
                        else lbFItemsR.SelectedItem = oItem;
                        SetAppFilters();
                        break;
                    }
                }
            }

            oOrganizerRename.Dispose();
        }

        // ================================================ buttonFDelete_Click 
        private void buttonFDelete_Click( object sender, EventArgs e )
        {
            OFile oFile = ActiveLeft ? FileLeft : FileRight;
            Filter oItem = ActiveLeft ? (Filter)lbFItemsL.SelectedItem : (Filter)lbFItemsR.SelectedItem;
            if( oItem == null ) return;

            // Confirmation text names the filter.
            string message = sDeleteMsg.Replace( "$NAME$", oItem.Name );
            // The no-filter check runs only after the user confirms deletion.
            if( MessageBox.Show( this, message, Global.app.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes
                && CheckFilter( oItem ) )
            {
                oFile.DeleteFilter( oItem );
                bClose = true;
                SetFItems( oFile, ActiveLeft );
                SetAppFilters();
            }
        }
        
        // ================================================ CheckFilter 
        private bool CheckFilter( Filter selItem )
        {
            // Refuses only entries whose IsNoFilter is set.
            bool allow = true;
            if( selItem.IsNoFilter )
            {
                MessageBox.Show( this, sFilterMsg, Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                allow = false;
            }
            return allow;
        }
        #endregion FILTERS

        #region GROUPS ******************************************************************************
        // ================================================ buttonGCopy_Click 
        private void buttonGCopy_Click( object sender, EventArgs e )
        {
            // Starts as Yes so that copying a group without a name clash proceeds without asking.
            DialogResult result = DialogResult.Yes;
            OFile sourceFile = ActiveLeft ? FileLeft : FileRight;
            OFile destFile = ActiveLeft ? FileRight : FileLeft;
            Group sourceItem = ActiveLeft ? (Group)lbGItemsL.SelectedItem : (Group)lbGItemsR.SelectedItem;
            if( sourceItem == null ) return;
            
            // Kind prefix for the dialog title.
            string className = rbGTask.Checked ? sTask : sResource;

            // A no-group entry cannot be the copy source.
            if( CheckFiles( sourceFile, destFile ) && CheckGroup( sourceItem ) )
            {
                // Clash check limited to groups of the radio's kind.
                if( destFile.ExistsGroup( sourceItem.Name, rbGResource.Checked ) )
                {
                    OrganizerCopy oOrganizerCopy = new OrganizerCopy( className + sGroup, sourceItem.Name, sourceFile.Name, destFile.Name );
                    result = oOrganizerCopy.ShowDialog();
                    oOrganizerCopy.Dispose();
                }

                switch( result )
                {
                    // Adds the group, then refreshes the destination list and the application's
                    // groups.
                    case DialogResult.Yes : destFile.AddGroup( sourceItem );
                        bClose = true; SetGItems( destFile, !ActiveLeft );
                        SetAppGroups();
                        break;
                    // Retry renames the selected group in the source file.
                    case DialogResult.Retry : buttonGRename_Click( null, null ); break;
                    default : break;
                }
            }
        }
        
        // ================================================ buttonGRename_Click 
        private void buttonGRename_Click( object sender, EventArgs e )
        {
            // The rename acts on the active side's selected group.
            OFile oFile = ActiveLeft ? FileLeft : FileRight;
            Group oItem = ActiveLeft ? (Group)lbGItemsL.SelectedItem : (Group)lbGItemsR.SelectedItem;
            if( oItem == null ) return;

            string className = rbGTask.Checked ? sTask : sResource;
            OrganizerRename oOrganizerRename = new OrganizerRename( oFile.Name, className + sGroup, oItem.Name );
            // A no-group entry is refused before the dialog is shown.
            if( CheckGroup( oItem ) )
            {
                while( oOrganizerRename.ShowDialog() == DialogResult.OK )
                {
                    // Rejects a name used by another group of the same kind.
                    if( oFile.ExistsGroup( oOrganizerRename.NewName, rbGResource.Checked ) && oItem.Name != oOrganizerRename.NewName )
                        MessageBox.Show( this, sRenameMsg.Replace( "$NAME$", oOrganizerRename.NewName ), Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    else
                    {
                        // After renaming, both sides are refilled and the group is reselected.
                        oFile.RenameGroup( oItem, oOrganizerRename.NewName );
                        bClose = true;
                        SetGItems( FileLeft, true );
                        SetGItems( FileRight, false );
                        if( ActiveLeft ) lbGItemsL.SelectedItem = oItem;
                        else lbGItemsR.SelectedItem = oItem;
                        SetAppGroups();
                        break;
                    }
                }
            }

            oOrganizerRename.Dispose();
        }

        // ================================================ buttonGDelete_Click 
        private void buttonGDelete_Click( object sender, EventArgs e )
        {
            OFile oFile = ActiveLeft ? FileLeft : FileRight;
            Group oItem = ActiveLeft ? (Group)lbGItemsL.SelectedItem : (Group)lbGItemsR.SelectedItem;
            if( oItem == null ) return;

            // Confirmation text names the group.
            string message = sDeleteMsg.Replace( "$NAME$", oItem.Name );
            // The no-group check runs only after confirmation.
            if( MessageBox.Show( this, message, Global.app.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes
                && CheckGroup( oItem ) )
            {
                oFile.DeleteGroup( oItem );
                bClose = true;
                SetGItems( oFile, ActiveLeft );
                SetAppGroups();
            }
        }
        
        // ================================================ CheckGroup 
        private bool CheckGroup( Group selItem )
        {
            // Refuses entries whose IsNoGroup is set, naming them in the warning.
            bool allow = true;
            if( selItem.IsNoGroup )
            {
                MessageBox.Show( this, sGroupMsg.Replace( "$GROUP$", selItem.Name ), Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                allow = false;
            }
            return allow;
        }
        #endregion GROUPS

        #region CALENDARS ***************************************************************************
        // ================================================ buttonCCopy_Click 
        private void buttonCCopy_Click( object sender, EventArgs e )
        {
            // Starts as Yes so that copying a calendar without a name clash proceeds without
            // asking.
            DialogResult result = DialogResult.Yes;
            OFile sourceFile = ActiveLeft ? FileLeft : FileRight;
            OFile destFile = ActiveLeft ? FileRight : FileLeft;
            MPXCalendar sourceItem = ActiveLeft ? (MPXCalendar)lbCItemsL.SelectedItem : (MPXCalendar)lbCItemsR.SelectedItem;
            if( sourceItem == null ) return;
            
            // Only the same-file rule applies to copying calendars. CheckCalendar is not consulted
            // here.
            if( CheckFiles( sourceFile, destFile ) )
            {
                // Calendar names have no kind, so clashes are checked by name alone.
                if( destFile.ExistsCalendar( sourceItem.Name ) )
                {
                    OrganizerCopy oOrganizerCopy = new OrganizerCopy( sCalendar, sourceItem.Name, sourceFile.Name, destFile.Name );
                    result = oOrganizerCopy.ShowDialog();
                    oOrganizerCopy.Dispose();
                }

                switch( result )
                {
                    // Adds the calendar, then refreshes the destination and the application's
                    // calendars.
                    case DialogResult.Yes :destFile.AddCalendar( sourceItem );
                        bClose = true; SetCItems( destFile, !ActiveLeft );
                        SetAppCalendars();
                        break;
                    // Retry renames the selected calendar in the source file.
                    case DialogResult.Retry : buttonCRename_Click( null, null ); break;
                    default : break;
                }
            }
        }
        
        // ================================================ buttonCRename_Click 
        private void buttonCRename_Click( object sender, EventArgs e )
        {
            // The rename acts on the active side's selected calendar.
            OFile oFile = ActiveLeft ? FileLeft : FileRight;
            MPXCalendar oItem = ActiveLeft ? (MPXCalendar)lbCItemsL.SelectedItem : (MPXCalendar)lbCItemsR.SelectedItem;
            if( oItem == null ) return;

            OrganizerRename oOrganizerRename = new OrganizerRename( oFile.Name, sCalendar, oItem.Name );
            // Loops until cancel or until an acceptable name is given.
            while( oOrganizerRename.ShowDialog() == DialogResult.OK )
            {
                // Rejects a name used by another calendar, then reopens the dialog.
                if( oFile.ExistsCalendar( oOrganizerRename.NewName ) && oItem.Name != oOrganizerRename.NewName )
                    MessageBox.Show( this, sRenameMsg.Replace( "$NAME$", oOrganizerRename.NewName ), Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                else
                {
                    // The calendar check runs only once a free name is given. A refusal ends the
                    // loop without renaming.
                    if( !CheckCalendar( oItem ) ) break;
                    // After renaming, both sides are refilled and the calendar is reselected by
                    // reference.
                    oFile.RenameCalendar( oItem, oOrganizerRename.NewName );
                    bClose = true;
                    SetCItems( FileLeft, true );
                    SetCItems( FileRight, false );
                    if( ActiveLeft ) lbCItemsL.SelectedItem = oItem;
                    else lbCItemsR.SelectedItem = oItem;
                    SetAppCalendars();
                    break;
                }
            }

            oOrganizerRename.Dispose();
        }

        // ================================================ buttonCDelete_Click 
        private void buttonCDelete_Click( object sender, EventArgs e )
        {
            OFile oFile = ActiveLeft ? FileLeft : FileRight;
            MPXCalendar oItem = ActiveLeft ? (MPXCalendar)lbCItemsL.SelectedItem : (MPXCalendar)lbCItemsR.SelectedItem;
            if( oItem == null ) return;

            // Confirmation text names the calendar.
            string message = sDeleteMsg.Replace( "$NAME$", oItem.Name );
            // CheckCalendar only runs after the user answers Yes.
            if( MessageBox.Show( this, message, Global.app.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes
                && CheckCalendar( oItem ) )
            {
                oFile.DeleteCalendar( oItem );
                bClose = true;
                SetCItems( oFile, ActiveLeft );
                SetAppCalendars();
            }
        }
        
        // ================================================ CheckCalendar 
        private bool CheckCalendar( MPXCalendar selItem )
        {
            // Only the UniqueID is tested. A calendar with UniqueID 1 is refused whatever its
            // name.
            bool allow = true;
            if( selItem.UniqueID == 1 )
            {
                MessageBox.Show( this, sCalendarMsg, Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                allow = false;
            }
            return allow;
        }
        #endregion CALENDARS

        #region RADIOBUTTONS ************************************************************************
        // ================================================ CheckFiles 
        private bool CheckFiles( OFile sourceFile, OFile destFile )
        {
            // Compares entries by reference. Two distinct OFile objects always pass, even if they
            // wrap the same file.
            bool allow = true;
            // Example: with one entry shown on both sides, sourceFile == destFile, so the warning
            // appears and nothing is copied.
            if( sourceFile == destFile )
            {
                MessageBox.Show( this, sCopyMsg, Global.app.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning );
                allow = false;
            }
            return allow;
        }

        // ================================================ rbTTask_CheckedChanged 
        private void rbTTask_CheckedChanged( object sender, EventArgs e )
        {
            // Fires on both checking and unchecking Task, which covers a change to Resource. Each
            // kind switch rereads both table lists.
            SetTables();
        }

        // ================================================ rbFTask_CheckedChanged 
        private void rbFTask_CheckedChanged( object sender, EventArgs e )
        {
            // Same single-handler arrangement for the filter kind radios.
            SetFilters();
        }

        // ================================================ rbGTask_CheckedChanged 
        private void rbGTask_CheckedChanged( object sender, EventArgs e )
        {
            // Same single-handler arrangement for the group kind radios.
            SetGroups();
        }
        #endregion
        
        #region FILTERSCOMPARER
        /// <summary>
        /// Orders filters for SetFItems. Both arguments must be Filter objects, or the casts throw.
        /// </summary>
        protected class FiltersComparer : System.Collections.IComparer
        {
            public int Compare( object x, object y )
            {
                int rslt = 0;
                Filter f1 = (Filter) x;
                Filter f2 = (Filter) y;
                // Comparing f2 to f1 reverses the bool order so that true sorts first. Example: f1
                // no-filter and f2 not gives false.CompareTo(true) = -1, so f1 comes first.
                rslt = f2.IsNoFilter.CompareTo( f1.IsNoFilter );
                // Ties on the flag fall back to the culture-aware name comparison of
                // String.CompareTo.
                if( rslt == 0 ) rslt = f1.Name.CompareTo( f2.Name );
                return rslt;
            }
        }
        #endregion FILTERSCOMPARER
        
        #region GROUPSCOMPARER
        /// <summary>
        /// Orders groups for SetGItems in the same way, with no-group entries before named groups.
        /// </summary>
        protected class GroupsComparer : System.Collections.IComparer
        {
            public int Compare( object x, object y )
            {
                int rslt = 0;
                Group f1 = (Group) x;
                Group f2 = (Group) y;
                // Reversed bool comparison: an entry with IsNoGroup true sorts ahead of one with
                // false.
                rslt = f2.IsNoGroup.CompareTo( f1.IsNoGroup );
                // Ties on the flag are ordered by name.
                if( rslt == 0 ) rslt = f1.Name.CompareTo( f2.Name );
                return rslt;
            }
        }
        #endregion GROUPSCOMPARER
    }
}
