// Replacement, written for this project, of the Velvario.HPV7 library's reading of a global file opened as a plan.
using System.Collections.Generic;
using System.Xml;

namespace Velvario.HPV7.Mpp
{
	public partial class MPPFile
	{
		/// <summary>
		/// A global file opened as a plan (File > Open of a file in Global.xml's format, e.g. another user's
		/// Global.xml or a copy named Global.mpt): the plan takes its views, tables, filters, groups and calendars
		/// as its own (IDs from 1) and is global (IsGlobal), so MainSolo hands it to the Organizer. False when the
		/// file is not one (the MPX reader then reads it).
		/// </summary>
		internal bool ReadGlobal()
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(mPath);
			}
			catch (XmlException)
			{
				return false;
			}
			if (doc.DocumentElement.Name != "Global")
				return false;
			GlobalXml global = new GlobalXml(mLang, mPath);
			int id = 1;
			mTables = global.Tables;
			foreach (Table t in mTables)
				t.ID = id++;
			mFilters = global.Filters;
			foreach (Filter f in mFilters)
				f.ID = id++;
			mGroups = global.Groups;
			foreach (Group g in mGroups)
				g.ID = id++;
			foreach (MPXCalendar c in global.Calendars)
			{
				c.ID = id++;
				BaseCalendars.Add(c);
			}
			mViews = new Dictionary<string, ViewData>();
			foreach (ViewData v in global.Views.Values)
			{
				v.ID = id++;
				v.SetRel(this);
				mViews.Add(v.Name, v);
			}
			IsGlobal = true;
			return true;
		}
	}
}
