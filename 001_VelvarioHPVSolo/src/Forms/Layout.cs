/*
 * Dialog that edits the Gantt layout options of the ViewData it is given. The constructor copies
 * the view's GLayout values into the controls through SetLayoutPanel. SetLanguage then swaps the
 * designer captions for dictionary text. Nothing is written back until OK: btnOK_Click copies each
 * control into GLayout and, when the active screen is a Gantt chart, repaints its grid and Gantt
 * controls. Unchecking chkAllwaysRollup clears and disables chkHideRollup.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Utils;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Summary description for Layout.
	/// </summary>
	public class Layout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox lineVShow;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox cboDateFormat;
		private System.Windows.Forms.Label lblDateFormat;
		private System.Windows.Forms.ComboBox cboBarHeight;
		private System.Windows.Forms.CheckBox chkAllwaysRollup;
		private System.Windows.Forms.CheckBox chkHideRollup;
		private System.Windows.Forms.CheckBox chkRoundBars;
		private System.Windows.Forms.CheckBox chkShowSplits;
		private System.Windows.Forms.CheckBox chkShowDrawings;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblLinks;
		private System.Windows.Forms.Label lblBars;
		private System.Windows.Forms.Label lblOther;
		private System.Windows.Forms.Label lblBarHeight;
		private System.Windows.Forms.RadioButton rboLinks0;
		private System.Windows.Forms.RadioButton rboLinks2;
		private System.Windows.Forms.RadioButton rboLinks1;
		private System.Windows.Forms.PictureBox LinksImg0;
		private System.Windows.Forms.PictureBox LinksImg2;
		private System.Windows.Forms.PictureBox LinksImg1;

		/// <summary>
		/// View whose GLayout the dialog reads on open and writes on OK; edits go straight to
		/// m_view.GLayout.
		/// </summary>
		private ViewData m_view = null;
		private System.ComponentModel.Container components;

		public Layout(ViewData _view)
		{
			InitializeComponent();

			m_view = _view;
			SetLayoutPanel();
			SetLanguage(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Layout));
			this.lineVShow = new System.Windows.Forms.GroupBox();
			this.lblLinks = new System.Windows.Forms.Label();
			this.lblBars = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblOther = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cboDateFormat = new System.Windows.Forms.ComboBox();
			this.lblDateFormat = new System.Windows.Forms.Label();
			this.cboBarHeight = new System.Windows.Forms.ComboBox();
			this.lblBarHeight = new System.Windows.Forms.Label();
			this.chkAllwaysRollup = new System.Windows.Forms.CheckBox();
			this.chkHideRollup = new System.Windows.Forms.CheckBox();
			this.chkRoundBars = new System.Windows.Forms.CheckBox();
			this.chkShowSplits = new System.Windows.Forms.CheckBox();
			this.chkShowDrawings = new System.Windows.Forms.CheckBox();
			this.rboLinks0 = new System.Windows.Forms.RadioButton();
			this.rboLinks2 = new System.Windows.Forms.RadioButton();
			this.rboLinks1 = new System.Windows.Forms.RadioButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.LinksImg0 = new System.Windows.Forms.PictureBox();
			this.LinksImg2 = new System.Windows.Forms.PictureBox();
			this.LinksImg1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// lineVShow
			// 
			this.lineVShow.Location = new System.Drawing.Point(16, 17);
			this.lineVShow.Name = "lineVShow";
			this.lineVShow.Size = new System.Drawing.Size(280, 4);
			this.lineVShow.TabIndex = 6;
			this.lineVShow.TabStop = false;
			// 
			// lblLinks
			// 
			this.lblLinks.AutoSize = true;
			this.lblLinks.Location = new System.Drawing.Point(8, 12);
			this.lblLinks.Name = "lblLinks";
			this.lblLinks.Size = new System.Drawing.Size(31, 16);
			this.lblLinks.TabIndex = 7;
			this.lblLinks.Text = "&Links";
			this.lblLinks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblBars
			// 
			this.lblBars.AutoSize = true;
			this.lblBars.Location = new System.Drawing.Point(8, 92);
			this.lblBars.Name = "lblBars";
			this.lblBars.Size = new System.Drawing.Size(27, 16);
			this.lblBars.TabIndex = 9;
			this.lblBars.Text = "Bars";
			this.lblBars.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(16, 97);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(280, 4);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			// 
			// lblOther
			// 
			this.lblOther.AutoSize = true;
			this.lblOther.Location = new System.Drawing.Point(8, 256);
			this.lblOther.Name = "lblOther";
			this.lblOther.Size = new System.Drawing.Size(32, 16);
			this.lblOther.TabIndex = 11;
			this.lblOther.Text = "Other";
			this.lblOther.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(16, 260);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(280, 4);
			this.groupBox2.TabIndex = 10;
			this.groupBox2.TabStop = false;
			// 
			// cboDateFormat
			// 
			this.cboDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDateFormat.Location = new System.Drawing.Point(120, 112);
			this.cboDateFormat.Name = "cboDateFormat";
			this.cboDateFormat.Size = new System.Drawing.Size(172, 21);
			this.cboDateFormat.TabIndex = 3;
			// 
			// lblDateFormat
			// 
			this.lblDateFormat.Location = new System.Drawing.Point(24, 116);
			this.lblDateFormat.Name = "lblDateFormat";
			this.lblDateFormat.Size = new System.Drawing.Size(96, 16);
			this.lblDateFormat.TabIndex = 13;
			this.lblDateFormat.Text = "Date &format:";
			this.lblDateFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboBarHeight
			// 
			this.cboBarHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBarHeight.Location = new System.Drawing.Point(120, 136);
			this.cboBarHeight.Name = "cboBarHeight";
			this.cboBarHeight.Size = new System.Drawing.Size(76, 21);
			this.cboBarHeight.TabIndex = 4;
			// 
			// lblBarHeight
			// 
			this.lblBarHeight.Location = new System.Drawing.Point(24, 140);
			this.lblBarHeight.Name = "lblBarHeight";
			this.lblBarHeight.Size = new System.Drawing.Size(96, 16);
			this.lblBarHeight.TabIndex = 15;
			this.lblBarHeight.Text = "&Bar height:";
			this.lblBarHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkAllwaysRollup
			// 
			this.chkAllwaysRollup.Location = new System.Drawing.Point(24, 164);
			this.chkAllwaysRollup.Name = "chkAllwaysRollup";
			this.chkAllwaysRollup.Size = new System.Drawing.Size(272, 16);
			this.chkAllwaysRollup.TabIndex = 5;
			this.chkAllwaysRollup.Text = "&Allways roll up Gantt bars";
			this.chkAllwaysRollup.CheckedChanged += new System.EventHandler(this.chkAllwaysRollup_CheckedChanged);
			// 
			// chkHideRollup
			// 
			this.chkHideRollup.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.chkHideRollup.Location = new System.Drawing.Point(40, 184);
			this.chkHideRollup.Name = "chkHideRollup";
			this.chkHideRollup.Size = new System.Drawing.Size(260, 32);
			this.chkHideRollup.TabIndex = 6;
			this.chkHideRollup.Text = "&Hide rollup bars when summary expanded ";
			this.chkHideRollup.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// chkRoundBars
			// 
			this.chkRoundBars.Location = new System.Drawing.Point(24, 216);
			this.chkRoundBars.Name = "chkRoundBars";
			this.chkRoundBars.Size = new System.Drawing.Size(272, 16);
			this.chkRoundBars.TabIndex = 7;
			this.chkRoundBars.Text = "&Round bars to whole days";
			// 
			// chkShowSplits
			// 
			this.chkShowSplits.Location = new System.Drawing.Point(24, 236);
			this.chkShowSplits.Name = "chkShowSplits";
			this.chkShowSplits.Size = new System.Drawing.Size(268, 16);
			this.chkShowSplits.TabIndex = 8;
			this.chkShowSplits.Text = "Show bar &splits";
			// 
			// chkShowDrawings
			// 
			this.chkShowDrawings.Location = new System.Drawing.Point(24, 276);
			this.chkShowDrawings.Name = "chkShowDrawings";
			this.chkShowDrawings.Size = new System.Drawing.Size(268, 16);
			this.chkShowDrawings.TabIndex = 9;
			this.chkShowDrawings.Text = "Show &drawings";
			// 
			// rboLinks0
			// 
			this.rboLinks0.Location = new System.Drawing.Point(44, 76);
			this.rboLinks0.Name = "rboLinks0";
			this.rboLinks0.Size = new System.Drawing.Size(12, 16);
			this.rboLinks0.TabIndex = 0;
			// 
			// rboLinks2
			// 
			this.rboLinks2.Location = new System.Drawing.Point(144, 76);
			this.rboLinks2.Name = "rboLinks2";
			this.rboLinks2.Size = new System.Drawing.Size(12, 16);
			this.rboLinks2.TabIndex = 1;
			// 
			// rboLinks1
			// 
			this.rboLinks1.Location = new System.Drawing.Point(240, 76);
			this.rboLinks1.Name = "rboLinks1";
			this.rboLinks1.Size = new System.Drawing.Size(12, 16);
			this.rboLinks1.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(224, 300);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "&Cancel";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(144, 300);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// LinksImg0
			// 
			this.LinksImg0.Image = ((System.Drawing.Image)(resources.GetObject("LinksImg0.Image")));
			this.LinksImg0.Location = new System.Drawing.Point(20, 36);
			this.LinksImg0.Name = "LinksImg0";
			this.LinksImg0.Size = new System.Drawing.Size(64, 36);
			this.LinksImg0.TabIndex = 26;
			this.LinksImg0.TabStop = false;
			// 
			// LinksImg2
			// 
			this.LinksImg2.Image = ((System.Drawing.Image)(resources.GetObject("LinksImg2.Image")));
			this.LinksImg2.Location = new System.Drawing.Point(220, 36);
			this.LinksImg2.Name = "LinksImg2";
			this.LinksImg2.Size = new System.Drawing.Size(64, 36);
			this.LinksImg2.TabIndex = 1;
			this.LinksImg2.TabStop = false;
			// 
			// LinksImg1
			// 
			this.LinksImg1.Image = ((System.Drawing.Image)(resources.GetObject("LinksImg1.Image")));
			this.LinksImg1.Location = new System.Drawing.Point(124, 36);
			this.LinksImg1.Name = "LinksImg1";
			this.LinksImg1.Size = new System.Drawing.Size(64, 36);
			this.LinksImg1.TabIndex = 0;
			this.LinksImg1.TabStop = false;
			// 
			// Layout
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(302, 328);
			this.Controls.Add(this.LinksImg1);
			this.Controls.Add(this.LinksImg2);
			this.Controls.Add(this.LinksImg0);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.rboLinks1);
			this.Controls.Add(this.rboLinks2);
			this.Controls.Add(this.rboLinks0);
			this.Controls.Add(this.chkShowDrawings);
			this.Controls.Add(this.chkShowSplits);
			this.Controls.Add(this.chkRoundBars);
			this.Controls.Add(this.chkHideRollup);
			this.Controls.Add(this.chkAllwaysRollup);
			this.Controls.Add(this.lblBarHeight);
			this.Controls.Add(this.cboBarHeight);
			this.Controls.Add(this.lblDateFormat);
			this.Controls.Add(this.cboDateFormat);
			this.Controls.Add(this.lblOther);
			this.Controls.Add(this.lblBars);
			this.Controls.Add(this.lblLinks);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lineVShow);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Layout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Layout";
			this.ResumeLayout(false);

		}
		#endregion

		private void SetLayoutPanel()
		{
			try
			{
				// Starts disabled because setting Checked to false on the already unchecked
				// always-rollup box raises no CheckedChanged. Only a stored true reaches the
				// handler that enables it.
				chkHideRollup.Enabled = false;

				// btnOK_Click maps combo index 0 to 255 and index n to GetID(n-1), so the list
				// filled here must keep that one-entry offset.
				Global.app.OptionsViewDate.Fill(cboDateFormat, m_view.GLayout.DateFormatType,true);

				SetBarHeightCombo();

				//Layouts
				chkAllwaysRollup.Checked = m_view.GLayout.AllwaysRollup;
				chkHideRollup.Checked = m_view.GLayout.HideRollup;
				chkRoundBars.Checked = m_view.GLayout.RoundBars;
				chkShowSplits.Checked = m_view.GLayout.ShowSplit;
				chkShowDrawings.Checked = m_view.GLayout.ShowDrawings;
		
				//Links

				switch (m_view.GLayout.LinkType)
				{
					case LinkTypeEnum.STRAIGHT_LINES:
						rboLinks0.Checked = true;
						break;
					case LinkTypeEnum.OPEN_PATHS:
						rboLinks1.Checked = true;
						break;
					case LinkTypeEnum.ALL_PATHS:
						rboLinks2.Checked = true;
						break;

				}
			}
			catch(Exception Ex )
			{
				ErrorHandler.ShowError( this.Name, "SetLayoutPanel", Ex);
			}
		}


		/// <summary>
		/// Rebuilds the list from ViewData.BarHeightList and selects the entry equal to the stored
		/// height; btnOK_Click reads the height back by the same index.
		/// </summary>
		private void SetBarHeightCombo()
		{
			cboBarHeight.Items.Clear();
			for(int i=0; i< ViewData.BarHeightList.GetLength(0) ; i++)
			{
				cboBarHeight.Items.Add(ViewData.BarHeightList[i]);
				// A stored height not in the list leaves nothing selected, and btnOK_Click then
				// keeps it.
				if(ViewData.BarHeightList[i] == m_view.GLayout.BarHeight)
				{
					cboBarHeight.SelectedIndex = i;
				}
			}
		}

		/// <summary>
		/// Keeps hide-rollup tied to always-rollup: unchecking clears and disables it, and checking
		/// only re-enables it.
		/// </summary>
		private void chkAllwaysRollup_CheckedChanged(object sender, System.EventArgs e)
		{
			if( chkAllwaysRollup.Checked == false)
			{
				chkHideRollup.Checked = false;
				chkHideRollup.Enabled = false;
			}
			else
			{
				chkHideRollup.Enabled = true;
			}
		}

		/// <summary>
		/// Runs before the button's DialogResult closes the dialog, so every setting is copied into
		/// GLayout here; Cancel saves nothing.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// rboLinks0 maps to STRAIGHT_LINES and rboLinks2 to ALL_PATHS; anything else,
			// including no radio checked, maps to OPEN_PATHS.
			if ( rboLinks0.Checked == true ) 
			{
				m_view.GLayout.LinkType = LinkTypeEnum.STRAIGHT_LINES;
			} 
			else if (rboLinks2.Checked == true )
			{
				m_view.GLayout.LinkType = LinkTypeEnum.ALL_PATHS;
			}
			else 
			{
				m_view.GLayout.LinkType = LinkTypeEnum.OPEN_PATHS;
			}

			//Layout

			if ( cboDateFormat.SelectedIndex == 0 )
			{
				// The first combo entry stores 255, and the other entries are shifted by one, e.g.
				// index 3 stores GetID(2).
				m_view.GLayout.DateFormatType  = 255;
			}
			else
			{
				m_view.GLayout.DateFormatType = Global.app.OptionsViewDate.GetID(cboDateFormat.SelectedIndex - 1);
			}

			//Gantt Bar
			if (cboBarHeight.SelectedIndex >= 0) m_view.GLayout.BarHeight = ViewData.BarHeightList[cboBarHeight.SelectedIndex];

			//Layouts

			m_view.GLayout.AllwaysRollup =   chkAllwaysRollup.Checked;
			m_view.GLayout.HideRollup = chkHideRollup.Checked;
			m_view.GLayout.RoundBars = chkRoundBars.Checked;
			m_view.GLayout.ShowSplit = chkShowSplits.Checked;
			m_view.GLayout.ShowDrawings = chkShowDrawings.Checked;

			// Only a Gantt chart screen is cast and repainted so the new layout shows at once;
			// other screen types are not refreshed here.
			if( Global.app.activeView.View.ScreenType == ScreenTypes.GANTT_CHART)
			{
				((Screens.Gantt_Chart.SGanttChart)Global.app.activeView).gridControl.Invalidate();
				((Screens.Gantt_Chart.SGanttChart)Global.app.activeView).ganttControl.Refresh();
			}
		}

		/// <summary>
		/// Loads dictionary captions when ByPass is true or the global language is not "En";
		/// otherwise the designer's English captions stay.
		/// </summary>
		public void SetLanguage(bool ByPass)
		{
			if( ByPass || !ByPass && Global.Language != "En")
			{
				// Form

				this.Text = Global.lang.HPVDictionary["kFRMLayout"].ToString();

				lblLinks.Text = Global.lang.HPVDictionary["kFRMLayout_Links"].ToString();
				lblBars.Text = Global.lang.HPVDictionary["kFRMLayout_Bars"].ToString();
				lblDateFormat.Text = Global.lang.HPVDictionary["kFRMLayout_DateFormat"].ToString();
				lblBarHeight.Text = Global.lang.HPVDictionary["kFRMLayout_BarHeight"].ToString();
				chkAllwaysRollup.Text = Global.lang.HPVDictionary["kFRMLayout_AllwaysRollup"].ToString();
				chkHideRollup.Text = Global.lang.HPVDictionary["kFRMLayout_HideRollup"].ToString();
				chkRoundBars.Text = Global.lang.HPVDictionary["kFRMLayout_RoundBars"].ToString();
				chkShowSplits.Text = Global.lang.HPVDictionary["kFRMLayout_ShowSplits"].ToString();

				lblOther.Text = Global.lang.HPVDictionary["kFRMLayout_Other"].ToString();
				chkShowDrawings.Text = Global.lang.HPVDictionary["kFRMLayout_ShowDrawings"].ToString();

				btnOK.Text = Global.lang.HPVDictionary["kOK"].ToString();
				btnCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
			}
		}
	}
}
