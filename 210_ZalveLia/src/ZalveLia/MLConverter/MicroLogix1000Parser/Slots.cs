/*
 * Wraps a list of Slot objects, created empty with the instance.
 */
using System.Collections.Generic;

namespace ZalveLia.MLConverter.MicroLogix1000Parser
{
    public class Slots
    {
        public List<Slot> ListSlots = new List<Slot>();
    }
}
