/*
 * Keeps the application's settings in an XML document saved as Settings.ini in the settings folder
 * and mirrors them in public fields. The constructor loads the file; if loading or reading fails
 * it writes a default document and loads again. Sincronize(false) copies the document into the
 * fields and into Global.Language and Global.LanguagePath, while Sincronize(true), SaveOptions and
 * SaveLanguage write back and save the whole document. The recent-files list keeps the newest path
 * at index 0 and is capped at RecentlyFileNumber entries. When the stored language file no longer
 * exists, GetLanguageFilePath picks one from the Languages folder under Global.GetAppPath().
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Data;
using System.Data.OleDb;
using System.IO;

using System.Runtime.Serialization.Formatters.Binary;

using System.Drawing.Printing;

using System.Globalization;



using Velvario.HPV_Solo;
using Velvario.HPV_Solo.Forms;

namespace Velvario.HPV_Solo.Utils
{
	public class Recent
	{
        /// <summary>
        /// The loaded settings; every save writes the whole document to Settings.ini, so a change
        /// one method makes to it is stored by the next save from any method.
        /// </summary>
        private System.Xml.XmlDocument xSettings;
		/// <summary>
		/// The Recent element found by LoadXML; Sincronize reads Count and the FileN attributes
		/// from it and writes the FileN attributes back.
		/// </summary>
		private System.Xml.XmlNode xRecent;
		/// <summary>
		/// Recent file paths, newest first, rebuilt from the FileN attributes on each load.
		/// </summary>
		public System.Collections.ArrayList items; 

		public bool SearchSubfolders = true;
		public bool ShowStatusBar = true;
		public bool ShowScrollBars = true;
		public bool OpenLastFileOnStartup;
		public bool UseRecentlyUsedFileList = true;
		public bool ShowHighlight = true;
		public int DateFormat = 9;

		public string CollaborateURL = "";
		public bool CollaborateWindowsUser = true;
		public string CollaborateUsername = "";
		public int CollaborateMethodIndex = 0;
		/// <summary>
		/// The default of 4 matches the default document; a load replaces it with the stored Count.
		/// </summary>
		private int _RecentlyFileNumber = 4;

        private string mApplicationPath;
		private string mSettingsPath;

        private string Name = "Recent class";
        
		public Velvario.HPV7.Mpp.MPPCentral CollaborateMPP = new Velvario.HPV7.Mpp.MPPCentral();

		/// <summary>
		/// Lowering the value drops the oldest entries at once by removing the item at the new
		/// limit repeatedly; six items and a new value of 4 give two removals at index 4, leaving
		/// four. Raising it leaves the list as is. The trimmed list reaches the FileN attributes
		/// only at the next Sincronize(true).
		/// </summary>
		public int RecentlyFileNumber {
			get { return _RecentlyFileNumber; }
			set { 
				if (value < items.Count) {
					int i;
					int extra = items.Count - value;
					for (i=0; i<extra; i++) {
						items.RemoveAt(value);
					}
				}
				_RecentlyFileNumber = value;
			}
		}

		/// <summary>
		/// A failed first load (missing or unreadable file, or a missing element or attribute) is
		/// answered by writing the default document over Settings.ini and loading again; the second
		/// result is not checked.
		/// </summary>
		public Recent(string mSettingPath, string mApplicationPath)
		{
			this.mSettingsPath = mSettingPath;
			this.mApplicationPath = mApplicationPath;
			if (!LoadXML()) {
				CreateXML();
				LoadXML();
			}
		}

		/// <summary>
		/// Resets items and the document before loading, so a second attempt starts clean. Any
		/// exception, or a false from Sincronize, which catches its own errors, makes the result
		/// false.
		/// </summary>
		private bool LoadXML() {
            bool bRet = true;

            try
            {
                items = new System.Collections.ArrayList();
                xSettings = new System.Xml.XmlDocument();
                xSettings.Load(this.mSettingsPath + "\\Settings.ini");

                xRecent = xSettings.SelectSingleNode("//SETTINGS/Recent");

                bRet &= Sincronize(false);

                // The stored path is kept while its file exists. Otherwise (the default names
                // Languages\English.xml) a fresh lookup that follows the Windows UI language replaces it.
                if (!File.Exists(Global.LanguagePath)) Global.LanguagePath = "";

                // An empty path gets a fresh lookup; a found path is stored in the Language
                // element and saved through Sincronize(true), which also rewrites the FileN
                // attributes.
                if (Global.LanguagePath == "")
                {
                    Global.LanguagePath = GetLanguageFilePath(Global.Language);
                    if (Global.LanguagePath != "")
                    {
                        xSettings.SelectSingleNode("//SETTINGS/Language").Attributes["Path"].InnerText = Global.LanguagePath;
                        bRet = bRet && Sincronize(true);
                    }
                }
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

		/// <summary>
		/// Errors here are shown through ErrorHandler and not thrown, so the constructor still goes
		/// on to its second load.
		/// </summary>
		private void CreateXML() {
		    try
		    {
                // Default settings. The Recent element carries four File attributes, the slots
                // Sincronize(true) writes back for the default count.
                string xRoot = "<SETTINGS>";

                //Recent
                xRoot = xRoot + "<Recent Count=\"4\" File1=\"\" File2=\"\" File3=\"\" File4=\"\"/>";

                xRoot = xRoot + "<OpenLastFile>false</OpenLastFile>";

                xRoot = xRoot + "<ShowHighlight>true</ShowHighlight>";

                xRoot = xRoot + "<ShowStatusBar>true</ShowStatusBar>";

                xRoot = xRoot + "<ShowScrollBars>true</ShowScrollBars>";

                xRoot = xRoot + "<DateFormat>9</DateFormat>";

                // The default language path is built from the application path given to the
                // constructor.
                xRoot = xRoot + "<Language Value=\"En\" Path=\"" + this.mApplicationPath + "\\Languages\\English.xml\" />";
                
				xRoot = xRoot + "<Collaborate MethodIndex=\"0\" URL=\"\" WindowsUser=\"True\" Username=\"\" Password=\"\" Remember=\"False\" />";

                xRoot = xRoot + "</SETTINGS>";

                xSettings = new System.Xml.XmlDocument();
                xSettings.LoadXml(xRoot);

                xSettings.Save(this.mSettingsPath + "\\Settings.ini");
            }
            catch (Exception ex)
            {
                ErrorHandler.ShowError(Name, "Constructor", ex);
            }
        }

		/// <summary>
		/// Inserts the path at the front, removes later entries equal to it under string.CompareTo,
		/// which is case-sensitive, trims to RecentlyFileNumber and saves. With a limit of 4, [a,
		/// b, c, d] plus c gives [c, a, b, c, d], the copy at index 3 is removed and [c, a, b, d]
		/// remains; [a, b, c, d] plus e gives [e, a, b, c, d] and the trim removes index 4, leaving
		/// [e, a, b, c].
		/// </summary>
		public void Add(string file_name) {
            try
            {
                items.Insert(0, file_name);

                int i;

                for (i = 1; i < items.Count; i++)
                {
                    if (file_name.CompareTo(items[i].ToString()) == 0)
                    {
                        items.RemoveAt(i);
                    }
                }

                if (items.Count > RecentlyFileNumber)
                {
                    for (i = 0; i < items.Count - RecentlyFileNumber; i++)
                    {
                        items.RemoveAt(RecentlyFileNumber);
                    }
                }

                Sincronize(true);
            }
            catch (Exception ex)
            {
                ErrorHandler.ShowError(Name, "Add", ex);
            }
        }

        /// <summary>
        /// Tries, in order, the Windows UI language, the current UI culture, "En", and finally the
        /// first .xml file in the Languages folder; a file matches when its //Root/Info/SLangName
        /// text equals the code, ignoring case. The matching code is stored in Global.Language as a
        /// side effect. Any exception, such as a missing folder or a file without that node,
        /// returns "".
        /// </summary>
        private string GetLanguageFilePath(string sShortLang)
        {
            try
            {
                DirectoryInfo DLang = new DirectoryInfo(Global.GetAppPath() + "\\Languages");
                FileInfo[] FLangs = DLang.GetFiles("*.xml");
                XmlDocument doc = new XmlDocument();

                //Get current MS Windows UI Language
                string sMWLang = "";

                // Reads MultiUILanguageID under HKEY_CURRENT_USER\Control Panel\Desktop; if the
                // key is missing, OpenSubKey returns null, the next call throws, and sMWLang stays
                // "" so the following step is used.
                try
                {
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Control Panel\\Desktop");
                    int uiLanguageID = System.Convert.ToInt32(key.GetValue("MultiUILanguageID", (object)0));

                    sMWLang = GetShortLanguage(uiLanguageID);
                }
                catch (Exception ex)
                {
                }

                if (sMWLang != "")
                {
                    sShortLang = sMWLang;
                    int i;

                    for (i = 0; i < FLangs.Length; i++)
                    {
                        doc.Load(FLangs[i].FullName);
                        if (doc.SelectSingleNode("//Root/Info/SLangName").InnerText.ToLower() == sShortLang.ToLower())
                        {
                            Global.Language = sShortLang;
                            return FLangs[i].FullName;
                        }
                    }
                }

                //Get current OS InstallLanguage
                sShortLang = GetShortLanguage(CultureInfo.CurrentUICulture.LCID);

                // A culture that GetShortLanguage does not map falls back to "En".
                if (sShortLang == "") sShortLang = "En";

                int iLargoFLangs;

                for (iLargoFLangs = 0; iLargoFLangs < FLangs.Length; iLargoFLangs++)
                {
                    doc.Load(FLangs[iLargoFLangs].FullName);
                    if (doc.SelectSingleNode("//Root/Info/SLangName").InnerText.ToLower() == sShortLang.ToLower())
                    {
                        Global.Language = sShortLang;
                        return FLangs[iLargoFLangs].FullName;
                    }
                }

                sShortLang = "En";

                int iLargoFLangsEn;

                for (iLargoFLangsEn = 0; iLargoFLangsEn < FLangs.Length; iLargoFLangsEn++)
                {
                    doc.Load(FLangs[iLargoFLangsEn].FullName);
                    if (doc.SelectSingleNode("//Root/Info/SLangName").InnerText.ToLower() == sShortLang.ToLower())
                    {
                        Global.Language = sShortLang;
                        return FLangs[iLargoFLangsEn].FullName;
                    }
                }

                //If previous logic is fail
                int i2;

                // Last resort: the first file is taken whatever its language, and its SLangName is
                // stored lowercased, unlike the mixed-case codes the earlier steps store.
                for (i2 = 0; i2 < FLangs.Length; i2++)
                {
                    doc.Load(FLangs[i2].FullName);

                    sShortLang = doc.SelectSingleNode("//Root/Info/SLangName").InnerText.ToLower();
                    Global.Language = sShortLang;

                    return FLangs[i2].FullName;
                }

                // Reached only when the folder has no .xml files.
                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Maps a culture ID to the codes the language files use, by the culture's two-letter ISO
        /// name. Most codes capitalize the ISO name, but ja becomes Jp, zh Cn, cs Cz and sv Se. An
        /// unlisted language, or an ID that CultureInfo rejects, returns "".
        /// </summary>
        private string GetShortLanguage(int id)
        {
            string return_value = "";

            try
            {
                //Get correct culture

                CultureInfo cultureinfo = new CultureInfo(id);
                switch (cultureinfo.TwoLetterISOLanguageName)
                {
                    case "en":
                        return_value = "En";
                        break;
                    case "fr":
                        return_value = "Fr";
                        break;
                    case "de":
                        return_value = "De";
                        break;
                    case "it":
                        return_value = "It";
                        break;
                    case "ja":
                        return_value = "Jp";
                        break;
                    case "es":
                        return_value = "Es";
                        break;
                    case "ro":
                        return_value = "Ro";
                        break;
                    case "ru":
                        return_value = "Ru";
                        break;
                    case "zh":
                        return_value = "Cn";
                        break;
                    case "cs":
                        return_value = "Cz";
                        break;
                    case "nl":
                        return_value = "Nl";
                        break;
                    case "sv":
                        return_value = "Se";
                        break;
                }
            }
            catch (Exception ex)
            {
            }

            return return_value;
        }

        /// <summary>
        /// true writes the recent list into the Recent element and saves; false reads the whole
        /// document into the fields and Global. Any exception, such as a missing element or a value
        /// Convert cannot parse, returns false, and values read before it stay set.
        /// </summary>
        private bool Sincronize(bool direction)
        {
            bool bRet = true;
            int i;
            try
            {
                //direction = writing true
                if (direction)
                {
                    // One File attribute per slot, at least four (a count above four adds them),
                    // and unused slots are cleared.
                    for (i = 1; i <= Math.Max(4, RecentlyFileNumber); i++)
                    {
                        // With a limit of 6 and three items, File1 to File3 get the paths and
                        // File4 to File6 are set to "", SetAttribute adding any that do not exist
                        // yet.
                        if (i <= items.Count)
                        {
                            ((XmlElement)xRecent).SetAttribute("File" + i.ToString(), items[i - 1].ToString());
                        }
                        else
                        {
                            ((XmlElement)xRecent).SetAttribute("File" + i.ToString(), "");
                        }
                    }
                    xSettings.Save(this.mSettingsPath + "\\Settings.ini");
                }
                else
                {
                    Global.Language = xSettings.SelectSingleNode("//SETTINGS/Language").Attributes["Value"].InnerText;
                    Global.LanguagePath = xSettings.SelectSingleNode("//SETTINGS/Language").Attributes["Path"].InnerText;

                    // Stored booleans are lowercased before Convert.ToBoolean, which accepts
                    // "true" and "false"; SaveOptions writes them as "True" or "False".
                    OpenLastFileOnStartup = System.Convert.ToBoolean(xSettings.SelectSingleNode("//SETTINGS/OpenLastFile").InnerText.ToLower());

                    ShowHighlight = System.Convert.ToBoolean(xSettings.SelectSingleNode("//SETTINGS/ShowHighlight").InnerText.ToLower());

                    ShowScrollBars = System.Convert.ToBoolean(xSettings.SelectSingleNode("//SETTINGS/ShowScrollBars").InnerText.ToLower());

                    ShowStatusBar = System.Convert.ToBoolean(xSettings.SelectSingleNode("//SETTINGS/ShowStatusBar").InnerText.ToLower());

                    DateFormat = System.Convert.ToInt32(xSettings.SelectSingleNode("//SETTINGS/DateFormat").InnerText.ToLower());
                    
                    //Collaborate
					System.Xml.XmlNode xCollaborate = xSettings.SelectSingleNode("//SETTINGS/Collaborate");
					CollaborateMethodIndex = System.Convert.ToInt32(xCollaborate.Attributes["MethodIndex"].Value);
					
					CollaborateURL = xCollaborate.Attributes["URL"].Value;
					
					CollaborateWindowsUser = System.Convert.ToBoolean(xCollaborate.Attributes["WindowsUser"].Value);

					CollaborateUsername = xCollaborate.Attributes["Username"].Value;
					// An empty stored user name takes the current Windows account name, and the
					// check after the recent list writes it back.
					if (CollaborateUsername == string.Empty)
					{
                        string user_name = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                        // user name will (at least when connected to a web-based PWA site) be in the form "windows domain\windows username"...we don't want the domain part of the string
                        if (user_name.IndexOf(@"\") > 0)
                        {
                            user_name = user_name.Substring(user_name.LastIndexOf(@"\") + 1);
                        }
                        CollaborateUsername = user_name;
					}
					
					// Going through the property trims items, which LoadXML has just emptied; the
					// list is then cleared and rebuilt from the attributes.
					RecentlyFileNumber = System.Convert.ToInt32(xRecent.Attributes["Count"].Value);

                    items.Clear();
                    string sItem;
					
					// A Count above 4 may ask for File5 and beyond before a file has been added
					// with that count; the list ends at the first missing attribute.
					for (i=1; i<=RecentlyFileNumber && xRecent.Attributes["File" + i.ToString()] != null;i++) {
						sItem = xRecent.Attributes["File" + i.ToString()].Value;
						// Empty slots are skipped without ending the list, so File1="" and
						// File2="x" give the single item x.
						if (sItem != "") {
							items.Add(sItem);
                        }
                    }
                    // Saves the filled-in user name, so the account lookup happens only on a load
                    // that finds the name empty.
                    if (xCollaborate.Attributes["Username"].Value == string.Empty)
                    {
                        xCollaborate.Attributes["Username"].Value = CollaborateUsername;
                        xSettings.Save(this.mSettingsPath + "\\Settings.ini");
                    }
                 }
            }
            catch (Exception)
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Writes and saves the language at once; Global.Language and Global.LanguagePath are not
        /// changed here.
        /// </summary>
        public void SaveLanguage(string lang, string path)
        {
            xSettings.SelectSingleNode("//SETTINGS/Language").Attributes["Value"].InnerText = lang;
            xSettings.SelectSingleNode("//SETTINGS/Language").Attributes["Path"].InnerText = path;

            xSettings.Save(this.mSettingsPath + "\\Settings.ini");
        }

        /// <summary>
        /// Writes every option field and Count, then saves; booleans go out as "True" or "False".
        /// The FileN attributes are saved as they stand in the document, which only
        /// Sincronize(true) updates.
        /// </summary>
        public void SaveOptions()
        {
            xSettings.SelectSingleNode("//SETTINGS/OpenLastFile").InnerText = OpenLastFileOnStartup.ToString();

            xSettings.SelectSingleNode("//SETTINGS/ShowHighlight").InnerText = ShowHighlight.ToString();

            xSettings.SelectSingleNode("//SETTINGS/ShowStatusBar").InnerText = ShowStatusBar.ToString();

            xSettings.SelectSingleNode("//SETTINGS/ShowScrollBars").InnerText = ShowScrollBars.ToString();

            xSettings.SelectSingleNode("//SETTINGS/DateFormat").InnerText = DateFormat.ToString();

            xSettings.SelectSingleNode("//SETTINGS/Recent").Attributes["Count"].Value = RecentlyFileNumber.ToString();

            //Collaborate
			System.Xml.XmlNode xCollaborate = xSettings.SelectSingleNode("//SETTINGS/Collaborate");
			xCollaborate.Attributes["MethodIndex"].InnerText = CollaborateMethodIndex.ToString();
			
			xCollaborate.Attributes["URL"].Value = CollaborateURL;
			
			xCollaborate.Attributes["WindowsUser"].Value = CollaborateWindowsUser.ToString();

			xCollaborate.Attributes["Username"].Value = CollaborateUsername;

			xSettings.Save(this.mSettingsPath + "\\Settings.ini");
        }
	}
}
