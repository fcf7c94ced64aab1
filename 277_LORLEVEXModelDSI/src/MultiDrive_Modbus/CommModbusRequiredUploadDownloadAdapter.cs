/*
 * Collects the Modbus comm settings of the host module and of the drive ports on the node, both to
 * read them back from the device and to build per-port download lists. UploadPiecemeal puts the
 * host's DriveCount and optional Pf520Multidrive, plus CommDataRate, CommFormat and optional
 * Pf520Multidrive of the other drives, into one list and reads it with retry under the task token.
 * GetDownloadData builds a dictionary keyed by port number. Its lists hold pieces that
 * CommModbusAddressUploadDownloadAdapter.CreateConfigDataPieceDownload makes from each item's
 * parameter internal value. Both methods find drive modules the same way, by asking each port's
 * data for an IDsiSlaveModbusClass.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using System.Collections;
using LORLEVEX.Utilities;
using System.Xml.XPath;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.DPI;
using LORLEVEX.Utilities.Message;
using System.Xml.Schema;
using LORLEVEX.Model.DSI;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
	/// <summary>
	/// Adds upload to the inherited download adapter; Manager comes from the base class and
	/// supplies the node, the Modbus master and the port numbers compared below.
	/// </summary>
	public class CommModbusRequiredUploadDownloadAdapter : CommModbusDownloadAdapter, ICommModbusUploadAdapter
	{
		public CommModbusRequiredUploadDownloadAdapter(IDsiCommModbusClass owner)
			: base(owner)
		{
		}


		#region ICommModbusUploadAdapter Members

		/// <summary>
		/// Nothing is read until the whole list is built; ReadAllRetry then handles the list as one
		/// batch under token.
		/// </summary>
		public void UploadPiecemeal(TaskToken token, RecordTypes recordType)
		{

			List<IChangingData> all = new List<IChangingData>();
			IDsiSlaveModbusClass drvModbus = null;

			// TryGetValue writes into the shared drvModbus variable, and select reads it in the
			// same iteration, so each port whose data holds an IDsiSlaveModbusClass yields that
			// object and other ports are dropped; ToList runs the query at once.
			var all_drive_based_modules = (from m in Manager.Node.Ports.Values
										  where m.Data.TryGetValue<IDsiSlaveModbusClass>(out drvModbus)
										  select drvModbus).ToList();

            // Host items go first; Pf520Multidrive is optional on the host and on drives, so it is
            // added only when present.
            if (Manager.ModbusMaster.IsNotNull())
            {
                all.Add(Manager.ModbusMaster.DriveCount);
                if (Manager.ModbusMaster.Pf520Multidrive.IsNotNull())
                {
                    all.Add(Manager.ModbusMaster.Pf520Multidrive);
                }
            }

	  

			foreach (IDsiSlaveModbusClass drv in all_drive_based_modules)
			{
			     // Drives on the master port or on this module's own port are skipped, so their
			     // settings are not read here.
			     if (drv.PortNumber == Manager.ModbusMasterPort || drv.PortNumber == Manager.PortNumber)
				{
					//do not touch drive on slave port
				}
				else
				{
				    all.Add(drv.CommDataRate);
                    all.Add(drv.CommFormat);
                    if (drv.Pf520Multidrive.IsNotNull())
                    {
                        all.Add(drv.Pf520Multidrive);
                    }
				}
			}

			all.ReadAllRetry(token);


		}



		#endregion

		/// <summary>
		/// Result maps port number to the data pieces for that port; a port with no pieces has no
		/// key.
		/// </summary>
		public override IDictionary<byte, IList<LORLEVEX.Model.DPI.Config.DpiConfigDataPieceDownload>> GetDownloadData(bool includeDefaultData)
		{
			IDictionary<byte, IList<DpiConfigDataPieceDownload>> retVal = new Dictionary<byte, IList<DpiConfigDataPieceDownload>>();
			IDsiSlaveModbusClass drvModbus = null;

			var all_drive_based_modules = (from m in Manager.Node.Ports.Values
										  where m.Data.TryGetValue<IDsiSlaveModbusClass>(out drvModbus)
										  select drvModbus).ToList();

			if (Manager.ModbusMaster.IsNotNull())
			{
			    // The host list is keyed by the port of the manager owning the DriveCount
			    // parameter, and created on first use so the Add below finds it.
			    if (!retVal.ContainsKey(Manager.ModbusMaster.DriveCount.Parameter.Manager.PortNumber))
			    {
			        retVal.Add(Manager.ModbusMaster.DriveCount.Parameter.Manager.PortNumber, new List<DpiConfigDataPieceDownload>());
			    }

                retVal[Manager.ModbusMaster.DriveCount.Parameter.Manager.PortNumber].Add(CommModbusAddressUploadDownloadAdapter.CreateConfigDataPieceDownload(Manager.ModbusMaster.DriveCount.Parameter.InternalValue,
                                                                                                              Manager.ModbusMaster.DriveCount));

                 if (Manager.ModbusMaster.Pf520Multidrive.IsNotNull())
                {
                    // Pf520Multidrive is included only when its Data.Value is true, and goes in
                    // under its own parameter's port.
                    if ((Manager.ModbusMaster.Pf520Multidrive).Data.Value)
                    {
                        retVal[Manager.ModbusMaster.Pf520Multidrive.Parameter.Manager.PortNumber].Add(CommModbusAddressUploadDownloadAdapter.CreateConfigDataPieceDownload(Manager.ModbusMaster.Pf520Multidrive.Parameter.InternalValue,
                                                       Manager.ModbusMaster.Pf520Multidrive));
                    }
                }
			}

			foreach (IDsiSlaveModbusClass drv in all_drive_based_modules)
			{
                // Only the master port is excluded here; a drive on this module's own port is
                // still included, unlike in UploadPiecemeal.
                if (drv.PortNumber == Manager.ModbusMasterPort)
                {
                    //don't include drive on slave port
                }
                else
                {
                    // The adds below index by each item's parameter manager port, so they rely on
                    // that port matching drv.PortNumber, the key created here.
                    if (!retVal.ContainsKey(drv.PortNumber))
                    {
                        retVal.Add(drv.PortNumber, new List<DpiConfigDataPieceDownload>());
                    }

                    // CommDataRate is added without condition; CommFormat, Pf520Multidrive and a
                    // second CommDataRate piece are added only when their Data.Value is true, so a
                    // true CommDataRate yields two pieces for it.
                    retVal[drv.CommDataRate.Parameter.Manager.PortNumber].Add(CommModbusAddressUploadDownloadAdapter.CreateConfigDataPieceDownload(drv.CommDataRate.Parameter.InternalValue,
                                                                                                            drv.CommDataRate));

                    if (drv.CommFormat.Data.Value)
                    {
                        retVal[drv.CommFormat.Parameter.Manager.PortNumber].Add(CommModbusAddressUploadDownloadAdapter.CreateConfigDataPieceDownload(drv.CommFormat.Parameter.InternalValue,
                                                               drv.CommFormat));
                    }

                    if (drv.CommDataRate.Data.Value)
                    {
                        retVal[drv.CommDataRate.Parameter.Manager.PortNumber].Add(CommModbusAddressUploadDownloadAdapter.CreateConfigDataPieceDownload(drv.CommDataRate.Parameter.InternalValue,
                                                               drv.CommDataRate));
                    }

                    if (drv.Pf520Multidrive.IsNotNull())
                    {
                        if ((drv.Pf520Multidrive).Data.Value)
                        {
                            retVal[drv.Pf520Multidrive.Parameter.Manager.PortNumber].Add(CommModbusAddressUploadDownloadAdapter.CreateConfigDataPieceDownload(drv.Pf520Multidrive.Parameter.InternalValue,
                                                           drv.Pf520Multidrive));
                        }
                    }
                  }
			}

			return retVal;
		}
	}
}
