/*
 * Shows a modal sort dialog for the active view's task or resource table, where the user picks up
 * to three sort columns, each ascending or descending. The constructor turns the view's stored
 * criteria into column titles; these criteria are column indices, with 0xFFFF meaning none. It
 * then fills three combo boxes with the same titles in the same order and preselects the current
 * choices. Named custom fields are listed with their name appended, and _TempCustom maps each
 * plain title to that display text so the Sort handler can map a selection back to a column index.
 * Sort writes indices and directions into the view and closes with OK, Reset puts the controls
 * back to ID ascending, and SetLanguage swaps in translated captions.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Velvario.HPV7;
using Velvario.HPV7.Mpp;

using DateTime = System.DateTime;


namespace Velvario.HPV_Solo.Forms
{
  /// <summary>
  /// Summary description for SoloSort.
  /// </summary>
  public class SoloSort : System.Windows.Forms.Form
  {

    /// <summary>
    /// Set in the constructor; decides which column tables and field lists are used both here and
    /// in the Sort handler.
    /// </summary>
    public ClassType classType;
    /// <summary>
    /// Copy of the global field list for the chosen class; its order sets the item order of all
    /// three combo boxes, so one index means the same field in each box.
    /// </summary>
    public System.Collections.ArrayList Fields;
    /// <summary>
    /// View whose sort criteria are read when the dialog opens and overwritten by Sort; the
    /// constructor refuses a null view.
    /// </summary>
    private ViewData CView;
    /// <summary>
    /// Keyed by plain column title, valued by the display text "title (custom name)"; it holds only
    /// custom fields with a non-empty name and a keyed column.
    /// </summary>
    private System.Collections.SortedList _TempCustom;

    /// <summary>
    /// Titles of the view's current first, second and third sort columns; left empty when a
    /// criterion is 0xFFFF or its column has no key, so no item gets preselected.
    /// </summary>
    private string SortField1 = "";
    private string SortField2 = "";
    private string SortField3 = "";
    /// <summary>
    /// Title of the ID column, used to find IDIndex; keeps its literal default if the ID column has
    /// no key entry.
    /// </summary>
    private string IDField = "ID";
    /// <summary>
    /// Combo index of the ID field, used by Reset; stays -1 when the ID title is not among Fields.
    /// </summary>
    private int IDIndex = -1;

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.ComboBox comboBox_SortBy;
    private System.Windows.Forms.RadioButton radioButton_SortBy_Ascending;
    private System.Windows.Forms.RadioButton radioButton_SortBy_Descending;
    private System.Windows.Forms.Button button_Sort;
    private System.Windows.Forms.Button button_Cancel;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.RadioButton radioButton_ThenBy1_Ascending;
    private System.Windows.Forms.ComboBox comboBox_ThenBy1;
    private System.Windows.Forms.RadioButton radioButton_ThenBy1_Descending;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.RadioButton radioButton_ThenBy2_Ascending;
    private System.Windows.Forms.ComboBox comboBox_ThenBy2;
    private System.Windows.Forms.RadioButton radioButton_ThenBy2_Descending;
    private System.Windows.Forms.Button button_Reset;
    private System.Windows.Forms.CheckBox checkBoxRenumberTasks;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    private System.Windows.Forms.CheckBox checkBoxKeepOutlineStructure;

    public SoloSort(ClassType _ClassType, ViewData _View)
    {
      // Windows Form Designer supprt
      InitializeComponent();


      // Save Public Variables
      this.CView = _View;
      // Checked before anything reads the view, since every branch below dereferences it.
      if (this.CView == null)
        throw new Exception("Active view cannot be null.");


      this.classType = _ClassType;

      // The outline option is disabled for every class but Task; the Task branch below sets it
      // again from the view's grouping state.
      if (classType != ClassType.Task)
        checkBoxKeepOutlineStructure.Enabled = false;

      // Load Combo Box Lists
      Fields = new System.Collections.ArrayList();
      // The three lists are cleared together because the code below relies on them holding
      // identical items at identical indices.
      comboBox_SortBy.Items.Clear();
      comboBox_ThenBy1.Items.Clear();
      comboBox_ThenBy2.Items.Clear();

      _TempCustom = new SortedList();

      switch (this.classType)
      {
        case ClassType.Task:
          // Clone makes a shallow copy, so the global list itself is not the one held in Fields.
          Fields = (ArrayList)Global.TaskFields.Clone();

          if (Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS_KEYS[(int)EColumnTask.tID] != null)
            IDField = Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS[(int)EColumnTask.tID];

          // 0xFFFF marks an unused criterion; otherwise the stored number indexes the column
          // tables, and a null key entry means that column has no title to show.
          if (CView.Sort_Criteria_1 != 0xFFFF)
            if (Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS_KEYS[(int)CView.Sort_Criteria_1] != null)
              SortField1 = Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS[(int)CView.Sort_Criteria_1];

          if (CView.Sort_Criteria_2 != 0xFFFF)
          {
            if (Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS_KEYS[(int)CView.Sort_Criteria_2] != null)
              SortField2 = Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS[(int)CView.Sort_Criteria_2];
          }

          if (CView.Sort_Criteria_3 != 0xFFFF)
          {
            if (Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS_KEYS[(int)CView.Sort_Criteria_3] != null)
              SortField3 = Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS[(int)CView.Sort_Criteria_3];
          }

          Object _Obj;
          string _CFKey;
          string _CFName;
          if (Global.app.mFile != null)
          {
            // Every custom field with a non-empty name and a keyed column gets an entry; for
            // column title T and name N the display text becomes "T (N)". SortedList.Add throws if
            // two keys yield the same title.
            foreach (int _Key in Global.app.mFile.Task_Custom_Fields.Keys)
            {
              _Obj = Global.app.mFile.Task_Custom_Fields[_Key];
              _CFName = ((CustomField)_Obj).Name;
              if (_CFName != "")
              {
                if (Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS_KEYS[_Key] != null)
                {
                  _CFKey = Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS[_Key];
                  _TempCustom.Add(_CFKey, _CFKey + " (" + _CFName + ")");
                }
              }
            }
          }

          // The saved outline setting is shown only for ungrouped views; grouped views show it
          // unchecked and disabled, and Sort then leaves the view's value untouched.
          if (CView.HasNoGroup == true)
            checkBoxKeepOutlineStructure.Checked = CView.Sort.KeepOutlineStructure;
          else
            checkBoxKeepOutlineStructure.Checked = false;
          checkBoxKeepOutlineStructure.Enabled = CView.HasNoGroup;

          break;
        case ClassType.Resource:
          Fields = (ArrayList)Global.ResourceFields.Clone();

          if (Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS_KEYS[(int)EColumnResource.rrID] != null)
            IDField = Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS[(int)EColumnResource.rrID];

          if (CView.Sort_Criteria_1 != 0xFFFF)
            if (Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS_KEYS[(int)CView.Sort_Criteria_1] != null)
              SortField1 = Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS[(int)CView.Sort_Criteria_1];

          if (CView.Sort_Criteria_2 != 0xFFFF)
            if (Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS_KEYS[(int)CView.Sort_Criteria_2] != null)
              SortField2 = Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS[(int)CView.Sort_Criteria_2];

          if (CView.Sort_Criteria_3 != 0xFFFF)
            if (Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS_KEYS[(int)CView.Sort_Criteria_3] != null)
              SortField3 = Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS[(int)CView.Sort_Criteria_3];

          if (Global.app.mFile != null)
          {
            foreach (int _Key in Global.app.mFile.Resource_Custom_Fields.Keys)
            {
              _Obj = Global.app.mFile.Resource_Custom_Fields[_Key];
              _CFName = ((CustomField)_Obj).Name;
              if (_CFName != "")
              {
                if (Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS_KEYS[_Key] != null)
                {
                  _CFKey = Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS[_Key];
                  _TempCustom.Add(_CFKey, _CFKey + " (" + _CFName + ")");
                }
              }
            }
          }

          break;
        default:
          break;
      }


      // Both loops add each field to all three boxes, so the index returned by the first Add also
      // holds for the other two and can preselect them and record IDIndex.
      int _NewIndex = -1;
      if (_TempCustom.Count > 0)
      {
        foreach (string field in this.Fields)
        {
          // A field with a named custom entry is listed under its display text, so the Sort
          // handler must map that text back through _TempCustom.
          if (_TempCustom.ContainsKey(field) == true)
          {
            _NewIndex = comboBox_SortBy.Items.Add(_TempCustom[field].ToString());
            comboBox_ThenBy1.Items.Add(_TempCustom[field].ToString());
            comboBox_ThenBy2.Items.Add(_TempCustom[field].ToString());
          }
          else
          {
            _NewIndex = comboBox_SortBy.Items.Add(field);
            comboBox_ThenBy1.Items.Add(field);
            comboBox_ThenBy2.Items.Add(field);
          }

          if (field == SortField1)
            comboBox_SortBy.SelectedIndex = _NewIndex;

          if (field == SortField2)
            comboBox_ThenBy1.SelectedIndex = _NewIndex;

          if (field == SortField3)
            comboBox_ThenBy2.SelectedIndex = _NewIndex;

          if (field == IDField)
            IDIndex = _NewIndex;
        }
      }
      else
      {
        // Without any named custom fields every item text is the plain title.
        foreach (string field in this.Fields)
        {
          _NewIndex = comboBox_SortBy.Items.Add(field);
          if (field == SortField1)
            comboBox_SortBy.SelectedIndex = _NewIndex;

          comboBox_ThenBy1.Items.Add(field);
          if (field == SortField2)
            comboBox_ThenBy1.SelectedIndex = _NewIndex;

          comboBox_ThenBy2.Items.Add(field);
          if (field == SortField3)
            comboBox_ThenBy2.SelectedIndex = _NewIndex;

          if (field == IDField)
            IDIndex = _NewIndex;
        }
      }

      // Load State of Radio Buttons
      radioButton_SortBy_Ascending.Checked = CView.Sort_Criteria_1_Ascending;
      // Directions are loaded even for unset criteria, so a box with no selection can still show
      // Descending.
      radioButton_SortBy_Descending.Checked = !(CView.Sort_Criteria_1_Ascending);

      radioButton_ThenBy1_Ascending.Checked = CView.Sort_Criteria_2_Ascending;
      radioButton_ThenBy1_Descending.Checked = !(CView.Sort_Criteria_2_Ascending);

      radioButton_ThenBy2_Ascending.Checked = CView.Sort_Criteria_3_Ascending;
      radioButton_ThenBy2_Descending.Checked = !(CView.Sort_Criteria_3_Ascending);


      // Passing false keeps the designer's English captions unless another language is active.
      SetLanguage(false);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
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
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
		{
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.radioButton_SortBy_Ascending = new System.Windows.Forms.RadioButton();
      this.comboBox_SortBy = new System.Windows.Forms.ComboBox();
      this.radioButton_SortBy_Descending = new System.Windows.Forms.RadioButton();
      this.button_Sort = new System.Windows.Forms.Button();
      this.button_Cancel = new System.Windows.Forms.Button();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.radioButton_ThenBy1_Ascending = new System.Windows.Forms.RadioButton();
      this.comboBox_ThenBy1 = new System.Windows.Forms.ComboBox();
      this.radioButton_ThenBy1_Descending = new System.Windows.Forms.RadioButton();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.radioButton_ThenBy2_Ascending = new System.Windows.Forms.RadioButton();
      this.comboBox_ThenBy2 = new System.Windows.Forms.ComboBox();
      this.radioButton_ThenBy2_Descending = new System.Windows.Forms.RadioButton();
      this.button_Reset = new System.Windows.Forms.Button();
      this.checkBoxRenumberTasks = new System.Windows.Forms.CheckBox();
      this.checkBoxKeepOutlineStructure = new System.Windows.Forms.CheckBox();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.radioButton_SortBy_Ascending);
      this.groupBox1.Controls.Add(this.comboBox_SortBy);
      this.groupBox1.Controls.Add(this.radioButton_SortBy_Descending);
      this.groupBox1.Location = new System.Drawing.Point(8, 8);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(272, 64);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Sort By";
      // 
      // radioButton_SortBy_Ascending
      // 
      this.radioButton_SortBy_Ascending.Checked = true;
      this.radioButton_SortBy_Ascending.Location = new System.Drawing.Point(176, 16);
      this.radioButton_SortBy_Ascending.Name = "radioButton_SortBy_Ascending";
      this.radioButton_SortBy_Ascending.Size = new System.Drawing.Size(88, 16);
      this.radioButton_SortBy_Ascending.TabIndex = 1;
      this.radioButton_SortBy_Ascending.TabStop = true;
      this.radioButton_SortBy_Ascending.Text = "Ascending";
      // 
      // comboBox_SortBy
      // 
      this.comboBox_SortBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox_SortBy.Location = new System.Drawing.Point(16, 16);
      this.comboBox_SortBy.Name = "comboBox_SortBy";
      this.comboBox_SortBy.Size = new System.Drawing.Size(144, 21);
      this.comboBox_SortBy.TabIndex = 0;
      // 
      // radioButton_SortBy_Descending
      // 
      this.radioButton_SortBy_Descending.Location = new System.Drawing.Point(176, 40);
      this.radioButton_SortBy_Descending.Name = "radioButton_SortBy_Descending";
      this.radioButton_SortBy_Descending.Size = new System.Drawing.Size(88, 16);
      this.radioButton_SortBy_Descending.TabIndex = 2;
      this.radioButton_SortBy_Descending.Text = "Descending";
      // 
      // button_Sort
      // 
      this.button_Sort.Location = new System.Drawing.Point(288, 16);
      this.button_Sort.Name = "button_Sort";
      this.button_Sort.TabIndex = 5;
      this.button_Sort.Text = "Sort";
      this.button_Sort.Click += new System.EventHandler(this.button_Sort_Click);
      // 
      // button_Cancel
      // 
      this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button_Cancel.Location = new System.Drawing.Point(288, 80);
      this.button_Cancel.Name = "button_Cancel";
      this.button_Cancel.TabIndex = 7;
      this.button_Cancel.Text = "Cancel";
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.radioButton_ThenBy1_Ascending);
      this.groupBox2.Controls.Add(this.comboBox_ThenBy1);
      this.groupBox2.Controls.Add(this.radioButton_ThenBy1_Descending);
      this.groupBox2.Location = new System.Drawing.Point(8, 80);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(272, 64);
      this.groupBox2.TabIndex = 1;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Then By";
      // 
      // radioButton_ThenBy1_Ascending
      // 
      this.radioButton_ThenBy1_Ascending.Checked = true;
      this.radioButton_ThenBy1_Ascending.Location = new System.Drawing.Point(176, 16);
      this.radioButton_ThenBy1_Ascending.Name = "radioButton_ThenBy1_Ascending";
      this.radioButton_ThenBy1_Ascending.Size = new System.Drawing.Size(88, 16);
      this.radioButton_ThenBy1_Ascending.TabIndex = 1;
      this.radioButton_ThenBy1_Ascending.TabStop = true;
      this.radioButton_ThenBy1_Ascending.Text = "Ascending";
      // 
      // comboBox_ThenBy1
      // 
      this.comboBox_ThenBy1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox_ThenBy1.Location = new System.Drawing.Point(16, 16);
      this.comboBox_ThenBy1.Name = "comboBox_ThenBy1";
      this.comboBox_ThenBy1.Size = new System.Drawing.Size(144, 21);
      this.comboBox_ThenBy1.TabIndex = 0;
      // 
      // radioButton_ThenBy1_Descending
      // 
      this.radioButton_ThenBy1_Descending.Location = new System.Drawing.Point(176, 40);
      this.radioButton_ThenBy1_Descending.Name = "radioButton_ThenBy1_Descending";
      this.radioButton_ThenBy1_Descending.Size = new System.Drawing.Size(88, 16);
      this.radioButton_ThenBy1_Descending.TabIndex = 2;
      this.radioButton_ThenBy1_Descending.Text = "Descending";
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.radioButton_ThenBy2_Ascending);
      this.groupBox3.Controls.Add(this.comboBox_ThenBy2);
      this.groupBox3.Controls.Add(this.radioButton_ThenBy2_Descending);
      this.groupBox3.Location = new System.Drawing.Point(8, 152);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(272, 64);
      this.groupBox3.TabIndex = 2;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Then By";
      // 
      // radioButton_ThenBy2_Ascending
      // 
      this.radioButton_ThenBy2_Ascending.Checked = true;
      this.radioButton_ThenBy2_Ascending.Location = new System.Drawing.Point(176, 16);
      this.radioButton_ThenBy2_Ascending.Name = "radioButton_ThenBy2_Ascending";
      this.radioButton_ThenBy2_Ascending.Size = new System.Drawing.Size(88, 16);
      this.radioButton_ThenBy2_Ascending.TabIndex = 1;
      this.radioButton_ThenBy2_Ascending.TabStop = true;
      this.radioButton_ThenBy2_Ascending.Text = "Ascending";
      // 
      // comboBox_ThenBy2
      // 
      this.comboBox_ThenBy2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox_ThenBy2.Location = new System.Drawing.Point(16, 16);
      this.comboBox_ThenBy2.Name = "comboBox_ThenBy2";
      this.comboBox_ThenBy2.Size = new System.Drawing.Size(144, 21);
      this.comboBox_ThenBy2.TabIndex = 0;
      // 
      // radioButton_ThenBy2_Descending
      // 
      this.radioButton_ThenBy2_Descending.Location = new System.Drawing.Point(176, 40);
      this.radioButton_ThenBy2_Descending.Name = "radioButton_ThenBy2_Descending";
      this.radioButton_ThenBy2_Descending.Size = new System.Drawing.Size(88, 16);
      this.radioButton_ThenBy2_Descending.TabIndex = 2;
      this.radioButton_ThenBy2_Descending.Text = "Descending";
      // 
      // button_Reset
      // 
      this.button_Reset.Location = new System.Drawing.Point(288, 48);
      this.button_Reset.Name = "button_Reset";
      this.button_Reset.TabIndex = 6;
      this.button_Reset.Text = "Reset";
      this.button_Reset.Click += new System.EventHandler(this.button_Reset_Click);
      // 
      // checkBoxRenumberTasks
      // 
      this.checkBoxRenumberTasks.Enabled = false;
      this.checkBoxRenumberTasks.Location = new System.Drawing.Point(16, 224);
      this.checkBoxRenumberTasks.Name = "checkBoxRenumberTasks";
      this.checkBoxRenumberTasks.Size = new System.Drawing.Size(264, 24);
      this.checkBoxRenumberTasks.TabIndex = 3;
      this.checkBoxRenumberTasks.Text = "Permanently renumber tasks";
      // 
      // checkBoxKeepOutlineStructure
      // 
      this.checkBoxKeepOutlineStructure.Location = new System.Drawing.Point(16, 248);
      this.checkBoxKeepOutlineStructure.Name = "checkBoxKeepOutlineStructure";
      this.checkBoxKeepOutlineStructure.Size = new System.Drawing.Size(256, 24);
      this.checkBoxKeepOutlineStructure.TabIndex = 4;
      this.checkBoxKeepOutlineStructure.Text = "Keep outline structure";
      // 
      // SoloSort
      // 
      this.AcceptButton = this.button_Sort;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.button_Cancel;
      this.CausesValidation = false;
      this.ClientSize = new System.Drawing.Size(376, 285);
      this.Controls.Add(this.checkBoxKeepOutlineStructure);
      this.Controls.Add(this.checkBoxRenumberTasks);
      this.Controls.Add(this.button_Reset);
      this.Controls.Add(this.button_Cancel);
      this.Controls.Add(this.button_Sort);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox3);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SoloSort";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Sort";
      this.groupBox1.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.groupBox3.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    #region Local Events
    /// <summary>
    /// Finds, for each combo selection, the column index whose title matches and stores it with its
    /// direction in the view. A selection is matched either directly against the title or, if it is
    /// a custom display text, through the _TempCustom key for that value. Every keyed column is
    /// tested, so when no title matches the criterion keeps its old value, and if several columns
    /// share a title the last one wins.
    /// </summary>
    private void button_Sort_Click(object sender, System.EventArgs e)
    {
      string _Temp = "";

      switch (this.classType)
      {
        case ClassType.Task:


          // Written only for ungrouped views, matching the checkbox being disabled otherwise.
          if (CView.HasNoGroup == true)
            CView.Sort.KeepOutlineStructure = checkBoxKeepOutlineStructure.Checked;

          for (int _Key = 0; _Key < Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS.Count; _Key++)
          {
            if (Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS_KEYS[_Key] != null)
            {
              // With no first selection nothing is written, so all three criteria stay as they
              // were; the nesting means a later criterion is only considered when the earlier box
              // has a selection.
              if (comboBox_SortBy.SelectedItem != null)
              {
                _Temp = comboBox_SortBy.SelectedItem.ToString();
                // Example: selecting "T (N)" finds it among the values, GetKey(IndexOfValue) gives
                // back "T", and the column whose title is "T" supplies the index.
                if ((_TempCustom.ContainsValue(_Temp) == true && Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS[_Key] == _TempCustom.GetKey(_TempCustom.IndexOfValue(_Temp)).ToString())
                  || (_TempCustom.ContainsValue(_Temp) == false && Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS[_Key] == _Temp))
                {
                  CView.Sort_Criteria_1 = _Key;
                  CView.Sort_Criteria_1_Ascending = radioButton_SortBy_Ascending.Checked;
                }

                if (comboBox_ThenBy1.SelectedItem != null)
                {
                  _Temp = comboBox_ThenBy1.SelectedItem.ToString();
                  if ((_TempCustom.ContainsValue(_Temp) == true && Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS[_Key] == _TempCustom.GetKey(_TempCustom.IndexOfValue(_Temp)).ToString())
                    || (_TempCustom.ContainsValue(_Temp) == false && Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS[_Key] == _Temp))
                  {
                    CView.Sort_Criteria_2 = _Key;
                    CView.Sort_Criteria_2_Ascending = radioButton_ThenBy1_Ascending.Checked;
                  }

                  if (comboBox_ThenBy2.SelectedItem != null)
                  {
                    _Temp = comboBox_ThenBy2.SelectedItem.ToString();
                    if ((_TempCustom.ContainsValue(_Temp) == true && Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS[_Key] == _TempCustom.GetKey(_TempCustom.IndexOfValue(_Temp)).ToString())
                      || (_TempCustom.ContainsValue(_Temp) == false && Screens.Common.TColumn.mColumnTitles.TASK_COLUMNS[_Key] == _Temp))
                    {
                      CView.Sort_Criteria_3 = _Key;
                      CView.Sort_Criteria_3_Ascending = radioButton_ThenBy2_Ascending.Checked;
                    }
                  }
                  else
                  {
                    // An empty third box resets that criterion to the 0xFFFF marker with ascending
                    // direction.
                    CView.Sort_Criteria_3 = (ushort)0xFFFF;
                    CView.Sort_Criteria_3_Ascending = true;
                  }
                }
                else
                {
                  // An empty second box resets both later criteria, even if the third box has a
                  // selection.
                  CView.Sort_Criteria_2 = (ushort)0xFFFF;
                  CView.Sort_Criteria_2_Ascending = true;
                  CView.Sort_Criteria_3 = (ushort)0xFFFF;
                  CView.Sort_Criteria_3_Ascending = true;
                }
              }
            }
          }
          break;

        case ClassType.Resource:
        // Resource and any other class are handled with the resource column tables.
        default:
          for (int _Key = 0; _Key < Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS.Count; _Key++)
          {
            if (Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS_KEYS[_Key] != null)
            {
              if (comboBox_SortBy.SelectedItem != null)
              {
                _Temp = comboBox_SortBy.SelectedItem.ToString();
                if ((_TempCustom.ContainsValue(_Temp) == true && Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS[_Key] == _TempCustom.GetKey(_TempCustom.IndexOfValue(_Temp)).ToString())
                  || (_TempCustom.ContainsValue(_Temp) == false && Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS[_Key] == _Temp))
                {
                  CView.Sort_Criteria_1 = _Key;
                  CView.Sort_Criteria_1_Ascending = radioButton_SortBy_Ascending.Checked;
                }

                if (comboBox_ThenBy1.SelectedItem != null)
                {
                  _Temp = comboBox_ThenBy1.SelectedItem.ToString();
                  if ((_TempCustom.ContainsValue(_Temp) == true && Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS[_Key] == _TempCustom.GetKey(_TempCustom.IndexOfValue(_Temp)).ToString())
                    || (_TempCustom.ContainsValue(_Temp) == false && Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS[_Key] == _Temp))
                  {
                    CView.Sort_Criteria_2 = _Key;
                    CView.Sort_Criteria_2_Ascending = radioButton_ThenBy1_Ascending.Checked;
                  }

                  if (comboBox_ThenBy2.SelectedItem != null)
                  {
                    _Temp = comboBox_ThenBy2.SelectedItem.ToString();
                    if ((_TempCustom.ContainsValue(_Temp) == true && Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS[_Key] == _TempCustom.GetKey(_TempCustom.IndexOfValue(_Temp)).ToString())
                      || (_TempCustom.ContainsValue(_Temp) == false && Screens.Common.TColumn.mColumnTitles.RESOURCE_COLUMNS[_Key] == _Temp))
                    {
                      CView.Sort_Criteria_3 = _Key;
                      CView.Sort_Criteria_3_Ascending = radioButton_ThenBy2_Ascending.Checked;
                    }
                  }
                  else
                  {
                    CView.Sort_Criteria_3 = (ushort)0xFFFF;
                    CView.Sort_Criteria_3_Ascending = true;
                  }
                }
                else
                {
                  CView.Sort_Criteria_2 = (ushort)0xFFFF;
                  CView.Sort_Criteria_2_Ascending = true;
                  CView.Sort_Criteria_3 = (ushort)0xFFFF;
                  CView.Sort_Criteria_3_Ascending = true;
                }
              }
            }
          }
          break;
      }

      // OK tells the caller the view's criteria may have changed; Cancel closes through the
      // designer-set DialogResult instead and leaves the view alone.
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    /// <summary>
    /// Only changes the controls; the view is untouched until Sort is pressed. With IDIndex at -1
    /// the first box ends up with no selection.
    /// </summary>
    private void button_Reset_Click(object sender, System.EventArgs e)
    {

      comboBox_SortBy.SelectedIndex = IDIndex;
      comboBox_ThenBy1.SelectedItem = null;
      comboBox_ThenBy2.SelectedItem = null;

      radioButton_SortBy_Ascending.Checked = true;
      radioButton_SortBy_Descending.Checked = false;


      radioButton_ThenBy1_Ascending.Checked = true;
      radioButton_ThenBy1_Descending.Checked = false;

      radioButton_ThenBy2_Ascending.Checked = true;
      radioButton_ThenBy2_Descending.Checked = false;

      // Checked is set even when the box is disabled, but Sort reads it only for ungrouped task
      // views.
      checkBoxKeepOutlineStructure.Checked = true;
    }
    #endregion


    #region Language Methods
    /// <summary>
    /// Replaces captions with text from the language table when ByPass is true or the active
    /// language is not "En"; otherwise the designer captions stay.
    /// </summary>
    public void SetLanguage(bool ByPass)
    {
      if (ByPass || (!ByPass && Global.Language!="En"))
      {
        this.Text = Global.lang.ValueForKey("kFRMSort");

        groupBox1.Text = Global.lang.ValueForKey("kFRMSort_SortBy");
        groupBox2.Text = Global.lang.ValueForKey("kFRMSort_ThenBy");
        // The second Then By group uses its own key so its caption can differ from the first.
        groupBox3.Text = Global.lang.ValueForKey("kFRMSort_ThenBy_Again");
        
        radioButton_SortBy_Ascending.Text = Global.lang.ValueForKey("kFRMSort_Asc");
        radioButton_SortBy_Descending.Text = Global.lang.ValueForKey("kFRMSort_Desc");
        radioButton_ThenBy1_Ascending.Text = Global.lang.ValueForKey("kFRMSort_Asc");
        radioButton_ThenBy1_Descending.Text = Global.lang.ValueForKey("kFRMSort_Desc");
        radioButton_ThenBy2_Ascending.Text = Global.lang.ValueForKey("kFRMSort_Asc");
        radioButton_ThenBy2_Descending.Text = Global.lang.ValueForKey("kFRMSort_Desc");
        
        checkBoxRenumberTasks.Text = Global.lang.ValueForKey("kFRMSort_PermanentlyRenumberTasks");
        checkBoxKeepOutlineStructure.Text = Global.lang.ValueForKey("kFRMSort_KeepOutlineStructure");
        
        button_Sort.Text = Global.lang.ValueForKey("kFRMSort_Sort");
        button_Reset.Text = Global.lang.ValueForKey("kFRMSort_Reset");

        button_Cancel.Text = Global.lang.ValueForKey("kCancel");
      }
    }
    #endregion
  }
}
