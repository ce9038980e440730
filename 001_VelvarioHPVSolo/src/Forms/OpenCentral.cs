/*
 * Lists the projects returned by Global.app.AppSettings.CollaborateMPP.GetProjects in a ListGrid
 * and lets the user choose one to open. The constructor runs a fixed sequence: SetLanguage fills
 * the header texts, AddColumns builds the columns from them, and ProcessProjects adds one row per
 * project in name order, keeping each Project in its row cell's Tag. Clicking a sortable header
 * resorts the rows with that column's CellComparer subclass, and every comparer reads the Project
 * back from that Tag. The dialog closes with OK and the chosen ProjectID and ProjectName, with Yes
 * when the user picks opening from a file, or with Cancel.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Velvario.HPV_Solo.Controls;
using Project = Velvario.HPV7.Mpp.MPPCentral.Project;

using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Utils;

namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Descripción breve de Form1.
	/// </summary>
	public class OpenCentral : System.Windows.Forms.Form
	{
		/// <summary>
		/// Header texts for the five sortable columns; SetLanguage fills them with a leading space,
		/// and they stay null when Global.lang is null.
		/// </summary>
		private string mName;
		private string mVersion;
		private string mCheckedOut;
		private string mCheckedOutBy;
		private string mLastModified;
		
		/// <summary>
		/// Filled only by btnOpen_Click, so these describe a chosen project only after the dialog
		/// returns OK.
		/// </summary>
		public int ProjectID;
		public string ProjectName;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Button btnOpenFile;
		private System.Windows.Forms.Button btnCancel;
		private Velvario.HPV_Solo.Controls.ListGrid listGrid;
		private System.Windows.Forms.Panel panelList;
		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.IContainer components;

		public OpenCentral()
		{
			//
			// Necesario para admitir el Diseñador de Windows Forms
			//
			InitializeComponent();

			// Has to run before AddColumns, which copies the header strings set here into the
			// columns.
			SetLanguage();

			AddColumns();

			// Runs last so each row's subitems line up with the columns already built.
			ProcessProjects();
		}

		/// <summary>
		/// Limpiar los recursos que se están utilizando.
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

		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido del método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OpenCentral));
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.listGrid = new Velvario.HPV_Solo.Controls.ListGrid();
            this.panelList = new System.Windows.Forms.Panel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelList.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOpen
            // 
            this.btnOpen.Enabled = false;
            this.btnOpen.Location = new System.Drawing.Point(368, 392);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(64, 20);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "&Open";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Location = new System.Drawing.Point(440, 392);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(96, 20);
            this.btnOpenFile.TabIndex = 1;
            this.btnOpenFile.Text = "Open from &File...";
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btnCancel.Location = new System.Drawing.Point(544, 392);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 20);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // listGrid
            // 
            this.listGrid.ActiveCell = null;
            this.listGrid.BackColor = System.Drawing.Color.White;
            this.listGrid.Location = new System.Drawing.Point(0, 0);
            this.listGrid.Name = "listGrid";
            this.listGrid.Size = new System.Drawing.Size(614, 18);
            this.listGrid.TabIndex = 3;
            this.listGrid.DoubleClick += new System.EventHandler(this.listGrid_DoubleClick);
            // 
            // panelList
            // 
            this.panelList.BackColor = System.Drawing.Color.White;
            this.panelList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelList.Controls.Add(this.listGrid);
            this.panelList.Location = new System.Drawing.Point(8, 16);
            this.panelList.Name = "panelList";
            this.panelList.Size = new System.Drawing.Size(616, 362);
            this.panelList.TabIndex = 4;
            // 
            // imageList
            // 
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // OpenCentral
            // 
            this.AcceptButton = this.btnOpen;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(634, 423);
            this.Controls.Add(this.panelList);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOpenFile);
            this.Controls.Add(this.btnOpen);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenCentral";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Open from Microsoft Office Project Server";
            this.panelList.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


		/// <summary>
		/// Yes is the result that asks the caller to open from a file instead; ProjectID and
		/// ProjectName keep their earlier values.
		/// </summary>
		private void btnOpenFile_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Yes;
			this.Close();
		}

		/// <summary>
		/// The Project comes from the Tag of the grid's active cell; AddItem puts the Project in
		/// the Tag of each row's first cell, and this button is enabled only when at least one row
		/// was added.
		/// </summary>
		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.ProjectID = ((Project)this.listGrid.ActiveCell.Tag).ID;
			this.ProjectName = ((Project)this.listGrid.ActiveCell.Tag).Name;
			this.Close();
		}

		private void listGrid_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking outside a row or on a header does nothing; on an item row it behaves
			// like the Open button.
			if (this.listGrid.ActiveItem != null) {
				if (this.listGrid.ActiveItem.IsHeader == false) {
					btnOpen_Click(null, null);
				}
			}
		}

		/// <summary>
		/// Only the sortable columns have this handler. The clicked column flips between Ascending
		/// and Descending while every other column with a comparer goes back to Descending, so the
		/// first click on a newly chosen column sorts ascending and a second click on it sorts
		/// descending.
		/// </summary>
		private void mColumn_Click(object sender, System.EventArgs e)
		{
			
			foreach(ListCell col in listGrid.Columns) {
				if (col == ((ListCell)sender)) {
					col.Comparer.Order = (col.Comparer.Order == SortOrder.Descending) ? SortOrder.Ascending : SortOrder.Descending;
				}
				else if (col.Comparer != null) col.Comparer.Order = SortOrder.Descending;
			}
			// The clicked column's comparer orders the items before the rows are repositioned to
			// match the new order.
			listGrid.Items.Sort(((ListCell)sender).Comparer);
			listGrid.RepositionItems(0, 0);
		}

		/// <summary>
		/// Rows first appear sorted by Name, whatever keys GetProjects used. SortedList.Add throws
		/// ArgumentException on a duplicate key, so two projects with the same Name would end this
		/// method, and the constructor, with that exception.
		/// </summary>
		private void ProcessProjects() {
			SortedList sl0 = Global.app.AppSettings.CollaborateMPP.GetProjects();
			SortedList sl = new SortedList();

			foreach (Project pj in sl0.Values) {
				// Re-keys by Name so the rows first appear in name order. Name, unlike Prefix, is
				// unique: the versions of one plan share its Prefix.
				sl.Add(pj.Name, pj);
			}
			
			
			foreach (Project pj in sl.Values) {
				AddItem(pj);
			}
			// With no projects Open stays disabled, as InitializeComponent set it.
			this.btnOpen.Enabled = (sl.Count > 0);
		}


		
		#region Grid Funcitons
		/// <summary>
		/// Builds seven columns: an untitled 20-pixel icon column, five sortable ones headed by
		/// mName, mVersion, mCheckedOut, mCheckedOutBy and mLastModified, and a trailing column
		/// with default settings. AddItem adds its subitems in the same order, so a change to the
		/// columns needs the matching change there. The widths of the first six add up to 610
		/// pixels, within the grid's 614.
		/// </summary>
		private void AddColumns() {
			ListCell column = new ListCell();
			column.SetText("");
			column.Width = 20;
			column.TextAlignment = StringAlignment.Center;
			listGrid.AddColumn(column);

			column = new ListCell();
			column.SetText(mName);
			column.Width = 205;
			column.Comparer = new Comparer_Name();
            column.Click += new System.EventHandler(mColumn_Click);
			listGrid.AddColumn(column);

			column = new ListCell();
			column.SetText(mVersion);
			column.Width = 75;
			column.Comparer = new Comparer_Version();
            column.Click += new System.EventHandler(mColumn_Click);
			listGrid.AddColumn(column);

			column = new ListCell();
			column.SetText(mCheckedOut);
			column.Width = 90;
			column.Comparer = new Comparer_CheckedOut();
            column.Click += new System.EventHandler(mColumn_Click);
			listGrid.AddColumn(column);

			column = new ListCell();
			column.SetText(mCheckedOutBy);
			column.Width = 105;
			column.Comparer = new Comparer_CheckedOutUser();
			column.Click += new System.EventHandler(mColumn_Click);
			listGrid.AddColumn(column);

			column = new ListCell();
			column.SetText(mLastModified);
			column.Width = 115;
			column.Comparer = new Comparer_LastModified();
			column.Click += new System.EventHandler(mColumn_Click);
			listGrid.AddColumn(column);

			column = new ListCell();
			listGrid.AddColumn(column);

			listGrid.SetColumns();
		}

		/// <summary>
		/// The first cell carries the Project in Tag for the comparers and the Open button. Its
		/// icon is a square PictureBox two pixels smaller than the row height showing the first
		/// image of imageList, attached once the row is in the grid. The subitems follow the column
		/// order of AddColumns, and only the Prefix cell is marked Selectable.
		/// </summary>
		private void AddItem(Project Project) {
			ListCell item = new ListCell(), v;
			PictureBox p = new PictureBox();
			p.Width = p.Height = listGrid.ItemHeight - 2;
			p.Image = imageList.Images[0];

			item.IsHeader = false;
			item.SetText("");
			item.TextAlignment = StringAlignment.Center;
			item.Tag = Project;

			// The Name column shows Prefix, and Comparer_Name sorts on Prefix as well.
			v = new ListCell(Project.Prefix);
			v.Alignment = HorizontalAlignment.Left;
			v.Selectable = true;
			item.AddSubitem(v);

			v = new ListCell(Project.Version);
			v.Alignment = HorizontalAlignment.Left;
			item.AddSubitem(v);

            // Literal English text, not taken from the language dictionary.
            v = new ListCell(Project.Checkedout ? "Yes" : "No");
			v.Alignment = HorizontalAlignment.Left;
			item.AddSubitem(v);

			v = new ListCell(Project.CheckedoutUser);
			v.Alignment = HorizontalAlignment.Left;
			item.AddSubitem(v);

			// "g" gives the current culture's short date with short time; Comparer_LastModified
			// sorts on the DateTime itself, not on this text.
			v = new ListCell(Project.LastModified.ToString("g"));
			v.Alignment = HorizontalAlignment.Left;
			item.AddSubitem(v);

			// Empty cell for the trailing column.
			v = new ListCell("");
			v.Alignment = HorizontalAlignment.Left;
			item.AddSubitem(v);

			listGrid.AddItem(item);
			item.AddControl(p);
		}
		#endregion
		
		#region Comparers

		/// <summary>
		/// Replaces the designer's English captions and sets the header fields from Global.lang's
		/// dictionary; when Global.lang is null nothing here changes.
		/// </summary>
		private void SetLanguage() {
			if (Global.lang!=null) {
				this.Text = Global.lang.HPVDictionary["kFRMOpenCentral"].ToString();
				this.btnOpen.Text = Global.lang.HPVDictionary["kFile_Open"].ToString();
				this.btnOpenFile.Text = Global.lang.HPVDictionary["kFRMOpenCentral_OpenFile"].ToString();
				this.btnCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString();
				this.mName = " " + Global.lang.HPVDictionary["kFRMOpenCentral_Name"].ToString();
				this.mVersion = " " + Global.lang.HPVDictionary["kFRMOpenCentral_Version"].ToString();
				this.mCheckedOut = " " + Global.lang.HPVDictionary["kFRMOpenCentral_CheckedOut"].ToString();
				this.mCheckedOutBy = " " + Global.lang.HPVDictionary["kFRMOpenCentral_CheckedOutBy"].ToString();
				this.mLastModified = " " + Global.lang.HPVDictionary["kFRMOpenCentral_LastModified"].ToString();
			}
		}
		#endregion
	}
		
	/// <summary>
	/// Ascending compares x to y and descending swaps the arguments; both sides are lowercased
	/// Prefix values, so case does not affect the order.
	/// </summary>
	public class Comparer_Name : CellComparer{
		public override int Compare(System.Object x, System.Object y) {
			int res = 0;

			res = (Order == SortOrder.Ascending) ? 
				(((Project)((ListCell)x).Tag)).Prefix.ToLower().CompareTo(((Project)((ListCell)y).Tag).Prefix.ToLower()) : 
				(((Project)((ListCell)y).Tag)).Prefix.ToLower().CompareTo(((Project)((ListCell)x).Tag).Prefix.ToLower());
			
			return res;
		}
	}

	/// <summary>
	/// Compares the DateTime values, so the order is chronological rather than by the displayed
	/// text.
	/// </summary>
	public class Comparer_LastModified : CellComparer{
		public override int Compare(System.Object x, System.Object y) {
			int res = 0;

			res = (Order == SortOrder.Ascending) ? 
				((Project)((ListCell)x).Tag).LastModified.CompareTo(((Project)((ListCell)y).Tag).LastModified) : 
				((Project)((ListCell)y).Tag).LastModified.CompareTo(((Project)((ListCell)x).Tag).LastModified);
			
			return res;
		}
	}

	/// <summary>
	/// Versions compare as lowercased text, so "10" sorts before "9" when ascending.
	/// </summary>
	public class Comparer_Version : CellComparer{
		public override int Compare(System.Object x, System.Object y) {
			int res = 0;

			res = (Order == SortOrder.Ascending) ? 
				(((Project)((ListCell)x).Tag)).Version.ToLower().CompareTo(((Project)((ListCell)y).Tag).Version.ToLower()) : 
				(((Project)((ListCell)y).Tag)).Version.ToLower().CompareTo(((Project)((ListCell)x).Tag).Version.ToLower());
			
			return res;
		}
	}

	/// <summary>
	/// Compares the bool flags, and false sorts before true, so ascending lists projects that are
	/// not checked out first.
	/// </summary>
	public class Comparer_CheckedOut : CellComparer{
		public override int Compare(System.Object x, System.Object y) {
			int res = 0;

			res = (Order == SortOrder.Ascending) ? 
				((Project)((ListCell)x).Tag).Checkedout.CompareTo(((Project)((ListCell)y).Tag).Checkedout) : 
				((Project)((ListCell)y).Tag).Checkedout.CompareTo(((Project)((ListCell)x).Tag).Checkedout);
			
			return res;
		}
	}

	/// <summary>
	/// The same lowercased text comparison as Comparer_Name, applied to CheckedoutUser.
	/// </summary>
	public class Comparer_CheckedOutUser : CellComparer{
		public override int Compare(System.Object x, System.Object y) {
			int res = 0;
			res = (Order == SortOrder.Ascending) ? 
				(((Project)((ListCell)x).Tag)).CheckedoutUser.ToLower().CompareTo(((Project)((ListCell)y).Tag).CheckedoutUser.ToLower()) : 
				(((Project)((ListCell)y).Tag)).CheckedoutUser.ToLower().CompareTo(((Project)((ListCell)x).Tag).CheckedoutUser.ToLower());
			
			return res;
		}
	}
}
