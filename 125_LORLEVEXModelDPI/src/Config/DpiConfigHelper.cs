/*
 * Builds DPI configuration data for one port and reads it back. TryGetCurrent is the core: it
 * takes the ordered data pieces from the port's download adapters and merges them into the byte
 * layout of the blocks already held in Manager.OrderDependentBlocks. Pieces the device already has
 * keep their byte positions, and leftover pieces are packed into new 64-byte blocks behind two
 * header blocks. GetCurrentModuleDownloadAsCip and TryAssembleBlockData build on that result.
 * TryParseCipMessages goes the other way and turns CIP messages back into parsed pieces, and
 * TryApply routes parsed data to the matching real or virtual port, where the upload adapters take
 * it. Dual-port and node loads recurse into the config helpers of sibling ports, and all state is
 * read through the owner given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    /// Its only field is the owner reference, so every result comes from the device info, port,
    /// node and stored blocks that the owner exposes at the time of the call.
    /// </summary>
    internal class DpiConfigHelper : IDpiConfigHelper
    {
        private IDpiConfigClass m_owner;

        /// <summary>
        /// Every member reads the port, device info, node and stored config through this property.
        /// </summary>
        public IDpiConfigClass Manager
        {
            get { return m_owner; }
        }

        public DpiConfigHelper(IDpiConfigClass owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// Header one carries the total block count, the port's id and series number, the fixed
        /// value 1, the rating code and the file name. Header two carries the family text, whether
        /// the data is real or virtual, and the port number. For a virtual device it also carries
        /// the id and series number of the node's port keyed 0; for a real device those become an
        /// all-zero id and 0.
        /// </summary>
        public void GetHeaderBlocksForModule(ushort numberOfBlocks, string fileName, out DpiConfigHeaderBlockOne first, out DpiConfigHeaderBlockTwo second)
        {
            var ratings = Manager.Owner.RatingTable;
            // Stays 0 when the port has no supported rating table, so the header still gets a
            // value.
            uint tableRatingCode = 0;
            if (ratings.IsSupported)
            {
                tableRatingCode = ratings.RatingManagement.Data.Value.RatingCode;
            }

            first = new DpiConfigHeaderBlockOne(
                numberOfBlocks,
                Manager.Port.BasicId,
                Manager.DeviceInfo.SeriesNumber.Default.Value,
                1,
                tableRatingCode,
                Guid.Empty,
                fileName
                );
            second = new DpiConfigHeaderBlockTwo(
                Manager.DeviceInfo.FamilyText,
                Manager.IsVirtualDevice ? DpiConfigSourceType.VirtualData : DpiConfigSourceType.RealData,
                Manager.Port.Number,
                0,
                Manager.IsVirtualDevice ? Manager.Node.Ports[0].BasicId : new DpiId(new Version(), default(DraroVioBrandCode), 0, 0, 0, new Version()),
                Manager.IsVirtualDevice ? Manager.Node.Ports[0].Real.DeviceInfo.SeriesNumber.Default.Value : (byte)0,
                Manager.DeviceInfo.ConfigText
                );
        }

        /// <summary>
        /// Returns the full block set (headers at 0 and 1, data from 2) plus the pieces in download
        /// order. prefixDownloadWithResetToDefaults tells the caller to send reset-to-defaults as a
        /// separate message first. downloadDefaultDataToo mirrors the catalog's
        /// ExcludeResetToDefault option. The out values are set first so they are defined on every
        /// early return and on the exception path.
        /// </summary>
        public Response<DpiConfigBlockData> TryGetCurrent(string fileName, TaskUserInput userInput, out List<DpiConfigDataPieceDownload> downloadPieces, out bool prefixDownloadWithResetToDefaults, out bool downloadDefaultDataToo)
        {
            downloadPieces = null;
            prefixDownloadWithResetToDefaults = false;
            downloadDefaultDataToo = false;
            try
            {
                // A null input is replaced so the missing-data prompt below can still be requested
                // without a null check.
                if (userInput.IsNull())
                {
                    userInput = new TaskUserInput();
                }

                // With this option set, the flag is passed to every adapter and no
                // reset-to-defaults piece is added or requested below.
                var excludeResetToDefaults = Manager.DeviceInfo.CatalogData.DownloadOptions.HasFlag(DpiXmlLoadOptions.ExcludeResetToDefault);
                downloadDefaultDataToo = excludeResetToDefaults;

                downloadPieces = new List<DpiConfigDataPieceDownload>();

                // Only this piece's location is used, as the marker that the packing loop treats
                // as an empty slot and skips.
                var resetToDefaults = DpiConfigDataPiece.GetDefault();
                var parsedPieces = new List<DpiConfigDataPieceDownload>();
                // Slot 0 is a placeholder; in the from-scratch case it may be replaced by the
                // reset-to-defaults piece so that reset is packed before any data.
                parsedPieces.Add(new DpiConfigDataPieceDownload());
                DpiConfigParsedData data = Manager.OrderDependentData;
                // Pieces are appended adapter by adapter in the adapters' order; an adapter
                // returning null adds nothing.
                foreach (var adapter in Manager.DeviceInfo.DownloadPort.DownloadAdapters)
                {
                    // get the ordered set of data pieces
                    var currentPieces = adapter.GetDownloadData(data, excludeResetToDefaults);
                    if (currentPieces.IsNotNull())
                    {
                        parsedPieces.AddRange(currentPieces);
                    }
                }

                // get all the existing data pieces
                var response = DpiConfigParsedData.TryParseDataPlacement(Manager.OrderDependentBlocks);
                // A failure to read where pieces sit in the existing blocks ends the method with
                // that failure.
                if (!response.Result.IsSuccess())
                {
                    return new Response<DpiConfigBlockData>(response);
                }

                // we will need to re-create the blocks
                var blocks = new List<DpiConfigBlock>();
                // The two header slots are filled only at the end, because header one needs the
                // final block count.
                blocks.Add(null); // header 1
                blocks.Add(null); // header 2

                bool foundResetToDefaults;

                // A non-empty placement means the existing block layout is reused; otherwise all
                // blocks are built from the parsed pieces.
                if (response.Data.Count > 0)
                {
                    // turn this into a good lookup thing

                    // turn the list into a list we can sort by location -- we need to keep track of the index from the 'parsed' list
                    var queue = new List<Tuple<DpiConfigDataPieceDownload, int>>();
                    foundResetToDefaults = false;
                    // Each piece is paired with its index in parsedPieces so that, after sorting,
                    // a matched piece can still be blanked in the unsorted list.
                    for (int i = 0; i < parsedPieces.Count; i++)
                    {
                        queue.Add(new Tuple<DpiConfigDataPieceDownload, int>(parsedPieces[i], i));
                    }
                    // Sorted by location so the binary search below can find a device location
                    // among the adapter pieces.
                    queue.MergeSort((x, y) => x.Item1.Location.CompareTo(y.Item1.Location));

                    // build arrays of the data we found in the blocks
                    var dataBytes = new List<List<byte>>();
                    // Existing data blocks (from index 2) are copied into editable byte lists;
                    // dataBytes[k] holds block number k+2, which is why the write below subtracts
                    // 2.
                    for (int i = 2; i < Manager.OrderDependentBlocks.Blocks.Count; i++)
                    {
                        dataBytes.Add(new List<byte>(Manager.OrderDependentBlocks.Blocks[i].Data));
                    }

                    foreach (var pieceInBlock in response.Data)
                    {
                        // A negative byte index marks data with no fixed position inside a block,
                        // which this rebuild cannot place, so the whole operation fails.
                        if (pieceInBlock.ByteIndex < 0)
                        {
                            return
                                new Response<DpiConfigBlockData>(
                                    new Result(
                                        "Fenced data is not supported in the fixed config blocks",
                                        String.Empty,
                                        Resources.BadConfigBlock_Message
                                        )
                                    );
                        }

                        // check for reset to default
                        if (DpiConfigHelper.IsResetToDefaults(pieceInBlock.Location))
                        {
                            // remember for later
                            foundResetToDefaults = true;

                            // prepend download
                            var item = new DpiConfigDataPieceDownload(pieceInBlock.Location, pieceInBlock.Data, Resources.DownloadingResetToDefaults, String.Format(CultureInfo.CurrentCulture, Resources.CantWriteResetToDefaults, Manager.Port.Number), String.Empty);
                            item.PrependErrorInfo.Causes.Add(Resources.CantWriteResetToDefaults_Cause1);
                            // The reset piece found in the device blocks is queued for download
                            // with the device's own bytes and its own progress and error text; its
                            // bytes in the copied block stay untouched.
                            downloadPieces.Add(item);

                            // It is not looked up among the adapter pieces, and it sets the flag
                            // that later stops a separate reset message from being requested.
                            continue;
                        }

                        // find our item in the place we want
                        var i = queue.BinarySearch(item => pieceInBlock.Location.CompareTo(item.Item1.Location));

                        // set i to the FIRST value we want (go back for duplicates)
                        // not the most efficient, but 'not common'
                        while (i > 0)
                        {
                            // The search may land on any of several equal locations; this walks
                            // back to the first. For example, with queue locations [A, B, B, B, C]
                            // and a hit at 3, the loop stops at 1. A negative (not found) index
                            // skips the loop.
                            if (queue[i - 1].Item1.Location.Equals(pieceInBlock.Location))
                            {
                                i--;
                                // loop...
                            }
                            else
                            {
                                break;
                            }
                        }


                        // check if we didn't find it
                        if (i < 0)
                        {
                            // A location stored in the device blocks has no matching adapter
                            // piece, so the user is shown OK/Cancel with Cancel as the default.
                            var result = new Result("Some required data was not provided by the data model", Resources.NotEnoughData, string.Format(CultureInfo.CurrentCulture, Resources.MissingConfigData_Message, pieceInBlock.Location.ClassNumber, pieceInBlock.Location.InstanceNumber, pieceInBlock.Location.AttributeNumber), null, Resources.MissingConfigData_Solution1.ToEnumerable());

                            var buttons = new List<MessageInputButtonData>()
                            {
                                new MessageInputButtonData(MessageInputButtons.OK),
                                new MessageInputButtonData(MessageInputButtons.Cancel){IsDefault = true, IsCancel = true}
                            };

                            var errMessage = new ErrorMessage(result, buttons);
                            // If input cannot be requested the error is returned; any answer but
                            // OK returns a cancel result.
                            if (!userInput.RequestInput(errMessage))
                            {
                                return new Response<DpiConfigBlockData>(result);
                            }
                            else
                            {
                                if (errMessage.Response != MessageInputButtons.OK)
                                {
                                    return new Response<DpiConfigBlockData>(Result.GetCancelResult());
                                }
                            }

                            // we will download the data we have now, it will be done 'piecemeal' automatically
                            downloadPieces.Add(new DpiConfigDataPieceDownload(pieceInBlock.Location, pieceInBlock.Data));

                            continue;
                        }

                        // we want index 'i'
                        var found = queue[i].Item1;

                        // make sure we it the same length as what's in the device
                        // if it is, put the data in the block
                        if (found.Data.Count == pieceInBlock.Data.Count)
                        {
                            // Same length: the adapter's bytes overwrite the device's bytes in
                            // place. For example, ByteIndex 10 with 3 bytes writes positions 10,
                            // 11 and 12 of that block.
                            for (int j = 0; j < found.Data.Count; j++)
                            {
                                dataBytes[pieceInBlock.Block.BlockNumber - 2][pieceInBlock.ByteIndex+j] = found.Data[j];
                            }

                            // The matched entry in parsedPieces is then replaced by an empty piece
                            // so the packing loop below does not place it a second time.
                            downloadPieces.Add(found);

                            // and erase the found item
                            parsedPieces[queue[i].Item2] = new DpiConfigDataPieceDownload();
                        }
                        else
                        {
                            // A length change would shift every later byte in the fixed block, so
                            // the rebuild stops with an error.
                            return
                                new Response<DpiConfigBlockData>(
                                    new Result(
                                        "data in the fixed block is a different length than the data model has.",
                                        String.Empty,
                                        Resources.BadConfigBlock_Message)
                                    );
                        }

                    }

                    // add blocks in
                    foreach (var item in dataBytes)
                    {
                        // Rebuilt blocks are numbered by their position in the list, starting at 2
                        // after the header slots.
                        blocks.Add(new DpiConfigBlock((ushort)blocks.Count, item));
                    }

                    // The device blocks had no reset piece, so unless the option excludes it the
                    // caller must send reset-to-defaults separately before the data.
                    if (!foundResetToDefaults && !excludeResetToDefaults)
                    {
                        prefixDownloadWithResetToDefaults = true;
                    }
                }
                else
                {
                    // make the blocks from scratch
                    if (!excludeResetToDefaults)
                    {
                        // From scratch: with ResetInIndividualMessage the reset goes as its own
                        // message. Otherwise the reset piece takes slot 0 and is packed first.
                        // With reset excluded, slot 0 stays an empty placeholder.
                        prefixDownloadWithResetToDefaults = Manager.DeviceInfo.CatalogData.DownloadOptions.HasFlag(DpiXmlLoadOptions.ResetInIndividualMessage);
                        if (!prefixDownloadWithResetToDefaults)
                        {
                            parsedPieces[0] = GetResetToDefaults();
                        }
                    }
                }

                // Put everything into fixed config blocks
                var id = new DpiConfigId();
                // The pieces that remain (adapter pieces not placed above) are packed in list
                // order. id holds the previous piece's location so GetDataForBlock can encode each
                // piece relative to what precedes it in the same block.
                var blockData = new List<byte>();
                foreach (var piece in parsedPieces)
                {
                    // skip empty items
                    if (piece.Location.Equals(resetToDefaults.Location))
                    {
                        continue;
                    }

                    // Each placeholder or matched slot has been skipped by this point; the
                    // remaining piece is encoded against the previous location.
                    var currentData = piece.GetDataForBlock(id);

                    // is this new location too far from the last one to put in this block?
                    // or is the new data so long it won't fit in a block by itself?
                    if ((blockData.Count + currentData.Count > 64))
                    {
                        // Adding this piece would pass 64 bytes, so the current block is
                        // zero-padded to 64 and closed. For example, with 50 bytes buffered and a
                        // 20-byte piece, 14 zeros are added and the piece is re-encoded against a
                        // fresh id at the start of a new block.
                        while (blockData.Count < 64)
                        {
                            blockData.Add(0);
                        }

                        // start a new block
                        blocks.Add(new DpiConfigBlock((ushort)blocks.Count, blockData));
                        blockData.Clear();

                        // get the new data from this piece
                        currentData = piece.GetDataForBlock(new DpiConfigId());
                    }

                    // Even at the start of a block the piece needs more than 64 bytes, so it can
                    // never fit and the method fails.
                    if (currentData.Count > 64)
                    {
                        return
                            new Response<DpiConfigBlockData>(
                                new Result(
                                    "data model provided data that is too long to fit in a config block",
                                    String.Empty,
                                    Resources.BadConfigBlock_Message
                                    )
                                );
                    }

                    // if we're here, we added the data to the blocks collection
                    blockData.AddRange(currentData);
                    // Packed pieces follow, in packing order, any pieces queued while reusing the
                    // device layout.
                    downloadPieces.Add(piece);
                    id = piece.Location;
                }

                // The last partial block is padded to 64 bytes and added; an empty buffer adds no
                // block.
                if (blockData.Count > 0)
                {
                    while (blockData.Count < 64)
                    {
                        blockData.Add(0);
                    }
                    // start a new block
                    blocks.Add(new DpiConfigBlock((ushort)blocks.Count, blockData));
                }

                // make the header blocks

                if ((blocks.Count > ushort.MaxValue))
                {
                    // Block numbers and header one's block count are ushort, so a larger count
                    // cannot be described.
                    return new Response<DpiConfigBlockData>(new Result("too many blocks assembled to download", Resources.TooMuchInformation, Resources.TooManyBlocks_Message));
                }

                // use the file name or the node name 
                if (String.IsNullOrEmpty(fileName))
                {
                    // With no file name given, the port's user text is used if it is non-empty and
                    // encodable as West European; otherwise the family text is used.
                    fileName = Manager.DeviceInfo.UserText.Data.Value;
                    if (String.IsNullOrEmpty(fileName) || !OtherEncoding.WestEurope.MeetsEncoding(fileName))
                    {
                        fileName = Manager.DeviceInfo.FamilyText;
                    }
                }

                DpiConfigHeaderBlockOne header1;
                DpiConfigHeaderBlockTwo header2;
                // Called only after all data blocks exist, so the count passed in includes the two
                // header slots.
                GetHeaderBlocksForModule((ushort)blocks.Count, fileName, out header1, out header2);

                // Header one is assembled as block 0 and header two as block 1; a failure in
                // either is returned.
                var assemble = header1.TryAssemble(0);
                if (!assemble.Result.IsSuccess())
                {
                    return new Response<DpiConfigBlockData>(assemble);
                }
                blocks[0] = assemble.Data;

                assemble = header2.TryAssemble(1);
                if (!assemble.Result.IsSuccess())
                {
                    return new Response<DpiConfigBlockData>(assemble);
                }
                blocks[1] = assemble.Data;

                // The returned timestamp is the one from assembling header two.
                return new Response<DpiConfigBlockData>(new DpiConfigBlockData(blocks), assemble.ReceiveTimeStamp);

            }
            catch (Exception e)
            {
                // Any exception becomes a failed response; the out list may already hold some
                // pieces at that point.
                return new Response<DpiConfigBlockData>(e.GetAsResult());
            }
        }

        /// <summary>
        /// Message order is fixed: an optional reset-to-defaults, then either the single data
        /// pieces or the data blocks, then any extra messages from the adapters.
        /// </summary>
        public List<CipMessage> GetCurrentModuleDownloadAsCip(TaskToken token, DpiDownloadOptions options)
        {
            // Piecemeal is used if either the manager or the options ask for it.
            var doPiecemeal = Manager.IsPiecemealDownload || options.HasFlag(DpiDownloadOptions.Piecemeal);

            List<DpiConfigDataPieceDownload> dataToDownload;
            bool prefixResetToDefaults;
            bool downloadDefaultDataToo;
            var current = TryGetCurrent(String.Empty, token.UserInput, out dataToDownload, out prefixResetToDefaults, out downloadDefaultDataToo);
            // The result is handed to the token before current.Data and the out values are used
            // below.
            token.ThrowIfEnding(current.Result);

            // now go through the pieces and create the appropriate CIP messages
            var messagePieces = new List<CipMessage>();

            if (prefixResetToDefaults)
            {
                // The separate reset uses the port's default NVS write command, as built by
                // GetResetToDefaults.
                var item = GetResetToDefaults();
                messagePieces.Add(CipDpiMessageConverter.ConvertDpiToCip_ConnectedToPort(item.GetAsMessage(Manager.Owner)));
            }

            if (doPiecemeal)
            {
                // Piecemeal sends each piece, in TryGetCurrent's download order, as its own
                // message.
                messagePieces.AddRange(dataToDownload.Select(p => CipDpiMessageConverter.ConvertDpiToCip_ConnectedToPort(p.GetAsMessage(Manager.Owner))));
            }
            else
            {
                // Otherwise only the data blocks are written; the two header blocks are built but
                // not sent.
                for (int i = 2; i < current.Data.Blocks.Count; i++) // don't bother with header blocks
                {
                    var cipMessage = ConfigBlockDpiAdapter.MessageWriteConfigBlock(Manager.Port.Number, Manager.IsVirtualDevice, 1, current.Data.Blocks[i]);
                    messagePieces.Add(CipDpiMessageConverter.ConvertDpiToCip_ConnectedToPort(cipMessage));
                }
            }

            // add extra download as CIP too...

            foreach (var adapter in Manager.DeviceInfo.DownloadPort.DownloadAdapters.OfType<IDownloadExtraAdapter>())
            {
                // Each extra message must be either CIP (passed through) or DPI (converted); any
                // other type throws and no list is returned.
                var extra = adapter.GetExtraDownload(false);
                if (!extra.IsNull())
                {
                    foreach (var extraMessage in extra)
                    {
                        var cip = extraMessage as CipMessage;
                        if (cip.IsNotNull())
                        {
                            messagePieces.Add(cip);
                        }
                        else
                        {
                            var dpi = extraMessage as DpiMessage;
                            if (dpi.IsNotNull())
                            {
                                messagePieces.Add(CipDpiMessageConverter.ConvertDpiToCip_ConnectedToPort(dpi));
                            }
                            else
                            {
                                throw new NotSupportedException("unsupported message type - cannot download");
                            }
                        }
                    }
                }
            }

            return messagePieces;
        }

        /// <summary>
        /// CIP messages that cannot be converted to DPI are handed back through
        /// unparsedCipMessages. Consecutive config-block writes are gathered into one run and
        /// parsed together. Any other message first flushes the pending run and then becomes a
        /// single piece, so the order of the input is kept.
        /// </summary>
        public Response<DpiConfigParsedSet> TryParseCipMessages(IEnumerable<CipMessage> messages, out List<CipMessage> unparsedCipMessages)
        {
            var dpiMessages = CipDpiMessageConverter.ConvertCipToDpi_ConnectedToPort(messages, Manager.Port.Number, out unparsedCipMessages);

            var pieces = new List<DpiConfigDataPiece>();
            var blocks = new List<DpiConfigBlock>();
            // This template message is used only for its class and attribute numbers, which
            // identify config-block messages.
            var blockAttribute = ConfigBlockDpiAdapter.MessageReadConfigBlock(0, false, 0, 0);
            foreach (var dpiMessage in dpiMessages)
            {
                if ((dpiMessage.ClassNumber == blockAttribute.ClassNumber) && (dpiMessage.AttributeNumber == blockAttribute.AttributeNumber))
                {
                    // Each block message's service data is parsed from its first byte; one bad
                    // block fails the whole parse.
                    var byteIndex = 0;
                    var block = ConfigBlockDpiAdapter.TryParseConfigBlockData(dpiMessage.ServiceData, ref byteIndex);
                    if (!block.Result.IsSuccess())
                    {
                        return new Response<DpiConfigParsedSet>(block.Result);
                    }
                    blocks.Add(block.Data);
                }
                else
                {
                    // if we had some blocks, we need to parse them now
                    if (blocks.Count > 0)
                    {
                        // A failed run is logged with the module id, port number and virtual flag
                        // before it is returned.
                        var pieceInBlocks = DpiConfigParsedData.TryParseConfigDataBlocks(new DpiConfigBlockData(blocks));
                        if (!pieceInBlocks.Result.IsSuccess())
                        {
                            pieceInBlocks.Result.AppendLog(String.Format(CultureInfo.InvariantCulture, "Unable to load data for: {0}, port #{1} virtual={2}", Manager.Owner.ModuleId, Manager.PortNumber, Manager.IsVirtualDevice));
                            return new Response<DpiConfigParsedSet>(pieceInBlocks.Result);
                        }
                        pieces.AddRange(pieceInBlocks.Data);
                        blocks.Clear();
                    }

                    pieces.Add(new DpiConfigDataPiece(dpiMessage));
                }
            }
            // A run of blocks at the end of the input has no following message to flush it, so it
            // is parsed here.
            if (blocks.Count > 0)
            {
                var pieceInBlocks = DpiConfigParsedData.TryParseConfigDataBlocks(new DpiConfigBlockData(blocks));
                if (!pieceInBlocks.Result.IsSuccess())
                {
                    pieceInBlocks.Result.AppendLog(String.Format(CultureInfo.InvariantCulture, "Unable to load data for: {0}, port #{1} virtual={2}", Manager.Owner.ModuleId, Manager.PortNumber, Manager.IsVirtualDevice));
                    return new Response<DpiConfigParsedSet>(pieceInBlocks.Result);
                }
                // The header blocks in the result come from the port's current order-dependent
                // data, not from the messages, and the timestamp is the current UTC time.
                pieces.AddRange(pieceInBlocks.Data);
            }

            // GOTCHA: no need to make space for the "OtherData" location because devices added don't know about it either
            // ideally, DPI modules will not have an "OtherData" field...
            return new Response<DpiConfigParsedSet>(new DpiConfigParsedSet(new DpiConfigParsedData(Manager.OrderDependentData.HeaderBlock1, Manager.OrderDependentData.HeaderBlock2, pieces).ToEnumerable()),DateTime.UtcNow);
        }

        /// <summary>
        /// Returns one block set whose shape depends on type: a single port's blocks, a port's real
        /// blocks followed by its virtual blocks, or all node ports under two node-level headers.
        /// </summary>
        public Response<DpiConfigBlockData> TryAssembleBlockData(DpiConfigLoadType type, String fileName, Boolean excludeResetToDefaults, TaskToken token)
        {
            // An empty file name falls back to the user text when it is non-empty, encodable as
            // West European and at most 16 characters; otherwise the family text is used.
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = Manager.DeviceInfo.UserText.Data.Value;
                if (string.IsNullOrEmpty(fileName) || !OtherEncoding.WestEurope.MeetsEncoding(fileName) || fileName.Length > 16)
                {
                    fileName = Manager.DeviceInfo.FamilyText;
                }
            }
            else
            {
                // A given file name is never shortened or replaced; a name over 16 characters or
                // one not encodable as West European fails the call.
                if (fileName.Length > 16)
                {
                    return new Response<DpiConfigBlockData>(new Result("provided config blocks file name is too long", String.Empty, String.Format(CultureInfo.CurrentCulture, Resources.StringTooLong_Message, 16)));
                }
                else if (!OtherEncoding.WestEurope.MeetsEncoding(fileName))
                {
                    return new Response<DpiConfigBlockData>(new Result("provided config blocks file name cannot be encoded as West European", String.Empty, Resources.BadCharacter_Message));
                }
            }

            switch (type)
            {
                case DpiConfigLoadType.RealData:
                case DpiConfigLoadType.VirtualData:
                    // The requested type must match whether this port is real or virtual.
                    if (type == DpiConfigLoadType.RealData && Manager.IsVirtualDevice)
                    {
                        return new Response<DpiConfigBlockData>(new Result("assembling real data for a virtual device", String.Empty, Resources.ConfigRealVirt_Message));
                    }
                    if (type == DpiConfigLoadType.VirtualData && Manager.IsRealDevice)
                    {
                        return new Response<DpiConfigBlockData>(new Result("assembling virtual data for a real device.", String.Empty, Resources.ConfigRealVirt_Message));
                    }

                    List<DpiConfigDataPieceDownload> downloadPieces;
                    bool prependReset, prependDefaults;
                    // Only the block set is returned; the download pieces and reset flags from
                    // TryGetCurrent are discarded.
                    return TryGetCurrent(fileName, token.UserInput, out downloadPieces, out prependReset, out prependDefaults);

                case DpiConfigLoadType.DualPort:
                    DpiConfigBlockData real = null, virt = null;
                    // Dual port needs both a real and a virtual side on this port.
                    if ((Manager.Port.Real == null) || (Manager.Port.Virtual == null))
                    {
                        return new Response<DpiConfigBlockData>(new Result("dual port requested on a 'single' port.", String.Empty, Resources.ConfigNoDual_Message));
                    }

                    var tryReal = Manager.Port.Real.Config.ConfigHelper.TryAssembleBlockData(DpiConfigLoadType.RealData, fileName, excludeResetToDefaults, token);
                    if (!tryReal.Result.IsSuccess())
                    {
                        return tryReal;
                    }
                    real = tryReal.Data;

                    var tryVirt = Manager.Port.Virtual.Config.ConfigHelper.TryAssembleBlockData(DpiConfigLoadType.VirtualData, fileName, excludeResetToDefaults, token);
                    if (!tryVirt.Result.IsSuccess())
                    {
                        return tryVirt;
                    }
                    virt = tryVirt.Data;

                    // Each side contributes its own two headers, so the result is real headers and
                    // data followed by virtual headers and data.
                    var allBlocks = new List<DpiConfigBlock>(real.Blocks);
                    allBlocks.AddRange(virt.Blocks);

                    return new Response<DpiConfigBlockData>(new DpiConfigBlockData(allBlocks), tryVirt.ReceiveTimeStamp);

                case DpiConfigLoadType.NodeLoad:
                    // Create the header
                    var blocks = new List<DpiConfigBlock>();
                    blocks.Add(null);
                    blocks.Add(null);

                    foreach (var port in Manager.Node.Ports.Values)
                    {
                        if (port.Real.IsNotNull())
                        {
                            // An empty file name lets each port choose its own name from its user
                            // or family text.
                            var cfg = port.Real.Config.ConfigHelper.TryAssembleBlockData(DpiConfigLoadType.RealData, String.Empty, excludeResetToDefaults, token);
                            if (!cfg.Result.IsSuccess())
                            {
                                return cfg;
                            }
                            blocks.AddRange(cfg.Data.Blocks);
                        }
                        if (port.Virtual.IsNotNull())
                        {
                            var cfg = port.Virtual.Config.ConfigHelper.TryAssembleBlockData(DpiConfigLoadType.VirtualData, String.Empty, excludeResetToDefaults, token);
                            if (!cfg.Result.IsSuccess())
                            {
                                return cfg;
                            }
                            blocks.AddRange(cfg.Data.Blocks);
                        }
                    }
                    // The node header counts every block, including its own two headers and each
                    // port's headers; apart from the brand code, the id is zeroed.
                    var header1 = new DpiConfigHeaderBlockOne((ushort)blocks.Count, new DpiId(new Version(), Manager.Port.BasicId.BrandCode, 0, 0, 0, new Version()), 0, 0, (uint)0, Guid.Empty, fileName);
                    var result = header1.TryAssemble(0);
                    if (!result.Result.IsSuccess())
                    {
                        return new Response<DpiConfigBlockData>(result);
                    }
                    blocks[0] = result.Data;

                    // Header two marks the data as a node load for this port number, with an empty
                    // family text and config text and an all-zero id.
                    var header2 = new DpiConfigHeaderBlockTwo(String.Empty, DpiConfigSourceType.NodeLoadData, Manager.Port.Number, 0, new DpiId(new Version(), default(DraroVioBrandCode), 0, 0, 0, new Version()), 0, String.Empty);
                    result = header2.TryAssemble(1);
                    if (!result.Result.IsSuccess())
                    {
                        return new Response<DpiConfigBlockData>(result);
                    }
                    blocks[1] = result.Data;

                    return new Response<DpiConfigBlockData>(new DpiConfigBlockData(blocks), result.ReceiveTimeStamp);
            }
            // Reached only for a load type that no case above handles.
            throw new ArgumentOutOfRangeException("type", "type must be a legal source type");
        }

        /// <summary>
        /// Routes parsed data to the port it belongs to. Real or virtual data is applied here when
        /// this port has that kind, otherwise it is forwarded to the matching sibling port's
        /// helper. A missing sibling is an error, and node loads are not supported.
        /// </summary>
        public Result TryApply(DpiConfigParsedSet data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            switch (data.LoadType)
            {
                case DpiConfigLoadType.NodeLoad:
                    return new NotSupportedException().GetAsResult();

                case DpiConfigLoadType.RealData:
                    if (Manager.DeviceInfo.IsRealDevice)
                    {
                        return ApplyToCurrent(data.DataStores[0], utcTimeStamp, updater);
                    }
                    else
                    {
                        var realModule = Manager.Port.Real;
                        if (realModule.IsNull())
                        {
                            return new ArgumentOutOfRangeException("data", "data is for real port, but was applied to host-only port.").GetAsResult();
                        }
                        return realModule.Config.ConfigHelper.TryApply(data, utcTimeStamp, updater);
                    }

                case DpiConfigLoadType.VirtualData:
                    if (Manager.DeviceInfo.IsVirtualDevice)
                    {
                        return ApplyToCurrent(data.DataStores[0], utcTimeStamp, updater);
                    }
                    else
                    {
                        var virtualModule = Manager.Port.Virtual;
                        if (virtualModule.IsNull())
                        {
                            return new ArgumentOutOfRangeException("data", "data is for virtual port, but was applied to real-only port.").GetAsResult();
                        }
                        return virtualModule.Config.ConfigHelper.TryApply(data, utcTimeStamp, updater);
                    }

                // Both stores must be present; each is wrapped in its own set and routed again
                // through this switch.
                case DpiConfigLoadType.DualPort:
                    // NOTE: data is an array of Parsed sets in piecemeal arrangement
                    if (data.DataStores.Count != 2)
                    {
                        return new ArgumentException("data is DualPort, but does not have two sub-stores").GetAsResult();
                    }

                    for (int i = 0; i < 2; i++)
                    {
                        var piece = new DpiConfigParsedSet(data.DataStores[i].ToEnumerable());
                        var t1 = TryApply(piece, utcTimeStamp, updater);
                        // The first failure stops the loop, so a failure on the second store
                        // leaves the first store already applied.
                        if (!t1.IsSuccess())
                        {
                            return t1;
                        }
                    }
                    return Result.GetSuccessResult();

                case DpiConfigLoadType.Unknown:
                default:
                    return new ArgumentOutOfRangeException("data", "data has unknown content").GetAsResult();
            }
        }

        /// <summary>
        /// Checks that the id stored in the parsed data is compatible with this module's id. The
        /// data is then given to every upload adapter as config NVS data. An exception from any
        /// adapter ends the loop and is returned as a result.
        /// </summary>
        private Result ApplyToCurrent(DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            try
            {
                var id = Manager.Owner.ModuleId;

                var parsedId = data.GetId();
                if (!parsedId.Result.IsSuccess())
                {
                    return parsedId.Result;
                }

                // On an incompatible id both ids are written to the log and nothing is uploaded.
                if (!Manager.Node.Utility.AreIdsCompatible(id, parsedId.Data))
                {
                    var result = new Result("ID of config data is not compatible with ID of port", Resources.IncompatibleDevice_Header, Resources.IncompatibleConfig_Message);
                    result.AppendLog("device ID: " + id);
                    result.AppendLog("load from ID: " + parsedId.Data);
                    return result;
                }

                var uploads = Manager.DeviceInfo.UploadPort.UploadAdapters.ToList();
                // One token is shared by all adapters and is disposed after the loop.
                using (var task = new TaskToken())
                {
                    foreach (var upload in uploads)
                    {
                        // most of the current upload/download messing with {NV|RAM|ROM|OTHER} doesn't matter -- we don't revert the device to nothing if there is a problem...
                        upload.Upload(task, RecordTypes.ConfigNvsData, data, utcTimeStamp, updater);
                    }
                }
            }
            catch (Exception e)
            {
                return e.GetAsResult();
            }
            return Result.GetSuccessResult();
        }

        public DpiConfigDataPieceDownload GetResetToDefaults()
        {
            // Uses this port's number for the error text and the default value of the port's NVS
            // write command parameter.
            return GetResetToDefaults(Manager.PortNumber.ToString(CultureInfo.CurrentCulture), Manager.Parameters.NvsCommandWrite.Default.Value);
        }

        public static bool IsResetToDefaults(DpiConfigId id)
        {
            // The reset location is taken from the LoadDefaults NVS write message built for port
            // 0, not virtual; only the location is compared, not the data.
            var defaultId = (DpiConfigId)ParametersNvsCommandDpiAdapter.GetWriteMessage(0, false, NVSWriteCommand.LoadDefaults);
            return id.Equals(defaultId);
        }

        public static bool HasResetToDefaults(DpiConfigParsedData parsedData)
        {
            // Same location test as IsResetToDefaults, applied to every piece in the parsed data.
            var defaultId = (DpiConfigId)ParametersNvsCommandDpiAdapter.GetWriteMessage(0, false, NVSWriteCommand.LoadDefaults);
            return parsedData.Contains(defaultId);
        }

        public static DpiConfigDataPieceDownload GetResetToDefaults(string portNumber, NVSWriteCommand writeCommand)
        {
            // The piece's location comes from the NVS write message and its data from the
            // command's bytes. The port number appears only in the error text shown if the write
            // fails.
            return new DpiConfigDataPieceDownload((DpiConfigId)ParametersNvsCommandDpiAdapter.GetWriteMessage(0, false, writeCommand), ParametersNvsCommandDpiAdapter.GetBytes(writeCommand), Resources.DownloadingResetToDefaults, string.Format(CultureInfo.CurrentCulture, Resources.CantWriteResetToDefaults, portNumber), string.Empty);
        }
    }
}
