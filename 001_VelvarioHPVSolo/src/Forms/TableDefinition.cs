/*
 * Lets the user edit a table's list of columns in a hand-drawn grid of 256 rows by six cells, each
 * row a GridColumn of display strings. The constructor builds editor controls and drawing
 * resources that are static on GridColumn and shared by every row. It then loads the table's
 * columns into GridColumns, skipping those with field type 65535. Clicking a cell commits the
 * previous cell through AcceptAndSave and sets SelectedCell, which lays the matching editor over
 * the cell. The editors and textBoxField copy text to each other only when the sender has focus.
 * OK checks the name and columns, rebuilds Column objects with GetColumn, registers a new table
 * after a duplicate-name check, and adds or removes a leading 65535 column to match the
 * lock-first-column option.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using Velvario.HPV7;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Screens.Common;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Summary description for TableDefinition.
	/// </summary>
	public class TableDefinition : Form
	{
		/// <summary>
		/// One grid row: six display strings indexed by FieldType. The static members are shared by
		/// all rows and by every open instance of the form, and the form constructor replaces the
		/// editor controls each time it runs.
		/// </summary>
		private class GridColumn
		{
			/// <summary>
			/// The order matches the index into Fields, the drawing order of the cells and the
			/// values of SelectedCell.X, which is cast to this enum.
			/// </summary>
			public enum FieldType
			{
				FieldName,
				AlignData,
				Width,
				Title,
				AlignTitle,
				HeaderWrapping
			}
			
			/// <summary>
			/// Cell texts exactly as drawn; they become a Column again only in GetColumn, so each
			/// text must be a title or combo item that GetColumn can match back.
			/// </summary>
			public string[] Fields = new string[6];
			public int[] Values = new int[6];
			/// <summary>
			/// True for a row with no field chosen; OK skips such rows when it builds the column
			/// list.
			/// </summary>
			public bool Empty;

			/// <summary>
			/// Copies of the file's field lists, used as the data source of ComboField and to check
			/// typed field names in AcceptField.
			/// </summary>
			public static ArrayList TaskFields = null;
			public static ArrayList ResourceFields = null;
			
			/// <summary>
			/// One entry per FieldType. A cell's left edge is the sum of the widths before it, e.g.
			/// Width starts at 172+78 = 250, and the six add up to 560, the width of panelColumns
			/// and panelHeader.
			/// </summary>
			public static int[] Width = new int[]{172, 78, 45, 95, 70, 100}; // must include all pixels (2 sides plus between)
			/// <summary>
			/// Row height in pixels, used for row positions, editor placement and GetCell's row
			/// arithmetic.
			/// </summary>
			public static int Height = 16;
			public static string[] Titles = null;
			public static Pen LinePen = null;
			public static Pen SelPen = null;
			public static StringFormat HeaderFormat = null;
			public static StringFormat[] CellFormat = null;
			/// <summary>
			/// The table being edited; it must be set before any row is built from a Column,
			/// because that constructor and GetColumn read its ResourceFlag.
			/// </summary>
			public static Table Parent = null;

			public static ComboBox ComboField = null;
			public static ComboBox ComboAlign = null;
			public static ComboBox ComboWrapping = null;
			public static TextBox TextTitle = null;
			public static NumericUpDown NumericWidth = null;

			/// <summary>
			/// A null Column gives an empty row of six empty strings. Otherwise the field name is
			/// the title for FieldType, with " ( name )" added for a custom field, the same text
			/// GetColumn rebuilds to find the field again. Alignments are 1-based indexes into
			/// ComboAlign, so AlignData 2 shows Items[1], Center. Wrapping true shows Items[0],
			/// Yes.
			/// </summary>
			public GridColumn(Column mColumn)
			{
				if (mColumn == null)
				{
					Fields[0] = "";
					Fields[1] = "";
					Fields[2] = "";
					Fields[3] = "";
					Fields[4] = "";
					Fields[5] = "";
					Empty = true;
					return;
				}

				Fields[0] = Parent.ResourceFlag ? TColumn.mColumnTitles.RESOURCE_COLUMNS[mColumn.FieldType].ToString() : TColumn.mColumnTitles.TASK_COLUMNS[mColumn.FieldType].ToString();
				if (!Parent.ResourceFlag && Global.app.mFile.Task_Custom_Fields.Contains((int)mColumn.FieldType)) Fields[0] += " ( " + ((HPV7.Mpp.CustomField)Global.app.mFile.Task_Custom_Fields[(int)mColumn.FieldType]).Name + " )";
				if (Parent.ResourceFlag && Global.app.mFile.Resource_Custom_Fields.Contains((int)mColumn.FieldType)) Fields[0] += " ( " + ((HPV7.Mpp.CustomField)Global.app.mFile.Resource_Custom_Fields[(int)mColumn.FieldType]).Name + " )";
				Fields[1] = ComboAlign.Items[mColumn.AlignData-1].ToString();
				Fields[2] = mColumn.Width.ToString();
				Fields[3] = mColumn.Title;
				Fields[4] = ComboAlign.Items[mColumn.AlignTitle-1].ToString();
                Fields[5] = mColumn.TextWrapping ? ComboWrapping.Items[0].ToString() : ComboWrapping.Items[1].ToString();
				Empty = false;
			}

			/// <summary>
			/// Copies the six texts into this row's own array, so a pasted row can be edited
			/// without changing the clipboard row.
			/// </summary>
			public GridColumn(GridColumn mColumn)
			{
				for (int i = 0; i < Fields.Length; i++) Fields[i] = mColumn.Fields[i];
				Empty = mColumn.Empty;
			}


			/// <summary>
			/// Reverses the Column constructor. Alignment text maps to IndexOf + 1, so "Right" at
			/// index 2 gives 3, and wrapping is true only for ComboWrapping's first item. Width is
			/// parsed with Convert.ToInt32, which throws on non-numeric text. The field type is
			/// found by rebuilding each title with its custom-field suffix and taking the first one
			/// equal to Fields[0].
			/// </summary>
			public Column GetColumn()
			{
				Column mColumn = new Column(Parent);
				mColumn.AlignData = ComboAlign.Items.IndexOf(Fields[1]) + 1;
				mColumn.AlignTitle = ComboAlign.Items.IndexOf(Fields[4]) + 1;
				mColumn.TextWrapping = ComboWrapping.Items.IndexOf(Fields[5]) == 0;
				mColumn.Width = Convert.ToInt32(Fields[2]);
    

                // Task or resource titles are searched according to the parent table's
                // ResourceFlag; entries whose key is null are skipped.
                if (!Parent.ResourceFlag)
                {
                    for (int j = 0; j < Global.app.mFile.Column_Titles.TASK_COLUMNS.Count; j++ )
                    {
                        if (Global.app.mFile.Column_Titles.TASK_COLUMNS_KEYS[j] != null)
                        {
                            string strcolumn_title = Global.app.mFile.Column_Titles.TASK_COLUMNS[j].ToString();
                            if (Global.app.mFile.Task_Custom_Fields.Contains(j))
                            {
                                strcolumn_title += " ( " + ((HPV7.Mpp.CustomField)Global.app.mFile.Task_Custom_Fields[j]).Name + " )";
                            }

                            if (strcolumn_title == Fields[0].ToString())
                            {
                                mColumn.FieldType = j;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < Global.app.mFile.Column_Titles.RESOURCE_COLUMNS.Count; j++)
                    {
                         if (Global.app.mFile.Column_Titles.RESOURCE_COLUMNS_KEYS[j] != null)
                        {
                            string strcolumn_title = Global.app.mFile.Column_Titles.RESOURCE_COLUMNS[j].ToString();
                            if (Global.app.mFile.Resource_Custom_Fields.Contains(j))
                            {
                                strcolumn_title += " ( " + ((HPV7.Mpp.CustomField)Global.app.mFile.Resource_Custom_Fields[j]).Name + " )";
                            }

                            if (strcolumn_title == Fields[0].ToString())
                            {
                                mColumn.FieldType = j;
                                break;
                            }
                        }
                    }
                }
                return mColumn;
			}
		}
	
		private System.Windows.Forms.Label labelName;

		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.CheckBox checkBoxShowInMenu;
		private System.Windows.Forms.Label labelDateFormat;
		private System.Windows.Forms.ComboBox comboBoxDateFormat;
		private System.Windows.Forms.Label labelRowHeight;
		private System.Windows.Forms.NumericUpDown numericUpDownRowHeight;
		private System.Windows.Forms.Button buttonCutRow;
		private System.Windows.Forms.Button buttonCopyRow;
		private System.Windows.Forms.Button buttonPasteRow;
		private System.Windows.Forms.Button buttonInsertRow;
		private System.Windows.Forms.Button buttonDeleteRow;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.VScrollBar vScrollBar;
		private System.Windows.Forms.Button buttonErase;
		private System.Windows.Forms.Button buttonAccept;
		private System.Windows.Forms.CheckBox checkBoxLockFirstColumn;
		private System.Windows.Forms.Panel panelHeader;
		private System.Windows.Forms.Panel panelBack;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.GroupBox groupBoxButtons;
		private System.Windows.Forms.Label labelTable;
		/// <summary>
		/// Edit box above the grid that mirrors the selected cell's text. Typing in it is routed to
		/// the cell's editor by textBoxField_TextChanged.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxField; 
		private HPV_Solo.Forms.TableDefinition.PanelDoubleBuffer panelColumns;
		private System.Windows.Forms.Panel panelSmallButtons;
		private System.Windows.Forms.Panel panelTextBoxField;
		private System.ComponentModel.Container components;


        #region Language Strings

        /// <summary>
        /// Replaces captions and messages with dictionary entries when ByPass is set or the
        /// language is not "En"; otherwise the English defaults below stay. The constructor calls
        /// it before it splits Header and fills the alignment and wrapping combos, so those pick up
        /// the translated texts.
        /// </summary>
        public void SetLanguage(bool ByPass)
        {
            if (ByPass || (!ByPass && Global.Language != "En"))
            {
                // Replaces the title the constructor has just set, adding the project tab name in
                // quotes.
                this.Text = Global.lang.HPVDictionary["kFRMTable"].ToString() +  " '" + Global.app.mFile.ProjectHeader.ProjectTab + "'";
                this.buttonAccept.Text = Global.lang.HPVDictionary["kOK"].ToString();
                this.buttonCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();

                this.buttonCutRow.Text = Global.lang.HPVDictionary["kFRMTable_CutRow"].ToString();
                this.buttonCopyRow.Text = Global.lang.HPVDictionary["kFRMTable_CopyRow"].ToString();
                this.buttonPasteRow.Text = Global.lang.HPVDictionary["kFRMTable_PasteRow"].ToString();
                this.buttonInsertRow.Text = Global.lang.HPVDictionary["kFRMTable_InsertRow"].ToString();
                this.buttonDeleteRow.Text = Global.lang.HPVDictionary["kFRMTable_DeleteRow"].ToString();

                this.checkBoxShowInMenu.Text = Global.lang.HPVDictionary["kFRMTable_ShowInMenu"].ToString();
                this.labelDateFormat.Text = Global.lang.HPVDictionary["kFRMTable_DateFormat"].ToString();
                this.labelName.Text = Global.lang.HPVDictionary["kFRMTable_Name"].ToString();
                this.labelRowHeight.Text = Global.lang.HPVDictionary["kFRMTable_RowHeight"].ToString();
                this.labelTable.Text = Global.lang.HPVDictionary["kTable"].ToString();
                this.checkBoxLockFirstColumn.Text = Global.lang.HPVDictionary["kFRMTable_LockFirstColumn"].ToString();

                Msg1 = Global.lang.HPVDictionary["kFRMTable_Msg1"].ToString();
                Msg2 = Global.lang.HPVDictionary["kFRMTable_Msg2"].ToString();
                Msg3 = Global.lang.HPVDictionary["kFRMTable_Msg3"].ToString();

                Header = Global.lang.HPVDictionary["kFRMTable_Header"].ToString();
                // Indexed by FieldType; entry 3 (Title) is never shown because AcceptField always
                // accepts titles.
                MsgFields[0] = Global.lang.HPVDictionary["kFRMTable_MsgFields0"].ToString();
                MsgFields[1] = Global.lang.HPVDictionary["kFRMTable_MsgFields1"].ToString();
                MsgFields[2] = Global.lang.HPVDictionary["kFRMTable_MsgFields2"].ToString();
                MsgFields[3] = Global.lang.HPVDictionary["kFRMTable_MsgFields3"].ToString();
                MsgFields[4] = Global.lang.HPVDictionary["kFRMTable_MsgFields4"].ToString();
                MsgFields[5] = Global.lang.HPVDictionary["kFRMTable_MsgFields5"].ToString();

                m_Left = Global.lang.HPVDictionary["kFRMPageSetup_Header_Left"].ToString();
                m_Center = Global.lang.HPVDictionary["kFRMPageSetup_Header_Center"].ToString();
                m_Right = Global.lang.HPVDictionary["kFRMPageSetup_Header_Right"].ToString();
                m_Yes = Global.lang.HPVDictionary["kBool_yes"].ToString();
                m_No = Global.lang.HPVDictionary["kBool_no"].ToString();
            }
        }
        /// <summary>
        /// The quoted "name" in these texts is a placeholder that callers replace with the
        /// offending value using Replace.
        /// </summary>
        string Msg1 = "The name \"name\" is already being used.\n\nType a differnt name for the item";
        string Msg2 = "There is a problem with the name.\n\nYou must type a name for the report, view, table, filter, group, toolbar, map, form, calendar, or module.";
        string Msg3 = "To create a new table, you must define at least one column.\n";
        string[] MsgFields = new string[] {
			"The field \"name\" does not exist.\n\nClick a field name in the list, and then press Enter.",
			"\"name\" is not a valid Align Data value.\n\nType a new value, or use the arrows to select a new value.",
			"\"name\" is not a valid Width value.\n\nType a new value, or use the arrows to select a new value.",
			"",
			"\"name\" is not a valid Align Title value.\n\nType a new value, or use the arrows to select a new value.",
			"\"name\" is not a valid Header Wrapping value.\n\nType a new value, or use the arrows to select a new value."};

        /// <summary>
        /// Split on '|' into GridColumn.Titles, in FieldType order.
        /// </summary>
        string Header = "Field Name|Align Data|Width|Title|Align Title|Header Wrapping";
        /// <summary>
        /// These become combo items, and their positions carry meaning: Left, Center and Right are
        /// alignment values 1 to 3, and Yes at index 0 means wrapping is on.
        /// </summary>
        private string m_Left = "Left";
        private string m_Center = "Center";
        private string m_Right = "Right";
        private string m_Yes = "Yes";
        private string m_No = "No";
		
		#endregion


		#region Fields

		// double buffering
		public class PanelDoubleBuffer : System.Windows.Forms.Panel 
		{
			/// <summary>
			/// These styles make the panel paint itself, with all drawing done in WM_PAINT into an
			/// off-screen buffer, so the grid is drawn as a whole on each Invalidate.
			/// </summary>
			public PanelDoubleBuffer() 
			{ 
				this.SetStyle(ControlStyles.UserPaint |ControlStyles.AllPaintingInWmPaint |ControlStyles.DoubleBuffer, true); 
			}
		}

		private bool mEditMode = false;
		/// <summary>
		/// True while an editor control is placed over the selected cell. Switching from on to off
		/// first commits the cell; if validation fails the setter returns with the mode still on.
		/// Switching off removes the editor and hides the accept and erase buttons. Every set
		/// repaints the grid.
		/// </summary>
		private bool EditMode
		{
			get
			{
				return mEditMode;
			}
			set
			{
				if (!value && mEditMode)
				{
					if (!AcceptAndSave()) return;
				}
				
				mEditMode = value;
				if (!mEditMode)
				{
					panelColumns.Controls.Clear();
					buttonAccept.Visible = false;
					buttonErase.Visible = false;
				}
				panelColumns.Invalidate();
			}
		}

		private Point mSelectedCell = new Point(0, 0);
		/// <summary>
		/// Setting this always turns edit mode on and then places the matching editor at the cell.
		/// Example: cell (2, 5) with scroll value 3 gives x = 172+78 = 250 and y = (5-3)*16 = 32.
		/// Callers assign SelectedCell to itself to reopen the editor on the same cell after the
		/// rows change.
		/// </summary>
		private Point SelectedCell
		{
			get
			{
				return mSelectedCell;
			}
			set
			{
				mSelectedCell = value;
				EditMode = true;
				
				int x = 0;
				for (int i = 0; i < mSelectedCell.X; i++) x += GridColumn.Width[i];
				int y = (mSelectedCell.Y - vScrollBar.Value) * GridColumn.Height;
				panelColumns.Focus();
				switch ((GridColumn.FieldType)mSelectedCell.X)
				{
					case GridColumn.FieldType.FieldName :

						// Only one editor sits in panelColumns at a time; clearing removes the one
						// used for the previous cell.
						panelColumns.Controls.Clear();
						GridColumn.ComboField.Visible = false;
						panelColumns.Controls.Add(GridColumn.ComboField);
						GridColumn.ComboField.Location = new Point(x, y);
						GridColumn.ComboField.Visible = true;
						GridColumn.ComboField.Text = GridColumns[mSelectedCell.Y].Fields[mSelectedCell.X];
						break;
					case GridColumn.FieldType.AlignData :
						panelColumns.Controls.Clear();
						// ComboAlign serves both AlignData and AlignTitle, so its width is reset
						// for the column it is placed in.
						GridColumn.ComboAlign.Visible = false;
						panelColumns.Controls.Add(GridColumn.ComboAlign);
						GridColumn.ComboAlign.Location = new Point(x, y);
						GridColumn.ComboAlign.Width = GridColumn.Width[1];
						GridColumn.ComboAlign.Visible = true;
						GridColumn.ComboAlign.Text = GridColumns[mSelectedCell.Y].Fields[mSelectedCell.X];
						break;
					case GridColumn.FieldType.Width :
						panelColumns.Controls.Clear();
						GridColumn.NumericWidth.Visible = false;
						panelColumns.Controls.Add(GridColumn.NumericWidth);
						GridColumn.NumericWidth.Location = new Point(x, y);
						GridColumn.NumericWidth.Visible = true;
						// An empty width cell is set to "10" in the row data so Convert.ToDecimal
						// has a number to parse.
						if (GridColumns[mSelectedCell.Y].Fields[mSelectedCell.X] == string.Empty) GridColumns[mSelectedCell.Y].Fields[mSelectedCell.X] = "10";
						GridColumn.NumericWidth.Value = Convert.ToDecimal(GridColumns[mSelectedCell.Y].Fields[mSelectedCell.X]);
						break;
					case GridColumn.FieldType.Title :
						panelColumns.Controls.Clear();
						GridColumn.TextTitle.Visible = false;
						panelColumns.Controls.Add(GridColumn.TextTitle);
						GridColumn.TextTitle.Location = new Point(x, y);
						GridColumn.TextTitle.Visible = true;
						GridColumn.TextTitle.Text = GridColumns[mSelectedCell.Y].Fields[mSelectedCell.X];
						break;
					case GridColumn.FieldType.AlignTitle :
						panelColumns.Controls.Clear();
						GridColumn.ComboAlign.Visible = false;
						panelColumns.Controls.Add(GridColumn.ComboAlign);
						GridColumn.ComboAlign.Location = new Point(x, y);
						GridColumn.ComboAlign.Width = GridColumn.Width[4];
						GridColumn.ComboAlign.Visible = true;
						GridColumn.ComboAlign.Text = GridColumns[mSelectedCell.Y].Fields[mSelectedCell.X];
						break;
					case GridColumn.FieldType.HeaderWrapping :
						panelColumns.Controls.Clear();
						GridColumn.ComboWrapping.Visible = false;
						panelColumns.Controls.Add(GridColumn.ComboWrapping);
						GridColumn.ComboWrapping.Location = new Point(x, y);
						GridColumn.ComboWrapping.Visible = true;
						GridColumn.ComboWrapping.Text = GridColumns[mSelectedCell.Y].Fields[mSelectedCell.X];
						break;
				}
			}
		}

		/// <summary>
		/// Fixed grid size; table columns beyond the first 256 are not loaded.
		/// </summary>
		private int RowsCount = 256;
		/// <summary>
		/// Row cut or copied most recently; paste inserts a copy of it, so pasting twice gives two
		/// separate rows.
		/// </summary>
		private GridColumn Clipboard;

		/// <summary>
		/// Whole rows that fit in panelColumns: 114 / 16 = 7.
		/// </summary>
		private int VisibleRowsCount;
		private GridColumn[] GridColumns;
		/// <summary>
		/// Set by the scroll handler and read once by the next paint, which then moves the open
		/// editor to the new scroll offset.
		/// </summary>
		private bool Scroll = false;
		private Table mTable;
		private ArrayList mTables;
		#endregion

		#region Construction

		public TableDefinition(Table _Table, ArrayList _Tables)
		{
			InitializeComponent();
			mTable = _Table;
			mTables = _Tables;
			// Fills the date-format combo and selects the table's current format.
			Global.app.OptionsViewDate.Fill(comboBoxDateFormat, mTable.DateFormat, true);
			checkBoxLockFirstColumn.Checked = mTable.LockFirstColumn;
			checkBoxShowInMenu.Checked = mTable.ShowInMenu;
			numericUpDownRowHeight.Value = mTable.RowHeight;
			textBoxName.Text = mTable.Name;
			this.Text = this.Text + " in '" + Global.app.mFile.ProjectHeader.ProjectTab + "'";
			// Row height cannot be changed while the active view is a Gantt or HDGantt screen.
			if (Global.app.activeView != null && Global.app.activeView.View != null)
			{
				if (Global.app.activeView.View.ScreenType == HPV7.Mpp.ScreenTypes.Gantt || Global.app.activeView.View.ScreenType == HPV7.Mpp.ScreenTypes.HDGantt)
				{
					numericUpDownRowHeight.Enabled = false;
				}
			}
			// set language
			SetLanguage(false);
			
			// These shared drawing resources are created only by the first form built and reused
			// by later ones.
			if (GridColumn.Titles == null) GridColumn.Titles = Header.Split("|".ToCharArray());
			if (GridColumn.HeaderFormat == null)
			{
				GridColumn.HeaderFormat = new StringFormat();
				GridColumn.HeaderFormat.Alignment = StringAlignment.Center;
				GridColumn.HeaderFormat.LineAlignment = StringAlignment.Far;
			}
			if (GridColumn.LinePen == null)
			{
				GridColumn.LinePen = new Pen(Color.Black);
				GridColumn.LinePen.DashPattern = new float[]{1, 1};
			}
			if (GridColumn.SelPen == null)
			{
				GridColumn.SelPen = new Pen(Color.Black, 2);
			}
			// One format per cell column: Width is right-aligned and the rest left-aligned, all
			// aligned to the bottom of the row.
			if (GridColumn.CellFormat == null)
			{
				GridColumn.CellFormat = new StringFormat[6];
				GridColumn.CellFormat[0] = new StringFormat();
				GridColumn.CellFormat[0].Alignment = StringAlignment.Near;
				GridColumn.CellFormat[0].LineAlignment = StringAlignment.Far;
				GridColumn.CellFormat[1] = new StringFormat();
				GridColumn.CellFormat[1].Alignment = StringAlignment.Near;
				GridColumn.CellFormat[1].LineAlignment = StringAlignment.Far;
				GridColumn.CellFormat[2] = new StringFormat();
				GridColumn.CellFormat[2].Alignment = StringAlignment.Far;
				GridColumn.CellFormat[2].LineAlignment = StringAlignment.Far;
				GridColumn.CellFormat[3] = new StringFormat();
				GridColumn.CellFormat[3].Alignment = StringAlignment.Near;
				GridColumn.CellFormat[3].LineAlignment = StringAlignment.Far;
				GridColumn.CellFormat[4] = new StringFormat();
				GridColumn.CellFormat[4].Alignment = StringAlignment.Near;
				GridColumn.CellFormat[4].LineAlignment = StringAlignment.Far;
				GridColumn.CellFormat[5] = new StringFormat();
				GridColumn.CellFormat[5].Alignment = StringAlignment.Near;
				GridColumn.CellFormat[5].LineAlignment = StringAlignment.Far;
			}
			// Field lists and editor controls are rebuilt for each form, so their event handlers
			// belong to this instance.
			GridColumn.TaskFields = (ArrayList)Global.app.mFile.TaskFields.Clone();
			GridColumn.ResourceFields = (ArrayList)Global.app.mFile.ResourceFields.Clone();
			GridColumn.ComboField = new ComboBox();
			GridColumn.ComboField.Font = this.Font;
			GridColumn.ComboField.Height = GridColumn.Height - 2;
			GridColumn.ComboField.Width = GridColumn.Width[0];
			GridColumn.ComboField.DropDownStyle = ComboBoxStyle.DropDown;
			GridColumn.ComboField.TextChanged += new EventHandler(ComboField_TextChanged);
			GridColumn.ComboField.SelectedValueChanged += new EventHandler(ComboField_SelectedValueChanged);
			GridColumn.ComboField.Enter += new EventHandler(Edit_Enter);
			GridColumn.ComboField.DataSource = mTable.ResourceFlag ? GridColumn.ResourceFields : GridColumn.TaskFields;
			GridColumn.ComboAlign = new ComboBox();
			GridColumn.ComboAlign.Items.AddRange(new object[] {m_Left, m_Center, m_Right});
			GridColumn.ComboAlign.DropDownStyle = ComboBoxStyle.DropDown;
			GridColumn.ComboAlign.TextChanged += new EventHandler(ComboAlign_TextChanged);
			GridColumn.ComboAlign.SelectedValueChanged += new EventHandler(ComboAlign_SelectedValueChanged);
			GridColumn.ComboAlign.Enter += new EventHandler(Edit_Enter);
			GridColumn.ComboWrapping = new ComboBox();
			GridColumn.ComboWrapping.Items.AddRange(new object[] {m_Yes, m_No});
			GridColumn.ComboWrapping.Width = GridColumn.Width[5];
			GridColumn.ComboWrapping.DropDownStyle = ComboBoxStyle.DropDown;
			GridColumn.ComboWrapping.TextChanged += new EventHandler(ComboWrapping_TextChanged);
			GridColumn.ComboWrapping.SelectedValueChanged += new EventHandler(ComboWrapping_SelectedValueChanged);
			GridColumn.ComboWrapping.Enter += new EventHandler(Edit_Enter);
			GridColumn.TextTitle = new TextBox();
			GridColumn.TextTitle.Width = GridColumn.Width[3];
			GridColumn.TextTitle.TextChanged += new EventHandler(TextTitle_TextChanged);
			GridColumn.TextTitle.Enter += new EventHandler(Edit_Enter);
			GridColumn.NumericWidth = new NumericUpDown();
			GridColumn.NumericWidth.Width = GridColumn.Width[2];
			GridColumn.NumericWidth.ValueChanged += new EventHandler(NumericWidth_ValueChanged);
			// The KeyUp event is wired to this handler so typing in the width editor is copied to
			// textBoxField after each key.
			GridColumn.NumericWidth.KeyUp += new KeyEventHandler(NumericWidth_KeyDown);
			GridColumn.NumericWidth.Enter += new EventHandler(Edit_Enter);
			// Must come before the rows are built below, since GridColumn(Column) reads
			// Parent.ResourceFlag.
			GridColumn.Parent = mTable;

			VisibleRowsCount = panelColumns.Height / GridColumn.Height;
			GridColumns = new GridColumn[RowsCount];
			// With 7 rows per page and Maximum 254, dragging the bar reaches at most 254-7+1 =
			// 248, and paint then draws rows 248 to 255, the last row.
			vScrollBar.LargeChange = VisibleRowsCount;
			vScrollBar.Maximum = RowsCount-2;
			// k counts columns of field type 65535. Later columns move up by k so the grid has no
			// gaps, e.g. if column 0 has that type, column 1 fills row 0. The second loop fills
			// the last k rows with empty rows.
			int k = 0;
			for (int i = 0; i < RowsCount; i++)
			{
				Column mColumn = (i < mTable.Columns.Count) ? (Column)mTable.Columns[i] : null;
				if (mColumn == null || mColumn.FieldType != 65535)
				{
						GridColumns[i - k] = new GridColumn(mColumn);
				}
				else
				{
					k++;
				}
			}
			for (int i = RowsCount - k; i < RowsCount; i++)
			{
				GridColumns[i] = new GridColumn((Column)null);
			}
		}
		
		#endregion

		#region Main Menu

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableDefinition));
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.checkBoxShowInMenu = new System.Windows.Forms.CheckBox();
			this.labelDateFormat = new System.Windows.Forms.Label();
			this.comboBoxDateFormat = new System.Windows.Forms.ComboBox();
			this.labelRowHeight = new System.Windows.Forms.Label();
			this.numericUpDownRowHeight = new System.Windows.Forms.NumericUpDown();
			this.labelTable = new System.Windows.Forms.Label();
			this.buttonCutRow = new System.Windows.Forms.Button();
			this.buttonCopyRow = new System.Windows.Forms.Button();
			this.buttonPasteRow = new System.Windows.Forms.Button();
			this.buttonInsertRow = new System.Windows.Forms.Button();
			this.buttonDeleteRow = new System.Windows.Forms.Button();
			this.groupBoxButtons = new System.Windows.Forms.GroupBox();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.checkBoxLockFirstColumn = new System.Windows.Forms.CheckBox();
			this.panelBack = new System.Windows.Forms.Panel();
			this.panelSmallButtons = new System.Windows.Forms.Panel();
			this.buttonErase = new System.Windows.Forms.Button();
			this.buttonAccept = new System.Windows.Forms.Button();
			this.panelColumns = new HPV_Solo.Forms.TableDefinition.PanelDoubleBuffer();
			this.panelHeader = new System.Windows.Forms.Panel();
			this.textBoxField = new System.Windows.Forms.TextBox();
			this.vScrollBar = new System.Windows.Forms.VScrollBar();
			this.panelTextBoxField = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRowHeight)).BeginInit();
			this.groupBoxButtons.SuspendLayout();
			this.panelBack.SuspendLayout();
			this.panelSmallButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelName.Location = new System.Drawing.Point(8, 8);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(48, 20);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "Name:";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxName
			// 
			this.textBoxName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBoxName.Location = new System.Drawing.Point(56, 8);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(232, 21);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Enter += new System.EventHandler(this.grid_Leave);
			// 
			// checkBoxShowInMenu
			// 
			this.checkBoxShowInMenu.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkBoxShowInMenu.Location = new System.Drawing.Point(296, 8);
			this.checkBoxShowInMenu.Name = "checkBoxShowInMenu";
			this.checkBoxShowInMenu.Size = new System.Drawing.Size(272, 20);
			this.checkBoxShowInMenu.TabIndex = 2;
			this.checkBoxShowInMenu.Text = "Show in menu";
			this.checkBoxShowInMenu.Enter += new System.EventHandler(this.grid_Leave);
			// 
			// labelDateFormat
			// 
			this.labelDateFormat.AutoSize = true;
			this.labelDateFormat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDateFormat.Location = new System.Drawing.Point(8, 242);
			this.labelDateFormat.Name = "labelDateFormat";
			this.labelDateFormat.Size = new System.Drawing.Size(69, 13);
			this.labelDateFormat.TabIndex = 3;
			this.labelDateFormat.Text = "Date format:";
			this.labelDateFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxDateFormat
			// 
			this.comboBoxDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDateFormat.DropDownWidth = 152;
			this.comboBoxDateFormat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.comboBoxDateFormat.ItemHeight = 13;
			this.comboBoxDateFormat.Items.AddRange(new object[] {
            "Default"});
			this.comboBoxDateFormat.Location = new System.Drawing.Point(120, 240);
			this.comboBoxDateFormat.MaxDropDownItems = 5;
			this.comboBoxDateFormat.Name = "comboBoxDateFormat";
			this.comboBoxDateFormat.Size = new System.Drawing.Size(152, 21);
			this.comboBoxDateFormat.TabIndex = 4;
			this.comboBoxDateFormat.Enter += new System.EventHandler(this.grid_Leave);
			// 
			// labelRowHeight
			// 
			this.labelRowHeight.AutoSize = true;
			this.labelRowHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelRowHeight.Location = new System.Drawing.Point(328, 242);
			this.labelRowHeight.Name = "labelRowHeight";
			this.labelRowHeight.Size = new System.Drawing.Size(65, 13);
			this.labelRowHeight.TabIndex = 5;
			this.labelRowHeight.Text = "Row height:";
			this.labelRowHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDownRowHeight
			// 
			this.numericUpDownRowHeight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numericUpDownRowHeight.Location = new System.Drawing.Point(416, 240);
			this.numericUpDownRowHeight.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.numericUpDownRowHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownRowHeight.Name = "numericUpDownRowHeight";
			this.numericUpDownRowHeight.Size = new System.Drawing.Size(48, 21);
			this.numericUpDownRowHeight.TabIndex = 6;
			this.numericUpDownRowHeight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownRowHeight.Enter += new System.EventHandler(this.grid_Leave);
			// 
			// labelTable
			// 
			this.labelTable.AutoSize = true;
			this.labelTable.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTable.Location = new System.Drawing.Point(8, 32);
			this.labelTable.Name = "labelTable";
			this.labelTable.Size = new System.Drawing.Size(33, 13);
			this.labelTable.TabIndex = 7;
			this.labelTable.Text = "Table";
			this.labelTable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonCutRow
			// 
			this.buttonCutRow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonCutRow.Location = new System.Drawing.Point(8, 12);
			this.buttonCutRow.Name = "buttonCutRow";
			this.buttonCutRow.Size = new System.Drawing.Size(80, 19);
			this.buttonCutRow.TabIndex = 0;
			this.buttonCutRow.Text = "Cut Row";
			this.buttonCutRow.Click += new System.EventHandler(this.buttonCutRow_Click);
			// 
			// buttonCopyRow
			// 
			this.buttonCopyRow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonCopyRow.Location = new System.Drawing.Point(94, 12);
			this.buttonCopyRow.Name = "buttonCopyRow";
			this.buttonCopyRow.Size = new System.Drawing.Size(84, 19);
			this.buttonCopyRow.TabIndex = 1;
			this.buttonCopyRow.Text = "Copy Row";
			this.buttonCopyRow.Click += new System.EventHandler(this.buttonCopyRow_Click);
			// 
			// buttonPasteRow
			// 
			this.buttonPasteRow.Enabled = false;
			this.buttonPasteRow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonPasteRow.Location = new System.Drawing.Point(184, 12);
			this.buttonPasteRow.Name = "buttonPasteRow";
			this.buttonPasteRow.Size = new System.Drawing.Size(80, 19);
			this.buttonPasteRow.TabIndex = 2;
			this.buttonPasteRow.Text = "Paste Row";
			this.buttonPasteRow.Click += new System.EventHandler(this.buttonPasteRow_Click);
			// 
			// buttonInsertRow
			// 
			this.buttonInsertRow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonInsertRow.Location = new System.Drawing.Point(270, 12);
			this.buttonInsertRow.Name = "buttonInsertRow";
			this.buttonInsertRow.Size = new System.Drawing.Size(84, 19);
			this.buttonInsertRow.TabIndex = 3;
			this.buttonInsertRow.Text = "Insert Row";
			this.buttonInsertRow.Click += new System.EventHandler(this.buttonInsertRow_Click);
			// 
			// buttonDeleteRow
			// 
			this.buttonDeleteRow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonDeleteRow.Location = new System.Drawing.Point(360, 12);
			this.buttonDeleteRow.Name = "buttonDeleteRow";
			this.buttonDeleteRow.Size = new System.Drawing.Size(80, 19);
			this.buttonDeleteRow.TabIndex = 4;
			this.buttonDeleteRow.Text = "Delete Row";
			this.buttonDeleteRow.Click += new System.EventHandler(this.buttonDeleteRow_Click);
			// 
			// groupBoxButtons
			// 
			this.groupBoxButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.buttonCutRow,
            this.buttonCopyRow,
            this.buttonPasteRow,
            this.buttonInsertRow,
            this.buttonDeleteRow,
            this.panelButtons});
			this.groupBoxButtons.Location = new System.Drawing.Point(8, 48);
			this.groupBoxButtons.Name = "groupBoxButtons";
			this.groupBoxButtons.Size = new System.Drawing.Size(584, 40);
			this.groupBoxButtons.TabIndex = 9;
			this.groupBoxButtons.TabStop = false;
			// 
			// panelButtons
			// 
			this.panelButtons.Location = new System.Drawing.Point(1, 6);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(581, 32);
			this.panelButtons.TabIndex = 5;
			this.panelButtons.Paint += new System.Windows.Forms.PaintEventHandler(this.panelButtons_Paint);
			// 
			// buttonOK
			// 
			this.buttonOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonOK.Location = new System.Drawing.Point(416, 312);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 20);
			this.buttonOK.TabIndex = 10;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.Enter += new System.EventHandler(this.grid_Leave);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonCancel.Location = new System.Drawing.Point(512, 312);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 20);
			this.buttonCancel.TabIndex = 11;
			this.buttonCancel.Text = "Cancel";
			// 
			// checkBoxLockFirstColumn
			// 
			this.checkBoxLockFirstColumn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.checkBoxLockFirstColumn.Location = new System.Drawing.Point(8, 272);
			this.checkBoxLockFirstColumn.Name = "checkBoxLockFirstColumn";
			this.checkBoxLockFirstColumn.Size = new System.Drawing.Size(264, 20);
			this.checkBoxLockFirstColumn.TabIndex = 12;
			this.checkBoxLockFirstColumn.Text = "Lock first column";
			this.checkBoxLockFirstColumn.Enter += new System.EventHandler(this.grid_Leave);
			// 
			// panelBack
			// 
			this.panelBack.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.panelBack.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelBack.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.panelSmallButtons,
            this.panelColumns,
            this.panelHeader,
            this.textBoxField,
            this.vScrollBar,
            this.panelTextBoxField});
			this.panelBack.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.panelBack.Location = new System.Drawing.Point(8, 85);
			this.panelBack.Name = "panelBack";
			this.panelBack.Size = new System.Drawing.Size(584, 148);
			this.panelBack.TabIndex = 13;
			// 
			// panelSmallButtons
			// 
			this.panelSmallButtons.BackColor = System.Drawing.SystemColors.Control;
			this.panelSmallButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.buttonErase,
            this.buttonAccept});
			this.panelSmallButtons.Location = new System.Drawing.Point(0, 0);
			this.panelSmallButtons.Name = "panelSmallButtons";
			this.panelSmallButtons.Size = new System.Drawing.Size(27, 14);
			this.panelSmallButtons.TabIndex = 4;
			// 
			// buttonErase
			// 
			this.buttonErase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonErase.BackgroundImage")));
			this.buttonErase.Location = new System.Drawing.Point(1, 1);
			this.buttonErase.Name = "buttonErase";
			this.buttonErase.Size = new System.Drawing.Size(12, 12);
			this.buttonErase.TabIndex = 14;
			this.buttonErase.Visible = false;
			this.buttonErase.Click += new System.EventHandler(this.buttonErase_Click);
			// 
			// buttonAccept
			// 
			this.buttonAccept.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonAccept.BackgroundImage")));
			this.buttonAccept.Location = new System.Drawing.Point(14, 1);
			this.buttonAccept.Name = "buttonAccept";
			this.buttonAccept.Size = new System.Drawing.Size(12, 12);
			this.buttonAccept.TabIndex = 15;
			this.buttonAccept.Visible = false;
			this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
			// 
			// panelColumns
			// 
			this.panelColumns.BackColor = System.Drawing.Color.White;
			this.panelColumns.Location = new System.Drawing.Point(0, 31);
			this.panelColumns.Name = "panelColumns";
			this.panelColumns.Size = new System.Drawing.Size(560, 114);
			this.panelColumns.TabIndex = 3;
			this.panelColumns.Paint += new System.Windows.Forms.PaintEventHandler(this.panelColumns_Paint);
			this.panelColumns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelColumns_MouseDown);
			// 
			// panelHeader
			// 
			this.panelHeader.BackColor = System.Drawing.SystemColors.Control;
			this.panelHeader.Location = new System.Drawing.Point(0, 15);
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new System.Drawing.Size(560, 16);
			this.panelHeader.TabIndex = 2;
			this.panelHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelHeader_Paint);
			// 
			// textBoxField
			// 
			this.textBoxField.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxField.Location = new System.Drawing.Point(35, 0);
			this.textBoxField.Name = "textBoxField";
			this.textBoxField.Size = new System.Drawing.Size(529, 14);
			this.textBoxField.TabIndex = 1;
			this.textBoxField.TextChanged += new System.EventHandler(this.textBoxField_TextChanged);
			this.textBoxField.Leave += new System.EventHandler(this.textBox_Leave);
			this.textBoxField.Enter += new System.EventHandler(this.textBox_Enter);
			// 
			// vScrollBar
			// 
			this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.vScrollBar.Location = new System.Drawing.Point(564, 0);
			this.vScrollBar.Name = "vScrollBar";
			this.vScrollBar.Size = new System.Drawing.Size(16, 144);
			this.vScrollBar.TabIndex = 0;
			this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
			// 
			// panelTextBoxField
			// 
			this.panelTextBoxField.BackColor = System.Drawing.Color.White;
			this.panelTextBoxField.Location = new System.Drawing.Point(28, 0);
			this.panelTextBoxField.Name = "panelTextBoxField";
			this.panelTextBoxField.Size = new System.Drawing.Size(7, 14);
			this.panelTextBoxField.TabIndex = 14;
			// 
			// TableDefinition
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(602, 343);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.panelBack,
            this.checkBoxLockFirstColumn,
            this.buttonCancel,
            this.buttonOK,
            this.groupBoxButtons,
            this.labelTable,
            this.numericUpDownRowHeight,
            this.labelRowHeight,
            this.comboBoxDateFormat,
            this.labelDateFormat,
            this.checkBoxShowInMenu,
            this.textBoxName,
            this.labelName});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TableDefinition";
			this.ShowInTaskbar = false;
			this.Text = "Table Definition";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRowHeight)).EndInit();
			this.groupBoxButtons.ResumeLayout(false);
			this.panelBack.ResumeLayout(false);
			this.panelBack.PerformLayout();
			this.panelSmallButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion                 
		#region Event Processing
		
		#region Handling Buttons and Text Box

		/// <summary>
		/// Shows the small accept and erase buttons while textBoxField has focus.
		/// </summary>
		void textBox_Enter(object sender, EventArgs e)
		{
			buttonAccept.Visible = true;
			buttonErase.Visible = true;
		}
		/// <summary>
		/// Leaves the buttons visible when focus moves onto one of them, so that button can still
		/// receive its click.
		/// </summary>
		void textBox_Leave(object sender, EventArgs e)
		{
			if (this.ActiveControl != buttonAccept && this.ActiveControl != buttonErase)
			{
				buttonAccept.Visible = false;
				buttonErase.Visible = false;
			}
		}
		/// <summary>
		/// Discards the typed edit by reloading the stored cell text. Focus goes to textBoxField
		/// first because textBoxField_TextChanged passes text on to the editor only while
		/// textBoxField is focused, so the editor is reset as well.
		/// </summary>
		private void buttonErase_Click(object sender, EventArgs e)
		{
			panelColumns.Focus();
			buttonAccept.Visible = false;
			buttonErase.Visible = false;
			textBoxField.Focus();
			SetText();
			panelColumns.Focus();
		}
		/// <summary>
		/// Commits the cell. On a validation failure AcceptAndSave shows the message and puts focus
		/// back in textBoxField.
		/// </summary>
		private void buttonAccept_Click(object sender, EventArgs e)
		{
			panelColumns.Focus();
			buttonAccept.Visible = false;
			buttonErase.Visible = false;
			AcceptAndSave();
		}

		#endregion
		#region Form Buttons
		
		/// <summary>
		/// Checks the name, copies the options into mTable, builds the columns from non-empty rows,
		/// requires at least one column, and checks for a duplicate name only when the table is
		/// new. It then adjusts the leading 65535 column and closes with OK. Each failed check
		/// shows a message and returns with the dialog still open.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (textBoxName.Text == string.Empty)
			{
				MessageBox.Show(this, Msg2, "Velvario Project Viewer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			mTable.LockFirstColumn = checkBoxLockFirstColumn.Checked;
			mTable.ShowInMenu = checkBoxShowInMenu.Checked;
			mTable.RowHeight = (int)numericUpDownRowHeight.Value;
			mTable.Name = textBoxName.Text;
			// Item 0 of the combo is "Default", stored as 255. Other items are offset by one into
			// the OptionsViewDate IDs.
			if (comboBoxDateFormat.SelectedIndex == 0)
			{
				mTable.DateFormat = 255; // default
			}
			else 
			{
				mTable.DateFormat = Global.app.OptionsViewDate.GetID(comboBoxDateFormat.SelectedIndex-1);
			}

			ArrayList Columns = new ArrayList();
			// Empty rows are dropped, so gaps between defined rows do not become columns and order
			// follows the grid.
			for (int i = 0; i < GridColumns.Length; i++)
			{
				if (GridColumns[i] != null && !GridColumns[i].Empty)
				{
					Columns.Add(GridColumns[i].GetColumn());
				}
			}

			if (Columns.Count == 0)
			{
				MessageBox.Show(this, Msg3, "Velvario Project Viewer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;				
			}
			mTable.Columns = Columns;

			if (!mTables.Contains(mTable))// table is a new table
			{
				// Names are compared with ==, so case matters, and only tables of the same kind
				// (task or resource) count as duplicates.
				foreach (Table mCheckTable in mTables)
				{
					if (mCheckTable.Name == mTable.Name && mCheckTable.ResourceFlag == mTable.ResourceFlag)
					{
						MessageBox.Show(this, Msg1.Replace("\"name\"", "\"" + mTable.Name + "\""), "Velvario Project Viewer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;				
					}
				}
				mTables.Add(mTable); // this needs to be the last step, or it may save bad data
			}

			// When the first column is not locked, a column of field type 65535 is put in front
			// unless one is already there. When it is locked and there are at least two columns, a
			// leading column of that type is removed.
			if (!mTable.LockFirstColumn)
			{
				if (mTable.Columns.Count > 0 && ((Column)mTable.Columns[0]).FieldType != 65535)
				{
					Column col = new Column(mTable, 65535, 0, 1, 1, "", false);
					mTable.Columns.Insert(0, col);
				}
			}
			else
			{
				if (mTable.Columns.Count > 1 && ((Column)mTable.Columns[0]).FieldType == 65535)
				{
					mTable.Columns.RemoveAt(0);
				}
			}
			DialogResult = DialogResult.OK;
			Close();
		}
		
		#endregion
		#region Drawing Grid
		
		/// <summary>
		/// Draws each title in a raised 3D box. The rectangle starts with width 0, so adding the
		/// previous width puts the first box at x = 0.
		/// </summary>
		private void panelHeader_Paint(object sender, PaintEventArgs e)
		{
			Rectangle mRectangle = new Rectangle(0, 0, 0, panelHeader.Height);
			Graphics mGraphics = e.Graphics;
			for (int i = 0; i < GridColumn.Width.Length; i++)
			{
				mRectangle.X += mRectangle.Width;
				mRectangle.Width = GridColumn.Width[i];
				ControlPaint.DrawBorder3D(mGraphics, mRectangle, Border3DStyle.RaisedInner);
				mGraphics.DrawString(GridColumn.Titles[i], panelHeader.Font, Brushes.Black, mRectangle, GridColumn.HeaderFormat);
			}
		}
		
		private void panelButtons_Paint(object sender, PaintEventArgs e)
		{
			ControlPaint.DrawBorder3D(e.Graphics, panelButtons.ClientRectangle, Border3DStyle.Raised);
		}
		
		/// <summary>
		/// After a scroll with an editor open, the editor is moved to the new row offset and hidden
		/// if its row is out of view. Then rows from the scroll value to value+7 are drawn; the
		/// eighth fits only in part, since 114 px holds 7 full rows plus 2 px. Outside edit mode
		/// the selected cell is drawn white on black and its text is copied into textBoxField.
		/// Dotted separators go at each cumulative width minus one: 171, 249, 294, 389 and 459.
		/// </summary>
		private void panelColumns_Paint(object sender, PaintEventArgs e)
		{
			Rectangle mRectangle = new Rectangle(0, 0, 0, GridColumn.Height);
			Graphics mGraphics = e.Graphics;
			bool selected = false;
			int x = -1;
			int vScrollBarValue = vScrollBar.Value;
			if (Scroll && EditMode)
			{
				// With scroll value 10 and 7 visible rows, rows 10 to 16 count as visible.
				bool  flag = (SelectedCell.Y >= vScrollBarValue) && (SelectedCell.Y < (vScrollBarValue + VisibleRowsCount));
				switch ((GridColumn.FieldType)SelectedCell.X)
				{
					case GridColumn.FieldType.FieldName :
						// Only the vertical position changes; the editor keeps the x set when the
						// cell was selected.
						GridColumn.ComboField.Location = new Point(GridColumn.ComboField.Location.X, (SelectedCell.Y - vScrollBar.Value) * GridColumn.Height);
						GridColumn.ComboField.Visible = flag;
						break;
					case GridColumn.FieldType.AlignData :
						GridColumn.ComboAlign.Location = new Point(GridColumn.ComboAlign.Location.X, (SelectedCell.Y - vScrollBar.Value) * GridColumn.Height);
						GridColumn.ComboAlign.Visible = flag;
						break;
					case GridColumn.FieldType.Width :
						GridColumn.NumericWidth.Location = new Point(GridColumn.NumericWidth.Location.X, (SelectedCell.Y - vScrollBar.Value) * GridColumn.Height);
						GridColumn.NumericWidth.Visible = flag;
						break;
					case GridColumn.FieldType.Title :
						GridColumn.TextTitle.Location = new Point(GridColumn.TextTitle.Location.X, (SelectedCell.Y - vScrollBar.Value) * GridColumn.Height);
						GridColumn.TextTitle.Visible = flag;
						break;
					case GridColumn.FieldType.AlignTitle :
						GridColumn.ComboAlign.Location = new Point(GridColumn.ComboAlign.Location.X, (SelectedCell.Y - vScrollBar.Value) * GridColumn.Height);
						GridColumn.ComboAlign.Visible = flag;
						break;
					case GridColumn.FieldType.HeaderWrapping :
						GridColumn.ComboWrapping.Location = new Point(GridColumn.ComboWrapping.Location.X, (SelectedCell.Y - vScrollBar.Value) * GridColumn.Height);
						GridColumn.ComboWrapping.Visible = flag;
						break;
				}
				// Cleared so later paints, such as those caused by typing, do not move the editor
				// again.
				Scroll = false;
			}
			for (int j = vScrollBarValue; j <= (vScrollBarValue + VisibleRowsCount); j++)
			{
				mRectangle.X = 0;
				for (int i = 0; i < GridColumn.Width.Length; i++)
				{
					mRectangle.Width = GridColumn.Width[i];
					selected = (!EditMode && SelectedCell.Y == j && SelectedCell.X == i) ? true : false;
					if (selected)
					{
						// This fires textBoxField_TextChanged, which does nothing unless
						// textBoxField has focus.
						textBoxField.Text = GridColumns[j].Fields[i];
						mGraphics.FillRectangle(Brushes.Black, mRectangle);
					}
					// Text is inset 2 px on each side, and the rectangle is restored before moving
					// on to the next cell.
					mRectangle.X += 2;
					mRectangle.Width -= 4;
					mGraphics.DrawString(GridColumns[j].Fields[i], panelColumns.Font, selected ? Brushes.White : Brushes.Black, mRectangle, GridColumn.CellFormat[i]);
					mRectangle.X -= 2;
					mRectangle.Width += 4;
					mRectangle.X += mRectangle.Width;
				}
				mRectangle.Y += mRectangle.Height;
			}

			x = -1;
			for (int j = 0; j < GridColumn.Width.Length - 1; j++)
			{
				x += GridColumn.Width[j];
				mGraphics.DrawLine(GridColumn.LinePen, x, 0, x, panelColumns.Height);
			}
		}
		
		/// <summary>
		/// Only marks the scroll and repaints; paint reads the offset from vScrollBar.Value.
		/// </summary>
		private void vScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			Scroll = true;
			panelColumns.Invalidate();
		}

		#endregion
		#region Mouse Direct Selection

		/// <summary>
		/// Clicking a different cell first commits the current one, and on a validation failure the
		/// selection stays where it was. The editor is opened on a different cell, or on the same
		/// cell when not editing. Clicking the cell already being edited only refocuses the panel.
		/// </summary>
		private void panelColumns_MouseDown(object sender, MouseEventArgs e)
		{
			Point cell = GetCell(e.X, e.Y);
			if (cell.X != SelectedCell.X || cell.Y != SelectedCell.Y)
			{
				if (!AcceptAndSave()) return;
			}
			if (cell.X != SelectedCell.X || cell.Y != SelectedCell.Y || !EditMode)
			{
				SelectedCell = cell;
				SetText();
			}
			panelColumns.Focus();
		}

		#endregion
		#region Row Commands

		/// <summary>
		/// Keeps the row object as the clipboard and moves the rows below up by one. The last row
		/// becomes empty, and the editor reopens on the same position, which now holds the next
		/// row.
		/// </summary>
		private void buttonCutRow_Click(object sender, EventArgs e)
		{
			buttonPasteRow.Enabled = true;
			Clipboard = GridColumns[SelectedCell.Y];
			for (int i = SelectedCell.Y; i < GridColumns.Length-1; i++)
			{
				GridColumns[i] = GridColumns[i+1];
			}
			GridColumns[GridColumns.Length-1] = new GridColumn((Column)null);
			SelectedCell = SelectedCell;
			SetText();
		}
		
		/// <summary>
		/// Stores a reference to the row; paste copies it.
		/// </summary>
		private void buttonCopyRow_Click(object sender, EventArgs e)
		{
			buttonPasteRow.Enabled = true;
			Clipboard = GridColumns[SelectedCell.Y];
		}

		/// <summary>
		/// Moves rows down from the selection, dropping row 255, and puts an empty row at the
		/// selection.
		/// </summary>
		private void buttonInsertRow_Click(object sender, EventArgs e)
		{
			for (int i = GridColumns.Length-1; i > SelectedCell.Y; i--)
			{
				GridColumns[i] = GridColumns[i-1];
			}
			GridColumns[SelectedCell.Y] = new GridColumn((Column)null);
			SelectedCell = SelectedCell;
			SetText();
		}

		/// <summary>
		/// Moves rows down as Insert does, then places a copy of the clipboard row at the
		/// selection.
		/// </summary>
		private void buttonPasteRow_Click(object sender, EventArgs e)
		{
			for (int i = GridColumns.Length-1; i > SelectedCell.Y; i--)
			{
				GridColumns[i] = GridColumns[i-1];
			}
			GridColumns[SelectedCell.Y] = new GridColumn(Clipboard);
			SelectedCell = SelectedCell;
			SetText();
		}

		/// <summary>
		/// Same shifting as Cut, but the removed row is not kept.
		/// </summary>
		private void buttonDeleteRow_Click(object sender, EventArgs e)
		{
			for (int i = SelectedCell.Y; i < GridColumns.Length-1; i++)
			{
				GridColumns[i] = GridColumns[i+1];
			}
			GridColumns[GridColumns.Length-1] = new GridColumn((Column)null);
			SelectedCell = SelectedCell;
			SetText();
		}
		
		#endregion
		#region TextChanged Events

		/// <summary>
		/// The editors copy their text to textBoxField only while they have focus. When
		/// textBoxField pushes text into an editor, the editor is not focused, so the text does not
		/// bounce back.
		/// </summary>
		private void ComboField_TextChanged(object sender, EventArgs e)
		{
			if (GridColumn.ComboField.Focused) textBoxField.Text = GridColumn.ComboField.Text;
		}

		private void textBoxField_TextChanged(object sender, EventArgs e)
		{
			if (textBoxField.Focused)
			{
				// Typing in textBoxField while not editing opens the editor on the selected cell.
				// The SelectedCell setter focuses the panel, so focus is returned to textBoxField.
				if (!EditMode)
				{
					SelectedCell = SelectedCell;
					textBoxField.Focus();
				}
                int i;
                decimal width;
				switch ((GridColumn.FieldType)SelectedCell.X)
				{
					case GridColumn.FieldType.FieldName :
						GridColumn.ComboField.Text = textBoxField.Text;
						break;
					case GridColumn.FieldType.AlignData :
						GridColumn.ComboAlign.Text = textBoxField.Text;
						break;
					case GridColumn.FieldType.Width :
						// Removes the first non-digit found. Setting Text raises this handler
						// again while textBoxField is focused, so each further non-digit is
						// removed on the next pass, e.g. "1a2" becomes "12".
						for (i = 0; i < textBoxField.Text.Length; i++)
						{
							if (!char.IsDigit(textBoxField.Text[i]))
							{
								textBoxField.Text = textBoxField.Text.Remove(i, 1);
								break;
							}
						}
						// Empty text becomes NumericWidth.Minimum, and larger values are cut to
						// Maximum. No limits are set here, so the control's defaults 0 and 100
						// apply, e.g. "250" becomes "100".
						if (textBoxField.Text == string.Empty) textBoxField.Text = GridColumn.NumericWidth.Minimum.ToString();
						width = Convert.ToDecimal(textBoxField.Text);
						if (width > GridColumn.NumericWidth.Maximum) width = GridColumn.NumericWidth.Maximum;
						textBoxField.Text = width.ToString();
						GridColumn.NumericWidth.Value = width;
						break;
					case GridColumn.FieldType.Title :
						GridColumn.TextTitle.Text = textBoxField.Text;
						break;
					case GridColumn.FieldType.AlignTitle :
						GridColumn.ComboAlign.Text = textBoxField.Text;
						break;
					case GridColumn.FieldType.HeaderWrapping :
						GridColumn.ComboWrapping.Text = textBoxField.Text;
						break;
				}
			}
		}
		#endregion
		#region Edition Mode Handling

		/// <summary>
		/// Wired to the Enter event of the controls outside the grid, so moving focus to any of
		/// them commits the cell and closes the editor.
		/// </summary>
		private void grid_Leave(object sender, EventArgs e)
		{
			EditMode = false;
		}

		private void ComboField_SelectedValueChanged(object sender, EventArgs e)
		{
			if (GridColumn.ComboField.Focused) textBoxField.Text = GridColumn.ComboField.Text;
		}
		
		private void ComboAlign_SelectedValueChanged(object sender, EventArgs e)
		{
			if (GridColumn.ComboAlign.Focused) textBoxField.Text = GridColumn.ComboAlign.Text;
		}
		private void ComboWrapping_SelectedValueChanged(object sender, EventArgs e)
		{
			if (GridColumn.ComboWrapping.Focused) textBoxField.Text = GridColumn.ComboWrapping.Text;
		}
		
		private void ComboAlign_TextChanged(object sender, EventArgs e)
		{
			if (GridColumn.ComboAlign.Focused) textBoxField.Text = GridColumn.ComboAlign.Text;
		}
		private void ComboWrapping_TextChanged(object sender, EventArgs e)
		{
			if (GridColumn.ComboWrapping.Focused) textBoxField.Text = GridColumn.ComboWrapping.Text;
		}
		private void TextTitle_TextChanged(object sender, EventArgs e)
		{
			if (GridColumn.TextTitle.Focused) textBoxField.Text = GridColumn.TextTitle.Text;
		}
		private void NumericWidth_ValueChanged(object sender, EventArgs e)
		{
			if (GridColumn.NumericWidth.Focused) textBoxField.Text = GridColumn.NumericWidth.Value.ToString();
		}
		private void NumericWidth_KeyDown(object sender, KeyEventArgs e)
		{
			if (GridColumn.NumericWidth.Focused) textBoxField.Text = GridColumn.NumericWidth.Value.ToString();
		}

		/// <summary>
		/// Returns false for every key, so the form turns no key into a focus move or a default or
		/// cancel button press; keys such as Tab, arrows, Enter and Escape go to the focused
		/// control.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			return false;
		}

		private void Edit_Enter(object sender, EventArgs e)
		{
			buttonAccept.Visible = true;
			buttonErase.Visible = true;
		}

		/// <summary>
		/// The column is the first whose cumulative right edge is at least x; an x past 560 leaves
		/// column 0. The row is the scroll value plus y / 16. Example: x = 300, y = 40, scroll 3
		/// gives edges 172, 250, 295, 390, so column 3 (Title), and row 3+2 = 5.
		/// </summary>
		private Point GetCell(int x, int y)
		{
			Point cell = new Point(0, 0);

			int cx = 0;
			for (int i = 0; i < GridColumn.Width.Length; i++)
			{
				cx += GridColumn.Width[i];
				if (x <= cx) {cell.X = i; break;}
			}

			cell.Y = vScrollBar.Value + (y / GridColumn.Height);

			return cell;
		}

		#endregion
		#region Field Handling Functions

		/// <summary>
		/// Loads the stored text of the selected cell into textBoxField.
		/// </summary>
		private void SetText()
		{
			textBoxField.Text = GridColumns[SelectedCell.Y].Fields[SelectedCell.X];
		}

		/// <summary>
		/// Empty text on an empty row is accepted at once, since there is nothing to store.
		/// Otherwise a field name must be in the field list, and alignment and wrapping must equal
		/// a combo item exactly, with case counted. Width and Title are always accepted, so an
		/// empty field name is rejected on a defined row while an empty title is not.
		/// </summary>
		private bool AcceptField()
		{
			bool accept = false;
			if (textBoxField.Text == string.Empty)
			{
				if (GridColumns[SelectedCell.Y].Empty)
				{
					return true;
				}
			}
			switch ((GridColumn.FieldType)SelectedCell.X)
			{
				case GridColumn.FieldType.FieldName :
					ArrayList fields = mTable.ResourceFlag ? GridColumn.ResourceFields : GridColumn.TaskFields;
					accept = fields.Contains(textBoxField.Text);
					break;
				case GridColumn.FieldType.AlignData :
					accept = GridColumn.ComboAlign.Items.Contains(textBoxField.Text);
					break;
				case GridColumn.FieldType.Width :
					accept = true;
					break;
				case GridColumn.FieldType.Title :
					accept = true;
					break;
				case GridColumn.FieldType.AlignTitle:
					accept = GridColumn.ComboAlign.Items.Contains(textBoxField.Text);
					break;
				case GridColumn.FieldType.HeaderWrapping :
					accept = GridColumn.ComboWrapping.Items.Contains(textBoxField.Text);
					break;
			}
			return accept;
		}

		/// <summary>
		/// The first field name stored in an empty row marks it as used and fills defaults: Right
		/// data alignment, Center title alignment, wrapping Yes and width 10. Other cells typed
		/// into an empty row are stored, but the row stays Empty and OK skips it.
		/// </summary>
		private void  SaveField()
		{
			if (SelectedCell.X == (int)GridColumn.FieldType.FieldName)
			{
				if (textBoxField.Text != string.Empty)
				{
					if (GridColumns[SelectedCell.Y].Empty)
					{
						GridColumns[SelectedCell.Y].Empty = false;
						GridColumns[SelectedCell.Y].Fields[1] = GridColumn.ComboAlign.Items[2].ToString();
						GridColumns[SelectedCell.Y].Fields[4] = GridColumn.ComboAlign.Items[1].ToString();
						GridColumns[SelectedCell.Y].Fields[5] = GridColumn.ComboWrapping.Items[0].ToString();
						GridColumns[SelectedCell.Y].Fields[2] = "10";
					}
				}
			}
			GridColumns[SelectedCell.Y].Fields[SelectedCell.X] = textBoxField.Text;
		}

		/// <summary>
		/// On rejection the message for the cell's column is shown with the typed text in place of
		/// "name", and focus returns to textBoxField. Callers read false as a signal to keep the
		/// current selection and edit mode.
		/// </summary>
		private bool AcceptAndSave()
		{
			bool accept = AcceptField();
			if (accept)
			{
				SaveField();
			}
			else
			{
				// message box here
				MessageBox.Show(this, MsgFields[SelectedCell.X].Replace("\"name\"", "\"" + textBoxField.Text + "\""), "Velvario Project Viewer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				textBoxField.Focus();
			}
			return accept;
		}

		#endregion
		#endregion



	}
}
