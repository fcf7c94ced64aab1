using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using ZalveLia.Opc.Api;
using ZalveLia.Opc.ConfigurationInfo;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;

namespace ZalveLia.OPC.DA
{
  /// <summary>
  /// The send and receive thread for all RSI communication. It will manage read/write requests received from the OPC server to form RSI frame, it will also manage answers which are received from the PLC to convert them to Opc data. It will also manage subscription and cache.
  /// </summary>
  internal partial class IsaComRsiThread : IsaComThread
  {

    /// <summary>
    /// It sends start dialog request and get, analyses the answer. This function will be called every x second if communication broken.
    /// </summary>
    /// <param name="theNetStream">TCP read/write stream.</param>
    /// <param name="br">Binary reader.</param>
    /// <param name="resNum">Resource Number.</param>
    /// <returns></returns>
    private bool SendStartDialogRequest(Stream theNetStream, BinaryReader br, UInt16 resNum, UInt16 rsiChannel)
    {
      bool success = true;

      if ((theNetStream == null) || (br == null))
      {
        errNo = 0;
        lastIxlRcError = IsaReturnedCheck.ISA_RC_INVALIDCNX;
        rsiStatus = RsiError.Rsi_Err_BadParameter;
        return false;
      }

      MemoryStream mstmTx = null;
      BinaryWriter bw = null;
      RsiCommonHeader rsiTxHeader = null;
      RsiCommonHeader rsiRxHeader = null;
      RsiGenericAnswerBody rsiAnswerBody = null;

      UInt32 argSum;

      // Serialize the access to a shared serial link
      object serialLock = new object();
      // Only a network stream supplies a shared handler to lock on. Any other stream locks a fresh
      // local object, which no other caller can hold, so no serialisation takes place for it.
      if (theNetStream is RsiNetworkStream)
      {
        serialLock = ((RsiNetworkStream) theNetStream).SerialHandler;
      }

      // The status fields are reset and the whole request and answer exchange runs inside the
      // lock, so a second request on the same link cannot interleave its frames or read this
      // answer.
      lock (serialLock)
      {
        errNo = 0;
        lastIxlRcError = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
        rsiStatus = RsiError.Rsi_Err_OK;

        try
        {
          mstmTx = new MemoryStream();
          bw = new BinaryWriter(mstmTx);

          // Prepare frame.
          if (theNetStream is RsiNetworkStream)
          {
            // Headers carry a command code and a length: 7 and 22 open a dialog, a 16-byte header
            // plus a 6-byte body of the resource number and the body checksum. On a network stream
            // the remote RSI address is added to the header.
            rsiTxHeader = new RsiCommonHeader(7, 22, resNum, rsiChannel, ((RsiNetworkStream) theNetStream).RemoteRsiAddress);
          }
          else
          {
            rsiTxHeader = new RsiCommonHeader(7, 22, resNum, rsiChannel);
          }

          rsiRxHeader = new RsiCommonHeader();
          rsiAnswerBody = new RsiGenericAnswerBody();

          // Build and send TX header + Generic command on network
          rsiTxHeader.BuildHeaderForNet(bw);

          // On a little-endian host the resource number is written through the extension helper,
          // otherwise by plain BinaryWriter.Write; only the first branch is reached on common
          // Windows hardware.
          if (BitConverter.IsLittleEndian)
          {
            BinaryStreamExtension.WriteLittleEndianUInt16(bw, resNum);
          }
          else
          {
            bw.Write(resNum);
          }

          // Compute TX body checksum
          argSum = RsiMessageProc.ComputeTxBodyChecksum(mstmTx);

          if (BitConverter.IsLittleEndian)
          {
            BinaryStreamExtension.WriteLittleEndianUInt32(bw, argSum);
          }
          else
          {
            bw.Write(argSum);
          }

          theNetStream.Write(mstmTx.ToArray(), 0, (int) mstmTx.Length);


          if (Form1.OPCLog.IsDebugEnabled)
          {
            byte[] headerTx = new byte[16];
            mstmTx.Seek(0, SeekOrigin.Begin);
            mstmTx.Read(headerTx, 0, 16);
            // The message length is read big-endian from header bytes 3 and 4: bytes 0x00 and 0x16
            // give 22, so the logged body is 22 - 16 = 6 bytes.
            int messageLen = headerTx[3]*256 + headerTx[4];
            int bodyLen = messageLen - 16;

            byte[] bodyTx = new byte[bodyLen];
            mstmTx.Seek(16, SeekOrigin.Begin);
            mstmTx.Read(bodyTx, 0, bodyLen);

            Form1.OPCLog.Debug("IsaComRsiThread.SendStartDialogRequest: TX header: " + BitConverter.ToString(headerTx, 0) + " , TX body: " + BitConverter.ToString(bodyTx, 0));
          }


          // Wait answer header. Stay in the loop if event is unexpected
          bool receiveAnswerHeader = false;
          // Headers that ReadHeaderFromNet rejects are skipped and the next one is read. The loop
          // only ends on an accepted header or when the reader throws, which is caught below as a
          // timeout or IO failure.
          while (!receiveAnswerHeader)
          {
            receiveAnswerHeader = rsiRxHeader.ReadHeaderFromNet(br);
          }

          if (Form1.OPCLog.IsDebugEnabled)
          {
            MemoryStream mstm = new MemoryStream();
            BinaryWriter bwMstm = new BinaryWriter(mstm);
            rsiRxHeader.BuildHeaderForNet(bwMstm);
            Form1.OPCLog.Debug("IsaComRsiThread.SendStartDialogRequest: RX header: " +  BitConverter.ToString(mstm.ToArray(), 0));
          }

          // A bad header checksum does not return early; the body is still read, so the answer
          // frame is fully consumed from the link. A later failure overwrites rsiStatus, so the
          // last failed check decides the reported status.
          if (!rsiRxHeader.IsRxHeaderChecksumOK)
          {
            rsiStatus = RsiError.Rsi_Err_BadHeaderChecksum;
            success = false;
          }

          // Get generic answer body
          rsiAnswerBody.ReadBodyFromNet(br);

          if (!rsiAnswerBody.IsRxBodyChecksumOK)
          {
            rsiStatus = RsiError.Rsi_Err_BadBodyChecksum;
            success = false;
          }

          // analyse header answer error event code
          if (rsiRxHeader.CommandCode == 199)
          {
            errNo = rsiAnswerBody.ErrNo;
            lastIxlRcError = rsiAnswerBody.Rc_Trc;
            rsiStatus = RsiError.Rsi_Err_RxGenericError;
            success = false;
          }
          // Or not correct header answer code
          else
          {
            // Code 135 is the expected positive answer. Any other code, or a non-zero errNo in the
            // body, fails the request.
            if (rsiRxHeader.CommandCode != 135)
            {
              rsiStatus = RsiError.Rsi_Err_RxBadIxlAnswerCode;
              success = false;
            }

            // analyse generic answer body
            if (rsiAnswerBody.ErrNo != 0)
            {
              rsiStatus = RsiError.Rsi_Err_RxGenericError;
              success = false;
            }
          }
          // The request returns false on any failed check, with errNo, lastIxlRcError and
          // rsiStatus describing the last failure.
          return success;
        }
        catch (TimeoutException ex)
        {
          // Every exception ends the exchange with false and leaves the status fields as set
          // before the failure. Only unexpected exceptions also write a crash dump.
          Form1.OPCLog.Error("SendStartDialogRequest: " + ResName + " Timeout ", ex);
          return false;
        }
        catch (IOException ex)
        {
          Form1.OPCLog.Error("SendStartDialogRequest: R:" + resNum + " Timeout ", ex);
          return false;
        }
        catch (Exception ex)
        {
          Form1.OPCLog.Error("SendStartDialogRequest: R:" + resNum + " Exception ", ex);
          OpcCrashDump.CreateMiniDump(ToString());
          return false;
        }
        finally
        {
          // The writer and its memory stream are closed on every path, including the returns
          // inside the try block.
          if (mstmTx != null)
          {
            mstmTx.Close();
            mstmTx = null;
          }

          if (bw != null)
          {
            bw.Close();
            bw = null;
          }
        }
      }
    }


