/*
 * Represents one global connection, identified by ID, whose data lives in the bridge tag manager.
 * A read fetches the whole GlobalConnection for this ID and picks the requested property by
 * reflection through the type helper. Only the read tag name and the write tag name can be
 * written, and each has its own tag manager call. Display names are mapped to GlobalConnection's
 * design-time names before any bridge call.
 */
using System.Reflection;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.TagManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    /// <summary>
    /// CcwGlobalConnection
    /// </summary>
    internal class GraphicTerminalGlobalConnection : GraphicTerminalTypeBase, IGraphicTerminalGlobalConnection
    {
        /// <summary>
        /// GraphicTerminalGlobalConnection
        /// </summary>
        public GraphicTerminalGlobalConnection()
        {
            LoadInternalPropertyList(typeof(GlobalConnection));
        }

        /// <summary>
        /// SetProperty
        /// </summary>
        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null)
            {
                return false;
            }

            var tagMgr = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagMgr == null)
            {
                return false;
            }

            // Writable names are limited to "ReadTagName" and "WriteTagName". Any other known
            // property returns false. The value is sent as value.ToString(), so a number 5 becomes
            // "5" and a null value throws.
            if (propertyName == "ReadTagName")
            {
                return tagMgr.SetGlobalConnReadTagName(ID, value.ToString());
            }
            else if (propertyName == "WriteTagName")
            {
                return tagMgr.SetGlobalConnWriteTagName(ID, value.ToString());
            }

            return false;
        }

        /// <summary>
        /// GetProperty
        /// </summary>
        public override object GetProperty(string propertyName)
        {
            // A null result can mean any of these: an unknown display name, no tag manager, no
            // connection for this ID, or no matching property.
            var property = this.PropertyList.Find(x => x.Name == propertyName);
            if (property == null)
            {
                return null;
            }
            propertyName = property.DesigntimeName;

            var tagMgr = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagMgr == null)
            {
                return null;
            }

            GlobalConnection globalConnection;
            if (!tagMgr.GetGlobalConnection(ID, out globalConnection))
            {
                return null;
            }

            var info = BridgeServicesProvider.GetDotnetTypeHelper().GetProperty<GlobalConnection>(propertyName);
            if (info == null)
            {
                return null;
            }

            return info.GetValue(globalConnection);

        }
    }
}
