/*
 * Modal dialog that edits one column of a project table, or builds a new column to insert. The
 * constructor copies the column's field, title, alignments, width and wrapping flag into the
 * controls. The OK handler writes them back to the same column object and, in insert mode, inserts
 * it into the table. The field list comes from the application's open file: task or resource
 * entries, chosen by the table's ResourceFlag. Labels are replaced from the language dictionary
 * unless the language is English.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Screens.Common
{
	public class ColumnDefinition : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelFieldName;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelAlignTitle;
		private System.Windows.Forms.Label labelAlignData;
		private System.Windows.Forms.Label labelWidth;
		private System.Windows.Forms.CheckBox checkBoxWrapping;
		private System.Windows.Forms.Button buttonFit;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ComboBox comboBoxFieldName;
		private System.Windows.Forms.ComboBox comboBoxAlignTitle;
		private System.Windows.Forms.ComboBox comboBoxAlignData;
		private System.Windows.Forms.TextBox textBoxTitle;
		private System.Windows.Forms.NumericUpDown numericUpDownWidth;

		private System.ComponentModel.Container components = null;

		private Velvario.HPV7.Mpp.Table mTable			 = null;
		private Velvario.HPV7.Mpp.Column mColumn			 = null;
		private Velvario.HPV7.Mpp.ClassType mColumnType;
		private bool  mInsert									 = false;	
		/// <summary>
		/// Insert position in mTable.Columns, taken as the index of the passed column, so the new
		/// column lands in front of it.
		/// </summary>
		private int	  mIndex								 = 0;

		public ColumnDefinition(Velvario.HPV7.Mpp.Table _Table, Velvario.HPV7.Mpp.Column _Column, bool _Insert)
		{
			InitializeComponent();

			mTable = _Table;
			mInsert = _Insert;

			// In edit mode the passed column is changed in place; in insert mode mColumn stays
			// null here, so a fresh column is created below.
			if(mInsert == false)
			{
				mColumn = _Column;
			}
			else
			{
				mIndex = mTable.Columns.IndexOf(_Column);
			}

			mColumnType = mTable.ResourceFlag ? Velvario.HPV7.Mpp.ClassType.Resource : Velvario.HPV7.Mpp.ClassType.Task;

			// Create a default column
			if(mColumn == null)
			{
				// The new column's field code is fixed per table type; the other constructor
				// arguments are the same for both.
				if(mColumnType == Velvario.HPV7.Mpp.ClassType.Task)
				{
					mColumn = new Velvario.HPV7.Mpp.Column(mTable, 23, 10, 1, 1, "", true);
				}
				else
				{
					mColumn = new Velvario.HPV7.Mpp.Column(mTable, 0, 10, 1, 1, "", true);
				}
			}

			if(mColumnType == Velvario.HPV7.Mpp.ClassType.Task)
			{
				comboBoxFieldName.Items.Clear();
				comboBoxFieldName.Items.AddRange(Velvario.HPV_Solo.Global.app.mFile.ColumnsTaskTitle);

				// When the column has a custom title, the entry shown is stored under the field
				// code plus 4096, so field 23 is looked up at 4119; a code missing from the table
				// leaves no item selected.
				if(Velvario.HPV_Solo.Global.app.mFile.ColumnsTask.ContainsKey((Int32) mColumn.FieldType))
				{
					Velvario.HPV7.Mpp.ColumnTitle tmpcolumn = (Velvario.HPV7.Mpp.ColumnTitle) Velvario.HPV_Solo.Global.app.mFile.ColumnsTask[mColumn.FieldType];

					if(tmpcolumn.HasCustom)
					{
						tmpcolumn = (Velvario.HPV7.Mpp.ColumnTitle) Velvario.HPV_Solo.Global.app.mFile.ColumnsTask[mColumn.FieldType + 4096];
					}

					comboBoxFieldName.SelectedItem = tmpcolumn;
				}
			}
			else
			{
				comboBoxFieldName.Items.Clear();
				comboBoxFieldName.Items.AddRange(Velvario.HPV_Solo.Global.app.mFile.ColumnsResourceTitle);

				if(Velvario.HPV_Solo.Global.app.mFile.ColumnsResource.ContainsKey((Int32) mColumn.FieldType))
				{
					Velvario.HPV7.Mpp.ColumnTitle tmpcolumn = (Velvario.HPV7.Mpp.ColumnTitle) Velvario.HPV_Solo.Global.app.mFile.ColumnsResource[mColumn.FieldType];
					
					if(tmpcolumn.HasCustom)
					{
						tmpcolumn = (Velvario.HPV7.Mpp.ColumnTitle) Velvario.HPV_Solo.Global.app.mFile.ColumnsResource[mColumn.FieldType + 4096];
					}

					comboBoxFieldName.SelectedItem = tmpcolumn;
				}					
			}

			// The title is set after the field selection because selecting a field raises
			// SelectedIndexChanged, which empties the title box.
			textBoxTitle.Text				= mColumn.Title;
			// Stored alignments are 1-based and combo indexes 0-based: AlignTitle 1 shows item 0,
			// Left, and 3 shows Right.
			comboBoxAlignTitle.SelectedIndex = mColumn.AlignTitle - 1;
			comboBoxAlignData.SelectedIndex = mColumn.AlignData - 1;
			// The designer limits the spinner to 0..128, so a larger column width raises
			// ArgumentOutOfRangeException here.
			numericUpDownWidth.Value		= mColumn.Width;
			checkBoxWrapping.Checked		= mColumn.TextWrapping;

			SetLanguage(false);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.labelFieldName = new System.Windows.Forms.Label();
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelAlignTitle = new System.Windows.Forms.Label();
			this.labelAlignData = new System.Windows.Forms.Label();
			this.labelWidth = new System.Windows.Forms.Label();
			this.checkBoxWrapping = new System.Windows.Forms.CheckBox();
			this.buttonFit = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.comboBoxFieldName = new System.Windows.Forms.ComboBox();
			this.comboBoxAlignTitle = new System.Windows.Forms.ComboBox();
			this.comboBoxAlignData = new System.Windows.Forms.ComboBox();
			this.textBoxTitle = new System.Windows.Forms.TextBox();
			this.numericUpDownWidth = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).BeginInit();
			this.SuspendLayout();
			// 
			// labelFieldName
			// 
			this.labelFieldName.Location = new System.Drawing.Point(8, 14);
			this.labelFieldName.Name = "labelFieldName";
			this.labelFieldName.Size = new System.Drawing.Size(112, 24);
			this.labelFieldName.TabIndex = 0;
			this.labelFieldName.Text = "Field name:";
			this.labelFieldName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(8, 42);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(112, 26);
			this.labelTitle.TabIndex = 1;
			this.labelTitle.Text = "Title:";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelAlignTitle
			// 
			this.labelAlignTitle.Location = new System.Drawing.Point(8, 69);
			this.labelAlignTitle.Name = "labelAlignTitle";
			this.labelAlignTitle.Size = new System.Drawing.Size(112, 28);
			this.labelAlignTitle.TabIndex = 2;
			this.labelAlignTitle.Text = "Align title:";
			this.labelAlignTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelAlignData
			// 
			this.labelAlignData.Location = new System.Drawing.Point(8, 97);
			this.labelAlignData.Name = "labelAlignData";
			this.labelAlignData.Size = new System.Drawing.Size(112, 30);
			this.labelAlignData.TabIndex = 3;
			this.labelAlignData.Text = "Align data:";
			this.labelAlignData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelWidth
			// 
			this.labelWidth.Location = new System.Drawing.Point(8, 134);
			this.labelWidth.Name = "labelWidth";
			this.labelWidth.Size = new System.Drawing.Size(112, 24);
			this.labelWidth.TabIndex = 4;
			this.labelWidth.Text = "Width:";
			this.labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// checkBoxWrapping
			// 
			this.checkBoxWrapping.Location = new System.Drawing.Point(176, 130);
			this.checkBoxWrapping.Name = "checkBoxWrapping";
			this.checkBoxWrapping.Size = new System.Drawing.Size(192, 32);
			this.checkBoxWrapping.TabIndex = 5;
			this.checkBoxWrapping.Text = "Header Text Wrapping";
			// 
			// buttonFit
			// 
			this.buttonFit.Location = new System.Drawing.Point(104, 172);
			this.buttonFit.Name = "buttonFit";
			this.buttonFit.Size = new System.Drawing.Size(80, 20);
			this.buttonFit.TabIndex = 6;
			this.buttonFit.Text = "Best Fit";
			this.buttonFit.Visible = false;
			this.buttonFit.Click += new System.EventHandler(this.buttonFit_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(192, 172);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 20);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(280, 172);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 20);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Cancel";
			// 
			// comboBoxFieldName
			// 
			this.comboBoxFieldName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxFieldName.Location = new System.Drawing.Point(120, 16);
			this.comboBoxFieldName.Name = "comboBoxFieldName";
			this.comboBoxFieldName.Size = new System.Drawing.Size(240, 21);
			this.comboBoxFieldName.TabIndex = 0;
			this.comboBoxFieldName.SelectedIndexChanged += new System.EventHandler(this.comboBoxFieldName_SelectedIndexChanged);
			// 
			// comboBoxAlignTitle
			// 
			this.comboBoxAlignTitle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAlignTitle.Items.AddRange(new object[] {
																"Left",
																"Center",
																"Right"});
			this.comboBoxAlignTitle.Location = new System.Drawing.Point(120, 73);
			this.comboBoxAlignTitle.Name = "comboBoxAlignTitle";
			this.comboBoxAlignTitle.Size = new System.Drawing.Size(240, 21);
			this.comboBoxAlignTitle.TabIndex = 2;
			// 
			// comboBoxAlignData
			// 
			this.comboBoxAlignData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAlignData.Items.AddRange(new object[] {
																   "Left",
																   "Center",
																   "Right"});
			this.comboBoxAlignData.Location = new System.Drawing.Point(120, 102);
			this.comboBoxAlignData.Name = "comboBoxAlignData";
			this.comboBoxAlignData.Size = new System.Drawing.Size(240, 21);
			this.comboBoxAlignData.TabIndex = 3;
			// 
			// textBoxTitle
			// 
			this.textBoxTitle.Location = new System.Drawing.Point(120, 45);
			this.textBoxTitle.Name = "textBoxTitle";
			this.textBoxTitle.Size = new System.Drawing.Size(240, 20);
			this.textBoxTitle.TabIndex = 1;
			this.textBoxTitle.Text = "";
			// 
			// numericUpDownWidth
			// 
			this.numericUpDownWidth.Location = new System.Drawing.Point(120, 136);
			this.numericUpDownWidth.Maximum = new System.Decimal(new int[] {
																			   128,
																			   0,
																			   0,
																			   0});
			this.numericUpDownWidth.Name = "numericUpDownWidth";
			this.numericUpDownWidth.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownWidth.TabIndex = 4;
			// 
			// ColumnDefinition
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(370, 199);
			this.Controls.Add(this.numericUpDownWidth);
			this.Controls.Add(this.textBoxTitle);
			this.Controls.Add(this.comboBoxAlignData);
			this.Controls.Add(this.comboBoxAlignTitle);
			this.Controls.Add(this.comboBoxFieldName);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonFit);
			this.Controls.Add(this.checkBoxWrapping);
			this.Controls.Add(this.labelWidth);
			this.Controls.Add(this.labelAlignData);
			this.Controls.Add(this.labelAlignTitle);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.labelFieldName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ColumnDefinition";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Column Definition";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).EndInit();
			this.ResumeLayout(false);

		}

        /// <summary>
        /// Reverses the constructor's mapping, including the 1-based alignment shift; the field
        /// code is left unchanged when no field is selected. The button's DialogResult is OK, so a
        /// ShowDialog caller gets OK.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
		{
			mColumn.AlignTitle	= comboBoxAlignTitle.SelectedIndex + 1;
			mColumn.AlignData	= comboBoxAlignData.SelectedIndex + 1;
			mColumn.Title		= textBoxTitle.Text;
			mColumn.Width		= (int)numericUpDownWidth.Value;
			mColumn.TextWrapping= checkBoxWrapping.Checked;

            if (comboBoxFieldName.SelectedItem != null) mColumn.FieldType = (comboBoxFieldName.SelectedItem as Velvario.HPV7.Mpp.ColumnTitle).ID;

			if(mInsert == true)
			{
				// The table changes only here, so Cancel leaves an insert without effect.
				mTable.Columns.Insert(mIndex, mColumn);
			}

			this.Close();
		}

		private void comboBoxFieldName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			textBoxTitle.Text = "";
		}

		/// <summary>
		/// Does the same write-back, insertion and close as buttonOK_Click; the designer makes this
		/// button invisible.
		/// </summary>
		private void buttonFit_Click(object sender, System.EventArgs e)
		{
			mColumn.AlignTitle	= comboBoxAlignTitle.SelectedIndex + 1;
			mColumn.AlignData	= comboBoxAlignData.SelectedIndex + 1;
			mColumn.Title		= textBoxTitle.Text;
			mColumn.Width		= (int)numericUpDownWidth.Value;
			mColumn.TextWrapping= checkBoxWrapping.Checked;

            if(comboBoxFieldName.SelectedItem != null) mColumn.FieldType	= (comboBoxFieldName.SelectedItem as Velvario.HPV7.Mpp.ColumnTitle).ID;

			if(mInsert == true)
			{
				mTable.Columns.Insert(mIndex, mColumn);
			}

			this.Close();
		}

		/// <summary>
		/// ByPass forces the dictionary texts even for English. Alignment items are replaced by
		/// position, so they must stay in Left, Center, Right order to match the stored 1-based
		/// values.
		/// </summary>
		public void SetLanguage(bool ByPass)
		{		
			if(ByPass || (!ByPass && Velvario.HPV_Solo.Global.Language != "En"))
			{
				this.Text							= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn"].ToString();
				labelFieldName.Text				= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_FieldName"].ToString();
				labelTitle.Text					= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_Title"].ToString();
				labelAlignTitle.Text			= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_AlignTitle"].ToString();
				labelAlignData.Text				= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_AlignData"].ToString();
				labelWidth.Text					= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_Width"].ToString();
				checkBoxWrapping.Text				= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_Wrapping"].ToString();
				buttonFit.Text					= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_BestFit"].ToString();
				buttonOK.Text					= Velvario.HPV_Solo.Global.lang.HPVDictionary["kOK"].ToString();
				buttonCancel.Text				= Velvario.HPV_Solo.Global.lang.HPVDictionary["kCancel"].ToString();
				comboBoxAlignData.Items[0]		= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_Align_Left"].ToString();
				comboBoxAlignData.Items[1]		= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_Align_Center"].ToString();
				comboBoxAlignData.Items[2]		= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_Align_Right"].ToString();
				comboBoxAlignTitle.Items[0]		= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_Align_Left"].ToString();
				comboBoxAlignTitle.Items[1]		= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_Align_Center"].ToString();
				comboBoxAlignTitle.Items[2]		= Velvario.HPV_Solo.Global.lang.HPVDictionary["kFRMInsertColumn_Align_Right"].ToString();
			}
		}
	}
}
