/*
 * Checks on construction whether the collaboration server can be reached and whether a logon is
 * needed; Logon then shows the matching logon dialog. The constructor loads the localized messages
 * first because CheckPreconditions shows them. LogonNeeded becomes true only when a URL is set,
 * the method index is not 1, the connection test returns 0, the disconnected-by-user bit is clear,
 * and the server reports no authentication.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Velvario.HPV_Solo.Forms;
using Velvario.HPV7.Mpp;

namespace Velvario.HPV_Solo.Utils
{
    class CentralCheck
    {
        const int INTERNET_OPTION_CONNECTED_STATE = 50;
        const int INTERNET_STATE_DISCONNECTED_BY_USER = 0x10;

        public bool LogonNeeded = false;

        string mNoUrl;
        string mConnectionError;
        [DllImport("wininet.dll", SetLastError = true)]
        public static extern Int32 InternetQueryOption(IntPtr hInternet, Int32 dwOption, IntPtr buffer, ref Int32 dwBufferLength);

        public struct INTERNET_CONNECTED_INFO
        {
            public int dwConnectedState;
            public int dwFlags;
        }

        public CentralCheck()
        {
            this.SetLanguage();

            this.CheckPreconditions();
        }
        #region Public Methods

        public void Logon()
        {
            if (LogonNeeded)
            {
                Form Dlg;
                // One logon form serves ProjectServer2003 and another serves every other server
                // version.
                if (Global.app.AppSettings.CollaborateMPP.Version == MPPCentral.ServerVersion.ProjectServer2003)
                {
                    Dlg = new CentralLogon();
                }
                else
                {
                    Dlg = new CentralLogon2007();
                }
                Dlg.ShowDialog();
                Dlg.Dispose();
            }

            Application.DoEvents(); // so that Internet Explorer doesn't try to save the password!
        }
        #endregion
        #region Private Methods
        private void CheckPreconditions()
        {
            this.LogonNeeded = false;
            if (Global.app.AppSettings.CollaborateMethodIndex == 1 || 
                Global.app.AppSettings.CollaborateURL == string.Empty)
            {
                MessageBox.Show(this.mNoUrl, Global.app.Text);
                return;
            }
            // Any nonzero result from TestConnection counts as failure.
            UInt32 TEST = Global.app.AppSettings.CollaborateMPP.TestConnection(Global.app.AppSettings.CollaborateURL, true);
            if (TEST != 0 || this.IsGlobalOffline())
            {
                // test is fail
                MessageBox.Show(this.mConnectionError, Global.app.Text);
                return;
            }
            if (Global.app.AppSettings.CollaborateMPP.Authenticated == false)
            {
                this.LogonNeeded = true;
            }
        }
        /// <summary>
        /// Asks WinINet for the connected state with a null handle and reads the first 4 bytes, the
        /// dwConnectedState of INTERNET_CONNECTED_INFO, from unmanaged memory freed afterwards;
        /// returns true when the disconnected-by-user bit is set.
        /// </summary>
        private bool IsGlobalOffline()
        {
            bool connected = true;
            IntPtr ipConnectedState;
            Int32 dwSize = 4;
            ipConnectedState = System.Runtime.InteropServices.Marshal.AllocHGlobal(dwSize);
            InternetQueryOption(IntPtr.Zero, INTERNET_OPTION_CONNECTED_STATE, ipConnectedState, ref dwSize);

            connected = !((System.Runtime.InteropServices.Marshal.ReadInt32(ipConnectedState) & INTERNET_STATE_DISCONNECTED_BY_USER) == 0);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ipConnectedState);

            return connected;
        }
        private void SetLanguage()
        {
            // Without a language dictionary both messages stay null.
            if (Global.lang != null)
            {
                this.mNoUrl = Global.lang.HPVDictionary["kFRMCentralLogon_NoURL"].ToString();
                this.mConnectionError = Global.lang.HPVDictionary["kFRMCentralLogon_MsgErrConnection"].ToString();
            }
        }
        #endregion
    }
}
