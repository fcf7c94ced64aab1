/*
 * Saves the alarms definition to XML and loads it back. SaveData writes NumberOfAlarms as a hex
 * element. Only when entries exist, it also writes an AlarmDataList element with one AlarmItem per
 * entry, carrying the parameter number and parameter type as hex attributes. LoadData walks the
 * child elements by name and rebuilds the same record, so the hex formatting on both sides has to
 * stay in step.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;
using System.Xml;

namespace LORLEVEX.Model.DPI.StatusEvent
{
	internal class AlarmsDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
	{
		private const string s_XmlNumberOfAlarms = "NumberOfAlarms";
		private const string s_XmlAlarmDataList = "AlarmDataList";
			private const string s_XmlAlarmItem = "AlarmItem";
				private const string s_XmlAlarmPar = "AlarmPar";
				private const string s_XmlParType = "ParType";

		#region IDefinitionIuxmlAdapter Members

		public RecordInfo CreateEmptyData()
		{
			return new AlarmsDefinitionData();
		}

		public void SetData(RecordInfo databaseData, IDataManager target)
		{
			((IDpiAlarmsClass)target).DefinitionData = (AlarmsDefinitionData)databaseData;
		}

		/// <summary>
		/// Matches the Version1 that the DPI adapter stamps on upgraded definitions.
		/// </summary>
		public Version MaxSupportedVersion
		{
			get { return DpiModuleData.Version1; }
		}

		public void SaveData(RecordInfo databaseData, XmlWriter writer)
		{
			AlarmsDefinitionData data = (AlarmsDefinitionData) databaseData;

			writer.WriteElementString(s_XmlNumberOfAlarms, LORLEVEX.Utilities.Math2.ToHexString(data.NumberOfAlarms));

			if (data.AlarmDataList.Count > 0)
			{
				writer.WriteStartElement(s_XmlAlarmDataList);

				foreach(var alarmData in data.AlarmDataList)
				{
					writer.WriteStartElement(s_XmlAlarmItem);
					writer.WriteAttributeString(s_XmlAlarmPar, LORLEVEX.Utilities.Math2.ToHexString(alarmData.Item1));
					// The parameter type enum is stored as its numeric value and cast back from
					// uint on load.
					writer.WriteAttributeString(s_XmlParType, LORLEVEX.Utilities.Math2.ToHexString((uint)alarmData.Item2));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		public RecordInfo LoadData(XmlReaderEx reader)
		{
			AlarmsDefinitionData data = new AlarmsDefinitionData();

			// Unknown element names are ignored. A missing NumberOfAlarms leaves the value that a
			// new AlarmsDefinitionData starts with.
			foreach(String node in reader.ChildNodes){
				switch (reader.Name)
				{
					case s_XmlNumberOfAlarms:
						data.NumberOfAlarms = Math2.ParseHexUShort(reader.ReadElementContentAsString());
						break;
					case s_XmlAlarmDataList:
						ReadAlarmDataList(reader, data);
						break;
				}
			}

			return data;
		}

		private void ReadAlarmDataList(XmlReaderEx reader, AlarmsDefinitionData definitionData)
		{
			foreach(String node in reader.ChildNodes)
			{
				if (reader.Name == s_XmlAlarmItem)
				{
					ReadAlarmData(reader, definitionData);
				}
			}
		}

		private void ReadAlarmData(XmlReaderEx reader, AlarmsDefinitionData definitionData)
		{
			// Either missing attribute stops the whole load with an exception rather than skipping
			// the item.
			if(!reader.MoveToAttribute(s_XmlAlarmPar))
			{
				throw new Exception("Alarm Parameter is not present in DB");
			}
			ushort parameter = Math2.ParseHexUShort(reader.Value);

			if (!reader.MoveToAttribute(s_XmlParType))
			{
				throw new Exception("Alarm Parameter type is not present in DB");
			}
			uint parType = Math2.ParseHexUInt(reader.Value);

			definitionData.AlarmDataList.Add( new Tuple<ushort, DpiParameterType>(parameter, (DpiParameterType) parType));
		}


		#endregion
	}
}
