using System;
using System.IO;
using Velvario.HPV7.Mpp;
using Velvario.HPV_Solo.Utils;
using System.Collections;

namespace Velvario.HPV_Solo
{
	public class Global
	{
		/// <summary>
		/// Our App
		/// </summary>
		public static MainSolo app;
		public static string mAppPath = "";
		public static string mSettingsPath = "";
		public static string Language = "En";
		public static string LanguagePath = "";

		private static Lang mLang;

		public static Lang lang
		{
			get { return mLang; }
			set 
			{
				mLang = value;
				InitFields();
			}
		}

		/// <summary>
		/// Static copy of columns
		/// </summary>
		public static ColumnTitles Column_Titles;

		private static bool TaskSorted = false;
		private static ArrayList mTaskFields = new ArrayList();

		private static bool ResourceSorted = false;
		private static ArrayList mResourceFields = new ArrayList();

		/// <summary>
		/// Sorted by name lazily on the first read after InitFields refills the list. The caller
		/// gets the live list, not a copy.
		/// </summary>
		public static ArrayList TaskFields
		{
			get 
			{
				if (!TaskSorted)
				{
					mTaskFields.Sort(new NamesComparer());
					TaskSorted = true;
				}
				return mTaskFields;
			}
		}
		public static ArrayList ResourceFields
		{
			get 
			{
				if (!ResourceSorted)
				{
					mResourceFields.Sort(new NamesComparer());
					ResourceSorted = true;
				}
				return mResourceFields;
			}
		}
		/// <summary>
		/// Path to load application
		/// </summary>
		/// <returns></returns>
		public static string GetAppPath()
		{
			return mAppPath;
		}
		/// <summary>
		/// Path to data files (*.dat)
		/// </summary>
		/// <returns></returns>
		public static string GetSettingsPath()
		{
			return mSettingsPath;
		}
		public static Recent Settings;

		/// <summary>
		/// Init the fields
		/// </summary>
		private static void InitFields()
		{
			// Only columns whose key at the same index is non-null are listed. The key lists must
			// be at least as long as the title lists.
			Column_Titles = new ColumnTitles(lang);
			// A language loaded again (Tools > Select Language) replaces the fields of the one before.
			mTaskFields.Clear();
			mResourceFields.Clear();
			// Clearing the flags makes the next read sort the refilled lists again.
			TaskSorted = ResourceSorted = false;

			for (int i = 0; i < Column_Titles.TASK_COLUMNS.Count; i++)
			{
				if (Column_Titles.TASK_COLUMNS_KEYS[i] != null)
				{
					// Add coz its a valid key
					mTaskFields.Add(Column_Titles.TASK_COLUMNS[i]);
				}
			}

			for (int i = 0; i < Column_Titles.RESOURCE_COLUMNS.Count; i++)
			{
				if (Column_Titles.RESOURCE_COLUMNS_KEYS[i] != null)
				{
					// Add coz its a valid key
					mResourceFields.Add(Column_Titles.RESOURCE_COLUMNS[i]);
				}
			}
		}
	}
}
