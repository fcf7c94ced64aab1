using System;
using System.Globalization;
using Trending.Common;
using Trending.Common.Nodes;
using Trending.Dto;
using Trending.Lanretec.Extensions;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;

namespace Trending.Lanretec
{
    /// <summary>
    /// A custom trend node which works on a Std Drive Node
    /// </summary>
    public class TrendDriveNode : ITrendDeviceNode
    {
        /// <summary>
        /// Axis range used when the parameter has no parsable scaled maximum or minimum.
        /// </summary>
        private static double defaultMaxValue = 100;
        private static double defaultMinValue = 0;

        /// <summary>
        /// Instantiate the object
        /// </summary>
        /// <param name="node">Node to use for trending</param>
        /// <param name="deviceIdentifier">Unique identifier for this device/connection</param>
        public TrendDriveNode(IStdDriveNode node, Guid deviceIdentifier)
        {
            this.node = node;
            DeviceIdentifier = deviceIdentifier;
        }

        #region ITrendDeviceNode Members
        /// <summary>
        /// Name of the device
        /// </summary>
        public string DeviceName
        {
            get 
            {
                return node.ApplicationName;
            }
        }

        /// <summary>
        /// An unique ID for the device/connection we did not have one to use
        /// </summary>
        public Guid DeviceIdentifier { get; private set; }

        /// <summary>
        /// Node type (TrendDriveNode)
        /// </summary>
        public Type NodeType
        {
            get 
            {
                return typeof(TrendDriveNode);
            }
        }

        /// <summary>
        /// Internal node object
        /// </summary>
        public object Node
        {
            get 
            {
                return node;
            }
        }

        /// <summary>
        /// Returns the node hierarchy items required by the trending component hierarchy window
        /// </summary>
        /// <returns>Hierarchy object</returns>
        public DeviceSelectionItem GetHierarchyElements()
        {
            DeviceSelectionItem hierarchyElement = null;

            // A node that is neither DPI nor DSI yields null. If a node matched both checks, the
            // DSI result would win because it is assigned last.
            if (IsDpiNode)
            {
                hierarchyElement = this.GetDpiNodeHierarchyElements();
            }
            if (IsDsiNode)
            {
                hierarchyElement = this.GetDsiNodeHierarchyElements();
            }

            return hierarchyElement;
        }

        /// <summary>
        /// Gets the connection status of the node
        /// </summary>
        /// <returns>Node connection status</returns>
        public string GetNodeConnectionStatus()
        {
            // A null connection makes the comparison null != Guid.Empty, which is true, so such a
            // node reports "Connected".
            return node.Connection?.PrimaryConnectionType != Guid.Empty ? "Connected" : "Offline";
        }

        /// <summary>
        /// Gets a parameters scaled value from the node cache
        /// </summary>
        /// <param name="parameterId">Paramater ID</param>
        /// <param name="isVirtual">Is the parameter virtual?</param>
        /// <param name="portId">Port number to use</param>
        public IChangingData GetParameterValueById(ushort parameterId, bool isVirtual, byte? portId = null)
        {
            // With no port given, the primary module's port is used.
            var port = GetPortNumberOrDefault(node, portId);

            var y = ParameterValueFactory.Create(node, parameterId, port, isVirtual);
            return y.ScaledValue;
        }

        /// <summary>
        /// Gets information about the trace definition
        /// </summary>
        /// <param name="parameter">Parameter to get info for</param>
        /// <returns>Trace Definition object</returns>
        public TraceDefinition GetTraceDefinition(SelectedParameter parameter)
        {
            GuardHelper.ThrowIfNull(parameter, "parameter");

            IStdDriveParameterItem parameterItem = this.GetParameterItem(parameter.Port, parameter.Id, parameter.IsVirtual);
            // The null-conditional only covers the scaled data; the next line still dereferences
            // parameterItem, so a null item throws there.
            ParameterScaledData scaledData = parameterItem?.GetScaledData();

            var paramUnit = parameterItem.Units.Data.String;

            // The live value is read so its formatted text can set the display precision.
            IChangingData chData = GetParameterValueById(parameter.Id, parameter.IsVirtual, parameter.Port);
            short precision = 0;

            // Precision is the number of characters after the current culture's decimal separator
            // in the formatted value. For example, "12.345" gives 3, and "12" gives 0. Any
            // separator in a unit suffix would be counted too.
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (chData.Data.String.IndexOf(separator) != -1)
            {
                precision = (short)(chData.Data.String.Length - chData.Data.String.IndexOf(separator) - 1);
            }

            // Path prefers the saved connection path. If there is none, it uses the live
            // connection path, or "Undefined" when that is blank.
            var traceDef = new TraceDefinition
            {
                DeviceName = node.ApplicationName,
                NodeId = node.ModuleId.ToString(),
                Guid = parameter.Guid,
                ParameterName = parameter.Name,
                ParameterId = parameter.Id,
                ConnectionStatus = GetNodeConnectionStatus(),
                Unit = string.IsNullOrWhiteSpace(paramUnit) ? "N/A" : paramUnit,
                Path = node.Node.SavedConnection.Data.Value?.ConnectionPath ?? (string.IsNullOrWhiteSpace(node.Node.Connection.ConnectionPath) ? "Undefined" : node.Node.Connection.ConnectionPath),
                Max = GetMaxValue(parameter, scaledData),
                Min = GetMinValue(parameter, scaledData),
                File = parameter.File,
                Group = parameter.Group,
                Port = parameter.Port,
                DeviceIdentifier = this.DeviceIdentifier,
                Bit = parameter.Bit,
                ValuePrecision = precision,
                IsVirtual = parameter.IsVirtual,
            };

            return traceDef;
        }
        #endregion

