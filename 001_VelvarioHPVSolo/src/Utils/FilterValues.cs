using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Utils
{
	/// <summary>
	/// Asks for the values of a filter whose rows compare a field with a value the user gives
	/// when the filter is applied (for example "Show tasks that start after:"). One question per
	/// such value, with the last answer filled in; OK stores the answers in the filter. A filter
	/// without such values is applied without asking.
	/// </summary>
	public class FilterValues : System.Windows.Forms.Form
	{
		private const int RowHeight = 28;

		private ArrayList mValues = new ArrayList();
		private ArrayList mTextBoxes = new ArrayList();

		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		public FilterValues(Filter filter, MPPFile mFile)
		{
			InitializeComponent();
			Text = filter.Name;

			foreach (Filter.Row row in filter.Rows)
			{
				foreach (FilterValue value in row.Values)
				{
					if (value.ValueType == FilterValue.ValueTypes.Variable)
						mValues.Add(value);
				}
			}

			int y = 12;
			foreach (FilterValue value in mValues)
			{
				Label label = new Label();
				label.Location = new Point(8, y);
				label.Size = new Size(260, 20);
				label.Text = value.Prompt;
				label.TextAlign = ContentAlignment.MiddleLeft;
				TextBox textBox = new TextBox();
				textBox.Location = new Point(272, y);
				textBox.Size = new Size(160, 20);
				textBox.TabIndex = mTextBoxes.Count;
				textBox.Text = value.Value == null ? "" : value.Value.ToString();
				Controls.Add(label);
				Controls.Add(textBox);
				mTextBoxes.Add(textBox);
				y += RowHeight;
			}
			buttonOK.Top = buttonCancel.Top = y + 4;
			ClientSize = new Size(ClientSize.Width, y + 36);

			SetLanguage(false);
		}

		/// <summary>
		/// Shows the questions; a filter with none returns OK at once.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			if (mValues.Count == 0)
				return DialogResult.OK;
			return base.ShowDialog();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(276, 44);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 100;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(357, 44);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 101;
			this.buttonCancel.Text = "Cancel";
			// 
			// FilterValues
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(440, 76);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FilterValues";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion

		public void SetLanguage(bool ByPass)
		{
			if (ByPass || (! ByPass && Global.Language != "En"))
			{
				buttonOK.Text = Global.lang.HPVDictionary["kOK"].ToString();
				buttonCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult OK closes the dialog after this handler runs.
			for (int i = 0; i < mValues.Count; i++)
				((FilterValue)mValues[i]).Value = ((TextBox)mTextBoxes[i]).Text;
		}
	}
}
