/*
 * Installer helper that takes six positional arguments: a folder, a license key, an all-users
 * flag, an association flag and two ProgID values. It writes the key to License.key in
 * TripleDES-encrypted form, grants a user group Write access to the folder's log and license
 * files, and can repoint the .mpp and .mpt file associations. Main calls the three steps in that
 * order, sharing only the arguments.
 */
using System;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Cryptography;
using System.IO;
using Microsoft.Win32;

namespace SetPerm
{
    public class Perm
    {
        /// <summary>
        /// A 16-byte key makes TripleDES run in its two-key form. GenerateEncodedKey uses it
        /// together with IV for every license it encrypts.
        /// </summary>
        private static byte[] Key = new byte[16] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10 };
        private static byte[] IV = new byte[16] { 0xE4, 0x2A, 0xBC, 0x73, 0x22, 0x3B, 0x7C, 0x0E, 0x28, 0x07, 0x5C, 0x38, 0x42, 0xB4, 0xD0, 0xC6 };

        [STAThread]
        static void Main(string[] args)
        {
            // A missing argument or any failure in a step ends the run silently, and the later
            // steps are skipped.
            try
            {
                CreateLicense(args[0], args[1]);
                SetPermisions(args[0], args[2]);
                SetAssociations(args[3], args[4], args[5]);
            }
            catch { ; }
        }

        private static void CreateLicense(string mPath, string mKey)
        {
            // An empty key writes no file at all.
            if (mKey.Length > 0)
            {
                Byte[] mBKey = GenerateEncodedKey(mKey);
                // OpenOrCreate opens an existing file instead of failing, and the write starts at
                // offset 0.
                FileStream fs = new FileStream(mPath + "\\License.key", FileMode.OpenOrCreate, FileAccess.ReadWrite);
                fs.Write(mBKey, 0, mBKey.Length);
                fs.Close();
            }
        }
        private static void SetPermisions(string mPath, string mAllUsers)
        {
            // These names are appended directly to mPath. SetPermision skips any file that does
            // not exist.
            string[] fileList = { "Error.log", "License.key" };

            // "1" grants access to the built-in Users group. Any other value grants it to
            // Authenticated Users.
            if (mAllUsers == "1")
            {
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid,
                                                                        null);
                NTAccount account = (NTAccount)sid.Translate(typeof(NTAccount));  //localized
                FileSystemAccessRule rule = new FileSystemAccessRule(account, FileSystemRights.Write, AccessControlType.Allow);
                foreach (string filename in fileList)
                {
                    SetPermision(mPath + filename, rule);
                }
            }
            else
            {
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid,
                                                                        null);
                NTAccount account = (NTAccount)sid.Translate(typeof(NTAccount));  //localized
                FileSystemAccessRule rule = new FileSystemAccessRule(account, FileSystemRights.Write, AccessControlType.Allow);
                foreach (string filename in fileList)
                {
                    SetPermision(mPath + filename, rule);
                }
            }
        }
        private static void SetAssociations(string searchmsp, string rvmpp, string rvmpt)
        {
            // Associations change only when the flag is "1", and each ProgID is written only if it
            // starts with "MSProject.".
            if (searchmsp == "1")
            {
                if (rvmpp.StartsWith("MSProject."))
                {
                    RegistryKey key = Registry.ClassesRoot.OpenSubKey(".mpp", true);
                    // An empty name sets the key's default value, which is the ProgID the
                    // extension opens with.
                    key.SetValue("", rvmpp);
                    key.Close();
                }
                if (rvmpt.StartsWith("MSProject."))
                {
                    RegistryKey key = Registry.ClassesRoot.OpenSubKey(".mpt", true);
                    key.SetValue("", rvmpt);
                    key.Close();
                }
            }
        }

        static void SetPermision(string mPath, FileSystemAccessRule rule)
        {
            if (File.Exists(mPath))
            {
                FileSecurity fSecurity = File.GetAccessControl(mPath);
                // The rule is added to the file's existing ACL, not put in place of it.
                fSecurity.AddAccessRule(rule);
                File.SetAccessControl(mPath, fSecurity);
            }
        }

        private static byte[] GenerateEncodedKey(String mKey)
        {
            try
            {
                // The input is scrambled by MaskKey, converted to ASCII, and encrypted through a
                // CryptoStream into memory.
                string tKey = MaskKey(mKey);
                ASCIIEncoding textConverter = new ASCIIEncoding();
                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                ICryptoTransform encryptor = tdes.CreateEncryptor(Key, IV);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
                byte[] mByteKey = textConverter.GetBytes(tKey);
                cs.Write(mByteKey, 0, mByteKey.Length);
                // FlushFinalBlock pads and writes the last block. Without it ms.ToArray would miss
                // the trailing bytes.
                cs.FlushFinalBlock();
                return ms.ToArray();
            }
            catch
            {
                // Any failure returns an empty array, so CreateLicense then writes a zero-length
                // file.
                return new Byte[0];
            }
        }

        /// <summary>
        /// Builds a lookup table of 36 characters: c to z at indexes 0 to 23, 0 to 9 at 24 to 33,
        /// then a and b. The lowercased input is read backwards, and each character is replaced
        /// through this table. For example, "ab1" becomes "KAB".
        /// </summary>
        public static string MaskKey(string mkey) {
            string _result;
            char[] findex = mkey.ToLower().ToCharArray();
            char[] a = new char[findex.Length];
            char[] b = new char[36];
            int mNow = 0;
            
            for (char c = 'c'; c <= 'z'; c++) { b[mNow] = c; mNow++; }
            for (char c = '0'; c <= '9'; c++) { b[mNow] = c; mNow++; }
            for (char c = 'a'; c <= 'b'; c++) { b[mNow] = c; mNow++; }
            int mI;
            mNow = 0;
            for (int i = findex.Length - 1; i >= 0; i--)
            {
                // A letter maps to index 35 minus its offset from 'a', so 'a' becomes b[35] ('b').
                // A digit maps to 9 minus its value, so '1' becomes b[8] ('k'). Any other
                // character gives index 1, which is 'd'.
                if (findex[i] >= 'a' && findex[i] <= 'z') { mI = 36 - 1 - (findex[i] - 97); }
                else if (findex[i] >= '0' && findex[i] <= '9') { mI = 36 - 1 - ((findex[i] - 48) + 26); }
                else { mI = 1; }
                if (mI != -1) { a[mNow] = b[mI]; } else { a[mNow] = findex[i]; }
                mNow += 1;
            }
            _result = new string(a);
            // The output has the same length as the input and is returned in uppercase.
            return _result.ToUpper();
        }
    }
}
