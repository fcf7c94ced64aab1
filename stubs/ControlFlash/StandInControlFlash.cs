// Stand-in for the ControlFlash firmware flash tool behind its ActiveX control (AxControlFlashMT):
// it reaches devices through the RSLinx Classic stand-in (stubs/RSLinx), reads their identity,
// finds the firmware kits that fit them and flashes a kit by giving the device the kit's revision,
// reporting progress and the result through the control's events. No firmware image is moved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AxCONTROLFLASHLib;
using CONTROLFLASHLib;

namespace ControlFlashStandIn
{
    public class StandInControlFlash : AxControlFlashMT
    {
        private StandInDevice device_;

        public override bool ShowText { get; set; }

        /// <summary>
        /// The device of the driver; LoadDeviceId on it picks the device by its path.
        /// </summary>
        public override object Device
        {
            get { return device_; }
        }

        public override bool LoadDevice(string driverShortName)
        {
            device_ = new StandInDevice(driverShortName);
            return true;
        }

        public override object OpenNVSScript(string scriptFilePathName)
        {
            return new NvsScript(scriptFilePathName);
        }

        /// <summary>
        /// The kits (*.nvs) of the folder that name the device's vendor, type and code.
        /// </summary>
        public override object FindNVSFiles(string directory, short deviceVendorID, short deviceProductType, short deviceProductCode, short deviceMajorRev, short deviceMinorRev)
        {
            return Kits(directory, "*.nvs", SearchOption.TopDirectoryOnly, deviceVendorID, deviceProductType, deviceProductCode);
        }

        /// <summary>
        /// The device management kits (*.dmk) under the folder that fit the electronic key.
        /// </summary>
        public override object FindNVSFiles2(string directory, object pIElectronicKeyDisp)
        {
            var key = (IElectronicKey2)pIElectronicKeyDisp;
            return Kits(directory, "*.dmk", SearchOption.AllDirectories, key.VendorID, key.ProductType, key.ProductCode);
        }

        /// <summary>
        /// Flashes the loaded device with the kit: it takes the kit's revision. OnDone reports 0, or
        /// 1 when no device is loaded or it no longer answers.
        /// </summary>
        public override void Run(object nVSScript)
        {
            var events = new AxControlFlashEventMulticaster(this);
            var script = (NvsScript)nVSScript;
            bool flashed = device_ != null && device_.Flash(script.Major, script.Minor);
            if (flashed)
            {
                events.OnProgressChanged(100, "Flashed " + script.NewRevision);
            }
            events.OnDone(flashed ? 0 : 1);
        }

        private static List<NvsScript> Kits(string directory, string pattern, SearchOption option, short vendor, short type, short code)
        {
            if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
            {
                return new List<NvsScript>();
            }
            return Directory.GetFiles(directory, pattern, option).OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                .Select(f => new NvsScript(f)).Where(s => s.Fits(vendor, type, code)).ToList();
        }
    }
}
