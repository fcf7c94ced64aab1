/*
 * Presents one device placed on a screen, addressed by ScreenID and ID, whose kind is given by
 * DesignTimeType. Setting the kind loads its property list and its default child count. The kind
 * also picks which collection its children live in: needles for an analog gauge, pens for a trend,
 * and states for the button, selector and indicator kinds. Every property read and write first
 * makes the device's screen the current screen, then goes through the bridge's panel device
 * service. Creating and deleting children asks the service first and changes Children only when
 * the service succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;
using JALROTIX.PVcBridgePackage.Interfaces.PVcScreenManager;
using JALROTIX.PanelDeviceLibrary.MetaObjects;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalPanelDevice : GraphicTerminalTypeBase, IGraphicTerminalPanelDevice
    {
        /// <summary>
        /// Backing field for DesignTimeType; while it is null, the kind-based branches below match
        /// nothing.
        /// </summary>
        private Type m_designTimeType;
        public int ScreenID { get; set; }

        public Type DesignTimeType
        {
            get { return m_designTimeType; }
            set
            {
                m_designTimeType = value;
                // Assigning null stores null but leaves the earlier property list and default
                // child count unchanged.
                if (m_designTimeType != null)
                {
                    LoadInternalPropertyList(value);
                    UpdateDefaultChildrenCount();
                }
            }
        }

        /// <summary>
        /// Types outside these groups leave InternalDefaultChildrenCount unchanged, and CreateState
        /// refuses to add children while that count is zero. For example, MOTrend gets 1 and
        /// MOMultistatePushButton gets 5, so both can create children.
        /// </summary>
        private void UpdateDefaultChildrenCount()
        {
            if (DesignTimeType == typeof (MOMultistateIndicator) ||
                DesignTimeType == typeof (MOMultistatePushButton))
                InternalDefaultChildrenCount = 5;

            else if (DesignTimeType == typeof (MOMaintainedPushButton) ||
                     DesignTimeType == typeof (MOLatchedPushButton) ||
                     DesignTimeType == typeof (MOMomentaryPushButton))
                InternalDefaultChildrenCount = 3;

            else if (DesignTimeType == typeof (MOEnableSecurity))
                InternalDefaultChildrenCount = 2;

            else if (DesignTimeType == typeof (MOListSelector))
                InternalDefaultChildrenCount = 4;

            else if (DesignTimeType == typeof (MOListIndicator) ||
                     DesignTimeType == typeof(MOScreenSelector) ||
                     DesignTimeType == typeof (MOTrend) ||
                     DesignTimeType == typeof (MOAnalogGauge))
                InternalDefaultChildrenCount = 1;
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null) return false;

            IPVcPanelDevices panelDevices = BridgeServicesProvider.GetBridgeService<IPVcPanelDevices>();
            if (panelDevices == null) return false;

            // The write is refused when the device's screen cannot be made the current screen.
            if (!SetCurrentScreenNumber()) return false;

            return panelDevices.SetPanelDeviceProperty(ScreenID, ID, DesignTimeType, propertyName, value);
        }

        /// <summary>
        /// Finds the number of screen ScreenID by reading ScreenNum as a ScreenMetaObject, then as
        /// an AlarmBannerMetaObject, then as a DiagnosticsMetaObject. The &amp;&amp; chain stops at
        /// the first lookup that succeeds and fails only if all three fail. It then switches the
        /// current screen only when the number differs, so a device on the screen already shown
        /// causes no switch.
        /// </summary>
        private bool SetCurrentScreenNumber()
        {
            IPVcScreenManager screenManager = BridgeServicesProvider.GetBridgeService<IPVcScreenManager>();
            if (screenManager == null) return false;

            object screenNumber;
            if (!screenManager.GetSpecialScreenProperty(ScreenID, "ScreenNum", typeof(ScreenMetaObject), out screenNumber) &&
                !screenManager.GetSpecialScreenProperty(ScreenID, "ScreenNum", typeof(AlarmBannerMetaObject), out screenNumber) &&
                !screenManager.GetSpecialScreenProperty(ScreenID, "ScreenNum", typeof(DiagnosticsMetaObject), out screenNumber))
                return false;

            int currentScreenNumber;
            screenManager.GetCurrentScreenNumber(out currentScreenNumber);
            // Converts the boxed property value to the number to compare; for example, a ScreenNum
            // of 3 while screen 1 is current leads to SetCurrentScreenNumber(3).
            int screenNum = Convert.ToInt32(screenNumber);
            if (screenNum != currentScreenNumber)
            {
                if (!screenManager.SetCurrentScreenNumber(screenNum))
                    return false;
            }
            return true;
        }

        public override object GetProperty(string propertyName)
        {
            // The display name is matched here but replaced by its design-time name only after the
            // screen is current, because the service reads by design-time name.
            IGraphicTerminalPropertyInfo propertyInfo = PropertyList.Find(x => x.Name == propertyName);
            if (propertyInfo == null)
                return null;

            IPVcPanelDevices panelDevices = BridgeServicesProvider.GetBridgeService<IPVcPanelDevices>();
            if (panelDevices == null) return null;

            if (!SetCurrentScreenNumber()) return null;

            propertyName = propertyInfo.DesigntimeName;
            object value;
            if (!panelDevices.GetPanelDevicePropertyByDesignTimePropertyName(ScreenID, ID, DesignTimeType, propertyName, out value))
                return null;

            return value;
        }

        /// <summary>
        /// Children are rebuilt without calling LoadChildren on them. A kind outside the three
        /// groups, or a null DesignTimeType, ends with no children and still returns true.
        /// </summary>
        public override bool LoadChildren()
        {
            Children.Clear();
            IPVcPanelDevices panelDevices = BridgeServicesProvider.GetBridgeService<IPVcPanelDevices>();
            if (panelDevices == null) return false;

            List<int> idList;
            // Analog gauges hold needles and trends hold pens; the type string passed to the
            // service names which collection to list.
            if (DesignTimeType == typeof(MOAnalogGauge))
            {
                if (!panelDevices.GetPanelDeviceStatesList(ScreenID, ID, out idList, strType: "Needles"))
                    return false;

                foreach (int id in idList)
                    Children.Add(new GraphicTerminalNeedle { BridgeServicesProvider = this.BridgeServicesProvider, ScreenID = this.ScreenID, DeviceId = this.ID, ID = id });
            }

            else if (DesignTimeType == typeof(MOTrend))
            {
                if (!panelDevices.GetPanelDeviceStatesList(ScreenID, ID, out idList, strType: "Pens"))
                    return false;

                foreach (int id in idList)
                    Children.Add(new GraphicTerminalTrendPen { BridgeServicesProvider = this.BridgeServicesProvider, ScreenID = this.ScreenID, DeviceId = this.ID, ID = id });
            }

            else if (DesignTimeType == typeof(MOMultistateIndicator) || 
                     DesignTimeType == typeof (MOMaintainedPushButton) ||
                     DesignTimeType == typeof (MOMomentaryPushButton) ||
                     DesignTimeType == typeof (MOMultistatePushButton) || 
                     DesignTimeType == typeof (MOLatchedPushButton) ||
                     DesignTimeType == typeof (MOEnableSecurity) ||
                     DesignTimeType == typeof (MOListSelector) ||
                     DesignTimeType == typeof (MOListIndicator) ||
                     DesignTimeType == typeof (MOScreenSelector))
            {
                // This branch covers exactly the remaining kinds that UpdateDefaultChildrenCount
                // gives a non-zero count, so every kind that can create children can also reload
                // them.
                if (!panelDevices.GetPanelDeviceStatesList(ScreenID, ID, out idList, strType: "States"))
                    return false;

                foreach (int id in idList)
                    Children.Add(new GraphicTerminalState { BridgeServicesProvider = this.BridgeServicesProvider, ScreenID = this.ScreenID, DeviceId = this.ID, ID = id });
            }
            return true;
        }

        /// <summary>
        /// AddNeedle, AddTrendPen and AddState differ only in the collection name sent to AddState
        /// and in the wrapper type. Each builds the child from the ID the service assigns and adds
        /// it to Children without loading the child's own children.
        /// </summary>
        private IGraphicTerminalNeedle AddNeedle()
        {
            int stateId;
            IPVcPanelDevices panelDevices = BridgeServicesProvider.GetBridgeService<IPVcPanelDevices>();
            if (panelDevices == null) return null;

            if (!panelDevices.AddState(ScreenID, ID, out stateId, strType: "Needles"))
                return null;

            var needle = new GraphicTerminalNeedle
            {
                BridgeServicesProvider = BridgeServicesProvider,
                DeviceId = ID,
                ID = stateId,
                ScreenID = ScreenID
            };

            Children.Add(needle);
            return needle;
        }
        
        private IGraphicTerminalTrendPen AddTrendPen()
        {
            int stateId;
            IPVcPanelDevices panelDevices = BridgeServicesProvider.GetBridgeService<IPVcPanelDevices>();
            if (panelDevices == null) return null;

            if (!panelDevices.AddState(ScreenID, ID, out stateId, strType: "Pens"))
                return null;

            var pen = new GraphicTerminalTrendPen
            {
                BridgeServicesProvider = BridgeServicesProvider,
                DeviceId = ID,
                ID = stateId,
                ScreenID = ScreenID
            };

            Children.Add(pen);
            return pen;
        }

        private IGraphicTerminalState AddState()
        {
            int stateId;
            IPVcPanelDevices panelDevices = BridgeServicesProvider.GetBridgeService<IPVcPanelDevices>();
            if (panelDevices == null) return null;

            if (!panelDevices.AddState(ScreenID, ID, out stateId, strType: "States"))
                return null;

            var state = new GraphicTerminalState
            {
                BridgeServicesProvider = BridgeServicesProvider,
                DeviceId = ID,
                ID = stateId,
                ScreenID = ScreenID
            };

            Children.Add(state);
            return state;
        }

        /// <summary>
        /// Dispatches on DesignTimeType the same way LoadChildren does: a gauge gets a needle, a
        /// trend gets a pen and any other kind gets a state. A zero InternalDefaultChildrenCount
        /// returns null before the service is asked.
        /// </summary>
        [Description("CreateChild")]
        public IGraphicTerminalTypeBase CreateState()
        {
            if (InternalDefaultChildrenCount == 0)
                return null;

            if (DesignTimeType == typeof (MOAnalogGauge))
                return AddNeedle();

            if (DesignTimeType == typeof (MOTrend))
                return AddTrendPen();

            return AddState();
        }

        /// <summary>
        /// Tries the child as a state, then as a pen, then as a needle, and deletes it from the
        /// matching collection. The child leaves Children only after the service confirms, and any
        /// other type, including null, returns false.
        /// </summary>
        public bool DeleteState(IGraphicTerminalTypeBase iState)
        {
            IPVcPanelDevices panelDevices = BridgeServicesProvider.GetBridgeService<IPVcPanelDevices>();
            if (panelDevices == null) return false;

            var graphicTerminalState = iState as GraphicTerminalState;
            if (graphicTerminalState != null)
            {
                if (!panelDevices.DeletePanelDeviceT(ScreenID, ID,
                    new List<int> { graphicTerminalState.ID },
                    "States"))
                    return false;

                Children.Remove(graphicTerminalState);
                return true;
            }

            var graphicTerminalPen = iState as GraphicTerminalTrendPen;
            if (graphicTerminalPen != null)
            {
                if (!panelDevices.DeletePanelDeviceT(ScreenID, ID,
                    new List<int> { graphicTerminalPen.ID },
                    "Pens"))
                    return false;

                Children.Remove(graphicTerminalPen);
                return true;
            }

            var graphicTerminalNeedle = iState as GraphicTerminalNeedle;
            if (graphicTerminalNeedle == null) return false;

            if (!panelDevices.DeletePanelDeviceT(ScreenID, ID,
               new List<int> { graphicTerminalNeedle.ID },
               "Needles"))
                return false;

            Children.Remove(graphicTerminalNeedle);
            return true;
        }
    }
}
