/*
 * Checks three helpers: password encryption that round-trips only with matching keys, a download
 * checksum read from an .md5 file beside the content URL, and a multimap walked key by key.
 */
using System;
using System.IO;
using Alvavel.Libs.Utilities;
using Xunit;

namespace FrontEnd.Tests
{
    // L4: the password cache encryption, the download checksum and the multimap.
    public class UtilitiesTests
    {
        [Fact]
        public void EncryptedPasswordDecryptsOnlyWithTheSameKeys()
        {
            string cipher = SymmetricEncryption.Encrypt("s3cret pässword", "a pass phrase", "some salt", "SHA1", 2, "sixteen byte IV!", 256);
            Assert.DoesNotContain("s3cret", cipher);
            Assert.Equal("s3cret pässword", SymmetricEncryption.Decrypt(cipher, "a pass phrase", "some salt", "SHA1", 2, "sixteen byte IV!", 256));
            string other = null;
            // A wrong pass phrase may throw during decryption or return other text; either way the
            // original must not come back.
            try { other = SymmetricEncryption.Decrypt(cipher, "another phrase", "some salt", "SHA1", 2, "sixteen byte IV!", 256); }
            catch (System.Security.Cryptography.CryptographicException) { }
            Assert.NotEqual("s3cret pässword", other);
        }

        [Fact]
        public void ChecksumPublishedBesideTheContentMustMatchTheDownload()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                // content is the published file whose URL is checked, and download is the local
                // copy being validated.
                string content = Path.Combine(folder, "model.eop"), download = Path.Combine(folder, "download.eop");
                File.WriteAllText(content, "model");
                File.WriteAllText(content + ".md5", Md5("other") + "  model.eop");
                File.WriteAllText(download, "model");
                // A file URI, so the validator reads the content URL plus ".md5" from disk.
                string url = new Uri(content).AbsoluteUri;
                Assert.False(DownloadValidator.ValidateChecksum(download, url));

                File.WriteAllText(content + ".md5", Md5("model") + "  model.eop");
                // Lowercase hex matches, while the uppercase hex written in SceneContentTests is
                // also accepted there.
                Assert.True(DownloadValidator.ValidateChecksum(download, url));
                File.Delete(content + ".md5");
                // Without a checksum file the download is rejected.
                Assert.False(DownloadValidator.ValidateChecksum(download, url));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static string Md5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();
        }

        [Fact]
        public void MultimapWalksAKeysValuesToTheDefaultAndDisposeEmptiesIt()
        {
            var map = new Multimap<int, int>();
            // (1, 10) is added twice, yet the walk below returns 10 once.
            map.Add(1, 10); map.Add(1, 11); map.Add(1, 10); map.Add(2, 20); map.Add(1, 12);
            map.Delete(1, 11);
            Assert.Equal(10, map.GetFirstItem(1));
            Assert.Equal(12, map.GetNextItem(1));
            // Once a key's values are used up, the walk returns default(int), which is 0; an
            // unknown key returns 0 as well.
            Assert.Equal(0, map.GetNextItem(1));
            Assert.Equal(20, map.GetFirstItem(2));
            Assert.Equal(0, map.GetFirstItem(3));

            // Dispose clears every entry, but the map can still be used.
            map.Dispose();
            Assert.Equal(0, map.GetFirstItem(1));
            map.Add(1, 13);
            Assert.Equal(13, map.GetFirstItem(1));
        }
    }
}
