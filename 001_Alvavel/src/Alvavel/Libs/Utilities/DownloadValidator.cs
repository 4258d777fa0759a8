using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using log4net;

namespace Alvavel.Libs.Utilities
{
    /// <summary>
    /// Checks a downloaded file against the checksum the server publishes beside it: the MD5 of
    /// the content, in hexadecimal, at the content's URL with ".md5" appended (the first word of
    /// that file counts, so md5sum's output serves).
    /// </summary>
    public static class DownloadValidator
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// False when the checksums differ or when either one cannot be read.
        /// </summary>
        public static bool ValidateChecksum(string path, string url)
        {
            try
            {
                string published;
                using (WebClient wc = new WebClient())
                {
                    published = wc.DownloadString(url + ".md5").Trim().Split(' ', '\t')[0];
                }
                string actual;
                using (MD5 md5 = MD5.Create())
                using (FileStream fs = File.OpenRead(path))
                {
                    actual = BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "");
                }
                if (string.Equals(published, actual, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                log.Warn("Checksum of " + path + " does not match the one published for " + url);
            }
            catch (Exception ex)
            {
                log.Error("Unable to validate the checksum of " + url, ex);
            }
            return false;
        }
    }
}
