/*
 * Builds the language choice from the XML files of the Languages folder. The constructor fills
 * mShortNames, mPaths and the list box in the same order, so one list index addresses all three.
 * On OK, the chosen short name and path go to Global.app, the main window reloads its texts, and
 * Global.lang is replaced for later dialogs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Utils
{
	/// <summary>
	/// Lists the language files in the Languages folder of the install folder, by file name,
	/// with the current language selected. OK saves the choice in the settings and applies it to
	/// the main window and the dialogs.
	/// </summary>
	public class SelectLang : System.Windows.Forms.Form
	{
		/// <summary>
		/// Short name (Root/Info/SLangName) and path of each file, in list order.
		/// </summary>
		private ArrayList mShortNames = new ArrayList();
		private ArrayList mPaths = new ArrayList();

		private System.Windows.Forms.Label labelLanguage;
		private System.Windows.Forms.ListBox listBoxLanguages;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;

		public SelectLang(string AppPath)
		{
			InitializeComponent();

			// One document is reused, and each Load replaces its contents.
			XmlDocument doc = new XmlDocument();
			foreach (FileInfo file in new DirectoryInfo(Path.Combine(AppPath, "Languages")).GetFiles("*.xml"))
			{
				doc.Load(file.FullName);
				string shortName = doc.SelectSingleNode("//Root/Info/SLangName").InnerText;
				mShortNames.Add(shortName);
				mPaths.Add(file.FullName);
				listBoxLanguages.Items.Add(Path.GetFileNameWithoutExtension(file.Name));
				// The match ignores case, and if several files match, the last one stays selected.
				if (String.Compare(shortName, Global.Language, true) == 0)
					listBoxLanguages.SelectedIndex = listBoxLanguages.Items.Count - 1;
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
			this.labelLanguage = new System.Windows.Forms.Label();
			this.listBoxLanguages = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelLanguage
			// 
			this.labelLanguage.Location = new System.Drawing.Point(8, 0);
			this.labelLanguage.Name = "labelLanguage";
			this.labelLanguage.Size = new System.Drawing.Size(200, 23);
			this.labelLanguage.TabIndex = 3;
			this.labelLanguage.Text = "Language:";
			this.labelLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// listBoxLanguages
			// 
			this.listBoxLanguages.Location = new System.Drawing.Point(8, 28);
			this.listBoxLanguages.Name = "listBoxLanguages";
			this.listBoxLanguages.Size = new System.Drawing.Size(200, 134);
			this.listBoxLanguages.TabIndex = 0;
			this.listBoxLanguages.DoubleClick += new System.EventHandler(this.listBoxLanguages_DoubleClick);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(52, 172);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(133, 172);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// SelectLang
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(216, 204);
			this.Controls.Add(this.labelLanguage);
			this.Controls.Add(this.listBoxLanguages);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectLang";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Language";
			this.ResumeLayout(false);
		}
		#endregion

		public void SetLanguage(bool ByPass)
		{
			// Unless ByPass is set, English keeps the designer's texts and skips the dictionary.
			if (ByPass || (! ByPass && Global.Language != "En"))
			{
				Text = Global.lang.HPVDictionary["kFRMSelectLang"].ToString();
				labelLanguage.Text = Global.lang.HPVDictionary["kFRMSelectLang_Language"].ToString();
				buttonOK.Text = Global.lang.HPVDictionary["kOK"].ToString();
				buttonCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult OK closes the dialog after this handler runs.
			int index = listBoxLanguages.SelectedIndex;
			// With nothing selected, nothing is saved, yet the dialog still closes with OK.
			if (index < 0)
				return;
			Global.app.SaveLanguage((string)mShortNames[index], (string)mPaths[index]);
			// SetLanguage(true) loads the new file into the main window's Lang; the dialogs read
			// Global.lang.
			Global.app.SetLanguage(true);
			// This must follow SetLanguage(true), which is what loads the new Lang.
			Global.lang = Global.app.Lang;
		}

		private void listBoxLanguages_DoubleClick(object sender, System.EventArgs e)
		{
			// PerformClick runs buttonOK_Click and closes the dialog through the button's
			// DialogResult.
			buttonOK.PerformClick();
		}
	}
}
