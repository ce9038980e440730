// Replacement, written for this project, of the exceptions of the plan library Velvario.HPV7.
using System;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// A plan that can't be read: not an MPX plan, or a record the reader can't take (the inner exception names the line).
	/// </summary>
	public class MPXException : Exception
	{
		public MPXException(string message) : base(message)
		{
		}

		public MPXException(string message, Exception inner) : base(message, inner)
		{
		}
	}

	/// <summary>
	/// A protected plan opened without its password (message: the language's kException_InvalidPass) or with a
	/// wrong one (kException_IncorectPass). File is the plan's path.
	/// </summary>
	public class MPPPasswordException : Exception
	{
		private string mFile;

		public MPPPasswordException(string message, string file) : base(message)
		{
			mFile = file;
		}

		public string File
		{
			get { return mFile; }
		}
	}
}