    /// <summary>
    /// It sends stop dialog request and get, analyses the answer. This function will be called every x second if communication broken.
    /// </summary>
    /// <param name="theNetStream">TCP read/write stream.</param>
    /// <param name="br">Binary reader.</param>
    /// <param name="resNum">Resource Number.</param>
    /// <returns></returns>
    private bool SendStopDialogRequest(Stream theNetStream, BinaryReader br, UInt16 resNum, UInt16 rsiChannel)
    {
      bool success = true;

      if ((theNetStream == null) || (br == null))
      {
        errNo = 0;
        lastIxlRcError = IsaReturnedCheck.ISA_RC_INVALIDCNX;
        rsiStatus = RsiError.Rsi_Err_BadParameter;
        return false;
      }

      MemoryStream mstmTx = null;
      BinaryWriter bw = null;
      RsiCommonHeader rsiTxHeader = null;
      RsiCommonHeader rsiRxHeader = null;
      RsiGenericAnswerBody rsiAnswerBody = null;

      // Serialize the access to a shared serial link
      object serialLock = new object();
      if (theNetStream is RsiNetworkStream)
      {
        serialLock = ((RsiNetworkStream) theNetStream).SerialHandler;
      }

      lock (serialLock)
      {
        errNo = 0;
        lastIxlRcError = IsaReturnedCheck.ISA_RC_SUCCESSFUL;
        rsiStatus = RsiError.Rsi_Err_OK;

        try
        {
          mstmTx = new MemoryStream();
          bw = new BinaryWriter(mstmTx);

          if (theNetStream is RsiNetworkStream)
          {
            // Codes 8 and 16 close a dialog. The frame is the 16-byte header alone, with no body
            // or body checksum.
            rsiTxHeader = new RsiCommonHeader(8, 16, resNum, rsiChannel, ((RsiNetworkStream) theNetStream).RemoteRsiAddress);
          }
          else
          {
            rsiTxHeader = new RsiCommonHeader(8, 16, resNum, rsiChannel);
          }

          rsiRxHeader = new RsiCommonHeader();
          rsiAnswerBody = new RsiGenericAnswerBody();

          // Build and send TX header + Generic command on network
          rsiTxHeader.BuildHeaderForNet(bw);

          theNetStream.Write(mstmTx.ToArray(), 0, (int) mstmTx.Length);


          if (Form1.OPCLog.IsDebugEnabled)
          {
            byte[] headerTx = new byte[16];
            mstmTx.Seek(0, SeekOrigin.Begin);
            mstmTx.Read(headerTx, 0, 16);
            int messageLen = headerTx[3]*256 + headerTx[4];
            // With a message length of 16 the logged body is empty.
            int bodyLen = messageLen - 16;

            byte[] bodyTx = new byte[bodyLen];
            mstmTx.Seek(16, SeekOrigin.Begin);
            mstmTx.Read(bodyTx, 0, bodyLen);

            Form1.OPCLog.Debug("SendStopDialogRequest: TX header: " + BitConverter.ToString(headerTx, 0) + " , TX body: " + BitConverter.ToString(bodyTx, 0));
          }


          // Wait answer header. Stay in the loop if event is unexpected
          bool receiveAnswerHeader = false;
          while (!receiveAnswerHeader)
          {
            receiveAnswerHeader = rsiRxHeader.ReadHeaderFromNet(br);
          }

          if (Form1.OPCLog.IsDebugEnabled)
          {
            MemoryStream mstm = new MemoryStream();
            BinaryWriter bwMstm = new BinaryWriter(mstm);
            rsiRxHeader.BuildHeaderForNet(bwMstm);
            Form1.OPCLog.Debug("SendStopDialogRequest: RX header: " + BitConverter.ToString(mstm.ToArray(), 0));
          }

          if (!rsiRxHeader.IsRxHeaderChecksumOK)
          {
            rsiStatus = RsiError.Rsi_Err_BadHeaderChecksum;
            success = false;
          }

          // Get generic answer body
          rsiAnswerBody.ReadBodyFromNet(br);

          if (!rsiAnswerBody.IsRxBodyChecksumOK)
          {
            rsiStatus = RsiError.Rsi_Err_BadBodyChecksum;
            success = false;
          }

          // analyse header answer error event code
          if (rsiRxHeader.CommandCode == 200)
          {
            errNo = rsiAnswerBody.ErrNo;
            lastIxlRcError = rsiAnswerBody.Rc_Trc;
            rsiStatus = RsiError.Rsi_Err_RxGenericError;
            success = false;
          }
          // Or not correct header answer code
          else
          {
            if (rsiRxHeader.CommandCode != 136)
            {
              rsiStatus = RsiError.Rsi_Err_RxBadIxlAnswerCode;
              success = false;
            }

            // analyse generic answer body
            if (rsiAnswerBody.ErrNo != 0)
            {
              rsiStatus = RsiError.Rsi_Err_RxGenericError;
              success = false;
            }
          }

          return success;
        }
        catch (TimeoutException ex)
        {
          Form1.OPCLog.Error("SendStopDialogRequest: " + ResName + " Timeout ", ex);
          return false;
        }
        catch (IOException ex)
        {
          Form1.OPCLog.Error("SendStopDialogRequest: " + ResName + " IO ", ex);
          return false;
        }
        catch (Exception ex)
        {
          Form1.OPCLog.Error("SendStopDialogRequest: " + ResName + " Exception ", ex);
          OpcCrashDump.CreateMiniDump(ToString());
          return false;
        }
        finally
        {
          if (mstmTx != null)
          {
            mstmTx.Close();
            mstmTx = null;
          }

          if (bw != null)
          {
            bw.Close();
            bw = null;
          }
        }
      }

    }
    

