// Replacement, written for this project, of the database (ODBC) access of the plan library Velvario.HPV7.
using System;
using System.Collections;
using System.Data;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// Reading plans from a database through ODBC.
	/// </summary>
	public static class MPPODBC
	{
		private const string NotYet = "Opening plans from a database is not available in this build.";

		public static string GetText(IDataRecord record, string column)
		{
			throw new NotSupportedException(NotYet);
		}

		public static DateTime GetDateTime(IDataRecord record, string column)
		{
			throw new NotSupportedException(NotYet);
		}
	
	}

	public partial class MPPFile
	{
		/// <summary>Reads a plan from a database through ODBC (later work).</summary>
		public void LoadODBC(string connectionString, int projectID)
		{
			throw new NotSupportedException("Opening plans from a database is not available in this build.");
		}
	}
}
