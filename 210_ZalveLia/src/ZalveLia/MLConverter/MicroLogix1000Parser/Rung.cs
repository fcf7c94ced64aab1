/*
 * Groups one parsed rung: its identifier tokens, its instructions, its comment and the HasMsgIns
 * flag.
 */
using ZalveLia.MLConverter.MicroLogix1000Parser;

using System.Collections.Generic;

namespace ZalveLia.MLConverter.MicroLogix1000Parser
{
    public class Rung
    {
        public List<MicroLogixTokenData> RungIdentifier { get; set; }

        public List<Instruction> Instructions { get; set; }

        public RungComment Comment { get; set; }

        public bool HasMsgIns { get; set; }
    }
}
