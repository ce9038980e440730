/*
 * Runs SetPerm.Perm's private static Main through reflection, with a new temp folder and a made-up
 * key, then decrypts the License.key it wrote using the class's own private Key and IV under
 * TripleDES. The plain text has to equal MaskKey of that key.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace HPVSolo.Tests
{
    public class SetPermTests
    {
        [Fact]
        public void MainWritesTheEncryptedKeyThenStopsSilentlyAtThePermissions()
        {
            string dir = Path.Combine(Path.GetTempPath(), "setperm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Type perm = typeof(SetPerm.Perm);
            // A made-up key, never a licence key.
            string key = "abcdefgh1234xyz";
            // The folder is passed with a trailing slash, and the test reads License.key from
            // directly inside it.
            perm.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new string[] { dir + "/", key, "1", "1", "MSProject.Project.9", "MSProject.Template.9" } });

            byte[] written = File.ReadAllBytes(dir + "/License.key");
            byte[] k = (byte[])perm.GetField("Key", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            byte[] iv = (byte[])perm.GetField("IV", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            ICryptoTransform dec = new TripleDESCryptoServiceProvider().CreateDecryptor(k, iv);
            // TransformFinalBlock decrypts the whole file in one call and removes the block
            // padding before the bytes are read as ASCII.
            string plain = Encoding.ASCII.GetString(dec.TransformFinalBlock(written, 0, written.Length));
            Assert.Equal(SetPerm.Perm.MaskKey(key), plain);
            // Under Mono File.GetAccessControl is not supported: SetPerm stops there, silently, and
            // never reaches the file associations.
            Assert.Throws<PlatformNotSupportedException>(() => File.GetAccessControl(dir + "/License.key"));
        }
    }
}
