/*
 * Wraps the global connections of the bridge's tag manager together with one setting shared by all
 * of them, TimeDateUpdateRate. The constructor registers that setting by hand as an int property
 * whose display and design-time names are the same. GetProperty and SetProperty recognize only
 * that exact name and pass it to the service's update-rate calls. LoadChildren rebuilds the child
 * list from the service, one GraphicTerminalGlobalConnection per connection ID, and each child
 * loads its own children in turn.
 */
using System;
using System.Collections.Generic;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.CommonLibrary.Runtime.TagManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalGlobalConnectionManager : GraphicTerminalTypeBase, IGraphicTerminalGlobalConnectionManager
    {
        public GraphicTerminalGlobalConnectionManager()
        {
            InternalPropertyList.Add(new GraphicTerminalPropertyInfo
            {
                DesigntimeName = "TimeDateUpdateRate",
                Name = "TimeDateUpdateRate",
                PropertyType = typeof(int),
                Description = ""
            });
        }

        public override object GetProperty(string propertyName)
        {
            // Any other name returns null, including one that differs only in letter case.
            if (propertyName == "TimeDateUpdateRate")
            {
                IPVcTagManager tagManager = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
                if (tagManager == null) return null;

                int value;
                if (!tagManager.GetGlobalConnUpdateRate(out value))
                    return null;

                return value;
            }

            return null;
        }

        public override bool LoadChildren()
        {
            Children.Clear();
            IPVcTagManager tagManager = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagManager == null) return false;

            List<GlobalConnection> globalConnList;
            if (!tagManager.GetGlobalConnections(out globalConnList))
                return false;

            foreach (var conn in globalConnList)
            {
                var child = new GraphicTerminalGlobalConnection { ID = conn.Id, BridgeServicesProvider = this.BridgeServicesProvider };
                child.LoadChildren();
                Children.Add(child);
            }

            return true;
        }

        public override bool SetProperty(string propertyName, object value)
        {
            if (propertyName == "TimeDateUpdateRate")
            {
                IPVcTagManager tagManager = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
                if (tagManager == null) return false;

                // Convert.ToInt32 accepts strings and other numeric types, so "250" and 250.0 both
                // become 250. A null value becomes 0, and a value that cannot be converted throws
                // here instead of returning false.
                int time = Convert.ToInt32(value);
                return tagManager.SetGlobalConnUpdateRate(time);
            }
            return false;
        }
    }
}
