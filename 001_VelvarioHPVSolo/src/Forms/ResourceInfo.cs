/*
 * Shows a read-only dialog describing one project resource across four tabs: general details, cost
 * rate tables, notes and custom fields. The constructor first picks the opening tab. Only when the
 * passed object is a Resource does it copy that resource's fields into read-only text boxes and
 * fill each GridPanel with a header plus an item collection built from the resource. SetLanguage
 * runs last and replaces the designer's English captions with localized strings, so it has to
 * follow InitializeComponent. Every Close button returns DialogResult.OK, and the General tab's
 * button also acts as the form's cancel button, so Escape closes the dialog too.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Sources.Controls;
namespace Velvario.HPV_Solo.Forms
{
	/// <summary>
	/// Description résumée de ResourceInfo.
	/// </summary>
	public class ResourceInfo : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;
        private TabControl TabControl;
		//Tabulations
		private TabPage tabPageGeneral;
		private TabPage tabPageCosts;
		private TabPage tabPageNotes;
		private TabPage tabPageCustomFields;

		//Global
		private Label lblGeneralBookingType;
        private Label lblGeneralWinAccount;
        private Label lblGeneralEmail;
        private Label lblGeneralResource;
        private Label lblGeneralMaterialLabel;
        private Label lblGeneralType;
        private Label lblGeneralCode;
        private Label lblGeneralGroup;
        private Label lblGeneralInitials;
		//Resource availability
		private Label lblGeneralDefaultAssignment;
        private Label lblGeneralResourceAvailability;
		private TextBox txtGeneralMaterial;
		private TextBox txtGeneralType;
		private TextBox txtGeneralCode;
		private TextBox txtGeneralGroup;
		private TextBox txtGeneralInitials;
		private TextBox txtGeneralBookingType;
        private TextBox txtGeneralWinAccount;
        private TextBox txtGeneralEmail;
        private TextBox txtGeneralResource;
		private TextBox txtGeneralDefaultAssignment;
		private CheckBox chkGeneralInactive;
		private CheckBox chkGeneralGeneric;
		private CheckBox chkGeneralBudget;
        private GridPanel grdGeneral;
		private Button btnGeneralClose;
        private HorizontalLine LineGeneral;

        private Label lblCostResource;
        private Label lblCostText;
        private Label lblCostAccrual;
        private TextBox txtCostResource;
        private TextBox txtCostAccrual;
        private TabControl tabCostInner;
        private TabPage tabCostA;
        private TabPage tabCostB;
        private TabPage tabCostC;
        private TabPage tabCostD;
        private TabPage tabCostE;
        private GridPanel grdCostA;
        private GridPanel grdCostB;
        private GridPanel grdCostC;
        private GridPanel grdCostD;
        private GridPanel grdCostE;
        private Button btnCostClose;
        private HorizontalLine LineCost1;
        private HorizontalLine LineCost2;

        private Label lblNotesResource;
        private Label lblNotes;
        private TextBox txtNotesResource;
        private RichTextBox rtbNotesText;
        private Button btnNotesClose;
        private HorizontalLine LineNotes;

        private Label lblCustomResource;
        private Label lblCustomField;
        private TextBox txtCustomResource;
        private GridPanel grdCustom;
        private Button btnCustomClose;
        private HorizontalLine LineCustom;

        
        /// <summary>
        /// Opens the dialog on the General tab by delegating to the two-argument constructor with
        /// the item passed through unchanged.
        /// </summary>
        public ResourceInfo(object mItem)
            : this(mItem, ResourceInfoEnum.General)
        {  }
        /// <summary>
        /// Builds the controls, selects the requested tab, populates every tab from the resource
        /// and then localizes all captions; the item is typed as object so callers can pass
        /// anything, but only a Resource fills the tabs.
        /// </summary>
        public ResourceInfo(object mItem, ResourceInfoEnum mDefaultTabActive)
		{
			InitializeComponent();
			// These grid settings are applied before any data is assigned, so they are in place
			// when the custom field items arrive at the end of the constructor.
			grdCustom.ShowBackGround = true;
			grdCustom.ItemsAutoSize = true;
			// Each of these four assignments keeps the current selection unless its enum value
			// matches, so at most one of them changes the tab. For example, Notes leaves the first
			// two unchanged, selects tabPageNotes on the third, and the fourth keeps it; a value
			// matching none leaves the designer's SelectedIndex 0, which is General.
			TabControl.SelectedTab = mDefaultTabActive == ResourceInfoEnum.General ? tabPageGeneral : TabControl.SelectedTab;
            TabControl.SelectedTab = mDefaultTabActive == ResourceInfoEnum.Cost ? tabPageCosts : TabControl.SelectedTab;
            TabControl.SelectedTab = mDefaultTabActive == ResourceInfoEnum.Notes ? tabPageNotes : TabControl.SelectedTab;
            TabControl.SelectedTab = mDefaultTabActive == ResourceInfoEnum.CustomField ? tabPageCustomFields : TabControl.SelectedTab;
			// When mItem is not a Resource, every text box and grid stays empty and only the
			// localized captions are applied.
			if(mItem is Resource)
			{
				Resource mylocalResource = mItem as Resource;
				string colMaterial = "";
                string colAvailableFrom = Global.app.Lang.ValueForKey("RESOURCE_AVAILABLE_FROM");
                string colAvailableTo = Global.app.Lang.ValueForKey("RESOURCE_AVAILABLE_TO");
                string colUnit = Global.app.Lang.ValueForKey("kReports_Simple_Units");

				//Construction du Tab General
                txtGeneralBookingType.Text = mylocalResource.BookingType == null ? Global.lang.ValueForKey("kDate_NotAvailable") : mylocalResource.BookingType.ToString();
				txtGeneralCode.Text = mylocalResource.Code;
				// The default assignment box is always left blank, whatever the resource holds.
				txtGeneralDefaultAssignment.Text = "";
				txtGeneralEmail.Text = mylocalResource.EmailAddress;
				txtGeneralGroup.Text = mylocalResource.Group;
				txtGeneralInitials.Text = mylocalResource.Initials;
				txtGeneralMaterial.Text = mylocalResource.MaterialLabel;
				txtGeneralResource.Text = mylocalResource.Name;
				txtGeneralType.Text = mylocalResource.Type.ToString();
				txtGeneralWinAccount.Text = mylocalResource.WindowsUserAccount;
				
				// The three flags are always shown unchecked; the designer sets AutoCheck to
				// false, so the user cannot toggle them either.
				chkGeneralBudget.Checked = false;
				chkGeneralGeneric.Checked = false;
				chkGeneralInactive.Checked = false;

				// A fresh Header is attached before AddColumn is called, so the four columns
				// (widths 25, 93, 93 and 57) are added to this new header.
				grdGeneral.Header = new Header();
                grdGeneral.AddColumn(new GridColumn(25, colMaterial));
                grdGeneral.AddColumn(new GridColumn(93, colAvailableFrom));
                grdGeneral.AddColumn(new GridColumn(93, colAvailableTo));
                grdGeneral.AddColumn(new GridColumn(57, colUnit));
				grdGeneral.RowMaxCount = 500;
				grdGeneral.VisibleRows = 6;

				// The availability grid receives a collection holding a single GeneralItem built
				// from the resource.
				GeneralTab myGeneralTab = new GeneralTab();
				GeneralItem myGeneralItems = new GeneralItem(mylocalResource);
				myGeneralTab.Add(myGeneralItems);
				grdGeneral.Items = myGeneralTab;
				//Construction du Tab Costs
				Header myCostHeader = new Header();
				string colCostVersion = "";
                string colCostDate = Global.app.Lang.ValueForKey("kResouceInfo_EfectiveDate");
                string colCostStd = Global.app.Lang.ValueForKey("RESOURCE_STANDARD_RATE");
                string colCostOvt = Global.app.Lang.ValueForKey("RESOURCE_OVERTIME_RATE");
                string colCostUse = Global.app.Lang.ValueForKey("kResouceInfo_PerUseCost");
				txtCostResource.Text = mylocalResource.Name;
				txtCostAccrual.Text = mylocalResource.AccrueAt.ToString();
				myCostHeader.Add(new GridColumn(25, colCostVersion));
                myCostHeader.Add(new GridColumn(88, colCostDate));
                myCostHeader.Add(new GridColumn(99, colCostStd));
                myCostHeader.Add(new GridColumn(99, colCostOvt));
                myCostHeader.Add(new GridColumn(98, colCostUse));

				// Only the inner tab matching the resource's cost rate table gets its title
				// extended with the localized default text in parentheses, so table B would read
				// "B(...)" while the other four keep their plain letters. A1 and A2 both mark tab
				// A, and a value outside these cases changes no title.
				switch(mylocalResource.CostRateTable.CostRateTable)
				{
					case MPPCostRateTableEnum.A1:
					case MPPCostRateTableEnum.A2:
                        tabCostA.Text = string.Format("{0}({1})"
                                                        , Global.lang.ValueForKey("kResouceInfo_A")
                                                        , Global.lang.ValueForKey("kTools_Options_View_DateDefault"));
						TabControl.TabIndex = 0;
						break;
					case MPPCostRateTableEnum.B:
                        tabCostB.Text = string.Format("{0}({1})"
                                                        , Global.lang.ValueForKey("kResouceInfo_B")
                                                        , Global.lang.ValueForKey("kTools_Options_View_DateDefault"));
						TabControl.TabIndex = 1;
						break;
					case MPPCostRateTableEnum.C:
                        tabCostC.Text = string.Format("{0}({1})"
                                                        , Global.lang.ValueForKey("kResouceInfo_C")
                                                        , Global.lang.ValueForKey("kTools_Options_View_DateDefault"));
						TabControl.TabIndex = 2;
						break;
					case MPPCostRateTableEnum.D:
                        tabCostD.Text = string.Format("{0}({1})"
                                                        , Global.lang.ValueForKey("kResouceInfo_D")
                                                        , Global.lang.ValueForKey("kTools_Options_View_DateDefault"));
						TabControl.TabIndex = 3;
						break;
					case MPPCostRateTableEnum.E:
                        tabCostE.Text = string.Format("{0}({1})"
                                                        , Global.lang.ValueForKey("kResouceInfo_E")
                                                        , Global.lang.ValueForKey("kTools_Options_View_DateDefault"));
						TabControl.TabIndex = 4;
						break;
				}
				//Resource A
				grdCostA.Header = myCostHeader;
				grdCostA.RowMaxCount = 500;
				grdCostA.VisibleRows = 7;
				CostATab myATab = new CostATab();
				CostItem myCostItemA = new CostItem(mylocalResource);
				myATab.Add(myCostItemA);
				grdCostA.Items = myATab;
				//Resource B
				grdCostB.Header = myCostHeader;
				grdCostB.RowMaxCount = 500;
				grdCostB.VisibleRows = 7;
				CostBTab myBTab = new CostBTab();
				CostItem myCostItemB = new CostItem(mylocalResource);
				myBTab.Add(myCostItemB);
				grdCostB.Items = myBTab;
				//Resource C
				grdCostC.Header = myCostHeader;
				grdCostC.RowMaxCount = 500;
				grdCostC.VisibleRows = 7;
				CostCTab myCTab = new CostCTab();
				CostItem myCostItemC = new CostItem(mylocalResource);
				myCTab.Add(myCostItemC);
				grdCostC.Items = myCTab;
				//Resource D
				grdCostD.Header = myCostHeader;
				grdCostD.RowMaxCount = 500;
				grdCostD.VisibleRows = 7;
				CostDTab myDTab = new CostDTab();
				CostItem myCostItemD = new CostItem(mylocalResource);
				myDTab.Add(myCostItemD);
				grdCostD.Items = myDTab;
				//Resource E
				grdCostE.Header = myCostHeader;
				grdCostE.RowMaxCount = 500;
				grdCostE.VisibleRows = 7;
				CostETab myETab = new CostETab();
				CostItem myCostItemE = new CostItem(mylocalResource);
				myETab.Add(myCostItemE);
				grdCostE.Items = myETab;
				//Construction du Tab Notes
				rtbNotesText.Rtf = mylocalResource.Notes;
				txtNotesResource.Text = mylocalResource.Name;
				//Construction du Tab Custom Fields
                string colCustomVersion = "";
                string colCustomName = Global.app.Lang.ValueForKey("kTaskInfo_CustomFieldName");
                string colCustomValue = Global.app.Lang.ValueForKey("kTaskInfo_Value");
				Header myCustomHeader = new Header();
				txtCustomResource.Text = mylocalResource.Name;
				grdCustom.Header = myCustomHeader;
                grdCustom.AddColumn(new GridColumn(0, colCustomVersion));
                grdCustom.AddColumn(new GridColumn(382, colCustomName));
                grdCustom.AddColumn(new GridColumn(120, colCustomValue));
				grdCustom.RowMaxCount = 500;
				grdCustom.VisibleRows = 12;
				CustomFieldTab myCustomFieldTab = new CustomFieldTab();
				// Walks every resource column title of the currently open file to find the custom
				// fields to list.
				foreach(ColumnTitle myTitle in Global.app.mFile.ColumnsResourceTitle)
				{
					// A title is listed only when it is flagged as custom and its ID differs from
					// its UID; all other titles are skipped.
					if(myTitle.HasCustom && myTitle.ID != myTitle.UID)
					{
						string Name = myTitle.DisplayName;
						// The displayed value is the resource's field text for that ID, formatted
						// with the file's default date option and the current language.
						string Value = mylocalResource.GetResourceFieldText(myTitle.ID
																			,Global.app.mFile.OptionsViewDate.Default
																			,Global.app.Lang
																			);
						CustomFieldItems myCustomField = new CustomFieldItems(
																				myTitle.ID
																				,""
																				,Name
																				,Value);
						myCustomFieldTab.Add(myCustomField);
					}
				}
				// Sorting happens once, after every item has been collected, so the grid receives
				// the list already ordered by CustomFieldItemComparer.
				myCustomFieldTab.Sort(new CustomFieldItemComparer());
				grdCustom.Items = myCustomFieldTab;
				
			}
			// Called with true so the localized captions always overwrite the designer's English
			// text; the inner cost tab titles set above are not touched here.
			SetLanguage(true);
		}
		/// <summary>
		/// Assigns localized text to the form title, the four outer tab pages, every label, check
		/// box and Close button, and the first cost separator line.
		/// </summary>
		public void SetLanguage(bool ByPass)
		{
			// The block runs whenever ByPass is true; with false it runs only when Global.Language
			// is not "En", leaving the designer's English captions in place otherwise.
			if(ByPass ||!ByPass && Global.Language != "En")
			{
				this.Text = Global.lang.ValueForKey("kFRMResourceInfo");
				// Outer tabs are addressed by position, so these four lines rely on the
				// Controls.Add order in InitializeComponent (General, Costs, Notes, Custom
				// Fields); reordering the pages there would put the titles on the wrong tabs.
				TabControl.TabPages[0].Text = Global.lang.ValueForKey("kFRMProperties_General");
				TabControl.TabPages[1].Text = Global.lang.ValueForKey("kTable_Cost");
				TabControl.TabPages[2].Text = Global.lang.ValueForKey("kFRMTaskInfo_Notes");
				TabControl.TabPages[3].Text = Global.lang.ValueForKey("kFRMReports_Custom");
				lblGeneralBookingType.Text = string.Format("{0}:", Global.lang.ValueForKey("TASK_BOOKING_TYPE"));
				lblGeneralCode.Text = string.Format("{0}:", Global.lang.ValueForKey("kResourceFieldColumn_Code"));
				lblGeneralDefaultAssignment.Text = string.Format("{0} {1}:", Global.lang.ValueForKey("kTools_Options_View_DateDefault"), Global.lang.ValueForKey("kTaskInfo_AssignmentOwner"));
				lblGeneralEmail.Text = Global.lang.ValueForKey("kResourceInfo_Email");
				lblGeneralGroup.Text = string.Format("{0}:", Global.lang.ValueForKey("kResourceFieldColumn_Group"));
				lblGeneralInitials.Text = string.Format("{0}:", Global.lang.ValueForKey("kResourceFieldColumn_Initials"));
				lblGeneralMaterialLabel.Text = string.Format("{0}:", Global.lang.ValueForKey("kResourceFieldColumn_MaterialLabel"));
				lblGeneralResource.Text = Global.lang.ValueForKey("kResourceFieldColumn_ResourceName");
				lblGeneralResourceAvailability.Text = Global.lang.ValueForKey("kResouceInfo_ResourceAvailability");
				lblGeneralType.Text = string.Format("{0}:", Global.lang.ValueForKey("kResourceFieldColumn_Type"));
				lblGeneralWinAccount.Text = Global.lang.ValueForKey("kResourceInfo_WindowsAccount");
				chkGeneralBudget.Text = Global.lang.ValueForKey("RESOURCE_BUDGET");
				chkGeneralGeneric.Text = Global.lang.ValueForKey("RESOURCE_GENERIC");
				chkGeneralInactive.Text = Global.lang.ValueForKey("RESOURCE_INACTIVE");
				btnGeneralClose.Text = Global.lang.ValueForKey("kFile_Close");
				lblCostResource.Text = Global.lang.ValueForKey("kFRMResourceInfo_Name");
				lblCostAccrual.Text = Global.lang.ValueForKey("kResouceInfo_CostAccrual");
				lblCostText.Text = Global.lang.ValueForKey("kResouceInfo_Rates");
				LineCost1.Text = Global.lang.ValueForKey("kResouceInfo_CostRate");
				btnCostClose.Text = Global.lang.ValueForKey("kFile_Close");
				// Assigned after the indexed TabPages[2] line, so this key's text is the one the
				// Notes tab finally shows.
				tabPageNotes.Text = Global.lang.ValueForKey("kFRMResourceInfo_Notes");
				lblNotes.Text = Global.lang.ValueForKey("kFRMResourceInfo_Notes_Notes");
				lblNotesResource.Text = Global.lang.ValueForKey("kFRMResourceInfo_Name");
				btnNotesClose.Text = Global.lang.ValueForKey("kFile_Close");
				lblCustomResource.Text = Global.lang.ValueForKey("kFRMResourceInfo_Name");
				lblCustomField.Text = Global.lang.ValueForKey("kInfo_CustomFields");
				btnCustomClose.Text = Global.lang.ValueForKey("kFile_Close");
			}
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the components container; base.Dispose runs in
			// both the explicit and finalizer paths so the form's own resources are always freed.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            TabControl = new TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.btnGeneralClose = new System.Windows.Forms.Button();
            this.LineGeneral = new HorizontalLine();
            this.grdGeneral = new GridPanel();
            this.lblGeneralResourceAvailability = new System.Windows.Forms.Label();
            this.chkGeneralInactive = new System.Windows.Forms.CheckBox();
            this.chkGeneralBudget = new System.Windows.Forms.CheckBox();
            this.chkGeneralGeneric = new System.Windows.Forms.CheckBox();
            this.txtGeneralMaterial = new System.Windows.Forms.TextBox();
            this.txtGeneralType = new System.Windows.Forms.TextBox();
            this.txtGeneralCode = new System.Windows.Forms.TextBox();
            this.txtGeneralGroup = new System.Windows.Forms.TextBox();
            this.txtGeneralInitials = new System.Windows.Forms.TextBox();
            this.txtGeneralDefaultAssignment = new System.Windows.Forms.TextBox();
            this.txtGeneralBookingType = new System.Windows.Forms.TextBox();
            this.txtGeneralWinAccount = new System.Windows.Forms.TextBox();
            this.txtGeneralEmail = new System.Windows.Forms.TextBox();
            this.txtGeneralResource = new System.Windows.Forms.TextBox();
            this.lblGeneralMaterialLabel = new System.Windows.Forms.Label();
            this.lblGeneralDefaultAssignment = new System.Windows.Forms.Label();
            this.lblGeneralBookingType = new System.Windows.Forms.Label();
            this.lblGeneralType = new System.Windows.Forms.Label();
            this.lblGeneralWinAccount = new System.Windows.Forms.Label();
            this.lblGeneralCode = new System.Windows.Forms.Label();
            this.lblGeneralGroup = new System.Windows.Forms.Label();
            this.lblGeneralEmail = new System.Windows.Forms.Label();
            this.lblGeneralInitials = new System.Windows.Forms.Label();
            this.lblGeneralResource = new System.Windows.Forms.Label();
            
            this.tabPageCosts = new System.Windows.Forms.TabPage();
            this.txtCostAccrual = new System.Windows.Forms.TextBox();
            this.tabCostInner = new System.Windows.Forms.TabControl();
            this.tabCostA = new System.Windows.Forms.TabPage();
            this.tabCostB = new System.Windows.Forms.TabPage();
            this.tabCostC = new System.Windows.Forms.TabPage();
            this.tabCostD = new System.Windows.Forms.TabPage();
            this.tabCostE = new System.Windows.Forms.TabPage();
            this.grdCostA = new GridPanel();
            this.grdCostB = new GridPanel();
            this.grdCostC = new GridPanel();
            this.grdCostD = new GridPanel();
            this.grdCostE = new GridPanel();
            this.lblCostText = new System.Windows.Forms.Label();
            this.lblCostAccrual = new System.Windows.Forms.Label();
            this.btnCostClose = new System.Windows.Forms.Button();
            this.txtCostResource = new System.Windows.Forms.TextBox();
            this.lblCostResource = new System.Windows.Forms.Label();
            this.LineCost1 = new HorizontalLine();
            this.LineCost2 = new HorizontalLine();
            this.tabPageNotes = new System.Windows.Forms.TabPage();
            this.btnNotesClose = new System.Windows.Forms.Button();
            this.lblNotesResource = new System.Windows.Forms.Label();
            this.rtbNotesText = new System.Windows.Forms.RichTextBox();
            this.lblNotes = new System.Windows.Forms.Label();
            this.txtNotesResource = new System.Windows.Forms.TextBox();
            this.LineNotes = new HorizontalLine();
            this.tabPageCustomFields = new System.Windows.Forms.TabPage();
            this.grdCustom = new GridPanel();
            this.lblCustomField = new System.Windows.Forms.Label();
            this.btnCustomClose = new System.Windows.Forms.Button();
            this.lblCustomResource = new System.Windows.Forms.Label();
            this.txtCustomResource = new System.Windows.Forms.TextBox();
            this.LineCustom = new HorizontalLine();
            TabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageCosts.SuspendLayout();
            this.tabCostInner.SuspendLayout();
            this.tabCostA.SuspendLayout();
            this.tabCostB.SuspendLayout();
            this.tabCostC.SuspendLayout();
            this.tabCostD.SuspendLayout();
            this.tabCostE.SuspendLayout();
            this.tabPageNotes.SuspendLayout();
            this.tabPageCustomFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            TabControl.Controls.Add(this.tabPageGeneral);
            TabControl.Controls.Add(this.tabPageCosts);
            TabControl.Controls.Add(this.tabPageNotes);
            TabControl.Controls.Add(this.tabPageCustomFields);
            TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            TabControl.Location = new System.Drawing.Point(0, 0);
            TabControl.Name = "TabControl";
            TabControl.SelectedIndex = 0;
            TabControl.Size = new System.Drawing.Size(562, 399);
            TabControl.TabIndex = 7;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.btnGeneralClose);
            this.tabPageGeneral.Controls.Add(this.LineGeneral);
            this.tabPageGeneral.Controls.Add(this.grdGeneral);
            this.tabPageGeneral.Controls.Add(this.lblGeneralResourceAvailability);
            this.tabPageGeneral.Controls.Add(this.chkGeneralInactive);
            this.tabPageGeneral.Controls.Add(this.chkGeneralBudget);
            this.tabPageGeneral.Controls.Add(this.chkGeneralGeneric);
            this.tabPageGeneral.Controls.Add(this.txtGeneralMaterial);
            this.tabPageGeneral.Controls.Add(this.txtGeneralType);
            this.tabPageGeneral.Controls.Add(this.txtGeneralCode);
            this.tabPageGeneral.Controls.Add(this.txtGeneralGroup);
            this.tabPageGeneral.Controls.Add(this.txtGeneralInitials);
            this.tabPageGeneral.Controls.Add(this.txtGeneralDefaultAssignment);
            this.tabPageGeneral.Controls.Add(this.txtGeneralBookingType);
            this.tabPageGeneral.Controls.Add(this.txtGeneralWinAccount);
            this.tabPageGeneral.Controls.Add(this.txtGeneralEmail);
            this.tabPageGeneral.Controls.Add(this.txtGeneralResource);
            this.tabPageGeneral.Controls.Add(this.lblGeneralMaterialLabel);
            this.tabPageGeneral.Controls.Add(this.lblGeneralDefaultAssignment);
            this.tabPageGeneral.Controls.Add(this.lblGeneralBookingType);
            this.tabPageGeneral.Controls.Add(this.lblGeneralType);
            this.tabPageGeneral.Controls.Add(this.lblGeneralWinAccount);
            this.tabPageGeneral.Controls.Add(this.lblGeneralCode);
            this.tabPageGeneral.Controls.Add(this.lblGeneralGroup);
            this.tabPageGeneral.Controls.Add(this.lblGeneralEmail);
            this.tabPageGeneral.Controls.Add(this.lblGeneralInitials);
            this.tabPageGeneral.Controls.Add(this.lblGeneralResource);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Size = new System.Drawing.Size(554, 373);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            // 
            // btnGeneralClose
            // 
            this.btnGeneralClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnGeneralClose.Location = new System.Drawing.Point(471, 347);
            this.btnGeneralClose.Name = "btnGeneralClose";
            this.btnGeneralClose.Size = new System.Drawing.Size(75, 23);
            this.btnGeneralClose.TabIndex = 10;
            this.btnGeneralClose.Text = "Close";
            this.btnGeneralClose.UseVisualStyleBackColor = true;
            // 
            // LineGeneral
            // 
            this.LineGeneral.Location = new System.Drawing.Point(12, 340);
            this.LineGeneral.Name = "LineGeneral";
            this.LineGeneral.Size = new System.Drawing.Size(534, 2);
            this.LineGeneral.TabIndex = 9;
            // 
            // grdGeneral
            // 
            this.grdGeneral.Cursor = System.Windows.Forms.Cursors.Cross;
            this.grdGeneral.Header = null;
            this.grdGeneral.Items = null;
            this.grdGeneral.Location = new System.Drawing.Point(21, 201);
            this.grdGeneral.Name = "grdGeneral";
            this.grdGeneral.RowMaxCount = 0;
            this.grdGeneral.SelectedHeader = 1;
            this.grdGeneral.SelectedIndex = 0;
            this.grdGeneral.Size = new System.Drawing.Size(316, 133);
            this.grdGeneral.TabIndex = 8;
            this.grdGeneral.VisibleRows = 0;
            // 
            // lblGeneralResourceAvailability
            // 
            this.lblGeneralResourceAvailability.AutoSize = true;
            this.lblGeneralResourceAvailability.Location = new System.Drawing.Point(8, 173);
            this.lblGeneralResourceAvailability.Name = "lblGeneralResourceAvailability";
            this.lblGeneralResourceAvailability.Size = new System.Drawing.Size(105, 13);
            this.lblGeneralResourceAvailability.TabIndex = 7;
            this.lblGeneralResourceAvailability.Text = "Resource Availability";
            // 
            // chkGeneralInactive
            // 
            this.chkGeneralInactive.AutoCheck = false;
            this.chkGeneralInactive.AutoSize = true;
            this.chkGeneralInactive.Location = new System.Drawing.Point(395, 173);
            this.chkGeneralInactive.Name = "chkGeneralInactive";
            this.chkGeneralInactive.Size = new System.Drawing.Size(64, 17);
            this.chkGeneralInactive.TabIndex = 6;
            this.chkGeneralInactive.Text = "Inactive";
            this.chkGeneralInactive.UseVisualStyleBackColor = true;
            // 
            // chkGeneralBudget
            // 
            this.chkGeneralBudget.AutoCheck = false;
            this.chkGeneralBudget.AutoSize = true;
            this.chkGeneralBudget.Location = new System.Drawing.Point(471, 147);
            this.chkGeneralBudget.Name = "chkGeneralBudget";
            this.chkGeneralBudget.Size = new System.Drawing.Size(60, 17);
            this.chkGeneralBudget.TabIndex = 6;
            this.chkGeneralBudget.Text = "Budget";
            this.chkGeneralBudget.UseVisualStyleBackColor = true;
            // 
            // chkGeneralGeneric
            // 
            this.chkGeneralGeneric.AutoCheck = false;
            this.chkGeneralGeneric.AutoSize = true;
            this.chkGeneralGeneric.Location = new System.Drawing.Point(395, 147);
            this.chkGeneralGeneric.Name = "chkGeneralGeneric";
            this.chkGeneralGeneric.Size = new System.Drawing.Size(63, 17);
            this.chkGeneralGeneric.TabIndex = 6;
            this.chkGeneralGeneric.Text = "Generic";
            this.chkGeneralGeneric.UseVisualStyleBackColor = true;
            // 
            // txtGeneralMaterial
            // 
            this.txtGeneralMaterial.BackColor = System.Drawing.SystemColors.Window;
            this.txtGeneralMaterial.Location = new System.Drawing.Point(395, 118);
            this.txtGeneralMaterial.Name = "txtGeneralMaterial";
            this.txtGeneralMaterial.ReadOnly = true;
            this.txtGeneralMaterial.Size = new System.Drawing.Size(151, 20);
            this.txtGeneralMaterial.TabIndex = 5;
            // 
            // txtGeneralType
            // 
            this.txtGeneralType.BackColor = System.Drawing.SystemColors.Window;
            this.txtGeneralType.Location = new System.Drawing.Point(395, 92);
            this.txtGeneralType.Name = "txtGeneralType";
            this.txtGeneralType.ReadOnly = true;
            this.txtGeneralType.Size = new System.Drawing.Size(151, 20);
            this.txtGeneralType.TabIndex = 5;
            // 
            // txtGeneralCode
            // 
            this.txtGeneralCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtGeneralCode.Location = new System.Drawing.Point(395, 66);
            this.txtGeneralCode.Name = "txtGeneralCode";
            this.txtGeneralCode.ReadOnly = true;
            this.txtGeneralCode.Size = new System.Drawing.Size(151, 20);
            this.txtGeneralCode.TabIndex = 5;
            // 
            // txtGeneralGroup
            // 
            this.txtGeneralGroup.BackColor = System.Drawing.SystemColors.Window;
            this.txtGeneralGroup.Location = new System.Drawing.Point(395, 40);
            this.txtGeneralGroup.Name = "txtGeneralGroup";
            this.txtGeneralGroup.ReadOnly = true;
            this.txtGeneralGroup.Size = new System.Drawing.Size(151, 20);
            this.txtGeneralGroup.TabIndex = 5;
            // 
            // txtGeneralInitials
            // 
            this.txtGeneralInitials.BackColor = System.Drawing.SystemColors.Window;
            this.txtGeneralInitials.Location = new System.Drawing.Point(395, 14);
            this.txtGeneralInitials.Name = "txtGeneralInitials";
            this.txtGeneralInitials.ReadOnly = true;
            this.txtGeneralInitials.Size = new System.Drawing.Size(151, 20);
            this.txtGeneralInitials.TabIndex = 5;
            // 
            // txtGeneralDefaultAssignment
            // 
            this.txtGeneralDefaultAssignment.BackColor = System.Drawing.SystemColors.Window;
            this.txtGeneralDefaultAssignment.Location = new System.Drawing.Point(146, 144);
            this.txtGeneralDefaultAssignment.Name = "txtGeneralDefaultAssignment";
            this.txtGeneralDefaultAssignment.ReadOnly = true;
            this.txtGeneralDefaultAssignment.Size = new System.Drawing.Size(135, 20);
            this.txtGeneralDefaultAssignment.TabIndex = 5;
            // 
            // txtGeneralBookingType
            // 
            this.txtGeneralBookingType.BackColor = System.Drawing.SystemColors.Window;
            this.txtGeneralBookingType.Location = new System.Drawing.Point(130, 92);
            this.txtGeneralBookingType.Name = "txtGeneralBookingType";
            this.txtGeneralBookingType.ReadOnly = true;
            this.txtGeneralBookingType.Size = new System.Drawing.Size(151, 20);
            this.txtGeneralBookingType.TabIndex = 5;
            // 
            // txtGeneralWinAccount
            // 
            this.txtGeneralWinAccount.BackColor = System.Drawing.SystemColors.Window;
            this.txtGeneralWinAccount.Location = new System.Drawing.Point(130, 66);
            this.txtGeneralWinAccount.Name = "txtGeneralWinAccount";
            this.txtGeneralWinAccount.ReadOnly = true;
            this.txtGeneralWinAccount.Size = new System.Drawing.Size(151, 20);
            this.txtGeneralWinAccount.TabIndex = 5;
            // 
            // txtGeneralEmail
            // 
            this.txtGeneralEmail.BackColor = System.Drawing.SystemColors.Window;
            this.txtGeneralEmail.Location = new System.Drawing.Point(130, 40);
            this.txtGeneralEmail.Name = "txtGeneralEmail";
            this.txtGeneralEmail.ReadOnly = true;
            this.txtGeneralEmail.Size = new System.Drawing.Size(151, 20);
            this.txtGeneralEmail.TabIndex = 5;
            // 
            // txtGeneralResource
            // 
            this.txtGeneralResource.BackColor = System.Drawing.SystemColors.Window;
            this.txtGeneralResource.Location = new System.Drawing.Point(130, 14);
            this.txtGeneralResource.Name = "txtGeneralResource";
            this.txtGeneralResource.ReadOnly = true;
            this.txtGeneralResource.Size = new System.Drawing.Size(151, 20);
            this.txtGeneralResource.TabIndex = 5;
            // 
            // lblGeneralMaterialLabel
            // 
            this.lblGeneralMaterialLabel.AutoSize = true;
            this.lblGeneralMaterialLabel.Location = new System.Drawing.Point(287, 121);
            this.lblGeneralMaterialLabel.Name = "lblGeneralMaterialLabel";
            this.lblGeneralMaterialLabel.Size = new System.Drawing.Size(72, 13);
            this.lblGeneralMaterialLabel.TabIndex = 4;
            this.lblGeneralMaterialLabel.Text = "Material label:";
            // 
            // lblGeneralDefaultAssignment
            // 
            this.lblGeneralDefaultAssignment.AutoSize = true;
            this.lblGeneralDefaultAssignment.Location = new System.Drawing.Point(8, 147);
            this.lblGeneralDefaultAssignment.Name = "lblGeneralDefaultAssignment";
            this.lblGeneralDefaultAssignment.Size = new System.Drawing.Size(132, 13);
            this.lblGeneralDefaultAssignment.TabIndex = 4;
            this.lblGeneralDefaultAssignment.Text = "Default Assignment Owner";
            // 
            // lblGeneralBookingType
            // 
            this.lblGeneralBookingType.AutoSize = true;
            this.lblGeneralBookingType.Location = new System.Drawing.Point(9, 95);
            this.lblGeneralBookingType.Name = "lblGeneralBookingType";
            this.lblGeneralBookingType.Size = new System.Drawing.Size(72, 13);
            this.lblGeneralBookingType.TabIndex = 4;
            this.lblGeneralBookingType.Text = "Booking type:";
            // 
            // lblGeneralType
            // 
            this.lblGeneralType.AutoSize = true;
            this.lblGeneralType.Location = new System.Drawing.Point(287, 95);
            this.lblGeneralType.Name = "lblGeneralType";
            this.lblGeneralType.Size = new System.Drawing.Size(34, 13);
            this.lblGeneralType.TabIndex = 3;
            this.lblGeneralType.Text = "Type:";
            // 
            // lblGeneralWinAccount
            // 
            this.lblGeneralWinAccount.AutoSize = true;
            this.lblGeneralWinAccount.Location = new System.Drawing.Point(9, 69);
            this.lblGeneralWinAccount.Name = "lblGeneralWinAccount";
            this.lblGeneralWinAccount.Size = new System.Drawing.Size(103, 13);
            this.lblGeneralWinAccount.TabIndex = 3;
            this.lblGeneralWinAccount.Text = "Windows Account...";
            // 
            // lblGeneralCode
            // 
            this.lblGeneralCode.AutoSize = true;
            this.lblGeneralCode.Location = new System.Drawing.Point(287, 69);
            this.lblGeneralCode.Name = "lblGeneralCode";
            this.lblGeneralCode.Size = new System.Drawing.Size(35, 13);
            this.lblGeneralCode.TabIndex = 2;
            this.lblGeneralCode.Text = "Code:";
            // 
            // lblGeneralGroup
            // 
            this.lblGeneralGroup.AutoSize = true;
            this.lblGeneralGroup.Location = new System.Drawing.Point(287, 43);
            this.lblGeneralGroup.Name = "lblGeneralGroup";
            this.lblGeneralGroup.Size = new System.Drawing.Size(39, 13);
            this.lblGeneralGroup.TabIndex = 1;
            this.lblGeneralGroup.Text = "Group:";
            // 
            // lblGeneralEmail
            // 
            this.lblGeneralEmail.AutoSize = true;
            this.lblGeneralEmail.Location = new System.Drawing.Point(9, 43);
            this.lblGeneralEmail.Name = "lblGeneralEmail";
            this.lblGeneralEmail.Size = new System.Drawing.Size(35, 13);
            this.lblGeneralEmail.TabIndex = 1;
            this.lblGeneralEmail.Text = "Email:";
            // 
            // lblGeneralInitials
            // 
            this.lblGeneralInitials.AutoSize = true;
            this.lblGeneralInitials.Location = new System.Drawing.Point(287, 17);
            this.lblGeneralInitials.Name = "lblGeneralInitials";
            this.lblGeneralInitials.Size = new System.Drawing.Size(39, 13);
            this.lblGeneralInitials.TabIndex = 0;
            this.lblGeneralInitials.Text = "Initials:";
            // 
            // lblGeneralResource
            // 
            this.lblGeneralResource.AutoSize = true;
            this.lblGeneralResource.Location = new System.Drawing.Point(9, 17);
            this.lblGeneralResource.Name = "lblGeneralResource";
            this.lblGeneralResource.Size = new System.Drawing.Size(87, 13);
            this.lblGeneralResource.TabIndex = 0;
            this.lblGeneralResource.Text = "Resource Name:";
            // 
            // tabPageCosts
            // 
            this.tabPageCosts.Controls.Add(this.txtCostAccrual);
            this.tabPageCosts.Controls.Add(this.tabCostInner);
            this.tabPageCosts.Controls.Add(this.lblCostText);
            this.tabPageCosts.Controls.Add(this.lblCostAccrual);
            this.tabPageCosts.Controls.Add(this.btnCostClose);
            this.tabPageCosts.Controls.Add(this.txtCostResource);
            this.tabPageCosts.Controls.Add(this.lblCostResource);
            this.tabPageCosts.Controls.Add(this.LineCost1);
            this.tabPageCosts.Controls.Add(this.LineCost2);
            this.tabPageCosts.Location = new System.Drawing.Point(4, 22);
            this.tabPageCosts.Name = "tabPageCosts";
            this.tabPageCosts.Size = new System.Drawing.Size(554, 373);
            this.tabPageCosts.TabIndex = 2;
            this.tabPageCosts.Text = "Costs";
            // 
            // txtCostAccrual
            // 
            this.txtCostAccrual.BackColor = System.Drawing.SystemColors.Window;
            this.txtCostAccrual.Location = new System.Drawing.Point(130,308);
            this.txtCostAccrual.Name = "txtCostAccrual";
            this.txtCostAccrual.ReadOnly = true;
            this.txtCostAccrual.Size = new System.Drawing.Size(100, 20);
            this.txtCostAccrual.TabIndex = 15;
            // 
            // tabCostInner
            // 
            this.tabCostInner.Controls.Add(this.tabCostA);
            this.tabCostInner.Controls.Add(this.tabCostB);
            this.tabCostInner.Controls.Add(this.tabCostC);
            this.tabCostInner.Controls.Add(this.tabCostD);
            this.tabCostInner.Controls.Add(this.tabCostE);
            this.tabCostInner.Location = new System.Drawing.Point(23, 105);
            this.tabCostInner.Name = "tabCostInner";
            this.tabCostInner.SelectedIndex = 0;
            this.tabCostInner.Size = new System.Drawing.Size(445, 188);
            this.tabCostInner.TabIndex = 14;
            // 
            // tabCostA
            // 
            this.tabCostA.Controls.Add(this.grdCostA);
            this.tabCostA.Location = new System.Drawing.Point(4, 22);
            this.tabCostA.Name = "tabCostA";
            this.tabCostA.Padding = new System.Windows.Forms.Padding(3);
            this.tabCostA.Size = new System.Drawing.Size(437, 162);
            this.tabCostA.TabIndex = 0;
            this.tabCostA.Text = "A";
            this.tabCostA.UseVisualStyleBackColor = true;
            // 
            // grdCostA
            // 
            this.grdCostA.Header = null;
            this.grdCostA.Items = null;
            this.grdCostA.Location = new System.Drawing.Point(5, 11);
            this.grdCostA.Name = "grdCostA";
            this.grdCostA.RowMaxCount = 0;
            this.grdCostA.SelectedHeader = 1;
            this.grdCostA.SelectedIndex = 0;
            this.grdCostA.Size = new System.Drawing.Size(426, 145);
            this.grdCostA.TabIndex = 1;
            this.grdCostA.VisibleRows = 0;
            // 
            // tabCostB
            // 
            this.tabCostB.Controls.Add(this.grdCostB);
            this.tabCostB.Location = new System.Drawing.Point(4, 22);
            this.tabCostB.Name = "tabCostB";
            this.tabCostB.Padding = new System.Windows.Forms.Padding(3);
            this.tabCostB.Size = new System.Drawing.Size(437, 162);
            this.tabCostB.TabIndex = 1;
            this.tabCostB.Text = "B";
            this.tabCostB.UseVisualStyleBackColor = true;
            // 
            // grdCostB
            // 
            this.grdCostB.Header = null;
            this.grdCostB.Items = null;
            this.grdCostB.Location = new System.Drawing.Point(5, 11);
            this.grdCostB.Name = "grdCostB";
            this.grdCostB.RowMaxCount = 0;
            this.grdCostB.SelectedHeader = 1;
            this.grdCostB.SelectedIndex = 0;
            this.grdCostB.Size = new System.Drawing.Size(426, 145);
            this.grdCostB.TabIndex = 1;
            this.grdCostB.VisibleRows = 0;
            // 
            // tabCostC
            // 
            this.tabCostC.Controls.Add(this.grdCostC);
            this.tabCostC.Location = new System.Drawing.Point(4, 22);
            this.tabCostC.Name = "tabCostC";
            this.tabCostC.Padding = new System.Windows.Forms.Padding(3);
            this.tabCostC.Size = new System.Drawing.Size(437, 162);
            this.tabCostC.TabIndex = 2;
            this.tabCostC.Text = "C";
            this.tabCostC.UseVisualStyleBackColor = true;
            // 
            // grdCostC
            // 
            this.grdCostC.Header = null;
            this.grdCostC.Items = null;
            this.grdCostC.Location = new System.Drawing.Point(5, 11);
            this.grdCostC.Name = "grdCostC";
            this.grdCostC.RowMaxCount = 0;
            this.grdCostC.SelectedHeader = 1;
            this.grdCostC.SelectedIndex = 0;
            this.grdCostC.Size = new System.Drawing.Size(426, 145);
            this.grdCostC.TabIndex = 1;
            this.grdCostC.VisibleRows = 0;
            // 
            // tabCostD
            // 
            this.tabCostD.Controls.Add(this.grdCostD);
            this.tabCostD.Location = new System.Drawing.Point(4, 22);
            this.tabCostD.Name = "tabCostD";
            this.tabCostD.Padding = new System.Windows.Forms.Padding(3);
            this.tabCostD.Size = new System.Drawing.Size(437, 162);
            this.tabCostD.TabIndex = 3;
            this.tabCostD.Text = "D";
            this.tabCostD.UseVisualStyleBackColor = true;
            // 
            // grdCostD
            // 
            this.grdCostD.Header = null;
            this.grdCostD.Items = null;
            this.grdCostD.Location = new System.Drawing.Point(5, 11);
            this.grdCostD.Name = "grdCostD";
            this.grdCostD.RowMaxCount = 0;
            this.grdCostD.SelectedHeader = 1;
            this.grdCostD.SelectedIndex = 0;
            this.grdCostD.Size = new System.Drawing.Size(426, 145);
            this.grdCostD.TabIndex = 1;
            this.grdCostD.VisibleRows = 0;
            // 
            // tabCostE
            // 
            this.tabCostE.Controls.Add(this.grdCostE);
            this.tabCostE.Location = new System.Drawing.Point(4, 22);
            this.tabCostE.Name = "tabCostE";
            this.tabCostE.Padding = new System.Windows.Forms.Padding(3);
            this.tabCostE.Size = new System.Drawing.Size(437, 162);
            this.tabCostE.TabIndex = 4;
            this.tabCostE.Text = "E";
            this.tabCostE.UseVisualStyleBackColor = true;
            // 
            // grdCostE
            // 
            this.grdCostE.Header = null;
            this.grdCostE.Items = null;
            this.grdCostE.Location = new System.Drawing.Point(5, 11);
            this.grdCostE.Name = "grdCostE";
            this.grdCostE.RowMaxCount = 0;
            this.grdCostE.SelectedHeader = 1;
            this.grdCostE.SelectedIndex = 0;
            this.grdCostE.Size = new System.Drawing.Size(426, 145);
            this.grdCostE.TabIndex = 1;
            this.grdCostE.VisibleRows = 0;
            // 
            // lblCostText
            // 
            this.lblCostText.Location = new System.Drawing.Point(20, 71);
            this.lblCostText.Name = "lblCostText";
            this.lblCostText.Size = new System.Drawing.Size(448, 31);
            this.lblCostText.TabIndex = 13;
            this.lblCostText.Text = "For rates, enter or a percentage increase or decrease from the previous rate.For instance, if a resource's Per Use Cost is reduced by 20%, type -20%";
            // 
            // lblCostAccrual
            // 
            this.lblCostAccrual.AutoSize = true;
            this.lblCostAccrual.Location = new System.Drawing.Point(20, 311);
            this.lblCostAccrual.Name = "lblCostAccrual";
            this.lblCostAccrual.Size = new System.Drawing.Size(69, 13);
            this.lblCostAccrual.TabIndex = 13;
            this.lblCostAccrual.Text = "Cost accrual:\r\n";
            // 
            // btnCostClose
            // 
            this.btnCostClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCostClose.Location = new System.Drawing.Point(471, 347);
            this.btnCostClose.Name = "btnCostClose";
            this.btnCostClose.Size = new System.Drawing.Size(75, 23);
            this.btnCostClose.TabIndex = 11;
            this.btnCostClose.Text = "Close";
            this.btnCostClose.UseVisualStyleBackColor = true;
            // 
            // txtCostResource
            // 
            this.txtCostResource.BackColor = System.Drawing.SystemColors.Window;
            this.txtCostResource.Location = new System.Drawing.Point(130, 14);
            this.txtCostResource.Name = "txtCostResource";
            this.txtCostResource.ReadOnly = true;
            this.txtCostResource.Size = new System.Drawing.Size(416, 20);
            this.txtCostResource.TabIndex = 7;
            // 
            // lblCostResource
            // 
            this.lblCostResource.AutoSize = true;
            this.lblCostResource.Location = new System.Drawing.Point(9, 17);
            this.lblCostResource.Name = "lblCostResource";
            this.lblCostResource.Size = new System.Drawing.Size(87, 13);
            this.lblCostResource.TabIndex = 6;
            this.lblCostResource.Text = "Resource Name:";
            // 
            // LineCost1
            // 
            this.LineCost1.Location = new System.Drawing.Point(12, 44);
            this.LineCost1.Name = "LineCost1";
            this.LineCost1.Size = new System.Drawing.Size(534, 2);
            this.LineCost1.TabIndex = 12;
            // 
            // LineCost2
            // 
            this.LineCost2.Location = new System.Drawing.Point(12, 339);
            this.LineCost2.Name = "LineCost2";
            this.LineCost2.Size = new System.Drawing.Size(534, 2);
            this.LineCost2.TabIndex = 10;
            // 
            // tabPageNotes
            // 
            this.tabPageNotes.Controls.Add(this.btnNotesClose);
            this.tabPageNotes.Controls.Add(this.lblNotesResource);
            this.tabPageNotes.Controls.Add(this.rtbNotesText);
            this.tabPageNotes.Controls.Add(this.lblNotes);
            this.tabPageNotes.Controls.Add(this.txtNotesResource);
            this.tabPageNotes.Controls.Add(this.LineNotes);
            this.tabPageNotes.Location = new System.Drawing.Point(4, 22);
            this.tabPageNotes.Name = "tabPageNotes";
            this.tabPageNotes.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNotes.Size = new System.Drawing.Size(554, 373);
            this.tabPageNotes.TabIndex = 0;
            this.tabPageNotes.Text = "Notes";
            this.tabPageNotes.UseVisualStyleBackColor = true;
            // 
            // btnNotesClose
            // 
            this.btnNotesClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnNotesClose.Location = new System.Drawing.Point(471, 347);
            this.btnNotesClose.Name = "btnNotesClose";
            this.btnNotesClose.Size = new System.Drawing.Size(75, 23);
            this.btnNotesClose.TabIndex = 12;
            this.btnNotesClose.Text = "Close";
            this.btnNotesClose.UseVisualStyleBackColor = true;
            // 
            // lblNotesResource
            // 
            this.lblNotesResource.AutoSize = true;
            this.lblNotesResource.Location = new System.Drawing.Point(9, 17);
            this.lblNotesResource.Name = "lblNotesResource";
            this.lblNotesResource.Size = new System.Drawing.Size(87, 13);
            this.lblNotesResource.TabIndex = 10;
            this.lblNotesResource.Text = "Resource Name:";
            // 
            // rtbNotesText
            // 
            this.rtbNotesText.BackColor = System.Drawing.Color.White;
            this.rtbNotesText.Location = new System.Drawing.Point(12, 62);
            this.rtbNotesText.Name = "rtbNotesText";
            this.rtbNotesText.ReadOnly = true;
            this.rtbNotesText.Size = new System.Drawing.Size(534, 261);
            this.rtbNotesText.TabIndex = 9;
            this.rtbNotesText.Text = "";
            // 
            // lblNotes
            // 
            this.lblNotes.Location = new System.Drawing.Point(8, 39);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(100, 20);
            this.lblNotes.TabIndex = 8;
            this.lblNotes.Text = "Notes:";
            this.lblNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNotesResource
            // 
            this.txtNotesResource.BackColor = System.Drawing.Color.White;
            this.txtNotesResource.Location = new System.Drawing.Point(130, 14);
            this.txtNotesResource.Name = "txtNotesResource";
            this.txtNotesResource.ReadOnly = true;
            this.txtNotesResource.Size = new System.Drawing.Size(416, 20);
            this.txtNotesResource.TabIndex = 7;
            // 
            // LineNotes
            // 
            this.LineNotes.Location = new System.Drawing.Point(12, 340);
            this.LineNotes.Name = "LineNotes";
            this.LineNotes.Size = new System.Drawing.Size(534, 2);
            this.LineNotes.TabIndex = 13;
            // 
            // tabPageCustomFields
            // 
            this.tabPageCustomFields.Controls.Add(this.grdCustom);
            this.tabPageCustomFields.Controls.Add(this.lblCustomField);
            this.tabPageCustomFields.Controls.Add(this.btnCustomClose);
            this.tabPageCustomFields.Controls.Add(this.lblCustomResource);
            this.tabPageCustomFields.Controls.Add(this.txtCustomResource);
            this.tabPageCustomFields.Controls.Add(this.LineCustom);
            this.tabPageCustomFields.Location = new System.Drawing.Point(4, 22);
            this.tabPageCustomFields.Name = "tabPageCustomFields";
            this.tabPageCustomFields.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCustomFields.Size = new System.Drawing.Size(554, 373);
            this.tabPageCustomFields.TabIndex = 4;
            this.tabPageCustomFields.Text = "Custom Fields";
            this.tabPageCustomFields.UseVisualStyleBackColor = true;
            // 
            // grdCustom
            // 
            this.grdCustom.Header = null;
            this.grdCustom.Items = null;
            this.grdCustom.Location = new System.Drawing.Point(12, 65);
            this.grdCustom.Name = "grdCustom";
            this.grdCustom.RowMaxCount = 0;
            this.grdCustom.SelectedHeader = 1;
            this.grdCustom.SelectedIndex = 0;
            this.grdCustom.Size = new System.Drawing.Size(520, 269);
            this.grdCustom.TabIndex = 16;
            this.grdCustom.VisibleRows = 0;
            // 
            // lblCustomField
            // 
            this.lblCustomField.AutoSize = true;
            this.lblCustomField.Location = new System.Drawing.Point(9, 47);
            this.lblCustomField.Name = "lblCustomField";
            this.lblCustomField.Size = new System.Drawing.Size(75, 13);
            this.lblCustomField.TabIndex = 15;
            this.lblCustomField.Text = "Custom Fields:";
            // 
            // btnCustomClose
            // 
            this.btnCustomClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnCustomClose.Location = new System.Drawing.Point(471, 347);
            this.btnCustomClose.Name = "btnCustomClose";
            this.btnCustomClose.Size = new System.Drawing.Size(75, 23);
            this.btnCustomClose.TabIndex = 14;
            this.btnCustomClose.Text = "Close";
            this.btnCustomClose.UseVisualStyleBackColor = true;
            // 
            // lblCustomResource
            // 
            this.lblCustomResource.AutoSize = true;
            this.lblCustomResource.Location = new System.Drawing.Point(9, 17);
            this.lblCustomResource.Name = "lblCustomResource";
            this.lblCustomResource.Size = new System.Drawing.Size(87, 13);
            this.lblCustomResource.TabIndex = 12;
            this.lblCustomResource.Text = "Resource Name:";
            // 
            // txtCustomResource
            // 
            this.txtCustomResource.BackColor = System.Drawing.Color.White;
            this.txtCustomResource.Location = new System.Drawing.Point(130, 14);
            this.txtCustomResource.Name = "txtCustomResource";
            this.txtCustomResource.ReadOnly = true;
            this.txtCustomResource.Size = new System.Drawing.Size(416, 20);
            this.txtCustomResource.TabIndex = 11;
            // 
            // LineCustom
            // 
            this.LineCustom.Location = new System.Drawing.Point(12, 340);
            this.LineCustom.Name = "LineCustom";
            this.LineCustom.Size = new System.Drawing.Size(534, 2);
            this.LineCustom.TabIndex = 13;
            // 
            // ResourceInfo
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnGeneralClose;
            this.ClientSize = new System.Drawing.Size(562, 399);
            this.Controls.Add(TabControl);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResourceInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Resource Information";
            TabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            this.tabPageCosts.ResumeLayout(false);
            this.tabPageCosts.PerformLayout();
            this.tabCostInner.ResumeLayout(false);
            this.tabCostA.ResumeLayout(false);
            this.tabCostB.ResumeLayout(false);
            this.tabCostC.ResumeLayout(false);
            this.tabCostD.ResumeLayout(false);
            this.tabCostE.ResumeLayout(false);
            this.tabPageNotes.ResumeLayout(false);
            this.tabPageNotes.PerformLayout();
            this.tabPageCustomFields.ResumeLayout(false);
            this.tabPageCustomFields.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
