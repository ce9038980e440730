using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Velvario.XMLData;
using TD.SandBar;
using ToolBar = TD.SandBar.ToolBar;
using System.Xml.Serialization;
using System.IO;

namespace Velvario.HPV_Solo.Utils.Toolbar
{
    /// <summary>
    /// This class manages the Customization Toolbar File this file is based
    /// upon a user's domain and computer so that the customizer can have his
    /// toolbar setting every time he uses a hpv application
    /// </summary>
    public sealed class ToolBarCustomizationManager
    {
        #region private variables

        /// <summary>
        /// Strig contaning the File Name of the toolbar.ini file
        /// </summary>
        readonly string mFilename = "toolbar.ini";

        /// <summary>
        /// String contaning the path of the file - can be an ip address or
        /// uri
        /// ex: \\192.168.0.1\toolbar.ini
        /// </summary>
        private readonly String mPath;

        /// <summary>
        /// a ToolBar from SandBar that holds all the ToolBar that comes with
        /// microsoft office 
        /// </summary>
        private readonly ToolBar mStandard;

        private readonly ToolBar mFormat;

        private readonly MenuBar mMenuBar;

        /// <summary>
        /// string type containg the name of the file plus its path
        /// </summary>
        private string mToolbarCustomizationFile
        {
            get
            {
                // For a path of C:\Settings this gives C:\Settings\toolbar.ini.
                return mPath + @"\" + mFilename;
            }
        }

        /// <summary>
        /// variable that holds the information of the XMLtoolbar.cs class
        /// as a singleton
        /// </summary>
        XMLToolBar mToolBar = new XMLToolBar();
        #endregion private variables

        #region singleton pattern
        /// <summary>
        /// static ToolBarCustomizationManager type that holds the instance
        /// of this class as a singleton
        /// </summary>
        private static volatile ToolBarCustomizationManager mInstance;


        ///<summary>
        /// gets the instance of this object - whichever one it is (singleton pattern)
        /// generally with parameters
        /// </summary>
        public static ToolBarCustomizationManager Instance(ToolBar mStandard, ToolBar mFormat, MenuBar mMenuBar, string mPath)
        {
            // Only the first call creates the instance. Its toolbars, menu bar and path stay fixed
            // from then on, and the arguments of later calls are ignored.
            if (mInstance == null)
            {
                mInstance = new ToolBarCustomizationManager(mStandard, mFormat, mMenuBar, mPath);
            }

            return mInstance;
        }


        /// <summary>
        /// private constructor of this object (singleton pattern)
        /// </summary>
        private ToolBarCustomizationManager(ToolBar mStandard, ToolBar mFormat, MenuBar mMenuBar, string mPath)
        {
            // The constructor only stores its arguments. Nothing is read from the file until Load
            // is called.
            this.mStandard = mStandard;
            this.mFormat = mFormat;
            this.mMenuBar = mMenuBar;
            this.mPath = mPath;
        }
        #endregion

        #region main functions

