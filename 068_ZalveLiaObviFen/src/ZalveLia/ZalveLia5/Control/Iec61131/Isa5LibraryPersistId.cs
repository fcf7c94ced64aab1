/*
 * Identifies a persisted library file by its moniker; as text it is the moniker after an Isa5Lib
 * prefix.
 */
using System;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.Control.Iec61131
{
    [Serializable]
    public class Isa5LibraryPersistId : AcfFilePersistId
    {
        public Isa5LibraryPersistId(string moniker)
            : base(moniker)
        {
        }

        public override string ToString()
        {
            return "Isa5Lib:" + Moniker;
        }
    }
}
