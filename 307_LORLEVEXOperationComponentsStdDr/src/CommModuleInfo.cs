/*
 * Holds a fixed description of one comm module: its address, family text, network type and whether
 * it is the connected module, set once by the constructor and read-only outside the class.
 */
using LORLEVEX.Model.StdDrive.Router;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Information regarding the comm modules attached to a drive/comm node
    /// </summary>
    public class CommModuleInfo
    {
        public string Address { get; private set; }

        public string FamilyText { get; private set; }

        public bool IsConnectedModule { get; private set; }

        public NetworkType NetworkType { get; private set; }

        /// <summary>
        /// Stores each argument as given, with no null, empty or format checks on address or
        /// familyText.
        /// </summary>
        public CommModuleInfo(string address, string familyText, NetworkType networkType, bool isConnectedModule)
        {
            Address = address;
            FamilyText = familyText;
            NetworkType = networkType;
            IsConnectedModule = isConnectedModule;
        }
    }
}