        /// <summary>
        /// allows the class to save the toolbar information as has been 
        /// customized by a user
        /// 
        /// the information is save on an XML file serialized from the
        /// Object
        /// </summary>
        public void Save()
        {
            try
            {
                // Counts every item, whatever its type, so the number stays equal to its index in
                // Items.
                int counter = 0;

                // clears the items in the xml
                mToolBar.XMLStandard.Items.Clear();
                
                // sets the toolbar standard
                mToolBar.XMLStandard.Visible = mStandard.Visible;
                // Only the toolbar's own left and top are kept. Load restores them together as one
                // location.
                mToolBar.XMLStandard.Left = mStandard.Left;
                mToolBar.XMLStandard.Top = mStandard.Top;

                XMLKey lXMLKey;
                foreach (object o in mStandard.Items)
                {
                    lXMLKey = new XMLKey();

                    // for a buttonitem
                    if (o is ButtonItem)
                    {
                        // IDs are the item's position with a toolbar prefix, such as s0, s1, s2.
                        // Load never reads them, so reordering or inserting items in the toolbar
                        // shifts saved visibility onto other items.
                        lXMLKey.ID = string.Format("s{0}", counter);
                        lXMLKey.Visible = (o as ButtonItem).Visible;
                    }

                    // for combobox
                    if (o is ComboBoxItem)
                    {
                        lXMLKey.ID = string.Format("s{0}", counter);
                        lXMLKey.Visible = (o as ComboBoxItem).Visible;
                    }

                    // A key is added for every item, even one of an unhandled type that gets no ID
                    // and Visible false. This keeps key N paired with item N, and skipping it
                    // would shift every later item onto the wrong key when loading.
                    mToolBar.XMLStandard.Items.Add(lXMLKey);
                    counter++;
                }

                // A separate counter, so Format IDs start again at zero.
                int counter1 = 0;

                // clears the items in the xml
                mToolBar.XMLFormat.Items.Clear();
                
                // sets the toolbar format
                mToolBar.XMLFormat.Visible = mFormat.Visible;
                mToolBar.XMLFormat.Left = mFormat.Left;
                mToolBar.XMLFormat.Top = mFormat.Top;

                // reused for the format
                foreach (object o in mFormat.Items)
                {
                    lXMLKey = new XMLKey();

                    // for a buttonitem
                    if (o is ButtonItem)
                    {
                        // The f prefix marks the Format toolbar, so its third item is saved as f2.
                        lXMLKey.ID = string.Format("f{0}", counter1);
                        lXMLKey.Visible = (o as ButtonItem).Visible;
                    }

                    //for dropdown menu
                    if (o is DropDownMenuItem)
                    {
                        lXMLKey.ID = string.Format("f{0}", counter1);
                        lXMLKey.Visible = (o as DropDownMenuItem).Visible;
                    }

                    // for combobox
                    if (o is ComboBoxItem)
                    {
                        lXMLKey.ID = string.Format("f{0}", counter1);
                        lXMLKey.Visible = (o as ComboBoxItem).Visible;
                    }

                    mToolBar.XMLFormat.Items.Add(lXMLKey);
                    counter1++;
                }


                // Any failure here is swallowed, so the file keeps its previous content or is not
                // created.
                ObjectXMLSerializer<XMLToolBar>.Save(mToolBar,
                    mToolbarCustomizationFile);

            }
            catch (Exception)
            {
                // ignored   
            }
        }


