/*
 * Opens with the user's name filled in. Save asks for a zip path, then SaveReport writes
 * report.txt and copies the log files under Log/. Any failure while saving is logged and shown,
 * and the window stays open so the user can try again; only a saved report closes it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Windows;
using log4net;
using Microsoft.Win32;

namespace LorveVio.SharedComponent.View
{
    /// <summary>
    /// Collects a problem description and saves it, with every file of the log folder, into a zip
    /// file the user names: report.txt (user, time, program, system, description) and Log/.
    /// </summary>
    public partial class BugReportWindow : Window
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string _LogFolder;

        public BugReportWindow(string logFolder, string userName)
        {
            InitializeComponent();
            _LogFolder = logFolder;
            UserNameTxt.Text = userName;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            // The suggested name carries the local time to the second, so reports saved in
            // different seconds get different default names.
            dlg.FileName = "BugReport_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
            dlg.DefaultExt = ".zip";
            dlg.Filter = "Zip files (*.zip)|*.zip";
            // Cancel returns false and closing the dialog gives no result; either way nothing is
            // written.
            if (dlg.ShowDialog(this) != true)
            {
                return;
            }
            try
            {
                SaveReport(dlg.FileName);
                MessageBox.Show(this, "The report was saved to " + dlg.FileName + ".", "Bug Report", MessageBoxButton.OK, MessageBoxImage.Information);
                Close();
            }
            catch (Exception ex)
            {
                log.Error("Unable to save the bug report", ex);
                MessageBox.Show(this, "Unable to save the report: " + ex.Message, "Bug Report", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void SaveReport(string zipPath)
        {
            // Disposing the archive also closes the file stream it owns; FileMode.Create replaces
            // an existing file of that name.
            using (ZipArchive zip = new ZipArchive(new FileStream(zipPath, FileMode.Create), ZipArchiveMode.Create))
            {
                // In Create mode only one entry can be open at a time, so report.txt is closed
                // before any log entry is created.
                using (StreamWriter report = new StreamWriter(zip.CreateEntry("report.txt").Open()))
                {
                    // Falls back to this assembly when there is no entry assembly.
                    Assembly program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
                    report.WriteLine("User: " + UserNameTxt.Text);
                    report.WriteLine("Time: " + DateTime.Now.ToString("u"));
                    report.WriteLine("Program: " + program.GetName().Name + " " + program.GetName().Version);
                    report.WriteLine("System: " + Environment.OSVersion);
                    report.WriteLine();
                    report.WriteLine(DescriptionTxt.Text);
                }
                // Without a log folder the zip holds only report.txt.
                if (Directory.Exists(_LogFolder))
                {
                    // Only the folder's own files are copied, not those in subfolders.
                    foreach (string file in Directory.GetFiles(_LogFolder))
                    {
                        // The current log is still open in the logger, so it is read sharing its writer.
                        using (FileStream input = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (Stream output = zip.CreateEntry("Log/" + Path.GetFileName(file)).Open())
                        {
                            input.CopyTo(output);
                        }
                    }
                }
            }
        }
    }
}
