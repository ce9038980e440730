// Replacement, written for this project, of the language support of the Velvario.HPV7 library.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Velvario.HPV7.Mpp
{
	/// <summary>
	/// The texts of one language, read from a Languages\*.xml file:
	/// Root/Info/SLangName (short name, e.g. En), Root/Info/LangName (e.g. English) and
	/// Root/Texts/Text elements with a Key attribute and the text as content. A text may hold the
	/// two characters \n where a line break belongs.
	/// </summary>
	public class Lang
	{
		private string mPathToLangFile = "";
		private string mShortName = "";
		private string mLanguage = "";
		private Dictionary<string, string> mDictionary = new Dictionary<string, string>();

		public Lang()
		{
		}

		/// <summary>
		/// Full path of the language file LoadLangFile reads.
		/// </summary>
		public string PathToLangFile
		{
			get { return mPathToLangFile; }
			set { mPathToLangFile = value; }
		}

		/// <summary>
		/// Every text by its key. A key the file lacks throws KeyNotFoundException: the file must
		/// hold every key the program reads.
		/// </summary>
		public Dictionary<string, string> HPVDictionary
		{
			get { return mDictionary; }
		}

		/// <summary>
		/// The language's name from Root/Info/LangName (SLangName when the file has none).
		/// </summary>
		public string Language
		{
			get { return mLanguage; }
		}

		/// <summary>
		/// The short name in capitals, as in the start file's name: "EN" opens startEN.dat.
		/// </summary>
		public string ShortLanguage
		{
			get { return mShortName.ToUpper(); }
		}

		/// <summary>
		/// Reads the file named by PathToLangFile; the texts of a former load are dropped.
		/// </summary>
		public void LoadLangFile()
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(mPathToLangFile);
			mDictionary.Clear();
			XmlNode node = doc.SelectSingleNode("//Root/Info/SLangName");
			mShortName = node != null ? node.InnerText.Trim() : "";
			node = doc.SelectSingleNode("//Root/Info/LangName");
			mLanguage = node != null ? node.InnerText.Trim() : mShortName;
			foreach (XmlNode text in doc.SelectNodes("//Root/Texts/Text"))
			{
				XmlAttribute key = text.Attributes["Key"];
				if (key != null)
					mDictionary[key.Value] = text.InnerText;
			}
		}

		/// <summary>
		/// The text of a key as the file holds it (a line break stays written \n). A key the file
		/// lacks gives the key itself, so the gap shows where the text belongs.
		/// </summary>
		public string ValueForKey(string key)
		{
			string text;
			if (key != null && mDictionary.TryGetValue(key, out text))
				return text;
			return key;
		}

		/// <summary>
		/// The text of a key with every \n turned into a line break.
		/// </summary>
		public string ValueForKeyNewLine(string key)
		{
			return ValueForKey(key).Replace("\\n", Environment.NewLine);
		}
	}
}