        /// <summary>
        /// allows the class to load the customized form from an XML file
        /// where the information was serialized.
        /// </summary>
        public void Load()
        {
            try
            {
                // Without a file, Save writes the current layout first. Applying it below then
                // leaves the toolbars as they already are.
                if (File.Exists(mToolbarCustomizationFile))
                {
                    // Replaces the whole settings object, so a later Save starts from what was
                    // loaded, including the menu values.
                    mToolBar = ObjectXMLSerializer<XMLToolBar>.Load(mToolbarCustomizationFile);
                    
                    // Unreadable or empty content gives a fresh object. Save fills it from the
                    // controls and writes it over the file.
                    if (mToolBar == null)
                    {
                        mToolBar = new XMLToolBar();
                        Save();
                    }
                }
                else
                {
                    Save();
                }

                //standard
                int counter = 0;
                // Each toolbar's visibility and position are applied before its items. An
                // exception partway leaves the steps already done in place, because it is
                // swallowed.
                mStandard.Visible = mToolBar.XMLStandard.Visible;
                mStandard.Location = new Point(mToolBar.XMLStandard.Left, mToolBar.XMLStandard.Top);
                foreach (object o in mStandard.Items)
                {
                    // Keys are matched to items by position, not by ID. A toolbar with more items
                    // than the file has keys leaves the extra items as they are.
                    if (counter < mToolBar.XMLStandard.Items.Count && mToolBar.XMLStandard.Items[counter] != null)
                    {
                        // for a buttonitem
                        if (o is ButtonItem)
                            (o as ButtonItem).Visible = mToolBar.XMLStandard.Items[counter].Visible;

                        // for combobox
                        if (o is ComboBoxItem)
                            (o as ComboBoxItem).Visible = mToolBar.XMLStandard.Items[counter].Visible;
                    }

                    counter++;
                }


                //format
                int counter1 = 0;
                // The Format toolbar is restored the same way as Standard, and it also handles
                // drop-down menu items.
                mFormat.Visible = mToolBar.XMLFormat.Visible;
                mFormat.Location = new Point(mToolBar.XMLFormat.Left, mToolBar.XMLFormat.Top);
                foreach (object o in mFormat.Items)
                {
                    // The null check skips a list entry that came back empty from the file.
                    if (counter1 < mToolBar.XMLFormat.Items.Count && mToolBar.XMLFormat.Items[counter1] != null)
                    {
                        // for a buttonitem
                        if (o is ButtonItem)
                            (o as ButtonItem).Visible = mToolBar.XMLFormat.Items[counter1].Visible;

                        //for dropdown menu
                        if (o is DropDownMenuItem)
                            (o as DropDownMenuItem).Visible = mToolBar.XMLFormat.Items[counter1].Visible;

                        // for combobox
                        if (o is ComboBoxItem)
                            (o as ComboBoxItem).Visible = mToolBar.XMLFormat.Items[counter1].Visible;
                    }

                    // Always advanced, even for items that are skipped, to keep the pairing by
                    // position.
                    counter1++;
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }


        #endregion
    }

    #region helper classes

    /// <summary>
    /// a class for the toolbar selectedusing an XML by serialization
    /// </summary>
    [Serializable]
    public class XMLToolBar
    {
        /// <summary>
        /// instance of the XML toolbar standard information
        /// </summary>
        public XMLStandard XMLStandard = new XMLStandard();

        /// <summary>
        /// instance of the XML toolbar format information
        /// </summary>
        public XMLFormat XMLFormat = new XMLFormat();

        /// <summary>
        /// instance of the XML toolbar menu information
        /// </summary>
        public XMLMenu XMLMenu = new XMLMenu();
    }


    /// <summary>
    /// this class represents a key that is serialized on the toobar
    /// </summary>
    [Serializable]
    public class XMLKey
    {
        /// <summary>
        /// id of the key
        /// </summary>
        [XmlAttribute("id")]
        public string ID;

        /// <summary>
        /// if it visible
        /// </summary>
        [XmlAttribute("visible", DataType = "boolean")]
        public bool Visible;
    }


    /// <summary>
    /// this class represents the toolbar buttons
    /// </summary>
    [Serializable]
    public class XMLStandard
    {
        /// <summary>
        /// a generic list of the keys
        /// </summary>
        [XmlArray("Standard")]
        [XmlArrayItem("Key", typeof(XMLKey))]
        public List<XMLKey> Items = new List<XMLKey>();

        /// <summary>
        /// left of the standard
        /// </summary>
        [XmlAttribute("Left")]
        public int Left;

        /// <summary>
        /// top of the standard
        /// </summary>
        [XmlAttribute("Top")]
        public int Top;

        /// <summary>
        /// if it is visible
        /// </summary>
        [XmlAttribute("Visible", DataType = "boolean")]
        public bool Visible;
    }

    /// <summary>
    /// this class represents the toolbar format
    /// </summary>
    [Serializable]
    public class XMLFormat
    {
        /// <summary>
        /// a generic ist of keys
        /// </summary>
        [XmlArray("Format")]
        [XmlArrayItem("Key", typeof(XMLKey))]
        public List<XMLKey> Items = new List<XMLKey>();

        /// <summary>
        /// left of the toolbar
        /// </summary>
        [XmlAttribute("Left")]
        public int Left;

        /// <summary>
        /// top of the toolbar
        /// </summary>
        [XmlAttribute("Top")]
        public int Top;
        /// <summary>
        /// if it's visible
        /// </summary>
        [XmlAttribute("Visible", DataType = "boolean")]
        public bool Visible;
    }

    /// <summary>
    /// class that represents the menu 
    /// </summary>
    [Serializable]
    public class XMLMenu
    {
        /// <summary>
        /// left edge of the menu
        /// </summary>
        [XmlAttribute("Left")]
        public int Left;

        /// <summary>
        /// top of the menu
        /// </summary>
        [XmlAttribute("Top")]
        public int Top;
    }

    #endregion
}
