/*
 * Shows a modal dialog that builds a custom auto filter with up to two conditions on one task or
 * resource column, and writes the result back to that column. The constructor takes the shared
 * project file and calls SetLanguage, which fills the operator lists according to the column's
 * field type. It then fills the value lists from the currently filtered rows and from the column's
 * relation list, and restores the column's current selection into the controls. buttonOK_Click
 * runs the same path in reverse: it reads each operator and value back, converts typed text into
 * field values, and replaces the column's SelectedItem only when the new item passes IsValid. A
 * value shown as "[title]" means a comparison against another column in both directions.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using System.Runtime.Serialization.Formatters.Soap;
using System.Web;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Description résumée de CustomAutoFilter.
	/// </summary>
	public class CustomAutoFilter : System.Windows.Forms.Form
	{
		/// <summary>
		/// Project file taken from the application in the constructor; every FilterType item and
		/// every localized string is built from it, so it must be set before SetLanguage runs.
		/// </summary>
		private Velvario.HPV7.Mpp.MPPFile mFile;
		/// <summary>
		/// Column being edited: its SelectedItem is read to prefill the dialog and replaced in
		/// buttonOK_Click, but only after a valid item has been built.
		/// </summary>
		private Velvario.HPV7.Mpp.ColumnAutoFilter Column;
		private System.Windows.Forms.Label labelShowRows;
		private System.Windows.Forms.GroupBox groupFilters;
		private System.Windows.Forms.RadioButton radioButton_And;
		private System.Windows.Forms.ComboBox comboBox_FilterType1;
		private System.Windows.Forms.RadioButton radioButton_Or;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.ComboBox comboBox_FilterValue2;
		private System.Windows.Forms.ComboBox comboBox_FilterType2;
		private System.Windows.Forms.ComboBox comboBox_FilterValue1;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// English to language selected Traduction
		/// </summary>
		/// <param name="mColumn"></param>
		public void SetLanguage(ColumnAutoFilter mColumn, bool ByPass)
		{
			// The constructor passes ByPass as true, so the operator lists are always filled there
			// whatever the language; without it an English session would get empty operator
			// combos.
			if(ByPass || Global.Language!="En")
			{
				// A none entry goes first in both lists, so a slot can be left unused;
				// buttonOK_Click also treats an empty selection as none.
				comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.none));
				comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.none));

				// The field type decides which operators are offered: the numeric, date, cost and
				// enumeration-like types below get none plus eight comparison operators, MPPBool
				// gets none plus equal and different, and every other type also gets the three
				// text operators. Because both operator combos are Sorted, the display order does
				// not follow the order of these Add calls.
				if 
					(
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(MPPAccrueType) ||
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(MPPBookingType) ||
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(MPPConstraintType) ||
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(MPPCost) ||
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(MPPDate) ||
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(MPPEarnedValueMethod) ||
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(MPPNumber) ||
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(MPPPercent) ||
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(MPPTaskType) ||
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(MPPWork) ||
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(MPPWorkgroup) ||
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(int)
					)
				{
					// Same eight operators for the first and the second condition, each slot
					// getting its own FilterType instances.
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreEgal));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreDifferent));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreSuperieur));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreSuperieurOuEgal));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreInferieur));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreInferieurOuEgal));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.entreValeurs));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.entreChampDeType));

					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreEgal));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreDifferent));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreSuperieur));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreSuperieurOuEgal));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreInferieur));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreInferieurOuEgal));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.entreValeurs));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.entreChampDeType));
				}
				else if
					(
						MPPFields.GetType(mColumn.FieldType, mColumn.ClassType) == typeof(MPPBool)
					)
				{
					// Only equal and different make sense for a boolean column, so each list has
					// three entries counting none.
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreEgal));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreDifferent));

					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreEgal));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreDifferent));
				}
				else
				{
					// Fallback branch, which covers text and any type not listed above: the eight
					// comparisons plus endWith, startWith and doesNotStartWith, which
					// buttonOK_Click keeps as raw strings instead of converting.
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreEgal));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreDifferent));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreSuperieur));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreSuperieurOuEgal));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreInferieur));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreInferieurOuEgal));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.entreValeurs));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.entreChampDeType));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.endWith));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.startWith));
					comboBox_FilterType1.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.doesNotStartWith));

					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreEgal));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreDifferent));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreSuperieur));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreSuperieurOuEgal));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreInferieur));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.nombreInferieurOuEgal));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.entreValeurs));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.entreChampDeType));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.endWith));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.startWith));
					comboBox_FilterType2.Items.Add(new AutoFilter.FilterType(mFile, AutoFilter.FilterType.FilterTypesEnum.doesNotStartWith));
				}

				// Captions come from the file's language table by key; the designer texts in
				// InitializeComponent are only defaults.
				labelShowRows.Text	= mFile.Lang.ValueForKey("kFRMCustomAutoFilter_ShowRowsLabel");
				// This reads the Column field, not the mColumn parameter, which is why the
				// constructor assigns Column before calling this method.
				if(Column.ClassType==ClassType.Task)
				{
					// The group box is titled with the column's custom name, falling back to its
					// built-in name when the custom name is empty.
					groupFilters.Text = mFile.ColumnsTask[Column.FieldType].CustomName;
					if(groupFilters.Text=="")
						groupFilters.Text = mFile.ColumnsTask[Column.FieldType].Name;
				}
				else
				{
					groupFilters.Text = mFile.ColumnsResource[Column.FieldType].CustomName;
					if(groupFilters.Text=="")
						groupFilters.Text = mFile.ColumnsResource[Column.FieldType].Name;
				}
				radioButton_And.Text= mFile.Lang.ValueForKey("kFRMCustomAutoFilter_And");
				radioButton_Or.Text	= mFile.Lang.ValueForKey("kFRMCustomAutoFilter_Or");
				buttonOK.Text		= mFile.Lang.ValueForKey("kFRMCustomAutoFilter_Ok");
				buttonCancel.Text	= mFile.Lang.ValueForKey("kFRMCustomAutoFilter_Cancel");
				this.Text			= mFile.Lang.ValueForKey("kFRMCustomAutoFilter_Title");
			}
		}

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="mAutoFilter"></param>
		/// <param name="mColumn"></param>
		public CustomAutoFilter(AutoFilter mAutoFilter, ColumnAutoFilter mColumn)
		{
			// Controls must exist before SetLanguage fills them, and mFile and Column must be set
			// before it reads them.
			InitializeComponent();
			mFile			= Global.app.mFile;
			Column			= mColumn;
			SetLanguage(mColumn, true);

			ArrayList	Array=null;
			// Picks the rows that are visible in the upper view for the column's class; any other
			// ClassType leaves Array null.
			switch(mColumn.ClassType)
			{
				case ClassType.Task:
					Array=Global.app.upperView.View.AllFiltredTasks;
					break;
				case ClassType.Resource:
					Array=Global.app.upperView.View.AllFiltredResource;
					break;
			}

			// Both value combos share the same AutoFilterItemValue objects: first the distinct
			// values found in the visible rows, in sorted order, then one entry per relation-list
			// value.
			foreach(AutoFilterItemValue mAutoFilterItemValue in mAutoFilter.GetList(Array, mColumn.FieldType).SortedList)
			{
				comboBox_FilterValue1.Items.Add(mAutoFilterItemValue);
				comboBox_FilterValue2.Items.Add(mAutoFilterItemValue);
			}
			foreach(Object mObject in mColumn.RelationList.Values)
			{
				// Relation-list entries are wrapped with the same field type and class as the
				// column, so buttonOK_Click can store them like any other picked item.
				AutoFilterItemValue	mAutoFilterItemValue	= new AutoFilterItemValue(null, mObject, mColumn.FieldType, mColumn.ClassType);
				comboBox_FilterValue1.Items.Add(mAutoFilterItemValue);
				comboBox_FilterValue2.Items.Add(mAutoFilterItemValue);
			}


			// Shows the operator of the saved first condition as text; a saved none shows the none
			// entry's text.
			comboBox_FilterType1.Text=new AutoFilter.FilterType(mFile, mColumn.SelectedItem.Value1.FilterType).ToString();

			// Nothing is restored when the saved condition has no first value.
			if(mColumn.SelectedItem.Value1.First!=null)
			{
				switch(mColumn.SelectedItem.Value1.ValueType)
				{
					case AutoFilterValue.ValueEnum.Normal:
					case AutoFilterValue.ValueEnum.ConstraintsConstants:
						// A two-value condition is shown as "a,b", the same form that
						// buttonOK_Click splits on commas; for example a range saved as 10 and 20
						// appears as "10,20".
						if(mColumn.SelectedItem.Value1.Second==null)
							comboBox_FilterValue1.Text=mColumn.SelectedItem.Value1.Values[0].ToString();
						else
							comboBox_FilterValue1.Text=mColumn.SelectedItem.Value1.Values[0].ToString()+","+mColumn.SelectedItem.Value1.Values[1].ToString();
						break;
					// For a comparison, First holds a column index into the title table, and the
					// title is wrapped in brackets, which is the form buttonOK_Click detects when
					// the item is chosen again.
					case AutoFilterValue.ValueEnum.Comparison:
						if(mColumn.ClassType==ClassType.Task)
							comboBox_FilterValue1.Text		="["+mFile.Column_Titles.TASK_COLUMNS[(int) mColumn.SelectedItem.Value1.First]+"]";
						else
							comboBox_FilterValue1.Text		="["+mFile.Column_Titles.RESOURCE_COLUMNS[(int) mColumn.SelectedItem.Value1.First]+"]";
						break;
				};
			};


			// A saved none is shown as And, so a new filter defaults to And.
			radioButton_And.Checked=(mColumn.SelectedItem.AndOr==AutoFilter.AndOrEnum.And)||(mColumn.SelectedItem.AndOr==AutoFilter.AndOrEnum.none);
			radioButton_Or.Checked=(mColumn.SelectedItem.AndOr==AutoFilter.AndOrEnum.Or);

			// The second condition is restored exactly like the first, with its own combos.
			comboBox_FilterType2.Text=new AutoFilter.FilterType(mFile, mColumn.SelectedItem.Value2.FilterType).ToString();

			if(mColumn.SelectedItem.Value2.First!=null)
			{
				switch(mColumn.SelectedItem.Value2.ValueType)
				{
					case AutoFilterValue.ValueEnum.Normal:
					case AutoFilterValue.ValueEnum.ConstraintsConstants:
						if(mColumn.SelectedItem.Value2.Second==null)
							comboBox_FilterValue2.Text=mColumn.SelectedItem.Value2.Values[0].ToString();
						else
							comboBox_FilterValue2.Text=mColumn.SelectedItem.Value2.Values[0].ToString()+","+mColumn.SelectedItem.Value2.Values[1].ToString();
						break;
					case AutoFilterValue.ValueEnum.Comparison:
						if(mColumn.ClassType==ClassType.Task)
							comboBox_FilterValue2.Text=		"["+mFile.Column_Titles.TASK_COLUMNS[(int) mColumn.SelectedItem.Value2.First]+"]";
						else
							comboBox_FilterValue2.Text=		"["+mFile.Column_Titles.RESOURCE_COLUMNS[(int) mColumn.SelectedItem.Value2.First]+"]";
						break;
				};
			};
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard form disposal: designer components are released only on an explicit
			// Dispose, then the base form cleans up its controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. The OK button has no DialogResult of its own (only Cancel does), so the
		/// dialog closes on OK only when buttonOK_Click sets DialogResult; AcceptButton makes Enter
		/// run that handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelShowRows = new System.Windows.Forms.Label();
			this.groupFilters = new System.Windows.Forms.GroupBox();
			this.radioButton_And = new System.Windows.Forms.RadioButton();
			this.comboBox_FilterValue2 = new System.Windows.Forms.ComboBox();
			this.comboBox_FilterType2 = new System.Windows.Forms.ComboBox();
			this.comboBox_FilterValue1 = new System.Windows.Forms.ComboBox();
			this.comboBox_FilterType1 = new System.Windows.Forms.ComboBox();
			this.radioButton_Or = new System.Windows.Forms.RadioButton();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupFilters.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelShowRows
			// 
			this.labelShowRows.Location = new System.Drawing.Point(12, 9);
			this.labelShowRows.Name = "labelShowRows";
			this.labelShowRows.Size = new System.Drawing.Size(274, 23);
			this.labelShowRows.TabIndex = 7;
			this.labelShowRows.Text = "Show rows where:";
			this.labelShowRows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupFilters
			// 
			this.groupFilters.Controls.Add(this.radioButton_And);
			this.groupFilters.Controls.Add(this.comboBox_FilterValue2);
			this.groupFilters.Controls.Add(this.comboBox_FilterType2);
			this.groupFilters.Controls.Add(this.comboBox_FilterValue1);
			this.groupFilters.Controls.Add(this.comboBox_FilterType1);
			this.groupFilters.Controls.Add(this.radioButton_Or);
			this.groupFilters.Location = new System.Drawing.Point(15, 35);
			this.groupFilters.Name = "groupFilters";
			this.groupFilters.Size = new System.Drawing.Size(357, 104);
			this.groupFilters.TabIndex = 8;
			this.groupFilters.TabStop = false;
			this.groupFilters.Text = "Name";
			// 
			// radioButton_And
			// 
			this.radioButton_And.Checked = true;
			this.radioButton_And.Location = new System.Drawing.Point(6, 43);
			this.radioButton_And.Name = "radioButton_And";
			this.radioButton_And.Size = new System.Drawing.Size(59, 27);
			this.radioButton_And.TabIndex = 2;
			this.radioButton_And.TabStop = true;
			this.radioButton_And.Text = "&And";
			// 
			// comboBox_FilterValue2
			// 
			this.comboBox_FilterValue2.Location = new System.Drawing.Point(179, 73);
			this.comboBox_FilterValue2.Name = "comboBox_FilterValue2";
			this.comboBox_FilterValue2.Size = new System.Drawing.Size(167, 21);
			this.comboBox_FilterValue2.TabIndex = 5;
			// 
			// comboBox_FilterType2
			// 
			this.comboBox_FilterType2.Location = new System.Drawing.Point(6, 73);
			this.comboBox_FilterType2.Name = "comboBox_FilterType2";
			this.comboBox_FilterType2.Size = new System.Drawing.Size(167, 21);
			this.comboBox_FilterType2.Sorted = true;
			this.comboBox_FilterType2.TabIndex = 4;
			// 
			// comboBox_FilterValue1
			// 
			this.comboBox_FilterValue1.Location = new System.Drawing.Point(179, 19);
			this.comboBox_FilterValue1.Name = "comboBox_FilterValue1";
			this.comboBox_FilterValue1.Size = new System.Drawing.Size(167, 21);
			this.comboBox_FilterValue1.TabIndex = 1;
			// 
			// comboBox_FilterType1
			// 
			this.comboBox_FilterType1.Location = new System.Drawing.Point(6, 19);
			this.comboBox_FilterType1.Name = "comboBox_FilterType1";
			this.comboBox_FilterType1.Size = new System.Drawing.Size(167, 21);
			this.comboBox_FilterType1.Sorted = true;
			this.comboBox_FilterType1.TabIndex = 0;
			// 
			// radioButton_Or
			// 
			this.radioButton_Or.Location = new System.Drawing.Point(71, 43);
			this.radioButton_Or.Name = "radioButton_Or";
			this.radioButton_Or.Size = new System.Drawing.Size(59, 27);
			this.radioButton_Or.TabIndex = 3;
			this.radioButton_Or.TabStop = true;
			this.radioButton_Or.Text = "&Or";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(292, 149);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 23);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(206, 149);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 23);
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// CustomAutoFilter
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(384, 184);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupFilters);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.labelShowRows);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomAutoFilter";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Custom AutoFilter";
			this.groupFilters.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Builds a fresh item instead of editing Column.SelectedItem in place, so a rejected input
		/// leaves the column's existing filter untouched.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				AutoFilterListItemValueTag	mAutoFilterListItem	= new AutoFilterListItemValueTag();
				// The filter name is the localized generic text for a custom auto filter, not
				// anything the user typed.
				mAutoFilterListItem.FilterName					= new AutoFilterListItemGenericTag(mFile, AutoFilterListItemGenericTag.GenericInformationTypes.CustomAutoFilter).ToString();

				// With no operator picked, the first condition gets none; the FilterType's own
				// GetType returns its enum value, not a System.Type.
				if(comboBox_FilterType1.SelectedItem==null)
					mAutoFilterListItem.Value1.FilterType		= AutoFilter.FilterType.FilterTypesEnum.none;
				else
					mAutoFilterListItem.Value1.FilterType		= (comboBox_FilterType1.SelectedItem as AutoFilter.FilterType).GetType();

				// A picked item takes precedence over typed text, and a picked item is stored
				// as-is without conversion.
				if(comboBox_FilterValue1.SelectedItem!=null)
				{
					// A bracketed item is a column reference: "[Cost]" has length 6, so
					// Substring(1, 4) gives "Cost", which is turned back into a field ID for the
					// comparison.
					if(comboBox_FilterValue1.SelectedItem.ToString().StartsWith("[") && comboBox_FilterValue1.SelectedItem.ToString().EndsWith("]"))
					{
						ColumnTitles		mColumnTitles				= mFile.Column_Titles;
						String				mRealColumn					= comboBox_FilterValue1.SelectedItem.ToString().Substring(1, comboBox_FilterValue1.SelectedItem.ToString().Length-2);
						AutoFilterValue	mAutoFilterValue1			= new AutoFilterValue();
						mAutoFilterValue1.FilterType				= mAutoFilterListItem.Value1.FilterType;
						mAutoFilterValue1.Add(new AutoFilterItemValue(null, mColumnTitles.GetFieldIDByTitle(Column.ClassType, mRealColumn), Column.FieldType, Column.ClassType));
						mAutoFilterValue1.ValueType					= AutoFilterValue.ValueEnum.Comparison;

						mAutoFilterListItem.Add(mAutoFilterValue1);
					}
					else
					{
						// Any other picked item, such as a row value or a relation-list entry, is
						// stored as the value itself, tagged ConstraintsConstants.
						AutoFilterValue	mAutoFilterValue1			= new AutoFilterValue();
						mAutoFilterValue1.FilterType				= mAutoFilterListItem.Value1.FilterType;
						mAutoFilterValue1.Add(comboBox_FilterValue1.SelectedItem);
						mAutoFilterValue1.ValueType					= AutoFilterValue.ValueEnum.ConstraintsConstants;
						mAutoFilterListItem.Add(mAutoFilterValue1);
					}
				}
				else
				{
					try
					{
						// Typed text allows one value or two separated by a comma: "5" gives one
						// part, "5,9" gives two, and "1,2,3" is rejected. Split always returns at
						// least one element, so empty text yields one empty part.
						ArrayList	Array		= new ArrayList(comboBox_FilterValue1.Text.Split(','));
						Object	First			= null;
						Object	Second		= null;
						if(Array.Count>2)
							throw new InvalidCustomAutoFilterValueException();
						if(Array.Count>=1)
						{
							// Text operators keep the raw substring; every other operator converts
							// it through CreateField using the column's field type.
							if(
								mAutoFilterListItem.Value1.FilterType==AutoFilter.FilterType.FilterTypesEnum.startWith ||
								mAutoFilterListItem.Value1.FilterType==AutoFilter.FilterType.FilterTypesEnum.endWith ||
								mAutoFilterListItem.Value1.FilterType==AutoFilter.FilterType.FilterTypesEnum.doesNotStartWith)	
							{
								First		= Array[0];
							}
							else
							{
								// Duration columns reject typed input for non-text operators.
								if(MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPDuration))
									throw new InvalidCustomAutoFilterTypeException();
								First		= MPPCreateField.CreateField(mFile, Column.ClassType, Column.FieldType, Array[0].ToString());
							}
						}
						// The second part becomes the upper bound, for example for a
						// between-values operator; with one part Second stays null.
						if(Array.Count==2)
						{
							if(
								mAutoFilterListItem.Value1.FilterType==AutoFilter.FilterType.FilterTypesEnum.startWith ||
								mAutoFilterListItem.Value1.FilterType==AutoFilter.FilterType.FilterTypesEnum.endWith ||
								mAutoFilterListItem.Value1.FilterType==AutoFilter.FilterType.FilterTypesEnum.doesNotStartWith)	
							{
								Second		= Array[1];
							}
							else
							{
								if(MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPDuration))
									throw new InvalidCustomAutoFilterTypeException();
								Second		= MPPCreateField.CreateField(mFile, Column.ClassType, Column.FieldType, Array[1].ToString());
							}
						}

						// Both slots are added even when Second is null; First and Second are also
						// set directly, and the constructor checks them when the dialog is
						// reopened.
						AutoFilterValue	mAutoFilterValue1	= new AutoFilterValue();
						mAutoFilterValue1.FilterType		= mAutoFilterListItem.Value1.FilterType;
						mAutoFilterValue1.Add(new AutoFilterItemValue(null, First, Column.FieldType, Column.ClassType));
						mAutoFilterValue1.Add(new AutoFilterItemValue(null, Second, Column.FieldType, Column.ClassType));
						mAutoFilterValue1.First				= First;
						mAutoFilterValue1.Second			= Second;
						mAutoFilterListItem.Add(mAutoFilterValue1);
					}
					catch
					{
						throw new InvalidCustomAutoFilterValueException();
					}
					// Typed values are marked Normal, the kind the constructor restores as "a" or
					// "a,b".
					mAutoFilterListItem.Value1.ValueType	= AutoFilterValue.ValueEnum.Normal;
				}

				// For dates, durations, lists, calendars, cost rate tables and plain strings, an
				// empty first value is accepted only when an item is selected; for other types an
				// empty value goes on to IsValid.
				if(comboBox_FilterValue1.Text=="")
				{
					if(
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPDate) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPDuration) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPDurationVariance) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPRelationList) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPTextList) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPXCalendar) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(string) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPCostRateTable))
					{
						if(comboBox_FilterValue1.SelectedItem==null)
						{
							throw new InvalidCustomAutoFilterValueException();
						}
					}
				}

				
				// Only the two radio buttons decide the combination; none is never stored from
				// here.
				if(radioButton_And.Checked)
				{
					mAutoFilterListItem.AndOr					= AutoFilter.AndOrEnum.And;
				}
				else
				{
					mAutoFilterListItem.AndOr					= AutoFilter.AndOrEnum.Or;
				}



				// The second condition repeats the first-condition logic, with one difference: it
				// may be left as none.
				if(comboBox_FilterType2.SelectedItem==null)
					mAutoFilterListItem.Value2.FilterType		= AutoFilter.FilterType.FilterTypesEnum.none;
				else
					mAutoFilterListItem.Value2.FilterType		= (comboBox_FilterType2.SelectedItem as AutoFilter.FilterType).GetType();

				if(comboBox_FilterValue2.SelectedItem!=null)
				{
					if(comboBox_FilterValue2.SelectedItem.ToString().StartsWith("[") && comboBox_FilterValue2.SelectedItem.ToString().EndsWith("]"))
					{
						ColumnTitles		mColumnTitles				= mFile.Column_Titles;
						String				mRealColumn					= comboBox_FilterValue2.SelectedItem.ToString().Substring(1, comboBox_FilterValue2.SelectedItem.ToString().Length-2);
						AutoFilterValue	mAutoFilterValue2			= new AutoFilterValue();
						mAutoFilterValue2.FilterType				= mAutoFilterListItem.Value2.FilterType;
						mAutoFilterValue2.Add(new AutoFilterItemValue(null, mColumnTitles.GetFieldIDByTitle(Column.ClassType, mRealColumn), Column.FieldType, Column.ClassType));
						mAutoFilterValue2.ValueType					= AutoFilterValue.ValueEnum.Comparison;

						mAutoFilterListItem.Add(mAutoFilterValue2);
					}
					else
					{
						AutoFilterValue	mAutoFilterValue2			= new AutoFilterValue();
						mAutoFilterValue2.FilterType				= mAutoFilterListItem.Value2.FilterType;
						mAutoFilterValue2.Add(comboBox_FilterValue2.SelectedItem);
						mAutoFilterValue2.ValueType					= AutoFilterValue.ValueEnum.ConstraintsConstants;
						mAutoFilterListItem.Add(mAutoFilterValue2);
					}
				}
				else
				{
					try
					{
						ArrayList	Array		= new ArrayList(comboBox_FilterValue2.Text.Split(','));
						Object	First			= null;
						Object	Second		= null;
						if(Array.Count>2)
							throw new InvalidCustomAutoFilterValueException();
						if(Array.Count>=1)
						{
							if(
								mAutoFilterListItem.Value2.FilterType==AutoFilter.FilterType.FilterTypesEnum.startWith ||
								mAutoFilterListItem.Value2.FilterType==AutoFilter.FilterType.FilterTypesEnum.endWith ||
								mAutoFilterListItem.Value2.FilterType==AutoFilter.FilterType.FilterTypesEnum.doesNotStartWith)	
							{
								First		= Array[0];
							}
							else
							{
								// Unlike the first condition, the duration check here is skipped
								// when the second operator is none, so an unused second row on a
								// duration column does not raise an error.
								if(MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPDuration) && mAutoFilterListItem.Value2.FilterType!=AutoFilter.FilterType.FilterTypesEnum.none)
									throw new InvalidCustomAutoFilterTypeException();
								First		= MPPCreateField.CreateField(mFile, Column.ClassType, Column.FieldType, Array[0].ToString());
							}
						}
						if(Array.Count==2)
						{
							if(
								mAutoFilterListItem.Value2.FilterType==AutoFilter.FilterType.FilterTypesEnum.startWith ||
								mAutoFilterListItem.Value2.FilterType==AutoFilter.FilterType.FilterTypesEnum.endWith ||
								mAutoFilterListItem.Value2.FilterType==AutoFilter.FilterType.FilterTypesEnum.doesNotStartWith)	
							{
								Second		= Array[1];
							}
							else
							{
								if(MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPDuration))
									throw new InvalidCustomAutoFilterTypeException();
								Second		= MPPCreateField.CreateField(mFile, Column.ClassType, Column.FieldType, Array[1].ToString());
							}
						}

						AutoFilterValue	mAutoFilterValue2	= new AutoFilterValue();
						mAutoFilterValue2.FilterType		= mAutoFilterListItem.Value2.FilterType;
						mAutoFilterValue2.Add(new AutoFilterItemValue(null, First, Column.FieldType, Column.ClassType));
						mAutoFilterValue2.Add(new AutoFilterItemValue(null, Second, Column.FieldType, Column.ClassType));
						mAutoFilterValue2.First				= First;
						mAutoFilterValue2.Second			= Second;
						mAutoFilterListItem.Add(mAutoFilterValue2);
					}
					catch
					{
						throw new InvalidCustomAutoFilterValueException();
					}
					mAutoFilterListItem.Value2.ValueType	= AutoFilterValue.ValueEnum.Normal;
				}

				// The empty-value check is skipped when the second operator is none, so leaving
				// the second row blank is allowed.
				if(comboBox_FilterValue2.Text=="" && mAutoFilterListItem.Value2.FilterType!=AutoFilter.FilterType.FilterTypesEnum.none)
				{
					if(
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPDate) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPDuration) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPDurationVariance) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPRelationList) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPTextList) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPXCalendar) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(string) ||
						MPPFields.GetType(Column.FieldType, Column.ClassType)==typeof(MPPCostRateTable))
					{
						if(comboBox_FilterValue2.SelectedItem==null)
						{
							throw new InvalidCustomAutoFilterValueException();
						}
					}
				}

				// IsValid is the final gate; only a valid item replaces the column's filter, and
				// only then does DialogResult become OK, which closes the modal dialog.
				if(mAutoFilterListItem.IsValid())
					Column.SelectedItem=mAutoFilterListItem;
				else
					throw new InvalidCustomAutoFilterValueException();
				DialogResult	=DialogResult.OK;
			}
			catch(InvalidCustomAutoFilterValueException)
			{
				// The warning text is localized, while the caption is the fixed application title.
				string Msg	= mFile.Lang.ValueForKey("kFRMCustomAutoFilter_MsgError");
				string Title	= "Velvario Project Viewer";
				MessageBox.Show(this, Msg, Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// The dialog result is OK only once the item is valid (Mono closes a form on its
				// button's DialogResult before Click runs), so the dialog stays open after the
				// warning and lets the user correct the input.
				DialogResult	=DialogResult.None;
			}
			catch(InvalidCustomAutoFilterTypeException)
			{
				// Type errors get their own localized message but the same recovery: the dialog
				// stays open for correction.
				string Msg	= mFile.Lang.ValueForKey("kFRMCustomAutoFilter_TypeMsgError");
				string Title	= "Velvario Project Viewer";
				MessageBox.Show(this, Msg, Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				DialogResult	=DialogResult.None;
			}
			return;
		}
	}
}
