/*
 * Carries one event: its number, argument and task id, a date and time split into separate fields,
 * and a description.
 */
using System;

namespace ZalveLia.OPC.DA
{
    public struct Str_event
    {
        public UInt32 eventNumber;
        public UInt32 eventArgument;
        public UInt16 taskID;
        public Byte eventDay;
        public Byte eventMonth;
        public UInt16 eventYear;
        public Byte eventHour;
        public Byte eventMinute;
        public Byte eventSecond;
        public String eventDescription;
    }
}
