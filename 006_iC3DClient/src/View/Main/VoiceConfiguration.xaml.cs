/*
 * Dialog that lets the user pick VoIP input and output devices from the current session's
 * controller and shows a live microphone level. The constructor saves the profile's device IDs,
 * makes sure the controller is initialized, fills both combo boxes and starts a 100 ms timer that
 * polls the input level. Every selection change writes the chosen ID into the shared profile and
 * re-initializes the controller at once. That is why Set only closes the window, while Cancel
 * writes back the saved IDs and re-initializes again. The timer is stopped and disposed when the
 * window unloads.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using iC3D_Client.Data;
using iC3D_Client.Controller;
using System.Windows.Threading;
using System.Timers;
using log4net;


namespace iC3D_Client.View.Main
{
    /// <summary>
    /// Interaction logic for VoiceConfiguration.xaml
    /// </summary>
    public partial class VoiceConfiguration : Window
    {
        /// <summary>
        /// These lists run parallel to the combo items: entry i here is item i there, which is how
        /// SelectionChanged turns an index into a device ID.
        /// </summary>
        private List<DeviceInfo> inputdevices;
        private List<DeviceInfo> outputdevices;
        private int soundsystem;
        private ColiseumUserProfile profile;
        /// <summary>
        /// Fires on a thread-pool thread, so the handler goes through the dispatcher before it
        /// touches controls.
        /// </summary>
        private System.Timers.Timer leveltimer;
        private int _selectedInputID;
        private int _selectedOutputID;

        /// <summary>
        /// All device listing, level reads and (re)initialization in this dialog go through this
        /// controller.
        /// </summary>
        private VoIPController _controller;

        public VoiceConfiguration()
        {
            profile = ColiseumUserProfile.GetUserProfile;
            leveltimer = new System.Timers.Timer();
            leveltimer.Interval = 100;
            leveltimer.Elapsed += new ElapsedEventHandler(leveltimer_Elapsed);
            
            
            // The controls must exist before ListDevices fills the combo boxes below.
            InitializeComponent();
            
            inputdevices = new List<DeviceInfo>();
            outputdevices = new List<DeviceInfo>();

            _controller = profile.GetCurrentSession().VoipController;

            // These IDs are read before ListDevices sets the combo selections, because that raises
            // SelectionChanged, which writes the selected IDs into the profile. Cancel restores
            // these values.
            _selectedInputID = ColiseumUserProfile.GetUserProfile.SelectedInputDeviceID;
            _selectedOutputID = ColiseumUserProfile.GetUserProfile.SelectedOutputDeviceID;

            // Devices are listed and the level timer started once the controller is initialized,
            // here if it was not yet.
            if (!_controller.IsInitilized() && !_controller.Initialize())
            {
                // In this case neither the device lists nor the level timer are started, so the
                // combo boxes stay empty.
                MessageBox.Show("Failed to initialize sound control");
            }
            else
            {
                ListDevices((int)ZenteVex.SoundSystem.SOUND_3D_VECTORSOUND);
                leveltimer.Start();
            }
        }


        void leveltimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Checked on each tick, so no level is read while the controller reports that it is
            // not initialized.
            if (_controller.IsInitilized())
            {
                int level = _controller.GetCurrentInputLevel();
                // Invoke is synchronous, so the timer thread waits until the bar is set. Readings
                // above 20 are capped; for example, 35 is shown as 20.
                Dispatcher.Invoke(DispatcherPriority.Normal, new System.Windows.Forms.MethodInvoker(delegate
                {
                    MicrophoneLevel.Value = level>20 ? 20 : level;
                }));
            }
        }

        #region Private Methods
        /// <summary>
        /// Rebuilds both combo boxes from the controller and preselects the entry whose ID matches
        /// the profile. With no match, index 0 is chosen; with several matches, the last one wins.
        /// </summary>
        private void ListDevices(int nSoundSystem)
        {    
            int inputindex = 0, outputindex = 0;
            // Clearing Items drops the selection to -1, which can raise SelectionChanged; that
            // handler skips -1, so the old lists are not indexed.
            inputComboBox.Items.Clear();
            outputComboBox.Items.Clear();
            inputdevices.Clear();
            outputdevices.Clear();

            soundsystem = nSoundSystem;

            // The fresh lists replace the cleared ones in controller order, so combo indexes line
            // up with these entries.
            inputdevices = _controller.ListInputDevices();
            outputdevices = _controller.ListOutputDevices();

            for (int i = 0; i < inputdevices.Count; i++)
            {
                string item = inputdevices[i].devicename;
                inputComboBox.Items.Add(item);

                if (inputdevices[i].deviceid == profile.SelectedInputDeviceID)
                {
                    inputindex = i;
                }
            }

            for (int i = 0; i < outputdevices.Count; i++)
            {
                string item = outputdevices[i].devicename;
                outputComboBox.Items.Add(item);

                if (outputdevices[i].deviceid == profile.SelectedOutputDeviceID)
                {
                    outputindex = i;
                }
            }
            // Each index that changes here raises SelectionChanged, which writes the ID to the
            // profile and calls SetChange, so opening the dialog already re-initializes the
            // controller.
            inputComboBox.SelectedIndex = inputindex;
            outputComboBox.SelectedIndex = outputindex;
        }
        #endregion

        private void Window_Closed(object sender, EventArgs e)
        {
        }
        private void SetButton_Click(object sender, RoutedEventArgs e)
        {
            // Choices were already applied in SelectionChanged, so nothing more is saved here.
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Puts back the IDs saved before ListDevices ran and applies them; the combo boxes are
            // not moved back and the window stays open.
            profile.SelectedInputDeviceID = _selectedInputID;
            profile.SelectedOutputDeviceID = _selectedOutputID;
            
            SetChange();
        }
        /// <summary>
        /// Initializes a controller that is not yet initialized and otherwise re-initializes it; a
        /// failure only shows a message and leaves the profile IDs as they are.
        /// </summary>
        private void SetChange()
        {
            if (!_controller.IsInitilized())
            {
                if (!_controller.Initialize())
                {
                    MessageBox.Show("Failed to initialize sound system. Make sure you have selected the correct IDs!");
                    return;
                }
            }
            else
            {
                if (!_controller.ReInitilize())
                {
                    MessageBox.Show("Failed to initialize sound system. Make sure you have selected the correct IDs!");
                    return;
                }
            }
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Stops polling so no further ticks update the level bar once the window is gone.
            leveltimer.Stop();
            leveltimer.Dispose();
        }

        /// <summary>
        /// Each combo that has a selection writes its device ID to the profile, while a combo at -1
        /// is skipped; SetChange runs either way.
        /// </summary>
        private void SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int inID =-1, outID =-1;
            if (inputComboBox.SelectedIndex != -1)
            {
                inID = inputdevices[inputComboBox.SelectedIndex].deviceid;
                profile.SelectedInputDeviceID = inID;
            }
            if (outputComboBox.SelectedIndex != -1)
            {
                outID = outputdevices[outputComboBox.SelectedIndex].deviceid;
                profile.SelectedOutputDeviceID = outID;
            }
            SetChange();
        }
    }
}
