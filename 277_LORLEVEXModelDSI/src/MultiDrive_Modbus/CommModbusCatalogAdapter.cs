/*
 * Reads the Comm Modbus catalog settings, the master port and the multi-drive master type, from a
 * catalog XML node and stores or returns them on a DsiCommModbusClass.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Utilities;
using System.Xml;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
    class CommModbusCatalogAdapter : ICatalogAdapter
    {
        public void SetCatalogData(object auxData, object target)
        {
            ((DsiCommModbusClass)target).CatalogData = (CommModbusCatalogData)auxData;
        }

        /// <summary>
        /// Both child elements must appear, or an exception is thrown. Other elements are ignored,
        /// and a repeated element overwrites the earlier value. Port text of "3" gives 3, while
        /// text that is not a byte, such as "300", gives a null port but still counts as present.
        /// </summary>
        public object GetCatalogData(XmlNode sourceData)
        {
            var aux = new CommModbusCatalogData();
            //From minimal.xml:
            //<Modbus>
            //  <ModbusMaster>3</ModbusMaster>
            //  <MultiDriveMaster>AddressMapping</MultiDriveMaster>
            //</Modbus>
            bool hasMasterType = false;
            bool hasMasterPort = false;
            foreach (XmlNode node in sourceData.ChildNodes)
            {
                switch (node.Name)
                {
                    case "ModbusMaster":
                        byte masterPort;
                        if (byte.TryParse(node.InnerText, out masterPort))
                        {
                            aux.ModbusMasterPort = masterPort;
                        }
                        else
                        {
                            aux.ModbusMasterPort = null;
                        }
                        hasMasterPort = true;
                        break;
                    case "MultiDriveMaster":
                        aux.MasterType = Math2.ParseEnum<MultiDriveMaster>(node.InnerText);
                        hasMasterType = true;
                        break;
                }
            }

            if (!hasMasterPort || !hasMasterType)
            {
                throw new Exception("IUX config file is missing information for Comm Modbus");
            }

            return aux;
        }

        public object GetCatalogData(object target)
        {
            return ((DsiCommModbusClass) target).CatalogData;
        }
    }
}
