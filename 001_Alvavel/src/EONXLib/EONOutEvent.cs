/*
 * Event arguments carrying an outgoing event's name and value; the value can be set only through
 * the two-argument constructor.
 */
using System;

namespace EONXLib
{
    public class EonOutEvent : EventArgs
    {
        public EonOutEvent()
        {
        }

        public EonOutEvent(string outEventName, object outEventValue)
        {
            this.OutEventValue = outEventValue;
            this.OutEventName = outEventName;
        }

        public string OutEventName { get; set; }

        public object OutEventValue { get; private set; }

    }
}
