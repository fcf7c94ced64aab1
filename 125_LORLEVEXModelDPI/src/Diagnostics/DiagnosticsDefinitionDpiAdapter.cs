/*
 * Rebuilds diagnostic definitions from a connected DPI device when the stored definition data is
 * older than Version1. UpgradeDefinitionData gathers the owner, connection, token and both data
 * sets into an InitInfo. InitDiagnosticItems then reads the instance count from class 33, sends
 * one full read per diagnostic, and refills the definition and language dictionaries keyed by
 * instance number. The upgrade marks the data as Version1 and reports through
 * updatedDataFromConnection whether device data was used. The adapter also supplies the load ratio
 * and the empty-data and SetData hooks for the definition record.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Diagnostics
{
  public class DiagnosticsDefinitionDpiAdapter : IConnectionDefinitionAdapter
  {
    #region Init
    /// <summary>
    /// Builds a DPI Get for class 33, instance 0, attribute 2, whose reply InitDiagnosticItems
    /// treats as the number of diagnostic instances.
    /// </summary>
    public static DpiMessage MessageReadNumberInstances(byte portNumber, bool virtualPort)
    {
      DpiMessage msg = new DpiMessage
      {
        ServiceType = DpiService.DpiGet,
        Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
        ClassNumber = 33,
        InstanceNumber = 0,
        AttributeNumber = 2,
      };
      msg.Priority = MessagePriority.Normal;
      return msg;
    }
    /// <summary>
    /// Builds the same request as MessageReadNumberInstances; this is the one ReadNumberOfInstances
    /// sends.
    /// </summary>
    public static DpiMessage MessageReadNumberOfInstances(byte portNumber, bool virtualPort)
    {
      DpiMessage msg = new DpiMessage
      {
        ServiceType = DpiService.DpiGet,
        Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
        ClassNumber = 33,
        InstanceNumber = 0,
        AttributeNumber = 2,
      };
      msg.Priority = MessagePriority.Normal;
      return msg;
    }

    private Response<ushort> ReadNumberOfInstances(InitInfo info)
    {
      DpiMessage msg = DiagnosticsDefinitionDpiAdapter.MessageReadNumberOfInstances(info.Port, info.IsVirtual);
      return info.Connection.BasicSyncRead<ushort>(msg, DiagnosticsDefinitionDpiAdapter.ParseNumberOfInstances);
    }

    /// <summary>
    /// BitConverter reads two bytes at startIndex in host byte order and throws if fewer than two
    /// bytes remain; startIndex is left unchanged.
    /// </summary>
    public static Result ParseNumberOfInstances(byte[] data, ref int startIndex, out UInt16 value)
    {
      value = BitConverter.ToUInt16(data, startIndex);
      return Result.GetSuccessResult();
    }

    /// <summary>
    /// Holds everything one upgrade pass needs. Port, IsVirtual and IsInternational read through
    /// Owner, so Owner must be set before they are used.
    /// </summary>
    private class InitInfo
    {
      public IDpiDiagnosticsClass Owner
      {
        get;
        set;
      }
      public DiagnosticDefinitionData DefinitionData
      {
        get;
        set;
      }
      public DiagnosticLanguageData LanguageData
      {
        get;
        set;
      }
      public bool UpdatedDataFromConnection
      {
        get;
        set;
      }
      public bool IsInternational
      {
        get
        {
          // This flag selects the international form used both to build each read message and to
          // parse its reply.
          return DpiInterpreter.IsUnicode(this.Owner.DeviceInfo.ExtendedSupportBits.ConstantOptions);
        }
      }
      public bool IsVirtual
      {
        get
        {
          return this.Owner.IsVirtualDevice;
        }
      }
      public byte Port
      {
        get
        {
          return this.Owner.PortNumber;
        }
      }
      public IConnection Connection
      {
        get;
        set;
      }
      public TaskToken Token
      {
        get;
        set;
      }
    }

    #endregion

    #region Load Ratio

    /// <summary>
    /// From VersionDdbV2 onward no ratio is given and null is returned. Older data reports its
    /// diagnostic count; for example, 40 stored diagnostics give 40.
    /// </summary>
    public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
    {
      if (definitionData.Version >= DpiModuleData.VersionDdbV2)
      {
        return null;
      }
      return (uint)((DiagnosticDefinitionData)definitionData).Diagnostics.Count;
    }

    #endregion

    #region Definition Data Upgrade

    public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
    {
      updatedDataFromConnection = false;
      // Data already at Version1 or newer is left untouched, and updatedDataFromConnection stays
      // false.
      if (definitionData.Version < DpiModuleData.Version1)
      {
        InitInfo info = new InitInfo()
        {
          Connection = connection,
          DefinitionData = (DiagnosticDefinitionData)definitionData,
          Owner = (IDpiDiagnosticsClass)owner,
          Token = token,
          LanguageData = ((IDpiDiagnosticsClass)owner).DiagnosticLanguageDataFromDefinition()
        };
        // An unsupported owner returns before any read, leaving the version unchanged and the out
        // value false.
        if (!info.Owner.IsSupported)
        {
          return;
        }
        this.InitDiagnosticItems(info);
        info.Token.Progress.Report(1.0);
        updatedDataFromConnection = info.UpdatedDataFromConnection;

        // Set here as well as in InitDiagnosticItems, so the version becomes Version1 even when
        // that method returned early.
        definitionData.Version = DpiModuleData.Version1;
      }
    }

    private void InitDiagnosticItems(InitInfo info)
    {
      if (info.DefinitionData.Version >= DpiModuleData.VersionDdbV2)
      {
        return;
      }

      ushort numberInstances = ResultExtensions.GetIfValid(ReadNumberOfInstances(info), info.Token);

      IList<Tuple<OnlineMessage, string, object>> msgDetails = new List<Tuple<OnlineMessage, string, object>>();
      // Instance numbers run from 1 through the count. A count of 0 sends no messages, and both
      // dictionaries end up cleared and empty.
      for (int i = 1; i <= numberInstances; i++)
      {
        DpiMessage readMessage = DiagnosticsOnlineFullDpiAdapter.GetReadMessage(info.Port, info.IsVirtual, (ushort)i, info.IsInternational);
        msgDetails.Add(new Tuple<OnlineMessage, string, object>(readMessage, String.Empty, i));
      }

      IList<DpiDiagnosticOnlineFull> diagnostics = info.Connection.SendMultipleMessages(info.Token, msgDetails,
        (OnlineResponseMessage response, object t) =>
        {
          int index = 0;
          // The base DPI reply is checked first and index moves past it, so TryParseData starts at
          // the diagnostic payload.
          Result result = response.InterpretBaseDpi(ref index, info.Connection);
          if (!result.IsSuccess())
          {
            return new Response<DpiDiagnosticOnlineFull>(result);
          }
          DpiDiagnosticOnlineFull item;
          result = DiagnosticsOnlineFullDpiAdapter.TryParseData(response.Data, info.IsInternational, ref index, out item);
          MessageHelper.AppendOriginalMessageToLog(result, response.OriginalMessage);

          return new Response<DpiDiagnosticOnlineFull>(null, result, item, response.ReceiveTimeStamp);
        });

      // Both dictionaries are rebuilt from scratch, so stored entries that the device did not
      // return are dropped.
      info.DefinitionData.Diagnostics.Clear();
      info.LanguageData.Diagnostics.Clear();
      for (ushort i = 0; i < msgDetails.Count; i++)
      {
        // The i-th reply is taken as instance i + 1, in the same order the messages were added.
        DpiDiagnosticOnlineFull binfo = diagnostics[i];
        ushort diagNum = (ushort)(i + 1);

        // A descriptor type from Bool_8 through Bool_32 inclusive marks a bit diagnostic and
        // stores ItemType "Bit"; any other type leaves ItemType null.
        bool diagIsBit =
          (((DpiParameterDescriptor)binfo.DpiDiagnosticDescriptor).ParameterType() >= DpiParameterType.Bool_8) &&
          (((DpiParameterDescriptor)binfo.DpiDiagnosticDescriptor).ParameterType() <= DpiParameterType.Bool_32);
        info.DefinitionData.Diagnostics.Add(
          diagNum,
          new DiagnosticDefinitionItemData
          {
            Base = binfo.Base,
            Default = binfo.Default,
            Divisor = binfo.Divisor,
            DpiDiagnosticDescriptor = binfo.DpiDiagnosticDescriptor,
            DpiDiagnosticExtendedDescriptor = binfo.DpiDiagnosticExtendedDescriptor,
            Maximum = binfo.Maximum,
            Minimum = binfo.Minimum,
            Multiplier = binfo.Multiplier,
            Offset = binfo.Offset,
            ItemType = diagIsBit ? "Bit" : null
          });

        // Language entries are built as plain items holding only name and units; no enumeration
        // text comes from this path.
        info.LanguageData.Diagnostics.Add(
          diagNum,
          new DiagnosticLanguageItemData
          {
            Name = binfo.DiagnosticName,
            Units = binfo.Units
          });
      }
      info.DefinitionData.Version = DpiModuleData.Version1;
      // UpgradeDefinitionData copies this flag into its out parameter.
      info.UpdatedDataFromConnection = true;
    }

    #endregion

    #region Setup

    public RecordInfo CreateEmptyData()
    {
      return new DiagnosticDefinitionData();
    }
    public void SetData(RecordInfo databaseData, IDataManager target)
    {
      // Casts to the concrete DpiDiagnosticsClass, so any other IDataManager implementation throws
      // InvalidCastException.
      DpiDiagnosticsClass castTarget = (DpiDiagnosticsClass)target;

      castTarget.DefinitionData = (DiagnosticDefinitionData)databaseData;
    }
    #endregion
  }
}
