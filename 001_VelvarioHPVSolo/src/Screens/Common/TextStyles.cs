/*
 * Chooses the text style used to draw a grid header, a cell, a task or a resource, taking entries
 * from the view's TextStyles array by the view's screen type. GetStyle first works out whether the
 * item is a header and which task, resource or assignment it stands for. It then runs the rules
 * for that screen type, where each later match overwrites the earlier style. GetTierStyle maps
 * tier numbers 1 to 3 to the view's tier styles. Both methods end with a built-in fallback style,
 * so they never return null.
 */
using System;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Screens.Common
{
	/// <summary>
	/// Summary description for TextStyles.
	/// </summary>
	public class TextStyles
	{
		/// <summary>
		/// Same as the three-argument form, with highlighting allowed.
		/// </summary>
		public static Velvario.HPV7.Mpp.TextStyle GetStyle(Object mItem, Velvario.HPV7.Mpp.ViewData mView)
		{
			return GetStyle(mItem,mView,true);
		}

		/// <summary>
		/// Within each screen-type case a base style is chosen from the item's flags, then replaced
		/// in turn by the highlight style, then by a group style for items with a negative
		/// UniqueID, then by a per-cell format from the item's Styles for this view. Any path that
		/// leaves the style null gets the fallback at the end, such as a null view, a missing
		/// TextStyles array or an unhandled screen type.
		/// </summary>
		public static Velvario.HPV7.Mpp.TextStyle GetStyle(Object mItem, Velvario.HPV7.Mpp.ViewData mView,bool AllowHighlight)
		{
			Velvario.HPV7.Mpp.TextStyle returnStyle = null;
			Velvario.HPV7.Mpp.TextStyle[] mTextStyles = null;

			bool Fixed = false;
			// Stays 0 unless mItem is a cell; this is the key tried first in an item's format
			// TextStyles.
			int CellType = 0;
			Velvario.HPV7.Mpp.Task curTask = null;
			Velvario.HPV7.Mpp.Resource curResource = null;
			Velvario.HPV7.Mpp.ResourceAssignment curAssignment = null;

			//Determine the Cell Info
			if(mItem!=null)
			{
				// A column is always a header, so it takes the Header style of the screen type.
				if(mItem is Screens.Common.TColumn)
				{
					Fixed = true;
				}
				else if(mItem is TCell)
				{
					Screens.Common.TCell mCell = (Screens.Common.TCell)mItem;
					CellType = mCell.PColumn.FieldType;
					if(mCell.PColumn.Fixed)
					{
						Fixed = true;
					}
					else
					{
						// Tag2 only exists/set for short table in usage so screens that have this option
						if(mCell.PRow.Tag2!=null)
						{
							// A Tag2 that is not a ResourceAssignment leaves the cell with no
							// task, resource or assignment, so it ends with the fallback style.
							if(mCell.PRow.Tag2 is Velvario.HPV7.Mpp.ResourceAssignment)
								curAssignment = (Velvario.HPV7.Mpp.ResourceAssignment)mCell.PRow.Tag2;
						}
						else if(mCell.PRow.Tag!=null)
						{
							// Any tag that is not a Task is cast to Resource.
							if(mCell.PRow.Tag is Task)
								curTask = (Task)mCell.PRow.Tag;
							else
								curResource = (Resource)mCell.PRow.Tag;
						}
					}
				}
				else if(mItem is Task)
				{
					curTask = (Task)mItem;
				}
				else
				{
					// Any other non-null item is cast to Resource.
					curResource = (Resource)mItem;
				}
			}

			if(mView!=null)
				mTextStyles = mView.TextStyles;

			//Make sure we have TextStyles
			if(mTextStyles!=null)
			{
				// mView is not null here, because mTextStyles was read from it.
				switch(mView.ScreenType)
				{
					#region GanttChart
					case ScreenTypes.GanttChart:
						if(Fixed)
						{
							returnStyle = mTextStyles[(int)GanttStyles.Header];
							break;
						}
						// Check For Valid Task
						if(curTask==null) break;
						if(curTask.IsNull) break;

						// Determine base of cell
						if(curTask.Milestone.Bool)
						{
							returnStyle = mTextStyles[(int)GanttStyles.Milestone];
						}
						if(curTask.Summary.Bool)
						{
							returnStyle = mTextStyles[(int)GanttStyles.Summary];
						}
						if(curTask.UniqueID==0 || curTask.IsSubproject)
						{
							returnStyle = mTextStyles[(int)GanttStyles.Project];
						}
						if(curTask.Marked.Bool)
						{
							returnStyle = mTextStyles[(int)GanttStyles.Marked];
						}
						if(curTask.ExternalTask.Bool)
						{
							returnStyle = mTextStyles[(int)GanttStyles.ExternalTask];
						}
						if(returnStyle==null)
						{
							if(curTask.Critical.Bool)
							{
								returnStyle = mTextStyles[(int)GanttStyles.Critical];
							}
							else
							{
								returnStyle = mTextStyles[(int)GanttStyles.Noncritical];
							}
						}

						// Check for Highlighted
						if(curTask.Highlighted.Contains(mView.Name) && AllowHighlight) // Highlight
						{
							returnStyle = mTextStyles[(int)GanttStyles.Highlight];
						}

						{
							// From 3.0 Mpx file, check for Cell Specific value
							Velvario.HPV7.Mpp.Format mFormat;

							Velvario.HPV7.Mpp.TextStyleEx mStyle = null;

							// The item's Format for this view can hold styles keyed by field type,
							// and the cell's own key is tried before the Default entry. For
							// example, a CellType of 5 with entries for both 5 and Default picks
							// 5. Header and non-cell items use key 0.
							mFormat = (Velvario.HPV7.Mpp.Format)curTask.Styles[mView.Name];
							bool HasTextStyles = (mFormat!=null && mFormat.HasTextStyles);
							if(HasTextStyles)
							{
								if( mFormat.TextStyles.ContainsKey(CellType) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[CellType];
								}
								else if ( mFormat.TextStyles.ContainsKey((int)Velvario.HPV7.Mpp.TextStylesType.Default) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[(int)Velvario.HPV7.Mpp.TextStylesType.Default];
								}
							}
							// Check for Group-Style
							if(curTask.UniqueID<0 && curTask.GroupStyle!=null)
							{
								returnStyle = curTask.GroupStyle.Style;
							}
							// A per-cell style is rebuilt as a new TextStyle from the TextStyleEx
							// fields and wins even over the group style.
							if(mStyle!=null)
							{
								returnStyle = new Velvario.HPV7.Mpp.TextStyle(mStyle.FontName,mStyle.FontSize,mStyle.color,mStyle.backColor,mStyle.backPattern,mStyle.Bold,mStyle.Italic,mStyle.Underline);
							}
						}

						break;
					#endregion

					#region ResourceSheet
					case ScreenTypes.ResourceSheet:
						if(Fixed)
						{
							returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.ResourceUsageStyles.Header];
							break;
						}
						// Check For Valid Resource
						if(curResource==null) break;
						if(curResource.IsNull) break;

						// Resource sheet rows start with Over or Under, chosen by the resource's
						// Overallocated flag; a row holding a task or an assignment leaves
						// curResource null and gets the fallback.
						if(curResource.Overallocated.Bool)
						{
							returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.ResourceUsageStyles.Over];
						}
						else
						{
							returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.ResourceUsageStyles.Under];
						}
						if(curResource.Highlighted.Contains(mView.Name) && AllowHighlight) // Highlight
						{
							returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.ResourceUsageStyles.Highlight];
						}
						// Check for Group-Style
						if(curResource.UniqueID<0 && curResource.GroupStyle!=null)
						{
							returnStyle = curResource.GroupStyle.Style;
						}

						{
							// From 3.0 Mpx file, check for Cell Specific value
							Velvario.HPV7.Mpp.Format mFormat;

							Velvario.HPV7.Mpp.TextStyleEx mStyle = null;

							mFormat = (Velvario.HPV7.Mpp.Format)curResource.Styles[mView.Name];
							bool HasTextStyles = (mFormat!=null && mFormat.HasTextStyles);
							if(HasTextStyles)
							{
								if( mFormat.TextStyles.ContainsKey(CellType) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[CellType];
								}
								else if ( mFormat.TextStyles.ContainsKey((int)Velvario.HPV7.Mpp.TextStylesType.Default) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[(int)Velvario.HPV7.Mpp.TextStylesType.Default];
								}
							}
							if(curResource.UniqueID<0 && curResource.GroupStyle!=null)
							{
								returnStyle = curResource.GroupStyle.Style;
							}
							if(mStyle!=null)
							{
								returnStyle = new Velvario.HPV7.Mpp.TextStyle(mStyle.FontName,mStyle.FontSize,mStyle.color,mStyle.backColor,mStyle.backPattern,mStyle.Bold,mStyle.Italic,mStyle.Underline);
							}
						}

						break;
					#endregion

					#region ResourceUsage
					case ScreenTypes.ResourceUsage:
						if(Fixed)
						{
							returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.ResourceUsageStyles.Header];
							break;
						}
						// Check for Task if no Resource Assigned (Note: This is a short table)
						if(curAssignment!=null)
						{
							returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.ResourceUsageStyles.Task];
							curTask = curAssignment.Task;
						}
						// Check For Valid Resource
						if(curResource!=null && !curResource.IsNull)
						{
							if(curResource.Overallocated.Bool)
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.ResourceUsageStyles.Over];
							}
							else
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.ResourceUsageStyles.Under];
							}
							if(curResource.Highlighted.Contains(mView.Name) && AllowHighlight) // Highlight
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.ResourceUsageStyles.Highlight];
							}
							// From 3.0 Mpx file, check for Cell Specific value
							Velvario.HPV7.Mpp.Format mFormat;

							Velvario.HPV7.Mpp.TextStyleEx mStyle = null;

							mFormat = (Velvario.HPV7.Mpp.Format)curResource.Styles[mView.Name];
							bool HasTextStyles = (mFormat!=null && mFormat.HasTextStyles);
							if(HasTextStyles)
							{
								if( mFormat.TextStyles.ContainsKey(CellType) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[CellType];
								}
								else if ( mFormat.TextStyles.ContainsKey((int)Velvario.HPV7.Mpp.TextStylesType.Default) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[(int)Velvario.HPV7.Mpp.TextStylesType.Default];
								}
							}

							// Check for Group-Style
							if(curResource.UniqueID<0 && curResource.GroupStyle!=null)
							{
								returnStyle = curResource.GroupStyle.Style;
							}

							if(mStyle!=null)
							{
								returnStyle = new Velvario.HPV7.Mpp.TextStyle(mStyle.FontName,mStyle.FontSize,mStyle.color,mStyle.backColor,mStyle.backPattern,mStyle.Bold,mStyle.Italic,mStyle.Underline);
							}
						}

						// Check for Task
						if(curTask!=null)
						{
							// From 3.0 Mpx file, check for Cell Specific value
							Velvario.HPV7.Mpp.Format mFormat;

							Velvario.HPV7.Mpp.TextStyleEx mStyle = null;

							mFormat = (Velvario.HPV7.Mpp.Format)curTask.Styles[mView.Name];
							bool HasTextStyles = (mFormat!=null && mFormat.HasTextStyles);
							if(HasTextStyles)
							{
								if( mFormat.TextStyles.ContainsKey(CellType) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[CellType];
								}
								else if ( mFormat.TextStyles.ContainsKey((int)Velvario.HPV7.Mpp.TextStylesType.Default) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[(int)Velvario.HPV7.Mpp.TextStylesType.Default];
								}
							}

							if(curTask.UniqueID<0 && curTask.GroupStyle!=null)
							{
								returnStyle = curTask.GroupStyle.Style;
							}

							if(mStyle!=null)
							{
								returnStyle = new Velvario.HPV7.Mpp.TextStyle(mStyle.FontName,mStyle.FontSize,mStyle.color,mStyle.backColor,mStyle.backPattern,mStyle.Bold,mStyle.Italic,mStyle.Underline);
							}
						}

						break;
					#endregion

					#region TaskSheet
					case ScreenTypes.TaskSheetWithResAssignments:
						if(Fixed)
						{
							returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskSheetStyles.Header];
							break;
						}
						// Not Fixed, check for Assignment
						if(curAssignment!=null)
						{
							returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskSheetStyles.Assignment];
							curResource = curAssignment.Resource;
						}
						// Check For Valid Task
						if(curTask!=null)
						{
							// Same flag order as the Gantt chart, except that there is no
							// external-task style.
							if(curTask.Milestone.Bool)
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskSheetStyles.Milestone];
							}
							if(curTask.Summary.Bool)
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskSheetStyles.Summary];
							}
							if(curTask.UniqueID==0 || curTask.IsSubproject)
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskSheetStyles.Project];
							}
							if(curTask.Marked.Bool)
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskSheetStyles.Marked];
							}
							if(returnStyle==null)
							{
								if(curTask.Critical.Bool)
								{
									returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskSheetStyles.Critical];
								}
								else
								{
									returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskSheetStyles.Noncritical];
								}
							}

							// Check for Highlighted
							if(curTask.Highlighted.Contains(mView.Name) && AllowHighlight) // Highlight
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskSheetStyles.Highlight];
							}

							// From 3.0 Mpx file, check for Cell Specific value
							Velvario.HPV7.Mpp.Format mFormat;

							Velvario.HPV7.Mpp.TextStyleEx mStyle = null;

							mFormat = (Velvario.HPV7.Mpp.Format)curTask.Styles[mView.Name];
							bool HasTextStyles = (mFormat!=null && mFormat.HasTextStyles);
							if(HasTextStyles)
							{
								if( mFormat.TextStyles.ContainsKey(CellType) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[CellType];
								}
								else if ( mFormat.TextStyles.ContainsKey((int)Velvario.HPV7.Mpp.TextStylesType.Default) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[(int)Velvario.HPV7.Mpp.TextStylesType.Default];
								}
							}
							// Check for Group-Style
							if(curTask.UniqueID<0 && curTask.GroupStyle!=null)
							{
								returnStyle = curTask.GroupStyle.Style;
							}
							if(mStyle!=null)
							{
								returnStyle = new Velvario.HPV7.Mpp.TextStyle(mStyle.FontName,mStyle.FontSize,mStyle.color,mStyle.backColor,mStyle.backPattern,mStyle.Bold,mStyle.Italic,mStyle.Underline);
							}
						}

						// Check For Valid Resource Assignment
						if(curResource!=null)
						{
							// From 3.0 Mpx file, check for Cell Specific value
							Velvario.HPV7.Mpp.Format mFormat;

							Velvario.HPV7.Mpp.TextStyleEx mStyle = null;

							mFormat = (Velvario.HPV7.Mpp.Format)curResource.Styles[mView.Name];
							bool HasTextStyles = (mFormat!=null && mFormat.HasTextStyles);
							if(HasTextStyles)
							{
								if( mFormat.TextStyles.ContainsKey(CellType) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[CellType];
								}
								else if ( mFormat.TextStyles.ContainsKey((int)Velvario.HPV7.Mpp.TextStylesType.Default) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[(int)Velvario.HPV7.Mpp.TextStylesType.Default];
								}
							}
							// Check for Group-Style
							if(curResource.UniqueID<0 && curResource.GroupStyle!=null)
							{
								returnStyle = curResource.GroupStyle.Style;
							}
							if(mStyle!=null)
							{
								returnStyle = new Velvario.HPV7.Mpp.TextStyle(mStyle.FontName,mStyle.FontSize,mStyle.color,mStyle.backColor,mStyle.backPattern,mStyle.Bold,mStyle.Italic,mStyle.Underline);
							}
						}
						break;
					#endregion

					#region TaskUsage
					case ScreenTypes.TaskUsage:
						if(Fixed)
						{
							returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskUsageStyles.Header];
							break;
						}
						// Determine Base Color
						if(curTask!=null && !curTask.IsNull)
						{
							if(curTask.Milestone.Bool)
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskUsageStyles.Milestone];
							}
							if(curTask.Summary.Bool)
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskUsageStyles.Summary];
							}
							if(curTask.UniqueID==0 || curTask.IsSubproject)
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskUsageStyles.Project];
							}
							if(curTask.Marked.Bool)
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskUsageStyles.Marked];
							}
							if(curTask.ExternalTask.Bool)
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskUsageStyles.External];
							}
							if(returnStyle==null)
							{
								if(curTask.Critical.Bool)
								{
									returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskUsageStyles.Critical];
								}
								else
								{
									returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskUsageStyles.Noncritical];
								}
							}
							// Check for Highlight
							if(curTask.Highlighted.Contains(mView.Name) && AllowHighlight) // Highlight
							{
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskUsageStyles.Highlight];
							}
							// From 3.0 Mpx file, check for Cell Specific value
							Velvario.HPV7.Mpp.Format mFormat;

							Velvario.HPV7.Mpp.TextStyleEx mStyle = null;

							mFormat = (Velvario.HPV7.Mpp.Format)curTask.Styles[mView.Name];
							bool HasTextStyles = (mFormat!=null && mFormat.HasTextStyles);
							if(HasTextStyles)
							{
								if( mFormat.TextStyles.ContainsKey(CellType) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[CellType];
								}
								else if ( mFormat.TextStyles.ContainsKey((int)Velvario.HPV7.Mpp.TextStylesType.Default) )
								{
									mStyle = (Velvario.HPV7.Mpp.TextStyleEx)mFormat.TextStyles[(int)Velvario.HPV7.Mpp.TextStylesType.Default];
								}
							}
							if(curTask.UniqueID<0 && curTask.GroupStyle!=null)
							{
								returnStyle = curTask.GroupStyle.Style;
							}
							if(mStyle!=null)
							{
								returnStyle = new Velvario.HPV7.Mpp.TextStyle(mStyle.FontName,mStyle.FontSize,mStyle.color,mStyle.backColor,mStyle.backPattern,mStyle.Bold,mStyle.Italic,mStyle.Underline);
							}
						}

						break;
					#endregion
					// Other screen types have no rules here and take the fallback below.
					default:
						break;
				}
			}

			// Also covers a null array entry or a null GroupStyle.Style, so callers always receive
			// a non-null style.
			if(returnStyle==null)
			{
				returnStyle = new Velvario.HPV7.Mpp.TextStyle("Arial",7.9f,0,16,1,false,false,false);
			}

			return returnStyle;
		}


		/// <summary>
		/// The order of the tier styles differs per screen type. On the Gantt chart and the task
		/// sheet, tier 1 uses TierThree and tier 3 uses TierOne; on resource usage, tier 1 uses
		/// TierTwo and tier 2 uses TierOne. Tiers outside 1 to 3 and other screen types get the
		/// fallback.
		/// </summary>
		public static Velvario.HPV7.Mpp.TextStyle GetTierStyle(Velvario.HPV7.Mpp.ViewData mView, int mTier)
		{
			Velvario.HPV7.Mpp.TextStyle returnStyle = null;
			Velvario.HPV7.Mpp.TextStyle[] mTextStyles = null;

			if(mView!=null)
				mTextStyles = mView.TextStyles;

			//Make sure we have TextStyles
			if(mTextStyles!=null)
			{
				switch(mView.ScreenType)
				{
					case Velvario.HPV7.Mpp.ScreenTypes.GanttChart:
					switch(mTier)
					{
						case 1:
							returnStyle = mTextStyles[(int)GanttStyles.TierThree]; //	[TAB3] Old 16-Range
							break;
						case 2:
							returnStyle = mTextStyles[(int)GanttStyles.TierTwo]; //	[TAB2] Old Project-Range
							break;
						case 3:
							// TierOne may lie past the end of a shorter TextStyles array; TierTwo
							// is then used so the index stays inside the array.
							int defaultTabStyle = (int)GanttStyles.TierOne; //	[TAB1] Old Summary-Range
							if(defaultTabStyle >= mTextStyles.Length) defaultTabStyle = (int)GanttStyles.TierTwo;
							returnStyle = mTextStyles[defaultTabStyle];
							break;
					}
						break;
					case Velvario.HPV7.Mpp.ScreenTypes.ResourceUsage:
						switch(mTier)
						{
							case 1:
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.ResourceUsageStyles.TierTwo]; // 	[TAB2] Old Project-Range
								break;
							case 2:
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.ResourceUsageStyles.TierOne]; //	[TAB1] Old Summary-Range
								break;
							case 3:
								// Falls back to TierOne when TierThree lies past the end of the
								// array.
								int defaultTabStyle = (int)Velvario.HPV7.Mpp.ResourceUsageStyles.TierThree;
								if(defaultTabStyle >= mTextStyles.Length) defaultTabStyle = (int)Velvario.HPV7.Mpp.ResourceUsageStyles.TierOne;
								returnStyle = mTextStyles[defaultTabStyle]; //	[TAB3]
								break;
						}
						break;
					case Velvario.HPV7.Mpp.ScreenTypes.TaskSheetWithResAssignments:
						switch(mTier)
						{
							case 1:
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskSheetStyles.TierThree]; //	[TAB3] Old 16-Range
								break;
							case 2:
								returnStyle = mTextStyles[(int)Velvario.HPV7.Mpp.TaskSheetStyles.TierTwo]; //	[TAB2] Old Project-Range
								break;
							case 3:
								int defaultTabStyle = (int)Velvario.HPV7.Mpp.TaskSheetStyles.TierOne; //	[TAB1] Old Summary-Range
								// Falls back to TierTwo when TierOne lies past the end of the
								// array.
								if(defaultTabStyle >= mTextStyles.Length) defaultTabStyle = (int)Velvario.HPV7.Mpp.TaskSheetStyles.TierTwo;
								returnStyle = mTextStyles[defaultTabStyle];
								break;
						}
						break;
				}
			}

			// Same kind of built-in fallback as GetStyle, used for unmapped tiers, unhandled
			// screen types or a view without TextStyles.
			if(returnStyle==null)
			{
				returnStyle = new Velvario.HPV7.Mpp.TextStyle("Arial",8.0f,0,16,1,false,false,false);
			}

			return returnStyle;
		}

	}
}
