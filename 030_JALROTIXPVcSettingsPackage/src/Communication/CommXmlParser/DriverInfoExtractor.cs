/*
 * Builds lists of communication drivers from a drivers.xml file embedded in the assembly, keeping
 * only a fixed set of serial and Ethernet driver keys. Process loads the resource and turns each
 * child of the root into a DriverPropDesc, filed by connection type. It then copies the serial
 * list and then the Ethernet list into AllDrivers. Last, it asks the project organization service
 * for the current application and, when its platform series is above zero, adds a CompactLogix
 * Ethernet entry and sorts AllDrivers by text. The lists are only ever appended to, so each call
 * of Process adds its entries again.
 */
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace JALROTIX.PVcSettingsPackage.Communication.CommXmlParser
{
    /// <summary>
    /// driver desc extractor。
    /// </summary>
    public class DriverInfoExtractor
    {
        private readonly List<DriverPropDesc> _driversSerial = new List<DriverPropDesc>();
        private readonly List<DriverPropDesc> _driversEthernet = new List<DriverPropDesc>();
        private readonly List<DriverPropDesc> _allDrivers = new List<DriverPropDesc>();

        public List<DriverPropDesc> DriversSerial
        {
            get { return _driversSerial; }
        }

        public List<DriverPropDesc> DriversEthernet
        {
            get { return _driversEthernet; }
        }

        public List<DriverPropDesc> AllDrivers
        {
            get { return _allDrivers; }
        }

        /// <summary>
        /// 解析驱动描述文件。
        /// </summary>
        public void Process()
        {
            var xmlDocument = new XmlDocument();
            // If the resource is not found the stream is null and the document stays empty, so
            // DocumentElement is null and Process returns with all lists empty.
            using (Stream xmlStream =
                       Assembly.GetExecutingAssembly().GetManifestResourceStream("JALROTIX.PVcSettingsPackage.Communication.MetaData.drivers.xml"))
            {
                if (xmlStream != null)
                {
                    xmlDocument.Load(xmlStream);
                    xmlStream.Close();
                }
            }

            var rootNode = xmlDocument.DocumentElement;
            if (rootNode == null)
            {
                return;
            }

            var propertyNodes = rootNode.ChildNodes;
            // Each child is cast to XmlElement, so the root may hold only element children.
            foreach (XmlNode node in propertyNodes)
            {
                CreateDriverPropertiesDesc(node);
            }

            // AllDrivers keeps serial drivers before Ethernet ones. It is sorted only when the
            // CompactLogix entry is added.
            foreach (var driver in _driversSerial)
            {
                _allDrivers.Add(driver);
            }

            foreach (var driver in _driversEthernet)
            {
                _allDrivers.Add(driver);
            }

            AddCompactEntryNewCatalog();
        }

        private void CreateDriverPropertiesDesc(XmlNode node)
        {
            var element = (XmlElement)node;
            var driver = new DriverPropDesc();
            if (element.HasAttribute("connection"))
            {
                driver.Connection = element.GetAttribute("connection");
            }

            if (element.HasAttribute("dll"))
            {
                driver.Dll = element.GetAttribute("dll");
            }

            if (element.HasAttribute("key"))
            {
                driver.Key = element.GetAttribute("key");
            }

            if (element.HasAttribute("text"))
            {
                driver.Text = element.GetAttribute("text");
            }

            if (element.HasAttribute("value"))
            {
                driver.Value = element.GetAttribute("value");
            }

            // Attributes that are missing stay null, and concatenation treats null as empty:
            // connection "Serial" with no text gives "Serial | ".
            driver.Description = driver.Connection + " | " + driver.Text;

            var driverValue = driver.Key;
            // Every element needs connection and key attributes, because both are dereferenced
            // here. An empty connection is handled like Serial.
            if (driver.Connection.Equals("Serial") || driver.Connection.Equals(""))
            {
                // Most keys match by substring, so any key containing "df1" passes. Plain "modbus"
                // must match exactly, while its ascii and unsolicited variants are matched
                // separately. Elements matching no rule are dropped.
                if (driverValue.Contains("df1") ||
                           driverValue.Contains("allenbradley_dh485") ||
                           driverValue.Equals("modbus") ||
                           driverValue.Contains("modbus_ascii") ||
                           driverValue.Contains("modbus_unsolicited") || 
                           driverValue.Contains("allenbradley_micro800_serial"))
                {
                    _driversSerial.Add(driver);
                }
            }
            else if (driver.Connection.Equals("Ethernet"))
            {
                // Ethernet keys also match by substring. Connections other than Serial, empty or
                // Ethernet add nothing.
                if (driverValue.Contains(@"allenbradley_ethernet") ||
                           driverValue.Contains(@"controllogix_ethernet") ||
                           driverValue.Contains(@"modbus_ethernet") ||
                           driverValue.Contains(@"allenbradley_micro800_ethernet"))
                {
                    _driversEthernet.Add(driver);
                }
            }
        }

        /// <summary>
        /// 对于平台系列大于0的工程，添加CompactLogix到Driver目录。
        /// </summary>
        private void AddCompactEntryNewCatalog()
        {
            // Without this service, or without a current application, the lists stay as loaded
            // from the XML.
            var projectOrganizationPackageService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            if (projectOrganizationPackageService == null)
            {
                return;
            }

            ApplicationInfo appInfo;
            projectOrganizationPackageService.GetCurrentApplicationInfo(out appInfo);
            // A series of zero or below leaves CompactLogix out. When appInfo is set, its
            // PlatformInfo must not be null.
            if (appInfo == null || appInfo.PlatformInfo.Series <= 0)
            {
                return;
            }

            // Description follows the same "Connection | Text" form that parsed drivers get.
            var driver = new DriverPropDesc
            {
                Connection = "Ethernet",
                Dll = "controllogix_ethernet_ce.dll",
                Key = "compactlogix_ethernet",
                Text = "Allen-Bradley CompactLogix",
                Value = "compactlogix_ethernet",
                Description = "Ethernet" + " | " + "Allen-Bradley CompactLogix"
            };

            _driversEthernet.Add(driver);
            _allDrivers.Add(driver);
            // An ordinal compare orders by character code, so uppercase text sorts before
            // lowercase. Only AllDrivers is sorted, and _driversEthernet keeps the new entry last.
            _allDrivers.Sort(delegate(DriverPropDesc x, DriverPropDesc y)
            {
                return string.Compare(x.Text, y.Text, StringComparison.Ordinal);
            });
        }
    }
}
