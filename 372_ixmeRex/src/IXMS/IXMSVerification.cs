/*
 * Checks an IXMS configuration and records what it finds in a VerificationLog. Verify resets the
 * log, then records which protocols each serial and Ethernet port carries, then checks the input
 * and output assembly maps for overlap and range. Results pass only through the log, and its
 * ErrorCount decides the return value. Overlaps are Warnings and don't fail verification, but
 * out-of-range maps are Errors and do. The config field is set by Verify and read by every private
 * check, so those checks depend on Verify having assigned it first.
 */
using System;
using ixmeRex.Common;
using ZalveLia.Acf.Control;
using ixmeRex.Utility;
using ZalveLia.Acf.Control.Iec61131;

namespace ixmeRex.IXMS
{
	//----------------------------------------------------------------------------

	internal class IXMSVerification
	{
		private IXMSConfig config;

		/// <summary>
		/// Created by Verify when none was assigned. A caller can supply its own log through the
		/// VerificationLog property and read the records from it afterwards.
		/// </summary>
		private VerificationLog log;

		public VerificationLog VerificationLog
		{
			get { return this.log; }
			set { this.log = value; }
		}

		/// <summary>
		/// Returns false when mapConfig is null, after logging one error, or when any check logged
		/// an Error. Info and Warning records never affect the result.
		/// </summary>
		public bool Verify(IXMSConfig mapConfig)
		{
			this.config = mapConfig;

			string section = "General";

			if (this.log == null)
				this.log = new VerificationLog();

			if (this.log == null)
				this.log = new VerificationLog();

			this.log.ClearLog();
			this.log.DeviceType = "IXMS";

			// With no configuration nothing else can be checked, so a single Error is logged and
			// false is returned before the port and assembly checks.
			if (this.config == null)
			{
				this.log.DeviceInstanceName = "IXMS";
				this.log.AddRecord(section, "Configuration Invalid", VerificationSeverity.Error);
				this.log.UpdateStats();

				return false;
			}

			this.log.AddRecord(section, "IXMS configuration verification at " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + ".", VerificationSeverity.Info);

			this.log.DeviceInstanceName = "IXMS";

			this.VerifySerialPort();

			this.VerifyIOAssemblies();

			// Both exit paths call UpdateStats before returning, and ErrorCount is read only after
			// it has run.
			this.log.UpdateStats();

			return this.log.ErrorCount == 0;
		}

		/// <summary>
		/// Adds only Info records, so it can never make Verify fail. Every flag is tested on its
		/// own, so one port may report several protocols.
		/// </summary>
		private void VerifySerialPort()
		{
			string section = "Serial Port";

			if(this.config.IXMSGeneralConfig.Rs232.Dnp3 == true)
				this.log.AddRecord(section, "RS232 Port is configured for DNP3.", VerificationSeverity.Info);

			if(this.config.IXMSGeneralConfig.Rs232.EnronModbus == true)
				this.log.AddRecord(section, "RS232 Port is configured for Enron Modbus.", VerificationSeverity.Info);

			if(this.config.IXMSGeneralConfig.Rs232.StandardModbus == true)
				this.log.AddRecord(section, "RS232 Port is configured for Standard Modbus.", VerificationSeverity.Info);

			if(this.config.IXMSGeneralConfig.Rs485Slave.Dnp3 == true)
				this.log.AddRecord(section, "RS485 Slave Port is configured for DNP3.", VerificationSeverity.Info);

			if(this.config.IXMSGeneralConfig.Rs485Slave.EnronModbus == true)
				this.log.AddRecord(section, "RS485 Slave Port is configured for Enron Modbus.", VerificationSeverity.Info);

			if(this.config.IXMSGeneralConfig.Rs485Slave.StandardModbus == true)
				this.log.AddRecord(section, "RS485 Slave Port is configured for Standard Modbus.", VerificationSeverity.Info);

			if(this.config.IXMSGeneralConfig.EthenetPort.Dnp3 == true)
				this.log.AddRecord(section, "Ethernet Port is configured for DNP3.", VerificationSeverity.Info);

			if(this.config.IXMSGeneralConfig.EthenetPort.EnronModbus == true)
				this.log.AddRecord(section, "Ethernet Port is configured for Enron Modbus.", VerificationSeverity.Info);

			if(this.config.IXMSGeneralConfig.EthenetPort.StandardModbus == true)
				this.log.AddRecord(section, "Ethernet Port is configured for Standard Modbus.", VerificationSeverity.Info);
		}

