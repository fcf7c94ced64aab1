/*
 * Carries a changed value, the object that caused the change, and a construction sequence number.
 */
using System;

namespace SELDALOR.UI.Framework
{
    public class ValueChangedEventArgs : EventArgs
    {
        private static ulong ConstructionSequence;

        public ValueChangedEventArgs(IdentifiedValue newValue, object initiator)
        {
            NewValue = newValue;
            Initiator = initiator;
            // The static counter is shared by all instances: the first instance gets 0, the next
            // gets 1, and so on.
            SequenceNumber = ConstructionSequence++;
        }

        public IdentifiedValue NewValue { get; set; }
        public object Initiator { get; set; }

        public ulong SequenceNumber { get; private set; }
    }
}
