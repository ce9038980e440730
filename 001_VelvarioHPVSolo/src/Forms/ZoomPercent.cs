/*
 * Lets the user pick a zoom for the network diagram and leaves it in Zoom for the caller to read
 * after OK. The preset radio buttons are built in code from Percents. The constructor checks the
 * preset that matches the panel's current zoom, or Custom when none matches, and OK turns the
 * checked option into a number. The "Entire project" zoom is worked out only at OK, by trying
 * zooms on the diagram and then restoring the diagram's own zoom.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV_Solo.Screens.Network_Diagram;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Zoom dialog of the Network Diagram: a percentage from the list, the largest one that
	/// shows the entire project in the panel, or a custom one, all within the panel's zoom
	/// limits. Zoom holds the choice after OK.
	/// </summary>
	public class ZoomPercent : System.Windows.Forms.Form
	{
		/// <summary>
		/// One radio button per value, top to bottom in this order. Each button's Tag holds its
		/// value, and OK reads that Tag back.
		/// </summary>
		private static readonly int[] Percents = { 200, 150, 100, 75, 50, 25 };

		private NetworkDiagram mDiagram;
		private PanelNetwork mPanel;
		/// <summary>
		/// Filled by InitializeComponent in Percents order; all of these sit in groupBoxZoomTo with
		/// Entire and Custom, so checking one unchecks the others.
		/// </summary>
		private RadioButton[] mPercentButtons;

		private System.Windows.Forms.GroupBox groupBoxZoomTo;
		private System.Windows.Forms.RadioButton radioButtonEntire;
		private System.Windows.Forms.RadioButton radioButtonCustom;
		private System.Windows.Forms.NumericUpDown numericUpDownCustom;
		private System.Windows.Forms.Label labelPercent;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The zoom chosen, in percent.
		/// </summary>
		public int Zoom;

		public ZoomPercent(NetworkDiagram networkDiagram, PanelNetwork panelNetwork)
		{
			InitializeComponent();
			mDiagram = networkDiagram;
			mPanel = panelNetwork;
			// Starts at the panel's zoom, so after Cancel, Zoom still holds that value.
			Zoom = mPanel.Zoom;

			numericUpDownCustom.Minimum = PanelNetwork.ZoomMin;
			numericUpDownCustom.Maximum = PanelNetwork.ZoomMax;
			// Minimum and Maximum are set first because NumericUpDown rejects a Value outside
			// them. The panel's zoom must therefore lie between ZoomMin and ZoomMax.
			numericUpDownCustom.Value = Zoom;
			// Custom is checked first, and the loop then moves the check to a preset with the same
			// value. For example, 75 checks "75%", while 80 stays on Custom.
			radioButtonCustom.Checked = true;
			foreach (RadioButton button in mPercentButtons)
			{
				if ((int)button.Tag == Zoom)
					button.Checked = true;
			}

			SetLanguage(false);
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
			this.groupBoxZoomTo = new System.Windows.Forms.GroupBox();
			this.radioButtonEntire = new System.Windows.Forms.RadioButton();
			this.radioButtonCustom = new System.Windows.Forms.RadioButton();
			this.numericUpDownCustom = new System.Windows.Forms.NumericUpDown();
			this.labelPercent = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxZoomTo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownCustom)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxZoomTo
			// 
			this.mPercentButtons = new RadioButton[Percents.Length];
			for (int i = 0; i < Percents.Length; i++)
			{
				RadioButton button = new RadioButton();
				button.Location = new System.Drawing.Point(16, 20 + i * 24);
				button.Size = new System.Drawing.Size(120, 20);
				button.TabIndex = i;
				button.Tag = Percents[i];
				button.Text = Percents[i] + "%";
				this.mPercentButtons[i] = button;
				this.groupBoxZoomTo.Controls.Add(button);
			}
			this.groupBoxZoomTo.Controls.Add(this.radioButtonEntire);
			this.groupBoxZoomTo.Controls.Add(this.radioButtonCustom);
			this.groupBoxZoomTo.Controls.Add(this.numericUpDownCustom);
			this.groupBoxZoomTo.Controls.Add(this.labelPercent);
			this.groupBoxZoomTo.Location = new System.Drawing.Point(8, 8);
			this.groupBoxZoomTo.Name = "groupBoxZoomTo";
			this.groupBoxZoomTo.Size = new System.Drawing.Size(240, 216);
			this.groupBoxZoomTo.TabIndex = 0;
			this.groupBoxZoomTo.TabStop = false;
			this.groupBoxZoomTo.Text = "Zoom to";
			// 
			// radioButtonEntire
			// 
			this.radioButtonEntire.Location = new System.Drawing.Point(16, 164);
			this.radioButtonEntire.Name = "radioButtonEntire";
			this.radioButtonEntire.Size = new System.Drawing.Size(200, 20);
			this.radioButtonEntire.TabIndex = 6;
			this.radioButtonEntire.Text = "Entire project";
			// 
			// radioButtonCustom
			// 
			this.radioButtonCustom.Location = new System.Drawing.Point(16, 188);
			this.radioButtonCustom.Name = "radioButtonCustom";
			this.radioButtonCustom.Size = new System.Drawing.Size(80, 20);
			this.radioButtonCustom.TabIndex = 7;
			this.radioButtonCustom.Text = "Custom";
			// 
			// numericUpDownCustom
			// 
			this.numericUpDownCustom.Location = new System.Drawing.Point(100, 188);
			this.numericUpDownCustom.Name = "numericUpDownCustom";
			this.numericUpDownCustom.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownCustom.TabIndex = 8;
			this.numericUpDownCustom.ValueChanged += new System.EventHandler(this.numericUpDownCustom_ValueChanged);
			// 
			// labelPercent
			// 
			this.labelPercent.Location = new System.Drawing.Point(160, 188);
			this.labelPercent.Name = "labelPercent";
			this.labelPercent.Size = new System.Drawing.Size(20, 20);
			this.labelPercent.TabIndex = 9;
			this.labelPercent.Text = "%";
			this.labelPercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(92, 232);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(173, 232);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// ZoomPercent
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(256, 264);
			this.Controls.Add(this.groupBoxZoomTo);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ZoomPercent";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Zoom";
			this.groupBoxZoomTo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownCustom)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public void SetLanguage(bool ByPass)
		{
			if (ByPass || (! ByPass && Global.Language != "En"))
			{
				Text = Global.lang.HPVDictionary["kFRMZoom"].ToString();
				groupBoxZoomTo.Text = Global.lang.HPVDictionary["kFRMZoom_ZoomTo"].ToString();
				radioButtonEntire.Text = Global.lang.HPVDictionary["kFRMZoom_Entire"].ToString();
				radioButtonCustom.Text = Global.lang.HPVDictionary["kFRMZoom_Custom"].ToString();
				buttonOK.Text = Global.lang.HPVDictionary["kOK"].ToString();
				buttonCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
			}
		}

		/// <summary>
		/// The largest zoom, within the panel's limits, at which the whole diagram fits in the
		/// panel. The diagram's own zoom is put back afterwards.
		/// </summary>
		private int EntireProjectZoom()
		{
			int oldZoom = mDiagram.Zoom;
			int zoom = PanelNetwork.ZoomMax;
			// Counts down one percent at a time from ZoomMax and stops at the first zoom whose
			// pixel size fits within both the width and height of the panel's client area. If none
			// fits, the loop ends at ZoomMin, which is returned. For example, if 63 is the first
			// size that fits, the result is 63.
			for (; zoom > PanelNetwork.ZoomMin; zoom--)
			{
				mDiagram.Zoom = zoom;
				mDiagram.SizePixelsReset();
				Size size = mDiagram.SizePixels;
				if (size.Width <= mPanel.ClientSize.Width && size.Height <= mPanel.ClientSize.Height)
					break;
			}
			// Puts the diagram's own zoom back, so the trial zooms change nothing; the result goes
			// only into Zoom.
			mDiagram.Zoom = oldZoom;
			mDiagram.SizePixelsReset();
			return zoom;
		}

		private void numericUpDownCustom_ValueChanged(object sender, System.EventArgs e)
		{
			// Changing the number selects Custom, so OK then reads the typed value.
			radioButtonCustom.Checked = true;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult OK closes the dialog after this handler runs.
			if (radioButtonEntire.Checked)
			{
				// Entire project takes precedence over the other options and is measured against
				// the panel's size at the moment OK is pressed.
				Zoom = EntireProjectZoom();
				return;
			}
			// Otherwise the checked preset's Tag is used; with no preset checked, the Custom
			// number is used.
			foreach (RadioButton button in mPercentButtons)
			{
				if (button.Checked)
				{
					Zoom = (int)button.Tag;
					return;
				}
			}
			Zoom = (int)numericUpDownCustom.Value;
		}
	}
}
