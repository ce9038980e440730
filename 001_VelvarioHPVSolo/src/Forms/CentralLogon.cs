/*
 * Shows a fixed-size logon dialog that hosts a WebBrowser, navigates it to a logon page under the
 * configured collaboration URL and waits for the page flow to reach a completion page. The
 * constructor runs designer setup, then SetLanguage, then SetWebBrowser. That order matters
 * because SetWebBrowser builds the header text from the template that SetLanguage loads. When
 * DocumentCompleted sees the completion page, the handler takes the page cookie, hands it with the
 * base URL to the project file object and closes the form. IsGlobalOffline separately asks WinINet
 * whether the user has set the system offline.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Velvario.HPV_Solo.Forms
{
    public class CentralLogon : Form
    {
        private System.ComponentModel.IContainer components;
        private WebBrowser webBrowser;
        private Button btnCancel;
        private Label lblServer;
        /// <summary>
        /// Passed as the option code to InternetQueryOption in IsGlobalOffline.
        /// </summary>
        const int INTERNET_OPTION_CONNECTED_STATE = 50;
        /// <summary>
        /// Bit tested in the flags value that InternetQueryOption writes.
        /// </summary>
        const int INTERNET_STATE_DISCONNECTED_BY_USER = 0x10;

        /// <summary>
        /// WinINet import; the call writes the option value into the unmanaged buffer, and the
        /// buffer size is passed by reference.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true)]
        public static extern int InternetQueryOption(
            IntPtr hInternet, int dwOption, IntPtr buffer, ref int dwBufferLength);
        /// <summary>
        /// Header template whose "$URL$" placeholder is replaced with the configured URL in
        /// SetWebBrowser.
        /// </summary>
        private string mServer;
        private string mNoUrl;
        private string mConnectionError;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblServer = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.webBrowser.Location = new System.Drawing.Point(8, 32);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new System.Drawing.Size(496, 216);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(432, 254);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 20);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // lblServer
            // 
            this.lblServer.Location = new System.Drawing.Point(5, -1);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(488, 24);
            this.lblServer.TabIndex = 3;
            this.lblServer.Text = "Enter your logon information for server";
            this.lblServer.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // CentralLogon
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 285);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.webBrowser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CentralLogon";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Server Security Logon";
            this.ResumeLayout(false);

        }

        
        public CentralLogon()
        {           
            
            InitializeComponent();
            SetLanguage();
            SetWebBrowser();
            
        }

        private void SetWebBrowser()
        {
            string url = Global.app.AppSettings.CollaborateURL;
            // Every "$URL$" in the template becomes the base address, before the page name is
            // appended to it.
            lblServer.Text = mServer.Replace("$URL$", url);
            
            // The Windows-user setting picks one of two logon pages, each appended directly to the
            // base URL.
            if (Global.app.AppSettings.CollaborateWindowsUser)
            {
                url += "/lgnintpj.asp";
            }
            else
            {
                url += "/lgnpspj.asp";
            }
            
            // Set before Navigate, so page script can already call userName, Name and Edition when
            // the page loads.
            webBrowser.ObjectForScripting = new WindowExternal(Global.app.AppSettings.CollaborateUsername);
            webBrowser.Navigate(url);
            webBrowser.Focus();
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // DocumentCompleted fires for every loaded document. A case-insensitive substring test
            // acts only on the completion page and ignores all others.
            if (e.Url.ToString().ToLower().IndexOf("/logon/mspjlogindone.asp") >= 0)
            {
                string cookie = System.Web.HttpUtility.UrlDecode(webBrowser.Document.Cookie);
                // Keeps only the first cookie pair, e.g. "a=1; b=2" becomes "a=1". A ';' at
                // position 0 is not trimmed, because the test is > 0.
                if (cookie.IndexOf(";")>0)
                {
                    cookie = cookie.Substring(0, cookie.IndexOf(";"));
                }
                // The cookie is stored together with the base URL, not the page URL, so later
                // requests to that server can reuse the session.
                Global.app.AppSettings.CollaborateMPP.SetCookie(cookie, Global.app.AppSettings.CollaborateURL);
                Close();
            }
        }
        private void SetLanguage()
        {
            // Only runs when a language dictionary is loaded; otherwise the designer texts remain.
            if (Global.lang != null)
            {
                this.Text = Global.lang.HPVDictionary["kFRMCentralLogon"].ToString();
                // Strips the mnemonic marker, e.g. "&Cancel" becomes "Cancel".
                btnCancel.Text = Global.lang.HPVDictionary["kCancel"].ToString().Replace("&", "");
                mServer = Global.lang.HPVDictionary["kFRMCentralLogon_Server"].ToString();
                mNoUrl = Global.lang.HPVDictionary["kFRMCentralLogon_NoURL"].ToString();
                mConnectionError = Global.lang.HPVDictionary["kFRMCentralLogon_MsgErrConnection"].ToString();
            }
        }
        /// <summary>
        /// Returns true only when the disconnected-by-user bit is set in the connected-state flags;
        /// all other flag combinations count as online.
        /// </summary>
        private bool IsGlobalOffline()
        {
            bool isOffline = true;
            int flags;
            int sizeOfFlags = 4;

            //allocated memory to the size of an int., 32bit = 4bytes.
            IntPtr pFlags = Marshal.AllocHGlobal(sizeOfFlags);

            //call the API -- use IntPtr.Zero for the first parameter (must be null) 
            //as we're not trying to connect to the Internet, only check if a 
            //connection is established.
            InternetQueryOption(IntPtr.Zero, INTERNET_OPTION_CONNECTED_STATE, pFlags, ref sizeOfFlags);

            //use the OffSet to point to the Flags and get the value from that memory.
            flags = Marshal.ReadInt32(pFlags);

            //check against the possible flags, binary comparison
            isOffline = ((flags & INTERNET_STATE_DISCONNECTED_BY_USER) != 0);

            //release the memory
            Marshal.FreeHGlobal(pFlags);
            return isOffline;
        }
        
        /// <summary>
        /// Script-facing object: returns the user name given at construction, a fixed product name
        /// string and edition 1.
        /// </summary>
        public class WindowExternal
        {
            string mUserName = "";
            public string userName()
            {
                return mUserName;
            }
            public string Name()
            {
                return "Microsoft Project";
            }
            public int Edition()
            {
                return 1;
            }
            public WindowExternal(string UserName)
            {
                mUserName = UserName;
            }
        }
        public struct INTERNET_CONNECTED_INFO
        {
            public int dwConnectedState;
            public int dwFlags;
        }
    }

}
