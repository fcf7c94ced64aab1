/*
 * Stores named workflow values in a dictionary; disposing it disposes every stored value that
 * implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents
{
    public class WorkflowInfo : IDisposable
    {
        public Dictionary<string, object> ValueSet { get; } = new Dictionary<string, object>();

        public void Dispose()
        {
            ValueSet.Values.OfType<IDisposable>().ForEach(x => x.Dispose());
        }
    }
}
