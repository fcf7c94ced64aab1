/*
 * Wraps one security user identified by ID. Its properties come from User plus a Password entry
 * added by hand. Reads and writes go to the IPVcSecurityManager bridge service. Password is
 * handled separately: reading it returns null, and writing it goes to SetUserPassword instead of
 * the general property setter.
 */
using System.ComponentModel;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.SecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalUser : GraphicTerminalTypeBase, IGraphicTerminalUser
    {
        public GraphicTerminalUser()
        {
            LoadInternalPropertyList(typeof(User));
            // Password isn't part of User, so it is added with equal display and designtime names
            // to make it settable by name.
            InternalPropertyList.Add(new GraphicTerminalPropertyInfo { Name = "Password", PropertyType = typeof(string), Description = "", DesigntimeName = "Password" });
        }

        public override object GetProperty(string propertyName)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);

            if (propertyName == null)
            {
                return null;
            }

            var service = BridgeServicesProvider.GetBridgeService<IPVcSecurityManager>();
            if (service == null)
            {
                return null;
            }

            // The service is checked first, so a missing service also returns null for Password.
            if (propertyName == "Password")
            {
                // do not get / show password
                return null;
            }

            object value;

            // The result flag isn't checked; value is whatever the service places in it.
            service.GetUserProperty(ID, propertyName, out value);

            return value;
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);

            if (propertyName == null)
            {
                return false;
            }

            var service = BridgeServicesProvider.GetBridgeService<IPVcSecurityManager>();
            if (service == null)
            {
                return false;
            }

            if (propertyName == "Password")
            {
                // value is turned into text, so a null value throws.
                return service.SetUserPassword(ID, value.ToString());
            }

            return service.SetUserProperty(ID, propertyName, value);
        }
    }
}
