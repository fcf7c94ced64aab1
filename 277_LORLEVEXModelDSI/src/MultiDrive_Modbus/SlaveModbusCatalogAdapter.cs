/*
 * Reads a drive's Modbus catalog entry from an XML node into a DriveModbusCatalogData and stores
 * or fetches that object on a DsiSlaveModbusClass. Child elements are matched by name,
 * unrecognized ones are ignored, and the result is checked and frozen before return.
 */
using System;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
	internal class SlaveModbusCatalogAdapter : ICatalogAdapter
	{
		#region ICatalogAdapter Members
		private const string s_NodeAddrTag = "NodeAddr";
		private const string s_DataRateTag = "DataRate";
		private const string s_CommFormatTag = "CommFormat";
		private const string s_Pf520Multidrive = "Pf520Multidrive";
		private const string s_ValidAttribute = "Valid";

		/// <summary>
		/// Throws InvalidCastException if target or auxData is of another type.
		/// </summary>
		public void SetCatalogData(object auxData, object target)
		{
			((DsiSlaveModbusClass)target).CatalogData = (DriveModbusCatalogData)auxData;
		}

		public object GetCatalogData(XmlNode sourceData)
		{
			DriveModbusCatalogData retVal = new DriveModbusCatalogData();

			foreach (XmlNode node in sourceData.ChildNodes)
			{
				switch (node.Name)
				{
					case s_NodeAddrTag:
						retVal.NodeAddrParam = Math2.ParseIntegerUShort(node.InnerText);
						break;
					case s_DataRateTag:
						retVal.DataRateParam = Math2.ParseIntegerUShort(node.InnerText);
						// DataRate and CommFormat require a Valid attribute; when absent,
						// Attributes returns null and reading Value throws.
						retVal.DataRateValidVal = Math2.ParseIntegerUShort(node.Attributes[s_ValidAttribute].Value);
						break;
					case s_CommFormatTag:
						retVal.CommFormatParam = Math2.ParseIntegerUShort(node.InnerText);
						retVal.CommFormatValidVal = Math2.ParseIntegerUShort(node.Attributes[s_ValidAttribute].Value);
						break;
					case s_Pf520Multidrive:
						retVal.Pf520MultiDriveParam = Math2.ParseIntegerUShort(node.InnerText);
						break;

				}
			}

			// NodeAddr, DataRate and CommFormat parameters must be nonzero, whether missing or
			// given as 0; Pf520MultiDriveParam is optional and may stay 0.
			if(retVal.DataRateParam == 0 || retVal.NodeAddrParam == 0 || retVal.CommFormatParam == 0)
			{
				throw new Exception("IUX config file is missing information for Drive Modbus");
			}

			// Freeze is called only after the checks pass, so no frozen object results from
			// incomplete input.
			retVal.Freeze();

			return retVal;
		}

		public object GetCatalogData(object target)
		{
			return ((DsiSlaveModbusClass)target).CatalogData;
		}

		#endregion
	}
}
