/*
 * Pairs a full name with an IAcfValue; both are settable and start null.
 */
using ZalveLia.Acf.Control;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    public class LogicalValueAccess
    {
        public LogicalValueAccess()
        {
        }

        public string FullName { get; set; }

        public IAcfValue LogicalValue { get; set; }
    }
}