        private byte GetPortNumberOrDefault(IStdDriveNode node, byte? portNumber)
        {
            if (portNumber == null)
            {
                return node.PrimaryModule.PortNumber;
            }
            else
            {
                return (byte)portNumber;
            }
        }

        /// <summary>
        /// Gets the maximum value for the trend y axis
        /// </summary>
        /// <param name="parameter">Selected parameter</param>
        /// <param name="scaledData">Parameters scaled data</param>
        /// <returns>Parameters maximum or default maximum</returns>
        private double GetMaxValue(SelectedParameter parameter, ParameterScaledData scaledData)
        {
            // A parameter with a bit selected is plotted as 0..1. Otherwise the scaled maximum is
            // parsed in the current culture, falling back to 100.
            if (!parameter.Bit.HasValue)
            {
                // get the value from the parameters scaled data
                double isDateValid;

                if (double.TryParse(scaledData?.Maximum, out isDateValid))
                {
                    return isDateValid;
                }

                return defaultMaxValue;
            }
            else
            {
                // bits have a max of 1
                return 1;
            }
        }

        /// <summary>
        /// Gets the minimum value for the trend y axis
        /// </summary>
        /// <param name="parameter">Selected parameter</param>
        /// <param name="scaledData">Parameters scaled data</param>
        /// <returns>Parameters minimum or default minimum</returns>
        private double GetMinValue(SelectedParameter parameter, ParameterScaledData scaledData)
        {
            // Mirrors GetMaxValue: bits plot from 0, and other parameters use the parsed scaled
            // minimum or fall back to 0.
            if (!parameter.Bit.HasValue)
            {
                // get the value from the parameters scaled data
                double isDateValid;

                if (double.TryParse(scaledData?.Minimum, out isDateValid))
                {
                    return isDateValid;
                }

                return defaultMinValue;
            }
            else
            {
                // bits have a min of zero
                return 0;
            }
        }

        /// <summary>
        /// Gets the parameter item from the DPI SC or DSI node
        /// </summary>
        /// <param name="portNumber">Port number that contains the parameter</param>
        /// <param name="parameterId">Parameter ID</param>
        /// <param name="isVirtual">Is the parameter virtual?</param>
        /// <returns>Parameter item if found otherwise it returns null</returns>
        private IStdDriveParameterItem GetParameterItem(byte portNumber, ushort parameterId, bool isVirtual)
        {
            // DPI parameters are split into virtual and real sets. DSI has a single set, so
            // isVirtual is ignored for DSI nodes.
            if (IsDpiNode)
            {
                var dpiNode = DpiNode;

                if (isVirtual)
                {
                    // Port and parameter lookups are indexer calls. What they do with an unknown
                    // id is up to the collection types.
                    return dpiNode.Ports[portNumber].Virtual.Parameters.Items[parameterId];
                }
                else
                {
                    return dpiNode.Ports[portNumber].Real.Parameters.Items[parameterId];
                }
            }

            if (IsDsiNode)
            {
                return DsiNode.Ports[portNumber].Parameters.Items[parameterId];
            }

            // Reached for any node that is neither DPI nor DSI, so GetTraceDefinition throws for
            // such nodes.
            throw new ArgumentException("Cannot get a parameter from this type of node");
        }

        private bool IsDsiNode { get { return node is IDsiNode; } }

        private bool IsDpiNode { get { return node is IDpiNode; } }

        /// <summary>
        /// Gets a DPI node
        /// </summary>
        private IDpiNode DpiNode
        {
            get
            {
                return (IDpiNode)node;
            }
        }

        /// <summary>
        /// Gets a DSI node
        /// </summary>
        private IDsiNode DsiNode
        {
            get
            {
                return (IDsiNode)node;
            }
        }

        /// <summary>
        /// Node object
        /// </summary>
        private IStdDriveNode node;
    }
}
