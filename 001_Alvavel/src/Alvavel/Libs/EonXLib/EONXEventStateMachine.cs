/*
 * Queues events for an EON control and sends them one at a time, waiting for a "WEBEventsDone"
 * acknowledgement before sending the next. Callers enqueue through SendEventToEon, but nothing
 * goes out until the control reports start complete. After that a one-shot send timer calls
 * DoSend, which dequeues and sends under a shared lock and starts a timeout timer. An
 * acknowledgement stops the timeout and restarts the send timer. A timeout clears the waiting flag
 * and lets DoSend either resend the current event or move on, depending on its send mode and try
 * count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AxEONXLib2;
using EONXLib;
using System.Timers;
using log4net;
using System.Reflection;
using System.Windows.Forms;

namespace Alvavel.Libs.EonXLib
{
    public class EONEventStateMachine
    {
        /// <summary>
        /// Number of resends allowed for an at-least-once event after timeouts: with 1, an event is
        /// sent, resent once after the first timeout, and dropped after the second.
        /// </summary>
        private const int MAXTRY = 1;
        private AxControl2 _EonxControl;
        private Queue<EonEvent> _EonQueue;
        /// <summary>
        /// True from a send until its acknowledgement or timeout; while set, DoSend sends nothing.
        /// </summary>
        private bool _IsWaitingForReply = false;
        /// <summary>
        /// Set only when the control reports start complete; until then events just pile up in the
        /// queue.
        /// </summary>
        private bool _IsReady = false;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private System.Timers.Timer _sendtimer = new System.Timers.Timer();
        private System.Timers.Timer _timeouttimer = new System.Timers.Timer();

        /// <summary>
        /// Static, so one lock is shared by every instance; it guards the queue and the
        /// current-event state inside DoSend.
        /// </summary>
        private static object sendLock = new object();
        /// <summary>
        /// The event last sent, read by the timeout path to decide between resending it and moving
        /// on.
        /// </summary>
        private EonEvent _currentEvent;
        /// <summary>
        /// Resends of the current event so far; reset to 0 whenever a new event is dequeued.
        /// </summary>
        private int _currentTry;

        public EONEventStateMachine(ref AxControl2 eonx)
        {
            log.Debug("Start EonEventStateMachine. Timeout is " + Alvavel.Libs.EonXLib.Properties.Settings.Default.SendEventTimeout);
            _EonxControl = eonx;
            // events
            eonx.OnEvent += new _IControlEvent_OnEventEventHandler(eonx_OnEvent);
            eonx.OnStartComplete += new EventHandler(eonx_OnStartComplete);

            // Send timer which triggers sending of the next queued event
            _sendtimer.Elapsed += new System.Timers.ElapsedEventHandler(_sendtimer_Elapsed);
            // One-shot: each Start yields a single DoSend attempt, so the send timer must be
            // started again by an acknowledgement, an enqueue or start completion.
            _sendtimer.AutoReset = false;

            // Timeout timer which is started everytime event send to EON
            _timeouttimer.Elapsed += new System.Timers.ElapsedEventHandler(_timeouttimer_Elapsed);
            // This timer repeats by default, but its handler stops it before doing anything else.
            _timeouttimer.Interval = Alvavel.Libs.EonXLib.Properties.Settings.Default.SendEventTimeout;

            _EonQueue = new Queue<EonEvent>();

        }

        /// <summary>
        /// Clearing the waiting flag first is what lets DoSend(true) act instead of only logging
        /// that it is still waiting.
        /// </summary>
        private void _timeouttimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            log.Debug("Timeout when sending event to EON.");
            _timeouttimer.Stop();
            _IsWaitingForReply = false;
            DoSend(true);
        }

        private void SetAndSend()
        {
            _timeouttimer.Stop();
            _IsWaitingForReply = false;
            DoSend(false);
        }

        private void _sendtimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _sendtimer.Stop();
            // A firing before start completion does nothing; OnStartComplete starts the timer
            // again.
            if (_IsReady)
            {
                DoSend(false);
            }

        }

        private void eonx_OnStartComplete(object sender, EventArgs e)
        {
            log.Debug("EON Simulation Engine is started successfully");
            _IsReady = true;
            _sendtimer.Start();
        }

        /// <summary>
        /// Releases only the send timer; the timeout timer is left running or stopped as it was.
        /// </summary>
        ~EONEventStateMachine()
        {
            _sendtimer.Stop();
            _sendtimer.Close();
            _sendtimer = null;
        }

        private void eonx_OnEvent(object sender, _IControlEvent_OnEventEvent e)
        {
            // Every other node name raised by the control is ignored.
            if (e.bstrNodeName == "WEBEventsDone") //WEBEVENTsDONE is acknowledgement from EON
            {
                log.Debug("Receive acknowledgement from EON");

                _timeouttimer.Stop();
                _IsWaitingForReply = false;
                // The next queued event goes out when the send timer fires on a timer thread.
                _sendtimer.Start();

            }
        }

        /// <summary>
        /// Queues the value as an at-least-once event, the EonEvent default. Focus errors are
        /// swallowed so the enqueue still happens.
        /// </summary>
        public void SendEventToEon(object eventValue)
        {
            try
            {
                _EonxControl.Focus();
            }
            catch { }
            EonEvent oEvent = new EonEvent(eventValue);
            lock (sendLock) _EonQueue.Enqueue(oEvent);

            if (_IsReady)
            {
                _sendtimer.Start();
            }
        }

        /// <summary>
        /// Like the one-argument form, but true picks at-least-once and false at-most-once.
        /// </summary>
        public void SendEventToEon(object eventValue, bool IsSendAtLeastOnce)
        {
            try
            {
                _EonxControl.Focus();
            }
            catch { }
            EonEvent oEvent;
            if (IsSendAtLeastOnce)
            {
                oEvent = new EonEvent(eventValue, SENDMODE.AT_LEAST_ONE);
            }
            else
            {
                oEvent = new EonEvent(eventValue, SENDMODE.AT_MOST_ONE);
            }

            lock (sendLock) _EonQueue.Enqueue(oEvent);
            if (_IsReady)
            {
                _sendtimer.Start();
            }
        }

        /// <summary>
        /// String form of the one-argument overload; the event is also at-least-once.
        /// </summary>
        public void SendEventToEon(string eventValueStr)
        {
            try
            {
                _EonxControl.Focus();
            }
            catch { }
            EonEvent oEvent = new EonEvent(eventValueStr);
            lock (sendLock) _EonQueue.Enqueue(oEvent);

            if (_IsReady)
            {
                _sendtimer.Start();
            }
        }

        /// <summary>
        /// String form of the mode-choosing overload.
        /// </summary>
        public void SendEventToEon(string eventValueStr, bool IsSendAtLeastOnce)
        {
            try
            {
                _EonxControl.Focus();
            }
            catch { }
            EonEvent oEvent;
            if (IsSendAtLeastOnce)
            {
                oEvent = new EonEvent(eventValueStr, SENDMODE.AT_LEAST_ONE);
            }
            else
            {
                oEvent = new EonEvent(eventValueStr, SENDMODE.AT_MOST_ONE);
            }

            lock (sendLock) _EonQueue.Enqueue(oEvent);
            if (_IsReady)
            {
                _sendtimer.Start();
            }
        }


        /// <summary>
        /// isSignalFromTimer is true only from the timeout handler; the send timer path always
        /// takes a fresh event.
        /// </summary>
        private void DoSend(bool isSignalFromTimer)
        {
            lock (sendLock)
            {
                if (!_IsWaitingForReply)
                {
                    try
                    {
                        if (isSignalFromTimer)
                        {
                            // On timeout, the next event is dequeued if there is no current event,
                            // the current one is at-most-once, or it has been sent again MAXTRY
                            // times. Otherwise the current event is sent again and its try count
                            // goes up.
                            if (_currentEvent == null ||
                                _currentEvent.Mode == SENDMODE.AT_MOST_ONE ||
                                (_currentEvent.Mode == SENDMODE.AT_LEAST_ONE && _currentTry >= MAXTRY))
                            {
                                _currentTry = 0;
                                _currentEvent = _EonQueue.Dequeue();
                            }
                            else
                            {
                                // Example with MAXTRY 1: the first timeout finds try 0, raises it
                                // to 1 and resends; the second finds 1 >= 1 and dequeues the next
                                // event.
                                _currentTry++;
                            }
                        }
                        else
                        {
                            _currentTry = 0;
                            // An empty queue makes Dequeue throw InvalidOperationException, caught
                            // below, so nothing is sent and the waiting flag stays false until a
                            // new enqueue restarts the send timer.
                            _currentEvent = _EonQueue.Dequeue();
                        }

                        log.Debug("Send event to EON: " + _currentEvent.EventString.ToString());
                        object o = _currentEvent.EventString;
                        _EonxControl.SendEvent("WEBEvents", ref o);
                        // This is set only after SendEvent returns. A send that throws is handled
                        // below as one that got no acknowledgement.
                        _IsWaitingForReply = true;
                        log.Debug("Event Sent!");
                        _timeouttimer.Start();
                    }
                    catch (InvalidOperationException)
                    {
                        //The queue is empty. Do nothing then
                    }
                    catch (Exception ex)
                    {
                        //Log Error
                        log.Error("Get issue when send event to EON", ex);
                        // The timeout then applies the retry rules and moves the queue on.
                        _IsWaitingForReply = true;
                        _timeouttimer.Start();
                    }
                }
                else
                {
                    // Reached when the send timer fires between a send and its acknowledgement or
                    // timeout; the new event stays queued until the acknowledgement restarts the
                    // send timer.
                    log.Debug("Still waiting for reply from EON");
                }
            }
        }

    }

    /// <summary>
    /// Pairs a payload with its send mode; constructors without a mode use AT_LEAST_ONE.
    /// </summary>
    class EonEvent
    {
        private Object _EventString;
        private SENDMODE _Mode;
        public EonEvent(Object eventstring)
        {
            this._Mode = SENDMODE.AT_LEAST_ONE;
            this._EventString = eventstring;
        }

        public EonEvent(String eventstring)
        {
            this._Mode = SENDMODE.AT_LEAST_ONE;
            this._EventString = eventstring;
        }

        public EonEvent(Object eventstring, SENDMODE mode)
        {
            this._Mode = mode;
            this._EventString = eventstring;
        }

        public EonEvent(String eventstring, SENDMODE mode)
        {
            this._Mode = mode;
            this._EventString = eventstring;
        }


        /// <summary>
        /// The payload handed by reference to the control's SendEvent; DoSend also calls ToString
        /// on it for logging.
        /// </summary>
        public Object EventString
        {
            get
            {
                return this._EventString;
            }
            set
            {
                this._EventString = value;
            }
        }

        internal SENDMODE Mode
        {
            get
            {
                return this._Mode;
            }
            set
            {
                this._Mode = value;
            }
        }
    }

    /// <summary>
    /// AT_MOST_ONE events are sent once and dropped on timeout; AT_LEAST_ONE events are resent
    /// after a timeout up to MAXTRY times.
    /// </summary>
    enum SENDMODE
    {
        AT_MOST_ONE = 0,
        AT_LEAST_ONE = 1
    }



}
