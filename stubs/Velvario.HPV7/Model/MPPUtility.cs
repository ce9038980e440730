// Replacement, written for this project, of the helpers of the plan library Velvario.HPV7.
using System;
using System.Globalization;
using System.IO;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// Text helpers.
	/// </summary>
	public static class MPPUtility
	{
		/// <summary>A menu text without its accelerator marks: "&amp;Open" gives "Open", "&amp;&amp;" gives "&amp;".</summary>
		public static string RemoveAmp(string text)
		{
			if (text == null)
				return null;
			return text.Replace("&&", "\u0001").Replace("&", "").Replace("\u0001", "&");
		}

		/// <summary>A number with the plan's currency digits and separators, without the symbol.</summary>
		public static string FormatNumber(decimal value, NumberFormatInfo format)
		{
			return value.ToString("N", format != null ? format : NumberFormatInfo.CurrentInfo);
		}

		/// <summary>An amount with the plan's currency settings: "$1,200.00", "1.200,00 €" ...</summary>
		internal static string FormatCurrency(decimal value, CurrencySettings settings)
		{
			if (settings == null)
				settings = new CurrencySettings();
			return value.ToString("C", CurrencyFormat(settings));
		}

		/// <summary>The number format of the currency settings (symbol, digits, separators, placement).</summary>
		internal static NumberFormatInfo CurrencyFormat(CurrencySettings settings)
		{
			NumberFormatInfo format = (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone();
			format.CurrencySymbol = settings.CurrencySymbol;
			format.CurrencyDecimalDigits = Math.Max(0, Math.Min(99, settings.CurrencyDigits));
			format.NumberDecimalDigits = format.CurrencyDecimalDigits;
			format.CurrencyGroupSeparator = format.NumberGroupSeparator = settings.ThousandsSeparator;
			format.CurrencyDecimalSeparator = format.NumberDecimalSeparator = settings.DecimalSeparator;
			// Positive patterns: 0 "$n", 1 "n$", 2 "$ n", 3 "n $" - the order of SymbolPosition.
			format.CurrencyPositivePattern = Math.Max(0, Math.Min(3, settings.SymbolPosition));
			format.CurrencyNegativePattern = new int[] { 1, 5, 9, 8 }[format.CurrencyPositivePattern];
			return format;
		}

		/// <summary>The address a hyperlink opens: the address, then "#" and the sub-address when there is one.</summary>
		internal static string Href(string address, string subAddress)
		{
			if (subAddress == null || subAddress == "")
				return address;
			return address + "#" + subAddress;
		}

		private static readonly string[] sRunnable = { ".exe", ".com", ".bat", ".cmd", ".pif", ".scr", ".vbs", ".vbe", ".js", ".jse", ".wsf", ".wsh", ".msi", ".lnk", ".hta", ".cpl", ".reg" };

		/// <summary>True when the address names a file that would run as a program.</summary>
		internal static bool IsDangerous(string href)
		{
			if (href == null || href == "")
				return false;
			string path = href;
			int hash = path.IndexOf('#');
			if (hash >= 0)
				path = path.Substring(0, hash);
			path = path.Trim().ToLowerInvariant();
			foreach (string extension in sRunnable)
				if (path.EndsWith(extension))
					return true;
			return false;
		}
	}
}
