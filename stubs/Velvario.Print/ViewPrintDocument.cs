// Replacement, written for this project, of the library Velvario.Print: the print document of a printable view.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using Velvario.PrintEngine;

namespace Velvario.Print
{
	/// <summary>
	/// Prints a view's pages, laid out by its settings: the view lays them out at the start of each run
	/// (preview or print), blank pages are left out unless the settings print them, a chosen page range is kept,
	/// and each page gets its page number before the view draws it.
	/// </summary>
	internal class ViewPrintDocument : PrintDocument
	{
		private IPrintable mView;
		private AdvancedPrintSettings mSettings;
		private ArrayList mPages = new ArrayList();
		private int mNext;

		public ViewPrintDocument(IPrintable view, AdvancedPrintSettings settings)
		{
			mView = view;
			mSettings = settings;
			DocumentName = view.Name;
			PrinterSettings = settings.GetPrinterSettings();
			DefaultPageSettings = settings.CreatePageSettings();
		}

		/// <summary>The pages of the last run, as indexes of the view's pages.</summary>
		public ArrayList Pages
		{
			get { return mPages; }
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			Rectangle area = PrintEngine.PrintEngine.GetUsefulAreaOfThePage(DefaultPageSettings);
			mView.PrintStart(area);
			mPages.Clear();
			mNext = 0;
			int count = mView.NumberOfPages;
			if (!mSettings.PrintBlankPages)
				FindBlankPages(count);
			for (int i = 0; i < count; i++)
			{
				if (mSettings.PrintBlankPages || !mView.IsPageBlank(i))
					mPages.Add(i);
			}
			if (!PrintController.IsPreview && PrinterSettings.PrintRange == PrintRange.SomePages)
			{
				// FromPage and ToPage count the printed pages from 1.
				ArrayList kept = new ArrayList();
				for (int i = Math.Max(1, PrinterSettings.FromPage) - 1; i < PrinterSettings.ToPage && i < mPages.Count; i++)
					kept.Add(mPages[i]);
				mPages = kept;
			}
			if (mPages.Count == 0)
				e.Cancel = true;
		}

		/// <summary>
		/// Some views know a page is blank only once it is drawn, so every page is drawn once on a scratch
		/// bitmap before the run.
		/// </summary>
		private void FindBlankPages(int count)
		{
			Rectangle area = PrintEngine.PrintEngine.GetUsefulAreaOfThePage(DefaultPageSettings);
			Rectangle page = new Rectangle(0, 0, area.Right + DefaultPageSettings.Margins.Right, area.Bottom + DefaultPageSettings.Margins.Bottom);
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				for (int i = 0; i < count; i++)
				{
					g.ResetClip();
					mView.PrintPage(new PrintPageEventArgs(g, area, page, DefaultPageSettings), i);
				}
			}
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			mSettings.Current_Page = mSettings.FirstPageNumber + mNext;
			mSettings.Total_Pages = mSettings.FirstPageNumber - 1 + mPages.Count;
			mView.PrintPage(e, (int)mPages[mNext]);
			mNext++;
			e.HasMorePages = mNext < mPages.Count;
		}

		protected override void OnEndPrint(PrintEventArgs e)
		{
			base.OnEndPrint(e);
			mView.PrintEnd();
		}
	}
}
