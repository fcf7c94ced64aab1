using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The screen designer's controls (240): a control's property, edited in the property grid,
    /// passes the control's own range check and goes to the runtime through the screen that holds
    /// the control (its device data service).
    /// </summary>
    public class PanelDeviceTests
    {
        private readonly Screen screen = new Screen();

        [Fact]
        public void AGridEditReachesTheRuntimeUnderTheControlsLocalizedNames()
        {
            MOMomentaryPushButton button = NewButton();
            PropertyDescriptor holdTime = TypeDescriptor.GetProperties(button)["HoldTime"];
            Assert.Equal("Navigation", holdTime.Category);
            Assert.Equal("Hold time millisecond", holdTime.DisplayName);

            holdTime.SetValue(button, 500u);
            Assert.Equal(500u, button.HoldTime);
            Assert.Equal(new[] { "HoldTime=500" }, screen.Sent);
        }

        [Fact]
        public void AValueOutOfRangeNeverReachesTheRuntime()
        {
            MOMomentaryPushButton button = NewButton();
            var e = Assert.Throws<Exception>(() => button.HoldTime = 1500);
            Assert.Equal("Invalid value 1500: enter a whole number from 0 to 1000.", e.Message);
            Assert.Empty(screen.Sent);

            // Without the runtime the designer keeps any value.
            button.UpdateRuntime = false;
            button.HoldTime = 1500;
            Assert.Equal(1500u, button.HoldTime);
        }

        [Fact]
        public void AValueTheRuntimeRefusesIsNotKept()
        {
            MOMomentaryPushButton button = NewButton();
            screen.Refuse = true;
            var e = Assert.Throws<Exception>(() => button.HoldTime = 300);
            Assert.Equal(PVcPanelDeviceLibStrRes.SetValueError, e.Message);
            Assert.Equal(0u, button.HoldTime);
        }

        [Fact]
        public void TheCatalogFindsAControlByItsRuntimeInterface()
        {
            PanelDeviceInfo info = DeviceManager.FindPanelDeviceInfoByDeviceType("IMvPushButtonMomentary");
            Assert.Equal(typeof(MOMomentaryPushButton), info.DesignTimeType);
            Assert.Equal("Momentary push button", info.DisplayName);
            Assert.Null(DeviceManager.FindPanelDeviceInfoByDeviceType("IMvUnknown"));
        }

        private MOMomentaryPushButton NewButton()
        {
            var button = new MOMomentaryPushButton(new UserControl());
            button.SetDeviceDataService(screen);
            button.UpdateRuntime = true;
            return button;
        }

        /// <summary>
        /// The part of the screen editor's screen that a control talks to: it records what it was
        /// sent, or refuses it.
        /// </summary>
        private class Screen : IDeviceDataService
        {
            public readonly List<string> Sent = new List<string>();
            public bool Refuse;

            public bool SetRuntimePropertyValue<T>(int deviceId, Type metaObjectType, string propName, ref T propValue)
            {
                if (Refuse)
                {
                    return false;
                }
                Sent.Add(propName + "=" + propValue);
                return true;
            }

            public bool DeleteRuntimePanelDeviceT(int deviceId, List<int> listIds, string T) { return true; }
            public bool SetRuntimeModifies<T>(int deviceId, List<T> modifiedStates, string typeName, List<string> propNameIgnoredList = null) { return true; }
            public bool SetRuntimeModifiedRow<T>(int deviceId, T modifiedStates, string typeName) { return true; }
            public bool SetRuntimeCurrentStateIndex(int deviceId, uint curStateIndex) { return true; }
            public bool NewRuntimeRecord<T>(int deviceId, T dataInfo, ref int newId, int? curId, string typeName) { return true; }
            public Size GetScreenSize() { return new Size(800, 480); }
            public void RefreshFunctionKeyList() { }
            public void GetFunctionKeyList(out bool[] funcKeyList) { funcKeyList = new bool[0]; }
            public void RefreshPropertyBrowser() { }
            public void RefreshSelectedPanelDevicesProperties() { }
            public DataTable GetScreenList(int deviceId) { return new DataTable(); }
            public List<string> GetTagList() { return new List<string>(); }
        }
    }
}