    /// <summary>
    /// Indicate a request is pending.
    /// </summary>
    /// <returns>True if a request is pending, false otherwise.</returns>
    private bool IsReadOrLockRequestPendingForaResource()
    {
      // Returns true as soon as any resource's queue holds at least one request. Every value in
      // the table must be a ReadRequestList or the cast in the loop throws.
      ICollection c = resourcesReadRequestQueue.Values;
      foreach (ReadRequestList list in c)
      {
        if (list.Count > 0)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Defines if a cache (subscription) is pending. Called in RSI thread loop: 'Call RSI_Update_Process'.
    /// </summary>
    /// <param name="resNum">Resource Number.</param>
    private void SetCacheToDisable(UInt16 resNum)
    {
      // for all item, find resource -> set DISABLE
      ICollection c = readAnswerCache.ValuesCollection;                   

      Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: R:" + resNum + ", Setting cache to DISABLE");

      // The entries are changed under the cache's own lock so the read-answer thread never sees a
      // half-updated resource.
      lock (readAnswerCache.AcquireLock())
      {
        foreach (ReadWriteRequest r in c)
        {
          if (r.ResourceNumber == resNum)
          {
            // Disabled entries report BAD_OUT_OF_SERVICE until the cache is enabled again.
            r.Quality = EnumQuality.BAD_OUT_OF_SERVICE;
            r.IsCacheEntryEnable = false;
          }
        }
      }

      // The per-resource flag is set after the entries, outside the cache lock.
      resourcesCacheEnabled[resNum] = false;
    }

    /// <summary>
    /// Defines if a cache (subscription) is enable. Called in RSI thread loop: 'If communication is OK'.
    /// </summary>
    /// <param name="resNum">Resource Number.</param>
    private void SetCacheToEnable(UInt16 resNum)
    {
      // for all item, find resource -> set ENABLE
      ICollection c = readAnswerCache.ValuesCollection;                     
           
      Log.InfoFine(Form1.OPCLog, "IsaComRsiThread: R:" + resNum + ", Setting cache to ENABLE");

      lock (readAnswerCache.AcquireLock())
      {
        foreach (ReadWriteRequest r in c)
        {
          if (r.ResourceNumber == resNum)
          {
            // Enabled entries restart as BAD_WAITING_FOR_INITIAL_DATA, so stale values from before
            // the outage are not reported as good.
            r.Quality = EnumQuality.BAD_WAITING_FOR_INITIAL_DATA;
            r.IsCacheEntryEnable = true;
          }
        }
      }

      resourcesCacheEnabled[resNum] = true;
    }

    /// <summary>
    /// Gets the variable name from a virtual address.
    /// </summary>
    /// <param name="theVariableVA">Variable virtual address.</param>
    /// <returns>Variable Name.</returns>
    private string GetVariableNameFromVA(ResourceDescriptor theResInfo, uint theVariableVA)
    {
      Dictionary<uint, string> resVarList = theResInfo.VariableList;
      // An unknown address yields a readable placeholder text rather than null, so callers can log
      // the result directly.
      string varName = "No variable found with VA = " + theVariableVA;

      if (resVarList.ContainsKey(theVariableVA))
        varName = resVarList[theVariableVA];  // get variable name

      return varName;
    }


    /// <summary>
    /// Gets the list of lock block virtual address from a virtual address.
    /// </summary>
    /// <param name="theVariableVA">Variable virtual address.</param>
    /// <returns>Lock block virtual address.</returns>
    private List<uint> GetListOfLockBlockVA(ResourceDescriptor theResInfo, uint theVariableVA)
    {
      Dictionary<uint, List<uint>> lockBlock = theResInfo.LockBlockVaList;
      ICollection c = lockBlock.Values;

      foreach (List<uint> list in c)
      {
        if (list.Contains(theVariableVA))
        {
          return list;
        }
      }

      return null;
    }

  }

  /// <summary>
  /// Holds the raw header and body bytes of a received message together with the time it was read.
  /// </summary>
  public class UnexpectedMessage
  {
    public byte[] Header { get; set; }
    public byte[] Body { get; set; }
    public DateTime ReadTime { get; set; }

  }
}