		private void VerifyIOAssemblies()
		{
			// Input and output maps are checked separately. A map is compared only with maps of
			// the same assembly instance and only against that assembly's configured size.
			this.VerifyIOAssembly(IXMSAssemblyInstanceType.Input100, this.config.IXMSGeneralConfig.AssemblyInput100Size, "Assembly 100-Input");
			this.VerifyIOAssembly(IXMSAssemblyInstanceType.Output101, this.config.IXMSGeneralConfig.AssemblyOutput101Size, "Assembly 101-Output");
		}

		/// <summary>
		/// Checks every non-null map belonging to assemblyType: an overlap with another map of the
		/// same assembly is a Warning, and a span going past assemblySize is an Error. A null map
		/// list skips the check entirely.
		/// </summary>
		private void VerifyIOAssembly(IXMSAssemblyInstanceType assemblyType, int assemblySize, string section)
		{
			if (this.config.IXMSGeneralConfig.AssemblyMaps == null)
				return;

			for (int index = 0; index < this.config.IXMSGeneralConfig.AssemblyMaps.Count; index++)
			{
				if (this.config.IXMSGeneralConfig.AssemblyMaps[index] == null)
					continue;

				if (this.config.IXMSGeneralConfig.AssemblyMaps[index].AssemblyInstance != assemblyType)
					continue;

				// CheckConflict stops at the first overlap, so a map overlapping several others
				// gets one warning. Each map in an overlapping pair is warned about when the loop
				// reaches it.
				if (CheckConflict(assemblyType, index))
				{
					this.log.AddRecord(section, "IO Assembly mapping conflict with tag '" + this.config.IXMSGeneralConfig.AssemblyMaps[index].Tagname + "' at offset " + this.config.IXMSGeneralConfig.AssemblyMaps[index].AssemblyOffset.ToString() + ".", VerificationSeverity.Warning);
				}

				// end is one past the last byte used. For example, offset 10 and size 4 give end
				// 14, which fits an assembly of size 14 but is out of range for size 13.
				int end = this.config.IXMSGeneralConfig.AssemblyMaps[index].AssemblyOffset + this.config.IXMSGeneralConfig.AssemblyMaps[index].Size;
				if (end > assemblySize)
				{
					this.log.AddRecord(section, "IO Assembly mapping out of range with tag '" + this.config.IXMSGeneralConfig.AssemblyMaps[index].Tagname + "' at offset " + this.config.IXMSGeneralConfig.AssemblyMaps[index].AssemblyOffset.ToString() + ".", VerificationSeverity.Error);
				}
			}

			Console.WriteLine(" Conflict Checking complete");
		}

		/// <summary>
		/// Returns true as soon as any other non-null map of the same assembly instance overlaps
		/// the map at testIndex, and the map is never compared with itself. Called once per map,
		/// the total work grows with the square of the map count.
		/// </summary>
		private bool CheckConflict(IXMSAssemblyInstanceType assemblyType, int testIndex)
		{
			for(int index = 0; index < this.config.IXMSGeneralConfig.AssemblyMaps.Count; index++)
			{
				if(index == testIndex)
					continue;

				if (this.config.IXMSGeneralConfig.AssemblyMaps[index] == null)
					continue;

				if (this.config.IXMSGeneralConfig.AssemblyMaps[index].AssemblyInstance != assemblyType)
					continue;

				if(CheckOverlap(this.config.IXMSGeneralConfig.AssemblyMaps[index].AssemblyOffset, this.config.IXMSGeneralConfig.AssemblyMaps[index].Size, this.config.IXMSGeneralConfig.AssemblyMaps[testIndex].AssemblyOffset, this.config.IXMSGeneralConfig.AssemblyMaps[testIndex].Size) == true)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Ranges are inclusive, so x covers xStart through xStart+xSize-1. Example: x at 10 with
		/// size 4 covers 10..13. A y at 13 with size 2 covers 13..14 and overlaps it, but a y
		/// starting at 14 does not.
		/// </summary>
		private bool CheckOverlap(int xStart, int xSize, int yStart, int ySize)
		{
			// test x within y

			int xEnd = xStart + xSize - 1;
			int yEnd = yStart + ySize - 1;

			// ystart between xstart and xend
			if (yStart >= xStart && yStart <= xEnd)
				return true;

			// yend between xstart and xend
			else if (yEnd >= xStart && yEnd <= xEnd)
				return true;

			// yend between xstart and xend
			else if (yEnd >= xStart && yEnd <= xEnd)
				return true;

			// y encloses x
			else if (yStart <= xStart && yEnd >= xEnd)
				return true;

			// Ranges lying wholly before or wholly after x fall through to false.
			return false;
		}
	}

	//----------------------------------------------------------------------------
}
