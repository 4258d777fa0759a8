/*
 * Sets up logging, routes startup by command-line argument, and releases shared state on exit. The
 * constructor points the first log4net file appender at a Log folder under the per-user data
 * directory from GetCurrentApplicationData, using a timestamped file name. It also lifts the HTTP
 * connection cap, creates the content repository and hooks Exit. OnStartup scans the arguments. A
 * meeting argument hands control to ColiseumManager and returns with no main window. Otherwise it
 * builds BelreRelWindow with flags taken from the arguments and a fresh view model, and shuts the
 * application down when that window closes.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Reflection;
using System.Diagnostics;

using BelreRel;

using iC3D_Client;
using Alvavel.Libs.Utilities;
using Alvavel.Libs.SceneFileManager;

using log4net;
using log4net.Repository;
using log4net.Appender;
using System.Windows.Threading;
using LorveVio.SharedComponent;
using LorveVio.SharedComponent.View;
using LorveVio.SharedComponent.ViewModel;

[assembly: log4net.Config.XmlConfigurator(Watch = true)]

namespace BelreRel
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Parts come from local time with no zero padding, so day 5, month 3, hour 9, minute 7,
        /// second 3 and millisecond 45 give log_eeplayer_5_3_&lt;year&gt;_9_7_3_45.txt. The
        /// millisecond part keeps restarts within the same second from sharing a file.
        /// </summary>
        private string GetLogFileName()
        {
            DateTime dt = DateTime.Now;

            string filename = string.Format("log_eeplayer_{0}_{1}_{2}_{3}_{4}_{5}_{6}.txt", dt.Day, dt.Month, dt.Year, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
            return filename;
        }

        public App()
        {
            // The assembly-level XmlConfigurator attribute has already loaded the appenders, so
            // they can be retargeted here.
            ILoggerRepository rep = log4net.LogManager.GetRepository();
            this.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);

            // Only the first FileAppender found is redirected, because the loop breaks after it.
            foreach (IAppender a in rep.GetAppenders())
            {
                if (a is FileAppender)
                {
                    FileAppender fa = (FileAppender)a;
                    // Programmatically set this to the desired location here
                    string logDir = (GetCurrentApplicationData() + "\\" + "Log");
                    if (!Directory.Exists(logDir))
                    {
                        Directory.CreateDirectory(logDir);
                    }
                    fa.File = logDir + "\\" + GetLogFileName();
                    // The new File path only takes effect once ActivateOptions reopens the
                    // appender.
                    fa.ActivateOptions();
                    break;
                }
            }

            // This applies to HTTP service points created after this line.
            ServicePointManager.DefaultConnectionLimit = int.MaxValue;

            AlvavelExperience.Control.ContentRepository.Utility.CreateRepository();

            this.Exit += new ExitEventHandler(App_Exit);
        }

        void App_Exit(object sender, ExitEventArgs e)
        {
            ApplicationRepository.ApplicationRepositoryFactory.GetApplicationManager().Release();
        }

        void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            log.Error("An unhandled error occured.", e.Exception);
            // Marking the exception handled keeps the application running after it is logged.
            e.Handled = true;
        }

        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            log.Info("---- START BELREREL. VERSION: " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + " ----");

            bool coliseummode = false;
            bool coliseummodemeetingid = false;
            bool iseondownloadappcustomprotocol = false;
            bool isenvironmentcp = false;

            int meetingidfromcp = -1;
            int useridfromcp = -1;
            int eondownloadappid = -1;

            // COLISEUMMODE, joinmeeting and environment arguments stop the scan, so later
            // arguments are ignored. An eonapplication argument lets the scan continue.
            foreach (String iarg in e.Args)
            {
                log.Debug("OnStartup - argument is " + iarg);

                if (iarg.Equals("COLISEUMMODE"))
                {
                    coliseummode = true;
                    break;
                }
                else if (iarg.StartsWith("creator://"))
                {
                    if (iarg.Contains("joinmeeting_"))
                    {
                        // A negative id from the parser is caught below and the user is prompted
                        // instead.
                        meetingidfromcp = Globals.extractidfromcoliseumcustomprotocol(iarg);
                        coliseummodemeetingid = true;

                        break;
                    }
                    else if (iarg.Contains("startmeeting_"))
                    {
                        int level;
                        Globals.extractIdForStartMeeting(iarg, out level, out useridfromcp);
                        IColiseum coliseum = new ColiseumManager();
                        coliseum.MeetNow(useridfromcp, level);
                        // Starting a meeting ends startup here without creating a main window.
                        return;
                    }
                    else if (iarg.Contains("eonapplication_"))
                    {
                        if (!Globals.extractEonApplicationDownload(iarg, out useridfromcp, out eondownloadappid))
                        {
                            System.Windows.MessageBox.Show("Unable to download EON application, terminating BelreRel!", "Invalid Custom URL", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            Shutdown();
                            // Returning after Shutdown stops the main window from being built.
                            return;
                        }

                        iseondownloadappcustomprotocol = true;
                    }
                    else if (iarg.Contains("environment_"))
                    {
                        isenvironmentcp = true;
                        break;
                    }

                }
            }


            if (coliseummode || coliseummodemeetingid)
            {
                IColiseum coliseum = new ColiseumManager();

                // An unusable meeting id falls back to the parameterless JoinMeeting, which the
                // message text says shows an id dialog.
                if (coliseummodemeetingid && meetingidfromcp < 0)
                {
                    System.Windows.MessageBox.Show("Invalid Meeting ID is provided.  Please input the correct Meeting ID in the next dialog.");
                    coliseum.JoinMeeting();
                    return;
                }

                if (coliseummodemeetingid)
                {
                    coliseum.JoinMeeting(meetingidfromcp);
                }
                else
                {
                    coliseum.JoinMeeting();
                }

                return;
            }


            // Every window branch below gets the same kind of view model as its DataContext.
            ViewModel.MainWindowViewModel viewmodel = new ViewModel.MainWindowViewModel();

            if (iseondownloadappcustomprotocol)
            {
                this.MainWindow = new View.BelreRelWindow() { eondownloadappid = eondownloadappid };
            }
            else if (isenvironmentcp)
            {
                this.MainWindow = new View.BelreRelWindow() { portalopenscenemode = true };
            }
            else
            {
                this.MainWindow = new View.BelreRelWindow();
            }

            MainWindow.DataContext = viewmodel;
            // Closing the main window ends the whole application, even if other windows are still
            // open.
            MainWindow.Closed += ((sender, ev) =>
            {
                System.Windows.Application.Current.Shutdown();
            });

            this.MainWindow.Show();
        }      

        /// <summary>
        /// Creates the folder if needed and returns its full path. The constructor relies on this
        /// so the Log subfolder can be created beneath it.
        /// </summary>
        public static string GetCurrentApplicationData()            
        {
            string currentAppDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Northwind Immersive\BelreRel");
            if (!Directory.Exists(currentAppDataDir))
            {
                Directory.CreateDirectory(currentAppDataDir);
            }
            return currentAppDataDir;
        }       
    }
}
