// Replacement, written for this project, of the view definitions of the Velvario.HPV7 library.
using System;
using System.Collections;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// One view: the screen it is shown on, its table, filter, group and sort, its drawing
	/// settings and the item lists the screens fill while showing it. A combination view
	/// (Layout Split) only names the views of its two panes (ViewTop, ViewBottom).
	/// </summary>
	public partial class ViewData
	{
		/// <summary>One pane, or two panes (a combination view).</summary>
		public enum LayoutType
		{
			Single = 0,
			FULLPAGE = 0,
			Split = 1
		}

		/// <summary>The sort options that are not sort keys.</summary>
		public class SortSettings
		{
			/// <summary>Tasks are sorted among their siblings only, so the outline stays.</summary>
			public bool KeepOutlineStructure = true;
		}

		/// <summary>The bar heights the Layout dialog offers.</summary>
		public static int[] BarHeightList = new int[] { 6, 8, 10, 12, 14, 18, 24 };

		public string Name = "";
		public int ID = -1;
		public ScreenTypes ScreenType = ScreenTypes.Gantt;
		public ClassType ItemsType = ClassType.Task;
		public LayoutType Layout = LayoutType.Single;
		public bool ShowInMenu = true;
		/// <summary>The views of the upper and lower pane of a combination view.</summary>
		public string ViewTop = "";
		public string ViewBottom = "";

		public string TableName = "";
		public string FilterName = "";
		internal string GroupName = "";
		/// <summary>True when the view's own filter highlights rows instead of hiding the others.</summary>
		public bool HighlightFilter;
		/// <summary>True when the filter now applied highlights rather than hides.</summary>
		public bool Highlight;

		public int Sort_Criteria_1 = 0xFFFF;
		public bool Sort_Criteria_1_Ascending = true;
		public int Sort_Criteria_2 = 0xFFFF;
		public bool Sort_Criteria_2_Ascending = true;
		public int Sort_Criteria_3 = 0xFFFF;
		public bool Sort_Criteria_3_Ascending = true;
		public SortSettings Sort = new SortSettings();

		public MPPFile mFile;
		/// <summary>Set when the view's screens must be built again (MainSolo.ReconstructViews).</summary>
		public bool ScreenReconstruct;
		/// <summary>The page settings of the view (a Velvario.Print.AdvancedPrintSettings).</summary>
		public object AdvancedPrintSettings;
		public string Header_RTF_Left = "";
		public string Header_RTF_Center = "";
		public string Header_RTF_Right = "";
		public string Footer_RTF_Left = "";
		public string Footer_RTF_Center = "";
		public string Footer_RTF_Right = "";

		// What the drawing code reads and writes; the screens without a timescale keep it null.
		public Timescale Timescale;
		public Timescale LowerTimescale;
		public TextStyle[] TextStyles;
		public Gridlines GGridlines = new Gridlines();
		public GanttLayout GLayout = new GanttLayout();
		public ProgressLines ProgressLines;
		public BoxStyleNetworkDiagram[] BoxStyles;
		public ArrayList Drawings = new ArrayList();
		/// <summary>Per bar row: 1 when a text row is shown above (TextTop) or below (TextBottom) it.</summary>
		public int[] TextTop = new int[4];
		public int[] TextBottom = new int[4];
		/// <summary>Number of bar rows of a Gantt row.</summary>
		public int BarRows = 1;
		public int MinRowHeight;
		/// <summary>Width in pixels of the sheet part of a Gantt chart.</summary>
		public int Split = 300;

		private Table mTable;
		private Filter mFilter;
		private Group mGroup;
		private AutoFilter mAutoFilter = new AutoFilter();

		// The item lists. AllTasks/AllResources are what the screens show; the others are the
		// steps of ScreenControl.Fill (filtered, sorted, auto-filtered).
		private ArrayList mAllTasks = new ArrayList();
		private ArrayList mAllResources = new ArrayList();
		private ArrayList mAllItems = new ArrayList();
		public ArrayList AllItemsSorted = new ArrayList();
		public ArrayList m_allTasksViewsFilter;
		public ArrayList m_allTasksViewsSortFilter;
		public ArrayList m_allResourcesViewsSortFilter;

		public ViewData()
		{
		}

		public Table Table
		{
			get { return mTable; }
			set
			{
				mTable = value;
				if (value != null)
					TableName = value.Name;
			}
		}

		/// <summary>The filter applied; never null once the view belongs to a file.</summary>
		public Filter Filter
		{
			get
			{
				if (mFilter == null)
					mFilter = Filter.NoFilter(ItemsType);
				return mFilter;
			}
			set { mFilter = value; }
		}

		/// <summary>The group applied; never null (No Group when none).</summary>
		public Group Group
		{
			get
			{
				if (mGroup == null)
					mGroup = Group.NoGroup(ItemsType);
				return mGroup;
			}
			set { mGroup = value; }
		}

		public bool HasNoGroup
		{
			get { return Group.IsNoGroup; }
		}

		public AutoFilter AutoFilter
		{
			get { return mAutoFilter; }
		}

		public ArrayList AllTasks
		{
			get { return mAllTasks; }
			set { mAllTasks = value; }
		}

		public ArrayList AllResources
		{
			get { return mAllResources; }
			set { mAllResources = value; }
		}

		/// <summary>Every item of the view before the filter hides any (the rows a lower pane is ordered by).</summary>
		public ArrayList AllItems
		{
			get { return mAllItems; }
			set { mAllItems = value; }
		}

		/// <summary>The last step of ScreenControl.Fill: the grouped list becomes what the screens show.</summary>
		public ArrayList m_allTasksViewsSortFilterAutoFilter
		{
			set { mAllTasks = value; }
		}

		/// <summary>The tasks the view's filter lets through (the values a custom AutoFilter offers).</summary>
		public ArrayList AllFiltredTasks
		{
			get { return RealItems(m_allTasksViewsFilter != null ? m_allTasksViewsFilter : mAllTasks); }
		}

		/// <summary>The resources the view's filter lets through.</summary>
		public ArrayList AllFiltredResource
		{
			get { return RealItems(m_allResourcesViewsSortFilter != null ? m_allResourcesViewsSortFilter : mAllResources); }
		}

		/// <summary>The items of the list that are not group headers.</summary>
		private static ArrayList RealItems(ArrayList list)
		{
			ArrayList r = new ArrayList();
			foreach (object o in list)
			{
				if (o is Task && ((Task)o).IsCreatedByAGroupStyle)
					continue;
				if (o is Resource && ((Resource)o).IsCreatedByAGroupStyle)
					continue;
				r.Add(o);
			}
			return r;
		}

		/// <summary>
		/// Ties the view to a file: its table, filter and group are looked up there by name and
		/// item kind (a name the file lacks keeps the current one).
		/// </summary>
		public void SetRel(MPPFile file)
		{
			mFile = file;
			if (file == null || Layout != LayoutType.Single)
				return;
			bool resource = ItemsType == ClassType.Resource;
			foreach (Table t in file.Tables)
			{
				if (t.Name == TableName && t.ResourceFlag == resource)
				{
					mTable = t;
					break;
				}
			}
			foreach (Filter f in file.Filters)
			{
				if (f.Name == FilterName && f.Type == ItemsType)
				{
					mFilter = f;
					break;
				}
			}
			foreach (Group g in file.Groups)
			{
				if (g.Name == GroupName && g.Type == ItemsType)
				{
					mGroup = g;
					break;
				}
			}
		}

		/// <summary>True once the view no longer belongs to the file it was shown for.</summary>
		public bool IsDisposed()
		{
			return mFile != null && mFile.mViews != null && !mFile.mViews.ContainsValue(this);
		}

		/// <summary>
		/// A copy for another file or the global file: the definition and the drawing settings are
		/// copied, the item lists start empty.
		/// </summary>
		public object Clone()
		{
			ViewData v = (ViewData)MemberwiseClone();
			v.Sort = new SortSettings();
			v.Sort.KeepOutlineStructure = Sort.KeepOutlineStructure;
			v.mAutoFilter = new AutoFilter();
			v.mAllTasks = new ArrayList();
			v.mAllResources = new ArrayList();
			v.mAllItems = new ArrayList();
			v.AllItemsSorted = new ArrayList();
			v.m_allTasksViewsFilter = null;
			v.m_allTasksViewsSortFilter = null;
			v.m_allResourcesViewsSortFilter = null;
			if (mTable != null)
				v.TableName = mTable.Name;
			if (mFilter != null)
				v.FilterName = mFilter.Name;
			if (mGroup != null)
				v.GroupName = mGroup.Name;
			if (Timescale != null)
				v.Timescale = (Timescale)Timescale.Clone();
			v.LowerTimescale = null;
			if (TextStyles != null)
			{
				v.TextStyles = new TextStyle[TextStyles.Length];
				for (int i = 0; i < TextStyles.Length; i++)
					v.TextStyles[i] = TextStyles[i] == null ? null : TextStyles[i].Clone();
			}
			if (GGridlines != null)
				v.GGridlines = GGridlines.Clone();
			if (GLayout != null)
				v.GLayout = GLayout.Clone();
			if (ProgressLines != null)
				v.ProgressLines = ProgressLines.Clone(mFile);
			if (BoxStyles != null)
				v.BoxStyles = (BoxStyleNetworkDiagram[])BoxStyles.Clone();
			v.Drawings = new ArrayList(Drawings);
			v.TextTop = (int[])TextTop.Clone();
			v.TextBottom = (int[])TextBottom.Clone();
			return v;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
