using System;
using System.Reflection;
using Alvavel.Libs.EonXLib;
using AxEONXLib2;
using log4net;

namespace LorveVio.Control.Modules.EonXController
{
    /// <summary>
    /// Base of the engine controllers. Commands go to the engine through the event queue, and
    /// every engine out event ("Name=Value") other than the queue's acknowledgement is handed to
    /// ProcessOutEvent.
    /// </summary>
    public class EonController : IDisposable
    {
        protected static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected AxControl2 _EonXControl;
        protected EONEventStateMachine _EonEventSender;

        public EonController(ref AxControl2 eonx)
        {
            _EonXControl = eonx;
            _EonEventSender = new EONEventStateMachine(ref eonx);
            eonx.OnEvent += new _IControlEvent_OnEventEventHandler(eonx_OnEvent);
        }

        private void eonx_OnEvent(object sender, _IControlEvent_OnEventEvent e)
        {
            if (e.bstrNodeName != "WEBEventsDone" && e.value != null)
            {
                ProcessOutEvent(e.value.ToString());
            }
        }

        public virtual void ProcessOutEvent(string _values)
        {
        }

        public void Dispose()
        {
            if (_EonXControl != null)
            {
                _EonXControl.OnEvent -= eonx_OnEvent;
                _EonXControl = null;
            }
        }
    }
}
