/*
 * Carries one fault log row for display: its index, fault type, description and code, and the POU
 * number, POU name and array index tied to it.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public class FaultLogListDataModel
    {
        public uint Index { get; set; }
        public FaultLogType FaultType { get; set; }
        public string FaultDescription { get; set; }
        public string FaultCode { set; get; }
        public string POUNumber { set; get; }
        public string POUName { set; get; }
        public int ArrayIndex { set; get; }
    }
}
