// Replacement, written for this project, of the project server and database access of the plan library Velvario.HPV7.
// Opening plans from a database (ODBC) or a project server belongs to later work: these members say so.
using System;
using System.Collections;
using System.Data;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// The connection to a project server ("Central").
	/// </summary>
	public class MPPCentral
	{
		/// <summary>Kinds of project server.</summary>
		public enum ServerVersion
		{
			Unknown, ProjectServer2003, ProjectServer2007
		}

		/// <summary>A plan on the server.</summary>
		public class Project
		{
			public int ID;
			public string Name = "";
			public string Prefix = "";
			public string Version = "";
			public bool Checkedout;
			public string CheckedoutUser = "";
			public DateTime LastModified;
		}

		private bool mAuthenticated;
		private ServerVersion mVersion = ServerVersion.Unknown;

		private const string NotYet = "Opening plans from a project server is not available in this build.";

		public MPPCentral()
		{
		}

		/// <summary>False until a logon on a server succeeds.</summary>
		public bool Authenticated
		{
			get { return mAuthenticated; }
		}

		/// <summary>The kind of the server last tested (Unknown before).</summary>
		public ServerVersion Version
		{
			get { return mVersion; }
		}

		public uint TestConnection(string url, bool quiet)
		{
			throw new NotSupportedException(NotYet);
		}

		public void SetCookie(string cookie, string url)
		{
			throw new NotSupportedException(NotYet);
		}

		public void LogonPS2007(bool windowsUser, string url, string userName, string password)
		{
			throw new NotSupportedException(NotYet);
		}

		/// <summary>The server's plans (Project) by ID.</summary>
		public SortedList GetProjects()
		{
			throw new NotSupportedException(NotYet);
		}

		public static int GetInt32(IDataRecord record, string column)
		{
			throw new NotSupportedException(NotYet);
		}
	}
}
