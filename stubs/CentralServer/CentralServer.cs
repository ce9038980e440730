// A plain stand-in of a project server, written for this project: it lets the viewer's File > Open from Project
// Server run here. It answers HTTP on 127.0.0.1 at the port given on its command line, in the protocol of the
// MPPCentral replacement (stubs/Velvario.HPV7/Model/Central.cs):
//   mono CentralServer.exe <port> <folder of MPX plans> <user>=<password> ... [<Windows account>] ...
// A plan is a file *.mpp or *.mpx of the folder: ID = its place in name order (1, 2, ...), name = the file name
// without extension, version = what follows the name's last '.' ("Published" when there is none), last
// modified = the file's date; a file <plan file>.checkout beside it marks it checked out by the user it holds.
// A Windows account (a user given without '=') logs on by name alone, as the identity of the Windows user running
// the viewer. Requests (any path before them is the Collaborate URL's own):
//   GET  .../version      "2007", then a line with the user of the request's session ("" when none);
//                         503 when the plan folder is missing
//   POST .../logon        form user=..&password=.. (or user=..&windows=1): a session cookie, or 401
//   GET  .../projects     a line per plan, tab-separated: ID, name, version, checked out (1/0), by whom, last
//                         modified (yyyy-MM-ddTHH:mm:ss); 401 without a session
//   GET  .../projects/ID  the plan as it is in the folder; 404 for an unknown ID, 401 without a session
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace CentralServer
{
	public class Server
	{
		private HttpListener mListener = new HttpListener();
		private string mFolder;
		/// <summary>Password by user; null for a Windows account.</summary>
		private Hashtable mPasswords = new Hashtable();
		/// <summary>User by session cookie.</summary>
		private Hashtable mSessions = new Hashtable();

		public Server(int port, string folder, string[] users)
		{
			mFolder = folder;
			foreach (string u in users)
			{
				int i = u.IndexOf('=');
				if (i < 0)
					mPasswords[u] = null;
				else
					mPasswords[u.Substring(0, i)] = u.Substring(i + 1);
			}
			mListener.Prefixes.Add("http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture) + "/");
		}

		public static void Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: CentralServer.exe <port> <folder of MPX plans> <user>=<password> ... [<Windows account>] ...");
				Environment.Exit(2);
			}
			string[] users = new string[args.Length - 2];
			Array.Copy(args, 2, users, 0, users.Length);
			new Server(int.Parse(args[0], CultureInfo.InvariantCulture), args[1], users).Start();
			Console.WriteLine("Project server stand-in on http://127.0.0.1:" + args[0] + "/ with the plans of " + args[1]);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>Listens and answers on a background thread until Stop.</summary>
		public void Start()
		{
			mListener.Start();
			Thread thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			mListener.Close();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = mListener.GetContext();
				}
				catch (Exception)
				{
					return; // stopped
				}
				try
				{
					Answer(context.Request, context.Response);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e.Message);
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
			}
		}

		private void Answer(HttpListenerRequest request, HttpListenerResponse response)
		{
			string path = request.Url.AbsolutePath.TrimEnd('/');
			Cookie cookie = request.Cookies["session"];
			string user = cookie != null && mSessions.ContainsKey(cookie.Value) ? (string)mSessions[cookie.Value] : "";
			string[] plans = Directory.Exists(mFolder) ? Plans() : new string[0];
			int id;
			if (path.EndsWith("/version"))
			{
				if (!Directory.Exists(mFolder))
					response.StatusCode = 503;
				else
					Write(response, Encoding.UTF8.GetBytes("2007\n" + user + "\n"));
			}
			else if (path.EndsWith("/logon") && request.HttpMethod == "POST")
			{
				Hashtable form = Form(request);
				string name = form.ContainsKey("user") ? (string)form["user"] : "";
				bool known = mPasswords.ContainsKey(name);
				string password = known ? (string)mPasswords[name] : null;
				bool ok = form.ContainsKey("windows") ? known && password == null : password != null && password == (string)form["password"];
				if (!ok)
				{
					response.StatusCode = 401;
					return;
				}
				string session = Guid.NewGuid().ToString("N");
				mSessions[session] = name;
				response.SetCookie(new Cookie("session", session, "/"));
				Write(response, Encoding.UTF8.GetBytes(name + "\n"));
			}
			else if (user == "")
				response.StatusCode = 401;
			else if (path.EndsWith("/projects"))
			{
				StringBuilder list = new StringBuilder();
				for (int i = 0; i < plans.Length; i++)
				{
					string name = Path.GetFileNameWithoutExtension(plans[i]);
					string version = name.LastIndexOf('.') > 0 ? name.Substring(name.LastIndexOf('.') + 1) : "Published";
					string by = File.Exists(plans[i] + ".checkout") ? File.ReadAllText(plans[i] + ".checkout").Trim() : null;
					list.Append((i + 1).ToString(CultureInfo.InvariantCulture)).Append('\t').Append(name).Append('\t')
						.Append(version).Append('\t').Append(by != null ? "1" : "0").Append('\t').Append(by).Append('\t')
						.Append(File.GetLastWriteTime(plans[i]).ToString("s", CultureInfo.InvariantCulture)).Append('\n');
				}
				Write(response, Encoding.UTF8.GetBytes(list.ToString()));
			}
			else if (path.Contains("/projects/") && int.TryParse(path.Substring(path.LastIndexOf('/') + 1), out id)
				&& id >= 1 && id <= plans.Length)
				Write(response, File.ReadAllBytes(plans[id - 1]));
			else
				response.StatusCode = 404;
		}

		/// <summary>The plan files of the folder in name order.</summary>
		private string[] Plans()
		{
			ArrayList plans = new ArrayList();
			foreach (string file in Directory.GetFiles(mFolder))
			{
				string extension = Path.GetExtension(file).ToLowerInvariant();
				if (extension == ".mpp" || extension == ".mpx")
					plans.Add(file);
			}
			plans.Sort(StringComparer.Ordinal);
			return (string[])plans.ToArray(typeof(string));
		}

		private static Hashtable Form(HttpListenerRequest request)
		{
			Hashtable form = new Hashtable();
			string body;
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();
			foreach (string pair in body.Split('&'))
			{
				int i = pair.IndexOf('=');
				if (i > 0)
					form[Uri.UnescapeDataString(pair.Substring(0, i).Replace('+', ' '))] =
						Uri.UnescapeDataString(pair.Substring(i + 1).Replace('+', ' '));
			}
			return form;
		}

		private static void Write(HttpListenerResponse response, byte[] bytes)
		{
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
		}
	}
}
