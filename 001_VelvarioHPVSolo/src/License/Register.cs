/*
 * A fixed-size dialog takes a license key, passes it through LicenseRW.MaskKey and
 * ValidateUnencodedKey, and saves the masked key unless validation returns Error. It then shows a
 * localized message and closes. Pressing Enter in the text box and clicking Register run the same
 * handler. Captions come from the language dictionary unless Global.Language is "En".
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.License
{
	public class Register : System.Windows.Forms.Form
	{
		private TextBox txtLicense;
		private Button cmdRegister;
		private Button cmdCancel;

		private System.ComponentModel.Container components = null;

		public Register()
		{
			InitializeComponent();
            // Runs after InitializeComponent so the controls exist, and so the dictionary captions
            // overwrite the designer's English text.
            SetLanguage(false);
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Register));
			this.txtLicense = new TextBox();
			this.cmdRegister = new Button();
			this.cmdCancel = new Button();
			this.SuspendLayout();
			// 
			// txtLicense
			// 
			this.txtLicense.Location = new System.Drawing.Point(8, 8);
			this.txtLicense.Name = "txtLicense";
			this.txtLicense.Size = new System.Drawing.Size(400, 20);
			this.txtLicense.TabIndex = 0;
			this.txtLicense.Text = "";
			this.txtLicense.KeyPress += new KeyPressEventHandler(this.txtLicense_KeyPress);
			// 
			// cmdRegister
			// 
			this.cmdRegister.Location = new System.Drawing.Point(8, 40);
			this.cmdRegister.Name = "cmdRegister";
			this.cmdRegister.Size = new System.Drawing.Size(112, 32);
			this.cmdRegister.TabIndex = 1;
			this.cmdRegister.Text = "&Register";
			this.cmdRegister.Click += new System.EventHandler(this.cmdRegister_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(296, 40);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(112, 32);
			this.cmdCancel.TabIndex = 2;
			this.cmdCancel.Text = "&Cancel";
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// Register
			// 
			this.AcceptButton = this.cmdRegister;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(416, 77);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdRegister);
			this.Controls.Add(this.txtLicense);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Register";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Register";
			this.ResumeLayout(false);
		}

		private void cmdRegister_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Empty input does nothing: no message appears and the dialog stays open.
				if (txtLicense.Text != "")
				{
					string CurrentKey = LicenseRW.MaskKey(txtLicense.Text);
					LicenseRW.LicenseTypes NewKey = LicenseRW.ValidateUnencodedKey(CurrentKey);

					if (NewKey == LicenseRW.LicenseTypes.Error)
					{
						MessageBox.Show(Global.lang.ValueForKey("kRegister_Text1") + Environment.NewLine + Global.lang.ValueForKey("kRegister_Text2"));
					}
					else
					{
						// Trial and every other non-Error type both save the masked key and close;
						// only the message key differs.
						if (NewKey == LicenseRW.LicenseTypes.Trial)
						{
							LicenseRW.SaveLicenseKey(CurrentKey);
							MessageBox.Show(Global.lang.ValueForKey("kRegister_Text3"));
                            Close();
                        }
						else
						{
							LicenseRW.SaveLicenseKey(CurrentKey);
							MessageBox.Show(Global.lang.ValueForKey("kRegister_Text4"));
                            Close();
                        }
					}

				}
			}
			catch (Exception ex)
			{
				Utils.ErrorHandler.ShowError(this.Name, "cmdRegister_Click", ex);
			}
		}

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			try 
			{
				Close();
			}
			catch (Exception ex)
			{
				Utils.ErrorHandler.ShowError(this.Name, "cmdCancel_Click", ex);
			}
		}

		private void txtLicense_KeyPress(object sender, KeyPressEventArgs e)
		{
			char key = e.KeyChar;

			if (key == 13)
			{
				// The handler never reads sender or e, so passing nulls is harmless.
				cmdRegister_Click(null, null);
			}
		}

        public void SetLanguage(bool ByPass)
        {
            // This reduces to ByPass || Language != "En"; passing true reloads the captions even
            // for "En".
            if (ByPass || (!ByPass && (Global.Language != "En")))
            {
                this.Text = Global.lang.HPVDictionary["kFRMRegister"].ToString();
                this.cmdRegister.Text = Global.lang.HPVDictionary["kFRMRegister_Register"].ToString();
                this.cmdCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
            }
        }
    }
}
