// STAND-IN for the 3D engine's hosted ActiveX control (AxEONXLib2.AxControl2, a renderer).
// It is not the engine: it renders nothing. It is a plain Windows Forms control with the members
// the parts call, so that their code runs. It keeps every event it is sent, acknowledges each
// "WEBEvents" input with an OnEvent whose node name is "WEBEventsDone", raises OnStartComplete
// after Start2, and lets a caller raise an engine out event ("Name=Value") as the engine would.
// The engine's multi-user client is not rebuilt either: a connect command
// ("NetworkManager=set#RemoteHost=h#RemotePort=p#...#Connect=true") is answered with
// "Connected=true" when it names a host and a port, else with "Connected=false".
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AxEONXLib2
{
    public delegate void _IControlEvent_OnEventEventHandler(object sender, _IControlEvent_OnEventEvent e);

    /// <summary>An event raised by the engine: the node that raised it and its value.</summary>
    public class _IControlEvent_OnEventEvent
    {
        public string bstrNodeName;
        public object value;

        public _IControlEvent_OnEventEvent(string bstrNodeName, object value)
        {
            this.bstrNodeName = bstrNodeName;
            this.value = value;
        }
    }

    public class AxControl2 : Control
    {
        /// <summary>Node name of the engine's out events; their value is "Name=Value".</summary>
        public const string OutEventNodeName = "WEBOutEvents";

        private readonly List<string> _sentEvents = new List<string>();

        public event _IControlEvent_OnEventEventHandler OnEvent;
        public event EventHandler OnStartComplete;

        public string SimulationFile { get; set; }
        public string PrototypebaseURL { get; set; }
        public int Fullsize { get; private set; }

        /// <summary>When false, WEBEvents inputs are kept but not acknowledged.</summary>
        public bool AutoAcknowledge { get; set; } = true;

        /// <summary>Milliseconds between an input and its acknowledgement.</summary>
        public int AcknowledgeDelay { get; set; } = 20;

        /// <summary>The values of the WEBEvents inputs received so far, in order.</summary>
        public List<string> SentEvents
        {
            get { lock (_sentEvents) { return new List<string>(_sentEvents); } }
        }

        public void SendEvent(string bstrNodeName, ref object value)
        {
            if (bstrNodeName != "WEBEvents")
            {
                return;
            }
            lock (_sentEvents)
            {
                _sentEvents.Add(Convert.ToString(value));
            }
            if (AutoAcknowledge)
            {
                object ack = value;
                Task.Delay(AcknowledgeDelay).ContinueWith(t => Raise(() => OnEvent?.Invoke(this, new _IControlEvent_OnEventEvent("WEBEventsDone", ack))));
            }
            string command = Convert.ToString(value);
            if (command.StartsWith("NetworkManager=set") && command.EndsWith("#Connect=true"))
            {
                Match port = Regex.Match(command, "#RemoteHost=[^#]+#RemotePort=([0-9]{1,5})#");
                string connected = port.Success && int.Parse(port.Groups[1].Value) is int p && p > 0 && p < 65536 ? "true" : "false";
                Task.Delay(AcknowledgeDelay).ContinueWith(t => Raise(() => RaiseOutEvent("Connected=" + connected)));
            }
        }

        public void Start2(int mode)
        {
            Raise(() => OnStartComplete?.Invoke(this, EventArgs.Empty));
        }

        public void Stop2(int mode)
        {
        }

        public void Shutdown(int mode)
        {
        }

        public void SetFullsize(int enable)
        {
            Fullsize = enable;
        }

        /// <summary>Nothing is rendered, so the snapshot is an empty image of the control's size.</summary>
        public void SaveSnapshot(string filename)
        {
            using (var bitmap = new System.Drawing.Bitmap(Math.Max(Width, 1), Math.Max(Height, 1)))
            {
                bitmap.Save(filename, System.Drawing.Imaging.ImageFormat.Png);
            }
        }

        public void ShowSettingsDialog()
        {
            MessageBox.Show("Engine settings are not available in this stand-in.", "Engine configuration");
        }

        /// <summary>Raises an engine out event, for example "Loaded" or "ViewMode=2".</summary>
        public void RaiseOutEvent(string nameValue)
        {
            OnEvent?.Invoke(this, new _IControlEvent_OnEventEvent(OutEventNodeName, nameValue));
        }

        /// <summary>On the control's thread when it has a window, as the engine's events come.</summary>
        private void Raise(Action raise)
        {
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(raise);
            }
            else
            {
                raise();
            }
        }
    }
}
