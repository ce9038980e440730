// Replacement, written for this project, of the database (ODBC) access of the plan library Velvario.HPV7.
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Text;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// The columns of a row read from a database, by name.
	/// </summary>
	public static class MPPODBC
	{
		/// <summary>The column's value as text; "" when it has none.</summary>
		public static string GetText(IDataRecord record, string column)
		{
			object value = record[column];
			return value == DBNull.Value ? "" : Convert.ToString(value);
		}

		/// <summary>The column's date; DateTime.MinValue when it has none.</summary>
		public static DateTime GetDateTime(IDataRecord record, string column)
		{
			object value = record[column];
			return value == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(value);
		}
	}

	/// <summary>
	/// A plan from a database (tools/odbc/plans.sql): the rows of one project in MSP_PROJECTS, MSP_CALENDARS,
	/// MSP_CALENDAR_DATA, MSP_RESOURCES, MSP_TASKS, MSP_LINKS and MSP_ASSIGNMENTS are written out as the MPX records
	/// they stand for and read by the plan reader, so the plan is the one its MPX file gives. A column TASK_x or RES_x
	/// is the task or resource field named x (spaces as _, % as PCT).
	/// </summary>
	public partial class MPPFile
	{
		private const string Days = "CAL_SUNDAY,CAL_MONDAY,CAL_TUESDAY,CAL_WEDNESDAY,CAL_THURSDAY,CAL_FRIDAY,CAL_SATURDAY";
		private const string Times = "CD_FROM_TIME1,CD_TO_TIME1,CD_FROM_TIME2,CD_TO_TIME2,CD_FROM_TIME3,CD_TO_TIME3";
		/// <summary>The fields of record 30 (project header) by position; 10-26 are totals the reader derives, 33 the password.</summary>
		private static readonly string Header = "PROJ_PROP_TITLE,PROJ_PROP_COMPANY,PROJ_PROP_MANAGER,PROJ_CALENDAR,PROJ_START_DATE,"
			+ "PROJ_FINISH_DATE,PROJ_SCHEDULE_FROM,PROJ_CURRENT_DATE,PROJ_PROP_COMMENTS" + new string(',', 18) + "PROJ_PROP_SUBJECT,"
			+ "PROJ_PROP_AUTHOR,PROJ_PROP_KEYWORDS,PROJ_PROP_CATEGORY,PROJ_HYPERLINK_BASE,PROJ_STATUS_DATE,,PROJ_RESOURCE_POOL";

		/// <summary>Reads the project projectID from the database the ODBC connection string names.</summary>
		public void LoadODBC(string connectionString, int projectID)
		{
			StringBuilder mpx = new StringBuilder("MPX,HPV Solo,4.0,ANSI\n");
			using (OdbcConnection cn = new OdbcConnection(connectionString))
			{
				cn.Open();
				DataRow p = Rows(cn, "MSP_PROJECTS", "PROJ_ID", projectID).Rows[0];
				DataTable calendars = Rows(cn, "MSP_CALENDARS", "CAL_UID", projectID);
				DataTable data = Rows(cn, "MSP_CALENDAR_DATA", "CAL_UID, CD_DAY, CD_FROM_DATE", projectID);
				DataTable resources = Rows(cn, "MSP_RESOURCES", "RES_ID", projectID);
				DataTable tasks = Rows(cn, "MSP_TASKS", "TASK_ID", projectID);
				DataTable links = Rows(cn, "MSP_LINKS", "LINK_UID", projectID);
				DataTable assignments = Rows(cn, "MSP_ASSIGNMENTS", "ASSN_UID", projectID);

				// Numbers and dates are written in the separators and date order these records give.
				mpx.Append("10,").Append(Fields(p, "PROJ_CURRENCY_SYMBOL,PROJ_CURRENCY_POSITION,PROJ_CURRENCY_DIGITS")).Append(",\",\",.\n");
				mpx.Append("11,").Append(Fields(p, "PROJ_DURATION_UNITS,,PROJ_WORK_UNITS,PROJ_HOURS_PER_DAY,PROJ_HOURS_PER_WEEK,"
					+ "PROJ_STANDARD_RATE,PROJ_OVERTIME_RATE")).Append('\n');
				mpx.Append("12,0,1,").Append(Fields(p, "PROJ_DEFAULT_START_TIME")).Append(",/,:,am,pm\n");
				foreach (DataRow c in calendars.Rows)
					if (c["RES_UID"] == DBNull.Value)
					{
						mpx.Append("20,").Append(Fields(c, "CAL_NAME," + Days + ",CAL_UID")).Append('\n');
						CalendarData(mpx, data, c["CAL_UID"], 25, 26);
					}
				mpx.Append("30,").Append(Fields(p, Header)).Append('\n');

				mpx.Append("40").Append(Names(resources, "RES_")).Append('\n');
				foreach (DataRow r in resources.Rows)
				{
					mpx.Append("50").Append(Values(r, "RES_")).Append('\n');
					foreach (DataRow c in calendars.Rows)
						if (c["RES_UID"].Equals(r["RES_UNIQUE_ID"]))
						{
							mpx.Append("55,,").Append(Fields(c, Days)).Append('\n');
							CalendarData(mpx, data, c["CAL_UID"], 56, 57);
						}
				}

				mpx.Append("60").Append(Names(tasks, "TASK_")).Append(",Unique ID Predecessors\n");
				foreach (DataRow t in tasks.Rows)
				{
					StringBuilder predecessors = new StringBuilder();
					foreach (DataRow l in links.Rows)
						if (l["LINK_SUCC_UID"].Equals(t["TASK_UNIQUE_ID"]))
						{
							string lag = Convert.ToString(l["LINK_LAG"]).Trim();
							predecessors.Append(predecessors.Length > 0 ? "," : "").Append(l["LINK_PRED_UID"]).Append(l["LINK_TYPE"])
								.Append(lag == "" || lag.StartsWith("-") ? lag : "+" + lag);
						}
					mpx.Append("70").Append(Values(t, "TASK_")).Append(',').Append(Field(predecessors.ToString())).Append('\n');
					foreach (DataRow a in assignments.Rows)
						if (a["TASK_UID"].Equals(t["TASK_UNIQUE_ID"]))
							mpx.Append("75,,").Append(Fields(a, "ASSN_UNITS,ASSN_WORK,ASSN_BASELINE_WORK,ASSN_ACTUAL_WORK,ASSN_OVERTIME_WORK,"
								+ "ASSN_COST,ASSN_BASELINE_COST,ASSN_ACTUAL_COST,ASSN_START,ASSN_FINISH,ASSN_DELAY,RES_UID")).Append('\n');
				}
			}
			Reprocess(new MemoryStream(Encoding.UTF8.GetBytes(mpx.ToString())));
			// A plan from a database opens with all its rows shown.
			DefaultVisibleItems = new ArrayList();
			foreach (Task t in AllTasks)
				DefaultVisibleItems.Add(t.UniqueID);
		}

		/// <summary>The rows of the project in a table, in the given order.</summary>
		private static DataTable Rows(OdbcConnection cn, string table, string order, int projectID)
		{
			OdbcCommand command = new OdbcCommand("SELECT * FROM " + table + " WHERE PROJ_ID = ? ORDER BY " + order, cn);
			command.Parameters.AddWithValue("@PROJ_ID", projectID);
			DataTable rows = new DataTable();
			new OdbcDataAdapter(command).Fill(rows);
			return rows;
		}

		/// <summary>The working hours (weekdays: record hours) and exceptions (no day: record exceptions) of a calendar.</summary>
		private static void CalendarData(StringBuilder mpx, DataTable data, object calendar, int hours, int exceptions)
		{
			foreach (DataRow d in data.Rows)
				if (d["CAL_UID"].Equals(calendar))
				{
					if (d["CD_DAY"] != DBNull.Value)
						mpx.Append(hours).Append(',').Append(Fields(d, "CD_DAY," + Times)).Append('\n');
					else
						mpx.Append(exceptions).Append(',').Append(Fields(d, "CD_FROM_DATE,CD_TO_DATE,CD_WORKING," + Times)).Append('\n');
				}
		}

		/// <summary>A record's fields from the row's columns named in order ("" or a missing column: an empty field).</summary>
		private static string Fields(DataRow row, string columns)
		{
			string[] names = columns.Split(',');
			for (int i = 0; i < names.Length; i++)
				names[i] = names[i] != "" && row.Table.Columns.Contains(names[i]) ? Field(row[names[i]]) : "";
			return string.Join(",", names);
		}

		/// <summary>The field names of a model record (40, 60): one for each column with the prefix.</summary>
		private static string Names(DataTable table, string prefix)
		{
			StringBuilder names = new StringBuilder();
			foreach (DataColumn column in table.Columns)
				if (column.ColumnName.StartsWith(prefix))
				{
					string name = column.ColumnName.Substring(prefix.Length).Replace('_', ' ');
					names.Append(',').Append(name.StartsWith("PCT ") ? "%" + name.Substring(3) : name);
				}
			return names.ToString();
		}

		/// <summary>The fields of a resource or task record, in the order Names gave.</summary>
		private static string Values(DataRow row, string prefix)
		{
			StringBuilder values = new StringBuilder();
			foreach (DataColumn column in row.Table.Columns)
				if (column.ColumnName.StartsWith(prefix))
					values.Append(',').Append(Field(row[column]));
			return values.ToString();
		}

		/// <summary>A value as an MPX field: quoted, dates as M/d/yyyy HH:mm, line breaks as character 127.</summary>
		private static string Field(object value)
		{
			string text;
			if (value is DateTime)
				text = ((DateTime)value).ToString("M/d/yyyy HH:mm", CultureInfo.InvariantCulture);
			else if (value is TimeSpan)
				text = new DateTime(((TimeSpan)value).Ticks).ToString("HH:mm", CultureInfo.InvariantCulture);
			else if (value is bool)
				text = (bool)value ? "1" : "0";
			else
				text = Convert.ToString(value, CultureInfo.InvariantCulture);
			return "\"" + text.Replace("\"", "\"\"").Replace("\r\n", "\u007f").Replace('\n', '\u007f').Replace('\r', '\u007f') + "\"";
		}
	}
}
