using System.Collections;
using System.Collections.Generic;
using ZenmeTro;

namespace PF755HPC_StartupWizard
{
    /// <summary>The changed parameters of the wizard's pages, gathered by port: for each port, a
    /// dictionary whose keys are the port's changed parameters.</summary>
    public class ParameterChangeTracker
    {
        private readonly Dictionary<int, IDictionary> ports = new Dictionary<int, IDictionary>();

        public void Add(ParameterID id)
        {
            IDictionary port;
            if (!ports.TryGetValue(id.Port, out port)) ports[id.Port] = port = new Dictionary<ParameterID, ParameterID>();
            if (!port.Contains(id)) port[id] = id;
        }

        public Dictionary<int, IDictionary> GetPortDictionary()
        {
            return ports;
        }
    }
}
