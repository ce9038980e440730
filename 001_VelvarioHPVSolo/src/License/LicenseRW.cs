/*
 * Reads, writes and checks a license key stored encrypted in License.key in the application
 * folder. A key is a 12-character ASCII string: its characters at positions 2, 6 and 10 mark a
 * complete or trial license, and a trial key holds a two-digit count at positions 0 and 11.
 * GenerateUnencodedKey builds a random key, and SaveLicenseKey encrypts it with TripleDES under
 * the static Key and IV. GetLicenses and UpdateLicense read the file back, decrypt it with
 * GetUnencodedKey and classify it with ValidateUnencodedKey; for trials they set RemainingViews
 * from PassedDays. Both readers return NotValid on any exception, including the messages they
 * throw themselves.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using Velvario.HPV_Solo.Utils;

namespace Velvario.HPV_Solo.License
{
	/// <summary>
	/// Summary description for LicenseRW.
	/// </summary>
	public class LicenseRW
	{
		/// <summary>
		/// Error has the same underlying value 0 as NotValid, so the two compare equal and a switch
		/// cannot tell them apart.
		/// </summary>
		public enum LicenseTypes:int
		{
			NotValid = 0,
			Trial = 1,
			Complete = 2,
			Error = NotValid
		}

		/// <summary>
		/// Length of the trial in days; it is the starting value of RemainingViews and the ceiling
		/// for any trial count.
		/// </summary>
		public const int TotalDays = 30;
		/// <summary>
		/// These texts are only thrown inside GetLicenses and UpdateLicense, whose catch blocks
		/// turn them into NotValid.
		/// </summary>
		private const string LICENSE_FILE_INVALID = "The license file is missing or is invalid.";
		private const string LICENSE_EXPIRED = "Your license has expired. Please contact Velvario Software for more details.";
		private const string LICENSE_INVALID = "Your licence is invalid.";

		// Local key used to encode the license file
		static byte[] Key = { 0x10, 0x21, 0x32, 0x43, 0x54, 0x65, 0x76, 0x87, 0x98, 0xA9, 0xBA, 0xCB, 0xDC, 0xED, 0xFE, 0x0F };
		//Local Vector used for the encoding algorithm
		static byte[] IV = { 0x01, 0x12, 0x23, 0x34, 0x45, 0x56, 0x67, 0x78, 0x89, 0x9A, 0xAB, 0xBC, 0xCD, 0xDE, 0xEF, 0xF0 };
		// Current number of views remaining
		public static int RemainingViews = LicenseRW.TotalDays;

		/// <summary>
		/// Every member is static, so the class is never instantiated.
		/// </summary>
		private LicenseRW()
		{
		}

		/// <summary>
		/// Only the first 12 characters count, lowercased, so marker case does not matter and
		/// trailing characters (such as zero padding from decryption) are ignored. The complete
		/// test runs first; it cannot match a trial key because 'r' is not among its position-6
		/// markers. A key shorter than 12 gives NotValid, and a null key throws, is reported
		/// through ErrorHandler and also gives NotValid.
		/// </summary>
		public static LicenseTypes ValidateUnencodedKey(string mKey)
		{
			LicenseTypes retVal = LicenseTypes.NotValid;
			try
			{
				if (mKey.Length >= 12)
				{
					mKey = mKey.Substring(0, 12).ToLower();
					StringBuilder licKey = new StringBuilder(mKey);
					// check for complete keys
					if ((licKey[2] == 'f' || licKey[2] == 't' || licKey[2] == 'p') && (licKey[6] == 'm' || licKey[6] == 't' || licKey[6] == '9') && (licKey[10] == '1' || licKey[10] == '3' || licKey[10] == '5'))
					{
						retVal = LicenseTypes.Complete;
						return retVal;
					}

					// check for trial key
					if (licKey[2] == 't' && licKey[6] == 'r' && licKey[10] == 'y')
					{
						retVal = LicenseTypes.Trial;
						return retVal;
					}
					else
					{
						retVal = LicenseTypes.NotValid;
						return retVal;
					}
				}
			}
			catch(Exception error)
			{
				ErrorHandler.ShowError("License", "ValidateUnencodedKey", error);
			}
			return retVal;
		}

		/// <summary>
		/// Encrypts the ASCII bytes of the key with the default TripleDES mode and padding (CBC,
		/// PKCS7). FlushFinalBlock writes the last padded block, so a 12-byte key gives 16 bytes.
		/// On failure it returns an empty array, which SaveLicenseKey still writes.
		/// </summary>
		private static byte[] GenerateEncodedKey(string mKey)
		{
			byte[] encRegKey;
			try
			{
				string licKey = mKey;
				ASCIIEncoding textConverter = new ASCIIEncoding();
				TripleDESCryptoServiceProvider cryptoProvider = new TripleDESCryptoServiceProvider();
				ICryptoTransform trans = cryptoProvider.CreateEncryptor(Key, IV);
				MemoryStream ms = new MemoryStream();
				CryptoStream encStream = new CryptoStream(ms, trans, CryptoStreamMode.Write);
				byte[] licBytes = textConverter.GetBytes(licKey);
				encStream.Write(licBytes, 0, licBytes.Length);
				encStream.FlushFinalBlock();
				encRegKey = ms.ToArray();

				return encRegKey;

			}
			catch(Exception error)
			{
				ErrorHandler.ShowError("License", "GenerateEncodedKey", error);
			}
			return new byte[0];
		}

		/// <summary>
		/// Decrypts with the same Key and IV into a buffer as long as the ciphertext. Padding is
		/// removed on decryption, so bytes the read does not fill stay zero. For example, 16
		/// encrypted bytes holding a 12-character key give 12 characters followed by four '\0'
		/// characters. Errors are reported and yield an empty string.
		/// </summary>
		private static string GetUnencodedKey(byte[] mEncRegKey)
		{
			string unEncKey = "";
			try
			{
				ASCIIEncoding textConverter = new ASCIIEncoding();
				TripleDESCryptoServiceProvider cryptoProvider = new TripleDESCryptoServiceProvider();
				byte[] unEncBytes = null;
				ICryptoTransform trans = cryptoProvider.CreateDecryptor(Key, IV);
				MemoryStream ms = new MemoryStream(mEncRegKey);
				CryptoStream encStream = new CryptoStream(ms, trans, CryptoStreamMode.Read);
				try
				{
					// Try first with the full length
					unEncBytes = new byte[mEncRegKey.Length];
					encStream.Read(unEncBytes, 0, unEncBytes.Length); 
				}
				catch
				{
					// Try half the length
					try
					{
						unEncBytes = new byte[mEncRegKey.Length/2];
						encStream.Read(unEncBytes, 0, unEncBytes.Length/2); 
					}
					catch
					{
					}
				}
				unEncKey = textConverter.GetString(unEncBytes);
			}
			catch(Exception error)
			{
				ErrorHandler.ShowError("License", "GetUnencodedKey", error);
			}
			return unEncKey;
		}

		/// <summary>
		/// Each of 12 random non-zero bytes is masked and offset into a character range chosen by
		/// its value mod 3.
		/// </summary>
		public static void GenerateUnencodedKey(LicenseTypes mLicenceType, int mViews)
		{
			byte[] BytesKey = new byte[12];
			RNGCryptoServiceProvider rngP = new RNGCryptoServiceProvider();
			rngP.GetNonZeroBytes(BytesKey);
			for (int pos = 0; pos < 12; pos ++)
			{
				switch(BytesKey[pos] % 3)
				{
					case 0:
					{
						// its a number
						BytesKey[pos] &= 10;
						BytesKey[pos] += 48;
						break;
					}
					case 1:
					{
						BytesKey[pos] &= 25;
						BytesKey[pos] += 64;
						break;
					}
					case 2:
					{
						BytesKey[pos] &= 25;
						BytesKey[pos] += 97;
						break;
					}
				}
			}
			ASCIIEncoding AsciiConverter = new ASCIIEncoding();
			string licKey = AsciiConverter.GetString(BytesKey);
			char[] types = {'F','T','p'};
			char[] marker = {'M','t','9'};
			char[] ending = {'1','3','5'};
			// Complete markers are chosen from the arrays by the already changed byte mod 3; their
			// mixed case is fine because validation lowercases.
			if (mLicenceType == LicenseTypes.Complete)
			{
				ReplaceChar(ref licKey, 2, types[BytesKey[2] % 3]);
				ReplaceChar(ref licKey, 6, marker[BytesKey[6] % 3]);
				ReplaceChar(ref licKey, 10, ending[BytesKey[10] % 3]);
			}
			else if(mLicenceType == LicenseTypes.Trial)
			{
				ReplaceChar(ref licKey, 2, 't');
				ReplaceChar(ref licKey, 6, 'r');
				ReplaceChar(ref licKey, 10, 'y');

				// The count must fit two characters; for example, 7 becomes "07", putting '0' at
				// position 0 and '7' at position 11.
				if (mViews > 99)
				{
					mViews = 99;
				}
				string Views = mViews.ToString().PadLeft(2,'0');
				ReplaceChar(ref licKey, 0, Views[0]);
				ReplaceChar(ref licKey, 11, Views[1]);
			}
			else
			{
				// Any other type saves an encrypted empty key, which later validates as NotValid.
				licKey = "";
			}
			SaveLicenseKey(licKey);
		}

		/// <summary>
		/// FileMode.Create replaces any existing file; this is the same path GetLicenses and
		/// UpdateLicense read.
		/// </summary>
		public static void SaveLicenseKey(string mKey)
		{
			FileInfo file = new FileInfo(Global.GetAppPath() + "\\License.key");
			byte[] licBytes = GenerateEncodedKey(mKey);
			FileStream fs = new FileStream(file.FullName, FileMode.Create, FileAccess.ReadWrite);
			fs.Write(licBytes, 0, licBytes.Length);
			fs.Close();
		}

		/// <summary>
		/// An index below zero or past the end leaves the string unchanged; otherwise the string is
		/// rebuilt around the one replaced character.
		/// </summary>
		private static	void ReplaceChar(ref string mSrc, int mIndex, char mChar)
		{
			if (mIndex >= 0)
			{
				if (mIndex > mSrc.Length - 1)
				{
					// Do nothing
					return;
				}

				if (mIndex == 0)
				{
					mSrc = mChar + mSrc.Substring(1);
					return;
				}
				if (mIndex == mSrc.Length - 1)
				{
					mSrc = mSrc.Substring(0, mSrc.Length - 1) + mChar;
					return;
				}
				mSrc = (mSrc.Substring(0, mIndex)) + mChar + (mSrc.Substring(mIndex + 1));
			}
		}

		/// <summary>
		/// Lowers a trial's stored count to what the elapsed days allow and writes the key back.
		/// For example, a stored 30 with 12 days passed becomes 18. If the two count characters are
		/// not digits, int.Parse throws and the result is NotValid.
		/// </summary>
		public static LicenseTypes UpdateLicense()
		{
			LicenseTypes retVal = LicenseTypes.NotValid;
			try
			{
				FileInfo licenseFile = new FileInfo(Global.GetAppPath() + "\\License.key");

				if (!licenseFile.Exists)
					throw new Exception(LICENSE_FILE_INVALID);

				// The file is opened for ReadWrite and may be rewritten, so the read-only bit is
				// cleared first; XOR only removes it because it is known to be set.
				if ((licenseFile.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					File.SetAttributes(licenseFile.FullName, licenseFile.Attributes ^ FileAttributes.ReadOnly);
				}

				FileStream fs = new FileStream(licenseFile.FullName, FileMode.Open, FileAccess.ReadWrite);
				byte[] licBytes = new byte[fs.Length];
				fs.Read(licBytes, 0, licBytes.Length);
				fs.Close();

				string licKey = GetUnencodedKey(licBytes);
				LicenseTypes licType = LicenseRW.ValidateUnencodedKey(licKey);

				// decrease days
				if (licType == LicenseTypes.Trial)
				{
					// Update Trial
					int dayCount = int.Parse(licKey.Substring(0,1) + licKey.Substring(11,1));
					if (dayCount > 0)
					{
						// Past the trial length this goes negative; for example, 35 days passed
						// gives -5, which is stored as "-5" and yields NotValid now and on later
						// reads.
						int MaxDays = LicenseRW.TotalDays - PassedDays();
						dayCount = Math.Min(MaxDays, dayCount);
						string Views = dayCount.ToString().PadLeft(2,'0');
						char c = Views[0];
						// Substring(1,10) keeps only positions 1 to 10, so zero characters left by
						// decryption are dropped and the rewritten key is exactly 12 characters.
						licKey = c.ToString() + licKey.Substring(1,10) + Views[1].ToString();
						licBytes = GenerateEncodedKey(licKey);
						fs = new FileStream(licenseFile.FullName, FileMode.Create, FileAccess.ReadWrite);
						fs.Write(licBytes, 0, licBytes.Length);
						fs.Close();
						retVal = LicenseTypes.Trial;
					}
					// This assignment overrides the retVal set above; a count already at zero
					// skips the rewrite and gives NotValid.
					RemainingViews = dayCount;
					retVal = (RemainingViews > 0)? LicenseTypes.Trial : LicenseTypes.NotValid;
				}
				else if (licType == LicenseTypes.Complete)
				{
					retVal = LicenseTypes.Complete;
				}
				else
				{
					retVal = LicenseTypes.NotValid;
				}
				return retVal;
			}
			catch (Exception)
			{
				return LicenseTypes.NotValid;
			}
		}
		/// <summary>
		/// Counts whole days from the date part of the Languages folder's creation time to today. A
		/// creation time that is not earlier than now returns TotalDays, which leaves no trial
		/// days.
		/// </summary>
		public static int PassedDays()
		{
			int days = LicenseRW.TotalDays;
			DirectoryInfo di = new DirectoryInfo(Global.GetAppPath() + "\\Languages");
			if (di.CreationTime < DateTime.Now)
			{
				days = DateTime.Today.Subtract(new DateTime(di.CreationTime.Year, di.CreationTime.Month, di.CreationTime.Day)).Days;
			}
			return days;
		}
		/// <summary>
		/// Unlike UpdateLicense, this never writes the file, and the trial days come only from
		/// TotalDays minus PassedDays, not from the stored count.
		/// </summary>
		public static LicenseTypes GetLicenses()
		{
			try
			{
				// Open license file and decrypt
				FileInfo licenseFile = new FileInfo(Global.GetAppPath() + "\\License.key");
				if (!licenseFile.Exists)
					throw new Exception(LICENSE_FILE_INVALID);

				if ((licenseFile.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					File.SetAttributes(licenseFile.FullName, licenseFile.Attributes ^ FileAttributes.ReadOnly);
				}
				byte[] licBytes;
				FileStream fs = new FileStream(licenseFile.FullName, FileMode.Open, FileAccess.ReadWrite);
				licBytes = new byte[fs.Length];
				fs.Read(licBytes, 0, licBytes.Length);
				fs.Close();

				string licKey = GetUnencodedKey(licBytes);
				LicenseTypes licType = LicenseRW.ValidateUnencodedKey(licKey);
				if (licType == LicenseTypes.Trial)
				{
					RemainingViews = LicenseRW.TotalDays - LicenseRW.PassedDays();
					if (RemainingViews <= 0)
					{
						return LicenseTypes.NotValid;
					}
					return LicenseTypes.Trial;
				}
				// check for complete keys
				else if (licType == LicenseTypes.Complete)
				{
					return LicenseTypes.Complete;
				}
				else if (licType == LicenseTypes.NotValid)
				{
					throw new Exception(LICENSE_INVALID);
				}
				return LicenseTypes.NotValid;
			}
			catch (Exception)
			{
				return LicenseTypes.NotValid;
			}
		}

		/// <summary>
		/// Builds a 36-character table: 'c' to 'z', then '0' to '9', then 'a' and 'b'. It walks the
		/// lowercased key from last to first, mapping each letter or digit at index k in a..z
		/// followed by 0..9 to table[35 - k]; any other character becomes 'd'. For example, 'a'
		/// maps to 'b' and '9' maps to 'c', so "a9" returns "CB".
		/// </summary>
		public static string MaskKey(string mkey)
		{
			string s;
			const int len = 36;
			char[] key = mkey.ToLower().ToCharArray();
			char[] arr = new char[key.Length];
			char[] arr2 = new char[len];
			int count = 0;
			for(char c = 'c'; c <= 'z'; c++)
			{
				arr2[count] = c;
				count++;
			}
			for(char c = '0'; c <= '9'; c++)
			{
				arr2[count] = c;
				count++;
			}
			for(char c = 'a'; c <= 'b'; c++)
			{
				arr2[count] = c;
				count++;
			}
			count = 0;
			int old;
			for(int i = key.Length - 1; i >= 0; i--)
			{
				if (key[i] >= 'a' && key[i] <= 'z')
				{
					old = len - 1 - (key[i] - 97);
				}
				else if (key[i] >= '0' && key[i] <= '9')
				{
					old = len - 1 - (key[i] - 48 + 26);
				}
				else
				{
					old = 1;
				}

				if (old != -1)
				{
					arr[count] = (char)arr2[old];
				}
				else
				{
					arr[count] = key[i];

				}
				count++;
			}
			s = new string(arr);
			return s.ToUpper();
		}
	}
}
