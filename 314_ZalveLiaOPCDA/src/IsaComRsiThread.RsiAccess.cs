/*
 * Handles the RSI-side work of a communication thread. It uploads a resource's SYM, UDAT and EZS
 * files from the target in size-limited slices and saves them to a folder, and switches a resource
 * between frozen and running mode with a one-byte write to its mode system variable. It also turns
 * an OPC write value into the matching typed field of a ReadWriteRequest. Bit-field writes are
 * done as read-modify-write under the lock from readAnswerCache, starting from a pending write of
 * the same VA in the caller's writeRequestList or from the cached read. The mode-change methods
 * look up each resource in resourcesRsiChannel and resourcesCapability, so both must already hold
 * it. The constructor stores connection parameters, calls InitValue, gives every project resource
 * an entry in each state table and builds the wake-up event array.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using ZalveLia.OPC.DA;
using EvvoLor;
using Softing.OPCToolbox;
using SELDALOR.PipeClient;

namespace ZalveLia.OPC.DA
{
    // Manage the Software layer with RSI target (PCI, MODBUS, WINDSUI....)
    internal partial class IsaComRsiThread : IsaComThread
    {
        // Help target identification by not storing answer in the Read Answer Cache
        private ushort resNumber_CMG=4095;
        private ushort resNumber_IXD=4094;
        /// <summary>
        /// Overwritten in the constructor with theTargetName, so the default only lasts until
        /// construction finishes.
        /// </summary>
        private string targetName = "NONAME";
        /// <summary>
        /// Both holders start as empty instances rather than null, so readers never meet a null
        /// before the first message or custom command arrives.
        /// </summary>
        private UnexpectedMessage lastUnexpectedMessage = new UnexpectedMessage();
        private RsiCustomCommand lastCustomCommandResults = new RsiCustomCommand();

        #region Utilities methods for RSI interface

        /// <summary>
        /// Upload data files (SYM, IDS files from memory file system of RSI Server)
        /// in case of a 'CMG-UPLOAD_DATA_EX' custom command
        /// </summary>
        /// <param name="theRequest"></param>
        /// <returns>EnumResultCode of command</returns>
        EnumResultCode ExecuteCmgUploadFiles(IsaRequest theRequest)
        {
            #region Local var

            // Set once a slice upload fails; it ends the current slice loop, blocks writing a
            // partial file and makes the method return before any later file type is requested.
            bool needToStop = false; 
            // Stays S_OK unless a slice fails or none of the three file types exists on the
            // target.
            EnumResultCode result = EnumResultCode.S_OK;
            // One packet object serves every probe and slice of all three files, so FileSize,
            // FileData and RetCheck always reflect the latest call only.
            RsiUploadFilePacket uploadFilePacket = new RsiUploadFilePacket();
            // Gathers the bytes of one file across all its slices; it is cleared before each
            // file's transfer and reused for the next file type.
            ArrayList dataFromFile = new ArrayList();
            // Compute the size of user data in an answer packet
            uint myE2uGetFileSize = (uint)serverToClientMaxSize - (uint)45U;
            // Header and footer sizes are removed from the already reduced maximum to get the
            // payload per slice; e.g. serverToClientMaxSize 1024 with a 16-byte header and 4-byte
            // footer gives 1024-45-16-4 = 959 bytes per slice.
            myE2uGetFileSize -= (uint)GetNetworkHeaderSize();
            myE2uGetFileSize -= (uint)GetNetworkFooterSize();

            #endregion

            #region 1 - Get File Name and Path from OPC Command
            // The cast requires the request value to hold a string of the form '<resource
            // number>,<destination folder>', e.g. '10,C:\Upload'; a value without a comma returns
            // E_NOTIMPLEMENTED before anything is sent to the target.
            string TheValue = (string)((ValueData)theRequest.Value).Data;
            if (!TheValue.Contains(","))
                return EnumResultCode.E_NOTIMPLEMENTED;
            // First step: Get res number
            string resNumberStr = TheValue.Substring(0, TheValue.IndexOf(","));
            ushort theResNumber = 0;
            try
            {
                // Convert.ToUInt16 parses the decimal text before the first comma, so '10' gives
                // resource 10; a prefix such as 'R10' raises FormatException and ends the command
                // with E_NOTIMPLEMENTED.
                theResNumber = Convert.ToUInt16(resNumberStr);
            }
            catch (FormatException)
            {
                Form1.OPCLog.Info("ExecuteCmgUploadFiles: Bad user string format");
                return EnumResultCode.E_NOTIMPLEMENTED;
            }
            // Second step: Get file path
            Form1.OPCLog.Info("ExecuteCmgUploadFiles: Uploading Files from target for R : " + theResNumber);
            // Everything after the first comma is the folder, so further commas stay in the path;
            // e.g. '3,C:\a,b' gives the folder 'C:\a,b'.
            string theFilePath = TheValue.Substring(TheValue.IndexOf(",") + 1);
            // Every NUL character is stripped so none of them reaches the file names built from
            // this folder below.
            if (theFilePath.Contains("\0"))
                theFilePath = theFilePath.Replace("\0", "");

            #endregion

            #region 2 - SYM File
            bool FileExistOnTarget = true;
            // Probe call with size 0 and offset 0: a failure means the file is absent and is only
            // warned about, while success leaves the total file size in uploadFilePacket.FileSize
            // for the slice loop.
            if (!uploadFilePacket.SendUploadFilePacket(myRsiStream, netRd,
                                                       theResNumber, "SYM", 0,
                                                       0, resNumber_CMG, rsiChannelNumber_CMG))
            {
                FileExistOnTarget = false;
                Form1.OPCLog.Warn("ExecuteCmgUploadFiles: No SYMBOLS file on target for R : " + theResNumber);
            }
            if (FileExistOnTarget)
            {
                // First file slice size request
                uint currentOffsetInUpload = 0;
                // Taken from the probe answer; a zero size skips the loop entirely and an empty
                // file is still written below.
                uint remainingDataToGet = uploadFilePacket.FileSize;
                uint currentFileSliceSize = 0;
                // Clear file read from former upload
                dataFromFile.Clear();

                // Thanks to the checksum here we get restart in case of interrupt
                while ((remainingDataToGet > 0) && !needToStop)
                {
                    // Get the file size to read 
                    currentFileSliceSize = Math.Min(remainingDataToGet, myE2uGetFileSize);
                    // Each slice asks for at most myE2uGetFileSize bytes at the running offset;
                    // e.g. a 2000-byte file with 959-byte slices is fetched as 959 at 0, 959 at
                    // 959, then 82 at 1918.
                    if (!uploadFilePacket.SendUploadFilePacket(myRsiStream, netRd,
                                                               theResNumber, "SYM", currentFileSliceSize,
                                                               currentOffsetInUpload, resNumber_CMG, rsiChannelNumber_CMG))
                    {
                        // A failed slice abandons this file: zeroing remainingDataToGet ends the
                        // loop, and needToStop stops the partial data from being written and skips
                        // UDAT and EZS.
                        needToStop = true;
                        remainingDataToGet = 0;
                        Form1.OPCLog.Error("ExecuteCmgUploadFiles: RsiUploadFilePacket ERROR: " + uploadFilePacket.RetCheck);
                        result = EnumResultCode.E_NOTIMPLEMENTED;
                    }
                    else
                    {
                        // OK
                        remainingDataToGet -= currentFileSliceSize;
                        // Offset and remaining count advance by the requested slice size, not by
                        // the length of FileData, so each slice is taken to hold exactly the bytes
                        // asked for.
                        currentOffsetInUpload += currentFileSliceSize;
                        // Slices are requested in rising offset order, so appending rebuilds the
                        // file contents in sequence.
                        dataFromFile.AddRange(uploadFilePacket.FileData);
                    }
                }
            }

            // Write file
            string fileName;
            // Written only when the probe succeeded and every slice arrived; an absent file
            // produces no output and does not stop the next file type from being tried.
            if (FileExistOnTarget && !needToStop)
            {
                // Name is folder + '\' + ResName + '_IDS' + resource number in hex padded to three
                // digits + '01'; e.g. folder 'C:\Up', ResName 'RES1' and resource 10 give
                // 'C:\Up\RES1_IDS00A01'. UDAT and EZS use '02' and '03'.
                fileName = theFilePath;
                fileName += "\\";
                fileName += ResName;
                fileName += "_IDS";
                // PadLeft only widens, never truncates; resource 4096 (hex 1000) keeps all four
                // digits, giving '_IDS100001'.
                fileName += theResNumber.ToString("X").PadLeft(3, '0');
                fileName += "01";

                FileInfo fi = new FileInfo(fileName);
                // FileInfo.Create creates the file or overwrites an existing file of the same
                // name, so a repeated upload replaces earlier output.
                FileStream fs = fi.Create();
                BinaryWriter bw = new BinaryWriter(fs);
                byte[] dataArray = new byte[dataFromFile.Count];
                // ArrayList.CopyTo into a byte[] needs every collected element to be a byte; the
                // array length equals the total number of bytes gathered over all slices.
                dataFromFile.CopyTo(dataArray);
                bw.Write(dataArray);
                // Closing the BinaryWriter also closes the underlying FileStream, which flushes
                // the data to disk.
                bw.Close();
                Form1.OPCLog.Info("ExecuteCmgUploadFiles: R:" + theResNumber + ", Uploaded successfully file : " + fileName);
            }
            // After a failed SYM slice the method returns E_NOTIMPLEMENTED here and neither UDAT
            // nor EZS is requested.
            if (needToStop)
                return result;
            #endregion

            #region 3 - UDAT File
            // SYM existence is kept before the flag is reused for UDAT; the three kept flags
            // decide the final result.
            bool SymFileExistOnTarget = FileExistOnTarget;
            FileExistOnTarget = true;
            // Same probe-then-slice sequence as for SYM, with file type 'UDAT' and the same slice
            // size and channel.
            if (!uploadFilePacket.SendUploadFilePacket(myRsiStream, netRd,
                                                       theResNumber, "UDAT", 0,
                                                       0, resNumber_CMG, rsiChannelNumber_CMG))
            {
                FileExistOnTarget = false;
                Form1.OPCLog.Warn("ExecuteCmgUploadFiles : No USER DATA file on target for R : " + theResNumber);
            }
            if (FileExistOnTarget)
            {
                // First file slice size request
                uint currentOffsetInUpload = 0;
                uint remainingDataToGet = uploadFilePacket.FileSize;
                uint currentFileSliceSize = 0;
                // Clear file read from former upload
                dataFromFile.Clear();

                // Thanks to the checksum here we get restart in case of interrupt
                while ((remainingDataToGet > 0) && !needToStop)
                {
                    // Get the file size to read 
                    currentFileSliceSize = Math.Min(remainingDataToGet, myE2uGetFileSize);
                    if (!uploadFilePacket.SendUploadFilePacket(myRsiStream, netRd,
                                                               theResNumber, "UDAT", currentFileSliceSize,
                                                               currentOffsetInUpload, resNumber_CMG, rsiChannelNumber_CMG))
                    {
                        needToStop = true;
                        remainingDataToGet = 0;
                        Form1.OPCLog.Error("ExecuteCmgUploadFiles: RsiUploadFilePacket ERROR: " + uploadFilePacket.RetCheck);
                        result = EnumResultCode.E_NOTIMPLEMENTED;
                    }
                    else
                    {
                        // OK
                        remainingDataToGet -= currentFileSliceSize;
                        currentOffsetInUpload += currentFileSliceSize;
                        dataFromFile.AddRange(uploadFilePacket.FileData);
                    }
                }
            }

            // Write file
            if (FileExistOnTarget && !needToStop)
            {
                // UDAT data goes to the name with suffix '02'; a SYM file written earlier stays on
                // disk even if this transfer fails later.
                fileName = theFilePath;
                fileName += "\\";
                fileName += ResName;
                fileName += "_IDS";
                fileName += theResNumber.ToString("X").PadLeft(3, '0');
                fileName += "02";

                FileInfo fi = new FileInfo(fileName);
                FileStream fs = fi.Create();
                BinaryWriter bw = new BinaryWriter(fs);
                byte[] dataArray = new byte[dataFromFile.Count];
                dataFromFile.CopyTo(dataArray);
                bw.Write(dataArray);
                bw.Close();
                Form1.OPCLog.Info("ExecuteCmgUploadFiles: R:" + theResNumber + ", Uploaded successfully file : " + fileName);
            }
            // A failed UDAT slice returns here with E_NOTIMPLEMENTED, leaving any SYM file on disk
            // and EZS unrequested.
            if (needToStop)
                return result;
            #endregion

            #region 4 - EZS File
            // UDAT existence is kept before the flag is reused for the EZS probe.
            bool UdatFileExistOnTarget = FileExistOnTarget;
            FileExistOnTarget = true;
            // EZS is the last file type; a failed probe here only logs a warning, like the other
            // two.
            if (!uploadFilePacket.SendUploadFilePacket(myRsiStream, netRd,
                                                       theResNumber, "EZS", 0,
                                                       0, resNumber_CMG, rsiChannelNumber_CMG))
            {
                FileExistOnTarget = false;
                Form1.OPCLog.Warn("ExecuteCmgUploadFiles: No EMBEDDED ZIPPED SOURCE file on target for R : " + theResNumber);
            }
            if (FileExistOnTarget)
            {
                // First file slice size request
                uint currentOffsetInUpload = 0;
                uint remainingDataToGet = uploadFilePacket.FileSize;
                uint currentFileSliceSize = 0;
                // Clear file read from former upload
                dataFromFile.Clear();

                // Thanks to the checksum here we get restart in case of interrupt
                while ((remainingDataToGet > 0) && !needToStop)
                {
                    // Get the file size to read 
                    currentFileSliceSize = Math.Min(remainingDataToGet, myE2uGetFileSize);
                    if (!uploadFilePacket.SendUploadFilePacket(myRsiStream, netRd,
                                                               theResNumber, "EZS", currentFileSliceSize,
                                                               currentOffsetInUpload, resNumber_CMG, rsiChannelNumber_CMG))
                    {
                        needToStop = true;
                        remainingDataToGet = 0;
                        Form1.OPCLog.Error("ExecuteCmgUploadFiles: RsiUploadFilePacket ERROR: " + uploadFilePacket.RetCheck);
                        result = EnumResultCode.E_NOTIMPLEMENTED;
                    }
                    else
                    {
                        // OK
                        remainingDataToGet -= currentFileSliceSize;
                        currentOffsetInUpload += currentFileSliceSize;
                        dataFromFile.AddRange(uploadFilePacket.FileData);
                    }
                }
            }

            // Write file
            if (FileExistOnTarget && !needToStop)
            {
                // EZS data goes to the name with suffix '03', built from the same folder, ResName
                // and padded hex resource number.
                fileName = theFilePath;
                fileName += "\\";
                fileName += ResName;
                fileName += "_IDS";
                fileName += theResNumber.ToString("X").PadLeft(3, '0');
                fileName += "03";

                FileInfo fi = new FileInfo(fileName);
                FileStream fs = fi.Create();
                BinaryWriter bw = new BinaryWriter(fs);
                byte[] dataArray = new byte[dataFromFile.Count];
                dataFromFile.CopyTo(dataArray);
                bw.Write(dataArray);
                bw.Close();
                Form1.OPCLog.Info("ExecuteCmgUploadFiles: R:" + theResNumber + ", Uploaded successfully file : " + fileName);
            }
            // Result becomes E_NOTIMPLEMENTED when all three probes failed; if at least one file
            // existed and all its slices arrived, the result stays S_OK even when the other types
            // were missing.
            if (!FileExistOnTarget && !UdatFileExistOnTarget && !SymFileExistOnTarget)
                result = EnumResultCode.E_NOTIMPLEMENTED;
            #endregion

            return result;
        }

        /// <summary>
        /// PutResourceToFrozenMode change the running state of a resource to IDLE
        /// </summary>
        /// <param name="resNumber"></param>
        /// <returns></returns>
        bool PutResourceToFrozenMode(ushort resNumber)
        {
            #region 1 - Send command

            // Unboxes the channel stored for this resource; resNumber must have an entry in
            // resourcesRsiChannel, since a missing key yields null and the cast then throws.
            ushort theCurrentRsiChannel = (ushort)resourcesRsiChannel[resNumber];

            // Build the write request
            Hashtable myRequest = new Hashtable();
            // Single unsigned-byte write request for this resource, aimed at the resource mode
            // system variable.
            ReadWriteRequest tempReadWriteVariable = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUsint, resNumber);
            // Set required values in order to perform a write (X2X only)
            tempReadWriteVariable.VA = ISA_SYSVA_RESMODE;
            // 0 is the value written for frozen mode; PutResourceToRealTimeMode writes 3 to the
            // same VA.
            tempReadWriteVariable.ValueByte = 0;
            // The request table is keyed by VA and holds this one entry.
            myRequest.Add(tempReadWriteVariable.VA, tempReadWriteVariable);

            // Send the request (X2X session)
            bool X2X = false;
            // resourcesCapability holds boxed uint values (the constructor stores uint 0), so this
            // unboxing works; bit 4 set turns on the X2X flag for SendRequest, e.g. capability 5
            // gives X2X true and capability 2 gives false.
            uint capability = (uint)resourcesCapability[resNumber];
            if ((capability & 4) != 0)
                X2X = true;
            // On failure RetCheck is logged and false returned; no retry is made and no resource
            // state table is changed here.
            if (!myWriteRequest.SendRequest(myRsiStream, netRd, myRequest, X2X, resNumber, theCurrentRsiChannel))
            {
                Form1.OPCLog.Error("IsaComRsiThread : R:" + resNumber + ", PutResourceToFrozenMode : WRITE ERROR with the target: "
                                    + myWriteRequest.RetCheck);
                return false;
            }

            #endregion

            return true;
        }

        /// <summary>
        /// PutResourceToRealTimeMode update the running state of a resource to RUNNING
        /// </summary>
        /// <param name="resNumber"></param>
        /// <returns></returns>
        bool PutResourceToRealTimeMode(ushort resNumber)
        {
            #region 1 - Send command

            // Same channel lookup and precondition as PutResourceToFrozenMode: the resource must
            // already be in resourcesRsiChannel.
            ushort theCurrentRsiChannel = (ushort)resourcesRsiChannel[resNumber];

            // Build the write request
            Hashtable myRequest = new Hashtable();
            ReadWriteRequest tempReadWriteVariable = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaUsint, resNumber);
            tempReadWriteVariable.VA = ISA_SYSVA_RESMODE;
            // The only difference from PutResourceToFrozenMode is this value, 3 instead of 0,
            // written to the same mode VA.
            tempReadWriteVariable.ValueByte = 3;
            myRequest.Add(tempReadWriteVariable.VA, tempReadWriteVariable);

            // Send the request
            bool X2X = false;
            // Same capability test as the frozen-mode method: bit 4 of the stored uint selects the
            // X2X flag.
            uint capability = (uint)resourcesCapability[resNumber];
            if ((capability & 4) != 0)
                X2X = true;
            // True only means SendRequest accepted the write; the new mode is not read back from
            // the target here.
            if (!myWriteRequest.SendRequest(myRsiStream, netRd, myRequest, X2X, resNumber, theCurrentRsiChannel))
            {
                Form1.OPCLog.Error("IsaComRsiThread : R:" + resNumber + ", PutResourceToRealTimeMode : WRITE ERROR with the target: "
                                    + myWriteRequest.RetCheck);
                return false;
            }
           
            #endregion

            return true;
        }

        /// <summary>
        /// Build the list of value to write to PLC from the OPC requests
        /// </summary>
        /// <param name="theOpcRequest">(in)the element written on the opc server</param>
        /// <param name="TheWriteRequest">(in/out) the ReadWriteRequest where to enter the value to write</param>
        /// <param name="writeRequestList">the list of the variable written on the PLC with the current opc request</param>
        /// <returns>false if ok</returns>
        bool EnterValueToWriteInRequest(IsaRequest theOpcRequest, ReadWriteRequest TheWriteRequest, Hashtable writeRequestList)
        {
            #region Local var
            
            // Returned to the caller: true means the value could not be placed in TheWriteRequest,
            // false means it was stored.
            bool erreur = false; 
            ReadWriteRequest localWriteRequest;
            
            #endregion

            // Bit-field elements need a read-modify-write of the whole containing variable; all
            // other elements copy the OPC value straight into the typed field.
            if (((ZalveLiaDaAddressSpaceElement)(theOpcRequest.AddressSpaceElement)).isBitField)
            {
                uint TheVariableVa = ((ZalveLiaDaAddressSpaceElement)(theOpcRequest.AddressSpaceElement)).IsaVarVa;
                byte TheBitPosition = ((ZalveLiaDaAddressSpaceElement)(theOpcRequest.AddressSpaceElement)).BitFieldPosition;
                // Resource number of the containing variable; together with its VA it forms the
                // cache key below.
                ushort resNb = ((ZalveLiaDaAddressSpaceElement)(theOpcRequest.AddressSpaceElement)).IsaTargetResNb;
                string ResourceAndVar = GetDualKey(resNb, TheVariableVa);
                // Lock the cache, so doing ReadVariable and then WriteVariable will not be split
                object lockCache = null;
                // Records whether Monitor.Enter really took the lock, so the finally block
                // releases it only in that case, even if an exception occurs during Enter.
                bool TakenLockCache = false; ;
                try
                {
                    // Lock dedicated for:
                    // if bit field, we want an atomic operation of read/modify/write
                    // if!bit field, we don't want read val in cache while one thread increment the counter
                    Monitor.Enter(lockCache = readAnswerCache.AcquireLock(), ref TakenLockCache);
                    // Write operation on a Bit (on 8/16/32/64 bits variable)
                    IsaVariableIXLSimpleType theProgVariableType = ((ZalveLiaDaAddressSpaceElement)(theOpcRequest.AddressSpaceElement)).ElementOriginalType;
                    // Each integer case chooses its start value in the same order: a write of the
                    // same VA already in writeRequestList, then a cached read, then 0; only the
                    // requested bit is then changed.
                    switch (theProgVariableType)
                    {
                        case IsaVariableIXLSimpleType.IsaSint:			// 8 bits signed type
                            TheWriteRequest.ValueSbyte = 0;
                            if (writeRequestList.Contains(TheVariableVa))		// bit is targeted by another write request
                            {
                                localWriteRequest = (ReadWriteRequest)writeRequestList[TheVariableVa];
                                TheWriteRequest.ValueSbyte = localWriteRequest.ValueSbyte;
                            }
                            else if (readAnswerCache.IsInCacheRVA(ResourceAndVar))	// bit has been read recently
                            {
                                // Used only when no queued write exists; if neither source holds
                                // the variable the start value stays 0, so every other bit is sent
                                // as cleared.
                                TheWriteRequest.ValueSbyte = (sbyte)readAnswerCache[ResourceAndVar].ValueSbyte;
                            }
                            // Compose the Bit inside the variable
                            BitFieldValue BitField_S = new BitFieldValue((sbyte)TheWriteRequest.ValueSbyte);
                            // Data must be a boxed bool for every bit-field write; any other type
                            // throws InvalidCastException at this cast, inside the lock, which the
                            // finally block still releases.
                            BitField_S.WriteBit(TheBitPosition, (bool)((ValueData)(theOpcRequest.Value)).Data);
                            // The composed value replaces the whole field of TheWriteRequest, so
                            // the whole variable is sent, not a single bit.
                            TheWriteRequest.ValueSbyte = BitField_S.ValueSbyte;		// update the globalised variable		
                            break;

                        case IsaVariableIXLSimpleType.IsaUsint:		// 8 bits unsigned type
                            TheWriteRequest.ValueByte = 0;
                            // Example: two OPC writes set bits 0 and 3 of one USINT in the same
                            // batch; if the first is already in writeRequestList, the second
                            // starts from its pending byte, so both bits reach the target.
                            if (writeRequestList.Contains(TheVariableVa))		// bit is targeted by another write request
                            {
                                localWriteRequest = (ReadWriteRequest)writeRequestList[TheVariableVa];
                                TheWriteRequest.ValueByte = localWriteRequest.ValueByte;
                            }
                            else if (readAnswerCache.IsInCacheRVA(ResourceAndVar))	// bit has been read recently
                            {
                                TheWriteRequest.ValueByte = (byte)readAnswerCache[ResourceAndVar].ValueByte;
                            }
                            // Compose the Bit inside the variable
                            BitFieldValue BitField_US = new BitFieldValue((byte)TheWriteRequest.ValueByte);
                            BitField_US.WriteBit(TheBitPosition, (bool)((ValueData)(theOpcRequest.Value)).Data);
                            TheWriteRequest.ValueByte = BitField_US.ValueByte;		// update the globalised variable				
                            break;

                        case IsaVariableIXLSimpleType.IsaInt:		// 16 bits signed type
                            TheWriteRequest.ValueInt16 = 0;
                            if (writeRequestList.Contains(TheVariableVa))		// bit is targeted by another write request
                            {
                                localWriteRequest = (ReadWriteRequest)writeRequestList[TheVariableVa];
                                TheWriteRequest.ValueInt16 = localWriteRequest.ValueInt16;
                            }
                            else if (readAnswerCache.IsInCacheRVA(ResourceAndVar))	// bit has been read recently
                            {
                                TheWriteRequest.ValueInt16 = (Int16)readAnswerCache[ResourceAndVar].ValueInt16;
                            }
                            // Compose the Bit inside the variable
                            BitFieldValue BitField_I = new BitFieldValue((short)TheWriteRequest.ValueInt16);
                            BitField_I.WriteBit(TheBitPosition, (bool)((ValueData)(theOpcRequest.Value)).Data);
                            TheWriteRequest.ValueInt16 = BitField_I.ValueInt16;		// update the globalised variable				
                            break;

                        case IsaVariableIXLSimpleType.IsaUint:		// 16 bits unsigned type
                            TheWriteRequest.ValueUInt16 = 0;
                            if (writeRequestList.Contains(TheVariableVa))		// bit is targeted by another write request
                            {
                                localWriteRequest = (ReadWriteRequest)writeRequestList[TheVariableVa];
                                TheWriteRequest.ValueUInt16 = localWriteRequest.ValueUInt16;
                            }
                            else if (readAnswerCache.IsInCacheRVA(ResourceAndVar))	// bit has been read recently
                            {
                                TheWriteRequest.ValueUInt16 = (ushort)readAnswerCache[ResourceAndVar].ValueUInt16;
                            }
                            // Compose the Bit inside the variable
                            BitFieldValue BitField_UI = new BitFieldValue((ushort)TheWriteRequest.ValueUInt16);
                            BitField_UI.WriteBit(TheBitPosition, (bool)((ValueData)(theOpcRequest.Value)).Data);
                            TheWriteRequest.ValueUInt16 = BitField_UI.ValueUInt16;		// update the globalised variable				
                            break;

                        case IsaVariableIXLSimpleType.IsaDint:		// 32 bits signed type
                            TheWriteRequest.ValueInt32 = 0;
                            if (writeRequestList.Contains(TheVariableVa))		// bit is targeted by another write request
                            {
                                localWriteRequest = (ReadWriteRequest)writeRequestList[TheVariableVa];
                                TheWriteRequest.ValueInt32 = localWriteRequest.ValueInt32;
                            }
                            else if (readAnswerCache.IsInCacheRVA(ResourceAndVar))	// bit has been read recently
                            {
                                TheWriteRequest.ValueInt32 = readAnswerCache[ResourceAndVar].ValueInt32;
                            }
                            // Compose the Bit inside the variable
                            BitFieldValue BitField_DI = new BitFieldValue((int)TheWriteRequest.ValueInt32);
                            BitField_DI.WriteBit(TheBitPosition, (bool)((ValueData)(theOpcRequest.Value)).Data);
                            TheWriteRequest.ValueInt32 = BitField_DI.ValueInt32;		// update the globalised variable				
                            break;
                        case IsaVariableIXLSimpleType.IsaUdint:		// 32 bits unsigned type
                            TheWriteRequest.ValueUInt32 = 0;
                            if (writeRequestList.Contains(TheVariableVa))		// bit is targeted by another write request
                            {
                                localWriteRequest = (ReadWriteRequest)writeRequestList[TheVariableVa];
                                TheWriteRequest.ValueUInt32 = localWriteRequest.ValueUInt32;
                            }
                            else if (readAnswerCache.IsInCacheRVA(ResourceAndVar))	// bit has been read recently
                            {
                                TheWriteRequest.ValueUInt32 = (uint)readAnswerCache[ResourceAndVar].ValueUInt32;
                            }
                            // Compose the Bit inside the variable
                            BitFieldValue BitField_DUI = new BitFieldValue((uint)TheWriteRequest.ValueUInt32);
                            BitField_DUI.WriteBit(TheBitPosition, (bool)((ValueData)(theOpcRequest.Value)).Data);
                            TheWriteRequest.ValueUInt32 = BitField_DUI.ValueUInt32;		// update the globalised variable				
                            break;

                        case IsaVariableIXLSimpleType.IsaLint:		// 64 bits signed type
                            TheWriteRequest.ValueInt64 = 0;
                            if (writeRequestList.Contains(TheVariableVa))		// bit is targeted by another write request
                            {
                                localWriteRequest = (ReadWriteRequest)writeRequestList[TheVariableVa];
                                TheWriteRequest.ValueInt64 = localWriteRequest.ValueInt64;
                            }
                            else if (readAnswerCache.IsInCacheRVA(ResourceAndVar))	// bit has been read recently
                            {
                                TheWriteRequest.ValueInt64 = readAnswerCache[ResourceAndVar].ValueInt64;
                            }
                            // Compose the Bit inside the variable
                            BitFieldValue BitField_L = new BitFieldValue((long)TheWriteRequest.ValueInt64);
                            BitField_L.WriteBit(TheBitPosition, (bool)((ValueData)(theOpcRequest.Value)).Data);
                            TheWriteRequest.ValueInt64 = BitField_L.ValueInt64;		// update the globalised variable				
                            break;

                        case IsaVariableIXLSimpleType.IsaUlint:		// 64 bits unsigned type
                            TheWriteRequest.ValueUInt64 = 0;
                            if (writeRequestList.Contains(TheVariableVa))		// bit is targeted by another write request
                            {
                                localWriteRequest = (ReadWriteRequest)writeRequestList[TheVariableVa];
                                TheWriteRequest.ValueUInt64 = localWriteRequest.ValueUInt64;
                            }
                            else if (readAnswerCache.IsInCacheRVA(ResourceAndVar))	// bit has been read recently
                            {
                                TheWriteRequest.ValueUInt64 = readAnswerCache[ResourceAndVar].ValueUInt64;
                            }
                            // Compose the Bit inside the variable
                            BitFieldValue BitField_UL = new BitFieldValue((ulong)TheWriteRequest.ValueUInt64);
                            BitField_UL.WriteBit(TheBitPosition, (bool)((ValueData)(theOpcRequest.Value)).Data);
                            TheWriteRequest.ValueUInt64 = BitField_UL.ValueUInt64;		// update the globalised variable				
                            break;

                            // variable type is not aligned to any of the existing variable types
                        case IsaVariableIXLSimpleType.IsaBool:
                        case IsaVariableIXLSimpleType.IsaTime:
                        case IsaVariableIXLSimpleType.IsaReal:
                        case IsaVariableIXLSimpleType.IsaString:
                        case IsaVariableIXLSimpleType.IsaDate:
                        case IsaVariableIXLSimpleType.IsaLreal:
                            // Types with no addressable integer bits (bool, time, real, string,
                            // date, lreal) set the error and leave TheWriteRequest untouched.
                            erreur = true;
                            break;
                        default:
                            // Debug.Assert fires only in debug builds; release builds still report
                            // the failure through erreur.
                            Debug.Assert(false, "Unknown bit variable type");
                            erreur = true;
                            break;
                    }
                }
                finally
                {
                    // Releases the cache lock on every path out of the try, including exceptions
                    // from the cache lookups or the casts.
                    if (TakenLockCache)
                        Monitor.Exit(lockCache);
                }
            }
            else
            {
                #region One element variables
                // Each case accepts only the exact boxed CLR type of the PLC type; e.g. an Int32
                // value sent to an IsaInt variable fails the 'is Int16' test and sets erreur, with
                // no numeric conversion tried.
                switch (((ZalveLiaDaAddressSpaceElement)(theOpcRequest.AddressSpaceElement)).IsaVarIXLSimpleType)
                {
                    case IsaVariableIXLSimpleType.IsaBool:			// bool type
                        if (((ValueData)(theOpcRequest.Value)).Data is bool)
                        {
                            TheWriteRequest.ValueBool = (bool)((ValueData)(theOpcRequest.Value)).Data;
                        }
                        else
                            erreur = true;
                        break;

                    case IsaVariableIXLSimpleType.IsaSint:			// 8 bits signed type
                        if (((ValueData)(theOpcRequest.Value)).Data is sbyte)
                        {
                            TheWriteRequest.ValueSbyte = (sbyte)((ValueData)(theOpcRequest.Value)).Data;
                        }
                        else
                            erreur = true;
                        break;

                    case IsaVariableIXLSimpleType.IsaUsint:			// 8 bits unsigned type
                        if (((ValueData)(theOpcRequest.Value)).Data is byte)
                        {
                            TheWriteRequest.ValueByte = (byte)((ValueData)(theOpcRequest.Value)).Data;
                        }
                        else
                            erreur = true;
                        break;

                    case IsaVariableIXLSimpleType.IsaInt:			// 16 bits signed type
                        if (((ValueData)(theOpcRequest.Value)).Data is Int16)
                        {
                            TheWriteRequest.ValueInt16 = (Int16)((ValueData)(theOpcRequest.Value)).Data;
                        }
                        else
                            erreur = true;
                        break;

                    case IsaVariableIXLSimpleType.IsaUint:			// 16 bits unsigned type
                        if (((ValueData)(theOpcRequest.Value)).Data is UInt16)
                        {
                            TheWriteRequest.ValueUInt16 = (UInt16)((ValueData)(theOpcRequest.Value)).Data;
                        }
                        else
                            erreur = true;
                        break;

                    case IsaVariableIXLSimpleType.IsaDint:			// 32 bits signed type
                        if (((ValueData)(theOpcRequest.Value)).Data is Int32)
                        {
                            TheWriteRequest.ValueInt32 = (Int32)((ValueData)(theOpcRequest.Value)).Data;
                        }
                        else
                            erreur = true;
                        break;

                    case IsaVariableIXLSimpleType.IsaLint:			// 64 bits signed type
                        if (((ValueData)(theOpcRequest.Value)).Data is Int64)
                        {
                            TheWriteRequest.ValueInt64 = (Int64)((ValueData)(theOpcRequest.Value)).Data;
                        }
                        else
                            erreur = true;
                        break;

                    case IsaVariableIXLSimpleType.IsaUlint:			// 64 bits unsigned type
                        if (((ValueData)(theOpcRequest.Value)).Data is UInt64)
                        {
                            TheWriteRequest.ValueUInt64 = (UInt64)((ValueData)(theOpcRequest.Value)).Data;
                        }
                        else
                            erreur = true;
                        break;
                    #region float_and_double
                    case IsaVariableIXLSimpleType.IsaReal:			// real type
                        // REAL takes only float; a value boxed as double, even 1.5, fails this
                        // test and sets erreur.
                        if (((ValueData)(theOpcRequest.Value)).Data is float)
                        {
                            TheWriteRequest.ValueFloat = (float)((ValueData)(theOpcRequest.Value)).Data;
                        }
                        else
                            erreur = true;
                        break;
                    case IsaVariableIXLSimpleType.IsaLreal:			// 64 bits real type
                        if (((ValueData)(theOpcRequest.Value)).Data is double)
                        {
                            TheWriteRequest.ValueDouble = (double)((ValueData)(theOpcRequest.Value)).Data;
                        }
                        else
                            erreur = true;
                        break;
                    #endregion

                    case IsaVariableIXLSimpleType.IsaString:		// String

                        if (((ValueData)(theOpcRequest.Value)).Data is string)
                        {
                            // The string is stored as given; no length limit or encoding step is
                            // applied here.
                            TheWriteRequest.ValueString = (string)((ValueData)(theOpcRequest.Value)).Data;
                        }
                        else
                            erreur = true;
                        break;

                    case IsaVariableIXLSimpleType.IsaTime:			// 4 bytes - unsigned long
                    // TIME and UDINT share the 32-bit unsigned field, so both accept only a UInt32
                    // value.
                    case IsaVariableIXLSimpleType.IsaUdint:			// 32 bits unsigned type
                        if (((ValueData)(theOpcRequest.Value)).Data is UInt32)
                        {
                            TheWriteRequest.ValueUInt32 = (UInt32)((ValueData)(theOpcRequest.Value)).Data;
                        }
                        else
                            erreur = true;
                        break;

                    case IsaVariableIXLSimpleType.IsaDate:			// 4 bytes - time_t (unsigned long)

                        if (((ValueData)(theOpcRequest.Value)).Data is DateTime)
                        {
                            // The DateTime's Kind is not checked or converted; its Ticks are used
                            // exactly as supplied.
                            DateTime dataAsLocalTime = (DateTime)((ValueData)(theOpcRequest.Value)).Data;
                            // Dates outside TIME_T_REF..TIME_T_MAX are rejected through erreur
                            // rather than clamped to the nearest limit.
                            if ((dataAsLocalTime >= TIME_T_REF) && (dataAsLocalTime <= TIME_T_MAX))
                            {
                                // conversion de la date vers un time_t
                                long timeSinceRef = dataAsLocalTime.Ticks;
                                timeSinceRef = timeSinceRef - TIME_T_REF.Ticks;		// DateTime constant is taken at UTC time
                                // Integer division drops parts of a second; e.g. a value 90.5
                                // seconds after TIME_T_REF is 905,000,000 ticks and becomes 90.
                                timeSinceRef = timeSinceRef / 10000000;		// convert 100 nanosecond to seconds
                                uint dataAstime_t = (uint)timeSinceRef;
                                TheWriteRequest.ValueUInt32 = dataAstime_t;
                            }
                            else
                                erreur = true;
                        }
                        else
                            erreur = true;
                        break;
                    default:
                        Debug.Assert(false, "Unknown variable type");

                        break;
                }
                #endregion
            }
            // TheWriteRequest is the only output; writeRequestList and the cache are only read.
            return erreur;
        }

        #endregion

        #region RSI Access

        /// <summary>
        /// This thread does not obtain a network client through the base class; any call here
        /// throws NotSupportedException.
        /// </summary>
        protected override IClient GetNetworkClient()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Likewise no connection provider is supplied by this thread; callers get
        /// NotSupportedException.
        /// </summary>
        protected override IConnectionProvider GetConnectionProvider()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Empty override: base-class calls to write a buffer through a connection provider have no
        /// effect in this thread.
        /// </summary>
        protected override void Write(IConnectionProvider connectionProvider, byte[] buffer, int offset, int size)
        {
        }

        /// <summary>
        /// Empty override: theRxHeader and the reader are left as they are.
        /// </summary>
        protected override void ReadHeaderFromNet(IConnectionProvider connectionProvider, BinaryReader br, IHeaderSerialization theRxHeader)
        {
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Name of the project file in download; the constructor starts it as 'None'.
        /// </summary>
        public string CurrentDownloadedProjectFileName
        {
            set
            {
                currentDownloadedProjectFileName = value;
            }
            get
            {
                return currentDownloadedProjectFileName;
            }
        }

        /// <summary>
        /// Starts at 0 in the constructor; plain field access with no locking of its own.
        /// </summary>
        public float CurrentDownloadedProjectFilePercent
        {
            set
            {
                currentDownloadedProjectFilePercent = value;
            }
            get
            {
                return currentDownloadedProjectFilePercent;
            }
        }

        /// <summary>
        /// Getter returns the Hashtable.Synchronized wrapper made in the constructor; the setter
        /// replaces it with whatever table is given, wrapped or not.
        /// </summary>
        public Hashtable CurrentDownloadedResourceFileNames
        {
            set
            {
                currentDownloadedResourceFileNames = value;
            }
            get
            {
                return currentDownloadedResourceFileNames;
            }
        }

        /// <summary>
        /// Same pattern as the file-name table: synchronized from the constructor until a setter
        /// call replaces it.
        /// </summary>
        public Hashtable CurrentDownloadedResourceFilePercents
        {
            set
            {
                currentDownloadedResourceFilePercents = value;
            }
            get
            {
                return currentDownloadedResourceFilePercents;
            }
        }

        /// <summary>
        /// Setter replaces the table the mode-change methods read; its values must stay boxed uint
        /// and cover every resource number passed to them.
        /// </summary>
        public Hashtable ResourceCapabilities
        {
            set
            {
                resourcesCapability = value;
            }
            get
            {
                return resourcesCapability;
            }
        }

        /// <summary>
        /// Read-only access to the DurationStats object the constructor creates.
        /// </summary>
        public DurationStats CommunicationStats
        {
            get
            {
                return messageDurationTime;
            }
        }

        /// <summary>
        /// Stores the connection settings, builds the one-entry address list handed to InitValue,
        /// then creates the per-resource tables and the wake-up event array; InitValue runs before
        /// those tables exist.
        /// </summary>
        public IsaComRsiThread(System.IO.Ports.SerialPort theSerialPort,
                               string theProjectName,
                               string theTargetName,
                               string theConfigName,
                               IsaComList inputListOfRequest,
                               Hashtable inputReadRequestQueues,
                               ReadRequestCache ReadAnswerCache,
                               Hashtable theLockCacheTable,
                               int minClientRefreshRate,
                               List<ResourceDescriptor> resInProject,
                               netParamRSI nwRSI,
                               bool isBigEndian,
                               ParamContainer theParams,
                               Isa5Loader theSymbolsLoader,
                               string configPassword,
                               ushort theRsiAddress)
        {
            #region Init data for this RSI server instance
            comSerial = theSerialPort;
            myRsiAddress = theRsiAddress;
            List<string> listOfParameters = new List<string>();
            // Address 0 keeps the single-target behaviour and passes the configured port; any
            // other address becomes 'RSIaddress<n>', e.g. 5 gives 'RSIaddress5'.
            if (theRsiAddress == 0)
            {
                //not using multidrop, keep compatibility with old system
                listOfParameters.Add(nwRSI.port);
            }
            else
            {
                listOfParameters.Add("RSIaddress" + theRsiAddress);
            }

            rsiParameter = nwRSI;
            targetName = theTargetName;
            theUserParams = theParams;
            projectName = theProjectName;
            #endregion

            #region Values init by InitValue
            // Compute the needed values for my RSI server instance
            // using the system settings
            ResourceDescriptor temp = new ResourceDescriptor();
            // A local descriptor carries only the config name and the address list into InitValue;
            // it is not kept after the call.
            temp.ConfigName = theConfigName;
            temp.IpAddresses = listOfParameters;
            InitValue(temp, theParams, inputListOfRequest, configPassword);
            #endregion

            #region Other init
            hideMessageBox = theParams.HideMessageBox;
            managementVariableActivate = theParams.ManagementVariable;
            resourcesInProject = resInProject;
            readAnswerCache = ReadAnswerCache;
            myLockCacheTable = theLockCacheTable;
            resourcesReadRequestQueue = inputReadRequestQueues;
            minimumClientRefreshRate = minClientRefreshRate;
            messageDurationTime = new DurationStats((uint)100);
            targetIsBigEndian = isBigEndian;
            mySymbolLoader = theSymbolsLoader;
            #region initial value of properties
            // Every per-resource table is presized to the resource count; the loop below fills
            // most of them, while resourcesRsiChannel and resourcesPouInfo stay empty in this
            // constructor.
            resourcesRsiChannel = new Hashtable(resInProject.Count);
            resourcesState = new Hashtable(resInProject.Count);
            resourcesLastState = new Hashtable(resInProject.Count);
            resourcesCommState = new Hashtable(resInProject.Count);
            resourcesLastCommState = new Hashtable(resInProject.Count);
            resourcesCacheEnabled = new Hashtable(resInProject.Count);
            resourcesName = new Hashtable(resInProject.Count);
            resourcesCrcMismatch = new Hashtable(resInProject.Count);
            resourcesCapability = new Hashtable(resInProject.Count);
            resourcesInfoCache = new Hashtable(resInProject.Count);
            resourcesCommError = new Hashtable(resInProject.Count);
            resourcesPasswordToSet = new Hashtable(resInProject.Count);
            resourcesAccessGranted = new Hashtable(resInProject.Count);
            resourcesKill = new Hashtable(resInProject.Count);
            resourcesLaunch = new Hashtable(resInProject.Count);
            resourcesStateChange = new Hashtable(resInProject.Count);
            resourcesLastConnectTry = new Hashtable(resInProject.Count);
            resourcesReadyToConnect = new Hashtable(resInProject.Count);
            resourcesHasMatchedVersion = new Hashtable(resInProject.Count);
            resourcesBreakpointList = new Hashtable(resInProject.Count);
            // Create PCI target properties
            resourcesPouInfo = new Dictionary<ushort, ReturnedValue<string>>(resInProject.Count);
            Hashtable h = new Hashtable(resInProject.Count);
            // Hashtable.Synchronized wraps the download progress tables so each single read or
            // write is serialized across threads.
            currentDownloadedResourceFileNames = Hashtable.Synchronized(h);
            Hashtable p = new Hashtable(resInProject.Count);
            currentDownloadedResourceFilePercents = Hashtable.Synchronized(p);
            // Both events start unsignalled and take the fixed slots 2 and 3 of myWakeupEvents.
            resKilledEvent = new ManualResetEvent(false);
            resCreatedEvent = new ManualResetEvent(false);
            currentDownloadedProjectFileName = "None";
            currentDownloadedProjectFilePercent = 0;
            #endregion
            // Load resources participating in the System
            TimeSpan refreshTime = new TimeSpan(0, 0, 0, 0, (int)500);
            // Each resource starts invalid and not connected, with every flag false except cache
            // enabled, capability 0, breakpoint list 'Unknown', last connect try now in UTC, and
            // an info cache given the 500 ms refreshTime; a duplicate ResNumber makes
            // Hashtable.Add throw ArgumentException.
            foreach (ResourceDescriptor item in resInProject)
            {
                resourcesState.Add(item.ResNumber, IsaResourceState.IsaResStateInvalid);
                resourcesLastState.Add(item.ResNumber, IsaResourceState.IsaResStateInvalid);
                resourcesCommState.Add(item.ResNumber, IsaCommunicationState.IsaComState_NOT_CONNECTED);
                resourcesLastCommState.Add(item.ResNumber, IsaCommunicationState.IsaComState_NOT_CONNECTED);
                resourcesName.Add(item.ResNumber, item.ResName);
                bool falseFlag = false;
                resourcesCrcMismatch.Add(item.ResNumber, falseFlag);
                resourcesHasMatchedVersion.Add(item.ResNumber, falseFlag);
                resourcesCommError.Add(item.ResNumber, falseFlag);
                resourcesPasswordToSet.Add(item.ResNumber, falseFlag);
                resourcesAccessGranted.Add(item.ResNumber, falseFlag);
                resourcesKill.Add(item.ResNumber, falseFlag);
                resourcesLaunch.Add(item.ResNumber, falseFlag);
                resourcesStateChange.Add(item.ResNumber, falseFlag);
                resourcesReadyToConnect.Add(item.ResNumber, falseFlag);
                bool trueFlag = true;
                resourcesCacheEnabled.Add(item.ResNumber, trueFlag);
                uint noCapability=0;
                // Stored as uint so the (uint) unboxing in the mode-change methods succeeds; a
                // boxed int 0 would fail that cast.
                resourcesCapability.Add(item.ResNumber,noCapability);
                string cpy = "Unknown";
                resourcesBreakpointList.Add(item.ResNumber, cpy);
                resourcesLastConnectTry.Add(item.ResNumber, DateTime.UtcNow);
                ResourceInfoCache theResInfoCache = new ResourceInfoCache(refreshTime);
                resourcesInfoCache.Add(item.ResNumber, theResInfoCache);
            }
            // Prepare event for WaitForMultipleObject
            int i = 4;
            // Four fixed slots plus one per resource; e.g. 3 resources give 7 events.
            i = i + resourcesInProject.Count;

            // Slots: 0 for new OPC requests, 1 for the stop request, 2 for resource killed, 3 for
            // resource created, then one per read request queue.
            myWakeupEvents = new ManualResetEvent[i];
            myWakeupEvents[0] = opcRequestVarList.NotEmptyEvent;
            myWakeupEvents[1] = opcRequestVarList.StopThreadEvent;
            myWakeupEvents[2] = resKilledEvent;
            myWakeupEvents[3] = resCreatedEvent;
            i = 4;
            // Queue events fill slots from 4 in Hashtable enumeration order, which need not match
            // resource order; more queues than resources would overrun the array, and fewer leave
            // trailing slots null.
            ICollection c = resourcesReadRequestQueue.Values;
            foreach (ReadRequestList item in c)
            {
                myWakeupEvents[i] = item.NotEmptyEvent;
                i++;
            }
            // Event descriptions are loaded for the culture code from the user parameters.
            myEventDescriptor = new EventDescriptorFile(theParams.CultureCode);
            #endregion
        }

        public uint GetVaMax(ushort theResourceNumber)
        {
            // Returns 0 when no descriptor exists for the resource number, so 0 also stands for an
            // unknown resource.
            ResourceDescriptor item = GetResourceDescriptor(theResourceNumber);
            if (item != null)
            {
                return item.MaxVA;
            }
            else
            {
                return 0;
            }
        }
        #endregion
    }
}
