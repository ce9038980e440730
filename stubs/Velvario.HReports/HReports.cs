// Replacement, written for this project, of the library Velvario.HReports: the reports of an open plan.
using System;
using Velvario.HPV7.Mpp;
using Velvario.Print;

namespace Velvario.HReports
{
	/// <summary>
	/// The reports of one open plan: the page settings the reports print with (their ViewData holds the plan)
	/// and the language of their texts. The program keeps one per open file and disposes it when the file closes.
	/// </summary>
	public class HReports : IDisposable
	{
		private AdvancedPrintSettings mSettings;
		private Lang mLang;

		public HReports(MPPFile mFile, AdvancedPrintSettings settings, Lang lang)
		{
			mSettings = settings;
			mLang = lang;
		}

		public AdvancedPrintSettings Settings
		{
			get { return mSettings; }
		}

		public Lang Lang
		{
			get { return mLang; }
		}

		/// <summary>Lets go of the closed plan.</summary>
		public void Dispose()
		{
			mSettings = null;
		}
	}
}
