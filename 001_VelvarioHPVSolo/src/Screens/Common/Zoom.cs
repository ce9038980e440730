/*
 * Tracks a zoom level from 0 to 6, maps it onto the top, bottom and size indexes of either a Unit
 * or a UnitUsage, and serves as the dialog for picking one. Whole levels are rows of levels;
 * fractional values mark index sets that match no row exactly and come from GetLevel. Update
 * records a level without touching the indexes, while the currentLevel setter, Increase, Decrease
 * and the OK button write a row back to the target. Zoom_Load preselects a preset from the level.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV_Solo.Utils;

namespace Velvario.HPV_Solo.Screens.Common
{
	public class Zoom : System.Windows.Forms.Form
	{
		/// <summary>
		/// Pixel width the custom zoom must fit: buttonOK_Click accepts the first index set whose
		/// Unit.Size result is below it.
		/// </summary>
		public int viewSize;		// width of all tasks (for setting zoom to our)

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.RadioButton radioButtonYear;
		private System.Windows.Forms.RadioButton radioButtonMonth;
		private System.Windows.Forms.RadioButton radioButtonWeek;
		/// <summary>
		/// One row per whole level 0 to 6, holding top units index, bottom units index and size
		/// index; GetLevel's loop and the 0 and 6 bounds assume exactly seven rows.
		/// </summary>
		public int[,] levels = {{3,3,4}, {3,3,2}, {2,3,2}, {1,2,2}, {0,1,2}, {0,0,2}, {0,0,0}} ;
		private Unit unit;
		private System.Windows.Forms.RadioButton radioButtonCustom;
		private System.Windows.Forms.ComboBox comboBoxCustom;
		private System.Windows.Forms.NumericUpDown numericUpDownCustom;
		private UnitUsage unitUsage;
		private double m_CurrentLevel = 2;

		private double currentLevel
		{
			get
			{
				return this.m_CurrentLevel;
			}
			set
			{
				this.m_CurrentLevel = value;
				// Adding 0.1 before truncating maps a level to its row: 1.1 gives row 1, and -0.9
				// becomes (int)-0.8, which is row 0.
				int levelIndex = (int)(value + 0.1);

				if(this.unit != null)
				{
					 // Unit is used when set. Which index is written first depends on whether the
					 // new bottom index lies below the current top index; buttonOK_Click keeps the
					 // same order.
					 if(levels[levelIndex,1] < this.unit.topUnitsIndex)
					{
						this.unit.topUnitsIndex = levels[levelIndex,0];
						this.unit.bottomUnitsIndex = levels[levelIndex,1];
					}
					else
					{
						this.unit.bottomUnitsIndex = levels[levelIndex,1];
						this.unit.topUnitsIndex = levels[levelIndex,0];
					}
				
					this.unit.sizeIndex = levels[levelIndex,2];
				}
				else if(this.unitUsage != null)
				{
					 if(levels[levelIndex,1] < this.unitUsage.topUnitsIndex)
					{
						this.unitUsage.topUnitsIndex = levels[levelIndex,0];
						this.unitUsage.bottomUnitsIndex = levels[levelIndex,1];
					}
					else
					{
						this.unitUsage.bottomUnitsIndex = levels[levelIndex,1];
						this.unitUsage.topUnitsIndex = levels[levelIndex,0];
					}
				
					this.unitUsage.sizeIndex = levels[levelIndex,2];
				}
			}
		}

		public Zoom(Unit unit_ref)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			unit = unit_ref;

			this.SetLanguage(false);
		}
		public Zoom(UnitUsage unitUsage_ref)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			unitUsage = unitUsage_ref;

			this.SetLanguage(false);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBoxCustom = new System.Windows.Forms.ComboBox();
			this.numericUpDownCustom = new System.Windows.Forms.NumericUpDown();
			this.radioButtonYear = new System.Windows.Forms.RadioButton();
			this.radioButtonMonth = new System.Windows.Forms.RadioButton();
			this.radioButtonWeek = new System.Windows.Forms.RadioButton();
			this.radioButtonCustom = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownCustom)).BeginInit();
			this.SuspendLayout();
			this.groupBox1.Controls.Add(this.comboBoxCustom);
			this.groupBox1.Controls.Add(this.numericUpDownCustom);
			this.groupBox1.Controls.Add(this.radioButtonYear);
			this.groupBox1.Controls.Add(this.radioButtonMonth);
			this.groupBox1.Controls.Add(this.radioButtonWeek);
			this.groupBox1.Controls.Add(this.radioButtonCustom);
			this.groupBox1.Location = new System.Drawing.Point(16, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(312, 152);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Zoom to";
			this.comboBoxCustom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCustom.Items.AddRange(new object[] {
																"Days",
																"Weeks",
																"Months",
																"Years"});
			this.comboBoxCustom.Location = new System.Drawing.Point(168, 120);
			this.comboBoxCustom.Name = "comboBoxCustom";
			this.comboBoxCustom.Size = new System.Drawing.Size(121, 21);
			this.comboBoxCustom.TabIndex = 5;
			this.numericUpDownCustom.Location = new System.Drawing.Point(112, 120);
			this.numericUpDownCustom.Minimum = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			this.numericUpDownCustom.Name = "numericUpDownCustom";
			this.numericUpDownCustom.Size = new System.Drawing.Size(48, 20);
			this.numericUpDownCustom.TabIndex = 4;
			this.numericUpDownCustom.Value = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.radioButtonYear.Location = new System.Drawing.Point(16, 88);
			this.radioButtonYear.Name = "radioButtonYear";
			this.radioButtonYear.Size = new System.Drawing.Size(88, 24);
			this.radioButtonYear.TabIndex = 2;
			this.radioButtonYear.Text = "1 Year";
			this.radioButtonMonth.Location = new System.Drawing.Point(16, 56);
			this.radioButtonMonth.Name = "radioButtonMonth";
			this.radioButtonMonth.Size = new System.Drawing.Size(88, 24);
			this.radioButtonMonth.TabIndex = 1;
			this.radioButtonMonth.Text = "1 Month";
			this.radioButtonWeek.Checked = true;
			this.radioButtonWeek.Location = new System.Drawing.Point(16, 24);
			this.radioButtonWeek.Name = "radioButtonWeek";
			this.radioButtonWeek.Size = new System.Drawing.Size(88, 24);
			this.radioButtonWeek.TabIndex = 0;
			this.radioButtonWeek.TabStop = true;
			this.radioButtonWeek.Text = "1 Week";
			this.radioButtonCustom.Location = new System.Drawing.Point(16, 120);
			this.radioButtonCustom.Name = "radioButtonCustom";
			this.radioButtonCustom.Size = new System.Drawing.Size(88, 24);
			this.radioButtonCustom.TabIndex = 3;
			this.radioButtonCustom.Text = "Custom";
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(80, 168);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(168, 168);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonOK;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(344, 198);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Zoom";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Zoom";
			this.Load += new System.EventHandler(this.Zoom_Load);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownCustom)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Zoom

		/// <summary>
		/// is this is max zoom in
		/// </summary>
		public bool IsLastIn()
		{
			try
			{
				return currentLevel>0;
			}
			catch(Exception e)
			{
				ErrorHandler.ShowError(this.Name,"IsLastIn",e);
				return false;
			}
		}

		/// <summary>
		/// is this is max zoom OUT
		/// </summary>
		public bool IsLastOut()
		{

			try
			{
				return currentLevel<6;
			}
			catch(Exception e)
			{
				ErrorHandler.ShowError(this.Name,"IsLastOut",e);
				return false;
			}
		}

		public void Increase()
		{
			try
			{
				if(currentLevel == 6)
					return;

				// A negative level such as -0.9 goes to row 0; otherwise the fraction is dropped
				// before stepping, so 1.1 becomes 2.
				if(currentLevel < 0.0)
					currentLevel = 0.0;
				else
					currentLevel = (int) currentLevel + 1;
			}
			catch(Exception e)
			{
				ErrorHandler.ShowError(this.Name,"Increase",e);
			}
		}

		public void Decrease()
		{
			try
			{
				if(currentLevel <= 0.0)
					return;

				// A fractional level first snaps down to its row (3.1 becomes 3); only whole
				// levels step by one.
				if(currentLevel != (int) currentLevel)
					currentLevel = (int) currentLevel;
				else
					currentLevel -= 1;			
			}
			catch(Exception e)
			{
				ErrorHandler.ShowError(this.Name,"Decrease",e);
			}
		}

		/// <summary>
		/// Returns the exact row for the indexes, else an offset from the last row sharing their
		/// top and bottom index, or from row 2 if none does. Example: (1,2,3) finds row 3 {1,2,2};
		/// its size 2 is not larger than 3, so the result is 3.1.
		/// </summary>
		public double GetLevel(int ZoomTop, int ZoomBottom, int SizeIndex)
		{
			try
			{
				int returnlevel = 2;
				for(int i = 0; i < 7; i++)
				{
					
					if((levels[i,0] == ZoomTop) && (levels[i,1] == ZoomBottom))
					{
						if(levels[i,2] == SizeIndex)
						{
							return (double)i;
						}
						else
						{
							// Later matches overwrite earlier ones, so (3,3,x) leaves 1 and
							// (0,0,x) leaves 6; for (3,3,3) the special case below returns 0.1,
							// and for (0,0,1) it returns 5.1.
							returnlevel = i;

						}
					}
				}

				// Fix for periods like Quarter
				if(returnlevel == 1 )
				{
					// Month
					if(SizeIndex > 4)
						return (double) 0 - 0.9;
					else if(SizeIndex == 3)
						return 0 + 0.1;
					
				}

				// Only covers a quarter of a day...
				if(returnlevel == 6)
				{
					if(SizeIndex > 2)
						return 4 + 0.1;
					else if(SizeIndex == 1)
						return 5 + 0.1;
				}

				// A larger row size index gives the row minus 0.9, which the setter truncates to
				// the previous row; otherwise the row plus 0.1, which truncates to the row itself.
				if(levels[returnlevel,2] > SizeIndex)
					return (double)returnlevel - 0.9;
				else
					return (double)returnlevel + 0.1;
			}
			catch(Exception e)
			{
				ErrorHandler.ShowError(this.Name,"GetLevel",e);
				return 2;
			}
		}

		public void Update(int ZoomTop,int ZoomBottom,int SizeIndex)
		{
			// Writes the backing field, so the target's indexes are left as they are.
			m_CurrentLevel = GetLevel(ZoomTop,ZoomBottom,SizeIndex);
		}


		#endregion
		#region Event Handlers

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(this.radioButtonWeek.Checked)
				{
					this.currentLevel = 2;
				}
			
				else if(this.radioButtonMonth.Checked)
				{
			
					this.currentLevel = 3;
				}
			
				else if(this.radioButtonYear.Checked)
				{
			
					this.currentLevel = 4;
				}

				else if(this.radioButtonCustom.Checked)
				{
			
					// Only the combo's selected unit contributes and everything becomes days: 2
					// Weeks is 14, 2 Months 60, 3 Years 1095. The index is read by position, so
					// item order must stay Days, Weeks, Months, Years.
					int days = this.comboBoxCustom.SelectedIndex == 0 ? 
						(int)this.numericUpDownCustom.Value : 0;
					int weeks = this.comboBoxCustom.SelectedIndex == 1 ? 
						(int)this.numericUpDownCustom.Value * 7 : 0;
					int months = this.comboBoxCustom.SelectedIndex == 2 ? 
						(int)this.numericUpDownCustom.Value : 0;
					int years = this.comboBoxCustom.SelectedIndex == 3 ? 
						(int)this.numericUpDownCustom.Value : 0;

					TimeSpan sizeTimeSpan = new TimeSpan(days + weeks + months * 30 + years * 365 ,0,0,0,0);

					// Tries top index 3 down to 0 and size index 5 down to 0 and keeps the first
					// set whose Size result is below viewSize; if none fits, level 6 is applied.
					for(int topUnitsIndex = 3; topUnitsIndex >= 0; topUnitsIndex --)
					{
						for(int sizeIndex = 5; sizeIndex >= 0; sizeIndex --)
						{
							int size = unit.Size(sizeTimeSpan,topUnitsIndex,sizeIndex,true);
							if(size < this.viewSize)
							{
								// Update records the level GetLevel derives, which may be
								// fractional, before the indexes are written directly.
								this.Update(topUnitsIndex,topUnitsIndex,sizeIndex);
								if (topUnitsIndex < this.unit.topUnitsIndex)
								{
									this.unit.topUnitsIndex = topUnitsIndex;
									this.unit.bottomUnitsIndex = topUnitsIndex;
								} 
								else
								{
									this.unit.bottomUnitsIndex = topUnitsIndex;
									this.unit.topUnitsIndex = topUnitsIndex;
								}
									
								this.unit.sizeIndex = sizeIndex;
								return;
							}

							// For a top index above 0 a second try uses topUnitsIndex - 1 as top
							// and topUnitsIndex as bottom, passing false to Size.
							if(topUnitsIndex != 0)
							{
								size = unit.Size(sizeTimeSpan,
									topUnitsIndex,
									sizeIndex,
									false);
								if(size < this.viewSize)
								{
									this.Update(topUnitsIndex-1,topUnitsIndex,sizeIndex);
									if (topUnitsIndex < this.unit.topUnitsIndex)
									{
										this.unit.topUnitsIndex = topUnitsIndex - 1;
										this.unit.bottomUnitsIndex = topUnitsIndex;
										
									} 
									else
									{
										this.unit.bottomUnitsIndex = topUnitsIndex;
										this.unit.topUnitsIndex = topUnitsIndex - 1;
									}
									
									this.unit.sizeIndex = sizeIndex;


									return;
								}
							}
						}
					}
					// Less then 1 day!
					this.currentLevel = 6;
				}
			}
			catch(Exception ex)
			{
				ErrorHandler.ShowError(this.Name,"buttonOK_Click",ex);
			}
		}

		private void Zoom_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Any level up to 2.1, including 0.1 or -0.9, preselects Week; anything above 3.1
				// preselects Year.
				if (this.currentLevel <= 2.1)
				{
					this.radioButtonWeek.Checked = true;
				}
				else if (this.currentLevel <= 3.1)
				{
					this.radioButtonMonth.Checked = true;
				}
				else
				{
					this.radioButtonYear.Checked = true;
				}
				// Starts the custom unit at Days; index -1 would leave all four custom amounts at
				// zero.
				this.comboBoxCustom.SelectedIndex = 0;
			}
			catch(Exception ex)
			{
				ErrorHandler.ShowError(this.Name,"Zoom_Load",ex);
			}
		}
		#endregion
		#region Language

		public void SetLanguage(bool ByPass)
		{
			// Texts are replaced when ByPass is set or the language is not "En"; combo items are
			// replaced by position, keeping the order the custom zoom relies on.
			if(ByPass == true || (ByPass == false && Global.Language != "En"))
			{
				if(Global.app != null)
				{
					this.Text = Global.lang.HPVDictionary["kFRMZoom"].ToString();
					this.groupBox1.Text = Global.lang.HPVDictionary["kFRMZoom_ZoomTo"].ToString();
					this.radioButtonWeek.Text = Global.lang.HPVDictionary["kFRMZoom_Week"].ToString();
					this.radioButtonMonth.Text = Global.lang.HPVDictionary["kFRMZoom_Month"].ToString();
					this.radioButtonYear.Text = Global.lang.HPVDictionary["kFRMZoom_Year"].ToString();
					this.radioButtonCustom.Text = Global.lang.HPVDictionary["kFRMZoom_Custom"].ToString();
					this.comboBoxCustom.Items[0] = Global.lang.HPVDictionary["kFRMZoom_Custom_Days"].ToString();
					this.comboBoxCustom.Items[1] = Global.lang.HPVDictionary["kFRMZoom_Custom_Weeks"].ToString();
					this.comboBoxCustom.Items[2] = Global.lang.HPVDictionary["kFRMZoom_Custom_Months"].ToString();
					this.comboBoxCustom.Items[3] = Global.lang.HPVDictionary["kFRMZoom_Custom_Years"].ToString();
					this.buttonOK.Text = Global.lang.HPVDictionary["kOK"].ToString();
					this.buttonCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
				}
			}
		}
		#endregion
	}
}
