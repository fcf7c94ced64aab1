/*
 * Reads the host Modbus master's catalog entry from an XML node into a HostModbusMasterCatalogData
 * and stores or fetches that object on a DsiHostModbusClass. Child elements are matched by name
 * and unrecognized ones are ignored.
 */
using System;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
	internal class HostModbusMasterCatalogAdapter : ICatalogAdapter
	{
		/// <summary>
		/// Throws InvalidCastException if target or auxData is of another type.
		/// </summary>
		public void SetCatalogData(object auxData, object target)
		{
			((DsiHostModbusClass)target).CatalogData = (HostModbusMasterCatalogData)auxData;
		}

		private const string s_DrivesCountTag = "DriveCount";
		private const string s_SlavesTag = "Slaves";
        private const string s_Powerflex520MultiDriveTag = "Pf520Multidrive";
		private const string s_OneDriveAttribute = "OneDrive";
        private const string s_FirstSlaveAttribute = "FirstSlave";

		public object GetCatalogData(XmlNode sourceData)
		{
			HostModbusMasterCatalogData retVal = new HostModbusMasterCatalogData();

			foreach (XmlNode node in sourceData.ChildNodes)
			{
				switch (node.Name)
				{
					case s_DrivesCountTag:
						retVal.DriveCountParam = Math2.ParseIntegerUShort(node.InnerText);
						// OneDrive is required on DriveCount: when absent, Attributes returns null
						// and reading Value throws.
						retVal.DriveCountOneDrive = Math2.ParseIntegerUShort(node.Attributes[s_OneDriveAttribute].Value);
						break;
					case s_SlavesTag:
						retVal.SlavesParam = Math2.ParseIntegerUShort(node.InnerText);
				        // FirstSlave is optional; without it SlavesStart keeps its default.
				        var obj = node.Attributes[s_FirstSlaveAttribute];
				        if (obj.IsNotNull())
				        {
				            retVal.SlavesStart = Math2.ParseIntegerUShort(obj.Value);
				        }
						break;
                    case s_Powerflex520MultiDriveTag:
                        retVal.Pf520MultiDriveParam = Math2.ParseIntegerUShort(node.InnerText);
                        break;
				}
			}

			// A zero drive-count or slaves parameter, from a missing element or a literal 0,
			// counts as incomplete config; Pf520MultiDriveParam may stay 0.
			if (retVal.DriveCountParam == 0 || retVal.SlavesParam == 0)
			{
				throw new Exception("IUX config file is missing information for Modbus Master");
			}

			return retVal;
		}

		public object GetCatalogData(object target)
		{
			return ((DsiHostModbusClass)target).CatalogData;
		}
	}
}
