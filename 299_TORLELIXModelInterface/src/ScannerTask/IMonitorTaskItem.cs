/*
 * A scan task that also carries a time rate, a list of boolean conditions, an added flag and a
 * TaskActions event.
 */
using System;
using System.Collections.Generic;
using TORLELIX.ModelInterface.Comms;

namespace TORLELIX.ModelInterface.ScannerTask
{
    public interface IMonitorTaskItem : IScanItemTask
    {
        List<Func<bool>> Conditions { get;}
        bool HasAdded { get; set; }
        long TimeRate { get;}
        
        event EventHandler TaskActions;
    }
}
