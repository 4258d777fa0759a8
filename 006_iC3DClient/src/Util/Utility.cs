/*
 * Static helpers for web operations. One logs a failed operation to the caller's logger and warns
 * the user only for network errors; the other downloads a file and accepts it only when
 * DownloadValidator confirms its checksum.
 */
using System;

using System.Reflection;
using log4net;
using Alvavel.Libs.EonXLib;
using LorveVio.SharedComponent;
using iC3D_Client.Data;
using iC3D_Client.View.Main;
using System.Net;
using System.IO;

namespace iC3D_Client.Util
{
    /// <summary>
    /// This class provides utility functions for Coliseum.
    /// </summary>
    class Utility
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The log parameter hides the class's own logger, so the message goes to the logger the
        /// caller passes in.
        /// </summary>
        public static void ProcessErrorWhenProcessWebFunction(Exception e, String operationname, log4net.ILog log)
        {
            log.Error("Fail to " + operationname, e);
            if (e is WebException)
            {
                System.Windows.MessageBox.Show("Unable to access the server. Please check your connection.", "Unable to connect", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);

            }
        }
        /// <summary>
        /// Returns true only when both the download and the checksum check succeed. A failed check
        /// deletes the downloaded file, ignoring delete errors, and any exception returns false
        /// with only the URL logged.
        /// </summary>
        public static bool DownloadContent(string contentURL, string contentpath)
        {
            try
            {
                using (WebClient http = new WebClient())
                {
                    http.DownloadFile(contentURL,contentpath);
                }
                if (!Alvavel.Libs.Utilities.DownloadValidator.ValidateChecksum(contentpath, contentURL))
                {
                    //delete the file
                    try
                    {
                        System.IO.File.Delete(contentpath);
                    }
                    catch { }
                    log.Error("Invalid checksum. The file is corrupted");
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                log.Error("Error downloading environment file using http protocol " + contentURL);
            }
            return false;
        }
    }


}
