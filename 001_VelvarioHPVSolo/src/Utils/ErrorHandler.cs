using System;
using System.IO;
using System.Windows.Forms;

namespace Velvario.HPV_Solo.Utils
{
	/// <summary>
	/// Reports an error the program caught: shows it to the user and appends it to Error.log in
	/// the install folder.
	/// </summary>
	public class ErrorHandler
	{
		/// <summary>
		/// Install folder, set by Solo.Main. Until then the log goes to the working folder.
		/// </summary>
		public static string appPath = "";
		/// <summary>
		/// Program version, set by Solo.Main; shown in the message title and written to the log.
		/// </summary>
		public static string version = "";

		private ErrorHandler()
		{
		}

		/// <summary>
		/// Writes the error with the class and method that caught it to Error.log, then shows its
		/// message.
		/// </summary>
		public static void ShowError(string mClass, string mMethod, Exception mError)
		{
			try
			{
				File.AppendAllText(Path.Combine(appPath, "Error.log"),
					DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + version + "] " + mClass + "." + mMethod +
					Environment.NewLine + mError.ToString() + Environment.NewLine + Environment.NewLine);
			}
			catch (IOException)
			{
				// A log that cannot be written (a read-only install folder) must not hide the error.
			}
			catch (UnauthorizedAccessException)
			{
			}

			MessageBox.Show(mError.Message + Environment.NewLine + Environment.NewLine + mClass + " - " + mMethod,
				"HPV Solo 2007 SP2 [" + version + "]", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
