// Replacement, written for this project, of the project server access of the plan library Velvario.HPV7: it speaks
// HTTP to the project server at the Collaborate URL (the plain stand-in server is stubs/CentralServer).
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// The connection to a project server ("Central"). Requests go to the server's URL plus "/version", "/logon",
	/// "/projects" and "/projects/ID"; the logon is a session cookie kept in this object's cookies.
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

		/// <summary>TestConnection's answer when the server is reached but can't reach its plans.</summary>
		private const uint DatabaseError = 0x8C040003;

		private bool mAuthenticated;
		private ServerVersion mVersion = ServerVersion.Unknown;
		private string mUrl = "";
		private CookieContainer mCookies = new CookieContainer();

		public MPPCentral()
		{
		}

		/// <summary>False until a logon on a server succeeds, and again once the server no longer knows the session.</summary>
		public bool Authenticated
		{
			get { return mAuthenticated; }
		}

		/// <summary>The kind of the server last tested (Unknown before).</summary>
		public ServerVersion Version
		{
			get { return mVersion; }
		}

		/// <summary>Asks the server at url its version and whether it still knows this object's session (Authenticated
		/// is false unless it does): 0 when it answers, 0x8C040003 when it answers that it can't reach its plans,
		/// uint.MaxValue when it can't be reached or is no project server. The callers show the messages (quiet or not).</summary>
		public uint TestConnection(string url, bool quiet)
		{
			string[] lines;
			mAuthenticated = false;
			try
			{
				lines = Text(Send(url, "/version", null)).Split('\n');
			}
			catch (WebException e)
			{
				HttpWebResponse response = e.Response as HttpWebResponse;
				if (response != null && response.StatusCode == HttpStatusCode.ServiceUnavailable)
					return DatabaseError;
				return uint.MaxValue;
			}
			catch (UriFormatException)
			{
				return uint.MaxValue;
			}
			if (lines[0].Trim() == "2007")
				mVersion = ServerVersion.ProjectServer2007;
			else if (lines[0].Trim() == "2003")
				mVersion = ServerVersion.ProjectServer2003;
			else
				return uint.MaxValue;
			mUrl = url;
			mAuthenticated = lines.Length > 1 && lines[1].Trim() != "";
			return 0;
		}

		/// <summary>Keeps the session cookie a 2003 server's logon page gave ("name=value").</summary>
		public void SetCookie(string cookie, string url)
		{
			mCookies.SetCookies(new Uri(url), cookie);
			mUrl = url;
			mAuthenticated = cookie.Trim() != "";
		}

		/// <summary>Logs on to a 2007 server with a user name and password, or, when windowsUser is set and no user
		/// name is given, as the Windows user running the program. Authenticated tells whether the server took it.</summary>
		public void LogonPS2007(bool windowsUser, string url, string userName, string password)
		{
			string form;
			if (windowsUser && userName == "")
				form = "windows=1&user=" + Uri.EscapeDataString(Environment.UserName);
			else
				form = "user=" + Uri.EscapeDataString(userName) + "&password=" + Uri.EscapeDataString(password);
			mAuthenticated = false;
			try
			{
				Send(url, "/logon", form).Close();
				mUrl = url;
				mAuthenticated = true;
			}
			catch (WebException)
			{
				// refused (401) or the server can't be reached: not logged on
			}
		}

		/// <summary>The server's plans (Project) by ID.</summary>
		public SortedList GetProjects()
		{
			SortedList projects = new SortedList();
			foreach (string line in Text(Send(mUrl, "/projects", null)).Split('\n'))
			{
				string[] f = line.TrimEnd('\r').Split('\t');
				if (f.Length < 6)
					continue;
				Project p = new Project();
				p.ID = int.Parse(f[0], CultureInfo.InvariantCulture);
				p.Name = f[1];
				p.Version = f[2];
				p.Prefix = p.Name.EndsWith("." + p.Version) ? p.Name.Substring(0, p.Name.Length - p.Version.Length - 1) : p.Name;
				p.Checkedout = f[3] == "1";
				p.CheckedoutUser = f[4];
				p.LastModified = DateTime.ParseExact(f[5], "s", CultureInfo.InvariantCulture);
				projects.Add(p.ID, p);
			}
			return projects;
		}

		/// <summary>The plan with this ID as the server hands it over (an MPX plan).</summary>
		internal Stream GetProject(int projectID)
		{
			return Send(mUrl, "/projects/" + projectID.ToString(CultureInfo.InvariantCulture), null).GetResponseStream();
		}

		/// <summary>An integer column of a database row (0 for NULL).</summary>
		public static int GetInt32(IDataRecord record, string column)
		{
			object value = record[column];
			return value == DBNull.Value ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		/// <summary>GET (form null) or POST of a form to the server's url + path, with this object's cookies.</summary>
		private HttpWebResponse Send(string url, string path, string form)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url.TrimEnd('/') + path);
			request.CookieContainer = mCookies;
			if (form != null)
			{
				byte[] body = Encoding.UTF8.GetBytes(form);
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				request.ContentLength = body.Length;
				using (Stream s = request.GetRequestStream())
					s.Write(body, 0, body.Length);
			}
			return (HttpWebResponse)request.GetResponse();
		}

		private static string Text(HttpWebResponse response)
		{
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				return reader.ReadToEnd();
		}
	}
}
