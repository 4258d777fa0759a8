/*
 * Sets up the controller around an AxControl2 passed by reference to the base, hooks a
 * DispatcherTimer's Tick to reset_timer_Tick but leaves it stopped, and loads the connection retry
 * limit from application settings. Also declares delegate types for connection, camera-sharing,
 * presenter and travel notifications.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows;
using System.Net.NetworkInformation;
using System.Threading;
using AxEONXLib2;
using LorveVio.SharedComponent.Controller;
using Alvavel.Libs.SceneFileManager;
using LorveVio.SharedComponent.ViewModel;
using LorveVio.SharedComponent.View;
using LorveVio.SharedComponent.Model.Media;
using iC3D_Client.Data;
using System.Windows.Threading;

namespace iC3D_Client.Controller
{
    public sealed partial class ColiseumEonController : EonExperienceController, IEon, IDisposable
    {
        public delegate void ConnectedHandler(object sender);
        public delegate void DisconnectedHandler(object sender);
        public delegate void CameraSharingForcedHandler(object sender,bool value);
        public delegate void PresenterChangedHandler(object sender,string presentername);
        /// <summary>
        /// Unlike the other handlers, this one carries no sender and only receives a JSON string.
        /// </summary>
        public delegate void TravelRequestedHandler(string json);

        protected BrowserWindow browserwindow;
        protected BrowserWindowViewModel browserwindowvm;
        protected System.Windows.Window _MainView;
        /// <summary>
        /// Created with the instance, so its Tick is raised on the dispatcher of the thread that
        /// constructs the controller.
        /// </summary>
        private DispatcherTimer reset_timer = new DispatcherTimer();

        private SessionManager _CurrentSession;

        public event TravelRequestedHandler TravelRequested;


        #region CONSTRUCTORS
        public ColiseumEonController(ref AxControl2 eonx):base(ref eonx)
        {
            reset_timer.Tick += reset_timer_Tick;
            reset_timer.IsEnabled = false;//don't start yet, wait until new disconnected event is raissed
            // The retry limit is read once here, so later setting changes do not affect an
            // existing controller.
            _MaxRetries = Properties.Settings.Default.MaxRetryConnection;
        }

        #endregion

    }
}
