using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace LorveVio.SharedComponent
{
    /// <summary>
    /// Readers of the program's start argument, and messages and tools shared by the player's windows.
    /// A portal link is "creator://" followed by one of (anything may stand between "creator://" and
    /// the marker, a trailing '/' is ignored, every number is plain digits):
    ///   environment_&lt;content id&gt;                  open that scene
    ///   joinmeeting_&lt;meeting id&gt;                  join that meeting
    ///   startmeeting_&lt;content id&gt;_&lt;user id&gt;      the user meets now in that scene
    ///   eonapplication_&lt;user id&gt;_&lt;application id&gt; download and install that application
    /// </summary>
    public static class Globals
    {
        private const string CustomProtocolPrefix = "creator://";
        private const string LicenseToolFile = "LicenseTool.exe";

        public enum LoadProtocol
        {
            FILE,
            CUSTOM_PROTOCOL
        }

        public enum NavMode
        {
            WALK,
            ORBIT,
            TWOD
        }

        /// <summary>
        /// A portal link, or else a file to open.
        /// </summary>
        public static LoadProtocol CheckArgument(string argument)
        {
            return argument.StartsWith(CustomProtocolPrefix) ? LoadProtocol.CUSTOM_PROTOCOL : LoadProtocol.FILE;
        }

        /// <summary>
        /// The content id of an environment_ link; -1 when there is none.
        /// </summary>
        public static int extractidfromcustomprotocol(string argument)
        {
            int[] ids = ExtractIds(argument, "environment_", 1);
            return ids == null ? -1 : ids[0];
        }

        /// <summary>
        /// The meeting id of a joinmeeting_ link; -1 when there is none.
        /// </summary>
        public static int extractidfromcoliseumcustomprotocol(string argument)
        {
            int[] ids = ExtractIds(argument, "joinmeeting_", 1);
            return ids == null ? -1 : ids[0];
        }

        /// <summary>
        /// The scene (level) and the organizer of a startmeeting_ link; both -1 when it holds no two ids.
        /// </summary>
        public static void extractIdForStartMeeting(string argument, out int level, out int userID)
        {
            int[] ids = ExtractIds(argument, "startmeeting_", 2);
            level = ids == null ? -1 : ids[0];
            userID = ids == null ? -1 : ids[1];
        }

        /// <summary>
        /// The user and the application of an eonapplication_ link; false when it holds no two ids.
        /// </summary>
        public static bool extractEonApplicationDownload(string argument, out int userID, out int applicationID)
        {
            int[] ids = ExtractIds(argument, "eonapplication_", 2);
            userID = ids == null ? -1 : ids[0];
            applicationID = ids == null ? -1 : ids[1];
            return ids != null;
        }

        /// <summary>
        /// The '_'-separated numbers after the marker, or null unless there are exactly count of them.
        /// </summary>
        private static int[] ExtractIds(string argument, string marker, int count)
        {
            int start = argument.IndexOf(marker);
            if (start < 0)
            {
                return null;
            }
            string[] parts = argument.Substring(start + marker.Length).TrimEnd('/').Split('_');
            if (parts.Length != count)
            {
                return null;
            }
            int[] ids = new int[count];
            for (int i = 0; i < count; i++)
            {
                if (!int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out ids[i]))
                {
                    return null;
                }
            }
            return ids;
        }

        /// <summary>
        /// A modal message whose web addresses are links that open in the browser. closed, when given,
        /// runs once the user has closed it.
        /// </summary>
        public static void showCustomMessage(Window owner, string message, string title, Action closed)
        {
            TextBlock text = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 12) };
            int start = 0;
            foreach (Match link in Regex.Matches(message, @"https?://\S+"))
            {
                text.Inlines.Add(message.Substring(start, link.Index - start));
                Hyperlink hyperlink = new Hyperlink(new Run(link.Value)) { NavigateUri = new Uri(link.Value) };
                hyperlink.RequestNavigate += (sender, e) => Process.Start(e.Uri.AbsoluteUri);
                text.Inlines.Add(hyperlink);
                start = link.Index + link.Length;
            }
            text.Inlines.Add(message.Substring(start));

            Button ok = new Button { Content = "OK", Width = 75, IsDefault = true, IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right };
            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(text);
            panel.Children.Add(ok);
            Window window = new Window
            {
                Title = title,
                Content = panel,
                Width = 420,
                SizeToContent = SizeToContent.Height,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = owner
            };
            ok.Click += (sender, e) => window.Close();
            window.ShowDialog();
            if (closed != null)
            {
                closed();
            }
        }

        /// <summary>
        /// Starts the licence tool, LicenseTool.exe beside the program, or tells the user it is missing.
        /// </summary>
        public static void ExecuteLicenseTool()
        {
            string tool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LicenseToolFile);
            if (!File.Exists(tool))
            {
                MessageBox.Show("The license tool is not installed: " + tool + " was not found.", "License tool", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            Process.Start(tool);
        }
    }
}
